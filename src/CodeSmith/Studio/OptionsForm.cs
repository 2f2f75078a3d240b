/*
 * Shows a modal options dialog for the studio's editor and general settings. The constructor fills
 * the font list and then copies the main form's current configuration into the controls through
 * SetOptions. The OK button's Click runs ApplyOptions, which writes every control back into that
 * configuration. It also writes the file-association flag into the separate global GUI
 * configuration, saves both, and asks the main form to re-apply settings. Cancel has no handler,
 * so nothing is written. Restore Defaults only refills the controls, so nothing is saved until OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting;
using CodeSmith.Studio;

namespace CodeSmith.Studio
{
    internal class OptionsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupGeneral;
        private System.Windows.Forms.ComboBox fontComboBox;
        private System.Windows.Forms.Label fontLabel;
        private System.Windows.Forms.ComboBox fontSizeComboBox;
        private System.Windows.Forms.Label fontSizeLabel;
        private System.Windows.Forms.CheckBox convertTabsCheckBox;
        private System.Windows.Forms.NumericUpDown charsInTabNumericUpDown;
        private System.Windows.Forms.Label charsInTabLabel;
        private System.Windows.Forms.CheckBox showLineNumbersCheckBox;
        private System.Windows.Forms.CheckBox bracketMatchingCheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox closeStartPageCheckBox;
        private System.Windows.Forms.Label codeBehindOptionsSettingLabel;
        private System.Windows.Forms.RadioButton promptToOpenCodeBehindRadioButton;
        private System.Windows.Forms.RadioButton neverOpenCodeBehindRadioButton;
        private System.Windows.Forms.RadioButton alwaysOpenCodeBehindRadioButton;
        private System.Windows.Forms.CheckBox autoCopyOutputToClipboardCheckBox;
        private System.Windows.Forms.CheckBox outliningCheckBox;
        private System.Windows.Forms.CheckBox highlightTargetLanguageCheckBox;
        private System.Windows.Forms.CheckBox outlineTargetLanguageCheckBox;
        private System.Windows.Forms.CheckBox highlightCurrentLineCheckBox;
        private System.Windows.Forms.CheckBox indentationGuidesCheckBox;
        private System.Windows.Forms.CheckBox modificationMarkersCheckBox;
        private System.Windows.Forms.CheckBox autoCollapseRegionStartsCheckBox;
        private System.Windows.Forms.CheckBox autoSaveOnCompileCheckBox;
        private System.Windows.Forms.Button loadDefaultsButton;
        private System.Windows.Forms.CheckBox semanticInformationCheckBox;
        private System.Windows.Forms.CheckBox autoListCheckBox;
        private System.Windows.Forms.CheckBox autoListSummariesCheckBox;
        private System.Windows.Forms.Button addFileAssociationsButton;
        private System.Windows.Forms.CheckBox checkFileAssociationsCheckBox;
        private System.Windows.Forms.CheckBox enableCompiledSourceCodeCheckBox;
        private System.Windows.Forms.CheckBox editStandardOutputCheckBox;
        private System.Windows.Forms.Button viewCompilerTraceButton;
        private System.Windows.Forms.CheckBox showStartPageOnStartupCheckBox;
        private System.Windows.Forms.CheckBox displaySplashScreenOnStartupCheckBox;
        private System.Windows.Forms.CheckBox unicodeCheckBox;
		/// <summary>
		/// Owning main form, set once in the constructor. Every read and write of settings goes
		/// through its CurrentConfiguration().
		/// </summary>
		private CodeSmith.Studio.MainForm m_studio = null;
		/// <summary>
		/// Never assigned in the code shown, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionsForm(CodeSmith.Studio.MainForm mainForm)
		{
			InitializeComponent();
			
			this.m_studio = mainForm;

			// The font names must be in the list before SetOptions runs, because SetOptions
			// selects the font by looking up its name among these items.
			foreach(System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
				fontComboBox.Items.Add(family.Name);

			// Controls start from the live configuration object, not a copy, so the dialog
			// reflects any unsaved in-memory changes.
			SetOptions(this.GetMainForm().CurrentConfiguration());
		}

		public CodeSmith.Studio.MainForm GetMainForm()
		{
			return m_studio;
		}

		/// <summary>
		/// Only moves values from config into controls and never writes config back. Restore
		/// Defaults can call it with a default configuration without touching saved settings.
		/// </summary>
		private void SetOptions(CodeSmith.Studio.Configuration config)
		{
			// Any option other than AlwaysOpen or NeverOpen falls through to the prompt button.
			if(config.CodeBehindOpenOption == CodeBehindOpenOptions.AlwaysOpen)
				this.alwaysOpenCodeBehindRadioButton.Checked = true;
			else if(config.CodeBehindOpenOption == CodeBehindOpenOptions.NeverOpen)
				this.neverOpenCodeBehindRadioButton.Checked = true;
			else
				this.promptToOpenCodeBehindRadioButton.Checked = true;
	
			this.closeStartPageCheckBox.Checked = config.CloseStartPageOnFileOpen;
			
			// The outline-target-language box is set after the two boxes it depends on, then the
			// outlining handler runs once, so the box is cleared and disabled unless outlining and
			// target-language highlighting are both on.
			this.bracketMatchingCheckBox.Checked = config.BracketMatching;
			// These assignments fire their CheckedChanged handlers only when the value actually
			// changes. The explicit handler call below is what guarantees the dependent box's
			// state.
			this.outliningCheckBox.Checked = config.Outlining;
			this.highlightTargetLanguageCheckBox.Checked = config.HighlightTargetLanguage;
			this.outlineTargetLanguageCheckBox.Checked = config.OutlineTargetLanguage;
			this.outliningCheckBox_CheckedChanged(this, System.EventArgs.Empty);
			this.showLineNumbersCheckBox.Checked = config.ShowLineNumbers;
			this.autoSaveOnCompileCheckBox.Checked = config.AutoSaveOnCompile;
			this.autoCopyOutputToClipboardCheckBox.Checked = config.AutoCopyOutputToClipboard;
			this.convertTabsCheckBox.Checked = config.ConvertTabsToSpaces;
			// NumericUpDown is limited to 1–10 in InitializeComponent, and a Value outside that
			// range makes the setter throw ArgumentOutOfRangeException. CharsInTab must therefore
			// be in that range.
			this.charsInTabNumericUpDown.Value = Convert.ToDecimal(config.CharsInTab);
			// IndexOf returns -1 for a font that is not installed. Assigning -1 clears the
			// selection, and the fallback at the end of this method fixes that.
			this.fontComboBox.SelectedIndex = this.fontComboBox.Items.IndexOf(config.EditorFontName);
			// Matching uses the size's text form. A size whose ToString() is not exactly one of
			// the list items yields -1 here and is replaced by the first item below.
			this.fontSizeComboBox.SelectedIndex = this.fontSizeComboBox.Items.IndexOf(config.EditorFontSize.ToString());

			this.semanticInformationCheckBox.Checked = config.DisplaySemanticInformation;
			this.indentationGuidesCheckBox.Checked = config.IndentationGuides;
			this.modificationMarkersCheckBox.Checked = config.LineModificationMarkers;
			this.autoCollapseRegionStartsCheckBox.Checked = config.AutoCollapseRegions;
			this.autoListCheckBox.Checked = config.EnableIntelliPrompt;
			this.autoListSummariesCheckBox.Checked = config.EnableIntelliPromptSummaries;

			this.editStandardOutputCheckBox.Checked = config.EnableOutputEditing;
			this.enableCompiledSourceCodeCheckBox.Checked = config.EnableCompiledSourceCode;

			this.showStartPageOnStartupCheckBox.Checked = config.ShowStartPageOnStartup;
			this.displaySplashScreenOnStartupCheckBox.Checked = config.DisplaySplashScreenOnStartup;

			this.highlightCurrentLineCheckBox.Checked = config.HighlightCurrentLine;

			// Read from the global GUI configuration rather than from config, so loading defaults
			// leaves this box as it was.
			this.checkFileAssociationsCheckBox.Checked = CodeSmith.Gui.Configuration.GetConfiguration().CheckFileAssociations;

			this.unicodeCheckBox.Checked = config.UnicodeEnabled;

			// Both combos are DropDownList, so only listed items can be chosen. Forcing index 0
			// keeps SelectedItem non-null for the casts in ApplyOptions.
			if(this.fontComboBox.SelectedIndex < 0)
				this.fontComboBox.SelectedIndex = 0;

			if(this.fontSizeComboBox.SelectedIndex < 0)
				this.fontSizeComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Writes straight into the main form's live configuration object, fetched anew on each
		/// line. Values take effect in memory even before Save.
		/// </summary>
		private void ApplyOptions()
		{
			if(this.alwaysOpenCodeBehindRadioButton.Checked)
				this.GetMainForm().CurrentConfiguration().CodeBehindOpenOption = CodeBehindOpenOptions.AlwaysOpen;
			else if(this.neverOpenCodeBehindRadioButton.Checked)
				this.GetMainForm().CurrentConfiguration().CodeBehindOpenOption = CodeBehindOpenOptions.NeverOpen;
			else
				this.GetMainForm().CurrentConfiguration().CodeBehindOpenOption = CodeBehindOpenOptions.PromptToOpen;

			this.GetMainForm().CurrentConfiguration().CloseStartPageOnFileOpen = this.closeStartPageCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().BracketMatching = bracketMatchingCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().Outlining = this.outliningCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().HighlightTargetLanguage = this.highlightTargetLanguageCheckBox.Checked;
			// If the box was disabled by the outlining handlers it was also unchecked, so false is
			// stored whenever outlining or target-language highlighting is off.
			this.GetMainForm().CurrentConfiguration().OutlineTargetLanguage = this.outlineTargetLanguageCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().ShowLineNumbers = showLineNumbersCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().AutoSaveOnCompile = autoSaveOnCompileCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().ConvertTabsToSpaces = convertTabsCheckBox.Checked;
			// The spinner's 1–10 range always fits in a byte. For example, 4m converts to (byte)4.
			this.GetMainForm().CurrentConfiguration().CharsInTab = Convert.ToByte(charsInTabNumericUpDown.Value);
			this.GetMainForm().CurrentConfiguration().EditorFontName = (string)fontComboBox.SelectedItem;
			// Parses the chosen item's text with the current culture, which is the same form
			// EditorFontSize.ToString() produced when the list was matched.
			this.GetMainForm().CurrentConfiguration().EditorFontSize = float.Parse((string)fontSizeComboBox.SelectedItem);
			this.GetMainForm().CurrentConfiguration().AutoCopyOutputToClipboard = this.autoCopyOutputToClipboardCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().DisplaySemanticInformation = this.semanticInformationCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().IndentationGuides = this.indentationGuidesCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().LineModificationMarkers = this.modificationMarkersCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().AutoCollapseRegions = this.autoCollapseRegionStartsCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().EnableIntelliPrompt = this.autoListCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().EnableIntelliPromptSummaries = this.autoListSummariesCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().EnableOutputEditing = this.editStandardOutputCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().EnableCompiledSourceCode = this.enableCompiledSourceCodeCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().ShowStartPageOnStartup = this.showStartPageOnStartupCheckBox.Checked;
			this.GetMainForm().CurrentConfiguration().DisplaySplashScreenOnStartup = this.displaySplashScreenOnStartupCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().HighlightCurrentLine = this.highlightCurrentLineCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().UnicodeEnabled = this.unicodeCheckBox.Checked;

			// This flag lives in a different configuration object from the rest, which is why that
			// object is saved separately below.
			CodeSmith.Gui.Configuration.GetConfiguration().CheckFileAssociations = this.checkFileAssociationsCheckBox.Checked;

			this.GetMainForm().CurrentConfiguration().Save();

			CodeSmith.Gui.Configuration.GetConfiguration().Save();
			// Called after both saves, so the main form re-reads settings that are already
			// persisted.
			this.GetMainForm().ApplyConfigurationSettings();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

			base.Dispose(disposing);
        }

		/// <summary>
		/// Builds the two group boxes and the OK and Cancel buttons. OK carries DialogResult.OK and
		/// is the AcceptButton, and Cancel is the CancelButton. The tab-size spinner gets its 1–10
		/// range with a starting value of 4. Control names and captions come from
		/// StringDecoder.Decode.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupGeneral = new System.Windows.Forms.GroupBox();
			this.highlightCurrentLineCheckBox = new System.Windows.Forms.CheckBox();
			this.editStandardOutputCheckBox = new System.Windows.Forms.CheckBox();
			this.autoCollapseRegionStartsCheckBox = new System.Windows.Forms.CheckBox();
			this.modificationMarkersCheckBox = new System.Windows.Forms.CheckBox();
			this.indentationGuidesCheckBox = new System.Windows.Forms.CheckBox();
			this.outlineTargetLanguageCheckBox = new System.Windows.Forms.CheckBox();
			this.highlightTargetLanguageCheckBox = new System.Windows.Forms.CheckBox();
			this.outliningCheckBox = new System.Windows.Forms.CheckBox();
			this.bracketMatchingCheckBox = new System.Windows.Forms.CheckBox();
			this.showLineNumbersCheckBox = new System.Windows.Forms.CheckBox();
			this.charsInTabLabel = new System.Windows.Forms.Label();
			this.charsInTabNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.convertTabsCheckBox = new System.Windows.Forms.CheckBox();
			this.fontSizeComboBox = new System.Windows.Forms.ComboBox();
			this.fontSizeLabel = new System.Windows.Forms.Label();
			this.fontComboBox = new System.Windows.Forms.ComboBox();
			this.fontLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.displaySplashScreenOnStartupCheckBox = new System.Windows.Forms.CheckBox();
			this.showStartPageOnStartupCheckBox = new System.Windows.Forms.CheckBox();
			this.viewCompilerTraceButton = new System.Windows.Forms.Button();
			this.loadDefaultsButton = new System.Windows.Forms.Button();
			this.checkFileAssociationsCheckBox = new System.Windows.Forms.CheckBox();
			this.addFileAssociationsButton = new System.Windows.Forms.Button();
			this.autoListSummariesCheckBox = new System.Windows.Forms.CheckBox();
			this.autoListCheckBox = new System.Windows.Forms.CheckBox();
			this.semanticInformationCheckBox = new System.Windows.Forms.CheckBox();
			this.autoCopyOutputToClipboardCheckBox = new System.Windows.Forms.CheckBox();
			this.promptToOpenCodeBehindRadioButton = new System.Windows.Forms.RadioButton();
			this.neverOpenCodeBehindRadioButton = new System.Windows.Forms.RadioButton();
			this.alwaysOpenCodeBehindRadioButton = new System.Windows.Forms.RadioButton();
			this.codeBehindOptionsSettingLabel = new System.Windows.Forms.Label();
			this.closeStartPageCheckBox = new System.Windows.Forms.CheckBox();
			this.autoSaveOnCompileCheckBox = new System.Windows.Forms.CheckBox();
			this.enableCompiledSourceCodeCheckBox = new System.Windows.Forms.CheckBox();
			this.unicodeCheckBox = new System.Windows.Forms.CheckBox();
			this.groupGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.charsInTabNumericUpDown)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(424, 314);
			this.buttonOk.Name = StringDecoder.Decode("ᓘᓔᒫᓞᓝᓝᓘᓗ");
			this.buttonOk.TabIndex = 11;
			this.buttonOk.Text = StringDecoder.Decode("ᒸᒴ");
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(504, 314);
			this.buttonCancel.Name = StringDecoder.Decode("ᓌᓊᓗᓌᓎᓕᒫᓞᓝᓝᓘᓗ");
			this.buttonCancel.TabIndex = 12;
			this.buttonCancel.Text = StringDecoder.Decode("ᒬᓊᓗᓌᓎᓕ");
			// 
			// groupGeneral
			// 
			this.groupGeneral.Controls.Add(this.unicodeCheckBox);
			this.groupGeneral.Controls.Add(this.highlightCurrentLineCheckBox);
			this.groupGeneral.Controls.Add(this.editStandardOutputCheckBox);
			this.groupGeneral.Controls.Add(this.autoCollapseRegionStartsCheckBox);
			this.groupGeneral.Controls.Add(this.modificationMarkersCheckBox);
			this.groupGeneral.Controls.Add(this.indentationGuidesCheckBox);
			this.groupGeneral.Controls.Add(this.outlineTargetLanguageCheckBox);
			this.groupGeneral.Controls.Add(this.highlightTargetLanguageCheckBox);
			this.groupGeneral.Controls.Add(this.outliningCheckBox);
			this.groupGeneral.Controls.Add(this.bracketMatchingCheckBox);
			this.groupGeneral.Controls.Add(this.showLineNumbersCheckBox);
			this.groupGeneral.Controls.Add(this.charsInTabLabel);
			this.groupGeneral.Controls.Add(this.charsInTabNumericUpDown);
			this.groupGeneral.Controls.Add(this.convertTabsCheckBox);
			this.groupGeneral.Controls.Add(this.fontSizeComboBox);
			this.groupGeneral.Controls.Add(this.fontSizeLabel);
			this.groupGeneral.Controls.Add(this.fontComboBox);
			this.groupGeneral.Controls.Add(this.fontLabel);
			this.groupGeneral.Location = new System.Drawing.Point(8, 6);
			this.groupGeneral.Name = StringDecoder.Decode("ᓘᓙᓝᓒᓘᓗᓜᒰᓛᓘᓞᓙᒫᓘᓡ");
			this.groupGeneral.Size = new System.Drawing.Size(572, 130);
			this.groupGeneral.TabIndex = 13;
			this.groupGeneral.TabStop = false;
			this.groupGeneral.Text = StringDecoder.Decode("ᒮᓍᓒᓝᓘᓛ");
			// 
			// highlightCurrentLineCheckBox
			// 
			this.highlightCurrentLineCheckBox.Location = new System.Drawing.Point(432, 101);
			this.highlightCurrentLineCheckBox.Name = StringDecoder.Decode("ᓑᓒᓐᓑᓕᓒᓐᓑᓝᒬᓞᓛᓛᓎᓗᓝᒵᓒᓗᓎᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.highlightCurrentLineCheckBox.Size = new System.Drawing.Size(128, 16);
			this.highlightCurrentLineCheckBox.TabIndex = 19;
			this.highlightCurrentLineCheckBox.Text = StringDecoder.Decode("ᒱᓒᓐᓑᓕᓒᓐᓑᓝᒉᓌᓞᓛᓛᓎᓗᓝᒉᓕᓒᓗᓎ");
			// 
			// editStandardOutputCheckBox
			// 
			this.editStandardOutputCheckBox.Location = new System.Drawing.Point(432, 80);
			this.editStandardOutputCheckBox.Name = StringDecoder.Decode("ᓎᓗᓊᓋᓕᓎᒸᓞᓝᓙᓞᓝᒮᓍᓒᓝᓒᓗᓐᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.editStandardOutputCheckBox.Size = new System.Drawing.Size(136, 16);
			this.editStandardOutputCheckBox.TabIndex = 18;
			this.editStandardOutputCheckBox.Text = StringDecoder.Decode("ᒮᓗᓊᓋᓕᓎᒉᓘᓞᓝᓙᓞᓝᒉᓎᓍᓒᓝᓒᓗᓐ");
			// 
			// autoCollapseRegionStartsCheckBox
			// 
			this.autoCollapseRegionStartsCheckBox.Location = new System.Drawing.Point(432, 60);
			this.autoCollapseRegionStartsCheckBox.Name = StringDecoder.Decode("ᓊᓞᓝᓘᒬᓘᓕᓕᓊᓙᓜᓎᒻᓎᓐᓒᓘᓗᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.autoCollapseRegionStartsCheckBox.Size = new System.Drawing.Size(136, 16);
			this.autoCollapseRegionStartsCheckBox.TabIndex = 17;
			this.autoCollapseRegionStartsCheckBox.Text = StringDecoder.Decode("ᒪᓞᓝᓘᒉᓌᓘᓕᓕᓊᓙᓜᓎᒉᓛᓎᓐᓒᓘᓗᓜ");
			// 
			// modificationMarkersCheckBox
			// 
			this.modificationMarkersCheckBox.Location = new System.Drawing.Point(280, 101);
			this.modificationMarkersCheckBox.Name = StringDecoder.Decode("ᓕᓒᓗᓎᒶᓘᓍᓒᓏᓒᓌᓊᓝᓒᓘᓗᒶᓊᓛᓔᓎᓛᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.modificationMarkersCheckBox.Size = new System.Drawing.Size(152, 16);
			this.modificationMarkersCheckBox.TabIndex = 16;
			this.modificationMarkersCheckBox.Text = StringDecoder.Decode("ᒵᓒᓗᓎᒉᓖᓘᓍᓒᓏᓒᓌᓊᓝᓒᓘᓗᒉᓖᓊᓛᓔᓎᓛᓜ");
			// 
			// indentationGuidesCheckBox
			// 
			this.indentationGuidesCheckBox.Location = new System.Drawing.Point(158, 101);
			this.indentationGuidesCheckBox.Name = StringDecoder.Decode("ᓒᓗᓍᓎᓗᓝᓊᓝᓒᓘᓗᒰᓞᓒᓍᓎᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.indentationGuidesCheckBox.Size = new System.Drawing.Size(120, 16);
			this.indentationGuidesCheckBox.TabIndex = 15;
			this.indentationGuidesCheckBox.Text = StringDecoder.Decode("ᒲᓗᓍᓎᓗᓝᓊᓝᓒᓘᓗᒉᓐᓞᓒᓍᓎᓜ");
			// 
			// outlineTargetLanguageCheckBox
			// 
			this.outlineTargetLanguageCheckBox.Location = new System.Drawing.Point(280, 80);
			this.outlineTargetLanguageCheckBox.Name = StringDecoder.Decode("ᓘᓞᓝᓕᓒᓗᓎᒽᓊᓛᓐᓎᓝᒵᓊᓗᓐᓞᓊᓐᓎᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.outlineTargetLanguageCheckBox.Size = new System.Drawing.Size(152, 16);
			this.outlineTargetLanguageCheckBox.TabIndex = 14;
			this.outlineTargetLanguageCheckBox.Text = StringDecoder.Decode("ᒸᓞᓝᓕᓒᓗᓎᒉᓝᓊᓛᓐᓎᓝᒉᓕᓊᓗᓐᓞᓊᓐᓎ");
			// 
			// highlightTargetLanguageCheckBox
			// 
			this.highlightTargetLanguageCheckBox.Location = new System.Drawing.Point(280, 60);
			this.highlightTargetLanguageCheckBox.Name = StringDecoder.Decode("ᓑᓒᓐᓑᓕᓒᓐᓑᓝᒽᓊᓛᓐᓎᓝᒵᓊᓗᓐᓞᓊᓐᓎᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.highlightTargetLanguageCheckBox.Size = new System.Drawing.Size(152, 16);
			this.highlightTargetLanguageCheckBox.TabIndex = 13;
			this.highlightTargetLanguageCheckBox.Text = StringDecoder.Decode("ᒱᓒᓐᓑᓕᓒᓐᓑᓝᒉᓝᓊᓛᓐᓎᓝᒉᓕᓊᓗᓐᓞᓊᓐᓎ");
			this.highlightTargetLanguageCheckBox.CheckedChanged += new System.EventHandler(this.highlightTargetLanguageCheckBox_CheckedChanged);
			// 
			// outliningCheckBox
			// 
			this.outliningCheckBox.Location = new System.Drawing.Point(158, 80);
			this.outliningCheckBox.Name = StringDecoder.Decode("ᓘᓞᓝᓕᓒᓗᓒᓗᓐᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.outliningCheckBox.Size = new System.Drawing.Size(106, 16);
			this.outliningCheckBox.TabIndex = 12;
			this.outliningCheckBox.Text = StringDecoder.Decode("ᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.outliningCheckBox.CheckedChanged += new System.EventHandler(this.outliningCheckBox_CheckedChanged);
			// 
			// bracketMatchingCheckBox
			// 
			this.bracketMatchingCheckBox.Location = new System.Drawing.Point(158, 60);
			this.bracketMatchingCheckBox.Name = StringDecoder.Decode("ᓋᓛᓊᓌᓔᓎᓝᒶᓊᓝᓌᓑᓒᓗᓐᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.bracketMatchingCheckBox.Size = new System.Drawing.Size(112, 16);
			this.bracketMatchingCheckBox.TabIndex = 9;
			this.bracketMatchingCheckBox.Text = StringDecoder.Decode("ᒫᓛᓊᓌᓔᓎᓝᒉᓖᓊᓝᓌᓑᓒᓗᓐ");
			// 
			// showLineNumbersCheckBox
			// 
			this.showLineNumbersCheckBox.Location = new System.Drawing.Point(10, 60);
			this.showLineNumbersCheckBox.Name = StringDecoder.Decode("ᓜᓑᓘᓠᒵᓒᓗᓎᒷᓞᓖᓋᓎᓛᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.showLineNumbersCheckBox.Size = new System.Drawing.Size(144, 16);
			this.showLineNumbersCheckBox.TabIndex = 8;
			this.showLineNumbersCheckBox.Text = StringDecoder.Decode("ᒼᓑᓘᓠᒉᓕᓒᓗᓎᒉᓗᓞᓖᓋᓎᓛᓜ");
			// 
			// charsInTabLabel
			// 
			this.charsInTabLabel.Location = new System.Drawing.Point(50, 101);
			this.charsInTabLabel.Name = StringDecoder.Decode("ᓌᓑᓊᓛᓜᒲᓗᒽᓊᓋᒵᓊᓋᓎᓕ");
			this.charsInTabLabel.Size = new System.Drawing.Size(100, 16);
			this.charsInTabLabel.TabIndex = 7;
			this.charsInTabLabel.Text = StringDecoder.Decode("ᒽᓊᓋᒉᓜᓒᓣᓎ");
			// 
			// charsInTabNumericUpDown
			// 
			this.charsInTabNumericUpDown.Location = new System.Drawing.Point(10, 99);
			this.charsInTabNumericUpDown.Maximum = new decimal(new int[] {
																			 10,
																			 0,
																			 0,
																			 0});
			this.charsInTabNumericUpDown.Minimum = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.charsInTabNumericUpDown.Name = StringDecoder.Decode("ᓌᓑᓊᓛᓜᒲᓗᒽᓊᓋᒷᓞᓖᓎᓛᓒᓌᒾᓙᒭᓘᓠᓗ");
			this.charsInTabNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.charsInTabNumericUpDown.TabIndex = 6;
			this.charsInTabNumericUpDown.Value = new decimal(new int[] {
																		   4,
																		   0,
																		   0,
																		   0});
			// 
			// convertTabsCheckBox
			// 
			this.convertTabsCheckBox.Location = new System.Drawing.Point(10, 79);
			this.convertTabsCheckBox.Name = StringDecoder.Decode("ᓌᓘᓗᓟᓎᓛᓝᒽᓊᓋᓜᒽᓘᒼᓙᓊᓌᓎᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.convertTabsCheckBox.Size = new System.Drawing.Size(144, 16);
			this.convertTabsCheckBox.TabIndex = 5;
			this.convertTabsCheckBox.Text = StringDecoder.Decode("ᒬᓘᓗᓟᓎᓛᓝᒉᓝᓊᓋᓜᒉᓝᓘᒉᓜᓙᓊᓌᓎᓜ");
			// 
			// fontSizeComboBox
			// 
			this.fontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontSizeComboBox.Items.AddRange(new object[] {
																  StringDecoder.Decode("ᒟ"),
																  StringDecoder.Decode("ᒠ"),
																  StringDecoder.Decode("ᒡ"),
																  StringDecoder.Decode("ᒢ"),
																  StringDecoder.Decode("ᒚᒙ"),
																  StringDecoder.Decode("ᒚᒚ"),
																  StringDecoder.Decode("ᒚᒛ"),
																  StringDecoder.Decode("ᒚᒜ"),
																  StringDecoder.Decode("ᒚᒝ"),
																  StringDecoder.Decode("ᒚᒞ"),
																  StringDecoder.Decode("ᒚᒟ"),
																  StringDecoder.Decode("ᒚᒠ"),
																  StringDecoder.Decode("ᒚᒡ"),
																  StringDecoder.Decode("ᒚᒢ"),
																  StringDecoder.Decode("ᒛᒙ"),
																  StringDecoder.Decode("ᒛᒚ"),
																  StringDecoder.Decode("ᒛᒛ"),
																  StringDecoder.Decode("ᒛᒜ"),
																  StringDecoder.Decode("ᒛᒝ")});
			this.fontSizeComboBox.Location = new System.Drawing.Point(216, 32);
			this.fontSizeComboBox.Name = StringDecoder.Decode("ᓎᓍᓒᓝᓘᓛᒯᓘᓗᓝᒼᓒᓣᓎᒬᓘᓖᓋᓘᒫᓘᓡ");
			this.fontSizeComboBox.Size = new System.Drawing.Size(48, 21);
			this.fontSizeComboBox.TabIndex = 2;
			// 
			// fontSizeLabel
			// 
			this.fontSizeLabel.Location = new System.Drawing.Point(212, 16);
			this.fontSizeLabel.Name = StringDecoder.Decode("ᓎᓍᓒᓝᓘᓛᒯᓘᓗᓝᒼᓒᓣᓎᒵᓊᓋᓎᓕ");
			this.fontSizeLabel.Size = new System.Drawing.Size(35, 14);
			this.fontSizeLabel.TabIndex = 3;
			this.fontSizeLabel.Text = StringDecoder.Decode("ᒼᓒᓣᓎᒣ");
			// 
			// fontComboBox
			// 
			this.fontComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontComboBox.Location = new System.Drawing.Point(8, 32);
			this.fontComboBox.Name = StringDecoder.Decode("ᓎᓍᓒᓝᓘᓛᒯᓘᓗᓝᒬᓘᓖᓋᓘᒫᓘᓡ");
			this.fontComboBox.Size = new System.Drawing.Size(205, 21);
			this.fontComboBox.TabIndex = 0;
			// 
			// fontLabel
			// 
			this.fontLabel.Location = new System.Drawing.Point(6, 16);
			this.fontLabel.Name = StringDecoder.Decode("ᓎᓍᓒᓝᓘᓛᒯᓘᓗᓝᒵᓊᓋᓎᓕ");
			this.fontLabel.Size = new System.Drawing.Size(100, 14);
			this.fontLabel.TabIndex = 1;
			this.fontLabel.Text = StringDecoder.Decode("ᒯᓘᓗᓝᒣ");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.displaySplashScreenOnStartupCheckBox);
			this.groupBox1.Controls.Add(this.showStartPageOnStartupCheckBox);
			this.groupBox1.Controls.Add(this.viewCompilerTraceButton);
			this.groupBox1.Controls.Add(this.loadDefaultsButton);
			this.groupBox1.Controls.Add(this.checkFileAssociationsCheckBox);
			this.groupBox1.Controls.Add(this.addFileAssociationsButton);
			this.groupBox1.Controls.Add(this.autoListSummariesCheckBox);
			this.groupBox1.Controls.Add(this.autoListCheckBox);
			this.groupBox1.Controls.Add(this.semanticInformationCheckBox);
			this.groupBox1.Controls.Add(this.autoCopyOutputToClipboardCheckBox);
			this.groupBox1.Controls.Add(this.promptToOpenCodeBehindRadioButton);
			this.groupBox1.Controls.Add(this.neverOpenCodeBehindRadioButton);
			this.groupBox1.Controls.Add(this.alwaysOpenCodeBehindRadioButton);
			this.groupBox1.Controls.Add(this.codeBehindOptionsSettingLabel);
			this.groupBox1.Controls.Add(this.closeStartPageCheckBox);
			this.groupBox1.Controls.Add(this.autoSaveOnCompileCheckBox);
			this.groupBox1.Controls.Add(this.enableCompiledSourceCodeCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(8, 144);
			this.groupBox1.Name = StringDecoder.Decode("ᓐᓛᓘᓞᓙᒫᓘᓡᒚ");
			this.groupBox1.Size = new System.Drawing.Size(572, 163);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = StringDecoder.Decode("ᒸᓝᓑᓎᓛ");
			// 
			// displaySplashScreenOnStartupCheckBox
			// 
			this.displaySplashScreenOnStartupCheckBox.Location = new System.Drawing.Point(192, 140);
			this.displaySplashScreenOnStartupCheckBox.Name = StringDecoder.Decode("ᓍᓒᓜᓙᓕᓊᓢᒼᓙᓕᓊᓜᓑᒼᓌᓛᓎᓎᓗᒸᓗᒼᓝᓊᓛᓝᓞᓙᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.displaySplashScreenOnStartupCheckBox.Size = new System.Drawing.Size(200, 16);
			this.displaySplashScreenOnStartupCheckBox.TabIndex = 22;
			this.displaySplashScreenOnStartupCheckBox.Text = StringDecoder.Decode("ᒭᓒᓜᓙᓕᓊᓢᒉᓜᓙᓕᓊᓜᓑᒉᓜᓌᓛᓎᓎᓗᒉᓘᓗᒉᓜᓝᓊᓛᓝᓞᓙ");
			// 
			// showStartPageOnStartupCheckBox
			// 
			this.showStartPageOnStartupCheckBox.Location = new System.Drawing.Point(10, 61);
			this.showStartPageOnStartupCheckBox.Name = StringDecoder.Decode("ᓜᓑᓘᓠᒼᓝᓊᓛᓝᒹᓊᓐᓎᒸᓗᒼᓝᓊᓛᓝᓞᓙᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.showStartPageOnStartupCheckBox.Size = new System.Drawing.Size(168, 16);
			this.showStartPageOnStartupCheckBox.TabIndex = 21;
			this.showStartPageOnStartupCheckBox.Text = StringDecoder.Decode("ᒼᓑᓘᓠᒉᓜᓝᓊᓛᓝᒉᓙᓊᓐᓎᒉᓊᓝᒉᓜᓝᓊᓛᓝᓞᓙ");
			// 
			// viewCompilerTraceButton
			// 
			this.viewCompilerTraceButton.Location = new System.Drawing.Point(424, 80);
			this.viewCompilerTraceButton.Name = StringDecoder.Decode("ᓛᓎᓜᓎᓝᒭᓘᓌᓔᓒᓗᓐᒫᓞᓝᓝᓘᓗ");
			this.viewCompilerTraceButton.Size = new System.Drawing.Size(136, 23);
			this.viewCompilerTraceButton.TabIndex = 20;
			this.viewCompilerTraceButton.Text = StringDecoder.Decode("ᒻᓎᓜᓎᓝᒉᒭᓘᓌᓔᓒᓗᓐᒉᒵᓊᓢᓘᓞᓝ");
			this.viewCompilerTraceButton.Click += new System.EventHandler(this.viewTraceButton_Click);
			// 
			// loadDefaultsButton
			// 
			this.loadDefaultsButton.Location = new System.Drawing.Point(424, 48);
			this.loadDefaultsButton.Name = StringDecoder.Decode("ᓛᓎᓜᓝᓘᓛᓎᒭᓎᓏᓊᓞᓕᓝᓜᒫᓞᓝᓝᓘᓗ");
			this.loadDefaultsButton.Size = new System.Drawing.Size(136, 23);
			this.loadDefaultsButton.TabIndex = 19;
			this.loadDefaultsButton.Text = StringDecoder.Decode("ᒻᓎᓜᓝᓘᓛᓎᒉᒭᓎᓏᓊᓞᓕᓝᓜ");
			this.loadDefaultsButton.Click += new System.EventHandler(this.loadDefaultsButton_Click);
			// 
			// checkFileAssociationsCheckBox
			// 
			this.checkFileAssociationsCheckBox.Location = new System.Drawing.Point(192, 120);
			this.checkFileAssociationsCheckBox.Name = StringDecoder.Decode("ᓌᓑᓎᓌᓔᒯᓒᓕᓎᒪᓜᓜᓘᓌᓒᓊᓝᓒᓘᓗᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.checkFileAssociationsCheckBox.Size = new System.Drawing.Size(176, 16);
			this.checkFileAssociationsCheckBox.TabIndex = 17;
			this.checkFileAssociationsCheckBox.Text = StringDecoder.Decode("ᒬᓑᓎᓌᓔᒉᒯᓒᓕᓎᒉᒪᓜᓜᓘᓌᓒᓊᓝᓒᓘᓗᓜ");
			// 
			// addFileAssociationsButton
			// 
			this.addFileAssociationsButton.Location = new System.Drawing.Point(424, 16);
			this.addFileAssociationsButton.Name = StringDecoder.Decode("ᓛᓎᓜᓎᓝᒯᓒᓕᓎᒪᓜᓜᓘᓌᓒᓊᓝᓒᓘᓗᓜᒫᓞᓝᓝᓘᓗ");
			this.addFileAssociationsButton.Size = new System.Drawing.Size(136, 23);
			this.addFileAssociationsButton.TabIndex = 16;
			this.addFileAssociationsButton.Text = StringDecoder.Decode("ᒻᓎᓜᓎᓝᒉᒯᓒᓕᓎᒉᒪᓜᓜᓘᓌᓒᓊᓝᓒᓘᓗᓜ");
			this.addFileAssociationsButton.Click += new System.EventHandler(this.addFileAssociationsButton_Click);
			// 
			// autoListSummariesCheckBox
			// 
			this.autoListSummariesCheckBox.Location = new System.Drawing.Point(192, 80);
			this.autoListSummariesCheckBox.Name = StringDecoder.Decode("ᓎᓗᓊᓋᓕᓎᒲᓗᓝᓎᓕᓕᓒᒹᓛᓘᓖᓙᓝᒼᓞᓖᓖᓊᓛᓒᓎᓜᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.autoListSummariesCheckBox.Size = new System.Drawing.Size(224, 16);
			this.autoListSummariesCheckBox.TabIndex = 14;
			this.autoListSummariesCheckBox.Text = StringDecoder.Decode("ᒮᓗᓊᓋᓕᓎᒉᒲᓗᓝᓎᓕᓕᓒᒹᓛᓘᓖᓙᓝᒉᒼᓞᓖᓖᓊᓛᓒᓎᓜᒉᒑᓜᓕᓘᓠᒒ");
			// 
			// autoListCheckBox
			// 
			this.autoListCheckBox.Location = new System.Drawing.Point(192, 60);
			this.autoListCheckBox.Name = StringDecoder.Decode("ᓎᓗᓊᓋᓕᓎᒲᓗᓝᓎᓕᓕᓒᒹᓛᓘᓖᓙᓝᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.autoListCheckBox.Size = new System.Drawing.Size(176, 16);
			this.autoListCheckBox.TabIndex = 13;
			this.autoListCheckBox.Text = StringDecoder.Decode("ᒮᓗᓊᓋᓕᓎᒉᒲᓗᓝᓎᓕᓕᓒᒹᓛᓘᓖᓙᓝ");
			// 
			// semanticInformationCheckBox
			// 
			this.semanticInformationCheckBox.Location = new System.Drawing.Point(192, 40);
			this.semanticInformationCheckBox.Name = StringDecoder.Decode("ᓍᓒᓜᓙᓕᓊᓢᒼᓎᓖᓊᓗᓝᓒᓌᒲᓗᓏᓘᓛᓖᓊᓝᓒᓘᓗᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.semanticInformationCheckBox.Size = new System.Drawing.Size(176, 16);
			this.semanticInformationCheckBox.TabIndex = 12;
			this.semanticInformationCheckBox.Text = StringDecoder.Decode("ᒭᓒᓜᓙᓕᓊᓢᒉᓜᓎᓖᓊᓗᓝᓒᓌᒉᓒᓗᓏᓘᓛᓖᓊᓝᓒᓘᓗ");
			// 
			// autoCopyOutputToClipboardCheckBox
			// 
			this.autoCopyOutputToClipboardCheckBox.Location = new System.Drawing.Point(192, 20);
			this.autoCopyOutputToClipboardCheckBox.Name = StringDecoder.Decode("ᓊᓞᓝᓘᒬᓘᓙᓢᒸᓞᓝᓙᓞᓝᒽᓘᒬᓕᓒᓙᓋᓘᓊᓛᓍᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.autoCopyOutputToClipboardCheckBox.Size = new System.Drawing.Size(176, 16);
			this.autoCopyOutputToClipboardCheckBox.TabIndex = 11;
			this.autoCopyOutputToClipboardCheckBox.Text = StringDecoder.Decode("ᒪᓞᓝᓘᒉᓌᓘᓙᓢᒉᓘᓞᓝᓙᓞᓝᒉᓝᓘᒉᓌᓕᓒᓙᓋᓘᓊᓛᓍ");
			// 
			// promptToOpenCodeBehindRadioButton
			// 
			this.promptToOpenCodeBehindRadioButton.Checked = true;
			this.promptToOpenCodeBehindRadioButton.Location = new System.Drawing.Point(11, 131);
			this.promptToOpenCodeBehindRadioButton.Name = StringDecoder.Decode("ᓌᓘᓍᓎᒫᓎᓑᓒᓗᓍᒹᓛᓘᓖᓙᓝᒽᓘᒸᓙᓎᓗᒻᓊᓍᓒᓘᒫᓞᓝᓝᓘᓗ");
			this.promptToOpenCodeBehindRadioButton.Size = new System.Drawing.Size(104, 16);
			this.promptToOpenCodeBehindRadioButton.TabIndex = 10;
			this.promptToOpenCodeBehindRadioButton.TabStop = true;
			this.promptToOpenCodeBehindRadioButton.Text = StringDecoder.Decode("ᒹᓛᓘᓖᓙᓝᒉᓝᓘᒉᓘᓙᓎᓗ");
			// 
			// neverOpenCodeBehindRadioButton
			// 
			this.neverOpenCodeBehindRadioButton.Location = new System.Drawing.Point(11, 115);
			this.neverOpenCodeBehindRadioButton.Name = StringDecoder.Decode("ᓌᓘᓍᓎᒫᓎᓑᓒᓗᓍᒷᓎᓟᓎᓛᒸᓙᓎᓗᒻᓊᓍᓒᓘᒫᓞᓝᓝᓘᓗ");
			this.neverOpenCodeBehindRadioButton.Size = new System.Drawing.Size(104, 16);
			this.neverOpenCodeBehindRadioButton.TabIndex = 9;
			this.neverOpenCodeBehindRadioButton.Text = StringDecoder.Decode("ᒷᓎᓟᓎᓛᒉᓘᓙᓎᓗ");
			// 
			// alwaysOpenCodeBehindRadioButton
			// 
			this.alwaysOpenCodeBehindRadioButton.Location = new System.Drawing.Point(11, 99);
			this.alwaysOpenCodeBehindRadioButton.Name = StringDecoder.Decode("ᓌᓘᓍᓎᒫᓎᓑᓒᓗᓍᒪᓕᓠᓊᓢᓜᒸᓙᓎᓗᒻᓊᓍᓒᓘᒫᓞᓝᓝᓘᓗ");
			this.alwaysOpenCodeBehindRadioButton.Size = new System.Drawing.Size(104, 16);
			this.alwaysOpenCodeBehindRadioButton.TabIndex = 8;
			this.alwaysOpenCodeBehindRadioButton.Text = StringDecoder.Decode("ᒪᓕᓠᓊᓢᓜᒉᓘᓙᓎᓗ");
			// 
			// codeBehindOptionsSettingLabel
			// 
			this.codeBehindOptionsSettingLabel.Location = new System.Drawing.Point(7, 83);
			this.codeBehindOptionsSettingLabel.Name = StringDecoder.Decode("ᓌᓘᓍᓎᒫᓎᓑᓒᓗᓍᒸᓙᓝᓒᓘᓗᓜᒵᓊᓋᓎᓕ");
			this.codeBehindOptionsSettingLabel.Size = new System.Drawing.Size(128, 16);
			this.codeBehindOptionsSettingLabel.TabIndex = 7;
			this.codeBehindOptionsSettingLabel.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒉᓋᓎᓑᓒᓗᓍᒉᓘᓙᓝᓒᓘᓗᓜ");
			// 
			// closeStartPageCheckBox
			// 
			this.closeStartPageCheckBox.Location = new System.Drawing.Point(10, 40);
			this.closeStartPageCheckBox.Name = StringDecoder.Decode("ᓌᓕᓘᓜᓎᒼᓝᓊᓛᓝᒹᓊᓐᓎᒸᓗᒯᓒᓕᓎᒸᓙᓎᓗᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.closeStartPageCheckBox.Size = new System.Drawing.Size(168, 16);
			this.closeStartPageCheckBox.TabIndex = 6;
			this.closeStartPageCheckBox.Text = StringDecoder.Decode("ᒬᓕᓘᓜᓎᒉᓜᓝᓊᓛᓝᒉᓙᓊᓐᓎᒉᓘᓗᒉᓏᓒᓕᓎᒉᓘᓙᓎᓗ");
			// 
			// autoSaveOnCompileCheckBox
			// 
			this.autoSaveOnCompileCheckBox.Location = new System.Drawing.Point(10, 20);
			this.autoSaveOnCompileCheckBox.Name = StringDecoder.Decode("ᓊᓞᓝᓘᒼᓊᓟᓎᒸᓗᒬᓘᓖᓙᓒᓕᓎᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.autoSaveOnCompileCheckBox.Size = new System.Drawing.Size(144, 16);
			this.autoSaveOnCompileCheckBox.TabIndex = 5;
			this.autoSaveOnCompileCheckBox.Text = StringDecoder.Decode("ᒪᓞᓝᓘᒉᓜᓊᓟᓎᒉᓘᓗᒉᓌᓘᓖᓙᓒᓕᓎ");
			// 
			// enableCompiledSourceCodeCheckBox
			// 
			this.enableCompiledSourceCodeCheckBox.Location = new System.Drawing.Point(192, 100);
			this.enableCompiledSourceCodeCheckBox.Name = StringDecoder.Decode("ᓎᓗᓊᓋᓕᓎᒬᓘᓖᓙᓒᓕᓎᓍᒼᓘᓞᓛᓌᓎᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.enableCompiledSourceCodeCheckBox.Size = new System.Drawing.Size(148, 16);
			this.enableCompiledSourceCodeCheckBox.TabIndex = 18;
			this.enableCompiledSourceCodeCheckBox.Text = StringDecoder.Decode("ᒮᓗᓊᓋᓕᓎᒉᓌᓘᓖᓙᓒᓕᓎᓍᒉᓜᓘᓞᓛᓌᓎ");
			// 
			// unicodeCheckBox
			// 
			this.unicodeCheckBox.Location = new System.Drawing.Point(280, 39);
			this.unicodeCheckBox.Name = StringDecoder.Decode("ᓎᓗᓊᓋᓕᓎᒾᓗᓒᓌᓘᓍᓎᒼᓞᓙᓙᓘᓛᓝᒬᓑᓎᓌᓔᒫᓘᓡ");
			this.unicodeCheckBox.Size = new System.Drawing.Size(142, 16);
			this.unicodeCheckBox.TabIndex = 20;
			this.unicodeCheckBox.Text = StringDecoder.Decode("ᒮᓗᓊᓋᓕᓎᒉᓞᓗᓒᓌᓘᓍᓎᒉᓜᓞᓙᓙᓘᓛᓝ");
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(589, 346);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupGeneral);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringDecoder.Decode("ᒸᓙᓝᓒᓘᓗᓜᒯᓘᓛᓖ");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = StringDecoder.Decode("ᒸᓙᓝᓒᓘᓗᓜ");
			this.groupGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.charsInTabNumericUpDown)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Runs before the form closes, because the button's DialogResult closes the dialog
			// only after Click handlers finish.
			this.ApplyOptions();
		}

		/// <summary>
		/// Keeps the outline-target-language box usable only when both outlining and
		/// target-language highlighting are checked. For example, unchecking outlining clears and
		/// disables it.
		/// </summary>
		private void outliningCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.outliningCheckBox.Checked && this.highlightTargetLanguageCheckBox.Checked)
			{
				this.outlineTargetLanguageCheckBox.Enabled = true;
			}
			else
			{
				// Clearing before disabling ensures a disabled box never holds true, so
				// ApplyOptions cannot save an enabled value the user cannot see or change.
				this.outlineTargetLanguageCheckBox.Checked = false;
				this.outlineTargetLanguageCheckBox.Enabled = false;
			}
		}

		/// <summary>
		/// Same rule as the outlining handler, evaluated from the other dependency's side, so
		/// toggling either box updates the dependent one.
		/// </summary>
		private void highlightTargetLanguageCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.outliningCheckBox.Checked && this.highlightTargetLanguageCheckBox.Checked)
			{
				this.outlineTargetLanguageCheckBox.Enabled = true;
			}
			else
			{
				this.outlineTargetLanguageCheckBox.Checked = false;
				this.outlineTargetLanguageCheckBox.Enabled = false;
			}
		}

		private void addFileAssociationsButton_Click(object sender, System.EventArgs e)
		{
			// Acts immediately, independent of OK or Cancel.
			CodeSmith.Gui.FileAssociationManager.AddFileAssociation();
		}

		private void viewTraceButton_Click(object sender, System.EventArgs e)
		{
			// Switches the main form to its debug output tab while this dialog stays open.
			this.GetMainForm().ShowOutputDebugTab();
		}

		private void loadDefaultsButton_Click(object sender, System.EventArgs e)
		{
			// Replaces control values only. Pressing Cancel afterwards keeps the previous
			// settings, and the file-association box keeps its current global value.
			this.SetOptions(CodeSmith.Studio.Configuration.GetDefaultConfiguration());
		}
	}
}
