// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). The directory
// addresses are kept as names only; the stand-in does the authority's work on this machine.
using System;

namespace Certes.Acme
{
    public static class WellKnownServers
    {
        public static Uri LetsEncryptV2 { get; } = new Uri("https://acme-v02.api.letsencrypt.org/directory");
    }
}
