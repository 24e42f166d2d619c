/*
 * Runs the quick-sale screen's product side: category buttons, the product tile wall, barcode
 * entry, the basket grid and customer selection. Category buttons and tiles are rebuilt from the
 * Stoklar table, and a tile click or a scanned code ends in SepeteUrunEkle. That method merges or
 * appends a row in the shared _dtSepet table and then calls HesaplaGenelToplam. The grid's edit
 * handler and the receipt-level discount in _genelIskontoTutar also recompute through that call.
 * Most actions finish by focusing txtBarkod so the scanner can keep typing.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using System.Collections.Generic;
using System.Linq;

namespace LORBETOR._4
{
    public partial class frmHizliSatis : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Rebuilds the category strip and keeps only the two fixed buttons, which stay first in
        /// the panel. It then reselects _aktifKategori and refreshes the scroll buttons. If the
        /// query fails, the catch only resumes layout, so any buttons added before the failure stay
        /// and the selection is not reapplied.
        /// </summary>
        private void KategorileriYukle()
        {
            try
            {
                // Layout is suspended so that removing and adding many buttons triggers one
                // relayout at ResumeLayout instead of one per control.
                flpKategoriler.SuspendLayout();

                // Sadece temel butonları (Vitrin ve Tüm Ürünler) bırak, diğerlerini temizle
                var toRemove = flpKategoriler.Controls.Cast<Control>()
                    .Where(c => c != btnKatVitrin && c != btnKatTumUrunler)
                    .ToList();
                // The list is materialised with ToList before the loop because removing controls
                // while enumerating the Controls collection itself would fail.
                foreach (var t in toRemove)
                {
                    flpKategoriler.Controls.Remove(t);
                    // Controls.Remove only detaches the button, so Dispose releases it explicitly
                    // on every reload.
                    t.Dispose();
                }

                using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                conn.Open();
                using var cmd = new SqlCommand("SELECT DISTINCT Kategori FROM Stoklar WHERE AktifMi = 1 AND ISNULL(Kategori, '') <> '' ORDER BY Kategori ASC", conn);
                using var dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // The SQL filter rejects NULL and empty values but not whitespace-only ones.
                    // After Trim such names become empty and are skipped here.
                    string kat = dr[0]?.ToString()?.Trim() ?? "";
                    // A category literally named like one of the fixed buttons is skipped, so it
                    // never gets a duplicate button. Its products are still reachable through "Tüm
                    // Ürünler".
                    if (!string.IsNullOrEmpty(kat) && !string.Equals(kat, "Vitrin", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(kat, "Tüm Ürünler", StringComparison.OrdinalIgnoreCase))
                    {
                        var btn = KategoriButonuOlustur(kat, kat);
                        flpKategoriler.Controls.Add(btn);
                    }
                }

                flpKategoriler.ResumeLayout(true);
                KategoriSec(_aktifKategori, false);
                KategoriKaydirmaButonlariniGuncelle();
            }
            catch
            {
                try { flpKategoriler.ResumeLayout(true); } catch { }
            }
        }

        /// <summary>
        /// Builds one category toggle whose Tag carries the value later handed to KategoriSec.
        /// GroupIndex 1 puts all category buttons in one exclusive group, so checking one unchecks
        /// the others.
        /// </summary>
        private CheckButton KategoriButonuOlustur(string baslik, string kategoriTag)
        {
            var btn = new CheckButton
            {
                GroupIndex = 1,
                Text = baslik,
                Tag = kategoriTag,
                Margin = new Padding(2, 0, 2, 0),
                Height = 30
            };
            btn.Appearance.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            btn.Appearance.Options.UseFont = true;
            int w = TextRenderer.MeasureText(baslik, btn.Appearance.Font).Width;
            // Width is the measured text plus 24 px, clamped to 76–220. A 30 px caption gives 54,
            // raised to 76. A 250 px caption gives 274, capped at 220.
            btn.Size = new Size(Math.Min(Math.Max(w + 24, 76), 220), 30);
            // The lambda captures kategoriTag rather than reading btn.Tag, so the category this
            // button selects is fixed when the button is created.
            btn.Click += (s, e) => KategoriSec(kategoriTag, true);
            return btn;
        }

        private void KasiyerBilgisiGuncelle()
        {
            // A blank full name falls back to the login name, and then to a fixed label if that is
            // null.
            string kasiyer = string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad)
                ? (KullaniciSession.KullaniciAdi ?? "Sistem Yöneticisi")
                : KullaniciSession.AdSoyad;
            lblKasiyer.Text = "Kasiyer: " + kasiyer;
        }

        private void SonSatislariAc()
        {
            // The receipt list opens modally. Once it closes, the daily revenue is recomputed,
            // since sales may have changed there.
            using (var frm = new frmFislerListesi("Hızlı Satış"))
            {
                frm.ShowDialog(this);
                GunlukCiroGuncelle();
                txtBarkod.Focus();
            }
        }

        /// <summary>
        /// Applies a receipt-level discount as a currency amount, stored in _genelIskontoTutar and
        /// turned into totals by HesaplaGenelToplam. The base sum adds up ToplamTutar, which
        /// already includes each line's percentage discount.
        /// </summary>
        private void DuzHesapUygula()
        {
            if (_dtSepet.Rows.Count == 0)
            {
                XtraMessageBox.Show("İskonto uygulamak için önce sepete ürün ekleyiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            decimal rawSum = 0;
            foreach (DataRow r in _dtSepet.Rows)
            {
                rawSum += Convert.ToDecimal(r["ToplamTutar"]);
            }

            // The current discount is offered as the default text, so confirming without edits
            // keeps it.
            string input = DevExpress.XtraEditors.XtraInputBox.Show(
                $"Sepet Ham Toplamı: {rawSum:N2} ₺\n\nUygulanacak İskonto Tutarını (₺) giriniz\n(İskontoyu sıfırlamak için 0 yazınız):",
                "Fiş Altı İskonto / Düz Hesap",
                _genelIskontoTutar.ToString("0.##"));

            // A null result is taken as a cancelled prompt: nothing changes and only focus returns
            // to the barcode box.
            if (input != null)
            {
                // Parsing uses tr-TR, so comma is the decimal separator and dot groups thousands.
                // "15,5" becomes 15.5 and "1.250" becomes 1250. The value must be at least 0 and
                // strictly below the base sum: with a sum of 100, "99,99" is accepted and "100" is
                // refused.
                if (decimal.TryParse(input.Replace("₺", "").Trim(), System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"), out decimal val) && val >= 0 && val < rawSum)
                {
                    // The value is rounded to 2 decimals before storing, so "10,555" is stored as
                    // 10.56.
                    _genelIskontoTutar = Math.Round(val, 2);
                    HesaplaGenelToplam();
                }
                else if (input.Trim() == "0")
                {
                    _genelIskontoTutar = 0;
                    HesaplaGenelToplam();
                }
                else
                {
                    XtraMessageBox.Show("İskonto tutarı sepet toplamından küçük ve geçerli bir sayı olmalıdır.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            txtBarkod.Focus();
        }

        /// <summary>
        /// Creates the in-memory basket table bound to gcSepet and wires the grid events. It must
        /// run before any SepeteUrunEkle call, because every basket method reads _dtSepet directly.
        /// </summary>
        private void InitializeSepetGrid()
        {
            _dtSepet = new DataTable("Sepet");
            _dtSepet.Columns.Add("Sira", typeof(int));
            _dtSepet.Columns.Add("StokID", typeof(int));
            _dtSepet.Columns.Add("Barkod", typeof(string));
            _dtSepet.Columns.Add("StokAdi", typeof(string));
            _dtSepet.Columns.Add("Miktar", typeof(decimal));
            _dtSepet.Columns.Add("Birim", typeof(string));
            _dtSepet.Columns.Add("BirimFiyat", typeof(decimal));
            _dtSepet.Columns.Add("IskontoOrani", typeof(decimal));
            _dtSepet.Columns.Add("KdvOrani", typeof(decimal));
            _dtSepet.Columns.Add("ToplamTutar", typeof(decimal));
            // "Sil" holds no data; it is the column the delete button editor (repoBtnSil) is shown
            // in.
            _dtSepet.Columns.Add("Sil", typeof(string));

            gcSepet.DataSource = _dtSepet;

            // Grid Sütunlarını Kalıcı Profile Göre Yükle
            GridLayoutHelper.RestoreLayout(gvSepet, this.Name, "gvSepet");

            // Sütun boyutu veya sırası değiştikçe kaydet
            gvSepet.ColumnWidthChanged += (s, e) =>
            {
                // Layout is saved only when _yukleniyor is false, so width or order changes made
                // while the form is loading are not written back as the user's profile.
                if (!_yukleniyor) GridLayoutHelper.SaveLayout(gvSepet, this.Name, "gvSepet");
            };
            gvSepet.ColumnPositionChanged += (s, e) =>
            {
                if (!_yukleniyor) GridLayoutHelper.SaveLayout(gvSepet, this.Name, "gvSepet");
            };

            repoBtnSil.ButtonClick += (s, e) =>
            {
                SeciliSatiriSil();
            };

            gvSepet.CellValueChanged += (s, e) =>
            {
                // Only the three price inputs trigger a recompute. Writing ToplamTutar itself is
                // not in the list, so the handler does not feed back into itself.
                if (e.Column.FieldName == "Miktar" || e.Column.FieldName == "BirimFiyat" || e.Column.FieldName == "IskontoOrani")
                {
                    var row = gvSepet.GetDataRow(e.RowHandle);
                    if (row != null)
                    {
                        // An empty quantity counts as 1 and an empty price or discount as 0, so a
                        // cleared cell never throws here.
                        decimal miktar = row["Miktar"] != DBNull.Value ? Convert.ToDecimal(row["Miktar"]) : 1m;
                        decimal birimFiyat = row["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(row["BirimFiyat"]) : 0m;
                        decimal iskontoOrani = row["IskontoOrani"] != DBNull.Value ? Convert.ToDecimal(row["IskontoOrani"]) : 0m;

                        // Line total = quantity × unit price × (1 − discount% / 100), rounded to 2
                        // decimals. For 3 × 12.50 at 10%, that is 37.50 × 0.9 = 33.75.
                        decimal toplam = miktar * birimFiyat * (1 - (iskontoOrani / 100m));
                        row["ToplamTutar"] = Math.Round(toplam, 2);
                        HesaplaGenelToplam();
                    }
                }
            };
        }

        /// <summary>
        /// Switches the sale back to walk-in (retail) mode. The zero customer id is what marks "no
        /// account" in the selection fields.
        /// </summary>
        public void MusteriTemizle()
        {
            _seciliCariId = 0;
            _seciliCariAdi = "Perakende Satış";
            _seciliCariBakiye = 0;
            _seciliCariBorcLimiti = 0;
            btnMusteriDegistir.Text = "Perakende Satış (Seç)";
            lblMusteriBakiye.Text = "Perakende";
            txtBarkod.Focus();
        }

        /// <summary>
        /// Lets the cashier pick an account customer and loads its debt limit. Accounts whose type
        /// contains "Tedarik" are refused and leave the previous selection in place.
        /// </summary>
        private void MusteriSecimDialogAc()
        {
            using (var dlg = new frmCariHizliSecimDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK && dlg.SecilenCariId > 0)
                {
                    // Tedarikçi cari kontrolü: Tedarikçi cariler hızlı satışta seçilemez
                    try
                    {
                        using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                        conn.Open();
                        using var cmd = new SqlCommand("SELECT ISNULL(CariTipi, ''), ISNULL(BorcLimiti, 0) FROM Cariler WHERE CariID = @cid", conn);
                        cmd.Parameters.AddWithValue("@cid", dlg.SecilenCariId);
                        using var dr = cmd.ExecuteReader();
                        if (dr.Read())
                        {
                            string cariTipi = dr[0]?.ToString() ?? "";
                            // The type test is a case-insensitive substring match, so any type
                            // text containing "Tedarik" is refused.
                            if (cariTipi.IndexOf("Tedarik", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                XtraMessageBox.Show("Hızlı Satış terminalinde sadece Müşteri carilerine satış yapılabilir!\nTedarikçi cariler seçilemez.",
                                    "Geçersiz Cari", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Returning here keeps all _seciliCari fields from the earlier
                                // selection; only the warning is shown.
                                return;
                            }
                            // The debt limit is read in the same query as the type check, so no
                            // second database round-trip is needed.
                            _seciliCariBorcLimiti = dr[1] != DBNull.Value ? Convert.ToDecimal(dr[1]) : 0;
                        }
                    }
                    catch { _seciliCariBorcLimiti = 0; }

                    _seciliCariId = dlg.SecilenCariId;
                    _seciliCariAdi = dlg.SecilenCariAdi;
                    _seciliCariBakiye = dlg.SecilenCariBakiye;
                    btnMusteriDegistir.Text = _seciliCariAdi;
                    lblMusteriBakiye.Text = $"Bakiye: {_seciliCariBakiye:N2} TL";
                }
                txtBarkod.Focus();
            }
        }

        private void YeniFisNoUret()
        {
            // HSAT-yyyyMMdd-HHmmss
            _fisNo = "HSAT-" + DateTime.Now.ToString("yyyyMMdd-HHmmss");
            lblFisNo.Text = _fisNo;
        }

        /// <summary>
        /// Returns the three tile fonts for a showcase scale percent and caches them per percent,
        /// so repeated refills reuse the same Font objects. Factor = 0.84 + (scale/100 − 0.65) ×
        /// 0.45, clamped to 0.84–1.38. At 100%: 0.84 + 0.35 × 0.45 = 0.9975, so the title is 9 ×
        /// 0.9975 = 8.98 pt. At 65% or below the factor stays 0.84, and it reaches 1.38 at 185%.
        /// </summary>
        private (Font Baslik, Font Birim, Font Fiyat) GetirOlcekliTileFontlari(int olcekYuzde)
        {
            if (_tileFontCache.TryGetValue(olcekYuzde, out var mevcut))
                return mevcut;

            float oran = olcekYuzde / 100f;
            float fontCarpani = Math.Min(Math.Max(0.84f + (oran - 0.65f) * 0.45f, 0.84f), 1.38f);

            var sonuc = (
                Baslik: new Font("Segoe UI", (float)Math.Round(9.0f * fontCarpani, 2), FontStyle.Bold),
                Birim: new Font("Segoe UI", (float)Math.Round(7.75f * fontCarpani, 2), FontStyle.Regular),
                Fiyat: new Font("Segoe UI", (float)Math.Round(10.25f * fontCarpani, 2), FontStyle.Bold));

            _tileFontCache[olcekYuzde] = sonuc;
            return sonuc;
        }

        /// <summary>
        /// Shortens tile text to fit maksKarakter, keeping at least 10 characters before the
        /// ellipsis. With a limit of 38, a 45-character name keeps its first 35 characters, trims
        /// trailing spaces and adds "...". Blank input gives an empty string.
        /// </summary>
        private static string KisaltUrunBlokMetni(string? metin, int maksKarakter)
        {
            if (string.IsNullOrWhiteSpace(metin))
                return "";

            var temiz = metin.Trim();
            if (temiz.Length <= maksKarakter)
                return temiz;

            return temiz.Substring(0, Math.Max(10, maksKarakter - 3)).TrimEnd() + "...";
        }

        /// <summary>
        /// Rebuilds the product tiles for the active category at the current showcase scale. The
        /// query depends on the mode: "Vitrin" uses the configured ID list in its configured order,
        /// a named category uses up to 250 matching products, and "Tüm Ürünler" uses up to 250 of
        /// all products. All three modes filter out inactive products, variant master cards and
        /// products closed to sale.
        /// </summary>
        public void HizliUrunleriDoldur()
        {
            tileHizliUrunler.BeginUpdate();
            // Items are cleared before the try block. If loading fails, the wall stays empty or
            // holds only the tiles added before the error.
            tileGroupHizli.Items.Clear();

            try
            {
                float oranAraligi = _vitrinOlcekYuzde / 100f;
                // All sizes scale linearly from the 100% values with fixed minimums. At 100%:
                // block 86, gap 8, horizontal pad 8, vertical pad 6. At 50%, max(66, 43) gives a
                // block of 66.
                int dinamikBlokGenisligi = Math.Max(66, (int)Math.Round(86f * oranAraligi));
                int dinamikBosluk = Math.Max(6, (int)Math.Round(8f * oranAraligi));
                int dinamikYatayPad = Math.Max(6, (int)Math.Round(8f * oranAraligi));
                int dinamikDikeyPad = Math.Max(4, (int)Math.Round(6f * oranAraligi));

                tileHizliUrunler.ItemSize = dinamikBlokGenisligi;
                tileHizliUrunler.IndentBetweenItems = dinamikBosluk;
                tileHizliUrunler.ItemPadding = new Padding(dinamikYatayPad, dinamikDikeyPad, dinamikYatayPad, dinamikDikeyPad);

                // A wide tile spans two block widths plus one gap. At 100% that is 86 × 2 + 8 =
                // 180, giving an inner width of 180 − 16 − 4 = 160 and an inner height of 86 − 12
                // = 74. The title height is floor(74 × 0.48) = 35.
                int seritYuksekligi = dinamikBlokGenisligi * 2 + dinamikBosluk;
                int urunIciGenislik = Math.Max(90, seritYuksekligi - dinamikYatayPad * 2 - 4);
                int urunIciYukseklik = Math.Max(48, dinamikBlokGenisligi - dinamikDikeyPad * 2);
                int urunIciFiyatYuksekligi = Math.Max(24, (int)Math.Floor(urunIciYukseklik * 0.48));
                // The character limit is 30 at 75% or less, 48 at 130% or more, and 38 in between.
                int maksUrunMetni = _vitrinOlcekYuzde <= 75 ? 30 : _vitrinOlcekYuzde >= 130 ? 48 : 38;
                var fontlar = GetirOlcekliTileFontlari(_vitrinOlcekYuzde);

                var parametreler = SistemParametreleri.Guncel;
                var idListesi = parametreler.HizliUrunIDleri;
                var etiketSozlugu = parametreler.HizliUrunEtiketleri ?? new Dictionary<int, string>();
                // A null active category is treated as "Vitrin". An empty one also counts as
                // showcase through the IsNullOrEmpty check below.
                string kat = _aktifKategori?.Trim() ?? "Vitrin";

                using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                conn.Open();

                string sql;
                using var cmd = new SqlCommand();
                cmd.Connection = conn;

                // StartsWith is used for the showcase test, so any category text beginning with
                // "Vitrin" shows the showcase.
                bool isVitrin = string.IsNullOrEmpty(kat) || kat.StartsWith("Vitrin", StringComparison.OrdinalIgnoreCase);
                bool isTumUrunler = string.Equals(kat, "Tüm Ürünler", StringComparison.OrdinalIgnoreCase);

                // With showcase selected but no configured IDs, neither condition holds. Control
                // falls to the last branch, which lists all products.
                if (isVitrin && idListesi != null && idListesi.Count > 0)
                {
                    // The IN list is built by joining the configured integer IDs, which are also
                    // the keys looked up in rowDict below.
                    string idsStr = string.Join(",", idListesi);
                    sql = "SELECT StokID, StokKodu, Barkod, StokAdi, Birim, SatisFiyati, KdvOrani FROM Stoklar WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND ISNULL(SatisaKapali, 0) = 0 AND StokID IN (" + idsStr + ")";
                }
                else if (!isVitrin && !isTumUrunler)
                {
                    sql = "SELECT TOP 250 StokID, StokKodu, Barkod, StokAdi, Birim, SatisFiyati, KdvOrani FROM Stoklar WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND ISNULL(SatisaKapali, 0) = 0 AND Kategori = @kat ORDER BY StokAdi ASC";
                    cmd.Parameters.AddWithValue("@kat", kat);
                }
                else
                {
                    sql = "SELECT TOP 250 StokID, StokKodu, Barkod, StokAdi, Birim, SatisFiyati, KdvOrani FROM Stoklar WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND ISNULL(SatisaKapali, 0) = 0 ORDER BY StokAdi ASC";
                }

                cmd.CommandText = sql;
                using var da = new SqlDataAdapter(cmd);
                var dt = new DataTable();
                da.Fill(dt);

                var rowDict = dt.Rows.Cast<DataRow>().ToDictionary(r => Convert.ToInt32(r["StokID"]));
                IEnumerable<DataRow> sortedRows;

                if (isVitrin && idListesi != null && idListesi.Count > 0)
                {
                    // Walking the ID list rather than the result keeps the configured order. IDs
                    // with no returned row, such as products now inactive or closed to sale, are
                    // skipped.
                    sortedRows = idListesi.Where(id => rowDict.ContainsKey(id)).Select(id => rowDict[id]);
                }
                else
                {
                    sortedRows = dt.Rows.Cast<DataRow>();
                }

                foreach (DataRow row in sortedRows)
                {
                    int sId = Convert.ToInt32(row["StokID"]);
                    string sKodu = row["StokKodu"]?.ToString() ?? "";
                    string bCode = row["Barkod"]?.ToString() ?? "";
                    string sAdi = row["StokAdi"]?.ToString() ?? "";
                    // A blank unit shows as "ADET"; otherwise the trimmed unit is used.
                    string birim = string.IsNullOrWhiteSpace(row["Birim"]?.ToString()) ? "ADET" : row["Birim"].ToString().Trim();
                    // A NULL price or VAT rate makes Convert.ToDecimal throw. The catch below then
                    // logs the error and the loop stops at that product.
                    decimal fiyat = Convert.ToDecimal(row["SatisFiyati"]);
                    decimal kdv = Convert.ToDecimal(row["KdvOrani"]);

                    string gosterilecekAd = sAdi;
                    // A non-blank custom label replaces the product name on the tile only. The
                    // tooltip and the basket line still use the stock name.
                    if (etiketSozlugu.TryGetValue(sId, out var ozelEtiket) && !string.IsNullOrWhiteSpace(ozelEtiket))
                    {
                        gosterilecekAd = ozelEtiket;
                    }

                    var tileItem = new TileItem
                    {
                        ItemSize = TileItemSize.Wide
                    };

                    tileItem.OptionsTableLayout.Columns.Add(new DevExpress.XtraEditors.TableLayout.TableColumnDefinition { Length = new DevExpress.XtraEditors.TableLayout.TableDefinitionLength(100, DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType.Star) });
                    // The three star rows split the tile height 48:22:30 between name, unit and
                    // price.
                    tileItem.OptionsTableLayout.Rows.Add(new DevExpress.XtraEditors.TableLayout.TableRowDefinition { Length = new DevExpress.XtraEditors.TableLayout.TableDefinitionLength(48, DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType.Star) });
                    tileItem.OptionsTableLayout.Rows.Add(new DevExpress.XtraEditors.TableLayout.TableRowDefinition { Length = new DevExpress.XtraEditors.TableLayout.TableDefinitionLength(22, DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType.Star) });
                    tileItem.OptionsTableLayout.Rows.Add(new DevExpress.XtraEditors.TableLayout.TableRowDefinition { Length = new DevExpress.XtraEditors.TableLayout.TableDefinitionLength(30, DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType.Star) });

                    var textElement = new TileItemElement
                    {
                        ColumnIndex = 0,
                        RowIndex = 0,
                        Text = KisaltUrunBlokMetni(gosterilecekAd, maksUrunMetni),
                        TextAlignment = TileItemContentAlignment.TopLeft,
                        MaxWidth = urunIciGenislik,
                        Height = urunIciFiyatYuksekligi
                    };
                    textElement.Appearance.Normal.Font = fontlar.Baslik;
                    textElement.Appearance.Normal.Options.UseFont = true;
                    textElement.Appearance.Normal.Options.UseTextOptions = true;
                    textElement.Appearance.Normal.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    textElement.Appearance.Normal.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                    var birimElement = new TileItemElement
                    {
                        ColumnIndex = 0,
                        RowIndex = 1,
                        Text = birim,
                        TextAlignment = TileItemContentAlignment.MiddleLeft,
                        MaxWidth = urunIciGenislik
                    };
                    birimElement.Appearance.Normal.Font = fontlar.Birim;
                    birimElement.Appearance.Normal.Options.UseFont = true;
                    birimElement.Appearance.Normal.Options.UseTextOptions = true;
                    birimElement.Appearance.Normal.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
                    birimElement.Appearance.Normal.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                    var priceElement = new TileItemElement
                    {
                        ColumnIndex = 0,
                        RowIndex = 2,
                        Text = $"{fiyat:N2} TL",
                        TextAlignment = TileItemContentAlignment.BottomRight,
                        MaxWidth = urunIciGenislik
                    };
                    priceElement.Appearance.Normal.Font = fontlar.Fiyat;
                    priceElement.Appearance.Normal.Options.UseFont = true;
                    priceElement.Appearance.Normal.Options.UseTextOptions = true;
                    priceElement.Appearance.Normal.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
                    priceElement.Appearance.Normal.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                    tileItem.Elements.Add(textElement);
                    tileItem.Elements.Add(birimElement);
                    tileItem.Elements.Add(priceElement);

                    var toolTip = new DevExpress.Utils.SuperToolTip();
                    toolTip.Items.AddTitle(sAdi);
                    string kodDesc = !string.IsNullOrWhiteSpace(bCode) ? "Barkod: " + bCode : "Kod: " + sKodu;
                    toolTip.Items.Add($"{kodDesc}  |  Birim: {birim}\nSatış Fiyatı: {fiyat:N2} TL");
                    tileItem.SuperTip = toolTip;

                    // The handler captures this row's locals, so each tile adds its own product.
                    // The quantity comes from the spinner, with 0 treated as 1, and is reset to 1
                    // after each click.
                    tileItem.ItemClick += (s, e) =>
                    {
                        decimal aktifMiktar = spnHizliMiktar.Value > 0 ? spnHizliMiktar.Value : 1;
                        SepeteUrunEkle(sId, bCode, sAdi, aktifMiktar, birim, fiyat, kdv);
                        spnHizliMiktar.Value = 1;
                    };

                    tileGroupHizli.Items.Add(tileItem);
                }
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "Hızlı Satış", "Hızlı ürünler yüklenemedi: " + ex.Message);
            }
            finally
            {
                // EndUpdate sits in finally so the tile control leaves update mode even when
                // loading throws.
                tileHizliUrunler.EndUpdate();
            }
        }

        private void HizliUrunAyarDialogAc()
        {
            using var frm = new frmHizliUrunSecimi();
            // Only a confirmed settings dialog reloads categories and switches to the showcase,
            // since the configured IDs may have changed.
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                KategorileriYukle();
                KategoriSec("Vitrin", true);
            }
            else
            {
                txtBarkod.Focus();
            }
        }

        /// <summary>
        /// On Enter, sends the typed code to the basket. A quantity can be prefixed with '*':
        /// "5*869..." adds 5, and "2,5*869..." adds 2.5 because the comma is turned into a dot and
        /// parsed invariantly.
        /// </summary>
        private void TxtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                string text = txtBarkod.Text.Trim();
                if (string.IsNullOrEmpty(text)) return;

                decimal miktar = spnHizliMiktar.Value > 0 ? spnHizliMiktar.Value : 1;
                string aranan = text;

                // Çoklu miktar barkod desteği (Örn: 5*1234567890123 -> 5 adet)
                if (text.Contains('*'))
                {
                    var parts = text.Split('*');
                    // If there is more than one '*' or the prefix does not parse, the whole text
                    // is searched as typed and the spinner quantity is used.
                    if (parts.Length == 2 && decimal.TryParse(parts[0].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out decimal parsedMiktar))
                    {
                        miktar = parsedMiktar;
                        aranan = parts[1].Trim();
                    }
                }

                BarkodVeyaUrunBulVeEkle(aranan, miktar);
                txtBarkod.Text = "";
                spnHizliMiktar.Value = 1;
                txtBarkod.Focus();
                e.Handled = true;
                // SuppressKeyPress keeps the Enter key from also producing a KeyPress on the text
                // box after it has been handled here.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Resolves a scanned barcode or stock code through StokDepoServisi and adds the product.
        /// If no match is found, the search dialog opens prefilled with the same text.
        /// </summary>
        private void BarkodVeyaUrunBulVeEkle(string aranan, decimal miktar)
        {
            try
            {
                var cozum = StokDepoServisi.BarkodVeyaKodCozumle(aranan, null, null, false);

                if (cozum.Bulundu)
                {
                    if (cozum.SatisaKapali)
                    {
                        XtraMessageBox.Show("'" + cozum.StokAdi + "' ürünü 'Satışa Kapalı' olarak işaretlendiği için hızlı satışta satılamaz!",
                            "Satışa Kapalı Ürün", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The resolved multiplier converts the typed quantity to the base unit, so 2
                    // of a code with multiplier 12 adds 24. A multiplier of 0 or less counts as 1.
                    decimal eklenecekMiktar = miktar * (cozum.Carpan > 0 ? cozum.Carpan : 1);
                    SepeteUrunEkle(cozum.StokID, cozum.OkutulanBarkod, cozum.StokAdi,
                        eklenecekMiktar, cozum.AnaBirim,
                        cozum.EfektifBirimSatisFiyati, cozum.KdvOrani);
                }
                else
                {
                    UrunAramaDialogAc(aranan);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Ürün arama hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the basket against the newly selected warehouse after a warehouse change and
        /// lists the lines whose quantity that warehouse cannot cover, so the cashier sees it before
        /// the sale's own stock check.
        /// </summary>
        private void SepettekiStoklariYenile()
        {
            // An empty or not-yet-created basket needs no check and shows nothing.
            if (_dtSepet == null || _dtSepet.Rows.Count == 0) return;
            var eksikler = new List<string>();
            // Lines are grouped by StokID so that several lines of one product are compared as one
            // total against the warehouse balance. The basket itself is never changed here.
            foreach (var grup in _dtSepet.Rows.Cast<DataRow>().GroupBy(r => Convert.ToInt32(r["StokID"])))
            {
                decimal sepettekiMiktar = grup.Sum(r => Convert.ToDecimal(r["Miktar"]));
                decimal mevcut = StokDepoServisi.StokBakiyeGetir(grup.Key, _seciliDepoId);
                if (mevcut < sepettekiMiktar)
                    eksikler.Add($"{grup.First()["StokAdi"]}: Mevcut {mevcut:N2} / Sepette {sepettekiMiktar:N2}");
            }
            if (eksikler.Count > 0)
                XtraMessageBox.Show("Seçilen depoda yeterli stok bulunmayan ürünler:\n\n" + string.Join("\n", eksikler),
                    "Depo Stok Durumu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Adds a product to the basket or merges it into an existing line with the same StokID;
        /// the unit is not compared. A merge adds the quantity, replaces the unit price with the
        /// new one and keeps the line's discount. For example, 2 × 10 at 10% plus 1 more at 12
        /// becomes 3 × 12 × 0.9 = 32.40.
        /// </summary>
        public void SepeteUrunEkle(int stokId, string barkod, string urunAdi, decimal miktar, string birim, decimal birimFiyat, decimal kdvOrani)
        {
            foreach (DataRow row in _dtSepet.Rows)
            {
                if (Convert.ToInt32(row["StokID"]) == stokId)
                {
                    decimal yeniMiktar = Convert.ToDecimal(row["Miktar"]) + miktar;
                    row["Miktar"] = yeniMiktar;
                    row["BirimFiyat"] = birimFiyat;

                    decimal iskontoOrani = Convert.ToDecimal(row["IskontoOrani"]);
                    decimal toplam = yeniMiktar * birimFiyat * (1 - (iskontoOrani / 100m));
                    row["ToplamTutar"] = Math.Round(toplam, 2);
                    HesaplaGenelToplam();
                    txtBarkod.Focus();
                    // Returning after the first match means only the first line for a StokID is
                    // ever merged into.
                    return;
                }
            }

            DataRow newRow = _dtSepet.NewRow();
            // The sequence number is the row count plus one; YenidenNumaralandir restores a
            // gapless 1..n order when rows are removed.
            newRow["Sira"] = _dtSepet.Rows.Count + 1;
            newRow["StokID"] = stokId;
            newRow["Barkod"] = barkod;
            newRow["StokAdi"] = urunAdi;
            newRow["Miktar"] = miktar;
            newRow["Birim"] = birim;
            newRow["BirimFiyat"] = birimFiyat;
            newRow["IskontoOrani"] = 0m;
            newRow["KdvOrani"] = kdvOrani;
            // New lines start with no discount, so the total is simply quantity × price rounded to
            // 2 decimals.
            newRow["ToplamTutar"] = Math.Round(miktar * birimFiyat, 2);
            _dtSepet.Rows.Add(newRow);
            HesaplaGenelToplam();
            // MoveLast selects the appended row so the newest item is visible and focused in the
            // grid.
            gvSepet.MoveLast();
            txtBarkod.Focus();
        }

        private void YenidenNumaralandir()
        {
            // Sira is rewritten as 1..n in the table's current row order.
            for (int i = 0; i < _dtSepet.Rows.Count; i++)
            {
                _dtSepet.Rows[i]["Sira"] = i + 1;
            }
        }
    }
}
