using System;
using System.Security.Cryptography;

namespace GaldaZa
{
	public partial class Crypt
	{
		/// <summary>
		/// A 64-bit checksum of the text (the first eight bytes of its MD5), which indicators are checked against.
		/// </summary>
		public static ulong Hash(string text)
		{
			using (var md5 = MD5.Create())
			{
				return BitConverter.ToUInt64(md5.ComputeHash(asciiEncoding.GetBytes(text)), 0);
			}
		}
	}
}
