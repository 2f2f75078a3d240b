/// <summary>
/// Leaf node for a table column.
/// </summary>
internal class ColumnTreeNode : SchemaTreeNodeBase
{
	private SchemaExplorer.ColumnSchema _column;

	public ColumnTreeNode(SchemaExplorer.ColumnSchema column)
	{
		base.Text = column.Name;
		base.ImageIndex = 9;
		// The same index is used for both states, so the icon does not change when the node is
		// selected.
		base.SelectedImageIndex = 9;
		_column = column;
	}

	public override SchemaExplorer.SchemaObjectBase SchemaObject
	{
		get { return _column; }
	}

	/// <summary>
	/// Empty because a column node has no children to add.
	/// </summary>
	public override void PopulateNodes()
	{
	}
}
