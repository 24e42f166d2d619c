/*
 * Runs a finance dashboard form. LoadData runs every database query on a thread-pool task over one
 * SQL connection and collects totals and two DataTables in local variables. It then queues one UI
 * update with BeginInvoke, which copies the totals into the form fields, rewrites the six KPI
 * labels and the balance summary text, binds and formats both grids, and invalidates pnlPie, whose
 * Paint handler draws a doughnut chart from those same fields. Refreshes come from the Load event,
 * the refresh button, and reactivation more than 1.5 seconds after the last start; _isLoading
 * keeps them from overlapping. Double-clicking a grid row opens or reuses a frmCariYonetimi MDI
 * child for that account.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public partial class frmDashboard : XtraForm
    {
        // Canlı anlık değerler
        private bool _isInitialLoadDone = false;
        /// <summary>
        /// Snapshot of the last completed load: these fields are written only inside the UI-thread
        /// update in LoadData and read by PnlPie_Paint, so painting always sees one complete set of
        /// values.
        /// </summary>
        private int _musteriSayisi = 0;
        private decimal _musteriBrutAlacak = 0;
        private decimal _musteriAvans = 0;
        /// <summary>
        /// Equals gross receivable minus customer advances, because the query sums every customer
        /// balance with its sign.
        /// </summary>
        private decimal _musteriNetAlacak = 0;

        private int _tedarikciSayisi = 0;
        private decimal _tedarikciBrutBorc = 0;
        private decimal _tedarikciAvans = 0;
        /// <summary>
        /// Gross debt minus supplier advances, as built by the TedarikciNetBorc expression in the
        /// balance query.
        /// </summary>
        private decimal _tedarikciNetBorc = 0;

        /// <summary>
        /// Customer net minus supplier net; its sign chooses the fourth card's colour and its "Net
        /// Alacaklıyız" / "Net Borçluyuz" wording.
        /// </summary>
        private decimal _genelNetPozisyon = 0;
        private decimal _bugunSatis = 0;
        private decimal _bugunTahsilat = 0;
        private decimal _bugunOdeme = 0;

        /// <summary>
        /// Filled by the two separately guarded queries; each falls back to zero when its own query
        /// throws.
        /// </summary>
        private int _bekleyenSevkiyatSayisi = 0;
        private int _bekleyenHatirlatmaSayisi = 0;
        private decimal _bekleyenHatirlatmaTutari = 0;

        // Yüklenme ve zamanlayıcı değişkenleri
        private bool _isLoading = false;
        /// <summary>
        /// Stamped when a load starts, not when it ends; OnActivated compares against it, and
        /// MinValue means no load has started yet.
        /// </summary>
        private DateTime _lastLoadTime = DateTime.MinValue;

        public frmDashboard()
        {
            // Handlers are wired after InitializeComponent so the designer controls exist; nothing
            // is loaded here, and the first load waits for the Load event.
            InitializeComponent();

            this.Load += FrmDashboard_Load;
            btnYenile.Click += (s, e) => { LoadData(); };
            pnlPie.Paint += PnlPie_Paint;
            // The chart geometry is computed from the panel size at paint time, so every resize
            // must trigger a repaint.
            pnlPie.Resize += (s, e) => pnlPie.Invalidate();

            // Çift tıklama olayları (Eksiksiz cari ekstre açılımı)
            gvTopAlacaklar.DoubleClick += GvTopAlacaklar_DoubleClick;
            gvTopAlacaklar.CustomDrawCell += GvTopAlacaklar_CustomDrawCell;

            gvSonIslemler.DoubleClick += GvSonIslemler_DoubleClick;
            gvSonIslemler.CustomDrawCell += GvSonIslemler_CustomDrawCell;
        }

        private void FrmDashboard_Load(object sender, EventArgs e)
        {
            // The flag is set before the first load so that later activations may refresh;
            // activations that come before Load do nothing.
            _isInitialLoadDone = true;
            LoadData(); // Form ilk açıldığı anda verileri 1. kez otomatik yükle
        }

        // Forma MDI ana sayfasından tekrar gelindiğinde verileri otomatik senkronize et
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (_isInitialLoadDone)
            {
                // Eğer form en az 1.5 saniye önce yüklendiyse/yenilendiyse spam yapma (opsiyonel senkronizasyon)
                if ((DateTime.Now - _lastLoadTime).TotalSeconds > 1.5)
                {
                    // Example: an activation 1.0 s after the last load started is skipped, while
                    // one after 2.0 s reloads. A load still running is also rejected by LoadData's
                    // own _isLoading check.
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Returns at once if a load is already running; otherwise it starts a background task and
        /// returns without waiting. An exception anywhere in the queries is caught by the outer
        /// catch, so the form keeps its previous figures and only _isLoading is reset.
        /// </summary>
        public void LoadData()
        {
            if (_isLoading) return;
            _isLoading = true;
            _lastLoadTime = DateTime.Now;

            // Veritabanı sorgularını ağır çalışma süresince formu DONDURMADAN arka planda yapıyoruz!
            System.Threading.Tasks.Task.Run(() =>
            {
                // Every result lands in locals first; form fields and controls are touched only
                // later, on the UI thread.
                try
                {
                    // Thread-Local değişkenler
                    int musteriSayisi = 0; decimal musteriBrutAlacak = 0, musteriAvans = 0, musteriNetAlacak = 0;
                    int tedarikciSayisi = 0; decimal tedarikciBrutBorc = 0, tedarikciAvans = 0, tedarikciNetBorc = 0;
                    decimal genelNetPozisyon = 0, bugunSatis = 0, bugunTahsilat = 0, bugunOdeme = 0;
                    int bekleyenSevkiyatSayisi = 0; int bekleyenHatirlatmaSayisi = 0; decimal bekleyenHatirlatmaTutari = 0;

                    DataTable dtTop = new DataTable();
                    DataTable dtSon = new DataTable();

                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        // One connection serves all six queries, and each reader is disposed
                        // before the next command runs on it.
                        conn.Open();

                        // 1. Piyasa Bilanço Toplamları
                        string sqlBilanco = @"
                            SELECT 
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

                        // Only active accounts count. Example: customers at 500, -200 and 300 give
                        // MusteriAlacak 800, MusteriAvans 200 and MusteriNetBakiye 600. A supplier
                        // at -500 adds 500 to TedarikciNetBorc and one at +200 subtracts 200, so
                        // the net is 300, which is the debt of 500 minus the advance of 200.
                        using (SqlCommand cmd = new SqlCommand(sqlBilanco, conn))
                        {
                            using (SqlDataReader rdr = cmd.ExecuteReader())
                            {
                                // An aggregate with no GROUP BY still returns one row, with NULL
                                // sums when nothing matches; the DBNull checks default each total
                                // to 0.
                                if (rdr.Read())
                                {
                                    musteriSayisi = rdr["MusteriSayisi"] != DBNull.Value ? Convert.ToInt32(rdr["MusteriSayisi"]) : 0;
                                    musteriBrutAlacak = rdr["MusteriAlacak"] != DBNull.Value ? Convert.ToDecimal(rdr["MusteriAlacak"]) : 0;
                                    musteriAvans = rdr["MusteriAvans"] != DBNull.Value ? Convert.ToDecimal(rdr["MusteriAvans"]) : 0;
                                    musteriNetAlacak = rdr["MusteriNetBakiye"] != DBNull.Value ? Convert.ToDecimal(rdr["MusteriNetBakiye"]) : 0;

                                    tedarikciSayisi = rdr["TedarikciSayisi"] != DBNull.Value ? Convert.ToInt32(rdr["TedarikciSayisi"]) : 0;
                                    tedarikciBrutBorc = rdr["TedarikciBorc"] != DBNull.Value ? Convert.ToDecimal(rdr["TedarikciBorc"]) : 0;
                                    tedarikciAvans = rdr["TedarikciAvans"] != DBNull.Value ? Convert.ToDecimal(rdr["TedarikciAvans"]) : 0;
                                    tedarikciNetBorc = rdr["TedarikciNetBorc"] != DBNull.Value ? Convert.ToDecimal(rdr["TedarikciNetBorc"]) : 0;

                                    // Example: a customer net of 600 minus a supplier net of 300
                                    // gives a position of 300; a negative result means more is
                                    // owed to suppliers than customers owe.
                                    genelNetPozisyon = musteriNetAlacak - tedarikciNetBorc;
                                }
                            }
                        }

                        // 2. Günlük Hareket Toplamları
                        string sqlGunluk = @"
                            SELECT 
                                ISNULL(SUM(CASE WHEN c.CariTipi = N'Müşteri' AND h.IslemTipi = N'Borç' AND ISNULL(h.Aciklama, '') <> N'İSKONTO' THEN h.Tutar ELSE 0 END), 0) AS BugunSatis,
                                ISNULL(SUM(CASE WHEN c.CariTipi = N'Müşteri' AND h.IslemTipi = N'Alacak' AND ISNULL(h.Aciklama, '') <> N'İSKONTO' THEN h.Tutar ELSE 0 END), 0) AS BugunTahsilat,
                                ISNULL(SUM(CASE WHEN ((c.CariTipi = N'Tedarikçi' AND h.IslemTipi = N'Borç') OR (c.CariTipi = N'Kasa' AND h.IslemTipi = N'Borç')) AND ISNULL(h.Aciklama, '') <> N'İSKONTO' THEN h.Tutar ELSE 0 END), 0) AS BugunOdeme
                            FROM CariHareketler h
                            INNER JOIN Cariler c ON h.CariID = c.CariID
                            WHERE c.AktifMi = 1 AND ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND CAST(h.Tarih AS DATE) = CAST(GETDATE() AS DATE)";
                        // Counts only today's movements of active accounts, using the server's
                        // date. Rows whose Aciklama is "İSKONTO" and rows whose IslemNotu starts
                        // with "REF_CARI_HRK:" are left out. Customer Borç rows are summed as
                        // sales, customer Alacak rows as collections, and Borç rows of Tedarikçi
                        // or Kasa accounts as payments.
                        using (SqlCommand cmd = new SqlCommand(sqlGunluk, conn))
                        {
                            using (SqlDataReader rdr = cmd.ExecuteReader())
                            {
                                if (rdr.Read())
                                {
                                    // ISNULL in the query already turns empty sums into 0, so
                                    // these checks only guard the read.
                                    bugunSatis = rdr["BugunSatis"] != DBNull.Value ? Convert.ToDecimal(rdr["BugunSatis"]) : 0;
                                    bugunTahsilat = rdr["BugunTahsilat"] != DBNull.Value ? Convert.ToDecimal(rdr["BugunTahsilat"]) : 0;
                                    bugunOdeme = rdr["BugunOdeme"] != DBNull.Value ? Convert.ToDecimal(rdr["BugunOdeme"]) : 0;
                                }
                            }
                        }

                        // 3. Bekleyen Sevkiyatlar
                        try
                        {
                            // Wrapped in its own try, so a failure here only zeroes this count and
                            // the queries after it still run.
                            string sqlSevk = "SELECT COUNT(*) FROM Fisler WHERE FisTuru = N'Bekleyen Teslimat'";
                            using (SqlCommand cmd = new SqlCommand(sqlSevk, conn))
                                bekleyenSevkiyatSayisi = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        catch { bekleyenSevkiyatSayisi = 0; }

                        // 4. Tahsilat Takibi
                        try
                        {
                            string sqlHatirlatma = @"
                                SELECT COUNT(*) AS Adet, ISNULL(SUM(h.AlinacakTutar), 0) AS Tutar
                                FROM CariHatirlatmalar h
                                INNER JOIN Cariler c ON h.CariID = c.CariID
                                WHERE c.AktifMi = 1 
                                  AND h.Durum = N'Bekliyor' 
                                  AND h.TaahhutTarihi <= @BugunSonu";
                            using (SqlCommand cmd = new SqlCommand(sqlHatirlatma, conn))
                            {
                                // Uses the end of today in local time, so promises due today and
                                // every overdue one still marked Bekliyor are counted.
                                DateTime bugunSonu = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                                cmd.Parameters.AddWithValue("@BugunSonu", bugunSonu);
                                using (SqlDataReader rdr = cmd.ExecuteReader())
                                {
                                    if (rdr.Read())
                                    {
                                        bekleyenHatirlatmaSayisi = rdr["Adet"] != DBNull.Value ? Convert.ToInt32(rdr["Adet"]) : 0;
                                        bekleyenHatirlatmaTutari = rdr["Tutar"] != DBNull.Value ? Convert.ToDecimal(rdr["Tutar"]) : 0;
                                    }
                                }
                            }
                        }
                        catch { bekleyenHatirlatmaSayisi = 0; bekleyenHatirlatmaTutari = 0; }

                        // 5. Grid Dolgu Data'ları
                        string sqlTop = @"
                            SELECT TOP 20
                                CariID,
                                [Müşteri Adı],
                                Telefon,
                                [Son İşlem T.],
                                [Güncel Bakiye]
                            FROM vw_CariListesi
                            WHERE AktifMi = 1 AND Tipi = N'Müşteri' AND [Güncel Bakiye] > 0
                            ORDER BY [Güncel Bakiye] DESC";
                        // The 20 active customers with the largest positive balances, highest
                        // first; customers in credit never appear in this list.
                        using (SqlDataAdapter da = new SqlDataAdapter(sqlTop, conn))
                            da.Fill(dtTop);

                        string sqlSon = @"
                            SELECT TOP 25
                                h.HareketID,
                                h.CariID,
                                h.Tarih,
                                c.AdSoyad AS [Cari Adı],
                                c.CariTipi AS [Tip],
                                h.IslemTipi AS [İşlem],
                                ISNULL(h.Aciklama, '') AS [Açıklama],
                                h.Tutar
                            FROM CariHareketler h
                            INNER JOIN Cariler c ON h.CariID = c.CariID
                            WHERE c.AktifMi = 1 AND c.CariTipi <> N'Kasa'
                            ORDER BY h.Tarih DESC, h.HareketID DESC";
                        // The newest 25 movements of active non-Kasa accounts; HareketID breaks
                        // ties between rows that share the same Tarih.
                        using (SqlDataAdapter da = new SqlDataAdapter(sqlSon, conn))
                            da.Fill(dtSon);
                    }

                    // ANA UI THREAD'İNE DÖNÜP ARAYÜZÜ GÜNCELLE
                    if (this.IsDisposed) return;
                    // Runs on the UI thread. It rechecks IsDisposed because the form may close
                    // between the check above and the moment the queued delegate executes.
                    Action arayuzGuncelle = () =>
                    {
                        try
                        {
                            if (this.IsDisposed) return;

                            // Değişkenleri ata
                            _musteriSayisi = musteriSayisi;
                            _musteriBrutAlacak = musteriBrutAlacak;
                            _musteriAvans = musteriAvans;
                            _musteriNetAlacak = musteriNetAlacak;
                            _tedarikciSayisi = tedarikciSayisi;
                            _tedarikciBrutBorc = tedarikciBrutBorc;
                            _tedarikciAvans = tedarikciAvans;
                            _tedarikciNetBorc = tedarikciNetBorc;
                            _genelNetPozisyon = genelNetPozisyon;
                            _bugunSatis = bugunSatis;
                            _bugunTahsilat = bugunTahsilat;
                            _bugunOdeme = bugunOdeme;
                            _bekleyenSevkiyatSayisi = bekleyenSevkiyatSayisi;
                            _bekleyenHatirlatmaSayisi = bekleyenHatirlatmaSayisi;
                            _bekleyenHatirlatmaTutari = bekleyenHatirlatmaTutari;

                            // KPI Ekranları
                            lblAlacak.Text = $"{_musteriBrutAlacak:N2} TL";
                            lblSub1.Text = $"Müşteri Avansı: {_musteriAvans:N2} TL";

                            // In the second card, lblTahsilat shows the net customer balance;
                            // lblBorc in the third card shows supplier net debt. Label names do
                            // not follow card content, so check the designer before renaming.
                            lblTahsilat.Text = $"{_musteriNetAlacak:N2} TL";
                            lblSub2.Text = $"Aktif Müşteri: {_musteriSayisi} Cari";

                            lblBorc.Text = $"{_tedarikciNetBorc:N2} TL";
                            lblSub3.Text = $"Aktif Tedarikçi: {_tedarikciSayisi} Cari │ Avans: {_tedarikciAvans:N2} TL";

                            string netDurum = _genelNetPozisyon >= 0 ? "Net Alacaklıyız" : "Net Borçluyuz";
                            // Teal when the position is zero or positive, dark red when it is
                            // negative. The colour is set both ways because the same panel is
                            // reused on every refresh.
                            pnlKpi4.Appearance.BackColor = _genelNetPozisyon >= 0 ? Color.FromArgb(0, 102, 102) : Color.FromArgb(139, 0, 0);
                            // lblOdeme sits in the fourth card and shows the net position.
                            lblOdeme.Text = $"{_genelNetPozisyon:N2} TL";
                            lblSub4.Text = netDurum + " (Net Alacak - Net Borç)";

                            // lblCiro in the fifth card shows today's sales, and lblCariSayisi in
                            // the sixth card shows the pending shipment count.
                            lblCiro.Text = $"{_bugunSatis:N2} TL";
                            lblSub5.Text = $"Tahsilat: {_bugunTahsilat:N2} TL │ Ödeme: {_bugunOdeme:N2} TL";

                            lblCariSayisi.Text = $"{_bekleyenSevkiyatSayisi} Yükleme Emri";
                            lblSub6.Text = $"Tahsilat Planı: {_bekleyenHatirlatmaSayisi} Cari ({_bekleyenHatirlatmaTutari:N2} TL)";

                            lblSonGuncelleme.Text = $"Son Güncelleme: {DateTime.Now:HH:mm:ss}";

                            // Griddeki Verileri Bas
                            gcTopAlacaklar.DataSource = dtTop;
                            // Formatting comes after binding because the grid builds its columns
                            // from the DataTable when DataSource is set; before that there would
                            // be no columns to format.
                            FormatTopAlacaklarGrid();

                            gcSonIslemler.DataSource = dtSon;
                            FormatSonIslemlerGrid();

                            // Detaylı Bilanço Özeti
                            string bilancoRenk = (_genelNetPozisyon >= 0) ? "#107C41" : "#C50F1F";
                            // The text uses the DevExpress label HTML tags that the designer
                            // enables with AllowHtmlString; br tags break the lines, since word
                            // wrap is off for this label.
                            string detayMetin = $"<b><color=#1F4E79>▪ MÜŞTERİ HESAPLARI ({_musteriSayisi} Aktif Cari)</color></b><br>" +
                                                $"   Brüt Alacağımız: <b>{_musteriBrutAlacak:N2} TL</b><br>" +
                                                $"   Müşteri Avansları (-): <b>{_musteriAvans:N2} TL</b><br>" +
                                                $"   <color=#107C41><b>Net Tahsil Edilecek: {_musteriNetAlacak:N2} TL</b></color><br><br>" +
                                                $"<b><color=#A4262C>▪ TEDARİKÇİ HESAPLARI ({_tedarikciSayisi} Aktif Cari)</color></b><br>" +
                                                $"   Brüt Borcumuz: <b>{_tedarikciBrutBorc:N2} TL</b>  │  Avans: <b>{_tedarikciAvans:N2} TL</b><br>" +
                                                $"   <color=#C50F1F><b>Net Ödenecek Borç: {_tedarikciNetBorc:N2} TL</b></color><br><br>" +
                                                $"<b><color=#323130>▪ GENEL NET PİYASA POZİSYONU ({netDurum})</color></b><br>" +
                                                $"   <size=+1><b><color={bilancoRenk}>{_genelNetPozisyon:N2} TL</color></b></size>";

                            lblBilancoDetay.Text = detayMetin;
                            // The chart reads the fields just assigned, so it is repainted here
                            // rather than being passed the values.
                            pnlPie.Invalidate();
                        }
                        catch { }
                    };

                    // Arka plan thread'inden UI thread'ine marshal et
                    if (this.IsHandleCreated)
                    {
                        // Without a window handle BeginInvoke cannot post, so the results are
                        // dropped in that case. BeginInvoke queues the update and does not wait
                        // for it.
                        this.BeginInvoke(arayuzGuncelle);
                    }
                }
                catch { }
                finally
                {
                    // Cleared on the background thread as soon as the task ends, which can be
                    // before the queued UI update has run.
                    _isLoading = false;
                }
            });
        }

        /// <summary>
        /// Called after every bind; it returns early when the view has no columns.
        /// </summary>
        private void FormatTopAlacaklarGrid()
        {
            if (gvTopAlacaklar.Columns.Count == 0) return;

            if (gvTopAlacaklar.Columns["CariID"] != null)
                gvTopAlacaklar.Columns["CariID"].Visible = false;

            GridColumn col1 = gvTopAlacaklar.Columns["Müşteri Adı"];
            if (col1 != null)
            {
                col1.Width = 175;
                // Clearing first keeps repeated refreshes from stacking duplicate footer items.
                // With 20 rows the footer reads "İlk 20 Müşteri Toplamı:", and it is visible
                // because the designer turns on ShowFooter for this view only.
                col1.Summary.Clear();
                col1.Summary.Add(SummaryItemType.Count, "Müşteri Adı", "İlk {0} Müşteri Toplamı:");
            }

            if (gvTopAlacaklar.Columns["Telefon"] != null)
                gvTopAlacaklar.Columns["Telefon"].Width = 95;

            if (gvTopAlacaklar.Columns["Son İşlem T."] != null)
            {
                gvTopAlacaklar.Columns["Son İşlem T."].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gvTopAlacaklar.Columns["Son İşlem T."].DisplayFormat.FormatString = "dd.MM.yyyy";
                gvTopAlacaklar.Columns["Son İşlem T."].Width = 85;
            }

            GridColumn colB = gvTopAlacaklar.Columns["Güncel Bakiye"];
            if (colB != null)
            {
                colB.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                colB.DisplayFormat.FormatString = "N2";
                colB.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                colB.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                colB.Width = 125;

                colB.Summary.Clear();
                // The footer sums the balances of the listed customers only, not of all customers.
                colB.Summary.Add(SummaryItemType.Sum, "Güncel Bakiye", "{0:N2} TL");
            }
        }

        private void FormatSonIslemlerGrid()
        {
            // CariID, HareketID and Tip are hidden but stay in the data source, where the
            // double-click and draw handlers read them.
            if (gvSonIslemler.Columns.Count == 0) return;

            if (gvSonIslemler.Columns["HareketID"] != null) gvSonIslemler.Columns["HareketID"].Visible = false;
            if (gvSonIslemler.Columns["CariID"] != null) gvSonIslemler.Columns["CariID"].Visible = false;
            if (gvSonIslemler.Columns["Tip"] != null) gvSonIslemler.Columns["Tip"].Visible = false;

            if (gvSonIslemler.Columns["Tarih"] != null)
            {
                gvSonIslemler.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gvSonIslemler.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                gvSonIslemler.Columns["Tarih"].Width = 100;
            }
            if (gvSonIslemler.Columns["Cari Adı"] != null)
                gvSonIslemler.Columns["Cari Adı"].Width = 130;

            if (gvSonIslemler.Columns["İşlem"] != null)
                gvSonIslemler.Columns["İşlem"].Width = 55;

            if (gvSonIslemler.Columns["Açıklama"] != null)
                gvSonIslemler.Columns["Açıklama"].Width = 140;

            GridColumn colT = gvSonIslemler.Columns["Tutar"];
            if (colT != null)
            {
                colT.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                colT.DisplayFormat.FormatString = "N2";
                colT.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                colT.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                colT.Width = 95;
            }
        }

        /// <summary>
        /// Every balance cell is drawn bold green; the query returns only positive balances for
        /// this grid.
        /// </summary>
        private void GvTopAlacaklar_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Güncel Bakiye")
            {
                e.Appearance.ForeColor = Color.FromArgb(16, 124, 65);
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }

        private void GvSonIslemler_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative handles are not data rows, so there are no cell values to read.
            if (e.RowHandle < 0) return;

            string islemTipi = Convert.ToString(gvSonIslemler.GetRowCellValue(e.RowHandle, "İşlem"));
            string cariTipi = Convert.ToString(gvSonIslemler.GetRowCellValue(e.RowHandle, "Tip"));

            // For supplier rows, Borç is crimson and anything else dark blue; for other account
            // types, Alacak is green and anything else dark blue. Example: a Müşteri row with
            // İşlem "Borç" shows its amount in dark blue.
            if (e.Column.FieldName == "Tutar" || e.Column.FieldName == "İşlem")
            {
                if (cariTipi == "Tedarikçi")
                {
                    e.Appearance.ForeColor = (islemTipi == "Borç") ? Color.Crimson : Color.FromArgb(31, 78, 121);
                }
                else
                {
                    e.Appearance.ForeColor = (islemTipi == "Alacak") ? Color.FromArgb(16, 124, 65) : Color.FromArgb(31, 78, 121);
                }
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Does nothing unless cariId is positive and the dashboard is an MDI child. The first
        /// frmCariYonetimi found among MdiChildren is activated and reused; otherwise a new one is
        /// created and shown before CariSec runs. A hareketId of -1 means no particular movement.
        /// </summary>
        private void NavigateToCari(int cariId, int hareketId = -1)
        {
            if (cariId <= 0) return;

            if (this.MdiParent != null)
            {
                foreach (Form frm in this.MdiParent.MdiChildren)
                {
                    if (frm is frmCariYonetimi acikCariMdi)
                    {
                        acikCariMdi.Activate();
                        acikCariMdi.CariSec(cariId, hareketId);
                        return;
                    }
                }

                frmCariYonetimi yeniCari = new frmCariYonetimi();
                yeniCari.MdiParent = this.MdiParent;
                yeniCari.Show();
                yeniCari.CariSec(cariId, hareketId);
            }
        }

        private void GvTopAlacaklar_DoubleClick(object sender, EventArgs e)
        {
            // A non-negative handle means a data row is focused, not a group or header row.
            if (gvTopAlacaklar.FocusedRowHandle >= 0)
            {
                object val = gvTopAlacaklar.GetRowCellValue(gvTopAlacaklar.FocusedRowHandle, "CariID");
                if (val != null && val != DBNull.Value)
                {
                    NavigateToCari(Convert.ToInt32(val));
                }
            }
        }

        private void GvSonIslemler_DoubleClick(object sender, EventArgs e)
        {
            if (gvSonIslemler.FocusedRowHandle >= 0)
            {
                object cId = gvSonIslemler.GetRowCellValue(gvSonIslemler.FocusedRowHandle, "CariID");
                object hId = gvSonIslemler.GetRowCellValue(gvSonIslemler.FocusedRowHandle, "HareketID");

                if (cId != null && cId != DBNull.Value)
                {
                    int cariId = Convert.ToInt32(cId);
                    // Passes -1 for "no movement" when HareketID is missing.
                    int h = (hId != null && hId != DBNull.Value) ? Convert.ToInt32(hId) : -1;
                    NavigateToCari(cariId, h);
                }
            }
        }

        /// <summary>
        /// Draws a doughnut of net receivable against net supplier debt, with the receivable share
        /// in the middle and a two-row legend to its right, all taken from the snapshot fields.
        /// </summary>
        private void PnlPie_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int w = pnlPie.ClientSize.Width;
            int h = pnlPie.ClientSize.Height;

            // A panel 40 px or smaller in either direction draws nothing.
            if (w <= 40 || h <= 40) return;

            // Negative nets are clamped to zero for the slice sizes, while the legend below still
            // prints the unclamped amounts.
            decimal pAlacak = Math.Max(0, _musteriNetAlacak);
            decimal pBorc = Math.Max(0, _tedarikciNetBorc);
            decimal pToplam = pAlacak + pBorc;

            // Yan yana (çok daha geride/aşağıda olmayan) pasta çizimi:
            int chartDiameter = Math.Min(h - 24, (int)(w * 0.44f));
            // The diameter is the smaller of height minus 24 and 44% of width, then clamped to 85
            // through 165. Example: a 300×200 panel gives min(176, 132) = 132, placed at y = (200
            // - 132) / 2 = 34.
            chartDiameter = Math.Max(85, Math.Min(chartDiameter, 165));

            int chartX = 14;
            int chartY = Math.Max(8, (h - chartDiameter) / 2);
            Rectangle rect = new Rectangle(chartX, chartY, chartDiameter, chartDiameter);

            Color cAlacak = Color.FromArgb(16, 124, 65);
            Color cBorc = Color.FromArgb(197, 15, 31);

            // When both clamped figures are zero, the ring is drawn plain light gray.
            if (pToplam <= 0)
            {
                using (SolidBrush b = new SolidBrush(Color.LightGray))
                    g.FillEllipse(b, rect);
            }
            else
            {
                // Angles start at -90, the top, and run clockwise. Example: net alacak 300 and net
                // borç 100 give a1 = 270 and a2 = 90. A slice of 0.1 degree or less is skipped.
                float a1 = (float)((pAlacak / pToplam) * 360m);
                float a2 = 360 - a1;

                using (SolidBrush brush1 = new SolidBrush(cAlacak))
                using (SolidBrush brush2 = new SolidBrush(cBorc))
                {
                    if (a1 > 0.1f) g.FillPie(brush1, rect, -90, a1);
                    if (a2 > 0.1f) g.FillPie(brush2, rect, -90 + a1, a2);
                }
            }

            // Halka zımbası (Doughnut)
            int holeDiameter = (int)(chartDiameter * 0.66f);
            // A white circle at 66% of the diameter is painted over the pie to make the doughnut;
            // for 132 px the hole is 87 px, inset 22 px.
            int holeX = chartX + (chartDiameter - holeDiameter) / 2;
            int holeY = chartY + (chartDiameter - holeDiameter) / 2;
            Rectangle holeRect = new Rectangle(holeX, holeY, holeDiameter, holeDiameter);

            using (SolidBrush brushWhite = new SolidBrush(Color.White))
                g.FillEllipse(brushWhite, holeRect);

            // Grafik Lejantı (Yüzdeler)
            decimal yuzdeAlacak = pToplam > 0 ? Math.Round((pAlacak / pToplam) * 100, 1) : 0;
            // The borç share is taken as 100 minus the rounded alacak share, so the two always
            // total 100; with 75.0 alacak it is 25.0.
            decimal yuzdeBorc = pToplam > 0 ? Math.Round(100 - yuzdeAlacak, 1) : 0;

            using (Font fontCenter = new Font("Segoe UI", 10f, FontStyle.Bold))
            using (StringFormat sfCenter = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (SolidBrush cb = new SolidBrush(cAlacak))
            {
                // The centre shows only the alacak share.
                g.DrawString($"%{yuzdeAlacak:N1}", fontCenter, cb, holeRect, sfCenter);
            }

            // Lejant grafiğin sağ tarafında
            int legendX = chartX + chartDiameter + 14;
            // The legend starts 14 px right of the ring; in the 132 px example legendX is 160 and
            // the ring's centre line is at y = 100.
            int legendYCenter = chartY + chartDiameter / 2;

            using (Font fontTitle = new Font("Segoe UI", 8.5f, FontStyle.Bold))
            using (Font fontVal = new Font("Segoe UI", 9.25f, FontStyle.Bold))
            using (SolidBrush cbAlacak = new SolidBrush(cAlacak))
            using (SolidBrush cbBorc = new SolidBrush(cBorc))
            using (SolidBrush cbGray = new SolidBrush(Color.FromArgb(90, 90, 95)))
            {
                // Alacak grubu lejantı
                int availableHeightRow = 38;
                // The alacak row starts 38 px above the centre line (y 62) and the borç row 8 px
                // below it (y 108). Each row has a 12 px swatch, and its amount is drawn 17 px
                // under the title.
                int lAcY = legendYCenter - availableHeightRow;
                g.FillRectangle(cbAlacak, legendX, lAcY + 3, 12, 12);
                g.DrawString($"Net Alacak (%{yuzdeAlacak:N1})", fontTitle, cbGray, legendX + 17, lAcY);
                g.DrawString($"{_musteriNetAlacak:N2} TL", fontVal, cbAlacak, legendX + 17, lAcY + 17);

                // Borç grubu lejantı
                int lBoY = legendYCenter + 8;
                g.FillRectangle(cbBorc, legendX, lBoY + 3, 12, 12);
                g.DrawString($"Net Borç (%{yuzdeBorc:N1})", fontTitle, cbGray, legendX + 17, lBoY);
                g.DrawString($"{_tedarikciNetBorc:N2} TL", fontVal, cbBorc, legendX + 17, lBoY + 17);
            }
        }
    }
}
