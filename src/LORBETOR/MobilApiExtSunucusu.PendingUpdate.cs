/*
 * Updates a pending record from a mobile JSON body inside one SQL transaction: it resolves or
 * creates the customer, recomputes every line's net, VAT and total, then rewrites the header and
 * replaces all lines of either a field offer or a receipt. Lines are validated and priced in
 * memory first. Only then do the header update, the delete of old lines and the insert of new
 * lines run, in that order, all on the same conn and tx. Validation failures answer 400, and an
 * exception inside the transaction block rolls back and answers 500.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Writes a JSON reply with success and message, and on success also genelToplam, the
        /// recomputed grand total.
        /// </summary>
        internal static async System.Threading.Tasks.Task HandleBekleyenGuncelleAsync(System.Net.HttpListenerRequest req, System.Net.HttpListenerResponse resp, System.Data.SqlClient.SqlConnection conn)
        {
            var body = await ReadBodyElementAsync(req);
            int fisId         = GetInt(body, "fisId");
            // A missing source type means SAHA_TEKLIF. It is upper-cased so "saha_teklif" matches
            // too, and any other value takes the Fisler branch.
            string kaynakTipi = (GetStr(body, "kaynakTipi") ?? "SAHA_TEKLIF").ToUpperInvariant();
            string cariAdi    = GetStr(body, "cariAdi").Trim();
            int? cariId       = GetIntN(body, "cariId");
            string belgeTipi  = SahaSiparisYonetimi.NormalizeBelgeTipi(GetStr(body, "belgeTipi"));
            // A missing or unparseable date falls back to the server's current local time, with
            // the time of day kept.
            DateTime tarih    = ParseDateNullable(GetStr(body, "tarih")) ?? DateTime.Now;
            string aciklama   = GetStr(body, "aciklama");

            // This check runs before the transaction opens, so there is nothing to roll back. A
            // non-empty array can still yield no usable lines, which the check after the loop
            // catches.
            if (fisId <= 0 || !body.TryGetProperty("kalemler", out var kalemler) || kalemler.ValueKind != System.Text.Json.JsonValueKind.Array || kalemler.GetArrayLength() == 0)
            {
                WriteJson(resp, new { success = false, message = "Geçersiz kayıt veya boş kalem listesi." }, 400); return;
            }

            // Every command below must be given tx, because SqlClient rejects commands on a
            // connection with a pending local transaction unless they carry it.
            using var tx = conn.BeginTransaction();
            try
            {
                // 1. Cari Yönetimi
                string rolTuru = belgeTipi.StartsWith("Alış", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";
                // The customer is looked up or created by name only when no positive cariId came
                // in. The role is Tedarikçi when belgeTipi starts with "Alış" and Müşteri
                // otherwise. A non-positive result leaves cariId as it was, which is later stored
                // as NULL.
                if ((cariId == null || cariId <= 0) && !string.IsNullOrWhiteSpace(cariAdi))
                {
                    int bulunanId = SahaSiparisYonetimi.MusteriBulVeyaOlustur(cariAdi, conn, tx, rolTuru);
                    if (bulunanId > 0) cariId = bulunanId;
                }

                // Header totals are sums of already rounded line values, so the header always
                // equals the sum of its stored lines.
                decimal toplamAra = 0, toplamKdvHesap = 0, toplamGenel = 0;
                var kalemListesi = new List<(int stokId, int depoId, string barkod, string urunAdi, string birim, decimal miktar, decimal birimFiyat, decimal iskonto, decimal kdvOrani, decimal net, decimal kdv, decimal toplam)>();
                // The default depot is read once and used for every line without a positive
                // depoId.
                int defaultDepoId = StokDepoServisi.VarsayilanDepoIdGetir(conn, tx);

                foreach (var k in kalemler.EnumerateArray())
                {
                    string urunAdi = GetStr(k, "urunAdi").Trim().ToUpper(_trCulture);
                    // Names are upper-cased with the Turkish culture, and lines with a blank name
                    // are skipped without error.
                    if (string.IsNullOrWhiteSpace(urunAdi)) continue;
                    // A zero or negative quantity becomes 1 rather than rejecting the line.
                    decimal miktar = GetDec(k, "miktar"); if (miktar <= 0) miktar = 1;
                    decimal bFiyat = GetDec(k, "birimFiyat");
                    decimal iskonto = GetDec(k, "iskontoOrani");
                    decimal kdvOrani = GetDec(k, "kdvOrani");
                    
                    // Example: 3 × 10.00 with 10% discount gives 27.00 net, and 20% VAT gives
                    // 5.40, so the total is 32.40. Each step is rounded to 2 decimals with .NET's
                    // default to-even midpoint rule.
                    decimal net = Math.Round(miktar * bFiyat * (1 - iskonto / 100m), 2);
                    decimal kdv = Math.Round(net * (kdvOrani / 100m), 2);
                    decimal top = net + kdv;
                    
                    toplamAra += net; toplamKdvHesap += kdv; toplamGenel += top;
                    
                    int depoId = GetIntN(k, "depoId") ?? defaultDepoId;
                    if (depoId <= 0) depoId = defaultDepoId;
                    
                    string barkod = GetStr(k, "barkod");
                    int stokId = GetIntN(k, "stokId") ?? 0;
                    // A line without a positive stokId is resolved from its name, price, VAT rate
                    // and barcode through a call that runs on the same transaction.
                    if (stokId <= 0) stokId = StokDepoServisi.StokIdBulVeyaOlustur(urunAdi, bFiyat, kdvOrani, barkod, conn, tx);
                    
                    string birim = GetStr(k, "birim");
                    if (string.IsNullOrWhiteSpace(birim)) birim = "Adet";
                    
                    kalemListesi.Add((stokId, depoId, barkod, urunAdi, birim, miktar, bFiyat, iskonto, kdvOrani, net, kdv, top));
                }

                // This rollback also undoes the customer lookup-or-create above.
                if (kalemListesi.Count == 0) { tx.Rollback(); WriteJson(resp, new { success = false, message = "Geçerli ürün kalemi bulunamadı." }, 400); return; }

                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    // The update matches only offers still in Bekliyor status. It also stores the
                    // upper-cased mobile customer name alongside CariID.
                    using (var cmd = new SqlCommand(@"
                        UPDATE dbo.SahaTeklifleri
                        SET CariID = @cid, MobilCariAdi = @mcari, BelgeTipi = @btipi, Tarih = @tar,
                            Aciklama = @ack, AraToplam = @ara, ToplamKdv = @kdv, GenelToplam = @genel
                        WHERE TeklifID = @id AND Durum = N'Bekliyor';", conn, tx))
                    {
                        // A missing or non-positive customer id is written as NULL.
                        cmd.Parameters.AddWithValue("@cid",   cariId.HasValue && cariId.Value > 0 ? (object)cariId.Value : DBNull.Value);
                        cmd.Parameters.AddWithValue("@mcari", !string.IsNullOrWhiteSpace(cariAdi) ? (object)cariAdi.ToUpper(_trCulture) : DBNull.Value);
                        cmd.Parameters.AddWithValue("@btipi", belgeTipi);
                        cmd.Parameters.AddWithValue("@tar",   tarih);
                        cmd.Parameters.AddWithValue("@ack",   aciklama ?? "");
                        cmd.Parameters.AddWithValue("@ara",   toplamAra);
                        cmd.Parameters.AddWithValue("@kdv",   toplamKdvHesap);
                        cmd.Parameters.AddWithValue("@genel", toplamGenel);
                        cmd.Parameters.AddWithValue("@id",    fisId);
                        
                        // Zero affected rows means the offer is missing or no longer pending. The
                        // rollback then leaves its lines untouched, because the delete below has
                        // not run yet.
                        if (cmd.ExecuteNonQuery() == 0) { tx.Rollback(); WriteJson(resp, new { success = false, message = "Teklif beklemede değil veya bulunamadı." }, 400); return; }
                    }

                    // Lines are replaced wholesale: every old line is deleted and the new list is
                    // inserted, so lines absent from the request disappear.
                    using (var cmdDel = new SqlCommand("DELETE FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id", conn, tx))
                    {
                        cmdDel.Parameters.AddWithValue("@id", fisId);
                        cmdDel.ExecuteNonQuery();
                    }

                    foreach (var kl in kalemListesi)
                    {
                        using var cmdIns = new SqlCommand(@"
                            INSERT INTO dbo.SahaTeklifKalemleri
                                (TeklifID, StokID, DepoID, Barkod, UrunAdi, Birim, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar)
                            VALUES
                                (@id, @sid, @did, @bar, @urun, @birim, @mik, @fiy, @isk, @kdvO, @net, @kdvT, @top);", conn, tx);
                        cmdIns.Parameters.AddWithValue("@id",   fisId);
                        // Non-positive stock and depot ids are stored as NULL.
                        cmdIns.Parameters.AddWithValue("@sid",  kl.stokId > 0 ? (object)kl.stokId : DBNull.Value);
                        cmdIns.Parameters.AddWithValue("@did",  kl.depoId > 0 ? (object)kl.depoId : DBNull.Value);
                        cmdIns.Parameters.AddWithValue("@bar",  kl.barkod ?? "");
                        cmdIns.Parameters.AddWithValue("@urun", kl.urunAdi);
                        cmdIns.Parameters.AddWithValue("@birim",kl.birim);
                        cmdIns.Parameters.AddWithValue("@mik",  kl.miktar);
                        cmdIns.Parameters.AddWithValue("@fiy",  kl.birimFiyat);
                        cmdIns.Parameters.AddWithValue("@isk",  kl.iskonto);
                        cmdIns.Parameters.AddWithValue("@kdvO", kl.kdvOrani);
                        cmdIns.Parameters.AddWithValue("@net",  kl.net);
                        cmdIns.Parameters.AddWithValue("@kdvT", kl.kdv);
                        cmdIns.Parameters.AddWithValue("@top",  kl.toplam);
                        cmdIns.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Unlike the offer branch, there is no status condition and the affected row
                    // count is not checked. BelgeTipi and the mobile customer name are not written
                    // here.
                    using (var cmd = new SqlCommand(@"
                        UPDATE Fisler
                        SET CariID = @cid, Tarih = @tar, Aciklama = @ack, AraToplam = @ara, ToplamKdv = @kdv, GenelToplam = @genel
                        WHERE FisID = @id;", conn, tx))
                    {
                        cmd.Parameters.AddWithValue("@cid",   cariId.HasValue && cariId.Value > 0 ? (object)cariId.Value : DBNull.Value);
                        cmd.Parameters.AddWithValue("@tar",   tarih);
                        cmd.Parameters.AddWithValue("@ack",   aciklama ?? "");
                        cmd.Parameters.AddWithValue("@ara",   toplamAra);
                        cmd.Parameters.AddWithValue("@kdv",   toplamKdvHesap);
                        cmd.Parameters.AddWithValue("@genel", toplamGenel);
                        cmd.Parameters.AddWithValue("@id",    fisId);
                        cmd.ExecuteNonQuery();
                    }

                    using (var cmdDel = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @id", conn, tx))
                    {
                        cmdDel.Parameters.AddWithValue("@id", fisId);
                        cmdDel.ExecuteNonQuery();
                    }

                    foreach (var kl in kalemListesi)
                    {
                        // FisKalemleri gets no Birim column, so the unit computed for each line is
                        // used only in the offer branch.
                        using var cmdIns = new SqlCommand(@"
                            INSERT INTO FisKalemleri
                                (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID)
                            VALUES
                                (@id, @bar, @urun, @mik, @fiy, @isk, @kdvO, @net, @kdvT, @top, @did, @sid);", conn, tx);
                        cmdIns.Parameters.AddWithValue("@id",   fisId);
                        cmdIns.Parameters.AddWithValue("@bar",  kl.barkod ?? "");
                        cmdIns.Parameters.AddWithValue("@urun", kl.urunAdi);
                        cmdIns.Parameters.AddWithValue("@mik",  kl.miktar);
                        cmdIns.Parameters.AddWithValue("@fiy",  kl.birimFiyat);
                        cmdIns.Parameters.AddWithValue("@isk",  kl.iskonto);
                        cmdIns.Parameters.AddWithValue("@kdvO", kl.kdvOrani);
                        cmdIns.Parameters.AddWithValue("@net",  kl.net);
                        cmdIns.Parameters.AddWithValue("@kdvT", kl.kdv);
                        cmdIns.Parameters.AddWithValue("@top",  kl.toplam);
                        cmdIns.Parameters.AddWithValue("@did",  kl.depoId > 0 ? (object)kl.depoId : DBNull.Value);
                        cmdIns.Parameters.AddWithValue("@sid",  kl.stokId > 0 ? (object)kl.stokId : DBNull.Value);
                        cmdIns.ExecuteNonQuery();
                    }
                }

                // Commit happens only after the header and all lines are written, so a failure at
                // any step leaves the record as it was.
                tx.Commit();
                WriteJson(resp, new { success = true, message = "Kayıt güncellendi.", genelToplam = toplamGenel }, 200);
            }
            catch (Exception ex)
            {
                // The rollback is wrapped so that a failing rollback does not hide the original
                // exception, whose message is returned with 500.
                try { tx.Rollback(); } catch { }
                WriteJson(resp, new { success = false, message = $"Güncelleme hatası: {ex.Message}" }, 500);
            }
        }
    }
}
