/*
 * Message MarketSearch shows when no market matches: {0} how it searched, {1} what it looked for.
 */
namespace App.Metadata
{
	internal static class CoreVPCnstMsg
	{
		internal const string SYMREC_NOT_FOUND = "No market found that {0} \"{1}\".";
	}
}
