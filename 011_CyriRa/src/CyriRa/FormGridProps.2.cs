using System;
using System.Windows.Forms;

namespace CyriRa {
    /// <summary>そのビュー固有の設定</summary>
    public partial class FormGridProps : Form {

        #region コントロールの状態

        /// <summary>ビューの表示設定をコントロールに反映する</summary>
        private void BindIndicatorOptions() {
            fixedRangeCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Master);
            indicatorOption2.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.SP);
            indicatorOption3.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.RS);
            boldStyleCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Open);
            indicatorOption5.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.High);
            autoRangeCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Low);
            gridAutoScaleCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Close);
            indicatorOption16.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Volume);
            dashedLineCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.OpenInt);
            highlightCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.BuyOrder);
            indicatorOption29.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.SellOrder);
            indicatorOption30.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Leverage);
            indicatorOption7.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Diff);
            indicatorOption8.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.Rate);
            indicatorOption9.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.PremDisc);
            gradientCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.NetChange);
            indicatorOption13.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.ProdNetChg);
            indicatorOption14.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.RInsurance);
            indicatorOption34.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.TheoreticalPrice);
            indicatorOption35.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.EstimatedRevPrice);
            indicatorOption36.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.EstimatedVolume);
            indicatorOption26.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.ModelTheoreticalPrice);
            gridCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.MaxTheoreticalPrice);
            indicatorOption28.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.MinTheoreticalPrice);
            indicatorOption17.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.BuySellRate);
            indicatorOption67.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.ComparisonValue);
            indicatorOption20.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.WriterTheta);
            gridFontCheck.Checked = modelView.GetIsViewed(VPModel.EIndicatorType.VolatilityHV);

            if (CyriRaMgr.AppMgr.Instance.IsFutureAvailable() || CyriRaMgr.AppMgr.Instance.IsStockAvailable()) {
                indicatorOption5.Enabled = modelView.UseAsk;
            }
            else {
                indicatorOption5.Visible = false;
            }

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
                    DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex) {
                VPUI.UI.ShowError(this, ex);
            }
        }

        private void OnDisableIndicatorsClicked(object c, EventArgs e) {
            try {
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
            if (!ValidateChildren()) {
                return false;
            }

            // 値範囲を絞り込む設定
            if (!displayRange.SaveProperties()) {
                return false;
            }

            // 背景色
            VPModel.View view = modelView;
            System.Drawing.Color cl = centerColorButton.CenterColor;
            view.SetViewBackgroundColor(cl);

            if (tabControl.SelectedTab == gridTabPage) {
                PopulateIndicatorRows();
            }

            // 変更したよフラグを立てる
            VPModel.UndoRedoManager.Instance.SetChanged(modelView, true);

            return true;
        }

        #endregion
    }
}
