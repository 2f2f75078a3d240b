/*
 * Shows one text file in a syntax-highlighting editor control hosted in a document window, and
 * reports caret, status and command state to the main form. Opening loads the file as UTF-8,
 * caches its disk text with CRLF turned into LF, picks a language by file extension and starts a
 * file watcher. Saving stops the watcher, writes with CRLF line ends, refreshes the cache and
 * restarts the watcher. IsDirty compares the editor text with that cache, so the title drops its
 * asterisk when the text again matches the file. Editor events drive member lists, info tips,
 * hover tooltips and brace-based smart indentation from the tokens' semantic parse data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using ActiproSoftware.DockableWindow;
using ActiproSoftware.Collections;
using ActiproSoftware.Drawing;
using ActiproSoftware.SyntaxEditor;
using SchemaExplorer;
using CodeSmith.Engine;
using CodeSmith.Studio;

#region DocumentEditor
/// <summary>
/// Each interface member works on the single embedded editor. The control's Tag must hold the
/// DWDocumentWindow that contains it, because title updates and SaveAs reach the window through
/// GetDocumentWindow.
/// </summary>
internal class DocumentEditor : System.Windows.Forms.UserControl, IEditorHost, IClipboardOperations, ILineNavigator, ISavableDocument, IDocumentView, IPropertyObjectHolder
{
    #region static members

    /// <summary>
    /// This list is shared by every instance and is given to each member list that editor_Trigger
    /// shows, so the icon indexes refer to it.
    /// </summary>
    private static ImageList _imageList = SyntaxEditor.ReflectionImageList;
    #endregion

    #region DocumentEditor Members

	private System.Windows.Forms.ImageList imageList;
	private ActiproSoftware.SyntaxEditor.SyntaxEditor editor;
	private System.ComponentModel.IContainer components;
    private System.IO.FileSystemWatcher watcher;
	/// <summary>
	/// An empty string means the document is untitled. FilePath, IsDirty and UpdateDocumentTitle
	/// all test against string.Empty.
	/// </summary>
	private string filePath = string.Empty;
	/// <summary>
	/// This stays null until Open or SaveAs sets it. SetLanguage, StartFileWatcher and the titled
	/// branch of UpdateDocumentTitle dereference it.
	/// </summary>
	private System.IO.FileInfo fileInfo = null;
	/// <summary>
	/// This holds the file's disk text with "\r\n" replaced by "\n". It is null until GetContents
	/// first runs, and Open, Save and SaveAs reload it.
	/// </summary>
	private string contents = null;
	private MainForm _mainForm = null;
	/// <summary>
	/// While this is true, the next letter key hides the info tip and clears the flag.
	/// </summary>
	private bool infoTipKey = false;

    /// <summary>
    /// This makes an untitled document. ResetDocument leaves filePath empty, so IsDirty reports
    /// true from the start.
    /// </summary>
    public DocumentEditor(MainForm mainForm)
    {
    	_mainForm = mainForm;

        InitializeComponent();
        ResetDocument();
    }
    
    /// <summary>
    /// InitializeComponent must run before Open, because Open loads text into the editor it
    /// creates.
    /// </summary>
    public DocumentEditor(MainForm mainForm, FileInfo info)
	{
		_mainForm = mainForm;

		InitializeComponent();
		Open(info.FullName);
	}

	public DocumentEditor(MainForm mainForm, string filePath)
	{
		_mainForm = mainForm;

		InitializeComponent();
		Open(filePath);
	}

	/// <summary>
	/// If Tag is empty this returns null. The cast throws if Tag holds another type.
	/// </summary>
	public DWDocumentWindow GetDocumentWindow()
	{
		return (DWDocumentWindow)this.Tag;
	}

	public FileInfo GetFileInfo()
	{
		return fileInfo;
	}
	
	/// <summary>
	/// Clearing filePath is enough to make IsDirty and UpdateDocumentTitle treat the document as
	/// untitled. The caret readout is then refreshed.
	/// </summary>
	public void ResetDocument()
	{
		this.filePath = string.Empty;
		this.SetCaretDescription(editor);
	}

	/// <summary>
	/// This reads the current configuration for every setting, so calling it again after the
	/// settings change brings the editor in line. The single ViewWhiteSpace flag controls both
	/// visible spaces and visible tabs.
	/// </summary>
	public void ApplyConfigurationSettings()
	{
        editor.UnicodeEnabled = MainForm.CurrentConfiguration().UnicodeEnabled;
		editor.WhitespaceSpacesVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
		editor.WhitespaceTabsVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
		editor.BracketHighlightingVisible = MainForm.CurrentConfiguration().BracketMatching;
		editor.WordWrap = MainForm.CurrentConfiguration().WordWrap ? WordWrapType.Word : WordWrapType.None;
		editor.ConvertTabsToSpaces = MainForm.CurrentConfiguration().ConvertTabsToSpaces;
		editor.Document.SpacesInTab = MainForm.CurrentConfiguration().CharsInTab;
		editor.LineNumberMarginVisible = MainForm.CurrentConfiguration().ShowLineNumbers;
		editor.Font = new Font(MainForm.CurrentConfiguration().EditorFontName, MainForm.CurrentConfiguration().EditorFontSize);
		// The minimum line height follows the new font, so lines are never drawn shorter than the
		// chosen font.
		editor.MinimumDisplayLineHeight = editor.Font.Height;
        editor.IndentationGuidesVisible = MainForm.CurrentConfiguration().IndentationGuides;
        editor.Document.LineModificationMarkingEnabled = MainForm.CurrentConfiguration().LineModificationMarkers;
        editor.CurrentLineHighlightingVisible = MainForm.CurrentConfiguration().HighlightCurrentLine;
	}

	private void SetLanguage()
	{
		SetLanguage(editor, GetFileInfo().Extension);
	}

	/// <summary>
	/// The extension is mapped to a language definition path, and that language is loaded with the
	/// semantic parser registered for its key. Any exception on this path makes the document plain
	/// text. The wait cursor is restored on both paths, and the status text is cleared only on
	/// success.
	/// </summary>
	private void SetLanguage(ActiproSoftware.SyntaxEditor.SyntaxEditor editor, string extension)
	{
        try
        {
            SetTextForMainStatusStrip("Setting Language...");
            this.Cursor = Cursors.WaitCursor;

            SyntaxLanguage lang = SyntaxLanguageManager.GetLanguage(SyntaxLanguageManager.GetLanguagePathByExtension(extension));
            lang.SemanticParser = SyntaxLanguageManager.GetSemanticParser(lang.Key);

            editor.Document.Language = lang;

            this.Cursor = Cursors.Default;
            
            SetTextForMainStatusStrip(string.Empty);
        }
        catch (Exception ex)
        {
            SetTextForMainStatusStrip("Failed to set Language...");
            Console.WriteLine("Enable to set editor language!");
            Console.WriteLine(ex.Message);

            editor.Document.Language = ActiproSoftware.SyntaxEditor.SyntaxLanguage.PlainText;
            this.Cursor = Cursors.Default;
        }
	}

	/// <summary>
	/// A titled file with unsaved edits shows its file name followed by "*", for example "a.txt*".
	/// IsDirty is true for every untitled document, so an untitled window shows "[Untitled]*". This
	/// runs on each key release and on each change to the modified flag.
	/// </summary>
	public void UpdateDocumentTitle()
	{
		if (FilePath != String.Empty)
		{
			if(IsDirty)
				this.GetDocumentWindow().Text = this.GetFileInfo().Name + "*";
			else
				this.GetDocumentWindow().Text = this.GetFileInfo().Name;
		}
		else
		{
			if(IsDirty)
				this.GetDocumentWindow().Text = "[Untitled]*";
			else
				this.GetDocumentWindow().Text = "[Untitled]";		
		}
	}

	/// <summary>
	/// MainForm can be null, for instance when a null form was passed in, so status updates are
	/// skipped then.
	/// </summary>
	private void SetTextForMainStatusStrip(string text)
	{
		if(MainForm != null)
			MainForm.SetStatusText(text);
	}

	/// <summary>
	/// The main form receives the display line, the display column and the character index in that
	/// order. A null editor is allowed because the callers pass ActiveControl cast with "as".
	/// </summary>
	private void SetCaretDescription(ActiproSoftware.SyntaxEditor.SyntaxEditor editor)
	{
		if (MainForm !=null && editor != null)
		{
			MainForm.SetCaretPosition( editor.Caret.DisplayPosition.Line, editor.Caret.DisplayCharacterColumn, editor.Caret.DisplayPosition.Character);
		}
	}

	/// <summary>
	/// Any previous watcher is disposed first, so an editor never keeps two watchers. The filter is
	/// the file's own name in its directory, and only Changed is handled, so renames and deletions
	/// raise no prompt.
	/// </summary>
	private void StartFileWatcher()
	{
        if (watcher != null)
            watcher.Dispose();

        watcher = new FileSystemWatcher(this.GetFileInfo().DirectoryName, this.GetFileInfo().Name);
        // Events are raised on this control's thread, where the prompt and the reload belong.
        watcher.SynchronizingObject = this;
        watcher.Changed += new FileSystemEventHandler(this.watcher_Changed);
        watcher.EnableRaisingEvents = true;
	}

    /// <summary>
    /// This only pauses events. The instance is kept so that StartFileWatcher or Dispose can
    /// dispose it later.
    /// </summary>
    private void StopFileWatcher()
    {
        if (watcher != null)
            watcher.EnableRaisingEvents = false;
    }

	/// <summary>
	/// Events are turned off while this handler runs, because a single write can raise several
	/// Changed events and each could otherwise open another prompt. The editor text hash is
	/// compared with the hash of the disk text after CRLF is turned into LF. A change of timestamp
	/// alone, with the same content, therefore gives equal hashes and no prompt.
	/// </summary>
	private void watcher_Changed(object source, FileSystemEventArgs args)
	{
		watcher.EnableRaisingEvents = false;

		int hashcode = editor.Text.GetHashCode();
		string text;
		try
		{
			text = CodeSmith.Engine.StringUtil.GetFileContent(this.GetFileInfo().FullName);
		}
		catch (IOException)
		{
			// The writer still holds the file; its next change raises the event again.
			watcher.EnableRaisingEvents = true;
			return;
		}
		// The path is compared without regard to case, so a notification for "A.TXT" still matches
		// a FileInfo for "a.txt".
		if (args.ChangeType == WatcherChangeTypes.Changed && string.Compare(this.GetFileInfo().FullName, args.FullPath, true) == 0 && hashcode != text.Replace("\r\n", "\n").GetHashCode())
		{
			DialogResult result = MessageBox.Show(this, 
				GetFileInfo().FullName+@" has been changed from outside of the editor.

	Would you like to reload the file?", "File Changed" , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
				ReloadFile();
		}
		// Watching resumes after the user answers and after any reload has finished.
		watcher.EnableRaisingEvents = true;
	}

	/// <summary>
	/// The file is read as UTF-8, as in Open. The language is applied again after the reload.
	/// </summary>
	private void ReloadFile()
	{
        try
        {
            // An error during reload, such as a locked or deleted file, is shown and leaves the
            // current text in place.
            editor.Document.LoadFile(GetFileInfo().FullName, System.Text.Encoding.UTF8);
            // Refresh brings FileInfo's cached size and timestamps up to date with the changed
            // file.
            GetFileInfo().Refresh();
            SetLanguage();
            SetCaretDescription(editor);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, "File Changed", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
	}
    
	private void editor_DocumentModifiedChanged(object sender, System.EventArgs e)
	{
		UpdateDocumentTitle();
	}

	/// <summary>
	/// This uses ActiveControl rather than the sender, so when the editor does not have focus the
	/// cast yields null and only the caret readout is skipped.
	/// </summary>
	private void editor_SelectionChanged(object sender, ActiproSoftware.SyntaxEditor.SelectionEventArgs e)
	{
		ActiproSoftware.SyntaxEditor.SyntaxEditor editor= (this.ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor);
		SetCaretDescription(editor);

		if (editor != null)
			MainForm.UpdateEditCommandState(editor.Document.ReadOnly);

		if (editor != null && MainForm.CurrentConfiguration().DisplaySemanticInformation)
		{
			Token token = editor.Document.Tokens.GetTokenAtOffset(editor.Caret.Offset);

			string level = string.Empty;

            // The nesting level is coded by token kind. At depth 2, a start token gives "2s", an
            // end token gives "e2", the end of the document gives "d2", and any other token gives
            // "2".
            if (token.HasFlag(LexicalParseFlags.Start))
                level = token.NestingDepth + "s";
            else if (token.HasFlag(LexicalParseFlags.End))
                level = "e" + token.NestingDepth;
            else if(token.IsEndOfDocument)
                level = "d" + token.NestingDepth;
            else
                level = token.NestingDepth.ToString();

			// A "*" is added to the token key when the caret sits exactly on the token's first
			// character.
			MainForm.SetStatusText(token.Language.Key, token.LexicalState.Key, token.Key + (editor.Caret.Offset == token.StartOffset ? "*" : string.Empty), level);
		}
    }

	private void DocumentForm_Enter(object sender, System.EventArgs e)
	{
		ActiproSoftware.SyntaxEditor.SyntaxEditor editor= (this.ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor);
		SetCaretDescription(editor);

		if (editor != null)
			MainForm.UpdateEditCommandState(editor.Document.ReadOnly);
		
	}

	/// <summary>
	/// Each time the editor gains focus, the property grid gets a new FileInfoProperties built from
	/// the current fileInfo.
	/// </summary>
	private void editor_Enter(object sender, System.EventArgs e)
	{
		ActiproSoftware.SyntaxEditor.SyntaxEditor editor= (this.ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor);
		SetCaretDescription(editor);

		if (editor != null)
			MainForm.UpdateEditCommandState(editor.Document.ReadOnly);

		if (editor != null)
			MainForm.UpdateDocumentCommandState();

		if (MainForm != null)
			MainForm.GetPropertyGrid().SelectedObject = PropertyObject;
	}

	/// <summary>
	/// Passing true disables editing commands as if the document were read-only while focus is
	/// elsewhere.
	/// </summary>
	private void editor_Leave(object sender, System.EventArgs e)
	{
		MainForm.UpdateDocumentCommandState();
		MainForm.UpdateEditCommandState(true);
	}

	/// <summary>
	/// The order of steps matters here. filePath must be set before GetContents, which reads
	/// FilePath. fileInfo must be set before SetLanguage and StartFileWatcher, which read it. Undo
	/// history is cleared so the load itself cannot be undone. Calling this on an open editor
	/// replaces the text, and StartFileWatcher disposes the old watcher.
	/// </summary>
	public void Open(string path)
	{
		this.filePath = path;
		this.editor.Document.LoadFile(path, System.Text.Encoding.UTF8);
        this.editor.Document.UndoRedo.Clear();
		this.fileInfo = new FileInfo(path);
		GetContents(true);

		SetLanguage();
		SetCaretDescription(editor);
        StartFileWatcher();
	}

	public string FilePath
	{
		get
		{
			return filePath;
		}
	}

    public int LineCount
    {
        get
        {
            return editor.Document.Lines.Count;
        }
    }

    public int CurrentLine
    {
        get
        {
            // The line is found from the selection's end offset, so a multi-line selection reports
            // the line where it ends.
            return editor.Document.Lines.IndexOf(editor.SelectedView.Selection.EndOffset);
        }
    }

    public ActiproSoftware.SyntaxEditor.SyntaxEditor Editor
    {
        get
        {
            return editor;
        }
    }

    public MainForm MainForm
    {
        get
        {
            return _mainForm;
        }
        set
        {
            _mainForm = value;
        }
    }

    public bool IsDocumentFocused()
    {
        return this.ActiveControl != null && this.ActiveControl.Focused;
    }

    /// <summary>
    /// Every read builds a new wrapper around the current fileInfo, so it follows SaveAs.
    /// Assignments are ignored.
    /// </summary>
    public object PropertyObject
    {
        get
        {
            return new FileInfoProperties(fileInfo);
        }
        set
        {
        }
    }

	/// <summary>
	/// Cut, Copy and Paste do nothing unless the editor itself is the active control.
	/// </summary>
	public void Cut()
	{
		if(ActiveControl is ActiproSoftware.SyntaxEditor.SyntaxEditor)
			(ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor).SelectedView.CutToClipboard();
	}

	public void Copy()
	{
		if(ActiveControl is ActiproSoftware.SyntaxEditor.SyntaxEditor)
			(ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor).SelectedView.CopyToClipboard();
	}

	public void Paste() 
	{
		if(ActiveControl is ActiproSoftware.SyntaxEditor.SyntaxEditor)
			(ActiveControl as ActiproSoftware.SyntaxEditor.SyntaxEditor).SelectedView.PasteFromClipboard();		
	}

	public void GoToLine(int line, int column)
	{
		ActiproSoftware.SyntaxEditor.SyntaxEditor editor = Editor;
		if (editor != null)
		{
			if (line > 0)
			{
				if (column > 0)
				{
					editor.SelectedView.GoToLine(line-1);
					int offset = editor.Document.PositionToOffset(new Position(line - 1, column - 1));
					ActiproSoftware.Drawing.Range wordRange = editor.Document.GetWordRange(offset);
					editor.SelectedView.Selection.SelectRange(offset, wordRange.Length);
				}
				else
				{
					editor.SelectedView.GoToLine(line-1);
					GotoFirstCharInLine(editor);
				}
			}
			else
    {
      editor.SelectedView.Selection.StartOffset = 0;
      GotoFirstCharInLine(editor);
    }
		}
	}

	/// <summary>
	/// This scans forward from the selection end over whitespace, stopping at the line's end or the
	/// document's end, and then collapses the selection there. On the line "    x = 1;" starting at
	/// offset 100, the caret lands on offset 104. On a line holding only blanks, it stops at the
	/// line end.
	/// </summary>
	private void GotoFirstCharInLine(ActiproSoftware.SyntaxEditor.SyntaxEditor editor)
	{
      int offset = editor.SelectedView.Selection.EndOffset;

      while( offset < editor.Document.Length &&
             offset < editor.Document.Lines[ editor.SelectedView.Selection.EndPosition.Line ].EndOffset &&
             Char.IsWhiteSpace( editor.Document.Characters[offset] )
           )
      {
        offset++;
      }

      editor.SelectedView.Selection.StartOffset = offset;
      editor.SelectedView.Selection.EndOffset = offset;
	}

	private void CenterCaretInView(ActiproSoftware.SyntaxEditor.SyntaxEditor editor)
	{
		// center the caret line in the view vertically
		int index = editor.SelectedView.Selection.EndPosition.Line - editor.SelectedView.VisibleDisplayLineCount / 2;
        if (index >= 0)
			editor.SelectedView.FirstVisibleDisplayLineIndex = index;
        else
            editor.SelectedView.FirstVisibleDisplayLineIndex = 0;
	}

    public bool IsDirty
    {
        get
        {
            // Untitled documents are always dirty. Otherwise the short-circuit reads the disk
            // cache and compares texts only when the editor reports a modification, so typing and
            // then undoing back to the saved text counts as clean.
            return (filePath == string.Empty || (editor.Document.Modified && GetContents() != editor.Text));
        }
    }

    /// <summary>
    /// The watcher is stopped before writing so the editor's own write does not raise the reload
    /// prompt. Line-modification marks turn from yellow to light green after a successful write.
    /// The cache is then reloaded, so IsDirty compares against the text just written. CRLF output
    /// does not affect that comparison because the cache is normalized to LF.
    /// </summary>
    public void Save()
    {
        SetTextForMainStatusStrip("Saving File...");
        this.Cursor = Cursors.WaitCursor;

        StopFileWatcher();
        try
        {
            editor.Document.SaveFile(FilePath, LineEndStyle.CarriageReturnNewline);
        }
        catch
        {
            // A failed write still watches the file again and drops the wait cursor.
            StartFileWatcher();
            this.Cursor = Cursors.Default;
            throw;
        }
        editor.Document.Modified = false;
        editor.Document.ChangeLineModificationMarkColor(Color.Yellow, Color.LightGreen);
        GetContents(true);
        UpdateDocumentTitle();
        StartFileWatcher();

        this.Cursor = Cursors.Default;
        SetTextForMainStatusStrip(string.Empty);
    }

    /// <summary>
    /// filePath and fileInfo must change before GetContents, StartFileWatcher and the window key,
    /// because all three read the new path.
    /// </summary>
    public void SaveAs(string filePath)
    {
        SetTextForMainStatusStrip("Saving File...");
        this.Cursor = Cursors.WaitCursor;

        StopFileWatcher();
        editor.Document.SaveFile(filePath, LineEndStyle.CarriageReturnNewline);
        this.filePath = filePath;
        this.fileInfo = new FileInfo(filePath);
        editor.Document.Modified = false;
        editor.Document.ChangeLineModificationMarkColor(Color.Yellow, Color.LightGreen);
        GetContents(true);
        UpdateDocumentTitle();
        // Keyed like a window that MainForm opens, so opening the new path finds this window.
        GetDocumentWindow().Key = GetFileInfo().FullName.ToLower();
        StartFileWatcher();

        this.Cursor = Cursors.Default;
        SetTextForMainStatusStrip(string.Empty);
    }

    private string GetContents()
    {
        return GetContents(false);
    }

    /// <summary>
    /// Passing true forces a fresh read. Otherwise the first cached value is reused. Only CRLF
    /// pairs are collapsed, so "a\r\nb" becomes "a\nb" while a lone "\r" stays as it is.
    /// </summary>
    private string GetContents(bool reload)
    {
        if (contents == null || reload)
        {
            contents = StringUtil.GetFileContent(FilePath);
            contents = contents.Replace("\r\n", "\n");
        }

        return contents;
    }

    public System.Windows.Forms.ContextMenu EditorContextMenu
    {
        set
        {
            this.editor.ContextMenu = value;
        }
        get
        {
            return this.editor.ContextMenu;
        }
    }   

    protected override void Dispose( bool disposing )
	{
        // The watcher is stopped and disposed after the base and editor disposal; stopping it
        // keeps a later disk change from reaching a disposed editor.
        base.Dispose(disposing);
        
        if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}

            if(editor != null)
			{
				editor.Dispose();
			}
            StopFileWatcher();
            if (watcher != null)
                watcher.Dispose();
		}
	}

    /// <summary>
    /// This builds the editor with a document that has automatic outlining and line-modification
    /// marking. It wires every editor event handler in this class, so a handler added below runs
    /// only if it is also subscribed here. The file watcher is not created here but in Open and
    /// SaveAs.
    /// </summary>
    private void InitializeComponent()
    {
		this.components = new System.ComponentModel.Container();
		ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
		this.imageList = new System.Windows.Forms.ImageList(this.components);
		this.editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
		this.SuspendLayout();
		// 
		// imageList
		// 
		this.imageList.ImageSize = new System.Drawing.Size(16, 16);
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// editor
		// 
		this.editor.AllowDrop = true;
		this.editor.BracketHighlightBackColor = System.Drawing.Color.White;
		this.editor.BracketHighlightBorderColor = System.Drawing.SystemColors.ControlDark;
		this.editor.BracketHighlightingVisible = true;
		this.editor.CutCopyDragWithRtf = false;
		this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
		document1.LineModificationMarkingEnabled = true;
		document1.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
		this.editor.Document = document1;
		this.editor.Location = new System.Drawing.Point(0, 0);
		this.editor.Name = "editor";
		this.editor.Size = new System.Drawing.Size(680, 640);
		this.editor.TabIndex = 1;
		this.editor.WordWrapGlyphVisible = true;
        this.editor.Trigger += new ActiproSoftware.SyntaxEditor.TriggerEventHandler( this.editor_Trigger );
        this.editor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler( this.editor_SmartIndent );
        this.editor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.editor_SelectionChanged);
        this.editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editor_KeyDown);
        this.editor.TokenMouseHover += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this.editor_TokenMouseHover);
        this.editor.TokenMouseDown += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this.editor_TokenMouseDown);
        this.editor.IntelliPromptMemberListItemDescriptionRequested += new EventHandler(this.editor_IntelliPromptMemberListItemDescriptionRequested);
        this.editor.Enter += new System.EventHandler(this.editor_Enter);
		this.editor.DocumentModifiedChanged += new System.EventHandler(this.editor_DocumentModifiedChanged);
		this.editor.Leave += new System.EventHandler(this.editor_Leave);
		this.editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editor_KeyUp);
		// 
		// DocumentEditor
		// 
		this.Controls.Add(this.editor);
		this.Name = "DocumentForm";
		this.Size = new System.Drawing.Size(680, 640);
		this.Enter += new System.EventHandler(this.DocumentForm_Enter);
		this.ResumeLayout(false);

    }
    #endregion

    private void editor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        UpdateDocumentTitle();
    }

	/// <summary>
	/// The description is built only when an item is selected and asked for, using the object
	/// stored in that item's Tag.
	/// </summary>
	private void editor_IntelliPromptMemberListItemDescriptionRequested(object sender, EventArgs ea)
	{
		SyntaxEditor editor = sender as SyntaxEditor;
		if (editor != null)
		{
            editor.IntelliPrompt.MemberList.SelectedItem.Description = SyntaxHelper.BuildDescription(editor.IntelliPrompt.MemberList.SelectedItem.Tag);
		}
	}

	/// <summary>
	/// Only a left click with Control alone held triggers this, because ModifierKeys must equal
	/// Keys.Control, so Ctrl+Shift+click is ignored. A table, view, procedure or function name then
	/// opens a new browser document that navigates to the token's text.
	/// </summary>
	private void editor_TokenMouseDown(object sender, ActiproSoftware.SyntaxEditor.TokenMouseEventArgs e) 
    {
		ActiproSoftware.SyntaxEditor.SyntaxEditor editor = sender as ActiproSoftware.SyntaxEditor.SyntaxEditor;
		if (editor != null)
		{
			const string TableName = "TableName";
			const string ViewName = "ViewName";
			const string ProcedureName = "ProcedureName";
			const string FunctionName = "FunctionName";

            switch (e.Token.Key)
            {
                case TableName:
                case ViewName:
                case ProcedureName:
                case FunctionName:
                    {
                        if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
                        {
                            // Cancel this event so it doesn't go back to the control
                            e.Cancel = true;

                            // navigate the browser pane to the token's text
                            BrowserPane browserPane = MainForm.CreateNewDocument();
                            
                            browserPane.Navigate(editor.Document.GetTokenText(e.Token));
                        }
                        break;
                    }
            }
		}
	}

    /// <summary>
    /// Tooltip sources are tried in order: first the fixed hint for schema object names, then
    /// compiler errors on span indicators at the token start, then quick info from the token's
    /// semantic parse data. Keywords, SDK classes and "this" get parse data assigned on demand when
    /// they have none.
    /// </summary>
    private void editor_TokenMouseHover(object sender, ActiproSoftware.SyntaxEditor.TokenMouseEventArgs e)
    {
		SyntaxEditor editor = sender as SyntaxEditor;
		if (editor != null)
		{
			const string TableName = "TableName";
			const string ViewName = "ViewName";
			const string ProcedureName = "ProcedureName";
			const string FunctionName = "FunctionName";

            switch (e.Token.Key)
            {
                case TableName:
                case ViewName:
                case ProcedureName:
                case FunctionName:
                    {
                        // The verbatim string keeps its line breaks and leading tabs, so the hint
                        // appears on its own indented lines under the name.
                        e.ToolTipText = editor.Document.GetTokenText(e.Token) + @"

							[ctrl + click]
							  View name definition";

                        return;
                    }
            }

            string toolTipText = string.Empty;
            Token token = e.Token;
            SpanIndicator[] indicators = editor.Document.Indicators.GetSpanIndicatorsForOffset(e.Token.StartOffset);
            if (indicators != null && indicators.Length > 0)
            {
                for (int i = 0; i < indicators.Length; i++)
                {
                    CompilerError error = indicators[i].Tag as CompilerError;
                    if (error != null)
                        toolTipText += error.ErrorText + "\n";
                }

                // The errors are joined with "\n" and the last newline is removed. Errors "A" and
                // "B" give "A\nB\n", which becomes "A\nB".
                if (toolTipText.Length > 0)
                    toolTipText = toolTipText.Substring(0, toolTipText.Length - 1);
            }

            if (toolTipText.Length == 0)
            {
                if (token.SemanticParseData == null)
                {
                    if (token.Key == "xxLanguageKeyword" 
                     || token.Key == "xxSdkClass"
                     || token.Key == "xxKeyword"
                     || token.Key == "Parameter" && editor.Document.GetTokenText(token) == "this"
                    )
                    {
                        if (editor.Document.Language.SemanticParser is NamespaceAwareParser)
                            ((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(editor.Document, token);                            
                    }
                }

                IQuickInfoProvider parseData = null;
                if(token != null)
                    parseData = token.SemanticParseData as IQuickInfoProvider;

                if (parseData != null)
                    toolTipText = parseData.GetQuickInfo();
            }

            // When no source gives any text, the tooltip is left as the editor set it.
            if (toolTipText.Length > 0)
                e.ToolTipText = toolTipText;
		}
	}

	/// <summary>
	/// Both triggers start from the token that holds the character just before the caret and skip
	/// whitespace tokens. For the member operator, a "." shows a fixed five-item list. For
	/// parameter info, a leading "." marks an indexer lookup and a parenthesized group is passed
	/// over with SyntaxHelper.FindMatchingKey. Then the token's parse data fills either the indexer
	/// list or the member list.
	/// </summary>
	private void editor_Trigger(object sender, ActiproSoftware.SyntaxEditor.TriggerEventArgs e)
	{
		SyntaxEditor editor = sender as SyntaxEditor;
		if (editor != null)
		{
			const string MemberOperatorTriggerKey = "xxMemberOperatorTrigger";
			if (e.Trigger.Key == MemberOperatorTriggerKey)
			{
				int offset = editor.SelectedView.Selection.EndOffset;
				TokenStream stream = editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
				stream.FindNonWhitespace(false);
				Token token = stream.Peek();

				if (editor.Document.GetTokenText(token) == ".")
				{
                    IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
                    list.ImageList = _imageList;

                    list.Clear();
                    int iconIndex = 43;
                    list.Add(new IntelliPromptMemberListItem("columns", iconIndex, "columns", "columns", "columns.space = x perspective = cabinet width = 30 space_t"));
                    list.Add(new IntelliPromptMemberListItem("page", iconIndex, "page", "page", "page.hmax.percent = 30 scale_f = 1.5"));
                    list.Add(new IntelliPromptMemberListItem("label_v", iconIndex, "label_v", "label_v", "label_v.text = sadf text_c 'red cabinet' font_c 'Courier New' fontsize = 10"));
                    list.Add(new IntelliPromptMemberListItem("print", iconIndex, "print", "print", "print"));
                    list.Add(new IntelliPromptMemberListItem("draw", iconIndex, "draw", "draw", "draw"));
                    list.Show();

                    return;
                }
			}
			else if (e.Trigger.Key == "xxParameterInfoTrigger")
			{
				int offset = editor.SelectedView.Selection.EndOffset;
				TokenStream stream = editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
				stream.FindNonWhitespace(false);
				Token token = stream.Peek();
                
                bool indexer = false;
				if (token.Key == ".")
				{
                    indexer = true;
					SyntaxHelper.FindMatchingKey(stream, "Identifier", ".", false);
                    stream.FindNonWhitespace(false);
                    token = stream.Peek();
				}

                if (token.Key == "(")
                {
                    SyntaxHelper.FindMatchingKey(stream, "CloseParenthesis", "(", false);
                    stream.FindNonWhitespace(false);
                    token = stream.Peek();
                }

				ActiproSoftware.SyntaxEditor.IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
                list.ImageList = _imageList;

				list.Clear();
				// Keywords, SDK classes, "this" and "super" have no parse data until the parser
				// assigns it here. Without this step, no list could be filled for them.
				if ((token.SemanticParseData == null))
				{
					if (token.Key == "xxLanguageKeyword" 
						|| token.Key == "xxSdkClass" 
						|| token.Key == "xxKeyword"
						|| (token.Key == "Parameter" && editor.Document.GetTokenText(token) == "this")
						|| (token.Key == "Parameter" && editor.Document.GetTokenText(token) == "super")
					)
					{
						if (editor.Document.Language.SemanticParser is NamespaceAwareParser)
							((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(editor.Document, token);
					}
				}
               
                IMemberListProvider parseData = null;
                if(token != null)
                    parseData = token.SemanticParseData as IMemberListProvider;
                                        
				if (parseData != null)
				{
					if (indexer)
					{
						parseData.PopulateIndexerMemberList(list);
					}
					else
					{
						parseData.PopulateMemberList(list);
					}
				}

				// The info tip is hidden before the list appears so the two popups do not overlap.
				// An empty list is never shown.
				if (list.Count > 0)
				{
					if (editor.IntelliPrompt.InfoTip.Visible)
						editor.IntelliPrompt.InfoTip.Hide();

					list.Show();
				}
			}
		}
    }

	/// <summary>
	/// This runs only for the C#-family and VBScript language keys. It walks back token by token
	/// from the selection start, skipping whitespace, and looks at the first other token. If that
	/// token is "{", as after "if (x) {", the indent grows by one level. Any other token leaves the
	/// default amount.
	/// </summary>
	private void editor_SmartIndent(object sender, ActiproSoftware.SyntaxEditor.SmartIndentEventArgs e)
	{
		SyntaxEditor editor = sender as SyntaxEditor;
		if (editor != null)
		{
            const string CSharpLight = "C#Light";
            const string CSharpDark = "C#Dark";
            const string CSharp = "C#";
            const string VBScript = "VBScript";
			switch (editor.Document.Language.Key)
			{
				case CSharp:
				case CSharpDark:
				case CSharpLight:
				case VBScript:
				{
					TextStream stream = editor.Document.GetTextStream(editor.SelectedView.Selection.FirstOffset);
					bool nonWhitespaceFound = false;

					// The walk also ends at the start of the document, so a document made only of
					// whitespace keeps the default indent.
					while (stream.Position > 0)
					{
						stream.GoToPreviousToken();
						switch (stream.CurrentToken.Key)
						{
							case "Whitespace":
								// Skip whitespace
								break;
							case "OpenBrace":	// {
								// Indent one more level
								e.IndentAmount++;
								nonWhitespaceFound = true;
								break;
							default:
								nonWhitespaceFound = true;
								break;
						}

						if (nonWhitespaceFound)
							break;
					}
					break;
				}
			}
		}
	}

	#region "Intellisense"

    /// <summary>
    /// KeyDown fires before the typed character is inserted, so the token before the caret is the
    /// one just before the new bracket. The opening keys fill the info tip from that token's parse
    /// data. For "(" only language keywords get data assigned on demand, while for "[" "this" and
    /// "super" do too. The closing keys hide the tip.
    /// </summary>
    private void editor_KeyDown(object sender, KeyEventArgs e)
    {
		SyntaxEditor editor = sender as SyntaxEditor;
        if (editor != null)
        {
			// Shift+9 is "(" on a US keyboard layout. The OemOpenBrackets and OemCloseBrackets keys
			// are the opening and closing bracket keys there, so the mapping depends on that layout.
			if (e.Shift && e.KeyCode == Keys.D9)
			{				
				int offset = editor.SelectedView.Selection.EndOffset;
				TokenStream stream = editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
				Token token = stream.Peek();
				if (token.IsWhitespace)
				{
					stream.FindNonWhitespace(false);
					token = stream.Peek();
				}

                if ((token.SemanticParseData == null))
                {
                    if (token.Key == "xxLanguageKeyword" &&
                        editor.Document.Language.SemanticParser is NamespaceAwareParser)
                    {
                        ((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(editor.Document, token);
                    }
                }

				IInfoTipPopulator parseData = null;
				if(token != null)
					parseData = token.SemanticParseData as IInfoTipPopulator;

				if (parseData != null)
				{
					editor.IntelliPrompt.InfoTip.Info.Clear();
					parseData.PopulateInfoTip(editor.IntelliPrompt.InfoTip);

					// The tip is shown only if the populator added at least one entry.
					if(editor.IntelliPrompt.InfoTip.Info.Count > 0)
						editor.IntelliPrompt.InfoTip.Show(offset - 10);	// Show it 10 characters before the caret
				}
			}
			if (e.Shift && e.KeyCode == Keys.D0)
			{
				editor.IntelliPrompt.InfoTip.Hide();
			}
			if (!e.Shift && e.KeyCode == Keys.OemOpenBrackets)
			{				
				int offset = editor.SelectedView.Selection.EndOffset;
				TokenStream stream = editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
				Token token = stream.Peek();
				if (token.IsWhitespace)
				{
					stream.FindNonWhitespace(false);
					token = stream.Peek();
				}

                if ((token.SemanticParseData == null))
                {
                    if (token.Key == "xxLanguageKeyword" 
                        || (token.Key == "Parameter" && editor.Document.GetTokenText(token) == "this")
                        || (token.Key == "Parameter" && editor.Document.GetTokenText(token) == "super")
                        )
                    {
                        if (editor.Document.Language.SemanticParser is NamespaceAwareParser)
                            ((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(editor.Document, token);
                    }
                }
                
				IInfoTipPopulator parseData = null;
				if(token != null)
					parseData = token.SemanticParseData as IInfoTipPopulator;

				if (parseData != null)
				{
					editor.IntelliPrompt.InfoTip.Info.Clear();
					parseData.PopulateInfoTip(editor.IntelliPrompt.InfoTip);

					if(editor.IntelliPrompt.InfoTip.Info.Count > 0)
						editor.IntelliPrompt.InfoTip.Show(offset - 10);	// Show it 10 characters before the caret
				}				
			}
			if (!e.Shift && e.KeyCode == Keys.OemCloseBrackets)
			{
				editor.IntelliPrompt.InfoTip.Hide();
			}
			// Key codes for letters equal their uppercase character codes, so Keys.A converts to
			// 'A' and passes Char.IsLetter.
			if (infoTipKey && Char.IsLetter(Convert.ToChar(e.KeyCode)))
			{
				editor.IntelliPrompt.InfoTip.Hide();
				infoTipKey = false;
			}
        }
    }
	#endregion
}
#endregion
