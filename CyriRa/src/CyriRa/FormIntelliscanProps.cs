/*
 * Shows a settings dialog for Intelliscan indicators, building one tab per licensed indicator
 * group from a dictionary passed to Populate. Populate must run before the dialog is used, because
 * it stores that dictionary and replaces the designer's single tab with generated
 * TabIntelliscanIndicator pages. The tabs, the Apply event and the workspace manager's reset calls
 * all work on that same dictionary instance. A popup list bar under the Restore To Default button
 * offers three actions, chosen by how far down the list bar the click lands. The selected tab
 * index is written to the application settings and read back on the next Populate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriRaMgr;
using VPHelper;
using VPModel;
using VPUI;
using GaldaZa;
using Infragistics.Win.Misc;
using Utility;
using Singletons;

namespace CyriRa
{
   public partial class FormIntelliscanProps : Form
   {
      /// <summary>
      /// Holds the reference given to Populate, not a copy, so edits made by the tabs and resets
      /// from the workspace manager change the caller's dictionary directly.
      /// </summary>
      private Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators;

      #region Events
      /// <summary>
      /// Refreshing the intelliscan contents using the modified properties passed in.
      /// </summary>
      public event IntelliscanControl.ApplyIntelliscanProperties FireApplyIntelliscanProperties;
      #endregion Events

      #region Constructor
      /// <summary>
      /// Constructor. Initializes the user interface.
      /// </summary>
      public FormIntelliscanProps ()
      {
         InitializeComponent();
         Utility.UIUtils.HookAssistButton (helpProvider, FormMain.HelpFileName);
      }
      #endregion Constructor

      #region Public Methods
      public Dictionary<Guid, WorkspaceISIndicator> WorkspaceISIndicators
      {
         get { return workspaceISIndicators; }
      }

      /// <summary>
      /// Passes the Workspace Intelliscan indicators from FormMain, and
      /// and populates the property pages.
      /// </summary>
      /// <param name="workspaceISIndicators">Workspace intelliscan indicators from FormMain</param>
      public void Populate (Dictionary<Guid,VPModel.WorkspaceISIndicator> workspaceISIndicators)
      {
         this.workspaceISIndicators = workspaceISIndicators;
         // The designer's tab page is removed here but its reference is passed to every generated
         // tab, so the tab control ends up holding only generated pages.
         TabPage indicatorTab = tabControlISProps.TabPages[0];
         tabControlISProps.TabPages.RemoveAt(0);
         // Every value of the enum is visited in declaration order, and only groups that pass the
         // licence check get a tab.
         foreach (EIndicatorGroupType indicatorGroupType in Enum.GetValues(typeof(EIndicatorGroupType)))
         {
            if (AppMgr.IsIndicatorGroupLicensed(indicatorGroupType, true))
            {
               switch (indicatorGroupType)
               {
                  // Thermal gets three tabs for the same group, told apart by page type and added
                  // in the order indicator setup, data acquisition, alarms; each is loaded before
                  // it is added.
                  case EIndicatorGroupType.Thermal:
                     TabIntelliscanIndicator tabTempIndicator = new TabIntelliscanIndicator(workspaceISIndicators, indicatorGroupType, helpProvider, indicatorTab, (int)TempPageType.IndicatorSetup);
                     tabTempIndicator.Load();
                     tabControlISProps.TabPages.Add(tabTempIndicator);
                     TabIntelliscanIndicator tabDataIndicator = new TabIntelliscanIndicator(workspaceISIndicators, indicatorGroupType, helpProvider, indicatorTab, (int)TempPageType.DataAcquisition);
                     tabDataIndicator.Load();
                     tabControlISProps.TabPages.Add(tabDataIndicator);
                     TabIntelliscanIndicator tabAlarmIndicator = new TabIntelliscanIndicator(workspaceISIndicators, indicatorGroupType, helpProvider, indicatorTab, (int)TempPageType.Alarms);
                     tabAlarmIndicator.Load();
                     tabControlISProps.TabPages.Add(tabAlarmIndicator);
                     break;

                  default:
                     // Every other licensed group gets a single tab with page type 0.
                     TabIntelliscanIndicator tabIndicator = new TabIntelliscanIndicator(workspaceISIndicators, indicatorGroupType, helpProvider, indicatorTab, 0);
                     tabIndicator.Load();
                     tabControlISProps.TabPages.Add(tabIndicator);
                     break;
               }
            }
         }
         // Restores the tab index that tabControlISProps_SelectedIndexChanged last saved.
         tabControlISProps.SelectedIndex = Properties.Settings.Default.IntelliscanPropertiesTab;
      }
      #endregion Public Methods

      #region Private Methods
      /// <summary>
      /// Applies the data on the user interface to FormMain's workspaceISIndicators
      /// dictionary.
      /// </summary>
      private void ApplyIntelliscanProps ()
      {
         // The wait cursor is disposed when the block exits, including the early return when
         // nothing is subscribed.
         using (WaitCursor waitCursor = new WaitCursor())
         {
            if (null == FireApplyIntelliscanProperties)
               return;
            // Subscribers receive the dictionary the tabs have been editing, not a separate
            // snapshot.
            FireApplyIntelliscanProperties(workspaceISIndicators);
         }
      }

      /// <summary>
      /// Apply button event handler. Invokes the ApplyIntelliscanProps method.
      /// </summary>
      /// <param name="sender">Sender object.</param>
      /// <param name="e">Arguments.</param>
      private void buttonApply_Click (object sender, EventArgs e)
      {
         try
         {
            ApplyIntelliscanProps();
         }
         catch (Exception ex)
         {
            // Errors are shown in a dialog on this form instead of propagating out of the click
            // handler.
            UI.ShowError (this, ex);
         }
      }

      /// <summary>
      /// Restore options list bar mouse click event handler.
      /// </summary>
      /// <param name="sender">Sender object.</param>
      /// <param name="e">Arguments.</param>
      private void ultraListBarOptions_MouseClick(object sender, MouseEventArgs e)
      {
         // Only left clicks act; a right click neither runs an action nor closes the popup.
         if (MouseButtons.Left == e.Button)
         {
            try
            {
               // The height is split into equal bands, one per group. With the 62 pixel designer
               // height and 3 groups, y <= 20 picks the first band, y <= 41 (124 / 3) the second,
               // anything lower the third. The multiplication happens before the integer division.
               if (e.Y <= (ultraListBarOptions.ClientRectangle.Height / ultraListBarOptions.Groups.Count))
               {
                  // Only Yes acts; No and Cancel both leave everything unchanged.
                  if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, UiResources.CyriRaSetIntelliscanDefaults,
                     AppMgr.Instance.GetProductTitle(), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question))
                  {
                     // Stores the current indicators as the defaults; the tabs are not reloaded
                     // because their data has not changed.
                     WorkSpaceMgr.Instance.SetWorkspaceISAsDefaults(workspaceISIndicators);
                  }
               }
               else if (e.Y <= 2 * ultraListBarOptions.ClientRectangle.Height / ultraListBarOptions.Groups.Count)
               {
                  if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, string.Format(UiResources.CyriRaDefaultRestore, UiResources.CyriRaIntelliscan),
                     AppMgr.Instance.GetProductTitle(), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question))
                  {
                     WorkSpaceMgr.Instance.ResetISToDefaults(workspaceISIndicators);
                     // Reloads every tab so the UI shows the values just written into the
                     // dictionary.
                     PopulateTabs();
                  }
               }
               else
               {
                  if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, string.Format(UiResources.CyriRaFactoryRestore, UiResources.CyriRaIntelliscan),
                     AppMgr.Instance.GetProductTitle(), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question))
                  {
                     // The stored defaults are reset first so that the next call copies those
                     // reset defaults into the dictionary.
                     WorkSpaceMgr.Instance.ResetISDefault();
                     WorkSpaceMgr.Instance.ResetISToDefaults(workspaceISIndicators);
                     PopulateTabs();
                  }

               }
            }
            catch (Exception ex)
            {
               UI.ShowError(this, ex);
            }
            // Runs after any left click, even when the user declined or an error was shown, so the
            // popup always closes.
            ultraDropDownButtonRestoreToDefaults.CloseUp();
         }
      }

      /// <summary>
      /// Restore To Default drop down button click event handler.
      /// </summary>
      /// <param name="sender">Sender object.</param>
      /// <param name="e">Arguments.</param>
      private void ultraDropDownButtonRestoreToDefaults_Click(object sender, EventArgs e)
      {
         try
         {
            // Opens the popup whose control is ultraListBarOptions, as set in the designer.
            this.ultraDropDownButtonRestoreToDefaults.DropDown();
         }
         catch (Exception ex)
         {
            UI.ShowError(this, ex);
         }
      }

      /// <summary>
      /// Tab control selected index changed event handler.
      /// </summary>
      /// <param name="sender">Sender object.</param>
      /// <param name="e">Arguments.</param>
      private void tabControlISProps_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            // Saved on every selection change, so Populate reopens the dialog on the last tab
            // viewed.
            Properties.Settings.Default.IntelliscanPropertiesTab = tabControlISProps.SelectedIndex;
         }
         catch (Exception ex)
         {
            UI.ShowError(this, ex);
         }
      }

      /// <summary>
      /// Populates all the tabs
      /// </summary>
      private void PopulateTabs ()
      {
         // Only generated TabIntelliscanIndicator pages are reloaded; any other page type is
         // skipped.
         foreach (TabPage tabPage in tabControlISProps.TabPages)
         {
            if (tabPage is TabIntelliscanIndicator)
            {
               TabIntelliscanIndicator tabPageIntelliscan = (TabIntelliscanIndicator)tabPage;
               if (null != tabPageIntelliscan)
               {
                  tabPageIntelliscan.Load();
               }
            }
         }
      }
      #endregion Private Methods
      #region Dispose
      /// <summary>
      /// Releases all resources used by the form.
      /// </summary>
      /// <param name="disposing"></param>
      protected override void Dispose (bool disposing)
      {
         // Disposes the designer's component container, which holds the popup container, before
         // the base form releases its controls.
         if (disposing)
            if (components != null)
               components.Dispose();
         base.Dispose (disposing);
      }
      #endregion Dispose
   }
}
