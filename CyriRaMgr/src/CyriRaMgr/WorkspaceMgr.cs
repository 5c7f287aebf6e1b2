/*
 * Keeps the user's workspaces in memory, keyed by name, and mirrors them to the user database
 * through Ado.Instance. Startup reads the workspace rows, keeps one per name, remembers the one
 * flagged as startup, and then builds the table of default IntelliScan indicators; the
 * IS-indicator methods look up that table by cached indicator guid, so Startup must run first.
 * LoadWorkspace reads a full workspace by Guid and attaches its views with their chart, report and
 * grid. Each of those is filled with cached indicator references, plus default entries for cached
 * indicators that have no stored row. SaveWorkspaceData deletes the workspace row and writes it
 * back with its scan, scan indicators, views and child records inside one database use, committed
 * at the end and reported through a BackgroundWorker. Most database failures go to
 * AppMgr.Instance.SafeFireError rather than being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Licensing;
using Utility.Helpers;
using VPAdo;
using VPDomain;
using VPHelper;
using VPModel;
using WelleDex;
using Workspace = VPModel.Workspace;

namespace CyriRaMgr
{
    /// <summary>
    /// Manages the <see cref="Workspace"/>
    /// </summary>
    public class WorkSpaceMgr
    {
        #region Fields
        /// <summary>
        /// Keyed by Workspace.Name with the default string comparer, so keys are case-sensitive and
        /// names differing only in case are separate entries; RenameWorkspace and LoadWorkspace
        /// re-key an entry whenever its name or object changes.
        /// </summary>
        private readonly SortedList<string, Workspace> m_Workspaces = new SortedList<string, Workspace>();
        /// <summary>
        /// Default IntelliScan settings, one per IntelliscanIndicator guid, built by
        /// LoadDefaultISIndicators; ResetISDefault, ResetISToDefaults and SetWorkspaceISAsDefaults
        /// index it with every cached IntelliscanIndicator guid and throw KeyNotFoundException when
        /// an entry is missing, for example before Startup has run.
        /// </summary>
        private readonly Dictionary<Guid, WorkspaceISIndicator> m_IntelliscanIndicators = new Dictionary<Guid, WorkspaceISIndicator>();
        /// <summary>
        /// Null when no loaded workspace carries IsStartup; LoadWorkspace re-points it at the
        /// freshly loaded object so it keeps matching the entry held in m_Workspaces.
        /// </summary>
        private Workspace m_StartupWorkspace; // Assigned as the startup workspace in the database
        #endregion

        public WorkSpaceMgr() {}

        // The shared Instance of WorkSpaceMgr.
        private static WorkSpaceMgr instance = new WorkSpaceMgr();
        /// <summary>
        /// The shared Workspace Mgr
        /// </summary>
        public static WorkSpaceMgr Instance
        {
            // The same instance is returned on every call and is created when the type is first
            // used; the constructor is public, so other instances with their own separate lists
            // can also be made.
            get { return instance; }
        }
		/// <summary>
		/// Gets the currently existing workspaces (in alphabetical order)
		/// </summary>
		public SortedList<string, Workspace> Workspaces { get{ return m_Workspaces; } }

        /// <summary>
        /// Raised by SetStartup up to twice per call: once for the previous startup workspace after
        /// its flag is flipped and saved, then once for the new one, each time with a
        /// WorkspaceStartupChangedEventArgs.
        /// </summary>
        public event EventHandler OnStartupChanged;
        /// <summary>
        /// The startup workspace
        /// </summary>
        public Workspace StartupWorkspace { get { return m_StartupWorkspace; } }

        /// <summary>
        /// Load all the Workspaces from the database, then the default IntelliScan indicators
        /// </summary>
        public void Startup()
        {
            Hashtable wishlistStartupWorkspaces = new Hashtable();
            // Rows are passed through DistinctBy on Name because m_Workspaces below is keyed by
            // name and its Add throws ArgumentException on a repeated key.
            IEnumerable<Workspace> workspaces = LinqHelper.DistinctBy(Ado.Instance.GetUserData<Workspace>(null), w => w.Name);
            foreach (Workspace workspace in workspaces)
            {
                // Hashtable.Add throws ArgumentException if two rows share a Guid, which aborts
                // Startup before LoadDefaultISIndicators runs.
                wishlistStartupWorkspaces.Add(workspace.Id, workspace);
            }
            // Hashtable enumeration order is unspecified, so if several rows carry IsStartup, the
            // startup reference ends up on whichever of them is enumerated last.
            IEnumerator ienum = wishlistStartupWorkspaces.Values.GetEnumerator();
            while (ienum.MoveNext())
            {
                Workspace newWorkspace = (Workspace)ienum.Current;
                // Startup never clears m_Workspaces, so a second call without Cleanup in between
                // throws on the first name already present.
                m_Workspaces.Add(newWorkspace.Name, newWorkspace);
                if (newWorkspace.Startup)
                {
                    m_StartupWorkspace = newWorkspace;
                }
            }
            // Runs after the workspaces are in memory; it needs only the indicator cache, not the
            // workspace list.
            LoadDefaultISIndicators();
        }
        /// <summary>
        /// Close all Workspaces
        /// </summary>
        public void Cleanup()
        {
            // Empties all three pieces of state so Startup can rebuild them; OnStartupChanged is
            // not raised for the dropped startup reference.
            m_Workspaces.Clear();
            m_IntelliscanIndicators.Clear();
            m_StartupWorkspace = null;
        }
        /// <summary>
        /// Change the startup workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace to make into the startup workspace
        /// </param>
        public void SetStartup(Workspace workspace)
        {
            // The existing startup workspace is handled first: its IsStartup flag is inverted,
            // saved and announced. This happens even when the argument is that same workspace.
            if (m_StartupWorkspace != null)
            {
                m_StartupWorkspace.Startup = !m_StartupWorkspace.Startup;
                SaveWorkspace(m_StartupWorkspace);
                if (OnStartupChanged != null)
                    OnStartupChanged(this, new WorkspaceStartupChangedEventArgs(m_StartupWorkspace));
            }
            // Same Guid means the argument is the current startup workspace; the method stops
            // here. For example, if A is startup with IsStartup true and SetStartup(A) is called,
            // the flag is flipped to false and saved, and A stays in m_StartupWorkspace with
            // IsWorkspaceStartup reporting false for it.
            if (workspace != null && m_StartupWorkspace != null)
            {
                if (m_StartupWorkspace.Id == workspace.Id)
                    return;
            }
            // Passing null ends here with no startup workspace, after the old one has already been
            // flipped and saved above.
            m_StartupWorkspace = workspace;
            if (m_StartupWorkspace != null)
            {
                // The new startup flag is set to true outright rather than inverted. SaveWorkspace
                // reports write failures instead of throwing, so the event below fires even if the
                // save failed.
                m_StartupWorkspace.Startup = true;
                SaveWorkspace(m_StartupWorkspace);
                if (OnStartupChanged != null)
                    OnStartupChanged(this, new WorkspaceStartupChangedEventArgs(m_StartupWorkspace));
            }
        }
        /// <summary>
        /// Add a new <see cref="Workspace"/> to the currently existing list of <see cref="Workspace"/>s
        /// </summary>
        /// <param name="workspaceToAdd">Add one of these</param>
        /// <exception cref="Exception">Throws an exception if a <see cref="Workspace"/> with the given name is already in the list</exception>
        public void AddWorkspace(Workspace workspaceToAdd)
        {
            // Changes memory only; callers persist separately, for example CreateWorkspace through
            // InsertWorkspace. The check follows the case-sensitive key comparison of
            // m_Workspaces.
            if (WorkspaceExists(workspaceToAdd.Name))
                throw new Exception(String.Format(ManagerResources.WorkspaceMgrAddWorkspaceExists, workspaceToAdd.Name));
            m_Workspaces.Add(workspaceToAdd.Name, workspaceToAdd);
        }
        /// <summary>
        /// Rename a <see cref="Workspace"/> to a new name
        /// </summary>
        /// <param name="originalName">Rename from this</param>
        /// <param name="newName">Rename to this</param>
        /// <exception cref="Exception">Throws an exception if the original name doesn't exist</exception>
        public void RenameWorkspace(String originalName, String newName)
        {
            if (!WorkspaceExists(originalName))
                throw new Exception(String.Format(ManagerResources.WorkspaceMgrRemoveWorkspaceNotExists, originalName));
            // The object is fetched before Remove because the list is keyed by the old name, and
            // the name can only change while the workspace is out of the list.
            Workspace renameWorkspace = m_Workspaces[originalName];
            bool workspaceRemoved = m_Workspaces.Remove(originalName);
            // If newName is already held by another workspace, the Add below throws
            // ArgumentException after the old key has been removed and the name changed, so this
            // workspace is no longer in m_Workspaces.
            renameWorkspace.Name = newName;
            m_Workspaces.Add(renameWorkspace.Name, renameWorkspace);
            // Renaming does not touch m_StartupWorkspace, which holds the same object, so the
            // startup reference follows the new name automatically.
            SaveWorkspace(renameWorkspace);
        }
        /// <summary>
        /// Gets a reference to a <see cref="Workspace"/>
        /// </summary>
        /// <param name="name">The name of the <see cref="Workspace"/></param>
        public Workspace GetWorkspace(string name)
        {
            // The SortedList indexer throws KeyNotFoundException for an unknown name, so callers
            // that are unsure should test WorkspaceExists first.
            return m_Workspaces[name];
        }

        public bool WorkspaceExists(string name)
        {
            return m_Workspaces.ContainsKey(name);
        }

        /// <summary>
        /// True, if the <param name="name"/> references the startup workspace
        /// </summary>
        public bool IsWorkspaceStartup(string name)
        {
            if (m_StartupWorkspace != null)
                return String.Compare(m_StartupWorkspace.Name, name, true) == 0 && m_StartupWorkspace.Startup;
            return false;
        }
        /// <summary>
        /// Create a new <see cref="Workspace"/>
        /// </summary>
        /// <remarks>Workspaces are named uniquely as the 'New Portfolio' with a numerical suffix starting with None(1st time), 2 (2nd time), 3 (3rd time) and so on.</remarks>
        public Workspace CreateWorkspace()
        {
            VPModel.Workspace newWorkspace = new VPModel.Workspace();
            // The generated name is free in memory, so the AddWorkspace call below cannot throw
            // for a duplicate.
            newWorkspace.Name = GenerateUniqueWorkspaceName();
            AddWorkspace(newWorkspace);
            // Insert runs after the in-memory add. If it fails, the error goes to SafeFireError
            // and the workspace is still listed and returned, with no database row.
            InsertWorkspace(newWorkspace);

            return newWorkspace;
        }
        /// <summary>
        /// Removes the workspace with the given name from the list of Workspaces
        /// </summary>
        /// <param name="name">The name of the workspace to remove</param>
        /// <remarks>If the workspace doesn't exist, this method just passes back doing nothing
        /// </remarks>
        public void RemoveWorkspace(string name)
        {
            if (!WorkspaceExists(name)) 
                return;
            // The startup reference is dropped without saving, and without raising
            // OnStartupChanged.
            if (IsWorkspaceStartup(name))
                m_StartupWorkspace = null;
            // DeleteWorkspace reports database errors instead of throwing, so the in-memory
            // removal on the next line happens even if the row could not be deleted.
            DeleteWorkspace(m_Workspaces[name]);
            bool workspaceRemoveSuccess = m_Workspaces.Remove(name);
        }
        /// <summary>
        /// Read the contents of the database and return a new workspace for the given name
        /// </summary>
        public Workspace LoadWorkspace(Workspace workspaceToLoad, bool AddWorkspaceToMemory)
        {
            // The wait cursor stays up for the whole load and is disposed in finally, on both the
            // success and the error path.
            WaitCursor wc = new WaitCursor();
            try
            {
                // GUID search
                Workspace loadedWorkspace = Ado.Instance.GetUserDataItem<Workspace>("WHERE Id= @p0", new object[] { workspaceToLoad.Id });
                if (loadedWorkspace != null)
                {
                    // Views and their children are attached first, then the IntelliScan
                    // indicators, then the scan; each step reads from the database independently
                    // of the others.
                    LoadWorkspaceGridViews(loadedWorkspace);
                    LoadWorkspaceISIndicators(loadedWorkspace);

                    // WorkspaceScan is null when no scan row exists; SaveScans creates an empty
                    // scan for such a workspace on the next save.
                    loadedWorkspace.Scan = Ado.Instance.GetUserDataItem<Scan>("WHERE WorkspaceId=@p0", loadedWorkspace.Id);
                }
                else
                {
                    // The throw is caught below and passed to SafeFireError, so callers see a null
                    // return rather than an exception.
                    throw new Exception(String.Format(ManagerResources.WorkspaceMgrLoadWorkspace, workspaceToLoad.Name));
                }
                if (AddWorkspaceToMemory)
                {
                    // The old entry is removed by the requested name and the loaded object is
                    // added under its stored name; the Remove result is ignored, so the Add runs
                    // even when the name was not listed.
                    bool workspaceRemoveSuccess = m_Workspaces.Remove(workspaceToLoad.Name);
                    m_Workspaces.Add(loadedWorkspace.Name, loadedWorkspace);
                    // Change workspace startup reference
                    if (m_StartupWorkspace != null)
                    {
                        // The names are compared exactly. Re-pointing the reference keeps
                        // SetStartup and IsWorkspaceStartup working on the same object that now
                        // sits in m_Workspaces.
                        if (m_StartupWorkspace.Name == loadedWorkspace.Name)
                            m_StartupWorkspace = loadedWorkspace;
                    }
                }
                return loadedWorkspace;
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(ex);
            }
            finally
            {
                if (wc != null)
                    wc.Dispose();
            }
            // Reached only after an exception has been reported, including the not-found case
            // above.
            return null;
        }
        /// <summary>
        /// Marks a view the chart's properties dialog changed, so that the workspace saves it.
        /// </summary>
        public void NotifyViewChange(View view, bool applied = false)
        {
            view.IsDirty = true;
        }

        /// <summary>
        /// Gets the <see cref="Indicator"/> for a given <see cref="EIndicatorType"/>
        /// </summary>
        public Indicator GetIndicator(EIndicatorType eIndicatorType)
        {
            // Passes the request straight to the shared indicator cache; this manager holds no
            // indicator state of its own for it.
            return Ado.Instance.Cache.GetIndicator(eIndicatorType);
        }

        /// <summary>
        /// Create IntelliScan indicator list and add it to the workspace
        /// </summary>
        /// <param name="workspace">The workspace for the indicators</param>
        public void CreateISIndicators(Workspace workspace)
        {
            // Replaces whatever the workspace held with fresh copies of the current defaults; see
            // ResetISToDefaults.
            ResetISToDefaults(workspace.WorkspaceISIndicators);
        }
        /// <summary>
        /// Set default <see cref="WorkspaceISIndicator"/>s for all known Indicators. Existing indicators are unaffected.
        /// </summary>
        public void ResetISDefault()
        {
            // For every cached IntelliScan indicator, its default entry is reset in place from
            // that indicator's own settings by SetDefaultWorkspaceISIndicatorSettings and written
            // as a single row. There is one write per indicator, with no shared database scope.
            foreach (IntelliscanIndicator intelliscanIndicator in Ado.Instance.Cache.IntelliscanIndicators.Values)
            {
                WorkspaceISIndicator ws = m_IntelliscanIndicators[intelliscanIndicator.Id];
                SetDefaultWorkspaceISIndicatorSettings(ws);
                Ado.Instance.WriteUserDataItem<WorkspaceISIndicator>(ws);
            }
        }
        /// <summary>
        /// Set the default WorkspaceISIndicators for the workspace context
        /// </summary>
        /// <remarks>Updates the workspaceISIndicators to the defaults.</remarks>
        public void ResetISToDefaults(Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators)
        {
            // The dictionary is emptied first, so entries for indicators no longer in the cache
            // are dropped rather than kept.
            workspaceISIndicators.Clear();
            // Iterate the global Indicators and update any differences
            foreach (IntelliscanIndicator intelliscanIndicator in Ado.Instance.Cache.IntelliscanIndicators.Values)
            {
                // Throws KeyNotFoundException if LoadDefaultISIndicators has not built a default
                // for this cached indicator.
                WorkspaceISIndicator intelliscanInidcatorDefault = m_IntelliscanIndicators[intelliscanIndicator.Id];

                // Create WS Indicator

                WorkspaceISIndicator workspaceISIndicator = new WorkspaceISIndicator();

                // Copy Default IS Indicator into WS Indicator
                WorkspaceISIndicator.Copy(intelliscanInidcatorDefault, workspaceISIndicator);
                // A new Guid is given after the copy, so saving the workspace writes its own row
                // instead of overwriting the default it came from.
                workspaceISIndicator.Id = Guid.NewGuid();

                // Keyed by IntelliscanIndicatorGuid, the same key that LoadWorkspaceISIndicators
                // and SetWorkspaceISAsDefaults use for workspace indicators.
                workspaceISIndicators.Add(workspaceISIndicator.IntelliscanIndicatorId, workspaceISIndicator);
            }
        }

        /// <summary>
        /// Save ALL <see cref="WorkspaceISIndicator"/>s to the database
        /// </summary>
        public void SetWorkspaceISAsDefaults(Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators)
        {
            // Iterate the global Indicators and update any differences
            foreach (IntelliscanIndicator indicator in Ado.Instance.Cache.IntelliscanIndicators.Values)
            {
                // The workspace dictionary must hold an entry for every cached IntelliScan
                // indicator, or this lookup throws KeyNotFoundException; LoadWorkspaceISIndicators
                // and ResetISToDefaults both fill it completely.
                WorkspaceISIndicator workspaceISIndicator = workspaceISIndicators[indicator.Id];
                WorkspaceISIndicator workspaceISIndicatorDefault = m_IntelliscanIndicators[indicator.Id];

                // Copies in the reverse direction to ResetISToDefaults: the workspace's settings
                // overwrite the stored default object.
                WorkspaceISIndicator.Copy(workspaceISIndicator, workspaceISIndicatorDefault);

                // Each default is written as its own row as soon as it is updated, so a failure
                // partway leaves the earlier defaults already saved.
                Ado.Instance.WriteUserDataItem<WorkspaceISIndicator>(workspaceISIndicatorDefault);
            }
        }

        /// <summary>
        /// Deep copy the <see cref="WorkspaceISIndicator"/>s
        /// </summary>
        public Dictionary<Guid, WorkspaceISIndicator> CloneISIndicators(Workspace workspace)
        {
            Dictionary<Guid, WorkspaceISIndicator> clnISIdcs = new Dictionary<Guid, WorkspaceISIndicator>(workspace.WorkspaceISIndicators.Count);
            foreach (WorkspaceISIndicator indicator in workspace.WorkspaceISIndicators.Values)
            {
                // After Clone, the IntelliscanIndicator reference is set again so every copy
                // shares the cached indicator object with its source.
                WorkspaceISIndicator newDefWSI = indicator.Clone();
                newDefWSI.IntelliscanIndicator = indicator.IntelliscanIndicator;
                // Keyed by the referenced indicator's Guid, which requires IntelliscanIndicator to
                // be set on every source entry.
                clnISIdcs.Add(indicator.IntelliscanIndicator.Id, newDefWSI);
            }
            return clnISIdcs;
        }
        /// <summary>
        /// Adds a new <see cref="Workspace"/> to the currently existing list of <see cref="Workspace"/>s cloned from an existing <see cref="Workspace"/> with a new name
        /// </summary>
        /// <param name="workspace">Existing workspace to cloned</param>
        /// <param name="newName">New name for new Workspace to add</param>
        public Workspace AddNewWorkspace(Workspace workspace, string newName)
        {
            // At this point we are going to clone the new workspace from the
            // current workspace and assign it a new name. We will take all current
            // settings for the current workspace because its new and no user
            // settings are assigned yet.
            Workspace newWorkspace = new Workspace(workspace, newName);

            // Added to memory only, with no database insert here; a newName already in use makes
            // AddWorkspace throw.
            AddWorkspace(newWorkspace);

            return newWorkspace;
        }
        #region Save Workspace entities

        /// <summary>
        /// Save the given <see cref="Workspace"/>
        /// </summary>
        internal void SaveWorkspaceData(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless
            // WorkerReportsProgress is enabled on the worker passed in.
            backgroundWorker.ReportProgress(00, ManagerResources.WorkspaceMgrSaveWorkspace);

            try
            {
                // All writes below share one database use, and Commit is reached only when no step
                // throws out of this block.
                using (var userAccess = Ado.Instance.UserDataManager.UseDatabase())
                {
                    // Saving deletes the workspace row and writes it again, so the current
                    // in-memory state replaces what was stored. The views step stamps ViewGuid on
                    // each chart, report and grid before those are written.
                    DeleteWorkspace(workspace);
                    Ado.Instance.WriteUserDataItem<Workspace>(workspace);
                    SaveScans(backgroundWorker, workspace);
                    SaveScanIndicators(backgroundWorker, workspace);
                    SaveViews(backgroundWorker, workspace);
                    SaveCharts(backgroundWorker, workspace);
                    SaveReports(backgroundWorker, workspace);
                    SaveGrids(backgroundWorker, workspace);
                    SaveIndicators(backgroundWorker, workspace);
                    SaveCustomTrendlines(backgroundWorker, workspace);
                    SaveCustomBands(backgroundWorker, workspace);
                    userAccess.Commit();
                }
            }
            catch (Exception ex)
            {
                // Only failures that escape the block are wrapped and rethrown, such as those from
                // SaveViews or Commit; the other steps report their own errors and let the save
                // continue.
                throw new Exception(ManagerResources.WorkspaceMgrUnableToSaveWorkspace, ex);
            }
        }

        void SaveScans(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            try
            {
                if (workspace.Scan == null)
                {
                    // A workspace without a scan gets an empty one, so every saved workspace has a
                    // scan row linked by WorkspaceGuid for LoadWorkspace to find.
                    workspace.Scan = new Scan();
                }
                workspace.Scan.WorkspaceId = workspace.Id;
                // Uses Insert rather than WriteUserData for the scan row, and reports 10% once it
                // succeeds.
                Ado.Instance.Insert<Scan>(workspace.Scan);
                backgroundWorker.ReportProgress(10);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToSaveScan.FormatWith(), ex));
            }
        }

        void SaveScanIndicators(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            // Nothing is written when the workspace has no IntelliScan indicators, or when it has
            // no views.
            if (0 >= workspace.WorkspaceISIndicators.Count)
                return;
            if (0 >= workspace.Views.Count)
                return;
            try
            {
                List<WorkspaceISIndicator> usedISIndicators = new List<WorkspaceISIndicator>(workspace.WorkspaceISIndicators.Count);
                foreach (WorkspaceISIndicator indicator in workspace.WorkspaceISIndicators.Values)
                {
                    // Each indicator is stamped with its owning workspace Guid before the single
                    // batch write, since LoadWorkspaceISIndicators reads them back by
                    // WorkspaceGuid.
                    indicator.WorkspaceId = workspace.Id;
                    usedISIndicators.Add(indicator);
                }
                Ado.Instance.WriteUserData<WorkspaceISIndicator>(usedISIndicators);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToSaveScanIndicators.FormatWith(), ex));
            }
        }
        void SaveViews(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            if (0 == workspace.Views.Count)
            {
                return;
            }
            try
            {
                List<View> views = new List<View>(workspace.Views.Count);
                foreach (View view in workspace.Views.Values)
                {
                    view.WorkspaceId = workspace.Id;
                    views.Add(view);
                    // Stamps the chart, grid and report with the view's Guid, which is the key the
                    // Load* methods use to match them to their view. A view lacking any of them
                    // throws here.
                    view.Chart.ViewId = view.Id;
                    view.Grid.ViewId = view.Id;
                    view.Report.ViewId = view.Id;
                }
                Ado.Instance.WriteUserData<View>(views);
                // Stored, the views hold no unsaved change (as SaveWorkspace clears the workspace's).
                views.ForEach(view => view.IsDirty = false);
                backgroundWorker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                // The only save step that rethrows, so a failure here aborts SaveWorkspaceData
                // before Commit.
                throw (new Exception(ManagerResources.WorkspaceMgrUnableToSaveViews.FormatWith(), ex));
            }
        }
        void SaveCharts(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            if (0 == workspace.Views.Count)
            {
                return;
            }
            try
            {
                List<Chart> chartViews = new List<Chart>(workspace.Views.Count);
                foreach (View view in workspace.Views.Values)
                {
                    // One chart per view; the list size matches the view count.
                    chartViews.Add(view.Chart);
                }
                Ado.Instance.WriteUserData<Chart>(chartViews);
                backgroundWorker.ReportProgress(30);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToSaveCharts.FormatWith(), ex));
            }
        }
        void SaveGrids(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            if (0 == workspace.Views.Count)
            {
                return;
            }
            try
            {
                List<Grid> gridViews = new List<Grid>(workspace.Views.Count);
                foreach (View view in workspace.Views.Values)
                {
                    // One grid per view; progress reaches 50% once the batch is written.
                    gridViews.Add(view.Grid);
                }
                Ado.Instance.WriteUserData<Grid>(gridViews);
                backgroundWorker.ReportProgress(50);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToSaveGrids.FormatWith(), ex));
            }
        }
        void SaveReports(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            if (0 == workspace.Views.Count)
            {
                return;
            }
            try
            {
                List<Report> reportViews = new List<Report>(workspace.Views.Count);
                foreach (View view in workspace.Views.Values)
                {
                    // One report per view. SaveWorkspaceData calls this before SaveGrids, so
                    // progress reads 30, 40, then 50.
                    reportViews.Add(view.Report);
                }
                Ado.Instance.WriteUserData<Report>(reportViews);
                backgroundWorker.ReportProgress(40);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError((new Exception(ManagerResources.WorkspaceMgrUnableToSaveReports.FormatWith(), ex)));
            }
        }
        void SaveIndicators(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            if (0 == workspace.Views.Count)
            {
                return;
            }
            try
            {
                // Indicators from every view are gathered into one list per kind so that each kind
                // is written as one batch.
                List<ChartIndicator> chartIndicators = new List<ChartIndicator>();
                List<GridIndicator> gridIndicators = new List<GridIndicator>();
                List<ReportIndicator> reportIndicators = new List<ReportIndicator>();
                foreach (View loopView in workspace.Views.Values)
                {
                    foreach (ChartIndicator chartIndicator in loopView.Chart.ChartIndicators.Values)
                    {
                        chartIndicators.Add(chartIndicator);
                    }
                    foreach (GridIndicator gridIndicator in loopView.Grid.GridIndicators.Values)
                    {
                        gridIndicators.Add(gridIndicator);
                    }
                    foreach (ReportIndicator reportIndicator in loopView.Report.ReportIndicators.Values)
                    {
                        reportIndicators.Add(reportIndicator);
                    }
                }
                // Empty lists are skipped, but the progress report after each kind runs whether or
                // not anything was written.
                if (0 < chartIndicators.Count)
                {
                    Ado.Instance.WriteUserData<ChartIndicator>(chartIndicators);
                }
                backgroundWorker.ReportProgress(70);
                if (0 < gridIndicators.Count)
                {
                    Ado.Instance.WriteUserData<GridIndicator>(gridIndicators);
                }
                backgroundWorker.ReportProgress(100);
                if (0 < reportIndicators.Count)
                {
                    Ado.Instance.WriteUserData<ReportIndicator>(reportIndicators);
                }
                backgroundWorker.ReportProgress(90);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError((new Exception(ManagerResources.WorkspaceMgrUnableToSaveIndicators.FormatWith(), ex)));
            }
        }
        void SaveCustomTrendlines(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            try
            {
                List<CustomTrendLine> chartTrendlines = new List<CustomTrendLine>();
                // Unlike the other steps there is no early return for zero views; the loop simply
                // adds nothing and the write is skipped.
                foreach (View loopview in workspace.Views.Values)
                {
                    foreach (CustomTrendLine trendLine in loopview.Chart.CustomTrendLines.Values)
                    {
                        chartTrendlines.Add(trendLine);
                    }
                }
                if (0 < chartTrendlines.Count)
                {
                    Ado.Instance.WriteUserData<CustomTrendLine>(chartTrendlines);
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError((new Exception(ManagerResources.WorkspaceMgrUnableToSaveCustomTrendlines.FormatWith(), ex)));
            }
        }
        private void SaveCustomBands(BackgroundWorker backgroundWorker, Workspace workspace)
        {
            try
            {

                List<CustomBand> chartBands = new List<CustomBand>();
                // Bands from all charts are gathered into one list and written as one batch, only
                // when there is at least one.
                foreach (View loopview in workspace.Views.Values)
                {
                    foreach (CustomBand band in loopview.Chart.CustomBands.Values)
                    {
                        chartBands.Add(band);
                    }
                }
                if (0 < chartBands.Count)
                {
                    Ado.Instance.WriteUserData<CustomBand>(chartBands);
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError((new Exception(ManagerResources.WorkspaceMgrUnableToSaveCustomTrendlines.FormatWith(), ex)));
            }
        }
        #endregion
        #region LoadWorkspaces Entities

        /// <summary>
        /// Raised while views load: 0 with a start message, a percentage per view, then -1 with an
        /// empty string at the end.
        /// </summary>
        public event ProgressChangedEventHandler OnLoadViewsProgress;
        /// <summary>
        /// Loads the views for a given workspace
        /// </summary>
        void LoadWorkspaceGridViews(Workspace workspace)
        {
            // All child rows for the workspace are read up front and then matched to each view in
            // memory by Guid, rather than queried once per view.
            IEnumerable<View> views = Ado.Instance.GetUserData<View>("WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<Chart> charts = Ado.Instance.ExecuteQuery<Chart>(@"WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<ChartIndicator> wishlistChartIndicators = Ado.Instance.ExecuteQuery<ChartIndicator>("WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<CustomTrendLine> chartTrendlines = Ado.Instance.ExecuteQuery<CustomTrendLine>(@"WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<CustomBand> chartBands = Ado.Instance.ExecuteQuery<CustomBand>(@"WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<Report> reports = Ado.Instance.ExecuteQuery<Report>(@"WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<ReportIndicator> wishlistReportIndicators = Ado.Instance.ExecuteQuery<ReportIndicator>("WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<Grid> grids = Ado.Instance.ExecuteQuery<Grid>(@"WHERE WorkspaceId=@p0", workspace.Id);
            IEnumerable<GridIndicator> wishListGridIndicators = Ado.Instance.ExecuteQuery<GridIndicator>(@"WHERE WorkspaceId=@p0", workspace.Id);

            // The handler is copied to a local before the null check, so an unsubscribe between
            // check and call cannot cause a NullReferenceException.
            ProgressChangedEventHandler progressChangedEventHandler = OnLoadViewsProgress;
            if (progressChangedEventHandler != null)
                progressChangedEventHandler(this, new ProgressChangedEventArgs(0, Strings.WorkspaceMgrLoadViewsStarted));
            // When there are no views the loop never runs, so the division by maxViews below is
            // never reached with zero.
            int maxViews = views.Count();
            int viewRow = 0;
            foreach (View view in views)
            {
                LoadWorkspaceChartViews(view, charts, wishlistChartIndicators, chartTrendlines, chartBands);
                LoadWorkspaceReportView(view, reports, wishlistReportIndicators);
                LoadWorkspaceGridViews(view, grids, wishListGridIndicators);
                // Keyed by ChartViewGuid, so two views sharing that value make Add throw
                // ArgumentException.
                workspace.Views.Add(view.Ordinal, view);
                ProgressChangedEventHandler localProgressChangedEventHandler = OnLoadViewsProgress;

                if (localProgressChangedEventHandler != null)
                {
                    // The increment comes after the multiply, so the first view reports 0. With 4
                    // views the values are 0, 25, 50 and 75, and 100 is never sent per view.
                    localProgressChangedEventHandler(this, new ProgressChangedEventArgs(viewRow++ * 100 / maxViews, null));
                }
            }
            ProgressChangedEventHandler finalProgressChangedEventHandler = OnLoadViewsProgress;
            if (finalProgressChangedEventHandler == null)
                return;
            // -1 marks the end of loading for subscribers; it is sent only when someone is
            // subscribed.
            finalProgressChangedEventHandler(this, new ProgressChangedEventArgs(-1, String.Empty));
        }
        /// <summary>
        /// Loads the chart for the given <see cref="View"/>
        /// </summary>

        void LoadWorkspaceChartViews(View view, IEnumerable<Chart> charts, IEnumerable<ChartIndicator> chartIndicators, IEnumerable<CustomTrendLine> chartTrendlines, IEnumerable<CustomBand> chartBands)
        {
            // The first chart whose ViewGuid matches this view is taken; any others are ignored.
            Chart chart = charts.FirstOrDefault(c => c.ViewId == view.Id);
            if (chart == null)
            {
                // A missing chart shows a message box and returns without setting view.Chart; the
                // caller still loads the report and grid and adds the view.
                System.Windows.Forms.DialogResult r = System.Windows.Forms.MessageBox.Show(Strings.WorkspaceMgrLoadChartViewsMissing);
                return;
            }
            // Chart indicators are matched by ChartGuid, while trendlines and bands are matched by
            // ChartIndicatorGuid against the chart's Guid.
            LoadWorkspaceChartIndicators(chart, chartIndicators.Where(i => i.ChartId == chart.Id).ToList());
            LoadWorkspaceChartTrendlines(chart, chartTrendlines.Where(i => i.ChartId == chart.Id).ToList());
            LoadWorkspaceChartBands(chart, chartBands.Where(i => i.ChartId == chart.Id).ToList());
            // Links are set both ways, so the view and its chart can each reach the other.
            view.Chart = chart;
            chart.View = view;
        }
        void LoadWorkspaceChartTrendlines(Chart chart, List<CustomTrendLine> chartTrendlines)
        {
            foreach (CustomTrendLine trendLine in chartTrendlines)
            {
                // Artificial re-bake the indicator reference in the Grid and Chart Indicators
                if (trendLine.IndicatorIdFrom != Guid.Empty)
                {
                    trendLine.IndicatorFrom = Ado.Instance.Cache.GetIndicator(trendLine.IndicatorIdFrom);
                }
                if (trendLine.IndicatorIdTo != Guid.Empty)
                {
                    // Artificial re-bake the indicator reference in the Grid and Chart Indicators
                    trendLine.IndicatorTo = Ado.Instance.Cache.GetIndicator(trendLine.IndicatorIdTo);
                }
                trendLine.Chart = chart;
                // Keyed by the trendline's Guid; a repeated Guid makes Add throw ArgumentException
                // and stops loading this chart.
                chart.CustomTrendLines.Add(trendLine.Id, trendLine);
            }
        }
        void LoadWorkspaceChartBands(Chart chart, List<CustomBand> chartBands)
        {
            foreach (CustomBand band in chartBands)
            {
                // Bands only get their chart back-reference; they hold no indicator references to
                // resolve.
                band.Chart = chart;
                chart.CustomBands.Add(band.Id, band);
            }
        }
        /// <summary>
        /// Load Chart indicators
        /// </summary>
        void LoadWorkspaceChartIndicators(Chart chart, List<ChartIndicator> chartIndicators)
        {
            Dictionary<Guid, Indicator> indicators = Ado.Instance.Cache.Indicators;
            foreach (ChartIndicator indicator in chartIndicators)
            {
                // Artificial re-bake the indicator reference in the Grid and Chart Indicators
                if (indicators.ContainsKey(indicator.IndicatorId))
                {
                    indicator.Indicator = Ado.Instance.Cache.GetIndicator(indicator.IndicatorId);
                    indicator.Chart = chart;
                    // Keyed by indicator type, so two stored rows of the same type make Add throw
                    // ArgumentException.
                    chart.ChartIndicators.Add(indicator.Indicator.IndicatorType, indicator);
                }
            }
            // Comparing counts is a quick check. When they differ, each cached indicator type
            // missing from the chart gets a new entry copied from DefaultChartIndicators. For
            // example, 12 cached indicators against 10 stored gives 2 new entries, which reach the
            // database only on the next save.
            if (chart.ChartIndicators.Count != indicators.Count)
            {
                foreach (Indicator indicator in indicators.Values)
                {
                    if (!chart.ChartIndicators.ContainsKey(indicator.IndicatorType))
                    {
                        ChartIndicator newGraphIndicator = new ChartIndicator();
                        newGraphIndicator.ChartId = chart.Id;
                        newGraphIndicator.Chart = chart;
                        newGraphIndicator.IndicatorId = indicator.Id;
                        newGraphIndicator.Indicator = indicator;
                        ChartIndicator.Copy(Ado.Instance.Cache.DefaultChartIndicators[newGraphIndicator.Indicator.IndicatorType], newGraphIndicator);
                        chart.ChartIndicators.Add(indicator.IndicatorType, newGraphIndicator);
                    }
                }
            }
        }
        /// <summary>
        /// Load Report views for the given <see cref="View"/>
        /// </summary>
        void LoadWorkspaceReportView(View view, IEnumerable<Report> reports, IEnumerable<ReportIndicator> reportIndicators)
        {
            Report report = reports.FirstOrDefault(r => r.ViewId == view.Id);
            if (report == null)
            {
                return;
            }
            LoadWorkspaceReportIndicators(report, reportIndicators.Where(rpi => rpi.ReportId == report.Id).ToList());
            view.Report = report;
            report.View = view;
        }
        /// <summary>
        /// Load Report indicators
        /// </summary>
        void LoadWorkspaceReportIndicators(Report report, List<ReportIndicator> reportIndicators)
        {
            // Skipped for a null report, which LoadWorkspaceReportView already guards against
            // before calling.
            if (report == null)
                return;
            Dictionary<Guid, Indicator> indicators = Ado.Instance.Cache.Indicators;
            foreach (ReportIndicator indicator in reportIndicators)
            {
                // Artificial re-bake the indicator reference in the Grid and Chart Indicators
                if (indicators.ContainsKey(indicator.IndicatorId))
                {
                    indicator.Indicator = Ado.Instance.Cache.GetIndicator(indicator.IndicatorId);
                    indicator.Report = report;
                    report.ReportIndicators.Add(indicator.Indicator.IndicatorType, indicator);
                }
            }
            // Fills in any cached indicator type the report lacks, using a copy of
            // DefaultReportIndicators for that type, the same way charts are filled.
            if (report.ReportIndicators.Count != indicators.Count)
            {
                foreach (Indicator indicator in indicators.Values)
                {
                    if (!report.ReportIndicators.ContainsKey(indicator.IndicatorType))
                    {
                        ReportIndicator newReportIndicator = new ReportIndicator();
                        newReportIndicator.ReportId = report.Id;
                        newReportIndicator.Report = report;
                        newReportIndicator.IndicatorId = indicator.Id;
                        newReportIndicator.Indicator = indicator;
                        ReportIndicator.Copy(Ado.Instance.Cache.DefaultReportIndicators[newReportIndicator.Indicator.IndicatorType], newReportIndicator);
                        report.ReportIndicators.Add(indicator.IndicatorType, newReportIndicator);
                    }
                }
            }
        }
        /// <summary>
        /// Load grids for the given <see cref="View"/>
        /// </summary>

        void LoadWorkspaceGridViews(View view, IEnumerable<Grid> grids, IEnumerable<GridIndicator> gridIndicators)
        {
            Grid grid = grids.FirstOrDefault(g => g.ViewId == view.Id);
            if (grid == null)
            {
                return;
            }
            LoadWorkspaceGridIndicators(grid, gridIndicators.Where(gi => gi.GridId == grid.Id).ToList());
            view.Grid = grid;
            grid.View = view;
        }
        /// <summary>
        /// Load Grid indicators
        /// </summary>
        void LoadWorkspaceGridIndicators(Grid grid, List<GridIndicator> gridIndicators)
        {
            Dictionary<Guid, Indicator> indicators = Ado.Instance.Cache.Indicators;
            foreach (GridIndicator indicator in gridIndicators)
            {
                // Artificial re-bake the indicator reference in the Grid and Chart Indicators
                if (indicators.ContainsKey(indicator.IndicatorId))
                {
                    indicator.Indicator = Ado.Instance.Cache.GetIndicator(indicator.IndicatorId);
                    indicator.Grid = grid;
                    grid.GridIndicators.Add(indicator.Indicator.IndicatorType, indicator);
                }
            }
            // Missing grid indicators are appended after the highest existing Order. For example,
            // stored orders 0 to 4 give maxOrder 4, so the missing ones get 5, 6 and so on; with
            // no stored rows, maxOrder stays -1 and the first new one gets 0.
            if (grid.GridIndicators.Count != indicators.Count)
            {
                int maxOrder = -1;
                foreach (GridIndicator gi in grid.GridIndicators.Values)
                {
                    if (gi.Ordinal > maxOrder)
                    {
                        maxOrder = gi.Ordinal;
                    }
                }
                SortedDictionary<int, Indicator> missingIndicators = new SortedDictionary<int, Indicator>();
                foreach (Indicator indicator in indicators.Values)
                {
                    if (!grid.GridIndicators.ContainsKey(indicator.IndicatorType))
                    {
                        // Missing indicators are sorted by Indicator.Order so they receive new
                        // orders in that sequence; two missing indicators with the same Order make
                        // Add throw ArgumentException.
                        missingIndicators.Add(indicator.Ordinal, indicator);
                    }
                }
                foreach (Indicator indicator in missingIndicators.Values)
                {
                    GridIndicator newGridIndicator = new GridIndicator();
                    newGridIndicator.GridId = grid.Id;
                    newGridIndicator.Grid = grid;
                    newGridIndicator.IndicatorId = indicator.Id;
                    newGridIndicator.Indicator = indicator;
                    GridIndicator.Copy(Ado.Instance.Cache.DefaultGridIndicators[newGridIndicator.Indicator.IndicatorType], newGridIndicator);
                    newGridIndicator.Ordinal = ++maxOrder;
                    grid.GridIndicators.Add(indicator.IndicatorType, newGridIndicator);
                }
            }
        }
        #endregion
        #region LoadWorkspaceIntelliscanIndicators Entities
        /// <summary>
        /// Handles the loading of any intellicanIndicator changes
        /// </summary>
        void LoadWorkspaceISIndicators(Workspace workspace)
        {
            IEnumerable<WorkspaceISIndicator> wishlistWorkspaceISIndicators
                = Ado.Instance.GetUserData<WorkspaceISIndicator>("WHERE WorkspaceId=@p0", workspace.Id);
            Dictionary<Guid, IntelliscanIndicator> intelliscanIndicators = Ado.Instance.Cache.IntelliscanIndicators;
            // Add the existing workspaceIndicators
            foreach (WorkspaceISIndicator wishlistWSIndicator in wishlistWorkspaceISIndicators)
            {
                // Stored rows for IntelliScan indicators no longer in the cache are dropped; the
                // kept ones get the live cached indicator object.
                if (intelliscanIndicators.ContainsKey(wishlistWSIndicator.IntelliscanIndicatorId))
                {
                    wishlistWSIndicator.IntelliscanIndicator = Ado.Instance.Cache.GetIntelliscanIndicator(wishlistWSIndicator.IntelliscanIndicatorId);
                    workspace.WorkspaceISIndicators.Add(wishlistWSIndicator.IntelliscanIndicatorId, wishlistWSIndicator);
                }
            }

            // Add the intelliscanIndicators the workspace doesn't contain yet
            if (workspace.WorkspaceISIndicators.Count != intelliscanIndicators.Count)
            {
                // Same append scheme as the grid: the missing indicators take SortOrder values
                // after the highest stored SortOrder, in the cache's Order sequence.
                int maxOrder = -1;
                foreach (WorkspaceISIndicator wsi in workspace.WorkspaceISIndicators.Values)
                {
                    if (wsi.Ordinal > maxOrder)
                    {
                        maxOrder = wsi.Ordinal;
                    }
                }
                SortedDictionary<int, IntelliscanIndicator> missingWSIndicators = new SortedDictionary<int, IntelliscanIndicator>();
                foreach (IntelliscanIndicator wsIndicator in intelliscanIndicators.Values)
                {
                    // The cache key and the workspace dictionary key are both the
                    // IntelliscanIndicator guid, so this test finds the indicators added above.
                    if (!workspace.WorkspaceISIndicators.ContainsKey(wsIndicator.Id))
                    {
                        missingWSIndicators.Add(wsIndicator.Ordinal, wsIndicator);
                    }
                }
                foreach (IntelliscanIndicator indicator in missingWSIndicators.Values)
                {
                    WorkspaceISIndicator newWorkspaceISIndicator = new WorkspaceISIndicator();
                    newWorkspaceISIndicator.WorkspaceId = workspace.Id;
                    newWorkspaceISIndicator.IntelliscanIndicatorId = indicator.Id;
                    newWorkspaceISIndicator.IntelliscanIndicator = indicator;
                    newWorkspaceISIndicator.Ordinal = ++maxOrder;
                    newWorkspaceISIndicator.IsVisible = indicator.IsDefault;
                    newWorkspaceISIndicator.ListIndex = -1;
                    // SendToScan starts true only for the indicator whose Description equals
                    // Strings.IndicatorMAR_Curr.
                    newWorkspaceISIndicator.SendToScan = (indicator.Name == Strings.IndicatorMAR_Curr);
                    newWorkspaceISIndicator.Name = indicator.Name;
                    // The new entry gets its own Guid and stays in memory until the workspace is
                    // next saved.
                    newWorkspaceISIndicator.Id = Guid.NewGuid();
                    workspace.WorkspaceISIndicators.Add(newWorkspaceISIndicator.IntelliscanIndicatorId, newWorkspaceISIndicator);
                }
            }
        }
        /// <summary>
        /// Loads the default <see cref="WorkspaceISIndicator"/>s and adds defaults for any missing IntelliScan indicator
        /// </summary>
        void LoadDefaultISIndicators()
        {
            // Cleared first so each Startup rebuilds the defaults from the stored rows.
            m_IntelliscanIndicators.Clear();
            List<WorkspaceISIndicator> defaultISIndicators = Ado.Instance.GetUserData<WorkspaceISIndicator>("WHERE WorkspaceId=@p0", Guid.Empty).ToList();
            int storedCount = defaultISIndicators.Count;
            foreach (WorkspaceISIndicator storedIndicator in defaultISIndicators)
            {
                // Keyed by IntelliscanIndicatorGuid; two stored rows sharing it make Add throw
                // ArgumentException during Startup.
                m_IntelliscanIndicators.Add(storedIndicator.IntelliscanIndicatorId, storedIndicator);
            }
            // The list is reused from here on to collect only the defaults newly created below.
            defaultISIndicators.Clear();
            foreach (IntelliscanIndicator intelliscanIndicator in Ado.Instance.Cache.IntelliscanIndicators.Values)
            {
                if (!m_IntelliscanIndicators.ContainsKey(intelliscanIndicator.Id))
                {
                    WorkspaceISIndicator newDefault = new WorkspaceISIndicator();
                    newDefault.Id = Guid.NewGuid();
                    newDefault.IntelliscanIndicatorId = intelliscanIndicator.Id;
                    newDefault.IntelliscanIndicator = intelliscanIndicator;
                    SetDefaultWorkspaceISIndicatorSettings(newDefault);
                    defaultISIndicators.Add(newDefault);
                    m_IntelliscanIndicators.Add(intelliscanIndicator.Id, newDefault);
                }
                else
                {
                    // An existing stored default gets the live cached indicator object, which
                    // SetDefaultWorkspaceISIndicatorSettings reads later.
                    m_IntelliscanIndicators[intelliscanIndicator.Id].IntelliscanIndicator = intelliscanIndicator;
                }
            }
            // New defaults are written only when no defaults were stored. For example, 0 stored
            // and 8 cached writes 8 rows. With 8 stored and 9 cached, the one new default stays in
            // memory until ResetISDefault or SetWorkspaceISAsDefaults writes it.
            if (storedCount == 0)
            {
                if (0 < defaultISIndicators.Count)
                {
                    Ado.Instance.WriteUserData<WorkspaceISIndicator>(defaultISIndicators);
                }
            }
        }
        /// <summary>
        /// Sets up values for the database loads new or missing indicators
        /// </summary>
        /// <param name="indicator">The indicator to configure defaults for</param>
        static void SetDefaultWorkspaceISIndicatorSettings(WorkspaceISIndicator indicator)
        {
            // The indicator's IntelliscanIndicator must already be set; every caller sets it
            // first.
            IntelliscanIndicator intelliscanIndicator = indicator.IntelliscanIndicator;
            indicator.IsVisible = intelliscanIndicator.IsDefault;
            // SortOrder is taken from the cached indicator's Order, while Order itself is reset to
            // 0 and ListIndex to -1.
            indicator.Ordinal = intelliscanIndicator.Ordinal;
            indicator.Filter = null;
            indicator.ListIndex = -1;
            indicator.Sorted = 0;
            indicator.SendToScan = (intelliscanIndicator.Name == Strings.IndicatorMAR_Curr);
        }
        #endregion

        string GenerateUniqueWorkspaceName()
        {
            string baseName = ManagerResources.WorkspaceMgrNewPortfolio;
            string newPositionSetName = baseName;
            // IndexOfKey returns a negative value when the key is absent. For example, if the base
            // name and base_2 are taken, the loop returns base_3.
            if (m_Workspaces.IndexOfKey(newPositionSetName) < 0)
                return newPositionSetName;
            int postFixNum = 2;
            while (true)
            {
                newPositionSetName = String.Format("{0}_{1}", baseName, postFixNum);
                if (m_Workspaces.IndexOfKey(newPositionSetName) < 0)
                    return newPositionSetName;
                postFixNum++;
            }
        }
        /// <summary>
        /// Add the given <see cref="Workspace"/> to the database.
        /// </summary>
        /// <param name="workspace">The <see cref="Workspace"/> to add to the database</param>
        public void InsertWorkspace(Workspace workspace)
        {
            try
            {
                // Failures are reported through SafeFireError and not rethrown, so callers cannot
                // tell from this method whether the row was inserted.
                Ado.Instance.Insert<Workspace>(workspace);
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToInsertWorkspace.FormatWith(), ex));
            }
        }
        /// <summary>
        /// Save the given <see cref="Workspace"/> to the database. The <see cref="Workspace"/> must already exist in the database.
        /// </summary>
        /// <param name="workspace">The <see cref="Workspace"/> to save to the database.</param>
        public void SaveWorkspace(Workspace workspace)
        {
            try
            {
                Ado.Instance.WriteUserDataItem<Workspace>(workspace);
                // IsSaved is set only after the write returns without throwing.
                workspace.IsDirty = false;
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToSaveWorkspace.FormatWith(), ex));
            }
        }
        /// <summary>
        /// Deletes the given workspace from the database.
        /// </summary>
        /// <param name="workspace">The <see cref="Workspace"/> to delete.</param>
        void DeleteWorkspace(Workspace workspace)
        {
            try
            {
                // The workspace row is deleted by Guid and the boolean result is ignored;
                // ClearTableCache runs only when the delete call did not throw.
                bool workspaceUpdateSuccess = Ado.Instance.DeleteUserData<Workspace>(workspace.Id);
                Ado.Instance.ClearTableCache();
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new Exception(ManagerResources.WorkspaceMgrUnableToDeleteWorkspace.FormatWith(), ex));
            }
        }
    }
}
