using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace LORBETOR._4
{
    /// <summary>
    /// Merkezi Teslimat Yönetimi - Tüm teslimat işlemlerini buradan yönetir.
    /// </summary>
    public static class TeslimatYonetimi
    {
        /// <summary>
        /// The caller's name wins when it is non-blank. Otherwise the session's full name, then its
        /// user name, are used, and a fixed label is the last resort, so log rows never get an
        /// empty user.
        /// </summary>
        private static string VarsayilanKullanici(string kullanici)
        {
            // Whitespace-only input counts as blank, so a caller passing "  " falls through to the
            // session values rather than storing spaces as the user.
            if (!string.IsNullOrWhiteSpace(kullanici))
                return kullanici.Trim();

            // The full name is preferred over the login name when both are set; the chosen value
            // is trimmed below before use.
            string fallback = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad)
                ? KullaniciSession.AdSoyad
                : KullaniciSession.KullaniciAdi;

            if (!string.IsNullOrWhiteSpace(fallback))
                return fallback.Trim();

            return "Saha Asistanı";
        }

        /// <summary>
        /// This removes delivery logs that no longer have a matching delivery fiş. Errors are only
        /// logged, so callers can run it after a commit without risk of failing.
        /// </summary>
        public static void TemizleYetimTeslimatLoglari()
        {
            // The schema check, the connection open and both deletes all sit inside this try. Any
            // failure is only logged, so this method never throws to its caller.
            try
            {
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Eski logları (FisID tabanlı) temizle
                    using (var cmd = new SqlCommand(@"
                        DELETE th
                        FROM dbo.TeslimatHareketleri th
                        WHERE th.EmirID IS NULL
                          AND th.EmirKalemID IS NULL
                          AND th.FisID IS NOT NULL
                          AND th.TeslimMiktar > 0
                          AND NOT EXISTS (
                              SELECT 1 FROM Fisler f 
                              WHERE f.FisID = th.FisID 
                                AND (f.FisTuru = 'Teslim Edilen' 
                                     OR EXISTS (SELECT 1 FROM Fisler fT WHERE fT.FisNo LIKE f.FisNo + '-T%' AND fT.FisTuru = 'Teslim Edilen'))
                          )
                          AND NOT EXISTS (
                              SELECT 1 FROM Fisler fSub WHERE fSub.FisID = th.FisID AND fSub.FisTuru = 'Teslim Edilen'
                          );", conn))
                    {
                        // This delete handles fiş-based logs: rows with no order link and a
                        // positive quantity. A row is removed when its fiş is neither of type
                        // Teslim Edilen nor has a Teslim Edilen child numbered FisNo + "-T...". A
                        // log whose FisID matches no fiş at all is also removed, because both NOT
                        // EXISTS tests then pass.
                        cmd.ExecuteNonQuery();
                    }

                    // Yol1 (HRK-...) HareketID tabanlı yetim logları temizle
                    using (var cmd3 = new SqlCommand(@"
                        DELETE th
                        FROM dbo.TeslimatHareketleri th
                        INNER JOIN CariHareketler ch ON th.HareketID = ch.HareketID
                        WHERE th.EmirID IS NULL
                          AND th.EmirKalemID IS NULL
                          AND th.HareketID IS NOT NULL
                          AND th.TeslimMiktar > 0
                          AND ch.KalanTeslimMiktar IS NOT NULL
                          AND ch.KalanTeslimMiktar >= ch.Miktar
                          AND NOT EXISTS (
                              SELECT 1 FROM Fisler f WHERE f.FisNo LIKE 'HRK-' + CAST(ch.HareketID AS VARCHAR) + '-T%' AND f.FisTuru = 'Teslim Edilen'
                          );", conn))
                    {
                        // This delete handles movement-based logs. The linked movement must have a
                        // non-null KalanTeslimMiktar at or above its Miktar, meaning nothing on it
                        // counts as delivered. No Teslim Edilen fiş named HRK-{HareketID}-T... may
                        // exist either. For example, Miktar 10 with remainder 10 and no HRK fiş
                        // removes the log, while a remainder of 7 keeps it. A log with no matching
                        // movement row is never touched, because of the inner join.
                        cmd3.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text goes to the log; the exception itself is dropped here.
                Logger.Kaydet("Uyarı", "TeslimatYonetimi", "TemizleYetimTeslimatLoglari uyarısı: " + ex.Message);
            }
        }

        /// <summary>
        /// This collects every reason the movement is tied to loading or delivery. True means the
        /// movement has links, and detayliMesaj lists them one bullet per line.
        /// </summary>
        public static bool CariHareketeBagliSahaYuklemeFisiVarMi(int hareketId, out string detayliMesaj)
        {
            // The out value is set before anything else, so every return path, including the early
            // false ones, leaves a defined string for the caller.
            detayliMesaj = string.Empty;
            // Non-positive ids return false without touching the database.
            if (hareketId <= 0) return false;

            try
            {
                // The schema check sits inside the try, so a failure there becomes the error
                // message with a true result, like any other error in this method.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // These locals hold the movement row. They keep their defaults only until the
                    // read below; the method returns earlier when the row is missing.
                    decimal miktar = 0;
                    decimal kalanMiktar = 0;
                    string teslimAck = "";
                    string hareketAck = "";
                    int? fisKalemId = null;

                    // 1. Hareket kaydını oku
                    using (var cmd = new SqlCommand("SELECT ISNULL(Miktar, 0), ISNULL(KalanTeslimMiktar, 0), ISNULL(TeslimAciklama, ''), ISNULL(Aciklama, ''), FisKalemID FROM CariHareketler WHERE HareketID = @hid", conn))
                    {
                        // The movement id is bound as a parameter here and in every later query of
                        // this method, never concatenated into SQL text.
                        cmd.Parameters.AddWithValue("@hid", hareketId);
                        using (var r = cmd.ExecuteReader())
                        {
                            // An unknown movement has no links, so it returns false.
                            if (!r.Read()) return false;
                            // ISNULL in the query turns missing Miktar and KalanTeslimMiktar into
                            // 0, so these conversions never meet DBNull. FisKalemID is read raw
                            // and checked for DBNull on its own.
                            miktar = Convert.ToDecimal(r[0]);
                            kalanMiktar = Convert.ToDecimal(r[1]);
                            teslimAck = r[2].ToString() ?? "";
                            hareketAck = r[3].ToString() ?? "";
                            if (r[4] != DBNull.Value) fisKalemId = Convert.ToInt32(r[4]);
                        }
                    }

                    // Each check below may append bullet lines here. The result is true as soon as
                    // at least one bullet exists, and the bullets are joined with line breaks.
                    List<string> mesajlar = new List<string>();

                    // 2. DOĞRUDAN GÜVENLİ BAĞLANTI: YuklemeEmriKalemleri üzerindeki HareketID bağlantısı
                    bool yuklemeEmriKalemiVar = false;
                    // Only order lines that are not Iptal, on orders that are not Iptal, count as
                    // links. A cancelled order therefore does not block anything.
                    using (var cmdEmirKalemi = new SqlCommand(@"
                        SELECT e.EmirNo, k.PlanlananMiktar, k.TeslimEdilenMiktar, k.KalanMiktar, k.Durum
                        FROM dbo.YuklemeEmriKalemleri k
                        INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                        WHERE k.CariHareketID = @hid AND k.Durum <> N'Iptal' AND e.Durum <> N'Iptal'", conn))
                    {
                        cmdEmirKalemi.Parameters.AddWithValue("@hid", hareketId);
                        using (var rEmirKalemi = cmdEmirKalemi.ExecuteReader())
                        {
                            // Each matching order line can add up to two bullets: one when
                            // something still waits (KalanMiktar above 0) and one when anything
                            // was delivered. A line with 4 of 10 delivered and 6 left adds both
                            // bullets.
                            while (rEmirKalemi.Read())
                            {
                                // The flag is set for every row found, even one where both
                                // quantities are zero. That row adds no bullet, but it still turns
                                // off the legacy loading check and the log-sum check below.
                                yuklemeEmriKalemiVar = true;
                                string emirNo = rEmirKalemi["EmirNo"]?.ToString() ?? "";
                                // These three columns are read without ISNULL. A NULL in any of
                                // them throws, and the outer catch then reports it as a check
                                // error with a true result.
                                decimal pMik = Convert.ToDecimal(rEmirKalemi["PlanlananMiktar"]);
                                decimal tMik = Convert.ToDecimal(rEmirKalemi["TeslimEdilenMiktar"]);
                                decimal kMik = Convert.ToDecimal(rEmirKalemi["KalanMiktar"]);

                                if (kMik > 0)
                                    mesajlar.Add($"  • Bu hareket YÜKLEME NOKTASINDA beklemektedir (Emir: {emirNo}, Kalan: {kMik:0.##} / {pMik:0.##}).");
                                if (tMik > 0)
                                    mesajlar.Add($"  • Bu harekete bağlı {tMik:0.##} adet TESLİM EDİLMİŞ kayıt bulunmaktadır (Emir: {emirNo}).");
                            }
                        }
                    }

                    // BİÇİMSİZ (LEGACY) YÜKLEME KONTROLÜ: Eğer EmirKalemleri üzerinden bulunamadıysa ama hareket yükleme noktasındaysa
                    if (!yuklemeEmriKalemiVar && (kalanMiktar > 0 || 
                        (teslimAck != null && teslimAck.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0) || 
                        (teslimAck != null && teslimAck.IndexOf("Yukleme", StringComparison.OrdinalIgnoreCase) >= 0) || 
                        (hareketAck != null && hareketAck.IndexOf("Yükleme Noktası", StringComparison.OrdinalIgnoreCase) >= 0) || 
                        (hareketAck != null && hareketAck.IndexOf("Yukleme", StringComparison.OrdinalIgnoreCase) >= 0)))
                    {
                        // Without an order line, the movement counts as waiting at the loading
                        // point in several cases. These are a positive remainder, TeslimAciklama
                        // containing Yükleme or Yukleme, or Aciklama containing Yükleme Noktası or
                        // Yukleme. Each test ignores case ordinally.
                        mesajlar.Add($"  • Bu hareket şu anda YÜKLEME NOKTASINDA beklemektedir (Kalan Miktar: {kalanMiktar:0.##} / {miktar:0.##}).");
                    }

                    // 3. Hareketin bağlı olduğu tüm teslim fişleri
                    List<string> bagliTeslimFisleri = new List<string>();
                    // The pattern HRK-{id}-T% finds delivery fişes made for this movement by the
                    // fiş-based path; for movement 42 it is HRK-42-T%. Every fiş type is listed
                    // here, not only Teslim Edilen ones.
                    using (var cmd2 = new SqlCommand("SELECT FisNo, FisTuru FROM Fisler WHERE FisNo LIKE @pat", conn))
                    {
                        cmd2.Parameters.AddWithValue("@pat", $"HRK-{hareketId}-T%");
                        using (var r2 = cmd2.ExecuteReader())
                        {
                            while (r2.Read())
                            {
                                // Each entry reads "FisNo (FisTuru)", so the message shows which
                                // kind of fiş matched.
                                bagliTeslimFisleri.Add($"{r2["FisNo"]} ({r2["FisTuru"]})");
                            }
                        }
                    }
                    if (bagliTeslimFisleri.Count > 0)
                    {
                        // All matched fişes share one bullet, joined with commas on an indented
                        // second line.
                        mesajlar.Add($"  • Bu harekete bağlı Teslim Edilmiş fiş(ler) bulunmaktadır:\n    " + string.Join(", ", bagliTeslimFisleri));
                    }

                    // HareketID bağlantısı boş olabilen eski teslimat loglarını da kap
                    if (!yuklemeEmriKalemiVar)
                    {
                        // This sum runs only when no order line matched. With an order line,
                        // delivered quantities were already taken from the line itself above. Rows
                        // whose IslemTuru contains İptal or Geri Al are left out, so return
                        // entries do not count as deliveries.
                        using (var cmdLog = new SqlCommand(@"
                            SELECT ISNULL(SUM(TeslimMiktar), 0)
                            FROM dbo.TeslimatHareketleri
                            WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'", conn))
                        {
                            cmdLog.Parameters.AddWithValue("@hid", hareketId);
                            // SUM over no rows is NULL, and ISNULL turns it into 0, so
                            // ExecuteScalar always returns a number here.
                            decimal logMiktari = Convert.ToDecimal(cmdLog.ExecuteScalar());
                            if (logMiktari > 0)
                            {
                                mesajlar.Add($"  • Bu harekete ait teslimat geçmişi ve teslim edilmiş miktarlar ({logMiktari:0.##} Adet) mevcuttur.");
                            }
                        }
                    }

                    // 4. Hareketin bağlı olduğu TAM ANA FIS (Satış/Alış/Teklif)
                    int anaFisId = 0;
                    string anaFisNo = "";
                    string anaFisTuru = "";
                    string anaAciklama = "";

                    // A movement linked to a fiş line finds its parent fiş through that line. Its
                    // description is then not parsed at all, even if it names a different fiş.
                    if (fisKalemId.HasValue && fisKalemId.Value > 0)
                    {
                        using (var cmd1 = new SqlCommand(@"
                            SELECT f.FisID, f.FisNo, f.FisTuru, ISNULL(f.Aciklama, '')
                            FROM FisKalemleri fk
                            INNER JOIN Fisler f ON fk.FisID = f.FisID
                            WHERE fk.KalemID = @fkid", conn))
                        {
                            // The lookup joins FisKalemleri to Fisler, so a line whose fiş no
                            // longer exists gives no row and leaves the parent unresolved.
                            cmd1.Parameters.AddWithValue("@fkid", fisKalemId.Value);
                            using (var r1 = cmd1.ExecuteReader())
                            {
                                if (r1.Read())
                                {
                                    anaFisId = Convert.ToInt32(r1[0]);
                                    anaFisNo = r1[1].ToString() ?? "";
                                    anaFisTuru = r1[2].ToString() ?? "";
                                    anaAciklama = r1[3].ToString() ?? "";
                                }
                            }
                        }
                    }
                    else
                    {
                        // FisKalemID boşsa, Aciklama içindeki fiş numarasından doğru fişi çöz
                        if (hareketAck != null && (
                            hareketAck.IndexOf("FİŞ NO:", StringComparison.OrdinalIgnoreCase) >= 0 || 
                            hareketAck.IndexOf("Fiş No:", StringComparison.OrdinalIgnoreCase) >= 0 || 
                            hareketAck.IndexOf("FİS NO:", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            hareketAck.IndexOf("Fis No:", StringComparison.OrdinalIgnoreCase) >= 0))
                        {
                            // Four spellings of the fiş-number label are checked. The value after
                            // the label runs up to the first space, closing bracket or line break.
                            string[] patterns = new[] { "FİŞ NO:", "Fiş No:", "FİS NO:", "Fis No:" };
                            // The spellings differ in İ versus i and Ş versus S, which ordinal
                            // case-insensitive matching does not treat as equal. Each one is
                            // therefore tried, in array order, and the first that occurs wins.
                            string patternFound = patterns.FirstOrDefault(p => hareketAck.IndexOf(p, StringComparison.OrdinalIgnoreCase) >= 0);
                            if (!string.IsNullOrEmpty(patternFound))
                            {
                                int extPos = hareketAck.IndexOf(patternFound, StringComparison.OrdinalIgnoreCase);
                                // The text after the label is trimmed before cutting. For "Fiş No:
                                // SFAT-12 (x)" this gives "SFAT-12 (x)", and the cut below leaves
                                // "SFAT-12".
                                string tempStr = hareketAck.Substring(extPos + patternFound.Length).Trim();
                                int spaceBracketParenPos = tempStr.IndexOfAny(new char[] { ' ', ')', ']', '\r', '\n' });
                                // A position of 0 would leave an empty token, so the cut is
                                // applied only past the first character.
                                if (spaceBracketParenPos > 0)
                                {
                                    tempStr = tempStr.Substring(0, spaceBracketParenPos).Trim();
                                }

                                if (!string.IsNullOrWhiteSpace(tempStr))
                                {
                                    // The extracted token must match a fiş number exactly; there
                                    // is no prefix or LIKE matching here.
                                    using (var cmdFNum = new SqlCommand("SELECT FisID, FisNo, FisTuru, ISNULL(Aciklama, '') FROM Fisler WHERE FisNo = @fno", conn))
                                    {
                                        cmdFNum.Parameters.AddWithValue("@fno", tempStr);
                                        using (var rFNum = cmdFNum.ExecuteReader())
                                        {
                                            // Only the first returned row is used if the number is
                                            // not unique.
                                            if (rFNum.Read())
                                            {
                                                anaFisId = Convert.ToInt32(rFNum[0]);
                                                anaFisNo = rFNum[1].ToString() ?? "";
                                                anaFisTuru = rFNum[2].ToString() ?? "";
                                                anaAciklama = rFNum[3].ToString() ?? "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The classification below is ordered. A Teslim Edilen fiş gets only the
                    // delivered bullet, even when its description also mentions loading or its
                    // type contains Saha.
                    if (anaFisId > 0)
                    {
                        if (anaFisTuru.Equals("Teslim Edilen", StringComparison.OrdinalIgnoreCase))
                        {
                            mesajlar.Add($"  • Bu hareket, TESLİM EDİLMİŞ olan '{anaFisNo}' numaralı fişe bağlıdır.");
                        }
                        else if (anaAciklama.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0 || 
                                 anaAciklama.IndexOf("Yukleme", StringComparison.OrdinalIgnoreCase) >= 0 || 
                                 anaFisTuru.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            mesajlar.Add($"  • Bu hareket, YÜKLEME NOKTASINDA aktif olan '{anaFisNo}' numaralı fişe bağlıdır.");
                        }
                        else if (anaFisTuru.IndexOf("Saha", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            mesajlar.Add($"  • Bu hareket, bekleyen '{anaFisNo}' numaralı Mobil Saha Siparişi fişine bağlıdır.");
                        }

                        // Bu fişe bağlı diğer tüm TESLİM EDİLEN fişleri say
                        using (var cmdFisCnt = new SqlCommand("SELECT COUNT(*) FROM Fisler WHERE FisNo LIKE @pat AND FisTuru = 'Teslim Edilen'", conn))
                        {
                            // The -T% pattern on the parent number counts its delivery children;
                            // for parent SFAT-12 the pattern is SFAT-12-T%, and only Teslim Edilen
                            // children count.
                            cmdFisCnt.Parameters.AddWithValue("@pat", anaFisNo + "-T%");
                            int diger = Convert.ToInt32(cmdFisCnt.ExecuteScalar());
                            if (diger > 0)
                            {
                                mesajlar.Add($"  • Bu hareketin bağlı olduğu '{anaFisNo}' fişine ait {diger} adet teslimat fişi bulunmaktadır.");
                            }
                        }
                    }

                    // Any single bullet is enough for true. The caller gets every reason at once,
                    // one per line.
                    if (mesajlar.Count > 0)
                    {
                        detayliMesaj = string.Join("\n", mesajlar);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error also returns true, carrying the error text as the message. A failed
                // check is therefore handled by the caller the same way as a found link.
                detayliMesaj = "Bağlantı kontrolü sırasında hata: " + ex.Message;
                return true;
            }

            // False is reached only when the movement exists, every check ran and none added a
            // bullet.
            return false;
        }
        
        /// <summary>
        /// This is the same link check as the movement version, keyed by fiş. It reports orders
        /// sourced from the fiş or its lines, its delivery state and its -T delivery fişes.
        /// </summary>
        public static bool FiseBagliSahaYuklemeTeslimatVarMi(int fisId, out string detayliMesaj)
        {
            // The message starts empty so that every return path leaves a defined out value.
            detayliMesaj = string.Empty;
            // Non-positive ids return false without opening a connection.
            if (fisId <= 0) return false;

            try
            {
                // As in the movement check, the schema call sits inside the try, so its failure
                // becomes a true result with an error message.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    string fisNo = "";
                    string fisTuru = "";
                    string fisAciklama = "";

                    using (var cmd = new SqlCommand("SELECT FisNo, FisTuru, ISNULL(Aciklama, '') FROM Fisler WHERE FisID = @fid", conn))
                    {
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        using (var r = cmd.ExecuteReader())
                        {
                            // A fiş id that does not exist returns false, meaning no links.
                            if (!r.Read()) return false;
                            fisNo = r[0].ToString() ?? "";
                            fisTuru = r[1].ToString() ?? "";
                            fisAciklama = r[2].ToString() ?? "";
                        }
                    }

                    List<string> mesajlar = new List<string>();

                    // 1. Fişe bağlı tüm yükleme emirlerini ve teslimat miktarlarını kontrol et
                    using (var cmdEmirler = new SqlCommand(@"
                        SELECT e.EmirNo, ISNULL(SUM(k.TeslimEdilenMiktar), 0) AS Teslim, ISNULL(SUM(k.KalanMiktar), 0) AS Kalan
                        FROM dbo.YuklemeEmirleri e
                        INNER JOIN dbo.YuklemeEmriKalemleri k ON e.EmirID = k.EmirID
                        WHERE (e.KaynakFisID = @fid OR k.FisID = @fid) AND e.Durum <> N'Iptal' AND k.Durum <> N'Iptal'
                        GROUP BY e.EmirNo", conn))
                    {
                        // Orders match either by their source fiş (KaynakFisID) or by any line
                        // pointing at this fiş. Quantities are summed per order number over
                        // non-cancelled lines. One order with lines of 2 and 3 delivered and 5
                        // left therefore gives Teslim 5 and Kalan 5.
                        cmdEmirler.Parameters.AddWithValue("@fid", fisId);
                        using (var rE = cmdEmirler.ExecuteReader())
                        {
                            while (rE.Read())
                            {
                                string emirNo = rE["EmirNo"]?.ToString() ?? "";
                                decimal tMik = Convert.ToDecimal(rE["Teslim"]);
                                decimal kMik = Convert.ToDecimal(rE["Kalan"]);

                                // An order can add two bullets, one for what is waiting and one
                                // for what was delivered, in that order.
                                if (kMik > 0)
                                    mesajlar.Add($"  • '{fisNo}' fişine bağlı Yükleme Emri ({emirNo}) YÜKLEME NOKTASINDA beklemektedir (Kalan: {kMik:0.##}).");
                                if (tMik > 0)
                                    mesajlar.Add($"  • '{fisNo}' fişine bağlı Yükleme Emri ({emirNo}) için {tMik:0.##} adet teslimat kaydı vardır.");
                            }
                        }
                    }

                    // Only one of these two bullets can be added. A delivered fiş is not also
                    // tested for loading markers, and the loading test reads both the description
                    // and the type.
                    if (fisTuru.Equals("Teslim Edilen", StringComparison.OrdinalIgnoreCase))
                        mesajlar.Add($"  • '{fisNo}' numaralı fiş TESLİM EDİLENLER listesindedir.");
                    else if (fisAciklama.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0 || 
                             fisAciklama.IndexOf("Yukleme", StringComparison.OrdinalIgnoreCase) >= 0 || 
                             fisTuru.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0)
                        mesajlar.Add($"  • '{fisNo}' numaralı fiş YÜKLEME NOKTASINDA beklemektedir.");

                    // Delivery children are counted by the number pattern fisNo-T%, restricted to
                    // Teslim Edilen.
                    using (var cmd2 = new SqlCommand("SELECT COUNT(*) FROM Fisler WHERE FisNo LIKE @pat AND FisTuru = 'Teslim Edilen'", conn))
                    {
                        cmd2.Parameters.AddWithValue("@pat", fisNo + "-T%");
                        int diger = Convert.ToInt32(cmd2.ExecuteScalar());
                        if (diger > 0) mesajlar.Add($"  • Bu fişe ait {diger} adet teslimat fişi bulunmaktadır.");
                    }

                    if (mesajlar.Count > 0)
                    {
                        detayliMesaj = string.Join("\n", mesajlar);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the movement check, an error yields true with the error text, so callers
                // treat a failed check as blocking.
                detayliMesaj = "Bağlantı kontrolü sırasında hata: " + ex.Message;
                return true;
            }

            // False means the fiş exists and no order, state or child fiş was found for it.
            return false;
        }

        #region Log Kaydet

        /// <summary>
        /// One delivery line passed between the UI and the delivery methods. Which ids matter
        /// depends on the path. The order-line path reads EmirID and EmirKalemID, the fiş path
        /// reads KalemID and FisID, and movement lines use HareketID. A line with several ids set
        /// can pass through more than one step.
        /// </summary>
        public class TeslimKalemModel
        {
            /// <summary>
            /// KalemID is a FisKalemleri line id. GetEmirDetayKalemleri fills it from the order
            /// line's FisKalemID, with 0 when there is none.
            /// </summary>
            public int KalemID { get; set; }
            /// <summary>
            /// The fiş path fills FisID from KalemID when it arrives as 0.
            /// </summary>
            public int FisID { get; set; }
            public int HareketID { get; set; }
            public int EmirID { get; set; }
            public int EmirKalemID { get; set; }
            public int StokID { get; set; }
            public int DepoID { get; set; }
            public string UrunAdi { get; set; } = string.Empty;
            /// <summary>
            /// In the fiş path this is the ordered quantity. Any line whose TeslimMiktar is below
            /// it makes the delivery partial. GetEmirDetayKalemleri instead sets it to the order
            /// line's remainder.
            /// </summary>
            public decimal SiparisMiktar { get; set; }
            /// <summary>
            /// The quantity to deliver in this call. The order-line path processes only lines where
            /// it is positive.
            /// </summary>
            public decimal TeslimMiktar { get; set; }
            public decimal BirimFiyat { get; set; }
            /// <summary>
            /// When null, the call's default date is used, which is the first dated line or the
            /// current time.
            /// </summary>
            public DateTime? TeslimTarihi { get; set; }
            public string TeslimatGrupNo { get; set; } = string.Empty;
        }

        /// <summary>
        /// This writes one delivery log inside the caller's transaction. TeslimTutar is stored as
        /// quantity times unit price, for example 3 × 12.50 = 37.50.
        /// </summary>
        public static void TeslimatLogKaydet(SqlConnection conn, SqlTransaction tran, int? hareketId, int? fisKalemId, int? fisId, int? cariId, 
            string islemTuru, string urunAdi, decimal sipMiktar, decimal tesMiktar, decimal kalanMiktar, decimal birimFiyat, string kullanici, string aciklama,
            DateTime? islemTarihi = null, int? emirId = null, int? emirKalemId = null, string teslimatGrupNo = null)
        {
            // The command joins the caller's transaction, so the log row commits or rolls back
            // with the delivery it records. The connection must already be open.
            using (SqlCommand cmd = new SqlCommand(@"
                INSERT INTO dbo.TeslimatHareketleri 
                    (HareketID, FisKalemID, FisID, CariID, Tarih, IslemTuru, UrunAdi, SiparisMiktar, TeslimMiktar, KalanMiktar, BirimFiyat, TeslimTutar, Kullanici, Aciklama, EmirID, EmirKalemID, TeslimatGrupNo)
                VALUES 
                    (@hid, @fkid, @fid, @cid, @tar, @tur, @urun, @sip, @tes, @kalan, @bf, @tt, @kullanici, @ack, @eid, @ekid, @grup)", conn, tran))
            {
                // Nullable ids become DBNull, so a missing link is stored as NULL rather than 0.
                // The cleanup and lookup queries rely on IS NULL tests for these columns.
                cmd.Parameters.AddWithValue("@hid", hareketId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@fkid", fisKalemId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@fid", fisId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@cid", cariId ?? (object)DBNull.Value);
                // When no date is passed, the current local time is used.
                cmd.Parameters.AddWithValue("@tar", islemTarihi ?? DateTime.Now);
                // A null operation type defaults to Teslimat, one of the three types
                // GuncelleTeslimAciklamaVirgullu lists in its delivery text.
                cmd.Parameters.AddWithValue("@tur", islemTuru ?? "Teslimat");
                // The product name is cleaned with TemizleHareketAciklamasi before storage, with
                // null treated as empty.
                cmd.Parameters.AddWithValue("@urun", SahaSiparisYonetimi.TemizleHareketAciklamasi(urunAdi ?? ""));
                cmd.Parameters.AddWithValue("@sip", sipMiktar);
                cmd.Parameters.AddWithValue("@tes", tesMiktar);
                cmd.Parameters.AddWithValue("@kalan", kalanMiktar);
                cmd.Parameters.AddWithValue("@bf", birimFiyat);
                cmd.Parameters.AddWithValue("@tt", tesMiktar * birimFiyat);
                // A null user or description is stored as an empty string, not NULL.
                cmd.Parameters.AddWithValue("@kullanici", kullanici ?? "");
                cmd.Parameters.AddWithValue("@ack", aciklama ?? "");
                cmd.Parameters.AddWithValue("@eid", emirId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@ekid", emirKalemId ?? (object)DBNull.Value);
                // A blank group number is stored as NULL, so group-based reversal does not pick up
                // this row.
                cmd.Parameters.AddWithValue("@grup", string.IsNullOrWhiteSpace(teslimatGrupNo) ? (object)DBNull.Value : teslimatGrupNo);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// CariHareketler'deki TeslimAciklama alanını TeslimatHareketleri'ndeki tüm SAHA teslimatlarının virgülle birleştirilmiş halinden yeniden hesaplar.
        /// </summary>
        public static void GuncelleTeslimAciklamaVirgullu(SqlConnection conn, SqlTransaction tran, int hareketId, decimal kalanMiktar)
        {
            // Parts are collected oldest first, so the rebuilt text reads in delivery order.
            List<string> parcalar = new List<string>();
            
            // Sadece gerçek saha teslimatlarının loglarını oku
            using (var cmd = new SqlCommand(@"
                SELECT Tarih, TeslimMiktar
                FROM dbo.TeslimatHareketleri 
                WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru IN (N'Teslimat', N'Kısmi Teslimat', N'Tam Teslimat')
                ORDER BY Tarih ASC, TeslimatID ASC", conn, tran))
            {
                // Only the three delivery types count. Return entries such as Kısmi İade / Geri
                // Alındı, stored in the same table, never appear in this text.
                cmd.Parameters.AddWithValue("@hid", hareketId);
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // Each log becomes "n Adet Teslim Edildi (dd.MM HH:mm)". The year is left
                        // out, and a quantity like 2.50 prints as 2.5.
                        decimal mik = Convert.ToDecimal(r["TeslimMiktar"]);
                        DateTime tar = Convert.ToDateTime(r["Tarih"]);
                        parcalar.Add($"{mik:0.##} Adet Teslim Edildi ({tar:dd.MM HH:mm})");
                    }
                }
            }

            // The text stays empty when there are no logs and nothing is left. The update below
            // then clears the field.
            string yeniAciklama = "";
            if (parcalar.Count > 0)
            {
                // All parts share one line, separated by commas, followed by either the remainder
                // or a completion note.
                string dokum = string.Join(", ", parcalar);
                // For example, logs of 3 and 2 with 5 left give "3 Adet Teslim Edildi (01.03
                // 10:00), 2 Adet Teslim Edildi (02.03 09:30) - Kalan: 5 Adet".
                yeniAciklama = kalanMiktar > 0 ? $"{dokum} - Kalan: {kalanMiktar:0.##} Adet" : dokum + " - Teslimat Tamamlandı";
            }
            else if (kalanMiktar > 0)
            {
                // Hiç saha teslimatı yoksa ama yüklemedeyse
                yeniAciklama = $"(Yükleme Noktasına Gönderildi) - kalan {kalanMiktar:0.##}";
            }

            // The update runs in the caller's transaction, so it sees log rows inserted or deleted
            // earlier in that same transaction.
            using (var cmd = new SqlCommand("UPDATE CariHareketler SET TeslimAciklama = @ack WHERE HareketID = @hid", conn, tran))
            {
                // With no logs and nothing left, the field is cleared to NULL.
                cmd.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(yeniAciklama) ? (object)DBNull.Value : yeniAciklama);
                cmd.Parameters.AddWithValue("@hid", hareketId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Cari Ekstre üzerindeki tüm teslimat bilgilerini, miktarlarını ve tarihlerini toplar ve tooltip için okunaklı bir metin olarak döner.
        /// </summary>
        public static string GetTeslimatEkstreTooltip(int hareketId)
        {
            // Any error is logged and turned into a null result, which callers also get when there
            // is nothing to show.
            try
            {
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Yükleme emri bağlantısı var mı?
                    bool yuklemedeVar = false;
                    // These defaults stand when no order line exists; emirTarihi then falls back
                    // to today until the movement date replaces it.
                    decimal planMiktar = 0;
                    decimal kalanMiktar = 0;
                    DateTime emirTarihi = DateTime.Today;
                    int emirKalemId = 0;

                    // Only the newest active order line for the movement is used.
                    using (var cmd = new SqlCommand(@"
                        SELECT TOP 1 k.EmirKalemID, k.PlanlananMiktar, k.KalanMiktar, e.Tarih
                        FROM dbo.YuklemeEmriKalemleri k
                        INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                        WHERE k.CariHareketID = @hid AND k.Durum <> N'Iptal' AND e.Durum <> N'Iptal'
                        ORDER BY k.EmirKalemID DESC", conn))
                    {
                        // The newest active line wins when a movement has several order lines;
                        // older lines are not shown.
                        cmd.Parameters.AddWithValue("@hid", hareketId);
                        using (var r = cmd.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                yuklemedeVar = true;
                                emirKalemId = Convert.ToInt32(r["EmirKalemID"]);
                                planMiktar = Convert.ToDecimal(r["PlanlananMiktar"]);
                                kalanMiktar = Convert.ToDecimal(r["KalanMiktar"]);
                                emirTarihi = Convert.ToDateTime(r["Tarih"]);
                            }
                        }
                    }

                    // CariHareketler üzerinden güncel durum
                    string ackStr = "";
                    // With an order line, the plan quantity is what the tooltip shows. Without
                    // one, it is the movement's Miktar.
                    decimal gercekMiktar = planMiktar;
                    DateTime fisTarihi = emirTarihi;
                    decimal cariKalan = 0;

                    // The movement row is read in every case. An unknown movement returns null
                    // even when an order line for it exists.
                    using (var cmd = new SqlCommand("SELECT Tarih, ISNULL(Miktar, 0), ISNULL(KalanTeslimMiktar, 0), ISNULL(TeslimAciklama, '') FROM CariHareketler WHERE HareketID = @hid", conn))
                    {
                        cmd.Parameters.AddWithValue("@hid", hareketId);
                        using (var r = cmd.ExecuteReader())
                        {
                            if (!r.Read()) return null;
                            // The movement date always replaces the order date and is what the
                            // no-log line shows.
                            fisTarihi = Convert.ToDateTime(r[0]);
                            if (!yuklemedeVar) gercekMiktar = Convert.ToDecimal(r[1]);
                            // The movement's own remainder is kept apart and used only when there
                            // is no order line.
                            cariKalan = Convert.ToDecimal(r[2]);
                            ackStr = r[3].ToString() ?? "";
                        }
                    }

                    if (!yuklemedeVar)
                    {
                        // Yüklemede değilse (EmirKalemID yoksa) kalan miktar cari hareketten alınır
                        kalanMiktar = cariKalan;
                        if (string.IsNullOrWhiteSpace(ackStr) && kalanMiktar == 0)
                        {
                            return null; // Tamamlanmış ve teslimatı olmayan normal sevkiyat
                        }

                        // The cancel test uses case-sensitive Contains on İptal or Iptal in the
                        // delivery text.
                        if (ackStr.Contains("İptal") || ackStr.Contains("Iptal"))
                        {
                            return null; // İptal edilmiş
                        }
                    }

                    List<string> akis = new List<string>();

                    // EmirKalemID bazlı logları ara
                    using (var cmdLog = new SqlCommand(yuklemedeVar ? @"SELECT Tarih, IslemTuru, TeslimMiktar, KalanMiktar, Kullanici
                            FROM dbo.TeslimatHareketleri
                            WHERE (EmirKalemID = @ekid OR HareketID = @hid) AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'
                            ORDER BY Tarih ASC, TeslimatID ASC" : @"SELECT Tarih, IslemTuru, TeslimMiktar, KalanMiktar, Kullanici
                            FROM dbo.TeslimatHareketleri
                            WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'
                            ORDER BY Tarih ASC, TeslimatID ASC", conn))
                    {
                        // Both parameters are bound in either case; the movement-only query simply
                        // does not reference @ekid.
                        cmdLog.Parameters.AddWithValue("@hid", hareketId);
                        cmdLog.Parameters.AddWithValue("@ekid", emirKalemId);
                        using (var r = cmdLog.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                DateTime t = Convert.ToDateTime(r["Tarih"]);
                                decimal tMik = Convert.ToDecimal(r["TeslimMiktar"]);
                                decimal km = Convert.ToDecimal(r["KalanMiktar"]);
                                string kull = r["Kullanici"]?.ToString() ?? "";
                                // The user appears in brackets only when the log has a non-blank
                                // name.
                                string kullanici = !string.IsNullOrWhiteSpace(kull) ? " (" + kull + ")" : "";
                                // Each row shows the full date and time, the delivered amount and
                                // the remainder stored on that log, not a recomputed one.
                                akis.Add($"• {t:dd.MM.yyyy HH:mm} | Teslim Edildi: {tMik:0.##} Adet{kullanici} - Kalan: {km:0.##} Adet");
                            }
                        }
                    }

                    // With no delivery logs, a single "sent to loading point" line is shown using
                    // the movement date.
                    if (akis.Count == 0)
                    {
                        akis.Add($"• {fisTarihi:dd.MM.yyyy HH:mm} | Yükleme Noktasına Alındı: {gercekMiktar:0.##} Adet");
                    }

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    // The tooltip has three parts: a heading, one line per flow entry, and a
                    // separator followed by a single status line.
                    sb.AppendLine("TESLİMAT AKIŞI:");
                    foreach (var s in akis) sb.AppendLine(s);
                    
                    sb.AppendLine("───────────────────────────────────────");

                    // The status reads "complete" only when nothing is left and there is an order
                    // line or the existing text already says delivered.
                    if (kalanMiktar <= 0 && (yuklemedeVar || (akis.Count > 0 && (ackStr.Contains("Teslim Edildi") || ackStr.Contains("Tamamlandı")))))
                    {
                        sb.Append("Durum: Teslimat Tamamlandı");
                    }
                    else if (kalanMiktar > 0 || yuklemedeVar || ackStr.Contains("Yükleme Noktasına Gönderildi"))
                    {
                        // Any remainder, any order line, or text saying it was sent to the loading
                        // point gives the waiting status. With an order line, this branch is
                        // reached only while something is left, since a zero remainder matched the
                        // first test.
                        sb.Append($"Durum: Yüklemede Bekliyor - Kalan: {kalanMiktar:0.##} Adet");
                    }
                    else
                    {
                        // Bekliyor appears only without an order line, when nothing is left and
                        // the text reports neither completion nor loading.
                        sb.Append("Durum: Bekliyor");
                    }

                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged as warnings and null is returned, so the caller shows no
                // tooltip rather than failing.
                Logger.Kaydet("Uyarı", "TeslimatYonetimi", "Tooltip okuma hatası: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Mobil arayüz için bir kalemin teslimat geçmişini (yüklemeye alınma ve teslimatlar) getirir.
        /// </summary>
        public static List<TeslimatGecmisModel> GetTeslimatGecmisi(SqlConnection conn, int? hareketId, int? fisKalemId, int? fisId, string urunAdi, decimal anaMiktar, decimal kalanMiktar, DateTime? siparisTarih, int? emirKalemId = null, int? emirId = null)
        {
            // The list is returned even on error, holding whatever rows were read before the
            // failure, without normalization.
            List<TeslimatGecmisModel> gecmis = new List<TeslimatGecmisModel>();

            try
            {
                // 0. Eğer emirKalemId verilmişse, yöntem doğrudan O emir kalemine aitmiş gibi çalışır
                if (emirKalemId.HasValue && emirKalemId.Value > 0)
                {
                    // These start from the caller's values and are overridden by the order line
                    // when it exists.
                    DateTime? effectiveSiparisTarih = siparisTarih;
                    decimal effectiveAnaMiktar = anaMiktar;
                    // The order line's planned quantity and its order date replace the caller's
                    // quantity and date as the base for the history.
                    using (var cmdSip = new SqlCommand(@"
                        SELECT k.PlanlananMiktar, e.Tarih
                        FROM dbo.YuklemeEmriKalemleri k
                        INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                        WHERE k.EmirKalemID = @ekid", conn))
                    {
                        cmdSip.Parameters.AddWithValue("@ekid", emirKalemId.Value);
                        using (var rSip = cmdSip.ExecuteReader())
                        {
                            if (rSip.Read())
                            {
                                effectiveAnaMiktar = Convert.ToDecimal(rSip[0]);
                                effectiveSiparisTarih = Convert.ToDateTime(rSip[1]);
                            }
                        }
                    }

                    // Logs match the order line, or the movement when a positive movement id is
                    // given. The @hid > 0 guard stops a 0 from matching anything.
                    using (var cmd = new SqlCommand(@"
                        SELECT Tarih, IslemTuru, SiparisMiktar, TeslimMiktar, KalanMiktar, Kullanici, Aciklama
                        FROM dbo.TeslimatHareketleri
                        WHERE (EmirKalemID = @ekid OR (HareketID = @hid AND @hid > 0))
                          AND TeslimMiktar > 0
                          AND IslemTuru NOT LIKE N'%İptal%'
                          AND IslemTuru NOT LIKE N'%Geri Al%'
                        ORDER BY Tarih ASC, TeslimatID ASC", conn))
                    {
                        cmd.Parameters.AddWithValue("@ekid", emirKalemId.Value);
                        // A null movement id is sent as 0, so the SQL guard turns the movement
                        // branch off.
                        cmd.Parameters.AddWithValue("@hid", hareketId ?? 0);
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string iTur = r["IslemTuru"]?.ToString() ?? "";
                                // Entries whose type contains Yükleme or Yukleme show as
                                // "Yüklemeye Alındı". Every other entry shows as delivered, which
                                // is what the later Teslim filter relies on.
                                gecmis.Add(new TeslimatGecmisModel
                                {
                                    Tarih = Convert.ToDateTime(r["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                                    IslemTuru = (iTur.Contains("Yükleme") || iTur.Contains("Yukleme")) ? "Yüklemeye Alındı" : "Teslim Edildi",
                                    SiparisMiktar = effectiveAnaMiktar,
                                    TeslimMiktar = Convert.ToDecimal(r["TeslimMiktar"]),
                                    KalanMiktar = Convert.ToDecimal(r["KalanMiktar"]),
                                    Kullanici = r["Kullanici"]?.ToString() ?? "",
                                    Aciklama = r["Aciklama"]?.ToString() ?? ""
                                });
                            }
                        }
                    }
                    // The effective order quantity and date feed the normalization. It adds the
                    // loading entry when missing and recomputes every remainder, so the
                    // KalanMiktar values read above are overwritten.
                    NormalizeGecmisListesi(gecmis, effectiveAnaMiktar, effectiveSiparisTarih ?? DateTime.Today);
                    // With an order line the method stops here; the movement and fiş branches are
                    // not tried.
                    return gecmis;
                }

                // 1. EĞER HAREKET ID VARSA (KESİN EŞLEŞME - ÜRÜN/STOK SINIRLANDIRILMADAN KALDIRILDI, ADİ HESAPTAN GELEN SİPARİŞ DESTEĞİ)
                if (hareketId.HasValue && hareketId.Value > 0)
                {
                    // This is the movement branch: all non-cancelled positive logs for the
                    // movement, oldest first. Unlike the order-line branch, only Yükleme with ü
                    // marks a loading entry here.
                    using (SqlCommand cmd = new SqlCommand(@"
                        SELECT Tarih, IslemTuru, SiparisMiktar, TeslimMiktar, KalanMiktar, Kullanici, Aciklama 
                        FROM dbo.TeslimatHareketleri 
                        WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'
                        ORDER BY Tarih ASC, TeslimatID ASC", conn))
                    {
                        cmd.Parameters.AddWithValue("@hid", hareketId.Value);
                        using (SqlDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string iTur = r["IslemTuru"]?.ToString() ?? "";
                                gecmis.Add(new TeslimatGecmisModel
                                {
                                    Tarih = Convert.ToDateTime(r["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                                    IslemTuru = iTur.Contains("Yükleme") ? "Yüklemeye Alındı" : "Teslim Edildi",
                                    SiparisMiktar = anaMiktar,
                                    TeslimMiktar = Convert.ToDecimal(r["TeslimMiktar"]),
                                    KalanMiktar = Convert.ToDecimal(r["KalanMiktar"]),
                                    Kullanici = r["Kullanici"]?.ToString() ?? "",
                                    Aciklama = r["Aciklama"]?.ToString() ?? ""
                                });
                            }
                        }
                    }

                    // DESTEK: Eğer TeslimatHareketleri'nde log yoksa ama fişleri varsa (eski veriler veya adi hesaplar)
                    if (gecmis.Count == 0)
                    {
                        // The fallback reads the HRK-{id}-T Teslim Edilen fişes. Each fiş line
                        // becomes a delivered entry with user Saha, and its remainder of 0 is
                        // replaced during normalization.
                        using (var cmdF = new SqlCommand(@"
                            SELECT f.Tarih, fk.Miktar, f.Aciklama 
                            FROM Fisler f 
                            INNER JOIN FisKalemleri fk ON f.FisID = fk.FisID 
                            WHERE f.FisNo LIKE @pat AND f.FisTuru = 'Teslim Edilen'
                            ORDER BY f.Tarih ASC", conn))
                        {
                            // The pattern is bound as a parameter, so only the movement id goes
                            // into it.
                            cmdF.Parameters.AddWithValue("@pat", $"HRK-{hareketId.Value}-T%");
                            using (SqlDataReader r = cmdF.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    decimal mik = Convert.ToDecimal(r["Miktar"]);
                                    gecmis.Add(new TeslimatGecmisModel
                                    {
                                        Tarih = Convert.ToDateTime(r["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                                        IslemTuru = "Teslim Edildi",
                                        SiparisMiktar = anaMiktar,
                                        TeslimMiktar = mik,
                                        KalanMiktar = 0,
                                        Kullanici = "Saha",
                                        Aciklama = $"{mik:0.##} Adet Teslim Edildi"
                                    });
                                }
                            }
                        }
                    }

                    // loggedT sums only entries whose type contains Teslim. After the mapping
                    // above, that is every entry except loading ones.
                    decimal loggedT = gecmis.Where(x => x.IslemTuru.Contains("Teslim")).Sum(x => x.TeslimMiktar);
                    // The order size is the larger of the given total and remainder plus
                    // delivered. For example, a total of 8 with 4 left and 6 delivered gives 10.
                    decimal effectiveSiparis = Math.Max(anaMiktar, kalanMiktar + loggedT);
                    NormalizeGecmisListesi(gecmis, effectiveSiparis, siparisTarih ?? DateTime.Today);
                }
                else if ((fisKalemId.HasValue && fisKalemId.Value > 0) || (fisId.HasValue && fisId.Value > 0))
                {
                    // 2. ESKİ SİSTEM GEÇMİŞ İÇİN UYUMLULUK (AMA SADECE BU ÜRÜN İÇİN KISITLANDI)
                    int kid = fisKalemId ?? 0;
                    // A null fiş line or fiş id becomes 0, which the SQL guards below treat as "no
                    // filter on this id".
                    int fid = fisId ?? 0;
                    // emirNo is filled from the fiş's FisNo and is the prefix for the -T fiş
                    // search below. It stays empty when no fiş id is given, and that skips the
                    // search.
                    string emirNo = "";
                    DateTime effectiveSiparisTarih = siparisTarih ?? DateTime.Today;

                    if (fid > 0)
                    {
                        using (SqlCommand cmdFisNo = new SqlCommand("SELECT FisNo, Tarih FROM Fisler WHERE FisID = @fid", conn))
                        {
                            cmdFisNo.Parameters.AddWithValue("@fid", fid);
                            using (SqlDataReader rFisNo = cmdFisNo.ExecuteReader())
                            {
                                if (rFisNo.Read())
                                {
                                    emirNo = rFisNo["FisNo"]?.ToString() ?? "";
                                    // A non-null fiş date replaces the caller's order date for the
                                    // inserted loading entry.
                                    if (rFisNo["Tarih"] != DBNull.Value) effectiveSiparisTarih = Convert.ToDateTime(rFisNo["Tarih"]);
                                }
                            }
                        }
                    }

                    // A) Teslim edilen + Yüklemeye alındı logları (SADECE 'urunAdi' İLE EŞLEŞENLER AKTARILIYOR)
                    using (SqlCommand cmdLog = new SqlCommand(@"
                        SELECT Tarih, IslemTuru, SiparisMiktar, TeslimMiktar, KalanMiktar, Kullanici, Aciklama 
                        FROM dbo.TeslimatHareketleri 
                        WHERE ((FisKalemID = @kid AND @kid > 0) OR (FisID = @fid AND @fid > 0))
                          AND (@uAdi = '' OR UrunAdi = @uAdi)
                          AND (IslemTuru LIKE N'%Teslim%' OR IslemTuru LIKE N'%Yükleme%' OR IslemTuru LIKE '%Yukleme%')
                          AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'
                        ORDER BY Tarih ASC, TeslimatID ASC", conn))
                    {
                        // Logs match the fiş line or the whole fiş, and the @kid > 0 and @fid > 0
                        // guards keep a 0 id from matching. An empty product name turns off the
                        // name filter, so with only a fiş id every product's logs on that fiş come
                        // back.
                        cmdLog.Parameters.AddWithValue("@kid", kid);
                        cmdLog.Parameters.AddWithValue("@fid", fid);
                        cmdLog.Parameters.AddWithValue("@uAdi", urunAdi ?? "");
                        using (SqlDataReader r = cmdLog.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string iTur = r["IslemTuru"]?.ToString() ?? "";
                                gecmis.Add(new TeslimatGecmisModel
                                {
                                    Tarih = Convert.ToDateTime(r["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                                    IslemTuru = (iTur.Contains("Yükleme") || iTur.Contains("Yukleme")) ? "Yüklemeye Alındı" : "Teslim Edildi",
                                    SiparisMiktar = Convert.ToDecimal(r["SiparisMiktar"]),
                                    TeslimMiktar = Convert.ToDecimal(r["TeslimMiktar"]),
                                    KalanMiktar = Convert.ToDecimal(r["KalanMiktar"]),
                                    Kullanici = r["Kullanici"]?.ToString() ?? "",
                                    Aciklama = r["Aciklama"]?.ToString() ?? ""
                                });
                            }
                        }
                    }

                    // B) Geçmişte üretilmiş '-T' fiş numaralarından teslimatları taramak (Log tablolarım yetersizse yedek). (SADECE 'urunAdi' İLE EŞLEŞENLER AKTARILIYOR)
                    if (!string.IsNullOrWhiteSpace(emirNo))
                    {
                        // The second source is delivery fişes named fisNo-T..., filtered by
                        // product name on their lines when a name is given.
                        using (SqlCommand cmdFis = new SqlCommand(@"
                            SELECT f.Tarih, fk.Miktar, f.Aciklama 
                            FROM Fisler f 
                            INNER JOIN FisKalemleri fk ON f.FisID = fk.FisID 
                            WHERE f.FisNo LIKE @pat AND f.FisTuru = 'Teslim Edilen'
                              AND (@uAdi = '' OR fk.UrunAdi = @uAdi)
                            ORDER BY f.Tarih ASC, f.FisID ASC", conn))
                        {
                            cmdFis.Parameters.AddWithValue("@pat", emirNo + "-T%");
                            cmdFis.Parameters.AddWithValue("@uAdi", urunAdi ?? "");
                            using (SqlDataReader r = cmdFis.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    DateTime fisTarih = Convert.ToDateTime(r["Tarih"]);
                                    decimal mik = Convert.ToDecimal(r["Miktar"]);
                                    // The fiş time is formatted exactly like the log entries, so
                                    // the duplicate test below compares equal strings.
                                    string thStr = fisTarih.ToString("dd.MM.yyyy HH:mm");

                                    // A fiş row whose time and quantity match an existing log is
                                    // skipped, so one delivery is not listed twice.
                                    if (!gecmis.Any(x => x.Tarih == thStr && x.TeslimMiktar == mik))
                                    {
                                        string aciklama = r["Aciklama"]?.ToString() ?? "";
                                        string kullaniciAdi = "Saha";
                                        // The user name defaults to Saha. It is read from the fiş
                                        // description when that contains tarafından or the
                                        // spelling tarafndan.
                                        if (aciklama.Contains("tarafından") || aciklama.Contains("tarafndan"))
                                        {
                                            string keyword = aciklama.Contains("tarafından") ? "tarafından" : "tarafndan";
                                            int tPos = aciklama.IndexOf(keyword);
                                            // The user name is the text between the last dash
                                            // before "tarafından" and that word.
                                            int dashPos = aciklama.LastIndexOf('-', tPos);
                                            // Both positions must be found and in order; otherwise
                                            // Saha stays. For "... - Depo tarafından Teslim
                                            // Edildi" the name read is "Depo".
                                            if (dashPos >= 0 && tPos > dashPos)
                                            {
                                                kullaniciAdi = aciklama.Substring(dashPos + 1, tPos - dashPos - 1).Trim();
                                            }
                                        }

                                        gecmis.Add(new TeslimatGecmisModel
                                        {
                                            Tarih = thStr,
                                            IslemTuru = "Teslim Edildi",
                                            SiparisMiktar = anaMiktar,
                                            TeslimMiktar = mik,
                                            KalanMiktar = 0,
                                            Kullanici = kullaniciAdi,
                                            Aciklama = $"{mik:0.##} Adet Teslim Edildi"
                                        });
                                    }
                                }
                            }
                        }
                    }

                    // The same order-size rule as the movement branch applies. The start date is
                    // the fiş date when one was found.
                    decimal loggedT = gecmis.Where(x => x.IslemTuru.Contains("Teslim")).Sum(x => x.TeslimMiktar);
                    decimal effectiveSiparis = Math.Max(anaMiktar, kalanMiktar + loggedT);
                    NormalizeGecmisListesi(gecmis, effectiveSiparis, effectiveSiparisTarih);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged as warnings and the partial list is still returned below.
                Logger.Kaydet("Uyarı", "TeslimatYonetimi", "GetTeslimatGecmisi hatası: " + ex.Message);
            }

            return gecmis;
        }

        /// <summary>
        /// This inserts a loading entry at the top when none exists. Every remainder is then
        /// recomputed by walking the list, starting from gercekSiparis and floored at zero.
        /// </summary>
        private static void NormalizeGecmisListesi(List<TeslimatGecmisModel> liste, decimal gercekSiparis, DateTime baslangicTarihi)
        {
            // Eğer liste içinde "Yüklemeye Alındı" tipinde bir kayıt yoksa, en başa (teslimat sıralamasını bozmadan) ekle
            if (!liste.Any(x => x.IslemTuru.Contains("Yükleme") || x.IslemTuru.Contains("Yukleme")))
            {
                // The inserted entry goes to index 0 with the start date, user Ofis, no delivered
                // amount and the full order as its remainder.
                liste.Insert(0, new TeslimatGecmisModel
                {
                    Tarih = baslangicTarihi.ToString("dd.MM.yyyy HH:mm"),
                    IslemTuru = "Yüklemeye Alındı",
                    SiparisMiktar = gercekSiparis,
                    TeslimMiktar = 0,
                    KalanMiktar = gercekSiparis,
                    Kullanici = "Ofis",
                    Aciklama = "Yükleme Noktasına Alındı"
                });
            }

            // Sipariş adedi her zaman aynı, kalan miktar ilerleyen teslimat kaydıyla düşer
            decimal current = gercekSiparis;
            // Every entry's SiparisMiktar is overwritten, so values from logs or callers do not
            // survive.
            foreach (var item in liste)
            {
                item.SiparisMiktar = gercekSiparis;
                // Only entries whose type contains Teslim reduce the running remainder. The
                // loading entry and any other type always show the full order.
                if (item.IslemTuru.Contains("Teslim"))
                {
                    // For example, an order of 10 followed by deliveries of 4 and 7 gives
                    // remainders of 6 and then 0, not -1.
                    current = Math.Max(0, current - item.TeslimMiktar);
                    item.KalanMiktar = current;
                }
                else
                {
                    item.KalanMiktar = gercekSiparis;
                }
            }
        }

        /// <summary>
        /// One row of the delivery history for the mobile UI. Tarih is already formatted text
        /// (dd.MM.yyyy HH:mm), so the list order is the order it was built in, not a sort on this
        /// field.
        /// </summary>
        public class TeslimatGecmisModel
        {
            public string Tarih { get; set; } = "";
            public string IslemTuru { get; set; } = "";
            public decimal SiparisMiktar { get; set; }
            public decimal TeslimMiktar { get; set; }
            public decimal KalanMiktar { get; set; }
            public string Kullanici { get; set; } = "";
            public string Aciklama { get; set; } = "";
        }

        /// <summary>
        /// This returns the open lines of an order. SiparisMiktar holds each line's remainder, and
        /// TeslimMiktar starts at 0 for the caller to fill.
        /// </summary>
        public static List<TeslimKalemModel> GetEmirDetayKalemleri(int emirId)
        {
            // The list is created first so an invalid id still returns an empty list, not null.
            var liste = new List<TeslimKalemModel>();
            // Non-positive ids return an empty list without a query.
            if (emirId <= 0) return liste;

            // This method has no try, so schema, connection and query errors all reach the caller.
            SahaSiparisYonetimi.Yol1SemasiniGarantile();
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                // Only active lines with something left are returned, in line-id order. ISNULL
                // turns missing links into 0, which matches the model's "no link" convention.
                using (var cmd = new SqlCommand(@"
                SELECT k.EmirKalemID, k.EmirID, ISNULL(k.FisKalemID, 0) AS FisKalemID, ISNULL(k.FisID, 0) AS FisID,
                       ISNULL(k.CariHareketID, 0) AS CariHareketID, ISNULL(k.StokID, 0) AS StokID, ISNULL(k.DepoID, 0) AS DepoID,
                       k.UrunAdi, k.PlanlananMiktar, k.TeslimEdilenMiktar, k.KalanMiktar, k.BirimFiyat
                FROM dbo.YuklemeEmriKalemleri k
                WHERE k.EmirID = @eid AND k.Durum <> N'Iptal' AND k.KalanMiktar > 0
                ORDER BY k.EmirKalemID", conn))
                {
                    cmd.Parameters.AddWithValue("@eid", emirId);
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            decimal kalan = Convert.ToDecimal(r["KalanMiktar"]);
                            liste.Add(new TeslimKalemModel
                            {
                                EmirID = Convert.ToInt32(r["EmirID"]),
                                EmirKalemID = Convert.ToInt32(r["EmirKalemID"]),
                                KalemID = Convert.ToInt32(r["FisKalemID"]),
                                FisID = Convert.ToInt32(r["FisID"]),
                                HareketID = Convert.ToInt32(r["CariHareketID"]),
                                StokID = Convert.ToInt32(r["StokID"]),
                                DepoID = Convert.ToInt32(r["DepoID"]),
                                UrunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(r["UrunAdi"]?.ToString() ?? ""),
                                SiparisMiktar = kalan,
                                TeslimMiktar = 0,
                                BirimFiyat = Convert.ToDecimal(r["BirimFiyat"])
                            });
                        }
                        return liste;
                    }
                }
            }
        }

        #endregion

        #region Teslimat İşlemi

        /// <summary>
        /// This runs one delivery in one transaction and returns false with a message on failure.
        /// Any failure rolls back every line.
        /// </summary>
        public static bool TeslimatYap(string fisIdStr, string kullanici, List<TeslimKalemModel> kalemler, out string hataMesaji)
        {
            hataMesaji = string.Empty;

            // The user name is resolved once here and passed to both paths, so every log row and
            // description in the call shares it.
            kullanici = VarsayilanKullanici(kullanici);
            // The schema check runs before the try, so an exception here reaches the caller
            // instead of becoming hataMesaji.
            SahaSiparisYonetimi.Yol1SemasiniGarantile();

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Both paths write every change through this one transaction, so a delivery is
                    // either kept whole or not at all.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // The first line that has a delivery date sets the default date for
                            // the whole call. When no line has one, the current time is used.
                            DateTime varsayilanTarih = (kalemler != null && kalemler.Count > 0 && kalemler.Any(k => k.TeslimTarihi.HasValue))
                                ? kalemler.First(k => k.TeslimTarihi.HasValue).TeslimTarihi!.Value
                                : DateTime.Now;

                            // The Yol1 path is chosen when any comma-separated token starts with
                            // EMR_ or any line carries an order id. Everything else goes through
                            // the fiş-based legacy path.
                            bool isUnified = !string.IsNullOrWhiteSpace(fisIdStr) && fisIdStr.Split(',').Any(p => p.Trim().StartsWith("EMR_", StringComparison.OrdinalIgnoreCase));
                            // The second test catches batches sent without an EMR_ token but whose
                            // lines already carry order ids.
                            if (!isUnified && kalemler != null && kalemler.Any(k => k.EmirKalemID > 0 || k.EmirID > 0))
                            {
                                isUnified = true;
                            }

                            if (isUnified)
                            {
                                // Each path returns false with its own message on a validation
                                // failure. The rollback then discards anything that path already
                                // wrote for earlier lines.
                                if (!TeslimatYapYol1(conn, tran, fisIdStr, kullanici, kalemler, varsayilanTarih, out hataMesaji))
                                {
                                    tran.Rollback();
                                    return false;
                                }
                            }
                            else
                            {
                                // A null fisIdStr is passed as empty, because the legacy path
                                // calls StartsWith on it.
                                if (!TeslimatYapLegacy(conn, tran, fisIdStr ?? "", kullanici, kalemler, varsayilanTarih, out hataMesaji))
                                {
                                    tran.Rollback();
                                    return false;
                                }
                            }

                            // Commit happens only after the chosen path finished every line
                            // without error.
                            tran.Commit();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            // Rollback is wrapped in its own try, so a failure during rollback,
                            // for example on a broken connection, does not hide the original error
                            // message.
                            try { tran.Rollback(); } catch { }
                            hataMesaji = ex.Message;
                            // Errors inside the transaction are logged as Hata before returning,
                            // unlike the outer catch.
                            Logger.Kaydet("Hata", "TeslimatYonetimi", "TeslimatYap hatası: " + ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from opening the connection or starting the transaction end up here, and
                // they are not logged.
                hataMesaji = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// This is the order-line delivery path. It locks each line, records the quantity, logs it
        /// under one group number and updates the linked movement.
        /// </summary>
        private static bool TeslimatYapYol1(SqlConnection conn, SqlTransaction tran, string fisIdStr, string kullanici, List<TeslimKalemModel> kalemler, DateTime varsayilanTarih, out string hataMesaji)
        {
            hataMesaji = string.Empty;

            // Null lines and lines without a positive quantity are dropped before any work. Such
            // lines may still have chosen this path in TeslimatYap.
            List<TeslimKalemModel> islenecek = (kalemler ?? new List<TeslimKalemModel>())
                .Where(k => k != null && k.TeslimMiktar > 0)
                .ToList();

            // With no quantities supplied, each EMR_x or bare numeric id in fisIdStr is taken as
            // an order id. Every open line of that order is then delivered in full, with
            // TeslimMiktar set equal to the remainder.
            if (islenecek.Count == 0 && !string.IsNullOrWhiteSpace(fisIdStr))
            {
                // Geçmiş sürümlerde sadece EMR_x gönderilebilirdi; tüm bekleyen kalemleri devralır.
                List<int> emrIds = new List<int>();
                // Empty entries from doubled commas are skipped by the split option.
                foreach (string parca in fisIdStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string t = parca.Trim();
                    // For "EMR_7,12,abc" this yields order ids 7 and 12. Tokens that do not parse,
                    // or that parse to 0 or less, are ignored.
                    if (t.StartsWith("EMR_", StringComparison.OrdinalIgnoreCase)
                        && int.TryParse(t.Substring(4), out int emirIdFallback)
                        && emirIdFallback > 0)
                    {
                        emrIds.Add(emirIdFallback);
                    }
                    else if (int.TryParse(t, out int idFallback) && idFallback > 0)
                    {
                        emrIds.Add(idFallback);
                    }
                }

                // Distinct stops one order from being read twice when its id appears in both
                // forms.
                foreach (int emirIdFallback in emrIds.Distinct())
                {
                    // UPDLOCK with HOLDLOCK keeps these order lines locked until the transaction
                    // ends, so another delivery cannot change them between this read and the
                    // update below.
                    using (SqlCommand cmdEmir = new SqlCommand(@"
                        SELECT EmirKalemID, EmirID, KalanMiktar
                        FROM dbo.YuklemeEmriKalemleri WITH (UPDLOCK, HOLDLOCK)
                        WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0
                        ORDER BY EmirKalemID", conn, tran))
                    {
                        cmdEmir.Parameters.AddWithValue("@eid", emirIdFallback);
                        using (var r = cmdEmir.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                decimal kalan = Convert.ToDecimal(r["KalanMiktar"]);
                                // These built lines carry only ids and quantities. Product name,
                                // price and links are read again per line in the main loop.
                                islenecek.Add(new TeslimKalemModel
                                {
                                    EmirID = Convert.ToInt32(r["EmirID"]),
                                    EmirKalemID = Convert.ToInt32(r["EmirKalemID"]),
                                    SiparisMiktar = kalan,
                                    TeslimMiktar = kalan,
                                    TeslimTarihi = varsayilanTarih
                                });
                            }
                        }
                    }
                }
            }

            // This is reached with no positive quantities and no usable order ids, or with orders
            // that have no open lines.
            if (islenecek.Count == 0)
            {
                hataMesaji = "Teslim edilecek bekleyen kalem bulunamadı.";
                return false;
            }

            // One group number covers every line in this call, so TeslimatiGeriAlByGrupNo can undo
            // them together. The format is TSL-yyyyMMddHHmmss-XXXX, with four hex characters from
            // a new Guid to separate calls made in the same second.
            string yeniTeslimatGrupNo = $"TSL-{varsayilanTarih:yyyyMMddHHmmss}-{Guid.NewGuid().ToString("N").Substring(0, 4).ToUpperInvariant()}";

            // A set, so each order header is recalculated once even when several of its lines are
            // delivered.
            HashSet<int> etkilenenEmirler = new HashSet<int>();

            foreach (TeslimKalemModel item in islenecek)
            {
                int emirKalemId = item.EmirKalemID;

                // When only the order id is known, the first open line is used, filtered by
                // product name when one is given. An empty UrunAdi matches any line through the @u
                // = '' test.
                if (emirKalemId <= 0 && item.EmirID > 0)
                {
                    // This lookup runs in the transaction without a lock hint. The line it finds
                    // is then locked by the detailed read that follows.
                    using (SqlCommand cmdFirst = new SqlCommand(@"SELECT TOP 1 EmirKalemID FROM dbo.YuklemeEmriKalemleri
                        WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0
                          AND (@u = '' OR UrunAdi = @u) ORDER BY EmirKalemID", conn, tran))
                    {
                        cmdFirst.Parameters.AddWithValue("@eid", item.EmirID);
                        cmdFirst.Parameters.AddWithValue("@u", item.UrunAdi ?? "");
                        // The scalar is null or DBNull when no open line matches, which leaves
                        // emirKalemId at 0 and fails below.
                        object ex = cmdFirst.ExecuteScalar();
                        if (ex != null && ex != DBNull.Value)
                            emirKalemId = Convert.ToInt32(ex);
                    }
                }

                // An unresolved line fails the whole call, and TeslimatYap rolls back lines
                // already written.
                if (emirKalemId <= 0)
                {
                    hataMesaji = "Geçersiz yükleme kalemi (" + item.UrunAdi + ").";
                    return false;
                }

                int emirId = 0;
                int? cariHareketId;
                int? fisKalemId;
                int? fisId;
                int? fisCariId;
                string urunAdi;
                decimal siparisMiktar;
                decimal oncekiTeslim;
                decimal kalanMiktar;
                decimal birimFiyat;

                // The line and its order header are read together. The account id comes from the
                // header and is stored on the log row.
                using (SqlCommand cmd = new SqlCommand(@"
                    SELECT k.EmirID, k.CariHareketID, k.FisKalemID, k.FisID, e.CariID,
                           k.UrunAdi, k.PlanlananMiktar, k.TeslimEdilenMiktar, k.KalanMiktar, k.BirimFiyat
                    FROM dbo.YuklemeEmriKalemleri k WITH (UPDLOCK, HOLDLOCK)
                    INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                    WHERE k.EmirKalemID = @ekid", conn, tran))
                {
                    cmd.Parameters.AddWithValue("@ekid", emirKalemId);
                    using (var r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                        {
                            hataMesaji = $"Yükleme kalemi #{emirKalemId} bulunamadı.";
                            return false;
                        }
                        emirId = Convert.ToInt32(r["EmirID"]);
                        // The links are nullable. A line with no movement simply skips the
                        // movement update below.
                        cariHareketId = r["CariHareketID"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["CariHareketID"]);
                        fisKalemId = r["FisKalemID"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["FisKalemID"]);
                        fisId = r["FisID"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["FisID"]);
                        fisCariId = r["CariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["CariID"]);
                        // The product name is cleaned here, so the log and later history show the
                        // same cleaned text.
                        urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(r["UrunAdi"]?.ToString() ?? "");
                        siparisMiktar = Convert.ToDecimal(r["PlanlananMiktar"]);
                        oncekiTeslim = Convert.ToDecimal(r["TeslimEdilenMiktar"]);
                        kalanMiktar = Convert.ToDecimal(r["KalanMiktar"]);
                        // A unit price from the caller wins when it is positive. Zero or a
                        // negative value falls back to the price stored on the order line.
                        birimFiyat = item.BirimFiyat > 0 ? item.BirimFiyat : Convert.ToDecimal(r["BirimFiyat"]);
                    }
                }

                // The row was locked above with UPDLOCK/HOLDLOCK, so a zero remainder here means
                // another transaction finished this line first. The line is skipped silently
                // rather than failing the whole delivery.
                if (kalanMiktar <= 0)
                    continue; // Bu arada başkası teslim etti

                decimal teslimAdet = item.TeslimMiktar;
                // A tolerance of 0.0001 lets tiny rounding differences through. A request of
                // 5.00005 against a remainder of 5 passes this check and is then clamped to 5
                // below, while 5.1 is rejected with a message.
                if (teslimAdet > kalanMiktar + 0.0001m)
                {
                    hataMesaji = $"'{urunAdi}' için kalan miktardan ({kalanMiktar:0.##}) fazla teslimat ({teslimAdet:0.##}) yapılamaz.";
                    return false;
                }
                // The tolerance above can leave teslimAdet slightly over the remainder, so it is
                // clamped here. Otherwise TeslimEdilenMiktar could exceed PlanlananMiktar by that
                // small fraction.
                if (teslimAdet > kalanMiktar)
                    teslimAdet = kalanMiktar;

                // The previous total comes from the locked row, so concurrent deliveries on one
                // line add up rather than overwrite each other.
                decimal yeniToplamTeslim = oncekiTeslim + teslimAdet;
                // Kalan is derived from the planned quantity minus the running total, not from the
                // stored KalanMiktar, and is floored at zero. For example, a plan of 10, 4
                // delivered before and 3 now gives a total of 7 and a remainder of 3, with status
                // KismiTeslim.
                decimal yeniKalan = Math.Max(0, siparisMiktar - yeniToplamTeslim);
                // Status strings here have no spaces (TeslimEdildi, KismiTeslim), unlike the fiş
                // types used by the legacy path.
                string yeniDurum = yeniKalan <= 0 ? "TeslimEdildi" : "KismiTeslim";
                // A per-line date wins over the call's default date.
                DateTime teslimTarihi = item.TeslimTarihi ?? varsayilanTarih;

                using (SqlCommand cmdUp = new SqlCommand(@"
                    UPDATE dbo.YuklemeEmriKalemleri
                    SET TeslimEdilenMiktar = @tes,
                        KalanMiktar = @kalan,
                        Durum = @durum
                    WHERE EmirKalemID = @ekid", conn, tran))
                {
                    // The update writes the running total, the derived remainder and the status in
                    // one statement.
                    cmdUp.Parameters.AddWithValue("@tes", yeniToplamTeslim);
                    cmdUp.Parameters.AddWithValue("@kalan", yeniKalan);
                    cmdUp.Parameters.AddWithValue("@durum", yeniDurum);
                    cmdUp.Parameters.AddWithValue("@ekid", emirKalemId);
                    cmdUp.ExecuteNonQuery();
                }

                // The log row is written before GuncelleTeslimAciklamaVirgullu runs, because that
                // method builds the text from these log rows inside the same transaction.
                TeslimatLogKaydet(conn, tran, cariHareketId, fisKalemId, fisId, fisCariId,
                    yeniKalan > 0 ? "Kısmi Teslimat" : "Tam Teslimat",
                    urunAdi, siparisMiktar, teslimAdet, yeniKalan, birimFiyat, kullanici,
                    $"{teslimAdet:0.##} Adet Teslim Edildi",
                    teslimTarihi, emirId, emirKalemId, yeniTeslimatGrupNo);

                // The account movement is updated only when the order line is linked to one. Its
                // remainder mirrors the order line's remainder, and its delivery text is rebuilt
                // from the logs afterwards.
                if (cariHareketId.HasValue && cariHareketId.Value > 0)
                {
                    using (SqlCommand cmdCari = new SqlCommand(
                        "UPDATE dbo.CariHareketler SET KalanTeslimMiktar = @kalan WHERE HareketID = @hid", conn, tran))
                    {
                        cmdCari.Parameters.AddWithValue("@kalan", yeniKalan);
                        cmdCari.Parameters.AddWithValue("@hid", cariHareketId.Value);
                        cmdCari.ExecuteNonQuery();
                    }
                    GuncelleTeslimAciklamaVirgullu(conn, tran, cariHareketId.Value, yeniKalan);
                }

                // An order is recorded only after its line was written. A line skipped for a zero
                // remainder adds nothing here.
                etkilenenEmirler.Add(emirId);
            }

            // Order headers are recalculated only after all lines are written, so each header sees
            // the final remainders of every line in the batch.
            foreach (int emirId in etkilenenEmirler)
                EmirDurumunuYenidenHesapla(conn, tran, emirId);

            // True may also mean that every line was skipped because others had already delivered
            // them.
            return true;
        }

        /// <summary>
        /// The header is TeslimEdildi when no active line has a remainder, KismiTeslim when any has
        /// deliveries, and Bekliyor otherwise. A completion date is kept only while the header is
        /// complete.
        /// </summary>
        private static void EmirDurumunuYenidenHesapla(SqlConnection conn, SqlTransaction tran, int emirId)
        {
            // One UPDATE decides the status and the completion date from the same subqueries,
            // inside the caller's transaction, so it sees line changes made there. Cancelled
            // headers are left alone. COALESCE keeps an existing completion date, so running it
            // again on a finished order does not move that date. An order whose lines are all
            // cancelled becomes TeslimEdildi.
            using (SqlCommand cmdCheck = new SqlCommand(@"
                UPDATE dbo.YuklemeEmirleri
                SET Durum = CASE
                        WHEN NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0) THEN N'TeslimEdildi'
                        WHEN EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND TeslimEdilenMiktar > 0) THEN N'KismiTeslim'
                        ELSE N'Bekliyor'
                    END,
                    TamamlanmaTarihi = CASE
                        WHEN NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0) THEN COALESCE(TamamlanmaTarihi, GETDATE())
                        ELSE NULL
                    END
                WHERE EmirID = @eid AND Durum <> N'Iptal'", conn, tran))
            {
                cmdCheck.Parameters.AddWithValue("@eid", emirId);
                cmdCheck.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This is the fiş-based delivery path. It either closes whole fişes or splits partial
        /// deliveries into -T fişes, and then handles movement-based lines, all in the caller's
        /// transaction.
        /// </summary>
        private static bool TeslimatYapLegacy(SqlConnection conn, SqlTransaction tran, string fisIdStr, string kullanici, List<TeslimKalemModel> kalemler, DateTime varsayilanTeslimTarih, out string hataMesaji)
        {
            hataMesaji = string.Empty;

            // Partial mode turns on as soon as any line delivers less than it ordered. Then the
            // fiş-id-only bulk branches below are skipped, and every fiş is processed per line.
            bool hasPartial = kalemler != null && kalemler.Count > 0 && kalemler.Any(k => k.TeslimMiktar < k.SiparisMiktar);

            // The time text comes from the default delivery date, not the clock, and is reused in
            // every description this call writes.
            string timeStr = varsayilanTeslimTarih.ToString("dd.MM.yyyy HH:mm");
            // This full-delivery text is the one written to movements whenever nothing is left
            // waiting.
            string tamTeslimAciklamasi = $"({kullanici} tarafından eksiksiz Teslim Edildi - {timeStr})";

            // The id-string modes below run only when there is no line list at all, and they
            // return early. A non-empty list of full deliveries skips them and goes to the
            // per-line code.
            if (!hasPartial)
            {
                // VERİLEN ID LİSTESİ İÇİN TAMAMI TESLİM EDİLDİ
                if (kalemler == null || kalemler.Count == 0)
                {
                    // 1. GRUP YÖNTEMİ: Cari ve gün bazlı toplu teslimat (GRP_{CariID}_{yyyyMMdd})
                    if (fisIdStr.StartsWith("GRP_"))
                    {
                        // Splitting on underscores gives "GRP", the account id and the date text.
                        string[] parts = fisIdStr.Split('_');
                        // The expected key is GRP_{CariID}_{yyyyMMdd}, for example GRP_15_20240301
                        // for account 15 on 1 March. When the key does not parse, nothing is
                        // updated and the method still returns true.
                        if (parts.Length >= 3 && int.TryParse(parts[1], out int cId) && DateTime.TryParseExact(parts[2], "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime d))
                        {
                            var start = d.Date;
                            // The day window runs from midnight to one tick before the next
                            // midnight, so rows stamped exactly at the next midnight are excluded.
                            var end = d.Date.AddDays(1).AddTicks(-1);

                            // This first statement closes movements linked through fiş lines to
                            // the account's fişes of that day. Those fişes must carry the loading
                            // marker and be neither cancelled nor already delivered. The pattern
                            // with % in place of Turkish letters also matches the marker when
                            // those letters were stored differently.
                            using (SqlCommand cmdUpdate = new SqlCommand(@"
                            UPDATE ch
                            SET ch.KalanTeslimMiktar = 0,
                                ch.TeslimAciklama = @tesAck
                            FROM CariHareketler ch
                            INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                            INNER JOIN Fisler f ON fk.FisID = f.FisID
                            WHERE f.CariID = @cid 
                              AND f.Tarih >= @bas AND f.Tarih <= @bit
                              AND (f.Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR f.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%')
                              AND f.FisTuru NOT LIKE N'%İptal%'
                              AND f.FisTuru NOT LIKE '%Iptal%'
                              AND f.FisTuru NOT LIKE N'%Teslim%'
                        ", conn, tran)) 
                            {
                                cmdUpdate.Parameters.AddWithValue("@cid", cId);
                                cmdUpdate.Parameters.AddWithValue("@bas", start);
                                cmdUpdate.Parameters.AddWithValue("@bit", end);
                                cmdUpdate.Parameters.AddWithValue("@tesAck", tamTeslimAciklamasi);
                                cmdUpdate.ExecuteNonQuery();
                            }

                            // This runs after the movement update. Had it run first, the fişes
                            // would already be Teslim Edilen, and the previous statement's NOT
                            // LIKE Teslim filter would match none of them. A fiş whose description
                            // already mentions Teslim is skipped unless it carries the "Kalanlar
                            // Yüklemede" partial marker.
                            using (SqlCommand cmdOrigUpdate = new SqlCommand(@"
                            UPDATE Fisler 
                            SET FisTuru = 'Teslim Edilen', 
                                Aciklama = ISNULL(Aciklama,'') + ' - ' + @kullanici + N' tarafından Teslim Edildi' 
                            WHERE CariID = @cid 
                              AND Tarih >= @bas AND Tarih <= @bit
                              AND (Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%')
                              AND FisTuru NOT LIKE N'%İptal%'
                              AND FisTuru NOT LIKE '%Iptal%'
                              AND FisTuru NOT LIKE N'%Teslim%'
                              AND (Aciklama NOT LIKE N'%Teslim%' OR Aciklama LIKE N'%Kalanlar Yüklemede%')
                        ", conn, tran))
                            {
                                cmdOrigUpdate.Parameters.AddWithValue("@cid", cId);
                                cmdOrigUpdate.Parameters.AddWithValue("@bas", start);
                                cmdOrigUpdate.Parameters.AddWithValue("@bit", end);
                                cmdOrigUpdate.Parameters.AddWithValue("@kullanici", kullanici);
                                cmdOrigUpdate.ExecuteNonQuery();
                            }

                            // The third statement catches movements of that account and day by
                            // their own dates and texts, covering ones not linked through fiş
                            // lines. Only rows with a positive remainder are touched.
                            using (SqlCommand cmdCari = new SqlCommand(@"
                            UPDATE CariHareketler 
                            SET KalanTeslimMiktar = 0,
                                TeslimAciklama = @tesAck
                            WHERE CariID = @cid 
                              AND Tarih >= @bas AND Tarih <= @bit
                              AND (Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%' OR ISNULL(TeslimAciklama,'') LIKE N'%Yükleme%')
                              AND ISNULL(KalanTeslimMiktar, 0) > 0
                        ", conn, tran))
                            {
                                cmdCari.Parameters.AddWithValue("@cid", cId);
                                cmdCari.Parameters.AddWithValue("@bas", start);
                                cmdCari.Parameters.AddWithValue("@bit", end);
                                cmdCari.Parameters.AddWithValue("@tesAck", tamTeslimAciklamasi);
                                cmdCari.ExecuteNonQuery();
                            }
                        }
                    }
                    // 2. TEKİL ID YÖNTEMİ: Tek bir ID için standart tam teslimat
                    else if (int.TryParse(fisIdStr, out int fId))
                    {
                        // A negative number is read as an account id, not a fiş id. Every movement
                        // of that account with a loading-point marker is then closed.
                        if (fId < 0) // Cari ID negatif olarak gelirse
                        {
                            // There is no date window here: every matching movement of the account
                            // is closed, whatever its remainder.
                            using (SqlCommand cmdCari = new SqlCommand(@"
                            UPDATE CariHareketler 
                            SET KalanTeslimMiktar = 0,
                                TeslimAciklama = @tesAck
                            WHERE CariID = @id 
                              AND (Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%' OR ISNULL(TeslimAciklama,'') LIKE N'%Yükleme%')
                        ", conn, tran))
                            {
                                // Math.Abs turns -15 into account id 15.
                                cmdCari.Parameters.AddWithValue("@id", Math.Abs(fId));
                                cmdCari.Parameters.AddWithValue("@tesAck", tamTeslimAciklamasi);
                                cmdCari.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // Standart Fis ID
                            using (SqlCommand cmdCari = new SqlCommand(@"
                            UPDATE ch
                            SET ch.KalanTeslimMiktar = 0,
                                ch.TeslimAciklama = @tesAck
                            FROM CariHareketler ch
                            INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                            WHERE fk.FisID = @id
                        ", conn, tran))
                            {
                                // Every movement linked through the fiş's lines is closed with the
                                // full-delivery text, whatever its remainder was. The value 0 also
                                // lands in this branch.
                                cmdCari.Parameters.AddWithValue("@id", fId);
                                cmdCari.Parameters.AddWithValue("@tesAck", tamTeslimAciklamasi);
                                cmdCari.ExecuteNonQuery();
                            }

                            // The fiş becomes Teslim Edilen with the user note appended to its
                            // description; its lines stay as they are.
                            using (SqlCommand cmdFis = new SqlCommand(@"
                            UPDATE Fisler 
                            SET FisTuru = 'Teslim Edilen', 
                                Aciklama = ISNULL(Aciklama,'') + ' - ' + @kullanici + N' tarafından Teslim Edildi' 
                            WHERE FisID = @id
                        ", conn, tran))
                            {
                                cmdFis.Parameters.AddWithValue("@id", fId);
                                cmdFis.Parameters.AddWithValue("@kullanici", kullanici);
                                cmdFis.ExecuteNonQuery();
                            }
                        }
                    }
                    else
                    {
                        // Çoklu Virgülle Ayrılmış (Eski Yöntem)
                        string[] ids = fisIdStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // A string with no numeric tokens still reaches this branch, and with no
                        // ids nothing is updated.
                        if (ids.Length > 0)
                        {
                            // The ids are bound as numbered parameters @fid0, @fid1 and so on, so
                            // only names enter the SQL text. Convert.ToInt32 throws on a
                            // non-numeric token, and that rolls back the caller's transaction.
                            string[] paramNames = ids.Select((id, i) => "@fid" + i.ToString()).ToArray();
                            // Only the type and the description change for these fişes. Their
                            // movements are not touched in this mode.
                            using (SqlCommand cmd2 = new SqlCommand(@"UPDATE Fisler SET FisTuru = 'Teslim Edilen', Aciklama = ISNULL(Aciklama,'') + ' - ' + @kullanici + N' tarafından Teslim Edildi' WHERE FisID IN (" + string.Join(",", paramNames) + ")", conn, tran))
                            {
                                cmd2.Parameters.AddWithValue("@kullanici", kullanici);
                                for (int i = 0; i < ids.Length; i++) cmd2.Parameters.AddWithValue(paramNames[i], Convert.ToInt32(ids[i]));
                                cmd2.ExecuteNonQuery();
                            }
                        }
                    }

                    // The bulk modes write no log rows. Only the per-line code below calls
                    // TeslimatLogKaydet, and the bulk branch returns true even when nothing
                    // matched.
                    return true;
                }
            }
            // VERİLEN KALEM LİSTESİ İÇİN (TamVeyaKısmi Teslim - veya akıllı tam teslim)

            // FisID'si 0 olan kalemlerin FisID'sini KalemID üzerinden yükle.
            var islenecek = (kalemler ?? new List<TeslimKalemModel>()).Where(k => k.KalemID > 0 || k.FisID > 0).ToList();
            // Only lines with a fiş line id or a fiş id take part in the fiş step. Movement-only
            // lines are handled after it.
            foreach (var kalem in islenecek)
            {
                // Lines that arrive with only a KalemID get their FisID filled in here, so the
                // grouping by fiş below can include them.
                if (kalem.FisID <= 0 && kalem.KalemID > 0)
                {
                    using (SqlCommand cmdFid = new SqlCommand(
                        "SELECT FisID FROM FisKalemleri WHERE KalemID = @kid", conn, tran))
                    {
                        cmdFid.Parameters.AddWithValue("@kid", kalem.KalemID);
                        // A line id with no row leaves FisID at 0, and the grouping below then
                        // drops that line.
                        object r = cmdFid.ExecuteScalar();
                        if (r != null && r != DBNull.Value)
                            kalem.FisID = Convert.ToInt32(r);
                    }
                }
            }

            // Lines are grouped per fiş, so each fiş is either closed or split exactly once,
            // however many of its lines are sent.
            foreach (var grp in islenecek.Where(k => k.FisID > 0).GroupBy(k => k.FisID).ToList())
            {
                int fis_id = grp.Key;
                // The fiş counts as partial if any of its lines is under-delivered. That decides
                // whether the whole fiş is closed or a separate -T delivery fiş is split off.
                bool partial = grp.Any(k => k.TeslimMiktar < k.SiparisMiktar);

                string orjFisNo = "";
                int orjCariId = 0;
                string origAck = "";
                using (SqlCommand cmdO = new SqlCommand(
                    "SELECT FisNo, ISNULL(CariID, 0) AS CariID, Aciklama FROM Fisler WHERE FisID = @fid", conn, tran))
                {
                    cmdO.Parameters.AddWithValue("@fid", fis_id);
                    using (SqlDataReader rO = cmdO.ExecuteReader())
                    {
                        // When the fiş id has no row, the number, account and description keep
                        // their empty defaults.
                        if (rO.Read())
                        {
                            orjFisNo = rO["FisNo"]?.ToString() ?? "";
                            orjCariId = Convert.ToInt32(rO["CariID"]);
                            origAck = rO["Aciklama"]?.ToString() ?? "";
                        }
                    }
                }

                // CariHareketler güncellemesi
                // Her ürün teslim edilen miktara göre aktarım yapar.
                foreach (var kalem in grp)
                {
                    if (kalem.KalemID <= 0 || kalem.TeslimMiktar <= 0) continue; // Teslim alınmayanlar aktarılmaz, bekler

                    // This is the quantity still waiting on this fiş line. For example, 10 ordered
                    // and 4 delivered leaves 6.
                    decimal bekleyenMiktar = Math.Max(0, kalem.SiparisMiktar - kalem.TeslimMiktar);
                    // This starts as the line's ordered quantity and is replaced by the linked
                    // movement's Miktar when one exists.
                    decimal anaMiktar = kalem.SiparisMiktar;
                    // ISNULL with the parameter default falls back to the line's ordered quantity
                    // when Miktar is NULL. No matching movement also keeps the default.
                    using (SqlCommand cmdAna = new SqlCommand("SELECT ISNULL(Miktar, @varsayilan) FROM CariHareketler WHERE FisKalemID = @fkid", conn, tran))
                    {
                        cmdAna.Parameters.AddWithValue("@varsayilan", kalem.SiparisMiktar);
                        cmdAna.Parameters.AddWithValue("@fkid", kalem.KalemID);
                        object res = cmdAna.ExecuteScalar();
                        if (res != null && res != DBNull.Value) anaMiktar = Convert.ToDecimal(res);
                    }

                    // teslimEdilenMiktar is the quantity shown as delivered in the text, taken against the
                    // account movement's own Miktar. With a Miktar of 10 and 6 still waiting, the
                    // text says 4 delivered, remainder 6.
                    decimal teslimEdilenMiktar = Math.Max(0, anaMiktar - bekleyenMiktar);
                    // As an example of the partial text, Miktar 10 with 6 waiting gives "(user
                    // tarafından 4 adet Teslim Edildi - time) - kalan 6". With nothing waiting,
                    // the full-delivery text is used instead.
                    string teslimAciklamasi = bekleyenMiktar > 0 ? $"({kullanici} tarafından {teslimEdilenMiktar:0.##} adet Teslim Edildi - {timeStr}) - kalan {bekleyenMiktar:0.##}" : tamTeslimAciklamasi;

                    // Every movement linked to the fiş line gets the new remainder and text. This
                    // happens in both full and partial mode, before the fiş itself changes.
                    using (var cmdC = new SqlCommand(@"
                        UPDATE CariHareketler 
                        SET KalanTeslimMiktar = @kalan, TeslimAciklama = @tesAck 
                        WHERE FisKalemID = @fkid", conn, tran))
                    {
                        cmdC.Parameters.AddWithValue("@kalan", bekleyenMiktar);
                        cmdC.Parameters.AddWithValue("@tesAck", teslimAciklamasi);
                        cmdC.Parameters.AddWithValue("@fkid", kalem.KalemID);
                        cmdC.ExecuteNonQuery();
                    }
                }

                // FisKalemleri güncellemesi
                if (!partial)
                {
                    // HEPSİ TESLİM EDİLDİ -> SATIŞ FİŞİNİN TÜRÜNÜ TESLİM EDILEN OLARAK GUNCELLE

                    // LOGGING
                    foreach (var kalem in grp)
                    {
                        // A line with no delivery quantity is logged as if its whole order was
                        // delivered, since this branch treats the fiş as fully delivered.
                        decimal t = kalem.TeslimMiktar > 0 ? kalem.TeslimMiktar : kalem.SiparisMiktar;
                        // These logs carry no movement id, only the fiş line and fiş, with
                        // remainder 0 and the call's default date.
                        TeslimatLogKaydet(conn, tran, null, kalem.KalemID > 0 ? (int?)kalem.KalemID : null, fis_id, orjCariId, "Tam Teslimat", kalem.UrunAdi, kalem.SiparisMiktar, t, 0, kalem.BirimFiyat, kullanici, "Tamamı Teslim Edildi", varsayilanTeslimTarih);
                    }

                    // The whole fiş becomes Teslim Edilen with the user note appended. Its lines
                    // keep their quantities, since nothing remains to split off.
                    using (SqlCommand cmdF = new SqlCommand(@"
                        UPDATE Fisler 
                        SET FisTuru = 'Teslim Edilen', 
                            Aciklama = ISNULL(Aciklama,'') + ' - ' + @kullanici + N' tarafından Teslim Edildi' 
                        WHERE FisID = @fid", conn, tran))
                    {
                        cmdF.Parameters.AddWithValue("@kullanici", kullanici);
                        cmdF.Parameters.AddWithValue("@fid", fis_id);
                        cmdF.ExecuteNonQuery();
                    }
                }
                else
                {
                    // KISMI TESLİM EDİLDİ

                    // Yeni Teslimat Fişi oluşturma ve kalemlerini ekleme
                    var gidenler = grp.Where(k => k.TeslimMiktar > 0).ToList();
                    // Only lines with a positive quantity move to the new delivery fiş. If none
                    // do, no fiş is created, but the original's lines are still rewritten below
                    // with their unchanged quantities.
                    if (gidenler.Count > 0)
                    {
                        // The new fiş total is delivered quantity times unit price, summed over
                        // its lines; 4 × 12.50 plus 2 × 3 gives 56.
                        decimal yeniFisToplam = gidenler.Sum(k => k.TeslimMiktar * k.BirimFiyat);
                        // The delivery fiş number is the original number plus -T and the time as
                        // HHmmss. Lookups elsewhere find it with LIKE orjFisNo + '-T%'.
                        string yeniFisNo = orjFisNo + "-T" + DateTime.Now.ToString("HHmmss");
                        // The new fiş takes the first delivered line's date, or the default date
                        // when that line has none.
                        DateTime teslimTarihi = gidenler[0].TeslimTarihi ?? varsayilanTeslimTarih;

                        int yeniFisId = 0;
                        // SCOPE_IDENTITY in the same batch returns the new fiş id as a numeric
                        // value, which Convert.ToInt32 turns into an int. VAT is stored as 0.
                        using (SqlCommand cmdN = new SqlCommand(@"
                            INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, Aciklama, AraToplam, GenelToplam, ToplamKdv)
                            VALUES ('Teslim Edilen', @yeniFisNo, @tar, @cid, @aciklama, @toplam, @toplam, 0);
                            SELECT SCOPE_IDENTITY();", conn, tran))
                        {
                            cmdN.Parameters.AddWithValue("@yeniFisNo", yeniFisNo);
                            cmdN.Parameters.AddWithValue("@tar", teslimTarihi);
                            // A missing account is stored as NULL rather than 0.
                            cmdN.Parameters.AddWithValue("@cid", orjCariId > 0 ? (object)orjCariId : DBNull.Value);
                            // The new fiş's description starts from the original fiş's text and
                            // adds the partial-delivery note.
                            cmdN.Parameters.AddWithValue("@aciklama", origAck + " - " + kullanici + " tarafından Kısmi Teslim Edildi");
                            cmdN.Parameters.AddWithValue("@toplam", yeniFisToplam);
                            yeniFisId = Convert.ToInt32(cmdN.ExecuteScalar());
                        }

                        foreach (var k in gidenler)
                        {
                            // New lines copy only product, quantity and price. The barcode is
                            // empty, VAT and discount fields are 0, and no stock or depot id is
                            // set.
                            using (SqlCommand cmdNk = new SqlCommand(@"
                                INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, NetTutar, KdvTutari, IskontoOrani, KdvOrani)
                                VALUES (@fid, '', @urun, @miktar, @bf, @tt, @tt, 0, 0, 0);", conn, tran))
                            {
                                cmdNk.Parameters.AddWithValue("@fid", yeniFisId);
                                cmdNk.Parameters.AddWithValue("@urun", k.UrunAdi);
                                cmdNk.Parameters.AddWithValue("@miktar", k.TeslimMiktar);
                                cmdNk.Parameters.AddWithValue("@bf", k.BirimFiyat);
                                cmdNk.Parameters.AddWithValue("@tt", k.TeslimMiktar * k.BirimFiyat);
                                cmdNk.ExecuteNonQuery();
                            }

                            // The log is tied to the original fiş id and fiş line, not to the new
                            // -T fiş, and is marked partial or full per line.
                            decimal bekleyenMiktar = Math.Max(0, k.SiparisMiktar - k.TeslimMiktar);
                            // LOGGING
                            TeslimatLogKaydet(conn, tran, null, k.KalemID > 0 ? (int?)k.KalemID : null, fis_id, orjCariId, bekleyenMiktar > 0 ? "Kısmi Teslimat" : "Tam Teslimat", k.UrunAdi, k.SiparisMiktar, k.TeslimMiktar, bekleyenMiktar, k.BirimFiyat, kullanici, $"{k.TeslimMiktar:0.##} Adet Teslim Edildi", teslimTarihi);
                        }
                    }

                    // Orj Fisi güncelle
                    foreach (var k in grp)
                    {
                        // The original line keeps only what is still waiting, and its totals are
                        // recomputed at the stored unit price. A line with nothing left is
                        // deleted, so the count below can tell when the fiş is finished.
                        decimal kalanMiktar = Math.Max(0, k.SiparisMiktar - k.TeslimMiktar);
                        if (kalanMiktar > 0)
                        {
                            using (SqlCommand cmdUp = new SqlCommand(@"
                                UPDATE FisKalemleri 
                                SET Miktar = @kalan, ToplamTutar = @kalan * BirimFiyat, NetTutar = @kalan * BirimFiyat 
                                WHERE KalemID = @kid", conn, tran))
                            {
                                cmdUp.Parameters.AddWithValue("@kalan", kalanMiktar);
                                cmdUp.Parameters.AddWithValue("@kid", k.KalemID);
                                cmdUp.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // Artık 0 adet kaldıysa kalemi tamamen sil
                            using (SqlCommand cmdUp = new SqlCommand(@"
                                DELETE FROM FisKalemleri WHERE KalemID = @kid", conn, tran))
                            {
                                cmdUp.Parameters.AddWithValue("@kid", k.KalemID);
                                cmdUp.ExecuteNonQuery();
                            }
                        }
                    }

                    // Fişde başka kalem kaldı mı?
                    int cntKalan = 0;
                    // The count runs after the trims and deletes, so it reflects only lines still
                    // waiting on the original fiş.
                    using (SqlCommand cmdCheck = new SqlCommand("SELECT COUNT(*) FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                    {
                        cmdCheck.Parameters.AddWithValue("@fid", fis_id);
                        cntKalan = Convert.ToInt32(cmdCheck.ExecuteScalar());
                    }
                    // When no lines remain, every quantity has moved to -T fişes, and the original
                    // is marked delivered instead of staying open.
                    if (cntKalan > 0)
                    {
                        // Totals are recomputed from the remaining lines. Both known partial
                        // markers are stripped before one " (Kısmi Sevk - Kalanlar Yüklemede)" is
                        // appended, so repeated partial deliveries leave a single marker.
                        using (SqlCommand cmdUF = new SqlCommand(@"
                            UPDATE Fisler 
                            SET GenelToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @fid),
                                AraToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @fid),
                                Aciklama = REPLACE(REPLACE(ISNULL(Aciklama,''), ' (Kısmi Teslim Edildi - Kalanlar Yüklemede)', ''), ' (Kısmi Sevk - Kalanlar Yüklemede)', '') + ' (Kısmi Sevk - Kalanlar Yüklemede)'
                            WHERE FisID = @fid", conn, tran))
                        {
                            cmdUF.Parameters.AddWithValue("@fid", fis_id);
                            cmdUF.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // The fully moved original becomes Teslim Edilen with the user note, like
                        // a fiş delivered in one go.
                        using (SqlCommand cmdUF = new SqlCommand(@"
                            UPDATE Fisler 
                            SET FisTuru = 'Teslim Edilen', 
                                Aciklama = ISNULL(Aciklama,'') + ' - ' + @kullanici + N' tarafından Teslim Edildi' 
                            WHERE FisID = @fid", conn, tran))
                        {
                            cmdUF.Parameters.AddWithValue("@kullanici", kullanici);
                            cmdUF.Parameters.AddWithValue("@fid", fis_id);
                            cmdUF.ExecuteNonQuery();
                        }
                    }
                }
            }

            // STOK HAREKETLERİ (MAHSUP) TESLİMATI YAP SÜRECİ
            var stokKalemleri = (kalemler ?? new List<TeslimKalemModel>()).Where(k => k.HareketID > 0 && k.TeslimMiktar > 0).ToList();
            // These are lines tied directly to a movement. Each movement gets a new HRK delivery
            // fiş together with its log and remainder.
            if (stokKalemleri.Count > 0)
            {
                // TeslimatLogKaydet'e geçirilecek tüm parametreleri tek seferlik topla
                var logCalcs = new List<Tuple<TeslimKalemModel, int, string, decimal, decimal, decimal>>();

                // A line carrying both a HareketID and a fiş link passes through the fiş step
                // above and again through this movement step.
                foreach (var tk in stokKalemleri)
                {
                    // This is the remainder on the account movement after this delivery. For
                    // example, 10 ordered and 3 delivered leaves 7.
                    decimal bekleyenMiktar = Math.Max(0, tk.SiparisMiktar - tk.TeslimMiktar);
                    // This starts as the line's ordered quantity and is replaced by the movement's
                    // Miktar when the row is read.
                    decimal anaMiktarStk = tk.SiparisMiktar;
                    
                    int cariId = 0;
                    string stokAck = "";
                    // Miktar falls back to 1 when it is null. Movements without a CariID are left
                    // out of logCalcs, so they get no fiş, no log and no remainder update.
                    using (var cmdA = new SqlCommand("SELECT CariID, Aciklama, ISNULL(Miktar, 1) AS AnaMiktar FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                    {
                        cmdA.Parameters.AddWithValue("@hid", tk.HareketID);
                        using (var r = cmdA.ExecuteReader())
                        {
                            if (r.Read()) { cariId = Convert.ToInt32(r["CariID"]); stokAck = r["Aciklama"]?.ToString() ?? ""; anaMiktarStk = Convert.ToDecimal(r["AnaMiktar"]); }
                        }
                    }

                    if (cariId > 0)
                    {
                        // The product name prefers the line's own name, cleaned. When that is
                        // blank, the cleaned movement description is used.
                        string stokTemiz = SahaSiparisYonetimi.TemizleHareketAciklamasi(stokAck);
                        string urunAdi = string.IsNullOrWhiteSpace(tk.UrunAdi) ? stokTemiz : SahaSiparisYonetimi.TemizleHareketAciklamasi(tk.UrunAdi);
                        // The line amount is delivered quantity times the line's unit price, with
                        // no VAT.
                        decimal stokTutar = tk.TeslimMiktar * tk.BirimFiyat;
                        // The tuple holds, in order: the line, account id, product name, movement
                        // quantity, remainder after delivery and line amount.
                        logCalcs.Add(new Tuple<TeslimKalemModel, int, string, decimal, decimal, decimal>(tk, cariId, urunAdi, anaMiktarStk, bekleyenMiktar, stokTutar));
                    }
                }

                // Her hareket kendi HRK-{HareketID}-T teslim fişini alır; hareketten geri alma fişi bu numarayla bulur.
                var groupedByHareketId = logCalcs.GroupBy(x => x.Item1.HareketID).ToList();
                // Grouping by movement id means several lines for the same movement share one HRK
                // delivery fiş.
                foreach (var cariGrp in groupedByHareketId)
                {
                    int cId = cariGrp.First().Item2;
                    var items = cariGrp.ToList();
                    if (items.Count == 0) continue;

                    decimal totalT = items.Sum(x => x.Item6);
                    int kalemSayi = items.Count;
                    // The fiş is described as partial when any of its lines leaves a remainder.
                    bool grupKismi = items.Any(x => x.Item5 > 0);

                    // Fiş içinde ilk kalemin tarihini al
                    DateTime stkLogTarihi = items[0].Item1.TeslimTarihi ?? varsayilanTeslimTarih;
                    // The fiş number carries the movement id, so lookups by HRK-{id}-T% find
                    // each movement's own delivery fiş.
                    string yeniFisNo = $"HRK-{items[0].Item1.HareketID}-T{DateTime.Now:HHmmss}";
                    // The description counts lines, for example "user tarafından (2 Kalem) Kısmi
                    // Teslim Edildi" when one of two lines leaves something waiting.
                    string genelAck = grupKismi 
                        ? $"{kullanici} tarafından ({kalemSayi} Kalem) Kısmi Teslim Edildi" 
                        : $"{kullanici} tarafından ({kalemSayi} Kalem) Teslim Edildi";

                    int yeniFisId = 0;
                    // The fiş header is inserted first so its id can be placed on the lines and
                    // logs below.
                    using (SqlCommand cmdN = new SqlCommand(@"
                        INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, Aciklama, AraToplam, GenelToplam, ToplamKdv)
                        VALUES ('Teslim Edilen', @yeniFisNo, @tar, @cid, @aciklama, @toplam, @toplam, 0);
                        SELECT SCOPE_IDENTITY();", conn, tran))
                    {
                        cmdN.Parameters.AddWithValue("@yeniFisNo", yeniFisNo);
                        cmdN.Parameters.AddWithValue("@tar", stkLogTarihi);
                        cmdN.Parameters.AddWithValue("@cid", cId);
                        cmdN.Parameters.AddWithValue("@aciklama", genelAck);
                        cmdN.Parameters.AddWithValue("@toplam", totalT);
                        yeniFisId = Convert.ToInt32(cmdN.ExecuteScalar());
                    }

                    foreach (var item in items)
                    {
                        var tk = item.Item1;
                        string urunAdi = item.Item3;
                        decimal anaMiktarStk = item.Item4;
                        decimal bekleyenMiktar = item.Item5;
                        decimal tutar = item.Item6;

                        // Lines are inserted only when the fiş insert returned an id. The log
                        // below then stores NULL for the fiş when it did not.
                        if (yeniFisId > 0)
                        {
                            using (SqlCommand cmdNk = new SqlCommand(@"
                                INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, NetTutar, KdvTutari, IskontoOrani, KdvOrani)
                                VALUES (@fid, '', @urun, @miktar, @bf, @tt, @tt, 0, 0, 0);", conn, tran))
                            {
                                cmdNk.Parameters.AddWithValue("@fid", yeniFisId);
                                cmdNk.Parameters.AddWithValue("@urun", urunAdi);
                                cmdNk.Parameters.AddWithValue("@miktar", tk.TeslimMiktar);
                                cmdNk.Parameters.AddWithValue("@bf", tk.BirimFiyat);
                                cmdNk.Parameters.AddWithValue("@tt", tutar);
                                cmdNk.ExecuteNonQuery();
                            }
                        }

                        // Log kaydı (Log tablosunda da aynı fiş numarası altında görelim)
                        TeslimatLogKaydet(conn, tran, tk.HareketID, null, yeniFisId > 0 ? (int?)yeniFisId : null, cId, bekleyenMiktar > 0 ? "Kısmi Teslimat" : "Tam Teslimat", urunAdi, anaMiktarStk, tk.TeslimMiktar, bekleyenMiktar, tk.BirimFiyat, kullanici, $"{tk.TeslimMiktar:0.##} Adet Teslim Edildi", stkLogTarihi);
                        
                        // The remainder is taken from the line's ordered minus delivered quantity,
                        // not from the stored value. It is written after the log row, so the text
                        // rebuild that follows includes this delivery.
                        using (var cmdCari = new SqlCommand(@"
                            UPDATE CariHareketler 
                            SET KalanTeslimMiktar = @kalan
                            WHERE HareketID = @hid", conn, tran))
                        {
                            cmdCari.Parameters.AddWithValue("@kalan", bekleyenMiktar);
                            cmdCari.Parameters.AddWithValue("@hid", tk.HareketID);
                            cmdCari.ExecuteNonQuery();
                        }

                        // Teslim açıklamasını virgüllü olarak yeniden hesapla
                        GuncelleTeslimAciklamaVirgullu(conn, tran, tk.HareketID, bekleyenMiktar);
                    }
                }
            }

            // Reaching the end always returns true. Failures here surface only as exceptions,
            // which TeslimatYap turns into a rollback.
            return true;
        }

        /// <summary>
        /// Tooltip ve Ekstreler üzerinde olabilecek eski teslimat bilgilerini temizler. 
        /// Etiket yoksa 'Yükleme Noktasına Gönderildi' ekler ve tekrarlanan etiketleri ayıklar.
        /// </summary>
        public static string TemizleTeslimatAciklamasi(string aciklama)
        {
            // Blank input returns an empty string, without the loading marker.
            if (string.IsNullOrWhiteSpace(aciklama)) return string.Empty;
            string s = aciklama;

            // 1. Regex üzerinden eksiksiz temizlik operasyonu
            s = System.Text.RegularExpressions.Regex.Replace(s,
                @"\s*-\s*.*?\btaraf[ıiIİ]ndan\s+(K[ıiIİ]smi\s+)?Teslim\s+Edildi.*",
                "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // A bare "- Teslim Edildi..." tail is then removed through to the end of the text.
            s = System.Text.RegularExpressions.Regex.Replace(s, @"\s*-\s*Teslim\s+Edildi.*",
                "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The two partial markers in brackets are removed wherever they appear, with either
            // Yüklemede or Yuklemede spelling.
            s = System.Text.RegularExpressions.Regex.Replace(s, @"\s*\(K[ıiIİ]smi\s+Sevk\s*-\s*Kalanlar\s+Y[üuÜU]klemede\)",
                "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"\s*\(K[ıiIİ]smi\s+Teslim\s+Edildi\s*-\s*Kalanlar\s+Y[üuÜU]klemede\)",
                "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Bracketed delivery notes such as "(user tarafından 4 adet Teslim Edildi - time) -
            // kalan 6" lose their bracket part wherever it sits.
            s = System.Text.RegularExpressions.Regex.Replace(s, @"\s*\(.*?taraf[ıiIİ]ndan.*?Teslim\s+Edildi.*?\)",
                "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            
            s = s.Trim();

            // 2. Etiket kontrolü
            if (!s.Contains("Yükleme Noktası") && !s.Contains("Yukleme") && !s.Contains("[Yükleme Noktası]"))
            {
                // The marker is appended only when neither Yükleme Noktası nor Yukleme appears.
                // These Contains tests are case-sensitive.
                s += " - Yükleme Noktasına Gönderildi";
            }

            // 3. Çift etiket temizliği
            while (s.Contains("- Yükleme Noktasına Gönderildi - Yükleme Noktasına Gönderildi"))
            {
                // Each pass collapses non-overlapping pairs, so three copies of the marker become
                // one after two passes.
                s = s.Replace("- Yükleme Noktasına Gönderildi - Yükleme Noktasına Gönderildi", "- Yükleme Noktasına Gönderildi");
            }

            return s.Trim();
        }

        /// <summary>
        /// Orijinal fişin geri dönüş türünü (Teklif, Satış, Hızlı Satış) fiş numarasından, açıklamadan veya stok hareketlerinden bulur.
        /// </summary>
        public static string GetirOrijinalFisTuru(SqlConnection conn, SqlTransaction tran, int fisId, string fisNo, string aciklama)
        {
            // 1. Fiş Numarası Prefix'lerine Öncelik Ver! En kesin kaynak.
            if (!string.IsNullOrWhiteSpace(fisNo))
            {
                // Prefixes are checked first and in this order; the first match wins, whatever the
                // description says.
                if (fisNo.StartsWith("HSAT-", StringComparison.OrdinalIgnoreCase)) return "Hızlı Satış";
                if (fisNo.StartsWith("MOBIL-", StringComparison.OrdinalIgnoreCase) || fisNo.StartsWith("HTEK-", StringComparison.OrdinalIgnoreCase)) return "Saha Siparişi";
                if (fisNo.StartsWith("SIRS-", StringComparison.OrdinalIgnoreCase)) return "Satış İrsaliyesi";
                if (fisNo.StartsWith("TEK-", StringComparison.OrdinalIgnoreCase)) return "Bekleyen Teklif";
                if (fisNo.StartsWith("ALIS-", StringComparison.OrdinalIgnoreCase)) return "Alış Faturası";
                if (fisNo.StartsWith("SFAT-", StringComparison.OrdinalIgnoreCase)) return "Satış Faturası";
            }

            // 2. Orijinal Açıklamadan Anla (Öne Çıkan Etiketlere Bak)
            if (!string.IsNullOrWhiteSpace(aciklama))
            {
                // The description tests follow a fixed order, so a text with both Teklif and
                // İrsaliye returns Satış İrsaliyesi.
                if (aciklama.IndexOf("Hızlı Satış", StringComparison.OrdinalIgnoreCase) >= 0 || aciklama.IndexOf("Hzl Sat", StringComparison.OrdinalIgnoreCase) >= 0) return "Hızlı Satış";
                if (aciklama.IndexOf("(Saha)", StringComparison.OrdinalIgnoreCase) >= 0 || aciklama.IndexOf("Saha Sipari", StringComparison.OrdinalIgnoreCase) >= 0) return "Saha Siparişi";
                // The second test, on "rsaliye", matches the word even when its first letter is
                // not İ.
                if (aciklama.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0 || aciklama.IndexOf("rsaliye", StringComparison.OrdinalIgnoreCase) >= 0) return "Satış İrsaliyesi";
                if (aciklama.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0) return "Bekleyen Teklif";
                // Matching "Al" ignores case, so it also matches many unrelated words. This test
                // is reached only when the earlier patterns failed.
                string alAciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, @"\s*\((K[ıiIİ]smi\s+Sevk|K[ıiIİ]smi\s+Teslim\s+Edildi)\s*-\s*Kalanlar\s+Y[üuÜU]klemede\)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The partial-delivery markers are stripped first, because "Kalanlar" contains
                // "al" and would otherwise always match this test.
                if (alAciklama.IndexOf("Alış", StringComparison.OrdinalIgnoreCase) >= 0 || alAciklama.IndexOf("Al", StringComparison.OrdinalIgnoreCase) >= 0) return "Alış Faturası";
            }

            // 3. Stok Hareketlerinden Oku (Fiş üzerindeki ilk satırdan anla)
            try
            {
                // The stock movement lookup runs in the caller's transaction. Any error in it is
                // swallowed, and the fallback below applies.
                using (SqlCommand cmdStok = new SqlCommand(@"
                    SELECT TOP 1 HareketTuru 
                    FROM StokHareketleri 
                    WHERE FisID = @fid AND HareketTuru <> 'Teslim Edilen' AND HareketTuru IS NOT NULL AND HareketTuru <> ''", conn, tran))
                {
                    cmdStok.Parameters.AddWithValue("@fid", fisId);
                    object res = cmdStok.ExecuteScalar();
                    if (res != null && res != DBNull.Value && !string.IsNullOrWhiteSpace(res.ToString()))
                    {
                        // The stored HareketTuru is returned as it is, so it may be a value
                        // outside the fixed names above.
                        return res.ToString();
                    }
                }
            }
            catch { }

            // Hızlı Satış is the fallback when the number, the description and the stock movements
            // all give no type.
            return "Hızlı Satış";
        }

        #endregion
        #region Teslimatı Geri Al

        /// <summary>
        /// Teslimat grup numarası bazlı, transaction güvenli geri alma metodu.
        /// </summary>
        public static bool TeslimatiGeriAlByGrupNo(string teslimatGrupNo, string kullanici, out string hataMesaji)
        {
            hataMesaji = string.Empty;
            // A blank group number fails before any connection is opened.
            if (string.IsNullOrWhiteSpace(teslimatGrupNo))
            {
                hataMesaji = "Geçersiz teslimat grup numarası.";
                return false;
            }

            kullanici = VarsayilanKullanici(kullanici);
            // The schema check runs before the try, so its failure reaches the caller rather than
            // hataMesaji.
            SahaSiparisYonetimi.Yol1SemasiniGarantile();

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // 1. Grupta hangi emir kalemleri etkilenmiş? (Mutlak olarak hafızaya alın ve Reader'ı kapatın)
                            List<int> etkilenenEmirKalemleri = new List<int>();
                            // The affected order lines are read before the delete, since
                            // afterwards the group's rows are gone.
                            using (SqlCommand cmdEk = new SqlCommand("SELECT DISTINCT EmirKalemID FROM dbo.TeslimatHareketleri WHERE TeslimatGrupNo = @grp AND EmirKalemID IS NOT NULL", conn, tran))
                            {
                                cmdEk.Parameters.AddWithValue("@grp", teslimatGrupNo);
                                using (SqlDataReader r = cmdEk.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        etkilenenEmirKalemleri.Add(Convert.ToInt32(r[0]));
                                    }
                                }
                            }

                            // 2. Bu gruba ait tüm teslimat loglarını tamamen temizle
                            using (SqlCommand cmdDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE TeslimatGrupNo = @grp", conn, tran))
                            {
                                // Every log with this group number is removed, including rows
                                // without an order line. Logs written without a group number never
                                // match.
                                cmdDel.Parameters.AddWithValue("@grp", teslimatGrupNo);
                                cmdDel.ExecuteNonQuery();
                            }

                            // 3. Etkilenen kalemlerin toplam gerçek teslim miktarlarını yeniden hesapla ve eşitle
                            HashSet<int> etkilenenEmirlerHeaders = new HashSet<int>();
                            foreach (int ekId in etkilenenEmirKalemleri)
                            {
                                // Lines are recalculated from whatever logs remain after the
                                // delete, so the stored quantities follow the logs rather than
                                // subtracting the group's amounts.
                                int eId = YenidenHesaplaEmirKalemVeCariHareket(conn, tran, ekId);
                                // A line that no longer exists returns 0 and adds no header.
                                if (eId > 0) etkilenenEmirlerHeaders.Add(eId);
                            }

                            // 4. Bağlı Yükleme Emirlerinin ana durumlarını güncelle
                            foreach (int emrId in etkilenenEmirlerHeaders)
                            {
                                // Headers are refreshed after all lines, so each one sees the
                                // final state of every affected line.
                                EmirDurumunuYenidenHesapla(conn, tran, emrId);
                            }

                            tran.Commit();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            // A rollback failure is ignored here too, so the caller gets the error
                            // that caused it.
                            try { tran.Rollback(); } catch { }
                            hataMesaji = ex.Message;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// This returns only part of a group. Each line's return is taken from its newest logs
        /// first, and the affected lines are then recalculated.
        /// </summary>
        public static bool KismiTeslimatiGeriAlByGrupNo(string teslimatGrupNo, List<TeslimKalemModel> iadeKalemleri, string kullanici, out string hataMesaji)
        {
            hataMesaji = string.Empty;
            if (string.IsNullOrWhiteSpace(teslimatGrupNo))
            {
                hataMesaji = "Geçersiz teslimat grup numarası.";
                return false;
            }

            // A null list, or one where nothing has a positive quantity, is treated as success
            // with no database work.
            if (iadeKalemleri == null || iadeKalemleri.All(k => k.TeslimMiktar <= 0))
            {
                // This check runs before the schema call and before any connection is opened.
                return true; // Hiçbir kalem iade edilmiyorsa işlem yok
            }

            kullanici = VarsayilanKullanici(kullanici);
            SahaSiparisYonetimi.Yol1SemasiniGarantile();

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            HashSet<int> etkilenenEmirlerHeaders = new HashSet<int>();

                            // Each return line is handled on its own. Two lines for the same order
                            // line each consume logs in turn, newest first.
                            foreach (var kalem in iadeKalemleri)
                            {
                                if (kalem.TeslimMiktar <= 0) continue;
                                // An EmirKalemID of 0 widens the log search to every log in the
                                // group.
                                int ekId = kalem.EmirKalemID;
                                decimal kalanIade = kalem.TeslimMiktar;
                                HashSet<int> dokunulanKalemler = new HashSet<int>();

                                // 1. Log kayıtlarını ID'ye göre azalan sırayla (son logdan başa) topla
                                List<(int LogId, decimal Miktar, int EmirId, int EmirKalemId)> logs = new List<(int LogId, decimal Miktar, int EmirId, int EmirKalemId)>();
                                // Logs are locked until commit and read newest-first by
                                // TeslimatID, not by date.
                                using (SqlCommand cmd = new SqlCommand(@"
                                    SELECT TeslimatID, TeslimMiktar, ISNULL(EmirID, 0), ISNULL(EmirKalemID, 0)
                                    FROM dbo.TeslimatHareketleri WITH (UPDLOCK, HOLDLOCK)
                                    WHERE TeslimatGrupNo = @grp AND (@ekid = 0 OR EmirKalemID = @ekid) AND TeslimMiktar > 0
                                    ORDER BY TeslimatID DESC", conn, tran))
                                {
                                    cmd.Parameters.AddWithValue("@grp", teslimatGrupNo);
                                    cmd.Parameters.AddWithValue("@ekid", ekId);
                                    using (SqlDataReader r = cmd.ExecuteReader())
                                    {
                                        while (r.Read())
                                        {
                                            logs.Add((Convert.ToInt32(r[0]), Convert.ToDecimal(r[1]), Convert.ToInt32(r[2]), Convert.ToInt32(r[3])));
                                        }
                                    }
                                }

                                // 2. Loglardan iadeyi düş (son yapılanlardan başa doğru)
                                foreach (var log in logs)
                                {
                                    if (kalanIade <= 0) break;
                                    // Touched lines are recorded so that, when no order line was
                                    // given, exactly those lines get recalculated.
                                    dokunulanKalemler.Add(log.EmirKalemId);

                                    // The return is taken from the newest log first. A log with at
                                    // most the remaining return plus the tolerance is deleted; a
                                    // larger one is reduced. For example, logs of 3 and 5 (newest
                                    // first) with a return of 4 delete the 3-log and cut the 5-log
                                    // to 4.
                                    if (log.Miktar <= kalanIade + 0.0001m)
                                    {
                                        // Miktar tam eşleşiyor veya iade miktarından az, tüm logu tamamen sil
                                        using (SqlCommand cmdDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE TeslimatID = @tid", conn, tran))
                                        {
                                            cmdDel.Parameters.AddWithValue("@tid", log.LogId);
                                            cmdDel.ExecuteNonQuery();
                                            kalanIade = Math.Max(0, kalanIade - log.Miktar);
                                        }
                                    }
                                    else
                                    {
                                        // İade miktarı bu logun içindekinden az, sadece miktarını düşür
                                        decimal yeniMiktar = log.Miktar - kalanIade;
                                        // The amount is recomputed in SQL from the log's stored
                                        // unit price.
                                        using (SqlCommand cmdUp = new SqlCommand("UPDATE dbo.TeslimatHareketleri SET TeslimMiktar = @mik, TeslimTutar = @mik * BirimFiyat WHERE TeslimatID = @tid", conn, tran))
                                        {
                                            cmdUp.Parameters.AddWithValue("@mik", yeniMiktar);
                                            cmdUp.Parameters.AddWithValue("@tid", log.LogId);
                                            cmdUp.ExecuteNonQuery();
                                            // Setting the rest to 0 ends the loop on its next
                                            // pass.
                                            kalanIade = 0;
                                        }
                                    }
                                }

                                // logs tablosunda kayıt yoksa bile EmirID'yi listeye ekle
                                if (ekId > 0)
                                {
                                    // A given order line is recalculated even when no log changed,
                                    // which brings its stored quantities back in line with the
                                    // logs.
                                    int emirIdFallback = YenidenHesaplaEmirKalemVeCariHareket(conn, tran, ekId);
                                    if (emirIdFallback > 0) etkilenenEmirlerHeaders.Add(emirIdFallback);
                                }
                                else
                                {
                                    // Logs without an order line were recorded as 0 and are
                                    // skipped here.
                                    foreach (int dkId in dokunulanKalemler.Where(x => x > 0))
                                    {
                                        int emirIdDk = YenidenHesaplaEmirKalemVeCariHareket(conn, tran, dkId);
                                        if (emirIdDk > 0) etkilenenEmirlerHeaders.Add(emirIdDk);
                                    }
                                }
                            }

                            foreach (int emrId in etkilenenEmirlerHeaders)
                            {
                                EmirDurumunuYenidenHesapla(conn, tran, emrId);
                            }

                            // The commit covers every line's log changes and recalculations
                            // together.
                            tran.Commit();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            try { tran.Rollback(); } catch { }
                            hataMesaji = ex.Message;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Emri gerçek log kayıtlarından yeniden hesaplar ve CariHareketler + YuklemeEmriKalemleri durumlarını eşitler.
        /// Bu sayede hangi sırayla çok teslimat, kısmi teslimat yapılırsa yapılsın, tüm sapmalar giderilir.
        /// </summary>
        private static int YenidenHesaplaEmirKalemVeCariHareket(SqlConnection conn, SqlTransaction tran, int emirKalemId)
        {
            int emirId = 0;
            int? cariHareketId = null;
            decimal planMiktar = 0;

            // The line is locked until commit, so the recalculation cannot interleave with a
            // concurrent delivery on the same line.
            using (SqlCommand cmdEk = new SqlCommand("SELECT EmirID, CariHareketID, PlanlananMiktar FROM dbo.YuklemeEmriKalemleri WITH (UPDLOCK, HOLDLOCK) WHERE EmirKalemID = @ekid", conn, tran))
            {
                cmdEk.Parameters.AddWithValue("@ekid", emirKalemId);
                using (var r = cmdEk.ExecuteReader())
                {
                    // An unknown line returns 0, and callers skip the header recalculation for it.
                    if (!r.Read()) return 0;
                    emirId = Convert.ToInt32(r["EmirID"]);
                    cariHareketId = r["CariHareketID"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["CariHareketID"]);
                    planMiktar = Convert.ToDecimal(r["PlanlananMiktar"]);
                }
            }

            decimal loggedTotal = 0;
            // All remaining non-cancelled logs of the line count, across every group, so the
            // result does not depend on which delivery was undone.
            using (SqlCommand cmdLogs = new SqlCommand(@"
                SELECT ISNULL(SUM(TeslimMiktar), 0)
                FROM dbo.TeslimatHareketleri
                WHERE EmirKalemID = @ekid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%'", conn, tran))
            {
                cmdLogs.Parameters.AddWithValue("@ekid", emirKalemId);
                // ISNULL around the SUM means a line with no logs reads as 0 delivered.
                loggedTotal = Convert.ToDecimal(cmdLogs.ExecuteScalar());
            }

            // The delivered total is capped at the planned quantity, so the remainder never goes
            // negative and the status is TeslimEdildi. For example, a plan of 10 with 12 logged
            // stores 10 delivered and 0 left.
            if (loggedTotal > planMiktar) loggedTotal = planMiktar;
            // For example, a plan of 10 with 4 logged leaves 6 as KismiTeslim, and with no logs
            // leaves 10 as Bekliyor.
            decimal kalan = Math.Max(0, planMiktar - loggedTotal);
            // The status is TeslimEdildi when nothing is left, KismiTeslim when some was
            // delivered, and Bekliyor when nothing was.
            string durum = kalan <= 0 ? "TeslimEdildi" : (loggedTotal > 0 ? "KismiTeslim" : "Bekliyor");

            // Delivered total, remainder and status are all overwritten from the logs, not
            // adjusted from their old values.
            using (SqlCommand cmdUpEk = new SqlCommand(@"
                UPDATE dbo.YuklemeEmriKalemleri
                SET TeslimEdilenMiktar = @tes, KalanMiktar = @kalan, Durum = @durum
                WHERE EmirKalemID = @ekid", conn, tran))
            {
                cmdUpEk.Parameters.AddWithValue("@tes", loggedTotal);
                cmdUpEk.Parameters.AddWithValue("@kalan", kalan);
                cmdUpEk.Parameters.AddWithValue("@durum", durum);
                cmdUpEk.Parameters.AddWithValue("@ekid", emirKalemId);
                cmdUpEk.ExecuteNonQuery();
            }

            // The linked movement gets the same remainder and a rebuilt delivery text, so it stays
            // in step with the order line.
            if (cariHareketId.HasValue && cariHareketId.Value > 0)
            {
                using (SqlCommand cmdUpC = new SqlCommand("UPDATE dbo.CariHareketler SET KalanTeslimMiktar = @kalan WHERE HareketID = @hid", conn, tran))
                {
                    cmdUpC.Parameters.AddWithValue("@kalan", kalan);
                    cmdUpC.Parameters.AddWithValue("@hid", cariHareketId.Value);
                    cmdUpC.ExecuteNonQuery();
                }
                GuncelleTeslimAciklamaVirgullu(conn, tran, cariHareketId.Value, kalan);
            }

            // The order id is returned so callers can refresh the header once per order.
            return emirId;
        }

        /// <summary>
        /// Bir teslim fişindeki seçili kalemleri kısmi olarak geri alır; cari hareket kalanlarını, teslimat loglarını ve fiş kalemlerini günceller.
        /// </summary>
        public static bool KismiTeslimatiGeriAl(int fisId, List<TeslimKalemModel> iadeKalemleri, string kullanici, out string hataMesaji)
        {
            hataMesaji = string.Empty;
            kullanici = VarsayilanKullanici(kullanici);

            try
            {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        // A null list throws inside the try and comes back through hataMesaji as
                        // false.
                        foreach (var iade in iadeKalemleri)
                        {
                            if (iade.TeslimMiktar <= 0) continue;

                            decimal iadeMiktari = iade.TeslimMiktar;

                            // The movement part runs only for lines with a HareketID. A line that
                            // also carries a KalemID runs both parts.
                            if (iade.HareketID > 0)
                            {
                                decimal anaMiktar = 0;
                                decimal eskiKalan = 0;
                                int cariId = 0;
                                string eskiAck = "";
                                // A missing Miktar counts as 1. A missing movement leaves every
                                // value at 0, which gives a remainder of 0 below.
                                using (SqlCommand cmdH = new SqlCommand("SELECT ISNULL(Miktar, 1), ISNULL(KalanTeslimMiktar, 0), CariID, ISNULL(Aciklama, '') FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                                {
                                    cmdH.Parameters.AddWithValue("@hid", iade.HareketID);
                                    using (var r = cmdH.ExecuteReader())
                                    {
                                        if (r.Read()) { anaMiktar = Convert.ToDecimal(r[0]); eskiKalan = Convert.ToDecimal(r[1]); cariId = Convert.ToInt32(r[2]); eskiAck = r[3].ToString() ?? ""; }
                                    }
                                }

                                // The returned quantity goes back onto the remainder, capped at
                                // the movement's Miktar. For example, Miktar 10, remainder 2 and a
                                // return of 5 gives 7.
                                decimal yeniKalan = Math.Min(anaMiktar, eskiKalan + iadeMiktari);
                                // The cleaned description is written back only in the full-return
                                // branch.
                                string temizAck = SahaSiparisYonetimi.TemizleHareketAciklamasi(eskiAck);

                                // When the whole quantity is back, the delivery text is reset to
                                // the loading-point wording instead of being rebuilt from the
                                // logs.
                                if (yeniKalan >= anaMiktar)
                                {
                                    // Besides the reset delivery text, the movement's Aciklama is
                                    // replaced with its cleaned text.
                                    using (SqlCommand cmdU = new SqlCommand(@"
                                        UPDATE CariHareketler 
                                        SET KalanTeslimMiktar = @anaMiktar, 
                                            TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(@anaMiktar AS NVARCHAR(20)),
                                            Aciklama = @ack
                                        WHERE HareketID = @hid", conn, tran))
                                    {
                                        cmdU.Parameters.AddWithValue("@anaMiktar", anaMiktar);
                                        cmdU.Parameters.AddWithValue("@ack", temizAck);
                                        cmdU.Parameters.AddWithValue("@hid", iade.HareketID);
                                        cmdU.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // A partial return updates only the remainder here. The text
                                    // is rebuilt from the logs next.
                                    using (SqlCommand cmdU = new SqlCommand("UPDATE CariHareketler SET KalanTeslimMiktar = @kalan WHERE HareketID = @hid", conn, tran))
                                    {
                                        cmdU.Parameters.AddWithValue("@kalan", yeniKalan);
                                        cmdU.Parameters.AddWithValue("@hid", iade.HareketID);
                                        cmdU.ExecuteNonQuery();
                                    }
                                    GuncelleTeslimAciklamaVirgullu(conn, tran, iade.HareketID, yeniKalan);
                                }

                                // Every log for this fiş and movement is reduced by the full
                                // return amount, floored at 0. With two matching logs, each one
                                // loses that amount.
                                using (SqlCommand cmdLog = new SqlCommand(@"
                                    UPDATE dbo.TeslimatHareketleri 
                                    SET TeslimMiktar = CASE WHEN TeslimMiktar > @iade THEN TeslimMiktar - @iade ELSE 0 END,
                                        TeslimTutar = CASE WHEN TeslimMiktar > @iade THEN (TeslimMiktar - @iade) * BirimFiyat ELSE 0 END
                                    WHERE FisID = @fid AND HareketID = @hid", conn, tran))
                                {
                                    cmdLog.Parameters.AddWithValue("@iade", iadeMiktari);
                                    cmdLog.Parameters.AddWithValue("@fid", fisId);
                                    cmdLog.Parameters.AddWithValue("@hid", iade.HareketID);
                                    cmdLog.ExecuteNonQuery();
                                }

                                // A separate return log is added with the returned amount. Its
                                // type contains Geri Al, which the history, tooltip and recount
                                // queries exclude, and it is not one of the three types the
                                // delivery text lists.
                                TeslimatLogKaydet(conn, tran, iade.HareketID, null, fisId, cariId, "Kısmi İade / Geri Alındı", iade.UrunAdi, anaMiktar, iadeMiktari, yeniKalan, iade.BirimFiyat, kullanici, $"{iadeMiktari:0.##} Adet Teslimattan Yüklemeye İade Edildi", DateTime.Now);
                            }

                            if (iade.KalemID > 0)
                            {
                                // FisKalemleri update
                                decimal oncekiMiktar = 0;
                                // The current line quantity is read fresh, so the reduction works
                                // from what the fiş holds now.
                                using (SqlCommand cmdMiktar = new SqlCommand("SELECT Miktar FROM FisKalemleri WHERE KalemID = @kid", conn, tran))
                                {
                                    cmdMiktar.Parameters.AddWithValue("@kid", iade.KalemID);
                                    object res = cmdMiktar.ExecuteScalar();
                                    if (res != null && res != DBNull.Value) oncekiMiktar = Convert.ToDecimal(res);
                                }

                                // For example, a line of 5 with 2 returned keeps 3, and returning
                                // 5 or more deletes the line.
                                decimal kalanKalem = Math.Max(0, oncekiMiktar - iadeMiktari);
                                if (kalanKalem <= 0)
                                {
                                    using (SqlCommand cmdUk = new SqlCommand("DELETE FROM FisKalemleri WHERE KalemID = @kid", conn, tran))
                                    {
                                        cmdUk.Parameters.AddWithValue("@kid", iade.KalemID);
                                        cmdUk.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // Totals are recomputed from the line's stored unit price.
                                    using (SqlCommand cmdUk = new SqlCommand("UPDATE FisKalemleri SET Miktar = @mik, ToplamTutar = @mik * BirimFiyat, NetTutar = @mik * BirimFiyat WHERE KalemID = @kid", conn, tran))
                                    {
                                        cmdUk.Parameters.AddWithValue("@mik", kalanKalem);
                                        cmdUk.Parameters.AddWithValue("@kid", iade.KalemID);
                                        cmdUk.ExecuteNonQuery();
                                    }
                                }
                            }
                        }

                        int cnt = 0;
                        // Lines are counted after all returns, so an emptied fiş is caught below.
                        using (SqlCommand cmdC = new SqlCommand("SELECT COUNT(*) FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                        {
                            cmdC.Parameters.AddWithValue("@fid", fisId);
                            cnt = Convert.ToInt32(cmdC.ExecuteScalar());
                        }

                        // When a delivery fiş has no lines left, it is removed together with its
                        // logs instead of staying empty.
                        if (cnt == 0)
                        {
                            // The fiş, any leftover lines and every log with this fiş id go in one
                            // batch.
                            using (SqlCommand cmdD = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid; DELETE FROM Fisler WHERE FisID = @fid; DELETE FROM dbo.TeslimatHareketleri WHERE FisID = @fid;", conn, tran))
                            {
                                cmdD.Parameters.AddWithValue("@fid", fisId);
                                cmdD.ExecuteNonQuery();
                            }
                            tran.Commit();
                            return true;
                        }
                        else
                        {
                            decimal newTot = 0;
                            using (SqlCommand cmdT = new SqlCommand("SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                            {
                                cmdT.Parameters.AddWithValue("@fid", fisId);
                                newTot = Convert.ToDecimal(cmdT.ExecuteScalar());
                            }

                            // The description is replaced outright with the count of lines left,
                            // e.g. "user tarafından (2 Kalem) Teslim Edildi (Kısmi İade)".
                            string ack = $"{kullanici} tarafından ({cnt} Kalem) Teslim Edildi (Kısmi İade)";
                            using (SqlCommand cmdF = new SqlCommand("UPDATE Fisler SET GenelToplam = @gt, AraToplam = @gt, Aciklama = @ack WHERE FisID = @fid", conn, tran))
                            {
                                cmdF.Parameters.AddWithValue("@gt", newTot);
                                cmdF.Parameters.AddWithValue("@ack", ack);
                                cmdF.Parameters.AddWithValue("@fid", fisId);
                                cmdF.ExecuteNonQuery();
                            }
                            tran.Commit();
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the rollback itself throws, the outer catch reports that exception's
                        // message instead.
                        tran.Rollback();
                        hataMesaji = ex.Message;
                        return false;
                    }
                }
            }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Fiş (Teslim Edildi) kaydını ve bağlı cari hareketleri geri alır, miktarları düzenler ve fişi siler.
        /// </summary>
        public static bool TeslimatiGeriAlByFisId(int fisId, string fisNo, out string hataMesaji)
        {
            hataMesaji = string.Empty;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // There is no catch inside this transaction block. If an exception escapes,
                    // disposing the uncommitted transaction rolls it back, and the outer catch
                    // reports the message.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        // KISMI TESLİM GERI ALMA: fisId negatif geliyorsa, HareketID'dir.
                        if (fisId < 0)
                        {
                            // A negative fisId carries a movement id here. The movement is fully
                            // reset, all of its logs are deleted, and no fiş is touched.
                            int hareketIdRevert = Math.Abs(fisId);
                            // The remainder is reset to this quantity, which is 0 when Miktar is
                            // NULL.
                            decimal anaMiktarHr = 0;
                            using (SqlCommand cmdHrk = new SqlCommand("SELECT ISNULL(Miktar, 0), Aciklama FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                            {
                                cmdHrk.Parameters.AddWithValue("@hid", hareketIdRevert);
                                using (var r = cmdHrk.ExecuteReader())
                                {
                                    if (r.Read())
                                    {
                                        anaMiktarHr = Convert.ToDecimal(r[0]);
                                        // The cleaned text replaces the movement description in
                                        // the update below.
                                        string aciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(r[1]?.ToString() ?? "");
                                        // The reader is closed before the UPDATE, because the
                                        // connection cannot run another command while it is open.
                                        r.Close();
                                        // Kalan miktarı ana miktara eşitle ve açıklamayı temizle
                                        using (SqlCommand cmdU = new SqlCommand(@"
                                            UPDATE CariHareketler 
                                            SET KalanTeslimMiktar = @anaMiktar, 
                                                TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(@anaMiktar AS NVARCHAR(20)),
                                                Aciklama = @ack
                                            WHERE HareketID = @hid", conn, tran))
                                        {
                                            cmdU.Parameters.AddWithValue("@anaMiktar", anaMiktarHr);
                                            cmdU.Parameters.AddWithValue("@ack", aciklama);
                                            cmdU.Parameters.AddWithValue("@hid", hareketIdRevert);
                                            cmdU.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                            
                            // This delete runs even when the movement row was not found, and
                            // covers logs written by every path.
                            using (SqlCommand cmdLog = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE HareketID = @hid", conn, tran))
                            {
                                cmdLog.Parameters.AddWithValue("@hid", hareketIdRevert);
                                cmdLog.ExecuteNonQuery();
                            }

                            tran.Commit();
                            return true;
                        }

                        // The number passed in is used only until the stored one is read.
                        string currentFisNo = fisNo ?? "";
                        string currentAciklama = "";
                        
                        using (SqlCommand cmdFis = new SqlCommand("SELECT FisNo, FisTuru, Aciklama FROM Fisler WHERE FisID = @fid", conn, tran))
                        {
                            cmdFis.Parameters.AddWithValue("@fid", fisId);
                            using (var r = cmdFis.ExecuteReader())
                            {
                                if (r.Read())
                                {
                                    // The stored number replaces the one passed in when the fiş is
                                    // found.
                                    currentFisNo = r["FisNo"]?.ToString() ?? currentFisNo;
                                    currentAciklama = r["Aciklama"]?.ToString() ?? "";
                                }
                            }
                        }

                        // ---------------------------------------------------------
                        // DURUM 1: YÖNTEM 1 (STOK HAREKETLERİ MAHSUP SİSTEMİ TESLİMATI)
                        // ---------------------------------------------------------
                        if (currentFisNo.StartsWith("HRK-"))
                        {
                            var teslimatLogIds = new List<Tuple<int, decimal>>();
                            // Logs of this fiş are summed per movement, giving the quantity to put
                            // back on each.
                            using (SqlCommand cmdLog = new SqlCommand("SELECT HareketID, SUM(TeslimMiktar) AS TeslimMiktar FROM dbo.TeslimatHareketleri WHERE FisID = @fid AND HareketID IS NOT NULL GROUP BY HareketID", conn, tran))
                            {
                                cmdLog.Parameters.AddWithValue("@fid", fisId);
                                using (SqlDataReader r = cmdLog.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        teslimatLogIds.Add(new Tuple<int, decimal>(
                                            Convert.ToInt32(r["HareketID"]),
                                            Convert.ToDecimal(r["TeslimMiktar"])
                                        ));
                                    }
                                }
                            }

                            // When no log points at this HRK fiş, the movement id is parsed from
                            // the number (HRK-{id}-T...) and the fiş's summed line quantity is
                            // used as the amount to return.
                            if (teslimatLogIds.Count == 0)
                            {
                                int parsedHid = 0;
                                string[] partsH = currentFisNo.Split('-');
                                // HRK-42-T101500 splits into HRK, 42 and T101500, so the movement
                                // is 42.
                                if (partsH.Length >= 2 && int.TryParse(partsH[1], out int hrkId)) parsedHid = hrkId;
                                
                                decimal sumMiktar = 0;
                                using (SqlCommand cmdSum = new SqlCommand("SELECT ISNULL(SUM(Miktar), 0) FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                                {
                                    cmdSum.Parameters.AddWithValue("@fid", fisId);
                                    object resSum = cmdSum.ExecuteScalar();
                                    if (resSum != null && resSum != DBNull.Value) sumMiktar = Convert.ToDecimal(resSum);
                                }

                                // With no parsable id nothing is added, no movement changes, and
                                // the fiş is still deleted below.
                                if (parsedHid > 0) teslimatLogIds.Add(new Tuple<int, decimal>(parsedHid, sumMiktar));
                            }

                            foreach (var logPair in teslimatLogIds)
                            {
                                int logHareketId = logPair.Item1;
                                decimal teslimMiktar = logPair.Item2;

                                if (logHareketId > 0)
                                {
                                    decimal anaMiktarStk = 0;
                                    decimal eskiKalan = 0;
                                    string eskiAck = "";
                                    // Each movement is read again so the return is applied to its
                                    // current remainder.
                                    using (SqlCommand cmdR = new SqlCommand("SELECT ISNULL(Miktar, 0), ISNULL(KalanTeslimMiktar, 0), ISNULL(Aciklama, '') FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                                    {
                                        cmdR.Parameters.AddWithValue("@hid", logHareketId);
                                        using (var r = cmdR.ExecuteReader())
                                        {
                                            if (r.Read()) { anaMiktarStk = Convert.ToDecimal(r[0]); eskiKalan = Convert.ToDecimal(r[1]); eskiAck = r[2].ToString() ?? ""; }
                                        }
                                    }

                                    // The returned amount is capped at the movement's quantity.
                                    // For example, Miktar 10, remainder 4 and 6 returned gives 10,
                                    // so the full reset branch runs.
                                    decimal yeniKalan = Math.Min(anaMiktarStk, eskiKalan + teslimMiktar);
                                    // The cleaned description is written back only when the full
                                    // quantity returns.
                                    string temizAck = SahaSiparisYonetimi.TemizleHareketAciklamasi(eskiAck);

                                    if (yeniKalan >= anaMiktarStk)
                                    {
                                        using (SqlCommand cmdU = new SqlCommand(@"
                                            UPDATE CariHareketler 
                                            SET KalanTeslimMiktar = @anaMiktar, 
                                                TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(@anaMiktar AS NVARCHAR(20)),
                                                Aciklama = @ack
                                            WHERE HareketID = @hid", conn, tran))
                                        {
                                            cmdU.Parameters.AddWithValue("@anaMiktar", anaMiktarStk);
                                            cmdU.Parameters.AddWithValue("@ack", temizAck);
                                            cmdU.Parameters.AddWithValue("@hid", logHareketId);
                                            cmdU.ExecuteNonQuery();
                                        }
                                    }
                                    else
                                    {
                                        using (SqlCommand cmdC = new SqlCommand("UPDATE CariHareketler SET KalanTeslimMiktar = @kalan WHERE HareketID = @hid", conn, tran))
                                        {
                                            cmdC.Parameters.AddWithValue("@kalan", yeniKalan);
                                            cmdC.Parameters.AddWithValue("@hid", logHareketId);
                                            cmdC.ExecuteNonQuery();
                                        }
                                        // A partial return rebuilds the delivery text from the
                                        // logs, which at this point still include this fiş's rows.
                                        GuncelleTeslimAciklamaVirgullu(conn, tran, logHareketId, yeniKalan);
                                    }
                                }
                            }

                            // Bu fişe ait teslimat loglarını temizle
                            using (SqlCommand cmdDeleteLog = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE FisID = @fid", conn, tran))
                            {
                                cmdDeleteLog.Parameters.AddWithValue("@fid", fisId);
                                cmdDeleteLog.ExecuteNonQuery();
                            }

                            // The HRK fiş and its lines are removed; the movement keeps its
                            // restored remainder.
                            using (SqlCommand cmdFisDel = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid; DELETE FROM Fisler WHERE FisID = @fid;", conn, tran))
                            {
                                cmdFisDel.Parameters.AddWithValue("@fid", fisId);
                                cmdFisDel.ExecuteNonQuery();
                            }
                            
                            // The commit runs before the orphan cleanup, which opens its own
                            // connection.
                            tran.Commit();
                            // Orphan cleanup runs after commit on its own connection, so a failure
                            // there cannot undo the reversal.
                            TemizleYetimTeslimatLoglari();
                            return true;
                        }

                        // ---------------------------------------------------------
                        // DURUM 2: KISMİ TESLİM FİŞİ (-T): Kalemleri orijinal fişe geri aktar
                        // ---------------------------------------------------------
                        if (currentFisNo.Contains("-T"))
                        {
                            // The original number is everything before the last -T. For example,
                            // SFAT-12-T101500 gives SFAT-12.
                            string orjFisNo = currentFisNo.Substring(0, currentFisNo.LastIndexOf("-T"));
                            // The original fiş id stays 0 when no fiş has the derived number.
                            int orjFisId = 0;
                            using (SqlCommand cmdOrj = new SqlCommand("SELECT FisID FROM Fisler WHERE FisNo = @ofno", conn, tran))
                            {
                                cmdOrj.Parameters.AddWithValue("@ofno", orjFisNo);
                                object resOrj = cmdOrj.ExecuteScalar();
                                if (resOrj != null && resOrj != DBNull.Value) orjFisId = Convert.ToInt32(resOrj);
                            }

                            // The child lines are loaded into a DataTable first, so the same
                            // connection can run updates while walking them.
                            DataTable dtKalemler = new DataTable();
                            using (SqlCommand cmdKalemler = new SqlCommand("SELECT Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, DepoID, StokID FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                            {
                                cmdKalemler.Parameters.AddWithValue("@fid", fisId);
                                using (SqlDataAdapter daK = new SqlDataAdapter(cmdKalemler))
                                {
                                    daK.Fill(dtKalemler);
                                }
                            }

                            // When the original fiş is not found, its lines and logs are left as
                            // they are, but the child fiş is still deleted below.
                            if (orjFisId > 0)
                            {
                                foreach (DataRow kalemRow in dtKalemler.Rows)
                                {
                                    string urun = kalemRow["UrunAdi"]?.ToString() ?? "";
                                    decimal miktar = Convert.ToDecimal(kalemRow["Miktar"]);
                                    decimal birimFiyat = Convert.ToDecimal(kalemRow["BirimFiyat"]);

                                    int orjKalemId = 0;
                                    // A line is merged back into the first original line with the
                                    // same product name. When none exists, a new line is inserted
                                    // with the barcode, depot and stock ids copied over.
                                    using (SqlCommand cmdBul = new SqlCommand("SELECT TOP 1 KalemID FROM FisKalemleri WHERE FisID = @ofid AND UrunAdi = @u", conn, tran))
                                    {
                                        cmdBul.Parameters.AddWithValue("@ofid", orjFisId);
                                        cmdBul.Parameters.AddWithValue("@u", urun);
                                        object resKalem = cmdBul.ExecuteScalar();
                                        if (resKalem != null && resKalem != DBNull.Value) orjKalemId = Convert.ToInt32(resKalem);
                                    }

                                    if (orjKalemId > 0)
                                    {
                                        // In UPDATE SET, the right-hand Miktar is the value before
                                        // the update, so the totals use the merged quantity.
                                        using (SqlCommand cmdMerge = new SqlCommand("UPDATE FisKalemleri SET Miktar = Miktar + @mik, ToplamTutar = (Miktar + @mik) * BirimFiyat, NetTutar = (Miktar + @mik) * BirimFiyat WHERE KalemID = @kid", conn, tran))
                                        {
                                            cmdMerge.Parameters.AddWithValue("@mik", miktar);
                                            cmdMerge.Parameters.AddWithValue("@kid", orjKalemId);
                                            cmdMerge.ExecuteNonQuery();
                                        }
                                    }
                                    else
                                    {
                                        using (SqlCommand cmdInsert = new SqlCommand("INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, NetTutar, KdvTutari, IskontoOrani, KdvOrani, DepoID, StokID) VALUES (@ofid, @bar, @u, @mik, @bf, @tt, @tt, 0, 0, 0, @did, @sid)", conn, tran))
                                        {
                                            cmdInsert.Parameters.AddWithValue("@ofid", orjFisId);
                                            cmdInsert.Parameters.AddWithValue("@bar", kalemRow["Barkod"] ?? "");
                                            cmdInsert.Parameters.AddWithValue("@u", urun);
                                            cmdInsert.Parameters.AddWithValue("@mik", miktar);
                                            cmdInsert.Parameters.AddWithValue("@bf", birimFiyat);
                                            cmdInsert.Parameters.AddWithValue("@tt", miktar * birimFiyat);
                                            cmdInsert.Parameters.AddWithValue("@did", kalemRow["DepoID"] ?? DBNull.Value);
                                            cmdInsert.Parameters.AddWithValue("@sid", kalemRow["StokID"] ?? DBNull.Value);
                                            cmdInsert.ExecuteNonQuery();
                                        }
                                    }

                                    // Three kinds of log rows go for each child line. These are a
                                    // product and quantity match on either fiş (within 0.001), any
                                    // log on the child fiş, and any log whose description contains
                                    // the child's number.
                                    using (SqlCommand cmdLogSil = new SqlCommand(@"
                                        DELETE FROM dbo.TeslimatHareketleri 
                                        WHERE ((FisID = @ofid OR FisID = @fid) AND UrunAdi = @u AND ABS(TeslimMiktar - @mik) < 0.001)
                                           OR (FisID = @fid)
                                           OR (Aciklama LIKE '%' + @dbFisNo + '%')", conn, tran))
                                    {
                                        cmdLogSil.Parameters.AddWithValue("@ofid", orjFisId);
                                        cmdLogSil.Parameters.AddWithValue("@fid", fisId);
                                        cmdLogSil.Parameters.AddWithValue("@u", urun);
                                        cmdLogSil.Parameters.AddWithValue("@mik", miktar);
                                        cmdLogSil.Parameters.AddWithValue("@dbFisNo", currentFisNo);
                                        cmdLogSil.ExecuteNonQuery();
                                    }
                                }

                                // Orijinal fişe bağlı başka teslim fişi kaldı mı?
                                int kalanTeslimFisi = 0;
                                // Other delivery fişes of the same original are counted, excluding
                                // this one, which has not been deleted yet.
                                using (SqlCommand cmdKalanT = new SqlCommand("SELECT COUNT(*) FROM Fisler WHERE FisNo LIKE @pat AND FisTuru = 'Teslim Edilen' AND FisID <> @fid", conn, tran))
                                {
                                    cmdKalanT.Parameters.AddWithValue("@pat", orjFisNo + "-T%");
                                    cmdKalanT.Parameters.AddWithValue("@fid", fisId);
                                    kalanTeslimFisi = Convert.ToInt32(cmdKalanT.ExecuteScalar());
                                }

                                string orjAciklama = "";
                                using (SqlCommand cmdOrjAck = new SqlCommand("SELECT ISNULL(Aciklama, '') FROM Fisler WHERE FisID = @ofid", conn, tran))
                                {
                                    cmdOrjAck.Parameters.AddWithValue("@ofid", orjFisId);
                                    orjAciklama = cmdOrjAck.ExecuteScalar()?.ToString() ?? "";
                                }

                                // Only the last delivery fiş clears the original's logs and
                                // delivery markers. While other -T fişes remain, only the
                                // remainders are reset to the line quantities.
                                if (kalanTeslimFisi == 0)
                                {
                                    // The original's description loses its delivery notes and gets
                                    // the loading marker back.
                                    orjAciklama = TemizleTeslimatAciklamasi(orjAciklama);
                                    using (SqlCommand cmdOrjLog = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE FisID = @ofid", conn, tran))
                                    {
                                        cmdOrjLog.Parameters.AddWithValue("@ofid", orjFisId);
                                        cmdOrjLog.ExecuteNonQuery();
                                    }

                                    // Each movement linked to the original's lines is reset to the
                                    // line quantity, which now includes the merged-back amount. A
                                    // line of 6 with 4 merged back becomes 10, and so does its
                                    // remainder.
                                    using (SqlCommand cmdOrjCari = new SqlCommand(@"
                                        UPDATE ch
                                        SET ch.KalanTeslimMiktar = fk.Miktar,
                                            ch.TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(fk.Miktar AS NVARCHAR(20)),
                                            ch.Aciklama = REPLACE(REPLACE(ch.Aciklama, ' (Kısmi Sevk - Kalanlar Yüklemede)', ''), ' (Kısmi Teslim Edildi - Kalanlar Yüklemede)', '')
                                        FROM CariHareketler ch
                                        INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                                        WHERE fk.FisID = @ofid", conn, tran))
                                    {
                                        cmdOrjCari.Parameters.AddWithValue("@ofid", orjFisId);
                                        cmdOrjCari.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    using (SqlCommand cmdOrjCari = new SqlCommand(@"
                                        UPDATE ch
                                        SET ch.KalanTeslimMiktar = fk.Miktar,
                                            ch.TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(fk.Miktar AS NVARCHAR(20))
                                        FROM CariHareketler ch
                                        INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                                        WHERE fk.FisID = @ofid", conn, tran))
                                    {
                                        cmdOrjCari.Parameters.AddWithValue("@ofid", orjFisId);
                                        cmdOrjCari.ExecuteNonQuery();
                                    }
                                }

                                // Totals are recomputed from the merged lines. The description is
                                // the cleaned text when this was the last delivery fiş, or the
                                // stored text otherwise.
                                using (SqlCommand cmdOrjFis = new SqlCommand(@"
                                    UPDATE Fisler 
                                    SET GenelToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @ofid),
                                        AraToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @ofid),
                                        Aciklama = @ack
                                    WHERE FisID = @ofid", conn, tran))
                                {
                                    cmdOrjFis.Parameters.AddWithValue("@ofid", orjFisId);
                                    cmdOrjFis.Parameters.AddWithValue("@ack", orjAciklama);
                                    cmdOrjFis.ExecuteNonQuery();
                                }
                            }

                            // The child fiş is deleted after its lines were merged and its logs
                            // removed.
                            using (SqlCommand cmdTeslimFisDel = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid; DELETE FROM Fisler WHERE FisID = @fid;", conn, tran))
                            {
                                cmdTeslimFisDel.Parameters.AddWithValue("@fid", fisId);
                                cmdTeslimFisDel.ExecuteNonQuery();
                            }

                            tran.Commit();
                            TemizleYetimTeslimatLoglari();
                            return true;
                        }

                        // ---------------------------------------------------------
                        // DURUM 3: ANA FİŞ BAZLI GERİ ALMA
                        // ---------------------------------------------------------
                        string orijinalFisTuru = GetirOrijinalFisTuru(conn, tran, fisId, currentFisNo, currentAciklama);

                        // The type is read from the unchanged description before this cleaning.
                        // The cleaned text then drops delivery notes and gets the loading marker
                        // back.
                        string originalAciklama = TemizleTeslimatAciklamasi(currentAciklama);

                        DataTable dtChildFis = new DataTable();
                        // Every Teslim Edilen child named FisNo-T... is folded back into this fiş.
                        using (SqlCommand cmdGetChild = new SqlCommand("SELECT FisID, FisNo FROM Fisler WHERE FisNo LIKE @pat AND FisTuru = 'Teslim Edilen' AND FisID <> @fid", conn, tran))
                        {
                            cmdGetChild.Parameters.AddWithValue("@pat", currentFisNo + "-T%");
                            cmdGetChild.Parameters.AddWithValue("@fid", fisId);
                            using (SqlDataAdapter da = new SqlDataAdapter(cmdGetChild))
                            {
                                da.Fill(dtChildFis);
                            }
                        }

                        foreach (DataRow childRow in dtChildFis.Rows)
                        {
                            int childFisId = Convert.ToInt32(childRow["FisID"]);
                            DataTable dtChildItems = new DataTable();
                            // Child lines are buffered in a DataTable so merges can run on the
                            // same connection during the walk.
                            using (SqlCommand cmdChildItems = new SqlCommand("SELECT Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, DepoID, StokID FROM FisKalemleri WHERE FisID = @afid", conn, tran))
                            {
                                cmdChildItems.Parameters.AddWithValue("@afid", childFisId);
                                using (SqlDataAdapter da2 = new SqlDataAdapter(cmdChildItems))
                                {
                                    da2.Fill(dtChildItems);
                                }
                            }
                            foreach (DataRow itemRow in dtChildItems.Rows)
                            {
                                string urun = itemRow["UrunAdi"]?.ToString() ?? "";
                                decimal miktar = Convert.ToDecimal(itemRow["Miktar"]);

                                // The merge matches on product name. When no row changed, the
                                // child line is inserted as a new line instead.
                                using (SqlCommand cmdCheckMerge = new SqlCommand("UPDATE FisKalemleri SET Miktar = Miktar + @mik, ToplamTutar = (Miktar + @mik) * BirimFiyat, NetTutar = (Miktar + @mik) * BirimFiyat WHERE FisID = @fid AND UrunAdi = @u", conn, tran))
                                {
                                    cmdCheckMerge.Parameters.AddWithValue("@mik", miktar);
                                    cmdCheckMerge.Parameters.AddWithValue("@fid", fisId);
                                    cmdCheckMerge.Parameters.AddWithValue("@u", urun);
                                    int affected = cmdCheckMerge.ExecuteNonQuery();
                                    
                                    // No matching product line means the child line is inserted
                                    // with its barcode, depot and stock id.
                                    if (affected == 0)
                                    {
                                        using (SqlCommand cmdInsertItem = new SqlCommand("INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar, NetTutar, KdvTutari, IskontoOrani, KdvOrani, DepoID, StokID) VALUES (@fid, @bar, @u, @mik, @bf, @tt, @tt, 0, 0, 0, @did, @sid)", conn, tran))
                                        {
                                            cmdInsertItem.Parameters.AddWithValue("@fid", fisId);
                                            cmdInsertItem.Parameters.AddWithValue("@bar", itemRow["Barkod"] ?? "");
                                            cmdInsertItem.Parameters.AddWithValue("@u", urun);
                                            cmdInsertItem.Parameters.AddWithValue("@mik", miktar);
                                            cmdInsertItem.Parameters.AddWithValue("@bf", itemRow["BirimFiyat"]);
                                            cmdInsertItem.Parameters.AddWithValue("@tt", miktar * Convert.ToDecimal(itemRow["BirimFiyat"]));
                                            cmdInsertItem.Parameters.AddWithValue("@did", itemRow["DepoID"] ?? DBNull.Value);
                                            cmdInsertItem.Parameters.AddWithValue("@sid", itemRow["StokID"] ?? DBNull.Value);
                                            cmdInsertItem.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                            // Each child fiş is deleted right after its lines are folded in.
                            using (SqlCommand cmdDelChild = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @afid; DELETE FROM Fisler WHERE FisID = @afid;", conn, tran))
                            {
                                cmdDelChild.Parameters.AddWithValue("@afid", childFisId);
                                cmdDelChild.ExecuteNonQuery();
                            }
                        }

                        // The fiş gets back the type found above, the cleaned description and
                        // totals recomputed after the merge.
                        using (SqlCommand cmdUpdateF = new SqlCommand(@"
                            UPDATE Fisler 
                            SET FisTuru = @ytur, 
                                Aciklama = @ack,
                                GenelToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @fid),
                                AraToplam = (SELECT ISNULL(SUM(ToplamTutar), 0) FROM FisKalemleri WHERE FisID = @fid)
                            WHERE FisID = @fid", conn, tran))
                        {
                            cmdUpdateF.Parameters.AddWithValue("@ytur", orijinalFisTuru);
                            cmdUpdateF.Parameters.AddWithValue("@ack", originalAciklama);
                            cmdUpdateF.Parameters.AddWithValue("@fid", fisId);
                            cmdUpdateF.ExecuteNonQuery();
                        }

                        // Movements linked through the lines are reset to the full line quantity
                        // and lose their partial markers.
                        using (SqlCommand cmdClearHareketActionsLocal = new SqlCommand(@"
                            UPDATE ch
                            SET ch.KalanTeslimMiktar = fk.Miktar,
                                ch.TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(fk.Miktar AS NVARCHAR(20)),
                                ch.Aciklama = REPLACE(REPLACE(ch.Aciklama, ' (Kısmi Sevk - Kalanlar Yüklemede)', ''), ' (Kısmi Teslim Edildi - Kalanlar Yüklemede)', '')
                            FROM CariHareketler ch
                            INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                            WHERE fk.FisID = @fid", conn, tran))
                        {
                            cmdClearHareketActionsLocal.Parameters.AddWithValue("@fid", fisId);
                            cmdClearHareketActionsLocal.ExecuteNonQuery();
                        }

                        // Movements with no FisKalemID link are found by the fiş number in their
                        // description, and their remainder is set back to Miktar, or 1 when Miktar
                        // is null.
                        using (SqlCommand cmdResetHareketActionsLocal = new SqlCommand(@"
                            UPDATE CariHareketler 
                            SET KalanTeslimMiktar = ISNULL(Miktar, 1),
                                TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(ISNULL(Miktar, 1) AS NVARCHAR(20))
                            WHERE Aciklama LIKE '%' + @fno + '%' AND FisKalemID IS NULL", conn, tran))
                        {
                            cmdResetHareketActionsLocal.Parameters.AddWithValue("@fno", currentFisNo);
                            cmdResetHareketActionsLocal.ExecuteNonQuery();
                        }

                        // Bu fiş üzerinden yapılmış log kayıtlarını kesinlikle temizle (Hem orjinal fiş hem de alt fişler)
                        using (SqlCommand cmdDeleteLogLocal = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE FisID = @fid OR Aciklama LIKE '%' + @fno + '%'", conn, tran))
                        {
                            // Logs of this fiş and any log whose description contains its number
                            // are removed.
                            cmdDeleteLogLocal.Parameters.AddWithValue("@fid", fisId);
                            cmdDeleteLogLocal.Parameters.AddWithValue("@fno", currentFisNo);
                            cmdDeleteLogLocal.ExecuteNonQuery();
                        }

                        // The commit comes before the orphan cleanup, which runs on a separate
                        // connection.
                        tran.Commit();
                        TemizleYetimTeslimatLoglari();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// A full return using its own connection and transaction.
        /// </summary>
        public static bool TeslimatiGeriAlByHareketId(int hareketId, out string hataMesaji)
        {
            return TeslimatiGeriAlByHareketIdInternal(hareketId, null, null, null, out hataMesaji);
        }

        /// <summary>
        /// A full return on the caller's connection and transaction; the caller commits.
        /// </summary>
        private static bool TeslimatiGeriAlByHareketIdInternal(int hareketId, SqlConnection conn, SqlTransaction tran, out string hataMesaji)
        {
            return TeslimatiGeriAlByHareketIdInternal(hareketId, null, null, conn, out hataMesaji, tran);
        }

        /// <summary>
        /// A partial return of iadeMiktar. A value of 0 or less returns everything delivered.
        /// </summary>
        public static bool TeslimatiKismiGeriAlByHareketId(int hareketId, decimal iadeMiktar, string kullanici, out string hataMesaji)
        {
            return TeslimatiGeriAlByHareketIdInternal(hareketId, iadeMiktar, kullanici, null, out hataMesaji);
        }

        /// <summary>
        /// Like the partial overload, but the HRK delivery fiş targetFisId is trimmed first.
        /// </summary>
        public static bool TeslimatiKismiGeriAlByHareketId(int hareketId, decimal iadeMiktar, string kullanici, int? targetFisId, out string hataMesaji)
        {
            return TeslimatiGeriAlByHareketIdInternal(hareketId, iadeMiktar, kullanici, null, out hataMesaji, null, targetFisId);
        }

        /// <summary>
        /// Cari Ekstre üzerindeki bir teslimatı cari hareket ID'si üzerinden geri alır.
        /// Yükleme emri kalemi varsa logları düşüp yeniden hesaplar; yoksa HRK-... teslim fişlerini ve logları düzenler.
        /// </summary>
        public static bool TeslimatiGeriAlByHareketIdInternal(int hareketId, decimal? kismiIadeMiktar, string kullanici, SqlConnection connExt, out string hataMesaji, SqlTransaction tranExt = null, int? targetFisId = null)
        {
            hataMesaji = string.Empty;
            kullanici = VarsayilanKullanici(kullanici);
            // The schema check runs before the try, so its errors reach the caller directly.
            SahaSiparisYonetimi.Yol1SemasiniGarantile();

            // When no connection is passed in, this method opens, commits and disposes its own
            // connection. When one is passed, the caller owns commit, rollback and disposal.
            bool isInternal = (connExt == null);
            SqlConnection conn = connExt ?? new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
            SqlTransaction tran;

            try
            {
                if (isInternal)
                {
                    conn.Open();
                }
                
                // With an external connection and no transaction, tran stays null and the commands
                // run without a transaction.
                tran = tranExt ?? (isInternal ? conn.BeginTransaction() : null);

                try
                {
                    // 1. Önce YuklemeEmriKalemleri üzerinden bir kayıt var mı kontrol et
                int ekId = 0;
                // This holds the order line's delivered total and caps the return amount.
                decimal oncekiTeslim = 0;
                // The newest non-cancelled order line for this movement decides the path. When one
                // exists, the reversal works on its logs and returns early.
                using (SqlCommand cmdU = new SqlCommand("SELECT TOP 1 EmirKalemID, TeslimEdilenMiktar FROM dbo.YuklemeEmriKalemleri WITH (UPDLOCK, HOLDLOCK) WHERE CariHareketID = @hid AND Durum <> N'Iptal' ORDER BY EmirKalemID DESC", conn, tran))
                {
                    cmdU.Parameters.AddWithValue("@hid", hareketId);
                    using (var r = cmdU.ExecuteReader())
                    {
                        // The order line is locked until the transaction ends.
                        if (r.Read()) { ekId = Convert.ToInt32(r[0]); oncekiTeslim = Convert.ToDecimal(r[1]); }
                    }
                }

                if (ekId > 0)
                {
                    // A partial request is capped at the quantity already delivered. A missing,
                    // zero or negative request returns everything.
                    decimal iadeHesaplananMiktar = kismiIadeMiktar.HasValue && kismiIadeMiktar.Value > 0
                        ? Math.Min(kismiIadeMiktar.Value, oncekiTeslim)
                        : oncekiTeslim;

                    // A partial amount equal to the delivered total counts as a full return.
                    if (iadeHesaplananMiktar >= oncekiTeslim)
                    {
                        // A full return deletes the logs matched by either the order line or the
                        // movement, then rebuilds the quantities from nothing.
                        using (SqlCommand cmdLogDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE EmirKalemID = @ekid OR HareketID = @hid", conn, tran))
                        {
                            cmdLogDel.Parameters.AddWithValue("@ekid", ekId);
                            cmdLogDel.Parameters.AddWithValue("@hid", hareketId);
                            cmdLogDel.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        decimal kalanIadeMiktar = iadeHesaplananMiktar;
                        DataTable dtLogs = new DataTable();
                        // Logs are locked and ordered newest-first by date, then by id.
                        using (SqlCommand cmdGetLogs = new SqlCommand(@"
                            SELECT TeslimatID, TeslimMiktar
                            FROM dbo.TeslimatHareketleri WITH (UPDLOCK, HOLDLOCK)
                            WHERE (EmirKalemID = @ekid OR HareketID = @hid) AND TeslimMiktar > 0
                            ORDER BY Tarih DESC, TeslimatID DESC", conn, tran))
                        {
                            cmdGetLogs.Parameters.AddWithValue("@ekid", ekId);
                            cmdGetLogs.Parameters.AddWithValue("@hid", hareketId);
                            using (SqlDataAdapter da = new SqlDataAdapter(cmdGetLogs))
                            {
                                da.Fill(dtLogs);
                            }
                        }

                        foreach (DataRow row in dtLogs.Rows)
                        {
                            if (kalanIadeMiktar <= 0) break;

                            int logId = Convert.ToInt32(row["TeslimatID"]);
                            decimal logMik = Convert.ToDecimal(row["TeslimMiktar"]);

                            // The newest log is consumed first, and a log larger than the
                            // remaining return is only reduced, which ends the loop.
                            if (logMik <= kalanIadeMiktar + 0.0001m)
                            {
                                using (SqlCommand cmdDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE TeslimatID = @tid", conn, tran))
                                {
                                    cmdDel.Parameters.AddWithValue("@tid", logId);
                                    cmdDel.ExecuteNonQuery();
                                    kalanIadeMiktar = Math.Max(0, kalanIadeMiktar - logMik);
                                }
                            }
                            else
                            {
                                // The reduced amount and its total are computed in SQL from the
                                // stored values.
                                using (SqlCommand cmdUpLog = new SqlCommand("UPDATE dbo.TeslimatHareketleri SET TeslimMiktar = TeslimMiktar - @sub, TeslimTutar = (TeslimMiktar - @sub) * BirimFiyat WHERE TeslimatID = @tid", conn, tran))
                                {
                                    cmdUpLog.Parameters.AddWithValue("@sub", kalanIadeMiktar);
                                    cmdUpLog.Parameters.AddWithValue("@tid", logId);
                                    cmdUpLog.ExecuteNonQuery();
                                    kalanIadeMiktar = 0;
                                }
                                break;
                            }
                        }
                    }

                    // The line and its movement are rebuilt from the logs left after the deletes,
                    // so the return takes effect through the logs rather than by subtracting
                    // directly.
                    int emirIdHeader = YenidenHesaplaEmirKalemVeCariHareket(conn, tran, ekId);
                    if (emirIdHeader > 0)
                        EmirDurumunuYenidenHesapla(conn, tran, emirIdHeader);

                    if (isInternal && tran != null)
                    {
                        tran.Commit();
                    }
                    // The movement-only steps below never run for a movement that has an order
                    // line.
                    return true;
                }

                // 1. Hareket kaynağını bul (Yedek - EmirKalemleri'nde yoksa)
                decimal anaMiktar = 0;
                decimal mevcutKalan = 0;
                string mevcutAck = "";
                int? fisKalemId = null;

                using (SqlCommand cmd = new SqlCommand(@"
                    SELECT ISNULL(Miktar, 1), 
                           ISNULL(KalanTeslimMiktar, 0), 
                           ISNULL(Aciklama, ''), 
                           FisKalemID
                    FROM CariHareketler 
                    WHERE HareketID = @hid", conn, tran))
                {
                    cmd.Parameters.AddWithValue("@hid", hareketId);
                    using (var r = cmd.ExecuteReader())
                    {
                        // An unknown movement fails with a message. Nothing has been written at
                        // this point.
                        if (!r.Read())
                        {
                            hataMesaji = "Hareket kaydı bulunamadı.";
                            return false;
                        }
                        anaMiktar = Convert.ToDecimal(r[0]);
                        mevcutKalan = Convert.ToDecimal(r[1]);
                        mevcutAck = r[2].ToString() ?? "";
                        if (r[3] != DBNull.Value)
                        {
                            fisKalemId = Convert.ToInt32(r[3]);
                        }
                    }
                }

                // Without an order line, the delivered quantity is inferred as Miktar minus the
                // stored remainder. Miktar falls back to 1 when it is null.
                decimal gonderilen = Math.Max(0, anaMiktar - mevcutKalan);
                // For example, Miktar 10 with remainder 4 means 6 delivered. A request of 8 is cut
                // to 6, and no request returns all 6.
                decimal iadeEdilecekMiktar = (kismiIadeMiktar.HasValue && kismiIadeMiktar.Value > 0) 
                    ? Math.Min(kismiIadeMiktar.Value, gonderilen) 
                    : gonderilen;

                // The new remainder is capped at Miktar, so 4 plus 6 gives 10.
                decimal yeniKalan = Math.Min(anaMiktar, mevcutKalan + iadeEdilecekMiktar);
                string temizAck = SahaSiparisYonetimi.TemizleHareketAciklamasi(mevcutAck);
                // The loading wording written here is rebuilt from the logs at the end of the
                // method.
                string taAck = $"(Yükleme Noktasına Gönderildi) - kalan {yeniKalan:0.##}";

                using (SqlCommand cmdUp = new SqlCommand(@"
                    UPDATE CariHareketler 
                    SET KalanTeslimMiktar = @kalan, 
                        TeslimAciklama = @tesAck, 
                        Aciklama = @ack 
                    WHERE HareketID = @hid", conn, tran))
                {
                    cmdUp.Parameters.AddWithValue("@kalan", yeniKalan);
                    cmdUp.Parameters.AddWithValue("@tesAck", taAck);
                    cmdUp.Parameters.AddWithValue("@ack", temizAck);
                    cmdUp.Parameters.AddWithValue("@hid", hareketId);
                    cmdUp.ExecuteNonQuery();
                }

                // A full return deletes every HRK-{id}-T delivery fiş. A partial one trims fişes
                // instead, starting with targetFisId and then the newest.
                if (yeniKalan >= anaMiktar)
                {
                    // Ürün geri alındı, ilgili teslim fişleri silinir
                    var linkedFisIds = new List<int>();
                    // The fiş ids are collected first and deleted after the reader closes.
                    using (SqlCommand cmdCrd = new SqlCommand("SELECT FisID FROM Fisler WHERE FisNo LIKE @prefix AND FisTuru = 'Teslim Edilen'", conn, tran))
                    {
                        cmdCrd.Parameters.AddWithValue("@prefix", $"HRK-{hareketId}-T%");
                        using (var rCrd = cmdCrd.ExecuteReader())
                        {
                            while (rCrd.Read()) linkedFisIds.Add(Convert.ToInt32(rCrd[0]));
                        }
                    }
                    foreach (int linkId in linkedFisIds)
                    {
                        using (SqlCommand cmdDelLogs = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid; DELETE FROM Fisler WHERE FisID = @fid;", conn, tran))
                        {
                            cmdDelLogs.Parameters.AddWithValue("@fid", linkId);
                            cmdDelLogs.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    decimal remainingToDeduct = iadeEdilecekMiktar;
                    // A target fiş goes first, and the query below excludes it so it is not
                    // visited twice.
                    List<int> relatedFisIds = new List<int>();
                    if (targetFisId.HasValue && targetFisId.Value > 0)
                    {
                        relatedFisIds.Add(targetFisId.Value);
                    }

                    using (SqlCommand cmdCrd = new SqlCommand(@"
                        SELECT FisID FROM Fisler 
                        WHERE FisNo LIKE @pat AND FisTuru = 'Teslim Edilen' AND FisID <> @excludeId
                        ORDER BY FisID DESC", conn, tran))
                    {
                        cmdCrd.Parameters.AddWithValue("@pat", $"HRK-{hareketId}-T%");
                        cmdCrd.Parameters.AddWithValue("@excludeId", targetFisId ?? 0);
                        using (var rCrd = cmdCrd.ExecuteReader())
                        {
                            while (rCrd.Read()) relatedFisIds.Add(Convert.ToInt32(rCrd[0]));
                        }
                    }

                    foreach (int fId in relatedFisIds)
                    {
                        if (remainingToDeduct <= 0) break;

                        DataTable dtKalemler = new DataTable();
                        using (SqlCommand cmdKalemler = new SqlCommand("SELECT KalemID, Miktar, BirimFiyat FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                        {
                            cmdKalemler.Parameters.AddWithValue("@fid", fId);
                            using (SqlDataAdapter daK = new SqlDataAdapter(cmdKalemler))
                            {
                                daK.Fill(dtKalemler);
                            }
                        }

                        // A fiş's quantity is the sum of its line quantities.
                        decimal fisToplamMiktari = 0;
                        foreach (DataRow r in dtKalemler.Rows)
                        {
                            fisToplamMiktari += Convert.ToDecimal(r["Miktar"]);
                        }

                        // A fiş whose total is within the remaining return is deleted whole.
                        // Otherwise its lines are reduced in order and the loop stops after that
                        // one fiş.
                        if (fisToplamMiktari <= remainingToDeduct)
                        {
                            using (SqlCommand cmdDel = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid; DELETE FROM Fisler WHERE FisID = @fid;", conn, tran))
                            {
                                cmdDel.Parameters.AddWithValue("@fid", fId);
                                cmdDel.ExecuteNonQuery();
                            }
                            remainingToDeduct -= fisToplamMiktari;
                        }
                        else
                        {
                            decimal sub = remainingToDeduct;
                            foreach (DataRow rK in dtKalemler.Rows)
                            {
                                if (sub <= 0) break;

                                int kId = Convert.ToInt32(rK["KalemID"]);
                                decimal kMik = Convert.ToDecimal(rK["Miktar"]);
                                decimal kBf = Convert.ToDecimal(rK["BirimFiyat"]);

                                // Lines are reduced in table order until the rest is used up. With
                                // lines of 2 and 5 and a rest of 4, the first goes to 0 and the
                                // second to 3.
                                decimal deductInRow = Math.Min(kMik, sub);
                                decimal newK = kMik - deductInRow;
                                decimal newT = newK * kBf;

                                using (SqlCommand cmdUpK = new SqlCommand("UPDATE FisKalemleri SET Miktar = @mik, ToplamTutar = @tut, NetTutar = @tut WHERE KalemID = @kid", conn, tran))
                                {
                                    cmdUpK.Parameters.AddWithValue("@mik", newK);
                                    cmdUpK.Parameters.AddWithValue("@tut", newT);
                                    cmdUpK.Parameters.AddWithValue("@kid", kId);
                                    cmdUpK.ExecuteNonQuery();
                                }

                                sub -= deductInRow;
                            }

                            decimal genelToplam = 0;
                            decimal toplamMiktar = 0;
                            // Totals and quantity are read back after the line updates to write
                            // the header.
                            using (SqlCommand cmdSumU = new SqlCommand("SELECT ISNULL(SUM(ToplamTutar), 0), ISNULL(SUM(Miktar), 0) FROM FisKalemleri WHERE FisID = @fid", conn, tran))
                            {
                                cmdSumU.Parameters.AddWithValue("@fid", fId);
                                using (var rSum = cmdSumU.ExecuteReader())
                                {
                                    if (rSum.Read())
                                    {
                                        genelToplam = Convert.ToDecimal(rSum[0]);
                                        toplamMiktar = Convert.ToDecimal(rSum[1]);
                                    }
                                }
                            }

                            // Mevcut açıklamayı okuyup miktarları güncel tutarak açıklama yaz
                            string mevcutAciklama = "";
                            using (SqlCommand cmdAck = new SqlCommand("SELECT Aciklama FROM Fisler WHERE FisID = @fid", conn, tran))
                            {
                                cmdAck.Parameters.AddWithValue("@fid", fId);
                                object res = cmdAck.ExecuteScalar();
                                if (res != null && res != DBNull.Value) mevcutAciklama = res.ToString();
                            }

                            // Any "(n Adet)" in the description is rewritten to the new total.
                            // When the description has no Adet at all, it is rebuilt from the
                            // movement text.
                            string yeniAciklama = System.Text.RegularExpressions.Regex.Replace(
                                mevcutAciklama, @"\(\s*[\d\.,]+\s*Adet\s*\)", $"({toplamMiktar:0.##} Adet)");
                            
                            if (!yeniAciklama.Contains("Adet"))
                            {
                                // For example, "{cleaned text} (3 Adet) - user tarafından Kısmi
                                // Teslim Edildi".
                                yeniAciklama = $"{temizAck} ({toplamMiktar:0.##} Adet) - {kullanici} tarafından Kısmi Teslim Edildi";
                            }

                            using (SqlCommand cmdUpF = new SqlCommand("UPDATE Fisler SET GenelToplam = @tot, AraToplam = @tot, Aciklama = @ack WHERE FisID = @fid", conn, tran))
                            {
                                cmdUpF.Parameters.AddWithValue("@tot", genelToplam);
                                cmdUpF.Parameters.AddWithValue("@ack", yeniAciklama);
                                cmdUpF.Parameters.AddWithValue("@fid", fId);
                                cmdUpF.ExecuteNonQuery();
                            }
                            
                            break;
                        }
                    }
                }

                // Ana fiş başlığını Teslim Edilen durumundan çıkararak eski türüne döndür
                if (fisKalemId.HasValue && fisKalemId.Value > 0)
                {
                    // When the movement comes from a fiş line, that fiş is taken out of Teslim
                    // Edilen on both full and partial returns.
                    int anaFisId = 0;
                    using (SqlCommand cmdFid = new SqlCommand("SELECT FisID FROM FisKalemleri WHERE KalemID = @kid", conn, tran))
                    {
                        cmdFid.Parameters.AddWithValue("@kid", fisKalemId.Value);
                        object r = cmdFid.ExecuteScalar();
                        if (r != null && r != DBNull.Value) anaFisId = Convert.ToInt32(r);
                    }
                    if (anaFisId > 0)
                    {
                        // Mobile or field orders go back to Saha Siparişi. Any other type has
                        // Teslim Edilen replaced by Satış Faturası within its name, and a type
                        // without that text stays as it is. Partial markers are removed from the
                        // description.
                        using (SqlCommand cmdF = new SqlCommand(@"
                            UPDATE Fisler 
                            SET FisTuru = CASE WHEN (FisNo LIKE 'MOBIL-%' OR FisNo LIKE 'HTEK-%' OR ISNULL(Aciklama, '') LIKE '%(Saha)%') THEN 'Saha Siparişi' ELSE REPLACE(FisTuru, 'Teslim Edilen', 'Satış Faturası') END,
                                Aciklama = REPLACE(REPLACE(Aciklama, ' (Kısmi Sevk - Kalanlar Yüklemede)', ''), ' (Kısmi Teslim Edildi - Kalanlar Yüklemede)', '')
                            WHERE FisID = @fid", conn, tran))
                        {
                            cmdF.Parameters.AddWithValue("@fid", anaFisId);
                            cmdF.ExecuteNonQuery();
                        }
                    }
                }

                // A full return removes every log of the movement.
                if (yeniKalan >= anaMiktar)
                {
                    using (SqlCommand cmdLogDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE HareketID = @hid;", conn, tran))
                    {
                        cmdLogDel.Parameters.AddWithValue("@hid", hareketId);
                        cmdLogDel.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Zero-quantity logs are removed first, so only real deliveries are trimmed
                    // newest-first below.
                    using (SqlCommand cmdLogClean = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE HareketID = @hid AND TeslimMiktar <= 0;", conn, tran))
                    {
                        cmdLogClean.Parameters.AddWithValue("@hid", hareketId);
                        cmdLogClean.ExecuteNonQuery();
                    }

                    decimal remainingToDeductDetail = iadeEdilecekMiktar;
                    DataTable dtDetails = new DataTable();
                    using (SqlCommand cmdGetDetail = new SqlCommand(@"
                        SELECT TeslimatID, TeslimMiktar 
                        FROM dbo.TeslimatHareketleri 
                        WHERE HareketID = @hid AND TeslimMiktar > 0
                        ORDER BY Tarih DESC, TeslimatID DESC", conn, tran))
                    {
                        cmdGetDetail.Parameters.AddWithValue("@hid", hareketId);
                        using (SqlDataAdapter da = new SqlDataAdapter(cmdGetDetail))
                        {
                            da.Fill(dtDetails);
                        }
                    }

                    foreach (DataRow row in dtDetails.Rows)
                    {
                        if (remainingToDeductDetail <= 0) break;

                        int tid = Convert.ToInt32(row["TeslimatID"]);
                        decimal tMik = Convert.ToDecimal(row["TeslimMiktar"]);

                        // This log loop uses no tolerance, unlike the order-line path, so logs are
                        // deleted only when they fit exactly within the remaining return.
                        if (tMik <= remainingToDeductDetail)
                        {
                            using (SqlCommand cmdDel = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE TeslimatID = @tid", conn, tran))
                            {
                                cmdDel.Parameters.AddWithValue("@tid", tid);
                                cmdDel.ExecuteNonQuery();
                            }
                            remainingToDeductDetail -= tMik;
                        }
                        else
                        {
                            // A larger log keeps the difference, and its KalanMiktar is set to the
                            // movement's new remainder.
                            decimal kalan = tMik - remainingToDeductDetail;
                            using (SqlCommand cmdUp = new SqlCommand("UPDATE dbo.TeslimatHareketleri SET TeslimMiktar = @mik, KalanMiktar = @kal WHERE TeslimatID = @tid", conn, tran))
                            {
                                cmdUp.Parameters.AddWithValue("@mik", kalan);
                                cmdUp.Parameters.AddWithValue("@kal", yeniKalan);
                                cmdUp.Parameters.AddWithValue("@tid", tid);
                                cmdUp.ExecuteNonQuery();
                            }
                            break;
                        }
                    }
                }

                // The delivery text is rebuilt from the logs that remain. When any delivery log is
                // left, it replaces the loading wording written above.
                GuncelleTeslimAciklamaVirgullu(conn, tran, hareketId, yeniKalan);

                if (isInternal && tran != null)
                {
                    tran.Commit();
                }

                return true;
                }
                catch
                {
                    // Rollback and rethrow happen only for an owned transaction. The outer catch
                    // turns the error into hataMesaji and returns false.
                    if (isInternal && tran != null) tran.Rollback();
                    throw;
                }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
            finally
            {
                // Only a connection created here is disposed.
                if (isInternal && conn != null) conn.Dispose();
            }
        }

        /// <summary>
        /// Yükleme Emri İptal Et özelliği: Yükleme emirlerini, bağlı cari hareketleri ve fişleri iptal eder; teslimat loglarını ve teslim fişlerini temizler.
        /// </summary>
        public static bool YuklemeEmriIptalEt(string fisIdList, string hareketIdList, string kullanici, out string hataMesaji, string emirIdList = null)
        {
            hataMesaji = string.Empty;
            kullanici = VarsayilanKullanici(kullanici);
            // The clock time as text, stamped into cancelled fiş descriptions.
            string simdi = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
            SahaSiparisYonetimi.Yol1SemasiniGarantile();

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Like the fiş reversal, this block has no inner catch. An exception disposes
                    // the uncommitted transaction, and the outer catch reports it.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        HashSet<int> emirIdsToCancel = new HashSet<int>();
                        HashSet<int> fisIdsToCancel = new HashSet<int>();
                        HashSet<int> hareketIdsToCancel = new HashSet<int>();

                        // 1. Parametreleri ayrıştır
                        foreach (string parca in (emirIdList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string s = parca.Trim();
                            // Order ids are accepted with or without the EMR_ prefix. Only
                            // positive values are kept, and the HashSet removes duplicates.
                            if (s.StartsWith("EMR_", StringComparison.OrdinalIgnoreCase)) s = s.Substring(4);
                            if (int.TryParse(s, out int val) && val > 0) emirIdsToCancel.Add(val);
                        }
                        // In the fiş list, EMR_ tokens are order ids and plain numbers are fiş
                        // ids.
                        foreach (string parca in (fisIdList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string s = parca.Trim();
                            if (s.StartsWith("EMR_", StringComparison.OrdinalIgnoreCase))
                            {
                                if (int.TryParse(s.Substring(4), out int eId) && eId > 0) emirIdsToCancel.Add(eId);
                            }
                            else if (int.TryParse(s, out int val) && val > 0)
                            {
                                fisIdsToCancel.Add(val);
                            }
                        }
                        // Movement ids must be plain positive numbers.
                        foreach (string parca in (hareketIdList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (int.TryParse(parca.Trim(), out int val) && val > 0) hareketIdsToCancel.Add(val);
                        }

                        // Gelen cari hareketlere ait açık Yükleme Emirlerini de iptal listesine ekle
                        foreach (int cariHareketId in hareketIdsToCancel)
                        {
                            // Every order with an active line for a listed movement is cancelled
                            // as a whole, including its lines for other movements.
                            using (SqlCommand cmdGetEmirs = new SqlCommand(@"SELECT DISTINCT EmirID FROM dbo.YuklemeEmriKalemleri WHERE CariHareketID = @hid AND Durum <> N'Iptal'", conn, tran))
                            {
                                cmdGetEmirs.Parameters.AddWithValue("@hid", cariHareketId);
                                using (var r = cmdGetEmirs.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        emirIdsToCancel.Add(Convert.ToInt32(r[0]));
                                    }
                                }
                            }
                        }

                        // ========================
                        // YENİ SİSTEM (YOL 1): Yükleme Emri Tabanlı İptal
                        // ========================
                        foreach (int emirId in emirIdsToCancel)
                        {
                            List<int> linkedHareketIds = new List<int>();
                            // Linked movements are read before cancelling, and they include
                            // movements of lines already cancelled.
                            using (SqlCommand cmdGetLinked = new SqlCommand("SELECT DISTINCT CariHareketID FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND CariHareketID IS NOT NULL", conn, tran))
                            {
                                cmdGetLinked.Parameters.AddWithValue("@eid", emirId);
                                using (var r = cmdGetLinked.ExecuteReader())
                                {
                                    while (r.Read()) linkedHareketIds.Add(Convert.ToInt32(r[0]));
                                }
                            }

                            // One batch cancels every line with remainder 0, stamps the header
                            // with the current time as its completion date, and deletes the
                            // order's logs.
                            using (SqlCommand cmdCancel = new SqlCommand(@"
                                UPDATE dbo.YuklemeEmriKalemleri SET Durum = N'Iptal', KalanMiktar = 0 WHERE EmirID = @eid;
                                UPDATE dbo.YuklemeEmirleri SET Durum = N'Iptal', TamamlanmaTarihi = GETDATE() WHERE EmirID = @eid;
                                DELETE FROM dbo.TeslimatHareketleri WHERE EmirID = @eid;
                            ", conn, tran))
                            {
                                cmdCancel.Parameters.AddWithValue("@eid", emirId);
                                cmdCancel.ExecuteNonQuery();
                            }

                            foreach (int linkedId in linkedHareketIds)
                            {
                                string oldA = "";
                                using (SqlCommand cmdOldA = new SqlCommand("SELECT ISNULL(Aciklama, '') FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                                {
                                    cmdOldA.Parameters.AddWithValue("@hid", linkedId);
                                    oldA = cmdOldA.ExecuteScalar()?.ToString() ?? "";
                                }

                                // Each linked movement loses its remainder and delivery text, and
                                // gets its description cleaned.
                                using (SqlCommand cmdUpCari = new SqlCommand(@"
                                    UPDATE dbo.CariHareketler
                                    SET KalanTeslimMiktar = 0,
                                        TeslimAciklama = NULL,
                                        Aciklama = @ack
                                    WHERE HareketID = @hid;
                                ", conn, tran))
                                {
                                    cmdUpCari.Parameters.AddWithValue("@ack", SahaSiparisYonetimi.TemizleHareketAciklamasi(oldA));
                                    cmdUpCari.Parameters.AddWithValue("@hid", linkedId);
                                    cmdUpCari.ExecuteNonQuery();
                                }
                            }
                        }

                        // ========================
                        // STOK HAREKETLERİ DOĞRUDAN İPTAL
                        // ========================
                        foreach (int hareketId in hareketIdsToCancel)
                        {
                            string currentAck = "";
                            using (SqlCommand cmdOldAck = new SqlCommand("SELECT ISNULL(Aciklama, '') FROM CariHareketler WHERE HareketID = @hid", conn, tran))
                            {
                                cmdOldAck.Parameters.AddWithValue("@hid", hareketId);
                                currentAck = cmdOldAck.ExecuteScalar()?.ToString() ?? "";
                            }

                            // Cleaning starts from TemizleHareketAciklamasi's result.
                            string cleanAck = SahaSiparisYonetimi.TemizleHareketAciklamasi(currentAck);
                            // Earlier "(Yükleme Emri İptal Edildi ...)" notes and "- ...
                            // tarafından Teslim Edildi" suffixes are stripped, so repeated cancels
                            // do not stack text.
                            cleanAck = System.Text.RegularExpressions.Regex.Replace(cleanAck, @"\s*\(Yükleme Emri İptal Edildi.*?\)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
                            cleanAck = System.Text.RegularExpressions.Regex.Replace(cleanAck, @"\s*-\s*.*?\btarafından Teslim Edildi.*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();

                            using (SqlCommand cmdUpdCari = new SqlCommand(@"
                                UPDATE CariHareketler 
                                SET KalanTeslimMiktar = 0, 
                                    TeslimAciklama = NULL, 
                                    Aciklama = @ack 
                                WHERE HareketID = @hid", conn, tran))
                            {
                                cmdUpdCari.Parameters.AddWithValue("@ack", cleanAck);
                                cmdUpdCari.Parameters.AddWithValue("@hid", hareketId);
                                cmdUpdCari.ExecuteNonQuery();
                            }

                            using (SqlCommand cmdDelLog = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE HareketID = @hid;", conn, tran))
                            {
                                cmdDelLog.Parameters.AddWithValue("@hid", hareketId);
                                cmdDelLog.ExecuteNonQuery();
                            }

                            // Every HRK-{id}-T delivery fiş of the movement is deleted, lines
                            // first and then the headers.
                            using (SqlCommand cmdTeslimF = new SqlCommand(@"
                                DELETE FROM FisKalemleri WHERE FisID IN (SELECT FisID FROM Fisler WHERE FisNo LIKE @pat);
                                DELETE FROM Fisler WHERE FisNo LIKE @pat;
                            ", conn, tran))
                            {
                                // For movement 42 the pattern is HRK-42-T%.
                                cmdTeslimF.Parameters.AddWithValue("@pat", $"HRK-{hareketId}-T%");
                                cmdTeslimF.ExecuteNonQuery();
                            }
                        }

                        // ========================
                        // ESKİ SİSTEM (YOL 2): Fiş Tabanlı İptal
                        // ========================
                        foreach (int fisId in fisIdsToCancel)
                        {
                            string origFisNo = "";
                            using (SqlCommand cmdGetFisNo = new SqlCommand("SELECT FisNo FROM Fisler WHERE FisID = @fid", conn, tran))
                            {
                                cmdGetFisNo.Parameters.AddWithValue("@fid", fisId);
                                origFisNo = cmdGetFisNo.ExecuteScalar()?.ToString() ?? "";
                            }

                            // The fiş type becomes İptal Edilen Teklif whatever it was, and a
                            // timestamped cancel note is appended.
                            using (SqlCommand cmdCancelEski = new SqlCommand(@"
                                UPDATE Fisler 
                                SET FisTuru = 'İptal Edilen Teklif', 
                                    Aciklama = ISNULL(Aciklama, '') + ' - Yükleme Emri İptal Edildi (' + @simdi + ')' 
                                WHERE FisID = @fid", conn, tran))
                            {
                                cmdCancelEski.Parameters.AddWithValue("@simdi", simdi);
                                cmdCancelEski.Parameters.AddWithValue("@fid", fisId);
                                cmdCancelEski.ExecuteNonQuery();
                            }

                            // Movements linked through the fiş's lines lose their remainder and
                            // delivery text.
                            using (SqlCommand cmdResetKalan = new SqlCommand(@"
                                UPDATE ch 
                                SET ch.KalanTeslimMiktar = 0, 
                                    ch.TeslimAciklama = NULL 
                                FROM CariHareketler ch 
                                INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID 
                                WHERE fk.FisID = @fid", conn, tran))
                            {
                                cmdResetKalan.Parameters.AddWithValue("@fid", fisId);
                                cmdResetKalan.ExecuteNonQuery();
                            }

                            // Bağlı teslim (-T) fişlerini ve log geçmişini sil
                            if (!string.IsNullOrEmpty(origFisNo))
                            {
                                using (SqlCommand cmdClearHelpers = new SqlCommand(@"
                                    DELETE FROM FisKalemleri WHERE FisID IN (SELECT FisID FROM Fisler WHERE FisNo LIKE @prefix); 
                                    DELETE FROM Fisler WHERE FisNo LIKE @prefix;
                                ", conn, tran))
                                {
                                    // For SFAT-12 the prefix is SFAT-12-T%, which covers every
                                    // child of any type.
                                    cmdClearHelpers.Parameters.AddWithValue("@prefix", origFisNo + "-T%");
                                    cmdClearHelpers.ExecuteNonQuery();
                                }
                            }
                            
                            using (SqlCommand cmdDelLogs = new SqlCommand("DELETE FROM dbo.TeslimatHareketleri WHERE FisID = @fid OR Aciklama LIKE '%' + @origFisNo + '%';", conn, tran))
                            {
                                cmdDelLogs.Parameters.AddWithValue("@fid", fisId);
                                cmdDelLogs.Parameters.AddWithValue("@origFisNo", origFisNo);
                                cmdDelLogs.ExecuteNonQuery();
                            }
                        }

                        // The commit covers every order, movement and fiş cancelled in this call
                        // together.
                        tran.Commit();
                        // Orphan cleanup runs after the commit, so it sees the deleted fişes.
                        TemizleYetimTeslimatLoglari();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                hataMesaji = ex.Message;
                return false;
            }
        }
        #endregion
    }
}
