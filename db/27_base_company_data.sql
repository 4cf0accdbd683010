-- A company's business data as a whole (MainMenuSliderForm's Reset Company and Load Sample Data),
-- now with the base objects of 25_base_tables.sql: F_DELETE_COMPANYS_ALL_DATA and
-- P_COPY_COMPANYS_DATA of 23_company_data.sql are replaced here, and the sample company (18) gets
-- folders, bank accounts, catalogue items, allowances, variable types and a service.
-- Conventions: see 00_base.sql.
--
-- For the modules (instead of replacing these two functions once more): a function
--   f_delete_companys_data_<module>(p_company_id numeric) RETURNS numeric   (rows deleted)
-- runs at the start of F_DELETE_COMPANYS_ALL_DATA, before the folders, partners and catalogue go; a
-- function
--   p_copy_companys_data_<module>(p_source_company_id numeric, p_target_company_id numeric) RETURNS void
-- runs at the end of P_COPY_COMPANYS_DATA, after the base rows are copied; F_COPIED_ID(kind, old id)
-- gives the copy's id of a source row (kinds PROJECT, PROJECT_STATUS, PARTNER, ITEM, SALARY_TYPE,
-- NATURAL_BILL_TYPE, SERVICE; bank accounts are PROJECTs). Hooks run in name order.

CREATE OR REPLACE FUNCTION f_delete_companys_all_data(p_company_id numeric)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	n numeric := 0;
	k numeric;
	r record;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	FOR r IN SELECT p.proname FROM pg_proc p JOIN pg_namespace s ON s.oid = p.pronamespace
			WHERE s.nspname = 'public' AND p.proname LIKE 'f\_delete\_companys\_data\_%' ORDER BY p.proname LOOP
		EXECUTE format('SELECT %I($1)', r.proname) INTO k USING p_company_id;
		n := n + coalesce(k, 0);
	END LOOP;
	DELETE FROM partners WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM projects WHERE company_id = p_company_id AND parent_link_project_id IS NOT NULL;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM schedule_op_intervalls WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM services WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM items WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM salary_types WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	DELETE FROM natural_bill_types WHERE company_id = p_company_id;
	GET DIAGNOSTICS k = ROW_COUNT;
	n := n + k;
	RETURN n;
END
$$;

-- The id the copy of a source row got in this transaction's P_COPY_COMPANYS_DATA.
CREATE FUNCTION f_copied_id(p_kind text, p_old_id numeric)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	v_id bigint;
BEGIN
	EXECUTE 'SELECT new_id FROM copied_ids WHERE kind = $1 AND old_id = $2' INTO v_id USING p_kind, p_old_id;
	RETURN v_id;
END
$$;

CREATE OR REPLACE FUNCTION p_copy_companys_data(p_source_company_id numeric, p_target_company_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	r record;
	new_id bigint;
BEGIN
	PERFORM f_check_company_apa(p_target_company_id);
	IF NOT EXISTS (SELECT 1 FROM companies WHERE company_id = p_source_company_id) THEN
		PERFORM raise_application_error(-20007, 'No such company.');
	END IF;
	CREATE TEMP TABLE IF NOT EXISTS copied_ids (
		kind    varchar(30) NOT NULL,
		old_id  bigint NOT NULL,
		new_id  bigint NOT NULL,
		PRIMARY KEY (kind, old_id)
	) ON COMMIT DROP;
	EXECUTE 'DELETE FROM copied_ids';

	-- folder statuses, matched by name
	INSERT INTO project_statii (company_id, project_status)
	SELECT p_target_company_id, s.project_status FROM project_statii s
	WHERE s.company_id = p_source_company_id
		AND NOT EXISTS (SELECT 1 FROM project_statii t WHERE t.company_id = p_target_company_id AND t.project_status = s.project_status)
	ORDER BY s.project_status_id;
	EXECUTE 'INSERT INTO copied_ids SELECT ''PROJECT_STATUS'', s.project_status_id, t.project_status_id FROM project_statii s
		JOIN project_statii t ON t.company_id = $2 AND t.project_status = s.project_status WHERE s.company_id = $1'
		USING p_source_company_id, p_target_company_id;

	-- folders: the source's root is the target's root, the others go under their parents' copies
	EXECUTE 'INSERT INTO copied_ids SELECT ''PROJECT'', (SELECT min(project_id) FROM projects WHERE company_id = $1 AND parent_link_project_id IS NULL),
		(SELECT min(project_id) FROM projects WHERE company_id = $2 AND parent_link_project_id IS NULL)'
		USING p_source_company_id, p_target_company_id;
	FOR r IN SELECT p.* FROM projects p JOIN v_project_tree t ON t.project_id = p.project_id
			WHERE p.company_id = p_source_company_id AND p.parent_link_project_id IS NOT NULL
			ORDER BY array_length(t.sort_key, 1), p.project_id LOOP
		INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, can_contain_bills,
			theme, remark, project_attr_1, project_attr_2, project_attr_3, project_attr_4, project_attr_5, project_attr_6, project_attr_7,
			project_attr_8, project_attr_9, project_attr_10, customer_partner_name, bank_account_number, bank_account_currency,
			actual_balance, last_actual_time, priority)
		VALUES (f_copied_id('PROJECT', r.parent_link_project_id), p_target_company_id, r.project_last_name, r.project_type,
			f_project_status_of_company(f_copied_id('PROJECT_STATUS', r.project_status_id), p_target_company_id), r.can_contain_bills,
			r.theme, r.remark, r.project_attr_1, r.project_attr_2, r.project_attr_3, r.project_attr_4, r.project_attr_5, r.project_attr_6,
			r.project_attr_7, r.project_attr_8, r.project_attr_9, r.project_attr_10, r.customer_partner_name, r.bank_account_number,
			r.bank_account_currency, r.actual_balance, r.last_actual_time, r.priority)
		RETURNING project_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''PROJECT'', $1, $2)' USING r.project_id, new_id;
	END LOOP;
	UPDATE projects t SET pa_default_pay_project_id = f_copied_id('PROJECT', s.pa_default_pay_project_id)
	FROM projects s
	WHERE s.company_id = p_source_company_id AND s.pa_default_pay_project_id IS NOT NULL
		AND t.project_id = f_copied_id('PROJECT', s.project_id);

	-- partners and their contacts
	FOR r IN SELECT * FROM partners WHERE company_id = p_source_company_id ORDER BY partner_id LOOP
		INSERT INTO partners (company_id, partner_name, name_on_bills, name_pcb, tax_number, bank_account_number, country,
			city, address, zip_code, homepage1, homepage2, remark, receivable_project_id, payable_project_id)
		VALUES (p_target_company_id, r.partner_name, r.name_on_bills, r.name_pcb, r.tax_number, r.bank_account_number,
			r.country, r.city, r.address, r.zip_code, r.homepage1, r.homepage2, r.remark,
			f_copied_id('PROJECT', r.receivable_project_id), f_copied_id('PROJECT', r.payable_project_id))
		RETURNING partner_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''PARTNER'', $1, $2)' USING r.partner_id, new_id;
		INSERT INTO contacts (partner_id, contact_name, phone, mobile, fax, email, remark)
		SELECT new_id, contact_name, phone, mobile, fax, email, remark FROM contacts WHERE partner_id = r.partner_id;
	END LOOP;

	-- catalogue, allowances, variable types, services and their hours
	FOR r IN SELECT * FROM items WHERE company_id = p_source_company_id ORDER BY item_id LOOP
		INSERT INTO items (company_id, item_type, item_category, item_number, item_name, measure_unit, default_net_unit_price,
			default_tax_percent, item_status, employee_stamp)
		VALUES (p_target_company_id, r.item_type, r.item_category, r.item_number, r.item_name, r.measure_unit,
			r.default_net_unit_price, r.default_tax_percent, r.item_status, f_current_employee_id())
		RETURNING item_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''ITEM'', $1, $2)' USING r.item_id, new_id;
	END LOOP;
	FOR r IN SELECT * FROM salary_types WHERE company_id = p_source_company_id ORDER BY salary_type_id LOOP
		INSERT INTO salary_types (company_id, salary_type_name, salary_type_group, salarys_currency_type)
		VALUES (p_target_company_id, r.salary_type_name, r.salary_type_group, r.salarys_currency_type)
		RETURNING salary_type_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''SALARY_TYPE'', $1, $2)' USING r.salary_type_id, new_id;
	END LOOP;
	FOR r IN SELECT * FROM natural_bill_types WHERE company_id = p_source_company_id ORDER BY natural_bill_type_id LOOP
		INSERT INTO natural_bill_types (company_id, natural_bill_type_name, measure_unit, territory)
		VALUES (p_target_company_id, r.natural_bill_type_name, r.measure_unit, r.territory)
		RETURNING natural_bill_type_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''NATURAL_BILL_TYPE'', $1, $2)' USING r.natural_bill_type_id, new_id;
	END LOOP;
	FOR r IN SELECT * FROM services WHERE company_id = p_source_company_id ORDER BY service_id LOOP
		INSERT INTO services (company_id, service_name, net_price, tax_percent, required_employees, max_headcount_at_employee,
			max_headcount_at_service, default_time_length, allow_nondefault_time_length, allow_joining_of_service,
			max_time_between_services)
		VALUES (p_target_company_id, r.service_name, r.net_price, r.tax_percent, r.required_employees, r.max_headcount_at_employee,
			r.max_headcount_at_service, r.default_time_length, r.allow_nondefault_time_length, r.allow_joining_of_service,
			r.max_time_between_services)
		RETURNING service_id INTO new_id;
		EXECUTE 'INSERT INTO copied_ids VALUES (''SERVICE'', $1, $2)' USING r.service_id, new_id;
	END LOOP;
	INSERT INTO schedule_op_intervalls (company_id, owner_type, project_id, service_id, dominance, first_date, last_date, first_time,
		last_time, repeat_rule)
	SELECT p_target_company_id, 'SERVICE', f_copied_id('PROJECT', i.project_id), f_copied_id('SERVICE', i.service_id), i.dominance,
		i.first_date, i.last_date, i.first_time, i.last_time, i.repeat_rule
	FROM schedule_op_intervalls i
	WHERE i.company_id = p_source_company_id AND i.owner_type = 'SERVICE'
	ORDER BY i.schedule_op_inervall_id;

	FOR r IN SELECT p.proname FROM pg_proc p JOIN pg_namespace s ON s.oid = p.pronamespace
			WHERE s.nspname = 'public' AND p.proname LIKE 'p\_copy\_companys\_data\_%' ORDER BY p.proname LOOP
		EXECUTE format('SELECT %I($1, $2)', r.proname) USING p_source_company_id, p_target_company_id;
	END LOOP;
END
$$;

-- The sample company's base data.
INSERT INTO project_statii (company_id, project_status) VALUES (18, 'In progress'), (18, 'Closed');

DO $$
DECLARE
	v_root bigint := (SELECT project_id FROM projects WHERE company_id = 18 AND parent_link_project_id IS NULL);
	v_ok bigint := (SELECT project_status_id FROM project_statii WHERE company_id = 18 AND project_status = 'OK');
	v_progress bigint := (SELECT project_status_id FROM project_statii WHERE company_id = 18 AND project_status = 'In progress');
	v_projects bigint;
BEGIN
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, theme)
	VALUES (v_root, 18, 'Projects', 'NORMAL', v_ok, 'Customer projects') RETURNING project_id INTO v_projects;
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, customer_partner_name,
		project_attr_1)
	VALUES (v_projects, 18, 'Website relaunch', 'NORMAL', v_progress, 'Danube Trading Ltd.', 'Web'),
		(v_projects, 18, 'Market study', 'NORMAL', v_ok, 'Tisza Consulting', 'Research');
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, can_contain_bills)
	VALUES (v_root, 18, 'Administration', 'NOT_COUNTERSIGNED', v_ok, 'Y');
	INSERT INTO projects (parent_link_project_id, company_id, project_last_name, project_type, project_status_id, bank_account_number,
		bank_account_currency, actual_balance, last_actual_time)
	VALUES (v_root, 18, 'Main account', 'BANK_ACCOUNT', v_ok, '11700000-00000000-00000001', 'HUF', 2500000, localtimestamp(0)),
		(v_root, 18, 'Euro account', 'BANK_ACCOUNT', v_ok, '11700000-00000000-00000002', 'EUR', 12000, localtimestamp(0));
END
$$;

INSERT INTO items (company_id, item_type, item_category, item_number, item_name, measure_unit, default_net_unit_price,
	default_tax_percent, item_status) VALUES
	(18, 'SERVICE', 'Consulting', 'S-001', 'Consulting hour', 'hour', 15000, 27, 'ACTIVE'),
	(18, 'MATERIAL', 'Hardware', 'M-001', 'Laptop', 'pcs', 350000, 27, 'ACTIVE'),
	(18, 'MATERIAL', 'Office', 'M-002', 'Printer paper', 'box', 3000, 27, 'ACTIVE');

INSERT INTO salary_types (company_id, salary_type_name, salary_type_group, salarys_currency_type) VALUES
	(18, 'Base salary', 'Salary', 'HUF'), (18, 'Meal allowance', 'Allowance', 'HUF');

INSERT INTO natural_bill_types (company_id, natural_bill_type_name, measure_unit, territory) VALUES
	(18, 'Working hours', 'hour', 'MONTH'), (18, 'Headcount', 'person', 'MONTH');

INSERT INTO services (company_id, service_name, net_price, tax_percent, required_employees, max_headcount_at_employee,
	max_headcount_at_service, default_time_length, allow_nondefault_time_length, allow_joining_of_service)
VALUES (18, 'Consultation', 15000, 27, 1, 1, 1, 60, 'Y', 'N');

INSERT INTO schedule_op_intervalls (company_id, owner_type, service_id, dominance, first_date, first_time, last_time, repeat_rule)
SELECT 18, 'SERVICE', service_id, 0, '2024-01-01', '09:00', '17:00', 'WORKDAYS' FROM services WHERE company_id = 18;
