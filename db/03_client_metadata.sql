-- Client metadata the program loads from the database: ClientInfos (SQL fragments per dataset),
-- ClientViews (column layouts / DataTable schemas), client messages and bubble help.
-- Conventions: see 00_base.sql.
--
-- ClientInfos: one CLIENT_INFOS row per key the code asks for (ClientInfos.Instance.ClientInfoCollection[key]).
--   Columns hold the attribute values of <clientinfo>: DATASOURCE (also the DataTable name the code
--   fills), SELECT_SQL (ends with "FROM "), WHERE_SQL (starts " WHERE"), ORDERBY_SQL (" ORDER BY"),
--   INSERT_SQL/UPDATE_SQL/DELETE_SQL/EXPORT_SQL; {0}.. are String.Format places the code fills, :1..
--   positional binds it adds. F_GET_CLIENTINFOS_XML() gives the document
--   <clientinfos version="..."><clientinfo name= datasource= select= .../>...</clientinfos>
--   for ClientInfos.Deserialize (DataLayer.LoadSettingsFromDatabase).
-- ClientViews: CLIENT_VIEWS (NAME, TYPE: CORE, FINANCIAL, ...; ITEM, READONLY) and CLIENT_VIEW_COLUMNS
--   (one <column> each, in SORT_ORDER; DATATYPE a Type.GetType name like System.Decimal).
--   F_GET_CLIENTVIEWS_XML() gives <clientviews version=""><clientview type= name= ...><column .../>...
--   for ClientViews.Deserialize (DataLayer.LoadAsyncClientViews). "type" is written before "name", so a
--   CORE view's name is never translated.
-- Versions: CLIENT_METADATA_VERSIONS (CLIENTINFOS, CLIENTVIEWS). A later file adding rows may raise them.
-- Later files add their keys with plain INSERTs into these tables.

CREATE TABLE client_metadata_versions (
	metadata_name  varchar(30) PRIMARY KEY,
	version        varchar(30) NOT NULL
);

CREATE TABLE client_infos (
	name         varchar(100) PRIMARY KEY,
	datasource   varchar(4000),
	select_sql   varchar(4000),
	insert_sql   varchar(4000),
	update_sql   varchar(4000),
	delete_sql   varchar(4000),
	where_sql    varchar(4000),
	orderby_sql  varchar(4000),
	export_sql   varchar(4000)
);

CREATE TABLE client_views (
	name      varchar(100) NOT NULL,
	type      varchar(30) NOT NULL CHECK (type IN ('CORE', 'NATURAL', 'FINANCIAL', 'PROJECT', 'DOCUMENT', 'SCHEDULES',
		'PARTNER', 'ITEM', 'TRANSLOCATION', 'ACCOUNT', 'BILL_ITEM', 'BULK_PAYMENT')),
	item      varchar(100),
	readonly  boolean NOT NULL DEFAULT false,
	PRIMARY KEY (name, type)
);

CREATE TABLE client_view_columns (
	view_name            varchar(100) NOT NULL,
	view_type            varchar(30) NOT NULL,
	sort_order           integer NOT NULL,
	fieldname            varchar(100) NOT NULL,
	associatedfieldname  varchar(100),
	title                varchar(200),
	datatype             varchar(100) NOT NULL DEFAULT 'System.String',
	visibleindex         integer NOT NULL DEFAULT 0,
	groupbylevel         integer NOT NULL DEFAULT 0,
	width                integer NOT NULL DEFAULT 100,
	controltype          varchar(100),
	formatspecifier      varchar(100),
	visible              boolean NOT NULL DEFAULT true,
	readonly             boolean NOT NULL DEFAULT false,
	canbesorted          boolean NOT NULL DEFAULT true,
	canbegrouped         boolean NOT NULL DEFAULT true,
	canbesummed          boolean NOT NULL DEFAULT false,
	PRIMARY KEY (view_name, view_type, fieldname),
	FOREIGN KEY (view_name, view_type) REFERENCES client_views ON DELETE CASCADE
);

CREATE FUNCTION f_get_clientinfos_xml()
RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT xmlelement(name clientinfos,
		xmlattributes((SELECT version FROM client_metadata_versions WHERE metadata_name = 'CLIENTINFOS') AS version),
		(SELECT xmlagg(xmlelement(name clientinfo, xmlattributes(
				ci.name AS name, ci.datasource AS datasource, ci.select_sql AS "select", ci.insert_sql AS insert,
				ci.delete_sql AS delete, ci.update_sql AS update, ci.where_sql AS "where",
				ci.orderby_sql AS orderby, ci.export_sql AS export)) ORDER BY ci.name)
		 FROM client_infos ci))::text
$$;

CREATE FUNCTION f_get_clientviews_xml()
RETURNS text
LANGUAGE sql STABLE AS $$
	SELECT xmlelement(name clientviews,
		xmlattributes((SELECT version FROM client_metadata_versions WHERE metadata_name = 'CLIENTVIEWS') AS version),
		(SELECT xmlagg(xmlelement(name clientview,
				xmlattributes(v.type AS type, v.name AS name, v.item AS item, v.readonly AS readonly),
				(SELECT xmlagg(xmlelement(name "column", xmlattributes(
						c.fieldname AS fieldname, c.associatedfieldname AS associatedfieldname, c.title AS title,
						c.datatype AS datatype, c.visibleindex AS visibleindex, c.groupbylevel AS groupbylevel,
						c.width AS width, c.controltype AS controltype, c.formatspecifier AS formatspecifier,
						c.visible AS visible, c.readonly AS readonly, c.canbesorted AS canbesorted,
						c.canbegrouped AS canbegrouped, c.canbesummed AS canbesummed)) ORDER BY c.sort_order)
				 FROM client_view_columns c WHERE c.view_name = v.name AND c.view_type = v.type))
			ORDER BY v.name, v.type)
		 FROM client_views v))::text
$$;

-- Client messages: translations of the client's texts per language (ClientInfo CLIENT_MESSAGES).
-- ERROR_ID is the text key; the row 'CM.Version' holds the version of the set in ERROR_TEXT.
CREATE TABLE client_messages (
	error_id    varchar(4000) NOT NULL,
	lang        varchar(3) NOT NULL,
	error_text  varchar(4000),
	PRIMARY KEY (error_id, lang)
);

-- The messages in the current employee's language (setting LANG, default ENG).
CREATE VIEW v_client_messages AS
	SELECT error_id, error_text, lang FROM client_messages
	WHERE lang = coalesce(f_get_employee_setting('LANG'), 'ENG') OR error_id = 'CM.Version';

-- Bubble help messages (ClientInfo BUBBLE_MESSAGES) and the employee's statistics of them.
-- The row 'Bubble-0000' holds the version of the set in LOCATIONNAMELIST.
CREATE TABLE bubble_messages (
	error_id              varchar(100) NOT NULL,
	lang                  varchar(3) NOT NULL,
	triggereventnamelist  varchar(4000),
	locationnamelist      varchar(4000),
	msgtext               varchar(4000),
	resulteventname       varchar(200),
	normalreadsec         numeric,
	PRIMARY KEY (error_id, lang)
);

CREATE TABLE bubble_message_stats (
	employee_id       bigint NOT NULL REFERENCES employees ON DELETE CASCADE,
	error_id          varchar(100) NOT NULL,
	displaycount      numeric NOT NULL DEFAULT 0,
	totaldisplaysec   numeric NOT NULL DEFAULT 0,
	maxdisplaysec     numeric NOT NULL DEFAULT 0,
	resulteventcount  numeric NOT NULL DEFAULT 0,
	ordervalue        numeric,
	PRIMARY KEY (employee_id, error_id)
);

CREATE VIEW v_bubble_messages AS
	SELECT b.error_id, b.triggereventnamelist, b.locationnamelist, b.msgtext, b.resulteventname, b.normalreadsec,
		coalesce(s.displaycount, 0) AS displaycount, coalesce(s.totaldisplaysec, 0) AS totaldisplaysec,
		coalesce(s.maxdisplaysec, 0) AS maxdisplaysec, coalesce(s.resulteventcount, 0) AS resulteventcount,
		s.ordervalue
	FROM bubble_messages b
	LEFT JOIN bubble_message_stats s ON s.error_id = b.error_id AND s.employee_id = f_current_employee_id()
	WHERE b.lang = coalesce(f_get_employee_setting('LANG'), 'ENG') OR b.error_id = 'Bubble-0000';

-- Statistics of one bubble message for the current employee (DataLayer.SaveBubbleMessageStats).
CREATE FUNCTION p_save_bubble_message_stats(p_error_id text, p_displaycount numeric, p_totaldisplaysec numeric,
	p_maxdisplaysec numeric, p_resulteventcount numeric, p_ordervalue numeric)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
	INSERT INTO bubble_message_stats (employee_id, error_id, displaycount, totaldisplaysec, maxdisplaysec, resulteventcount, ordervalue)
	VALUES (f_current_employee_id(), p_error_id, coalesce(p_displaycount, 0), coalesce(p_totaldisplaysec, 0),
		coalesce(p_maxdisplaysec, 0), coalesce(p_resulteventcount, 0), p_ordervalue)
	ON CONFLICT (employee_id, error_id) DO UPDATE SET displaycount = excluded.displaycount,
		totaldisplaysec = excluded.totaldisplaysec, maxdisplaysec = excluded.maxdisplaysec,
		resulteventcount = excluded.resulteventcount, ordervalue = excluded.ordervalue;
END
$$;

-- F_CAN_LOCAL_SETTING_FILE_USED('CLIENT_MESSAGE' | 'BUBBLE_MESSAGE', version): 'Y' when the client's own
-- copy of that version is the database's current one, else 'N' (the client then loads the rows).
CREATE FUNCTION f_can_local_setting_file_used(p_setting_type text, p_version text)
RETURNS varchar
LANGUAGE sql STABLE AS $$
	SELECT CASE WHEN p_version = (CASE p_setting_type
			WHEN 'CLIENT_MESSAGE' THEN (SELECT max(error_text) FROM client_messages WHERE error_id = 'CM.Version')
			WHEN 'BUBBLE_MESSAGE' THEN (SELECT max(locationnamelist) FROM bubble_messages WHERE error_id = 'Bubble-0000')
		END) THEN 'Y' ELSE 'N' END::varchar
$$;
