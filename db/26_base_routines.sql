-- Routines of the shared base objects (25_base_tables.sql) that DataLayer.cs calls: folders and
-- folder statuses, bank accounts (and on the dashboard), invoice statuses, catalogue items, tax
-- percents, salary types, variable types, services, employees-services, operating intervals, the
-- PLS / BSLS / STS rights.
-- Conventions: see 00_base.sql. Errors: ORA-20020 .. ORA-20039 (ORA-20001 no right, ORA-20007 no
-- such company as in the earlier files). Company master data needs the APA right in the company
-- (F_CHECK_COMPANY_APA, 23_company_data.sql), a folder the PLS_ADMIN right, invoice statuses the
-- APO role, the rights of others the APA right.

-- Folders ------------------------------------------------------------------------------------------

-- The folder's company, when the current employee has the PLS_ADMIN right on it.
CREATE FUNCTION f_check_project_admin(p_project_id numeric)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	v_company_id bigint;
	v_right varchar;
BEGIN
	SELECT p.company_id INTO v_company_id FROM projects p JOIN v_sec_companies c ON c.company_id = p.company_id
	WHERE p.project_id = p_project_id;
	v_right := f_pls_right(f_current_employee_id(), p_project_id);
	IF v_company_id IS NULL OR v_right = 'PLS_NO_ACCESS' THEN
		PERFORM raise_application_error(-20020, 'No such folder.');
	END IF;
	IF v_right <> 'PLS_ADMIN' THEN
		PERFORM raise_application_error(-20021, 'No right to change this folder (PLS_ADMIN).');
	END IF;
	RETURN v_company_id;
END
$$;

-- A folder status of the company: the given one when it is the company's, else the company's status
-- of the same name (the client offers every company's statuses and takes 1, 'OK', for a new
-- folder), else the company's first status.
CREATE FUNCTION f_project_status_of_company(p_project_status_id numeric, p_company_id numeric)
RETURNS bigint
LANGUAGE sql STABLE AS $$
	SELECT coalesce(
		(SELECT project_status_id FROM project_statii WHERE project_status_id = p_project_status_id AND company_id = p_company_id),
		(SELECT s.project_status_id FROM project_statii s JOIN project_statii o ON o.project_status = s.project_status
		 WHERE o.project_status_id = p_project_status_id AND s.company_id = p_company_id),
		(SELECT min(project_status_id) FROM project_statii WHERE company_id = p_company_id))
$$;

-- DataLayer.InsertProject: a new folder under the parent; returns its id and company (the parent's).
CREATE FUNCTION p_insert_project(p_parent_link_project_id numeric, p_project_last_name text, p_project_type text,
	p_pa_owner_employee_id numeric, p_pa_default_pay_project_id numeric, p_project_status_id numeric,
	p_bank_account_currency text, OUT p_project_id numeric, OUT p_company_id numeric)
LANGUAGE plpgsql AS $$
BEGIN
	IF p_parent_link_project_id IS NULL THEN
		PERFORM raise_application_error(-20022, 'The parent folder has not been selected.');
	END IF;
	p_company_id := f_check_project_admin(p_parent_link_project_id);
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id,
		pa_owner_employee_id, pa_default_pay_project_id, bank_account_currency)
	VALUES (p_parent_link_project_id, p_company_id, p_project_last_name, coalesce(p_project_type, 'NORMAL'),
		f_project_status_of_company(p_project_status_id, p_company_id), p_pa_owner_employee_id, p_pa_default_pay_project_id,
		p_bank_account_currency)
	RETURNING project_id INTO p_project_id;
END
$$;

-- DataLayer.UpdateProject: every column the folder views edit (parameters 6, 8, 9, 10, 12 and 13 are
-- no longer used; the callers pass NULL).
CREATE FUNCTION p_update_project(p_project_id numeric, p_project_last_name text, p_can_contain_bills text,
	p_pa_default_pay_project_id numeric, p_project_status_id numeric, p6 text, p_theme text, p8 text, p9 text, p10 text,
	p_remark text, p12 text, p13 text, p_pa_owner_employee_id numeric,
	p_project_attr_1 text, p_project_attr_2 text, p_project_attr_3 text, p_project_attr_4 text, p_project_attr_5 text,
	p_project_attr_6 text, p_project_attr_7 text, p_project_attr_8 text, p_project_attr_9 text, p_project_attr_10 text,
	p_customer_partner_name text, p_bank_account_number text, p_bank_account_currency text, p_actual_balance numeric,
	p_priority numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_check_project_admin(p_project_id);
BEGIN
	UPDATE projects SET project_last_name = p_project_last_name, can_contain_bills = p_can_contain_bills,
		pa_default_pay_project_id = p_pa_default_pay_project_id,
		project_status_id = f_project_status_of_company(p_project_status_id, v_company_id), theme = p_theme, remark = p_remark,
		pa_owner_employee_id = p_pa_owner_employee_id, project_attr_1 = p_project_attr_1, project_attr_2 = p_project_attr_2,
		project_attr_3 = p_project_attr_3, project_attr_4 = p_project_attr_4, project_attr_5 = p_project_attr_5,
		project_attr_6 = p_project_attr_6, project_attr_7 = p_project_attr_7, project_attr_8 = p_project_attr_8,
		project_attr_9 = p_project_attr_9, project_attr_10 = p_project_attr_10, customer_partner_name = p_customer_partner_name,
		bank_account_number = p_bank_account_number, bank_account_currency = p_bank_account_currency,
		last_actual_time = CASE WHEN actual_balance IS DISTINCT FROM p_actual_balance THEN localtimestamp(0) ELSE last_actual_time END,
		actual_balance = p_actual_balance, priority = p_priority
	WHERE project_id = p_project_id;
END
$$;

-- DataLayer.DeleteProject: p_recursive 'Y' deletes the subfolders too; else a folder with subfolders
-- stays. A company's root folder stays.
CREATE FUNCTION p_delete_project(p_project_id numeric, p_recursive text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_project_admin(p_project_id);
	IF EXISTS (SELECT 1 FROM projects WHERE project_id = p_project_id AND parent_link_project_id IS NULL) THEN
		PERFORM raise_application_error(-20023, 'The root folder of a company can not be deleted.');
	END IF;
	IF coalesce(p_recursive, 'N') <> 'Y' AND EXISTS (SELECT 1 FROM projects WHERE parent_link_project_id = p_project_id) THEN
		PERFORM raise_application_error(-20024, 'The folder has subfolders.');
	END IF;
	DELETE FROM projects WHERE project_id = p_project_id;
END
$$;

-- DataLayer.MoveProject: under another folder of the same company, not under itself.
CREATE FUNCTION p_move_project(p_project_id numeric, p_new_parent_project_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_check_project_admin(p_project_id);
BEGIN
	IF p_new_parent_project_id IS NULL OR EXISTS (SELECT 1 FROM projects WHERE project_id = p_project_id AND parent_link_project_id IS NULL) THEN
		PERFORM raise_application_error(-20025, 'A root folder can not be moved, nor a folder made a root.');
	END IF;
	IF f_check_project_admin(p_new_parent_project_id) <> v_company_id THEN
		PERFORM raise_application_error(-20026, 'A folder can not be moved to another company.');
	END IF;
	IF EXISTS (WITH RECURSIVE up AS (
			SELECT project_id, parent_link_project_id FROM projects WHERE project_id = p_new_parent_project_id
			UNION ALL
			SELECT p.project_id, p.parent_link_project_id FROM projects p JOIN up ON p.project_id = up.parent_link_project_id)
		SELECT 1 FROM up WHERE project_id = p_project_id) THEN
		PERFORM raise_application_error(-20027, 'A folder can not be moved under itself.');
	END IF;
	UPDATE projects SET parent_link_project_id = p_new_parent_project_id WHERE project_id = p_project_id;
END
$$;

-- DataLayer.UpdateProjectStatus(projectId, long statusId).
CREATE FUNCTION p_set_project_status(p_project_id numeric, p_project_status_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_check_project_admin(p_project_id);
BEGIN
	UPDATE projects SET project_status_id = f_project_status_of_company(p_project_status_id, v_company_id)
	WHERE project_id = p_project_id;
END
$$;

-- DataLayer.GetAllAttributeValues: the values the folders use in PROJECT_ATTR_1..10.
CREATE FUNCTION p_get_all_attribute_values(OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cur FOR
		SELECT DISTINCT a.attribute_id::numeric AS attribute_id, a.attribute_value
		FROM v_sec_projects p
		CROSS JOIN LATERAL (VALUES (1, p.project_attr_1), (2, p.project_attr_2), (3, p.project_attr_3), (4, p.project_attr_4),
			(5, p.project_attr_5), (6, p.project_attr_6), (7, p.project_attr_7), (8, p.project_attr_8), (9, p.project_attr_9),
			(10, p.project_attr_10)) AS a (attribute_id, attribute_value)
		WHERE a.attribute_value IS NOT NULL
		ORDER BY 1, 2;
END
$$;

-- Folder statuses ------------------------------------------------------------------------------------

CREATE FUNCTION f_insert_project_status(p_company_id numeric, p_project_status text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO project_statii (company_id, project_status) VALUES (p_company_id, p_project_status) RETURNING project_status_id INTO v_id;
	RETURN v_id;
END
$$;

-- DataLayer.UpdateProjectStatus(statusId, string name): renames the status.
CREATE FUNCTION p_update_project_status(p_project_status_id numeric, p_project_status text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM project_statii WHERE project_status_id = p_project_status_id));
	UPDATE project_statii SET project_status = p_project_status WHERE project_status_id = p_project_status_id;
END
$$;

CREATE FUNCTION p_delete_project_status(p_project_status_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM project_statii WHERE project_status_id = p_project_status_id));
	IF EXISTS (SELECT 1 FROM projects WHERE project_status_id = p_project_status_id) THEN
		PERFORM raise_application_error(-20028, 'The folder status is in use.');
	END IF;
	DELETE FROM project_statii WHERE project_status_id = p_project_status_id;
END
$$;

-- Bank accounts ------------------------------------------------------------------------------------

-- A bank account of the current employee's company, for the APA right there.
CREATE FUNCTION f_check_bank_account(p_bank_account_id numeric)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	v_company_id bigint;
BEGIN
	SELECT company_id INTO v_company_id FROM projects WHERE project_id = p_bank_account_id AND project_type = 'BANK_ACCOUNT';
	IF v_company_id IS NULL THEN
		PERFORM raise_application_error(-20029, 'No such bank account.');
	END IF;
	PERFORM f_check_company_apa(v_company_id);
	RETURN v_company_id;
END
$$;

-- DataLayer.InsertBankAccount: a BANK_ACCOUNT folder under the company's root folder. Without a
-- company (the Settings grid gives none) the employee's own company; without a name, one from the
-- currency.
CREATE FUNCTION f_insert_bank_account(p_company_id numeric, p_bank_account_name text, p_bank_account_currency text,
	p_actual_balance numeric)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := coalesce(p_company_id, (SELECT company_id FROM employees WHERE employee_id = f_current_employee_id()));
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(v_company_id);
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id,
		bank_account_currency, actual_balance, last_actual_time)
	VALUES ((SELECT min(project_id) FROM projects WHERE company_id = v_company_id AND parent_link_project_id IS NULL), v_company_id,
		coalesce(p_bank_account_name, 'Bank account ' || coalesce(p_bank_account_currency, '')), 'BANK_ACCOUNT',
		f_project_status_of_company(NULL, v_company_id), p_bank_account_currency, p_actual_balance,
		CASE WHEN p_actual_balance IS NOT NULL THEN localtimestamp(0) END)
	RETURNING project_id INTO v_id;
	RETURN v_id;
END
$$;

-- DataLayer.UpdateBankAccount: a NULL value leaves that column as it is; so do the balance and the currency
-- in a display currency (V_SEC_BANK_ACCOUNTS converts), where they are only shown: a changed one is refused.
CREATE FUNCTION p_update_bank_account(p_bank_account_id numeric, p_bank_account_name text, p_bank_account_currency text,
	p_actual_balance numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_bank_account(p_bank_account_id);
	IF f_current_currency() <> 'XXX' THEN
		IF EXISTS (SELECT 1 FROM projects WHERE project_id = p_bank_account_id
			AND (p_bank_account_currency <> f_current_currency() OR (p_actual_balance IS NOT NULL
				AND p_actual_balance IS DISTINCT FROM f_in_current_currency(actual_balance, bank_account_currency, last_actual_time)))) THEN
			PERFORM raise_application_error(-20034, 'In a display currency the balance is only shown; change it in "Saját".');
		END IF;
		p_bank_account_currency := NULL;
		p_actual_balance := NULL;
	END IF;
	UPDATE projects SET project_last_name = coalesce(p_bank_account_name, project_last_name),
		bank_account_currency = coalesce(p_bank_account_currency, bank_account_currency),
		last_actual_time = CASE WHEN p_actual_balance IS NOT NULL AND p_actual_balance IS DISTINCT FROM actual_balance
			THEN localtimestamp(0) ELSE last_actual_time END,
		actual_balance = coalesce(p_actual_balance, actual_balance)
	WHERE project_id = p_bank_account_id;
END
$$;

CREATE FUNCTION p_delete_bank_account(p_bank_account_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_bank_account(p_bank_account_id);
	DELETE FROM projects WHERE project_id = p_bank_account_id;
END
$$;

-- DataLayer.SaveBankAccountOnDashboard: 'Y' / 'N' shows or hides the account on the current
-- employee's dashboard; an empty flag (NULL) clears its place.
CREATE FUNCTION p_save_bank_account_on_dashboard(p_bank_account_id numeric, p_is_ondashboard text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM v_sec_bank_accounts WHERE bank_account_id = p_bank_account_id) THEN
		PERFORM raise_application_error(-20029, 'No such bank account.');
	END IF;
	INSERT INTO bank_account_extendedprops (employee_id, bank_account_id, is_ondashboard)
	VALUES (f_current_employee_id(), p_bank_account_id, coalesce(p_is_ondashboard, 'N'))
	ON CONFLICT (employee_id, bank_account_id) DO UPDATE
		SET is_ondashboard = coalesce(p_is_ondashboard, bank_account_extendedprops.is_ondashboard),
			dpriority = CASE WHEN p_is_ondashboard IS NULL THEN NULL ELSE bank_account_extendedprops.dpriority END;
END
$$;

-- DataLayer.SaveBankAccountOnDashboardPriority: the account's place (DashboardSelectorIO.GetPriority).
CREATE FUNCTION p_save_bank_account_priority(p_bank_account_id numeric, p_priority text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM v_sec_bank_accounts WHERE bank_account_id = p_bank_account_id) THEN
		PERFORM raise_application_error(-20029, 'No such bank account.');
	END IF;
	INSERT INTO bank_account_extendedprops (employee_id, bank_account_id, dpriority)
	VALUES (f_current_employee_id(), p_bank_account_id, p_priority::numeric)
	ON CONFLICT (employee_id, bank_account_id) DO UPDATE SET dpriority = excluded.dpriority;
END
$$;

-- Invoice statuses ------------------------------------------------------------------------------------

CREATE FUNCTION f_check_apo()
RETURNS void
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF f_has_role('APO') = 0 THEN
		PERFORM raise_application_error(-20001, 'No right to change the invoice statuses (APO).');
	END IF;
END
$$;

-- DataLayer.InsertBillStatus(name): returns the new status code, made from the name.
CREATE FUNCTION f_insert_bill_status(p_bill_status_name text)
RETURNS varchar
LANGUAGE plpgsql AS $$
DECLARE
	v_base varchar := left(coalesce(nullif(trim(both '_' FROM upper(regexp_replace(p_bill_status_name, '[^A-Za-z0-9]+', '_', 'g'))), ''),
		'STATUS'), 25);
	v_code varchar := v_base;
	n integer := 1;
BEGIN
	PERFORM f_check_apo();
	WHILE EXISTS (SELECT 1 FROM bill_statii WHERE bill_status = v_code) LOOP
		n := n + 1;
		v_code := v_base || '_' || n;
	END LOOP;
	INSERT INTO bill_statii (bill_status, bill_status_name) VALUES (v_code, p_bill_status_name);
	RETURN v_code;
END
$$;

CREATE FUNCTION p_delete_bill_status(p_bill_status text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_apo();
	IF p_bill_status = 'OK' THEN
		PERFORM raise_application_error(-20030, 'The status OK can not be deleted.');
	END IF;
	DELETE FROM bill_statii WHERE bill_status = p_bill_status;
END
$$;

-- Catalogue ------------------------------------------------------------------------------------------

CREATE FUNCTION f_insert_item(p_company_id numeric, p_item_type text, p_item_category text, p_item_number text,
	p_item_name text, p_measure_unit text, p_default_net_unit_price numeric, p_default_tax_percent numeric, p_item_status text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO items (company_id, item_type, item_category, item_number, item_name, measure_unit, default_net_unit_price,
		default_tax_percent, item_status, employee_stamp)
	VALUES (p_company_id, coalesce(p_item_type, 'MATERIAL'), p_item_category, p_item_number, p_item_name, p_measure_unit,
		p_default_net_unit_price, p_default_tax_percent, p_item_status, f_current_employee_id())
	RETURNING item_id INTO v_id;
	RETURN v_id;
END
$$;

CREATE FUNCTION p_update_item(p_item_id numeric, p_item_type text, p_item_category text, p_item_number text,
	p_item_name text, p_measure_unit text, p_default_net_unit_price numeric, p_default_tax_percent numeric, p_item_status text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM items WHERE item_id = p_item_id));
	UPDATE items SET item_type = coalesce(p_item_type, 'MATERIAL'), item_category = p_item_category, item_number = p_item_number,
		item_name = p_item_name, measure_unit = p_measure_unit, default_net_unit_price = p_default_net_unit_price,
		default_tax_percent = p_default_tax_percent, item_status = p_item_status, employee_stamp = f_current_employee_id()
	WHERE item_id = p_item_id;
END
$$;

CREATE FUNCTION p_delete_item(p_item_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM items WHERE item_id = p_item_id));
	DELETE FROM items WHERE item_id = p_item_id;
END
$$;

-- Tax percents ---------------------------------------------------------------------------------------

CREATE FUNCTION p_insert_tax_percent(p_company_id numeric, p_tax_percent numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO company_tax_percents (company_id, tax_percent) VALUES (p_company_id, p_tax_percent);
END
$$;

CREATE FUNCTION p_update_tax_percent(p_company_id numeric, p_old_tax_percent numeric, p_new_tax_percent numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	UPDATE company_tax_percents SET tax_percent = p_new_tax_percent WHERE company_id = p_company_id AND tax_percent = p_old_tax_percent;
END
$$;

CREATE FUNCTION p_delete_tax_percent(p_company_id numeric, p_tax_percent numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	DELETE FROM company_tax_percents WHERE company_id = p_company_id AND tax_percent = p_tax_percent;
END
$$;

-- Salary types ---------------------------------------------------------------------------------------

CREATE FUNCTION f_create_salary_type(p_company_id numeric, p_salary_type_name text, p_salary_type_group text,
	p_salarys_currency_type text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO salary_types (company_id, salary_type_name, salary_type_group, salarys_currency_type)
	VALUES (p_company_id, p_salary_type_name, p_salary_type_group, p_salarys_currency_type)
	RETURNING salary_type_id INTO v_id;
	RETURN v_id;
END
$$;

CREATE FUNCTION p_update_salary_type(p_salary_type_id numeric, p_salary_type_name text, p_salary_type_group text,
	p_salarys_currency_type text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM salary_types WHERE salary_type_id = p_salary_type_id));
	UPDATE salary_types SET salary_type_name = p_salary_type_name, salary_type_group = p_salary_type_group,
		salarys_currency_type = p_salarys_currency_type
	WHERE salary_type_id = p_salary_type_id;
END
$$;

CREATE FUNCTION p_delete_salary_type(p_salary_type_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM salary_types WHERE salary_type_id = p_salary_type_id));
	DELETE FROM salary_types WHERE salary_type_id = p_salary_type_id;
END
$$;

-- Variable types ------------------------------------------------------------------------------------

CREATE FUNCTION f_insert_natural_bill_type(p_natural_bill_type_name text, p_company_id numeric, p_measure_unit text,
	p_territory text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO natural_bill_types (company_id, natural_bill_type_name, measure_unit, territory)
	VALUES (p_company_id, p_natural_bill_type_name, p_measure_unit, coalesce(p_territory, 'PROJECT'))
	RETURNING natural_bill_type_id INTO v_id;
	RETURN v_id;
END
$$;

CREATE FUNCTION p_update_natural_bill_type(p_natural_bill_type_id numeric, p_natural_bill_type_name text, p_measure_unit text,
	p_territory text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM natural_bill_types WHERE natural_bill_type_id = p_natural_bill_type_id));
	UPDATE natural_bill_types SET natural_bill_type_name = p_natural_bill_type_name, measure_unit = p_measure_unit,
		territory = coalesce(p_territory, 'PROJECT')
	WHERE natural_bill_type_id = p_natural_bill_type_id;
END
$$;

CREATE FUNCTION p_delete_natural_bill_type(p_natural_bill_type_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM natural_bill_types WHERE natural_bill_type_id = p_natural_bill_type_id));
	DELETE FROM natural_bill_types WHERE natural_bill_type_id = p_natural_bill_type_id;
END
$$;

-- Services ------------------------------------------------------------------------------------------

CREATE FUNCTION f_insert_service(p_company_id numeric, p_service_name text, p_net_price numeric, p_tax_percent numeric,
	p_required_employees numeric, p_max_headcount_at_employee numeric, p_max_headcount_at_service numeric,
	p_default_time_length numeric, p_allow_nondefault_time_length text, p_allow_joining_of_service text,
	p_max_time_between_services numeric)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	INSERT INTO services (company_id, service_name, net_price, tax_percent, required_employees, max_headcount_at_employee,
		max_headcount_at_service, default_time_length, allow_nondefault_time_length, allow_joining_of_service,
		max_time_between_services)
	VALUES (p_company_id, p_service_name, p_net_price, p_tax_percent, coalesce(p_required_employees, 1), p_max_headcount_at_employee,
		p_max_headcount_at_service, coalesce(p_default_time_length, 60), coalesce(p_allow_nondefault_time_length, 'N'),
		coalesce(p_allow_joining_of_service, 'N'), p_max_time_between_services)
	RETURNING service_id INTO v_id;
	RETURN v_id;
END
$$;

CREATE FUNCTION p_update_service(p_service_id numeric, p_service_name text, p_net_price numeric, p_tax_percent numeric,
	p_required_employees numeric, p_max_headcount_at_employee numeric, p_max_headcount_at_service numeric,
	p_default_time_length numeric, p_allow_nondefault_time_length text, p_allow_joining_of_service text,
	p_max_time_between_services numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM services WHERE service_id = p_service_id));
	UPDATE services SET service_name = p_service_name, net_price = p_net_price, tax_percent = p_tax_percent,
		required_employees = coalesce(p_required_employees, 1), max_headcount_at_employee = p_max_headcount_at_employee,
		max_headcount_at_service = p_max_headcount_at_service, default_time_length = coalesce(p_default_time_length, 60),
		allow_nondefault_time_length = coalesce(p_allow_nondefault_time_length, 'N'),
		allow_joining_of_service = coalesce(p_allow_joining_of_service, 'N'), max_time_between_services = p_max_time_between_services
	WHERE service_id = p_service_id;
END
$$;

CREATE FUNCTION p_delete_service(p_service_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM services WHERE service_id = p_service_id));
	DELETE FROM services WHERE service_id = p_service_id;
END
$$;

-- DataLayer.InsertEmployeesServices: the employee must work for the service's company.
CREATE FUNCTION p_insert_employees_services(p_employee_id numeric, p_service_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := (SELECT company_id FROM services WHERE service_id = p_service_id);
BEGIN
	PERFORM f_check_company_apa(v_company_id);
	IF NOT EXISTS (SELECT 1 FROM employee_companies WHERE employee_id = p_employee_id AND company_id = v_company_id) THEN
		PERFORM raise_application_error(-20031, 'The employee does not work for the company of the service.');
	END IF;
	INSERT INTO employees_services (employee_id, service_id) VALUES (p_employee_id, p_service_id) ON CONFLICT DO NOTHING;
END
$$;

CREATE FUNCTION p_delete_employees_services(p_employee_id numeric, p_service_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM services WHERE service_id = p_service_id));
	DELETE FROM employees_services WHERE employee_id = p_employee_id AND service_id = p_service_id;
END
$$;

-- DataLayer.CommitServicesEmployeesChanges, after the changes of the transaction: one line for each
-- service (of a company where the employee is APA) that has fewer employees than it needs; 'No
-- conflicts.' when there is none (the client shows the text).
CREATE FUNCTION f_commit_services_employees()
RETURNS varchar
LANGUAGE sql STABLE AS $$
	SELECT coalesce(string_agg(format('Service "%s" needs %s employee(s), %s assigned.', s.service_name, s.required_employees,
			(SELECT count(*) FROM employees_services es WHERE es.service_id = s.service_id)), E'\r\n' ORDER BY s.service_name),
		'No conflicts.')
	FROM services s
	WHERE f_is_apa4company(s.company_id) = 1
		AND (SELECT count(*) FROM employees_services es WHERE es.service_id = s.service_id) < s.required_employees
$$;

-- Operating intervals --------------------------------------------------------------------------------

-- 'HH24:MI' of a time the client typed ('9:00', '09:00:00' or a date with time).
CREATE FUNCTION f_hhmi(p_time text)
RETURNS varchar
LANGUAGE sql IMMUTABLE AS $$
	SELECT CASE WHEN p_time IS NULL THEN NULL WHEN trim(p_time) ~ '^24:00(:00)?$' THEN '24:00'
		ELSE to_char(p_time::time, 'HH24:MI') END
$$;

-- The ISO days of the week (1 = Monday) a repeat rule covers.
CREATE FUNCTION f_repeat_rule_days(p_repeat_rule text)
RETURNS integer[]
LANGUAGE sql IMMUTABLE AS $$
	SELECT CASE p_repeat_rule WHEN 'DAILY' THEN ARRAY[1, 2, 3, 4, 5, 6, 7] WHEN 'WORKDAYS' THEN ARRAY[1, 2, 3, 4, 5]
		WHEN 'WEEKENDS' THEN ARRAY[6, 7] WHEN 'MONDAY' THEN ARRAY[1] WHEN 'TUESDAY' THEN ARRAY[2] WHEN 'WEDNESDAY' THEN ARRAY[3]
		WHEN 'THURSDAY' THEN ARRAY[4] WHEN 'FRIDAY' THEN ARRAY[5] WHEN 'SATURDAY' THEN ARRAY[6] WHEN 'SUNDAY' THEN ARRAY[7]
		ELSE ARRAY[]::integer[] END
$$;

-- The company of an interval: its folder's; else the service's; else (an employee's presence) the
-- company whose presence list the client loaded (VP_COMPANYS_EMP_OP_INTERVALLS), or the employee's.
CREATE FUNCTION f_interval_company(p_project_id numeric, p_owner_type text, p_owner_id numeric)
RETURNS bigint
LANGUAGE sql STABLE AS $$
	SELECT coalesce(
		(SELECT company_id FROM v_sec_projects WHERE project_id = p_project_id),
		CASE WHEN p_owner_type = 'SERVICE' THEN (SELECT company_id FROM services WHERE service_id = p_owner_id) END,
		CASE WHEN p_owner_type = 'EMPLOYEE' THEN coalesce(f_view_param('VP_COMPANYS_EMP_OP_INTERVALLS', 'COMPANY_ID')::bigint,
			(SELECT company_id FROM employees WHERE employee_id = p_owner_id)) END)
$$;

-- DataLayer.InsertServicesInterval: p_owner_type 'SERVICE' (p_owner_id a service) or 'EMPLOYEE'.
CREATE FUNCTION f_insert_services_interval(p_project_id numeric, p_owner_type text, p_owner_id numeric, p_dominance numeric,
	p_first_date timestamp, p_last_date timestamp, p_first_time text, p_last_time text, p_repeat_rule text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_interval_company(p_project_id, p_owner_type, p_owner_id);
	v_id numeric;
BEGIN
	PERFORM f_check_company_apa(v_company_id);
	INSERT INTO schedule_op_intervalls (company_id, owner_type, project_id, service_id, employee_id, dominance, first_date, last_date,
		first_time, last_time, repeat_rule)
	VALUES (v_company_id, p_owner_type, p_project_id, CASE WHEN p_owner_type = 'SERVICE' THEN p_owner_id END,
		CASE WHEN p_owner_type = 'EMPLOYEE' THEN p_owner_id END, coalesce(p_dominance, 0), p_first_date, p_last_date,
		f_hhmi(p_first_time), f_hhmi(p_last_time), coalesce(p_repeat_rule, 'DAILY'))
	RETURNING schedule_op_inervall_id INTO v_id;
	RETURN v_id;
END
$$;

CREATE FUNCTION p_update_services_interval(p_interval_id numeric, p_project_id numeric, p_owner_type text, p_owner_id numeric,
	p_dominance numeric, p_first_date timestamp, p_last_date timestamp, p_first_time text, p_last_time text, p_repeat_rule text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := f_interval_company(p_project_id, p_owner_type, p_owner_id);
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM schedule_op_intervalls WHERE schedule_op_inervall_id = p_interval_id));
	PERFORM f_check_company_apa(v_company_id);
	UPDATE schedule_op_intervalls SET company_id = v_company_id, owner_type = p_owner_type, project_id = p_project_id,
		service_id = CASE WHEN p_owner_type = 'SERVICE' THEN p_owner_id END,
		employee_id = CASE WHEN p_owner_type = 'EMPLOYEE' THEN p_owner_id END, dominance = coalesce(p_dominance, 0),
		first_date = p_first_date, last_date = p_last_date, first_time = f_hhmi(p_first_time), last_time = f_hhmi(p_last_time),
		repeat_rule = coalesce(p_repeat_rule, 'DAILY')
	WHERE schedule_op_inervall_id = p_interval_id;
END
$$;

CREATE FUNCTION p_delete_services_interval(p_interval_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM schedule_op_intervalls WHERE schedule_op_inervall_id = p_interval_id));
	DELETE FROM schedule_op_intervalls WHERE schedule_op_inervall_id = p_interval_id;
END
$$;

-- DataLayer.CommitIntervalChanges, after the changes of the transaction: one line for each pair of
-- intervals of one owner (and folder) with equal dominance that overlap in dates, days and hours (of
-- the companies where the employee is APA); 'No conflicts.' when there is none.
CREATE FUNCTION f_commit_interval_changes()
RETURNS varchar
LANGUAGE sql STABLE AS $$
	SELECT coalesce(string_agg(format('%s "%s": the intervals %s and %s overlap (%s).', initcap(a.owner_type),
			coalesce((SELECT service_name FROM services WHERE service_id = a.service_id),
				(SELECT employee_name FROM employees WHERE employee_id = a.employee_id)),
			a.schedule_op_inervall_id, b.schedule_op_inervall_id,
			to_char(greatest(a.first_date, b.first_date), 'YYYY.MM.DD') || ' ' || greatest(a.first_time, b.first_time) || '-'
				|| least(a.last_time, b.last_time)), E'\r\n' ORDER BY a.schedule_op_inervall_id, b.schedule_op_inervall_id),
		'No conflicts.')
	FROM schedule_op_intervalls a
	JOIN schedule_op_intervalls b ON b.schedule_op_inervall_id > a.schedule_op_inervall_id AND b.owner_type = a.owner_type
		AND b.service_id IS NOT DISTINCT FROM a.service_id AND b.employee_id IS NOT DISTINCT FROM a.employee_id
		AND b.project_id IS NOT DISTINCT FROM a.project_id AND b.dominance = a.dominance
	WHERE f_is_apa4company(a.company_id) = 1
		AND a.first_date <= coalesce(b.last_date, 'infinity') AND b.first_date <= coalesce(a.last_date, 'infinity')
		AND a.first_time < b.last_time AND b.first_time < a.last_time
		AND f_repeat_rule_days(a.repeat_rule) && f_repeat_rule_days(b.repeat_rule)
$$;

-- Rights ---------------------------------------------------------------------------------------------

-- DataLayer.SetPLSRight: the right of an employee on a folder and the subfolders without one of
-- their own; needs the APA right in the folder's company. NULL takes the folder's own right away.
CREATE FUNCTION p_set_pls_right(p_employee_id numeric, p_project_id numeric, p_pls_right text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_company_apa((SELECT company_id FROM projects WHERE project_id = p_project_id));
	IF p_pls_right IS NULL THEN
		DELETE FROM project_pls_rights WHERE employee_id = p_employee_id AND project_id = p_project_id;
	ELSE
		INSERT INTO project_pls_rights (employee_id, project_id, pls_right) VALUES (p_employee_id, p_project_id, p_pls_right)
		ON CONFLICT (employee_id, project_id) DO UPDATE SET pls_right = excluded.pls_right;
	END IF;
END
$$;

-- DataLayer.SetBSLSRight: needs the APA right in a company the employee works for.
CREATE FUNCTION p_set_bsls_right(p_employee_id numeric, p_bill_status text, p_bsls_right text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM employee_companies e JOIN employee_companies m ON m.company_id = e.company_id
			WHERE e.employee_id = p_employee_id AND m.employee_id = f_current_employee_id() AND m.is_apa = 'Y') THEN
		PERFORM raise_application_error(-20001, 'No right to change the rights of this employee (APA).');
	END IF;
	IF p_bsls_right IS NULL THEN
		DELETE FROM employee_bsls_rights WHERE employee_id = p_employee_id AND bill_status = p_bill_status;
	ELSE
		INSERT INTO employee_bsls_rights (employee_id, bill_status, bsls_right) VALUES (p_employee_id, p_bill_status, p_bsls_right)
		ON CONFLICT (employee_id, bill_status) DO UPDATE SET bsls_right = excluded.bsls_right;
	END IF;
END
$$;

-- DataLayer.SetSTSRight: needs the APA right in the personal account's company.
CREATE FUNCTION p_set_sts_right(p_employee_id numeric, p_pa_project_id numeric, p_salary_type_id numeric, p_sts_right text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	v_company_id bigint := (SELECT company_id FROM projects WHERE project_id = p_pa_project_id AND project_type = 'PERSONAL_ACCOUNT');
BEGIN
	IF v_company_id IS NULL THEN
		PERFORM raise_application_error(-20032, 'No such personal account.');
	END IF;
	PERFORM f_check_company_apa(v_company_id);
	IF NOT EXISTS (SELECT 1 FROM salary_types WHERE salary_type_id = p_salary_type_id AND company_id = v_company_id) THEN
		PERFORM raise_application_error(-20033, 'The allowance is not one of the company of the personal account.');
	END IF;
	IF p_sts_right IS NULL THEN
		DELETE FROM employee_sts_rights WHERE employee_id = p_employee_id AND pa_project_id = p_pa_project_id AND salary_type_id = p_salary_type_id;
	ELSE
		INSERT INTO employee_sts_rights (employee_id, pa_project_id, salary_type_id, sts_right)
		VALUES (p_employee_id, p_pa_project_id, p_salary_type_id, p_sts_right)
		ON CONFLICT (employee_id, pa_project_id, salary_type_id) DO UPDATE SET sts_right = excluded.sts_right;
	END IF;
END
$$;
