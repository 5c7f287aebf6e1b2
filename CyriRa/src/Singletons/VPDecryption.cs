using System;
using System.IO;

namespace Singletons
{
	/// <summary>
	/// Checks a workspace file before it is read.
	/// </summary>
	internal static class VPDecryption
	{
		internal static bool IsValidEncryptedFile(string fileName)
		{
			return File.Exists(fileName) && new FileInfo(fileName).Length > 0;
		}
	}
}
