-- Charts and their series (003 ChartIO, CSChart; ClientInfos CHARTS, SERIES, SERIES4CHART).
-- A series sums one column (SUM_DATA) of the rows its filter selects per period (TIME_SCALE, an
-- Oracle TRUNC format: DDD, WW, MM, Q, YYYY) of a date column (SUM_DATE), times SERIES_FACTOR;
-- SERIES_ROLLUP 'Y' accumulates the sums, starting at START_VALUE. SERIES_DATA keeps the computed
-- points (P_COMPUTE_SERIES_DATA). A chart shows its series in PRIORITY order; P_GET_CHART_RESULT
-- hands back THE_DATE with one THE_SUM_<SERIES_ID> column per series.
-- System charts (F_GET_SYSTEM_CHART) and their series get negative ids: the lists show ids > 0 only.
-- Conventions: see 00_base.sql.

CREATE SEQUENCE charts_seq;
CREATE SEQUENCE series_seq;
CREATE SEQUENCE system_charts_seq;

CREATE TABLE charts (
	chart_id                bigint PRIMARY KEY DEFAULT nextval('charts_seq'),
	chart_name              varchar(200),
	filter_id               bigint REFERENCES filters ON DELETE SET NULL,
	filter_id2              bigint REFERENCES filters ON DELETE SET NULL,
	creator_employee_id     bigint REFERENCES employees ON DELETE CASCADE,
	chart_title             varchar(400),
	chart_background_image  bytea,
	chart_border            varchar(100),
	chart_background_color  varchar(100),
	chart_interior_color    varchar(100),
	chart_gridline_x        varchar(1),
	chart_gridline_y        varchar(1)
);

CREATE TABLE series (
	series_id            bigint PRIMARY KEY DEFAULT nextval('series_seq'),
	series_name          varchar(200),
	filter_id            bigint REFERENCES filters ON DELETE CASCADE,
	creator_employee_id  bigint REFERENCES employees ON DELETE CASCADE,
	original_series_id   bigint,
	sum_data             varchar(60),
	sum_date             varchar(60),
	time_scale           varchar(10),
	start_value          numeric,
	series_factor        numeric,
	series_gallery       varchar(100),
	series_color         varchar(100),
	series_marker        varchar(100),
	series_line_style    varchar(100),
	series_line_width    varchar(10),
	series_rollup        varchar(1),
	series_connect       varchar(1)
);

CREATE TABLE chart_series (
	chart_id   bigint NOT NULL REFERENCES charts ON DELETE CASCADE,
	series_id  bigint NOT NULL REFERENCES series ON DELETE CASCADE,
	visible    varchar(1),
	stacked    varchar(1),
	merge      varchar(1),
	priority   numeric,
	PRIMARY KEY (chart_id, series_id)
);

CREATE TABLE series_data (
	series_id  bigint NOT NULL REFERENCES series ON DELETE CASCADE,
	the_date   timestamp(0) NOT NULL,
	the_sum    numeric,
	PRIMARY KEY (series_id, the_date)
);

-- The employee whose charts and series are listed (the parameter, else the current employee).
CREATE FUNCTION f_chart_employee_id(p_view text)
RETURNS numeric
LANGUAGE sql STABLE AS $$
	SELECT coalesce(f_view_param(p_view, 'EMPLOYEE_ID')::numeric, f_current_employee_id())
$$;

-- VP_EMPLOYEES_CHARTS (EMPLOYEE_ID): the employee's charts, system charts included.
CREATE VIEW vp_employees_charts AS
	SELECT c.chart_id, c.chart_name, c.filter_id, c.filter_id2, c.creator_employee_id, e.employee_name AS creator_employee_name,
		c.creator_employee_id AS user_employee_id, c.chart_title, c.chart_background_image, c.chart_border,
		c.chart_background_color, c.chart_interior_color, c.chart_gridline_x, c.chart_gridline_y
	FROM charts c
	LEFT JOIN employees e ON e.employee_id = c.creator_employee_id
	WHERE c.creator_employee_id = f_chart_employee_id('VP_EMPLOYEES_CHARTS');

-- VP_EMPLOYEES_SERIES (EMPLOYEE_ID): the employee's series.
CREATE VIEW vp_employees_series AS
	SELECT s.series_id, s.series_name, s.filter_id, e.employee_name AS creator_employee_name, s.creator_employee_id,
		s.creator_employee_id AS user_employee_id, s.original_series_id, s.sum_data, s.sum_date, s.time_scale,
		s.start_value, s.series_factor, s.series_gallery, s.series_color, s.series_marker, s.series_line_style,
		s.series_line_width, s.series_rollup, s.series_connect
	FROM series s
	LEFT JOIN employees e ON e.employee_id = s.creator_employee_id
	WHERE s.creator_employee_id = f_chart_employee_id('VP_EMPLOYEES_SERIES');

-- VP_EMPLOYEES_FILTERS (EMPLOYEE_ID): the filters the employee's charts and series may use.
CREATE VIEW vp_employees_filters AS
	SELECT f.filter_id, f.filter_name, f.filter_type
	FROM filters f
	WHERE f.creator_employee_id = f_chart_employee_id('VP_EMPLOYEES_FILTERS');

-- VP_CHARTS_SERIES_ID_LIST (CHART_ID): the series of a chart.
CREATE VIEW vp_charts_series_id_list AS
	SELECT cs.chart_id, cs.series_id, s.series_name, cs.visible, cs.stacked, cs.merge, cs.priority
	FROM chart_series cs
	JOIN charts c ON c.chart_id = cs.chart_id AND c.creator_employee_id = f_current_employee_id()
	JOIN series s ON s.series_id = cs.series_id
	WHERE cs.chart_id = f_view_param('VP_CHARTS_SERIES_ID_LIST', 'CHART_ID')::numeric;

-- VP_SERIES_DATA4CHART (SERIES_ID): the computed points of a series.
CREATE VIEW vp_series_data4chart AS
	SELECT d.the_date, d.the_sum
	FROM series_data d
	JOIN series s ON s.series_id = d.series_id AND s.creator_employee_id = f_current_employee_id()
	WHERE d.series_id = f_view_param('VP_SERIES_DATA4CHART', 'SERIES_ID')::numeric;

-- The series behind a chart's points, with their filters (drill-down from a point to its filter).
CREATE VIEW v_charts_series_seriesdata AS
	SELECT cs.chart_id, cs.priority, s.series_id, s.filter_id
	FROM chart_series cs
	JOIN series s ON s.series_id = cs.series_id
	WHERE s.creator_employee_id = f_current_employee_id();

CREATE FUNCTION f_check_own_chart(p_chart_id numeric)
RETURNS void
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM charts WHERE chart_id = p_chart_id AND creator_employee_id = f_current_employee_id()) THEN
		PERFORM raise_application_error(-20017, 'No such chart.');
	END IF;
END
$$;

CREATE FUNCTION f_check_own_series(p_series_id numeric)
RETURNS void
LANGUAGE plpgsql STABLE AS $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM series WHERE series_id = p_series_id AND creator_employee_id = f_current_employee_id()) THEN
		PERFORM raise_application_error(-20017, 'No such series.');
	END IF;
END
$$;

CREATE FUNCTION f_insert_chart(p_chart_name text, p_filter_id numeric, p_filter_id2 numeric, p_creator_employee_id numeric,
	p_chart_title text, p_chart_background_image bytea, p_chart_border text, p_chart_background_color text,
	p_chart_interior_color text, p_chart_gridline_x text, p_chart_gridline_y text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	id numeric;
BEGIN
	INSERT INTO charts (chart_name, filter_id, filter_id2, creator_employee_id, chart_title, chart_background_image,
		chart_border, chart_background_color, chart_interior_color, chart_gridline_x, chart_gridline_y)
	VALUES (p_chart_name, p_filter_id, p_filter_id2, coalesce(p_creator_employee_id, f_current_employee_id()), p_chart_title,
		p_chart_background_image, p_chart_border, p_chart_background_color, p_chart_interior_color, p_chart_gridline_x,
		p_chart_gridline_y)
	RETURNING chart_id INTO id;
	PERFORM f_check_own_chart(id);
	RETURN id;
END
$$;

CREATE FUNCTION p_update_chart(p_chart_id numeric, p_chart_name text, p_filter_id numeric, p_filter_id2 numeric,
	p_chart_title text, p_chart_border text, p_chart_background_color text, p_chart_interior_color text,
	p_chart_gridline_x text, p_chart_gridline_y text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_own_chart(p_chart_id);
	UPDATE charts SET chart_name = p_chart_name, filter_id = p_filter_id, filter_id2 = p_filter_id2, chart_title = p_chart_title,
		chart_border = p_chart_border, chart_background_color = p_chart_background_color,
		chart_interior_color = p_chart_interior_color, chart_gridline_x = p_chart_gridline_x, chart_gridline_y = p_chart_gridline_y
	WHERE chart_id = p_chart_id;
END
$$;

CREATE FUNCTION p_update_chart_background_image(p_chart_id numeric, p_chart_background_image bytea)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_own_chart(p_chart_id);
	UPDATE charts SET chart_background_image = p_chart_background_image WHERE chart_id = p_chart_id;
END
$$;

CREATE FUNCTION p_delete_chart(p_chart_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_own_chart(p_chart_id);
	DELETE FROM charts WHERE chart_id = p_chart_id;
END
$$;

CREATE FUNCTION f_insert_series(p_series_name text, p_filter_id numeric, p_creator_employee_id numeric, p_sum_data text,
	p_sum_date text, p_time_scale text, p_start_value numeric, p_series_factor numeric, p_series_gallery text,
	p_series_color text, p_series_marker text, p_series_line_style text, p_series_line_width text,
	p_series_rollup text, p_series_connect text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	id numeric;
BEGIN
	INSERT INTO series (series_name, filter_id, creator_employee_id, sum_data, sum_date, time_scale, start_value,
		series_factor, series_gallery, series_color, series_marker, series_line_style, series_line_width, series_rollup,
		series_connect)
	VALUES (p_series_name, p_filter_id, coalesce(p_creator_employee_id, f_current_employee_id()), p_sum_data, p_sum_date,
		p_time_scale, p_start_value, p_series_factor, p_series_gallery, p_series_color, p_series_marker, p_series_line_style,
		p_series_line_width, p_series_rollup, p_series_connect)
	RETURNING series_id INTO id;
	PERFORM f_check_own_series(id);
	RETURN id;
END
$$;

CREATE FUNCTION p_update_series(p_series_id numeric, p_series_name text, p_filter_id numeric, p_sum_data text,
	p_sum_date text, p_time_scale text, p_start_value numeric, p_series_factor numeric, p_series_gallery text,
	p_series_color text, p_series_marker text, p_series_line_style text, p_series_line_width text,
	p_series_rollup text, p_series_connect text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_own_series(p_series_id);
	UPDATE series SET series_name = p_series_name, filter_id = p_filter_id, sum_data = p_sum_data, sum_date = p_sum_date,
		time_scale = p_time_scale, start_value = p_start_value, series_factor = p_series_factor,
		series_gallery = p_series_gallery, series_color = p_series_color, series_marker = p_series_marker,
		series_line_style = p_series_line_style, series_line_width = p_series_line_width, series_rollup = p_series_rollup,
		series_connect = p_series_connect
	WHERE series_id = p_series_id;
END
$$;

CREATE FUNCTION p_delete_series(p_series_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	PERFORM f_check_own_series(p_series_id);
	DELETE FROM series WHERE series_id = p_series_id;
END
$$;

-- Recomputes the points of a series from the rows of its filter, each dated at the last day of its period
-- (the client takes a point's date as its period's end, the day after the previous point's as its start).
CREATE FUNCTION p_compute_series_data(p_series_id numeric)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
	s series%ROWTYPE;
	f filters%ROWTYPE;
	scale text;
BEGIN
	SELECT * INTO s FROM series WHERE series_id = p_series_id;
	IF NOT FOUND THEN
		PERFORM raise_application_error(-20017, 'No such series.');
	END IF;
	-- A system chart's series take the rows of the chart's filter; their own filter is what a point drills down to.
	SELECT * INTO f FROM filters WHERE filter_id = coalesce((SELECT c.filter_id FROM charts c JOIN chart_series cs
		ON cs.chart_id = c.chart_id WHERE cs.series_id = p_series_id AND c.chart_id < 0), s.filter_id);
	IF NOT FOUND THEN
		PERFORM raise_application_error(-20014, 'The series has no filter: ' || coalesce(s.series_name, ''));
	END IF;
	scale := CASE upper(coalesce(s.time_scale, 'MM')) WHEN 'DDD' THEN 'day' WHEN 'DD' THEN 'day' WHEN 'WW' THEN 'week'
		WHEN 'MM' THEN 'month' WHEN 'Q' THEN 'quarter' WHEN 'YYYY' THEN 'year' ELSE 'month' END;
	DELETE FROM series_data WHERE series_id = p_series_id;
	EXECUTE format('INSERT INTO series_data (series_id, the_date, the_sum) '
		|| 'SELECT $1, p.the_date, CASE WHEN $2 = ''Y'' THEN coalesce($3, 0) + sum(p.the_sum) OVER (ORDER BY p.the_date) ELSE p.the_sum END '
		|| 'FROM (SELECT (date_trunc(%L, b.%I) + $5 - interval ''1 day'')::timestamp(0) AS the_date, sum(b.%I) * coalesce($4, 1) AS the_sum '
		|| 'FROM (%s) b WHERE b.%I IS NOT NULL GROUP BY 1) p',
		scale, lower(s.sum_date), lower(s.sum_data), f_filter_sql(f.filter_type, f.filter), lower(s.sum_date))
	USING p_series_id, s.series_rollup, s.start_value, s.series_factor,
		CASE scale WHEN 'quarter' THEN interval '3 months' ELSE ('1 ' || scale)::interval END;
END
$$;

-- The points of a chart's series, one row per date: THE_DATE, THE_SUM_<SERIES_ID>...
CREATE FUNCTION p_get_chart_result(p_chart_id numeric, OUT p_cur refcursor)
LANGUAGE plpgsql AS $$
DECLARE
	r record;
	columns text := '';
BEGIN
	PERFORM f_check_own_chart(p_chart_id);
	FOR r IN SELECT cs.series_id FROM chart_series cs WHERE cs.chart_id = p_chart_id ORDER BY cs.priority, cs.series_id LOOP
		PERFORM p_compute_series_data(r.series_id);
		columns := columns || format(', max(d.the_sum) FILTER (WHERE d.series_id = %s) AS %I', r.series_id, 'the_sum_' || r.series_id);
	END LOOP;
	OPEN p_cur FOR EXECUTE 'SELECT d.the_date' || columns
		|| ' FROM series_data d JOIN chart_series cs ON cs.series_id = d.series_id AND cs.chart_id = $1'
		|| ' GROUP BY d.the_date ORDER BY d.the_date'
	USING p_chart_id;
END
$$;

-- A generated chart for the current employee; returns its (negative) CHART_ID.
-- 'Filter Rolled+Changes': p1 filter id, p2 period (TIME_SCALE, default MM), p3 the column summed
-- (default GROSS_SUM), p4 the date column (default ISSUE_DATE): the changes per period and their
-- running total.
CREATE FUNCTION f_get_system_chart(p_system_chart_type text, p1 text, p2 text, p3 text, p4 text, p5 text, p6 text,
	p7 text, p8 text)
RETURNS numeric
LANGUAGE plpgsql AS $$
DECLARE
	chart numeric;
	changes numeric;
	rolled numeric;
	flt filters%ROWTYPE;
BEGIN
	IF p_system_chart_type = 'Filter Rolled+Changes' THEN
		SELECT * INTO flt FROM filters WHERE filter_id = p1::numeric;
		IF NOT FOUND THEN
			PERFORM raise_application_error(-20014, 'The filter does not exist: ' || coalesce(p1, ''));
		END IF;
		chart := -nextval('system_charts_seq');
		INSERT INTO charts (chart_id, chart_name, filter_id, creator_employee_id, chart_title, chart_gridline_x, chart_gridline_y)
		VALUES (chart, p_system_chart_type, flt.filter_id, f_current_employee_id(), flt.filter_name, 'N', 'Y');
		changes := -nextval('series_seq');
		rolled := -nextval('series_seq');
		INSERT INTO series (series_id, series_name, filter_id, creator_employee_id, sum_data, sum_date, time_scale,
			series_factor, series_gallery, series_rollup, series_connect)
		VALUES (changes, 'Changes', flt.filter_id, f_current_employee_id(), coalesce(p3, 'GROSS_SUM'), coalesce(p4, 'ISSUE_DATE'),
				coalesce(p2, 'MM'), 1, 'Henger', 'N', 'N'),
			(rolled, 'Rolled', flt.filter_id, f_current_employee_id(), coalesce(p3, 'GROSS_SUM'), coalesce(p4, 'ISSUE_DATE'),
				coalesce(p2, 'MM'), 1, 'Vonal', 'Y', 'Y');
		INSERT INTO chart_series (chart_id, series_id, visible, stacked, merge, priority)
		VALUES (chart, rolled, 'Y', 'N', 'N', 1), (chart, changes, 'Y', 'N', 'N', 2);
		RETURN chart;
	END IF;
	PERFORM raise_application_error(-20018, 'Unknown system chart: ' || coalesce(p_system_chart_type, ''));
END
$$;

INSERT INTO client_infos (name, datasource, select_sql, insert_sql, update_sql, delete_sql, orderby_sql) VALUES
	('CHARTS', 'VP_EMPLOYEES_CHARTS',
		'SELECT CHART_ID, CHART_NAME, FILTER_ID, FILTER_ID2, CREATOR_EMPLOYEE_ID, CREATOR_EMPLOYEE_NAME, USER_EMPLOYEE_ID, '
		|| 'CHART_TITLE, CHART_BORDER, CHART_BACKGROUND_COLOR, CHART_INTERIOR_COLOR, CHART_GRIDLINE_X, CHART_GRIDLINE_Y FROM ',
		NULL, NULL, NULL, ' ORDER BY CHART_NAME'),
	('SERIES', 'VP_EMPLOYEES_SERIES',
		'SELECT SERIES_ID, SERIES_NAME, FILTER_ID, CREATOR_EMPLOYEE_NAME, CREATOR_EMPLOYEE_ID, USER_EMPLOYEE_ID, '
		|| 'ORIGINAL_SERIES_ID, SUM_DATA, SUM_DATE, TIME_SCALE, START_VALUE, SERIES_FACTOR, SERIES_GALLERY, SERIES_COLOR, '
		|| 'SERIES_MARKER, SERIES_LINE_STYLE, SERIES_LINE_WIDTH, SERIES_ROLLUP, SERIES_CONNECT FROM ',
		NULL, NULL, NULL, ' ORDER BY SERIES_NAME'),
	-- A series added to a chart without VISIBLE (CSChartView's new row gives none) is shown.
	('SERIES4CHART', 'VP_CHARTS_SERIES_ID_LIST',
		'SELECT CHART_ID, SERIES_ID, SERIES_NAME, VISIBLE, STACKED, MERGE, PRIORITY FROM ',
		'INSERT INTO CHART_SERIES (CHART_ID, SERIES_ID, VISIBLE, STACKED, MERGE, PRIORITY) '
		|| 'SELECT CHART_ID, {0}, coalesce(nullif(''{1}'', ''''), ''Y''), ''{2}'', ''{3}'', {4} FROM CHARTS '
		|| 'WHERE CHART_ID = F_VIEW_PARAM(''VP_CHARTS_SERIES_ID_LIST'', ''CHART_ID'')::numeric AND CREATOR_EMPLOYEE_ID = F_CURRENT_EMPLOYEE_ID()',
		'UPDATE CHART_SERIES SET SERIES_ID = {0}, VISIBLE = ''{1}'', STACKED = ''{2}'', MERGE = ''{3}'', PRIORITY = {4} '
		|| 'WHERE SERIES_ID = {5} AND CHART_ID IN (SELECT CHART_ID FROM CHARTS '
		|| 'WHERE CHART_ID = F_VIEW_PARAM(''VP_CHARTS_SERIES_ID_LIST'', ''CHART_ID'')::numeric AND CREATOR_EMPLOYEE_ID = F_CURRENT_EMPLOYEE_ID())',
		'DELETE FROM CHART_SERIES WHERE SERIES_ID = {0} AND CHART_ID IN (SELECT CHART_ID FROM CHARTS '
		|| 'WHERE CHART_ID = F_VIEW_PARAM(''VP_CHARTS_SERIES_ID_LIST'', ''CHART_ID'')::numeric AND CREATOR_EMPLOYEE_ID = F_CURRENT_EMPLOYEE_ID())',
		' ORDER BY PRIORITY');
