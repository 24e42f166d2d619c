// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). The issued
// certificate: made on this machine (there is no ACME authority to sign it) as a self-issued X.509 v3
// certificate for the order's domain names and the CSR's key, written out in DER and signed with that key
// through the .NET Framework crypto classes (CertificateRequest is not supported under Mono, so the DER is
// written here). ToPfx(key).Build(...) gives the PFX (PKCS#12) bytes with the private key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Certes.Pkcs;

namespace Certes
{
    public class CertificateChain
    {
        // Like an ACME authority's certificates, the certificate is valid for 90 days.
        private static readonly TimeSpan Lifetime = TimeSpan.FromDays(90);

        private readonly byte[] certificateDer;

        private CertificateChain(byte[] certificateDer)
        {
            this.certificateDer = certificateDer;
        }

        /// <summary>Pairs the certificate with its private key for a PFX.</summary>
        public PfxBuilder ToPfx(Key key)
        {
            return new PfxBuilder(certificateDer, key);
        }

        internal static CertificateChain Issue(string commonName, string[] dnsNames, Key key)
        {
            var subject = new X500DistinguishedName("CN=" + commonName).RawData;
            DateTime now = DateTime.UtcNow;

            var serial = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(serial);
            serial[0] &= 0x7F;

            // subjectAltName: a dNSName ([2] IA5String) for each domain. SubjectAlternativeNameBuilder is not in
            // Mono's System.Core, where net48 places it, so it is written here.
            byte[][] dnsNameEntries = dnsNames.Concat(new[] { commonName }).Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(name => Der.Tagged(0x82, Encoding.ASCII.GetBytes(name))).ToArray();
            var san = new X509Extension(new Oid("2.5.29.17"), Der.Sequence(dnsNameEntries), false);

            var extensions = new X509Extension[]
            {
                new X509BasicConstraintsExtension(false, false, 0, true),
                new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true),
                new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false),
                san,
            };

            RSAParameters p = key.Rsa.ExportParameters(false);
            byte[] sha256WithRsa = Der.Sequence(Der.Oid("1.2.840.113549.1.1.11"), Der.Null());
            byte[] tbs = Der.Sequence(
                Der.Tagged(0xA0, Der.Integer(new byte[] { 2 })),
                Der.Integer(serial),
                sha256WithRsa,
                subject,
                Der.Sequence(Der.UtcTime(now.AddHours(-1)), Der.UtcTime(now.Add(Lifetime))),
                subject,
                Der.Sequence(
                    Der.Sequence(Der.Oid("1.2.840.113549.1.1.1"), Der.Null()),
                    Der.BitString(Der.Sequence(Der.Integer(p.Modulus), Der.Integer(p.Exponent)))),
                Der.Tagged(0xA3, Der.Sequence(extensions.Select(Der.Extension).ToArray())));

            byte[] signature = key.Rsa.SignData(tbs, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return new CertificateChain(Der.Sequence(tbs, sha256WithRsa, Der.BitString(signature)));
        }
    }

    /// <summary>The few DER (ASN.1) encodings an X.509 certificate needs.</summary>
    internal static class Der
    {
        public static byte[] Sequence(params byte[][] items) => Tagged(0x30, items.SelectMany(i => i).ToArray());

        public static byte[] Null() => new byte[] { 0x05, 0x00 };

        /// <summary>A non-negative INTEGER from big-endian unsigned bytes.</summary>
        public static byte[] Integer(byte[] unsignedBigEndian)
        {
            int start = 0;
            while (start < unsignedBigEndian.Length - 1 && unsignedBigEndian[start] == 0) start++;
            var value = unsignedBigEndian.Skip(start);
            if ((unsignedBigEndian[start] & 0x80) != 0) value = new byte[] { 0 }.Concat(value);
            return Tagged(0x02, value.ToArray());
        }

        public static byte[] BitString(byte[] content) => Tagged(0x03, new byte[] { 0 }.Concat(content).ToArray());

        public static byte[] OctetString(byte[] content) => Tagged(0x04, content);

        public static byte[] Boolean(bool value) => new byte[] { 0x01, 0x01, (byte)(value ? 0xFF : 0x00) };

        public static byte[] UtcTime(DateTime utc) =>
            Tagged(0x17, Encoding.ASCII.GetBytes(utc.ToString("yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture) + "Z"));

        public static byte[] Oid(string dotted)
        {
            ulong[] arcs = dotted.Split('.').Select(ulong.Parse).ToArray();
            var body = new List<byte>();
            var values = new[] { arcs[0] * 40 + arcs[1] }.Concat(arcs.Skip(2));
            foreach (ulong arc in values)
            {
                var chunk = new Stack<byte>();
                ulong v = arc;
                chunk.Push((byte)(v & 0x7F));
                while ((v >>= 7) != 0) chunk.Push((byte)(0x80 | (v & 0x7F)));
                body.AddRange(chunk);
            }
            return Tagged(0x06, body.ToArray());
        }

        public static byte[] Extension(X509Extension extension)
        {
            var parts = new List<byte[]> { Oid(extension.Oid.Value) };
            if (extension.Critical) parts.Add(Boolean(true));
            parts.Add(OctetString(extension.RawData));
            return Sequence(parts.ToArray());
        }

        public static byte[] Tagged(byte tag, byte[] content)
        {
            var ms = new MemoryStream();
            ms.WriteByte(tag);
            int length = content.Length;
            if (length < 0x80)
            {
                ms.WriteByte((byte)length);
            }
            else
            {
                var lengthBytes = new List<byte>();
                for (int l = length; l > 0; l >>= 8) lengthBytes.Insert(0, (byte)(l & 0xFF));
                ms.WriteByte((byte)(0x80 | lengthBytes.Count));
                ms.Write(lengthBytes.ToArray(), 0, lengthBytes.Count);
            }
            ms.Write(content, 0, content.Length);
            return ms.ToArray();
        }
    }
}
