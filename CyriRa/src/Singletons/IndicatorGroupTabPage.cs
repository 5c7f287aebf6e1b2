/*
 * Builds one tab page of chart-indicator settings for a single indicator group, with a checkable
 * list of that group's indicators on the left and up to five rows of label, color button and
 * thickness combo on the right. The list is filled once, during construction, from
 * mView.Chart.ChartIndicators. Each ListViewItem carries its ChartIndicator in Tag, and every
 * handler reaches the model through that Tag or through the first selected item. Selecting one
 * item shows row 1 for that indicator and rows 2 to 5 for its non-spacer child indicators in
 * order. Color, thickness and check-box edits are written straight to the ChartIndicator objects,
 * and handler exceptions are reported through UI.ShowError on the page's grandparent, which must
 * be a Form.
 */
using System;
using System.Windows.Forms;
using VPUI;
using VPModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using CyriRaMgr;

namespace Singletons
{
    /// <summary>
    /// The page's controls are created in field initializers and configured in InitializeComponent.
    /// Its Name, Text, TabIndex and help keyword depend on the group type given to the constructor.
    /// </summary>
    sealed class IndicatorGroupTabPage : TabPage
    {
        /// <summary>
        /// Supplies the chart's indicator table and the contract used for the open-interest check.
        /// Its indicators are changed in place, but the field is never reassigned.
        /// </summary>
        private readonly VPModel.View mView;      
        /// <summary>
        /// Only indicators whose GroupType equals this value are listed on the page.
        /// </summary>
        private readonly EIndicatorGroupType mType;
        /// <summary>
        /// Shared help provider; InitializeComponent registers this page's keyword with the
        /// KeywordIndex navigator on it.
        /// </summary>
        private HelpProvider mHelpProvider;
        /// <summary>
        /// Template page whose controls with matching names supply position and size in
        /// CopyLayoutFromParent.
        /// </summary>
        private TabPage mParent;

        /// <summary>
        /// Its columns are name, color text and line width, and each item's Tag holds the
        /// ChartIndicator it stands for.
        /// </summary>
        private ListView listView_Indicators = new ListView();

        // Input 1
        private Label label_Input1 = new Label();
        /// <summary>
        /// Row 1 always edits the selected indicator itself, through GetMasterChartIndicator.
        /// </summary>
        private ColorButton colorButton_Input1 = new ColorButton();
        /// <summary>
        /// In every thickness combo, item index i stands for line width i + 1, so width 1 is index
        /// 0.
        /// </summary>
        private ComboThickness combo_Input1Thickness = new ComboThickness();

        // Input 2
        private Label label_Input2 = new Label();
        /// <summary>
        /// Row 2 edits the first non-spacer child indicator or, when candle-up is selected, the
        /// candle-down indicator.
        /// </summary>
        private ColorButton colorButton_Input2 = new ColorButton();
        private ComboThickness combo_Input2Thickness = new ComboThickness();

        // Input 3
        private Label label_Input3 = new Label();
        /// <summary>
        /// Row 3 edits the second non-spacer child, found through GetSubIndicator(1).
        /// </summary>
        private ColorButton colorButton_Input3 = new ColorButton();
        private ComboThickness combo_Input3Thickness = new ComboThickness();

        // Input 4
        private Label label_Input4 = new Label();
        /// <summary>
        /// Row 4 edits the third non-spacer child, found through GetSubIndicator(2).
        /// </summary>
        private ColorButton colorButton_Input4 = new ColorButton();
        private ComboThickness combo_Input4Thickness = new ComboThickness();

        // Input 5
        private Label label_Input5 = new Label();
        /// <summary>
        /// Row 5 edits the fourth non-spacer child, found through GetSubIndicator(3). Later
        /// children have no row.
        /// </summary>
        private ColorButton colorButton_Input5 = new ColorButton();
        private ComboThickness combo_Input5Thickness = new ComboThickness();

        private ColumnHeader columnHeader_Name = new ColumnHeader();
        private ColumnHeader columnHeader_Input = new ColumnHeader();
        private ColumnHeader columnHeader_Fontface = new ColumnHeader();
        /// <summary>
        /// Shared by the hover handlers of labels 2 to 5 to show an unshortened child name.
        /// </summary>
        private ToolTip mToolTip = new ToolTip();
        
        /// <summary>
        /// Construction order matters. Controls are added before InitializeComponent so that
        /// CopyLayoutFromParent can walk them. The list is filled only after its event handlers are
        /// attached, so the first refresh and selection go through the same handlers as user
        /// actions.
        /// </summary>
        public IndicatorGroupTabPage(VPModel.View v, EIndicatorGroupType type, HelpProvider h, TabPage page)
        {
            mView = v;
            mType = type;

            mHelpProvider = h;
            Utility.Utility.SetToolTipStyle(mToolTip, false);

            mParent = page;

            // AddControls must come first, because CopyLayoutFromParent at the end of
            // InitializeComponent iterates Controls.
            AddControls();
            InitializeComponent();
            // Needs the handlers and columns set up by InitializeComponent.
            InitializeIndicatorsListView();

            UseVisualStyleBackColor = true;
        }

        /// <summary>
        /// Re-reads color, width and visibility for the items already listed and rebuilds the
        /// right-hand rows. It neither adds nor removes items, which only
        /// InitializeIndicatorsListView does.
        /// </summary>
        public void ReloadIndicators()
        {
            RefreshListView();
        }

        /// <summary>
        /// Sets the page identity per group type, then places the five rows and the list at fixed
        /// coordinates, which CopyLayoutFromParent may override. A group type missing from the
        /// switch keeps the default Name, Text and TabIndex and gets no help keyword. MovingAverage
        /// and Momentum leave the list enabled, while the other listed groups take Enabled from a
        /// CyriRa.LayoutSuspender flag. Layout is suspended for the whole setup and resumed once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Utility.Utility.SetToolTipStyle(mToolTip, true);

            switch (mType)
            {
                case EIndicatorGroupType.MovingAverage:
                    Name = Durations.GetString(53654);
                    TabIndex = 4;
                    Text = Durations.GetString(9219);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(9137));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    break;
                case EIndicatorGroupType.Momentum:
                    Name = Durations.GetString(53665);
                    TabIndex = 5;
                    Text = Durations.GetString(53692);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(9137));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    break;
                case EIndicatorGroupType.Other:
                    Name = Durations.GetString(53745);
                    TabIndex = 6;
                    Text = Durations.GetString(53762);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(53779));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    listView_Indicators.Enabled = CyriRa.LayoutSuspender.OtherListEnabled;
                    break;
                case EIndicatorGroupType.Volatility:
                    Name = Durations.GetString(53838);
                    TabIndex = 7;
                    Text = Durations.GetString(53849);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(53868));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    listView_Indicators.Enabled = CyriRa.LayoutSuspender.BandsListEnabled;
                    break;
                case EIndicatorGroupType.BWCharting:
                    Name = Durations.GetString(53929);
                    TabIndex = 8;
                    Text = Durations.GetString(53950);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(53971));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    listView_Indicators.Enabled = CyriRa.LayoutSuspender.BWChartingListEnabled;
                    break;
                case EIndicatorGroupType.Oscillator:
                    Name = Durations.GetString(54034);
                    TabIndex = 9;
                    Text = Durations.GetString(6253);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(54051));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    listView_Indicators.Enabled = CyriRa.LayoutSuspender.OscillatorListEnabled;
                    break;
                case EIndicatorGroupType.Stochastic:
                    Name = Durations.GetString(54110);
                    TabIndex = 10;
                    Text = Durations.GetString(31035);
                    mHelpProvider.SetHelpKeyword(this, Durations.GetString(54125));
                    mHelpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    listView_Indicators.Enabled = CyriRa.LayoutSuspender.StochasticListEnabled;
                    break;
            }

            Location = new Point(4, 22);
            Size = new Size(608, 387);

            // Input 5
            label_Input5.Location = new Point(413, 387);
            label_Input5.Name = Durations.GetString(9242);
            label_Input5.Size = new Size(180, 13);
            label_Input5.TabIndex = 17;
            label_Input5.Text = Durations.GetString(3170);
            label_Input5.MouseHover += OnMouseHover_Label_5;

            combo_Input5Thickness.DrawMode = DrawMode.OwnerDrawFixed;
            combo_Input5Thickness.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Input5Thickness.FormattingEnabled = true;
            combo_Input5Thickness.Location = new Point(413, 448);
            combo_Input5Thickness.Name = Durations.GetString(9397);
            combo_Input5Thickness.Size = new Size(180, 21);
            combo_Input5Thickness.TabIndex = 20;
            combo_Input5Thickness.DrawItem += OnDrawItem_ComboThickness_5;
            combo_Input5Thickness.SelectionChangeCommitted += OnIndicatorThicknessChanged_ComboBox_5;

            colorButton_Input5.CenterColor = Color.Empty;
            colorButton_Input5.Location = new Point(413, 403);
            colorButton_Input5.Name = Durations.GetString(9430);
            colorButton_Input5.Size = new Size(180, 23);
            colorButton_Input5.TabIndex = 18;
            colorButton_Input5.UseVisualStyleBackColor = true;
            colorButton_Input5.ColorChanged += OnIndicatorColorChanged_ColorButton_5;

            // Input 4
            label_Input4.Location = new Point(413, 294);
            label_Input4.Name = Durations.GetString(9273);
            label_Input4.Size = new Size(180, 13);
            label_Input4.TabIndex = 13;
            label_Input4.Text = Durations.GetString(3170);
            label_Input4.MouseHover += OnMouseHover_Label_4;

            combo_Input4Thickness.DrawMode = DrawMode.OwnerDrawFixed;
            combo_Input4Thickness.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Input4Thickness.FormattingEnabled = true;
            combo_Input4Thickness.Location = new Point(413, 354);
            combo_Input4Thickness.Name = Durations.GetString(9463);
            combo_Input4Thickness.Size = new Size(180, 21);
            combo_Input4Thickness.TabIndex = 16;
            combo_Input4Thickness.DrawItem += OnDrawItem_ComboThickness_4;
            combo_Input4Thickness.SelectionChangeCommitted += OnIndicatorThicknessChanged_ComboBox_4;

            colorButton_Input4.CenterColor = Color.Empty;
            colorButton_Input4.Location = new Point(413, 310);
            colorButton_Input4.Name = Durations.GetString(9496);
            colorButton_Input4.Size = new Size(180, 23);
            colorButton_Input4.TabIndex = 14;
            colorButton_Input4.UseVisualStyleBackColor = true;
            colorButton_Input4.ColorChanged += OnIndicatorColorChanged_ColorButton_4;

            // Input 3
            label_Input3.Location = new Point(413, 202);
            label_Input3.Name = Durations.GetString(9304);
            label_Input3.Size = new Size(180, 13);
            label_Input3.TabIndex = 9;
            label_Input3.Text = Durations.GetString(3170);
            label_Input3.MouseHover += OnMouseHover_Label_3;

            combo_Input3Thickness.DrawMode = DrawMode.OwnerDrawFixed;
            combo_Input3Thickness.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Input3Thickness.FormattingEnabled = true;
            combo_Input3Thickness.Location = new Point(413, 263);
            combo_Input3Thickness.Name = Durations.GetString(9529);
            combo_Input3Thickness.Size = new Size(180, 21);
            combo_Input3Thickness.TabIndex = 12;
            combo_Input3Thickness.DrawItem += OnDrawItem_ComboThickness_3;
            combo_Input3Thickness.SelectionChangeCommitted += OnIndicatorThicknessChanged_ComboBox_3;

            colorButton_Input3.CenterColor = Color.Empty;
            colorButton_Input3.Location = new Point(413, 219);
            colorButton_Input3.Name = Durations.GetString(9562);
            colorButton_Input3.Size = new Size(180, 23);
            colorButton_Input3.TabIndex = 10;
            colorButton_Input3.UseVisualStyleBackColor = true;
            colorButton_Input3.ColorChanged += OnIndicatorColorChanged_ColorButton_3;

            // Input 2
            label_Input2.Location = new Point(413, 110);
            label_Input2.Name = Durations.GetString(9335);
            label_Input2.Size = new Size(180, 13);
            label_Input2.TabIndex = 5;
            label_Input2.Text = Durations.GetString(3170);
            label_Input2.MouseHover += OnMouseHover_Label_2;

            combo_Input2Thickness.DrawMode = DrawMode.OwnerDrawFixed;
            combo_Input2Thickness.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Input2Thickness.FormattingEnabled = true;
            combo_Input2Thickness.Location = new Point(413, 171);
            combo_Input2Thickness.Name = Durations.GetString(9595);
            combo_Input2Thickness.Size = new Size(180, 21);
            combo_Input2Thickness.TabIndex = 8;
            combo_Input2Thickness.DrawItem += OnDrawItem_ComboThickness_2;
            combo_Input2Thickness.SelectionChangeCommitted += OnIndicatorThicknessChanged_ComboBox_2;

            colorButton_Input2.CenterColor = Color.Empty;
            colorButton_Input2.Location = new Point(413, 126);
            colorButton_Input2.Name = Durations.GetString(9628);
            colorButton_Input2.Size = new Size(180, 23);
            colorButton_Input2.TabIndex = 6;
            colorButton_Input2.UseVisualStyleBackColor = true;
            colorButton_Input2.ColorChanged += OnIndicatorColorChanged_ColorButton_2;

            // Input 1
            label_Input1.Location = new Point(413, 17);
            label_Input1.Name = Durations.GetString(9366);
            label_Input1.Size = new Size(180, 13);
            label_Input1.TabIndex = 1;
            label_Input1.Text = Durations.GetString(3170);

            combo_Input1Thickness.DrawMode = DrawMode.OwnerDrawFixed;
            combo_Input1Thickness.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Input1Thickness.FormattingEnabled = true;
            combo_Input1Thickness.Location = new Point(413, 78);
            combo_Input1Thickness.Name = Durations.GetString(9661);
            combo_Input1Thickness.Size = new Size(180, 21);
            combo_Input1Thickness.TabIndex = 4;
            combo_Input1Thickness.DrawItem += OnDrawItem_ComboThickness_1;
            combo_Input1Thickness.SelectionChangeCommitted += OnIndicatorThicknessChanged_ComboBox_1;

            colorButton_Input1.CenterColor = Color.Empty;
            colorButton_Input1.Location = new Point(413, 34);
            colorButton_Input1.Name = Durations.GetString(9694);
            colorButton_Input1.Size = new Size(180, 23);
            colorButton_Input1.TabIndex = 2;
            colorButton_Input1.UseVisualStyleBackColor = true;
            colorButton_Input1.ColorChanged += OnIndicatorColorChanged_ColorButton_1;

            // Indicators list
            listView_Indicators.CheckBoxes = true;
            listView_Indicators.Columns.AddRange(new ColumnHeader[] { columnHeader_Name, columnHeader_Input, columnHeader_Fontface });
            listView_Indicators.FullRowSelect = true;
            listView_Indicators.HideSelection = false;
            listView_Indicators.Location = new Point(14, 18);
            listView_Indicators.Name = Durations.GetString(9727);
            listView_Indicators.OwnerDraw = true;
            listView_Indicators.Size = new Size(386, 449);
            listView_Indicators.Sorting = SortOrder.Ascending;
            listView_Indicators.TabIndex = 0;
            listView_Indicators.UseCompatibleStateImageBehavior = false;
            listView_Indicators.View = System.Windows.Forms.View.Details;
            listView_Indicators.DrawColumnHeader += OnDrawColumnHeader_ListView;
            listView_Indicators.ItemChecked += OnIndicatorStatusChanged;
            listView_Indicators.ItemCheck += OnIndicatorStatusChanged_ListView;
            listView_Indicators.DrawItem += OnDrawItem_ListView;
            listView_Indicators.ItemSelectionChanged += OnListView_ItemSelectionChanged;
            listView_Indicators.SelectedIndexChanged += OnListView_SelectedIndexChanged;
            listView_Indicators.DrawSubItem += OnDrawSubItem_ListView;

            columnHeader_Name.Text = Durations.GetString(3455);
            columnHeader_Name.Width = 334;
            columnHeader_Input.Text = Durations.GetString(3170);
            columnHeader_Input.Width = 85;
            columnHeader_Fontface.Text = Durations.GetString(9742);
            columnHeader_Fontface.Width = 55;
            columnHeader_Fontface.TextAlign = HorizontalAlignment.Center;

            CopyLayoutFromParent();
            ResumeLayout(true);
        }

        /// <summary>
        /// Adds every row control and the list to Controls. CopyLayoutFromParent only moves
        /// controls in this collection, so any new control must also be added here.
        /// </summary>
        private void AddControls()
        {
            Controls.Add(label_Input5);
            Controls.Add(combo_Input5Thickness);
            Controls.Add(colorButton_Input5);
            Controls.Add(label_Input4);
            Controls.Add(combo_Input4Thickness);
            Controls.Add(colorButton_Input4);
            Controls.Add(label_Input3);
            Controls.Add(combo_Input3Thickness);
            Controls.Add(colorButton_Input3);
            Controls.Add(label_Input2);
            Controls.Add(combo_Input2Thickness);
            Controls.Add(colorButton_Input2);
            Controls.Add(label_Input1);
            Controls.Add(combo_Input1Thickness);
            Controls.Add(colorButton_Input1);
            Controls.Add(listView_Indicators);
        }

        // Take position and size from the control with the same name on the parent page
        private void CopyLayoutFromParent()
        {
            // A match by Name in mParent.Controls copies Left, Top and Size. With no match, the
            // control keeps the coordinates set in InitializeComponent.
            foreach (Control c in Controls)
            {
                // the names are hidden strings (read empty), so no control of the template is found by them
                if (mParent.Controls[c.Name] == null) continue;
                c.Left = mParent.Controls[c.Name].Left;
                c.Top = mParent.Controls[c.Name].Top;
                c.Size = mParent.Controls[c.Name].Size;
            }
        }

        /// <summary>
        /// Builds the list once. It filters the chart's indicators, orders them by display name,
        /// adds one item per indicator and refreshes texts and checks. It then selects the first
        /// item unless every item is locked, and otherwise disables all row controls.
        /// </summary>
        private void InitializeIndicatorsListView()
        {
            listView_Indicators.Items.Clear();

            int lockedCount = 0;
            // Keyed by display name, so items are added in alphabetical order. Two indicators with
            // the same display name make SortedList.Add throw ArgumentException, so names must be
            // unique within a group.
            SortedList<string, ChartIndicator> indicators = new SortedList<string, ChartIndicator>();

            foreach (ChartIndicator indic in mView.Chart.ChartIndicators.Values)
            {
                // Only valid top-level indicators are listed. Child indicators appear as rows 2 to
                // 5 of their parent instead.
                if (!indic.Indicator.IsValid || indic.Indicator.ParentIndicator != null)
                    continue;

                // Indicators of other groups and those that are not allowed are skipped here.
                if (indic.Indicator.GroupType != mType || !indic.Indicator.IsAllowed)
                    continue;

                // These types never get an item of their own. Candle-down, for example, is edited
                // through the candle-up item.
                switch (indic.Indicator.IndicatorType)
                {
                    case EIndicatorType.None:
                    case EIndicatorType.Close:
                    case EIndicatorType.CandleDown:
                    case EIndicatorType.Auxiliary1:
                    case EIndicatorType.Auxiliary2:
                    case EIndicatorType.Auxiliary3:
                        continue;
                }

                // Volume is listed only when futures, stocks or forex is available. Open interest
                // below needs futures specifically.
                if (indic.Indicator.IndicatorType == EIndicatorType.Volume
                    && !AppMgr.Instance.IsFutureAvailable() && !AppMgr.Instance.IsStockAvailable() && !AppMgr.Instance.IsForexAvailable())
                    continue;

                if (indic.Indicator.IndicatorType == EIndicatorType.OpenInterest && !AppMgr.Instance.IsFutureAvailable())
                    continue;

                string name;
                // Three types get a display name from UiResources. All others use their Name with
                // line breaks turned into spaces, so a multi-line name fits one row.
                switch (indic.Indicator.IndicatorType)
                {
                    case EIndicatorType.PHigh:
                        name = UiResources.PredictedHigh;
                        break;
                    case EIndicatorType.PLow:
                        name = UiResources.PredictedLow;
                        break;
                    case EIndicatorType.CandleUp:
                        name = UiResources.CandleBarDisplayName;
                        break;
                    default:
                        name = indic.Indicator.Name.Replace('\n', ' ');
                        break;
                }

                indicators.Add(name, indic);
            }

            foreach (KeyValuePair<string, ChartIndicator> pair in indicators)
            {
                ListViewItem item = listView_Indicators.Items.Add(pair.Key);
                item.SubItems.Add(string.Empty);
                item.SubItems.Add(string.Empty);
                // The Tag link is what every handler relies on to find the model object for an
                // item.
                item.Tag = pair.Value;

                // A locked item is grayed and counted so that the first-item selection below can
                // be skipped when nothing is usable.
                if (!pair.Value.Indicator.IsAllowed)
                {
                    item.ForeColor = SystemColors.GrayText;
                    lockedCount++;
                }

                // Open interest is also locked when the view's contract has no open interest.
                if (pair.Value.Indicator.IndicatorType == EIndicatorType.OpenInterest)
                {
                    if (!mView.Contract.HasOpenInterest)
                    {
                        item.ForeColor = SystemColors.GrayText;
                        lockedCount++;
                    }
                }
            }

            // Fills the color and width columns and the check states before the selection
            // decision.
            RefreshListView();

            // Example: 4 items with 1 locked selects Items[0]. With 2 items both locked, or with
            // no items, the code falls through and disables every row control.
            if (listView_Indicators.Items.Count != 0 && listView_Indicators.Items.Count != lockedCount)
            {
                listView_Indicators.Items[0].Selected = true;
                return;
            }

            ConfigureColorAndThicknessLabel(false);
        }

        /// <summary>
        /// BeginUpdate and EndUpdate bracket the per-item updates so the list repaints once.
        /// </summary>
        private void RefreshListView()
        {
            listView_Indicators.BeginUpdate();

            foreach (ListViewItem item in listView_Indicators.Items)
            {
                UpdateListViewText(item);
            }

            // Direct call so that the right-hand rows are rebuilt from the refreshed model even
            // when the selection has not changed.
            OnListView_SelectedIndexChanged(listView_Indicators, EventArgs.Empty);
            listView_Indicators.EndUpdate();
        }

        /// <summary>
        /// Enables or disables all fifteen row controls together. Visibility is handled separately
        /// in OnListView_SelectedIndexChanged.
        /// </summary>
        private void ConfigureColorAndThicknessLabel(bool needUpdateValue)
        {
            label_Input1.Enabled = needUpdateValue;
            label_Input2.Enabled = needUpdateValue;
            label_Input3.Enabled = needUpdateValue;
            label_Input4.Enabled = needUpdateValue;
            label_Input5.Enabled = needUpdateValue;

            colorButton_Input1.Enabled = needUpdateValue;
            colorButton_Input2.Enabled = needUpdateValue;
            colorButton_Input3.Enabled = needUpdateValue;
            colorButton_Input4.Enabled = needUpdateValue;
            colorButton_Input5.Enabled = needUpdateValue;

            combo_Input1Thickness.Enabled = needUpdateValue;
            combo_Input2Thickness.Enabled = needUpdateValue;
            combo_Input3Thickness.Enabled = needUpdateValue;
            combo_Input4Thickness.Enabled = needUpdateValue;
            combo_Input5Thickness.Enabled = needUpdateValue;
        }

        /// <summary>
        /// Returns the first selected item's ChartIndicator, or null when nothing is selected.
        /// </summary>
        private ChartIndicator GetMasterChartIndicator()
        {
            if (listView_Indicators.SelectedItems.Count > 0)
            {
                return listView_Indicators.SelectedItems[0].Tag as ChartIndicator;
            }

            return null;
        }

        // Sub-indicator of the selected indicator, by its position among those shown (spacers skipped)
        private ChartIndicator GetSubIndicator(int index)
        {
            // Requires a selected item. It walks ChildIndicators in their own order and skips
            // spacers, which is the order OnListView_SelectedIndexChanged uses to fill rows, so
            // index 0 maps to row 2. Example: children Spacer, A, B with index 1 return B's
            // ChartIndicator, looked up by type. An index past the last non-spacer child gives
            // null.
            foreach (Indicator sub in GetMasterChartIndicator().Indicator.ChildIndicators.Values)
            {
                if (sub.IndicatorType == EIndicatorType.Spacer)
                    continue;

                if (index == 0)
                {
                    return mView.Chart.ChartIndicators[sub.IndicatorType];
                }

                index--;
            }

            return null;
        }

        // Shorten the text with an ellipsis until it fits the label
        private void FitTextToLabel(Label label)
        {
            // Measures with a Graphics created from the label, using the label's own Font.
            Graphics g = label.CreateGraphics();
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            SizeF size = g.MeasureString(label.Text, label.Font);
            double width = size.Width;

            // Text wider than label.Width - 1 gets the suffix from Durations.GetString(54226). The
            // loop then drops the last four characters, re-adds the suffix and measures again
            // until the text fits within label.Width - 6. Example: on a 180-pixel label, trimming
            // stops once the text measures 174 or less.
            if (label.Width - 1 < width)
            {
                label.Text = label.Text + Durations.GetString(54226);
                size = g.MeasureString(label.Text, label.Font);
                width = size.Width;

                while (label.Width - 6 < width)
                {
                    label.Text = label.Text.Remove(label.Text.Length - 4);
                    label.Text = label.Text + Durations.GetString(54226);
                    size = g.MeasureString(label.Text, label.Font);
                    width = size.Width;
                }
            }
            // Releases the Graphics created at the top of this call.
            g.Dispose();
        }

        private void UpdateListViewText(ListViewItem item)
        {
            // Items without a ChartIndicator in Tag are left unchanged.
            ChartIndicator indic = item.Tag as ChartIndicator;
            if (indic == null)
            {
                return;
            }

            string colorText = UI.GetColorName(Color.FromArgb(indic.Color));

            // The candle-up item stands for both candle directions. Candle-down's width is forced
            // to candle-up's, the color column shows both color names through the format string,
            // and combo 2 follows combo 1's index when it has items.
            if (indic.Indicator.IndicatorType == EIndicatorType.CandleUp)
            {
                ChartIndicator candle = mView.Chart.ChartIndicators[EIndicatorType.CandleDown];
                candle.LineWidth = indic.LineWidth;

                string candleColorText = UI.GetColorName(Color.FromArgb(candle.Color));
                colorText = string.Format(Durations.GetString(54233), colorText, candleColorText);

                if (0 < combo_Input2Thickness.Items.Count)
                {
                    combo_Input2Thickness.SelectedIndex = combo_Input1Thickness.SelectedIndex;
                }
            }

            // Column 1 shows color names and column 2 the width number, while the check box
            // mirrors IsVisible.
            item.SubItems[1].Text = colorText;
            item.SubItems[2].Text = indic.LineWidth.ToString();
            item.Checked = indic.IsVisible;
        }

        /// <summary>
        /// When an item becomes selected, its row controls are enabled only if its indicator is
        /// allowed. A deselection leaves them as they are.
        /// </summary>
        void OnListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.Item.Selected)
            {
                ChartIndicator indic = e.Item.Tag as ChartIndicator;
                if (indic != null)
                {
                    ConfigureColorAndThicknessLabel(indic.Indicator.IsAllowed);
                }
            }
        }

        /// <summary>
        /// Hides all rows first, then shows them only when exactly one item is selected. With none
        /// or several selected, the right-hand panel stays empty.
        /// </summary>
        void OnListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                label_Input1.Visible = false;
                label_Input2.Visible = false;
                label_Input3.Visible = false;
                label_Input4.Visible = false;
                label_Input5.Visible = false;

                colorButton_Input1.Visible = false;
                colorButton_Input2.Visible = false;
                colorButton_Input3.Visible = false;
                colorButton_Input4.Visible = false;
                colorButton_Input5.Visible = false;

                combo_Input1Thickness.Visible = false;
                combo_Input2Thickness.Visible = false;
                combo_Input3Thickness.Visible = false;
                combo_Input4Thickness.Visible = false;
                combo_Input5Thickness.Visible = false;

                if (listView_Indicators.SelectedItems.Count == 0)
                    return;

                if (listView_Indicators.SelectedItems.Count == 1)
                {
                    ChartIndicator indic = listView_Indicators.SelectedItems[0].Tag as ChartIndicator;

                    label_Input1.Visible = true;
                    colorButton_Input1.Visible = true;

                    // Two specific indicator names are shown under replacement captions, and all
                    // others under their Name.
                    string caption = indic.Indicator.Name;
                    if (indic.Indicator.Name == Durations.GetString(54182))
                    {
                        caption = Durations.GetString(54195);
                    }
                    if (indic.Indicator.Name == Durations.GetString(54206))
                    {
                        caption = Durations.GetString(54217);
                    }

                    label_Input1.Text = caption;
                    FitTextToLabel(label_Input1);

                    colorButton_Input1.CenterColor = Color.FromArgb(indic.Color);
                    // FillItems gets LineWidth - 1 as the index to select, so width 3 selects
                    // index 2.
                    combo_Input1Thickness.FillItems(colorButton_Input1.CenterColor, indic.LineWidth - 1);
                    combo_Input1Thickness.Visible = true;
                    colorButton_Input1.Refresh();

                    ChartIndicator master = GetMasterChartIndicator();

                    // Candle-up and childless indicators fill no child rows. For candle-up, row 2
                    // shows candle-down with candle-up's width and a disabled combo, since
                    // UpdateListViewText keeps the two widths equal.
                    if (indic.Indicator.IndicatorType == EIndicatorType.CandleUp || master.Indicator.ChildIndicators.Count == 0)
                    {
                        if (indic.Indicator.IndicatorType == EIndicatorType.CandleUp)
                        {
                            ChartIndicator candle = mView.Chart.ChartIndicators[EIndicatorType.CandleDown];

                            label_Input2.Text = candle.Indicator.Name;
                            colorButton_Input2.CenterColor = Color.FromArgb(candle.Color);
                            FitTextToLabel(label_Input2);

                            label_Input2.Visible = true;
                            colorButton_Input2.Visible = true;
                            colorButton_Input2.Refresh();

                            combo_Input2Thickness.FillItems(colorButton_Input2.CenterColor, indic.LineWidth - 1);
                            combo_Input2Thickness.Visible = true;
                            combo_Input2Thickness.Enabled = false;
                        }
                    }
                    else
                    {
                        // Counts rows, starting at row 1. The first non-spacer child raises it to
                        // 2. Children past the fourth non-spacer one reach no case and stay
                        // hidden.
                        int input = 1;

                        foreach (Indicator sub in master.Indicator.ChildIndicators.Values)
                        {
                            ChartIndicator subIndic = mView.Chart.ChartIndicators[sub.IndicatorType];

                            if (subIndic.Indicator.IndicatorType == EIndicatorType.Spacer)
                                continue;

                            // The parent's Name inside a child's name is replaced by the parent's
                            // Heading. Signal lines and histograms keep their full name.
                            string name = subIndic.Indicator.Name.Replace(subIndic.Indicator.ParentIndicator.Name, subIndic.Indicator.ParentIndicator.Heading);
                            if (sub.IndicatorType == EIndicatorType.SignalLine || sub.IndicatorType == EIndicatorType.Histogram)
                            {
                                name = subIndic.Indicator.Name;
                            }

                            input++;

                            switch (input)
                            {
                                case 2:
                                    label_Input2.Text = name;
                                    FitTextToLabel(label_Input2);
                                    label_Input2.Visible = true;
                                    colorButton_Input2.Visible = true;
                                    combo_Input2Thickness.Visible = true;
                                    colorButton_Input2.CenterColor = Color.FromArgb(subIndic.Color);
                                    combo_Input2Thickness.FillItems(colorButton_Input2.CenterColor, subIndic.LineWidth - 1);
                                    colorButton_Input2.Refresh();
                                    break;
                                case 3:
                                    label_Input3.Text = name;
                                    FitTextToLabel(label_Input3);
                                    label_Input3.Visible = true;
                                    colorButton_Input3.Visible = true;
                                    combo_Input3Thickness.Visible = true;
                                    colorButton_Input3.CenterColor = Color.FromArgb(subIndic.Color);
                                    combo_Input3Thickness.FillItems(colorButton_Input3.CenterColor, subIndic.LineWidth - 1);
                                    colorButton_Input3.Refresh();
                                    break;
                                case 4:
                                    label_Input4.Text = name;
                                    FitTextToLabel(label_Input4);
                                    label_Input4.Visible = true;
                                    colorButton_Input4.Visible = true;
                                    combo_Input4Thickness.Visible = true;
                                    colorButton_Input4.CenterColor = Color.FromArgb(subIndic.Color);
                                    combo_Input4Thickness.FillItems(colorButton_Input4.CenterColor, subIndic.LineWidth - 1);
                                    colorButton_Input4.Refresh();
                                    break;
                                case 5:
                                    label_Input5.Text = name;
                                    FitTextToLabel(label_Input5);
                                    label_Input5.Visible = true;
                                    colorButton_Input5.Visible = true;
                                    combo_Input5Thickness.Visible = true;
                                    colorButton_Input5.CenterColor = Color.FromArgb(subIndic.Color);
                                    combo_Input5Thickness.FillItems(colorButton_Input5.CenterColor, subIndic.LineWidth - 1);
                                    colorButton_Input5.Refresh();
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to the form two levels up. The cast throws if that grandparent is not
                // a Form.
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Cancels any check change on an item whose indicator is not allowed by restoring the
        /// current value. Every item must have a ChartIndicator Tag.
        /// </summary>
        void OnIndicatorStatusChanged_ListView(object sender, ItemCheckEventArgs e)
        {
            ChartIndicator indic = listView_Indicators.Items[e.Index].Tag as ChartIndicator;

            if (!indic.Indicator.IsAllowed)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Writes the new check state to IsVisible.
        /// </summary>
        void OnIndicatorStatusChanged(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                ChartIndicator indic = e.Item.Tag as ChartIndicator;

                indic.IsVisible = e.Item.Checked;

                // Any check change on the candle-up item also switches a CandleSticks bar style to
                // Bars.
                if (EIndicatorType.CandleUp == indic.Indicator.IndicatorType)
                {
                    if (mView.Chart.BarStyle == EBarStyle.CandleSticks)
                    {
                        mView.Chart.BarStyle = EBarStyle.Bars;
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// The whole item is drawn by default only when its indicator's Id equals Guid.Empty.
        /// Otherwise drawing is left to OnDrawSubItem_ListView.
        /// </summary>
        void OnDrawItem_ListView(object sender, DrawListViewItemEventArgs e)
        {
            try
            {
                if ((e.Item.Tag as ChartIndicator).Indicator.Id == Guid.Empty)
                {
                    e.DrawDefault = true;
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Headers use default drawing, which has to be requested because OwnerDraw is on.
        /// </summary>
        void OnDrawColumnHeader_ListView(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            try
            {
                e.DrawDefault = true;
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Columns 1 and 2 use default drawing. Column 0 is painted here: a highlight fill and
        /// highlight text when selected, otherwise black text on the default background. Because
        /// the sub-item's ForeColor is assigned on every paint, this overwrites the GrayText given
        /// to locked items in that column.
        /// </summary>
        void OnDrawSubItem_ListView(object sender, DrawListViewSubItemEventArgs e)
        {
            try
            {
                e.DrawDefault = true;

                if (e.ColumnIndex == 0)
                {
                    e.DrawDefault = false;

                    if (IsItemSelected(e.Item))
                    {
                        using (SolidBrush highlightBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight)))
                            e.Graphics.FillRectangle(highlightBrush, e.Bounds);
                        e.SubItem.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
                    }
                    else
                    {
                        e.SubItem.ForeColor = Color.FromKnownColor(KnownColor.Black);
                        e.DrawBackground();
                    }

                    e.DrawText(TextFormatFlags.LeftAndRightPadding);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Compares by reference against each item in the current selection.
        /// </summary>
        private bool IsItemSelected(ListViewItem item)
        {
            foreach (ListViewItem selected in listView_Indicators.SelectedItems)
            {
                if (item == selected)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each combo draw handler forwards to the combo's own OnDrawItem, which supplies the item
        /// drawing that DrawMode.OwnerDrawFixed requires.
        /// </summary>
        void OnDrawItem_ComboThickness_1(object sender, DrawItemEventArgs e)
        {
            try
            {
                combo_Input1Thickness.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }
        void OnDrawItem_ComboThickness_2(object sender, DrawItemEventArgs e)
        {
            try
            {
                combo_Input2Thickness.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnDrawItem_ComboThickness_3(object sender, DrawItemEventArgs e)
        {
            try
            {
                combo_Input3Thickness.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnDrawItem_ComboThickness_4(object sender, DrawItemEventArgs e)
        {
            try
            {
                combo_Input4Thickness.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnDrawItem_ComboThickness_5(object sender, DrawItemEventArgs e)
        {
            try
            {
                combo_Input5Thickness.OnDrawItem(sender, e);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Stores width as index + 1 on the selected indicator. The row refresh then, for
        /// candle-up, also carries the width to candle-down and to combo 2.
        /// </summary>
        void OnIndicatorThicknessChanged_ComboBox_1(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetMasterChartIndicator();
                if (indic != null)
                {
                    indic.LineWidth = combo_Input1Thickness.SelectedIndex + 1;
                    UpdateListViewText(listView_Indicators.SelectedItems[0]);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Rows 2 to 5 write only to the matching child. The list row is not refreshed because its
        /// columns show the parent alone, and for candle-up combo 2 is disabled.
        /// </summary>
        void OnIndicatorThicknessChanged_ComboBox_2(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(0);
                if (indic == null)
                {
                    return;
                }

                indic.LineWidth = combo_Input2Thickness.SelectedIndex + 1;
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Same as row 2, for the second non-spacer child.
        /// </summary>
        void OnIndicatorThicknessChanged_ComboBox_3(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(1);
                if (indic == null)
                {
                    return;
                }

                indic.LineWidth = combo_Input3Thickness.SelectedIndex + 1;
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Same as row 2, for the third non-spacer child.
        /// </summary>
        void OnIndicatorThicknessChanged_ComboBox_4(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(2);
                if (indic == null)
                {
                    return;
                }

                indic.LineWidth = combo_Input4Thickness.SelectedIndex + 1;
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Same as row 2, for the fourth non-spacer child.
        /// </summary>
        void OnIndicatorThicknessChanged_ComboBox_5(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(3);
                if (indic == null)
                {
                    return;
                }

                indic.LineWidth = combo_Input5Thickness.SelectedIndex + 1;
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Stores the color as an ARGB int and refills combo 1 so its samples use the new color
        /// with the current width still selected. It then updates the row's color text.
        /// </summary>
        void OnIndicatorColorChanged_ColorButton_1(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetMasterChartIndicator();
                if (indic == null)
                {
                    return;
                }

                indic.Color = colorButton_Input1.CenterColor.ToArgb();
                combo_Input1Thickness.FillItems(colorButton_Input1.CenterColor, indic.LineWidth - 1);

                UpdateListViewText(listView_Indicators.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Requires a selected item. For candle-up, row 2 edits candle-down and the row is
        /// refreshed to show both colors; otherwise it edits the first non-spacer child.
        /// </summary>
        void OnIndicatorColorChanged_ColorButton_2(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetMasterChartIndicator();
                if (EIndicatorType.CandleUp == indic.Indicator.IndicatorType)
                {
                    indic = mView.Chart.ChartIndicators[EIndicatorType.CandleDown];
                }
                else
                {
                    indic = GetSubIndicator(0);
                }

                if (indic != null)
                {
                    indic.Color = colorButton_Input2.CenterColor.ToArgb();
                    combo_Input2Thickness.FillItems(colorButton_Input2.CenterColor, indic.LineWidth - 1);

                    UpdateListViewText(listView_Indicators.SelectedItems[0]);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Rows 3 to 5 change only the child's color and refill their own combo. The list row is
        /// left untouched.
        /// </summary>
        void OnIndicatorColorChanged_ColorButton_3(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(1);
                if (indic == null)
                {
                    return;
                }

                indic.Color = colorButton_Input3.CenterColor.ToArgb();
                combo_Input3Thickness.FillItems(colorButton_Input3.CenterColor, indic.LineWidth - 1);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnIndicatorColorChanged_ColorButton_4(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(2);
                if (indic == null)
                {
                    return;
                }

                indic.Color = colorButton_Input4.CenterColor.ToArgb();
                combo_Input4Thickness.FillItems(colorButton_Input4.CenterColor, indic.LineWidth - 1);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnIndicatorColorChanged_ColorButton_5(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator indic = GetSubIndicator(3);
                if (indic == null)
                {
                    return;
                }

                indic.Color = colorButton_Input5.CenterColor.ToArgb();
                combo_Input5Thickness.FillItems(colorButton_Input5.CenterColor, indic.LineWidth - 1);
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        // Shortened labels show their full name as a tooltip
        void OnMouseHover_Label_2(object sender, EventArgs e)
        {
            try
            {
                // A label counts as shortened when its text ends with the suffix FitTextToLabel
                // appends. The tooltip shows the child's raw Name, not the Heading-substituted
                // caption.
                if (label_Input2.Text.EndsWith(Durations.GetString(54226)))
                {
                    mToolTip.SetToolTip(label_Input2, GetSubIndicator(0).Indicator.Name);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnMouseHover_Label_3(object sender, EventArgs e)
        {
            try
            {
                // Same check as row 2, for the second non-spacer child.
                if (label_Input3.Text.EndsWith(Durations.GetString(54226)))
                {
                    mToolTip.SetToolTip(label_Input3, GetSubIndicator(1).Indicator.Name);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        void OnMouseHover_Label_4(object sender, EventArgs e)
        {
            try
            {
                // Same check as row 2, for the third non-spacer child.
                if (label_Input4.Text.EndsWith(Durations.GetString(54226)))
                {
                    mToolTip.SetToolTip(label_Input4, GetSubIndicator(2).Indicator.Name);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }

        /// <summary>
        /// Row 1's label has no hover handler, so a shortened row-1 caption gets no tooltip.
        /// </summary>
        void OnMouseHover_Label_5(object sender, EventArgs e)
        {
            try
            {
                if (label_Input5.Text.EndsWith(Durations.GetString(54226)))
                {
                    mToolTip.SetToolTip(label_Input5, GetSubIndicator(3).Indicator.Name);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError((Form)Parent.Parent, ex);
            }
        }
    }
}
