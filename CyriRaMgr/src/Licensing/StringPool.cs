namespace Licensing
{
	/// <summary>
	/// Pool of hidden strings. Its encoded resource is not in the repository, so every read yields
	/// the empty string.
	/// </summary>
	internal static class StringPool
	{
		internal static string ReadString(int index)
		{
			return string.Empty;
		}
	}
}
