using SchemaExplorer;
using System.Windows.Forms;

/// <summary>
/// Tree node for a database command.
/// </summary>
internal class CommandTreeNode : SchemaTreeNodeBase
{
	private CommandSchema _command;
	/// <summary>
	/// The placeholder child lets the node show as expandable before PopulateNodes has loaded its
	/// parameters and columns.
	/// </summary>
	public CommandTreeNode(CommandSchema command)
	{
		Text = command.ToString();
		ImageIndex = 13;
		SelectedImageIndex = 13;
		_command = command;
		AddPlaceholderNode();
		SetupContextMenu();
	}

	/// <summary>
	/// Gets the command behind this node.
	/// </summary>
	public CommandSchema Command
	{
		get
		{
			return _command;
		}
	}

	/// <summary>
	/// Gets the schema object for this node.
	/// </summary>
	public override SchemaObjectBase SchemaObject
	{
		get
		{
			return Command;
		}
	}

	/// <summary>
	/// Populates the child <see cref="TreeNode"/>s in this node.
	/// </summary>
	public override void PopulateNodes()
	{
		// Clears first so that repeated expansion does not duplicate children.
		Nodes.Clear();

		// The return-value parameter is left out; only the remaining parameters become child
		// nodes.
		ParameterSchemaCollection parameters = new ParameterSchemaCollection(Command.NonReturnValueParameters);

		for (int i = 0; i < parameters.Count; i++)
		{
			Nodes.Add(new ParameterTreeNode(parameters[i]));
		}

    // Only the first result set's columns are shown. Any error while reading results is swallowed,
    // so the parameter nodes remain.
    try
    {
      if (Command.CommandResults.Count > 0)
      {
        CommandResultColumnSchemaCollection cols = new CommandResultColumnSchemaCollection(Command.CommandResults[0].Columns);

        for (int i = 0; i < cols.Count; i++)
        {
          Nodes.Add(new ResultColumnNode(cols[i]));
        }
      }
    }
    catch { }
	}
}
