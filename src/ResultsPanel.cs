/*
 * A docked output panel with a drop-down list that switches between two stacked read-only text
 * boxes. Selecting index 0 or 1 brings that box to the front. Text reaches the boxes through
 * writers that are created on first use, and everything written to Debug is sent to the debug box.
 * Double-clicking the Messages box reads a file name, line and column near the cursor. It then
 * activates that file in the host form's document manager, or opens it from disk, and moves the
 * editor to that position.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;

using CodeSmith.Studio;
using CodeSmith.Gui;

using ActiproSoftware.DockableWindow;


internal class ResultsPanel : System.Windows.Forms.UserControl
{
        private ILineNavigator activeEditor;
        private MainForm hostForm;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.ComboBox OutputMode;
        private System.Windows.Forms.TextBox Messages;
        private System.Windows.Forms.TextBox DebugMessages;
        private System.Windows.Forms.TextBox HiddenMessages;

        /// <summary>
        /// documentExpression selects the span of text around the cursor, and lineExpression then
        /// reads the filenameGroup, lineNumberGroup and columnGroup groups out of that span.
        /// </summary>
        private Regex documentExpression = new Regex(StringDecoder.Decode("ᒑᒨᒥᓕᓒᓗᓎᒧᒗᒓᒨᒒᑳ"), RegexOptions.Compiled);
        private Regex lineExpression = new Regex(StringDecoder.Decode("ᒑᒨᒥᓏᓒᓕᓎᒧᒗᒓᒨᒒᓅᒑᒑᒨᒥᓕᓒᓗᓎᒧᓅᓍᒓᒒᒕᒑᒨᒥᓌᓘᓕᓞᓖᓗᒧᓅᓍᒓᒒ"), RegexOptions.Compiled);

        private readonly string filenameGroup = StringDecoder.Decode("ᓏᓒᓕᓎ");
        private readonly string lineNumberGroup = StringDecoder.Decode("ᓕᓒᓗᓎ");
        private readonly string columnGroup = StringDecoder.Decode("ᓌᓘᓕᓞᓖᓗ");

        private System.ComponentModel.Container components = null;
        private TextBoxWriter buildWriter = null;
        private TextBoxWriter debugWriter = null;
        /// <summary>
        /// Stays -1 until the tool window lookup succeeds, so a failed lookup is tried again on the
        /// next call.
        /// </summary>
        private int outputWindowIndex = -1;

        #region Methods

        /// <summary>
        /// User32 API Call
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wp, int lp);

        #endregion

        public ResultsPanel(MainForm mainForm)
        {
                this.hostForm = mainForm;
                this.InitializeComponent();
                // The combo box starts with no selection, so setting 0 here fires
                // OutputMode_SelectedIndexChanged and brings Messages to the front.
                this.OutputMode.SelectedIndex = 0;

                // Everything written to Debug also goes into the debug view.
                Debug.Listeners.Add(new TextWriterTraceListener(this.DebugWriter));

                // All three boxes get the same message with the same arguments, so they look alike
                // whichever one is in front.
                SendMessage(this.Messages.Handle, 211, 1, 10);
                SendMessage(this.DebugMessages.Handle, 211, 1, 10);
                SendMessage(this.HiddenMessages.Handle, 211, 1, 10);
        }

        public MainForm HostForm
        {
                get { return hostForm; }
        }

        public ILineNavigator ActiveEditor
        {
                get { return activeEditor; }
                set { activeEditor = value; }
        }

        public void ShowBuildTab()
        {
                this.OutputMode.SelectedIndex = 0;
        }

        public void ShowDebugTab()
        {
                this.OutputMode.SelectedIndex = 1;
        }

        public TextBoxWriter BuildWriter
        {
                get
                {
                        // The writer is created on first access and then reused, so every caller
                        // writes through the same instance. The constructor touches DebugWriter
                        // first, when it adds the trace listener.
                        if(buildWriter == null)
                                buildWriter = new TextBoxWriter(this.Messages);
                        return buildWriter;
                }
        }

        public TextBoxWriter DebugWriter
        {
                get
                {
                        if(debugWriter == null)
                                debugWriter = new TextBoxWriter(this.DebugMessages);
                        return debugWriter;
                }
        }

        public void ClearOutputs()
        {
                this.Messages.Text = string.Empty;
                this.DebugMessages.Text = string.Empty;
        }

        public void ClearDebugOutput()
        {
                this.DebugMessages.Text = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
                if(disposing && components != null)
                        components.Dispose();
                base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
                this.ContentPanel = new System.Windows.Forms.Panel();
                this.OutputMode = new System.Windows.Forms.ComboBox();
                this.Messages = new System.Windows.Forms.TextBox();
                this.HiddenMessages = new System.Windows.Forms.TextBox();
                this.DebugMessages = new System.Windows.Forms.TextBox();
                this.ContentPanel.SuspendLayout();
                this.SuspendLayout();
                // 
                // ContentPanel
                // 
                this.ContentPanel.BackColor = System.Drawing.SystemColors.ControlDark;
                this.ContentPanel.Controls.Add(this.OutputMode);
                this.ContentPanel.Controls.Add(this.Messages);
                this.ContentPanel.Controls.Add(this.HiddenMessages);
                this.ContentPanel.Controls.Add(this.DebugMessages);
                this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.ContentPanel.Location = new System.Drawing.Point(0, 0);
                this.ContentPanel.Name = StringDecoder.Decode("ᓙᓊᓗᓎᓕᒚ");
                this.ContentPanel.Size = new System.Drawing.Size(150, 150);
                this.ContentPanel.TabIndex = 0;
                // 
                // OutputMode
                // 
                this.OutputMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.OutputMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.OutputMode.Font = new System.Drawing.Font(StringDecoder.Decode("ᒶᓒᓌᓛᓘᓜᓘᓏᓝᒉᒼᓊᓗᓜᒉᒼᓎᓛᓒᓏ"), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.OutputMode.Items.AddRange(new object[] {
                        StringDecoder.Decode("ᒫᓞᓒᓕᓍ"),
                        StringDecoder.Decode("ᒭᓎᓋᓞᓐ")});
                this.OutputMode.Location = new System.Drawing.Point(0, 0);
                this.OutputMode.Name = StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᒼᓘᓞᓛᓌᓎᒬᓘᓖᓋᓘᒫᓘᓡ");
                this.OutputMode.Size = new System.Drawing.Size(150, 21);
                this.OutputMode.TabIndex = 7;
                this.OutputMode.SelectedIndexChanged += new System.EventHandler(this.OutputMode_SelectedIndexChanged);
                // 
                // Messages
                // 
                this.Messages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.Messages.BackColor = System.Drawing.SystemColors.Window;
                this.Messages.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.Messages.Font = new System.Drawing.Font(StringDecoder.Decode("ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ"), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.Messages.Location = new System.Drawing.Point(1, 22);
                this.Messages.Multiline = true;
                this.Messages.Name = StringDecoder.Decode("ᒫᓞᓒᓕᓍᒸᓞᓝᓙᓞᓝᒽᓎᓡᓝᒫᓘᓡ");
                this.Messages.ReadOnly = true;
                this.Messages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                this.Messages.Size = new System.Drawing.Size(148, 127);
                this.Messages.TabIndex = 6;
                this.Messages.Text = string.Empty;
                this.Messages.WordWrap = false;
                this.Messages.DoubleClick += new System.EventHandler(this.Messages_DoubleClick);
                // 
                // HiddenMessages
                // 
                this.HiddenMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.HiddenMessages.BackColor = System.Drawing.SystemColors.Window;
                this.HiddenMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.HiddenMessages.Font = new System.Drawing.Font(StringDecoder.Decode("ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ"), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.HiddenMessages.Location = new System.Drawing.Point(1, 22);
                this.HiddenMessages.Multiline = true;
                this.HiddenMessages.Name = StringDecoder.Decode("ᒽᓛᓊᓌᓎᒸᓞᓝᓙᓞᓝᒽᓎᓡᓝᒫᓘᓡ");
                this.HiddenMessages.ReadOnly = true;
                this.HiddenMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                this.HiddenMessages.Size = new System.Drawing.Size(148, 127);
                this.HiddenMessages.TabIndex = 9;
                this.HiddenMessages.Text = string.Empty;
                this.HiddenMessages.WordWrap = false;
                // 
                // DebugMessages
                // 
                this.DebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.DebugMessages.BackColor = System.Drawing.SystemColors.Window;
                this.DebugMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.DebugMessages.Font = new System.Drawing.Font(StringDecoder.Decode("ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ"), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.DebugMessages.Location = new System.Drawing.Point(1, 22);
                this.DebugMessages.Multiline = true;
                this.DebugMessages.Name = StringDecoder.Decode("ᒭᓎᓋᓞᓐᒸᓞᓝᓙᓞᓝᒽᓎᓡᓝᒫᓘᓡ");
                this.DebugMessages.ReadOnly = true;
                this.DebugMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                this.DebugMessages.Size = new System.Drawing.Size(148, 127);
                this.DebugMessages.TabIndex = 8;
                this.DebugMessages.Text = string.Empty;
                this.DebugMessages.WordWrap = false;
                // 
                // ResultsPanel
                // 
                this.Controls.Add(this.ContentPanel);
                this.Name = StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᒬᓘᓗᓝᓛᓘᓕ");
                this.ContentPanel.ResumeLayout(false);
                this.ResumeLayout(false);
        }
        
        #region Events

        /// <summary>
        /// The target comes from the caret position after the double-click. If no position can be
        /// parsed, or the file is neither open nor on disk, nothing happens.
        /// </summary>
        private void Messages_DoubleClick(object sender, EventArgs e)
        {
                // get the document at the current cursor position
                int position = this.Messages.SelectionStart;

                #region find the document at cursor

                string selectedDocument = string.Empty;

                MatchCollection matches = documentExpression.Matches(this.Messages.Text); 
                // When documentExpression finds nothing, the whole text is passed to
                // lineExpression instead of a single span.
                if(matches.Count > 0)
                {
                        // find the line that was double clicked on it could be in the middle of this match
                        for(int i = 0; i < matches.Count; i++)
                        {
                                // A match covers the caret when Index <= position < Index +
                                // Length. For example, a match at 10 with length 5 covers
                                // positions 10 to 14. If no match covers the caret,
                                // selectedDocument stays empty.
                                if(matches[i].Index <= position && (matches[i].Index + matches[i].Length) > position)
                                        selectedDocument = matches[i].Groups[lineNumberGroup].Value;
                        }
                }
                else
                        selectedDocument = this.Messages.Text;

                #endregion

                #region get the filename and line

                Match match = lineExpression.Match(selectedDocument);
                if(match.Success)
                {
                        string fileName = match.Groups[filenameGroup].Value;
                        // Convert.ToInt32 throws if a captured group is empty, not numeric, or too
                        // large for an int, and this handler does not catch the exception.
                        int lineNumber = Convert.ToInt32(match.Groups[lineNumberGroup].Value);
                        int columnNumber = Convert.ToInt32(match.Groups[columnGroup].Value);

                        // The name is lower-cased before the lookup, so an open document is found
                        // only when it is listed under its lower-cased name.
                        int index = this.HostForm.GetDocumentManager().Documents.IndexOf(fileName.ToLower());

                        // see if this file is already open
                
                        if(index >= 0)
                        {
                                this.HostForm.GetDocumentManager().Documents[index].Activate();

                                if(HostForm.GetActiveDocument() is ILineNavigator)
                                {
                                        ((ILineNavigator)HostForm.GetActiveDocument()).GoToLine(lineNumber, columnNumber);

                                        // After the jump, all matches in a visible find-selection
                                        // window are selected again.
                                        if(this.HostForm.FindSelectionWindow != null && this.HostForm.FindSelectionWindow.Visible)
                                                this.HostForm.FindSelectionWindow.SelectAllMatches();
                                }
                        }
                        else if(File.Exists(fileName))
                        {
                                // OpenFileByPath is expected to leave the new file as the active
                                // document. The line jump only happens when that document is an
                                // ILineNavigator.
                                this.HostForm.OpenFileByPath(fileName);
                
                                if(HostForm.GetActiveDocument() is ILineNavigator)
                                        ((ILineNavigator)HostForm.GetActiveDocument()).GoToLine(lineNumber, columnNumber);
                        }
                }
                #endregion
        }

        private void OutputMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                // Index 0 shows Messages and 1 shows DebugMessages; the three boxes are
                // stacked, so the one brought to front is the one seen.
                switch(this.OutputMode.SelectedIndex)
                {
                        case 0:
                                this.Messages.BringToFront();
                                break;
                        case 1:
                                this.DebugMessages.BringToFront();
                                break;

                }
        }

        private void buildClick(object sender, System.EventArgs e)
        {
                // The tool window is activated first, then the tab is chosen. Choosing the tab
                // fires the selection handler only when the index actually changes.
                ActivateOutputWindow();

                ShowBuildTab();
        }

        private void debugClick(object sender, System.EventArgs e)
        {
                ActivateOutputWindow();

                ShowDebugTab();
        }

        private void ActivateOutputWindow()
        {
                // The index is found by name only once. Later calls reuse the cached index without
                // checking it again.
                if(outputWindowIndex < 0)
                        outputWindowIndex = HostForm.GetDocumentManager().ToolWindows.IndexOf(StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᓀᓒᓗᓍᓘᓠ"));

                if(outputWindowIndex >= 0)
                        HostForm.GetDocumentManager().ToolWindows[outputWindowIndex].Activate();
        }

        #endregion
}
