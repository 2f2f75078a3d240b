// Stand-in for the outside docking-window library (namespace ActiproSoftware.DockableWindow): tool
// windows, the panels they dock in, floating frames and the auto-hide strips.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.DockableWindow
{
	/// <summary>
	/// A tool window: a caption bar (title, auto-hide and close buttons) above its child control.
	/// Docked it sits in a panel at a side of the manager or the workspace; auto-hidden it is a tab
	/// on the strip of that side; floating it has a frame of its own.
	/// </summary>
	public class DWToolWindow : Panel
	{
		private readonly DWManager manager;
		private readonly Label title = new Label();
		private DWToolWindowState state = DWToolWindowState.Hidden;
		private DWToolWindowState restoreState = DWToolWindowState.Docked;
		private Form floatingForm;
		internal DWDockContainer Host;
		internal DockStyle Side = DockStyle.Fill;
		internal Size DockSize;

		internal DWToolWindow(DWManager manager, string key, string text, int imageIndex, Control child)
		{
			this.manager = manager;
			Key = key;
			ImageIndex = imageIndex;
			Child = child;
			Visible = false;
			Panel caption = new Panel();
			caption.Dock = DockStyle.Top;
			caption.Height = 20;
			caption.BackColor = SystemColors.ActiveCaption;
			title.Dock = DockStyle.Fill;
			title.TextAlign = ContentAlignment.MiddleLeft;
			title.ForeColor = SystemColors.ActiveCaptionText;
			title.DoubleClick += delegate { State = state == DWToolWindowState.Floating ? DWToolWindowState.Docked : DWToolWindowState.Floating; };
			caption.Controls.Add(title);
			caption.Controls.Add(CaptionButton("-", delegate { State = state == DWToolWindowState.AutoHide ? DWToolWindowState.Docked : DWToolWindowState.AutoHide; }));
			caption.Controls.Add(CaptionButton("x", delegate { Hide(); }));
			if (child != null)
			{
				child.Dock = DockStyle.Fill;
				Controls.Add(child);
			}
			Controls.Add(caption);
			Text = text;
		}

		/// <summary>A caption button is a label, so a click on it does not take the focus.</summary>
		private static Label CaptionButton(string text, EventHandler click)
		{
			Label button = new Label();
			button.Text = text;
			button.Dock = DockStyle.Right;
			button.Width = 18;
			button.TextAlign = ContentAlignment.MiddleCenter;
			button.ForeColor = SystemColors.ActiveCaptionText;
			button.Cursor = Cursors.Hand;
			button.Click += click;
			return button;
		}

		public string Key { get; set; }

		public Control Child { get; private set; }

		internal int ImageIndex { get; private set; }

		/// <summary>Size of the sliding panel shown for the auto-hide tab (empty: the docked size).</summary>
		public Size AutoHideSize { get; set; }

		internal DockStyle AutoHideSide
		{
			get { return Host != null ? Host.Side : DockStyle.Right; }
		}

		internal Size CurrentDockSize
		{
			get { return state == DWToolWindowState.Docked && Parent == Host && Dock != DockStyle.Fill ? Size : DockSize; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			title.Text = Text;
			if (floatingForm != null)
				floatingForm.Text = Text;
		}

		/// <summary>Moves the window; a window never docked goes to the right side of the manager when docked.</summary>
		public DWToolWindowState State
		{
			get { return state; }
			set
			{
				if (value == state)
					return;
				if (value == DWToolWindowState.Docked && Host == null)
				{
					DockTo(manager, DockStyle.Right, new Size(Math.Max(200, manager.Width / 4), Math.Max(200, manager.Height / 2)));
					return;
				}
				DWToolWindowState old = state;
				LeaveState();
				state = value;
				if (value == DWToolWindowState.Hidden)
					restoreState = old;
				if (Host != null)
					Host.Relayout();
				if (value == DWToolWindowState.AutoHide)
					manager.StripFor(AutoHideSide).Add(this);
				else if (value == DWToolWindowState.Floating)
					ShowFloating();
				else if (value == DWToolWindowState.Hidden)
					Visible = false;
			}
		}

		/// <summary>
		/// Docks the window at a side of target: the manager or its workspace get a new panel at that
		/// side; the panel of a docked window (its Parent) gets the window stacked at that side.
		/// </summary>
		public void DockTo(Control target, DockStyle dockStyle, Size size)
		{
			LeaveState();
			if (Host != null)
			{
				DWDockContainer old = Host;
				old.Members.Remove(this);
				Host = null;
				state = DWToolWindowState.Hidden;
				old.Relayout();
			}
			DWDockContainer container = target as DWDockContainer;
			if (container == null)
			{
				container = manager.NewContainer(target, dockStyle, size);
				Side = DockStyle.Fill;
			}
			else
			{
				Side = dockStyle;
			}
			Host = container;
			DockSize = size;
			container.Members.Add(this);
			state = DWToolWindowState.Docked;
			container.Relayout();
		}

		/// <summary>Shows the window where it was (slid out when auto-hidden) and focuses its child.</summary>
		public void Activate()
		{
			if (state == DWToolWindowState.Hidden)
				State = restoreState;
			if (state == DWToolWindowState.AutoHide)
				manager.StripFor(AutoHideSide).SlideOut(this);
			if (floatingForm != null)
				floatingForm.Activate();
			if (Child != null)
				Child.Focus();
		}

		public new void Hide()
		{
			State = DWToolWindowState.Hidden;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (state == DWToolWindowState.AutoHide)
				manager.StripFor(AutoHideSide).Collapse();
		}

		private void LeaveState()
		{
			if (state == DWToolWindowState.AutoHide)
				manager.StripFor(AutoHideSide).Remove(this);
			if (floatingForm != null)
			{
				Form form = floatingForm;
				floatingForm = null;
				form.Controls.Remove(this);
				form.Close();
				form.Dispose();
			}
		}

		private void ShowFloating()
		{
			Form form = new Form();
			form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.Manual;
			form.Text = Text;
			Size size = CurrentDockSize;
			form.ClientSize = new Size(Math.Max(size.Width, 200), Math.Max(size.Height, 150));
			form.Location = manager.PointToScreen(new Point(40, 40));
			form.Owner = manager.FindForm();
			Dock = DockStyle.Fill;
			form.Controls.Add(this);
			Visible = true;
			// Closing the frame hides the window; the frame is removed once the close is over.
			form.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				if (floatingForm == form && e.CloseReason == CloseReason.UserClosing)
				{
					e.Cancel = true;
					form.BeginInvoke(new MethodInvoker(Hide));
				}
			};
			floatingForm = form;
			form.Show();
		}

		/// <summary>Takes the window out of every place (the child control is kept) and disposes it.</summary>
		internal void Detach()
		{
			LeaveState();
			if (Child != null)
				Controls.Remove(Child);
			if (Parent != null)
				Parent.Controls.Remove(this);
			Dispose();
		}
	}

	/// <summary>A panel at one side of the manager or the workspace holding docked tool windows.</summary>
	internal class DWDockContainer : Panel
	{
		internal readonly List<DWToolWindow> Members = new List<DWToolWindow>();
		internal readonly Splitter Splitter = new Splitter();
		internal readonly DockStyle Side;
		internal readonly Control Owner;
		private readonly List<Splitter> inner = new List<Splitter>();

		internal DWDockContainer(Control owner, DockStyle side, Size size, Control fill)
		{
			Owner = owner;
			Side = side;
			Dock = side;
			Size = size;
			Splitter.Dock = side;
			owner.Controls.Add(this);
			owner.Controls.Add(Splitter);
			// The newest panel is innermost, just outside the control that fills the owner.
			BringToFront();
			Splitter.BringToFront();
			fill.BringToFront();
		}

		/// <summary>
		/// Shows the docked members: the first fills the panel, each later one is docked at its
		/// side with its size and a splitter.
		/// </summary>
		internal void Relayout()
		{
			foreach (Control control in Controls)
			{
				DWToolWindow window = control as DWToolWindow;
				if (window != null && window.Dock != DockStyle.Fill)
					window.DockSize = window.Size;
			}
			List<DWToolWindow> docked = Members.FindAll(delegate(DWToolWindow w) { return w.State == DWToolWindowState.Docked; });
			List<Control> ordered = new List<Control>();
			foreach (Splitter splitter in inner)
				splitter.Dispose();
			inner.Clear();
			if (docked.Count > 0)
			{
				docked[0].Dock = DockStyle.Fill;
				ordered.Add(docked[0]);
			}
			for (int i = docked.Count - 1; i >= 1; i--)
			{
				DWToolWindow window = docked[i];
				DockStyle side = window.Side == DockStyle.Fill || window.Side == DockStyle.None ? DockStyle.Bottom : window.Side;
				window.Dock = side;
				window.Size = window.DockSize;
				Splitter splitter = new Splitter();
				splitter.Dock = side;
				inner.Add(splitter);
				ordered.Add(splitter);
				ordered.Add(window);
			}
			SuspendLayout();
			Controls.Clear();
			Controls.AddRange(ordered.ToArray());
			foreach (DWToolWindow window in docked)
				window.Visible = true;
			Visible = Splitter.Visible = docked.Count > 0;
			ResumeLayout(true);
		}
	}

	/// <summary>The auto-hide strip of one side: one tab per auto-hidden tool window.</summary>
	public class DWAutoHideGroup : FlowLayoutPanel
	{
		private readonly DWManager manager;
		private DWToolWindow shown;
		internal readonly DockStyle Side;

		internal DWAutoHideGroup(DWManager manager, DockStyle side)
		{
			this.manager = manager;
			Side = side;
			Dock = side;
			Visible = false;
			WrapContents = false;
			FlowDirection = Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
			if (Vertical)
				Width = 22;
			else
				Height = 22;
		}

		internal bool Vertical
		{
			get { return Side == DockStyle.Left || Side == DockStyle.Right; }
		}

		public int Count
		{
			get { return Controls.Count; }
		}

		public DWAutoHideContainer this[int index]
		{
			get { return (DWAutoHideContainer)Controls[index]; }
		}

		/// <summary>Index of the tab whose window is slid out, or -1.</summary>
		public int SelectedIndex
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].ToolWindow == shown)
						return i;
				}
				return -1;
			}
		}

		internal void Add(DWToolWindow window)
		{
			Controls.Add(new DWAutoHideContainer(this, window));
			Visible = true;
		}

		internal void Remove(DWToolWindow window)
		{
			if (shown == window)
				Collapse();
			for (int i = Count - 1; i >= 0; i--)
			{
				DWAutoHideContainer tab = this[i];
				if (tab.ToolWindow == window)
				{
					Controls.Remove(tab);
					tab.Dispose();
				}
			}
			Visible = Count > 0;
		}

		/// <summary>Shows the window over the manager next to this strip, with its AutoHideSize.</summary>
		internal void SlideOut(DWToolWindow window)
		{
			if (shown == window)
				return;
			Collapse();
			shown = window;
			Size size = window.AutoHideSize.IsEmpty ? window.DockSize : window.AutoHideSize;
			Rectangle area = manager.InnerArea();
			int width = Math.Min(Math.Max(size.Width, 150), area.Width), height = Math.Min(Math.Max(size.Height, 100), area.Height);
			Rectangle bounds;
			switch (Side)
			{
				case DockStyle.Left: bounds = new Rectangle(area.X, area.Y, width, area.Height); break;
				case DockStyle.Right: bounds = new Rectangle(area.Right - width, area.Y, width, area.Height); break;
				case DockStyle.Top: bounds = new Rectangle(area.X, area.Y, area.Width, height); break;
				default: bounds = new Rectangle(area.X, area.Bottom - height, area.Width, height); break;
			}
			window.Dock = DockStyle.None;
			manager.Controls.Add(window);
			window.Bounds = bounds;
			window.Visible = true;
			window.BringToFront();
			Refresh();
		}

		internal void Collapse()
		{
			if (shown == null)
				return;
			DWToolWindow window = shown;
			shown = null;
			window.Visible = false;
			manager.Controls.Remove(window);
			Refresh();
		}

		internal void Toggle(DWToolWindow window)
		{
			if (shown == window)
				Collapse();
			else
				window.Activate();
		}

		/// <summary>A right click on the strip raises ShowContextMenu with this group as Context.</summary>
		internal void RaiseMenu(Point position)
		{
			manager.RaiseContextMenu(new DWContextMenuEventArgs(DWMenuType.AutoHideWindowMenu, this, DWMenuItemTypes.None, this, position));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right)
				RaiseMenu(e.Location);
		}
	}

	/// <summary>The tab of one auto-hidden tool window; a click slides the window out or back.</summary>
	public class DWAutoHideContainer : Control
	{
		private readonly DWAutoHideGroup group;

		internal DWAutoHideContainer(DWAutoHideGroup group, DWToolWindow window)
		{
			this.group = group;
			ToolWindow = window;
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			int length = TextRenderer.MeasureText(window.Text ?? "", Font).Width + 12;
			Size = group.Vertical ? new Size(20, length) : new Size(length, 20);
			Margin = new Padding(1);
		}

		public DWToolWindow ToolWindow { get; private set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			bool open = group.SelectedIndex >= 0 && group[group.SelectedIndex] == this;
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			e.Graphics.FillRectangle(open ? SystemBrushes.Window : SystemBrushes.Control, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				if (group.Vertical)
				{
					// Vertical tabs: the text is drawn turned a quarter to the right.
					e.Graphics.TranslateTransform(Width, 0);
					e.Graphics.RotateTransform(90);
					r = new Rectangle(0, 0, Height, Width);
				}
				e.Graphics.DrawString(ToolWindow.Text, Font, SystemBrushes.ControlText, r, format);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
				group.Toggle(ToolWindow);
			else if (e.Button == MouseButtons.Right)
				group.RaiseMenu(group.PointToClient(PointToScreen(e.Location)));
		}
	}
}
