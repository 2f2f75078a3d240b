/*
 * A schema-browser tree node for one data source. The constructor creates the source's
 * DatabaseSchema once and builds three child folders (tables, views, stored procedures), and all
 * three share that schema instance.
 */
using SchemaExplorer;

/// <summary>
/// TreeNode used to represent a <see cref="DataSource"/> and its <see cref="DatabaseSchema"/>.
/// </summary>
internal class DataSourceTreeNode : SchemaTreeNodeBase
{
	private DataSource _dataSource;
	private DatabaseSchema _databaseSchema;

	public DataSourceTreeNode(DataSource dataSource)
	{
		Text = dataSource.Name;
		ImageIndex = 4;
		SelectedImageIndex = 4;

		_dataSource = dataSource;
		// The schema instance is created once and kept, so each later PopulateNodes call reuses
		// it.
		_databaseSchema = dataSource.CreateInstance();

		// The node is marked as populated because its children are built right away.
		SetChildrenPopulated(true);
		PopulateNodes();
	}

	public DataSource GetDataSource()
	{
		return _dataSource;
	}

	public DatabaseSchema GetDatabaseSchema()
	{
		return _databaseSchema;
	}

	public override SchemaObjectBase SchemaObject
	{
		get { return GetDatabaseSchema(); }
	}

	/// <summary>
	/// The node is cleared first, so repeated calls rebuild the three folders rather than adding
	/// them a second time.
	/// </summary>
	public override void PopulateNodes()
	{
		Nodes.Clear();
		Nodes.Add(new TablesNode(GetDatabaseSchema()));
		Nodes.Add(new ViewsNode(GetDatabaseSchema()));
		Nodes.Add(new StoredProcedureFolderNode(GetDatabaseSchema()));
	}
}
