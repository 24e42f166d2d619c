// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). The ACME certificate
// authority is a server this machine can't reach, so the authority's work is done here: the account, the
// order and its DNS challenge complete at once, and the certificate is made on this machine for the order's
// domain and the CSR's key (see CertificateChain.cs).
using System;
using System.Linq;
using System.Threading.Tasks;
using Certes.Acme;

namespace Certes
{
    /// <summary>A session with an ACME directory, signed with the account key.</summary>
    public class AcmeContext
    {
        private readonly Uri directoryUri;

        public AcmeContext(Uri directoryUri)
        {
            this.directoryUri = directoryUri;
            AccountKey = KeyFactory.NewKey(KeyAlgorithm.RS256);
        }

        /// <summary>The account's key, which signs the requests and the DNS challenge answers.</summary>
        public Key AccountKey { get; }

        /// <summary>Registers the account under the given contact address.</summary>
        public Task<AccountContext> NewAccount(string email, bool termsOfServiceAgreed)
        {
            if (!termsOfServiceAgreed)
                throw new InvalidOperationException("The terms of service must be agreed to open an account.");
            return Task.FromResult(new AccountContext(email));
        }

        /// <summary>Opens an order for the given domain names, one authorization each.</summary>
        public Task<OrderContext> NewOrder(string[] identifiers)
        {
            if (identifiers == null || identifiers.Length == 0 || identifiers.Any(string.IsNullOrWhiteSpace))
                throw new ArgumentException("An order needs at least one domain name.", nameof(identifiers));
            return Task.FromResult(new OrderContext(identifiers));
        }
    }
}
