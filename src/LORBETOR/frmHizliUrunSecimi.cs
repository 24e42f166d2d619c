/*
 * Lets the user choose which active, sellable stock items become quick-sale buttons, set their
 * order and give each one a custom button label. Two DataTables back the grids: _dtMevcut feeds
 * the left candidate list and _dtSecilen the right selected list, and the transfer handlers move
 * rows between them by copying values and removing the source row. On Load, VerileriYukle fills
 * both tables from the database and the saved settings in SistemParametreleri.Guncel. The reorder
 * and rename handlers edit _dtSecilen in place, and btnKaydet_Click writes its row order and
 * labels back. Grid layouts, form bounds and the splitter position are restored when the form
 * opens and stored again on closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace LORBETOR._4
{
    public partial class frmHizliUrunSecimi : XtraForm
    {
        /// <summary>
        /// Left grid source: stock rows that are not currently quick-sale items; its DefaultView
        /// carries the search filter applied by FiltreleMevcut.
        /// </summary>
        private DataTable _dtMevcut = new DataTable();
        /// <summary>
        /// Right grid source; the row order of this table is the button order that btnKaydet_Click
        /// saves, and SiraNo mirrors that order.
        /// </summary>
        private DataTable _dtSecilen = new DataTable();

        /// <summary>
        /// The tables are created and bound and the columns built before the saved grid layouts are
        /// restored; the rows themselves are only loaded later, in the Load handler.
        /// </summary>
        public frmHizliUrunSecimi()
        {
            InitializeComponent();
            TablolariHazirla();
            GridKolonlariniYapilandir();
            GridLayoutHelper.RestoreLayout(gvMevcut, this.Name, "gvMevcut");
            GridLayoutHelper.RestoreLayout(gvSecilen, this.Name, "gvSecilen");

            this.Load += (s, e) =>
            {
                GridLayoutHelper.RestoreFormBounds(this);
                VerileriYukle();
            };
            // Restores the saved splitter only when it is at least 240 and the form is wider than
            // 600, clamping it so the right pane keeps 260 pixels. Example: width 1020 gives an
            // upper bound of 760, so a saved 300 stays 300 and a saved 900 becomes 760. Any error
            // leaves the designer position of 490.
            this.Shown += (s, e) =>
            {
                try
                {
                    var par = SistemParametreleri.Guncel;
                    int savedSplitter = par.VitrinSecimSplitterKonum;
                    if (savedSplitter >= 240)
                    {
                        if (this.ClientSize.Width > 600)
                            splitContainer.SplitterPosition = Math.Min(Math.Max(savedSplitter, 240), Math.Max(240, this.ClientSize.Width - 260));
                    }
                }
                catch { }
            };
            // Stores grid layouts and bounds, then the splitter only if the form is wider than 600
            // and the splitter is at least 220. A value from 220 to 239 is stored but skipped by
            // the Shown handler, which needs 240. Errors are swallowed so closing is never
            // blocked.
            this.FormClosing += (s, e) =>
            {
                try
                {
                    GridLayoutHelper.SaveLayout(gvMevcut, this.Name, "gvMevcut");
                    GridLayoutHelper.SaveLayout(gvSecilen, this.Name, "gvSecilen");
                    GridLayoutHelper.SaveFormBounds(this);
                    if (this.ClientSize.Width > 600 && splitContainer.SplitterPosition >= 220)
                    {
                        var sp = SistemParametreleri.Guncel;
                        sp.VitrinSecimSplitterKonum = splitContainer.SplitterPosition;
                        SistemParametreleri.KaydetSessiz(sp);
                    }
                }
                catch { }
            };
            // Every keystroke reapplies the filter to the left list.
            txtArama.TextChanged += (s, e) => FiltreleMevcut();
        }

        /// <summary>
        /// Rows.Add is called elsewhere with positional value arrays, so the handlers in this form
        /// depend on the column order defined here.
        /// </summary>
        private void TablolariHazirla()
        {
            // 1. Mevcut (Bekleyen) Ürünler Tablosu
            _dtMevcut = new DataTable();
            _dtMevcut.Columns.Add("StokID", typeof(int));
            _dtMevcut.Columns.Add("StokKodu", typeof(string));
            _dtMevcut.Columns.Add("Barkod", typeof(string));
            _dtMevcut.Columns.Add("StokAdi", typeof(string));
            _dtMevcut.Columns.Add("Birim", typeof(string));
            _dtMevcut.Columns.Add("SatisFiyati", typeof(decimal));

            // 2. Seçilen (Hızlı Satış) Ürünler Tablosu
            _dtSecilen = new DataTable();
            _dtSecilen.Columns.Add("StokID", typeof(int));
            _dtSecilen.Columns.Add("SiraNo", typeof(int)); // Dinamik Sıra Numarası
            _dtSecilen.Columns.Add("ButonMetni", typeof(string)); // Özel Kısa Buton İsmi
            _dtSecilen.Columns.Add("StokAdi", typeof(string));    // Orijinal Stok Adı
            _dtSecilen.Columns.Add("Birim", typeof(string));
            _dtSecilen.Columns.Add("SatisFiyati", typeof(decimal));
            _dtSecilen.Columns.Add("Barkod", typeof(string));
            _dtSecilen.Columns.Add("StokKodu", typeof(string));

            gcMevcut.DataSource = _dtMevcut;
            gcSecilen.DataSource = _dtSecilen;
        }

        /// <summary>
        /// Only ButonMetni is editable in the right grid. StokID, StokKodu and Barkod are added as
        /// hidden columns so they stay available to layouts without being shown. Prices display
        /// with two decimals ("N2").
        /// </summary>
        private void GridKolonlariniYapilandir()
        {
            // Sol Liste Kolonları
            gvMevcut.Columns.Clear();
            var colMevcutKodu = gvMevcut.Columns.AddField("StokKodu"); colMevcutKodu.Caption = "Stok Kodu"; colMevcutKodu.Visible = true; colMevcutKodu.Width = 90;
            var colMevcutBarkod = gvMevcut.Columns.AddField("Barkod"); colMevcutBarkod.Caption = "Barkod"; colMevcutBarkod.Visible = true; colMevcutBarkod.Width = 95;
            var colMevcutAdi = gvMevcut.Columns.AddField("StokAdi"); colMevcutAdi.Caption = "Stok / Ürün Adı"; colMevcutAdi.Visible = true; colMevcutAdi.Width = 170;
            var colMevcutBirim = gvMevcut.Columns.AddField("Birim"); colMevcutBirim.Caption = "Birim"; colMevcutBirim.Visible = true; colMevcutBirim.Width = 50;
            var colMevcutFiyat = gvMevcut.Columns.AddField("SatisFiyati"); colMevcutFiyat.Caption = "Fiyat (₺)"; colMevcutFiyat.Visible = true; colMevcutFiyat.Width = 75; colMevcutFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; colMevcutFiyat.DisplayFormat.FormatString = "N2";

            var colMevcutID = gvMevcut.Columns.AddField("StokID"); colMevcutID.Visible = false;

            // Sağ Liste Kolonları
            gvSecilen.Columns.Clear();

            // SiraNo is read-only because SiraNumaralariniYenile rewrites it after every change.
            var colSiraNo = gvSecilen.Columns.AddField("SiraNo"); colSiraNo.Caption = "Sıra"; colSiraNo.Visible = true; colSiraNo.Width = 45; colSiraNo.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center; colSiraNo.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center; colSiraNo.OptionsColumn.AllowEdit = false;
            var colButonMetni = gvSecilen.Columns.AddField("ButonMetni"); colButonMetni.Caption = "Buton Üzerindeki Ad (Düzenlenebilir)"; colButonMetni.Visible = true; colButonMetni.Width = 180; colButonMetni.AppearanceCell.Font = new Font("Segoe UI", 9.0f, FontStyle.Bold); colButonMetni.OptionsColumn.AllowEdit = true;
            var colSecilenAdi = gvSecilen.Columns.AddField("StokAdi"); colSecilenAdi.Caption = "Orijinal Stok Adı"; colSecilenAdi.Visible = true; colSecilenAdi.Width = 140; colSecilenAdi.OptionsColumn.AllowEdit = false;
            var colSecilenFiyat = gvSecilen.Columns.AddField("SatisFiyati"); colSecilenFiyat.Caption = "Fiyat (₺)"; colSecilenFiyat.Visible = true; colSecilenFiyat.Width = 70; colSecilenFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; colSecilenFiyat.DisplayFormat.FormatString = "N2"; colSecilenFiyat.OptionsColumn.AllowEdit = false;
            var colSecilenBirim = gvSecilen.Columns.AddField("Birim"); colSecilenBirim.Caption = "Birim"; colSecilenBirim.Visible = true; colSecilenBirim.Width = 50; colSecilenBirim.OptionsColumn.AllowEdit = false;

            var colSecilenID = gvSecilen.Columns.AddField("StokID"); colSecilenID.Visible = false;
            var colSecilenKodu = gvSecilen.Columns.AddField("StokKodu"); colSecilenKodu.Visible = false;
            var colSecilenBarkod = gvSecilen.Columns.AddField("Barkod"); colSecilenBarkod.Visible = false;
        }

        /// <summary>
        /// Loads active stock items that are not variant parents and are not closed to sale,
        /// ordered by name. It first builds the right list in the saved ID order, then puts every
        /// other item on the left. Saved IDs that the query does not return are skipped, so the
        /// next save drops them.
        /// </summary>
        private void VerileriYukle()
        {
            try
            {
                var par = SistemParametreleri.Guncel;
                var mevcutHizliIds = par.HizliUrunIDleri ?? new List<int>();
                var mevcutHizliEtiketler = par.HizliUrunEtiketleri ?? new Dictionary<int, string>();

                _dtMevcut.Rows.Clear();
                _dtSecilen.Rows.Clear();

                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (var adapter = new System.Data.SqlClient.SqlDataAdapter(
                        "SELECT StokID, StokKodu, Barkod, StokAdi, Birim, SatisFiyati FROM Stoklar " +
                        "WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND ISNULL(SatisaKapali, 0) = 0 " +
                        "ORDER BY StokAdi ASC", conn))
                    {
                        DataTable dtTum = new DataTable();
                        adapter.Fill(dtTum);

                        // ToDictionary throws if two rows share a StokID; that exception ends up
                        // in the catch below as a load error.
                        Dictionary<int, DataRow> stokDict = dtTum.Rows.Cast<DataRow>().ToDictionary(r => Convert.ToInt32(r["StokID"]), r => r);

                        // Incremented only for IDs that were found, so numbering has no gaps.
                        // Example: saved IDs [7, 3, 9] with 3 missing gives SiraNo 1 for 7 and 2
                        // for 9.
                        int siraNo = 1;
                        foreach (int id in mevcutHizliIds)
                        {
                            if (stokDict.TryGetValue(id, out DataRow r))
                            {
                                string orijinalAd = r["StokAdi"]?.ToString() ?? "";
                                // A saved label is used only when it is non-blank; otherwise the
                                // button shows the stock name. Example: labels {7: "Çay"} gives
                                // "Çay" for 7 and the plain name for 9.
                                string butonMetni = mevcutHizliEtiketler.TryGetValue(id, out string custom) && !string.IsNullOrWhiteSpace(custom) ? custom : orijinalAd;

                                _dtSecilen.Rows.Add(id, siraNo++, butonMetni, orijinalAd, r["Birim"], r["SatisFiyati"], r["Barkod"], r["StokKodu"]);
                            }
                        }

                        // Saved IDs are excluded from the left list, so a found item never appears
                        // on both sides after loading.
                        HashSet<int> idSet = new HashSet<int>(mevcutHizliIds);
                        foreach (DataRow r in dtTum.Rows)
                        {
                            int id = Convert.ToInt32(r["StokID"]);
                            if (!idSet.Contains(id))
                            {
                                _dtMevcut.Rows.Add(id, r["StokKodu"], r["Barkod"], r["StokAdi"], r["Birim"], r["SatisFiyati"]);
                            }
                        }

                        GuncelleBilgi();
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Ürünler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Escapes LIKE wildcards first, then doubles single quotes for the filter literal.
        /// Example: typing 50%' produces 50[%]'' inside the pattern. A blank search clears the
        /// filter. A filter error is swallowed, leaving the previous filter in place.
        /// </summary>
        private void FiltreleMevcut()
        {
            try
            {
                string txt = LikeKacir(txtArama.Text.Trim()).Replace("'", "''");
                if (string.IsNullOrEmpty(txt))
                {
                    _dtMevcut.DefaultView.RowFilter = string.Empty;
                }
                else
                {
                    _dtMevcut.DefaultView.RowFilter = $"StokAdi LIKE '%{txt}%' OR Barkod LIKE '%{txt}%' OR StokKodu LIKE '%{txt}%'";
                }
            }
            catch { }
        }

        /// <summary>
        /// Wraps [, ], * and % in brackets so the DataColumn expression matches them literally.
        /// Example: "a*b" becomes "a[*]b".
        /// </summary>
        private static string LikeKacir(string deger)
        {
            var sb = new System.Text.StringBuilder(deger.Length);
            foreach (char ch in deger)
            {
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
                    sb.Append('[').Append(ch).Append(']');
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Called after every bulk change so that both the count label and the SiraNo values match
        /// the current rows.
        /// </summary>
        private void GuncelleBilgi()
        {
            lblSeciliBilgi.Text = $"Seçilen Hızlı Satış Buton Sayısı: {_dtSecilen.Rows.Count} adet";
            SiraNumaralariniYenile();
        }

        /// <summary>
        /// SiraNo equals the row's position in _dtSecilen.Rows plus one.
        /// </summary>
        private void SiraNumaralariniYenile()
        {
            for (int i = 0; i < _dtSecilen.Rows.Count; i++)
            {
                _dtSecilen.Rows[i]["SiraNo"] = i + 1;
            }
        }

        /// <summary>
        /// Uses the checkbox selection and falls back to the focused row when nothing is checked.
        /// Added items take their stock name as the label and are appended at the end of the button
        /// order.
        /// </summary>
        private void btnEkle_Click(object sender, EventArgs e)
        {
            gvMevcut.PostEditor();
            int[] secilenSatirlar = gvMevcut.GetSelectedRows();
            if (secilenSatirlar == null || secilenSatirlar.Length == 0)
            {
                int focused = gvMevcut.FocusedRowHandle;
                if (focused >= 0) secilenSatirlar = new int[] { focused };
                else return;
            }

            // DataRows are collected before any removal, because removing rows from _dtMevcut
            // shifts the grid's row handles.
            List<DataRow> eklenecekler = new List<DataRow>();
            foreach (int row in secilenSatirlar)
            {
                // Negative handles are not data rows and are skipped.
                if (row >= 0 && gvMevcut.GetRow(row) is DataRowView drv)
                    eklenecekler.Add(drv.Row);
            }

            foreach (var r in eklenecekler)
            {
                int id = Convert.ToInt32(r["StokID"]);
                string orijinalAd = r["StokAdi"]?.ToString() ?? "";
                
                _dtSecilen.Rows.Add(id, _dtSecilen.Rows.Count + 1, orijinalAd, orijinalAd, r["Birim"], r["SatisFiyati"], r["Barkod"], r["StokKodu"]);
                _dtMevcut.Rows.Remove(r);
            }

            gvMevcut.ClearSelection();
            GuncelleBilgi();
        }

        /// <summary>
        /// Moves only the rows visible through DefaultView, so an active search moves just the
        /// matching items. The rows are collected first because removing them changes the view
        /// while it is being read.
        /// </summary>
        private void btnTumunuEkle_Click(object sender, EventArgs e)
        {
            var filtreliListe = _dtMevcut.DefaultView;
            List<DataRow> eklenecekler = new List<DataRow>();
            for (int i = 0; i < filtreliListe.Count; i++)
            {
                eklenecekler.Add(filtreliListe[i].Row);
            }

            foreach (var r in eklenecekler)
            {
                int id = Convert.ToInt32(r["StokID"]);
                string orijinalAd = r["StokAdi"]?.ToString() ?? "";
                
                _dtSecilen.Rows.Add(id, _dtSecilen.Rows.Count + 1, orijinalAd, orijinalAd, r["Birim"], r["SatisFiyati"], r["Barkod"], r["StokKodu"]);
                _dtMevcut.Rows.Remove(r);
            }
            gvMevcut.ClearSelection();
            GuncelleBilgi();
        }

        /// <summary>
        /// Mirror of btnEkle_Click. Removed items are appended to the end of _dtMevcut, and their
        /// custom label is discarded. The remaining buttons are then renumbered.
        /// </summary>
        private void btnCikar_Click(object sender, EventArgs e)
        {
            gvSecilen.PostEditor();
            int[] secilenSatirlar = gvSecilen.GetSelectedRows();
            if (secilenSatirlar == null || secilenSatirlar.Length == 0)
            {
                int focused = gvSecilen.FocusedRowHandle;
                if (focused >= 0) secilenSatirlar = new int[] { focused };
                else return;
            }

            List<DataRow> cikarilacaklar = new List<DataRow>();
            foreach (int row in secilenSatirlar)
            {
                if (row >= 0 && gvSecilen.GetRow(row) is DataRowView drv)
                    cikarilacaklar.Add(drv.Row);
            }

            foreach (var r in cikarilacaklar)
            {
                int id = Convert.ToInt32(r["StokID"]);
                _dtMevcut.Rows.Add(id, r["StokKodu"], r["Barkod"], r["StokAdi"], r["Birim"], r["SatisFiyati"]);
                _dtSecilen.Rows.Remove(r);
            }

            gvSecilen.ClearSelection();
            GuncelleBilgi();
        }

        /// <summary>
        /// Moves every selected item back regardless of checkbox state or focus; all custom labels
        /// are lost.
        /// </summary>
        private void btnTumunuCikar_Click(object sender, EventArgs e)
        {
            var tumListe = _dtSecilen.Rows.Cast<DataRow>().ToList();
            foreach (var r in tumListe)
            {
                _dtMevcut.Rows.Add(r["StokID"], r["StokKodu"], r["Barkod"], r["StokAdi"], r["Birim"], r["SatisFiyati"]);
            }
            _dtSecilen.Rows.Clear();
            GuncelleBilgi();
        }

        private void gvMevcut_DoubleClick(object sender, EventArgs e) { btnEkle_Click(sender, e); }
        /// <summary>
        /// A double-click on the ButonMetni column is left to in-place editing; on any other column
        /// it removes the row.
        /// </summary>
        private void gvSecilen_DoubleClick(object sender, EventArgs e) 
        {
            if (gvSecilen.FocusedColumn != null && gvSecilen.FocusedColumn.FieldName == "ButonMetni")
                return;

            btnCikar_Click(sender, e); 
        }

        /// <summary>
        /// DataTable has no move operation, so the row is copied through ItemArray, removed, and
        /// the copy is inserted one position higher. PostEditor runs first so that a label still
        /// being typed is copied too. Example: A,B,C with B focused becomes B,A,C, renumbered
        /// 1,2,3, with focus on handle 0. Handle 0 or a negative handle returns early.
        /// </summary>
        private void btnYukari_Click(object sender, EventArgs e)
        {
            int rowIndex = gvSecilen.FocusedRowHandle;
            if (rowIndex <= 0) return;
            gvSecilen.PostEditor();
            int dataIndex = gvSecilen.GetDataSourceRowIndex(rowIndex);
            
            if (dataIndex <= 0) return;
            
            DataRow currentRow = _dtSecilen.Rows[dataIndex];
            DataRow newRow = _dtSecilen.NewRow();
            newRow.ItemArray = currentRow.ItemArray;
            
            _dtSecilen.Rows.RemoveAt(dataIndex);
            _dtSecilen.Rows.InsertAt(newRow, dataIndex - 1);
            
            SiraNumaralariniYenile();
            gvSecilen.FocusedRowHandle = rowIndex - 1;
        }

        /// <summary>
        /// Same copy, remove and insert sequence, one position lower. The last row returns early.
        /// Example: A,B,C with B focused becomes A,C,B and focus moves to handle 2.
        /// </summary>
        private void btnAsagi_Click(object sender, EventArgs e)
        {
            int rowIndex = gvSecilen.FocusedRowHandle;
            if (rowIndex < 0 || rowIndex >= gvSecilen.RowCount - 1) return;
            gvSecilen.PostEditor();
            int dataIndex = gvSecilen.GetDataSourceRowIndex(rowIndex);
            
            if (dataIndex < 0 || dataIndex >= _dtSecilen.Rows.Count - 1) return;
            
            DataRow currentRow = _dtSecilen.Rows[dataIndex];
            DataRow newRow = _dtSecilen.NewRow();
            newRow.ItemArray = currentRow.ItemArray;
            
            _dtSecilen.Rows.RemoveAt(dataIndex);
            _dtSecilen.Rows.InsertAt(newRow, dataIndex + 1);
            
            SiraNumaralariniYenile();
            gvSecilen.FocusedRowHandle = rowIndex + 1;
        }

        /// <summary>
        /// Prompts with the current label. A blank result, including a cancelled prompt, leaves the
        /// label unchanged; any other result is trimmed before it is stored.
        /// </summary>
        private void btnAdDegistir_Click(object sender, EventArgs e)
        {
            int rowIndex = gvSecilen.FocusedRowHandle;
            if (rowIndex < 0)
            {
                XtraMessageBox.Show("Lütfen adını değiştirmek istediğiniz butonu seçin.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (gvSecilen.GetRow(rowIndex) is DataRowView drv)
            {
                string mevcutAd = drv["ButonMetni"]?.ToString() ?? drv["StokAdi"]?.ToString() ?? "";
                
                string yeniAd = XtraInputBox.Show(
                    "Hızlı Satış ekranındaki buton üzerinde yazmasını istediğiniz kısa / özel metni girin:", 
                    "Buton Adını Değiştir", 
                    mevcutAd);

                if (!string.IsNullOrWhiteSpace(yeniAd))
                {
                    drv["ButonMetni"] = yeniAd.Trim();
                    gvSecilen.UpdateCurrentRow();
                }
            }
        }

        /// <summary>
        /// Resets the label to the stock name; on save a label equal to the name is not stored as a
        /// custom label.
        /// </summary>
        private void btnVarsayilanAd_Click(object sender, EventArgs e)
        {
            int rowIndex = gvSecilen.FocusedRowHandle;
            if (rowIndex < 0) return;

            if (gvSecilen.GetRow(rowIndex) is DataRowView drv)
            {
                drv["ButonMetni"] = drv["StokAdi"];
                gvSecilen.UpdateCurrentRow();
            }
        }

        /// <summary>
        /// PostEditor and UpdateCurrentRow commit an in-grid edit that is still in progress, so
        /// typed text is saved. IDs are saved in table row order.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                gvSecilen.PostEditor();
                gvSecilen.UpdateCurrentRow();

                List<int> yeniHizliIDleri = new List<int>();
                Dictionary<int, string> yeniHizliEtiketler = new Dictionary<int, string>();

                foreach (DataRow r in _dtSecilen.Rows)
                {
                    int id = Convert.ToInt32(r["StokID"]);
                    yeniHizliIDleri.Add(id);

                    string butonMetni = r["ButonMetni"]?.ToString()?.Trim() ?? "";
                    string orijinalAd = r["StokAdi"]?.ToString()?.Trim() ?? "";

                    // Only labels that differ from the trimmed stock name are stored. Example: for
                    // StokAdi "Su 0,5L", the label "Su" is saved as {id: "Su"}, while "Su 0,5L"
                    // adds no entry and loading falls back to the name.
                    if (!string.IsNullOrEmpty(butonMetni) && !string.Equals(butonMetni, orijinalAd, StringComparison.Ordinal))
                    {
                        yeniHizliEtiketler[id] = butonMetni;
                    }
                }

                var par = SistemParametreleri.Guncel;
                par.HizliUrunIDleri = yeniHizliIDleri;
                par.HizliUrunEtiketleri = yeniHizliEtiketler;
                // If saving throws, the catch shows the error and the form stays open with its
                // edits intact.
                SistemParametreleri.Kaydet(par);

                XtraMessageBox.Show(
                    $"Hızlı satış butonları başarıyla kaydedildi ({yeniHizliIDleri.Count} adet ürün yapılandırıldı).\n\nBelirlediğiniz sıra ve buton isimleri Hızlı Satış ekranında anında geçerli olacaktır.", 
                    "Kaydedildi", MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex) { XtraMessageBox.Show("Kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Closes without writing any selections; the FormClosing handler still stores the layouts
        /// and bounds.
        /// </summary>
        private void btnIptal_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
