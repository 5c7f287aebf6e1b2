using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Licensing;

namespace Licensing
{
    /// <summary>
    /// Helps with advanced verification routines required by some tasks.
    /// </summary>
    internal sealed class NativeMethods
    {
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        static extern bool StrongNameSignatureVerificationEx(string wszFilePath, 
            bool fForceVerification, ref bool pfWasVerified);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern int IsDebuggerPresent();

        private NativeMethods()
        {
        }
        /// <summary>
        /// Determines whether a debugger is attached to the current process.
        /// </summary>
        internal static bool IsDebuggerAttached()
        {
            return (IsDebuggerPresent()== 1);
        }

        internal static bool VerifyStrongName(string filePath, bool forceVerification, ref bool verified)
        {
            return StrongNameSignatureVerificationEx(filePath, forceVerification, ref verified);
        }
    }
}
