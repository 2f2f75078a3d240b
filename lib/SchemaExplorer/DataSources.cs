using System;
using System.IO;
using System.Xml;

namespace SchemaExplorer
{
	/// <summary>
	/// A named database: which provider reads it and the connection string it uses.
	/// </summary>
	public class DataSource
	{
		public DataSource()
		{
		}

		public DataSource(string name, string provider, string connectionString)
		{
			Name = name;
			Provider = provider;
			ConnectionString = connectionString;
		}

		public string Name { get; set; }

		public string Provider { get; set; }

		public string ConnectionString { get; set; }

		/// <summary>
		/// Gives the data source's schema; nothing connects until its tables, views or commands are read.
		/// </summary>
		public DatabaseSchema CreateInstance()
		{
			return new DatabaseSchema(this);
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// Reads the catalog of one kind of database.
	/// </summary>
	public interface IDbSchemaProvider
	{
		string Name { get; }

		string DefaultConnectionString { get; }

		void TestConnection(string connectionString);

		TableSchemaCollection GetTables(DatabaseSchema database);

		ViewSchemaCollection GetViews(DatabaseSchema database);

		CommandSchemaCollection GetCommands(DatabaseSchema database);

		ColumnSchemaCollection GetTableColumns(TableSchema table);

		ViewColumnSchemaCollection GetViewColumns(ViewSchema view);

		void GetCommandDetails(CommandSchema command, out ParameterSchemaCollection parameters, out CommandResultSchemaCollection results);
	}

	/// <summary>
	/// The saved list of data sources, kept as an XML file in the user configuration folder.
	/// </summary>
	public static class DataSourceManager
	{
		private static DataSourceCollection _dataSources;

		public static readonly IDbSchemaProvider[] Providers = { new PostgreSQLSchemaProvider() };

		public static DataSourceCollection DataSources
		{
			get
			{
				if (_dataSources == null)
				{
					Load();
				}
				return _dataSources;
			}
		}

		public static string FileName
		{
			get { return Path.Combine(CodeSmith.Engine.Configuration.GetUserConfigurationDirectory(), "DataSources.xml"); }
		}

		/// <summary>
		/// Reads the list again from the file; no file means no data sources.
		/// </summary>
		public static void Load()
		{
			DataSourceCollection dataSources = new DataSourceCollection();
			if (File.Exists(FileName))
			{
				XmlDocument document = new XmlDocument();
				document.Load(FileName);
				foreach (XmlElement element in document.DocumentElement.SelectNodes("DataSource"))
				{
					dataSources.Add(new DataSource(element.GetAttribute("Name"), element.GetAttribute("Provider"), element.GetAttribute("ConnectionString")));
				}
			}
			_dataSources = dataSources;
		}

		public static void Save()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("DataSources");
			document.AppendChild(root);
			foreach (DataSource dataSource in DataSources)
			{
				XmlElement element = document.CreateElement("DataSource");
				element.SetAttribute("Name", dataSource.Name);
				element.SetAttribute("Provider", dataSource.Provider);
				element.SetAttribute("ConnectionString", dataSource.ConnectionString);
				root.AppendChild(element);
			}
			document.Save(FileName);
		}

		public static IDbSchemaProvider GetProvider(string name)
		{
			foreach (IDbSchemaProvider provider in Providers)
			{
				if (string.Equals(provider.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return provider;
				}
			}
			throw new SchemaException(string.Format("There is no schema provider named '{0}'.", name), null);
		}
	}
}
