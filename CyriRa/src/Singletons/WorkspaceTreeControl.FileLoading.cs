/*
 * Loads a list of workspaces from a file, gives them fresh identities and adds them to the
 * workspace tree, and also picks tree icons and restores the tabbed window layout of the current
 * workspace. LoadWorkspaceFile checks the file, deserializes a List of Workspace, renames any
 * workspace whose name is already held by WorkSpaceMgr, and regenerates every Id in the object
 * graph along with the parent references. It then rebuilds viewNamesById, sets initialized, and
 * hands each workspace to SaveWorkspaceInBackground and AddWorkspaceNode. Tree nodes are keyed by
 * workspace name, so AddWorkspaceNode and ApplyNodeIcon depend on names being unique.
 */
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
using VPExceptions;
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
            // A disposed control has no tree to add to, so the load is skipped silently.
            if (IsDisposed)
            {
                return;
            }

            // The using block disposes the wait cursor on every exit, including the empty-list
            // return and the thrown VPException.
            using (WaitCursor wait = new WaitCursor())
            {
                // A file that fails the check raises VPException with the file path and nothing is
                // deserialized.
                if (!VPDecryption.IsValidEncryptedFile(fileToRead))
                {
                    throw new VPException(UiResources.CyriRaUnableToDecrypt, fileToRead);
                }

                DataContractSerializer serializer =
                    new DataContractSerializer(typeof(List<VPModel.Workspace>));
                List<VPModel.Workspace> wkSpaces;
                using (FileStream stream = new FileStream(fileToRead, FileMode.Open))
                {
                    XmlDictionaryReaderQuotas quotas =
                        new XmlDictionaryReaderQuotas();
                    // The default reader quotas cap array length; lifting it lets large arrays
                    // such as the byte[] Layout of a workspace deserialize without a quota error.
                    quotas.MaxArrayLength = int.MaxValue;
                    XmlDictionaryReader reader =
                        XmlDictionaryReader.CreateTextReader(stream, quotas);
                    wkSpaces =
                        (List<VPModel.Workspace>)serializer.ReadObject(reader);
                    reader.Close();
                }

                // An empty list shows an error box and returns before the tree, viewNamesById or
                // initialized are touched.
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
                    String name = workspace.Name;

                    // Ensure there are no workspaces with duplicate titles shown in Resource browser
                    // If the title already exists, a number is appended to it
                    int duplicitySuffix = 0;
                    // The comparison is against workspaces already held by WorkSpaceMgr, and each
                    // try formats from the original name. Example: if "Daily" and "Daily [1]"
                    // exist, suffix 1 gives "Daily [1]", which still matches, so suffix 2 gives
                    // "Daily [2]" and the loop stops.
                    while (CyriRaMgr.WorkSpaceMgr.Instance.Workspaces.Values.Any(workspace1 => workspace1.Name == workspace.Name))
                    {
                        duplicitySuffix++;
                        workspace.Name = String.Format(CultureInfo.InvariantCulture, "{0} [{1}]", name, duplicitySuffix);
                    }

                    // A new Id is assigned before the children are visited, because each child
                    // copies workspace.Id into its parent reference.
                    workspace.Id = Guid.NewGuid();

                    // The indicators and views are null-checked, but the chart, report and grid
                    // child dictionaries below are enumerated without a null check.
                    if (workspace.WorkspaceISIndicators != null)
                    {
                        // give the indicators of this workspace new IDs
                        foreach (KeyValuePair<Guid, WorkspaceISIndicator> entry in workspace.WorkspaceISIndicators)
                        {
                            entry.Value.Id = Guid.NewGuid();

                            entry.Value.WorkspaceId = workspace.Id;
                        }
                    }

                    if (workspace.Views != null)
                    {
                        List<VPModel.View> views = new List<VPModel.View>();

                        foreach (VPModel.View sheet in workspace.Views.Values)
                        {
                            // Each view gets a new Id before its chart, report and grid copy it
                            // into ViewId.
                            sheet.Id = Guid.NewGuid();
                            sheet.WorkspaceId = workspace.Id;

                            if (sheet.Chart != null)
                            {
                                // The chart Id is set first so that its indicators, annotations,
                                // bands and trend lines all point to the regenerated chart.
                                sheet.Chart.Id = Guid.NewGuid();

                                sheet.Chart.ViewId = sheet.Id;

                                foreach (KeyValuePair<EIndicatorType, ChartIndicator> indicator in
                                    sheet.Chart.ChartIndicators)
                                {
                                    indicator.Value.Id = Guid.NewGuid();

                                    indicator.Value.ChartId = sheet.Chart.Id;
                                }

                                foreach (KeyValuePair<Guid, Annotation> anotation in
                                    sheet.Chart.Annotations)
                                {
                                    anotation.Value.Id = Guid.NewGuid();

                                    anotation.Value.ChartId = sheet.Chart.Id;
                                }

                                foreach (KeyValuePair<Guid, CustomBand> band in
                                    sheet.Chart.CustomBands)
                                {
                                    band.Value.Id = Guid.NewGuid();

                                    band.Value.ChartId = sheet.Chart.Id;
                                }

                                foreach (KeyValuePair<Guid, CustomTrendLine> trendline in
                                    sheet.Chart.CustomTrendLines)
                                {
                                    trendline.Value.Id = Guid.NewGuid();

                                    trendline.Value.ChartId = sheet.Chart.Id;
                                }
                            }

                            if (sheet.Report != null)
                            {
                                // Report and grid follow the same order as the chart: a new Id,
                                // then the link back to the view, then their indicators relinked
                                // to it.
                                sheet.Report.Id = Guid.NewGuid();

                                sheet.Report.ViewId = sheet.Id;

                                foreach (KeyValuePair<EIndicatorType, ReportIndicator> indicator in
                                    sheet.Report.ReportIndicators)
                                {
                                    indicator.Value.Id = Guid.NewGuid();

                                    indicator.Value.ReportId = sheet.Report.Id;
                                }
                            }

                            if (sheet.Grid != null)
                            {
                                sheet.Grid.Id = Guid.NewGuid();

                                sheet.Grid.ViewId = sheet.Id;

                                foreach (KeyValuePair<EIndicatorType, GridIndicator> indicator in
                                    sheet.Grid.GridIndicators)
                                {
                                    indicator.Value.Id = Guid.NewGuid();

                                    indicator.Value.GridId = sheet.Grid.Id;
                                }
                            }

                            views.Add(sheet);
                        }

                        // Each view is written back under the key at the same position in
                        // Views.Keys. This relies on Values and Keys enumerating in the same
                        // order, so view n goes back under key n.
                        int idx = 0;

                        foreach (VPModel.View view in views)
                        {
                            workspace.Views[workspace.Views.Keys[idx]] = view;

                            idx++;
                        }
                    }
                }

                // The dictionary is replaced on every successful load, so it holds only the
                // workspaces from this file, keyed by their new Ids.
                viewNamesById = new System.Collections.Concurrent.ConcurrentDictionary<Guid, string>();

                initialized = true;

                foreach (VPModel.Workspace workspace in wkSpaces)
                {
                    bool added = viewNamesById.TryAdd(workspace.Id, workspace.Name);

                    // Each workspace is saved and then given a tree node, in file order, after all
                    // renaming and Id regeneration is done.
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
            // With no current workspace, or no stored layout bytes, the tab layout is left as it
            // is.
            if (this.currentWorkspace == null)
            {
                return;
            }

            if (this.currentWorkspace.Layout == null)
            {
                return;
            }

            using (MemoryStream layout = new MemoryStream(this.currentWorkspace.Layout))
            {
                // The stream is rewound to the start so LoadFromBinary reads the layout bytes from
                // the beginning.
                long seek = layout.Seek(0, System.IO.SeekOrigin.Begin);

                CyriRa.FormMain.Instance.
                    UltraTabbedMdiManager.LoadFromBinary(layout);

                layout.Dispose();
            }
        }

        /// <summary>
        /// The node key and text are both the workspace name. If a node with that key already
        /// exists it is reused rather than added again, and its icon is refreshed either way.
        /// </summary>
        private UltraTreeNode AddWorkspaceNode(VPModel.Workspace c)
        {
            UltraTreeNode node;

            if (!this.workspaceTree.Nodes.Exists(c.Name))
            {
                node = this.workspaceTree.Nodes.Add(c.Name, c.Name);
            }
            else
            {
                node = this.workspaceTree.Nodes[c.Name];
            }

            ApplyNodeIcon(c);

            return node;
        }

        /// <summary>
        /// The icon index depends on three facts: whether c is the current workspace (by Id),
        /// whether that workspace loaded successfully, and whether c is dirty. Example: a dirty
        /// workspace that is not current gets index 4, and a clean current workspace that loaded
        /// successfully gets 1.
        /// </summary>
        private void ApplyNodeIcon(VPModel.Workspace c)
        {
            if (c != null)
            {
                // The node is found by name, so a workspace renamed after its node was created
                // gets no icon change here.
                if (this.workspaceTree.Nodes.Exists(c.Name))
                {
                    UltraTreeNode node = this.workspaceTree.Nodes[c.Name];

                    if (node != null)
                    {
                        if (this.currentWorkspace != null)
                        {
                            if (this.currentWorkspace.Id == c.Id)
                            {
                                if (this.currentWorkspace.LoadedSuccessfully)
                                {
                                    if (c.IsDirty)
                                    {
                                        node.Override.NodeAppearance.Image = 0;
                                        return;
                                    }

                                    node.Override.NodeAppearance.Image = 1;
                                    return;
                                }

                                // The current workspace did not load successfully, so it gets
                                // index 2 if dirty and 3 if clean.
                                if (c.IsDirty)
                                {
                                    node.Override.NodeAppearance.Image = 2;
                                    return;
                                }

                                node.Override.NodeAppearance.Image = 3;
                                return;
                            }
                        }

                        // Reached when there is no current workspace or c is a different one:
                        // index 4 if dirty, otherwise 5.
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
