/*
 * Builds the SQL text for the form's depot, variant and stock reports. A single method compares
 * the selected report key against a series of report constants and returns the first matching
 * query as a string without running it. Most stock-level branches start from a shared StokBakiye
 * common table expression that nets entry and exit movements per stock card. Depot-level branches
 * instead aggregate the movement table directly per depot. The period bounds and the selected
 * depot id are spliced into the text as literals, and only the cross-depot matrix branch reads the
 * database itself, listing active depots and recording their headings in _dinamikDepoSutunlari.
 */
using System;
using System.Data.SqlClient;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmRaporlar : XtraForm
    {
        /// <summary>
        /// Returns a query for seciliRapor. s and en are the period start and end as date text,
        /// compared with CAST(Tarih AS DATE), so SQL Server must be able to convert them; both
        /// bounds are inclusive. seciliDepoId greater than zero narrows most reports to one depot,
        /// and zero or negative means all depots. conn is used only by the matrix branch, which
        /// runs a reader on it, so it must be open when that report is requested.
        /// </summary>
        private string YeniDepoVeVaryantRaporSqlOlustur(string seciliRapor, SqlConnection conn, string s, string en, int seciliDepoId)
        {
            // The heading list is emptied on every call and only the matrix branch adds to it.
            // After building any other report it holds nothing. After a matrix it holds exactly
            // the generated depot column names, in query order.
            _dinamikDepoSutunlari.Clear();
            // Doubling each single quote keeps a quote in the date text inside the '...' literal
            // it is spliced into, instead of ending that literal. A null value passes through
            // unchanged.
            s = s?.Replace("'", "''");
            en = en?.Replace("'", "''");
            // Both fragments are empty when no depot is selected, so appending them changes
            // nothing. whereDepoS is placed inside the StokBakiye LEFT JOIN's ON clause, which
            // limits which movements are summed while keeping cards that have no movement in that
            // depot (they get zero totals). whereDepoSh is appended to WHERE clauses of queries
            // whose rows come from the movement table itself. Example: seciliDepoId 3 yields " AND
            // sh.DepoID = 3 ".
            string whereDepoS = seciliDepoId > 0 ? $" AND sh.DepoID = {seciliDepoId} " : "";
            string whereDepoSh = seciliDepoId > 0 ? $" AND sh.DepoID = {seciliDepoId} " : "";

            // StokBakiye yields one row per stock card that is not a variant master card. Passive
            // cards are included so each consumer can filter on AktifMi. NULL descriptive fields
            // become '-', or empty text for codes and variant attributes, and a blank unit becomes
            // Adet. Movements whose direction is neither GİRİŞ nor ÇIKIŞ add zero. Example:
            // entries of 10 and 5 and an exit of 3 give ToplamGiris 15, ToplamCikis 3 and
            // MevcutStok 12. A card with no movements gets 0, 0, 0. The text begins with WITH, so
            // callers append a SELECT directly or add ", Name AS (...)" for further expressions.
            string STOK_BAKIYE_CTE = @"
                WITH StokBakiye AS (
                    SELECT
                        s.StokID,
                        ISNULL(s.StokKodu, '') AS StokKodu,
                        ISNULL(s.Barkod, '') AS Barkod,
                        s.StokAdi,
                        ISNULL(s.Kategori, N'-') AS Kategori,
                        ISNULL(s.Marka, N'-') AS Marka,
                        ISNULL(s.Model, N'-') AS Model,
                        ISNULL(s.Sezon, N'-') AS Sezon,
                        ISNULL(s.RafKodu, N'-') AS RafKodu,
                        ISNULL(NULLIF(LTRIM(RTRIM(s.Birim)), ''), N'Adet') AS Birim,
                        ISNULL(s.AlisFiyati, 0) AS AlisFiyati,
                        ISNULL(s.SatisFiyati, 0) AS SatisFiyati,
                        ISNULL(s.KdvOrani, 0) AS KdvOrani,
                        ISNULL(s.KritikStok, 0) AS KritikStok,
                        s.AktifMi,
                        ISNULL(s.KirmiziListe, 0) AS KirmiziListe,
                        ISNULL(s.AgirlikKg, 0) AS AgirlikKg,
                        ISNULL(s.HacimDesi, 0) AS HacimDesi,
                        s.AnaStokID,
                        ISNULL(s.VaryantRenk, '') AS VaryantRenk,
                        ISNULL(s.VaryantBeden, '') AS VaryantBeden,
                        ISNULL(s.VaryantKavala, '') AS VaryantKavala,
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS ToplamGiris,
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS ToplamCikis,
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS MevcutStok
                    FROM dbo.Stoklar s
                    LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID " + whereDepoS + @"
                    WHERE ISNULL(s.VaryantAnaKartiMi, 0) = 0
                    GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Kategori, s.Marka, s.Model, s.Sezon, s.RafKodu,
                             s.Birim, s.AlisFiyati, s.SatisFiyati, s.KdvOrani, s.KritikStok, s.AktifMi, s.KirmiziListe,
                             s.AgirlikKg, s.HacimDesi, s.AnaStokID, s.VaryantRenk, s.VaryantBeden, s.VaryantKavala
                )";

            // Pivot of net stock per active depot. The depot list is read first so the column set
            // matches the depots that exist when the report is built.
            if (seciliRapor == RAP_DEPO_CAPRAZ_MATRIS)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Headings are compared case-insensitively, so two depots named "Merkez" and
                // "MERKEZ" count as a collision. The generated column text goes into sb, each
                // column carrying its own leading comma.
                System.Collections.Generic.HashSet<string> kullanilanBasliklar = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

                // The default depot comes first, then ascending DepoID. This fixes the column
                // order and decides which of two same-named depots keeps the bare name, since the
                // first one read claims it. The reader is disposed before the method returns, so
                // no open reader is left on the connection when the caller runs the generated
                // query.
                using (SqlCommand cmdD = new SqlCommand("SELECT DepoID, DepoKodu, DepoAdi FROM dbo.Depolar WHERE AktifMi = 1 ORDER BY VarsayilanMi DESC, DepoID ASC", conn))
                using (SqlDataReader rD = cmdD.ExecuteReader())
                {
                    while (rD.Read())
                    {
                        int dId = Convert.ToInt32(rD["DepoID"]);
                        // Names and codes are trimmed before the collision check, so surrounding
                        // spaces do not create distinct headings.
                        string rawDAdi = (rD["DepoAdi"]?.ToString() ?? $"DEPO-{dId}").Trim();
                        string rawDKod = (rD["DepoKodu"]?.ToString() ?? "").Trim();
                        string dAdi = rawDAdi;

                        // A repeated name gets the depot code appended; for example, a second
                        // "Merkez" with code "M2" becomes "Merkez (M2)". When the code is empty,
                        // the repeated name is used unchanged.
                        if (kullanilanBasliklar.Contains(dAdi))
                        {
                            if (!string.IsNullOrEmpty(rawDKod)) dAdi = rawDAdi + " (" + rawDKod + ")";
                        }

                        kullanilanBasliklar.Add(dAdi);
                        _dinamikDepoSutunlari.Add(dAdi);
                        // The name is wrapped as a bracketed identifier with any "]" doubled. A
                        // depot called "Raf]A" becomes [Raf]]A], so the name cannot end the alias
                        // early, and spaces and Turkish letters are allowed inside the brackets.
                        string escapedAdi = "[" + dAdi.Replace("]", "]]") + "]";
                        
                        // Each depot column sums only that depot's movements as signed quantities,
                        // with entries positive and exits negative, and 0 when there are none.
                        // Example: for DepoID 4, entries of 10 and an exit of 4 show 6 in that
                        // product's column. The leading comma is needed because the fixed column
                        // list before it ends without one.
                        sb.AppendLine($", ISNULL(SUM(CASE WHEN sh.DepoID = {dId} THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END), 0) AS {escapedAdi}");
                    }
                }

                // The query groups all movements of each active non-master card, so [Toplam
                // Mevcut] covers every depot's movements, including those in depots that received
                // no column; no depot filter applies here. Both value columns are 0 unless the
                // total is positive. Example: a total of 12 with AlisFiyati 5 gives a cost of 60.
                // Cards without movements still appear with zeros because of the LEFT JOIN.
                return $@"
                    SELECT
                        s.StokID,
                        ISNULL(s.StokKodu, '') AS [Stok Kodu],
                        ISNULL(s.Barkod, '') AS [Barkod],
                        s.StokAdi AS [Ürün Adı],
                        ISNULL(s.Kategori, N'-') AS [Kategori],
                        ISNULL(NULLIF(LTRIM(RTRIM(s.Birim)), ''), N'Adet') AS [Birim]
                        {sb.ToString()}
                        , ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Toplam Mevcut]
                        , ISNULL(s.AlisFiyati, 0) AS [Alış Fiyatı]
                        , CASE 
                            WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                            THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * ISNULL(s.AlisFiyati, 0)
                            ELSE 0 END AS [Envanter Maliyeti (TL)]
                        , CASE 
                            WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                            THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * ISNULL(s.SatisFiyati, 0)
                            ELSE 0 END AS [Envanter Satış Değeri (TL)]
                    FROM dbo.Stoklar s
                    LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID
                    WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                    GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Kategori, s.Birim, s.AlisFiyati, s.SatisFiyati
                    ORDER BY [Toplam Mevcut] DESC, s.StokAdi ASC";
            }
            // Per-depot valuation starts from the depot table with LEFT JOINs. An active depot
            // with no movements still returns one row with zero totals and a product count of 0,
            // because COUNT DISTINCT ignores the NULL StokID. DepoUrun first computes one balance
            // per depot and product. The outer query then sums only positive balances, so a
            // product that is negative in a depot does not reduce that depot's stock or value.
            // Neither the period nor the depot selection is applied here.
            if (seciliRapor == RAP_DEPO_OZET_DEGERLEME)
            {
                // EffKg is the weight in kilograms of one unit, taken from the first CASE branch
                // that matches. A positive AgirlikKg wins; then a KG unit counts as 1 and TON as
                // 1000; then a 50, 30 or 25 KG pattern in the name or VaryantBeden. Anything else
                // weighs 0 and adds nothing to the tonnage. Example: 40 units of "Çimento 50 KG"
                // with no stored weight and unit Adet give EffKg 50, and 40 × 50 / 1000 = 2.00
                // tons. Potential profit is balance × (sale − purchase) for each positive product.
                return @"
                    WITH DepoUrun AS (
                        SELECT
                            d.DepoID, d.DepoKodu, d.DepoAdi, d.Yetkili, s.StokID,
                            ISNULL(s.AlisFiyati, 0) AS AlisFiyati,
                            ISNULL(s.SatisFiyati, 0) AS SatisFiyati,
                            CASE
                                WHEN ISNULL(s.AgirlikKg, 0) > 0 THEN s.AgirlikKg
                                WHEN UPPER(LTRIM(RTRIM(ISNULL(s.Birim, '')))) IN (N'KG', N'KILO', N'KİLO') THEN 1
                                WHEN UPPER(LTRIM(RTRIM(ISNULL(s.Birim, '')))) = N'TON' THEN 1000
                                WHEN s.StokAdi LIKE N'% 50 KG%' OR ISNULL(s.VaryantBeden, '') = N'50 KG' THEN 50
                                WHEN s.StokAdi LIKE N'% 30 KG%' OR ISNULL(s.VaryantBeden, '') = N'30 KG' THEN 30
                                WHEN s.StokAdi LIKE N'% 25 KG%' OR ISNULL(s.VaryantBeden, '') = N'25 KG' THEN 25
                                ELSE 0
                            END AS EffKg,
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS GirisMiktar,
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS CikisMiktar,
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS Bakiye
                        FROM dbo.Depolar d
                        LEFT JOIN dbo.StokHareketleri sh ON d.DepoID = sh.DepoID
                        LEFT JOIN dbo.Stoklar s ON sh.StokID = s.StokID AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        WHERE d.AktifMi = 1
                        GROUP BY d.DepoID, d.DepoKodu, d.DepoAdi, d.Yetkili, s.StokID, s.AlisFiyati, s.SatisFiyati, s.AgirlikKg, s.Birim, s.StokAdi, s.VaryantBeden
                    )
                    SELECT
                        DepoID,
                        DepoKodu AS [Depo Kodu],
                        DepoAdi AS [Depo Adı],
                        ISNULL(NULLIF(Yetkili, ''), N'-') AS [Depo Yetkilisi],
                        COUNT(DISTINCT CASE WHEN Bakiye <> 0 THEN StokID END) AS [Aktif Ürün Çeşidi],
                        ISNULL(SUM(GirisMiktar), 0) AS [Toplam Giriş],
                        ISNULL(SUM(CikisMiktar), 0) AS [Toplam Çıkış],
                        ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye ELSE 0 END), 0) AS [Toplam Stok Miktarı],
                        ROUND(ISNULL(SUM(CASE WHEN Bakiye > 0 THEN (Bakiye * EffKg) / 1000.0 ELSE 0 END), 0), 2) AS [Tahmini Tonaj (Ton)],
                        ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * AlisFiyati ELSE 0 END), 0) AS [Envanter Maliyeti (TL)],
                        ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * SatisFiyati ELSE 0 END), 0) AS [Envanter Satış Değeri (TL)],
                        ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * (SatisFiyati - AlisFiyati) ELSE 0 END), 0) AS [Potansiyel Kâr (TL)]
                    FROM DepoUrun
                    GROUP BY DepoID, DepoKodu, DepoAdi, Yetkili
                    ORDER BY [Envanter Satış Değeri (TL)] DESC";
            }
            // Returns one row per depot and product that has at least one movement, since the
            // query starts from the movement table with INNER JOINs; cards or depots without
            // movements do not appear. The depot filter goes into WHERE here. Value columns are 0
            // when the depot balance is not positive. Example: a depot with 30 in and 12 out shows
            // [Depo Mevcudu] 18 and a cost of 18 × AlisFiyati. Unlike StokBakiye, the unit is not
            // trimmed here, so a unit made of spaces is not replaced by Adet.
            if (seciliRapor == RAP_DEPO_BAZLI_STOK)
            {
                return @"
                    SELECT
                        d.DepoID,
                        s.StokID,
                        d.DepoKodu AS [Depo Kodu],
                        d.DepoAdi AS [Depo Adı],
                        ISNULL(s.StokKodu, '') AS [Stok Kodu],
                        ISNULL(s.Barkod, '') AS [Barkod],
                        s.StokAdi AS [Ürün Adı],
                        ISNULL(s.Kategori, N'-') AS [Kategori],
                        ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                        SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END) AS [Giren Miktar],
                        SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END) AS [Çıkan Miktar],
                        SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) AS [Depo Mevcudu],
                        ISNULL(s.AlisFiyati, 0) AS [Birim Alış Fiyatı],
                        ISNULL(s.SatisFiyati, 0) AS [Birim Satış Fiyatı],
                        CASE WHEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) > 0
                             THEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) * ISNULL(s.AlisFiyati, 0)
                             ELSE 0 END AS [Envanter Maliyeti (TL)],
                        CASE WHEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) > 0
                             THEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) * ISNULL(s.SatisFiyati, 0)
                             ELSE 0 END AS [Toplam Değer (TL)]
                    FROM dbo.StokHareketleri sh
                    INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                    INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                    WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0 " + whereDepoSh + @"
                    GROUP BY d.DepoID, s.StokID, d.DepoKodu, d.DepoAdi, s.StokKodu, s.Barkod, s.StokAdi, s.Kategori, s.Birim, s.AlisFiyati, s.SatisFiyati
                    ORDER BY d.DepoAdi ASC, [Depo Mevcudu] DESC, s.StokAdi ASC";
            }
            // Builds a per-depot ledger for the period. The opening balance is the signed net of
            // movements dated before s, and the closing balance is the signed net up to and
            // including en, so opening + period entries − period exits equals closing. Period
            // movements are split by the text of HareketTuru. Entries containing Transfer go to
            // transfer in, entries containing Sayım to count surplus, and other entries to
            // purchases. Exits containing Transfer go to transfer out, exits containing Sayım or
            // Fire to count shortage, and other exits to sales.
            if (seciliRapor == RAP_DEPO_DONEMSEL_MIZAN)
            {
                // Example: a product with net 5 before the period, a purchase entry of 10 and a
                // sale exit of 3 shows opening 5, purchase 10, sales 3 and closing 12. That is
                // valued at 12 × AlisFiyati for cost and 12 × SatisFiyati for sale value.
                // Movements dated after en affect no column. Rows come from the movement table, so
                // a depot and product pair appears only if it has at least one movement of any
                // date.
                return $@"
                    SELECT
                        d.DepoID,
                        s.StokID,
                        d.DepoAdi AS [Depo Adı],
                        ISNULL(s.StokKodu, '') AS [Stok Kodu],
                        s.StokAdi AS [Ürün Adı],
                        ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) < '{s}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) AS [Dönem Başı Devir],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'GİRİŞ' AND sh.HareketTuru NOT LIKE N'%Transfer%' AND sh.HareketTuru NOT LIKE N'%Sayım%' THEN sh.Miktar ELSE 0 END) AS [Alış Girişi],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'GİRİŞ' AND sh.HareketTuru LIKE N'%Transfer%' THEN sh.Miktar ELSE 0 END) AS [Transfer Girişi],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'GİRİŞ' AND sh.HareketTuru LIKE N'%Sayım%' THEN sh.Miktar ELSE 0 END) AS [Sayım Fazlası (+)],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'ÇIKIŞ' AND sh.HareketTuru NOT LIKE N'%Transfer%' AND sh.HareketTuru NOT LIKE N'%Sayım%' AND sh.HareketTuru NOT LIKE N'%Fire%' THEN sh.Miktar ELSE 0 END) AS [Satış Çıkışı],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'ÇIKIŞ' AND sh.HareketTuru LIKE N'%Transfer%' THEN sh.Miktar ELSE 0 END) AS [Transfer Çıkışı],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' AND sh.HareketYonu = N'ÇIKIŞ' AND (sh.HareketTuru LIKE N'%Sayım%' OR sh.HareketTuru LIKE N'%Fire%') THEN sh.Miktar ELSE 0 END) AS [Sayım Eksiği (-)],
                        SUM(CASE WHEN CAST(sh.Tarih AS DATE) <= '{en}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) AS [Dönem Sonu Kalan],
                        CASE WHEN SUM(CASE WHEN CAST(sh.Tarih AS DATE) <= '{en}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) > 0
                             THEN SUM(CASE WHEN CAST(sh.Tarih AS DATE) <= '{en}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) * ISNULL(s.AlisFiyati, 0)
                             ELSE 0 END AS [Envanter Maliyeti (TL)],
                        CASE WHEN SUM(CASE WHEN CAST(sh.Tarih AS DATE) <= '{en}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) > 0
                             THEN SUM(CASE WHEN CAST(sh.Tarih AS DATE) <= '{en}' THEN (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) ELSE 0 END) * ISNULL(s.SatisFiyati, 0)
                             ELSE 0 END AS [Envanter Satış Değeri (TL)]
                    FROM dbo.StokHareketleri sh
                    INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                    INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                    WHERE d.AktifMi = 1 AND s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0 {whereDepoSh}
                    GROUP BY d.DepoID, s.StokID, d.DepoAdi, s.StokKodu, s.StokAdi, s.Birim, s.AlisFiyati, s.SatisFiyati
                    ORDER BY d.DepoAdi ASC, s.StokAdi ASC";
            }
            // Builds the alarm list per depot and product. DepoStok cross-joins every active depot
            // with every active non-master card and left-joins their movements, so a pair that
            // never moved still exists with Bakiye 0 and HareketSayisi 0. The filter keeps
            // negative balances. It keeps balances at or below a positive critical limit only when
            // the pair has movements or the depot is the default one, which keeps the many unmoved
            // pairs in other depots out of the list.
            if (seciliRapor == RAP_DEPO_NEGATIF_KRITIK)
            {
                // w2 is appended after the main filter and restricts only the listed rows. The
                // subqueries for other depots' stock still read every depot in DepoStok.
                string w2 = seciliDepoId > 0 ? $" AND ds.DepoID = {seciliDepoId} " : "";
                // The alarm label is chosen in order: negative, exactly zero, otherwise below
                // critical. [Diğer Depolardaki Mevcut] adds only positive balances of the same
                // product in other active depots; above zero it suggests a transfer, otherwise a
                // supplier order. Supply cost uses critical − balance when the limit is higher,
                // else the absolute balance, times AlisFiyati. Example: critical 20 and balance −5
                // give 25 units, and at 4 per unit a cost of 100. Negative rows come first, then
                // ascending balance and depot name.
                return @"
                    WITH DepoStok AS (
                        SELECT
                            d.DepoID, d.DepoAdi, d.VarsayilanMi,
                            s.StokID, ISNULL(s.StokKodu, '') AS StokKodu, ISNULL(s.Barkod, '') AS Barkod,
                            s.StokAdi, ISNULL(NULLIF(s.Birim, ''), N'Adet') AS Birim,
                            ISNULL(s.KritikStok, 0) AS KritikStok, ISNULL(s.AlisFiyati, 0) AS AlisFiyati,
                            COUNT(sh.HareketID) AS HareketSayisi,
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS Bakiye
                        FROM dbo.Depolar d
                        CROSS JOIN dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.DepoID = d.DepoID AND sh.StokID = s.StokID
                        WHERE d.AktifMi = 1 AND s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        GROUP BY d.DepoID, d.DepoAdi, d.VarsayilanMi, s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Birim, s.KritikStok, s.AlisFiyati
                    )
                    SELECT
                        ds.DepoID,
                        ds.StokID,
                        CASE WHEN ds.Bakiye < 0 THEN N'❗ Depoda Eksiye Düştü'
                             WHEN ds.Bakiye = 0 THEN N'⚠ Depoda Tükendi (0)'
                             ELSE N'⚠ Kritik Seviye Altında' END AS [Alarm Durumu],
                        ds.DepoAdi AS [Depo Adı],
                        ds.StokKodu AS [Stok Kodu],
                        ds.Barkod AS [Barkod],
                        ds.StokAdi AS [Ürün Adı],
                        ds.Birim AS [Birim],
                        ds.Bakiye AS [Depodaki Mevcut],
                        ds.KritikStok AS [Kritik Sınır],
                        ISNULL((SELECT SUM(CASE WHEN d2.Bakiye > 0 THEN d2.Bakiye ELSE 0 END) FROM DepoStok d2 WHERE d2.StokID = ds.StokID AND d2.DepoID <> ds.DepoID), 0) AS [Diğer Depolardaki Mevcut],
                        CASE WHEN ISNULL((SELECT SUM(CASE WHEN d2.Bakiye > 0 THEN d2.Bakiye ELSE 0 END) FROM DepoStok d2 WHERE d2.StokID = ds.StokID AND d2.DepoID <> ds.DepoID), 0) > 0
                             THEN N'⚡ Diğer Depodan Transfer Edilebilir'
                             ELSE N'🛒 Tedarikçi Siparişi Gerekli' END AS [Çözüm Önerisi],
                        (CASE WHEN ds.KritikStok > ds.Bakiye THEN (ds.KritikStok - ds.Bakiye) ELSE ABS(ds.Bakiye) END) * ds.AlisFiyati AS [Tahmini Tedarik Maliyeti (TL)]
                    FROM DepoStok ds
                    WHERE (ds.Bakiye < 0 OR (ds.KritikStok > 0 AND ds.Bakiye <= ds.KritikStok AND (ds.HareketSayisi > 0 OR ds.VarsayilanMi = 1)))
                      " + w2 + @"
                    ORDER BY CASE WHEN ds.Bakiye < 0 THEN 0 ELSE 1 END, ds.Bakiye ASC, ds.DepoAdi ASC";
            }
            // Builds transfer suggestions on the same DepoStok cross join. Eslestirme pairs each
            // needy depot with every other depot holding the same product above both zero and its
            // own critical limit. A depot is needy when its balance is negative, below a positive
            // critical limit, or zero after having movements. One needy depot can therefore get
            // several rows, one per possible source, each sized independently of the others.
            if (seciliRapor == RAP_DEPO_AKILLI_DENGELEME)
            {
                // The depot filter matches either side, so choosing a depot lists both the
                // shipments it could send and those it could receive.
                string whereD3 = seciliDepoId > 0 ? $" AND (Eksik.DepoID = {seciliDepoId} OR Fazla.DepoID = {seciliDepoId}) " : "";
                // Need is critical − balance when the limit is higher, else the absolute value of
                // a negative balance, else 1. Source capacity is its balance minus its critical
                // limit when that limit is positive. The suggested quantity is the smaller of need
                // and capacity, valued at the product's AlisFiyati. Example: a target with
                // critical 10 and balance 2 needs 8, and a source with balance 15 and critical 10
                // offers 5, so 5 units are proposed. Rows sort negative targets first, then zero,
                // then the rest, with larger shipments first within each group.
                return @"
                    WITH DepoStok AS (
                        SELECT
                            d.DepoID, d.DepoAdi, d.VarsayilanMi,
                            s.StokID, ISNULL(s.StokKodu, '') AS StokKodu, ISNULL(s.Barkod, '') AS Barkod,
                            s.StokAdi, ISNULL(NULLIF(s.Birim, ''), N'Adet') AS Birim,
                            ISNULL(s.KritikStok, 0) AS KritikStok, ISNULL(s.AlisFiyati, 0) AS AlisFiyati,
                            COUNT(sh.HareketID) AS HareketSayisi,
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS Bakiye
                        FROM dbo.Depolar d
                        CROSS JOIN dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.DepoID = d.DepoID AND sh.StokID = s.StokID
                        WHERE d.AktifMi = 1 AND s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        GROUP BY d.DepoID, d.DepoAdi, d.VarsayilanMi, s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Birim, s.KritikStok, s.AlisFiyati
                    ),
                    Eslestirme AS (
                        SELECT
                            Eksik.StokID,
                            Fazla.DepoID AS KaynakDepoID,
                            Eksik.DepoID AS HedefDepoID,
                            CASE WHEN Eksik.Bakiye < 0 THEN N'❗ Acil (Eksideki Depoyu Kapat)'
                                 WHEN Eksik.Bakiye = 0 THEN N'⚠ Yüksek (Tükenen Depoyu Besle)'
                                 ELSE N'Normal (Kritik Seviye Takviyesi)' END AS Oncelik,
                            Fazla.DepoAdi AS KaynakDepoAdi,
                            Fazla.Bakiye AS KaynakMevcut,
                            Eksik.DepoAdi AS HedefDepoAdi,
                            Eksik.Bakiye AS HedefMevcut,
                            Eksik.StokKodu,
                            Eksik.StokAdi,
                            Eksik.Birim,
                            Eksik.AlisFiyati,
                            CASE WHEN Eksik.KritikStok > Eksik.Bakiye THEN (Eksik.KritikStok - Eksik.Bakiye)
                                 WHEN Eksik.Bakiye < 0 THEN ABS(Eksik.Bakiye)
                                 ELSE 1 END AS IhtiyacMiktar,
                            (Fazla.Bakiye - CASE WHEN Fazla.KritikStok > 0 THEN Fazla.KritikStok ELSE 0 END) AS FazlaKapasite
                        FROM DepoStok Eksik
                        INNER JOIN DepoStok Fazla ON Fazla.StokID = Eksik.StokID AND Fazla.DepoID <> Eksik.DepoID
                        WHERE (Eksik.Bakiye < 0 OR (Eksik.KritikStok > 0 AND Eksik.Bakiye < Eksik.KritikStok) OR (Eksik.Bakiye = 0 AND Eksik.HareketSayisi > 0))
                          AND Fazla.Bakiye > 0 AND Fazla.Bakiye > Fazla.KritikStok
                          " + whereD3 + @"
                    )
                    SELECT
                        StokID,
                        KaynakDepoID,
                        HedefDepoID,
                        Oncelik AS [Öncelik],
                        KaynakDepoAdi AS [Çıkış Deposu (Kaynak)],
                        KaynakMevcut AS [Kaynak Mevcudu],
                        HedefDepoAdi AS [Giriş Deposu (Hedef)],
                        HedefMevcut AS [Hedef Mevcudu],
                        StokKodu AS [Stok Kodu],
                        StokAdi AS [Ürün Adı],
                        Birim AS [Birim],
                        IhtiyacMiktar AS [İhtiyaç Miktarı],
                        CASE WHEN IhtiyacMiktar <= FazlaKapasite THEN IhtiyacMiktar ELSE FazlaKapasite END AS [Önerilen Sevk Miktarı],
                        (CASE WHEN IhtiyacMiktar <= FazlaKapasite THEN IhtiyacMiktar ELSE FazlaKapasite END) * AlisFiyati AS [Sevk Maliyet Değeri (TL)]
                    FROM Eslestirme
                    WHERE FazlaKapasite > 0
                    ORDER BY CASE WHEN HedefMevcut < 0 THEN 0 WHEN HedefMevcut = 0 THEN 1 ELSE 2 END, [Önerilen Sevk Miktarı] DESC";
            }
            // Each transfer exit in the period is one row. Its entry leg is looked up in the same
            // voucher, on the same line (two NULL KalemIDs compare equal through the −1
            // substitute), for the same product, in the entry direction, with a type containing
            // Transfer. When no entry leg matches, HedefDepoID becomes 0 and the target name '-'.
            // When several legs match, the exit row repeats once per match. Quantity, unit cost
            // and amount come from the exit side.
            if (seciliRapor == RAP_DEPO_TRANSFER_ANALIZI)
            {
                // The depot filter accepts a row when the selected depot is either the source or
                // the matched target, so both outgoing and incoming transfers of that depot
                // appear.
                string wK = seciliDepoId > 0 ? $" AND (shC.DepoID = {seciliDepoId} OR shG.DepoID = {seciliDepoId}) " : "";
                // The description comes from the voucher when present and falls back to the
                // movement's own text. A movement without a voucher row shows '-' as its number.
                // Rows are ordered newest first, with HareketID breaking ties on equal timestamps.
                return $@"
                    SELECT
                        shC.FisID,
                        shC.StokID,
                        shC.DepoID AS KaynakDepoID,
                        ISNULL(shG.DepoID, 0) AS HedefDepoID,
                        ISNULL(f.FisNo, N'-') AS [Fiş No],
                        shC.Tarih AS [Tarih],
                        dC.DepoAdi AS [Çıkış Deposu (Kaynak)],
                        ISNULL(dG.DepoAdi, N'-') AS [Giriş Deposu (Hedef)],
                        ISNULL(s.StokKodu, '') AS [Stok Kodu],
                        ISNULL(s.Barkod, '') AS [Barkod],
                        s.StokAdi AS [Ürün Adı],
                        ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                        shC.Miktar AS [Transfer Miktarı],
                        shC.BirimFiyat AS [Birim Maliyet],
                        shC.ToplamTutar AS [Transfer Tutarı (TL)],
                        ISNULL(f.Aciklama, shC.Aciklama) AS [Açıklama]
                    FROM dbo.StokHareketleri shC
                    INNER JOIN dbo.Stoklar s ON shC.StokID = s.StokID
                    INNER JOIN dbo.Depolar dC ON shC.DepoID = dC.DepoID
                    LEFT JOIN dbo.StokHareketleri shG
                        ON shG.FisID = shC.FisID
                       AND ISNULL(shG.KalemID, -1) = ISNULL(shC.KalemID, -1)
                       AND shG.StokID = shC.StokID
                       AND shG.HareketYonu = N'GİRİŞ'
                       AND shG.HareketTuru LIKE N'%Transfer%'
                    LEFT JOIN dbo.Depolar dG ON shG.DepoID = dG.DepoID
                    LEFT JOIN dbo.Fisler f ON shC.FisID = f.FisID
                    WHERE shC.HareketYonu = N'ÇIKIŞ'
                      AND shC.HareketTuru LIKE N'%Transfer%'
                      AND CAST(shC.Tarih AS DATE) >= '{s}' AND CAST(shC.Tarih AS DATE) <= '{en}'
                      {wK}
                    ORDER BY shC.Tarih DESC, shC.HareketID DESC";
            }
            // Summarises the same exit-to-entry pairing per route, giving one row per source depot
            // and matched target depot in the period. Exits with no matched entry leg fall into a
            // route ending in '-' with HedefDepoID 0. This includes any exit whose FisID is NULL,
            // since NULL never equals itself in the join. COUNT DISTINCT of FisID ignores NULLs,
            // so such movements add quantity and amount but no voucher count.
            if (seciliRapor == RAP_DEPO_TRANSFER_MATRIS_OZET)
            {
                string wZ = seciliDepoId > 0 ? $" AND (shC.DepoID = {seciliDepoId} OR shG.DepoID = {seciliDepoId}) " : "";
                // The route label joins the two names with an arrow. Because ISNULL supplies '-',
                // the concatenation does not become NULL when the target is unknown. The first and
                // last dates are the earliest and latest exit timestamps of that route within the
                // period.
                return $@"
                    SELECT
                        shC.DepoID AS KaynakDepoID,
                        ISNULL(shG.DepoID, 0) AS HedefDepoID,
                        dC.DepoAdi AS [Çıkış Deposu (Kaynak)],
                        ISNULL(dG.DepoAdi, N'-') AS [Giriş Deposu (Hedef)],
                        (dC.DepoAdi + N'  ➜  ' + ISNULL(dG.DepoAdi, N'-')) AS [Transfer Rotası],
                        COUNT(DISTINCT shC.FisID) AS [Fiş Sayısı],
                        COUNT(DISTINCT shC.StokID) AS [Ürün Çeşidi Sayısı],
                        SUM(shC.Miktar) AS [Toplam Sevk Miktarı],
                        SUM(shC.ToplamTutar) AS [Toplam Sevk Tutarı (TL)],
                        MIN(shC.Tarih) AS [İlk Sevk Tarihi],
                        MAX(shC.Tarih) AS [Son Sevk Tarihi]
                    FROM dbo.StokHareketleri shC
                    INNER JOIN dbo.Depolar dC ON shC.DepoID = dC.DepoID
                    LEFT JOIN dbo.StokHareketleri shG
                        ON shG.FisID = shC.FisID
                       AND ISNULL(shG.KalemID, -1) = ISNULL(shC.KalemID, -1)
                       AND shG.StokID = shC.StokID
                       AND shG.HareketYonu = N'GİRİŞ'
                       AND shG.HareketTuru LIKE N'%Transfer%'
                    LEFT JOIN dbo.Depolar dG ON shG.DepoID = dG.DepoID
                    WHERE shC.HareketYonu = N'ÇIKIŞ'
                      AND shC.HareketTuru LIKE N'%Transfer%'
                      AND CAST(shC.Tarih AS DATE) >= '{s}' AND CAST(shC.Tarih AS DATE) <= '{en}'
                      {wZ}
                    GROUP BY shC.DepoID, shG.DepoID, dC.DepoAdi, dG.DepoAdi
                    ORDER BY [Toplam Sevk Tutarı (TL)] DESC";
            }
            // Reports count differences from two sources joined by UNION ALL. The first reads
            // lines of vouchers whose type contains Sayım, using the line's depot when set and the
            // voucher's otherwise. In that part a positive FarkMiktar is surplus, a negative one
            // is shortage shown as its absolute value, and zero is full agreement. The second
            // reads movements without a voucher (FisID NULL or 0) whose type contains Sayım or
            // Fire, labelled HIZLI-SAYIM with FisID 0.
            if (seciliRapor == RAP_DEPO_SAYIM_FARKLARI)
            {
                // Two filters are needed because the depot column differs between the parts. The
                // voucher part uses the same line-or-voucher depot it reports, and the quick-count
                // part uses the movement's depot.
                string wG = seciliDepoId > 0 ? $" AND ISNULL(fk.DepoID, f.DepoID) = {seciliDepoId} " : "";
                string wH4 = seciliDepoId > 0 ? $" AND sh.DepoID = {seciliDepoId} " : "";
                
                // In the voucher part the unit cost is the line's price, else the card's purchase
                // price. Example: FarkMiktar −3 at BirimFiyat 12 shows a shortage of 3 and a net
                // effect of −36. In the quick part there is no pre-count figure, so it shows 0 and
                // the movement quantity as counted. An entry counts as surplus and anything else
                // as shortage, and a zero movement price falls back to the card price. UNION ALL
                // matches columns by position, so both SELECT lists must keep the same order.
                return $@"
                    SELECT * FROM (
                        SELECT
                            f.FisID,
                            ISNULL(fk.DepoID, f.DepoID) AS DepoID,
                            fk.StokID,
                            f.FisNo AS [Fiş No],
                            f.Tarih AS [Tarih],
                            d.DepoAdi AS [Depo Adı],
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            ISNULL(s.StokAdi, fk.UrunAdi) AS [Ürün Adı],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            ISNULL(fk.MevcutStok, 0) AS [Sayım Öncesi Mevcut],
                            ISNULL(fk.Miktar, 0) AS [Sayılan Miktar],
                            CASE WHEN ISNULL(fk.FarkMiktar, 0) > 0 THEN fk.FarkMiktar ELSE 0 END AS [Sayım Fazlası (+)],
                            CASE WHEN ISNULL(fk.FarkMiktar, 0) < 0 THEN ABS(fk.FarkMiktar) ELSE 0 END AS [Sayım Eksiği / Fire (-)],
                            ISNULL(fk.FarkMiktar, 0) AS [Net Fark Miktar],
                            ISNULL(fk.BirimFiyat, ISNULL(s.AlisFiyati, 0)) AS [Birim Maliyet],
                            ISNULL(fk.FarkMiktar, 0) * ISNULL(fk.BirimFiyat, ISNULL(s.AlisFiyati, 0)) AS [Net Maliyet Etkisi (TL)],
                            CASE WHEN ISNULL(fk.FarkMiktar, 0) > 0 THEN N'➕ Sayım Fazlası'
                                 WHEN ISNULL(fk.FarkMiktar, 0) < 0 THEN N'➖ Sayım Eksiği (Fire)'
                                 ELSE N'✔ Tam Mutabakat (0 Fark)' END AS [Sayım Sonucu]
                        FROM dbo.FisKalemleri fk
                        INNER JOIN dbo.Fisler f ON fk.FisID = f.FisID
                        LEFT JOIN dbo.Stoklar s ON fk.StokID = s.StokID
                        LEFT JOIN dbo.Depolar d ON ISNULL(fk.DepoID, f.DepoID) = d.DepoID
                        WHERE f.FisTuru LIKE N'%Sayım%'
                          AND CAST(f.Tarih AS DATE) >= '{s}' AND CAST(f.Tarih AS DATE) <= '{en}'
                          {wG}

                        UNION ALL

                        SELECT
                            0 AS FisID,
                            sh.DepoID,
                            sh.StokID,
                            N'HIZLI-SAYIM' AS [Fiş No],
                            sh.Tarih AS [Tarih],
                            d.DepoAdi AS [Depo Adı],
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            s.StokAdi AS [Ürün Adı],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            0 AS [Sayım Öncesi Mevcut],
                            sh.Miktar AS [Sayılan Miktar],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END AS [Sayım Fazlası (+)],
                            CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END AS [Sayım Eksiği / Fire (-)],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE -sh.Miktar END AS [Net Fark Miktar],
                            ISNULL(NULLIF(sh.BirimFiyat, 0), ISNULL(s.AlisFiyati, 0)) AS [Birim Maliyet],
                            (CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE -sh.Miktar END) * ISNULL(NULLIF(sh.BirimFiyat, 0), ISNULL(s.AlisFiyati, 0)) AS [Net Maliyet Etkisi (TL)],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN N'➕ Hızlı Sayım Fazlası' ELSE N'➖ Hızlı Sayım Eksiği / Fire' END AS [Sayım Sonucu]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                        WHERE ISNULL(sh.FisID, 0) = 0
                          AND (sh.HareketTuru LIKE N'%Sayım%' OR sh.HareketTuru LIKE N'%Fire%')
                          AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                          {wH4}
                    ) T
                    ORDER BY T.[Tarih] DESC";
            }
            // Builds a logistics view per depot and product with a positive balance. BirimKg
            // follows the same order as EffKg in the depot valuation but also recognises 10 and 5
            // KG patterns. Example: 120 bags named "Yem 25 KG" without a stored weight give 25 kg
            // each, 3000 kg in total and 3.000 tons. Volume is balance × HacimDesi and value is
            // balance × SatisFiyati, each rounded to two decimals. Rows come from movements, so
            // only pairs that have moved appear, and the heaviest stock is listed first.
            if (seciliRapor == RAP_DEPO_TONAJ_HACIM_RAF)
            {
                return @"
                    WITH DepoLojistik AS (
                        SELECT
                            d.DepoID,
                            s.StokID,
                            d.DepoAdi,
                            ISNULL(NULLIF(LTRIM(RTRIM(s.RafKodu)), ''), N'-') AS RafKodu,
                            ISNULL(s.StokKodu, '') AS StokKodu,
                            s.StokAdi,
                            ISNULL(NULLIF(LTRIM(RTRIM(s.Marka)), ''), N'-') AS Marka,
                            ISNULL(NULLIF(LTRIM(RTRIM(s.Birim)), ''), N'Adet') AS Birim,
                            ISNULL(s.SatisFiyati, 0) AS SatisFiyati,
                            ISNULL(s.HacimDesi, 0) AS HacimDesi,
                            CASE
                                WHEN ISNULL(s.AgirlikKg, 0) > 0 THEN s.AgirlikKg
                                WHEN UPPER(LTRIM(RTRIM(ISNULL(s.Birim, '')))) IN (N'KG', N'KILO', N'KİLO') THEN 1
                                WHEN UPPER(LTRIM(RTRIM(ISNULL(s.Birim, '')))) = N'TON' THEN 1000
                                WHEN s.StokAdi LIKE N'% 50 KG%' OR ISNULL(s.VaryantBeden, '') = N'50 KG' THEN 50
                                WHEN s.StokAdi LIKE N'% 30 KG%' OR ISNULL(s.VaryantBeden, '') = N'30 KG' THEN 30
                                WHEN s.StokAdi LIKE N'% 25 KG%' OR ISNULL(s.VaryantBeden, '') = N'25 KG' THEN 25
                                WHEN s.StokAdi LIKE N'% 10 KG%' OR ISNULL(s.VaryantBeden, '') = N'10 KG' THEN 10
                                WHEN s.StokAdi LIKE N'% 5 KG%' OR ISNULL(s.VaryantBeden, '') = N'5 KG' THEN 5
                                ELSE 0
                            END AS BirimKg,
                            SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) AS Mevcut
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                        WHERE d.AktifMi = 1 AND s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0 " + whereDepoSh + @"
                        GROUP BY d.DepoID, s.StokID, d.DepoAdi, s.RafKodu, s.StokKodu, s.StokAdi, s.Marka, s.Birim, s.SatisFiyati, s.HacimDesi, s.AgirlikKg, s.VaryantBeden
                    )
                    SELECT
                        DepoID,
                        StokID,
                        DepoAdi AS [Depo Adı],
                        RafKodu AS [Raf / Lokasyon],
                        StokKodu AS [Stok Kodu],
                        StokAdi AS [Ürün Adı],
                        Marka AS [Marka],
                        Birim AS [Birim],
                        Mevcut AS [Depodaki Mevcut],
                        BirimKg AS [Birim Ağırlık (Kg)],
                        ROUND(Mevcut * BirimKg, 2) AS [Toplam Ağırlık (Kg)],
                        ROUND((Mevcut * BirimKg) / 1000.0, 3) AS [Toplam Tonaj (Ton)],
                        ROUND(Mevcut * HacimDesi, 2) AS [Toplam Hacim (Desi)],
                        ROUND(Mevcut * SatisFiyati, 2) AS [Envanter Satış Değeri (TL)]
                    FROM DepoLojistik
                    WHERE Mevcut > 0
                    ORDER BY [Toplam Ağırlık (Kg)] DESC, [Depodaki Mevcut] DESC";
            }
            // Variant rows are cards from StokBakiye that point to a master card or carry any
            // colour, size or kavala value. Master cards never appear because StokBakiye excludes
            // them. The family name is the master's name when AnaStokID resolves and the variant's
            // own name otherwise, and empty attributes show '-'. Kalan Stok follows the depot
            // selection through the CTE join. Period sales quantity and revenue are correlated
            // subqueries over non-transfer exits between s and en, with the depot condition
            // inlined only when a depot is chosen.
            if (seciliRapor == RAP_VARYANT_AILE_PERFORMANS)
            {
                return $@"
                    {STOK_BAKIYE_CTE}
                    SELECT
                        sb.StokID,
                        ISNULL(ana.StokAdi, sb.StokAdi) AS [Ana Ürün Ailesi],
                        sb.StokKodu AS [Stok Kodu],
                        sb.Barkod AS [Barkod],
                        sb.StokAdi AS [Varyant Tam Adı],
                        CASE WHEN sb.VaryantRenk = '' THEN N'-' ELSE sb.VaryantRenk END AS [Renk],
                        CASE WHEN sb.VaryantBeden = '' THEN N'-' ELSE sb.VaryantBeden END AS [Beden / Boyut],
                        CASE WHEN sb.VaryantKavala = '' THEN N'-' ELSE sb.VaryantKavala END AS [Kavala],
                        sb.Birim AS [Birim],
                        sb.ToplamGiris AS [Toplam Giriş],
                        sb.ToplamCikis AS [Toplam Çıkış],
                        sb.MevcutStok AS [Kalan Stok],
                        ISNULL((SELECT SUM(shS.Miktar) FROM dbo.StokHareketleri shS
                                WHERE shS.StokID = sb.StokID AND shS.HareketYonu = N'ÇIKIŞ' AND shS.HareketTuru NOT LIKE N'%Transfer%'
                                  AND CAST(shS.Tarih AS DATE) >= '{s}' AND CAST(shS.Tarih AS DATE) <= '{en}'
                                  {(seciliDepoId > 0 ? $"AND shS.DepoID = {seciliDepoId}" : "")}), 0) AS [Dönem Satış Adedi],
                        ISNULL((SELECT SUM(shS.ToplamTutar) FROM dbo.StokHareketleri shS
                                WHERE shS.StokID = sb.StokID AND shS.HareketYonu = N'ÇIKIŞ' AND shS.HareketTuru NOT LIKE N'%Transfer%'
                                  AND CAST(shS.Tarih AS DATE) >= '{s}' AND CAST(shS.Tarih AS DATE) <= '{en}'
                                  {(seciliDepoId > 0 ? $"AND shS.DepoID = {seciliDepoId}" : "")}), 0) AS [Dönem Satış Ciro (TL)],
                        CASE WHEN sb.MevcutStok > 0 THEN sb.MevcutStok * sb.SatisFiyati ELSE 0 END AS [Envanter Satış Değeri (TL)]
                    FROM StokBakiye sb
                    LEFT JOIN dbo.Stoklar ana ON sb.AnaStokID = ana.StokID
                    WHERE sb.AktifMi = 1
                      AND (sb.AnaStokID IS NOT NULL OR sb.VaryantRenk <> '' OR sb.VaryantBeden <> '' OR sb.VaryantKavala <> '')
                    ORDER BY [Ana Ürün Ailesi] ASC, sb.StokAdi ASC";
            }
            // Groups active cards by brand and season. StokBakiye already turns NULL brand and
            // season into '-', so both '-' and empty text map to the generic labels. The same CASE
            // is repeated in GROUP BY because a SELECT alias cannot be grouped on. Entry and exit
            // totals include every card, while stock, cost, sale value and potential profit add
            // only positive balances. Example: two cards of one brand with balances 8 and −2 give
            // a stock total of 8.
            if (seciliRapor == RAP_MARKA_SEZON_ANALIZI)
            {
                return $@"
                    {STOK_BAKIYE_CTE}
                    SELECT
                        CASE WHEN sb.Marka = N'-' OR sb.Marka = '' THEN N'Markasız' ELSE sb.Marka END AS [Marka],
                        CASE WHEN sb.Sezon = N'-' OR sb.Sezon = '' THEN N'Genel / Dört Mevsim' ELSE sb.Sezon END AS [Sezon / Koleksiyon],
                        COUNT(sb.StokID) AS [Ürün Çeşidi Sayısı],
                        SUM(sb.ToplamGiris) AS [Toplam Giriş],
                        SUM(sb.ToplamCikis) AS [Toplam Çıkış],
                        SUM(CASE WHEN sb.MevcutStok > 0 THEN sb.MevcutStok ELSE 0 END) AS [Toplam Stok Miktarı],
                        SUM(CASE WHEN sb.MevcutStok > 0 THEN sb.MevcutStok * sb.AlisFiyati ELSE 0 END) AS [Envanter Maliyeti (TL)],
                        SUM(CASE WHEN sb.MevcutStok > 0 THEN sb.MevcutStok * sb.SatisFiyati ELSE 0 END) AS [Envanter Satış Değeri (TL)],
                        SUM(CASE WHEN sb.MevcutStok > 0 THEN sb.MevcutStok * (sb.SatisFiyati - sb.AlisFiyati) ELSE 0 END) AS [Potansiyel Kâr (TL)]
                    FROM StokBakiye sb
                    WHERE sb.AktifMi = 1
                    GROUP BY
                        CASE WHEN sb.Marka = N'-' OR sb.Marka = '' THEN N'Markasız' ELSE sb.Marka END,
                        CASE WHEN sb.Sezon = N'-' OR sb.Sezon = '' THEN N'Genel / Dört Mevsim' ELSE sb.Sezon END
                    ORDER BY [Envanter Satış Değeri (TL)] DESC";
            }
            // Ages active cards with positive stock. SonGirisFiyat numbers each product's priced,
            // non-transfer entries newest first, breaking equal dates by HareketID. Only Rn = 1 is
            // joined, so a card gets at most one last purchase price; without one the card price
            // is used and the difference is 0. Example: 10 in stock, card price 8 and last invoice
            // price 9.5 give a value difference of 15.00. SonGirisFiyat reads all depots, while
            // TarihOzet and StokBakiye follow the depot selection.
            if (seciliRapor == RAP_SON_ALIS_YASLANDIRMA)
            {
                // Waiting days run from the last non-transfer exit to today, or from the last
                // entry when there has been no exit; with neither date the value is 0. Buckets are
                // checked from the top: 90 or more, 60 or more, 30 or more, else fresh. Example: a
                // last sale 75 days ago lands in the 60 to 89 group. Results are sorted by value
                // at last purchase price, highest first.
                return $@"
                    {STOK_BAKIYE_CTE},
                    SonGirisFiyat AS (
                        SELECT
                            sh.StokID,
                            sh.BirimFiyat AS SonAlisFiyat,
                            sh.Tarih AS SonGirisTarihi,
                            ROW_NUMBER() OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih DESC, sh.HareketID DESC) AS Rn
                        FROM dbo.StokHareketleri sh
                        WHERE sh.HareketYonu = N'GİRİŞ' AND sh.BirimFiyat > 0 AND sh.HareketTuru NOT LIKE N'%Transfer%'
                    ),
                    TarihOzet AS (
                        SELECT
                            sh.StokID,
                            MAX(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Tarih END) AS SonGirisT,
                            MAX(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' AND sh.HareketTuru NOT LIKE N'%Transfer%' THEN sh.Tarih END) AS SonSatisT
                        FROM dbo.StokHareketleri sh
                        WHERE 1 = 1 {whereDepoSh}
                        GROUP BY sh.StokID
                    )
                    SELECT
                        sb.StokID,
                        sb.StokKodu AS [Stok Kodu],
                        sb.Barkod AS [Barkod],
                        sb.StokAdi AS [Ürün Adı],
                        sb.Kategori AS [Kategori],
                        sb.Birim AS [Birim],
                        sb.MevcutStok AS [Mevcut Stok],
                        sb.AlisFiyati AS [Kart Alış Fiyatı],
                        ISNULL(sg.SonAlisFiyat, sb.AlisFiyati) AS [Son Fatura Alış Fiyatı],
                        ROUND(sb.MevcutStok * sb.AlisFiyati, 2) AS [Kart Maliyet Değeri (TL)],
                        ROUND(sb.MevcutStok * ISNULL(sg.SonAlisFiyat, sb.AlisFiyati), 2) AS [Son Alışa Göre Değer (TL)],
                        ROUND(sb.MevcutStok * (ISNULL(sg.SonAlisFiyat, sb.AlisFiyati) - sb.AlisFiyati), 2) AS [Maliyet Değer Farkı (TL)],
                        t.SonGirisT AS [Son Giriş Tarihi],
                        t.SonSatisT AS [Son Satış Tarihi],
                        ISNULL(DATEDIFF(DAY, COALESCE(t.SonSatisT, t.SonGirisT), GETDATE()), 0) AS [Bekleme (Gün)],
                        CASE
                            WHEN ISNULL(DATEDIFF(DAY, COALESCE(t.SonSatisT, t.SonGirisT), GETDATE()), 0) >= 90 THEN N'90+ Gün (Atıl / Yatan Sermaye)'
                            WHEN ISNULL(DATEDIFF(DAY, COALESCE(t.SonSatisT, t.SonGirisT), GETDATE()), 0) >= 60 THEN N'60 - 89 Gün (Yavaşlayan Stok)'
                            WHEN ISNULL(DATEDIFF(DAY, COALESCE(t.SonSatisT, t.SonGirisT), GETDATE()), 0) >= 30 THEN N'30 - 59 Gün (Normal Devir)'
                            ELSE N'0 - 29 Gün (Taze / Hızlı Dönen)'
                        END AS [Yaşlandırma Grubu]
                    FROM StokBakiye sb
                    LEFT JOIN SonGirisFiyat sg ON sb.StokID = sg.StokID AND sg.Rn = 1
                    LEFT JOIN TarihOzet t ON sb.StokID = t.StokID
                    WHERE sb.AktifMi = 1 AND sb.MevcutStok > 0
                    ORDER BY [Son Alışa Göre Değer (TL)] DESC";
            }
            // Returns one row per defined barcode of an active card, joined to its balance, so
            // cards without rows in StokBarkodlari do not appear. The pack price is the barcode's
            // special price when positive, otherwise the unit sale price times the multiplier.
            // Example: unit price 2.50 and Carpan 12 give 30.00, and a stock of 36 units equals
            // 3.00 packs. A multiplier of zero or less is treated as 1 in the division. Rows are
            // ordered by product, with the default barcode first and smaller multipliers before
            // larger ones.
            if (seciliRapor == RAP_COKLU_BARKOD_BIRIM_LISTESI)
            {
                return $@"
                    {STOK_BAKIYE_CTE}
                    SELECT
                        sb.StokID,
                        sb.StokKodu AS [Stok Kodu],
                        sb.StokAdi AS [Ürün Adı],
                        b.Barkod AS [Tanımlı Barkod],
                        b.Birim AS [Barkod Birimi],
                        b.Carpan AS [Çarpan (İç Adet)],
                        CASE WHEN b.VarsayilanMi = 1 THEN N'EVET' ELSE N'HAYIR' END AS [Ana Barkod mu?],
                        sb.SatisFiyati AS [Tekil Birim Fiyatı],
                        CASE WHEN b.OzelSatisFiyati > 0 THEN b.OzelSatisFiyati ELSE ROUND(sb.SatisFiyati * b.Carpan, 2) END AS [Paket / Koli Fiyatı],
                        sb.MevcutStok AS [Mevcut Stok (Ana Birim)],
                        ROUND(sb.MevcutStok / CASE WHEN b.Carpan > 0 THEN b.Carpan ELSE 1 END, 2) AS [Paket / Koli Karşılığı],
                        ISNULL(b.Aciklama, '') AS [Açıklama]
                    FROM dbo.StokBarkodlari b
                    INNER JOIN StokBakiye sb ON b.StokID = sb.StokID
                    WHERE sb.AktifMi = 1
                    ORDER BY sb.StokAdi ASC, b.VarsayilanMi DESC, b.Carpan ASC";
            }
            // Counts movements and sums quantities and amounts in the period per depot, direction
            // and operation type. Each direction value present in the data forms its own group.
            // Rows are ordered by depot name, then direction, then amount descending.
            if (seciliRapor == RAP_DEPO_ISLEM_TURU_OZET)
            {
                return $@"
                    SELECT
                        d.DepoID,
                        d.DepoAdi AS [Depo Adı],
                        sh.HareketYonu AS [Yön],
                        sh.HareketTuru AS [İşlem Türü],
                        COUNT(sh.HareketID) AS [İşlem Sayısı],
                        SUM(sh.Miktar) AS [Toplam Miktar],
                        SUM(sh.ToplamTutar) AS [Toplam Tutar (TL)]
                    FROM dbo.StokHareketleri sh
                    INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                    WHERE CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}' {whereDepoSh}
                    GROUP BY d.DepoID, d.DepoAdi, sh.HareketYonu, sh.HareketTuru
                    ORDER BY d.DepoAdi ASC, sh.HareketYonu ASC, [Toplam Tutar (TL)] DESC";
            }
            
            // The reports below are built only when a single depot is selected. With no depot, or
            // for a report key not matched above, control reaches the final return and the method
            // gives an empty string.
            if (seciliDepoId > 0)
            {
                // Values inventory per active card for the selected depot. Because the depot
                // condition sits in the StokBakiye join, cards with no movements in that depot
                // still appear with stock 0 and zero values. Cost, sale value and potential profit
                // count only positive stock, so a card at −4 shows −4 but adds 0 to each value.
                if (seciliRapor == RAP_STOK_ENVANTER) return STOK_BAKIYE_CTE + @"
                        SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok], AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı],
                               (CASE WHEN MevcutStok > 0 THEN MevcutStok * AlisFiyati ELSE 0 END) AS [Envanter Maliyeti (TL)],
                               (CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS [Envanter Satış Değeri (TL)],
                               (CASE WHEN MevcutStok > 0 THEN MevcutStok * (SatisFiyati - AlisFiyati) ELSE 0 END) AS [Potansiyel Kâr (TL)]
                        FROM StokBakiye
                        WHERE AktifMi = 1
                        ORDER BY [Envanter Satış Değeri (TL)] DESC";

                // Totals stock by category. Categories are trimmed, and '-' or blank text becomes
                // Kategorisiz; '-' also covers NULL through StokBakiye. The CASE is repeated in
                // GROUP BY so rows differing only by surrounding spaces fall into one group. Only
                // positive balances add to quantity and value.
                if (seciliRapor == RAP_KATEGORI_BAZLI_STOK) return STOK_BAKIYE_CTE + @"
                        SELECT CASE WHEN Kategori = N'-' OR LTRIM(RTRIM(Kategori)) = '' THEN N'Kategorisiz' ELSE LTRIM(RTRIM(Kategori)) END AS [Kategori / Ürün Grubu],
                               COUNT(StokID) AS [Ürün Çeşidi Sayısı],
                               SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AS [Toplam Stok Miktarı],
                               SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * AlisFiyati ELSE 0 END) AS [Envanter Maliyeti (TL)],
                               SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS [Envanter Satış Değeri (TL)],
                               SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * (SatisFiyati - AlisFiyati) ELSE 0 END) AS [Potansiyel Kâr (TL)]
                        FROM StokBakiye
                        WHERE AktifMi = 1
                        GROUP BY CASE WHEN Kategori = N'-' OR LTRIM(RTRIM(Kategori)) = '' THEN N'Kategorisiz' ELSE LTRIM(RTRIM(Kategori)) END
                        ORDER BY [Envanter Satış Değeri (TL)] DESC";

                // Builds a per-card ledger for the selected depot with one correlated subquery per
                // column, so every active non-master card is listed even without movements,
                // showing zeros. Opening is the net before s, period entries and exits are bounded
                // by s and en inclusive, and closing is the net up to en. Example: opening 5,
                // entries 10 and exits 3 give a closing 12. The last column sums the recorded
                // amounts of period exits.
                if (seciliRapor == RAP_STOK_MIZANI) return $@"
                        SELECT s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], ISNULL(s.Kategori, '-') AS [Kategori], s.Birim,
                               ISNULL((SELECT SUM(CASE WHEN sh0.HareketYonu = N'GİRİŞ' THEN sh0.Miktar WHEN sh0.HareketYonu = N'ÇIKIŞ' THEN -sh0.Miktar ELSE 0 END)
                                       FROM dbo.StokHareketleri sh0 WHERE sh0.StokID = s.StokID AND sh0.DepoID = {seciliDepoId} AND CAST(sh0.Tarih AS DATE) < '{s}'), 0) AS [Dönem Başı Devir],
                               ISNULL((SELECT SUM(sh1.Miktar) FROM dbo.StokHareketleri sh1 WHERE sh1.StokID = s.StokID AND sh1.DepoID = {seciliDepoId} AND sh1.HareketYonu = N'GİRİŞ'
                                       AND CAST(sh1.Tarih AS DATE) >= '{s}' AND CAST(sh1.Tarih AS DATE) <= '{en}'), 0) AS [Dönem İçi Giriş],
                               ISNULL((SELECT SUM(sh2.Miktar) FROM dbo.StokHareketleri sh2 WHERE sh2.StokID = s.StokID AND sh2.DepoID = {seciliDepoId} AND sh2.HareketYonu = N'ÇIKIŞ'
                                       AND CAST(sh2.Tarih AS DATE) >= '{s}' AND CAST(sh2.Tarih AS DATE) <= '{en}'), 0) AS [Dönem İçi Çıkış],
                               ISNULL((SELECT SUM(CASE WHEN sh3.HareketYonu = N'GİRİŞ' THEN sh3.Miktar WHEN sh3.HareketYonu = N'ÇIKIŞ' THEN -sh3.Miktar ELSE 0 END)
                                       FROM dbo.StokHareketleri sh3 WHERE sh3.StokID = s.StokID AND sh3.DepoID = {seciliDepoId} AND CAST(sh3.Tarih AS DATE) <= '{en}'), 0) AS [Dönem Sonu Kalan Stok],
                               ISNULL((SELECT SUM(sh4.ToplamTutar) FROM dbo.StokHareketleri sh4 WHERE sh4.StokID = s.StokID AND sh4.DepoID = {seciliDepoId} AND sh4.HareketYonu = N'ÇIKIŞ'
                                       AND CAST(sh4.Tarih AS DATE) >= '{s}' AND CAST(sh4.Tarih AS DATE) <= '{en}'), 0) AS [Dönem İçi Çıkış Tutarı (TL)]
                        FROM dbo.Stoklar s
                        WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        ORDER BY s.StokAdi ASC";

                // Lists cards to reorder for the selected depot. A card qualifies when it is at or
                // below a positive critical limit, or at zero or below regardless of any limit.
                // Unmoved cards have balance 0 in StokBakiye, so they qualify too. The order
                // quantity is critical − stock; for example, critical 20 and stock 5 give 15. The
                // cost is shown only when that difference is positive, else 0.
                if (seciliRapor == RAP_KRITIK_STOK) return STOK_BAKIYE_CTE + @"
                        SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok], KritikStok AS [Kritik Stok Sınırı],
                               (KritikStok - MevcutStok) AS [Sipariş Edilmesi Gereken Miktar],
                               AlisFiyati AS [Birim Alış Fiyatı],
                               CASE WHEN (KritikStok - MevcutStok) > 0 THEN (KritikStok - MevcutStok) * AlisFiyati ELSE 0 END AS [Tahmini Tedarik Maliyeti (TL)]
                        FROM StokBakiye
                        WHERE AktifMi = 1 AND ((KritikStok > 0 AND MevcutStok <= KritikStok) OR MevcutStok <= 0)
                        ORDER BY MevcutStok ASC";

                // Lists negative balances in the selected depot. There is no AktifMi condition, so
                // passive cards with a negative balance are listed as well. Example: a balance of
                // −7 with AlisFiyati 10 shows an open quantity of 7 and a cost of 70.
                if (seciliRapor == RAP_NEGATIF_STOKLAR) return STOK_BAKIYE_CTE + @"
                        SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok (Ekside)],
                               ABS(MevcutStok) AS [Açık (Eksik) Miktar],
                               AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı],
                               (ABS(MevcutStok) * AlisFiyati) AS [Eksik Stok Maliyeti (TL)]
                        FROM StokBakiye
                        WHERE MevcutStok < 0
                        ORDER BY MevcutStok ASC";

                // The window sums inside Yuru run over all of the depot's movements before the
                // outer WHERE limits the dates. The first row in the period therefore already
                // carries the earlier balance: net 7 before s plus an entry of 3 shows Kalan
                // Miktar 10. Ties on Tarih are ordered by HareketID. Kalan Tutar is the running
                // balance times the card purchase price, or 0 when not positive. Kâr Akışı
                // accumulates, per exit, its amount minus quantity times the card purchase price;
                // 2 units sold for 50 at price 20 add 10.
                if (seciliRapor == RAP_STOK_HAREKETLERI) return $@"
                        WITH Yuru AS (
                            SELECT sh.HareketID, sh.StokID, sh.Tarih, d.DepoAdi AS [Depo], s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı],
                                   sh.HareketTuru AS [İşlem Türü], c.AdSoyad AS [Cari Adı], s.Birim AS [Birim],
                                   CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Giren Miktar],
                                   CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Giriş Fiyat],
                                   CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Giriş Tutar],
                                   CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Çıkan Miktar],
                                   CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Çıkış Fiyat],
                                   CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Çıkış Tutar],
                                   SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END)
                                       OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kalan Miktar],
                                   CASE WHEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END) OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) <= 0 THEN 0
                                        ELSE ROUND(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END) OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) * ISNULL(s.AlisFiyati, 0), 2) END AS [Kalan Tutar],
                                   SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN (ISNULL(sh.ToplamTutar, 0) - (ISNULL(sh.Miktar, 0) * ISNULL(s.AlisFiyati, 0))) ELSE 0 END)
                                       OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kâr Akışı],
                                   sh.Aciklama AS [Açıklama]
                            FROM dbo.StokHareketleri sh
                            INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                            INNER JOIN dbo.Depolar d ON sh.DepoID = d.DepoID
                            LEFT JOIN dbo.Cariler c ON sh.CariID = c.CariID
                            WHERE sh.DepoID = {seciliDepoId}
                        )
                        SELECT HareketID, StokID, Tarih, [Depo], [Stok Kodu], [Ürün Adı], [İşlem Türü], [Cari Adı], [Birim],
                               [Giren Miktar], [Giriş Fiyat], [Giriş Tutar], [Çıkan Miktar], [Çıkış Fiyat], [Çıkış Tutar],
                               [Kalan Miktar], [Kalan Tutar], [Kâr Akışı], [Açıklama]
                        FROM Yuru
                        WHERE CAST(Tarih AS DATE) >= '{s}' AND CAST(Tarih AS DATE) <= '{en}'
                        ORDER BY Tarih DESC, HareketID DESC";

                // Computes turnover for the selected depot. Exit quantity and amount are period
                // sums of every exit type in that depot, while the last exit date looks at all
                // dates. The ratio is period exits divided by current stock, rounded to two
                // decimals, and 0 when stock is not positive so there is no division by zero.
                // Example: 36 units out and 12 in stock give 3.00.
                if (seciliRapor == RAP_STOK_DEVIR_HIZI) return $@"
                        {STOK_BAKIYE_CTE}
                        SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                               v.MevcutStok AS [Mevcut Stok],
                               ISNULL((SELECT SUM(sh.Miktar) FROM dbo.StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ'
                                       AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'), 0) AS [Satılan / Çıkan Miktar],
                               ISNULL((SELECT SUM(sh.ToplamTutar) FROM dbo.StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ'
                                       AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'), 0) AS [Toplam Çıkış Ciro (TL)],
                               (SELECT MAX(sh.Tarih) FROM dbo.StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ') AS [Son Çıkış Tarihi],
                               CASE WHEN v.MevcutStok > 0 THEN
                                    ROUND(ISNULL((SELECT SUM(sh.Miktar) FROM dbo.StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ'
                                                  AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'), 0) / v.MevcutStok, 2)
                                    ELSE 0 END AS [Devir Oranı]
                        FROM StokBakiye v
                        WHERE v.AktifMi = 1
                        ORDER BY [Satılan / Çıkan Miktar] DESC";

                // Totals purchases per supplier and product in the selected depot and period,
                // counting every entry movement regardless of type. Movements without a matching
                // account form one group per product, with CariID NULL and the name Cari
                // Belirtilmemiş. The ISNULL expression is repeated in GROUP BY so grouping and
                // display stay aligned.
                if (seciliRapor == RAP_TEDARIKCI_STOK_ALIS) return $@"
                        SELECT c.CariID AS [Cari ID], ISNULL(c.AdSoyad, N'Cari Belirtilmemiş') AS [Tedarikçi Adı],
                               s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], s.Birim,
                               COUNT(sh.HareketID) AS [Alım Sayısı],
                               SUM(sh.Miktar) AS [Alınan Miktar],
                               AVG(sh.BirimFiyat) AS [Ort. Alış Fiyatı],
                               MAX(sh.BirimFiyat) AS [En Yüksek Alış Fiyatı],
                               SUM(sh.ToplamTutar) AS [Toplam Alış Tutarı (TL)],
                               MAX(sh.Tarih) AS [Son Alış Tarihi]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        LEFT JOIN dbo.Cariler c ON sh.CariID = c.CariID
                        WHERE sh.HareketYonu = N'GİRİŞ' AND sh.DepoID = {seciliDepoId}
                          AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                        GROUP BY c.CariID, ISNULL(c.AdSoyad, N'Cari Belirtilmemiş'), s.StokID, s.StokKodu, s.StokAdi, s.Birim
                        ORDER BY [Toplam Alış Tutarı (TL)] DESC";

                // Totals sales per customer and product, built like the purchase report but from
                // exits. Transfers and count shortages out of that depot are included too whenever
                // their direction is ÇIKIŞ.
                if (seciliRapor == RAP_MUSTERI_STOK_SATIS) return $@"
                        SELECT c.CariID AS [Cari ID], ISNULL(c.AdSoyad, N'Cari Belirtilmemiş') AS [Müşteri Adı],
                               s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], s.Birim,
                               COUNT(sh.HareketID) AS [Satış Sayısı],
                               SUM(sh.Miktar) AS [Satılan Miktar],
                               AVG(sh.BirimFiyat) AS [Ort. Satış Fiyatı],
                               SUM(sh.ToplamTutar) AS [Toplam Satış Tutarı (TL)],
                               MAX(sh.Tarih) AS [Son Satış Tarihi]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        LEFT JOIN dbo.Cariler c ON sh.CariID = c.CariID
                        WHERE sh.HareketYonu = N'ÇIKIŞ' AND sh.DepoID = {seciliDepoId}
                          AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                        GROUP BY c.CariID, ISNULL(c.AdSoyad, N'Cari Belirtilmemiş'), s.StokID, s.StokKodu, s.StokAdi, s.Birim
                        ORDER BY [Toplam Satış Tutarı (TL)] DESC";

                // Ranks active cards with positive stock into ABC classes. GenelToplamDeger uses
                // SUM … OVER () so every row carries the grand total of sale values. A card
                // holding at least 5% is A, at least 1% is B, else C; with a zero grand total
                // every card is C with share 0. Example: a total of 10000 and a card worth 600
                // give 6.00% and class A, while one worth 80 gives 0.80% and class C.
                if (seciliRapor == RAP_STOK_ABC_ANALIZI) return STOK_BAKIYE_CTE + @",
                        StokDeger AS (
                            SELECT StokID, StokKodu, StokAdi, Kategori, Birim, MevcutStok, AlisFiyati, SatisFiyati,
                                   (CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS SatisDegeri,
                                   SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) OVER () AS GenelToplamDeger
                            FROM StokBakiye
                            WHERE AktifMi = 1 AND MevcutStok > 0
                        )
                        SELECT StokID, StokKodu AS [Stok Kodu], StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok], SatisFiyati AS [Satış Fiyatı],
                               SatisDegeri AS [Envanter Satış Değeri (TL)],
                               CASE WHEN GenelToplamDeger > 0 THEN ROUND((SatisDegeri / GenelToplamDeger) * 100, 2) ELSE 0 END AS [Envanter Payı (%)],
                               CASE WHEN GenelToplamDeger > 0 AND (SatisDegeri / GenelToplamDeger) >= 0.05 THEN N'A Sınıfı (Yüksek Değer)'
                                    WHEN GenelToplamDeger > 0 AND (SatisDegeri / GenelToplamDeger) >= 0.01 THEN N'B Sınıfı (Orta Değer)'
                                    ELSE N'C Sınıfı (Standart)' END AS [ABC Sınıfı]
                        FROM StokDeger
                        ORDER BY SatisDegeri DESC";

                // Lists active cards with positive stock and no exit in the selected depot between
                // s and en. The last exit date shown is not bounded by the period, so it can fall
                // before s. Rows are ordered by stock value at sale price.
                if (seciliRapor == RAP_HAREKETSIZ_STOK) return $@"
                        {STOK_BAKIYE_CTE}
                        SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.Barkod, v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                               v.MevcutStok AS [Mevcut Stok], v.SatisFiyati AS [Satış Fiyatı],
                               (v.MevcutStok * v.SatisFiyati) AS [Stok Değeri (TL)],
                               (SELECT MAX(sh.Tarih) FROM dbo.StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ') AS [Son Çıkış Tarihi]
                        FROM StokBakiye v
                        WHERE v.AktifMi = 1 AND v.MevcutStok > 0
                          AND NOT EXISTS (
                              SELECT 1 FROM dbo.StokHareketleri sh
                              WHERE sh.StokID = v.StokID AND sh.DepoID = {seciliDepoId} AND sh.HareketYonu = N'ÇIKIŞ'
                                AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                          )
                        ORDER BY [Stok Değeri (TL)] DESC";

                // Totals movements per month for the selected depot and period. FORMAT yields
                // zero-padded yyyy-MM text, so sorting that text descending puts the newest month
                // first. The same expression is repeated in GROUP BY.
                if (seciliRapor == RAP_AYLIK_STOK_TREND) return $@"
                        SELECT FORMAT(sh.Tarih, 'yyyy-MM') AS [Dönem (Yıl-Ay)],
                               COUNT(sh.HareketID) AS [Hareket Sayısı],
                               SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END) AS [Toplam Giriş Miktarı],
                               SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END) AS [Toplam Çıkış Miktarı],
                               SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.ToplamTutar ELSE 0 END) AS [Giriş Tutarı (TL)],
                               SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.ToplamTutar ELSE 0 END) AS [Çıkış Tutarı (TL)]
                        FROM dbo.StokHareketleri sh
                        WHERE sh.DepoID = {seciliDepoId} AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                        GROUP BY FORMAT(sh.Tarih, 'yyyy-MM')
                        ORDER BY [Dönem (Yıl-Ay)] DESC";

                // SatisHizi sums all exits in the selected depot over the last 30 days; SonGiris
                // takes each product's latest entry from a non-Kasa account in any depot. The
                // suggestion takes the shortfall when it covers 30-day sales minus positive stock,
                // else that gap plus any negative stock, else absolute stock plus the critical
                // limit or 10. Example: stock 4, critical 10 and sales 20 give shortfall 6 and gap
                // 16, so 16 is proposed; stock, critical and sales all 0 give 10. Every active
                // card without movements in the depot has stock 0 and qualifies.
                if (seciliRapor == RAP_OTOMATIK_SIPARIS_IHTIYAC) return $@"
                        {STOK_BAKIYE_CTE},
                        SatisHizi AS (
                            SELECT sh.StokID,
                                   SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' AND sh.Tarih >= DATEADD(DAY, -30, GETDATE()) THEN sh.Miktar ELSE 0 END) AS Son30GunSatis
                            FROM dbo.StokHareketleri sh
                            WHERE sh.DepoID = {seciliDepoId}
                            GROUP BY sh.StokID
                        ),
                        SonGiris AS (
                            SELECT sh.StokID, c.AdSoyad AS TedarikciAdi, sh.Tarih AS SonAlisTarihi,
                                   ROW_NUMBER() OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih DESC, sh.HareketID DESC) AS rn
                            FROM dbo.StokHareketleri sh
                            INNER JOIN dbo.Cariler c ON sh.CariID = c.CariID
                            WHERE sh.HareketYonu = N'GİRİŞ' AND sh.CariID IS NOT NULL AND c.CariTipi <> N'Kasa'
                        ),
                        Hesap AS (
                            SELECT v.StokID, v.StokKodu, v.Barkod, v.StokAdi, v.Kategori, v.Birim,
                                   v.MevcutStok, v.KritikStok,
                                   ISNULL(sh.Son30GunSatis, 0) AS Son30GunSatis,
                                   v.AlisFiyati,
                                   ISNULL(sg.TedarikciAdi, N'-') AS SonTedarikciAdi,
                                   sg.SonAlisTarihi,
                                   CASE WHEN v.KritikStok > v.MevcutStok THEN (v.KritikStok - v.MevcutStok)
                                        WHEN v.MevcutStok < 0 THEN ABS(v.MevcutStok)
                                        ELSE 0 END AS EksikMiktar
                            FROM StokBakiye v
                            LEFT JOIN SatisHizi sh ON v.StokID = sh.StokID
                            LEFT JOIN SonGiris sg ON v.StokID = sg.StokID AND sg.rn = 1
                            WHERE v.AktifMi = 1
                        )
                        SELECT StokID,
                               CASE WHEN MevcutStok <= 0 THEN N'Stok Tükendi / Ekside'
                                    WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN N'Kritik Seviye Altında'
                                    ELSE N'Hızlı Tüketim (Stok Yetersiz)' END AS [Aciliyet Durumu],
                               StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok], KritikStok AS [Kritik Stok Sınırı],
                               Son30GunSatis AS [Son 30 Gün Satış],
                               EksikMiktar AS [Net Açık Miktar],
                               CASE WHEN EksikMiktar >= (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AND EksikMiktar > 0 THEN EksikMiktar
                                    WHEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) > 0 THEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) + CASE WHEN MevcutStok < 0 THEN ABS(MevcutStok) ELSE 0 END
                                    ELSE ABS(MevcutStok) + CASE WHEN KritikStok > 0 THEN KritikStok ELSE 10 END END AS [Önerilen Sipariş Miktarı],
                               AlisFiyati AS [Birim Alış Fiyatı],
                               (CASE WHEN EksikMiktar >= (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AND EksikMiktar > 0 THEN EksikMiktar
                                     WHEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) > 0 THEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) + CASE WHEN MevcutStok < 0 THEN ABS(MevcutStok) ELSE 0 END
                                     ELSE ABS(MevcutStok) + CASE WHEN KritikStok > 0 THEN KritikStok ELSE 10 END END) * AlisFiyati AS [Tahmini Tedarik Maliyeti (TL)],
                               SonTedarikciAdi AS [Son Alınan Tedarikçi],
                               SonAlisTarihi AS [Son Alış Tarihi]
                        FROM Hesap
                        WHERE MevcutStok <= 0 OR (KritikStok > 0 AND MevcutStok <= KritikStok) OR (Son30GunSatis > MevcutStok AND Son30GunSatis > 0)
                        ORDER BY CASE WHEN MevcutStok <= 0 THEN 0 WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN 1 ELSE 2 END, MevcutStok ASC";

                // Computes the margin per active card as (sale − purchase) / purchase × 100; for
                // example, purchase 80 and sale 100 give 25.00. It is 0 when there is no purchase
                // price. The status checks a missing purchase price first, then a sale price below
                // cost, then equal prices.
                if (seciliRapor == RAP_FIYAT_MARJ_LISTESI) return STOK_BAKIYE_CTE + @"
                        SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                               MevcutStok AS [Mevcut Stok],
                               AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı], KdvOrani AS [KDV %],
                               (SatisFiyati - AlisFiyati) AS [Birim Brüt Kâr (TL)],
                               CASE WHEN AlisFiyati > 0 THEN ROUND(((SatisFiyati - AlisFiyati) / AlisFiyati) * 100, 2) ELSE 0 END AS [Kâr Marjı (%)],
                               CASE WHEN AlisFiyati <= 0 THEN N'⚠ Alış Fiyatı Girilmemiş'
                                    WHEN SatisFiyati < AlisFiyati THEN N'❗ Zararına Satış Fiyatı'
                                    WHEN SatisFiyati = AlisFiyati THEN N'Başabaş Fiyat'
                                    ELSE N'Normal' END AS [Fiyat Durumu]
                        FROM StokBakiye
                        WHERE AktifMi = 1
                        ORDER BY [Birim Brüt Kâr (TL)] DESC";

                // Lists passive cards or cards on the red list, in any stock state. StokBakiye is
                // joined back to Stoklar to read KirmiziListe. The label checks both conditions
                // first, then red list alone, and otherwise a passive card.
                if (seciliRapor == RAP_KIRMIZI_PASIF_STOKLAR) return $@"
                        {STOK_BAKIYE_CTE}
                        SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.Barkod, v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                               v.MevcutStok AS [Mevcut Stok], v.AlisFiyati AS [Alış Fiyatı], v.SatisFiyati AS [Satış Fiyatı],
                               CASE WHEN ISNULL(s.KirmiziListe, 0) = 1 AND v.AktifMi = 0 THEN N'Kırmızı Liste + Pasif'
                                    WHEN ISNULL(s.KirmiziListe, 0) = 1 THEN N'Kırmızı Liste'
                                    ELSE N'Pasif Ürün' END AS [Durum]
                        FROM StokBakiye v
                        INNER JOIN dbo.Stoklar s ON v.StokID = s.StokID
                        WHERE v.AktifMi = 0 OR ISNULL(s.KirmiziListe, 0) = 1
                        ORDER BY v.StokAdi ASC";

                // Computes gross profit per product from the selected depot's exits in the period,
                // leaving out only the two operation types named exactly; NOT IN compares whole
                // values rather than the text patterns used elsewhere. Profit is each exit's
                // amount minus quantity times the current card purchase price. Example: 10 units
                // sold for 500 in total at a purchase price of 35 give cost 350 and profit 150.
                // MAX over AlisFiyati returns the card's single price within each StokID group.
                if (seciliRapor == RAP_URUN_KARLILIK) return $@"
                        SELECT s.StokID, s.StokAdi AS [Ürün Adı],
                               SUM(sh.Miktar) AS [Satılan Adet],
                               AVG(sh.BirimFiyat) AS [Ort. Satış Fiyatı],
                               ISNULL(MAX(s.AlisFiyati), 0) AS [Birim Alış Maliyeti],
                               SUM(sh.ToplamTutar) AS [Toplam Satış Ciro (TL)],
                               SUM(sh.Miktar * ISNULL(s.AlisFiyati, 0)) AS [Toplam Maliyet (TL)],
                               SUM(sh.ToplamTutar - (sh.Miktar * ISNULL(s.AlisFiyati, 0))) AS [Brüt Kâr (TL)]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        WHERE sh.DepoID = {seciliDepoId}
                          AND sh.HareketYonu = N'ÇIKIŞ'
                          AND sh.HareketTuru NOT IN (N'Depo Transferi', N'Sayım Eksiği')
                          AND CAST(sh.Tarih AS DATE) >= '{s}' AND CAST(sh.Tarih AS DATE) <= '{en}'
                        GROUP BY s.StokID, s.StokAdi
                        ORDER BY [Brüt Kâr (TL)] DESC";
            }

            // Reached when no report key matched, or when a depot-only report was requested with
            // no depot selected.
            return "";
        }
    }
}
