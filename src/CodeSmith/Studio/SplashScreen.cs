using System.Drawing;
using System.Windows.Forms;

namespace CodeSmith.Studio
{
	/// <summary>
	/// The start-up window shown while the main window is built; the main window closes it.
	/// </summary>
	internal class SplashScreen : Form
	{
		private static SplashScreen instance = null;

		private SplashScreen()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);
			label.Text = "CodeSmith Studio\n" + Application.ProductVersion;
			label.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(label);
			this.ClientSize = new Size(360, 160);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		public static void LaunchSplash()
		{
			if (instance == null)
			{
				instance = new SplashScreen();
				instance.Show();
				instance.Refresh();
			}
		}

		/// <summary>
		/// The open splash window, or null.
		/// </summary>
		public static Form GetInstance()
		{
			return instance;
		}

		public static void CloseForm()
		{
			if (instance != null)
			{
				instance.Close();
				instance = null;
			}
		}
	}
}
