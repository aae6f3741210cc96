/*
 * Verifies a file's Authenticode signatures through WinVerifyTrust. For each signer that passes,
 * it collects the certificate, the time the signer was verified as of, and the digest algorithm
 * name. The constructor only checks the path, and GetSigningInfo does all the work. A first
 * counting call asks how many secondary signatures exist. Each signature index is then verified in
 * turn with a fresh state handle, which is closed before the next index. Unmanaged copies of the
 * WinTrust structures are shared across these calls, so each local edit must be pushed with Update
 * and each result read back with AsStructure.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Obviria.Interop;
using static Torritix.Obviria.Interop.Global;
using Torritix.Obviria.FrameworkCore.Unmanaged;

namespace Torritix.Obviria.Verification
{
    internal sealed class Authenticode 
    {
        private readonly string _PathName;

        public Authenticode(string strPathName)
        {
            if (strPathName == null)
            {
                throw new ArgumentNullException(nameof(strPathName));
            }

            // A missing file raises ArgumentException, which VerificationProvider traces and
            // rethrows instead of mapping it to false.
            if (!System.IO.File.Exists(strPathName))
            {
                throw new ArgumentException("File '" + strPathName + "' does not exist");
            }

            _PathName = strPathName;
        }

        /// <summary>
        /// Returns one entry per signer certificate across all signatures. An unsigned or
        /// unverifiable file surfaces as an ExternalException from the first WinVerifyTrust call,
        /// not as an empty list.
        /// </summary>
        public List<SigningInfo> GetSigningInfo()
        {
            var results = new List<SigningInfo>();
            // The pointer from hp is stored in fileInfo, so hp must stay alive through every
            // WinVerifyTrust call below; the nesting of the using blocks guarantees that.
            using (HGlobalString hp = new HGlobalString(_PathName))
            {
                // Initialize first WINTRUST_FILE_INFO
                using (HGlobalStructure<WINTRUST_FILE_INFO> fileInfo = new HGlobalStructure<WINTRUST_FILE_INFO>(value => value.cbStruct, new WINTRUST_FILE_INFO
                {
                    pcwszFilePath = hp,
                    hFile = IntPtr.Zero,
                    pgKnownSubject = IntPtr.Zero,
                })) 
                {
                    // Initialize first WINTRUST_SIGNATURE_SETTINGS
                    WINTRUST_SIGNATURE_SETTINGS sigSettingsValue = new WINTRUST_SIGNATURE_SETTINGS
                    {
                        dwIndex = 0,
                        dwFlags = WTD_SIGNATURE.GET_SECONDARY_SIG_COUNT,
                        cSecondarySigs = 0,
                        dwVerifiedSigIndex = 0,
                        pCryptoPolicy = IntPtr.Zero
                    };

                    // up is either the settings structure or an empty buffer; later code tells the
                    // two apart by comparing up with IntPtr.Zero before casting it.
                    UnmanagedBuffer up;

                    // For backward compatibility with 8.1 and previous, don't update with the signature settings.
                    if (Environment.OSVersion.Version > new Version(6, 2, 0, 0))
                    {
                        // The unmanaged copy starts with GET_SECONDARY_SIG_COUNT, so the first
                        // WinVerifyTrust call writes the number of secondary signatures into it.
                        up = new HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>(value => value.cbStruct, ref sigSettingsValue);
                    }
                    else
                    {
                        up = new HGlobalBuffer(0);
                    }

                    using (up)
                    {
                        // Initialize WINTRUST_DATA
                        WINTRUST_DATA winTrustData = new WINTRUST_DATA
                        {
                            pPolicyCallbackData = IntPtr.Zero,
                            pSIPClientData = IntPtr.Zero,
                            dwUIChoice = WTD_UI.NONE,
                            fdwRevocationChecks = WTD_REVOKE.WHOLECHAIN,
                            dwUnionChoice = WTD_CHOICE.FILE,
                            pFile = fileInfo,
                            dwStateAction = WTD_STATEACTION.IGNORE,
                            hWVTStateData = IntPtr.Zero,
                            pwszURLReference = IntPtr.Zero,
                            dwProvFlags = WTD_FLAGS.CACHE_ONLY_URL_RETRIEVAL,
                            dwUIContext = 0,
                            pSignatureSettings = up,
                        };

                        // winTrustData is copied into unmanaged memory here, and later edits to
                        // the local reach WinVerifyTrust only after hgWinTrustData.Update.
                        using (HGlobalStructure<WINTRUST_DATA> hgWinTrustData = new HGlobalStructure<WINTRUST_DATA>(value => value.cbStruct, ref winTrustData))
                        {
                            // WINTRUST_ACTION_GENERIC_VERIFY_V2
                            using (HGlobalBuffer hgPolicyGUID = new HGlobalBuffer(new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}").ToByteArray()))
                            {
                                // 1) First call WinVerifyTrust only to check whether there are one or several signatures
                                int status;
                                // With dwStateAction still IGNORE, this call keeps no state handle
                                // and needs no CLOSE; it both verifies the file and fills in the
                                // signature count.
                                status = WinTrust.WinVerifyTrust(Global.INVALID_HANDLE_VALUE, hgPolicyGUID, hgWinTrustData);

                                // A failure here, for example on an unsigned file, throws with the
                                // HRESULT as ErrorCode, and the loop never runs.
                                if(status != HResult.S_OK)
                                    throw new ExternalException("WinVerifyTrust failed", status);

                                if (up != IntPtr.Zero)
                                {
                                    // Reads back the cSecondarySigs value written by
                                    // WinVerifyTrust. On older systems the local keeps 0, so the
                                    // loop runs once. With 2 secondary signatures it runs 3 times,
                                    // for indices 0, 1 and 2.
                                    sigSettingsValue = ((HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>)up).AsStructure();
                                }

                                // 2) Loop over the signature indices;
                                for (int i = 0, nNbSignatures = sigSettingsValue.cSecondarySigs + 1; i < nNbSignatures; i++)
                                {
                                    //  2.a) Update the signature settings for the new index
                                    if (up != IntPtr.Zero)
                                    {
                                        // Index 0 is the primary signature and higher indices are
                                        // the secondary ones; VERIFY_SPECIFIC makes WinVerifyTrust
                                        // check only the selected one.
                                        sigSettingsValue.dwIndex = i;
                                        sigSettingsValue.dwFlags = WTD_SIGNATURE.VERIFY_SPECIFIC;
                                        ((HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>)up).Update(ref sigSettingsValue);
                                    }

                                    // 2.b) Update the wintrust data for the new index
                                    winTrustData.dwStateAction = WTD_STATEACTION.VERIFY;
                                    // A VERIFY call must start with a zero handle, because the
                                    // previous iteration's handle was released by the CLOSE call
                                    // in finally.
                                    winTrustData.hWVTStateData = IntPtr.Zero;
                                    hgWinTrustData.Update(ref winTrustData);

                                    // 2.c) Call WinVerifyTrust
                                    status = WinTrust.WinVerifyTrust(Global.INVALID_HANDLE_VALUE, hgPolicyGUID, hgWinTrustData);
                                    // The try begins right after the VERIFY call, so the state is
                                    // closed even when status reports failure. A failure on any
                                    // index throws out of the method, and the entries gathered so
                                    // far are not returned.
                                    try
                                    {
                                        // Return values: http://msdn.microsoft.com/en-us/library/windows/desktop/aa387764.aspx
                                        if (status != HResult.S_OK) // Let's suppose the signature does not match
                                        {
                                            throw new ExternalException($"WinVerifyTrust for signature index {i}", status);
                                        }

                                        // We must update our local wintrust data for the next call to WTHelperGetProvSignerFromChain
                                        // as WinVerifyTrust modified the structure
                                        winTrustData = hgWinTrustData.AsStructure();

                                        // 2.c) Call WTHelperProvDataFromStateData
                                        IntPtr pProviderData = WinTrust.WTHelperProvDataFromStateData(winTrustData.hWVTStateData);

                                        // We have to hack everything as the read of a structure pointer is not supported
                                        CRYPT_PROVIDER_DATA cryptProvData = (CRYPT_PROVIDER_DATA)Marshal.PtrToStructure(pProviderData, typeof(CRYPT_PROVIDER_DATA));

                                        // 2.d) for i in 0 - dData.csSigners : call WTHelperGetProvSignerFromChain and get the thumb print
                                        for (int j = 0, nNbSigners = (int)cryptProvData.csSigners; j < nNbSigners; j++)
                                        {
                                            // The arguments select signer j itself rather than one
                                            // of its countersigners.
                                            IntPtr provSignerPtr = WinTrust.WTHelperGetProvSignerFromChain(pProviderData, j, false, 0);

                                            CRYPT_PROVIDER_SGNR cryptProvSigner = (CRYPT_PROVIDER_SGNR)Marshal.PtrToStructure(provSignerPtr, typeof(CRYPT_PROVIDER_SGNR));

                                            CMSG_SIGNER_INFO cryptMsgSignerInfo = (CMSG_SIGNER_INFO)Marshal.PtrToStructure(cryptProvSigner.psSigner, typeof(CMSG_SIGNER_INFO));
                                            // hashAlgorithm stays null when the signer info has no
                                            // OID pointer; otherwise it is set to the Oid's
                                            // friendly name.
                                            string hashAlgorithm = null;
                                            // Get the hash algorithm OID
                                            if (cryptMsgSignerInfo.HashAlgorithm.pszObjId != IntPtr.Zero)
                                            {
                                                string hashOidStr = Marshal.PtrToStringAnsi(cryptMsgSignerInfo.HashAlgorithm.pszObjId);
                                                if (hashOidStr != null)
                                                {
                                                    Oid hashAlgorithmOid = new Oid(hashOidStr);
                                                    hashAlgorithm = hashAlgorithmOid.FriendlyName;
                                                }
                                            }
                                            DateTime timestamp;
                                            // A verify-as-of time equal to the provider's system
                                            // time is treated as no timestamp and reported as
                                            // DateTime.MinValue.
                                            if ((cryptProvSigner.sftVerifyAsOf.dwHighDateTime == cryptProvData.sftSystemTime.dwHighDateTime) && (cryptProvSigner.sftVerifyAsOf.dwLowDateTime == cryptProvData.sftSystemTime.dwLowDateTime))
                                            {
                                                timestamp = DateTime.MinValue;
                                            }
                                            else
                                            {
                                                // Combines the two halves into a 64-bit FILETIME.
                                                // The uint cast stops a negative low half from
                                                // sign-extending: high 1 and low -1 give
                                                // 0x1FFFFFFFF, whereas without the cast the OR would
                                                // set all 64 bits.
                                                long h = (((long)cryptProvSigner.sftVerifyAsOf.dwHighDateTime) << 32) | (long)((uint)cryptProvSigner.sftVerifyAsOf.dwLowDateTime);
                                                // FromFileTime converts the FILETIME to local time.
                                                timestamp = DateTime.FromFileTime(h);
                                            }

                                            // Get the cert
                                            CRYPT_PROVIDER_CERT cryptProvCert = (CRYPT_PROVIDER_CERT)Marshal.PtrToStructure(WinTrust.WTHelperGetProvCertFromChain(provSignerPtr, 0), typeof(CRYPT_PROVIDER_CERT));

                                            // A zero cbStruct is treated as no certificate, and
                                            // that signer is skipped without adding an entry.
                                            if (cryptProvCert.cbStruct > 0)
                                            {
                                                // Use Microsoft lib to extract the info from cert
                                                X509Certificate2 cert = new X509Certificate2(cryptProvCert.pCert);

                                                results.Add(new SigningInfo(cert, timestamp, hashAlgorithm));
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // WTD_STATEACTION_CLOSE must always be called, even if WinVerifyTrust failed;
                                        // the state handle it left is read back first.
                                        winTrustData = hgWinTrustData.AsStructure();
                                        // CLOSE releases the state handle and the provider data
                                        // tied to it; the return value of this call is ignored.
                                        winTrustData.dwStateAction = WTD_STATEACTION.CLOSE;
                                        hgWinTrustData.Update(ref winTrustData);
                                        WinTrust.WinVerifyTrust(Global.INVALID_HANDLE_VALUE, hgPolicyGUID, hgWinTrustData);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return results;
        }
    }
}
