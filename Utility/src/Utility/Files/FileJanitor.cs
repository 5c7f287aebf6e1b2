using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Utility.Files
{
	/// <summary>
	/// Deletes the files of one extension in a folder that are older than the days to keep, in the background.
	/// </summary>
	public static class FileJanitor
	{
		static readonly Dictionary<string, CancellationTokenSource> cleanups = new Dictionary<string, CancellationTokenSource>(StringComparer.OrdinalIgnoreCase);

		public static void InitBackgroundCleanup(string directory, string extension, int daysToKeep, bool recursive, int delayMilliseconds)
		{
			FinishBackgroundCleanup(directory, extension);
			if (daysToKeep <= 0)
				return;
			var cancel = new CancellationTokenSource();
			lock (cleanups)
				cleanups[directory + "|" + extension] = cancel;
			Task.Delay(delayMilliseconds, cancel.Token).ContinueWith(task => Cleanup(directory, extension, daysToKeep, recursive, cancel.Token), TaskContinuationOptions.OnlyOnRanToCompletion);
		}

		public static void FinishBackgroundCleanup(string directory, string extension)
		{
			lock (cleanups)
			{
				CancellationTokenSource cancel;
				if (cleanups.TryGetValue(directory + "|" + extension, out cancel))
				{
					cancel.Cancel();
					cleanups.Remove(directory + "|" + extension);
				}
			}
		}

		public static void Cleanup(string directory, string extension, int daysToKeep, bool recursive, CancellationToken cancel)
		{
			if (!Directory.Exists(directory))
				return;
			var oldest = DateTime.Now.AddDays(-daysToKeep);
			foreach (var file in Directory.GetFiles(directory, "*." + extension, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
			{
				if (cancel.IsCancellationRequested)
					return;
				try
				{
					if (File.GetLastWriteTime(file) < oldest)
						File.Delete(file);
				}
				catch (IOException)
				{
				}
			}
		}
	}
}
