/*
 * Carries out application actions for the main window against whichever document window is active,
 * casting it to the interface each action needs (editor host, clipboard operations, savable
 * document or compiler). Build and Run go through CompileTemplate, which can save all documents,
 * resets the output panel and refreshes the property grid from the compiled document. Opening goes
 * through OpenTemplateDocument or OpenFileDocument. Each reuses the window that FindDocumentIndex
 * finds for the path, or creates one keyed by the lower-cased full path. The save, save-all,
 * save-as and save-output actions call EnsureFileWritable before writing. Opening a template that
 * needs compiling queues CompileInBackground on the thread pool, which hands the property grid
 * refresh back to the UI thread.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;
using CodeSmith.Gui;
using SchemaExplorer;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace CodeSmith.Studio
{
    public partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Executes an application action.
        /// </summary>
        private void ExecuteAppAction(AppAction action)
        {
            // Each case fetches the active document again and casts it with 'as', so an action
            // does nothing when no document is open or the active one lacks the interface that
            // case needs.
            switch (action)
            {
                // Handle the EditClearBookmarks action
                case AppAction.EditClearBookmarks:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        // Clears bookmarks across the whole document, not only on the current
                        // line, by removing every indicator stored under the bookmark default
                        // name.
                        editor.Editor.Document.Indicators.Clear(BookmarkIndicator.DefaultName);
                        break;
                    }

                // Handle the EditCopy action
                case AppAction.EditCopy:
                    {
                        // Clipboard actions use IClipboardOperations rather than IEditorHost, so
                        // any document that implements that interface can copy, cut and paste.
                        IClipboardOperations editor = GetActiveDocument() as IClipboardOperations;
                        if (editor == null) break;
                        editor.Copy();
                        break;
                    }

                // Handle the EditCut action
                case AppAction.EditCut:
                    {
                        IClipboardOperations editor = GetActiveDocument() as IClipboardOperations;
                        if (editor == null) break;
                        editor.Cut();

                        // Update the window title
                        IEditorHost documentEditor = GetActiveDocument() as IEditorHost;
                        // The cut went through the clipboard interface, but the title refresh
                        // needs the editor-host interface; a document that has only the first
                        // still gets the cut, just without a title update.
                        if (documentEditor == null) break;
                        documentEditor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditDelete action
                case AppAction.EditDelete:
                    {
                        // Only if the edit control has focus
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        // When the editor control is not focused this case returns without
                        // touching the text, even though an editor document is active.
                        if ((editor == null) || (!editor.Editor.Focused)) break;

                        // Delete the selection
                        editor.Editor.SelectedView.Delete();

                        // Update the window title
                        editor.UpdateDocumentTitle();
                        // Delete, whitespace removal, indent, outdent, casing, undo and redo all
                        // call UpdateDocumentTitle after editing so the title reflects the changed
                        // text; selection and bookmark navigation leave the title alone.
                        break;
                    }

                // Handle the EditSelectAll action
                case AppAction.EditSelectAll:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        // Selects the whole text of the active view only; nothing changes in the
                        // document, so no title update follows.
                        editor.Editor.SelectedView.Selection.SelectAll();
                        break;
                    }

                // Handle the EditDeleteHorizontalWhitespace action
                case AppAction.EditDeleteHorizontalWhitespace:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.DeleteHorizontalWhitespace();
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditIndent action
                case AppAction.EditIndent:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.Indent();
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditMakeLowercase action
                case AppAction.EditMakeLowercase:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Lower);
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditMakeUppercase action
                case AppAction.EditMakeUppercase:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Upper);
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditNextBookmark action
                case AppAction.EditNextBookmark:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        // Next, previous, toggle and clear all use the same bookmark default name,
                        // so the four actions work on one shared set of line indicators.
                        editor.Editor.SelectedView.GotoNextLineIndicator(BookmarkIndicator.DefaultName);
                        break;
                    }

                // Handle the EditOutdent action
                case AppAction.EditOutdent:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.Outdent();
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditPaste action
                case AppAction.EditPaste:
                    {
                        IClipboardOperations editor = GetActiveDocument() as IClipboardOperations;
                        if (editor == null) break;
                        editor.Paste();

                        // Update the window title
                        IEditorHost documentEditor = GetActiveDocument() as IEditorHost;
                        if (documentEditor == null) break;
                        documentEditor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditPreviousBookmark action
                case AppAction.EditPreviousBookmark:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.SelectedView.GotoPreviousLineIndicator(BookmarkIndicator.DefaultName);
                        break;
                    }

                // Handle the EditRedo action
                case AppAction.EditRedo:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.Document.UndoRedo.Redo();
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the EditToggleBookmark action
                case AppAction.EditToggleBookmark:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;

                        if (editor.Editor.Document.Lines[editor.Editor.SelectedView.Selection.EndPosition.Line].Indicators.Contains(BookmarkIndicator.DefaultName)) {
                            // Clear the bookmark indicator
                            editor.Editor.Document.Lines[editor.Editor.SelectedView.Selection.EndPosition.Line].Indicators.Clear(BookmarkIndicator.DefaultName);
                        }
                        else {
                            // Add a bookmark indicator
                            editor.Editor.Document.Indicators.Add(new BookmarkIndicator(), editor.Editor.SelectedView.Selection.EndPosition.Line);
                        }
                        break;
                    }

                // Handle the EditUndo action
                case AppAction.EditUndo:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.Document.UndoRedo.Undo();
                        editor.UpdateDocumentTitle();
                        break;
                    }

                // Handle the FileClose action
                case AppAction.FileClose:
                    {
                        // Closing means hiding the active document window; with no active document
                        // the action is skipped.
                        if (dockManager.ActiveDocument == null) break;
                        dockManager.ActiveDocument.Hide();
                        break;
                    }

                // Handle the FileCloseAll action
                case AppAction.FileCloseAll:
                    {
                        // Always hides the last window, so the collection shrinks from the end;
                        // the loop relies on each Hide removing that window from Documents, since
                        // only then does Count fall to zero.
                        while (dockManager.Documents.Count > 0) {
                            dockManager.Documents[dockManager.Documents.Count - 1].Hide();
                        }
                        break;
                    }

                // Handle the FileNew action
                case AppAction.FileNew:
                    {
                        // A null template info makes OpenTemplateDocument create a new untitled
                        // template window under the first free numbered key.
                        OpenTemplateDocument(null);
                        break;
                    }
                    // Handle the FileOpen action
                case AppAction.FileOpen:
                    {
                        openDialog.Filter = global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒽᓎᓖᓙᓕᓊᓝᓎᓜᒉᒑᒓᒗᓌᓜᓝᒒᓥᒓᒗᓌᓜᓝᓥᒬᓘᓍᓎᒉᒯᓒᓕᓎᓜᒉᒑᒓᒗᓌᓜᒤᒉᒓᒗᓟᓋᒤᒉᒓᒗᓓᓜᒒᓥᒓᒗᓌᓜᒤᒓᒗᓟᓋᒤᒓᒗᓓᓜᓥᒪᓕᓕᒉᒯᓒᓕᓎᓜᒉᒑᒓᒗᒓᒒᓥᒓᒗᒓ");
                        // The shared open dialog gets its filter set again on every open;
                        // cancelling leaves everything unchanged.
                        if (openDialog.ShowDialog() == DialogResult.Cancel) break;
                        FileInfo fileInfo = new FileInfo(openDialog.FileName);
                        // The extension test picks the editor type: a match opens a template
                        // editor built from CodeTemplateInfo, and any other extension opens a
                        // plain document editor. The comparison is ordinal and case-sensitive, as
                        // string equality is.
                        if (fileInfo.Extension == global::StringDecoder.Decode("ᒗᓌᓜᓝ"))
                        {
                            ICodeTemplateInfo templateInfo = new CodeTemplateInfo(openDialog.FileName);

                            OpenTemplateDocument(templateInfo);
                        }
                        else 
                        {
                            OpenFileDocument(fileInfo);
                        }
                        break;

                    }

                // Handle the FilePageSetup action
                case AppAction.FilePageSetup:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;

                        PageSetupDialog dialog = new PageSetupDialog();
                        // The page setup dialog edits the editor's own print document, so margins
                        // and paper chosen here apply to later Print and Print Preview on the same
                        // editor.
                        dialog.Document = (PrintDocument)editor.Editor.PrintSettings.PrintDocument;
                        dialog.ShowDialog(this);
                        
                        break;
                    }
                // Handle the FilePrint action
                case AppAction.FilePrint:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;

                        // Print and preview both force word wrapping and title the page with the
                        // file path, falling back to a fixed title when the path is empty, as for
                        // a document that was never saved.
                        editor.Editor.PrintSettings.WordWrap = WordWrapType.Word;
                        editor.Editor.PrintSettings.DocumentTitle = editor.FilePath.Length > 0 ? editor.FilePath : global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ");
                        editor.Editor.Print(true);

                        break;
                    }

                // Handle the FilePrintPreview action
                case AppAction.FilePrintPreview:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;

                        editor.Editor.PrintSettings.WordWrap = WordWrapType.Word;
                        editor.Editor.PrintSettings.DocumentTitle = editor.FilePath.Length > 0 ? editor.FilePath : global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ");
                        editor.Editor.PrintPreview();
                        
                        break;
                    }

                // Handle the FileSave action
                case AppAction.FileSave:
                    {
                        // Only do this if the active document can be saved
                        ISavableDocument documentEditor = GetActiveDocument() as ISavableDocument;
                        if (documentEditor == null) break;

                        // An empty path means the document has no file yet, so the save becomes a
                        // save-as dialog.
                        if (documentEditor.FilePath == string.Empty) {
                            // There is no filename, so a "Save As" should be performed instead
                            SaveFileDialog saveFileDialog = new SaveFileDialog();
                            saveFileDialog.Filter = global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒽᓎᓖᓙᓕᓊᓝᓎᓜᒉᒑᒓᒗᓌᓜᓝᒒᓥᒓᒗᓌᓜᓝ");
                            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                                break;

                            if (!EnsureFileWritable(saveFileDialog.FileName))
                                break;

                            documentEditor.SaveAs(saveFileDialog.FileName);
                            // Only a save to a newly chosen name adds the path to the recently
                            // used files list; a plain save leaves the list as it is.
                            CurrentConfiguration().AddMRUFile(saveFileDialog.FileName);
                        }
                        else {
                            // Just perform a regular save
                            if (!documentEditor.IsDirty) return;

                            // A clean document has already returned above, so the read-only prompt
                            // only appears when there are changes to write.
                            if (!EnsureFileWritable(documentEditor.FilePath))
                                return;

                            documentEditor.Save();
                        }

                        break;
                    }

                // Handle the FileSaveAll action
                case AppAction.FileSaveAll:
                    {
                        // Walks every document window in order. Each untitled document gets its
                        // own Save As dialog, and cancelling or declining the read-only prompt
                        // skips only that document; the loop goes on with the rest.
                        for (int index = 0; index < dockManager.Documents.Count; index++) {
                            ISavableDocument documentEditor = dockManager.Documents[index].Child as ISavableDocument;
                            if (documentEditor == null) continue;

                            if (documentEditor.FilePath == string.Empty) {
                                // There is no filename, so a "Save As" should be performed on the current document
                                SaveFileDialog saveFileDialog = new SaveFileDialog();
                                saveFileDialog.Filter = global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒽᓎᓖᓙᓕᓊᓝᓎᓜᒉᒑᒓᒗᓌᓜᓝᒒᓥᒓᒗᓌᓜᓝ");
                                if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                                    continue;

                                if (!EnsureFileWritable(saveFileDialog.FileName))
                                    continue;


                                documentEditor.SaveAs(saveFileDialog.FileName);
                                CurrentConfiguration().AddMRUFile(saveFileDialog.FileName);
                            }
                            else {
                                // Just perform a regular save
                                if (!documentEditor.IsDirty)
                                    continue;

                                // A document that has a path and no changes is skipped without
                                // touching its file.
                                if (!EnsureFileWritable(documentEditor.FilePath))
                                    continue;

                                documentEditor.Save();
                            }
                        }
                        break;
                    }

                // Handle the FileSaveAs action
                case AppAction.FileSaveAs:
                    {
                        // Only do this if the active document can be saved
                        ISavableDocument documentEditor = GetActiveDocument() as ISavableDocument;
                        if (documentEditor == null) break;
                        // Save As always shows the dialog, even when the document already has a
                        // path, and does not look at IsDirty.
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Filter = global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒽᓎᓖᓙᓕᓊᓝᓎᓜᒉᒑᒓᒗᓌᓜᓝᒒᓥᒓᒗᓌᓜᓝ");
                        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                            break;

                        if (!EnsureFileWritable(saveFileDialog.FileName))
                            break;

                        // Update the file path
                        documentEditor.SaveAs(saveFileDialog.FileName);
                        CurrentConfiguration().AddMRUFile(saveFileDialog.FileName);
                        break;
                    }

                // Handle the FileSaveAsHtml action
                case AppAction.FileSaveAsHtml:
                    {
                        IEditorHost documentEditor = GetActiveDocument() as IEditorHost;
                        if (documentEditor == null) break;

                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Filter = global::StringDecoder.Decode("ᒱᒽᒶᒵᒉᒑᒓᒗᓑᓝᓖᓕᒒᓥᒓᒗᓑᓝᓖᓕ");
                        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                            break;

                        // The HTML and RTF exports write straight from the editor's document,
                        // without calling EnsureFileWritable and without adding the export to the
                        // recent files list.
                        documentEditor.Editor.Document.SaveFileAsHtml(saveFileDialog.FileName, HtmlExportType.Text, LineEndStyle.System);
                        break;
                    }

                // Handle the FileSaveAsRtf action
                case AppAction.FileSaveAsRtf:
                    {
                        IEditorHost documentEditor = GetActiveDocument() as IEditorHost;
                        if (documentEditor == null) break;

                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Filter = global::StringDecoder.Decode("ᒻᓒᓌᓑᒉᒽᓎᓡᓝᒉᒯᓘᓛᓖᓊᓝᒉᒑᒓᒗᓛᓝᓏᒒᓥᒓᒗᓛᓝᓏ");
                        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                            break;

                        // The RTF export is written with the editor's current font.
                        documentEditor.Editor.Document.SaveFileAsRtf(saveFileDialog.FileName, documentEditor.Editor.Font, LineEndStyle.System);
                        break;
                    }

                case AppAction.ToolsHighlightingStyleEditor:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        // The style editor is built around the active editor and shown modally, so
                        // the main window is blocked until it closes.
                        SyntaxStyleEditorForm highlightingStyleEditor = new SyntaxStyleEditorForm(editor.Editor);
                        highlightingStyleEditor.ShowDialog(this);
                        break;
                    }

                // Handle the Build action
                case AppAction.Build:
                    {
                        // Build compiles whether or not the document needs it, and this case
                        // ignores the success result.
                        CompileTemplate();
                        break;
                    }

                // Handle the Run action
                case AppAction.Run:
                    {
                        ICompiler document = GetActiveDocument() as ICompiler;
                        if (document == null) break;

                        // Run compiles first only when the document reports NeedsRecompile, and a
                        // failed compile ends the action before anything runs.
                        if (document.NeedsRecompile) {
                            if (!CompileTemplate())
                                break;
                        }

                        // The wait cursor stays until the end of this case, after the run and the
                        // property grid update.
                        Cursor = Cursors.WaitCursor;

                        // The output pane's debug view, where the run's trace goes, is reset only when
                        // the active template has a compiled template; compiler text stays with the
                        // build view, whose error lines can be double-clicked.
                        if (OutputToolWindow != null && GetActiveTemplate().GetTemplate() != null) {
                            ResultsPanel control = OutputToolWindow.Child as ResultsPanel;
                            
                            if (control != null) {
                                control.ClearDebugOutput();
                                control.ShowDebugTab();
                                control.ActiveEditor = (ILineNavigator)GetActiveTemplate();
                                // The compiler writer is pointed at the build view, so any compile
                                // text produced during Run goes there and not into the debug view
                                // that was just cleared.
                                document.CompilerOutputWriter = control.BuildWriter;    
                            }


                            OutputToolWindow.Activate();
                        }

                        // DoEvents lets the window repaint the cleared panel and the cursor first,
                        // because Run executes on this UI thread and message processing waits
                        // until it returns.
                        Application.DoEvents();

                        if (templateExplorerPanel != null && GetActiveTemplate().GetTemplate() != null) {
                            // Template explorer refreshing is turned off just for the run and back
                            // on afterwards, each time only when a compiled template exists; the
                            // condition is evaluated again after the run.
                            templateExplorerPanel.RefreshEnabled = false;
                        }

                        document.Run();

                        if (templateExplorerPanel != null && GetActiveTemplate().GetTemplate() != null) {
                            templateExplorerPanel.RefreshEnabled = true;
                        }

                        IPropertyObjectHolder templateEditor = document as IPropertyObjectHolder;
                        if (templateEditor != null) {
                            // After the run the grid is pointed at the document's property object
                            // again, so it shows whatever object the run leaves behind.
                            propertyGrid.SelectedObject = templateEditor.PropertyObject;
                        }

                        Cursor = Cursors.Default;

                        break;
                    }

                // Handle the SaveOutput action
                case AppAction.SaveOutput:
                    {
						// Saving or copying output needs output text that is not all whitespace;
						// text made only of spaces or newlines counts as empty.
						if (GetActiveTemplate() == null || GetActiveTemplate().GetOutputText().Trim().Length <= 0) break;

						SaveFileDialog saveFileDialog = new SaveFileDialog();
						// Suggests the compiled template's own file name as the default output
						// file name.
						saveFileDialog.FileName = GetActiveTemplate().GetTemplate().GetFileName();
						DialogResult result = saveFileDialog.ShowDialog(this);
                        // Only OK goes on; any other dialog result aborts, not just Cancel.
                        if (result != DialogResult.OK) break;

                        if (!EnsureFileWritable(saveFileDialog.FileName))
                            break;
						GetActiveTemplate().SaveOutputToFile(saveFileDialog.FileName);
                        break;
                    }

                // Handle the CopyOutput action
                case AppAction.CopyOutput:
					if (GetActiveTemplate() == null || GetActiveTemplate().GetOutputText().Trim().Length <= 0) break;
					GetActiveTemplate().CopyOutputToClipboard();
                    break;

                case AppAction.InsertContent:
                    // Calls the insert handler directly, passing this form and EventArgs.Empty as
                    // the event arguments.
                    InsertSecondSurroundingText(this, EventArgs.Empty);
                    break;

                case AppAction.OutliningStartAutomaticOutlining:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        editor.Editor.Document.Outlining.Mode = OutliningMode.Automatic;
                        break;
                    }

                case AppAction.OutliningStopOutlining:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;
                        // Stopping removes the existing outlining nodes first and then sets the
                        // mode to none, so no outlining nodes are left in the document.
                        editor.Editor.Document.Outlining.Clear();
                        editor.Editor.Document.Outlining.Mode = OutliningMode.None;
                        break;
                    }

                case AppAction.OutliningToggleAllOutlining:
                    {
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor == null) break;

                        // One node decides the direction: the node at the caret, else the node one
                        // character before it, else the first top-level node, else it assumes
                        // expanded. If that node is expanded, every descendant collapses;
                        // otherwise every descendant expands. Example: with the caret inside an
                        // expanded region, expanded is true and everything collapses.
                        bool expanded = true;
                        if (editor.Editor.Document.Outlining.RootNode.Count > 0) {
                            expanded = editor.Editor.Document.Outlining.RootNode[0].Expanded;
                        }

                        OutliningNode outliningNode = editor.Editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Editor.Caret.Offset);

                        if (outliningNode != null) {
                            expanded = outliningNode.Expanded;
                        }
                        else if (editor.Editor.Caret.Offset > 0) {
                            // Looks one character back, which finds a node that ends right at the
                            // caret; the offset check above keeps that lookup from using -1.
                            outliningNode = editor.Editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Editor.Caret.Offset - 1);
                            if (outliningNode != null) {
                                expanded = outliningNode.Expanded;
                            }
                        }

                        if (expanded) {
                            editor.Editor.Document.Outlining.RootNode.CollapseDescendants();
                        }
                        else {
                            editor.Editor.Document.Outlining.RootNode.ExpandDescendants();
                        }

                        break;
                    }

                case AppAction.OutliningToggleOutliningExpansion:
                    {
                        // Make sure we have access to an editor
                        IEditorHost editor = GetActiveDocument() as IEditorHost;
                        if (editor != null) {
                            // The caret offset is kept from before the toggle so the caret is
                            // moved only when the new expansion state calls for it.
                            int startingOffset = editor.Editor.Caret.Offset;

                            // Find the outlining node containing the end offset of the caret position
                            OutliningNode outliningNode = editor.Editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Editor.Document.Lines[editor.Editor.Caret.Position.Line].EndOffset);

                            // Line matches the start of the collapsed node, so look before there for the node
                            if (outliningNode == null && editor.Editor.Caret.Offset > 0) {
                                outliningNode = editor.Editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Editor.Caret.Offset - 1);
                            }

                            // If there is an outlining node, toggle its expansion
                            if (outliningNode != null) {
                                outliningNode.ToggleExpansion();

                                // Ensure a reasonable caret position after expanding or collapsing (don't move it unless we have to)
                                if (outliningNode.Expanded) {
                                    // After expanding, only a caret strictly inside the node moves
                                    // to its start; after collapsing, a caret from the start up
                                    // to, but not including, the end moves. Example: for a node
                                    // spanning 100 to 200, a caret at 150 goes to 100 either way,
                                    // while a caret at 200 stays put.
                                    if (startingOffset > outliningNode.StartOffset && startingOffset < outliningNode.EndOffset) {
                                        editor.Editor.Caret.Offset = outliningNode.StartOffset;
                                    }
                                }
                                else if (startingOffset >= outliningNode.StartOffset && startingOffset < outliningNode.EndOffset) {
                                    editor.Editor.Caret.Offset = outliningNode.StartOffset;
                                }

                            }

                            // Scrolls to the caret even when no node was found and nothing was
                            // toggled.
                            editor.Editor.SelectedView.ScrollToCaret();
                        }

                        break;
                    }
                
                case AppAction.SaveTemplateAssembly:
                    break;
            }
        }

    	/// <summary>
    	/// Compiles the active document when it implements ICompiler and returns whether that
    	/// compile succeeded; it returns false when there is no such document.
    	/// </summary>
    	private bool CompileTemplate() {
            bool success = false;

            ICompiler document = GetActiveDocument() as ICompiler;
            if (document != null) {
                Cursor = Cursors.WaitCursor;

                ISavableDocument editor = document as ISavableDocument;

                // If AutoSaveOnCompile is checked, save all documents
                if (CurrentConfiguration().AutoSaveOnCompile && editor != null && editor.FilePath != string.Empty) {
                    ExecuteAppAction(AppAction.FileSaveAll);
                }

                if (OutputToolWindow != null) {
                    ResultsPanel control = OutputToolWindow.Child as ResultsPanel;
                    if (control != null) {
                        // A build clears all outputs. A run clears only the debug output.
                        control.ClearOutputs();
                        control.ShowBuildTab();
                        control.ActiveEditor = (ILineNavigator)GetActiveTemplate();
                        // Sending compiler output to the build writer, with the active template as
                        // line navigator, links the build view to the template being compiled.
                        document.CompilerOutputWriter = control.BuildWriter;
                    }

                    OutputToolWindow.Activate();
                }

                // DoEvents repaints the cleared and activated output window before the compile
                // blocks the UI thread.
                Application.DoEvents();

                IPropertyObjectHolder templateEditor = document as IPropertyObjectHolder;
                success = document.Compile(true);

                // The else belongs to the inner if: with a property holder the grid shows its
                // object on success and is cleared on failure; with no holder the grid is left as
                // it was.
                if (templateEditor != null) if (success)
                    propertyGrid.SelectedObject = templateEditor.PropertyObject;
                else
                    propertyGrid.SelectedObject = null;

                Cursor = Cursors.Default;
            }

            return success;
        }

        /// <summary>
        /// Returns true when the file does not exist, is not read-only, or the user agrees to clear
        /// its read-only flag. It returns false when the user declines, or when reading or changing
        /// the attributes throws, after showing an error box.
        /// </summary>
        private bool EnsureFileWritable(string file)
        {
            try {
                if (File.Exists(file)) {
                    FileInfo finfo	= new FileInfo(file);
                    // Tests only the ReadOnly bit, so other attributes such as Hidden or Archive
                    // don't matter.
                    if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                        DialogResult result =
                            MessageBox.Show(this, string.Format(global::StringDecoder.Decode("ᒽᓑᓎᒉᓏᓒᓕᓎᒉᓤᒙᓦᒕᒉᓌᓊᓗᓗᓘᓝᒉᓋᓎᒉᓜᓊᓟᓎᓍᒉᓋᓎᓌᓊᓞᓜᓎᒉᓒᓝᒉᓒᓜᒉᓠᓛᓒᓝᓎᒖᓙᓛᓘᓝᓎᓌᓝᓎᓍᒗᑶᑳᑶᑳᓀᓘᓞᓕᓍᒉᓢᓘᓞᒉᓕᓒᓔᓎᒉᓝᓘᒉᓊᓝᓝᓎᓖᓙᓝᒉᓝᓘᒉᓛᓎᓖᓘᓟᓎᒉᓝᓑᓎᒉᓠᓛᓒᓝᓎᒖᓙᓛᓘᓝᓎᓌᓝᓒᓘᓗᒉᓊᓗᓍᒉᓘᓟᓎᓛᓠᓛᓒᓝᓎᒉᓝᓑᓎᒉᓏᓒᓕᓎᒉᓒᓗᒉᓒᓝᓜᒉᓌᓞᓛᓛᓎᓗᓝᒉᓕᓘᓌᓊᓝᓒᓘᓗᒨ"), finfo.Name),
                            global::StringDecoder.Decode("ᒼᓊᓟᓎᒉᓘᓏᒉᒻᓎᓊᓍᒖᒸᓗᓕᓢᒉᒯᓒᓕᓎ"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        // XOR flips the ReadOnly bit; this branch only runs when the bit is set,
                        // so it clears it and keeps the other attributes. The question defaults to
                        // its second button.
                        if (result == DialogResult.Yes)
                            finfo.Attributes ^= FileAttributes.ReadOnly;
                        else
                            return false;
                    }
                }
            }
            catch {
                // Any exception in the check, including one raised while clearing the attribute,
                // is reported with a stop icon and treated as not writable.
                MessageBox.Show(this, global::StringDecoder.Decode("ᒾᓗᓊᓋᓕᓎᒉᓝᓘᒉᓛᓎᓖᓘᓟᓎᒉᓝᓑᓎᒉᓠᓛᓒᓝᓎᒖᓙᓛᓘᓝᓎᓌᓝᓒᓘᓗᒉᓏᓛᓘᓖᒉᓝᓑᓒᓜᒉᓏᓒᓕᓎᒗ"), global::StringDecoder.Decode("ᒼᓊᓟᓎᒉᓘᓏᒉᒻᓎᓊᓍᒖᒸᓗᓕᓢᒉᒯᓒᓕᓎ"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;			
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread queued by OpenTemplateDocument; the state argument is
        /// unused. After compiling, it posts RefreshPropertyGrid to the UI thread with BeginInvoke
        /// and waits on its handle, so the worker only finishes once the grid update has run.
        /// </summary>
        private void CompileInBackground(object state)
        {
            ICompiler compileableObject = GetActiveDocument() as ICompiler;
            if (compileableObject == null) return;

            compileableObject.Compile();
            MethodInvoker mi = new MethodInvoker(RefreshPropertyGrid);
            IAsyncResult ar = BeginInvoke(mi);
            ar.AsyncWaitHandle.WaitOne();
        }

        private void RefreshPropertyGrid()
        {
            // When the active document holds no property object, the grid keeps its current
            // selection instead of being cleared.
            IPropertyObjectHolder compileableObject = GetActiveDocument() as IPropertyObjectHolder;
            if (compileableObject == null) return;

            if (compileableObject.PropertyObject != null)
                propertyGrid.SelectedObject = compileableObject.PropertyObject;
        }

        #region OpenDocument

        /// <summary>
        /// Opens a template in a window, or activates the window already showing it; a null
        /// template info creates a new untitled template window instead.
        /// </summary>
        private void OpenTemplateDocument(ICodeTemplateInfo templateInfo)
        {
            Cursor = Cursors.WaitCursor;
            DWDocumentWindow documentWindow;

            if (templateInfo != null) 
            {
                // The lookup compares keys without regard to case, and new windows are keyed by
                // the lower-cased path, so opening the same file again with different casing
                // reuses its window.
                int index = FindDocumentIndex(templateInfo.FullPath);

                if (index == -1)
                {
                    TemplateEditor templateControl = new TemplateEditor(this, templateInfo);

                    documentWindow = dockManager.CreateDocumentWindow(templateInfo.FullPath.ToLower(), templateInfo.FileName, -1, templateControl);

                    // The code-behind file is only considered for a newly created window, and only
                    // when the template names one that exists in the template's folder.
                    if (templateInfo.CodeBehind.Length > 0 && File.Exists(Path.Combine(templateInfo.DirectoryName, templateInfo.CodeBehind)))
                    {
                        FileInfo codeBehindFileInfo = new FileInfo(Path.Combine(templateInfo.DirectoryName, templateInfo.CodeBehind));

                        // Checks the exact lower-cased full name, the same key OpenFileDocument
                        // gives its windows, so a code-behind file that is already open is neither
                        // reopened nor asked about.
                        if (!dockManager.Documents.Contains(codeBehindFileInfo.FullName.ToLower()))
                        {
                            if (CurrentConfiguration().CodeBehindOpenOption == CodeBehindOpenOptions.PromptToOpen)
                            {
                                DontAskAgainDialogResult result = DontAskAgainMessageBox.Show(this, global::StringDecoder.Decode("ᒽᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒉᓞᓜᓎᓜᒉᓊᒉᓌᓘᓍᓎᒖᓋᓎᓑᓒᓗᓍᒉᓏᓒᓕᓎᒕᒉᓠᓘᓞᓕᓍᒉᓢᓘᓞᒉᓕᓒᓔᓎᒉᓝᓘᒉᓘᓙᓎᓗᒉᓝᓑᓒᓜᒉᓏᓒᓕᓎᒨ"), global::StringDecoder.Decode("ᒭᓘᓗᒐᓝᒉᓊᓜᓔᒉᓊᓐᓊᓒᓗ"), global::StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                                if (result.DialogResult == DialogResult.Yes)
                                {
                                    OpenFileDocument(new FileInfo(Path.Combine(templateInfo.DirectoryName, templateInfo.CodeBehind)));
                                }
                                // With the don't-ask-again box ticked, Yes becomes AlwaysOpen and
                                // No becomes NeverOpen. NeverOpen matches neither branch here, so
                                // from then on the code-behind file is not opened.
                                if (result.DontAskAgain && result.DialogResult == DialogResult.Yes)
                                {
                                    CurrentConfiguration().CodeBehindOpenOption = CodeBehindOpenOptions.AlwaysOpen;
                                }
                                if (result.DontAskAgain && result.DialogResult == DialogResult.No)
                                {
                                    CurrentConfiguration().CodeBehindOpenOption = CodeBehindOpenOptions.NeverOpen;
                                }
                            }
                            else if (CurrentConfiguration().CodeBehindOpenOption == CodeBehindOpenOptions.AlwaysOpen)
                            {
                                OpenFileDocument(new FileInfo(Path.Combine(templateInfo.DirectoryName, templateInfo.CodeBehind)));
                            }
                        }
                    }
                }
                else 
                {
                    documentWindow = dockManager.Documents[index];
                }

            } else {
                // Untitled windows take the lowest free number after a fixed prefix: with numbers
                // 1 and 2 in use, count stops at 3.
                int count = 1;
                while (dockManager.Documents.Contains(global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString()))
                    count++;

                documentWindow = dockManager.CreateDocumentWindow(global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString(), global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString(), -1, new TemplateEditor(this));
            }

            
            // The Tag links the editor control back to the window that hosts it. The shared
            // context menu, the incremental search handler and the configuration settings are then
            // applied.
            documentWindow.Child.Tag = documentWindow;
            ((TemplateEditor) documentWindow.Child).EditorContextMenu = editorContextMenu;
            ((TemplateEditor) documentWindow.Child).Editor.IncrementalSearch += IncrementalSearchChanged;
            ((TemplateEditor) documentWindow.Child).ApplyConfigurationSettings();
            documentWindow.Activate();

            // The configuration can close the start page whenever a file is opened.
            if (CurrentConfiguration().CloseStartPageOnFileOpen)
            {
                HideWelcomeDocument();
            }
            
            // Set the focus to the editor
            documentWindow.Child.Focus();

            // Compile the template in the background if it needs it
            if (GetActiveTemplate() != null && GetActiveTemplate().NeedsRecompile)
            {
                // Compiling is queued on the thread pool, so opening returns without waiting for
                // it; CompileInBackground gets no state and finds the active document itself.
                WaitCallback callBack = new WaitCallback(CompileInBackground);
                ThreadPool.QueueUserWorkItem(callBack, null);
            }

            // Only templates from disk go into the recently used list; untitled ones do not.
            if (templateInfo != null)
                CurrentConfiguration().AddMRUFile(templateInfo.FullPath);

            // Command state is updated after the window is active, so enabled commands match the
            // new active document.
            UpdateDocumentCommandState();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Follows the same steps as OpenTemplateDocument for plain files: reuse the window for the
        /// path or create one keyed by the lower-cased full name, with null giving an untitled
        /// numbered window. There is no code-behind handling and no background compile; the
        /// property grid is set directly from the new editor's property object.
        /// </summary>
        private void OpenFileDocument(FileInfo documentInfo)
        {
            Cursor = Cursors.WaitCursor;
            DWDocumentWindow documentWindow;

            if (documentInfo != null) 
            {
                int index = FindDocumentIndex(documentInfo.FullName);

                if (index == -1) {
                    documentWindow = dockManager.CreateDocumentWindow(documentInfo.FullName.ToLower(), documentInfo.Name, -1, new DocumentEditor(this, documentInfo));
                } else {
                    documentWindow = dockManager.Documents[index];
                }

            } else {
                int count = 1;
                // Untitled plain documents use the same prefix and numbering as untitled
                // templates, so the two kinds share one sequence of keys and never get the same
                // key.
                while (dockManager.Documents.Contains(global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString()))
                    count++;

                documentWindow = dockManager.CreateDocumentWindow(global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString(), global::StringDecoder.Decode("ᒾᓗᓝᓒᓝᓕᓎᓍ") + count.ToString(), -1, new DocumentEditor(this));
            }

            
            documentWindow.Child.Tag = documentWindow;
            ((DocumentEditor) documentWindow.Child).EditorContextMenu = editorContextMenu;
            ((DocumentEditor) documentWindow.Child).Editor.IncrementalSearch += IncrementalSearchChanged;
            ((DocumentEditor) documentWindow.Child).ApplyConfigurationSettings();
            documentWindow.Activate();

            if (CurrentConfiguration().CloseStartPageOnFileOpen)
            {
                HideWelcomeDocument();
            }
            
            // Set the focus to the editor
            documentWindow.Child.Focus();

            //Set the Property Grid
            propertyGrid.SelectedObject = ((DocumentEditor) documentWindow.Child).PropertyObject;

            // Only files from disk are added to the recently used list.
            if (documentInfo != null)
                CurrentConfiguration().AddMRUFile(documentInfo.FullName);

            UpdateDocumentCommandState();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Searches the window keys one by one, ignoring case, and returns the first match or -1.
        /// For example, a window keyed "c:\work\a.txt" matches a search for "C:\Work\A.txt".
        /// </summary>
        private int FindDocumentIndex(string fileName)
        {
            for (int i = 0; i < dockManager.Documents.Count; i++) {
                if (string.Compare(dockManager.Documents[i].Key, fileName, true) == 0) return i;
            }
            
            return -1;
        }
        #endregion

        /// <summary>
        /// Takes a path as a string; a path that does not exist is ignored without any message.
        /// </summary>
        internal void OpenFileByPath(string file)
        {
            if (File.Exists(file))
            {
                OpenFile(new FileInfo(file));
            }
        }
    }
}
