/// <summary>
/// Tree node for a view column: it takes the column's name as its text, uses image 9 when selected
/// and when not, returns the column as its schema object, and adds no child nodes.
/// </summary>
internal class ViewColumnTreeNode : SchemaTreeNodeBase
{
	private SchemaExplorer.ViewColumnSchema _viewColumn;

	public ViewColumnTreeNode(SchemaExplorer.ViewColumnSchema viewColumn)
	{
		base.Text = viewColumn.Name;
		base.ImageIndex = 9;
		base.SelectedImageIndex = 9;
		_viewColumn = viewColumn;
	}

	public SchemaExplorer.ViewColumnSchema ViewColumn
	{
		get
		{
			return _viewColumn;
		}
	}

	public override SchemaExplorer.SchemaObjectBase SchemaObject
	{
		get
		{
			return ViewColumn;
		}
	}

	public override void PopulateNodes()
	{
	}
}
