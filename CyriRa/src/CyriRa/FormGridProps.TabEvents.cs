/*
 * Tab handlers for the grid properties form: when the grid tab is the one selected, its indicator
 * rows are filled and its indicator options are bound, and any page that is a TabGridIndicator is
 * told it is now visible. Disposal also releases the form's components container.
 */
using System;
using System.Windows.Forms;

namespace CyriRa
{
    public partial class FormGridProps : Form
    {
        #region UI events

        private void NotifyVisibleGrids()
        {
            // Pages that are not TabGridIndicator give null from the cast and are skipped.
            foreach (var page in tabControl.TabPages)
            {
                var indicator = page as TabGridIndicator;
                indicator?.OnVisible();
            }
        }

        private void RefreshDropDownButton(object sender, EventArgs e)
        {
            addIndicatorDropDown.ShowDropDown();
        }

        private void OnTabSelectedChanged(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == gridTabPage)
            {
                BindIndicatorOptions();
            }
            var indicator = e.TabPage as TabGridIndicator;
            indicator?.OnVisible();
        }

        private void OnTabSelecting(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == gridTabPage)
            {
                PopulateIndicatorRows();
            }
        }

        private void OnNoOpEvent(object sender, EventArgs e)
        {
        }

        #endregion
        #region Disposable
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not on the finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
