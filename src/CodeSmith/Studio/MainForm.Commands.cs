using System;
using System.IO;
using System.Windows.Forms;

using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;

using CodeSmith.Gui;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Contains the main form for the application
	/// </summary>
	public partial class MainForm : Form, IMessageFilter
	{
		#region EventHandlers
        private void CopyCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCopy);
        }

        private void CutCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCut);
        }

        private void PasteCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPaste);
        }

        private void RedoCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditRedo);
        }

        private void UndoCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUndo);
        }

        private void ClearBookmarksCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditClearBookmarks);
        }

        /// <summary>
        /// Shortcut handlers route to the same actions as their menu commands, so both paths behave
        /// identically.
        /// </summary>
        private void CopyShortcut(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCopy);
        }

        private void CutShortcut(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCut);
        }

        private void DeleteHorizontalWhitespaceCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDeleteHorizontalWhitespace);
        }

        private void DeleteCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDelete);
        }

        private void IndentCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditIndent);
        }

        private void MakeLowercaseCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditMakeLowercase);
        }

        private void MakeUppercaseCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditMakeUppercase);
        }

        private void NextBookmarkCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditNextBookmark);
        }

        private void OutdentCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditOutdent);
        }

        private void PasteShortcut(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPaste);
        }

        private void PreviousBookmarkCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPreviousBookmark);
        }

        private void RedoShortcut(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditRedo);
        }

        private void ToggleBookmarkCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditToggleBookmark);
        }

        private void UndoShortcut(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUndo);
        }

        private void ExitCommand(object sender, System.EventArgs e)
        {
			// Close raises the form's closing events, so closing can still be cancelled there.
			Close();
        }

        private void NewFileCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FileNew);
        }

        private void OpenFileCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FileOpen);
        }

        private void PageSetupCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePageSetup);
        }

        private void PrintFileCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePrint);
        }

        private void PrintPreviewCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePrintPreview);
        }

        private void SaveFileCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FileSave);
        }

        private void SaveAsHtmlCommand(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.FileSaveAsHtml);
        }

		private void SaveAsRtfCommand(object sender, System.EventArgs e)
		{
			ExecuteAppAction(AppAction.FileSaveAsRtf);
		}

		/// <summary>
		/// Event handler for the "help about" button's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void ShowAboutDialog(object sender, System.EventArgs e)
		{
			CodeSmith.Gui.About about = new CodeSmith.Gui.About();
			// Shown modally and owned by the main form, which stays blocked until the dialog
			// closes.
			about.ShowDialog(this);
		}

		/// <summary>
		/// Updates the &quot;redo&quot; menu item's list of available redo actions
		/// </summary>
		private void UpdateRedoMenu(Object sender, EventArgs e)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// Entry 1 shows the action that would be redone first, which sits at the top of
				// the stack at index count - 1. Deeper entries walk down the stack. With redoCount
				// 3, entries 1 to 3 show indexes 2, 1 and 0, and entries 4 and 5 are hidden.
				// Stacks deeper than five show only their top five.
				int redoCount	= doc.Editor.Document.UndoRedo.RedoStack.Count;
				// An empty stack still leaves entry 1 visible but disabled with placeholder text,
				// so the submenu never opens empty.
				if(redoCount == 0)
				{
					RedoEntry1.Visible	= true;
					RedoEntry1.Enabled	= false;
					RedoEntry1.Text		= StringDecoder.Decode("ᒑᒷᓘᒉᒪᓌᓝᓒᓘᓗᓜᒒ");
					RedoEntry2.Visible	= RedoEntry3.Visible = RedoEntry4.Visible = RedoEntry5.Visible = false;
					return;
				}

				RedoEntry1.Visible	= (redoCount >= 1);
				RedoEntry1.Enabled	= true;
				RedoEntry2.Visible = (redoCount >= 2);
				RedoEntry3.Visible = (redoCount >= 3);
				RedoEntry4.Visible = (redoCount >= 4);
				RedoEntry5.Visible = (redoCount >= 5);
				if(redoCount >= 1)
					RedoEntry1.Text = doc.Editor.Document.UndoRedo.RedoStack.GetName(redoCount - 1);
				if(redoCount >= 2)
					RedoEntry2.Text = doc.Editor.Document.UndoRedo.RedoStack.GetName(redoCount - 2);
				if(redoCount >= 3)
					RedoEntry3.Text = doc.Editor.Document.UndoRedo.RedoStack.GetName(redoCount - 3);
				if(redoCount >= 4)
					RedoEntry4.Text = doc.Editor.Document.UndoRedo.RedoStack.GetName(redoCount - 4);
				if(redoCount >= 5)
					RedoEntry5.Text = doc.Editor.Document.UndoRedo.RedoStack.GetName(redoCount - 5);
			}
			else
			{
				RedoEntry1.Visible	= true;
				RedoEntry1.Enabled	= false;
				RedoEntry1.Text		= StringDecoder.Decode("ᒑᒷᓘᒉᒪᓌᓝᓒᓘᓗᓜᒒ");
				RedoEntry2.Visible	= RedoEntry3.Visible = RedoEntry4.Visible = RedoEntry5.Visible = false;
			}
		}

		/// <summary>
		/// Redoes a specific number of actions in the active document
		/// </summary>
		/// <param name="numActions">The number of actions to redo</param>
		private void RedoActions(int numActions)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// Entry N is visible only when the stack held at least N actions when the menu
				// opened. Clicking it redoes that many steps, one at a time. The title is
				// refreshed after each step so the modified state shown follows the document.
				for(int i = 0; i < numActions; i++)
				{
					doc.Editor.Document.UndoRedo.Redo();
					doc.UpdateDocumentTitle();
				}
			}
		}

		/// <summary>
		/// Event handler for the "redo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void RedoOnce(object sender, System.EventArgs e)
		{
			RedoActions(1);
		}

		/// <summary>
		/// Event handler for the "redo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void RedoTwice(object sender, System.EventArgs e)
		{
			RedoActions(2);
		}

		/// <summary>
		/// Event handler for the "redo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void RedoThrice(object sender, System.EventArgs e)
		{
			RedoActions(3);
		}

		/// <summary>
		/// Event handler for the "redo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void RedoFourTimes(object sender, System.EventArgs e)
		{
			RedoActions(4);
		}

		/// <summary>
		/// Event handler for the "redo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void RedoFiveTimes(object sender, System.EventArgs e)
		{
			RedoActions(5);
		}

		/// <summary>
		/// Updates the &quot;undo&quot; menu item's list of available undo actions
		/// </summary>
		private void UpdateUndoMenu(object sender, EventArgs e)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// Mirrors the redo menu. Entry 1 is the most recent undo at index undoCount - 1.
				// With undoCount 7, only indexes 6 down to 2 are listed.
				int undoCount	= doc.Editor.Document.UndoRedo.UndoStack.Count;
				// With nothing to undo, one disabled placeholder entry stays visible and the other
				// four are hidden.
				if(undoCount == 0)
				{
					UndoEntry1.Visible	= true;
					UndoEntry1.Enabled	= false;
					UndoEntry1.Text		= StringDecoder.Decode("ᒑᒷᓘᒉᒪᓌᓝᓒᓘᓗᓜᒒ");
					UndoEntry2.Visible	= UndoEntry3.Visible = UndoEntry4.Visible = UndoEntry5.Visible = false;
					return;
				}

				UndoEntry1.Visible	= (undoCount >= 1);
				UndoEntry1.Enabled	= true;
				UndoEntry2.Visible = (undoCount >= 2);
				UndoEntry3.Visible = (undoCount >= 3);
				UndoEntry4.Visible = (undoCount >= 4);
				UndoEntry5.Visible = (undoCount >= 5);
				if(undoCount >= 1)
					UndoEntry1.Text = doc.Editor.Document.UndoRedo.UndoStack.GetName(undoCount - 1);
				if(undoCount >= 2)
					UndoEntry2.Text = doc.Editor.Document.UndoRedo.UndoStack.GetName(undoCount - 2);
				if(undoCount >= 3)
					UndoEntry3.Text = doc.Editor.Document.UndoRedo.UndoStack.GetName(undoCount - 3);
				if(undoCount >= 4)
					UndoEntry4.Text = doc.Editor.Document.UndoRedo.UndoStack.GetName(undoCount - 4);
				if(undoCount >= 5)
					UndoEntry5.Text = doc.Editor.Document.UndoRedo.UndoStack.GetName(undoCount - 5);
			}
			else
			{
				UndoEntry1.Visible	= true;
				UndoEntry1.Enabled	= false;
				UndoEntry1.Text		= StringDecoder.Decode("ᒑᒷᓘᒉᒪᓌᓝᓒᓘᓗᓜᒒ");
				UndoEntry2.Visible	= UndoEntry3.Visible = UndoEntry4.Visible = UndoEntry5.Visible = false;
			}
		}

		/// <summary>
		/// Undoes a specific number of actions in the active document
		/// </summary>
		/// <param name="numActions">The number of actions to undo</param>
		private void UndoActions(int numActions)
		{
			// Undo the actions
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// Steps are undone one by one rather than in a batch, and the title is updated
				// after every step.
				for(int i = 0; i < numActions; i++)
				{
					doc.Editor.Document.UndoRedo.Undo();
					doc.UpdateDocumentTitle();
				}
			}
		}

		/// <summary>
		/// Event handler for the "undo x" menu items' clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UndoOnce(object sender, System.EventArgs e)
		{
			UndoActions(1);
		}

		/// <summary>
		/// Event handler for the "undo x" menu items' clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UndoTwice(object sender, System.EventArgs e)
		{
			UndoActions(2);
		}

		/// <summary>
		/// Event handler for the "undo x" menu items' clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UndoThrice(object sender, System.EventArgs e)
		{
			UndoActions(3);
		}

		/// <summary>
		/// Event handler for the "undo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UndoFourTimes(object sender, System.EventArgs e)
		{
			UndoActions(4);
		}

		/// <summary>
		/// Event handler for the "undo x" menu item's clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UndoFiveTimes(object sender, System.EventArgs e)
		{
			UndoActions(5);
		}

		private void ShowFindReplaceWindow(object sender, System.EventArgs e)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// The dialog is modeless. A new instance is created on every invocation and bound
				// to the document that was active at that moment.
				FindReplaceDialog form = new FindReplaceDialog(this, doc, FindOptions);
				form.Show();
			}
		}

		private void GoToLineCommand(object sender, System.EventArgs e)
		{
			// Get the active document
			ILineNavigator doc = this.GetActiveDocument() as ILineNavigator;
			if(doc != null)
			{
				// Declare and display the goto line dialog
				GoToLineDialog gotoDialog		= new GoToLineDialog(doc.LineCount);
				// The dialog is given the caret line shifted up by one. A caret on CurrentLine 0
				// is offered as line 1.
				gotoDialog.LineNumber			= doc.CurrentLine + 1;
				DialogResult gotoResult			= gotoDialog.ShowDialog(this);

				// If the user clicked OK, navigate the editor to the specified line
				if(gotoResult == DialogResult.OK)
					doc.GoToLine(gotoDialog.LineNumber, 0);
			}
		}

		private void FindNextIncremental(object sender, System.EventArgs e)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				// The first press only switches incremental search on and sets its direction.
				// Later presses run the search downward from the current match.
				if(doc.Editor.SelectedView.FindReplace.IncrementalSearch.Active)
				{
					// The direction is set before PerformSearch, because one session can alternate
					// between next and previous.
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.SearchUp = false;
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch();
				}
				else
				{
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.Active = true;
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.SearchUp = false;
				}
			}
		}

		private void FindPreviousIncremental(object sender, System.EventArgs e)
		{
			IEditorHost doc = this.GetActiveDocument() as IEditorHost;
			if(doc != null)
			{
				if(doc.Editor.SelectedView.FindReplace.IncrementalSearch.Active)
				{
					// Same pattern as find-next, with the direction reversed to search upward.
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.SearchUp = true;
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch();
				}
				else
				{
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.Active = true;
					doc.Editor.SelectedView.FindReplace.IncrementalSearch.SearchUp = true;
				}
			}
		}

		private void ToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The button's Tag text must match an AppAction member name exactly, since Enum.Parse
			// is case-sensitive here. An unknown name throws ArgumentException, and a button
			// without a Tag throws NullReferenceException.
			AppAction appAction = (AppAction)Enum.Parse(typeof(AppAction), e.Button.Tag.ToString());
			ExecuteAppAction(appAction);
		}

		private void ShowOptionsDialog(object sender, EventArgs e)
		{
			OptionsForm optionsForm = new OptionsForm(this);
			optionsForm.ShowDialog(this);
		}

		private void SaveFileAsCommand(object sender, EventArgs e)
		{
			ExecuteAppAction(AppAction.FileSaveAs);
		}

		/// <summary>
		/// Event handler for the &quot;template explorer window&quot; menu item's click
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">Event arguments</param>
		private void ShowTemplateExplorerWindow(object sender, System.EventArgs e)
		{
			// The tool window is created on first use around the main window's panel and kept in
			// the field. Later calls only activate the existing window.
			if(this.TemplateExplorerWindow == null)
				this.TemplateExplorerWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒮᓡᓙᓕᓘᓛᓎᓛ"), StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒉᒮᓡᓙᓕᓘᓛᓎᓛ"), 20, templateExplorerPanel);

			// Activate the template explorer window
			this.TemplateExplorerWindow.Activate();
		}

		/// <summary>
		/// Event handler for the &quot;properties browser&quot; menu item's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void ShowPropertyGridWindow(object sender, System.EventArgs e)
		{
			// Created lazily once, like the template explorer window. After activation the grid moves to its
			// first property.
			if(this.PropertyGridWindow == null)
				this.PropertyGridWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ"), StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"), 22, propertyGrid);

			// Activate the properties window
			this.PropertyGridWindow.Activate();
			this.propertyGrid.MoveToFirstProperty();
		}

		/// <summary>
		/// Event handler for the &quot;output&quot; menu item's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void ShowOutputWindow(object sender, System.EventArgs e)
		{
			// Output window, created lazily once and reused afterwards.
			if(this.OutputToolWindow == null)
				this.OutputToolWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᓀᓒᓗᓍᓘᓠ"), StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝ"), 21, outputPanel);

			// Activate the output window
			this.OutputToolWindow.Activate();
		}

		/// <summary>
		/// Activates the document window associated with the clicked menu item
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void ActivateDocumentWindow(object sender, EventArgs e)
		{
			// Cast the sender object
			DocumentWindowMenuItem menuItem = sender as DocumentWindowMenuItem;
			if(menuItem != null)
			{
				// Activate the associated document
				menuItem.GetDocumentWindow().Activate();
                // Activating the document window alone does not move keyboard focus into its
                // content, so the child control is focused explicitly.
                menuItem.GetDocumentWindow().Child.Focus();
			}
		}

		/// <summary>
		/// Event handler for the &quot;most recently used file&quot; menu items' clicks
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void OpenRecentFile(object sender, EventArgs e)
		{
			RecentFileMenuItem menuItem = sender as RecentFileMenuItem;
			if(menuItem != null)
			{
				this.OpenFileByPath(menuItem.FilePath);
			}
		}

		/// <summary>
		/// Event handler for the &quot;most recently used file&quot; menu items' popup
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void UpdateRecentFilesMenu(object sender, EventArgs e)
		{
			RecentFilesMenu.MenuItems.Clear();

			// The list is rebuilt on every popup and capped at the first eight configured entries.
			// Entries that are empty or point to a file that no longer exists are skipped. The
			// number passed keeps the configuration index (i + 1), so skipping leaves gaps. If the
			// second file is missing, the items are numbered 1 and 3.
			for(int i = 0; (i < this.CurrentConfiguration().MostRecentlyUsedFiles.Count) && i < 8; i++)
			{
				string file = (string)this.CurrentConfiguration().MostRecentlyUsedFiles[i];

				if (file != string.Empty && File.Exists(file))
				{
					RecentFileMenuItem defaultMenuItem = new RecentFileMenuItem(i + 1, (string)this.CurrentConfiguration().MostRecentlyUsedFiles[i]);
					defaultMenuItem.Click += new EventHandler(OpenRecentFile);
					RecentFilesMenu.MenuItems.Add(defaultMenuItem);
				}
			}
			// When every entry was skipped or the list is empty, a disabled placeholder keeps the
			// submenu from opening empty.
			if(RecentFilesMenu.MenuItems.Count == 0)
			{
				MenuItem menuItemBlank = new MenuItem(StringDecoder.Decode("ᒷᓘᒉᒻᓎᓌᓎᓗᓝᒉᒯᓒᓕᓎᓜ"));
				menuItemBlank.Enabled = false;
				RecentFilesMenu.MenuItems.Add(menuItemBlank);
			}
		}

		/// <summary>
		/// Event handler for the &quot;syntax highlighting style editor&quot; menu item's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void ToolsHighlightingStyleEditorCommand(object sender, System.EventArgs e)
		{
			ExecuteAppAction(AppAction.ToolsHighlightingStyleEditor);
		}

		private void SelectAllCommand(object sender, System.EventArgs e)
		{
			ExecuteAppAction(AppAction.EditSelectAll);
		}

		/// <summary>
		/// Event handler for the &quot;close active document&quot; menu item's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void CloseFileCommand(object sender, System.EventArgs e)
		{
			ExecuteAppAction(AppAction.FileClose);
		}

		/// <summary>
		/// Event handler for the &quot;close all documents&quot; menu item's click
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void CloseAllFilesCommand(object sender, EventArgs e)
		{
			ExecuteAppAction(AppAction.FileCloseAll);
		}

		private void ShowHelpTopicOne(object sender, System.EventArgs e)
		{
			this.OpenFileDocument(StringDecoder.Decode("ᓑᓝᓝᓙᒣᒘᒘᓠᓠᓠᒗᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖᒘ"));
		}

		private void ShowHelpTopicTwo(object sender, System.EventArgs e)
		{
			this.OpenFileDocument(StringDecoder.Decode("ᓑᓝᓝᓙᒣᒘᒘᓏᓘᓛᓞᓖᒗᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖᒘ"));
		}

		private void SaveOutputCommand(object sender, System.EventArgs e)
		{
			ExecuteAppAction(AppAction.SaveOutput);
		}

		private void CompileToAssemblyCommand(object sender, EventArgs e)
		{
			// Nothing happens when no template editor is active. The dialog's three text values
			// are used only when the dialog returns OK.
			if (this.GetActiveTemplate() == null)
				return;

			CompileToAssemblyDialog compileToAssemblyDialog = new CompileToAssemblyDialog();
			DialogResult compileDialogResult = compileToAssemblyDialog.ShowDialog(this);
			if (compileDialogResult == DialogResult.OK)
			{
				this.GetActiveTemplate().CompileToAssembly(compileToAssemblyDialog.AssemblyNameTextBox.Text, compileToAssemblyDialog.NamespaceTextBox.Text, compileToAssemblyDialog.TypeNameTextBox.Text);
			}
		}

		private void ShowTemplateSourceTab(object sender, EventArgs e)
		{
			if (this.GetActiveTemplate() == null)
				return;

			this.GetActiveTemplate().ShowSourceTab();
		}

		private void ShowTemplateOutputTab(object sender, EventArgs e)
		{
			if (this.GetActiveTemplate() == null)
				return;

			this.GetActiveTemplate().ShowOutputTab();
		}

		private void ShowTemplateAssemblyTab(object sender, EventArgs e)
		{
			if (this.GetActiveTemplate() == null)
				return;

			this.GetActiveTemplate().ShowAssemblyTab();
		}

		#endregion


        /// <summary>
        /// Applies application configuration settings
        /// </summary>
        public void ApplyConfigurationSettings()
        {
            // Pushes the settings to every open document view, then brings the two menu checks in
            // line with the configuration.
            for (int i = 0; i < dockManager.Documents.Count; i++)
            {
                IDocumentView doc = dockManager.Documents[i].Child as IDocumentView;
                if (doc != null)
                    doc.ApplyConfigurationSettings();

            }
            ViewWhiteSpaceItem.Checked = this.CurrentConfiguration().ViewWhiteSpace;
            WordWrapItem.Checked = this.CurrentConfiguration().WordWrap;
        }

        /// <summary>
        /// Toggles showing whitespace
        /// </summary>
        private void ToggleViewWhiteSpace(object sender, EventArgs e)
        {
            this.ViewWhiteSpaceItem.Checked = !this.ViewWhiteSpaceItem.Checked;
            this.CurrentConfiguration().ViewWhiteSpace = this.ViewWhiteSpaceItem.Checked;


            // The new value is stored in the configuration before the open editors reapply their
            // settings, and it is saved only afterwards. Only children implementing IEditorHost
            // are refreshed here.
            for (int i = 0; i < dockManager.Documents.Count; i++)
            {
                IEditorHost doc = dockManager.Documents[i].Child as IEditorHost;
                if (doc != null)
                    doc.ApplyConfigurationSettings();
            }
            this.CurrentConfiguration().Save();
        }

        /// <summary>
        /// Toggles showing word wrapped
        /// </summary>
        private void ToggleWordWrap(object sender, EventArgs e)
        {
            // Same order as the whitespace toggle: flip the check, store it, reapply to every open
            // editor, then save.
            this.WordWrapItem.Checked = !this.WordWrapItem.Checked;
            this.CurrentConfiguration().WordWrap = this.WordWrapItem.Checked;

            for (int i = 0; i < dockManager.Documents.Count; i++)
            {
                IEditorHost doc = dockManager.Documents[i].Child as IEditorHost;
                if (doc != null)
                    doc.ApplyConfigurationSettings();
            }
            this.CurrentConfiguration().Save();
        }

        private void OpenHelpFile(object sender, EventArgs e)
        {
            // Open the help file from the application folder or from the development tree
            if (File.Exists(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒪᒹᒲᒗᓌᓑᓖ"))))
            {
                // Process.Start hands the file to the shell, which opens it with the program
                // associated with its type.
                System.Diagnostics.Process.Start(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒪᒹᒲᒗᓌᓑᓖ")));
            }
            else
                if (File.Exists(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒗᒗᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒪᒹᒲᒗᓌᓑᓖ"))))
            {
                System.Diagnostics.Process.Start(Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒗᒗᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒪᒹᒲᒗᓌᓑᓖ")));
            }
            else
            {
                // Reached only when neither candidate location exists.
                MessageBox.Show(this, StringDecoder.Decode("ᒬᓊᓗᒐᓝᒉᓏᓒᓗᓍᒉᓏᓒᓕᓎᒉᒋᒬᓘᓍᓎᒼᓖᓒᓝᓑᒪᒹᒲᒗᓌᓑᓖᒋᒗ"), StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowHelpIndex(object sender, EventArgs e)
        {
            this.OpenFileDocument(StringDecoder.Decode("ᓑᓝᓝᓙᒣᒘᒘᓠᓠᓠᒗᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖᒘ"));
        }

        private void ShowWelcomeDocument(object sender, EventArgs e)
        {
            this.RefreshWelcomeDocument();
        }

        private void HideFocusedToolWindow(object sender, EventArgs e)
        {
            DWToolWindow window = dockManager.GetFocusedToolWindow();
            if (window != null)
                window.Hide();
        }

        private void ToggleFocusedWindowFloating(object sender, EventArgs e)
        {
            DWToolWindow window = dockManager.GetFocusedToolWindow();
            if (window != null)
            {
                // Only a floating window goes back to docked. Any other state, including
                // auto-hide, becomes floating.
                if (window.State == DWToolWindowState.Floating)
                    window.State = DWToolWindowState.Docked;
                else
                    window.State = DWToolWindowState.Floating;
            }
        }

        private void ToggleAutoHide(object sender, EventArgs e)
        {
            DWToolWindow window = dockManager.GetFocusedToolWindow();
            if (window != null)
            {
                // Only an auto-hidden window returns to docked. Docked or floating windows become
                // auto-hidden.
                if (window.State == DWToolWindowState.AutoHide)
                    window.State = DWToolWindowState.Docked;
                else
                    window.State = DWToolWindowState.AutoHide;
            }
        }

        private void BrowserGoBack(object sender, EventArgs e)
        {
            BrowserPane pane = this.GetActiveDocument() as BrowserPane;
            if (pane != null)
                pane.GoBack();
        }

        private void BrowserGoForward(object sender, EventArgs e)
        {
            BrowserPane pane = this.GetActiveDocument() as BrowserPane;
            if (pane != null)
                pane.GoForward();
        }

        private void ShowHelpTopicThree(object sender, EventArgs e)
        {
            this.OpenFileDocument(StringDecoder.Decode("ᓑᓝᓝᓙᒣᒘᒘᓠᓠᓠᒗᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖᒘ"));
        }

        private void ToggleEditorSplit(object sender, EventArgs e)
        {
            IEditorHost doc = this.GetActiveDocument() as IEditorHost;
            if (doc != null)
            {
                // If either split exists, both positions are reset to 0, which removes every
                // split. Otherwise a single horizontal split is placed at half the editor height.
                // A 600-pixel editor is split at 300.
                if (doc.Editor.HasVerticalSplit || doc.Editor.HasHorizontalSplit)
                {
                    doc.Editor.VerticalSplitPosition = 0;
                    doc.Editor.HorizontalSplitPosition = 0;
                }
                else
                {
                    doc.Editor.HorizontalSplitPosition = doc.Editor.DisplayRectangle.Height / 2;
                }
            }
        }

        private void TileVertically(object sender, EventArgs e)
        {
            if (dockManager.ActiveDocument != null)
            {
                // The active document is moved into a new container at index 0. Every container
                // then gets an equal share of the manager height. A height of 900 with 3
                // containers gives 300 each. Integer division drops any remainder, so 1000 over 3
                // leaves one pixel unused.
                dockManager.MoveWindowToNewDocumentContainer(Orientation.Horizontal, 0, dockManager.ActiveDocument);
                for (int i = 0; i < dockManager.Workspace.DocumentContainers.Count; i++)
                {
                    dockManager.Workspace.DocumentContainers[i].PreferredHeight = this.dockManager.Height / dockManager.Workspace.DocumentContainers.Count;
                }
                // The preferred sizes take effect only after the workspace lays itself out again.
                this.dockManager.Workspace.PerformAllLayout();
            }
        }

        private void TileHorizontally(object sender, EventArgs e)
        {
            if (dockManager.ActiveDocument != null)
            {
                // Same as vertical tiling, but containers are split side by side, so widths are
                // shared instead of heights.
                dockManager.MoveWindowToNewDocumentContainer(Orientation.Vertical, 0, dockManager.ActiveDocument);
                for (int i = 0; i < dockManager.Workspace.DocumentContainers.Count; i++)
                {
                    dockManager.Workspace.DocumentContainers[i].PreferredWidth = this.dockManager.Width / dockManager.Workspace.DocumentContainers.Count;
                }
                this.dockManager.Workspace.PerformAllLayout();
            }
        }

        private void RunOrRefreshFolders(object sender, EventArgs e)
        {
            // While the folder panel has focus, this key refreshes the folder tree instead of
            // running.
            DWToolWindow window = dockManager.GetFocusedToolWindow();
            // if the active window is the template explorer window then tell it to refresh
            if (window != null && window.Child is CodeTemplateExplorerPanel)
            {
                (window.Child as CodeTemplateExplorerPanel).RefreshFolders();
            }
            else
                ExecuteAppAction(AppAction.Run);
        }

        private void BuildTemplate(object sender, EventArgs e)
        {

            ExecuteAppAction(AppAction.Build);
        }

        private void CopyOutputCommand(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.CopyOutput);
        }

        private void SaveAllFiles(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FileSaveAll);
        }

        private void ShowDataSourceExplorerWindow(object sender, EventArgs e)
        {
            // Created lazily on first use and then only reactivated.
            if (this.DataSourceExplorerWindow == null)
                this.DataSourceExplorerWindow = this.dockManager.CreateToolWindow(StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒮᓡᓙᓕᓘᓛᓎᓛ"), StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒉᒮᓡᓙᓕᓘᓛᓎᓛ"), 27, new DataSourceExplorerPanel());

            // Activate the window
            this.DataSourceExplorerWindow.Activate();
        }

		#region Accessors

        internal TemplateEditor GetActiveTemplate()
        {
            // Returns null when no document is active or when the active child is not a
            // TemplateEditor.
            if (dockManager.ActiveDocument != null)
                return this.GetActiveDocument() as TemplateEditor;
            return null;
        }

        /// <summary>
		/// Gets the active client form
		/// </summary>
		internal object GetActiveDocument()
		{
			// Returns the control hosted by the active document window, or null when no document
			// is active. Callers cast it to the interface they need and must handle null.
			if (dockManager.ActiveDocument != null)
				return dockManager.ActiveDocument.Child;

			return null;
		}

        /// <summary>
        /// Gets the tool window manager
        /// </summary>
        internal DWManager GetDocumentManager()
        {
            return this.dockManager;
        }

        /// <summary>
        /// Gets the index of the document window hosting the specified object
        /// </summary>
        /// <param name="objectToFind">The object to find the document index of</param>
        /// <returns>An index</returns>
        /// <remarks>Returns -1 if no document hosts the object</remarks>
        internal int IndexOfDocument(object objectToFind)
        {
            for(int i = 0; i < dockManager.Documents.Count; i++)
            {
				// Both operands are typed object, so == compares references. The first window
				// hosting this exact instance wins.
				if(dockManager.Documents[i].Child == objectToFind)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Gets the &quot;Properties&quot; window
        /// </summary>
        internal EnhancedPropertyGridControl GetPropertyGrid()
        {
            return this.propertyGrid;
        }

		/// <summary>
		/// The open find and replace window, or null when none is open.
		/// </summary>
		internal FindReplaceDialog FindSelectionWindow
		{
			get
			{
				foreach (Form form in this.OwnedForms)
				{
					if (form is FindReplaceDialog)
						return (FindReplaceDialog)form;
				}
				return null;
			}
		}

		/// <summary>
		/// Shows the output window's second view, which receives the Debug trace.
		/// </summary>
		internal void ShowOutputDebugTab()
		{
			ShowOutputWindow(this, EventArgs.Empty);
			ResultsPanel output = this.OutputToolWindow.Child as ResultsPanel;
			if (output != null)
				output.ShowDebugTab();
		}
		#endregion

        /// <summary>
        /// Event handler for the incremental search events
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void IncrementalSearchChanged(object sender, IncrementalSearchEventArgs e)
        {
            IEditorHost doc = this.GetActiveDocument() as IEditorHost;
            if (doc != null)
            {
                switch (e.EventType)
                {
                    case IncrementalSearchEventType.Activated:
                    case IncrementalSearchEventType.Search:
                        this.IncrementalSearchItem.Checked = true;
                        // An empty search text counts as found, so a freshly activated search
                        // shows no not-found suffix. The suffix is added only when there is text
                        // and the result set is empty.
                        if (doc.Editor.SelectedView.FindReplace.IncrementalSearch.FindText.Length == 0 || e.ResultSet.Count > 0)
                            this.SetStatusText(StringDecoder.Decode("ᒲᓗᓌᓛᓎᓖᓎᓗᓝᓊᓕᒉᒼᓎᓊᓛᓌᓑᒣᒉ") + doc.Editor.SelectedView.FindReplace.IncrementalSearch.FindText);
                        else
                            this.SetStatusText(StringDecoder.Decode("ᒲᓗᓌᓛᓎᓖᓎᓗᓝᓊᓕᒉᒼᓎᓊᓛᓌᓑᒣᒉ") + doc.Editor.SelectedView.FindReplace.IncrementalSearch.FindText + StringDecoder.Decode("ᒉᒑᓗᓘᓝᒉᓏᓘᓞᓗᓍᒒ"));
                        break;
                    // Leaving incremental search clears the status text and unchecks the menu
                    // item. Event types other than these three are ignored.
                    case IncrementalSearchEventType.Deactivated:
                        this.SetStatusText(StringDecoder.Decode(""));
                        this.IncrementalSearchItem.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Updates the caret position shown in the status bar
        /// </summary>
        /// <param name="line">Caret line</param>
        /// <param name="column">Caret column</param>
        /// <param name="character">Caret character</param>
        internal void SetCaretPosition(int line, int column, int character)
        {
            // The three values are passed through unchanged and in the same order.
            caretPositionPanel.SetCounts(line, column, character); 
        }

        /// <summary>
        /// Sets the status bar text
        /// </summary>
        /// <param name="language">Language portion of the status text</param>
        /// <param name="lexicalState">Lexical state portion of status text</param>
        /// <param name="token">Token portion of status text</param>
        /// <param name="nestingLevel">Nesting level portion of status text</param>
        internal void SetStatusText(string language, string lexicalState, string token, string nestingLevel)
        {
            // Each panel is checked for null separately, so a status bar without some panels still
            // receives the remaining parts.
            if (this.StatusLanguagePanel != null)
                this.StatusLanguagePanel.Text = language;
            if (this.StatusLexicalStatePanel != null)
                this.StatusLexicalStatePanel.Text = lexicalState;
            if (this.StatusTokenPanel != null)
                this.StatusTokenPanel.Text = token;
            if (this.StatusNestingLevelPanel != null)
                this.StatusNestingLevelPanel.Text = nestingLevel;
        }
    }
}
