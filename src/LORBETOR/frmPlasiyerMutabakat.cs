/*
 * Builds an end-of-day reconciliation screen for field sales staff over an inclusive date range,
 * optionally narrowed to one person. Sorgula reads field orders, direct collections, delivery
 * counts and cash already handed to the central cash account, and folds them into one summary row
 * per person through a shared case-insensitive dictionary. Focusing a summary row loads that
 * person's orders into the lower grid. NakitKasayaTeslimAl records a cash hand-over whose
 * description text is what Sorgula later matches back to a person. The refresh then runs again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace LORBETOR._4
{
    /// <summary>
    /// Form with a filter strip on top, and below it a summary grid over a detail grid split
    /// horizontally.
    /// </summary>
    public class frmPlasiyerMutabakat : XtraForm
    {
        /// <summary>
        /// Start of the range; Sorgula and SeciliPlasiyerDetay use only its date part, from
        /// midnight.
        /// </summary>
        private DateEdit deBas;
        /// <summary>
        /// End of the range, widened to the last second of that day, so a single day is selected
        /// when both editors hold the same date.
        /// </summary>
        private DateEdit deBit;
        /// <summary>
        /// Person filter; index 0 is always "Tümü", meaning no filter, and typing is disabled so
        /// the text is always one of the loaded items.
        /// </summary>
        private ComboBoxEdit cmbPlasiyer;
        /// <summary>
        /// Summary grid, one row per person; its "Plasiyer" and "Kalan Nakit" columns are read back
        /// by the detail and hand-over code.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcOzet;
        /// <summary>
        /// Detail grid, refilled each time the focused summary row changes.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcDetay;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOzet;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetay;
        private SimpleButton btnSorgula;
        private SimpleButton btnKasayaTeslimAl;
        private SimpleButton btnYazdir;
        private SimpleButton btnExcel;
        private SimpleButton btnKapat;

        public frmPlasiyerMutabakat()
        {
            this.Text = "Plasiyer Gün Sonu Mutabakat & Kasa Teslimatı";
            this.Size = new System.Drawing.Size(1160, 680);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            BuildUi();
            // The person list is filled before the first query because Sorgula reads
            // cmbPlasiyer.Text to decide whether to filter.
            this.Load += (s, e) => { PlasiyerleriYukle(); Sorgula(); };
        }

        /// <summary>
        /// Creates all controls in code and wires their events; the hand-over button also depends
        /// on two permissions checked at the end.
        /// </summary>
        private void BuildUi()
        {
            PanelControl pnl = new PanelControl { Dock = System.Windows.Forms.DockStyle.Top, Height = 58 };
            deBas = new DateEdit { Location = new System.Drawing.Point(12, 18), Width = 115 };
            deBit = new DateEdit { Location = new System.Drawing.Point(135, 18), Width = 115 };
            deBas.DateTime = DateTime.Today;
            deBit.DateTime = DateTime.Today;

            SimpleButton btnBugun = new SimpleButton { Text = "Bugün", Location = new System.Drawing.Point(258, 16), Size = new System.Drawing.Size(65, 28) };
            SimpleButton btnBuAy = new SimpleButton { Text = "Bu Ay", Location = new System.Drawing.Point(329, 16), Size = new System.Drawing.Size(65, 28) };
            cmbPlasiyer = new ComboBoxEdit { Location = new System.Drawing.Point(402, 18), Width = 175 };
            cmbPlasiyer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            btnSorgula = new SimpleButton { Text = "🔍 Hesapla", Location = new System.Drawing.Point(585, 16), Size = new System.Drawing.Size(95, 28) };
            btnKasayaTeslimAl = new SimpleButton { Text = "💵 Nakdi Kasaya Teslim Al", Location = new System.Drawing.Point(688, 16), Size = new System.Drawing.Size(195, 28) };
            btnKasayaTeslimAl.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            btnKasayaTeslimAl.Appearance.ForeColor = System.Drawing.Color.White;
            btnKasayaTeslimAl.Appearance.Options.UseBackColor = true;
            btnKasayaTeslimAl.Appearance.Options.UseForeColor = true;

            btnYazdir = new SimpleButton { Text = "🖨️ Yazdır", Location = new System.Drawing.Point(891, 16), Size = new System.Drawing.Size(85, 28) };
            btnExcel = new SimpleButton { Text = "📊 Excel", Location = new System.Drawing.Point(984, 16), Size = new System.Drawing.Size(80, 28) };
            btnKapat = new SimpleButton { Text = "Kapat", Location = new System.Drawing.Point(1072, 16), Size = new System.Drawing.Size(70, 28), Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right };

            pnl.Controls.AddRange(new System.Windows.Forms.Control[] { deBas, deBit, btnBugun, btnBuAy, cmbPlasiyer, btnSorgula, btnKasayaTeslimAl, btnYazdir, btnExcel, btnKapat });

            // Vertical stacking (Horizontal = false) puts the summary above the detail, with the
            // summary given 310 pixels.
            SplitContainerControl split = new SplitContainerControl { Dock = System.Windows.Forms.DockStyle.Fill, Horizontal = false, SplitterPosition = 310 };
            gcOzet = new DevExpress.XtraGrid.GridControl { Dock = System.Windows.Forms.DockStyle.Fill };
            gvOzet = new DevExpress.XtraGrid.Views.Grid.GridView(gcOzet);
            gvOzet.OptionsBehavior.Editable = false;
            gvOzet.OptionsView.ShowGroupPanel = false;
            gcOzet.MainView = gvOzet;

            gcDetay = new DevExpress.XtraGrid.GridControl { Dock = System.Windows.Forms.DockStyle.Fill };
            gvDetay = new DevExpress.XtraGrid.Views.Grid.GridView(gcDetay);
            gvDetay.OptionsBehavior.Editable = false;
            gvDetay.OptionsView.ShowGroupPanel = false;
            gcDetay.MainView = gvDetay;

            split.Panel1.Controls.Add(gcOzet);
            split.Panel2.Controls.Add(gcDetay);
            this.Controls.Add(split);
            // The top panel is added after the fill-docked split so that it takes the top strip
            // and the split fills only the space left below it.
            this.Controls.Add(pnl);

            btnBugun.Click += (s, e) => { deBas.DateTime = DateTime.Today; deBit.DateTime = DateTime.Today; Sorgula(); };
            // "Bu Ay" runs from the first day of the current month through today, then re-queries.
            btnBuAy.Click += (s, e) => { deBas.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); deBit.DateTime = DateTime.Today; Sorgula(); };
            btnSorgula.Click += (s, e) => Sorgula();
            btnKasayaTeslimAl.Click += (s, e) => NakitKasayaTeslimAl();
            btnYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcOzet, gvOzet, $"Plasiyer Mutabakat ({deBas.DateTime:dd.MM.yyyy} - {deBit.DateTime:dd.MM.yyyy})");
            btnExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcOzet, $"PlasiyerMutabakat_{DateTime.Now:yyyyMMdd}");
            btnKapat.Click += (s, e) => this.Close();
            // Each focus change in the summary reloads the detail from the database.
            gvOzet.FocusedRowChanged += (s, e) => SeciliPlasiyerDetay();
            
            // The button is disabled unless the user holds both permissions; NakitKasayaTeslimAl
            // checks both again when it runs.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilMutabakatMesaj") || !KullaniciSession.YetkiVarMi("ofis.kasaEkle"))
            {
                btnKasayaTeslimAl.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the person filter from active users, showing the full name or, when that is blank,
        /// the login name.
        /// </summary>
        private void PlasiyerleriYukle()
        {
            cmbPlasiyer.Properties.Items.Clear();
            cmbPlasiyer.Properties.Items.Add("Tümü");
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT AdSoyad, KullaniciAdi FROM Kullanicilar WHERE IsActive = 1 ORDER BY AdSoyad", conn))
                    using (SqlDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            string ad = rd["AdSoyad"]?.ToString();
                            // A blank AdSoyad falls back to KullaniciAdi; a null value becomes an
                            // empty string and is skipped by the next check.
                            if (string.IsNullOrWhiteSpace(ad)) ad = rd["KullaniciAdi"]?.ToString() ?? "";
                            // Names are added only once, so two users with the same display name
                            // give a single entry.
                            if (!string.IsNullOrWhiteSpace(ad) && !cmbPlasiyer.Properties.Items.Contains(ad))
                                cmbPlasiyer.Properties.Items.Add(ad);
                        }
                    }
                }
            }
            catch { }
            // Choosing index 0 starts with no filter, whether or not any names loaded.
            cmbPlasiyer.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs four queries over one connection and merges their results per person in map before
        /// building the summary table. The order matters: the last query can credit only names the
        /// first three have already added.
        /// </summary>
        private void Sorgula()
        {
            DateTime bas = deBas.DateTime.Date;
            // Example: a range ending on the 15th gives an upper bound of 23:59:59 on the 15th,
            // which the queries compare with <=.
            DateTime bit = deBit.DateTime.Date.AddDays(1).AddSeconds(-1);
            string seciliPl = cmbPlasiyer.Text;
            // An empty selection or "Tümü" means every person is included; any other text acts as
            // a case-insensitive exact-name filter applied in C# after each read.
            bool tumu = string.IsNullOrWhiteSpace(seciliPl) || seciliPl == "Tümü";

            // Case-insensitive keys merge "ali" and "ALI" into one summary row.
            var map = new System.Collections.Generic.Dictionary<string, PlasiyerOzetSatiri>(StringComparer.OrdinalIgnoreCase);

            // Local helper that returns the row for a name, creating it on first use; keys are
            // trimmed, so "Ali " and "Ali" also share a row.
            PlasiyerOzetSatiri GetOrAdd(string name)
            {
                // Blank or null names are grouped under "(Bilinmeyen)", the same label the SQL
                // uses for empty creators.
                string key = string.IsNullOrWhiteSpace(name) ? "(Bilinmeyen)" : name.Trim();
                if (!map.TryGetValue(key, out var row))
                {
                    row = new PlasiyerOzetSatiri { Plasiyer = key };
                    map[key] = row;
                }
                return row;
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1) Sahada kesilen siparişler ve tahsilatları (ödeme şekli bazında)
                    using (SqlCommand cmd = new SqlCommand(@"
                    SELECT COALESCE(NULLIF(Olusturan, N''), N'(Bilinmeyen)') AS Plasiyer,
                           GenelToplam, COALESCE(OdemeSekli, N'') AS OdemeSekli,
                           COALESCE(AlinanOdeme, 0) AS AlinanOdeme, COALESCE(Aciklama, N'') AS Aciklama
                    FROM SahaTeklifleri
                    WHERE Tarih >= @bas AND Tarih <= @bit AND COALESCE(Durum, N'') <> N'Iptal'", conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                string p = rd["Plasiyer"].ToString();
                                // Rows for other people are skipped before GetOrAdd, so
                                // filtered-out people never get a summary row.
                                if (!tumu && !string.Equals(p, seciliPl, StringComparison.OrdinalIgnoreCase)) continue;

                                var row = GetOrAdd(p);
                                decimal t = rd["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(rd["GenelToplam"]) : 0m;
                                decimal a = rd["AlinanOdeme"] != DBNull.Value ? Convert.ToDecimal(rd["AlinanOdeme"]) : 0m;
                                // Payment method and description are searched together, so a
                                // keyword in either field sets the payment bucket.
                                string o = rd["OdemeSekli"]?.ToString() + " " + rd["Aciklama"]?.ToString();

                                // Every non-cancelled order counts toward the order count and the
                                // total, whatever its payment bucket.
                                row.SiparisAdet++;
                                row.SiparisTutar += t;
                                // The checks run in order and the first match wins: text holding
                                // both "Nakit" and "Kart" counts as cash. The received amount is
                                // used when it is positive; otherwise the full total is used.
                                // Example: "Kart" with total 500 and 300 received adds 300 to
                                // card; "Nakit" with 0 received adds 500 to cash.
                                if (o.IndexOf("Nakit", StringComparison.OrdinalIgnoreCase) >= 0)
                                    row.Nakit += (a > 0 ? a : t);
                                else if (o.IndexOf("Kart", StringComparison.OrdinalIgnoreCase) >= 0 || o.IndexOf("POS", StringComparison.OrdinalIgnoreCase) >= 0)
                                    row.KrediKarti += (a > 0 ? a : t);
                                else if (o.IndexOf("Havale", StringComparison.OrdinalIgnoreCase) >= 0 || o.IndexOf("EFT", StringComparison.OrdinalIgnoreCase) >= 0)
                                    row.Havale += (a > 0 ? a : t);
                                else if (o.IndexOf("Veresiye", StringComparison.OrdinalIgnoreCase) >= 0 || a == 0m)
                                    row.Veresiye += t;
                            }
                        }
                    }

                    // 2) Direkt tahsilatlar (Kasa carisi hariç)
                    using (SqlCommand cmd = new SqlCommand(@"
                    SELECT COALESCE(NULLIF(u.AdSoyad, N''), u.KullaniciAdi, N'(Ofis)') AS Plasiyer,
                           ch.IslemTipi, ch.Tutar, COALESCE(ch.Aciklama, N'') AS Aciklama
                    FROM CariHareketler ch
                    LEFT JOIN Cariler c ON c.CariID = ch.CariID
                    LEFT JOIN Kullanicilar u ON u.KullaniciID = ch.KullaniciID
                    WHERE ch.Tarih >= @bas AND ch.Tarih <= @bit
                      AND COALESCE(c.CariTipi, N'') <> N'Kasa'
                      AND ch.IslemTipi = N'Alacak'
                      AND (COALESCE(ch.Aciklama, N'') LIKE N'%TAHSİLAT%' OR COALESCE(ch.Aciklama, N'') LIKE N'%TAHSILAT%')", conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                // The SQL names the person by full name, then login name, and uses
                                // "(Ofis)" when the movement has no linked user; only "Alacak"
                                // rows whose description contains either spelling of "TAHSİLAT",
                                // on non-cash-account entities, reach this loop.
                                string p = rd["Plasiyer"].ToString();
                                if (!tumu && !string.Equals(p, seciliPl, StringComparison.OrdinalIgnoreCase)) continue;

                                var row = GetOrAdd(p);
                                row.DirektTahsilat += rd["Tutar"] != DBNull.Value ? Convert.ToDecimal(rd["Tutar"]) : 0m;
                            }
                        }
                    }

                    // 3) Teslimat kalemleri
                    using (SqlCommand cmd = new SqlCommand(@"
                    SELECT COALESCE(NULLIF(Kullanici, N''), N'(Bilinmeyen)') AS Plasiyer, COUNT(1) AS Adet
                    FROM TeslimatHareketleri
                    WHERE Tarih >= @bas AND Tarih <= @bit
                    GROUP BY COALESCE(NULLIF(Kullanici, N''), N'(Bilinmeyen)')", conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                string p = rd["Plasiyer"].ToString();
                                if (!tumu && !string.Equals(p, seciliPl, StringComparison.OrdinalIgnoreCase)) continue;
                                var row = GetOrAdd(p);
                                // The SQL has already grouped by user, so each read adds that
                                // user's delivery-line count; += lets names that differ only by
                                // case or trailing spaces add up in one row.
                                row.TeslimatAdet += Convert.ToInt32(rd["Adet"]);
                            }
                        }
                    }

                    // 4) Kasaya nakit teslim edilenler (Hangi plasiyerden gelmiş?)
                    using (SqlCommand cmd = new SqlCommand(@"
                    SELECT ch.Tutar, COALESCE(ch.Aciklama, N'') AS Aciklama
                    FROM CariHareketler ch
                    INNER JOIN Cariler c ON c.CariID = ch.CariID
                    WHERE c.CariTipi = N'Kasa' AND ch.Tarih >= @bas AND ch.Tarih <= @bit
                      AND ch.IslemTipi = N'Alacak'
                      AND COALESCE(ch.Aciklama, N'') LIKE N'Plasiyer Kasa Teslimi:%'", conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                // Hand-over records carry no user column, so the person is
                                // recognised from the description text written by
                                // NakitKasayaTeslimAl.
                                string desc = rd["Aciklama"].ToString();
                                decimal miktar = rd["Tutar"] != DBNull.Value ? Convert.ToDecimal(rd["Tutar"]) : 0m;
                                // The first map key found anywhere in the description receives the
                                // whole amount and the search stops. A hand-over for someone with
                                // no activity from the earlier queries matches no key and is not
                                // shown.
                                foreach (var kvp in map)
                                {
                                    if (desc.IndexOf(kvp.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        kvp.Value.KasayaTeslimEdilen += miktar;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Column names double as grid captions, and SeciliPlasiyerDetay and
                    // NakitKasayaTeslimAl read cells by these exact names.
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Plasiyer", typeof(string));
                    dt.Columns.Add("Sipariş Adet", typeof(int));
                    dt.Columns.Add("Sipariş Tutar", typeof(decimal));
                    dt.Columns.Add("Nakit (Sipariş)", typeof(decimal));
                    dt.Columns.Add("Kredi Kartı", typeof(decimal));
                    dt.Columns.Add("Havale / EFT", typeof(decimal));
                    dt.Columns.Add("Veresiye", typeof(decimal));
                    dt.Columns.Add("Direkt Tahsilat", typeof(decimal));
                    dt.Columns.Add("Teslimat Kalem", typeof(int));
                    dt.Columns.Add("Kasaya Teslim Edilen", typeof(decimal));
                    dt.Columns.Add("Kalan Nakit", typeof(decimal));

                    // People with the most orders plus direct collections come first.
                    foreach (var x in map.Values.OrderByDescending(x => x.SiparisTutar + x.DirektTahsilat))
                    {
                        dt.Rows.Add(x.Plasiyer, x.SiparisAdet, x.SiparisTutar, x.Nakit, x.KrediKarti, x.Havale, x.Veresiye, x.DirektTahsilat, x.TeslimatAdet, x.KasayaTeslimEdilen, x.KalanNakit);
                    }

                    // Columns are generated from the DataTable when it is bound, so formatting is
                    // applied after binding; every decimal column shows two decimals.
                    gcOzet.DataSource = dt;
                    foreach (GridColumn col in gvOzet.Columns)
                    {
                        if (col.ColumnType == typeof(decimal))
                        {
                            col.DisplayFormat.FormatType = FormatType.Numeric;
                            col.DisplayFormat.FormatString = "N2";
                        }
                    }
                    // Rebinding can change the focused row, so the detail is reloaded explicitly
                    // to stay in step.
                    SeciliPlasiyerDetay();
                }
            }
            catch (Exception ex)
            {
                // A failure in any query leaves both grids with their earlier data and only shows
                // the message.
                XtraMessageBox.Show("Mutabakat verisi alınamadı: " + ex.Message);
            }
        }

        private void Yenile(object s, System.EventArgs e)
        {
            PlasiyerleriYukle();
            Sorgula();
        }

        /// <summary>
        /// Loads the focused person's orders in the same date range, newest first; with no focused
        /// row the detail is cleared.
        /// </summary>
        private void SeciliPlasiyerDetay()
        {
            if (gvOzet.FocusedRowHandle < 0) { gcDetay.DataSource = null; return; }
            string pl = gvOzet.GetRowCellValue(gvOzet.FocusedRowHandle, "Plasiyer")?.ToString() ?? "";
            DateTime bas = deBas.DateTime.Date, bit = deBit.DateTime.Date.AddDays(1).AddSeconds(-1);

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                using (SqlDataAdapter da = new SqlDataAdapter(@"
                    SELECT st.Tarih, st.TeklifNo AS [Fiş No], COALESCE(st.BelgeTipi, N'Bekleyen Teklif') AS [Tür],
                           COALESCE(c.AdSoyad, st.MobilCariAdi, N'') AS [Cari],
                           st.GenelToplam AS [Tutar], COALESCE(st.OdemeSekli, N'') AS [Ödeme Şekli],
                           COALESCE(st.AlinanOdeme, 0) AS [Alınan], st.Durum
                    FROM SahaTeklifleri st
                    LEFT JOIN Cariler c ON c.CariID = st.CariID
                    WHERE st.Tarih >= @bas AND st.Tarih <= @bit
                      AND COALESCE(NULLIF(st.Olusturan, N''), N'(Bilinmeyen)') = @pl
                    ORDER BY st.Tarih DESC", conn))
                {
                    da.SelectCommand.Parameters.AddWithValue("@bas", bas);
                    da.SelectCommand.Parameters.AddWithValue("@bit", bit);
                    da.SelectCommand.Parameters.AddWithValue("@pl", pl);
                    DataTable dt = new DataTable();
                    // Fill opens and closes the still-closed connection by itself.
                    da.Fill(dt);
                    gcDetay.DataSource = dt;
                }
            }
            catch { }
        }

        /// <summary>
        /// Records cash received from the focused person as an "Alacak" movement on the central
        /// cash account, then refreshes the summary.
        /// </summary>
        private void NakitKasayaTeslimAl()
        {
            // Each permission check returns early when it reports false; the button's enabled
            // state from BuildUi is not relied on.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Plasiyer Kasa Teslimi")) return;
            if (!YetkiSistemi.UyariGosterIfYok("ofis.kasaEkle", "Kasa Gelir Ekleme")) return;
            
            if (gvOzet.FocusedRowHandle < 0) return;
            string pl = gvOzet.GetRowCellValue(gvOzet.FocusedRowHandle, "Plasiyer")?.ToString() ?? "";
            decimal kalanNakit = Convert.ToDecimal(gvOzet.GetRowCellValue(gvOzet.FocusedRowHandle, "Kalan Nakit") ?? 0m);
            decimal direktTahsilat = Convert.ToDecimal(gvOzet.GetRowCellValue(gvOzet.FocusedRowHandle, "Direkt Tahsilat") ?? 0m);
            // Suggests the cash not yet handed over, or the direct collections when nothing is
            // left. Example: cash 1200 with 800 already handed over suggests 400; with 1200 handed
            // over it suggests the direct-collection total.
            decimal onerilen = kalanNakit > 0 ? kalanNakit : direktTahsilat;
            
            string deger = DevExpress.XtraEditors.XtraInputBox.Show($"{pl} personelinden Merkez Kasaya teslim alınacak nakit tutarı giriniz (TL):", "Plasiyer Kasa Teslimatı", onerilen.ToString("N2"));
            // An empty or cancelled input box ends the method without writing anything.
            if (string.IsNullOrWhiteSpace(deger)) return;
            // The amount is parsed with Turkish number rules, so "1.250,50" becomes 1250.50; zero,
            // negative or unparseable input is rejected.
            if (!decimal.TryParse(deger.Trim(), NumberStyles.Any, new CultureInfo("tr-TR"), out decimal miktar) || miktar <= 0)
            {
                XtraMessageBox.Show("Geçerli bir tutar giriniz.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    int kasaId = 0;
                    // The central cash account is found by type and the exact name "MERKEZ KASA".
                    using (SqlCommand q = new SqlCommand("SELECT CariID FROM Cariler WHERE CariTipi = N'Kasa' AND AdSoyad = N'MERKEZ KASA'", conn))
                    {
                        object val = q.ExecuteScalar();
                        if (val != null && val != DBNull.Value) kasaId = Convert.ToInt32(val);
                    }
                    // When the account is missing it is created once, and OUTPUT INSERTED.CariID
                    // returns its new key for the movement below.
                    if (kasaId <= 0)
                    {
                        using (SqlCommand ic = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (N'KASA-01', N'MERKEZ KASA', N'Kasa', 1)", conn))
                            kasaId = Convert.ToInt32(ic.ExecuteScalar());
                    }

                    // The "Plasiyer Kasa Teslimi:" prefix and the person's name are what Sorgula's
                    // fourth query matches, first by LIKE and then by name substring. The date in
                    // the text is the range start.
                    string hm = $"Plasiyer Kasa Teslimi: {pl} ({deBas.DateTime:dd.MM.yyyy})";
                    using (SqlCommand ic = new SqlCommand(@"
                    INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, KullaniciID)
                    VALUES (@cid, @tar, N'Alacak', @tutar, @ack, @uid)", conn))
                    {
                        ic.Parameters.AddWithValue("@cid", kasaId);
                        // The movement is stamped with the current time, so it counts in whatever
                        // range contains the moment of recording, not the range start named in the
                        // text.
                        ic.Parameters.AddWithValue("@tar", DateTime.Now);
                        ic.Parameters.AddWithValue("@tutar", miktar);
                        ic.Parameters.AddWithValue("@ack", hm);
                        ic.Parameters.AddWithValue("@uid", KullaniciSession.ID);
                        ic.ExecuteNonQuery();
                        Logger.Kaydet("Plasiyer Kasa Teslimatı", "Mobil Saha", $"{pl}: {miktar:N2} TL");
                        XtraMessageBox.Show($"{miktar:N2} TL Merkez Kasaya başarıyla işlendi.", "Başarılı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // Re-running the query moves the amount into "Kasaya Teslim Edilen" and
                        // lowers "Kalan Nakit".
                        Sorgula();
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kasa kaydı hatası: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Per-person totals accumulated by Sorgula and copied into one summary table row each.
        /// </summary>
        private sealed class PlasiyerOzetSatiri
        {
            public string Plasiyer { get; set; }
            public int SiparisAdet { get; set; }
            public decimal SiparisTutar { get; set; }
            /// <summary>
            /// Order cash only; direct collections are kept separately in DirektTahsilat and do not
            /// enter KalanNakit.
            /// </summary>
            public decimal Nakit { get; set; }
            public decimal KrediKarti { get; set; }
            public decimal Havale { get; set; }
            public decimal Veresiye { get; set; }
            public decimal DirektTahsilat { get; set; }
            public int TeslimatAdet { get; set; }
            /// <summary>
            /// Sum of cash hand-over records whose description first matched this person's name.
            /// </summary>
            public decimal KasayaTeslimEdilen { get; set; }
            /// <summary>
            /// Cash still expected from the person, never below zero. Example: 1200 cash with 800
            /// handed over gives 400; with 1500 handed over it gives 0.
            /// </summary>
            public decimal KalanNakit => Math.Max(0m, Nakit - KasayaTeslimEdilen);
        }
    }
}
