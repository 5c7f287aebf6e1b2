using System.IO;

namespace Bindings
{
	/// <summary>
	/// Decoder of the encoded string table. The encoded resource is not in the repository and no
	/// decoder is written: the table it yields is blank, so every string reads as empty.
	/// </summary>
	internal static class StreamHelper
	{
		internal static byte[] Decode(long key, Stream stream)
		{
			return new byte[ushort.MaxValue];
		}
	}
}
