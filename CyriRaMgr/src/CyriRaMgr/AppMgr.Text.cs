using System;
using Licensing;

namespace CyriRaMgr
{
	/// <summary>
	/// The texts the managers look up by tag.
	/// </summary>
	public enum TextTag
	{
		ContractNoneDefined,
		ContractUnitSizeInValid
	}

	public partial class AppMgr
	{
		/// <summary>
		/// The text of that tag: the manager resource named after it.
		/// </summary>
		public static string GetText(TextTag tag)
		{
			return ManagerResources.ResourceManager.GetString(tag.ToString(), ManagerResources.Culture) ?? string.Empty;
		}
	}
}
