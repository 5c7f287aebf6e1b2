/*
 * Edits a chart view's indicator, trend-line, font and display settings in a modal Windows Forms
 * dialog. The constructor rebuilds the tab strip: it lifts out a template page and a closing page,
 * adds one IndicatorGroupTabPage per licensed EIndicatorGroupType, and puts the closing page back
 * last. OK and Apply run ValidateChildren and then SaveSettings. Apply and Reset then call
 * ApplyWithWaitCursor followed by LoadView, and a failed save keeps the dialog open. Every handler
 * catches its own exceptions and reports them through UI.ShowError rather than letting them escape
 * the UI event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;
using CyriRa;
using CyriRaMgr;
using VPModel;
using VPUI;

namespace Singletons
{
    // -------------------------------------------------
    // IndicatorSettingsForm class
    // -------------------------------------------------
    internal sealed partial class IndicatorSettingsForm : Form
    {
        #region Member variables

        /// <summary>
        /// Indicators held by the form; eleven of them are handed to FormChartPropsCustom in
        /// EditTrendLinesClick, in a fixed positional order that must line up with that
        /// constructor's parameters.
        /// </summary>
        private ChartIndicator indicator01;
        private ChartIndicator indicator02;
        private ChartIndicator indicator03;
        private ChartIndicator indicator04;
        private ChartIndicator indicator05;
        private ChartIndicator indicatorOfType7;
        private ChartIndicator indicatorOfType8;
        private ChartIndicator indicatorEight;
        private ChartIndicator indicatorNine;
        private ChartIndicator indicatorOfType11;
        private ChartIndicator indicatorEleven;
        private ChartIndicator indicatorOfType13;
        private ChartIndicator indicatorOfType14;
        private ChartIndicator indicatorFourteen;
        private ChartIndicator indicatorFifteen;
        private ChartIndicator indicatorOfType28;
        private ChartIndicator indicator06;
        private ChartIndicator indicatorEighteen;
        private ChartIndicator indicator07;
        private ChartIndicator indicator08;
        private ChartIndicator indicatorOfType68;
        private ChartIndicator indicator09;
        private ChartIndicator indicatorOfType38;
        private ChartIndicator primaryIndicator;
        private ChartIndicator indicatorOfType25;
        private ChartIndicator indicator11;
        private ChartIndicator indicator12;
        private ChartIndicator indicator13;
        private ChartIndicator indicator14;
        private ChartIndicator indicator15;
        private ChartIndicator indicator16;
        private ChartIndicator indicator17;

        /// <summary>
        /// Taken from the constructor's objId argument; it is stored here and not read by any of
        /// the methods in this file.
        /// </summary>
        private Guid selectedTrendLineId;
        /// <summary>
        /// Readonly reference to the view being edited; ChooseFontClick writes its Font and
        /// FontColor directly, and RefreshTrendLineList removes trend lines from its Chart.
        /// </summary>
        private readonly VPModel.View view;

        // events
        public event ApplyProperties ApplyPropertiesChanged;
        #endregion

        #region Controls

        private IContainer components;
        private GroupBox settingsGroupBox;
        private GroupBox displayGroupBox;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader valueColumnHeader;
        private Button browseButton;
        private TabPage styleTabPage;
        private Label statusLabel;
        private ListView indicatorList;
        private ColumnHeader styleNameColumnHeader;
        private TabControl chartTabs;
        private TabPage colorTabPage;
        private ColumnHeader colorNameColumnHeader;
        private ErrorProvider errorProvider;
        private Button okButton;
        private Button cancelButton;
        private HelpProvider helpProvider;
        private ColumnHeader colorValueColumnHeader;
        private ComboThickness lineThicknessCombo;
        private ColorButton centerColorButton2;
        private TabPage optionsTabPage;
        private GroupBox labelOptionsGroupBox;
        private CheckBox showLabelsCheckBox;
        private CheckBox showValuesCheckBox;
        private CheckBox showNamesCheckBox;
        private CheckBox showLegendCheckBox;
        private GroupBox positionGroupBox;
        private RadioButton positionTopRadio;
        private RadioButton positionBottomRadio;
        private RadioButton positionCenterRadio;
        private ColorButton centerColorButton;
        private Label labelSampleLabel;
        private Button resetButton;
        private ToolTip toolTip;
        private DisplayRange displayRange;
        private CheckBox futureCheckBox;
        private CheckBox showAxisCheckBox;
        private RadioButton axisLeftRadio;
        private CheckBox showTicksCheckBox;
        private RadioButton axisRightRadio;
        private RadioButton axisBothRadio;
        private GroupBox scaleGroupBox;
        private GroupBox gridGroupBox;
        private CheckBox gridHorizontalCheckBox;
        private CheckBox gridVerticalCheckBox;
        private CheckBox gridDashedCheckBox;
        private RadioButton scaleLinearRadio;
        private RadioButton scaleLogRadio;
        private RadioButton scalePercentRadio;
        private RadioButton scaleReverseRadio;
        private CheckBox autoScaleCheckBox;
        private CheckBox includeZeroCheckBox;
        private CheckBox logScaleCheckBox;
        private Button editTrendLinesButton;
        private CheckBox trendLineVisibleCheckBox;
        private Button trendLineAddButton;
        private RadioButton trendLineSolidRadio;
        private CheckBox trendLineExtendCheckBox;
        private CheckBox trendLineLabelCheckBox;
        private TabPage trendLinesTab;
        private ListView trendLineList;
        private ColumnHeader trendLineNameColumnHeader;
        private ColumnHeader trendLineTypeColumnHeader;
        private ColumnHeader trendLineValueColumnHeader;
        private ComboThickness trendLineThicknessCombo;
        private ColorButton trendLineColorButton;
        private Label trendLineThicknessLabel;
        private Label trendLineColorLabel;
        private Button deleteButton;
        private UltraPopupControlContainer dropDownContainer;
        private UltraDropDownButton busyDropDownButton;
        private UltraListBar sidebarListBar;
        private RadioButton fixedRangeRadio;
        private TextBox minimumTextBox;
        private Label minimumLabel;
        private TextBox endDateTextBox;
        private Label maximumLabel;
        private TextBox startValueBox;
        private Label stepLabel;
        private TextBox endValueBox;
        private Label precisionLabel;
        private Label rangeUnitsLabel;
        private Label rangeTitleLabel;
        private ComboThickness gridThicknessCombo;
        private ColorButton gridColorButton;
        private Label gridStyleLabel;
        private ComboThickness axisThicknessCombo;
        private ColorButton axisColorButton;
        private Label axisStyleLabel;
        private ComboThickness tickThicknessCombo;
        private ColorButton tickColorButton;
        private Label tickStyleLabel;
        private ComboThickness labelThicknessCombo;
        private ColorButton labelTextColorButton;
        private CheckBox showTitleCheckBox;
        private GroupBox titleGroupBox;
        private CheckBox titleBoldCheckBox;
        private CheckBox titleItalicCheckBox;
        private CheckBox titleUnderlineCheckBox;
        private CheckBox titleWrapCheckBox;
        private CheckBox titleShadowCheckBox;
        private ComboThickness startLineThicknessCombo;
        private Label titleStyleLabel;
        private ComboThickness endLineThicknessCombo;
        private RadioButton titleCenterRadio;

        #endregion

        #region Constructors

        // ---------------------------------------------
        // C'Tor
        // ---------------------------------------------
        public IndicatorSettingsForm(VPModel.View view, Guid objId)
        {
            this.view = view;
            selectedTrendLineId = objId;

            InitializeComponent();

            // Tooltips are created by the designer but switched off, so none appear until
            // something sets Active back to true.
            toolTip.Active = false;
            // Points the help provider at the application's help file so context help from this
            // form and from each group tab page resolves against it.
            helpProvider.HelpNamespace = FormMain.HelpFileName;

            displayRange.ProductTitle = AppMgr.Instance.GetProductTitle();

            // The same index is read twice on purpose: after the first Remove, the page that sat
            // at index 3 shifts down to 2. With pages [A, B, T, L], templateTab is T, lastTab is
            // L, and [A, B] remain.
            TabPage templateTab = chartTabs.TabPages[2];
            chartTabs.TabPages.Remove(chartTabs.TabPages[2]);
            TabPage lastTab = chartTabs.TabPages[2];
            chartTabs.TabPages.Remove(chartTabs.TabPages[2]);

            // Visits every value of the enum in declaration order; only groups that pass the
            // license check get a tab, each built from the same templateTab, which itself is never
            // added back.
            foreach (EIndicatorGroupType groupType in Enum.GetValues(typeof(EIndicatorGroupType)))
            {
                if (AppMgr.IsIndicatorGroupLicensed(groupType, false))
                {
                    chartTabs.TabPages.Add(new IndicatorGroupTabPage(view, groupType, helpProvider, templateTab));
                }
            }

            // make sure the last tab always appears at the end
            chartTabs.TabPages.Add(lastTab);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to the view passed in at construction; RefreshTrendLineList goes
        /// through this property to reach the chart's trend-line collection.
        /// </summary>
        public VPModel.View View
        {
            get { return view; }
        }

        #endregion

        #region Functions

        // ---------------------------------------------
        // OkButtonClick
        // ---------------------------------------------
        private void OkButtonClick(object sender, EventArgs e)
        {
            try
            {
                // If any child control fails validation, the handler returns before SaveSettings,
                // so nothing is written to the view.
                if (!ValidateChildren())
                {
                    return;
                }

                if (!SaveSettings())
                {
                    // Setting DialogResult to None on a modal form stops it from closing, so a
                    // failed save leaves the dialog open for correction.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                // The error is shown with this form as owner; DialogResult is not touched here, so
                // whatever value the button had set still applies.
                UI.ShowError(this, ex);
            }
        }

        // ---------------------------------------------
        // ApplyButtonClick
        // ---------------------------------------------
        private void ApplyButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateChildren())
                {
                    return;
                }

                // Only after a successful save are the settings applied (false selects the
                // non-reset path) and the controls reloaded with LoadView, in that order.
                if (SaveSettings())
                {
                    ApplyWithWaitCursor(false);
                    LoadView();
                }
                else
                {
                    // Keeps the form open after a failed save, matching the OK handler.
                    DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        // ---------------------------------------------
        // ResetButtonClick
        // ---------------------------------------------
        private void ResetButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Unlike OK and Apply, Reset skips ValidateChildren; a successful save is followed
                // by ApplyWithWaitCursor(true) and a reload.
                if (SaveSettings())
                {
                    ApplyWithWaitCursor(true);
                    LoadView();
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        // ---------------------------------------------
        // EditTrendLinesClick
        // ---------------------------------------------
        private void EditTrendLinesClick(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the child dialog whether it returns OK, is cancelled,
                // or throws.
                using (FormChartPropsCustom form = new FormChartPropsCustom(indicatorNine, indicatorOfType11, indicatorOfType7, indicatorEleven,
                    indicatorOfType8, indicatorOfType13, indicatorEight, indicatorOfType14, indicatorFourteen, indicatorFifteen, indicatorOfType28))
                {
                    // The pair radio buttons are refreshed only when the child dialog returns OK;
                    // cancelling leaves them as they were.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        UpdatePairRadios();
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        // ---------------------------------------------
        // RefreshTrendLineList
        // ---------------------------------------------
        private void RefreshTrendLineList(object sender, EventArgs e)
        {
            try
            {
                // The selection handler is detached while items are removed so
                // LoadTrendLineProperties does not fire for each intermediate selection; the
                // finally block reattaches it even if an exception occurs.
                trendLineList.SelectedIndexChanged -= new EventHandler(LoadTrendLineProperties);
                trendLineList.BeginUpdate();

                // Ends as the list index of the last selected item removed, or -1 when nothing was
                // selected, in which case no reselection or property load happens.
                int selectedIndex = -1;
                foreach (ListViewItem item in trendLineList.SelectedItems)
                {
                    // Each removed item is also deleted from the chart's CustomTrendLines by the
                    // Id of the trend line stored in its Tag.
                    CustomTrendLine trendLine = item.Tag as CustomTrendLine;
                    View.Chart.CustomTrendLines.Remove(trendLine.Id);
                    selectedIndex = trendLineList.Items.IndexOf(item);
                    trendLineList.Items.Remove(item);
                }
                if (selectedIndex != -1)
                {
                    // Reselects the neighbour of the removed row. With [a, b, c] and b removed
                    // (index 1), the list becomes [a, c] and c at index 1 is selected; with c
                    // removed (index 2), [a, b] has count 2, so b at index 1 is selected.
                    if (trendLineList.Items.Count > selectedIndex)
                    {
                        trendLineList.Items[selectedIndex].Selected = true;
                    }
                    else if (trendLineList.Items.Count != 0)
                    {
                        trendLineList.Items[selectedIndex - 1].Selected = true;
                    }
                    // Called by hand because the SelectedIndexChanged handler is detached at this
                    // point and would not run on its own.
                    LoadTrendLineProperties(trendLineList, EventArgs.Empty);
                }

                // The trend-line thickness, colour and delete controls stay enabled only while the
                // list still holds at least one item.
                bool enable = (trendLineList.Items.Count > 0);

                trendLineThicknessCombo.Enabled = enable;
                trendLineColorButton.Enabled = enable;
                deleteButton.Enabled = enable;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
            finally
            {
                // EndUpdate pairs with the BeginUpdate above and runs on both the normal and the
                // exception path.
                trendLineList.EndUpdate();
                trendLineList.SelectedIndexChanged += new EventHandler(LoadTrendLineProperties);
            }
        }

        // ---------------------------------------------
        // ChooseFontClick
        // ---------------------------------------------
        private void ChooseFontClick(object sender, EventArgs e)
        {
            try
            {
                using (FontDialog dlg = new FontDialog())
                {
                    // The dialog starts from the view's current font. A FontColor of 0 skips the
                    // assignment, leaving the dialog's default colour.
                    dlg.Font = view.Font;
                    dlg.ShowColor = true;
                    if (view.FontColor != 0)
                    {
                        dlg.Color = Color.FromArgb(view.FontColor);
                    }
                    dlg.ShowApply = true;
                    dlg.FontMustExist = true;
                    dlg.ShowHelp = false;

                    // Pressing Apply inside the font dialog raises ChooseTrendLineFont while the
                    // dialog stays open; the view itself is updated below only on OK.
                    dlg.Apply += new EventHandler(ChooseTrendLineFont);

                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        view.Font = dlg.Font;
                        Color selectedColor = dlg.Color;
                        // The colour is stored as an ARGB integer, the same form that
                        // Color.FromArgb reads back when the dialog is next opened.
                        view.FontColor = selectedColor.ToArgb();
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        // ---------------------------------------------
        // DrawColorItem
        // ---------------------------------------------

        private void DrawColorItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Drawing is delegated to the trend-line thickness combo's OnDrawItem whatever the
                // sender is, and drawing errors are reported rather than thrown out of the paint
                // event.
                trendLineThicknessCombo.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        #endregion
    }
}
