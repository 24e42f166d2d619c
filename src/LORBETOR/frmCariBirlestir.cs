/*
 * Merges one account into another for a WinForms screen. The constructor loads the active
 * non-'Kasa' accounts into two search lookups. Picking a value in either lookup calls DetayGetir,
 * which fills that side's detail panel and the balance and count fields. GuncelleOnizleme then
 * reads those fields to show the combined balance and to enable the merge button.
 * BtnBirlestir_Click asks for confirmation and re-points every linked table from the source ID to
 * the target ID in one SQL transaction. It then deletes or deactivates the source, clears both
 * selections and reloads the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    /// <summary>
    /// Form that merges one account (source) into another (target). Every row in the linked tables
    /// that points at the source is moved to the target in one transaction. The source is then
    /// deleted or set inactive.
    /// </summary>
    public class frmCariBirlestir : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the rows from the last list load. It is replaced on each load, and the source
        /// lookup binds to it directly.
        /// </summary>
        private DataTable dtCariler = new DataTable();
        /// <summary>
        /// The preview and the confirm dialog read these values rather than re-querying. Only
        /// DetayGetir sets them from the database, and the clear branches of the change handlers
        /// reset them to 0.
        /// </summary>
        private decimal _kaynakBakiye = 0;
        private decimal _hedefBakiye = 0;
        private int _kaynakCariHareketSayisi = 0;
        private int _kaynakFisSayisi = 0;
        private int _kaynakVadeSayisi = 0;

        private System.ComponentModel.IContainer components;
        private PanelControl pnlBanner;
        private LabelControl lblBannerTitle;
        private LabelControl lblBannerDesc;
        private TableLayoutPanel tlpMain;
        private GroupControl grpKaynak;
        private LabelControl lblKaynakSecim;
        private SearchLookUpEdit sluKaynak;
        private DevExpress.XtraGrid.Views.Grid.GridView sluKaynakView;
        private PanelControl pnlKaynakDetay;
        private LabelControl lblK1_Title;
        private LabelControl lblK1_Val;
        private LabelControl lblK2_Title;
        private LabelControl lblK2_Val;
        private LabelControl lblK3_Title;
        private LabelControl lblK3_Val;
        private LabelControl lblK4_Title;
        private LabelControl lblK4_Val;
        private LabelControl lblK5_Title;
        private LabelControl lblK5_Val;
        private GroupControl grpHedef;
        private LabelControl lblHedefSecim;
        private SearchLookUpEdit sluHedef;
        private DevExpress.XtraGrid.Views.Grid.GridView sluHedefView;
        private PanelControl pnlHedefDetay;
        private LabelControl lblH1_Title;
        private LabelControl lblH1_Val;
        private LabelControl lblH2_Title;
        private LabelControl lblH2_Val;
        private LabelControl lblH3_Title;
        private LabelControl lblH3_Val;
        private LabelControl lblH4_Title;
        private LabelControl lblH4_Val;
        private LabelControl lblH5_Title;
        private LabelControl lblH5_Val;
        private GroupControl grpIslem;
        private LabelControl lblOzetBaslik;
        private LabelControl lblOzetYeniBakiye;
        private LabelControl lblOzetHareket;
        private CheckEdit chkKaynakSil;
        private SimpleButton btnBirlestir;
        private SimpleButton btnTemizle;
        private SimpleButton btnKapat;

        public frmCariBirlestir()
        {
            // Must run first, because the buttons that get icons below are only created here.
            InitializeComponent();
            
            // Profesyonel SVG ikonlarını ata
            try {
                // If the first icon key returns null, a second path is tried.
                this.btnBirlestir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply") ?? MenuIconHelper.GetSvgImage("devav/actions/apply.svg");
                // Any exception from the icon helper is swallowed by the catch below, so a missing
                // icon never stops the form from opening.
                this.btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
                this.btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/close");
            } catch { }

            // Runs after InitializeComponent because it configures and binds the lookup editors
            // created there.
            CariListesiniYukle();
        }

        private void CariListesiniYukle()
        {
            try
            {
                // Each query opens its own connection from DatabaseHelper's connection string and
                // closes it when the using block ends.
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // The list holds only active accounts and leaves out the 'Kasa' type. The
                    // balance is Borç minus Alacak, and other transaction types count as 0. For
                    // example, Borç 500 and Alacak 200 give 300. Accounts with no rows get 0
                    // through ISNULL.
                    using (SqlDataAdapter da = new SqlDataAdapter(@"
                        SELECT 
                            c.CariID, 
                            c.CariKodu, 
                            c.AdSoyad, 
                            c.CariTipi, 
                            ISNULL(c.Telefon, '') AS Telefon,
                            ISNULL((SELECT SUM(CASE WHEN h.IslemTipi = 'Borç' THEN h.Tutar WHEN h.IslemTipi = 'Alacak' THEN -h.Tutar ELSE 0 END) 
                                    FROM dbo.CariHareketler h WHERE h.CariID = c.CariID), 0) AS GuncelBakiye
                        FROM dbo.Cariler c
                        WHERE c.AktifMi = 1 AND c.CariTipi != 'Kasa'
                        ORDER BY c.AdSoyad ASC", con))
                    {
                        // A new table is filled on every load, so a reload after a merge does not
                        // keep old rows.
                        dtCariler = new DataTable();
                        // Fill adds one row per account with the six columns named in the SELECT,
                        // and ConfigSearchLookup relies on these names.
                        da.Fill(dtCariler);
                    }
                }

                // Both editors get the same display and value members and the same column setup,
                // so an ID picked in either means the same account.
                ConfigSearchLookup(sluKaynak);
                ConfigSearchLookup(sluHedef);

                sluKaynak.Properties.DataSource = dtCariler;
                // The target lookup gets its own copy, so the two editors do not share one table
                // instance.
                var sluHedefData = dtCariler.Copy();
                sluHedef.Properties.DataSource = sluHedefData;
            }
            catch (Exception ex)
            {
                // On failure only a message is shown, and the lookups keep whatever data source
                // they had before.
                XtraMessageBox.Show("Cari listesi yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds a lookup to the account list. It shows the name, stores CariID as the value and
        /// hides the ID column. Each column is configured only if it exists in the view.
        /// </summary>
        private void ConfigSearchLookup(SearchLookUpEdit slu)
        {
            // The editor shows AdSoyad in its text box, but EditValue holds the CariID. The change
            // handlers convert that CariID to int.
            slu.Properties.DisplayMember = "AdSoyad";
            slu.Properties.ValueMember = "CariID";
            // Builds one grid column per data source column, and the null checks below then adjust
            // only those that exist.
            slu.Properties.PopulateViewColumns();

            var view = slu.Properties.View;
            // CariID stays in the data as the value member even though users cannot see or search
            // by it.
            if (view.Columns["CariID"] != null) view.Columns["CariID"].Visible = false;
            if (view.Columns["CariKodu"] != null)
            {
                view.Columns["CariKodu"].Caption = "Cari Kodu";
                view.Columns["CariKodu"].Width = 90;
            }
            if (view.Columns["AdSoyad"] != null)
            {
                view.Columns["AdSoyad"].Caption = "Müşteri / Cari Adı";
                view.Columns["AdSoyad"].Width = 240;
            }
            if (view.Columns["CariTipi"] != null)
            {
                view.Columns["CariTipi"].Caption = "Tipi";
                view.Columns["CariTipi"].Width = 70;
            }
            if (view.Columns["Telefon"] != null)
            {
                view.Columns["Telefon"].Caption = "Telefon";
                view.Columns["Telefon"].Width = 100;
            }
            if (view.Columns["GuncelBakiye"] != null)
            {
                view.Columns["GuncelBakiye"].Caption = "Güncel Bakiye";
                view.Columns["GuncelBakiye"].Width = 100;
                view.Columns["GuncelBakiye"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // N2 shows the balance with two decimals and group separators, formatted by the
                // current culture.
                view.Columns["GuncelBakiye"].DisplayFormat.FormatString = "N2";
            }
        }

        private void SluKaynak_EditValueChanged(object sender, EventArgs e)
        {
            // Clearing the source also zeroes its balance and counts. Otherwise the preview would
            // keep adding figures from the previous selection.
            if (sluKaynak.EditValue == null || sluKaynak.EditValue == DBNull.Value)
            {
                lblK1_Val.Text = "-";
                lblK2_Val.Text = "-";
                lblK3_Val.Text = "-";
                lblK4_Val.Text = "-";
                lblK5_Val.Text = "-";
                _kaynakBakiye = 0;
                _kaynakCariHareketSayisi = 0;
                _kaynakFisSayisi = 0;
                _kaynakVadeSayisi = 0;
                GuncelleOnizleme();
                return;
            }

            // EditValue is the CariID of the chosen row because ValueMember is CariID.
            int cariId = Convert.ToInt32(sluKaynak.EditValue);
            DetayGetir(cariId, true);
        }

        private void SluHedef_EditValueChanged(object sender, EventArgs e)
        {
            // Only the balance is reset here, because the target's counts are never stored; the
            // preview uses the source's counts alone.
            if (sluHedef.EditValue == null || sluHedef.EditValue == DBNull.Value)
            {
                lblH1_Val.Text = "-";
                lblH2_Val.Text = "-";
                lblH3_Val.Text = "-";
                lblH4_Val.Text = "-";
                lblH5_Val.Text = "-";
                _hedefBakiye = 0;
                GuncelleOnizleme();
                return;
            }

            int cariId = Convert.ToInt32(sluHedef.EditValue);
            // The false flag routes the result to the target panel and to _hedefBakiye only.
            DetayGetir(cariId, false);
        }

        /// <summary>
        /// Loads one account's code, name, type, phone, balance and linked-row counts. It fills
        /// either the source or the target panel and the backing fields, then refreshes the
        /// preview. If the ID matches no row, nothing changes except the preview refresh.
        /// </summary>
        private void DetayGetir(int cariId, bool isKaynak)
        {
            // Any database or conversion error lands in the catch below, which also clears the
            // editor that triggered the call.
            try
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    string sql = @"
                        SELECT 
                            c.CariID, 
                            c.CariKodu, 
                            c.AdSoyad, 
                            c.CariTipi, 
                            ISNULL(c.Telefon, '') AS Telefon,
                            ISNULL((SELECT SUM(CASE WHEN h.IslemTipi = 'Borç' THEN h.Tutar WHEN h.IslemTipi = 'Alacak' THEN -h.Tutar ELSE 0 END) 
                                    FROM dbo.CariHareketler h WHERE h.CariID = c.CariID), 0) AS GuncelBakiye,
                            ISNULL((SELECT COUNT(*) FROM dbo.CariHareketler WHERE CariID = c.CariID), 0) AS CariSayi,
                            ISNULL((SELECT COUNT(*) FROM dbo.Fisler WHERE CariID = c.CariID), 0) AS FisSayi,
                            ISNULL((SELECT COUNT(*) FROM dbo.CariHatirlatmalar WHERE CariID = c.CariID), 0) AS VadeSayi
                        FROM dbo.Cariler c
                        WHERE c.CariID = @cid";
                    using (SqlCommand cmd = new SqlCommand(sql, con))
                    {
                        // The ID is sent as a parameter, and the WHERE clause matches at most one
                        // row because it filters on CariID.
                        cmd.Parameters.AddWithValue("@cid", cariId);
                        using (SqlDataReader r = cmd.ExecuteReader())
                        {
                            // If no row is found, the labels and fields keep their earlier values,
                            // and only the preview refresh below runs.
                            if (r.Read())
                            {
                                string kod = r["CariKodu"]?.ToString() ?? "";
                                string ad = r["AdSoyad"]?.ToString() ?? "";
                                string tipi = r["CariTipi"]?.ToString() ?? "Müşteri";
                                string tel = r["Telefon"]?.ToString() ?? "-";
                                // The balance uses the same Borç/Alacak rule as the list query, so
                                // the panel and the lookup grid agree.
                                decimal bakiye = Convert.ToDecimal(r["GuncelBakiye"]);
                                // These three counts match the tables that the merge re-points as
                                // CariHareketler, Fisler and CariHatirlatmalar. StokHareketleri
                                // and the optional tables are not counted.
                                int cSayi = Convert.ToInt32(r["CariSayi"]);
                                int fSayi = Convert.ToInt32(r["FisSayi"]);
                                int vSayi = Convert.ToInt32(r["VadeSayi"]);

                                // The amount is shown unsigned, and the suffix carries the sign.
                                // For example, -150 shows as "150,00 ₺ (Alacaklı)" and +150 as
                                // "150,00 ₺ (Borçlu)".
                                string bakiyeTxt = $"{Math.Abs(bakiye):N2} ₺ " + (bakiye > 0 ? "(Borçlu)" : bakiye < 0 ? "(Alacaklı)" : "(0,00)");

                                if (isKaynak)
                                {
                                    lblK1_Val.Text = $"[{kod}] (ID: {cariId})";
                                    lblK2_Val.Text = ad;
                                    lblK3_Val.Text = tipi + " | " + tel;
                                    lblK4_Val.Text = bakiyeTxt;
                                    // Red marks a debit (Borçlu) balance, green a credit
                                    // (Alacaklı) one and black zero, and the summary colours use
                                    // the same rule.
                                    lblK4_Val.ForeColor = bakiye > 0 ? Color.Firebrick : bakiye < 0 ? Color.ForestGreen : Color.Black;
                                    // The three counts are shown on separate lines, and lblK5_Val
                                    // has a fixed 285x60 size to fit them.
                                    lblK5_Val.Text = $"• Cari Ekstre: {cSayi} kayıt\r\n• Fiş / Fatura: {fSayi} adet\r\n• Vade / Hatırlatma: {vSayi} adet";
                                    // These fields feed the preview and the confirmation dialog,
                                    // so they must match the account currently selected in
                                    // sluKaynak.
                                    _kaynakBakiye = bakiye;
                                    _kaynakCariHareketSayisi = cSayi;
                                    _kaynakFisSayisi = fSayi;
                                    _kaynakVadeSayisi = vSayi;
                                }
                                else
                                {
                                    lblH1_Val.Text = $"[{kod}] (ID: {cariId})";
                                    lblH2_Val.Text = ad;
                                    lblH3_Val.Text = tipi + " | " + tel;
                                    lblH4_Val.Text = bakiyeTxt;
                                    lblH4_Val.ForeColor = bakiye > 0 ? Color.Firebrick : bakiye < 0 ? Color.ForestGreen : Color.Black;
                                    lblH5_Val.Text = $"• Cari Ekstre: {cSayi} kayıt\r\n• Fiş / Fatura: {fSayi} adet\r\n• Vade / Hatırlatma: {vSayi} adet";
                                    // Only the balance is kept for the target. Its counts appear
                                    // in the panel but do not feed the preview, because target
                                    // rows do not move.
                                    _hedefBakiye = bakiye;
                                }
                            }
                        }
                    }
                }
                // Runs whether or not a row was read, so the summary and button state always
                // reflect both editors.
                GuncelleOnizleme();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Detaylar alınırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting EditValue to null raises the matching change handler. Its empty branch
                // resets that side's labels and fields and refreshes the preview.
                if (isKaynak) sluKaynak.EditValue = null;
                else sluHedef.EditValue = null;
            }
        }

        /// <summary>
        /// Recomputes the merge summary and enables the merge button only when two different
        /// accounts are selected. An empty editor counts as ID 0, which is treated as no selection.
        /// </summary>
        private void GuncelleOnizleme()
        {
            // Null and DBNull both map to 0, and real CariIDs are expected to be positive. That
            // lets the single check below decide whether both sides are chosen.
            int kId = (sluKaynak.EditValue != null && sluKaynak.EditValue != DBNull.Value) ? Convert.ToInt32(sluKaynak.EditValue) : 0;
            int hId = (sluHedef.EditValue != null && sluHedef.EditValue != DBNull.Value) ? Convert.ToInt32(sluHedef.EditValue) : 0;

            // Both sides must be chosen before any total is shown, and any other case falls to the
            // else branch, which disables merging.
            if (kId > 0 && hId > 0)
            {
                // Merging an account into itself is blocked here by disabling the button, in
                // addition to the check in the click handler.
                if (kId == hId)
                {
                    lblOzetYeniBakiye.Text = "⚠ UYARI: Kaynak ve Hedef cari kartı aynı olamaz!";
                    lblOzetYeniBakiye.ForeColor = Color.Red;
                    lblOzetHareket.Text = "Lütfen iki farklı cari seçiniz.";
                    btnBirlestir.Enabled = false;
                    return;
                }

                // The combined balance is the plain sum. For example, source 300 and target -100
                // give 200 (Borçlu).
                decimal birlesimBakiye = _kaynakBakiye + _hedefBakiye;
                // Only the source's rows are counted, since only they move to the target.
                int toplamHareketSayisi = _kaynakCariHareketSayisi + _kaynakFisSayisi + _kaynakVadeSayisi;

                // Three cases decide the suffix: positive gives Borçlu, negative gives Alacaklı,
                // and zero gives the literal "(0,00)".
                string brlTxt = birlesimBakiye > 0 ? "(Borçlu)" : birlesimBakiye < 0 ? "(Alacaklı)" : "(0,00)";
                lblOzetYeniBakiye.Text = $"Birleşim Sonrası Yeni Cari Bakiye: {Math.Abs(birlesimBakiye):N2} ₺ {brlTxt}";
                // Resets the colour, because the same-account warning above may have turned it
                // red.
                lblOzetYeniBakiye.ForeColor = Color.FromArgb(20, 110, 190);

                // For example, 12 statement rows, 3 receipts and 1 reminder show as "Toplam 16
                // adet hareket (12 Cari Ekstre, 3 Fiş, 1 Vade)".
                lblOzetHareket.Text = $"Hedefe Devredilecek Kayıt: Toplam {toplamHareketSayisi} adet hareket ({_kaynakCariHareketSayisi} Cari Ekstre, {_kaynakFisSayisi} Fiş, {_kaynakVadeSayisi} Vade)";
                // Enabled only here, so the merge can start only when two different positive IDs
                // are selected.
                btnBirlestir.Enabled = true;
            }
            else
            {
                // With one or both sides empty, the summary goes back to the placeholder texts set
                // in InitializeComponent.
                lblOzetYeniBakiye.Text = "Birleşim Sonrası Yeni Cari Bakiye: -";
                lblOzetYeniBakiye.ForeColor = Color.FromArgb(20, 110, 190);
                lblOzetHareket.Text = "Hedefe Devredilecek Toplam Hareket: -";
                btnBirlestir.Enabled = false;
            }
        }

        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            // Each assignment raises its change handler, which resets that side's panel and fields
            // before the explicit refresh below.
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
            // Reads the current IDs again from the editors instead of trusting the preview. A null
            // editor becomes 0 and is rejected below.
            int kId = sluKaynak.EditValue != null ? Convert.ToInt32(sluKaynak.EditValue) : 0;
            int hId = sluHedef.EditValue != null ? Convert.ToInt32(sluHedef.EditValue) : 0;

            // The IDs are checked again here, because the button state alone is not relied on.
            if (kId <= 0 || hId <= 0 || kId == hId)
            {
                XtraMessageBox.Show("Lütfen birbiriyle birleştirilecek iki farklı cari kartı seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Names are taken from the detail labels, so the dialog, the suffixed name and the log
            // all show what the user saw.
            string kAd = lblK2_Val.Text;
            string hAd = lblH2_Val.Text;
            // Uses the same sum as the preview. For example, source -250 and target 100 give -150,
            // shown as "150,00 TL (Alacaklı)".
            decimal birlesimBakiye = _kaynakBakiye + _hedefBakiye;
            string brlTxt = birlesimBakiye > 0 ? "(Borçlu)" : birlesimBakiye < 0 ? "(Alacaklı)" : "(0,00)";

            DialogResult dr = XtraMessageBox.Show(
                $"DİKKAT! Cari birleştir me işlemi başlatılacak:\r\n\r\n" +
                $"• KALDIRILACAK Cari: {kAd} (ID: {kId})\r\n" +
                $"• HEDEF ANA Cari: {hAd} (ID: {hId})\r\n\r\n" +
                $"Kaynak carinin tüm borç/alacak hareketleri, fişleri ve geçmişi hedef cariye devredilecektir.\r\n" +
                $"Birleşim sonrası hedef carinin yeni bakiyesi: {Math.Abs(birlesimBakiye):N2} TL {brlTxt} olacaktır.\r\n\r\n" +
                $"Bu işlem geri alınamaz. Onaylıyor musunuz?",
                "Kritik Cari Birleştirme Onayı",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            // Anything other than Yes leaves the database untouched.
            if (dr != DialogResult.Yes) return;

            try
            {
                // Every update, the delete or deactivate step and the commit all run on this one
                // connection and transaction. A failure at any step leaves the database as it was.
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    using (SqlTransaction tr = con.BeginTransaction())
                    {
                        try
                        {
                            // True by default, because InitializeComponent sets the checkbox's
                            // EditValue to true.
                            bool silBelgede = chkKaynakSil.Checked;

                            // 1. CariHareketler (Ekstre Hareketleri)
                            using (SqlCommand cmd1 = new SqlCommand("UPDATE CariHareketler SET CariID = @hid WHERE CariID = @kid", con, tr))
                            {
                                // The order of the updates does not change the outcome, since each
                                // statement only swaps one ID value for another in its own table.
                                cmd1.Parameters.AddWithValue("@hid", hId);
                                cmd1.Parameters.AddWithValue("@kid", kId);
                                cmd1.ExecuteNonQuery();
                            }

                            // 2. Fisler (Faturalar / Perakende Satışlar)
                            using (SqlCommand cmd2 = new SqlCommand("UPDATE Fisler SET CariID = @hid WHERE CariID = @kid", con, tr))
                            {
                                // Receipt and invoice headers follow the account, so documents
                                // listed for the source now appear under the target.
                                cmd2.Parameters.AddWithValue("@hid", hId);
                                cmd2.Parameters.AddWithValue("@kid", kId);
                                cmd2.ExecuteNonQuery();
                            }

                            // 3. StokHareketleri
                            using (SqlCommand cmd3 = new SqlCommand("UPDATE StokHareketleri SET CariID = @hid WHERE CariID = @kid", con, tr))
                            {
                                // Stock movements are moved as well, although the preview counts
                                // do not include them.
                                cmd3.Parameters.AddWithValue("@hid", hId);
                                cmd3.Parameters.AddWithValue("@kid", kId);
                                cmd3.ExecuteNonQuery();
                            }

                            // 4. CariHatirlatmalar (Vade ve Ödeme Takipleri)
                            using (SqlCommand cmd4 = new SqlCommand("UPDATE CariHatirlatmalar SET CariID = @hid WHERE CariID = @kid", con, tr))
                            {
                                // Due-date reminders are re-pointed, and the VadeSayi count in the
                                // preview refers to these rows.
                                cmd4.Parameters.AddWithValue("@hid", hId);
                                cmd4.Parameters.AddWithValue("@kid", kId);
                                cmd4.ExecuteNonQuery();
                            }

                            // 5. Varsa Ticari Belge Tablolarını güncelle (Yük Emirleri, Teslimatlar vb.)
                            using (SqlCommand cmd5 = new SqlCommand(@"
                                IF OBJECT_ID('dbo.TeslimatHareketleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE TeslimatHareketleri SET CariID = @hid WHERE CariID = @kid;
                                END
                                IF OBJECT_ID('dbo.SahaTeklifleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE dbo.SahaTeklifleri SET CariID = @hid WHERE CariID = @kid;
                                END
                                IF OBJECT_ID('dbo.YuklemeEmirleri', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE dbo.YuklemeEmirleri SET CariID = @hid WHERE CariID = @kid;
                                END", con, tr))
                            {
                                // Each table is updated only if OBJECT_ID finds it as a user
                                // table, so a database without these tables runs the batch without
                                // error.
                                cmd5.Parameters.AddWithValue("@hid", hId);
                                cmd5.Parameters.AddWithValue("@kid", kId);
                                cmd5.ExecuteNonQuery();
                            }

                            // 6. Varsa Çek / Senet Tablolarındaki Müşteri Referanslarını Güncelle
                            using (SqlCommand cmd6 = new SqlCommand(@"
                                IF OBJECT_ID('dbo.Cekler', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE Cekler SET CariID = @hid WHERE CariID = @kid;
                                    UPDATE Cekler SET CiroCariID = @hid WHERE CiroCariID = @kid;
                                END
                                IF OBJECT_ID('dbo.Senetler', 'U') IS NOT NULL
                                BEGIN
                                    UPDATE Senetler SET CariID = @hid WHERE CariID = @kid;
                                    UPDATE Senetler SET CiroCariID = @hid WHERE CiroCariID = @kid;
                                END", con, tr))
                            {
                                // Cheques and notes are re-pointed on both the owner column CariID
                                // and the endorsement column CiroCariID. Otherwise a source ID
                                // would remain as an endorser.
                                cmd6.Parameters.AddWithValue("@hid", hId);
                                cmd6.Parameters.AddWithValue("@kid", kId);
                                cmd6.ExecuteNonQuery();
                            }

                            // The checkbox was read into silBelgede before any update ran. The
                            // delete or deactivate step therefore follows the choice made at
                            // confirmation time.
                            if (silBelgede)
                            {
                                // Kaynak cariyi Cariler tablosundan silmeyi dene, hata alırsa pasife (AktifMi=0) çek
                                try
                                {
                                    // The delete runs only after all references above are moved,
                                    // so rows in the re-pointed tables no longer point at the
                                    // source ID.
                                    using (SqlCommand cmdDelC = new SqlCommand("DELETE FROM Cariler WHERE CariID = @kid", con, tr))
                                    {
                                        cmdDelC.Parameters.AddWithValue("@kid", kId);
                                        cmdDelC.ExecuteNonQuery();
                                    }
                                }
                                catch
                                {
                                    // The new name is built from the label text captured for the
                                    // dialog, with a suffix that marks the account as merged.
                                    using (SqlCommand cmdPasifC = new SqlCommand("UPDATE Cariler SET AktifMi = 0, AdSoyad = @kad + ' (BİRLEŞTİRİLDİ)' WHERE CariID = @kid", con, tr))
                                    {
                                        // Runs if the delete throws. It deactivates and renames
                                        // the source in the same transaction instead of removing
                                        // it.
                                        cmdPasifC.Parameters.AddWithValue("@kid", kId);
                                        cmdPasifC.Parameters.AddWithValue("@kad", kAd);
                                        cmdPasifC.ExecuteNonQuery();
                                    }
                                }
                            }
                            else
                            {
                                // With the checkbox cleared the source is always kept but
                                // deactivated. For example, an account named "ABC" becomes "ABC
                                // (BİRLEŞTİRİLDİ)" with AktifMi 0.
                                using (SqlCommand cmdPasifC = new SqlCommand("UPDATE Cariler SET AktifMi = 0, AdSoyad = @kad + ' (BİRLEŞTİRİLDİ)' WHERE CariID = @kid", con, tr))
                                {
                                    cmdPasifC.Parameters.AddWithValue("@kid", kId);
                                    cmdPasifC.Parameters.AddWithValue("@kad", kAd);
                                    cmdPasifC.ExecuteNonQuery();
                                }
                            }

                            // Logger log at
                            try { Logger.Kaydet("Cari Birleştirme", "Cari Birleştir", $"'{kAd}' (ID: {kId}) carisi '{hAd}' (ID: {hId}) ile birleştirildi."); } catch { }

                            // Commit happens only after every re-point and the source cleanup have
                            // succeeded.
                            tr.Commit();

                            // Shown only after the commit, so this message means the changes are
                            // saved. The balance shown is the one computed before the updates ran.
                            XtraMessageBox.Show($"'{kAd}' carisi başarıyla '{hAd}' ana carisi altında birleştirildi.\r\nYeni güncel bakiye: {Math.Abs(birlesimBakiye):N2} TL {brlTxt} olarak güncellendi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Clearing the selections first resets the preview and disables the
                            // merge button. The reload then drops the source, because the list
                            // query only returns active accounts.
                            BtnTemizle_Click(null, null);
                            // The reload shows the account list without the source, because a
                            // deleted source no longer exists and a deactivated one has AktifMi =
                            // 0.
                            CariListesiniYukle();
                        }
                        catch (Exception exIn)
                        {
                            // Any failure inside the transaction undoes every change. The error is
                            // rethrown with a rollback message, and the outer catch shows it to
                            // the user.
                            tr.Rollback();
                            // The new exception carries only the inner message text. The outer
                            // catch turns it into an error dialog.
                            throw new Exception("Veritabanı işlemi sırasında hata oluştu ve tüm değişiklikler geri alındı: " + exIn.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows errors from opening the connection or starting the transaction, as well as
                // the rollback message rethrown above.
                XtraMessageBox.Show(ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so disposing falls through to
            // the base form, which disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the banner is docked at the top, the action group at the bottom, and
        /// a two-column table fills the rest with the source on the left and the target on the
        /// right at 50 percent each. The table is added to Controls first, so the docked bars are
        /// laid out before it and it takes the remaining space. The merge button starts disabled,
        /// and the click and EditValueChanged handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBanner = new PanelControl();
            this.lblBannerTitle = new LabelControl();
            this.lblBannerDesc = new LabelControl();
            this.tlpMain = new TableLayoutPanel();
            this.grpKaynak = new GroupControl();
            this.lblKaynakSecim = new LabelControl();
            this.sluKaynak = new SearchLookUpEdit();
            this.sluKaynakView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlKaynakDetay = new PanelControl();
            this.lblK1_Title = new LabelControl();
            this.lblK1_Val = new LabelControl();
            this.lblK2_Title = new LabelControl();
            this.lblK2_Val = new LabelControl();
            this.lblK3_Title = new LabelControl();
            this.lblK3_Val = new LabelControl();
            this.lblK4_Title = new LabelControl();
            this.lblK4_Val = new LabelControl();
            this.lblK5_Title = new LabelControl();
            this.lblK5_Val = new LabelControl();
            this.grpHedef = new GroupControl();
            this.lblHedefSecim = new LabelControl();
            this.sluHedef = new SearchLookUpEdit();
            this.sluHedefView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlHedefDetay = new PanelControl();
            this.lblH1_Title = new LabelControl();
            this.lblH1_Val = new LabelControl();
            this.lblH2_Title = new LabelControl();
            this.lblH2_Val = new LabelControl();
            this.lblH3_Title = new LabelControl();
            this.lblH3_Val = new LabelControl();
            this.lblH4_Title = new LabelControl();
            this.lblH4_Val = new LabelControl();
            this.lblH5_Title = new LabelControl();
            this.lblH5_Val = new LabelControl();
            this.grpIslem = new GroupControl();
            this.lblOzetBaslik = new LabelControl();
            this.lblOzetYeniBakiye = new LabelControl();
            this.lblOzetHareket = new LabelControl();
            this.chkKaynakSil = new CheckEdit();
            this.btnBirlestir = new SimpleButton();
            this.btnTemizle = new SimpleButton();
            this.btnKapat = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpKaynak)).BeginInit();
            this.grpKaynak.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynak.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynakView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlKaynakDetay)).BeginInit();
            this.pnlKaynakDetay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpHedef)).BeginInit();
            this.grpHedef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedef.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedefView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHedefDetay)).BeginInit();
            this.pnlHedefDetay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).BeginInit();
            this.grpIslem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkKaynakSil.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBanner
            // 
            this.pnlBanner.Appearance.BackColor = Color.FromArgb(245, 248, 252);
            this.pnlBanner.Appearance.Options.UseBackColor = true;
            this.pnlBanner.Controls.Add(this.lblBannerTitle);
            this.pnlBanner.Controls.Add(this.lblBannerDesc);
            this.pnlBanner.Dock = DockStyle.Top;
            this.pnlBanner.Location = new Point(0, 0);
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new Size(1000, 68);
            this.pnlBanner.TabIndex = 0;
            // 
            // lblBannerTitle
            // 
            this.lblBannerTitle.Appearance.Font = new Font("Segoe UI", 11.5F, FontStyle.Bold);
            this.lblBannerTitle.Appearance.ForeColor = Color.FromArgb(30, 60, 110);
            this.lblBannerTitle.Appearance.Options.UseFont = true;
            this.lblBannerTitle.Appearance.Options.UseForeColor = true;
            this.lblBannerTitle.Location = new Point(18, 12);
            this.lblBannerTitle.Name = "lblBannerTitle";
            this.lblBannerTitle.Size = new Size(425, 21);
            this.lblBannerTitle.TabIndex = 0;
            this.lblBannerTitle.Text = "CARİ KART BİRLEŞTİRME VE TEKİLLEŞTİRME SİHİRBAZI";
            // 
            // lblBannerDesc
            // 
            this.lblBannerDesc.Appearance.Font = new Font("Segoe UI", 8.8F);
            this.lblBannerDesc.Appearance.ForeColor = Color.FromArgb(100, 110, 125);
            this.lblBannerDesc.Appearance.Options.UseFont = true;
            this.lblBannerDesc.Appearance.Options.UseForeColor = true;
            this.lblBannerDesc.Location = new Point(19, 36);
            this.lblBannerDesc.Name = "lblBannerDesc";
            this.lblBannerDesc.Size = new Size(760, 15);
            this.lblBannerDesc.TabIndex = 1;
            this.lblBannerDesc.Text = "Mükerrer veya yanlışlıkla birden fazla açılmış müşteri/tedarikçi cari kartlarını tek bir ana caride birleştirir. Kaynak carinin tüm hareketleri devredilir.";
            // 
            // grpIslem
            // 
            this.grpIslem.AppearanceCaption.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.grpIslem.AppearanceCaption.Options.UseFont = true;
            this.grpIslem.Controls.Add(this.lblOzetBaslik);
            this.grpIslem.Controls.Add(this.lblOzetYeniBakiye);
            this.grpIslem.Controls.Add(this.lblOzetHareket);
            this.grpIslem.Controls.Add(this.chkKaynakSil);
            this.grpIslem.Controls.Add(this.btnBirlestir);
            this.grpIslem.Controls.Add(this.btnTemizle);
            this.grpIslem.Controls.Add(this.btnKapat);
            this.grpIslem.Dock = DockStyle.Bottom;
            this.grpIslem.Location = new Point(0, 485);
            this.grpIslem.Name = "grpIslem";
            this.grpIslem.Size = new Size(1000, 165);
            this.grpIslem.TabIndex = 2;
            this.grpIslem.Text = "3. BİRLEŞTİRME ÖNİZLEMESİ VE İŞLEM ONAYI";
            // 
            // lblOzetBaslik
            // 
            this.lblOzetBaslik.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            this.lblOzetBaslik.Appearance.ForeColor = Color.DarkSlateGray;
            this.lblOzetBaslik.Appearance.Options.UseFont = true;
            this.lblOzetBaslik.Appearance.Options.UseForeColor = true;
            this.lblOzetBaslik.Location = new Point(20, 34);
            this.lblOzetBaslik.Name = "lblOzetBaslik";
            this.lblOzetBaslik.Size = new Size(76, 17);
            this.lblOzetBaslik.TabIndex = 0;
            this.lblOzetBaslik.Text = "İşlem Özeti:";
            // 
            // lblOzetYeniBakiye
            // 
            this.lblOzetYeniBakiye.Appearance.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.lblOzetYeniBakiye.Appearance.ForeColor = Color.FromArgb(20, 110, 190);
            this.lblOzetYeniBakiye.Appearance.Options.UseFont = true;
            this.lblOzetYeniBakiye.Appearance.Options.UseForeColor = true;
            this.lblOzetYeniBakiye.Location = new Point(20, 58);
            this.lblOzetYeniBakiye.Name = "lblOzetYeniBakiye";
            this.lblOzetYeniBakiye.Size = new Size(236, 20);
            this.lblOzetYeniBakiye.TabIndex = 1;
            this.lblOzetYeniBakiye.Text = "Birleşim Sonrası Yeni Cari Bakiye: -";
            // 
            // lblOzetHareket
            // 
            this.lblOzetHareket.Appearance.Font = new Font("Segoe UI", 9.5F);
            this.lblOzetHareket.Appearance.ForeColor = Color.FromArgb(70, 80, 95);
            this.lblOzetHareket.Appearance.Options.UseFont = true;
            this.lblOzetHareket.Appearance.Options.UseForeColor = true;
            this.lblOzetHareket.Location = new Point(20, 86);
            this.lblOzetHareket.Name = "lblOzetHareket";
            this.lblOzetHareket.Size = new Size(232, 17);
            this.lblOzetHareket.TabIndex = 2;
            this.lblOzetHareket.Text = "Hedefe Devredilecek Toplam Hareket: -";
            // 
            // chkKaynakSil
            // 
            this.chkKaynakSil.EditValue = true;
            this.chkKaynakSil.Location = new Point(20, 116);
            this.chkKaynakSil.Name = "chkKaynakSil";
            this.chkKaynakSil.Properties.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.chkKaynakSil.Properties.Appearance.Options.UseFont = true;
            this.chkKaynakSil.Properties.Caption = "Kaynak cari kartını sistemden tamamen sil (Önerilen)";
            this.chkKaynakSil.Size = new Size(380, 20);
            this.chkKaynakSil.TabIndex = 3;
            // 
            // btnBirlestir
            // 
            this.btnBirlestir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBirlestir.Appearance.BackColor = Color.FromArgb(40, 150, 75);
            this.btnBirlestir.Appearance.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnBirlestir.Appearance.ForeColor = Color.White;
            this.btnBirlestir.Appearance.Options.UseBackColor = true;
            this.btnBirlestir.Appearance.Options.UseFont = true;
            this.btnBirlestir.Appearance.Options.UseForeColor = true;
            this.btnBirlestir.Enabled = false;
            this.btnBirlestir.Location = new Point(470, 55);
            this.btnBirlestir.Name = "btnBirlestir";
            this.btnBirlestir.Size = new Size(260, 48);
            this.btnBirlestir.TabIndex = 4;
            this.btnBirlestir.Text = "Seçilen Carileri Birleştir";
            this.btnBirlestir.Click += new EventHandler(this.BtnBirlestir_Click);
            // 
            // btnTemizle
            // 
            this.btnTemizle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTemizle.Appearance.Font = new Font("Segoe UI", 9F);
            this.btnTemizle.Appearance.Options.UseFont = true;
            this.btnTemizle.Location = new Point(745, 55);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new Size(130, 48);
            this.btnTemizle.TabIndex = 5;
            this.btnTemizle.Text = "Seçimleri Sıfırla";
            this.btnTemizle.Click += new EventHandler(this.BtnTemizle_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnKapat.Appearance.Font = new Font("Segoe UI", 9F);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Location = new Point(888, 55);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new Size(95, 48);
            this.btnKapat.TabIndex = 6;
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new EventHandler(this.BtnKapat_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.grpKaynak, 0, 0);
            this.tlpMain.Controls.Add(this.grpHedef, 1, 0);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 68);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new Padding(10);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.Size = new Size(1000, 417);
            this.tlpMain.TabIndex = 1;
            // 
            // grpKaynak
            // 
            this.grpKaynak.AppearanceCaption.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.grpKaynak.AppearanceCaption.ForeColor = Color.Firebrick;
            this.grpKaynak.AppearanceCaption.Options.UseFont = true;
            this.grpKaynak.AppearanceCaption.Options.UseForeColor = true;
            this.grpKaynak.Controls.Add(this.lblKaynakSecim);
            this.grpKaynak.Controls.Add(this.sluKaynak);
            this.grpKaynak.Controls.Add(this.pnlKaynakDetay);
            this.grpKaynak.Dock = DockStyle.Fill;
            this.grpKaynak.Location = new Point(13, 13);
            this.grpKaynak.Name = "grpKaynak";
            this.grpKaynak.Size = new Size(484, 391);
            this.grpKaynak.TabIndex = 0;
            this.grpKaynak.Text = "1. KAYNAK (KAPATILACAK / KALDIRILACAK CARİ)";
            // 
            // lblKaynakSecim
            // 
            this.lblKaynakSecim.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblKaynakSecim.Appearance.Options.UseFont = true;
            this.lblKaynakSecim.Location = new Point(15, 34);
            this.lblKaynakSecim.Name = "lblKaynakSecim";
            this.lblKaynakSecim.Size = new Size(169, 15);
            this.lblKaynakSecim.TabIndex = 0;
            this.lblKaynakSecim.Text = "Kaldırılacak Cari Kartı Seçiniz:";
            // 
            // sluKaynak
            // 
            this.sluKaynak.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sluKaynak.Location = new Point(15, 56);
            this.sluKaynak.Name = "sluKaynak";
            this.sluKaynak.Properties.Appearance.Font = new Font("Segoe UI", 9.5F);
            this.sluKaynak.Properties.Appearance.Options.UseFont = true;
            this.sluKaynak.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.sluKaynak.Properties.NullValuePrompt = "Cari adı, kodu veya telefonu ile arayınız...";
            this.sluKaynak.Properties.PopupView = this.sluKaynakView;
            this.sluKaynak.Size = new Size(454, 24);
            this.sluKaynak.TabIndex = 1;
            this.sluKaynak.EditValueChanged += new EventHandler(this.SluKaynak_EditValueChanged);
            // 
            // sluKaynakView
            // 
            this.sluKaynakView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.sluKaynakView.Name = "sluKaynakView";
            this.sluKaynakView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sluKaynakView.OptionsView.ShowGroupPanel = false;
            // 
            // pnlKaynakDetay
            // 
            this.pnlKaynakDetay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlKaynakDetay.Appearance.BackColor = Color.FromArgb(253, 248, 248);
            this.pnlKaynakDetay.Appearance.Options.UseBackColor = true;
            this.pnlKaynakDetay.Controls.Add(this.lblK1_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK1_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK2_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK2_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK3_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK3_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK4_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK4_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK5_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK5_Val);
            this.pnlKaynakDetay.Location = new Point(15, 92);
            this.pnlKaynakDetay.Name = "pnlKaynakDetay";
            this.pnlKaynakDetay.Size = new Size(454, 240);
            this.pnlKaynakDetay.TabIndex = 2;
            // 
            // lblK1_Title
            // 
            this.lblK1_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblK1_Title.Appearance.ForeColor = Color.Gray;
            this.lblK1_Title.Appearance.Options.UseFont = true;
            this.lblK1_Title.Appearance.Options.UseForeColor = true;
            this.lblK1_Title.Location = new Point(15, 15);
            this.lblK1_Title.Name = "lblK1_Title";
            this.lblK1_Title.Size = new Size(81, 13);
            this.lblK1_Title.TabIndex = 0;
            this.lblK1_Title.Text = "Cari Kodu / ID:";
            // 
            // lblK1_Val
            // 
            this.lblK1_Val.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblK1_Val.Appearance.Options.UseFont = true;
            this.lblK1_Val.Location = new Point(150, 15);
            this.lblK1_Val.Name = "lblK1_Val";
            this.lblK1_Val.Size = new Size(6, 15);
            this.lblK1_Val.TabIndex = 1;
            this.lblK1_Val.Text = "-";
            // 
            // lblK2_Title
            // 
            this.lblK2_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblK2_Title.Appearance.ForeColor = Color.Gray;
            this.lblK2_Title.Appearance.Options.UseFont = true;
            this.lblK2_Title.Appearance.Options.UseForeColor = true;
            this.lblK2_Title.Location = new Point(15, 45);
            this.lblK2_Title.Name = "lblK2_Title";
            this.lblK2_Title.Size = new Size(107, 13);
            this.lblK2_Title.TabIndex = 2;
            this.lblK2_Title.Text = "Müşteri / Cari Adı:";
            // 
            // lblK2_Val
            // 
            this.lblK2_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblK2_Val.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblK2_Val.Appearance.Options.UseFont = true;
            this.lblK2_Val.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblK2_Val.Location = new Point(150, 42);
            this.lblK2_Val.Name = "lblK2_Val";
            this.lblK2_Val.Size = new Size(285, 36);
            this.lblK2_Val.TabIndex = 3;
            this.lblK2_Val.Text = "-";
            // 
            // lblK3_Title
            // 
            this.lblK3_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblK3_Title.Appearance.ForeColor = Color.Gray;
            this.lblK3_Title.Appearance.Options.UseFont = true;
            this.lblK3_Title.Appearance.Options.UseForeColor = true;
            this.lblK3_Title.Location = new Point(15, 88);
            this.lblK3_Title.Name = "lblK3_Title";
            this.lblK3_Title.Size = new Size(97, 13);
            this.lblK3_Title.TabIndex = 4;
            this.lblK3_Title.Text = "Cari Tipi / Telefon:";
            // 
            // lblK3_Val
            // 
            this.lblK3_Val.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblK3_Val.Appearance.Options.UseFont = true;
            this.lblK3_Val.Location = new Point(150, 88);
            this.lblK3_Val.Name = "lblK3_Val";
            this.lblK3_Val.Size = new Size(6, 15);
            this.lblK3_Val.TabIndex = 5;
            this.lblK3_Val.Text = "-";
            // 
            // lblK4_Title
            // 
            this.lblK4_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblK4_Title.Appearance.ForeColor = Color.Gray;
            this.lblK4_Title.Appearance.Options.UseFont = true;
            this.lblK4_Title.Appearance.Options.UseForeColor = true;
            this.lblK4_Title.Location = new Point(15, 122);
            this.lblK4_Title.Name = "lblK4_Title";
            this.lblK4_Title.Size = new Size(124, 13);
            this.lblK4_Title.TabIndex = 6;
            this.lblK4_Title.Text = "Güncel Hesap Bakiyesi:";
            // 
            // lblK4_Val
            // 
            this.lblK4_Val.Appearance.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblK4_Val.Appearance.ForeColor = Color.Firebrick;
            this.lblK4_Val.Appearance.Options.UseFont = true;
            this.lblK4_Val.Appearance.Options.UseForeColor = true;
            this.lblK4_Val.Location = new Point(150, 118);
            this.lblK4_Val.Name = "lblK4_Val";
            this.lblK4_Val.Size = new Size(7, 21);
            this.lblK4_Val.TabIndex = 7;
            this.lblK4_Val.Text = "-";
            // 
            // lblK5_Title
            // 
            this.lblK5_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblK5_Title.Appearance.ForeColor = Color.Gray;
            this.lblK5_Title.Appearance.Options.UseFont = true;
            this.lblK5_Title.Appearance.Options.UseForeColor = true;
            this.lblK5_Title.Location = new Point(15, 165);
            this.lblK5_Title.Name = "lblK5_Title";
            this.lblK5_Title.Size = new Size(84, 13);
            this.lblK5_Title.TabIndex = 8;
            this.lblK5_Title.Text = "Bağlı Kayıtlar:";
            // 
            // lblK5_Val
            // 
            this.lblK5_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblK5_Val.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblK5_Val.Appearance.Options.UseFont = true;
            this.lblK5_Val.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblK5_Val.Location = new Point(150, 162);
            this.lblK5_Val.Name = "lblK5_Val";
            this.lblK5_Val.Size = new Size(285, 60);
            this.lblK5_Val.TabIndex = 9;
            this.lblK5_Val.Text = "-";
            // 
            // grpHedef
            // 
            this.grpHedef.AppearanceCaption.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.grpHedef.AppearanceCaption.ForeColor = Color.ForestGreen;
            this.grpHedef.AppearanceCaption.Options.UseFont = true;
            this.grpHedef.AppearanceCaption.Options.UseForeColor = true;
            this.grpHedef.Controls.Add(this.lblHedefSecim);
            this.grpHedef.Controls.Add(this.sluHedef);
            this.grpHedef.Controls.Add(this.pnlHedefDetay);
            this.grpHedef.Dock = DockStyle.Fill;
            this.grpHedef.Location = new Point(503, 13);
            this.grpHedef.Name = "grpHedef";
            this.grpHedef.Size = new Size(484, 391);
            this.grpHedef.TabIndex = 1;
            this.grpHedef.Text = "2. HEDEF (BİRLEŞTİRİLECEK / KORUNACAK ANA CARİ)";
            // 
            // lblHedefSecim
            // 
            this.lblHedefSecim.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblHedefSecim.Appearance.Options.UseFont = true;
            this.lblHedefSecim.Location = new Point(15, 34);
            this.lblHedefSecim.Name = "lblHedefSecim";
            this.lblHedefSecim.Size = new Size(170, 15);
            this.lblHedefSecim.TabIndex = 0;
            this.lblHedefSecim.Text = "Hedef Ana Cari Kartı Seçiniz:";
            // 
            // sluHedef
            // 
            this.sluHedef.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sluHedef.Location = new Point(15, 56);
            this.sluHedef.Name = "sluHedef";
            this.sluHedef.Properties.Appearance.Font = new Font("Segoe UI", 9.5F);
            this.sluHedef.Properties.Appearance.Options.UseFont = true;
            this.sluHedef.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.sluHedef.Properties.NullValuePrompt = "Hedef ana cariyi arayınız...";
            this.sluHedef.Properties.PopupView = this.sluHedefView;
            this.sluHedef.Size = new Size(454, 24);
            this.sluHedef.TabIndex = 1;
            this.sluHedef.EditValueChanged += new EventHandler(this.SluHedef_EditValueChanged);
            // 
            // sluHedefView
            // 
            this.sluHedefView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.sluHedefView.Name = "sluHedefView";
            this.sluHedefView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sluHedefView.OptionsView.ShowGroupPanel = false;
            // 
            // pnlHedefDetay
            // 
            this.pnlHedefDetay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHedefDetay.Appearance.BackColor = Color.FromArgb(248, 253, 248);
            this.pnlHedefDetay.Appearance.Options.UseBackColor = true;
            this.pnlHedefDetay.Controls.Add(this.lblH1_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH1_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH2_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH2_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH3_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH3_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH4_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH4_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH5_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH5_Val);
            this.pnlHedefDetay.Location = new Point(15, 92);
            this.pnlHedefDetay.Name = "pnlHedefDetay";
            this.pnlHedefDetay.Size = new Size(454, 240);
            this.pnlHedefDetay.TabIndex = 2;
            // 
            // lblH1_Title
            // 
            this.lblH1_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblH1_Title.Appearance.ForeColor = Color.Gray;
            this.lblH1_Title.Appearance.Options.UseFont = true;
            this.lblH1_Title.Appearance.Options.UseForeColor = true;
            this.lblH1_Title.Location = new Point(15, 15);
            this.lblH1_Title.Name = "lblH1_Title";
            this.lblH1_Title.Size = new Size(81, 13);
            this.lblH1_Title.TabIndex = 0;
            this.lblH1_Title.Text = "Cari Kodu / ID:";
            // 
            // lblH1_Val
            // 
            this.lblH1_Val.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblH1_Val.Appearance.Options.UseFont = true;
            this.lblH1_Val.Location = new Point(150, 15);
            this.lblH1_Val.Name = "lblH1_Val";
            this.lblH1_Val.Size = new Size(6, 15);
            this.lblH1_Val.TabIndex = 1;
            this.lblH1_Val.Text = "-";
            // 
            // lblH2_Title
            // 
            this.lblH2_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblH2_Title.Appearance.ForeColor = Color.Gray;
            this.lblH2_Title.Appearance.Options.UseFont = true;
            this.lblH2_Title.Appearance.Options.UseForeColor = true;
            this.lblH2_Title.Location = new Point(15, 45);
            this.lblH2_Title.Name = "lblH2_Title";
            this.lblH2_Title.Size = new Size(107, 13);
            this.lblH2_Title.TabIndex = 2;
            this.lblH2_Title.Text = "Müşteri / Cari Adı:";
            // 
            // lblH2_Val
            // 
            this.lblH2_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblH2_Val.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblH2_Val.Appearance.Options.UseFont = true;
            this.lblH2_Val.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblH2_Val.Location = new Point(150, 42);
            this.lblH2_Val.Name = "lblH2_Val";
            this.lblH2_Val.Size = new Size(285, 36);
            this.lblH2_Val.TabIndex = 3;
            this.lblH2_Val.Text = "-";
            // 
            // lblH3_Title
            // 
            this.lblH3_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblH3_Title.Appearance.ForeColor = Color.Gray;
            this.lblH3_Title.Appearance.Options.UseFont = true;
            this.lblH3_Title.Appearance.Options.UseForeColor = true;
            this.lblH3_Title.Location = new Point(15, 88);
            this.lblH3_Title.Name = "lblH3_Title";
            this.lblH3_Title.Size = new Size(97, 13);
            this.lblH3_Title.TabIndex = 4;
            this.lblH3_Title.Text = "Cari Tipi / Telefon:";
            // 
            // lblH3_Val
            // 
            this.lblH3_Val.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblH3_Val.Appearance.Options.UseFont = true;
            this.lblH3_Val.Location = new Point(150, 88);
            this.lblH3_Val.Name = "lblH3_Val";
            this.lblH3_Val.Size = new Size(6, 15);
            this.lblH3_Val.TabIndex = 5;
            this.lblH3_Val.Text = "-";
            // 
            // lblH4_Title
            // 
            this.lblH4_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblH4_Title.Appearance.ForeColor = Color.Gray;
            this.lblH4_Title.Appearance.Options.UseFont = true;
            this.lblH4_Title.Appearance.Options.UseForeColor = true;
            this.lblH4_Title.Location = new Point(15, 122);
            this.lblH4_Title.Name = "lblH4_Title";
            this.lblH4_Title.Size = new Size(124, 13);
            this.lblH4_Title.TabIndex = 6;
            this.lblH4_Title.Text = "Güncel Hesap Bakiyesi:";
            // 
            // lblH4_Val
            // 
            this.lblH4_Val.Appearance.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblH4_Val.Appearance.ForeColor = Color.ForestGreen;
            this.lblH4_Val.Appearance.Options.UseFont = true;
            this.lblH4_Val.Appearance.Options.UseForeColor = true;
            this.lblH4_Val.Location = new Point(150, 118);
            this.lblH4_Val.Name = "lblH4_Val";
            this.lblH4_Val.Size = new Size(7, 21);
            this.lblH4_Val.TabIndex = 7;
            this.lblH4_Val.Text = "-";
            // 
            // lblH5_Title
            // 
            this.lblH5_Title.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblH5_Title.Appearance.ForeColor = Color.Gray;
            this.lblH5_Title.Appearance.Options.UseFont = true;
            this.lblH5_Title.Appearance.Options.UseForeColor = true;
            this.lblH5_Title.Location = new Point(15, 165);
            this.lblH5_Title.Name = "lblH5_Title";
            this.lblH5_Title.Size = new Size(84, 13);
            this.lblH5_Title.TabIndex = 8;
            this.lblH5_Title.Text = "Bağlı Kayıtlar:";
            // 
            // lblH5_Val
            // 
            this.lblH5_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblH5_Val.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblH5_Val.Appearance.Options.UseFont = true;
            this.lblH5_Val.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblH5_Val.Location = new Point(150, 162);
            this.lblH5_Val.Name = "lblH5_Val";
            this.lblH5_Val.Size = new Size(285, 60);
            this.lblH5_Val.TabIndex = 9;
            this.lblH5_Val.Text = "-";
            // 
            // frmCariBirlestir
            // 
            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.grpIslem);
            this.Controls.Add(this.pnlBanner);
            this.MinimumSize = new Size(880, 580);
            this.Name = "frmCariBirlestir";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cari Hesap Kartı Birleştirme ve Tekilleştirme";
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpKaynak)).EndInit();
            this.grpKaynak.ResumeLayout(false);
            this.grpKaynak.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynak.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynakView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlKaynakDetay)).EndInit();
            this.pnlKaynakDetay.ResumeLayout(false);
            this.pnlKaynakDetay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpHedef)).EndInit();
            this.grpHedef.ResumeLayout(false);
            this.grpHedef.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedef.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedefView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHedefDetay)).EndInit();
            this.pnlHedefDetay.ResumeLayout(false);
            this.pnlHedefDetay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).EndInit();
            this.grpIslem.ResumeLayout(false);
            this.grpIslem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkKaynakSil.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
