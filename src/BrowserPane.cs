/*
 * Hosts a web browser control beneath an optional strip that holds a URL box and a toolbar.
 * Browser events drive the pane's state. A completed navigation updates the URL box, enables Back
 * after the first load and notifies NavigationCompleted subscribers. A title change renames the
 * document window kept in Tag and notifies TitleChanged subscribers. Before a navigation, some
 * URLs are turned into a file path: the file is opened through the main form or reported as
 * missing, and the navigation is cancelled. Popup windows are sent to a new pane that the main
 * form creates.
 */
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.DockableWindow;
using SchemaExplorer;
using CodeSmith.Studio;

internal class BrowserPane : UserControl
{
	#region NavigationCompleted

	/// <summary>
	/// Multicast list that stays null until the first handler is added; the raise sites check for
	/// null before invoking.
	/// </summary>
	private BrowserPaneEventHandler _navigationCompletedEvent;

	public void AddNavigationCompleted(BrowserPaneEventHandler handler)
	{
		_navigationCompletedEvent = (BrowserPaneEventHandler)Delegate.Combine(_navigationCompletedEvent, handler);
	}

	public void RemoveNavigationCompleted(BrowserPaneEventHandler handler)
	{
		// When the last handler is removed the field returns to null, so raising stops.
		_navigationCompletedEvent = (BrowserPaneEventHandler)Delegate.Remove(_navigationCompletedEvent, handler);
	}

	#endregion

	#region TitleChanged

	private BrowserPaneEventHandler _browserTitleChangeEvent;

	public void AddTitleChanged(BrowserPaneEventHandler handler)
	{
		_browserTitleChangeEvent = (BrowserPaneEventHandler)Delegate.Combine(_browserTitleChangeEvent, handler);
	}

	public void RemoveTitleChanged(BrowserPaneEventHandler handler)
	{
		_browserTitleChangeEvent = (BrowserPaneEventHandler)Delegate.Remove(_browserTitleChangeEvent, handler);
	}
	#endregion

	private ImageList _imageList;
	private TextBox _txtURL;
	/// <summary>
	/// Internal so that _webBrowser_NewWindow2 can reach the new pane's browser.Application.
	/// </summary>
	internal AxWebBrowser browser;
	private ToolBar _webBrowserToolBar;
	private ToolBarButton _toolBarButtonBack;
	private ToolBarButton _toolBarButtonForward;
	private ToolBarButton _toolBarButtonStop;
	private ToolBarButton _toolBarButtonRefresh;
	private ToolBarButton _toolBarButtonSeparator;
	private Panel _pnlNavigation;
	private IContainer components;

	/// <summary>
	/// Besides panel visibility, this flag sets the browser's layout in _this_Resize and gates the
	/// first two file-redirect checks in BeforeNavigate2.
	/// </summary>
	private bool _showNavigation = true;
	/// <summary>
	/// Stays false until the first NavigateComplete2, so the initial page never enables Back.
	/// </summary>
	private bool _complete = false;
	private string _title = string.Empty;

	private MainForm _mainForm = null;

	/// <summary>
	/// InitializeComponent must run first because SetShowNavigation touches _pnlNavigation;
	/// _mainForm is set before Navigate because the navigation handlers call GetMainForm.
	/// </summary>
	public BrowserPane(MainForm mainForm, string url, bool showNavigation)
	{
		InitializeComponent();
		SetShowNavigation(showNavigation);
		_mainForm = mainForm;

		SetStyle(ControlStyles.Selectable, true);

		Navigate(url);
	}

	public BrowserPane(MainForm mainForm, bool showNavigation)
	{
		InitializeComponent();
		SetShowNavigation(showNavigation);
		_mainForm = mainForm;

		SetStyle(ControlStyles.Selectable, true);
	}

	/// <summary>
	/// The host must put the DWDocumentWindow in Tag before a title change arrives, because
	/// _webBrowser_TitleChange writes its Text.
	/// </summary>
	public DWDocumentWindow GetDocumentWindow()
	{
		return (DWDocumentWindow)Tag;
	}

	public string GetTitle()
	{
		return _title;
	}

	public bool GetShowNavigation()
	{
		return _showNavigation;
	}

	/// <summary>
	/// Only hides or shows the panel; the browser moves on the next Resize, when _this_Resize reads
	/// the flag again.
	/// </summary>
	public void SetShowNavigation(bool value)
	{
		_showNavigation = value;
		_pnlNavigation.Visible = _showNavigation;
	}

	public MainForm GetMainForm()
	{
		return _mainForm;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		ResourceManager resources = new ResourceManager(typeof(BrowserPane));
		this._imageList = new ImageList(this.components);
		this._pnlNavigation = new Panel();
		this._txtURL = new TextBox();
		this._webBrowserToolBar = new ToolBar();
		this._toolBarButtonBack = new ToolBarButton();
		this._toolBarButtonForward = new ToolBarButton();
		this._toolBarButtonStop = new ToolBarButton();
		this._toolBarButtonRefresh = new ToolBarButton();
		this._toolBarButtonSeparator = new ToolBarButton();
		this.browser = new AxWebBrowser();
		this._pnlNavigation.SuspendLayout();
		((ISupportInitialize)(this.browser)).BeginInit();
		this.SuspendLayout();
		// 
		// _imageList
		// 
		this._imageList.ImageSize = new Size(16, 16);
		this._imageList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringDecoder.Decode("ᓋᓛᓘᓠᓜᓎᓛᒲᓖᓊᓐᓎᒵᓒᓜᓝᒗᒲᓖᓊᓐᓎᒼᓝᓛᓎᓊᓖ"))));
		this._imageList.TransparentColor = Color.Transparent;
		// 
		// _pnlNavigation
		// 
		this._pnlNavigation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this._pnlNavigation.Controls.Add(this._txtURL);
		this._pnlNavigation.Controls.Add(this._webBrowserToolBar);
		this._pnlNavigation.Location = new Point(0, 1);
		this._pnlNavigation.Name = StringDecoder.Decode("ᓝᓘᓙᒹᓊᓗᓎᓕ");
		this._pnlNavigation.Size = new Size(300, 24);
		this._pnlNavigation.TabIndex = 5;
		// 
		// _txtURL
		// 
		this._txtURL.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this._txtURL.Location = new Point(105, 1);
		this._txtURL.Name = StringDecoder.Decode("ᓊᓍᓍᓛᓎᓜᓜᒽᓎᓡᓝᒫᓘᓡ");
		this._txtURL.Size = new Size(195, 20);
		this._txtURL.TabIndex = 1;
		this._txtURL.Text = "";
		this._txtURL.KeyDown += new KeyEventHandler(this._txtURL_KeyDown);
		// 
		// _webBrowserToolBar
		// 
		this._webBrowserToolBar.Appearance = ToolBarAppearance.Flat;
		this._webBrowserToolBar.Buttons.AddRange(new ToolBarButton[] {
			this._toolBarButtonBack,
			this._toolBarButtonForward,
			this._toolBarButtonStop,
			this._toolBarButtonRefresh,
			this._toolBarButtonSeparator});
		this._webBrowserToolBar.Divider = false;
		this._webBrowserToolBar.Dock = DockStyle.None;
		this._webBrowserToolBar.DropDownArrows = true;
		this._webBrowserToolBar.ImageList = this._imageList;
		this._webBrowserToolBar.Location = new Point(1, 0);
		this._webBrowserToolBar.Name = StringDecoder.Decode("ᓋᓛᓘᓠᓜᓎᓛᒽᓘᓘᓕᒫᓊᓛ");
		this._webBrowserToolBar.ShowToolTips = true;
		this._webBrowserToolBar.Size = new Size(104, 26);
		this._webBrowserToolBar.TabIndex = 2;
		this._webBrowserToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this._webBrowserToolBar_ButtonClick);
		// 
		// _toolBarButtonBack
		// 
		this._toolBarButtonBack.Enabled = false;
		this._toolBarButtonBack.ImageIndex = 0;
		this._toolBarButtonBack.Tag = StringDecoder.Decode("ᒫᓊᓌᓔ");
		// 
		// _toolBarButtonForward
		// 
		this._toolBarButtonForward.Enabled = false;
		this._toolBarButtonForward.ImageIndex = 1;
		this._toolBarButtonForward.Tag = StringDecoder.Decode("ᒯᓘᓛᓠᓊᓛᓍ");
		// 
		// _toolBarButtonStop
		// 
		this._toolBarButtonStop.ImageIndex = 2;
		this._toolBarButtonStop.Tag = StringDecoder.Decode("ᒼᓝᓘᓙ");
		// 
		// _toolBarButtonRefresh
		// 
		this._toolBarButtonRefresh.ImageIndex = 3;
		this._toolBarButtonRefresh.Tag = StringDecoder.Decode("ᒻᓎᓏᓛᓎᓜᓑ");
		// 
		// _toolBarButtonSeparator
		// 
		this._toolBarButtonSeparator.Style = ToolBarButtonStyle.Separator;
		// 
		// browser
		// 
		this.browser.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
		this.browser.Enabled = true;
		this.browser.Location = new Point(2, 27);
		this.browser.OcxState = ((AxHost.State)(resources.GetObject(StringDecoder.Decode("ᓋᓛᓘᓠᓜᓎᓛᒗᒸᓌᓡᒼᓝᓊᓝᓎ"))));
		this.browser.Size = new Size(300, 179);
		this.browser.TabIndex = 4;
		this.browser.TitleChange += new DWebBrowserEvents2_TitleChangeEventHandler(this._webBrowser_TitleChange);
		this.browser.NavigateComplete2 += new DWebBrowserEvents2_NavigateComplete2EventHandler(this._webBrowser_NavigateComplete2);
		this.browser.NewWindow2 += new DWebBrowserEvents2_NewWindow2EventHandler(this._webBrowser_NewWindow2);
		this.browser.BeforeNavigate2 += new DWebBrowserEvents2_BeforeNavigate2EventHandler(this._webBrowser_BeforeNavigate2);
		// 
		// BrowserPane
		// 
		this.Controls.Add(this._pnlNavigation);
		this.Controls.Add(this.browser);
		this.Name = StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ");
		this.Size = new Size(300, 200);
		this.Resize += new EventHandler(this._this_Resize);
		this.Load += new EventHandler(this._this_Load);
		this._pnlNavigation.ResumeLayout(false);
		((ISupportInitialize)(this.browser)).EndInit();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// The first completion only sets _complete; each later one enables Back, and Back is never
	/// disabled again.
	/// </summary>
	private void _webBrowser_NavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
	{
		_txtURL.Text = browser.LocationURL;

		if (_complete == false)
			_complete = true;
		else
			_toolBarButtonBack.Enabled = true;

		if (_navigationCompletedEvent != null)
			_navigationCompletedEvent(this, new BrowserPaneEventArgs(this));
	}

	/// <summary>
	/// The document window caption and the cached title are updated before subscribers run, so
	/// GetTitle already returns the new text.
	/// </summary>
	private void _webBrowser_TitleChange(object sender, DWebBrowserEvents2_TitleChangeEvent e)
	{
		GetDocumentWindow().Text = e.text;
		_title = e.text;

		if (_browserTitleChangeEvent != null)
			_browserTitleChangeEvent(this, new BrowserPaneEventArgs(this));
	}

	private void _txtURL_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter)
			Navigate(_txtURL.Text);
	}

	public string GetLocationName()
	{
		return browser.LocationName;
	}

	public string GetLocationUrl()
	{
		return browser.LocationURL;
	}

	/// <summary>
	/// The browser API takes its optional arguments as object refs, so zero flags and empty frame,
	/// post data and headers are boxed into locals.
	/// </summary>
	public void Navigate(string url)
	{
		object flags = 0;
		object targetFrameName = string.Empty;
		object postData = string.Empty;
		object headers = string.Empty;

		browser.Navigate(url, ref flags, ref targetFrameName, ref postData, ref headers);
	}

	/// <summary>
	/// Failures such as an empty history are swallowed; Forward is enabled only when GoBack did not
	/// throw.
	/// </summary>
	public void GoBack()
	{
		try
		{
			browser.GoBack();
			_toolBarButtonForward.Enabled = true;
		}
		catch { }
	}

	public void GoForward()
	{
		try
		{
			browser.GoForward();
		}
		catch { }
	}

	public void Stop()
	{
		try
		{
			browser.Stop();
		}
		catch { }
	}

	/// <summary>
	/// Hides Control.Refresh, so a call through a Control reference repaints instead of reloading
	/// the page.
	/// </summary>
	public new void Refresh()
	{
		try
		{
			object flags = 0;
			browser.Refresh2(ref flags);
		}
		catch { }
	}

	/// <summary>
	/// Each check below can overwrite file, so the last match wins. The first two checks apply only
	/// after the first load with navigation hidden; the last two apply regardless. Substring(7)
	/// drops the first seven characters of the URL, and one trailing slash is trimmed.
	/// </summary>
	private void _webBrowser_BeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
	{
		string url = (string)e.uRL;
		string file = string.Empty;

		if (_complete && !_showNavigation && url.IndexOf(StringDecoder.Decode("ᒣᒘᒘ")) == -1)
		{
			file = url;
			if (file.EndsWith("/"))
				file = file.Substring(0, file.Length - 1);
		}
		
		if (_complete && !_showNavigation && url.ToLower().StartsWith(StringDecoder.Decode("ᓏᓒᓕᓎᒣᒘᒘ")))
		{
			file = url.Substring(7);
			if (file.EndsWith("/"))
				file = file.Substring(0, file.Length - 1);
		}

		if (url.ToLower().EndsWith(StringDecoder.Decode("ᒗᓌᓜᓝ")) && url.IndexOf(StringDecoder.Decode("ᒣᒘᒘ")) == -1)
		{
			file = url;
		}

		if (url.ToLower().EndsWith(StringDecoder.Decode("ᒗᓌᓜᓝ")) && url.ToLower().StartsWith(StringDecoder.Decode("ᓏᓒᓕᓎᒣᒘᒘ")))
		{
			file = url.Substring(7);
			if (file.EndsWith("/"))
				file = file.Substring(0, file.Length - 1);
		}

		// Existence is checked against the application base directory, but the unresolved path
		// goes to OpenFileByPath; an absolute file makes Path.Combine return it unchanged.
		if (file.Length > 0 && File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)))
		{
			GetMainForm().OpenFileByPath(file);
			e.cancel = true;
			return;
		}
            
		// A derived path that does not exist is reported and still cancels navigation; an empty
		// file lets the browser proceed.
		if (file.Length > 0)
		{
			MessageBox.Show(
				string.Format(StringDecoder.Decode("ᒽᓑᓎᒉᓜᓙᓎᓌᓒᓏᓒᓎᓍᒉᓏᓒᓕᓎᒉᒑᒋᓤᒙᓦᒋᒒᒉᓍᓘᓎᓜᒉᓗᓘᓝᒉᓎᓡᓒᓜᓝᒗ"), file), 
				"CodeSmith Studio", 
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
                
			e.cancel = true;
		}
	}

	/// <summary>
	/// Handing back the new pane's Application object makes the popup load in that pane.
	/// </summary>
	private void _webBrowser_NewWindow2(object sender, DWebBrowserEvents2_NewWindow2Event e)
	{
		BrowserPane pane = GetMainForm().CreateNewDocument();
		e.ppDisp = pane.browser.Application;
	}

	/// <summary>
	/// Example: a pane 200 high gives the browser top 26 and height 174 with navigation shown, or
	/// top 0 and height 200 without it.
	/// </summary>
	private void _this_Resize(object sender, EventArgs e)
	{
		browser.Left = 0;
		browser.Width = Width;
		
		if (GetShowNavigation())
		{
			browser.Top = 26;
			browser.Height = Height - 26;
		}
		else
		{
			browser.Top = 0;
			browser.Height = Height;
		}
	}

	private void _webBrowserToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
	{
		// The tag text is lowercased and trimmed before matching; any other text matches no case
		// and does nothing.
		switch (e.Button.Tag.ToString().ToLower().Trim())
		{
			case "back":
				GoBack();
				break;
			case "forward":
				GoForward();
				break;
			case "stop":
				Stop();
				break;
			case "refresh":
				Refresh();
				break;
		}
	}

	/// <summary>
	/// Runs the layout once so the browser's placement matches the navigation flag before any
	/// resize.
	/// </summary>
	private void _this_Load(object sender, EventArgs e)
	{
		_this_Resize(this, EventArgs.Empty);
	}

}

internal class BrowserPaneEventArgs
{
	private BrowserPane _browser = null;

	public BrowserPaneEventArgs(BrowserPane webBrowser)
	{
		_browser = webBrowser;
	}

	public BrowserPane GetBrowserPane()
	{
		return _browser;
	}
}

internal delegate void BrowserPaneEventHandler(object sender, BrowserPaneEventArgs e);
