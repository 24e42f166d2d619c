/*
 * Plain data holders with settable properties and no behavior of their own; every string property
 * starts as an empty string and every list starts empty, so a newly built object holds no nulls
 * unless a caller assigns one. PosTaramaSonucu gathers PosBaglantiCihazi entries in its Cihazlar
 * list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public static partial class MobilApiSunucusu
    {
    }

    /// <summary>
    /// Connection details are kept in separate fields (ComPort, BluetoothAdres, IpAdresi with
    /// TcpPort) as well as in the combined AdresVeyaPort string.
    /// </summary>
    public class PosBaglantiCihazi
    {
        public string KanalKodu { get; set; } = "";
        public string KanalEtiketi { get; set; } = "";
        public string CihazAdi { get; set; } = "";
        public string AdresVeyaPort { get; set; } = "";
        public string ComPort { get; set; } = "";
        public string BluetoothAdres { get; set; } = "";
        public string IpAdresi { get; set; } = "";
        /// <summary>
        /// Defaults to 0 when never set, unlike the string fields, which default to "".
        /// </summary>
        public int TcpPort { get; set; }
        public string Durum { get; set; } = "";
        public string Detay { get; set; } = "";
        public bool PosAdayi { get; set; }
    }

    public class PosTaramaSonucu
    {
        public List<PosBaglantiCihazi> Cihazlar { get; set; } = new List<PosBaglantiCihazi>();
        public List<string> ComPortlar { get; set; } = new List<string>();
        public string ComOzet { get; set; } = "";
        public string BluetoothOzet { get; set; } = "";
        public bool BluetoothAdaptoruVar { get; set; }
        public string WifiOzet { get; set; } = "";
        public bool WifiVeyaAgAktif { get; set; }
        public string AktifWifiSsid { get; set; } = "";
        public string AktifYerelIp { get; set; } = "";
    }

    /// <summary>
    /// Basarili and CihazBulunamadi both start false and are set independently of each other.
    /// </summary>
    public class PosSonuc
    {
        public bool Basarili { get; set; }
        public string Mesaj { get; set; } = "";
        public string Detay { get; set; } = "";
        public string OnayKodu { get; set; } = "";
        public string ReferansNo { get; set; } = "";
        public string KartNoMaskeli { get; set; } = "";
        public bool CihazBulunamadi { get; set; }
    }
}
