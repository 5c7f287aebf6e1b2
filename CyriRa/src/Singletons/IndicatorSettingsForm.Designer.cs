using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;
using VPUI;

namespace Singletons
{
	// The chart properties dialog's controls, made from the fields the other pieces use: the options tab (display range,
	// labels, title, scale, grid), the colours tab (the indicator list), the style tab that IndicatorGroupTabPage copies
	// (index 2, removed when built), the trend-lines tab (index 3, kept last), the buttons and the defaults bar, with the
	// handlers the pieces define wired to the controls they read.
	internal sealed partial class IndicatorSettingsForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.settingsGroupBox = new GroupBox();
			this.displayGroupBox = new GroupBox();
			this.nameColumnHeader = new ColumnHeader();
			this.valueColumnHeader = new ColumnHeader();
			this.browseButton = new Button();
			this.styleTabPage = new TabPage();
			this.statusLabel = new Label();
			this.indicatorList = new ListView();
			this.styleNameColumnHeader = new ColumnHeader();
			this.chartTabs = new TabControl();
			this.colorTabPage = new TabPage();
			this.colorNameColumnHeader = new ColumnHeader();
			this.errorProvider = new ErrorProvider(this.components);
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.helpProvider = new HelpProvider();
			this.colorValueColumnHeader = new ColumnHeader();
			this.lineThicknessCombo = new ComboThickness();
			this.centerColorButton2 = new ColorButton();
			this.optionsTabPage = new TabPage();
			this.labelOptionsGroupBox = new GroupBox();
			this.showLabelsCheckBox = new CheckBox();
			this.showValuesCheckBox = new CheckBox();
			this.showNamesCheckBox = new CheckBox();
			this.showLegendCheckBox = new CheckBox();
			this.positionGroupBox = new GroupBox();
			this.positionTopRadio = new RadioButton();
			this.positionBottomRadio = new RadioButton();
			this.positionCenterRadio = new RadioButton();
			this.centerColorButton = new ColorButton();
			this.labelSampleLabel = new Label();
			this.resetButton = new Button();
			this.toolTip = new ToolTip(this.components);
			this.displayRange = new DisplayRange();
			this.futureCheckBox = new CheckBox();
			this.showAxisCheckBox = new CheckBox();
			this.axisLeftRadio = new RadioButton();
			this.showTicksCheckBox = new CheckBox();
			this.axisRightRadio = new RadioButton();
			this.axisBothRadio = new RadioButton();
			this.scaleGroupBox = new GroupBox();
			this.gridGroupBox = new GroupBox();
			this.gridHorizontalCheckBox = new CheckBox();
			this.gridVerticalCheckBox = new CheckBox();
			this.gridDashedCheckBox = new CheckBox();
			this.scaleLinearRadio = new RadioButton();
			this.scaleLogRadio = new RadioButton();
			this.scalePercentRadio = new RadioButton();
			this.scaleReverseRadio = new RadioButton();
			this.autoScaleCheckBox = new CheckBox();
			this.includeZeroCheckBox = new CheckBox();
			this.logScaleCheckBox = new CheckBox();
			this.editTrendLinesButton = new Button();
			this.trendLineVisibleCheckBox = new CheckBox();
			this.trendLineAddButton = new Button();
			this.trendLineSolidRadio = new RadioButton();
			this.trendLineExtendCheckBox = new CheckBox();
			this.trendLineLabelCheckBox = new CheckBox();
			this.trendLinesTab = new TabPage();
			this.trendLineList = new ListView();
			this.trendLineNameColumnHeader = new ColumnHeader();
			this.trendLineTypeColumnHeader = new ColumnHeader();
			this.trendLineValueColumnHeader = new ColumnHeader();
			this.trendLineThicknessCombo = new ComboThickness();
			this.trendLineColorButton = new ColorButton();
			this.trendLineThicknessLabel = new Label();
			this.trendLineColorLabel = new Label();
			this.deleteButton = new Button();
			this.dropDownContainer = new UltraPopupControlContainer(this.components);
			this.busyDropDownButton = new UltraDropDownButton();
			this.sidebarListBar = new UltraListBar();
			this.fixedRangeRadio = new RadioButton();
			this.minimumTextBox = new TextBox();
			this.minimumLabel = new Label();
			this.endDateTextBox = new TextBox();
			this.maximumLabel = new Label();
			this.startValueBox = new TextBox();
			this.stepLabel = new Label();
			this.endValueBox = new TextBox();
			this.precisionLabel = new Label();
			this.rangeUnitsLabel = new Label();
			this.rangeTitleLabel = new Label();
			this.gridThicknessCombo = new ComboThickness();
			this.gridColorButton = new ColorButton();
			this.gridStyleLabel = new Label();
			this.axisThicknessCombo = new ComboThickness();
			this.axisColorButton = new ColorButton();
			this.axisStyleLabel = new Label();
			this.tickThicknessCombo = new ComboThickness();
			this.tickColorButton = new ColorButton();
			this.tickStyleLabel = new Label();
			this.labelThicknessCombo = new ComboThickness();
			this.labelTextColorButton = new ColorButton();
			this.showTitleCheckBox = new CheckBox();
			this.titleGroupBox = new GroupBox();
			this.titleBoldCheckBox = new CheckBox();
			this.titleItalicCheckBox = new CheckBox();
			this.titleUnderlineCheckBox = new CheckBox();
			this.titleWrapCheckBox = new CheckBox();
			this.titleShadowCheckBox = new CheckBox();
			this.startLineThicknessCombo = new ComboThickness();
			this.titleStyleLabel = new Label();
			this.endLineThicknessCombo = new ComboThickness();
			this.titleCenterRadio = new RadioButton();
			this.SuspendLayout();
			this.chartTabs.TabPages.Add(this.optionsTabPage);
			this.chartTabs.TabPages.Add(this.colorTabPage);
			this.chartTabs.TabPages.Add(this.styleTabPage);
			this.chartTabs.TabPages.Add(this.trendLinesTab);
			this.indicatorList.View = System.Windows.Forms.View.Details;
			this.indicatorList.FullRowSelect = true;
			this.indicatorList.Columns.AddRange(new ColumnHeader[] { this.colorNameColumnHeader, this.colorValueColumnHeader });
			this.trendLineList.View = System.Windows.Forms.View.Details;
			this.trendLineList.FullRowSelect = true;
			this.trendLineList.Columns.AddRange(new ColumnHeader[] { this.trendLineNameColumnHeader, this.trendLineTypeColumnHeader, this.trendLineValueColumnHeader });
			this.indicatorList.CheckBoxes = true;
			this.trendLineList.LabelEdit = true;
			this.okButton.Text = "OK";
			this.cancelButton.Text = "Cancel";
			this.resetButton.Text = "Apply to all";
			this.browseButton.Text = "Font...";
			this.editTrendLinesButton.Text = "Trend pairs...";
			this.trendLineAddButton.Text = "Apply";
			this.deleteButton.Text = "Delete";
			this.busyDropDownButton.Text = "Defaults";
			this.okButton.DialogResult = DialogResult.OK;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.sidebarListBar.Groups.Add(new Group() { Text = "Set as defaults" });
			this.sidebarListBar.Groups.Add(new Group() { Text = "Restore defaults" });
			this.sidebarListBar.Groups.Add(new Group() { Text = "Restore factory settings" });
			this.sidebarListBar.Size = new Size(180, 90);
			this.dropDownContainer.PopupControl = this.sidebarListBar;
			this.busyDropDownButton.PopupItemProvider = this.dropDownContainer;
			this.chartTabs.Location = new Point(8, 8);
			this.chartTabs.Size = new Size(620, 420);
			this.chartTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			LayOut(this.optionsTabPage, this.settingsGroupBox, this.displayGroupBox, this.labelOptionsGroupBox, this.positionGroupBox, this.titleGroupBox, this.scaleGroupBox, this.gridGroupBox);
			LayOut(this.settingsGroupBox, this.displayRange);
			LayOut(this.displayGroupBox, this.centerColorButton, this.labelSampleLabel, this.browseButton, this.axisLeftRadio, this.axisRightRadio, this.axisBothRadio);
			LayOut(this.labelOptionsGroupBox, this.showLabelsCheckBox, this.showValuesCheckBox, this.showNamesCheckBox, this.showLegendCheckBox, this.showTitleCheckBox);
			LayOut(this.positionGroupBox, this.positionTopRadio, this.positionBottomRadio, this.positionCenterRadio);
			LayOut(this.titleGroupBox, this.titleStyleLabel, this.titleBoldCheckBox, this.titleItalicCheckBox, this.titleUnderlineCheckBox, this.titleWrapCheckBox, this.titleShadowCheckBox, this.titleCenterRadio);
			LayOut(this.scaleGroupBox, this.scaleLinearRadio, this.scaleLogRadio, this.scalePercentRadio, this.scaleReverseRadio, this.autoScaleCheckBox, this.includeZeroCheckBox, this.logScaleCheckBox, this.fixedRangeRadio, this.rangeTitleLabel, this.minimumLabel, this.minimumTextBox, this.maximumLabel, this.stepLabel, this.precisionLabel, this.rangeUnitsLabel);
			LayOut(this.gridGroupBox, this.gridHorizontalCheckBox, this.gridVerticalCheckBox, this.gridDashedCheckBox, this.gridStyleLabel, this.gridThicknessCombo, this.gridColorButton, this.axisStyleLabel, this.axisThicknessCombo, this.axisColorButton, this.tickStyleLabel, this.tickThicknessCombo, this.tickColorButton, this.labelThicknessCombo, this.labelTextColorButton);
			LayOut(this.colorTabPage, this.indicatorList, this.showAxisCheckBox, this.futureCheckBox, this.showTicksCheckBox, this.lineThicknessCombo, this.centerColorButton2);
			LayOut(this.trendLinesTab, this.trendLineList, this.trendLineVisibleCheckBox, this.trendLineSolidRadio, this.trendLineExtendCheckBox, this.trendLineLabelCheckBox, this.trendLineThicknessLabel, this.trendLineThicknessCombo, this.trendLineColorLabel, this.trendLineColorButton, this.startLineThicknessCombo, this.startValueBox, this.endLineThicknessCombo, this.endDateTextBox, this.endValueBox, this.trendLineAddButton, this.editTrendLinesButton, this.deleteButton);
			LayOut(this, this.statusLabel, this.busyDropDownButton, this.resetButton, this.cancelButton, this.okButton);
			this.Controls.Add(this.chartTabs);
			this.Load += new System.EventHandler(this.HandleFormLoad);
			this.KeyDown += new KeyEventHandler(this.HandleKeyDown);
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			this.resetButton.Click += new System.EventHandler(this.ResetButtonClick);
			this.trendLineAddButton.Click += new System.EventHandler(this.ApplyButtonClick);
			this.editTrendLinesButton.Click += new System.EventHandler(this.EditTrendLinesClick);
			this.browseButton.Click += new System.EventHandler(this.ChooseFontClick);
			this.trendLinesTab.Enter += new System.EventHandler(this.RefreshTrendLineList);
			this.trendLineList.SelectedIndexChanged += new System.EventHandler(this.LoadTrendLineProperties);
			this.trendLineList.AfterLabelEdit += new LabelEditEventHandler(this.ValidateLabelEdit);
			this.trendLineThicknessCombo.SelectedIndexChanged += new System.EventHandler(this.RenumberTrendLines);
			this.trendLineThicknessCombo.DrawItem += new DrawItemEventHandler(this.DrawColorItem);
			this.trendLineColorButton.ColorChanged += new System.EventHandler(this.ApplyTrendLineColors);
			this.trendLineVisibleCheckBox.CheckedChanged += new System.EventHandler(this.OnApplyClicked);
			this.lineThicknessCombo.SelectedIndexChanged += new System.EventHandler(this.MoveIndicatorUp);
			this.lineThicknessCombo.DrawItem += new DrawItemEventHandler(this.DrawIndicatorColorItem);
			this.centerColorButton2.ColorChanged += new System.EventHandler(this.ApplyIndicatorColor);
			this.startLineThicknessCombo.Enter += new System.EventHandler(this.ShowStartPoint);
			this.endLineThicknessCombo.Enter += new System.EventHandler(this.ShowEndPoint);
			this.indicatorList.SelectedIndexChanged += new System.EventHandler(this.HandleIndicatorSelected);
			this.axisBothRadio.CheckedChanged += new System.EventHandler(this.OnBarStyleOneChecked);
			this.axisRightRadio.CheckedChanged += new System.EventHandler(this.OnBarStyleTwoChecked);
			this.axisLeftRadio.CheckedChanged += new System.EventHandler(this.OnBarStyleThreeChecked);
			this.chartTabs.Deselected += new TabControlEventHandler(this.OnTabSelecting);
			this.chartTabs.Selected += new TabControlEventHandler(this.OnTabSelected);
			this.chartTabs.SelectedIndexChanged += new System.EventHandler(this.SaveChartPropertiesTab);
			this.toolTip.Popup += new PopupEventHandler(this.OnGroupBoxPopup);
			this.busyDropDownButton.Click += new System.EventHandler(this.OnDefaultsDropDownClick);
			this.sidebarListBar.MouseDown += new MouseEventHandler(this.OnSidebarMouseDown);
			this.Text = "Chart Properties";
			this.KeyPreview = true;
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(636, 470);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		// Lays the controls out one under the other in their container (the form's buttons along its foot).
		private static void LayOut(Control parent, params Control[] controls)
		{
			int top = parent is GroupBox ? 18 : 8;
			foreach (Control control in controls)
			{
				if (parent is Form)
				{
					control.Location = new Point(8 + 100 * parent.Controls.Count, 436);
					control.Size = new Size(92, 26);
				}
				else
				{
					control.Location = new Point(8, top);
					top += control is GroupBox || control is ListView || control is UserControl ? control.Height + 6 : 24;
				}
				parent.Controls.Add(control);
			}
		}
	}
}
