/*
 * A dialog that edits highlighting styles and background colors for an editor's language and its
 * child languages. The constructor gathers the languages, de-duplicated by key, into parallel
 * arrays of languages, background colors and cloned styles, so all edits land on copies. Choosing
 * a language fills the style list. Choosing a style or changing any style control goes through
 * UpdateHighlightingStyleControls, which writes the controls into the previously shown clone and
 * then loads the new one. Only OK writes the copies to configuration, saves it and reapplies it to
 * the editor's language; Cancel has no handler, so the copies are dropped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

using CodeSmith.Studio;

internal class SyntaxStyleEditorForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Editor whose language receives the result on OK; its back color and fonts also drive the
	/// preview.
	/// </summary>
	private ActiproSoftware.SyntaxEditor.SyntaxEditor _activeSyntaxEditor;

	/// <summary>
	/// Parallel to _backgroundColors and _languageStyles: index i in each, and item i in the
	/// language combo box, all refer to the same language.
	/// </summary>
	private ActiproSoftware.SyntaxEditor.SyntaxLanguage[] _languages;
	private Color[] _backgroundColors;
	private ActiproSoftware.SyntaxEditor.HighlightingStyle[][] _languageStyles;
	/// <summary>
	/// Set while controls are being loaded from a style, so their change events do not write
	/// half-loaded values back.
	/// </summary>
	private bool _isUpdatingControls;
	/// <summary>
	/// Clone currently shown in the controls; control values are copied into it before the
	/// selection moves on.
	/// </summary>
	private ActiproSoftware.SyntaxEditor.HighlightingStyle _lastHighlightingStyle;
	private System.Windows.Forms.Label backColorLabel;
	private System.Windows.Forms.Label foreColorLabel;
	private System.Windows.Forms.CheckBox boldCheckBox;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.ListBox styleListBox;
	private System.Windows.Forms.Label styleLabel;
	private System.Windows.Forms.ComboBox languageComboBox;
	private System.Windows.Forms.CheckBox italicCheckBox;
	private ColorPickerControl backColorColorPicker;
	private ColorPickerControl foreColorColorPicker;
	private System.Windows.Forms.Label languageLabel;
	private System.Windows.Forms.CheckBox underlineCheckBox;
	private TextStylePreview sampleTextPreview;
	private System.Windows.Forms.Label languageBackColorLabel;
	private ColorPickerControl languageBackColorPicker;
	private System.Windows.Forms.Label codeLabel;
	private ColorPickerControl codeColor;
	private System.ComponentModel.Container components = null;

	public SyntaxStyleEditorForm(ActiproSoftware.SyntaxEditor.SyntaxEditor editor)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		_activeSyntaxEditor = editor;

		ArrayList languages = new ArrayList();
		ArrayList languageKeys = new ArrayList();
		ArrayList backgroundColors = new ArrayList();

		// The code background picker starts from the configured value and has no change handler;
		// it is only read on OK.
		this.codeColor.Color = CodeSmith.Studio.Configuration.FromWebColor(CodeSmith.Studio.Configuration.GetConfiguration().TemplateCodeBackColor);

		// The document's own language is always index 0, which the combo box selects at the end.
		languageKeys.Add(editor.Document.Language.Key);
		languages.Add(editor.Document.Language);
		backgroundColors.Add(editor.Document.Language.BackColor);

		// Add all child languages
		for (int i = 0, len = editor.Document.Language.ChildLanguages.Count; i < len; i++)
		{
			ActiproSoftware.SyntaxEditor.SyntaxLanguage language = editor.Document.Language.ChildLanguages[i];

			// A child whose key was already seen, including the root's key, is skipped; children
			// keyed A, B, A give [root, A, B].
			if (!languageKeys.Contains(language.Key))
			{
				languageKeys.Add(language.Key);
				languages.Add(language);
				backgroundColors.Add(language.BackColor);
			}
		}

		// Convert to right types
		_languages = (ActiproSoftware.SyntaxEditor.SyntaxLanguage[])languages.ToArray(typeof(ActiproSoftware.SyntaxEditor.SyntaxLanguage));
		_backgroundColors = (Color[])backgroundColors.ToArray(typeof(Color));

		// Create an array for all styles of all available languages
		_languageStyles = new ActiproSoftware.SyntaxEditor.HighlightingStyle[_languages.Length][];

		// Iterate through languages in document
		for (int i = 0; i < _languages.Length; i++)
		{
			ActiproSoftware.SyntaxEditor.SyntaxLanguage language = _languages[i];
			// Keys are unique and the combo box starts empty, so this check always passes and
			// combo index i stays equal to array index i.
			if (!this.languageComboBox.Items.Contains(language.Key))
			{
				// Add language to combo box
				this.languageComboBox.Items.Add(language.Key);

				// Create an array for all styles of the current language
				_languageStyles[i] = new ActiproSoftware.SyntaxEditor.HighlightingStyle[language.HighlightingStyles.Count];

				// Iterate through all styles of the current language
				for (int j = 0; j < language.HighlightingStyles.Count; j++)
				{
					// Editing a clone keeps the live language untouched until OK; the Tag is set
					// from the original explicitly.
					_languageStyles[i][j] = language.HighlightingStyles[j].Clone();
					_languageStyles[i][j].Tag = language.HighlightingStyles[j].Tag;
				}
			}
		}

		// Changing the index from -1 to 0 raises SelectedIndexChanged, which fills the style list
		// for the root language.
		this.languageComboBox.SelectedIndex = 0;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.backColorColorPicker = new ColorPickerControl();
		this.foreColorColorPicker = new ColorPickerControl();
		this.backColorLabel = new System.Windows.Forms.Label();
		this.foreColorLabel = new System.Windows.Forms.Label();
		this.boldCheckBox = new System.Windows.Forms.CheckBox();
		this.italicCheckBox = new System.Windows.Forms.CheckBox();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.sampleTextPreview = new ActiproSoftware.SyntaxEditor.TextStylePreview();
		this.styleListBox = new System.Windows.Forms.ListBox();
		this.styleLabel = new System.Windows.Forms.Label();
		this.languageComboBox = new System.Windows.Forms.ComboBox();
		this.languageLabel = new System.Windows.Forms.Label();
		this.underlineCheckBox = new System.Windows.Forms.CheckBox();
		this.languageBackColorLabel = new System.Windows.Forms.Label();
		this.languageBackColorPicker = new ColorPickerControl();
		this.codeLabel = new System.Windows.Forms.Label();
		this.codeColor = new ColorPickerControl();
		this.SuspendLayout();
		// 
		// backColorColorPicker
		// 
		this.backColorColorPicker.BackColor = System.Drawing.SystemColors.Window;
		this.backColorColorPicker.Color = System.Drawing.Color.Red;
		this.backColorColorPicker.Location = new System.Drawing.Point(220, 184);
		this.backColorColorPicker.Name = StringDecoder.Decode("ᓋᓊᓌᓔᒬᓘᓕᓘᓛᒫᓞᓝᓝᓘᓗ");
		this.backColorColorPicker.Size = new System.Drawing.Size(112, 21);
		this.backColorColorPicker.TabIndex = 5;
		this.backColorColorPicker.ColorChanged += new System.EventHandler(this.backColorColorPicker_ColorChanged);
		// 
		// foreColorColorPicker
		// 
		this.foreColorColorPicker.BackColor = System.Drawing.SystemColors.Window;
		this.foreColorColorPicker.Color = System.Drawing.Color.IndianRed;
		this.foreColorColorPicker.Location = new System.Drawing.Point(220, 136);
		this.foreColorColorPicker.Name = StringDecoder.Decode("ᓏᓘᓛᓎᒬᓘᓕᓘᓛᒫᓞᓝᓝᓘᓗ");
		this.foreColorColorPicker.Size = new System.Drawing.Size(112, 21);
		this.foreColorColorPicker.TabIndex = 4;
		this.foreColorColorPicker.ColorChanged += new System.EventHandler(this.foreColorColorPicker_ColorChanged);
		// 
		// backColorLabel
		// 
		this.backColorLabel.AutoSize = true;
		this.backColorLabel.Location = new System.Drawing.Point(220, 168);
		this.backColorLabel.Name = "backColorLabel";
		this.backColorLabel.Size = new System.Drawing.Size(92, 16);
		this.backColorLabel.TabIndex = 4;
		this.backColorLabel.Text = StringDecoder.Decode("ᒲᓝᓎᓖᒉᓋᓊᓌᓔᓐᓛᓘᓞᓗᓍᒣ");
		// 
		// foreColorLabel
		// 
		this.foreColorLabel.AutoSize = true;
		this.foreColorLabel.Location = new System.Drawing.Point(220, 120);
		this.foreColorLabel.Name = "foreColorLabel";
		this.foreColorLabel.Size = new System.Drawing.Size(87, 16);
		this.foreColorLabel.TabIndex = 5;
		this.foreColorLabel.Text = StringDecoder.Decode("ᒲᓝᓎᓖᒉᓏᓘᓛᓎᓐᓛᓘᓞᓗᓍᒣ");
		// 
		// boldCheckBox
		// 
		this.boldCheckBox.Location = new System.Drawing.Point(220, 208);
		this.boldCheckBox.Name = "boldCheckBox";
		this.boldCheckBox.Size = new System.Drawing.Size(64, 24);
		this.boldCheckBox.TabIndex = 6;
		this.boldCheckBox.Text = "Bold";
		this.boldCheckBox.CheckedChanged += new System.EventHandler(this.boldCheckBox_CheckedChanged);
		// 
		// italicCheckBox
		// 
		this.italicCheckBox.Location = new System.Drawing.Point(220, 224);
		this.italicCheckBox.Name = "italicCheckBox";
		this.italicCheckBox.Size = new System.Drawing.Size(64, 24);
		this.italicCheckBox.TabIndex = 7;
		this.italicCheckBox.Text = "Italic";
		this.italicCheckBox.CheckedChanged += new System.EventHandler(this.italicCheckBox_CheckedChanged);
		// 
		// okButton
		// 
		this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.okButton.Location = new System.Drawing.Point(177, 311);
		this.okButton.Name = "okButton";
		this.okButton.TabIndex = 9;
		this.okButton.Text = "OK";
		this.okButton.Click += new System.EventHandler(this.okButton_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Location = new System.Drawing.Point(257, 311);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.TabIndex = 10;
		this.cancelButton.Text = "Cancel";
		// 
		// sampleTextPreview
		// 
		this.sampleTextPreview.Font = new System.Drawing.Font(StringDecoder.Decode("ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ"), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.sampleTextPreview.Location = new System.Drawing.Point(12, 264);
		this.sampleTextPreview.Name = StringDecoder.Decode("ᓜᓊᓖᓙᓕᓎᒵᓊᓋᓎᓕ");
		this.sampleTextPreview.Size = new System.Drawing.Size(320, 42);
		this.sampleTextPreview.TabIndex = 11;
		// 
		// styleListBox
		// 
		this.styleListBox.DisplayMember = StringDecoder.Decode("ᒴᓎᓢ");
		this.styleListBox.Location = new System.Drawing.Point(12, 56);
		this.styleListBox.Name = "styleListBox";
		this.styleListBox.Size = new System.Drawing.Size(184, 199);
		this.styleListBox.TabIndex = 1;
		this.styleListBox.SelectedIndexChanged += new System.EventHandler(this.styleListBox_SelectedIndexChanged);
		// 
		// styleLabel
		// 
		this.styleLabel.AutoSize = true;
		this.styleLabel.Location = new System.Drawing.Point(12, 40);
		this.styleLabel.Name = StringDecoder.Decode("ᓕᓊᓋᓎᓕᒛ");
		this.styleLabel.Size = new System.Drawing.Size(75, 16);
		this.styleLabel.TabIndex = 13;
		this.styleLabel.Text = StringDecoder.Decode("ᒭᓒᓜᓙᓕᓊᓢᒉᓒᓝᓎᓖᓜᒣ");
		// 
		// languageComboBox
		// 
		this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.languageComboBox.Location = new System.Drawing.Point(76, 11);
		this.languageComboBox.Name = StringDecoder.Decode("ᓕᓊᓗᓐᓞᓊᓐᓎᒭᓛᓘᓙᒭᓘᓠᓗᒵᓒᓜᓝ");
		this.languageComboBox.Size = new System.Drawing.Size(256, 21);
		this.languageComboBox.TabIndex = 0;
		this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
		// 
		// languageLabel
		// 
		this.languageLabel.AutoSize = true;
		this.languageLabel.Location = new System.Drawing.Point(12, 15);
		this.languageLabel.Name = StringDecoder.Decode("ᓕᓊᓋᓎᓕᒜ");
		this.languageLabel.Size = new System.Drawing.Size(60, 16);
		this.languageLabel.TabIndex = 14;
		this.languageLabel.Text = StringDecoder.Decode("ᒵᓊᓗᓐᓞᓊᓐᓎᓜ");
		// 
		// underlineCheckBox
		// 
		this.underlineCheckBox.Location = new System.Drawing.Point(220, 240);
		this.underlineCheckBox.Name = "underlineCheckBox";
		this.underlineCheckBox.TabIndex = 8;
		this.underlineCheckBox.Text = "Underline";
		this.underlineCheckBox.CheckedChanged += new System.EventHandler(this.underlineCheckBox_CheckedChanged);
		// 
		// languageBackColorLabel
		// 
		this.languageBackColorLabel.AutoSize = true;
		this.languageBackColorLabel.Location = new System.Drawing.Point(220, 80);
		this.languageBackColorLabel.Name = StringDecoder.Decode("ᓕᓊᓋᓎᓕᒚ");
		this.languageBackColorLabel.Size = new System.Drawing.Size(120, 16);
		this.languageBackColorLabel.TabIndex = 17;
		this.languageBackColorLabel.Text = StringDecoder.Decode("ᒵᓊᓗᓐᓞᓊᓐᓎᒉᓋᓊᓌᓔᓐᓛᓘᓞᓗᓍᒣ");
		// 
		// languageBackColorPicker
		// 
		this.languageBackColorPicker.BackColor = System.Drawing.SystemColors.Window;
		this.languageBackColorPicker.Color = System.Drawing.Color.IndianRed;
		this.languageBackColorPicker.Location = new System.Drawing.Point(220, 96);
		this.languageBackColorPicker.Name = StringDecoder.Decode("ᓕᓊᓗᓐᓞᓊᓐᓎᒫᓊᓌᓔᒬᓘᓕᓘᓛᒫᓞᓝᓝᓘᓗ");
		this.languageBackColorPicker.Size = new System.Drawing.Size(112, 21);
		this.languageBackColorPicker.TabIndex = 3;
		this.languageBackColorPicker.ColorChanged += new System.EventHandler(this.languageBackColorPicker_ColorChanged);
		// 
		// codeLabel
		// 
		this.codeLabel.AutoSize = true;
		this.codeLabel.Location = new System.Drawing.Point(220, 40);
		this.codeLabel.Name = StringDecoder.Decode("ᓕᓊᓋᓎᓕᒝ");
		this.codeLabel.Size = new System.Drawing.Size(117, 16);
		this.codeLabel.TabIndex = 19;
		this.codeLabel.Text = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒉᓋᓊᓌᓔᓐᓛᓘᓞᓗᓍᒣ");
		// 
		// codeColor
		// 
		this.codeColor.BackColor = System.Drawing.SystemColors.Window;
		this.codeColor.Color = System.Drawing.Color.IndianRed;
		this.codeColor.Location = new System.Drawing.Point(220, 56);
		this.codeColor.Name = StringDecoder.Decode("ᓝᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒬᓘᓕᓘᓛ");
		this.codeColor.Size = new System.Drawing.Size(112, 21);
		this.codeColor.TabIndex = 2;
		// 
		// SyntaxStyleEditorForm
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(343, 340);
		this.Controls.Add(this.codeLabel);
		this.Controls.Add(this.codeColor);
		this.Controls.Add(this.languageBackColorLabel);
		this.Controls.Add(this.languageBackColorPicker);
		this.Controls.Add(this.underlineCheckBox);
		this.Controls.Add(this.languageLabel);
		this.Controls.Add(this.styleLabel);
		this.Controls.Add(this.foreColorLabel);
		this.Controls.Add(this.backColorLabel);
		this.Controls.Add(this.languageComboBox);
		this.Controls.Add(this.styleListBox);
		this.Controls.Add(this.sampleTextPreview);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.italicCheckBox);
		this.Controls.Add(this.boldCheckBox);
		this.Controls.Add(this.foreColorColorPicker);
		this.Controls.Add(this.backColorColorPicker);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "StyleEditorForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringDecoder.Decode("ᒱᓒᓐᓑᓕᓒᓐᓑᓝᓒᓗᓐᒉᒼᓝᓢᓕᓎᒉᒮᓍᓒᓝᓘᓛ");
		this.ResumeLayout(false);

	}
	#endregion

	#region Class event handling methods

	private void boldCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateHighlightingStyleControls();
	}

	private void italicCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateHighlightingStyleControls();
	}

	private void languageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Clear the list box and add all styles to it
		_lastHighlightingStyle = null;
		// Clearing _lastHighlightingStyle first stops the new language's first style from being
		// overwritten with the old language's control values.
		this.styleListBox.Items.Clear();
		// The list holds the clones themselves, so the selected item is the object later edits
		// modify.
		foreach (ActiproSoftware.SyntaxEditor.HighlightingStyle style in _languageStyles[this.languageComboBox.SelectedIndex])
		{
			this.styleListBox.Items.Add(style);
		}

		this.languageBackColorPicker.Color = _backgroundColors[this.languageComboBox.SelectedIndex];

		// Select the first item in the list box
		this.styleListBox.SelectedIndex = 0;
	}

	private void okButton_Click(object sender, System.EventArgs e)
	{
		// Suspend the language while updating
		this._activeSyntaxEditor.Document.Language.IsUpdating = true;

		// Every language's background and every cloned style is written to configuration by
		// language key, changed or not.
		for (int i = 0; i < _languages.Length; i++)
		{
			// Update the language's background color
			CodeSmith.Studio.Configuration.GetConfiguration().UpdateLanguageBackgroundColor(new CodeSmith.Studio.LanguageBackgroundColor(_languages[i].Key, _backgroundColors[i]));

			foreach (ActiproSoftware.SyntaxEditor.HighlightingStyle style in _languageStyles[i])
			{
				CodeSmith.Studio.Configuration.GetConfiguration().UpdateLanguageStyle(new CodeSmith.Studio.LanguageStyle(_languages[i].Key, style));
			}
		}

		// An empty color is stored as one fixed decoded string; any other color has its R, G and B
		// passed in that order to a decoded format string.
		CodeSmith.Studio.Configuration.GetConfiguration().TemplateCodeBackColor = this.codeColor.Color.IsEmpty ? StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝ") : string.Format(StringDecoder.Decode("ᒌᓤᒙᒣᓁᒛᓦᓤᒚᒣᓁᒛᓦᓤᒛᒣᓁᒛᓦ"), codeColor.Color.R, codeColor.Color.G, codeColor.Color.B);
		CodeSmith.Studio.Configuration.GetConfiguration().Save();

		CodeSmith.Studio.SyntaxLanguageManager.ApplyConfiguration(_activeSyntaxEditor.Document.Language);

		// An ObjectDisposedException while releasing updating mode is caught and ignored.
		try
		{
			this._activeSyntaxEditor.Document.Language.IsUpdating = false;
		}
		catch(System.ObjectDisposedException)
		{
		}
	}

	private void styleListBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.UpdateHighlightingStyleControls();
	}

	#endregion

	#region UpdateControls methods

	/// <summary>
	/// Updates a HighlightingStyle based on the settings of the various controls.
	/// </summary>
	private void UpdateHighlightingStyleControls()
	{
		// Loading values below sets the check boxes and pickers, whose change events call back
		// here; the flag makes those calls return at once.
		if (_isUpdatingControls) return;

		// If we have a current style, update it
		if (_lastHighlightingStyle != null)
		{
			_lastHighlightingStyle.ForeColor = this.foreColorColorPicker.Color;
			_lastHighlightingStyle.BackColor = this.backColorColorPicker.Color;
			_lastHighlightingStyle.Bold = this.boldCheckBox.Checked;
			_lastHighlightingStyle.Italic = this.italicCheckBox.Checked;
			_lastHighlightingStyle.Underline = this.underlineCheckBox.Checked;
		}

		// Get the current style
		if (this.styleListBox.SelectedIndex == -1) return;

		_isUpdatingControls = true;
		_lastHighlightingStyle = (ActiproSoftware.SyntaxEditor.HighlightingStyle)(this.styleListBox.SelectedItem);
		this.foreColorColorPicker.Color = _lastHighlightingStyle.ForeColor;
		this.backColorColorPicker.Color = _lastHighlightingStyle.BackColor;
		this.boldCheckBox.Checked = _lastHighlightingStyle.Bold;
		this.italicCheckBox.Checked = _lastHighlightingStyle.Italic;
		this.underlineCheckBox.Checked = _lastHighlightingStyle.Underline;

		// Update the sample text preview
		this.sampleTextPreview.SuspendPainting();
		// An empty back color means the style sets none, so the preview falls back to the editor's
		// background.
		this.sampleTextPreview.BackColor = (_lastHighlightingStyle.BackColor == Color.Empty ? this._activeSyntaxEditor.BackColor : _lastHighlightingStyle.BackColor);
		this.sampleTextPreview.ForeColor = _lastHighlightingStyle.ForeColor;
		this.sampleTextPreview.Font = this._activeSyntaxEditor.GetFont(_lastHighlightingStyle);
		this.sampleTextPreview.ResumePainting();
		_isUpdatingControls = false;
	}

	/// <summary>
	/// Stored straight into the current language's slot and written to configuration only on OK.
	/// </summary>
	private void languageBackColorPicker_ColorChanged(object sender, EventArgs e)
	{
		this._backgroundColors[this.languageComboBox.SelectedIndex] = this.languageBackColorPicker.Color;
	}

	private void backColorColorPicker_ColorChanged(object sender, EventArgs e)
	{
		 UpdateHighlightingStyleControls();
	}

	private void foreColorColorPicker_ColorChanged(object sender, EventArgs e)
	{
		UpdateHighlightingStyleControls();
	}

	private void underlineCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateHighlightingStyleControls();
	}

	#endregion
}
