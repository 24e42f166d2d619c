/*
 * Builds a one-day closing report for the date in dtTarih. RaporuYukle opens one SQL connection,
 * reads the cash account's opening and closing balances, the day's sales receipts, account
 * movements, cheque and note totals and delivery count, and stores them in the private fields
 * below. It then fills the four KPI cards, rebuilds the grouped summary grid and binds the two
 * detail grids. InitializeComponent runs it on a date change, the refresh button, F5 and form
 * Load. The WhatsApp message, PDF, print and Excel actions only read these fields and grids, so
 * they reflect the last completed load.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTab;

namespace LORBETOR._4
{
    public partial class frmGunSonuZRaporu : XtraForm
    {
        // Rapor Özet Değişkenleri
        private decimal _toplamCiro = 0;
        /// <summary>
        /// Count of the day's sales receipts, plus the number of customer debit entries that were
        /// posted straight to the account.
        /// </summary>
        private int _satisFisAdedi = 0;

        /// <summary>
        /// Customer receipts are split into cash, POS and transfer by keywords in the movement's
        /// description. Cash-account credit rows also add to the cash figure.
        /// </summary>
        private decimal _nakitTahsilat = 0;
        private decimal _posTahsilat = 0;
        private decimal _havaleTahsilat = 0;
        /// <summary>
        /// Cheque and note figures come from the Cekler and Senetler tables, not from account
        /// movements, and are dated by entry and issue date.
        /// </summary>
        private decimal _cekTahsilat = 0;
        private decimal _senetTahsilat = 0;
        /// <summary>
        /// Sum of the five incoming channels. Cheques and notes are included although they do not
        /// change the cash balance.
        /// </summary>
        private decimal _toplamTahsilat = 0;

        /// <summary>
        /// Supplier debit rows and cash-account debit rows of the day.
        /// </summary>
        private decimal _tedarikciOdemeleri = 0;
        private decimal _masraflarGiderler = 0;
        private decimal _verilenCekler = 0;
        private decimal _verilenSenetler = 0;
        /// <summary>
        /// Sum of supplier payments, expenses, issued cheques and issued notes.
        /// </summary>
        private decimal _toplamCikis = 0;

        /// <summary>
        /// Opening and closing come from the same signed sum over the cash account's rows. The
        /// daily difference is derived from these two balances, not from the receipt and payment
        /// totals.
        /// </summary>
        private decimal _acilisDevirKasa = 0;
        private decimal _gunlukNetKasaFarki = 0;
        private decimal _kapanisKasaMevcudu = 0;

        /// <summary>
        /// Receipts of type 'Teslim Edilen' plus distinct delivery groups of the day. It stays 0
        /// when that query fails.
        /// </summary>
        private int _teslimEdilenAdet = 0;

        public frmGunSonuZRaporu()
        {
            // InitializeComponent sets dtTarih to today and attaches the change handler that
            // reloads the report. The first actual load comes from the Load event.
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor, so the controls and the date handler already exist
        /// here.
        /// </summary>
        public frmGunSonuZRaporu(DateTime baslangicTarihi) : this()
        {
            if (this.dtTarih != null)
            {
                // If this differs from today's value, the EditValueChanged handler runs a load
                // right away, before Load runs another one.
                this.dtTarih.DateTime = baslangicTarihi;
            }
        }

        // ==========================================
        // KPI KARTLARI OLUŞTURUCU
        // ==========================================
        private PanelControl OlusturKpiKarti(string baslik, out LabelControl valLabel, out LabelControl subLabel,
            Color bgColor, Color textColor, Color accentColor)
        {
            // Each card is a borderless panel with three stacked labels at y = 8, 28 and 58. The
            // card gets no size or position here, because PnlKpi_Resize places it.
            var card = new PanelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                BackColor = bgColor,
                Padding = new Padding(10, 6, 10, 6)
            };
            // Turning off the default look and feel lets the panel paint its own BackColor rather
            // than the skin's.
            card.LookAndFeel.UseDefaultLookAndFeel = false;
            card.LookAndFeel.Style = LookAndFeelStyle.Flat;

            var lbl1 = new LabelControl
            {
                Text = baslik,
                Location = new Point(12, 8),
                Font = new Font("Segoe UI", 8.25f, FontStyle.Bold),
                ForeColor = accentColor
            };

            // The value label is handed back through the out parameter, so the caller can keep it
            // in a field for RaporuYukle to update. "0,00 TL" shows until the first load.
            valLabel = new LabelControl
            {
                Text = "0,00 TL",
                Location = new Point(12, 28),
                Font = new Font("Segoe UI", 14f, FontStyle.Bold),
                ForeColor = textColor
            };

            // Secondary line, also returned through out. The "-" stays until a load fills in the
            // breakdown.
            subLabel = new LabelControl
            {
                Text = "-",
                Location = new Point(12, 58),
                Font = new Font("Segoe UI", 8.25f, FontStyle.Regular),
                ForeColor = Color.FromArgb(100, 116, 139)
            };

            card.Controls.Add(lbl1);
            card.Controls.Add(valLabel);
            card.Controls.Add(subLabel);
            return card;
        }

        /// <summary>
        /// Spreads the four cards evenly across the KPI panel. The Load event calls this with null
        /// arguments, which the method never reads.
        /// </summary>
        private void PnlKpi_Resize(object sender, EventArgs e)
        {
            // Exits until the panel and the cards have been created.
            if (pnlKpi == null || cardCiro == null) return;
            // Leaves a 10 px margin on each side.
            int totalW = pnlKpi.ClientSize.Width - 20;
            // The three 6 px gaps take 18 px and the rest is split four ways, with a floor of 180.
            // Example: client width 1140 gives totalW 1120 and cardW (1120 - 18) / 4 = 275, so the
            // cards sit at x = 10, 291, 572 and 853. When totalW is below 738, every card stays
            // 180 wide and the last one runs past the right edge.
            int cardW = Math.Max(180, (totalW - 18) / 4);
            // 6 px top offset plus 78 fits inside the panel's 92 px height.
            int cardH = 78;

            cardCiro.SetBounds(10, 6, cardW, cardH);
            cardTahsilat.SetBounds(10 + cardW + 6, 6, cardW, cardH);
            cardOdeme.SetBounds(10 + (cardW + 6) * 2, 6, cardW, cardH);
            cardKasa.SetBounds(10 + (cardW + 6) * 3, 6, cardW, cardH);
        }

        // ==========================================
        // RAPORU YÜKLE & SQL HESAPLAMALARI (YÖNETİCİ KASA VE BANKA TAHSİLATLARI DAHİL)
        // ==========================================
        private void RaporuYukle()
        {
            // Only the date part is used. bas is 00:00:00 and bit is one tick before the next
            // midnight, so the inclusive range bas..bit covers exactly the selected day.
            DateTime secilenTarih = dtTarih.DateTime.Date;
            DateTime bas = secilenTarih;
            DateTime bit = secilenTarih.AddDays(1).AddTicks(-1);

            // Any exception below shows a message. Fields assigned before the failing step keep
            // their new values, while the labels and grids keep showing the previous load.
            try
            {
                // One open connection serves every query in this load, and the using block closes
                // it.
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Varsayılan Kasa Hesabı ID'sini Bul
                    int kasaId = 1;
                    // The first account whose CariTipi is 'Kasa' is the cash account. If no row or
                    // a NULL comes back, ID 1 is used.
                    using (var cmdKasa = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = 'Kasa'", conn))
                    {
                        object obj = cmdKasa.ExecuteScalar();
                        if (obj != null && obj != DBNull.Value) kasaId = Convert.ToInt32(obj);
                    }

                    // 1. DEVİR / AÇILIŞ KASA BAKİYESİ
                    string sqlEsikBakiye = @"
                        SELECT ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' THEN Tutar ELSE -Tutar END), 0)
                        FROM CariHareketler
                        WHERE CariID = @kasaId AND Tarih < @bas";
                    // The balance before a threshold adds 'Alacak' amounts and subtracts every
                    // other row. Example: 1,500 Alacak and 500 Borç before the day give an opening
                    // of 1,000.
                    using (var cmd = new SqlCommand(sqlEsikBakiye, conn))
                    {
                        cmd.Parameters.AddWithValue("@kasaId", kasaId);
                        cmd.Parameters.AddWithValue("@bas", bas);
                        // ISNULL makes the SUM return 0 when there are no rows, and ?? 0m covers a
                        // null scalar.
                        _acilisDevirKasa = Convert.ToDecimal(cmd.ExecuteScalar() ?? 0m);
                    }
                    // The closing balance is the same cash-account history up to the end of the
                    // day, so it is the next day's opening.
                    using (var cmd = new SqlCommand(sqlEsikBakiye, conn))
                    {
                        cmd.Parameters.AddWithValue("@kasaId", kasaId);
                        cmd.Parameters.AddWithValue("@bas", secilenTarih.AddDays(1));
                        _kapanisKasaMevcudu = Convert.ToDecimal(cmd.ExecuteScalar() ?? 0m);
                    }

                    // 2. GÜNLÜK TOPLAM SATIŞ & CİRO HESAPLA
                    _toplamCiro = 0;
                    // Both counters are reset here, because the receipt query and the direct-sales
                    // query both add to them.
                    _satisFisAdedi = 0;

                    // Returns every receipt of the day whose FisTuru is not one of the listed
                    // transfer, count, quote, delivery or purchase types, so any other type counts
                    // as a sale. The LEFT JOINs keep receipts that have no account or warehouse
                    // and give them placeholder names.
                    string sqlFisler = @"
                        SELECT 
                            f.FisID,
                            f.Tarih,
                            f.FisNo,
                            f.FisTuru,
                            ISNULL(c.AdSoyad, 'Perakende / Müşteri') AS CariAdi,
                            ISNULL(d.DepoAdi, 'Varsayılan') AS DepoAdi,
                            f.GenelToplam,
                            f.Aciklama
                        FROM Fisler f
                        LEFT JOIN Cariler c ON c.CariID = f.CariID
                        LEFT JOIN Depolar d ON d.DepoID = f.DepoID
                        WHERE f.Tarih >= @bas AND f.Tarih <= @bit
                          AND f.FisTuru NOT IN (N'Depo Transferi', N'Depo Sayım Fişi', N'Sayım Fişi', 
                                                N'İptal Edilen Teklif', N'Bekleyen Teklif', N'Harici Teklif', 
                                                N'Bekleyen Teslimat', N'Teslim Edilen', N'İptal Edilen Teslimat',
                                                N'Alış Faturası', N'Alış Fatura', N'Alış İade Faturası', N'Alış İade Fatura')
                        ORDER BY f.Tarih ASC";
                    using (var cmd = new SqlCommand(sqlFisler, conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        // The adapter uses the already open connection. A new DataTable replaces
                        // the field, so FislerTablosunuAyarla later binds this load's rows.
                        var da = new SqlDataAdapter(cmd);
                        dtFisler = new DataTable();
                        da.Fill(dtFisler);

                        // Every returned row is counted, including those with a zero or NULL
                        // total.
                        _satisFisAdedi = dtFisler.Rows.Count;
                        foreach (DataRow r in dtFisler.Rows)
                        {
                            // A NULL GenelToplam adds 0.
                            _toplamCiro += r["GenelToplam"] == DBNull.Value ? 0m : Convert.ToDecimal(r["GenelToplam"]);
                        }
                    }

                    // Fişe bağlı olmadan doğrudan cariye işlenen satışları topla
                    string sqlAcikHesapSatis = @"
                        SELECT ISNULL(SUM(h.Tutar), 0) AS EkSatis, COUNT(1) AS EkAdet
                        FROM CariHareketler h
                        INNER JOIN Cariler c ON c.CariID = h.CariID
                        WHERE c.CariTipi = 'Müşteri' 
                          AND h.IslemTipi = 'Borç'
                          AND h.Tarih >= @bas AND h.Tarih <= @bit
                          AND h.Aciklama NOT LIKE '%İSKONTO%'
                          AND h.Aciklama NOT LIKE '%FİŞ NO:%'
                          AND h.Aciklama NOT LIKE '%Fİ NO:%'
                          AND h.FisKalemID IS NULL";
                    // This adds customer debit entries for the day that were posted straight to
                    // the account. Entries tied to a receipt line (Hızlı Satış and the like) or
                    // whose description carries a discount or a fiş number marker are left out,
                    // as their receipt is already counted above.
                    using (var cmd = new SqlCommand(sqlAcikHesapSatis, conn))
                    {
                        // An aggregate without GROUP BY always returns one row, so Read succeeds.
                        // On a day with no matches it yields 0 and 0.
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (var dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // Example: two direct entries of 300 and 200 give EkSatis 500 and
                                // EkAdet 2, so ciro rises by 500 and the count by 2.
                                decimal ekSatis = Convert.ToDecimal(dr["EkSatis"]);
                                int ekAdet = Convert.ToInt32(dr["EkAdet"]);
                                _toplamCiro += ekSatis;
                                _satisFisAdedi += ekAdet;
                            }
                        }
                    }

                    // 3. TAHSİLATLAR (GİRİŞLER) HESAPLA
                    _nakitTahsilat = 0;
                    // Channel and outflow totals are reset before the loop adds to them. The
                    // cheque and note totals are reset further down.
                    _posTahsilat = 0;
                    _havaleTahsilat = 0;
                    _tedarikciOdemeleri = 0;
                    _masraflarGiderler = 0;

                    string sqlHareketler = @"
                        SELECT 
                            h.HareketID,
                            h.Tarih,
                            c.AdSoyad AS CariAdi,
                            c.CariTipi,
                            h.IslemTipi,
                            h.Tutar,
                            CASE 
                                WHEN h.Aciklama LIKE '%POS%' OR h.Aciklama LIKE '%KREDİ KARTI%' OR h.Aciklama LIKE '%KART%' THEN 'POS / Kredi Kartı'
                                WHEN h.Aciklama LIKE '%HAVALE%' OR h.Aciklama LIKE '%EFT%' OR h.Aciklama LIKE '%BANKA%' THEN 'Banka (Havale/EFT)'
                                ELSE 'Nakit'
                            END AS OdemeKanali,
                            CASE 
                                WHEN (c.CariTipi = 'Müşteri' AND h.IslemTipi = 'Alacak') OR (c.CariTipi = 'Kasa' AND h.IslemTipi = 'Alacak') THEN h.Tutar 
                                ELSE 0 
                            END AS Gelir,
                            CASE 
                                WHEN (c.CariTipi = 'Tedarikçi' AND h.IslemTipi = 'Borç') OR (c.CariTipi = 'Kasa' AND h.IslemTipi = 'Borç') THEN h.Tutar 
                                ELSE 0 
                            END AS Gider,
                            h.Aciklama
                        FROM CariHareketler h
                        INNER JOIN Cariler c ON c.CariID = h.CariID
                        WHERE h.Tarih >= @bas AND h.Tarih <= @bit
                          AND h.Aciklama NOT LIKE '%İSKONTO%'
                          AND ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%'
                          AND NOT (c.CariTipi = 'Müşteri' AND h.IslemTipi = 'Alacak' AND ISNULL(h.IslemNotu, '') LIKE '%Hızlı Satış - FİŞ NO:%')
                          AND h.Aciklama NOT LIKE '%Çek Bordrosu]%' AND h.Aciklama NOT LIKE '%Senet Bordrosu]%'
                        ORDER BY h.Tarih ASC";
                    // The Gelir/Gider columns built in SQL use the same four CariTipi/IslemTipi
                    // pairs as the loop below. So the grid's Gelir footer equals cash + POS +
                    // transfer receipts, and its Gider footer equals supplier payments + expenses.
                    // A cash-account row mirroring an account's receipt (REF_CARI_HRK:) is left
                    // out, and so is a Hızlı Satış payment's customer receipt, as that sale's own
                    // cash-account row counts it. A cheque or note taken in or given ("[Çek
                    // Bordrosu]", "[Senet Bordrosu]") is left out too: the cheque and note totals
                    // below count it, and no cash moves.
                    using (var cmd = new SqlCommand(sqlHareketler, conn))
                    {
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        // As with the receipts, a fresh table replaces dtHareketler, and
                        // HareketlerTablosunuAyarla binds it afterwards.
                        var da = new SqlDataAdapter(cmd);
                        dtHareketler = new DataTable();
                        da.Fill(dtHareketler);

                        // Each row lands in at most one total. Rows of any other
                        // CariTipi/IslemTipi pair, such as customer debits or supplier credits,
                        // add nothing here but still appear in the grid with zero Gelir and Gider.
                        foreach (DataRow r in dtHareketler.Rows)
                        {
                            // A DBNull value turns into an empty string, so a NULL type falls
                            // through every branch.
                            string cariTipi = r["CariTipi"]?.ToString() ?? "";
                            string islemTipi = r["IslemTipi"]?.ToString() ?? "";
                            string odemeKanali = r["OdemeKanali"]?.ToString() ?? "";
                            // A NULL amount counts as 0.
                            decimal tutar = r["Tutar"] == DBNull.Value ? 0m : Convert.ToDecimal(r["Tutar"]);

                            // The channel text was chosen in SQL, where the POS keywords are
                            // tested first. A description such as "BANKA KARTI" therefore counts
                            // as POS, not as a bank transfer.
                            if (cariTipi == "Müşteri" && islemTipi == "Alacak")
                            {
                                if (odemeKanali == "POS / Kredi Kartı")
                                {
                                    _posTahsilat += tutar;
                                }
                                else if (odemeKanali == "Banka (Havale/EFT)")
                                {
                                    _havaleTahsilat += tutar;
                                }
                                else
                                {
                                    _nakitTahsilat += tutar;
                                }
                            }
                            else if (cariTipi == "Kasa" && islemTipi == "Alacak")
                            {
                                // OdemeKanali is not checked here, so every cash-account credit
                                // counts as cash even if its description names a card.
                                _nakitTahsilat += tutar; // Perakende tahsilat (Kasa Alacaklandırma)
                            }
                            else if (cariTipi == "Tedarikçi" && islemTipi == "Borç")
                            {
                                _tedarikciOdemeleri += tutar; // Mal alımı odemeleri
                            }
                            else if (cariTipi == "Kasa" && islemTipi == "Borç")
                            {
                                _masraflarGiderler += tutar; // Giderler
                            }
                        }
                    }

                    // 4. ÇEK / SENET TAHSİLATLARI
                    _cekTahsilat = 0;
                    // These four are cleared before the try block. If the cheque query fails they
                    // stay 0, and if only the note query fails the cheque values remain.
                    _senetTahsilat = 0;
                    _verilenCekler = 0;
                    _verilenSenetler = 0;

                    // Any error in either query is swallowed, and the report continues without
                    // those figures.
                    try
                    {
                        // 'Müşteri Çeki' amounts are taken as received and 'Firma Çeki' amounts as
                        // issued. Other CekTuru values are ignored.
                        string sqlCekler = @"SELECT ISNULL(SUM(CASE WHEN CekTuru = 'Müşteri Çeki' THEN Tutar ELSE 0 END), 0) AS MustCek,
                                                    ISNULL(SUM(CASE WHEN CekTuru = 'Firma Çeki' THEN Tutar ELSE 0 END), 0) AS FrmCek
                                             FROM Cekler WHERE GirisTarihi >= @bas AND GirisTarihi <= @bit";
                        using (var cmdC = new SqlCommand(sqlCekler, conn))
                        {
                            cmdC.Parameters.AddWithValue("@bas", bas);
                            cmdC.Parameters.AddWithValue("@bit", bit);
                            using (var drC = cmdC.ExecuteReader())
                            {
                                if (drC.Read())
                                {
                                    _cekTahsilat = Convert.ToDecimal(drC["MustCek"]);
                                    _verilenCekler = Convert.ToDecimal(drC["FrmCek"]);
                                }
                            }
                        }

                        // Same split for notes, dated by DuzenlemeTarihi.
                        string sqlSenetler = @"SELECT ISNULL(SUM(CASE WHEN SenetTuru = 'Müşteri Senedi' THEN Tutar ELSE 0 END), 0) AS MustSenet,
                                                      ISNULL(SUM(CASE WHEN SenetTuru = 'Firma Senedi' THEN Tutar ELSE 0 END), 0) AS FrmSenet
                                               FROM Senetler WHERE DuzenlemeTarihi >= @bas AND DuzenlemeTarihi <= @bit";
                        using (var cmdS = new SqlCommand(sqlSenetler, conn))
                        {
                            cmdS.Parameters.AddWithValue("@bas", bas);
                            cmdS.Parameters.AddWithValue("@bit", bit);
                            using (var drS = cmdS.ExecuteReader())
                            {
                                if (drS.Read())
                                {
                                    _senetTahsilat = Convert.ToDecimal(drS["MustSenet"]);
                                    _verilenSenetler = Convert.ToDecimal(drS["FrmSenet"]);
                                }
                            }
                        }
                    }
                    catch { /* Çek/Senet tablosu yoksa atla */ }

                    // 5. TESLİM EDİLEN SİPARİŞLER (Z Raporu İşlem Hacmi)
                    _teslimEdilenAdet = 0;
                    // Any failure here is swallowed and leaves the count at 0.
                    try
                    {
                        // Adds the day's 'Teslim Edilen' receipts to the number of distinct,
                        // non-blank delivery group numbers with a positive quantity. Example: 3
                        // such receipts plus movement rows in groups A, A and B give 3 + 2 = 5.
                        // The second branch adds the group count only when OBJECT_ID finds the
                        // table.
                        string sqlTeslim = DatabaseHelper.IsSqlite
                            ? @"SELECT
                                    ISNULL((SELECT COUNT(1) FROM Fisler WHERE FisTuru = N'Teslim Edilen' AND Tarih >= @bas AND Tarih <= @bit), 0)
                                  + ISNULL((SELECT COUNT(DISTINCT TeslimatGrupNo) FROM dbo.TeslimatHareketleri WHERE TeslimMiktar > 0 AND TeslimatGrupNo IS NOT NULL AND LTRIM(RTRIM(TeslimatGrupNo)) <> N'' AND Tarih >= @bas AND Tarih <= @bit), 0)"
                            : @"SELECT
                                    ISNULL((SELECT COUNT(1) FROM Fisler WHERE FisTuru = N'Teslim Edilen' AND Tarih >= @bas AND Tarih <= @bit), 0)
                                  + CASE WHEN OBJECT_ID('dbo.TeslimatHareketleri', 'U') IS NOT NULL
                                         THEN ISNULL((SELECT COUNT(DISTINCT TeslimatGrupNo) FROM dbo.TeslimatHareketleri WHERE TeslimMiktar > 0 AND TeslimatGrupNo IS NOT NULL AND LTRIM(RTRIM(TeslimatGrupNo)) <> N'' AND Tarih >= @bas AND Tarih <= @bit), 0)
                                         ELSE 0 END";
                        using (var cmdTeslim = new SqlCommand(sqlTeslim, conn))
                        {
                            cmdTeslim.Parameters.AddWithValue("@bas", bas);
                            cmdTeslim.Parameters.AddWithValue("@bit", bit);
                            _teslimEdilenAdet = Convert.ToInt32(cmdTeslim.ExecuteScalar() ?? 0);
                        }
                    }
                    catch { }
                }

                // Example: cash 1,000, POS 400, transfer 0, cheques 250 and notes 0 give a total
                // of 1,650.
                _toplamTahsilat = _nakitTahsilat + _posTahsilat + _havaleTahsilat + _cekTahsilat + _senetTahsilat;
                _toplamCikis = _tedarikciOdemeleri + _masraflarGiderler + _verilenCekler + _verilenSenetler;
                // The day's change is what the cash account's own movements of the day add and
                // take, the same rows its opening and closing balances are read from. For example,
                // opening 1,000 and closing 1,200 give a change of +200.
                _gunlukNetKasaFarki = _kapanisKasaMevcudu - _acilisDevirKasa;

                // KPI Kartlarını Doldur
                lblValCiro.Text = $"{_toplamCiro:N2} TL";
                // The count includes the direct account sales added above, not only receipts.
                lblSubCiro.Text = $"{_satisFisAdedi} Adet Satış Fişi / İşlem";

                lblValTahsilat.Text = $"{_toplamTahsilat:N2} TL";
                // The subtitle shows only the cash and POS parts. Transfers, cheques and notes
                // appear only in the total and the summary grid.
                lblSubTahsilat.Text = $"Nakit: {_nakitTahsilat:N2} | POS: {_posTahsilat:N2}";

                lblValOdeme.Text = $"{_toplamCikis:N2} TL";
                lblSubOdeme.Text = $"Tedarikçi: {_tedarikciOdemeleri:N2} | Masraf: {_masraflarGiderler:N2}";

                lblValKasa.Text = $"{_kapanisKasaMevcudu:N2} TL";
                // A "+" is added for zero or positive changes. A negative value already carries
                // the minus sign from N2 formatting.
                lblSubKasa.Text = $"Açılış: {_acilisDevirKasa:N2} TL | Net Değişim: {(_gunlukNetKasaFarki >= 0 ? "+" : "")}{_gunlukNetKasaFarki:N2} TL";

                // Tabloları doldur & Biçimlendir
                OzetTablosunuOlustur();
                FislerTablosunuAyarla();
                HareketlerTablosunuAyarla();

                // Alt Bilgi
                lblAltBilgi.Text = $"Tarih: {secilenTarih:dd.MM.yyyy}  |  Son Hesaplama: {DateTime.Now:HH:mm:ss}  |  Toplam Ciro: {_toplamCiro:N2} TL  |  Net Kasa: {_kapanisKasaMevcudu:N2} TL";
            }
            catch (Exception ex)
            {
                // The previous figures stay on screen after this message.
                XtraMessageBox.Show("Gün sonu Z raporu yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The table is rebuilt from the fields on every load. Cheque and note rows appear only
        /// when above zero, so it has between 13 and 17 rows. Each total row's Kalem starts with
        /// "★", which GvOzet_RowCellStyle looks for.
        /// </summary>
        private void OzetTablosunuOlustur()
        {
            dtOzet = new DataTable();
            dtOzet.Columns.Add("Grup", typeof(string));
            dtOzet.Columns.Add("Kalem", typeof(string));
            dtOzet.Columns.Add("Detay", typeof(string));
            // Tutar is decimal, so the two count rows in group 5 are stored as decimals and shown
            // with two decimals.
            dtOzet.Columns.Add("Tutar", typeof(decimal));

            // Satışlar
            dtOzet.Rows.Add("1. SATIŞ & CİRO", "Günlük Toplam Satış / Ciro", $"{_satisFisAdedi} Adet Fiş / İşlem", _toplamCiro);

            // Tahsilatlar
            dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "Nakit Tahsilat (Kasa Girişi)", "Elden / Kasa Nakit", _nakitTahsilat);
            dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "POS / Kredi Kartı Tahsilatı", "Banka POS Cihazı", _posTahsilat);
            dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "Banka Havale / EFT Tahsilatı", "Banka Hesabına Gelen", _havaleTahsilat);
            if (_cekTahsilat > 0) dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "Alınan Müşteri Çekleri", "Çek Portföyü", _cekTahsilat);
            if (_senetTahsilat > 0) dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "Alınan Müşteri Senetleri", "Senet Portföyü", _senetTahsilat);
            dtOzet.Rows.Add("2. TAHSİLATLAR (GİRİŞLER)", "★ TOPLAM TAHSİLAT HACMİ", "Tüm Kanallar", _toplamTahsilat);

            // Ödemeler & Çıkışlar
            dtOzet.Rows.Add("3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)", "Tedarikçilere Yapılan Ödemeler", "Toptancı / Mal Alışı", _tedarikciOdemeleri);
            dtOzet.Rows.Add("3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)", "Şirket Masrafları & Genel Giderler", "Kira, Fatura, Personel vb.", _masraflarGiderler);
            if (_verilenCekler > 0) dtOzet.Rows.Add("3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)", "Verilen Firma Çekleri", "Çek Çıkışı", _verilenCekler);
            if (_verilenSenetler > 0) dtOzet.Rows.Add("3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)", "Verilen Borç Senetleri", "Senet Çıkışı", _verilenSenetler);
            dtOzet.Rows.Add("3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)", "★ TOPLAM ÇIKIŞ HACMİ", "Ödeme + Masraf", _toplamCikis);

            // Kasa Mutabakatı
            dtOzet.Rows.Add("4. KASA MUTABAKATI", "Güne Başlayan Devir Kasa (Açılış)", "Dünden Kalan", _acilisDevirKasa);
            // The Detay text depends on the sign, and zero counts as a net inflow.
            dtOzet.Rows.Add("4. KASA MUTABAKATI", "Gün İçi Net Kasa Farkı (Gelir - Gider)", _gunlukNetKasaFarki >= 0 ? "+ Net Giriş" : "- Net Çıkış", _gunlukNetKasaFarki);
            dtOzet.Rows.Add("4. KASA MUTABAKATI", "★ GÜN SONU KAPANIS KASA MEVCUDU", "Kasada Bulunması Gereken", _kapanisKasaMevcudu);

            // Sevkiyat / Teslim
            dtOzet.Rows.Add("5. İŞLEM & SEVKİYAT HACMİ", "Kesilen Satış Fişi Adedi", $"{_satisFisAdedi} Adet", _satisFisAdedi);
            dtOzet.Rows.Add("5. İŞLEM & SEVKİYAT HACMİ", "Teslim Edilen Sevkiyat / Sipariş", $"{_teslimEdilenAdet} Adet", _teslimEdilenAdet);

            // PopulateColumns recreates the columns from the new table, so the column settings
            // below are applied again on every load.
            gcOzet.DataSource = dtOzet;
            gvOzet.PopulateColumns();

            // Özet Sütunları Ayarla
            if (gvOzet.Columns["Grup"] != null)
            {
                // Grouping on Grup sorts the group headers by their text, and the leading "1." to
                // "5." keeps them in report order. ExpandAllGroups keeps every row visible.
                gvOzet.Columns["Grup"].GroupIndex = 0; // Grupla
                gvOzet.ExpandAllGroups();
            }

            if (gvOzet.Columns["Kalem"] != null)
            {
                gvOzet.Columns["Kalem"].Width = 320;
            }
            if (gvOzet.Columns["Detay"] != null)
            {
                gvOzet.Columns["Detay"].Width = 200;
            }
            if (gvOzet.Columns["Tutar"] != null)
            {
                gvOzet.Columns["Tutar"].Width = 160;
                gvOzet.Columns["Tutar"].DisplayFormat.FormatType = FormatType.Numeric;
                gvOzet.Columns["Tutar"].DisplayFormat.FormatString = "N2";
                gvOzet.Columns["Tutar"].AppearanceCell.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Binds this load's receipt table and regenerates the columns before captions, widths and
        /// formats are set.
        /// </summary>
        private void FislerTablosunuAyarla()
        {
            gcFisler.DataSource = dtFisler;
            gvFisler.PopulateColumns();

            if (gvFisler.Columns["FisID"] != null) gvFisler.Columns["FisID"].Visible = false;
            if (gvFisler.Columns["Tarih"] != null)
            {
                gvFisler.Columns["Tarih"].DisplayFormat.FormatType = FormatType.DateTime;
                // Only the time is shown, because every row falls on the selected day.
                gvFisler.Columns["Tarih"].DisplayFormat.FormatString = "HH:mm";
                gvFisler.Columns["Tarih"].Caption = "Saat";
                gvFisler.Columns["Tarih"].Width = 70;
            }
            if (gvFisler.Columns["FisNo"] != null) { gvFisler.Columns["FisNo"].Caption = "Fiş No"; gvFisler.Columns["FisNo"].Width = 110; }
            if (gvFisler.Columns["FisTuru"] != null) { gvFisler.Columns["FisTuru"].Caption = "Fiş Türü"; gvFisler.Columns["FisTuru"].Width = 140; }
            if (gvFisler.Columns["CariAdi"] != null) { gvFisler.Columns["CariAdi"].Caption = "Müşteri / Cari Adı"; gvFisler.Columns["CariAdi"].Width = 240; }
            if (gvFisler.Columns["DepoAdi"] != null) { gvFisler.Columns["DepoAdi"].Caption = "Depo"; gvFisler.Columns["DepoAdi"].Width = 120; }
            if (gvFisler.Columns["GenelToplam"] != null)
            {
                gvFisler.Columns["GenelToplam"].Caption = "Fiş Tutarı";
                gvFisler.Columns["GenelToplam"].Width = 120;
                gvFisler.Columns["GenelToplam"].DisplayFormat.FormatType = FormatType.Numeric;
                gvFisler.Columns["GenelToplam"].DisplayFormat.FormatString = "N2";
                // The footer sum covers the receipts alone, so it can be lower than the ciro card,
                // which also includes the direct account sales.
                gvFisler.Columns["GenelToplam"].SummaryItem.SummaryType = SummaryItemType.Sum;
                gvFisler.Columns["GenelToplam"].SummaryItem.DisplayFormat = "Top: {0:N2} TL";
            }
            if (gvFisler.Columns["Aciklama"] != null) { gvFisler.Columns["Aciklama"].Caption = "Açıklama"; gvFisler.Columns["Aciklama"].Width = 220; }
        }

        /// <summary>
        /// The raw type columns and Tutar are hidden. The amount shows through Gelir or Gider, and
        /// rows of other pairs show zero in both.
        /// </summary>
        private void HareketlerTablosunuAyarla()
        {
            gcHareketler.DataSource = dtHareketler;
            gvHareketler.PopulateColumns();

            if (gvHareketler.Columns["HareketID"] != null) gvHareketler.Columns["HareketID"].Visible = false;
            if (gvHareketler.Columns["CariTipi"] != null) gvHareketler.Columns["CariTipi"].Visible = false;
            if (gvHareketler.Columns["IslemTipi"] != null) gvHareketler.Columns["IslemTipi"].Visible = false;
            if (gvHareketler.Columns["Tutar"] != null) gvHareketler.Columns["Tutar"].Visible = false;
            if (gvHareketler.Columns["Tarih"] != null)
            {
                gvHareketler.Columns["Tarih"].DisplayFormat.FormatType = FormatType.DateTime;
                gvHareketler.Columns["Tarih"].DisplayFormat.FormatString = "HH:mm";
                gvHareketler.Columns["Tarih"].Caption = "Saat";
                gvHareketler.Columns["Tarih"].Width = 70;
            }
            if (gvHareketler.Columns["CariAdi"] != null) { gvHareketler.Columns["CariAdi"].Caption = "Cari / Hesap"; gvHareketler.Columns["CariAdi"].Width = 220; }
            if (gvHareketler.Columns["OdemeKanali"] != null) { gvHareketler.Columns["OdemeKanali"].Caption = "Ödeme Kanalı"; gvHareketler.Columns["OdemeKanali"].Width = 130; }
            if (gvHareketler.Columns["Gelir"] != null)
            {
                gvHareketler.Columns["Gelir"].Caption = "Gelir / Tahsilat";
                gvHareketler.Columns["Gelir"].Width = 120;
                gvHareketler.Columns["Gelir"].DisplayFormat.FormatType = FormatType.Numeric;
                gvHareketler.Columns["Gelir"].DisplayFormat.FormatString = "N2";
                gvHareketler.Columns["Gelir"].AppearanceCell.ForeColor = Color.DarkGreen;
                gvHareketler.Columns["Gelir"].SummaryItem.SummaryType = SummaryItemType.Sum;
                gvHareketler.Columns["Gelir"].SummaryItem.DisplayFormat = "Top: {0:N2} TL";
            }
            if (gvHareketler.Columns["Gider"] != null)
            {
                gvHareketler.Columns["Gider"].Caption = "Gider / Ödeme";
                gvHareketler.Columns["Gider"].Width = 120;
                gvHareketler.Columns["Gider"].DisplayFormat.FormatType = FormatType.Numeric;
                gvHareketler.Columns["Gider"].DisplayFormat.FormatString = "N2";
                gvHareketler.Columns["Gider"].AppearanceCell.ForeColor = Color.DarkRed;
                gvHareketler.Columns["Gider"].SummaryItem.SummaryType = SummaryItemType.Sum;
                gvHareketler.Columns["Gider"].SummaryItem.DisplayFormat = "Top: {0:N2} TL";
            }
            if (gvHareketler.Columns["Aciklama"] != null) { gvHareketler.Columns["Aciklama"].Caption = "Açıklama"; gvHareketler.Columns["Aciklama"].Width = 240; }
        }

        // Grid Stilinde Özet Tablosu (Z Raporu) Renklendirme ve Kalınlaştırma
        private void GvOzet_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative handles belong to group and other special rows, so only data rows get
            // styled.
            if (e.RowHandle < 0) return;

            string kalem = gvOzet.GetRowCellValue(e.RowHandle, "Kalem")?.ToString() ?? "";
            // Only the three total rows start with "★". Each one matches exactly one of the
            // keyword checks below, so it gets bold text, a light background and its own colour.
            if (kalem.StartsWith("★"))
            {
                // A new bold font is built from the cell's current font on every call.
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                e.Appearance.BackColor = Color.FromArgb(248, 250, 252);
                if (kalem.Contains("TAHSİLAT"))
                {
                    e.Appearance.ForeColor = Color.FromArgb(21, 128, 61);
                }
                else if (kalem.Contains("ÇIKIŞ"))
                {
                    e.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                }
                else if (kalem.Contains("KASA MEVCUDU"))
                {
                    e.Appearance.ForeColor = Color.FromArgb(30, 64, 175);
                }
            }
        }

        // ==========================================
        // WHATSAPP PATRON RAPORU GÖNDERİMİ
        // ==========================================
        private string WhatsAppMesajMetniOlustur(string firmaAdi)
        {
            // Uses the editor's current date for the header, while the amounts come from the
            // fields of the last load.
            DateTime secilenTarih = dtTarih.DateTime;
            string tarihStr = secilenTarih.ToString("dd.MM.yyyy");

            var sb = new StringBuilder();
            // Text between asterisks appears bold in WhatsApp.
            sb.AppendLine("*GÜN SONU Z RAPORU / KASA KAPANIŞ ÖZETİ*");
            sb.AppendLine("──────────────────────");
            if (!string.IsNullOrWhiteSpace(firmaAdi))
            {
                sb.AppendLine($"🏢 *Firma:* {firmaAdi}");
            }
            sb.AppendLine($"🗓 *Tarih:* {tarihStr}");
            sb.AppendLine($"🕒 *Rapor Saati:* {DateTime.Now:HH:mm}");
            sb.AppendLine();

            sb.AppendLine("*1. SATIŞ & CİRO DURUMU*");
            sb.AppendLine($"  - Toplam Satış / Ciro: *{_toplamCiro:N2} TL*");
            sb.AppendLine($"  - Kesilen Satış Fişi: {_satisFisAdedi} Adet");
            // As in the summary table, the delivery, cheque and note lines are left out when their
            // value is zero.
            if (_teslimEdilenAdet > 0)
            {
                sb.AppendLine($"  - Teslim Edilen Sipariş: {_teslimEdilenAdet} Adet");
            }
            sb.AppendLine();

            sb.AppendLine("*2. TAHSİLATLAR (KASA/BANKA GİRİŞLERİ)*");
            sb.AppendLine($"  - Nakit Tahsilat: {_nakitTahsilat:N2} TL");
            sb.AppendLine($"  - POS / Kredi Kartı: {_posTahsilat:N2} TL");
            sb.AppendLine($"  - Banka Havale / EFT: {_havaleTahsilat:N2} TL");
            if (_cekTahsilat > 0) sb.AppendLine($"  - Alınan Çekler: {_cekTahsilat:N2} TL");
            if (_senetTahsilat > 0) sb.AppendLine($"  - Alınan Senetler: {_senetTahsilat:N2} TL");
            sb.AppendLine($"  - *TOPLAM TAHSİLAT:* *{_toplamTahsilat:N2} TL*");
            sb.AppendLine();

            sb.AppendLine("*3. ÖDEMELER & GİDERLER (ÇIKIŞLAR)*");
            sb.AppendLine($"  - Tedarikçi Ödemeleri: {_tedarikciOdemeleri:N2} TL");
            sb.AppendLine($"  - Masraflar & Giderler: {_masraflarGiderler:N2} TL");
            if (_verilenCekler > 0) sb.AppendLine($"  - Verilen Firma Çekleri: {_verilenCekler:N2} TL");
            if (_verilenSenetler > 0) sb.AppendLine($"  - Verilen Borç Senetleri: {_verilenSenetler:N2} TL");
            sb.AppendLine($"  - *TOPLAM ÇIKIŞ:* *{_toplamCikis:N2} TL*");
            sb.AppendLine();

            sb.AppendLine("*4. GÜN SONU KASA MUTABAKATI*");
            sb.AppendLine($"  - Güne Başlayan Kasa (Açılış): {_acilisDevirKasa:N2} TL");
            sb.AppendLine($"  - Gün İçi Net Değişim: {(_gunlukNetKasaFarki >= 0 ? "+" : "")}{_gunlukNetKasaFarki:N2} TL");
            sb.AppendLine($"  - *KAPANIŞ KASA MEVCUDU:* *{_kapanisKasaMevcudu:N2} TL*");
            sb.AppendLine("──────────────────────");
            sb.AppendLine("İyi çalışmalar dileriz.");

            return sb.ToString();
        }

        /// <summary>
        /// Exports the summary grid as a PDF into a folder under My Documents, which is created if
        /// missing. The name carries the report date and the current HHmm, so a second export in
        /// the same minute reuses the same path. Any failure returns "", which the caller checks.
        /// </summary>
        private string ZRaporuPdfOlustur()
        {
            try
            {
                string klasorYolu = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VELRELOR_ZRaporlari");
                if (!Directory.Exists(klasorYolu)) Directory.CreateDirectory(klasorYolu);

                string tarihSatir = dtTarih.DateTime.ToString("yyyyMMdd");
                string dosyaYolu = Path.Combine(klasorYolu, $"GunSonu_ZRaporu_{tarihSatir}_{DateTime.Now:HHmm}.pdf");

                gvOzet.ExportToPdf(dosyaYolu);
                return dosyaYolu;
            }
            catch
            {
                return "";
            }
        }

        private void WhatsAppIlePatronaGonder()
        {
            // Stops here when the license check for this feature returns false.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MasauastuAiVePatronZ, true, this)) return;

            FirmaBilgisi firma = FirmaConfig.FirmaBilgisiGetir();
            // The company name comes from the short name, then the full title, then a fixed
            // fallback.
            string firmaAdi = !string.IsNullOrWhiteSpace(firma.KisaAd) ? firma.KisaAd : (!string.IsNullOrWhiteSpace(firma.FirmaUnvan) ? firma.FirmaUnvan : "FİRMA");

            // The saved number lives in a text file under the common application data folder. A
            // read error is ignored and leaves the number empty.
            string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "patron_whatsapp.txt");
            string kayitliTelefon = "";

            if (File.Exists(configPath))
            {
                try { kayitliTelefon = File.ReadAllText(configPath).Trim(); } catch { }
            }

            if (string.IsNullOrWhiteSpace(kayitliTelefon))
            {
                // With nothing saved, the mobile number is used first and the phone number second.
                kayitliTelefon = !string.IsNullOrWhiteSpace(firma.Gsm) ? firma.Gsm : firma.Telefon;
            }

            // The dialog is built in code and shown modally. The using block disposes it once
            // ShowDialog returns.
            using (XtraForm frm = new XtraForm())
            {
                frm.Text = "WhatsApp ile Gün Sonu 'Z Raporu' Gönder";
                frm.Size = new Size(540, 430);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                LabelControl lblTel = new LabelControl();
                lblTel.Text = "Patron / Yönetici Telefon No:";
                lblTel.Location = new Point(20, 16);
                lblTel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                lblTel.Parent = frm;

                TextEdit txtTel = new TextEdit();
                txtTel.Text = kayitliTelefon;
                txtTel.Location = new Point(20, 38);
                txtTel.Size = new Size(330, 26);
                txtTel.Properties.NullValuePrompt = "05xx xxx xx xx";
                txtTel.Parent = frm;

                CheckEdit chkHatirla = new CheckEdit();
                chkHatirla.Text = "Bu numarayı varsayılan olarak hatırla";
                chkHatirla.Location = new Point(360, 40);
                chkHatirla.Size = new Size(160, 22);
                chkHatirla.Checked = true;
                chkHatirla.Parent = frm;

                LabelControl lblOnizleme = new LabelControl();
                lblOnizleme.Text = "Gönderilecek Kapanış Mesajı Önizlemesi:";
                lblOnizleme.Location = new Point(20, 75);
                lblOnizleme.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
                lblOnizleme.Parent = frm;

                MemoEdit memoMesaj = new MemoEdit();
                memoMesaj.Location = new Point(20, 95);
                memoMesaj.Size = new Size(485, 230);
                // The preview is editable, and whatever text it holds when sending is what gets
                // encoded into the message.
                memoMesaj.Properties.ReadOnly = false;
                memoMesaj.Text = WhatsAppMesajMetniOlustur(firmaAdi);
                memoMesaj.Parent = frm;

                SimpleButton btnGonder = new SimpleButton();
                btnGonder.Text = "WhatsApp ile Gönder";
                btnGonder.Location = new Point(285, 340);
                btnGonder.Size = new Size(220, 36);
                btnGonder.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                btnGonder.Parent = frm;

                // Resmi WhatsApp Logosu (SVG)
                btnGonder.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
                btnGonder.ImageOptions.SvgImageSize = new Size(18, 18);

                SimpleButton btnIptal = new SimpleButton();
                btnIptal.Text = "İptal";
                btnIptal.Location = new Point(175, 340);
                btnIptal.Size = new Size(100, 36);
                btnIptal.Parent = frm;
                btnIptal.Click += (s, e) => { frm.Close(); };

                // Steps in order: validate the number, optionally save it, create the PDF and put
                // it on the clipboard, then open WhatsApp.
                btnGonder.Click += (s, e) =>
                {
                    string inputTel = txtTel.Text.Trim();
                    string tempTel = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(inputTel);
                    // An empty result from normalisation means the number was rejected, and the
                    // dialog stays open on the phone box.
                    if (string.IsNullOrEmpty(tempTel))
                    {
                        XtraMessageBox.Show("Lütfen geçerli bir cep telefonu numarası giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtTel.Focus();
                        return;
                    }

                    if (chkHatirla.Checked)
                    {
                        try
                        {
                            string configFolder = Path.GetDirectoryName(configPath);
                            if (!Directory.Exists(configFolder)) Directory.CreateDirectory(configFolder);
                            // The raw typed text is saved, not the normalised form, so the next
                            // opening shows it as typed. Save errors are ignored.
                            File.WriteAllText(configPath, inputTel);
                        }
                        catch { }
                    }

                    // Arka planda PDF oluştur ve panoya kopyala
                    string pdfYolu = ZRaporuPdfOlustur();
                    // The file is offered on the clipboard as a file drop only when the export
                    // returned a path that exists. Clipboard errors are ignored.
                    if (!string.IsNullOrEmpty(pdfYolu) && File.Exists(pdfYolu))
                    {
                        try
                        {
                            var dosyaListesi = new StringCollection();
                            dosyaListesi.Add(pdfYolu);
                            Clipboard.SetFileDropList(dosyaListesi);
                        }
                        catch { }
                    }

                    // EscapeDataString percent-encodes the whole text, so a space becomes %20 and
                    // each Windows line break from AppendLine becomes %0D%0A.
                    string encodedMsg = Uri.EscapeDataString(memoMesaj.Text);
                    string apiUrl = "https://web.whatsapp.com/send?phone=" + tempTel + "&text=" + encodedMsg;

                    try
                    {
                        // UseShellExecute lets the shell open the URL in the default browser or
                        // handler. Without it, starting a URL as a program fails.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                        {
                            FileName = apiUrl,
                            UseShellExecute = true
                        });

                        XtraMessageBox.Show(
                            "Gün Sonu Z Raporu WhatsApp'a yönlendirildi!\n\n" +
                            "📋 Ayrıca Z Raporu PDF belgesi panoya kopyalandı.\n" +
                            "WhatsApp açıldığında sohbet alanında Ctrl + V tuşlayarak PDF belgesini de doğrudan gönderebilirsiniz.",
                            "WhatsApp ile Paylaşıldı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The dialog closes only on success. After an error it stays open so the
                        // user can try again.
                        frm.DialogResult = DialogResult.OK;
                        frm.Close();
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("WhatsApp açılırken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };

                frm.ShowDialog(this);
            }
        }

        private void YazdirZRaporu()
        {
            // Prints whichever grid's tab is selected, with a title built from the selected date.
            // The summary grid is the default.
            if (tabControl.SelectedTabPage == tabFisler)
                GridExportYardimcisi.Yazdir(gcFisler, gvFisler, $"Günün Satış Fişleri - {dtTarih.DateTime:dd.MM.yyyy}");
            else if (tabControl.SelectedTabPage == tabHareketler)
                GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, $"Günün Kasa & Tahsilat/Ödeme Hareketleri - {dtTarih.DateTime:dd.MM.yyyy}");
            else
                GridExportYardimcisi.Yazdir(gcOzet, gvOzet, $"GÜN SONU Z RAPORU & KAPANIŞ ÖZETİ - {dtTarih.DateTime:dd.MM.yyyy}");
        }

        private void DisaAktar()
        {
            // Uses the same tab choice as printing. The file base name ends in yyyyMMdd of the
            // selected date.
            string tarihSatir = dtTarih.DateTime.ToString("yyyyMMdd");
            if (tabControl.SelectedTabPage == tabFisler)
                GridExportYardimcisi.ExportGrid(gcFisler, "GunlukSatisFisleri_" + tarihSatir);
            else if (tabControl.SelectedTabPage == tabHareketler)
                GridExportYardimcisi.ExportGrid(gcHareketler, "GunlukTahsilatOdemeler_" + tarihSatir);
            else
                GridExportYardimcisi.ExportGrid(gcOzet, "GunSonu_ZRaporu_" + tarihSatir);
        }
    }
}
