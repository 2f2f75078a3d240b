/*
 * A leaf node in the schema tree for one ParameterSchema: it shows the parameter's name and
 * returns the parameter as its schema object.
 */
using SchemaExplorer;

internal class ParameterTreeNode : SchemaTreeNodeBase
{
	private ParameterSchema _parameter = null;

	public ParameterTreeNode(ParameterSchema parameter)
	{
		this.Text = parameter.Name;
		this.ImageIndex = 14;
		this.SelectedImageIndex = 14;
		this._parameter = parameter;
	}

	public ParameterSchema Parameter
	{
		get { return this._parameter; }
	}

	public override SchemaObjectBase SchemaObject
	{
		get { return this.Parameter; }
	}

	/// <summary>
	/// A parameter has no child nodes, so nothing is added.
	/// </summary>
	public override void PopulateNodes()
	{
		// do nothing
	}
}
