/*
 * A fixed-size modal form that collects three strings: an assembly name, a namespace and a type
 * name. It lays out one caption and one text box per row. OK and Cancel close it with their dialog
 * result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Asks for the assembly name, the namespace and the type name under which the active template
	/// is compiled to an assembly.
	/// </summary>
	internal class CompileToAssemblyDialog : Form
	{
		/// <summary>
		/// Public, so the three typed values can be read from outside the form once it has closed.
		/// </summary>
		public TextBox AssemblyNameTextBox = new TextBox();
		public TextBox NamespaceTextBox = new TextBox();
		public TextBox TypeNameTextBox = new TextBox();

		public CompileToAssemblyDialog()
		{
			string[] captions = new string[] { "Assembly name:", "Namespace:", "Type name:" };
			// Paired with captions by index. Adding a field means adding to both arrays, because
			// the loop runs to boxes.Length and indexes captions with the same i.
			TextBox[] boxes = new TextBox[] { AssemblyNameTextBox, NamespaceTextBox, TypeNameTextBox };
			for (int i = 0; i < boxes.Length; i++)
			{
				Label label = new Label();
				label.Text = captions[i];
				// Rows sit 28 px apart, and each box is 2 px higher than its label so the text
				// lines up. For example, row i = 2 puts the label at y = 68 and the box at y = 66.
				label.SetBounds(8, 12 + i * 28, 100, 16);
				boxes[i].SetBounds(112, 10 + i * 28, 220, 20);
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
			}
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			// Cancel ends at x = 332, the right edge of the text boxes. y = 96 is below the last
			// box, which ends at 86.
			okButton.SetBounds(176, 96, 75, 23);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(257, 96, 75, 23);
			this.Controls.Add(okButton);
			this.Controls.Add(cancelButton);
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.ClientSize = new Size(340, 128);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Compile To Assembly";
		}
	}
}
