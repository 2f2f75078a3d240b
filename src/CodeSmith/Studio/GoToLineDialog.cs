using System;
using System.Drawing;
using System.Windows.Forms;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Asks for a line number between 1 and the document's line count.
	/// </summary>
	internal class GoToLineDialog : Form
	{
		private NumericUpDown lineNumberUpDown = new NumericUpDown();

		public GoToLineDialog(int lineCount)
		{
			Label label = new Label();
			label.Text = "Line number (1 - " + Math.Max(1, lineCount) + "):";
			label.SetBounds(8, 10, 220, 16);
			this.lineNumberUpDown.Minimum = 1;
			this.lineNumberUpDown.Maximum = Math.Max(1, lineCount);
			this.lineNumberUpDown.SetBounds(8, 30, 220, 20);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(72, 62, 75, 23);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(153, 62, 75, 23);
			this.Controls.AddRange(new Control[] { label, this.lineNumberUpDown, okButton, cancelButton });
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.ClientSize = new Size(236, 94);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Go To Line";
		}

		/// <summary>
		/// A value outside 1 to the line count is moved to the nearest end of that range.
		/// </summary>
		public int LineNumber
		{
			get { return (int)this.lineNumberUpDown.Value; }
			set { this.lineNumberUpDown.Value = Math.Max(this.lineNumberUpDown.Minimum, Math.Min(this.lineNumberUpDown.Maximum, value)); }
		}
	}
}
