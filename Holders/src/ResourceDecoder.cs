using System.IO;

namespace Holders
{
	/// <summary>
	/// Decoder of the encoded string table read by StringTable. The encoded resource is not in the
	/// repository and no decoder is written: the table it yields is blank (all zero bytes, each a
	/// zero length prefix), so every ReadString returns the empty string.
	/// </summary>
	internal static class ResourceDecoder
	{
		// Covers the highest offset the mappers read (157485) and its longest length prefix.
		private const int TableSize = 1 << 18;

		internal static byte[] Decode(long key, Stream stream)
		{
			return new byte[TableSize];
		}
	}
}
