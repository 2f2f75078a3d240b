/*
 * Runs the main window's document commands end to end. Each test gets its own MainForm and
 * temporary folder, calls the form's handlers by name through MainWindow.Invoke, and reads results
 * from the dock manager's documents, the active SyntaxEditor and the files on disk. A handler that
 * shows a modal dialog blocks until the dialog closes, so a test calls Answer first, whose timer
 * ticks inside that dialog's loop and replies, and only then calls the handler. Templates compile
 * on a pool thread after opening, so tests call WaitForCompile before going on, and Dispose waits
 * for the pool to go idle before closing the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The main window's document jobs (new, open, save, print, close, undo, clipboard, advanced
	/// editing, reload), each begun through MainForm's own menu handler or key filter, on files
	/// made in a temporary folder. Modal dialogs are answered by a timer.
	/// </summary>
	public class DocumentJobsTests : IDisposable
	{
		/// <summary>
		/// A random name per test instance; every file a test writes goes here.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly MainForm form;
		private readonly DWManager dock;
		/// <summary>
		/// Every Answer timer is kept here and disposed in Dispose, so no timer outlives its test
		/// and answers a dialog of the next one.
		/// </summary>
		private readonly List<IDisposable> answerers = new List<IDisposable>();

		/// <summary>
		/// xUnit creates a new instance for each test, so every test starts with a newly created
		/// main window.
		/// </summary>
		public DocumentJobsTests()
		{
			Directory.CreateDirectory(folder);
			form = MainWindow.Create();
			dock = (DWManager)MainWindow.GetField(form, "dockManager");
		}

		public void Dispose()
		{
			// A template still compiling on a pool thread calls back into the window: it ends first.
			MainWindow.WaitFor(delegate
			{
				// No pool worker is busy when the available count equals the maximum, for example
				// 8 available of 8.
				int idle, all, ports;
				ThreadPool.GetAvailableThreads(out idle, out ports);
				ThreadPool.GetMaxThreads(out all, out ports);
				return idle == all;
			});
			foreach (IDisposable answerer in answerers)
				answerer.Dispose();
			// The exit test has already disposed the form, so closing is skipped in that case.
			if (!form.IsDisposed)
			{
				// Changes a test leaves are dropped, so closing asks nothing.
				for (int i = 0; i < dock.Documents.Count; i++)
					((SyntaxEditor)MainWindow.Property(dock.Documents[i].Child, "Editor")).Document.Modified = false;
				form.Close();
				// DoEvents lets the messages that closing queues be handled before the next test
				// creates its window.
				Application.DoEvents();
			}
		}

		[Fact]
		public void NewTemplateOpensAnUntitledTemplateAndSampleEntriesFindNoFile()
		{
			Handler("NewBlankTemplate");
			Control first = Active();
			Assert.Equal("TemplateEditor", first.GetType().Name);
			// An untitled template has an empty FilePath.
			Assert.Equal(string.Empty, MainWindow.Property(first, "FilePath"));
			// Each new template starts a compile. Waiting here keeps one from still running when
			// the next document opens.
			WaitForCompile();

			// Ctrl+N goes through the key filter and opens a second untitled template, which must
			// get a distinct dock key.
			Key(Keys.Control | Keys.N);
			Assert.Equal(2, dock.Documents.Count);
			Assert.NotEqual(dock.Documents[0].Key, dock.Documents[1].Key);
			WaitForCompile();

			// The sample file is named only in encoded form and is not installed: the editor
			// opens, then reading the file fails.
			Exception error = Assert.Throws<TargetInvocationException>(() => Handler("LoadSampleTemplate"));
			// The failure arrives wrapped in a TargetInvocationException from the reflected call,
			// with the IOException inside. The editor opened before the read stays open, making
			// three documents.
			Assert.IsAssignableFrom<IOException>(error.InnerException);
			Assert.Equal(3, dock.Documents.Count);
			WaitForCompile();
		}

		[Fact]
		public void OpenTemplateAndPlainFileThenReopenOneFromRecentFiles()
		{
			string template = Write("a.cst", "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" %>\nHello\n");
			string text = Write("b.txt", "plain words\n");

			// Answer is queued before the handler because OpenFileCommand blocks in the open
			// dialog until FileName types the path and presses the button.
			Answer(FileName(template));
			Handler("OpenFileCommand");
			Assert.Equal("TemplateEditor", Active().GetType().Name);
			Assert.Equal(template, MainWindow.Property(Active(), "FilePath"));
			WaitForCompile();
			Answer(FileName(text));
			Handler("OpenFileCommand");
			Assert.Equal("DocumentEditor", Active().GetType().Name);
			// The opened text keeps its \n line end; the save tests show that saving writes \r\n.
			Assert.Equal("plain words\n", Editor().Text);

			Handler("CloseAllFilesCommand");
			Assert.Equal(0, dock.Documents.Count);
			MenuItem recent = (MenuItem)MainWindow.GetField(form, "RecentFilesMenu");
			// The recent files submenu is filled by its popup handler, called directly here. The
			// file opened last, b.txt, is listed first.
			MainWindow.Invoke(form, "UpdateRecentFilesMenu", recent, EventArgs.Empty);
			Assert.Contains("b.txt", recent.MenuItems[0].Text);
			Assert.Contains("a.cst", recent.MenuItems[1].Text);
			// Clicking the older entry reopens the template, which starts its compile again.
			recent.MenuItems[1].PerformClick();
			Assert.Equal("TemplateEditor", Active().GetType().Name);
			Assert.Equal(template, MainWindow.Property(Active(), "FilePath"));
			WaitForCompile();
		}

		[Fact]
		public void SaveSaveAllAndReadOnlyPrompt()
		{
			string first = Write("first.txt", "one\n");
			string second = Write("second.txt", "two\n");
			string locked = Write("locked.txt", "three\n");
			File.SetAttributes(locked, FileAttributes.ReadOnly);
			Open(first);
			Editor().Document.Text = "one changed\n";
			// A trailing * in the tab title marks unsaved changes; saving removes it.
			Assert.EndsWith("*", dock.ActiveDocument.Text);
			Handler("SaveFileCommand");
			// Saving writes \r\n line ends: the editor text one changed\n is stored as one
			// changed\r\n.
			Assert.Equal("one changed\r\n", File.ReadAllText(first));
			Assert.Equal("first.txt", dock.ActiveDocument.Text);

			// Save All writes every changed document.
			Editor().Document.Text = "one again\n";
			// The first document is left changed but inactive, and Save All must still write it.
			Open(second);
			Editor().Document.Text = "two changed\n";
			Handler("SaveAllFiles");
			Assert.Equal("one again\r\n", File.ReadAllText(first));
			Assert.Equal("two changed\r\n", File.ReadAllText(second));

			// A read-only file asks first; No leaves it as it was.
			Open(locked);
			Editor().Document.Text = "three changed\n";
			// One No reply is queued; Assert.Single then shows that exactly one prompt appeared.
			List<Form> prompts = Answer(Reply(DialogResult.No));
			Handler("SaveFileCommand");
			Assert.Single(prompts);
			// The file keeps its original \n text and the title keeps its *, so nothing was
			// written and the change is still pending.
			Assert.Equal("three\n", File.ReadAllText(locked));
			Assert.Equal("locked.txt*", dock.ActiveDocument.Text);
		}

		[Fact]
		public void SaveAsAndExportAsHtmlAndRtf()
		{
			Open(Write("source.txt", "<b> & text\n"));
			Editor().Document.Text = "<b> & more\n";
			string copy = Path.Combine(folder, "copy.txt");
			Answer(FileName(copy));
			Handler("SaveFileAsCommand");
			// Save As renames the document in place: both its tab title and its FilePath move to
			// copy.txt.
			Assert.Equal("<b> & more\r\n", File.ReadAllText(copy));
			Assert.Equal("copy.txt", dock.ActiveDocument.Text);
			Assert.Equal(copy, MainWindow.Property(Active(), "FilePath"));
			// Opening a file that is already shown activates that document, so there is still only
			// one.
			Open(copy);
			Assert.Equal(1, dock.Documents.Count);

			string html = Path.Combine(folder, "page.html");
			Answer(FileName(html));
			Handler("SaveAsHtmlCommand");
			// Tags are stripped before the check, so what remains must be the document text with
			// its HTML escapes.
			Assert.Contains("&lt;b&gt; &amp; more", System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(html), "<[^>]*>", string.Empty));

			string rtf = Path.Combine(folder, "page.rtf");
			Answer(FileName(rtf));
			Handler("SaveAsRtfCommand");
			Assert.StartsWith(@"{\rtf1", File.ReadAllText(rtf));
			// RTF needs no escape for <, > or &, so the text stays literal, and the line end is
			// written as \par.
			Assert.Contains(@"<b> & more\par", File.ReadAllText(rtf));

			// A template with no declared encoding keeps its non-ASCII text under the new name.
			Open(Write("accent.cst", "<%@ CodeTemplate Language=\"C#\" %>\ncafé\n"));
			string accent = Path.Combine(folder, "accent copy.cst");
			Answer(FileName(accent));
			Handler("SaveFileAsCommand");
			// File.ReadAllText decodes UTF-8 unless a byte order mark names another encoding, so
			// the é reads back only if it was saved in one of those forms.
			Assert.EndsWith("café\n", File.ReadAllText(accent));
		}

		[Fact]
		public void PrintPageSetupAndPrintPreviewRunTheirPath()
		{
			string file = Write("print.txt", "printed line\n");
			Open(file);
			Handler("PrintFileCommand");
			// The print handler sets the document title to the file path and turns on word
			// wrapping for printing.
			Assert.Equal(file, Editor().PrintSettings.DocumentTitle);
			Assert.Equal(WordWrapType.Word, Editor().PrintSettings.WordWrap);

			// Page setup is cancelled; the test checks only that exactly one dialog opened.
			List<Form> dialogs = Answer(Reply(DialogResult.Cancel));
			Handler("PageSetupCommand");
			Assert.Single(dialogs);

			// The preview window is closed as soon as it shows; its caption must be the file path.
			dialogs = Answer(delegate(Form preview) { preview.Close(); });
			Handler("PrintPreviewCommand");
			Assert.Equal(file, dialogs[0].Text);
		}

		[Fact]
		public void CloseAsksToSaveCloseAllAndExitSavesSettingsAndLayout()
		{
			string file = Write("close.txt", "before\n");
			Open(file);
			Editor().Document.Text = "after\n";
			// Yes to the save prompt writes the edit, with \r\n, before the document closes.
			List<Form> prompts = Answer(Reply(DialogResult.Yes));
			Handler("CloseFileCommand");
			Assert.Single(prompts);
			Assert.Equal(0, dock.Documents.Count);
			Assert.Equal("after\r\n", File.ReadAllText(file));

			Open(file);
			Open(Write("other.txt", "other\n"));
			Open(Write("other.cst", "<%@ CodeTemplate Language=\"C#\" %>\nother\n"));
			WaitForCompile();
			Handler("CloseAllFilesCommand");
			Assert.Equal(0, dock.Documents.Count);
			// A closed template takes no more of the main window's keys.
			KeyEventArgs key = new KeyEventArgs(Keys.Alt | Keys.PageDown);
			// The key goes straight to the form's OnKeyDown, bypassing the message filter.
			MainWindow.Invoke(form, "OnKeyDown", key);
			Assert.False(key.Handled);

			// The directory string already ends in a separator, since file names are appended to
			// it directly.
			string settings = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory();
			// Deleting the settings file first proves that Exit writes it anew.
			File.Delete(settings + "CodeSmith.Studio.config");
			// The size is read now because the form is disposed once Exit runs.
			string height = "<height>" + form.Height + "</height>", width = "<width>" + form.Width + "</width>";
			Handler("ExitCommand");
			Assert.True(form.IsDisposed);
			Assert.True(File.Exists(settings + "CodeSmith.Studio.Layout"));
			string saved = File.ReadAllText(settings + "CodeSmith.Studio.config");
			Assert.Contains(file, saved);
			Assert.Contains(height, saved);
			Assert.Contains(width, saved);
		}

		[Fact]
		public void UndoAndRedoOneStepAndSeveralFromTheLists()
		{
			Open(Write("undo.txt", "some text\n"));
			// Selects some, offsets 0 to 4, so the three edits are Change Case, Indent and the
			// whitespace deletion, one undo step each.
			Editor().SelectedView.Selection.SelectRange(0, 4);
			Handler("MakeUppercaseCommand");
			Handler("IndentCommand");
			Handler("DeleteHorizontalWhitespaceCommand");
			string edited = Editor().Text;

			// One undo removes the whitespace deletion. The list then starts with Indent and holds
			// only two entries, so the third entry is hidden.
			Handler("UndoShortcut");
			Handler("UpdateUndoMenu");
			Assert.Equal("Indent", ((MenuItem)MainWindow.GetField(form, "UndoEntry1")).Text);
			Assert.False(((MenuItem)MainWindow.GetField(form, "UndoEntry3")).Visible);
			// Undoing the last two steps restores the file's text, and the title loses its *
			// because the document is back at its saved state.
			Handler("UndoTwice");
			Assert.Equal("some text\n", Editor().Text);
			Assert.Equal("undo.txt", dock.ActiveDocument.Text);

			Handler("UpdateRedoMenu");
			// All three steps can now be redone, starting with the earliest edit, Change Case.
			Assert.Equal("Change Case", ((MenuItem)MainWindow.GetField(form, "RedoEntry1")).Text);
			Assert.True(((MenuItem)MainWindow.GetField(form, "RedoEntry3")).Visible);
			Handler("RedoTwice");
			// Two redos from the list and one by shortcut redo all three steps.
			Handler("RedoShortcut");
			Assert.Equal(edited, Editor().Text);
		}

		[Fact]
		public void CutCopyPasteDeleteSelectAllAndSelectWord()
		{
			Open(Write("clip.txt", "alpha beta\n"));
			// Offset 7 puts the caret between the b and e of beta, since alpha and its space fill
			// offsets 0 to 5. Ctrl+W then selects the word around the caret.
			Editor().SelectedView.Selection.SelectRange(7, 0);
			Key(Keys.Control | Keys.W);
			Assert.Equal("beta", Editor().SelectedView.SelectedText);

			Handler("CopyShortcut");
			Assert.Equal("beta", Clipboard.GetText());
			Handler("CutShortcut");
			Assert.Equal("alpha \n", Editor().Text);
			// The caret moves to offset 0 with nothing selected, so the paste goes in front of
			// alpha.
			Editor().SelectedView.Selection.SelectRange(0, 0);
			Handler("PasteShortcut");
			Assert.Equal("betaalpha \n", Editor().Text);
			Assert.Equal("clip.txt*", dock.ActiveDocument.Text);

			Handler("SelectAllCommand");
			// Select All covers every character, so Delete leaves the document empty.
			Assert.Equal(Editor().Text.Length, Editor().SelectedView.Selection.Length);
			Handler("DeleteCommand");
			Assert.Equal(string.Empty, Editor().Text);
		}

		[Fact]
		public void CaseIndentWhitespaceAndTheTwoSavedToggles()
		{
			Open(Write("case.txt", "Mixed  Case\n"));
			Editor().SelectedView.Selection.SelectAll();
			Handler("MakeUppercaseCommand");
			Assert.Equal("MIXED  CASE\n", Editor().Text);
			Handler("MakeLowercaseCommand");
			Assert.Equal("mixed  case\n", Editor().Text);
			Handler("IndentCommand");
			// Indent adds a tab at the start of the line, and Outdent removes it again.
			Assert.Equal("\tmixed  case\n", Editor().Text);
			Handler("OutdentCommand");
			Assert.Equal("mixed  case\n", Editor().Text);
			Handler("DeleteHorizontalWhitespaceCommand");
			Assert.Equal("mixedcase\n", Editor().Text);

			string settings = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "CodeSmith.Studio.config";
			Handler("ToggleViewWhiteSpace");
			Handler("ToggleWordWrap");
			Assert.True(Editor().WhitespaceSpacesVisible);
			Assert.Equal(WordWrapType.Word, Editor().WordWrap);
			// Each toggle writes the settings file immediately, so its XML shows the new state
			// without an exit.
			Assert.Contains("<viewWhiteSpace>true</viewWhiteSpace>", File.ReadAllText(settings));
			Assert.Contains("<wordWrap>true</wordWrap>", File.ReadAllText(settings));
			Handler("ToggleViewWhiteSpace");
			Handler("ToggleWordWrap");
			// Toggled a second time, both settings are off again, and the file records word wrap
			// as false.
			Assert.False(Editor().WhitespaceSpacesVisible);
			Assert.Contains("<wordWrap>false</wordWrap>", File.ReadAllText(settings));
		}

		[Fact]
		public void AFileChangedOnDiskIsReloadedAfterThePrompt()
		{
			string text = Write("watched.txt", "first\n");
			string template = Write("watched.cst", "<%@ CodeTemplate Language=\"C#\" %>\nfirst\n");
			Open(template);
			WaitForCompile();
			Control templateEditor = Active();
			Open(text);

			// One outside write may raise several change events, so more than one prompt may come.
			DialogResult yes = DialogResult.Yes;
			// Four Yes replies cover repeated prompts. Replies left unused keep the timer running
			// until Dispose stops it.
			List<Form> prompts = Answer(Reply(yes), Reply(yes), Reply(yes), Reply(yes));
			File.WriteAllText(text, "second\n");
			File.WriteAllText(template, "<%@ CodeTemplate Language=\"C#\" %>\nsecond\n");
			// Both editors must show the new text; in the template editor the text ends with it,
			// after the directive line.
			MainWindow.WaitFor(() => Editor().Text == "second\n" && ((SyntaxEditor)MainWindow.Property(templateEditor, "Editor")).Text.EndsWith("second\n"));
			// The plain file and the template ask with prompts of different titles.
			Assert.Contains(prompts, prompt => prompt.Text == "File Changed");
			Assert.Contains(prompts, prompt => prompt.Text == "Reload Template");

			// A change seen while the writer still holds the file asks nothing, and later changes are still seen.
			using (new FileStream(text, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			using (new FileStream(template, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				// The change handlers are called directly with null senders while both files are
				// open with FileShare.None, so no reload can read them.
				MainWindow.Invoke(Active(), "watcher_Changed", null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "watched.txt"));
				MainWindow.Invoke(templateEditor, "OnChanged", null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "watched.cst"));
			}
			// A fresh set of replies for the writes that follow, which must still be noticed.
			Answer(Reply(yes), Reply(yes), Reply(yes), Reply(yes));
			File.WriteAllText(text, "third\n");
			File.WriteAllText(template, "<%@ CodeTemplate Language=\"C#\" %>\nthird\n");
			MainWindow.WaitFor(() => Editor().Text == "third\n" && ((SyntaxEditor)MainWindow.Property(templateEditor, "Editor")).Text.EndsWith("third\n"));
		}

		private string Write(string name, string content)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, content);
			return path;
		}

		private void Open(string path)
		{
			MainWindow.Invoke(form, "OpenFileByPath", path);
		}

		/// <summary>
		/// Menu handlers get the form as sender and empty event data, as a Click handler would.
		/// </summary>
		private void Handler(string name)
		{
			MainWindow.Invoke(form, name, form, EventArgs.Empty);
		}

		/// <summary>
		/// A key press as the message filter sees it (the modifiers are given with the key).
		/// </summary>
		private void Key(Keys keys)
		{
			// 0x100 is WM_KEYDOWN. wParam carries the key and its modifiers combined as one Keys
			// value, and no window handle is given.
			Message message = Message.Create(IntPtr.Zero, 0x100, (IntPtr)(int)keys, IntPtr.Zero);
			form.PreFilterMessage(ref message);
		}

		private Control Active()
		{
			// The control inside the active dock document window, such as a TemplateEditor or a
			// DocumentEditor.
			return dock.ActiveDocument.Child;
		}

		private SyntaxEditor Editor()
		{
			return (SyntaxEditor)MainWindow.Property(Active(), "Editor");
		}

		/// <summary>
		/// An opened template compiles on a pool thread, which then hands the property grid its
		/// template; the test waits for that before it goes on.
		/// </summary>
		private void WaitForCompile()
		{
			CodeSmith.Gui.EnhancedPropertyGridControl grid = (CodeSmith.Gui.EnhancedPropertyGridControl)MainWindow.GetField(form, "propertyGrid");
			MainWindow.WaitFor(() => grid.SelectedObject is CodeSmith.Engine.CodeTemplate);
		}

		/// <summary>
		/// Answers the next modal dialogs in turn, from a timer that runs inside their message
		/// loops; the list returned holds the dialogs answered.
		/// </summary>
		private List<Form> Answer(params Action<Form>[] answers)
		{
			List<Form> answered = new List<Form>();
			// A Windows Forms timer ticks on the UI thread, including while a modal dialog runs
			// its own message loop. That is how answers reach dialogs that are blocking the
			// handler.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			answerers.Add(timer);
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// A dialog's loop sees its result only at its next message, which this call gives
				// it until the loop has ended.
				bool waiting = false;
				foreach (Form done in answered)
				{
					if (done.Modal && done.IsHandleCreated)
					{
						done.BeginInvoke(new MethodInvoker(delegate { }));
						waiting = true;
					}
				}
				// The timer stops itself once every answer has been used and no answered dialog is
				// still closing; otherwise Dispose stops it.
				if (!waiting && answered.Count == answers.Length)
					timer.Dispose();
				foreach (Form open in Application.OpenForms)
				{
					// Only visible modal forms not yet answered qualify, and each tick answers at
					// most one, in the order the answers were given.
					if (open.Modal && open.Visible && !answered.Contains(open) && answered.Count < answers.Length)
					{
						answered.Add(open);
						// The answer at the dialog's place in the sequence is applied; for
						// example, the second dialog found gets answers[1].
						answers[answered.Count - 1](open);
						return;
					}
				}
			};
			timer.Start();
			return answered;
		}

		private static Action<Form> Reply(DialogResult result)
		{
			// Setting DialogResult on a modal form ends its ShowDialog with that result.
			return delegate(Form dialog) { dialog.DialogResult = result; };
		}

		/// <summary>
		/// Types the path into the file dialog and presses its open or save button.
		/// </summary>
		private static Action<Form> FileName(string path)
		{
			return delegate(Form dialog)
			{
				// The file dialog's form keeps its owner object in a private field, and that
				// object holds the file name box and the open or save button.
				object owner = Field(dialog, "owner");
				((ComboBox)Field(owner, "fileNameComboBox")).Text = path;
				((Button)Field(owner, "openSaveButton")).PerformClick();
			};
		}

		private static object Field(object target, string name)
		{
			// GetField with NonPublic does not return private fields declared on base classes, so
			// each type up the chain is asked in turn. The result is null when no type declares
			// the name.
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
					return field.GetValue(target);
			}
			return null;
		}
	}
}
