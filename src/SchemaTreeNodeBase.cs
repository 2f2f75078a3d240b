/// <summary>
/// Base for explorer tree nodes that each expose the schema object they show.
/// </summary>
internal abstract class SchemaTreeNodeBase : ExplorerTreeNode
{
	public abstract SchemaExplorer.SchemaObjectBase SchemaObject { get; }

	protected SchemaTreeNodeBase()
	{
	}
}
