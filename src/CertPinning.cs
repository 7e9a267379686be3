using System;
using System.Net;
using System.Net.Security;

namespace PrilaTra
{
    /// <summary>
    /// Accepts only a valid server certificate and, when PINNED_PUBLIC_KEY is set, only one whose
    /// public key is that key. Plain http is not affected.
    /// </summary>
    public static class CertPinning
    {
        public static void SetUp()
        {
            var pinnedKey = Environment.GetEnvironmentVariable("PINNED_PUBLIC_KEY");
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == SslPolicyErrors.None
                && (string.IsNullOrEmpty(pinnedKey) || string.Equals(certificate.GetPublicKeyString(), pinnedKey, StringComparison.OrdinalIgnoreCase));
        }
    }
}
