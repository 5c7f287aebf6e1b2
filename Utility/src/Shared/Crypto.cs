namespace Shared
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;

    using Utility;
    using Utility.Helpers;
    using Utility.Logging;

    /// <summary>
    /// Class which provides static methods that are used for cryptographic functions across the application.
    /// </summary>
    public class Crypto
    {
        #region Fields (8)

        /// <summary>
        /// The object which is used to synchronize access to the encryption/decryption algorithm so concurrent encryption/decryption do not corrupt the data that uses the algorithms.
        /// </summary>
        private static readonly object sync = new object();

        private static readonly List<string> trustedTokens;

        /// <summary>
        /// The key that is used to encrypt/decrypt data using TripleDES.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private static byte[] key = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// The TripleDES object which performs encryption/decryption.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private static TripleDESCryptoServiceProvider des;

        /// <summary>
        /// The MAC object which computes the message authentication code.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private MACTripleDES m3des;

        /// <summary>
        /// The object that is used to provide RSA algorithm features.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private RSACryptoServiceProvider rsa = null;

        /// <summary>
        /// The system text ascii encoder.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private static ASCIIEncoding textConverter = new ASCIIEncoding();

        /// <summary>
        /// The hardware hash.
        /// </summary>
        [Obfuscation(Exclude = false)]
        private string hardwareHash = string.Empty;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Initializes static members of the <see cref="Crypto"/> class.
        /// </summary>
        static Crypto()
        {
            trustedTokens = new List<string>();
            string thisToken = GetAssemblyToken(typeof(object).Assembly);
            trustedTokens.Add(thisToken);
            string sharedToken = "b03f5f7f11d5a3a"; // public key token
            trustedTokens.Add(sharedToken);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Crypto" /> class.
        /// </summary>
        /// <param name="pswd">
        /// The password which is used to salt the encryption/decryption.
        /// </param>
        /// <param name="publicPrivateKey">
        /// The public key of public key encryption or the private key of 
        /// private key encryption. The value can be empty.
        /// </param>
        public Crypto(string pswd, string publicPrivateKey)
        {
            byte[] salt = new byte[8];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(salt);

            PasswordDeriveBytes derivedKeyGenerator = new PasswordDeriveBytes(new UTF8Encoding().GetBytes(pswd), salt);

            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            des.IV = new byte[] { 251, 87, 16, 105, 24, 96, 17, 3 };

            des.Key = derivedKeyGenerator.CryptDeriveKey("TripleDES", "SHA1", 192, des.IV);

            this.m3des = new MACTripleDES(des.Key);

            // initiailze the rsa object
            if (!string.IsNullOrEmpty(publicPrivateKey))
            {
                rsa = new RSACryptoServiceProvider(384);
                rsa.FromXmlString(publicPrivateKey);
            }
        } // Crypto() 
        #endregion Constructors

        public static void CheckCallersStrongName()
        {
            string ourToken = GetAssemblyToken(Assembly.GetExecutingAssembly());
            #region Look at the callstack for permissable methods.
            StackTrace stackTrace = new StackTrace();
            IEnumerable<Assembly> callingAssemblies =
                from fr in stackTrace.GetFrames()
                select GetFrameAssembly(fr);
            callingAssemblies = callingAssemblies.WhereAssigned();
            IEnumerable<Assembly> externalAssemblies = callingAssemblies.WhereNot(a => a.IsDynamic);
            IEnumerable<Assembly> anonCallingAssemblies = externalAssemblies.WhereNot(IsTrusted);
            Assembly externalCaller = anonCallingAssemblies.LastOrDefault();
            #endregion
            if (externalCaller == null)
            {
                throw new SecurityException("Permission denied. Cannot verify caller assembly.");
            }
            string externalCallerToken = GetAssemblyToken(externalCaller);
            if (!externalCallerToken.Equals(ourToken))
            {
                throw new SecurityException("Permission denied. Caller assembly public key does not match. Assembly: {0}. Token: {1}".FormatWith(externalCaller.FullName, GetAssemblyToken(externalCaller)));
            }            
        }

        private static string GetAssemblyToken(Assembly assembly)
        {
            /// This isn't an actual strong name, but rather a the strong name's public token
            string token = string.Join("", (from b in assembly.GetName().GetPublicKeyToken() select "{0:x}".FormatWith(b)).ToArray());
            return token;
        }


        private static bool IsTrusted(Assembly assembly)
        {
            string token = GetAssemblyToken(assembly);
            bool isTrustedAssembly = trustedTokens.Contains(token);
            return isTrustedAssembly;
        }

        private static Assembly GetFrameAssembly(StackFrame fr)
        {
            if (fr == null)
            {
                Log.Trace("Frame is null");
                return null;
            }
            MethodBase method = fr.GetMethod();
            if (method == null)
            {
                Log.Trace("Method is null");
                return null;
            }
            Type declaringType = method.DeclaringType;
            if (declaringType == null)
            {
                Log.Trace("Declaring type is null. Method: {0}", method);
                return null;
            }
            if (declaringType.Assembly == null)
            {
                Log.Trace("Assembly is null");
            }
            return declaringType.Assembly;
        }

        public static void AddTrustedPublisher(Type assemblyObectType)
        {
            Log.Trace("Adding trusted publisher for type: {0}", assemblyObectType);
            string trustedToken = GetAssemblyToken(assemblyObectType.Assembly);
            AddTrustedPublisher(trustedToken);
        }

        public static void AddTrustedPublisher(string trustedToken)
        {
            Log.Trace("Adding trusted token: {0}", trustedToken);
            CheckCallersStrongName();
            if (!trustedTokens.Contains(trustedToken))
            {
                Log.Trace("Adding trusted token: {0}", trustedToken);
                trustedTokens.Add(trustedToken);
            }
        }

        #region Public Methods (8)

        /// <summary>
        /// Decrypts data using DES (Data Encryption Standard).
        /// </summary>
        /// <param name="bytes">
        /// The bytes to decrypt.
        /// </param>
        /// <returns>
        /// The decrypted bytes.
        /// </returns>
        public static byte[] Decrypt(byte[] bytes)
        {
            CheckCallersStrongName();
            lock (sync)
            {
                if (des == null)
                {
                    CreateNewDes();
                }

                using (ICryptoTransform dec = des.CreateDecryptor())
                {
                    return dec.TransformFinalBlock(bytes, 0, bytes.Length);
                }
            }
        } // Decrypt(byte[])

        /// <summary>
        /// Decrypts a string using DES (Data Encryption Standard).
        /// </summary>
        /// <param name="sourceString">
        /// The string to decrypt.
        /// </param>
        /// <returns>
        /// The string.
        /// </returns>
        public static string DecryptString(string sourceString)
        {
            CheckCallersStrongName();
            return Encoding.Unicode.GetString(Decrypt(Convert.FromBase64String(sourceString)));
        } // Decrypt(string)
        public static bool TryDecryptString(string sourceString, out string decryptedString)
        {
            try
            {
                decryptedString = Encoding.Unicode.GetString(Decrypt(Convert.FromBase64String(sourceString)));
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e, "Error decrypting string");
                decryptedString = null;
                return false;
            }
        }
        /// <summary>
        /// Encrypts data using DES (Data Encryption Standard).
        /// </summary>
        /// <param name="bytes">
        /// The <see cref="byte"/> array to encrypt.
        /// </param>
        /// <returns>
        /// An encrypted <see cref="byte"/> array.
        /// </returns>
        public static byte[] Encrypt(byte[] bytes)
        {
            if (des == null)
            {
                CreateNewDes();
            }
            return Transform(bytes, des.CreateEncryptor());
        } // Encrypt(byte[])

        /// <summary>
        /// Pack a bunch of objects together and returns an encrypted byte array.
        /// </summary>
        /// <param name="list">
        /// The objects to encrypt
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        public static byte[] Encrypt(params object[] list)
        {
            IFormatter serializer = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (Object value in list)
                {
                    serializer.Serialize(stream, value);
                }

                byte[] buffer = stream.GetBuffer();
                return Encrypt(buffer);
            }
        }

        /// <summary>
        /// Encrypts a string using DES (Data Encryption Standard).
        /// </summary>
        /// <param name="sourceString">
        /// The source string.
        /// </param>
        /// <returns>
        /// An encrypted string.
        /// </returns>
        public static string EncryptString(string sourceString)
        {
            return Convert.ToBase64String(Encrypt(Encoding.Unicode.GetBytes(sourceString)));
        } // EncryptString(string)

        public static string EncryptToString(params object[] list)
        {
            return Convert.ToBase64String(Encrypt(list));
        }

        /// <summary>
        /// Pack a bunch of objects together and gets a signature based on their values.
        /// </summary>
        /// <param name="list">The objects to be combined and computed</param>
        /// <returns>A shortened version of the object</returns> 
        public static string ComputeHashWithAssemblyCheck(params object[] list)
        {
            CheckCallersStrongName();
            return ComputeHash(list);
        }

        public static string ComputeHash(params object[] list)
        {
            SHA512 sha = SHA512.Create();
            return Convert.ToBase64String(sha.ComputeHash(Encrypt(list)));
        }

        /// <summary>
        /// Pack a bunch of objects together and gets their values.
        /// </summary>
        /// <param name="list">
        /// The objects to be combined.
        /// </param>
        /// <returns>
        /// The <see cref="string"/> representation of the object.
        /// </returns> 
        public string ComputeSignature(params object[] list)
        {
            IFormatter serializer = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (object value in list)
                {
                    serializer.Serialize(stream, value);
                }

                // convert serialized data to a hash key
                SHA1 hasher = new SHA1CryptoServiceProvider();
                byte[] hash = hasher.ComputeHash(stream.GetBuffer());

                RSAPKCS1SignatureFormatter rsaFormatter = new RSAPKCS1SignatureFormatter(rsa);
                rsaFormatter.SetHashAlgorithm("SHA1");
                byte[] encryptedHashData = rsaFormatter.CreateSignature(hash);

                return Convert.ToBase64String(encryptedHashData);
            }
        }

        /// <summary>
        /// Decrypts data using DES (Data Encryption Standard).
        /// </summary>
        /// <param name="encryptedData">
        /// The encrypted Data.
        /// </param>
        /// <returns>
        /// The string.
        /// </returns>
        public string DesDecrypt(byte[] encryptedData)
        {
            IFormatter serializer = new BinaryFormatter();
            byte[] data = Decrypt(encryptedData);
            using (MemoryStream stream = new MemoryStream(data))
            {
                return serializer.Deserialize(stream).ToString();
            } // using
        }

        /// <summary>
        /// Generates a public and private RSA key.
        /// </summary>        
        public static void GenerateRsaKeys()
        {
            RSACryptoServiceProvider RSAProvider = new RSACryptoServiceProvider(384);
        } // GenerateRsaKeys()

        /// <summary>
        /// Verifies that the data matches the signature 
        /// </summary>
        /// <param name="signature">The signature to verify</param>
        /// <param name="list">The objects which make up a unique signature (e.g. a user id + password)</param>
        /// <returns>True if verified, otherwise false</returns>
        public bool VerifySignature(string signature, params object[] list)
        {
            byte[] hashData = Convert.FromBase64String(signature);

            IFormatter serializer = new BinaryFormatter();

            using (MemoryStream stream = new MemoryStream())
            {
                foreach (object value in list)
                {
                    serializer.Serialize(stream, value);
                }

                // convert serialized data to a hash key
                SHA1 hasher = new SHA1CryptoServiceProvider();
                byte[] hash = hasher.ComputeHash(stream.GetBuffer());

                RSAPKCS1SignatureDeformatter rsaVerifier = new RSAPKCS1SignatureDeformatter(rsa);
                rsaVerifier.SetHashAlgorithm("SHA1");
                return rsaVerifier.VerifySignature(hash, hashData);
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Performs the encryption/decryption.
        /// </summary>
        /// <param name="input">
        /// The input data to encrypted/decrypt.
        /// </param>
        /// <param name="cryptoTransform">
        /// The transformation to be initialized.
        /// </param>
        /// <returns>
        /// The transformed data.
        /// </returns>
        [Obfuscation(Exclude = false)]
        private static byte[] Transform(byte[] input, ICryptoTransform cryptoTransform)
        {
            lock (des)
            {
                // Create the necessary streams
                MemoryStream memStream = new MemoryStream();
                CryptoStream crStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write);

                // Transform the bytes as requested
                crStream.Write(input, 0, input.Length);
                crStream.FlushFinalBlock();

                // Read the memory stream and convert it back into byte array
                memStream.Position = 0;
                byte[] result = new byte[memStream.Length];
                memStream.Read(result, 0, result.Length);

                // Close both streams
                crStream.Close();
                memStream.Close();

                // Return the encrypted byte array
                return result;
            } // lock
        }

        /// <summary>
        /// Creates the TripleDES object that is used during encryption/decryption.
        /// </summary>
        private static void CreateNewDes()
        {
            byte[] salt = new byte[8];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            PasswordDeriveBytes derivedKeyGenerator = new PasswordDeriveBytes(key, salt);
            des = new TripleDESCryptoServiceProvider();
            des.IV = new byte[] { 251, 87, 16, 105, 24, 96, 17, 3 };
            des.Key = derivedKeyGenerator.CryptDeriveKey("TripleDES", "SHA1", 192, des.IV);
        }
    }
}
