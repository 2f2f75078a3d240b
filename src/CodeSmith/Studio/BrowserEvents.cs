/*
 * Turns the web browser control's DWebBrowserEvents2 callbacks into events on an AxWebBrowser. For
 * each callback, AxWebBrowserEventMulticaster puts the arguments into the matching event class
 * below. It then passes that object, with the parent as sender, to the parent's Raise_ method of
 * the same name. Where the callback has ref parameters, it copies the event object's fields back
 * into them after that call. Because the event classes expose plain writable fields, a value
 * changed on the event object during the Raise_ call, such as cancel, is what the browser
 * receives. Callbacks without ref parameters only report.
 */
#pragma warning disable 437

using System;
using System.Security.Permissions;

using SHDocVw;

using Microsoft.Win32;

namespace CodeSmith.Studio
{
	#region DWebBrowserEvents2 event classes
	
	/// <summary>
	/// One event class per callback, each holding that callback's arguments as public writable
	/// fields; the multicaster reads a field back only when the callback took it by ref.
	/// </summary>
	public class DWebBrowserEvents2_PrivacyImpactedStateChangeEvent 
	{
		public bool bImpacted;
		public DWebBrowserEvents2_PrivacyImpactedStateChangeEvent(bool bImpacted)
		{
			this.bImpacted = bImpacted;
		}
	}

	public class DWebBrowserEvents2_PrintTemplateTeardownEvent 
	{
		public object pDisp;
		public DWebBrowserEvents2_PrintTemplateTeardownEvent(object pDisp)
		{
			this.pDisp = pDisp;
		}
	}

	public class DWebBrowserEvents2_PrintTemplateInstantiationEvent 
	{
		public object pDisp;
		public DWebBrowserEvents2_PrintTemplateInstantiationEvent(object pDisp)
		{
			this.pDisp = pDisp;
		}
	}

	/// <summary>
	/// cancel starts as the browser's own value and is copied back after the Raise_ call, so
	/// setting it to true on this object is what the browser sees.
	/// </summary>
	public class DWebBrowserEvents2_FileDownloadEvent 
	{
		public bool cancel;
		public DWebBrowserEvents2_FileDownloadEvent(bool cancel)
		{
			this.cancel = cancel;
		}
	}

	/// <summary>
	/// The int is passed through as the browser gave it; nothing is copied back.
	/// </summary>
	public class DWebBrowserEvents2_SetSecureLockIconEvent 
	{
		public int secureLockIcon;
		public DWebBrowserEvents2_SetSecureLockIconEvent(int secureLockIcon)
		{
			this.secureLockIcon = secureLockIcon;
		}
	}

	public class DWebBrowserEvents2_WindowSetHeightEvent 
	{
		public int height;
		public DWebBrowserEvents2_WindowSetHeightEvent(int height)
		{
			this.height = height;
		}
	}

	public class DWebBrowserEvents2_WindowSetWidthEvent 
	{
		public int width;
		public DWebBrowserEvents2_WindowSetWidthEvent(int width)
		{
			this.width = width;
		}
	}

	public class DWebBrowserEvents2_WindowSetTopEvent 
	{
		public int top;
		public DWebBrowserEvents2_WindowSetTopEvent(int top)
		{
			this.top = top;
		}
	}

	public class DWebBrowserEvents2_WindowSetLeftEvent 
	{
		public int left;
		public DWebBrowserEvents2_WindowSetLeftEvent(int left)
		{
			this.left = left;
		}
	}

	public class DWebBrowserEvents2_WindowSetResizableEvent 
	{
		public bool resizable;
		public DWebBrowserEvents2_WindowSetResizableEvent(bool resizable)
		{
			this.resizable = resizable;
		}
	}

	public class DWebBrowserEvents2_OnTheaterModeEvent 
	{
		public bool theaterMode;
		public DWebBrowserEvents2_OnTheaterModeEvent(bool theaterMode)
		{
			this.theaterMode = theaterMode;
		}
	}

	public class DWebBrowserEvents2_OnFullScreenEvent 
	{
		public bool fullScreen;
		public DWebBrowserEvents2_OnFullScreenEvent(bool fullScreen)
		{
			this.fullScreen = fullScreen;
		}
	}

	public class DWebBrowserEvents2_OnStatusBarEvent 
	{
		public bool statusBar;
		public DWebBrowserEvents2_OnStatusBarEvent(bool statusBar)
		{
			this.statusBar = statusBar;
		}
	}

	public class DWebBrowserEvents2_OnMenuBarEvent 
	{
		public bool menuBar;

		public DWebBrowserEvents2_OnMenuBarEvent(bool menuBar) 
		{
			this.menuBar = menuBar;
		}
	}

	public class DWebBrowserEvents2_OnToolBarEvent 
	{
		public bool toolBar;

		public DWebBrowserEvents2_OnToolBarEvent(bool toolBar) 
		{
			this.toolBar = toolBar;
		}
	}

	public class DWebBrowserEvents2_OnVisibleEvent 
	{
		public bool visible;
		public DWebBrowserEvents2_OnVisibleEvent(bool visible)
		{
			this.visible = visible;
		}
	}

	public class DWebBrowserEvents2_PropertyChangeEvent 
	{
		public string szProperty;
		public DWebBrowserEvents2_PropertyChangeEvent(string szProperty)
		{
			this.szProperty = szProperty;
		}
	}

	public class DWebBrowserEvents2_TitleChangeEvent 
	{
		public string text;
		public DWebBrowserEvents2_TitleChangeEvent(string text)
		{
			this.text = text;
		}
	}

	public class DWebBrowserEvents2_StatusTextChangeEvent 
	{
		public string text;
		public DWebBrowserEvents2_StatusTextChangeEvent(string text)
		{
			this.text = text;
		}
	}

	/// <summary>
	/// Only nPage and fDone are copied back to the browser; pDisp arrives by value, so changing it
	/// here has no effect outside.
	/// </summary>
	public class DWebBrowserEvents2_UpdatePageStatusEvent 
	{
		public object pDisp;
		public object nPage;
		public object fDone;
		public DWebBrowserEvents2_UpdatePageStatusEvent(object pDisp, object nPage, object fDone)
		{
			this.pDisp = pDisp;
			this.nPage = nPage;
			this.fDone = fDone;
		}
	}

	/// <summary>
	/// Every field except pDisp is written back into the callback's ref parameters after the Raise_
	/// call.
	/// </summary>
	public class DWebBrowserEvents2_NavigateErrorEvent 
	{
		public object pDisp;
		public object uRL;
		public object frame;
		public object statusCode;
		public bool cancel;
		public DWebBrowserEvents2_NavigateErrorEvent(object pDisp, object uRL, object frame, object statusCode, bool cancel)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
			this.frame = frame;
			this.statusCode = statusCode;
			this.cancel = cancel;
		}
	}

	/// <summary>
	/// cX and cY arrive by ref and are copied back, so values changed here are returned to the
	/// browser.
	/// </summary>
	public class DWebBrowserEvents2_ClientToHostWindowEvent 
	{
		public int cX;
		public int cY;
		public DWebBrowserEvents2_ClientToHostWindowEvent(int cX, int cY)
		{
			this.cX = cX;
			this.cY = cY;
		}
	}

	/// <summary>
	/// Only cancel is copied back; isChildWindow is input only.
	/// </summary>
	public class DWebBrowserEvents2_WindowClosingEvent 
	{
		public bool isChildWindow;
		public bool cancel;
		public DWebBrowserEvents2_WindowClosingEvent(bool isChildWindow, bool cancel)
		{
			this.isChildWindow = isChildWindow;
			this.cancel = cancel;
		}
	}

	public class DWebBrowserEvents2_DocumentCompleteEvent 
	{
		public object pDisp;
		public object uRL;
		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	public class DWebBrowserEvents2_NavigateComplete2Event 
	{
		public object pDisp;
		public object uRL;
		public DWebBrowserEvents2_NavigateComplete2Event(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	/// <summary>
	/// Both ppDisp and cancel are copied back, so the object left in ppDisp after the Raise_ call
	/// is the one returned to the browser.
	/// </summary>
	public class DWebBrowserEvents2_NewWindow2Event 
	{
		public object ppDisp;
		public bool cancel;
		public DWebBrowserEvents2_NewWindow2Event(object ppDisp, bool cancel)
		{
			this.ppDisp = ppDisp;
			this.cancel = cancel;
		}
	}

	/// <summary>
	/// All fields but pDisp flow back to the browser. For example, cancel arrives as false; if
	/// e.cancel is true when Raise_BeforeNavigate2 returns, the copy-back step hands true to the
	/// browser.
	/// </summary>
	public class DWebBrowserEvents2_BeforeNavigate2Event 
	{
		public object pDisp;
		public object uRL;
		public object flags;
		public object targetFrameName;
		public object postData;
		public object headers;
		public bool cancel;
		public DWebBrowserEvents2_BeforeNavigate2Event(object pDisp, object uRL, object flags, object targetFrameName, object postData, object headers, bool cancel)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
			this.flags = flags;
			this.targetFrameName = targetFrameName;
			this.postData = postData;
			this.headers = headers;
			this.cancel = cancel;
		}
	}

	public class DWebBrowserEvents2_CommandStateChangeEvent 
	{
		public int command;
		public bool enable;
		public DWebBrowserEvents2_CommandStateChangeEvent(int command, bool enable)
		{
			this.command = command;
			this.enable = enable;
		}
	}

	/// <summary>
	/// Both values are passed on as given, with no scaling or checking.
	/// </summary>
	public class DWebBrowserEvents2_ProgressChangeEvent 
	{
		public int progress;
		public int progressMax;
		public DWebBrowserEvents2_ProgressChangeEvent(int progress, int progressMax)
		{
			this.progress = progress;
			this.progressMax = progressMax;
		}
	}

	#endregion
	
	/// <summary>
	/// The sink object for DWebBrowserEvents2 callbacks. Every method is virtual, builds a new
	/// event object per call and forwards it to the same parent control.
	/// </summary>
	public class AxWebBrowserEventMulticaster : DWebBrowserEvents2
	{
		/// <summary>
		/// Set once in the constructor. Every callback calls through it, so it must be non-null
		/// before the first callback arrives.
		/// </summary>
		private AxWebBrowser parent;

		public AxWebBrowserEventMulticaster(AxWebBrowser parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// This is the report-only pattern: wrap the value, raise, return. Nothing flows back to
		/// the browser.
		/// </summary>
		public virtual void PrivacyImpactedStateChange(bool bImpacted) 
		{
			DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e = new DWebBrowserEvents2_PrivacyImpactedStateChangeEvent(bImpacted);
			(parent).Raise_PrivacyImpactedStateChange(parent, e);
		}

		/// <summary>
		/// Only nPage and fDone are ref, so only they are refreshed from e afterwards.
		/// </summary>
		public virtual void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone) 
		{
			DWebBrowserEvents2_UpdatePageStatusEvent e = new DWebBrowserEvents2_UpdatePageStatusEvent(pDisp, nPage, fDone);
			(parent).Raise_UpdatePageStatus(parent, e);
			// The copy-back has to follow the Raise_ call. Before it, e still holds the incoming
			// values, and skipping it would drop any change made during the call.
			nPage = e.nPage; fDone = e.fDone;
		}

		public virtual void PrintTemplateTeardown(object pDisp) 
		{
			DWebBrowserEvents2_PrintTemplateTeardownEvent e = new DWebBrowserEvents2_PrintTemplateTeardownEvent(pDisp);
			(parent).Raise_PrintTemplateTeardown(parent, e);
		}

		public virtual void PrintTemplateInstantiation(object pDisp) 
		{
			DWebBrowserEvents2_PrintTemplateInstantiationEvent e = new DWebBrowserEvents2_PrintTemplateInstantiationEvent(pDisp);
			(parent).Raise_PrintTemplateInstantiation(parent, e);
		}

		/// <summary>
		/// Four ref arguments and cancel are wrapped together, so the Raise_ call can change any of
		/// them.
		/// </summary>
		public virtual void NavigateError(object pDisp, ref object uRL, ref object frame, ref object statusCode, ref bool cancel) 
		{
			DWebBrowserEvents2_NavigateErrorEvent e = new DWebBrowserEvents2_NavigateErrorEvent(pDisp, uRL, frame, statusCode, cancel);
			(parent).Raise_NavigateError(parent, e);
			// pDisp is not copied back because it was not passed by ref.
			uRL = e.uRL; frame = e.frame; statusCode = e.statusCode; cancel = e.cancel;
		}

		/// <summary>
		/// This is the ref pattern in its smallest form: wrap cancel, raise, then write e.cancel
		/// back.
		/// </summary>
		public virtual void FileDownload(ref bool cancel) 
		{
			DWebBrowserEvents2_FileDownloadEvent e = new DWebBrowserEvents2_FileDownloadEvent(cancel);
			(parent).Raise_FileDownload(parent, e);
			cancel = e.cancel;
		}

		public virtual void SetSecureLockIcon(int secureLockIcon) 
		{
			DWebBrowserEvents2_SetSecureLockIconEvent e = new DWebBrowserEvents2_SetSecureLockIconEvent(secureLockIcon);
			(parent).Raise_SetSecureLockIcon(parent, e);
		}

		/// <summary>
		/// Both coordinates come in by ref and go back out from e, so values changed during the
		/// call replace the browser's.
		/// </summary>
		public virtual void ClientToHostWindow(ref int cX, ref int cY) 
		{
			DWebBrowserEvents2_ClientToHostWindowEvent e = new DWebBrowserEvents2_ClientToHostWindowEvent(cX, cY);
			(parent).Raise_ClientToHostWindow(parent, e);
			cX = e.cX; cY = e.cY;
		}

		/// <summary>
		/// isChildWindow is wrapped for reading only; only cancel is returned.
		/// </summary>
		public virtual void WindowClosing(bool isChildWindow, ref bool cancel) 
		{
			DWebBrowserEvents2_WindowClosingEvent e = new DWebBrowserEvents2_WindowClosingEvent(isChildWindow, cancel);
			(parent).Raise_WindowClosing(parent, e);
			cancel = e.cancel;
		}

		public virtual void WindowSetHeight(int height) 
		{
			DWebBrowserEvents2_WindowSetHeightEvent e = new DWebBrowserEvents2_WindowSetHeightEvent(height);
			(parent).Raise_WindowSetHeight(parent, e);
		}

		public virtual void WindowSetWidth(int width) 
		{
			DWebBrowserEvents2_WindowSetWidthEvent e = new DWebBrowserEvents2_WindowSetWidthEvent(width);
			(parent).Raise_WindowSetWidth(parent, e);
		}

		public virtual void WindowSetTop(int top) 
		{
			DWebBrowserEvents2_WindowSetTopEvent e = new DWebBrowserEvents2_WindowSetTopEvent(top);
			(parent).Raise_WindowSetTop(parent, e);
		}

		public virtual void WindowSetLeft(int left) 
		{
			DWebBrowserEvents2_WindowSetLeftEvent e = new DWebBrowserEvents2_WindowSetLeftEvent(left);
			(parent).Raise_WindowSetLeft(parent, e);
		}

		public virtual void WindowSetResizable(bool resizable) 
		{
			DWebBrowserEvents2_WindowSetResizableEvent e = new DWebBrowserEvents2_WindowSetResizableEvent(resizable);
			(parent).Raise_WindowSetResizable(parent, e);
		}

		public virtual void OnTheaterMode(bool theaterMode) 
		{
			DWebBrowserEvents2_OnTheaterModeEvent e = new DWebBrowserEvents2_OnTheaterModeEvent(theaterMode);
			(parent).Raise_OnTheaterMode(parent, e);
		}

		public virtual void OnFullScreen(bool fullScreen) 
		{
			DWebBrowserEvents2_OnFullScreenEvent e = new DWebBrowserEvents2_OnFullScreenEvent(fullScreen);
			(parent).Raise_OnFullScreen(parent, e);
		}

		public virtual void OnStatusBar(bool statusBar) 
		{
			DWebBrowserEvents2_OnStatusBarEvent e = new DWebBrowserEvents2_OnStatusBarEvent(statusBar);
			(parent).Raise_OnStatusBar(parent, e);
		}


		public virtual void OnMenuBar(bool menuBar) 
		{
			DWebBrowserEvents2_OnMenuBarEvent e = new DWebBrowserEvents2_OnMenuBarEvent(menuBar);
			(parent).Raise_OnMenuBar(parent, e);
		}

		public virtual void OnToolBar(bool toolBar) 
		{
			DWebBrowserEvents2_OnToolBarEvent e = new DWebBrowserEvents2_OnToolBarEvent(toolBar);
			(parent).Raise_OnToolBar(parent, e);
		}

		public virtual void OnVisible(bool visible) 
		{
			DWebBrowserEvents2_OnVisibleEvent e = new DWebBrowserEvents2_OnVisibleEvent(visible);
			(parent).Raise_OnVisible(parent, e);
		}

		/// <summary>
		/// The callback has no arguments, so a fresh empty EventArgs is raised.
		/// </summary>
		public virtual void OnQuit() 
		{
			System.EventArgs e = new System.EventArgs();
			(parent).Raise_OnQuit(parent, e);
		}

		public virtual void DocumentComplete(object pDisp, ref object uRL) 
		{
			DWebBrowserEvents2_DocumentCompleteEvent e = new DWebBrowserEvents2_DocumentCompleteEvent(pDisp, uRL);
			(parent).Raise_DocumentComplete(parent, e);
			uRL = e.uRL;
		}

		public virtual void NavigateComplete2(object pDisp, ref object uRL) 
		{
			DWebBrowserEvents2_NavigateComplete2Event e = new DWebBrowserEvents2_NavigateComplete2Event(pDisp, uRL);
			(parent).Raise_NavigateComplete2(parent, e);
			uRL = e.uRL;
		}

		/// <summary>
		/// ppDisp and cancel are both ref, and both are taken from e after the Raise_ call.
		/// </summary>
		public virtual void NewWindow2(ref object ppDisp, ref bool cancel) 
		{
			DWebBrowserEvents2_NewWindow2Event e = new DWebBrowserEvents2_NewWindow2Event(ppDisp, cancel);
			(parent).Raise_NewWindow2(parent, e);
			ppDisp = e.ppDisp; cancel = e.cancel;
		}

		/// <summary>
		/// Six of the seven arguments are ref; pDisp alone is by value.
		/// </summary>
		public virtual void BeforeNavigate2(object pDisp, ref object uRL, ref object flags, ref object targetFrameName,
							ref object postData, ref object headers, ref bool cancel) 
		{
			DWebBrowserEvents2_BeforeNavigate2Event e = new DWebBrowserEvents2_BeforeNavigate2Event(pDisp, uRL, flags,
											targetFrameName, postData, headers, cancel);
			(parent).Raise_BeforeNavigate2(parent, e);
			// These two lines write every ref argument back from e, so none of the Raise_ call's
			// changes are lost.
			uRL = e.uRL; flags = e.flags; targetFrameName = e.targetFrameName;
			postData = e.postData; headers = e.headers; cancel = e.cancel;
		}

		public virtual void PropertyChange(string szProperty) 
		{
			DWebBrowserEvents2_PropertyChangeEvent e = new DWebBrowserEvents2_PropertyChangeEvent(szProperty);
			(parent).Raise_PropertyChange(parent, e);
		}

		public virtual void TitleChange(string text) 
		{
			DWebBrowserEvents2_TitleChangeEvent e = new DWebBrowserEvents2_TitleChangeEvent(text);
			(parent).Raise_TitleChange(parent, e);
		}

		/// <summary>
		/// Like OnQuit, this callback carries no data and raises an empty EventArgs.
		/// </summary>
		public virtual void DownloadComplete() 
		{
			System.EventArgs e = new System.EventArgs();
			( parent ).Raise_DownloadComplete( parent, e );
		}

		public virtual void DownloadBegin() 
		{
			System.EventArgs e = new System.EventArgs();
			( parent ).Raise_DownloadBegin( parent, e );
		}

		public virtual void CommandStateChange(int command, bool enable) 
		{
			DWebBrowserEvents2_CommandStateChangeEvent e = new DWebBrowserEvents2_CommandStateChangeEvent(command, enable);
			(parent).Raise_CommandStateChange(parent, e);
		}

		/// <summary>
		/// Both values are passed through as given; nothing is returned.
		/// </summary>
		public virtual void ProgressChange(int progress, int progressMax) 
		{
			DWebBrowserEvents2_ProgressChangeEvent e = new DWebBrowserEvents2_ProgressChangeEvent(progress, progressMax);
			(parent).Raise_ProgressChange(parent, e);
		}

		/// <summary>
		/// The text is wrapped and raised as given; a change to e.text does not reach the browser.
		/// </summary>
		public virtual void StatusTextChange(string text) 
		{
			DWebBrowserEvents2_StatusTextChangeEvent e = new DWebBrowserEvents2_StatusTextChangeEvent(text);
			(parent).Raise_StatusTextChange(parent, e);
		}
	}
}
