using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace Torritix.Obviria.Interop
{
    /// <summary>
    /// The wintrust.h structures and values that WinTrust's calls take, with the Windows layouts.
    /// </summary>
    public static partial class Global
    {
        #region Enums
        /// <summary>
        /// WINTRUST_DATA.dwUIChoice (WTD_UI_*).
        /// </summary>
        public enum WTD_UI : uint
        {
            NONE = 2,
        }

        /// <summary>
        /// WINTRUST_DATA.fdwRevocationChecks (WTD_REVOKE_*).
        /// </summary>
        public enum WTD_REVOKE : uint
        {
            WHOLECHAIN = 1,
        }

        /// <summary>
        /// WINTRUST_DATA.dwUnionChoice (WTD_CHOICE_*): which union member describes the subject.
        /// </summary>
        public enum WTD_CHOICE : uint
        {
            FILE = 1,
        }

        /// <summary>
        /// WINTRUST_DATA.dwStateAction (WTD_STATEACTION_*).
        /// </summary>
        public enum WTD_STATEACTION : uint
        {
            IGNORE = 0,
            VERIFY = 1,
            CLOSE = 2,
        }

        /// <summary>
        /// WINTRUST_DATA.dwProvFlags (WTD_*).
        /// </summary>
        [Flags]
        public enum WTD_FLAGS : uint
        {
            CACHE_ONLY_URL_RETRIEVAL = 0x00001000,
        }

        /// <summary>
        /// WINTRUST_SIGNATURE_SETTINGS.dwFlags (WSS_*).
        /// </summary>
        [Flags]
        public enum WTD_SIGNATURE : uint
        {
            VERIFY_SPECIFIC = 0x00000001,
            GET_SECONDARY_SIG_COUNT = 0x00000002,
        }
        #endregion

        #region Structures
        /// <summary>
        /// WINTRUST_FILE_INFO: the file WinVerifyTrust checks.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public IntPtr pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// WINTRUST_SIGNATURE_SETTINGS: which of the primary and secondary signatures is checked.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINTRUST_SIGNATURE_SETTINGS
        {
            public uint cbStruct;
            public int dwIndex;
            public WTD_SIGNATURE dwFlags;
            public int cSecondarySigs;
            public int dwVerifiedSigIndex;
            public IntPtr pCryptoPolicy;
        }

        /// <summary>
        /// WINTRUST_DATA, with the union as the pFile pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public WTD_UI dwUIChoice;
            public WTD_REVOKE fdwRevocationChecks;
            public WTD_CHOICE dwUnionChoice;
            public IntPtr pFile;
            public WTD_STATEACTION dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public WTD_FLAGS dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// CRYPT_PROVIDER_DATA: the provider state behind WINTRUST_DATA.hWVTStateData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_PROVIDER_DATA
        {
            public uint cbStruct;
            public IntPtr pWintrustData;
            public bool fOpenedFile;
            public IntPtr hWndParent;
            public IntPtr pgActionID;
            public IntPtr hProv;
            public uint dwError;
            public uint dwRegSecuritySettings;
            public uint dwRegPolicySettings;
            public IntPtr psPfns;
            public uint cdwTrustStepErrors;
            public IntPtr padwTrustStepErrors;
            public uint chStores;
            public IntPtr pahStores;
            public uint dwEncoding;
            public IntPtr hMsg;
            public uint csSigners;
            public IntPtr pasSigners;
            public uint csProvPrivData;
            public IntPtr pasProvPrivData;
            public uint dwSubjectChoice;
            public IntPtr pPDSip;
            public IntPtr pszUsageOID;
            public bool fRecallWithState;
            public FILETIME sftSystemTime;
            public IntPtr pszCTLSignerUsageOID;
            public uint dwProvFlags;
            public uint dwFinalError;
            public IntPtr pRequestUsage;
            public uint dwTrustPubSettings;
            public uint dwUIStateFlags;
            public IntPtr pSigState;
            public IntPtr pSigSettings;
        }

        /// <summary>
        /// CRYPT_PROVIDER_SGNR: one signer in the provider data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_PROVIDER_SGNR
        {
            public uint cbStruct;
            public FILETIME sftVerifyAsOf;
            public uint csCertChain;
            public IntPtr pasCertChain;
            public uint dwSignerType;
            public IntPtr psSigner;
            public uint dwError;
            public uint csCounterSigners;
            public IntPtr pasCounterSigners;
            public IntPtr pChainContext;
        }

        /// <summary>
        /// CRYPT_INTEGER_BLOB / CRYPT_DATA_BLOB / CERT_NAME_BLOB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPTOAPI_BLOB
        {
            public uint cbData;
            public IntPtr pbData;
        }

        /// <summary>
        /// CRYPT_ALGORITHM_IDENTIFIER: an OID (ANSI string) and its parameters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_ALGORITHM_IDENTIFIER
        {
            public IntPtr pszObjId;
            public CRYPTOAPI_BLOB Parameters;
        }

        /// <summary>
        /// CRYPT_ATTRIBUTES: a counted array of CRYPT_ATTRIBUTE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_ATTRIBUTES
        {
            public uint cAttr;
            public IntPtr rgAttr;
        }

        /// <summary>
        /// CMSG_SIGNER_INFO: the signer information of a signed message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CMSG_SIGNER_INFO
        {
            public uint dwVersion;
            public CRYPTOAPI_BLOB Issuer;
            public CRYPTOAPI_BLOB SerialNumber;
            public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
            public CRYPT_ALGORITHM_IDENTIFIER HashEncryptionAlgorithm;
            public CRYPTOAPI_BLOB EncryptedHash;
            public CRYPT_ATTRIBUTES AuthAttrs;
            public CRYPT_ATTRIBUTES UnauthAttrs;
        }

        /// <summary>
        /// CRYPT_PROVIDER_CERT: one certificate of a signer's chain; pCert is a PCCERT_CONTEXT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_PROVIDER_CERT
        {
            public uint cbStruct;
            public IntPtr pCert;
            public bool fCommercial;
            public bool fTrustedRoot;
            public bool fSelfSigned;
            public bool fTestCert;
            public uint dwRevokedReason;
            public uint dwConfidence;
            public uint dwError;
            public IntPtr pTrustListContext;
            public bool fTrustListSignerCert;
            public IntPtr pCtlContext;
            public uint dwCtlError;
            public bool fIsCyclic;
            public IntPtr pChainElement;
        }
        #endregion
    }
}
