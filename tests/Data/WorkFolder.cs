using System;
using System.IO;
using Xunit;

namespace Tests.Data
{
	/// <summary>
	/// A new temporary folder made the current directory while a test runs. Under Mono the public
	/// documents folder is empty, so PathManager's database paths are relative and land in it.
	/// </summary>
	public sealed class WorkFolder : IDisposable
	{
		readonly string previous = Environment.CurrentDirectory;

		public WorkFolder()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
			Environment.CurrentDirectory = Path;
		}

		public string Path { get; }

		public bool Holds(string file)
		{
			return System.IO.Path.GetFullPath(file).StartsWith(Path + System.IO.Path.DirectorySeparatorChar);
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = previous;
			Directory.Delete(Path, true);
		}
	}

	/// <summary>
	/// Tests that change the current directory run one at a time.
	/// </summary>
	[CollectionDefinition("Work folder")]
	public class WorkFolderCollection
	{
	}
}
