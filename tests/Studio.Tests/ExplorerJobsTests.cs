/*
 * Drives the Studio main window in-process as a user would, calling its non-public handlers by
 * name through the MainWindow helpers and reading its private fields to check the template
 * explorer, the data-source explorer, the docking tool windows and the saved settings. Each test
 * creates a window, acts through handlers, and pumps the message loop with Application.DoEvents
 * where the window's work finishes later. It then closes the window in a finally block and undoes
 * what it wrote to disk or to shared configuration. Modal dialogs are answered by a WhenShown
 * callback registered before the call that opens them, because that call does not return until the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using CodeSmith.Engine;
using CodeSmith.Gui;
using CodeSmith.Studio;
using SchemaExplorer;
using SchemaExplorer.Design;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The template and data-source explorers, the tool windows and the settings, each used as a
	/// user would through the main window's handlers.
	/// </summary>
	public class ExplorerJobsTests
	{
		/// <summary>
		/// Binding flags for the private instance members of the template explorer control reached
		/// by reflection.
		/// </summary>
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;
		/// <summary>
		/// The directive is left open without its closing %&gt;, so each test file can append
		/// attributes such as CodeBehind before closing it.
		/// </summary>
		private const string Header = "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\"";

		/// <summary>
		/// Connection to the test database used by the data-source test; an environment variable
		/// overrides the local default, and the test expects that database's tables, views and
		/// functions to be listed.
		/// </summary>
		private static readonly string ConnectionString = Environment.GetEnvironmentVariable("SCHEMAEXPLORER_TEST_CONNECTION")
			?? "Host=localhost;Database=schemaexplorer_test;Username=schemaexplorer_test;Password=explorer";

		/// <summary>
		/// Runs the action on the first shown form of type T once a modal loop has started.
		/// </summary>
		private static void WhenShown<T>(Action<T> action) where T : Form
		{
			// The callback must be registered before the call that shows the dialog, since that
			// call blocks until the dialog is closed.
			MainWindow.WhenShown(f => f is T, f => action((T)f));
		}

		/// <summary>
		/// Joins the text of the control and all its descendants depth-first, one per line, so an
		/// assertion can find a message wherever the dialog puts it; a control without children
		/// gives only its own text.
		/// </summary>
		private static string TextOf(Control control)
		{
			string text = control.Text;
			foreach (Control child in control.Controls)
				text += "\n" + TextOf(child);
			return text;
		}

		/// <summary>
		/// Only the direct children's captions, in tree order; grandchildren are not included.
		/// </summary>
		private static List<string> Texts(TreeNode node)
		{
			List<string> texts = new List<string>();
			foreach (TreeNode child in node.Nodes)
				texts.Add(child.Text);
			return texts;
		}

		private static TreeNode Expanded(TreeNode node)
		{
			// Expanding is where the explorer fills in child nodes, as the failing-connection case
			// shows, so pending events are run before the caller reads Nodes.
			node.Expand();
			Application.DoEvents();
			return node;
		}

		/// <summary>
		/// The settings are read once per process; forgetting them makes the next window read the
		/// file as a new start of the program does.
		/// </summary>
		private static void ForgetSettings()
		{
			// Clears the static cache by reflection so that the next read goes back to the file;
			// without this the second window would reuse the in-memory settings and the round trip
			// would go untested.
			typeof(CodeSmith.Studio.Configuration).GetField("_configuration", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		private static string UserFile(string name)
		{
			// The name is appended directly, with no separator added.
			return CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + name;
		}

		[Fact]
		public void TemplateExplorerListsFolderOpensTemplateAndCodeBehindAndShowsSelection()
		{
			// A fresh random folder under temp keeps the listing to exactly the three files
			// written here.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Plain.cst"), Header + " %>\nplain");
			// Split.cst names Split.cs as its code-behind, which is what the edit-code-behind
			// button opens later.
			File.WriteAllText(Path.Combine(folder, "Split.cst"), Header + " CodeBehind=\"Split.cs\" %>\nsplit");
			File.WriteAllText(Path.Combine(folder, "Split.cs"), "class Split { }");
			// The explorer lists the configured template folders; because this configuration is
			// shared by the process, finally resets it to empty.
			CodeSmith.Gui.Configuration.GetConfiguration().TemplateFolders = new List<string> { folder };
			MainForm form = MainWindow.Create();
			try
			{
				MainWindow.Invoke(form, "ShowTemplateExplorerWindow", null, EventArgs.Empty);
				CodeTemplateExplorerControl explorer = (CodeTemplateExplorerControl)((DWToolWindow)MainWindow.GetField(form, "TemplateExplorerWindow")).Child;
				TreeNode root = explorer.CodeTemplateExplorerTreeView.Nodes[0];
				// The expected order puts the .cs file between the two templates, so index 0 is
				// Plain.cst and index 2 is Split.cst.
				Assert.Equal(new[] { "Plain.cst", "Split.cs", "Split.cst" }, Texts(root));

				// A double-click opens the template in a template editor.
				typeof(CodeTemplateExplorerControl).GetMethod("TreeView_NodeMouseDoubleClick", Members).Invoke(explorer,
					new object[] { explorer, new TreeNodeMouseClickEventArgs(root.Nodes[0], MouseButtons.Left, 2, 0, 0) });
				// The double-clicked node was index 0, so a template editor for Plain.cst is
				// expected to be active.
				Assert.Equal("TemplateEditor", MainWindow.Invoke(form, "GetActiveDocument").GetType().Name);
				Assert.Equal("Plain.cst", ((DWManager)MainWindow.Invoke(form, "GetDocumentManager")).ActiveDocument.Text);

				// The background compile of the opened template ends with its properties in the
				// Properties window; then the selected template is what that window shows, and its
				// code-behind opens in a document editor.
				EnhancedPropertyGridControl grid = (EnhancedPropertyGridControl)((DWToolWindow)MainWindow.GetField(form, "PropertyGridWindow")).Child;
				// Waits up to 60 seconds for the compile, pumping messages so the window can
				// handle its completion; past the limit the loop just ends and the assertion that
				// follows reports the failure.
				Stopwatch watch = Stopwatch.StartNew();
				while (!(grid.SelectedObject is CodeTemplate) && watch.ElapsedMilliseconds < 60000)
					Application.DoEvents();
				// Selecting a node is enough to change what the grid shows, and the grid must hold
				// that node's info object itself.
				explorer.CodeTemplateExplorerTreeView.SelectedNode = root.Nodes[2];
				Assert.Same(((CodeTemplateInfoTreeNode)root.Nodes[2]).CodeTemplateInfo, grid.SelectedObject);
				((ToolStripButton)typeof(CodeTemplateExplorerControl).GetField("editCodeBehindButton", Members).GetValue(explorer)).PerformClick();
				// The private toolbar button opens the code-behind named in the selected
				// template's directive rather than the template itself.
				Assert.Equal("DocumentEditor", MainWindow.Invoke(form, "GetActiveDocument").GetType().Name);
				Assert.Equal("Split.cs", ((DWManager)MainWindow.Invoke(form, "GetDocumentManager")).ActiveDocument.Text);
			}
			finally
			{
				// The window, which has these files open, is closed before the folder is deleted
				// recursively.
				MainWindow.Close(form);
				CodeSmith.Gui.Configuration.GetConfiguration().TemplateFolders = new List<string>();
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void DataSourceExplorerListsTestDatabaseAndShowsFailingConnection()
		{
			MainForm form = MainWindow.Create();
			try
			{
				// Showing the tool window brings up the explorer panel, whose private tree,
				// toolbar and buttons are then read.
				MainWindow.Invoke(form, "ShowDataSourceExplorerWindow", null, EventArgs.Empty);
				Control panel = ((DWToolWindow)MainWindow.GetField(form, "DataSourceExplorerWindow")).Child;
				TreeView tree = (TreeView)MainWindow.GetField(panel, "treeView");
				ToolBar toolBar = (ToolBar)MainWindow.GetField(panel, "toolBar");
				// One click-args object serves both later visits to the data-source manager.
				ToolBarButtonClickEventArgs editDataSources = new ToolBarButtonClickEventArgs((ToolBarButton)MainWindow.GetField(panel, "editDataSourcesButton"));

				// Edit Data Sources: a new data source for the test database.
				WhenShown<DataSourceManagerUI>(delegate(DataSourceManagerUI dialog)
				{
					// Add is clicked first so the text boxes filled below belong to a new data
					// source; the multiline box gets the connection string and any single-line box
					// the name.
					foreach (Control control in dialog.Controls)
						if (control.Text == "Add")
							((Button)control).PerformClick();
					foreach (Control control in dialog.Controls)
					{
						TextBox box = control as TextBox;
						if (box != null)
							box.Text = box.Multiline ? ConnectionString : "Test database";
					}
					// Accepting closes the modal dialog and lets the toolbar call below return.
					dialog.AcceptButton.PerformClick();
				});
				MainWindow.Invoke(panel, "toolBar_ButtonClick", toolBar, editDataSources);
				// The first child of the first root is the source just added; finally clears the
				// data sources so each run starts with none.
				TreeNode source = tree.Nodes[0].Nodes[0];
				Assert.Equal("Test database", source.Text);

				// Under the data source the children are tables, views, then functions; the first
				// of each is expanded to compare its columns or parameters.
				TreeNode table = Expanded(source.Nodes[0]).Nodes[0];
				Assert.Equal(new[] { "id", "name", "city" }, Texts(Expanded(table)));
				TreeNode view = Expanded(source.Nodes[1]).Nodes[0];
				Assert.Equal(new[] { "name", "city" }, Texts(Expanded(view)));
				TreeNode function = Expanded(source.Nodes[2]).Nodes[0];
				// A function lists its parameters first and then its result columns.
				Assert.Equal(new[] { "p_city", "p_limit", "customer_id", "customer_name" }, Texts(Expanded(function)));

				// The selected node's schema object is what the Properties window shows.
				tree.SelectedNode = table;
				EnhancedPropertyGridControl grid = (EnhancedPropertyGridControl)((DWToolWindow)MainWindow.GetField(form, "PropertyGridWindow")).Child;
				// The grid holds the schema object itself, so it can be cast and its name read.
				Assert.Equal("customer", ((TableSchema)grid.SelectedObject).Name);

				// Refresh builds the tree again from the data sources.
				MainWindow.Invoke(panel, "toolBar_ButtonClick", toolBar, new ToolBarButtonClickEventArgs((ToolBarButton)MainWindow.GetField(panel, "refreshButton")));
				// A different node object with the same caption shows the tree was rebuilt rather
				// than kept.
				Assert.NotSame(source, tree.Nodes[0].Nodes[0]);
				Assert.Equal("Test database", tree.Nodes[0].Nodes[0].Text);

				// A wrong password: expanding the tables gives the error dialog.
				WhenShown<DataSourceManagerUI>(delegate(DataSourceManagerUI dialog)
				{
					// Without an Add click the existing source is edited; only its connection
					// string changes, gaining a second Password entry that the test expects to
					// make the login fail.
					foreach (Control control in dialog.Controls)
					{
						TextBox box = control as TextBox;
						if (box != null && box.Multiline)
							box.Text = ConnectionString + ";Password=wrong";
					}
					dialog.AcceptButton.PerformClick();
				});
				MainWindow.Invoke(panel, "toolBar_ButtonClick", toolBar, editDataSources);
				string error = null;
				// Registered before expanding, since the error dialog opens modally during the
				// expand; its text is captured before it is closed.
				WhenShown<ErrorDialog>(delegate(ErrorDialog dialog)
				{
					error = TextOf(dialog);
					dialog.Close();
				});
				// Expanding the tables node is what connects, so the failure shows here and not
				// when the dialog was accepted.
				Expanded(tree.Nodes[0].Nodes[0].Nodes[0]);
				Assert.Contains("Could not get data source information", error);
				Assert.Contains("password", error);
			}
			finally
			{
				MainWindow.Close(form);
				// The data sources are saved apart from the window, so clearing and saving keeps
				// later runs from seeing the test source.
				DataSourceManager.DataSources.Clear();
				DataSourceManager.Save();
			}
		}

		[Fact]
		public void ToolWindowsShowHideAutoHideResetAndLayoutComesBack()
		{
			// The two arrays are parallel: each window field next to the handler that shows it.
			string[] windows = { "TemplateExplorerWindow", "PropertyGridWindow", "OutputToolWindow", "DataSourceExplorerWindow" };
			string[] shows = { "ShowTemplateExplorerWindow", "ShowPropertyGridWindow", "ShowOutputWindow", "ShowDataSourceExplorerWindow" };
			MainForm form = MainWindow.Create();
			try
			{
				for (int i = 0; i < windows.Length; i++)
				{
					DWToolWindow window = (DWToolWindow)MainWindow.GetField(form, windows[i]);
					MainWindow.Invoke(form, shows[i], null, EventArgs.Empty);
					Assert.True(window.Visible);
					// Hiding acts on the focused tool window, which the show call just before made
					// the window under test.
					MainWindow.Invoke(form, "HideFocusedToolWindow", null, EventArgs.Empty);
					Assert.Equal(DWToolWindowState.Hidden, window.State);
					MainWindow.Invoke(form, shows[i], null, EventArgs.Empty);
					// After this toggle the first three windows are expected in auto-hide, while
					// the data-source explorer at index 3 is expected to stay docked.
					MainWindow.Invoke(form, "ToggleAutoHide", null, EventArgs.Empty);
					Assert.Equal(i < 3 ? DWToolWindowState.AutoHide : DWToolWindowState.Docked, window.State);
				}
				// Reset must return every window to docked, whatever state the loop left it in.
				MainWindow.Invoke(form, "ResetToolWindowStates", null, EventArgs.Empty);
				foreach (string name in windows)
					Assert.Equal(DWToolWindowState.Docked, ((DWToolWindow)MainWindow.GetField(form, name)).State);
				// Only the output window is put in auto-hide before closing, giving the layout
				// saved on exit a state the next window must restore.
				MainWindow.Invoke(form, "ShowOutputWindow", null, EventArgs.Empty);
				MainWindow.Invoke(form, "ToggleAutoHide", null, EventArgs.Empty);
				MainWindow.Close(form);

				// The next window comes back with the layout saved on exit and its own panels.
				form = MainWindow.Create();
				// Parallel to windows: the type name of the panel each restored window should
				// hold.
				string[] panels = { "CodeTemplateExplorerPanel", "EnhancedPropertyGridControl", "ResultsPanel", "DataSourceExplorerPanel" };
				for (int i = 0; i < windows.Length; i++)
				{
					DWToolWindow window = (DWToolWindow)MainWindow.GetField(form, windows[i]);
					// Only index 2, the output window, was left in auto-hide before the close.
					Assert.Equal(i == 2 ? DWToolWindowState.AutoHide : DWToolWindowState.Docked, window.State);
					Assert.Equal(panels[i], window.Child.GetType().Name);
				}
				MainWindow.Close(form);

				// From a layout that lacks them, the explorer, Properties and Output windows are
				// made when first shown, each holding the panel the main window works with.
				System.Xml.XmlDocument layout = new System.Xml.XmlDocument();
				layout.Load(UserFile("CodeSmith.Studio.Layout"));
				// Removes every ToolWindow element whose ImageIndex is not 27, so the next window
				// finds the explorer, Properties and Output windows missing from the layout.
				foreach (System.Xml.XmlNode node in layout.SelectNodes("//ToolWindow[@ImageIndex!='27']"))
					node.ParentNode.RemoveChild(node);
				layout.Save(UserFile("CodeSmith.Studio.Layout"));
				form = MainWindow.Create();
				// The main window's private panel fields; the loop covers only the first three
				// entries of windows and shows.
				string[] fields = { "templateExplorerPanel", "propertyGrid", "outputPanel" };
				for (int i = 0; i < fields.Length; i++)
				{
					MainWindow.Invoke(form, shows[i], null, EventArgs.Empty);
					// The window made on first show must host the same panel instance the main
					// window keeps in its field, not a new one.
					Assert.Same(MainWindow.GetField(form, fields[i]), ((DWToolWindow)MainWindow.GetField(form, windows[i])).Child);
				}
			}
			finally
			{
				MainWindow.Close(form);
				// The layout file is deleted so later windows start without a saved layout.
				File.Delete(UserFile("CodeSmith.Studio.Layout"));
			}
		}

		[Fact]
		public void SettingsRecentFilesAndPlaceComeBackAndDamagedFileGivesDefaults()
		{
			// An empty temp file, opened later so it lands in the recent-files list.
			string file = Path.GetTempFileName();
			MainForm form = MainWindow.Create();
			string settingsFile = UserFile("CodeSmith.Studio.config");
			// The settings are read before anything changes so finally can write them back.
			string settings = File.ReadAllText(settingsFile);
			try
			{
				// The window is only moved: its size is kept too.
				Rectangle bounds = new Rectangle(new Point(30, 40), form.Size);
				form.Location = bounds.Location;
				// The damaged-file case below expects word wrap off by default, so this one toggle
				// turns it on.
				MainWindow.Invoke(form, "ToggleWordWrap", null, EventArgs.Empty);
				MainWindow.Invoke(form, "OpenFileByPath", file);
				MainWindow.Close(form);

				// Without this the new window would reuse the settings cached in this process
				// instead of reading the file written on close.
				ForgetSettings();
				form = MainWindow.Create();
				Assert.Equal(bounds, form.Bounds);
				Assert.True(((MenuItem)MainWindow.GetField(form, "WordWrapItem")).Checked);
				MenuItem recent = (MenuItem)MainWindow.GetField(form, "RecentFilesMenu");
				// The recent-files menu is filled by its handler, so it is called before the first
				// item is read.
				MainWindow.Invoke(form, "UpdateRecentFilesMenu", recent, EventArgs.Empty);
				// FilePath is read by reflection on the item's runtime type; the file just opened
				// is expected first.
				Assert.Equal(file, recent.MenuItems[0].GetType().GetProperty("FilePath").GetValue(recent.MenuItems[0], null));
				MainWindow.Close(form);

				// A damaged file: the error dialog, then the default settings.
				File.WriteAllText(settingsFile, "<gardeVan><wordWrap>");
				// Clearing the cache again makes the next window parse the damaged file.
				ForgetSettings();
				string error = null;
				WhenShown<ErrorDialog>(delegate(ErrorDialog dialog)
				{
					error = TextOf(dialog);
					dialog.Close();
				});
				form = MainWindow.Create();
				// The error text must name the settings file's path.
				Assert.Contains(settingsFile, error);
				Assert.False(((MenuItem)MainWindow.GetField(form, "WordWrapItem")).Checked);
			}
			finally
			{
				MainWindow.Close(form);
				// The original settings are restored and the cache cleared, so later tests read
				// the settings as they were.
				File.WriteAllText(settingsFile, settings);
				ForgetSettings();
				File.Delete(file);
			}
		}
	}
}
