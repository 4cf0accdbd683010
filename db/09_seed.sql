-- Seed rows: one company, its administrator (database user ADMIN, password admin123, role APO, every
-- right in the company), the company settings, and the client metadata rows of the login and start.
-- Conventions: see 00_base.sql.

INSERT INTO companies (company_name) VALUES ('Calmelix');

DO $$
BEGIN
	IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'admin') THEN
		CREATE ROLE admin LOGIN;
	END IF;
	ALTER ROLE admin LOGIN PASSWORD 'ADMIN123';
	GRANT calmelix_user, apo TO admin;
END
$$;

INSERT INTO employees (company_id, employee_name, db_user, hire_date)
SELECT company_id, 'Administrator', 'ADMIN', localtimestamp(0) FROM companies WHERE company_name = 'Calmelix';

INSERT INTO employee_companies (employee_id, company_id, is_apa, me_right)
SELECT e.employee_id, e.company_id, 'Y', 'ME_READ_WRITE' FROM employees e WHERE e.db_user = 'ADMIN';

INSERT INTO employee_settings (employee_id, setting_name, setting_value)
SELECT employee_id, 'LANG', 'ENG' FROM employees WHERE db_user = 'ADMIN';

INSERT INTO company_setting_names (setting_name, setting_group, default_value) VALUES
	('COMPANY''S DEFAULT CURRENCY', 'Currency', 'EUR');

INSERT INTO client_metadata_versions (metadata_name, version) VALUES ('CLIENTINFOS', '1'), ('CLIENTVIEWS', '1');

INSERT INTO client_messages (error_id, lang, error_text) VALUES ('CM.Version', 'ENG', '1');
INSERT INTO bubble_messages (error_id, lang, locationnamelist) VALUES ('Bubble-0000', 'ENG', '1');

-- ClientInfo keys of the login and start.
INSERT INTO client_infos (name, datasource, select_sql, where_sql, orderby_sql, update_sql) VALUES
	('COMPANIES', 'V_SEC_COMPANIES', 'SELECT COMPANY_ID, COMPANY_NAME FROM ', NULL, ' ORDER BY COMPANY_NAME', NULL),
	('EMPLOYEES_APA', 'V_SEC_EMPLOYEES', 'SELECT EMPLOYEE_ID, EMPLOYEE_NAME, COMPANY_ID FROM ', NULL, ' ORDER BY EMPLOYEE_NAME', NULL),
	('EMPLOYEES_MAIN', 'V_SEC_EMPLOYEES',
		'SELECT EMPLOYEE_ID, COMPANY_ID, COMPANY_NAME, EMPLOYEE_NAME, BIRTH_PLACE, BIRTH_DATE, CITIZENSHIP, MOTHERS_NAME, '
		|| 'TAX_NUMBER, SOCIAL_SECURITY_NUMBER, ACTIVITY, HOME_COUNTRY, HOME_CITY, HOME_ADDRESS, HOME_ZIPCODE, HOME_PHONE, '
		|| 'WORK_PHONE, MOBILE_PUBLIC, MOBILE_PRIVATE, WORK_SITE, ID_CARD_NUMBER, ID_CARD_EXPIRY_DATE, PASSPORT_EXPIRY_DATE, '
		|| 'PASSPORT_NUMBER, DRIVING_LICENSE_EXPIRY_DATE, DRIVING_LICENSE_NUMBER, CAR_REGISTRATION_EXPIRY_DATE, '
		|| 'CAR_REGISTRATION_NUMBER, EMAIL, REMARK, PUBLIC_CV, HIRE_DATE, FIRE_DATE, FOTO_FILE, ME_RIGHT FROM ',
		' WHERE COMPANY_ID = {0}', ' ORDER BY EMPLOYEE_NAME',
		'UPDATE EMPLOYEES SET EMPLOYEE_NAME = :1, BIRTH_PLACE = :2, BIRTH_DATE = :3, CITIZENSHIP = :4, MOTHERS_NAME = :5, '
		|| 'TAX_NUMBER = :6, SOCIAL_SECURITY_NUMBER = :7, ACTIVITY = :8, HOME_COUNTRY = :9, HOME_CITY = :10, '
		|| 'HOME_ADDRESS = :11, HOME_ZIPCODE = :12, HOME_PHONE = :13, WORK_PHONE = :14, MOBILE_PUBLIC = :15, '
		|| 'MOBILE_PRIVATE = :16, WORK_SITE = :17, ID_CARD_NUMBER = :18, ID_CARD_EXPIRY_DATE = :19, '
		|| 'PASSPORT_EXPIRY_DATE = :20, PASSPORT_NUMBER = :21, DRIVING_LICENSE_EXPIRY_DATE = :22, '
		|| 'DRIVING_LICENSE_NUMBER = :23, CAR_REGISTRATION_EXPIRY_DATE = :24, CAR_REGISTRATION_NUMBER = :25, '
		|| 'EMAIL = :26, REMARK = :27, PUBLIC_CV = :28, HIRE_DATE = :29, FIRE_DATE = :30, FOTO_FILE = :31 '
		|| 'WHERE EMPLOYEE_ID = {0} AND COMPANY_ID = {1} AND COMPANY_ID IN (SELECT COMPANY_ID FROM EMPLOYEE_COMPANIES '
		|| 'WHERE EMPLOYEE_ID = F_CURRENT_EMPLOYEE_ID() AND ME_RIGHT = ''ME_READ_WRITE'')'),
	('COMPANY_SETTINGS', 'VP_COMPANY_SETTINGS', 'SELECT SETTING_GROUP, SETTING_NAME, SETTING_VALUE FROM ', NULL,
		' ORDER BY SETTING_GROUP, SETTING_NAME', NULL),
	('LOGONS', 'V_LOGONS', 'SELECT LOGON_ID, EMPLOYEE_ID, EMPLOYEE_NAME, DB_USER, LOGON_TIME, LOGOFF_TIME, CLIENT_ADDRESS FROM ',
		NULL, ' ORDER BY LOGON_TIME DESC', NULL),
	('CLIENT_MESSAGES', 'V_CLIENT_MESSAGES', 'SELECT ERROR_ID, ERROR_TEXT, LANG FROM ', NULL, NULL, NULL),
	('BUBBLE_MESSAGES', 'V_BUBBLE_MESSAGES',
		'SELECT ERROR_ID, TriggerEventNameList, LocationNameList, MsgTEXT, ResultEventName, NormalReadSec, DisplayCount, '
		|| 'TotalDisplaySec, MaxDisplaySec, ResultEventCount, OrderValue FROM ', NULL, NULL, NULL);

-- ClientViews of the login and start.
INSERT INTO client_views (name, type, readonly) VALUES ('LOGONS', 'CORE', true), ('COMPANY_SETTINGS', 'CORE', false);

INSERT INTO client_view_columns (view_name, view_type, sort_order, fieldname, title, datatype, visibleindex, width, visible, readonly) VALUES
	('LOGONS', 'CORE', 1, 'LOGON_ID', 'Logon', 'System.Decimal', 0, 60, false, true),
	('LOGONS', 'CORE', 2, 'EMPLOYEE_ID', 'Employee Id', 'System.Decimal', 0, 60, false, true),
	('LOGONS', 'CORE', 3, 'EMPLOYEE_NAME', 'Employee', 'System.String', 1, 180, true, true),
	('LOGONS', 'CORE', 4, 'DB_USER', 'User', 'System.String', 2, 100, true, true),
	('LOGONS', 'CORE', 5, 'LOGON_TIME', 'Logon time', 'System.DateTime', 3, 130, true, true),
	('LOGONS', 'CORE', 6, 'LOGOFF_TIME', 'Logoff time', 'System.DateTime', 4, 130, true, true),
	('LOGONS', 'CORE', 7, 'CLIENT_ADDRESS', 'Address', 'System.String', 5, 110, true, true),
	('COMPANY_SETTINGS', 'CORE', 1, 'SETTING_GROUP', 'Group', 'System.String', 0, 150, true, true),
	('COMPANY_SETTINGS', 'CORE', 2, 'SETTING_NAME', 'Setting', 'System.String', 1, 250, true, true),
	('COMPANY_SETTINGS', 'CORE', 3, 'SETTING_VALUE', 'Value', 'System.String', 2, 250, true, false);
UPDATE client_view_columns SET groupbylevel = 1 WHERE view_name = 'COMPANY_SETTINGS' AND fieldname = 'SETTING_GROUP';
