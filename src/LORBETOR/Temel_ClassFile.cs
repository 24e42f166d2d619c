/*
 * Holds three enums for fiş completion results, fiş template kinds and POS steps.
 */
using DevExpress.XtraBars;

namespace LORBETOR._4;

public enum FisBittiSonuc
{
    Iptal = 0,
    Kaydet = 1,
    KaydetVeOnizle = 2,
    KaydetOnizleVeYeniFis = 3,
    KaydetVeEBelgeGonder = 4
}

public enum FisSablonTipi
{
    A4Fatura = 0,
    Termal80mm = 1,
    A4Irsaliye = 2,
    A4Teklif = 3,
    A5Fatura = 4,
    Dekont = 5,
    TermalDekont = 6,
    DepoTransferA4 = 7,
    DepoTransferTermal = 8
}

public enum PosIslemAsama
{
    PortKontrol = 1,
    ElSikisma = 2,
    KartBekleniyor = 3,
    Onaylandi = 4,
    /// <summary>
    /// Steps start at 1 and Hata is -1, so the default value 0 names no member.
    /// </summary>
    Hata = -1
}
