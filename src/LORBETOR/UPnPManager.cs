/*
 * Asks a UPnP router found on the network to forward a given TCP port to this machine on the same
 * port number, and logs the outcome rather than throwing.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace LORBETOR._4;

/// <summary>
/// UPnP ile modemde port açar — 1 tıkla uzak erişime hazır
/// </summary>
public static class UPnPManager
{
    public static async Task PortAcAsync(int port)
    {
        try
        {
            var discoverer = new Open.Nat.NatDiscoverer();
            // Discovery is cancelled after 10000 ms, which is ten seconds.
            var cts = new CancellationTokenSource(10000);
            var device = await discoverer.DiscoverDeviceAsync(Open.Nat.PortMapper.Upnp, cts);
            // If no device is returned, nothing is mapped and nothing is logged.
            if (device != null)
            {
                // Önce eski mapping varsa sil
                try { await device.DeletePortMapAsync(new Open.Nat.Mapping(Open.Nat.Protocol.Tcp, port, port)); } catch { }
                // Yeni mapping ekle
                await device.CreatePortMapAsync(new Open.Nat.Mapping(Open.Nat.Protocol.Tcp, port, port, "VELRELOR Mobil Sunucu"));
                Logger.Kaydet("Sistem", "UPnP", $"Modemde {port} portu otomatik olarak açıldı.");
            }
        }
        catch (Exception ex)
        {
            // Discovery and mapping failures are logged here rather than rethrown.
            Logger.Kaydet("Hata", "UPnP", "Otomatik port açılamadı: " + ex.Message);
        }
    }
}
