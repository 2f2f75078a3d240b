// Stand-in for the outside tab strip library (namespace ActiproSoftware.TabStripPanel): a flat,
// high-contrast strip of tabs, each with a text and an image; a click selects a tab.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.TabStripPanel
{
	public class TabStripPanelItem
	{
		public TabStripPanelItem(string text, int imageIndex)
		{
			Text = text;
			ImageIndex = imageIndex;
		}

		public string Text { get; set; }

		public int ImageIndex { get; set; }
	}

	public class TabStripPanelItemCollection
	{
		private readonly List<TabStripPanelItem> items = new List<TabStripPanelItem>();
		private readonly HighContrastTabStripPanel owner;

		internal TabStripPanelItemCollection(HighContrastTabStripPanel owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TabStripPanelItem this[int index]
		{
			get { return items[index]; }
		}

		public int Add(TabStripPanelItem item)
		{
			items.Add(item);
			owner.ItemsChanged();
			return items.Count - 1;
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
			owner.ItemsChanged();
		}
	}

	/// <summary>
	/// Setting SelectedIndex, SelectNext and SelectPrevious select without raising AfterSelect;
	/// AfterSelect is raised when the user clicks a tab other than the selected one.
	/// </summary>
	public class HighContrastTabStripPanel : Control
	{
		private int selectedIndex = -1;

		public event EventHandler AfterSelect;

		public HighContrastTabStripPanel()
		{
			Items = new TabStripPanelItemCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Control;
		}

		public TabStripPanelItemCollection Items { get; private set; }

		public ImageList ImageList { get; set; }

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= Items.Count)
					throw new ArgumentOutOfRangeException("value");
				selectedIndex = value;
				Invalidate();
			}
		}

		public void SelectNext()
		{
			if (Items.Count > 0)
				SelectedIndex = (selectedIndex + 1) % Items.Count;
		}

		public void SelectPrevious()
		{
			if (Items.Count > 0)
				SelectedIndex = selectedIndex <= 0 ? Items.Count - 1 : selectedIndex - 1;
		}

		internal void ItemsChanged()
		{
			if (selectedIndex >= Items.Count)
				selectedIndex = Items.Count - 1;
			else if (selectedIndex < 0 && Items.Count > 0)
				selectedIndex = 0;
			Invalidate();
		}

		private Rectangle TabBounds(Graphics g, int index)
		{
			int x = 4;
			for (int i = 0; ; i++)
			{
				TabStripPanelItem item = Items[i];
				int width;
				// Measured in bold, the font of the selected tab, so every tab keeps its width.
				using (Font bold = new Font(Font, FontStyle.Bold))
					width = TextRenderer.MeasureText(g, item.Text, bold).Width + 12;
				if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
					width += ImageList.ImageSize.Width + 2;
				if (i == index)
					return new Rectangle(x, 0, width, Height - 3);
				x += width;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			g.DrawLine(SystemPens.ControlText, 0, 0, Width, 0);
			for (int i = 0; i < Items.Count; i++)
			{
				TabStripPanelItem item = Items[i];
				Rectangle r = TabBounds(g, i);
				bool selected = i == selectedIndex;
				g.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, r);
				g.DrawRectangle(selected ? SystemPens.ControlText : SystemPens.ControlDark, r);
				int x = r.X + 6;
				if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
				{
					ImageList.Draw(g, x, r.Y + (r.Height - ImageList.ImageSize.Height) / 2, item.ImageIndex);
					x += ImageList.ImageSize.Width + 2;
				}
				using (Font font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular))
					TextRenderer.DrawText(g, item.Text, font, new Rectangle(x, r.Y, r.Right - x, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			using (Graphics g = CreateGraphics())
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (TabBounds(g, i).Contains(e.Location) && i != selectedIndex)
					{
						SelectedIndex = i;
						if (AfterSelect != null)
							AfterSelect(this, EventArgs.Empty);
						return;
					}
				}
			}
		}
	}
}
