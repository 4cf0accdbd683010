-- Folder module (009 ProjectManager, ProjectView, CSProjectList, CSProjectView): the PROJECT_FILTER
-- type over the folders (25_base_tables.sql), the folder list's layouts and copying a folder
-- structure. Conventions: see 00_base.sql.

INSERT INTO t_filter_types (filter_type, root_element, base_view, key_column, column_definitions)
VALUES ('PROJECT_FILTER', 'PROJECT_FILTER_TY', 'V_SEC_PROJECTS', 'PROJECT_ID',
	'<COLUMN_DEFINITION_LIST>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>PROJECT_ID</COLUMN_NAME><CLIENT_COLUMN_NAME>Folder</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>ID</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>combobox</CLIENT_EDITOR_TYPE><DATASOURCE>AllProjects</DATASOURCE><DISPLAYMEMBER>PROJECT_NAME</DISPLAYMEMBER><VALUEMEMBER>PROJECT_ID</VALUEMEMBER><IS_VISIBLE>N</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>COMPANY_ID</COLUMN_NAME><CLIENT_COLUMN_NAME>Company</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>ID</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>combobox</CLIENT_EDITOR_TYPE><DATASOURCE>Companies</DATASOURCE><DISPLAYMEMBER>COMPANY_NAME</DISPLAYMEMBER><VALUEMEMBER>COMPANY_ID</VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>PROJECT_LAST_NAME</COLUMN_NAME><CLIENT_COLUMN_NAME>Folder Name</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>L</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>textbox</CLIENT_EDITOR_TYPE><DATASOURCE></DATASOURCE><DISPLAYMEMBER></DISPLAYMEMBER><VALUEMEMBER></VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>PROJECT_TYPE</COLUMN_NAME><CLIENT_COLUMN_NAME>Type</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>ID</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>combobox</CLIENT_EDITOR_TYPE><DATASOURCE>ProjectTypes</DATASOURCE><DISPLAYMEMBER>PROJECT_TYPE_NAME</DISPLAYMEMBER><VALUEMEMBER>PROJECT_TYPE</VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>PROJECT_STATUS_ID</COLUMN_NAME><CLIENT_COLUMN_NAME>Status</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>ID</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>combobox</CLIENT_EDITOR_TYPE><DATASOURCE>ProjectStatii</DATASOURCE><DISPLAYMEMBER>PROJECT_STATUS</DISPLAYMEMBER><VALUEMEMBER>PROJECT_STATUS_ID</VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>THEME</COLUMN_NAME><CLIENT_COLUMN_NAME>Theme</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>L</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>textbox</CLIENT_EDITOR_TYPE><DATASOURCE></DATASOURCE><DISPLAYMEMBER></DISPLAYMEMBER><VALUEMEMBER></VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>CUSTOMER_PARTNER_NAME</COLUMN_NAME><CLIENT_COLUMN_NAME>Partner</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>L</CLIENT_COLUMN_TYPE><CLIENT_EDITOR_TYPE>textbox</CLIENT_EDITOR_TYPE><DATASOURCE></DATASOURCE><DISPLAYMEMBER></DISPLAYMEMBER><VALUEMEMBER></VALUEMEMBER><IS_VISIBLE>Y</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>'
	|| '</COLUMN_DEFINITION_LIST>');

-- The layouts of the folder list (PROJECT views; columns of the PROJECTS CORE view).
INSERT INTO client_views (name, type, readonly) VALUES ('Folders', 'PROJECT', false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width, visible, readonly, controltype)
VALUES
	('Folders', 'PROJECT', 1, 'PROJECT_ID', 'Folder Id', 'System.Decimal', 0, 60, false, true, NULL),
	('Folders', 'PROJECT', 2, 'PROJECT_FULL_NAME', 'Folder', 'System.String', 1, 300, true, true, NULL),
	('Folders', 'PROJECT', 3, 'PROJECT_LAST_NAME', 'Name', 'System.String', 2, 180, true, false, NULL),
	('Folders', 'PROJECT', 4, 'PARENT_LINK_PROJECT_ID', 'Parent Folder', 'System.Decimal', 3, 180, true, false, NULL),
	('Folders', 'PROJECT', 5, 'COMPANY_ID', 'Company', 'System.Decimal', 4, 150, true, true, NULL),
	('Folders', 'PROJECT', 6, 'PROJECT_TYPE', 'Type', 'System.String', 5, 120, true, false, NULL),
	('Folders', 'PROJECT', 7, 'PROJECT_STATUS_ID', 'Status', 'System.Decimal', 6, 100, true, false, NULL),
	('Folders', 'PROJECT', 8, 'CAN_CONTAIN_BILLS', 'Invoices', 'System.String', 7, 60, true, false, 'checkbox'),
	('Folders', 'PROJECT', 9, 'THEME', 'Theme', 'System.String', 8, 150, true, false, NULL),
	('Folders', 'PROJECT', 10, 'REMARK', 'Remark', 'System.String', 9, 200, true, false, NULL),
	('Folders', 'PROJECT', 11, 'PLS_RIGHT', 'Right', 'System.String', 10, 110, true, true, NULL);

-- DataLayer.P_COPY_PROJECT_STRUCTURE: the subfolders of the source folder (all levels; names,
-- types, statuses, attributes; no invoices, documents or balances) are made again under the
-- destination folder. The source must be seen, the destination administered (PLS_ADMIN), and the
-- destination may not lie in the copied part.
CREATE FUNCTION p_copy_project_structure(p_source_project_id numeric, p_destination_project_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_check_project_admin(p_destination_project_id);
	copies jsonb := jsonb_build_object(p_source_project_id::text, p_destination_project_id);
	new_id bigint;
	r record;
BEGIN
	IF NOT EXISTS (SELECT 1 FROM v_sec_projects WHERE project_id = p_source_project_id) THEN
		PERFORM raise_application_error(-20020, 'No such folder.');
	END IF;
	IF EXISTS (WITH RECURSIVE up AS (
			SELECT project_id, parent_link_project_id FROM projects WHERE project_id = p_destination_project_id
			UNION ALL
			SELECT p.project_id, p.parent_link_project_id FROM projects p JOIN up ON p.project_id = up.parent_link_project_id)
		SELECT 1 FROM up WHERE project_id = p_source_project_id) THEN
		PERFORM raise_application_error(-20010, 'A folder structure can not be copied into itself.');
	END IF;
	FOR r IN WITH RECURSIVE down AS (
			SELECT p.*, 1 AS lvl FROM projects p WHERE p.parent_link_project_id = p_source_project_id
			UNION ALL
			SELECT p.*, down.lvl + 1 FROM projects p JOIN down ON p.parent_link_project_id = down.project_id)
		SELECT * FROM down ORDER BY lvl, project_last_name, project_id LOOP
		INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, can_contain_bills,
			theme, remark, project_attr_1, project_attr_2, project_attr_3, project_attr_4, project_attr_5, project_attr_6, project_attr_7,
			project_attr_8, project_attr_9, project_attr_10, customer_partner_name, bank_account_currency)
		VALUES ((copies ->> r.parent_link_project_id::text)::bigint, v_company_id, r.project_last_name, r.project_type,
			f_project_status_of_company(r.project_status_id, v_company_id), r.can_contain_bills, r.theme, r.remark,
			r.project_attr_1, r.project_attr_2, r.project_attr_3, r.project_attr_4, r.project_attr_5, r.project_attr_6,
			r.project_attr_7, r.project_attr_8, r.project_attr_9, r.project_attr_10, r.customer_partner_name, r.bank_account_currency)
		RETURNING project_id INTO new_id;
		copies := copies || jsonb_build_object(r.project_id::text, new_id);
	END LOOP;
END
$$;
