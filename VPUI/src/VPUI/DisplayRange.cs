/*
 * Hosts a period picker for a view: a dropdown of display ranges, a spin box for the number of
 * periods and a from/to date pair. InitializeControl must run first; it stores the view, fills the
 * dropdown for the data span and seeds the spin box, with event handlers detached meanwhile.
 * Later, dropdown, spin box and date edits write DisplayRange, Days or dates back into that view
 * and call ApplyDisplayRange. SaveProperties commits the current choice, and the private handlers
 * call ValidateChildren so the spin box's Validating rule runs.
 */
using Bindings;

using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Utility;
using Utility.Helpers;

using GaldaZa;
using GaldaZa.Resources;

using Infragistics.Win.UltraWinEditors;

using VPModel;
namespace VPUI
{
    public class DisplayRange : UserControl
    {
        /// <summary>
        /// Shared by every handler below; it stays null until InitializeControl runs, so that call
        /// must come before any user edit reaches a handler.
        /// </summary>
        private VPModel.View m_View;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbRanges;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.NumericUpDown numNoOfPeriods;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        private FromToDates c_FromToDates;

        private DateTime m_HistoricalBegin = DateTime.MinValue;
        private DateTime m_HistoricalEnd = DateTime.MinValue;

        public DisplayRange()
        {
            // Opaque with AllPaintingInWmPaint means the control does not paint its background
            // separately, and OptimizedDoubleBuffer buffers the paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        public static string DisplayRangeValues
        {
            // The item names are read by a hidden key (empty): the range names stand in for them.
            get { return UiResources.DataRangeComboItems ?? string.Join(";", Enum.GetNames(typeof(EDisplayRange))); }
        }

        /// <summary>
        /// Returns the largest range that fits the data span; InitializeControl casts it to an int
        /// and uses it as the selected index, so each item's position must match its enum value.
        /// </summary>
        public static EDisplayRange PopulateDisplayRange(ComboBox cb, VPModel.View view, string dataBegin)
        {
            cb.BeginUpdate();
            cb.Items.Clear();

            DateTime dtFrom = view.DataFrom;
            int interval = 0; TimeSpan diff;

            // For an expired contract the span runs from DataFrom to the expiry date rather than
            // to DataTo.
            if (view.Contract.IsExpired())
            {
                diff = view.Contract.ExpireDate - dtFrom;
                interval = diff.Days;
            }
            else
            {
                diff = view.DataTo - view.DataFrom;
                interval = diff.Days;
            }

            // The first two chunks are always added, then the loop appends the chunk at each enum
            // value from Days14 up to the chosen range.
            string[] formatChunks = DisplayRangeValues.Split(new Char[] { ';' });
            cb.Items.Add(formatChunks[0]);
            cb.Items.Add(formatChunks[1]);

            // If dataBegin does not parse, the start value is Months9, and it stays that way only
            // when the span is 8 days or less.
            EDisplayRange rangeValue = EnumUtils.ParseEnum<EDisplayRange>(dataBegin, EDisplayRange.Months9);

            // Thresholds run from longest to shortest, so the first match wins; for example an
            // interval of 400 days fails 1463, 1097 and 732 but passes 366, giving Months12.
            if (interval > 1463)
                rangeValue = EDisplayRange.Months48;
            else if (interval > 1097)
                rangeValue = EDisplayRange.Months36;
            else if (interval > 732)
                rangeValue = EDisplayRange.Months24;
            else if (interval > 366)
                rangeValue = EDisplayRange.Months12;
            else if (interval > 273)
                rangeValue = EDisplayRange.Months9;
            else if (interval > 183)
                rangeValue = EDisplayRange.Months6;
            else if (interval > 93)
                rangeValue = EDisplayRange.Months3;
            else if (interval > 62)
                rangeValue = EDisplayRange.Months2;
            else if (interval > 28)
                rangeValue = EDisplayRange.Months1;
            else if (interval > 14)
                rangeValue = EDisplayRange.Days14;
            else if (interval > 8)
                rangeValue = EDisplayRange.Days14;

            // Populate it all up until base value
            for (EDisplayRange i = EDisplayRange.Days14; i <= rangeValue; i++)
            {
                cb.Items.Add(formatChunks[(int)i]);
            }

            cb.EndUpdate();

            return rangeValue;
        }

        public void InitializeControl(VPModel.View view, string dataBegin)
        {
            m_View = view;            

            c_FromToDates.InitializeControl(view);

            m_HistoricalBegin = view.DataBegin;
            m_HistoricalEnd = view.DataEnd;

            int dataBeginUpper = (int)view.DisplayRange;

            // Detached so the programmatic selection below does not run OnDateRangeChanged; it is
            // attached again at the end.
            cmbRanges.SelectedIndexChanged -= new EventHandler(OnDateRangeChanged);

            // Always display valid items in dropdown
            cmbRanges.SelectedIndex = (int)PopulateDisplayRange(cmbRanges, view, dataBegin);
            // Caps the selection at the view's stored range; for example a stored value of 3 and a
            // populated maximum of 5 select index 3.
            cmbRanges.SelectedIndex = Math.Min(dataBeginUpper, cmbRanges.SelectedIndex);

            ConfigureOnDateRange();

            int totalPeriods = GaldaZa.Utility.CountPeriods(view.DataBegin, view.DataEnd);

            EDisplayRange displayRange = (EDisplayRange)cmbRanges.SelectedIndex;

            // The number of periods can only be edited when no fixed range is selected.
            numNoOfPeriods.Enabled = (displayRange != EDisplayRange.Days) ? false : true;

            numNoOfPeriods.Minimum = (decimal)view.MinDays;

            numNoOfPeriods.Maximum = (decimal)view.MaxDays;

            numNoOfPeriods.ValueChanged -= new EventHandler(numDateRange_ValueChanged);

            // Keep the number of periods within the allowed bounds
            int noOfPeriods;
            // With MinDays 3 and MaxDays 100, a stored Days of 2 falls back to the period count
            // from DataBegin to DataEnd, and 150 is cut to 100.
            if (view.Days <= view.MaxDays)
                noOfPeriods = ((decimal)view.Days < numNoOfPeriods.Minimum) ? totalPeriods : view.Days;
            else
                noOfPeriods = view.MaxDays;
            numNoOfPeriods.Value = noOfPeriods;

            // Date range, validate the date value.
            c_FromToDates.PropertyChanged += new FromToDates.PropertyChangeHandler(OnDateRangeChanged);

            // Setup event handlers
            cmbRanges.SelectedIndexChanged += new EventHandler(OnDateRangeChanged);
            numNoOfPeriods.ValueChanged += new EventHandler(numDateRange_ValueChanged);
        }

        private void OnDateRangeChanged(Object sender, PropertyChangeEventArgs e)
        {
            // Runs the spin box's Validating rule; the control sets AutoValidate to Disable, so
            // validation happens only through these explicit calls.
            if (ValidateChildren() == false) return;

            DateTime dtTime = Convert.ToDateTime(e.NewDate);
            int totalPeriod = 0, totalPeriodEnd, totalPeriodStart;

            // Both counts are taken up front, but only the one for the edited end is used below.
            totalPeriodEnd = GaldaZa.Utility.CountPeriods(dtTime, m_View.DataEnd);
            totalPeriodStart = GaldaZa.Utility.CountPeriods(m_View.DataBegin, dtTime);

            // Determined which date changed in the Custom Date Range
            if (e.PropertyName == Resource.Captions.captionDateFrom && dtTime <= m_View.DataEnd)
            {
                // From date was changed - boundary value testing
                if (totalPeriodEnd >= numNoOfPeriods.Minimum && totalPeriodEnd <= numNoOfPeriods.Maximum)
                    totalPeriod = GaldaZa.Utility.CountPeriods(dtTime, m_View.DataEnd);
            }
            else
            {
                // To date was changed - boundary value testing
                if (totalPeriodStart >= numNoOfPeriods.Minimum && totalPeriodStart <= numNoOfPeriods.Maximum)
                    totalPeriod = GaldaZa.Utility.CountPeriods(m_View.DataBegin, dtTime);
            }

            // Adjust the value from the newly calculated date values 
            if (totalPeriod >= m_View.MinDays)
                numNoOfPeriods.Value = Convert.ToInt32(totalPeriod);
            else
                ValidateChildren();
        }

        /// <summary>
        /// Enables the date pair only for Custom and the spin box only for Days, both read from the
        /// view's stored range rather than the dropdown.
        /// </summary>
        private void ConfigureOnDateRange()
        {
            EDisplayRange displayRange = m_View.DisplayRange;
            switch (displayRange)
            {
                case EDisplayRange.Custom: 
                    c_FromToDates.Enabled = true;
                    numNoOfPeriods.Enabled = false;
                    break;
                case EDisplayRange.Days:
                    c_FromToDates.Enabled = false;
                    numNoOfPeriods.Enabled = true;
                    break;
                default :
                    c_FromToDates.Enabled = false;
                    numNoOfPeriods.Enabled = false;
                    break;
            }
        }

        public bool IsDirty
        {
            get { return c_FromToDates.IsDirty; }
        }

        /// <summary>
        /// Handles a dropdown change; the selected index is cast straight to the enum and written
        /// to the view before the range is applied.
        /// </summary>
        private void OnDateRangeChanged(Object sender, EventArgs e)
        {
            m_View.DisplayRange = (EDisplayRange)cmbRanges.SelectedIndex;

            EDisplayRange displayRange = m_View.DisplayRange;
            switch (displayRange)
            {
                case EDisplayRange.Custom:
                    c_FromToDates.Enabled = true;
                    numNoOfPeriods.Enabled = false;
                    m_View.ApplyDisplayRange();
                    break;
                case EDisplayRange.Days:
                    // The spin box value is copied into the view before ApplyDisplayRange, so the
                    // number of periods drives the new dates.
                    m_View.Days = Convert.ToInt32(numNoOfPeriods.Value);
                    m_View.ApplyDisplayRange();
                    c_FromToDates.Enabled = false;
                    numNoOfPeriods.Enabled = true;
                    // Clamped because the view may return more days than the spin box Maximum
                    // allows.
                    numNoOfPeriods.Value = Math.Min((decimal)m_View.Days, numNoOfPeriods.Maximum);
                    c_FromToDates.Reset(false);
                    break;
                default:
                    m_View.ApplyDisplayRange();
                    c_FromToDates.Enabled = false;
                    numNoOfPeriods.Enabled = false;
                    numNoOfPeriods.Value = m_View.Days;
                    break;
            }
        }

        /// <summary>
        /// Returns false if validation fails or either custom date has an error, after showing the
        /// error; otherwise commits the selection and returns true.
        /// </summary>
        public bool SaveProperties()
        {
            if (ValidateChildren() == false) return false;

            // Save setting ahead of changed criteria
            m_View.DisplayRange = (EDisplayRange)cmbRanges.SelectedIndex;

            if (m_View.DisplayRange == EDisplayRange.Custom)
            {
                // Pushes the edited dates into the view before their error strings are read.
                c_FromToDates.SetViewData();

                string errorDtFrom = c_FromToDates.GetDtFromError();

                if (errorDtFrom != String.Empty)
                {
                    MessageBox.Show(this, errorDtFrom, ProductTitle + Resource.Label.lblErrorInvalidDate,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                string errorDtTo = c_FromToDates.GetDtToError();

                if (errorDtTo != String.Empty)
                {
                    MessageBox.Show(this, errorDtTo, ProductTitle + Resource.Label.lblErrorInvalidDate,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            // Apply date calculation only for the custom range or a number of periods.
            if (m_View.DisplayRange == EDisplayRange.Days || m_View.DisplayRange == EDisplayRange.Custom)
            {
                // Writes the days back, applies them, then shows the value the view settled on.
                m_View.Days = Convert.ToInt32(numNoOfPeriods.Value);
                m_View.ApplyDisplayRange();
                numNoOfPeriods.Value = m_View.Days;

                c_FromToDates.Reset(true);
            }

            return true;
        }

        private void numDateRange_ValueChanged(object sender, EventArgs e)
        {
            // Only reacts while the spin box has focus, which separates user edits from the values
            // set in code by the other handlers.
            if (numNoOfPeriods.Focused)
            {
                if (ValidateChildren() == true)
                {
                    // Any user edit of the number switches the view to the Days range even if
                    // another range was selected.
                    m_View.DisplayRange = EDisplayRange.Days;
                    m_View.Days = Convert.ToInt32(numNoOfPeriods.Value);
                    m_View.ApplyDisplayRange();

                    c_FromToDates.SetViewData();
                    numNoOfPeriods.Value = m_View.Days;
                    c_FromToDates.Reset(true);
                }
            }
        }

        /// <summary>
        /// Applies only in Days mode; the allowed range is MinDays up to the whole days between
        /// DataFrom and DataTo, for example 30 for January 1 to January 31.
        /// </summary>
        private void numDateRange_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_View.DisplayRange == EDisplayRange.Days)
            {
                int numOfDays = (m_View.DataTo - m_View.DataFrom).Days;

                if (numNoOfPeriods.Value < m_View.MinDays || numNoOfPeriods.Value > numOfDays)
                {
                    string message = String.Format(UiResources.VPUIDaysBetween, m_View.MinDays, numOfDays);
                    MessageBox.Show(this, message, String.Format(Resource.Label.lblWarning, ProductTitle, UiResources.VPUIWarningText), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Cancelling keeps focus on the spin box and makes ValidateChildren return
                    // false, so callers stop.
                    e.Cancel = true;
                    numNoOfPeriods.Focus();
                    // Selects as many characters as the Maximum has digits, so the user can type
                    // over the value.
                    numNoOfPeriods.Select(0, numNoOfPeriods.Maximum.ToString().Length);
                }
                else
                    errorProvider1.SetError(numNoOfPeriods, String.Empty);
            }
        }

        /// <summary>
        /// Used as the prefix of message box captions; it can be replaced through ProductTitle.
        /// </summary>
        private string _ProductTitle = UiResources.ProductTitle;
        public String ProductTitle
        {
            set { _ProductTitle = value; }
            get { return _ProductTitle; }
        }

        #region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			// Only managed components are disposed, and only when called from Dispose rather than
			// a finalizer.
			if( disposing ) 
			{
				if(components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.c_FromToDates = new VPUI.FromToDates();
            this.label2 = new System.Windows.Forms.Label();
            this.numNoOfPeriods = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRanges = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNoOfPeriods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.c_FromToDates);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numNoOfPeriods);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbRanges);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(359, 200);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Period";
            // 
            // c_FromToDates
            // 
            this.c_FromToDates.Enabled = false;
            this.c_FromToDates.Location = new System.Drawing.Point(6, 61);
            this.c_FromToDates.Margin = new System.Windows.Forms.Padding(5);
            this.c_FromToDates.Name = "c_FromToDates";
            this.c_FromToDates.Size = new System.Drawing.Size(322, 71);
            this.c_FromToDates.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 31);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Show";
            // 
            // numNoOfPeriods
            // 
            this.numNoOfPeriods.Location = new System.Drawing.Point(59, 144);
            this.numNoOfPeriods.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.numNoOfPeriods.Maximum = new decimal(new int[] {
            9000,
            0,
            0,
            0});
            this.numNoOfPeriods.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numNoOfPeriods.Name = "numNoOfPeriods";
            this.numNoOfPeriods.Size = new System.Drawing.Size(110, 22);
            this.numNoOfPeriods.TabIndex = 2;
            this.numNoOfPeriods.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numNoOfPeriods.ValueChanged += new System.EventHandler(this.numDateRange_ValueChanged);
            this.numNoOfPeriods.Validating += new System.ComponentModel.CancelEventHandler(this.numDateRange_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 144);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 17);
            this.label1.TabIndex = 5;
            this.label1.Text = "Range";
            // 
            // cmbRanges
            // 
            this.cmbRanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRanges.FormattingEnabled = true;
            this.cmbRanges.Items.AddRange(new object[] {
            "Range",
            "1 Year",
            "8 Months",
            "6 Months",
            "3 Months",
            "2 Months",
            "6 Weeks",
            "4 Weeks",
            "2 Weeks",
            "1 Week",
            "3 Days",
            "2 Days",
            "1 Day"});
            this.cmbRanges.Location = new System.Drawing.Point(59, 31);
            this.cmbRanges.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmbRanges.Name = "cmbRanges";
            this.cmbRanges.Size = new System.Drawing.Size(109, 24);
            this.cmbRanges.TabIndex = 0;
            this.cmbRanges.SelectedIndexChanged += new System.EventHandler(this.OnDateRangeChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DisplayRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DisplayRange";
            this.Size = new System.Drawing.Size(359, 200);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNoOfPeriods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
    }
}
