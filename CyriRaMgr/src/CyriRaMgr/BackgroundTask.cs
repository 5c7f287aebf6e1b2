using System;
using System.Collections.Generic;
using System.ComponentModel;
using VPModel;

namespace CyriRaMgr
{
	/// <summary>
	/// Runs the manager's long jobs (application start-up, loading views, saving a workspace) on a
	/// <see cref="BackgroundWorker"/> that reports progress and completion to the caller's handlers.
	/// </summary>
	public class BackgroundTask
	{
		private BackgroundWorker worker;

		public bool IsBusy
		{
			get { return worker != null && worker.IsBusy; }
		}

		public void CancelWork()
		{
			if (IsBusy)
			{
				worker.CancelAsync();
			}
		}

		public void StartAppMgrStartup(ProgressChangedEventHandler progress, RunWorkerCompletedEventHandler completed)
		{
			Start(progress, completed, (w, e) => AppMgr.Instance.InitializeApp(w));
		}

		public void StartLoadViews(ProgressChangedEventHandler progress, RunWorkerCompletedEventHandler completed, List<View> views)
		{
			Start(progress, completed, (w, e) =>
			{
				BackgroundResult result = new BackgroundResult();
				foreach (View view in views)
				{
					if (w.CancellationPending)
					{
						e.Cancel = true;
						return;
					}
					try
					{
						ViewMgr.Instance.LoadView(view, w);
						result.SuccesfullyLoadedViews.Add(view);
						// The main window renders each loaded view as it reports in.
						w.ReportProgress(0, view);
					}
					catch (Exception ex)
					{
						AppMgr.Instance.SafeFireError(ex);
						result.ViewsNotLoaded.Add(view);
					}
				}
				e.Result = result;
			});
		}

		public void StartSaveWorkspace(ProgressChangedEventHandler progress, RunWorkerCompletedEventHandler completed, Workspace workspace)
		{
			Start(progress, completed, (w, e) =>
			{
				WorkSpaceMgr.Instance.SaveWorkspaceData(w, workspace);
				e.Result = workspace;
			});
		}

		private void Start(ProgressChangedEventHandler progress, RunWorkerCompletedEventHandler completed, Action<BackgroundWorker, DoWorkEventArgs> work)
		{
			worker = new BackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.WorkerSupportsCancellation = true;
			worker.DoWork += (sender, e) => work((BackgroundWorker)sender, e);
			if (progress != null)
			{
				worker.ProgressChanged += progress;
			}
			if (completed != null)
			{
				worker.RunWorkerCompleted += completed;
			}
			worker.RunWorkerAsync();
		}
	}
}
