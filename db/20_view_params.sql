-- View parameters: DataLayer.SetViewParam(view, name, value) stores a value for this connection
-- (a session setting); the parameterised views (VP_*, VX_*) read it with F_VIEW_PARAM. Keys are
-- (view name, parameter name); one view may read another view's key.
-- Also the connection's display currency (DataLayer.SetCurrency) and the server-side SELECT
-- behind DataLayer.GetSQLResultAsRefCur.

CREATE OR REPLACE FUNCTION f_view_param_key(p_view_name text, p_param_name text) RETURNS text
LANGUAGE sql IMMUTABLE AS $$
	SELECT 'vp.' || lower(regexp_replace(p_view_name, '[^A-Za-z0-9_]', '_', 'g'))
		|| '.' || lower(regexp_replace(p_param_name, '[^A-Za-z0-9_]', '_', 'g'))
$$;

CREATE OR REPLACE PROCEDURE p_set_view_param(p_view_name text, p_param_name text, p_value text)
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM set_config(f_view_param_key(p_view_name, p_param_name), coalesce(p_value, ''), false);
END;
$$;

-- The stored value, NULL when unset or set to null.
CREATE OR REPLACE FUNCTION f_view_param(p_view_name text, p_param_name text) RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT nullif(current_setting(f_view_param_key(p_view_name, p_param_name), true), '')
$$;

-- 'XXX' (or nothing) = amounts stay in their own currency.
CREATE OR REPLACE PROCEDURE p_set_currency(p_currency text)
LANGUAGE plpgsql AS $$
BEGIN
	CALL p_set_view_param('#SESSION', 'CURRENCY', p_currency);
END;
$$;

CREATE OR REPLACE FUNCTION f_current_currency() RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT coalesce(f_view_param('#SESSION', 'CURRENCY'), 'XXX')
$$;

-- Runs the client's SELECT and hands it back as a cursor.
CREATE OR REPLACE PROCEDURE p_get_sql_result(p_sql text, INOUT p_cursor refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cursor FOR EXECUTE p_sql;
END;
$$;
