// Stand-in for Open.NAT (not served here): written from the calls in src/ (UPnPManager.cs). The router that
// Open.NAT talks to over UPnP is a device this machine does not have, so discovery finds no device and reports
// it with NatDeviceNotFoundException, which UPnPManager.PortAcAsync catches and logs before the mobile server
// goes on without an opened port.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Open.Nat
{
    public enum PortMapper
    {
        Upnp,
    }

    public enum Protocol
    {
        Tcp,
    }

    public class NatDiscoverer
    {
        /// <summary>Looks for a NAT device of the given kind; here there is none, so the task fails.</summary>
        public Task<NatDevice> DiscoverDeviceAsync(PortMapper portMapper, CancellationTokenSource cancellationTokenSource)
        {
            var tcs = new TaskCompletionSource<NatDevice>();
            tcs.SetException(new NatDeviceNotFoundException("No " + portMapper + " NAT device was found."));
            return tcs.Task;
        }
    }

    /// <summary>A router found by discovery; discovery here never finds one.</summary>
    public abstract class NatDevice
    {
        public abstract Task CreatePortMapAsync(Mapping mapping);

        public abstract Task DeletePortMapAsync(Mapping mapping);
    }

    /// <summary>A port mapping: the router's public port forwarded to this machine's private port.</summary>
    public class Mapping
    {
        private readonly Protocol protocol;
        private readonly int privatePort;
        private readonly int publicPort;
        private readonly string description;

        public Mapping(Protocol protocol, int privatePort, int publicPort)
            : this(protocol, privatePort, publicPort, null)
        {
        }

        public Mapping(Protocol protocol, int privatePort, int publicPort, string description)
        {
            this.protocol = protocol;
            this.privatePort = privatePort;
            this.publicPort = publicPort;
            this.description = description;
        }
    }

    public class NatDeviceNotFoundException : Exception
    {
        public NatDeviceNotFoundException(string message) : base(message)
        {
        }
    }
}
