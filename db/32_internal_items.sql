-- Internal invoices, transfers between bank accounts and item translocations (InternalBillManager,
-- CSInternalView, TranslocationManager), and the stock of items (ItemManager, ItemExplorer, ITEM_FILTER).
-- Conventions: see 00_base.sql.
--
-- An internal bill is a pair of invoices of one company (BILLS.INTERNAL_MODE = the mode, also kept as
-- CUSTOMER_PARTNER_NAME): the left one (-) is received by the left folder, the right one (+) issued by
-- the right folder; INTERNAL_PAIR_BILL_ID links them. In an item translocation every item on the left
-- bill (moved out of the left folder: OUTGOING) has its twin on the right bill (moved in: INCOMING),
-- L_BILL_ITEM_ID = the left item.

CREATE FUNCTION f_check_internal_bill(p_l_project_id numeric, p_r_project_id numeric, p_l_bank_account_id numeric,
	p_r_bank_account_id numeric, p_net_sum numeric, p_gross_sum numeric, p_tax_sum numeric, p_tax_percent numeric,
	p_currency text, p_issue_date timestamp, p_bill_status text, p_internal_mode text)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	company bigint;
BEGIN
	IF p_internal_mode IS NULL OR p_internal_mode NOT IN ('#INTERNAL_INVOICE', '#INTERNAL_TRANSFER', '#INTERNAL_ITEM_TRANSLOCATION') THEN
		PERFORM raise_application_error(-20001, 'BILL-081: Unknown kind of internal bill: ' || coalesce(p_internal_mode, ''));
	END IF;
	IF p_internal_mode <> '#INTERNAL_TRANSFER' THEN
		company := f_bill_folder_company(p_l_project_id);
		IF f_bill_folder_company(p_r_project_id) <> company THEN
			PERFORM raise_application_error(-20001, 'BILL-049: The two folders belong to different companies.');
		END IF;
		IF p_l_project_id = p_r_project_id THEN
			PERFORM raise_application_error(-20001, 'BILL-049: The source and the destination folder are the same.');
		END IF;
	ELSE
		IF f_bank_account_currency(p_l_bank_account_id) IS NULL OR f_bank_account_currency(p_r_bank_account_id) IS NULL THEN
			PERFORM raise_application_error(-20001, 'BILL-077: A transfer needs a source and a destination bank account.');
		END IF;
		IF p_l_bank_account_id = p_r_bank_account_id THEN
			PERFORM raise_application_error(-20001, 'BILL-077: The source and the destination bank account are the same.');
		END IF;
		IF f_bank_account_currency(p_l_bank_account_id) <> p_currency OR f_bank_account_currency(p_r_bank_account_id) <> p_currency THEN
			PERFORM raise_application_error(-20001, 'Payment from a bank account in other currency then that of the bank account''s is not allowed.');
		END IF;
		-- A transfer is kept under its two bank accounts (folders of type BANK_ACCOUNT): its view shows them in
		-- place of the folder trees.
		SELECT p.company_id INTO company FROM projects p JOIN v_sec_companies c ON c.company_id = p.company_id
		WHERE p.project_id = p_l_bank_account_id;
		IF company IS NULL OR company IS DISTINCT FROM (SELECT company_id FROM projects WHERE project_id = p_r_bank_account_id) THEN
			PERFORM raise_application_error(-20001, 'BILL-049: The two bank accounts belong to different companies.');
		END IF;
	END IF;
	IF p_issue_date IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-060: The issue date is not given.');
	END IF;
	IF p_bill_status IS NULL OR NOT EXISTS (SELECT 1 FROM bill_statii WHERE bill_status = p_bill_status) THEN
		PERFORM raise_application_error(-20001, 'BILL-061: The status is not given.');
	END IF;
	IF p_currency IS NULL OR p_net_sum IS NULL OR p_gross_sum IS NULL OR p_tax_sum IS NULL
		OR abs(p_net_sum + p_tax_sum - p_gross_sum) > 0.01 THEN
		PERFORM raise_application_error(-20001, 'BILL-028: The amounts do not agree: gross = net + tax.');
	END IF;
	RETURN company;
END
$$;

CREATE FUNCTION f_insert_internal_bill(p_l_project_id numeric, p_r_project_id numeric, p_net_sum numeric,
	p_gross_sum numeric, p_tax_sum numeric, p_tax_percent numeric, p_currency text, p_issue_date timestamp,
	p_fulfillment_date timestamp, p_original_pay_deadline_date timestamp, p_actual_pay_deadline_date timestamp,
	p_project_fulfillment_date timestamp, p_l_bank_account_id numeric, p_r_bank_account_id numeric, p_bill_status text,
	p_bill_title text, p_remark text, p_internal_mode text, OUT p_l_bill_id numeric, OUT p_bill_generated_serial_number text)
LANGUAGE plpgsql AS $$
DECLARE
	company bigint := f_check_internal_bill(p_l_project_id, p_r_project_id, p_l_bank_account_id, p_r_bank_account_id,
		p_net_sum, p_gross_sum, p_tax_sum, p_tax_percent, p_currency, p_issue_date, p_bill_status, p_internal_mode);
	r_id numeric;
BEGIN
	-- A transfer is kept under its bank accounts (f_check_internal_bill).
	IF p_internal_mode = '#INTERNAL_TRANSFER' THEN
		p_l_project_id := p_l_bank_account_id;
		p_r_project_id := p_r_bank_account_id;
	END IF;
	p_bill_generated_serial_number := f_next_bill_serial(company, 'INT', p_issue_date);
	INSERT INTO bills (bill_kind, company_id, project_id, bill_direction, bill_status, customer_partner_name,
		bill_generated_serial_number, bill_title, fulfillment_date, issue_date, original_pay_deadline_date,
		actual_pay_deadline_date, project_fulfillment_date, net_sum, gross_sum, tax_percent, tax_sum, bank_account_id,
		currency, remark, internal_mode, split_flag)
	SELECT 'INVOICE', company, side.project_id,
		CASE WHEN p_internal_mode = '#INTERNAL_ITEM_TRANSLOCATION' THEN side.move ELSE side.direction END, p_bill_status, p_internal_mode,
		p_bill_generated_serial_number, p_bill_title, p_fulfillment_date, p_issue_date, p_original_pay_deadline_date,
		p_actual_pay_deadline_date, p_project_fulfillment_date, p_net_sum, p_gross_sum, p_tax_percent, p_tax_sum,
		side.bank_account_id, p_currency, p_remark, p_internal_mode, 'SINGLE'
	FROM (VALUES (1, p_l_project_id, 'INCOMING', 'OUTGOING', p_l_bank_account_id), (2, p_r_project_id, 'OUTGOING', 'INCOMING', p_r_bank_account_id))
		AS side (n, project_id, direction, move, bank_account_id)
	ORDER BY side.n;
	SELECT min(bill_id), max(bill_id) INTO p_l_bill_id, r_id FROM bills
	WHERE bill_generated_serial_number = p_bill_generated_serial_number AND company_id = company AND internal_mode = p_internal_mode;
	UPDATE bills SET main_bill_id = bill_id,
		internal_pair_bill_id = CASE WHEN bill_id = p_l_bill_id THEN r_id ELSE p_l_bill_id END
	WHERE bill_id IN (p_l_bill_id, r_id);
END
$$;

CREATE FUNCTION p_update_internal_bill(p_l_bill_id numeric, p_l_project_id numeric, p_r_project_id numeric,
	p_net_sum numeric, p_gross_sum numeric, p_tax_sum numeric, p_tax_percent numeric, p_currency text,
	p_issue_date timestamp, p_fulfillment_date timestamp, p_original_pay_deadline_date timestamp,
	p_actual_pay_deadline_date timestamp, p_project_fulfillment_date timestamp, p_l_bank_account_id numeric,
	p_r_bank_account_id numeric, p_bill_status text, p_bill_title text, p_remark text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	l bills%ROWTYPE;
BEGIN
	PERFORM f_bill_company(p_l_bill_id);
	SELECT * INTO l FROM bills WHERE bill_id = p_l_bill_id AND internal_mode IS NOT NULL;
	IF NOT FOUND THEN
		PERFORM raise_application_error(-20002, 'BILL-001: No such internal bill: ' || p_l_bill_id);
	END IF;
	IF l.internal_mode = '#INTERNAL_TRANSFER' THEN
		p_l_project_id := p_l_bank_account_id;
		p_r_project_id := p_r_bank_account_id;
	END IF;
	PERFORM f_check_internal_bill(p_l_project_id, p_r_project_id, p_l_bank_account_id, p_r_bank_account_id, p_net_sum,
		p_gross_sum, p_tax_sum, p_tax_percent, p_currency, p_issue_date, p_bill_status, l.internal_mode);
	UPDATE bills SET project_id = CASE WHEN bill_id = l.bill_id THEN p_l_project_id ELSE p_r_project_id END,
		bank_account_id = CASE WHEN bill_id = l.bill_id THEN p_l_bank_account_id ELSE p_r_bank_account_id END,
		net_sum = p_net_sum, gross_sum = p_gross_sum, tax_sum = p_tax_sum, tax_percent = p_tax_percent, currency = p_currency,
		issue_date = p_issue_date, fulfillment_date = p_fulfillment_date, original_pay_deadline_date = p_original_pay_deadline_date,
		actual_pay_deadline_date = p_actual_pay_deadline_date, project_fulfillment_date = p_project_fulfillment_date,
		bill_status = p_bill_status, bill_title = p_bill_title, remark = p_remark
	WHERE bill_id IN (l.bill_id, l.internal_pair_bill_id);
	UPDATE bill_items SET project_id = CASE WHEN bill_id = l.bill_id THEN p_l_project_id ELSE p_r_project_id END
	WHERE bill_id IN (l.bill_id, l.internal_pair_bill_id);
END
$$;

CREATE FUNCTION p_delete_internal_bill(p_l_bill_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_bill_company(p_l_bill_id);
	DELETE FROM bills WHERE internal_mode IS NOT NULL
		AND (bill_id = p_l_bill_id OR internal_pair_bill_id = p_l_bill_id);
END
$$;

-- The pairs: BILL_ID and PROJECT_ID are those of the left bill (its items are the moved ones).
CREATE VIEW v_sec_bills_internal AS
	SELECT l.bill_id AS l_bill_id, r.bill_id AS r_bill_id, l.project_id AS l_project_id, r.project_id AS r_project_id,
		l.bank_account_id AS l_bank_account_id, r.bank_account_id AS r_bank_account_id, l.net_sum, l.gross_sum, l.tax_sum,
		l.tax_percent, l.currency, l.issue_date, l.fulfillment_date, l.original_pay_deadline_date,
		l.actual_pay_deadline_date, l.project_fulfillment_date, l.bill_status, l.bill_title, l.remark,
		l.bill_generated_serial_number, l.company_id, f_right4bill(l.project_id, l.bill_status, l.employee_stamp) AS right4bill,
		l.customer_partner_name,
		l.bill_id, l.project_id
	FROM bills l
	JOIN bills r ON r.bill_id = l.internal_pair_bill_id
	JOIN v_sec_companies c ON c.company_id = l.company_id
	WHERE l.internal_mode IS NOT NULL
		AND l.bill_direction = CASE WHEN l.internal_mode = '#INTERNAL_ITEM_TRANSLOCATION' THEN 'OUTGOING' ELSE 'INCOMING' END;

-- An item put on the left bill of a translocation gets its twin on the right bill, in the right folder.
CREATE FUNCTION f_bill_items_translocation() RETURNS trigger
LANGUAGE plpgsql AS $$
DECLARE
	l bills%ROWTYPE;
BEGIN
	SELECT * INTO l FROM bills WHERE bill_id = NEW.bill_id;
	IF l.internal_mode = '#INTERNAL_ITEM_TRANSLOCATION' AND l.bill_direction = 'OUTGOING' AND NEW.l_bill_item_id IS NULL THEN
		INSERT INTO bill_items (bill_id, project_id, item_id, item_rename, units, net_unit_price, tax_percent,
			bill_item_status, l_bill_item_id)
		SELECT r.bill_id, r.project_id, NEW.item_id, NEW.item_rename, NEW.units, NEW.net_unit_price, NEW.tax_percent,
			NEW.bill_item_status, NEW.bill_item_id
		FROM bills r WHERE r.bill_id = l.internal_pair_bill_id;
	END IF;
	RETURN NULL;
END
$$;
CREATE TRIGGER bill_items_translocation AFTER INSERT ON bill_items FOR EACH ROW EXECUTE FUNCTION f_bill_items_translocation();

CREATE FUNCTION f_bill_items_translocation_update() RETURNS trigger
LANGUAGE plpgsql AS $$
BEGIN
	UPDATE bill_items SET item_id = NEW.item_id, item_rename = NEW.item_rename, units = NEW.units,
		net_unit_price = NEW.net_unit_price, tax_percent = NEW.tax_percent, bill_item_status = NEW.bill_item_status
	WHERE l_bill_item_id = NEW.bill_item_id;
	RETURN NULL;
END
$$;
CREATE TRIGGER bill_items_translocation_update AFTER UPDATE OF item_id, item_rename, units, net_unit_price,
	tax_percent, bill_item_status ON bill_items FOR EACH ROW WHEN (NEW.l_bill_item_id IS NULL)
	EXECUTE FUNCTION f_bill_items_translocation_update();

-- The item movements (TRANSLOCATIONS): the left item with the folders of both halves.
CREATE VIEW v_sec_translocations AS
	SELECT li.bill_item_id AS l_bill_item_id, li.project_id AS l_project_id, ri.project_id AS r_project_id, li.item_id,
		li.bill_item_status, li.employee_stamp, l.company_id, li.units, l.issue_date
	FROM bill_items li
	JOIN bills l ON l.bill_id = li.bill_id
	JOIN bill_items ri ON ri.l_bill_item_id = li.bill_item_id
	JOIN v_sec_companies c ON c.company_id = l.company_id
	WHERE l.internal_mode = '#INTERNAL_ITEM_TRANSLOCATION';

-- Changes both halves of a movement: folders, item and status.
CREATE FUNCTION p_update_translocation(p_l_bill_item_id numeric, p_l_project_id numeric, p_r_project_id numeric,
	p_item_id numeric, p_bill_item_status text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	company bigint := f_bill_company((SELECT bill_id FROM bill_items WHERE bill_item_id = p_l_bill_item_id));
BEGIN
	IF f_bill_folder_company(p_l_project_id) <> company OR f_bill_folder_company(p_r_project_id) <> company THEN
		PERFORM raise_application_error(-20001, 'BILL-049: The folder belongs to another company.');
	END IF;
	IF NOT EXISTS (SELECT 1 FROM items WHERE item_id = p_item_id AND company_id = company) THEN
		PERFORM raise_application_error(-20001, 'ITEM-010: The item is not in the item catalogue of the company.');
	END IF;
	UPDATE bill_items SET project_id = p_l_project_id, item_id = p_item_id, bill_item_status = p_bill_item_status
	WHERE bill_item_id = p_l_bill_item_id;
	UPDATE bill_items SET project_id = p_r_project_id WHERE l_bill_item_id = p_l_bill_item_id;
END
$$;

-- Stock: every item of an invoice or a translocation, stock in (INCOMING) or out (OUTGOING), with the
-- purchase value of incoming items, the selling value and margin (against the company's average net
-- purchase price of the item) of outgoing ones, and what is left of the item in the folder.
CREATE VIEW v_sec_stock_items AS
	SELECT i.bill_item_id, i.bill_id,
		CASE WHEN b.internal_mode = '#INTERNAL_ITEM_TRANSLOCATION' THEN 'TRANSLOCATION' ELSE 'INVOICE' END AS bill_item_type,
		i.item_id, it.item_name, it.item_type, i.project_id, b.company_id, b.bill_direction, b.bill_status, b.issue_date,
		b.actual_pay_deadline_date, b.original_pay_deadline_date, i.units, i.net_unit_price, i.tax_percent,
		CASE WHEN b.bill_direction = 'INCOMING' THEN round(i.units * i.net_unit_price, 2) END AS purchasing_net_sum,
		CASE WHEN b.bill_direction = 'INCOMING' THEN round(i.units * i.net_unit_price * i.tax_percent / 100, 2) END AS purchasing_tax_sum,
		CASE WHEN b.bill_direction = 'INCOMING' THEN round(i.units * i.net_unit_price * (1 + i.tax_percent / 100), 2) END AS purchasing_gross_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * i.net_unit_price, 2) END AS selling_net_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * i.net_unit_price * i.tax_percent / 100, 2) END AS selling_tax_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * i.net_unit_price * (1 + i.tax_percent / 100), 2) END AS selling_gross_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * (i.net_unit_price - coalesce(avgp.price, 0)), 2) END AS net_item_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * (i.net_unit_price - coalesce(avgp.price, 0)) * i.tax_percent / 100, 2) END AS tax_item_sum,
		CASE WHEN b.bill_direction = 'OUTGOING' THEN round(i.units * (i.net_unit_price - coalesce(avgp.price, 0)) * (1 + i.tax_percent / 100), 2) END AS gross_item_sum,
		(SELECT sum(CASE WHEN sb.bill_direction = 'INCOMING' THEN si.units ELSE -si.units END)
		 FROM bill_items si JOIN bills sb ON sb.bill_id = si.bill_id
		 WHERE si.item_id = i.item_id AND si.project_id = i.project_id AND sb.bill_kind = 'INVOICE') AS remaining_units,
		i.employee_stamp
	FROM bill_items i
	JOIN bills b ON b.bill_id = i.bill_id
	JOIN v_sec_companies c ON c.company_id = b.company_id
	LEFT JOIN items it ON it.item_id = i.item_id
	LEFT JOIN (SELECT pi.item_id, sum(pi.units * pi.net_unit_price) / nullif(sum(pi.units), 0) AS price
		FROM bill_items pi JOIN bills pb ON pb.bill_id = pi.bill_id
		WHERE pb.bill_direction = 'INCOMING' AND pb.internal_mode IS NULL GROUP BY pi.item_id) avgp ON avgp.item_id = i.item_id
	WHERE b.bill_kind = 'INVOICE';

INSERT INTO t_filter_types (filter_type, root_element, base_view, key_column, column_definitions, statistics_select)
SELECT 'ITEM_FILTER', 'ITEM_FILTER_TY', 'V_SEC_STOCK_ITEMS', 'BILL_ITEM_ID',
	'<COLUMN_DEFINITION_LIST>' || string_agg(format('<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>%s</COLUMN_NAME>'
		|| '<CLIENT_COLUMN_NAME>%s</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>%s</CLIENT_COLUMN_TYPE>'
		|| '<CLIENT_EDITOR_TYPE>%s</CLIENT_EDITOR_TYPE><DATASOURCE>%s</DATASOURCE><DISPLAYMEMBER>%s</DISPLAYMEMBER>'
		|| '<VALUEMEMBER>%s</VALUEMEMBER><IS_VISIBLE>%s</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>',
		c, t, ct, et, ds, dm, vm, v), '' ORDER BY o) || '</COLUMN_DEFINITION_LIST>',
	'sum(purchasing_net_sum), sum(selling_net_sum), sum(net_item_sum), sum(units)'
FROM (VALUES
	(1, 'COMPANY_ID', 'Company', 'ID', 'combobox', 'Companies', 'COMPANY_NAME', 'COMPANY_ID', 'N'),
	(2, 'PROJECT_ID', 'Folder', 'ID', 'combobox', 'AllProjects', 'PROJECT_NAME', 'PROJECT_ID', 'N'),
	(3, 'BILL_DIRECTION', 'Direction', 'LH', 'textbox', '', '', '', 'N'),
	(4, 'ITEM_TYPE', 'Item Type', 'L', 'textbox', '', '', '', 'Y'),
	(5, 'ITEM_ID', 'Item', 'ID', 'combobox', 'Items', 'ITEM_NAME', 'ITEM_ID', 'Y'),
	(6, 'BILL_ITEM_TYPE', 'Kind', 'L', 'textbox', '', '', '', 'Y'),
	(7, 'ISSUE_DATE', 'Issue Date', 'LH', 'datetime', '', '', '', 'Y'),
	(8, 'UNITS', 'Quantity', 'LH', 'currency', '', '', '', 'Y'),
	(9, 'NET_UNIT_PRICE', 'Net Unit Price', 'LH', 'currency', '', '', '', 'Y')
) AS d (o, c, t, ct, et, ds, dm, vm, v);

INSERT INTO client_infos (name, datasource, select_sql, where_sql, orderby_sql) VALUES
	('BILLS_INTERNAL', 'V_SEC_BILLS_INTERNAL',
		'SELECT L_BILL_ID, R_BILL_ID, L_PROJECT_ID, R_PROJECT_ID, L_BANK_ACCOUNT_ID, R_BANK_ACCOUNT_ID, NET_SUM, GROSS_SUM, '
		|| 'TAX_SUM, TAX_PERCENT, CURRENCY, ISSUE_DATE, FULFILLMENT_DATE, ORIGINAL_PAY_DEADLINE_DATE, ACTUAL_PAY_DEADLINE_DATE, '
		|| 'PROJECT_FULFILLMENT_DATE, BILL_STATUS, BILL_TITLE, REMARK, BILL_GENERATED_SERIAL_NUMBER, COMPANY_ID, RIGHT4BILL, '
		|| 'CUSTOMER_PARTNER_NAME, BILL_ID, PROJECT_ID FROM ',
		NULL, ' ORDER BY L_BILL_ID'),
	('TRANSLOCATIONS', 'V_SEC_TRANSLOCATIONS',
		'SELECT L_BILL_ITEM_ID, L_PROJECT_ID, R_PROJECT_ID, ITEM_ID, BILL_ITEM_STATUS, EMPLOYEE_STAMP, COMPANY_ID FROM',
		NULL, ' ORDER BY L_BILL_ITEM_ID');

INSERT INTO client_views (name, type, readonly) VALUES
	('BILLS_INTERNAL', 'CORE', false), ('TRANSLOCATIONS', 'CORE', false), ('Default', 'TRANSLOCATION', false),
	('ITEMS', 'CORE', false), ('Explorer', 'ITEM', false), ('Default', 'ITEM', false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width,
	controltype, visible, readonly, canbesummed) VALUES
	('BILLS_INTERNAL', 'CORE', 1, 'L_BILL_ID', 'Id', 'System.Decimal', 0, 60, NULL, false, true, false),
	('BILLS_INTERNAL', 'CORE', 2, 'R_BILL_ID', 'Destination Id', 'System.Decimal', 0, 60, NULL, false, true, false),
	('BILLS_INTERNAL', 'CORE', 3, 'L_PROJECT_ID', 'Source Folder', 'System.Decimal', 1, 150, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 4, 'R_PROJECT_ID', 'Destination Folder', 'System.Decimal', 2, 150, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 5, 'L_BANK_ACCOUNT_ID', 'Source Bank Account', 'System.Decimal', 3, 120, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 6, 'R_BANK_ACCOUNT_ID', 'Destination Bank Account', 'System.Decimal', 4, 120, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 7, 'NET_SUM', 'Net', 'System.Decimal', 5, 90, 'currency', true, false, true),
	('BILLS_INTERNAL', 'CORE', 8, 'GROSS_SUM', 'Gross', 'System.Decimal', 6, 90, 'currency', true, false, true),
	('BILLS_INTERNAL', 'CORE', 9, 'TAX_SUM', 'Tax', 'System.Decimal', 7, 90, 'currency', true, false, true),
	('BILLS_INTERNAL', 'CORE', 10, 'TAX_PERCENT', 'Tax %', 'System.Decimal', 8, 50, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 11, 'CURRENCY', 'Currency', 'System.String', 9, 50, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 12, 'ISSUE_DATE', 'Issued', 'System.DateTime', 10, 80, 'datetime', true, false, false),
	('BILLS_INTERNAL', 'CORE', 13, 'FULFILLMENT_DATE', 'Fulfillment', 'System.DateTime', 11, 80, 'datetime', true, false, false),
	('BILLS_INTERNAL', 'CORE', 14, 'ORIGINAL_PAY_DEADLINE_DATE', 'Due', 'System.DateTime', 12, 80, 'datetime', true, false, false),
	('BILLS_INTERNAL', 'CORE', 15, 'ACTUAL_PAY_DEADLINE_DATE', 'Paid', 'System.DateTime', 13, 80, 'datetime', true, false, false),
	('BILLS_INTERNAL', 'CORE', 16, 'PROJECT_FULFILLMENT_DATE', 'Folder Fulfillment', 'System.DateTime', 14, 80, 'datetime', true, false, false),
	('BILLS_INTERNAL', 'CORE', 17, 'BILL_STATUS', 'Status', 'System.String', 15, 80, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 18, 'BILL_TITLE', 'Title', 'System.String', 16, 180, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 19, 'REMARK', 'Remark', 'System.String', 17, 200, NULL, true, false, false),
	('BILLS_INTERNAL', 'CORE', 20, 'BILL_GENERATED_SERIAL_NUMBER', 'Serial', 'System.String', 18, 100, NULL, true, true, false),
	('BILLS_INTERNAL', 'CORE', 21, 'COMPANY_ID', 'Company', 'System.Decimal', 19, 100, NULL, false, false, false),
	('BILLS_INTERNAL', 'CORE', 22, 'RIGHT4BILL', 'Right', 'System.String', 20, 80, NULL, false, true, false),
	('BILLS_INTERNAL', 'CORE', 23, 'CUSTOMER_PARTNER_NAME', 'Kind', 'System.String', 21, 100, NULL, false, true, false),
	('BILLS_INTERNAL', 'CORE', 24, 'BILL_ID', 'Id', 'System.Decimal', 22, 60, NULL, false, true, false),
	('BILLS_INTERNAL', 'CORE', 25, 'PROJECT_ID', 'Folder', 'System.Decimal', 23, 60, NULL, false, true, false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width,
	controltype, visible, readonly, canbesummed)
SELECT v.name, v.type, c.sort_order, c.fieldname, c.title, c.datatype, c.sort_order, c.width, c.controltype, true,
	c.fieldname = 'L_BILL_ITEM_ID' OR c.fieldname = 'EMPLOYEE_STAMP', false
FROM client_views v CROSS JOIN (VALUES
	(1, 'L_BILL_ITEM_ID', 'Id', 'System.Decimal', 60, NULL),
	(2, 'L_PROJECT_ID', 'From Folder', 'System.Decimal', 160, NULL),
	(3, 'R_PROJECT_ID', 'To Folder', 'System.Decimal', 160, NULL),
	(4, 'ITEM_ID', 'Item', 'System.Decimal', 160, NULL),
	(5, 'BILL_ITEM_STATUS', 'Status', 'System.String', 80, NULL),
	(6, 'EMPLOYEE_STAMP', 'Employee', 'System.Decimal', 100, NULL),
	(7, 'COMPANY_ID', 'Company', 'System.Decimal', 100, NULL)
) AS c (sort_order, fieldname, title, datatype, width, controltype)
WHERE (v.name, v.type) IN (('TRANSLOCATIONS', 'CORE'), ('Default', 'TRANSLOCATION'));

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width,
	controltype, visible, readonly, canbesummed)
SELECT v.name, v.type, c.sort_order, c.fieldname, c.title, c.datatype, c.sort_order, c.width, c.controltype,
	v.type = 'CORE' OR c.everyday, true, c.summed
FROM client_views v CROSS JOIN (VALUES
	(1, 'BILL_ITEM_ID', 'Id', 'System.Decimal', 60, NULL, false, false),
	(2, 'BILL_ID', 'Bill', 'System.Decimal', 60, NULL, false, false),
	(3, 'BILL_ITEM_TYPE', 'Kind', 'System.String', 80, NULL, false, true),
	(4, 'ITEM_ID', 'Item', 'System.Decimal', 150, NULL, false, true),
	(5, 'ITEM_NAME', 'Item Name', 'System.String', 150, NULL, false, false),
	(6, 'ITEM_TYPE', 'Item Type', 'System.String', 80, NULL, false, false),
	(7, 'PROJECT_ID', 'Folder', 'System.Decimal', 150, NULL, false, true),
	(8, 'COMPANY_ID', 'Company', 'System.Decimal', 100, NULL, false, false),
	(9, 'BILL_DIRECTION', 'Direction', 'System.String', 80, NULL, false, false),
	(10, 'ISSUE_DATE', 'Issued', 'System.DateTime', 80, 'datetime', false, true),
	(11, 'UNITS', 'Quantity', 'System.Decimal', 60, NULL, true, true),
	(12, 'NET_UNIT_PRICE', 'Net Unit Price', 'System.Decimal', 80, 'currency', false, true),
	(13, 'PURCHASING_NET_SUM', 'Purchase Net', 'System.Decimal', 90, 'currency', true, true),
	(14, 'PURCHASING_GROSS_SUM', 'Purchase Gross', 'System.Decimal', 90, 'currency', true, false),
	(15, 'PURCHASING_TAX_SUM', 'Purchase Tax', 'System.Decimal', 90, 'currency', true, false),
	(16, 'SELLING_NET_SUM', 'Sale Net', 'System.Decimal', 90, 'currency', true, true),
	(17, 'SELLING_GROSS_SUM', 'Sale Gross', 'System.Decimal', 90, 'currency', true, false),
	(18, 'SELLING_TAX_SUM', 'Sale Tax', 'System.Decimal', 90, 'currency', true, false),
	(19, 'NET_ITEM_SUM', 'Net Margin', 'System.Decimal', 90, 'currency', true, true),
	(20, 'GROSS_ITEM_SUM', 'Gross Margin', 'System.Decimal', 90, 'currency', true, false),
	(21, 'TAX_ITEM_SUM', 'Tax of Margin', 'System.Decimal', 90, 'currency', true, false),
	(22, 'REMAINING_UNITS', 'Stock', 'System.Decimal', 60, NULL, false, true),
	(23, 'EMPLOYEE_STAMP', 'Employee', 'System.Decimal', 100, NULL, false, false)
) AS c (sort_order, fieldname, title, datatype, width, controltype, summed, everyday)
WHERE (v.name, v.type) IN (('ITEMS', 'CORE'), ('Explorer', 'ITEM'), ('Default', 'ITEM'));

-- Bank accounts and company data ---------------------------------------------------------------------

-- Money booked on a bank account, one row per movement on its date: payments of invoices (to it for issued
-- invoices, from it for received ones; an invoice with the bank account and a pay date but no payment rows
-- is paid at once, internal transfers at their issue date), bulk payments and transactions whose counter
-- side it is (OUTGOING moves money from the folder to the counter side).
CREATE VIEW v_bank_account_movements AS
	SELECT p.bank_account_id, p.counter_gross_sum AS amount, p.bill_direction = 'OUTGOING' AS incoming, p.issue_date
	FROM bills p WHERE p.bill_kind = 'PAYMENT'
	UNION ALL
	SELECT b.bank_account_id, b.gross_sum, b.bill_direction = 'OUTGOING', pa.paid_date
	FROM bills b JOIN v_bills_paid_at_once pa ON pa.bill_id = b.bill_id WHERE b.bill_kind = 'INVOICE'
	UNION ALL
	SELECT t.counter_project_id, t.counter_gross_sum, t.bill_direction = 'OUTGOING', t.issue_date
	FROM bills t WHERE t.bill_kind IN ('TRANSACTION', 'BULK_PAYMENT') AND t.split_flag IN ('SINGLE', 'MAIN');

CREATE OR REPLACE FUNCTION f_bank_account_movements(p_bank_account_id numeric, OUT incomings numeric, OUT outgoings numeric)
LANGUAGE sql STABLE AS $$
	SELECT coalesce(sum(CASE WHEN m.incoming THEN m.amount END), 0), coalesce(sum(CASE WHEN NOT m.incoming THEN m.amount END), 0)
	FROM v_bank_account_movements m WHERE m.bank_account_id = p_bank_account_id
$$;

-- Reset Company (27_base_company_data.sql): every bill of the company goes.
CREATE FUNCTION f_delete_companys_data_bill(p_company_id numeric)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	n numeric;
BEGIN
	DELETE FROM bills WHERE company_id = p_company_id;
	GET DIAGNOSTICS n = ROW_COUNT;
	RETURN n;
END
$$;
