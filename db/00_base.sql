-- Calmelix database on PostgreSQL 15, standing in for the Oracle server the program was written for.
-- Files db/*.sql run in name order (db/setup.sh), each in one transaction, as role CALMELIX_OWNER
-- (owner of every object; it may create roles), in database "calmelix", schema public.
-- db/00-19_*.sql: the base, login and start objects; db/20_*.sql on: the modules' objects.
--
-- CONVENTIONS (every later file follows them)
--
-- Names. Unquoted, as on Oracle: COMPANIES, V_SEC_COMPANIES, P_INSERT_CLIENT_TRACELOG. PostgreSQL folds
--   them to lower case; the ODP.NET stand-in gives unquoted (lower-case) column names back in upper
--   case and PostgreSQL integer/numeric values as System.Decimal (Oracle NUMBER).
--   Packages are schemas: APOSEC.F_INSERT_COMPANY is function f_insert_company in schema aposec.
--
-- Routines. Every Oracle procedure/function is a PL/pgSQL FUNCTION (no PROCEDURE), called by the
--   stand-in as SELECT * FROM name(<in and in-out args in the order the caller adds them>):
--   * Oracle function              -> RETURNS <type>; the value goes to the ReturnValue parameter.
--   * procedure without OUT params -> RETURNS void.
--   * procedure with OUT params    -> OUT parameters, in the order the caller adds its Output params.
--   * function with OUT params too -> its return value is the FIRST OUT parameter, then the others.
--   * REF CURSOR out parameter     -> OUT p_cur refcursor, opened with OPEN p_cur FOR ...;
--   Input values arrive as untyped text the server converts to the declared types; an empty string
--   arrives as NULL (Oracle's '' is NULL). Use bigint for ids (identity columns), numeric for numbers, text/varchar for
--   strings, timestamp(0) for Oracle DATE, bytea for BLOB, text for CLOB.
--
-- Errors. raise_application_error(-20001, 'text') (below) raises 'ORA-20001: text'; the stand-in
--   turns it into OracleException.Number = 20001, Message "ORA-20001: text\nORA-06512: at ...".
--   A plain RAISE EXCEPTION 'text' becomes ORA-20000. PostgreSQL's own errors map to Oracle's
--   (not null -> ORA-01400 with the column, unique -> ORA-00001, no routine/privilege in a
--   stored procedure call -> ORA-06550 PLS-00201 ...; see stubs/Oracle.DataAccess/Client/OracleErrors.cs).
--   The code shows business errors ORA-20000..20019 and 20999 to the user.
--
-- Employees are database users. Each employee has a LOGIN role named like EMPLOYEES.DB_USER in lower
--   case (Oracle user ADMIN = role admin; EMPLOYEES.DB_USER holds 'ADMIN'), with its password in upper
--   case (Oracle compared passwords regardless of case; the ODP.NET stand-in sends them upper case), member of role
--   CALMELIX_USER, which holds the rights on the objects (granted by default privileges below, so
--   later files need no GRANTs for plain use). Application roles are database roles too: APO
--   (company registration, may use schema APOSEC). Who is logged in: session_user (use it, not
--   current_user, inside SECURITY DEFINER routines); F_CURRENT_EMPLOYEE_ID() gives the employee.
--
-- View parameters. DataLayer.SetViewParam(view, param, value) calls
--   P_SET_VIEW_PARAM(view, param, value text); a VP_* view reads F_VIEW_PARAM('VP_X', 'PARAM') (text,
--   NULL when unset; cast it, e.g. F_VIEW_PARAM('VP_COMPANY_SETTINGS','COMPANY_ID')::numeric). The
--   value is kept for the session (set_config), keyed by view and parameter name, case-insensitive.
--   Dates should be passed as text the server reads (the stand-in sends DateTime values as
--   'yyyy-MM-dd HH:mm:ss.ffffff').
--
-- Re-running: db/setup.sh rebuilds the database whenever db/*.sql changed (else leaves it as it is),
--   so files use plain CREATE; only cluster-wide roles are created "if missing".

-- Roles (cluster-wide; CALMELIX_OWNER, CALMELIX_USER exist already: setup.sh makes them).
DO $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'apo') THEN
		CREATE ROLE apo NOLOGIN;
	END IF;
END
$$;
COMMENT ON ROLE apo IS 'Calmelix application role APO: may register and delete companies (schema APOSEC).';

-- Rights of every employee on the objects later files create.
ALTER DEFAULT PRIVILEGES FOR ROLE calmelix_owner GRANT SELECT, INSERT, UPDATE, DELETE ON TABLES TO calmelix_user;
ALTER DEFAULT PRIVILEGES FOR ROLE calmelix_owner GRANT USAGE, SELECT ON SEQUENCES TO calmelix_user;
ALTER DEFAULT PRIVILEGES FOR ROLE calmelix_owner GRANT EXECUTE ON FUNCTIONS TO calmelix_user;
REVOKE ALL ON DATABASE calmelix FROM PUBLIC;
GRANT CONNECT, TEMPORARY ON DATABASE calmelix TO calmelix_user;
REVOKE CREATE ON SCHEMA public FROM PUBLIC;
GRANT USAGE ON SCHEMA public TO calmelix_user;

-- Oracle's one-row table, for SQL that selects FROM DUAL.
CREATE VIEW dual AS SELECT 'X'::varchar(1) AS dummy;

-- Oracle's RAISE_APPLICATION_ERROR(-20001, 'text'): raises 'ORA-20001: text'.
CREATE FUNCTION raise_application_error(p_code numeric, p_message text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	RAISE EXCEPTION '%', 'ORA-' || lpad(abs(p_code)::text, 5, '0') || ': ' || coalesce(p_message, '');
END
$$;

-- View parameters (see the top of this file).
CREATE FUNCTION f_view_param_key(p_view text, p_param text)
RETURNS text
LANGUAGE sql IMMUTABLE AS $$
	SELECT 'calmelix_vp.' || regexp_replace(lower(p_view), '[^a-z0-9_]', '_', 'g')
		|| '__' || regexp_replace(lower(p_param), '[^a-z0-9_]', '_', 'g')
$$;

CREATE FUNCTION p_set_view_param(p_view text, p_param text, p_value text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM set_config(f_view_param_key(p_view, p_param), coalesce(p_value, ''), false);
END
$$;

CREATE FUNCTION f_view_param(p_view text, p_param text)
RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT nullif(current_setting(f_view_param_key(p_view, p_param), true), '')
$$;
