-- Transactions (JournalIO, CSJournalView, ACCOUNT_FILTER), bulk payments (BulkPaymentIO, CSBulkPaymentView)
-- and periodical invoices / transactions (BillPeriodical, JournalPeriodical), all rows of BILLS (30_bills.sql).
-- Conventions: see 00_base.sql.
--
-- A transaction moves GROSS_SUM (CURRENCY) in PROJECT_ID's folder against COUNTER_GROSS_SUM (COUNTER_CURRENCY)
-- in the counter folder or bank account; OUTGOING takes from the folder, INCOMING brings to it.
-- A bulk payment (BILL_KIND BULK_PAYMENT) pays several invoices of one partner in their currency (GROSS_SUM)
-- from or to a bank account or folder (COUNTER_PROJECT_ID, COUNTER_GROSS_SUM in its currency); its
-- direction is that of the invoices it pays. How much of which invoice it pays is in
-- BULK_PAYMENT_ALLOCATIONS; the client sends it as INVOICE_AMOUNT_LIST ("BILL_ID,PAID,PREVIOUS;..."), the
-- format of DataLayer.ExportNumeric.

-- Transactions ---------------------------------------------------------------------------------------

CREATE FUNCTION f_check_transaction(p_project_id numeric, p_counter_project_id numeric, p_direction text,
	p_issue_date timestamp, p_currency text, p_counter_currency text, p_gross_sum numeric, p_counter_gross_sum numeric)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	company bigint;
BEGIN
	IF p_direction IS NULL OR p_direction NOT IN ('INCOMING', 'OUTGOING') THEN
		PERFORM raise_application_error(-20001, 'BILL-027: Direction of the transaction has not been specified.');
	END IF;
	IF p_project_id IS NULL OR p_counter_project_id IS NULL THEN
		PERFORM raise_application_error(-20001, 'Folder has not been selected for one end of the transaction.');
	END IF;
	company := f_bill_folder_company(p_project_id);
	IF NOT EXISTS (SELECT 1 FROM projects WHERE project_id = p_counter_project_id AND company_id = company) THEN
		PERFORM raise_application_error(-20001, 'Folder has not been selected for one end of the transaction.');
	END IF;
	IF p_issue_date IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-062: The date of the transaction is not given.');
	END IF;
	IF p_gross_sum IS NULL OR p_counter_gross_sum IS NULL OR p_currency IS NULL OR p_counter_currency IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-073: The amounts and currencies of both ends are needed.');
	END IF;
	IF p_currency = p_counter_currency AND p_gross_sum <> p_counter_gross_sum THEN
		PERFORM raise_application_error(-20001, 'BILL-073: In one currency the two ends move the same amount.');
	END IF;
	IF f_bank_account_currency(p_counter_project_id) IS NOT NULL AND f_bank_account_currency(p_counter_project_id) <> p_counter_currency THEN
		PERFORM raise_application_error(-20001, 'Payment from a bank account in other currency then that of the bank account''s is not allowed.');
	END IF;
	RETURN company;
END
$$;

CREATE FUNCTION f_insert_transaction(p_project_id numeric, p_counter_project_id numeric, p_bill_direction text,
	p_bill_status text, p_customer_partner_name text, p_bill_original_serial_number text, p_bill_title text,
	p_issue_date timestamp, p_currency text, p_counter_currency text, p_gross_sum numeric, p_counter_gross_sum numeric,
	p_ledger_number text, p_remark text, p_bill_attr_1 text, p_bill_attr_2 text, p_bill_attr_3 text, p_bill_attr_4 text,
	p_bill_attr_5 text, OUT p_bill_id numeric, OUT p_transaction_id numeric, OUT p_bill_generated_serial_number text)
LANGUAGE plpgsql AS $$
DECLARE
	company bigint := f_check_transaction(p_project_id, p_counter_project_id, p_bill_direction, p_issue_date, p_currency,
		p_counter_currency, p_gross_sum, p_counter_gross_sum);
BEGIN
	p_bill_generated_serial_number := f_next_bill_serial(company, 'TR', p_issue_date);
	INSERT INTO bills (bill_kind, company_id, project_id, counter_project_id, bill_direction, bill_status,
		customer_partner_name, bill_original_serial_number, bill_generated_serial_number, bill_title, issue_date, currency,
		counter_currency, gross_sum, counter_gross_sum, ledger_number, remark, bill_attr_1, bill_attr_2, bill_attr_3,
		bill_attr_4, bill_attr_5)
	VALUES ('TRANSACTION', company, p_project_id, p_counter_project_id, p_bill_direction, p_bill_status,
		p_customer_partner_name, p_bill_original_serial_number, p_bill_generated_serial_number, p_bill_title, p_issue_date,
		p_currency, p_counter_currency, p_gross_sum, p_counter_gross_sum, p_ledger_number, p_remark, p_bill_attr_1,
		p_bill_attr_2, p_bill_attr_3, p_bill_attr_4, p_bill_attr_5)
	RETURNING bill_id INTO p_bill_id;
	UPDATE bills SET main_bill_id = p_bill_id WHERE bill_id = p_bill_id;
END
$$;

-- The company of a transaction of its own; the other movements that V_SEC_TRANSACTIONS lists read only are
-- changed where they were made (BILL-082).
CREATE FUNCTION f_transaction_company(p_bill_id numeric)
RETURNS bigint
LANGUAGE plpgsql STABLE AS $$
DECLARE
	company bigint := f_bill_company(p_bill_id);
	kind text := (SELECT bill_kind FROM bills WHERE bill_id = p_bill_id);
BEGIN
	IF kind <> 'TRANSACTION' THEN
		PERFORM raise_application_error(-20001, 'BILL-082: ' || CASE kind
			WHEN 'PAYMENT' THEN 'A payment is changed or deleted in its invoice.'
			WHEN 'BULK_PAYMENT' THEN 'A bulk payment is changed or deleted in the Payment List.'
			ELSE 'An invoice paid at once or a transfer is changed or deleted as an invoice.' END);
	END IF;
	RETURN company;
END
$$;

CREATE FUNCTION p_update_transaction(p_bill_id numeric, p_project_id numeric, p_counter_project_id numeric,
	p_bill_direction text, p_bill_status text, p_customer_partner_name text, p_bill_original_serial_number text,
	p_bill_title text, p_issue_date timestamp, p_currency text, p_counter_currency text, p_gross_sum numeric,
	p_counter_gross_sum numeric, p_ledger_number text, p_remark text, p_bill_attr_1 text, p_bill_attr_2 text,
	p_bill_attr_3 text, p_bill_attr_4 text, p_bill_attr_5 text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	company bigint := f_transaction_company(p_bill_id);
	t bills%ROWTYPE;
BEGIN
	-- In a display currency (V_SEC_TRANSACTIONS converts) the amounts and the currencies are only shown: they stay
	-- as stored, and a changed one is refused.
	IF f_current_currency() <> 'XXX' THEN
		SELECT * INTO t FROM bills WHERE bill_id = p_bill_id;
		IF (p_currency, p_counter_currency, p_gross_sum, p_counter_gross_sum) IS DISTINCT FROM (f_current_currency(), f_current_currency(),
			f_in_current_currency(t.gross_sum, t.currency, t.issue_date), f_in_current_currency(t.counter_gross_sum, t.counter_currency, t.issue_date)) THEN
			PERFORM raise_application_error(-20001, 'BILL-073: In a display currency the amounts are only shown; change them in "Saját".');
		END IF;
		p_currency := t.currency; p_counter_currency := t.counter_currency; p_gross_sum := t.gross_sum; p_counter_gross_sum := t.counter_gross_sum;
	END IF;
	IF company <> f_check_transaction(p_project_id, p_counter_project_id, p_bill_direction, p_issue_date,
		p_currency, p_counter_currency, p_gross_sum, p_counter_gross_sum) THEN
		PERFORM raise_application_error(-20001, 'BILL-049: The folder belongs to another company.');
	END IF;
	UPDATE bills SET project_id = p_project_id, counter_project_id = p_counter_project_id,
		bill_direction = p_bill_direction, bill_status = p_bill_status, customer_partner_name = p_customer_partner_name,
		bill_original_serial_number = p_bill_original_serial_number, bill_title = p_bill_title, issue_date = p_issue_date,
		currency = p_currency, counter_currency = p_counter_currency, gross_sum = p_gross_sum,
		counter_gross_sum = p_counter_gross_sum, ledger_number = coalesce(p_ledger_number, ledger_number),
		remark = p_remark, bill_attr_1 = p_bill_attr_1, bill_attr_2 = p_bill_attr_2, bill_attr_3 = p_bill_attr_3,
		bill_attr_4 = p_bill_attr_4, bill_attr_5 = p_bill_attr_5,
		periodical_modified = CASE WHEN periodical_name IS NOT NULL THEN 'Y' END
	WHERE bill_id = p_bill_id AND bill_kind = 'TRANSACTION';
END
$$;

CREATE FUNCTION p_delete_transaction(p_bill_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_transaction_company(p_bill_id);
	DELETE FROM bills WHERE main_bill_id = p_bill_id AND bill_kind = 'TRANSACTION' AND bill_id <> p_bill_id;
	DELETE FROM bills WHERE bill_id = p_bill_id AND bill_kind = 'TRANSACTION';
END
$$;

-- The invoices and transfers whose money moves on their bank account by themselves, with no payment or bulk
-- payment of their own, and the day it moves (the actual pay date; a transfer's issue date): V_SEC_TRANSACTIONS
-- lists them, V_BANK_ACCOUNT_MOVEMENTS (32_internal_items.sql) sums them.
CREATE VIEW v_bills_paid_at_once AS
	SELECT b.bill_id, coalesce(b.actual_pay_deadline_date, CASE WHEN b.internal_mode = '#INTERNAL_TRANSFER' THEN b.issue_date END) AS paid_date
	FROM bills b
	WHERE b.split_flag IN ('SINGLE', 'MAIN')
		AND coalesce(b.actual_pay_deadline_date, CASE WHEN b.internal_mode = '#INTERNAL_TRANSFER' THEN b.issue_date END) IS NOT NULL
		AND NOT EXISTS (SELECT 1 FROM bills p WHERE p.main_bill_id = b.bill_id AND p.bill_kind = 'PAYMENT')
		AND NOT EXISTS (SELECT 1 FROM bulk_payment_allocations a WHERE a.invoice_bill_id = b.bill_id);

-- The transactions of the companies the employee sees: the base of ACCOUNT_FILTER and ClientView
-- TRANSACTIONS; the amounts in the display currency (F_IN_CURRENT_CURRENCY) of their issue date.
-- With them, read only, the other movements of bank accounts that V_BANK_ACCOUNT_MOVEMENTS sums
-- (32_internal_items.sql): payments, bulk payments, and invoices paid at once and transfers with their
-- bank account as the counter side on the day the money moves; a bank account chart's point drills down
-- to its account's movements here (F_GET_SYSTEM_CHART, 51_query.sql). TRANSACTION_ID is the invoice a row
-- belongs to (a payment's, an invoice paid at once itself), which CSJournalList's "View Invoice" opens.
CREATE VIEW v_sec_transactions AS
	SELECT b.bill_id, CASE WHEN b.bill_kind = 'PAYMENT' THEN b.main_bill_id WHEN b.bill_kind = 'INVOICE' AND b.internal_mode IS NULL
			THEN b.bill_id END AS transaction_id, b.main_bill_id, b.project_id, b.counter_project_id, b.company_id,
		b.bill_direction, b.bill_status, b.customer_partner_name, b.bill_original_serial_number,
		b.bill_generated_serial_number, b.bill_title, b.issue_date, coalesce(nullif(f_current_currency(), 'XXX'), b.currency) AS currency,
		coalesce(nullif(f_current_currency(), 'XXX'), b.counter_currency) AS counter_currency,
		f_in_current_currency(b.gross_sum, b.currency, b.issue_date) AS gross_sum,
		f_in_current_currency(b.counter_gross_sum, b.counter_currency, b.issue_date) AS counter_gross_sum,
		b.remark, b.bill_attr_1, b.bill_attr_2, b.bill_attr_3, b.bill_attr_4, b.bill_attr_5,
		CASE WHEN b.bill_kind = 'TRANSACTION' THEN f_right4bill(b.project_id, b.bill_status, b.employee_stamp) ELSE 'BILL_READ_ONLY' END AS right4bill, b.split_flag, b.ledger_number,
		b.employee_stamp
	FROM (SELECT t.* FROM bills t WHERE t.bill_kind IN ('TRANSACTION', 'PAYMENT', 'BULK_PAYMENT')
		UNION ALL
		SELECT (jsonb_populate_record(i, jsonb_build_object('counter_project_id', i.bank_account_id, 'counter_gross_sum', i.gross_sum,
			'counter_currency', i.currency, 'issue_date', pa.paid_date))).*
		FROM bills i JOIN v_bills_paid_at_once pa ON pa.bill_id = i.bill_id
		WHERE i.bill_kind = 'INVOICE' AND i.bank_account_id IS NOT NULL) b
	JOIN v_sec_companies c ON c.company_id = b.company_id
	WHERE f_right4bill(b.project_id, b.bill_status, b.employee_stamp) IS NOT NULL;

-- Bulk payments --------------------------------------------------------------------------------------

-- Per invoice (main bill): the amount still unpaid, not counting what the given bulk payment pays of it.
CREATE FUNCTION f_unpaid_without(p_invoice_bill_id numeric, p_bulk_bill_id numeric)
RETURNS numeric
LANGUAGE sql STABLE AS $$
	SELECT coalesce(m.gross_sum, 0) - pd.paid_gross_sum
		+ coalesce((SELECT paid_invoice_gross_sum FROM bulk_payment_allocations
			WHERE bulk_bill_id = p_bulk_bill_id AND invoice_bill_id = p_invoice_bill_id), 0)
	FROM bills m JOIN v_bill_paid pd ON pd.main_bill_id = m.bill_id
	WHERE m.bill_id = p_invoice_bill_id
$$;

CREATE VIEW v_sec_bulk_payments AS
	SELECT t.*, (SELECT string_agg(a.invoice_bill_id || ',' || a.paid_invoice_gross_sum || ',' || a.paid_invoice_gross_sum, ';'
			ORDER BY a.invoice_bill_id) FROM bulk_payment_allocations a WHERE a.bulk_bill_id = t.bill_id) AS invoice_amount_list,
		t.gross_sum - coalesce((SELECT sum(a.paid_invoice_gross_sum) FROM bulk_payment_allocations a
			WHERE a.bulk_bill_id = t.bill_id), 0) AS not_used_gross_sum
	FROM (
		SELECT b.bill_id, b.bill_id AS transaction_id, b.main_bill_id, b.project_id, b.counter_project_id, b.company_id,
			b.bill_direction, b.bill_status, b.customer_partner_name, b.bill_original_serial_number,
			b.bill_generated_serial_number, b.bill_title, b.issue_date, b.currency, b.counter_currency, b.gross_sum,
			b.counter_gross_sum, b.remark, b.bill_attr_1, b.bill_attr_2, b.bill_attr_3, b.bill_attr_4, b.bill_attr_5,
			'BILL_READ_WRITE'::varchar AS right4bill, b.split_flag, b.ledger_number, b.employee_stamp
		FROM bills b
		JOIN v_sec_companies c ON c.company_id = b.company_id
		WHERE b.bill_kind = 'BULK_PAYMENT') t;

-- Inserts (P_BILL_ID null) or updates a bulk payment and replaces its allocations by the list's rows
-- with an amount. An invoice is paid at most up to its unpaid amount (BILL-077), the allocations
-- together at most up to the payment (BILL-078).
CREATE FUNCTION p_upsert_bulk_payment(INOUT p_bill_id numeric, p_customer_partner_name text, p_project_id numeric,
	p_counter_project_id numeric, p_bill_direction text, p_gross_sum numeric, p_currency text,
	p_counter_gross_sum numeric, p_counter_currency text, p_issue_date timestamp, p_bill_status text, p_remark text,
	p_bill_original_serial_number text, p_bill_title text, p_bill_attr_1 text, p_bill_attr_2 text, p_bill_attr_3 text,
	p_bill_attr_4 text, p_bill_attr_5 text, p_invoice_amount_list text, OUT p_bill_generated_serial_number text)
LANGUAGE plpgsql AS $$
DECLARE
	company bigint;
	line text;
	f text[];
	inv bills%ROWTYPE;
	amount numeric;
	total numeric := 0;
BEGIN
	IF p_bill_direction IS NULL OR p_bill_direction NOT IN ('INCOMING', 'OUTGOING') THEN
		PERFORM raise_application_error(-20001, 'BILL-027: Choose whether the payment is to a supplier or from a customer.');
	END IF;
	IF p_customer_partner_name IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-027: The partner of the payment is not given.');
	END IF;
	SELECT company_id INTO company FROM projects WHERE project_id = p_counter_project_id;
	IF company IS NULL OR NOT EXISTS (SELECT 1 FROM v_sec_companies WHERE company_id = company) THEN
		PERFORM raise_application_error(-20001, 'Folder has not been selected for one end of the transaction.');
	END IF;
	IF p_issue_date IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-062: The date of the payment is not given.');
	END IF;
	IF p_gross_sum IS NULL OR p_counter_gross_sum IS NULL OR p_currency IS NULL OR p_counter_currency IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-073: The amounts and currencies of the payment are needed.');
	END IF;
	IF f_bank_account_currency(p_counter_project_id) IS NOT NULL AND f_bank_account_currency(p_counter_project_id) <> p_counter_currency THEN
		PERFORM raise_application_error(-20001, 'Payment from a bank account in other currency then that of the bank account''s is not allowed.');
	END IF;
	IF p_bill_id IS NULL THEN
		p_bill_generated_serial_number := f_next_bill_serial(company, 'BP', p_issue_date);
		INSERT INTO bills (bill_kind, company_id, bill_generated_serial_number, bill_direction, customer_partner_name, counter_project_id)
		VALUES ('BULK_PAYMENT', company, p_bill_generated_serial_number, p_bill_direction, p_customer_partner_name, p_counter_project_id)
		RETURNING bill_id INTO p_bill_id;
	ELSIF f_bill_company(p_bill_id) <> company OR NOT EXISTS (SELECT 1 FROM bills WHERE bill_id = p_bill_id AND bill_kind = 'BULK_PAYMENT') THEN
		PERFORM raise_application_error(-20002, 'BILL-001: No such bulk payment: ' || p_bill_id);
	ELSE
		SELECT bill_generated_serial_number INTO p_bill_generated_serial_number FROM bills WHERE bill_id = p_bill_id;
	END IF;
	UPDATE bills SET main_bill_id = p_bill_id, project_id = p_project_id, counter_project_id = p_counter_project_id,
		bill_direction = p_bill_direction, customer_partner_name = p_customer_partner_name, gross_sum = p_gross_sum,
		currency = p_currency, counter_gross_sum = p_counter_gross_sum, counter_currency = p_counter_currency,
		issue_date = p_issue_date, bill_status = p_bill_status, remark = p_remark,
		bill_original_serial_number = p_bill_original_serial_number, bill_title = p_bill_title,
		bill_attr_1 = p_bill_attr_1, bill_attr_2 = p_bill_attr_2, bill_attr_3 = p_bill_attr_3, bill_attr_4 = p_bill_attr_4,
		bill_attr_5 = p_bill_attr_5
	WHERE bill_id = p_bill_id;

	CREATE TEMP TABLE IF NOT EXISTS bulk_payment_new_allocations (invoice_bill_id bigint, amount numeric) ON COMMIT DROP;
	DELETE FROM bulk_payment_new_allocations;
	FOREACH line IN ARRAY string_to_array(coalesce(p_invoice_amount_list, ''), ';') LOOP
		f := string_to_array(line, ',');
		IF line = '' OR coalesce(f[2], '') = '' THEN
			CONTINUE;
		END IF;
		amount := f[2]::numeric;
		IF amount = 0 THEN
			CONTINUE;
		END IF;
		SELECT * INTO inv FROM bills WHERE bill_id = (SELECT coalesce(main_bill_id, bill_id) FROM bills WHERE bill_id = f[1]::numeric);
		IF NOT FOUND OR inv.bill_kind <> 'INVOICE' OR inv.company_id <> company OR inv.bill_direction <> p_bill_direction
			OR inv.customer_partner_name IS DISTINCT FROM p_customer_partner_name OR inv.currency <> p_currency THEN
			PERFORM raise_application_error(-20001, 'BILL-077: Invoice ' || f[1] || ' is not one of the partner''s invoices in the payment''s direction and currency.');
		END IF;
		IF amount > f_unpaid_without(inv.bill_id, p_bill_id) THEN
			PERFORM raise_application_error(-20001, 'BILL-077: The payment pays more of invoice ' || coalesce(inv.bill_generated_serial_number, inv.bill_id::text)
				|| ' than is unpaid of it (' || f_unpaid_without(inv.bill_id, p_bill_id) || ').');
		END IF;
		INSERT INTO bulk_payment_new_allocations VALUES (inv.bill_id, amount);
		total := total + amount;
	END LOOP;
	IF total > p_gross_sum THEN
		PERFORM raise_application_error(-20001, 'BILL-078: The invoices get ' || total || ', more than the payment''s ' || p_gross_sum || '.');
	END IF;
	DELETE FROM bulk_payment_allocations WHERE bulk_bill_id = p_bill_id;
	INSERT INTO bulk_payment_allocations (bulk_bill_id, invoice_bill_id, paid_invoice_gross_sum)
	SELECT p_bill_id, n.invoice_bill_id, sum(n.amount) FROM bulk_payment_new_allocations n GROUP BY n.invoice_bill_id;
	DROP TABLE bulk_payment_new_allocations;
END
$$;

CREATE FUNCTION p_delete_bulk_payment(p_bill_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_bill_company(p_bill_id);
	DELETE FROM bills WHERE bill_id = p_bill_id AND bill_kind = 'BULK_PAYMENT';
END
$$;

-- The bulk payments of a partner (SupplierForm, BulkPaymentList's partner combo).
CREATE FUNCTION p_get_partners_bulk_payments(p_partner_id numeric, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cur FOR
		SELECT bp.* FROM v_sec_bulk_payments bp
		JOIN v_sec_partners p ON p.company_id = bp.company_id AND p.partner_name = bp.customer_partner_name
		WHERE p.partner_id = p_partner_id
		ORDER BY bp.issue_date, bp.bill_id;
END
$$;

-- The invoice columns of V_SEC_BILLS for the invoices of a bulk payment's list: PAID = what the bulk
-- payment pays of it now, PREV = the same (the amount stored before this edit).
CREATE FUNCTION p_get_new_bills_list(p_company_id numeric, p_customer_partner_name text, p_bill_direction text,
	p_bill_status text, p_currency text, p_unpaid_only text, p_bulk_bill_id numeric, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cur FOR
		SELECT b.bill_id, b.main_bill_id, b.project_id, b.company_id, b.bill_direction, b.bill_status,
			b.customer_partner_name, b.bill_original_serial_number, b.bill_generated_serial_number, b.bill_title,
			b.fulfillment_date, b.issue_date, b.original_pay_deadline_date, b.actual_pay_deadline_date,
			b.project_fulfillment_date, b.net_sum, b.gross_sum, b.tax_percent, b.tax_sum, b.bank_account_id, b.currency,
			b.remark, b.bill_attr_1, b.bill_attr_2, b.bill_attr_3, b.bill_attr_4, b.bill_attr_5, b.right4bill, b.split_flag,
			b.payment_parts, b.unpaid_gross_sum, a.paid_invoice_gross_sum, a.paid_invoice_gross_sum AS prev_invoice_gross_sum,
			b.transaction_id, b.employee_stamp
		FROM v_sec_bills b
		LEFT JOIN bulk_payment_allocations a ON a.bulk_bill_id = p_bulk_bill_id AND a.invoice_bill_id = b.bill_id
		WHERE b.company_id = p_company_id AND b.customer_partner_name = p_customer_partner_name
			AND b.bill_direction = p_bill_direction AND b.split_flag IN ('SINGLE', 'MAIN')
			AND (p_bill_status IS NULL OR b.bill_status = p_bill_status)
			AND (p_currency IS NULL OR b.currency = p_currency)
			AND (coalesce(p_unpaid_only, 'N') <> 'Y' OR b.unpaid_gross_sum <> 0 OR a.paid_invoice_gross_sum IS NOT NULL)
		ORDER BY b.issue_date, b.bill_id;
END
$$;

-- The invoices a bulk payment pays.
CREATE FUNCTION p_get_payment_bill_list(p_bulk_bill_id numeric, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cur FOR
		SELECT b.bill_id, b.main_bill_id, b.project_id, b.company_id, b.bill_direction, b.bill_status,
			b.customer_partner_name, b.bill_original_serial_number, b.bill_generated_serial_number, b.bill_title,
			b.fulfillment_date, b.issue_date, b.original_pay_deadline_date, b.actual_pay_deadline_date,
			b.project_fulfillment_date, b.net_sum, b.gross_sum, b.tax_percent, b.tax_sum, b.bank_account_id, b.currency,
			b.remark, b.bill_attr_1, b.bill_attr_2, b.bill_attr_3, b.bill_attr_4, b.bill_attr_5, b.right4bill, b.split_flag,
			b.payment_parts, b.unpaid_gross_sum, a.paid_invoice_gross_sum, a.paid_invoice_gross_sum AS prev_invoice_gross_sum,
			b.transaction_id, b.employee_stamp
		FROM bulk_payment_allocations a
		JOIN v_sec_bills b ON b.bill_id = a.invoice_bill_id
		WHERE a.bulk_bill_id = p_bulk_bill_id
		ORDER BY b.issue_date, b.bill_id;
END
$$;

-- Periodical invoices and transactions ---------------------------------------------------------------

-- The start of the n-th period (0 = the first) from p_start.
CREATE FUNCTION f_period_start(p_start timestamp, p_period text, p_n int)
RETURNS timestamp
LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
	RETURN p_start + CASE p_period
		WHEN 'DAY' THEN make_interval(days => p_n)
		WHEN 'MONTH' THEN make_interval(months => p_n)
		WHEN 'QUARTER_YEAR' THEN make_interval(months => 3 * p_n)
		WHEN 'HALF_YEAR' THEN make_interval(months => 6 * p_n)
		WHEN 'YEAR' THEN make_interval(years => p_n)
	END;
END
$$;

-- The title of a period's bill: the series' name and the period, e.g. "Rent 2024.03", "Rent 2024.Q2".
CREATE FUNCTION f_period_title(p_name text, p_date timestamp, p_period text)
RETURNS text
LANGUAGE sql IMMUTABLE AS $$
	SELECT p_name || ' ' || CASE p_period
		WHEN 'DAY' THEN to_char(p_date, 'YYYY.MM.DD')
		WHEN 'MONTH' THEN to_char(p_date, 'YYYY.MM')
		WHEN 'QUARTER_YEAR' THEN to_char(p_date, 'YYYY') || '.Q' || to_char(p_date, 'Q')
		WHEN 'HALF_YEAR' THEN to_char(p_date, 'YYYY') || '.H' || CASE WHEN extract(month FROM p_date) <= 6 THEN 1 ELSE 2 END
		ELSE to_char(p_date, 'YYYY') END
$$;

-- Makes a bill for every period that starts between p_start and p_end and has none of the series yet, in
-- the folder. Mode INVOICE: invoices paid to the bank account (p_other_id) at the pay date when one is
-- given; mode TRANSACTION: transactions against the counter folder p_other_id. The net amount (gross for
-- transactions) is p_calc_fix (FIX), that of the series' previous bill (PREVIOUS_PERIOD) or of its bill a
-- year earlier (PREVIOUS_YEAR_SAME_PERIOD), p_calc_fix where there is none; P_CALC_LOGIC comes back as
-- the rule the first bill was made by. Dates: the expressions of F_TRANSLATE_DATE_STRING on the period's
-- start.
CREATE FUNCTION p_create_periodical_bills(p_name text, p_bill_status text, p_calc_fix numeric, p_currency text,
	p_bill_direction text, INOUT p_calc_logic text, p_period text, p_project_id numeric, p_start timestamp,
	p_end timestamp, p_mode text, p_other_id numeric, p_tax_percent numeric, p_issue_date_expression text,
	p_due_date_expression text, p_pay_date_expression text)
LANGUAGE plpgsql AS $$
DECLARE
	kind text := CASE p_mode WHEN 'INVOICE' THEN 'INVOICE' WHEN 'TRANSACTION' THEN 'TRANSACTION' END;
	company bigint := f_bill_folder_company(p_project_id);
	n int := 0;
	d timestamp;
	amount numeric;
	used text;
	first_logic text;
	issue timestamp;
	tax numeric := coalesce(p_tax_percent, 0);
	id numeric;
	serial text;
BEGIN
	IF kind IS NULL THEN
		PERFORM raise_application_error(-20001, 'BILL-080: Unknown mode of periodical bills: ' || coalesce(p_mode, ''));
	END IF;
	IF p_name IS NULL OR p_period IS NULL OR f_period_start(p_start, p_period, 1) IS NULL OR p_start IS NULL OR p_end IS NULL OR p_end < p_start THEN
		PERFORM raise_application_error(-20001, 'BILL-080: The name, the period and the interval of the series are needed.');
	END IF;
	IF p_calc_logic IS NULL OR p_calc_logic NOT IN ('FIX', 'PREVIOUS_PERIOD', 'PREVIOUS_YEAR_SAME_PERIOD') THEN
		PERFORM raise_application_error(-20001, 'BILL-080: Unknown amount logic: ' || coalesce(p_calc_logic, ''));
	END IF;
	-- The series is a variable type of the company, so the wizards offer its name again.
	IF NOT EXISTS (SELECT 1 FROM natural_bill_types WHERE company_id = company AND natural_bill_type_name = 'Periodical Invoice: ' || p_name) THEN
		INSERT INTO natural_bill_types (company_id, natural_bill_type_name, territory)
		VALUES (company, 'Periodical Invoice: ' || p_name, CASE p_period WHEN 'DAY' THEN 'DAY' WHEN 'YEAR' THEN 'YEAR' ELSE 'MONTH' END);
	END IF;
	LOOP
		d := f_period_start(p_start, p_period, n);
		EXIT WHEN d > p_end;
		n := n + 1;
		IF EXISTS (SELECT 1 FROM bills WHERE periodical_name = p_name AND project_id = p_project_id AND bill_kind = kind
			AND bill_title = f_period_title(p_name, d, p_period)) THEN
			CONTINUE;
		END IF;
		amount := NULL;
		used := p_calc_logic;
		IF p_calc_logic = 'PREVIOUS_PERIOD' THEN
			SELECT CASE kind WHEN 'INVOICE' THEN net_sum ELSE gross_sum END INTO amount FROM bills
			WHERE periodical_name = p_name AND project_id = p_project_id AND bill_kind = kind AND issue_date < d
			ORDER BY issue_date DESC LIMIT 1;
		ELSIF p_calc_logic = 'PREVIOUS_YEAR_SAME_PERIOD' THEN
			SELECT CASE kind WHEN 'INVOICE' THEN net_sum ELSE gross_sum END INTO amount FROM bills
			WHERE periodical_name = p_name AND project_id = p_project_id AND bill_kind = kind
				AND bill_title = f_period_title(p_name, d - interval '1 year', p_period);
		END IF;
		IF amount IS NULL THEN
			amount := p_calc_fix;
			used := 'FIX';
		END IF;
		first_logic := coalesce(first_logic, used);
		issue := coalesce(f_translate_date_string(p_issue_date_expression, d), d);
		IF kind = 'INVOICE' THEN
			SELECT * INTO id, serial FROM f_insert_bill(p_project_id, p_bill_direction, p_bill_status, NULL,
				f_period_title(p_name, d, p_period), f_period_title(p_name, d, p_period), issue, issue, f_translate_date_string(p_due_date_expression, d),
				CASE WHEN p_other_id IS NOT NULL THEN coalesce(f_translate_date_string(p_pay_date_expression, d), issue) END,
				issue, amount, amount + round(amount * tax / 100, 2), tax, round(amount * tax / 100, 2), p_other_id,
				p_currency, NULL, NULL, NULL, NULL, NULL, NULL);
		ELSE
			SELECT b, s INTO id, serial FROM f_insert_transaction(p_project_id, p_other_id, p_bill_direction, p_bill_status,
				NULL, p_name, f_period_title(p_name, d, p_period), issue, p_currency, p_currency, amount, amount, NULL, NULL,
				NULL, NULL, NULL, NULL, NULL) AS t(b, tr, s);
		END IF;
		UPDATE bills SET periodical_name = p_name, periodical_modified = 'N' WHERE bill_id = id;
	END LOOP;
	p_calc_logic := coalesce(first_logic, p_calc_logic);
END
$$;

-- Deletes the bills of the series in the folder that nobody has changed since they were made.
CREATE FUNCTION p_delete_periodical_bills(p_name text, p_project_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_bill_folder_company(p_project_id);
	DELETE FROM bills b WHERE b.periodical_name = p_name AND b.project_id = p_project_id AND b.periodical_modified = 'N'
		AND NOT EXISTS (SELECT 1 FROM bills p WHERE p.main_bill_id = b.bill_id AND p.bill_kind = 'PAYMENT')
		AND NOT EXISTS (SELECT 1 FROM bulk_payment_allocations a WHERE a.invoice_bill_id = b.bill_id);
END
$$;

-- Called after every save of invoices (InvoiceIO, BillWizardIO): the variables of a periodical series'
-- variable type ("Periodical Invoice: <name>", made by p_create_periodical_bills) are the series' bills,
-- one per bill with its folder, direction, status, net (gross for transactions) and fulfillment date, so
-- the planning's expressions see the actual amounts. Variables made by expressions are left alone.
CREATE FUNCTION p_syncronize_natural_bills()
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	DELETE FROM natural_bills nb USING natural_bill_types t, v_sec_companies c
	WHERE t.natural_bill_type_id = nb.natural_bill_type_id AND c.company_id = t.company_id
		AND t.natural_bill_type_name LIKE 'Periodical Invoice: %' AND nb.natural_expression_id IS NULL;
	INSERT INTO natural_bills (project_id, natural_bill_type_id, bill_direction, bill_status, net_sum, fulfillment_date,
		remark, creator_employee_id)
	SELECT b.project_id, t.natural_bill_type_id, b.bill_direction, b.bill_status,
		CASE b.bill_kind WHEN 'TRANSACTION' THEN b.gross_sum ELSE b.net_sum END,
		coalesce(b.fulfillment_date, b.issue_date), b.bill_generated_serial_number, f_current_employee_id()
	FROM bills b
	JOIN natural_bill_types t ON t.company_id = b.company_id AND t.natural_bill_type_name = 'Periodical Invoice: ' || b.periodical_name
	JOIN v_sec_companies c ON c.company_id = b.company_id
	WHERE b.periodical_name IS NOT NULL AND b.project_id IS NOT NULL AND coalesce(b.fulfillment_date, b.issue_date) IS NOT NULL
		AND b.bill_kind IN ('INVOICE', 'TRANSACTION');
END
$$;

-- Filter type, ClientInfos and ClientViews -----------------------------------------------------------

INSERT INTO t_filter_types (filter_type, root_element, base_view, key_column, column_definitions, statistics_select)
SELECT 'ACCOUNT_FILTER', 'ACCOUNT_FILTER_TY', 'V_SEC_TRANSACTIONS', 'BILL_ID',
	'<COLUMN_DEFINITION_LIST>' || string_agg(format('<FILTER_COLUMN_DEFINITION_TY><COLUMN_NAME>%s</COLUMN_NAME>'
		|| '<CLIENT_COLUMN_NAME>%s</CLIENT_COLUMN_NAME><CLIENT_COLUMN_TYPE>%s</CLIENT_COLUMN_TYPE>'
		|| '<CLIENT_EDITOR_TYPE>%s</CLIENT_EDITOR_TYPE><DATASOURCE>%s</DATASOURCE><DISPLAYMEMBER>%s</DISPLAYMEMBER>'
		|| '<VALUEMEMBER>%s</VALUEMEMBER><IS_VISIBLE>%s</IS_VISIBLE><IS_VIRTUAL>N</IS_VIRTUAL></FILTER_COLUMN_DEFINITION_TY>',
		c, t, ct, et, ds, dm, vm, v), '' ORDER BY o) || '</COLUMN_DEFINITION_LIST>',
	'sum(gross_sum), sum(counter_gross_sum), count(*), count(DISTINCT project_id)'
FROM (VALUES
	(1, 'COMPANY_ID', 'Company', 'ID', 'combobox', 'Companies', 'COMPANY_NAME', 'COMPANY_ID', 'N'),
	(2, 'PROJECT_ID', 'Folder', 'ID', 'combobox', 'AllProjects', 'PROJECT_NAME', 'PROJECT_ID', 'N'),
	(3, 'COUNTER_PROJECT_ID', 'Counter Folder', 'ID', 'combobox', 'AllProjects', 'PROJECT_NAME', 'PROJECT_ID', 'N'),
	(4, 'BILL_ID', 'Transaction', 'L', 'textbox', '', '', '', 'N'),
	(5, 'TRANSACTION_ID', 'Transaction Id', 'L', 'textbox', '', '', '', 'N'),
	(6, 'BILL_DIRECTION', 'Direction', 'LH', 'textbox', '', '', '', 'N'),
	(7, 'BILL_STATUS', 'Status', 'ID', 'combobox', 'BillStatii', 'BILL_STATUS_NAME', 'BILL_STATUS', 'Y'),
	(8, 'CUSTOMER_PARTNER_NAME', 'Partner', 'L', 'textbox', '', '', '', 'Y'),
	(9, 'BILL_TITLE', 'Title', 'L', 'textbox', '', '', '', 'Y'),
	(10, 'BILL_GENERATED_SERIAL_NUMBER', 'Serial Number', 'L', 'textbox', '', '', '', 'Y'),
	(11, 'ISSUE_DATE', 'Date', 'LH', 'datetime', '', '', '', 'Y'),
	(12, 'GROSS_SUM', 'Amount', 'LH', 'currency', '', '', '', 'Y'),
	(13, 'CURRENCY', 'Currency', 'ID', 'combobox', 'Currencies', 'CURRENCY', 'CURRENCY', 'Y')
) AS d (o, c, t, ct, et, ds, dm, vm, v);

-- The transaction columns (CORE TRANSACTIONS), the bulk payment columns (CORE BULK_PAYMENT) and their
-- lists' layouts (ACCOUNT, BULK_PAYMENT).
CREATE TABLE tmp_transaction_columns (sort_order int, fieldname varchar(100), title varchar(200), datatype varchar(100),
	width int, controltype varchar(100), summed boolean, everyday boolean);
INSERT INTO tmp_transaction_columns VALUES
	(1, 'BILL_ID', 'Id', 'System.Decimal', 60, NULL, false, false),
	(2, 'TRANSACTION_ID', 'Transaction', 'System.Decimal', 60, NULL, false, false),
	(3, 'MAIN_BILL_ID', 'Main Id', 'System.Decimal', 60, NULL, false, false),
	(4, 'PROJECT_ID', 'Folder', 'System.Decimal', 150, NULL, false, true),
	(5, 'COUNTER_PROJECT_ID', 'Counter Folder', 'System.Decimal', 150, NULL, false, true),
	(6, 'COMPANY_ID', 'Company', 'System.Decimal', 100, NULL, false, false),
	(7, 'BILL_DIRECTION', 'Direction', 'System.String', 80, NULL, false, false),
	(8, 'BILL_STATUS', 'Status', 'System.String', 80, NULL, false, true),
	(9, 'CUSTOMER_PARTNER_NAME', 'Partner', 'System.String', 160, NULL, false, true),
	(10, 'BILL_ORIGINAL_SERIAL_NUMBER', 'Original Serial', 'System.String', 100, NULL, false, false),
	(11, 'BILL_GENERATED_SERIAL_NUMBER', 'Serial', 'System.String', 100, NULL, false, true),
	(12, 'BILL_TITLE', 'Title', 'System.String', 180, NULL, false, true),
	(13, 'ISSUE_DATE', 'Date', 'System.DateTime', 80, 'datetime', false, true),
	(14, 'CURRENCY', 'Currency', 'System.String', 50, NULL, false, true),
	(15, 'COUNTER_CURRENCY', 'Counter Currency', 'System.String', 50, NULL, false, false),
	(16, 'GROSS_SUM', 'Amount', 'System.Decimal', 90, 'currency', true, true),
	(17, 'COUNTER_GROSS_SUM', 'Counter Amount', 'System.Decimal', 90, 'currency', true, false),
	(18, 'REMARK', 'Remark', 'System.String', 200, NULL, false, false),
	(19, 'BILL_ATTR_1', 'Attribute 1', 'System.String', 100, NULL, false, false),
	(20, 'BILL_ATTR_2', 'Attribute 2', 'System.String', 100, NULL, false, false),
	(21, 'BILL_ATTR_3', 'Attribute 3', 'System.String', 100, NULL, false, false),
	(22, 'BILL_ATTR_4', 'Attribute 4', 'System.String', 100, NULL, false, false),
	(23, 'BILL_ATTR_5', 'Attribute 5', 'System.String', 100, NULL, false, false),
	(24, 'RIGHT4BILL', 'Right', 'System.String', 80, NULL, false, false),
	(25, 'SPLIT_FLAG', 'Split', 'System.String', 60, NULL, false, false),
	(26, 'LEDGER_NUMBER', 'Ledger', 'System.String', 80, NULL, false, false),
	(27, 'EMPLOYEE_STAMP', 'Employee', 'System.Decimal', 80, NULL, false, false),
	(28, 'INVOICE_AMOUNT_LIST', 'Invoices Paid', 'System.String', 100, NULL, false, false),
	(29, 'NOT_USED_GROSS_SUM', 'Not Used', 'System.Decimal', 90, 'currency', true, true);

INSERT INTO client_views (name, type, readonly) VALUES
	('TRANSACTIONS', 'CORE', false), ('Default', 'ACCOUNT', false), ('Full', 'ACCOUNT', false),
	-- The view a new transaction filter names (Filter.New gives ACCOUNT_FILTER "Entry Simple").
	('Entry Simple', 'ACCOUNT', false),
	('BULK_PAYMENT', 'CORE', false), ('Default', 'BULK_PAYMENT', false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width,
	controltype, visible, readonly, canbesummed)
SELECT v.name, v.type, c.sort_order, c.fieldname, c.title, c.datatype, c.sort_order, c.width, c.controltype,
	CASE WHEN v.type = 'CORE' THEN true WHEN v.name = 'Full' THEN c.sort_order > 3 ELSE c.everyday END,
	false, c.summed
FROM client_views v CROSS JOIN tmp_transaction_columns c
WHERE ((v.name, v.type) IN (('TRANSACTIONS', 'CORE'), ('Default', 'ACCOUNT'), ('Full', 'ACCOUNT'), ('Entry Simple', 'ACCOUNT'))
		AND c.fieldname NOT IN ('INVOICE_AMOUNT_LIST', 'NOT_USED_GROSS_SUM'))
	OR (v.name, v.type) IN (('BULK_PAYMENT', 'CORE'), ('Default', 'BULK_PAYMENT'));

DROP TABLE tmp_transaction_columns;
