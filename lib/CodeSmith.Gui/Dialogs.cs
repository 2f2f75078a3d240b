/*
 * Builds small modal dialogs on one shared layout helper: an error report with optional details, a
 * message box with a "don't ask again" check box, and an about box. Each dialog form creates a
 * MessageLayout in its constructor and adds its buttons and any extra control in the panel's
 * middle row. A static Show method then passes the form to ShowModal, which shows it and disposes
 * it. The form is sized to the panel's preferred size when it loads, and again whenever a dialog
 * changes what is visible.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CodeSmith.Gui
{
	/// <summary>
	/// Lays out the common part of the message dialogs: an icon, the message and a row of buttons
	/// at the bottom right.
	/// </summary>
	internal class MessageLayout
	{
		/// <summary>
		/// Three rows by two columns: the icon and message in row 0, an optional extra control in
		/// row 1, and the button row spanning both columns in row 2. Callers add to row 1
		/// themselves.
		/// </summary>
		public readonly TableLayoutPanel Panel;
		/// <summary>
		/// Flows right to left, so the first button added sits at the far right.
		/// </summary>
		public readonly FlowLayoutPanel Buttons;
		private Form form;

		public MessageLayout(Form form, string caption, string message, Icon icon)
		{
			form.Text = caption;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterParent;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.ShowInTaskbar = false;
			// Sizing waits for Load because buttons and extra controls are added after this
			// constructor returns, so the contents are complete only then.
			form.Load += new EventHandler(this.Form_Load);
			this.form = form;

			this.Panel = new TableLayoutPanel();
			this.Panel.AutoSize = true;
			this.Panel.ColumnCount = 2;
			this.Panel.Padding = new Padding(8);

			PictureBox picture = new PictureBox();
			picture.Size = new Size(32, 32);
			picture.Image = icon.ToBitmap();
			picture.Margin = new Padding(3, 3, 12, 3);

			Label label = new Label();
			label.AutoSize = true;
			// The height limit of 0 is unbounded, so long messages wrap at 420 pixels and grow
			// downward; the minimum keeps short messages level with the 32-pixel icon.
			label.MaximumSize = new Size(420, 0);
			label.MinimumSize = new Size(260, 32);
			label.Text = message;

			this.Buttons = new FlowLayoutPanel();
			this.Buttons.AutoSize = true;
			this.Buttons.FlowDirection = FlowDirection.RightToLeft;
			this.Buttons.Anchor = AnchorStyles.Right;

			this.Panel.Controls.Add(picture, 0, 0);
			this.Panel.Controls.Add(label, 1, 0);
			// Row 1 is skipped here; it is left for a dialog's extra control such as the details
			// box or the check box.
			this.Panel.Controls.Add(this.Buttons, 0, 2);
			this.Panel.SetColumnSpan(this.Buttons, 2);
			form.Controls.Add(this.Panel);
		}

		/// <summary>
		/// Sizes the form to its contents.
		/// </summary>
		public void Fit()
		{
			// An empty proposed size lets the auto-sized panel report its natural size. The form
			// has a fixed border, so the user can't resize it and this call is what changes its
			// size.
			this.form.ClientSize = this.Panel.GetPreferredSize(Size.Empty);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			this.Fit();
		}

		/// <summary>
		/// Returns the button so callers can make it the accept or cancel button or hook its Click;
		/// a button with DialogResult.None does not close the form.
		/// </summary>
		public Button AddButton(string text, DialogResult result)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			this.Buttons.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Takes ownership of the form: it is disposed once ShowDialog returns, so callers must
		/// capture any state they need before then, for example in FormClosed. With no owner, the
		/// dialog is shown without a parent window.
		/// </summary>
		public static DialogResult ShowModal(Form form, IWin32Window owner)
		{
			using (form)
			{
				return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
			}
		}
	}

	/// <summary>
	/// An error message with its details (usually the exception text), shown on request.
	/// </summary>
	public class ErrorDialog : Form
	{
		private MessageLayout layout;
		private TextBox detailsTextBox;
		private Button detailsButton;

		private ErrorDialog(string caption, string message, string details)
		{
			this.layout = new MessageLayout(this, caption, message, SystemIcons.Error);
			// OK is both the accept and the cancel button, so Enter and Escape both close the
			// dialog with DialogResult.OK.
			Button ok = this.layout.AddButton("OK", DialogResult.OK);
			this.AcceptButton = ok;
			this.CancelButton = ok;

			// The details box is always created but starts hidden; when shown it fills row 1
			// across both columns.
			this.detailsTextBox = new TextBox();
			this.detailsTextBox.Multiline = true;
			this.detailsTextBox.ReadOnly = true;
			this.detailsTextBox.ScrollBars = ScrollBars.Both;
			this.detailsTextBox.WordWrap = false;
			this.detailsTextBox.Size = new Size(480, 200);
			this.detailsTextBox.Text = details;
			this.detailsTextBox.Visible = false;
			this.layout.Panel.Controls.Add(this.detailsTextBox, 0, 1);
			this.layout.Panel.SetColumnSpan(this.detailsTextBox, 2);

			if (!string.IsNullOrEmpty(details))
			{
				// DialogResult.None keeps the form open on click, and because OK was added first
				// this button sits to its left. It exists only when there are details, so the
				// click handler never sees a null button.
				this.detailsButton = this.layout.AddButton("Details >>", DialogResult.None);
				this.detailsButton.Click += new EventHandler(this.DetailsButton_Click);
			}
		}

		public static DialogResult Show(IWin32Window owner, string message, string details)
		{
			return Show(owner, "Error", message, details);
		}

		public static DialogResult Show(IWin32Window owner, string caption, string message, string details)
		{
			return MessageLayout.ShowModal(new ErrorDialog(caption, message, details), owner);
		}

		private void DetailsButton_Click(object sender, EventArgs e)
		{
			// Each click flips the visibility and the arrow label, then Fit grows or shrinks the
			// form to match.
			this.detailsTextBox.Visible = !this.detailsTextBox.Visible;
			this.detailsButton.Text = this.detailsTextBox.Visible ? "<< Details" : "Details >>";
			this.layout.Fit();
		}
	}

	/// <summary>
	/// The answer to a DontAskAgainMessageBox: the button pressed and the state of its check box.
	/// </summary>
	public class DontAskAgainDialogResult
	{
		private DialogResult dialogResult;
		private bool dontAskAgain;

		public DontAskAgainDialogResult(DialogResult dialogResult, bool dontAskAgain)
		{
			this.dialogResult = dialogResult;
			this.dontAskAgain = dontAskAgain;
		}

		public DialogResult DialogResult
		{
			get { return this.dialogResult; }
		}

		public bool DontAskAgain
		{
			get { return this.dontAskAgain; }
		}
	}

	/// <summary>
	/// A message box with a check box, labelled by the caller, by which the user asks not to be
	/// asked again.
	/// </summary>
	public class DontAskAgainMessageBox : Form
	{
		/// <summary>
		/// Read by Show in FormClosed, before ShowModal disposes the form.
		/// </summary>
		private CheckBox checkBox;

		private DontAskAgainMessageBox(string text, string checkBoxText, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			MessageLayout layout = new MessageLayout(this, caption, text, GetIcon(icon));

			this.checkBox = new CheckBox();
			this.checkBox.AutoSize = true;
			this.checkBox.Text = checkBoxText;
			// Column 1 places the check box under the message text rather than under the icon.
			layout.Panel.Controls.Add(this.checkBox, 1, 1);

			DialogResult[] results = GetResults(buttons);
			// The flow runs right to left, so the buttons are added last one first.
			for (int i = results.Length - 1; i >= 0; i--)
			{
				// Captions are the enum names, for example "Yes", "No" or "Retry".
				Button button = layout.AddButton(results[i].ToString(), results[i]);
				// MessageBoxDefaultButton values step by 0x100 (Button1 is 0, Button2 is 0x100,
				// Button3 is 0x200), so dividing gives the zero-based index into results. For
				// Button3 with YesNo no index matches, and no accept button is set.
				if (i == (int)defaultButton / 0x100)
					this.AcceptButton = button;
				// Escape maps to Cancel when the set has one, or to the lone OK button; for YesNo
				// and AbortRetryIgnore no cancel button is set.
				if (results[i] == DialogResult.Cancel || results.Length == 1)
					this.CancelButton = button;
			}
		}

		public static DontAskAgainDialogResult Show(IWin32Window owner, string text, string checkBoxText, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, checkBoxText, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DontAskAgainDialogResult Show(IWin32Window owner, string text, string checkBoxText, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			DontAskAgainMessageBox box = new DontAskAgainMessageBox(text, checkBoxText, caption, buttons, icon, defaultButton);
			bool dontAskAgain = false;
			// The check box state is captured while the form is still alive; the anonymous method
			// writes to the captured local, so the value survives the disposal in ShowModal.
			box.FormClosed += delegate { dontAskAgain = box.checkBox.Checked; };
			DialogResult result = MessageLayout.ShowModal(box, owner);
			return new DontAskAgainDialogResult(result, dontAskAgain);
		}

		/// <summary>
		/// Order matters: index 0 is the leftmost button and is the one
		/// MessageBoxDefaultButton.Button1 selects. MessageBoxButtons.OK and any unlisted value
		/// give the single OK button.
		/// </summary>
		private static DialogResult[] GetResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore:
					return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel:
					return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
				default:
					return new DialogResult[] { DialogResult.OK };
			}
		}

		/// <summary>
		/// Only three icons are told apart; every other MessageBoxIcon value, including None, shows
		/// the information icon.
		/// </summary>
		private static Icon GetIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error:
					return SystemIcons.Error;
				case MessageBoxIcon.Question:
					return SystemIcons.Question;
				case MessageBoxIcon.Warning:
					return SystemIcons.Warning;
				default:
					return SystemIcons.Information;
			}
		}
	}

	/// <summary>
	/// The program's title, version and copyright, read from the entry assembly.
	/// </summary>
	public class About : Form
	{
		public About()
		{
			// GetEntryAssembly can return null, for example when called from unmanaged code; the
			// assembly running this code is used instead.
			Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
			AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
			// An absent or empty title falls back to the assembly's simple name, which also forms
			// the caption "About " plus the name.
			string name = title != null && title.Title.Length > 0 ? title.Title : assembly.GetName().Name;

			string text = name + "\r\nVersion " + assembly.GetName().Version;
			if (copyright != null)
				text += "\r\n" + copyright.Copyright;
			text += "\r\n\r\nRuntime " + Environment.Version;

			MessageLayout layout = new MessageLayout(this, "About " + name, text, SystemIcons.Information);
			Button ok = layout.AddButton("OK", DialogResult.OK);
			this.AcceptButton = ok;
			this.CancelButton = ok;
		}
	}
}
