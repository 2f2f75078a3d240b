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
		/// Layout stays suspended until every control is added, avoiding repeated relayouts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(MainForm));
			this.explorerContextMenu = new ContextMenu();
			this.RedoEntry1 = new MenuItem();
			this.RedoEntry2 = new MenuItem();
			this.RedoEntry3 = new MenuItem();
			this.RedoEntry4 = new MenuItem();
			this.RedoEntry5 = new MenuItem();
			this.editorContextMenu = new ContextMenu();
			this.UndoEntry1 = new MenuItem();
			this.UndoEntry2 = new MenuItem();
			this.UndoEntry3 = new MenuItem();
			this.UndoEntry4 = new MenuItem();
			this.UndoEntry5 = new MenuItem();
			this.fileOpenMenuItem = new MenuItem();
			this.fileSaveMenuItem = new MenuItem();
			this.fileSaveAsMenuItem = new MenuItem();
			this.fileMenu = new MenuItem();
			this.fileCloseMenuItem = new MenuItem();
			this.explorerCopyMenuItem = new MenuItem();
			this.explorerPasteMenuItem = new MenuItem();
			this.explorerRefreshMenuItem = new MenuItem();
			this.outputWrapMenuItem = new MenuItem();
			this.fileRecentMenuItem = new MenuItem();
			this.scriptMenuItem38 = new MenuItem();
			this.windowMenu = new MenuItem();
			this.windowNextMenuItem = new MenuItem();
			this.windowPreviousMenuItem = new MenuItem();
			this.windowListMenuItem = new MenuItem();
			this.RecentFilesMenu = new MenuItem();
			this.explorerDeleteMenuItem = new MenuItem();
			this.explorerOpenMenuItem = new MenuItem();
			this.toolsOptionsMenuItem = new MenuItem();
			this.toolsCustomizeMenuItem = new MenuItem();
			this.toolsMacrosMenuItem = new MenuItem();
			this.helpCheckUpdatesMenuItem = new MenuItem();
			this.helpTipOfTheDayMenuItem = new MenuItem();
			this.helpIndexMenuItem = new MenuItem();
			this.helpSearchMenuItem = new MenuItem();
			this.fileExitMenuItem = new MenuItem();
			this.editMenu = new MenuItem();
			this.editUndoMenuItem = new MenuItem();
			this.toolImageList = new ImageList(this.components);
			this.openDialog = new OpenFileDialog();
			this.editRedoMenuItem = new MenuItem();
			this.editCutMenuItem = new MenuItem();
			this.editCopyMenuItem = new MenuItem();
			this.editPasteMenuItem = new MenuItem();
			this.fileNewMenuItem = new MenuItem();
			this.editSelectAllMenuItem = new MenuItem();
			this.editFindMenuItem = new MenuItem();
			this.windowCloseAllMenuItem = new MenuItem();
			this.windowTileMenuItem = new MenuItem();
			this.projectBuildMenuItem = new MenuItem();
			this.toolsPluginsMenuItem = new MenuItem();
			this.toolsTemplateMenuItem = new MenuItem();
			this.debugStopMenuItem = new MenuItem();
			this.debugCallStackMenuItem = new MenuItem();
			this.helpAboutMenuItem = new MenuItem();
			this.projectMenu = new MenuItem();
			this.projectRemoveMenuItem = new MenuItem();
			this.ViewWhiteSpaceItem = new MenuItem();
			this.WordWrapItem = new MenuItem();
			this.IncrementalSearchItem = new MenuItem();
			this.helpContentsMenuItem = new MenuItem();
			this.projectNewMenuItem = new MenuItem();
			this.projectAddMenuItem = new MenuItem();
			this.debugOptionsMenuItem = new MenuItem();
			this.editReplaceMenuItem = new MenuItem();
			this.editGoToMenuItem = new MenuItem();
			this.scriptMenuItem8 = new MenuItem();
			this.scriptMenuItem14 = new MenuItem();
			this.scriptMenuItem9 = new MenuItem();
			this.scriptMenuItem10 = new MenuItem();
			this.scriptMenuItem28 = new MenuItem();
			this.templateMenu = new MenuItem();
			this.templateNewMenuItem = new MenuItem();
			this.treeSortMenuItem = new MenuItem();
			this.templateOpenMenuItem = new MenuItem();
			this.templateSaveMenuItem = new MenuItem();
			this.scriptMenuItem23 = new MenuItem();
			this.scriptMenuItem24 = new MenuItem();
			this.scriptMenuItem25 = new MenuItem();
			this.scriptMenuItem26 = new MenuItem();
			this.scriptMenuItem27 = new MenuItem();
			this.scriptMenuItem33 = new MenuItem();
			this.scriptMenuItem34 = new MenuItem();
			this.editorContextMenu2 = new ContextMenu();
			this.tabCloseMenuItem = new MenuItem();
			this.tabCloseAllMenuItem = new MenuItem();
			this.scriptMenuItem11 = new MenuItem();
			this.tabCloseOthersMenuItem = new MenuItem();
			this.tabPinMenuItem = new MenuItem();
			this.tabCopyPathMenuItem = new MenuItem();
			this.scriptMenuItem12 = new MenuItem();
			this.scriptMenuItem13 = new MenuItem();
			this.scriptMenuItem15 = new MenuItem();
			this.scriptMenuItem16 = new MenuItem();
			this.scriptMenuItem17 = new MenuItem();
			this.scriptMenuItem29 = new MenuItem();
			this.mainMenu = new MainMenu();
			this.templateFavoriteMenuItem = new MenuItem();
			this.debugClearBreakpointsMenuItem = new MenuItem();
			this.debugWatchMenuItem = new MenuItem();
			this.debugLocalsMenuItem = new MenuItem();
			this.templateRunMenuItem = new MenuItem();
			this.windowNewMenuItem = new MenuItem();
			this.windowCascadeMenuItem = new MenuItem();
			this.helpTipMenuItem = new MenuItem();
			this.helpSplashMenuItem = new MenuItem();
			this.debugAttachMenuItem = new MenuItem();
			this.templateImportMenuItem = new MenuItem();
			this.templateDeleteMenuItem = new MenuItem();
			this.templateCopyMenuItem = new MenuItem();
			this.templatePasteMenuItem = new MenuItem();
			this.templateDuplicateMenuItem = new MenuItem();
			this.templateMoveUpMenuItem = new MenuItem();
			this.templateMoveDownMenuItem = new MenuItem();
			this.helpRegisterMenuItem = new MenuItem();
			this.viewWindowsMenuItem = new MenuItem();
			this.viewLayoutMenuItem = new MenuItem();
			this.debugMenu = new MenuItem();
			this.debugStartMenuItem = new MenuItem();
			this.debugBreakMenuItem = new MenuItem();
			this.copyXmlMenuItem = new MenuItem();
			this.pasteXmlMenuItem = new MenuItem();
			this.saveXmlMenuItem = new MenuItem();
			this.scriptMenuItem42 = new MenuItem();
			this.loadXmlMenuItem = new MenuItem();
			this.scriptMenuItem43 = new MenuItem();
			this.scriptMenuItem44 = new MenuItem();
			this.treeFilterMenuItem = new MenuItem();
			this.debugStepMenuItem = new MenuItem();
			this.templateHistoryMenuItem = new MenuItem();
			this.editorSplitMenuItem = new MenuItem();
			this.outputClearMenuItem = new MenuItem();
			this.outputCopyMenuItem = new MenuItem();
			this.dockToolWindowMenuItem = new MenuItem();
			this.hideToolWindowMenuItem = new MenuItem();
			this.templateSortMenuItem = new MenuItem();
			this.outputSaveMenuItem = new MenuItem();
			this.nextDocumentMenuItem = new MenuItem();
			this.previousDocumentMenuItem = new MenuItem();
			this.templateUnlockMenuItem = new MenuItem();
			this.templateExportMenuItem = new MenuItem();
			this.recentFileMenuItem1 = new DocumentWindowMenuItem();
			this.recentFileMenuItem2 = new DocumentWindowMenuItem();
			this.recentFileItem = new DocumentWindowMenuItem();
			this.pinnedTemplateItem = new DocumentWindowMenuItem();
			this.pinnedFileItem = new DocumentWindowMenuItem();
			this.lastOpenedItem = new DocumentWindowMenuItem();
			this.lastSavedItem = new DocumentWindowMenuItem();
			this.lastBuiltItem = new DocumentWindowMenuItem();
			this.explorerNewMenuItem = new MenuItem();
			this.projectRunMenuItem = new MenuItem();
			this.scriptMenuItem5 = new MenuItem();
			this.templateRenameMenuItem = new MenuItem();
			this.scriptMenuItem6 = new MenuItem();
			this.windowResetLayoutMenuItem = new MenuItem();
			this.windowPinAllMenuItem = new MenuItem();
			this.templatePreviewMenuItem = new MenuItem();
			this.templateCompileMenuItem = new MenuItem();
			this.scriptMenuItem30 = new MenuItem();
			this.scriptMenuItem35 = new MenuItem();
			this.scriptMenuItem36 = new MenuItem();
			this.scriptMenuItem37 = new MenuItem();
			this.windowSplitMenuItem = new MenuItem();
			this.scriptMenuItem7 = new MenuItem();
			this.projectSettingsMenuItem = new MenuItem();
			this.saveFileDialog = new SaveFileDialog();
			this.mainToolBar = new ToolBar();
			this.toolBarTipButton = new ToolBarButton();
			this.toolBarNewButton = new ToolBarButton();
			this.treeContextMenu = new ContextMenu();
			this.treeExpandMenuItem = new MenuItem();
			this.treeCollapseMenuItem = new MenuItem();
			this.treeShowHiddenMenuItem = new MenuItem();
			this.toolBarOpenButton = new ToolBarButton();
			this.toolBarSaveButton = new ToolBarButton();
			this.toolBarLayoutButton = new ToolBarButton();
			this.toolBarSaveAllButton = new ToolBarButton();
			this.toolBarCutButton = new ToolBarButton();
			this.toolBarCopyButton = new ToolBarButton();
			this.toolBarPasteButton = new ToolBarButton();
			this.toolBarUndoButton = new ToolBarButton();
			this.toolBarRedoButton = new ToolBarButton();
			this.toolBarFindButton = new ToolBarButton();
			this.toolBarReplaceButton = new ToolBarButton();
			this.toolBarBuildButton = new ToolBarButton();
			this.toolBarRunButton = new ToolBarButton();
			this.toolBarStopButton = new ToolBarButton();
			this.toolBarRefreshButton = new ToolBarButton();
			this.toolBarFilterButton = new ToolBarButton();
			this.toolBarCloseButton = new ToolBarButton();
			this.toolBarWindowButton = new ToolBarButton();
			this.toolBarSettingsButton = new ToolBarButton();
			this.toolBarClearButton = new ToolBarButton();
			this.outputContextMenu = new ContextMenu();
			this.scriptMenuItem1 = new MenuItem();
			this.scriptMenuItem2 = new MenuItem();
			this.scriptMenuItem3 = new MenuItem();
			this.scriptMenuItem4 = new MenuItem();
			this.scriptMenuItem18 = new MenuItem();
			this.scriptMenuItem19 = new MenuItem();
			this.scriptMenuItem20 = new MenuItem();
			this.scriptMenuItem31 = new MenuItem();
			this.scriptMenuItem21 = new MenuItem();
			this.scriptMenuItem22 = new MenuItem();
			this.scriptMenuItem32 = new MenuItem();
			this.toolBarScrollButton = new ToolBarButton();
			this.toolBarHelpButton = new ToolBarButton();
			this.toolBarExplorerButton = new ToolBarButton();
			this.toolBarToolboxButton = new ToolBarButton();
			this.toolBarPropertiesButton = new ToolBarButton();
			this.contentPanel = new Panel();
			this.leftSidePanel = new Panel();
			this.rightSidePanel = new Panel();
			this.dockManager = new DWManager();
			this.documentTabs = new OwnerDrawStatusBar();
			this.statusProgressPanel = new StatusBarPanel();
			this.menuImageList = new ImageList(this.components);
			this.contentPanel.SuspendLayout();
			this.leftSidePanel.SuspendLayout();
			this.rightSidePanel.SuspendLayout();
			((ISupportInitialize)(this.statusProgressPanel)).BeginInit();
			this.SuspendLayout();

			this.explorerContextMenu.MenuItems.AddRange(new MenuItem[] {
				this.RedoEntry1,
				this.RedoEntry2,
				this.RedoEntry3,
				this.RedoEntry4,
				this.RedoEntry5});
			this.explorerContextMenu.Popup += new EventHandler(this.UpdateRedoMenu);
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

			this.editorContextMenu.MenuItems.AddRange(new MenuItem[] {
				this.UndoEntry1,
				this.UndoEntry2,
				this.UndoEntry3,
				this.UndoEntry4,
				this.UndoEntry5});
			this.editorContextMenu.Popup += new EventHandler(this.UpdateUndoMenu);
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

			this.fileOpenMenuItem.Index = 2;
			this.fileOpenMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.fileSaveMenuItem.Index = 1;
			this.fileSaveMenuItem.Shortcut = Shortcut.CtrlO;
			this.fileSaveMenuItem.Text = StringDecoder.Decode("ᒏᒸᓙᓎᓗᒗᒗᒗ");
			this.fileSaveMenuItem.Click += new EventHandler(this.OpenFileCommand);
			this.fileSaveAsMenuItem.Index = 8;
			this.fileSaveAsMenuItem.Text = StringDecoder.Decode("ᒖ");

			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new MenuItem[] {
				this.fileCloseMenuItem,
				this.fileSaveMenuItem,
				this.fileRecentMenuItem,
				this.scriptMenuItem38,
				this.windowMenu,
				this.windowNextMenuItem,
				this.windowPreviousMenuItem,
				this.windowListMenuItem,
				this.fileSaveAsMenuItem,
				this.RecentFilesMenu,
				this.explorerOpenMenuItem,
				this.toolsOptionsMenuItem,
				this.toolsCustomizeMenuItem,
				this.toolsMacrosMenuItem,
				this.helpCheckUpdatesMenuItem,
				this.helpTipOfTheDayMenuItem,
				this.helpIndexMenuItem,
				this.helpSearchMenuItem,
				this.fileExitMenuItem});
			this.fileMenu.Text = StringDecoder.Decode("ᒏᒯᓒᓕᓎ");

			this.fileCloseMenuItem.Index = 0;
			this.fileCloseMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.explorerCopyMenuItem,
				this.explorerPasteMenuItem,
				this.explorerRefreshMenuItem,
				this.outputWrapMenuItem});
			this.fileCloseMenuItem.Text = StringDecoder.Decode("ᒏᒷᓎᓠ");
			this.fileCloseMenuItem.Click += new EventHandler(this.NewFileCommand);
			this.explorerCopyMenuItem.Index = 0;
			this.explorerCopyMenuItem.Text = StringDecoder.Decode("ᒏᒬᒌᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.explorerCopyMenuItem.Click += new EventHandler(this.ShowHelpFile);
			this.explorerPasteMenuItem.Index = 1;
			this.explorerPasteMenuItem.Text = StringDecoder.Decode("ᒏᒿᒫᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.explorerPasteMenuItem.Click += new EventHandler(this.LoadSampleTemplate);
			this.explorerRefreshMenuItem.Index = 2;
			this.explorerRefreshMenuItem.Text = StringDecoder.Decode("ᒏᒳᒼᓌᓛᓒᓙᓝᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.explorerRefreshMenuItem.Click += new EventHandler(this.LoadQuickStartTemplate);
			this.outputWrapMenuItem.Index = 3;
			this.outputWrapMenuItem.Text = StringDecoder.Decode("ᒏᒫᓕᓊᓗᓔᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.outputWrapMenuItem.Click += new EventHandler(this.RefreshEditorState);

			this.fileRecentMenuItem.Index = 2;
			this.fileRecentMenuItem.Shortcut = Shortcut.CtrlS;
			this.fileRecentMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎ");
			this.fileRecentMenuItem.Click += new EventHandler(this.SaveFileCommand);
			this.scriptMenuItem38.Index = 3;
			this.scriptMenuItem38.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒏᒪᓜᒗᒗᒗ");
			this.scriptMenuItem38.Click += new EventHandler(this.SaveFileAsCommand);
			this.windowMenu.Index = 4;
			this.windowMenu.Shortcut = Shortcut.CtrlShiftS;
			this.windowMenu.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒪᒏᓕᓕ");
			this.windowMenu.Click += new EventHandler(this.SaveAllFiles);
			this.windowNextMenuItem.Index = 5;
			this.windowNextMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.windowPreviousMenuItem.Index = 6;
			this.windowPreviousMenuItem.Shortcut = Shortcut.CtrlF4;
			this.windowPreviousMenuItem.Text = StringDecoder.Decode("ᒏᒬᓕᓘᓜᓎ");
			this.windowPreviousMenuItem.Click += new EventHandler(this.CloseFileCommand);
			this.windowListMenuItem.Index = 7;
			this.windowListMenuItem.Text = StringDecoder.Decode("ᒬᓕᓘᓜᓎᒉᒪᓕᓕ");
			this.windowListMenuItem.Click += new EventHandler(this.CloseAllFilesCommand);

			this.RecentFilesMenu.Index = 9;
			this.RecentFilesMenu.MenuItems.AddRange(new MenuItem[] {
				this.explorerDeleteMenuItem});
			this.RecentFilesMenu.Text = StringDecoder.Decode("ᒻᓎᓌᓎᓗᓝᒉᒏᒯᓒᓕᓎᓜ");
			this.RecentFilesMenu.Popup += new EventHandler(this.UpdateRecentFilesMenu);
			this.explorerDeleteMenuItem.Index = 0;
			this.explorerDeleteMenuItem.Text = StringDecoder.Decode("ᒏᒚᒉᒯᓒᓕᓎᒉᒚ");
			this.explorerDeleteMenuItem.Visible = false;

			this.explorerOpenMenuItem.Index = 10;
			this.explorerOpenMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.toolsOptionsMenuItem.Index = 11;
			this.toolsOptionsMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᓊᓜᒉᒱᒽᒶᒵ");
			this.toolsOptionsMenuItem.Click += new EventHandler(this.SaveAsHtmlCommand);
			this.toolsCustomizeMenuItem.Index = 12;
			this.toolsCustomizeMenuItem.Text = StringDecoder.Decode("ᒼᓊᓟᓎᒉᓊᓜᒉᒻᒽᒯ");
			this.toolsCustomizeMenuItem.Click += new EventHandler(this.SaveAsRtfCommand);
			this.toolsMacrosMenuItem.Index = 13;
			this.toolsMacrosMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.helpCheckUpdatesMenuItem.Index = 14;
			this.helpCheckUpdatesMenuItem.Shortcut = Shortcut.CtrlP;
			this.helpCheckUpdatesMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓒᓗᓝᒗᒗᒗ");
			this.helpCheckUpdatesMenuItem.Click += new EventHandler(this.PrintFileCommand);
			this.helpTipOfTheDayMenuItem.Index = 15;
			this.helpTipOfTheDayMenuItem.Text = StringDecoder.Decode("ᒹᓊᓐᓎᒉᒼᓎᒏᓝᓞᓙᒗᒗᒗ");
			this.helpTipOfTheDayMenuItem.Click += new EventHandler(this.PageSetupCommand);
			this.helpIndexMenuItem.Index = 16;
			this.helpIndexMenuItem.Text = StringDecoder.Decode("ᒹᓛᓒᓗᓝᒉᒹᓛᓎᓟᓒᓎᒏᓠᒗᒗᒗ");
			this.helpIndexMenuItem.Click += new EventHandler(this.PrintPreviewCommand);
			this.helpSearchMenuItem.Index = 17;
			this.helpSearchMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.fileExitMenuItem.Index = 18;
			this.fileExitMenuItem.Text = StringDecoder.Decode("ᒮᒏᓡᓒᓝ");
			this.fileExitMenuItem.Click += new EventHandler(this.ExitCommand);

			this.editMenu.Index = 1;
			this.editMenu.Shortcut = Shortcut.CtrlY;
			this.editMenu.Text = StringDecoder.Decode("ᒏᒻᓎᓍᓘ");
			this.editMenu.Click += new EventHandler(this.RedoShortcut);
			this.editUndoMenuItem.Index = 1;
			this.editUndoMenuItem.Shortcut = Shortcut.CtrlShiftN;
			this.editUndoMenuItem.Text = StringDecoder.Decode("ᒏᒷᓎᓡᓝᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editUndoMenuItem.Click += new EventHandler(this.NextBookmarkCommand);

			this.toolImageList.ImageSize = new Size(16, 16);
			this.toolImageList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringDecoder.Decode("ᓒᓖᓊᓐᓎᒵᓒᓜᓝᒗᒲᓖᓊᓐᓎᒼᓝᓛᓎᓊᓖ"))));
			this.toolImageList.TransparentColor = Color.Transparent;

			this.editRedoMenuItem.Index = 3;
			this.editRedoMenuItem.Shortcut = Shortcut.CtrlShiftL;
			this.editRedoMenuItem.Text = StringDecoder.Decode("ᒏᒬᓕᓎᓊᓛᒉᒫᓘᓘᓔᓖᓊᓛᓔᓜ");
			this.editRedoMenuItem.Click += new EventHandler(this.ClearBookmarksCommand);
			this.editCutMenuItem.Index = 6;
			this.editCutMenuItem.Shortcut = Shortcut.Del;
			this.editCutMenuItem.Text = StringDecoder.Decode("ᒏᒭᓎᓕᓎᓝᓎ");
			this.editCutMenuItem.Click += new EventHandler(this.DeleteCommand);
			this.editCopyMenuItem.Index = 4;
			this.editCopyMenuItem.Shortcut = Shortcut.CtrlC;
			this.editCopyMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢ");
			this.editCopyMenuItem.Click += new EventHandler(this.CopyShortcut);
			this.editPasteMenuItem.Index = 5;
			this.editPasteMenuItem.Shortcut = Shortcut.CtrlV;
			this.editPasteMenuItem.Text = StringDecoder.Decode("ᒏᒹᓊᓜᓝᓎ");
			this.editPasteMenuItem.Click += new EventHandler(this.PasteShortcut);

			this.fileNewMenuItem.Index = 1;
			this.fileNewMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editSelectAllMenuItem,
				this.editMenu,
				this.fileOpenMenuItem,
				this.editFindMenuItem,
				this.editCopyMenuItem,
				this.editPasteMenuItem,
				this.editCutMenuItem,
				this.windowCloseAllMenuItem,
				this.windowTileMenuItem,
				this.projectBuildMenuItem,
				this.toolsPluginsMenuItem,
				this.toolsTemplateMenuItem,
				this.debugStopMenuItem,
				this.debugCallStackMenuItem,
				this.debugOptionsMenuItem,
				this.scriptMenuItem8,
				this.templateMenu});
			this.fileNewMenuItem.Text = StringDecoder.Decode("ᒏᒮᓍᓒᓝ");
			this.editSelectAllMenuItem.Index = 0;
			this.editSelectAllMenuItem.Shortcut = Shortcut.CtrlZ;
			this.editSelectAllMenuItem.Text = StringDecoder.Decode("ᒏᒾᓗᓍᓘ");
			this.editSelectAllMenuItem.Click += new EventHandler(this.UndoShortcut);
			this.editFindMenuItem.Index = 3;
			this.editFindMenuItem.Shortcut = Shortcut.CtrlX;
			this.editFindMenuItem.Text = StringDecoder.Decode("ᒬᓞᒏᓝ");
			this.editFindMenuItem.Click += new EventHandler(this.CutShortcut);
			this.windowCloseAllMenuItem.Index = 7;
			this.windowCloseAllMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.windowTileMenuItem.Index = 8;
			this.windowTileMenuItem.Shortcut = Shortcut.CtrlA;
			this.windowTileMenuItem.Text = StringDecoder.Decode("ᒼᓎᓕᓎᓌᓝᒉᒏᒪᓕᓕ");
			this.windowTileMenuItem.Click += new EventHandler(this.SelectAllCommand);
			this.projectBuildMenuItem.Index = 9;
			this.projectBuildMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.toolsPluginsMenuItem.Index = 10;
			this.toolsPluginsMenuItem.Shortcut = Shortcut.CtrlF;
			this.toolsPluginsMenuItem.Text = StringDecoder.Decode("ᒏᒯᓒᓗᓍᒘᒻᓎᓙᓕᓊᓌᓎᒗᒗᒗ");
			this.toolsPluginsMenuItem.Click += new EventHandler(this.ShowFindReplaceWindow);
			this.toolsTemplateMenuItem.Index = 11;
			this.toolsTemplateMenuItem.Shortcut = Shortcut.CtrlG;
			this.toolsTemplateMenuItem.Text = StringDecoder.Decode("ᒏᒰᓘᒉᒽᓘᒉᒵᓒᓗᓎᒗᒗᒗ");
			this.toolsTemplateMenuItem.Click += new EventHandler(this.GoToLineCommand);
			this.debugStopMenuItem.Index = 12;
			this.debugStopMenuItem.Text = StringDecoder.Decode("ᒖ");

			this.debugCallStackMenuItem.Index = 13;
			this.debugCallStackMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.helpAboutMenuItem,
				this.projectMenu,
				this.projectRemoveMenuItem,
				this.ViewWhiteSpaceItem,
				this.WordWrapItem,
				this.IncrementalSearchItem,
				this.helpContentsMenuItem,
				this.projectNewMenuItem,
				this.projectAddMenuItem});
			this.debugCallStackMenuItem.Text = StringDecoder.Decode("ᒪᓍᒏᓟᓊᓗᓌᓎᓍ");
			this.helpAboutMenuItem.Index = 0;
			this.helpAboutMenuItem.Shortcut = Shortcut.CtrlShiftU;
			this.helpAboutMenuItem.Text = StringDecoder.Decode("ᒶᓊᓔᓎᒉᒏᒾᓙᓙᓎᓛᓌᓊᓜᓎ");
			this.helpAboutMenuItem.Click += new EventHandler(this.MakeUppercaseCommand);
			this.projectMenu.Index = 1;
			this.projectMenu.Shortcut = Shortcut.CtrlU;
			this.projectMenu.Text = StringDecoder.Decode("ᒶᓊᓔᓎᒉᒏᒵᓘᓠᓎᓛᓌᓊᓜᓎ");
			this.projectMenu.Click += new EventHandler(this.MakeLowercaseCommand);
			this.projectRemoveMenuItem.Index = 2;
			this.projectRemoveMenuItem.Text = StringDecoder.Decode("ᒭᓎᓕᓎᓝᓎᒉᒏᒱᓘᓛᓒᓣᓘᓗᓝᓊᓕᒉᓀᓑᓒᓝᓎᒉᒼᓙᓊᓌᓎ");
			this.projectRemoveMenuItem.Click += new EventHandler(this.DeleteHorizontalWhitespaceCommand);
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
			this.helpContentsMenuItem.Index = 6;
			this.helpContentsMenuItem.Shortcut = Shortcut.CtrlShiftI;
			this.helpContentsMenuItem.Text = StringDecoder.Decode("ᒏᒫᓊᓌᓔᓠᓊᓛᓍᒉᒲᓗᓌᓛᓎᓖᓎᓗᓝᓊᓕᒉᒼᓎᓊᓛᓌᓑ");
			this.helpContentsMenuItem.Click += new EventHandler(this.FindPreviousIncremental);
			this.projectNewMenuItem.Index = 7;
			this.projectNewMenuItem.Text = StringDecoder.Decode("ᒲᓗᓌᓛᓎᓊᓜᓎᒉᒵᓒᓗᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.projectNewMenuItem.Click += new EventHandler(this.IndentCommand);
			this.projectAddMenuItem.Index = 8;
			this.projectAddMenuItem.Text = StringDecoder.Decode("ᒭᓎᓌᓛᓎᓊᓜᓎᒉᒵᓒᓗᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.projectAddMenuItem.Click += new EventHandler(this.OutdentCommand);

			this.debugOptionsMenuItem.Index = 14;
			this.debugOptionsMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editReplaceMenuItem,
				this.editUndoMenuItem,
				this.editGoToMenuItem,
				this.editRedoMenuItem});
			this.debugOptionsMenuItem.Text = StringDecoder.Decode("ᒫᓘᓘᒏᓔᓖᓊᓛᓔᓜ");
			this.editReplaceMenuItem.Index = 0;
			this.editReplaceMenuItem.Shortcut = Shortcut.CtrlShiftK;
			this.editReplaceMenuItem.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editReplaceMenuItem.Click += new EventHandler(this.ToggleBookmarkCommand);
			this.editGoToMenuItem.Index = 2;
			this.editGoToMenuItem.Shortcut = Shortcut.CtrlShiftP;
			this.editGoToMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓎᓟᓒᓘᓞᓜᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.editGoToMenuItem.Click += new EventHandler(this.PreviousBookmarkCommand);

			this.scriptMenuItem8.Index = 15;
			this.scriptMenuItem8.MenuItems.AddRange(new MenuItem[] {
				this.scriptMenuItem14,
				this.scriptMenuItem9,
				this.scriptMenuItem10,
				this.scriptMenuItem28});
			this.scriptMenuItem8.Text = StringDecoder.Decode("ᒸᓞᓝᓕᓒᒏᓗᓒᓗᓐ");
			this.scriptMenuItem14.Index = 0;
			this.scriptMenuItem14.Shortcut = Shortcut.CtrlM;
			this.scriptMenuItem14.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.scriptMenuItem14.Click += new EventHandler(this.OnToggleOutliningExpansionClick);
			this.scriptMenuItem9.Index = 1;
			this.scriptMenuItem9.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒪᓕᒏᓕᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.scriptMenuItem9.Click += new EventHandler(this.OnToggleAllOutliningClick);
			this.scriptMenuItem10.Index = 2;
			this.scriptMenuItem10.Text = StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.scriptMenuItem10.Click += new EventHandler(this.OnToggleAutomaticOutliningClick);
			this.scriptMenuItem28.Index = 3;
			this.scriptMenuItem28.Shortcut = Shortcut.CtrlShiftM;
			this.scriptMenuItem28.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒽᓎᓖᓙᓕᓊᓝᓎᒉᒏᒬᓘᓍᓎᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.scriptMenuItem28.Click += new EventHandler(this.CollapseOutliningRegions);

			this.templateMenu.Index = 16;
			this.templateMenu.MenuItems.AddRange(new MenuItem[] {
				this.templateNewMenuItem,
				this.treeSortMenuItem,
				this.templateOpenMenuItem,
				this.templateSaveMenuItem,
				this.scriptMenuItem23,
				this.scriptMenuItem24,
				this.scriptMenuItem25,
				this.scriptMenuItem26,
				this.scriptMenuItem27,
				this.scriptMenuItem33,
				this.scriptMenuItem34});
			this.templateMenu.Text = StringDecoder.Decode("ᒏᒲᓗᓜᓎᓛᓝᒉᒬᓘᓗᓝᓎᓗᓝ");
			this.templateNewMenuItem.Index = 0;
			this.templateNewMenuItem.Shortcut = Shortcut.CtrlShiftC;
			this.templateNewMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.templateNewMenuItem.Click += new EventHandler(this.InsertFirstSurroundingText);
			this.treeSortMenuItem.Index = 1;
			this.treeSortMenuItem.Shortcut = Shortcut.CtrlShiftV;
			this.treeSortMenuItem.Text = StringDecoder.Decode("ᒲᓗᒏᓟᓎᓛᓝᓎᓍᒉᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.treeSortMenuItem.Click += new EventHandler(this.InsertFifthSurroundingText);
			this.templateOpenMenuItem.Index = 2;
			this.templateOpenMenuItem.Shortcut = Shortcut.CtrlShiftW;
			this.templateOpenMenuItem.Text = StringDecoder.Decode("ᒏᓀᓛᓒᓝᓎᒉᒫᓕᓘᓌᓔ");
			this.templateOpenMenuItem.Click += new EventHandler(this.InsertSecondSurroundingText);
			this.templateSaveMenuItem.Index = 3;
			this.templateSaveMenuItem.Shortcut = Shortcut.CtrlShiftQ;
			this.templateSaveMenuItem.Text = StringDecoder.Decode("ᒏᒼᓌᓛᓒᓙᓝᒉᒫᓕᓘᓌᓔ");
			this.templateSaveMenuItem.Click += new EventHandler(this.InsertThirdSurroundingText);
			this.scriptMenuItem23.Index = 4;
			this.scriptMenuItem23.Text = StringDecoder.Decode("ᒬᓘᒏᓖᓖᓎᓗᓝᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem23.Click += new EventHandler(this.InsertFourthSurroundingText);
			this.scriptMenuItem24.Index = 5;
			this.scriptMenuItem24.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem24.Click += new EventHandler(this.InsertSixthSurroundingText);
			this.scriptMenuItem25.Index = 6;
			this.scriptMenuItem25.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem25.Click += new EventHandler(this.InsertSeventhSurroundingText);
			this.scriptMenuItem26.Index = 7;
			this.scriptMenuItem26.Text = StringDecoder.Decode("ᒏᒲᓖᓙᓘᓛᓝᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem26.Click += new EventHandler(this.InsertEighthSurroundingText);
			this.scriptMenuItem27.Index = 8;
			this.scriptMenuItem27.Text = StringDecoder.Decode("ᒏᒪᓜᓜᓎᓖᓋᓕᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem27.Click += new EventHandler(this.InsertNinthSurroundingText);
			this.scriptMenuItem33.Index = 9;
			this.scriptMenuItem33.Text = StringDecoder.Decode("ᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem33.Click += new EventHandler(this.InsertTenthSurroundingText);
			this.scriptMenuItem34.Index = 10;
			this.scriptMenuItem34.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem34.Click += new EventHandler(this.InsertEleventhSurroundingText);

			this.editorContextMenu2.MenuItems.AddRange(new MenuItem[] {
				this.tabCloseMenuItem,
				this.tabCloseAllMenuItem,
				this.scriptMenuItem11,
				this.tabCloseOthersMenuItem,
				this.tabPinMenuItem,
				this.tabCopyPathMenuItem,
				this.scriptMenuItem12,
				this.scriptMenuItem13});
			this.tabCloseMenuItem.Index = 0;
			this.tabCloseMenuItem.Text = StringDecoder.Decode("ᒾᓗᓍᓘ");
			this.tabCloseMenuItem.Click += new EventHandler(this.UndoCommand);
			this.tabCloseAllMenuItem.Index = 1;
			this.tabCloseAllMenuItem.Text = StringDecoder.Decode("ᒻᓎᓍᓘ");
			this.tabCloseAllMenuItem.Click += new EventHandler(this.RedoCommand);
			this.scriptMenuItem11.Index = 2;
			this.scriptMenuItem11.Text = StringDecoder.Decode("ᒖ");
			this.tabCloseOthersMenuItem.Index = 3;
			this.tabCloseOthersMenuItem.Text = StringDecoder.Decode("ᒬᓞᓝ");
			this.tabCloseOthersMenuItem.Click += new EventHandler(this.CutCommand);
			this.tabPinMenuItem.Index = 4;
			this.tabPinMenuItem.Text = StringDecoder.Decode("ᒬᓘᓙᓢ");
			this.tabPinMenuItem.Click += new EventHandler(this.CopyCommand);
			this.tabCopyPathMenuItem.Index = 5;
			this.tabCopyPathMenuItem.Text = StringDecoder.Decode("ᒹᓊᓜᓝᓎ");
			this.tabCopyPathMenuItem.Click += new EventHandler(this.PasteCommand);
			this.scriptMenuItem12.Index = 6;
			this.scriptMenuItem12.Text = StringDecoder.Decode("ᒖ");
			this.scriptMenuItem13.Index = 7;
			this.scriptMenuItem13.MenuItems.AddRange(new MenuItem[] {
				this.scriptMenuItem15,
				this.scriptMenuItem16,
				this.scriptMenuItem17,
				this.scriptMenuItem29});
			this.scriptMenuItem13.Text = StringDecoder.Decode("ᒸᓞᓝᒏᓕᓒᓗᓒᓗᓐ");
			this.scriptMenuItem15.Index = 0;
			this.scriptMenuItem15.Text = StringDecoder.Decode("ᒏᒽᓘᓐᓐᓕᓎᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.scriptMenuItem15.Click += new EventHandler(this.OnToggleOutliningExpansionClick);
			this.scriptMenuItem16.Index = 1;
			this.scriptMenuItem16.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒪᓕᒏᓕᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.scriptMenuItem16.Click += new EventHandler(this.OnToggleAllOutliningClick);
			this.scriptMenuItem17.Index = 2;
			this.scriptMenuItem17.Text = StringDecoder.Decode("ᒼᓝᓘᒏᓙᒉᒸᓞᓝᓕᓒᓗᓒᓗᓐ");
			this.scriptMenuItem17.Click += new EventHandler(this.OnToggleAutomaticOutliningClick);
			this.scriptMenuItem29.Index = 3;
			this.scriptMenuItem29.Text = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒽᓎᓖᓙᓕᓊᓝᓎᒉᒏᒬᓘᓍᓎᒉᒮᓡᓙᓊᓗᓜᓒᓘᓗ");
			this.scriptMenuItem29.Click += new EventHandler(this.CollapseOutliningRegions);

			this.mainMenu.MenuItems.AddRange(new MenuItem[] {
				this.fileMenu,
				this.fileNewMenuItem,
				this.templateFavoriteMenuItem,
				this.helpRegisterMenuItem,
				this.templateHistoryMenuItem,
				this.projectRunMenuItem});

			this.templateFavoriteMenuItem.Index = 2;
			this.templateFavoriteMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.debugClearBreakpointsMenuItem,
				this.debugWatchMenuItem,
				this.debugLocalsMenuItem,
				this.templateRunMenuItem,
				this.windowNewMenuItem,
				this.windowCascadeMenuItem,
				this.helpTipMenuItem,
				this.helpSplashMenuItem,
				this.debugAttachMenuItem,
				this.templateImportMenuItem});
			this.templateFavoriteMenuItem.Text = StringDecoder.Decode("ᒏᒿᓒᓎᓠ");
			this.debugClearBreakpointsMenuItem.Index = 0;
			this.debugClearBreakpointsMenuItem.Shortcut = Shortcut.F7;
			this.debugClearBreakpointsMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎ");
			this.debugClearBreakpointsMenuItem.Click += new EventHandler(this.RunPrimaryAction);
			this.debugWatchMenuItem.Index = 1;
			this.debugWatchMenuItem.Shortcut = Shortcut.F8;
			this.debugWatchMenuItem.Text = StringDecoder.Decode("ᒏᒸᓞᓝᓙᓞᓝ");
			this.debugWatchMenuItem.Click += new EventHandler(this.RunSecondaryAction);
			this.debugLocalsMenuItem.Index = 2;
			this.debugLocalsMenuItem.Text = StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᓍᒉᒼᓘᒏᓞᓛᓌᓎ");
			this.debugLocalsMenuItem.Click += new EventHandler(this.RunTertiaryAction);
			this.templateRunMenuItem.Index = 3;
			this.templateRunMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.windowNewMenuItem.Index = 4;
			this.windowNewMenuItem.Shortcut = Shortcut.CtrlShiftX;
			this.windowNewMenuItem.Text = StringDecoder.Decode("ᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒮᓡᓙᓕᓘᓛᓎᓛ");
			this.windowNewMenuItem.Click += new EventHandler(this.ShowFolderWindow);
			this.windowCascadeMenuItem.Index = 5;
			this.windowCascadeMenuItem.Shortcut = Shortcut.CtrlShiftD;
			this.windowCascadeMenuItem.Text = StringDecoder.Decode("ᒏᒼᓌᓑᓎᓖᓊᒉᒮᓡᓙᓕᓘᓛᓎᓛ");
			this.windowCascadeMenuItem.Click += new EventHandler(this.ShowTaskList);
			this.helpTipMenuItem.Index = 6;
			this.helpTipMenuItem.Shortcut = Shortcut.F4;
			this.helpTipMenuItem.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒉᓀᓒᓗᓍᓘᓠ");
			this.helpTipMenuItem.Click += new EventHandler(this.ShowPropertyGridWindow);
			this.helpSplashMenuItem.Index = 7;
			this.helpSplashMenuItem.Shortcut = Shortcut.CtrlShiftO;
			this.helpSplashMenuItem.Text = StringDecoder.Decode("ᒏᒸᓞᓝᓙᓞᓝᒉᓀᓒᓗᓍᓘᓠ");
			this.helpSplashMenuItem.Click += new EventHandler(this.ShowOutputWindow);
			this.debugAttachMenuItem.Index = 8;
			this.debugAttachMenuItem.Text = StringDecoder.Decode("ᒖ");

			this.templateImportMenuItem.Index = 9;
			this.templateImportMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.templateDeleteMenuItem,
				this.templateCopyMenuItem,
				this.templatePasteMenuItem,
				this.templateDuplicateMenuItem,
				this.templateMoveUpMenuItem,
				this.templateMoveDownMenuItem});
			this.templateImportMenuItem.Text = StringDecoder.Decode("ᒏᓀᓎᓋᒉᒫᓛᓘᓠᓜᓎᓛ");
			this.templateDeleteMenuItem.Index = 0;
			this.templateDeleteMenuItem.Shortcut = Shortcut.CtrlShiftR;
			this.templateDeleteMenuItem.Text = StringDecoder.Decode("ᒼᓑᓘᓠᒉᒏᒫᓛᓘᓠᓜᓎᓛ");
			this.templateDeleteMenuItem.Click += new EventHandler(this.ShowHelpIndex);
			this.templateCopyMenuItem.Index = 1;
			this.templateCopyMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.templatePasteMenuItem.Index = 2;
			this.templatePasteMenuItem.Text = StringDecoder.Decode("ᒏᒫᓊᓌᓔ");
			this.templatePasteMenuItem.Click += new EventHandler(this.RunTemplate);
			this.templateDuplicateMenuItem.Index = 3;
			this.templateDuplicateMenuItem.Text = StringDecoder.Decode("ᒏᒯᓘᓛᓠᓊᓛᓍ");
			this.templateDuplicateMenuItem.Click += new EventHandler(this.StopTemplate);
			this.templateMoveUpMenuItem.Index = 4;
			this.templateMoveUpMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.templateMoveDownMenuItem.Index = 5;
			this.templateMoveDownMenuItem.Text = StringDecoder.Decode("ᒏᒱᓘᓖᓎ");
			this.templateMoveDownMenuItem.Click += new EventHandler(this.ShowHelpTopicThree);

			this.helpRegisterMenuItem.Index = 3;
			this.helpRegisterMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.viewWindowsMenuItem,
				this.viewLayoutMenuItem,
				this.debugMenu,
				this.debugStartMenuItem,
				this.debugBreakMenuItem,
				this.copyXmlMenuItem,
				this.pasteXmlMenuItem,
				this.saveXmlMenuItem,
				this.scriptMenuItem42,
				this.loadXmlMenuItem,
				this.scriptMenuItem43,
				this.scriptMenuItem44,
				this.treeFilterMenuItem,
				this.debugStepMenuItem});
			this.helpRegisterMenuItem.Text = StringDecoder.Decode("ᒏᒽᓘᓘᓕᓜ");
			this.helpRegisterMenuItem.Popup += new EventHandler(this.UpdatePropertySetMenuVisibility);
			this.viewWindowsMenuItem.Index = 0;
			this.viewWindowsMenuItem.Shortcut = Shortcut.CtrlShiftB;
			this.viewWindowsMenuItem.Text = StringDecoder.Decode("ᒏᒫᓞᓒᓕᓍ");
			this.viewWindowsMenuItem.Click += new EventHandler(this.BuildTemplate);
			this.viewLayoutMenuItem.Index = 1;
			this.viewLayoutMenuItem.Shortcut = Shortcut.F5;
			this.viewLayoutMenuItem.Text = StringDecoder.Decode("ᒏᒻᓞᓗ");
			this.viewLayoutMenuItem.Click += new EventHandler(this.RunOrRefreshFolders);
			this.debugMenu.Index = 2;
			this.debugMenu.Shortcut = Shortcut.F9;
			this.debugMenu.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢᒉᒸᓞᓝᓙᓞᓝ");
			this.debugMenu.Click += new EventHandler(this.CopyOutput2);
			this.debugStartMenuItem.Index = 3;
			this.debugStartMenuItem.Shortcut = Shortcut.F10;
			this.debugStartMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎᒉᒸᓞᓝᓙᓞᓝ");
			this.debugStartMenuItem.Click += new EventHandler(this.SaveOutputCommand);
			this.debugBreakMenuItem.Index = 4;
			this.debugBreakMenuItem.Text = StringDecoder.Decode("ᒬᓘᓖᓙᓒᓕᓎᒉᒽᓘᒉᒏᒪᓜᓜᓎᓖᓋᓕᓢ");
			this.debugBreakMenuItem.Click += new EventHandler(this.CompileToAssemblyCommand);
			this.copyXmlMenuItem.Index = 5;
			this.copyXmlMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.pasteXmlMenuItem.Index = 6;
			this.pasteXmlMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓙᓢᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.pasteXmlMenuItem.Click += new EventHandler(this.CopyPropertySetXml);
			this.saveXmlMenuItem.Index = 7;
			this.saveXmlMenuItem.Text = StringDecoder.Decode("ᒏᒹᓊᓜᓝᓎᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.saveXmlMenuItem.Click += new EventHandler(this.PastePropertySetXml);
			this.scriptMenuItem42.Index = 8;
			this.scriptMenuItem42.Text = StringDecoder.Decode("ᒖ");
			this.loadXmlMenuItem.Index = 9;
			this.loadXmlMenuItem.Text = StringDecoder.Decode("ᒏᒼᓊᓟᓎᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.loadXmlMenuItem.Click += new EventHandler(this.SavePropertySetXml);
			this.scriptMenuItem43.Index = 10;
			this.scriptMenuItem43.Text = StringDecoder.Decode("ᒏᒵᓘᓊᓍᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒼᓎᓝᒉᓁᒶᒵ");
			this.scriptMenuItem43.Click += new EventHandler(this.LoadPropertySetXml);
			this.scriptMenuItem44.Index = 11;
			this.scriptMenuItem44.Text = StringDecoder.Decode("ᒖ");
			this.treeFilterMenuItem.Index = 12;
			this.treeFilterMenuItem.Text = StringDecoder.Decode("ᒏᒱᓒᓐᓑᓕᓒᓐᓑᓝᓒᓗᓐᒉᒼᓝᓢᓕᓎᒉᒮᓍᓒᓝᓘᓛᒗᒗᒗ");
			this.treeFilterMenuItem.Click += new EventHandler(this.ToolsHighlightingStyleEditorCommand);
			this.debugStepMenuItem.Index = 13;
			this.debugStepMenuItem.Text = StringDecoder.Decode("ᒏᒸᓙᓝᓒᓘᓗᓜᒗᒗᒗ");
			this.debugStepMenuItem.Click += new EventHandler(this.ShowOptionsDialog);

			this.templateHistoryMenuItem.Index = 4;
			this.templateHistoryMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.editorSplitMenuItem,
				this.outputClearMenuItem,
				this.outputCopyMenuItem,
				this.dockToolWindowMenuItem,
				this.hideToolWindowMenuItem,
				this.templateSortMenuItem,
				this.outputSaveMenuItem,
				this.nextDocumentMenuItem,
				this.previousDocumentMenuItem,
				this.templateUnlockMenuItem,
				this.templateExportMenuItem,
				this.recentFileMenuItem1,
				this.recentFileMenuItem2,
				this.recentFileItem,
				this.pinnedTemplateItem,
				this.pinnedFileItem,
				this.lastOpenedItem,
				this.lastSavedItem,
				this.lastBuiltItem,
				this.explorerNewMenuItem});
			this.templateHistoryMenuItem.Text = StringDecoder.Decode("ᒏᓀᓒᓗᓍᓘᓠ");
			this.templateHistoryMenuItem.Popup += new EventHandler(this.UpdateMenuState);
			this.editorSplitMenuItem.Index = 0;
			this.editorSplitMenuItem.Text = StringDecoder.Decode("ᒼᒏᓙᓕᓒᓝᒉᓀᓒᓗᓍᓘᓠ");
			this.editorSplitMenuItem.Click += new EventHandler(this.ToggleEditorSplit);
			this.outputClearMenuItem.Index = 1;
			this.outputClearMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.outputCopyMenuItem.Index = 2;
			this.outputCopyMenuItem.Text = StringDecoder.Decode("ᒭᓘᓌᒏᓔᓊᓋᓕᓎ");
			this.outputCopyMenuItem.Click += new EventHandler(this.ToggleAutoHide);
			this.dockToolWindowMenuItem.Index = 3;
			this.dockToolWindowMenuItem.Text = StringDecoder.Decode("ᒏᒱᓒᓍᓎ");
			this.dockToolWindowMenuItem.Click += new EventHandler(this.HideFocusedToolWindow);
			this.hideToolWindowMenuItem.Index = 4;
			this.hideToolWindowMenuItem.Text = StringDecoder.Decode("ᒏᒯᓕᓘᓊᓝᓒᓗᓐ");
			this.hideToolWindowMenuItem.Click += new EventHandler(this.ToggleFocusedWindowState);
			this.templateSortMenuItem.Index = 5;
			this.templateSortMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.outputSaveMenuItem.Index = 6;
			this.outputSaveMenuItem.Text = StringDecoder.Decode("ᒪᒏᓞᓝᓘᒉᒱᓒᓍᓎᒉᒪᓕᓕ");
			this.outputSaveMenuItem.Click += new EventHandler(this.ResetToolWindowStates);
			this.nextDocumentMenuItem.Index = 7;
			this.nextDocumentMenuItem.Text = StringDecoder.Decode("ᒷᓎᓠᒉᒱᓘᓛᓒᒏᓣᓘᓗᓝᓊᓕᒉᒽᓊᓋᒉᒰᓛᓘᓞᓙ");
			this.nextDocumentMenuItem.Click += new EventHandler(this.TileVertically);
			this.previousDocumentMenuItem.Index = 8;
			this.previousDocumentMenuItem.Text = StringDecoder.Decode("ᒷᓎᓠᒉᒏᒿᓎᓛᓝᓒᓌᓊᓕᒉᒽᓊᓋᒉᒰᓛᓘᓞᓙ");
			this.previousDocumentMenuItem.Click += new EventHandler(this.TileHorizontally);
			this.templateUnlockMenuItem.Index = 9;
			this.templateUnlockMenuItem.Text = StringDecoder.Decode("ᒬᒏᓕᓘᓜᓎᒉᒪᓕᓕᒉᒭᓘᓌᓞᓖᓎᓗᓝᓜ");
			this.templateUnlockMenuItem.Click += new EventHandler(this.CloseAllFilesCommand);
			this.templateExportMenuItem.Index = 10;
			this.templateExportMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.templateExportMenuItem.Visible = false;
			this.recentFileMenuItem1.Index = 11;
			this.recentFileMenuItem1.Text = StringDecoder.Decode("ᒏᒚᒉᓀᓒᓗᓍᓘᓠᒉᒚ");
			this.recentFileMenuItem1.Visible = false;
			this.recentFileMenuItem1.Click += new EventHandler(this.ActivateToolWindow);
			this.recentFileMenuItem2.Index = 12;
			this.recentFileMenuItem2.Text = StringDecoder.Decode("ᒏᒛᒉᓀᓒᓗᓍᓘᓠᒉᒛ");
			this.recentFileMenuItem2.Visible = false;
			this.recentFileMenuItem2.Click += new EventHandler(this.ActivateToolWindow);
			this.recentFileItem.Index = 13;
			this.recentFileItem.Text = StringDecoder.Decode("ᒏᒜᒉᓀᓒᓗᓍᓘᓠᒉᒜ");
			this.recentFileItem.Visible = false;
			this.recentFileItem.Click += new EventHandler(this.ActivateToolWindow);
			this.pinnedTemplateItem.Index = 14;
			this.pinnedTemplateItem.Text = StringDecoder.Decode("ᒏᒝᒉᓀᓒᓗᓍᓘᓠᒉᒝ");
			this.pinnedTemplateItem.Visible = false;
			this.pinnedTemplateItem.Click += new EventHandler(this.ActivateToolWindow);
			this.pinnedFileItem.Index = 15;
			this.pinnedFileItem.Text = StringDecoder.Decode("ᒏᒞᒉᓀᓒᓗᓍᓘᓠᒉᒞ");
			this.pinnedFileItem.Visible = false;
			this.pinnedFileItem.Click += new EventHandler(this.ActivateToolWindow);
			this.lastOpenedItem.Index = 16;
			this.lastOpenedItem.Text = StringDecoder.Decode("ᒏᒟᒉᓀᓒᓗᓍᓘᓠᒉᒟ");
			this.lastOpenedItem.Visible = false;
			this.lastOpenedItem.Click += new EventHandler(this.ActivateToolWindow);
			this.lastSavedItem.Index = 17;
			this.lastSavedItem.Text = StringDecoder.Decode("ᒏᒠᒉᓀᓒᓗᓍᓘᓠᒉᒠ");
			this.lastSavedItem.Visible = false;
			this.lastSavedItem.Click += new EventHandler(this.ActivateToolWindow);
			this.lastBuiltItem.Index = 18;
			this.lastBuiltItem.Text = StringDecoder.Decode("ᒏᒡᒉᓀᓒᓗᓍᓘᓠᒉᒡ");
			this.lastBuiltItem.Visible = false;
			this.lastBuiltItem.Click += new EventHandler(this.ActivateToolWindow);
			this.explorerNewMenuItem.Index = 19;
			this.explorerNewMenuItem.Text = StringDecoder.Decode("ᒏᓀᓒᓗᓍᓘᓠᓜᒗᒗᒗ");
			this.explorerNewMenuItem.Visible = false;

			this.projectRunMenuItem.Index = 5;
			this.projectRunMenuItem.MenuItems.AddRange(new MenuItem[] {
				this.scriptMenuItem5,
				this.templateRenameMenuItem,
				this.scriptMenuItem6,
				this.windowResetLayoutMenuItem,
				this.windowPinAllMenuItem,
				this.templatePreviewMenuItem,
				this.templateCompileMenuItem,
				this.scriptMenuItem30,
				this.scriptMenuItem35,
				this.scriptMenuItem36,
				this.scriptMenuItem37,
				this.windowSplitMenuItem,
				this.scriptMenuItem7,
				this.projectSettingsMenuItem});
			this.projectRunMenuItem.Text = StringDecoder.Decode("ᒏᒱᓎᓕᓙ");
			this.projectRunMenuItem.Popup += new EventHandler(this.UpdateRegisterMenuVisibility);
			this.scriptMenuItem5.Index = 0;
			this.scriptMenuItem5.Shortcut = Shortcut.F1;
			this.scriptMenuItem5.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒱᓎᓕᓙ");
			this.scriptMenuItem5.Click += new EventHandler(this.OpenHelpDocument);
			this.templateRenameMenuItem.Index = 1;
			this.templateRenameMenuItem.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒪᒹᒲᒉᒻᓎᓏᓎᓛᓎᓗᓌᓎ");
			this.templateRenameMenuItem.Click += new EventHandler(this.OpenHelpFile);
			this.scriptMenuItem6.Index = 2;
			this.scriptMenuItem6.Text = StringDecoder.Decode("ᒖ");
			this.windowResetLayoutMenuItem.Index = 3;
			this.windowResetLayoutMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒏᓀᓎᓋᓜᓒᓝᓎ");
			this.windowResetLayoutMenuItem.Click += new EventHandler(this.ShowHelpTopicOne);
			this.windowPinAllMenuItem.Index = 4;
			this.windowPinAllMenuItem.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒹᓎᓎᓛᒉᒼᓞᓙᓙᓘᓛᓝᒉᒏᒯᓘᓛᓞᓖ");
			this.windowPinAllMenuItem.Click += new EventHandler(this.ShowHelpTopicTwo);
			this.templatePreviewMenuItem.Index = 5;
			this.templatePreviewMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.templateCompileMenuItem.Index = 6;
			this.templateCompileMenuItem.Text = StringDecoder.Decode("ᒼᓑᒏᓘᓠᒉᒼᓝᓊᓛᓝᒉᒹᓊᓐᓎ");
			this.templateCompileMenuItem.Click += new EventHandler(this.RefreshAll);
			this.scriptMenuItem30.Index = 7;
			this.scriptMenuItem30.Text = StringDecoder.Decode("ᒏᒽᓒᓙᒉᓘᓏᒉᓝᓑᓎᒉᒭᓊᓢᒗᒗᒗ");
			this.scriptMenuItem30.Click += new EventHandler(this.ShowTipOfTheDay);
			this.scriptMenuItem35.Index = 8;
			this.scriptMenuItem35.Text = StringDecoder.Decode("ᒖ");
			this.scriptMenuItem36.Index = 9;
			this.scriptMenuItem36.Text = StringDecoder.Decode("ᒼᓞᓋᓖᓒᓝᒉᒏᒫᓞᓐᒉᒻᓎᓙᓘᓛᓝᒗᒗᒗ");
			this.scriptMenuItem36.Click += new EventHandler(this.ShowBugReportForm);
			this.scriptMenuItem37.Index = 10;
			this.scriptMenuItem37.Text = StringDecoder.Decode("ᒼᓞᓋᓖᓒᓝᒉᒏᒯᓎᓊᓝᓞᓛᓎᒉᒻᓎᓚᓞᓎᓜᓝᒗᒗᒗ");
			this.scriptMenuItem37.Click += new EventHandler(this.OpenExternalLink);
			this.windowSplitMenuItem.Index = 11;
			this.windowSplitMenuItem.Text = StringDecoder.Decode("ᒖ");
			this.scriptMenuItem7.Index = 12;
			this.scriptMenuItem7.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒗᒗᒗ");
			this.scriptMenuItem7.Click += new EventHandler(this.OnRegisterClick);
			this.projectSettingsMenuItem.Index = 13;
			this.projectSettingsMenuItem.Text = StringDecoder.Decode("ᒏᒪᓋᓘᓞᓝᒉᒬᓘᓍᓎᒼᓖᓒᓝᓑᒉᒼᓝᓞᓍᓒᓘᒗᒗᒗ");
			this.projectSettingsMenuItem.Click += new EventHandler(this.ShowAboutDialog);

			this.mainToolBar.Appearance = ToolBarAppearance.Flat;
			this.mainToolBar.Buttons.AddRange(new ToolBarButton[] {
				this.toolBarTipButton,
				this.toolBarNewButton,
				this.toolBarOpenButton,
				this.toolBarSaveButton,
				this.toolBarLayoutButton,
				this.toolBarSaveAllButton,
				this.toolBarCutButton,
				this.toolBarCopyButton,
				this.toolBarPasteButton,
				this.toolBarUndoButton,
				this.toolBarRedoButton,
				this.toolBarFindButton,
				this.toolBarReplaceButton,
				this.toolBarBuildButton,
				this.toolBarRunButton,
				this.toolBarStopButton,
				this.toolBarRefreshButton,
				this.toolBarFilterButton,
				this.toolBarCloseButton,
				this.toolBarWindowButton,
				this.toolBarSettingsButton,
				this.toolBarClearButton,
				this.toolBarScrollButton,
				this.toolBarHelpButton,
				this.toolBarExplorerButton,
				this.toolBarToolboxButton,
				this.toolBarPropertiesButton});
			this.mainToolBar.ButtonSize = new Size(23, 22);
			this.mainToolBar.DropDownArrows = true;
			this.mainToolBar.ImageList = this.toolImageList;
			this.mainToolBar.Location = new Point(0, 0);
			this.mainToolBar.Name = StringDecoder.Decode("ᓝᓘᓘᓕᒫᓊᓛ");
			this.mainToolBar.ShowToolTips = true;
			this.mainToolBar.Size = new Size(944, 28);
			this.mainToolBar.TabIndex = 9;
			this.mainToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.ToolBarButtonClick);

			this.toolBarTipButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarNewButton.DropDownMenu = this.treeContextMenu;
			this.toolBarNewButton.ImageIndex = 0;
			this.toolBarNewButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarNewButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒷᓎᓠ");
			this.toolBarNewButton.ToolTipText = StringDecoder.Decode("ᒷᓎᓠᒉᒭᓘᓌᓞᓖᓎᓗᓝ");

			this.treeContextMenu.MenuItems.AddRange(new MenuItem[] {
				this.treeExpandMenuItem,
				this.treeCollapseMenuItem,
				this.treeShowHiddenMenuItem});
			this.treeExpandMenuItem.Index = 0;
			this.treeExpandMenuItem.Text = StringDecoder.Decode("ᒏᒬᒌᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.treeExpandMenuItem.Click += new EventHandler(this.ShowHelpFile);
			this.treeCollapseMenuItem.Index = 1;
			this.treeCollapseMenuItem.Text = StringDecoder.Decode("ᒏᒿᒫᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.treeCollapseMenuItem.Click += new EventHandler(this.LoadSampleTemplate);
			this.treeShowHiddenMenuItem.Index = 2;
			this.treeShowHiddenMenuItem.Text = StringDecoder.Decode("ᒏᒳᒼᓌᓛᓒᓙᓝᒉᒽᓎᓖᓙᓕᓊᓝᓎ");
			this.treeShowHiddenMenuItem.Click += new EventHandler(this.LoadQuickStartTemplate);

			this.toolBarOpenButton.ImageIndex = 1;
			this.toolBarOpenButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒸᓙᓎᓗ");
			this.toolBarOpenButton.ToolTipText = StringDecoder.Decode("ᒸᓙᓎᓗᒉᒭᓘᓌᓞᓖᓎᓗᓝ");
			this.toolBarSaveButton.ImageIndex = 2;
			this.toolBarSaveButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒼᓊᓟᓎ");
			this.toolBarSaveButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒭᓘᓌᓞᓖᓎᓗᓝ");
			this.toolBarLayoutButton.ImageIndex = 26;
			this.toolBarLayoutButton.Tag = StringDecoder.Decode("ᒯᓒᓕᓎᒼᓊᓟᓎᒪᓕᓕ");
			this.toolBarLayoutButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒪᓕᓕᒉᒭᓘᓌᓞᓖᓎᓗᓝᓜ");
			this.toolBarSaveAllButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarCutButton.ImageIndex = 5;
			this.toolBarCutButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓞᓝ");
			this.toolBarCutButton.ToolTipText = StringDecoder.Decode("ᒬᓞᓝ");
			this.toolBarCopyButton.ImageIndex = 6;
			this.toolBarCopyButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓘᓙᓢ");
			this.toolBarCopyButton.ToolTipText = StringDecoder.Decode("ᒬᓘᓙᓢ");
			this.toolBarPasteButton.ImageIndex = 7;
			this.toolBarPasteButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒹᓊᓜᓝᓎ");
			this.toolBarPasteButton.ToolTipText = StringDecoder.Decode("ᒹᓊᓜᓝᓎ");
			this.toolBarUndoButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarRedoButton.DropDownMenu = this.editorContextMenu;
			this.toolBarRedoButton.ImageIndex = 9;
			this.toolBarRedoButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarRedoButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒾᓗᓍᓘ");
			this.toolBarRedoButton.ToolTipText = StringDecoder.Decode("ᒾᓗᓍᓘ");
			this.toolBarFindButton.DropDownMenu = this.explorerContextMenu;
			this.toolBarFindButton.ImageIndex = 10;
			this.toolBarFindButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarFindButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒻᓎᓍᓘ");
			this.toolBarFindButton.ToolTipText = StringDecoder.Decode("ᒻᓎᓍᓘ");
			this.toolBarReplaceButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarBuildButton.ImageIndex = 11;
			this.toolBarBuildButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒸᓞᓝᓍᓎᓗᓝ");
			this.toolBarBuildButton.ToolTipText = StringDecoder.Decode("ᒭᓎᓌᓛᓎᓊᓜᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.toolBarRunButton.ImageIndex = 12;
			this.toolBarRunButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒲᓗᓍᓎᓗᓝ");
			this.toolBarRunButton.ToolTipText = StringDecoder.Decode("ᒲᓗᓌᓛᓎᓊᓜᓎᒉᒲᓗᓍᓎᓗᓝ");
			this.toolBarStopButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarRefreshButton.ImageIndex = 24;
			this.toolBarRefreshButton.Tag = StringDecoder.Decode("ᒫᓞᓒᓕᓍ");
			this.toolBarRefreshButton.ToolTipText = StringDecoder.Decode("ᒫᓞᓒᓕᓍ");
			this.toolBarFilterButton.ImageIndex = 25;
			this.toolBarFilterButton.Tag = StringDecoder.Decode("ᒻᓞᓗ");
			this.toolBarFilterButton.ToolTipText = StringDecoder.Decode("ᒻᓞᓗ");
			this.toolBarCloseButton.ImageIndex = 6;
			this.toolBarCloseButton.Tag = StringDecoder.Decode("ᒬᓘᓙᓢᒸᓞᓝᓙᓞᓝ");
			this.toolBarCloseButton.ToolTipText = StringDecoder.Decode("ᒬᓘᓙᓢᒉᒸᓞᓝᓙᓞᓝ");
			this.toolBarWindowButton.ImageIndex = 28;
			this.toolBarWindowButton.Tag = StringDecoder.Decode("ᒼᓊᓟᓎᒸᓞᓝᓙᓞᓝ");
			this.toolBarWindowButton.ToolTipText = StringDecoder.Decode("ᒼᓊᓟᓎᒉᒸᓞᓝᓙᓞᓝ");
			this.toolBarSettingsButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarClearButton.DropDownMenu = this.outputContextMenu;
			this.toolBarClearButton.ImageIndex = 23;
			this.toolBarClearButton.Style = ToolBarButtonStyle.DropDownButton;
			this.toolBarClearButton.Tag = StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒬᓘᓗᓝᓎᓗᓝ");
			this.toolBarClearButton.ToolTipText = StringDecoder.Decode("ᒲᓗᓜᓎᓛᓝᒉᒬᓘᓗᓝᓎᓗᓝ");

			this.outputContextMenu.MenuItems.AddRange(new MenuItem[] {
				this.scriptMenuItem1,
				this.scriptMenuItem2,
				this.scriptMenuItem3,
				this.scriptMenuItem4,
				this.scriptMenuItem18,
				this.scriptMenuItem19,
				this.scriptMenuItem20,
				this.scriptMenuItem31,
				this.scriptMenuItem21,
				this.scriptMenuItem22,
				this.scriptMenuItem32});
			this.scriptMenuItem1.Index = 0;
			this.scriptMenuItem1.Text = StringDecoder.Decode("ᒏᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem1.Click += new EventHandler(this.InsertFirstSurroundingText);
			this.scriptMenuItem2.Index = 1;
			this.scriptMenuItem2.Text = StringDecoder.Decode("ᒲᓗᒏᓟᓎᓛᓝᓎᓍᒉᒬᓘᓍᓎᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem2.Click += new EventHandler(this.InsertFifthSurroundingText);
			this.scriptMenuItem3.Index = 2;
			this.scriptMenuItem3.Text = StringDecoder.Decode("ᒏᓀᓛᓒᓝᓎᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem3.Click += new EventHandler(this.InsertSecondSurroundingText);
			this.scriptMenuItem4.Index = 3;
			this.scriptMenuItem4.Text = StringDecoder.Decode("ᒏᒼᓌᓛᓒᓙᓝᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem4.Click += new EventHandler(this.InsertThirdSurroundingText);
			this.scriptMenuItem18.Index = 4;
			this.scriptMenuItem18.Text = StringDecoder.Decode("ᒬᓘᒏᓖᓖᓎᓗᓝᒉᒫᓕᓘᓌᓔ");
			this.scriptMenuItem18.Click += new EventHandler(this.InsertFourthSurroundingText);
			this.scriptMenuItem19.Index = 5;
			this.scriptMenuItem19.Text = StringDecoder.Decode("ᒬᓘᓍᓎᒏᒽᓎᓖᓙᓕᓊᓝᓎᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem19.Click += new EventHandler(this.InsertSixthSurroundingText);
			this.scriptMenuItem20.Index = 6;
			this.scriptMenuItem20.Text = StringDecoder.Decode("ᒏᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem20.Click += new EventHandler(this.InsertSeventhSurroundingText);
			this.scriptMenuItem31.Index = 7;
			this.scriptMenuItem31.Text = StringDecoder.Decode("ᒏᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem31.Click += new EventHandler(this.InsertTenthSurroundingText);
			this.scriptMenuItem21.Index = 8;
			this.scriptMenuItem21.Text = StringDecoder.Decode("ᒏᒲᓖᓙᓘᓛᓝᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem21.Click += new EventHandler(this.InsertEighthSurroundingText);
			this.scriptMenuItem22.Index = 9;
			this.scriptMenuItem22.Text = StringDecoder.Decode("ᒏᒪᓜᓜᓎᓖᓋᓕᓢᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem22.Click += new EventHandler(this.InsertNinthSurroundingText);
			this.scriptMenuItem32.Index = 10;
			this.scriptMenuItem32.Text = StringDecoder.Decode("ᒏᒻᓎᓐᓒᓜᓝᓎᓛᒉᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			this.scriptMenuItem32.Click += new EventHandler(this.InsertEleventhSurroundingText);

			this.toolBarScrollButton.Style = ToolBarButtonStyle.Separator;
			this.toolBarHelpButton.ImageIndex = 15;
			this.toolBarHelpButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒽᓘᓐᓐᓕᓎᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarHelpButton.ToolTipText = StringDecoder.Decode("ᒽᓘᓐᓐᓕᓎᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarExplorerButton.ImageIndex = 16;
			this.toolBarExplorerButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒷᓎᓡᓝᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarExplorerButton.ToolTipText = StringDecoder.Decode("ᒷᓎᓡᓝᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarToolboxButton.ImageIndex = 17;
			this.toolBarToolboxButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒹᓛᓎᓟᓒᓘᓞᓜᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarToolboxButton.ToolTipText = StringDecoder.Decode("ᒹᓛᓎᓟᓒᓘᓞᓜᒉᒫᓘᓘᓔᓖᓊᓛᓔ");
			this.toolBarPropertiesButton.ImageIndex = 18;
			this.toolBarPropertiesButton.Tag = StringDecoder.Decode("ᒮᓍᓒᓝᒬᓕᓎᓊᓛᒫᓘᓘᓔᓖᓊᓛᓔᓜ");
			this.toolBarPropertiesButton.ToolTipText = StringDecoder.Decode("ᒬᓕᓎᓊᓛᒉᒫᓘᓘᓔᓖᓊᓛᓔᓜ");

			this.contentPanel.Controls.Add(this.leftSidePanel);
			this.contentPanel.Controls.Add(this.mainToolBar);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Location = new Point(0, 0);
			this.contentPanel.Name = StringDecoder.Decode("ᓞᓒᒽᓘᓘᓕᒫᓊᓛᒭᓘᓌᓔᒪᓛᓎᓊᒹᓊᓗᓎᓕ");
			this.contentPanel.Size = new Size(944, 641);
			this.contentPanel.TabIndex = 13;

			this.leftSidePanel.Controls.Add(this.rightSidePanel);
			this.leftSidePanel.Controls.Add(this.documentTabs);
			this.leftSidePanel.Dock = DockStyle.Fill;
			this.leftSidePanel.Location = new Point(0, 28);
			this.leftSidePanel.Name = StringDecoder.Decode("ᓌᓘᓗᓝᓛᓘᓕᒬᓘᓗᓝᓊᓒᓗᓎᓛᒹᓊᓗᓎᓕ");
			this.leftSidePanel.Size = new Size(944, 613);
			this.leftSidePanel.TabIndex = 8;

			this.rightSidePanel.Controls.Add(this.dockManager);
			this.rightSidePanel.Dock = DockStyle.Fill;
			this.rightSidePanel.Location = new Point(0, 0);
			this.rightSidePanel.Name = StringDecoder.Decode("ᓙᓊᓗᓎᓕᒛ");
			this.rightSidePanel.Size = new Size(944, 592);
			this.rightSidePanel.TabIndex = 5;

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

			this.documentTabs.Location = new Point(0, 592);
			this.documentTabs.Name = StringDecoder.Decode("ᓜᓝᓊᓝᓞᓜᒫᓊᓛ");
			this.documentTabs.Panels.AddRange(new StatusBarPanel[] {
				this.statusProgressPanel});
			this.documentTabs.ShowPanels = true;
			this.documentTabs.Size = new Size(944, 21);
			this.documentTabs.SizingGrip = false;
			this.documentTabs.TabIndex = 3;

			this.statusProgressPanel.AutoSize = StatusBarPanelAutoSize.Spring;
			this.statusProgressPanel.BorderStyle = StatusBarPanelBorderStyle.None;
			this.statusProgressPanel.Style = StatusBarPanelStyle.OwnerDraw;
			this.statusProgressPanel.Text = StringDecoder.Decode("ᒻᓎᓊᓍᓢ");
			this.statusProgressPanel.Width = 944;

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
			this.Load += new EventHandler(this.OnRefreshRequested);
			this.Layout += new LayoutEventHandler(this.OnFirstLayout);
			this.contentPanel.ResumeLayout(false);
			this.leftSidePanel.ResumeLayout(false);
			this.rightSidePanel.ResumeLayout(false);
			((ISupportInitialize)(this.statusProgressPanel)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
