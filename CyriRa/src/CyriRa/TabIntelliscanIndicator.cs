/*
 * Builds one tab page of a WinForms dialog that lists the workspace's IntelliScan indicators for
 * one group type as check boxes. The constructor stores its arguments before calling
 * InitializeComponent, which reads the group type, tab number and placeholder page to pick the
 * tab's name, caption, image, help topic and list layout. Load fills the list from the shared
 * dictionary. Each item's Tag keeps its WorkspaceISIndicator, so checking or unchecking an item
 * writes straight back to that indicator's IsVisible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VPModel;

namespace CyriRa
{
    public class TabIntelliscanIndicator : TabPage
    {
        /// <summary>
        /// Holds all the WorkspaceISIndicator objects owned by the CURRENT workspace
        /// </summary>
        private Dictionary<Guid, WorkspaceISIndicator> m_workspaceISIndicators;
        /// <summary>
        /// Fixed at construction, this chooses both the caption set in InitializeComponent and
        /// which indicators Load shows.
        /// </summary>
        private readonly EIndicatorGroupType m_indicatorGroupType;
        private ListView m_lsvIndicators;
        private ColumnHeader m_colIndicatorGroup;
        private HelpProvider m_helpProvider;
        private TabPage m_TabTemporaryPlace;
        /// <summary>
        /// For the easyScanIntelliSCAN group, this picks the caption (0, 1, or any other value for
        /// the third) and must equal an indicator's SubGroup for it to appear.
        /// </summary>
        private int m_tabNumber;

        public TabIntelliscanIndicator(Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators,
                                 EIndicatorGroupType indicatorGroupType, HelpProvider helpProvider,TabPage placeholder,
                                 int tabNumber)
        {
            m_workspaceISIndicators = workspaceISIndicators;
            m_indicatorGroupType = indicatorGroupType;
            m_helpProvider = helpProvider;
            m_TabTemporaryPlace = placeholder;
            m_tabNumber = tabNumber;
            InitializeComponent();
        }

        /// <summary>
        /// Clears the list before refilling it, so repeated calls do not duplicate items; the first
        /// item is selected when any were added.
        /// </summary>
        public void Load()
            {
            m_lsvIndicators.Items.Clear();
            foreach(WorkspaceISIndicator workspaceISIndicator in m_workspaceISIndicators.Values)
                {
                if(null != workspaceISIndicator.IntelliscanIndicator)
                    {
                    if(workspaceISIndicator.IntelliscanIndicator.IsValid &&
                       (workspaceISIndicator.IntelliscanIndicator.GroupType == m_indicatorGroupType))
                        {
                            // Other group types ignore SubGroup; only easyScanIntelliSCAN splits
                            // its indicators across tabs by tab number.
                            if(m_indicatorGroupType != EIndicatorGroupType.easyScanIntelliSCAN || m_tabNumber == workspaceISIndicator.IntelliscanIndicator.SubGroup)
                                {
                                bool skipIndicator = false;
                                // When neither futures nor stock data is available, any indicator
                                // that contains a Forecast type is left out.
                                if(!CyriRaMgr.AppMgr.Instance.IsFutureAvailable() && !CyriRaMgr.AppMgr.Instance.IsStockAvailable())
                                    {
                                    List<EIndicatorType> indList = workspaceISIndicator.IntelliscanIndicator.GetEIndicatorTypes();
                                    foreach(EIndicatorType i in indList)
                                        {
                                        if(i == EIndicatorType.Forecast)
                                            {
                                            skipIndicator = true;
                                            break;
                                            }
                                        }
                                    }

                                if(!skipIndicator)
                                    {
                                    string indicatorName = CyriRaMgr.AppResMgr.Instance.GetResStringFromID(
                                        workspaceISIndicator.IntelliscanIndicator.Name,
                                        CyriRaMgr.AppResMgr.Instance.IndicatorResMgr);
                                    ListViewItem item = m_lsvIndicators.Items.Add(indicatorName);
                                    item.Checked = workspaceISIndicator.IsVisible;
                                    // lsvIndicators_ItemChecked reads this Tag to find the
                                    // indicator to update.
                                    item.Tag = workspaceISIndicator;
                                    }
                                }
                        }
                    }
                }
            if(m_lsvIndicators.Items.Count != 0)
                m_lsvIndicators.Items[0].Selected = true;
            }

        private void lsvIndicators_ItemChecked(object sender, ItemCheckedEventArgs e)
            {
            try
                {
                WorkspaceISIndicator workspaceISIndicator = e.Item.Tag as WorkspaceISIndicator;
                if(null != workspaceISIndicator)
                    workspaceISIndicator.IsVisible = e.Item.Checked;
                }
            catch(Exception ex)
                {
                // The page's grandparent is cast to Form to own the error dialog.
                VPUI.UI.ShowError((Form)this.Parent.Parent, ex);
                }
            }

        private void lsvIndicators_Click(object sender, EventArgs e)
            {
            try
                {
                m_colIndicatorGroup.Width = 364;
                }
            catch(Exception ex)
                {
                VPUI.UI.ShowError((Form)this.Parent.Parent, ex);
                }
            }

        /// <summary>
        /// Sets the page's identity for each group type, then lays out the list view. Its final
        /// location, anchor and size come from the placeholder page's "listViewISIndicators"
        /// control, which therefore has to exist.
        /// </summary>
        private void InitializeComponent()
            {
            this.m_lsvIndicators = new System.Windows.Forms.ListView();
            this.m_colIndicatorGroup = new System.Windows.Forms.ColumnHeader();
            switch(m_indicatorGroupType)
                {
                case EIndicatorGroupType.easyScanIntelliSCAN:
                    {
                    if(m_tabNumber == 0)
                        {
                        this.Name = "tabIntelliScan0";
                        this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(32113);
                        this.ImageIndex = 0;
                        m_helpProvider.SetHelpKeyword(this, "easyScanIntelliSCAN.htm");
                        m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                        }
                    else if(m_tabNumber == 1)
                        {
                        this.Name = "tabIntelliScan1";
                        this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(32675);
                        this.ImageIndex = 1;
                        m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup2.htm");
                        m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                        }
                    else
                        {
                        this.Name = "tabIntelliScan2";
                        this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(32089);
                        this.ImageIndex = 2;
                        m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup3.htm");
                        m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                        }
                    break;
                    }
                case EIndicatorGroupType.easyScanIntellisCANGroup1:
                    {
                    this.Name = "tabIntelliScanGroup1";
                    this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(21896);
                    this.ImageIndex = 3;
                    m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup1.htm");
                    m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                    break;
                    }
                case EIndicatorGroupType.easyScanIntellisCANGroup2:
                    {
                    this.Name = "tabIntelliScanGroup2";
                    this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(21898);
                    this.ImageIndex = 4;
                    m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup2.htm");
                    m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                    m_lsvIndicators.Sorting = SortOrder.None;
                    break;
                    }
                case EIndicatorGroupType.easyScanIntelliCANGroup3:
                    {
                    this.Name = "tabIntelliScanGroup3";
                    this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(21899);
                    this.ImageIndex = 5;
                    m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup2.htm");
                    m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                    m_lsvIndicators.Sorting = SortOrder.None;
                    break;
                    }
                case EIndicatorGroupType.easyScanIntelliCANGroup4:
                    {
                    this.Name = "tabIntelliScanGroup4";
                    this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(21900);
                    this.ImageIndex = 6;
                    m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup2.htm");
                    m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                    m_lsvIndicators.Sorting = SortOrder.None;
                    break;
                    }
                case EIndicatorGroupType.easyScanIntelliCANGroup5:
                    {
                    this.Name = "tabIntelliScanGroup5";
                    this.Text = CyriRaMgr.AppResMgr.Instance.GetResString(21902);
                    this.ImageIndex = 7;
                    m_helpProvider.SetHelpKeyword(this, "IntellisSCANGroup2.htm");
                    m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
                    m_lsvIndicators.Sorting = SortOrder.None;
                    break;
                    }
                }

            this.Controls.Add(this.m_lsvIndicators);
            this.Location = new System.Drawing.Point(4, 22);
            this.Size = new System.Drawing.Size(608, 387);
            this.AutoScroll = true;

            this.m_lsvIndicators.CheckBoxes       = true;
            this.m_lsvIndicators.Columns.AddRange(new ColumnHeader[] { this.m_colIndicatorGroup });
            this.m_lsvIndicators.FullRowSelect    = true;
            this.m_lsvIndicators.HideSelection    = false;
            this.m_lsvIndicators.Location         = new System.Drawing.Point(14, 18);
            this.m_lsvIndicators.Name             = "lsvIndicators";
            this.m_lsvIndicators.Size             = new System.Drawing.Size(386, 332);
            this.m_lsvIndicators.Sorting = SortOrder.Ascending;
            this.m_lsvIndicators.TabIndex         = 0;
            this.m_lsvIndicators.UseCompatibleStateImageBehavior = false;
            this.m_lsvIndicators.View             = System.Windows.Forms.View.Details;
            this.m_lsvIndicators.ItemChecked += new ItemCheckedEventHandler(this.lsvIndicators_ItemChecked);
            this.m_lsvIndicators.Click += new System.EventHandler(this.lsvIndicators_Click);
            this.m_lsvIndicators.Location = this.m_TabTemporaryPlace.Controls["listViewISIndicators"].Location;
            this.m_lsvIndicators.Anchor = this.m_TabTemporaryPlace.Controls["listViewISIndicators"].Anchor;
            this.m_lsvIndicators.Size = this.m_TabTemporaryPlace.Controls["listViewISIndicators"].Size;

            // 
            // IndicatorName
            // 
            this.m_colIndicatorGroup.Text = "Indicator Name";
            this.m_colIndicatorGroup.Width = this.m_lsvIndicators.Width - 5;
            }
        }
}
