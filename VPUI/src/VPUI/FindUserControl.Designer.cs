namespace VPUI
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    partial class FindUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox m_ctxMarketCombo;
        private System.Windows.Forms.Button m_btnSearch;
        private System.Windows.Forms.ToolTip m_ttpMain;
        private System.Windows.Forms.TableLayoutPanel m_tlpLayout;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ctxMarketCombo = new System.Windows.Forms.ComboBox();
            this.m_btnSearch = new System.Windows.Forms.Button();
            this.m_ttpMain = new System.Windows.Forms.ToolTip(this.components);
            this.m_tlpLayout = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpLayout.SuspendLayout();
            this.SuspendLayout();
            //
            // m_ctxMarketCombo
            //
            this.m_ctxMarketCombo.Dock = DockStyle.Fill;
            this.m_ctxMarketCombo.FormattingEnabled = true;
            this.m_ctxMarketCombo.Location = new Point(0, 1);
            this.m_ctxMarketCombo.Margin = new Padding(0, 1, 0, 0);
            this.m_ctxMarketCombo.Name = "m_ctxMarketCombo";
            this.m_ctxMarketCombo.Size = new Size(216, 21);
            this.m_ctxMarketCombo.TabIndex = 4;
            this.m_ctxMarketCombo.Text = FIND_PLACEHOLDER;
            this.m_ctxMarketCombo.Enter += new EventHandler(this.OnComboEnter);
            this.m_ctxMarketCombo.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            this.m_ctxMarketCombo.TextChanged += new EventHandler(this.OnTextChanged);
            //
            // m_btnSearch
            //
            this.m_btnSearch.AutoSize = true;
            this.m_btnSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_btnSearch.Enabled = false;
            this.m_btnSearch.Image = global::Bindings.UiResources.Search1;
            this.m_btnSearch.Location = new Point(219, 0);
            this.m_btnSearch.Margin = new Padding(3, 0, 0, 0);
            this.m_btnSearch.Name = "m_btnSearch";
            this.m_btnSearch.Size = new Size(22, 22);
            this.m_btnSearch.TabIndex = 5;
            this.m_ttpMain.SetToolTip(this.m_btnSearch, "Search");
            this.m_btnSearch.UseVisualStyleBackColor = true;
            this.m_btnSearch.Click += new EventHandler(this.OnSearchClick);
            //
            // m_ttpMain
            //
            this.m_ttpMain.ShowAlways = true;
            //
            // m_tlpLayout
            //
            this.m_tlpLayout.AutoSize = true;
            this.m_tlpLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_tlpLayout.ColumnCount = 2;
            this.m_tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.m_tlpLayout.ColumnStyles.Add(new ColumnStyle());
            this.m_tlpLayout.Controls.Add(this.m_ctxMarketCombo, 0, 0);
            this.m_tlpLayout.Controls.Add(this.m_btnSearch, 1, 0);
            this.m_tlpLayout.Dock = DockStyle.Fill;
            this.m_tlpLayout.Location = new System.Drawing.Point(0, 0);
            this.m_tlpLayout.Margin = new Padding(0);
            this.m_tlpLayout.Name = "m_tlpLayout";
            this.m_tlpLayout.RowCount = 1;
            this.m_tlpLayout.RowStyles.Add(new RowStyle());
            this.m_tlpLayout.Size = new Size(241, 22);
            this.m_tlpLayout.TabIndex = 6;
            //
            // FindUserControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.m_tlpLayout);
            this.DoubleBuffered = true;
            this.Margin = new Padding(0);
            this.Name = "FindUserControl";
            this.Size = new Size(241, 22);
            this.Leave += new EventHandler(this.OnFindLeave);
            this.m_tlpLayout.ResumeLayout(false);
            this.m_tlpLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
