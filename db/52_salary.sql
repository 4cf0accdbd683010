-- Salary (011 Calmelix.Modules.Salary, CSAccountMatrix): the split matrix of the personal accounts.
-- Conventions: see 00_base.sql.
--
-- For an allowance (salary type) and month, SPLIT_PERCENT tells how many percent of a personal
-- account's (PA_PROJECT_ID) allowance go to a folder (N_PROJECT_ID). The matrix of a logon is the
-- temporary table PA_MATRIX_<LOGON_ID> of its session (P_RECREATE_PA_SPLIT_MATRIX): one row per
-- folder of the company, one column SPLIT_PERCENT_<PA_PROJECT_ID> per personal account.

CREATE TABLE pa_bill_splits (
	salary_type_id  bigint NOT NULL REFERENCES salary_types ON DELETE CASCADE,
	split_month     date NOT NULL,
	pa_project_id   bigint NOT NULL REFERENCES projects ON DELETE CASCADE,
	n_project_id    bigint NOT NULL REFERENCES projects ON DELETE CASCADE,
	split_percent   numeric NOT NULL DEFAULT 0,
	PRIMARY KEY (salary_type_id, split_month, pa_project_id, n_project_id)
);

-- VP_PA_LIST4PA_BILL_SPLIT (YEAR.MONTH.__ 'yyyy.MM.01', SALARY_TYPE_ID, COMPANY_ID): the personal
-- accounts of the company that take part in the split.
CREATE VIEW vp_pa_list4pa_bill_split AS
	SELECT p.project_id, p.project_full_name AS project_obvious_name
	FROM v_sec_projects p
	WHERE p.project_type = 'PERSONAL_ACCOUNT'
		AND p.company_id = f_view_param('VP_PA_LIST4PA_BILL_SPLIT', 'COMPANY_ID')::numeric
		AND EXISTS (SELECT 1 FROM salary_types t WHERE t.salary_type_id = f_view_param('VP_PA_LIST4PA_BILL_SPLIT', 'SALARY_TYPE_ID')::numeric
			AND t.company_id = p.company_id)
		AND to_date(f_view_param('VP_PA_LIST4PA_BILL_SPLIT', 'YEAR.MONTH.__'), 'YYYY.MM.DD') IS NOT NULL;

CREATE FUNCTION f_check_salary_type(p_salary_type_id numeric) RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	company bigint;
BEGIN
	SELECT t.company_id INTO company FROM salary_types t JOIN v_sec_companies c ON c.company_id = t.company_id
	WHERE t.salary_type_id = p_salary_type_id;
	IF company IS NULL THEN
		PERFORM raise_application_error(-20070, 'No such allowance of your companies.');
	END IF;
	RETURN company;
END
$$;

-- Rebuilds this logon's matrix of the allowance for the month: the folders (not personal accounts or
-- bank accounts) of the company as rows, the personal accounts as columns.
CREATE FUNCTION p_recreate_pa_split_matrix(p_company_id numeric, p_month timestamp, p_salary_type_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	matrix text := 'pa_matrix_' || f_get_logon_id();
	pa record;
	cols text := '';
BEGIN
	IF f_check_salary_type(p_salary_type_id) <> p_company_id THEN
		PERFORM raise_application_error(-20071, 'The allowance is not one of the company''s.');
	END IF;
	EXECUTE format('DROP TABLE IF EXISTS pg_temp.%I', matrix);
	FOR pa IN SELECT project_id FROM v_sec_projects WHERE company_id = p_company_id AND project_type = 'PERSONAL_ACCOUNT'
			ORDER BY project_id LOOP
		cols := cols || format(', (SELECT s.split_percent FROM pa_bill_splits s WHERE s.salary_type_id = %s AND s.split_month = %L '
			|| 'AND s.pa_project_id = %s AND s.n_project_id = p.project_id) AS %I', p_salary_type_id::bigint,
			date_trunc('month', p_month)::date, pa.project_id, 'split_percent_' || pa.project_id);
	END LOOP;
	EXECUTE format('CREATE TEMPORARY TABLE %I AS SELECT p.project_id AS n_project_id, p.project_full_name AS project_obvious_name%s '
		|| 'FROM v_sec_projects p WHERE p.company_id = %s AND p.project_type IN (''NORMAL'', ''NOT_COUNTERSIGNED'') '
		|| 'ORDER BY p.sort_key', matrix, cols, p_company_id::bigint);
END
$$;

-- One cell of the matrix (and of this logon's matrix table).
CREATE FUNCTION p_update_pa_bill_split(p_salary_type_id numeric, p_month timestamp, p_pa_project_id numeric,
	p_n_project_id numeric, p_split_percent numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	company bigint := f_check_salary_type(p_salary_type_id);
BEGIN
	IF NOT EXISTS (SELECT 1 FROM v_sec_projects WHERE project_id = p_pa_project_id AND company_id = company
			AND project_type = 'PERSONAL_ACCOUNT')
		OR NOT EXISTS (SELECT 1 FROM v_sec_projects WHERE project_id = p_n_project_id AND company_id = company) THEN
		PERFORM raise_application_error(-20072, 'The personal account or the folder is not one of the allowance''s company.');
	END IF;
	IF p_split_percent < 0 OR p_split_percent > 100 THEN
		PERFORM raise_application_error(-20073, 'A split is 0 to 100 percent.');
	END IF;
	INSERT INTO pa_bill_splits (salary_type_id, split_month, pa_project_id, n_project_id, split_percent)
	VALUES (p_salary_type_id, date_trunc('month', p_month)::date, p_pa_project_id, p_n_project_id, coalesce(p_split_percent, 0))
	ON CONFLICT (salary_type_id, split_month, pa_project_id, n_project_id) DO UPDATE SET split_percent = excluded.split_percent;
END
$$;

-- PA_MATRIX: Select gets the column list ({0}), DataSource the logon id ({0}); SUM is the row total
-- the client computes.
INSERT INTO client_infos (name, datasource, select_sql) VALUES
	('PA_MATRIX', 'PA_MATRIX_{0}', 'SELECT {0}, NULL::numeric AS SUM FROM ');
