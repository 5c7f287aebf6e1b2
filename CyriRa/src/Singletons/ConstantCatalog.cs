namespace Singletons
{
	/// <summary>
	/// Numbered strings read from an encoded resource that is not in the repository: with none
	/// shipped, every read is the empty string.
	/// </summary>
	internal static class ConstantCatalog
	{
		internal static string GetString(int id)
		{
			return string.Empty;
		}
	}
}
