using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolTip;
using Singletons;

namespace CyriRa
{
	public partial class FormMain
	{
		private ToolStripMenuItem openMenuItem;
		private ToolStripMenuItem exportMenuItem;
		private ToolStripMenuItem miPrintPreview;
		private ToolStripMenuItem miPageSetup;
		private ToolStripMenuItem _miViewESTHistoryMap;
		private ToolStripMenuItem _miViewRelativePerformance;
		private ToolStripMenuItem _miViewPerformancePlot;
		private ToolStripMenuItem intelliScanMenuItem;
		private ToolStripMenuItem _miCorrectionsMode;
		private ToolStripMenuItem _miShowMeasurementHighlights;
		private ToolStripMenuItem _miShowTabularTimings;
		private ToolStripMenuItem miViewBlankingEvents;
		private ToolStripMenuItem miViewCommercialDistinct;
		private ToolStripMenuItem _miScreenLarge;
		private ToolStripMenuItem _miScreenMedium;
		private ToolStripMenuItem _miScreenSmall;
		private ToolStripMenuItem _miScreenCustom;
		private ToolStripMenuItem viewOneWeekToolStripMenuItem;
		private ToolStripMenuItem viewTwoWeeksToolStripMenuItem;
		private ToolStripMenuItem viewFourWeeksToolStripMenuItem;
		private ToolStripMenuItem viewTwoMonthsToolStripMenuItem;
		private ToolStripMenuItem viewThreeMonthsToolStripMenuItem;
		private ToolStripMenuItem viewSixMonthsToolStripMenuItem;
		private ToolStripMenuItem viewNineMonthsToolStripMenuItem;
		private ToolStripMenuItem viewOneYearToolStripMenuItem;
		private ToolStripMenuItem viewTwoYearsToolStripMenuItem;
		private ToolStripMenuItem viewThreeYearsToolStripMenuItem;
		private ToolStripMenuItem viewFourYearsToolStripMenuItem;
		private ToolStripMenuItem view25YearsToolStripMenuItem;
		private ToolStripMenuItem view30YearsToolStripMenuItem;
		private System.Windows.Forms.Timer renderTimer;

		private static ToolStripMenuItem MenuItem(string text, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			if (click != null)
			{
				item.Click += click;
			}
			return item;
		}

		/// <summary>
		/// The main window: menus, tool bar, status bar, the docked explorer bar with the workspace
		/// tree and the market tree, and the tabbed document area. The menu and button field names
		/// are those the handlers use.
		/// </summary>
		private void InitializeComponents()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ToolTip(this.components);
			this.imageList = new ImageList(this.components);
			this.imageList.Images.Add(new Bitmap(16, 16));
			this.imageList.Images.Add(new Bitmap(16, 16));
			this.renderTimer = new System.Windows.Forms.Timer(this.components);
			this.renderTimer.Interval = 100;
			this.renderTimer.Tick += new EventHandler(this.OnRenderTimerTick);

			// File menu
			this.openMenuItem = MenuItem("&Import Portfolio...", this.OnRefreshClick);
			this.toolStripMenuItem2 = MenuItem("E&xport Portfolios...", this.OnNavigateClick);
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.toolStripMenuItem10 = MenuItem("Export to &Excel...", this.RelayToGridPrimary);
			this.toolStripMenuItem11 = MenuItem("Export to &XML...", this.RelayToGridSecondary);
			this.toolStripMenuItem12 = MenuItem("&Copy Chart", this.RelayToTabOwner);
			this.exportMenuItem = MenuItem("&Export", null);
			this.exportMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem10, this.toolStripMenuItem11, this.toolStripMenuItem12 });
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.miPageSetup = MenuItem("Page Set&up...", this.OnPageSetupClick);
			this.miPrintPreview = MenuItem("Print Pre&view...", this.OnPrintPreviewClick);
			this.miPrint = MenuItem("&Print...", this.OnPrintClick);
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.toolStripMenuItem13 = MenuItem("&Download Data...", this.OnBraleDexDownloadClick);
			this.optionsMenuItem = MenuItem("&Options...", this.OnGlobalSettingsClick);
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.toolStripMenuItem14 = MenuItem("E&xit", delegate { this.Close(); });
			this.toolStripMenuItem1 = MenuItem("&File", null);
			this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
				this.openMenuItem, this.toolStripMenuItem2, this.toolStripSeparator1, this.exportMenuItem, this.toolStripSeparator2,
				this.miPageSetup, this.miPrintPreview, this.miPrint, this.toolStripSeparator3, this.toolStripMenuItem13,
				this.optionsMenuItem, this.toolStripSeparator7, this.toolStripMenuItem14 });
			this.toolStripMenuItem1.DropDownOpening += new EventHandler(this.FileMenu_DropDownOpening);
			this._miViewESTHistoryMap = new ToolStripMenuItem();
			this._miViewRelativePerformance = new ToolStripMenuItem();
			this._miViewPerformancePlot = new ToolStripMenuItem();

			// View menu
			this.viewOneWeekToolStripMenuItem = MenuItem("1 Week", this.OnDisplayRange2Click);
			this.viewTwoWeeksToolStripMenuItem = MenuItem("2 Weeks", this.OnDisplayRange3Click);
			this.viewFourWeeksToolStripMenuItem = MenuItem("4 Weeks", this.OnDisplayRange4Click);
			this.viewTwoMonthsToolStripMenuItem = MenuItem("2 Months", this.OnDisplayRange5Click);
			this.viewThreeMonthsToolStripMenuItem = MenuItem("3 Months", this.OnDisplayRange6Click);
			this.viewSixMonthsToolStripMenuItem = MenuItem("6 Months", this.OnDisplayRange7Click);
			this.viewNineMonthsToolStripMenuItem = MenuItem("9 Months", this.OnDisplayRange8Click);
			this.viewOneYearToolStripMenuItem = MenuItem("1 Year", this.OnDisplayRange9Click);
			this.viewTwoYearsToolStripMenuItem = MenuItem("2 Years", this.OnDisplayRange10Click);
			this.viewThreeYearsToolStripMenuItem = MenuItem("3 Years", this.OnDisplayRange11Click);
			this.viewFourYearsToolStripMenuItem = MenuItem("4 Years", this.OnDisplayRange12Click);
			this.view25YearsToolStripMenuItem = new ToolStripMenuItem();
			this.view30YearsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator8 = new ToolStripSeparator();
			this.toolStripMenuItem15 = MenuItem("&Days...", this.ShowDaysRangeDialog);
			this.toolStripMenuItem16 = MenuItem("&From/To Dates...", this.ShowFromToDatesDialog);
			this.toolStripMenuItem4 = MenuItem("&Display Range", null);
			this.toolStripMenuItem4.DropDownItems.AddRange(new ToolStripItem[] {
				this.viewOneWeekToolStripMenuItem, this.viewTwoWeeksToolStripMenuItem, this.viewFourWeeksToolStripMenuItem,
				this.viewTwoMonthsToolStripMenuItem, this.viewThreeMonthsToolStripMenuItem, this.viewSixMonthsToolStripMenuItem,
				this.viewNineMonthsToolStripMenuItem, this.viewOneYearToolStripMenuItem, this.viewTwoYearsToolStripMenuItem,
				this.viewThreeYearsToolStripMenuItem, this.viewFourYearsToolStripMenuItem, this.toolStripSeparator8,
				this.toolStripMenuItem15, this.toolStripMenuItem16 });
			this.toolStripMenuItem4.DropDownOpening += new EventHandler(this.OnDisplayRangeMenuOpening);
			this.pageViewMenuItem = MenuItem("&Single View", this.OnSingleViewClick);
			this.facingPagesMenuItem = MenuItem("Side &by Side", this.OnSideBySideViewClick);
			this.stackedViewMenuItem = MenuItem("S&tacked", this.OnStackedViewClick);
			this.toolStripSeparator9 = new ToolStripSeparator();
			this._miScreenLarge = MenuItem("&Large", this.OnScreenLargeClick);
			this._miScreenMedium = MenuItem("&Medium", this.OnScreenMediumClick);
			this._miScreenSmall = MenuItem("&Small", this.OnScreenSmallClick);
			this._miScreenCustom = MenuItem("&Custom", null);
			this._miScreenCustom.Enabled = false;
			this.toolStripMenuItem5 = MenuItem("Tool Bar &Buttons", null);
			this.toolStripMenuItem5.DropDownItems.AddRange(new ToolStripItem[] { this._miScreenLarge, this._miScreenMedium, this._miScreenSmall, this._miScreenCustom });
			this.toolStripMenuItem5.DropDownOpening += new EventHandler(this.ScreenSizeMenu_DropDownOpening);
			this.toolStripMenuItem6 = MenuItem("Hide &Tool Bar", this.OnToolStripHidden);
			this.licenseMenuItem = MenuItem("Status &Bar", this.ToggleStatusStripVisible);
			this.toolStripMenuItem7 = MenuItem("&Navigation Pane", this.ToggleXbMainPane);
			this.intelliScanMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator10 = new ToolStripSeparator();
			this.toolStripMenuItem17 = MenuItem("&Previous Page", this.OnPrevPageClick);
			this.toolStripMenuItem18 = MenuItem("&Next Page", this.OnNextPageClick);
			this.toolStripMenuItem8 = MenuItem("P&roperties...", this.OnPropertiesClick);
			this.toolStripMenuItem8.ShortcutKeys = Keys.Control | Keys.O;
			this.toolStripMenuItem3 = MenuItem("&View", null);
			this.toolStripMenuItem3.DropDownItems.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem4, this.pageViewMenuItem, this.facingPagesMenuItem, this.stackedViewMenuItem,
				this.toolStripSeparator9, this.toolStripMenuItem5, this.toolStripMenuItem6, this.licenseMenuItem,
				this.toolStripMenuItem7, this.toolStripSeparator10, this.toolStripMenuItem17, this.toolStripMenuItem18,
				this.toolStripMenuItem8 });
			this.toolStripMenuItem3.DropDownOpening += new EventHandler(this.ViewMenu_DropDownOpening);
			this._miCorrectionsMode = new ToolStripMenuItem();
			this._miShowMeasurementHighlights = new ToolStripMenuItem();
			this._miShowTabularTimings = new ToolStripMenuItem();
			this.miViewBlankingEvents = new ToolStripMenuItem();
			this.miViewCommercialDistinct = new ToolStripMenuItem();

			// Window menu
			this.closeTabMenuItem = MenuItem("&Close", this.CloseActiveTab);
			this.closeOtherTabsMenuItem = MenuItem("Close &Other Tabs", this.CloseOtherTabs);
			this.toolStripSeparator14 = new ToolStripSeparator();
			this.floatTabMenuItem = MenuItem("New &Horizontal Tab Group", this.OnTileHorizontalClick);
			this.floatTabMenuItem.Image = new Bitmap(16, 16);
			this.maximizeTabMenuItem = MenuItem("New &Vertical Tab Group", this.OnTileVerticalClick);
			this.maximizeTabMenuItem.Image = new Bitmap(16, 16);
			this.menuSeparator = new ToolStripSeparator();
			this.newGroupRightMenu = MenuItem("Move to &Next Tab Group", this.TileHorizontalClick);
			this.exitMenuItem = MenuItem("Move to &Previous Tab Group", this.TileVerticalClick);
			this.moveRightMenu = new ToolStripMenuItem();
			this.moveLeftMenu = new ToolStripMenuItem();
			this.toolStripSeparator15 = new ToolStripSeparator();
			this.closeTabMenu = MenuItem("&Sort Tabs", this.ReorderTabsSequentially);
			this.moveToGroupMenu = MenuItem("&Maximize", this.MaximizeActiveTab);
			this.windowListMenuItem = MenuItem("&Restore", this.RestoreActiveTab);
			this.horizontalGroupMenu = new ToolStripMenuItem();
			this.verticalGroupMenu = new ToolStripMenuItem();
			this.toolStripSeparator16 = new ToolStripSeparator();
			this.toolStripMenuItem19 = MenuItem("Reset &Layout", this.OnResetLayoutClick);
			this.toolStripMenuItem20 = MenuItem("Close &All", this.OnClearAllClick);
			this.fileMenuItem = MenuItem("&Window", null);
			this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.closeTabMenuItem, this.closeOtherTabsMenuItem, this.toolStripSeparator14, this.floatTabMenuItem,
				this.maximizeTabMenuItem, this.newGroupRightMenu, this.exitMenuItem, this.toolStripSeparator15,
				this.closeTabMenu, this.moveToGroupMenu, this.windowListMenuItem, this.toolStripSeparator16,
				this.toolStripMenuItem19, this.toolStripMenuItem20 });
			this.fileMenuItem.DropDownOpening += new EventHandler(this.OnLayoutChanged);

			// Help menu
			this.toolStripMenuItem21 = MenuItem("&Contents", this.OnHelpContentsClick);
			this.toolStripMenuItem22 = MenuItem("&Index", this.OnHelpIndexClick);
			this.toolStripMenuItem23 = MenuItem("&Search", this.OnHelpSearchClick);
			this.toolStripMenuItem24 = MenuItem("&User Guide", this.OpenUserGuide);
			this.toolStripMenuItem25 = MenuItem("&Help File", this.OpenHelpFile);
			this.toolStripMenuItem26 = MenuItem("&Privacy Statement", this.RunPendingRefresh);
			this.toolStripSeparator11 = new ToolStripSeparator();
			this.activateMenuItem = MenuItem("&Activate...", this.OnActivateClick);
			this.activateMenuItem.DropDownOpening += new EventHandler(this.UpdateActivateMenu);
			this.registerMenuItem = MenuItem("&Register...", this.OnRegisterClick);
			this.renewMenuItem = MenuItem("Re&new...", this.OnLicenseClick);
			this.featureMenuItem = new ToolStripMenuItem();
			this.backgroundTasksMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem27 = MenuItem("&License", null);
			this.toolStripMenuItem27.DropDownItems.AddRange(new ToolStripItem[] { this.activateMenuItem, this.registerMenuItem, this.renewMenuItem });
			this.toolStripMenuItem27.DropDownOpening += new EventHandler(this.UpdateActivateMenu);
			this.toolStripMenuItem27.DropDownOpening += new EventHandler(this.UpdateRegisterMenus);
			this.toolStripMenuItem27.DropDownOpening += new EventHandler(this.UpdateRenewMenus);
			this.toolStripMenuItem27.DropDownOpening += new EventHandler(this.UpdateBackgroundTasksMenu);
			this.toolStripSeparator12 = new ToolStripSeparator();
			this.toolStripMenuItem28 = MenuItem("&About...", this.OnAboutClick);
			this.toolStripMenuItem9 = MenuItem("&Help", null);
			this.toolStripMenuItem9.DropDownItems.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem21, this.toolStripMenuItem22, this.toolStripMenuItem23, this.toolStripMenuItem24,
				this.toolStripMenuItem25, this.toolStripMenuItem26, this.toolStripSeparator11, this.toolStripMenuItem27,
				this.toolStripSeparator12, this.toolStripMenuItem28 });

			this.mainMenu = new MenuStrip();
			this.mainMenu.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.toolStripMenuItem3, this.fileMenuItem, this.toolStripMenuItem9 });

			// Tool bar
			this.printButton = new ToolStripButton("Print", new Bitmap(16, 16), this.OnPrintClick);
			this.openButton = new ToolStripButton("Properties", new Bitmap(16, 16), this.OnPropertiesClick);
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.zoomInButton = new ToolStripButton("Previous", new Bitmap(16, 16), this.OnPrevPageClick);
			this.zoomOutButton = new ToolStripButton("Next", new Bitmap(16, 16), this.OnNextPageClick);
			this.fitWidthButton = new ToolStripButton("Zoom In", new Bitmap(16, 16), this.OnFitWidthClick);
			this.fitWidthButton.CheckOnClick = true;
			this.fitHeightButton = new ToolStripButton("Zoom Out", new Bitmap(16, 16), this.OnFitHeightClick);
			this.fitHeightButton.CheckOnClick = true;
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.displayRangeBox = new ToolStripComboBox();
			this.displayRangeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxChangedHandler = new EventHandler(this.OnCustomDisplayRangeClick);
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.pageViewButton = new ToolStripButton("Single View", new Bitmap(16, 16), this.OnSingleViewClick);
			this.facingPagesButton = new ToolStripButton("Side by Side", new Bitmap(16, 16), this.OnSideBySideViewClick);
			this.stackedViewButton = new ToolStripButton("Stacked", new Bitmap(16, 16), this.OnStackedViewClick);
			this.toolStripSeparator13 = new ToolStripSeparator();
			this.intelliscanButton = new ToolStripButton("Navigation Pane", this.imageList.Images[0], this.ToggleXbMainPane);
			foreach (ToolStripButton button in new ToolStripButton[] { this.printButton, this.openButton, this.zoomInButton, this.zoomOutButton, this.fitWidthButton, this.fitHeightButton, this.pageViewButton, this.facingPagesButton, this.stackedViewButton, this.intelliscanButton })
			{
				button.DisplayStyle = ToolStripItemDisplayStyle.Text;
			}
			this.mainToolStrip = new ToolStrip();
			this.mainToolStrip.Items.AddRange(new ToolStripItem[] {
				this.printButton, this.openButton, this.toolStripSeparator4, this.zoomInButton, this.zoomOutButton,
				this.fitWidthButton, this.fitHeightButton, this.toolStripSeparator5, this.displayRangeBox, this.toolStripSeparator6,
				this.pageViewButton, this.facingPagesButton, this.stackedViewButton, this.toolStripSeparator13, this.intelliscanButton });
			this.mainToolStrip.ImageScalingSize = Properties.Settings.Default.ToolStripMainImageSize;
			this.mainToolStrip.Visible = Properties.Settings.Default.ToolStripMainVisible;

			// Status bar: the status text, the progress, the licence, update and account buttons, then the view's panels
			this.statusLabel = new ToolStripStatusLabel();
			this.statusLabel.Spring = true;
			this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.progressBar = new ToolStripProgressBar();
			this.progressBar.Visible = false;
			this.licenseButton = new ToolStripDropDownButton();
			this.licenseButton.Visible = false;
			this.supportButton = new ToolStripDropDownButton();
			this.supportButton.Visible = false;
			this.accountButton = new ToolStripDropDownButton();
			this.accountButton.Visible = false;
			this.statusStrip = new StatusStrip();
			this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.progressBar, this.licenseButton, this.supportButton, this.accountButton });
			ToolStripStatusLabel[] panels = new ToolStripStatusLabel[8];
			for (int i = 0; i < panels.Length; i++)
			{
				panels[i] = new ToolStripStatusLabel();
				panels[i].Visible = false;
			}
			this.statusStrip.Items.AddRange(panels);
			this.statusStrip.MouseHover += new EventHandler(this.HandleToolButtonHover);
			this.licenseTipManager = new UltraToolTipManager(this.components);
			this.secondaryToolTipManager = new UltraToolTipManager(this.components);

			// Explorer bar: the workspaces over the markets
			this.activeDocument = new WorkspaceTreeControl();
			this.activeDocument.Dock = DockStyle.Fill;
			this.marketControl = new MarketControl();
			this.marketControl.Dock = DockStyle.Fill;
			this.explorerBarContainer1 = new UltraExplorerBarContainerControl();
			this.explorerBarContainer1.Controls.Add(this.activeDocument);
			this.explorerBarContainer2 = new UltraExplorerBarContainerControl();
			this.explorerBarContainer2.Controls.Add(this.marketControl);
			this.explorerBar = new UltraExplorerBar();
			this.explorerBar.Size = new Size(Properties.Settings.Default.XbMainWidth, 600);
			this.explorerBar.Visible = Properties.Settings.Default.XbMainVisible;
			UltraExplorerBarGroup portfolios = this.explorerBar.Groups.Add("", "Portfolios");
			portfolios.Container = this.explorerBarContainer1;
			UltraExplorerBarGroup markets = this.explorerBar.Groups.Add("", "Markets");
			markets.Container = this.explorerBarContainer2;
			this.explorerBar.GroupCollapsed += new GroupEventHandler(this.OnGroupCollapsed);
			this.explorerBar.GroupExpanded += new GroupEventHandler(this.OnGroupExpanded);

			// Dock manager and tabbed documents
			this.dockManager = new UltraDockManager(this.components);
			this.dockManager.HostControl = this;
			this.dockManager.PaneHidden += new PaneHiddenEventHandler(this.HandlePaneHidden);
			this.dockManager.PaneDisplayed += new PaneDisplayedEventHandler(this.HandlePaneDisplayed);
			this.dockManager.AfterPaneButtonClick += new PaneButtonEventHandler(this.HandlePaneButtonClick);
			this.dockManager.AfterDockChange += new PaneEventHandler(this.HandlePaneShowing);
			this.tabbedMdiManager = new UltraTabbedMdiManager(this.components);
			this.tabbedMdiManager.MdiParent = this;
			this.tabbedMdiManager.TabActivated += new MdiTabEventHandler(this.OnTabActivated);
			this.tabbedMdiManager.TabClosing += new CancelableMdiTabEventHandler(this.OnTabClosing);
			this.tabbedMdiManager.TabClosed += new MdiTabEventHandler(this.OnTabClosed);
			this.tabbedMdiManager.TabMoved += new MdiTabEventHandler(this.OnTabsReordered);
			this.tabbedMdiManager.TabDropped += new MdiTabDroppedEventHandler(this.OnTabDropped);
			this.tabbedMdiManager.TabGroupCreated += new MdiTabGroupEventHandler(this.OnTabGroupChanged);
			this.tabbedMdiManager.TabGroupScrolled += new MdiTabGroupScrolledEventHandler(this.OnTabGroupScrolled);
			this.tabbedMdiManager.StoreTab += new StoreTabEventHandler(this.OnStoreTab);
			this.tabbedMdiManager.RestoreTab += new RestoreTabEventHandler(this.OnRestoreTab);
			this.tabbedMdiManager.InitializeContextMenu += new MdiTabContextMenuEventHandler(this.OnTabContextMenu);

			// The window
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.mainToolStrip);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Text = Application.ProductName;
			this.ClientSize = new Size(1024, 700);
			this.Load += new EventHandler(this.OnFormLoad2);
			this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
			this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
			this.HelpRequested += new HelpEventHandler(this.OnHelpRequested);
			this.Resize += new EventHandler(this.HandleResize);
			this.Activated += new EventHandler(this.OnActivated);
			this.Move += new EventHandler(this.CaptureNormalBounds);
			this.SizeChanged += new EventHandler(this.CaptureBoundsAndEnsureTab);
			this.MdiChildActivate += new EventHandler(this.OnActiveChildChanged);
		}
	}
}
