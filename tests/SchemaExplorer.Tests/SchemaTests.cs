/*
 * Checks SchemaExplorer against a PostgreSQL test database. The tests cover a saved data source
 * list being read back, the key, null, size and type data of table and view columns, function
 * parameters and result columns, and a SchemaException for a bad password. Creating a
 * DatabaseSchema does not connect; the database is first read when a collection such as Tables is
 * touched.
 */
using System;
using System.Data;
using System.IO;
using SchemaExplorer;
using Xunit;

namespace SchemaExplorer.Tests
{
	/// <summary>
	/// The database tests read the one that setup-db.sh makes; SCHEMAEXPLORER_TEST_CONNECTION may point elsewhere.
	/// </summary>
	public class SchemaTests
	{
		/// <summary>
		/// Read once, when the class is initialized. When the variable is set, it replaces the
		/// local default entirely.
		/// </summary>
		private static readonly string ConnectionString = Environment.GetEnvironmentVariable("SCHEMAEXPLORER_TEST_CONNECTION")
			?? "Host=localhost;Database=schemaexplorer_test;Username=schemaexplorer_test;Password=explorer";

		private static DatabaseSchema OpenTestDatabase(string connectionString)
		{
			return new DataSource("Test", "PostgreSQL", connectionString).CreateInstance();
		}

		/// <summary>
		/// Joins names with commas in collection order, so each assertion also checks column and
		/// parameter order.
		/// </summary>
		private static string Names<T>(SchemaCollection<T> items) where T : SchemaObjectBase
		{
			return string.Join(",", items.ConvertAll(item => item.Name));
		}

		[Fact]
		public void AddedDataSourceIsListedAfterReload()
		{
			string folder = Path.Combine(Path.GetTempPath(), "SchemaTests" + Guid.NewGuid().ToString("N"));
			// Points the configuration at a folder that does not exist yet. The assertion shows
			// that DataSourceManager.FileName follows the variable, and the final Delete relies on
			// Save having created the folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
			Assert.StartsWith(folder, DataSourceManager.FileName);

			DataSourceManager.Load();
			DataSourceManager.DataSources.Add(new DataSource("Orders", "PostgreSQL", ConnectionString));
			DataSourceManager.Save();
			// Clearing before the second Load means the single entry found must come from the
			// file, not from memory.
			DataSourceManager.DataSources.Clear();
			DataSourceManager.Load();

			DataSource loaded = Assert.Single(DataSourceManager.DataSources);
			Assert.Equal("Orders|PostgreSQL|" + ConnectionString, loaded.Name + "|" + loaded.Provider + "|" + loaded.ConnectionString);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TableAndViewColumnsAreRead()
		{
			DatabaseSchema database = OpenTestDatabase(ConnectionString);

			TableSchema table = Assert.Single(database.Tables);
			Assert.Equal("public.customer", table.ToString());
			Assert.Equal("id,name,city", Names(table.Columns));
			Assert.True(table.Columns[0].IsPrimaryKeyMember);
			Assert.False(table.Columns[1].AllowDBNull);
			Assert.Equal(80, table.Columns[1].Size);
			Assert.Equal(DbType.String, table.Columns[2].DataType);

			ViewSchema view = Assert.Single(database.Views);
			Assert.Equal("name,city", Names(view.Columns));
		}

		[Fact]
		public void FunctionParametersLeaveOutTheReturnValueAndResultColumnsAreRead()
		{
			// Parameters holds three entries, one of them the return value, which
			// NonReturnValueParameters leaves out.
			CommandSchema command = Assert.Single(OpenTestDatabase(ConnectionString).Commands);

			Assert.Equal(3, command.Parameters.Count);
			Assert.Equal("p_city,p_limit", Names(command.NonReturnValueParameters));
			Assert.Equal(DbType.Int32, command.NonReturnValueParameters[1].DataType);
			Assert.Equal("customer_id,customer_name", Names(Assert.Single(command.CommandResults).Columns));
		}

		[Fact]
		public void WrongPasswordGivesASchemaExceptionOnFirstRead()
		{
			// The later Password key replaces the earlier one in the connection string.
			DatabaseSchema database = OpenTestDatabase(ConnectionString + ";Password=wrong");

			SchemaException error = Assert.Throws<SchemaException>(() => database.Tables);
			Assert.Contains("'Test'", error.Message);
			// 28P01 is PostgreSQL's error code for a failed password; 'Test' is the data source
			// name given in OpenTestDatabase.
			Assert.Contains("28P01", error.Message);
		}
	}
}
