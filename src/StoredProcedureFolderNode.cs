using SchemaExplorer;

/// <summary>
/// Tree node listing a database's commands (stored procedures); children are built only when the
/// node is first expanded.
/// </summary>
internal class StoredProcedureFolderNode : ExplorerTreeNode
{
	private DatabaseSchema database;

	public StoredProcedureFolderNode(DatabaseSchema database)
	{
		this.Text = "Stored Procedures";
		this.ImageIndex = 12;
		this.SelectedImageIndex = 12;
		this.database = database;
		this.AddPlaceholderNode();
	}

	public DatabaseSchema Database
	{
		get { return database; }
	}

	public override void PopulateNodes()
	{
		this.Nodes.Clear();

		// Sorts a copy so the schema's own command collection keeps its order.
		CommandSchemaCollection commands = new CommandSchemaCollection(this.Database.Commands);
		commands.Sort(new PropertyComparer("Name"));
		for (int i = 0; i < commands.Count; i++)
			this.Nodes.Add(new CommandTreeNode(commands[i]));
	}
}
