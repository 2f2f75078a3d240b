/*
 * Tree node for one command result column: labelled with the column's name, it returns that column
 * as its schema object.
 */
using SchemaExplorer;

internal class ResultColumnNode : SchemaTreeNodeBase
{
	private CommandResultColumnSchema commandResultColumn;
			
	public ResultColumnNode(CommandResultColumnSchema commandResultColumn)
	{
		base.Text = commandResultColumn.Name;
		
		// Same image whether selected or not.
		base.ImageIndex = 9;
		base.SelectedImageIndex = 9;
		
		this.commandResultColumn = commandResultColumn;
	}
	
	public CommandResultColumnSchema ResultColumn()
	{
		return commandResultColumn;
	}
	
	public override SchemaObjectBase SchemaObject
	{
		get
		{
			return ResultColumn();
		}
	}
	
    /// <summary>
    /// Adds no child nodes.
    /// </summary>
    public override void PopulateNodes()
    {
    }
}
