/*
 * Loads the cari list, the due-reminder list and the bottom summary totals into the form's
 * DevExpress grids, and keeps the right-hand detail labels and button captions in step with
 * whichever cari row is focused. TumSistemiYenile is the refresh entry point: it runs
 * ListeyiDoldur (which ends by calling AltToplamlariGüncelle) and HatirlatmalariGetir while
 * _isRefreshing is set, then restores the previously selected cari and replays the focus handler.
 * Focus changes share seciliCariID and _isRefreshing with the rest of the form, so the handler can
 * skip the statement reload during a refresh. Grid event handlers for the movements grid rewrite
 * description text for display and swap certain description cells to a read-only editor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {
        protected override void OnLoad(EventArgs e)
        {
            // The base call runs first so the form's Load handlers finish before the radio default
            // and the data fill below are applied.
            base.OnLoad(e);
            
            // Filtre radyo grubu başlangıçta boşsa varsayılan "Müşteri" (1) seçelim
            if (radioGroupFiltre != null && radioGroupFiltre.SelectedIndex == -1)
            {
                // Index 1 is the customer filter in ListeyiDoldur's index-to-filter mapping, so a
                // first open with nothing selected lists customers only.
                radioGroupFiltre.SelectedIndex = 1;
            }
            
            // Layouts are restored after the fill because PopulateColumns creates the grid columns
            // only once a data source is bound, and a saved layout needs those columns to exist.
            TumSistemiYenile();
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
        }

        /// <summary>
        /// Full refresh of the list and reminders that keeps the user on the same cari; call this
        /// after any change that can alter balances or reminders.
        /// </summary>
        private void TumSistemiYenile()
        {
            // Rebinding the grid raises FocusedRowChanged, which overwrites seciliCariID with
            // whatever row lands in focus, so the selection is captured before anything is
            // reloaded.
            int currentSelectedCariID = seciliCariID;
            // While this flag is true the focus handler skips EkstreyiDoldur, so the several focus
            // changes caused by rebinding do not each reload the statement from the database.
            _isRefreshing = true;
            try
            {
                ListeyiDoldur();
                HatirlatmalariGetir();
            }
            finally
            {
                // Cleared in finally so a failed fill cannot leave the form permanently skipping
                // statement loads.
                _isRefreshing = false;
                seciliCariID = currentSelectedCariID;
                if (gvCariler != null && seciliCariID > 0)
                {
                    int newHandle = gvCariler.LocateByValue("CariID", seciliCariID);
                    if (newHandle >= 0)
                    {
                        // LocateByValue returns a negative handle when the cari is no longer in
                        // the filtered list (for example after switching to the supplier filter);
                        // in that case focus is left wherever the rebind put it.
                        gvCariler.FocusedRowHandle = newHandle;
                        // Query filters can make the same row handle reopen a different cari
                        // after refresh. Force the right panel/ekstre state to match row content.
                        GvCariler_FocusedRowChanged(gvCariler, new FocusedRowChangedEventArgs(-1, newHandle));
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds the cari grid from the active-cari view joined with the Cariler table, applying
        /// the radio filter, then refreshes the bottom totals; any error is shown in a message box
        /// and the grid keeps its previous data.
        /// </summary>
        private void ListeyiDoldur()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    string filter = "";
                    // Index 0, or no radio group, adds no extra condition, so every active cari is
                    // listed; index 3 shows red-listed cari of either type.
                    int selectedIndex = radioGroupFiltre != null ? radioGroupFiltre.SelectedIndex : 0;
                    if (selectedIndex == 3) filter = " AND v.KirmiziListe = 1";
                    else if (selectedIndex == 1) filter = " AND v.Tipi = N'Müşteri'";
                    else if (selectedIndex == 2) filter = " AND v.Tipi = N'Tedarikçi'";

                    // The two correlated subqueries pick the earliest pending reminder per cari;
                    // both sort by TaahhutTarihi ascending so the date and amount normally come
                    // from the same reminder row, and both are NULL when no reminder is pending.
                    SqlDataAdapter da = new SqlDataAdapter(@"SELECT v.CariID, v.CariKodu AS [Cari Kodu], v.Tipi, v.[Müşteri Adı], v.Telefon, v.[Kayıt Tarihi], v.[Son İşlem T.], v.[Limiti], v.[Güncel Bakiye], v.AktifMi, v.KirmiziListe, 
                                           c.VergiDairesi AS [Vergi Dairesi], c.VergiNo AS [Vergi No], c.Yetkili, c.Gsm, c.Fax, c.Il AS [İl], c.Ilce AS [İlçe], c.Adres, c.Eposta AS [E-Posta], c.WebSite AS [Web Sitesi], 
                                           c.Not1, c.Not2, c.Not3, c.Not4, c.Not5, 
                                           (SELECT TOP 1 h.TaahhutTarihi FROM CariHatirlatmalar h WHERE h.CariID = v.CariID AND h.Durum = 'Bekliyor' ORDER BY h.TaahhutTarihi ASC) AS HatirlatmaTarihi, 
                                           (SELECT TOP 1 h.AlinacakTutar FROM CariHatirlatmalar h WHERE h.CariID = v.CariID AND h.Durum = 'Bekliyor' ORDER BY h.TaahhutTarihi ASC) AS HatirlatmaTutari 
                                    FROM vw_CariListesi v 
                                    JOIN Cariler c ON v.CariID = c.CariID 
                                    WHERE v.AktifMi = 1 " + filter + " ORDER BY v.[Müşteri Adı] ASC", conn);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    // Captured before the DataSource assignment because binding can fire the focus
                    // handler and change seciliCariID.
                    int currentCariID = this.seciliCariID;
                    gcCariler.DataSource = dt;
                    // Column creation, number formats and the footer sum are set up only on the
                    // first load; later refreshes reuse the existing columns, so formatting
                    // changes here do not reach a grid that already has columns.
                    if (gvCariler.Columns.Count == 0)
                    {
                        if (gvCariler.Columns.Count == 0) gvCariler.PopulateColumns();
                        gvCariler.OptionsView.ShowFooter = true;
                        
                        if (gvCariler.Columns["Limiti"] != null)
                        {
                            gvCariler.Columns["Limiti"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvCariler.Columns["Limiti"].DisplayFormat.FormatString = "N2";
                        }
                        if (gvCariler.Columns["Güncel Bakiye"] != null)
                        {
                            gvCariler.Columns["Güncel Bakiye"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvCariler.Columns["Güncel Bakiye"].DisplayFormat.FormatString = "N2";
                            gvCariler.Columns["Güncel Bakiye"].Summary.Clear();
                            // The footer sums the Güncel Bakiye column for the visible rows, so
                            // with the customer filter it totals customers only, unlike the bottom
                            // panel, which always covers all active cari.
                            gvCariler.Columns["Güncel Bakiye"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Güncel Bakiye", "Bakiye Toplamı: {0:N2} TL");
                        }
                    }
                    // -1 means no cari is selected; otherwise the rows are scanned in display
                    // order and the first matching CariID is focused.
                    if (currentCariID != -1 && gvCariler.RowCount > 0)
                    {
                        for (int i = 0; i < gvCariler.RowCount; i++)
                        {
                            object val = GetUnderlyingValue(gvCariler, i, "CariID");
                            if (val != null && val != DBNull.Value && Convert.ToInt32(val) == currentCariID)
                            {
                                gvCariler.FocusedRowHandle = i;
                                break;
                            }
                        }
                    }

                    // Helper columns used only for row styling or reminder logic are hidden on
                    // every load, so they stay hidden even if a restored layout showed them.
                    if (gvCariler.Columns.Count > 0)
                    {
                        if (gvCariler.Columns["AktifMi"] != null) gvCariler.Columns["AktifMi"].Visible = false;
                        if (gvCariler.Columns["KirmiziListe"] != null) gvCariler.Columns["KirmiziListe"].Visible = false;
                        if (gvCariler.Columns["HatirlatmaTarihi"] != null) gvCariler.Columns["HatirlatmaTarihi"].Visible = false;
                        if (gvCariler.Columns["HatirlatmaTutari"] != null) gvCariler.Columns["HatirlatmaTutari"].Visible = false;
                    }

                    AltToplamlariGüncelle();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Cari listesi hatası: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the three-part summary strip in pnlBottom once; the early return on an existing
        /// _tlpAltOzet makes repeated calls from AltToplamlariGüncelle a no-op.
        /// </summary>
        private void EnsureAltOzetLayout()
        {
            if (pnlBottom == null || _tlpAltOzet != null) return;

            if (lblAltToplam != null)
            {
                // The old single summary label is hidden instead of removed, so code elsewhere
                // that still writes to it does not fail.
                lblAltToplam.ShowToolTips = false;
                lblAltToplam.Visible = false;
            }

            _tlpAltOzet = new TableLayoutPanel();
            _tlpAltOzet.Dock = DockStyle.Fill;
            _tlpAltOzet.ColumnCount = 3;
            _tlpAltOzet.RowCount = 1;
            _tlpAltOzet.Padding = new Padding(4, 2, 4, 2);
            _tlpAltOzet.Margin = new Padding(0);
            // Widths 36/34/30 percent give the customer, supplier and overall panels their shares
            // of the strip; the three values add up to 100.
            _tlpAltOzet.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 36F));
            _tlpAltOzet.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34F));
            _tlpAltOzet.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            _tlpAltOzet.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            // Each call returns a panel and hands back through out the HTML-capable label that
            // AltToplamlariGüncelle later fills; the overall panel centres its text, the other two
            // align left.
            var musteriPanel = AltOzetPanelOlustur(Color.FromArgb(242, 248, 255), out _lblAltMusteriOzet, DevExpress.Utils.HorzAlignment.Near);
            var tedarikciPanel = AltOzetPanelOlustur(Color.FromArgb(255, 245, 245), out _lblAltTedarikciOzet, DevExpress.Utils.HorzAlignment.Near);
            var genelPanel = AltOzetPanelOlustur(Color.FromArgb(243, 252, 245), out _lblAltGenelOzet, DevExpress.Utils.HorzAlignment.Center);

            _tlpAltOzet.Controls.Add(musteriPanel, 0, 0);
            _tlpAltOzet.Controls.Add(tedarikciPanel, 1, 0);
            _tlpAltOzet.Controls.Add(genelPanel, 2, 0);

            pnlBottom.Controls.Add(_tlpAltOzet);
            // BringToFront puts the Fill-docked table first in docking order, so it takes only the
            // space left after the other docked controls in pnlBottom.
            _tlpAltOzet.BringToFront();

            if (gcHareketler == null || !gcHareketler.Visible)
            {
                // The fixed height is applied only while the movements grid is hidden; when it is
                // visible the panel keeps its designer height so the movements grid gets room.
                pnlBottom.Height = 100;
            }
        }

        /// <summary>
        /// Recomputes the three summary labels from vw_CariListesi over all active cari, regardless
        /// of the radio filter; any error is swallowed and the labels keep their previous text.
        /// </summary>
        private void AltToplamlariGüncelle()
        {
            try
            {
                EnsureAltOzetLayout();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // A positive balance means the cari owes us and a negative one means we owe
                    // them. For suppliers, net debt is the negated balance: balances of -500 and
                    // +200 give TedarikciBorc 500, TedarikciAvans 200 and TedarikciNetBorc 500 -
                    // 200 = 300.
                    string sql = @"SELECT 
                    SUM(CASE WHEN Tipi = N'Müşteri' THEN 1 ELSE 0 END) AS MusteriSayisi,
                    SUM(CASE WHEN Tipi = N'Müşteri' AND [Güncel Bakiye] > 0 THEN [Güncel Bakiye] ELSE 0 END) AS MusteriAlacak,
                    SUM(CASE WHEN Tipi = N'Müşteri' AND [Güncel Bakiye] < 0 THEN ABS([Güncel Bakiye]) ELSE 0 END) AS MusteriAvans,
                    SUM(CASE WHEN Tipi = N'Müşteri' THEN [Güncel Bakiye] ELSE 0 END) AS MusteriNetBakiye,
                            
                    SUM(CASE WHEN Tipi = N'Tedarikçi' THEN 1 ELSE 0 END) AS TedarikciSayisi,
                    SUM(CASE WHEN Tipi = N'Tedarikçi' AND [Güncel Bakiye] < 0 THEN ABS([Güncel Bakiye]) ELSE 0 END) AS TedarikciBorc,
                    SUM(CASE WHEN Tipi = N'Tedarikçi' AND [Güncel Bakiye] > 0 THEN [Güncel Bakiye] ELSE 0 END) AS TedarikciAvans,
                    SUM(CASE WHEN Tipi = N'Tedarikçi' THEN ABS(CASE WHEN [Güncel Bakiye] < 0 THEN [Güncel Bakiye] ELSE 0 END) - (CASE WHEN [Güncel Bakiye] > 0 THEN [Güncel Bakiye] ELSE 0 END) ELSE 0 END) AS TedarikciNetBorc
                FROM vw_CariListesi
                WHERE AktifMi = 1";

                    SqlCommand cmdToplamlar = new SqlCommand(sql, conn);

                    conn.Open();
                    using (SqlDataReader reader = cmdToplamlar.ExecuteReader())
                    {
                        // The aggregate query always returns one row, but the SUMs are NULL when
                        // no active cari exists, which the DBNull checks turn into zeros.
                        if (reader.Read())
                        {
                            int musteriSayisi = reader["MusteriSayisi"] != DBNull.Value ? Convert.ToInt32(reader["MusteriSayisi"]) : 0;
                            decimal musteriAlacak = reader["MusteriAlacak"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["MusteriAlacak"]);
                            decimal musteriAvans = reader["MusteriAvans"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["MusteriAvans"]);
                            decimal musteriNetBakiye = reader["MusteriNetBakiye"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["MusteriNetBakiye"]);

                            int tedarikciSayisi = reader["TedarikciSayisi"] != DBNull.Value ? Convert.ToInt32(reader["TedarikciSayisi"]) : 0;
                            decimal tedarikciBorc = reader["TedarikciBorc"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["TedarikciBorc"]);
                            decimal tedarikciAvans = reader["TedarikciAvans"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["TedarikciAvans"]);
                            decimal tedarikciNetBorc = reader["TedarikciNetBorc"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["TedarikciNetBorc"]);

                            // Overall position is what customers owe minus what we owe suppliers:
                            // customer net 1,000 and supplier net debt 300 give 700, labelled as
                            // net creditor; -200 would be labelled net debtor.
                            decimal genelNetBakiye = musteriNetBakiye - tedarikciNetBorc;
                            string genelDurum = genelNetBakiye >= 0 ? "Net Alacaklıyız" : "Net Borçluyuz";
                            string genelRenk = genelNetBakiye >= 0 ? "#107C41" : "#C50F1F";

                            // The labels render DevExpress HTML-style tags (b, color, br, size),
                            // so the markup inside these strings controls the formatting rather
                            // than showing as text.
                            if (_lblAltMusteriOzet != null)
                                _lblAltMusteriOzet.Text = $"<b><color=#1F4E79>MÜŞTERİLER ({musteriSayisi} Cari)</color></b>  │  Alacak: <b>{musteriAlacak:N2} TL</b>  │  Avans: <b>{musteriAvans:N2} TL</b><br><b><color=#107C41>NET TAHSİL EDİLECEK: {musteriNetBakiye:N2} TL</color></b>";
                            if (_lblAltTedarikciOzet != null)
                                _lblAltTedarikciOzet.Text = $"<b><color=#A4262C>TEDARİKÇİLER ({tedarikciSayisi} Cari)</color></b>  │  Borç: <b>{tedarikciBorc:N2} TL</b>  │  Avans: <b>{tedarikciAvans:N2} TL</b><br><b><color=#C50F1F>NET ÖDENECEK BORÇ: {tedarikciNetBorc:N2} TL</color></b>";
                            if (_lblAltGenelOzet != null)
                                _lblAltGenelOzet.Text = $"<b><color=#323130>GENEL NET POZİSYON ({genelDurum})</color></b><br><size=+1><b><color={genelRenk}>{genelNetBakiye:N2} TL</color></b></size>";
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the reminders grid with pending reminders due today or earlier; it runs only for
        /// admin users, and any failure, including a missing column below, is silently ignored.
        /// </summary>
        private void HatirlatmalariGetir()
        {
            if (!isAdmin) return;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Güncel Bakiye here is computed directly from CariHareketler (Borç adds,
                    // Alacak subtracts) rather than read from the list view; the outer ISNULL
                    // turns a cari with no movements into 0.
                    string sql = @"
                        SELECT 
                            h.HatirlatmaID,
                            c.CariID,
                            c.CariKodu,
                            c.CariTipi AS Tipi,
                            c.AdSoyad AS [Müşteri Adı],
                            c.Telefon,
                            ISNULL((SELECT SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar WHEN IslemTipi = 'Alacak' THEN -Tutar ELSE 0 END) 
                                    FROM CariHareketler WHERE CariID = c.CariID), 0) AS [Güncel Bakiye],
                            h.AlinacakTutar AS [Alınacak Tutar],
                            h.TaahhutTarihi AS [Taahhüt Tarihi]
                        FROM CariHatirlatmalar h
                        INNER JOIN Cariler c ON h.CariID = c.CariID
                        WHERE h.Durum = 'Bekliyor' 
                          AND h.TaahhutTarihi <= @BugunSonu
                        ORDER BY h.TaahhutTarihi ASC";

                    SqlCommand cmd = new SqlCommand(sql, conn);
                    // The cutoff is 23:59:59 of the current local day, so reminders dated today or
                    // any earlier day are included.
                    DateTime bugunSonu = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                    cmd.Parameters.AddWithValue("@BugunSonu", bugunSonu);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        gcHatirlatmalar.DataSource = dt;

                        // Column setup runs on every load once columns exist; the indexers assume
                        // these four aliases are present in the query result.
                        if (gvHatirlatmalar.Columns.Count > 0)
                        {
                            gvHatirlatmalar.Columns["HatirlatmaID"].Visible = false;
                            gvHatirlatmalar.Columns["CariID"].Visible = false;
                            gvHatirlatmalar.Columns["Güncel Bakiye"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvHatirlatmalar.Columns["Güncel Bakiye"].DisplayFormat.FormatString = "N2";
                            gvHatirlatmalar.Columns["Alınacak Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvHatirlatmalar.Columns["Alınacak Tutar"].DisplayFormat.FormatString = "N2";
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the focused cari's details in the side labels, reloads its statement when the
        /// movements grid is visible and not refreshing, and switches button captions between
        /// customer and supplier wording.
        /// </summary>
        private void GvCariler_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Negative handles (group rows, the new-item row, or no focus) carry no cari and are
            // ignored.
            if (e.FocusedRowHandle < 0) return;
            object cariIdObj = gvCariler.GetRowCellValue(e.FocusedRowHandle, "CariID");
            if (cariIdObj == null || cariIdObj == DBNull.Value) return;

            // Stored before anything else so EkstreyiDoldur and the totals query below work on the
            // newly focused cari.
            seciliCariID = Convert.ToInt32(cariIdObj);
            // _isRefreshing iken ekstre dolumu yapma: liste yenileme sonrası focus değişince tekrar DB'ye gitmesin
            if (gcHareketler != null && gcHareketler.Visible && !_isRefreshing)
                EkstreyiDoldur(-1, -1);
            string tip = GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Tipi")?.ToString() ?? "";
            // The ?? fallback to an alternate column name applies only when the first lookup
            // returns null; a DBNull value is not null, so it does not fall through.
            string adSoyad = GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Müşteri Adı")?.ToString() ?? GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "AdSoyad")?.ToString() ?? "";
            string telefon = GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Telefon")?.ToString() ?? "";

            if (lblMusteriAdi != null) lblMusteriAdi.Text = adSoyad;
            if (lblTelefon != null) lblTelefon.Text = telefon;
            if (lblTipi != null) lblTipi.Text = tip;

            decimal limit = 0;
            var limitVal = GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Limiti") ?? GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Limit");
            // If TryParse fails the out variable is set to 0, so an unparsable limit shows as "-"
            // just like no limit.
            if (limitVal != null && limitVal != DBNull.Value) decimal.TryParse(limitVal.ToString(), out limit);
            if (lblLimit != null) lblLimit.Text = limit > 0 ? limit.ToString("N2") + " TL" : "-";

            decimal canliBakiye = 0;
            // The balance comes from the grid row loaded at the last refresh, not from a new
            // query, so it reflects data as of that refresh.
            var bakiyeVal = GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Güncel Bakiye") ?? GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "GüncelBakiye") ?? GetUnderlyingValue(gvCariler, e.FocusedRowHandle, "Bakiye");
            if (bakiyeVal != null && bakiyeVal != DBNull.Value) decimal.TryParse(bakiyeVal.ToString(), out canliBakiye);

            decimal toplamBorc = 0, toplamAlacak = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The LIKE conditions also count any movement type that merely contains Borç
                    // or Alacak; a database error leaves both totals at 0 because of the empty
                    // catch.
                    using (SqlCommand cmd = new SqlCommand("SELECT ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' OR IslemTipi LIKE '%Borç%' THEN Tutar ELSE 0 END), 0) AS TopBorc, ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' OR IslemTipi LIKE '%Alacak%' THEN Tutar ELSE 0 END), 0) AS TopAlacak FROM CariHareketler WHERE CariID = @cid", conn))
                    {
                        cmd.Parameters.AddWithValue("@cid", seciliCariID);
                        using (var r = cmd.ExecuteReader()) { if (r.Read()) { toplamBorc = r["TopBorc"] != DBNull.Value ? Convert.ToDecimal(r["TopBorc"]) : 0; toplamAlacak = r["TopAlacak"] != DBNull.Value ? Convert.ToDecimal(r["TopAlacak"]) : 0; } }
                    }
                }
            }
            catch { }

            if (lblToplamBorc != null) lblToplamBorc.Text = "Top. Borç: " + toplamBorc.ToString("N2") + " TL";
            if (lblToplamAlacak != null) lblToplamAlacak.Text = "Top. Alacak: " + toplamAlacak.ToString("N2") + " TL";
            if (lblCanliBakiye != null)
            {
                lblCanliBakiye.Text = canliBakiye.ToString("N2") + " TL";
                // Colour follows the balance sign: negative dark red, positive dark green, exactly
                // zero black.
                if (canliBakiye < 0) lblCanliBakiye.Appearance.ForeColor = Color.DarkRed;
                else if (canliBakiye > 0) lblCanliBakiye.Appearance.ForeColor = Color.DarkGreen;
                else lblCanliBakiye.Appearance.ForeColor = Color.Black;
            }

            // Cari tipine gore ust butonlari her kayit degisiminde yeniden uygula.
            if (tip.Trim().Equals("Tedarikçi", StringComparison.OrdinalIgnoreCase))
            {
                // Supplier rows get payment and purchase wording; every other type, including an
                // empty type, falls to the customer captions below, so captions never keep the
                // previous cari's wording.
                if (btnTahsilatAl2 != null) btnTahsilatAl2.Text = "Ödeme Yap [F2]";
                if (btnPosTahsilat != null) btnPosTahsilat.Text = "POS Ödeme Yap [F6]";
                if (btnSatisHareketiGir != null) btnSatisHareketiGir.Text = "Alış Hareketi Gir / Değiştir [F3]";
                if (btnTahsilatGunuAl2 != null) btnTahsilatGunuAl2.Text = "Ödeme Günü Al [F4]";
            }
            else
            {
                if (btnTahsilatAl2 != null) btnTahsilatAl2.Text = "Tahsilat Al [F2]";
                if (btnPosTahsilat != null) btnPosTahsilat.Text = "POS Tahsilat Al [F6]";
                if (btnSatisHareketiGir != null) btnSatisHareketiGir.Text = "Satış Hareketi Gir / Değiştir [F3]";
                if (btnTahsilatGunuAl2 != null) btnTahsilatGunuAl2.Text = "Tahsilat Günü Al [F4]";
            }
        }

        /// <summary>
        /// For description columns (any field name containing "klama"), rows judged to be payments,
        /// supplier logs or period entries get a shared read-only plain text editor instead of the
        /// column's normal editor.
        /// </summary>
        private void GvHareketler_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName.Contains("klama"))
            {
                string aciklama = gvHareketler.GetRowCellValue(e.RowHandle, e.Column.FieldName)?.ToString() ?? "";
                string islemTipi = gvHareketler.GetRowCellValue(e.RowHandle, "İşlem Tipi")?.ToString() ?? "";

                bool isPayment = false;
                string aciklamaUpper = aciklama.ToUpper();
                // Matching is on the upper-cased text by substring, so short fragments such as
                // "GEL" match any description containing those letters anywhere.
                if (aciklamaUpper.Contains("TAHS") || aciklamaUpper.Contains("ÖDEME") || aciklamaUpper.Contains("GEL") || aciklamaUpper.Contains("GİDER") || aciklamaUpper.Contains("GİDER") || aciklamaUpper.Contains("ÖDEME") || aciklamaUpper.Contains("DÖNEM") || aciklamaUpper.Contains("DONEM")) isPayment = true;
                // Any movement whose type contains ALACAK is also treated as a payment, whatever
                // its description says.
                if (islemTipi.ToUpper().Contains("ALACAK")) isPayment = true;

                // Tedarikçi Sarı/Pembe logları (Mobilden Gelen Teklif, Parçalı Satış vb.) içindeki linkli butonları engelle
                if (aciklamaUpper.Contains("MOB") || aciklamaUpper.Contains("KLEME") || aciklamaUpper.Contains("TESL") || 
                    aciklamaUpper.Contains("SAHA") || aciklamaUpper.Contains("YKLEME") || aciklamaUpper.Contains("MOBL"))
                {
                    isPayment = true;
                }
                if (aciklamaUpper.Contains("DÖNEM") || aciklamaUpper.Contains("DONEM"))
                {
                    isPayment = true;
                }

                if (isPayment)
                {
                    // The read-only editor is created once and registered with the grid control,
                    // then reused for every matching cell.
                    if (_emptyTextEdit == null)
                    {
                        _emptyTextEdit = new RepositoryItemTextEdit();
                        _emptyTextEdit.ReadOnly = true;
                        gcHareketler.RepositoryItems.Add(_emptyTextEdit);
                    }
                    e.RepositoryItem = _emptyTextEdit;
                }
            }
        }

        /// <summary>
        /// Only the display text of the Açıklama column is shortened; the stored value, editing and
        /// filtering still use the full description.
        /// </summary>
        private void GvHareketler_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Açıklama" && e.Value != null)
            {
                string aciklama = e.Value.ToString();
                // The dots in these patterns match any single character, so they also match
                // spellings with or without Turkish letters; each pattern drops its marker and
                // everything after it.
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, " - Y.kleme Noktas.na G.nderildi.*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, " - .* taraf.ndan .*Teslim Edildi.*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The longer pattern with the trailing " - " runs before the bare one so the
                // separator is removed together with the prefix instead of being left behind.
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, "Mobilden Gelen Teklif - Sat.. - ", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, "Mobilden Gelen Teklif - Sat..", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, "Mobilden Gelen Teklif - ", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The bracketed form is removed before the dash form so a description carrying
                // both loses the bracket first and then any trailing dash suffix.
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, @"\s*\((?:Parçalı\s+)?Hızlı\s+Satış[^\)]*\)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                aciklama = System.Text.RegularExpressions.Regex.Replace(aciklama, @"\s*-\s*(?:Parçalı\s+)?Hızlı\s+Satış.*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Trim removes spaces left at either end after the removals.
                e.DisplayText = aciklama.Trim();
            }
        }

        /// <summary>
        /// Adds the nullable IslemNotu column to CariHareketler if it does not exist;
        /// ExecuteNonQuery requires the caller to pass an already opened connection.
        /// </summary>
        private static void EnsureIslemNotuColumn(SqlConnection conn)
        {
            // The static flag is shared by every form instance, so the check runs at most once per
            // process after it first succeeds.
            if (_islemNotuColumnEnsured) return;
            try
            {
                using (SqlCommand cmd = new SqlCommand(@"IF COL_LENGTH('dbo.CariHareketler', 'IslemNotu') IS NULL ALTER TABLE dbo.CariHareketler ADD IslemNotu NVARCHAR(MAX) NULL;", conn))
                {
                    // COL_LENGTH returns NULL when the column is absent, so the ALTER runs only
                    // then and the statement is harmless when the column already exists.
                    cmd.ExecuteNonQuery();
                }
                // The flag is set only after the command succeeds; on an error the catch leaves it
                // false, so the next call tries again.
                _islemNotuColumnEnsured = true;
            }
            catch { }
        }
    }
}
