-- Company module (006 EmployeeManagerForm): the qualifications and skills of an employee, shown on
-- the employee manager's third tab for the current employee of the list.
-- Conventions: see 00_base.sql.
--
-- The employee is told by the view parameter VP_XXX_SEC_EMPLOYEE_QU_SK_AF.EMPLOYEE_ID (set by the
-- form before both queries); only an employee of a company the user sees is shown.

CREATE TABLE employee_qualifications (
	employee_id    bigint NOT NULL REFERENCES employees ON DELETE CASCADE,
	qualification  varchar(200) NOT NULL,
	PRIMARY KEY (employee_id, qualification)
);

CREATE TABLE employee_skills (
	employee_id  bigint NOT NULL REFERENCES employees ON DELETE CASCADE,
	skill_name   varchar(200) NOT NULL,
	skill_grade  varchar(2) CHECK (skill_grade IN ('0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '10')),
	PRIMARY KEY (employee_id, skill_name)
);

CREATE VIEW vp_cur_sec_employee_qualificat AS
	SELECT q.employee_id, q.qualification
	FROM employee_qualifications q
	JOIN v_sec_employees e ON e.employee_id = q.employee_id
	WHERE q.employee_id = f_view_param('VP_XXX_SEC_EMPLOYEE_QU_SK_AF', 'EMPLOYEE_ID')::numeric;

CREATE VIEW vp_cur_sec_employee_skills AS
	SELECT s.employee_id, s.skill_name, s.skill_grade
	FROM employee_skills s
	JOIN v_sec_employees e ON e.employee_id = s.employee_id
	WHERE s.employee_id = f_view_param('VP_XXX_SEC_EMPLOYEE_QU_SK_AF', 'EMPLOYEE_ID')::numeric;

-- EmployeeIO writes the rows of the employee told by the view parameter (an employee of a company
-- the user may write): {0}.. are the new values, then the original ones; '' is no grade, as on Oracle.
INSERT INTO client_infos (name, datasource, select_sql, orderby_sql, insert_sql, update_sql, delete_sql) VALUES
	('EMPLOYEES_QUALIFICATIONS', 'VP_CUR_SEC_EMPLOYEE_QUALIFICAT', 'SELECT EMPLOYEE_ID, QUALIFICATION FROM ', ' ORDER BY QUALIFICATION',
		'INSERT INTO EMPLOYEE_QUALIFICATIONS (EMPLOYEE_ID, QUALIFICATION) SELECT EMPLOYEE_ID, ''{0}'' FROM V_SEC_EMPLOYEES '
		|| 'WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE''',
		'UPDATE EMPLOYEE_QUALIFICATIONS SET QUALIFICATION = ''{0}'' WHERE QUALIFICATION = ''{1}'' AND EMPLOYEE_ID IN (SELECT EMPLOYEE_ID '
		|| 'FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE'')',
		'DELETE FROM EMPLOYEE_QUALIFICATIONS WHERE QUALIFICATION = ''{0}'' AND EMPLOYEE_ID IN (SELECT EMPLOYEE_ID '
		|| 'FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE'')'),
	('EMPLOYEES_SKILLS', 'VP_CUR_SEC_EMPLOYEE_SKILLS', 'SELECT EMPLOYEE_ID, SKILL_NAME, SKILL_GRADE FROM ', ' ORDER BY SKILL_NAME',
		'INSERT INTO EMPLOYEE_SKILLS (EMPLOYEE_ID, SKILL_NAME, SKILL_GRADE) SELECT EMPLOYEE_ID, ''{0}'', NULLIF(''{1}'', '''') FROM V_SEC_EMPLOYEES '
		|| 'WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE''',
		'UPDATE EMPLOYEE_SKILLS SET SKILL_NAME = ''{0}'', SKILL_GRADE = NULLIF(''{1}'', '''') WHERE SKILL_NAME = ''{2}'' AND EMPLOYEE_ID IN (SELECT EMPLOYEE_ID '
		|| 'FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE'')',
		'DELETE FROM EMPLOYEE_SKILLS WHERE SKILL_NAME = ''{0}'' AND EMPLOYEE_ID IN (SELECT EMPLOYEE_ID '
		|| 'FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = F_VIEW_PARAM(''VP_XXX_SEC_EMPLOYEE_QU_SK_AF'', ''EMPLOYEE_ID'')::numeric AND ME_RIGHT = ''ME_READ_WRITE'')');

INSERT INTO client_views (name, type, readonly) VALUES ('EMPLOYEES_QUALIFICATIONS', 'CORE', false), ('EMPLOYEES_SKILLS', 'CORE', false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width, visible, readonly) VALUES
	('EMPLOYEES_QUALIFICATIONS', 'CORE', 1, 'EMPLOYEE_ID', 'Employee Id', 'System.Decimal', 0, 60, false, true),
	('EMPLOYEES_QUALIFICATIONS', 'CORE', 2, 'QUALIFICATION', 'Qualification', 'System.String', 1, 300, true, false),
	('EMPLOYEES_SKILLS', 'CORE', 1, 'EMPLOYEE_ID', 'Employee Id', 'System.Decimal', 0, 60, false, true),
	('EMPLOYEES_SKILLS', 'CORE', 2, 'SKILL_NAME', 'Skill', 'System.String', 1, 250, true, false),
	('EMPLOYEES_SKILLS', 'CORE', 3, 'SKILL_GRADE', 'Grade', 'System.String', 2, 60, true, false);
