/*
 * Watches one file and re-raises its created, changed, deleted and renamed notifications through
 * this class's own events. The constructor only stores the path. Start builds a FileSystemWatcher
 * over the file's parent directory, and Stop disposes it, so Start can be called again to restart.
 * A file missing at Start goes to Missing, or throws a FileWatcherException if Missing has no
 * handler.
 */
using System;
using System.IO;

namespace Utility.Logging
{
	public class FileWatcher
	{
		#region Exceptions
		public class FileWatcherException : Exception
		{
			public FileWatcherException() { }
			public FileWatcherException(string message) : base(message) { }
			public FileWatcherException(string message, Exception innerException) : base(message, innerException) { }
		}
		#endregion

		#region Delegations
		public delegate void FileWatcherMissingEventHandler();
		public delegate void FileWatcherEventHandler(object sender, FileSystemEventArgs e);
		public delegate void FileWatcherRenamedEventHandler(object sender, RenamedEventArgs e);
		#endregion

		#region Events
		public event FileWatcherMissingEventHandler Missing;
		public event FileWatcherEventHandler Created;
		public event FileWatcherEventHandler Changed;
		public event FileWatcherEventHandler Deleted;
		public event FileWatcherRenamedEventHandler Renamed;
		#endregion

		#region Variables
		private FileSystemWatcher _watchFile;
		private readonly string fileName;
		#endregion

		#region Constructor
		public FileWatcher(string fileName)
		{
			this.fileName = fileName;
		}
		#endregion

		#region Methods
		public void Start()
		{
			// When a Missing handler exists, it is called and Start still goes on to build the
			// watcher.
			if ( ! File.Exists(fileName))
			{
				if (Missing != null)
				{
					Missing();
				}
				else
					throw new FileWatcherException(
						string.Format("File [{0}] is missing and [Missing] event is not implemented.", fileName));
			}
			try
			{
				// Disposing any earlier watcher first keeps repeated Start calls from leaving two
				// watchers that raise duplicate events.
				Stop();
				// Watching the parent directory with the bare name as filter lets Created fire for
				// a file that does not exist yet; for "logs/app.log" the filter is "app.log".
				_watchFile = new FileSystemWatcher(Directory.GetParent(fileName).FullName, Path.GetFileName(fileName));
				_watchFile.Created += watchFile_Created;
				_watchFile.Changed += watchFile_Changed;
				_watchFile.Deleted += watchFile_Deleted;
				_watchFile.Renamed += watchFile_Renamed;
				_watchFile.EnableRaisingEvents = true;
			}
			catch (Exception ex)
			{
				// Any failure while building the watcher is rethrown as a FileWatcherException,
				// with the cause kept as the inner exception.
				throw new FileWatcherException(string.Format("Error occurred during file watcher start: {0}", ex.Message), ex);
			}
		}

		public void Stop()
		{
			if (_watchFile == null)
				return;
			_watchFile.EnableRaisingEvents = false;
			_watchFile.Dispose();
			_watchFile = null;
		}
		#endregion

		#region Event handlers delegations
		void watchFile_Changed(object sender, FileSystemEventArgs e)
		{
			// The sender passed on is the inner FileSystemWatcher, not this FileWatcher.
			if (Changed != null)
				Changed(sender, e);
		}

		void watchFile_Deleted(object sender, FileSystemEventArgs e)
		{
			if (Deleted != null)
				Deleted(sender, e);
		}

		void watchFile_Renamed(object sender, RenamedEventArgs e)
		{
			if (Renamed != null)
				Renamed(sender, e);
		}

		void watchFile_Created(object sender, FileSystemEventArgs e)
		{
			if (Created != null)
				Created(sender, e);
		}
		#endregion
	}
}
