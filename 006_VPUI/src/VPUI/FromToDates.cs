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
        public delegate void PropertyChangeHandler(Object sender, PropertyChangeEventArgs data);

        public event PropertyChangeHandler PropertyChanged;

        VPModel.View view;

        private DateTime originalDtFrom = DateTime.MinValue;
        private DateTime originalDtTo = DateTime.MinValue;

        public FromToDates()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// Initialize the control
        /// </summary>
        public void InitializeControl(VPModel.View view)
        {
            this.view = view;

            originalDtFrom = view.CdsDisplayFrom;
            originalDtTo = view.CdsDisplayTo;

            this.dtFrom.MinDate = this.dtTo.MinDate = view.CdsFrom;
            this.dtFrom.MaxDate = this.dtTo.MaxDate = view.CdsTo;

            this.dtFrom.Value = view.CdsDisplayFrom < view.CdsFrom ? view.CdsFrom : view.CdsDisplayFrom;
            this.dtTo.Value = view.CdsDisplayTo < view.CdsTo ? (view.CdsDisplayTo < view.CdsFrom ? view.CdsTo : view.CdsDisplayTo) : view.CdsTo;
        }
        /// <summary>
        /// Enable or disable both date editors
        /// </summary>
        public bool Enabled
        {
            get
            {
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
            dtTo.Value = view.CdsDisplayTo > view.CdsTo ? view.CdsTo : view.CdsDisplayTo;
            dtFrom.Value = view.CdsDisplayFrom < view.CdsFrom ? view.CdsFrom : view.CdsDisplayFrom;

            this.ErrorProvider.SetError(dtFrom, string.Empty);
            this.ErrorProvider.SetError(dtTo, string.Empty);
        }
        /// <summary>
        /// Update Model
        /// </summary>
        public void SetViewData()
        {
            if (GetDtFromError() == string.Empty)
            {
                if (GetDtToError() == string.Empty)
                {
                    if (this.IsDirty)
                    {
                        view.CdsDisplayFrom = this.dtFrom.DateTime;
                        view.CdsDisplayTo = this.dtTo.DateTime;
                        view.IntervalBuild();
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
                int leftDays = GaldaZa.General.DateDiff(view.StartDate, dtTo.DateTime);
                int rightDays = GaldaZa.General.DateDiff(view.StartDate, dtFrom.DateTime);

                if ((0 > leftDays) || (0 > rightDays) || (leftDays - rightDays < view.TimeSpan - 1))
                {
                    this.ErrorProvider.SetError(this.dtFrom, string.Format(UiResources.VPUIFromDateOffset, view.TimeSpan - 1));
                    return;
                }

                this.ErrorProvider.SetError(this.dtFrom, string.Empty);
                this.ErrorProvider.SetError(this.dtTo, string.Empty);

                if (this.Enabled)
                {
                    this.view.SelectedRange = EDisplayRange.eOneTimeRange;
                }

                SetViewData();
                this.view.IntervalBuild();
                this.Reset(true);
            }
        }
        private void dtTo_Validating(object sender, CancelEventArgs e)
        {
            if (IsDirty)
            {
                int leftDays = GaldaZa.General.DateDiff(view.StartDate, dtTo.DateTime);
                int rightDays = GaldaZa.General.DateDiff(view.StartDate, dtFrom.DateTime);

                if ((0 > leftDays) || (0 > rightDays) || (leftDays - rightDays < view.TimeSpan - 1))
                {
                    this.ErrorProvider.SetError(this.dtTo, string.Format(UiResources.VPUIToDateOffset, view.TimeSpan - 1));
                    return;
                }

                this.ErrorProvider.SetError(this.dtTo, string.Empty);
                this.ErrorProvider.SetError(this.dtFrom, string.Empty);

                if (this.dtTo.Enabled)
                {
                    this.view.SelectedRange = EDisplayRange.eOneTimeRange;
                }

                SetViewData();
                this.view.IntervalBuild();
                this.Reset(true);
            }
        }
        private void dtFrom_ValueChanged(object sender, System.EventArgs e)
        {
            this.ErrorProvider.SetError(this.dtFrom, string.Empty);
            this.ErrorProvider.SetError(this.dtTo, string.Empty);

            UltraDateTimeEditor picker = sender as UltraDateTimeEditor;
            if (this.view.CdsDisplayFrom != picker.DateTime)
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
            if (this.view.CdsDisplayTo != picker.DateTime)
            {
                if (this.PropertyChanged != null)
                {
                    if (this.IsDesignerMode())
                    {
                        this.ErrorProvider.SetError(this.dtFrom, string.Empty);
                        this.ErrorProvider.SetError(this.dtTo, string.Empty);
                        if (this.IsDirty)
                        {
                            this.PropertyChanged(picker, new PropertyChangeEventArgs(picker.Name, picker.Value));
                        }
                    }
                }
            }
        }
        private void FromToDates_SizeChanged(object sender, EventArgs e)
        {
            dtTo.Size = new Size(this.Size.Width - 66, dtTo.Size.Height);
            dtFrom.Size = new Size(this.Size.Width - 66, dtFrom.Size.Height);
        }
    }
}
