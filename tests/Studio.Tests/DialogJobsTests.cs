using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Gui;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The browser pane, the Help menu, Options, the style editor, the crash report and the hand-over
	/// of a file to the running instance.
	/// </summary>
	public class DialogJobsTests
	{
		/// <summary>
		/// A browser document goes to a page typed in its address box and to a second one, back,
		/// forward, reloads a changed page, and a link to a template opens the template's editor.
		/// </summary>
		[Fact]
		public void BrowserDocumentNavigatesBackForwardRefreshesAndOpensTemplateLinks()
		{
			string folder = NewFolder();
			string template = Path.Combine(folder, "Linked.cst");
			File.WriteAllText(template, "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" %>\r\nHello");
			string first = Page(folder, "first.html", "First", "<a href=\"second.html\">next</a> <a href=\"Linked.cst\">template</a>");
			string second = Page(folder, "second.html", "Second", "");
			MainForm form = MainWindow.Create();
			try
			{
				MainWindow.Invoke(form, "ShowHelpIndex", null, EventArgs.Empty);
				DWDocumentWindow window = ((DWManager)MainWindow.GetField(form, "dockManager")).ActiveDocument;
				Control pane = window.Child;
				TypeAddress(pane, first);
				MainWindow.WaitFor(() => window.Text == "First");
				TypeAddress(pane, second);
				MainWindow.WaitFor(() => window.Text == "Second");

				MainWindow.Invoke(form, "BrowserGoBack", null, EventArgs.Empty);
				MainWindow.WaitFor(() => window.Text == "First");
				MainWindow.Invoke(form, "BrowserGoForward", null, EventArgs.Empty);
				MainWindow.WaitFor(() => window.Text == "Second");
				Assert.Equal("file://" + second, MainWindow.Invoke(pane, "GetLocationUrl"));

				Page(folder, "second.html", "Second, changed", "");
				ToolBar toolBar = (ToolBar)MainWindow.GetField(pane, "_webBrowserToolBar");
				MainWindow.Invoke(pane, "_webBrowserToolBar_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[3]));
				Assert.Equal("Second, changed", window.Text);

				MainWindow.Invoke(pane, "GoBack");
				MainWindow.WaitFor(() => window.Text == "First");
				Control browser = (Control)MainWindow.GetField(pane, "browser");
				((ListBox)MainWindow.GetField(browser, "links")).SelectedIndex = 1;
				MainWindow.Invoke(browser, "links_Click", null, EventArgs.Empty);
				DWDocumentWindow opened = ((DWManager)MainWindow.GetField(form, "dockManager")).ActiveDocument;
				Assert.Equal("TemplateEditor", opened.Child.GetType().Name);
				WaitForCompile(form);
				Assert.Equal(template, opened.Key, true);
				Assert.Equal("file://" + first, MainWindow.Invoke(pane, "GetLocationUrl"));
			}
			finally
			{
				MainWindow.Close(form);
			}
		}

		/// <summary>
		/// Help (F1) finds no help file beside the program and says so; the tip of the day shows a
		/// tip and the next one; the bug report form and About show; registration refuses a key.
		/// </summary>
		[Fact]
		public void HelpMenuShowsHelpFallbackTipsBugReportAboutAndRefusesRegistration()
		{
			MainForm form = MainWindow.Create();
			try
			{
				string shown = null;
				MainWindow.WhenShown(f => f.GetType().Name == "MessageBoxForm", delegate(Form box) { shown = box.Text; box.Close(); });
				MainWindow.Invoke(form, "OpenHelpDocument", null, EventArgs.Empty);
				Assert.NotNull(shown);

				string[] tips = new string[2];
				MainWindow.WhenShown(f => f.GetType().Name == "TipOfTheDayForm", delegate(Form tip)
				{
					Label text = (Label)MainWindow.GetField(tip, "tipLabel");
					tips[0] = text.Text;
					tip.Controls.OfType<Button>().First(b => b.Text == "Next Tip").PerformClick();
					tips[1] = text.Text;
					tip.Close();
				});
				MainWindow.Invoke(form, "ShowTipOfTheDay", null, EventArgs.Empty);
				Assert.False(string.IsNullOrEmpty(tips[0]));
				Assert.NotEqual(tips[0], tips[1]);

				MainWindow.Invoke(form, "ShowBugReportForm", null, EventArgs.Empty);
				Form report = Assert.Single(Application.OpenForms.Cast<Form>(), f => f is SubmitBugReport);
				report.Close();

				bool about = false;
				MainWindow.WhenShown(f => f.GetType().Name == "About", delegate(Form dialog) { about = true; dialog.Close(); });
				MainWindow.Invoke(form, "ShowAboutDialog", null, EventArgs.Empty);
				Assert.True(about);

				string refusal = null;
				MainWindow.WhenShown(f => f.GetType().Name == "Form", delegate(Form registration)
				{
					registration.Controls[1].Text = "1234-5678-9012";
					MainWindow.WhenShown(f => f.GetType().Name == "MessageBoxForm", delegate(Form box) { refusal = box.Text; box.Close(); });
					((Button)registration.AcceptButton).PerformClick();
					registration.Close();
				});
				MainWindow.Invoke(form, "OnRegisterClick", null, EventArgs.Empty);
				Assert.NotNull(refusal);
			}
			finally
			{
				MainWindow.Close(form);
			}
		}

		/// <summary>
		/// Options shows the settings; Load Defaults puts the defaults back in the dialog, and OK
		/// saves them and applies them to the open editor; Add file associations registers the
		/// template files (under a throwaway key).
		/// </summary>
		[Fact]
		public void OptionsShowSettingsRestoreDefaultsSaveApplyAndAddFileAssociations()
		{
			string folder = NewFolder();
			string file = Path.Combine(folder, "notes.txt");
			File.WriteAllText(file, "text");
			FieldInfo classesKey = typeof(FileAssociationManager).GetField("ClassesKey", BindingFlags.Static | BindingFlags.NonPublic);
			string classes = (string)classesKey.GetValue(null);
			string root = @"Software\StudioTests-" + Guid.NewGuid().ToString("N");
			classesKey.SetValue(null, root + @"\Classes");
			MainForm form = MainWindow.Create();
			CodeSmith.Studio.Configuration settings = CodeSmith.Studio.Configuration.GetConfiguration();
			settings.HighlightCurrentLine = true;
			settings.Save();
			try
			{
				MainWindow.Invoke(form, "OpenFileByPath", file);
				SyntaxEditor editor = (SyntaxEditor)MainWindow.Invoke(((DWManager)MainWindow.GetField(form, "dockManager")).ActiveDocument.Child, "get_Editor");
				Assert.True(editor.CurrentLineHighlightingVisible);
				bool[] shown = new bool[2];
				MainWindow.WhenShown(f => f.GetType().Name == "OptionsForm", delegate(Form options)
				{
					CheckBox highlight = (CheckBox)MainWindow.GetField(options, "highlightCurrentLineCheckBox");
					shown[0] = highlight.Checked;
					((Button)MainWindow.GetField(options, "loadDefaultsButton")).PerformClick();
					shown[1] = highlight.Checked;
					((Button)MainWindow.GetField(options, "addFileAssociationsButton")).PerformClick();
					((Button)options.AcceptButton).PerformClick();
				});
				MainWindow.Invoke(form, "ShowOptionsDialog", null, EventArgs.Empty);

				Assert.Equal(new[] { true, false }, shown);
				Assert.False(editor.CurrentLineHighlightingVisible);
				Assert.Contains("<highlightCurrentLine>false</highlightCurrentLine>", File.ReadAllText(SettingsFile()));
				Assert.True(FileAssociationManager.IsAssociated);
			}
			finally
			{
				MainWindow.Close(form);
				classesKey.SetValue(null, classes);
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(root, false);
			}
		}

		/// <summary>
		/// The style editor changes a style's colour and font of the active template's language
		/// and clears the language's background; OK saves them in the settings and the editor's
		/// language takes them, unset background colours staying unset.
		/// </summary>
		[Fact]
		public void StyleEditorChangesColourAndFontSavesAndAppliesThem()
		{
			string template = Path.Combine(NewFolder(), "Styled.cst");
			File.WriteAllText(template, "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" %>\r\nHello");
			MainForm form = MainWindow.Create();
			try
			{
				MainWindow.Invoke(form, "OpenFileByPath", template);
				WaitForCompile(form);
				SyntaxEditor editor = (SyntaxEditor)MainWindow.Invoke(((DWManager)MainWindow.GetField(form, "dockManager")).ActiveDocument.Child, "get_Editor");
				HighlightingStyle edited = null;
				MainWindow.WhenShown(f => f.GetType().Name == "SyntaxStyleEditorForm", delegate(Form styles)
				{
					ListBox list = (ListBox)MainWindow.GetField(styles, "styleListBox");
					edited = (HighlightingStyle)list.SelectedItem;
					object picker = MainWindow.GetField(styles, "foreColorColorPicker");
					picker.GetType().GetProperty("Color").SetValue(picker, Color.FromArgb(18, 52, 86), null);
					CheckBox bold = (CheckBox)MainWindow.GetField(styles, "boldCheckBox");
					bold.Checked = !bold.Checked;
					picker = MainWindow.GetField(styles, "languageBackColorPicker");
					picker.GetType().GetProperty("Color").SetValue(picker, Color.Empty, null);
					((Button)styles.AcceptButton).PerformClick();
				});
				MainWindow.Invoke(form, "ToolsHighlightingStyleEditorCommand", null, EventArgs.Empty);

				Assert.NotNull(edited);
				HighlightingStyle applied = editor.Document.Language.HighlightingStyles[edited.Key];
				Assert.Equal(Color.FromArgb(18, 52, 86).ToArgb(), applied.ForeColor.ToArgb());
				Assert.Equal(edited.Bold, applied.Bold);
				Assert.True(applied.BackColor.IsEmpty);
				Assert.True(editor.Document.Language.BackColor.IsEmpty);
				Assert.Equal("#123456", CodeSmith.Studio.Configuration.GetConfiguration().GetLanguageStyle(editor.Document.Language.Key, edited.Key).ForeColor);
				Assert.Contains("\"#123456\"", File.ReadAllText(SettingsFile()));
			}
			finally
			{
				MainWindow.Close(form);
			}
		}

		/// <summary>
		/// With the crash report on, as the program starts it, an exception that a handler lets
		/// out of a message (here a key press) shows the error dialog with the exception.
		/// </summary>
		[Fact]
		public void UnhandledExceptionInAHandlerShowsTheErrorDialog()
		{
			MainForm form = MainWindow.Create();
			BugReport.MonitorUnhandledExceptions();
			try
			{
				form.KeyDown += delegate { throw new InvalidOperationException("The handler failed."); };
				string details = null;
				MainWindow.WhenShown(f => f.GetType().Name == "ErrorDialog", delegate(Form dialog)
				{
					details = ((TextBox)MainWindow.GetField(dialog, "detailsTextBox")).Text;
					dialog.Close();
				});
				// A key press posted to the window's queue (Mono's), so that the loop dispatches it.
				Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
				Type message = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
				xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), message, typeof(IntPtr), typeof(IntPtr) }, null)
					.Invoke(null, new object[] { form.Handle, Enum.ToObject(message, 0x100), (IntPtr)Keys.F12, IntPtr.Zero });
				MainWindow.WaitFor(() => details != null);
				Assert.Contains("The handler failed.", details);
			}
			finally
			{
				MethodInfo report = typeof(BugReport).GetMethod("OnThreadException", BindingFlags.Static | BindingFlags.NonPublic);
				Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler), report);
				report = typeof(BugReport).GetMethod("OnUnhandledException", BindingFlags.Static | BindingFlags.NonPublic);
				AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), report);
				MainWindow.Close(form);
			}
		}

		/// <summary>
		/// A second start hands its file to the remote control of the first instance (no window
		/// passes the licence check, so the test registers its own): the file opens in that window.
		/// Bringing the window to the front calls Windows only, which Mono lacks.
		/// </summary>
		[Fact]
		public void FileHandedToTheRunningInstanceOpensInItsWindow()
		{
			string file = Path.Combine(NewFolder(), "handed.txt");
			File.WriteAllText(file, "text");
			MainForm form = MainWindow.Create();
			try
			{
				object remote = Activator.CreateInstance(typeof(EntryPoint).GetNestedType("RemoteAppControl", BindingFlags.NonPublic), true);
				MainWindow.Invoke(remote, "SetMainForm", form);
				try
				{
					MainWindow.Invoke(remote, "OpenFile", file);
				}
				catch (TargetInvocationException e) when (e.InnerException is TypeLoadException)
				{
				}
				Assert.Equal(file, ((DWManager)MainWindow.GetField(form, "dockManager")).ActiveDocument.Key, true);
			}
			finally
			{
				MainWindow.Close(form);
			}
		}

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static string Page(string folder, string name, string title, string body)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body>" + body + "</body></html>");
			return path;
		}

		private static string SettingsFile()
		{
			return (string)typeof(CodeSmith.Studio.Configuration).GetMethod("GetConfigFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}

		/// <summary>
		/// Types the address into the pane's address box and presses Enter.
		/// </summary>
		private static void TypeAddress(Control pane, string address)
		{
			TextBox box = (TextBox)MainWindow.GetField(pane, "_txtURL");
			box.Text = address;
			MainWindow.Invoke(pane, "_txtURL_KeyDown", box, new KeyEventArgs(Keys.Enter));
		}

		/// <summary>
		/// An opened template compiles on a pool thread, which then hands its template to the
		/// property grid; the window must stay open until then.
		/// </summary>
		private static void WaitForCompile(MainForm form)
		{
			EnhancedPropertyGridControl grid = (EnhancedPropertyGridControl)MainWindow.GetField(form, "propertyGrid");
			MainWindow.WaitFor(() => grid.SelectedObject is CodeSmith.Engine.CodeTemplate);
		}

	}
}
