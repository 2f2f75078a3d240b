/*
 * Hosts a template editing surface made of three editors that fill the same area: template source,
 * rendered output and, when enabled, generated source. A bottom tab strip picks which editor is
 * shown, and tab index 0, 1 or 2 decides which one is brought to front. Loading a file applies
 * languages, reads the text as UTF-8, wraps the source document in a SourceDocumentTracker and
 * starts a FileSystemWatcher that offers to reload on outside edits. Compiling creates a template
 * instance through CodeTemplateCompiler, carrying property values over in a Hashtable, and marks
 * errors in every open editor; Run then renders that instance into the output editor. Key, trigger
 * and hover handlers fill member lists, info tips and tooltips from token semantic data.
 */
using System;
using System.IO;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.TabStripPanel;

using CodeSmith.Engine;
using CodeSmith.Gui;
using CodeSmith.Studio;

	/// <summary>
	/// Implements the host, clipboard, navigation, save, property and compile interfaces over one
	/// control. The source editor is the document; the output and generated-source editors are
	/// views derived from it.
	/// </summary>
	internal class TemplateEditor : System.Windows.Forms.UserControl, IEditorHost, IClipboardOperations, ILineNavigator, ISavableDocument, IDocumentView, IPropertyObjectHolder, ICompiler, IPageNavigator
	{
        #region Constructors

		/// <summary>
		/// Starts an untitled template. InitializeComponent must run first because PopulateTabs,
		/// ShowSourceTab and InitializeDocument all use the controls it creates. The KeyDown
		/// subscription on the main form is removed again in Dispose.
		/// </summary>
		public TemplateEditor(MainForm mainForm)
		{
            _mainForm = mainForm;
			InitializeComponent();
			PopulateTabs();
			ShowSourceTab();
			InitializeDocument();
            mainForm.KeyDown += new KeyEventHandler(mainForm_KeyDown);
		}

        /// <summary>
        /// Opens the template described by info, loading the text from info.FullPath. The info is
        /// used as given for the initial languages.
        /// </summary>
        public TemplateEditor(MainForm mainForm, ICodeTemplateInfo info)
		{
            _mainForm = mainForm;
			InitializeComponent();
			PopulateTabs();
			ShowSourceTab();
			LoadTemplateFile(info.FullPath, info);
            mainForm.KeyDown += new KeyEventHandler(mainForm_KeyDown);
		}

		/// <summary>
		/// Opens a template by path. Open builds a CodeTemplateInfo from the path before loading.
		/// </summary>
		public TemplateEditor(MainForm mainForm, string filePath)
		{
            _mainForm = mainForm;
			InitializeComponent();
			PopulateTabs();
			ShowSourceTab();
			Open(filePath);
            mainForm.KeyDown += new KeyEventHandler(mainForm_KeyDown);
		}
        #endregion

		/// <summary>
		/// Tabs 0 and 1 always exist, and tab 2 only when the configuration enables generated
		/// source. Elsewhere the tab count (2 or 3) is the only record of whether the third tab is
		/// present.
		/// </summary>
		private void PopulateTabs()
		{
			_tabStrip.Items.Add(new TabStripPanelItem(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎ"), 0));
			_tabStrip.Items.Add(new TabStripPanelItem(StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝ"), 1));

			if (MainForm.CurrentConfiguration().EnableCompiledSourceCode)
				_tabStrip.Items.Add(new TabStripPanelItem(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓍᒉᒼᓘᓞᓛᓌᓎ"), 2));
		}

		/// <summary>
		/// Current compiled template instance. It stays null until a compile succeeds, and a failed
		/// compile sets it back to null, so Run does nothing until the next successful compile.
		/// </summary>
		private CodeTemplate _template;

		public CodeTemplate GetTemplate()
		{
			return _template;
		}

		public void SetTemplate(CodeTemplate template)
		{
			_template = template;
		}

		public SourceDocumentTracker GetSourceDocument()
		{
			return _sourceDocument;
		}

		/// <summary>
		/// Relies on Tag having been set to the hosting document window. A null Tag yields null,
		/// and any other type throws InvalidCastException.
		/// </summary>
		public DWDocumentWindow GetDocumentWindow()
		{
			return (DWDocumentWindow)Tag;
		}

		/// <summary>
		/// Empty string marks an untitled template; UpdateDocumentTitle and the constructors depend
		/// on that convention.
		/// </summary>
		private string _filePath = string.Empty;
		private SourceDocumentTracker _sourceDocument = null;
		/// <summary>
		/// Compiler from the most recent CompileTemplate call. Run and ShowAssemblyTab read its
		/// instance factory and generated source.
		/// </summary>
		private CodeTemplateCompiler _compiler = null;
		private TextWriter _outputWriter = null;
		/// <summary>
		/// Property values saved from the previous template instance. They survive failed compiles
		/// so the next successful compile can restore them onto a fresh instance.
		/// </summary>
		private Hashtable _props = null;
		private MainForm _mainForm	= null;
        private static ImageList _reflectionImageList = ActiproSoftware.SyntaxEditor.SyntaxEditor.ReflectionImageList;
        /// <summary>
        /// Set after every compile and cleared once ShowAssemblyTab copies the generated source
        /// into the third editor.
        /// </summary>
        private bool _needsRefreshCompiledSourceCode = true;
        /// <summary>
        /// Reset to false at the start of each compile and set true only when the compile reports
        /// no errors.
        /// </summary>
        private bool _isCompiled = false;
		private SyntaxEditor _editor;
		private SyntaxEditor _outputEditor;
		private SyntaxEditor _sourceCodeEditor;
		private HighContrastTabStripPanel _tabStrip;
		private ImageList _imageList;
		private IContainer components;
		private FileSystemWatcher _watcher;
		private ContextMenu _contextMenu;

		/// <summary>
		/// Copies the whole output document, with line ends converted by LineEndStyle.NewLine.
		/// </summary>
		public void CopyOutputToClipboard()
		{
			Clipboard.SetDataObject(_outputEditor.Document.GetText(LineEndStyle.NewLine));
		}

		/// <summary>
		/// Applys all configuration settings to the editor.
		/// </summary>
		public void ApplyConfigurationSettings()
		{
			// Every setting below is applied to all three editors alike, except output read-only
			// and the generated-source tab.
			_outputEditor.UnicodeEnabled = MainForm.CurrentConfiguration().UnicodeEnabled;
            _sourceCodeEditor.UnicodeEnabled = MainForm.CurrentConfiguration().UnicodeEnabled;
			_editor.UnicodeEnabled = MainForm.CurrentConfiguration().UnicodeEnabled;
			
			_outputEditor.WhitespaceSpacesVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
            _sourceCodeEditor.WhitespaceSpacesVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
			_editor.WhitespaceSpacesVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;

			_outputEditor.WhitespaceTabsVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
            _sourceCodeEditor.WhitespaceTabsVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
			_editor.WhitespaceTabsVisible = MainForm.CurrentConfiguration().ViewWhiteSpace;
			
			_outputEditor.BracketHighlightingVisible = MainForm.CurrentConfiguration().BracketMatching;
            _sourceCodeEditor.BracketHighlightingVisible = MainForm.CurrentConfiguration().BracketMatching;
			_editor.BracketHighlightingVisible = MainForm.CurrentConfiguration().BracketMatching;
			
            // The outlining mode is assigned only when it differs from the current one, so an
            // unchanged setting leaves the existing outlining untouched.
            OutliningMode outliningMode = MainForm.CurrentConfiguration().Outlining ? OutliningMode.Automatic : OutliningMode.None;
            if(_outputEditor.Document.Outlining.Mode != outliningMode)
                _outputEditor.Document.Outlining.Mode = outliningMode;
            if(_sourceCodeEditor.Document.Outlining.Mode != outliningMode)
                _sourceCodeEditor.Document.Outlining.Mode = outliningMode;
            if(_editor.Document.Outlining.Mode != outliningMode)
                _editor.Document.Outlining.Mode = outliningMode;

            _outputEditor.WordWrap = MainForm.CurrentConfiguration().WordWrap ? WordWrapType.EdgeAlways : WordWrapType.None;
            _sourceCodeEditor.WordWrap = MainForm.CurrentConfiguration().WordWrap ? WordWrapType.EdgeAlways : WordWrapType.None;
			_editor.WordWrap = MainForm.CurrentConfiguration().WordWrap ? WordWrapType.EdgeAlways : WordWrapType.None;

			_outputEditor.ConvertTabsToSpaces = MainForm.CurrentConfiguration().ConvertTabsToSpaces;
            _sourceCodeEditor.ConvertTabsToSpaces = MainForm.CurrentConfiguration().ConvertTabsToSpaces;
			_editor.ConvertTabsToSpaces = MainForm.CurrentConfiguration().ConvertTabsToSpaces;

			_outputEditor.Document.SpacesInTab = MainForm.CurrentConfiguration().CharsInTab;
            _sourceCodeEditor.Document.SpacesInTab = MainForm.CurrentConfiguration().CharsInTab;
			_editor.Document.SpacesInTab = MainForm.CurrentConfiguration().CharsInTab;

			_outputEditor.LineNumberMarginVisible = MainForm.CurrentConfiguration().ShowLineNumbers;
            _sourceCodeEditor.LineNumberMarginVisible = MainForm.CurrentConfiguration().ShowLineNumbers;
			_editor.LineNumberMarginVisible = MainForm.CurrentConfiguration().ShowLineNumbers;

            _outputEditor.Font = new Font(MainForm.CurrentConfiguration().EditorFontName, MainForm.CurrentConfiguration().EditorFontSize);
            _sourceCodeEditor.Font = new Font(MainForm.CurrentConfiguration().EditorFontName, MainForm.CurrentConfiguration().EditorFontSize);
			_editor.Font = new Font(MainForm.CurrentConfiguration().EditorFontName, MainForm.CurrentConfiguration().EditorFontSize);

			// Line height is taken from the font that was just assigned, so it must follow the
			// font step.
			_outputEditor.MinimumDisplayLineHeight = _outputEditor.Font.Height;
			_sourceCodeEditor.MinimumDisplayLineHeight = _sourceCodeEditor.Font.Height;
			_editor.MinimumDisplayLineHeight = _editor.Font.Height;

            _outputEditor.IndentationGuidesVisible = MainForm.CurrentConfiguration().IndentationGuides;
            _sourceCodeEditor.IndentationGuidesVisible = MainForm.CurrentConfiguration().IndentationGuides;
			_editor.IndentationGuidesVisible = MainForm.CurrentConfiguration().IndentationGuides;

            _outputEditor.CurrentLineHighlightingVisible = MainForm.CurrentConfiguration().HighlightCurrentLine;
            _sourceCodeEditor.CurrentLineHighlightingVisible = MainForm.CurrentConfiguration().HighlightCurrentLine;
			_editor.CurrentLineHighlightingVisible = MainForm.CurrentConfiguration().HighlightCurrentLine;

            _outputEditor.Document.LineModificationMarkingEnabled = MainForm.CurrentConfiguration().LineModificationMarkers;
            _sourceCodeEditor.Document.LineModificationMarkingEnabled = MainForm.CurrentConfiguration().LineModificationMarkers;
            _editor.Document.LineModificationMarkingEnabled = MainForm.CurrentConfiguration().LineModificationMarkers;

            // Only the output editor's read-only state follows configuration. The generated-source
            // document keeps the read-only flag set in InitializeComponent.
            _outputEditor.Document.ReadOnly = !MainForm.CurrentConfiguration().EnableOutputEditing;
			
            // The third tab is added or removed to match configuration. The count checks stop a
            // second copy from being added or a missing tab from being removed.
            if (MainForm.CurrentConfiguration().EnableCompiledSourceCode && _tabStrip.Items.Count == 2)
				_tabStrip.Items.Add(new TabStripPanelItem(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓍᒉᒼᓘᓞᓛᓌᓎ"), 2));
                        
            if (!MainForm.CurrentConfiguration().EnableCompiledSourceCode && _tabStrip.Items.Count == 3)
            {
                _tabStrip.Items.RemoveAt(2);
            }
		}

		public void ShowSourceTab()
		{
			// Selecting index 0 and bringing the source editor to front keep the tab strip and the
			// visible editor in step; the caret position is then reported for that editor.
			_tabStrip.SelectedIndex = 0;
			_editor.BringToFront();
			_editor.Focus();
			SetCaretDescription(_editor);
		}
		
		public void ShowOutputTab()
		{
			_tabStrip.SelectedIndex = 1;
			_outputEditor.BringToFront();
			_outputEditor.Focus();
			SetCaretDescription(_outputEditor);
		}

		/// <summary>
		/// Adds the third tab on demand even when configuration leaves it off, applying the
		/// tracker's template language to it as it is created.
		/// </summary>
		public void ShowAssemblyTab()
		{
			if(_tabStrip.Items.Count == 2)
            {
				_tabStrip.Items.Add(new TabStripPanelItem(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓍᒉᒼᓘᓞᓛᓌᓎ"), 2));
                this.SetLanguage(_sourceCodeEditor, GetSourceDocument().Language, string.Empty);
            }

            // Generated source is copied only when a compiler exists, a compile happened since the
            // last copy, and the text differs. CRLF is turned into LF before the compare. When the
            // texts already match, the flag stays set.
            if(_compiler != null && _needsRefreshCompiledSourceCode && _sourceCodeEditor.Text != _compiler.GeneratedAssemblySourceCode.Replace("\r\n","\n"))
            {
                _sourceCodeEditor.Text = _compiler.GeneratedAssemblySourceCode;
                _needsRefreshCompiledSourceCode = false;
            }

			_tabStrip.SelectedIndex = 2;
			_sourceCodeEditor.BringToFront();
			_sourceCodeEditor.Focus();
			SetCaretDescription(_sourceCodeEditor);
		}

		/// <summary>
		/// Writes the output text using the encoding declared by the template. Encoding.ASCII is
		/// the fallback when none is declared, and the file is always overwritten.
		/// </summary>
		public void SaveOutputToFile(string filePath)
		{	
			StreamWriter writer = null;
			try
			{
				Encoding encoding = CodeSmith.Engine.Util.GetEncoding(GetSourceDocument().ResponseEncoding, Encoding.ASCII);
				writer = new StreamWriter(filePath,false,encoding);
				writer.Write(_outputEditor.Document.GetText(LineEndStyle.NewLine));
				writer.Close();
			}
			finally
			{
				// Closes the writer when Write throws before the Close inside the try.
				if (writer != null) writer.Close();
			}
		}

		/// <summary>
		/// Always forces a recompile without debug information, passing the assembly path,
		/// namespace and type name through.
		/// </summary>
		public void CompileToAssembly(string assemblyPath, string compilerNamespace, string typeName)
		{
			CompileTemplate(assemblyPath, compilerNamespace, typeName, false, true);
		}

		public string GetOutputText()
		{
			return _outputEditor.Document.GetText(LineEndStyle.NewLine);
		}
		
		/// <summary>
		/// Checks only the output editor, for example after Run has rendered something.
		/// </summary>
		public bool HasText()
		{
			return _outputEditor.Text.Length > 0;
		}

		public bool IsCompiled()
		{
			return _isCompiled;
		}
		
		/// <summary>
		/// Starts a new, empty template document.
		/// </summary>
		public void InitializeDocument()
		{
			_filePath = string.Empty;
			_sourceDocument = new SourceDocumentTracker(_editor.Document, _filePath);
			_sourceDocument.LanguageChanged += new EventHandler(_sourceDocument_LanguageChanged);
			SetCaretDescription(_editor);
		}
		
		/// <summary>
		/// Refreshes the template information from the current file path.
		/// </summary>
		public void RefreshTemplatePath()
		{
			GetSourceDocument().FullPath = FilePath;
			GetSourceDocument().Refresh();
		}

		/// <summary>
		/// The source editor gets a combined language of template language plus target language. A
		/// fixed fallback key is used when the template declares no target.
		/// </summary>
		private void ParseTemplateStart(ICodeTemplateInfo info)
		{
			this.SetLanguage(_editor, info.Language, info.TargetLanguage.Length > 0 ? info.TargetLanguage : StringDecoder.Decode("ᒽᓎᓡᓝ"));
			// The output editor shows only the target language; its key is passed as the primary
			// language with no combination.
			this.SetLanguage(_outputEditor, info.TargetLanguage, string.Empty);

			// The generated-source editor exists only when the third tab is present.
			if(_tabStrip.Items.Count == 3)
				this.SetLanguage(_sourceCodeEditor, info.Language, string.Empty);
		}

		/// <summary>
		/// A non-empty targetLanguage makes a combined language with a composite semantic parser.
		/// An empty one loads the single language and its registered parser. Failures are reported
		/// through a bug report dialog and replaced by a fallback language.
		/// </summary>
		private void SetLanguage(SyntaxEditor editor, string languageKey, string targetLanguage)
		{
			try
			{
				SetStatusText(StringDecoder.Decode("ᒵᓘᓊᓍᓒᓗᓐᒉᓕᓊᓗᓐᓞᓊᓐᓎᒉᓍᓎᓏᓒᓗᓒᓝᓒᓘᓗᒗᒗᒗ"));
				this.Cursor = Cursors.WaitCursor;
                
				if (targetLanguage.Length > 0)
				{
					// When target highlighting is turned off, the target part is replaced by plain
					// text but the combined structure is still built.
					if (!MainForm.CurrentConfiguration().HighlightTargetLanguage)
					{
						targetLanguage = "Plain Text";
					}

					SyntaxLanguage language = SyntaxLanguageManager.GetCombinedLanguage(SyntaxLanguageManager.GetLanguagePathByKey(languageKey), SyntaxLanguageManager.GetLanguagePathByKey(targetLanguage));
					language.SemanticParser = SyntaxLanguageManager.CreateSemanticParser(languageKey, targetLanguage, MainForm.CurrentConfiguration().OutlineTargetLanguage);
					editor.Document.Language = language;
				}
				else
				{
					SyntaxLanguage language = SyntaxLanguageManager.GetLanguage(SyntaxLanguageManager.GetLanguagePathByKey(languageKey));
					language.SemanticParser = SyntaxLanguageManager.GetSemanticParser(language.Key);
					editor.Document.Language = language;
				}
			}
			catch (Exception ex)
			{
				SetStatusText(StringDecoder.Decode("ᒮᓛᓛᓘᓛᒉᓕᓘᓊᓍᓒᓗᓐᒉᓕᓊᓗᓐᓞᓊᓐᓎᒉᓍᓎᓏᓒᓗᓒᓝᓒᓘᓗᒗ"));
				Console.WriteLine("ProfileLanguages: Unable to load target language.");
				Console.WriteLine(ex.Message);
				
				SubmitBugReport submitBugDialog = new SubmitBugReport(ex);
				submitBugDialog.ShowDialog(this);
				// Recovery mirrors the two branches: a combined language with the fixed fallback
				// key, or plain text when no target was requested.
				if (targetLanguage.Length > 0)
					editor.Document.Language = SyntaxLanguageManager.GetCombinedLanguage(SyntaxLanguageManager.GetLanguagePathByKey(languageKey), SyntaxLanguageManager.GetLanguagePathByKey(StringDecoder.Decode("ᒽᓎᓡᓝ")));
				else
					editor.Document.Language = SyntaxLanguage.PlainText;
					
			}
			finally
			{
				// Status text and cursor are reset whether loading succeeded or failed.
				SetStatusText(string.Empty);
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Updates the document title to the file name in the file path plus a unsaved changes flag.
		/// </summary>
		public void UpdateDocumentTitle()
		{
			// Saved templates use the tracker's file name and untitled ones use the window Key. A
			// trailing "*" marks unsaved changes, so a dirty "Sample.cst" reads "Sample.cst*".
			if (FilePath != string.Empty)
			{
				if (IsDirty) 
					GetDocumentWindow().Text = GetSourceDocument().FileName +  "*" ;
				else
					GetDocumentWindow().Text = GetSourceDocument().FileName;
			}
			else // New Template
			{
				if (IsDirty) 
					GetDocumentWindow().Text = GetDocumentWindow().Key +  "*" ;
				else
					GetDocumentWindow().Text = GetDocumentWindow().Key;
			}
		}

		/// <summary>
		/// Updates the status bar with the decsription of the process.
		/// </summary>
		/// <param name="status"></param>
		private void SetStatusText(string status)
		{
			// Tolerates a control that has no main form assigned.
			if (MainForm != null)
				MainForm.SetStatusText(status);
		}

		/// <summary>
		/// Passes the caret position of the editor to the main form.
		/// </summary>
		private void SetCaretDescription(SyntaxEditor editor)
		{
			// Reports line, display column and character position of the caret.
			if (MainForm != null && editor != null)
				MainForm.SetCaretPosition(editor.Caret.DisplayPosition.Line, editor.Caret.DisplayCharacterColumn, editor.Caret.DisplayPosition.Character);
		}

		
		/// <summary>
		/// Only one watcher exists at a time. A previous one is disposed, and the new one filters
		/// on the tracker's file name inside its directory, so the tracker must already hold the
		/// path.
		/// </summary>
		private void CreateWatcher()
		{
			if (_watcher != null)
				_watcher.Dispose();

			_watcher = new FileSystemWatcher(GetSourceDocument().DirectoryName, GetSourceDocument().FileName);
			// Events are raised on this control's thread, where the prompt and the reload belong.
			_watcher.SynchronizingObject = this;
			_watcher.Changed += new FileSystemEventHandler(OnChanged);
			_watcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Stops events but keeps the watcher, so CreateWatcher later disposes it and builds a new
		/// one.
		/// </summary>
		private void DisableWatcher()
		{
			if (_watcher != null)
				_watcher.EnableRaisingEvents = false;
		}

		private void OnChanged(object source, FileSystemEventArgs e) 
		{
			// Events are off while handling, so the prompt cannot stack further notifications for
			// the same file.
			_watcher.EnableRaisingEvents = false;

			// Hash codes stand in for a full text compare. File content has CRLF turned into LF
			// before hashing; when the hashes match, the change is ignored.
			int editorContentHashCode = _editor.Text.GetHashCode();
			CodeTemplateInfo info;
			try
			{
				info = new CodeTemplateInfo(GetSourceDocument().FullPath);
			}
			catch (IOException)
			{
				// The writer still holds the file; its next change raises the event again.
				_watcher.EnableRaisingEvents = true;
				return;
			}

			// Prompts only for a Changed event on this exact file, compared case-insensitively,
			// whose content differs from the editor.
			if (e.ChangeType == WatcherChangeTypes.Changed
				&& string.Compare(GetSourceDocument().FullPath, e.FullPath, true) == 0 
				&& editorContentHashCode != info.GetContent().Replace("\r\n","\n").GetHashCode())
			{
				DialogResult result = MessageBox.Show(this, GetSourceDocument().FullPath + "\r\n\r\nThe file has been modified by an outside source. Would you like to reload the file?", "Reload Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
					ReloadTemplate();
			}
			// Re-enabled after the prompt whether or not the user reloaded.
			_watcher.EnableRaisingEvents = true;
		}

		private void ReloadTemplate()
		{
			try
			{
                // Template files are always loaded as UTF-8 here. A failure during reload is
                // shown and the current text is kept.
                _editor.Document.LoadFile(GetSourceDocument().FullPath, Encoding.UTF8);
				// The tracker re-reads its information from the reloaded text, and the caret
				// position is reported again.
				RefreshTemplatePath();
				SetCaretDescription(_editor);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Reload Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _tabStrip_AfterSelect(object sender, EventArgs e)
		{
			// Indexes 0, 1 and 2 map to the source, output and generated-source editors; any other
			// index is ignored.
			switch (_tabStrip.SelectedIndex)
			{
				case 0:
					ShowSourceTab();
					break;
				case 1:
					ShowOutputTab();
					break;
				case 2:
					ShowAssemblyTab();
					break;
			}
		}

		/// <summary>
		/// Keeps the "*" in the window title in step with the source document's Modified flag.
		/// </summary>
		private void DocumentModifiedChanged(object sender, EventArgs e)
		{
			UpdateDocumentTitle();
		}
		
		private void Document_Disposed(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Works from the focused editor rather than the sender. When the handle exists, updates go
		/// through Invoke; otherwise they run directly.
		/// </summary>
		private void OnSelectionChanged(object sender, SelectionEventArgs e)
		{
            SyntaxEditor editor = this.ActiveControl as SyntaxEditor;
			if (editor != null)
			{
				if (this.IsHandleCreated)
				{
                    this.Invoke(new SyntaxEditorHandler(SetCaretDescription),new object[]{editor});
					this.Invoke(new ReadOnlyChangedHandler(MainForm.UpdateEditCommandState), new object[]{editor.Document.ReadOnly});
				}
				else
				{
					SetCaretDescription(editor);
					MainForm.UpdateEditCommandState(editor.Document.ReadOnly);
				}

                // With semantic information enabled, the status bar shows language, lexical state,
                // token key and nesting. For example, a start token at depth 2 reads "2 Start
                // Token", and a caret on a token's first character adds " (start)" to the key.
                if (editor != null && MainForm.CurrentConfiguration().DisplaySemanticInformation)
                {
                    Token token = editor.Document.Tokens.GetTokenAtOffset(editor.Caret.Offset);
                    string nestingLevel = string.Empty;
                    if (token.HasFlag(LexicalParseFlags.Start))
                    {
                        nestingLevel = token.NestingDepth.ToString() + " Start Token";
                    }
                    else if (token.HasFlag(LexicalParseFlags.End))
                    {
                        nestingLevel = "End Token " + token.NestingDepth.ToString();
                    }
                    else if (token.IsEndOfDocument)
                    {
                        nestingLevel = "End of Document " + token.NestingDepth.ToString();
                    }
                    else
                    {
                        nestingLevel = token.NestingDepth.ToString();
                    }
                    MainForm.SetStatusText(
                        token.Language.Key,
                        token.LexicalState.Key,
                        token.Key + (editor.Caret.Offset == token.StartOffset ? " (start)" : string.Empty), 
                        nestingLevel);
                }
			}
		}

		/// <summary>
		/// Runs on the control's own Enter event and reports caret and read-only state when an
		/// editor holds focus.
		/// </summary>
		private void OnActivated(object sender, EventArgs e)
		{
            SyntaxEditor editor = this.ActiveControl as SyntaxEditor;
			if (editor != null)
			{
				SetCaretDescription(editor);
			}
            if(editor != null)
            {
                MainForm.UpdateEditCommandState(editor.Document.ReadOnly);
            }
		}
		
		/// <summary>
		/// Besides caret and command state, it puts the current template instance in the property
		/// grid; that instance is null before the first successful compile.
		/// </summary>
		private void OnEnter(object sender, EventArgs e)
		{
            SyntaxEditor editor = this.ActiveControl as SyntaxEditor;
			if (editor != null)
				SetCaretDescription(editor);
			if(editor != null)
				MainForm.UpdateEditCommandState(editor.Document.ReadOnly);
			if(editor != null)
                MainForm.UpdateEditorCommandState();
            if(MainForm != null)
                MainForm.GetPropertyGrid().SelectedObject = this.GetTemplate();
        }
		
		/// <summary>
		/// With no editor focused, edit commands are updated as if the document were read-only.
		/// </summary>
		private void OnLeave(object sender, EventArgs e)
		{
			MainForm.UpdateEditorCommandState();
			MainForm.UpdateEditCommandState(true);
		}
		
		/// <summary>
		/// Re-applies all editor languages when the template's declared languages change.
		/// </summary>
		private void _sourceDocument_LanguageChanged(object sender, EventArgs e)
		{
			ParseTemplateStart(GetSourceDocument());
		}

		public void Open(string path)
		{
			LoadTemplateFile(path, new CodeTemplateInfo(path));
		}
		
		/// <summary>
		/// Languages are applied before the text is loaded. A new tracker and its handler replace
		/// the old ones, and the watcher is created last because it reads the directory and file
		/// name from the new tracker.
		/// </summary>
		public void LoadTemplateFile(string path, ICodeTemplateInfo info)
		{
			this._filePath = path;
			ParseTemplateStart(info);
			this._editor.Document.LoadFile(path, Encoding.UTF8);
			// A new tracker is created for each loaded file. Its LanguageChanged event re-applies the
			// languages when the template's declared languages change.
			this._sourceDocument = new SourceDocumentTracker(this._editor.Document, this._filePath);
			this._sourceDocument.LanguageChanged += new EventHandler(_sourceDocument_LanguageChanged);
			SetCaretDescription(_editor);
			CreateWatcher();
		}

		#region Properties
		/// <summary>
		/// Full path of the template file.
		/// </summary>
		public string FilePath
		{
			get { return _filePath; }
		}

		/// <summary>
		/// Returns the line count of the document that has focus.
		/// </summary>
		public int LineCount
		{
			// Counts lines of the focused editor, or of the source editor when none has focus.
			get { return Editor.Document.Lines.Count; }
		}

		/// <summary>
		/// Returns the index of the line that holds the selection end in the document that has focus.
		/// </summary>
		public int CurrentLine
		{
			// Zero-based index of the line that contains the selection end.
			get { return Editor.Document.Lines.IndexOf(Editor.SelectedView.Selection.EndOffset); }
		}
		
	    /// <summary>
	    /// Gets the editor that has focus, or the editor that contains the source for this template.
	    /// </summary>
	    public SyntaxEditor Editor
	    {
		    // Falls back to the source editor when focus is outside the three editors.
		    get
		    {
			    if (this.ActiveControl is SyntaxEditor)
				    return (SyntaxEditor)this.ActiveControl;
			    else
				    return _editor;	
		    }
	    }

	    /// <summary>
	    /// Gets a reference to the <see cref="MainForm"/> that created this document.
	    /// </summary>
	    public MainForm MainForm
	    {
		    get { return _mainForm; }
		    set { _mainForm = value; }
	    }
		
		public bool IsDocumentFocused()
		{
			if(this.ActiveControl != null && this.ActiveControl is SyntaxEditor)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Gets or sets the <see cref="CodeTemplate"/> for the template that is in the selected tab.
		/// </summary>
		public object PropertyObject
		{
			// Setting a value that is not a CodeTemplate stores null, because of the as cast.
			get { return this.GetTemplate(); }
			set { this.SetTemplate(value as CodeTemplate); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Cuts the selected text in the document that has focus.
		/// </summary>
		public void Cut()
		{
			if(this.ActiveControl is SyntaxEditor)
				((SyntaxEditor)this.ActiveControl).SelectedView.CutToClipboard();
		
		}
		/// <summary>
		/// Copies the selected text in the document that has focus.
		/// </summary>
		public void Copy()
		{
			if(this.ActiveControl is SyntaxEditor)
				((SyntaxEditor)this.ActiveControl).SelectedView.CopyToClipboard();
		}
		/// <summary>
		/// Pastes the text in the clip board to the document that has focus;
		/// </summary>
		public void Paste()
		{
			if(this.ActiveControl is SyntaxEditor)
				((SyntaxEditor)this.ActiveControl).SelectedView.PasteFromClipboard();
		}

		/// <summary>
		/// Needs a successful compile first, since _template and _compiler are only set there. Each
		/// run renders a fresh instance; property values are moved from the old instance through
		/// _props, so only properties carry over between runs.
		/// </summary>
		public void Run()
		{
			if (GetTemplate() != null)
			{
				try
				{
					SetStatusText(StringDecoder.Decode("ᒻᓎᓗᓍᓎᓛᓒᓗᓐᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗᒗᒗ"));
					this.Cursor = Cursors.WaitCursor;
					
					_outputEditor.Document.Text = string.Empty;
					_props = GetTemplate().SavePropertiesToHashtable();
					_template = _compiler.CreateInstance();
					_template.Progress.OnProgress += new ProgressEventHandler(OnProgress);

					GetTemplate().RestorePropertiesFromHashtable(_props);
					GetTemplate().Validate();
					// Validation messages are joined one per line. The caption depends on whether
					// there is one error or several.
					if (GetTemplate().ValidationErrors.Count > 0)
					{
						StringBuilder sb = new StringBuilder();
						for (int i = 0; i < GetTemplate().ValidationErrors.Count; i ++)
						{
							sb.Append(GetTemplate().ValidationErrors[i].Message + "\r\n");
						}
						MessageBox.Show(this, sb.ToString(), (GetTemplate().ValidationErrors.Count == 1) ? "Template Validation Error(s)" : "Template Validation Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
                        // Switches to the output tab before rendering, so the rendered text
                        // appears in the visible editor.
                        ShowOutputTab();
						_outputEditor.Text = GetTemplate().RenderToString();
						
						// Optionally copies the rendered text straight to the clipboard.
						if (MainForm.CurrentConfiguration().AutoCopyOutputToClipboard)
                            CopyOutputToClipboard();
					}
				}
				catch (CodeTemplateValidationException ctve)
				{
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < ctve.ValidationErrors.Count; i ++)
					{
						sb.Append(ctve.ValidationErrors[i].Message + "\r\n");
					}
					MessageBox.Show(this, sb.ToString(), (ctve.ValidationErrors.Count == 1) ? "Template Validation Error(s)" : "Template Validation Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (ApplicationException ex)
				{
					MessageBox.Show(this, ex.Message, "Run Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					ErrorDialog.Show(this, string.Format(StringDecoder.Decode("ᓤᒙᓦᑶᑳᑶᑳᒪᓗᒉᓎᓛᓛᓘᓛᒉᓘᓏᒉᓝᓢᓙᓎᒉᒋᓤᒚᓦᒋᒉᓘᓌᓌᓞᓛᓎᓍᒉᓠᓑᓒᓕᓎᒉᓊᓝᓝᓎᓖᓙᓝᓒᓗᓐᒉᓝᓘᒉᓎᓡᓎᓌᓞᓝᓎᒉᓝᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗᒉᒉᒽᓘᒉᓎᓗᓊᓋᓕᓎᒉᒳᓞᓜᓝᒖᒲᓗᒖᒽᓒᓖᓎᒉᓍᓎᓋᓞᓐᓐᓒᓗᓐᒉᓘᓗᒉᓝᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒉᓜᓎᓝᒉᓝᓑᓎᒉᒋᒭᓎᓋᓞᓐᒋᒉᓊᓝᓝᓛᓒᓋᓞᓝᓎᒉᓝᓘᒉᒋᒽᓛᓞᓎᒋᒉᓒᓗᒉᓝᓑᓎᒉᒋᒬᓘᓍᓎᒽᓎᓖᓙᓕᓊᓝᓎᒋᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒉᓊᓗᓍᒉᓊᓍᓍᒉᓊᒉᒋᒭᓎᓋᓞᓐᓐᓎᓛᒗᒫᓛᓎᓊᓔᒑᒒᒋᒉᓜᓝᓊᓝᓎᓖᓎᓗᓝᒉᓒᓗᒉᓝᓑᓎᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗ"), ex.Message.Trim(), ex.GetType().Name.Trim()), ex.ToString());
				}
				finally 
				{
					// Progress is reset to 0 of 100 and command state refreshed, whatever the
					// outcome.
					MainForm.UpdateEditorCommandState();
					MainForm.ReportProgress(0, 100, 0);
					SetStatusText(string.Empty);
					this.Cursor = Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Scrolls a line into the current editor's viewable range.
		/// </summary>
		/// <param name="line">The line to go to</param>
		/// <param name="column">The column to go to</param>
		public void GoToLine(int line, int column)
		{
			SyntaxEditor syntaxEditor = Editor;

			if (syntaxEditor == null)
                return;
			
			if (line > 0)
			{
				if (column > 0)
				{
					syntaxEditor.SelectedView.GoToLine(line - 1, 4);
					
					int offset = syntaxEditor.Document.PositionToOffset(new Position(line - 1, column - 1));

					ActiproSoftware.Drawing.Range range = syntaxEditor.Document.GetWordRange(offset);

					syntaxEditor.SelectedView.Selection.SelectRange(offset, range.Length);
				}
				else
				{
					syntaxEditor.SelectedView.GoToLine(line - 1, 4);
					GoToFirstWord(syntaxEditor);
				}
			}
			else 
			{
				// A line of 0 or less means the start of the document.
				syntaxEditor.SelectedView.Selection.StartOffset = 0;
				GoToFirstWord(syntaxEditor);
			}
		}
        /// <summary>
        /// Moves from the selection end past whitespace, stopping at the end of that line or of the
        /// document, then collapses the selection. On a line "    foo" the caret lands on "f".
        /// </summary>
        private void GoToFirstWord(SyntaxEditor editor)
		{
			int offset = editor.SelectedView.Selection.EndOffset;
			while (offset < editor.Document.Length && offset < editor.Document.Lines[editor.SelectedView.Selection.EndPosition.Line].EndOffset && char.IsWhiteSpace(editor.Document.Characters[offset]))
				offset ++;
			editor.SelectedView.Selection.StartOffset = offset;
			editor.SelectedView.Selection.EndOffset = offset;
		}

		private void CenterCurrentLine(SyntaxEditor editor)
		{
			int firstLine = editor.SelectedView.Selection.EndPosition.Line - (editor.SelectedView.VisibleDisplayLineCount / 2);
			if (firstLine < 0)
				editor.SelectedView.FirstVisibleDisplayLineIndex = 0;
			else
				editor.SelectedView.FirstVisibleDisplayLineIndex = firstLine;
		}

		/// <summary>
		/// Refreshes the tracker first, then treats differing hash codes of the template's info and
		/// the tracker as changed source. Returns true when no template exists yet.
		/// </summary>
		public bool NeedsRecompile
		{
			get
			{
				if(GetTemplate() != null)
				{
					this.RefreshTemplatePath();

					return GetTemplate().CodeTemplateInfo.GetHashCode() != GetSourceDocument().GetHashCode();
				}
				return true;
			}
		}

		/// <summary>
		/// The compiler is asked to compile without forcing.
		/// </summary>
		public bool Compile()
		{
			return CompileTemplate(null, null, null, false, false);
		}

		public bool Compile(bool forceRecompile)
		{
			return CompileTemplate(null, null, null, false, forceRecompile);
		}

        /// <summary>
        /// Runs on the UI thread before compiling: shows the source tab, clears old output, and
        /// refreshes the tracker so the compiler sees the current path and text.
        /// </summary>
        private void SetupForCompile()
        {
            ShowSourceTab();

			SetStatusText(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓒᓗᓐᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗᒗᒗ"));
			this.Cursor = Cursors.WaitCursor;

			_outputEditor.Document.Text = string.Empty;

			MainForm.UpdateEditorCommandState();

            RefreshTemplatePath();
        }

        /// <summary>
        /// Runs after each compile on the UI thread. It marks generated source as stale, clears two
        /// indicator layers in every open TemplateEditor and DocumentEditor, then re-marks each
        /// reported error that has a positive line number.
        /// </summary>
        private void PostCompile()
        {
            _needsRefreshCompiledSourceCode = true;
            for(int i = 0; i < MainForm.GetDocumentManager().Documents.Count; i++)
            {
                IEditorHost codeArea = MainForm.GetDocumentManager().Documents[i].Child as TemplateEditor;
                if(codeArea != null)
                {
                    codeArea.Editor.Document.Indicators.Clear(StringDecoder.Decode("ᒼᓢᓗᓝᓊᓡᒮᓛᓛᓘᓛ"));
                    codeArea.Editor.Document.Indicators.Clear(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓛᒮᓛᓛᓘᓛ"));
                }

                codeArea = MainForm.GetDocumentManager().Documents[i].Child as DocumentEditor;
                if(codeArea != null)
                {
                    codeArea.Editor.Document.Indicators.Clear(StringDecoder.Decode("ᒼᓢᓗᓝᓊᓡᒮᓛᓛᓘᓛ"));
                    codeArea.Editor.Document.Indicators.Clear(StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓛᒮᓛᓛᓘᓛ"));
                }
            }

			for(int i = 0; i < _compiler.Errors.Count; i ++)
			{
				if (_compiler.Errors[i].Line > 0)
				{
					// Errors in this template are marked in the source editor with directive
					// filtering. Errors in other files are marked only when that file is open,
					// looked up by lower-cased name, with filtering only for .cst files.
					if (string.Compare(GetSourceDocument().FullPath, _compiler.Errors[i].FileName , true) == 0)
					{	
						SetWarningOrError(_editor.Document, _compiler.Errors[i], true);
					}
					else
					{
						int index = MainForm.GetDocumentManager().Documents.IndexOf(_compiler.Errors[i].FileName.ToLower());
						if(index >= 0)
						{
							bool filterDirective = false;
							if(_compiler.Errors[i].FileName.ToLower().EndsWith(".cst"))
								filterDirective = true;

							IEditorHost doc = MainForm.GetDocumentManager().Documents[index].Child as IEditorHost;
							if(doc != null)
								SetWarningOrError(doc.Editor.Document, _compiler.Errors[i], filterDirective);
						}
					}
				}
			}
			SetStatusText(string.Empty);
			this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Error line and column are one-based. With filtering, the column is kept only when the
        /// token at that position sits under a parent token of one specific key; otherwise the
        /// whole line is marked. Errors get SyntaxErrorIndicator and warnings
        /// CompilerErrorIndicator.
        /// </summary>
        private void SetWarningOrError(Document document, CompilerError error, bool filterDirective)
		{
            int column = error.Column;
            
            int off = document.PositionToOffset(new Position(error.Line - 1, column - 1));
            TokenStream stream = document.GetTokenStream(document.Tokens.IndexOf(off));
            Token token = stream.Peek();

            if(filterDirective)
            {
                if(token.ParentToken == null || token.ParentToken.Key != StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
                {
                    column = 0;
                }
            }

            if(column == 0)
			{
				SpanIndicator indicator;
				if(!error.IsWarning)
					indicator = new SyntaxErrorIndicator();
				else
					indicator = new CompilerErrorIndicator();

				// The error is kept in Tag so the hover handler can list its text as a tooltip.
				indicator.Tag = error; 
				document.Indicators.Add(indicator, document.Lines[error.Line - 1].StartOffset, document.Lines[error.Line - 1].Length);
			}
			else
			{
				int offset = document.PositionToOffset(new Position(error.Line - 1, column - 1));
				// A positioned mark spans the word that starts at the error's offset.
				ActiproSoftware.Drawing.Range range = document.GetWordRange(offset);

                SpanIndicator indicator;
                if (!error.IsWarning)
                    indicator = new SyntaxErrorIndicator();
                else
                    indicator = new CompilerErrorIndicator();

				indicator.Tag = error;
				document.Indicators.Add(indicator, offset, range.Length);
			}
		}

		/// <summary>
		/// May be called off the UI thread: setup and PostCompile are marshalled with Invoke.
		/// Returns true only when the compile reports no errors. Exceptions are reported, not
		/// rethrown, and return false.
		/// </summary>
		public bool CompileTemplate(string assemblyPath, string compilerNamespace, string typeName, bool includeDebugInformation, bool forceRecompile)
		{
			try
			{
                _isCompiled = false;
                if(this.InvokeRequired)
                    this.Invoke(new MethodInvoker(SetupForCompile));
                else
                    SetupForCompile();

                _compiler = new CodeTemplateCompiler(GetSourceDocument());

                _compiler.Debug = includeDebugInformation;

                // Namespace and type name are applied only when non-empty; otherwise the compiler
                // keeps its own values.
                if(compilerNamespace != null && compilerNamespace.Length > 0)
                    _compiler.Namespace = compilerNamespace;
                if(typeName != null && typeName.Length > 0)
                    _compiler.TypeName = typeName;
                if(CompilerOutputWriter != null)
                    _compiler.CompilerOutputWriter = CompilerOutputWriter;

                _compiler.Compile(assemblyPath, forceRecompile);

                if(!_compiler.Errors.HasErrors)
                {
                    _isCompiled = true;
                    // A new instance replaces the old one and takes its property values. With no
                    // previous instance, values saved from an earlier failed compile are restored
                    // when present.
                    if(_template != null)
                    {
                        _props = _template.SavePropertiesToHashtable();

                        _template = _compiler.CreateInstance();
                        _template.RestorePropertiesFromHashtable(_props);
                    }
                    else
                    {
                        _template = _compiler.CreateInstance();
                        
                        if(_props != null)
                            _template.RestorePropertiesFromHashtable(_props);
                    }

                    // When the template type changes, the composite semantic parser gets the new
                    // type and re-parses the source document asynchronously, so member lists
                    // reflect the new template.
                    CompositeSemanticParser parser = _editor.Document.Language.SemanticParser as CompositeSemanticParser;
                    if(parser != null && parser.Context.TemplateType != _template.GetType())
                    {
                        parser.Context.TemplateType = _template.GetType();

                        parser.InvalidateDocument(_editor.Document);
                        parser.AssignFullAsync(_editor.Document);
                        parser.ParseAllVariablesAsync(_editor.Document);
                    }

                    if(this.InvokeRequired)
                        this.Invoke(new MethodInvoker(PostCompile));
                    else
                        PostCompile();

                    return true;
                }
                else
                {
                    // Property values are kept before the instance is dropped, so the next
                    // successful compile restores them.
                    if(_template != null)
                    {
                        _props = _template.SavePropertiesToHashtable();
                    }

                    _template = null;

                    if(this.InvokeRequired)
                        this.Invoke(new MethodInvoker(PostCompile));
                    else
                        PostCompile();

                    return false;
                }
			}
			catch (FileLoadException flex)
			{
				// Load failures are written to the CompilerOutputWriter only when one is set;
				// otherwise nothing is shown.
				if (CompilerOutputWriter != null)
				{
					CompilerOutputWriter.Write(string.Format("Error loading file: \"{0}\".\r\n This usually happens when a template inherits from another and the inherited file does not exist.", flex.FileName));
					CompilerOutputWriter.Write("\r\n\r\n" + flex.ToString());
				}
				
				// PostCompile is skipped in every catch, so each one resets status and cursor
				// itself.
				SetStatusText(string.Empty);
				this.Cursor = Cursors.Default;
				return false;
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				// Reflection wraps the real failure, so the inner exception is shown when there is
				// one.
				if (ex.InnerException != null)
				{
					ErrorDialog.Show(this, string.Format(StringDecoder.Decode("ᓤᒙᓦᑶᑳᑶᑳᒪᓗᒉᓎᓛᓛᓘᓛᒉᓘᓏᒉᓝᓢᓙᓎᒉᒋᓤᒚᓦᒋᒉᓘᓌᓌᓞᓛᓎᓍᒉᓠᓑᓒᓕᓎᒉᓊᓝᓝᓎᓖᓙᓝᓒᓗᓐᒉᓝᓘᒉᓌᓘᓖᓙᓒᓕᓎᒉᓝᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗ"), ex.InnerException.Message.Trim(), ex.InnerException.GetType().Name.Trim()), ex.InnerException.ToString());
				}
                else
                {
					ErrorDialog.Show(this, string.Format(StringDecoder.Decode("ᓤᒙᓦᑶᑳᑶᑳᒪᓗᒉᓎᓛᓛᓘᓛᒉᓘᓏᒉᓝᓢᓙᓎᒉᒋᓤᒚᓦᒋᒉᓘᓌᓌᓞᓛᓎᓍᒉᓠᓑᓒᓕᓎᒉᓊᓝᓝᓎᓖᓙᓝᓒᓗᓐᒉᓝᓘᒉᓌᓘᓖᓙᓒᓕᓎᒉᓝᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗ"), ex.Message.Trim(), ex.GetType().Name.Trim()), ex.ToString());
                }

				SetStatusText(string.Empty);
				this.Cursor = Cursors.Default;
				return false;
			}
			catch (Exception ex)
			{
				ErrorDialog.Show(this, string.Format(StringDecoder.Decode("ᓤᒙᓦᑶᑳᑶᑳᒪᓗᒉᓎᓛᓛᓘᓛᒉᓘᓏᒉᓝᓢᓙᓎᒉᒋᓤᒚᓦᒋᒉᓘᓌᓌᓞᓛᓎᓍᒉᓠᓑᓒᓕᓎᒉᓊᓝᓝᓎᓖᓙᓝᓒᓗᓐᒉᓝᓘᒉᓌᓘᓖᓙᓒᓕᓎᒉᓝᓑᓒᓜᒉᓝᓎᓖᓙᓕᓊᓝᓎᒗ"), ex.Message.Trim(), ex.GetType().Name.Trim()), ex.ToString());
				
				SetStatusText(string.Empty);
				this.Cursor = Cursors.Default;
				return false;
			}
		}
		
		/// <summary>
		/// Gets or sets the context menu for the document that has focus.
		/// </summary>
		public ContextMenu EditorContextMenu
		{
			get
			{
				return _contextMenu;
			}
			set 
			{
				_contextMenu = value;
				_editor.ContextMenu = _contextMenu;
				_outputEditor.ContextMenu = _contextMenu;
				_sourceCodeEditor.ContextMenu = _contextMenu;
			}
		}

        /// <summary>
        /// Gets or sets the <see cref="TextWriter"/> to use for logging debug information.
        /// </summary>
        public TextWriter CompilerOutputWriter
		{
			get { return _outputWriter; }
			set { _outputWriter = value; }
		}

		/// <summary>
		/// Gets a value indicating if the template source has unsaved changes.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _editor.Document.Modified;
			}
		}

		/// <summary>
		/// Marks the template text as changed, so that closing it asks to save it.
		/// </summary>
		public void SetModified()
		{
			_editor.Document.Modified = true;
			UpdateDocumentTitle();
		}

		/// <summary>
		/// Saves the document that has focus.
		/// </summary>
		public void Save()
		{
			SetStatusText(StringDecoder.Decode("ᒼᓊᓟᓒᓗᓐᒉᓍᓘᓌᓞᓖᓎᓗᓝᒗᒗᒗ"));
			this.Cursor = Cursors.WaitCursor;
			DisableWatcher();
			RefreshTemplatePath();
			
			// When no encoding is declared, Save and SaveAs fall back to UTF-8, as templates are
			// loaded. Both write with the document's own line end style.
			Encoding encoding = CodeSmith.Engine.Util.GetEncoding(GetSourceDocument().ResponseEncoding, Encoding.UTF8);
			try
			{
				_editor.Document.SaveFile(FilePath, encoding , LineEndStyle.NewLine);
			}
			catch
			{
				// A failed write still watches the file again and drops the wait cursor.
				CreateWatcher();
				this.Cursor = Cursors.Default;
				throw;
			}
            // Modified is cleared before UpdateDocumentTitle so the "*" disappears.
            _editor.Document.Modified = false;
            _editor.Document.ChangeLineModificationMarkColor(Color.Yellow, Color.LightGreen);

			RefreshTemplatePath();
			UpdateDocumentTitle();
			
			CreateWatcher();

			this.Cursor = Cursors.Default;
			SetStatusText(string.Empty);
		}

		/// <summary>
		/// Saves to the document that has focus to the specified file path.
		/// </summary>
		/// <param name="filePath">The full path of the file to save.</param>
		public void SaveAs(string filePath)
		{
			SetStatusText(StringDecoder.Decode("ᒼᓊᓟᓒᓗᓐᒉᓍᓘᓌᓞᓖᓎᓗᓝᒗᒗᒗ"));
			this.Cursor = Cursors.WaitCursor;
			DisableWatcher();
            RefreshTemplatePath();

			Encoding encoding = CodeSmith.Engine.Util.GetEncoding(GetSourceDocument().ResponseEncoding, Encoding.UTF8);
			_editor.Document.SaveFile(filePath, encoding, LineEndStyle.NewLine);

            _filePath = filePath;			
            _editor.Document.Modified = false;
            _editor.Document.ChangeLineModificationMarkColor(Color.Yellow, Color.LightGreen);
			
            RefreshTemplatePath();
			UpdateDocumentTitle();
			GetDocumentWindow().Key = GetSourceDocument().FullPath;
			CreateWatcher();

			this.Cursor = Cursors.Default;
			SetStatusText(string.Empty);
		}

		/// <summary>
		/// Wraps around: on the first tab it jumps to the last, so with three tabs index 0 goes to
		/// 2.
		/// </summary>
		public void PageUp()
		{
			if (_tabStrip.SelectedIndex > 0)
			{
				_tabStrip.SelectedIndex = _tabStrip.SelectedIndex - 1;
			}
			else
			{
				_tabStrip.SelectedIndex = _tabStrip.Items.Count - 1;
			}
		}

		/// <summary>
		/// Wraps around: on the last tab it returns to 0, so with three tabs index 2 goes to 0.
		/// </summary>
		public void PageDown()
		{
			if (_tabStrip.SelectedIndex < _tabStrip.Items.Count - 1)
			{
				_tabStrip.SelectedIndex = _tabStrip.SelectedIndex + 1;
			}
			else
			{
				_tabStrip.SelectedIndex = 0;
			}
		}
		#endregion



		#region Disposing
		/// <summary>
		/// The watcher is disabled and disposed so no change events arrive once the control is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (components != null)
					components.Dispose();

				if (_editor != null && !_editor.IsDisposed)
					_editor.Dispose();

				if (_sourceCodeEditor != null)
					_sourceCodeEditor.Dispose();

				if (_outputEditor != null)
					_outputEditor.Dispose();

                DisableWatcher();
				if (_watcher != null)
					_watcher.Dispose();

				// Removing with a new delegate works because delegates compare equal when target
				// and method match.
				if (_mainForm != null)
					_mainForm.KeyDown -= new KeyEventHandler(mainForm_KeyDown);
			}
		}
		#endregion
		#region Designer Generated Code

		#region Windows Form Designer generated code
		/// <summary>
		/// The three editors are docked to fill the same area, and the Show*Tab methods choose the
		/// visible one with BringToFront. Trigger, key, modified and KeyUp handlers are attached
		/// only to the source editor; output and generated-source documents start read-only.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TemplateEditor));
			ActiproSoftware.SyntaxEditor.Document _editorDocument = new ActiproSoftware.SyntaxEditor.Document();
			ActiproSoftware.SyntaxEditor.Document _sourceCodeEditorDocument = new ActiproSoftware.SyntaxEditor.Document();
			ActiproSoftware.SyntaxEditor.Document _outputEditorDocument = new ActiproSoftware.SyntaxEditor.Document();
			this._imageList = new System.Windows.Forms.ImageList(this.components);
			this._editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this._outputEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this._sourceCodeEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this._tabStrip = new ActiproSoftware.TabStripPanel.HighContrastTabStripPanel();
			this.SuspendLayout();
			// 
			// _imageList
			// 
			this._imageList.ImageSize = new System.Drawing.Size(16, 16);
			this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
			this._imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _editor
			// 
			this._editor.AllowDrop = true;
			this._editor.BracketHighlightingVisible = true;
			this._editor.CutCopyDragWithRtf = false;
			this._editor.Dock = System.Windows.Forms.DockStyle.Fill;
			_editorDocument.LineModificationMarkingEnabled = true;
			_editorDocument.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
			this._editor.Document = _editorDocument;
			this._editor.Location = new System.Drawing.Point(0, 0);
			this._editor.Name = "_editor";
			this._editor.WordWrapGlyphVisible = true;
			this._editor.Size = new System.Drawing.Size(680, 617);
			this._editor.TabIndex = 1;
			this._editor.Trigger += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(this.OnTrigger);
			this._editor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler(this.OnSmartIndent);
			this._editor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.OnSelectionChanged);
			this._editor.DocumentModifiedChanged += new System.EventHandler(this.DocumentModifiedChanged);
			this._editor.TokenMouseHover += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseHover);
			this._editor.TokenMouseDown += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseDown);
			this._editor.IntelliPromptMemberListItemDescriptionRequested += new System.EventHandler(this._editor_IntelliPromptMemberListItemDescriptionRequested);
			this._editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocumentKeyDown);
			this._editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this._editor.Enter += new System.EventHandler(this.OnEnter);
			this._editor.Leave += new System.EventHandler(this.OnLeave);
			this._editor.Disposed += new System.EventHandler(this.Document_Disposed);
			// 
			// _outputEditor
			// 
			this._outputEditor.AllowDrop = true;
			this._outputEditor.CutCopyDragWithRtf = false;
			this._outputEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			_outputEditorDocument.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
			_outputEditorDocument.ReadOnly = true;
			this._outputEditor.Document = _outputEditorDocument;
			this._outputEditor.Location = new System.Drawing.Point(0, 0);
			this._outputEditor.Name = "_outputEditor";
			this._outputEditor.Size = new System.Drawing.Size(680, 617);
			this._outputEditor.TabIndex = 2;
			this._outputEditor.WordWrapGlyphVisible = true;
			this._outputEditor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.OnSelectionChanged);
			this._outputEditor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler(this.OnSmartIndent);
			this._outputEditor.TokenMouseHover += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseHover);
			this._outputEditor.TokenMouseDown += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseDown);
			this._outputEditor.IntelliPromptMemberListItemDescriptionRequested += new System.EventHandler(this._editor_IntelliPromptMemberListItemDescriptionRequested);
			this._outputEditor.Enter += new System.EventHandler(this.OnEnter);
			this._outputEditor.Disposed += new System.EventHandler(this.Document_Disposed);
			this._outputEditor.Leave += new System.EventHandler(this.OnLeave);
			// 
			// _sourceCodeEditor
			// 
			this._sourceCodeEditor.AllowDrop = true;
			this._sourceCodeEditor.CutCopyDragWithRtf = false;
			this._sourceCodeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			_sourceCodeEditorDocument.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
			_sourceCodeEditorDocument.ReadOnly = true;
			this._sourceCodeEditor.Document = _sourceCodeEditorDocument;
			this._sourceCodeEditor.Location = new System.Drawing.Point(0, 0);
			this._sourceCodeEditor.Name = "_sourceCodeEditor";
			this._sourceCodeEditor.Size = new System.Drawing.Size(680, 617);
			this._sourceCodeEditor.WordWrapGlyphVisible = true;
			this._sourceCodeEditor.TabIndex = 3;
			this._sourceCodeEditor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.OnSelectionChanged);
			this._sourceCodeEditor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler(this.OnSmartIndent);
			this._sourceCodeEditor.TokenMouseHover += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseHover);
			this._sourceCodeEditor.TokenMouseDown += new ActiproSoftware.SyntaxEditor.TokenMouseEventHandler(this._editor_TokenMouseDown);
			this._sourceCodeEditor.IntelliPromptMemberListItemDescriptionRequested += new System.EventHandler(this._editor_IntelliPromptMemberListItemDescriptionRequested);
			this._sourceCodeEditor.Enter += new System.EventHandler(this.OnEnter);
			this._sourceCodeEditor.Disposed += new System.EventHandler(this.Document_Disposed);
			this._sourceCodeEditor.Leave += new System.EventHandler(this.OnLeave);
			// 
			// _tabStrip
			//
			this._tabStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._tabStrip.ImageList = this._imageList;
			this._tabStrip.Location = new System.Drawing.Point(0, 617);
			this._tabStrip.Name = "_tabStrip";
			this._tabStrip.Size = new System.Drawing.Size(680, 23);
			this._tabStrip.TabIndex = 4;
			this._tabStrip.AfterSelect += new System.EventHandler(this._tabStrip_AfterSelect);
			// 
			// TemplateEditor
			// 
			this.Controls.Add(this._editor);
			this.Controls.Add(this._sourceCodeEditor);
			this.Controls.Add(this._outputEditor);
			this.Controls.Add(this._tabStrip);
			this.Name = "TemplateEditor";
			this.Size = new System.Drawing.Size(680, 640);
			this.Enter += new System.EventHandler(this.OnActivated);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Refreshes the title after each key release in the source editor, so the "*" appears as
		/// soon as typing changes the text.
		/// </summary>
		private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.Invoke(new MethodInvoker(UpdateDocumentTitle));
		}

		/// <summary>
		/// Alt+PageUp and Alt+PageDown on the main form move between tabs. AfterSelect is called
		/// directly after SelectPrevious or SelectNext, and the key is marked handled.
		/// </summary>
		private void mainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.PageUp && e.Alt)
			{
				_tabStrip.SelectPrevious();
				this._tabStrip_AfterSelect(this,System.EventArgs.Empty);
				e.Handled = true;
			}

			if(e.KeyCode == System.Windows.Forms.Keys.PageDown && e.Alt)
			{
				_tabStrip.SelectNext();
				this._tabStrip_AfterSelect(this,System.EventArgs.Empty);
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// Forwards template render progress to the main form's progress display.
		/// </summary>
		private void OnProgress(object sender, ProgressEventArgs e)
		{
			MainForm.ReportProgress(e.MinimumValue, e.MaximumValue, e.Value);
		}

		/// <summary>
		/// Builds the description of the selected member list item from the object in its Tag.
		/// </summary>
		private void _editor_IntelliPromptMemberListItemDescriptionRequested(object sender, EventArgs e)
		{
			SyntaxEditor editor = sender as SyntaxEditor; 
			if(editor != null)
			{
				editor.IntelliPrompt.MemberList.SelectedItem.Description = SyntaxHelper.BuildDescription(editor.IntelliPrompt.MemberList.SelectedItem.Tag);
			}
		}

        /// <summary>
        /// Ctrl with the middle button on a compiler directive name cancels default handling. It
        /// opens a new browser document and navigates to the token's text.
        /// </summary>
        private void _editor_TokenMouseDown(object sender, TokenMouseEventArgs e)
        {
            SyntaxEditor editor = sender as SyntaxEditor;

			if(editor != null)
			{

                switch(e.Token.Key)
                {
                    case "CSharpCompilerDirectiveName":
                    case "VBCompilerDirectiveName":
                    case "JSCompilerDirectiveName":
                    case "CodeSmithCompilerDirectiveName":
                        {
                            if(e.Button == MouseButtons.Middle && Control.ModifierKeys == Keys.Control)
                            {
                                e.Cancel = true;
                                BrowserPane browser = MainForm.CreateNewDocument();
                                browser.Navigate(editor.Document.GetTokenText(e.Token));
                            }
                            break;
                        }
                }
			}
        }

        /// <summary>
        /// Directive names get their own text plus a hint. Other tokens show the error and warning
        /// texts of indicators at the token start, XML-encoded one per line with the final CRLF
        /// trimmed. With none, quick info from semantic data is used, and it is assigned lazily for
        /// some token kinds.
        /// </summary>
        private void _editor_TokenMouseHover(object sender, TokenMouseEventArgs e)
        {
            SyntaxEditor editor = sender as SyntaxEditor;

			if(editor != null)
			{
                switch(e.Token.Key)
                {
                    case "CSharpCompilerDirectiveName":
                    case "VBCompilerDirectiveName":
                    case "JSCompilerDirectiveName":
                    case "CodeSmithCompilerDirectiveName":
                        e.ToolTipText = editor.Document.GetTokenText(e.Token) + "\r\n\r\nShift+MMB - load help file.";
                        return;
                }

                string text = string.Empty;
                Token token = e.Token;
                SpanIndicator[] indicators = editor.Document.Indicators.GetSpanIndicatorsForOffset(e.Token.StartOffset);
                if(indicators != null && indicators.Length > 0)
                {	
                    for(int i = 0; i < indicators.Length; i++)
                    {
                        CompilerError error = indicators[i].Tag as CompilerError;
                        if(error != null)
                            text += (error.IsWarning?"Warning: ":"Error: ") + StringUtil.XmlEncode(error.ErrorText) + "\r\n";
                    }

                    if(text.Length > 0)
                        text = text.Substring(0, text.Length - 2);
                }

                if(text.Length == 0)
                {
                    // Semantic data is assigned on demand for some token keys and for
                    // reserved-word tokens whose text is "%=" or "%#". This happens only when the
                    // language's parser is a NamespaceAwareParser.
                    if(token.SemanticParseData == null) 
                    {
                        if(token.Key == StringDecoder.Decode("ᒲᓍᓎᓗᓝᓒᓏᓒᓎᓛᒽᓘᓔᓎᓗ") || token.Key == StringDecoder.Decode("ᒷᓊᓝᓒᓟᓎᒽᓢᓙᓎᒽᓘᓔᓎᓗ") || token.Key == StringDecoder.Decode("ᒫᓘᓘᓕᓎᓊᓗᒽᓘᓔᓎᓗ") || 
                            (token.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(token) == "%=" || 
                            (token.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(token) == "%#" ||
                            (token.Key == StringDecoder.Decode("ᒶᓎᒽᓘᓔᓎᓗ") || token.Key == StringDecoder.Decode("ᒶᓢᒫᓊᓜᓎᒽᓘᓔᓎᓗ")))))
                        {
                            if(editor.Document.Language.SemanticParser is NamespaceAwareParser)
                                ((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(editor.Document, token);
                        }
                    }
                    IQuickInfoProvider data = null;
                    if(token != null)
                        data = token.SemanticParseData as IQuickInfoProvider;

                    if(data != null)
                        text = data.GetQuickInfo();
                }

                // The tooltip is left unchanged when no text was found.
                if(text.Length > 0)
                    e.ToolTipText = text;
			}
        }

        /// <summary>
        /// Acts only when the token at the selection start belongs to one of four language keys. It
        /// walks back over tokens of one skipped key; if the first other token has a specific key,
        /// indentation grows by one level.
        /// </summary>
        private void OnSmartIndent(object sender, SmartIndentEventArgs e)
        {
            SyntaxEditor editor = sender as SyntaxEditor;

            if(editor != null)
            {
                TextStream stream = editor.Document.GetTextStream(editor.SelectedView.Selection.FirstOffset);

                string languageKey = stream.CurrentToken.Language.Key;
                if(languageKey != StringDecoder.Decode("ᒬᒌ")
                    && languageKey != StringDecoder.Decode("ᒳᓊᓟᓊ")
                    && languageKey != StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝ")
                    && languageKey != StringDecoder.Decode("ᒹᒱᒹ"))
                    return;

                while(stream.Position > 0)
                {
                    stream.GoToPreviousToken();
                    string tokenKey = stream.CurrentToken.Key;
                    if(tokenKey == StringDecoder.Decode("ᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒽᓘᓔᓎᓗ"))
                        continue;

                    if(tokenKey == StringDecoder.Decode("ᒸᓙᓎᓗᒬᓞᓛᓕᓢᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"))
                        e.IndentAmount += 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Member lists are always built on the source editor's document and member list, whatever
        /// editor raised the trigger.
        /// </summary>
        private void OnTrigger(object sender, TriggerEventArgs e)
		{	
			SyntaxEditor editor = sender as SyntaxEditor;

			if (editor != null)
			{
                // Right after a "." it shows a fixed list of six entries that share one image from
                // the reflection image list.
                if(e.Trigger.Key == "MemberAccessTrigger")
				{
					int offset =  editor.SelectedView.Selection.EndOffset;
					TokenStream stream = _editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
                    stream.FindNonWhitespace(false);
					Token token = stream.Peek();

					if(editor.Document.GetTokenText(token) == ".")
					{
						IntelliPromptMemberList memberList = _editor.IntelliPrompt.MemberList;
						memberList.ImageList = _reflectionImageList;
						memberList.Clear();
						int imageIndex = 43;
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᒬᓘᓍᓎᒽᓎᓖᓙᓕᓊᓝᓎ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒬᓘᓍᓎᒽᓎᓖᓙᓕᓊᓝᓎᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᒬᓘᓍᓎᒽᓎᓖᓙᓕᓊᓝᓎᒉᒵᓊᓗᓐᓞᓊᓐᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒽᓊᓛᓐᓎᓝᒵᓊᓗᓐᓞᓊᓐᓎᒦᒋᒽᓎᓡᓝᒋᒉᒼᓛᓌᒦᒋᒋᒉᒲᓗᓑᓎᓛᓒᓝᓜᒦᒋᒋᒉᒭᓎᓋᓞᓐᒦᒋᒯᓊᓕᓜᓎᒋᒉᒵᓒᓗᓎᒹᓛᓊᓐᓖᓊᓜᒦᒋᒽᓛᓞᓎᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒎᒧ")));
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒉᒷᓊᓖᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒽᓢᓙᓎᒦᒋᒋᒉᒭᓎᓏᓊᓞᓕᓝᒦᒋᒋᒉᒸᓙᓝᓒᓘᓗᓊᓕᒦᒋᒯᓊᓕᓜᓎᒋᒉᒬᓊᓝᓎᓐᓘᓛᓢᒦᒋᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒮᓍᓒᓝᓘᓛᒦᒋᒋᒉᒮᓍᓒᓝᓘᓛᒫᓊᓜᓎᒦᒋᒋᒉᒼᓎᓛᓒᓊᓕᓒᓣᓎᓛᒦᒋᒋᒉᒎᒧ")));
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᓁᓖᓕᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒷᓊᓖᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒼᓌᓑᓎᓖᓊᒦᒋᒋᒉᒸᓙᓝᓒᓘᓗᓊᓕᒦᒋᒯᓊᓕᓜᓎᒋᒉᒬᓊᓝᓎᓐᓘᓛᓢᒦᒋᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒎᒧ")));
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᒪᓜᓜᓎᓖᓋᓕᓢ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒪᓜᓜᓎᓖᓋᓕᓢᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᒪᓜᓜᓎᓖᓋᓕᓢᒉᒷᓊᓖᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒎᒧ")));
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᒲᓖᓙᓘᓛᓝ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒲᓖᓙᓘᓛᓝᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᒲᓖᓙᓘᓛᓝᒉᒷᓊᓖᓎᓜᓙᓊᓌᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒎᒧ")));
						memberList.Add(new IntelliPromptMemberListItem(StringDecoder.Decode("ᒻᓎᓐᓒᓜᓝᓎᓛ"), imageIndex, StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒻᓎᓐᓒᓜᓝᓎᓛᒉᓍᓒᓛᓎᓌᓝᓒᓟᓎᒗ"), StringDecoder.Decode("ᒻᓎᓐᓒᓜᓝᓎᓛᒉᒷᓊᓖᓎᒦᒋ"), StringDecoder.Decode("ᒋᒉᒽᓎᓖᓙᓕᓊᓝᓎᒦᒋᒋᒉᒶᓎᓛᓐᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒦᒋᒯᓊᓕᓜᓎᒋᒉᒮᓡᓌᓕᓞᓍᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒦᒋᒋᒉᒎᒧ")));
						memberList.Show();
					}
				}
				else if(e.Trigger.Key == "MemberAccessWordCompletion")
				{
					int offset =  editor.SelectedView.Selection.EndOffset;
					TokenStream stream = _editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(offset - 1));
                    stream.FindNonWhitespace(false);

					Token curToken = stream.Peek();
                    
					bool indexer = false;
					if(curToken.Key == StringDecoder.Decode("ᒬᓕᓘᓜᓎᒼᓚᓞᓊᓛᓎᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"))
					{
						indexer = true;
						SyntaxHelper.FindMatchingKey(stream, StringDecoder.Decode("ᒸᓙᓎᓗᒼᓚᓞᓊᓛᓎᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"), StringDecoder.Decode("ᒬᓕᓘᓜᓎᒼᓚᓞᓊᓛᓎᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"), false);

                        stream.FindNonWhitespace(false);
						
						curToken = stream.Peek();
					}
					if(curToken.Key == StringDecoder.Decode("ᒬᓕᓘᓜᓎᒹᓊᓛᓎᓗᓝᓑᓎᓜᓒᓜᒽᓘᓔᓎᓗ"))
					{
						SyntaxHelper.FindMatchingKey(stream, StringDecoder.Decode("ᒸᓙᓎᓗᒹᓊᓛᓎᓗᓝᓑᓎᓜᓒᓜᒽᓘᓔᓎᓗ"), StringDecoder.Decode("ᒬᓕᓘᓜᓎᒹᓊᓛᓎᓗᓝᓑᓎᓜᓒᓜᒽᓘᓔᓎᓗ"), false);
                        stream.FindNonWhitespace(false);
						curToken = stream.Peek();
					}

					IntelliPromptMemberList memberList = _editor.IntelliPrompt.MemberList;
					memberList.ImageList = _reflectionImageList;
					memberList.Clear();
					if(curToken.SemanticParseData == null) 
					{
						if(curToken.Key == StringDecoder.Decode("ᒲᓍᓎᓗᓝᓒᓏᓒᓎᓛᒽᓘᓔᓎᓗ") || curToken.Key == StringDecoder.Decode("ᒷᓊᓝᓒᓟᓎᒽᓢᓙᓎᒽᓘᓔᓎᓗ") || curToken.Key == StringDecoder.Decode("ᒫᓘᓘᓕᓎᓊᓗᒽᓘᓔᓎᓗ") || 
							(curToken.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(curToken) == "%=" || 
                            (curToken.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(curToken) == "%#" ||
                            (curToken.Key == StringDecoder.Decode("ᒶᓎᒽᓘᓔᓎᓗ") || curToken.Key == StringDecoder.Decode("ᒶᓢᒫᓊᓜᓎᒽᓘᓔᓎᓗ")))))
						{
							if(editor.Document.Language.SemanticParser is NamespaceAwareParser)
								((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(_editor.Document, curToken);
						}
					}
					IMemberListProvider data = null;
					if(curToken != null)
						data = curToken.SemanticParseData as IMemberListProvider;

					// The indexer flag picks the indexer member list instead of the normal one.
					// The list is shown only if the semantic data added entries, hiding any
					// visible info tip first.
					if(data != null)
					{
						if(indexer)
							data.PopulateIndexerMemberList(memberList);
						else
							data.PopulateMemberList(memberList);
					}

					if(memberList.Count > 0)
					{
						if(editor.IntelliPrompt.InfoTip.Visible)
							editor.IntelliPrompt.InfoTip.Hide();

						memberList.Show();
					}
				}
			}
		}
		
		private bool forceHide = false;
		/// <summary>
		/// Shift with the 9 key, or the open-bracket key without Shift, shows an info tip from the
		/// semantic data of the token before the caret, skipping whitespace. Shift with 0, or the
		/// close-bracket key, hides it. Typing a letter also hides the tip once forceHide is set.
		/// </summary>
		private void DocumentKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			SyntaxEditor editor = sender as SyntaxEditor;

			if(editor != null)
            {
			    if(e.Shift && e.KeyCode == Keys.D9) 
			    {
					int curOffset =  editor.SelectedView.Selection.EndOffset;
					TokenStream stream = _editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(curOffset - 1));
				    Token curToken = stream.Peek();

				    if(curToken.IsWhitespace)
				    {
                        stream.FindNonWhitespace(false);
					    curToken = stream.Peek();
				    }

					// On the Shift branch, semantic data is assigned lazily for one token key
					// only; the bracket branch also covers reserved-word tokens "%=" and "%#".
					if(curToken.SemanticParseData == null && curToken.Key == StringDecoder.Decode("ᒲᓍᓎᓗᓝᓒᓏᓒᓎᓛᒽᓘᓔᓎᓗ") && editor.Document.Language.SemanticParser is NamespaceAwareParser)
						((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(_editor.Document, curToken);

					IInfoTipPopulator data = null;
					if(curToken != null)
						data = curToken.SemanticParseData as IInfoTipPopulator;

					if(data != null)
					{
						editor.IntelliPrompt.InfoTip.Info.Clear();
                        
						data.PopulateInfoTip(editor.IntelliPrompt.InfoTip);
						
						// The tip is shown only when the populator added at least one entry.
						if(editor.IntelliPrompt.InfoTip.Info.Count > 0)
							editor.IntelliPrompt.InfoTip.Show(curOffset - 10);
					}
                }
				
				else if(e.Shift && e.KeyCode == Keys.D0) 
				{
					editor.IntelliPrompt.InfoTip.Hide();
				}
				else if(!e.Shift && e.KeyCode == Keys.OemOpenBrackets) 
				{
					int curOffset =  editor.SelectedView.Selection.EndOffset;
					TokenStream stream = _editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(curOffset - 1));
					Token curToken = stream.Peek();

					if(curToken.IsWhitespace)
					{
                        stream.FindNonWhitespace(false);
						curToken = stream.Peek();
					}

					if(curToken.SemanticParseData == null)
					{
						if(curToken.Key == StringDecoder.Decode("ᒲᓍᓎᓗᓝᓒᓏᓒᓎᓛᒽᓘᓔᓎᓗ") || 
							(curToken.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(curToken) == "%=" ||
                            (curToken.Key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ") && editor.Document.GetTokenText(curToken) == "%#")))
						{
							if(editor.Document.Language.SemanticParser is NamespaceAwareParser)
								((NamespaceAwareParser)editor.Document.Language.SemanticParser).AssignTokenData(_editor.Document, curToken);
						}
					}


					IInfoTipPopulator data = null;

					if(curToken != null)
						data = curToken.SemanticParseData as IInfoTipPopulator;

					if(data != null)
					{
						editor.IntelliPrompt.InfoTip.Info.Clear();

						data.PopulateInfoTip(editor.IntelliPrompt.InfoTip);

						if(editor.IntelliPrompt.InfoTip.Info.Count > 0)
							editor.IntelliPrompt.InfoTip.Show(curOffset - 10);
					}
				}
				else if(!e.Shift && e.KeyCode == Keys.OemCloseBrackets) 
				{
					editor.IntelliPrompt.InfoTip.Hide();
				}
                
				// hides the tool tip if the user starts to type
				if (forceHide && Char.IsLetter(Convert.ToChar(e.KeyCode)))
				{
					editor.IntelliPrompt.InfoTip.Hide();
					forceHide = false;
				}
			}
		}
		#endregion
	}
