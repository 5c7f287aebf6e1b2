/*
 * Read-only dialog that shows one contract's market data. On Load it fills the title, date range,
 * provider name and symbol, and the last update, and decides which fields are visible. When the
 * market data tab becomes visible, it bolds each day that has real data, selects the newest day
 * and calls the date-selected handler to fill the price fields. That handler uses GetIndex to show
 * the day's position against lastDataIndex, which Load stores and which stays 0 until Load has
 * run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPModel;
using System.Drawing;
using Singletons;

namespace CyriRa
{
    /// <summary>
    /// Shows the properties of a contract such as the provider, symbol, date range and market data
    /// </summary>
    public class FormContractProperties : Form
    {
        /// <summary>
        /// The contract whose properties are displayed
        /// </summary>
        private readonly Contract contract;

        /// <summary>
        /// The position of the last trading day within the market data of the contract
        /// </summary>
        private int lastDataIndex;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Tab control - contains the market data tab
        /// </summary>
        private System.Windows.Forms.TabControl tabControlMain;

        /// <summary>
        /// Tab page that is not shown in the tab control
        /// </summary>
        private System.Windows.Forms.TabPage tabPageProperties;

        /// <summary>
        /// Tab page with the calendar, the market data and the provider information
        /// </summary>
        private System.Windows.Forms.TabPage tabPageMarketData;

        /// <summary>
        /// Calendar showing the days with market data in bold
        /// </summary>
        private System.Windows.Forms.MonthCalendar monthCalendarDateRanges;

        /// <summary>
        /// CLOSE price label
        /// </summary>
        private System.Windows.Forms.Label labelClose;

        /// <summary>
        /// LOW price label
        /// </summary>
        private System.Windows.Forms.Label labelLow;

        /// <summary>
        /// HIGH price label
        /// </summary>
        private System.Windows.Forms.Label labelHigh;

        /// <summary>
        /// OPEN price label
        /// </summary>
        private System.Windows.Forms.Label labelOpen;

        /// <summary>
        /// DATE label
        /// </summary>
        private System.Windows.Forms.Label labelDate;

        /// <summary>
        /// The OK button closing the dialog
        /// </summary>
        private System.Windows.Forms.Button buttonOK;

        /// <summary>
        /// VOLUME label
        /// </summary>
        private System.Windows.Forms.Label labelVolume;

        /// <summary>
        /// PROVIDER symbol label
        /// </summary>
        private System.Windows.Forms.Label labelProviderSymbol;

        /// <summary>
        /// VOLUME of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxVolume;

        /// <summary>
        /// DATE range of the market data (as string)
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDateRange;

        /// <summary>
        /// PROVIDER symbol
        /// </summary>
        private System.Windows.Forms.TextBox textBoxProviderSymbol;

        /// <summary>
        /// CLOSE price of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxClose;

        /// <summary>
        /// LOW price of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxLow;

        /// <summary>
        /// HIGH price of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxHigh;

        /// <summary>
        /// OPEN price of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxOpen;

        /// <summary>
        /// The selected day (as string)
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDate;

        /// <summary>
        /// DATE range label
        /// </summary>
        private System.Windows.Forms.Label labelDateRange;

        /// <summary>
        /// Help provider of the dialog
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProviderEditContract;

        /// <summary>
        /// PROVIDER label
        /// </summary>
        private System.Windows.Forms.Label labelProvider;

        /// <summary>
        /// The active provider
        /// </summary>
        private System.Windows.Forms.TextBox textBoxProvider;

        /// <summary>
        /// OPEN interest label
        /// </summary>
        private System.Windows.Forms.Label labelOpenInterest;

        /// <summary>
        /// OPEN interest of the selected day
        /// </summary>
        private System.Windows.Forms.TextBox textBoxOpenInterest;

        /// <summary>
        /// Tool tip of the dialog
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipEditContract;

        /// <summary>
        /// Hint whether the market data is sufficient
        /// </summary>
        private System.Windows.Forms.Label labelMarketDataStatus;

        /// <summary>
        /// LAST update of the market data
        /// </summary>
        private System.Windows.Forms.TextBox textBoxLastUpdate;

        /// <summary>
        /// LAST update label
        /// </summary>
        private System.Windows.Forms.Label labelLastUpdate;

        /// <summary>
        /// Group box for the provider fields
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxProvider;

        /// <summary>
        /// Group box for the market data fields
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxMarketData;

        /// <summary>
        /// Layout of the calendar and the market data
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMarketData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="contract">The contract whose properties are displayed</param>
        public FormContractProperties(Contract contract)
        {
            // The contract is stored first and read only by the event handlers;
            // InitializeComponent does not use it.
            this.contract = contract;

            // Required for Windows Form Designer support
            this.InitializeComponent();

            // prevent showing tool tips
            this.toolTipEditContract.Active = false;

            // obtain help file name from form main
            this.helpProviderEditContract.HelpNamespace = FormMain.HelpFileName;

            // set a help string
            this.helpProviderEditContract.SetHelpKeyword(this, "Contract properties");
        }

        /// <summary>
        /// Fill the dialog with the properties of the contract
        /// </summary>
        private void FormContractProperties_Load(object sender, System.EventArgs e)
        {
            // Any exception while filling the dialog is reported through VPUI.UI.ShowError with
            // this form as owner, and the dialog stays open with whatever was filled up to that
            // point.
            try
            {
                // The origin text is the third argument of the title format, after the market
                // symbol and the contract name.
                string dataOrigin;
                if (!this.contract.Market.HasRealData())
                    dataOrigin = "User defined";
                else
                    dataOrigin = "Provider";

                // display form text: symbol, name and origin of the data
                this.Text = string.Format(UiResources.CyriRaContractPropertiesTitle, this.contract.Market.Symbol, this.contract.Name, dataOrigin);

                // limit the calendar to the range of the market data
                if (this.contract.OldestData != System.DateTime.MaxValue)
                {
                    // OldestData equal to DateTime.MaxValue means there is no data, so the
                    // calendar keeps its default lower limit.
                    this.monthCalendarDateRanges.MinDate = this.contract.OldestData;
                }

                // NewestData uses DateTime.MinValue as its no-data value, the mirror of
                // OldestData.
                if (this.contract.NewestData != System.DateTime.MinValue)
                {
                    // The calendar then cannot move past the newest data day, so the user can only
                    // pick days inside the stored range.
                    this.monthCalendarDateRanges.MaxDate = this.contract.NewestData;
                }

                if (this.contract.OldestData != System.DateTime.MaxValue)
                {
                    // The range is shown as the oldest and newest dates in short date format
                    // joined by " - ".
                    this.textBoxDateRange.Text = string.Concat(this.contract.OldestData.ToShortDateString(), " - ", this.contract.NewestData.ToShortDateString());
                }
                else
                {
                    // Clears the designer placeholder "from - to" when there is no data.
                    this.textBoxDateRange.Text = string.Empty;
                }

                // The provider shown is the application-wide active provider, not one stored on
                // the contract.
                this.textBoxProvider.Text = CyriRaMgr.AppMgr.Instance.GetActiveProvider().ToString();
                // The next step cuts the symbol at the first " (", so "ABC (x)" is shown as "ABC";
                // a symbol without " (" is left unchanged.
                this.textBoxProviderSymbol.Text = CyriRaMgr.AppMgr.Instance.GetProviderSymbol(this.contract.Market);

                // cut off the suffix of the provider symbol
                this.textBoxProviderSymbol.Text = this.textBoxProviderSymbol.Text.IndexOf(" (") == -1 ? this.textBoxProviderSymbol.Text : this.textBoxProviderSymbol.Text.Substring(0, this.textBoxProviderSymbol.Text.IndexOf(" ("));

                // is the last update of interest?
                bool showLastUpdate;
                // Last update is shown only for real provider data on a contract that is neither
                // combined nor cash.
                if (this.contract.Market.HasRealData() && !this.contract.IsCombined())
                    showLastUpdate = !this.contract.IsCash();
                else
                    showLastUpdate = false;

                // When the row is hidden, its text box keeps the designer default, which is never
                // visible.
                if (showLastUpdate)
                {
                    this.labelLastUpdate.Visible = true;
                    this.textBoxLastUpdate.Visible = true;

                    // LastUpdated equal to DateTime.MaxValue means no update date is known, so the
                    // unknown text is shown instead of a date.
                    if (this.contract.LastUpdated == System.DateTime.MaxValue)
                        this.textBoxLastUpdate.Text = UiResources.CyriRaTextUnknown;
                    else
                        this.textBoxLastUpdate.Text = this.contract.LastUpdated.ToShortDateString();
                }
                else
                {
                    this.labelLastUpdate.Visible = false;
                    this.textBoxLastUpdate.Visible = false;
                }

                // the last trading day
                System.DateTime lastDate = System.DateTime.MaxValue;

                // With data present, the last trading day is the date of the entry at position
                // Count - 1; otherwise it stays at DateTime.MaxValue.
                if (this.contract.ContractDatas.Count != 0)
                    lastDate = ((ContractData)this.contract.ContractDatas.GetByIndex(this.contract.ContractDatas.Count - 1)).DataDate;

                // The total count comes from GetIndex: with no entries the loop never runs and
                // this is 0, otherwise it is the position of the last entry.
                this.lastDataIndex = this.GetIndex(lastDate);

                // Open interest uses the same real-data and not-combined test as last update but
                // ignores cash; volume depends only on HasVolume.
                bool showOpenInterest = this.contract.Market.HasRealData() && !this.contract.IsCombined();
                this.labelOpenInterest.Visible = showOpenInterest;
                this.textBoxOpenInterest.Visible = showOpenInterest;
                this.labelVolume.Visible = this.contract.HasVolume;
                this.textBoxVolume.Visible = this.contract.HasVolume;

                // For user-defined data the labels are reworded, because there is no provider
                // behind the data.
                if (!this.contract.Market.HasRealData())
                {
                    this.labelDateRange.Text = "Data range:";
                    this.groupBoxProvider.Text = "Data source";
                }
            }
            catch (Exception eX)
            {
                VPUI.UI.ShowError(this, eX);
            }
        }

        /// <summary>
        /// Mark the days with market data in the calendar and show the last trading day
        /// </summary>
        private void TabPageMarketData_VisibleChanged(object sender, System.EventArgs e)
        {
            // Bolded dates mark the work as already done, so showing the tab again does not
            // rebuild them or reset the user's selection; if no day qualified, the array stays
            // empty and the scan runs again on the next visibility change.
            if (this.monthCalendarDateRanges.BoldedDates.Length != 0)
            {
                return;
            }

            // no market data - nothing to show
            if (this.contract.NewestData == System.DateTime.MinValue)
            {
                // NewestData equal to DateTime.MinValue means there is no market data, so there is
                // nothing to bold or select.
                return;
            }

            List<DateTime> tradingDays = new List<DateTime>();

            // Steps one calendar day at a time from the oldest to the newest date, inclusive, and
            // looks each date up as a key, so the cost grows with the number of days in the range,
            // not with the number of entries.
            for (DateTime date = this.contract.OldestData; date <= this.contract.NewestData; date = date + TimeSpan.FromDays(1d))
            {
                ContractData dayData = this.contract.ContractDatas[date] as ContractData;

                // Days with no entry and days flagged as substitutes are left unbolded, the same
                // rule the selection handler uses to clear the fields.
                if (dayData != null && !dayData.IsSubstitute)
                {
                    tradingDays.Add(date);
                }
            }

            // The dates are assigned as one array.
            this.monthCalendarDateRanges.BoldedDates = tradingDays.ToArray();
            // Selects the newest data day so the calendar opens on it.
            this.monthCalendarDateRanges.SetDate(this.contract.NewestData);
            // The handler is called directly because MonthCalendar raises DateSelected only for an
            // explicit user selection, not for SetDate; the handler does not use the null sender.
            this.OnMonthCalendarDateRangesDateSelected(null, new DateRangeEventArgs(this.contract.NewestData, this.contract.NewestData));
        }

        /// <summary>
        /// Get the position of the given day within the market data of the contract
        /// </summary>
        private int GetIndex(System.DateTime date)
        {
            // Returns the 1-based position of the first entry whose DataDate equals the date, in
            // the order of ContractDatas.Values; for example, a match on the second of three
            // entries gives 2.
            int index = 0;

            foreach (ContractData dayData in this.contract.ContractDatas.Values)
            {
                // Counting before the test makes the result 1-based, and a date with no match
                // returns the total count, for example 3 for three entries.
                index++;

                if (dayData.DataDate == date)
                {
                    // Stops at the first match, so a repeated date reports its earliest position.
                    break;
                }
            }

            // An empty collection gives 0.
            return index;
        }

        /// <summary>
        /// Show the market data of the selected day
        /// </summary>
        private void OnMonthCalendarDateRangesDateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
        {
            // The as-cast yields null when the selected date has no entry.
            ContractData dayData = this.contract.ContractDatas[e.Start] as ContractData;

            // The position counts entries, not calendar days, and is used for both the group
            // caption and the minimum-days check.
            int index = this.GetIndex(e.Start);

            // Collapses the selection to its start day, so only one day is ever selected.
            this.monthCalendarDateRanges.SelectionEnd = this.monthCalendarDateRanges.SelectionStart;

            // Days with no data or only substitute data clear every field, reset the caption and
            // hide the status hint before returning.
            if (dayData == null || dayData.IsSubstitute)
            {
                // no market data for this day
                this.groupBoxMarketData.Text = string.Format(UiResources.CyriRaMarketDataString);
                this.textBoxDate.Text = string.Empty;
                this.textBoxOpen.Text = string.Empty;
                this.textBoxHigh.Text = string.Empty;
                this.textBoxLow.Text = string.Empty;
                this.textBoxClose.Text = string.Empty;
                this.textBoxVolume.Text = string.Empty;
                this.textBoxOpenInterest.Text = string.Empty;
                this.labelMarketDataStatus.Visible = false;
                return;
            }

            // The caption is filled with this day's position and the total stored at Load, for
            // example 45 and 300.
            this.groupBoxMarketData.Text = string.Format(UiResources.CyriRaMarketData, index, this.lastDataIndex);
            this.textBoxDate.Text = e.Start.ToShortDateString();
            // Each price is formatted by the contract's market through GetDisplayString with a
            // null first argument.
            this.textBoxOpen.Text = this.contract.Market.GetDisplayString(null, dayData.OpenPrice);
            this.textBoxHigh.Text = this.contract.Market.GetDisplayString(null, dayData.HighPrice);
            this.textBoxLow.Text = this.contract.Market.GetDisplayString(null, dayData.LowPrice);
            this.textBoxClose.Text = this.contract.Market.GetDisplayString(null, dayData.ClosePrice);

            // The volume and open interest texts follow HasVolume and HasOpenInterest, separately
            // from the visibility rules set at Load.
            if (!this.contract.HasVolume)
                this.textBoxVolume.Text = "n/a";
            else
                this.textBoxVolume.Text = dayData.Volume.ToString();

            if (!this.contract.HasOpenInterest)
                this.textBoxOpenInterest.Text = "n/a";
            else
                this.textBoxOpenInterest.Text = dayData.OpenInterest.ToString();

            // The threshold is EODDecimals times two, converted to an integer. If that is 20,
            // positions 1 to 20 show the days-required hint and position 21 onward goes on to the
            // intermarket check.
            if (index <= Convert.ToInt32(Static.EODDecimals * 2))
            {
                // not enough days of market data up to this day
                this.labelMarketDataStatus.Text = string.Format(UiResources.CyriRaMarketDataDaysRequired, Convert.ToInt32(Static.EODDecimals * 2));
                this.labelMarketDataStatus.Visible = true;
                // Returning here means the intermarket hint is never shown together with the
                // days-required hint.
                return;
            }

            // Past the threshold the hint reports missing intermarket data and is visible only
            // when the day lacks some of it.
            this.labelMarketDataStatus.Text = UiResources.CyriRaInsufficientIntermarkets;
            this.labelMarketDataStatus.Visible = !dayData.HasAllIntermarkets;
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true, not when the call comes from
            // a finalizer.
            if (disposing)
            {
                // components holds the tool tip, which was created with the container in
                // InitializeComponent.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base Form then releases the window and its child controls.
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormContractProperties));
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageMarketData = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelMarketData = new System.Windows.Forms.TableLayoutPanel();
            this.monthCalendarDateRanges = new System.Windows.Forms.MonthCalendar();
            this.groupBoxMarketData = new System.Windows.Forms.GroupBox();
            this.labelLow = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelMarketDataStatus = new System.Windows.Forms.Label();
            this.labelOpen = new System.Windows.Forms.Label();
            this.labelOpenInterest = new System.Windows.Forms.Label();
            this.labelHigh = new System.Windows.Forms.Label();
            this.textBoxOpenInterest = new System.Windows.Forms.TextBox();
            this.labelClose = new System.Windows.Forms.Label();
            this.textBoxVolume = new System.Windows.Forms.TextBox();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.labelVolume = new System.Windows.Forms.Label();
            this.textBoxOpen = new System.Windows.Forms.TextBox();
            this.textBoxHigh = new System.Windows.Forms.TextBox();
            this.textBoxClose = new System.Windows.Forms.TextBox();
            this.textBoxLow = new System.Windows.Forms.TextBox();
            this.groupBoxProvider = new System.Windows.Forms.GroupBox();
            this.textBoxProviderSymbol = new System.Windows.Forms.TextBox();
            this.textBoxLastUpdate = new System.Windows.Forms.TextBox();
            this.textBoxDateRange = new System.Windows.Forms.TextBox();
            this.labelLastUpdate = new System.Windows.Forms.Label();
            this.labelProviderSymbol = new System.Windows.Forms.Label();
            this.labelDateRange = new System.Windows.Forms.Label();
            this.textBoxProvider = new System.Windows.Forms.TextBox();
            this.labelProvider = new System.Windows.Forms.Label();
            this.tabPageProperties = new System.Windows.Forms.TabPage();
            this.buttonOK = new System.Windows.Forms.Button();
            this.helpProviderEditContract = new System.Windows.Forms.HelpProvider();
            this.toolTipEditContract = new System.Windows.Forms.ToolTip(this.components);
            this.tabControlMain.SuspendLayout();
            this.tabPageMarketData.SuspendLayout();
            this.tableLayoutPanelMarketData.SuspendLayout();
            this.groupBoxMarketData.SuspendLayout();
            this.groupBoxProvider.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMain.Controls.Add(this.tabPageMarketData);
            this.tabControlMain.Location = new System.Drawing.Point(4, 4);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(680, 446);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageMarketData
            // 
            this.tabPageMarketData.Controls.Add(this.tableLayoutPanelMarketData);
            this.tabPageMarketData.Controls.Add(this.groupBoxProvider);
            this.tabPageMarketData.Location = new System.Drawing.Point(4, 26);
            this.tabPageMarketData.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageMarketData.Name = "tabPageMarketData";
            this.tabPageMarketData.Size = new System.Drawing.Size(672, 416);
            this.tabPageMarketData.TabIndex = 0;
            this.tabPageMarketData.Text = "tabPageProperties";
            this.tabPageMarketData.UseVisualStyleBackColor = true;
            this.tabPageMarketData.VisibleChanged += new System.EventHandler(this.TabPageMarketData_VisibleChanged);
            // 
            // tableLayoutPanelMarketData
            // 
            this.tableLayoutPanelMarketData.AutoSize = true;
            this.tableLayoutPanelMarketData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelMarketData.ColumnCount = 2;
            this.tableLayoutPanelMarketData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelMarketData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelMarketData.Controls.Add(this.monthCalendarDateRanges, 0, 0);
            this.tableLayoutPanelMarketData.Controls.Add(this.groupBoxMarketData, 1, 0);
            this.tableLayoutPanelMarketData.Location = new System.Drawing.Point(6, 8);
            this.tableLayoutPanelMarketData.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanelMarketData.Name = "tableLayoutPanelMarketData";
            this.tableLayoutPanelMarketData.RowCount = 1;
            this.tableLayoutPanelMarketData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMarketData.Size = new System.Drawing.Size(751, 269);
            this.tableLayoutPanelMarketData.TabIndex = 0;
            this.tableLayoutPanelMarketData.TabStop = true;
            // 
            // monthCalendarDateRanges
            // 
            this.monthCalendarDateRanges.BackColor = System.Drawing.SystemColors.Window;
            this.monthCalendarDateRanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthCalendarDateRanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monthCalendarDateRanges.Location = new System.Drawing.Point(3, 3);
            this.monthCalendarDateRanges.Margin = new System.Windows.Forms.Padding(3);
            this.monthCalendarDateRanges.MaxSelectionCount = 1;
            this.monthCalendarDateRanges.Name = "monthCalendarDateRanges";
            this.monthCalendarDateRanges.ShowToday = false;
            this.monthCalendarDateRanges.TabIndex = 0;
            this.monthCalendarDateRanges.TitleBackColor = System.Drawing.SystemColors.Highlight;
            this.monthCalendarDateRanges.TitleForeColor = System.Drawing.SystemColors.HighlightText;
            this.monthCalendarDateRanges.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnMonthCalendarDateRangesDateSelected);
            // 
            // groupBoxMarketData
            // 
            this.groupBoxMarketData.Controls.Add(this.labelLow);
            this.groupBoxMarketData.Controls.Add(this.labelDate);
            this.groupBoxMarketData.Controls.Add(this.labelMarketDataStatus);
            this.groupBoxMarketData.Controls.Add(this.labelOpen);
            this.groupBoxMarketData.Controls.Add(this.labelOpenInterest);
            this.groupBoxMarketData.Controls.Add(this.labelHigh);
            this.groupBoxMarketData.Controls.Add(this.textBoxOpenInterest);
            this.groupBoxMarketData.Controls.Add(this.labelClose);
            this.groupBoxMarketData.Controls.Add(this.textBoxVolume);
            this.groupBoxMarketData.Controls.Add(this.textBoxDate);
            this.groupBoxMarketData.Controls.Add(this.labelVolume);
            this.groupBoxMarketData.Controls.Add(this.textBoxOpen);
            this.groupBoxMarketData.Controls.Add(this.textBoxHigh);
            this.groupBoxMarketData.Controls.Add(this.textBoxClose);
            this.groupBoxMarketData.Controls.Add(this.textBoxLow);
            this.groupBoxMarketData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMarketData.Location = new System.Drawing.Point(277, 2);
            this.groupBoxMarketData.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxMarketData.Name = "groupBoxMarketData";
            this.groupBoxMarketData.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxMarketData.Size = new System.Drawing.Size(472, 265);
            this.groupBoxMarketData.TabIndex = 1;
            this.groupBoxMarketData.TabStop = false;
            this.groupBoxMarketData.Text = "Market data";
            // 
            // labelLow
            // 
            this.labelLow.AutoSize = true;
            this.labelLow.Location = new System.Drawing.Point(7, 129);
            this.labelLow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLow.Name = "labelLow";
            this.labelLow.Size = new System.Drawing.Size(37, 17);
            this.labelLow.TabIndex = 7;
            this.labelLow.Text = "Low:";
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(7, 46);
            this.labelDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(42, 17);
            this.labelDate.TabIndex = 1;
            this.labelDate.Text = "Date:";
            // 
            // labelMarketDataStatus
            // 
            this.labelMarketDataStatus.AutoSize = true;
            this.labelMarketDataStatus.Location = new System.Drawing.Point(7, 240);
            this.labelMarketDataStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMarketDataStatus.Name = "labelMarketDataStatus";
            this.labelMarketDataStatus.Size = new System.Drawing.Size(288, 17);
            this.labelMarketDataStatus.TabIndex = 15;
            this.labelMarketDataStatus.Text = "Insufficient market data";
            this.labelMarketDataStatus.Visible = false;
            // 
            // labelOpen
            // 
            this.labelOpen.AutoSize = true;
            this.labelOpen.Location = new System.Drawing.Point(8, 73);
            this.labelOpen.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelOpen.Name = "labelOpen";
            this.labelOpen.Size = new System.Drawing.Size(47, 17);
            this.labelOpen.TabIndex = 3;
            this.labelOpen.Text = "Open:";
            // 
            // labelOpenInterest
            // 
            this.labelOpenInterest.AutoSize = true;
            this.labelOpenInterest.Location = new System.Drawing.Point(7, 211);
            this.labelOpenInterest.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelOpenInterest.Name = "labelOpenInterest";
            this.labelOpenInterest.Size = new System.Drawing.Size(98, 17);
            this.labelOpenInterest.TabIndex = 13;
            this.labelOpenInterest.Text = "Open interest:";
            // 
            // labelHigh
            // 
            this.labelHigh.AutoSize = true;
            this.labelHigh.Location = new System.Drawing.Point(8, 101);
            this.labelHigh.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHigh.Name = "labelHigh";
            this.labelHigh.Size = new System.Drawing.Size(41, 17);
            this.labelHigh.TabIndex = 5;
            this.labelHigh.Text = "High:";
            // 
            // textBoxOpenInterest
            // 
            this.textBoxOpenInterest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOpenInterest.Location = new System.Drawing.Point(252, 208);
            this.textBoxOpenInterest.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxOpenInterest.Name = "textBoxOpenInterest";
            this.textBoxOpenInterest.ReadOnly = true;
            this.textBoxOpenInterest.Size = new System.Drawing.Size(122, 23);
            this.textBoxOpenInterest.TabIndex = 6;
            // 
            // labelClose
            // 
            this.labelClose.AutoSize = true;
            this.labelClose.Location = new System.Drawing.Point(7, 157);
            this.labelClose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelClose.Name = "labelClose";
            this.labelClose.Size = new System.Drawing.Size(47, 17);
            this.labelClose.TabIndex = 9;
            this.labelClose.Text = "Close:";
            // 
            // textBoxVolume
            // 
            this.textBoxVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxVolume.Location = new System.Drawing.Point(252, 182);
            this.textBoxVolume.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxVolume.Name = "textBoxVolume";
            this.textBoxVolume.ReadOnly = true;
            this.textBoxVolume.Size = new System.Drawing.Size(122, 23);
            this.textBoxVolume.TabIndex = 5;
            // 
            // textBoxDate
            // 
            this.textBoxDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDate.Location = new System.Drawing.Point(252, 43);
            this.textBoxDate.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.ReadOnly = true;
            this.textBoxDate.Size = new System.Drawing.Size(122, 23);
            this.textBoxDate.TabIndex = 0;
            // 
            // labelVolume
            // 
            this.labelVolume.AutoSize = true;
            this.labelVolume.Location = new System.Drawing.Point(7, 184);
            this.labelVolume.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.Size = new System.Drawing.Size(59, 17);
            this.labelVolume.TabIndex = 11;
            this.labelVolume.Text = "Volume:";
            // 
            // textBoxOpen
            // 
            this.textBoxOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOpen.Location = new System.Drawing.Point(252, 70);
            this.textBoxOpen.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxOpen.Name = "textBoxOpen";
            this.textBoxOpen.ReadOnly = true;
            this.textBoxOpen.Size = new System.Drawing.Size(122, 23);
            this.textBoxOpen.TabIndex = 1;
            // 
            // textBoxHigh
            // 
            this.textBoxHigh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHigh.Location = new System.Drawing.Point(252, 99);
            this.textBoxHigh.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxHigh.Name = "textBoxHigh";
            this.textBoxHigh.ReadOnly = true;
            this.textBoxHigh.Size = new System.Drawing.Size(122, 23);
            this.textBoxHigh.TabIndex = 2;
            // 
            // textBoxClose
            // 
            this.textBoxClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxClose.Location = new System.Drawing.Point(252, 154);
            this.textBoxClose.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxClose.Name = "textBoxClose";
            this.textBoxClose.ReadOnly = true;
            this.textBoxClose.Size = new System.Drawing.Size(122, 23);
            this.textBoxClose.TabIndex = 4;
            // 
            // textBoxLow
            // 
            this.textBoxLow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLow.Location = new System.Drawing.Point(252, 126);
            this.textBoxLow.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxLow.Name = "textBoxLow";
            this.textBoxLow.ReadOnly = true;
            this.textBoxLow.Size = new System.Drawing.Size(122, 23);
            this.textBoxLow.TabIndex = 3;
            // 
            // groupBoxProvider
            // 
            this.groupBoxProvider.AutoSize = true;
            this.groupBoxProvider.Controls.Add(this.textBoxProviderSymbol);
            this.groupBoxProvider.Controls.Add(this.textBoxLastUpdate);
            this.groupBoxProvider.Controls.Add(this.textBoxDateRange);
            this.groupBoxProvider.Controls.Add(this.labelLastUpdate);
            this.groupBoxProvider.Controls.Add(this.labelProviderSymbol);
            this.groupBoxProvider.Controls.Add(this.labelDateRange);
            this.groupBoxProvider.Controls.Add(this.textBoxProvider);
            this.groupBoxProvider.Controls.Add(this.labelProvider);
            this.groupBoxProvider.Location = new System.Drawing.Point(7, 297);
            this.groupBoxProvider.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxProvider.Name = "groupBoxProvider";
            this.groupBoxProvider.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxProvider.Size = new System.Drawing.Size(650, 111);
            this.groupBoxProvider.TabIndex = 1;
            this.groupBoxProvider.TabStop = false;
            this.groupBoxProvider.Text = "Provider";
            // 
            // textBoxProviderSymbol
            // 
            this.textBoxProviderSymbol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProviderSymbol.Location = new System.Drawing.Point(88, 62);
            this.textBoxProviderSymbol.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProviderSymbol.Name = "textBoxProviderSymbol";
            this.textBoxProviderSymbol.ReadOnly = true;
            this.textBoxProviderSymbol.Size = new System.Drawing.Size(116, 23);
            this.textBoxProviderSymbol.TabIndex = 1;
            this.textBoxProviderSymbol.Text = "User defined";
            // 
            // textBoxLastUpdate
            // 
            this.textBoxLastUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLastUpdate.Location = new System.Drawing.Point(473, 60);
            this.textBoxLastUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxLastUpdate.Name = "textBoxLastUpdate";
            this.textBoxLastUpdate.ReadOnly = true;
            this.textBoxLastUpdate.Size = new System.Drawing.Size(168, 23);
            this.textBoxLastUpdate.TabIndex = 3;
            this.textBoxLastUpdate.Text = "unknown";
            // 
            // textBoxDateRange
            // 
            this.textBoxDateRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDateRange.Location = new System.Drawing.Point(473, 28);
            this.textBoxDateRange.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxDateRange.Name = "textBoxDateRange";
            this.textBoxDateRange.ReadOnly = true;
            this.textBoxDateRange.Size = new System.Drawing.Size(168, 23);
            this.textBoxDateRange.TabIndex = 2;
            this.textBoxDateRange.Text = "from - to";
            // 
            // labelLastUpdate
            // 
            this.labelLastUpdate.AutoSize = true;
            this.labelLastUpdate.Location = new System.Drawing.Point(331, 63);
            this.labelLastUpdate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLastUpdate.Name = "labelLastUpdate";
            this.labelLastUpdate.Size = new System.Drawing.Size(121, 17);
            this.labelLastUpdate.TabIndex = 22;
            this.labelLastUpdate.Text = "Last update:";
            // 
            // labelProviderSymbol
            // 
            this.labelProviderSymbol.AutoSize = true;
            this.labelProviderSymbol.Location = new System.Drawing.Point(4, 65);
            this.labelProviderSymbol.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProviderSymbol.Name = "labelProviderSymbol";
            this.labelProviderSymbol.Size = new System.Drawing.Size(58, 17);
            this.labelProviderSymbol.TabIndex = 20;
            this.labelProviderSymbol.Text = "Symbol:";
            // 
            // labelDateRange
            // 
            this.labelDateRange.AutoSize = true;
            this.labelDateRange.Location = new System.Drawing.Point(331, 31);
            this.labelDateRange.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDateRange.Name = "labelDateRange";
            this.labelDateRange.Size = new System.Drawing.Size(145, 17);
            this.labelDateRange.TabIndex = 18;
            this.labelDateRange.Text = "Date range:";
            // 
            // textBoxProvider
            // 
            this.textBoxProvider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProvider.Location = new System.Drawing.Point(88, 28);
            this.textBoxProvider.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProvider.Name = "textBoxProvider";
            this.textBoxProvider.ReadOnly = true;
            this.textBoxProvider.Size = new System.Drawing.Size(232, 23);
            this.textBoxProvider.TabIndex = 0;
            this.textBoxProvider.Text = "none";
            // 
            // labelProvider
            // 
            this.labelProvider.AutoSize = true;
            this.labelProvider.Location = new System.Drawing.Point(4, 31);
            this.labelProvider.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProvider.Name = "labelProvider";
            this.labelProvider.Size = new System.Drawing.Size(65, 17);
            this.labelProvider.TabIndex = 16;
            this.labelProvider.Text = "Provider:";
            // 
            // tabPageProperties
            // 
            this.tabPageProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageProperties.Name = "tabPageProperties";
            this.tabPageProperties.Size = new System.Drawing.Size(576, 374);
            this.tabPageProperties.TabIndex = 0;
            this.tabPageProperties.Text = "Properties";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(614, 472);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 26);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // FormContractProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(689, 509);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlMain);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProviderEditContract.SetHelpKeyword(this, "Contract overview");
            this.helpProviderEditContract.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormContractProperties";
            this.helpProviderEditContract.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contract properties";
            this.Load += new System.EventHandler(this.FormContractProperties_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageMarketData.ResumeLayout(false);
            this.tabPageMarketData.PerformLayout();
            this.tableLayoutPanelMarketData.ResumeLayout(false);
            this.groupBoxMarketData.ResumeLayout(false);
            this.groupBoxMarketData.PerformLayout();
            this.groupBoxProvider.ResumeLayout(false);
            this.groupBoxProvider.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
