// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). What the certificate
// signing request asks for.
namespace Certes
{
    public class CsrInfo
    {
        public string CommonName { get; set; }
    }
}
