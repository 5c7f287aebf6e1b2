using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using CyriRaMgr;
using VPHelper;
using VPModel;
using Infragistics.Win.UltraWinTree;

namespace Singletons
{
   
    /// <summary>
    /// A control that displays the workspaces in a tree
    /// </summary>
    internal sealed partial class WorkspaceTreeControl : UserControl
    {
        #region private methods

        /// <summary>
        /// Read a workspace list from an encrypted file and append it to the tree
        /// </summary>
        /// <param name="fileToRead">The workspace file</param>
        private void LoadWorkspaceFile(string fileToRead)
        {
            if (IsDisposed)
            {
                return;
            }

            using (WaitCursor wait = new WaitCursor())
            {
                if (!VPDecryption.IsValidEncryptedFile(fileToRead))
                {
                    throw new VPException(SR.CyriRaUnableToDecrypt, fileToRead);
                }

                DataContractSerializer serializer =
                    new DataContractSerializer(typeof(List<VPModel.Workspace>));
                List<VPModel.Workspace> wkSpaces;
                using (FileStream stream = new FileStream(fileToRead, FileMode.Open))
                {
                    XmlDictionaryReaderQuotas quotas =
                        new XmlDictionaryReaderQuotas();
                    quotas.MaxArrayLength = int.MaxValue;
                    XmlDictionaryReader reader =
                        XmlDictionaryReader.CreateBinaryReader(stream, quotas);
                    wkSpaces =
                        (List<VPModel.Workspace>)serializer.ReadObject(reader);
                    reader.Close();
                }

                if (wkSpaces.Count == 0)
                {
                    DialogResult r = MessageBox.Show(
                        string.Format(
                            UiResources.CyriRaUnableToListPorts, Path.GetFileName(fileToRead)),
                            CyriRaMgr.AppMgr.Instance.GetProductTitle(),
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    return;
                }

                foreach (VPModel.Workspace workspace in wkSpaces)
                {
                    String name = workspace.Title;

                    // Ensure there are no workspaces with duplicate titles shown in Resource browser
                    // If the title already exists, a number is appended to it
                    int duplicitySuffix = 0;
                    while (CyriRaMgr.WorkSpaceMgr.Instance.Workspaces.Any(workspace1 => workspace1.Title == workspace.Title))
                    {
                        duplicitySuffix++;
                        workspace.Title = String.Format(CultureInfo.InvariantCulture, "{0} [{1}]", name, duplicitySuffix);
                    }

                    workspace.ID = Guid.NewGuid();

                    if (workspace.ChartIndicators != null)
                    {
                        workspace.ChartIndicators.ID = Guid.NewGuid();

                        workspace.ChartIndicators.WorkspaceID = workspace.ID;
                    }

                    if (workspace.ISIndicators != null)
                    {
                        // give the indicators of this workspace new IDs
                        foreach (KeyValuePair<Guid, WorkspaceISIndicator> entry in workspace.ISIndicators)
                        {
                            entry.Value.ID = Guid.NewGuid();

                            entry.Value.WorkspaceID = workspace.ID;
                        }
                    }

                    if (workspace.Sheets != null)
                    {
                        List<VPModel.View> views = new List<VPModel.View>();

                        foreach (VPModel.View sheet in workspace.Sheets.Sheets)
                        {
                            sheet.ID = Guid.NewGuid();
                            sheet.WorkspaceID = workspace.ID;

                            if (sheet.Chart != null)
                            {
                                sheet.Chart.ID = Guid.NewGuid();

                                sheet.Chart.ViewID = sheet.ID;

                                foreach (KeyValuePair<EIndicatorType, ChartIndicator> indicator in
                                    sheet.Chart.Indicators)
                                {
                                    indicator.Value.ID = Guid.NewGuid();

                                    indicator.Value.ChartID = sheet.Chart.ID;
                                }

                                foreach (KeyValuePair<Guid, Annotation> anotation in
                                    sheet.Chart.Annotations)
                                {
                                    anotation.Value.ID = Guid.NewGuid();

                                    anotation.Value.ChartID = sheet.Chart.ID;
                                }

                                foreach (KeyValuePair<Guid, CustomBand> band in
                                    sheet.Chart.CustomBands)
                                {
                                    band.Value.ID = Guid.NewGuid();

                                    band.Value.ChartID = sheet.Chart.ID;
                                }

                                foreach (KeyValuePair<Guid, CustomTrendLine> trendline in
                                    sheet.Chart.CustomTrendLines)
                                {
                                    trendline.Value.ID = Guid.NewGuid();

                                    trendline.Value.ChartID = sheet.Chart.ID;
                                }
                            }

                            if (sheet.Report != null)
                            {
                                sheet.Report.ID = Guid.NewGuid();

                                sheet.Report.ViewID = sheet.ID;

                                foreach (KeyValuePair<EIndicatorType, ReportIndicator> indicator in
                                    sheet.Report.Indicators)
                                {
                                    indicator.Value.ID = Guid.NewGuid();

                                    indicator.Value.ReportID = sheet.Report.ID;
                                }
                            }

                            if (sheet.IndicatorGrid != null)
                            {
                                sheet.IndicatorGrid.ID = Guid.NewGuid();

                                sheet.IndicatorGrid.ViewID = sheet.ID;

                                foreach (KeyValuePair<EIndicatorType, GridIndicator> indicator in
                                    sheet.IndicatorGrid.Indicators)
                                {
                                    indicator.Value.ID = Guid.NewGuid();

                                    indicator.Value.GridID = sheet.IndicatorGrid.ID;
                                }
                            }

                            views.Add(sheet);
                        }

                        workspace.Sheets.Map();

                        int idx = 0;

                        foreach (VPModel.View view in views)
                        {
                            workspace.Sheets.ReplaceViewAt(idx, view);

                            idx++;
                        }
                    }
                }

                viewNamesById = new System.Collections.Concurrent.ConcurrentDictionary<Guid, string>();

                initialized = true;

                foreach (VPModel.Workspace workspace in wkSpaces)
                {
                    bool added = viewNamesById.TryAdd(workspace.ID, workspace.Title);

                    SaveWorkspaceInBackground(workspace);

                    UltraTreeNode treeNode = this.AddWorkspaceNode(workspace);
                }
            }
        }

        /// <summary>
        /// Restores the tab layout of the main window from the stored layout data
        /// </summary>
        private void RestoreTabLayout()
        {
            if (this.UserData == null)
            {
                return;
            }

            if (this.UserData.TabLayout == null)
            {
                return;
            }

            using (MemoryStream layout = new MemoryStream(this.UserData.TabLayout))
            {
                long seek = layout.Seek(0, System.IO.SeekOrigin.Begin);

                CyriRa.FormMain.Instance.
                    UltraTabbedMdiManager.LoadFromBinary(layout);

                layout.Dispose();
            }
        }

        private UltraTreeNode AddWorkspaceNode(VPModel.Workspace c)
        {
            UltraTreeNode node;

            if (!this.workspaceTree.Nodes.Exists(c.Title))
            {
                node = this.workspaceTree.Nodes.Add(c.Title, c.Title);
            }
            else
            {
                node = this.workspaceTree.Nodes[c.Title];
            }

            ApplyNodeIcon(c);

            return node;
        }

        private void ApplyNodeIcon(VPModel.Workspace c)
        {
            if (c != null)
            {
                if (this.workspaceTree.Nodes.Exists(c.Title))
                {
                    UltraTreeNode node = this.workspaceTree.Nodes[c.Title];

                    if (node != null)
                    {
                        if (this.currentWorkspace != null)
                        {
                            if (this.currentWorkspace.ID == c.ID)
                            {
                                if (this.currentWorkspace.IsDataBound)
                                {
                                    if (c.IsDirty)
                                    {
                                        node.Override.NodeAppearance.Image = 0;
                                        return;
                                    }

                                    node.Override.NodeAppearance.Image = 1;
                                    return;
                                }

                                if (c.IsDirty)
                                {
                                    node.Override.NodeAppearance.Image = 2;
                                    return;
                                }

                                node.Override.NodeAppearance.Image = 3;
                                return;
                            }
                        }

                        if (c.IsDirty)
                        {
                            node.Override.NodeAppearance.Image = 4;
                            return;
                        }

                        node.Override.NodeAppearance.Image = 5;
                    }
                }
            }
        }
        #endregion // private methods
    }
}
