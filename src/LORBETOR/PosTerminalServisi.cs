/*
 * Finds POS terminals over USB/serial COM ports, Bluetooth and the local TCP network, talks to the
 * configured terminal through a byte channel, and records approved card payments in the account
 * ledger. For a scan, AktifBaglantilariTaraAsync collects COM port names and WMI metadata, hands
 * that metadata to the Bluetooth scan so paired devices can be tied to their COM port, probes ARP
 * neighbours and optionally the /24 subnet for open TCP ports, then merges the results into one
 * sorted list. For a payment, OdemeTalebiGonderAsync reads SistemParametreleri.Guncel, lets
 * KanalAc pick a channel, requires a successful ENQ handshake before writing an STX/ETX/LRC framed
 * sale packet, and classifies the reply with YanitRedMi before YanitOnayMi. After approval,
 * CariPosHareketKaydet inserts the ledger row, mirrors it into a cash (Kasa) account and reduces
 * pending reminders on the same open connection. Models named as simulation skip the hardware in
 * both the test and payment paths.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;

namespace LORBETOR._4;

/// <summary>
/// Ödeme entegratörü POS cihazı tüm bağlantı türlerinden (USB/Seri, Wi-Fi/Ağ TCP-IP, Bluetooth SPP/RFCOMM) terminal taraması ve ödeme talebi göndermek için kullanılan merkezi servis sınıfıdır.
/// Yüzeysel COM-port taraması yerine hangi portta/adreste POS algılandığını doğru şekilde raporlar.
/// </summary>
public static partial class PosTerminalServisi
{
    /// <summary>
    /// Framing bytes used by the handshake and sale exchange: ENQ opens the handshake, STX/ETX wrap
    /// the sale payload, ACK/NAK answer a frame, CAN cancels (sent when the user aborts and
    /// together with EOT on timeout).
    /// </summary>
    private const byte STX = 0x02;
    private const byte ETX = 0x03;
    private const byte EOT = 0x04;
    private const byte ENQ = 0x05;
    private const byte ACK = 0x06;
    private const byte NAK = 0x15;
    private const byte CAN = 0x18;

    #region Yaygın POS Protokol Portları ve Sabitleri

    /// <summary>
    /// Ports probed on every ARP neighbour, in this order; when the caller supplies an extra test
    /// port that is not already listed, ScanNetworkAsync puts it at the front.
    /// </summary>
    private static readonly int[] YayginPosTcpPortlari = { 5000, 4000, 5555, 4444, 6000, 8080, 9000, 10001 };
    /// <summary>
    /// Shorter port list for the deep subnet sweep, which probes up to 254 addresses, so each extra
    /// port here adds roughly 254 more connection attempts.
    /// </summary>
    private static readonly int[] HizliSubnetPosPortlari = { 5000, 4000, 5555, 9000 };
    /// <summary>
    /// Matched as substrings of upper-cased device names and manufacturers, so short tokens such as
    /// "POS" or "ECR" also hit inside longer words; USB-serial chip names are included so generic
    /// adapters are flagged as POS candidates.
    /// </summary>
    private static readonly string[] PosUreticiAnahtarlari = { "INGENICO", "VERIFONE", "BEKO", "HUGIN", "PROFILO", "PAX", "PAVO", "TOKEN", "MOVE", "DESK", "ECR", "POS", "OKC", "ÖKC", "FTDI", "CH340", "CP210", "PROLIFIC" };

    #endregion
    #region Win32 Native Bluetooth API P/Invoke

    /// <summary>
    /// Each BluetoothFindFirst* call that returns a non-zero find handle must be paired with its
    /// matching Close call; ScanBluetooth does this in finally blocks.
    /// </summary>
    [DllImport("BluetoothAPIs.dll", SetLastError = true)]
    private static extern IntPtr BluetoothFindFirstRadio(ref BLUETOOTH_FIND_RADIO_PARAMS pbtfrp, out IntPtr phRadio);

    [DllImport("BluetoothAPIs.dll")]
    private static extern bool BluetoothFindRadioClose(IntPtr hFind);

    [DllImport("BluetoothAPIs.dll", SetLastError = true)]
    private static extern uint BluetoothGetRadioInfo(IntPtr hRadio, ref BLUETOOTH_RADIO_INFO pRadioInfo);

    [DllImport("BluetoothAPIs.dll", SetLastError = true)]
    private static extern IntPtr BluetoothFindFirstDevice(ref BLUETOOTH_DEVICE_SEARCH_PARAMS pbtsp, ref BLUETOOTH_DEVICE_INFO pbtdi);

    [DllImport("BluetoothAPIs.dll", SetLastError = true)]
    private static extern bool BluetoothFindNextDevice(IntPtr hFind, ref BLUETOOTH_DEVICE_INFO pbtdi);

    [DllImport("BluetoothAPIs.dll")]
    private static extern bool BluetoothFindDeviceClose(IntPtr hFind);

    /// <summary>
    /// Used to release the radio handle returned through BluetoothFindFirstRadio's out parameter,
    /// which is separate from the find handle.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern bool CloseHandle(IntPtr hObject);

    #endregion

    #region Bağlantı Yardımcıları & Kanal Etiketleri

    /// <summary>
    /// POS Bağlantı tipini (Seri, Bluetooth, TcpIp / Wifi) normalize eder.
    /// </summary>
    public static string NormalizeBaglantiTuru(string tur)
    {
        // Null, empty or blank input falls back to serial, the same default as any unrecognised
        // text.
        if (string.IsNullOrWhiteSpace(tur))
            return "SeriPort";

        string t = tur.Trim().ToUpperInvariant();
        // Bluetooth keywords are tested before network keywords, so a value containing both, such
        // as "BT-TCP", becomes "Bluetooth"; "Wi-Fi" upper-cases to "WI-FI" and becomes "TcpIp",
        // while "USB" matches neither and stays "SeriPort".
        if (t.Contains("BT") || t.Contains("BLUE"))
            return "Bluetooth";
        if (t.Contains("TCP") || t.Contains("WIFI") || t.Contains("WI-FI") || t.Contains("AG") || t.Contains("AĞ") || t.Contains("LAN") || t.Contains("ETH"))
            return "TcpIp";

        return "SeriPort";
    }

    /// <summary>
    /// Returns the UI label for the configured channel; a simulation model takes precedence over
    /// whatever connection type is stored.
    /// </summary>
    public static string KanalEtiketiAl(SistemParametreleri p)
    {
        if (SimulasyonModuMu(p.PosModeli))
            return "TEST / SİMÜLASYON";

        switch (NormalizeBaglantiTuru(p.PosBaglantiTuru))
        {
            case "Bluetooth": return "BLUETOOTH (BT)";
            case "TcpIp": return "WI-FI / AĞ (TCP)";
            default: return "USB / SERİ (COM)";
        }
    }

    /// <summary>
    /// Builds a one-line description of the configured connection, applying the same fallbacks as
    /// OdemeTalebiGonderAsync (9600 baud, TCP port 5000) so the text matches what will actually be
    /// opened.
    /// </summary>
    public static string KisaBaglantiOzeti(SistemParametreleri p)
    {
        if (SimulasyonModuMu(p.PosModeli))
            return "Test / Simülasyon Modu (Gerçek cihaz bağlantısı gerekmez)";

        string tur = NormalizeBaglantiTuru(p.PosBaglantiTuru);
        int baud = p.PosBaudRate > 0 ? p.PosBaudRate : 9600;

        switch (tur)
        {
            case "TcpIp":
                string ip = (p.PosIpAdresi ?? "").Trim();
                int tcp = p.PosTcpPort > 0 ? p.PosTcpPort : 5000;
                return string.IsNullOrWhiteSpace(ip) ? "Wi-Fi / Ağ (TCP/IP): IP adresi ayarlanmadı" : $"Wi-Fi / Ağ (TCP/IP): {ip}:{tcp}";
            case "Bluetooth":
                string btAd = string.IsNullOrWhiteSpace(p.PosBluetoothCihazAdi) ? "Bluetooth Cihazı" : p.PosBluetoothCihazAdi.Trim();
                string btPort = (p.PosPortAdi ?? "").Trim().ToUpperInvariant();
                string btAdr = (p.PosBluetoothAdres ?? "").Trim();
                // A configured COM name wins over the MAC address, mirroring KanalAc, which tries
                // the Bluetooth SPP COM port before a direct RFCOMM socket.
                if (!string.IsNullOrWhiteSpace(btPort))
                    return $"Bluetooth (BT): {btAd} ({btPort}, {baud} Baud)";
                return string.IsNullOrWhiteSpace(btAdr) ? "Bluetooth (BT): Cihaz seçilmedi" : $"Bluetooth (BT): {btAd} ({btAdr})";
            default:
                string com = (p.PosPortAdi ?? "").Trim().ToUpperInvariant();
                return string.IsNullOrWhiteSpace(com) ? "USB / Seri (COM): Aktif port seçilmedi" : $"USB / Seri (COM): {com} ({baud} Baud)";
        }
    }

    /// <summary>
    /// Returns the system's serial port names trimmed, upper-cased, de-duplicated and ordered by
    /// their numeric part; any exception yields an empty array instead of propagating.
    /// </summary>
    public static string[] AktifPortlariAl()
    {
        try
        {
            string[] ham = SerialPort.GetPortNames();
            if (ham != null && ham.Length > 0)
            {
                return ham.Where(p => !string.IsNullOrWhiteSpace(p))
                          .Select(p => p.Trim().ToUpperInvariant())
                          .Distinct(StringComparer.OrdinalIgnoreCase)
                          .OrderBy(p =>
                          {
                              int num;
                              // Sort key is the first run of digits, so COM2 comes before COM10 (2
                              // < 10) rather than after it as plain text order would give; a name
                              // with no digits gets 999 and sorts last, ties broken by text.
                              return int.TryParse(Regex.Match(p, @"\d+").Value, out num) ? num : 999;
                          })
                          .ThenBy(p => p)
                          .ToArray();
            }
        }
        catch { }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Same result as AktifPortlariAl.
    /// </summary>
    public static string[] PortListesiAl()
    {
        return AktifPortlariAl();
    }

    /// <summary>
    /// Renders the low 48 bits as six colon-separated hex pairs, e.g. 0xA1B2C3D4E5F6 becomes
    /// "A1:B2:C3:D4:E5:F6"; X12 pads shorter values with leading zeros.
    /// </summary>
    private static string FormatBtMac(ulong addr)
    {
        string hex = addr.ToString("X12");
        return string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2)));
    }

    /// <summary>
    /// Upper-cases and drops every non-hex character, so "a1:b2-c3 d4e5f6" becomes "A1B2C3D4E5F6";
    /// used to compare MACs written in different separator styles.
    /// </summary>
    private static string CleanMacHex(string mac)
    {
        if (string.IsNullOrWhiteSpace(mac)) return "";
        return Regex.Replace(mac.ToUpperInvariant(), @"[^0-9A-F]", "");
    }

    /// <summary>
    /// Accepts only strings that reduce to exactly 12 hex digits after cleaning; on failure result
    /// is 0 and false is returned.
    /// </summary>
    private static bool TryParseMacAddress(string mac, out ulong result)
    {
        result = 0;
        var hex = CleanMacHex(mac);
        if (hex.Length != 12)
            return false;
        return ulong.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result);
    }

    /// <summary>
    /// True when the text contains any keyword from PosUreticiAnahtarlari after upper-casing; null
    /// or blank text is never a candidate.
    /// </summary>
    private static bool IsPosAdayiMetin(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return false;
        string u = text.ToUpperInvariant();
        return PosUreticiAnahtarlari.Any(k => u.Contains(k));
    }

    /// <summary>
    /// Per-COM-port metadata gathered from WMI, keyed by port name in GetWmiSerialDevices and later
    /// used to label COM entries and match Bluetooth devices to their SPP port.
    /// </summary>
    private sealed class WmiComMeta
    {
        public string ComPort { get; set; } = "";
        public string FriendlyName { get; set; } = "";
        public string Manufacturer { get; set; } = "";
        public string PnpDeviceId { get; set; } = "";
        public string Status { get; set; } = "";
        public bool IsBluetooth { get; set; }
        public string BtMac { get; set; } = "";
    }

    /// <summary>
    /// Builds a case-insensitive map from "COMn" to WMI metadata by running two WMI queries; any
    /// query that throws contributes nothing but does not stop the other.
    /// </summary>
    private static Dictionary<string, WmiComMeta> GetWmiSerialDevices()
    {
        var map = new Dictionary<string, WmiComMeta>(StringComparer.OrdinalIgnoreCase);
        // Runs one WQL query and adds entries for rows whose name or description contains a COM
        // port; portProp and descProp name the columns to search because the two WMI classes use
        // different property names.
        void MergeWmiQuery(string wql, string portProp, string descProp)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(wql))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        string nameVal = mo[portProp]?.ToString() ?? "";
                        string caption = mo[descProp]?.ToString() ?? nameVal;
                        string pnpId = mo["PNPDeviceID"]?.ToString() ?? "";
                        string manu = mo["Manufacturer"]?.ToString() ?? "";
                        // A missing Status is recorded as "OK".
                        string statusVal = mo["Status"]?.ToString() ?? "OK";

                        // The port name is taken from the name property first and the caption
                        // second, e.g. "USB Serial Device (COM7)" yields "COM7".
                        Match m = Regex.Match(nameVal, @"\b(COM\d+)\b", RegexOptions.IgnoreCase);
                        if (!m.Success)
                            m = Regex.Match(caption, @"\b(COM\d+)\b", RegexOptions.IgnoreCase);

                        if (m.Success)
                        {
                            string com = m.Groups[1].Value.ToUpperInvariant();
                            // A port counts as Bluetooth if its PnP id mentions the Bluetooth
                            // enumerator or its caption says "Bluetooth".
                            bool isBt = pnpId.Contains("BTHENUM", StringComparison.OrdinalIgnoreCase) || pnpId.StartsWith("BTH", StringComparison.OrdinalIgnoreCase) || caption.Contains("Bluetooth", StringComparison.OrdinalIgnoreCase);
                            string btMac = "";

                            if (isBt)
                            {
                                // The remote MAC is taken from a 12-hex-digit group that sits
                                // between "&" and "_" in the PnP id; if none is found, the first
                                // 12-hex-digit run anywhere in the id is used.
                                Match mac = Regex.Match(pnpId, @"&([0-9A-F]{12})_", RegexOptions.IgnoreCase);
                                if (!mac.Success) mac = Regex.Match(pnpId, @"([0-9A-F]{12})", RegexOptions.IgnoreCase);
                                if (mac.Success && ulong.TryParse(mac.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong addrVal))
                                {
                                    btMac = FormatBtMac(addrVal);
                                }
                            }

                            // Existing keys are not overwritten, so data from the first query
                            // (Win32_PnPEntity) takes precedence over Win32_SerialPort for the
                            // same port.
                            if (!map.ContainsKey(com))
                            {
                                // FriendlyName drops the "(COMn)" suffix, e.g. "USB Serial Device
                                // (COM7)" becomes "USB Serial Device".
                                map[com] = new WmiComMeta
                                {
                                    ComPort = com,
                                    FriendlyName = Regex.Replace(caption, @"\s*\(COM\d+\)", "", RegexOptions.IgnoreCase).Trim(),
                                    Manufacturer = manu,
                                    PnpDeviceId = pnpId,
                                    Status = statusVal,
                                    IsBluetooth = isBt,
                                    BtMac = btMac
                                };
                            }
                        }
                    }
                }
            }
            catch { }
        }

        // Query order matters because the first query to report a COM port owns its map entry.
        MergeWmiQuery("SELECT Name, Caption, Manufacturer, PNPDeviceID, Status FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'", "Name", "Caption");
        MergeWmiQuery("SELECT DeviceID, Description, PNPDeviceID, Status FROM Win32_SerialPort", "DeviceID", "Description");

        return map;
    }

    #endregion

    #region Bağlantı Tarama Motorları (Bluetooth & Ağ)

    /// <summary>
    /// Detects a Bluetooth adapter, then enumerates known and (in deep mode) nearby devices,
    /// linking each to a Bluetooth SPP COM port from comMetaMap by MAC; any exception is swallowed,
    /// so whatever was gathered before the failure is returned.
    /// </summary>
    private static (bool adaptorVar, string durumOzet, List<PosBaglantiCihazi> cihazlar) ScanBluetooth(bool derinTarama, Dictionary<string, WmiComMeta> comMetaMap, CancellationToken ct)
    {
        var cihazlar = new List<PosBaglantiCihazi>();
        bool adaptorVar = false;
        string durumOzet = "Bluetooth adaptörü algılanmadı";

        try
        {
            BLUETOOTH_FIND_RADIO_PARAMS radParams = new BLUETOOTH_FIND_RADIO_PARAMS { dwSize = (uint)Marshal.SizeOf<BLUETOOTH_FIND_RADIO_PARAMS>() };
            // A non-zero find handle means at least one local radio exists; radioHandle is then a
            // second handle that needs its own CloseHandle.
            IntPtr hFindRadio = BluetoothFindFirstRadio(ref radParams, out IntPtr radioHandle);

            if (hFindRadio != IntPtr.Zero)
            {
                adaptorVar = true;
                try
                {
                    BLUETOOTH_RADIO_INFO radInfo = new BLUETOOTH_RADIO_INFO { dwSize = (uint)Marshal.SizeOf<BLUETOOTH_RADIO_INFO>() };
                    // Zero is the Win32 success code; the radio's name and address are shown only
                    // when it returns that.
                    if (BluetoothGetRadioInfo(radioHandle, ref radInfo) == 0)
                    {
                        durumOzet = !string.IsNullOrWhiteSpace(radInfo.szName)
                            ? $"Hazır ({radInfo.szName.Trim()} • {FormatBtMac(radInfo.address)})"
                            : "Bluetooth adaptörü açık ve hazır";
                    }
                    else
                    {
                        durumOzet = "Bluetooth adaptörü açık ve hazır";
                    }
                }
                finally
                {
                    // Both handles are released even if reading radio info throws.
                    CloseHandle(radioHandle);
                    BluetoothFindRadioClose(hFindRadio);
                }
            }
            else
            {
                // With no radio from the Bluetooth API, WMI is asked for any Bluetooth-class or
                // BTH-service device; the first row is enough to mark an adapter present.
                using (var searcher = new ManagementObjectSearcher("SELECT Name, Status FROM Win32_PnPEntity WHERE PNPClass = 'Bluetooth' OR Service LIKE 'BTH%'"))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        adaptorVar = true;
                        string nm = mo["Name"]?.ToString() ?? "Bluetooth Adaptörü";
                        durumOzet = $"Hazır ({nm})";
                        break;
                    }
                }
            }

            if (adaptorVar && !ct.IsCancellationRequested)
            {
                // Remembered, authenticated, connected and unknown devices are all requested; a
                // live radio inquiry (slow, scaled by cTimeoutMultiplier) runs only when
                // derinTarama is set, and hRadio zero searches every radio.
                BLUETOOTH_DEVICE_SEARCH_PARAMS searchParams = new BLUETOOTH_DEVICE_SEARCH_PARAMS
                {
                    dwSize = (uint)Marshal.SizeOf<BLUETOOTH_DEVICE_SEARCH_PARAMS>(),
                    fReturnAuthenticated = true,
                    fReturnRemembered = true,
                    fReturnConnected = true,
                    fReturnUnknown = true,
                    fIssueInquiry = derinTarama,
                    cTimeoutMultiplier = 2,
                    hRadio = IntPtr.Zero
                };

                BLUETOOTH_DEVICE_INFO devInfo = new BLUETOOTH_DEVICE_INFO { dwSize = (uint)Marshal.SizeOf<BLUETOOTH_DEVICE_INFO>() };
                // The first device is written into devInfo by this call and later ones by
                // BluetoothFindNextDevice, hence the do-while that processes devInfo before
                // advancing.
                IntPtr devHandle = BluetoothFindFirstDevice(ref searchParams, ref devInfo);

                if (devHandle != IntPtr.Zero)
                {
                    var btBulunanMacler = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    try
                    {
                        do
                        {
                            if (ct.IsCancellationRequested) break;

                            string mac = FormatBtMac(devInfo.Address);
                            var cleanMac = CleanMacHex(mac);
                            // A MAC reported more than once is added only the first time, compared
                            // in cleaned hex form.
                            if (btBulunanMacler.Add(cleanMac))
                            {
                                // WMI'da aynı MAC ile eşleşen Bluetooth SPP COM portu
                                string eslesenCom = comMetaMap.Values
                                    .FirstOrDefault(m => m.IsBluetooth && !string.IsNullOrEmpty(m.BtMac) && CleanMacHex(m.BtMac) == cleanMac)?.ComPort ?? "";

                                string ad = string.IsNullOrWhiteSpace(devInfo.szName) ? $"Bluetooth Cihaz ({mac})" : devInfo.szName.Trim();
                                // Connected beats paired, which beats merely discovered, e.g. a
                                // remembered device that is not connected shows "Eşleşmiş".
                                string durum = devInfo.fConnected ? "● Bağlı" : (devInfo.fAuthenticated || devInfo.fRemembered) ? "● Eşleşmiş" : "● Yakında Algılandı";
                                string detay = string.IsNullOrEmpty(eslesenCom) ? "Bluetooth RFCOMM / SPP • Eşleştirip bağlanılabilir" : $"Bluetooth Seri Port Eşleşmesi: {eslesenCom}";

                                // A device is a POS candidate if its name contains a POS keyword
                                // or it has a matched COM port; with a COM match the address shows
                                // as "COMn • MAC" so both routes are visible.
                                cihazlar.Add(new PosBaglantiCihazi
                                {
                                    KanalKodu = "Bluetooth",
                                    KanalEtiketi = "Bluetooth (BT)",
                                    CihazAdi = ad,
                                    AdresVeyaPort = string.IsNullOrEmpty(eslesenCom) ? mac : $"{eslesenCom} • {mac}",
                                    ComPort = eslesenCom,
                                    BluetoothAdres = mac,
                                    Durum = durum,
                                    Detay = detay,
                                    PosAdayi = IsPosAdayiMetin(ad) || !string.IsNullOrEmpty(eslesenCom)
                                });
                            }
                        }
                        while (BluetoothFindNextDevice(devHandle, ref devInfo));
                    }
                    finally
                    {
                        // Closes the device search handle even when cancellation breaks out of the
                        // loop.
                        BluetoothFindDeviceClose(devHandle);
                    }
                }
            }
        }
        catch { }

        return (adaptorVar, durumOzet, cihazlar);
    }

    /// <summary>
    /// Runs "netsh wlan show interfaces" and returns the SSID and signal text of the connected
    /// interface, or two empty strings if the command cannot run, fails or reports no connection.
    /// </summary>
    private static (string ssid, string signal) GetActiveWifiInfo()
    {
        try
        {
            ProcessStartInfo psi = new ProcessStartInfo("netsh", "wlan show interfaces")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            using (Process p = Process.Start(psi))
            {
                if (p == null) return ("", "");
                // Output is read to the end before waiting so the child cannot block on a full
                // pipe; the wait is then capped at 1.5 s.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(1500);

                string ssid = "";
                string signal = "";
                bool connected = false;

                foreach (string line in output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Labels are matched in both English and Turkish; each matching line
                    // overwrites the previous value, so with several interfaces the last one
                    // listed wins.
                    Match stateMatch = Regex.Match(line, "^\\s*(?:State|Durum)\\s*:\\s*(.+)$", RegexOptions.IgnoreCase);
                    if (stateMatch.Success)
                    {
                        string state = stateMatch.Groups[1].Value.Trim();
                        connected = state.Contains("connected", StringComparison.OrdinalIgnoreCase) || state.Contains("bağlı", StringComparison.OrdinalIgnoreCase);
                    }
                    // The pattern requires "SSID" right after leading spaces, so "BSSID" lines do
                    // not overwrite the network name.
                    Match ssidMatch = Regex.Match(line, "^\\s*SSID\\s*:\\s*(.+)$", RegexOptions.IgnoreCase);
                    if (ssidMatch.Success) ssid = ssidMatch.Groups[1].Value.Trim();

                    Match signalMatch = Regex.Match(line, "^\\s*(?:Signal|Sinyal)\\s*:\\s*(.+)$", RegexOptions.IgnoreCase);
                    if (signalMatch.Success) signal = signalMatch.Groups[1].Value.Trim();
                }
                // SSID and signal are returned only when a state line set connected to true.
                return connected ? (ssid, signal) : ("", "");
            }
        }
        catch
        {
            return ("", "");
        }
    }

    /// <summary>
    /// Parses "arp -a" output into (IP, MAC) pairs for dynamic entries, which serve as the
    /// candidate hosts for TCP probing; failures return whatever was collected.
    /// </summary>
    private static List<(string ip, string mac)> GetDynamicArpNeighbors()
    {
        var list = new List<(string ip, string mac)>();
        try
        {
            ProcessStartInfo psi = new ProcessStartInfo("arp", "-a")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process p = Process.Start(psi))
            {
                if (p == null) return list;
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(1500);

                foreach (string line in output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Match m = Regex.Match(line, @"^\s*(\d+\.\d+\.\d+\.\d+)\s+([0-9a-fA-F\-]{17})\s+(\S+)");
                    if (m.Success)
                    {
                        string ip = m.Groups[1].Value;
                        string mac = m.Groups[2].Value.ToUpperInvariant();
                        string type = m.Groups[3].Value.ToLowerInvariant();

                        // Broadcast MAC, addresses ending in .255, multicast/reserved ranges
                        // (first octet 224 or more) and loopback are skipped, as are static
                        // entries; "dinamik" covers Turkish-localised output.
                        if (mac != "FF-FF-FF-FF-FF-FF" && !ip.EndsWith(".255"))
                        {
                            if (IPAddress.TryParse(ip, out IPAddress addr))
                            {
                                byte first = addr.GetAddressBytes()[0];
                                if (first < 224 && first != 127)
                                {
                                    if (type.Contains("dynamic") || type.Contains("dinamik"))
                                    {
                                        list.Add((ip, mac));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch { }
        return list;
    }

    /// <summary>
    /// Returns true when a TCP connection to ip:port completes within timeoutMs; a timeout, caller
    /// cancellation or connection error all give false.
    /// </summary>
    private static async Task<bool> ProbeTcpPortAsync(string ip, int port, int timeoutMs, CancellationToken ct)
    {
        try
        {
            using (TcpClient client = new TcpClient())
            using (CancellationTokenSource timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct))
            {
                timeoutCts.CancelAfter(timeoutMs);
                // Whichever finishes first ends the wait: the connect, or the delay that is
                // cancelled after timeoutMs or by ct; Connected then tells which happened.
                await Task.WhenAny(client.ConnectAsync(ip, port), Task.Delay(-1, timeoutCts.Token));
                return client.Connected;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Reports whether any IPv4 network is up, a Wi-Fi/LAN summary, the SSID and local IP, and
    /// device entries for open POS-like TCP ports and for ARP neighbours that had none open.
    /// </summary>
    private static async Task<(bool agAktif, string wifiOzet, string ssid, string localIp, List<PosBaglantiCihazi> cihazlar)> ScanNetworkAsync(bool derinTarama, string ekTestIp, int ekTestTcpPort, CancellationToken ct)
    {
        var list = new List<PosBaglantiCihazi>();
        bool agAktif = false;
        string ssid = "";
        string signal = "";
        string activeLocalIp = "";

        var activeInterfaces = new List<(string name, string ip, IPAddress mask, bool isWifi)>();
        try
        {
            var wifiBilgi = GetActiveWifiInfo();
            ssid = wifiBilgi.ssid;
            signal = wifiBilgi.signal;

            // Only interfaces that are up and are neither loopback nor tunnel adapters are
            // considered.
            var interfaces = NetworkInterface.GetAllNetworkInterfaces()
                                            .Where(ni => ni.OperationalStatus == OperationalStatus.Up &&
                                                        ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                                                        ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
            foreach (var ni in interfaces)
            {
                foreach (var addr in ni.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        string ip = addr.Address.ToString();
                        // 169.254.x.x link-local addresses are skipped because they mean no DHCP
                        // lease was obtained.
                        if (!ip.StartsWith("169.254."))
                        {
                            bool isW = ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || ni.Name.Contains("Wi-Fi", StringComparison.OrdinalIgnoreCase);
                            activeInterfaces.Add((ni.Description, ip, addr.IPv4Mask, isW));
                        }
                    }
                }
            }
        }
        catch { }

        string wifiOzet = "Aktif Wi-Fi veya yerel ağ bağlantısı yok";
        if (activeInterfaces.Count > 0)
        {
            agAktif = true;
            // A Wi-Fi interface is preferred for the local IP; FirstOrDefault on the tuple list
            // yields a default tuple with a null ip when none is Wi-Fi, which triggers the
            // fallback to the first interface.
            var selected = activeInterfaces.FirstOrDefault(x => x.isWifi);
            if (string.IsNullOrEmpty(selected.ip)) selected = activeInterfaces[0];
            activeLocalIp = selected.ip;

            if (!string.IsNullOrWhiteSpace(ssid))
            {
                string sigStr = string.IsNullOrWhiteSpace(signal) ? "" : " (" + signal + ")";
                wifiOzet = $"Wi-Fi Bağlı: {ssid}{sigStr} • Yerel IP: {activeLocalIp}";
            }
            else
            {
                if (selected.isWifi)
                    wifiOzet = "Wi-Fi Aktif • Yerel IP: " + activeLocalIp;
                else
                    wifiOzet = "Ethernet / LAN Aktif • Yerel IP: " + activeLocalIp;
            }
        }

        // Without an active interface no ARP lookup or probing is done.
        if (!agAktif)
        {
            return (false, wifiOzet, "", "", list);
        }

        var arpHosts = GetDynamicArpNeighbors();
        // If ARP lists the same IP more than once, the first MAC is kept.
        var arpMacMap = arpHosts.GroupBy(x => x.ip, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First().mac, StringComparer.OrdinalIgnoreCase);

        // The caller's extra port, when positive and not already listed, is tried first for every
        // host.
        var portlarToTest = new List<int>(YayginPosTcpPortlari);
        if (ekTestTcpPort > 0 && !portlarToTest.Contains(ekTestTcpPort))
            portlarToTest.Insert(0, ekTestTcpPort);

        // Candidate hosts are the ARP neighbours plus the caller's extra IP if it parses as an
        // address.
        var candidateIps = new HashSet<string>(arpHosts.Select(x => x.ip), StringComparer.OrdinalIgnoreCase);
        if (!string.IsNullOrWhiteSpace(ekTestIp) && IPAddress.TryParse(ekTestIp.Trim(), out _))
            candidateIps.Add(ekTestIp.Trim());

        var openEndpoints = new List<(string ip, int port)>();
        object openLock = new object();

        if (candidateIps.Count > 0 && !ct.IsCancellationRequested)
        {
            // At most 48 probes run at once, each with a 220 ms timeout.
            using (var sem = new SemaphoreSlim(48))
            {
                var tasks = new List<Task>();
                foreach (string ip in candidateIps)
                {
                    foreach (int port in portlarToTest)
                    {
                        if (ct.IsCancellationRequested) break;

                        // Each foreach iteration gets its own ip and port variables, so the
                        // lambdas capture the right pair; if ct is cancelled, WaitAsync throws and
                        // the task ends faulted or cancelled.
                        tasks.Add(Task.Run(async () =>
                        {
                            await sem.WaitAsync(ct);
                            try
                            {
                                bool open = await ProbeTcpPortAsync(ip, port, 220, ct);
                                if (open)
                                {
                                    lock (openLock) { openEndpoints.Add((ip, port)); }
                                }
                            }
                            finally { sem.Release(); }
                        }, ct));
                    }
                }

                // Cancellation or probe errors surfacing from WhenAll are swallowed so the
                // endpoints already found are still reported.
                try { await Task.WhenAll(tasks); } catch { }
            }
        }

        // The deep sweep runs only in deep mode and only when a local IPv4 address was selected.
        if (derinTarama && !ct.IsCancellationRequested && IPAddress.TryParse(activeLocalIp, out IPAddress localAddr))
        {
            byte[] bytes = localAddr.GetAddressBytes();
            string prefix = $"{bytes[0]}.{bytes[1]}.{bytes[2]}.";
            var subnetIps = Enumerable.Range(1, 254).Select(i => prefix + i.ToString())
                                      .Where(ip => ip != activeLocalIp && !candidateIps.Contains(ip))
                                      .ToList();

            var portlarSubnet = new List<int>(HizliSubnetPosPortlari);
            if (ekTestTcpPort > 0 && !portlarSubnet.Contains(ekTestTcpPort))
                portlarSubnet.Insert(0, ekTestTcpPort);

            // Up to 100 concurrent probes with a shorter 160 ms timeout, since this pass can
            // create 254 × 5 tasks.
            using (var sem = new SemaphoreSlim(100))
            {
                var tasks = new List<Task>();
                foreach (string ip in subnetIps)
                {
                    foreach (int port in portlarSubnet)
                    {
                        if (ct.IsCancellationRequested) break;

                        tasks.Add(Task.Run(async () =>
                        {
                            await sem.WaitAsync(ct);
                            try
                            {
                                bool open = await ProbeTcpPortAsync(ip, port, 160, ct);
                                if (open)
                                {
                                    lock (openLock) { openEndpoints.Add((ip, port)); }
                                }
                            }
                            finally { sem.Release(); }
                        }, ct));
                    }
                }

                try { await Task.WhenAll(tasks); } catch { }
            }
        }

        var uniqueIpsOpen = new HashSet<string>(openEndpoints.Select(e => e.ip), StringComparer.OrdinalIgnoreCase);
        // One entry per open ip:port, ordered by IP text then port, so a host with two open ports
        // appears twice.
        foreach (var ep in openEndpoints.OrderBy(e => e.ip).ThenBy(e => e.port))
        {
            string macInfo = arpMacMap.TryGetValue(ep.ip, out string mac) ? " • MAC: " + mac : "";
            list.Add(new PosBaglantiCihazi
            {
                KanalKodu = "TcpIp",
                KanalEtiketi = "Wi-Fi / Ağ (TCP POS)",
                CihazAdi = $"Ağ POS / Terminal ({ep.ip})",
                AdresVeyaPort = $"{ep.ip}:{ep.port}",
                IpAdresi = ep.ip,
                TcpPort = ep.port,
                Durum = "● POS Portu Açık",
                Detay = $"TCP:{ep.port} yanıt veriyor{macInfo}",
                PosAdayi = true
            });
        }

        // ARP hosts with no open port are listed as non-candidates and preset to the caller's
        // extra port or 5000, so they can be selected and tested later.
        int defaultPort = ekTestTcpPort > 0 ? ekTestTcpPort : 5000;
        foreach (var host in arpHosts)
        {
            if (!uniqueIpsOpen.Contains(host.ip))
            {
                list.Add(new PosBaglantiCihazi
                {
                    KanalKodu = "TcpIp",
                    KanalEtiketi = "Wi-Fi / Ağ Cihazı",
                    CihazAdi = $"Yerel Ağ Cihazı ({host.ip})",
                    AdresVeyaPort = host.ip,
                    IpAdresi = host.ip,
                    TcpPort = defaultPort,
                    Durum = "● Ağda Çevrimiçi",
                    Detay = $"MAC: {host.mac} • Hedef Port: {defaultPort} (Seçip IP/Port ile test edilebilir)",
                    PosAdayi = false
                });
            }
        }

        return (agAktif, wifiOzet, ssid, activeLocalIp, list);
    }

    /// <summary>
    /// Runs the full discovery on a worker thread and returns one PosTaramaSonucu with COM,
    /// Bluetooth and network summaries plus a merged device list; the Bluetooth scan finishes
    /// before the network scan starts.
    /// </summary>
    public static async Task<PosTaramaSonucu> AktifBaglantilariTaraAsync(bool derinTarama = false, string ekTestIp = null, int ekTestTcpPort = 0, CancellationToken ct = default)
    {
        return await Task.Run(async () =>
        {
            PosTaramaSonucu sonuc = new PosTaramaSonucu();

            var comPortlar = AktifPortlariAl().ToList();
            sonuc.ComPortlar = comPortlar;

            var wmiComMap = GetWmiSerialDevices();

            // WMI metadata is gathered first because ScanBluetooth needs it to match devices to
            // their SPP COM ports.
            var btSonuc = ScanBluetooth(derinTarama, wmiComMap, ct);
            var netSonuc = await ScanNetworkAsync(derinTarama, ekTestIp, ekTestTcpPort, ct);

            sonuc.BluetoothAdaptoruVar = btSonuc.adaptorVar;
            sonuc.BluetoothOzet = btSonuc.durumOzet;
            sonuc.WifiVeyaAgAktif = netSonuc.agAktif;
            sonuc.WifiOzet = netSonuc.wifiOzet;
            sonuc.AktifWifiSsid = netSonuc.ssid;
            sonuc.AktifYerelIp = netSonuc.localIp;

            sonuc.ComOzet = comPortlar.Count > 0
                ? $"{comPortlar.Count} aktif COM portu ({string.Join(", ", comPortlar)})"
                : "Takılı aktif COM/USB seri portu algılanmadı";

            var tumCihazlar = new List<PosBaglantiCihazi>();
            // COM ports already represented by a Bluetooth device entry are left out of the serial
            // list to avoid listing the same port twice.
            var btComSet = new HashSet<string>(btSonuc.cihazlar.Where(x => !string.IsNullOrEmpty(x.ComPort)).Select(x => x.ComPort), StringComparer.OrdinalIgnoreCase);

            foreach (string com in comPortlar)
            {
                if (!btComSet.Contains(com))
                {
                    // A port missing from WMI leaves meta null, so every later use goes through ?.
                    // and falls back to a generic name.
                    wmiComMap.TryGetValue(com, out WmiComMeta meta);
                    bool isMetaBt = meta?.IsBluetooth ?? false;
                    string friendly = !string.IsNullOrWhiteSpace(meta?.FriendlyName) ? meta.FriendlyName : "Seri Bağlantı Noktası (" + com + ")";
                    string manu = string.IsNullOrWhiteSpace(meta?.Manufacturer) ? "" : " • Üretici: " + meta.Manufacturer;
                    bool isPosAday = IsPosAdayiMetin(friendly) || IsPosAdayiMetin(meta?.Manufacturer);

                    tumCihazlar.Add(new PosBaglantiCihazi
                    {
                        KanalKodu = isMetaBt ? "Bluetooth" : "SeriPort",
                        KanalEtiketi = isMetaBt ? "Bluetooth (SPP COM)" : "USB / Seri (COM)",
                        CihazAdi = friendly,
                        AdresVeyaPort = com,
                        ComPort = com,
                        BluetoothAdres = meta?.BtMac ?? "",
                        Durum = isPosAday ? "● POS Adayı / Aktif" : "● Aktif Port",
                        Detay = "Port: " + com + manu,
                        PosAdayi = isPosAday
                    });
                }
            }

            tumCihazlar.AddRange(btSonuc.cihazlar);
            tumCihazlar.AddRange(netSonuc.cihazlar);

            // POS candidates first, then serial, Bluetooth and network entries in that order, then
            // by device name.
            sonuc.Cihazlar = tumCihazlar
                .OrderByDescending(c => c.PosAdayi)
                .ThenBy(c => c.KanalKodu == "SeriPort" ? 0 : (c.KanalKodu == "Bluetooth" ? 1 : 2))
                .ThenBy(c => c.CihazAdi)
                .ToList();

            return sonuc;
        }, ct);
    }

    #endregion

    #region Simülasyon & Yanıt Analizi

    /// <summary>
    /// A model name counts as simulation when it contains "Simülasyon" or the unaccented
    /// "Simulasyon", compared case-insensitively.
    /// </summary>
    public static bool SimulasyonModuMu(string posModeli)
    {
        if (string.IsNullOrWhiteSpace(posModeli))
            return false;
        return posModeli.IndexOf("Simülasyon", StringComparison.OrdinalIgnoreCase) >= 0 ||
               posModeli.IndexOf("Simulasyon", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// XOR of count bytes starting at startIndex; callers must keep startIndex + count within the
    /// array, e.g. XOR of 0x41 and 0x42 is 0x03.
    /// </summary>
    private static byte HesaplaLrc(byte[] data, int startIndex, int count)
    {
        byte lrc = 0;
        for (int i = startIndex; i < startIndex + count; i++)
        {
            lrc ^= data[i];
        }
        return lrc;
    }

    /// <summary>
    /// Sends ENQ up to denemeSayisi times and polls for a reply for beklemeMs after each; returns
    /// true on the first non-empty reply that is not a refusal, and sets nakGeldi when the reply
    /// contains NAK, "ERR" or "BUSY".
    /// </summary>
    private static bool CihazElSikismaKontrolu(IPosKanalIletisim kanal, int denemeSayisi, int beklemeMs, CancellationToken ct, out byte ilkYanitByte, out string hamYanit, out bool nakGeldi)
    {
        ilkYanitByte = 0;
        hamYanit = "";
        nakGeldi = false;

        byte[] enqGonder = new byte[] { ENQ };

        for (int deneme = 1; deneme <= denemeSayisi; deneme++)
        {
            if (ct.IsCancellationRequested) return false;

            try
            {
                // Stale input is discarded before each ENQ so a leftover byte from an earlier
                // exchange is not taken as the answer.
                kanal.TemizleGirisTamponu();
                kanal.Yaz(enqGonder, 0, 1);
            }
            catch
            {
                return false;
            }

            int bekleme = 0;
            // Polls every 50 ms, so 650 ms allows 13 checks per attempt; with 3 attempts a silent
            // device costs about 1.95 s before false is returned.
            while (bekleme < beklemeMs)
            {
                if (ct.IsCancellationRequested) return false;
                Thread.Sleep(50);
                bekleme += 50;

                int available;
                try { available = kanal.OkunabilirByteSayisi(); }
                catch { return false; }

                if (available > 0)
                {
                    byte[] buffer = new byte[available];
                    int read = kanal.Oku(buffer, 0, buffer.Length);
                    if (read > 0)
                    {
                        ilkYanitByte = buffer[0];
                        hamYanit = Encoding.ASCII.GetString(buffer, 0, read);

                        // A refusal stops further attempts at once and reports failure with
                        // nakGeldi set.
                        if (buffer.Contains(NAK) || hamYanit.IndexOf("ERR", StringComparison.OrdinalIgnoreCase) >= 0 || hamYanit.IndexOf("BUSY", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            nakGeldi = true;
                            return false;
                        }

                        // Because read > 0 is part of the condition, any non-empty reply that
                        // passed the refusal check counts as a successful handshake, not just ACK
                        // or STX.
                        if (buffer.Contains(ACK) || buffer.Contains(STX) || read > 0) 
                        {
                            return true;
                        }
                    }
                }
            }
        }

        // Reached when every attempt timed out without data.
        return false;
    }

    #endregion

    #region Cihaz Test & Ödeme Protokol İletişimi

    /// <summary>
    /// Opens the channel for the given connection type and returns either the open channel with a
    /// null error, or a null channel with a PosSonuc describing why; constructor exceptions are
    /// turned into that error.
    /// </summary>
    private static (IPosKanalIletisim kanal, PosSonuc hata) KanalAc(string baglantiTuru, string portAdi, int baudRate, string ipAdresi, int tcpPort, string btAdres, string btAdi)
    {
        string tur = NormalizeBaglantiTuru(baglantiTuru);

        if (tur == "TcpIp")
        {
            string ip = (ipAdresi ?? "").Trim();
            int tp = tcpPort > 0 ? tcpPort : 5000;
            // The IP must parse as an address; the TCP port falls back to 5000 when not positive.
            if (string.IsNullOrWhiteSpace(ip) || !IPAddress.TryParse(ip, out _))
            {
                return (null, new PosSonuc
                {
                    Basarili = false,
                    CihazBulunamadi = true,
                    Mesaj = "Geçerli bir Wi-Fi / Ağ POS IP adresi girilmedi!\nLütfen POS Parametreleri ekranından cihaz IP ve TCP portunu tanımlayınız."
                });
            }

            try
            {
                return (new TcpIpPosKanal(ip, tp), null);
            }
            catch (Exception ex)
            {
                return (null, new PosSonuc
                {
                    Basarili = false,
                    CihazBulunamadi = true,
                    Mesaj = $"Ağ POS cihazına bağlanılamadı ({ip}:{tp})!\nDetay: {ex.Message}\nPOS cihazının Wi-Fi/Ethernet bağlantısını ve ECR TCP dinleme portunu kontrol ediniz."
                });
            }
        }

        if (tur == "Bluetooth")
        {
            string com = (portAdi ?? "").Trim().ToUpperInvariant();
            string cihazAdi = string.IsNullOrWhiteSpace(btAdi) ? "Bluetooth POS" : btAdi.Trim();

            // For Bluetooth, a configured COM port that currently exists is opened as a serial
            // port first; otherwise the MAC is used for a direct RFCOMM socket.
            if (!string.IsNullOrWhiteSpace(com) && AktifPortlariAl().Any(p => string.Equals(p, com, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    return (new SeriPortKanal(com, baudRate, cihazAdi + " (" + com + ")"), null);
                }
                catch (Exception ex)
                {
                    return (null, new PosSonuc
                    {
                        Basarili = false,
                        CihazBulunamadi = true,
                        Mesaj = "Bluetooth SPP portu (" + com + ") açılamadı!\nDetay: " + ex.Message
                    });
                }
            }

            // The MAC path needs an address that reduces to 12 hex digits.
            if (!string.IsNullOrWhiteSpace(btAdres) && TryParseMacAddress(btAdres, out ulong addr))
            {
                try
                {
                    return (new BluetoothRfcommKanal(btAdres, cihazAdi), null);
                }
                catch (Exception ex)
                {
                    return (null, new PosSonuc
                    {
                        Basarili = false,
                        CihazBulunamadi = true,
                        Mesaj = $"Bluetooth POS bağlantısı kurulamadı ({cihazAdi} - {btAdres})!\nDetay: {ex.Message}"
                    });
                }
            }

            // Neither a usable COM port nor a valid MAC was given.
            return (null, new PosSonuc
            {
                Basarili = false,
                CihazBulunamadi = true,
                Mesaj = "Bluetooth POS cihazı veya eşleşmiş seri portu seçilmedi!\nLütfen Windows Bluetooth ayarlarından cihazı eşleştirip Ayarlar > POS Terminali ekranından taratınız."
            });
        }

        string seriPort = (portAdi ?? "").Trim().ToUpperInvariant();
        var aktifPortlar = AktifPortlariAl();

        if (string.IsNullOrWhiteSpace(seriPort))
        {
            string bilgi = aktifPortlar.Length > 0 ? "Sistemde algılanan aktif portlar: " + string.Join(", ", aktifPortlar) : "Bilgisayara şu an takılı hiçbir COM / USB seri portu algılanmadı.";
            return (null, new PosSonuc
            {
                Basarili = false,
                CihazBulunamadi = true,
                Mesaj = "Aktif bir COM port seçilmedi!\n\n" + bilgi + "\nLütfen POS Parametreleri ekranından bağlantıları tarayıp seçiniz."
            });
        }

        // The serial port must be in the current port list, so an unplugged cable is reported with
        // the list of ports actually present instead of an open error.
        bool portVar = aktifPortlar.Any(p => string.Equals(p, seriPort, StringComparison.OrdinalIgnoreCase));
        if (!portVar)
        {
            string bilgi = aktifPortlar.Length > 0 ? "Algılanan aktif portlar: " + string.Join(", ", aktifPortlar) : "Bilgisayara şu an takılı hiçbir seri (COM) / USB POS kablosu algılanmadı.";
            return (null, new PosSonuc
            {
                Basarili = false,
                CihazBulunamadi = true,
                Mesaj = $"POS Cihazı Bulunamadı! ('{seriPort}' portu sistemde yok)\n{bilgi}\nLütfen kabloyu ve POS Parametreleri'ni kontrol ediniz."
            });
        }

        try
        {
            return (new SeriPortKanal(seriPort, baudRate, seriPort), null);
        }
        catch (Exception ex)
        {
            return (null, new PosSonuc
            {
                Basarili = false,
                CihazBulunamadi = true,
                Mesaj = $"POS portuna ({seriPort}) erişilemedi!\nDetay: {ex.Message}\nPort başka bir program tarafından kullanılıyor olabilir."
            });
        }
    }

    /// <summary>
    /// Tests the given port and baud rate while taking the connection type, IP, TCP port and
    /// Bluetooth settings from the current system parameters.
    /// </summary>
    public static async Task<PosSonuc> TestBaglantiAsync(string portAdi, int baudRate, string posModeli = null)
    {
        var p = SistemParametreleri.Guncel;
        return await TestBaglantiAsync(p.PosBaglantiTuru, portAdi, baudRate, p.PosIpAdresi, p.PosTcpPort, p.PosBluetoothAdres, p.PosBluetoothCihazAdi, posModeli);
    }

    /// <summary>
    /// Opens the channel, performs the ENQ handshake and reports found, busy or silent without
    /// sending any payment data; the channel is disposed before returning.
    /// </summary>
    public static async Task<PosSonuc> TestBaglantiAsync(string baglantiTuru, string portAdi, int baudRate, string ipAdresi, int tcpPort, string btAdres, string btAdi, string posModeli = null)
    {
        return await Task.Run(() =>
        {
            string aktifModel = string.IsNullOrWhiteSpace(posModeli) ? SistemParametreleri.Guncel.PosModeli : posModeli;

            if (SimulasyonModuMu(aktifModel))
            {
                return new PosSonuc
                {
                    Basarili = true,
                    Mesaj = "Seçili model 'Simülasyon / Test Modu' olarak ayarlı.\nGerçek POS cihazı olmadan sadece yazılım akışı test edilir."
                };
            }

            var (kanal, hata) = KanalAc(baglantiTuru, portAdi, baudRate, ipAdresi, tcpPort, btAdres, btAdi);
            // The fallback error covers a null channel returned together with a null error.
            if (hata != null || kanal == null)
                return hata ?? new PosSonuc { Basarili = false, CihazBulunamadi = true, Mesaj = "POS kanalı açılamadı." };

            using (kanal)
            {
                // Three ENQ attempts of 650 ms each, with no cancellation possible.
                bool ackVar = CihazElSikismaKontrolu(kanal, 3, 650, CancellationToken.None, out byte ilkByte, out string rawYanit, out bool nakGeldi);

                if (nakGeldi)
                {
                    return new PosSonuc
                    {
                        Basarili = false,
                        Mesaj = $"'{kanal.KanalTanimi}' üzerindeki cihaz meşgul veya bağlantıyı reddetti (NAK - 0x{ilkByte:X2}).\nLütfen POS ekranını kontrol ediniz."
                    };
                }

                if (!ackVar)
                {
                    return new PosSonuc
                    {
                        Basarili = false,
                        CihazBulunamadi = true,
                        Mesaj = "'" + kanal.KanalTanimi + "' bağlantısı açıldı ancak POS terminalinden GMP-3/ECR el sıkışma yanıtı alınamadı!\n\n" +
                                "• Seçili port/adres başka bir cihaza ait olabilir,\n" +
                                "• POS kapalı veya kapsama alanı/kablo bağlantısı kopuk olabilir,\n" +
                                "• POS menüsünde 'Harici Kasa / ECR Bağlantısı' kapalı olabilir."
                    };
                }

                return new PosSonuc
                {
                    Basarili = true,
                    Mesaj = $"POS cihazı bulundu ve iletişime hazır!\nBağlantı: {kanal.KanalTanimi} | Cihaz Yanıtı: 0x{ilkByte:X2}"
                };
            }
        });
    }

    /// <summary>
    /// Adapter for callers that only want message text: the stage argument is dropped and a null
    /// callback stays null.
    /// </summary>
    public static Task<PosSonuc> OdemeTalebiGonderAsync(decimal tutar, Action<string> durumBildir = null, CancellationToken ct = default, bool entegrasyonKontrolEt = true)
    {
        return OdemeTalebiGonderAsync(tutar, durumBildir == null ? (Action<PosIslemAsama, string>)null : (_, msg) => durumBildir(msg), ct, entegrasyonKontrolEt);
    }

    /// <summary>
    /// Sends a sale for tutar to the configured terminal and waits for approval, reporting progress
    /// through asamaBildir; returns a failed PosSonuc for validation, connection, refusal,
    /// cancellation and timeout cases.
    /// </summary>
    public static async Task<PosSonuc> OdemeTalebiGonderAsync(decimal tutar, Action<PosIslemAsama, string> asamaBildir = null, CancellationToken ct = default, bool entegrasyonKontrolEt = true)
    {
        // Zero or negative amounts are rejected before any parameters or devices are touched.
        if (tutar <= 0)
        {
            return new PosSonuc { Basarili = false, Mesaj = "POS cihazına gönderilecek tutar 0'dan büyük olmalıdır." };
        }

        var param = SistemParametreleri.Guncel;
        // With integration disabled the call reports success without contacting a device; callers
        // can pass entegrasyonKontrolEt = false to bypass this check.
        if (entegrasyonKontrolEt && !param.PosEntegrasyonuAktif)
        {
            return new PosSonuc { Basarili = true, Mesaj = "Entegrasyon kapalı, manuel onaylandı." };
        }

        string baglantiTuru = NormalizeBaglantiTuru(param.PosBaglantiTuru);
        string portAdi = (param.PosPortAdi ?? "").Trim().ToUpperInvariant();
        int baudRate = param.PosBaudRate > 0 ? param.PosBaudRate : 9600;
        string ipAdresi = (param.PosIpAdresi ?? "").Trim();
        int tcpPort = param.PosTcpPort > 0 ? param.PosTcpPort : 5000;
        string btAdres = (param.PosBluetoothAdres ?? "").Trim();
        string btAdi = (param.PosBluetoothCihazAdi ?? "").Trim();
        // The reply wait lasts at least 10 seconds, even if a smaller or zero value is configured.
        int zamanAsimi = Math.Max(10, param.PosZamanAsimiSaniye);
        string posModeli = string.IsNullOrWhiteSpace(param.PosModeli) ? "Standart POS (GMP-3)" : param.PosModeli;

        // Task.Run receives ct, so a token already cancelled before the work starts makes the
        // returned task cancelled instead of yielding a PosSonuc.
        return await Task.Run(() =>
        {
            if (SimulasyonModuMu(posModeli))
            {
                asamaBildir?.Invoke(PosIslemAsama.ElSikisma, $"Simülasyon modu aktif — test paketi hazırlanıyor ({tutar:N2} ₺)...");
                // The simulation takes about 550 ms plus 8 × 180 ms and checks cancellation
                // between steps; approval code and reference are generated locally.
                Thread.Sleep(550);
                if (ct.IsCancellationRequested)
                    return new PosSonuc { Basarili = false, Mesaj = "POS test işlemi kullanıcı tarafından iptal edildi." };

                asamaBildir?.Invoke(PosIslemAsama.KartBekleniyor, $"Test terminali üzerinde {tutar:N2} ₺ onay simülasyonu yürütülüyor...");
                for (int i = 0; i < 8; i++)
                {
                    if (ct.IsCancellationRequested)
                        return new PosSonuc { Basarili = false, Mesaj = "POS test işlemi kullanıcı tarafından iptal edildi." };
                    Thread.Sleep(180);
                }

                return new PosSonuc
                {
                    Basarili = true,
                    Mesaj = "Test Ödemesi Onaylandı (Simülasyon Modu)",
                    OnayKodu = "SIM" + new Random().Next(100, 999).ToString(),
                    ReferansNo = "SIM-" + DateTime.Now.ToString("yyyyMMddHHmmss")
                };
            }

            asamaBildir?.Invoke(PosIslemAsama.PortKontrol, "Bağlantı denetleniyor: " + KisaBaglantiOzeti(param));

            // Short cancellable pause (4 × 80 ms) before opening the channel.
            for (int hazirlik = 0; hazirlik < 4; hazirlik++)
            {
                if (ct.IsCancellationRequested)
                    return new PosSonuc { Basarili = false, Mesaj = "İşlem kullanıcı tarafından iptal edildi." };
                Thread.Sleep(80);
            }

            // Connection errors are logged here and returned unchanged to the caller.
            var (kanal, hata) = KanalAc(baglantiTuru, portAdi, baudRate, ipAdresi, tcpPort, btAdres, btAdi);
            if (hata != null || kanal == null)
            {
                var h = hata ?? new PosSonuc { Basarili = false, CihazBulunamadi = true, Mesaj = "POS bağlantısı açılamadı." };
                Logger.Kaydet("POS", "Hata", h.Mesaj);
                return h;
            }

            using (kanal)
            {
                asamaBildir?.Invoke(PosIslemAsama.ElSikisma, kanal.KanalTanimi + " açıldı, '" + posModeli + "' cihazından el sıkışma yanıtı bekleniyor...");
                // Three ENQ attempts of 750 ms each, cancellable through ct.
                bool ackVar = CihazElSikismaKontrolu(kanal, 3, 750, ct, out byte elsikismaByte, out string elsikismaHam, out bool nakGeldi);

                if (ct.IsCancellationRequested)
                    return new PosSonuc { Basarili = false, Mesaj = "Kullanıcı tarafından POS işlemi iptal edildi." };

                if (nakGeldi)
                {
                    Logger.Kaydet("POS", "Uyarı", $"POS cihazı ({kanal.KanalTanimi}) NAK/Meşgul yanıtı döndü (0x{elsikismaByte:X2}).");
                    return new PosSonuc
                    {
                        Basarili = false,
                        Mesaj = $"POS cihazı meşgul veya işlemi kabul etmedi (Kod: 0x{elsikismaByte:X2}).\nLütfen POS ekranındaki açık işlemi tamamlayıp tekrar deneyin."
                    };
                }

                if (!ackVar)
                {
                    Logger.Kaydet("POS", "Hata", "'" + kanal.KanalTanimi + "' üzerinden POS el sıkışma yanıtı alınamadı.");
                    return new PosSonuc
                    {
                        Basarili = false,
                        CihazBulunamadi = true,
                        Mesaj = $"POS cihazından yanıt alınamadı! ({kanal.KanalTanimi})\nAçık bir '{posModeli}' terminali tespit edilemedi. Bağlantıyı ve POS ECR ayarını kontrol ediniz."
                    };
                }

                // The amount is sent in kuruş: 12.50 gives 1250 and the payload
                // "SALE:000000001250"; Math.Round uses banker's rounding by default, so 12.345
                // becomes 1234.
                long kurus = (long)Math.Round(tutar * 100M, 0);
                byte[] islemVerisi = Encoding.ASCII.GetBytes($"SALE:{kurus:D12}");

                // Packet layout is STX, payload, ETX, LRC, i.e. payload length + 3 bytes; for the
                // 17-byte payload above that is 20 bytes.
                byte[] kacirilacakPaket = new byte[islemVerisi.Length + 3];
                kacirilacakPaket[0] = STX;
                Buffer.BlockCopy(islemVerisi, 0, kacirilacakPaket, 1, islemVerisi.Length);
                kacirilacakPaket[kacirilacakPaket.Length - 2] = ETX;
                // LRC covers the payload and the ETX but not the STX: start index 1 and count 18
                // for the 20-byte example, ending at index 18 where ETX sits.
                kacirilacakPaket[kacirilacakPaket.Length - 1] = HesaplaLrc(kacirilacakPaket, 1, islemVerisi.Length + 1);

                // Clears any handshake bytes still buffered so they are not mistaken for the sale
                // reply.
                kanal.TemizleGirisTamponu();
                kanal.Yaz(kacirilacakPaket, 0, kacirilacakPaket.Length);

                DateTime baslangic = DateTime.Now;
                List<byte> tumGelenler = new List<byte>();
                bool ackAlindi = false;
                int sonKalan = -1;

                // Polls until the reply is classified or zamanAsimi seconds pass since sending;
                // each pass checks cancellation, connection state and available bytes.
                while ((DateTime.Now - baslangic).TotalSeconds < zamanAsimi)
                {
                    if (ct.IsCancellationRequested)
                    {
                        try { kanal.Yaz(new byte[] { CAN }, 0, 1); } catch { }
                        return new PosSonuc { Basarili = false, Mesaj = "Kullanıcı tarafından POS işlemi iptal edildi." };
                    }

                    // Progress is reported only when the whole-second countdown changes, not on
                    // every 150 ms poll.
                    int kalanSn = Math.Max(0, zamanAsimi - (int)(DateTime.Now - baslangic).TotalSeconds);
                    if (kalanSn != sonKalan)
                    {
                        sonKalan = kalanSn;
                        asamaBildir?.Invoke(PosIslemAsama.KartBekleniyor, $"Tutar terminale aktarıldı ({tutar:N2} ₺). Müşteri kartını okutup şifre girmesi bekleniyor... (Kalan: {kalanSn} sn)");
                    }

                    // Losing the connection mid-transaction is reported as not approved.
                    if (!kanal.BagliMi())
                    {
                        return new PosSonuc { Basarili = false, Mesaj = "İşlem sırasında POS cihazı bağlantısı kesildi! Ödeme onaylanmadı." };
                    }

                    int available;
                    try { available = kanal.OkunabilirByteSayisi(); }
                    catch { return new PosSonuc { Basarili = false, Mesaj = "POS cihazı ile iletişim koptu! Ödeme onaylanmadı." }; }

                    if (available > 0)
                    {
                        byte[] tampon = new byte[available];
                        int read = kanal.Oku(tampon, 0, tampon.Length);
                        if (read > 0)
                        {
                            // A lone ACK before any data acknowledges the packet and is dropped
                            // from the reply; continue skips the 150 ms sleep so the next read
                            // follows immediately.
                            if (!ackAlindi && tumGelenler.Count == 0 && read == 1 && tampon[0] == ACK)
                            {
                                ackAlindi = true;
                                continue;
                            }

                            // A single NAK or CAN byte ends the transaction as refused or
                            // cancelled by the device.
                            if (read == 1 && (tampon[0] == NAK || tampon[0] == CAN))
                            {
                                return new PosSonuc { Basarili = false, Mesaj = tampon[0] == CAN ? "İşlem POS cihazı üzerinden iptal edildi." : "POS cihazı işlemi reddetti (NAK)." };
                            }

                            for (int i = 0; i < read; i++) tumGelenler.Add(tampon[i]);

                            string cevap = Encoding.ASCII.GetString(tumGelenler.ToArray());
                            // The accumulated reply is treated as complete once it contains ETX or
                            // a line break or is at least 8 characters long.
                            bool bitti = tumGelenler.Contains(ETX) || cevap.Contains('\n') || cevap.Contains('\r') || cevap.Length >= 8;

                            if (bitti)
                            {
                                // Refusal is checked before approval, so a reply such as
                                // "ONAYLANMADI" is rejected even though it also contains "ONAY".
                                if (YanitRedMi(cevap))
                                {
                                    try { kanal.Yaz(new byte[] { ACK }, 0, 1); } catch { }
                                    return new PosSonuc { Basarili = false, Mesaj = "POS / Banka işlemi onaylamadı (Red veya İptal)." };
                                }

                                // If the reply is neither refused nor approved, more bytes are
                                // awaited and appended to the same buffer.
                                if (YanitOnayMi(cevap, out string onayKod, out string referans))
                                {
                                    try { kanal.Yaz(new byte[] { ACK }, 0, 1); } catch { }
                                    return new PosSonuc
                                    {
                                        Basarili = true,
                                        Mesaj = "Ödeme POS Cihazından Onaylandı",
                                        OnayKodu = onayKod,
                                        ReferansNo = referans
                                    };
                                }
                            }
                        }
                    }
                    // 150 ms pause between polls.
                    Thread.Sleep(150);
                }

                // On timeout CAN and EOT are sent to abort the terminal-side transaction; a
                // failure to write them is ignored.
                try { kanal.Yaz(new byte[] { CAN, EOT }, 0, 2); } catch { }
                return new PosSonuc
                {
                    Basarili = false,
                    Mesaj = $"POS cihazından {zamanAsimi} saniye içinde ödeme onayı alınamadı (Zaman Aşımı).\nİşlem güvenlik nedeniyle tamamlanmadı."
                };
            }
        }, ct);
    }

    /// <summary>
    /// True when the upper-cased text contains any refusal keyword, including the response codes
    /// 05, 51 and 55 written as "RC:nn"; blank text is not a refusal.
    /// </summary>
    private static bool YanitRedMi(string metin)
    {
        if (string.IsNullOrWhiteSpace(metin)) return false;
        string l = metin.ToUpperInvariant();
        return l.Contains("DECLIN") || l.Contains("REJECT") || l.Contains("RED:") || l.Contains("ERR") || l.Contains("FAIL") || l.Contains("CANCEL") || l.Contains("IPTAL") || l.Contains("ABORT") || l.Contains("TIMEOUT") || l.Contains("RC:05") || l.Contains("RC:51") || l.Contains("RC:55") || l.Contains("ONAYLANMADI");
    }

    /// <summary>
    /// True when the text contains an approval marker; it then extracts an approval code and
    /// reference number from labelled fields with fallbacks.
    /// </summary>
    private static bool YanitOnayMi(string metin, out string onayKodu, out string refNo)
    {
        onayKodu = "";
        // refNo starts as the current timestamp and is kept if no labelled reference is found,
        // even when false is returned.
        refNo = DateTime.Now.ToString("yyyyMMddHHmmss");
        if (string.IsNullOrWhiteSpace(metin)) return false;

        // Control bytes (STX, ETX, CR, LF and others) become spaces so labels and values separated
        // by them still match.
        string l = Regex.Replace(metin, @"[\x00-\x1F]", " ").Trim().ToUpperInvariant();
        bool onayVar = l.Contains("APPROV") || l.Contains("ONAY") || l.Contains("RC:00") || l.Contains("RESP:00") || l.Contains("STATUS:OK") || l.StartsWith("OK:") || l.StartsWith("OK ");
        if (!onayVar) return false;

        // A labelled code of 4–8 letters or digits is preferred, otherwise any standalone 6-digit
        // number, otherwise "POS-OK"; e.g. "APPROVED AUTH:123456 RRN:987654321012" gives "123456"
        // and reference "987654321012".
        Match authMatch = Regex.Match(l, @"(?:AUTH|ONAY|APPROVAL|CODE|KOD)[:=\s]+([A-Z0-9]{4,8})");
        if (authMatch.Success) onayKodu = authMatch.Groups[1].Value;
        else
        {
            Match simple6 = Regex.Match(l, @"\b([0-9]{6})\b");
            onayKodu = simple6.Success ? simple6.Groups[1].Value : "POS-OK";
        }

        // Reference values must be 6–16 letters or digits after a REF, RRN or STAN label.
        Match refMatch = Regex.Match(l, @"(?:REF|RRN|STAN)[:=\s]+([A-Z0-9]{6,16})");
        if (refMatch.Success) refNo = refMatch.Groups[1].Value;

        return true;
    }

    #endregion

    #region DevExpress SvgImage & Cari Veritabanı Senkronizasyonu

    /// <summary>
    /// Builds a card icon from the inline SVG on each call; returns null if DevExpress cannot parse
    /// it.
    /// </summary>
    public static DevExpress.Utils.Svg.SvgImage GetPosCardSvgIcon()
    {
        try
        {
            const string svgText = @"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 24 24'>
  <rect x='2' y='5' width='20' height='14' rx='2.5' fill='#0EA5E9' stroke='#0369A1' stroke-width='1.5'/>
  <rect x='2' y='8.5' width='20' height='3' fill='#0F172A'/>
  <rect x='4.5' y='13.8' width='5' height='2.4' rx='0.6' fill='#FDE047'/>
  <rect x='13.5' y='14.2' width='6' height='1.6' rx='0.5' fill='#FFFFFF'/>
</svg>";
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(svgText)))
            {
                return DevExpress.Utils.Svg.SvgImage.FromStream(ms);
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Any account type starting with "T" (case-insensitive, after trimming) counts as a supplier;
    /// null or blank does not.
    /// </summary>
    public static bool IsTedarikciTipi(string cariTipi)
    {
        return !string.IsNullOrWhiteSpace(cariTipi) && cariTipi.Trim().StartsWith("T", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Joins the approval code, reference and extra note with " | ", skipping blank parts, e.g.
    /// "POS Onay Kodu: 123456 | Ref: 987654"; with nothing to add it returns an empty string, and a
    /// null sonuc is tolerated.
    /// </summary>
    public static string BuildPosIslemNotu(PosSonuc sonuc, string ekBilgi = null)
    {
        var parcalar = new List<string>();
        if (!string.IsNullOrWhiteSpace(sonuc?.OnayKodu))
            parcalar.Add("POS Onay Kodu: " + sonuc.OnayKodu.Trim());
        if (!string.IsNullOrWhiteSpace(sonuc?.ReferansNo))
            parcalar.Add("Ref: " + sonuc.ReferansNo.Trim());
        if (!string.IsNullOrWhiteSpace(ekBilgi))
            parcalar.Add(ekBilgi.Trim());
        return string.Join(" | ", parcalar);
    }

    /// <summary>
    /// Adds the nullable IslemNotu column to CariHareketler if it does not exist; errors are
    /// swallowed, so later inserts fail on their own if the column is still missing.
    /// </summary>
    public static void EnsureIslemNotuKolonu(SqlConnection conn)
    {
        try
        {
            using (SqlCommand cmd = new SqlCommand(
                "IF COL_LENGTH('dbo.CariHareketler', 'IslemNotu') IS NULL ALTER TABLE dbo.CariHareketler ADD IslemNotu NVARCHAR(MAX) NULL;", conn))
            {
                cmd.ExecuteNonQuery();
            }
        }
        catch { }
    }

    /// <summary>
    /// Records an approved POS payment for an account and returns the new movement id; it refuses
    /// to run without a successful PosSonuc, then mirrors the movement into the cash account and
    /// applies the amount to pending reminders using the same open connection.
    /// </summary>
    public static int CariPosHareketKaydet(int cariId, string cariTipi, decimal tutar, DateTime tarihSaat, string aciklama, PosSonuc posSonuc, string kaynakHareketAciklamasi = null, int hatirlatmaId = 0)
    {
        if (cariId <= 0) throw new ArgumentException("Geçerli bir cari seçilmelidir.", "cariId");
        if (tutar <= 0) throw new ArgumentException("Tutar 0'dan büyük olmalıdır.", "tutar");
        if (posSonuc == null || !posSonuc.Basarili) throw new InvalidOperationException("POS onayı alınmadan hareket kaydedilemez.");

        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
        {
            conn.Open();
            EnsureIslemNotuKolonu(conn);

            // A blank account type is read from Cariler; if the account is not found it stays
            // blank and the movement is treated as a customer collection.
            if (string.IsNullOrWhiteSpace(cariTipi))
            {
                using (SqlCommand cmdTip = new SqlCommand("SELECT CariTipi FROM Cariler WHERE CariID = @cid", conn))
                {
                    cmdTip.Parameters.AddWithValue("@cid", cariId);
                    object scalarTip = cmdTip.ExecuteScalar();
                    if (scalarTip != null && scalarTip != DBNull.Value)
                        cariTipi = scalarTip.ToString()?.Trim();
                }
            }

            // Suppliers get a "Borç" movement (payment to them), everyone else "Alacak"
            // (collection from them).
            bool borcMu = IsTedarikciTipi(cariTipi);
            string hareketTipi = borcMu ? "Borç" : "Alacak";

            // The description is upper-cased with Turkish casing, so "i" becomes "İ"; that is why
            // "KREDİ KARTI" is checked alongside the dotless spelling.
            string kayitAciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(aciklama ?? "").ToUpper(new CultureInfo("tr-TR")).Trim();
            if (string.IsNullOrWhiteSpace(kayitAciklama))
            {
                kayitAciklama = borcMu ? "ÖDEME (POS / Kredi Kartı)" : "TAHSİLAT (POS / Kredi Kartı)";
            }
            else if (!kayitAciklama.Contains("POS") && !kayitAciklama.Contains("KREDİ KARTI") && !kayitAciklama.Contains("KREDI KARTI"))
            {
                kayitAciklama = kayitAciklama + " (POS / Kredi Kartı)";
            }

            string ekNot = string.IsNullOrWhiteSpace(kaynakHareketAciklamasi) ? "" : "İlgili Hareket: " + kaynakHareketAciklamasi;
            string islemNotu = BuildPosIslemNotu(posSonuc, ekNot);

            int yeniHareketId = 0;
            // When no user is logged in (ID 0 or less), the movement is attributed to user id 1.
            int hareketKaydedenUserId = KullaniciSession.ID > 0 ? KullaniciSession.ID : 1;

            // OUTPUT INSERTED.HareketID returns the new id from the same statement, which
            // ExecuteScalar reads.
            string sql = @"
INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, Miktar, BirimFiyat, KullaniciID, KdvOrani, KdvTutari, NetTutar, DepoID, StokID, IslemNotu)
OUTPUT INSERTED.HareketID
VALUES (@cid, @tarih, @tip, @tutar, @aciklama, 1, @tutar, @kid, 0, 0, @tutar, NULL, NULL, @islemNotu)";

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@cid", cariId);
                cmd.Parameters.AddWithValue("@tarih", tarihSaat);
                cmd.Parameters.AddWithValue("@tip", hareketTipi);
                cmd.Parameters.AddWithValue("@tutar", tutar);
                cmd.Parameters.AddWithValue("@aciklama", kayitAciklama);
                cmd.Parameters.AddWithValue("@kid", hareketKaydedenUserId);
                // A blank note is stored as NULL rather than an empty string.
                cmd.Parameters.AddWithValue("@islemNotu", string.IsNullOrWhiteSpace(islemNotu) ? (object)DBNull.Value : islemNotu);

                yeniHareketId = Convert.ToInt32(cmd.ExecuteScalar());
            }

            // Both flags are true so the cash mirror is created even if the description lacks the
            // collection or payment words, and it is labelled as a POS/card payment.
            KasaSenkronizasyonuYap(conn, yeniHareketId, cariId, cariTipi, hareketTipi, kayitAciklama, tutar, tarihSaat, hareketKaydedenUserId, true, true);
            // Reminders are matched by the transaction's calendar date, not its time.
            HatirlatmaTahsilatiniUygula(cariId, tutar, conn, hatirlatmaId, tarihSaat.Date);

            Logger.Kaydet(borcMu ? "POS Ödeme" : "POS Tahsilat", "Cari POS İşlemi", $"Cari ID: {cariId} | Hareket ID: {yeniHareketId} | Tutar: {tutar:N2} TL | {islemNotu}");
            return yeniHareketId;
        }
    }

    /// <summary>
    /// Keeps one mirror row in the cash account for a ledger movement, tagged in IslemNotu as
    /// "REF_CARI_HRK:{hareketId}" (e.g. 4521 gives "REF_CARI_HRK:4521") so repeated calls update
    /// that row instead of adding another; errors are logged, not thrown.
    /// </summary>
    public static void KasaSenkronizasyonuYap(SqlConnection conn, int hareketId, int cariId, string cariTipi,
                                           string dbTip, string islenmisAciklama, decimal toplamTutar,
                                           DateTime tamTarih, int kullaniciId, bool forceTahsilatVeyaOdeme = false,
                                           bool posIslemiMi = false)
    {
        try
        {
            // Movements on a cash account itself are not mirrored.
            if (string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase))
                return;

            string upperAck = (islenmisAciklama ?? "").ToUpper(new CultureInfo("tr-TR"));
            // Cheque, promissory note, quick sale and receipt movements are left out of the cash
            // mirror.
            if (upperAck.Contains("ÇEK") || upperAck.Contains("SENET") ||
                upperAck.Contains("HIZLI SATIŞ") || upperAck.Contains("HSAT-") ||
                upperAck.Contains("FİŞ NO:") || upperAck.Contains("Fİ NO:"))
                return;

            // Without the force flag, a movement counts as a collection or payment only if its
            // description says so.
            bool isTahsilatVeyaOdeme = forceTahsilatVeyaOdeme || upperAck.Contains("TAHSİLAT") || upperAck.Contains("ÖDEME");
            if (!isTahsilatVeyaOdeme)
            {
                // A movement that is no longer a collection or payment has any earlier mirror row
                // removed.
                using (SqlCommand cmdDel = new SqlCommand("DELETE FROM CariHareketler WHERE IslemNotu = @ref", conn))
                {
                    cmdDel.Parameters.AddWithValue("@ref", "REF_CARI_HRK:" + hareketId.ToString());
                    cmdDel.ExecuteNonQuery();
                }
                return;
            }

            int kasaHesapCariId = 0;
            // The cash account is the first "Kasa" account whose name contains "MERKEZ", otherwise
            // the one with the lowest id.
            using (SqlCommand cmdFindKasa = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = 'Kasa' ORDER BY CASE WHEN AdSoyad LIKE '%MERKEZ%' THEN 0 ELSE 1 END, CariID ASC", conn))
            {
                object scalarKasa = cmdFindKasa.ExecuteScalar();
                if (scalarKasa != null && scalarKasa != DBNull.Value)
                    kasaHesapCariId = Convert.ToInt32(scalarKasa);
            }

            // Without any cash account nothing is mirrored.
            if (kasaHesapCariId <= 0) return;

            string ilgiliCariAdi = "";
            using (SqlCommand cmdCari = new SqlCommand("SELECT AdSoyad FROM Cariler WHERE CariID = @cid", conn))
            {
                cmdCari.Parameters.AddWithValue("@cid", cariId);
                object scalar = cmdCari.ExecuteScalar();
                if (scalar != null && scalar != DBNull.Value)
                    ilgiliCariAdi = scalar.ToString()?.Trim() ?? "";
            }

            // Payment method text is "POS / Kredi Kartı" for POS calls or card-related
            // descriptions, otherwise "Nakit".
            string odemeYontemiMetni = (posIslemiMi || upperAck.Contains("POS") || upperAck.Contains("KREDİ KARTI") || upperAck.Contains("KREDI KARTI")) ? "POS / Kredi Kartı" : "Nakit";

            string kasaIslemTipi;
            string kasaAciklama;

            // The cash row copies the side of the source movement: an "Alacak" collection stays
            // "Alacak" on the cash account, anything else becomes "Borç".
            if (string.Equals(dbTip, "Alacak", StringComparison.OrdinalIgnoreCase))
            {
                kasaIslemTipi = "Alacak";
                kasaAciklama = "Tahsilat (" + odemeYontemiMetni + ") - " + ilgiliCariAdi;
            }
            else
            {
                kasaIslemTipi = "Borç";
                kasaAciklama = "Ödeme (" + odemeYontemiMetni + ") - " + ilgiliCariAdi;
            }

            // Trimmed to 250 characters, which bounds the account-name part of the text.
            if (kasaAciklama.Length > 250) kasaAciklama = kasaAciklama.Substring(0, 250);

            string unikRef = "REF_CARI_HRK:" + hareketId.ToString();

            int mevcutKasaHareketId = 0;
            using (SqlCommand cmdCheck = new SqlCommand("SELECT HareketID FROM CariHareketler WHERE IslemNotu = @ref", conn))
            {
                cmdCheck.Parameters.AddWithValue("@ref", unikRef);
                object scalarCheck = cmdCheck.ExecuteScalar();
                if (scalarCheck != null && scalarCheck != DBNull.Value)
                    mevcutKasaHareketId = Convert.ToInt32(scalarCheck);
            }

            // An existing mirror row is updated in place, keeping its IslemNotu tag.
            if (mevcutKasaHareketId > 0)
            {
                string updateSql = @"
                    UPDATE CariHareketler
                    SET Tarih = @tarih, IslemTipi = @tip, Tutar = @tutar, NetTutar = @tutar, Aciklama = @ack, KullaniciID = @kid
                    WHERE HareketID = @hid";

                using (SqlCommand cmdU = new SqlCommand(updateSql, conn))
                {
                    cmdU.Parameters.AddWithValue("@tarih", tamTarih);
                    cmdU.Parameters.AddWithValue("@tip", kasaIslemTipi);
                    cmdU.Parameters.AddWithValue("@tutar", toplamTutar);
                    cmdU.Parameters.AddWithValue("@ack", kasaAciklama);
                    cmdU.Parameters.AddWithValue("@kid", kullaniciId > 0 ? kullaniciId : 1);
                    cmdU.Parameters.AddWithValue("@hid", mevcutKasaHareketId);
                    cmdU.ExecuteNonQuery();
                }
            }
            else
            {
                // A new mirror row carries the tag so later calls find it.
                string insertSql = @"
                    INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, NetTutar, Aciklama, Miktar, BirimFiyat, KullaniciID, IslemNotu)
                    VALUES (@cid, @tarih, @tip, @tutar, @tutar, @ack, 1, @tutar, @kid, @ref)";

                using (SqlCommand cmdI = new SqlCommand(insertSql, conn))
                {
                    cmdI.Parameters.AddWithValue("@cid", kasaHesapCariId);
                    cmdI.Parameters.AddWithValue("@tarih", tamTarih);
                    cmdI.Parameters.AddWithValue("@tip", kasaIslemTipi);
                    cmdI.Parameters.AddWithValue("@tutar", toplamTutar);
                    cmdI.Parameters.AddWithValue("@ack", kasaAciklama);
                    cmdI.Parameters.AddWithValue("@kid", kullaniciId > 0 ? kullaniciId : 1);
                    cmdI.Parameters.AddWithValue("@ref", unikRef);
                    cmdI.ExecuteNonQuery();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Kaydet("Hata", "Kasa Senkronizasyonu", ex.Message);
        }
    }

    /// <summary>
    /// Applies a collected amount to the account's pending reminders in priority order, closing
    /// fully covered ones and reducing the first one that is only partly covered; errors are
    /// logged, not thrown.
    /// </summary>
    public static void HatirlatmaTahsilatiniUygula(int cariId, decimal islemTutar, SqlConnection conn, int targetHatirlatmaId, DateTime islemTarihi)
    {
        try
        {
            var aktifHatirlatmalar = new List<HatirlatmaKalem>();

            using (SqlCommand cmd = new SqlCommand(@"SELECT HatirlatmaID, AlinacakTutar, TaahhutTarihi 
                                                     FROM CariHatirlatmalar 
                                                     WHERE CariID = @cid AND Durum = 'Bekliyor'", conn))
            {
                cmd.Parameters.AddWithValue("@cid", cariId);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        aktifHatirlatmalar.Add(new HatirlatmaKalem
                        {
                            HatirlatmaID = Convert.ToInt32(dr["HatirlatmaID"]),
                            AlinacakTutar = Convert.ToDecimal(dr["AlinacakTutar"]),
                            TaahhutTarihi = Convert.ToDateTime(dr["TaahhutTarihi"])
                        });
                    }
                }
            }

            // Priority order: the reminder named by targetHatirlatmaId, then those due on the
            // transaction date, then the rest by due date, earliest first.
            aktifHatirlatmalar.Sort((x, y) =>
            {
                if (targetHatirlatmaId > 0)
                {
                    if (x.HatirlatmaID == targetHatirlatmaId && y.HatirlatmaID != targetHatirlatmaId) return -1;
                    if (y.HatirlatmaID == targetHatirlatmaId && x.HatirlatmaID != targetHatirlatmaId) return 1;
                }

                bool xBugun = (x.TaahhutTarihi.Date == islemTarihi.Date);
                bool yBugun = (y.TaahhutTarihi.Date == islemTarihi.Date);
                if (xBugun && !yBugun) return -1;
                if (yBugun && !xBugun) return 1;
                return x.TaahhutTarihi.CompareTo(y.TaahhutTarihi);
            });

            // Example: 1500 against reminders of 1000 (due today) and 800 (later) closes the
            // first, leaves 500, and lowers the second to 300.
            decimal kalanIslemTutari = islemTutar;

            foreach (var hatKalem in aktifHatirlatmalar)
            {
                // Stops as soon as the amount is used up; any amount left over after all reminders
                // is simply not applied.
                if (kalanIslemTutari <= 0) break;

                if (kalanIslemTutari >= hatKalem.AlinacakTutar)
                {
                    // A fully covered reminder is marked collected and its outstanding amount set
                    // to 0.
                    using (SqlCommand cmdU = new SqlCommand("UPDATE CariHatirlatmalar SET Durum = 'TahsilEdildi', AlinacakTutar = 0 WHERE HatirlatmaID = @id", conn))
                    {
                        cmdU.Parameters.AddWithValue("@id", hatKalem.HatirlatmaID);
                        cmdU.ExecuteNonQuery();
                    }
                    kalanIslemTutari -= hatKalem.AlinacakTutar;
                }
                else
                {
                    // A partly covered reminder keeps its status and only its outstanding amount
                    // drops.
                    decimal yeniAlinacakTutar = hatKalem.AlinacakTutar - kalanIslemTutari;
                    using (SqlCommand cmdP = new SqlCommand("UPDATE CariHatirlatmalar SET AlinacakTutar = @yt WHERE HatirlatmaID = @id", conn))
                    {
                        cmdP.Parameters.AddWithValue("@yt", yeniAlinacakTutar);
                        cmdP.Parameters.AddWithValue("@id", hatKalem.HatirlatmaID);
                        cmdP.ExecuteNonQuery();
                    }
                    kalanIslemTutari = 0;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Kaydet("Hata", "Hatırlatma Tahsilat Düşümü", ex.Message);
        }
    }

    /// <summary>
    /// In-memory copy of one pending reminder row, used only for sorting and allocation in
    /// HatirlatmaTahsilatiniUygula.
    /// </summary>
    private class HatirlatmaKalem
    {
        public int HatirlatmaID { get; set; }
        public decimal AlinacakTutar { get; set; }
        public DateTime TaahhutTarihi { get; set; }
    }

    #endregion
}
