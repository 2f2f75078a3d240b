/*
 * A status bar that paints itself with double buffering. OnPaint works out each panel's rectangle
 * from left to right and passes it to OnDrawItem. OnDrawItem lets a StatusPanelBase draw itself,
 * or else draws a border and the panel's text aligned as the panel asks. The sizing grip is turned
 * on only while the bar is narrower than the screen's working area, and WndProc reports the bar's
 * right edge as a bottom-right resize area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

internal class OwnerDrawStatusBar : StatusBar {
	public OwnerDrawStatusBar() {
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		// The height is the font height plus 7 pixels of padding.
		this.Size = new Size(Width, FontHeight + 7);
	}

	protected override void OnDrawItem(StatusBarDrawItemEventArgs e) {
		base.OnDrawItem(e);

		//If a custom StatusBar Panel handles its own drawing, then dont draw anything
		if(e.Panel is StatusPanelBase) ((StatusPanelBase)e.Panel).OnDrawItem(e);
		else {
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.NoWrap;

			StatusBarPanel panel = e.Panel;

			if(panel.Alignment == HorizontalAlignment.Center) format.Alignment = StringAlignment.Center;
			else if(panel.Alignment == HorizontalAlignment.Left) format.Alignment = StringAlignment.Near;
			else format.Alignment = StringAlignment.Far;
			Rectangle rect = e.Bounds;
			// DrawRectangle draws one pixel past the given width and height, so the rectangle is
			// reduced to keep the outline inside the panel.
			rect.Width -= 1;
			rect.Height -= 2;
			Graphics g = e.Graphics;
			g.DrawRectangle(SystemPens.ControlDark, rect);
			g.DrawString(panel.Text, this.Font, SystemBrushes.ControlText, e.Bounds, format);
			format.Dispose();
		}
	}

	protected override void OnPaint(PaintEventArgs e) {
		// Mono's own painting has already drawn the owner-draw panels and the grip.
		if(Type.GetType("Mono.Runtime") != null) {
			base.OnPaint(e);
			return;
		}
		int left = 0;
		for (int i=0;i<Panels.Count;i++){
			// Each panel gets its width minus 2 as a gap; for widths 100 and 50 the rectangles
			// start at x 0 with width 98 and at x 100 with width 48.
			Rectangle rect = new Rectangle(left,3, Panels[i].Width-2,Height-2);
			OnDrawItem(new StatusBarDrawItemEventArgs(e.Graphics,Font,rect,i,DrawItemState.Default,Panels[i]));	
			left += Panels[i].Width;				
		}

		if(SizingGrip) {
			// The grip is 16 by 16 pixels, one pixel in from the bottom-right corner.
			Rectangle r = new Rectangle(Width - 17, Height - 17, 16, 16);
			ControlPaint.DrawSizeGrip(e.Graphics, SystemColors.Control, r);
		}

		base.OnPaint (e);
	}

	protected override void OnResize(EventArgs e) {
		// When the bar is as wide as the working area or wider, as on a maximized form, the grip
		// is hidden.
		if(SystemInformation.WorkingArea.Width <= this.Width) this.SizingGrip = false;
		else this.SizingGrip = true;

		base.OnResize(e);
	}

	protected override void WndProc(ref Message m) {
		if(this.Dock == DockStyle.Bottom && this.SizingGrip) {
			switch(m.Msg) {
				case 0x5 : // Message.WM_SIZE
					// The whole bar is invalidated on resize so that panel borders and the grip
					// don't leave old pixels behind.
					this.Invalidate();
					break;
				case 0x84 : // Message.WM_NCHITTEST
					// LParam holds screen coordinates with x in the low word; only x is checked,
					// against the rightmost 12 pixels of the bar's bounds.
					Point pos = this.FindForm().PointToClient(new Point((int)m.LParam));
					int x = pos.X;
					Rectangle bounds = this.Bounds;
					if(x >= bounds.X + bounds.Width - 12 && x <= bounds.X + bounds.Width) {
						m.Result = new IntPtr(0x11); // HTBOTTOMRIGHT
						// Returning here skips base.WndProc so the hit-test result set above is
						// kept.
						return;
					}
					break;
			}
		}

		base.WndProc (ref m);
	}
}
