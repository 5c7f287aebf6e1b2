/*
 * A small dialog lets the user pick a day count for a View, bounded by the view's MinDays and
 * MaxDays. The constructor fits the view's current Days into that range and preselects the number.
 * OK runs validation and then writes the value back to the view. Cancel detaches the range check
 * and does not cause validation, so it can close the dialog without a warning. Out-of-range values
 * produce a message box and return focus to the spinner.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VPModel;
using View = VPModel.View;
using Infragistics.Win;
using VPHelper;
using System.Linq;
using VPProv;
using CyriRaMgr;
using Singletons;

namespace CyriRa
{
    public class FormDays : Form
    {
        private readonly View _view;

        public FormDays(View view)
        {
            _view = view;

            InitializeComponent();
            this.ToolTip.Active = false;
            this.helpProvider.HelpNamespace = CyriRa.FormMain.HelpFileName;
            this.Days.CausesValidation = true;
            // The view's limits replace the designer's range of 3 to 9000.
            this.Days.Minimum = view.MinDays;
            this.Days.Maximum = view.MaxDays;
            // NumericUpDown throws when Value is set outside Minimum and Maximum, so the stored
            // count is clamped first; for example, Days 0 with MinDays 3 shows 3.
            if (view.Days < this.Days.Minimum)
            {
                this.Days.Value = this.Days.Minimum;
            }
            else if (view.Days > this.Days.Maximum)
            {
                this.Days.Value = this.Days.Maximum;
            }
            else
            {
                this.Days.Value = Math.Min(view.Days, this.Days.Maximum);
            }

            // Highlights the whole number so that typing replaces it.
            this.Days.Select(0, this.Days.Value.ToString().Length);
        }

        public View View
        {
            get
            {
                return _view;
            }
        }

        private void FormDays_Load(object sender, EventArgs e)
        {
            Rectangle bounds = FormMain.Instance.RectangleToScreen(FormMain.Instance.ClientRectangle);
            // Places the dialog 194 and 60 pixels right of and below the main form's client-area
            // corner, in screen coordinates.
            this.Location = new System.Drawing.Point(bounds.Left + 194, bounds.Top + 60);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Days.Validating -= this.Days_Validating;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Validation runs before the value is read, so the range check sees what was typed.
            this.ValidateChildren();
            _view.Days = Decimal.ToInt32(this.Days.Value);
        }

        private void Days_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.Days.Value < _view.MinDays || this.Days.Value > _view.MaxDays)
            {
                e.Cancel = true;
                string str = UiResources.CyriRaDaysBetween;
                object obj = _view.MinDays;
                // TotalDays of FromDays(MaxDays) equals MaxDays, so the message shows both bounds.
                TimeSpan timeSpan = TimeSpan.FromDays(_view.MaxDays);
                string text = string.Format(str, obj, (object)timeSpan.TotalDays);
                MessageBox.Show((IWin32Window)this, text, string.Format(Durations.Get(15200), AppMgr.Instance.GetProductTitle(), UiResources.CyriRaWarningText), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Days.Focus();
                this.Days.Select(0, this.Days.Maximum.ToString().Length);
            }
            else
                this.errorProvider1.SetError((Control)this.Days, string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = (IContainer)new System.ComponentModel.Container();
            this.Days = new NumericUpDown();
            this.DaysLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.helpProvider = new HelpProvider();
            this.ToolTip = new ToolTip(this.components);
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)this.Days).BeginInit();
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            this.SuspendLayout();
            this.Days.AutoSize = true;
            this.Days.Location = new System.Drawing.Point(11, 30);
            this.Days.Margin = new Padding(4, 4, 4, 4);
            this.Days.Maximum = new Decimal(new int[4]
            {
                9000,
        0,
        0,
        0
            });
            this.Days.Minimum = new Decimal(new int[4]
            {
                3,
        0,
        0,
        0
            });
            this.Days.Name = "Days";
            this.Days.Size = new System.Drawing.Size(110, 22);
            this.Days.TabIndex = 1;
            this.Days.Value = new Decimal(new int[4]
            {
                3,
        0,
        0,
        0
            });
            this.Days.Validating += new CancelEventHandler(this.Days_Validating);
            this.DaysLabel.AutoSize = true;
            this.DaysLabel.Location = new System.Drawing.Point(11, 5);
            this.DaysLabel.Margin = new Padding(4, 0, 4, 0);
            this.DaysLabel.Name = "DaysLabel";
            this.DaysLabel.Size = new System.Drawing.Size(111, 17);
            this.DaysLabel.TabIndex = 0;
            this.DaysLabel.Text = Durations.Get(15257);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(4, 65);
            this.okButton.Margin = new Padding(4, 4, 4, 4);
            this.okButton.Name = "OKButton";
            this.okButton.Size = new System.Drawing.Size(61, 29);
            this.okButton.TabIndex = 2;
            this.okButton.TabStop = true;
            this.okButton.Text = Durations.Get(247);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(68, 65);
            this.cancelButton.Margin = new Padding(4, 4, 4, 4);
            this.cancelButton.Name = "HelpButton";
            this.cancelButton.Size = new System.Drawing.Size(61, 29);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.TabStop = true;
            this.cancelButton.Text = Durations.Get(10598);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.errorProvider1.ContainerControl = this;
            this.AcceptButton = (IButtonControl)this.okButton;
            this.AutoScaleDimensions = new SizeF(120f, 120f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = (IButtonControl)this.cancelButton;
            this.ClientSize = new Size(134, 64);
            this.ControlBox = false;
            this.Controls.Add((Control)this.cancelButton);
            this.Controls.Add((Control)this.okButton);
            this.Controls.Add((Control)this.Days);
            this.Controls.Add((Control)this.DaysLabel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpKeyword((Control)this, Durations.Get(15299));
            this.helpProvider.SetHelpNavigator((Control)this, HelpNavigator.KeywordIndex);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "DaysForm";
            this.helpProvider.SetShowHelp((Control)this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormDays_Load);
            ((ISupportInitialize)this.Days).EndInit();
            ((ISupportInitialize)this.errorProvider1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private NumericUpDown Days;
        private Label DaysLabel;
        private Button okButton;
        private Button cancelButton;
        private HelpProvider helpProvider;
        private ToolTip ToolTip;
        private ErrorProvider errorProvider1;
        private IContainer components;
    }
}
