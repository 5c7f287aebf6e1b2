/*
 * Dialog for editing the display properties of one model view: background color, data display
 * range, indicator options, and one extra tab per licensed indicator group. The constructor builds
 * the controls and adds the group tabs. RestoreSelectedTab fills the controls from the view and
 * the application state, then reopens the tab saved in user settings. SaveSelectedTab writes the
 * current tab index back to those settings. RefreshControlStates is the shared step that reads the
 * view's current values and decides which buttons may be used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;
using CyriRa.Properties;
using CyriRaMgr;
using VPModel;
using VPUI;

namespace CyriRa
    {
    public partial class FormGridProps : Form
        {
        /// <summary>
        /// The view being edited. It is set once in the constructor and exposed through the View
        /// property, which the other methods read from.
        /// </summary>
        private readonly VPModel.View modelView;
        private ApplyProperties applyProperties;
        private IContainer components;
        private Label captionLabel;
        private Button okButton;
        private HelpProvider helpProvider;
        private ErrorProvider errorProvider;
        private Button cancelButton;
        private TabControl tabControl;
        private TabPage gridTab;
        private ColorButton centerColorButton;
        private Button resetButton;
        private Button defaultsButton;
        private DisplayRange displayRange;
        private GroupBox gridGroup;
        private Button applyToAllButton;
        private ToolTip toolTip;
        private TabPage gridTabPage;
        private GroupBox indicatorVisibilityGroup;
        private CheckBox indicatorOption9;
        private CheckBox indicatorOption8;
        private CheckBox indicatorOption7;
        private CheckBox indicatorOption36;
        private CheckBox indicatorOption35;
        private CheckBox indicatorOption34;
        private GroupBox rangeGroup;
        private CheckBox fixedRangeCheck;
        private CheckBox autoRangeCheck;
        private CheckBox indicatorOption5;
        private GroupBox styleGroup;
        private CheckBox boldStyleCheck;
        private CheckBox indicatorOption3;
        private CheckBox indicatorOption2;
        private CheckBox dashedLineCheck;
        private CheckBox indicatorOption14;
        private CheckBox indicatorOption13;
        private CheckBox gradientCheck;
        private CheckBox highlightCheck;
        private CheckBox indicatorOption30;
        private CheckBox indicatorOption29;
        private CheckBox indicatorOption28;
        private CheckBox gridCheck;
        private CheckBox indicatorOption26;
        private CheckBox indicatorOption16;
        private UltraListBar indicatorListBar;
        private UltraDropDownButton addIndicatorDropDown;
        private UltraPopupControlContainer dropDownContainer;
        private TabPage thicknessTab;
        private ListView thicknessListView;
        private ColumnHeader thicknessNameHeader;
        private Label thicknessHeaderLabel;
        private ComboThickness firstThicknessCombo;
        private ColorButton firstColorButton;
        private Label firstThicknessLabel;
        private Label firstColorLabel;
        private ComboThickness secondThicknessCombo;
        private ColorButton secondColorButton;
        private Label secondThicknessLabel;
        private Label secondColorLabel;
        private ComboThickness thirdThicknessCombo;
        private ColorButton thirdColorButton;
        private Label thirdThicknessLabel;
        private Label thirdColorLabel;
        private ComboThickness fourthThicknessCombo;
        private ColorButton fourthColorButton;
        private Label fourthThicknessLabel;
        private Label fourthColorLabel;
        private ComboThickness fifthThicknessCombo;
        private ColorButton fifthColorButton;
        private ListView colorListView;
        private ColumnHeader colorNameHeader;
        private ColumnHeader colorValueHeader;
        private ColumnHeader colorUsageHeader;
        private Label colorHeaderLabel;
        private GroupBox gridOptionsGroup;
        private CheckBox indicatorOption67;
        private CheckBox indicatorOption17;
        private CheckBox indicatorOption20;
        private CheckBox gridFontCheck;
        private CheckBox gridAutoScaleCheck;

        public FormGridProps(VPModel.View view)
            {
            modelView = view;
            InitializeComponent();

            toolTip.Active = false;
            // The tab at index 2 is detached from the tab control before any group tabs are added,
            // so it never shows by itself. Each TabGridIndicator receives that same page instance.
            TabPage TabIndAxis = tabControl.TabPages[2];
            tabControl.TabPages.RemoveAt(2);
            displayRange.ProductTitle = CyriRaMgr.AppMgr.Instance.GetProductTitle();
            helpProvider.HelpNamespace = FormMain.HelpFileName;
            // Tabs follow the enum's declaration order. A group that is not licensed gets no tab,
            // so the tab count can differ between installations.
            foreach (EIndicatorGroupType eGroupType in Enum.GetValues(typeof(EIndicatorGroupType)))
                {
                    {
                    if (AppMgr.IsIndicatorGroupLicensed(eGroupType, false))
                        tabControl.TabPages.Add(new TabGridIndicator(view, eGroupType, helpProvider, TabIndAxis));
                    }
                }
            }

        public VPModel.View View
            {
            get { return modelView; }
            }


        /// <summary>
        /// Controls are refreshed before the saved index is applied, so the tab that opens already
        /// shows the view's values. Any exception from either step is reported through UI.ShowError
        /// instead of propagating out of the handler.
        /// </summary>
        private void RestoreSelectedTab(object sender, EventArgs e)
            {
            try
                {
                RefreshControlStates();
                tabControl.SelectedIndex = Settings.Default.HRPropertiesTab;
                }
            catch (Exception err)
                {
                UI.ShowError(this, err);
                }
            }


        /// <summary>
        /// Stores the plain index rather than a tab identity, so the restored tab depends on the
        /// tabs being built in the same order next time.
        /// </summary>
        private void SaveSelectedTab(object sender, EventArgs e)
            {
            Settings.Default.HRPropertiesTab = tabControl.SelectedIndex;
            }
        private void RefreshControlStates()
            {
            // A BackColor of 0 is treated as "no color" and mapped to Color.Empty. Any other value
            // is read as a packed 32-bit ARGB integer.
            if (View.BackColor != 0)
                centerColorButton.CenterColor = Color.FromArgb(View.BackColor);
            else
                centerColorButton.CenterColor = Color.Empty;
            displayRange.InitializeControl(View, AppMgr.VPProperties.DataDisplayRange);
            BindIndicatorOptions();
            // Apply-to-all needs at least two MDI children and no running background work, and
            // then also another view of the same kind. For example, a single open child disables
            // the button without calling HasSameKindOtherViews.
            if (FormMain.Instance.MdiChildren.Length > 1 && BackgroundTaskList.Instance.IsBusy == false)
                applyToAllButton.Enabled = FormMain.Instance.HasSameKindOtherViews();
            else
                applyToAllButton.Enabled = false;
            // Adding indicators is blocked whenever the background task list reports work in
            // progress.
            if (BackgroundTaskList.Instance.IsBusy == false)
                addIndicatorDropDown.Enabled = true;
            else
                addIndicatorDropDown.Enabled = false;
            }
        }
    }
