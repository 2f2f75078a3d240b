/*
 * Keeps three counters for a status bar panel, labelled "Ln", "Col" and "Ch", and draws them
 * itself. Each property setter stores one value and calls RefreshParent. SetCounts stores all
 * three with a single RefreshParent call. OnDrawItem draws a border, then the three labels side by
 * side.
 */
using System.Drawing;
using System.Windows.Forms;

internal class CountStatusPanel : StatusPanelBase
{
	private int _line = 1;
	private int _column = 1;
	private int _character = 1;

	public CountStatusPanel()
	{}
	
	public int FirstCount
	{
		get { return _line; }
		set
		{
		    _line = value;
		    RefreshParent();
		}
	}

	public int SecondCount
	{
		get { return _column; }
		set
		{
		    _column = value;
		    RefreshParent();
		}
	}

	public int ThirdCount
	{
		get { return _character; }
		set
		{
		    _character = value;
		    RefreshParent();
		}
	}

	public void SetCounts(int line, int column, int character)
	{
		_line = line;
		_column = column;
		_character = character;
		RefreshParent();
	}

        public override void OnDrawItem(StatusBarDrawItemEventArgs e)
	{
		Rectangle r = e.Bounds;
		// The rectangle is shrunk so the border's right and bottom edges stay inside the item
		// bounds; GDI+ draws a rectangle one pixel wider and taller than its size.
		r.Width -= 1; r.Height -= 2;
		Graphics g = e.Graphics;
		g.DrawRectangle(SystemPens.ControlDark, r);

		StringFormat format = new StringFormat();
		format.LineAlignment = StringAlignment.Center;
		format.FormatFlags = StringFormatFlags.NoWrap;

		// Splits the panel width, minus the margins, into three equal columns. For example, a
		// Width of 160 gives 50, so the labels start at X+5, X+55 and X+105.
		int width =  (Width - 10)/3;

		r = e.Bounds;
		r.X += 5;
		g.DrawString(string.Format("Ln: {0}",FirstCount), Parent.Font, SystemBrushes.ControlText, r, format);
		r.X+=width;
		g.DrawString(string.Format("Col: {0}",SecondCount), Parent.Font, SystemBrushes.ControlText, r, format);
		r.X+=width;
		g.DrawString(string.Format("Ch: {0}",ThirdCount), Parent.Font, SystemBrushes.ControlText, r, format);
		format.Dispose();
	}
}
