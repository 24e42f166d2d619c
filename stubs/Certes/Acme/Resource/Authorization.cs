// Stand-in for Certes (not served here): written from the calls in src/ (SslManager.cs). The state of an
// authorization, as the order's DNS challenge left it.
namespace Certes.Acme.Resource
{
    public enum AuthorizationStatus
    {
        Pending,
        Valid,
        Invalid,
    }

    public class Authorization
    {
        public AuthorizationStatus? Status { get; set; }
    }
}
