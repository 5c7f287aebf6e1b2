/*
 * Loads a byte table once, in the static constructor, from an embedded resource of the executing
 * assembly and passes it through StreamHelper.Decode before storing it. ReadString treats an index
 * into that shared table as the start of a length-prefixed record. It returns that record's bytes
 * as an interned UTF-16 string.
 */
namespace Bindings {
    using System;
    using System.IO;
    using System.Text;
    using System.Reflection;
    
    
    internal sealed class EncodedStringTable {
        
        internal readonly static byte[] stringData;
        static EncodedStringTable() {
            if ((stringData == null)) {
                string resourceName = "VlBVSSQ=";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                stringData = StreamHelper.Decode(97L, stream);
            }
        }
        
        public EncodedStringTable() {
        }
        
        /// <summary>
        /// The index must point at the start of a record; the prefix is one, two or four bytes
        /// long, chosen by the top two bits of its first byte.
        /// </summary>
        internal static string ReadString(int index) {
            int length = 0;
            if (((stringData[index] & 128) 
                        == 0)) {
                length = ((int)(stringData[index]));
                index = (index + 1);
            }
            else {
                if (((stringData[index] & 64) 
                            == 0)) {
                    // Top bits 10: clearing bit 7 leaves a 14-bit length over two bytes, e.g. 0x81
                    // 0x04 gives (1 << 8) | 4 = 260.
                    length = ((int)(stringData[index])) & -129;
                    length <<= 8;
                    length |= stringData[(index + 1)];
                    index = (index + 2);
                }
                else {
                    // Top bits 11: clearing both bits leaves a 30-bit big-endian length over four
                    // bytes.
                    length = ((int)(stringData[index])) & -193;
                    length <<= 24;
                    length |= stringData[(index + 1)] << 16;
                    length |= stringData[(index + 2)] << 8;
                    length |= stringData[(index + 3)];
                    index = (index + 4);
                }
            }
            // A zero length returns the empty string without reading any payload.
            if ((length < 1)) {
                return string.Empty;
            }
            // The length counts bytes, so 260 bytes yield 130 UTF-16 characters.
            string value = System.Text.Encoding.Unicode.GetString(stringData, index, length);
            return string.Intern(value);
        }
    }
}
