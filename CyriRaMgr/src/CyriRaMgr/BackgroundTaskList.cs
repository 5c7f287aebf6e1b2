namespace CyriRaMgr
{
	/// <summary>
	/// The manager's background work: one task runs at a time.
	/// </summary>
	public class BackgroundTaskList
	{
		private static readonly BackgroundTaskList instance = new BackgroundTaskList();
		private readonly BackgroundTask firstBackgroudTask = new BackgroundTask();

		public static BackgroundTaskList Instance
		{
			get { return instance; }
		}

		public BackgroundTask FirstBackgroudTask
		{
			get { return firstBackgroudTask; }
		}

		public bool IsBusy
		{
			get { return firstBackgroudTask.IsBusy; }
		}

		public void CancelWork()
		{
			firstBackgroudTask.CancelWork();
		}
	}
}
