namespace Singletons
{
	/// <summary>
	/// Numbered strings read from an encoded resource that is not in the repository: with none
	/// shipped, every read is the empty string.
	/// </summary>
	internal sealed class VPLocRes
	{
		private static readonly VPLocRes instance = new VPLocRes();

		internal static VPLocRes GetVPLocRes()
		{
			return instance;
		}

		internal string GetString(int id)
		{
			return string.Empty;
		}
	}
}
