/*
 * Runs SQL text against the database, either typed by the user or picked from a template, and
 * shows what comes back. The designer part builds the editor, the template combo, the result grid
 * and the message pane, and wires F5, the run button, the combo and the export button to the
 * handlers here. SorguCalistir takes the selection or the whole editor text and asks for
 * confirmation on destructive keywords. It then splits the text on GO lines, runs each batch in
 * turn on one connection, and shows the last result set in the grid or a completion message.
 * BtnExcel_Click saves whatever the grid currently holds to an xlsx file.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmSqlScriptCalistir : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// InitializeComponent builds every control and subscribes the handlers below, so it must
        /// run before the form is shown.
        /// </summary>
        public frmSqlScriptCalistir()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because the designer sets KeyPreview, the form sees F5 before the focused editor does,
        /// so the query runs whichever control has focus.
        /// </summary>
        private void FrmSqlScriptCalistir_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                SorguCalistir();
                // Marking the key handled keeps F5 from also reaching the focused control.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the whole editor text with the chosen template and discards anything typed;
        /// nothing runs until the user presses F5 or the run button.
        /// </summary>
        private void CmbSablonlar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder entry and has no case, so choosing it leaves the editor
            // text as it is. The indices follow the order of the items added in the designer, so
            // inserting an item there shifts every case here.
            switch (cmbSablonlar.SelectedIndex)
            {
                case 1:
                    // REPLACE rewrites every occurrence inside each matching description, e.g.
                    // 'ESKI_URUN A, ESKI_URUN B' becomes 'YENI_URUN A, YENI_URUN B'; the LIKE
                    // filter only limits which rows are touched.
                    txtSql.Text = "-- Belirli bir ürün adını veya metni Cari Hareketler açıklamasında toplu değiştir\r\n-- Örnek: 'ESKI_URUN' -> 'YENI_URUN'\r\nUPDATE CariHareketler \r\nSET Aciklama = REPLACE(Aciklama, 'ESKI_URUN', 'YENI_URUN')\r\nWHERE Aciklama LIKE '%ESKI_URUN%';\r\n";
                    break;
                case 2:
                    // Unlike template 1, this matches the whole column value exactly, so names
                    // that merely contain the old text stay unchanged.
                    txtSql.Text = "-- Fiş kalemlerindeki ürün adını toplu değiştir\r\nUPDATE FisKalemleri \r\nSET UrunAdi = 'YENI_URUN'\r\nWHERE UrunAdi = 'ESKI_URUN';\r\n";
                    break;
                case 3:
                    // The same exact-match rename as template 2, applied to stock cards instead of
                    // receipt lines.
                    txtSql.Text = "-- Stok kartı adını değiştir\r\nUPDATE Stoklar \r\nSET StokAdi = 'YENI_URUN'\r\nWHERE StokAdi = 'ESKI_URUN';\r\n";
                    break;
                case 4:
                    // Returns the 50 rows of Cariler with the highest Bakiye, largest first.
                    txtSql.Text = "-- Bakiyesi olan ilk 50 cariyi listele\r\nSELECT TOP 50 CariID, CariKodu, AdSoyad, Telefon, Bakiye, BorcToplam, AlacakToplam \r\nFROM Cariler \r\nORDER BY Bakiye DESC;\r\n";
                    break;
                case 5:
                    // Ties on Tarih are broken by HareketID, so records with the same timestamp
                    // still come out newest-first in a fixed order.
                    txtSql.Text = "-- Son 50 cari hareket kaydı\r\nSELECT TOP 50 HareketID, Tarih, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, KalanTeslimMiktar, TeslimAciklama\r\nFROM CariHareketler \r\nORDER BY Tarih DESC, HareketID DESC;\r\n";
                    break;
                case 6:
                    // index_id 0 is a heap and 1 is a clustered index; keeping only those reads
                    // each table's row count from its base structure instead of once per
                    // nonclustered index, and sys.partitions counts are approximate.
                    txtSql.Text = "-- Veritabanındaki tablolar ve yaklaşık kayıt sayıları\r\nSELECT t.name AS [TabloAdi], p.rows AS [KayitSayisi]\r\nFROM sys.tables t\r\nINNER JOIN sys.partitions p ON t.object_id = p.object_id\r\nWHERE p.index_id IN (0, 1)\r\nORDER BY p.rows DESC;\r\n";
                    break;
                case 7:
                    // The second LIKE puts % wildcards where the Turkish letters are, so
                    // descriptions whose special characters were stored differently still match.
                    // The ISNULL chain treats a missing remaining quantity as Miktar and a missing
                    // Miktar as 1, so a record with both NULL is still listed as pending.
                    txtSql.Text = "-- Yükleme noktasında bekleyen cari hareketleri\r\nSELECT HareketID, CariID, Tarih, Aciklama, Miktar, KalanTeslimMiktar, TeslimAciklama \r\nFROM CariHareketler \r\nWHERE (Aciklama LIKE '%Yükleme Noktasına Gönderildi%' OR Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%')\r\n  AND ISNULL(KalanTeslimMiktar, ISNULL(Miktar, 1)) > 0\r\nORDER BY HareketID DESC;\r\n";
                    break;
                case 8:
                    // COLLATE Turkish_CI_AS makes UPPER follow Turkish casing, so 'i' becomes 'İ'
                    // and 'ı' becomes 'I'. There is no WHERE, so every account row is rewritten;
                    // the trailing SELECT is the last result set and is therefore what the grid
                    // shows afterward.
                    txtSql.Text = "-- BÜTÜN CARİLERDEKİ METİN ALANLARINI (Ad Soyad, İl, İlçe, Adres, Vergi Dairesi, Yetkili, Notlar) TÜRKÇE BÜYÜK HARFE ÇEVİRİR\r\nUPDATE Cariler\r\nSET \r\n    CariKodu     = UPPER(CariKodu COLLATE Turkish_CI_AS),\r\n    AdSoyad      = UPPER(AdSoyad COLLATE Turkish_CI_AS),\r\n    Il           = UPPER(Il COLLATE Turkish_CI_AS),\r\n    Ilce         = UPPER(Ilce COLLATE Turkish_CI_AS),\r\n    Adres        = UPPER(Adres COLLATE Turkish_CI_AS),\r\n    VergiDairesi = UPPER(VergiDairesi COLLATE Turkish_CI_AS),\r\n    Yetkili      = UPPER(Yetkili COLLATE Turkish_CI_AS),\r\n    Aciklama     = UPPER(Aciklama COLLATE Turkish_CI_AS),\r\n    Not1         = UPPER(Not1 COLLATE Turkish_CI_AS),\r\n    Not2         = UPPER(Not2 COLLATE Turkish_CI_AS),\r\n    Not3         = UPPER(Not3 COLLATE Turkish_CI_AS),\r\n    Not4         = UPPER(Not4 COLLATE Turkish_CI_AS),\r\n    Not5         = UPPER(Not5 COLLATE Turkish_CI_AS);\r\n\r\nSELECT CariID, CariKodu, AdSoyad, Il, Ilce, Adres, VergiDairesi, Yetkili FROM Cariler ORDER BY CariID DESC;\r\n";
                    break;
                case 9:
                    // Only rows with at least one of the two columns filled are updated, and the
                    // check query uses the same filter, so it lists exactly those rows.
                    txtSql.Text = "-- SADECE CARİLERDEKİ İL VE İLÇE ALANLARINI TÜRKÇE BÜYÜK HARFE ÇEVİRİR\r\nUPDATE Cariler\r\nSET \r\n    Il   = UPPER(Il COLLATE Turkish_CI_AS),\r\n    Ilce = UPPER(Ilce COLLATE Turkish_CI_AS)\r\nWHERE Il IS NOT NULL OR Ilce IS NOT NULL;\r\n\r\nSELECT CariID, AdSoyad, Il, Ilce FROM Cariler WHERE Il IS NOT NULL OR Ilce IS NOT NULL ORDER BY CariID DESC;\r\n";
                    break;
                case 10:
                    // Besides every stock row, this also uppercases FisKalemleri.UrunAdi; the
                    // closing SELECT of Stoklar is what lands in the grid.
                    txtSql.Text = "-- BÜTÜN STOKLARDAKİ METİN ALANLARINI (Stok Adı, Stok Kodu, Kategori, Birim, Notlar) TÜRKÇE BÜYÜK HARFE ÇEVİRİR\r\nUPDATE Stoklar\r\nSET \r\n    StokKodu = UPPER(StokKodu COLLATE Turkish_CI_AS),\r\n    Barkod   = UPPER(Barkod COLLATE Turkish_CI_AS),\r\n    StokAdi  = UPPER(StokAdi COLLATE Turkish_CI_AS),\r\n    Kategori = UPPER(Kategori COLLATE Turkish_CI_AS),\r\n    Birim    = UPPER(Birim COLLATE Turkish_CI_AS),\r\n    Notlar   = UPPER(Notlar COLLATE Turkish_CI_AS);\r\n\r\n-- Fiş kalemlerindeki ürün adlarını da büyük harfe çevir\r\nUPDATE FisKalemleri\r\nSET UrunAdi = UPPER(UrunAdi COLLATE Turkish_CI_AS)\r\nWHERE UrunAdi IS NOT NULL;\r\n\r\nSELECT StokID, StokKodu, StokAdi, Kategori, Birim, Notlar FROM Stoklar ORDER BY StokID DESC;\r\n";
                    break;
                case 11:
                    // Combines templates 8 and 10 with no SELECT, so no result set comes back and
                    // the run ends on the messages tab with the completion text.
                    txtSql.Text = "-- HEM CARİLERİ HEM STOKLARI TEK SEFERDE TÜRKÇE BÜYÜK HARFE ÇEVİRİR (i -> İ, ı -> I)\r\n-- 1. Cariler Tablosu\r\nUPDATE Cariler\r\nSET \r\n    CariKodu     = UPPER(CariKodu COLLATE Turkish_CI_AS),\r\n    AdSoyad      = UPPER(AdSoyad COLLATE Turkish_CI_AS),\r\n    Il           = UPPER(Il COLLATE Turkish_CI_AS),\r\n    Ilce         = UPPER(Ilce COLLATE Turkish_CI_AS),\r\n    Adres        = UPPER(Adres COLLATE Turkish_CI_AS),\r\n    VergiDairesi = UPPER(VergiDairesi COLLATE Turkish_CI_AS),\r\n    Yetkili      = UPPER(Yetkili COLLATE Turkish_CI_AS),\r\n    Aciklama     = UPPER(Aciklama COLLATE Turkish_CI_AS),\r\n    Not1         = UPPER(Not1 COLLATE Turkish_CI_AS),\r\n    Not2         = UPPER(Not2 COLLATE Turkish_CI_AS),\r\n    Not3         = UPPER(Not3 COLLATE Turkish_CI_AS),\r\n    Not4         = UPPER(Not4 COLLATE Turkish_CI_AS),\r\n    Not5         = UPPER(Not5 COLLATE Turkish_CI_AS);\r\n\r\n-- 2. Stoklar Tablosu\r\nUPDATE Stoklar\r\nSET \r\n    StokKodu = UPPER(StokKodu COLLATE Turkish_CI_AS),\r\n    Barkod   = UPPER(Barkod COLLATE Turkish_CI_AS),\r\n    StokAdi  = UPPER(StokAdi COLLATE Turkish_CI_AS),\r\n    Kategori = UPPER(Kategori COLLATE Turkish_CI_AS),\r\n    Birim    = UPPER(Birim COLLATE Turkish_CI_AS),\r\n    Notlar   = UPPER(Notlar COLLATE Turkish_CI_AS);\r\n\r\n-- 3. Fiş Kalemleri Ürün Adları\r\nUPDATE FisKalemleri\r\nSET UrunAdi = UPPER(UrunAdi COLLATE Turkish_CI_AS)\r\nWHERE UrunAdi IS NOT NULL;\r\n";
                    break;
                case 12:
                    // The SQLite flag picks a dialect: the same read-only preview is written once
                    // in SQLite syntax and once in T-SQL.
                    if (DatabaseHelper.IsSqlite)
                    {
                        // In the SQLite version, '||' concatenation and COALESCE take the place of
                        // + and ISNULL, and the delivery total is a correlated subquery instead of
                        // OUTER APPLY. It only reads, and it does not compare the stored remaining
                        // quantity with the log total.
                        txtSql.Text = "-- =========================================================================\r\n-- YOL 1 GEÇİŞ ÖN İZLEME VE TUTARLILIK KONTROLÜ (SQLite DENEME SÜRÜMÜ - SALT OKUNUR)\r\n-- Açık bekleyen eski HRK yükleme kayıtlarını listeler, veri değiştirmez.\r\n-- =========================================================================\r\nSELECT\r\n    h.HareketID,\r\n    'HRK-' || CAST(h.HareketID AS TEXT) AS EmirNo,\r\n    c.AdSoyad AS CariAdi,\r\n    h.Tarih,\r\n    h.Aciklama,\r\n    COALESCE(h.Miktar, 0) AS HareketMiktari,\r\n    h.KalanTeslimMiktar AS KayitliKalan,\r\n    COALESCE((\r\n        SELECT SUM(COALESCE(th.TeslimMiktar, 0))\r\n        FROM TeslimatHareketleri th\r\n        WHERE th.HareketID = h.HareketID\r\n          AND th.TeslimMiktar > 0\r\n          AND COALESCE(th.IslemTuru, '') NOT LIKE '%İptal%'\r\n          AND COALESCE(th.IslemTuru, '') NOT LIKE '%Geri Al%'\r\n    ), 0) AS TeslimatLogToplami,\r\n    CASE\r\n        WHEN EXISTS (SELECT 1 FROM YuklemeEmriKalemleri k WHERE k.CariHareketID = h.HareketID AND k.Durum <> 'Iptal')\r\n            THEN 'ZATEN YOL 1 SİSTEMİNDE'\r\n        WHEN COALESCE(h.Miktar, 0) <= 0\r\n            THEN 'ATLANACAK (Miktar <= 0)'\r\n        ELSE 'YOL 1 GEÇİŞİNE HAZIR / BEKLİYOR'\r\n    END AS GecisDurumu\r\nFROM CariHareketler h\r\nLEFT JOIN Cariler c ON c.CariID = h.CariID\r\nWHERE (h.FisKalemID IS NULL OR h.FisKalemID = 0)\r\n  AND h.CariID IS NOT NULL AND h.CariID > 0\r\n  AND (\r\n        EXISTS (SELECT 1 FROM YuklemeEmriKalemleri k2 WHERE k2.CariHareketID = h.HareketID AND k2.Durum <> 'Iptal')\r\n        OR (\r\n            (\r\n                h.Aciklama LIKE '%Yükleme Noktasına Gönderildi%' OR h.Aciklama LIKE '%Yukleme Noktasina Gonderildi%'\r\n                OR COALESCE(h.TeslimAciklama, '') LIKE '%Yükleme%' OR COALESCE(h.TeslimAciklama, '') LIKE '%Yukleme%'\r\n            )\r\n            AND COALESCE(h.KalanTeslimMiktar, COALESCE(h.Miktar, 1)) > 0\r\n        )\r\n      )\r\n  AND COALESCE(h.TeslimAciklama, '') NOT LIKE '%Iptal%'\r\n  AND COALESCE(h.TeslimAciklama, '') NOT LIKE '%İptal%'\r\nORDER BY h.Tarih DESC, h.HareketID DESC;";
                    }
                    else
                    {
                        // A T-SQL preview that changes nothing; if either target table is missing
                        // it returns one warning row and stops. The CASE is checked top to bottom:
                        // already migrated, then zero quantity, then logs exceeding the quantity,
                        // then a stored remaining quantity that differs from Miktar minus logged
                        // deliveries by more than 0.001. Example: Miktar 10, logged 4 and stored
                        // remaining 5 give an expected 6, a difference of 1, so the row is flagged
                        // inconsistent.
                        txtSql.Text = "-- =========================================================================\r\n-- YOL 1 GEÇİŞ ÖN İZLEME VE TUTARLILIK KONTROLÜ (SADECE OKUR - VERİ DEĞİŞTİRMEZ)\r\n-- Açık bekleyen eski HRK yükleme kayıtlarını listeler, TeslimatHareketleri\r\n-- toplamı ile KalanTeslimMiktar arasında fark varsa geçmeden önce raporlar.\r\n-- =========================================================================\r\nIF OBJECT_ID('dbo.YuklemeEmirleri', 'U') IS NULL OR OBJECT_ID('dbo.YuklemeEmriKalemleri', 'U') IS NULL\r\nBEGIN\r\n    SELECT N'UYARI: Yol 1 tabloları henüz oluşturulmamış. Önce güncel VELRELOR sürümünü bir kez açınız.' AS [Bilgi];\r\n    RETURN;\r\nEND;\r\n\r\nSELECT\r\n    h.HareketID,\r\n    'HRK-' + CAST(h.HareketID AS VARCHAR(20)) AS [EmirNo],\r\n    c.AdSoyad AS [CariAdi],\r\n    h.Tarih,\r\n    h.Aciklama,\r\n    ISNULL(h.Miktar, 0) AS [HareketMiktari],\r\n    h.KalanTeslimMiktar AS [KayitliKalan],\r\n    ISNULL(t.LogTeslim, 0) AS [TeslimatLogToplami],\r\n    CASE\r\n        WHEN EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri k WHERE k.CariHareketID = h.HareketID AND k.Durum <> N'Iptal')\r\n            THEN N'ZATEN YOL 1 SİSTEMİNDE'\r\n        WHEN ISNULL(h.Miktar, 0) <= 0\r\n            THEN N'ATLANACAK (Miktar <= 0)'\r\n        WHEN ISNULL(t.LogTeslim, 0) > ISNULL(h.Miktar, 0)\r\n            THEN N'DİKKAT: Teslimat Logu Hareket Miktarından Büyük (Atlanacak)!'\r\n        WHEN ISNULL(t.LogSayisi, 0) > 0 AND h.KalanTeslimMiktar IS NOT NULL AND ABS(h.KalanTeslimMiktar - (ISNULL(h.Miktar, 0) - ISNULL(t.LogTeslim, 0))) > 0.001\r\n            THEN N'TUTARSIZ KALAN (Yol 1 Geçişi Log Toplamına Göre Düzeltecek)'\r\n        ELSE N'YOL 1 GEÇİŞİNE HAZIR'\r\n    END AS [GecisDurumu]\r\nFROM dbo.CariHareketler h\r\nLEFT JOIN dbo.Cariler c ON c.CariID = h.CariID\r\nOUTER APPLY (\r\n    SELECT\r\n        COUNT(*) AS LogSayisi,\r\n        SUM(ISNULL(th.TeslimMiktar, 0)) AS LogTeslim\r\n    FROM dbo.TeslimatHareketleri th\r\n    WHERE th.HareketID = h.HareketID\r\n      AND th.TeslimMiktar > 0\r\n      AND ISNULL(th.IslemTuru, N'') NOT LIKE N'%İptal%'\r\n      AND ISNULL(th.IslemTuru, N'') NOT LIKE N'%Geri Al%'\r\n) t\r\nWHERE (h.FisKalemID IS NULL OR h.FisKalemID = 0)\r\n  AND h.CariID IS NOT NULL AND h.CariID > 0\r\n  AND ISNULL(c.AdSoyad, N'') NOT IN (N'.NAKİT SATIŞLAR', N'PERAKENDE SATIŞ')\r\n  AND (\r\n        EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri k2 WHERE k2.CariHareketID = h.HareketID AND k2.Durum <> N'Iptal')\r\n        OR (\r\n            (\r\n                h.Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR h.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%'\r\n                OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Yükleme%' OR ISNULL(h.TeslimAciklama, N'') LIKE '%Yukleme%'\r\n                OR (h.KalanTeslimMiktar IS NOT NULL AND h.KalanTeslimMiktar > 0 AND (ISNULL(h.TeslimAciklama, N'') LIKE N'%Kalan%' OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Teslim%'))\r\n            )\r\n            AND ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1)) > 0\r\n        )\r\n      )\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%MOBIL-%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%(Saha)%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Fiş No:%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Fis No:%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Tahsil%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Ödeme%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Transfer%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Sayım%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Sayim%'\r\n  AND ISNULL(h.TeslimAciklama, N'') NOT LIKE N'%Iptal%'\r\n  AND ISNULL(h.TeslimAciklama, N'') NOT LIKE N'%İptal%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Iptal%'\r\n  AND ISNULL(h.Aciklama, N'') NOT LIKE N'%İptal%'\r\nORDER BY h.Tarih DESC, h.HareketID DESC;\r\n";
                    }
                    break;
                case 13:
                    // The dialect is chosen again here; only the T-SQL branch moves data.
                    if (DatabaseHelper.IsSqlite)
                    {
                        // On SQLite this only counts active load orders and non-cancelled order
                        // lines, and changes nothing.
                        txtSql.Text = "-- =========================================================================\r\n-- BİLGİ: Bu Deneme (SQLite) sürümünde Yol 1 tabloları uygulama açılışında\r\n-- otomatik oluşturulur ve Çift Okuma (Dual-Read) ile eski/yeni tüm kayıtlar görünür.\r\n-- Tam Yol 1 veri göçü T-SQL scripti (Şablon 13) müşteri SQL Server kurulumu içindir.\r\n-- =========================================================================\r\nSELECT\r\n    (SELECT COUNT(*) FROM YuklemeEmirleri WHERE Durum IN ('Bekliyor', 'KismiTeslim')) AS AktifYol1EmriSayisi,\r\n    (SELECT COUNT(*) FROM YuklemeEmriKalemleri WHERE Durum <> 'Iptal') AS ToplamYol1KalemSayisi,\r\n    'Deneme SQLite Yol 1 Aktif' AS Durum;";
                    }
                    else
                    {
                        // XACT_ABORT plus one transaction means any error rolls back every insert
                        // and update, and the CATCH frees the cursor and re-raises the error,
                        // which surfaces as a SqlException below. NOT EXISTS skips records already
                        // linked to a non-cancelled line, so a rerun adds nothing for them.
                        // Delivered comes from the logs if any exist, otherwise Miktar minus the
                        // stored remaining. Example: Miktar 10, no logs, remaining 3 gives
                        // delivered 7, remaining 3, status KismiTeslim; rows left with 0 remaining
                        // are neither moved nor counted.
                        txtSql.Text = "-- =========================================================================\r\n-- YOL 1 GÜVENLİ VERİ GEÇİŞ SCRİPTİ (MÜŞTERİ VERİSİNE ZARAR VERMEZ)\r\n-- 1) ÇALIŞTIRMADAN ÖNCE 'Yedekle / Geri Yükle' ekranından .bak YEDEĞİ ALINIZ.\r\n-- 2) Tutar, Borç, Alacak, Miktar, Stok ve Cari Bakiyelerine KESİNLİKLE DOKUNMAZ.\r\n-- 3) Sadece açık bekleyen eski HRK kayıtlarını YuklemeEmirleri / Kalemleri'ne taşır.\r\n-- 4) Tekrar çalıştırılsa bile mükerrer kayıt oluşturmaz; hatada tamamen ROLLBACK yapar.\r\n-- =========================================================================\r\nSET NOCOUNT ON;\r\nSET XACT_ABORT ON;\r\n\r\nIF OBJECT_ID('dbo.YuklemeEmirleri', 'U') IS NULL OR OBJECT_ID('dbo.YuklemeEmriKalemleri', 'U') IS NULL\r\nBEGIN\r\n    RAISERROR(N'Yol 1 tabloları bulunamadı. Lütfen önce güncel VELRELOR programını bir kez açıp tekrar deneyiniz.', 16, 1);\r\n    RETURN;\r\nEND;\r\n\r\nDECLARE @Tasinan INT = 0;\r\nDECLARE @AtlananTutarsiz INT = 0;\r\nDECLARE @VarsayilanDepoID INT = (SELECT TOP 1 DepoID FROM dbo.Depolar WHERE AktifMi = 1 ORDER BY VarsayilanMi DESC, DepoID ASC);\r\n\r\nBEGIN TRY\r\n    BEGIN TRANSACTION;\r\n\r\n    DECLARE\r\n        @hid INT, @cid INT, @tar DATETIME, @islemTipi NVARCHAR(50),\r\n        @rawAck NVARCHAR(MAX), @miktar DECIMAL(18,4), @bf DECIMAL(18,4), @kdv DECIMAL(18,2),\r\n        @sid INT, @did INT, @kalanDb DECIMAL(18,4),\r\n        @logSayisi INT, @logTeslim DECIMAL(18,4),\r\n        @teslim DECIMAL(18,4), @kalan DECIMAL(18,4),\r\n        @temizUrun NVARCHAR(250), @emirDurum NVARCHAR(50),\r\n        @newEmirId INT, @newKalemId INT, @pos INT;\r\n\r\n    DECLARE curYol1 CURSOR LOCAL FAST_FORWARD FOR\r\n    SELECT\r\n        h.HareketID, h.CariID, h.Tarih, ISNULL(h.IslemTipi, N'Borç'),\r\n        ISNULL(h.Aciklama, N''), ISNULL(h.Miktar, 0),\r\n        CASE\r\n            WHEN ISNULL(h.BirimFiyat, 0) > 0 THEN h.BirimFiyat\r\n            WHEN ISNULL(h.Miktar, 0) > 0 AND ISNULL(h.Tutar, 0) > 0 THEN h.Tutar / h.Miktar\r\n            ELSE 0\r\n        END,\r\n        ISNULL(h.KdvOrani, 0),\r\n        h.StokID, h.DepoID, h.KalanTeslimMiktar\r\n    FROM dbo.CariHareketler h\r\n    LEFT JOIN dbo.Cariler c ON c.CariID = h.CariID\r\n    WHERE (\r\n            (h.Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' OR h.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%')\r\n            OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Yükleme Noktasına Gönderildi%'\r\n            OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Yükleme Noktası%'\r\n            OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Yukleme Noktasi%'\r\n            OR (h.KalanTeslimMiktar IS NOT NULL AND h.KalanTeslimMiktar > 0 AND (ISNULL(h.TeslimAciklama, N'') LIKE N'%Kalan%' OR ISNULL(h.TeslimAciklama, N'') LIKE N'%Teslim%'))\r\n          )\r\n      AND (h.FisKalemID IS NULL OR h.FisKalemID = 0)\r\n      AND h.CariID IS NOT NULL AND h.CariID > 0\r\n      AND ISNULL(c.AdSoyad, N'') NOT IN (N'.NAKİT SATIŞLAR', N'PERAKENDE SATIŞ')\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%MOBIL-%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%(Saha)%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Fiş No:%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Fis No:%'\r\n      AND ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1)) > 0\r\n      AND ISNULL(h.TeslimAciklama, N'') NOT LIKE N'%Iptal%'\r\n      AND ISNULL(h.TeslimAciklama, N'') NOT LIKE N'%İptal%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Iptal%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%İptal%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Tahsil%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Ödeme%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Transfer%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Sayım%'\r\n      AND ISNULL(h.Aciklama, N'') NOT LIKE N'%Sayim%'\r\n      AND NOT EXISTS (\r\n          SELECT 1 FROM dbo.YuklemeEmriKalemleri kEx\r\n          WHERE kEx.CariHareketID = h.HareketID AND kEx.Durum <> N'Iptal'\r\n      );\r\n\r\n    OPEN curYol1;\r\n    FETCH NEXT FROM curYol1 INTO @hid, @cid, @tar, @islemTipi, @rawAck, @miktar, @bf, @kdv, @sid, @did, @kalanDb;\r\n\r\n    WHILE @@FETCH_STATUS = 0\r\n    BEGIN\r\n        IF @miktar <= 0\r\n        BEGIN\r\n            SET @AtlananTutarsiz += 1;\r\n        END\r\n        ELSE\r\n        BEGIN\r\n            SELECT\r\n                @logSayisi = COUNT(*),\r\n                @logTeslim = ISNULL(SUM(ISNULL(TeslimMiktar, 0)), 0)\r\n            FROM dbo.TeslimatHareketleri\r\n            WHERE HareketID = @hid\r\n              AND TeslimMiktar > 0\r\n              AND ISNULL(IslemTuru, N'') NOT LIKE N'%İptal%'\r\n              AND ISNULL(IslemTuru, N'') NOT LIKE N'%Geri Al%';\r\n\r\n            IF @logSayisi > 0\r\n                SET @teslim = @logTeslim;\r\n            ELSE IF @kalanDb IS NOT NULL AND @miktar > @kalanDb AND @kalanDb >= 0\r\n                SET @teslim = @miktar - @kalanDb;\r\n            ELSE\r\n                SET @teslim = 0;\r\n\r\n            IF @teslim > @miktar\r\n            BEGIN\r\n                SET @AtlananTutarsiz += 1;\r\n            END\r\n            ELSE\r\n            BEGIN\r\n                SET @kalan = @miktar - @teslim;\r\n                IF @kalan > 0\r\n                BEGIN\r\n                    SET @temizUrun = LTRIM(RTRIM(@rawAck));\r\n                    SET @pos = CHARINDEX(N'Yükleme Noktasına Gönderildi', @temizUrun);\r\n                    IF @pos = 0 SET @pos = CHARINDEX(N'YÜKLEME NOKTASINA GÖNDERİLDİ', @temizUrun);\r\n                    IF @pos = 0 SET @pos = CHARINDEX(N'Yukleme Noktasina Gonderildi', @temizUrun);\r\n                    IF @pos > 1 SET @temizUrun = RTRIM(LEFT(@temizUrun, @pos - 1));\r\n                    SET @temizUrun = RTRIM(@temizUrun);\r\n                    WHILE LEN(@temizUrun) > 0 AND RIGHT(@temizUrun, 1) IN (N'-', N',', N'|')\r\n                        SET @temizUrun = RTRIM(LEFT(@temizUrun, LEN(@temizUrun) - 1));\r\n                    SET @temizUrun = LEFT(NULLIF(LTRIM(RTRIM(@temizUrun)), N''), 250);\r\n                    IF @temizUrun IS NULL SET @temizUrun = LEFT(LTRIM(RTRIM(@rawAck)), 250);\r\n\r\n                    IF @did IS NULL OR @did <= 0 SET @did = @VarsayilanDepoID;\r\n                    SET @emirDurum = CASE WHEN @teslim > 0 THEN N'KismiTeslim' ELSE N'Bekliyor' END;\r\n\r\n                    INSERT INTO dbo.YuklemeEmirleri\r\n                        (EmirNo, KaynakTuru, CariID, Tarih, Olusturan, Aciklama, Durum)\r\n                    VALUES\r\n                        ('HRK-' + CAST(@hid AS VARCHAR(20)), N'CariHareket', @cid, @tar, N'Yol1-Gecis', LEFT(@temizUrun + N' (' + @islemTipi + N')', 500), @emirDurum);\r\n                    SET @newEmirId = CAST(SCOPE_IDENTITY() AS INT);\r\n\r\n                    INSERT INTO dbo.YuklemeEmriKalemleri\r\n                        (EmirID, CariHareketID, StokID, DepoID, UrunAdi, Birim, PlanlananMiktar, TeslimEdilenMiktar, KalanMiktar, BirimFiyat, KdvOrani, Durum)\r\n                    VALUES\r\n                        (@newEmirId, @hid, @sid, @did, @temizUrun, N'Adet', @miktar, @teslim, @kalan, @bf, @kdv, @emirDurum);\r\n                    SET @newKalemId = CAST(SCOPE_IDENTITY() AS INT);\r\n\r\n                    UPDATE dbo.TeslimatHareketleri\r\n                    SET EmirID = @newEmirId,\r\n                        EmirKalemID = @newKalemId\r\n                    WHERE HareketID = @hid AND EmirKalemID IS NULL;\r\n\r\n                    UPDATE dbo.CariHareketler\r\n                    SET Aciklama = @temizUrun,\r\n                        DepoID = COALESCE(DepoID, @did),\r\n                        KalanTeslimMiktar = @kalan\r\n                    WHERE HareketID = @hid;\r\n\r\n                    SET @Tasinan += 1;\r\n                END\r\n            END\r\n        END\r\n\r\n        FETCH NEXT FROM curYol1 INTO @hid, @cid, @tar, @islemTipi, @rawAck, @miktar, @bf, @kdv, @sid, @did, @kalanDb;\r\n    END\r\n\r\n    CLOSE curYol1;\r\n    DEALLOCATE curYol1;\r\n\r\n    COMMIT TRANSACTION;\r\n\r\n    SELECT\r\n        @Tasinan AS [Yol1eTasinanKayit],\r\n        @AtlananTutarsiz AS [AtlananTutarsizKayit],\r\n        (SELECT COUNT(*) FROM dbo.YuklemeEmirleri WHERE Durum IN (N'Bekliyor', N'KismiTeslim')) AS [ToplamAktifYol1Emri];\r\nEND TRY\r\nBEGIN CATCH\r\n    IF CURSOR_STATUS('local', 'curYol1') >= -1\r\n    BEGIN\r\n        IF CURSOR_STATUS('local', 'curYol1') >= 0 CLOSE curYol1;\r\n        DEALLOCATE curYol1;\r\n    END\r\n    IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION;\r\n    DECLARE @ErrMsg NVARCHAR(4000) = ERROR_MESSAGE();\r\n    DECLARE @ErrSev INT = ERROR_SEVERITY();\r\n    DECLARE @ErrState INT = ERROR_STATE();\r\n    RAISERROR(@ErrMsg, @ErrSev, @ErrState);\r\nEND CATCH;\r\n";
                    }
                    break;
            }
            // Returning focus to the editor lets the user edit the template's placeholder values
            // right away.
            txtSql.Focus();
        }

        /// <summary>
        /// Runs the current SQL and routes the output: result sets go to the grid, while server
        /// messages, timing and errors go to the messages pane. Nothing here wraps the batches in a
        /// transaction, so batches that finished before a failing one stay applied unless the
        /// script manages its own transaction.
        /// </summary>
        private void SorguCalistir()
        {
            // A non-blank selection wins over the full text, so highlighting one statement runs
            // only that statement; both are trimmed.
            var sorgu = !string.IsNullOrWhiteSpace(txtSql.SelectedText) ? txtSql.SelectedText.Trim() : txtSql.Text.Trim();
            // Whitespace-only input or an empty editor stops here with a warning before any
            // connection is opened.
            if (string.IsNullOrWhiteSpace(sorgu))
            {
                XtraMessageBox.Show("Lütfen çalıştırılacak bir SQL sorgusu giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The checks below are plain substring tests on an invariant-uppercased copy, so the
            // keywords are caught in any letter case, including inside comments and string
            // literals.
            var upperSql = sorgu.ToUpperInvariant();
            // Dropping or truncating takes priority; because of the else-if, a script that also
            // holds an unfiltered DELETE gets only this one prompt.
            if (upperSql.Contains("DROP TABLE") || upperSql.Contains("DROP DATABASE") || upperSql.Contains("TRUNCATE TABLE"))
            {
                // Any answer other than Yes, including closing the dialog, abandons the run.
                if (XtraMessageBox.Show("DİKKAT: Tablo veya veritabanı silme (DROP / TRUNCATE) komutu algılandı!\nBu işlem geri alınamaz. Devam etmek istediğinize emin misiniz?", "Kritik Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (upperSql.StartsWith("DELETE ") && !upperSql.Contains("WHERE"))
            {
                // Reached only when the text begins with "DELETE " and contains no WHERE anywhere;
                // a WHERE in any later statement also suppresses this prompt.
                if (XtraMessageBox.Show("DİKKAT: WHERE filtresi olmadan tüm tabloyu silecek bir DELETE sorgusu çalıştırıyorsunuz!\nDevam etmek istediğinize emin misiniz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The stopwatch starts before the connection opens, so the reported time includes
            // connecting and every batch.
            var sw = Stopwatch.StartNew();
            // Assigning instead of appending clears the previous run's messages, so the pane only
            // shows the current run.
            txtMesajlar.Text = $"[{DateTime.Now:HH:mm:ss}] Sorgu yürütülüyor...\r\n";

            try
            {
                // One connection serves every batch and the log insert, so session state such as
                // temp tables and SET options carries from one GO batch to the next; disposal
                // closes it at the end.
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // With this set to false, errors of severity 11 and above throw SqlException
                    // instead of arriving as info messages, while PRINT output and informational
                    // messages still reach the handler below.
                    conn.FireInfoMessageEventOnUserErrors = false;
                    conn.InfoMessage += (s, ev) =>
                    {
                        // Each server message is appended as it arrives, so PRINT lines show up
                        // between the progress line and the result line.
                        txtMesajlar.AppendText(ev.Message + "\r\n");
                    };

                    // GO komutuna göre satırları böl (SQL Server Management Studio benzeri)
                    var batches = System.Text.RegularExpressions.Regex.Split(sorgu, @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    // Holds the last result set that has columns, across all batches; it stays
                    // null for scripts that return none.
                    DataTable sonucTablo = null;
                    int etkilenenToplam = 0;

                    // The batches come from splitting on lines that hold only GO (in any case,
                    // with surrounding whitespace allowed), because GO separates batches on the
                    // client and is not sent to the server. Example: "SELECT 1\r\nGO\r\nSELECT 2"
                    // yields two batches run in order.
                    foreach (var batch in batches)
                    {
                        var trimBatch = batch.Trim();
                        // Empty pieces, such as text after a final GO, are skipped rather than
                        // sent.
                        if (string.IsNullOrWhiteSpace(trimBatch)) continue;

                        using (var cmd = new SqlCommand(trimBatch, conn))
                        {
                            // Each batch may run up to 180 seconds before the client gives up on
                            // it.
                            cmd.CommandTimeout = 180;
                            using (var adapter = new SqlDataAdapter(cmd))
                            {
                                // Fill executes the batch and adds one DataTable per result set
                                // the server returns.
                                var ds = new DataSet();
                                int rows = adapter.Fill(ds);
                                if (rows > 0) etkilenenToplam += rows;

                                // Later tables overwrite earlier ones, so only the last result set
                                // of the last batch that produced one is shown; for template 8
                                // that is the SELECT after the UPDATE.
                                for (int i = 0; i < ds.Tables.Count; i++)
                                {
                                    // Tables without columns carry no result set and are ignored.
                                    if (ds.Tables[i].Columns.Count > 0)
                                    {
                                        sonucTablo = ds.Tables[i];
                                    }
                                }
                            }
                        }
                    }
                    // Timing stops here, so the reported duration covers execution but not binding
                    // the grid.
                    sw.Stop();

                    if (sonucTablo != null)
                    {
                        gcSonuc.DataSource = sonucTablo;
                        // Columns are regenerated on every run because each query can return a
                        // different schema.
                        gvSonuc.PopulateColumns();
                        gvSonuc.BestFitColumns();
                        if (gvSonuc.Columns.Count > 0)
                        {
                            // A count summary on the first column fills the footer enabled in the
                            // designer, e.g. "Toplam: 50 Satır" for a TOP 50 query.
                            gvSonuc.Columns[0].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
                            gvSonuc.Columns[0].SummaryItem.DisplayFormat = "Toplam: {0} Satır";
                        }
                        tabControl.SelectedTabPage = tabSonuclar;
                        txtMesajlar.AppendText($"✓ Başarılı: {sonucTablo.Rows.Count} satır getirildi.\r\nSüre: {sw.ElapsedMilliseconds} ms ({sw.Elapsed.TotalSeconds:F2} sn)\r\n");
                    }
                    else
                    {
                        // Clearing the grid keeps an earlier result from lingering, and the Excel
                        // button then reports that there is nothing to export.
                        gcSonuc.DataSource = null;
                        tabControl.SelectedTabPage = tabMesajlar;
                        txtMesajlar.AppendText($"✓ Komut başarıyla tamamlandı.\r\nEtkilenen Satır Sayısı: {etkilenenToplam}\r\nSüre: {sw.ElapsedMilliseconds} ms ({sw.Elapsed.TotalSeconds:F2} sn)\r\n");
                    }
                    // Log tablosuna kaydet (Try-catch ile sessizce)
                    try
                    {
                        // The log insert runs only after every batch has succeeded, on the same
                        // connection; the empty catch swallows any failure here, so a logging
                        // problem never turns a successful run into an error.
                        using (var logCmd = new SqlCommand(
                            "INSERT INTO SistemLoglari (KullaniciID, IslemTipi, Ekran, Tarih, Aciklama) VALUES (@kul, @isl, @ekr, GETDATE(), @det)", conn))
                        {
                            logCmd.Parameters.AddWithValue("@kul", KullaniciSession.ID);
                            logCmd.Parameters.AddWithValue("@isl", "SQL Script Çalıştırıldı");
                            logCmd.Parameters.AddWithValue("@ekr", "SQL Script Çalıştır");
                            // The logged text is capped: a 1000-character script is stored as its
                            // first 400 characters followed by "...", and shorter text is stored
                            // whole.
                            logCmd.Parameters.AddWithValue("@det", sorgu.Length > 400 ? sorgu.Substring(0, 400) + "..." : sorgu);
                            logCmd.ExecuteNonQuery();
                        }
                    }
                    catch { }
                }
            }
            catch (SqlException sqlEx)
            {
                // This catches errors from any batch, including ones a script raises with
                // RAISERROR. LineNumber counts lines within the failing batch rather than the
                // whole editor text, because each batch is sent separately. The grid keeps
                // whatever it showed before, and no log row is written.
                sw.Stop();
                tabControl.SelectedTabPage = tabMesajlar;
                txtMesajlar.AppendText($"❌ SQL HATASI (Kod {sqlEx.Number}, Satır {sqlEx.LineNumber}):\r\n{sqlEx.Message}\r\n\r\nSüre: {sw.ElapsedMilliseconds} ms\r\n");
                XtraMessageBox.Show("SQL Hatası: " + sqlEx.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Covers failures that do not come from the server, such as an invalid connection
                // string.
                sw.Stop();
                tabControl.SelectedTabPage = tabMesajlar;
                txtMesajlar.AppendText($"❌ GENEL HATA:\r\n{ex.Message}\r\n\r\nSüre: {sw.ElapsedMilliseconds} ms\r\n");
                XtraMessageBox.Show("Hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Export needs a bound DataSource and at least one row in the view; otherwise the user
        /// only gets an information message.
        /// </summary>
        private void BtnExcel_Click(object sender, EventArgs e)
        {
            if (gcSonuc.DataSource == null || gvSonuc.RowCount == 0)
            {
                XtraMessageBox.Show("Dışa aktarılacak bir sonuç tablosu bulunmamaktadır.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel Dosyası (*.xlsx)|*.xlsx";
                // The default file name carries the current date and time in yyyyMMdd_HHmmss form,
                // so exports made in different seconds get different names.
                sfd.FileName = $"SQL_Sonuc_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        gcSonuc.ExportToXlsx(sfd.FileName);
                        if (XtraMessageBox.Show("Excel dosyası başarıyla kaydedildi. Açmak ister misiniz?", "Başarılı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // UseShellExecute has the shell open the file with the program
                            // associated with .xlsx instead of trying to start the file as an
                            // executable.
                            Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Both write failures, such as the target file being open elsewhere, and
                        // failures launching the viewer end up here, since both sit in this try.
                        XtraMessageBox.Show("Excel aktarımı sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
