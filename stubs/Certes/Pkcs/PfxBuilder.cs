// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs; frmRaporlar.GridColumns.cs
// imports this namespace). Packs the certificate made here (CertificateChain.cs) with its private key into a
// PFX (PKCS#12) through the .NET Framework crypto classes.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Certes.Pkcs
{
    public class PfxBuilder
    {
        private readonly byte[] certificateDer;
        private readonly Key key;

        internal PfxBuilder(byte[] certificateDer, Key key)
        {
            this.certificateDer = certificateDer;
            this.key = key;
        }

        /// <summary>The certificate and its private key as PFX bytes, protected with the password.</summary>
        public byte[] Build(string friendlyName, string password)
        {
            var cert = new X509Certificate2(certificateDer);
            byte[] certModulus = ((RSA)cert.PublicKey.Key).ExportParameters(false).Modulus;
            if (!certModulus.SequenceEqual(key.Rsa.ExportParameters(false).Modulus))
                throw new ArgumentException("The key does not belong to the certificate.", "key");
            using (X509Certificate2 withKey = cert.CopyWithPrivateKey(key.Rsa))
            {
                // Mono can't set a friendly name on Unix ("cannot be set on Unix"); the PFX goes without it there.
                try { withKey.FriendlyName = friendlyName; }
                catch (PlatformNotSupportedException) { }
                return withKey.Export(X509ContentType.Pfx, password);
            }
        }
    }
}
