// Stand-in for the outside licence service (namespace CodeSmith.Engine): it grants nothing. No
// feature is allowed, no trial is running, no key is made and any key entered is refused.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CodeSmith.Engine
{
	public class CodeSmithLicense
	{
		public static bool AllowProfessionalFeature
		{
			get { return false; }
		}

		public static bool IsTrial
		{
			get { return false; }
		}

		/// <summary>
		/// Registration is offered, so the dialog can be reached; it accepts no key.
		/// </summary>
		public static bool IsRegistrationAllowed()
		{
			return true;
		}

		public static void ShowRegistrationDialog()
		{
			using (Form form = new Form())
			{
				form.Text = "Registration";
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(360, 110);
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				Label label = new Label();
				label.Text = "Registration key:";
				label.SetBounds(10, 14, 340, 20);
				TextBox keyBox = new TextBox();
				keyBox.SetBounds(10, 36, 340, 22);
				Button okButton = new Button();
				okButton.Text = "OK";
				okButton.SetBounds(190, 72, 75, 25);
				Button cancelButton = new Button();
				cancelButton.Text = "Cancel";
				cancelButton.SetBounds(275, 72, 75, 25);
				cancelButton.DialogResult = DialogResult.Cancel;
				okButton.Click += delegate
				{
					MessageBox.Show(form, "The registration key was not accepted.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				};
				form.Controls.AddRange(new Control[] { label, keyBox, okButton, cancelButton });
				form.AcceptButton = okButton;
				form.CancelButton = cancelButton;
				form.ShowDialog();
			}
		}
	}

	public class FeatureNotAllowedException : Exception
	{
		public FeatureNotAllowedException(string feature, string reason) : base(feature + ": " + reason)
		{
		}
	}

	public class DidNotAcceptTrialException : Exception
	{
	}
}
