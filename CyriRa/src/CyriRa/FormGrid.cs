/*
 * Shows one view's contract data as a grid tab with one row per day and one column per allowed
 * indicator, and handles printing, zoom and export to Excel or XML. Reset builds the columns from
 * the view's grid indicators and sets the row count. The grid then asks
 * ultraDataSource_CellDataRequested for each cell's text, which ConvertObjToLocalizedString builds
 * from the matching day in ViewableData. When the user moves, hides, sizes or sorts a column, the
 * handlers write that back onto the column's GridIndicator and mark the view and settings
 * modified. Page and printer settings pass from grid to grid through one static print document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinTabbedMdi;
using Singletons;
using CyriRaMgr;
using VPModel;
using VPUI;

namespace CyriRa
{
    /// <summary>
    /// A tab view whose grid is built from View.Grid and filled on demand from View.ViewableData.
    /// Each grid column carries its GridIndicator in Tag, and the handlers below depend on that.
    /// </summary>
    public class FormGrid : TabView
    {
        /// <summary>
        /// Zoom level saved by PrepareToPrint, so that ultraGridPrintDocument_EndPrint can restore
        /// it after printing at the base font size.
        /// </summary>
        int mPrintZoomSave;
        /// <summary>
        /// One print document for the whole class. The PrintDocument getter of each grid copies its
        /// page and printer settings and then takes its place. ResetPrintDocument and
        /// ApplyPageSettings read and write it against the saved print settings.
        /// </summary>
        static UltraGridPrintDocument mPrintDocument = null;
        /// <summary>
        /// This grid's own print document, created on first use and bound to ultraGrid.
        /// </summary>
        UltraGridPrintDocument mPrintDocumentNoStatic = null;
        /// <summary>
        /// Position of View.DataTo in ViewableData, set by Reset. ultraDataSource_CellDataRequested
        /// counts back from it to find each row's date.
        /// </summary>
        int mMaxColumnIndex = 0;
        private System.ComponentModel.IContainer components;
        private HelpProvider helpProvider1;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuExportExcel;
        private ToolStripMenuItem menuProperties;
        private UltraGrid ultraGrid;
        private ToolStripMenuItem menuView;
        private ToolStripMenuItem menuViewRawData;
        private ToolStripMenuItem menuViewCropCoef;
        private ToolTip toolTip;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource;
        private Label labelMsg;

        /// <summary>
        /// The close command stays disabled and the grid stays off until Reset has loaded data.
        /// </summary>
        public FormGrid()
            : base()
        {
            this.InitializeComponent();
            FormMain.Instance.EnableChildClose(this, false);
            this.toolTip.Active = false;
            this.helpProvider1.HelpNamespace = FormMain.HelpFileName;
            this.ultraGrid.Enabled = false;
        }

        /// <summary>
        /// True only while the grid is both enabled and visible. A grid that is disabled during a
        /// reload or a contract swap counts as hidden.
        /// </summary>
        public override bool ControlVisible
        {
            get
            {
                if (this.ultraGrid.Enabled)
                {
                    return this.ultraGrid.Visible;
                }
                return false;
            }
        }

        public override PrintDocument PrintDocument
        {
            get
            {
                if (mPrintDocumentNoStatic == null)
                {
                    mPrintDocumentNoStatic = new UltraGridPrintDocument();
                    mPrintDocumentNoStatic.EndPrint += new PrintEventHandler(ultraGridPrintDocument_EndPrint);
                    mPrintDocumentNoStatic.Grid = this.ultraGrid;
                    mPrintDocumentNoStatic.Header.Appearance.FontData.Bold = DefaultableBoolean.True;
                    mPrintDocumentNoStatic.Footer.Appearance.FontData.Bold = DefaultableBoolean.True;
                    HeaderFooterPageSection footerSection = mPrintDocumentNoStatic.Footer;
                    string footerText = UiResources.CyriRaCopyrightFooter;
                    DateTime footerTime = DateTime.Now;
                    footerSection.TextCenter = string.Format(footerText, footerTime.Year);
                    mPrintDocumentNoStatic.ColumnClipMode = ColumnClipMode.RepeatClippedColumns;
                }
                // The header is set on every call, not only at creation, because the contract or
                // dates may have changed since the last print.
                string theProductTitle = AppMgr.Instance.GetProductTitle();
                HeaderFooterPageSection headerSection = mPrintDocumentNoStatic.Header;
                headerSection.TextCenter = theProductTitle + Resources.Space_X2014_X_Space + this.View.Contract.Market.Name + Resources.Comma_Space + this.View.Contract.Name + Resources.HeaderDateSeparator + this.View.DataFrom.ToShortDateString() + Resources.Comma_Space + this.View.DataTo.ToShortDateString() + Resources.HeaderGridSuffix;
                // The shared document is null until ResetPrintDocument runs or some grid prints.
                // In that case this grid keeps the default page settings.
                if (mPrintDocument != null)
                {
                    mPrintDocumentNoStatic.DefaultPageSettings = mPrintDocument.DefaultPageSettings;
                    mPrintDocumentNoStatic.PrinterSettings = mPrintDocument.PrinterSettings;
                }
                mPrintDocument = mPrintDocumentNoStatic;
                return mPrintDocument;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the current view: applies the display range, makes one column per
        /// allowed indicator and one row per viewable day, and then sets colours, layout and zoom.
        /// If the range holds fewer than MinDays days, the view is removed and the tab is closed
        /// instead. The column handlers are detached while building, so that the built-in changes
        /// do not get written back to the indicators as user edits.
        /// </summary>
        public override void Reset()
        {
            if (this.IsDisposed)
            {
                return;
            }
            MdiTab tab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);
            // Remembers whether this tab was the one on screen, so that the toolbar and the row
            // selection can be restored after the rebuild.
            bool wasActive = tab != null && this.Enabled && this.Visible && (tab.IsFormActive || tab.IsFormVisible);
            if (wasActive)
            {
                FormMain.Instance.UpdateToolbarButtons();
            }
            // The grid is disabled and the position and sort handlers are detached. Otherwise,
            // setting VisiblePosition, Hidden and SortIndicator below would fire them and mark the
            // view dirty.
            this.ultraGrid.Enabled = false;
            this.ultraGrid.AfterColPosChanged -= new AfterColPosChangedEventHandler(ultraGrid_ColPosChanged);
            this.ultraGrid.AfterSortChange -= new BandEventHandler(ultraGrid_AfterSortChange);
            this.View.ApplyDisplayRange();
            // Both are positions in ViewableData, so the day count is inclusive. For example,
            // DataFrom at index 10 and DataTo at index 39 gives 39 - 10 + 1 = 30 days.
            mMaxColumnIndex = this.View.ViewableData.IndexOfKey(this.View.DataTo);
            int index = this.View.ViewableData.IndexOfKey(this.View.DataFrom);
            int totalColumns = mMaxColumnIndex - index + 1;
            // These two returns come before the try block. They leave the grid disabled and the
            // handlers detached until a later Reset gets past them.
            if (this.View.FailedToLoad)
            {
                this.UpdateMsgLabel(string.Empty);
                return;
            }
            if (this.View.Contract == null || this.View.ViewableData.Count == 0)
            {
                FormMain.Instance.EnableChildClose(this, false);
                return;
            }
            // Suspending layout and batching updates keeps the grid from redrawing once for every
            // column that is added below.
            this.ultraGrid.SuspendLayout();
            this.ultraGrid.BeginUpdate();
            try
            {
                if (totalColumns >= this.View.MinDays)
                {
                    // Clearing the data source drops the columns from the last build, so the loop
                    // below starts from an empty band.
                    this.ultraDataSource.Reset();
                    // Only the row count is set here. Cell values are not stored; the grid fetches
                    // them through ultraDataSource_CellDataRequested.
                    this.ultraDataSource.Rows.SetCount(this.View.ViewableDays);

                    // Allow only the checked indicators to be displayed on the grid
                    SortedList<int, GridIndicator> colList = new SortedList<int, GridIndicator>();
                    // Keying by Ordinal adds the columns in their saved order. Two allowed
                    // indicators must not share an Ordinal, because SortedList.Add throws on a
                    // duplicate key.
                    foreach (GridIndicator ind in this.View.Grid.GridIndicators.Values)
                    {
                        if (ind.Indicator.IsAllowed)
                        {
                            colList.Add(ind.Ordinal, ind);
                        }
                    }
                    foreach (GridIndicator ind in colList.Values)
                    {
                        UltraDataColumn dataColumn = this.ultraDataSource.Band.Columns.Add(ind.Name);
                        // The data column and the grid column share an index, so the new data
                        // column's index finds its grid column in band 0.
                        UltraGridColumn ultraCol = this.ultraGrid.DisplayLayout.Bands[0].Columns[dataColumn.Index];
                        ultraCol.Header.VisiblePosition = ind.Ordinal;
                        if (this.View.BackColor != 0)
                        {
                            ultraCol.Header.Appearance.BackColor = Color.FromArgb(this.View.BackColor);
                        }
                        // The indicator is kept in Tag. The sort, position, width, export and
                        // colour code all read it back from there.
                        ultraCol.Tag = ind;
                        ultraCol.Hidden = IsColumnHidden(ind);
                        ultraCol.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
                        ultraCol.AllowRowFiltering = DefaultableBoolean.False;
                        // CellComparer sorts by number when both cells parse as numbers, so
                        // space-grouped values do not sort as text.
                        ultraCol.SortComparer = new CellComparer();
                        if (ind.Sorted > 0)
                        {
                            ultraCol.SortIndicator = SortIndicator.Ascending;
                        }
                        else if (ind.Sorted < 0)
                        {
                            ultraCol.SortIndicator = SortIndicator.Descending;
                        }
                        // WFData, Forecast and YieldGapStat columns keep the grid's default
                        // formatting. Every other type gets a per-column culture.
                        if (EIndicatorType.WFData != ind.Indicator.IndicatorType &&
                            EIndicatorType.Forecast != ind.Indicator.IndicatorType &&
                            EIndicatorType.YieldGapStat != ind.Indicator.IndicatorType)
                        {
                            // The culture is cloned so that the group separator change affects
                            // only this column and not the thread's culture.
                            CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                            if (ind.Indicator.UsesSpaceGroupSeparator)
                            {
                                ci.NumberFormat.NumberGroupSeparator = Resources.Space;
                            }
                            ultraCol.FormatInfo = ci;
                        }
                    }

                    // Every cell is coloured once, up front. The values read here are supplied by
                    // ultraDataSource_CellDataRequested.
                    foreach (UltraGridRow row in this.ultraGrid.Rows)
                    {
                        foreach (UltraGridCell aCell in row.Cells)
                        {
                            ApplyCellColor(aCell);
                        }
                    }

                    this.ultraGrid.Text = this.View.Contract.Market.Name + Resources.Comma_Space + this.View.Contract.Name + Resources.TitleDateSeparator + this.View.DataFrom.ToShortDateString() + Resources.Comma_Space + this.View.DataTo.ToShortDateString() + Resources.TitleGridSuffix;

                    ApplyGridAppearance();
                    if (this.View.BackColor != 0)
                    {
                        this.BackColor = Color.FromArgb(this.View.BackColor);
                    }
                    else
                    {
                        this.BackColor = SystemColors.Window;
                    }
                    // ConfigureLayout runs after the columns exist. ApplyZoom then scales the font
                    // that ApplyGridAppearance just set to the view's base size.
                    ConfigureLayout();
                    ApplyZoom(VPModel.View.applyZoomType.None);
                    FormMain.Instance.EnableChildClose(this, true);
                }
                else
                {
                    // Too few days for a grid: the view is flagged dirty and removed, and the user
                    // is told before the tab closes.
                    this.View.IsDirty = true;
                    this.ultraGrid.Enabled = false;
                    this.View.RaiseRemove();
                    DialogResult dlgRslt = MessageBox.Show(UiResources.GridInvalidDataRange, FormMain.Instance.GetProductDescription(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    FormMain.Instance.UpdatingTabs = false;
                    if (tab != null)
                    {
                        tab.Close();
                    }
                }
            }
            catch (Exception)
            {
                FormMain.Instance.EnableChildClose(this, true);
                // The close command is turned back on so the user can still close a tab that
                // failed to build, and the error goes up to the caller.
                throw;
            }
            finally
            {
                // The finally block also runs after the tab was closed above, so everything here
                // is skipped if that close disposed the form.
                if (!this.IsDisposed)
                {
                    this.ultraGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(ultraGrid_ColPosChanged);
                    this.ultraGrid.AfterSortChange += new BandEventHandler(ultraGrid_AfterSortChange);
                    this.ultraGrid.EndUpdate();
                    this.ultraGrid.ResumeLayout();
                    this.ultraGrid.Enabled = true;
                    if (wasActive)
                    {
                        // When the tab was on screen, the first row is selected so the status
                        // panels and the toolbar have a current row to show.
                        isActive = true;
                        if (0 < this.ultraGrid.Rows.Count)
                        {
                            this.ultraGrid.Rows[0].Selected = true;
                            this.ultraGrid.Rows[0].Activate();
                        }
                        FormMain.Instance.UpdateToolbarButtons();
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty message is shown as it is. A null or empty message shows the standard
        /// could-not-load text with the grid's name filled in.
        /// </summary>
        public override void UpdateMsgLabel(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                this.labelMsg.Text = msg;
                return;
            }
            this.labelMsg.Text = string.Format(UiResources.CyriRaUnableToLoad, Resources.GridName);
        }

        /// <summary>
        /// Writes user column changes back to the indicators. A move or swap can shift every
        /// column, so all Ordinals are re-read from VisiblePosition. A hide or resize touches only
        /// the headers in the event. Either way, the view and the saved settings are flagged
        /// modified.
        /// </summary>
        void ultraGrid_ColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            // After a move, for example dragging the column at position 4 to position 1, the
            // columns that were at 1 to 3 each shift by one. That is why every column is re-read
            // and not only the header that was dragged.
            if (PosChanged.Moved == e.PosChanged || PosChanged.Swapped == e.PosChanged)
            {
                for (int idx = 0; idx < this.ultraGrid.DisplayLayout.Bands[0].Columns.Count; idx++)
                {
                    UltraGridColumn col = this.ultraGrid.DisplayLayout.Bands[0].Columns[idx];
                    // Every column built by Reset has a GridIndicator in Tag, and this loop relies
                    // on that.
                    GridIndicator gcol = col.Tag as GridIndicator;
                    gcol.Ordinal = col.Header.VisiblePosition;
                }
            }
            else
            {
                foreach (Infragistics.Win.UltraWinGrid.ColumnHeader colHdr in e.ColumnHeaders)
                {
                    UltraGridColumn col = colHdr.Column;
                    GridIndicator tag = col.Tag as GridIndicator;
                    // Columns without an indicator in Tag are skipped here.
                    if (null != tag)
                    {
                        if (e.PosChanged == PosChanged.HiddenStateChanged)
                        {
                            // The indicator stores visibility, which is the opposite of the
                            // column's Hidden flag.
                            tag.IsVisible = !col.Hidden;
                        }
                        if (e.PosChanged == PosChanged.Sized)
                        {
                            // A stored width of zero or more is used as is by ApplyColumnWidths. A
                            // negative width means auto-size.
                            tag.ColumnWidth = col.Width;
                        }
                    }
                }
            }
            this.View.IsDirty = true;
            FormMain.Instance.ViewSettings.Modified = true;
        }

        /// <summary>
        /// Copies each column's sort glyph into its indicator as 1 (ascending), -1 (descending) or
        /// 0 (none). Only columns whose state really changed are updated.
        /// </summary>
        void ultraGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            foreach (UltraGridColumn col in this.ultraGrid.DisplayLayout.Bands[0].Columns)
            {
                GridIndicator gcol = col.Tag as GridIndicator;
                bool changed = false;
                if (SortIndicator.Ascending == col.SortIndicator && 1 != gcol.Sorted)
                {
                    gcol.Sorted = 1;
                    changed = true;
                }
                else if (SortIndicator.Descending == col.SortIndicator && -1 != gcol.Sorted)
                {
                    gcol.Sorted = -1;
                    changed = true;
                }
                else if (SortIndicator.None == col.SortIndicator && 0 != gcol.Sorted)
                {
                    gcol.Sorted = 0;
                    changed = true;
                }
                // A column that changed and has no stored width is auto-sized again.
                if (changed)
                {
                    if (gcol.ColumnWidth < 0)
                    {
                        col.PerformAutoResize(PerformAutoSizeType.None, true);
                    }
                }
            }
            // After a sort, the view scrolls back to the top so that the first row in the new
            // order is in view.
            this.ultraGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.Top);
            this.View.IsDirty = true;
            FormMain.Instance.ViewSettings.Modified = true;
        }

        /// <summary>
        /// After a print job, the page range goes back to all pages, so a page range picked for
        /// this job is not reused next time. The zoom saved by PrepareToPrint is then put back.
        /// </summary>
        void ultraGridPrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            mPrintDocument.PrinterSettings.PrintRange = PrintRange.AllPages;
            mPrintDocument.PrinterSettings.FromPage = 0;
            mPrintDocument.PrinterSettings.ToPage = 0;
            this.View.Zoom = mPrintZoomSave;
            this.ApplyZoom(VPModel.View.applyZoomType.None);
        }

        #region Drag/Drop Functions

        /// <summary>
        /// The dropped data is read as a Contract and passed to StartReplaceContract. Any error,
        /// including a drop that is not a Contract, is shown to the user rather than thrown.
        /// </summary>
        private void FormGrid_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Contract contract = e.Data.GetData(DataFormats.Serializable) as Contract;
                StartReplaceContract(this.View, contract);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        protected override void TabView_DragEnter(object sender, DragEventArgs e)
        {
            base.TabView_DragEnter(sender, e);
        }

        #endregion Drag/Drop Functions

        /// <summary>
        /// Replaces the shared print document with a new one that takes its margins and orientation
        /// from the saved print settings. The next grid that prints copies these in through its
        /// PrintDocument getter.
        /// </summary>
        public static void ResetPrintDocument()
        {
            mPrintDocument = new UltraGridPrintDocument();
            mPrintDocument.DefaultPageSettings.Margins = new Margins(FormMain.Instance.ViewSettings.PrintSettings.LeftMargin, FormMain.Instance.ViewSettings.PrintSettings.RightMargin, FormMain.Instance.ViewSettings.PrintSettings.TopMargin, FormMain.Instance.ViewSettings.PrintSettings.BottomMargin);
            mPrintDocument.DefaultPageSettings.Landscape = FormMain.Instance.ViewSettings.PrintSettings.Landscape;
        }

        /// <summary>
        /// Exports the grid, with its current columns and order, to an Excel workbook at fileName.
        /// The two handlers are attached only for this export: they wrap header text and set column
        /// widths, and they write numeric cells as numbers.
        /// </summary>
        public void ExportToExcel(string fileName)
        {
            UltraGridExcelExporter exporter = new UltraGridExcelExporter();
            exporter.CellExported += new CellExportedEventHandler(ultraGridExcelExporter_CellExported);
            exporter.HeaderCellExported += new HeaderCellExportedEventHandler(ultraGridExcelExporter_HeaderCellExported);
            Workbook workbook = exporter.Export(this.ultraGrid, fileName);
            exporter.HeaderCellExported -= new HeaderCellExportedEventHandler(ultraGridExcelExporter_HeaderCellExported);
            exporter.CellExported -= new CellExportedEventHandler(ultraGridExcelExporter_CellExported);
        }

        /// <summary>
        /// Writes the visible columns, in their on-screen order, to an XML data set with one
        /// element per day. Values are unformatted, and days with no value leave the field empty.
        /// </summary>
        public void ExportToXml(string fileName)
        {
            System.Data.DataSet dataSet = new System.Data.DataSet(Resources.GridName);
            System.Data.DataTable table = dataSet.Tables.Add(Resources.GridTableName);
            // Keyed by VisiblePosition so the XML columns follow the on-screen order. Column
            // captions become DataTable column names, so they must be distinct.
            SortedList<int, UltraGridColumn> columns = new SortedList<int, UltraGridColumn>();
            foreach (UltraGridColumn column in this.ultraGrid.DisplayLayout.Bands[0].Columns)
            {
                if (!column.Hidden)
                {
                    columns.Add(column.Header.VisiblePosition, column);
                }
            }
            foreach (UltraGridColumn column in columns.Values)
            {
                table.Columns.Add(column.Header.Caption);
            }
            DateTime theDate;
            foreach (UltraGridRow row in this.ultraGrid.Rows)
            {
                // Only rows whose date cell parses as a date are written. That date is then used
                // to look up each column's value again.
                if (DateTime.TryParse(row.Cells[Resources.DateColumnKey].Value.ToString(), out theDate))
                {
                    System.Data.DataRow dataRow = table.NewRow();
                    foreach (UltraGridColumn column in columns.Values)
                    {
                        GridIndicator theGridIndicator = column.Tag as GridIndicator;
                        // Unformatted values are used, so numbers have no group separators. A
                        // value equal to Resources.NA leaves the field unset.
                        string value = ConvertObjToLocalizedString(theDate, theGridIndicator, false);
                        if (value != Resources.NA)
                        {
                            dataRow[column.Header.Caption] = value;
                        }
                    }
                    table.Rows.Add(dataRow);
                }
            }
            dataSet.WriteXml(fileName);
        }

        /// <summary>
        /// For a view whose display range is not Custom, the current date starts at the contract's
        /// planting date, or at DataTo when no planting date is set (DateTime.MinValue). The cell
        /// data handler is attached here, and FormMain is told the view has rendered even if
        /// loading failed.
        /// </summary>
        private void FormGrid_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.View.DisplayRange != EDisplayRange.Custom)
                {
                    if (this.View.Contract != null)
                    {
                        this.View.CurrentDate = DateTime.MinValue == this.View.Contract.PlantingDate ? this.View.DataTo : this.View.Contract.PlantingDate;
                    }
                }
                SetTitle();
                this.ultraDataSource.CellDataRequested += new CellDataRequestedEventHandler(ultraDataSource_CellDataRequested);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
            finally
            {
                FormMain.Instance.ViewRendered(this);
            }
        }

        /// <summary>
        /// Marks this tab active and raises the view's priority event. The grid and the main UI are
        /// enabled only when the view has data. The status panels are filled from the grid, or
        /// cleared when it is empty.
        /// </summary>
        private void FormGrid_Activated(object sender, EventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            try
            {
                isActive = true;
                this.View.RaisePriorityChanged();
                this.ultraGrid.Enabled = this.View.ViewableData.Count > 0;
                FormMain.Instance.EnableUI(this.ultraGrid.Enabled);
                if (this.ultraGrid.Enabled)
                {
                    SetStatusPanels();
                }
                else
                {
                    FormMain.Instance.ClearPanels();
                }
            }
            catch (Exception exc)
            {
                FormMain.Instance.EnableChildClose(this, true);
                UI.ShowError(this, exc);
            }
        }

        /// <summary>
        /// When focus leaves, the grid is disabled unless this tab is still the visible active tab
        /// of the MDI manager.
        /// </summary>
        private void FormGrid_Deactivate(object sender, EventArgs e)
        {
            isActive = false;
            MdiTab tab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);
            if (tab == null || !tab.IsFormVisible || tab != FormMain.Instance.UltraTabbedMdiManager.ActiveTab)
            {
                this.ultraGrid.Enabled = false;
            }
        }

        private void UltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            SetStatusPanels();
        }

        /// <summary>
        /// Detaches the cell data handler first, so that the closing grid requests no more cells.
        /// Then the tab view is closed and the status panels are cleared.
        /// </summary>
        private void FormGrid_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ultraDataSource.CellDataRequested -= new CellDataRequestedEventHandler(ultraDataSource_CellDataRequested);
            CloseTabView();
            FormMain.Instance.ClearPanels();
        }

        /// <summary>
        /// Every header cell wraps its text and gets the same fixed column width.
        /// </summary>
        private void ultraGridExcelExporter_HeaderCellExported(object sender, HeaderCellExportedEventArgs e)
        {
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.WrapText = ExcelDefaultableBoolean.True;
            e.CurrentWorksheet.Columns[e.CurrentColumnIndex].Width = 3072;
        }

        /// <summary>
        /// Puts a real number into the worksheet in place of the grid's formatted text, so that
        /// Excel sees numeric cells. The unformatted value is parsed with the current culture. If
        /// parsing fails, as it does for an NA value, the exported text stays.
        /// </summary>
        private void ultraGridExcelExporter_CellExported(object sender, CellExportedEventArgs e)
        {
            DateTime theDate;
            if (!DateTime.TryParse(e.GridRow.Cells[Resources.DateColumnKey].Value.ToString(), out theDate))
            {
                return;
            }
            GridIndicator theGridIndicator = this.ultraGrid.DisplayLayout.Bands[0].Columns[e.GridColumn.Index].Tag as GridIndicator;
            if (null == theGridIndicator)
            {
                return;
            }
            double theResult;
            if (Double.TryParse(ConvertObjToLocalizedString(theDate, theGridIndicator, false).ToString(), out theResult))
            {
                // The worksheet row is one below the grid row because the header takes the first
                // worksheet row.
                e.CurrentWorksheet.Rows[e.GridRow.Index + 1].Cells[e.CurrentColumnIndex].Value = theResult;
            }
        }

        /// <summary>
        /// Suggests a file name built from the view with the XML extension, and exports only if the
        /// user presses OK. Errors are shown over the main form.
        /// </summary>
        internal void OnExportXmlClick(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.FileName = string.Concat(this.GetExportFileName(null), FileSelector.Choices_XML);
                saveFile.Filter = Resources.Filter_XML_files__xml__X7C_X2A_X2Exml;
                saveFile.FilterIndex = 1;
                if (DialogResult.OK != saveFile.ShowDialog())
                {
                    return;
                }
                ExportToXml(saveFile.FileName);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        /// <summary>
        /// Works like OnExportXmlClick but for the Excel file filter and extension.
        /// </summary>
        internal void OnExportExcelClick(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.FileName = string.Concat(this.GetExportFileName(null), FileSelector.Choices_XLSX);
                saveFile.Filter = Resources.Filter_EXCEL_files__xlsx_X7C_X2A_X2Exlsx;
                saveFile.FilterIndex = 1;
                if (DialogResult.OK != saveFile.ShowDialog())
                {
                    return;
                }
                ExportToExcel(saveFile.FileName);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        private void menuProperties_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.ShowProperties(this);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        /// <summary>
        /// Each time the menu closes, Maximize and Restore are switched so that only the one that
        /// applies to the current tab state is enabled. While the grid is disabled, closing is
        /// cancelled.
        /// </summary>
        private void contextMenu_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                bool maximized = (TabView.IsMaximized);

                menuMaximizeView.Enabled = !maximized;
                menuRestoreView.Enabled = maximized;

                if (!this.ultraGrid.Enabled)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        /// <summary>
        /// Toggles between a maximized and a normal tab based on the shared TabView.IsMaximized
        /// state.
        /// </summary>
        private void menuMaximizeRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (TabView.IsMaximized)
                {
                    RestoreTab();
                }
                else
                {
                    MaximizeTab();
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void menuViewRawData_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.RawData);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void menuViewCropCoef_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.CropCoef);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void menuMaximizeView_Click(object sender, EventArgs e)
        {
            MaximizeTab();
        }

        private void menuRestoreView_Click(object sender, EventArgs e)
        {
            RestoreTab();
        }

        /// <summary>
        /// Band settings for every build: wrapped headers, free row sizing, single-column sort on
        /// header click, and user column sizing and moving. At the layout level it adds fixed
        /// headers, whole-row selection on click, and row selectors in their own header.
        /// </summary>
        void ConfigureLayout()
        {
            UltraGridBand band = this.ultraGrid.DisplayLayout.Bands[0];
            band.Layout.Override.WrapHeaderText = DefaultableBoolean.True;
            band.Override.RowSizing = RowSizing.Free;
            band.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.Default;
            band.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            band.Override.AllowColSizing = AllowColSizing.Default;
            band.Override.AllowColMoving = AllowColMoving.Default;
            this.ultraGrid.DisplayLayout.UseFixedHeaders = true;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.ultraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.SeparateElement;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
        }

        /// <summary>
        /// A column is hidden if any of these holds, checked in order: the user hid it, its
        /// indicator is not allowed, it is not the date column and has no market fact, it is a
        /// forecast and the contract has none, or GridIndicator.MissingVolume reports true.
        /// </summary>
        bool IsColumnHidden(GridIndicator gi)
        {
            if (!gi.IsVisible)
            {
                return true;
            }
            if (!gi.Indicator.IsAllowed)
            {
                return true;
            }
            if (EIndicatorType.Date != gi.Indicator.IndicatorType && gi.MarketFact == null)
            {
                return true;
            }
            if (EIndicatorType.Forecast == gi.Indicator.IndicatorType)
            {
                return !this.View.Contract.HasForecast;
            }
            return GridIndicator.MissingVolume(gi, this.View.Contract);
        }

        /// <summary>
        /// Copies the shared print document's margins and orientation into the saved print settings
        /// and flags them modified. It expects that some grid has already created or reset the
        /// shared document.
        /// </summary>
        public override void ApplyPageSettings()
        {
            FormMain.Instance.ViewSettings.PrintSettings.LeftMargin = FormGrid.mPrintDocument.DefaultPageSettings.Margins.Left;
            FormMain.Instance.ViewSettings.PrintSettings.RightMargin = FormGrid.mPrintDocument.DefaultPageSettings.Margins.Right;
            FormMain.Instance.ViewSettings.PrintSettings.TopMargin = FormGrid.mPrintDocument.DefaultPageSettings.Margins.Top;
            FormMain.Instance.ViewSettings.PrintSettings.BottomMargin = FormGrid.mPrintDocument.DefaultPageSettings.Margins.Bottom;
            FormMain.Instance.ViewSettings.PrintSettings.Landscape = FormGrid.mPrintDocument.DefaultPageSettings.Landscape;
            FormMain.Instance.ViewSettings.Modified = true;
        }

        /// <summary>
        /// The dialog edits a clone of the view, so Cancel leaves the live view untouched. Only OK
        /// runs RunApplyProperties with the edited copy. The dialog is disposed even if showing it
        /// throws.
        /// </summary>
        public override void Properties()
        {
            FormGridProps pf = new FormGridProps(this.View.Clone());

            try
            {
                pf.FireApplyProperties += applyPropertiesDelegate;
                if (DialogResult.OK == pf.ShowDialog())
                {
                    RunApplyProperties(pf.View, false);
                }
                pf.FireApplyProperties -= applyPropertiesDelegate;
            }
            finally
            {
                if (pf != null)
                {
                    pf.Dispose();
                }
            }
        }

        /// <summary>
        /// Turns the view's Zoom level into a font size. Level 5 is the view's base size, and each
        /// level below 5 adds 10 percent. For example, base 10 at zoom 3 gives 10 + 10*0.2 = 12,
        /// and at zoom 8 gives 10 - 3 = 7, after rounding half up. Sizes are kept between 7 and 48
        /// by moving Zoom one level and calling this again. Zooming past a limit pins the size and
        /// sets Zoom to the view's MaxZoom or MinZoom.
        /// </summary>
        public override void ApplyZoom(VPModel.View.applyZoomType applyZoomType)
        {
            float theDefaultFontSize = Convert.ToSingle(this.View.Font.Size);
            int percentage = 5 - this.View.Zoom;
            float delta = (float)(theDefaultFontSize * (percentage * .1));
            float fontSize = (int)(theDefaultFontSize + delta + 0.5);
            // Zooming out to 7 or below stops at 7 and pins Zoom to MaxZoom. Zooming in or a plain
            // refresh instead lowers Zoom by one and tries again, because a lower Zoom gives a
            // bigger font.
            if (applyZoomType == VPModel.View.applyZoomType.Out)
            {
                if (fontSize <= 7)
                {
                    this.View.Zoom = this.View.CurrentView.MaxZoom;
                    fontSize = 7;
                }
            }
            else if (applyZoomType == VPModel.View.applyZoomType.In)
            {
                if (fontSize <= 7)
                {
                    this.View.Zoom = this.View.Zoom - 1;
                    ApplyZoom(applyZoomType);
                    return;
                }
            }
            else if (fontSize < 7)
            {
                this.View.Zoom = this.View.Zoom - 1;
                ApplyZoom(applyZoomType);
                return;
            }

            // The same rule at the top end: zooming in to 48 or above stops at 48 and pins Zoom to
            // MinZoom. Zooming out or a plain refresh raises Zoom by one and tries again.
            if (applyZoomType == VPModel.View.applyZoomType.In)
            {
                if (fontSize >= 48)
                {
                    this.View.Zoom = this.View.CurrentView.MinZoom;
                    fontSize = 48;
                }
            }
            else if (applyZoomType == VPModel.View.applyZoomType.Out)
            {
                if (fontSize >= 48)
                {
                    this.View.Zoom = this.View.Zoom + 1;
                    ApplyZoom(applyZoomType);
                    return;
                }
            }
            else if (fontSize > 48)
            {
                this.View.Zoom = this.View.Zoom + 1;
                ApplyZoom(applyZoomType);
                return;
            }
            // When the font changes, every indicator's stored width is set to -1, so
            // ApplyColumnWidths auto-sizes all columns to the new font.
            if (fontSize != this.ultraGrid.DisplayLayout.Appearance.FontData.SizeInPoints)
            {
                this.ultraGrid.DisplayLayout.Appearance.FontData.SizeInPoints = fontSize;
                foreach (UltraGridColumn theColumn in this.ultraGrid.DisplayLayout.Bands[0].Columns)
                {
                    (theColumn.Tag as GridIndicator).ColumnWidth = -1;
                }
            }
            // Visible-row auto-sizing is done only for a plain refresh (None). Zoom in and out
            // auto-size without it.
            ApplyColumnWidths(applyZoomType == VPModel.View.applyZoomType.None);
        }

        /// <summary>
        /// The grid is disabled before the base class swaps the contract, so that no cells are
        /// requested while the data is being replaced.
        /// </summary>
        public override void StartReplaceContract(VPModel.View view, Contract contract)
        {
            this.ultraGrid.Enabled = false;
            base.StartReplaceContract(view, contract);
        }

        /// <summary>
        /// After the contract swap, the first sorted column is cleared and added back in the same
        /// direction, so the new data is sorted again. The second argument of SortedColumns.Add
        /// means descending, which is why the ascending flag is negated.
        /// </summary>
        public override void FinishReplaceContract()
        {
            this.ultraGrid.Enabled = true;
            base.FinishReplaceContract();
            if (!this.IsDisposed)
            {
                UltraGridBand band = this.ultraGrid.DisplayLayout.Bands[0];
                if (band.SortedColumns.Count > 0)
                {
                    int theColumnIndex = band.SortedColumns[0].Index;
                    bool theColAscending = (band.SortedColumns[0].SortIndicator == SortIndicator.Ascending);
                    band.SortedColumns.Clear();
                    band.SortedColumns.Add(band.Columns[theColumnIndex], !theColAscending);
                }
            }
        }

        /// <summary>
        /// For each visible indicator, a negative stored width auto-sizes the column, using only
        /// the visible rows when asked to. Any other width is applied as it is. The update is
        /// batched, and EndUpdate runs even if a resize throws.
        /// </summary>
        void ApplyColumnWidths(bool autoSizeVisibleRows)
        {
            this.ultraGrid.BeginUpdate();
            try
            {
                for (int idx = 0; idx < this.ultraGrid.DisplayLayout.Bands[0].Columns.Count; idx++)
                {
                    UltraGridColumn column = this.ultraGrid.DisplayLayout.Bands[0].Columns[idx];
                    GridIndicator gridIndicator = column.Tag as GridIndicator;
                    if (gridIndicator.IsVisible)
                    {
                        if (gridIndicator.ColumnWidth < 0)
                        {
                            column.PerformAutoResize(autoSizeVisibleRows ? PerformAutoSizeType.VisibleRows : PerformAutoSizeType.None);
                        }
                        else
                        {
                            column.Width = gridIndicator.ColumnWidth;
                        }
                    }
                }
            }
            finally
            {
                this.ultraGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Printing is done at zoom 5, the base font size. The user's zoom is saved here and put
        /// back in ultraGridPrintDocument_EndPrint.
        /// </summary>
        protected override void PrepareToPrint()
        {
            mPrintZoomSave = this.View.Zoom;
            this.View.Zoom = 5;
            ApplyZoom(VPModel.View.applyZoomType.None);
            base.PrepareToPrint();
        }

        /// <summary>
        /// Applies an edited copy of this view. The copy must have the same Id, or an exception is
        /// thrown. It is copied into the live view, the grid is rebuilt, and the live view is
        /// copied back, so the caller's copy matches what Reset left. Errors are shown, not thrown,
        /// and applyToAll still goes on to the other views afterwards.
        /// </summary>
        protected override void RunApplyProperties(VPModel.View view, bool applyToAll)
        {
            if (view.Id != this.View.Id)
            {
                throw new ApplicationException(Resources.InvalidView);
            }
            try
            {
                VPModel.View.Copy(view, this.View);
                FormMain.Instance.UpdateToolbarButtons();
                Reset();
                VPModel.View.Copy(this.View, view);
                IsDirty = true;
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
            if (applyToAll)
            {
                FormMain.Instance.ApplyToAllOthers(this.View);
            }
        }

        /// <summary>
        /// Every cell first gets the view's background colour, or the window colour when none is
        /// set. Date cells stop there. YieldGapStat cells turn red when their text starts with
        /// Resources.StatAlert. YieldGapPct cells turn red on a day that is not a substitute and
        /// has a value of zero or less. Any other type turns red when its text starts with
        /// Resources.Negative.
        /// </summary>
        void ApplyCellColor(UltraGridCell cell)
        {
            GridIndicator gridIndicator = cell.Column.Tag as GridIndicator;
            Color backColor = this.View.BackColor != 0 ? Color.FromArgb(this.View.BackColor) : SystemColors.Window;
            cell.Appearance.BackColor = backColor;
            if (EIndicatorType.Date == gridIndicator.Indicator.IndicatorType)
            {
                return;
            }
            string text = cell.Value.ToString();
            DateTime theDate;
            if (EIndicatorType.YieldGapStat == gridIndicator.Indicator.IndicatorType)
            {
                if (text.StartsWith(Resources.StatAlert))
                {
                    cell.Appearance.BackColor = Color.Red;
                    return;
                }
            }
            else if (EIndicatorType.YieldGapPct == gridIndicator.Indicator.IndicatorType)
            {
                // YieldGapPct is checked against the stored number, not the formatted text, so a
                // value of exactly zero is also marked red.
                if (DateTime.TryParse(cell.Row.Cells[Resources.DateColumnKey].Value.ToString(), out theDate))
                {
                    ContractData ctData = this.View.ViewableData[theDate];
                    if (!ctData.IsSubstitute)
                    {
                        if (ctData.YieldGapPct <= 0d)
                        {
                            cell.Appearance.BackColor = Color.Red;
                            return;
                        }
                    }
                }
            }
            else if (text.StartsWith(Resources.Negative))
            {
                cell.Appearance.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Sets the grid's fore and back colours and its font from the view at base size, before
        /// ApplyZoom scales it. All cells are right-aligned, and the grid is refreshed so the new
        /// look is shown at once.
        /// </summary>
        void ApplyGridAppearance()
        {
            if (this.View.FontColor != 0)
            {
                this.ultraGrid.DisplayLayout.Appearance.ForeColor = Color.FromArgb(this.View.FontColor);
            }
            if (this.View.BackColor != 0)
            {
                this.ultraGrid.DisplayLayout.Appearance.BackColor = Color.FromArgb(this.View.BackColor);
            }
            else
            {
                this.ultraGrid.DisplayLayout.Appearance.BackColor = SystemColors.Window;
            }
            this.ultraGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            FontData fd = this.ultraGrid.DisplayLayout.Appearance.FontData;
            fd.Name = this.View.Font.Name;
            fd.Bold = this.View.Font.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
            fd.Italic = this.View.Font.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
            fd.SizeInPoints = Convert.ToSingle(this.View.Font.Size);
            fd.Underline = this.View.Font.Underline ? DefaultableBoolean.True : DefaultableBoolean.False;
            fd.Strikeout = this.View.Font.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;

            UltraGridBand band = this.ultraGrid.DisplayLayout.Bands[0];
            foreach (UltraGridColumn column in band.Columns)
            {
                if (this.View.FontColor != 0)
                {
                    column.CellAppearance.ForeColor = Color.FromArgb(this.View.FontColor);
                }
                column.CellAppearance.TextHAlign = HAlign.Right;
            }
            this.ultraGrid.Refresh();
        }

        /// <summary>
        /// Builds the text for one indicator on one day. The sentinel double.MinValue stands for no
        /// value and becomes Resources.NA. Date cells return the formatted date, and YieldGapStat
        /// returns its stored text. Most other types give no value on substitute days. The
        /// remaining types read the indicator's MarketFact.ComputedValues for the date.
        /// </summary>
        string ConvertObjToLocalizedString(DateTime dateTime, GridIndicator gridIndicator, bool formatted)
        {
            ContractData ctData = this.View.ViewableData[dateTime];
            // Starting at the sentinel means every case that sets nothing, such as a substitute
            // day or a contract without WF data, ends up as NA.
            double theResult = double.MinValue;
            switch (gridIndicator.Indicator.IndicatorType)
            {
                case EIndicatorType.Date:
                    return dateTime.ToString(Resources.DateFormat);
                case EIndicatorType.RefET:
                    theResult = ctData.RefET;
                    break;
                case EIndicatorType.Tbase:
                    theResult = ctData.Tbase;
                    break;
                case EIndicatorType.Tceiling:
                    theResult = ctData.Tceiling;
                    break;
                case EIndicatorType.RawData:
                    theResult = ctData.RawData;
                    break;
                case EIndicatorType.WFData:
                    if (this.View.Contract.HasWFData)
                    {
                        theResult = ctData.WFData;
                    }
                    break;
                case EIndicatorType.Forecast:
                    if (this.View.Contract.HasForecast)
                    {
                        theResult = ctData.Forecast;
                    }
                    break;
                case EIndicatorType.YieldGapStat:
                    if (!ctData.IsSubstitute)
                    {
                        return ctData.YieldGapStat;
                    }
                    break;
                case EIndicatorType.YieldGapPct:
                    if (!ctData.IsSubstitute)
                    {
                        theResult = ctData.YieldGapPct;
                    }
                    break;
                case EIndicatorType.PET:
                    if (!ctData.IsSubstitute)
                    {
                        theResult = ctData.PET;
                    }
                    break;
                case EIndicatorType.YieldGap:
                    if (!ctData.IsSubstitute)
                    {
                        theResult = ctData.YieldGap;
                    }
                    break;
                // The anomaly value is read only when the day's base value (PET here, YieldGap
                // below) is present. A missing base value gives NA.
                case EIndicatorType.PETAnomaly:
                    if (!ctData.IsSubstitute)
                    {
                        if (ctData.PET != double.MinValue)
                        {
                            theResult = (double)gridIndicator.MarketFact.ComputedValues[dateTime];
                        }
                    }
                    break;
                case EIndicatorType.YieldGapAnomaly:
                    if (!ctData.IsSubstitute)
                    {
                        if (ctData.YieldGap != double.MinValue)
                        {
                            theResult = (double)gridIndicator.MarketFact.ComputedValues[dateTime];
                        }
                    }
                    break;
                // These types read their computed values even on substitute days, unlike the
                // default case below.
                case EIndicatorType.Custom1:
                case EIndicatorType.Custom2:
                case EIndicatorType.Custom3:
                case EIndicatorType.RelativeHumidity:
                case EIndicatorType.WindSpeed:
                case EIndicatorType.Sunshine:
                    theResult = (double)gridIndicator.MarketFact.ComputedValues[dateTime];
                    break;
                default:
                    if (!ctData.IsSubstitute)
                    {
                        theResult = (double)gridIndicator.MarketFact.ComputedValues[dateTime];
                    }
                    break;
            }
            if (theResult == double.MinValue)
            {
                return Resources.NA;
            }
            return GetIndicatorDailyValueLocalized(gridIndicator, theResult, formatted);
        }

        /// <summary>
        /// If formatted is true, the market formats the value for display. If not, the market's
        /// display value is turned into plain text with the current culture, which lets the export
        /// code parse it back into a number.
        /// </summary>
        string GetIndicatorDailyValueLocalized(GridIndicator gridIndicator, double theResult, bool formatted)
        {
            if (formatted)
            {
                return this.View.Contract.Market.GetDisplayString(gridIndicator.Indicator, theResult);
            }
            double theDailyValue = this.View.Contract.Market.GetDisplayValue(gridIndicator.Indicator, theResult);
            return theDailyValue.ToString();
        }

        /// <summary>
        /// Supplies the text for one cell when the grid asks for it. Hidden columns get nothing.
        /// Rows run from the newest day down: row r shows the day at index mMaxColumnIndex - r. For
        /// example, with mMaxColumnIndex 39, row 0 is the DataTo day and row 29 is the day at index
        /// 10.
        /// </summary>
        void ultraDataSource_CellDataRequested(object sender, CellDataRequestedEventArgs args)
        {
            int rowIndex = args.Row.Index;
            int columnIndex = args.Column.Index;
            UltraGridCell cell = ultraGrid.Rows[rowIndex].Cells[columnIndex];
            if (cell.Column.Hidden)
            {
                return;
            }
            GridIndicator gridIndicator = cell.Column.Tag as GridIndicator;
            string localizedValue = string.Empty;
            SortedList<DateTime, ContractData> ctdatList = this.View.ViewableData;
            bool lockTaken = false;
            try
            {
                // ViewableData is locked while it is read, and it is released only if the lock was
                // really taken, so an exception in Enter does not lead to an unmatched Exit.
                System.Threading.Monitor.Enter(ctdatList, ref lockTaken);
                DateTime date = this.View.ViewableData.Keys[mMaxColumnIndex - rowIndex].Date;
                localizedValue = ConvertObjToLocalizedString(date, gridIndicator, true);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(ctdatList);
                }
            }
            args.Data = localizedValue;
        }

        /// <summary>
        /// The printed copy sizes its columns to the rows being printed and leaves out the row
        /// selector column.
        /// </summary>
        private void ultraGrid_InitializePrint(object sender, CancelablePrintEventArgs e)
        {
            e.PrintLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
            e.PrintLayout.Override.RowSelectors = DefaultableBoolean.False;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from Dispose rather than
            // from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGrid));
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewRawData = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewCropCoef = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportXML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuMaximizeView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRestoreView = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGrid
            // 
            this.ultraGrid.CausesValidation = false;
            this.ultraGrid.ContextMenuStrip = this.contextMenu;
            this.ultraGrid.DataSource = this.ultraDataSource;
            this.ultraGrid.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
            this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid.Font = new System.Drawing.Font("Tahoma", 11F);
            this.helpProvider1.SetHelpKeyword(this.ultraGrid, "");
            this.helpProvider1.SetHelpNavigator(this.ultraGrid, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.ultraGrid.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid.Name = "ultraGrid";
            this.helpProvider1.SetShowHelp(this.ultraGrid, true);
            this.ultraGrid.Size = new System.Drawing.Size(640, 480);
            this.ultraGrid.TabIndex = 2;
            this.ultraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.UltraGrid_AfterSelectChange);
            this.ultraGrid.InitializePrint += new Infragistics.Win.UltraWinGrid.InitializePrintEventHandler(this.ultraGrid_InitializePrint);
            this.ultraGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGrid_AfterSortChange);
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProperties,
            this.menuView,
            this.menuExportExcel,
            this.menuExportXML,
            this.toolStripMenuItem1,
            this.menuMaximizeView,
            this.menuRestoreView});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(238, 190);
            this.contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenu_Closing);
            // 
            // menuProperties
            // 
            this.menuProperties.Image = UiResources.Configuration_1;
            this.menuProperties.Name = "menuProperties";
            this.menuProperties.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuProperties.Size = new System.Drawing.Size(237, 30);
            this.menuProperties.Text = Resources.Properties;
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewRawData,
            this.menuViewCropCoef});
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(237, 30);
            this.menuView.Text = Resources.View;
            // 
            // menuViewRawData
            // 
            this.menuViewRawData.Image = ((System.Drawing.Image)(resources.GetObject("menuViewRawData.Image")));
            this.menuViewRawData.Name = "menuViewRawData";
            this.menuViewRawData.Size = new System.Drawing.Size(138, 22);
            this.menuViewRawData.Text = Resources.Raw_Data;
            this.menuViewRawData.Click += new System.EventHandler(this.menuViewRawData_Click);
            // 
            // menuViewCropCoef
            // 
            this.menuViewCropCoef.Image = ((System.Drawing.Image)(resources.GetObject("menuViewCropCoef.Image")));
            this.menuViewCropCoef.Name = "menuViewCropCoef";
            this.menuViewCropCoef.Size = new System.Drawing.Size(138, 22);
            this.menuViewCropCoef.Text = Resources.Crop_Coefficients;
            this.menuViewCropCoef.Click += new System.EventHandler(this.menuViewCropCoef_Click);
            // 
            // menuExportExcel
            // 
            this.menuExportExcel.Image = ((System.Drawing.Image)(resources.GetObject("menuExportExcel.Image")));
            this.menuExportExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Size = new System.Drawing.Size(237, 30);
            this.menuExportExcel.Text = Resources.Export_to_EXCEL;
            this.menuExportExcel.Click += new System.EventHandler(this.OnExportExcelClick);
            // 
            // menuExportXML
            // 
            this.menuExportXML.Image = UiResources.XML;
            this.menuExportXML.Name = "menuExportXML";
            this.menuExportXML.Size = new System.Drawing.Size(237, 30);
            this.menuExportXML.Text = Resources.Export_to_XML;
            this.menuExportXML.Click += new System.EventHandler(this.OnExportXmlClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(234, 6);
            // 
            // menuMaximizeView
            // 
            this.menuMaximizeView.Name = "menuMaximizeView";
            this.menuMaximizeView.Size = new System.Drawing.Size(237, 30);
            this.menuMaximizeView.Text = Resources.Maximize_View;
            this.menuMaximizeView.Click += new System.EventHandler(this.menuMaximizeView_Click);
            // 
            // menuRestoreView
            // 
            this.menuRestoreView.Name = "menuRestoreView";
            this.menuRestoreView.Size = new System.Drawing.Size(237, 30);
            this.menuRestoreView.Text = Resources.Restore_View;
            this.menuRestoreView.Click += new System.EventHandler(this.menuRestoreView_Click);
            // 
            // ultraDataSource
            // 
            this.ultraDataSource.AllowAdd = false;
            this.ultraDataSource.AllowDelete = false;
            // 
            // labelMsg
            // 
            this.labelMsg.AutoSize = true;
            this.labelMsg.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMsg.Location = new System.Drawing.Point(0, 0);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Margin = new System.Windows.Forms.Padding(5);
            this.labelMsg.Size = new System.Drawing.Size(244, 28);
            this.labelMsg.TabIndex = 0;
            this.labelMsg.Text = Resources.Empty;
            // 
            // FormGrid
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.ultraGrid);
            this.Controls.Add(this.labelMsg);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormGrid";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = Resources.Grid;
            this.Activated += new System.EventHandler(this.FormGrid_Activated);
            this.Deactivate += new System.EventHandler(this.FormGrid_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormGrid_FormClosed);
            this.Load += new System.EventHandler(this.FormGrid_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormGrid_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TabView_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStripMenuItem menuMaximizeView;
        private ToolStripMenuItem menuRestoreView;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuExportXML;

        /// <summary>
        /// Sorts cells by number when both values parse as numbers, and otherwise by text without
        /// regard to case. Resources.Space is first replaced with the culture's group separator, so
        /// space-grouped numbers still parse. For example, with a comma separator, "1 234" against
        /// "987" becomes 1234 against 987 and sorts after it, where text order would put it first.
        /// </summary>
        private sealed class CellComparer : IComparer
        {
            internal CellComparer()
            {
            }

            int IComparer.Compare(object x, object y)
            {
                UltraGridCell xCell = x as UltraGridCell;
                UltraGridCell yCell = y as UltraGridCell;
                string xText = xCell.Value.ToString().Replace(Resources.Space, NumberFormatInfo.CurrentInfo.NumberGroupSeparator);
                string yText = yCell.Value.ToString().Replace(Resources.Space, NumberFormatInfo.CurrentInfo.NumberGroupSeparator);
                double xValue = 0d;
                double yValue = 0d;
                bool compareAsText = false;
                // If either side does not parse, both are compared as text, so a column that mixes
                // numbers and NA keeps a consistent order.
                if (!double.TryParse(xText, out xValue) || !double.TryParse(yText, out yValue))
                {
                    compareAsText = true;
                }
                if (compareAsText)
                {
                    return string.Compare(xText, yText, true);
                }
                if (xValue == yValue)
                {
                    return 0;
                }
                // Equal values were handled above, so here a value that is not greater sorts
                // first.
                if (!(xValue > yValue))
                {
                    return -1;
                }
                return 1;
            }
        }
    }
}
