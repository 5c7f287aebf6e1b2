namespace VPUI
{
    partial class FromToDates
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblFrom;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtFrom;
        private System.Windows.Forms.Label lblTo;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtTo;
        private System.Windows.Forms.ErrorProvider ErrorProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtFrom = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtTo = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(8, 6);
            this.lblFrom.Name = Bindings.EncodedStringTable.ReadString(1517);
            this.lblFrom.Size = new System.Drawing.Size(30, 13);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = Bindings.EncodedStringTable.ReadString(1536);
            // 
            // dtFrom
            // 
            this.dtFrom.Enabled = false;
            this.dtFrom.Location = new System.Drawing.Point(42, 6);
            this.dtFrom.MaskInput = Bindings.EncodedStringTable.ReadString(1545);
            this.dtFrom.Name = Bindings.EncodedStringTable.ReadString(767);
            this.dtFrom.Nullable = false;
            this.dtFrom.PromptChar = ' ';
            this.dtFrom.Size = new System.Drawing.Size(88, 21);
            this.dtFrom.TabIndex = 0;
            this.dtFrom.ValueChanged += new System.EventHandler(this.dtFrom_ValueChanged);
            this.dtFrom.Validating += new System.ComponentModel.CancelEventHandler(this.dtFrom_Validating);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(8, 35);
            this.lblTo.Name = Bindings.EncodedStringTable.ReadString(1576);
            this.lblTo.Size = new System.Drawing.Size(20, 13);
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = Bindings.EncodedStringTable.ReadString(1591);
            // 
            // dtTo
            // 
            this.dtTo.Enabled = false;
            this.dtTo.Location = new System.Drawing.Point(42, 35);
            this.dtTo.MaskInput = Bindings.EncodedStringTable.ReadString(1545);
            this.dtTo.Name = Bindings.EncodedStringTable.ReadString(1596);
            this.dtTo.Nullable = false;
            this.dtTo.PromptChar = ' ';
            this.dtTo.Size = new System.Drawing.Size(88, 21);
            this.dtTo.TabIndex = 1;
            this.dtTo.ValueChanged += new System.EventHandler(this.dtTo_ValueChanged);
            this.dtTo.Validating += new System.ComponentModel.CancelEventHandler(this.dtTo_Validating);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // FromToDates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.dtFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtTo);
            this.Name = Bindings.EncodedStringTable.ReadString(1607);
            this.Size = new System.Drawing.Size(156, 61);
            this.SizeChanged += new System.EventHandler(this.FromToDates_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
