using System.Collections.Generic;
using VPModel;

namespace Singletons
{
	/// <summary>
	/// The tab layout of a workspace's views: each view keeps its tab's place as its Ordinal, and the
	/// kind of view at each place is kept per workspace; the views at those places are the workspace's views,
	/// which its save writes.
	/// </summary>
	internal static class Settings
	{
		private static readonly Dictionary<string, SortedList<int, EViewType>> diagramTypes = new Dictionary<string, SortedList<int, EViewType>>();

		internal static void ClearDiagramTypes(string workspaceName)
		{
			diagramTypes.Remove(workspaceName);
			if (CyriRaMgr.WorkSpaceMgr.Instance.WorkspaceExists(workspaceName))
				CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(workspaceName).Views.Clear();
		}

		internal static void SaveTabLocation(View view, int location)
		{
			view.Ordinal = location;
		}

		internal static void SaveDiagramType(string workspaceName, int location, View view)
		{
			if (!diagramTypes.ContainsKey(workspaceName))
			{
				diagramTypes[workspaceName] = new SortedList<int, EViewType>();
			}
			diagramTypes[workspaceName][location] = view.CurrentViewType;
			CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(workspaceName).Views[location] = view;
		}

		internal static void ClearAll()
		{
			diagramTypes.Clear();
		}
	}

	/// <summary>
	/// Forgets the tab layouts kept for the workspaces.
	/// </summary>
	internal sealed class DiagramViewManager
	{
		private static readonly DiagramViewManager instance = new DiagramViewManager();

		internal static DiagramViewManager Instance
		{
			get
			{
				return instance;
			}
		}

		internal void ClearDiagrams()
		{
			Settings.ClearAll();
		}
	}

	/// <summary>
	/// Lets another object save what it keeps when a workspace is saved.
	/// </summary>
	internal interface IWorkspaceSaveListener
	{
		void Save();

		void SaveAs(Workspace workspace);
	}

	internal sealed partial class WorkspaceTreeControl
	{
		internal IWorkspaceSaveListener SaveListener { get; set; }

		/// <summary>
		/// Forgets the views of a workspace whose tabs were closed.
		/// </summary>
		private void CloseWorkspaceViews(Workspace workspace)
		{
			openViews.Clear();
		}
	}
}

namespace Singletons
{
	internal sealed partial class WorkspaceTreeControl
	{
		/// <summary>
		/// The background task that loads or saves this tree's workspace while it runs, else null.
		/// </summary>
		internal CyriRaMgr.BackgroundTask ActiveOperation
		{
			get
			{
				return CyriRaMgr.BackgroundTaskList.Instance.IsBusy ? CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask : null;
			}
		}
	}
}
