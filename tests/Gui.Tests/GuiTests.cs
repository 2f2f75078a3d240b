/*
 * Exercises the CodeSmith.Gui parts that work without the main window: the template explorer tree
 * over a configured folder, copying a template's property values as XML and pasting them into
 * another instance, saving and reloading the user configuration, and the file association kept in
 * the registry. Every test reaches the configuration through Configuration.GetConfiguration, so
 * the static constructor redirects its folder before any of them run. The association test swaps
 * FileAssociationManager.ClassesKey for a key of its own and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CodeSmith.Engine;
using CodeSmith.Gui;
using Microsoft.Win32;
using Xunit;

public class GuiTests
{
	/// <summary>
	/// Every template written here starts with this directive line; the property test appends its
	/// Property directives after it.
	/// </summary>
	private const string Header = "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" %>\n";

	/// <summary>
	/// The user configuration folder (application data, XDG_CONFIG_HOME under Mono) is moved to a
	/// temporary folder before any test reads it.
	/// </summary>
	static GuiTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
	}

	private static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "gui-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// Collects node texts in tree order, so the assertions also check the order the explorer
	/// gives.
	/// </summary>
	private static List<string> Texts(TreeNodeCollection nodes)
	{
		List<string> texts = new List<string>();
		foreach (TreeNode node in nodes)
			texts.Add(node.Text);
		return texts;
	}

	[Fact]
	public void ExplorerListsTemplatesOtherFilesOnlyWithShowAllFilesAndSeesNewTemplates()
	{
		string folder = NewFolder();
		File.WriteAllText(Path.Combine(folder, "A.cst"), Header + "a");
		File.WriteAllText(Path.Combine(folder, "B.cst"), Header + "b");
		File.WriteAllText(Path.Combine(folder, "notes.txt"), "notes");
		// Set before the explorer is created. tree.Nodes[0] below is the node for this single
		// folder, and its children are the files.
		CodeSmith.Gui.Configuration.GetConfiguration().TemplateFolders = new List<string> { folder };

		using (CodeTemplateExplorerControl explorer = new CodeTemplateExplorerControl())
		{
			// Reading Handle creates the control's window before the tree is inspected.
			IntPtr handle = explorer.Handle;
			TreeView tree = explorer.CodeTemplateExplorerTreeView;
			Assert.Equal(new[] { "A.cst", "B.cst" }, Texts(tree.Nodes[0].Nodes));
			Assert.IsType<CodeTemplateInfoTreeNode>(tree.Nodes[0].Nodes[0]);

			// With ShowAllFiles on, the non-template file is listed after the templates and gets a
			// plain FileInfoTreeNode.
			explorer.ShowAllFiles = true;
			Assert.Equal(new[] { "A.cst", "B.cst", "notes.txt" }, Texts(tree.Nodes[0].Nodes));
			Assert.IsType<FileInfoTreeNode>(tree.Nodes[0].Nodes[2]);

			explorer.WatchForChanges = true;
			File.WriteAllText(Path.Combine(folder, "C.cst"), Header + "c");
			// The new file can appear only through the watcher. The loop therefore pumps the UI
			// message queue every 20 ms until a fourth child exists or ten seconds pass, and the
			// assertion then reports whatever arrived.
			Stopwatch watch = Stopwatch.StartNew();
			while (tree.Nodes[0].Nodes.Count < 4 && watch.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.Equal(new[] { "A.cst", "B.cst", "C.cst", "notes.txt" }, Texts(tree.Nodes[0].Nodes));
		}
		Directory.Delete(folder, true);
	}

	[Fact]
	public void PropertySetCopiedAsXmlPastesSameValuesIntoFreshInstance()
	{
		string folder = NewFolder();
		string path = Path.Combine(folder, "Props.cst");
		File.WriteAllText(path, Header
			+ "<%@ Property Name=\"ClassName\" Type=\"System.String\" %>\n"
			+ "<%@ Property Name=\"Count\" Type=\"System.Int32\" %>\n"
			+ "<%@ Property Name=\"Day\" Type=\"System.DayOfWeek\" %>\n<%= ClassName %>\n");
		CodeTemplateCompiler compiler = new CodeTemplateCompiler(new CodeTemplateInfo(path));
		compiler.CompilerOutputWriter = new StringWriter();
		compiler.Compile(null, true);
		Assert.False(compiler.Errors.HasErrors);

		CodeTemplate source = compiler.CreateInstance();
		Type type = source.GetType();
		// Angle brackets, an ampersand and quotes check that the XML copy escapes and restores
		// text. Count and Day check that an int and an enum come back with their types.
		type.GetProperty("ClassName").SetValue(source, "Customer <&> \"list\"", null);
		type.GetProperty("Count").SetValue(source, 42, null);
		type.GetProperty("Day").SetValue(source, DayOfWeek.Friday, null);
		CodeTemplate target = compiler.CreateInstance();

		using (EnhancedPropertyGridControl grid = new EnhancedPropertyGridControl(true))
		{
			int changes = 0;
			grid.SelectedObjectChanged += delegate { changes++; };
			grid.SelectedObject = source;
			grid.CopyPropertySetXMLMenuItem_Click(grid, EventArgs.Empty);
			grid.SelectedObject = target;
			grid.PastePropertySetXMLMenuItem_Click(grid, EventArgs.Empty);
			// Both selections and the paste together must raise SelectedObjectChanged exactly
			// once.
			Assert.Equal(1, changes);
		}
		Assert.Equal("Customer <&> \"list\"", type.GetProperty("ClassName").GetValue(target, null));
		Assert.Equal(42, type.GetProperty("Count").GetValue(target, null));
		Assert.Equal(DayOfWeek.Friday, type.GetProperty("Day").GetValue(target, null));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void ConfigurationSavedIsReadBack()
	{
		CodeSmith.Gui.Configuration configuration = CodeSmith.Gui.Configuration.GetConfiguration();
		configuration.CheckFileAssociations = false;
		configuration.TemplateFolders = new List<string> { "first", "second" };
		// Save writes into the folder the static constructor set, and Load then builds a new
		// object from that file.
		configuration.Save();

		CodeSmith.Gui.Configuration read = CodeSmith.Gui.Configuration.Load();
		Assert.False(read.CheckFileAssociations);
		Assert.Equal(new[] { "first", "second" }, read.TemplateFolders);
	}

	[Fact]
	public void AddedFileAssociationIsReported()
	{
		// A key of its own under the current user, removed afterwards, instead of the real classes.
		string root = @"Software\GuiTests-" + Guid.NewGuid().ToString("N");
		// Kept so the finally block can restore the real key for any later code.
		string classes = FileAssociationManager.ClassesKey;
		FileAssociationManager.ClassesKey = root + @"\Classes";
		try
		{
			Assert.False(FileAssociationManager.IsAssociated);
			FileAssociationManager.AddFileAssociation();
			Assert.True(FileAssociationManager.IsAssociated);
		}
		finally
		{
			FileAssociationManager.ClassesKey = classes;
			// Passing false means a missing key raises no error, so cleanup works even if
			// AddFileAssociation wrote nothing.
			Registry.CurrentUser.DeleteSubKeyTree(root, false);
		}
	}
}
