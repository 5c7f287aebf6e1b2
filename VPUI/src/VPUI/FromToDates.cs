/*
 * A WinForms user control edits a from/to date range for a VPModel.View using two date editors.
 * InitializeControl must run first: it stores the view, bounds both editors to the view's
 * DataBegin..DataEnd and records the starting dates that IsDirty compares against. When an editor
 * loses focus, its Validating handler checks the range length against view.MinDays, then writes
 * the dates back through SetViewData and reloads them with Reset. ErrorProvider messages act as
 * shared state, since SetViewData writes nothing while either editor has an error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bindings;
using Infragistics.Win.UltraWinEditors;
using VPModel;


namespace VPUI
{
    public partial class FromToDates : UserControl
    {
        /// <summary>
        /// Subscribers get the editor's Name and its new date or value.
        /// </summary>
        public delegate void PropertyChangeHandler(Object sender, PropertyChangeEventArgs data);

        public event PropertyChangeHandler PropertyChanged;

        /// <summary>
        /// Set by InitializeControl; every handler below reads it, so they cannot run before that
        /// call.
        /// </summary>
        VPModel.View view;

        /// <summary>
        /// Baselines for IsDirty, replaced by SetViewData after each write to the view.
        /// </summary>
        private DateTime originalDtFrom = DateTime.MinValue;
        private DateTime originalDtTo = DateTime.MinValue;

        public FromToDates()
        {
            InitializeComponent();
            // Double-buffered painting of the whole control reduces flicker on redraw.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// Initialize the control
        /// </summary>
        public void InitializeControl(VPModel.View view)
        {
            this.view = view;

            // The baselines take the raw view dates, not the clamped editor values, so a view date
            // outside the range makes IsDirty true as soon as this returns.
            originalDtFrom = view.DataFrom;
            originalDtTo = view.DataTo;

            this.dtFrom.MinDate = this.dtTo.MinDate = view.DataBegin;
            this.dtFrom.MaxDate = this.dtTo.MaxDate = view.DataEnd;

            this.dtFrom.Value = view.DataFrom < view.DataBegin ? view.DataBegin : view.DataFrom;
            // A DataTo at or past DataEnd, or one before DataBegin, shows DataEnd. For example,
            // with range Jan 1 to Jan 31, a DataTo of Dec 15 shows Jan 31.
            this.dtTo.Value = view.DataTo < view.DataEnd ? (view.DataTo < view.DataBegin ? view.DataEnd : view.DataTo) : view.DataEnd;
        }
        /// <summary>
        /// Enable or disable both date editors
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reports only the start editor; the setter keeps both editors in step.
                return dtFrom.Enabled;
            }
            set
            {
                dtFrom.Enabled = value;
                dtTo.Enabled = value;
            }
        }
        /// <summary>
        /// Property to see if control has been modified, and changed state
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return ((dtFrom.DateTime != originalDtFrom) || (dtTo.DateTime != originalDtTo));
            }
        }
        /// <summary>
        /// Reset to original value
        /// </summary>
        public void Reset(bool suppress)
        {
            // Unlike InitializeControl, the end date is only capped at DataEnd, not checked
            // against DataBegin.
            dtTo.Value = view.DataTo > view.DataEnd ? view.DataEnd : view.DataTo;
            dtFrom.Value = view.DataFrom < view.DataBegin ? view.DataBegin : view.DataFrom;

            this.ErrorProvider.SetError(dtFrom, string.Empty);
            this.ErrorProvider.SetError(dtTo, string.Empty);
        }
        /// <summary>
        /// Update Model
        /// </summary>
        public void SetViewData()
        {
            // Writes happen only when neither editor shows an error and a date differs from its
            // baseline. Afterwards the baselines match the view, so IsDirty turns false.
            if (GetDtFromError() == string.Empty)
            {
                if (GetDtToError() == string.Empty)
                {
                    if (this.IsDirty)
                    {
                        view.DataFrom = this.dtFrom.DateTime;
                        view.DataTo = this.dtTo.DateTime;
                        view.ApplyDisplayRange();
                        originalDtFrom = view.DataFrom;
                        originalDtTo = view.DataTo;
                    }
                }
            }
        }
        /// <summary>
        /// Get error associated with starting date
        /// </summary>
        public string GetDtFromError()
        {
            string errMsg = this.ErrorProvider.GetError(dtFrom);
            return errMsg;
        }
        /// <summary>
        /// Get error associated with ending date
        /// </summary>
        public string GetDtToError()
        {
            string errMsg = this.ErrorProvider.GetError(dtTo);
            return errMsg;
        }
        private void dtFrom_Validating(object sender, CancelEventArgs e)
        {
            if (IsDirty)
            {
                // Both dates are measured from DataBegin with DateDiff. If these give 10 and 11
                // and MinDays is 3, then 11 - 10 = 1 is below 2, so the error is set.
                int leftDays = GaldaZa.General.DateDiff(view.DataBegin, dtTo.DateTime);
                int rightDays = GaldaZa.General.DateDiff(view.DataBegin, dtFrom.DateTime);

                if ((0 > leftDays) || (0 > rightDays) || (leftDays - rightDays < view.MinDays - 1))
                {
                    // On failure, the view is left unchanged.
                    this.ErrorProvider.SetError(this.dtFrom, string.Format(UiResources.VPUIFromDateOffset, view.MinDays - 1));
                    return;
                }

                this.ErrorProvider.SetError(this.dtFrom, string.Empty);
                this.ErrorProvider.SetError(this.dtTo, string.Empty);

                // Any valid edit switches the view to a custom display range before the dates are
                // stored.
                if (this.Enabled)
                {
                    this.view.DisplayRange = EDisplayRange.Custom;
                }

                SetViewData();
                this.view.ApplyDisplayRange();
                // Reloads the editors from the view after the range has been applied.
                this.Reset(true);
            }
        }
        private void dtTo_Validating(object sender, CancelEventArgs e)
        {
            if (IsDirty)
            {
                int leftDays = GaldaZa.General.DateDiff(view.DataBegin, dtTo.DateTime);
                int rightDays = GaldaZa.General.DateDiff(view.DataBegin, dtFrom.DateTime);

                if ((0 > leftDays) || (0 > rightDays) || (leftDays - rightDays < view.MinDays - 1))
                {
                    this.ErrorProvider.SetError(this.dtTo, string.Format(UiResources.VPUIToDateOffset, view.MinDays - 1));
                    return;
                }

                this.ErrorProvider.SetError(this.dtTo, string.Empty);
                this.ErrorProvider.SetError(this.dtFrom, string.Empty);

                // Checks dtTo.Enabled, while the start handler checks the control's Enabled
                // property.
                if (this.dtTo.Enabled)
                {
                    this.view.DisplayRange = EDisplayRange.Custom;
                }

                SetViewData();
                this.view.ApplyDisplayRange();
                this.Reset(true);
            }
        }
        private void dtFrom_ValueChanged(object sender, System.EventArgs e)
        {
            // Editing clears both errors, so the next Validating pass rechecks the range.
            this.ErrorProvider.SetError(this.dtFrom, string.Empty);
            this.ErrorProvider.SetError(this.dtTo, string.Empty);

            UltraDateTimeEditor picker = sender as UltraDateTimeEditor;
            // PropertyChanged is raised only if the date differs from the view, there is a
            // subscriber, IsDesignerMode() returns true, and IsDirty holds.
            if (this.view.DataFrom != picker.DateTime)
            {
                if (this.PropertyChanged != null)
                {
                    if (this.IsDesignerMode())
                    {
                        this.ErrorProvider.SetError(this.dtFrom, string.Empty);
                        this.ErrorProvider.SetError(this.dtTo, string.Empty);
                        if (this.IsDirty)
                        {
                            this.PropertyChanged(picker, new PropertyChangeEventArgs(picker.Name, picker.DateTime));
                        }
                    }
                }
            }
        }
        private void dtTo_ValueChanged(object sender, System.EventArgs e)
        {
            this.ErrorProvider.SetError(this.dtFrom, string.Empty);
            this.ErrorProvider.SetError(this.dtTo, string.Empty);

            UltraDateTimeEditor picker = sender as UltraDateTimeEditor;
            if (this.view.DataTo != picker.DateTime)
            {
                if (this.PropertyChanged != null)
                {
                    if (this.IsDesignerMode())
                    {
                        this.ErrorProvider.SetError(this.dtFrom, string.Empty);
                        this.ErrorProvider.SetError(this.dtTo, string.Empty);
                        if (this.IsDirty)
                        {
                            // Passes picker.Value, while the start handler passes picker.DateTime.
                            this.PropertyChanged(picker, new PropertyChangeEventArgs(picker.Name, picker.Value));
                        }
                    }
                }
            }
        }
        private void FromToDates_SizeChanged(object sender, EventArgs e)
        {
            // The editors start at x=42, so they take the width less 66. For example, a control
            // width of 156 gives editors 90 wide.
            dtTo.Size = new Size(this.Size.Width - 66, dtTo.Size.Height);
            dtFrom.Size = new Size(this.Size.Width - 66, dtFrom.Size.Height);
        }
    }
}
