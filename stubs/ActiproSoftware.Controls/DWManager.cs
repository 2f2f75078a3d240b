// Stand-in for the outside docking-window library (namespace ActiproSoftware.DockableWindow): the
// manager control, its document workspace and the document windows shown as tab pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ActiproSoftware.DockableWindow
{
	/// <summary>
	/// Hosts a workspace of tabbed document windows, tool windows docked in panels at its sides or
	/// at the sides of the workspace, and one auto-hide strip per edge.
	/// </summary>
	public class DWManager : Panel
	{
		private static readonly DockStyle[] Sides = { DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom };
		private readonly DWAutoHideGroup[] strips = new DWAutoHideGroup[4];
		internal readonly List<DWDockContainer> Containers = new List<DWDockContainer>();
		private DWDocumentWindow activeDocument;
		private DWDocumentWindow menuWindow;
		private ImageList imageList;
		private DWMenuItemTypes contextMenuResult;
		internal bool IgnoreSelection;

		public event DWContextMenuEventHandler ShowContextMenu;
		public event DWDocumentWindowEventHandler DocumentWindowClosed;
		public event DWDocumentWindowEventHandler DocumentWindowClosing;
		public event DWGetChildEventHandler GetToolWindowChild;
		public event DWGetToolTipTextEventHandler GetToolTipText;
		public event EventHandler ActiveDocumentChanged;
		public event EventHandler LayoutLoaded;

		public DWManager()
		{
			Documents = new DWDocumentWindowCollection();
			ToolWindows = new DWToolWindowCollection();
			Workspace = new DWWorkspace(this);
			Controls.Add(Workspace);
			for (int i = 0; i < Sides.Length; i++)
			{
				strips[i] = new DWAutoHideGroup(this, Sides[i]);
				Controls.Add(strips[i]);
			}
			ArrangeZOrder();
		}

		public DWDocumentWindowCollection Documents { get; private set; }

		public DWToolWindowCollection ToolWindows { get; private set; }

		public DWWorkspace Workspace { get; private set; }

		public DWDocumentWindow ActiveDocument
		{
			get { return activeDocument; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				foreach (DWDocumentContainer container in Workspace.DocumentContainers.List)
					container.ImageList = value;
			}
		}

		/// <summary>
		/// Set by a menu item of a handled context menu: the item is carried out at once for the
		/// document window the menu was shown for.
		/// </summary>
		public DWMenuItemTypes ContextMenuResult
		{
			get { return contextMenuResult; }
			set
			{
				contextMenuResult = value;
				DWDocumentWindow window = menuWindow;
				menuWindow = null;
				if (window != null && Documents.List.Contains(window))
					PerformMenuItem(value, window);
			}
		}

		public bool IsMenuItemTypeSpecified(DWMenuItemTypes itemTypes, DWMenuItemTypes itemType)
		{
			return itemType != 0 && (itemTypes & itemType) == itemType;
		}

		public string GetDefaultMenuItemCaption(DWMenuItemTypes itemType)
		{
			switch (itemType)
			{
				case DWMenuItemTypes.NewTabGroupItem: return "New Hori&zontal Tab Group";
				case DWMenuItemTypes.NewVerticalTabGroupItem: return "New &Vertical Tab Group";
				case DWMenuItemTypes.PreviousTabItem: case DWMenuItemTypes.FloatingPreviousTabItem: return "Pre&vious Tab";
				case DWMenuItemTypes.NextTabItem: case DWMenuItemTypes.FloatingNextTabItem: return "Ne&xt Tab";
				case DWMenuItemTypes.CloseAllOtherTabsItem: case DWMenuItemTypes.FloatingCloseAllOtherTabsItem: return "Close All &Other Tabs";
				case DWMenuItemTypes.CloseAllTabsItem: case DWMenuItemTypes.FloatingCloseAllTabsItem: return "Close &All Tabs";
			}
			// The remaining names read as captions once "Item" is dropped and words are spaced.
			string name = itemType.ToString().Replace("Item", "");
			string caption = "";
			foreach (char c in name)
				caption += (char.IsUpper(c) && caption.Length > 0 ? " " : "") + c;
			return caption;
		}

		/// <summary>The new window goes into the tab group of the active document (or the first group).</summary>
		public DWDocumentWindow CreateDocumentWindow(string key, string text, int imageIndex, Control child)
		{
			DWDocumentWindow window = new DWDocumentWindow(this, key, text, imageIndex, child);
			Documents.List.Add(window);
			DWDocumentContainer container = activeDocument != null && activeDocument.Container != null ? activeDocument.Container : Workspace.DocumentContainers[0];
			IgnoreSelection = true;
			container.TabPages.Add(window);
			IgnoreSelection = false;
			return window;
		}

		/// <summary>The new window is hidden until it is docked or activated.</summary>
		public DWToolWindow CreateToolWindow(string key, string text, int imageIndex, Control child)
		{
			DWToolWindow window = new DWToolWindow(this, key, text, imageIndex, child);
			ToolWindows.List.Add(window);
			return window;
		}

		public DWToolWindow GetFocusedToolWindow()
		{
			foreach (DWToolWindow window in ToolWindows.List)
			{
				if (window.ContainsFocus)
					return window;
			}
			return null;
		}

		public void MoveWindowToNewDocumentContainer(Orientation orientation, int index, DWDocumentWindow window)
		{
			DWDocumentContainer old = window.Container;
			List<DWDocumentContainer> list = Workspace.DocumentContainers.List;
			DWDocumentContainer container = new DWDocumentContainer(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), container);
			// The new group gets its place (and handle) first, or Mono leaves the page moved into it undrawn.
			Workspace.PerformAllLayout();
			Form form = FindForm();
			bool focused = form != null && window.Contains(form.ActiveControl);
			IgnoreSelection = true;
			// The focus leaves the window while it moves: Mono's tab control fails when a removed page holds it.
			if (old != null && focused)
				old.Select();
			if (old != null)
				old.TabPages.Remove(window);
			container.TabPages.Add(window);
			IgnoreSelection = false;
			if (old != null && old.TabPages.Count == 0)
				Workspace.RemoveContainer(old);
			Workspace.Orientation = orientation;
			foreach (DWDocumentContainer c in list)
			{
				c.PreferredHeight = Workspace.DocumentArea.Height / list.Count;
				c.PreferredWidth = Workspace.DocumentArea.Width / list.Count;
			}
			Workspace.PerformAllLayout();
			window.Activate();
			if (focused)
				window.Child.Focus();
		}

		/// <summary>Removes every tool window; their child controls are kept (not disposed) for reuse.</summary>
		public void ClearLayout()
		{
			foreach (DWToolWindow window in ToolWindows.List)
				window.Detach();
			ToolWindows.List.Clear();
			foreach (DWDockContainer container in Containers)
			{
				container.Owner.Controls.Remove(container);
				container.Owner.Controls.Remove(container.Splitter);
				container.Splitter.Dispose();
				container.Dispose();
			}
			Containers.Clear();
		}

		/// <summary>
		/// Writes one element per tool window: key, title, image, state, where it is docked (the
		/// manager, the workspace, or the panel of another window), side and size.
		/// </summary>
		public void SaveLayoutToFile(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ToolWindowLayout");
			doc.AppendChild(root);
			List<DWToolWindow> written = new List<DWToolWindow>();
			foreach (DWDockContainer container in Containers)
			{
				for (int i = 0; i < container.Members.Count; i++)
				{
					DWToolWindow window = container.Members[i];
					if (i == 0)
						WriteWindow(root, window, container.Owner == Workspace ? "workspace" : "manager", "", container.Side, container.Size);
					else
						WriteWindow(root, window, "window", container.Members[0].Key, window.Side, window.CurrentDockSize);
					written.Add(window);
				}
			}
			foreach (DWToolWindow window in ToolWindows.List)
			{
				if (!written.Contains(window))
					WriteWindow(root, window, "none", "", DockStyle.None, window.DockSize);
			}
			doc.Save(fileName);
		}

		private static void WriteWindow(XmlElement root, DWToolWindow window, string target, string with, DockStyle side, Size size)
		{
			XmlElement e = root.OwnerDocument.CreateElement("ToolWindow");
			e.SetAttribute("Key", window.Key);
			e.SetAttribute("Text", window.Text);
			e.SetAttribute("ImageIndex", window.ImageIndex.ToString());
			e.SetAttribute("State", window.State.ToString());
			e.SetAttribute("Target", target);
			e.SetAttribute("With", with);
			e.SetAttribute("Side", side.ToString());
			e.SetAttribute("Width", size.Width.ToString());
			e.SetAttribute("Height", size.Height.ToString());
			e.SetAttribute("AutoHideWidth", window.AutoHideSize.Width.ToString());
			e.SetAttribute("AutoHideHeight", window.AutoHideSize.Height.ToString());
			root.AppendChild(e);
		}

		/// <summary>
		/// Replaces the tool windows with those of the file, asking GetToolWindowChild for each
		/// window's control, then raises LayoutLoaded. A file that cannot be read throws before
		/// the current layout is touched.
		/// </summary>
		public void LoadLayoutFromFile(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			if (doc.DocumentElement.Name != "ToolWindowLayout")
				throw new XmlException("Not a tool window layout: " + fileName);
			ClearLayout();
			List<KeyValuePair<DWToolWindow, DWToolWindowState>> states = new List<KeyValuePair<DWToolWindow, DWToolWindowState>>();
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("ToolWindow"))
			{
				string key = e.GetAttribute("Key");
				DWGetChildEventArgs args = new DWGetChildEventArgs(key);
				if (GetToolWindowChild != null)
					GetToolWindowChild(this, args);
				DWToolWindow window = CreateToolWindow(key, e.GetAttribute("Text"), int.Parse(e.GetAttribute("ImageIndex")), args.Control);
				window.AutoHideSize = new Size(int.Parse(e.GetAttribute("AutoHideWidth")), int.Parse(e.GetAttribute("AutoHideHeight")));
				DockStyle side = (DockStyle)Enum.Parse(typeof(DockStyle), e.GetAttribute("Side"));
				Size size = new Size(int.Parse(e.GetAttribute("Width")), int.Parse(e.GetAttribute("Height")));
				DWToolWindow with = ToolWindows[e.GetAttribute("With")];
				switch (e.GetAttribute("Target"))
				{
					case "manager": window.DockTo(this, side, size); break;
					case "workspace": window.DockTo(Workspace, side, size); break;
					case "window": window.DockTo(with != null && with.Host != null ? (Control)with.Host : this, side, size); break;
					default: window.DockSize = size; break;
				}
				states.Add(new KeyValuePair<DWToolWindow, DWToolWindowState>(window, (DWToolWindowState)Enum.Parse(typeof(DWToolWindowState), e.GetAttribute("State"))));
			}
			// States are applied once every window is docked, so a panel shared by several windows
			// exists before any of them is auto-hidden or floated.
			foreach (KeyValuePair<DWToolWindow, DWToolWindowState> pair in states)
				pair.Key.State = pair.Value;
			if (LayoutLoaded != null)
				LayoutLoaded(this, EventArgs.Empty);
		}

		internal DWDockContainer NewContainer(Control target, DockStyle side, Size size)
		{
			if (side != DockStyle.Left && side != DockStyle.Right && side != DockStyle.Top && side != DockStyle.Bottom)
				side = DockStyle.Right;
			bool inWorkspace = target == Workspace;
			DWDockContainer container = new DWDockContainer(inWorkspace ? (Control)Workspace : this, side, size, inWorkspace ? (Control)Workspace.DocumentArea : Workspace);
			Containers.Add(container);
			ArrangeZOrder();
			return container;
		}

		/// <summary>Docking runs from the back: strips outermost, the workspace filling the rest.</summary>
		private void ArrangeZOrder()
		{
			Workspace.BringToFront();
			foreach (DWAutoHideGroup strip in strips)
				strip.SendToBack();
		}

		internal DWAutoHideGroup StripFor(DockStyle side)
		{
			return strips[Math.Max(0, Array.IndexOf(Sides, side))];
		}

		/// <summary>The client area inside the visible auto-hide strips.</summary>
		internal Rectangle InnerArea()
		{
			Rectangle r = ClientRectangle;
			foreach (DWAutoHideGroup strip in strips)
			{
				if (!strip.Visible)
					continue;
				switch (strip.Side)
				{
					case DockStyle.Left: r.X += strip.Width; r.Width -= strip.Width; break;
					case DockStyle.Right: r.Width -= strip.Width; break;
					case DockStyle.Top: r.Y += strip.Height; r.Height -= strip.Height; break;
					default: r.Height -= strip.Height; break;
				}
			}
			return r;
		}

		internal void SetActiveDocument(DWDocumentWindow window)
		{
			if (window == activeDocument)
				return;
			activeDocument = window;
			if (ActiveDocumentChanged != null)
				ActiveDocumentChanged(this, EventArgs.Empty);
		}

		/// <summary>Raises DocumentWindowClosing; unless cancelled, removes the window and raises DocumentWindowClosed.</summary>
		internal bool CloseDocument(DWDocumentWindow window)
		{
			if (!Documents.List.Contains(window))
				return true;
			DWDocumentWindowEventArgs e = new DWDocumentWindowEventArgs(window);
			if (DocumentWindowClosing != null)
				DocumentWindowClosing(this, e);
			if (e.Cancel)
				return false;
			DWDocumentContainer container = window.Container;
			int index = container.TabPages.IndexOf(window);
			Documents.List.Remove(window);
			IgnoreSelection = true;
			container.TabPages.Remove(window);
			IgnoreSelection = false;
			if (container.TabPages.Count == 0 && Workspace.DocumentContainers.Count > 1)
				Workspace.RemoveContainer(container);
			if (activeDocument == window)
			{
				DWDocumentWindow next = null;
				if (container.TabPages.Count > 0)
					next = (DWDocumentWindow)container.TabPages[Math.Min(index, container.TabPages.Count - 1)];
				else if (Documents.Count > 0)
					next = Documents[0];
				if (next != null)
					next.Activate();
				else
					SetActiveDocument(null);
			}
			if (DocumentWindowClosed != null)
				DocumentWindowClosed(this, e);
			window.Dispose();
			return true;
		}

		internal string ToolTipFor(DWDocumentWindow window)
		{
			DWGetToolTipTextEventArgs e = new DWGetToolTipTextEventArgs(window);
			if (GetToolTipText != null)
				GetToolTipText(this, e);
			return e.ToolTipText;
		}

		internal void RaiseContextMenu(DWContextMenuEventArgs e)
		{
			menuWindow = e.Context as DWDocumentWindow;
			if (ShowContextMenu != null)
				ShowContextMenu(this, e);
		}

		private void PerformMenuItem(DWMenuItemTypes item, DWDocumentWindow window)
		{
			DWDocumentContainer container = window.Container;
			int count = container.TabPages.Count, index = container.TabPages.IndexOf(window);
			List<DWDocumentWindow> pages = new List<DWDocumentWindow>();
			foreach (DWDocumentWindow page in container.TabPages)
				pages.Add(page);
			switch (item)
			{
				case DWMenuItemTypes.PreviousTabItem:
				case DWMenuItemTypes.FloatingPreviousTabItem:
					pages[(index + count - 1) % count].Activate();
					break;
				case DWMenuItemTypes.NextTabItem:
				case DWMenuItemTypes.FloatingNextTabItem:
					pages[(index + 1) % count].Activate();
					break;
				case DWMenuItemTypes.CloseAllOtherTabsItem:
				case DWMenuItemTypes.FloatingCloseAllOtherTabsItem:
				case DWMenuItemTypes.CloseAllTabsItem:
				case DWMenuItemTypes.FloatingCloseAllTabsItem:
					bool keep = item == DWMenuItemTypes.CloseAllOtherTabsItem || item == DWMenuItemTypes.FloatingCloseAllOtherTabsItem;
					foreach (DWDocumentWindow page in pages)
					{
						if (!(keep && page == window))
							page.Hide();
					}
					break;
				case DWMenuItemTypes.NewTabGroupItem:
					MoveWindowToNewDocumentContainer(Orientation.Horizontal, Workspace.DocumentContainers.Count, window);
					break;
				case DWMenuItemTypes.NewVerticalTabGroupItem:
					MoveWindowToNewDocumentContainer(Orientation.Vertical, Workspace.DocumentContainers.Count, window);
					break;
			}
		}
	}

	/// <summary>
	/// The document area: tab groups laid out one below the other (Horizontal) or side by side
	/// (Vertical), with tool-window panels docked at its sides.
	/// </summary>
	public class DWWorkspace : Panel
	{
		internal readonly Panel DocumentArea = new Panel();
		private readonly List<Splitter> splitters = new List<Splitter>();
		internal Orientation Orientation = Orientation.Horizontal;

		internal DWWorkspace(DWManager manager)
		{
			Dock = DockStyle.Fill;
			DocumentArea.Dock = DockStyle.Fill;
			Controls.Add(DocumentArea);
			DocumentContainers = new DWDocumentContainerCollection();
			DocumentContainers.List.Add(new DWDocumentContainer(manager));
			PerformAllLayout();
		}

		public DWDocumentContainerCollection DocumentContainers { get; private set; }

		internal void RemoveContainer(DWDocumentContainer container)
		{
			DocumentContainers.List.Remove(container);
			DocumentArea.Controls.Remove(container);
			container.Dispose();
			PerformAllLayout();
		}

		/// <summary>Lays the tab groups out again with their preferred sizes; the last group takes the rest.</summary>
		public void PerformAllLayout()
		{
			List<DWDocumentContainer> list = DocumentContainers.List;
			DockStyle side = Orientation == Orientation.Horizontal ? DockStyle.Top : DockStyle.Left;
			List<Control> ordered = new List<Control>();
			list[list.Count - 1].Dock = DockStyle.Fill;
			ordered.Add(list[list.Count - 1]);
			foreach (Splitter splitter in splitters)
				splitter.Dispose();
			splitters.Clear();
			for (int i = list.Count - 2; i >= 0; i--)
			{
				DWDocumentContainer container = list[i];
				Splitter splitter = new Splitter();
				splitter.Dock = side;
				splitters.Add(splitter);
				container.Dock = side;
				if (side == DockStyle.Top)
					container.Height = container.PreferredHeight > 0 ? container.PreferredHeight : DocumentArea.Height / list.Count;
				else
					container.Width = container.PreferredWidth > 0 ? container.PreferredWidth : DocumentArea.Width / list.Count;
				ordered.Add(splitter);
				ordered.Add(container);
			}
			// The groups are reordered, not removed and added again, so the focus stays where it is.
			DocumentArea.SuspendLayout();
			for (int i = 0; i < ordered.Count; i++)
			{
				DocumentArea.Controls.Add(ordered[i]);
				DocumentArea.Controls.SetChildIndex(ordered[i], i);
			}
			DocumentArea.ResumeLayout(true);
		}
	}

	/// <summary>A tab group of document windows.</summary>
	public class DWDocumentContainer : TabControl
	{
		private readonly DWManager manager;
		private readonly ToolTip toolTip = new ToolTip();
		private int toolTipIndex = -1;

		internal DWDocumentContainer(DWManager manager)
		{
			this.manager = manager;
			ImageList = manager.ImageList;
		}

		public int PreferredHeight { get; set; }

		public int PreferredWidth { get; set; }

		private void TrackActive()
		{
			DWDocumentWindow window = SelectedTab as DWDocumentWindow;
			if (!manager.IgnoreSelection && window != null)
				manager.SetActiveDocument(window);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			TrackActive();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			TrackActive();
		}

		private DWDocumentWindow WindowAt(Point point)
		{
			for (int i = 0; i < TabCount; i++)
			{
				if (GetTabRect(i).Contains(point))
					return (DWDocumentWindow)TabPages[i];
			}
			return null;
		}

		/// <summary>A middle click on a tab closes it; a right click raises ShowContextMenu.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			DWDocumentWindow window = WindowAt(e.Location);
			if (window == null)
				return;
			if (e.Button == MouseButtons.Middle)
			{
				window.Hide();
			}
			else if (e.Button == MouseButtons.Right)
			{
				window.Activate();
				DWMenuItemTypes items = DWMenuItemTypes.PreviousTabItem | DWMenuItemTypes.NextTabItem | DWMenuItemTypes.CloseAllOtherTabsItem | DWMenuItemTypes.CloseAllTabsItem;
				if (TabCount > 1)
					items |= DWMenuItemTypes.NewTabGroupItem | DWMenuItemTypes.NewVerticalTabGroupItem;
				manager.RaiseContextMenu(new DWContextMenuEventArgs(DWMenuType.DocumentWindowAreaMenu, window, items, this, e.Location));
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			DWDocumentWindow window = WindowAt(e.Location);
			int index = window == null ? -1 : TabPages.IndexOf(window);
			if (index == toolTipIndex)
				return;
			toolTipIndex = index;
			toolTip.SetToolTip(this, window == null ? null : manager.ToolTipFor(window));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				toolTip.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>A document window: a tab page holding its child control.</summary>
	public class DWDocumentWindow : TabPage
	{
		private readonly DWManager manager;

		internal DWDocumentWindow(DWManager manager, string key, string text, int imageIndex, Control child) : base(text)
		{
			this.manager = manager;
			Key = key;
			ImageIndex = imageIndex;
			Child = child;
			if (child != null)
			{
				child.Dock = DockStyle.Fill;
				Controls.Add(child);
			}
		}

		public string Key { get; set; }

		public Control Child { get; private set; }

		internal DWDocumentContainer Container
		{
			get { return Parent as DWDocumentContainer; }
		}

		/// <summary>Selects the window's tab and makes it the active document.</summary>
		public void Activate()
		{
			if (Container != null && Container.SelectedTab != this)
			{
				manager.IgnoreSelection = true;
				Container.SelectedTab = this;
				manager.IgnoreSelection = false;
			}
			manager.SetActiveDocument(this);
		}

		/// <summary>Closes the window (DocumentWindowClosing may cancel it).</summary>
		public new void Hide()
		{
			manager.CloseDocument(this);
		}
	}
}
