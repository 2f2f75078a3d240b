/*
 * Shows a database view as a schema tree node whose children are one column node per view column,
 * built in PopulateNodes.
 */
using System.Windows.Forms;
using SchemaExplorer;
using CodeSmith.Studio;

internal class ViewTreeNode : SchemaTreeNodeBase
{
	private ViewSchema _view;

	public ViewTreeNode(ViewSchema view)
	{
		Text = view.ToString();
		ImageIndex = 11;
		SelectedImageIndex = 11;
		_view = view;
		SetItemsRefreshed(true);
		// Adds a placeholder child, which PopulateNodes later clears before adding the column
		// nodes.
		AddPlaceholderNode();
	}
	
	public ViewSchema View
	{
		get { return _view; }
	}
	
	public override SchemaObjectBase SchemaObject
	{
		get { return this.View; }
	}
	
	public override void PopulateNodes()
	{
		// Clearing first drops the placeholder and any column nodes from an earlier call, so
		// columns are not listed twice.
		Nodes.Clear();

		ViewColumnSchemaCollection columns = new ViewColumnSchemaCollection(this.View.Columns);
		for(int i = 0; i < columns.Count; i++)
		{
			Nodes.Add(new ViewColumnTreeNode(columns[i]));
		}
	}
}
