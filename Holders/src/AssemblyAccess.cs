/*
 * Checks at load that the assembly carries the expected public key and a valid strong-name
 * signature, and provides a singleton mapper that moves category values into SQL parameters and
 * back out of a result row. VerifyStrongName picks one of two checks: ApiVerifier, which reaches a
 * strong-name verifier through COM runtime-hosting interfaces, or VerifyStrongNameCore, which
 * calls a flat mscoree export. Both checks follow the same order: compare the public key, then
 * verify the signature of the code base. Any failure ends in a thrown exception whose message
 * names the assembly. CategoryDataMapper plugs into EntityDataAccess through overrides, and
 * FillEntity depends on a fixed column order.
 */
using System;
using System.Text;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;


namespace Holders
{
    /// <summary>
    /// Used only through its static members; the instance constructor does nothing.
    /// </summary>
    internal sealed class StrongNameVerifier
    {

        /// <summary>
        /// Both bool arguments are marshalled as one byte each. Success needs the return value and
        /// the by-ref wasVerified flag to both be true, so callers must read wasVerified after the
        /// call.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx([MarshalAs(UnmanagedType.LPWStr)] string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        public StrongNameVerifier()
        {
        }

        /// <summary>
        /// True when AmberLocker.InvokeStatic("Mono.Runtime") returns non-null; VerifyStrongName
        /// uses this to keep off the COM path.
        /// </summary>
        private static bool IsRunningOnMono()
        {
            return AmberLocker.InvokeStatic("Mono.Runtime") != null;
        }

        /// <summary>
        /// Either branch throws on failure, so a normal return means the assembly passed.
        /// </summary>
        internal static void VerifyStrongName()
        {
            // Both paths decode this text with InstanceHolder0742. Because it is not empty, the
            // public key comparison is not skipped.
            string expectedKey = "0XSJMZOEZh4=";
            // ApiVerifier runs only when the AmberShelf value is at least 4 and the process is not
            // on Mono. A value of 2, or any run on Mono, falls through to VerifyStrongNameCore.
            if (AmberShelf.InvokeInstance(IvoryRegistry.InvokeStatic()) >= 4)
            {
                if (!IsRunningOnMono())
                {
                    ApiVerifier.VerifyStrongNameViaApi(expectedKey);
                    return;
                }
            }
            VerifyStrongNameCore(expectedKey);
        }

        /// <summary>
        /// Sets verified only on success paths; every other outcome reaches the throw at the end.
        /// </summary>
        internal static void VerifyStrongNameCore(string expectedKey)
        {
            // Holds any caught exception except a missing DLL, so its text can be added to the
            // final message.
            Exception failure = null;
            bool verified = false;
            try
            {
                if (expectedKey != null
                    && expectedKey.Length > 0)
                {
                    byte[] expectedBytes = InstanceHolder0742.InvokeStatic(expectedKey);
                    if (expectedBytes != null)
                    {
                        byte[] actualBytes = CoralRegistry.InvokeInstance(Marker51.InvokeInstance(InstanceHolder0332.InvokeStatic()));
                        // Only the first expectedBytes.Length bytes of actualBytes are compared. A
                        // difference at any of those positions throws, and the general catch below
                        // turns that into a failure.
                        for (int index = 0; index < expectedBytes.Length; index++)
                        {
                            if (expectedBytes[index] != actualBytes[index])
                            {
                                throw ValueHolder042.InvokeStatic("Public key mistmatch");
                            }
                        }
                    }
                }
                bool wasVerified = false;
                string codeBase = InstanceHolder077.InvokeInstance(InstanceHolder0332.InvokeStatic());
                // A null or empty code base skips the signature call and counts as verified.
                if (codeBase == null
                    || codeBase.Length == 0)
                {
                    verified = true;
                }
                else
                {
                    bool result = StrongNameSignatureVerificationEx(codeBase, true, ref wasVerified);
                    // Both outputs must be true. For example, result true with wasVerified false
                    // still fails, and the thrown text records all three values.
                    verified = (wasVerified && result);
                    if (!verified)
                    {
                        throw ValueHolder042.InvokeStatic(InstanceHolder063.InvokeStatic("Verification via API failed. Verified = {0}, Return={1}, Location={2}", wasVerified, result, codeBase));
                    }
                }
            }
            catch (DllNotFoundException)
            {
                // This sets verified even though no signature was checked.
                verified = true; // not on this OS.
            }
            catch (Exception exception)
            {
                // verified stays false here, so the code below always throws.
                failure = exception;
            }
            if (!verified)
            {
                // Reached on a key mismatch or a failed signature check. When an exception was
                // caught, the message also gets two pieces taken from it, the second one in
                // parentheses.
                string message = InstanceHolder0892.InvokeStatic("Strong name validation for the assembly '", JadeVault.InvokeInstance(Marker51.InvokeInstance(InstanceHolder0332.InvokeStatic())), "'  failed. Assembly not strong-named or is tampered. ");
                if (failure != null)
                {
                    message = message
                        + SingletonHolder024.InvokeInstance(failure)
                        + " ("
                        + ValueHolder083.InvokeInstance(InstanceHolder016.InvokeInstance(failure))
                        + ")";
                }
                throw ValueHolder042.InvokeStatic(message);
            }
        }

        /// <summary>
        /// Has the same contract as VerifyStrongNameCore, but verifies the signature through COM
        /// interfaces obtained step by step from the runtime host.
        /// </summary>
        private sealed class ApiVerifier
        {

            /// <summary>
            /// Returns an HRESULT where 0 means success, and writes the created object's pointer
            /// into instance.
            /// </summary>
            [DllImport("mscoree.dll", CharSet = CharSet.None, BestFitMapping = false, EntryPoint = "CLRCreateInstance", ExactSpelling = false, PreserveSig = true, SetLastError = false, ThrowOnUnmappableChar = false)]
            private static extern int ClrCreateInstance(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);

            public ApiVerifier()
            {
            }

            /// <summary>
            /// These ids name the class or interface requested from ClrCreateInstance, GetRuntime
            /// and GetInterface. They cannot be readonly, because C# does not allow a static
            /// readonly field to be passed by ref outside a static constructor.
            /// </summary>
            private static Guid ClsidClrStrongName = new Guid(0xB79B0ACDU, 0xF5CD, 0x409B, 0xB5, 0xA5, 0xA1, 0x62, 0x44, 0x61, 0x0B, 0x92);
            private static Guid IidClrStrongName = new Guid(0x9FD93CCFU, 0x3280, 0x4391, 0xB3, 0xA9, 0x96, 0xE1, 0xCD, 0xE7, 0x7C, 0x8D);
            private static Guid ClsidClrMetaHost = new Guid(0x9280188DU, 0x0E8E, 0x4867, 0xB3, 0x0C, 0x7F, 0xA8, 0x38, 0x84, 0xE8, 0xDE);
            private static Guid IidClrMetaHost = new Guid(0xD332DB9E, 0xB9B3, 0x4125, 0x82, 0x07, 0xA1, 0x48, 0x84, 0xF5, 0x32, 0x16);
            private static Guid IidClrRuntimeInfo = new Guid(0xBD39D1D2U, 0xBA2F, 0x486A, 0x89, 0xB0, 0xB4, 0xB0, 0xCB, 0x46, 0x68, 0x91);

            /// <summary>
            /// There is no DllNotFoundException case here. A missing library lands in the general
            /// catch and the check fails.
            /// </summary>
            internal static void VerifyStrongNameViaApi(string expectedKey)
            {
                bool verified = false;
                Exception failure = null;
                try
                {
                    if (expectedKey != null
                        && expectedKey.Length > 0)
                    {
                        byte[] expectedBytes = InstanceHolder0742.InvokeStatic(expectedKey);
                        if (expectedBytes != null)
                        {
                            byte[] actualBytes = CoralRegistry.InvokeInstance(Marker51.InvokeInstance(InstanceHolder0332.InvokeStatic()));
                            for (int index = 0; index < expectedBytes.Length; index++)
                            {
                                if (expectedBytes[index] != actualBytes[index])
                                {
                                    throw ValueHolder042.InvokeStatic("Public Key mistmatch");
                                }
                            }
                        }
                    }
                    string codeBase = InstanceHolder077.InvokeInstance(InstanceHolder0332.InvokeStatic());
                    if (codeBase == null
                        || codeBase.Length == 0)
                    {
                        verified = true;
                    }
                    else
                    {
                        // VerifyWithClrStrongName returns false for any failed step, so false
                        // covers both an interface that could not be reached and a signature that
                        // did not verify.
                        verified = VerifyWithClrStrongName(codeBase);
                        if (!verified)
                        {
                            throw ValueHolder042.InvokeStatic("Verification via API failed.");
                        }
                    }
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                if (!verified)
                {
                    string message = InstanceHolder0892.InvokeStatic("Strong name validation for the assembly '", JadeVault.InvokeInstance(Marker51.InvokeInstance(InstanceHolder0332.InvokeStatic())), "'  failed. Assembly not strong-named or is tampered. ");
                    if (failure != null)
                    {
                        // Unlike VerifyStrongNameCore, only one exception-derived piece is added,
                        // joined through Holder015.
                        message = Holder015.InvokeStatic(message, SingletonHolder024.InvokeInstance(failure));
                    }
                    throw ValueHolder042.InvokeStatic(message);
                }
            }

            /// <summary>
            /// Walks three COM steps: the meta host, then runtime info for a version, then the
            /// strong-name interface, and finally calls VerifySignatureEx. Each step continues only
            /// when hresult is 0 and the Marker12 check on the returned pointer passes; otherwise
            /// control falls to the final return false.
            /// </summary>
            private static bool VerifyWithClrStrongName(string filePath)
            {
                IMetaHostRuntimeLocator metaHost = null;
                IClrRuntimeInfo runtimeInfo = null;
                IStrongNameVerifier strongName = null;
                try
                {
                    IntPtr pointer = IntPtr.Zero;
                    int hresult = ClrCreateInstance(ref ClsidClrMetaHost, ref IidClrMetaHost, ref pointer);
                    if (hresult == 0)
                    {
                        if (Marker12.InvokeStatic(pointer, IntPtr.Zero))
                        {
                            metaHost = InstanceHolder033.InvokeStatic(pointer) as IMetaHostRuntimeLocator;
                            // The return value is not used; the typed object kept in metaHost is
                            // what the finally block hands to SilverPool.
                            int metaHostReleased = SingletonHolder118.InvokeStatic(pointer);
                            string version = InstanceHolder080.InvokeInstance(IvoryRegistry.InvokeStatic());
                            // The runtime name is "v" followed by the part Marker09 takes from
                            // version, starting at 0 and bounded by the position
                            // InstanceHolder1242 reports for '.'.
                            version = "v" + Marker09.InvokeInstance(version, 0, InstanceHolder1242.InvokeInstance(version, '.'));
                            // Cleared before each request so the next out pointer does not start
                            // with the previous one.
                            pointer = IntPtr.Zero;
                            hresult = metaHost.GetRuntime(version, ref IidClrRuntimeInfo, out pointer);
                            if (hresult == 0)
                            {
                                if (Marker12.InvokeStatic(pointer, IntPtr.Zero))
                                {
                                    runtimeInfo = InstanceHolder033.InvokeStatic(pointer) as IClrRuntimeInfo;
                                    int runtimeInfoReleased = SingletonHolder118.InvokeStatic(pointer);
                                    pointer = IntPtr.Zero;
                                    hresult = runtimeInfo.GetInterface(ref ClsidClrStrongName, ref IidClrStrongName, ref pointer);
                                    if (hresult == 0)
                                    {
                                        if (Marker12.InvokeStatic(pointer, IntPtr.Zero))
                                        {
                                            strongName = InstanceHolder033.InvokeStatic(pointer) as IStrongNameVerifier;
                                            int strongNameReleased = SingletonHolder118.InvokeStatic(pointer);
                                            byte wasVerified = 0;
                                            // A force flag of 1 is passed. The result counts only
                                            // when hresult is 0 and wasVerified is nonzero.
                                            hresult = strongName.VerifySignatureEx(filePath, 1, ref wasVerified);
                                            return hresult == 0 && wasVerified != 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs after the return above as well. It releases objects in the reverse
                    // order they were acquired, and the null checks skip steps that were never
                    // reached.
                    if (strongName != null)
                    {
                        int strongNameCount = SilverPool.InvokeStatic(strongName);
                        strongName = null;
                    }
                    if (runtimeInfo != null)
                    {
                        int runtimeInfoCount = SilverPool.InvokeStatic(runtimeInfo);
                        runtimeInfo = null;
                    }
                    if (metaHost != null)
                    {
                        int metaHostCount = SilverPool.InvokeStatic(metaHost);
                        metaHost = null;
                    }
                }
                // Reached whenever any step's hresult is nonzero or a pointer check fails.
                return false;
            }

            /// <summary>
            /// IUnknown-based COM interop binds members by their position, not by name. Only
            /// VerifySignatureEx is called; the other members keep it at its slot, so entries must
            /// not be reordered or removed.
            /// </summary>
            [Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
            private interface IStrongNameVerifier
            {
                [PreserveSig]
                int GetHashFromAssemblyFile();
                [PreserveSig]
                int GetHashFromAssemblyFileW();
                [PreserveSig]
                int GetHashFromBlob();
                [PreserveSig]
                int GetHashFromFile();
                [PreserveSig]
                int GetHashFromFileW();
                [PreserveSig]
                int GetHashFromHandle();
                [PreserveSig]
                int StrongNameCompareAssemblies();
                [PreserveSig]
                int StrongNameFreeBuffer();
                [PreserveSig]
                int StrongNameGetBlob();
                [PreserveSig]
                int StrongNameGetBlobFromImage();
                [PreserveSig]
                int StrongNameGetPublicKey();
                [PreserveSig]
                int StrongNameHashSize();
                [PreserveSig]
                int StrongNameKeyDelete();
                [PreserveSig]
                int StrongNameKeyGen();
                [PreserveSig]
                int StrongNameKeyGenEx();
                [PreserveSig]
                int StrongNameKeyInstall();
                [PreserveSig]
                int StrongNameSignatureGeneration();
                [PreserveSig]
                int StrongNameSignatureGenerationEx();
                [PreserveSig]
                int StrongNameSignatureSize();
                [PreserveSig]
                int StrongNameSignatureVerification();
                [PreserveSig]
                int VerifySignatureEx([MarshalAs(UnmanagedType.LPWStr)] string filePath, byte forceVerification, ref byte wasVerified);
                [PreserveSig]
                int StrongNameSignatureVerificationFromImage();
                [PreserveSig]
                int StrongNameTokenFromAssembly();
                [PreserveSig]
                int StrongNameTokenFromAssemblyEx();
                [PreserveSig]
                int StrongNameTokenFromPublicKey();
            }

            /// <summary>
            /// Only GetRuntime is called. Member order fixes the slots, so GetRuntime must stay
            /// first.
            /// </summary>
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D332DB9E-B9B3-4125-8207-A14884F53216"), ComImport]
            private interface IMetaHostRuntimeLocator
            {
                [PreserveSig]
                int GetRuntime([MarshalAs(UnmanagedType.LPWStr)] string version, ref Guid interfaceId, out IntPtr runtime);
                [PreserveSig]
                int GetVersionFromFile([MarshalAs(UnmanagedType.LPWStr)] string filePath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, [MarshalAs(UnmanagedType.U4)] ref uint bufferLength);
                [PreserveSig]
                int EnumerateInstalledRuntimes();
                [PreserveSig]
                int EnumerateLoadedRuntimes();
                [PreserveSig]
                int RequestRuntimeLoadedNotification();
                [PreserveSig]
                int QueryLegacyV2RuntimeBinding();
                [PreserveSig]
                int ExitProcess();
            }

            /// <summary>
            /// Only GetInterface is called; the members before it must stay in place to keep its
            /// slot.
            /// </summary>
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport, Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
            private interface IClrRuntimeInfo
            {
                [PreserveSig]
                int GetVersionString();
                [PreserveSig]
                int GetRuntimeDirectory();
                [PreserveSig]
                int IsLoaded();
                [PreserveSig]
                int LoadErrorString();
                [PreserveSig]
                int LoadLibrary();
                [PreserveSig]
                int GetProcAddress();
                [PreserveSig]
                int GetInterface(ref Guid classId, ref Guid interfaceId, ref IntPtr instance);
                [PreserveSig]
                int IsLoadable();
                [PreserveSig]
                int SetDefaultStartupFlags();
                [PreserveSig]
                int GetDefaultStartupFlags();
                [PreserveSig]
                int BindAsLegacyV2Runtime();
                [PreserveSig]
                int IsStarted();
            }
        }
    }

    /// <summary>
    /// Fills Category entities for EntityDataAccess. Its private constructor means Instance is the
    /// only object.
    /// </summary>
    internal sealed class CategoryDataMapper : EntityDataAccess
    {
        private CategoryDataMapper()
            : base()
        {
        }

        /// <summary>
        /// Created once during static initialization and shared by all callers.
        /// </summary>
        private static readonly CategoryDataMapper instance = new CategoryDataMapper();
        public static CategoryDataMapper Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Rejects any entity that is not a Category. It then adds five parameters, each named by a
        /// StringTable id and paired with one category value read through its own accessor.
        /// </summary>
        protected override void AddParameters(VPModel.Entity entity, SqlParameterCollection parameters)
        {
            VPModel.Category category = entity as VPModel.Category;
            if (category == null)
            {
                throw ValueHolder042.InvokeStatic(LocalizedStrings.VPADOInvalidEntity);
            }
            Holder025.InvokeInstance(ValueHolder058.InvokeInstance(parameters, StringTable.ReadString(1921)), Sentinel29.InvokeInstance(category));
            Holder025.InvokeInstance(ValueHolder058.InvokeInstance(parameters, StringTable.ReadString(3533)), Sentinel65.InvokeInstance(category));
            Holder025.InvokeInstance(ValueHolder058.InvokeInstance(parameters, StringTable.ReadString(3544)), ValueHolder046.InvokeInstance(category));
            Holder025.InvokeInstance(ValueHolder058.InvokeInstance(parameters, StringTable.ReadString(3575)), SingletonHolder023.InvokeInstance(category));
            Holder025.InvokeInstance(ValueHolder058.InvokeInstance(parameters, StringTable.ReadString(3592)), InstanceHolder0872.InvokeInstance(category));
        }

        /// <summary>
        /// Reads columns by position, using index++ after each read: 0 long, 1 string, 2 long, 3
        /// int, 4 ulong.
        /// </summary>
        protected internal override void FillEntity(VPModel.Entity entity)
        {
            VPModel.Category category = entity as VPModel.Category;
            // The is test also rejects null, so category is never null past this point.
            if (!(entity is VPModel.Category))
            {
                throw ValueHolder042.InvokeStatic(LocalizedStrings.VPADOInvalidEntity);
            }
            int index = 0;
            InstanceHolder0162.InvokeInstance(category, GetLong(index++));
            Marker14.InvokeInstance(category, GetString(index++));
            Holder142.InvokeInstance(category, GetLong(index++));
            // The Holder012 calls read no column, so index is still 3 when GetInt runs.
            Holder012.InvokeInstance(category, false);
            Holder012.InvokeInstance(category, false);
            Sentinel74.InvokeInstance(category, GetInt(index++));
            Sentinel10.InvokeInstance(category, GetULong(index++));
            // Called with true only after every column has been copied.
            SingletonHolder035.InvokeInstance(category, true);
        }

        /// <summary>
        /// Always throws; this mapper fills entities only through FillEntity.
        /// </summary>
        protected override void FillEntityFromRow(DataRow row, VPModel.Entity entity)
        {
            throw ValueHolder002.InvokeStatic();
        }
    }
}
