/*
 * A user control with a toolbar above a tree of data sources. On load, on Refresh, and after the
 * Edit dialog closes, LoadDataSources rebuilds the tree from
 * SchemaExplorer.DataSourceManager.DataSources. Child nodes are filled only when a node is first
 * expanded, through EnsurePopulated, and any failure is shown in an error dialog. Selecting a
 * schema node shows its SchemaObject in the host MainForm's property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SchemaExplorer;
using CodeSmith.Gui;
using CodeSmith.Studio;

internal class DataSourceExplorerPanel : UserControl {
	private System.Windows.Forms.ImageList imageList;
	private System.Windows.Forms.Panel panel;
	private System.Windows.Forms.TreeView treeView;
	private System.Windows.Forms.ToolBar toolBar;
	private System.Windows.Forms.ToolBarButton refreshButton;
	private System.Windows.Forms.ToolBarButton editDataSourcesButton;
	private System.ComponentModel.IContainer components;

	public DataSourceExplorerPanel() {
		InitializeComponent();
	}

	protected override void Dispose( bool disposing ) {
		if( disposing ) {
			if(components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Clearing the nodes also removes the sample nodes that InitializeComponent adds, so the tree
	/// holds one root with one DataSourceTreeNode per configured data source.
	/// </summary>
	void LoadDataSources() {
		this.Cursor = Cursors.WaitCursor;
		treeView.Nodes.Clear();
		TreeNode root = new TreeNode("Data Sources", 2, 2);
		treeView.Nodes.Add(root);
		for(int i = 0; i < SchemaExplorer.DataSourceManager.DataSources.Count; i++) {
			DataSourceTreeNode node = new DataSourceTreeNode(SchemaExplorer.DataSourceManager.DataSources[i]);
			root.Nodes.Add(node);
		}
		root.Expand();
		this.Cursor = Cursors.Default;
	}
	
	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataSourceExplorerPanel));
		this.imageList = new System.Windows.Forms.ImageList(this.components);
		this.panel = new System.Windows.Forms.Panel();
		this.treeView = new System.Windows.Forms.TreeView();
		this.toolBar = new System.Windows.Forms.ToolBar();
		this.refreshButton = new System.Windows.Forms.ToolBarButton();
		this.editDataSourcesButton = new System.Windows.Forms.ToolBarButton();
		this.panel.SuspendLayout();
		this.SuspendLayout();
		// 
		// imageList
		// 
		this.imageList.ImageSize = new System.Drawing.Size(16, 16);
		this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// panel
		// 
		this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.panel.BackColor = System.Drawing.SystemColors.ControlDark;
		this.panel.Controls.Add(this.treeView);
		this.panel.Location = new System.Drawing.Point(0, 26);
		this.panel.Name = "panel";
		this.panel.Size = new System.Drawing.Size(150, 124);
		this.panel.TabIndex = 0;
		// 
		// treeView
		// 
		this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.treeView.ImageList = this.imageList;
		this.treeView.Location = new System.Drawing.Point(1, 1);
		this.treeView.Name = "treeView";
		this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																			 new TreeNode("Data Sources", 2, 2, new TreeNode[] {																																							 new TreeNode("SqlServer", 4, 4, new TreeNode[] {																																							   new TreeNode("Tables", 7, 7),																																							   new TreeNode("Views", 10, 10),																																							   new TreeNode("Stored Procdures", 12, 12)})})});
		this.treeView.ShowRootLines = false;
		this.treeView.Size = new System.Drawing.Size(148, 122);
		this.treeView.TabIndex = 0;
		this.treeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
		this.treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
		this.treeView.BeforeExpand += new TreeViewCancelEventHandler(treeView_BeforeExpand);
		// 
		// toolBar
		// 
		this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
		this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																				   this.refreshButton,
																				   this.editDataSourcesButton});
		this.toolBar.Divider = false;
		this.toolBar.DropDownArrows = true;
		this.toolBar.ImageList = this.imageList;
		this.toolBar.Location = new System.Drawing.Point(0, 0);
		this.toolBar.Name = "toolBar";
		this.toolBar.ShowToolTips = true;
		this.toolBar.Size = new System.Drawing.Size(150, 26);
		this.toolBar.TabIndex = 1;
		this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
		// 
		// refreshButton
		// 
		this.refreshButton.ImageIndex = 0;
		this.refreshButton.Tag = "Refresh";
		this.refreshButton.ToolTipText = "Refresh Data Sources";
		// 
		// editDataSourcesButton
		// 
		this.editDataSourcesButton.ImageIndex = 1;
		this.editDataSourcesButton.Tag = "EditDataSources";
		this.editDataSourcesButton.ToolTipText = "Edit Data Sources";
		// 
		// DataSourceExplorerPanel
		// 
		this.Controls.Add(this.toolBar);
		this.Controls.Add(this.panel);
		this.Name = "DataSourceBrowserControl";
		this.Load += new EventHandler(DataSourceExplorerPanel_Load);
		this.panel.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// The action is chosen by each button's Tag string, so a Tag changed in the designer must also
	/// be changed here.
	/// </summary>
	void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
		if(e.Button.Tag.ToString() == "Refresh") LoadDataSources();
		else if(e.Button.Tag.ToString() == "EditDataSources"){
			SchemaExplorer.Design.DataSourceManagerUI ui = new SchemaExplorer.Design.DataSourceManagerUI();
			ui.ShowDialog(this);
			// The modal dialog is disposed once it returns, and the tree is then reloaded so that
			// any added or removed data sources appear.
			ui.Dispose();
			LoadDataSources();
		}
	}

	/// <summary>
	/// An exception from EnsurePopulated is caught and reported, so a data source that can't be
	/// reached does not stop the expand or leave the wait cursor on.
	/// </summary>
	void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
		this.Cursor = Cursors.WaitCursor;
		ExplorerTreeNode node = e.Node as ExplorerTreeNode;
		if(node != null) {
			try {
				node.EnsurePopulated();
			} catch(Exception err) {
				ErrorDialog.Show(this, string.Format("Could not get data source information : {0} ({1})", err.Message.Trim(), err.GetType().Name.Trim()), err.ToString());
			}
		}
		this.Cursor = Cursors.Default;
	}

	void DataSourceExplorerPanel_Load(object sender, EventArgs e) {
		LoadDataSources();
		ForceRedraw();
	}

	void treeView_AfterSelect(object sender, TreeViewEventArgs e) {
		// Nodes that are not SchemaTreeNodeBase, such as the root, leave the grid as it is, and
		// nothing happens while the control has no parent form.
		SchemaTreeNodeBase node = e.Node as SchemaTreeNodeBase;
		if(node != null && this.MainForm != null)
			this.MainForm.GetPropertyGrid().SelectedObject = node.SchemaObject;
	}

	public void ForceRedraw() {
		//Refresh panel manually, since tabbing through
		//controls leaves artifacts behind
		int width = this.Width;
		// Setting two different widths raises two resize passes, which repaints the whole control.
		Width = 5;
		Width = width;
	}

	/// <summary>
	/// Any mouse button selects the node under the pointer, so a right click also raises
	/// AfterSelect and updates the property grid.
	/// </summary>
	void treeView_MouseDown(object sender, MouseEventArgs e)  {
		TreeNode node = treeView.GetNodeAt(e.X, e.Y);
		if(node != null) node.TreeView.SelectedNode = node;
	}

	public MainForm MainForm {
		get {return (MainForm)FindForm();}
	}
}
