/*
 * Opens and closes the studio's document windows and keeps the status bar, window menu, property
 * grid and a recently-used list of document keys in step with them. Template and file opens go
 * through existence checks before a document window is created. Browser-style documents are either
 * reused under a fixed key or given numbered keys. HandleDocumentActivated and AddRecentDocument
 * maintain recentDocumentKeys with the most recent key at index 0, and ActivatePreviousDocument
 * and ActivateNextDocument walk that list with wraparound. HandleDocumentClosing offers to save
 * dirty documents and then disposes their child controls.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;

using System.Windows.Forms;
using System.ComponentModel;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.DockableWindow;

using SchemaExplorer;
using CodeSmith.Engine;
using CodeSmith.Gui;

namespace CodeSmith.Studio
{
	public partial class MainForm : Form, IMessageFilter
	{
		internal void OpenTemplate(CodeSmith.Engine.ICodeTemplateInfo info)
		{
			// A missing file produces only an error box, so OpenTemplateDocument is never handed a
			// path that is absent at this moment.
			if(System.IO.File.Exists(info.FullPath))
			{
				OpenTemplateDocument(info);
			}
			else
			{
				MessageBox.Show(this, info.FullPath + StringDecoder.Decode("ᑶᑳᑶᑳᒯᓒᓕᓎᒉᓍᓘᓎᓜᒉᓗᓘᓝᒉᓎᓡᓒᓜᓝᒗ"), StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shows the wait cursor for the whole open and restores the default cursor at the end,
		/// whether the file was opened or reported missing.
		/// </summary>
		internal void OpenFile(System.IO.FileInfo fileInfo)
		{
			this.Cursor = Cursors.WaitCursor;
			if(System.IO.File.Exists(fileInfo.FullName))
			{
				// The extension is lower-cased before the comparison, so the check ignores case
				// and the template branch runs for any casing of the decoded extension.
				if(fileInfo.Extension.ToLower() == StringDecoder.Decode("ᒗᓌᓜᓝ"))
				{
					OpenTemplateDocument(new CodeTemplateInfo(fileInfo.FullName));
				}
				else
				{
					OpenFileDocument(fileInfo);
				}
			}
			else
			{
				MessageBox.Show(this, fileInfo.FullName + StringDecoder.Decode("ᑶᑳᑶᑳᒯᓒᓕᓎᒉᓍᓘᓎᓜᒉᓗᓘᓝᒉᓎᓡᓒᓜᓝᒗ"), StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor = Cursors.Default;		
		}

		/// <summary>
		/// Moves the key to the front of recentDocumentKeys, so index 0 is the most recent and each key
		/// appears at most once, compared without regard to case.
		/// </summary>
		internal void AddRecentDocument(string file)
		{
			int index = FindRecentDocumentIndex(file);
			// Both branches insert at 0, and removing the old entry first is what keeps each key
			// in the list at most once.
			if(index >= 0)
			{
				recentDocumentKeys.RemoveAt(index);
				recentDocumentKeys.Insert(0, file);
			}
			else
			{
				recentDocumentKeys.Insert(0, file);
			}
		}

		/// <summary>
		/// Linear search that ignores case and returns -1 when the key is absent, so callers must
		/// check for a negative index.
		/// </summary>
		private int FindRecentDocumentIndex(string file)
		{
			for(int i = 0; i < recentDocumentKeys.Count; i++)
			{
				if(String.Compare((string)recentDocumentKeys[i], file, true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// A null or empty url does nothing beyond toggling the cursor. Otherwise a single browser
		/// window under one fixed key is created once and then reused, and later calls only
		/// navigate that existing pane.
		/// </summary>
		internal void OpenFileDocument(string url)
		{
			this.Cursor = Cursors.WaitCursor;
			ActiproSoftware.DockableWindow.DWDocumentWindow documentWindow = null;

			if(url != null && url.Length > 0)
			{
				if(!dockManager.Documents.Contains(StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ")))
				{
					documentWindow = dockManager.CreateDocumentWindow(StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ"), StringDecoder.Decode("ᒫᓛᓘᓠᓜᓎᓛ"), -1, new BrowserPane(this, url, true));
				}
				else
				{
					documentWindow = dockManager.Documents[dockManager.Documents.IndexOf(StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ"))];
					BrowserPane view = (BrowserPane)documentWindow.Child;
					view.Navigate(url);
				} 
       
				// The child's Tag points back to its window, so code that has only the control can
				// reach the dock window.
				documentWindow.Child.Tag = documentWindow;
				documentWindow.Activate();
				documentWindow.Child.Focus();
				UpdateDocumentCommandState();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Unlike OpenFileDocument, this always creates a new browser window. Its key is the shared
		/// browser prefix plus NextDocumentNumber, so it never collides with an open one.
		/// </summary>
		internal BrowserPane CreateNewDocument()
		{
			this.Cursor = Cursors.WaitCursor;
			ActiproSoftware.DockableWindow.DWDocumentWindow documentWindow = null;
			BrowserPane view = new BrowserPane(this, true);
			documentWindow = dockManager.CreateDocumentWindow(StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ") + NextDocumentNumber(), StringDecoder.Decode("ᒫᓛᓘᓠᓜᓎᓛ"), -1, view);

			documentWindow.Child.Tag = documentWindow;
			documentWindow.Activate();
			documentWindow.Child.Focus();
			UpdateDocumentCommandState();
			this.Cursor = Cursors.Default;
			return(view);
		}

		/// <summary>
		/// Scans open document keys with the browser prefix, parses the characters after index 18
		/// as an integer and returns one more than the largest. For example, with numbered keys
		/// ending in 1 and 3 it returns "4". With none open it returns "1", and a bare prefix with
		/// no suffix is skipped by the length check.
		/// </summary>
		internal string NextDocumentNumber()
		{
			int max = 0;
			for(int i = 0; i < dockManager.Documents.Count; i++)
			{
				if(dockManager.Documents[i].Key.StartsWith(StringDecoder.Decode("ᓀᓎᓋᒫᓛᓘᓠᓜᓎᓛᒭᓘᓌᓞᓖᓎᓗᓝ")))
				{
					string number = dockManager.Documents[i].Key.Substring(18);
					if(number.Length > 0 && Int32.Parse(number) > max)
						max = Int32.Parse(number);
				}
			}
			return((max + 1).ToString());
		}

		/// <summary>
		/// Hides the start-page window only if it is present, and refreshes command state because
		/// the set of visible documents changed.
		/// </summary>
		internal void HideWelcomeDocument()
		{
			if(dockManager.Documents.Contains(StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒭᓘᓌᓞᓖᓎᓗᓝ")))
			{
				dockManager.Documents[dockManager.Documents.IndexOf(StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒭᓘᓌᓞᓖᓎᓗᓝ"))].Hide();
				UpdateDocumentCommandState();
			}
		}

		internal void SetStatusText(string text)
		{
			// Text that is empty or only whitespace is replaced by a decoded default, so the panel
			// never shows blank.
			if(text.Trim().Length == 0)
			{
				text = StringDecoder.Decode("ᒻᓎᓊᓍᓢ");
			}
			statusTextPanel.Text = text;
		}

		/// <summary>
		/// Does nothing until InitializeWorkspace has created progressPanel. Application.DoEvents
		/// pumps pending messages so the bar repaints during long work on the UI thread, which also
		/// lets other UI events run inside this call.
		/// </summary>
		internal void ReportProgress(int minimum, int maximum, int value)
		{
			if(progressPanel != null)
			{
				progressPanel.SetRangeAndValue(minimum, maximum, value);
				Application.DoEvents();
			}
		}

		private void HandleFormLoad(object sender, System.EventArgs e)
		{
			LoadLayoutOrDefault();
		}

		private void HandleFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Always hides the last window. The loop relies on each Hide taking that window out of
			// Documents, and the layout is saved only after every document is gone.
			while(dockManager.Documents.Count > 0)
			{
				dockManager.Documents[dockManager.Documents.Count - 1].Hide();
			}
			SaveLayout();
		}

		/// <summary>
		/// Maps each key the dock manager asks for to one of the existing panel fields. Whatever
		/// those fields hold is returned, so they need to be assigned before the manager requests
		/// them. Unknown keys get a placeholder label rather than null.
		/// </summary>
		private void ResolveDockChild(object sender, ActiproSoftware.DockableWindow.DWGetChildEventArgs e)
		{
			string key = e.Key;
			if(key == StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᓀᓒᓗᓍᓘᓠ"))
			{
				e.Control = outputPanel;
			}
			else if(key == StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ"))
			{
				e.Control = propertyGrid;
			}
			else if(key == StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒮᓡᓙᓕᓘᓛᓎᓛ"))
			{
				e.Control = templateExplorerPanel;
			}
			else if(key == StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒮᓡᓙᓕᓘᓛᓎᓛ"))
			{
				e.Control = dataSourceExplorerPanel;
			}
			else
			{
				// If no child is found for the key, return a generic label
				Label lbl = new Label();
				lbl.BackColor = System.Drawing.SystemColors.Window;
				lbl.ForeColor = System.Drawing.SystemColors.WindowText;
				lbl.Text = StringDecoder.Decode("ᒷᓘᒉᓌᓑᓒᓕᓍᒉᓌᓘᓗᓝᓛᓘᓕᒉᓏᓘᓞᓗᓍᒉᓏᓘᓛᒉᓝᓘᓘᓕᒉᓠᓒᓗᓍᓘᓠᒉᒐ") + e.Key + StringDecoder.Decode("ᒐᒗ");
				e.Control = lbl;
			}
		}

		/// <summary>
		/// Each panel is created only when its field is still null, so instances set elsewhere are
		/// kept. The SelectedObjectChanged handler is attached on every call.
		/// </summary>
		private void InitializeWorkspace()
		{
			if(outputPanel == null)
			{
				outputPanel = new ResultsPanel(this);
			}

			if(propertyGrid == null)
			{
				propertyGrid = new CodeSmith.Gui.EnhancedPropertyGridControl(true);
			}

			propertyGrid.SelectedObjectChanged += new CodeSmith.Gui.EnhancedPropertyGridControl.SelectedObjectChangedEventHandler(SyncPropertyObject);
			
			if(templateExplorerPanel == null)
			{
				templateExplorerPanel = new CodeTemplateExplorerPanel(this);
			}
			
			if(dataSourceExplorerPanel == null)
			{
				dataSourceExplorerPanel = new DataSourceExplorerPanel();
			}
			
			UpdateEditorCommandState();
			UpdateDocumentCommandState();
			UpdateEditCommandState(true);
			
			// Fixed widths: progress 100, caretPositionPanel 170.
			progressPanel = new ProgressStatusPanel();
			progressPanel.BorderStyle = StatusBarPanelBorderStyle.None;
			progressPanel.Style = StatusBarPanelStyle.OwnerDraw;
			progressPanel.Text = "";
			progressPanel.Width = 100;

			// Add the progress bar status strip
			statusBar.Panels.Insert(1, progressPanel);

			caretPositionPanel = new CountStatusPanel();
			caretPositionPanel.BorderStyle = StatusBarPanelBorderStyle.None;
			caretPositionPanel.Style = StatusBarPanelStyle.OwnerDraw;
			caretPositionPanel.Text = "";
			caretPositionPanel.Width = 170;

			statusBar.Panels.Insert(2, caretPositionPanel);
			// The four semantic panels exist only when the configuration enables them, so these
			// fields stay unassigned otherwise.
			if (CurrentConfiguration().DisplaySemanticInformation)
			{
				StatusLanguagePanel = new StatusBarPanel();
				StatusLanguagePanel.BorderStyle = StatusBarPanelBorderStyle.None;
				StatusLanguagePanel.Style = StatusBarPanelStyle.OwnerDraw;
				StatusLanguagePanel.Text = "";
				StatusLanguagePanel.ToolTipText = StringDecoder.Decode("ᒵᓊᓗᓐᓞᓊᓐᓎ");
				StatusLanguagePanel.Width = 75;

				StatusLexicalStatePanel = new StatusBarPanel();
				StatusLexicalStatePanel.BorderStyle = StatusBarPanelBorderStyle.None;
				StatusLexicalStatePanel.Style = StatusBarPanelStyle.OwnerDraw;
				StatusLexicalStatePanel.Text = "";
				StatusLexicalStatePanel.ToolTipText = StringDecoder.Decode("ᒼᓝᓊᓝᓎ");
				StatusLexicalStatePanel.Width = 200;

				StatusTokenPanel = new StatusBarPanel();
				StatusTokenPanel.BorderStyle = StatusBarPanelBorderStyle.None;
				StatusTokenPanel.Style = StatusBarPanelStyle.OwnerDraw;
				StatusTokenPanel.Text = "";
				StatusTokenPanel.ToolTipText = StringDecoder.Decode("ᒽᓘᓔᓎᓗ");
				StatusTokenPanel.Width = 250;

				StatusNestingLevelPanel = new StatusBarPanel();
				StatusNestingLevelPanel.BorderStyle = StatusBarPanelBorderStyle.None;
				StatusNestingLevelPanel.Style = StatusBarPanelStyle.OwnerDraw;
				StatusNestingLevelPanel.Text = "";
				StatusNestingLevelPanel.ToolTipText = StringDecoder.Decode("ᒷᓎᓜᓝᓒᓗᓐᒉᒭᓎᓙᓝᓑ");
				StatusNestingLevelPanel.Width = 25;

				// Panels are inserted at index 1 in reverse, so the bar ends up as: existing first
				// panel, StatusLanguagePanel, StatusLexicalStatePanel, StatusTokenPanel, StatusNestingLevelPanel,
				// progressPanel, caretPositionPanel, then the rest.
				statusBar.Panels.Insert(1, StatusNestingLevelPanel);
				statusBar.Panels.Insert(1, StatusTokenPanel);
				statusBar.Panels.Insert(1, StatusLexicalStatePanel);
				statusBar.Panels.Insert(1, StatusLanguagePanel);
			}
		}

		/// <summary>
		/// Caches references to the four tool windows by key. A key not found leaves its property
		/// unchanged, and any exception is swallowed, keeping whatever was assigned before it.
		/// </summary>
		private void CacheToolWindows(object sender, EventArgs e)
		{
			try
			{
				int index = -1;
				index = dockManager.ToolWindows.IndexOf(StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒮᓡᓙᓕᓘᓛᓎᓛ"));
				if (index >= 0)
					this.TemplateExplorerWindow = dockManager.ToolWindows[index];

				index = dockManager.ToolWindows.IndexOf(StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒮᓡᓙᓕᓘᓛᓎᓛ"));
				if (index >= 0)
					this.DataSourceExplorerWindow = dockManager.ToolWindows[index];

				index = dockManager.ToolWindows.IndexOf(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ"));
				if (index >= 0)
					this.PropertyGridWindow = dockManager.ToolWindows[index];

				index = dockManager.ToolWindows.IndexOf(StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᓀᓒᓗᓍᓘᓠ"));
				if (index >= 0)
					this.OutputToolWindow = dockManager.ToolWindows[index];
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only documents implementing ISavableDocument and reporting IsDirty are prompted. The
		/// dialog offers Yes and No with no Cancel, so the window closes either way. Answering No
		/// discards changes.
		/// </summary>
		private void HandleDocumentClosing(object sender, ActiproSoftware.DockableWindow.DWDocumentWindowEventArgs e)
		{
			ISavableDocument document = e.DocumentWindow.Child as ISavableDocument;
			if(document != null && document.IsDirty)
			{
				// A non-empty FilePath saves in place. An empty one means the document has no file
				// yet, so a save dialog asks for a name.
				if(document.FilePath != string.Empty)
				{
					DialogResult result = MessageBox.Show(this, document.FilePath + StringDecoder.Decode("ᒉᓏᓒᓕᓎᒉᓑᓊᓜᒉᓌᓑᓊᓗᓐᓎᓍᒗᑳᑳᒭᓘᒉᓢᓘᓞᒉᓠᓊᓗᓝᒉᓝᓘᒉᓜᓊᓟᓎᒉᓝᓑᓎᒉᓌᓑᓊᓗᓐᓎᓜᒨ"), StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if(result == DialogResult.Yes)
					{
						// Save runs only when EnsureFileWritable returns true. Otherwise the
						// changes are dropped silently and the close still proceeds.
						if(EnsureFileWritable(document.FilePath))
							document.Save();
					}
				}
				else
				{
					DialogResult result = MessageBox.Show(this, StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍᒉᓏᓒᓕᓎᒉᓑᓊᓜᒉᓌᓑᓊᓗᓐᓎᓍᒗᑳᑳᒭᓘᒉᓢᓘᓞᒉᓠᓊᓗᓝᒉᓝᓘᒉᓜᓊᓟᓎᒉᓝᓑᓎᒉᓌᓑᓊᓗᓐᓎᓜᒨ"), StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if(result == DialogResult.Yes)
					{
						saveFileDialog = new SaveFileDialog();
						saveFileDialog.Filter = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒽᓎᓖᓙᓕᓊᓝᓎᓜᒉᒑᒓᒗᓌᓜᓝᒒᓥᒓᒗᓌᓜᓝ");

						if(saveFileDialog.ShowDialog() != DialogResult.Cancel)
						{
							if(EnsureFileWritable(saveFileDialog.FileName))
								document.SaveAs(saveFileDialog.FileName);
						}
					}
				}
			}

			// The child is disposed on every close, saved or not, and the grid is cleared so it
			// does not keep showing an object from the closed document.
			IDisposable disposable = e.DocumentWindow.Child as IDisposable;
			if(disposable != null)
				disposable.Dispose();

			propertyGrid.SelectedObject = null;
		}

		/// <summary>
		/// Moves toward more recent entries, index minus one, and wraps from index 0 to the oldest.
		/// An active key missing from the list gives -1, then -2, so nothing is activated.
		/// </summary>
		internal void ActivatePreviousDocument()
		{
			this.isSwitchingDocuments = true;
			
			int index = FindRecentDocumentIndex(this.dockManager.ActiveDocument.Key);
			if(index == 0)
			{
				index = recentDocumentKeys.Count - 1;
			}
			else
			{
				index--;
			}
			
			if(index >= 0)
			{
				int windowIndex = this.FindDocumentWindowIndex((string)recentDocumentKeys[index]);
				if(windowIndex >= 0)
				{
					this.dockManager.Documents[windowIndex].Activate();
					this.dockManager.Documents[windowIndex].Child.Focus();
				}
			}
		}

		/// <summary>
		/// Moves toward older entries and wraps from the last index back to 0. An active key
		/// missing from the list gives -1, which then becomes 0, the most recent entry.
		/// </summary>
		internal void ActivateNextDocument()
		{
			this.isSwitchingDocuments = true;
			
			int index = FindRecentDocumentIndex(this.dockManager.ActiveDocument.Key);
			if(index >= recentDocumentKeys.Count - 1)
			{
				index = 0;
			}
			else
			{
				index++;
			}
			
			if(index >= 0)
			{
				int windowIndex = this.FindDocumentWindowIndex((string)recentDocumentKeys[index]);
				if(windowIndex >= 0)
				{
					this.dockManager.Documents[windowIndex].Activate();
					this.dockManager.Documents[windowIndex].Child.Focus();
				}
			}
		}

		/// <summary>
		/// Finds a window by key, ignoring case, to match FindRecentDocumentIndex. Returns -1 if no
		/// open window has that key, so stale recent keys are skipped.
		/// </summary>
		private int FindDocumentWindowIndex(string name)
		{
			for(int i = 0; i < this.dockManager.Documents.Count; i++)
			{
				if(String.Compare(this.dockManager.Documents[i].Key, name, true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		private void HandleDocumentActivated(object sender, EventArgs e)
		{
			if(dockManager.ActiveDocument != null)
			{
				dockManager.ActiveDocument.Activate();
				dockManager.ActiveDocument.Child.Focus();
			}

			UpdateEditorCommandState();

			// The previous document's editor canvas is reset before activeDocumentControl is
			// overwritten on the next line. Reversing the order would reset the new document
			// instead.
			if(activeDocumentControl != null && activeDocumentControl is IEditorHost)
			{
				((IEditorHost)activeDocumentControl).Editor.ResetDoubleBufferCanvas(true);
			}

			activeDocumentControl = dockManager.ActiveDocument != null ? dockManager.ActiveDocument.Child : null;
			// Pushes the active document's property object into the grid. SyncPropertyObject
			// carries grid changes back the other way.
			IPropertyObjectHolder holder = GetActiveDocument() as IPropertyObjectHolder;
			
			if(holder != null)
			{
				this.propertyGrid.SelectedObject = holder.PropertyObject;
			}
			
			// While ctrlPressed is true the key is not moved to the front. If activations during
			// Ctrl-cycling ran AddRecentDocument, each target would jump to index 0 and the walk
			// would keep returning to the same two documents.
			if(!ctrlPressed && dockManager.ActiveDocument != null) 
			{
				AddRecentDocument(dockManager.ActiveDocument.Key);
			}
		}

		private void SyncPropertyObject(object sender, System.EventArgs e)
		{
			IPropertyObjectHolder holder = GetActiveDocument() as IPropertyObjectHolder;

			if(holder != null)
			{
				holder.PropertyObject = propertyGrid.SelectedObject;
			}
		}

		/// <summary>
		/// Browser panes show their page title as the tooltip. Every other window falls back to its
		/// dock key.
		/// </summary>
		private void HandleToolTipText(object sender, ActiproSoftware.DockableWindow.DWGetToolTipTextEventArgs e)
		{
			if (e.Window.Child is BrowserPane)
				e.ToolTipText = ((BrowserPane)e.Window.Child).GetTitle();
			else
				e.ToolTipText = e.Window.Key;
		}

		/// <summary>
		/// Rebuilds the start page from a template. It reads the template and its companion files
		/// from one of two locations next to the executable, fills in the recently-used list and a
		/// path, and writes the result into the user configuration directory. It then opens or
		/// reuses the start-page window.
		/// </summary>
		internal void RefreshWelcomeDocument()
		{
			this.Cursor = Cursors.WaitCursor;
			string mru = string.Empty;
			string appPath = string.Empty;
			if(System.IO.File.Exists(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ"))))
			{
				appPath = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ"));
			}
			else
			{
				appPath = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒗᒗᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ"));
			}
			
			if(System.IO.File.Exists(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᒗᓑᓝᓖᓕ"))))
			{
				mru = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅ"));
			}
			else
			{
				mru = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅ"));
			}
			
			string template = StringUtil.GetFileContent(mru + StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒗᓑᓝᓖᓕ"));
			string fileList = "";
			// Only files that still exist are listed. Each path is rewritten with two string
			// replacements, and both its entry and the FileInfo name come from the rewritten
			// string.
			for(int i = 0; i < CurrentConfiguration().MostRecentlyUsedFiles.Count; i++)
			{
				string file = (string)CurrentConfiguration().MostRecentlyUsedFiles[i];
				
				if(System.IO.File.Exists(file))
				{
					file = file.Replace(StringDecoder.Decode("ᓅᓅ"), StringDecoder.Decode("ᓅ"));
					file = file.Replace(StringDecoder.Decode("ᓅ"), StringDecoder.Decode("ᒘ"));
					System.IO.FileInfo info = new FileInfo(file);
					fileList += StringDecoder.Decode("ᒥᓊᒉᓑᓛᓎᓏᒦᒋᓏᓒᓕᓎᒣᒘᒘ") + file + StringDecoder.Decode("ᒋᒉᓊᓕᓝᒦᒋ") + file + StringDecoder.Decode("ᒋᒧ") + info.Name + StringDecoder.Decode("ᒥᒘᓊᒧᒥᓋᓛᒧ");
				}
			}
			
			// With no existing recent files, a decoded fallback message replaces the list so the
			// placeholder is never left empty.
			if(fileList.Length == 0)
			{
				fileList = StringDecoder.Decode("ᒷᓘᒉᓛᓎᓌᓎᓗᓝᒉᓝᓎᓖᓙᓕᓊᓝᓎᓜᒗ");
			}
			
			template = template.Replace(StringDecoder.Decode("ᒍᒶᒻᒾᒍ"), fileList);
			template = template.Replace(StringDecoder.Decode("ᒍᒱᓎᓕᓙᒍ"), appPath);
			string configPath = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory();
			// A trailing separator is cut so the decoded suffixes below, which begin with their
			// own separator, don't produce a doubled one.
			if(configPath.EndsWith(StringDecoder.Decode("ᓅ")) || configPath.EndsWith(StringDecoder.Decode("ᒘ")))
				configPath = configPath.Substring(0, configPath.Length - 1);
			string path = configPath + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒼᓝᓞᓍᓒᓘᓈᒼᓝᓊᓛᓝᒹᓊᓐᓎᒗᓑᓝᓖ");
			
			WriteTextFile(path, template);
			// Copies four companion files beside the generated page, overwriting any earlier
			// copies.
			File.Copy(mru + StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒗᓐᓒᓏ"), configPath + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᒗᓐᓒᓏ"), true);
			File.Copy(mru + StringDecoder.Decode("ᒱᓎᓊᓍᓎᓛᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒗᓐᓒᓏ"), configPath + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒱᓎᓊᓍᓎᓛᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒗᓐᓒᓏ"), true);
			File.Copy(mru + StringDecoder.Decode("ᒵᓎᓏᓝᒹᓊᓗᓎᓕᒭᓛᓘᓙᒼᓑᓊᓍᓘᓠᒗᓐᓒᓏ"), configPath + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒵᓎᓏᓝᒹᓊᓗᓎᓕᒭᓛᓘᓙᒼᓑᓊᓍᓘᓠᒗᓐᓒᓏ"), true);
			File.Copy(mru + StringDecoder.Decode("ᒹᓊᓐᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒗᓐᓒᓏ"), configPath + StringDecoder.Decode("ᓅᒼᓝᓊᓛᓝᒹᓊᓐᓎᓅᒹᓊᓐᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒗᓐᓒᓏ"), true);
			
			ActiproSoftware.DockableWindow.DWDocumentWindow documentWindow = null;

			// An existing start-page window is reused as is. It is not navigated again, so it
			// shows whatever its pane loaded when first created.
			if(!dockManager.Documents.Contains(StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒭᓘᓌᓞᓖᓎᓗᓝ")))
			{
				documentWindow = dockManager.CreateDocumentWindow(StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒭᓘᓌᓞᓖᓎᓗᓝ"), StringDecoder.Decode("ᒼᓝᓊᓛᓝᒉᒹᓊᓐᓎ"), -1, new BrowserPane(this, StringDecoder.Decode("ᓏᓒᓕᓎᒣᒘᒘ") + path, false));
			} 
			else
			{
				documentWindow = dockManager.Documents[dockManager.Documents.IndexOf(StringDecoder.Decode("ᒼᓝᓊᓛᓝᒹᓊᓐᓎᒭᓘᓌᓞᓖᓎᓗᓝ"))];
			}
       
			documentWindow.Child.Tag = documentWindow;
			documentWindow.Activate();
			documentWindow.Child.Focus();
			UpdateDocumentCommandState();
			this.Cursor = Cursors.Default;		
		}

		/// <summary>
		/// Creates the target directory if needed, then overwrites any existing file, since the
		/// append argument is false.
		/// </summary>
		private void WriteTextFile(string path, string content)
		{
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
			if (!System.IO.Directory.Exists(fileInfo.DirectoryName))
				System.IO.Directory.CreateDirectory(fileInfo.DirectoryName);
			System.IO.StreamWriter sw = new System.IO.StreamWriter(path,false);
			sw.Write(content);
			sw.Close();
		}

		private void UpdateWindowMenu(object sender, System.EventArgs e)
		{
			// The auto-hide, floating and hide commands apply only to a focused tool window, so
			// they are enabled together or disabled together.
			ActiproSoftware.DockableWindow.DWToolWindow tWindow = dockManager.GetFocusedToolWindow();
			if(tWindow != null)
			{
				windowAutoHideMenuItem.Enabled = true;
				windowFloatingMenuItem.Enabled = true;
				windowHideMenuItem.Enabled = true;
			}
			else
			{
				windowAutoHideMenuItem.Enabled = false;
				windowFloatingMenuItem.Enabled = false;
				windowHideMenuItem.Enabled = false;
			}
			
			IEditorHost editorHost = GetActiveDocument() as IEditorHost;
			if(editorHost != null)
			{
				// Chooses between two decoded captions depending on whether the editor currently
				// has any split.
				if(editorHost.Editor.HasHorizontalSplit || editorHost.Editor.HasVerticalSplit)
				{
					editorSplitMenuItem.Text = StringDecoder.Decode("ᒏᒻᓎᓖᓘᓟᓎᒉᒼᓙᓕᓒᓝ");
				}
				else
				{
					editorSplitMenuItem.Text = StringDecoder.Decode("ᒼᒏᓙᓕᓒᓝᒉᓀᓒᓗᓍᓘᓠ");
				}
			}

			if(GetActiveDocument() is IEditorHost)
			{
				editorSplitMenuItem.Enabled = true;
			}
			else
			{
				editorSplitMenuItem.Enabled = false;
			}

			// Tiling needs an active document and at least one other, so both tile items are
			// enabled only with two or more documents.
			if(dockManager.ActiveDocument != null && dockManager.Documents.Count > 1)
			{
				windowTileVerticallyMenuItem.Enabled = true;
				windowTileHorizontallyMenuItem.Enabled = true;
			}
			else
			{
				windowTileVerticallyMenuItem.Enabled = false;
				windowTileHorizontallyMenuItem.Enabled = false;
			}

			templateExportMenuItem.Visible = dockManager.Documents.Count > 0;
			UpdateWindowDocumentItem(1, windowDocument1MenuItem);
			UpdateWindowDocumentItem(2, windowDocument2MenuItem);
			UpdateWindowDocumentItem(3, windowDocument3MenuItem);
			UpdateWindowDocumentItem(4, windowDocument4MenuItem);
			UpdateWindowDocumentItem(5, windowDocument5MenuItem);
			UpdateWindowDocumentItem(6, windowDocument6MenuItem);
			UpdateWindowDocumentItem(7, windowDocument7MenuItem);
			UpdateWindowDocumentItem(8, windowDocument8MenuItem);
		}

		/// <summary>
		/// count is 1-based and maps to Documents[count-1]. With three documents, for example,
		/// items 1 to 3 are shown and items 4 to 8 hidden.
		/// </summary>
		private void UpdateWindowDocumentItem(int count, DocumentWindowMenuItem menu)
		{
			if(dockManager.Documents.Count >= count)
			{
				menu.Visible = dockManager.Documents[count-1] != null;
				if(dockManager.Documents[count-1] != null)
				{
					menu.SetDocumentWindow(count, dockManager.Documents[count-1]);
					menu.Checked = dockManager.Documents[count-1] == dockManager.ActiveDocument;
				}
			}
			else
			{
				menu.Visible = false;
			}
		}

		/// <summary>
		/// Opens an empty template document first, because the lines below write into whatever
		/// GetActiveTemplate returns afterwards.
		/// </summary>
		private void NewTemplateFromFile(object sender, System.EventArgs e)
		{
			this.OpenTemplateDocument(null);
			string installPath = string.Empty;
			// Uses the starter template next to the executable when it exists, and otherwise a
			// second decoded location relative to the executable.
			if(System.IO.File.Exists(System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒬᒼᓑᓊᓛᓙᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"))))
			{
				installPath = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒬᒼᓑᓊᓛᓙᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
			}
			else
			{
				installPath = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒬᒼᓑᓊᓛᓙᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
			}
			// The starter text is read as ASCII. SetModified then marks the new document as
			// changed, so it is treated as unsaved work.
			GetActiveTemplate().Editor.Text = StringUtil.GetFileContent(installPath, Encoding.ASCII);
			GetActiveTemplate().SetModified();
		}
	}
}
