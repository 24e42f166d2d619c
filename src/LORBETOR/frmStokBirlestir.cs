/*
 * Lets a user pick a source and a target stock card, previews their balances and linked-record
 * counts, and then, in one SQL transaction, repoints the source's current-account, receipt-line,
 * stock-movement and delivery, quote and loading rows to the target before deleting or
 * deactivating the source card. StokListesiniYukle fills both search lookups from one query. Each
 * selection change calls DetayGetir, which reads one card and caches its balance and counts in
 * fields. GuncelleOnizleme combines those fields into the summary and enables the merge button
 * only when two different cards are chosen. BtnBirlestir_Click rereads the selections and labels,
 * runs the updates in a fixed order, commits, and then resets and reloads the lists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmStokBirlestir : XtraForm
    {
        /// <summary>
        /// Rows from the most recent list load. The source lookup binds to this table directly and
        /// the target lookup binds to a copy of it.
        /// </summary>
        private DataTable dtStoklar = new DataTable();
        /// <summary>
        /// Balances cached by DetayGetir when a card is picked and reset to 0 when the selection is
        /// cleared. The preview and the confirmation dialog add these two values together instead
        /// of querying again.
        /// </summary>
        private decimal _kaynakMevcutStok = 0m;
        private decimal _hedefMevcutStok = 0m;
        /// <summary>
        /// Linked-record counts are kept only for the source, because the preview reports what will
        /// move to the target. The three counts are summed into the total shown in the preview.
        /// </summary>
        private int _kaynakCariSayisi = 0;
        private int _kaynakFisSayisi = 0;
        private int _kaynakDepoSayisi = 0;

        public frmStokBirlestir()
        {
            InitializeComponent();
            try
            {
                // If the first icon lookup returns null, the `??` tries the second path. The empty
                // catch lets a failed icon lookup pass, so the list still loads below.
                btnBirlestir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply") ?? MenuIconHelper.GetSvgImage("devav/actions/apply.svg");
                btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
                btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/close");
            }
            catch { }
            // The list loads during construction, so the form opens either with both lookups
            // filled or with an error box.
            StokListesiniYukle();
        }

        private void StokListesiniYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The balance is the sum of GİRİŞ quantities minus ÇIKIŞ quantities, and any
                    // other direction adds 0. For example, rows of 10 in and 3 out give 7. ISNULL
                    // turns a card with no movements into 0. Inactive cards and variant master
                    // cards are excluded, so a card deactivated by a merge drops out of the next
                    // load.
                    string sql = @"
                        SELECT 
                            s.StokID, 
                            s.StokKodu, 
                            ISNULL(s.Barkod, '') AS Barkod, 
                            s.StokAdi, 
                            s.Birim, 
                            s.SatisFiyati,
                            ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                    FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS MevcutStok
                        FROM dbo.Stoklar s
                        WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        ORDER BY s.StokAdi ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        // A fresh table is created on every load, so the reload after a merge
                        // replaces the rows instead of appending to them.
                        dtStoklar = new DataTable();
                        da.Fill(dtStoklar);
                    }
                }

                ConfigSearchLookup(sluKaynak);
                ConfigSearchLookup(sluHedef);

                sluKaynak.Properties.DataSource = dtStoklar;
                // Each editor gets its own DataTable instance with the same rows.
                DataTable dtHedef = dtStoklar.Copy();
                sluHedef.Properties.DataSource = dtHedef;
            }
            catch (Exception ex)
            {
                // On failure the editors keep whatever data source they had before.
                XtraMessageBox.Show("Stok listesi yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ConfigSearchLookup(SearchLookUpEdit slu)
        {
            // ValueMember makes EditValue the StokID, which the change handlers and the merge
            // convert to int. DisplayMember shows the name in the box.
            slu.Properties.DisplayMember = "StokAdi";
            slu.Properties.ValueMember = "StokID";
            slu.Properties.PopulateViewColumns();

            var view = slu.Properties.View;
            // Each column is tuned only if it exists in the view, so a column missing from the
            // query is skipped instead of throwing.
            if (view.Columns["StokID"] != null) view.Columns["StokID"].Visible = false;
            if (view.Columns["StokKodu"] != null)
            {
                view.Columns["StokKodu"].Caption = "Stok Kodu";
                view.Columns["StokKodu"].Width = 90;
            }
            if (view.Columns["Barkod"] != null)
            {
                view.Columns["Barkod"].Caption = "Barkod";
                view.Columns["Barkod"].Width = 100;
            }
            if (view.Columns["StokAdi"] != null)
            {
                view.Columns["StokAdi"].Caption = "Stok / Ürün Adı";
                view.Columns["StokAdi"].Width = 240;
            }
            if (view.Columns["Birim"] != null)
            {
                view.Columns["Birim"].Caption = "Birim";
                view.Columns["Birim"].Width = 60;
            }
            if (view.Columns["MevcutStok"] != null)
            {
                view.Columns["MevcutStok"].Caption = "Mevcut Stok";
                view.Columns["MevcutStok"].Width = 90;
                // N2 shows two decimals with group separators, for example 1234.5 shows as
                // 1,234.50 under an English culture.
                view.Columns["MevcutStok"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                view.Columns["MevcutStok"].DisplayFormat.FormatString = "N2";
            }
            if (view.Columns["SatisFiyati"] != null)
            {
                view.Columns["SatisFiyati"].Caption = "Satış Fiyatı";
                view.Columns["SatisFiyati"].Width = 90;
                view.Columns["SatisFiyati"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                view.Columns["SatisFiyati"].DisplayFormat.FormatString = "N2";
            }
        }

        private void SluKaynak_EditValueChanged(object sender, EventArgs e)
        {
            // On a clear, the source labels and all four cached source values are reset, and the
            // preview is recalculated so the merge button turns off.
            if (sluKaynak.EditValue == null || sluKaynak.EditValue == DBNull.Value)
            {
                lblK1_Val.Text = "-";
                lblK2_Val.Text = "-";
                lblK3_Val.Text = "-";
                lblK4_Val.Text = "-";
                lblK5_Val.Text = "-";
                _kaynakMevcutStok = 0m;
                _kaynakCariSayisi = 0;
                _kaynakFisSayisi = 0;
                _kaynakDepoSayisi = 0;
                GuncelleOnizleme();
                return;
            }

            int stokId = Convert.ToInt32(sluKaynak.EditValue);
            DetayGetir(stokId, true);
        }

        private void SluHedef_EditValueChanged(object sender, EventArgs e)
        {
            // The target side caches only its balance, so a clear resets just that value before
            // the preview is recalculated.
            if (sluHedef.EditValue == null || sluHedef.EditValue == DBNull.Value)
            {
                lblH1_Val.Text = "-";
                lblH2_Val.Text = "-";
                lblH3_Val.Text = "-";
                lblH4_Val.Text = "-";
                lblH5_Val.Text = "-";
                _hedefMevcutStok = 0m;
                GuncelleOnizleme();
                return;
            }

            int stokId = Convert.ToInt32(sluHedef.EditValue);
            DetayGetir(stokId, false);
        }

        /// <summary>
        /// Runs one query for one StokID and writes the result either to the source labels and
        /// cache (isKaynak true) or to the target labels and balance. It always finishes with a
        /// preview refresh.
        /// </summary>
        private void DetayGetir(int stokId, bool isKaynak)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // CariSayi counts ledger rows that match the card's ID or whose trimmed
                    // Aciklama equals the trimmed card name. FisSayi does the same with UrunAdi. A
                    // row matching both tests is counted once. DepoSayi counts movement rows by ID
                    // only. These matching rules are the same ones the merge UPDATEs use, so the
                    // counts preview the rows those updates will touch.
                    string sql = @"
                        SELECT 
                            s.StokID, 
                            s.StokKodu, 
                            s.StokAdi, 
                            s.Birim, 
                            s.SatisFiyati,
                            ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                    FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS MevcutStok,
                            ISNULL((SELECT COUNT(*) FROM dbo.CariHareketler WHERE StokID = s.StokID OR LTRIM(RTRIM(Aciklama)) = LTRIM(RTRIM(s.StokAdi))), 0) AS CariSayi,
                            ISNULL((SELECT COUNT(*) FROM dbo.FisKalemleri WHERE StokID = s.StokID OR LTRIM(RTRIM(UrunAdi)) = LTRIM(RTRIM(s.StokAdi))), 0) AS FisSayi,
                            ISNULL((SELECT COUNT(*) FROM dbo.StokHareketleri WHERE StokID = s.StokID), 0) AS DepoSayi
                        FROM dbo.Stoklar s
                        WHERE s.StokID = @sid";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@sid", stokId);
                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            // If no row comes back, the labels and cached values keep their
                            // earlier contents, but the preview still refreshes below.
                            if (rdr.Read())
                            {
                                string kod = rdr["StokKodu"]?.ToString() ?? "";
                                string ad = rdr["StokAdi"]?.ToString() ?? "";
                                string birim = rdr["Birim"]?.ToString() ?? "Adet";
                                // A NULL price or any conversion failure throws here, lands in the
                                // catch, and leaves that side's labels and cache as they were.
                                decimal fiyat = Convert.ToDecimal(rdr["SatisFiyati"]);
                                decimal stok = Convert.ToDecimal(rdr["MevcutStok"]);
                                int cariSayi = Convert.ToInt32(rdr["CariSayi"]);
                                int fisSayi = Convert.ToInt32(rdr["FisSayi"]);
                                int depoSayi = Convert.ToInt32(rdr["DepoSayi"]);

                                if (isKaynak)
                                {
                                    // Label 1 shows the code in brackets followed by the ID. For
                                    // example, code "A01" with ID 42 shows as "[A01] (ID: 42)".
                                    lblK1_Val.Text = $"[{kod}] (ID: {stokId})";
                                    // The merge reads this label back as the source name, so its
                                    // text is what the name-based matching compares against.
                                    lblK2_Val.Text = ad;
                                    lblK3_Val.Text = $"{birim} | {fiyat:N2} ₺";
                                    lblK4_Val.Text = $"{stok:N2} {birim}";
                                    // The three counts go on separate lines. This label auto-sizes
                                    // vertically, which makes room for them.
                                    lblK5_Val.Text = $"• Cari Ekstre: {cariSayi} kayıt\r\n• Fiş Kalemi: {fisSayi} kayıt\r\n• Depo Hareketi: {depoSayi} kayıt";
                                    _kaynakMevcutStok = stok;
                                    _kaynakCariSayisi = cariSayi;
                                    _kaynakFisSayisi = fisSayi;
                                    _kaynakDepoSayisi = depoSayi;
                                }
                                else
                                {
                                    // The target name label filled here is later used as the
                                    // replacement text when descriptions are renamed.
                                    lblH1_Val.Text = $"[{kod}] (ID: {stokId})";
                                    lblH2_Val.Text = ad;
                                    lblH3_Val.Text = $"{birim} | {fiyat:N2} ₺";
                                    lblH4_Val.Text = $"{stok:N2} {birim}";
                                    lblH5_Val.Text = $"• Cari Ekstre: {cariSayi} kayıt\r\n• Fiş Kalemi: {fisSayi} kayıt\r\n• Depo Hareketi: {depoSayi} kayıt";
                                    _hedefMevcutStok = stok;
                                }
                            }
                        }
                    }
                }
                // The preview runs after every successful load on either side, so the button state
                // follows the latest selection.
                GuncelleOnizleme();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Detaylar alınırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enables merging only when both lookups hold a positive ID and the two IDs differ.
        /// Otherwise it shows a warning or placeholder text and turns the button off.
        /// </summary>
        private void GuncelleOnizleme()
        {
            // A null or DBNull selection counts as 0, which fails the `> 0` test below.
            int kaynakId = (sluKaynak.EditValue != null && sluKaynak.EditValue != DBNull.Value) ? Convert.ToInt32(sluKaynak.EditValue) : 0;
            int hedefId = (sluHedef.EditValue != null && sluHedef.EditValue != DBNull.Value) ? Convert.ToInt32(sluHedef.EditValue) : 0;

            if (kaynakId > 0 && hedefId > 0)
            {
                // Choosing the same card on both sides shows a red warning and disables the button
                // before any totals are computed.
                if (kaynakId == hedefId)
                {
                    lblOzetYeniStok.Text = "⚠ UYARI: Kaynak ve Hedef stok kartı aynı olamaz!";
                    lblOzetYeniStok.ForeColor = Color.Red;
                    lblOzetHareket.Text = "Lütfen iki farklı stok kartı seçiniz.";
                    btnBirlestir.Enabled = false;
                    return;
                }

                // For example, a source balance of 12.5 and a target balance of 30 show as 42.50.
                // Counts of 4 ledger, 2 receipt and 5 movement rows give a total of 11. The unit
                // text is the literal "Adet", not either card's Birim.
                decimal birlesenStok = _kaynakMevcutStok + _hedefMevcutStok;
                int toplamHareket = _kaynakCariSayisi + _kaynakFisSayisi + _kaynakDepoSayisi;

                lblOzetYeniStok.Text = $"Birleşim Sonrası Yeni Mevcut Stok: {birlesenStok:N2} Adet";
                // The colour is set back here because the same-card branch sets it to red.
                lblOzetYeniStok.ForeColor = Color.FromArgb(20, 110, 190);
                lblOzetHareket.Text = $"Hedefe Devredilecek Kayıt: Toplam {toplamHareket} adet hareket ({_kaynakCariSayisi} Cari, {_kaynakFisSayisi} Fiş, {_kaynakDepoSayisi} Depo)";
                btnBirlestir.Enabled = true;
            }
            else
            {
                lblOzetYeniStok.Text = "Birleşim Sonrası Yeni Mevcut Stok: -";
                lblOzetYeniStok.ForeColor = Color.FromArgb(20, 110, 190);
                lblOzetHareket.Text = "Hedefe Devredilecek Toplam Hareket: -";
                btnBirlestir.Enabled = false;
            }
        }

        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            // When a value was selected, clearing it fires the EditValueChanged handlers, which
            // reset the labels and cached fields. The explicit preview call then covers the case
            // where nothing changed.
            sluKaynak.EditValue = null;
            sluHedef.EditValue = null;
            GuncelleOnizleme();
        }

        private void BtnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnBirlestir_Click(object sender, EventArgs e)
        {
            // The selections are checked again here so the merge runs only with two different
            // positive IDs, whatever the button state was.
            int kaynakId = (sluKaynak.EditValue != null) ? Convert.ToInt32(sluKaynak.EditValue) : 0;
            int hedefId = (sluHedef.EditValue != null) ? Convert.ToInt32(sluHedef.EditValue) : 0;

            if (kaynakId <= 0 || hedefId <= 0 || kaynakId == hedefId)
            {
                XtraMessageBox.Show("Lütfen birbiriyle birleştirilecek iki farklı stok kartı seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The names are read from the detail labels that DetayGetir filled. The source name
            // drives the name-based WHERE clauses, and the target name is the text written in when
            // renaming.
            string kaynakAdi = lblK2_Val.Text;
            string hedefAdi = lblH2_Val.Text;
            // This total comes from the cached balances, so it reflects the data as it was when
            // each card was last selected.
            decimal birlesenStok = _kaynakMevcutStok + _hedefMevcutStok;

            DialogResult dr = XtraMessageBox.Show(
                $"DİKKAT! Mükerrer stok birleştirme işlemi başlatılacak:\r\n\r\n" +
                $"• KALDIRILACAK Ürün: {kaynakAdi} (ID: {kaynakId})\r\n" +
                $"• HEDEF ANA Ürün: {hedefAdi} (ID: {hedefId})\r\n\r\n" +
                $"Kaynak ürüne ait tüm cari hareketler, fiş satırları ve depo hareketleri hedef ürüne aktarılacaktır.\r\n" +
                $"Birleşim sonrası hedef ürünün yeni stok miktarı: {birlesenStok:N2} olacaktır.\r\n\r\n" +
                $"Bu işlem geri alınamaz. Onaylıyor musunuz?",
                "Kritik Stok Birleştirme Onayı",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            // Any answer other than Yes stops here, before a connection is opened.
            if (dr != DialogResult.Yes) return;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Every statement below uses this one transaction. If one throws, the inner
                    // catch rolls back and rethrows, and the outer catch shows the message.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // The checkbox states are read once, so every statement uses the same
                            // options.
                            bool aciklamaGuncelle = chkAciklamaGuncelle.Checked;
                            bool sil = chkKaynakSil.Checked;

                            // 1. Cari Hareketler UPDATE
                            string sqlCari = @"
                                UPDATE CariHareketler 
                                SET StokID = @hid " + (aciklamaGuncelle ? ", Aciklama = @had " : "") + @"
                                WHERE StokID = @kid OR LTRIM(RTRIM(Aciklama)) = LTRIM(RTRIM(@kad))";
                            // Moves ledger rows matched by source ID or by trimmed source name
                            // onto the target ID. When renaming is on, it also overwrites their
                            // Aciklama with the target name.
                            using (SqlCommand cmd = new SqlCommand(sqlCari, conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@hid", hedefId);
                                cmd.Parameters.AddWithValue("@had", hedefAdi);
                                cmd.Parameters.AddWithValue("@kid", kaynakId);
                                cmd.Parameters.AddWithValue("@kad", kaynakAdi);
                                cmd.ExecuteNonQuery();
                            }

                            // 2. Fiş Kalemleri UPDATE
                            string sqlFis = @"
                                UPDATE FisKalemleri 
                                SET StokID = @hid " + (aciklamaGuncelle ? ", UrunAdi = @had " : "") + @"
                                WHERE StokID = @kid OR LTRIM(RTRIM(UrunAdi)) = LTRIM(RTRIM(@kad))";
                            // Applies the same ID-or-name move to receipt lines, optionally
                            // replacing UrunAdi with the target name.
                            using (SqlCommand cmd = new SqlCommand(sqlFis, conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@hid", hedefId);
                                cmd.Parameters.AddWithValue("@had", hedefAdi);
                                cmd.Parameters.AddWithValue("@kid", kaynakId);
                                cmd.Parameters.AddWithValue("@kad", kaynakAdi);
                                cmd.ExecuteNonQuery();
                            }

                            // 3. Stok Hareketleri UPDATE (İlişkili satırlar)
                            string sqlHareket = @"
                                UPDATE StokHareketleri 
                                SET StokID = @hid" + (aciklamaGuncelle ? ", Aciklama = CASE WHEN CariHareketID IS NOT NULL THEN @had ELSE Aciklama END " : " ") + @"
                                WHERE StokID = @kid";
                            // Moves movement rows by ID only. Since balances are summed from these
                            // rows per StokID, the target's computed balance afterwards equals the
                            // previewed source-plus-target total. When renaming is on, only rows
                            // with a CariHareketID get the target name.
                            using (SqlCommand cmd = new SqlCommand(sqlHareket, conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@hid", hedefId);
                                cmd.Parameters.AddWithValue("@had", hedefAdi);
                                cmd.Parameters.AddWithValue("@kid", kaynakId);
                                cmd.ExecuteNonQuery();
                            }

                            // 4. Sevkiyat/Saha Belgeleri UPDATE
                            string sqlSevk = @"
                                IF OBJECT_ID('dbo.TeslimatHareketleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE TeslimatHareketleri SET UrunAdi = @had WHERE LTRIM(RTRIM(UrunAdi)) = LTRIM(RTRIM(@kad));
                                END
                                IF OBJECT_ID('dbo.SahaTeklifKalemleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE dbo.SahaTeklifKalemleri
                                    SET StokID = @hid" + (aciklamaGuncelle ? ", UrunAdi = @had" : "") + @"
                                    WHERE StokID = @kid OR LTRIM(RTRIM(UrunAdi)) = LTRIM(RTRIM(@kad));
                                END
                                IF OBJECT_ID('dbo.YuklemeEmriKalemleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE dbo.YuklemeEmriKalemleri
                                    SET StokID = @hid" + (aciklamaGuncelle ? ", UrunAdi = @had" : "") + @"
                                    WHERE StokID = @kid OR LTRIM(RTRIM(UrunAdi)) = LTRIM(RTRIM(@kad));
                                END";
                            // Each block runs only if its user table exists, as checked by
                            // OBJECT_ID with type 'U'. TeslimatHareketleri rows are matched by
                            // name only and are renamed whatever the checkbox says. The other two
                            // tables move by ID or name and are renamed only when the option is
                            // on.
                            using (SqlCommand cmd = new SqlCommand(sqlSevk, conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@had", hedefAdi);
                                cmd.Parameters.AddWithValue("@kad", kaynakAdi);
                                cmd.Parameters.AddWithValue("@hid", hedefId);
                                cmd.Parameters.AddWithValue("@kid", kaynakId);
                                cmd.ExecuteNonQuery();
                            }

                            // 5. Kaynak Stok Kartını Silme veya Pasife Çekme
                            if (sil)
                            {
                                // With deletion chosen, the source's barcodes are moved to the
                                // target and the source card is deleted in one batch. If that
                                // batch throws, the catch deactivates the card instead.
                                try
                                {
                                    string sqlDelBarkod = @"UPDATE dbo.StokBarkodlari SET StokID = @hid WHERE StokID = @kid; DELETE FROM Stoklar WHERE StokID = @kid";
                                    using (SqlCommand cmd = new SqlCommand(sqlDelBarkod, conn, tran))
                                    {
                                        cmd.Parameters.AddWithValue("@hid", hedefId);
                                        cmd.Parameters.AddWithValue("@kid", kaynakId);
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                                catch
                                {
                                    // Eğer ilişki hala varsa (Foreign Key Constraint), pasife çekip adını değiştir
                                    string sqlPasif = "UPDATE Stoklar SET AktifMi = 0, StokAdi = @kad + ' (BİRLEŞTİRİLDİ)' WHERE StokID = @kid";
                                    using (SqlCommand cmd = new SqlCommand(sqlPasif, conn, tran))
                                    {
                                        cmd.Parameters.AddWithValue("@kid", kaynakId);
                                        cmd.Parameters.AddWithValue("@kad", kaynakAdi);
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                            }
                            else
                            {
                                // Without deletion, the source card is kept but deactivated and
                                // renamed with the same suffix as the fallback path.
                                string sqlPasif = "UPDATE Stoklar SET AktifMi = 0, StokAdi = @kad + ' (BİRLEŞTİRİLDİ)' WHERE StokID = @kid";
                                using (SqlCommand cmd = new SqlCommand(sqlPasif, conn, tran))
                                {
                                    cmd.Parameters.AddWithValue("@kid", kaynakId);
                                    cmd.Parameters.AddWithValue("@kad", kaynakAdi);
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            // Log defter kaydı
                            try
                            {
                                // The log call sits in its own empty catch, so a logging failure
                                // does not roll back the merge. It runs before the commit.
                                Logger.Kaydet("Stok Birleştirme", "Stok Birleştir", $"'{kaynakAdi}' (ID: {kaynakId}) stoku '{hedefAdi}' (ID: {hedefId}) ile birleştirildi.");
                            }
                            catch { }

                            // The commit happens only after every update, the delete or
                            // deactivation, and the log attempt have finished.
                            tran.Commit();

                            XtraMessageBox.Show(
                                $"'{kaynakAdi}' stoku başarıyla '{hedefAdi}' ana stoku altında birleştirildi.\r\n" +
                                $"Yeni güncel stok bakiyesi: {birlesenStok:N2} olarak güncellendi.",
                                "Başarılı",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

                            // The selections are reset first and then the lists reload, so the
                            // merged source card no longer appears in either lookup.
                            this.BtnTemizle_Click(null, null);
                            this.StokListesiniYukle();
                        }
                        catch (Exception ex)
                        {
                            // The rollback undoes every statement already run. The rethrown
                            // exception adds a prefix to the original message for the outer
                            // handler.
                            tran.Rollback();
                            throw new Exception("Veritabanı işlemi sırasında hata oluştu ve tüm değişiklikler geri alındı: " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the wrapped database message, or the raw message for failures outside the
                // transaction, such as opening the connection.
                XtraMessageBox.Show(ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
