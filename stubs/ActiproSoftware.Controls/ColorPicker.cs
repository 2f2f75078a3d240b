// Stand-in for the outside UI core library (namespaces ActiproSoftware.WinUICore and
// ActiproSoftware.WinUICore.Input): a popup of standard colours, and the modifier-key flags.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore.Input
{
	[Flags]
	public enum ModifierKeys
	{
		None = 0,
		Shift = 1,
		Control = 2,
		Alt = 4
	}
}

namespace ActiproSoftware.WinUICore
{
	/// <summary>
	/// A borderless popup with a grid of standard colours. A click on a swatch sets SelectedColor,
	/// raises SelectedColorChanged and closes the popup; the popup also closes when it loses focus.
	/// </summary>
	public class StandardColorPickerPopup : Form
	{
		private const int Columns = 8, Cell = 18, Pad = 4;
		private static readonly int[] Palette =
		{
			0x000000, 0x993300, 0x333300, 0x003300, 0x003366, 0x000080, 0x333399, 0x333333,
			0x800000, 0xFF6600, 0x808000, 0x008000, 0x008080, 0x0000FF, 0x666699, 0x808080,
			0xFF0000, 0xFF9900, 0x99CC00, 0x339966, 0x33CCCC, 0x3366FF, 0x800080, 0x969696,
			0xFF00FF, 0xFFCC00, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x00CCFF, 0x993366, 0xC0C0C0,
			0xFF99CC, 0xFFCC99, 0xFFFF99, 0xCCFFCC, 0xCCFFFF, 0x99CCFF, 0xCC99FF, 0xFFFFFF
		};
		private Color selectedColor = Color.Empty;

		public event EventHandler SelectedColorChanged;

		public StandardColorPickerPopup()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = SystemColors.Control;
			DoubleBuffered = true;
			int rows = (Palette.Length + Columns - 1) / Columns;
			ClientSize = new Size(Columns * Cell + 2 * Pad, rows * Cell + 2 * Pad);
		}

		public Color SelectedColor
		{
			get { return selectedColor; }
			set
			{
				if (selectedColor != value)
				{
					selectedColor = value;
					Invalidate();
					if (SelectedColorChanged != null)
						SelectedColorChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>Shows the popup at DesktopLocation, owned by the form of the given control.</summary>
		public void ShowPopup(Control owner, bool focusPopup)
		{
			Form ownerForm = owner == null ? null : owner.FindForm();
			if (ownerForm != null && ownerForm != this)
				Owner = ownerForm;
			Location = DesktopLocation;
			Show();
			if (focusPopup)
				Activate();
		}

		private static Color ColorAt(int index)
		{
			return Color.FromArgb(255, Color.FromArgb(Palette[index]));
		}

		private Rectangle CellBounds(int index)
		{
			return new Rectangle(Pad + index % Columns * Cell, Pad + index / Columns * Cell, Cell, Cell);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			for (int i = 0; i < Palette.Length; i++)
			{
				Rectangle r = CellBounds(i);
				r.Inflate(-2, -2);
				using (SolidBrush brush = new SolidBrush(ColorAt(i)))
					e.Graphics.FillRectangle(brush, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r);
				if (ColorAt(i).ToArgb() == selectedColor.ToArgb() && !selectedColor.IsEmpty)
				{
					r.Inflate(1, 1);
					e.Graphics.DrawRectangle(SystemPens.Highlight, r);
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			for (int i = 0; i < Palette.Length; i++)
			{
				if (CellBounds(i).Contains(e.Location))
				{
					Hide();
					SelectedColor = ColorAt(i);
					return;
				}
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			Hide();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				Hide();
		}
	}
}
