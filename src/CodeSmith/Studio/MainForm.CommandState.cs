/*
 * Keeps the enabled state of the menus and toolbar buttons in step with the active docked
 * document, and handles several menu commands. UpdateDocumentCommandState sets the document-level
 * commands and then calls UpdateEditorCommandState and UpdateEditCommandState(false), so one call
 * refreshes all three groups. OnDocumentWindowClosed makes that call after each close. Each group
 * is decided by casting GetActiveDocument() to ISavableDocument, IEditorHost or ICompiler, and a
 * null cast disables the matching commands. Other handlers load bundled templates into a fresh
 * document, build the dock manager's context menu and pass clicks back through ContextMenuResult,
 * show the startup dialogs once, and toggle outlining in the active editor.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.OwnerDrawMenu;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;

namespace CodeSmith.Studio
{
    public partial class MainForm : System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Opens a blank template with OpenTemplateDocument(null), then fills whatever
        /// GetActiveTemplate returns, so it relies on that new document being active. The file
        /// comes from one of two paths under the executable's directory. The first is used when
        /// File.Exists finds it. Otherwise a second path with extra leading segments is used, and
        /// that one is not checked before it is read.
        /// </summary>
        private void LoadSampleTemplate(object sender, System.EventArgs e)
        {
            OpenTemplateDocument(null);
            
            string fileName = global::StringDecoder.Decode("");
            
            // GetFullPath normalizes the combined string, so any relative segments in the appended
            // part are resolved against the executable's directory.
            if (System.IO.File.Exists(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒿᒫᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"))))
                fileName = System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒿᒫᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
            else
                fileName = System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒿᒫᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
            // The text is read as ASCII and replaces the editor's whole content before Compile
            // runs, so the compile sees the loaded file and not the blank document.
            GetActiveTemplate().Editor.Text = StringUtil.GetFileContent(fileName, System.Text.Encoding.ASCII);
            GetActiveTemplate().Compile();
        }
        
        /// <summary>
        /// Follows the same steps as LoadSampleTemplate: a blank document, the first path if it
        /// exists, otherwise the unchecked fallback path, then an ASCII read and a compile. Only
        /// the two file paths differ.
        /// </summary>
        private void LoadQuickStartTemplate(object sender, System.EventArgs e)
        {
            OpenTemplateDocument(null);
            
            string fileName = global::StringDecoder.Decode("");
            
            if (System.IO.File.Exists(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒳᒼᓌᓛᓒᓙᓝᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"))))
                fileName = System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒳᒼᓌᓛᓒᓙᓝᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
            else
                fileName = System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒷᓎᓠᒯᓒᓕᓎᒽᓎᓖᓙᓕᓊᓝᓎᓜᓅᒳᒼᓌᓛᓒᓙᓝᒽᓎᓖᓙᓕᓊᓝᓎᒗᓌᓜᓝ"));
            GetActiveTemplate().Editor.Text = StringUtil.GetFileContent(fileName, System.Text.Encoding.ASCII);
            GetActiveTemplate().Compile();
        }
        
        /// <summary>
        /// Sets the copy, cut, paste, case, undo and redo commands from the focused editor. When
        /// nullDocument is true, every command that changes text is disabled and only copy follows
        /// the selection. For example, a focused editor with 5 characters selected and nullDocument
        /// true enables copy but not cut or Make Uppercase.
        /// </summary>
        internal void UpdateEditCommandState(bool nullDocument)
        {
            IEditorHost currentEditor = GetActiveDocument() as IEditorHost;
            // The editor must also hold focus. An editor that is visible but not focused counts as
            // absent. The && short-circuit means Editor is never read when the cast gave null.
            bool hasCurrentEditor = (currentEditor != null && currentEditor.IsDocumentFocused());
            bool selection = (hasCurrentEditor && currentEditor.Editor.SelectedView.Selection.Length > 0);
            bool undoEnabled = (hasCurrentEditor && currentEditor.Editor.Document.UndoRedo.CanUndo);
            bool redoEnabled = (hasCurrentEditor && currentEditor.Editor.Document.UndoRedo.CanRedo);
            
            bool pasteEnabled = false;
            // Clipboard access can throw, for instance when the clipboard is held open by another
            // process. The empty catch leaves paste disabled in that case and does not stop the
            // rest of the update.
            try
            {
                // Paste is enabled only for clipboard data that can be given as a string. Other
                // formats, such as files or images alone, leave it off.
                pasteEnabled = (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(typeof(System.String)));
            }
            catch
            {
            }
            
            // Copy does not depend on nullDocument because it reads the selection without changing
            // the document.
            toolBarCopyButton.Enabled = hasCurrentEditor && selection;
            editCopyMenuItem.Enabled = hasCurrentEditor && selection;
            
            toolBarCutButton.Enabled = hasCurrentEditor && selection && !nullDocument;
            editCutMenuItem.Enabled = hasCurrentEditor && selection && !nullDocument;
            toolBarPasteButton.Enabled = hasCurrentEditor && pasteEnabled && !nullDocument;
            editPasteMenuItem.Enabled = hasCurrentEditor && pasteEnabled && !nullDocument;
            editMakeLowercaseMenuItem.Enabled = hasCurrentEditor && selection && !nullDocument;
            editMakeUppercaseMenuItem.Enabled = hasCurrentEditor && selection && !nullDocument;
            toolBarUndoButton.Enabled = hasCurrentEditor && undoEnabled && !nullDocument;
            editUndoMenuItem.Enabled = hasCurrentEditor && undoEnabled && !nullDocument;
            toolBarRedoButton.Enabled = hasCurrentEditor && redoEnabled && !nullDocument;
            editRedoMenuItem.Enabled = hasCurrentEditor && redoEnabled && !nullDocument;
        }
        
        /// <summary>
        /// Any docked ISavableDocument counts, not only the active one. The loop stops at the
        /// first match.
        /// </summary>
        internal void UpdateDocumentCommandState()
        {
            bool modelWindowsExist = false;
            for (int i = 0; i < dockManager.Documents.Count; i++)
            {
                if (dockManager.Documents[i].Child is ISavableDocument){
                    modelWindowsExist = true;
                    break;
                }
            }
            
            toolBarSaveAllButton.Enabled = modelWindowsExist;
            fileSaveAllMenuItem.Enabled = modelWindowsExist;
            // Close All depends on there being any document at all, whatever its type. Close needs
            // an active document. Save All needs at least one savable document.
            windowCloseAllMenuItem.Enabled = (dockManager.Documents.Count > 0);
            fileCloseAllMenuItem.Enabled = (dockManager.Documents.Count > 0);
            fileCloseMenuItem.Enabled = (dockManager.ActiveDocument != null);
            // These two calls come last so that one call here refreshes every command group. False
            // is passed, so the nullDocument restriction never applies on this path.
            UpdateEditorCommandState();
            UpdateEditCommandState(false);
        }
        
        internal void UpdateEditorCommandState()
        {
            // The active document is tested against three capabilities, and any of them may be
            // null. Save-related commands need ISavableDocument, refresh and filter commands need
            // ICompiler, and editor commands need IEditorHost. The debug, close and window
            // buttons also need the template to be compiled.
            ISavableDocument savableDocument = GetActiveDocument() as ISavableDocument;
            IEditorHost currentEditor = GetActiveDocument() as IEditorHost;
            ICompiler compiler = GetActiveDocument() as ICompiler;
            
            // Two tests are used below. Commands gated on hasCurrentEditor (delete, indent, select
            // all, go to, incremental search) need keyboard focus in the editor. Commands gated on
            // currentEditor != null (bookmarks, print, find, whitespace, word wrap) need only an
            // active editor document.
            bool hasCurrentEditor = (currentEditor != null && currentEditor.IsDocumentFocused());
            
            toolsHighlightingStyleEditorMenuItem.Enabled = (currentEditor != null);
            // Copy Output and Save Output also need IsCompiled. Compile To Assembly needs only an
            // active template. GetActiveTemplate is called again for each check rather than
            // cached.
            toolsCopyOutputMenuItem.Enabled = (GetActiveTemplate() != null && GetActiveTemplate().IsCompiled());
            toolsSaveOutputMenuItem.Enabled = (GetActiveTemplate() != null && GetActiveTemplate().IsCompiled());
            toolsCompileToAssemblyMenuItem.Enabled = (GetActiveTemplate() != null);
            // Build and Run follow the ICompiler cast, not GetActiveTemplate. Any active document
            // that implements ICompiler enables them.
            toolsBuildMenuItem.Enabled = (compiler != null);
            toolsRunMenuItem.Enabled = (compiler != null);
            toolBarBuildButton.Enabled = (compiler != null);
            toolBarRunButton.Enabled = (compiler != null);
            toolBarCopyOutputButton.Enabled = (GetActiveTemplate() != null && GetActiveTemplate().IsCompiled());
            toolBarSaveOutputButton.Enabled = (GetActiveTemplate() != null && GetActiveTemplate().IsCompiled());
            toolBarSaveButton.Enabled = (savableDocument != null);
            fileSaveMenuItem.Enabled = (savableDocument != null);
            fileSaveAsMenuItem.Enabled = (savableDocument != null);
            fileSaveAsHtmlMenuItem.Enabled = (currentEditor != null);
            fileSaveAsRtfMenuItem.Enabled = (currentEditor != null);
            
            editDeleteMenuItem.Enabled = hasCurrentEditor;
            toolBarIndentButton.Enabled = hasCurrentEditor;
            editIndentMenuItem.Enabled = hasCurrentEditor;
            toolBarOutdentButton.Enabled = hasCurrentEditor;
            editOutdentMenuItem.Enabled = hasCurrentEditor;
            
            toolBarPreviousBookmarkButton.Enabled = (currentEditor != null);
            editPreviousBookmarkMenuItem.Enabled = (currentEditor != null);
            toolBarNextBookmarkButton.Enabled = (currentEditor != null);
            editNextBookmarkMenuItem.Enabled = (currentEditor != null);
            toolBarToggleBookmarkButton.Enabled = (currentEditor != null);
            editToggleBookmarkMenuItem.Enabled = (currentEditor != null);
            toolBarClearBookmarksButton.Enabled = (currentEditor != null);
            editClearBookmarksMenuItem.Enabled = (currentEditor != null);
            filePrintMenuItem.Enabled = (currentEditor != null);
            filePrintPreviewMenuItem.Enabled = (currentEditor != null);
            filePageSetupMenuItem.Enabled = (currentEditor != null);
            editSelectAllMenuItem.Enabled = hasCurrentEditor;
            editFindMenuItem.Enabled = (currentEditor != null);
            editGoToMenuItem.Enabled = hasCurrentEditor;
            ViewWhiteSpaceItem.Enabled = (currentEditor != null);
            WordWrapItem.Enabled = (currentEditor != null);
            editDeleteHorizontalWhitespaceMenuItem.Enabled = (currentEditor != null);
            IncrementalSearchItem.Enabled = hasCurrentEditor;
            ReverseIncrementalSearchItem.Enabled = hasCurrentEditor;
            
            // The surround commands need only an active template. They do not depend on focus or
            // on a selection.
            toolBarSurroundButton.Enabled = (GetActiveTemplate() != null);
            editSurroundFirstMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundFifthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundThirdMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundSecondMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundFourthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundSixthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundSeventhMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundEighthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundNinthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundTenthMenuItem.Enabled = (GetActiveTemplate() != null);
            editSurroundEleventhMenuItem.Enabled = (GetActiveTemplate() != null);
        }
        
        #region Document Closing handling
        /// <summary>
        /// Runs after the window is removed, so the command state is recomputed without it. The
        /// window Key is matched in recentDocumentKeys, and a negative index means there is no entry to
        /// remove.
        /// </summary>
        void OnDocumentWindowClosed(object sender, DWDocumentWindowEventArgs e)
        {
            UpdateDocumentCommandState();
            int index = FindRecentDocumentIndex(e.DocumentWindow.Key);
            if(index >= 0)
                recentDocumentKeys.RemoveAt(index);
            
            // A full, blocking garbage collection runs on every window close, after the command
            // state and recent list have been updated.
            System.GC.Collect();
        }
        #endregion
        
        #region Views menu
        /// <summary>
        /// Every tool window is set back to Docked, whatever its current state.
        /// </summary>
        private void ResetToolWindowStates(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.dockManager.ToolWindows.Count; i++)
                this.dockManager.ToolWindows[i].State = DWToolWindowState.Docked;
        }
        #endregion
        
        #region Context Menu
        /// <summary>
        /// Replaces the dock manager's own context menu with an owner-drawn one. Items tagged with
        /// a DWMenuItemTypes value go to OnDockMenuItemClick. Auto-hide items tagged with their
        /// DWToolWindow go to OnToolWindowMenuItemClick. The two document items call the save and
        /// close commands directly. Items are added in a fixed order: document items, then the New…
        /// items, then the tab items, then the tab-group extras.
        /// </summary>
        void BuildDockContextMenu(object sender, DWContextMenuEventArgs e)
        {
            //Display our own dynamically generated context menu
            OwnerDrawContextMenu menu = new OwnerDrawContextMenu(toolImageList);
            if (e.MenuType == DWMenuType.DocumentWindowAreaMenu)
            {
                // Save is offered only for ISavableDocument windows, and its caption carries the
                // window's Text.
                if (e.Context is DWDocumentWindow && ((DWDocumentWindow)e.Context).Child is ISavableDocument)
                    menu.MenuItems.Add(new OwnerDrawMenuItem(global::StringDecoder.Decode("ᒏᒼᓊᓟᓎᒉ") + ((DWDocumentWindow)e.Context).Text, 2, new EventHandler(SaveFileCommand), Shortcut.None, null));
                // Close is added to every document-area menu, even when Context is not a
                // DWDocumentWindow or is not savable.
                menu.MenuItems.Add(new OwnerDrawMenuItem(global::StringDecoder.Decode("ᒏᒬᓕᓘᓜᓎ"), false, new EventHandler(CloseFileCommand), Shortcut.None, null));
            }
            // Each New… item appears only when its flag is set in e.ItemTypes. These checks run
            // for every menu type, before the switch below.
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewItem), false, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewFolderItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewFolderItem), true, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewFolderItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewTabItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewTabItem), -1, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewTabItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewTabGroupItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewTabGroupItem), false, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewTabGroupItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewVerticalTabGroupItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewVerticalTabGroupItem), true, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewVerticalTabGroupItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewTabOnTabItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewTabOnTabItem), false, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewTabOnTabItem));
            
            if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NewVerticalTabGroupOnDropTargetItem))
                menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NewVerticalTabGroupOnDropTargetItem), true, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NewVerticalTabGroupOnDropTargetItem));
            
            switch (e.MenuType)
            {
                case DWMenuType.ToolWindowTabMenu:
                case DWMenuType.TabGroupMenu:
                case DWMenuType.DocumentWindowAreaMenu:
                case DWMenuType.DocumentTabGroupMenu:
                    // This handler-less item is added only when some flags are set and the menu
                    // already holds items, so it comes between the earlier items and the tab
                    // items.
                    if (e.ItemTypes != DWMenuItemTypes.None && menu.MenuItems.Count > 0)
                        menu.MenuItems.Add(new OwnerDrawMenuItem(global::StringDecoder.Decode("ᒖ")));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.PreviousTabItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.PreviousTabItem), 29, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.PreviousTabItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.NextTabItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.NextTabItem), 30, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.NextTabItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.CloseAllOtherTabsItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.CloseAllOtherTabsItem), -1, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.CloseAllOtherTabsItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.CloseAllTabsItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.CloseAllTabsItem), -1, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.CloseAllTabsItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.FloatingPreviousTabItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.FloatingPreviousTabItem), 29, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.FloatingPreviousTabItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.FloatingNextTabItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.FloatingNextTabItem), 30, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.FloatingNextTabItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.FloatingCloseAllOtherTabsItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.FloatingCloseAllOtherTabsItem), -1, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.FloatingCloseAllOtherTabsItem));
                    
                    if (dockManager.IsMenuItemTypeSpecified(e.ItemTypes, DWMenuItemTypes.FloatingCloseAllTabsItem))
                        menu.MenuItems.Add(new OwnerDrawMenuItem(dockManager.GetDefaultMenuItemCaption(DWMenuItemTypes.FloatingCloseAllTabsItem), -1, new EventHandler(OnDockMenuItemClick), Shortcut.None, DWMenuItemTypes.FloatingCloseAllTabsItem));
                    
                    break;
                case DWMenuType.AutoHideWindowMenu:
                    // The cast assumes the context of this menu type is a DWAutoHideGroup. Any
                    // other context would throw InvalidCastException.
                    DWAutoHideGroup autoHideGroup = (DWAutoHideGroup)e.Context;
                    for (int i = 0; i < autoHideGroup.Count; i++)
                    {
                        DWAutoHideContainer container = autoHideGroup[i];
                        // Each tool window is listed by its Text and tagged with its DWToolWindow.
                        // The second argument is true only for the container at SelectedIndex.
                        menu.MenuItems.Add(new OwnerDrawMenuItem(container.ToolWindow.Text, i == autoHideGroup.SelectedIndex, new EventHandler(OnToolWindowMenuItemClick), Shortcut.None, container.ToolWindow));
                    }
                    break;
            }
            
            // Only the tab-group menu types get two more items appended after the tab items.
            // Neither item has a click handler.
            switch (e.MenuType)
            {
                case DWMenuType.TabGroupMenu:
                case DWMenuType.DocumentTabGroupMenu:
                    menu.MenuItems.Add(new OwnerDrawMenuItem(global::StringDecoder.Decode("ᒖ")));
                    menu.MenuItems.Add(new OwnerDrawMenuItem(global::StringDecoder.Decode("ᒬᒏᓊᓗᓌᓎᓕ")));
                    break;
            }
            
            // Show the menu
            e.Handled = true;
            // e.Handled is set before Show so the dock manager does not also show its default
            // menu.
            menu.Show(e.Control, e.Position);
        }
        
        /// <summary>
        /// Tag may be null or of another type, and the is test skips those items. Only a
        /// DWMenuItemTypes tag is passed back to the dock manager through ContextMenuResult.
        /// </summary>
        private void OnDockMenuItemClick(object sender, EventArgs e)
        {
            if (((OwnerDrawMenuItem)sender).Tag is DWMenuItemTypes)
                dockManager.ContextMenuResult = (DWMenuItemTypes)((OwnerDrawMenuItem)sender).Tag;
        }
        
        /// <summary>
        /// Only items whose Tag is a DWToolWindow, as set for the auto-hide list, activate a
        /// window. Other items are ignored.
        /// </summary>
        private void OnToolWindowMenuItemClick(object sender, EventArgs e)
        {
            if (((OwnerDrawMenuItem)sender).Tag is DWToolWindow)
                ((DWToolWindow)((OwnerDrawMenuItem)sender).Tag).Activate();
        }
        #endregion
        
        /// <summary>
        /// Opens an empty template with the same call the template loaders make before they fill in
        /// text.
        /// </summary>
        private void NewBlankTemplate(object sender, System.EventArgs e)
        {
            OpenTemplateDocument(null);
        }
        
        #region Layout handling
        /// <summary>
        /// Layout can fire many times, and isInitialized limits this work to the first pass. Making
        /// this form the splash screen's owner keeps the splash above it. The 2000 ms timer delays
        /// closing the splash and showing the tip dialog.
        /// </summary>
        private void OnFirstLayout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            if (!isInitialized)
            {
                isInitialized = true;
                if (SplashScreen.GetInstance() != null) SplashScreen.GetInstance().Owner = this;
                
                Activate();
                
                tipOfTheDayTimer = new System.Windows.Forms.Timer();
                tipOfTheDayTimer.Interval = 2000;
                tipOfTheDayTimer.Tick += new System.EventHandler(OnStartupTimerTick);
                tipOfTheDayTimer.Start();
            }
        }
        
        /// <summary>
        /// Fires once: the timer is stopped before the modal ShowDialog. Otherwise the timer would
        /// keep ticking in the dialog's message loop and open more dialogs. The tip appears only
        /// when both _showTipOfTheDay and the configuration setting are true.
        /// </summary>
        void OnStartupTimerTick(object sender, EventArgs e)
        {
            SplashScreen.CloseForm();
            tipOfTheDayTimer.Stop();
            
            if (_showTipOfTheDay && CurrentConfiguration().ShowTipOfTheDayAtStartup)
            {
                TipOfTheDayForm frm = new TipOfTheDayForm(this);
                frm.ShowDialog();
            }
        }
        #endregion
        
        #region Help menu
        /// <summary>
        /// Tries two paths under the executable's directory in order and opens the first that
        /// exists with Process.Start, which hands the file to the shell's associated program. If
        /// neither exists, an error box owned by this form is shown instead.
        /// </summary>
        private void OpenHelpDocument(object sender, System.EventArgs e)
        {
            if (System.IO.File.Exists(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ"))))
            {
                Process.Start(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ")));
            }
            else if (System.IO.File.Exists(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒗᒗᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ"))))
            {
                Process.Start(System.IO.Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + global::StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒗᒗᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᒱᓎᓕᓙᓅᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖ")));
            }
            else
            {
                MessageBox.Show(
                    this,
                    global::StringDecoder.Decode("ᒬᓊᓗᒐᓝᒉᓏᓒᓗᓍᒉᓏᓒᓕᓎᒉᒋᒬᓘᓍᓎᒼᓖᓒᓝᓑᒗᓌᓑᓖᒋᒗ"),
                    global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion
        
        #region Menu Options
        /// <summary>
        /// Delegates entirely to CodeSmithLicense. This form keeps no registration state.
        /// </summary>
        private void OnRegisterClick(object sender, System.EventArgs e)
        {
            CodeSmithLicense.ShowRegistrationDialog();
        }
        
        /// <summary>
        /// Visibility is recomputed each time this handler runs, so it follows the current
        /// IsRegistrationAllowed result.
        /// </summary>
        private void UpdateRegisterMenuVisibility(object sender, EventArgs e)
        {
            helpRegisterMenuItem.Visible = CodeSmith.Engine.CodeSmithLicense.IsRegistrationAllowed();
        }
        
        /// <summary>
        /// Hands the toggle to ExecuteAppAction, which acts on the current editor.
        /// </summary>
        private void OnToggleOutliningExpansionClick(object sender, System.EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningToggleOutliningExpansion);
        }
        
        /// <summary>
        /// Like the handler above, this only forwards an AppAction value.
        /// </summary>
        private void OnToggleAllOutliningClick(object sender, System.EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningToggleAllOutlining);
        }
        
        /// <summary>
        /// The menu text holds the outlining state. Only editAutomaticOutliningMenuItem is checked, and
        /// contextAutomaticOutliningMenuItem is kept in step by always setting both captions together.
        /// </summary>
        private void OnToggleAutomaticOutliningClick(object sender, System.EventArgs e)
        {
            // The caption comparison picks the direction. A match switches both captions to the
            // second string and stops outlining. Any other caption, including a starting caption
            // that matches neither string, switches both to the first string and starts automatic
            // outlining.
            if (editAutomaticOutliningMenuItem.Text == global::StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ"))
            {
                editAutomaticOutliningMenuItem.Text = global::StringDecoder.Decode("ᒼᓝᓊᓛᓝᒉᒪᒏᓞᓝᓘᓖᓊᓝᓒᓌᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
                contextAutomaticOutliningMenuItem.Text = global::StringDecoder.Decode("ᒼᓝᓊᓛᓝᒉᒪᒏᓞᓝᓘᓖᓊᓝᓒᓌᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
                this.ExecuteAppAction(AppAction.OutliningStopOutlining);
            }
            else
            {
                editAutomaticOutliningMenuItem.Text = global::StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
                contextAutomaticOutliningMenuItem.Text = global::StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
                this.ExecuteAppAction(AppAction.OutliningStartAutomaticOutlining);
            }
        }
        
        /// <summary>
        /// Toggles four outlining region keys together. If any node with any of the four keys is
        /// collapsed, all four kinds are expanded. Otherwise all four are collapsed. For example,
        /// one collapsed node of the second key makes the whole call expand every region of all
        /// four keys. Without an IEditorHost, nothing happens.
        /// </summary>
        private void CollapseOutliningRegions(object sender, System.EventArgs e)
        {
            //Collapse and expand all outlining
            IEditorHost currentEditor = GetActiveDocument() as IEditorHost;
            if (currentEditor != null)
            {
                // check to see if any of the region types are collapsed
                if (HasCollapsedNode(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒰᓛᓘᓞᓙ")) ||
                    HasCollapsedNode(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝ")) ||
                    HasCollapsedNode(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔ")) ||
                    HasCollapsedNode(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝ")))
                {
                    // Painting is suspended during the four recursive expand walks and resumed
                    // once afterward, so the editor redraws once for all the changes.
                    currentEditor.Editor.SuspendPainting();
                    ExpandOutliningNodes(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒰᓛᓘᓞᓙ"));
                    ExpandOutliningNodes(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝ"));
                    ExpandOutliningNodes(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔ"));
                    ExpandOutliningNodes(currentEditor.Editor.Document.Outlining.RootNode, global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝ"));
                    currentEditor.Editor.ResumePainting();
                }
                else
                {
                    // Collapsing uses CollapseDescendants on the root for each key in turn.
                    currentEditor.Editor.Document.Outlining.RootNode.CollapseDescendants(global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒰᓛᓘᓞᓙ"));
                    currentEditor.Editor.Document.Outlining.RootNode.CollapseDescendants(global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝ"));
                    currentEditor.Editor.Document.Outlining.RootNode.CollapseDescendants(global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔ"));
                    currentEditor.Editor.Document.Outlining.RootNode.CollapseDescendants(global::StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝ"));
                }
            }
        }
        
        /// <summary>
        /// Walks the tree depth first, in node order, below parent. The parent itself is never
        /// changed. A null targetType expands every node. Otherwise only nodes whose ParseData key
        /// equals targetType are expanded, and nodes with null ParseData are skipped. The recursion
        /// continues under nodes that do not match, so a matching node nested inside a non-matching
        /// one is still expanded. The call depth equals the outline's nesting depth.
        /// </summary>
        private void ExpandOutliningNodes(OutliningNode parent, string targetType)
        {
            foreach (OutliningNode node in parent)
            {
                if (targetType == null || (node.ParseData != null && node.ParseData.Key == targetType))
                {
                    node.Expanded = true;
                }
                ExpandOutliningNodes(node, targetType);
            }
        }
        #endregion
    }
}
