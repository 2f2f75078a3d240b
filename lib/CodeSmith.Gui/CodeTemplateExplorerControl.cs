/*
 * Shows the template folders listed in the configuration as a tree, and lets the user add or
 * remove folders, choose an editor and open files. Each node's Name holds its full path. That path
 * is the key for restoring expanded folders and the selection, for removing a root folder, and for
 * the watchers. Folder nodes read their contents lazily, on their first expansion. RefreshFolders
 * rebuilds the whole tree, keeps state where it can, and then recreates the file-system watchers
 * for the root folders. When watching is on, watcher events reach the UI thread through
 * BeginInvoke and restart a timer, so a burst of changes leads to a single refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CodeSmith.Engine;

namespace CodeSmith.Gui
{
	/// <summary>
	/// Lists the template folders chosen by the user (kept in the configuration): their sub-folders,
	/// their templates and, with ShowAllFiles, their other files. Subclasses decide what opening a
	/// node does by overriding the three click methods.
	/// </summary>
	public class CodeTemplateExplorerControl : UserControl
	{
		/// <summary>
		/// File extensions are compared with this value ignoring case, so ".CST" also counts as a
		/// template.
		/// </summary>
		internal const string TemplateExtension = ".cst";

		private TreeView treeView;
		private ToolStripButton removeFolderButton;
		private ToolStripButton editButton;
		private ToolStripButton editCodeBehindButton;
		private ToolStripButton editorSelectionButton;
		private ToolStripButton aboutButton;
		/// <summary>
		/// Debounces refreshes caused by watcher events.
		/// </summary>
		private Timer refreshTimer;
		/// <summary>
		/// One watcher per root folder, recreated by UpdateWatchers.
		/// </summary>
		private List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();
		private bool showAllFiles;
		private bool watchForChanges;
		private bool refreshEnabled = true;

		public CodeTemplateExplorerControl()
		{
			this.treeView = new TreeView();
			this.treeView.Dock = DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ShowNodeToolTips = true;
			this.treeView.BeforeExpand += new TreeViewCancelEventHandler(this.TreeView_BeforeExpand);
			this.treeView.AfterSelect += new TreeViewEventHandler(this.TreeView_AfterSelect);
			this.treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
			this.treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseDoubleClick);

			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add("Open", null, new EventHandler(this.OpenMenuItem_Click));
			menu.Items.Add("Edit", null, new EventHandler(this.EditButton_Click));
			menu.Items.Add("Edit Code-Behind", null, new EventHandler(this.EditCodeBehindButton_Click));
			this.treeView.ContextMenuStrip = menu;

			ToolStrip toolStrip = new ToolStrip();
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.Add(CreateButton("Add", "Add a template folder", new EventHandler(this.AddFolderButton_Click)));
			this.removeFolderButton = CreateButton("Remove", "Remove the selected template folder", new EventHandler(this.RemoveFolderButton_Click));
			toolStrip.Items.Add(this.removeFolderButton);
			toolStrip.Items.Add(CreateButton("Refresh", "Read the folders again", new EventHandler(this.RefreshButton_Click)));
			toolStrip.Items.Add(new ToolStripSeparator());
			this.editButton = CreateButton("Edit", "Edit the selected file", new EventHandler(this.EditButton_Click));
			toolStrip.Items.Add(this.editButton);
			this.editCodeBehindButton = CreateButton("Code-Behind", "Edit the code-behind file of the selected template", new EventHandler(this.EditCodeBehindButton_Click));
			toolStrip.Items.Add(this.editCodeBehindButton);
			this.editorSelectionButton = CreateButton("Editor...", "Choose the program that edits files", new EventHandler(this.EditorSelectionButton_Click));
			toolStrip.Items.Add(this.editorSelectionButton);
			this.aboutButton = CreateButton("About", "About this program", new EventHandler(this.AboutButton_Click));
			toolStrip.Items.Add(this.aboutButton);

			this.refreshTimer = new Timer();
			// A refresh happens only after 500 ms pass without another change.
			this.refreshTimer.Interval = 500;
			this.refreshTimer.Tick += new EventHandler(this.RefreshTimer_Tick);

			this.Controls.Add(this.treeView);
			this.Controls.Add(toolStrip);

			// The tree is filled from the configuration as soon as the control is created.
			this.RefreshFolders();
		}

		public TreeView CodeTemplateExplorerTreeView
		{
			get { return this.treeView; }
		}

		public bool EnableAboutToolBarButton
		{
			get { return this.aboutButton.Available; }
			set { this.aboutButton.Available = value; }
		}

		public bool EnableEditorSelectionToolBarButton
		{
			get { return this.editorSelectionButton.Available; }
			set { this.editorSelectionButton.Available = value; }
		}

		/// <summary>
		/// Lists files that are not templates too.
		/// </summary>
		public bool ShowAllFiles
		{
			get { return this.showAllFiles; }
			set
			{
				if (this.showAllFiles == value)
					return;
				this.showAllFiles = value;
				this.RefreshFolders();
			}
		}

		/// <summary>
		/// Refreshes the tree when files or folders are created, deleted or renamed in the folders.
		/// </summary>
		public bool WatchForChanges
		{
			get { return this.watchForChanges; }
			set
			{
				this.watchForChanges = value;
				this.UpdateWatchers();
			}
		}

		/// <summary>
		/// While false, changes on disk do not refresh the tree (RefreshFolders still does).
		/// </summary>
		public bool RefreshEnabled
		{
			get { return this.refreshEnabled; }
			set { this.refreshEnabled = value; }
		}

		/// <summary>
		/// Rebuilds the tree from the configured folders, keeping the expanded folders and the
		/// selected node where they still exist.
		/// </summary>
		public void RefreshFolders()
		{
			List<string> expanded = new List<string>();
			// Expanded nodes and the selection are recorded by path before the nodes are thrown
			// away.
			CollectExpanded(this.treeView.Nodes, expanded);
			string selected = this.treeView.SelectedNode != null ? this.treeView.SelectedNode.Name : null;

			this.treeView.BeginUpdate();
			this.treeView.Nodes.Clear();
			foreach (string folder in Configuration.GetConfiguration().TemplateFolders)
			{
				// A configured folder that no longer exists is skipped but stays in the
				// configuration.
				if (!Directory.Exists(folder))
					continue;
				CodeTemplateFolderTreeNode node = new CodeTemplateFolderTreeNode(new DirectoryInfo(folder), this.showAllFiles);
				// Root nodes show the full path; folders below them show only their name.
				node.Text = node.CodeTemplateFolderInfo.FullName;
				this.treeView.Nodes.Add(node);
				node.Populate();
				node.Expand();
			}
			// Only folders that were expanded before are read again; the others keep their
			// placeholder until opened.
			ExpandAgain(this.treeView.Nodes, expanded);
			if (selected != null)
			{
				// Find searches by Name through the nodes that exist now, so a selection inside a
				// folder that is no longer expanded is not restored.
				TreeNode[] found = this.treeView.Nodes.Find(selected, true);
				if (found.Length > 0)
					this.treeView.SelectedNode = found[0];
			}
			this.treeView.EndUpdate();

			this.UpdateButtons();
			// The roots may have changed, so the watchers are rebuilt to match them.
			this.UpdateWatchers();
		}

		public virtual void CodeTemplateDoubleClick()
		{
			this.CodeTemplateEditClick();
		}

		/// <summary>
		/// Opens the selected file with the chosen editor, or the system's default program.
		/// </summary>
		public virtual void CodeTemplateEditClick()
		{
			TreeNode node = this.treeView.SelectedNode;
			// Folders and placeholders are ignored.
			if (node is CodeTemplateInfoTreeNode || node is FileInfoTreeNode)
				this.OpenFile(node.Name);
		}

		public virtual void CodeBehindEditClick()
		{
			CodeTemplateInfoTreeNode node = this.treeView.SelectedNode as CodeTemplateInfoTreeNode;
			// The code-behind path is taken relative to the template's folder.
			if (node != null && node.CodeTemplateInfo.CodeBehind.Length > 0)
				this.OpenFile(Path.Combine(node.CodeTemplateInfo.DirectoryName, node.CodeTemplateInfo.CodeBehind));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Watching is turned off before the base class disposes, so no watcher is left
				// raising events for a disposed control.
				this.watchForChanges = false;
				this.UpdateWatchers();
				this.refreshTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private static ToolStripButton CreateButton(string text, string toolTip, EventHandler click)
		{
			ToolStripButton button = new ToolStripButton(text);
			button.ToolTipText = toolTip;
			button.DisplayStyle = ToolStripItemDisplayStyle.Text;
			button.Click += click;
			return button;
		}

		private static void CollectExpanded(TreeNodeCollection nodes, List<string> expanded)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.IsExpanded)
					expanded.Add(node.Name);
				CollectExpanded(node.Nodes, expanded);
			}
		}

		private static void ExpandAgain(TreeNodeCollection nodes, List<string> expanded)
		{
			foreach (TreeNode node in nodes)
			{
				CodeTemplateFolderTreeNode folder = node as CodeTemplateFolderTreeNode;
				// Placeholders are plain TreeNode objects and are skipped here.
				if (folder != null && expanded.Contains(folder.Name))
				{
					folder.Populate();
					folder.Expand();
					ExpandAgain(folder.Nodes, expanded);
				}
			}
		}

		private void OpenFile(string path)
		{
			string editor = Configuration.GetConfiguration().TemplateEditor;
			try
			{
				// With no configured editor, the path is handed to the shell, which opens the
				// program registered for the file type. Otherwise the path is quoted, so spaces in
				// it reach the editor as one argument.
				if (string.IsNullOrEmpty(editor))
					Process.Start(path);
				else
					Process.Start(editor, "\"" + path + "\"");
			}
			catch (Win32Exception ex)
			{
				ErrorDialog.Show(this, "Could not open " + path + ": " + ex.Message, ex.ToString());
			}
		}

		private void UpdateButtons()
		{
			TreeNode node = this.treeView.SelectedNode;
			CodeTemplateInfoTreeNode template = node as CodeTemplateInfoTreeNode;
			// Only a root node (no parent) can be removed as a template folder.
			this.removeFolderButton.Enabled = node != null && node.Parent == null;
			this.editButton.Enabled = template != null || node is FileInfoTreeNode;
			this.editCodeBehindButton.Enabled = template != null && template.CodeTemplateInfo.CodeBehind.Length > 0;
		}

		private void UpdateWatchers()
		{
			// All old watchers are disposed on every call, so switching watching on and off does
			// not pile them up.
			foreach (FileSystemWatcher watcher in this.watchers)
				watcher.Dispose();
			this.watchers.Clear();
			if (!this.watchForChanges)
				return;

			foreach (TreeNode node in this.treeView.Nodes)
			{
				FileSystemWatcher watcher = new FileSystemWatcher(node.Name);
				watcher.IncludeSubdirectories = true;
				// Changed events are not subscribed, so editing a file's contents does not refresh
				// the tree; only creation, deletion and renaming do.
				watcher.Created += new FileSystemEventHandler(this.Watcher_Changed);
				watcher.Deleted += new FileSystemEventHandler(this.Watcher_Changed);
				watcher.Renamed += new RenamedEventHandler(this.Watcher_Renamed);
				watcher.EnableRaisingEvents = true;
				this.watchers.Add(watcher);
			}
		}

		/// <summary>
		/// Called on a worker thread: restarts the timer on the control's thread, so a burst of
		/// changes gives one refresh.
		/// </summary>
		private void Watcher_Changed(object sender, FileSystemEventArgs e)
		{
			// BeginInvoke needs a live window handle, so events arriving before the handle exists
			// or after disposal are dropped.
			if (this.refreshEnabled && this.IsHandleCreated && !this.IsDisposed)
				this.BeginInvoke(new MethodInvoker(this.RestartRefreshTimer));
		}

		private void Watcher_Renamed(object sender, RenamedEventArgs e)
		{
			this.Watcher_Changed(sender, e);
		}

		private void RestartRefreshTimer()
		{
			// Stop followed by Start restarts the interval: events at 0, 200 and 400 ms give one
			// refresh at about 900 ms.
			this.refreshTimer.Stop();
			this.refreshTimer.Start();
		}

		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each burst tick once.
			this.refreshTimer.Stop();
			if (this.refreshEnabled)
				this.RefreshFolders();
		}

		private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			CodeTemplateFolderTreeNode folder = e.Node as CodeTemplateFolderTreeNode;
			// Swaps the placeholder for the folder's real contents on first expansion.
			if (folder != null)
				folder.Populate();
		}

		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.UpdateButtons();
		}

		private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Selects the node on a right click, so the context menu acts on the clicked node
			// rather than the old selection.
			if (e.Button == MouseButtons.Right)
				this.treeView.SelectedNode = e.Node;
		}

		private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.treeView.SelectedNode = e.Node;
			// Double-clicking a folder keeps the tree's own expand and collapse behaviour.
			if (!(e.Node is CodeTemplateFolderTreeNode))
				this.CodeTemplateDoubleClick();
		}

		private void OpenMenuItem_Click(object sender, EventArgs e)
		{
			this.CodeTemplateDoubleClick();
		}

		private void EditButton_Click(object sender, EventArgs e)
		{
			this.CodeTemplateEditClick();
		}

		private void EditCodeBehindButton_Click(object sender, EventArgs e)
		{
			this.CodeBehindEditClick();
		}

		private void AddFolderButton_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = "Choose a folder of templates.";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				Configuration configuration = Configuration.GetConfiguration();
				// Paths are compared as exact strings, so the same folder written differently can
				// be added twice.
				if (!configuration.TemplateFolders.Contains(dialog.SelectedPath))
				{
					configuration.TemplateFolders.Add(dialog.SelectedPath);
					configuration.Save();
				}
			}
			this.RefreshFolders();
		}

		private void RemoveFolderButton_Click(object sender, EventArgs e)
		{
			TreeNode node = this.treeView.SelectedNode;
			if (node == null || node.Parent != null)
				return;
			Configuration configuration = Configuration.GetConfiguration();
			configuration.TemplateFolders.Remove(node.Name);
			configuration.Save();
			this.RefreshFolders();
		}

		private void RefreshButton_Click(object sender, EventArgs e)
		{
			this.RefreshFolders();
		}

		private void EditorSelectionButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Choose the program that edits templates";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				Configuration configuration = Configuration.GetConfiguration();
				configuration.TemplateEditor = dialog.FileName;
				configuration.Save();
			}
		}

		private void AboutButton_Click(object sender, EventArgs e)
		{
			using (About about = new About())
			{
				about.ShowDialog(this);
			}
		}
	}

	/// <summary>
	/// A folder; its contents are read when it is first expanded.
	/// </summary>
	public class CodeTemplateFolderTreeNode : TreeNode
	{
		/// <summary>
		/// Folder nodes are lazy: each reads its contents once, on first expansion, and a refresh
		/// creates new nodes that read them again.
		/// </summary>
		private DirectoryInfo folder;
		private bool showAllFiles;
		private bool populated;

		public CodeTemplateFolderTreeNode(DirectoryInfo folder, bool showAllFiles) : base(folder.Name)
		{
			this.folder = folder;
			this.showAllFiles = showAllFiles;
			// The full path is the key used by Find, ExpandAgain, folder removal and the watchers.
			this.Name = folder.FullName;
			// A placeholder, so that the folder shows as expandable until it is read.
			this.Nodes.Add(new TreeNode());
		}

		public DirectoryInfo CodeTemplateFolderInfo
		{
			get { return this.folder; }
		}

		internal void Populate()
		{
			// The contents are read only once; a later change shows only after RefreshFolders
			// builds new nodes.
			if (this.populated)
				return;
			this.populated = true;
			this.Nodes.Clear();

			DirectoryInfo[] folders;
			FileInfo[] files;
			try
			{
				folders = this.folder.GetDirectories();
				files = this.folder.GetFiles();
			}
			catch (IOException)
			{
				return;
			}
			catch (UnauthorizedAccessException)
			{
				return;
			}
			// Folders and files are sorted by name, ignoring case, and folders come before files.
			Array.Sort(folders, CompareByName);
			Array.Sort(files, CompareByName);

			foreach (DirectoryInfo child in folders)
			{
				// Hidden folders and files are never listed.
				if ((child.Attributes & FileAttributes.Hidden) == 0)
					this.Nodes.Add(new CodeTemplateFolderTreeNode(child, this.showAllFiles));
			}
			foreach (FileInfo file in files)
			{
				if ((file.Attributes & FileAttributes.Hidden) != 0)
					continue;
				// Templates always appear; other files appear only with ShowAllFiles.
				if (string.Equals(file.Extension, CodeTemplateExplorerControl.TemplateExtension, StringComparison.OrdinalIgnoreCase))
					this.AddTemplate(file);
				else if (this.showAllFiles)
					this.Nodes.Add(new FileInfoTreeNode(file));
			}
		}

		/// <summary>
		/// A template that cannot be read now (still being written, say) is left out until the
		/// next refresh.
		/// </summary>
		private void AddTemplate(FileInfo file)
		{
			// Read errors are swallowed, so one unreadable template does not stop the rest of the
			// folder from being listed.
			try
			{
				this.Nodes.Add(new CodeTemplateInfoTreeNode(new CodeTemplateInfo(file.FullName)));
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		private static int CompareByName(FileSystemInfo x, FileSystemInfo y)
		{
			return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// A template file.
	/// </summary>
	public class CodeTemplateInfoTreeNode : TreeNode
	{
		private CodeTemplateInfo info;

		/// <summary>
		/// Shows the file name, keys the node by full path and uses the template's description as
		/// the tooltip.
		/// </summary>
		public CodeTemplateInfoTreeNode(CodeTemplateInfo info) : base(info.FileName)
		{
			this.info = info;
			this.Name = info.FullPath;
			this.ToolTipText = info.Description;
		}

		public ICodeTemplateInfo CodeTemplateInfo
		{
			get { return this.info; }
		}
	}

	/// <summary>
	/// A file that is not a template.
	/// </summary>
	public class FileInfoTreeNode : TreeNode
	{
		private FileInfo file;

		/// <summary>
		/// The node is keyed by full path, like template nodes, so editing and selection restore
		/// treat both kinds alike.
		/// </summary>
		public FileInfoTreeNode(FileInfo file) : base(file.Name)
		{
			this.file = file;
			this.Name = file.FullName;
		}

		public FileInfo FileInfo
		{
			get { return this.file; }
		}
	}
}
