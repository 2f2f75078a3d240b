/*
 * Shows one tip at a time from a fixed list. The current position and the "show at startup" flag
 * live in the Configuration object taken from the owner. The constructor already advances the
 * position once, so each opening starts one tip further on. OnClosed writes both values back and
 * calls Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Shows one tip at a time, starting after the one shown last; the position and the
	/// "show at startup" choice are kept in the settings.
	/// </summary>
	internal class TipOfTheDayForm : Form
	{
		private static readonly string[] tips = new string[]
		{
			"Press Ctrl+Shift+B to compile the active template and F5 to run it.",
			"Press F7 to see the template source, F8 to see its output.",
			"Press Ctrl+Tab to switch to the document you used before.",
			"Press Ctrl+M to collapse or expand the region at the caret.",
			"Press F4 to show the template's properties.",
			"Tools > Options holds the editor and start-up settings."
		};

		private Configuration configuration;
		private Label tipLabel = new Label();
		private CheckBox showAtStartupCheckBox = new CheckBox();

		public TipOfTheDayForm(MainForm owner)
		{
			this.configuration = owner.CurrentConfiguration();
			this.tipLabel.SetBounds(12, 12, 336, 80);
			this.showAtStartupCheckBox.Text = "Show tips at startup";
			this.showAtStartupCheckBox.Checked = configuration.ShowTipOfTheDayAtStartup;
			this.showAtStartupCheckBox.SetBounds(12, 104, 170, 20);
			Button nextButton = new Button();
			nextButton.Text = "Next Tip";
			nextButton.SetBounds(192, 102, 75, 23);
			// This button has no DialogResult, so clicking it only changes the tip and leaves the
			// form open.
			nextButton.Click += new EventHandler(this.ShowNextTip);
			Button closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.DialogResult = DialogResult.OK;
			closeButton.SetBounds(273, 102, 75, 23);
			this.Controls.AddRange(new Control[] { this.tipLabel, this.showAtStartupCheckBox, nextButton, closeButton });
			this.AcceptButton = closeButton;
			// Enter and Esc both act as Close, so every way of closing runs OnClosed and keeps the
			// checkbox choice.
			this.CancelButton = closeButton;
			this.ClientSize = new Size(360, 136);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Tip of the Day";
			// Called here so the label is filled before the form is shown. This is also why the
			// stored index moves on each time the form opens.
			ShowNextTip(this, EventArgs.Empty);
		}

		private void ShowNextTip(object sender, EventArgs e)
		{
			// Advances and wraps inside the array; Math.Max keeps a negative stored value from
			// producing a negative index. With 6 tips, a stored 5 gives (5+1)%6 = 0, and a stored
			// 10 gives 11%6 = 5.
			configuration.TipOfTheDayIndex = (Math.Max(0, configuration.TipOfTheDayIndex) + 1) % tips.Length;
			this.tipLabel.Text = tips[configuration.TipOfTheDayIndex];
		}

		protected override void OnClosed(EventArgs e)
		{
			// Copied back only at close, so toggling the checkbox has no effect until the form is
			// closed.
			configuration.ShowTipOfTheDayAtStartup = this.showAtStartupCheckBox.Checked;
			configuration.Save();
			base.OnClosed(e);
		}
	}
}
