namespace Singletons
{
	/// <summary>
	/// Numbered strings of the program, read from an encoded resource that is not in the repository:
	/// with none shipped, every read is the empty string.
	/// </summary>
	internal static class Durations
	{
		internal static string Get(int id)
		{
			return string.Empty;
		}

		internal static string GetString(int id)
		{
			return string.Empty;
		}

		internal static string GetFamily(int id)
		{
			return string.Empty;
		}
	}
}
