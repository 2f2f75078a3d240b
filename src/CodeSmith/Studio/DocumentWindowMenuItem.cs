using System.Windows.Forms;
using ActiproSoftware.DockableWindow;

namespace CodeSmith.Studio
{
	/// <summary>
	/// An entry of the Window menu's list of open documents: its text is the position followed by
	/// the window's title, and a click activates the window.
	/// </summary>
	internal class DocumentWindowMenuItem : MenuItem
	{
		private DWDocumentWindow documentWindow = null;

		public void SetDocumentWindow(int number, DWDocumentWindow window)
		{
			this.documentWindow = window;
			this.Text = "&" + number.ToString() + " " + window.Text;
		}

		public DWDocumentWindow GetDocumentWindow()
		{
			return this.documentWindow;
		}
	}
}
