// Stand-in for the outside docking-window library (namespace ActiproSoftware.DockableWindow):
// enumerations, event arguments, delegates and the keyed window collections.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.DockableWindow
{
	/// <summary>Docked is 3 (the callers name that value); Hidden is the state of a window not shown.</summary>
	public enum DWToolWindowState
	{
		Hidden = 0,
		AutoHide = 1,
		Floating = 2,
		Docked = 3
	}

	public enum DWMenuType
	{
		ToolWindowTabMenu = 1,
		TabGroupMenu = 2,
		DocumentWindowAreaMenu = 3,
		DocumentTabGroupMenu = 4,
		AutoHideWindowMenu = 7
	}

	[Flags]
	public enum DWMenuItemTypes
	{
		None = 0,
		NewItem = 1,
		NewFolderItem = 2,
		NewTabItem = 4,
		NewTabGroupItem = 8,
		NewVerticalTabGroupItem = 16,
		NewTabOnTabItem = 32,
		NewVerticalTabGroupOnDropTargetItem = 64,
		PreviousTabItem = 256,
		NextTabItem = 512,
		CloseAllOtherTabsItem = 1024,
		CloseAllTabsItem = 2048,
		FloatingPreviousTabItem = 65536,
		FloatingNextTabItem = 131072,
		FloatingCloseAllOtherTabsItem = 262144,
		FloatingCloseAllTabsItem = 524288
	}

	public delegate void DWContextMenuEventHandler(object sender, DWContextMenuEventArgs e);

	public delegate void DWDocumentWindowEventHandler(object sender, DWDocumentWindowEventArgs e);

	public delegate void DWGetChildEventHandler(object sender, DWGetChildEventArgs e);

	public delegate void DWGetToolTipTextEventHandler(object sender, DWGetToolTipTextEventArgs e);

	/// <summary>Set Handled to suppress the manager's own menu (it has none: nothing is shown otherwise).</summary>
	public class DWContextMenuEventArgs : EventArgs
	{
		internal DWContextMenuEventArgs(DWMenuType menuType, object context, DWMenuItemTypes itemTypes, Control control, Point position)
		{
			MenuType = menuType;
			Context = context;
			ItemTypes = itemTypes;
			Control = control;
			Position = position;
		}

		public bool Handled { get; set; }

		public Control Control { get; private set; }

		public DWMenuItemTypes ItemTypes { get; private set; }

		public DWMenuType MenuType { get; private set; }

		public object Context { get; private set; }

		public Point Position { get; private set; }
	}

	/// <summary>Cancel is read after DocumentWindowClosing: a cancelled window stays open.</summary>
	public class DWDocumentWindowEventArgs : CancelEventArgs
	{
		internal DWDocumentWindowEventArgs(DWDocumentWindow window)
		{
			DocumentWindow = window;
		}

		public DWDocumentWindow DocumentWindow { get; private set; }
	}

	public class DWGetChildEventArgs : EventArgs
	{
		internal DWGetChildEventArgs(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }

		public Control Control { get; set; }
	}

	public class DWGetToolTipTextEventArgs : EventArgs
	{
		internal DWGetToolTipTextEventArgs(DWDocumentWindow window)
		{
			Window = window;
			ToolTipText = window.Text;
		}

		public DWDocumentWindow Window { get; private set; }

		public string ToolTipText { get; set; }
	}

	/// <summary>Windows in the order they were created; keys compare without regard to case.</summary>
	public abstract class DWWindowCollection<T> where T : class
	{
		internal readonly List<T> List = new List<T>();

		internal abstract string KeyOf(T item);

		public int Count
		{
			get { return List.Count; }
		}

		public T this[int index]
		{
			get { return List[index]; }
		}

		public T this[string key]
		{
			get
			{
				int index = IndexOf(key);
				return index < 0 ? null : List[index];
			}
		}

		public int IndexOf(string key)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (string.Equals(KeyOf(List[i]), key, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public bool Contains(string key)
		{
			return IndexOf(key) >= 0;
		}
	}

	public class DWDocumentWindowCollection : DWWindowCollection<DWDocumentWindow>
	{
		internal override string KeyOf(DWDocumentWindow item)
		{
			return item.Key;
		}
	}

	public class DWToolWindowCollection : DWWindowCollection<DWToolWindow>
	{
		internal override string KeyOf(DWToolWindow item)
		{
			return item.Key;
		}
	}

	public class DWDocumentContainerCollection
	{
		internal readonly List<DWDocumentContainer> List = new List<DWDocumentContainer>();

		public int Count
		{
			get { return List.Count; }
		}

		public DWDocumentContainer this[int index]
		{
			get { return List[index]; }
		}
	}
}
