/*
 * Reads schema metadata from PostgreSQL system catalogs with fixed SQL. Each call opens its own
 * connection through Query and maps the result rows by position onto schema objects. Tables and
 * views share one relation query filtered by relkind. Columns of tables, views and composite
 * return types share another query, keyed by the relation's oid. Object ids are carried as long
 * values and cast back to oid in the SQL, so they round-trip between the listing calls and the
 * detail calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace SchemaExplorer
{
	/// <summary>
	/// Reads tables, views, functions and procedures from the PostgreSQL catalog.
	/// </summary>
	public class PostgreSQLSchemaProvider : IDbSchemaProvider
	{
		/// <summary>
		/// Hides the system schemas and the TOAST schemas; the backslash makes the underscore in
		/// LIKE a literal character rather than a wildcard.
		/// </summary>
		private const string UserObjects = "n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\\_toast%'";

		private const string RelationsSql =
			"SELECT c.oid::bigint, n.nspname, c.relname, obj_description(c.oid, 'pg_class') FROM pg_class c " +
			"JOIN pg_namespace n ON n.oid = c.relnamespace WHERE c.relkind::text = ANY(@kinds) AND " + UserObjects +
			" ORDER BY n.nspname, c.relname";

		/// <summary>
		/// Columns by position: 0 name, 1 declared type text, 2 type name, 3 nullable, 4 character
		/// length, 5 numeric precision, 6 numeric scale, 7 comment, 8 default expression, 9
		/// primary-key membership. attnum &gt; 0 leaves out system columns, and dropped columns are
		/// skipped.
		/// </summary>
		private const string ColumnsSql =
			"SELECT a.attname, format_type(a.atttypid, a.atttypmod), t.typname, NOT a.attnotnull, " +
			"information_schema._pg_char_max_length(a.atttypid, a.atttypmod), " +
			"information_schema._pg_numeric_precision(a.atttypid, a.atttypmod), " +
			"information_schema._pg_numeric_scale(a.atttypid, a.atttypmod), col_description(a.attrelid, a.attnum), " +
			"pg_get_expr(d.adbin, d.adrelid), EXISTS (SELECT 1 FROM pg_index i WHERE i.indrelid = a.attrelid AND i.indisprimary AND a.attnum = ANY(i.indkey)) " +
			"FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid " +
			"LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum " +
			"WHERE a.attrelid = @oid::oid AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum";

		/// <summary>
		/// Only plain functions ('f') and procedures ('p') are listed, so aggregates and window
		/// functions are left out. Columns 4 to 6 hold the kind, the result text and the language.
		/// </summary>
		private const string CommandsSql =
			"SELECT p.oid::bigint, n.nspname, p.proname, obj_description(p.oid, 'pg_proc'), p.prokind::text, " +
			"pg_get_function_result(p.oid), l.lanname FROM pg_proc p " +
			"JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang " +
			"WHERE p.prokind IN ('f', 'p') AND " + UserObjects + " ORDER BY n.nspname, p.proname";

		// One row per declared argument, then one row for the return type (ord = 0, mode 'r').
		private const string ArgumentsSql =
			"SELECT a.ord, COALESCE(p.proargnames[a.ord::int], ''), format_type(a.typ, NULL), t.typname, " +
			"COALESCE(p.proargmodes[a.ord::int], 'i')::text, t.typtype::text, t.typrelid::bigint " +
			"FROM pg_proc p CROSS JOIN LATERAL unnest(COALESCE(p.proallargtypes, p.proargtypes::oid[])) WITH ORDINALITY AS a(typ, ord) " +
			"JOIN pg_type t ON t.oid = a.typ WHERE p.oid = @oid::oid " +
			"UNION ALL SELECT 0, p.proname::text, format_type(p.prorettype, NULL), t.typname, 'r', t.typtype::text, t.typrelid::bigint " +
			"FROM pg_proc p JOIN pg_type t ON t.oid = p.prorettype WHERE p.oid = @oid::oid AND p.prokind = 'f' ORDER BY 1";

		public string Name
		{
			get { return "PostgreSQL"; }
		}

		public string DefaultConnectionString
		{
			get { return "Host=localhost;Port=5432;Database=postgres;Username=postgres;Password="; }
		}

		public void TestConnection(string connectionString)
		{
			Query(connectionString, "SELECT 1");
		}

		public TableSchemaCollection GetTables(DatabaseSchema database)
		{
			// 'r' selects ordinary tables and 'p' partitioned tables.
			return ReadRelations<TableSchema, TableSchemaCollection>(database, "r", "p");
		}

		public ViewSchemaCollection GetViews(DatabaseSchema database)
		{
			// 'v' selects views and 'm' materialized views.
			return ReadRelations<ViewSchema, ViewSchemaCollection>(database, "v", "m");
		}

		public CommandSchemaCollection GetCommands(DatabaseSchema database)
		{
			CommandSchemaCollection commands = new CommandSchemaCollection();
			foreach (object[] row in Query(database.ConnectionString, CommandsSql))
			{
				CommandSchema command = ReadOwned<CommandSchema>(database, row);
				// The query admits only 'f' and 'p', so anything other than 'p' is a function.
				command.CommandKind = (string)row[4] == "p" ? "Procedure" : "Function";
				command.ReturnType = (string)row[5];
				command.Language = (string)row[6];
				commands.Add(command);
			}
			return commands;
		}

		public ColumnSchemaCollection GetTableColumns(TableSchema table)
		{
			ColumnSchemaCollection columns = new ColumnSchemaCollection();
			foreach (object[] row in Query(table.Database.ConnectionString, ColumnsSql, "oid", table.ObjectId))
			{
				ColumnSchema column = ReadColumn<ColumnSchema>(row);
				// The default expression and the key flag are read only for tables; view columns
				// leave them unset.
				column.DefaultValue = (string)row[8];
				column.IsPrimaryKeyMember = (bool)row[9];
				columns.Add(column);
			}
			return columns;
		}

		public ViewColumnSchemaCollection GetViewColumns(ViewSchema view)
		{
			ViewColumnSchemaCollection columns = new ViewColumnSchemaCollection();
			foreach (object[] row in Query(view.Database.ConnectionString, ColumnsSql, "oid", view.ObjectId))
			{
				columns.Add(ReadColumn<ViewColumnSchema>(row));
			}
			return columns;
		}

		/// <summary>
		/// Parameters are the declared in, in-out, variadic and out arguments plus a return value for
		/// functions. The result set is the out and table arguments; without them, the columns of a
		/// composite return type, or one column named after the function for a scalar return type.
		/// </summary>
		public void GetCommandDetails(CommandSchema command, out ParameterSchemaCollection parameters, out CommandResultSchemaCollection results)
		{
			// Example: for f(x int) RETURNS int, the rows are the return row (ord 0) and then x.
			// The parameters become RETURN_VALUE and x (Input). There are no out or table
			// arguments, and int has no relation and is not a pseudo-type, so the single result
			// column is named f with type int.
			string connectionString = command.Database.ConnectionString;
			parameters = new ParameterSchemaCollection();
			CommandResultSchema result = new CommandResultSchema();
			result.Name = command.Name;
			object[] returnRow = null;
			foreach (object[] row in Query(connectionString, ArgumentsSql, "oid", command.ObjectId))
			{
				// Modes: i in, o out, b in-out, v variadic, t table column, and r the added return
				// row.
				string mode = (string)row[4];
				if (mode == "r")
				{
					returnRow = row;
				}
				if (mode != "t")
				{
					ParameterSchema parameter = ReadTyped<ParameterSchema>(row[1], row[2], row[3]);
					parameter.AllowDBNull = true;
					parameter.Direction = ToDirection(mode);
					if (mode == "r")
					{
						// Replaces the function name that the return row carries. Its native type
						// becomes the whole result text from pg_get_function_result, such as a
						// SETOF or TABLE form, not just the base type.
						parameter.Name = "RETURN_VALUE";
						parameter.NativeType = command.ReturnType;
					}
					parameters.Add(parameter);
				}
				if (mode == "o" || mode == "b" || mode == "t")
				{
					result.Columns.Add(ReadTyped<CommandResultColumnSchema>(row[1], row[2], row[3]));
				}
			}
			// This fallback runs only when no out or table arguments supplied columns; procedures
			// have no return row, so they never reach it.
			if (result.Columns.Count == 0 && returnRow != null)
			{
				long relationId = (long)returnRow[6];
				// A nonzero typrelid means a composite (row) type, whose attributes are read like
				// table columns.
				if (relationId != 0)
				{
					foreach (object[] row in Query(connectionString, ColumnsSql, "oid", relationId))
					{
						result.Columns.Add(ReadColumn<CommandResultColumnSchema>(row));
					}
				}
				else if ((string)returnRow[5] != "p")
				{
					// Pseudo-types (typtype 'p') yield no column; any other type gives one column
					// named after the function.
					result.Columns.Add(ReadTyped<CommandResultColumnSchema>(returnRow[1], returnRow[2], returnRow[3]));
				}
			}
			results = new CommandResultSchemaCollection();
			// Commands with nothing to return get an empty collection rather than a result set
			// with no columns.
			if (result.Columns.Count > 0)
			{
				results.Add(result);
			}
		}

		/// <summary>
		/// Variadic ('v') and plain in ('i') arguments both map to Input; 't' never arrives here.
		/// </summary>
		private static ParameterDirection ToDirection(string mode)
		{
			switch (mode)
			{
				case "o":
					return ParameterDirection.Output;
				case "b":
					return ParameterDirection.InputOutput;
				case "r":
					return ParameterDirection.ReturnValue;
				default:
					return ParameterDirection.Input;
			}
		}

		/// <summary>
		/// Shared by tables and views: the relkind codes pick which relations are returned, and T
		/// and TCollection pick the object and collection types built from each row.
		/// </summary>
		private static TCollection ReadRelations<T, TCollection>(DatabaseSchema database, params string[] kinds)
			where T : OwnedSchemaObject, new()
			where TCollection : SchemaCollection<T>, new()
		{
			TCollection items = new TCollection();
			foreach (object[] row in Query(database.ConnectionString, RelationsSql, "kinds", kinds))
			{
				items.Add(ReadOwned<T>(database, row));
			}
			return items;
		}

		private static T ReadOwned<T>(DatabaseSchema database, object[] row) where T : OwnedSchemaObject, new()
		{
			T item = new T();
			item.Database = database;
			// The SQL casts the oid to bigint, so the value unboxes as long here.
			item.ObjectId = (long)row[0];
			item.Owner = (string)row[1];
			item.Name = (string)row[2];
			item.Description = (string)row[3];
			return item;
		}

		private static T ReadColumn<T>(object[] row) where T : DataObjectBase, new()
		{
			// Columns 0 to 2 of ColumnsSql line up with ReadTyped's name, native type and type
			// name.
			T column = ReadTyped<T>(row[0], row[1], row[2]);
			column.AllowDBNull = (bool)row[3];
			// Lengths and numeric sizes come back null where they don't apply and become 0. For
			// example, varchar(50) gives Size 50 and Precision 0, and numeric(10,2) gives Size 0,
			// Precision 10 and Scale 2.
			column.Size = row[4] == null ? 0 : (int)row[4];
			column.Precision = row[5] == null ? 0 : (int)row[5];
			column.Scale = row[6] == null ? 0 : (int)row[6];
			column.Description = (string)row[7];
			return column;
		}

		private static T ReadTyped<T>(object name, object nativeType, object typeName) where T : DataObjectBase, new()
		{
			T item = new T();
			item.Name = (string)name;
			item.NativeType = (string)nativeType;
			item.DataType = ToDbType((string)typeName);
			return item;
		}

		private static DbType ToDbType(string typeName)
		{
			// Keys are pg_type.typname values, so array types, whose names start with an
			// underscore, and any type not listed map to DbType.Object.
			switch (typeName)
			{
				case "bool": return DbType.Boolean;
				case "int2": return DbType.Int16;
				case "int4": return DbType.Int32;
				case "int8": return DbType.Int64;
				case "float4": return DbType.Single;
				case "float8": return DbType.Double;
				case "numeric": return DbType.Decimal;
				case "money": return DbType.Currency;
				case "bpchar": return DbType.StringFixedLength;
				case "varchar": case "text": case "name": case "json": case "jsonb": case "xml": return DbType.String;
				case "date": return DbType.Date;
				case "time": return DbType.Time;
				case "timestamp": case "timestamptz": return DbType.DateTime;
				case "uuid": return DbType.Guid;
				case "bytea": return DbType.Binary;
				default: return DbType.Object;
			}
		}

		/// <summary>
		/// Runs one query on a new connection; the values of the named parameters are passed as
		/// parameters, and DBNull comes back as null.
		/// </summary>
		private static List<object[]> Query(string connectionString, string sql, params object[] namesAndValues)
		{
			List<object[]> rows = new List<object[]>();
			using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
			using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
			{
				// namesAndValues alternates names and values; for example, ("oid", id) binds @oid.
				for (int i = 0; i < namesAndValues.Length; i += 2)
				{
					command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
				}
				connection.Open();
				using (NpgsqlDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Rows are buffered in full before the connection closes, so callers
						// iterate over them after it is gone and can run further queries inside
						// their loops.
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						for (int i = 0; i < row.Length; i++)
						{
							// DBNull becomes null, so callers can cast with (string) and test for
							// null directly.
							if (row[i] is DBNull)
							{
								row[i] = null;
							}
						}
						rows.Add(row);
					}
				}
			}
			return rows;
		}
	}
}
