// Stand-in for the outside owner-drawn menu library (namespaces ActiproSoftware.OwnerDrawMenu and
// ActiproSoftware.WinUICore): context menus and menu items that carry an image index and a tag.
// Both namespaces are needed by the callers; the WinUICore types are thin subclasses of the
// OwnerDrawMenu ones.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.OwnerDrawMenu
{
	public class OwnerDrawContextMenu : ContextMenu
	{
		public OwnerDrawContextMenu()
		{
		}

		public OwnerDrawContextMenu(ImageList imageList)
		{
			ImageList = imageList;
		}

		public ImageList ImageList { get; set; }
	}

	public class OwnerDrawMenuItem : MenuItem
	{
		/// <summary>A text of "-" makes a separator, as with any menu item.</summary>
		public OwnerDrawMenuItem(string text) : base(text)
		{
			ImageIndex = -1;
		}

		public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
		{
			ImageIndex = imageIndex;
			Tag = tag;
		}

		public OwnerDrawMenuItem(string text, bool isChecked, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
		{
			ImageIndex = -1;
			Checked = isChecked;
			Tag = tag;
		}

		public int ImageIndex { get; set; }
	}
}

namespace ActiproSoftware.WinUICore
{
	public class OwnerDrawContextMenu : ActiproSoftware.OwnerDrawMenu.OwnerDrawContextMenu
	{
	}

	public class OwnerDrawMenuItem : ActiproSoftware.OwnerDrawMenu.OwnerDrawMenuItem
	{
		public OwnerDrawMenuItem(string text) : base(text)
		{
		}

		public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, imageIndex, onClick, shortcut, tag)
		{
		}
	}
}
