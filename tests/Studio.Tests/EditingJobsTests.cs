/*
 * Drives the main window's editing commands and reads results from the active SyntaxEditor, the
 * dock manager and the form's private fields. The field initializer creates a new MainForm for
 * each test. Files are written to a temporary folder and opened with Open or OpenTemplate,
 * handlers are called by name through Menu, and keys are fed to the form's message filter through
 * Press and Release. Dispose closes owned dialogs, clears each document's Modified flag so closing
 * asks nothing, closes the form, and deletes the folder and the saved layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Finding, bookmarks, outlining, template markup, window switching and the status bar, each
	/// begun through the main window's own menu or key handler on files written for it.
	/// </summary>
	public class EditingJobsTests : IDisposable
	{
		/// <summary>
		/// The two directive lines, the &lt;% %&gt; block and the script block are the three
		/// outlining regions the outlining test counts. Hello gives the markup test a word to wrap.
		/// </summary>
		private const string Template = "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" %>\n"
			+ "<%@ Property Name=\"Name\" Type=\"System.String\" %>\n"
			+ "Hello <%= Name %>\n"
			+ "<%\nint count = 2;\n%>\n"
			+ "<script runat=\"template\">\npublic string Shout(string t)\n{\n\treturn t;\n}\n</script>\n";

		private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly MainForm form = MainWindow.Create();

		public EditingJobsTests()
		{
			Directory.CreateDirectory(folder);
		}

		/// <summary>
		/// Closes the window without save prompts, and leaves no saved layout for the next window.
		/// </summary>
		public void Dispose()
		{
			foreach (Form owned in form.OwnedForms)
				owned.Close();
			for (int i = 0; i < Dock().Documents.Count; i++)
				((SyntaxEditor)MainWindow.Property(Dock().Documents[i].Child, "Editor")).Document.Modified = false;
			form.Close();
			Application.DoEvents();
			Directory.Delete(folder, true);
			File.Delete(CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "CodeSmith.Studio.Layout");
		}

		[Fact]
		public void FindNextFromTheDialogThenF3AndShiftF3RepeatIt()
		{
			// With no find text yet F3 selects nothing, and the dialog refuses an empty text.
			SyntaxEditor editor = Open("find.txt", "one two one\ntwo one\n");
			Press(Keys.F3);
			Assert.Equal(0, editor.SelectedView.Selection.Length);

			Menu("ShowFindReplaceWindow");
			Form dialog = (Form)form.OwnedForms.Single();
			TextBox findText = (TextBox)MainWindow.GetField(dialog, "findTextBox");
			Button findNext = (Button)MainWindow.GetField(dialog, "findNextButton");
			findText.Text = "";
			Assert.False(findNext.Enabled);
			findText.Text = "one";
			findNext.PerformClick();
			// In one two one\ntwo one\n the matches lie at 0-3, 8-11 and 16-19, with the first
			// newline at offset 11. F3 moves forward from each match, and Shift+F3 moves back.
			Assert.Equal(new[] { 0, 3 }, Selected(editor));
			Press(Keys.F3);
			Assert.Equal(new[] { 8, 11 }, Selected(editor));
			Press(Keys.F3);
			Assert.Equal(new[] { 16, 19 }, Selected(editor));
			Press(Keys.Shift | Keys.F3);
			Assert.Equal(new[] { 8, 11 }, Selected(editor));
		}

		[Fact]
		public void ReplaceReplaceAllAndMarkAllFromTheDialog()
		{
			SyntaxEditor editor = Open("replace.txt", "cat dog cat\ncatalog cat\n");
			Press(Keys.Control | Keys.H);
			Form dialog = (Form)form.OwnedForms.Single();
			((TextBox)MainWindow.GetField(dialog, "findTextBox")).Text = "cat";
			((TextBox)MainWindow.GetField(dialog, "replaceTextBox")).Text = "cow";
			((CheckBox)MainWindow.GetField(dialog, "matchWholeWordCheckBox")).Checked = true;
			Button replace = (Button)MainWindow.GetField(dialog, "replaceButton");
			// The first click only finds and selects the first whole-word cat; the second replaces
			// it. As a result, only one cat has become cow.
			replace.PerformClick();
			replace.PerformClick();
			Assert.Equal("cow dog cat\ncatalog cat\n", editor.Text);

			string message = null;
			// The result message box is read through its private msgbox_text field and closed as
			// soon as it appears.
			MainWindow.WhenDialogShows(box => { message = (string)MainWindow.GetField(box, "msgbox_text"); box.Close(); });
			((Button)MainWindow.GetField(dialog, "replaceAllButton")).PerformClick();
			Assert.Equal("cow dog cow\ncatalog cow\n", editor.Text);
			// The two remaining whole-word cats are replaced, and the message starts with that
			// count. The whole-word option leaves catalog alone.
			Assert.StartsWith("2 ", message);

			((TextBox)MainWindow.GetField(dialog, "findTextBox")).Text = "c?w";
			((CheckBox)MainWindow.GetField(dialog, "regexCheckBox")).Checked = true;
			((ComboBox)MainWindow.GetField(dialog, "regexCombo")).SelectedIndex = 1;
			((Button)MainWindow.GetField(dialog, "markAllButton")).PerformClick();
			// Each marked match becomes one document indicator, and three are found in the
			// replaced text.
			Assert.Equal(3, editor.Document.Indicators.Count);
		}

		[Fact]
		public void IncrementalSearchSelectsAsYouTypeAndShowsItsText()
		{
			SyntaxEditor editor = Open("incremental.txt", "alpha beta alphabet\n");
			MenuItem item = (MenuItem)MainWindow.GetField(form, "IncrementalSearchItem");
			item.PerformClick();
			Assert.True(item.Checked);
			// Characters go to the editor's OnKeyPress, as typing would deliver them, while
			// incremental search is on.
			foreach (char c in "alph")
				Invoke(editor, "OnKeyPress", new KeyPressEventArgs(c));
			Assert.Equal(new[] { 0, 4 }, Selected(editor));
			Assert.EndsWith("alph", StatusText());

			// Clicking the item again during a search moves to the next match, alphabet at offset
			// 11.
			item.PerformClick();
			Assert.Equal(new[] { 11, 15 }, Selected(editor));
			Invoke(editor, "OnKeyDown", new KeyEventArgs(Keys.Escape));
			Assert.False(item.Checked);
		}

		[Fact]
		public void GoToLinePutsTheCaretOnTheLineChosenInTheDialog()
		{
			SyntaxEditor editor = Open("lines.txt", "a\nb\nc\nd\ne\n");
			MainWindow.WhenDialogShows(dialog =>
			{
				PropertyInfo line = dialog.GetType().GetProperty("LineNumber");
				Assert.Equal(1, line.GetValue(dialog, null));
				line.SetValue(dialog, 4, null);
				((Button)dialog.AcceptButton).PerformClick();
			});
			Menu("GoToLineCommand");
			Assert.Equal(3, editor.Caret.Position.Line);
		}

		[Fact]
		public void BookmarksToggleStepBackAndForthAndClear()
		{
			// With lines 1 to 3 selected, the bookmark toggled is the one on the caret's line.
			SyntaxEditor editor = Open("marks.txt", "0\n1\n2\n3\n4\n5\n");
			editor.SelectedView.Selection.SelectRange(2, 4);
			Menu("ToggleBookmarkCommand");
			Menu("ToggleBookmarkCommand");
			Assert.Equal(0, editor.Document.Indicators.Count);
			Menu("ToggleBookmarkCommand");
			editor.Caret.Offset = 8;
			Menu("ToggleBookmarkCommand");
			Assert.Equal(2, editor.Document.Indicators.Count);

			editor.Caret.Offset = 0;
			Menu("NextBookmarkCommand");
			Assert.Equal(3, editor.Caret.Position.Line);
			Menu("NextBookmarkCommand");
			Assert.Equal(4, editor.Caret.Position.Line);
			Menu("PreviousBookmarkCommand");
			Assert.Equal(3, editor.Caret.Position.Line);
			Menu("ClearBookmarksCommand");
			Assert.Equal(0, editor.Document.Indicators.Count);
		}

		[Fact]
		public void OutliningFoldsTheDirectivesCodeBlockAndScriptOfATemplate()
		{
			SyntaxEditor editor = OpenTemplate("Outline");
			OutliningNode root = editor.Document.Outlining.RootNode;
			Assert.Equal(3, root.Count);

			// With the caret in the <% %> block, toggling folds only that middle region; the
			// second toggle opens it again.
			editor.Caret.Offset = editor.Text.IndexOf("int count");
			Menu("OnToggleOutliningExpansionClick");
			Assert.Equal(new[] { true, false, true }, Expanded(root));
			Menu("OnToggleOutliningExpansionClick");
			// Toggle all first collapses every region and then reopens them all.
			Menu("OnToggleAllOutliningClick");
			Assert.Equal(new[] { false, false, false }, Expanded(root));
			Menu("OnToggleAllOutliningClick");
			Assert.Equal(new[] { true, true, true }, Expanded(root));

			// CollapseOutliningRegions also alternates, first closing all regions and then opening
			// them.
			Menu("CollapseOutliningRegions");
			Assert.Equal(new[] { false, false, false }, Expanded(root));
			Menu("CollapseOutliningRegions");
			Assert.Equal(new[] { true, true, true }, Expanded(root));

			// Turning automatic outlining off removes the regions, and turning it back on rebuilds
			// all three.
			Menu("OnToggleAutomaticOutliningClick");
			Assert.Equal(0, editor.Document.Outlining.RootNode.Count);
			Menu("OnToggleAutomaticOutliningClick");
			Assert.Equal(3, editor.Document.Outlining.RootNode.Count);
		}

		[Fact]
		public void EachInsertMarkupItemWrapsTheSelection()
		{
			SyntaxEditor editor = OpenTemplate("Markup");
			int start = editor.Text.IndexOf("Hello");
			editor.SelectedView.Selection.SelectRange(start, 5);
			MenuItem insertMenu = ((MenuItem)MainWindow.GetField(form, "editSurroundWithMenuItem"));
			Assert.Equal(11, insertMenu.MenuItems.Count);
			// Each item must keep Hello selected while adding text on both sides of it, so every
			// item wraps around the markup added by the items before it.
			foreach (MenuItem item in insertMenu.MenuItems)
			{
				string text = editor.Text;
				Selection selection = editor.SelectedView.Selection;
				// The Selection object is read again after the click, so its offsets are the new
				// ones. The text before the new start must still begin with the old prefix and be
				// longer than it, and likewise for the text after the end.
				string before = text.Substring(0, selection.FirstOffset), after = text.Substring(selection.LastOffset);
				item.PerformClick();
				Assert.Equal("Hello", editor.SelectedView.SelectedText);
				Assert.True(editor.Text.Substring(0, selection.FirstOffset).StartsWith(before) && selection.FirstOffset > before.Length);
				Assert.True(editor.Text.Substring(selection.LastOffset).EndsWith(after) && editor.Text.Length - selection.LastOffset > after.Length);
			}
		}

		[Fact]
		public void WindowListAndCtrlTabActivateDocuments()
		{
			// Six text documents, w1 to w6, are kept in opening order, so windows[i] holds w(i+1).
			DWDocumentWindow[] windows = Enumerable.Range(1, 6).Select(i => { Open("w" + i + ".txt", "text " + i); return Dock().ActiveDocument; }).ToArray();
			// A typed letter must not count as holding Ctrl, which would stop the record of use.
			Press(Keys.Q);
			// The fifth top-level menu is the Window menu; its popup handler fills the document
			// list before the list is read.
			MenuItem windowMenu = form.Menu.MenuItems[4];
			Invoke(form, "UpdateWindowMenu", windowMenu, EventArgs.Empty);
			MenuItem[] list = windowMenu.MenuItems.Cast<MenuItem>().Where(item => item.GetType().Name == "DocumentWindowMenuItem" && item.Visible).ToArray();
			Assert.Equal(6, list.Length);
			// The list follows opening order and checks the active document, w6.
			Assert.True(list[5].Checked);
			list[0].PerformClick();
			Assert.Same(windows[0], Dock().ActiveDocument);
			list[5].PerformClick();
			Assert.Same(windows[5], Dock().ActiveDocument);

			// Ctrl held down: Tab steps through the documents by their last use.
			Press(Keys.ControlKey);
			// After the two clicks the order of use is w6, w1, w5, w4, w3, w2. While Ctrl is held,
			// Tab steps along that order without recording new use, reaching w1 and then w5.
			Press(Keys.Control | Keys.Tab);
			Assert.Same(windows[0], Dock().ActiveDocument);
			Press(Keys.Control | Keys.Tab);
			Assert.Same(windows[4], Dock().ActiveDocument);
			Release(Keys.ControlKey);
			// Once Ctrl is released, w5 counts as used. Ctrl+Shift+Tab then steps backward from it
			// to the least recently used document, w2.
			Press(Keys.Control | Keys.Shift | Keys.Tab);
			Assert.Same(windows[1], Dock().ActiveDocument);
		}

		[Fact]
		public void SplitAndTileArrangeTheEditorAndDocuments()
		{
			Open("split1.txt", "one");
			SyntaxEditor editor = Open("split2.txt", "two");
			Menu("ToggleEditorSplit");
			// The split adds a second view, and toggling again returns to one view.
			Assert.True(editor.HasHorizontalSplit);
			Assert.Equal(2, editor.Views.Count);
			Menu("ToggleEditorSplit");
			Assert.Equal(1, editor.Views.Count);

			DWDocumentWindow moved = Dock().ActiveDocument;
			Menu("TileVertically");
			// Tiling two documents vertically gives two document containers and leaves the active
			// document unchanged.
			Assert.Equal(2, Dock().Workspace.DocumentContainers.Count);
			Assert.Same(moved, Dock().ActiveDocument);
		}

		[Fact]
		public void StatusBarShowsTheCaretPositionAndTheStatusText()
		{
			SyntaxEditor editor = Open("status.txt", "ab\n\tcd\n");
			string ready = StatusText();
			editor.Caret.Offset = 5;
			object counts = MainWindow.GetField(form, "caretPositionPanel");
			Assert.Equal(new[] { 2, 6, 3 }, new[] { "FirstCount", "SecondCount", "ThirdCount" }.Select(name => (int)MainWindow.Property(counts, name)));

			Menu("ShowFindReplaceWindow");
			// The status text changes while the find dialog is open and returns to the ready text
			// when the dialog closes.
			Assert.NotEqual(ready, StatusText());
			form.OwnedForms.Single().Close();
			Assert.Equal(ready, StatusText());
		}

		[Fact]
		public void IntelliPromptGivesTypeDataAtTheDocumentStartAfterAnUnknownChainAndAnIndexedCall()
		{
			// C#: a name first in the document, a chain with an unknown root, and the indexed
			// result of a method with no indexer come before names that resolve.
			Token[] names = SemanticPass("CSharpSemanticParser", "Uri;nope.Host;Uri;Uri.IsWellFormedUriString(a,b)[0].x;Uri", "Uri",
				"[A-Za-z]+", CSharpTokens.Identifier, "[.]", CSharpTokens.Operator, "[;,]", CSharpTokens.Punctuation, "[0-9]+", CSharpTokens.IntegerNumber,
				"[(]", CSharpTokens.OpenParenthesis, "[)]", CSharpTokens.CloseParenthesis, "\\[", CSharpTokens.OpenSquareBrace, "\\]", CSharpTokens.CloseSquareBrace);
			// All four tokens with the text Uri get semantic data, so parsing went on past the
			// unknown chain and the indexed call. IsWellFormedUriString is a single identifier and
			// does not count.
			Assert.Equal(4, names.Count(name => name.SemanticParseData != null));
			// VB: the same, with a chain of two names and statements ended by line ends.
			names = SemanticPass("CodeSmithSemanticParser", "Uri\nnope x\nUri", "Uri",
				"[A-Za-z]+", VBTokens.Identifier, "[ ]+", VBTokens.Whitespace, "\\n", VBTokens.LineTerminator);
			// Both Uri lines get data, one on each side of the unresolved nope x line.
			Assert.Equal(2, names.Count(name => name.SemanticParseData != null));
			// A template whose first directive has a value with no attribute name before it.
			BindingFlags manager = BindingFlags.Static | BindingFlags.NonPublic;
			Document template = new Document();
			// A combined C# and Text language is built through SyntaxLanguageManager's non-public
			// static GetCombinedLanguage.
			template.Language = (SyntaxLanguage)typeof(SyntaxLanguageManager).GetMethod("GetCombinedLanguage", manager).Invoke(null, new object[] { SyntaxLanguageManager.GetLanguagePathByKey("C#"), SyntaxLanguageManager.GetLanguagePathByKey("Text") });
			template.Text = "<%@ CodeTemplate =\"C#\" %>\n";
			object parser = typeof(SyntaxLanguageManager).GetMethod("CreateSemanticParser", manager).Invoke(null, new object[] { "C#", "Text", true });
			// The pass over the malformed directive runs on a pool thread and must end within ten
			// seconds.
			Assert.True(System.Threading.Tasks.Task.Run(() => Invoke(parser, "AssignSemanticParseData", template, 0, template.Length, true)).Wait(10000));
		}

		private SyntaxEditor Open(string name, string text)
		{
			string file = Path.Combine(folder, name);
			File.WriteAllText(file, text);
			MainWindow.Invoke(form, "OpenFileByPath", file);
			// DoEvents lets the work that opening queues run before the new editor is returned.
			Application.DoEvents();
			return (SyntaxEditor)MainWindow.Property(Dock().ActiveDocument.Child, "Editor");
		}

		/// <summary>
		/// Opens the template and waits for the compile that opening starts on a pool thread.
		/// </summary>
		private SyntaxEditor OpenTemplate(string name)
		{
			SyntaxEditor editor = Open(name + ".cst", Template);
			object grid = MainWindow.GetField(form, "propertyGrid");
			// Allows up to 60 seconds for the compile, pumping messages every 20 ms. The assertion
			// fails if no CodeTemplate reached the grid in that time.
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!(MainWindow.Property(grid, "SelectedObject") is CodeSmith.Engine.CodeTemplate) && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.IsAssignableFrom<CodeSmith.Engine.CodeTemplate>(MainWindow.Property(grid, "SelectedObject"));
			return editor;
		}

		private DWManager Dock()
		{
			return (DWManager)MainWindow.GetField(form, "dockManager");
		}

		private void Menu(string handler)
		{
			// Handlers get a null sender, and DoEvents afterwards lets the UI catch up before the
			// test checks results.
			MainWindow.Invoke(form, handler, null, EventArgs.Empty);
			Application.DoEvents();
		}

		private void Press(Keys keys, int message = 0x100)
		{
			// 0x100 is WM_KEYDOWN and the default; Release passes 0x101, WM_KEYUP. The message
			// carries the form's handle and goes through PreFilterMessage, as the application's
			// message filter would see it.
			Message key = Message.Create(form.Handle, message, (IntPtr)(int)keys, IntPtr.Zero);
			form.PreFilterMessage(ref key);
			Application.DoEvents();
		}

		private void Release(Keys keys)
		{
			Press(keys, 0x101);
		}

		private string StatusText()
		{
			return ((StatusBarPanel)MainWindow.GetField(form, "statusTextPanel")).Text;
		}

		private static int[] Selected(SyntaxEditor editor)
		{
			// Returns the first and last selection offsets, to compare with the expected start and
			// end pairs.
			return new[] { editor.SelectedView.Selection.FirstOffset, editor.SelectedView.Selection.LastOffset };
		}

		/// <summary>
		/// Runs a semantic parser's pass over text lexed by the given pattern and token ID pairs,
		/// and returns the tokens with the given text; a pass that does not end fails.
		/// </summary>
		private static Token[] SemanticPass(string parserName, string text, string name, params object[] groups)
		{
			// Each pattern and token ID pair becomes one regex pattern group in the first lexical
			// state of the PlainText language.
			SyntaxLanguage language = SyntaxLanguage.PlainText;
			for (int i = 0; i < groups.Length; i += 2)
				language.LexicalStates[0].LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "Token" + groups[i + 1], null, (string)groups[i]) { TokenID = (int)groups[i + 1] });
			Document document = new Document();
			document.Language = language;
			document.Text = text;
			// The parser type is found by name in the application assembly and created even
			// through a non-public constructor.
			object parser = Activator.CreateInstance(typeof(MainForm).Assembly.GetType(parserName), true);
			// The pass runs on a pool thread, so a pass that never ends fails the test after ten
			// seconds instead of hanging it.
			System.Threading.Tasks.Task pass = System.Threading.Tasks.Task.Run(() => Invoke(parser, "AssignSemanticParseData", document, 0, text.Length, false));
			Assert.True(pass.Wait(10000));
			return document.Tokens.Cast<Token>().Where(token => document.GetTokenText(token) == name).ToArray();
		}

		private static bool[] Expanded(OutliningNode root)
		{
			// Returns the expansion states of the root's direct children in document order.
			return root.Cast<OutliningNode>().Select(node => node.Expanded).ToArray();
		}

		private static void Invoke(object target, string name, params object[] arguments)
		{
			// The overload is chosen by the runtime types of the arguments, whether public or not,
			// so every argument must be non-null and match exactly; for example, a boxed int
			// matches an int parameter.
			MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, arguments.Select(a => a.GetType()).ToArray(), null);
			method.Invoke(target, arguments);
		}

		/// <summary>
		/// Acts once on the next modal window, from a timer that runs inside its message loop.
		/// </summary>
	}
}
