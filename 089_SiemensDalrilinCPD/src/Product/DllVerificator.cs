using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// Is verifying the digital signature of a given .Net assembly. The public key of the certificate must equal the given public key in this class.
    /// </summary>
    public class DllVerificator
    {
        /// <summary>
        /// Hex public key in the form returned by GetPublicKeyString. Comparison with it ignores
        /// case.
        /// </summary>
        private const string m_ExpectedPublicKeyString =
            "3082018A0282018100DCDB2A77ABF02BD89DC6B21BF30B8DFA8EE4B07E45BB4B7D8ACD8939F890347BCD97CAA2318FC9FDF99F89"
          + "7055C91F9F086E52A0D1556090904DB55113D44C465C28EFF2807646FCE4A620AAA8A6967E1CBB9FAD06098EBB883157B78333C5D50"
          + "6D6F3F2DBCCAF13AC3A1D1122462959BA94297DE5C4F66D7D070B1FD4415D77FED782E48220908A800F9A6894984C839D5752C0E1"
          + "1B553A5BC89FB2407FFA12EEAF4D8F0131EF1BEA5E6548691D1376FA5FE5FECE2AEA83C8D80207541694AF77FEBFBC7C339756DAC"
          + "3772E5A0693D33946550E22D521ABCFB0EEFE452068FFDC0D4096321DBD3C71EE40AE50B6DB513A8B99FED1FAF20E29406E56951AE"
          + "0E41FCEF684E3E61A30AE589073A9018D8F5A9186E465BEABE9FD978A0D371285730ABB40550404970736876D249B6B70EB5894A7A"
          + "58FEBB24CB9A789A8CF5A4AEC057469E71E11B7957CA548618B58CD8FB956620EF2C99C5002C06CBAB03EFCC7D3F03FEA9C15DC593"
          + "3BE9E1611CC5DAEF3E9E0A8D7D1A07D6C06CD176663A91D0203010001";

        private readonly Assembly m_BaseAssembly;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="baseAssembly">Assembly which signed all other assemblies in this executable. It defines the "trusted" public key which is compared to all other 
        /// assemblies in this executable.</param>
        public DllVerificator(Assembly baseAssembly)
        {
            m_BaseAssembly = baseAssembly;
        }

        /// <summary>
        /// Verifies assemblies and native DLLs.
        /// </summary>
        /// <param name="assembliesToCheck">Assemblies to verify</param>
        /// <param name="nativeDllsToCheck">Filenames to verify</param>
        /// <returns><c>true</c> if the certificates of all given assemblies and native DLLs equal the certificate of
        /// the assembly given in the constructor, otherwise <c>false</c>.</returns>
        public bool Verify(IEnumerable<Assembly> assembliesToCheck, IEnumerable<string> nativeDllsToCheck)
        {
            // The base assembly's own certificate must carry the expected key. If it can't be read
            // or differs, nothing else is checked and the result is false.
            X509Certificate2 expectedCertificate = GetCertificateFromFile(m_BaseAssembly.Location);
            if (expectedCertificate == null || !AreKeysEqual(expectedCertificate.GetPublicKeyString(), m_ExpectedPublicKeyString))
            {
                return false;
            }
            // Every listed assembly and the base assembly itself must pass the full check,
            // including the embedded signature test. The single & evaluates the native DLL part
            // even when the assembly part already failed. Empty collections count as passing for
            // their part.
            return (assembliesToCheck.All(assembly => VerifyAssembly(assembly, expectedCertificate)) && VerifyAssembly(m_BaseAssembly, expectedCertificate)) &
                   nativeDllsToCheck.All(dll => VerifyNativeDll(dll, expectedCertificate));
        }

        /// <summary>
        /// Passes only when the certificate can be read from the file, the embedded signature
        /// validates, and the key and certificate both equal the expected ones.
        /// </summary>
        private static bool VerifyAssembly(Assembly assembly, X509Certificate expectedCertificate)
        {
            X509Certificate2 certificate = GetCertificateFromFile(assembly.Location);
            if (certificate == null)
            {
                return false;
            }
            if (!VerifyCertificateFromFile(assembly.Location))
            {
                return false;
            }
            return AreKeysEqual(m_ExpectedPublicKeyString, certificate.GetPublicKeyString()) &&
                   expectedCertificate.GetHashCode() == certificate.GetHashCode() && expectedCertificate.Equals(certificate);
        }

        private bool VerifyNativeDll(string dllName, X509Certificate2 expectedCertificate)
        {
            // Native DLL names are resolved against the base assembly's folder, not the current
            // working directory.
            string nativeDllPath = Path.Combine(Path.GetDirectoryName(m_BaseAssembly.Location), dllName);
            X509Certificate2 certificate = GetCertificateFromFile(nativeDllPath);
            if (certificate == null)
            {
                return false;
            }
            if (!VerifyCertificateFromFile(nativeDllPath))
            {
                return false;
            }
            return AreKeysEqual(m_ExpectedPublicKeyString, certificate.GetPublicKeyString()) &&
                   expectedCertificate.GetHashCode() == certificate.GetHashCode() && expectedCertificate.Equals(certificate);
        }

        /// <summary>
        /// Gets the Digital Certificate from a signed file.
        /// </summary>
        /// <param name="filename">Full path to the signed file.</param>
        /// <returns>null if certificate could not be read</returns>
        public static X509Certificate2 GetCertificateFromFile(string filename)
        {
            X509Certificate2 returnValue = null;
            try
            {
                // For a signed file this reads the signer certificate. An unreadable or unsigned
                // file throws a CryptographicException, which is logged here and turns into null.
                returnValue = new X509Certificate2(filename);
            }
            catch (CryptographicException e)
            {
                CPDLogger.Error(e, "Couldn't parse the certificate.");
            }
            return returnValue;
        }

        /// <summary>
        /// Ordinal and case-insensitive, because hex keys may differ only in letter case.
        /// </summary>
        private static bool AreKeysEqual(string keyA, string keyB)
        {
            return string.Compare(keyA, keyB, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Code copied from http://pinvoke.net/default.aspx/wintrust/WinTrustFileInfo.html.
        /// </summary>
        public static bool VerifyCertificateFromFile(string filepath)
        {            
            // Reading the certificate alone does not prove the file is intact. WinVerifyTrust also
            // checks that the signature matches the file's contents.
            return WinTrust.VerifyEmbeddedSignature(filepath);
        }

        // ReSharper disable InconsistentNaming
        /// <summary>
        /// UI choice for the verification.
        /// </summary>
        public enum WinTrustDataUIChoice : uint
        {
            All = 1,
            None = 2,
            NoBad = 3,
            NoGood = 4
        }

        /// <summary>
        /// Certificate revocation check options.
        /// </summary>
        public enum WinTrustDataRevocationChecks : uint
        {
            None = 0x00000000,
            WholeChain = 0x00000001
        }

        /// <summary>
        /// The WVTFILEINFO structure is used when verifying a file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class WinTrustFileInfo : IDisposable
        {
            /// <summary>
            /// Sets the size of the structure.
            /// </summary>
            public UInt32 StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            /// <summary>
            /// Pointer to the file name.
            /// </summary>
            public readonly IntPtr pszFilePath;
            /// <summary>
            /// Open handle to the file. This member is optional and can be IntPtr.Zero.
            /// </summary>
            public IntPtr hFile = IntPtr.Zero;
            /// <summary>
            /// It is always IntPtr.Zero.
            /// </summary>
            public IntPtr pgKnownSubject = IntPtr.Zero;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="filePath"></param>
            public WinTrustFileInfo(String filePath)
            {
                // Unmanaged copy of the path. It stays valid until Dispose and must not be freed
                // earlier, because WinTrustData keeps a copy of this pointer.
                pszFilePath = Marshal.StringToCoTaskMemAuto(filePath);
            }

            /// <summary>
            /// Frees the file name.
            /// </summary>
            public void Dispose()
            {
                Marshal.FreeCoTaskMem(pszFilePath);
            }
        }

        public enum WinTrustDataUIContext : uint
        {
            Execute = 0,
            Install = 1
        }

        public enum WinTrustDataChoice : uint
        {
            File = 1,
            Catalog = 2,
            Blob = 3,
            Signer = 4,
            Certificate = 5
        }

        /// <summary>
        /// Verification action.
        /// </summary>
        public enum WinTrustDataStateAction : uint
        {
            Ignore = 0,
            Verify = 1,
            Close = 2,
            AutoCache = 3,
            AutoCacheFlush = 4
        }

        [Flags]
        public enum WinTrustDataProvFlags : uint
        {
            UseIe4TrustFlag = 0x00000001,
            NoIe4ChainFlag = 0x00000002,
            NoPolicyUsageFlag = 0x00000004,
            RevocationCheckNone = 0x00000010,
            RevocationCheckEndCert = 0x00000020,
            RevocationCheckChain = 0x00000040,
            RevocationCheckChainExcludeRoot = 0x00000080,
            SaferFlag = 0x00000100, // Used by software restriction policies. Should not be used.
            HashOnlyFlag = 0x00000200,
            UseDefaultOsverCheck = 0x00000400,
            LifetimeSigningFlag = 0x00000800,
            CacheOnlyUrlRetrieval = 0x00001000, // affects CRL retrieval and AIA retrieval
        }

        /// <summary>
        /// See Remarks in msdn for this class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class WinTrustData : IDisposable
        {
            /// <summary>
            /// Size of this structure.
            /// </summary>
            public UInt32 StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
            /// <summary>
            /// Optional, trust provider can use it
            /// </summary>
            public IntPtr PolicyCallbackData = IntPtr.Zero;
            /// <summary>
            /// Optional: used by SIP.
            /// </summary>
            public IntPtr SIPClientData = IntPtr.Zero;
            /// <summary>
            /// Required: UI choice.
            /// </summary>
            public WinTrustDataUIChoice UIChoice = WinTrustDataUIChoice.None;
            /// <summary>
            /// Certificate revocation check options.
            /// </summary>
            public WinTrustDataRevocationChecks RevocationChecks;
            /// <summary>
            /// The field order of this class must match the native structure exactly, because it is
            /// marshalled with sequential layout.
            /// </summary>
            public readonly WinTrustDataChoice UnionChoice;
            /// <summary>
            /// Pointer to the file information structure to be verified.
            /// </summary>
            public readonly IntPtr FileInfoPtr;
            /// <summary>
            /// Verification action.
            /// </summary>
            public WinTrustDataStateAction StateAction;
            /// <summary>
            /// Optional.
            /// </summary>
            public IntPtr StateData = IntPtr.Zero;
            /// <summary>
            /// Optional: URL to the file.
            /// </summary>
            public String URLReference;
            /// <summary>
            /// Provider flags sent with every verification made through this class.
            /// </summary>
            public WinTrustDataProvFlags ProvFlags = WinTrustDataProvFlags.SaferFlag;
            public WinTrustDataUIContext UIContext;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="fileName"></param>
            /// <param name="winTrustFileInfo"></param>
            public WinTrustData(string fileName, WinTrustFileInfo winTrustFileInfo)
            {
                // Copies the file info structure into unmanaged memory, including the path
                // pointer. The WinTrustFileInfo must therefore outlive this object.
                FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                Marshal.StructureToPtr(winTrustFileInfo, FileInfoPtr, false);
                UnionChoice = WinTrustDataChoice.File;
            }

            /// <summary>
            /// Frees the file information structure.
            /// </summary>
            public void Dispose()
            {
                Marshal.FreeCoTaskMem(FileInfoPtr);
            }
        }

        /// <summary>
        /// Values are HRESULTs returned by WinVerifyTrust. Codes not listed here can still arrive
        /// and compare unequal to Success.
        /// </summary>
        public enum WinVerifyTrustResult : uint
        {
            Success = 0,
            TRUST_E_SYSTEM_ERROR = 0x80096001,    // a system-level error occurred while verifying trust
            TRUST_E_NO_SIGNER_CERT = 0x80096002,  // the certificate for the signer of the message is invalid or not found
            TRUST_E_COUNTER_SIGNER = 0x80096003,  // one of the counter signatures was invalid
            TRUST_E_CERT_SIGNATURE = 0x80096004,  // the signature of the certificate cannot be verified.
            TRUST_E_TIME_STAMP = 0x80096005,      // the timestamp could not be verified
            TRUST_E_BAD_DIGEST = 0x80096010,      // the digital signature of the object did not verify
            TRUST_E_BASIC_CONSTRAINTS = 0x80096019,    // A certificate's basic constraint extension has not been observed
            TRUST_E_FINANCIAL_CRITERIA = 0x8009601E,
            TRUST_E_PROVIDER_UNKNOWN = 0x800B0001,         // Trust provider is not recognized on this system
            TRUST_E_ACTION_UNKNOWN = 0x800B0002,       // The trust provider does not support the specified action
            TRUST_E_SUBJECT_FORM_UNKNOWN = 0x800B0003, // The trust provider does not support the form specified for the subject
            TRUST_E_SUBJECT_NOT_TRUSTED = 0x800B0004,  // The subject failed the specified verification action
            TRUST_E_NOSIGNATURE = 0x800B0100,         // No signature was present in the subject
            CERT_E_EXPIRED = 0x800B0101,             // A required certificate is not within its validity period when verifying against the
                               // current system clock or the timestamp in the signed file
            CERT_E_VALIDITYPERIODNESTING = 0x800B0102,     // The validity periods of the certification chain do not nest correctly
            CERT_E_ROLE = 0x800B0103,         // A certificate that can only be used as an end-entity is being used as a CA or
                   // visa versa
            CERT_E_PATHLENCONST = 0x800B0104,     // A path length constraint in the certification chain has been violated
            CERT_E_CRITICAL = 0x800B0105,         // A certificate contains an unknown extension that is marked 'critical'
            CERT_E_PURPOSE = 0x800B0106,       // A certificate is being used for a purpose other than that for which it is authorized
            CERT_E_ISSUERCHAINING = 0x800B0107,    // A parent of a given certificate did not issue that child certificate
            CERT_E_MALFORMED = 0x800B0108,    // A certificate is missing or has an empty value for an important field, such as a subject
                    // or issuer name
            CERT_E_UNTRUSTEDROOT = 0x800B0109,     // A certificate chain processed, but terminated in a root certificate which is not
                           // trusted by the trust provider
            CERT_E_CHAINING = 0x800B010A,   // A certification chain could not be built to a trusted root authority
            TRUST_E_FAIL = 0x800B010B,     // Generic trust failure
            CERT_E_REVOKED = 0x800B010C,   // A certificate was explicitly revoked by its issuer
            CERT_E_UNTRUSTEDTESTROOT = 0x800B010D,    // The certification chain terminated in a test certificate, while the current
                                 // policy disallows the use of test certificates
            CERT_E_REVOCATION_FAILURE = 0x800B010E,   // The revocation process could not continue, and the certificate could not be checked
            CERT_E_CN_NO_MATCH = 0x800B010F,     // The common name on the certificate did not match the expected value
            CERT_E_WRONG_USAGE = 0x800B0110,     // A certificate is being used for a purpose other than that for which it is authorized
            TRUST_E_EXPLICIT_DISTRUST = 0x800B0111,   // Not for Kernel-mode
            CERT_E_UNTRUSTEDCA = 0x800B0112,      // The issuing certificate authority of a chain is not trusted (No Revocation available)
            CERT_E_INVALID_POLICY = 0x800B0113,   // No policy was asserted in the certificate which is required by the verifier policy
            CERT_E_INVALID_NAME = 0x800B0114      // The certificate's subject name does not conform with the verifier's required name schema
        }

        // ReSharper restore InconsistentNaming
        public static class WinTrust
        {
            /// <summary>
            /// See the Microsoft documentation for more information.
            /// </summary>
            public const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

            /// <summary>
            /// See the Microsoft documentation for more information.
            /// </summary>
            public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

            /// <summary>
            /// The native result is returned directly as the enum, so SetLastError is not needed.
            /// </summary>
            [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
            private static extern WinVerifyTrustResult WinVerifyTrust(
                [In]IntPtr hwnd,
                [In][MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID,
                [In]WinTrustData pWVTData
            );

            public static bool VerifyEmbeddedSignature(string fileName)
            {
                // Using blocks dispose in reverse order. The structure holding the path pointer is
                // freed first and the path string last.
                using (WinTrustFileInfo winfo = new WinTrustFileInfo(fileName))
                using (WinTrustData wdata = new WinTrustData(fileName, winfo))
                {
                    Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
                    // Only Success counts as valid. Every other result, listed or not, yields
                    // false.
                    return WinVerifyTrust(INVALID_HANDLE_VALUE, wintrust_action_generic_verify_v2, wdata) == WinVerifyTrustResult.Success;
                }
            }
        }
    }
}
