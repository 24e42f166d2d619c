/*
 * Runs a delivery dialog in two modes, chosen by the isGeriAl constructor flag. In delivery mode
 * it loads pending items from load-order lines, account movements or receipt lines, and shows
 * their history rows next to one editable active row per item. As quantities are typed it
 * recomputes the remaining quantity and the amount, then sends the active rows to
 * TeslimatYonetimi.TeslimatYap. In reverse mode it loads delivered lines by group number, receipt
 * id or movement id, takes return quantities and calls one of the TeslimatYonetimi reverse
 * methods. Both modes share dtKalemler, its IsAktifSatir flag and GuncelleSatirHesaplari, and they
 * run in this order: constructor, OlaylariVeBasligiBagla, Load, loader, grid setup, then a button
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace LORBETOR._4
{
    /// <summary>
    /// Runs modally and reports success by setting DialogResult.OK before closing, so the caller
    /// can tell a finished delivery or return from a cancel. The cancel button closes with
    /// DialogResult.Cancel through its designer setting and does no work of its own.
    /// </summary>
    public class frmKismiTeslimat : XtraForm
    {
        /// <summary>
        /// Source row picked by the caller, read only by column name and always behind
        /// Columns.Contains checks, because different callers pass tables with different column
        /// sets. It can be null when the caller starts the form from a movement id instead.
        /// </summary>
        private readonly DataRow _row;
        /// <summary>
        /// Fixed at construction, it picks captions, button handlers, the loader and the grid
        /// setup. Nothing switches modes after the form is built.
        /// </summary>
        private readonly bool _isGeriAl;
        /// <summary>
        /// Stays 0 in the DataRow constructors, so a positive value means the form was started from
        /// a single movement. Reverse mode uses it as a fallback target when no receipt id is
        /// available.
        /// </summary>
        private readonly int _hareketId;
        /// <summary>
        /// Optional receipt id from the four-argument constructor. When non-zero it overrides any
        /// FisID read from _row in both the reverse loader and the reverse action.
        /// </summary>
        private readonly int? _fisId;

        private System.ComponentModel.IContainer components;
        private PanelControl pnlTop;
        private PanelControl pnlBottom;
        private LabelControl lblBaslik;
        private LabelControl lblBilgi;
        private GridControl gcKalemler;
        private GridView gvKalemler;
        /// <summary>
        /// Holds history rows (IsAktifSatir false) and editable rows (IsAktifSatir true) in one
        /// table. The grid filter, styling, summaries, edit gating and the final submit all tell
        /// the two kinds apart by that flag alone.
        /// </summary>
        private DataTable dtKalemler;
        private SimpleButton btnTumunuTeslimEt;
        private SimpleButton btnKismiTeslimEt;
        private SimpleButton btnVazgec;
        /// <summary>
        /// In delivery mode it toggles between showing only active rows and the full history.
        /// Reverse mode hides it, because every row there is active.
        /// </summary>
        private CheckEdit chkGecmis;

        /// <summary>
        /// Chains to the DataRow constructor with null and delivery mode. With no row, the Load
        /// handler returns early and the grid stays empty.
        /// </summary>
        public frmKismiTeslimat() : this(null, false) { }
        public frmKismiTeslimat(DataRow yuklemeRow) : this(yuklemeRow, false) { }
        /// <summary>
        /// InitializeComponent must run before OlaylariVeBasligiBagla, because that method sets
        /// properties on the controls it creates and hooks their events.
        /// </summary>
        public frmKismiTeslimat(DataRow row, bool isGeriAl)
        {
            _row = row;
            _isGeriAl = isGeriAl;
            InitializeComponent();
            OlaylariVeBasligiBagla();
            this.Load += FrmKismiTeslimat_Load;
        }

        /// <summary>
        /// Movement-based entry that defaults to reverse mode. With _row null, the reverse loader
        /// relies on _hareketId and the caption relies on cariAdi.
        /// </summary>
        public frmKismiTeslimat(int hareketId, string cariAdi, bool isGeriAl = true)
        {
            _hareketId = hareketId;
            _cariAdi = cariAdi;
            _isGeriAl = isGeriAl;
            InitializeComponent();
            OlaylariVeBasligiBagla();
            this.Load += FrmKismiTeslimat_Load;
        }

        /// <summary>
        /// Same as the movement constructor but also stores a receipt id. A non-zero fisId takes
        /// priority over _hareketId in the reverse loader and in the full-return dispatch.
        /// </summary>
        public frmKismiTeslimat(int hareketId, string cariAdi, int? fisId, bool isGeriAl = true)
        {
            _hareketId = hareketId;
            _cariAdi = cariAdi;
            _fisId = fisId;
            _isGeriAl = isGeriAl;
            InitializeComponent();
            OlaylariVeBasligiBagla();
            this.Load += FrmKismiTeslimat_Load;
        }

        /// <summary>
        /// C# runs field initializers before any constructor body, so this default of "" is in
        /// place first. Only the movement constructors then overwrite it, which keeps _cariAdi
        /// non-null for the DataRow constructors.
        /// </summary>
        private readonly string _cariAdi = "";

        /// <summary>
        /// Sets the window title, the header label and the button captions and colours, and
        /// attaches the click handlers for the current mode. Each button gets exactly one
        /// mode-specific handler, so a click always reaches TeslimatYap or TeslimatGeriAlYap but
        /// never both.
        /// </summary>
        private void OlaylariVeBasligiBagla()
        {
            // Reverse mode: the history checkbox is hidden and both buttons are wired to
            // TeslimatGeriAlYap, with false meaning return everything and true meaning return the
            // typed quantities.
            if (_isGeriAl)
            {
                this.Text = "Teslimatı Geri Al / Yükleme Noktasına İade Akışı";
                chkGecmis.Visible = false;

                // Header values start from the constructor arguments and are overridden by _row
                // columns when they exist. KalemleriYukleGeriAl later rewrites lblBaslik with
                // values it may have filled in from the database.
                string cariAdi = _cariAdi ?? "";
                string fisNo = "";
                DateTime tarih = DateTime.Today;

                // Checks each column before reading it, so a row from a table without CariAdi,
                // FisNo or Tarih keeps the fallback value. A DBNull Tarih keeps today's date.
                if (_row != null && _row.Table != null)
                {
                    if (_row.Table.Columns.Contains("CariAdi")) cariAdi = _row["CariAdi"]?.ToString() ?? cariAdi;
                    if (_row.Table.Columns.Contains("FisNo")) fisNo = _row["FisNo"]?.ToString() ?? "";
                    if (_row.Table.Columns.Contains("Tarih") && _row["Tarih"] != DBNull.Value) tarih = Convert.ToDateTime(_row["Tarih"]);
                }

                // The date is formatted dd.MM.yyyy HH:mm. When the date came from DateTime.Today
                // the time part shows 00:00.
                lblBaslik.Text = $"Müşteri: {cariAdi}   |   Teslim Fişi: {fisNo}   |   Teslim Tarihi: {tarih:dd.MM.yyyy HH:mm}";

                btnTumunuTeslimEt.Text = "Tümünü Geri Al (Yükleme Noktasına İade Et)";
                btnTumunuTeslimEt.Appearance.BackColor = Color.FromArgb(220, 38, 38);
                btnTumunuTeslimEt.Appearance.ForeColor = Color.White;
                // Passing false sends every delivered quantity back to the loading point, whatever
                // was typed in the grid.
                btnTumunuTeslimEt.Click += (s, e) => TeslimatGeriAlYap(false);

                btnKismiTeslimEt.Text = "Kısmi Geri Al (Seçili Miktarları İade Et)";
                btnKismiTeslimEt.Appearance.BackColor = Color.FromArgb(217, 119, 6);
                btnKismiTeslimEt.Appearance.ForeColor = Color.White;
                btnKismiTeslimEt.Click += (s, e) => TeslimatGeriAlYap(true);
            }
            else
            {
                // Delivery mode sets the header only when a row is present. Otherwise the designer
                // text stays, because the Load handler will also return early.
                if (_row != null && _row.Table != null)
                {
                    string cariAdi = _row.Table.Columns.Contains("CariAdi") ? (_row["CariAdi"]?.ToString() ?? "") : "";
                    string fisNo = _row.Table.Columns.Contains("FisNo") ? (_row["FisNo"]?.ToString() ?? "") : "";
                    DateTime tarih = _row.Table.Columns.Contains("Tarih") && _row["Tarih"] != DBNull.Value ? Convert.ToDateTime(_row["Tarih"]) : DateTime.Today;
                    lblBaslik.Text = $"Müşteri: {cariAdi}   |   Fiş / Sipariş: {fisNo}   |   Tarih: {tarih:dd.MM.yyyy HH:mm}";
                }

                // Sağ üste geçmiş teslimatlar checkbox'u konumlandır
                pnlTop.Resize += (s, e) => {
                    // Puts the checkbox 15 pixels from the panel's right edge at a fixed top
                    // offset, and does so again on every resize so it follows the window width.
                    chkGecmis.Location = new Point(pnlTop.ClientSize.Width - chkGecmis.Width - 15, 22);
                };

                // Checked clears the row filter so history rows appear, and renames the quantity
                // columns to suit mixed rows. Unchecked restores the active-only filter and the
                // entry-oriented captions.
                chkGecmis.CheckedChanged += (s, e) =>
                {
                    if (chkGecmis.Checked)
                    {
                        // An empty filter string shows all rows, including the inactive history
                        // rows.
                        gvKalemler.ActiveFilterString = ""; // Filtreyi kaldır (Tüm geçmişi göster)
                        if (gvKalemler.Columns["SiparisMiktar"] != null)
                            gvKalemler.Columns["SiparisMiktar"].Caption = "Sipariş / Bekleyen";
                        if (gvKalemler.Columns["TeslimMiktar"] != null)
                            gvKalemler.Columns["TeslimMiktar"].Caption = "Teslim Miktarı";
                    }
                    else
                    {
                        // This expression matches the one set after loading, so unchecking gives
                        // exactly the initial view again.
                        gvKalemler.ActiveFilterString = "[IsAktifSatir] = True"; // Sadece aktif bekleyenler
                        if (gvKalemler.Columns["SiparisMiktar"] != null)
                            gvKalemler.Columns["SiparisMiktar"].Caption = "Bekleyen (Adet)";
                        if (gvKalemler.Columns["TeslimMiktar"] != null)
                            gvKalemler.Columns["TeslimMiktar"].Caption = "Teslim Edilecek";
                    }
                };

                // False delivers each active row's full pending quantity. True delivers the typed
                // TeslimMiktar values.
                btnTumunuTeslimEt.Click += (s, e) => TeslimatYap(false);
                btnKismiTeslimEt.Click += (s, e) => TeslimatYap(true);
            }

            // Sağ alt köşeye Vazgeç butonunu hizalama
            pnlBottom.Resize += (s, e) =>
            {
                // Keeps the cancel button 15 pixels from the bottom panel's right edge on every
                // resize. This handler is attached in both modes.
                btnVazgec.Location = new Point(pnlBottom.ClientSize.Width - btnVazgec.Width - 15, 11);
            };
        }

        /// <summary>
        /// DesignMode stops database access inside the designer. Reverse mode always loads, even
        /// without _row, because it can work from _hareketId or _fisId.
        /// </summary>
        private void FrmKismiTeslimat_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            if (_isGeriAl)
            {
                KalemleriYukleGeriAl();
                return;
            }
            // Delivery mode needs _row for its id lists, so the parameterless constructor ends up
            // with an empty grid and no error.
            if (_row == null) return;

            KalemleriYukle();
        }

        /// <summary>
        /// Builds the grid source for delivery mode from up to three sources, collects totals for
        /// the info label, and then sets up the grid columns, editors, events, filter and initial
        /// focus. All of it sits inside one try, so a failure at any step shows one error box and
        /// leaves whatever was set up by then.
        /// </summary>
        private void KalemleriYukle()
        {
            dtKalemler = new DataTable();
            dtKalemler.Columns.Add("KalemID", typeof(int));
            dtKalemler.Columns.Add("FisID", typeof(int));
            dtKalemler.Columns.Add("HareketID", typeof(int));
            dtKalemler.Columns.Add("Tarih", typeof(DateTime));
            dtKalemler.Columns.Add("IslemTuru", typeof(string));
            dtKalemler.Columns.Add("UrunAdi", typeof(string));
            dtKalemler.Columns.Add("SiparisMiktar", typeof(decimal));
            dtKalemler.Columns.Add("TeslimMiktar", typeof(decimal));
            dtKalemler.Columns.Add("KalanMiktar", typeof(decimal));
            dtKalemler.Columns.Add("BirimFiyat", typeof(decimal));
            dtKalemler.Columns.Add("TeslimTutar", typeof(decimal));
            dtKalemler.Columns.Add("Kullanici", typeof(string));
            dtKalemler.Columns.Add("IsAktifSatir", typeof(bool));
            // DefaultValue 0 on the four trailing int columns matters because several Rows.Add
            // calls below pass only the first 13 values. DataRowCollection.Add fills the missing
            // columns with their default values, so those rows carry 0 ids and not DBNull.
            dtKalemler.Columns.Add("EmirID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("EmirKalemID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("StokID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("DepoID", typeof(int)).DefaultValue = 0;

            // Each id source reads a comma-separated list column first. The single-id columns
            // below are used only when the list is blank.
            string fisIds = _row != null && _row.Table.Columns.Contains("FisIDList") ? (_row["FisIDList"]?.ToString() ?? "") : "";
            string hareketIds = _row != null && _row.Table.Columns.Contains("HareketIDList") ? (_row["HareketIDList"]?.ToString() ?? "") : "";
            string emirIds = _row != null && _row.Table.Columns.Contains("EmirIDList") ? (_row["EmirIDList"]?.ToString() ?? "") : "";

            // Fallback from the list column to a single HareketID. For example, a row with an
            // empty HareketIDList and HareketID 57 gives the string "57".
            if (string.IsNullOrWhiteSpace(hareketIds) && _row != null && _row.Table.Columns.Contains("HareketID") && _row["HareketID"] != DBNull.Value)
            {
                hareketIds = _row["HareketID"].ToString();
            }
            if (string.IsNullOrWhiteSpace(fisIds) && _row != null && _row.Table.Columns.Contains("FisID") && _row["FisID"] != DBNull.Value)
            {
                fisIds = _row["FisID"].ToString();
            }

            // An EmirID is used only when it is greater than 0, so a zero id does not switch the
            // loader into the load-order path.
            if (string.IsNullOrWhiteSpace(emirIds) && _row != null && _row.Table.Columns.Contains("EmirID") && _row["EmirID"] != DBNull.Value && Convert.ToInt32(_row["EmirID"]) > 0)
            {
                emirIds = _row["EmirID"].ToString();
            }

            // Parses the emir list without throwing. Entries that fail TryParse become 0 and are
            // dropped with every other non-positive value, and duplicates are removed. For example
            // "5, 5,x,9" gives [5, 9].
            int[] emirIdListesi = emirIds
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => { int.TryParse(s.Trim(), out int x); return x; })
                .Where(x => x > 0)
                .Distinct()
                .ToArray();

            // Unlike the emir list, these entries are kept as strings and converted later with
            // Convert.ToInt32 when they are bound as SQL parameters.
            string[] fisIdListe = fisIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] hareketIdListe = hareketIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Totals for the info label. toplamSiparis is the ordered quantity, toplamKalan the
            // still-pending quantity, and daHaOnceTeslim what was already delivered, summed over
            // every source below.
            decimal toplamSiparis = 0;
            decimal toplamKalan = 0;
            decimal daHaOnceTeslim = 0;

            try
            {
                // Both static calls run before this method opens its own connection. An exception
                // from either goes to the catch below like any other loading failure.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                TeslimatYonetimi.TemizleYetimTeslimatLoglari();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // ==========================================================
                    // 1. DURUM: SAHA'DAN GELEN (YUKLEME EMRİ KALEMLERİ -> RESMİ EMİRLER)
                    // ==========================================================
                    if (emirIdListesi.Length > 0)
                    {
                        // Builds one parameter name per id, so the IN list holds only parameter
                        // names and the values are bound separately. Three ids give
                        // "@eid0,@eid1,@eid2".
                        string[] paramListesi = emirIdListesi.Select((id, i) => "@eid" + i).ToArray();
                        // Loads only lines that are not cancelled and still have a positive
                        // remaining quantity. The order by emir and line keeps grid rows grouped
                        // per order. ISNULL turns missing link ids into 0, which the code below
                        // treats as absent.
                        string queryEmirKalemler = @"
                            SELECT yek.EmirKalemID, yek.EmirID, ISNULL(yek.CariHareketID, 0) AS HareketID,
                                   ISNULL(yek.FisID, 0) AS FisID, ISNULL(yek.FisKalemID, 0) AS FisKalemID,
                                   ISNULL(yek.StokID, 0) AS StokID, ISNULL(yek.DepoID, 0) AS DepoID,
                                   ye.Tarih, yek.UrunAdi, yek.PlanlananMiktar, yek.TeslimEdilenMiktar,
                                   yek.KalanMiktar, yek.BirimFiyat
                            FROM dbo.YuklemeEmriKalemleri yek
                            INNER JOIN dbo.YuklemeEmirleri ye ON yek.EmirID = ye.EmirID
                            WHERE yek.EmirID IN (" + string.Join(",", paramListesi) + @")
                              AND yek.Durum <> N'Iptal'
                              AND yek.KalanMiktar > 0
                            ORDER BY ye.EmirID ASC, yek.EmirKalemID ASC";

                        using (SqlCommand cmd = new SqlCommand(queryEmirKalemler, conn))
                        {
                            // Binds values by the same index used to build the names, so @eidN
                            // always carries emirIdListesi[N].
                            for (int i = 0; i < emirIdListesi.Length; i++)
                                cmd.Parameters.AddWithValue(paramListesi[i], emirIdListesi[i]);

                            DataTable dtRes = new DataTable();
                            using (SqlDataAdapter da = new SqlDataAdapter(cmd)) da.Fill(dtRes);

                            foreach (DataRow row in dtRes.Rows)
                            {
                                int emirKalemID = Convert.ToInt32(row["EmirKalemID"]);
                                int emirID = Convert.ToInt32(row["EmirID"]);
                                int hareketID = Convert.ToInt32(row["HareketID"]);
                                int fisID = Convert.ToInt32(row["FisID"]);
                                int fisKalemID = Convert.ToInt32(row["FisKalemID"]);
                                int stokID = Convert.ToInt32(row["StokID"]);
                                int depoID = Convert.ToInt32(row["DepoID"]);

                                // Cleans the product text with TemizleHareketAciklamasi, but falls
                                // back to the raw text if cleaning leaves it blank, so the grid
                                // never shows an empty product name for a line that had one.
                                string urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(row["UrunAdi"]?.ToString() ?? "");
                                if (string.IsNullOrWhiteSpace(urunAdi)) urunAdi = row["UrunAdi"]?.ToString() ?? "";
                                decimal plan = Convert.ToDecimal(row["PlanlananMiktar"]);
                                decimal gercek = Convert.ToDecimal(row["TeslimEdilenMiktar"]);
                                decimal kalan = Convert.ToDecimal(row["KalanMiktar"]);
                                decimal bf = Convert.ToDecimal(row["BirimFiyat"]);
                                DateTime tarih = Convert.ToDateTime(row["Tarih"]);

                                // Here the already-delivered total is taken from the line's
                                // TeslimEdilenMiktar column. The movement path derives it from
                                // ordered minus remaining instead.
                                toplamSiparis += plan;
                                daHaOnceTeslim += gercek;
                                toplamKalan += kalan;

                                // 1. Geçmiş Log kayıtlarındaki teslimatları getir
                                var gecmisLog = TeslimatYonetimi.GetTeslimatGecmisi(
                                    conn,
                                    hareketID > 0 ? hareketID : (int?)null,
                                    fisKalemID > 0 ? fisKalemID : (int?)null,
                                    fisID > 0 ? fisID : (int?)null,
                                    urunAdi,
                                    plan,
                                    kalan,
                                    tarih,
                                    emirKalemID,
                                    emirID);

                                // Each history entry returned for this line becomes one inactive
                                // row. Those rows show only when the history checkbox is ticked.
                                foreach (var log in gecmisLog)
                                {
                                    // Log dates are strings parsed exactly as dd.MM.yyyy HH:mm
                                    // with the invariant culture. A string such as "03.04.2024
                                    // 14:30" parses, while any other shape falls back to the load
                                    // order's own date.
                                    DateTime parsedGecmisTarih = DateTime.TryParseExact(log.Tarih, "dd.MM.yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime p)
                                                         ? p
                                                         : tarih;

                                    // History rows compute TeslimTutar as the log's delivered
                                    // quantity times the line's unit price. They keep the emir,
                                    // line, stock and warehouse ids so all 17 columns are filled.
                                    dtKalemler.Rows.Add(
                                        fisKalemID,
                                        fisID,
                                        hareketID,
                                        parsedGecmisTarih,
                                        log.IslemTuru,
                                        urunAdi,
                                        log.SiparisMiktar,
                                        log.TeslimMiktar,
                                        log.KalanMiktar,
                                        bf,
                                        log.TeslimMiktar * bf,
                                        log.Kullanici,
                                        false,
                                        emirID,
                                        emirKalemID,
                                        stokID,
                                        depoID
                                    );
                                }

                                // 2. Kalan Bekleyen Miktar (Yüklemededeki Bekleyen Kalem Kalan)
                                string user = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
                                // The one editable row per line. SiparisMiktar is set to the
                                // remaining quantity, so CellValueChanged and
                                // GuncelleSatirHesaplari cap any entry at what is still pending.
                                // For example, planned 10 with 4 delivered gives an active row
                                // starting at 6.
                                dtKalemler.Rows.Add(
                                    fisKalemID,
                                    fisID,
                                    hareketID,
                                    DateTime.Now,
                                    "Kısmi Teslimat Girişi",
                                    urunAdi,
                                    kalan,                           // Bekleyen miktar artık sipariş toplamından değil, kalandan başlar!
                                    0m,                             // Teslim edilen miktar sıfırdan
                                    kalan,
                                    bf,
                                    0m,
                                    user,
                                    true, // Sadece bu aktif bekleyen satır işaretlenebilir
                                    emirID,
                                    emirKalemID,
                                    stokID,
                                    depoID
                                );
                            }

                            // Yükleme Noktasından gelen kalemlerde FisID/HareketID=0 olduğu için 
                            // bunların FisNo bazlı teslimatlarını DB'den desteklemeye gerek yok, yukarıda Log'dan getirdik!
                            fisIdListe = Array.Empty<string>();
                            // Both arrays are emptied whenever the emir list was non-empty, even
                            // if the query returned no lines, so the movement and receipt paths
                            // below never run in the same load.
                            hareketIdListe = Array.Empty<string>();
                        }
                    }

                    // ==========================================================
                    // 2. DURUM: SAHA'DAN GELEN SİPARİŞLER VEYA OFİS İRSALİYELERİ (CARI HAREKETLER)
                    // ==========================================================
                    if (hareketIdListe.Length > 0)
                    {
                        // Same naming scheme as the emir path, with @hid0, @hid1 and so on.
                        // Convert.ToInt32 on each string happens when the values are bound below.
                        string[] paramListesi = hareketIdListe.Select((id, i) => "@hid" + i).ToArray();
                        // A NULL Miktar counts as 1 and a NULL KalanTeslimMiktar falls back to
                        // Miktar, so an untouched movement is fully pending. The unit price is
                        // Tutar / Miktar when Miktar is positive; for example Tutar 150 and Miktar
                        // 10 give 15. Movements with nothing left are excluded.
                        string queryCariHareketler = @"
                            SELECT HareketID, CariID, Tarih, 
                                   Aciklama,
                                   ISNULL(Miktar, 1) AS AnaMiktar,
                                   ISNULL(KalanTeslimMiktar, ISNULL(Miktar, 1)) AS KalanMiktar, 
                                   CASE WHEN ISNULL(Miktar, 1) > 0 THEN Tutar / ISNULL(Miktar, 1) ELSE Tutar END AS BirimFiyat
                            FROM CariHareketler
                            WHERE HareketID IN (" + string.Join(",", paramListesi) + @")
                              AND ISNULL(KalanTeslimMiktar, ISNULL(Miktar, 1)) > 0
                            ORDER BY HareketID ASC";

                        using (SqlCommand cmd = new SqlCommand(queryCariHareketler, conn))
                        {
                            for (int i = 0; i < hareketIdListe.Length; i++)
                                cmd.Parameters.AddWithValue(paramListesi[i], Convert.ToInt32(hareketIdListe[i]));

                            DataTable dtRes = new DataTable();
                            using (SqlDataAdapter da = new SqlDataAdapter(cmd)) da.Fill(dtRes);

                            foreach (DataRow row in dtRes.Rows)
                            {
                                int hareketID = Convert.ToInt32(row["HareketID"]);
                                string aciklama = row["Aciklama"]?.ToString() ?? "";
                                // Removes a trailing " - Yükleme Noktasına Gönderildi" marker and
                                // everything after it from the description, accepting ü/u, ı/i and
                                // ö/o variants in any case. If nothing is left, the full
                                // description is used.
                                string urunAdi = System.Text.RegularExpressions.Regex.Replace(
                                    aciklama,
                                    @"\s*-\s*Y[üu]kleme\s*Noktas[ıi]na\s*G[öo]nderildi.*",
                                    "",
                                    System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
                                if (string.IsNullOrWhiteSpace(urunAdi)) urunAdi = aciklama;

                                decimal anaMiktar = Convert.ToDecimal(row["AnaMiktar"]);
                                decimal kalan = Convert.ToDecimal(row["KalanMiktar"]);
                                decimal bf = Convert.ToDecimal(row["BirimFiyat"]);
                                DateTime tarih = Convert.ToDateTime(row["Tarih"]);

                                // Here the delivered part is derived as ordered minus remaining,
                                // floored at 0. For example, ordered 10 and remaining 4 add 6 to
                                // daHaOnceTeslim.
                                toplamSiparis += anaMiktar;
                                toplamKalan += kalan;
                                daHaOnceTeslim += Math.Max(0m, anaMiktar - kalan);

                                // 1. Eğer bu hareketin (Sipariş) alt teslimatlarda geçmiş Log kayıtları varsa onları step step getir
                                List<DataRow> logSatirlari = new List<DataRow>();
                                // Reads this movement's delivery log in time order. Rows with no
                                // delivered quantity and rows whose type mentions İptal or Geri Al
                                // are skipped, so cancelled or reversed steps do not show as
                                // history.
                                using (SqlCommand cmd2 = new SqlCommand(@"
                                    SELECT Tarih, IslemTuru, SiparisMiktar, TeslimMiktar, KalanMiktar, BirimFiyat, TeslimTutar, Kullanici, Aciklama 
                                    FROM dbo.TeslimatHareketleri 
                                    WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%' ORDER BY Tarih ASC, TeslimatID ASC", conn))
                                {
                                    cmd2.Parameters.AddWithValue("@hid", hareketID);
                                    using (SqlDataAdapter da2 = new SqlDataAdapter(cmd2))
                                    {
                                        DataTable dtLog = new DataTable();
                                        da2.Fill(dtLog);
                                        foreach(DataRow r in dtLog.Rows) logSatirlari.Add(r);
                                    }
                                }

                                // The log is the preferred history source. The receipt-based
                                // reconstruction in the else branch runs only when the log has
                                // nothing for this movement.
                                if (logSatirlari.Count > 0)
                                {
                                    foreach (DataRow r in logSatirlari)
                                    {
                                        string typeStr = r["IslemTuru"]?.ToString() ?? "";
                                        // Log types are reduced to two labels: any type containing
                                        // "Yükleme" shows as loaded, and everything else shows as
                                        // delivered. RowCellStyle colours rows by these labels.
                                        string parsedIslem = typeStr.Contains("Yükleme") ? "Yüklemeye Alındı" : "Teslim Edildi";
                                        decimal sipMik = Convert.ToDecimal(r["SiparisMiktar"]);
                                        decimal tslMik = Convert.ToDecimal(r["TeslimMiktar"]);
                                        decimal kalMik = Convert.ToDecimal(r["KalanMiktar"]);
                                        // Despite its name this variable holds the log's
                                        // TeslimTutar, and it fills the TeslimTutar cell directly.
                                        // The unit price column still shows the movement-derived
                                        // bf.
                                        decimal birFyt = Convert.ToDecimal(r["TeslimTutar"]);
                                        DateTime tsLogTarih = Convert.ToDateTime(r["Tarih"]);
                                        string tsUser = r["Kullanici"]?.ToString() ?? "";

                                        dtKalemler.Rows.Add(
                                            0,          // KalemID
                                            0,          // FisID
                                            hareketID,  // HareketID
                                            tsLogTarih, // Tarih
                                            parsedIslem,// IslemTuru
                                            urunAdi,    // UrunAdi
                                            sipMik,     // SiparisMiktar
                                            tslMik,     // TeslimMiktar
                                            kalMik,     // KalanMiktar
                                            bf,         // BirimFiyat
                                            birFyt,     // TeslimTutar
                                            tsUser,     // Kullanici
                                            false       // IsAktifSatir
                                        );
                                    }
                                }
                                else
                                {
                                    // Log yoksa başlangıç fişini, ardından DB'deki alt Fiş kayıtlarını bul, aktar
                                    dtKalemler.Rows.Add(0, 0, hareketID, tarih, "Yüklemeye Alındı", urunAdi, anaMiktar, 0m, anaMiktar, bf, 0m, "Ofis", false);

                                    // Reconstructs history from delivery receipts whose FisNo
                                    // starts with this movement's "HRK-{id}-T" prefix, in date
                                    // order. An opening "Yüklemeye Alındı" row for the full
                                    // quantity comes first.
                                    using (SqlCommand cmd2 = new SqlCommand(@"
                                        SELECT f.Tarih, fk.Miktar, f.Aciklama 
                                        FROM Fisler f 
                                        INNER JOIN FisKalemleri fk ON f.FisID = fk.FisID 
                                        WHERE f.FisNo LIKE @pat AND f.FisTuru = 'Teslim Edilen'
                                        ORDER BY f.Tarih ASC", conn))
                                    {
                                        // The pattern puts the movement id into a LIKE prefix. For
                                        // id 57 it matches receipt numbers such as "HRK-57-T1" and
                                        // "HRK-57-T2".
                                        cmd2.Parameters.AddWithValue("@pat", $"HRK-{hareketID}-T%");
                                        using (SqlDataReader dr2 = cmd2.ExecuteReader())
                                        {
                                            // Running remaining quantity, reduced by each receipt
                                            // and floored at 0. For example, ordered 10 with
                                            // receipts of 3 and 4 shows remaining values 7 and
                                            // then 3.
                                            decimal currentK = anaMiktar;
                                            while (dr2.Read())
                                            {
                                                decimal miktar = Convert.ToDecimal(dr2["Miktar"]);
                                                currentK = Math.Max(0m, currentK - miktar);
                                                DateTime tslTarih = Convert.ToDateTime(dr2["Tarih"]);
                                                dtKalemler.Rows.Add(0, 0, hareketID, tslTarih, "Teslim Edildi", urunAdi, anaMiktar, miktar, currentK, bf, miktar * bf, "Saha", false);
                                            }
                                        }
                                    }
                                }

                                // En son ek satır: Hala teslim edilebilir olan bekleyen kalem
                                string hareketUser = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
                                // Active row for this movement, seeded with the pending quantity
                                // from the query. As in the emir path, that value caps what can be
                                // entered.
                                dtKalemler.Rows.Add(
                                    0, 0, hareketID, DateTime.Now, "Kısmi Teslimat Girişi", urunAdi, kalan, 0m, kalan, bf, 0m, hareketUser, true
                                );
                            }
                        }
                    }

                    // ==========================================================
                    // 3. DURUM: ESKİ YOL (KLASİK PDF FİŞ KALEMLERİ)
                    // ==========================================================
                    if (fisIdListe.Length > 0)
                    {
                        // The receipt path runs only when no emir ids were present. It lists every
                        // line of the given receipts, with no filter on remaining quantity.
                        string[] paramListesi = fisIdListe.Select((id, i) => "@fid" + i).ToArray();
                        string queryFisKalemleri = @"
                            SELECT fk.KalemID, fk.FisID, 0 as HareketID, f.Tarih, f.FisNo, fk.UrunAdi, fk.Miktar, fk.BirimFiyat
                            FROM FisKalemleri fk
                            INNER JOIN Fisler f ON fk.FisID = f.FisID
                            WHERE fk.FisID IN (" + string.Join(",", paramListesi) + @")
                            ORDER BY f.FisID ASC, fk.KalemID ASC";

                        using (SqlCommand cmd = new SqlCommand(queryFisKalemleri, conn))
                        {
                            for (int i = 0; i < fisIdListe.Length; i++)
                                cmd.Parameters.AddWithValue(paramListesi[i], Convert.ToInt32(fisIdListe[i]));

                            DataTable dtRes = new DataTable();
                            using (SqlDataAdapter da = new SqlDataAdapter(cmd)) da.Fill(dtRes);

                            foreach (DataRow row in dtRes.Rows)
                            {
                                int kalemID = Convert.ToInt32(row["KalemID"]);
                                int fisID = Convert.ToInt32(row["FisID"]);
                                string fisNo = row["FisNo"]?.ToString() ?? "";
                                string urunAdi = row["UrunAdi"]?.ToString() ?? "";
                                decimal fisMiktar = Convert.ToDecimal(row["Miktar"]);
                                decimal bf = Convert.ToDecimal(row["BirimFiyat"]);
                                DateTime tarih = Convert.ToDateTime(row["Tarih"]);

                                // The receipt line quantity counts as pending. The ordered total
                                // is only known after earlier deliveries and the account movement
                                // lookup below.
                                toplamKalan += fisMiktar;

                                decimal dahaOnceTeslimEdilen = 0m;
                                // Collects earlier deliveries for this line as (time, label,
                                // quantity, unused, user, total) tuples. They are replayed in time
                                // order after the opening row.
                                var addedTimestamps = new List<(DateTime t, string i, decimal m, decimal tT, string u, decimal toplam)>();

                                // Earlier deliveries are looked up by receipt number, so a line
                                // whose receipt has no FisNo shows no history and adds nothing to
                                // daHaOnceTeslim.
                                if (!string.IsNullOrWhiteSpace(fisNo))
                                {
                                    using (SqlCommand cmd2 = new SqlCommand(@"
                                        SELECT f.Tarih, fk.Miktar, f.Aciklama, fk.ToplamTutar 
                                        FROM Fisler f 
                                        INNER JOIN FisKalemleri fk ON f.FisID = fk.FisID 
                                        WHERE f.FisNo LIKE @pat AND f.FisTuru = 'Teslim Edilen'
                                          AND (@uAdi = '' OR fk.UrunAdi = @uAdi)
                                        ORDER BY f.Tarih ASC, f.FisID ASC", conn))
                                    {
                                        // Matches delivery receipts numbered after this receipt
                                        // with a "-T" suffix. @uAdi narrows them to the same
                                        // product name, and an empty name matches every product
                                        // through the @uAdi = '' test.
                                        cmd2.Parameters.AddWithValue("@pat", fisNo + "-T%");
                                        cmd2.Parameters.AddWithValue("@uAdi", urunAdi);
                                        using (SqlDataReader dr2 = cmd2.ExecuteReader())
                                        {
                                            while (dr2.Read())
                                            {
                                                DateTime tslTarih = Convert.ToDateTime(dr2["Tarih"]);
                                                decimal miktar = Convert.ToDecimal(dr2["Miktar"]);
                                                // Uses the stored line total when present, otherwise
                                                // quantity times unit price. For example, 4 units at
                                                // 12.5 give 50.
                                                decimal toplam = dr2["ToplamTutar"] != DBNull.Value ? Convert.ToDecimal(dr2["ToplamTutar"]) : miktar * bf;
                                                string fisAciklama = dr2["Aciklama"]?.ToString() ?? "";
                                                string tesUser = "Saha";
                                                // Finds who made the delivery from the receipt
                                                // description. It takes the text between the last
                                                // '-' before the "tarafından" marker (or its variant
                                                // without ı) and the marker itself. "Teslimat - Depo
                                                // tarafından" gives "Depo", and the user stays
                                                // "Saha" when no dash comes before the marker.
                                                if (fisAciklama.Contains("tarafından") || fisAciklama.Contains("tarafndan"))
                                                {
                                                    string marker = fisAciklama.Contains("tarafından") ? "tarafından" : "tarafndan";
                                                    int ms = fisAciklama.IndexOf(marker);
                                                    int ds = fisAciklama.LastIndexOf('-', ms);
                                                    if (ds >= 0 && ms > ds) tesUser = fisAciklama.Substring(ds + 1, ms - ds - 1).Trim();
                                                }

                                                // Skips a delivery if one already collected is
                                                // within 60 seconds and has the same quantity, so a
                                                // repeated receipt is counted once. Entries of 5 at
                                                // 10:00:00 and 10:00:40 count once, while 5 and 6 at
                                                // those times both count.
                                                if (!addedTimestamps.Any(x => Math.Abs((x.t - tslTarih).TotalSeconds) < 60 && x.m == miktar))
                                                {
                                                    dahaOnceTeslimEdilen += miktar;
                                                    addedTimestamps.Add((tslTarih, "Teslim Edildi", miktar, 0, tesUser, toplam));
                                                }
                                            }
                                        }
                                    }
                                }

                                decimal dbSiparisMik = 0;
                                // Looks for an account movement tied to this receipt line to get
                                // the original ordered quantity. A missing row or NULL leaves 0.
                                using (SqlCommand cmdSip = new SqlCommand("SELECT TOP 1 ISNULL(Miktar, 0) FROM CariHareketler WHERE FisKalemID = @kid", conn))
                                {
                                    cmdSip.Parameters.AddWithValue("@kid", kalemID);
                                    object resSip = cmdSip.ExecuteScalar();
                                    if (resSip != null && resSip != DBNull.Value) dbSiparisMik = Convert.ToDecimal(resSip);
                                }

                                // The ordered total prefers the movement quantity. When none is
                                // found it rebuilds the total as pending plus already delivered;
                                // for example, pending 6 with 4 delivered gives 10.
                                decimal anaMiktar = dbSiparisMik > 0 ? dbSiparisMik : (fisMiktar + dahaOnceTeslimEdilen);

                                daHaOnceTeslim += dahaOnceTeslimEdilen;
                                toplamSiparis += anaMiktar;

                                // Opening row for the full ordered quantity. Only 13 values are
                                // passed, so the emir, line, stock and warehouse columns take
                                // their default 0.
                                dtKalemler.Rows.Add(
                                    kalemID,
                                    fisID,
                                    0, // HareketID
                                    tarih,
                                    "Yüklemeye Alındı", // IslemTuru
                                    urunAdi,
                                    anaMiktar,
                                    0m,
                                    anaMiktar,
                                    bf,
                                    0m,
                                    "Ofis",
                                    false
                                );

                                // Replays the collected deliveries in time order with a running
                                // remaining value floored at 0. Ordered 10 with deliveries 3 and 4
                                // shows 7 and then 3.
                                decimal runK = anaMiktar;
                                foreach (var e in addedTimestamps.OrderBy(x=>x.t))
                                {
                                    runK = Math.Max(0m, runK - e.m);
                                    dtKalemler.Rows.Add(kalemID, fisID, 0, e.t, e.i, urunAdi, anaMiktar, e.m, runK, bf, e.toplam > 0 ? e.toplam : (e.m * bf), e.u, false);
                                }

                                string user = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
                                // The active row starts from the receipt line quantity itself, so
                                // the entry cap is what is still on that line.
                                dtKalemler.Rows.Add(
                                    kalemID,
                                    fisID,
                                    0,
                                    DateTime.Now,
                                    "Kısmi Teslimat Girişi",
                                    urunAdi,
                                    fisMiktar,
                                    0m,
                                    fisMiktar,
                                    bf,
                                    0m,
                                    user,
                                    true
                                );
                            }
                        }
                    }
                }

                // The label shows three totals once anything was delivered before. With no earlier
                // deliveries it shows only the ordered total and an entry hint, in a lighter
                // style.
                if (daHaOnceTeslim > 0)
                {
                    lblBilgi.Text = $"Sipariş Toplamı: {toplamSiparis:N2} Adet   |   Daha Önce Teslim Edilen: {daHaOnceTeslim:N2} Adet   |   Kalan / Bekleyen: {toplamKalan:N2} Adet";
                    lblBilgi.Font = new Font("Tahoma", 9, FontStyle.Bold);
                    lblBilgi.ForeColor = Color.FromArgb(30, 41, 59);
                }
                else
                {
                    lblBilgi.Text = $"Sipariş Miktarı: {toplamSiparis:N2} Adet   |   Teslim edilecek miktarı giriniz. Kalan miktar otomatik hesaplanır.";
                    lblBilgi.Font = new Font("Tahoma", 8.5f, FontStyle.Regular);
                    lblBilgi.ForeColor = Color.FromArgb(71, 85, 105);
                }

                // The table is bound before any column setup because the grid creates its columns
                // from the table. Every Columns["..."] lookup below relies on that binding.
                gcKalemler.DataSource = dtKalemler;

                // Id columns and the activity flag are hidden but stay in the row data. The submit
                // step reads them to fill the delivery model.
                gvKalemler.Columns["KalemID"].Visible = false;
                gvKalemler.Columns["FisID"].Visible = false;
                gvKalemler.Columns["HareketID"].Visible = false;
                gvKalemler.Columns["IsAktifSatir"].Visible = false;
                if (gvKalemler.Columns["EmirID"] != null) gvKalemler.Columns["EmirID"].Visible = false;
                if (gvKalemler.Columns["EmirKalemID"] != null) gvKalemler.Columns["EmirKalemID"].Visible = false;
                if (gvKalemler.Columns["StokID"] != null) gvKalemler.Columns["StokID"].Visible = false;
                if (gvKalemler.Columns["DepoID"] != null) gvKalemler.Columns["DepoID"].Visible = false;

                gvKalemler.Columns["Tarih"].Caption = "Tarih / Saat";
                gvKalemler.Columns["Tarih"].OptionsColumn.AllowEdit = true;
                // Date-time editor for the Tarih column. Mask, display and edit formats all use
                // dd.MM.yyyy HH:mm so the active row's delivery date and time can be typed or
                // picked, and ShowingEditor allows this only on the active row.
                RepositoryItemDateEdit deDateTime = new RepositoryItemDateEdit
                {
                    CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True,
                    VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True,
                    VistaEditTime = DevExpress.Utils.DefaultBoolean.True
                };
                deDateTime.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
                deDateTime.Mask.EditMask = "dd.MM.yyyy HH:mm";
                deDateTime.Mask.UseMaskAsDisplayFormat = true;
                deDateTime.DisplayFormat.FormatType = FormatType.DateTime;
                deDateTime.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                deDateTime.EditFormat.FormatType = FormatType.DateTime;
                deDateTime.EditFormat.FormatString = "dd.MM.yyyy HH:mm";
                gcKalemler.RepositoryItems.Add(deDateTime);
                gvKalemler.Columns["Tarih"].ColumnEdit = deDateTime;
                gvKalemler.Columns["Tarih"].DisplayFormat.FormatType = FormatType.DateTime;
                gvKalemler.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                gvKalemler.Columns["Tarih"].Width = 135;
                gvKalemler.Columns["Tarih"].MinWidth = 120;

                gvKalemler.Columns["IslemTuru"].Caption = "İşlem / Durum";
                gvKalemler.Columns["IslemTuru"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["IslemTuru"].Width = 145;
                gvKalemler.Columns["IslemTuru"].MinWidth = 125;

                gvKalemler.Columns["UrunAdi"].Caption = "Ürün Adı";
                gvKalemler.Columns["UrunAdi"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["UrunAdi"].Width = 190;
                gvKalemler.Columns["UrunAdi"].MinWidth = 140;

                gvKalemler.Columns["SiparisMiktar"].Caption = "Bekleyen (Adet)";
                gvKalemler.Columns["SiparisMiktar"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["SiparisMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
                gvKalemler.Columns["SiparisMiktar"].DisplayFormat.FormatString = "n2";
                gvKalemler.Columns["SiparisMiktar"].Width = 110;
                gvKalemler.Columns["SiparisMiktar"].MinWidth = 95;

                gvKalemler.Columns["TeslimMiktar"].Caption = "Teslim Edilecek";
                gvKalemler.Columns["TeslimMiktar"].Width = 120;
                gvKalemler.Columns["TeslimMiktar"].MinWidth = 105;
                // Spin editor for the entry column, limited to 0 to 999999 with decimals allowed.
                // The same four handlers are also attached to the live editor in ShownEditor so
                // that recomputation follows keystrokes.
                RepositoryItemSpinEdit riSpin = new RepositoryItemSpinEdit
                {
                    MinValue = 0,
                    MaxValue = 999999,
                    IsFloatValue = true,
                    EditValueChangedFiringMode = EditValueChangedFiringMode.Default
                };
                riSpin.EditValueChanged += ActiveEditor_EditValueChanged;
                riSpin.KeyUp += ActiveEditor_KeyUp; // Extra fallback in case EditValueChanged doesn't fire
                riSpin.KeyDown += ActiveEditor_KeyDown;
                riSpin.Leave += ActiveEditor_Leave;
                gcKalemler.RepositoryItems.Add(riSpin);
                gvKalemler.Columns["TeslimMiktar"].ColumnEdit = riSpin;
                gvKalemler.Columns["TeslimMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
                gvKalemler.Columns["TeslimMiktar"].DisplayFormat.FormatString = "n2";

                gvKalemler.Columns["KalanMiktar"].Caption = "Kalan (Adet)";
                gvKalemler.Columns["KalanMiktar"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["KalanMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
                gvKalemler.Columns["KalanMiktar"].DisplayFormat.FormatString = "n2";
                gvKalemler.Columns["KalanMiktar"].Width = 100;
                gvKalemler.Columns["KalanMiktar"].MinWidth = 90;
                gvKalemler.Columns["KalanMiktar"].AppearanceCell.Font = new Font("Tahoma", 9, FontStyle.Bold);

                gvKalemler.Columns["BirimFiyat"].Caption = "Birim Fiyat";
                gvKalemler.Columns["BirimFiyat"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["BirimFiyat"].DisplayFormat.FormatType = FormatType.Numeric;
                gvKalemler.Columns["BirimFiyat"].DisplayFormat.FormatString = "n2";
                gvKalemler.Columns["BirimFiyat"].Width = 95;
                gvKalemler.Columns["BirimFiyat"].MinWidth = 80;

                gvKalemler.Columns["TeslimTutar"].Caption = "Teslim Tutarı (TL)";
                gvKalemler.Columns["TeslimTutar"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["TeslimTutar"].DisplayFormat.FormatType = FormatType.Numeric;
                gvKalemler.Columns["TeslimTutar"].DisplayFormat.FormatString = "n2";
                gvKalemler.Columns["TeslimTutar"].Width = 125;
                gvKalemler.Columns["TeslimTutar"].MinWidth = 105;

                // Shared by the Start, Calculate and Finalize calls of the custom summary below.
                // It is reset on Start so each recalculation starts from 0.
                decimal buTeslimatToplami = 0;
                gvKalemler.CustomSummaryCalculate += (s, e) =>
                {
                    GridView view = s as GridView;
                    // Only the TeslimTutar total is customised. It adds up active rows only, so
                    // the footer shows the amount of the current delivery and not past deliveries.
                    // Active rows at 30 and 45 give 75.
                    if (e.IsTotalSummary && (e.Item as DevExpress.XtraGrid.GridSummaryItem)?.FieldName == "TeslimTutar")
                    {
                        if (e.SummaryProcess == CustomSummaryProcess.Start)
                        {
                            buTeslimatToplami = 0;
                        }
                        else if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                        {
                            // A DBNull or missing flag counts as inactive, so the row adds nothing
                            // to the total.
                            bool isActiveRow = false;
                            object actVal = view.GetRowCellValue(e.RowHandle, "IsAktifSatir");
                            if (actVal != null && actVal != DBNull.Value) isActiveRow = Convert.ToBoolean(actVal);

                            if (isActiveRow)
                            {
                                object val = view.GetRowCellValue(e.RowHandle, "TeslimTutar");
                                if (val != null && val != DBNull.Value)
                                {
                                    buTeslimatToplami += Convert.ToDecimal(val);
                                }
                            }
                        }
                        else if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                        {
                            e.TotalValue = buTeslimatToplami;
                        }
                    }
                };
                // Custom summary type makes the grid call the CustomSummaryCalculate handler
                // above. UpdateTotalSummary in GuncelleSatirHesaplari makes it run again after
                // each recompute.
                gvKalemler.Columns["TeslimTutar"].SummaryItem.SummaryType = SummaryItemType.Custom;
                gvKalemler.Columns["TeslimTutar"].SummaryItem.DisplayFormat = "Teslim Tutarı: {0:N2} TL";

                gvKalemler.Columns["Kullanici"].Caption = "İşlemi Yapan";
                gvKalemler.Columns["Kullanici"].OptionsColumn.AllowEdit = false;
                gvKalemler.Columns["Kullanici"].Width = 110;
                gvKalemler.Columns["Kullanici"].MinWidth = 95;


                // Sadece TeslimMiktarı ve Tarih sütunlarını editlenebilir yap
                gvKalemler.ShowingEditor += (s, e) =>
                {
                    // Editing needs a focused data row. Negative handles, such as group or special
                    // rows, are always refused.
                    int rowHandle = gvKalemler.FocusedRowHandle;
                    if (rowHandle < 0)
                    {
                        e.Cancel = true;
                        return;
                    }

                    bool isActive = false;
                    object actVal = gvKalemler.GetRowCellValue(rowHandle, "IsAktifSatir");
                    if (actVal != null && actVal != DBNull.Value) isActive = Convert.ToBoolean(actVal);

                    string fieldName = gvKalemler.FocusedColumn?.FieldName ?? "";
                    // Only the active row's TeslimMiktar and Tarih cells can open an editor.
                    // History rows and every other column are refused here in addition to their
                    // AllowEdit settings.
                    if (!isActive || (fieldName != "TeslimMiktar" && fieldName != "Tarih"))
                    {
                        e.Cancel = true;
                    }
                };

                gvKalemler.ShownEditor += (s, e) =>
                {
                    // Handlers are attached to the live editor instance each time it opens.
                    // Removing them first stops them from stacking up when the same editor is
                    // reused.
                    BaseEdit te = gvKalemler.ActiveEditor;
                    if (te != null)
                    {
                        te.KeyDown -= ActiveEditor_KeyDown;
                        te.KeyDown += ActiveEditor_KeyDown;
                        te.EditValueChanged -= ActiveEditor_EditValueChanged;
                        te.EditValueChanged += ActiveEditor_EditValueChanged;
                        te.KeyUp -= ActiveEditor_KeyUp;
                        te.KeyUp += ActiveEditor_KeyUp;
                        te.Leave -= ActiveEditor_Leave;
                        te.Leave += ActiveEditor_Leave;
                        
                        // Yazı editörü ise içindeki seçimi hemen başlat
                        if (te is DevExpress.XtraEditors.TextEdit txtEdit)
                        {
                            // Selecting all text lets a typed number replace the current value at
                            // once, without deleting the 0 first.
                            txtEdit.SelectAll();
                        }
                    }
                };

                gvKalemler.HiddenEditor += (s, e) =>
                {
                    // When the editor closes, posting the value and ending the row edit puts the
                    // number into the DataRow before the remaining quantity and amount are
                    // recomputed.
                    gvKalemler.PostEditor();
                    gvKalemler.UpdateCurrentRow();
                    GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle);
                };

                gvKalemler.CellValueChanged += (s, e) =>
                {
                    // Keeps a posted entry between 0 and SiparisMiktar, and warns only when the
                    // cap is exceeded. For example, typing 12 against a pending 10 shows a warning
                    // and stores 10, while -3 is stored as 0 without a message.
                    if (e.Column.FieldName == "TeslimMiktar")
                    {
                        DataRow row = gvKalemler.GetDataRow(e.RowHandle);
                        if (row != null)
                        {
                            decimal sip = row["SiparisMiktar"] != DBNull.Value ? Convert.ToDecimal(row["SiparisMiktar"]) : 0;
                            decimal new_mik = row["TeslimMiktar"] != DBNull.Value ? Convert.ToDecimal(row["TeslimMiktar"]) : 0;

                            if (new_mik > sip)
                            {
                                XtraMessageBox.Show($"Teslim edilen miktar ({new_mik:N2}), sipariş miktarından ({sip:N2}) fazla olamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                row["TeslimMiktar"] = sip;
                                new_mik = sip;
                            }
                            else if (new_mik < 0)
                            {
                                row["TeslimMiktar"] = 0;
                                new_mik = 0;
                            }
                            GuncelleSatirHesaplari(e.RowHandle, new_mik);
                        }
                    }
                };

                // Active rows get a cream background and bold font, and history rows a pale
                // background with grey text, so the editable line stands out when history is
                // shown.
                gvKalemler.RowStyle += (s, e) =>
                {
                    if (e.RowHandle < 0) return;
                    bool isActive = false;
                    object actVal = gvKalemler.GetRowCellValue(e.RowHandle, "IsAktifSatir");
                    if (actVal != null && actVal != DBNull.Value) isActive = Convert.ToBoolean(actVal);

                    if (isActive)
                    {
                        e.Appearance.BackColor = Color.FromArgb(254, 252, 232); // Sarı/Krem vurgusu
                        e.Appearance.Font = new Font("Tahoma", 9.5f, FontStyle.Bold);
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.FromArgb(248, 250, 252); // Soluk geçmiş kayıtları
                        e.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
                    }
                };

                // Colours the operation column by label: loaded in blue, delivered in green and
                // entry in amber. The entry cells on the active row are white, and remaining is
                // orange when positive and green when 0.
                gvKalemler.RowCellStyle += (s, e) =>
                {
                    if (e.RowHandle < 0) return;
                    if (e.Column.FieldName == "IslemTuru")
                    {
                        string op = gvKalemler.GetRowCellValue(e.RowHandle, "IslemTuru")?.ToString() ?? "";
                        if (op.Contains("Yükleme"))
                        {
                            e.Appearance.ForeColor = Color.FromArgb(37, 99, 235);
                            e.Appearance.Font = new Font("Tahoma", 9, FontStyle.Bold);
                        }
                        else if (op.Contains("Teslim Edildi"))
                        {
                            e.Appearance.ForeColor = Color.FromArgb(16, 185, 129);
                            e.Appearance.Font = new Font("Tahoma", 9, FontStyle.Bold);
                        }
                        else if (op.Contains("Girişi"))
                        {
                            e.Appearance.ForeColor = Color.FromArgb(217, 119, 6);
                            e.Appearance.Font = new Font("Tahoma", 9.5f, FontStyle.Bold);
                        }
                    }
                    else if (e.Column.FieldName == "TeslimMiktar" || e.Column.FieldName == "Tarih")
                    {
                        bool isActive = false;
                        object actVal = gvKalemler.GetRowCellValue(e.RowHandle, "IsAktifSatir");
                        if (actVal != null && actVal != DBNull.Value) isActive = Convert.ToBoolean(actVal);

                        if (isActive)
                        {
                            e.Appearance.BackColor = Color.White;
                            e.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
                            e.Appearance.Font = new Font("Tahoma", e.Column.FieldName == "TeslimMiktar" ? 10 : 9.5f, FontStyle.Bold);
                        }
                    }
                    else if (e.Column.FieldName == "KalanMiktar")
                    {
                        object kalanVal = gvKalemler.GetRowCellValue(e.RowHandle, "KalanMiktar");
                        if (kalanVal != null && kalanVal != DBNull.Value)
                        {
                            decimal k = Convert.ToDecimal(kalanVal);
                            if (k > 0)
                            {
                                e.Appearance.ForeColor = Color.FromArgb(234, 88, 12);
                                e.Appearance.Font = new Font("Tahoma", 9.5f, FontStyle.Bold);
                            }
                            else if (k == 0) e.Appearance.ForeColor = Color.FromArgb(16, 185, 129);
                        }
                    }
                };

                // Counts history rows. When there are any, the checkbox is enabled with the count
                // and the grid starts filtered to active rows. Otherwise the checkbox is disabled
                // and no filter is set.
                int gecmisSayisi = dtKalemler.AsEnumerable().Count(r => r["IsAktifSatir"] != DBNull.Value && !Convert.ToBoolean(r["IsAktifSatir"]));
                if (gecmisSayisi > 0)
                {
                    chkGecmis.Text = $"Geçmiş Teslimatları Göster ({gecmisSayisi} işlem)";
                    chkGecmis.Visible = true;
                    chkGecmis.Enabled = true;
                    chkGecmis.Font = new Font("Tahoma", 9f, FontStyle.Bold);
                    chkGecmis.Checked = false;
                    gvKalemler.ActiveFilterString = "[IsAktifSatir] = True";
                }
                else
                {
                    chkGecmis.Text = "Geçmiş Teslimat Kaydı Yok";
                    chkGecmis.Visible = true;
                    chkGecmis.Enabled = false;
                    chkGecmis.Font = new Font("Tahoma", 8.5f, FontStyle.Regular);
                    chkGecmis.Checked = false;
                    // With no history every row is active, so clearing the filter shows the same
                    // rows as the active-only filter would.
                    gvKalemler.ActiveFilterString = "";
                }

                // ==========================================================
                // HIZLI TESLİMAT (OTOMATİK AKTİF SÜTUN VE SATIR FOCUS)
                // ==========================================================
                for (int i = 0; i < gvKalemler.RowCount; i++)
                {
                    // RowCount and the row handles follow the filtered view, so this finds the
                    // first visible active row. It focuses its entry cell and opens the editor so
                    // typing can start at once.
                    bool isActive = false;
                    object actVal = gvKalemler.GetRowCellValue(i, "IsAktifSatir");
                    if (actVal != null && actVal != DBNull.Value) isActive = Convert.ToBoolean(actVal);
                    if (isActive)
                    {
                        gvKalemler.FocusedRowHandle = i;
                        gvKalemler.FocusedColumn = gvKalemler.Columns["TeslimMiktar"];
                        gvKalemler.ShowEditor();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in loading, binding or grid setup ends here. Setup after the failing
                // step is skipped and the form stays open.
                XtraMessageBox.Show("Kalemler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes remaining and amount for one active row. When called from editor events it
        /// gets the live typed value, and otherwise it reads the posted TeslimMiktar. The quantity
        /// is held between 0 and SiparisMiktar, then remaining = SiparisMiktar − quantity and
        /// amount = quantity × unit price.
        /// </summary>
        private void GuncelleSatirHesaplari(int rowHandle, decimal? anlikTeslim = null)
        {
            if (rowHandle < 0) return;

            DataRow row = gvKalemler.GetDataRow(rowHandle);
            if (row == null) return;

            // History rows are never recomputed, so their logged remaining and amount values stay
            // as loaded.
            bool isActive = row["IsAktifSatir"] == DBNull.Value ? false : Convert.ToBoolean(row["IsAktifSatir"]);
            if (!isActive) return;

            decimal siparis = row["SiparisMiktar"] != DBNull.Value ? Convert.ToDecimal(row["SiparisMiktar"]) : 0;
            decimal birFyt = row["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(row["BirimFiyat"]) : 0;

            decimal teslim;
            if (anlikTeslim.HasValue) teslim = anlikTeslim.Value;
            else teslim = row["TeslimMiktar"] != DBNull.Value ? Convert.ToDecimal(row["TeslimMiktar"]) : 0;

            // The clamp here only changes the computed values. The cell itself is corrected by
            // CellValueChanged, so while typing 15 against a pending 10 the remaining shows 0 and
            // the amount covers 10.
            if (teslim < 0) teslim = 0;
            if (teslim > siparis) teslim = siparis;

            // Example: pending 10, entry 4 and unit price 25 give remaining 6 and amount 100.
            // These are written back into the DataRow.
            decimal kalan = siparis - teslim;
            decimal tutar = teslim * birFyt;

            row["KalanMiktar"] = kalan;
            row["TeslimTutar"] = tutar;

            // Refreshing the two cells and the total summary makes the new values and the footer
            // appear at once, before the row edit is committed.
            gvKalemler.RefreshRowCell(rowHandle, gvKalemler.Columns["KalanMiktar"]);
            gvKalemler.RefreshRowCell(rowHandle, gvKalemler.Columns["TeslimTutar"]);
            gvKalemler.UpdateTotalSummary();
        }

        /// <summary>
        /// Live recompute while the spin value changes, only for the entry column. The editor value
        /// goes through ToString and decimal.TryParse with the current culture, and a failed parse
        /// counts as 0.
        /// </summary>
        private void ActiveEditor_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BaseEdit be)
            {
                var focusedCol = gvKalemler.FocusedColumn;
                if (focusedCol?.FieldName == "TeslimMiktar")
                {
                    decimal newVal = 0;
                    if (be.EditValue != null && be.EditValue != DBNull.Value)
                    {
                        // TryParse's result is ignored, so an unparseable value leaves newVal at 0
                        // and the row shows the full quantity still pending.
                        decimal.TryParse(be.EditValue.ToString(), out newVal);
                    }
                    GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle, newVal);
                }
            }
        }

        /// <summary>
        /// Same recompute as the EditValueChanged handler, run on each key release so typed digits
        /// are reflected even when the value-changed event does not follow every keystroke.
        /// </summary>
        private void ActiveEditor_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender is BaseEdit be)
            {
                var focusedCol = gvKalemler.FocusedColumn;
                if (focusedCol?.FieldName == "TeslimMiktar")
                {
                    decimal newVal = 0;
                    if (be.EditValue != null && be.EditValue != DBNull.Value)
                    {
                        decimal.TryParse(be.EditValue.ToString(), out newVal);
                    }
                    GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle, newVal);
                }
            }
        }

        private void ActiveEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab commits the value, closes the editor and recomputes. The key press is
            // suppressed so it neither moves focus nor reaches the grid.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                gvKalemler.PostEditor();
                gvKalemler.CloseEditor();
                gvKalemler.UpdateCurrentRow();
                GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Posting on Leave keeps a typed value when focus moves elsewhere without Enter.
        /// UpdateCurrentRow then commits it before the recompute.
        /// </summary>
        private void ActiveEditor_Leave(object sender, EventArgs e)
        {
            // Sütun/Satır değiştirmeden veya saydamdan diğer sütuna geçişte SIFIRLANMAYI ENGELLEMEK için PostEditor() çağırıyoruz.
            gvKalemler.PostEditor();
            gvKalemler.UpdateCurrentRow();
            GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle);
        }

        /// <summary>
        /// Collects the active rows into delivery models, checks that something is being delivered,
        /// asks for confirmation and passes everything to TeslimatYonetimi.TeslimatYap in one call.
        /// The form closes only on success; on failure it stays open with the grid unchanged.
        /// </summary>
        private void TeslimatYap(bool kismiMod)
        {
            // Closing the editor first commits any value still being typed. Without it the last
            // entry could be missing from dtKalemler when it is read below.
            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            List<TeslimatYonetimi.TeslimKalemModel> kalemler = new List<TeslimatYonetimi.TeslimKalemModel>();
            decimal toplamTeslim = 0;
            decimal toplameKalan = 0;

            // Loops over the whole table, not the grid view, so active rows are collected even
            // while the history filter is on or off.
            foreach (DataRow row in dtKalemler.Rows)
            {
                bool isActive = row["IsAktifSatir"] == DBNull.Value ? false : Convert.ToBoolean(row["IsAktifSatir"]);
                if (isActive)
                {
                    decimal sip = Convert.ToDecimal(row["SiparisMiktar"]);
                    // Full mode ignores typed values and delivers each row's whole pending
                    // quantity. Partial mode uses TeslimMiktar, held between 0 and the pending
                    // quantity; for example, pending 10 with entry 4 gives 4 delivered and 6 left.
                    decimal tes = kismiMod ? Convert.ToDecimal(row["TeslimMiktar"]) : sip;

                    if (tes > sip) tes = sip;
                    if (tes < 0) tes = 0;

                    decimal kal = sip - tes;

                    toplamTeslim += tes;
                    toplameKalan += kal;

                    // The active row's date, editable in the grid, becomes the delivery date. A
                    // missing value falls back to the current time.
                    DateTime tarih = row["Tarih"] != null && row["Tarih"] != DBNull.Value ? Convert.ToDateTime(row["Tarih"]) : DateTime.Now;
                    int emirID = dtKalemler.Columns.Contains("EmirID") && row["EmirID"] != DBNull.Value ? Convert.ToInt32(row["EmirID"]) : 0;
                    int emirKalemID = dtKalemler.Columns.Contains("EmirKalemID") && row["EmirKalemID"] != DBNull.Value ? Convert.ToInt32(row["EmirKalemID"]) : 0;
                    int stokID = dtKalemler.Columns.Contains("StokID") && row["StokID"] != DBNull.Value ? Convert.ToInt32(row["StokID"]) : 0;
                    int depoID = dtKalemler.Columns.Contains("DepoID") && row["DepoID"] != DBNull.Value ? Convert.ToInt32(row["DepoID"]) : 0;

                    // Active rows carry the ids of their source: emir and line ids in the emir
                    // path, HareketID in the movement path, and KalemID with FisID in the receipt
                    // path. Ids that do not apply stay 0.
                    kalemler.Add(new TeslimatYonetimi.TeslimKalemModel
                    {
                        EmirID = emirID,
                        EmirKalemID = emirKalemID,
                        KalemID = Convert.ToInt32(row["KalemID"]),
                        FisID = Convert.ToInt32(row["FisID"]),
                        HareketID = Convert.ToInt32(row["HareketID"]),
                        StokID = stokID > 0 ? stokID : 0,
                        DepoID = depoID > 0 ? depoID : 0,
                        UrunAdi = row["UrunAdi"]?.ToString() ?? "",
                        SiparisMiktar = sip,
                        TeslimMiktar = tes,
                        BirimFiyat = Convert.ToDecimal(row["BirimFiyat"]),
                        TeslimTarihi = tarih
                    });
                }
            }

            // Rejects a submit whose total is zero, for example partial mode with every entry left
            // at 0. Full mode fails here only when nothing is pending.
            if (toplamTeslim <= 0)
            {
                XtraMessageBox.Show("Teslim edilecek en az 1 ürün miktarı girilmelidir!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The partial wording appears only when something will remain. Partial mode with every
            // row fully entered gets the full-delivery wording instead.
            string onayMesaji = kismiMod && toplameKalan > 0
                ? $"Seçili kalemlerden {toplamTeslim:N2} adet teslim edilecek, kalan {toplameKalan:N2} adet Yükleme Noktasında kalacaktır.\n\nKısmi teslimatı onaylıyor musunuz?"
                : $"Toplam {toplamTeslim:N2} adet ürünün tamamı 'Teslim Edildi' olarak işaretlenecektir.\n\nOnaylıyor musunuz?";

            var res = XtraMessageBox.Show(onayMesaji, "Teslimat Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes) return;

            string teslimatEden = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;

            // When the FisIDList column exists its value is used as it stands, even if empty.
            // FisID is read only when that column is absent.
            string fId = _row != null && _row.Table != null && _row.Table.Columns.Contains("FisIDList") ? (_row["FisIDList"]?.ToString() ?? "") : (_row != null && _row.Table != null && _row.Table.Columns.Contains("FisID") && _row["FisID"] != DBNull.Value ? _row["FisID"].ToString() : "");
            
            // Emir ids are resolved the same way as in KalemleriYukle, from the list column first
            // and then from a positive single EmirID.
            string emirIds = _row != null && _row.Table != null && _row.Table.Columns.Contains("EmirIDList") ? (_row["EmirIDList"]?.ToString() ?? "") : "";
            if (string.IsNullOrWhiteSpace(emirIds) && _row != null && _row.Table != null && _row.Table.Columns.Contains("EmirID") && _row["EmirID"] != DBNull.Value && Convert.ToInt32(_row["EmirID"]) > 0)
            {
                emirIds = _row["EmirID"].ToString();
            }

            string subFisListesi = fId;
            if (!string.IsNullOrWhiteSpace(emirIds))
            {
                // When emir ids exist they replace the receipt list with "EMR_"-prefixed ids. For
                // example "12, 12,abc,7" becomes "EMR_12,EMR_7". If no valid id remains, the
                // receipt list is kept.
                string[] subList = emirIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => {
                        int.TryParse(s.Trim(), out int x);
                        return x;
                    })
                    .Where(x => x > 0)
                    .Distinct()
                    .Select(x => "EMR_" + x)
                    .ToArray();
                if (subList.Length > 0) subFisListesi = string.Join(",", subList);
            }

            string err;
            // Success and the error text both come back from TeslimatYap. Only ok decides whether
            // the form closes with OK or shows the returned error.
            bool ok = TeslimatYonetimi.TeslimatYap(subFisListesi, teslimatEden, kalemler, out err);

            if (ok)
            {
                if (kismiMod && toplameKalan > 0)
                {
                    XtraMessageBox.Show($"Kısmi teslimat başarıyla gerçekleştirildi.\nKalan ürünler yükleme noktasında tutulmaya devam ediyor.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("Teslimat başarıyla tamamlandı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Setting DialogResult before Close lets the caller see OK and refresh its own
                // list.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                XtraMessageBox.Show("Teslim işlemi sırasında hata oluştu: " + err, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the reverse-mode table with the same columns as delivery mode. Every row is
        /// active, SiparisMiktar holds the delivered quantity, TeslimMiktar starts at 0 as the
        /// return entry, and KalanMiktar starts at the delivered quantity. The header and info
        /// labels are set even if loading fails.
        /// </summary>
        private void KalemleriYukleGeriAl()
        {
            dtKalemler = new DataTable();
            dtKalemler.Columns.Add("KalemID", typeof(int));
            dtKalemler.Columns.Add("FisID", typeof(int));
            dtKalemler.Columns.Add("HareketID", typeof(int));
            dtKalemler.Columns.Add("Tarih", typeof(DateTime));
            dtKalemler.Columns.Add("IslemTuru", typeof(string));
            dtKalemler.Columns.Add("UrunAdi", typeof(string));
            dtKalemler.Columns.Add("SiparisMiktar", typeof(decimal));
            dtKalemler.Columns.Add("TeslimMiktar", typeof(decimal));
            dtKalemler.Columns.Add("KalanMiktar", typeof(decimal));
            dtKalemler.Columns.Add("BirimFiyat", typeof(decimal));
            dtKalemler.Columns.Add("TeslimTutar", typeof(decimal));
            dtKalemler.Columns.Add("Kullanici", typeof(string));
            dtKalemler.Columns.Add("IsAktifSatir", typeof(bool));
            dtKalemler.Columns.Add("EmirID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("EmirKalemID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("StokID", typeof(int)).DefaultValue = 0;
            dtKalemler.Columns.Add("DepoID", typeof(int)).DefaultValue = 0;

            // Local copies of the context. Values found in the database can fill fisNo and cariAdi
            // when _row leaves them empty, and tarih defaults to now.
            int fisId = 0;
            string fisNo = "";
            string cariAdi = _cariAdi;
            DateTime tarih = DateTime.Now;
            string tgNo = "";
            string kaynakTipi = "";

            if (_row != null)
            {
                if (_row.Table.Columns.Contains("FisID") && _row["FisID"] != DBNull.Value) fisId = Convert.ToInt32(_row["FisID"]);
                if (_row.Table.Columns.Contains("FisNo")) fisNo = _row["FisNo"]?.ToString() ?? "";
                if (_row.Table.Columns.Contains("CariAdi")) cariAdi = _row["CariAdi"]?.ToString() ?? cariAdi;
                if (_row.Table.Columns.Contains("Tarih") && _row["Tarih"] != DBNull.Value) tarih = Convert.ToDateTime(_row["Tarih"]);
                if (_row.Table.Columns.Contains("TeslimatGrupNo")) tgNo = _row["TeslimatGrupNo"]?.ToString() ?? "";
                if (_row.Table.Columns.Contains("KaynakTipi")) kaynakTipi = _row["KaynakTipi"]?.ToString() ?? "";
            }

            // A non-zero _fisId from the constructor overrides FisID from _row. A negative value
            // is kept and later read as a movement id.
            if (_fisId.HasValue && _fisId.Value != 0)
            {
                fisId = _fisId.Value;
            }

            decimal toplamMiktar = 0;
            decimal toplamTutar = 0;

            try
            {
                // Runs before the connection opens. An exception from it goes to the catch and
                // leaves the grid empty.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // The group path needs a non-blank group number, plus either the source type
                    // "YOL1_GRUP" or a number starting with "TSL-" in any case. Anything else
                    // falls back to the receipt or movement lookups.
                    if (((kaynakTipi == "YOL1_GRUP" || (!string.IsNullOrWhiteSpace(tgNo) && tgNo.StartsWith("TSL-", StringComparison.OrdinalIgnoreCase)))) && !string.IsNullOrWhiteSpace(tgNo))
                    {
                        using (SqlCommand cmdDetay = new SqlCommand(@"
                            SELECT
                                ISNULL(th.FisKalemID, 0) AS KalemID,
                                ISNULL(th.FisID, 0) AS FisID,
                                ISNULL(th.HareketID, 0) AS HareketID,
                                ISNULL(th.EmirID, 0) AS EmirID,
                                ISNULL(th.EmirKalemID, 0) AS EmirKalemID,
                                ISNULL(yek.StokID, 0) AS StokID,
                                ISNULL(yek.DepoID, 0) AS DepoID,
                                th.Tarih,
                                th.UrunAdi,
                                ISNULL(th.TeslimMiktar, 0) AS TeslimMiktar,
                                ISNULL(th.BirimFiyat, 0) AS BirimFiyat,
                                ISNULL(th.TeslimTutar, 0) AS TeslimTutar,
                                ISNULL(th.Kullanici, N'Saha / Ofis') AS Kullanici
                            FROM dbo.TeslimatHareketleri th
                            LEFT JOIN dbo.YuklemeEmriKalemleri yek ON th.EmirKalemID = yek.EmirKalemID
                            WHERE th.TeslimatGrupNo = @gno
                              AND ISNULL(th.TeslimMiktar, 0) > 0
                            ORDER BY th.TeslimatID ASC", conn))
                        {
                            cmdDetay.Parameters.AddWithValue("@gno", tgNo);
                            using (SqlDataReader dr = cmdDetay.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    int kalemID = Convert.ToInt32(dr["KalemID"]);
                                    int fisID = Convert.ToInt32(dr["FisID"]);
                                    int hareketID = Convert.ToInt32(dr["HareketID"]);
                                    int emirID = Convert.ToInt32(dr["EmirID"]);
                                    int emirKalemID = Convert.ToInt32(dr["EmirKalemID"]);
                                    int stokID = Convert.ToInt32(dr["StokID"]);
                                    int depoID = Convert.ToInt32(dr["DepoID"]);

                                    string urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(dr["UrunAdi"]?.ToString() ?? "");
                                    if (string.IsNullOrWhiteSpace(urunAdi)) urunAdi = dr["UrunAdi"]?.ToString() ?? "";

                                    decimal teslimMiktar = Convert.ToDecimal(dr["TeslimMiktar"]);
                                    decimal bf = Convert.ToDecimal(dr["BirimFiyat"]);
                                    decimal tutar = Convert.ToDecimal(dr["TeslimTutar"]);
                                    string kullanici = dr["Kullanici"]?.ToString() ?? "";
                                    DateTime tsTarih = Convert.ToDateTime(dr["Tarih"]);

                                    toplamMiktar += teslimMiktar;
                                    toplamTutar += tutar;

                                    // One active row per delivered log entry. Stock and warehouse
                                    // ids come from the matching load-order line through the LEFT
                                    // JOIN, and are 0 when there is none.
                                    dtKalemler.Rows.Add(
                                        kalemID,
                                        fisID,
                                        hareketID,
                                        tsTarih,
                                        "Teslim Edilmiş",
                                        urunAdi,
                                        teslimMiktar,
                                        0m,
                                        teslimMiktar,
                                        bf,
                                        0m,
                                        kullanici,
                                        true,
                                        emirID,
                                        emirKalemID,
                                        stokID,
                                        depoID
                                    );
                                }
                            }
                        }
                    }

                    // ==========================================================
                    // YENİ YOL 1 GRUP YOKSA ESKİ UYUMLU FIS VE HAREKET BAZLI GERI AL GETİR
                    // ==========================================================
                    else
                    {
                        // A positive receipt id lists that receipt's lines. Each line's quantity
                        // counts as delivered and the user comes from a grouped log lookup that
                        // matches on receipt and product name.
                        if (fisId > 0)
                        {
                            // The subquery groups log rows per receipt, movement and product, and
                            // takes MAX(Kullanici) so each receipt line joins to at most one log
                            // row per movement. Lines without a log show "Saha / Ofis".
                            using (SqlCommand cmdDetay = new SqlCommand(@"
                            SELECT fk.KalemID, fk.FisID, 
                                   ISNULL(th.HareketID, 0) AS HareketID,
                                   f.Tarih, 
                                   fk.UrunAdi, 
                                   fk.Miktar AS TeslimMiktar,
                                   fk.BirimFiyat, 
                                   fk.ToplamTutar, 
                                   ISNULL(th.Kullanici, N'Saha / Ofis') AS Kullanici,
                                   f.FisNo,
                                   ISNULL(c.AdSoyad, '') AS CariAdi
                            FROM FisKalemleri fk
                            INNER JOIN Fisler f ON fk.FisID = f.FisID
                            LEFT JOIN Cariler c ON f.CariID = c.CariID
                            LEFT JOIN (
                                SELECT FisID, HareketID, UrunAdi, MAX(Kullanici) AS Kullanici
                                FROM dbo.TeslimatHareketleri
                                WHERE FisID = @fid AND HareketID IS NOT NULL
                                GROUP BY FisID, HareketID, UrunAdi
                            ) th ON th.FisID = fk.FisID AND th.UrunAdi = fk.UrunAdi
                            WHERE fk.FisID = @fid
                            ORDER BY fk.KalemID ASC", conn))
                            {
                                cmdDetay.Parameters.AddWithValue("@fid", fisId);
                                DataTable dtKal = new DataTable();
                                using (SqlDataAdapter da = new SqlDataAdapter(cmdDetay))
                                {
                                    da.Fill(dtKal);
                                }
                                if (dtKal.Rows.Count > 0)
                                {
                                    // The first row fills the receipt number and customer name
                                    // only when they are still empty. The header date is always
                                    // taken from it when it has one.
                                    if (string.IsNullOrEmpty(fisNo)) fisNo = dtKal.Rows[0]["FisNo"]?.ToString() ?? "";
                                    if (string.IsNullOrEmpty(cariAdi)) cariAdi = dtKal.Rows[0]["CariAdi"]?.ToString() ?? "";
                                    if (dtKal.Rows[0]["Tarih"] != DBNull.Value) tarih = Convert.ToDateTime(dtKal.Rows[0]["Tarih"]);

                                    foreach (DataRow row in dtKal.Rows)
                                    {
                                        int kalemID = Convert.ToInt32(row["KalemID"]);
                                        int satirFisId = Convert.ToInt32(row["FisID"]);
                                        int hareketID = Convert.ToInt32(row["HareketID"]);
                                        string uAdi = row["UrunAdi"]?.ToString() ?? "";
                                        decimal miktar = Convert.ToDecimal(row["TeslimMiktar"]);
                                        decimal bF = Convert.ToDecimal(row["BirimFiyat"]);
                                        decimal tT = Convert.ToDecimal(row["ToplamTutar"]);
                                        string kullanici = row["Kullanici"]?.ToString() ?? "";
                                        DateTime tsTarih = Convert.ToDateTime(row["Tarih"]);

                                        toplamMiktar += miktar;
                                        toplamTutar += tT;

                                        dtKalemler.Rows.Add(
                                            kalemID,
                                            satirFisId,
                                            hareketID,
                                            tsTarih,
                                            "Teslim Edilmiş", // IslemTuru
                                            uAdi,
                                            miktar,
                                            0m,
                                            miktar,
                                            bF,
                                            0m,
                                            kullanici,
                                            true
                                        );
                                    }
                                }
                            }
                        }
                        else if (fisId < 0 || _hareketId > 0)
                        {
                            // Takes the explicit movement id first, otherwise the absolute value
                            // of a negative receipt id. For example fisId -57 with _hareketId 0
                            // targets movement 57.
                            int targetHareketId = _hareketId > 0 ? _hareketId : Math.Abs(fisId);
                            using (SqlCommand cmdDetay = new SqlCommand(@"
                                SELECT h.HareketID, h.CariID, h.Tarih, h.Aciklama,
                                       ISNULL(h.Miktar, 1) AS AnaMiktar,
                                       ISNULL(h.KalanTeslimMiktar, 0) AS KalanMiktar,
                                       CASE WHEN ISNULL(h.Miktar, 1) > 0 THEN h.Tutar / ISNULL(h.Miktar, 1) ELSE h.Tutar END AS BirimFiyat,
                                       ISNULL(c.AdSoyad, '') AS CariAdi
                                FROM CariHareketler h
                                LEFT JOIN Cariler c ON h.CariID = c.CariID
                                WHERE h.HareketID = @hid", conn))
                            {
                                cmdDetay.Parameters.AddWithValue("@hid", targetHareketId);
                                using (SqlDataReader dr = cmdDetay.ExecuteReader())
                                {
                                    if (dr.Read())
                                    {
                                        decimal anaMiktar = Convert.ToDecimal(dr["AnaMiktar"]);
                                        decimal kalanMiktar = Convert.ToDecimal(dr["KalanMiktar"]);
                                        // Delivered = ordered − remaining, floored at 0. A NULL
                                        // KalanTeslimMiktar counts as 0 here, so the whole
                                        // quantity is treated as delivered. Miktar 10 and
                                        // KalanTeslimMiktar 4 give 6.
                                        decimal teslimMiktar = Math.Max(0m, anaMiktar - kalanMiktar);
                                        decimal bf = Convert.ToDecimal(dr["BirimFiyat"]);
                                        string aciklama = dr["Aciklama"]?.ToString() ?? "";
                                        string urunAdi = System.Text.RegularExpressions.Regex.Replace(
                                            aciklama,
                                            @"\s*-\s*Y[üu]kleme\s*Noktas[ıi]na\s*G[öo]nderildi.*",
                                            "",
                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
                                        if (string.IsNullOrWhiteSpace(urunAdi)) urunAdi = aciklama;
                                        DateTime tsTarih = Convert.ToDateTime(dr["Tarih"]);
                                        if (string.IsNullOrEmpty(cariAdi)) cariAdi = dr["CariAdi"]?.ToString() ?? "";
                                        // With no receipt number known, the header shows "HRK-"
                                        // plus the movement id, the same prefix the delivery path
                                        // uses to find a movement's delivery receipts.
                                        if (string.IsNullOrEmpty(fisNo)) fisNo = $"HRK-{targetHareketId}";

                                        toplamMiktar += teslimMiktar;
                                        toplamTutar += teslimMiktar * bf;

                                        dtKalemler.Rows.Add(
                                            0,
                                            fisId,
                                            targetHareketId,
                                            tsTarih,
                                            "Teslim Edilmiş",
                                            urunAdi,
                                            teslimMiktar,
                                            0m,
                                            teslimMiktar,
                                            bf,
                                            0m,
                                            "Ofis / Saha",
                                            true
                                        );
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kalemler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Başlık Yazdır
            lblBaslik.Text = $"Müşteri: {cariAdi}   |   Teslim Fişi: {fisNo}   |   Tarih: {tarih:dd.MM.yyyy HH:mm}";
            // The totals come from the rows loaded above. A failed or empty load still shows the
            // label with zero totals.
            lblBilgi.Text = $"Teslimat Toplamı: {toplamMiktar:N2} Adet ({toplamTutar:N2} TL)   |   Yükleme Noktası'na geri iade edilecek miktarları giriniz.";
            lblBilgi.Font = new Font("Tahoma", 9, FontStyle.Bold);
            lblBilgi.ForeColor = Color.FromArgb(30, 41, 59);

            gcKalemler.DataSource = dtKalemler;
            // Formatting runs after binding, because it looks up grid columns that exist only once
            // dtKalemler is the data source.
            FormatGridGeriAl();
        }

        /// <summary>
        /// Sets up the grid for returns: only the return quantity is editable, the footer sums
        /// every row's return amount, and edits are clamped to the delivered quantity. No
        /// ShowingEditor handler is attached in this mode, so editing is controlled by the
        /// AllowEdit flags set here.
        /// </summary>
        private void FormatGridGeriAl()
        {
            gvKalemler.Columns["KalemID"].Visible = false;
            gvKalemler.Columns["FisID"].Visible = false;
            gvKalemler.Columns["HareketID"].Visible = false;
            gvKalemler.Columns["IsAktifSatir"].Visible = false;

            if (gvKalemler.Columns["EmirID"] != null) gvKalemler.Columns["EmirID"].Visible = false;
            if (gvKalemler.Columns["EmirKalemID"] != null) gvKalemler.Columns["EmirKalemID"].Visible = false;
            if (gvKalemler.Columns["StokID"] != null) gvKalemler.Columns["StokID"].Visible = false;
            if (gvKalemler.Columns["DepoID"] != null) gvKalemler.Columns["DepoID"].Visible = false;

            gvKalemler.Columns["Tarih"].Caption = "Tarih / Saat";
            // The delivery date is read-only in this mode, so the Tarih cell cannot be edited.
            gvKalemler.Columns["Tarih"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["Tarih"].DisplayFormat.FormatType = FormatType.DateTime;
            gvKalemler.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            gvKalemler.Columns["Tarih"].Width = 125;

            gvKalemler.Columns["IslemTuru"].Caption = "Durum";
            gvKalemler.Columns["IslemTuru"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["IslemTuru"].Width = 110;

            gvKalemler.Columns["UrunAdi"].Caption = "Ürün Adı";
            gvKalemler.Columns["UrunAdi"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["UrunAdi"].Width = 220;

            gvKalemler.Columns["SiparisMiktar"].Caption = "Teslim Edilmiş (Adet)";
            gvKalemler.Columns["SiparisMiktar"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["SiparisMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
            gvKalemler.Columns["SiparisMiktar"].DisplayFormat.FormatString = "n2";
            gvKalemler.Columns["SiparisMiktar"].Width = 135;
            gvKalemler.Columns["SiparisMiktar"].AppearanceCell.Font = new Font("Tahoma", 9, FontStyle.Bold);

            gvKalemler.Columns["TeslimMiktar"].Caption = "Geri Alınacak (İade)";
            gvKalemler.Columns["TeslimMiktar"].OptionsColumn.AllowEdit = true;
            // Spin editor for return quantities, 0 to 1000000 with an n2 mask. EditValueChanged is
            // not attached here, so recomputation follows key releases, Enter/Tab, leaving the
            // cell and closing the editor.
            RepositoryItemSpinEdit riSpinGeriAl = new RepositoryItemSpinEdit
            {
                MinValue = 0,
                MaxValue = 1000000,
                IsFloatValue = true
            };
            riSpinGeriAl.Mask.EditMask = "n2";
            riSpinGeriAl.Mask.UseMaskAsDisplayFormat = true;
            riSpinGeriAl.KeyUp += ActiveEditor_KeyUp;
            riSpinGeriAl.KeyDown += ActiveEditor_KeyDown;
            riSpinGeriAl.Leave += ActiveEditor_Leave;
            gcKalemler.RepositoryItems.Add(riSpinGeriAl);
            gvKalemler.Columns["TeslimMiktar"].ColumnEdit = riSpinGeriAl;
            gvKalemler.Columns["TeslimMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
            gvKalemler.Columns["TeslimMiktar"].DisplayFormat.FormatString = "n2";
            gvKalemler.Columns["TeslimMiktar"].Width = 135;

            gvKalemler.Columns["KalanMiktar"].Caption = "Teslimde Kalacak";
            gvKalemler.Columns["KalanMiktar"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["KalanMiktar"].DisplayFormat.FormatType = FormatType.Numeric;
            gvKalemler.Columns["KalanMiktar"].DisplayFormat.FormatString = "n2";
            gvKalemler.Columns["KalanMiktar"].Width = 115;
            gvKalemler.Columns["KalanMiktar"].AppearanceCell.Font = new Font("Tahoma", 9, FontStyle.Bold);

            gvKalemler.Columns["BirimFiyat"].Caption = "Birim Fiyat";
            gvKalemler.Columns["BirimFiyat"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["BirimFiyat"].DisplayFormat.FormatType = FormatType.Numeric;
            gvKalemler.Columns["BirimFiyat"].DisplayFormat.FormatString = "n2";
            gvKalemler.Columns["BirimFiyat"].Width = 95;

            gvKalemler.Columns["TeslimTutar"].Caption = "İade Tutarı (TL)";
            gvKalemler.Columns["TeslimTutar"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["TeslimTutar"].DisplayFormat.FormatType = FormatType.Numeric;
            gvKalemler.Columns["TeslimTutar"].DisplayFormat.FormatString = "n2";
            gvKalemler.Columns["TeslimTutar"].Width = 125;

            // Unlike delivery mode, this total has no active-row check, because every row in
            // reverse mode is active. Returns of 4 at 25 and 2 at 10 show 120.
            decimal toplamIadeTutar = 0;
            gvKalemler.CustomSummaryCalculate += (s, e) =>
            {
                GridView view = s as GridView;
                if (e.IsTotalSummary && (e.Item as DevExpress.XtraGrid.GridSummaryItem)?.FieldName == "TeslimTutar")
                {
                    if (e.SummaryProcess == CustomSummaryProcess.Start)
                    {
                        toplamIadeTutar = 0;
                    }
                    else if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                    {
                        object val = view.GetRowCellValue(e.RowHandle, "TeslimTutar");
                        if (val != null && val != DBNull.Value)
                        {
                            toplamIadeTutar += Convert.ToDecimal(val);
                        }
                    }
                    else if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                    {
                        e.TotalValue = toplamIadeTutar;
                    }
                }
            };
            gvKalemler.Columns["TeslimTutar"].SummaryItem.SummaryType = SummaryItemType.Custom;
            gvKalemler.Columns["TeslimTutar"].SummaryItem.DisplayFormat = "Toplam İade Tutarı: {0:N2} TL";

            gvKalemler.Columns["Kullanici"].Caption = "Teslim Eden";
            gvKalemler.Columns["Kullanici"].OptionsColumn.AllowEdit = false;
            gvKalemler.Columns["Kullanici"].Width = 110;

            // Commits and recomputes when the editor closes. GuncelleSatirHesaplari applies
            // because all rows here are flagged active.
            gvKalemler.HiddenEditor += (s, e) =>
            {
                gvKalemler.PostEditor();
                gvKalemler.UpdateCurrentRow();
                GuncelleSatirHesaplari(gvKalemler.FocusedRowHandle);
            };

            // Keeps a return between 0 and the delivered quantity, and warns when it is exceeded.
            // Returning 8 of 5 delivered shows a warning and stores 5.
            gvKalemler.CellValueChanged += (s, e) =>
            {
                if (e.Column.FieldName == "TeslimMiktar")
                {
                    DataRow row = gvKalemler.GetDataRow(e.RowHandle);
                    if (row != null)
                    {
                        decimal maxMik = row["SiparisMiktar"] != DBNull.Value ? Convert.ToDecimal(row["SiparisMiktar"]) : 0;
                        decimal new_mik = row["TeslimMiktar"] != DBNull.Value ? Convert.ToDecimal(row["TeslimMiktar"]) : 0;

                        if (new_mik > maxMik)
                        {
                            XtraMessageBox.Show($"İade edilecek miktar ({new_mik:N2}), teslim edilmiş miktardan ({maxMik:N2}) fazla olamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            row["TeslimMiktar"] = maxMik;
                            new_mik = maxMik;
                        }
                        else if (new_mik < 0)
                        {
                            row["TeslimMiktar"] = 0;
                            new_mik = 0;
                        }
                        GuncelleSatirHesaplari(e.RowHandle, new_mik);
                    }
                }
            };

            gvKalemler.OptionsView.ShowFooter = true;
        }

        /// <summary>
        /// Builds return models from every row, confirms, and then picks the reverse method: by
        /// group number when the group conditions match, otherwise by receipt or movement for full
        /// returns, or by receipt for partial ones. The context is read again from _row and _fisId
        /// the same way as the loader.
        /// </summary>
        private void TeslimatGeriAlYap(bool kismiMod)
        {
            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            // These locals repeat the loader's reading of _row and _fisId, so the dispatch below
            // uses the same group number, receipt id and source type that chose what was loaded.
            int fisId = 0;
            string fisNo = "";
            string cariAdi = _cariAdi;
            string tgNo = "";
            string kaynakTipi = "";

            if (_row != null)
            {
                if (_row.Table.Columns.Contains("FisID") && _row["FisID"] != DBNull.Value) fisId = Convert.ToInt32(_row["FisID"]);
                if (_row.Table.Columns.Contains("FisNo")) fisNo = _row["FisNo"]?.ToString() ?? "";
                if (_row.Table.Columns.Contains("CariAdi")) cariAdi = _row["CariAdi"]?.ToString() ?? cariAdi;
                if (_row.Table.Columns.Contains("TeslimatGrupNo")) tgNo = _row["TeslimatGrupNo"]?.ToString() ?? "";
                if (_row.Table.Columns.Contains("KaynakTipi")) kaynakTipi = _row["KaynakTipi"]?.ToString() ?? "";
            }

            if (_fisId.HasValue && _fisId.Value != 0)
            {
                fisId = _fisId.Value;
            }

            // Kalemleri iade modeline hazırla
            List<TeslimatYonetimi.TeslimKalemModel> iadeKalemler = new List<TeslimatYonetimi.TeslimKalemModel>();
            decimal toplamIade = 0;
            decimal toplamKalan = 0;
            decimal toplamAna = 0;

            // Every row is included, even those with a zero return, because reverse mode has no
            // inactive rows. The reverse method gets the full list of delivered and returned
            // quantities.
            foreach (DataRow row in dtKalemler.Rows)
            {
                decimal sip = Convert.ToDecimal(row["SiparisMiktar"]);
                // Full mode returns the whole delivered quantity whatever was typed. Partial mode
                // uses the typed value, held between 0 and the delivered quantity.
                decimal teslim = kismiMod ? Convert.ToDecimal(row["TeslimMiktar"]) : sip;

                if (teslim > sip) teslim = sip;
                if (teslim < 0) teslim = 0;

                decimal kalan = sip - teslim;

                // toplamAna is summed for completeness. Only the returned and remaining totals
                // affect the confirmation and the choice of method.
                toplamAna += sip;
                toplamIade += teslim;
                toplamKalan += kalan;

                int emirID = dtKalemler.Columns.Contains("EmirID") && row["EmirID"] != DBNull.Value ? Convert.ToInt32(row["EmirID"]) : 0;
                int emirKalemID = dtKalemler.Columns.Contains("EmirKalemID") && row["EmirKalemID"] != DBNull.Value ? Convert.ToInt32(row["EmirKalemID"]) : 0;

                iadeKalemler.Add(new TeslimatYonetimi.TeslimKalemModel
                {
                    EmirID = emirID,
                    EmirKalemID = emirKalemID,
                    KalemID = Convert.ToInt32(row["KalemID"]),
                    FisID = Convert.ToInt32(row["FisID"]),
                    HareketID = Convert.ToInt32(row["HareketID"]),
                    UrunAdi = row["UrunAdi"]?.ToString() ?? "",
                    SiparisMiktar = sip,
                    TeslimMiktar = teslim,
                    BirimFiyat = Convert.ToDecimal(row["BirimFiyat"])
                });
            }

            // A partial return with every entry at 0 stops here before any confirmation or
            // database call.
            if (toplamIade <= 0)
            {
                XtraMessageBox.Show("Geri alınacak (iade edilecek) en az 1 ürün miktarı girmelisiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A partial return that leaves nothing delivered is treated as full. Delivered 10 with
            // 10 entered gives a remaining total of 0, so the full-return method and wording are
            // used.
            bool isFullReturn = !kismiMod || toplamKalan <= 0;
            string onayMesaji = isFullReturn
                ? $"'{cariAdi}' adlı müşteriye ait teslimatın TAMAMI ({toplamIade:N2} Adet) geri alınacak ve Yükleme Noktası'na iade edilecektir.\n\nOnaylıyor musunuz?"
                : $"Seçili ürünlerden toplam {toplamIade:N2} adet teslimat geri alınarak Yükleme Noktası'na aktarılacaktır.\n\n" +
                  $"  Yükleme Noktası'na Aktarılacak: {toplamIade:N2} Adet\n" +
                  $"  Teslim Edilmiş Olarak Kalacak: {toplamKalan:N2} Adet\n\n" +
                  $"Kısmi iade işlemini onaylıyor musunuz?";

            var sonuc = XtraMessageBox.Show(onayMesaji, "Teslimatı Geri Al Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (sonuc != DialogResult.Yes) return;

            string iadeEden = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
            bool ok = false;
            string err = "";

            // The group check matches the loader's branch, so rows loaded by group number are
            // always reversed by group number, fully or partially depending on isFullReturn.
            if (!string.IsNullOrWhiteSpace(tgNo) && (kaynakTipi == "YOL1_GRUP" || tgNo.StartsWith("TSL-", StringComparison.OrdinalIgnoreCase)))
            {
                if (isFullReturn)
                {
                    ok = TeslimatYonetimi.TeslimatiGeriAlByGrupNo(tgNo, iadeEden, out err);
                }
                else
                {
                    ok = TeslimatYonetimi.KismiTeslimatiGeriAlByGrupNo(tgNo, iadeKalemler, iadeEden, out err);
                }
            }
            else if (isFullReturn)
            {
                // Full returns without a group use the receipt id when it is non-zero, including a
                // negative one, and the movement id otherwise. With neither, ok stays false and
                // the error box shows with an empty detail. Partial returns without a group always
                // go to KismiTeslimatiGeriAl with fisId.
                if (fisId != 0)
                {
                    ok = TeslimatYonetimi.TeslimatiGeriAlByFisId(fisId, fisNo, out err);
                }
                else if (_hareketId > 0)
                {
                    ok = TeslimatYonetimi.TeslimatiGeriAlByHareketId(_hareketId, out err);
                }
            }
            else
            {
                // Kısmi iade (Eski yol uyumlu)
                ok = TeslimatYonetimi.KismiTeslimatiGeriAl(fisId, iadeKalemler, iadeEden, out err);
            }

            // On success the message depends on full or partial return, and the form closes with
            // OK. On failure it stays open so the entries can be adjusted and sent again.
            if (ok)
            {
                XtraMessageBox.Show(isFullReturn
                    ? $"Teslimatın tamamı başarıyla geri alındı ve tüm ürünler Yükleme Noktası'na iade edildi."
                    : $"Kısmi iade başarıyla gerçekleştirildi.\n{toplamIade:N2} adet ürün Yükleme Noktası'na iade edildi.",
                    "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                XtraMessageBox.Show("Teslimat geri alınırken hata oluştu:\n" + err, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disposes the designer component container when one exists, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two docked panels and the grid that fills the space between them, with
        /// default captions and colours that OlaylariVeBasligiBagla changes for the active mode.
        /// The checkbox and cancel button are anchored right and are also moved by Resize handlers.
        /// The grid has no user filter panel and shows its footer, so the custom TeslimTutar
        /// summary appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblBilgi = new DevExpress.XtraEditors.LabelControl();
            this.chkGecmis = new DevExpress.XtraEditors.CheckEdit();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnTumunuTeslimEt = new DevExpress.XtraEditors.SimpleButton();
            this.btnKismiTeslimEt = new DevExpress.XtraEditors.SimpleButton();
            this.btnVazgec = new DevExpress.XtraEditors.SimpleButton();
            this.gcKalemler = new DevExpress.XtraGrid.GridControl();
            this.gvKalemler = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGecmis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcKalemler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKalemler)).BeginInit();
            this.SuspendLayout();
            // pnlTop
            this.pnlTop.Controls.Add(this.lblBaslik);
            this.pnlTop.Controls.Add(this.lblBilgi);
            this.pnlTop.Controls.Add(this.chkGecmis);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1120, 95);
            this.pnlTop.TabIndex = 0;
            // lblBaslik
            this.lblBaslik.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblBaslik.Location = new System.Drawing.Point(15, 12);
            this.lblBaslik.Name = "lblBaslik";
            this.lblBaslik.Size = new System.Drawing.Size(150, 16);
            this.lblBaslik.TabIndex = 0;
            this.lblBaslik.Text = "Müşteri / Fiş Bilgisi";
            // lblBilgi
            this.lblBilgi.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.lblBilgi.Appearance.ForeColor = System.Drawing.Color.FromArgb(71, 85, 105);
            this.lblBilgi.Location = new System.Drawing.Point(15, 40);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(360, 13);
            this.lblBilgi.TabIndex = 1;
            this.lblBilgi.Text = "Teslim edilecek miktarı giriniz. Kalan miktar otomatik hesaplanır.";
            // chkGecmis
            this.chkGecmis.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chkGecmis.Location = new System.Drawing.Point(15, 59);
            this.chkGecmis.Name = "chkGecmis";
            this.chkGecmis.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.chkGecmis.Properties.Caption = "Geçmiş Teslimatları Göster";
            this.chkGecmis.Size = new System.Drawing.Size(521, 20);
            this.chkGecmis.TabIndex = 2;
            // pnlBottom
            this.pnlBottom.Controls.Add(this.btnTumunuTeslimEt);
            this.pnlBottom.Controls.Add(this.btnKismiTeslimEt);
            this.pnlBottom.Controls.Add(this.btnVazgec);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 500);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1120, 60);
            this.pnlBottom.TabIndex = 1;
            // btnTumunuTeslimEt
            this.btnTumunuTeslimEt.Appearance.BackColor = System.Drawing.Color.FromArgb(16, 185, 129);
            this.btnTumunuTeslimEt.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnTumunuTeslimEt.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnTumunuTeslimEt.Location = new System.Drawing.Point(15, 11);
            this.btnTumunuTeslimEt.Name = "btnTumunuTeslimEt";
            this.btnTumunuTeslimEt.Size = new System.Drawing.Size(220, 38);
            this.btnTumunuTeslimEt.TabIndex = 0;
            this.btnTumunuTeslimEt.Text = "Kalanların Tümünü Teslim Et";
            // btnKismiTeslimEt
            this.btnKismiTeslimEt.Appearance.BackColor = System.Drawing.Color.FromArgb(245, 158, 11);
            this.btnKismiTeslimEt.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnKismiTeslimEt.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKismiTeslimEt.Location = new System.Drawing.Point(245, 11);
            this.btnKismiTeslimEt.Name = "btnKismiTeslimEt";
            this.btnKismiTeslimEt.Size = new System.Drawing.Size(320, 38);
            this.btnKismiTeslimEt.TabIndex = 1;
            this.btnKismiTeslimEt.Text = "Kısmi Teslim Et (Kalanlar Yüklemede Kalır)";
            // btnVazgec
            this.btnVazgec.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnVazgec.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btnVazgec.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnVazgec.Location = new System.Drawing.Point(995, 11);
            this.btnVazgec.Name = "btnVazgec";
            this.btnVazgec.Size = new System.Drawing.Size(110, 38);
            this.btnVazgec.TabIndex = 2;
            this.btnVazgec.Text = "Vazgeç / İptal";
            // gcKalemler
            this.gcKalemler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcKalemler.Location = new System.Drawing.Point(0, 95);
            this.gcKalemler.MainView = this.gvKalemler;
            this.gcKalemler.Name = "gcKalemler";
            this.gcKalemler.Size = new System.Drawing.Size(1120, 405);
            this.gcKalemler.TabIndex = 2;
            this.gcKalemler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvKalemler });
            // gvKalemler
            this.gvKalemler.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gvKalemler.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.gvKalemler.GridControl = this.gcKalemler;
            this.gvKalemler.Name = "gvKalemler";
            this.gvKalemler.OptionsCustomization.AllowFilter = false;
            this.gvKalemler.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvKalemler.OptionsView.ShowFooter = true;
            this.gvKalemler.OptionsView.ShowGroupPanel = false;
            this.gvKalemler.RowHeight = 32;
            // frmKismiTeslimat
            this.ClientSize = new System.Drawing.Size(1120, 560);
            this.Controls.Add(this.gcKalemler);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(960, 500);
            this.Name = "frmKismiTeslimat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Teslimat & Kısmi Teslimat Akışı";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGecmis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcKalemler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKalemler)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
