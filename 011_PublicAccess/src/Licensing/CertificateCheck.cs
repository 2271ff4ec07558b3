using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace PriviBex.Licensing
{
    /// <summary>
    /// Passes a file only if Windows trusts its embedded signature and the signer certificate has
    /// exactly the expected subject. Both checks must succeed.
    /// </summary>
    internal class CertificateCheck
    {
        /// <summary>
        /// Checks the on-disk file this assembly was loaded from, not the managed assembly
        /// identity.
        /// </summary>
        public static bool CheckExecutingModule()
        {
            // The gateway code is loaded into the ZenreriaNet.exe prcoess as a .Net proxy so
            // the normal .NET version of the signature check is of no use since it is
            // only used to check the .NET (managed code) assembly. If an attacker replaces
            // the gateway with a fake, they can ensure that the .NET version still passes
            // this test, and so we need the stronger Windows Trust version as well.
            return CheckFile(Assembly.GetExecutingAssembly().Location);
        }

        public static bool CheckFile(string filename)
        {
            // The trust check runs first because it validates the signature and its chain. Reading
            // the certificate below does no validation, so a subject match alone would not prove
            // the file is intact.
            if (!WinTrust.VerifyEmbeddedSignature(filename))
                return false;

            X509Certificate2 cert;

            try
            {
                // This constructor extracts the signer certificate from a signed file. An unsigned
                // or unreadable file throws, and that counts as not trusted.
                cert = new X509Certificate2(filename);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return false;
            }

            // This is an exact, case-sensitive match on the whole distinguished name, including
            // the order and spacing of its parts. Renewing the signing certificate with any
            // different subject text makes every check fail.
            if (cert.Subject != "CN=ZenbeRel Ltd, O=ZenbeRel Ltd, S=Exampleshire, C=GB, OID.2.5.4.15=Private Organization, OID.1.3.6.1.4.1.311.60.2.1.3=GB, SERIALNUMBER=00000000")
                return false;

            return true;
        }

        /// <summary>
        /// Marshalled as the native WINTRUST_FILE_INFO, so the field order and types must stay as
        /// they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WinTrustFileInfo
        {
            /// <summary>
            /// The native side reads the size field to tell which version of the structure it
            /// received.
            /// </summary>
            private readonly uint _structSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            private readonly IntPtr _filePath;
            private IntPtr _fileHandle = IntPtr.Zero;
            private IntPtr _knownSubject = IntPtr.Zero;
            public WinTrustFileInfo(string filePath)
            {
                // Unmanaged Unicode copy of the path, released by the finalizer.
                _filePath = Marshal.StringToCoTaskMemAuto(filePath);
            }

            ~WinTrustFileInfo()
            {
                Marshal.FreeCoTaskMem(_filePath);
            }
        }

        /// <summary>
        /// Passed to WinVerifyTrust as the native WINTRUST_DATA, so the fields follow the native
        /// order and must not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WinTrustData
        {
            private readonly uint _structSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
            private readonly IntPtr _policyCallbackData = IntPtr.Zero;
            private readonly IntPtr _sipClientData = IntPtr.Zero;

            // Required: Determines if or how the UI is to be displayed when validating the trust of a signed file.
            private readonly WinTrustDataUiChoice _uiChoice = WinTrustDataUiChoice.None; //WTD_UI_NONE

            // Determines whether to perform certificate revocation checks.
            private readonly WinTrustDataRevocationChecks _revocationChecks = WinTrustDataRevocationChecks.None; //WTD_REVOKE_NONE

            // Required: Determines the type of data structure to be passed for artUnion.
            private readonly WinTrustDataChoice _unionChoice = WinTrustDataChoice.File; //WTD_CHOICE_FILE

            // Pointer to a structure of a type depending on what unionChoice you've selected
            private readonly IntPtr _fileInfoPtr;

            // Determine's the trust verification action you want.
            private WinTrustDataStateAction _stateAction = WinTrustDataStateAction.Ignore; //WTD_STATEACTION_IGNORE

            // Optional verification information struct handle that contains context information the 
            // provider supports acquiring.
            private IntPtr _stateData = IntPtr.Zero;

            // The string to be used for URL retrieval of the information being verified.
            private string _urlReference = null;

            /// <summary>
            /// The constructor may OR further flags onto this starting value.
            /// </summary>
            private WinTrustDataProvFlags _provFlags = WinTrustDataProvFlags.RevocationCheckChainExcludeRoot; //WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT

            // Required: UI context.
            private readonly WinTrustDataUiContext _uiContext = WinTrustDataUiContext.Execute;

            /// <summary>
            /// True for version 6.2 and later, and for 6.1 only when a service pack string is
            /// present. For example, 6.1 with an empty ServicePack leaves the flag off.
            /// </summary>
            public WinTrustData(string fileName)
            {
                // On Win7SP1+, don't allow MD2 or MD4 signatures
                if (Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1) ||
                    (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 &&
                        !string.IsNullOrEmpty(Environment.OSVersion.ServicePack))
                )
                {
                    _provFlags |= WinTrustDataProvFlags.DisableMd2AndMd4; //WTD_DISABLE_MD2_MD4
                }

                WinTrustFileInfo wtfiData = new WinTrustFileInfo(fileName);
                // The unmanaged block holds a copy of the file info. Its path pointer still refers
                // to memory owned by wtfiData.
                _fileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                Marshal.StructureToPtr(wtfiData, _fileInfoPtr, false);
            }

            ~WinTrustData()
            {
                Marshal.FreeCoTaskMem(_fileInfoPtr);
            }
        }

        /// <summary>
        /// Only Success is treated as trusted. Every other value, listed here or not, makes the
        /// check fail.
        /// </summary>
        private enum WinVerifyTrustResult : uint
        {
            Success = 0,
            ProviderUnknown = 0x800b0001,           // Trust provider is not recognized on this system //TRUST_E_PROVIDER_UNKNOWN
            ActionUnknown = 0x800b0002,             // Trust provider does not support the specified action //TRUST_E_ACTION_UNKNOWN
            SubjectFormUnknown = 0x800b0003,        // Trust provider does not support the form specified for the subject //TRUST_E_SUBJECT_FORM_UNKNOWN
            SubjectNotTrusted = 0x800b0004,         // Subject failed the specified verification action //TRUST_E_SUBJECT_NOT_TRUSTED
            FileNotSigned = 0x800B0100,             // TRUST_E_NOSIGNATURE
            SubjectExplicitlyDistrusted = 0x800B0111, // TRUST_E_EXPLICIT_DISTRUST
            SignatureOrFileCorrupt = 0x80096010,    // TRUST_E_BAD_DIGEST
            SubjectCertExpired = 0x800B0101,        //CERT_E_EXPIRED
            SubjectCertificateRevoked = 0x800B010C, //CERT_E_REVOKED
            UntrustedRoot = 0x800B0109              //CERT_E_UNTRUSTEDROOT
        }

        private enum WinTrustDataUiChoice : uint
        {
            All = 1,
            None = 2,   //don't show UI at all
            NoBad = 3,
            NoGood = 4
        }

        /// <summary>Determines the type of data (i.e., pointer to data structure) is being passed as the actual data. </summary>
        private enum WinTrustDataChoice : uint
        {
            File = 1,
            Catalog = 2,
            Blob = 3,
            Signer = 4,
            Certificate = 5
        }

        /// <summary>Determines context trust state data (or lackthereof) is being passed to WINTRUST.DLL. </summary>
        private enum WinTrustDataStateAction : uint
        {
            Ignore = 0x00000000,            // WTD_STATEACTION_IGNORE
            Verify = 0x00000001,            // WTD_STATEACTION_VERIFY
            Close = 0X00000002,             // WTD_STATEACTION_CLOSE
            AutoCache = 0X00000003,         // WTD_STATEACTION_AUTO_CACHE
            AutoCacheFlush = 0X00000004     // WTD_STATEACTION_AUTO_CACHE_FLUSH
        }

        /// <summary>Determines how to perform certificate revocation checks when validating a trust of a signed file. </summary>
        private enum WinTrustDataRevocationChecks : uint
        {
            None = 0x00000000,      // WTD_REVOKE_NONE
            WholeChain = 0x00000001,    // WTD_REVOKE_WHOLECHAIN
        }

        /// <summary>Determines context UI the WINDTRUST.DLL is being invoked within. </summary>
        private enum WinTrustDataUiContext : uint
        {
            Execute = 0,
            Install = 1
        }

        /// <summary>Determines all common verification behaviors Wintrust.dll should observe. </summary>
        [Flags]
        private enum WinTrustDataProvFlags : uint
        {
            UseIe4TrustFlag = 0x00000001,
            NoIe4ChainFlag = 0x00000002,
            NoPolicyUsageFlag = 0x00000004,
            RevocationCheckNone = 0x00000010,
            RevocationCheckEndCert = 0x00000020,
            RevocationCheckChain = 0x00000040,
            RevocationCheckChainExcludeRoot = 0x00000080,
            SaferFlag = 0x00000100,   // Used by software restriction policies. Should not be used. //WTD_SAFER_FLAG
            HashOnlyFlag = 0x00000200,
            UseDefaultOsverCheck = 0x00000400,
            LifetimeSigningFlag = 0x00000800,
            CacheOnlyUrlRetrieval = 0x00001000, // makes off-line URL retrieval faster
            DisableMd2AndMd4 = 0x00002000      // W7SP1+: WTD_DISABLE_MD2_MD4
        }

        private static class WinTrust
        {
            private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);
            /// <summary>
            /// WINTRUST_ACTION_GENERIC_VERIFY_V2 selects the Authenticode verification policy.
            /// </summary>
            private static readonly Guid WintrustActionGenericVerifyV2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

            /// <summary>
            /// The class argument is marshalled by reference, so the native side receives a pointer
            /// to the WINTRUST_DATA layout.
            /// </summary>
            [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
            private static extern WinVerifyTrustResult WinVerifyTrust(
                [In] IntPtr hwnd,
                [In][MarshalAs(UnmanagedType.LPStruct)] Guid actionId,
                [In] WinTrustData wvtData);

            public static bool VerifyEmbeddedSignature(string fileName)
            {
                WinTrustData wtdWinTrustData = new WinTrustData(fileName);
                // INVALID_HANDLE_VALUE as the window handle means there is no interactive user, so
                // no trust dialog can appear.
                WinVerifyTrustResult result = WinVerifyTrust(InvalidHandleValue, WintrustActionGenericVerifyV2, wtdWinTrustData);

                // Expired, revoked, untrusted-root and unsigned results all return false here.
                return result == WinVerifyTrustResult.Success;
            }
        }
    }
}
