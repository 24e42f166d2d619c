/*
 * Declares the native structures passed to the Windows Bluetooth APIs and the three byte channels
 * that KanalAc can return: a serial port, a TCP socket and a raw RFCOMM Bluetooth socket. Every
 * channel implements the same small interface, which callers use in a fixed pattern: clear input,
 * write a frame, poll the number of readable bytes, read only that many, and dispose through
 * using. Each constructor opens its connection and throws on failure, so a channel object that
 * exists is already connected.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace LORBETOR._4;

/// <summary>
/// POS servisinin Win32 P/Invoke marshaling yapıları ile iletişim kanal sınıflarını içeren bölümüdür.
/// </summary>
public static partial class PosTerminalServisi
{
    #region Native Winsock2 / BluetoothAPIs P/Invoke Yapıları (SYSTEMTIME, BTH_DEVICE_INFO)

    /// <summary>
    /// Sequential layout of eight 16-bit fields, matching the Win32 time structure embedded in
    /// BLUETOOTH_DEVICE_INFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct SYSTEMTIME
    {
        public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
    }

    /// <summary>
    /// Layout must match the native struct exactly; dwSize has to be set to Marshal.SizeOf before
    /// the find calls, and szName holds a fixed 248-character Unicode buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct BLUETOOTH_DEVICE_INFO
    {
        public uint dwSize;
        public ulong Address;
        public uint ulClassofDevice;
        [MarshalAs(UnmanagedType.Bool)] public bool fConnected;
        [MarshalAs(UnmanagedType.Bool)] public bool fRemembered;
        [MarshalAs(UnmanagedType.Bool)] public bool fAuthenticated;
        public SYSTEMTIME stLastSeen;
        public SYSTEMTIME stLastUsed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 248)] public string szName;
    }

    /// <summary>
    /// C# structs are sequential by default; each bool is marshalled as a 4-byte Win32 BOOL, and
    /// cTimeoutMultiplier is a single byte that scales the inquiry duration.
    /// </summary>
    private struct BLUETOOTH_DEVICE_SEARCH_PARAMS
    {
        public uint dwSize;
        [MarshalAs(UnmanagedType.Bool)] public bool fReturnAuthenticated;
        [MarshalAs(UnmanagedType.Bool)] public bool fReturnRemembered;
        [MarshalAs(UnmanagedType.Bool)] public bool fReturnUnknown;
        [MarshalAs(UnmanagedType.Bool)] public bool fReturnConnected;
        [MarshalAs(UnmanagedType.Bool)] public bool fIssueInquiry;
        public byte cTimeoutMultiplier;
        public IntPtr hRadio;
    }

    /// <summary>
    /// Only dwSize is needed to search for local radios.
    /// </summary>
    private struct BLUETOOTH_FIND_RADIO_PARAMS
    {
        public uint dwSize;
    }

    /// <summary>
    /// Filled by BluetoothGetRadioInfo; address is the local radio's MAC that ScanBluetooth formats
    /// for its status text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct BLUETOOTH_RADIO_INFO
    {
        public uint dwSize;
        public ulong address;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 248)] public string szName;
        public uint ulClassofDevice;
        public ushort lmpSubversion;
        public ushort manufacturer;
    }

    #endregion

    #region POS İletişim Kanalları

    /// <summary>
    /// Channel contract used by the handshake and payment loops: OkunabilirByteSayisi reports bytes
    /// already waiting without blocking, so callers can size Oku to avoid waiting on an empty link.
    /// </summary>
    private interface IPosKanalIletisim : IDisposable
    {
        string KanalTanimi { get; }
        bool BagliMi();
        void TemizleGirisTamponu();
        void Yaz(byte[] veri, int offset, int count);
        int OkunabilirByteSayisi();
        int Oku(byte[] tampon, int offset, int count);
    }

    /// <summary>
    /// Serial channel at 8 data bits, no parity and one stop bit; the port is opened in the
    /// constructor, and a non-positive baud rate falls back to 9600.
    /// </summary>
    private sealed class SeriPortKanal : IPosKanalIletisim
    {
        private readonly System.IO.Ports.SerialPort _sp;
        public string KanalTanimi { get; }

        public SeriPortKanal(string portAdi, int baudRate, string etiket)
        {
            KanalTanimi = etiket;

            // DTR and RTS are raised so devices that wait for those lines start talking; reads
            // block at most 1.5 s and writes 2 s.
            _sp = new System.IO.Ports.SerialPort(portAdi, baudRate > 0 ? baudRate : 9600,
                System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One)
            {
                ReadTimeout = 1500,
                WriteTimeout = 2000,
                DtrEnable = true,
                RtsEnable = true
            };
            _sp.Open();
        }

        public bool BagliMi() { return _sp.IsOpen; }
        /// <summary>
        /// Discards both pending input and unsent output.
        /// </summary>
        public void TemizleGirisTamponu() { _sp.DiscardInBuffer(); _sp.DiscardOutBuffer(); }
        public void Yaz(byte[] veri, int offset, int count) { _sp.Write(veri, offset, count); }
        public int OkunabilirByteSayisi() { return _sp.BytesToRead; }
        public int Oku(byte[] tampon, int offset, int count) { return _sp.Read(tampon, offset, count); }
        /// <summary>
        /// Close and Dispose errors are swallowed so disposal during failure handling does not
        /// throw.
        /// </summary>
        public void Dispose() { try { if (_sp.IsOpen) _sp.Close(); } catch { } try { _sp.Dispose(); } catch { } }
    }

    /// <summary>
    /// TCP channel that connects within a time limit in the constructor and exposes the socket's
    /// NetworkStream.
    /// </summary>
    private sealed class TcpIpPosKanal : IPosKanalIletisim
    {
        private readonly System.Net.Sockets.TcpClient _client;
        private readonly System.Net.Sockets.NetworkStream _stream;
        public string KanalTanimi { get; }

        public TcpIpPosKanal(string ipAdresi, int tcpPort, int connectTimeoutMs = 2500)
        {
            KanalTanimi = $"{ipAdresi}:{tcpPort}";

            _client = new System.Net.Sockets.TcpClient
            {
                NoDelay = true,
                SendTimeout = 2000,
                ReceiveTimeout = 2000
            };

            // If the connect task has not finished within connectTimeoutMs, or finished without a
            // connection, the client is closed and a TimeoutException is thrown; a refused
            // connection surfaces from Wait as an AggregateException instead.
            if (!_client.ConnectAsync(ipAdresi, tcpPort).Wait(connectTimeoutMs) || !_client.Connected)
            {
                try { _client.Close(); } catch { }
                throw new TimeoutException($"{ipAdresi}:{tcpPort} adresine {connectTimeoutMs} ms içinde bağlanılamadı.");
            }

            _stream = _client.GetStream();
        }

        /// <summary>
        /// TcpClient.Connected reflects the socket state as of its last operation, so a peer that
        /// just dropped may still appear connected until a read or write fails.
        /// </summary>
        public bool BagliMi() { return _client.Connected; }

        /// <summary>
        /// Drains whatever is already received, 256 bytes at a time; unlike the serial channel it
        /// does not touch outgoing data.
        /// </summary>
        public void TemizleGirisTamponu()
        {
            byte[] dump = new byte[256];
            while (_client.Available > 0)
            {
                int r = _stream.Read(dump, 0, Math.Min(dump.Length, _client.Available));
                if (r <= 0) break;
            }
        }

        public void Yaz(byte[] veri, int offset, int count) { _stream.Write(veri, offset, count); }
        public int OkunabilirByteSayisi() { return _client.Available; }
        public int Oku(byte[] tampon, int offset, int count) { return _stream.Read(tampon, offset, count); }
        /// <summary>
        /// Releases stream, then client, ignoring errors from each step.
        /// </summary>
        public void Dispose() { try { _stream.Dispose(); } catch { } try { _client.Close(); } catch { } try { _client.Dispose(); } catch { } }
    }

    /// <summary>
    /// Win32 Native Bluetooth SPP WinSock (AF_BTH / BTHPROTO_RFCOMM) soket kanalı.
    /// </summary>
private sealed class BluetoothRfcommKanal : IPosKanalIletisim
    {
        /// <summary>
        /// Service class id placed in the socket address so the connection targets that service
        /// rather than a fixed RFCOMM channel.
        /// </summary>
        private static readonly Guid SppServiceGuid = new Guid("00001101-0000-1000-8000-00805F9B34FB");

        private const int AF_BTH = 32;
        private const int SOCK_STREAM = 1;
        private const int BTHPROTO_RFCOMM = 3;
        private const uint FIONREAD = 0x4004667F;
        private const uint FIONBIO = 0x8004667E;

        /// <summary>
        /// Pack = 1 removes padding, so the 8-byte address follows the 2-byte family directly as
        /// the native layout expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct SOCKADDR_BTH
        {
            public ushort addressFamily;
            public ulong btAddr;
            public Guid serviceClassId;
            public uint port;
        }

        /// <summary>
        /// Opaque buffer large enough for the WSADATA that WSAStartup fills; its contents are not
        /// read.
        /// </summary>
        private struct WSAData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] Raw;
        }

        [DllImport("ws2_32.dll")]
        private static extern int WSAStartup(ushort wVersionRequested, out WSAData lpWSAData);

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern IntPtr socket(int af, int type, int protocol);

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern int connect(IntPtr s, ref SOCKADDR_BTH name, int namelen);

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern int send(IntPtr s, byte[] buf, int len, int flags);

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern int recv(IntPtr s, byte[] buf, int len, int flags);

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern int ioctlsocket(IntPtr s, uint cmd, ref uint argp);

        [DllImport("ws2_32.dll")]
        private static extern int closesocket(IntPtr s);

        public string KanalTanimi { get; }
        /// <summary>
        /// -1 marks an invalid socket; BagliMi, Dispose and the constructor all compare against it.
        /// </summary>
        private IntPtr _sock = new IntPtr(-1);
        private bool _connected;

        public BluetoothRfcommKanal(string macAdresi, string cihazAdi)
        {
            KanalTanimi = cihazAdi + " (" + macAdresi + ")";
            if (!TryParseMacAddress(macAdresi, out ulong addr))
                throw new ArgumentException("Geçersiz Bluetooth adresi: " + macAdresi);

            WSAData wsa;
            // Requests Winsock version 2.2 before any socket call; the return value is not
            // checked.
            WSAStartup(0x0202, out wsa);

            _sock = socket(AF_BTH, SOCK_STREAM, BTHPROTO_RFCOMM);
            if (_sock == new IntPtr(-1))
                throw new InvalidOperationException($"Bluetooth RFCOMM soketi oluşturulamadı (Hata: {Marshal.GetLastWin32Error()}).");

            var sockAddr = new SOCKADDR_BTH
            {
                addressFamily = AF_BTH,
                btAddr = addr,
                serviceClassId = SppServiceGuid,
                port = 0
            };

            // On failure the error code is captured before closesocket, which could overwrite it,
            // and the socket is marked invalid before throwing.
            int result = connect(_sock, ref sockAddr, Marshal.SizeOf<SOCKADDR_BTH>());
            if (result != 0)
            {
                int err = Marshal.GetLastWin32Error();
                closesocket(_sock);
                _sock = new IntPtr(-1);
                throw new InvalidOperationException($"Bluetooth SPP bağlantısı kurulamadı (WinSock Hata Kodu: {err}). Cihaz açık/eşleşmiş ve Bluetooth kapsama alanında olmalıdır.");
            }

            // FIONBIO with 0 puts the socket in blocking mode, so recv waits for data; callers
            // avoid stalls by checking OkunabilirByteSayisi first.
            uint nonblocking = 0;
            ioctlsocket(_sock, FIONBIO, ref nonblocking);
            _connected = true;
        }

        public bool BagliMi() { return _connected && _sock != new IntPtr(-1); }

        /// <summary>
        /// Drains bytes already waiting, reading at most 256 at a time, until FIONREAD reports zero
        /// or a read returns nothing.
        /// </summary>
        public void TemizleGirisTamponu()
        {
            byte[] dump = new byte[256];
            while (OkunabilirByteSayisi() > 0)
            {
                int r = Oku(dump, 0, Math.Min(dump.Length, OkunabilirByteSayisi()));
                if (r <= 0) break;
            }
        }

        public void Yaz(byte[] veri, int offset, int count)
        {
            // send takes a whole array, so a sub-range is copied out first; a full-array write is
            // sent as is.
            byte[] slice = (offset == 0 && veri.Length == count) ? veri : veri.Skip(offset).Take(count).ToArray();
            int sent = send(_sock, slice, slice.Length, 0);
            if (sent < 0)
            {
                _connected = false;
                throw new IOException($"Bluetooth yazma hatası (Kod: {Marshal.GetLastWin32Error()}).");
            }
        }

        /// <summary>
        /// Uses FIONREAD to count waiting bytes; a closed channel or a failed ioctl reports 0
        /// instead of throwing.
        /// </summary>
        public int OkunabilirByteSayisi()
        {
            if (!BagliMi()) return 0;
            uint available = 0;
            int r = ioctlsocket(_sock, FIONREAD, ref available);
            return r == 0 ? (int)available : 0;
        }

        /// <summary>
        /// recv returning 0 means the peer closed the connection, which clears _connected; a
        /// negative (error) result is reported to callers as 0 bytes read.
        /// </summary>
        public int Oku(byte[] tampon, int offset, int count)
        {
            byte[] buf = new byte[count];
            int r = recv(_sock, buf, count, 0);
            if (r > 0)
                Buffer.BlockCopy(buf, 0, tampon, offset, r);
            else if (r == 0)
                _connected = false;

            return Math.Max(0, r);
        }

        /// <summary>
        /// Safe to call twice: the socket is closed once and then marked invalid.
        /// </summary>
        public void Dispose()
        {
            _connected = false;
            if (_sock != new IntPtr(-1))
            {
                try { closesocket(_sock); } catch { }
                _sock = new IntPtr(-1);
            }
        }
    }

    #endregion
}
