// Stand-in for the Windows web-browser ActiveX control and the wrapper of it from its interop assembly: plain, no
// renderer. It loads local files, file: addresses and about:blank, shows a page as text with the HTML tags stripped and
// lists the page's links below the text (a click follows one). Any other address shows a plain message page. Its
// events go out through the project's sink, AxWebBrowserEventMulticaster, as the control's callbacks would.

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CodeSmith.Studio
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		// Command ids of CommandStateChange.
		private const int NavigateForward = 1;
		private const int NavigateBack = 2;
		private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

		private AxWebBrowserEventMulticaster sink;
		private TextBox page = new TextBox();
		private ListBox links = new ListBox();
		private ArrayList hrefs = new ArrayList();
		private ArrayList targets = new ArrayList();
		private ArrayList history = new ArrayList();
		private int current = -1;
		// Navigation is completed from a timer, after the caller returns, as the control does it.
		private Timer timer = new Timer();
		private string pending;
		private int pendingIndex;
		private string locationUrl = string.Empty;
		private string locationName = string.Empty;
		private AxHost.State ocxState;

		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
		public event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
		public event DWebBrowserEvents2_TitleChangeEventHandler TitleChange;
		public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;
		public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
		public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;
		public event EventHandler DownloadBegin;
		public event EventHandler DownloadComplete;

		public AxWebBrowser()
		{
			sink = new AxWebBrowserEventMulticaster(this);
			page.Multiline = true;
			page.ReadOnly = true;
			page.BackColor = SystemColors.Window;
			page.ScrollBars = ScrollBars.Vertical;
			page.Dock = DockStyle.Fill;
			links.Dock = DockStyle.Bottom;
			links.Visible = false;
			links.Click += new EventHandler(links_Click);
			Controls.Add(page);
			Controls.Add(links);
			timer.Interval = 1;
			timer.Tick += new EventHandler(timer_Tick);
		}

		public AxHost.State OcxState
		{
			get
			{
				return ocxState;
			}
			set
			{
				// The state is only stored here, whereas setting OcxState on the real AxHost loads
				// the persisted state into the ActiveX control.
				ocxState = value;
			}
		}

		public object Application
		{
			get
			{
				// Returns this wrapper control, whereas the real control hands back its browser
				// automation object.
				return this;
			}
		}

		public string LocationURL
		{
			get
			{
				return locationUrl;
			}
		}

		public string LocationName
		{
			get
			{
				return locationName;
			}
		}

		/// <summary>
		/// BeginInit and EndInit do nothing here, whereas AxHost uses this pair to defer creating
		/// and setting up the ActiveX control.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Flags, target frame, post data and headers only reach the BeforeNavigate2 handlers;
		/// unlike the real control, nothing is posted, no header is sent and no frame is chosen.
		/// </summary>
		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			Begin(url, -1, flags, targetFrameName, postData, headers);
		}

		public void GoBack()
		{
			// With nothing to go back to, this stub throws InvalidOperationException, whereas the
			// real control fails with a COM error.
			if (current <= 0)
				throw new InvalidOperationException("There is no page to go back to.");
			Begin((string)history[current - 1], current - 1, 0, string.Empty, string.Empty, string.Empty);
		}

		public void GoForward()
		{
			if (current >= history.Count - 1)
				throw new InvalidOperationException("There is no page to go forward to.");
			Begin((string)history[current + 1], current + 1, 0, string.Empty, string.Empty, string.Empty);
		}

		public void Stop()
		{
			if (!timer.Enabled)
				return;
			timer.Stop();
			sink.StatusTextChange(string.Empty);
			sink.DownloadComplete();
		}

		/// <summary>
		/// The level argument is ignored, and the page is reloaded synchronously within this call
		/// rather than later.
		/// </summary>
		public void Refresh2(ref object level)
		{
			if (current < 0)
				return;
			sink.DownloadBegin();
			Load((string)history[current]);
			sink.TitleChange(locationName);
			sink.DownloadComplete();
		}

		/// <summary>
		/// Asks the handlers first; a handler may cancel (or rewrite the address). index is the history entry to
		/// move to, or -1 for a new one.
		/// </summary>
		private void Begin(string url, int index, object flags, object target, object postData, object headers)
		{
			object address = url;
			bool cancel = false;
			sink.BeforeNavigate2(this, ref address, ref flags, ref target, ref postData, ref headers, ref cancel);
			if (cancel)
				return;
			pending = Convert.ToString(address);
			pendingIndex = index;
			sink.DownloadBegin();
			sink.StatusTextChange("Opening " + pending);
			sink.ProgressChange(0, 100);
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();
			Load(pending);
			if (pendingIndex < 0)
			{
				history.RemoveRange(current + 1, history.Count - current - 1);
				history.Add(locationUrl);
				current = history.Count - 1;
			}
			else
				current = pendingIndex;
			object url = locationUrl;
			sink.NavigateComplete2(this, ref url);
			sink.TitleChange(locationName);
			sink.CommandStateChange(NavigateBack, current > 0);
			sink.CommandStateChange(NavigateForward, current < history.Count - 1);
			sink.ProgressChange(100, 100);
			sink.StatusTextChange("Done");
			sink.DownloadComplete();
			url = locationUrl;
			sink.DocumentComplete(this, ref url);
		}

		/// <summary>
		/// Shows the page at url and sets LocationURL, LocationName and the link list.
		/// </summary>
		private void Load(string url)
		{
			hrefs.Clear();
			targets.Clear();
			links.Items.Clear();
			locationUrl = url;
			locationName = url;
			string text = string.Empty;
			try
			{
				string path = null;
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
					path = new Uri(url).LocalPath;
				// A scheme has two letters or more, so "C:" is a drive.
				else if (!Regex.IsMatch(url, @"^[a-z][a-z0-9+.-]+:", RegexOptions.IgnoreCase))
					path = Path.GetFullPath(url);
				if (path == null && url != "about:blank")
				{
					locationName = "Cannot display the page";
					text = "The address " + url + " cannot be opened here: only local files are shown.";
				}
				else if (path != null)
				{
					Uri uri = new Uri(path);
					locationUrl = Address(uri);
					locationName = Path.GetFileName(path);
					text = File.ReadAllText(path);
					if (Path.GetExtension(path).ToLower().StartsWith(".htm"))
						text = FromHtml(text, uri);
				}
			}
			catch (Exception ex)
			{
				// A failed load becomes a message page followed by the normal completion events,
				// whereas the real control raises NavigateError, which this stub never raises.
				locationName = "Cannot display the page";
				text = "The address " + url + " cannot be opened: " + ex.Message;
			}
			page.Text = text;
			links.Visible = hrefs.Count > 0;
		}

		/// <summary>
		/// Returns the text of the page, takes LocationName from its title and fills the link list.
		/// </summary>
		private string FromHtml(string html, Uri baseUri)
		{
			Match title = Regex.Match(html, @"<title[^>]*>(.*?)</title\s*>", Options);
			if (title.Success && Decode(title.Groups[1].Value).Length > 0)
				locationName = Decode(title.Groups[1].Value);
			html = Regex.Replace(html, @"<(head|title|script|style)\b.*?</\1\s*>|<!--.*?-->", string.Empty, Options);
			html = Regex.Replace(html, @"\s+", " ");
			foreach (Match a in Regex.Matches(html, @"<a\b([^>]*)>(.*?)</a\s*>", Options))
			{
				string href = Attribute(a.Groups[1].Value, "href");
				if (href == null)
					continue;
				string label = Decode(Regex.Replace(a.Groups[2].Value, "<[^>]*>", string.Empty));
				Uri uri;
				hrefs.Add(Uri.TryCreate(baseUri, href, out uri) ? Address(uri) : href);
				targets.Add(Attribute(a.Groups[1].Value, "target"));
				links.Items.Add(label.Length > 0 ? label : href);
			}
			html = Regex.Replace(html, @"<(br|hr|/?(p|div|h\d|li|tr|table|ul|ol|pre|blockquote))\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			StringBuilder text = new StringBuilder();
			foreach (string line in Regex.Replace(html, "<[^>]*>", string.Empty).Split('\n'))
			{
				string s = Decode(line);
				if (s.Length > 0 || (text.Length > 0 && !text.ToString().EndsWith("\r\n\r\n")))
					text.Append(s + "\r\n");
			}
			return text.ToString().Trim();
		}

		private static string Attribute(string attributes, string name)
		{
			Match m = Regex.Match(attributes, @"(^|\s)" + name + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
			return m.Success ? WebUtility.HtmlDecode(m.Groups[3].Value + m.Groups[4].Value + m.Groups[5].Value) : null;
		}

		private static string Decode(string html)
		{
			return WebUtility.HtmlDecode(html).Trim();
		}

		/// <summary>
		/// File addresses are given as "file://" and the plain local path, the form the host takes apart.
		/// </summary>
		private static string Address(Uri uri)
		{
			return uri.IsFile ? "file://" + uri.LocalPath : uri.AbsoluteUri;
		}

		/// <summary>
		/// A link with target _blank asks the host for a new window (NewWindow2); the page opens in the browser
		/// the host hands back in ppDisp, or here when it hands back none.
		/// </summary>
		private void links_Click(object sender, EventArgs e)
		{
			int i = links.SelectedIndex;
			if (i < 0)
				return;
			string target = (string)targets[i];
			AxWebBrowser browser = this;
			if (string.Compare(target, "_blank", true) == 0)
			{
				object window = null;
				bool cancel = false;
				sink.NewWindow2(ref window, ref cancel);
				if (cancel)
					return;
				if (window is AxWebBrowser)
				{
					browser = (AxWebBrowser)window;
					target = null;
				}
			}
			browser.Begin((string)hrefs[i], -1, 0, target == null ? string.Empty : target, string.Empty, string.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}

		internal void Raise_BeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			if (BeforeNavigate2 != null)
				BeforeNavigate2(sender, e);
		}

		internal void Raise_NavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
		{
			if (NavigateComplete2 != null)
				NavigateComplete2(sender, e);
		}

		internal void Raise_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			if (DocumentComplete != null)
				DocumentComplete(sender, e);
		}

		internal void Raise_NewWindow2(object sender, DWebBrowserEvents2_NewWindow2Event e)
		{
			if (NewWindow2 != null)
				NewWindow2(sender, e);
		}

		internal void Raise_TitleChange(object sender, DWebBrowserEvents2_TitleChangeEvent e)
		{
			if (TitleChange != null)
				TitleChange(sender, e);
		}

		internal void Raise_CommandStateChange(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
		{
			if (CommandStateChange != null)
				CommandStateChange(sender, e);
		}

		internal void Raise_ProgressChange(object sender, DWebBrowserEvents2_ProgressChangeEvent e)
		{
			if (ProgressChange != null)
				ProgressChange(sender, e);
		}

		internal void Raise_StatusTextChange(object sender, DWebBrowserEvents2_StatusTextChangeEvent e)
		{
			if (StatusTextChange != null)
				StatusTextChange(sender, e);
		}

		internal void Raise_DownloadBegin(object sender, EventArgs e)
		{
			if (DownloadBegin != null)
				DownloadBegin(sender, e);
		}

		internal void Raise_DownloadComplete(object sender, EventArgs e)
		{
			if (DownloadComplete != null)
				DownloadComplete(sender, e);
		}

		// The callbacks below never come from this plain viewer (no frames, printing, windows of its own).

		internal void Raise_PrivacyImpactedStateChange(object sender, DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e)
		{
		}

		internal void Raise_UpdatePageStatus(object sender, DWebBrowserEvents2_UpdatePageStatusEvent e)
		{
		}

		internal void Raise_PrintTemplateTeardown(object sender, DWebBrowserEvents2_PrintTemplateTeardownEvent e)
		{
		}

		internal void Raise_PrintTemplateInstantiation(object sender, DWebBrowserEvents2_PrintTemplateInstantiationEvent e)
		{
		}

		internal void Raise_NavigateError(object sender, DWebBrowserEvents2_NavigateErrorEvent e)
		{
		}

		internal void Raise_FileDownload(object sender, DWebBrowserEvents2_FileDownloadEvent e)
		{
		}

		internal void Raise_SetSecureLockIcon(object sender, DWebBrowserEvents2_SetSecureLockIconEvent e)
		{
		}

		internal void Raise_ClientToHostWindow(object sender, DWebBrowserEvents2_ClientToHostWindowEvent e)
		{
		}

		internal void Raise_WindowClosing(object sender, DWebBrowserEvents2_WindowClosingEvent e)
		{
		}

		internal void Raise_WindowSetHeight(object sender, DWebBrowserEvents2_WindowSetHeightEvent e)
		{
		}

		internal void Raise_WindowSetWidth(object sender, DWebBrowserEvents2_WindowSetWidthEvent e)
		{
		}

		internal void Raise_WindowSetTop(object sender, DWebBrowserEvents2_WindowSetTopEvent e)
		{
		}

		internal void Raise_WindowSetLeft(object sender, DWebBrowserEvents2_WindowSetLeftEvent e)
		{
		}

		internal void Raise_WindowSetResizable(object sender, DWebBrowserEvents2_WindowSetResizableEvent e)
		{
		}

		internal void Raise_OnTheaterMode(object sender, DWebBrowserEvents2_OnTheaterModeEvent e)
		{
		}

		internal void Raise_OnFullScreen(object sender, DWebBrowserEvents2_OnFullScreenEvent e)
		{
		}

		internal void Raise_OnStatusBar(object sender, DWebBrowserEvents2_OnStatusBarEvent e)
		{
		}

		internal void Raise_OnMenuBar(object sender, DWebBrowserEvents2_OnMenuBarEvent e)
		{
		}

		internal void Raise_OnToolBar(object sender, DWebBrowserEvents2_OnToolBarEvent e)
		{
		}

		internal void Raise_OnVisible(object sender, DWebBrowserEvents2_OnVisibleEvent e)
		{
		}

		internal void Raise_OnQuit(object sender, EventArgs e)
		{
		}

		internal void Raise_PropertyChange(object sender, DWebBrowserEvents2_PropertyChangeEvent e)
		{
		}
	}
}
