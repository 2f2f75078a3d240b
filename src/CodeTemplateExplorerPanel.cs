/*
 * Adapts the template explorer control to the studio's main form. Double-click and edit actions
 * open the selected template or file through that form. Selecting a node, or giving the tree
 * focus, shows the template's or folder's info in the form's property grid. The constructor keeps
 * the form for the panel's lifetime, exposes it as StudioForm, sets the explorer options and hooks
 * the tree's Enter and AfterSelect events.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CodeSmith.Engine;
using CodeSmith.Gui;
using CodeSmith.Studio;

internal class CodeTemplateExplorerPanel : CodeSmith.Gui.CodeTemplateExplorerControl
{
	/// <summary>
	/// Owning main form, set once in the constructor; every open action goes through it, and the
	/// selection handlers skip the property grid when it is null.
	/// </summary>
	private MainForm mainForm = null;

	public CodeTemplateExplorerPanel(MainForm mainForm)
	{
		this.mainForm = mainForm;

		this.EnableAboutToolBarButton = false;
		this.EnableEditorSelectionToolBarButton = false;
		this.WatchForChanges = true;
		this.ShowAllFiles = true;

		this.CodeTemplateExplorerTreeView.Enter += new EventHandler(this.CodeTemplateExplorerTreeView_Enter);
		this.CodeTemplateExplorerTreeView.AfterSelect += new TreeViewEventHandler(this.CodeTemplateExplorerTreeView_AfterSelect);
	}

	/// <summary>
	/// A template node opens as a template; a file node opens either in a new browser document or
	/// through OpenFile, depending on its extension.
	/// </summary>
	public override void CodeTemplateDoubleClick()
	{
		if (this.CodeTemplateExplorerTreeView.SelectedNode is CodeTemplateInfoTreeNode)
		{
			this.Cursor = Cursors.WaitCursor;

			this.StudioForm.OpenTemplate(((CodeTemplateInfoTreeNode)this.CodeTemplateExplorerTreeView.SelectedNode).CodeTemplateInfo);

			this.Cursor = Cursors.Default;
		}

		if (this.CodeTemplateExplorerTreeView.SelectedNode is FileInfoTreeNode)
		{
			this.Cursor = Cursors.WaitCursor;

			FileInfo file = ((FileInfoTreeNode)this.CodeTemplateExplorerTreeView.SelectedNode).FileInfo;
			// The extension is lowercased first, so the match against the two decoded values
			// ignores case; only a match is navigated to in a browser pane by full path.
			if (file.Extension.ToLower() == StringDecoder.Decode("ᒗᓑᓝᓖᓕ") || file.Extension.ToLower() == StringDecoder.Decode("ᒗᓑᓝᓖ"))
			{
				BrowserPane browser = this.StudioForm.CreateNewDocument();
				browser.Navigate(file.FullName);
			}
			else
			{
				this.StudioForm.OpenFile(file);
			}

			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Unlike double-click, edit sends every file node to OpenFile, with no browser branch.
	/// </summary>
	public override void CodeTemplateEditClick()
	{
		if (this.CodeTemplateExplorerTreeView.SelectedNode is CodeTemplateInfoTreeNode)
		{
			this.Cursor = Cursors.WaitCursor;

			this.StudioForm.OpenTemplate(((CodeTemplateInfoTreeNode)this.CodeTemplateExplorerTreeView.SelectedNode).CodeTemplateInfo);

			this.Cursor = Cursors.Default;
		}

		if (this.CodeTemplateExplorerTreeView.SelectedNode is FileInfoTreeNode)
		{
			this.Cursor = Cursors.WaitCursor;

			this.StudioForm.OpenFile(((FileInfoTreeNode)this.CodeTemplateExplorerTreeView.SelectedNode).FileInfo);

			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Only template nodes are handled here; the code-behind name from the template info is
	/// resolved against the template's directory, and Path.Combine returns it unchanged if it is
	/// already rooted.
	/// </summary>
	public override void CodeBehindEditClick()
	{
		if (this.CodeTemplateExplorerTreeView.SelectedNode is CodeTemplateInfoTreeNode)
		{
			this.Cursor = Cursors.WaitCursor;

			ICodeTemplateInfo info = ((CodeTemplateInfoTreeNode)this.CodeTemplateExplorerTreeView.SelectedNode).CodeTemplateInfo;

			this.StudioForm.OpenFileByPath(Path.Combine(info.DirectoryName, info.CodeBehind));

			this.Cursor = Cursors.Default;
		}
	}

	public MainForm StudioForm
	{
		get { return this.mainForm; }
	}

	/// <summary>
	/// AfterSelect passes the new node in e.Node; a template node shows its info, a folder node its
	/// folder info, and any other node leaves the grid unchanged.
	/// </summary>
	private void CodeTemplateExplorerTreeView_AfterSelect(object sender, TreeViewEventArgs e)
	{
		CodeTemplateInfoTreeNode node = e.Node as CodeTemplateInfoTreeNode;
		if (node != null)
		{
			if (this.StudioForm != null)
			{
				this.StudioForm.GetPropertyGrid().SelectedObject = node.CodeTemplateInfo;
			}
		}
		else
		{
			CodeTemplateFolderTreeNode folderNode = e.Node as CodeTemplateFolderTreeNode;
			if (folderNode != null)
			{
				if (this.StudioForm != null)
				{
					this.StudioForm.GetPropertyGrid().SelectedObject = folderNode.CodeTemplateFolderInfo;
				}
			}
		}
	}

	/// <summary>
	/// Repeats the AfterSelect logic for the current selection, so entering a tree that already has
	/// a selection refreshes the grid without a new select event.
	/// </summary>
	private void CodeTemplateExplorerTreeView_Enter(object sender, EventArgs e)
	{
		CodeTemplateInfoTreeNode node = this.CodeTemplateExplorerTreeView.SelectedNode as CodeTemplateInfoTreeNode;
		if (node != null)
		{
			if (this.StudioForm != null)
			{
				this.StudioForm.GetPropertyGrid().SelectedObject = node.CodeTemplateInfo;
			}
		}
		else
		{
			CodeTemplateFolderTreeNode folderNode = this.CodeTemplateExplorerTreeView.SelectedNode as CodeTemplateFolderTreeNode;
			if (folderNode != null)
			{
				if (this.StudioForm != null)
				{
					this.StudioForm.GetPropertyGrid().SelectedObject = folderNode.CodeTemplateFolderInfo;
				}
			}
		}
	}
}
