// Stands in for ODP.NET: runs an OracleCommand on PostgreSQL through Npgsql, doing what the Oracle
// client and server did for the SQL the code sends:
// * CommandType.Text: placeholders ":1", ":name" (outside quotes and comments) bind by position, in
//   order of appearance, to the parameters in order of addition (ODP.NET's default); with
//   BindByName = true they bind by name. Fewer parameters than placeholders give ORA-01008, more give
//   ORA-01036. The SQL text is otherwise sent as written.
// * The anonymous block "BEGIN SELECT <columns> INTO :a[, :b] FROM ...; END;" runs as the SELECT and
//   puts the columns of its one row into the INTO parameters (ORA-01403 when no row, ORA-01422 when more).
// * CommandType.StoredProcedure with CommandText "NAME" or "PACKAGE.NAME" calls the PostgreSQL function
//   of that name (a package is a schema): SELECT * FROM package.name(<Input and InputOutput parameters
//   in order of addition, or "name => value" with BindByName>). The columns of the first row go, in
//   order, to the ReturnValue parameter (if any) and then to the Output/InputOutput parameters in
//   order of addition. So an Oracle function is a PostgreSQL function returning its value, an Oracle
//   procedure with OUT parameters is a function with OUT parameters, a function with OUT parameters
//   too declares its return value as the first OUT parameter. A RefCursor parameter's column is a
//   refcursor whose rows are fetched at once (inside a transaction of its own when none is open):
//   they fill the parameter's OracleRefCursor, and ExecuteReader / OracleDataAdapter.Fill read them.
// * Oracle takes a non-reserved word such as FILTER as a bare column alias; PostgreSQL needs AS before it.
// * Input values are sent as untyped text (the server converts them by context, as Oracle converted
//   implicitly) and an empty string as NULL, as Oracle stores it; Blob/Raw values as bytea.
// * One connection serves one statement at a time (calls are serialised); results are read whole.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using Oracle.DataAccess.Types;

namespace Oracle.DataAccess.Client
{
	internal static class OracleStatement
	{
		private enum Mode { NonQuery, Scalar, Reader }

		private sealed class Plan
		{
			public string Sql;
			public List<NpgsqlParameter> Arguments = new List<NpgsqlParameter>();
			public List<OracleParameter> Outputs = new List<OracleParameter>();
			public bool Routine;
			public bool SelectInto;
		}

		private static readonly Regex SelectIntoBlock = new Regex(
			@"^\s*BEGIN\s+SELECT\s+(?<columns>.+?)\s+INTO\s+(?<into>:[\w$#]+(?:\s*,\s*:[\w$#]+)*)\s+(?<rest>FROM\s.+?)\s*;\s*END\s*;?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);

		private static readonly Regex BareKeywordAlias = new Regex(@"(?<=[\w)'])\s+(FILTER)(?=\s*(?:,|\bFROM\b))", RegexOptions.IgnoreCase);

		private static readonly Regex RoutineName = new Regex(@"^[A-Za-z_][\w$]*(\.[A-Za-z_][\w$]*){0,2}$");

		public static int ExecuteNonQuery(OracleCommand command)
		{
			int affected;
			Run(command, Mode.NonQuery, CommandBehavior.Default, out affected);
			return affected;
		}

		public static object ExecuteScalar(OracleCommand command)
		{
			int affected;
			List<OracleResultSet> results = Run(command, Mode.Scalar, CommandBehavior.Default, out affected);
			if (results.Count == 0 || results[0].Rows.Count == 0)
				return null;
			return results[0].Rows[0][0];
		}

		public static OracleDataReader ExecuteReader(OracleCommand command, CommandBehavior behavior)
		{
			int affected;
			List<OracleResultSet> results = Run(command, Mode.Reader, behavior, out affected);
			return new OracleDataReader(results, affected);
		}

		private static List<OracleResultSet> Run(OracleCommand command, Mode mode, CommandBehavior behavior, out int affected)
		{
			OracleConnection connection = command.Connection;
			if (connection == null)
				throw new InvalidOperationException("Connection must not be null for this operation");
			lock (connection.SyncRoot)
			{
				if (connection.State != ConnectionState.Open)
					throw new InvalidOperationException("Connection must be open for this operation");
				Plan plan = Build(command);
				NpgsqlConnection inner = connection.Inner;
				OracleTransaction userTransaction = connection.transaction;
				NpgsqlTransaction ownTransaction = null;
				bool cursors = plan.Outputs.Exists(p => p.OracleDbType == OracleDbType.RefCursor);
				try
				{
					if (userTransaction != null)
						userTransaction.Inner.Save("ora_statement");
					else if (cursors)
						ownTransaction = inner.BeginTransaction();

					List<OracleResultSet> results = Execute(command, plan, mode, behavior, out affected);

					if (userTransaction != null)
						userTransaction.Inner.Release("ora_statement");
					else if (ownTransaction != null)
						ownTransaction.Commit();
					return results;
				}
				catch (Exception e)
				{
					try
					{
						if (userTransaction != null && inner.FullState == ConnectionState.Open)
							userTransaction.Inner.Rollback("ora_statement");
						else if (ownTransaction != null && inner.FullState == ConnectionState.Open)
							ownTransaction.Rollback();
					}
					catch (Exception)
					{
					}
					throw OracleErrors.Translate(e, command);
				}
				finally
				{
					if (ownTransaction != null)
						ownTransaction.Dispose();
				}
			}
		}

		private static List<OracleResultSet> Execute(OracleCommand command, Plan plan, Mode mode, CommandBehavior behavior, out int affected)
		{
			OracleConnection connection = command.Connection;
			List<OracleResultSet> results;
			using (NpgsqlCommand npgsql = new NpgsqlCommand(plan.Sql, connection.Inner))
			{
				npgsql.CommandTimeout = command.CommandTimeout;
				foreach (NpgsqlParameter argument in plan.Arguments)
					npgsql.Parameters.Add(argument);

				if (mode == Mode.NonQuery && plan.Outputs.Count == 0 && !plan.SelectInto)
				{
					affected = npgsql.ExecuteNonQuery();
					if (plan.Routine)
						affected = -1;
					return new List<OracleResultSet>();
				}
				using (NpgsqlDataReader reader = npgsql.ExecuteReader(plan.Routine || plan.SelectInto ? CommandBehavior.Default : behavior))
				{
					results = Read(reader, plan.Routine || plan.SelectInto ? CommandBehavior.Default : behavior);
					affected = reader.RecordsAffected;
				}
			}

			if (plan.SelectInto)
			{
				if (results.Count == 0 || results[0].Rows.Count == 0)
					throw OracleErrors.Error(1403, "no data found\nORA-06512: at line 1");
				if (results[0].Rows.Count > 1)
					throw OracleErrors.Error(1422, "exact fetch returns more than requested number of rows\nORA-06512: at line 1");
				SetOutputs(connection, plan.Outputs, results[0].Rows[0], results[0].Names.Length, command.CommandText);
				affected = -1;
				return new List<OracleResultSet>();
			}
			if (!plan.Routine)
				return results;

			// A routine: its first row carries the output values.
			affected = -1;
			if (plan.Outputs.Count == 0)
				return mode == Mode.Reader ? results : new List<OracleResultSet>();
			object[] row = results.Count > 0 && results[0].Rows.Count > 0 ? results[0].Rows[0] : null;
			int columns = results.Count > 0 ? results[0].Names.Length : 0;
			SetOutputs(connection, plan.Outputs, row, columns, command.CommandText);

			List<OracleResultSet> cursors = new List<OracleResultSet>();
			foreach (OracleParameter output in plan.Outputs)
			{
				if (output.OracleDbType != OracleDbType.RefCursor || output.Value == DBNull.Value)
					continue;
				string cursor = (string)output.Value;
				using (NpgsqlCommand fetch = new NpgsqlCommand("FETCH ALL FROM \"" + cursor.Replace("\"", "\"\"") + "\"", connection.Inner))
				{
					fetch.CommandTimeout = command.CommandTimeout;
					using (NpgsqlDataReader reader = fetch.ExecuteReader())
					{
						List<OracleResultSet> fetched = Read(reader, CommandBehavior.Default);
						OracleResultSet rows = fetched.Count > 0 ? fetched[0] : new OracleResultSet { Names = new string[0], Types = new Type[0], TypeNames = new string[0] };
						output.Value = new OracleRefCursor(connection, rows);
						cursors.Add(rows);
					}
				}
				using (NpgsqlCommand close = new NpgsqlCommand("CLOSE \"" + cursor.Replace("\"", "\"\"") + "\"", connection.Inner))
					close.ExecuteNonQuery();
			}
			return mode == Mode.Reader ? cursors : new List<OracleResultSet>();
		}

		private static void SetOutputs(OracleConnection connection, List<OracleParameter> outputs, object[] row, int columns, string name)
		{
			if (row != null && columns < outputs.Count)
				throw new OracleException(6550, "ORA-06550: line 1, column 7:\nPLS-00306: wrong number or types of arguments in call to '"
					+ name.Trim().ToUpperInvariant() + "' (" + columns + " result columns for " + outputs.Count + " output parameters)", null);
			for (int i = 0; i < outputs.Count; i++)
			{
				OracleParameter p = outputs[i];
				object value = row == null ? DBNull.Value : row[i];
				if (p.OracleDbType == OracleDbType.RefCursor)
					p.Value = value == DBNull.Value ? (object)DBNull.Value : Convert.ToString(value, CultureInfo.InvariantCulture);
				else
					p.Value = FromDatabase(connection, p, value);
			}
		}

		/// <summary>Value of an output parameter, as ODP.NET types it.</summary>
		private static object FromDatabase(OracleConnection connection, OracleParameter p, object value)
		{
			bool isNull = value == null || value == DBNull.Value;
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (!p.TypeSet)
				return isNull ? DBNull.Value : value;
			switch (p.OracleDbType)
			{
				case OracleDbType.Blob:
				case OracleDbType.BFile:
					return new OracleBlob(connection, isNull ? null : (value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, inv))));
				case OracleDbType.Clob:
				case OracleDbType.NClob:
				case OracleDbType.XmlType:
					return new OracleClob(connection, isNull ? null : Convert.ToString(value, inv));
			}
			if (isNull)
				return DBNull.Value;
			switch (p.OracleDbType)
			{
				case OracleDbType.Raw:
				case OracleDbType.LongRaw:
					return value as byte[] ?? value;
				case OracleDbType.Byte: return Convert.ToByte(value, inv);
				case OracleDbType.Int16: return Convert.ToInt16(value, inv);
				case OracleDbType.Int32: return Convert.ToInt32(value, inv);
				case OracleDbType.Int64: return Convert.ToInt64(value, inv);
				case OracleDbType.Decimal: return Convert.ToDecimal(value, inv);
				case OracleDbType.Double:
				case OracleDbType.BinaryDouble: return Convert.ToDouble(value, inv);
				case OracleDbType.Single:
				case OracleDbType.BinaryFloat: return Convert.ToSingle(value, inv);
				case OracleDbType.Date:
				case OracleDbType.TimeStamp:
				case OracleDbType.TimeStampLTZ:
				case OracleDbType.TimeStampTZ: return Convert.ToDateTime(value, inv);
				case OracleDbType.Char:
				case OracleDbType.NChar:
				case OracleDbType.Varchar2:
				case OracleDbType.NVarchar2:
				case OracleDbType.Long:
					return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", inv) : Convert.ToString(value, inv);
				default:
					return value;
			}
		}

		private static Plan Build(OracleCommand command)
		{
			List<OracleParameter> parameters = command.Parameters.List;
			string text = command.CommandText;
			Plan plan = new Plan();

			if (command.CommandType == CommandType.StoredProcedure)
			{
				string name = text.Trim();
				if (!RoutineName.IsMatch(name))
					throw new OracleException(6550, "ORA-06550: line 1, column 7:\nPLS-00201: identifier '" + name + "' must be declared", null);
				plan.Routine = true;
				StringBuilder args = new StringBuilder();
				OracleParameter returnValue = null;
				foreach (OracleParameter p in parameters)
				{
					if (p.Direction == ParameterDirection.ReturnValue)
					{
						returnValue = p;
						continue;
					}
					if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
						plan.Outputs.Add(p);
					if (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput)
					{
						NpgsqlParameter argument = ToDatabase(p, plan.Arguments.Count);
						plan.Arguments.Add(argument);
						if (args.Length > 0)
							args.Append(", ");
						if (command.BindByName)
							args.Append(OracleParameterCollection.Bare(p.ParameterName)).Append(" => ");
						args.Append('@').Append(argument.ParameterName);
					}
				}
				if (returnValue != null)
					plan.Outputs.Insert(0, returnValue);
				plan.Sql = "SELECT * FROM " + name + "(" + args + ")";
				return plan;
			}
			if (command.CommandType == CommandType.TableDirect)
			{
				plan.Sql = "SELECT * FROM " + text;
				return plan;
			}

			Match block = SelectIntoBlock.Match(text);
			int first = 0;
			List<string> into = new List<string>();
			if (block.Success)
			{
				plan.SelectInto = true;
				foreach (string target in block.Groups["into"].Value.Split(','))
					into.Add(target.Trim().Substring(1));
				if (command.BindByName)
				{
					foreach (string target in into)
						plan.Outputs.Add(Find(parameters, target));
				}
				else
				{
					if (parameters.Count < into.Count)
						throw OracleErrors.Error(1008, "not all variables bound");
					plan.Outputs.AddRange(parameters.GetRange(0, into.Count));
					first = into.Count;
				}
				text = "SELECT " + block.Groups["columns"].Value + " " + block.Groups["rest"].Value;
			}
			text = BareKeywordAlias.Replace(text, " AS $1");
			plan.Sql = Bind(text, parameters, first, command.BindByName, plan);
			return plan;
		}

		private static OracleParameter Find(List<OracleParameter> parameters, string name)
		{
			foreach (OracleParameter p in parameters)
				if (String.Equals(OracleParameterCollection.Bare(p.ParameterName), name, StringComparison.OrdinalIgnoreCase))
					return p;
			throw OracleErrors.Error(1008, "not all variables bound");
		}

		/// <summary>Replaces the placeholders of sql by Npgsql parameters, binding from parameters[first].</summary>
		private static string Bind(string sql, List<OracleParameter> parameters, int first, bool byName, Plan plan)
		{
			StringBuilder result = new StringBuilder(sql.Length + 16);
			Dictionary<OracleParameter, string> bound = new Dictionary<OracleParameter, string>();
			int next = first;
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int end = i + 1;
				if (c == '\'' || c == '"')
				{
					while (end < sql.Length && sql[end] != c)
						end++;
					end = Math.Min(end + 1, sql.Length);
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					end = sql.IndexOf('\n', i);
					end = end < 0 ? sql.Length : end;
				}
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					end = end < 0 ? sql.Length : end + 2;
				}
				else if (c == ':' && i + 1 < sql.Length && sql[i + 1] == ':')
				{
					end = i + 2;
				}
				else if (c == ':' && i + 1 < sql.Length && (Char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
				{
					while (end < sql.Length && (Char.IsLetterOrDigit(sql[end]) || sql[end] == '_' || sql[end] == '$' || sql[end] == '#'))
						end++;
					string name = sql.Substring(i + 1, end - i - 1);
					OracleParameter p;
					if (byName)
						p = Find(parameters, name);
					else
					{
						if (next >= parameters.Count)
							throw OracleErrors.Error(1008, "not all variables bound");
						p = parameters[next++];
					}
					string placeholder;
					if (!bound.TryGetValue(p, out placeholder) || !byName)
					{
						NpgsqlParameter argument = ToDatabase(p, plan.Arguments.Count);
						plan.Arguments.Add(argument);
						placeholder = "@" + argument.ParameterName;
						bound[p] = placeholder;
					}
					result.Append(placeholder);
					i = end;
					continue;
				}
				result.Append(sql, i, end - i);
				i = end;
			}
			if (!byName && next < parameters.Count)
				throw OracleErrors.Error(1036, "illegal variable name/number");
			return result.ToString();
		}

		/// <summary>An input value as PostgreSQL gets it: untyped text, bytea for binary, NULL for an empty string.</summary>
		private static NpgsqlParameter ToDatabase(OracleParameter p, int index)
		{
			NpgsqlParameter argument = new NpgsqlParameter();
			argument.ParameterName = "p" + (index + 1);
			object value = p.Direction == ParameterDirection.Output ? null : p.Value;
			if (value is OracleBlob)
				value = ((OracleBlob)value).IsNull ? null : ((OracleBlob)value).Value;
			else if (value is OracleClob)
				value = ((OracleClob)value).IsNull ? null : ((OracleClob)value).Value;

			bool binary = value is byte[] || (p.TypeSet && (p.OracleDbType == OracleDbType.Blob || p.OracleDbType == OracleDbType.Raw || p.OracleDbType == OracleDbType.LongRaw));
			if (binary)
			{
				argument.NpgsqlDbType = NpgsqlDbType.Bytea;
				argument.Value = value == null || value == DBNull.Value ? (object)DBNull.Value : value;
				return argument;
			}
			argument.NpgsqlDbType = NpgsqlDbType.Unknown;
			string text = ToText(value);
			argument.Value = String.IsNullOrEmpty(text) ? (object)DBNull.Value : text;
			return argument;
		}

		private static string ToText(object value)
		{
			if (value == null || value == DBNull.Value)
				return null;
			if (value is string)
				return (string)value;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is Enum)
				return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			if (value is double)
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			if (value is float)
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
		}

		/// <summary>Reads every result set of reader, with names and values as ODP.NET gives them.</summary>
		private static List<OracleResultSet> Read(NpgsqlDataReader reader, CommandBehavior behavior)
		{
			List<OracleResultSet> results = new List<OracleResultSet>();
			do
			{
				int n = reader.FieldCount;
				if (n == 0)
					continue;
				OracleResultSet rs = new OracleResultSet();
				rs.Names = new string[n];
				rs.Types = new Type[n];
				rs.TypeNames = new string[n];
				for (int i = 0; i < n; i++)
				{
					rs.Names[i] = ColumnName(reader.GetName(i));
					rs.Types[i] = ColumnType(reader.GetFieldType(i));
					rs.TypeNames[i] = reader.GetDataTypeName(i);
				}
				if ((behavior & (CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly)) != 0)
					rs.Schema = Schema(reader.GetSchemaTable());
				if ((behavior & CommandBehavior.SchemaOnly) == 0)
				{
					while (reader.Read())
					{
						object[] row = new object[n];
						for (int i = 0; i < n; i++)
							row[i] = ColumnValue(reader.GetValue(i));
						rs.Rows.Add(row);
					}
				}
				results.Add(rs);
			}
			while (reader.NextResult());
			return results;
		}

		/// <summary>Oracle gives unquoted names in upper case; PostgreSQL in lower case.</summary>
		private static string ColumnName(string name)
		{
			return name == name.ToLowerInvariant() ? name.ToUpperInvariant() : name;
		}

		/// <summary>Oracle NUMBER comes as decimal.</summary>
		private static Type ColumnType(Type type)
		{
			if (type == typeof(short) || type == typeof(int) || type == typeof(long))
				return typeof(decimal);
			return type;
		}

		private static object ColumnValue(object value)
		{
			if (value is short || value is int || value is long)
				return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
			return value;
		}

		private static DataTable Schema(DataTable schema)
		{
			if (schema == null)
				return null;
			foreach (DataRow row in schema.Rows)
			{
				foreach (string column in new[] { "ColumnName", "BaseColumnName", "BaseTableName" })
					if (schema.Columns.Contains(column) && row[column] is string)
						row[column] = ColumnName((string)row[column]);
				if (schema.Columns.Contains("DataType") && row["DataType"] is Type)
					row["DataType"] = ColumnType((Type)row["DataType"]);
			}
			return schema;
		}
	}
}
