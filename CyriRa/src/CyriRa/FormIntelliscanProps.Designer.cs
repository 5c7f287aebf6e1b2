using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.Misc;

namespace CyriRa
{
   public partial class FormIntelliscanProps
   {
      private IContainer components = null;
      private Button buttonOK;
      private Button buttonCancel;
      private HelpProvider helpProvider;
      private TabPage tabPageIndicators;
      private ListView listViewISIndicators;
      private ColumnHeader columnHeader;
      private TabControl tabControlISProps;
      private Button buttonApply;
      private UltraListBar ultraListBarOptions;
      private UltraDropDownButton ultraDropDownButtonRestoreToDefaults;
      private UltraPopupControlContainer ultraPopupControlContainer;

      #region Windows Code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent ()
      {
         components = new System.ComponentModel.Container();
         Infragistics.Win.UltraWinListBar.Group ultraListBarGroup1 = new Infragistics.Win.UltraWinListBar.Group();
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinListBar.Group ultraListBarGroup2 = new Infragistics.Win.UltraWinListBar.Group(true);
         Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinListBar.Group ultraListBarGroup3 = new Infragistics.Win.UltraWinListBar.Group();
         Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.helpProvider = new System.Windows.Forms.HelpProvider();
         this.tabPageIndicators = new System.Windows.Forms.TabPage();
         this.listViewISIndicators = new System.Windows.Forms.ListView();
         this.columnHeader = new System.Windows.Forms.ColumnHeader();
         this.ultraListBarOptions = new Infragistics.Win.UltraWinListBar.UltraListBar();
         this.tabControlISProps = new System.Windows.Forms.TabControl();
         this.buttonApply = new System.Windows.Forms.Button();
         this.ultraDropDownButtonRestoreToDefaults = new Infragistics.Win.Misc.UltraDropDownButton();
         this.ultraPopupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
         this.tabPageIndicators.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ultraListBarOptions)).BeginInit();
         this.tabControlISProps.SuspendLayout();
         this.SuspendLayout();
         // 
         // buttonOK
         // 
         this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.buttonOK.Location = new System.Drawing.Point(339, 498);
         this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(75, 27);
         this.buttonOK.TabIndex = 3;
         this.buttonOK.Text = "&OK";
         // 
         // buttonCancel
         // 
         this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.buttonCancel.Location = new System.Drawing.Point(418, 498);
         this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(75, 27);
         this.buttonCancel.TabIndex = 4;
         this.buttonCancel.Text = "&Cancel";
         // 
         // tabPageIndicators
         // 
         this.tabPageIndicators.Controls.Add(this.listViewISIndicators);
         this.tabPageIndicators.Controls.Add(this.ultraListBarOptions);
         this.helpProvider.SetHelpKeyword(this.tabPageIndicators, Singletons.UiResources.DesktopStatusBlank);
         this.tabPageIndicators.Location = new System.Drawing.Point(4, 22);
         this.tabPageIndicators.Margin = new System.Windows.Forms.Padding(4);
         this.tabPageIndicators.Name = "tabPageIndicators";
         this.helpProvider.SetShowHelp(this.tabPageIndicators, true);
         this.tabPageIndicators.Size = new System.Drawing.Size(475, 444);
         this.tabPageIndicators.TabIndex = 2;
         this.tabPageIndicators.Text = "Indicator";
         this.tabPageIndicators.UseVisualStyleBackColor = true;
         // 
         // listViewISIndicators
         // 
         this.listViewISIndicators.CheckBoxes = true;
         this.listViewISIndicators.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader});
         this.listViewISIndicators.Dock = System.Windows.Forms.DockStyle.Fill;
         this.listViewISIndicators.FullRowSelect = true;
         this.listViewISIndicators.LabelWrap = false;
         this.listViewISIndicators.Location = new System.Drawing.Point(0, 0);
         this.listViewISIndicators.Margin = new System.Windows.Forms.Padding(4);
         this.listViewISIndicators.Name = "listViewISIndicators";
         this.listViewISIndicators.Size = new System.Drawing.Size(475, 444);
         this.listViewISIndicators.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this.listViewISIndicators.TabIndex = 0;
         this.listViewISIndicators.UseCompatibleStateImageBehavior = false;
         this.listViewISIndicators.View = System.Windows.Forms.View.Details;
         // 
         // columnHeader
         // 
         this.columnHeader.Text = "Indicator";
         this.columnHeader.Width = 684;
         // 
         // ultraListBarOptions
         // 
         appearance1.BackColor = System.Drawing.SystemColors.ControlLight;
         ultraListBarGroup1.Appearance = appearance1;
         ultraListBarGroup1.HeaderAppearance = appearance2;
         ultraListBarGroup1.Text = "Indicators Available in Toolbox:";
         appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
         ultraListBarGroup2.Appearance = appearance3;
         ultraListBarGroup2.HeaderAppearance = appearance4;
         ultraListBarGroup2.Text = "Indicators Not Available in Toolbox: - <FONT color=ForestGreen><B>Limited Intelli" +
    "scan</B><FONT color=ControlText>& </FONT><I><B><FONT color=Red>iBolt</FONT><FON" +
    "T color=ControlText>.</FONT></B></I></FONT>";
         appearance5.BackColor = System.Drawing.SystemColors.ControlLight;
         ultraListBarGroup3.Appearance = appearance5;
         ultraListBarGroup3.HeaderAppearance = appearance6;
         ultraListBarGroup3.Text = "Indicators Toolbox Hidden:";
         this.ultraListBarOptions.Groups.Add(ultraListBarGroup1);
         this.ultraListBarOptions.Groups.Add(ultraListBarGroup2);
         this.ultraListBarOptions.Groups.Add(ultraListBarGroup3);
         this.ultraListBarOptions.Location = new System.Drawing.Point(225, 427);
         this.ultraListBarOptions.Margin = new System.Windows.Forms.Padding(4);
         this.ultraListBarOptions.Name = "ultraListBarOptions";
         this.ultraListBarOptions.NewGroupButtonVisible = false;
         this.ultraListBarOptions.Size = new System.Drawing.Size(237, 62);
         this.ultraListBarOptions.UseAppStyling = false;
         this.ultraListBarOptions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraListBarOptions_MouseClick);
         // 
         // tabControlISProps
         // 
         this.tabControlISProps.Controls.Add(this.tabPageIndicators);
         this.helpProvider.SetHelpKeyword(this.tabControlISProps, "Intelliscan Toolbox Settings");
         this.helpProvider.SetHelpNavigator(this.tabControlISProps, System.Windows.Forms.HelpNavigator.KeywordIndex);
         this.tabControlISProps.Location = new System.Drawing.Point(14, 14);
         this.tabControlISProps.Margin = new System.Windows.Forms.Padding(4);
         this.tabControlISProps.Name = "tabControlISProps";
         this.tabControlISProps.SelectedIndex = 0;
         this.helpProvider.SetShowHelp(this.tabControlISProps, true);
         this.tabControlISProps.Size = new System.Drawing.Size(483, 470);
         this.tabControlISProps.TabIndex = 0;
         this.tabControlISProps.SelectedIndexChanged += new System.EventHandler(this.tabControlISProps_SelectedIndexChanged);
         // 
         // buttonApply
         // 
         this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.buttonApply.Location = new System.Drawing.Point(261, 498);
         this.buttonApply.Margin = new System.Windows.Forms.Padding(4);
         this.buttonApply.Name = "buttonApply";
         this.buttonApply.Size = new System.Drawing.Size(75, 27);
         this.buttonApply.TabIndex = 2;
         this.buttonApply.Text = "&Apply";
         this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
         // 
         // ultraDropDownButtonRestoreToDefaults
         // 
         this.ultraDropDownButtonRestoreToDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.ultraDropDownButtonRestoreToDefaults.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ButtonToolbox;
         this.ultraDropDownButtonRestoreToDefaults.Location = new System.Drawing.Point(18, 498);
         this.ultraDropDownButtonRestoreToDefaults.Margin = new System.Windows.Forms.Padding(4);
         this.ultraDropDownButtonRestoreToDefaults.Name = "ultraDropDownButtonRestoreToDefaults";
         this.ultraDropDownButtonRestoreToDefaults.PopupItemKey = "ultraListBarOptions";
         this.ultraDropDownButtonRestoreToDefaults.PopupItemProvider = this.ultraPopupControlContainer;
         this.ultraDropDownButtonRestoreToDefaults.Size = new System.Drawing.Size(210, 27);
         this.ultraDropDownButtonRestoreToDefaults.TabIndex = 1;
         this.ultraDropDownButtonRestoreToDefaults.Text = "&Restore To Default...";
         this.ultraDropDownButtonRestoreToDefaults.Click += new System.EventHandler(this.ultraDropDownButtonRestoreToDefaults_Click);
         // 
         // ultraPopupControlContainer
         // 
         this.ultraPopupControlContainer.PopupControl = this.ultraListBarOptions;
         this.ultraPopupControlContainer.Size = new System.Drawing.Size(0, 0);
         // 
         // FormIntelliscanProps
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.ClientSize = new System.Drawing.Size(513, 542);
         this.Controls.Add(this.ultraDropDownButtonRestoreToDefaults);
         this.Controls.Add(this.buttonApply);
         this.Controls.Add(this.tabControlISProps);
         this.Controls.Add(this.buttonOK);
         this.Controls.Add(this.buttonCancel);
         this.DoubleBuffered = true;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.HelpButton = true;
         this.helpProvider.SetHelpKeyword(this, "Intelliscan Toolbox Settings");
         this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
         this.KeyPreview = true;
         this.Margin = new System.Windows.Forms.Padding(4);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormIntelliscanProps";
         this.helpProvider.SetShowHelp(this, true);
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "<%=VIRTUOSO%> Intelliscan Toolbox Settings";
         this.tabPageIndicators.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.ultraListBarOptions)).EndInit();
         this.tabControlISProps.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion
   }
}
