/*
 * Holds the main editor window's fields, plus its startup, layout-persistence and teardown code.
 * Both constructors check the license, may show a splash screen, build the designer controls, set
 * up the workspace and register the form as a message filter. The parameterless constructor may
 * then show the start page, while the file constructor turns off the tip of the day and opens the
 * given file. LoadLayoutOrDefault restores the docking layout from a file in the user
 * configuration directory, or falls back to CreateToolWindows to build a default one. SaveLayout
 * writes the configuration and then the layout back to that same file. CurrentConfiguration caches
 * the configuration object that both of these use, so they act on one shared instance.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.Remoting;
using System.Diagnostics;

using ActiproSoftware.DockableWindow;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Gui;
using CodeSmith.Engine;
using SchemaExplorer;

namespace CodeSmith.Studio
{
    public partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// These are the standard Win32 message identifiers for key down, key up and system key
        /// down. The last is the message sent for Alt key combinations and F10. The form sees all
        /// three through its IMessageFilter role.
        /// </summary>
        public const int WM_KEYDOWN = 256;
        public const int WM_KEYUP = 257;
        public const int WM_SYSKEYDOWN = 260;

        /// <summary>
        /// CreateToolWindows assigns these four tool-window hosts each time it builds the default
        /// layout.
        /// </summary>
        private DWToolWindow PropertyGridWindow;
        private DWToolWindow TemplateExplorerWindow;
        private DWToolWindow DataSourceExplorerWindow;
        private DWToolWindow OutputToolWindow;
        /// <summary>
        /// CreateToolWindows replaces these three panels with new instances on every call. The
        /// property grid below is not created there; it is reused as the content of the Properties
        /// tool window.
        /// </summary>
        private ResultsPanel outputPanel;
        private EnhancedPropertyGridControl propertyGrid;
        private CodeTemplateExplorerPanel templateExplorerPanel;
        private DataSourceExplorerPanel dataSourceExplorerPanel;
        private StatusBarPanel StatusLanguagePanel;
        private StatusBarPanel StatusLexicalStatePanel;
        private StatusBarPanel StatusTokenPanel;
        private StatusBarPanel StatusNestingLevelPanel;
        private ProgressStatusPanel progressPanel;
        private CountStatusPanel caretPositionPanel;
        private IContainer components;
        private ImageList toolImageList;
        private OpenFileDialog openDialog;
        private MainMenu mainMenu;
        private MenuItem fileMenu;
        private MenuItem editMenu;
        private MenuItem editMenuItem2;
        private MenuItem fileOpenMenuItem;
        private MenuItem fileMenuItem8;
        private MenuItem fileNewMenuItem;
        private MenuItem fileSaveMenuItem;
        private MenuItem fileExitMenuItem;
        private MenuItem editRedoMenuItem;
        private MenuItem editNextBookmarkMenuItem;
        private MenuItem editClearBookmarksMenuItem;
        private MenuItem editDeleteMenuItem;
        private MenuItem editCopyMenuItem;
        private MenuItem editPasteMenuItem;
        private MenuItem editUndoMenuItem;
        private MenuItem editCutMenuItem;
        private MenuItem editToggleBookmarkMenuItem;
        private MenuItem editPreviousBookmarkMenuItem;
        private ContextMenu undoDropDownMenu;
        private ContextMenu redoDropDownMenu;
        /// <summary>
        /// The redo and undo drop-downs each have exactly five fixed entry items.
        /// </summary>
        private MenuItem RedoEntry1;
        private MenuItem RedoEntry2;
        private MenuItem RedoEntry3;
        private MenuItem RedoEntry4;
        private MenuItem RedoEntry5;
        private MenuItem UndoEntry1;
        private MenuItem UndoEntry2;
        private MenuItem UndoEntry3;
        private MenuItem UndoEntry4;
        private MenuItem UndoEntry5;
        private SaveFileDialog saveFileDialog;
        private MenuItem fileSaveAsHtmlMenuItem;
        private MenuItem fileSaveAsRtfMenuItem;
        private MenuItem toolsMacrosMenuItem;
        private MenuItem editFindMenuItem;
        private MenuItem editGoToMenuItem;
        private MenuItem IncrementalSearchItem;
        private MenuItem ReverseIncrementalSearchItem;
        private MenuItem filePrintPreviewMenuItem;
        private MenuItem helpSearchMenuItem;
        private MenuItem filePageSetupMenuItem;
        private MenuItem filePrintMenuItem;
        private MenuItem toolsMenu;
        private MenuItem editMakeUppercaseMenuItem;
        private MenuItem editMakeLowercaseMenuItem;
        private MenuItem editIndentMenuItem;
        private MenuItem editOutdentMenuItem;
        private MenuItem projectBuildMenuItem;
        private MenuItem helpMenu;
        private MenuItem helpAboutMenuItem;
        private MenuItem editDeleteHorizontalWhitespaceMenuItem;
        private ContextMenu editorContextMenu;
        private MenuItem contextUndoMenuItem;
        private MenuItem contextRedoMenuItem;
        private MenuItem contextCutMenuItem;
        private MenuItem contextCopyMenuItem;
        private MenuItem contextPasteMenuItem;
        private ToolBar mainToolBar;
        private ToolBarButton toolBarNewButton;
        private ToolBarButton toolBarOpenButton;
        private ToolBarButton toolBarSaveButton;
        private ToolBarButton toolBarSeparator2;
        private ToolBarButton toolBarCutButton;
        private ToolBarButton toolBarCopyButton;
        private ToolBarButton toolBarPasteButton;
        private ToolBarButton toolBarSeparator3;
        private ToolBarButton toolBarUndoButton;
        private ToolBarButton toolBarRedoButton;
        private ToolBarButton toolBarSeparator4;
        private ToolBarButton toolBarOutdentButton;
        private ToolBarButton toolBarIndentButton;
        private ToolBarButton toolBarSeparator5;
        private ToolBarButton toolBarToggleBookmarkButton;
        private ToolBarButton toolBarNextBookmarkButton;
        private ToolBarButton toolBarPreviousBookmarkButton;
        private ToolBarButton toolBarClearBookmarksButton;
        private Panel contentPanel;
        private OwnerDrawStatusBar statusBar;
        private StatusBarPanel statusTextPanel;
        private Panel statusBarHostPanel;
        private Panel dockManagerPanel;
        private DWManager dockManager;
        private ToolBarButton toolBarSeparator1;
        private MenuItem viewPropertiesMenuItem;
        private MenuItem viewOutputMenuItem;
        private ToolBarButton toolBarBuildButton;
        private ToolBarButton toolBarRunButton;
        private ToolBarButton toolBarSeparator6;
        private MenuItem copyXmlMenuItem;
        private MenuItem toolsBuildMenuItem;
        private MenuItem toolsRunMenuItem;
        private ToolBarButton toolBarSaveAllButton;
        private ImageList menuImageList;
        private MenuItem fileSaveAllMenuItem;
        private MenuItem viewTemplateExplorerMenuItem;
        private MenuItem viewDataSourceExplorerMenuItem;
        private MenuItem editSelectAllMenuItem;
        private MenuItem editMenuItem7;
        private MenuItem windowNextMenuItem;
        private MenuItem fileCloseMenuItem;
        private MenuItem fileCloseAllMenuItem;
        private MenuItem windowSplitMenuItem;
        private MenuItem helpTopicOneMenuItem;
        private MenuItem helpTopicTwoMenuItem;
        private ToolBarButton toolBarSaveOutputButton;
        private ToolBarButton toolBarCopyOutputButton;
        private MenuItem toolsCopyOutputMenuItem;
        private MenuItem toolsSaveOutputMenuItem;
        private MenuItem toolsOptionsMenuItem;
        private MenuItem toolsCompileToAssemblyMenuItem;
        private MenuItem debugStopMenuItem;
        private MenuItem debugAttachMenuItem;
        private MenuItem ViewWhiteSpaceItem;
        private MenuItem WordWrapItem;
        private MenuItem viewSourceTabMenuItem;
        private MenuItem viewOutputTabMenuItem;
        private MenuItem viewAssemblyTabMenuItem;
        private MenuItem editAdvancedMenuItem;
        private MenuItem editBookmarksMenuItem;
        private MenuItem editSurroundWithMenuItem;
        private MenuItem editSurroundFirstMenuItem;
        private MenuItem editSurroundSecondMenuItem;
        private MenuItem editSurroundThirdMenuItem;
        private MenuItem helpFileMenuItem;
        private MenuItem browserHelpIndexMenuItem;
        private MenuItem templateRunMenuItem;
        private MenuItem helpWelcomeDocumentMenuItem;
        private MenuItem templatePreviewMenuItem;
        private MenuItem templateExportMenuItem;
        private MenuItem viewBrowserMenuItem;
        private MenuItem templateCopyMenuItem;
        private MenuItem browserBackMenuItem;
        private MenuItem browserForwardMenuItem;
        private MenuItem templateMoveUpMenuItem;
        private MenuItem browserHelpTopicThreeMenuItem;
        private MenuItem templateSortMenuItem;
        private MenuItem editorSplitMenuItem;
        private MenuItem windowTileVerticallyMenuItem;
        private MenuItem windowTileHorizontallyMenuItem;
        private MenuItem windowCloseAllMenuItem;
        private MenuItem windowHideMenuItem;
        private MenuItem windowFloatingMenuItem;
        private MenuItem viewMenu;
        private MenuItem windowMenu;
        /// <summary>
        /// Eight document-window menu slots are declared, split into two groups of fields.
        /// </summary>
        private DocumentWindowMenuItem windowDocument1MenuItem;
        private DocumentWindowMenuItem windowDocument2MenuItem;
        private DocumentWindowMenuItem windowDocument3MenuItem;
        private DocumentWindowMenuItem windowDocument4MenuItem;
        private DocumentWindowMenuItem windowDocument5MenuItem;
        private MenuItem explorerNewMenuItem;
        private MenuItem explorerOpenMenuItem;
        private MenuItem RecentFilesMenu;
        private MenuItem recentFilesPlaceholderMenuItem;
        private MenuItem newTemplateFromFileMenuItem;
        private MenuItem newSampleTemplateMenuItem;
        private MenuItem newQuickStartTemplateMenuItem;
        private ContextMenu newDropDownMenu;
        private MenuItem newButtonTemplateFromFileMenuItem;
        private MenuItem newButtonSampleTemplateMenuItem;
        private MenuItem newButtonQuickStartTemplateMenuItem;
        private MenuItem editSurroundFifthMenuItem;
        private MenuItem toolsHighlightingStyleEditorMenuItem;
        private DocumentWindowMenuItem windowDocument6MenuItem;
        private DocumentWindowMenuItem windowDocument7MenuItem;
        private DocumentWindowMenuItem windowDocument8MenuItem;
        private MenuItem outputClearMenuItem;
        private MenuItem windowAutoHideMenuItem;
        private MenuItem windowDockAllMenuItem;
        private MenuItem newBlankTemplateMenuItem;
        private ToolBarButton toolBarSurroundButton;
        private ToolBarButton toolBarSeparator7;
        private ContextMenu surroundDropDownMenu;
        private MenuItem surroundButtonFirstMenuItem;
        private MenuItem surroundButtonFifthMenuItem;
        private MenuItem surroundButtonSecondMenuItem;
        private MenuItem surroundButtonThirdMenuItem;
        private MenuItem helpDocumentMenuItem;
        private MenuItem scriptMenuItem6;
        private MenuItem helpRegisterMenuItem;
        private MenuItem editOutliningMenuItem;
        private MenuItem editToggleAllOutliningMenuItem;
        private MenuItem editAutomaticOutliningMenuItem;
        private MenuItem scriptMenuItem11;
        private MenuItem scriptMenuItem12;
        private MenuItem contextOutliningMenuItem;
        private MenuItem editToggleOutliningExpansionMenuItem;
        private MenuItem contextToggleOutliningExpansionMenuItem;
        private MenuItem contextToggleAllOutliningMenuItem;
        private MenuItem contextAutomaticOutliningMenuItem;
        private MenuItem surroundButtonFourthMenuItem;
        private MenuItem surroundButtonSixthMenuItem;
        private MenuItem surroundButtonSeventhMenuItem;
        private MenuItem surroundButtonEighthMenuItem;
        private MenuItem surroundButtonNinthMenuItem;
        private MenuItem editSurroundFourthMenuItem;
        private MenuItem editSurroundSixthMenuItem;
        private MenuItem editSurroundSeventhMenuItem;
        private MenuItem editSurroundEighthMenuItem;
        private MenuItem editSurroundNinthMenuItem;
        private MenuItem editCollapseOutliningRegionsMenuItem;
        private MenuItem contextCollapseOutliningRegionsMenuItem;
        private MenuItem helpTipOfTheDayMenuItem;
        private MenuItem surroundButtonTenthMenuItem;
        private MenuItem surroundButtonEleventhMenuItem;
        private MenuItem editSurroundTenthMenuItem;
        private MenuItem editSurroundEleventhMenuItem;
        private MenuItem scriptMenuItem35;
        private MenuItem helpBugReportMenuItem;
        private MenuItem helpExternalLinkMenuItem;
        private MenuItem fileSaveAsMenuItem;
        private MenuItem copyPropertySetXmlMenuItem;
        private MenuItem pastePropertySetXmlMenuItem;
        private MenuItem savePropertySetXmlMenuItem;
        private MenuItem scriptMenuItem42;
        private MenuItem loadPropertySetXmlMenuItem;
        private MenuItem scriptMenuItem44;
        /// <summary>
        /// The type is fully qualified because System.Threading is also imported and has its own
        /// Timer type.
        /// </summary>
        private System.Windows.Forms.Timer tipOfTheDayTimer;

        private bool ctrlPressed = false;
        private bool isSwitchingDocuments = false;
        /// <summary>
        /// One find/replace options object is created with the form and lives as long as the form
        /// does.
        /// </summary>
        private FindReplaceOptions FindOptions = new FindReplaceOptions();
        private Control activeDocumentControl = null;
        private bool isInitialized = false;

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed at compile time
        /// unless the BETA symbol is defined where the caller is compiled. The body itself is still
        /// compiled in every build.
        /// </summary>
        [Conditional("BETA")]
        protected void CheckBetaExpiration()
        {
            // Compares local time against a fixed cutoff. Past the cutoff, it shows an error box
            // and then calls Application.Exit, which returns to the caller rather than ending the
            // process on the spot.
            if(DateTime.Now > new DateTime(2004, 3, 16))
            {
                MessageBox.Show(null, "This is a Beta version of CodeSmith Studio and has expired", "CodeSmith Studio 3.0", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        internal MainForm()
        {
            // The license gate runs first. An unlicensed edition therefore throws
            // FeatureNotAllowedException before any control or window is created.
            if(!CodeSmithLicense.AllowProfessionalFeature)
                throw new FeatureNotAllowedException("CodeSmith Studio 3.0", "Requires Professional CodeSmith License");

            //Display Splash
            if((!CodeSmith.Engine.CodeSmithLicense.IsTrial) && (Configuration.GetConfiguration().DisplaySplashScreenOnStartup))
            {
                SplashScreen.LaunchSplash();
            }  

            // Must run before InitializeWorkspace and before any layout code, because those steps
            // depend on designer-created controls such as dockManager.
            InitializeComponent();

            InitializeWorkspace();

            // Adds this form's IMessageFilter implementation to the application's message loop.
            // Messages such as the key messages above then pass through the form before reaching
            // the focused control.
            Application.AddMessageFilter(this);

            // The start page is only offered on the parameterless path. The file constructor opens
            // its file instead.
            if(Configuration.GetConfiguration().ShowStartPageOnStartup)
                RefreshWelcomeDocument();
        }

        internal MainForm(FileInfo info)
        {
            if(!CodeSmithLicense.AllowProfessionalFeature)
                throw new FeatureNotAllowedException("CodeSmith Studio 3.0", "Requires Professional CodeSmith License");

            //Display Splash
            if((!CodeSmith.Engine.CodeSmithLicense.IsTrial) && (Configuration.GetConfiguration().DisplaySplashScreenOnStartup))
            {
                SplashScreen.LaunchSplash();
            }

            // This assignment runs before InitializeComponent and overrides the field
            // initializer's true, which ran before the constructor body began.
            _showTipOfTheDay = false;

            InitializeComponent();

            InitializeWorkspace();

            Application.AddMessageFilter(this);

            // Opening the file is the last step, so the workspace and message filter already exist
            // when it runs.
            OpenFile(info);
        }

        #region Configuration, Load, Save
        /// <summary>
        /// Stays null until the first call to CurrentConfiguration, which fills it.
        /// </summary>
        private Configuration configuration = null;
        private ArrayList recentDocumentKeys = new ArrayList();
        private bool _showTipOfTheDay = true;

        private void SaveLayout()
        {
            // The configuration is saved first. It is therefore written even if every attempt to
            // write the layout below fails.
            this.CurrentConfiguration().Save();

            // The directory string is concatenated directly with the file name.
            // LoadLayoutOrDefault builds the identical path, so the two must be kept in step.
            string fileName = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "CodeSmith.Studio.Layout";			

            int retries = 0;

            // Retries only on IOException: one first attempt, then up to five retries 500 ms
            // apart. On the sixth consecutive failure, retries reaches 6, exceeds 5, and the loop
            // gives up silently after about 2.5 seconds of sleeping. Any other exception type
            // escapes to the caller.
            while(true)
            {
                try										
                {						
                    dockManager.SaveLayoutToFile(fileName);
                    break;						
                }					
                catch(IOException)						
                {							
                    retries++;
                    if(retries > 5)								break;
                    Thread.Sleep(500);				
                }			
            }
        }			

        private void LoadLayoutOrDefault()
        {
            this.CurrentConfiguration().RegisterForm("MainForm", this);

            // Prompts only when association checking is turned on and the file associations are
            // not already in place.
            if(CodeSmith.Gui.Configuration.GetConfiguration().CheckFileAssociations && !CodeSmith.Gui.FileAssociationManager.IsAssociated)
            {   
                DontAskAgainDialogResult res
                    = DontAskAgainMessageBox.Show(
                    this,
                    "It is highly recommended that you associate\n" +
                    ".cst .cse .cs .cpp .htm .html .aspx .ascx\n" +
                    "files with CodeSmith Studio, would you like\n" +
                    "to do this now?\n\n" + 
                    "You may change this setting from within the Options Dialog",
                    StringDecoder.Decode("ᒭᓘᓗᒐᓝᒉᓊᓜᓔᒉᓊᓐᓊᓒᓗ"),
                    "CodeSmith Studio",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // Only a Yes answer adds the associations.
                if(res.DialogResult == DialogResult.Yes)
                    CodeSmith.Gui.FileAssociationManager.AddFileAssociation();

                // The don't-ask flag is honored whatever the answer. Choosing No with the box
                // checked also stops future prompts, because it clears the in-memory setting.
                if(res.DontAskAgain)
                    CodeSmith.Gui.Configuration.GetConfiguration().CheckFileAssociations = false;
            }

            // Configuration settings are applied before the layout is loaded or built.
            ApplyConfigurationSettings();

            string fileName = CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + "CodeSmith.Studio.Layout";

            if(File.Exists(fileName))
            {
                // Any exception from loading, not only an I/O error, is caught and replaced by the
                // default layout. A bad layout file therefore does not stop startup. The file
                // stays on disk until the next successful SaveLayout overwrites it.
                try
                {
                    dockManager.LoadLayoutFromFile(fileName);
                }
                catch
                {
                    CreateToolWindows();
                }
            }
            else
            {
                // When no saved layout file exists, the default layout is built instead.
                CreateToolWindows();
            }
        }

        /// <summary>
        /// Builds the default layout. Sizes come from the form's size at the time of the call. For
        /// a 1000 x 800 form, the template explorer is 250 x 320, Properties 250 x 480, Output 1000
        /// x 200 and the data-source explorer 250 x 800.
        /// </summary>
        internal void CreateToolWindows()
        {
            // The current layout is cleared first, so the four windows below are added to an empty
            // layout. This matters when the call comes from the load fallback after a partial
            // load.
            dockManager.ClearLayout();

            // New panels are created on every call. The results panel and the template explorer
            // receive this form; the data-source explorer takes no arguments.
            outputPanel = new ResultsPanel(this);
            templateExplorerPanel = new CodeTemplateExplorerPanel(this);
            dataSourceExplorerPanel = new DataSourceExplorerPanel();

            // The keys and titles of the View menu's handlers, which ResolveDockChild and
            // CacheToolWindows look up when a saved layout is loaded.
            TemplateExplorerWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒮᓡᓙᓕᓘᓛᓎᓛ"), StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒉᒮᓡᓙᓕᓘᓛᓎᓛ"), 20, templateExplorerPanel);
            DataSourceExplorerWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒮᓡᓙᓕᓘᓛᓎᓛ"), StringDecoder.Decode("ᒼᓌᓑᓎᓖᓊᒉᒮᓡᓙᓕᓘᓛᓎᓛ"), 27, dataSourceExplorerPanel);
            PropertyGridWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ"), StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"), 22, propertyGrid);
            OutputToolWindow = dockManager.CreateToolWindow(StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝᓀᓒᓗᓍᓘᓠ"), StringDecoder.Decode("ᒸᓞᓝᓙᓞᓝ"), 21, outputPanel);

            // Must be docked before the next line, which docks Properties into TemplateExplorerWindow's
            // parent container.
            TemplateExplorerWindow.DockTo(dockManager, DockStyle.Right, new Size(Convert.ToInt32(this.Width * 0.25), Convert.ToInt32(this.Height * 0.4)));
            // 0.4 and 0.6 of the height together fill the right side, template explorer above Properties.
            PropertyGridWindow.DockTo(TemplateExplorerWindow.Parent, DockStyle.Bottom, new Size(Convert.ToInt32(this.Width * 0.25), Convert.ToInt32(this.Height * 0.6)));

            // Each AutoHideSize repeats its window's docked size, so showing the window from
            // auto-hide keeps the same proportions. Convert.ToInt32 rounds to nearest, with ties
            // going to even. For example, a width of 1002 gives 250.5, which becomes 250, and a
            // width of 1003 gives 250.75, which becomes 251.
            TemplateExplorerWindow.AutoHideSize        = new Size(Convert.ToInt32(this.Width * 0.25), Convert.ToInt32(this.Height * 0.4));
            PropertyGridWindow.AutoHideSize        = new Size(Convert.ToInt32(this.Width * 0.25), Convert.ToInt32(this.Height * 0.6));
            // Output is docked to dockManager.Workspace, not to dockManager itself as the side
            // windows are. Its height is a quarter of the form's height and its width is the full
            // form width.
            OutputToolWindow.DockTo(dockManager.Workspace, DockStyle.Bottom, new Size(this.Width, Convert.ToInt32(this.Height * 0.25)));
            OutputToolWindow.AutoHideSize    = new Size(this.Width, Convert.ToInt32(this.Height * 0.25));

            // Docked on the left at the full form height, then switched straight to AutoHide, so
            // it starts collapsed. Its AutoHideSize is set after the state change and keeps the
            // same quarter width and full height.
            DataSourceExplorerWindow.DockTo(dockManager, DockStyle.Left, new Size(Convert.ToInt32(this.Width * 0.25), this.Height));
            DataSourceExplorerWindow.State = DWToolWindowState.AutoHide;
            DataSourceExplorerWindow.AutoHideSize = new Size(Convert.ToInt32(this.Width * 0.25), this.Height);
        }		
        #endregion

        #region Dispose
        /// <summary>
        /// Designer components are disposed only when disposing is true. On the finalizer path,
        /// where it is false, only the base cleanup runs.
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
        #endregion

        #region Properties
        /// <summary>
        /// Lazily caches the configuration. The first call fetches it from
        /// Configuration.GetConfiguration; later calls return the cached object without fetching
        /// again. SaveLayout's Save and LoadLayoutOrDefault's RegisterForm both go through this
        /// method, so they work on the same object.
        /// </summary>
        internal Configuration CurrentConfiguration()
        {
            if(configuration == null)
                configuration = Configuration.GetConfiguration();

            return configuration;
        }
        #endregion
    }
}
