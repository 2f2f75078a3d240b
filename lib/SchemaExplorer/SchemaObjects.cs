using System;
using System.ComponentModel;
using System.Data;

namespace SchemaExplorer
{
	/// <summary>
	/// Base of every schema object; the explorer shows the selected one in the Properties window,
	/// so the public properties are the facts a user sees.
	/// </summary>
	public abstract class SchemaObjectBase
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A schema object that lives in a database schema (namespace): tables, views and commands.
	/// </summary>
	public abstract class OwnedSchemaObject : SchemaObjectBase
	{
		internal DatabaseSchema Database;
		internal long ObjectId;

		public string Owner { get; set; }

		public string FullName
		{
			get { return Owner + "." + Name; }
		}

		public override string ToString()
		{
			return FullName;
		}
	}

	/// <summary>
	/// A typed value: a column, a view column, a parameter or a result column.
	/// </summary>
	public abstract class DataObjectBase : SchemaObjectBase
	{
		public string NativeType { get; set; }

		public DbType DataType { get; set; }

		public int Size { get; set; }

		public int Precision { get; set; }

		public int Scale { get; set; }

		public bool AllowDBNull { get; set; }
	}

	/// <summary>
	/// The schema of one data source. Made without connecting; the connection opens when tables,
	/// views or commands are first asked for.
	/// </summary>
	public class DatabaseSchema : SchemaObjectBase
	{
		private readonly DataSource _dataSource;
		private TableSchemaCollection _tables;
		private ViewSchemaCollection _views;
		private CommandSchemaCollection _commands;

		public DatabaseSchema(DataSource dataSource)
		{
			_dataSource = dataSource;
			Name = dataSource.Name;
		}

		public string Provider
		{
			get { return _dataSource.Provider; }
		}

		[Browsable(false)]
		public TableSchemaCollection Tables
		{
			get { return _tables ?? (_tables = Load(p => p.GetTables(this))); }
		}

		[Browsable(false)]
		public ViewSchemaCollection Views
		{
			get { return _views ?? (_views = Load(p => p.GetViews(this))); }
		}

		[Browsable(false)]
		public CommandSchemaCollection Commands
		{
			get { return _commands ?? (_commands = Load(p => p.GetCommands(this))); }
		}

		internal string ConnectionString
		{
			get { return _dataSource.ConnectionString; }
		}

		/// <summary>
		/// Runs one catalog read; any failure (connection, login, query) comes back as a
		/// SchemaException that names the data source, for the explorer to show.
		/// </summary>
		internal T Load<T>(Func<IDbSchemaProvider, T> read)
		{
			IDbSchemaProvider provider = DataSourceManager.GetProvider(Provider);
			try
			{
				return read(provider);
			}
			catch (Exception e)
			{
				throw new SchemaException(string.Format("Could not read the schema of data source '{0}': {1}", Name, e.Message), e);
			}
		}
	}

	public class TableSchema : OwnedSchemaObject
	{
		private ColumnSchemaCollection _columns;

		[Browsable(false)]
		public ColumnSchemaCollection Columns
		{
			get { return _columns ?? (_columns = Database.Load(p => p.GetTableColumns(this))); }
		}
	}

	public class ColumnSchema : DataObjectBase
	{
		public bool IsPrimaryKeyMember { get; set; }

		public string DefaultValue { get; set; }
	}

	public class ViewSchema : OwnedSchemaObject
	{
		private ViewColumnSchemaCollection _columns;

		[Browsable(false)]
		public ViewColumnSchemaCollection Columns
		{
			get { return _columns ?? (_columns = Database.Load(p => p.GetViewColumns(this))); }
		}
	}

	public class ViewColumnSchema : DataObjectBase
	{
	}

	/// <summary>
	/// A stored function or procedure.
	/// </summary>
	public class CommandSchema : OwnedSchemaObject
	{
		private ParameterSchemaCollection _parameters;
		private CommandResultSchemaCollection _results;

		public string CommandKind { get; set; }

		public string ReturnType { get; set; }

		public string Language { get; set; }

		[Browsable(false)]
		public ParameterSchemaCollection Parameters
		{
			get
			{
				LoadDetails();
				return _parameters;
			}
		}

		[Browsable(false)]
		public ParameterSchemaCollection NonReturnValueParameters
		{
			get
			{
				ParameterSchemaCollection result = new ParameterSchemaCollection();
				foreach (ParameterSchema parameter in Parameters)
				{
					if (parameter.Direction != ParameterDirection.ReturnValue)
					{
						result.Add(parameter);
					}
				}
				return result;
			}
		}

		[Browsable(false)]
		public CommandResultSchemaCollection CommandResults
		{
			get
			{
				LoadDetails();
				return _results;
			}
		}

		private void LoadDetails()
		{
			if (_parameters == null)
			{
				Database.Load(p =>
				{
					p.GetCommandDetails(this, out _parameters, out _results);
					return true;
				});
			}
		}
	}

	public class ParameterSchema : DataObjectBase
	{
		public ParameterDirection Direction { get; set; }
	}

	/// <summary>
	/// One result set of a command.
	/// </summary>
	public class CommandResultSchema : SchemaObjectBase
	{
		private readonly CommandResultColumnSchemaCollection _columns = new CommandResultColumnSchemaCollection();

		[Browsable(false)]
		public CommandResultColumnSchemaCollection Columns
		{
			get { return _columns; }
		}
	}

	public class CommandResultColumnSchema : DataObjectBase
	{
	}

	/// <summary>
	/// A schema read that failed; its message names the data source and the cause.
	/// </summary>
	[Serializable]
	public class SchemaException : Exception
	{
		public SchemaException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
