-- A company's business data as a whole (MainMenuSliderForm): F_DELETE_COMPANYS_ALL_DATA empties a
-- company, P_COPY_COMPANYS_DATA loads the sample company's data (COMPANY_ID 18) into one. Both need
-- the APA right in the target company. Later files that add company data extend both.
-- Conventions: see 00_base.sql.

-- The sample company (no employee works for it) and its data.
INSERT INTO companies (company_id, company_name) VALUES (18, 'Sample Company');
SELECT setval(pg_get_serial_sequence('companies', 'company_id'), (SELECT max(company_id) FROM companies));

INSERT INTO partners (company_id, partner_name, name_on_bills, tax_number, country, city, address, zip_code, homepage1) VALUES
	(18, 'Danube Trading Ltd.', 'Danube Trading Ltd.', '12345678-2-41', 'Hungary', 'Budapest', 'Vaci ut 1.', '1062', 'www.danube.example'),
	(18, 'Tisza Consulting', 'Tisza Consulting Kft.', '23456789-2-06', 'Hungary', 'Szeged', 'Kossuth u. 12.', '6720', NULL),
	(18, 'Alpine Supplies GmbH', 'Alpine Supplies GmbH', 'ATU12345678', 'Austria', 'Graz', 'Hauptplatz 3', '8010', 'www.alpine.example');
INSERT INTO contacts (partner_id, contact_name, phone, email)
SELECT partner_id, 'Office', '+36 1 234 5678', 'office@danube.example' FROM partners WHERE company_id = 18 AND partner_name = 'Danube Trading Ltd.';

CREATE FUNCTION f_check_company_apa(p_company_id numeric)
RETURNS void
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF p_company_id IS NULL OR NOT EXISTS (SELECT 1 FROM v_sec_companies WHERE company_id = p_company_id) THEN
		PERFORM raise_application_error(-20007, 'No such company.');
	END IF;
	IF f_is_apa4company(p_company_id) = 0 THEN
		PERFORM raise_application_error(-20001, 'No right to change the data of this company (APA).');
	END IF;
END
$$;

-- Deletes every business record of the company, keeps the company, its employees and settings.
-- Returns the number of records deleted.
CREATE FUNCTION f_delete_companys_all_data(p_company_id numeric)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	n numeric;
BEGIN
	PERFORM f_check_company_apa(p_company_id);
	DELETE FROM partners WHERE company_id = p_company_id;
	GET DIAGNOSTICS n = ROW_COUNT;
	RETURN n;
END
$$;

-- Copies the source company's business records into the target company.
CREATE FUNCTION p_copy_companys_data(p_source_company_id numeric, p_target_company_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	p partners%ROWTYPE;
	new_id bigint;
BEGIN
	PERFORM f_check_company_apa(p_target_company_id);
	IF NOT EXISTS (SELECT 1 FROM companies WHERE company_id = p_source_company_id) THEN
		PERFORM raise_application_error(-20007, 'No such company.');
	END IF;
	FOR p IN SELECT * FROM partners WHERE company_id = p_source_company_id ORDER BY partner_id LOOP
		INSERT INTO partners (company_id, partner_name, name_on_bills, name_pcb, tax_number, bank_account_number, country,
			city, address, zip_code, homepage1, homepage2, remark)
		VALUES (p_target_company_id, p.partner_name, p.name_on_bills, p.name_pcb, p.tax_number, p.bank_account_number,
			p.country, p.city, p.address, p.zip_code, p.homepage1, p.homepage2, p.remark)
		RETURNING partner_id INTO new_id;
		INSERT INTO contacts (partner_id, contact_name, phone, mobile, fax, email, remark)
		SELECT new_id, contact_name, phone, mobile, fax, email, remark FROM contacts WHERE partner_id = p.partner_id;
	END LOOP;
END
$$;
