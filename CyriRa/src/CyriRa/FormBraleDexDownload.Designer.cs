namespace CyriRa
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinProgressBar;
    using Infragistics.Win.UltraWinTabControl;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Appearance = Infragistics.Win.Appearance;

    partial class FormBraleDexDownload
    {
        private void InitializeComponent()
        {
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            Appearance appearance33 = new Appearance();
            Appearance appearance34 = new Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBraleDexDownload));
            Appearance appearance35 = new Appearance();
            Appearance appearance36 = new Appearance();
            Appearance appearance37 = new Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new UltraTab();
            Appearance appearance38 = new Appearance();
            this.initialPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.instructionLabel = new UltraLabel();
            this.emptyStateLabel = new UltraLabel();
            this.retryButton = new Infragistics.Win.Misc.UltraButton();
            this.progressTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.clientIdEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.endDateEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.bannerLabel = new UltraLabel();
            this.dateLabel = new UltraLabel();
            this.regionLabel = new UltraLabel();
            this.closeButton = new Infragistics.Win.Misc.UltraButton();
            this.completedTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.headingLabel = new UltraLabel();
            this.subheadingLabel = new UltraLabel();
            this.footnoteLabel = new UltraLabel();
            this.browseButton = new Infragistics.Win.Misc.UltraButton();
            this.pBarsPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.errorLabel = new UltraLabel();
            this.summaryLabel = new UltraLabel();
            this.statusLabel = new UltraLabel();
            this.startButton = new Infragistics.Win.Misc.UltraButton();
            this.progressPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.infoLabel = new System.Windows.Forms.Label();
            this.enabledCheckBox = new System.Windows.Forms.CheckBox();
            this.footerLabel = new UltraLabel();
            this.downloadProgressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.warningLabel = new UltraLabel();
            this.cancelButton = new Infragistics.Win.Misc.UltraButton();
            this.captionLabel = new UltraLabel();
            this.hintLabel = new UltraLabel();
            this.noticeLabel = new UltraLabel();
            this.detailLabel = new UltraLabel();
            this.fileNameLabel = new UltraLabel();
            this.remainingLabel = new UltraLabel();
            this.progressLabel = new UltraLabel();
            this.percentLabel = new UltraLabel();
            this.speedLabel = new UltraLabel();
            this.elapsedLabel = new UltraLabel();
            this.exchangeLabel = new UltraLabel();
            this.versionLabel = new UltraLabel();
            this.subtitleLabel = new UltraLabel();
            this.titleLabel = new UltraLabel();
            this.exchangeColumn = new System.Windows.Forms.ColumnHeader();
            this.logoPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.mainTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.downloadButton = new Infragistics.Win.Misc.UltraButton();
            this.initialPage.SuspendLayout();
            this.progressTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clientIdEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEditor)).BeginInit();
            this.completedTabPage.SuspendLayout();
            this.pBarsPage.SuspendLayout();
            this.progressPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // initialPage
            // 
            this.initialPage.Controls.Add(this.instructionLabel);
            this.initialPage.Controls.Add(this.emptyStateLabel);
            this.initialPage.Controls.Add(this.retryButton);
            this.initialPage.Location = new Point(-10000, -10000);
            this.initialPage.Name = "initialPage";
            this.initialPage.Size = new Size(436, 421);
            // 
            // instructionLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BackColor2 = System.Drawing.Color.Transparent;
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance1.TextHAlignAsString = "Center";
            this.instructionLabel.Appearance = appearance1;
            this.instructionLabel.Font = new Font("Microsoft Sans Serif", 16F);
            this.instructionLabel.Location = new Point(35, 217);
            this.instructionLabel.Margin = new Padding(3, 2, 3, 2);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.instructionLabel.Size = new Size(348, 106);
            this.instructionLabel.TabIndex = 19;
            this.instructionLabel.Text = "";
            // 
            // emptyStateLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BackColor2 = System.Drawing.Color.Transparent;
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance2.TextHAlignAsString = "Center";
            this.emptyStateLabel.Appearance = appearance2;
            this.emptyStateLabel.Font = new Font("Microsoft Sans Serif", 16F);
            this.emptyStateLabel.Location = new Point(35, 33);
            this.emptyStateLabel.Margin = new Padding(3, 2, 3, 2);
            this.emptyStateLabel.Name = "emptyStateLabel";
            this.emptyStateLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.emptyStateLabel.Size = new Size(348, 189);
            this.emptyStateLabel.TabIndex = 18;
            this.emptyStateLabel.Text = "";
            // 
            // retryButton
            // 
            appearance3.AlphaLevel = 255;
            appearance3.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance3.BackColorAlpha = Alpha.Transparent;
            appearance3.BorderColor = System.Drawing.Color.DimGray;
            appearance3.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance3.BorderAlpha = Alpha.Transparent;
            appearance3.FontData.Name = "Microsoft Sans Serif";
            appearance3.FontData.SizeInPoints = 12F;
            appearance3.ForeColor = System.Drawing.Color.White;
            appearance3.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.retryButton.Appearance = appearance3;
            this.retryButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.retryButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.retryButton.BackColorInternal = System.Drawing.Color.Black;
            this.retryButton.Location = new Point(35, 327);
            this.retryButton.Margin = new Padding(3, 2, 3, 2);
            this.retryButton.Name = "retryButton";
            this.retryButton.Size = new Size(348, 45);
            this.retryButton.TabIndex = 17;
            this.retryButton.Text = "";
            this.retryButton.Click += new System.EventHandler(this.ShowProgressPage);
            // 
            // progressTabPage
            // 
            this.progressTabPage.Controls.Add(this.clientIdEditor);
            this.progressTabPage.Controls.Add(this.endDateEditor);
            this.progressTabPage.Controls.Add(this.bannerLabel);
            this.progressTabPage.Controls.Add(this.dateLabel);
            this.progressTabPage.Controls.Add(this.regionLabel);
            this.progressTabPage.Controls.Add(this.closeButton);
            this.progressTabPage.Location = new Point(-10000, -10000);
            this.progressTabPage.Name = "progressTabPage";
            this.progressTabPage.Size = new Size(436, 421);
            // 
            // clientIdEditor
            // 
            this.clientIdEditor.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.clientIdEditor.Location = new Point(29, 129);
            this.clientIdEditor.Name = "clientIdEditor";
            this.clientIdEditor.Size = new Size(348, 39);
            this.clientIdEditor.TabIndex = 22;
            // 
            // endDateEditor
            // 
            this.endDateEditor.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.endDateEditor.Location = new Point(29, 230);
            this.endDateEditor.Name = "endDateEditor";
            this.endDateEditor.PasswordChar = '*';
            this.endDateEditor.Size = new Size(348, 39);
            this.endDateEditor.TabIndex = 23;
            // 
            // bannerLabel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.BackColor2 = System.Drawing.Color.Transparent;
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            appearance4.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance4.TextHAlignAsString = "Center";
            this.bannerLabel.Appearance = appearance4;
            this.bannerLabel.Font = new Font("Microsoft Sans Serif", 16F);
            this.bannerLabel.Location = new Point(29, 187);
            this.bannerLabel.Margin = new Padding(3, 2, 3, 2);
            this.bannerLabel.Name = "bannerLabel";
            this.bannerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.bannerLabel.Size = new Size(348, 38);
            this.bannerLabel.TabIndex = 21;
            this.bannerLabel.Text = "";
            // 
            // dateLabel
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            appearance5.BackColor2 = System.Drawing.Color.Transparent;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance5.TextHAlignAsString = "Center";
            this.dateLabel.Appearance = appearance5;
            this.dateLabel.Font = new Font("Microsoft Sans Serif", 16F);
            this.dateLabel.Location = new Point(29, 86);
            this.dateLabel.Margin = new Padding(3, 2, 3, 2);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateLabel.Size = new Size(348, 38);
            this.dateLabel.TabIndex = 20;
            this.dateLabel.Text = "";
            // 
            // regionLabel
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            appearance6.BackColor2 = System.Drawing.Color.Transparent;
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            appearance6.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance6.TextHAlignAsString = "Center";
            this.regionLabel.Appearance = appearance6;
            this.regionLabel.Font = new Font("Microsoft Sans Serif", 16F);
            this.regionLabel.Location = new Point(29, 12);
            this.regionLabel.Margin = new Padding(3, 2, 3, 2);
            this.regionLabel.Name = "regionLabel";
            this.regionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.regionLabel.Size = new Size(348, 70);
            this.regionLabel.TabIndex = 19;
            this.regionLabel.Text = "";
            // 
            // closeButton
            // 
            appearance7.AlphaLevel = 255;
            appearance7.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance7.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance7.BackColorAlpha = Alpha.Transparent;
            appearance7.BorderColor = System.Drawing.Color.DimGray;
            appearance7.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance7.BorderAlpha = Alpha.Transparent;
            appearance7.FontData.Name = "Microsoft Sans Serif";
            appearance7.FontData.SizeInPoints = 12F;
            appearance7.ForeColor = System.Drawing.Color.White;
            appearance7.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.closeButton.Appearance = appearance7;
            this.closeButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.closeButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.closeButton.BackColorInternal = System.Drawing.Color.Black;
            this.closeButton.Location = new Point(35, 327);
            this.closeButton.Margin = new Padding(3, 2, 3, 2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(348, 45);
            this.closeButton.TabIndex = 24;
            this.closeButton.Text = "";
            this.closeButton.Click += new System.EventHandler(this.OnLoginClicked);
            // 
            // completedTabPage
            // 
            this.completedTabPage.Controls.Add(this.headingLabel);
            this.completedTabPage.Controls.Add(this.subheadingLabel);
            this.completedTabPage.Controls.Add(this.footnoteLabel);
            this.completedTabPage.Controls.Add(this.browseButton);
            this.completedTabPage.Location = new Point(-10000, -10000);
            this.completedTabPage.Name = "completedTabPage";
            this.completedTabPage.Size = new Size(436, 421);
            // 
            // headingLabel
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            appearance8.BackColor2 = System.Drawing.Color.Transparent;
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance8.TextHAlignAsString = "Center";
            this.headingLabel.Appearance = appearance8;
            this.headingLabel.Font = new Font("Microsoft Sans Serif", 14F);
            this.headingLabel.Location = new Point(35, 243);
            this.headingLabel.Margin = new Padding(3, 2, 3, 2);
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.headingLabel.Size = new Size(348, 62);
            this.headingLabel.TabIndex = 24;
            this.headingLabel.Text = "";
            // 
            // subheadingLabel
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.BackColor2 = System.Drawing.Color.Transparent;
            appearance9.BorderColor = System.Drawing.Color.Transparent;
            appearance9.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance9.TextHAlignAsString = "Center";
            this.subheadingLabel.Appearance = appearance9;
            this.subheadingLabel.Font = new Font("Microsoft Sans Serif", 14F);
            this.subheadingLabel.Location = new Point(35, 90);
            this.subheadingLabel.Margin = new Padding(3, 2, 3, 2);
            this.subheadingLabel.Name = "subheadingLabel";
            this.subheadingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.subheadingLabel.Size = new Size(348, 134);
            this.subheadingLabel.TabIndex = 23;
            this.subheadingLabel.Text = "";
            // 
            // footnoteLabel
            // 
            appearance10.BackColor = System.Drawing.Color.Transparent;
            appearance10.BackColor2 = System.Drawing.Color.Transparent;
            appearance10.BorderColor = System.Drawing.Color.Transparent;
            appearance10.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance10.TextHAlignAsString = "Center";
            this.footnoteLabel.Appearance = appearance10;
            this.footnoteLabel.Font = new Font("Microsoft Sans Serif", 14F);
            this.footnoteLabel.Location = new Point(35, 15);
            this.footnoteLabel.Margin = new Padding(3, 2, 3, 2);
            this.footnoteLabel.Name = "footnoteLabel";
            this.footnoteLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.footnoteLabel.Size = new Size(348, 62);
            this.footnoteLabel.TabIndex = 22;
            this.footnoteLabel.Text = "";
            // 
            // browseButton
            // 
            appearance11.AlphaLevel = 255;
            appearance11.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance11.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance11.BackColorAlpha = Alpha.Transparent;
            appearance11.BorderColor = System.Drawing.Color.DimGray;
            appearance11.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance11.BorderAlpha = Alpha.Transparent;
            appearance11.FontData.Name = "Microsoft Sans Serif";
            appearance11.FontData.SizeInPoints = 12F;
            appearance11.ForeColor = System.Drawing.Color.White;
            appearance11.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.browseButton.Appearance = appearance11;
            this.browseButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.browseButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.browseButton.BackColorInternal = System.Drawing.Color.Black;
            this.browseButton.Location = new Point(35, 327);
            this.browseButton.Margin = new Padding(3, 2, 3, 2);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(348, 45);
            this.browseButton.TabIndex = 21;
            this.browseButton.Text = "";
            this.browseButton.Click += new System.EventHandler(this.OnStartDownloadClicked);
            // 
            // pBarsPage
            // 
            this.pBarsPage.Controls.Add(this.errorLabel);
            this.pBarsPage.Controls.Add(this.summaryLabel);
            this.pBarsPage.Controls.Add(this.statusLabel);
            this.pBarsPage.Controls.Add(this.downloadButton);
            this.pBarsPage.Controls.Add(this.startButton);
            this.pBarsPage.Location = new Point(0, 0);
            this.pBarsPage.Name = "pBarsPage";
            this.pBarsPage.Size = new Size(436, 421);
            // 
            // errorLabel
            // 
            appearance12.BackColor = System.Drawing.Color.Transparent;
            appearance12.BackColor2 = System.Drawing.Color.Transparent;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            appearance12.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance12.TextHAlignAsString = "Center";
            this.errorLabel.Appearance = appearance12;
            this.errorLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.errorLabel.Location = new Point(37, 139);
            this.errorLabel.Margin = new Padding(3, 2, 3, 2);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.errorLabel.Size = new Size(348, 98);
            this.errorLabel.TabIndex = 30;
            this.errorLabel.Text = "";
            // 
            // summaryLabel
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            appearance13.BackColor2 = System.Drawing.Color.Transparent;
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            appearance13.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance13.TextHAlignAsString = "Center";
            this.summaryLabel.Appearance = appearance13;
            this.summaryLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.summaryLabel.Location = new Point(5, 56);
            this.summaryLabel.Margin = new Padding(3, 2, 3, 2);
            this.summaryLabel.Name = "summaryLabel";
            this.summaryLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.summaryLabel.Size = new Size(418, 79);
            this.summaryLabel.TabIndex = 28;
            this.summaryLabel.Text = "";
            // 
            // statusLabel
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            appearance14.BackColor2 = System.Drawing.Color.Transparent;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance14.TextHAlignAsString = "Center";
            this.statusLabel.Appearance = appearance14;
            this.statusLabel.Font = new Font("Microsoft Sans Serif", 14F);
            this.statusLabel.Location = new Point(5, 23);
            this.statusLabel.Margin = new Padding(3, 2, 3, 2);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusLabel.Size = new Size(404, 40);
            this.statusLabel.TabIndex = 23;
            this.statusLabel.Text = "";
            // 
            // startButton
            // 
            appearance15.AlphaLevel = 255;
            appearance15.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance15.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance15.BackColorAlpha = Alpha.Transparent;
            appearance15.BorderColor = System.Drawing.Color.DimGray;
            appearance15.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance15.BorderAlpha = Alpha.Transparent;
            appearance15.FontData.Name = "Microsoft Sans Serif";
            appearance15.FontData.SizeInPoints = 12F;
            appearance15.ForeColor = System.Drawing.Color.White;
            appearance15.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.startButton.Appearance = appearance15;
            this.startButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.startButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.startButton.BackColorInternal = System.Drawing.Color.Black;
            this.startButton.Location = new Point(37, 333);
            this.startButton.Margin = new Padding(3, 2, 3, 2);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(348, 45);
            this.startButton.TabIndex = 18;
            this.startButton.Text = "";
            this.startButton.Click += new System.EventHandler(this.OnCloseClicked);
            // 
            // progressPage
            // 
            this.progressPage.Controls.Add(this.infoLabel);
            this.progressPage.Controls.Add(this.enabledCheckBox);
            this.progressPage.Controls.Add(this.footerLabel);
            this.progressPage.Controls.Add(this.downloadProgressBar);
            this.progressPage.Controls.Add(this.warningLabel);
            this.progressPage.Controls.Add(this.cancelButton);
            this.progressPage.Controls.Add(this.captionLabel);
            this.progressPage.Controls.Add(this.hintLabel);
            this.progressPage.Controls.Add(this.noticeLabel);
            this.progressPage.Controls.Add(this.detailLabel);
            this.progressPage.Controls.Add(this.fileNameLabel);
            this.progressPage.Controls.Add(this.remainingLabel);
            this.progressPage.Controls.Add(this.progressLabel);
            this.progressPage.Controls.Add(this.percentLabel);
            this.progressPage.Controls.Add(this.speedLabel);
            this.progressPage.Controls.Add(this.elapsedLabel);
            this.progressPage.Controls.Add(this.exchangeLabel);
            this.progressPage.Controls.Add(this.versionLabel);
            this.progressPage.Controls.Add(this.subtitleLabel);
            this.progressPage.Controls.Add(this.titleLabel);
            this.progressPage.Location = new Point(-10000, -10000);
            this.progressPage.Name = "progressPage";
            this.progressPage.Size = new Size(436, 421);
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.infoLabel.AutoSize = true;
            this.infoLabel.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            this.infoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.infoLabel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.infoLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.infoLabel.Location = new Point(314, 357);
            this.infoLabel.Margin = new Padding(2);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(64, 13);
            this.infoLabel.TabIndex = 21;
            this.infoLabel.Text = "Off";
            this.infoLabel.Visible = false;
            this.infoLabel.Click += new System.EventHandler(this.OnDownloadStopped);
            // 
            // enabledCheckBox
            // 
            this.enabledCheckBox.AutoSize = true;
            this.enabledCheckBox.Location = new Point(129, 396);
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.Size = new Size(137, 17);
            this.enabledCheckBox.TabIndex = 20;
            this.enabledCheckBox.Text = "Get how much was paid.";
            this.enabledCheckBox.UseVisualStyleBackColor = true;
            this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.OnRememberChanged);
            // 
            // footerLabel
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            appearance16.BackColor2 = System.Drawing.Color.Transparent;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance16.TextHAlignAsString = "Center";
            appearance16.TextVAlignAsString = "Middle";
            this.footerLabel.Appearance = appearance16;
            this.footerLabel.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.footerLabel.Location = new Point(198, 266);
            this.footerLabel.Margin = new Padding(3, 2, 3, 2);
            this.footerLabel.Name = "footerLabel";
            this.footerLabel.Size = new Size(136, 45);
            this.footerLabel.TabIndex = 15;
            this.footerLabel.Text = "";
            // 
            // downloadProgressBar
            // 
            appearance17.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.downloadProgressBar.Appearance = appearance17;
            appearance18.BackColor = System.Drawing.Color.FromArgb(116, 167, 43);
            appearance18.BackColor2 = System.Drawing.Color.FromArgb(116, 167, 43);
            appearance18.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.downloadProgressBar.FillAppearance = appearance18;
            this.downloadProgressBar.Location = new Point(26, 276);
            this.downloadProgressBar.Margin = new Padding(3, 2, 3, 2);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new Size(168, 24);
            this.downloadProgressBar.TabIndex = 7;
            this.downloadProgressBar.Text = "Operate on Temp Dir";
            this.downloadProgressBar.UseAppStyling = false;
            this.downloadProgressBar.Value = 50;
            // 
            // warningLabel
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            appearance19.BackColor2 = System.Drawing.Color.Transparent;
            appearance19.BorderColor = System.Drawing.Color.Transparent;
            appearance19.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance19.TextHAlignAsString = "Center";
            this.warningLabel.Appearance = appearance19;
            this.warningLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.warningLabel.Location = new Point(16, 11);
            this.warningLabel.Margin = new Padding(3, 2, 3, 2);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new Size(348, 39);
            this.warningLabel.TabIndex = 17;
            this.warningLabel.Text = "Bypassing Route (No TODS)";
            // 
            // cancelButton
            // 
            appearance20.AlphaLevel = 255;
            appearance20.BackColor = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance20.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance20.BackColorAlpha = Alpha.Transparent;
            appearance20.BorderColor = System.Drawing.Color.DimGray;
            appearance20.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance20.BorderAlpha = Alpha.Transparent;
            appearance20.FontData.Name = "Microsoft Sans Serif";
            appearance20.FontData.SizeInPoints = 12F;
            appearance20.ForeColor = System.Drawing.Color.White;
            appearance20.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.cancelButton.Appearance = appearance20;
            this.cancelButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.cancelButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cancelButton.BackColorInternal = System.Drawing.Color.Black;
            this.cancelButton.Location = new Point(37, 333);
            this.cancelButton.Margin = new Padding(3, 2, 3, 2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(348, 45);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // captionLabel
            // 
            appearance21.BackColor = System.Drawing.Color.Transparent;
            appearance21.BackColor2 = System.Drawing.Color.Transparent;
            appearance21.BorderColor = System.Drawing.Color.Transparent;
            appearance21.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance21.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance21.TextHAlignAsString = "Center";
            this.captionLabel.Appearance = appearance21;
            this.captionLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.captionLabel.Location = new Point(145, 238);
            this.captionLabel.Margin = new Padding(3, 2, 3, 2);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new Size(282, 34);
            this.captionLabel.TabIndex = 14;
            this.captionLabel.Text = "";
            // 
            // hintLabel
            // 
            appearance22.BackColor = System.Drawing.Color.Transparent;
            appearance22.BackColor2 = System.Drawing.Color.Transparent;
            appearance22.BorderColor = System.Drawing.Color.Transparent;
            appearance22.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance22.TextHAlignAsString = "Center";
            this.hintLabel.Appearance = appearance22;
            this.hintLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.hintLabel.Location = new Point(145, 208);
            this.hintLabel.Margin = new Padding(3, 2, 3, 2);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new Size(302, 24);
            this.hintLabel.TabIndex = 13;
            this.hintLabel.Text = "Acct. No.";
            // 
            // noticeLabel
            // 
            appearance23.BackColor = System.Drawing.Color.Transparent;
            appearance23.BackColor2 = System.Drawing.Color.Transparent;
            appearance23.BorderColor = System.Drawing.Color.Transparent;
            appearance23.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance23.TextHAlignAsString = "Center";
            this.noticeLabel.Appearance = appearance23;
            this.noticeLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.noticeLabel.Location = new Point(199, 169);
            this.noticeLabel.Margin = new Padding(3, 2, 3, 2);
            this.noticeLabel.Name = "noticeLabel";
            this.noticeLabel.Size = new Size(282, 41);
            this.noticeLabel.TabIndex = 12;
            this.noticeLabel.Text = "Member ID";
            // 
            // detailLabel
            // 
            appearance24.BackColor = System.Drawing.Color.Transparent;
            appearance24.BackColor2 = System.Drawing.Color.Transparent;
            appearance24.BorderColor = System.Drawing.Color.Transparent;
            appearance24.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance24.TextHAlignAsString = "Center";
            this.detailLabel.Appearance = appearance24;
            this.detailLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.detailLabel.Location = new Point(199, 141);
            this.detailLabel.Margin = new Padding(3, 2, 3, 2);
            this.detailLabel.Name = "detailLabel";
            this.detailLabel.Size = new Size(251, 35);
            this.detailLabel.TabIndex = 11;
            this.detailLabel.Text = "User Name";
            // 
            // fileNameLabel
            // 
            appearance25.BackColor = System.Drawing.Color.Transparent;
            appearance25.BackColor2 = System.Drawing.Color.Transparent;
            appearance25.BorderColor = System.Drawing.Color.Transparent;
            appearance25.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance25.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance25.TextHAlignAsString = "Center";
            this.fileNameLabel.Appearance = appearance25;
            this.fileNameLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fileNameLabel.Location = new Point(199, 113);
            this.fileNameLabel.Margin = new Padding(3, 2, 3, 2);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new Size(282, 35);
            this.fileNameLabel.TabIndex = 10;
            this.fileNameLabel.Text = "Password";
            // 
            // remainingLabel
            // 
            appearance26.BackColor = System.Drawing.Color.Transparent;
            appearance26.BackColor2 = System.Drawing.Color.Transparent;
            appearance26.BorderColor = System.Drawing.Color.Transparent;
            appearance26.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance26.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance26.TextHAlignAsString = "Center";
            this.remainingLabel.Appearance = appearance26;
            this.remainingLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.remainingLabel.Location = new Point(199, 83);
            this.remainingLabel.Margin = new Padding(3, 2, 3, 2);
            this.remainingLabel.Name = "remainingLabel";
            this.remainingLabel.Size = new Size(282, 35);
            this.remainingLabel.TabIndex = 9;
            this.remainingLabel.Text = "TODS BraleDex Downloads";
            // 
            // progressLabel
            // 
            appearance27.BackColor = System.Drawing.Color.Transparent;
            appearance27.BackColor2 = System.Drawing.Color.Transparent;
            appearance27.BorderColor = System.Drawing.Color.Transparent;
            appearance27.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance27.ForeColor = System.Drawing.Color.FromArgb(2, 227, 58);
            appearance27.TextHAlignAsString = "Center";
            this.progressLabel.Appearance = appearance27;
            this.progressLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.progressLabel.Location = new Point(199, 54);
            this.progressLabel.Margin = new Padding(3, 2, 3, 2);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new Size(159, 24);
            this.progressLabel.TabIndex = 8;
            this.progressLabel.Text = "";
            // 
            // percentLabel
            // 
            appearance28.BackColor = System.Drawing.Color.Transparent;
            appearance28.BackColor2 = System.Drawing.Color.Transparent;
            appearance28.BorderColor = System.Drawing.Color.Transparent;
            appearance28.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance28.TextHAlignAsString = "Right";
            this.percentLabel.Appearance = appearance28;
            this.percentLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.percentLabel.Location = new Point(0, 236);
            this.percentLabel.Margin = new Padding(3, 2, 3, 2);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new Size(138, 36);
            this.percentLabel.TabIndex = 6;
            this.percentLabel.Text = "";
            // 
            // speedLabel
            // 
            appearance29.BackColor = System.Drawing.Color.Transparent;
            appearance29.BackColor2 = System.Drawing.Color.Transparent;
            appearance29.BorderColor = System.Drawing.Color.Transparent;
            appearance29.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance29.TextHAlignAsString = "Right";
            this.speedLabel.Appearance = appearance29;
            this.speedLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.speedLabel.Location = new Point(0, 208);
            this.speedLabel.Margin = new Padding(3, 2, 3, 2);
            this.speedLabel.Name = "speedLabel";
            this.speedLabel.Size = new Size(138, 37);
            this.speedLabel.TabIndex = 5;
            this.speedLabel.Text = "";
            // 
            // elapsedLabel
            // 
            appearance30.BackColor = System.Drawing.Color.Transparent;
            appearance30.BackColor2 = System.Drawing.Color.Transparent;
            appearance30.BorderColor = System.Drawing.Color.Transparent;
            appearance30.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance30.TextHAlignAsString = "Right";
            this.elapsedLabel.Appearance = appearance30;
            this.elapsedLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.elapsedLabel.Location = new Point(-54, 169);
            this.elapsedLabel.Margin = new Padding(3, 2, 3, 2);
            this.elapsedLabel.Name = "elapsedLabel";
            this.elapsedLabel.Size = new Size(245, 41);
            this.elapsedLabel.TabIndex = 4;
            this.elapsedLabel.Text = "Show";
            // 
            // exchangeLabel
            // 
            appearance31.BackColor = System.Drawing.Color.Transparent;
            appearance31.BackColor2 = System.Drawing.Color.Transparent;
            appearance31.BorderColor = System.Drawing.Color.Transparent;
            appearance31.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance31.TextHAlignAsString = "Right";
            this.exchangeLabel.Appearance = appearance31;
            this.exchangeLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.exchangeLabel.Location = new Point(-18, 141);
            this.exchangeLabel.Margin = new Padding(3, 2, 3, 2);
            this.exchangeLabel.Name = "exchangeLabel";
            this.exchangeLabel.Size = new Size(209, 35);
            this.exchangeLabel.TabIndex = 3;
            this.exchangeLabel.Text = "Route Debug";
            // 
            // versionLabel
            // 
            appearance32.BackColor = System.Drawing.Color.Transparent;
            appearance32.BackColor2 = System.Drawing.Color.Transparent;
            appearance32.BorderColor = System.Drawing.Color.Transparent;
            appearance32.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance32.TextHAlignAsString = "Right";
            this.versionLabel.Appearance = appearance32;
            this.versionLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.versionLabel.Location = new Point(-34, 113);
            this.versionLabel.Margin = new Padding(3, 2, 3, 2);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(225, 37);
            this.versionLabel.TabIndex = 2;
            this.versionLabel.Text = "Use Debug Logs";
            // 
            // subtitleLabel
            // 
            appearance33.BackColor = System.Drawing.Color.Transparent;
            appearance33.BackColor2 = System.Drawing.Color.Transparent;
            appearance33.BorderColor = System.Drawing.Color.Transparent;
            appearance33.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance33.TextHAlignAsString = "Right";
            this.subtitleLabel.Appearance = appearance33;
            this.subtitleLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.subtitleLabel.Location = new Point(-34, 83);
            this.subtitleLabel.Margin = new Padding(3, 2, 3, 2);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new Size(225, 35);
            this.subtitleLabel.TabIndex = 1;
            this.subtitleLabel.Text = "";
            // 
            // titleLabel
            // 
            appearance34.BackColor = System.Drawing.Color.Transparent;
            appearance34.BackColor2 = System.Drawing.Color.Transparent;
            appearance34.BorderColor = System.Drawing.Color.Transparent;
            appearance34.BorderColor3DBase = System.Drawing.Color.Transparent;
            appearance34.TextHAlignAsString = "Right";
            this.titleLabel.Appearance = appearance34;
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.titleLabel.Location = new Point(13, 54);
            this.titleLabel.Margin = new Padding(3, 2, 3, 2);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(178, 36);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Route to CMBs";
            // 
            // exchangeColumn
            // 
            this.exchangeColumn.Text = "";
            this.exchangeColumn.Width = 418;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
            this.logoPictureBox.Image = resources.GetObject("logoPictureBox.Image");
            this.logoPictureBox.Location = new Point(0, 0);
            this.logoPictureBox.Margin = new Padding(3, 2, 3, 2);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Size(69, 424);
            this.logoPictureBox.TabIndex = 18;
            // 
            // mainTabControl
            // 
            appearance35.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance35.BackColor2 = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance35.BackColorAlpha = Alpha.Transparent;
            appearance35.ForeColor = System.Drawing.Color.White;
            appearance35.ForegroundAlpha = Alpha.Opaque;
            this.mainTabControl.ActiveTabAppearance = appearance35;
            appearance36.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance36.BackColor2 = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance36.BackColorAlpha = Alpha.Transparent;
            this.mainTabControl.ClientAreaAppearance = appearance36;
            this.mainTabControl.Controls.Add(this.sharedControlsPage);
            this.mainTabControl.Controls.Add(this.progressPage);
            this.mainTabControl.Controls.Add(this.initialPage);
            this.mainTabControl.Controls.Add(this.progressTabPage);
            this.mainTabControl.Controls.Add(this.completedTabPage);
            this.mainTabControl.Controls.Add(this.pBarsPage);
            appearance37.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance37.BackColor2 = System.Drawing.Color.FromArgb(64, 64, 64);
            this.mainTabControl.HotTrackAppearance = appearance37;
            this.mainTabControl.Location = new Point(70, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
            this.mainTabControl.Size = new Size(436, 421);
            this.mainTabControl.Style = UltraTabControlStyle.Wizard;
            this.mainTabControl.TabIndex = 18;
            ultraTab1.TabPage = this.initialPage;
            ultraTab1.Text = "initialPage";
            ultraTab2.TabPage = this.progressTabPage;
            ultraTab2.Text = "progressTabPage";
            ultraTab3.TabPage = this.completedTabPage;
            ultraTab3.Text = "completedTabPage";
            ultraTab4.TabPage = this.pBarsPage;
            ultraTab4.Text = "pBarsPage";
            ultraTab5.TabPage = this.progressPage;
            ultraTab5.Text = "progressPage";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { ultraTab1, ultraTab2, ultraTab3, ultraTab4, ultraTab5 });
            this.mainTabControl.UseOsThemes = DefaultableBoolean.False;
            // 
            // sharedControlsPage
            // 
            this.sharedControlsPage.Cursor = System.Windows.Forms.Cursors.Default;
            this.sharedControlsPage.Location = new Point(-10000, -10000);
            this.sharedControlsPage.Name = "sharedControlsPage";
            this.sharedControlsPage.Size = new Size(436, 421);
            // 
            // downloadButton
            // 
            appearance38.AlphaLevel = 255;
            appearance38.BackColor = System.Drawing.Color.Black;
            appearance38.BackColor2 = System.Drawing.Color.FromArgb(241, 101, 34);
            appearance38.BackColorAlpha = Alpha.Transparent;
            appearance38.BorderColor = System.Drawing.Color.DimGray;
            appearance38.BorderColor3DBase = System.Drawing.Color.DimGray;
            appearance38.BorderAlpha = Alpha.Transparent;
            appearance38.FontData.Name = "Microsoft Sans Serif";
            appearance38.FontData.SizeInPoints = 12F;
            appearance38.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance38.ThemedElementAlpha = Alpha.UseAlphaLevel;
            this.downloadButton.Appearance = appearance38;
            this.downloadButton.ButtonStyle = UIElementButtonStyle.Button3D;
            this.downloadButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.downloadButton.BackColorInternal = System.Drawing.Color.Black;
            this.downloadButton.Location = new Point(37, 261);
            this.downloadButton.Margin = new Padding(3, 2, 3, 2);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new Size(348, 45);
            this.downloadButton.TabIndex = 18;
            this.downloadButton.Text = "Save and Download UsersFile";
            this.downloadButton.Click += new System.EventHandler(this.OnBackClicked);
            // 
            // FormBraleDexDownload
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(505, 421);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.logoPictureBox);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("FormBraleDexOptions.Icon")));
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(521, 460);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(521, 460);
            this.Name = "FormBraleDexDownload";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "BraleDex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.initialPage.ResumeLayout(false);
            this.progressTabPage.ResumeLayout(false);
            this.progressTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clientIdEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEditor)).EndInit();
            this.completedTabPage.ResumeLayout(false);
            this.pBarsPage.ResumeLayout(false);
            this.pBarsPage.PerformLayout();
            this.progressPage.ResumeLayout(false);
            this.progressPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
