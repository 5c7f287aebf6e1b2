/*
 * Moves per-view display settings between the model view and this dialog's controls. Checkboxes
 * are loaded from the view's per-indicator visibility, and the button handlers write the edited
 * settings back through SaveChanges. Each handler saves first and goes further only when the save
 * succeeds, so invalid input keeps the dialog open or skips applying. Exceptions thrown while
 * saving are caught in each handler and shown in an error dialog instead of propagating.
 */
using System;
using System.Windows.Forms;

namespace CyriRa {
    /// <summary>そのビュー固有の設定</summary>
    public partial class FormGridProps : Form {

        #region コントロールの状態

        /// <summary>ビューの表示設定をコントロールに反映する</summary>
        private void BindIndicatorOptions() {
            // Each checkbox mirrors whether the view shows the indicator type named on its line;
            // the binding is set by that enum value, not by the control's name.
            fixedRangeCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.TrendS);
            indicatorOption2.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.TrendM);
            indicatorOption3.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.TrendL);
            boldStyleCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Open);
            indicatorOption5.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.High);
            autoRangeCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Low);
            gridAutoScaleCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Close);
            indicatorOption16.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Volume);
            dashedLineCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.OpenInterest);
            highlightCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PHigh);
            indicatorOption29.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PLow);
            indicatorOption30.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PTrendS);
            indicatorOption7.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PTrendM);
            indicatorOption8.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PTrendL);
            indicatorOption9.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PIndex);
            gradientCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PStrength);
            indicatorOption13.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifPHigh);
            indicatorOption14.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifPLow);
            indicatorOption34.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifTrendS);
            indicatorOption35.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifTrendM);
            indicatorOption36.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifTrendL);
            indicatorOption26.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifPTrendS);
            gridCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifPTrendM);
            indicatorOption28.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.DifPTrendL);
            indicatorOption17.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.MACD);
            indicatorOption67.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.RSI);
            indicatorOption20.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.TSI);
            gridFontCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Volatility);

            // The High checkbox stays visible when either futures or stocks are available, but can
            // be changed only when the view uses ask prices; with neither available it is hidden.
            if (CyriRaMgr.AppMgr.Instance.IsFutureAvailable() || CyriRaMgr.AppMgr.Instance.IsStockAvailable()) {
                indicatorOption5.Enabled = modelView.UseAsk;
            }
            else {
                indicatorOption5.Visible = false;
            }

            // The Low checkbox depends on futures alone and can be changed only when the view uses
            // bid prices.
            if (CyriRaMgr.AppMgr.Instance.IsFutureAvailable()) {
                autoRangeCheck.Enabled = modelView.UseBid;
            }
            else {
                autoRangeCheck.Visible = false;
            }
        }

        #endregion

        #region 自身のイベントハンドラ

        /// <summary>設定を反映する。反映できなければダイアログを閉じない</summary>
        private void OnCancelClicked(object c, EventArgs e) {
            try {
                if (!SaveChanges()) {
                    // Resetting DialogResult to None keeps the form open so the user can correct
                    // the rejected input.
                    DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex) {
                VPUI.UI.ShowError(this, ex);
            }
        }

        private void OnDisableIndicatorsClicked(object c, EventArgs e) {
            try {
                // Applies without closing: once the save succeeds, the settings are raised with
                // false, then the control states are refreshed to match the saved view.
                if (SaveChanges()) {
                    RaiseApplyProperties(false);
                    RefreshControlStates();
                }
            }
            catch (Exception ex) {
                VPUI.UI.ShowError(this, ex);
            }
        }

        private void OnEnableIndicatorsClicked(object c, EventArgs e) {
            try {
                // Works like the disable handler but passes true to RaiseApplyProperties.
                if (SaveChanges()) {
                    RaiseApplyProperties(true);
                    RefreshControlStates();
                }
            }
            catch (Exception ex) {
                VPUI.UI.ShowError(this, ex);
            }
        }

        #endregion

        #region その他メソッド

        /// <summary>設定を反映させる</summary>
        private bool SaveChanges() {
            // Child validation runs first, so on failure nothing is written to the view, not even
            // the dirty flag.
            if (!ValidateChildren()) {
                return false;
            }

            // 値範囲を絞り込む設定
            if (!displayRange.SaveProperties()) {
                // Returning here leaves the background colour, indicator rows and dirty flag
                // untouched, even though validation has already passed.
                return false;
            }

            // 背景色
            VPModel.View view = modelView;
            System.Drawing.Color cl = centerColorButton.CenterColor;
            // The colour is stored as a packed ARGB integer; for example, opaque red becomes
            // 0xFFFF0000, which is -65536 as an int.
            view.BackColor = cl.ToArgb();

            // Indicator rows are gathered only while the grid tab is the selected tab.
            if (tabControl.SelectedTab == gridTabPage) {
                PopulateIndicatorRows();
            }

            // 変更したよフラグを立てる
            modelView.IsDirty = true;

            // True lets the callers apply the settings or close the dialog; the dirty flag above
            // is set even when no value actually changed.
            return true;
        }

        #endregion
    }
}
