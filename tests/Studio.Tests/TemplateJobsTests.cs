/*
 * Runs template jobs through the Studio main window: building with error marks, running with
 * validation and progress, copying and saving output, compiling to an assembly, and handling
 * property-set XML. Each test starts a window with Start and writes its template into a fresh temp
 * folder. Open then pumps messages until the compile started on opening has either put a
 * CodeTemplate in the Properties grid or marked an error in the editor. Handlers are called by
 * name through MainWindow, and modal dialogs are answered by a WhenDialogShows callback registered
 * just before the call that opens them. Close deletes the saved layout so the next test starts
 * fresh.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;
using CodeSmith.Gui;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Compiling and running templates through the main window's handlers, on templates written for each test.
	/// </summary>
	public class TemplateJobsTests
	{
		private const string Header = "<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" Description=\"d\" %>\n";
		/// <summary>
		/// A required string property with no Default; running without a value is reported as
		/// unset, as the run test shows.
		/// </summary>
		private const string NameProperty = "<%@ Property Name=\"Name\" Type=\"System.String\" %>\n";

		[Fact]
		public void BuildMarksErrorsAtTheirLineAndAFixedTemplateShowsItsProperties()
		{
			MainForm form = Start();
			try
			{
				object template = Open(form, "Broken", Header + NameProperty + "Text\n<% int count = \"three\"; %>\n<%= Name + count %>");
				SyntaxEditor source = (SyntaxEditor)MainWindow.GetField(template, "_editor");
				MainWindow.Invoke(form, "BuildTemplate", null, EventArgs.Empty);

				TextBox messages = (TextBox)MainWindow.GetField(((DWToolWindow)MainWindow.GetField(form, "OutputToolWindow")).Child, "Messages");
				// Column 16 is where the "three" literal starts, since "<% int count = " takes
				// fifteen characters.
				Assert.Contains("Broken.cst(4,16): error CS0029", messages.Text);
				// Editor lines are zero-based, so Lines[3] is the fourth line; offset 3 into it
				// falls inside the marked span, and exactly one indicator must cover it.
				SpanIndicator mark = Assert.Single(source.Document.Indicators.GetSpanIndicatorsForOffset(source.Document.Lines[3].StartOffset + 3));
				// The indicator's Tag carries the compiler error, whose line is one-based.
				Assert.Equal(4, ((CompilerError)mark.Tag).Line);

				// Moving the caret to the start first makes the jump checked below observable.
				source.Caret.Offset = 0;
				messages.SelectionStart = messages.Text.IndexOf("CS0029");
				// Double-clicking the Output box with the selection on the error moves the editor
				// caret to that error's line, zero-based 3.
				MainWindow.Invoke(messages, "OnDoubleClick", EventArgs.Empty);
				Assert.Equal(3, source.Caret.Position.Line);

				// Assigning 3 removes the type error; the rebuild must then clear the indicators
				// and show the template's properties.
				source.Document.Text = source.Document.Text.Replace("\"three\"", "3");
				MainWindow.Invoke(form, "BuildTemplate", null, EventArgs.Empty);
				Assert.Contains("0 errors, 0 warnings", messages.Text);
				Assert.Equal(0, source.Document.Indicators.Count);
				// Only browsable properties are counted, so the declared Name must be the single
				// one shown.
				PropertyDescriptorCollection shown = TypeDescriptor.GetProperties(Grid(form).SelectedObject, new Attribute[] { BrowsableAttribute.Yes });
				Assert.Equal("Name", Assert.Single(shown.Cast<PropertyDescriptor>()).Name);
			}
			finally
			{
				Close(form);
			}
		}

		[Fact]
		public void RunReportsAnEmptyRequiredPropertyThenRendersTheGridValuesWithProgress()
		{
			MainForm form = Start();
			try
			{
				// The template sets its progress maximum to 3 and steps the value from 1 to 3,
				// pausing 50 ms each time so the sampler can see the values in between.
				object template = Open(form, "Greeting", Header + NameProperty
					+ "<% Progress.MaximumValue = 3; for (int i = 1; i <= 3; i++) { Progress.Value = i; System.Threading.Thread.Sleep(50); %>Hi <%= Name %> <%= i %>\n<% } %>");
				string message = null;
				// The message box shows modally during the run; its title and private text field
				// are joined into one string before it is closed.
				MainWindow.WhenDialogShows(dialog => { message = dialog.Text + ": " + MainWindow.GetField(dialog, "msgbox_text"); dialog.Close(); });
				MainWindow.Invoke(form, "RunOrRefreshFolders", null, EventArgs.Empty);
				// Name has no default and nothing was entered, so validation stops the run before
				// any output is made.
				Assert.Equal("Template Validation Error(s): Required property \"Name\" is not set.\r\n", message);
				Assert.Equal(string.Empty, MainWindow.Invoke(template, "GetOutputText"));

				// The status bar's progress panel is sampled while the template's code moves its progress.
				object progress = MainWindow.GetField(form, "progressPanel");
				HashSet<string> seen = new HashSet<string>();
				// A Windows Forms timer ticks through the message loop, so it samples only while
				// the run lets messages be handled; every 10 ms it records Value/Maximum as text.
				Timer sampler = new Timer();
				sampler.Interval = 10;
				sampler.Tick += delegate { seen.Add(MainWindow.Property(progress, "Value") + "/" + MainWindow.Property(progress, "Maximum")); };
				sampler.Start();
				// Sets Name on the grid's object through its property descriptor, as editing the
				// grid would.
				TypeDescriptor.GetProperties(Grid(form).SelectedObject)["Name"].SetValue(Grid(form).SelectedObject, "World");
				MainWindow.Invoke(form, "RunOrRefreshFolders", null, EventArgs.Empty);
				sampler.Dispose();

				Assert.Contains("2/3", seen);
				Assert.Contains("3/3", seen);
				// After the run the progress value must be back at 0.
				Assert.Equal(0, MainWindow.Property(progress, "Value"));
				// Carriage returns are removed and the trailing newline trimmed before comparing.
				Assert.Equal("Hi World 1\nHi World 2\nHi World 3", ((string)MainWindow.Invoke(template, "GetOutputText")).Replace("\r", string.Empty).Trim());
				// The run must switch the template's tab strip to index 1, the output tab.
				Assert.Equal(1, MainWindow.Property(MainWindow.GetField(template, "_tabStrip"), "SelectedIndex"));
			}
			finally
			{
				Close(form);
			}
		}

		[Fact]
		public void OutputIsCopiedSavedUnderTheTemplateNameAndTheTabsSwitch()
		{
			MainForm form = Start();
			try
			{
				// Name has a default, so this run needs no grid edit.
				object template = Open(form, "Hello", Header + "<%@ Property Name=\"Name\" Type=\"System.String\" Default=\"World\" %>\nHi <%= Name %>");
				MainWindow.Invoke(form, "RunOrRefreshFolders", null, EventArgs.Empty);
				string output = (string)MainWindow.Invoke(template, "GetOutputText");
				Assert.Contains("Hi World", output);
				MenuItem copyOutput = (MenuItem)MainWindow.GetField(form, "toolsCopyOutputMenuItem");
				MenuItem saveOutput = (MenuItem)MainWindow.GetField(form, "toolsSaveOutputMenuItem");
				// Both output commands must be enabled once there is output.
				Assert.True(copyOutput.Enabled && saveOutput.Enabled);

				MainWindow.Invoke(form, "CopyOutputCommand", null, EventArgs.Empty);
				Assert.Equal(output, Clipboard.GetText());

				// Output is saved next to the template, in its temp folder.
				string folder = Path.GetDirectoryName((string)MainWindow.Property(template, "FilePath"));
				string suggested = null;
				// A null name keeps the dialog's suggestion, which is captured so its value can be
				// checked.
				MainWindow.WhenDialogShows(dialog => suggested = AnswerFileDialog(dialog, folder, null));
				MainWindow.Invoke(form, "SaveOutputCommand", null, EventArgs.Empty);
				// The suggested name is the template name with a .txt extension.
				Assert.Equal("Hello.txt", suggested);
				Assert.Equal(output, File.ReadAllText(Path.Combine(folder, suggested)));

				object tabs = MainWindow.GetField(template, "_tabStrip");
				MainWindow.Invoke(form, "ShowTemplateAssemblyTab", null, EventArgs.Empty);
				// Index 2 is the tab with the generated source, which must declare a class named
				// after the template.
				Assert.Equal(2, MainWindow.Property(tabs, "SelectedIndex"));
				Assert.Contains("class Hello", ((SyntaxEditor)MainWindow.GetField(template, "_sourceCodeEditor")).Text);
				MainWindow.Invoke(form, "ShowTemplateSourceTab", null, EventArgs.Empty);
				Assert.Equal(0, MainWindow.Property(tabs, "SelectedIndex"));
				MainWindow.Invoke(form, "ShowTemplateOutputTab", null, EventArgs.Empty);
				Assert.Equal(1, MainWindow.Property(tabs, "SelectedIndex"));

				// Ctrl+PgDn and Ctrl+PgUp reach the key filter; the Ctrl state rides in the key, as no key is really held.
				PressKey(form, Keys.Control | Keys.PageDown);
				Assert.Equal(2, MainWindow.Property(tabs, "SelectedIndex"));
				PressKey(form, Keys.Control | Keys.PageDown);
				Assert.Equal(0, MainWindow.Property(tabs, "SelectedIndex"));
				PressKey(form, Keys.Control | Keys.PageUp);
				Assert.Equal(2, MainWindow.Property(tabs, "SelectedIndex"));

				SyntaxEditor source = (SyntaxEditor)MainWindow.GetField(template, "_editor");
				// Referring to an undefined Missing makes the rebuild fail, which must disable
				// both output commands.
				source.Document.Text = source.Document.Text.Replace("<%= Name %>", "<%= Missing %>");
				MainWindow.Invoke(form, "BuildTemplate", null, EventArgs.Empty);
				Assert.False(copyOutput.Enabled || saveOutput.Enabled);
			}
			finally
			{
				Close(form);
			}
		}

		[Fact]
		public void CompileToAssemblyWritesTheTypeNamedInTheDialog()
		{
			MainForm form = Start();
			try
			{
				object template = Open(form, "Hello", Header + NameProperty + "Hi <%= Name %>");
				// The dialog's three boxes are filled through their private fields; setting
				// DialogResult to OK closes the modal dialog as accepted.
				MainWindow.WhenDialogShows(dialog =>
				{
					((TextBox)MainWindow.GetField(dialog, "AssemblyNameTextBox")).Text = "Greeting";
					((TextBox)MainWindow.GetField(dialog, "NamespaceTextBox")).Text = "Acme.Generated";
					((TextBox)MainWindow.GetField(dialog, "TypeNameTextBox")).Text = "Greeter";
					dialog.DialogResult = DialogResult.OK;
				});
				MainWindow.Invoke(form, "CompileToAssemblyCommand", null, EventArgs.Empty);

				// The assembly is written beside the template and named after the assembly-name
				// box.
				string assembly = Path.Combine(Path.GetDirectoryName((string)MainWindow.Property(template, "FilePath")), "Greeting.dll");
				// The full type name joins the namespace and type-name boxes.
				Type type = Assembly.LoadFile(assembly).GetType("Acme.Generated.Greeter");
				Assert.True(typeof(CodeTemplate).IsAssignableFrom(type));
				// The generated type must keep the template's Name property.
				Assert.NotNull(type.GetProperty("Name"));
			}
			finally
			{
				Close(form);
			}
		}

		[Fact]
		public void PropertySetXmlIsCopiedPastedSavedAndLoadedFromTheToolsMenu()
		{
			MainForm form = Start();
			try
			{
				// Count defaults to 2, which the loaded property set must bring back after it is
				// changed to 5.
				object template = Open(form, "Settings", Header + NameProperty + "<%@ Property Name=\"Count\" Type=\"System.Int32\" Default=\"2\" %>\n<%= Name %> <%= Count %>");
				object values = Grid(form).SelectedObject;
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(values);
				properties["Name"].SetValue(values, "World");
				// The menu's visibility is computed by this handler, so it is called before the
				// copy item is checked.
				MainWindow.Invoke(form, "UpdatePropertySetMenuVisibility", null, EventArgs.Empty);
				Assert.True(((MenuItem)MainWindow.GetField(form, "copyPropertySetXmlMenuItem")).Visible);

				MainWindow.Invoke(form, "CopyPropertySetXml", null, EventArgs.Empty);
				// The clipboard XML holds each value in a property element keyed by name.
				Assert.Contains("<property name=\"Name\">World</property>", Clipboard.GetText());
				properties["Name"].SetValue(values, "Other");
				// Pasting applies the clipboard XML back to the values, undoing the change to
				// Other.
				MainWindow.Invoke(form, "PastePropertySetXml", null, EventArgs.Empty);
				Assert.Equal("World", properties["Name"].GetValue(values));

				string folder = Path.GetDirectoryName((string)MainWindow.Property(template, "FilePath"));
				// Both dialogs are answered with the same Set.xml in the template's folder, so the
				// load reads what the save wrote.
				MainWindow.WhenDialogShows(dialog => AnswerFileDialog(dialog, folder, "Set.xml"));
				MainWindow.Invoke(form, "SavePropertySetXml", null, EventArgs.Empty);
				// Both values change after saving so the load has something to restore.
				properties["Name"].SetValue(values, "Other");
				properties["Count"].SetValue(values, 5);
				MainWindow.WhenDialogShows(dialog => AnswerFileDialog(dialog, folder, "Set.xml"));
				MainWindow.Invoke(form, "LoadPropertySetXml", null, EventArgs.Empty);
				Assert.Equal("World", properties["Name"].GetValue(values));
				Assert.Equal(2, properties["Count"].GetValue(values));
			}
			finally
			{
				Close(form);
			}
		}

		/// <summary>
		/// The main window as on a first start: a layout saved by an earlier window would bring back tool windows
		/// whose keys the window does not know, so none is kept between the windows of a test run.
		/// </summary>
		private static MainForm Start()
		{
			// Deleting the layout before creating the window is what makes each start a first
			// start.
			ForgetLayout();
			return MainWindow.Create();
		}

		private static void Close(MainForm form)
		{
			MainWindow.Close(form);
			ForgetLayout();
		}

		private static void ForgetLayout()
		{
			// The layout is deleted only when STUDIO_TESTS_CONFIG is set; otherwise the file is
			// left as it is.
			if (Environment.GetEnvironmentVariable("STUDIO_TESTS_CONFIG") != null)
				File.Delete(CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "CodeSmith.Studio.Layout");
		}

		/// <summary>
		/// Writes the template into a new folder, opens it as File > Open does and waits for the compile that opening starts.
		/// </summary>
		private static object Open(MainForm form, string name, string text)
		{
			// Each template gets its own random temp folder, so the output, property sets and
			// assemblies written beside it stay apart between tests.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, name + ".cst");
			File.WriteAllText(file, text);
			MainWindow.Invoke(form, "OpenFileByPath", file);
			// The active template is the one just opened; its editor's document is polled below.
			object template = MainWindow.Invoke(form, "GetActiveTemplate");
			Document source = ((SyntaxEditor)MainWindow.GetField(template, "_editor")).Document;
			// Waits up to 60 seconds for a CodeTemplate in the grid, meaning a clean compile, or
			// for any indicator in the editor, meaning errors; the 20 ms sleep between pumps keeps
			// the loop from spinning.
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!(Grid(form).SelectedObject is CodeTemplate) && source.Indicators.Count == 0 && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// One more pump lets work queued by the compile's end run before the test goes on.
			Application.DoEvents();
			return template;
		}

		private static EnhancedPropertyGridControl Grid(MainForm form)
		{
			// Reads the main window's own grid field, the panel the Properties tool window hosts.
			return (EnhancedPropertyGridControl)MainWindow.GetField(form, "propertyGrid");
		}

		private static void PressKey(MainForm form, Keys keys)
		{
			// The keys value, modifiers included, travels in the message's wParam;
			// PreFilterMessage returning true means the window took the key.
			Message message = Message.Create(form.Handle, 0x100, (IntPtr)(int)keys, IntPtr.Zero);
			Assert.True(form.PreFilterMessage(ref message));
		}

		/// <summary>
		/// Acts once on the next modal window that opens over the main window.
		/// </summary>
		/// <summary>
		/// Answers a file dialog with a file in the folder: the given name, or the one the dialog suggests, which is returned.
		/// </summary>
		private static string AnswerFileDialog(Form dialog, string folder, string name)
		{
			// The file-name box is the last control whose type is exactly ComboBox, so combo boxes
			// of derived types are skipped.
			ComboBox fileName = dialog.Controls.OfType<ComboBox>().Last(box => box.GetType() == typeof(ComboBox));
			string suggested = fileName.Text;
			// A null name keeps the suggestion, but the folder is still prefixed, so the file
			// always goes into the given folder.
			fileName.Text = Path.Combine(folder, name ?? suggested);
			((Button)dialog.AcceptButton).PerformClick();
			// The suggestion read before editing is returned even when a name was given.
			return suggested;
		}
	}
}
