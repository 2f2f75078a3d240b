using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CodeSmith.Gui
{
	/// <summary>
	/// A writer that appends to a text box. It may be written from any thread: off the box's
	/// thread the text is queued to it, in order.
	/// </summary>
	public class TextBoxWriter : TextWriter
	{
		private TextBox textBox;

		public TextBoxWriter(TextBox textBox)
		{
			this.textBox = textBox;
			this.CoreNewLine = "\r\n".ToCharArray();
		}

		public override Encoding Encoding
		{
			get { return Encoding.Unicode; }
		}

		public override void Write(char value)
		{
			this.Write(value.ToString());
		}

		public override void Write(char[] buffer, int index, int count)
		{
			this.Write(new string(buffer, index, count));
		}

		public override void Write(string value)
		{
			if (string.IsNullOrEmpty(value) || this.textBox.IsDisposed)
				return;

			if (this.textBox.InvokeRequired)
				this.textBox.BeginInvoke(new Action<string>(this.Append), value);
			else
				this.Append(value);
		}

		private void Append(string value)
		{
			if (!this.textBox.IsDisposed)
				this.textBox.AppendText(value);
		}
	}
}
