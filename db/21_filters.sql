-- Filters: the filter XML the client builds (003 Filter.cs / FilterTypes.cs, root <TYPE>_TY) is
-- stored and interpreted here. T_FILTER_TYPES tells per filter type the root element, the view
-- whose rows a filter selects from, its key, the filterable columns (COLUMN_DEFINITION_LIST,
-- re-attached to every filter of the type) and the aggregates of the type's statistics.
-- Each part of the schema registers its own filter types (e.g. 22_partners.sql).
-- Conventions: see 00_base.sql.
-- Condition semantics (FILTER_CONDITION_TY): RANGE L_VALUE..H_VALUE (an empty or '#NULL' bound is
-- open; dates 'yyyy.MM.dd' or a relative expression as F_TRANSLATE_DATE_STRING reads it), LIST
-- (LIST_CONDITION/TEXT_TY/TEXT values), FILTER (the rows of the stored filter FILTER_ID, matched
-- on that filter type's key); EXCLUDE 'Y' negates the condition.

CREATE TABLE t_filter_types (
	filter_type        varchar(30) PRIMARY KEY,
	root_element       varchar(40) NOT NULL,
	base_view          varchar(60) NOT NULL,
	key_column         varchar(60) NOT NULL,
	column_definitions text NOT NULL,        -- <COLUMN_DEFINITION_LIST>...</COLUMN_DEFINITION_LIST>
	statistics_select  text                  -- select list of the aggregates, NULL: COUNT(*)
);

CREATE SEQUENCE filters_seq;

CREATE TABLE filters (
	filter_id           bigint PRIMARY KEY DEFAULT nextval('filters_seq'),
	filter_type         varchar(30) NOT NULL REFERENCES t_filter_types ON UPDATE CASCADE,
	filter_name         varchar(200),
	creator_employee_id bigint REFERENCES employees ON DELETE CASCADE,
	filter              text NOT NULL,
	is_temporary        varchar(1) NOT NULL DEFAULT 'N',
	filter_favorite     varchar(1) NOT NULL DEFAULT 'N',
	is_ondashboard      varchar(1) NOT NULL DEFAULT 'N',
	priority            numeric,
	x_axis_option       varchar(60),
	y_axis_option       varchar(60),
	created             timestamp NOT NULL DEFAULT localtimestamp
);

-- The client's XML (it may carry an encoding="utf-16" declaration) as an xml value.
CREATE FUNCTION f_filter_doc(p_filter_xml text) RETURNS xml
LANGUAGE sql IMMUTABLE AS $$
	SELECT xmlparse(document regexp_replace(p_filter_xml, '^\s*<\?xml[^>]*\?>', ''))
$$;

CREATE FUNCTION f_xml_text(p_node xml, p_path text) RETURNS text
LANGUAGE sql IMMUTABLE AS $$
	SELECT (xpath(CASE WHEN p_path LIKE '/%' THEN p_path ELSE '/*/' || p_path END || '/text()', p_node))[1]::text
$$;

-- The column definition of a filter type's column (NULL when the type has no such column).
CREATE FUNCTION f_filter_column_definition(p_filter_type text, p_column_name text) RETURNS xml
LANGUAGE sql STABLE AS $$
	SELECT d
	FROM t_filter_types t,
		unnest(xpath('/COLUMN_DEFINITION_LIST/FILTER_COLUMN_DEFINITION_TY', t.column_definitions::xml)) d
	WHERE t.filter_type = p_filter_type
		AND upper(f_xml_text(d, 'COLUMN_NAME')) = upper(p_column_name)
$$;

-- Relative dates: 'YYYY:MM:DD', 'YYYY:MM' (first of the month), 'YYYY' (first of the year); a part
-- is the reference date's own (YYYY, MM, DD) or a number; a trailing +n / -n moves by n units of
-- the last part (days, months, years). The reference date is today when NULL.
CREATE FUNCTION f_translate_date_string(p_expression text, p_reference_date timestamp DEFAULT NULL)
RETURNS timestamp
LANGUAGE plpgsql STABLE AS $$
DECLARE
	m text[];
	ref date := coalesce(p_reference_date::date, current_date);
	y int;
	mo int := 1;
	d int := 1;
	shift int := 0;
	result date;
BEGIN
	m := regexp_match(upper(trim(p_expression)), '^(YYYY|\d{4})(?::(MM|\d{1,2}))?(?::(DD|\d{1,2}))?\s*([+-]\s*\d+)?$');
	IF m IS NULL THEN
		RAISE EXCEPTION 'ORA-20010: Invalid date expression: %', p_expression;
	END IF;
	y := CASE WHEN m[1] = 'YYYY' THEN extract(year FROM ref)::int ELSE m[1]::int END;
	IF m[2] IS NOT NULL THEN
		mo := CASE WHEN m[2] = 'MM' THEN extract(month FROM ref)::int ELSE m[2]::int END;
	END IF;
	IF m[3] IS NOT NULL THEN
		d := CASE WHEN m[3] = 'DD' THEN extract(day FROM ref)::int ELSE m[3]::int END;
	END IF;
	IF m[4] IS NOT NULL THEN
		shift := replace(m[4], ' ', '')::int;
	END IF;
	result := make_date(y, mo, 1) + (d - 1);
	IF m[3] IS NOT NULL THEN
		result := result + shift;
	ELSIF m[2] IS NOT NULL THEN
		result := result + make_interval(months => shift);
	ELSE
		result := result + make_interval(years => shift);
	END IF;
	RETURN result;
END
$$;

-- A date bound of a condition: 'yyyy.MM.dd' or a relative expression.
CREATE FUNCTION f_filter_date(p_value text) RETURNS date
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF p_value ~ '^\s*\d{4}\.\s*\d{1,2}\.\s*\d{1,2}\.?\s*$' THEN
		RETURN to_date(replace(p_value, ' ', ''), 'YYYY.MM.DD');
	END IF;
	RETURN f_translate_date_string(p_value, NULL)::date;
END
$$;

-- The SELECT a filter stands for: the rows of its type's view that meet every condition. A list value
-- with '%' matches by LIKE; with PROJECT_HIERARCHY_METHOD 1 (with sub-folders) a list of folders
-- (PROJECT_ID) takes their sub-folders too.
CREATE FUNCTION f_filter_sql(p_filter_type text, p_filter_xml text, p_depth int DEFAULT 0)
RETURNS text
LANGUAGE plpgsql STABLE AS $$
DECLARE
	ft t_filter_types;
	doc xml;
	cond xml;
	def xml;
	alias text;
	col text;
	target text;
	ctype text;
	lv text;
	hv text;
	part text;
	parts text[] := '{}';
	vals text[];
	likes text[];
	is_date boolean;
	sub filters;
	sub_type t_filter_types;
BEGIN
	SELECT * INTO ft FROM t_filter_types WHERE filter_type = p_filter_type;
	IF NOT FOUND THEN
		RAISE EXCEPTION 'ORA-20011: Unknown filter type: %', p_filter_type;
	END IF;
	IF p_depth > 10 THEN
		RAISE EXCEPTION 'ORA-20012: Filter conditions refer to each other in a circle.';
	END IF;
	doc := f_filter_doc(p_filter_xml);
	alias := coalesce(nullif(f_xml_text(doc, '/*/TABLE_ALIAS'), ''), 'B');

	FOR cond IN SELECT unnest(xpath('/*/COLUMN_CONDITION_LIST/FILTER_CONDITION_TY', doc)) LOOP
		col := f_xml_text(cond, 'COLUMN_NAME');
		def := f_filter_column_definition(p_filter_type, col);
		IF def IS NULL THEN
			RAISE EXCEPTION 'ORA-20013: The filter has a condition on an unknown column: %', col;
		END IF;
		target := format('%I.%I', lower(alias), lower(col));
		ctype := upper(coalesce(f_xml_text(cond, 'CONDITION_TYPE'), ''));
		part := NULL;
		IF ctype = 'RANGE' THEN
			lv := nullif(nullif(trim(coalesce(f_xml_text(cond, 'L_VALUE'), '')), ''), '#NULL');
			hv := nullif(nullif(trim(coalesce(f_xml_text(cond, 'H_VALUE'), '')), ''), '#NULL');
			is_date := lower(coalesce(f_xml_text(def, 'CLIENT_EDITOR_TYPE'), '')) = 'datetime';
			IF lv IS NOT NULL THEN
				part := CASE WHEN is_date THEN format('%s >= %L::date', target, f_filter_date(lv))
					ELSE format('%s >= %L', target, lv) END;
			END IF;
			IF hv IS NOT NULL THEN
				part := concat_ws(' AND ', part, CASE WHEN is_date THEN format('%s < %L::date', target, f_filter_date(hv) + 1)
					ELSE format('%s <= %L', target, hv) END);
			END IF;
		ELSIF ctype = 'LIST' THEN
			SELECT array_agg(format('%L', v::text)) FILTER (WHERE strpos(v::text, '%') = 0),
				array_agg(format('%s LIKE %L', target, v::text)) FILTER (WHERE strpos(v::text, '%') > 0)
			INTO vals, likes
			FROM unnest(xpath('/*/LIST_CONDITION/TEXT_TY/TEXT/text()', cond)) v;
			IF vals IS NOT NULL AND col = 'PROJECT_ID' AND f_xml_text(doc, '/*/PROJECT_HIERARCHY_METHOD') = '1' THEN
				part := format('%s IN (SELECT t.project_id FROM unnest(ARRAY[%s]::numeric[]) l, f_project_tree(l, ''Y'') t)',
					target, array_to_string(vals, ', '));
			ELSIF vals IS NOT NULL THEN
				part := format('%s IN (%s)', target, array_to_string(vals, ', '));
			END IF;
			part := nullif(concat_ws(' OR ', part, array_to_string(likes, ' OR ')), '');
		ELSIF ctype = 'FILTER' THEN
			SELECT * INTO sub FROM filters WHERE filter_id = f_xml_text(cond, 'FILTER_ID')::numeric;
			IF NOT FOUND THEN
				RAISE EXCEPTION 'ORA-20014: The filter refers to a missing filter: %', f_xml_text(cond, 'FILTER_ID');
			END IF;
			SELECT * INTO sub_type FROM t_filter_types WHERE filter_type = sub.filter_type;
			part := format('%s IN (SELECT s.%I FROM (%s) s)', target, lower(sub_type.key_column),
				f_filter_sql(sub.filter_type, sub.filter, p_depth + 1));
		ELSE
			RAISE EXCEPTION 'ORA-20015: Unknown condition type % on column %', ctype, col;
		END IF;
		IF part IS NOT NULL THEN
			IF f_xml_text(cond, 'EXCLUDE') = 'Y' THEN
				part := format('(%s) IS NOT TRUE', part);
			END IF;
			parts := parts || ('(' || part || ')');
		END IF;
	END LOOP;

	RETURN format('SELECT %I.* FROM %I %I', lower(alias), lower(ft.base_view), lower(alias))
		|| CASE WHEN cardinality(parts) > 0 THEN ' WHERE ' || array_to_string(parts, ' AND ') ELSE '' END;
END
$$;

-- A new, empty filter of the type with its column definitions (DataLayer.CreateFilter).
CREATE FUNCTION f_create_filter(p_filter_type text) RETURNS text
LANGUAGE plpgsql STABLE AS $$
DECLARE
	ft t_filter_types;
BEGIN
	SELECT * INTO ft FROM t_filter_types WHERE filter_type = p_filter_type;
	IF NOT FOUND THEN
		RAISE EXCEPTION 'ORA-20011: Unknown filter type: %', p_filter_type;
	END IF;
	RETURN format('<%s><FILTER_ID>0</FILTER_ID><FILTER_NAME></FILTER_NAME><FILTER_TYPE>%s</FILTER_TYPE>'
		|| '<DEFAULT_CLIENTVIEW></DEFAULT_CLIENTVIEW><CREATOR_EMPLOYEE_ID>%s</CREATOR_EMPLOYEE_ID>'
		|| '<PROJECT_HIERARCHY_METHOD>0</PROJECT_HIERARCHY_METHOD>%s<COLUMN_CONDITION_LIST></COLUMN_CONDITION_LIST></%s>',
		ft.root_element, ft.filter_type, coalesce(f_current_employee_id(), 0), ft.column_definitions, ft.root_element);
END
$$;

-- The stored filter XML with its type's column definitions put back in.
CREATE FUNCTION f_filter_with_definitions(p_filter_type text, p_filter_xml text) RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT regexp_replace(
		regexp_replace(regexp_replace(p_filter_xml, '^\s*<\?xml[^>]*\?>', ''), '<COLUMN_DEFINITION_LIST>.*</COLUMN_DEFINITION_LIST>|<COLUMN_DEFINITION_LIST\s*/>', '', 's'),
		'(<COLUMN_CONDITION_LIST)', replace(t.column_definitions, '\', '\\') || '\1')
	FROM t_filter_types t WHERE t.filter_type = p_filter_type
$$;

CREATE FUNCTION f_get_filter_xml(p_filter_id numeric, OUT p_filter_xml text, OUT p_filter_type text)
LANGUAGE plpgsql STABLE AS $$
BEGIN
	SELECT f_filter_with_definitions(f.filter_type, f.filter), f.filter_type
	INTO p_filter_xml, p_filter_type
	FROM filters f WHERE f.filter_id = p_filter_id;
	IF NOT FOUND THEN
		RAISE EXCEPTION 'ORA-20014: The filter does not exist: %', p_filter_id;
	END IF;
END
$$;

-- The XML as stored: FILTER_ID set to the stored id, without column definitions.
CREATE FUNCTION f_filter_for_storage(p_filter_xml text, p_filter_id numeric) RETURNS text
LANGUAGE sql IMMUTABLE AS $$
	SELECT regexp_replace(
		regexp_replace(regexp_replace(p_filter_xml, '^\s*<\?xml[^>]*\?>', ''), '<COLUMN_DEFINITION_LIST>.*</COLUMN_DEFINITION_LIST>|<COLUMN_DEFINITION_LIST\s*/>', '', 's'),
		'<FILTER_ID>[^<]*</FILTER_ID>', '<FILTER_ID>' || p_filter_id || '</FILTER_ID>')
$$;

-- Inserts (FILTER_ID not positive or not stored yet) or updates the filter; returns its id.
CREATE FUNCTION f_save_filter(p_filter_type text, p_filter_xml text, p_is_favorite text, p_is_ondashboard text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	doc xml := f_filter_doc(p_filter_xml);
	id numeric := coalesce(nullif(f_xml_text(doc, '/*/FILTER_ID'), ''), '0')::numeric;
	name text := f_xml_text(doc, '/*/FILTER_NAME');
BEGIN
	PERFORM f_filter_sql(p_filter_type, p_filter_xml);
	UPDATE filters SET filter_name = name, filter = f_filter_for_storage(p_filter_xml, id),
		filter_favorite = coalesce(p_is_favorite, 'N'), is_ondashboard = coalesce(p_is_ondashboard, 'N'), is_temporary = 'N'
	WHERE filter_id = id AND id > 0 AND creator_employee_id = f_current_employee_id();
	IF NOT FOUND THEN
		id := nextval('filters_seq');
		INSERT INTO filters (filter_id, filter_type, filter_name, creator_employee_id, filter, filter_favorite, is_ondashboard)
		VALUES (id, p_filter_type, name, f_current_employee_id(), f_filter_for_storage(p_filter_xml, id),
			coalesce(p_is_favorite, 'N'), coalesce(p_is_ondashboard, 'N'));
	END IF;
	RETURN id;
END
$$;

CREATE FUNCTION p_delete_filter(p_filter_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	DELETE FROM filters WHERE filter_id = p_filter_id AND creator_employee_id = f_current_employee_id();
END
$$;

CREATE FUNCTION p_save_filter_on_dashboard(p_filter_id numeric, p_is_ondashboard text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	UPDATE filters SET is_ondashboard = p_is_ondashboard
	WHERE filter_id = p_filter_id AND creator_employee_id = f_current_employee_id();
END
$$;

-- An unsaved filter kept for the session's charts; returns its id.
CREATE FUNCTION f_insert_temporary_filter(p_filter_type text, p_filter_xml text) RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	id numeric := nextval('filters_seq');
BEGIN
	PERFORM f_filter_sql(p_filter_type, p_filter_xml);
	INSERT INTO filters (filter_id, filter_type, filter_name, creator_employee_id, filter, is_temporary)
	VALUES (id, p_filter_type, f_xml_text(f_filter_doc(p_filter_xml), '/*/FILTER_NAME'), f_current_employee_id(),
		f_filter_for_storage(p_filter_xml, id), 'Y');
	RETURN id;
END
$$;

-- The rows the filter selects.
CREATE FUNCTION p_get_filter_result(p_filter_type text, p_filter_xml text, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
BEGIN
	OPEN p_cur FOR EXECUTE f_filter_sql(p_filter_type, p_filter_xml);
END
$$;

-- One row: the type's aggregates over the rows the filter selects.
CREATE FUNCTION p_get_filter_statistics(p_filter_type text, p_filter_xml text, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
DECLARE
	stats text;
BEGIN
	SELECT coalesce(statistics_select, 'COUNT(*)') INTO stats FROM t_filter_types WHERE filter_type = p_filter_type;
	OPEN p_cur FOR EXECUTE 'SELECT ' || stats || ' FROM (' || f_filter_sql(p_filter_type, p_filter_xml) || ') b';
END
$$;

-- Readable description with the tags Filter.GetFilterDescription renders: <fn> name, <ind1> one
-- condition, <fc> column, <fd> value, <c> remark, <err> error. An error found is also kept for
-- P_RAISE_DESCRIPTION_ERROR. Detail level 0 lists the conditions; above 0 the list values too.
CREATE FUNCTION f_get_filter_description(p_filter_type text, p_filter_xml text, p_detail_level numeric)
RETURNS text
LANGUAGE plpgsql AS $$
DECLARE
	doc xml;
	cond xml;
	def xml;
	col text;
	ctype text;
	lv text;
	hv text;
	labels text;
	line text;
	result text;
BEGIN
	PERFORM set_config('calmelix.description_error', '', false);
	BEGIN
		doc := f_filter_doc(p_filter_xml);
		result := format('<fn>%s</fn>', coalesce(f_xml_text(doc, '/*/FILTER_NAME'), ''));
		FOR cond IN SELECT unnest(xpath('/*/COLUMN_CONDITION_LIST/FILTER_CONDITION_TY', doc)) LOOP
			col := f_xml_text(cond, 'COLUMN_NAME');
			def := f_filter_column_definition(p_filter_type, col);
			ctype := upper(coalesce(f_xml_text(cond, 'CONDITION_TYPE'), ''));
			line := format('<fc>%s</fc>: ', coalesce(f_xml_text(def, 'CLIENT_COLUMN_NAME'), col));
			IF f_xml_text(cond, 'EXCLUDE') = 'Y' THEN
				line := line || '<c>not</c> ';
			END IF;
			IF ctype = 'RANGE' THEN
				lv := coalesce(nullif(f_xml_text(cond, 'L_VALUE'), '#NULL'), '');
				hv := coalesce(nullif(f_xml_text(cond, 'H_VALUE'), '#NULL'), '');
				line := line || format('<fd>%s</fd> - <fd>%s</fd>', lv, hv);
			ELSIF ctype = 'LIST' THEN
				SELECT string_agg(coalesce(nullif(f_xml_text(v, 'Label'), ''), f_xml_text(v, 'TEXT')), ', ')
				INTO labels FROM unnest(xpath('/*/LIST_CONDITION/TEXT_TY', cond)) v;
				IF p_detail_level > 0 THEN
					line := line || format('<fd>%s</fd>', coalesce(labels, ''));
				ELSE
					line := line || format('<fd>%s</fd> <c>(%s)</c>', coalesce(split_part(labels, ', ', 1), ''),
						cardinality(xpath('/*/LIST_CONDITION/TEXT_TY', cond)));
				END IF;
			ELSIF ctype = 'FILTER' THEN
				SELECT format('<fd>%s</fd>', f.filter_name) INTO labels FROM filters f
				WHERE f.filter_id = f_xml_text(cond, 'FILTER_ID')::numeric;
				line := line || coalesce(labels, '');
			END IF;
			result := result || E'\r\n' || format('<ind1>%s</ind1>', line);
		END LOOP;
		PERFORM f_filter_sql(p_filter_type, p_filter_xml);
	EXCEPTION WHEN OTHERS THEN
		PERFORM set_config('calmelix.description_error', SQLERRM, false);
		result := coalesce(result, '') || E'\r\n' || format('<err>%s</err>', regexp_replace(SQLERRM, '^ORA-\d{5}: ', ''));
	END;
	RETURN result;
END
$$;

-- Raises the error the last description found, if any.
CREATE FUNCTION p_raise_description_error()
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	err text := nullif(current_setting('calmelix.description_error', true), '');
BEGIN
	IF err IS NOT NULL THEN
		IF err ~ '^ORA-\d{5}: ' THEN
			RAISE EXCEPTION '%', err;
		END IF;
		RAISE EXCEPTION 'ORA-20016: %', err;
	END IF;
END
$$;

-- 'Y' when a chart or series of the user is built on the filter (CHARTS, SERIES: 24_charts.sql).
CREATE FUNCTION f_is_chart_built_on(p_filter_id numeric)
RETURNS varchar
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF EXISTS (SELECT 1 FROM series WHERE filter_id = p_filter_id AND series_id > 0)
		OR EXISTS (SELECT 1 FROM charts WHERE p_filter_id IN (filter_id, filter_id2) AND chart_id > 0) THEN
		RETURN 'Y';
	END IF;
	RETURN 'N';
END
$$;

-- The user's filters; VX_SEC_FILTERS.FILTER_TYPE (SetViewParam) limits the type.
CREATE VIEW vx_sec_lazy_filters AS
	SELECT f.filter_id, f.filter_name, f.filter_type, f.filter, f_is_chart_built_on(f.filter_id) AS is_chart_built_on, f.filter_favorite,
		f.is_ondashboard AS filter_ondashboard
	FROM filters f
	WHERE f.is_temporary = 'N'
		AND f.creator_employee_id = f_current_employee_id()
		AND (f_view_param('VX_SEC_FILTERS', 'FILTER_TYPE') IS NULL OR f.filter_type = f_view_param('VX_SEC_FILTERS', 'FILTER_TYPE'));

CREATE VIEW vx_sec_filters AS
	SELECT * FROM vx_sec_lazy_filters;

CREATE VIEW v_sec_filters_extendedprops AS
	SELECT f.filter_id, f.filter_type, f.priority, f.x_axis_option, f.y_axis_option, f.is_ondashboard
	FROM filters f
	WHERE f.is_temporary = 'N' AND f.creator_employee_id = f_current_employee_id();

-- The filter list of DataPool.LoadFilters (it selects from VX_SEC_LAZY_FILTERS into a table named
-- after this datasource).
INSERT INTO client_infos (name, datasource, select_sql, orderby_sql) VALUES
	('FILTERS_NEW', 'VX_SEC_LAZY_FILTERS',
		'SELECT FILTER_ID, FILTER_NAME, FILTER_TYPE, NULL FILTER, IS_CHART_BUILT_ON, FILTER_FAVORITE, FILTER_ONDASHBOARD FROM ',
		' ORDER BY FILTER_NAME');
