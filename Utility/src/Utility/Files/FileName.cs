using System.IO;
using System.Linq;

namespace Utility.Files
{
	/// <summary>
	/// File and folder name helpers.
	/// </summary>
	public static class FileName
	{
		public static string CombineMultiPath(params string[] parts)
		{
			return parts.Where(part => !string.IsNullOrEmpty(part)).Aggregate(string.Empty, Path.Combine);
		}

		public static string MakeUnique(string fileName)
		{
			var unique = fileName;
			for (int i = 1; File.Exists(unique); i++)
				unique = Path.Combine(Path.GetDirectoryName(fileName), string.Format("{0}({1}){2}", Path.GetFileNameWithoutExtension(fileName), i, Path.GetExtension(fileName)));
			return unique;
		}
	}
}
