using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	public class MainWindowTests
	{
		/// <summary>
		/// The window joins its menus, toolbar, status bar and the four tool windows, each holding
		/// its panel, and closes again.
		/// </summary>
		[Fact]
		public void MainWindowShowsMenusToolBarStatusBarAndToolWindows()
		{
			MainForm form = MainWindow.Create();
			try
			{
				Assert.True(form.Visible);
				Assert.Equal(6, form.Menu.MenuItems.Count);
				Assert.Equal(27, ((ToolBar)MainWindow.GetField(form, "mainToolBar")).Buttons.Count);
				StatusBar statusBar = (StatusBar)MainWindow.GetField(form, "statusBar");
				Assert.Same(form, statusBar.FindForm());
				Assert.True(statusBar.Panels.Count >= 3);

				// The data-source window is the one the default layout auto-hides.
				string[] windows = { "TemplateExplorerWindow", "PropertyGridWindow", "OutputToolWindow", "DataSourceExplorerWindow" };
				string[] panels = { "CodeTemplateExplorerPanel", "EnhancedPropertyGridControl", "ResultsPanel", "DataSourceExplorerPanel" };
				for (int i = 0; i < windows.Length; i++)
				{
					DWToolWindow window = (DWToolWindow)MainWindow.GetField(form, windows[i]);
					Assert.Equal(panels[i], window.Child.GetType().Name);
					Assert.Equal(i < 3 ? DWToolWindowState.Docked : DWToolWindowState.AutoHide, window.State);
					if (i < 3)
						Assert.Same(form, window.Child.FindForm());
				}
			}
			finally
			{
				form.Close();
				Application.DoEvents();
			}
			Assert.True(form.IsDisposed);
		}
	}
}
