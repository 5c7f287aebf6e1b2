/*
 * Event handlers for a chart settings dialog. Selecting trend lines fills date and value fields
 * and the thickness and color editors, and renaming is checked before it is applied. Bar-style
 * radio buttons also switch two indicators on or off, tab changes refresh indicator lists, and a
 * right-click on the sidebar saves or restores defaults. The selection helpers read the model
 * object from each ListViewItem's Tag. Most handlers wrap their work in a try block that sends
 * exceptions to UI.ShowError instead of letting them propagate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VPUI;
using VPModel;
using VPHelper;
using CyriRaMgr;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;

using CyriRa.Properties;

namespace Singletons {
  internal sealed partial class IndicatorSettingsForm: Form {
    /// <summary>
    /// Runs on each selection change. It resets every field first, so a multi-selection or an empty
    /// selection leaves the fields blank.
    /// </summary>
    private void LoadTrendLineProperties(object sender, EventArgs e) {
      try {
        this.minimumTextBox.Text = string.Empty;
        this.startValueBox.Text = string.Empty;
        this.endValueBox.Text = string.Empty;
        this.endDateTextBox.Text = string.Empty;
        this.trendLineThicknessCombo.Enabled = false;
        this.trendLineColorButton.Enabled = false;
        this.startLineThicknessCombo.Enabled = false;
        this.endLineThicknessCombo.Enabled = false;
        this.startLineThicknessCombo.SelectedIndex = -1;
        this.endLineThicknessCombo.SelectedIndex = -1;
        this.trendLineThicknessCombo.Clear();
        // Thickness and color can be edited only for a single line. Delete works for any non-empty
        // selection.
        if (trendLineList.SelectedIndices.Count == 1) {
          this.trendLineThicknessCombo.Enabled = true;
          this.trendLineColorButton.Enabled = true;
        }
        if ((trendLineList.SelectedIndices.Count >= 1)) {
          this.deleteButton.Enabled = true;
        }
        else {
          this.deleteButton.Enabled = false;
        }
        // The handler is detached while the button is reset to the neutral Control color, so the
        // reset does not reach ApplyTrendLineColors.
        this.trendLineColorButton.ColorChanged -= new EventHandler(this.ApplyTrendLineColors);
        this.trendLineColorButton.CenterColor = Color.FromKnownColor(KnownColor.Control);
        this.trendLineColorButton.ColorChanged += new EventHandler(this.ApplyTrendLineColors);
        // This returns null unless exactly one item is selected, so with several lines selected
        // the fields stay blank.
        CustomTrendLine trendLine = GetSelectedTrendLine();
        if (trendLine == null) {
          return;
        }
        this.SelectIndicatorInCombo(this.startLineThicknessCombo, trendLine.IndicatorFrom);
        this.SelectIndicatorInCombo(this.endLineThicknessCombo, trendLine.IndicatorTo);
        Color color = Color.FromArgb(trendLine.Color);
        string ocString;
        DateTime datetime;
        // An X value of DateTime.MinValue means that end point is unset. Its date and price are
        // then both shown as the N/A resource string.
        if (!DateTime.MinValue.Equals(trendLine.EndX)) {
          datetime = trendLine.EndX;
          ocString = datetime.ToShortDateString();
        }
        else {
          ocString = UiResources.OCValueNA;
        }
        string endTimeString = ocString;
        string endValueString = DateTime.MinValue.Equals(trendLine.EndX) ? UiResources.OCValueNA : this.view.Contract.Market.GetDisplayString(null, trendLine.EndY);
        string beginTimeString;
        if (!DateTime.MinValue.Equals(trendLine.StartX)) {
          datetime = trendLine.StartX;
          beginTimeString = datetime.ToShortDateString();
        }
        else {
          beginTimeString = UiResources.OCValueNA;
        }
        // Fields are filled by position: minimumTextBox gets the start date, startValueBox the end
        // date, endValueBox the start price and endDateTextBox the end price.
        this.minimumTextBox.Text = beginTimeString;
        this.startValueBox.Text = endTimeString;
        this.endValueBox.Text = DateTime.MinValue.Equals(trendLine.StartX) ? UiResources.OCValueNA : this.View.Contract.Market.GetDisplayString(null, trendLine.StartY);
        this.endDateTextBox.Text = endValueString;
        this.trendLineColorButton.CenterColor = color;
        this.trendLineColorButton.Invalidate();
        // The thickness combo is filled with the line's color and one less than its Width.
        this.trendLineThicknessCombo.FillItems(color, trendLine.Width - 1);
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    /// <summary>
    /// Called before an inline rename is committed. Setting CancelEdit keeps the old text.
    /// </summary>
    private void ValidateLabelEdit(object sender, LabelEditEventArgs e) {
      try {
        CustomTrendLine trendLine = GetSelectedTrendLine();
        // A null Label means the user left the edit without changing the text, so there is nothing
        // to check.
        if (trendLine == null || e.Label == null) {
          return;
        }
        if (string.IsNullOrEmpty(e.Label)) {
          e.CancelEdit = true;
          MessageBox.Show(UiResources.CyriRaUnableToRename, CyriRaMgr.AppMgr.Instance.GetProductTitle() + string.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else if (e.Label.Length >= 50) {
          e.CancelEdit = true;
          MessageBox.Show(UiResources.CyriRaUnableToRenameLength, CyriRaMgr.AppMgr.Instance.GetProductTitle() + string.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else {
          foreach (ListViewItem item in this.trendLineList.Items) {
            // Names are compared ignoring case, and the item being edited is skipped. Renaming
            // "Trend A" to "trend a" is rejected when another item is called "Trend A", but
            // changing the case of its own name is allowed.
            if (string.Compare(e.Label, item.Text, StringComparison.OrdinalIgnoreCase) == 0 && item != this.trendLineList.Items[e.Item]) {
              e.CancelEdit = true;
              MessageBox.Show(string.Format(UiResources.CyriRaUnableToRenameAlreadyExists, e.Label), CyriRaMgr.AppMgr.Instance.GetProductTitle() + string.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
          }
          // The model is updated only after all checks pass. The ListView then shows the new
          // label.
          trendLine.Name = e.Label;
        }
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    private void OnApplyClicked(object sender, EventArgs e) {
      try {
        UpdateTrendLineItems();
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    /// <summary>
    /// CheckedChanged fires for both the radio button being cleared and the one being set. The
    /// Checked guard makes only the newly checked button apply its style.
    /// </summary>
    private void OnBarStyleOneChecked(object sender, EventArgs e) {
      if (axisBothRadio.Checked) {
        this.view.Chart.BarStyle = EBarStyle.Rectangle;
        this.indicatorOfType25.IsActive = (true);
        this.primaryIndicator.IsActive = (true);
      }
    }

    private void OnBarStyleTwoChecked(object sender, EventArgs e) {
      if (axisRightRadio.Checked) {
        this.view.Chart.BarStyle = EBarStyle.Cylinder;
        this.indicatorOfType25.IsActive = (true);
        this.primaryIndicator.IsActive = (true);
      }
    }

    /// <summary>
    /// The pyramid style deactivates the two indicators that the rectangle and cylinder styles
    /// activate.
    /// </summary>
    private void OnBarStyleThreeChecked(object sender, EventArgs e) {
      if (axisLeftRadio.Checked) {
        this.view.Chart.BarStyle = EBarStyle.Pyramid;
        this.indicatorOfType25.IsActive = false;
        this.primaryIndicator.IsActive = false;
      }
    }

    /// <summary>
    /// Runs before the color tab is shown, so its indicator items are rebuilt before the user sees
    /// them.
    /// </summary>
    private void OnTabSelecting(object sender,
                                TabControlEventArgs e) {
      try {
        if (ReferenceEquals(e.TabPage, this.colorTabPage)) {
          UpdateIndicatorItems();
        }
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    /// <summary>
    /// Runs after the tab is shown. Any indicator group tab reloads on every visit.
    /// </summary>
    private void OnTabSelected(object sender,
                               TabControlEventArgs e) {
      try {
        if (ReferenceEquals(e.TabPage, this.colorTabPage)) {
          SyncIndicatorChecks();
        }
        IndicatorGroupTabPage tab = e.TabPage as IndicatorGroupTabPage;
        if (tab != null) {
          tab.ReloadIndicators();
        }
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    private void SaveChartPropertiesTab(object sender, EventArgs e) {
      try {
        // Only the in-memory setting is changed here. Nothing in this handler writes it to disk.
        CyriRa.Properties.Settings.Default.ChartPropertiesTab = chartTabs.SelectedIndex;
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    private void OnGroupBoxPopup(object sender,
                                 PopupEventArgs e) {
      try {
        // If the control's parent is not a GroupBox, the tooltip keeps whatever title it had
        // before.
        GroupBox groupBox = e.AssociatedControl.Parent as GroupBox;
        if (groupBox == null)
          return;
        this.toolTip.ToolTipTitle = groupBox.Text;
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    private void OnDefaultsDropDownClick(object sender,
                                         EventArgs e) {
      try {
        this.busyDropDownButton.DropDown();
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
    }

    /// <summary>
    /// The sidebar height is split into equal bands, one per group. A right-click in the first band
    /// saves the settings as defaults, in the second band restores the saved defaults, and anywhere
    /// lower restores factory defaults.
    /// </summary>
    private void OnSidebarMouseDown(object sender,
                                    MouseEventArgs e) {
      if (e.Button != MouseButtons.Right)
        return;
      // Visible child controls are validated first, so pending edits are committed before any
      // settings are saved.
      this.ValidateChildren(ValidationConstraints.Visible);
      try {
        int y = e.Y;
        Rectangle bounds = this.sidebarListBar.Bounds;
        // Example: height 90 with 3 groups gives 30-pixel bands. Y=20 saves, Y=50 restores (50 <=
        // 60), and Y=70 does a factory reset.
        if (y <= bounds.Height / this.sidebarListBar.Groups.Count) {
          // Only Yes carries on. No and Cancel both do nothing.
          if (DialogResult.Yes == UI.ShowMessage((Form)this,
                                                 string.Format(UiResources.CyriRaDefaultSet, UiResources.CyriRaChart + string.Empty),
                                                 CyriRaMgr.AppMgr.Instance.GetProductTitle(),
                                                 System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                                                 MessageBoxIcon.Question)) {
            // The defaults are replaced only if the current settings were saved successfully.
            if (this.SaveSettings())
              CyriRaMgr.ViewMgr.Instance.SetViewAsDefaults(this.view);
          }
        }
        else {
          int position = e.Y;
          int factor = 2;
          bounds = this.sidebarListBar.Bounds;
          if (position <= factor * bounds.Height / this.sidebarListBar.Groups.Count) {
            if (DialogResult.Yes == UI.ShowMessage((Form)this,
                                                   string.Format(UiResources.CyriRaDefaultRestore, UiResources.CyriRaChart),
                                                   CyriRaMgr.AppMgr.Instance.GetProductTitle(),
                                                   System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                                                   MessageBoxIcon.Question)) {
              bool flag = CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(this.view);
              // The view has been reset in place, so the form controls and indicator tabs are
              // reloaded to show it.
              this.LoadView();
              this.RefreshTabs();
            }
          } else if (DialogResult.Yes == UI.ShowMessage((Form)this,
                                                        string.Format(UiResources.CyriRaFactoryRestore, UiResources.CyriRaChart),
                                                        CyriRaMgr.AppMgr.Instance.GetProductTitle(),
                                                        System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                                                        MessageBoxIcon.Question)) {
            // Clearing the stored default for this view type first makes the reset that follows
            // fall back to factory values.
            CyriRaMgr.ViewMgr.Instance.ResetDefault(view.CurrentViewType);
            bool flag = CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(this.view);
            this.LoadView();
            this.RefreshTabs();
          }
        }
      }
      catch (Exception ex) {
        UI.ShowError((Form)this, ex);
      }
      // Outside the try block, so the drop-down closes even after an error.
      this.busyDropDownButton.CloseUp();
    }

    private CustomTrendLine GetSelectedTrendLine() {
      if (this.trendLineList.SelectedIndices.Count == 1) {
        // The as-cast returns null when the Tag holds anything other than a CustomTrendLine.
        return this.trendLineList.SelectedItems[0].Tag as CustomTrendLine;
      }
      return null;
    }

    private ChartIndicator GetSelectedIndicator() {
      // Unlike the trend-line helper, this accepts any non-empty selection and returns the first
      // selected item's indicator.
      if (this.indicatorList.SelectedIndices.Count > 0) {
        return this.indicatorList.SelectedItems[0].Tag as ChartIndicator;
      }
      return null;
    }

    /// <summary>
    /// Reloads every indicator group tab, not just the visible one, so all tabs show the reset
    /// view.
    /// </summary>
    private void RefreshTabs() {
      foreach (TabPage tabPage in this.chartTabs.TabPages) {
        IndicatorGroupTabPage indicatorTab = tabPage as IndicatorGroupTabPage;
        if (indicatorTab != null) {
          indicatorTab.ReloadIndicators();
        }
      }
    }
  }
}
