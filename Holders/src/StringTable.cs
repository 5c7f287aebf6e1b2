/*
 * Loads an embedded manifest resource once, decodes it into a byte table, and returns strings
 * stored there as a length prefix followed by UTF-16 bytes. The static constructor finishes before
 * the first ReadString call, so every mapper that passes a fixed offset reads the decoded table.
 */
using System;
using System.IO;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace Holders
{
    internal sealed class StringTable
    {
        internal static readonly byte[] Bytes;
        static StringTable()
        {
            if (Bytes == null)
            {
                var resourceName = "VlBBZG8k";
                var resourceNameBytes = System.Convert.FromBase64String(resourceName);
                
                resourceName = System.Text.Encoding.UTF8.GetString(resourceNameBytes, 0, resourceNameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

                Bytes = ResourceDecoder.Decode(0x0061, stream);
            }
        }

        /// <summary>
        /// The top two bits of the first byte pick the prefix width. For example, 0x85 0x10 has bit
        /// 7 set and bit 6 clear, so len is (0x05 &lt;&lt; 8) | 0x10 = 1296 bytes and the text
        /// starts two bytes later. index must point at a prefix, not inside a string.
        /// </summary>
        internal static string ReadString(int index)
        {
            int len = 0;
            if ((Bytes[index] & 0x80) == 0x00)
            {
                // Single byte length.
                len = Bytes[index];
                index += 1;
            }
            else if ((Bytes[index] & 0x40) == 0x00)
            {
                // Double byte length.
                len  = (Bytes[index] & 0x7f) << 8;
                len |=  Bytes[index + 1];
                index += 2;
            }
            else
            {
                // Quad byte length.
                len  = (Bytes[index] & 0x3f) << 24;
                len |=  Bytes[index + 1] << 16;
                len |=  Bytes[index + 2] << 8;
                len |=  Bytes[index + 3];
                index += 4;
            }

            if (len < 1)
            {
                return string.Empty;
            }

            string value = System.Text.Encoding.Unicode.GetString(Bytes, index, len);
            return System.String.Intern(value);
        }
    }
}
