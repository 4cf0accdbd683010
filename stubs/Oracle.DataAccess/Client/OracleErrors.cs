// Stands in for ODP.NET: turns PostgreSQL (Npgsql) errors into OracleException with Oracle's numbers.
//
// Convention for errors raised by the database routines (db/*.sql):
//   RAISE EXCEPTION 'ORA-20001: %', text;      -> OracleException.Number 20001, as RAISE_APPLICATION_ERROR(-20001, text)
//   RAISE EXCEPTION 'some text';               -> Number 20000 ("ORA-20000: some text")
//   (db/00_*.sql has raise_application_error(code, text) doing the first.)
// The Message then reads "ORA-20001: text\nORA-06512: at <PL/pgSQL context>", as Oracle's did, so that
// ErrorForm finds the text between the code and ORA-06512.
// Errors of PostgreSQL itself map by SQLSTATE to the Oracle error the code expects (table below);
// others keep PostgreSQL's text with Number 0.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace Oracle.DataAccess.Client
{
	internal static class OracleErrors
	{
		public static OracleException Error(int number, string text)
		{
			return new OracleException(number, String.Format("ORA-{0:00000}: {1}", number, text), null);
		}

		/// <summary>The exception to throw for e; command is null while connecting.</summary>
		public static Exception Translate(Exception e, OracleCommand command)
		{
			if (e is OracleException)
				return e;
			PostgresException pe = e as PostgresException;
			if (pe != null)
				return FromServer(pe, command);
			NpgsqlException ne = e as NpgsqlException;
			if (ne != null)
			{
				if (ne.InnerException is TimeoutException)
					return command == null
						? Wrap(12170, "TNS:Connect timeout occurred", e)
						: Wrap(1013, "user requested cancel of current operation", e);
				if (ne.InnerException is SocketException || ne.InnerException is IOException || ne.InnerException == null)
					return command == null
						? Wrap(12541, "TNS:no listener", e)
						: Wrap(3113, "end-of-file on communication channel", e);
			}
			return e;
		}

		private static OracleException Wrap(int number, string text, Exception inner)
		{
			return new OracleException(number, String.Format("ORA-{0:00000}: {1}", number, text), inner);
		}

		private static OracleException FromServer(PostgresException pe, OracleCommand command)
		{
			string text = pe.MessageText ?? String.Empty;
			string at = Stack(pe.Where);
			bool routine = command != null && command.CommandType == System.Data.CommandType.StoredProcedure;
			int number;
			string message;

			Match ora = Regex.Match(text, @"^ORA-(\d{5}):");
			if (ora.Success)
			{
				number = Int32.Parse(ora.Groups[1].Value);
				return new OracleException(number, text + (at ?? "\nORA-06512: at line 1"), pe);
			}

			switch (pe.SqlState)
			{
				case "P0001": // RAISE EXCEPTION without a number
					number = 20000; message = "ORA-20000: " + text + (at ?? "\nORA-06512: at line 1");
					break;
				case "23502": // not_null_violation
					number = 1400; message = String.Format("ORA-01400: cannot insert NULL into (\"{0}\".\"{1}\".\"{2}\")",
						Upper(pe.SchemaName), Upper(pe.TableName), Upper(pe.ColumnName)) + at;
					break;
				case "23505": // unique_violation
					number = 1; message = String.Format("ORA-00001: unique constraint ({0}.{1}) violated", Upper(pe.SchemaName), Upper(pe.ConstraintName)) + at;
					break;
				case "23503": // foreign_key_violation
					if (text.StartsWith("update or delete"))
					{
						number = 2292; message = String.Format("ORA-02292: integrity constraint ({0}.{1}) violated - child record found", Upper(pe.SchemaName), Upper(pe.ConstraintName)) + at;
					}
					else
					{
						number = 2291; message = String.Format("ORA-02291: integrity constraint ({0}.{1}) violated - parent key not found", Upper(pe.SchemaName), Upper(pe.ConstraintName)) + at;
					}
					break;
				case "23514": // check_violation
					number = 2290; message = String.Format("ORA-02290: check constraint ({0}.{1}) violated", Upper(pe.SchemaName), Upper(pe.ConstraintName)) + at;
					break;
				case "P0002": // no_data_found
					number = 1403; message = "ORA-01403: no data found" + at;
					break;
				case "P0003": // too_many_rows
					number = 1422; message = "ORA-01422: exact fetch returns more than requested number of rows" + at;
					break;
				case "22012": // division_by_zero
					number = 1476; message = "ORA-01476: divisor is equal to zero" + at;
					break;
				case "22001": // string_data_right_truncation
					number = 12899; message = "ORA-12899: value too large for column (" + text + ")" + at;
					break;
				case "22P02": // invalid_text_representation
				case "22007": // invalid_datetime_format
				case "22008": // datetime_field_overflow
					if (Regex.IsMatch(text, "type (numeric|integer|bigint|smallint|double precision|real)"))
					{
						number = 1722; message = "ORA-01722: invalid number" + at;
					}
					else
					{
						number = 1858; message = "ORA-01858: a non-numeric character was found where a numeric was expected (" + text + ")" + at;
					}
					break;
				case "28P01": // invalid_password
				case "28000": // invalid_authorization_specification
					number = 1017; message = "ORA-01017: invalid username/password; logon denied";
					break;
				case "3D000": // invalid_catalog_name: no such database
					number = 12514; message = "ORA-12514: TNS:listener does not currently know of service requested in connect descriptor";
					break;
				case "57P01": // admin_shutdown
				case "57P02": // crash_shutdown
				case "57P03": // cannot_connect_now
					number = 3113; message = "ORA-03113: end-of-file on communication channel";
					break;
				case "57014": // query_canceled
					number = 1013; message = "ORA-01013: user requested cancel of current operation";
					break;
				case "40P01": // deadlock_detected
					number = 60; message = "ORA-00060: deadlock detected while waiting for resource" + at;
					break;
				case "55P03": // lock_not_available
					number = 54; message = "ORA-00054: resource busy and acquire with NOWAIT specified" + at;
					break;
				case "42883": // undefined_function
				case "3F000": // invalid_schema_name
				case "42501": // insufficient_privilege
					if (routine && at == null)
					{
						// A routine the user can't see or may not run: Oracle's PLS-00201.
						number = 6550;
						message = "ORA-06550: line 1, column 7:\nPLS-00201: identifier '" + command.CommandText.Trim().ToUpperInvariant() + "' must be declared\n"
							+ "ORA-06550: line 1, column 7:\nPL/SQL: Statement ignored\n(" + text + ")";
					}
					else if (pe.SqlState == "42501")
					{
						number = 1031; message = "ORA-01031: insufficient privileges (" + text + ")" + at;
					}
					else
					{
						Match f = Regex.Match(text, @"^(?:function|schema) ""?([^(""]+)");
						number = 904; message = "ORA-00904: \"" + (f.Success ? f.Groups[1].Value.ToUpperInvariant() : "?") + "\": invalid identifier (" + text + ")" + at;
					}
					break;
				case "42P01": // undefined_table
					number = 942; message = "ORA-00942: table or view does not exist (" + text + ")" + at;
					break;
				case "42703": // undefined_column
					{
						Match c = Regex.Match(text, @"^column (?:""?(?:[^"". ]+)""?\.)?""?([^"" ]+)""? ");
						number = 904; message = "ORA-00904: \"" + (c.Success ? c.Groups[1].Value.ToUpperInvariant() : "?") + "\": invalid identifier (" + text + ")" + at;
					}
					break;
				case "42601": // syntax_error
					number = 900; message = "ORA-00900: invalid SQL statement (" + text + ")" + at;
					break;
				default:
					number = 0; message = pe.SqlState + ": " + text + at;
					break;
			}
			return new OracleException(number, message, pe);
		}

		/// <summary>The routines of PostgreSQL's context, one "ORA-06512: at ..." line each, as Oracle lists them.</summary>
		private static string Stack(string where)
		{
			if (String.IsNullOrEmpty(where))
				return null;
			StringBuilder stack = new StringBuilder();
			foreach (string line in where.Split('\n'))
			{
				Match m = Regex.Match(line, @"^PL/pgSQL function (?<name>[^(]+)\([^)]*\) line (?<line>\d+)");
				if (m.Success && m.Groups["name"].Value != "raise_application_error")
					stack.AppendFormat("\nORA-06512: at \"{0}\", line {1}", m.Groups["name"].Value.ToUpperInvariant(), m.Groups["line"].Value);
			}
			return stack.Length > 0 ? stack.ToString() : "\nORA-06512: at line 1";
		}

		private static string Upper(string name)
		{
			return name == null ? String.Empty : name.ToUpperInvariant();
		}
	}
}
