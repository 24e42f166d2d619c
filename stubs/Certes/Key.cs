// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). Keys are RSA keys
// of the .NET Framework crypto classes (RSACryptoServiceProvider, which runs under Mono too).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Certes
{
    public enum KeyAlgorithm
    {
        RS256,
    }

    public static class KeyFactory
    {
        public static Key NewKey(KeyAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case KeyAlgorithm.RS256:
                    // RSA.Create(2048) gives a 1024-bit key under Mono; the provider's constructor keeps the size.
                    return new Key(new RSACryptoServiceProvider(2048));
                default:
                    throw new NotSupportedException("Key algorithm " + algorithm + " is not supported.");
            }
        }
    }

    public class Key
    {
        internal Key(RSA rsa)
        {
            Rsa = rsa;
        }

        internal RSA Rsa { get; }

        /// <summary>
        /// The TXT record value that answers a DNS challenge: base64url(SHA-256(token "." thumbprint)),
        /// where the thumbprint is the SHA-256 of the key's JSON Web Key (RFC 7638, RFC 8555 §8.4).
        /// </summary>
        public string DnsTxt(string token)
        {
            using (var sha = SHA256.Create())
            {
                byte[] keyAuthorization = Encoding.UTF8.GetBytes(token + "." + Thumbprint());
                return Base64Url.Encode(sha.ComputeHash(keyAuthorization));
            }
        }

        private string Thumbprint()
        {
            RSAParameters p = Rsa.ExportParameters(false);
            string jwk = "{\"e\":\"" + Base64Url.Encode(p.Exponent) + "\",\"kty\":\"RSA\",\"n\":\"" + Base64Url.Encode(p.Modulus) + "\"}";
            using (var sha = SHA256.Create())
                return Base64Url.Encode(sha.ComputeHash(Encoding.UTF8.GetBytes(jwk)));
        }
    }

    internal static class Base64Url
    {
        public static string Encode(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
