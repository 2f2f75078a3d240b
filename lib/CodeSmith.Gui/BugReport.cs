/*
 * Shows errors that nothing else caught, and offers a form for writing a bug report. BugReport
 * attaches handlers to the Windows Forms thread-exception event and to the application domain's
 * unhandled-exception event; both pass the exception to the error dialog. SubmitBugReport fills a
 * read-only box with system and exception details and saves them, with the user's comment, to a
 * timestamped text file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CodeSmith.Gui
{
	/// <summary>
	/// Shows the exceptions nobody caught in the error dialog.
	/// </summary>
	public class BugReport
	{
		/// <summary>
		/// Call once at startup; each extra call adds the handlers again, and every error is then
		/// shown more than once.
		/// </summary>
		public static void MonitorUnhandledExceptions()
		{
			Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Report(e.Exception);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject need not be an Exception; the cast then yields null, and Report
			// ignores it.
			Report(e.ExceptionObject as Exception);
		}

		private static void Report(Exception exception)
		{
			if (exception == null)
				return;
			ErrorDialog.Show(null, "Unhandled Exception", "An unexpected error occurred: " + exception.Message, exception.ToString());
		}
	}

	/// <summary>
	/// A bug report: the user's comment and the details of an exception and of this system. There
	/// is no server to send it to, so it is saved to a file in the user configuration folder.
	/// </summary>
	public class SubmitBugReport : Form
	{
		private TextBox commentTextBox;
		private TextBox detailsTextBox;

		public SubmitBugReport() : this(null)
		{
		}

		public SubmitBugReport(Exception exception)
		{
			this.Text = "Bug Report";
			this.ClientSize = new Size(520, 420);
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;

			TableLayoutPanel panel = new TableLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.Padding = new Padding(8);
			// Rows from top to bottom: comment label, comment box (40% of the spare height),
			// details label, details box (60%), buttons.
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

			this.commentTextBox = CreateTextBox(false);
			this.detailsTextBox = CreateTextBox(true);
			this.detailsTextBox.Text = GetDetails(exception);

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.AutoSize = true;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Fill;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			// Cancel carries DialogResult.Cancel and is the form's CancelButton, so Escape closes
			// the form. Save sets a result only after the file is written.
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Click += new EventHandler(this.CancelButton_Click);
			Button save = new Button();
			save.Text = "Save Report";
			save.AutoSize = true;
			save.Click += new EventHandler(this.SaveButton_Click);
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(save);
			this.CancelButton = cancel;

			panel.Controls.Add(CreateLabel("What were you doing when the problem occurred?"), 0, 0);
			panel.Controls.Add(this.commentTextBox, 0, 1);
			panel.Controls.Add(CreateLabel("Details:"), 0, 2);
			panel.Controls.Add(this.detailsTextBox, 0, 3);
			panel.Controls.Add(buttons, 0, 4);
			this.Controls.Add(panel);
		}

		private static Label CreateLabel(string text)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = text;
			return label;
		}

		private static TextBox CreateTextBox(bool readOnly)
		{
			TextBox textBox = new TextBox();
			textBox.Multiline = true;
			textBox.ReadOnly = readOnly;
			textBox.ScrollBars = ScrollBars.Vertical;
			textBox.Dock = DockStyle.Fill;
			return textBox;
		}

		private static string GetDetails(Exception exception)
		{
			string details = "Application: " + Application.ProductName + " " + Application.ProductVersion + "\r\n"
				+ "Operating system: " + Environment.OSVersion + "\r\n"
				+ "Runtime: " + Environment.Version + "\r\n";
			if (exception != null)
				details += "\r\n" + exception.ToString().Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
			return details;
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			string folder = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "BugReports";
			// The name has a precision of one second, and File.WriteAllText overwrites, so two
			// saves within the same second keep only the second report.
			string file = Path.Combine(folder, "BugReport-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".txt");
			try
			{
				Directory.CreateDirectory(folder);
				File.WriteAllText(file, "Comment:\r\n" + this.commentTextBox.Text + "\r\n\r\n" + this.detailsTextBox.Text);
			}
			catch (Exception ex)
			{
				// After a failure the form stays open, so the user can try again or copy the text.
				ErrorDialog.Show(this, "The bug report could not be saved.", ex.ToString());
				return;
			}
			MessageBox.Show(this, "The bug report was saved to " + file + ".", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Setting OK tells a ShowDialog caller that the report was saved.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
