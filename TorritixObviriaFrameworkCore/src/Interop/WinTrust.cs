using System;
using System.Runtime.InteropServices;

namespace Torritix.Obviria.Interop
{
    /// <summary>
    /// Authenticode verification calls of wintrust.dll. The structures they take are nested in
    /// Global.
    /// </summary>
    public static class WinTrust
    {
        private const string WINTRUST = "wintrust.dll";

        /// <summary>
        /// Verifies the subject described by pWVTData with the policy pgActionID points to;
        /// returns 0 (S_OK) when it is trusted, else an HRESULT or Win32 error.
        /// </summary>
        [DllImport(WINTRUST, ExactSpelling = true)]
        public static extern int WinVerifyTrust(IntPtr hwnd, IntPtr pgActionID, IntPtr pWVTData);

        /// <summary>
        /// The CRYPT_PROVIDER_DATA kept in the state data of a WTD_STATEACTION.VERIFY call.
        /// </summary>
        [DllImport(WINTRUST, ExactSpelling = true)]
        public static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

        /// <summary>
        /// The CRYPT_PROVIDER_SGNR of signer idxSigner, or of its counter signer idxCounterSigner.
        /// </summary>
        [DllImport(WINTRUST, ExactSpelling = true)]
        public static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, int idxSigner, bool fCounterSigner, int idxCounterSigner);

        /// <summary>
        /// The CRYPT_PROVIDER_CERT at idxCert in the signer's chain; 0 is the signer's own
        /// certificate.
        /// </summary>
        [DllImport(WINTRUST, ExactSpelling = true)]
        public static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pSgnr, int idxCert);
    }
}
