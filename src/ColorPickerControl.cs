/*
 * A button-derived control that draws a color swatch with its name or RGB text plus a drop-down
 * arrow, and opens a popup color picker when clicked. Choosing a color in the popup sets Color,
 * which repaints the control and raises ColorChanged. All drawing is done in OnPaint, and OnResize
 * holds the height at 21 pixels to match the fixed button geometry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using ActiproSoftware.WinUICore;

/// <summary>
/// Summary description for ColorPickerControl.
/// </summary>
internal class ColorPickerControl : Button
{
	private StandardColorPickerPopup _colorPickerPopup;
	public event EventHandler ColorChanged;

	private Color _color = Color.Red;

	public ColorPickerControl()
	{
		BackColor = SystemColors.Window;
		Text = null;
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
	}

	private void ColorPickerPopup_SelectedColorChanged(object sender, EventArgs e)
	{
		Color = _colorPickerPopup.SelectedColor;
	}

	public Color Color
	{
		get
		{
			return _color;
		}

		set
		{
			// Equal values are ignored, so setting the current color neither repaints nor raises
			// ColorChanged.
			if (_color != value)
			{
				_color = value;

				Invalidate();

				OnColorChanged(EventArgs.Empty);
			}
		}
	}
	protected override void OnClick(EventArgs e)
	{
		// The popup is created and subscribed only once and then reused, so the handler is
		// attached a single time.
		if (_colorPickerPopup == null)
		{
			_colorPickerPopup = new StandardColorPickerPopup();
			_colorPickerPopup.SelectedColorChanged += new EventHandler(ColorPickerPopup_SelectedColorChanged);
		}

		// Placed at the control's bottom-left corner in screen coordinates, so it drops down below
		// the control.
		_colorPickerPopup.DesktopLocation = this.PointToScreen(new Point(ClientRectangle.Left, ClientRectangle.Bottom));
		_colorPickerPopup.ShowPopup(this, true);

		base.OnClick(e);
	}

	protected virtual void OnColorChanged(EventArgs e)
	{
		if (ColorChanged != null)
		{
			ColorChanged(this, e);
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);

		Graphics g = e.Graphics;
		g.FillRectangle(SystemBrushes.Window, ClientRectangle);
		ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);

		const int buttonSize = 17;

		Rectangle buttonRect = new Rectangle(
				ClientRectangle.Right - (buttonSize + 2),
				ClientRectangle.Top + 2,
				buttonSize,
				ClientRectangle.Height - 4);

		int bump = 0;

		// The pressed look shows while the left button is down over the control; the arrow then
		// shifts by 1 pixel.
		if (Control.MouseButtons == MouseButtons.Left && RectangleToScreen(ClientRectangle).Contains(Control.MousePosition))
		{
			// draw down
			g.FillRectangle(SystemBrushes.Control, buttonRect);
			g.DrawRectangle(SystemPens.ControlDark, buttonRect.Left, buttonRect.Top, buttonRect.Width - 1, buttonRect.Height - 1);
			bump = 1;
		}
		else
		{
			// draw up normally
			g.FillRectangle(SystemBrushes.Control, buttonRect);
			ControlPaint.DrawBorder3D(g, buttonRect, Border3DStyle.Raised);
		}

		int lineX = buttonRect.Left + bump + 5;
		// With height 21, buttonRect is 17 high starting at y = 2, so lineY = 2 + (17 − 4) / 2 =
		// 8; the lines below draw rows 7, 5 and 3 pixels wide and a stem.
		int lineY = buttonRect.Top + bump + (buttonRect.Height - 4) / 2;
		g.DrawLine(SystemPens.ControlText, new Point(lineX, lineY), new Point(lineX + 6, lineY));
		g.DrawLine(SystemPens.ControlText, new Point(lineX + 1, lineY + 1), new Point(lineX + 5, lineY + 1));
		g.DrawLine(SystemPens.ControlText, new Point(lineX + 2, lineY + 2), new Point(lineX + 4, lineY + 2));
		g.DrawLine(SystemPens.ControlText, new Point(lineX + 3, lineY + 2), new Point(lineX + 3, lineY + 3));

		if (Focused)
		{
			Rectangle highlightArea = ClientRectangle;
			highlightArea.Inflate(-3, -3);
			highlightArea.Width = buttonRect.Left - highlightArea.Left - 1;
			g.FillRectangle(SystemBrushes.Highlight, highlightArea);
		}

		Rectangle colorRect = ClientRectangle;
		colorRect.Inflate(-4, -4);
		colorRect.Width = colorRect.Height;
		using (SolidBrush brush = new SolidBrush(_color))
			g.FillRectangle(brush, colorRect);
		g.DrawRectangle(SystemPens.ControlText, colorRect.Left, colorRect.Top, colorRect.Width - 1, colorRect.Height - 1);

		// For example, Color.FromArgb(255, 128, 0) shows "255,128,0", Color.Empty shows "(None)"
		// and a named color such as Red shows its name.
		string text = _color.R + "," + _color.G + "," + _color.B;

		if (_color == Color.Empty)
			text = "(None)";
        else if (_color.IsNamedColor)
            text = _color.Name;

		StringFormat format = new StringFormat(StringFormat.GenericTypographic);
		format.LineAlignment = StringAlignment.Center;

		colorRect = new Rectangle(
			colorRect.Right + 4,
			ClientRectangle.Top,
			ClientRectangle.Width - colorRect.Right - 20,
			ClientRectangle.Height);

		g.DrawString(text,
			Font,
			Focused ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
			colorRect,
			format);
		format.Dispose();
	}

	protected override void OnResize(EventArgs e)
	{
		// The assignment triggers a second resize, which then reaches base.OnResize.
		if (this.Height != 21)
			this.Height = 21;
		else
			base.OnResize(e);
	}
}
