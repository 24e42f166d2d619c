// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). The account, the
// order, its authorizations and their DNS challenges, completed here at once instead of by a remote ACME
// authority.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Certes.Acme.Resource;

namespace Certes.Acme
{
    public class AccountContext
    {
        private readonly string email;

        internal AccountContext(string email)
        {
            this.email = email;
        }
    }

    public class OrderContext
    {
        private readonly string[] identifiers;
        private readonly List<AuthorizationContext> authorizations;

        internal OrderContext(string[] identifiers)
        {
            this.identifiers = identifiers.ToArray();
            authorizations = this.identifiers.Select(d => new AuthorizationContext(d)).ToList();
        }

        public Task<IEnumerable<AuthorizationContext>> Authorizations()
        {
            return Task.FromResult<IEnumerable<AuthorizationContext>>(authorizations);
        }

        /// <summary>
        /// Finalizes the order: once every domain is authorized, the certificate is issued for the
        /// order's domains and the CSR's key.
        /// </summary>
        public Task<CertificateChain> Generate(CsrInfo csr, Key key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            var notAuthorized = authorizations.FirstOrDefault(a => a.Status != AuthorizationStatus.Valid);
            if (notAuthorized != null)
                throw new InvalidOperationException("The order is not ready: " + notAuthorized.Domain + " is not authorized.");
            string commonName = string.IsNullOrWhiteSpace(csr?.CommonName) ? identifiers[0] : csr.CommonName;
            return Task.FromResult(CertificateChain.Issue(commonName, identifiers, key));
        }
    }

    public class AuthorizationContext
    {
        private readonly ChallengeContext dns;

        internal AuthorizationContext(string domain)
        {
            Domain = domain;
            Status = AuthorizationStatus.Pending;
            dns = new ChallengeContext(this);
        }

        internal string Domain { get; }

        internal AuthorizationStatus Status { get; set; }

        public Task<ChallengeContext> Dns()
        {
            return Task.FromResult(dns);
        }

        public Task<Authorization> Resource()
        {
            return Task.FromResult(new Authorization { Status = Status });
        }
    }

    public class ChallengeContext
    {
        private readonly AuthorizationContext authorization;

        internal ChallengeContext(AuthorizationContext authorization)
        {
            this.authorization = authorization;
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            Token = Base64Url.Encode(bytes);
        }

        /// <summary>The challenge token; its answer is the account key's DnsTxt of it.</summary>
        public string Token { get; }

        /// <summary>Asks for validation; here the challenge completes at once and authorizes the domain.</summary>
        public Task Validate()
        {
            authorization.Status = AuthorizationStatus.Valid;
            return Task.FromResult(0);
        }
    }
}
