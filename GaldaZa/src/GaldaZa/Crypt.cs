/*
 * Converts numbers to base-32 strings and back with either of two alphabets, and builds CD keys
 * from a GUID. GetByteArray(byte[]) appends a check byte made by an XOR pass over the bits, and
 * the 17 bytes are split into two ulongs and that byte, each base-32 encoded and concatenated.
 * ValidateCDKey splits a key at fixed offsets, rebuilds the bytes and recomputes the check byte.
 * Other helpers hash the first network adapter's MAC address, wrap DPAPI at machine scope, and
 * Triple DES-encrypt ASCII strings to Base64 through a shared CryptoStream routine.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Net.NetworkInformation;
using System.Collections;

namespace GaldaZa
{
    /// <summary>
    /// Utility functions: encrypt, decrypt, CD key generator, unique machine id, etc.
    /// </summary>
    public partial class Crypt
    {
        #region Private Static Readonly Fields

        /// <summary>
        /// Digit alphabet for UlongToBase32 and Base32ToUlong; digits are val % 32, so only the
        /// first 32 characters are ever emitted, and decoding takes a character's first index in
        /// the string.
        /// </summary>
        private static readonly string Base32Chars = "abcdefghijklmnopqurstuvwxyz#%@*1234567890";
        private static readonly string Base32Chars2 = "234567ABCDEFGHJKLMNPQRSTUVWXYZ";

        #endregion

        #region Private Static Fields

        /// <summary>
        /// Passed as entropy to both ProtectData and UnProtectData; a blob unprotects only with the
        /// same entropy, so changing these bytes makes stored blobs unreadable.
        /// </summary>
        private static byte[] Entropy = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };

        #endregion    
    
        #region Fields

        /// <summary>
        /// Nine-entry pattern XORed over a sliding window in GetByteArray(byte[]); its length must
        /// stay nine to match that loop's i + 9 window and Length - 9 bounds.
        /// </summary>
        private static readonly BitArray KeyPattern = new BitArray(new bool[] { true, false, false, true, true, false, false, false, false });
        private static ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Convert an ulong to base 32
        /// </summary>
        /// <param name="val">Value to convert to base 32</param>
        /// <returns>Base 32 representation of val</returns>
        public static string UlongToBase32(ulong val)
        {
            // Digits come out least significant first, so each is inserted at the front: 100 gives
            // 'e' (100 % 32 = 4), then 'd' (3), so "de". A value of 0 skips the loop and returns
            // an empty string.
            StringBuilder builder = new StringBuilder();
            while (val != 0)
            {
                int nextVal = (int)(val % 32);
                builder.Insert(0, Base32Chars[nextVal]);
                val /= 32;
            }
            return builder.ToString();
        }
        public static string UlongToBase322(ulong val)
        {
            StringBuilder builder = new StringBuilder();
            while (val != 0)
            {
                int nextVal = (int)(val % 32);
                builder.Insert(0, Base32Chars2[nextVal]);
                val /= 32;
            }
            return builder.ToString();
        }

        #region Convert Base32 string to Ulong

        /// <summary>
        /// Convert string in base 32 to an ulong.
        /// </summary>
        /// <param name="text">String in base 32 to convert to ulong</param>
        /// <returns>An ulong version of text</returns>
        public static ulong Base32ToUlong(string text)
        {
            // Adds each digit's index times 32 to the power of its position from the right: "de"
            // gives 3 * 32 + 4 = 100.
            ulong val = 0;
            for (int i = 0; i < text.Length; i++)
            {
                int pow = Base32Chars.IndexOf(text[i]);
                int exponent = text.Length - i - 1;
                double toAdd = Math.Pow(32, exponent);
                val += (ulong)(pow * toAdd);
            }
            return Convert.ToUInt64(val);
        }
        public static ulong Base32ToUlong2(string text)
        {
            ulong val = 0;
            for (int i = 0; i < text.Length; i++)
            {
                int pow = Base32Chars2.IndexOf(text[i]);
                int exponent = text.Length - i - 1;
                double toAdd = Math.Pow(32, exponent);
                val += (ulong)(pow * toAdd);
            }
            return Convert.ToUInt64(val);
        }
        #endregion

        /// <summary>
        /// Return the MAC address of the first network adapter as an integer computed by a hashcode function.
        /// </summary>
        /// <returns>Hash code of the MAC address of the first network adapter, or 0 if there is none</returns>		
        public static Int32 HashMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            if (nics.Length > 0)
            {
                return nics[0].GetPhysicalAddress().ToString().GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// Returns a cd key 
        /// </summary>
        /// <param name="guid">GUID to process</param>
        /// <returns>Generated CD key</returns>
        public static String GetCDKey(Guid guid)
        {
            // The 16 GUID bytes become 17: the originals unchanged plus the check byte at index
            // 16, which cd3 encodes alone.
            byte[] bs = GetByteArray(guid.ToByteArray());

            String cd1 = UlongToBase32(BitConverter.ToUInt64(GetByteArray(bs, 0, 8), 0));
            String cd2 = UlongToBase32(BitConverter.ToUInt64(GetByteArray(bs, 8, 8), 0));
            String cd3 = UlongToBase32(Convert.ToUInt64(GetByteArray(bs, 16, 1)[0]));

            return cd1 + cd2 + cd3;
        }

        public static bool ValidateCDKey(string strCDKey)
        {
            // A key shorter than 22 characters makes Substring throw ArgumentOutOfRangeException,
            // and a third part above 255 makes Convert.ToByte at the arr2[16] line throw
            // OverflowException.
            ulong val1 = Base32ToUlong(strCDKey.Substring(0, 11));
            ulong val2 = Base32ToUlong(strCDKey.Substring(11, 11));
            ulong val3 = Base32ToUlong(strCDKey.Substring(22));
            byte[] arr1 = new byte[16];
            byte[] arr2 = new byte[17];

            Array.Copy(BitConverter.GetBytes(val1), arr1, 8);
            Array.Copy(BitConverter.GetBytes(val2), 0, arr1, 8, 8);

            Array.Copy(BitConverter.GetBytes(val1), arr2, 8);
            Array.Copy(BitConverter.GetBytes(val2), 0, arr2, 8, 8);
            arr2[16] = Convert.ToByte(val3);

            // GetByteArray keeps the first 16 bytes as given, so the comparison in effect checks
            // only that arr2[16] equals the recomputed check byte arr3[16].
            byte[] arr3 = GetByteArray(arr1);
            
            for (int i = 0; i < arr2.Length; i++)
            {
                if (arr2[i] != arr3[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Private Static Methods

        private static byte[] GetByteArray(byte[] arr)
        {
            byte[] newArr = new byte[arr.Length + 1];
            Array.Copy(arr, newArr, arr.Length);

            BitArray bits = new BitArray(newArr);
            BitArray originalBits = new BitArray(newArr);

            // From bit 0 upward, each set bit XORs KeyPattern onto bits i..i+8 in place, so later
            // positions see earlier changes and order matters. For 16 bytes plus the zero byte,
            // bits.Length is 136, i runs 0..126, the XOR applies only while i is at most 125, and
            // it reaches bit 133 at most.
            for (int i = 0; i < bits.Length - 9; i++)
            {
                if (bits[i])
                {
                    if (i + 1 < bits.Length - 9)
                    {
                        for (int j = i; j < i + 9; j++)
                        {
                            bits[j] = (bits[j] ^ KeyPattern[j - i]);
                        }
                    }
                }
            }

            // Only the last eight bits (128..135 for a 16-byte input) are taken from the pass;
            // originalBits keeps every other bit as given, and those eight become the check byte.
            for (int i = bits.Length - 8; i < bits.Length; i++)
            {
                originalBits[i] = bits[i];
            }

            byte[] retBytes = new byte[newArr.Length];
            originalBits.CopyTo(retBytes, 0);

            return retBytes;
        }

        private static byte[] GetByteArray(byte[] arr, int start, int length)
        {
            if (length < 1 || arr.Length < length + start)
            {
                throw new ArgumentException("Argument invalid.");
            }
            byte[] retVal = new byte[length];

            for (int i = 0; i < length; i++)
            {
                retVal[i] = arr[i + start];
            }
            return retVal;
        }

        #endregion

        public static string
            UnProtectData(byte[]
            source)
        {
            try
            {
                // With LocalMachine scope any account on this machine can unprotect the blob; a
                // blob from another machine or with other entropy throws CryptographicException,
                // rethrown as ApplicationException with the code NO_CLE_DE_BDD.
                byte[] btItemsUnProtected = ProtectedData.Unprotect(source, Entropy, DataProtectionScope.LocalMachine);
                return asciiEncoding.GetString(btItemsUnProtected);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                throw new ApplicationException("NO_CLE_DE_BDD");
            }
        }

        public static byte[] ProtectData(string source)
        {
            // ASCII encoding turns non-ASCII characters into '?', so they don't survive a
            // ProtectData and UnProtectData round trip.
            return ProtectedData.Protect(asciiEncoding.GetBytes(source), Entropy, DataProtectionScope.LocalMachine);
        }

        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(TransformBytes(asciiEncoding.GetBytes(text), CreateTripleDes().CreateEncryptor()));
        }

        public static string Decrypt(string text)
        {
            byte[] Ser = TransformBytes(Convert.FromBase64String(text), CreateTripleDes().CreateDecryptor());
            return asciiEncoding.GetString(Ser);
        }

        private static byte[] TransformBytes(byte[] data, ICryptoTransform transform)
        {
            MemoryStream Memory = new MemoryStream();
            CryptoStream crypt = new CryptoStream(Memory, transform, CryptoStreamMode.Write);

            crypt.Write(data, 0, data.Length);
            // FlushFinalBlock writes the final padded block, without which the output would be
            // short; Position is then reset so the whole stream is read back.
            crypt.FlushFinalBlock();

            Memory.Position = 0;

            byte[] Rslt = new byte[Memory.Length];
            Memory.Read(Rslt, 0, Rslt.Length);

            Memory.Close();
            crypt.Close();
            return Rslt;
        }
    }
}
