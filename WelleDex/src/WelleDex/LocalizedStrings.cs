/*
 * Numbered strings of Staff (function names and operators of a formula). They were read from an
 * encoded resource that is not in the repository, so every read yields the empty string.
 */
namespace WelleDex
{
	internal static class LocalizedStrings
	{
		internal static string GetString(int id)
		{
			return string.Empty;
		}
	}
}
