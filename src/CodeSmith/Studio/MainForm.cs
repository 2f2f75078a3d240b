/*
 * Builds the main window's menus, toolbar, docking area and status bar, and wires their events to
 * handlers.
 */
namespace CodeSmith.Studio
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;

	using ActiproSoftware.DockableWindow;

	public partial class MainForm : Form, IMessageFilter
	{
		/// <summary>
		/// Layout stays suspended until every control is configured, then resumes once.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(MainForm));
			this.redoDropDownMenu = new ContextMenu();
			this.RedoEntry1 = new MenuItem();
			this.RedoEntry2 = new MenuItem();
			this.RedoEntry3 = new MenuItem();
			this.RedoEntry4 = new MenuItem();
			this.RedoEntry5 = new MenuItem();
			this.undoDropDownMenu = new ContextMenu();
			this.UndoEntry1 = new MenuItem();
			this.UndoEntry2 = new MenuItem();
			this.UndoEntry3 = new MenuItem();
			this.UndoEntry4 = new MenuItem();
			this.UndoEntry5 = new MenuItem();
			this.editMenuItem2 = new MenuItem();
			this.fileOpenMenuItem = new MenuItem();
			this.fileMenuItem8 = new MenuItem();
			this.fileMenu = new MenuItem();
			this.fileNewMenuItem = new MenuItem();
			this.newTemplateFromFileMenuItem = new MenuItem();
			this.newSampleTemplateMenuItem = new MenuItem();
			this.newQuickStartTemplateMenuItem = new MenuItem();
			this.newBlankTemplateMenuItem = new MenuItem();
			this.fileSaveMenuItem = new MenuItem();
			this.fileSaveAsMenuItem = new MenuItem();
			this.fileSaveAllMenuItem = new MenuItem();
			this.windowNextMenuItem = new MenuItem();
			this.fileCloseMenuItem = new MenuItem();
			this.fileCloseAllMenuItem = new MenuItem();
			this.RecentFilesMenu = new MenuItem();
			this.recentFilesPlaceholderMenuItem = new MenuItem();
			this.explorerOpenMenuItem = new MenuItem();
			this.fileSaveAsHtmlMenuItem = new MenuItem();
			this.fileSaveAsRtfMenuItem = new MenuItem();
			this.toolsMacrosMenuItem = new MenuItem();
			this.filePrintMenuItem = new MenuItem();
			this.filePageSetupMenuItem = new MenuItem();
			this.filePrintPreviewMenuItem = new MenuItem();
			this.helpSearchMenuItem = new MenuItem();
			this.fileExitMenuItem = new MenuItem();
			this.editRedoMenuItem = new MenuItem();
			this.editNextBookmarkMenuItem = new MenuItem();
			this.toolImageList = new ImageList(this.components);
			this.openDialog = new OpenFileDialog();
			this.editClearBookmarksMenuItem = new MenuItem();
			this.editDeleteMenuItem = new MenuItem();
			this.editCopyMenuItem = new MenuItem();
			this.editPasteMenuItem = new MenuItem();
			this.editMenu = new MenuItem();
			this.editUndoMenuItem = new MenuItem();
			this.editCutMenuItem = new MenuItem();
			this.editMenuItem7 = new MenuItem();
			this.editSelectAllMenuItem = new MenuItem();
			this.projectBuildMenuItem = new MenuItem();
			this.editFindMenuItem = new MenuItem();
			this.editGoToMenuItem = new MenuItem();
			this.debugStopMenuItem = new MenuItem();
			this.editAdvancedMenuItem = new MenuItem();
			this.editMakeUppercaseMenuItem = new MenuItem();
			this.editMakeLowercaseMenuItem = new MenuItem();
			this.editDeleteHorizontalWhitespaceMenuItem = new MenuItem();
			this.ViewWhiteSpaceItem = new MenuItem();
			this.WordWrapItem = new MenuItem();
			this.IncrementalSearchItem = new MenuItem();
			this.ReverseIncrementalSearchItem = new MenuItem();
			this.editIndentMenuItem = new MenuItem();
			this.editOutdentMenuItem = new MenuItem();
			this.editBookmarksMenuItem = new MenuItem();
			this.editToggleBookmarkMenuItem = new MenuItem();
			this.editPreviousBookmarkMenuItem = new MenuItem();
			this.editOutliningMenuItem = new MenuItem();
			this.editToggleOutliningExpansionMenuItem = new MenuItem();
			this.editToggleAllOutliningMenuItem = new MenuItem();
			this.editAutomaticOutliningMenuItem = new MenuItem();
			this.editCollapseOutliningRegionsMenuItem = new MenuItem();
			this.editSurroundWithMenuItem = new MenuItem();
			this.editSurroundFirstMenuItem = new MenuItem();
			this.editSurroundFifthMenuItem = new MenuItem();
			this.editSurroundSecondMenuItem = new MenuItem();
			this.editSurroundThirdMenuItem = new MenuItem();
			this.editSurroundFourthMenuItem = new MenuItem();
			this.editSurroundSixthMenuItem = new MenuItem();
			this.editSurroundSeventhMenuItem = new MenuItem();
			this.editSurroundEighthMenuItem = new MenuItem();
			this.editSurroundNinthMenuItem = new MenuItem();
			this.editSurroundTenthMenuItem = new MenuItem();
			this.editSurroundEleventhMenuItem = new MenuItem();
			this.editorContextMenu = new ContextMenu();
			this.contextUndoMenuItem = new MenuItem();
			this.contextRedoMenuItem = new MenuItem();
			this.scriptMenuItem11 = new MenuItem();
			this.contextCutMenuItem = new MenuItem();
			this.contextCopyMenuItem = new MenuItem();
			this.contextPasteMenuItem = new MenuItem();
			this.scriptMenuItem12 = new MenuItem();
			this.contextOutliningMenuItem = new MenuItem();
			this.contextToggleOutliningExpansionMenuItem = new MenuItem();
			this.contextToggleAllOutliningMenuItem = new MenuItem();
			this.contextAutomaticOutliningMenuItem = new MenuItem();
			this.contextCollapseOutliningRegionsMenuItem = new MenuItem();
			this.mainMenu = new MainMenu();
			this.viewMenu = new MenuItem();
			this.viewSourceTabMenuItem = new MenuItem();
			this.viewOutputTabMenuItem = new MenuItem();
			this.viewAssemblyTabMenuItem = new MenuItem();
			this.templateRunMenuItem = new MenuItem();
			this.viewTemplateExplorerMenuItem = new MenuItem();
			this.viewDataSourceExplorerMenuItem = new MenuItem();
			this.viewPropertiesMenuItem = new MenuItem();
			this.viewOutputMenuItem = new MenuItem();
			this.debugAttachMenuItem = new MenuItem();
			this.viewBrowserMenuItem = new MenuItem();
			this.browserHelpIndexMenuItem = new MenuItem();
			this.templateCopyMenuItem = new MenuItem();
			this.browserBackMenuItem = new MenuItem();
			this.browserForwardMenuItem = new MenuItem();
			this.templateMoveUpMenuItem = new MenuItem();
			this.browserHelpTopicThreeMenuItem = new MenuItem();
			this.toolsMenu = new MenuItem();
			this.toolsBuildMenuItem = new MenuItem();
			this.toolsRunMenuItem = new MenuItem();
			this.toolsCopyOutputMenuItem = new MenuItem();
			this.toolsSaveOutputMenuItem = new MenuItem();
			this.toolsCompileToAssemblyMenuItem = new MenuItem();
			this.copyXmlMenuItem = new MenuItem();
			this.copyPropertySetXmlMenuItem = new MenuItem();
			this.pastePropertySetXmlMenuItem = new MenuItem();
			this.scriptMenuItem42 = new MenuItem();
			this.savePropertySetXmlMenuItem = new MenuItem();
			this.loadPropertySetXmlMenuItem = new MenuItem();
			this.scriptMenuItem44 = new MenuItem();
			this.toolsHighlightingStyleEditorMenuItem = new MenuItem();
			this.toolsOptionsMenuItem = new MenuItem();
			this.windowMenu = new MenuItem();
			this.editorSplitMenuItem = new MenuItem();
			this.outputClearMenuItem = new MenuItem();
			this.windowAutoHideMenuItem = new MenuItem();
			this.windowHideMenuItem = new MenuItem();
			this.windowFloatingMenuItem = new MenuItem();
			this.templateSortMenuItem = new MenuItem();
			this.windowDockAllMenuItem = new MenuItem();
			this.windowTileVerticallyMenuItem = new MenuItem();
			this.windowTileHorizontallyMenuItem = new MenuItem();
			this.windowCloseAllMenuItem = new MenuItem();
			this.templateExportMenuItem = new MenuItem();
			this.windowDocument1MenuItem = new DocumentWindowMenuItem();
			this.windowDocument2MenuItem = new DocumentWindowMenuItem();
			this.windowDocument3MenuItem = new DocumentWindowMenuItem();
			this.windowDocument4MenuItem = new DocumentWindowMenuItem();
			this.windowDocument5MenuItem = new DocumentWindowMenuItem();
			this.windowDocument6MenuItem = new DocumentWindowMenuItem();
			this.windowDocument7MenuItem = new DocumentWindowMenuItem();
			this.windowDocument8MenuItem = new DocumentWindowMenuItem();
			this.explorerNewMenuItem = new MenuItem();
			this.helpMenu = new MenuItem();
			this.helpDocumentMenuItem = new MenuItem();
			this.helpFileMenuItem = new MenuItem();
			this.scriptMenuItem6 = new MenuItem();
			this.helpTopicOneMenuItem = new MenuItem();
			this.helpTopicTwoMenuItem = new MenuItem();
			this.templatePreviewMenuItem = new MenuItem();
			this.helpWelcomeDocumentMenuItem = new MenuItem();
			this.helpTipOfTheDayMenuItem = new MenuItem();
			this.scriptMenuItem35 = new MenuItem();
			this.helpBugReportMenuItem = new MenuItem();
			this.helpExternalLinkMenuItem = new MenuItem();
			this.windowSplitMenuItem = new MenuItem();
			this.helpRegisterMenuItem = new MenuItem();
			this.helpAboutMenuItem = new MenuItem();
			this.saveFileDialog = new SaveFileDialog();
			this.mainToolBar = new ToolBar();
			this.toolBarSeparator1 = new ToolBarButton();
			this.toolBarNewButton = new ToolBarButton();
			this.newDropDownMenu = new ContextMenu();
			this.newButtonTemplateFromFileMenuItem = new MenuItem();
			this.newButtonSampleTemplateMenuItem = new MenuItem();
			this.newButtonQuickStartTemplateMenuItem = new MenuItem();
			this.toolBarOpenButton = new ToolBarButton();
			this.toolBarSaveButton = new ToolBarButton();
			this.toolBarSaveAllButton = new ToolBarButton();
			this.toolBarSeparator2 = new ToolBarButton();
			this.toolBarCutButton = new ToolBarButton();
			this.toolBarCopyButton = new ToolBarButton();
			this.toolBarPasteButton = new ToolBarButton();
			this.toolBarSeparator3 = new ToolBarButton();
			this.toolBarUndoButton = new ToolBarButton();
			this.toolBarRedoButton = new ToolBarButton();
			this.toolBarSeparator4 = new ToolBarButton();
			this.toolBarOutdentButton = new ToolBarButton();
			this.toolBarIndentButton = new ToolBarButton();
			this.toolBarSeparator5 = new ToolBarButton();
			this.toolBarBuildButton = new ToolBarButton();
			this.toolBarRunButton = new ToolBarButton();
			this.toolBarCopyOutputButton = new ToolBarButton();
			this.toolBarSaveOutputButton = new ToolBarButton();
			this.toolBarSeparator6 = new ToolBarButton();
			this.toolBarSurroundButton = new ToolBarButton();
			this.surroundDropDownMenu = new ContextMenu();
			this.surroundButtonFirstMenuItem = new MenuItem();
			this.surroundButtonFifthMenuItem = new MenuItem();
			this.surroundButtonSecondMenuItem = new MenuItem();
			this.surroundButtonThirdMenuItem = new MenuItem();
			this.surroundButtonFourthMenuItem = new MenuItem();
			this.surroundButtonSixthMenuItem = new MenuItem();
			this.surroundButtonSeventhMenuItem = new MenuItem();
			this.surroundButtonTenthMenuItem = new MenuItem();
			this.surroundButtonEighthMenuItem = new MenuItem();
			this.surroundButtonNinthMenuItem = new MenuItem();
			this.surroundButtonEleventhMenuItem = new MenuItem();
			this.toolBarSeparator7 = new ToolBarButton();
			this.toolBarToggleBookmarkButton = new ToolBarButton();
			this.toolBarNextBookmarkButton = new ToolBarButton();
			this.toolBarPreviousBookmarkButton = new ToolBarButton();
			this.toolBarClearBookmarksButton = new ToolBarButton();
			this.contentPanel = new Panel();
			this.statusBarHostPanel = new Panel();
			this.dockManagerPanel = new Panel();
			this.dockManager = new DWManager();
			this.statusBar = new OwnerDrawStatusBar();
			this.statusTextPanel = new StatusBarPanel();
			this.menuImageList = new ImageList(this.components);
			this.contentPanel.SuspendLayout();
			this.statusBarHostPanel.SuspendLayout();
			this.dockManagerPanel.SuspendLayout();
			((ISupportInitialize)(this.statusTextPanel)).BeginInit();
			this.SuspendLayout();

			this.redoDropDownMenu.MenuItems.AddRange(new MenuItem[] {
				this.RedoEntry1,
				this.RedoEntry2,
				this.RedoEntry3,
				this.RedoEntry4,
				this.RedoEntry5});
			this.redoDropDownMenu.Popup += new EventHandler(this.UpdateRedoMenu);
			this.RedoEntry1.Index = 0;
			this.RedoEntry1.Text = StringDecoder.Decode("ᒻᓎᓍᓘᒚ");
			this.RedoEntry1.Click += new EventHandler(this.RedoOnce);
			this.RedoEntry2.Index = 1;
			this.RedoEntry2.Text = StringDecoder.Decode("ᒻᓎᓍᓘᒛ");
			this.RedoEntry2.Click += new EventHandler(this.RedoTwice);
			this.RedoEntry3.Index = 2;
			this.RedoEntry3.Text = StringDecoder.Decode("ᒻᓎᓍᓘᒜ");
			this.RedoEntry3.Click += new EventHandler(this.RedoThrice);
			this.RedoEntry4.Index = 3;
			this.RedoEntry4.Text = StringDecoder.Decode("ᒻᓎᓍᓘᒝ");
			this.RedoEntry4.Click += new EventHandler(this.RedoFourTimes);
			this.RedoEntry5.Index = 4;
			this.RedoEntry5.Text = StringDecoder.Decode("ᒻᓎᓍᓘᒞ");
			this.RedoEntry5.Click += new EventHandler(this.RedoFiveTimes);

			this.undoDropDownMenu.MenuItems.AddRange(new MenuItem[] {
				this.UndoEntry1,
				this.UndoEntry2,
				this.UndoEntry3,
				this.UndoEntry4,
				this.UndoEntry5});
			this.undoDropDownMenu.Popup += new EventHandler(this.UpdateUndoMenu);
			this.UndoEntry1.Index = 0;
			this.UndoEntry1.Text = StringDecoder.Decode("ᒾᓗᓍᓘᒚ");
			this.UndoEntry1.Click += new EventHandler(this.UndoOnce);
			this.UndoEntry2.Index = 1;
			this.UndoEntry2.Text = StringDecoder.Decode("ᒾᓗᓍᓘᒛ");
			this.UndoEntry2.Click += new EventHandler(this.UndoTwice);
			this.UndoEntry3.Index = 2;
			this.UndoEntry3.Text = StringDecoder.Decode("ᒾᓗᓍᓘᒜ");
			this.UndoEntry3.Click += new EventHandler(this.UndoThrice);
			this.UndoEntry4.Index = 3;
			this.UndoEntry4.Text = StringDecoder.Decode("ᒾᓗᓍᓘᒝ");
			this.UndoEntry4.Click += new EventHandler(this.UndoFourTimes);
			this.UndoEntry5.Index = 4;
			this.UndoEntry5.Text = StringDecoder.Decode("ᒾᓗᓍᓘᒞ");
			this.UndoEntry5.Click += new EventHandler(this.UndoFiveTimes);

			this.editMenuItem2.Index = 2;
			this.editMenuItem2.Text = StringDecoder.Decode("ᒖ");
			this.fileOpenMenuItem.Index = 1;
			this.fileOpenMenuItem.Shortcut = Shortcut.CtrlO;
			this.fileOpenMenuItem.Text = StringDecoder.Decode("ᒏᒸᓙᓎᓗᒗᒗᒗ");
			this.fileOpenMenuItem.Click += new EventHandler(this.OpenFileCommand);
			this.fileMenuItem8.Index = 8;
			this.fileMenuItem8.Text = StringDecoder.Decode("ᒖ");

			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new MenuItem[] {
				this.fileNewMenuItem,
				this.fileOpenMenuItem,
				this.fileSaveMenuItem,
				this.fileSaveAsMenuItem,
				this.fileSaveAllMenuItem,
				this.windowNextMenuItem,
				this.fileCloseMenuItem,
				this.fileCloseAllMenuItem,
				this.fileMenuItem8,
				this.RecentFilesMenu,
				this.explorerOpenMenuItem,
				this.fileSaveAsHtmlMenuItem,
				this.fileSaveAsRtfMenuItem,
				this.toolsMacrosMenuItem,
				this.filePrintMenuItem,
				this.filePageSetupMenuItem,
				this.filePrintPreviewMenuItem,
				this.helpSearchMenuItem,
				this.fileExitMenuItem});
			this.fileMenu.Text = StringDecoder.Decode("ᒏᒯᓒᓕᓎ");

			this.fileNewMenuItem.Index = 0;
			this.fileNewMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.newTemplateFromFileMenuItem,
				this.newSampleTemplateMenuItem,
				this.newQuickStartTemplateMenuItem,
				this.newBlankTemplateMenuItem});
			this.fileNewMenuItem.Text = StringDecoder.Decode("ᒏᒷᓎᓠ");
			this.fileNewMenuItem.Click += new EventHandler(this.NewFileCommand);
			this.newTemplateFromFileMenuItem.Index = 0;
			this.newTemplateFromFileMenuItem.Text = StringDecoder.Decode("ᒏᒬᒌᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newTemplateFromFileMenuItem.Click += new EventHandler(this.NewTemplateFromFile);
			this.newSampleTemplateMenuItem.Index = 1;
			this.newSampleTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒿᒫᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newSampleTemplateMenuItem.Click += new EventHandler(this.LoadSampleTemplate);
			this.newQuickStartTemplateMenuItem.Index = 2;
			this.newQuickStartTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒳᒼᓌᓛᓒᓙᓝᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newQuickStartTemplateMenuItem.Click += new EventHandler(this.LoadQuickStartTemplate);
			this.newBlankTemplateMenuItem.Index = 3;
			this.newBlankTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒫᓕᓊᓗᓔᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newBlankTemplateMenuItem.Click += new EventHandler(this.NewBlankTemplate);

			this.fileSaveMenuItem.Index = 2;
			this.fileSaveMenuItem.Shortcut = Shortcut.CtrlS;
			this.fileSaveMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎ");
			this.fileSaveMenuItem.Click += new EventHandler(this.SaveFileCommand);
			this.fileSaveAsMenuItem.Index = 3;
			this.fileSaveAsMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒏᒪᓜᒗᒗᒗ");
			this.fileSaveAsMenuItem.Click += new EventHandler(this.SaveFileAsCommand);
			this.fileSaveAllMenuItem.Index = 4;
			this.fileSaveAllMenuItem.Shortcut = Shortcut.CtrlShiftS;
			this.fileSaveAllMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒪᒏᓕᓕ");
			this.fileSaveAllMenuItem.Click += new EventHandler(this.SaveAllFiles);
			this.windowNextMenuItem.Index = 5;
			this.windowNextMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.fileCloseMenuItem.Index = 6;
			this.fileCloseMenuItem.Shortcut = Shortcut.CtrlF4;
			this.fileCloseMenuItem.Text = StringDecoder.Decode("ᒏᒬᓕᓘᓜᓎ");
			this.fileCloseMenuItem.Click += new EventHandler(this.CloseFileCommand);
			this.fileCloseAllMenuItem.Index = 7;
			this.fileCloseAllMenuItem.Text = StringDecoder.Decode("ᒬᓕᓘᓜᓎᒉᒪᓕᓕ");
			this.fileCloseAllMenuItem.Click += new EventHandler(this.CloseAllFilesCommand);

			this.RecentFilesMenu.Index = 9;
			this.RecentFilesMenu.MenuItems.AddRange(new MenuItem[] {
				this.recentFilesPlaceholderMenuItem});
			this.RecentFilesMenu.Text = StringDecoder.Decode("ᒻᓎᓌᓎᓗᓝᒉᒏᒯᓒᓕᓎᓜ");
			this.RecentFilesMenu.Popup += new EventHandler(this.UpdateRecentFilesMenu);
			this.recentFilesPlaceholderMenuItem.Index = 0;
			this.recentFilesPlaceholderMenuItem.Text = StringDecoder.Decode("ᒏᒚᒉᒯᓒᓕᓎᒉᒚ");
			this.recentFilesPlaceholderMenuItem.Visible = false;

			this.explorerOpenMenuItem.Index = 10;
			this.explorerOpenMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.fileSaveAsHtmlMenuItem.Index = 11;
			this.fileSaveAsHtmlMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᓊᓜᒉᒱᒽᒶᒵ");
			this.fileSaveAsHtmlMenuItem.Click += new EventHandler(this.SaveAsHtmlCommand);
			this.fileSaveAsRtfMenuItem.Index = 12;
			this.fileSaveAsRtfMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᓊᓜᒉᒻᒽᒯ");
			this.fileSaveAsRtfMenuItem.Click += new EventHandler(this.SaveAsRtfCommand);
			this.toolsMacrosMenuItem.Index = 13;
			this.toolsMacrosMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.filePrintMenuItem.Index = 14;
			this.filePrintMenuItem.Shortcut = Shortcut.CtrlP;
			this.filePrintMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓒᓗᓝᒗᒗᒗ");
			this.filePrintMenuItem.Click += new EventHandler(this.PrintFileCommand);
			this.filePageSetupMenuItem.Index = 15;
			this.filePageSetupMenuItem.Text = StringDecoder.Decode("ᒹᓊᓐᓎᒉᒼᓎᒏᓝᓞᓙᒗᒗᒗ");
			this.filePageSetupMenuItem.Click += new EventHandler(this.PageSetupCommand);
			this.filePrintPreviewMenuItem.Index = 16;
			this.filePrintPreviewMenuItem.Text = StringDecoder.Decode("ᒹᓛᓒᓗᓝᒉᒹᓛᓎᓟᓒᓎᒏᓠᒗᒗᒗ");
			this.filePrintPreviewMenuItem.Click += new EventHandler(this.PrintPreviewCommand);
			this.helpSearchMenuItem.Index = 17;
			this.helpSearchMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.fileExitMenuItem.Index = 18;
			this.fileExitMenuItem.Text = StringDecoder.Decode("ᒮᒏᓡᓒᓝ");
			this.fileExitMenuItem.Click += new EventHandler(this.ExitCommand);

			this.editRedoMenuItem.Index = 1;
			this.editRedoMenuItem.Shortcut = Shortcut.CtrlY;
			this.editRedoMenuItem.Text = StringDecoder.Decode("ᒏᒻᓎᓍᓘ");
			this.editRedoMenuItem.Click += new EventHandler(this.RedoShortcut);
			this.editNextBookmarkMenuItem.Index = 1;
			this.editNextBookmarkMenuItem.Shortcut = Shortcut.CtrlShiftN;
			this.editNextBookmarkMenuItem.Text = StringDecoder.Decode("ᒏᒷᓎᓡᓝᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editNextBookmarkMenuItem.Click += new EventHandler(this.NextBookmarkCommand);

			this.toolImageList.ImageSize = new Size(16, 16);
			this.toolImageList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringDecoder.Decode("ᓒᓖᓊᓐᓎᒵᓒᓜᓝᒗᒲᓖᓊᓐᓎᒼᓝᓛᓎᓊᓖ"))));
			this.toolImageList.TransparentColor = Color.Transparent;

			this.editClearBookmarksMenuItem.Index = 3;
			this.editClearBookmarksMenuItem.Shortcut = Shortcut.CtrlShiftL;
			this.editClearBookmarksMenuItem.Text = StringDecoder.Decode("ᒏᒬᓕᓎᓊᓛᒉᒫᓘᓘᓔᓖᓊᓛᓔᓜ");
			this.editClearBookmarksMenuItem.Click += new EventHandler(this.ClearBookmarksCommand);
			this.editDeleteMenuItem.Index = 6;
			this.editDeleteMenuItem.Shortcut = Shortcut.Del;
			this.editDeleteMenuItem.Text = StringDecoder.Decode("ᒏᒭᓎᓕᓎᓝᓎ");
			this.editDeleteMenuItem.Click += new EventHandler(this.DeleteCommand);
			this.editCopyMenuItem.Index = 4;
			this.editCopyMenuItem.Shortcut = Shortcut.CtrlC;
			this.editCopyMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢ");
			this.editCopyMenuItem.Click += new EventHandler(this.CopyShortcut);
			this.editPasteMenuItem.Index = 5;
			this.editPasteMenuItem.Shortcut = Shortcut.CtrlV;
			this.editPasteMenuItem.Text = StringDecoder.Decode("ᒏᒹᓊᓜᓝᓎ");
			this.editPasteMenuItem.Click += new EventHandler(this.PasteShortcut);

			this.editMenu.Index = 1;
			this.editMenu.MenuItems.AddRange(new MenuItem[] {
				this.editUndoMenuItem,
				this.editRedoMenuItem,
				this.editMenuItem2,
				this.editCutMenuItem,
				this.editCopyMenuItem,
				this.editPasteMenuItem,
				this.editDeleteMenuItem,
				this.editMenuItem7,
				this.editSelectAllMenuItem,
				this.projectBuildMenuItem,
				this.editFindMenuItem,
				this.editGoToMenuItem,
				this.debugStopMenuItem,
				this.editAdvancedMenuItem,
				this.editBookmarksMenuItem,
				this.editOutliningMenuItem,
				this.editSurroundWithMenuItem});
			this.editMenu.Text = StringDecoder.Decode("ᒏᒮᓍᓒᓝ");
			this.editUndoMenuItem.Index = 0;
			this.editUndoMenuItem.Shortcut = Shortcut.CtrlZ;
			this.editUndoMenuItem.Text = StringDecoder.Decode("ᒏᒾᓗᓍᓘ");
			this.editUndoMenuItem.Click += new EventHandler(this.UndoShortcut);
			this.editCutMenuItem.Index = 3;
			this.editCutMenuItem.Shortcut = Shortcut.CtrlX;
			this.editCutMenuItem.Text = StringDecoder.Decode("ᒬᓞᒏᓝ");
			this.editCutMenuItem.Click += new EventHandler(this.CutShortcut);
			this.editMenuItem7.Index = 7;
			this.editMenuItem7.Text = StringDecoder.Decode("ᒖ");
			this.editSelectAllMenuItem.Index = 8;
			this.editSelectAllMenuItem.Shortcut = Shortcut.CtrlA;
			this.editSelectAllMenuItem.Text = StringDecoder.Decode("ᒼᓎᓕᓎᓌᓝᒉᒏᒪᓕᓕ");
			this.editSelectAllMenuItem.Click += new EventHandler(this.SelectAllCommand);
			this.projectBuildMenuItem.Index = 9;
			this.projectBuildMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.editFindMenuItem.Index = 10;
			this.editFindMenuItem.Shortcut = Shortcut.CtrlF;
			this.editFindMenuItem.Text = StringDecoder.Decode("ᒏᒯᓒᓗᓍᒘᒻᓎᓙᓕᓊᓌᓎᒗᒗᒗ");
			this.editFindMenuItem.Click += new EventHandler(this.ShowFindReplaceWindow);
			this.editGoToMenuItem.Index = 11;
			this.editGoToMenuItem.Shortcut = Shortcut.CtrlG;
			this.editGoToMenuItem.Text = StringDecoder.Decode("ᒏᒰᓘᒉᒽᓘᒉᒵᓒᓗᓎᒗᒗᒗ");
			this.editGoToMenuItem.Click += new EventHandler(this.GoToLineCommand);
			this.debugStopMenuItem.Index = 12;
			this.debugStopMenuItem.Text = StringDecoder.Decode("ᒖ");

			this.editAdvancedMenuItem.Index = 13;
			this.editAdvancedMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editMakeUppercaseMenuItem,
				this.editMakeLowercaseMenuItem,
				this.editDeleteHorizontalWhitespaceMenuItem,
				this.ViewWhiteSpaceItem,
				this.WordWrapItem,
				this.IncrementalSearchItem,
				this.ReverseIncrementalSearchItem,
				this.editIndentMenuItem,
				this.editOutdentMenuItem});
			this.editAdvancedMenuItem.Text = StringDecoder.Decode("ᒪᓍᒏᓟᓊᓗᓌᓎᓍ");
			this.editMakeUppercaseMenuItem.Index = 0;
			this.editMakeUppercaseMenuItem.Shortcut = Shortcut.CtrlShiftU;
			this.editMakeUppercaseMenuItem.Text = StringDecoder.Decode("ᒶᓊᓔᓎᒉᒏᒾᓙᓙᓎᓛᓌᓊᓜᓎ");
			this.editMakeUppercaseMenuItem.Click += new EventHandler(this.MakeUppercaseCommand);
			this.editMakeLowercaseMenuItem.Index = 1;
			this.editMakeLowercaseMenuItem.Shortcut = Shortcut.CtrlU;
			this.editMakeLowercaseMenuItem.Text = StringDecoder.Decode("ᒶᓊᓔᓎᒉᒏᒵᓘᓠᓎᓛᓌᓊᓜᓎ");
			this.editMakeLowercaseMenuItem.Click += new EventHandler(this.MakeLowercaseCommand);
			this.editDeleteHorizontalWhitespaceMenuItem.Index = 2;
			this.editDeleteHorizontalWhitespaceMenuItem.Text = StringDecoder.Decode("ᒭᓎᓕᓎᓝᓎᒉᒏᒱᓘᓛᓒᓣᓘᓗᓝᓊᓕᒉᓀᓑᓒᓝᓎᒉᒼᓙᓊᓌᓎ");
			this.editDeleteHorizontalWhitespaceMenuItem.Click += new EventHandler(this.DeleteHorizontalWhitespaceCommand);
			this.ViewWhiteSpaceItem.Index = 3;
			this.ViewWhiteSpaceItem.Text = StringDecoder.Decode("ᒿᓒᓎᓠᒉᒏᓀᓑᓒᓝᓎᒉᒼᓙᓊᓌᓎ");
			this.ViewWhiteSpaceItem.Click += new EventHandler(this.ToggleViewWhiteSpace);
			this.WordWrapItem.Index = 4;
			this.WordWrapItem.Text = StringDecoder.Decode("ᓀᓘᓛᓍᒉᓀᒏᓛᓊᓙ");
			this.WordWrapItem.Click += new EventHandler(this.ToggleWordWrap);
			this.IncrementalSearchItem.Index = 5;
			this.IncrementalSearchItem.Shortcut = Shortcut.CtrlI;
			this.IncrementalSearchItem.Text = StringDecoder.Decode("ᒏᒲᓗᓌᓛᓎᓖᓎᓗᓝᓊᓕᒉᒼᓎᓊᓛᓌᓑ");
			this.IncrementalSearchItem.Click += new EventHandler(this.FindNextIncremental);
			this.ReverseIncrementalSearchItem.Index = 6;
			this.ReverseIncrementalSearchItem.Shortcut = Shortcut.CtrlShiftI;
			this.ReverseIncrementalSearchItem.Text = StringDecoder.Decode("ᒏᒫᓊᓌᓔᓠᓊᓛᓍᒉᒲᓗᓌᓛᓎᓖᓎᓗᓝᓊᓕᒉᒼᓎᓊᓛᓌᓑ");
			this.ReverseIncrementalSearchItem.Click += new EventHandler(this.FindPreviousIncremental);
			this.editIndentMenuItem.Index = 7;
			this.editIndentMenuItem.Text = StringDecoder.Decode("ᒲᓗᓌᓛᓎᓊᓜᓎᒉᒵᓒᓗᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.editIndentMenuItem.Click += new EventHandler(this.IndentCommand);
			this.editOutdentMenuItem.Index = 8;
			this.editOutdentMenuItem.Text = StringDecoder.Decode("ᒭᓎᓌᓛᓎᓊᓜᓎᒉᒵᓒᓗᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.editOutdentMenuItem.Click += new EventHandler(this.OutdentCommand);

			this.editBookmarksMenuItem.Index = 14;
			this.editBookmarksMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editToggleBookmarkMenuItem,
				this.editNextBookmarkMenuItem,
				this.editPreviousBookmarkMenuItem,
				this.editClearBookmarksMenuItem});
			this.editBookmarksMenuItem.Text = StringDecoder.Decode("ᒫᓘᓘᒏᓔᓖᓊᓛᓔᓜ");
			this.editToggleBookmarkMenuItem.Index = 0;
			this.editToggleBookmarkMenuItem.Shortcut = Shortcut.CtrlShiftK;
			this.editToggleBookmarkMenuItem.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editToggleBookmarkMenuItem.Click += new EventHandler(this.ToggleBookmarkCommand);
			this.editPreviousBookmarkMenuItem.Index = 2;
			this.editPreviousBookmarkMenuItem.Shortcut = Shortcut.CtrlShiftP;
			this.editPreviousBookmarkMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓎᓟᓒᓘᓞᓜᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editPreviousBookmarkMenuItem.Click += new EventHandler(this.PreviousBookmarkCommand);

			this.editOutliningMenuItem.Index = 15;
			this.editOutliningMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editToggleOutliningExpansionMenuItem,
				this.editToggleAllOutliningMenuItem,
				this.editAutomaticOutliningMenuItem,
				this.editCollapseOutliningRegionsMenuItem});
			this.editOutliningMenuItem.Text = StringDecoder.Decode("ᒸᓞᓝᓕᓒᒏᓗᓒᓗᓐ");
			this.editToggleOutliningExpansionMenuItem.Index = 0;
			this.editToggleOutliningExpansionMenuItem.Shortcut = Shortcut.CtrlM;
			this.editToggleOutliningExpansionMenuItem.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.editToggleOutliningExpansionMenuItem.Click += new EventHandler(this.OnToggleOutliningExpansionClick);
			this.editToggleAllOutliningMenuItem.Index = 1;
			this.editToggleAllOutliningMenuItem.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒪᓕᒏᓕᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.editToggleAllOutliningMenuItem.Click += new EventHandler(this.OnToggleAllOutliningClick);
			this.editAutomaticOutliningMenuItem.Index = 2;
			this.editAutomaticOutliningMenuItem.Text = StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.editAutomaticOutliningMenuItem.Click += new EventHandler(this.OnToggleAutomaticOutliningClick);
			this.editCollapseOutliningRegionsMenuItem.Index = 3;
			this.editCollapseOutliningRegionsMenuItem.Shortcut = Shortcut.CtrlShiftM;
			this.editCollapseOutliningRegionsMenuItem.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒽᓎᓖᓙᓕᓊᓝᓎᒉᒏᒬᓘᓍᓎᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.editCollapseOutliningRegionsMenuItem.Click += new EventHandler(this.CollapseOutliningRegions);

			this.editSurroundWithMenuItem.Index = 16;
			this.editSurroundWithMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editSurroundFirstMenuItem,
				this.editSurroundFifthMenuItem,
				this.editSurroundSecondMenuItem,
				this.editSurroundThirdMenuItem,
				this.editSurroundFourthMenuItem,
				this.editSurroundSixthMenuItem,
				this.editSurroundSeventhMenuItem,
				this.editSurroundEighthMenuItem,
				this.editSurroundNinthMenuItem,
				this.editSurroundTenthMenuItem,
				this.editSurroundEleventhMenuItem});
			this.editSurroundWithMenuItem.Text = StringDecoder.Decode("ᒏᒲᓗᓜᓎᓛᓝᒉᒬᓘᓗᓝᓎᓗᓝ");
			this.editSurroundFirstMenuItem.Index = 0;
			this.editSurroundFirstMenuItem.Shortcut = Shortcut.CtrlShiftC;
			this.editSurroundFirstMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.editSurroundFirstMenuItem.Click += new EventHandler(this.InsertFirstSurroundingText);
			this.editSurroundFifthMenuItem.Index = 1;
			this.editSurroundFifthMenuItem.Shortcut = Shortcut.CtrlShiftV;
			this.editSurroundFifthMenuItem.Text = StringDecoder.Decode("ᒲᓗᒏᓟᓎᓛᓝᓎᓍᒉᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.editSurroundFifthMenuItem.Click += new EventHandler(this.InsertFifthSurroundingText);
			this.editSurroundSecondMenuItem.Index = 2;
			this.editSurroundSecondMenuItem.Shortcut = Shortcut.CtrlShiftW;
			this.editSurroundSecondMenuItem.Text = StringDecoder.Decode("ᒏᓀᓛᓒᓝᓎᒉᒫᓕᓘᓌᓔ");
			this.editSurroundSecondMenuItem.Click += new EventHandler(this.InsertSecondSurroundingText);
			this.editSurroundThirdMenuItem.Index = 3;
			this.editSurroundThirdMenuItem.Shortcut = Shortcut.CtrlShiftQ;
			this.editSurroundThirdMenuItem.Text = StringDecoder.Decode("ᒏᒼᓌᓛᓒᓙᓝᒉᒫᓕᓘᓌᓔ");
			this.editSurroundThirdMenuItem.Click += new EventHandler(this.InsertThirdSurroundingText);
			this.editSurroundFourthMenuItem.Index = 4;
			this.editSurroundFourthMenuItem.Text = StringDecoder.Decode("ᒬᓘᒏᓖᓖᓎᓗᓝᒉᒫᓕᓘᓌᓔ");
			this.editSurroundFourthMenuItem.Click += new EventHandler(this.InsertFourthSurroundingText);
			this.editSurroundSixthMenuItem.Index = 5;
			this.editSurroundSixthMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundSixthMenuItem.Click += new EventHandler(this.InsertSixthSurroundingText);
			this.editSurroundSeventhMenuItem.Index = 6;
			this.editSurroundSeventhMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundSeventhMenuItem.Click += new EventHandler(this.InsertSeventhSurroundingText);
			this.editSurroundEighthMenuItem.Index = 7;
			this.editSurroundEighthMenuItem.Text = StringDecoder.Decode("ᒏᒲᓖᓙᓘᓛᓝᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundEighthMenuItem.Click += new EventHandler(this.InsertEighthSurroundingText);
			this.editSurroundNinthMenuItem.Index = 8;
			this.editSurroundNinthMenuItem.Text = StringDecoder.Decode("ᒏᒪᓜᓜᓎᓖᓋᓕᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundNinthMenuItem.Click += new EventHandler(this.InsertNinthSurroundingText);
			this.editSurroundTenthMenuItem.Index = 9;
			this.editSurroundTenthMenuItem.Text = StringDecoder.Decode("ᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundTenthMenuItem.Click += new EventHandler(this.InsertTenthSurroundingText);
			this.editSurroundEleventhMenuItem.Index = 10;
			this.editSurroundEleventhMenuItem.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.editSurroundEleventhMenuItem.Click += new EventHandler(this.InsertEleventhSurroundingText);

			this.editorContextMenu.MenuItems.AddRange(new MenuItem[] {
				this.contextUndoMenuItem,
				this.contextRedoMenuItem,
				this.scriptMenuItem11,
				this.contextCutMenuItem,
				this.contextCopyMenuItem,
				this.contextPasteMenuItem,
				this.scriptMenuItem12,
				this.contextOutliningMenuItem});
			this.contextUndoMenuItem.Index = 0;
			this.contextUndoMenuItem.Text = StringDecoder.Decode("ᒾᓗᓍᓘ");
			this.contextUndoMenuItem.Click += new EventHandler(this.UndoCommand);
			this.contextRedoMenuItem.Index = 1;
			this.contextRedoMenuItem.Text = StringDecoder.Decode("ᒻᓎᓍᓘ");
			this.contextRedoMenuItem.Click += new EventHandler(this.RedoCommand);
			this.scriptMenuItem11.Index = 2;
			this.scriptMenuItem11.Text = StringDecoder.Decode("ᒖ");
			this.contextCutMenuItem.Index = 3;
			this.contextCutMenuItem.Text = StringDecoder.Decode("ᒬᓞᓝ");
			this.contextCutMenuItem.Click += new EventHandler(this.CutCommand);
			this.contextCopyMenuItem.Index = 4;
			this.contextCopyMenuItem.Text = StringDecoder.Decode("ᒬᓘᓙᓢ");
			this.contextCopyMenuItem.Click += new EventHandler(this.CopyCommand);
			this.contextPasteMenuItem.Index = 5;
			this.contextPasteMenuItem.Text = StringDecoder.Decode("ᒹᓊᓜᓝᓎ");
			this.contextPasteMenuItem.Click += new EventHandler(this.PasteCommand);
			this.scriptMenuItem12.Index = 6;
			this.scriptMenuItem12.Text = StringDecoder.Decode("ᒖ");
			this.contextOutliningMenuItem.Index = 7;
			this.contextOutliningMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.contextToggleOutliningExpansionMenuItem,
				this.contextToggleAllOutliningMenuItem,
				this.contextAutomaticOutliningMenuItem,
				this.contextCollapseOutliningRegionsMenuItem});
			this.contextOutliningMenuItem.Text = StringDecoder.Decode("ᒸᓞᓝᒏᓕᓒᓗᓒᓗᓐ");
			this.contextToggleOutliningExpansionMenuItem.Index = 0;
			this.contextToggleOutliningExpansionMenuItem.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.contextToggleOutliningExpansionMenuItem.Click += new EventHandler(this.OnToggleOutliningExpansionClick);
			this.contextToggleAllOutliningMenuItem.Index = 1;
			this.contextToggleAllOutliningMenuItem.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒪᓕᒏᓕᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.contextToggleAllOutliningMenuItem.Click += new EventHandler(this.OnToggleAllOutliningClick);
			this.contextAutomaticOutliningMenuItem.Index = 2;
			this.contextAutomaticOutliningMenuItem.Text = StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.contextAutomaticOutliningMenuItem.Click += new EventHandler(this.OnToggleAutomaticOutliningClick);
			this.contextCollapseOutliningRegionsMenuItem.Index = 3;
			this.contextCollapseOutliningRegionsMenuItem.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒽᓎᓖᓙᓕᓊᓝᓎᒉᒏᒬᓘᓍᓎᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.contextCollapseOutliningRegionsMenuItem.Click += new EventHandler(this.CollapseOutliningRegions);

			this.mainMenu.MenuItems.AddRange(new MenuItem[] {
				this.fileMenu,
				this.editMenu,
				this.viewMenu,
				this.toolsMenu,
				this.windowMenu,
				this.helpMenu});

			this.viewMenu.Index = 2;
			this.viewMenu.MenuItems.AddRange(new MenuItem[] {
				this.viewSourceTabMenuItem,
				this.viewOutputTabMenuItem,
				this.viewAssemblyTabMenuItem,
				this.templateRunMenuItem,
				this.viewTemplateExplorerMenuItem,
				this.viewDataSourceExplorerMenuItem,
				this.viewPropertiesMenuItem,
				this.viewOutputMenuItem,
				this.debugAttachMenuItem,
				this.viewBrowserMenuItem});
			this.viewMenu.Text = StringDecoder.Decode("ᒏᒿᓒᓎᓠ");
			this.viewSourceTabMenuItem.Index = 0;
			this.viewSourceTabMenuItem.Shortcut = Shortcut.F7;
			this.viewSourceTabMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎ");
			this.viewSourceTabMenuItem.Click += new EventHandler(this.ShowTemplateSourceTab);
			this.viewOutputTabMenuItem.Index = 1;
			this.viewOutputTabMenuItem.Shortcut = Shortcut.F8;
			this.viewOutputTabMenuItem.Text = StringDecoder.Decode("ᒏᒸᓞᓝᓙᓞᓝ");
			this.viewOutputTabMenuItem.Click += new EventHandler(this.ShowTemplateOutputTab);
			this.viewAssemblyTabMenuItem.Index = 2;
			this.viewAssemblyTabMenuItem.Text = StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓍᒉᒼᓘᒏᓞᓛᓌᓎ");
			this.viewAssemblyTabMenuItem.Click += new EventHandler(this.ShowTemplateAssemblyTab);
			this.templateRunMenuItem.Index = 3;
			this.templateRunMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.viewTemplateExplorerMenuItem.Index = 4;
			this.viewTemplateExplorerMenuItem.Shortcut = Shortcut.CtrlShiftX;
			this.viewTemplateExplorerMenuItem.Text = StringDecoder.Decode("ᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒮᓡᓙᓕᓘᓛᓎᓛ");
			this.viewTemplateExplorerMenuItem.Click += new EventHandler(this.ShowTemplateExplorerWindow);
			this.viewDataSourceExplorerMenuItem.Index = 5;
			this.viewDataSourceExplorerMenuItem.Shortcut = Shortcut.CtrlShiftD;
			this.viewDataSourceExplorerMenuItem.Text = StringDecoder.Decode("ᒏᒼᓌᓑᓎᓖᓊᒉᒮᓡᓙᓕᓘᓛᓎᓛ");
			this.viewDataSourceExplorerMenuItem.Click += new EventHandler(this.ShowDataSourceExplorerWindow);
			this.viewPropertiesMenuItem.Index = 6;
			this.viewPropertiesMenuItem.Shortcut = Shortcut.F4;
			this.viewPropertiesMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒉᓀᓒᓗᓍᓘᓠ");
			this.viewPropertiesMenuItem.Click += new EventHandler(this.ShowPropertyGridWindow);
			this.viewOutputMenuItem.Index = 7;
			this.viewOutputMenuItem.Shortcut = Shortcut.CtrlShiftO;
			this.viewOutputMenuItem.Text = StringDecoder.Decode("ᒏᒸᓞᓝᓙᓞᓝᒉᓀᓒᓗᓍᓘᓠ");
			this.viewOutputMenuItem.Click += new EventHandler(this.ShowOutputWindow);
			this.debugAttachMenuItem.Index = 8;
			this.debugAttachMenuItem.Text = StringDecoder.Decode("ᒖ");

			this.viewBrowserMenuItem.Index = 9;
			this.viewBrowserMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.browserHelpIndexMenuItem,
				this.templateCopyMenuItem,
				this.browserBackMenuItem,
				this.browserForwardMenuItem,
				this.templateMoveUpMenuItem,
				this.browserHelpTopicThreeMenuItem});
			this.viewBrowserMenuItem.Text = StringDecoder.Decode("ᒏᓀᓎᓋᒉᒫᓛᓘᓠᓜᓎᓛ");
			this.browserHelpIndexMenuItem.Index = 0;
			this.browserHelpIndexMenuItem.Shortcut = Shortcut.CtrlShiftR;
			this.browserHelpIndexMenuItem.Text = StringDecoder.Decode("ᒼᓑᓘᓠᒉᒏᒫᓛᓘᓠᓜᓎᓛ");
			this.browserHelpIndexMenuItem.Click += new EventHandler(this.ShowHelpIndex);
			this.templateCopyMenuItem.Index = 1;
			this.templateCopyMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.browserBackMenuItem.Index = 2;
			this.browserBackMenuItem.Text = StringDecoder.Decode("ᒏᒫᓊᓌᓔ");
			this.browserBackMenuItem.Click += new EventHandler(this.BrowserGoBack);
			this.browserForwardMenuItem.Index = 3;
			this.browserForwardMenuItem.Text = StringDecoder.Decode("ᒏᒯᓘᓛᓠᓊᓛᓍ");
			this.browserForwardMenuItem.Click += new EventHandler(this.BrowserGoForward);
			this.templateMoveUpMenuItem.Index = 4;
			this.templateMoveUpMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.browserHelpTopicThreeMenuItem.Index = 5;
			this.browserHelpTopicThreeMenuItem.Text = StringDecoder.Decode("ᒏᒱᓘᓖᓎ");
			this.browserHelpTopicThreeMenuItem.Click += new EventHandler(this.ShowHelpTopicThree);

			this.toolsMenu.Index = 3;
			this.toolsMenu.MenuItems.AddRange(new MenuItem[] {
				this.toolsBuildMenuItem,
				this.toolsRunMenuItem,
				this.toolsCopyOutputMenuItem,
				this.toolsSaveOutputMenuItem,
				this.toolsCompileToAssemblyMenuItem,
				this.copyXmlMenuItem,
				this.copyPropertySetXmlMenuItem,
				this.pastePropertySetXmlMenuItem,
				this.scriptMenuItem42,
				this.savePropertySetXmlMenuItem,
				this.loadPropertySetXmlMenuItem,
				this.scriptMenuItem44,
				this.toolsHighlightingStyleEditorMenuItem,
				this.toolsOptionsMenuItem});
			this.toolsMenu.Text = StringDecoder.Decode("ᒏᒽᓘᓘᓕᓜ");
			this.toolsMenu.Popup += new EventHandler(this.UpdatePropertySetMenuVisibility);
			this.toolsBuildMenuItem.Index = 0;
			this.toolsBuildMenuItem.Shortcut = Shortcut.CtrlShiftB;
			this.toolsBuildMenuItem.Text = StringDecoder.Decode("ᒏᒫᓞᓒᓕᓍ");
			this.toolsBuildMenuItem.Click += new EventHandler(this.BuildTemplate);
			this.toolsRunMenuItem.Index = 1;
			this.toolsRunMenuItem.Shortcut = Shortcut.F5;
			this.toolsRunMenuItem.Text = StringDecoder.Decode("ᒏᒻᓞᓗ");
			this.toolsRunMenuItem.Click += new EventHandler(this.RunOrRefreshFolders);
			this.toolsCopyOutputMenuItem.Index = 2;
			this.toolsCopyOutputMenuItem.Shortcut = Shortcut.F9;
			this.toolsCopyOutputMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢᒉᒸᓞᓝᓙᓞᓝ");
			this.toolsCopyOutputMenuItem.Click += new EventHandler(this.CopyOutputCommand);
			this.toolsSaveOutputMenuItem.Index = 3;
			this.toolsSaveOutputMenuItem.Shortcut = Shortcut.F10;
			this.toolsSaveOutputMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎᒉᒸᓞᓝᓙᓞᓝ");
			this.toolsSaveOutputMenuItem.Click += new EventHandler(this.SaveOutputCommand);
			this.toolsCompileToAssemblyMenuItem.Index = 4;
			this.toolsCompileToAssemblyMenuItem.Text = StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᒉᒽᓘᒉᒏᒪᓜᓜᓎᓖᓋᓕᓢ");
			this.toolsCompileToAssemblyMenuItem.Click += new EventHandler(this.CompileToAssemblyCommand);
			this.copyXmlMenuItem.Index = 5;
			this.copyXmlMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.copyPropertySetXmlMenuItem.Index = 6;
			this.copyPropertySetXmlMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.copyPropertySetXmlMenuItem.Click += new EventHandler(this.CopyPropertySetXml);
			this.pastePropertySetXmlMenuItem.Index = 7;
			this.pastePropertySetXmlMenuItem.Text = StringDecoder.Decode("ᒏᒹᓊᓜᓝᓎᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.pastePropertySetXmlMenuItem.Click += new EventHandler(this.PastePropertySetXml);
			this.scriptMenuItem42.Index = 8;
			this.scriptMenuItem42.Text = StringDecoder.Decode("ᒖ");
			this.savePropertySetXmlMenuItem.Index = 9;
			this.savePropertySetXmlMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.savePropertySetXmlMenuItem.Click += new EventHandler(this.SavePropertySetXml);
			this.loadPropertySetXmlMenuItem.Index = 10;
			this.loadPropertySetXmlMenuItem.Text = StringDecoder.Decode("ᒏᒵᓘᓊᓍᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.loadPropertySetXmlMenuItem.Click += new EventHandler(this.LoadPropertySetXml);
			this.scriptMenuItem44.Index = 11;
			this.scriptMenuItem44.Text = StringDecoder.Decode("ᒖ");
			this.toolsHighlightingStyleEditorMenuItem.Index = 12;
			this.toolsHighlightingStyleEditorMenuItem.Text = StringDecoder.Decode("ᒏᒱᓒᓐᓑᓕᓒᓐᓑᓝᓒᓗᓐᒉᒼᓝᓢᓕᓎᒉᒮᓍᓒᓝᓘᓛᒗᒗᒗ");
			this.toolsHighlightingStyleEditorMenuItem.Click += new EventHandler(this.ToolsHighlightingStyleEditorCommand);
			this.toolsOptionsMenuItem.Index = 13;
			this.toolsOptionsMenuItem.Text = StringDecoder.Decode("ᒏᒸᓙᓝᓒᓘᓗᓜᒗᒗᒗ");
			this.toolsOptionsMenuItem.Click += new EventHandler(this.ShowOptionsDialog);

			this.windowMenu.Index = 4;
			this.windowMenu.MenuItems.AddRange(new MenuItem[] {
				this.editorSplitMenuItem,
				this.outputClearMenuItem,
				this.windowAutoHideMenuItem,
				this.windowHideMenuItem,
				this.windowFloatingMenuItem,
				this.templateSortMenuItem,
				this.windowDockAllMenuItem,
				this.windowTileVerticallyMenuItem,
				this.windowTileHorizontallyMenuItem,
				this.windowCloseAllMenuItem,
				this.templateExportMenuItem,
				this.windowDocument1MenuItem,
				this.windowDocument2MenuItem,
				this.windowDocument3MenuItem,
				this.windowDocument4MenuItem,
				this.windowDocument5MenuItem,
				this.windowDocument6MenuItem,
				this.windowDocument7MenuItem,
				this.windowDocument8MenuItem,
				this.explorerNewMenuItem});
			this.windowMenu.Text = StringDecoder.Decode("ᒏᓀᓒᓗᓍᓘᓠ");
			this.windowMenu.Popup += new EventHandler(this.UpdateWindowMenu);
			this.editorSplitMenuItem.Index = 0;
			this.editorSplitMenuItem.Text = StringDecoder.Decode("ᒼᒏᓙᓕᓒᓝᒉᓀᓒᓗᓍᓘᓠ");
			this.editorSplitMenuItem.Click += new EventHandler(this.ToggleEditorSplit);
			this.outputClearMenuItem.Index = 1;
			this.outputClearMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.windowAutoHideMenuItem.Index = 2;
			this.windowAutoHideMenuItem.Text = StringDecoder.Decode("ᒭᓘᓌᒏᓔᓊᓋᓕᓎ");
			this.windowAutoHideMenuItem.Click += new EventHandler(this.ToggleAutoHide);
			this.windowHideMenuItem.Index = 3;
			this.windowHideMenuItem.Text = StringDecoder.Decode("ᒏᒱᓒᓍᓎ");
			this.windowHideMenuItem.Click += new EventHandler(this.HideFocusedToolWindow);
			this.windowFloatingMenuItem.Index = 4;
			this.windowFloatingMenuItem.Text = StringDecoder.Decode("ᒏᒯᓕᓘᓊᓝᓒᓗᓐ");
			this.windowFloatingMenuItem.Click += new EventHandler(this.ToggleFocusedWindowFloating);
			this.templateSortMenuItem.Index = 5;
			this.templateSortMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.windowDockAllMenuItem.Index = 6;
			this.windowDockAllMenuItem.Text = StringDecoder.Decode("ᒪᒏᓞᓝᓘᒉᒱᓒᓍᓎᒉᒪᓕᓕ");
			this.windowDockAllMenuItem.Click += new EventHandler(this.ResetToolWindowStates);
			this.windowTileVerticallyMenuItem.Index = 7;
			this.windowTileVerticallyMenuItem.Text = StringDecoder.Decode("ᒷᓎᓠᒉᒱᓘᓛᓒᒏᓣᓘᓗᓝᓊᓕᒉᒽᓊᓋᒉᒰᓛᓘᓞᓙ");
			this.windowTileVerticallyMenuItem.Click += new EventHandler(this.TileVertically);
			this.windowTileHorizontallyMenuItem.Index = 8;
			this.windowTileHorizontallyMenuItem.Text = StringDecoder.Decode("ᒷᓎᓠᒉᒏᒿᓎᓛᓝᓒᓌᓊᓕᒉᒽᓊᓋᒉᒰᓛᓘᓞᓙ");
			this.windowTileHorizontallyMenuItem.Click += new EventHandler(this.TileHorizontally);
			this.windowCloseAllMenuItem.Index = 9;
			this.windowCloseAllMenuItem.Text = StringDecoder.Decode("ᒬᒏᓕᓘᓜᓎᒉᒪᓕᓕᒉᒭᓘᓌᓞᓖᓎᓗᓝᓜ");
			this.windowCloseAllMenuItem.Click += new EventHandler(this.CloseAllFilesCommand);
			this.templateExportMenuItem.Index = 10;
			this.templateExportMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.templateExportMenuItem.Visible = false;
			this.windowDocument1MenuItem.Index = 11;
			this.windowDocument1MenuItem.Text = StringDecoder.Decode("ᒏᒚᒉᓀᓒᓗᓍᓘᓠᒉᒚ");
			this.windowDocument1MenuItem.Visible = false;
			this.windowDocument1MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument2MenuItem.Index = 12;
			this.windowDocument2MenuItem.Text = StringDecoder.Decode("ᒏᒛᒉᓀᓒᓗᓍᓘᓠᒉᒛ");
			this.windowDocument2MenuItem.Visible = false;
			this.windowDocument2MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument3MenuItem.Index = 13;
			this.windowDocument3MenuItem.Text = StringDecoder.Decode("ᒏᒜᒉᓀᓒᓗᓍᓘᓠᒉᒜ");
			this.windowDocument3MenuItem.Visible = false;
			this.windowDocument3MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument4MenuItem.Index = 14;
			this.windowDocument4MenuItem.Text = StringDecoder.Decode("ᒏᒝᒉᓀᓒᓗᓍᓘᓠᒉᒝ");
			this.windowDocument4MenuItem.Visible = false;
			this.windowDocument4MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument5MenuItem.Index = 15;
			this.windowDocument5MenuItem.Text = StringDecoder.Decode("ᒏᒞᒉᓀᓒᓗᓍᓘᓠᒉᒞ");
			this.windowDocument5MenuItem.Visible = false;
			this.windowDocument5MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument6MenuItem.Index = 16;
			this.windowDocument6MenuItem.Text = StringDecoder.Decode("ᒏᒟᒉᓀᓒᓗᓍᓘᓠᒉᒟ");
			this.windowDocument6MenuItem.Visible = false;
			this.windowDocument6MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument7MenuItem.Index = 17;
			this.windowDocument7MenuItem.Text = StringDecoder.Decode("ᒏᒠᒉᓀᓒᓗᓍᓘᓠᒉᒠ");
			this.windowDocument7MenuItem.Visible = false;
			this.windowDocument7MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.windowDocument8MenuItem.Index = 18;
			this.windowDocument8MenuItem.Text = StringDecoder.Decode("ᒏᒡᒉᓀᓒᓗᓍᓘᓠᒉᒡ");
			this.windowDocument8MenuItem.Visible = false;
			this.windowDocument8MenuItem.Click += new EventHandler(this.ActivateDocumentWindow);
			this.explorerNewMenuItem.Index = 19;
			this.explorerNewMenuItem.Text = StringDecoder.Decode("ᒏᓀᓒᓗᓍᓘᓠᓜᒗᒗᒗ");
			this.explorerNewMenuItem.Visible = false;

			this.helpMenu.Index = 5;
			this.helpMenu.MenuItems.AddRange(new MenuItem[] {
				this.helpDocumentMenuItem,
				this.helpFileMenuItem,
				this.scriptMenuItem6,
				this.helpTopicOneMenuItem,
				this.helpTopicTwoMenuItem,
				this.templatePreviewMenuItem,
				this.helpWelcomeDocumentMenuItem,
				this.helpTipOfTheDayMenuItem,
				this.scriptMenuItem35,
				this.helpBugReportMenuItem,
				this.helpExternalLinkMenuItem,
				this.windowSplitMenuItem,
				this.helpRegisterMenuItem,
				this.helpAboutMenuItem});
			this.helpMenu.Text = StringDecoder.Decode("ᒏᒱᓎᓕᓙ");
			this.helpMenu.Popup += new EventHandler(this.UpdateRegisterMenuVisibility);
			this.helpDocumentMenuItem.Index = 0;
			this.helpDocumentMenuItem.Shortcut = Shortcut.F1;
			this.helpDocumentMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒱᓎᓕᓙ");
			this.helpDocumentMenuItem.Click += new EventHandler(this.OpenHelpDocument);
			this.helpFileMenuItem.Index = 1;
			this.helpFileMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒪᒹᒲᒉᒻᓎᓏᓎᓛᓎᓗᓌᓎ");
			this.helpFileMenuItem.Click += new EventHandler(this.OpenHelpFile);
			this.scriptMenuItem6.Index = 2;
			this.scriptMenuItem6.Text = StringDecoder.Decode("ᒖ");
			this.helpTopicOneMenuItem.Index = 3;
			this.helpTopicOneMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒏᓀᓎᓋᓜᓒᓝᓎ");
			this.helpTopicOneMenuItem.Click += new EventHandler(this.ShowHelpTopicOne);
			this.helpTopicTwoMenuItem.Index = 4;
			this.helpTopicTwoMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒹᓎᓎᓛᒉᒼᓞᓙᓙᓘᓛᓝᒉᒏᒯᓘᓛᓞᓖ");
			this.helpTopicTwoMenuItem.Click += new EventHandler(this.ShowHelpTopicTwo);
			this.templatePreviewMenuItem.Index = 5;
			this.templatePreviewMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.helpWelcomeDocumentMenuItem.Index = 6;
			this.helpWelcomeDocumentMenuItem.Text = StringDecoder.Decode("ᒼᓑᒏᓘᓠᒉᒼᓝᓊᓛᓝᒉᒹᓊᓐᓎ");
			this.helpWelcomeDocumentMenuItem.Click += new EventHandler(this.ShowWelcomeDocument);
			this.helpTipOfTheDayMenuItem.Index = 7;
			this.helpTipOfTheDayMenuItem.Text = StringDecoder.Decode("ᒏᒽᓒᓙᒉᓘᓏᒉᓝᓑᓎᒉᒭᓊᓢᒗᒗᒗ");
			this.helpTipOfTheDayMenuItem.Click += new EventHandler(this.ShowTipOfTheDay);
			this.scriptMenuItem35.Index = 8;
			this.scriptMenuItem35.Text = StringDecoder.Decode("ᒖ");
			this.helpBugReportMenuItem.Index = 9;
			this.helpBugReportMenuItem.Text = StringDecoder.Decode("ᒼᓞᓋᓖᓒᓝᒉᒏᒫᓞᓐᒉᒻᓎᓙᓘᓛᓝᒗᒗᒗ");
			this.helpBugReportMenuItem.Click += new EventHandler(this.ShowBugReportForm);
			this.helpExternalLinkMenuItem.Index = 10;
			this.helpExternalLinkMenuItem.Text = StringDecoder.Decode("ᒼᓞᓋᓖᓒᓝᒉᒏᒯᓎᓊᓝᓞᓛᓎᒉᒻᓎᓚᓞᓎᓜᓝᒗᒗᒗ");
			this.helpExternalLinkMenuItem.Click += new EventHandler(this.OpenExternalLink);
			this.windowSplitMenuItem.Index = 11;
			this.windowSplitMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.helpRegisterMenuItem.Index = 12;
			this.helpRegisterMenuItem.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒗᒗᒗ");
			this.helpRegisterMenuItem.Click += new EventHandler(this.OnRegisterClick);
			this.helpAboutMenuItem.Index = 13;
			this.helpAboutMenuItem.Text = StringDecoder.Decode("ᒏᒪᓋᓘᓞᓝᒉᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘᒗᒗᒗ");
			this.helpAboutMenuItem.Click += new EventHandler(this.ShowAboutDialog);

			this.mainToolBar.Appearance = ToolBarAppearance.Flat;
			this.mainToolBar.Buttons.AddRange(new ToolBarButton[] {
				this.toolBarSeparator1,
				this.toolBarNewButton,
				this.toolBarOpenButton,
				this.toolBarSaveButton,
				this.toolBarSaveAllButton,
				this.toolBarSeparator2,
				this.toolBarCutButton,
				this.toolBarCopyButton,
				this.toolBarPasteButton,
				this.toolBarSeparator3,
				this.toolBarUndoButton,
				this.toolBarRedoButton,
				this.toolBarSeparator4,
				this.toolBarOutdentButton,
				this.toolBarIndentButton,
				this.toolBarSeparator5,
				this.toolBarBuildButton,
				this.toolBarRunButton,
				this.toolBarCopyOutputButton,
				this.toolBarSaveOutputButton,
				this.toolBarSeparator6,
				this.toolBarSurroundButton,
				this.toolBarSeparator7,
				this.toolBarToggleBookmarkButton,
				this.toolBarNextBookmarkButton,
				this.toolBarPreviousBookmarkButton,
				this.toolBarClearBookmarksButton});
			this.mainToolBar.ButtonSize = new Size(23, 22);
			this.mainToolBar.DropDownArrows = true;
			this.mainToolBar.ImageList = this.toolImageList;
			this.mainToolBar.Location = new Point(0, 0);
			this.mainToolBar.Name = StringDecoder.Decode("ᓝᓘᓘᓕᒫᓊᓛ");
			this.mainToolBar.ShowToolTips = true;
			this.mainToolBar.Size = new Size(944, 28);
			this.mainToolBar.TabIndex = 9;
			this.mainToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.ToolBarButtonClick);

			this.toolBarSeparator1.Style = ToolBarButtonStyle.Separator;
			this.toolBarNewButton.DropDownMenu = this.newDropDownMenu;
			this.toolBarNewButton.ImageIndex = 0;
			this.toolBarNewButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarNewButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒷᓎᓠ");
			this.toolBarNewButton.ToolTipText = StringDecoder.Decode("ᒷᓎᓠᒉᒭᓘᓌᓞᓖᓎᓗᓝ");

			this.newDropDownMenu.MenuItems.AddRange(new MenuItem[] {
				this.newButtonTemplateFromFileMenuItem,
				this.newButtonSampleTemplateMenuItem,
				this.newButtonQuickStartTemplateMenuItem});
			this.newButtonTemplateFromFileMenuItem.Index = 0;
			this.newButtonTemplateFromFileMenuItem.Text = StringDecoder.Decode("ᒏᒬᒌᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newButtonTemplateFromFileMenuItem.Click += new EventHandler(this.NewTemplateFromFile);
			this.newButtonSampleTemplateMenuItem.Index = 1;
			this.newButtonSampleTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒿᒫᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newButtonSampleTemplateMenuItem.Click += new EventHandler(this.LoadSampleTemplate);
			this.newButtonQuickStartTemplateMenuItem.Index = 2;
			this.newButtonQuickStartTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒳᒼᓌᓛᓒᓙᓝᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.newButtonQuickStartTemplateMenuItem.Click += new EventHandler(this.LoadQuickStartTemplate);

			this.toolBarOpenButton.ImageIndex = 1;
			this.toolBarOpenButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒸᓙᓎᓗ");
			this.toolBarOpenButton.ToolTipText = StringDecoder.Decode("ᒸᓙᓎᓗᒉᒭᓘᓌᓞᓖᓎᓗᓝ");
			this.toolBarSaveButton.ImageIndex = 2;
			this.toolBarSaveButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒼᓊᓟᓎ");
			this.toolBarSaveButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒭᓘᓌᓞᓖᓎᓗᓝ");
			this.toolBarSaveAllButton.ImageIndex = 26;
			this.toolBarSaveAllButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒼᓊᓟᓎᒪᓕᓕ");
			this.toolBarSaveAllButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒪᓕᓕᒉᒭᓘᓌᓞᓖᓎᓗᓝᓜ");
			this.toolBarSeparator2.Style = ToolBarButtonStyle.Separator;
			this.toolBarCutButton.ImageIndex = 5;
			this.toolBarCutButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓞᓝ");
			this.toolBarCutButton.ToolTipText = StringDecoder.Decode("ᒬᓞᓝ");
			this.toolBarCopyButton.ImageIndex = 6;
			this.toolBarCopyButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓘᓙᓢ");
			this.toolBarCopyButton.ToolTipText = StringDecoder.Decode("ᒬᓘᓙᓢ");
			this.toolBarPasteButton.ImageIndex = 7;
			this.toolBarPasteButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒹᓊᓜᓝᓎ");
			this.toolBarPasteButton.ToolTipText = StringDecoder.Decode("ᒹᓊᓜᓝᓎ");
			this.toolBarSeparator3.Style = ToolBarButtonStyle.Separator;
			this.toolBarUndoButton.DropDownMenu = this.undoDropDownMenu;
			this.toolBarUndoButton.ImageIndex = 9;
			this.toolBarUndoButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarUndoButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒾᓗᓍᓘ");
			this.toolBarUndoButton.ToolTipText = StringDecoder.Decode("ᒾᓗᓍᓘ");
			this.toolBarRedoButton.DropDownMenu = this.redoDropDownMenu;
			this.toolBarRedoButton.ImageIndex = 10;
			this.toolBarRedoButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarRedoButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒻᓎᓍᓘ");
			this.toolBarRedoButton.ToolTipText = StringDecoder.Decode("ᒻᓎᓍᓘ");
			this.toolBarSeparator4.Style = ToolBarButtonStyle.Separator;
			this.toolBarOutdentButton.ImageIndex = 11;
			this.toolBarOutdentButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒸᓞᓝᓍᓎᓗᓝ");
			this.toolBarOutdentButton.ToolTipText = StringDecoder.Decode("ᒭᓎᓌᓛᓎᓊᓜᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.toolBarIndentButton.ImageIndex = 12;
			this.toolBarIndentButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒲᓗᓍᓎᓗᓝ");
			this.toolBarIndentButton.ToolTipText = StringDecoder.Decode("ᒲᓗᓌᓛᓎᓊᓜᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.toolBarSeparator5.Style = ToolBarButtonStyle.Separator;
			this.toolBarBuildButton.ImageIndex = 24;
			this.toolBarBuildButton.Tag = StringDecoder.Decode("ᒫᓞᓒᓕᓍ");
			this.toolBarBuildButton.ToolTipText = StringDecoder.Decode("ᒫᓞᓒᓕᓍ");
			this.toolBarRunButton.ImageIndex = 25;
			this.toolBarRunButton.Tag = StringDecoder.Decode("ᒻᓞᓗ");
			this.toolBarRunButton.ToolTipText = StringDecoder.Decode("ᒻᓞᓗ");
			this.toolBarCopyOutputButton.ImageIndex = 6;
			this.toolBarCopyOutputButton.Tag = StringDecoder.Decode("ᒬᓘᓙᓢᒸᓞᓝᓙᓞᓝ");
			this.toolBarCopyOutputButton.ToolTipText = StringDecoder.Decode("ᒬᓘᓙᓢᒉᒸᓞᓝᓙᓞᓝ");
			this.toolBarSaveOutputButton.ImageIndex = 28;
			this.toolBarSaveOutputButton.Tag = StringDecoder.Decode("ᒼᓊᓟᓎᒸᓞᓝᓙᓞᓝ");
			this.toolBarSaveOutputButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒸᓞᓝᓙᓞᓝ");
			this.toolBarSeparator6.Style = ToolBarButtonStyle.Separator;
			this.toolBarSurroundButton.DropDownMenu = this.surroundDropDownMenu;
			this.toolBarSurroundButton.ImageIndex = 23;
			this.toolBarSurroundButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarSurroundButton.Tag = StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒬᓘᓗᓝᓎᓗᓝ");
			this.toolBarSurroundButton.ToolTipText = StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒬᓘᓗᓝᓎᓗᓝ");

			this.surroundDropDownMenu.MenuItems.AddRange(new MenuItem[] {
				this.surroundButtonFirstMenuItem,
				this.surroundButtonFifthMenuItem,
				this.surroundButtonSecondMenuItem,
				this.surroundButtonThirdMenuItem,
				this.surroundButtonFourthMenuItem,
				this.surroundButtonSixthMenuItem,
				this.surroundButtonSeventhMenuItem,
				this.surroundButtonTenthMenuItem,
				this.surroundButtonEighthMenuItem,
				this.surroundButtonNinthMenuItem,
				this.surroundButtonEleventhMenuItem});
			this.surroundButtonFirstMenuItem.Index = 0;
			this.surroundButtonFirstMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.surroundButtonFirstMenuItem.Click += new EventHandler(this.InsertFirstSurroundingText);
			this.surroundButtonFifthMenuItem.Index = 1;
			this.surroundButtonFifthMenuItem.Text = StringDecoder.Decode("ᒲᓗᒏᓟᓎᓛᓝᓎᓍᒉᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.surroundButtonFifthMenuItem.Click += new EventHandler(this.InsertFifthSurroundingText);
			this.surroundButtonSecondMenuItem.Index = 2;
			this.surroundButtonSecondMenuItem.Text = StringDecoder.Decode("ᒏᓀᓛᓒᓝᓎᒉᒫᓕᓘᓌᓔ");
			this.surroundButtonSecondMenuItem.Click += new EventHandler(this.InsertSecondSurroundingText);
			this.surroundButtonThirdMenuItem.Index = 3;
			this.surroundButtonThirdMenuItem.Text = StringDecoder.Decode("ᒏᒼᓌᓛᓒᓙᓝᒉᒫᓕᓘᓌᓔ");
			this.surroundButtonThirdMenuItem.Click += new EventHandler(this.InsertThirdSurroundingText);
			this.surroundButtonFourthMenuItem.Index = 4;
			this.surroundButtonFourthMenuItem.Text = StringDecoder.Decode("ᒬᓘᒏᓖᓖᓎᓗᓝᒉᒫᓕᓘᓌᓔ");
			this.surroundButtonFourthMenuItem.Click += new EventHandler(this.InsertFourthSurroundingText);
			this.surroundButtonSixthMenuItem.Index = 5;
			this.surroundButtonSixthMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonSixthMenuItem.Click += new EventHandler(this.InsertSixthSurroundingText);
			this.surroundButtonSeventhMenuItem.Index = 6;
			this.surroundButtonSeventhMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonSeventhMenuItem.Click += new EventHandler(this.InsertSeventhSurroundingText);
			this.surroundButtonTenthMenuItem.Index = 7;
			this.surroundButtonTenthMenuItem.Text = StringDecoder.Decode("ᒏᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonTenthMenuItem.Click += new EventHandler(this.InsertTenthSurroundingText);
			this.surroundButtonEighthMenuItem.Index = 8;
			this.surroundButtonEighthMenuItem.Text = StringDecoder.Decode("ᒏᒲᓖᓙᓘᓛᓝᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonEighthMenuItem.Click += new EventHandler(this.InsertEighthSurroundingText);
			this.surroundButtonNinthMenuItem.Index = 9;
			this.surroundButtonNinthMenuItem.Text = StringDecoder.Decode("ᒏᒪᓜᓜᓎᓖᓋᓕᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonNinthMenuItem.Click += new EventHandler(this.InsertNinthSurroundingText);
			this.surroundButtonEleventhMenuItem.Index = 10;
			this.surroundButtonEleventhMenuItem.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.surroundButtonEleventhMenuItem.Click += new EventHandler(this.InsertEleventhSurroundingText);

			this.toolBarSeparator7.Style = ToolBarButtonStyle.Separator;
			this.toolBarToggleBookmarkButton.ImageIndex = 15;
			this.toolBarToggleBookmarkButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒽᓘᓐᓐᓕᓎᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarToggleBookmarkButton.ToolTipText = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarNextBookmarkButton.ImageIndex = 16;
			this.toolBarNextBookmarkButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒷᓎᓡᓝᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarNextBookmarkButton.ToolTipText = StringDecoder.Decode("ᒷᓎᓡᓝᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarPreviousBookmarkButton.ImageIndex = 17;
			this.toolBarPreviousBookmarkButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒹᓛᓎᓟᓒᓘᓞᓜᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarPreviousBookmarkButton.ToolTipText = StringDecoder.Decode("ᒹᓛᓎᓟᓒᓘᓞᓜᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarClearBookmarksButton.ImageIndex = 18;
			this.toolBarClearBookmarksButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓕᓎᓊᓛᒫᓘᓘᓔᓖᓊᓛᓔᓜ");
			this.toolBarClearBookmarksButton.ToolTipText = StringDecoder.Decode("ᒬᓕᓎᓊᓛᒉᒫᓘᓘᓔᓖᓊᓛᓔᓜ");

			this.contentPanel.Controls.Add(this.statusBarHostPanel);
			this.contentPanel.Controls.Add(this.mainToolBar);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Location = new Point(0, 0);
			this.contentPanel.Name = StringDecoder.Decode("ᓞᓒᒽᓘᓘᓕᒫᓊᓛᒭᓘᓌᓔᒪᓛᓎᓊᒹᓊᓗᓎᓕ");
			this.contentPanel.Size = new Size(944, 641);
			this.contentPanel.TabIndex = 13;

			this.statusBarHostPanel.Controls.Add(this.dockManagerPanel);
			this.statusBarHostPanel.Controls.Add(this.statusBar);
			this.statusBarHostPanel.Dock = DockStyle.Fill;
			this.statusBarHostPanel.Location = new Point(0, 28);
			this.statusBarHostPanel.Name = StringDecoder.Decode("ᓌᓘᓗᓝᓛᓘᓕᒬᓘᓗᓝᓊᓒᓗᓎᓛᒹᓊᓗᓎᓕ");
			this.statusBarHostPanel.Size = new Size(944, 613);
			this.statusBarHostPanel.TabIndex = 8;

			this.dockManagerPanel.Controls.Add(this.dockManager);
			this.dockManagerPanel.Dock = DockStyle.Fill;
			this.dockManagerPanel.Location = new Point(0, 0);
			this.dockManagerPanel.Name = StringDecoder.Decode("ᓙᓊᓗᓎᓕᒛ");
			this.dockManagerPanel.Size = new Size(944, 592);
			this.dockManagerPanel.TabIndex = 5;

			this.dockManager.Dock = DockStyle.Fill;
			this.dockManager.ImageList = this.toolImageList;
			this.dockManager.Location = new Point(0, 0);
			this.dockManager.Name = StringDecoder.Decode("ᓍᓠᒶᓊᓗᓊᓐᓎᓛ");
			this.dockManager.Size = new Size(944, 592);
			this.dockManager.TabIndex = 7;
			this.dockManager.Text = StringDecoder.Decode("ᓍᓠᒶᓊᓗᓊᓐᓎᓛ");
			this.dockManager.DocumentWindowClosing += new DWDocumentWindowEventHandler(this.HandleDocumentClosing);
			this.dockManager.LayoutLoaded += new EventHandler(this.CacheToolWindows);
			this.dockManager.ShowContextMenu += new DWContextMenuEventHandler(this.BuildDockContextMenu);
			this.dockManager.DocumentWindowClosed += new DWDocumentWindowEventHandler(this.OnDocumentWindowClosed);
			this.dockManager.ActiveDocumentChanged += new EventHandler(this.HandleDocumentActivated);
			this.dockManager.GetToolWindowChild += new DWGetChildEventHandler(this.ResolveDockChild);
			this.dockManager.GetToolTipText += new DWGetToolTipTextEventHandler(this.HandleToolTipText);

			this.statusBar.Location = new Point(0, 592);
			this.statusBar.Name = StringDecoder.Decode("ᓜᓝᓊᓝᓞᓜᒫᓊᓛ");
			this.statusBar.Panels.AddRange(new StatusBarPanel[] {
				this.statusTextPanel});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new Size(944, 21);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 3;

			this.statusTextPanel.AutoSize = StatusBarPanelAutoSize.Spring;
			this.statusTextPanel.BorderStyle = StatusBarPanelBorderStyle.None;
			this.statusTextPanel.Style = StatusBarPanelStyle.OwnerDraw;
			this.statusTextPanel.Text = StringDecoder.Decode("ᒻᓎᓊᓍᓢ");
			this.statusTextPanel.Width = 944;

			this.menuImageList.ImageSize = new Size(16, 16);
			this.menuImageList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringDecoder.Decode("ᓒᓖᓊᓐᓎᒵᓒᓜᓝᒚᒗᒲᓖᓊᓐᓎᒼᓝᓛᓎᓊᓖ"))));
			this.menuImageList.TransparentColor = Color.Lime;

			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(944, 641);
			this.Controls.Add(this.contentPanel);
			this.Icon = ((Icon)(resources.GetObject(StringDecoder.Decode("ᒍᓝᓑᓒᓜᒗᒲᓌᓘᓗ"))));
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = StringDecoder.Decode("ᒶᓊᓒᓗᒯᓘᓛᓖ");
			this.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘ");
			this.Closing += new CancelEventHandler(this.HandleFormClosing);
			this.Load += new EventHandler(this.HandleFormLoad);
			this.Layout += new LayoutEventHandler(this.OnFirstLayout);
			this.contentPanel.ResumeLayout(false);
			this.statusBarHostPanel.ResumeLayout(false);
			this.dockManagerPanel.ResumeLayout(false);
			((ISupportInitialize)(this.statusTextPanel)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
