// Stand-in for the interop assembly of the Windows web-browser ActiveX control (namespace SHDocVw): only the
// event sink interface, with exactly the callbacks that AxWebBrowserEventMulticaster implements. Plain, no renderer.

namespace SHDocVw
{
	/// <summary>
	/// Unlike the interop assembly, whose sink is a COM dispatch interface with a GUID and a
	/// dispatch ID on every callback, this stub is a plain .NET interface with no COM attributes.
	/// </summary>
	public interface DWebBrowserEvents2
	{
		void PrivacyImpactedStateChange(bool bImpacted);
		void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone);
		void PrintTemplateTeardown(object pDisp);
		void PrintTemplateInstantiation(object pDisp);
		void NavigateError(object pDisp, ref object uRL, ref object frame, ref object statusCode, ref bool cancel);
		void FileDownload(ref bool cancel);
		void SetSecureLockIcon(int secureLockIcon);
		void ClientToHostWindow(ref int cX, ref int cY);
		void WindowClosing(bool isChildWindow, ref bool cancel);
		void WindowSetHeight(int height);
		void WindowSetWidth(int width);
		void WindowSetTop(int top);
		void WindowSetLeft(int left);
		void WindowSetResizable(bool resizable);
		void OnTheaterMode(bool theaterMode);
		void OnFullScreen(bool fullScreen);
		void OnStatusBar(bool statusBar);
		void OnMenuBar(bool menuBar);
		void OnToolBar(bool toolBar);
		void OnVisible(bool visible);
		void OnQuit();
		void DocumentComplete(object pDisp, ref object uRL);
		void NavigateComplete2(object pDisp, ref object uRL);
		void NewWindow2(ref object ppDisp, ref bool cancel);
		void BeforeNavigate2(object pDisp, ref object uRL, ref object flags, ref object targetFrameName,
			ref object postData, ref object headers, ref bool cancel);
		void PropertyChange(string szProperty);
		void TitleChange(string text);
		void DownloadComplete();
		void DownloadBegin();
		void CommandStateChange(int command, bool enable);
		void ProgressChange(int progress, int progressMax);
		void StatusTextChange(string text);
	}
}
