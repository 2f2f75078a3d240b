/*
 * Base for owner-drawn status-bar panels; RefreshParent repaints the whole parent bar immediately,
 * so the panel must already belong to one.
 */
using System.Windows.Forms;

internal abstract class StatusPanelBase : StatusBarPanel
{
	#region Overrides

	public abstract void OnDrawItem(StatusBarDrawItemEventArgs e);

	#endregion

	#region Protected Methods

	protected void RefreshParent()
	{
		System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, Parent.Width, Parent.Height);
		Parent.Invalidate(rect);
		Parent.Refresh();
	}

	#endregion
}
