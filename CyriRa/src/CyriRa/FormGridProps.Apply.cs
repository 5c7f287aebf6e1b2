/*
 * Handles the buttons of the grid properties form that push its settings to the model view.
 * PopulateIndicatorRows copies checkbox states onto indicator visibility flags. The font dialog
 * and the defaults bar change modelView directly. RaiseApplyProperties passes modelView to
 * subscribers of FireApplyProperties under a wait cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Singletons;
using VPModel;
using VPUI;

namespace CyriRa
{
	public partial class FormGridProps : System.Windows.Forms.Form
	{
		/// <summary>
		/// Subscribers receive the edited model view and a flag telling whether the form is
		/// closing.
		/// </summary>
		public event ApplyProperties FireApplyProperties;

		/// <summary>
		/// Sets each listed indicator type's visibility from its checkbox, one checkbox per
		/// indicator. Indicator types not listed here keep their current visibility.
		/// </summary>
		private void PopulateIndicatorRows()
		{
			modelView.Grid.GridIndicators[EIndicatorType.TrendS].IsVisible = fixedRangeCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.TrendM].IsVisible = indicatorOption2.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.TrendL].IsVisible = indicatorOption3.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.Open].IsVisible = boldStyleCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.High].IsVisible = indicatorOption5.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.Low].IsVisible = autoRangeCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.Close].IsVisible = gridAutoScaleCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.Volume].IsVisible = indicatorOption16.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.OpenInterest].IsVisible = dashedLineCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PHigh].IsVisible = highlightCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PLow].IsVisible = indicatorOption29.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PTrendS].IsVisible = indicatorOption30.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PTrendM].IsVisible = indicatorOption7.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PTrendL].IsVisible = indicatorOption8.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PIndex].IsVisible = indicatorOption9.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.PStrength].IsVisible = gradientCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifPHigh].IsVisible = indicatorOption13.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifPLow].IsVisible = indicatorOption14.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifTrendS].IsVisible = indicatorOption34.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifTrendM].IsVisible = indicatorOption35.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifTrendL].IsVisible = indicatorOption36.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifPTrendS].IsVisible = indicatorOption26.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifPTrendM].IsVisible = gridCheck.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.DifPTrendL].IsVisible = indicatorOption28.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.MACD].IsVisible = indicatorOption17.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.RSI].IsVisible = indicatorOption67.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.TSI].IsVisible = indicatorOption20.Checked;
			modelView.Grid.GridIndicators[EIndicatorType.Volatility].IsVisible = gridFontCheck.Checked;
		}

		private void OnChooseFontClick(object a, EventArgs b)
		{
			try
			{
				using (FontDialog dlg = new FontDialog())
				{
					// Caps the font sizes the dialog offers at 16 points.
					dlg.MaxSize = 16;
					dlg.Font = modelView.Font;
					dlg.ShowColor = true;
					dlg.Color = Color.FromArgb(modelView.FontColor);
					dlg.ShowApply = true;
					dlg.FontMustExist = true;
					dlg.ShowHelp = false;
					// With ShowApply on, the Apply button fires OnFontDialogApply while the dialog
					// stays open, so listeners can preview the font.
					dlg.Apply += new EventHandler(this.OnFontDialogApply);

					// Only OK stores the choice here, and no ApplyProperties event is raised on
					// this path. Cancel leaves whatever an earlier Apply already wrote to
					// modelView.
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// Set the font
						modelView.Font = dlg.Font;
						// Set the Font color
						Color color = dlg.Color;
						modelView.FontColor = color.ToArgb();
					}
				}
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		private void OnFontDialogApply(object objDialog, System.EventArgs e)
		{
			// The sender is the FontDialog created in OnChooseFontClick, since only that dialog
			// subscribes this handler.
			FontDialog dlg = objDialog as FontDialog;
			modelView.Font = dlg.Font;
			Color color = dlg.Color;
			modelView.FontColor = color.ToArgb();
			// Passes false so subscribers update their display without treating the form as
			// closed.
			RaiseApplyProperties(false);
		}

		private void RaiseApplyProperties(bool close)
		{
			// The wait cursor stays up while subscribers process the change.
			VPHelper.WaitCursor wc = new VPHelper.WaitCursor();
			try
			{
				// Copying the delegate to a local means an unsubscribe between the null check and
				// the call cannot leave a null to invoke.
				ApplyProperties aph = FireApplyProperties;
				if (aph != null)
					aph(modelView, close);
			}
			finally
			{
				// Runs even if a subscriber throws, so the cursor is always restored.
				wc.Dispose();
			}
		}

		private void OnGridMouseDown(object obj, MouseEventArgs e)
		{
			// Only react to the left mouse button
			if (e.Button == MouseButtons.Left)
			{
				try
				{
					// Get the coordinate where a user has clicked
					int y = e.Y;

					// First group: save the view as the defaults
					if (y <= indicatorListBar.Bounds.Height / indicatorListBar.Groups.Count)
					{
						// Only a Yes answer acts; No and Cancel do nothing.
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaDefaultSet,
								UiResources.CyriRaHistoryReport + UiResources.CyriRaHistoryReportMask3), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							// The view becomes the defaults only if saving the form's changes
							// succeeds.
							if (SaveChanges())
								CyriRaMgr.ViewMgr.Instance.SetViewAsDefaults(modelView);
						}
					}
					// Second group: restore the saved defaults
					else if (y <= 2 * indicatorListBar.Bounds.Height / indicatorListBar.Groups.Count)
					{
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaDefaultRestore,
								UiResources.CyriRaHistoryReport + UiResources.CyriRaHistoryReportMask3), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(modelView);
							// Reloads the controls and the visible grids so they show the restored
							// values.
							RefreshControlStates();
							NotifyVisibleGrids();
						}
					}
					// last case
					else
					{
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaFactoryRestore,
								UiResources.CyriRaHistoryReport), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							// Resets the stored defaults for this view type first, so the
							// following ResetViewToDefaults copies factory values into the view.
							CyriRaMgr.ViewMgr.Instance.ResetDefault(modelView.CurrentViewType);
							CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(modelView);
							RefreshControlStates();
							NotifyVisibleGrids();
						}
					}
				}
				catch (System.Exception ex)
				{
					UI.ShowError(this, ex);
				}
				// Finish operation
				addIndicatorDropDown.CloseUp();
			}
		}
	}
}
