-- The saved filters on the dashboard (BillDashboard's "Selected Filters" tab, FilterDashboardSelector):
-- which of the employee's filters are drawn, in which column and place, on which axes. The flag, place
-- (PRIORITY: odd = left column, even = right) and axes are columns of FILTERS (21_filters.sql).
-- Conventions: see 00_base.sql.

-- The rows of the selector: the place as the order in the left or the right column.
CREATE VIEW v_sec_filters_dashboard AS
	SELECT f.filter_id, f.filter_name, f.filter_type, f.is_ondashboard,
		CASE WHEN f.priority IS NOT NULL AND f.priority::int % 2 = 1 THEN (f.priority::int + 1) / 2 END AS left_order,
		CASE WHEN f.priority IS NOT NULL AND f.priority::int % 2 = 0 THEN f.priority::int / 2 END AS right_order,
		f.x_axis_option, f.y_axis_option
	FROM filters f
	WHERE f.is_temporary = 'N' AND f.creator_employee_id = f_current_employee_id()
		AND f.filter_type IN ('ACCOUNT_FILTER', 'FINANCIAL_BILL_FILTER', 'ITEM_FILTER', 'NATURAL_BILL_FILTER');

-- Place and axes of a filter's chart; an empty priority leaves the place to the dashboard.
CREATE FUNCTION p_save_filter_on_dashboard_priority(p_filter_id numeric, p_priority text, p_x_axis_option text,
	p_y_axis_option text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	UPDATE filters SET priority = nullif(p_priority, '')::numeric, x_axis_option = p_x_axis_option,
		y_axis_option = p_y_axis_option
	WHERE filter_id = p_filter_id AND creator_employee_id = f_current_employee_id();
END
$$;

INSERT INTO client_infos (name, datasource, select_sql, orderby_sql) VALUES
	('V_SEC_FILTERS_EXTENDEDPROPS', 'V_SEC_FILTERS_DASHBOARD',
		'SELECT FILTER_ID, FILTER_NAME, FILTER_TYPE, IS_ONDASHBOARD, LEFT_ORDER, RIGHT_ORDER, X_AXIS_OPTION, Y_AXIS_OPTION FROM ',
		' ORDER BY FILTER_TYPE, FILTER_NAME');

INSERT INTO client_views (name, type, item, readonly) VALUES ('FILTERS_ONDASHBOARD', 'CORE', 'V_SEC_FILTERS_DASHBOARD', false);
INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width,
	controltype, visible, readonly) VALUES
	('FILTERS_ONDASHBOARD', 'CORE', 1, 'FILTER_ID', 'Id', 'System.Decimal', 0, 60, NULL, false, true),
	('FILTERS_ONDASHBOARD', 'CORE', 2, 'FILTER_NAME', 'Filter', 'System.String', 1, 220, NULL, true, true),
	('FILTERS_ONDASHBOARD', 'CORE', 3, 'FILTER_TYPE', 'Kind', 'System.String', 2, 140, NULL, true, true),
	('FILTERS_ONDASHBOARD', 'CORE', 4, 'IS_ONDASHBOARD', 'On Dashboard', 'System.String', 3, 80, 'checkbox', true, false),
	('FILTERS_ONDASHBOARD', 'CORE', 5, 'LEFT_ORDER', 'Left Column', 'System.Decimal', 4, 80, NULL, true, false),
	('FILTERS_ONDASHBOARD', 'CORE', 6, 'RIGHT_ORDER', 'Right Column', 'System.Decimal', 5, 80, NULL, true, false),
	('FILTERS_ONDASHBOARD', 'CORE', 7, 'X_AXIS_OPTION', 'Dates', 'System.String', 6, 160, NULL, true, false),
	('FILTERS_ONDASHBOARD', 'CORE', 8, 'Y_AXIS_OPTION', 'Amounts', 'System.String', 7, 160, NULL, true, false);

-- The system charts of the lists' "Draw" buttons (f_get_system_chart, 24_charts.sql) are made without
-- colours and line widths, and ChartForm reads them: an empty colour name is a transparent colour, which
-- the chart control refuses as back colour, and an empty line width doesn't convert. Charts and series
-- made without them get these.
ALTER TABLE charts ALTER COLUMN chart_background_color SET DEFAULT 'White';
ALTER TABLE charts ALTER COLUMN chart_interior_color SET DEFAULT 'White';
ALTER TABLE series ALTER COLUMN series_color SET DEFAULT 'SteelBlue';
ALTER TABLE series ALTER COLUMN series_line_width SET DEFAULT '2';
