/*
 * Runs find, replace, replace-all and mark-all against the editor of the main form's active
 * document, using the text boxes and check boxes of this window as input. The constructor loads
 * the saved options into the controls and fills the search text from the selection or from the
 * word at the caret. Each search handler first copies the controls back into the options object,
 * then calls the find-replace service of the editor's selected view, then brings the searched
 * document to the front, and finally reports a miss, the end of the document or a count in a
 * message box or the status bar. Any exception thrown by a search is reported as an invalid
 * expression. The Editor property looks up the active document again on each access, so every
 * operation works on whichever editor host is active at that moment.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;
using ActiproSoftware.WinUICore;

class FindReplaceDialog : System.Windows.Forms.Form {
	/// <summary>
	/// Supplies the active document, the document manager, document indexes and the status bar
	/// text.
	/// </summary>
	private MainForm mainForm;
	/// <summary>
	/// The host most recently resolved by Editor; SelectDocument compares the active document
	/// against this value.
	/// </summary>
	IEditorHost editorHost;
	/// <summary>
	/// Written from the controls before each operation and read into the controls once, at
	/// construction.
	/// </summary>
	private FindReplaceOptions findOptions;
	private System.Windows.Forms.TextBox findTextBox;
	private System.Windows.Forms.Button findNextButton;
	private System.Windows.Forms.Label findWhatLabel;
	private System.Windows.Forms.CheckBox regexCheckBox;
	private System.Windows.Forms.ComboBox regexCombo;
	private System.Windows.Forms.CheckBox matchCaseCheckBox;
	private System.Windows.Forms.CheckBox matchWholeWordCheckBox;
	private System.Windows.Forms.CheckBox searchUpCheckBox;
	private System.Windows.Forms.Button replaceButton;
	private System.Windows.Forms.Button replaceAllButton;
	private System.Windows.Forms.Button markAllButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Label replaceWithLabel;
	private System.Windows.Forms.TextBox replaceTextBox;
	private System.Windows.Forms.CheckBox markedTextOnlyCheckBox;
	private System.Windows.Forms.CheckBox hiddenCheckBox;
	private System.Windows.Forms.CheckBox selectionCheckBox;
	private System.Windows.Forms.Button regexButton;
	private System.Windows.Forms.Button specialButton;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public FindReplaceDialog(MainForm owner, IEditorHost editorHost, FindReplaceOptions options) {
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		this.mainForm = owner;
		this.editorHost = editorHost;
		this.findOptions = options;
		this.Owner = owner;

		// This is only an initial state, because the active document can change while the dialog
		// is open; the replace handlers check ReadOnly again on every click.
		replaceButton.Enabled = !Editor.Document.ReadOnly;
		replaceAllButton.Enabled = !Editor.Document.ReadOnly;
		owner.SetStatusText(@"Replace");

		// Index 0 is the standard regular expression entry, which RestoreFindOptionsFromValues
		// maps to RegularExpression; index 1 maps to Wildcard.
		regexCombo.SelectedIndex = 0;

		// This runs before the selection check below, so a selection or a word at the caret
		// overrides the saved find text.
		RestoreValuesFromFindOptions();

		// A non-empty selection wins. Otherwise the word at the selection's end offset is used,
		// and only if that word is non-empty, so an empty result leaves the restored text in
		// place.
		if (Editor.SelectedView.SelectedText.Length > 0)
			findTextBox.Text = Editor.SelectedView.SelectedText;
		else {
			if (Editor.Document.GetWordText(Editor.SelectedView.Selection.EndOffset).Length > 0)
				findTextBox.Text = Editor.Document.GetWordText(Editor.SelectedView.Selection.EndOffset);
		}
	}

	/// <summary>
	/// Gets the editor for this document.
	/// </summary>
	private SyntaxEditor Editor {
		get {
			// When the active document is not an editor host, the previously resolved host is kept
			// and its editor is returned.
			if (mainForm.GetActiveDocument() is IEditorHost) {
				editorHost = (IEditorHost)mainForm.GetActiveDocument();
			}

			return editorHost.Editor;
		}
	}

	/// <summary>
	/// Selects this document.
	/// </summary>
	private void SelectDocument() {
		// Activation happens only when some document is active and that document is not the host
		// that was just searched. Without this step, a search could change the selection in a
		// document that stays in the background.
		if ((mainForm.GetDocumentManager().ActiveDocument != null) && (mainForm.GetDocumentManager().ActiveDocument.Child != editorHost)) {
			int index = mainForm.IndexOfDocument(editorHost);

			mainForm.GetDocumentManager().Documents[index].Activate();
		}
	}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		// When disposing is false, only the base class runs; the component container is released
		// only on an explicit dispose.
		if( disposing ) {
			if(components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.findTextBox = new System.Windows.Forms.TextBox();
		this.findNextButton = new System.Windows.Forms.Button();
		this.findWhatLabel = new System.Windows.Forms.Label();
		this.regexCheckBox = new System.Windows.Forms.CheckBox();
		this.regexCombo = new System.Windows.Forms.ComboBox();
		this.matchCaseCheckBox = new System.Windows.Forms.CheckBox();
		this.matchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
		this.searchUpCheckBox = new System.Windows.Forms.CheckBox();
		this.replaceButton = new System.Windows.Forms.Button();
		this.replaceAllButton = new System.Windows.Forms.Button();
		this.markAllButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.replaceWithLabel = new System.Windows.Forms.Label();
		this.replaceTextBox = new System.Windows.Forms.TextBox();
		this.markedTextOnlyCheckBox = new System.Windows.Forms.CheckBox();
		this.hiddenCheckBox = new System.Windows.Forms.CheckBox();
		this.selectionCheckBox = new System.Windows.Forms.CheckBox();
		this.regexButton = new System.Windows.Forms.Button();
		this.specialButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// findTextBox
		// 
		this.findTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.findTextBox.Location = new System.Drawing.Point(101, 8);
		this.findTextBox.Name = "findTextBox";
		this.findTextBox.Size = new System.Drawing.Size(243, 20);
		this.findTextBox.TabIndex = 1;
		this.findTextBox.Text = "";
		this.findTextBox.TextChanged += new System.EventHandler(this.findTextBox_TextChanged);
		// 
		// findNextButton
		// 
		this.findNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.findNextButton.Location = new System.Drawing.Point(374, 8);
		this.findNextButton.Name = "findNextButton";
		this.findNextButton.TabIndex = 10;
		this.findNextButton.Text = "&Find Next";
		this.findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
		// 
		// findWhatLabel
		// 
		this.findWhatLabel.AutoSize = true;
		this.findWhatLabel.Location = new System.Drawing.Point(8, 10);
		this.findWhatLabel.Name = "findWhatLabel";
		this.findWhatLabel.Size = new System.Drawing.Size(56, 16);
		this.findWhatLabel.TabIndex = 0;
		this.findWhatLabel.Text = "Find &What:";
		// 
		// regexCheckBox
		// 
		this.regexCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.regexCheckBox.Location = new System.Drawing.Point(11, 126);
		this.regexCheckBox.Name = "regexCheckBox";
		this.regexCheckBox.Size = new System.Drawing.Size(45, 24);
		this.regexCheckBox.TabIndex = 7;
		this.regexCheckBox.Text = "&Regex";
		this.regexCheckBox.CheckedChanged += new System.EventHandler(this.regexCheckBox_CheckedChanged);
		// 
		// regexCombo
		// 
		this.regexCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.regexCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.regexCombo.Enabled = false;
		this.regexCombo.Items.AddRange(new object[] {
														"Standard Regular Expression",
														"Wildcard Expression"});
		this.regexCombo.Location = new System.Drawing.Point(58, 127);
		this.regexCombo.Name = "regexCombo";
		this.regexCombo.Size = new System.Drawing.Size(267, 21);
		this.regexCombo.TabIndex = 8;
		// 
		// matchCaseCheckBox
		// 
		this.matchCaseCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.matchCaseCheckBox.Location = new System.Drawing.Point(11, 60);
		this.matchCaseCheckBox.Name = "matchCaseCheckBox";
		this.matchCaseCheckBox.Size = new System.Drawing.Size(157, 24);
		this.matchCaseCheckBox.TabIndex = 4;
		this.matchCaseCheckBox.Text = "Match &case";
		// 
		// matchWholeWordCheckBox
		// 
		this.matchWholeWordCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.matchWholeWordCheckBox.Location = new System.Drawing.Point(11, 81);
		this.matchWholeWordCheckBox.Name = "matchWholeWordCheckBox";
		this.matchWholeWordCheckBox.Size = new System.Drawing.Size(157, 24);
		this.matchWholeWordCheckBox.TabIndex = 5;
		this.matchWholeWordCheckBox.Text = "Match &whole word";
		// 
		// searchUpCheckBox
		// 
		this.searchUpCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.searchUpCheckBox.Location = new System.Drawing.Point(11, 102);
		this.searchUpCheckBox.Name = "searchUpCheckBox";
		this.searchUpCheckBox.Size = new System.Drawing.Size(157, 24);
		this.searchUpCheckBox.TabIndex = 6;
		this.searchUpCheckBox.Text = "Search &up";
		// 
		// replaceButton
		// 
		this.replaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.replaceButton.Location = new System.Drawing.Point(374, 34);
		this.replaceButton.Name = "replaceButton";
		this.replaceButton.TabIndex = 11;
		this.replaceButton.Text = "&Replace";
		this.replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
		// 
		// replaceAllButton
		// 
		this.replaceAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.replaceAllButton.Location = new System.Drawing.Point(374, 61);
		this.replaceAllButton.Name = "replaceAllButton";
		this.replaceAllButton.TabIndex = 12;
		this.replaceAllButton.Text = "Replace &All";
		this.replaceAllButton.Click += new System.EventHandler(this.replaceAllButton_Click);
		// 
		// markAllButton
		// 
		this.markAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.markAllButton.Location = new System.Drawing.Point(374, 88);
		this.markAllButton.Name = "markAllButton";
		this.markAllButton.TabIndex = 13;
		this.markAllButton.Text = "Mark Al&l";
		this.markAllButton.Click += new System.EventHandler(this.markAllButton_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(374, 115);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.TabIndex = 14;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		// 
		// replaceWithLabel
		// 
		this.replaceWithLabel.AutoSize = true;
		this.replaceWithLabel.Location = new System.Drawing.Point(8, 36);
		this.replaceWithLabel.Name = "replaceWithLabel";
		this.replaceWithLabel.Size = new System.Drawing.Size(72, 16);
		this.replaceWithLabel.TabIndex = 2;
		this.replaceWithLabel.Text = "Re&place With:";
		// 
		// replaceTextBox
		// 
		this.replaceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.replaceTextBox.Location = new System.Drawing.Point(101, 33);
		this.replaceTextBox.Name = "replaceTextBox";
		this.replaceTextBox.Size = new System.Drawing.Size(243, 20);
		this.replaceTextBox.TabIndex = 3;
		this.replaceTextBox.Text = "";
		// 
		// markedTextOnlyCheckBox
		// 
		this.markedTextOnlyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.markedTextOnlyCheckBox.Checked = true;
		this.markedTextOnlyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
		this.markedTextOnlyCheckBox.Location = new System.Drawing.Point(203, 102);
		this.markedTextOnlyCheckBox.Name = "markedTextOnlyCheckBox";
		this.markedTextOnlyCheckBox.Size = new System.Drawing.Size(156, 24);
		this.markedTextOnlyCheckBox.TabIndex = 9;
		this.markedTextOnlyCheckBox.Text = "Replace m&arked text only";
		// 
		// hiddenCheckBox
		// 
		this.hiddenCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.hiddenCheckBox.Checked = true;
		this.hiddenCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
		this.hiddenCheckBox.Location = new System.Drawing.Point(203, 60);
		this.hiddenCheckBox.Name = "hiddenCheckBox";
		this.hiddenCheckBox.Size = new System.Drawing.Size(156, 24);
		this.hiddenCheckBox.TabIndex = 15;
		this.hiddenCheckBox.Text = "Search &hidden text";
		// 
		// selectionCheckBox
		// 
		this.selectionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
		this.selectionCheckBox.Location = new System.Drawing.Point(203, 81);
		this.selectionCheckBox.Name = "selectionCheckBox";
		this.selectionCheckBox.Size = new System.Drawing.Size(156, 24);
		this.selectionCheckBox.TabIndex = 16;
		this.selectionCheckBox.Text = "Search &in selection";
		// 
		// regexButton
		// 
		this.regexButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.regexButton.Enabled = false;
		this.regexButton.Location = new System.Drawing.Point(347, 8);
		this.regexButton.Name = "regexButton";
		this.regexButton.Size = new System.Drawing.Size(20, 20);
		this.regexButton.TabIndex = 17;
		this.regexButton.Text = "R";
		this.regexButton.Click += new System.EventHandler(this.regexButton_Click);
		// 
		// specialButton
		// 
		this.specialButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.specialButton.Enabled = false;
		this.specialButton.Location = new System.Drawing.Point(347, 33);
		this.specialButton.Name = "specialButton";
		this.specialButton.Size = new System.Drawing.Size(20, 20);
		this.specialButton.TabIndex = 18;
		this.specialButton.Text = "S";
		// 
		// FindReplaceDialog
		// 
		this.AcceptButton = this.findNextButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(457, 156);
		this.Controls.Add(this.specialButton);
		this.Controls.Add(this.regexButton);
		this.Controls.Add(this.hiddenCheckBox);
		this.Controls.Add(this.selectionCheckBox);
		this.Controls.Add(this.markedTextOnlyCheckBox);
		this.Controls.Add(this.replaceWithLabel);
		this.Controls.Add(this.findWhatLabel);
		this.Controls.Add(this.replaceTextBox);
		this.Controls.Add(this.findTextBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.markAllButton);
		this.Controls.Add(this.replaceAllButton);
		this.Controls.Add(this.replaceButton);
		this.Controls.Add(this.searchUpCheckBox);
		this.Controls.Add(this.matchWholeWordCheckBox);
		this.Controls.Add(this.matchCaseCheckBox);
		this.Controls.Add(this.regexCombo);
		this.Controls.Add(this.regexCheckBox);
		this.Controls.Add(this.findNextButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ReplaceForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Replace";
		this.ResumeLayout(false);

	}
	#endregion

	#region Private Methods

	/// <summary>
	/// This procedure fires when the form has closed.
	/// </summary>
	protected override void OnClosed(EventArgs e) {
		// Clears the status text set by the constructor and the handlers, then moves focus back to
		// the editor of the host that is active now.
		mainForm.SetStatusText(@"");
		this.Editor.Focus();
		base.OnClosed (e);
	}

	private void cancelButton_Click(object sender, System.EventArgs e) {
		this.Close();
	}

	/// <summary>
	/// Reports a wrap past the search start before it checks for zero matches, so the wrap message
	/// takes precedence when both hold. Reaching the end of the document only updates the status
	/// bar and does not stop the later checks.
	/// </summary>
	private void findNextButton_Click(object sender, System.EventArgs e) {
		RestoreFindOptionsFromValues();
		mainForm.SetStatusText(@"Find: [" + findOptions.FindText + @"]");

		try {
			FindReplaceResultSet results = Editor.SelectedView.FindReplace.Find(findOptions);

			SelectDocument();

			if (results.PastEndOfDocument) {
				mainForm.SetStatusText(@"Find reached end of document");
			}

			if (results.PastSearchStartOffset) {
				MessageBox.Show(this, @"Can not find ""Find What"" text in the current editor window or between current caret position and cursor position during the last search. Click Find Next to resume search from cursor position.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			} else if (results.Count == 0) {
				MessageBox.Show(this, @"Can not find ""Find What"" text in the current editor window.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		} catch (Exception) {
			MessageBox.Show(this, @"The expression you are trying to use is not valid.

The expression might be an illegal regular expression or wildcard expression.
The expression might use illegal wildcard expression syntax.
The expression length might be excessively long. 

Correct the expression and try the Find What text search again.",
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	private void findTextBox_TextChanged(object sender, System.EventArgs e) {
		// Keeps Find Next disabled while the search text is empty.
		findNextButton.Enabled = findTextBox.Text.Length > 0;
	}

	/// <summary>
	/// Marks every match in the selected view using the same options as Find Next. The marked-text
	/// check box selects which MarkAll overload is called, and the unchecked case passes the
	/// grammar error indicator type.
	/// </summary>
	private void markAllButton_Click(object sender, System.EventArgs e) {
		RestoreFindOptionsFromValues();

		try {
			FindReplaceResultSet results;

			if (markedTextOnlyCheckBox.Checked) {
				results = Editor.SelectedView.FindReplace.MarkAll(findOptions);
			} else {
				results = Editor.SelectedView.FindReplace.MarkAll(findOptions, typeof(GrammarErrorIndicator));
			}

			SelectDocument();

			if (results.Count == 0) {
				MessageBox.Show(this, @"Can not find ""Find What"" text in the current editor window.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		} catch (Exception) {
			MessageBox.Show(this, @"The expression you are trying to use is not valid.

The expression might be an illegal regular expression or wildcard expression.
The expression might use illegal wildcard expression syntax.
The expression length might be excessively long. 

Correct the expression and try the Find What text search again.",
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Marks the matches again in the editor that is active now.
	/// </summary>
	internal void SelectAllMatches()
	{
		// Reuses the Mark All handler, so this runs with the current control values and shows the
		// same messages.
		markAllButton_Click(this, EventArgs.Empty);
	}

	private void replaceButton_Click(object sender, System.EventArgs e) {
		RestoreFindOptionsFromValues();

		// ReadOnly is checked again here because the enabled state set in the constructor can be
		// stale after the active document changes.
		if (!Editor.Document.ReadOnly) {
			try {
				// Shows the status before the call, so the text stays visible even if Replace
				// throws.
				mainForm.SetStatusText(@"Replace: [" + findOptions.FindText + @"] with [" + findOptions.ReplaceText + @"]");
				FindReplaceResultSet results = Editor.SelectedView.FindReplace.Replace(findOptions);

				SelectDocument();

				if (results.PastEndOfDocument) {
					mainForm.SetStatusText(@"Replace reached end of document");
				}

				if (results.Count == 0) {
					MessageBox.Show(this, @"Can not find ""Find What"" text in the current editor window.", 
						Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			} catch (Exception) {
				MessageBox.Show(this, @"The expression you are trying to use is not valid.

The expression might be an illegal regular expression or wildcard expression.
The expression might use illegal wildcard expression syntax.
The expression length might be excessively long. 

Correct the expression and try the Find What text search again.",
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} else {
			MessageBox.Show(this, @"Can not replace text in a read-only editor window.", 
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Replace All reports either a miss or the number of replacements; a count of 3, for example,
	/// shows "3 occurrence(s) replaced."
	/// </summary>
	private void replaceAllButton_Click(object sender, System.EventArgs e) {
		RestoreFindOptionsFromValues();

		if (!Editor.Document.ReadOnly) {
			try {
				FindReplaceResultSet results = Editor.SelectedView.FindReplace.ReplaceAll(findOptions);

				SelectDocument();

				if (results.Count == 0) {
					MessageBox.Show(this, @"Can not find ""Find What"" text in the current editor window.", 
						Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				} else {
					MessageBox.Show(this, results.Count + @" occurrence(s) replaced.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			} catch (Exception) {
				MessageBox.Show(this, @"The expression you are trying to use is not valid.

The expression might be an illegal regular expression or wildcard expression.
The expression might use illegal wildcard expression syntax.
The expression length might be excessively long. 

Correct the expression and try the Find What text search again.",
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} else {
			MessageBox.Show(this, @"Can not replace text in a read-only editor window.", 
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

	}

	private void regexCheckBox_CheckedChanged(object sender, System.EventArgs e) {
		// The regex helper button and the syntax combo are only meaningful while regex search is
		// on.
		regexButton.Enabled = regexCheckBox.Checked;
		regexCombo.Enabled = regexCheckBox.Checked;
	}

	/// <summary>
	/// Must run before every search, because the find-replace calls read only findOptions and never
	/// the controls.
	/// </summary>
	private void RestoreFindOptionsFromValues() {
		findOptions.FindText = findTextBox.Text;
		findOptions.ReplaceText = replaceTextBox.Text;
		findOptions.MatchCase = matchCaseCheckBox.Checked;
		findOptions.MatchWholeWord = matchWholeWordCheckBox.Checked;
		findOptions.SearchHiddenText = hiddenCheckBox.Checked;
		findOptions.SearchInSelection = selectionCheckBox.Checked;
		findOptions.SearchUp = searchUpCheckBox.Checked;
		// An unchecked Regex box always gives Normal, whatever the combo shows. With the box
		// checked, index 0 gives RegularExpression and index 1 gives Wildcard.
		findOptions.SearchType = regexCheckBox.Checked ? 
			(regexCombo.SelectedIndex == 0 ? FindReplaceSearchType.RegularExpression : FindReplaceSearchType.Wildcard) : 
			FindReplaceSearchType.Normal;
	}

	/// <summary>
	/// Restores only the texts and the case, whole-word and direction flags; every other control
	/// keeps its designer default.
	/// </summary>
	private void RestoreValuesFromFindOptions() {
		findTextBox.Text = findOptions.FindText;
		replaceTextBox.Text = findOptions.ReplaceText;
		matchCaseCheckBox.Checked = findOptions.MatchCase;
		matchWholeWordCheckBox.Checked = findOptions.MatchWholeWord;
		searchUpCheckBox.Checked = findOptions.SearchUp;
	}

	/// <summary>
	/// Builds a pop-up of syntax snippets that matches the expression type selected in the combo.
	/// Each item carries its snippet as the last constructor argument, and AddMenuClick reads it
	/// back as Tag.
	/// </summary>
	private void regexButton_Click(object sender, System.EventArgs e) {
		ActiproSoftware.WinUICore.OwnerDrawContextMenu menu = new OwnerDrawContextMenu();

		if (regexCombo.SelectedIndex == 0) {
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Any Single Character", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"."));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Start Of Line", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"^"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"End Of Line", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"$"));
			menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Character Class [Range]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "[]"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Negated Class [^Range]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"[^]"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Non-Printable Character [CharCode]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"\"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Tagged Expression Start [Expression]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "()"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Tagged Expression End", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "\\"));
			menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Single Character Repetition", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "*"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Single or No Repetition", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "?"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Bracketed Repetition", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "{}"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Escape Character", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"\"));
		} else {
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Any Single Character", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "?"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Zero or More Characters", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "*"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Character Class [Range]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, "[]"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Negated Class [^Range]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"[^]"));
			menu.MenuItems.Add(new OwnerDrawMenuItem(@"Non-Printable Character [CharCode]", -1, new System.EventHandler(this.AddMenuClick), System.Windows.Forms.Shortcut.None, @"\"));
		}

		// Opens the menu at the button's top-right corner, measured in the button's client
		// coordinates.
		menu.Show(regexButton, new System.Drawing.Point(regexButton.ClientRectangle.Right, regexButton.ClientRectangle.Top));
	}

	private void AddMenuClick(object sender, System.EventArgs e) {
		// Replaces the current selection in the find box with the item's Tag, or inserts the Tag
		// at the caret when nothing is selected. For example, "[]" inserts both brackets at once.
		findTextBox.SelectedText = ((OwnerDrawMenuItem)sender).Tag.ToString();
	}

	#endregion
}
