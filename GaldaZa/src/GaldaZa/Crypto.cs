using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GaldaZa
{
    #region Crypto class

    public class Crypto
    {
        #region Fields

        private TripleDESCryptoServiceProvider tripleDes;
        private System.Security.Cryptography.MACTripleDES macTripleDes;
        private UTF8Encoding utf8Encoding;
        private DSACryptoServiceProvider dsa;

        #endregion

        /// <summary>
        /// Returns a hash value using MAC
        /// 
        /// Order is important
        /// </summary>
        /// <param name="list">System class types such as System.Int32, System.String or any serializable object</param>
        /// <returns>An Int64 as computed hash value.</returns>
        public long ComputeHash(params object[] list)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();

            try
            {
                foreach (object val in list)
                {
                    formatter.Serialize(memStream, val);
                }
                return BitConverter.ToInt64(macTripleDes.ComputeHash(memStream.ToArray()), 0);
            }
            finally
            {
                if (memStream != null) memStream.Close();
            }
        }

        /// <summary>
        /// Returns a finger print value using MAC
        /// 
        /// Order is important
        /// </summary>
        /// <param name="list">System class types such as System.Int32, System.String or any serializable object</param>
        /// <returns>An Int64 as computed hash value.</returns>
        public long ComputeFingerprint(params  object[] list)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();

            try
            {
                foreach (object val in list)
                {
                    formatter.Serialize(memStream, val);
                }
            byte[] _ = ProtectedData.Protect(memStream.ToArray(), Encoding.Default.GetBytes("ABCD1234ABCD1234"), DataProtectionScope.LocalMachine);
                return BitConverter.ToInt64(macTripleDes.ComputeHash(_), 0);
            }
            finally
            {
                if (memStream != null) memStream.Close();
            }
        }

        /// <summary>
        /// Returns a signature based on the information provided
        /// 
        /// This signature is based on asymetrical processes DSA (private and public keys)
        /// and can only be checked on the same computer making use of VerifyeSignature
        /// Order is important
        /// </summary>
        /// <param name="list">System class types such as System.Int32, System.String or any serializable object</param>
        /// <returns>The signature as a string.</returns>
        public string ComputeSignature(params object[] list)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();

            try
            {
                foreach (object val in list)
                {
                    formatter.Serialize(memStream, val);
                }
                byte[] bytes = new SHA1CryptoServiceProvider().ComputeHash(memStream.ToArray());
                DSASignatureFormatter sig = new DSASignatureFormatter(this.dsa);

                sig.SetHashAlgorithm("SHA1");

                var secret = sig.CreateSignature(bytes);

                return utf8Encoding.GetString(secret);
            }
            finally
            {
                if (memStream != null) memStream.Close();
            }
        }

        public bool VerifyeSignature(string signature, params object[] list)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();

            try
            {
                foreach (object val in list)
                {
                    formatter.Serialize(memStream, val);
                }
                byte[] bytes = new SHA1CryptoServiceProvider().ComputeHash(memStream.ToArray());
                DSASignatureDeformatter sig = new DSASignatureDeformatter(this.dsa);

                sig.SetHashAlgorithm("SHA1");

                byte[] secret = utf8Encoding.GetBytes(signature);

                return sig.VerifySignature(bytes, secret);
            }
            finally
            {
                if (memStream != null) memStream.Close();
            }
        }

        public byte[] Encrypt(byte[] bytes)
        {
            return TransformBytes(bytes, this.tripleDes.CreateEncryptor());
        }

        public byte[] Decrypt(byte[] bytes)
        {
            return TransformBytes(bytes, this.tripleDes.CreateDecryptor());
        }

        public string Encrypt(string text)
        {
            var secret = this.utf8Encoding.GetBytes(text);
            return Convert.ToBase64String(TransformBytes(secret, this.tripleDes.CreateEncryptor()));
        }

        public string Decrypt(string text)
        {
            byte[] secret = Convert.FromBase64String(text);

            var bytes = TransformBytes(secret, this.tripleDes.CreateDecryptor());
            return this.utf8Encoding.GetString(bytes);
        }

        private byte[] TransformBytes(byte[] data, ICryptoTransform transform)
        {
            MemoryStream Memory = new MemoryStream();
            CryptoStream crypt = new CryptoStream(Memory, transform, CryptoStreamMode.Write);

            crypt.Write(data, 0, data.Length);
            crypt.FlushFinalBlock();

            Memory.Position = 0;

            byte[] Rslt = new byte[Memory.Length];
            Memory.Read(Rslt, 0, Rslt.Length);

            Memory.Close();
            crypt.Close();
            return Rslt;
        }
    }
    #endregion
}
