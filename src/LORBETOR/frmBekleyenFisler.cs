/*
 * Shows a modal dialog that lists the parked quick-sale receipts handed in by the caller and lets
 * the user recall one, delete one, or choose to park the current basket as well. The constructor
 * stores the list, builds the panels, buttons and grid in InitializeForm, and then VerileriDoldur
 * turns each receipt into a DataTable row whose hidden Index column records its position in that
 * list. Recalling and deleting both read Index from the focused grid row. Deleting removes the
 * item from the caller's own list object and rebuilds the table. The caller reads the outcome from
 * DialogResult together with SecilenFis or MevcutSepetiBekletSecildi.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public class frmBekleyenFisler : XtraForm
    {
        /// <summary>
        /// Held by reference, so RemoveAt in SeciliFisiSil also shrinks the list the caller passed
        /// in; a null argument is replaced by an empty list, so Count is always safe to read.
        /// </summary>
        private readonly List<frmHizliSatis.BekleyenFisModel> _bekleyenler;
        /// <summary>
        /// Decides whether the park-current-basket button is shown and, through that, where the
        /// delete button sits.
        /// </summary>
        private readonly bool _sepetDolu;
        private DevExpress.XtraGrid.GridControl gc;
        private DevExpress.XtraGrid.Views.Grid.GridView gv;
        /// <summary>
        /// Replaced by a new table on every VerileriDoldur call rather than edited in place.
        /// </summary>
        private DataTable dt;
        private SimpleButton btnSec;
        private SimpleButton btnMevcutBeklet;
        private SimpleButton btnSil;
        private SimpleButton btnKapat;
        private LabelControl lblBilgi;
        private LabelControl lblSayi;

        /// <summary>
        /// Stays null unless FisiSecVeKapat finds a valid focused row, so an OK result with a null
        /// value means the park-basket button was used instead.
        /// </summary>
        public frmHizliSatis.BekleyenFisModel SecilenFis { get; private set; }
        /// <summary>
        /// Set only by the park-basket button, which closes with OK but leaves SecilenFis null; the
        /// caller must check this flag to tell the two OK outcomes apart.
        /// </summary>
        public bool MevcutSepetiBekletSecildi { get; private set; }

        public frmBekleyenFisler(List<frmHizliSatis.BekleyenFisModel> bekleyenler, bool sepetDolu)
        {
            _bekleyenler = bekleyenler ?? new List<frmHizliSatis.BekleyenFisModel>();
            _sepetDolu = sepetDolu;
            // Must run before VerileriDoldur, which binds data to gc and styles gv's columns, both
            // created here.
            InitializeForm();
            VerileriDoldur();
        }

        private void InitializeForm()
        {
            this.Text = "Bekleyen Hızlı Satış Fişleri";
            this.Size = new Size(950, 520);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Lets the form's KeyDown handler see Enter, Delete and Escape before the focused grid
            // consumes them.
            this.KeyPreview = true;

            // Üst Bilgi Paneli
            var pnlTop = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 65,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
            };
            pnlTop.Appearance.BackColor = Color.FromArgb(241, 245, 249);
            pnlTop.Appearance.Options.UseBackColor = true;

            var lblTitle = new LabelControl
            {
                Text = "BEKLEYEN SATIŞ FİŞLERİ",
                Location = new Point(18, 12),
                Font = new Font("Tahoma", 12F, FontStyle.Bold),
                ForeColor = Color.FromArgb(15, 23, 42)
            };
            pnlTop.Controls.Add(lblTitle);

            lblBilgi = new LabelControl
            {
                Text = "Sepete yüklemek istediğiniz fişe çift tıklayabilir veya 'Fişi Çağır' butonunu kullanabilirsiniz.",
                Location = new Point(19, 38),
                Font = new Font("Tahoma", 8.5F, FontStyle.Regular),
                ForeColor = Color.FromArgb(100, 116, 139)
            };
            pnlTop.Controls.Add(lblBilgi);

            lblSayi = new LabelControl
            {
                Text = $"{_bekleyenler.Count} Fiş Bekliyor",
                Font = new Font("Tahoma", 10F, FontStyle.Bold),
                ForeColor = Color.FromArgb(2, 132, 199),
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            // The panel has not been docked or sized yet, so this first position is provisional;
            // the Resize handler below moves the label 150 pixels in from the real client width
            // once layout runs.
            lblSayi.Location = new Point(pnlTop.Width - 140, 20);
            pnlTop.Resize += (s, e) => { lblSayi.Location = new Point(pnlTop.ClientSize.Width - 150, 20); };
            pnlTop.Controls.Add(lblSayi);

            // Alt Buton Paneli
            var pnlBottom = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 60,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
            };
            pnlBottom.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            pnlBottom.Appearance.Options.UseBackColor = true;

            btnSec = new SimpleButton
            {
                Text = "Fişi Çağır (Sepete Yükle) [Enter]",
                Size = new Size(240, 42),
                Location = new Point(16, 9),
                Font = new Font("Tahoma", 9.5F, FontStyle.Bold)
            };
            btnSec.Appearance.BackColor = Color.FromArgb(22, 163, 74);
            btnSec.Appearance.ForeColor = Color.White;
            btnSec.Appearance.Options.UseBackColor = true;
            btnSec.Appearance.Options.UseForeColor = true;
            btnSec.Click += (s, e) => FisiSecVeKapat();
            pnlBottom.Controls.Add(btnSec);

            btnMevcutBeklet = new SimpleButton
            {
                Text = "Mevcut Sepeti de Beklet",
                Size = new Size(190, 42),
                Location = new Point(265, 9),
                Font = new Font("Tahoma", 9F, FontStyle.Bold),
                Visible = _sepetDolu
            };
            btnMevcutBeklet.Appearance.BackColor = Color.FromArgb(217, 119, 6);
            btnMevcutBeklet.Appearance.ForeColor = Color.White;
            btnMevcutBeklet.Appearance.Options.UseBackColor = true;
            btnMevcutBeklet.Appearance.Options.UseForeColor = true;
            // Closes with OK without choosing a receipt; only the flag tells the caller what was
            // asked for.
            btnMevcutBeklet.Click += (s, e) =>
            {
                MevcutSepetiBekletSecildi = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
            pnlBottom.Controls.Add(btnMevcutBeklet);

            btnSil = new SimpleButton
            {
                Text = "Seçili Fişi Sil [Del]",
                Size = new Size(160, 42),
                Location = new Point(_sepetDolu ? 465 : 265, 9),
                Font = new Font("Tahoma", 9F, FontStyle.Bold)
            };
            btnSil.Appearance.BackColor = Color.FromArgb(220, 38, 38);
            btnSil.Appearance.ForeColor = Color.White;
            btnSil.Appearance.Options.UseBackColor = true;
            btnSil.Appearance.Options.UseForeColor = true;
            btnSil.Click += (s, e) => SeciliFisiSil();
            pnlBottom.Controls.Add(btnSil);

            btnKapat = new SimpleButton
            {
                Text = "Kapat [Esc]",
                Size = new Size(120, 42),
                Font = new Font("Tahoma", 9F, FontStyle.Regular),
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            btnKapat.Location = new Point(pnlBottom.Width - 136, 9);
            // Keeps the close button pinned 136 pixels from the panel's right edge after docking
            // resizes the panel.
            pnlBottom.Resize += (s, e) => { btnKapat.Location = new Point(pnlBottom.ClientSize.Width - 136, 9); };
            btnKapat.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            pnlBottom.Controls.Add(btnKapat);

            // Grid Control
            gc = new DevExpress.XtraGrid.GridControl
            {
                Dock = DockStyle.Fill
            };

            gv = new DevExpress.XtraGrid.Views.Grid.GridView(gc);
            gc.MainView = gv;
            gv.OptionsBehavior.Editable = false;
            gv.OptionsSelection.EnableAppearanceFocusedRow = true;
            gv.OptionsView.ShowGroupPanel = false;
            gv.OptionsView.ShowIndicator = false;
            gv.RowHeight = 36;
            gv.Appearance.Row.Font = new Font("Tahoma", 9.5F);
            gv.Appearance.HeaderPanel.Font = new Font("Tahoma", 9F, FontStyle.Bold);

            // Double-clicking a column header also lands here; only a double-click on a data row
            // cell picks the focused receipt.
            gv.DoubleClick += (s, e) =>
            {
                // Control.MousePosition is in screen coordinates, so it is turned into grid client
                // coordinates before the hit test.
                var hi = gv.CalcHitInfo(gc.PointToClient(Control.MousePosition));
                if (hi.InRowCell) FisiSecVeKapat();
            };

            // KeyDown handler
            this.KeyDown += (s, e) =>
            {
                // Enter, Delete and Escape mirror the three buttons; with no focused row, the
                // Enter and Delete paths return without doing anything.
                if (e.KeyCode == Keys.Enter)
                {
                    FisiSecVeKapat();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    SeciliFisiSil();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    e.Handled = true;
                }
            };

            // WinForms docks controls in reverse order of addition, so the two panels claim the
            // top and bottom edges first and the Fill grid takes whatever space is left.
            this.Controls.Add(gc);
            this.Controls.Add(pnlBottom);
            this.Controls.Add(pnlTop);
        }

        private void VerileriDoldur()
        {
            dt = new DataTable();
            // Index holds the receipt's position in _bekleyenler at build time, which lets a row
            // map back to its receipt even after the grid is sorted.
            dt.Columns.Add("Index", typeof(int));
            dt.Columns.Add("SiraNo", typeof(string));
            dt.Columns.Add("FisNo", typeof(string));
            dt.Columns.Add("Tarih", typeof(DateTime));
            dt.Columns.Add("Musteri", typeof(string));
            dt.Columns.Add("KalemSayisi", typeof(int));
            dt.Columns.Add("ToplamAdet", typeof(decimal));
            dt.Columns.Add("ToplamTutar", typeof(decimal));
            dt.Columns.Add("UrunOzeti", typeof(string));

            // One grid row per receipt, with SiraNo as a 1-based label, for example position 0
            // shown as "#1".
            for (int i = 0; i < _bekleyenler.Count; i++)
            {
                var b = _bekleyenler[i];
                decimal toplamAdet = 0;
                var urunIsimleri = new List<string>();

                if (b.Sepet != null)
                {
                    foreach (DataRow row in b.Sepet.Rows)
                    {
                        decimal miktar = 0;
                        // A missing, DBNull or unparsable quantity leaves miktar at 0, because
                        // TryParse sets its out value to zero on failure; parsing uses the current
                        // culture.
                        if (row.Table.Columns.Contains("Miktar") && row["Miktar"] != System.DBNull.Value)
                        {
                            decimal.TryParse(row["Miktar"].ToString(), out miktar);
                        }

                        string urunAdi = "";
                        // StokAdi is preferred; UrunAdi is used only when StokAdi is absent or
                        // DBNull, and a row with neither gets an empty name.
                        if (row.Table.Columns.Contains("StokAdi") && row["StokAdi"] != System.DBNull.Value)
                        {
                            urunAdi = row["StokAdi"].ToString() ?? "";
                        }
                        else if (row.Table.Columns.Contains("UrunAdi") && row["UrunAdi"] != System.DBNull.Value)
                        {
                            urunAdi = row["UrunAdi"].ToString() ?? "";
                        }

                        toplamAdet += miktar;
                        // Every row's quantity counts toward the total, but only the first three
                        // named rows go into the summary; for rows A 2, B 1.5, C 1 and D 3 the
                        // total is 7.5 and the summary is "A (2), B (1.5), C (1)".
                        if (!string.IsNullOrWhiteSpace(urunAdi) && urunIsimleri.Count < 3)
                        {
                            urunIsimleri.Add($"{urunAdi} ({miktar:0.##})");
                        }
                    }
                }

                // A blank customer name is shown as a walk-in retail sale.
                string musteri = !string.IsNullOrWhiteSpace(b.CariAdi) ? b.CariAdi : "Perakende Satış";
                string ozet = string.Join(", ", urunIsimleri);
                // The ellipsis depends on the basket's row count, not on how many names were
                // collected; the four-row example above becomes "A (2), B (1.5), C (1)...".
                if (b.Sepet != null && b.Sepet.Rows.Count > 3)
                {
                    ozet += "...";
                }

                // KalemSayisi is the basket's row count, while the amount column takes b.Toplam as
                // stored and is not recomputed from the basket rows.
                dt.Rows.Add(i, $"#{i + 1}", b.FisNo, b.Tarih, musteri, b.Sepet != null ? b.Sepet.Rows.Count : 0, toplamAdet, b.Toplam, ozet);
            }

            // Binding creates gv's columns from dt's column names, so the lookups below find them
            // by name; the null checks skip any column that was not generated.
            gc.DataSource = dt;

            // Refreshes the count after a deletion, since the text set in InitializeForm reflected
            // the original list size.
            if (lblSayi != null)
                lblSayi.Text = $"{_bekleyenler.Count} Fiş Bekliyor";

            // Kolon Ayarları
            if (gv.Columns["Index"] != null) gv.Columns["Index"].Visible = false;

            if (gv.Columns["SiraNo"] != null)
            {
                gv.Columns["SiraNo"].Caption = "Sıra";
                gv.Columns["SiraNo"].Width = 55;
                gv.Columns["SiraNo"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            }

            if (gv.Columns["FisNo"] != null)
            {
                gv.Columns["FisNo"].Caption = "Fiş No";
                gv.Columns["FisNo"].Width = 150;
            }

            if (gv.Columns["Tarih"] != null)
            {
                gv.Columns["Tarih"].Caption = "Bekletme Saati";
                gv.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gv.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                gv.Columns["Tarih"].Width = 125;
            }

            if (gv.Columns["Musteri"] != null)
            {
                gv.Columns["Musteri"].Caption = "Müşteri / Cari";
                gv.Columns["Musteri"].Width = 150;
                gv.Columns["Musteri"].AppearanceCell.Font = new Font("Tahoma", 9.5F, FontStyle.Bold);
            }

            if (gv.Columns["KalemSayisi"] != null)
            {
                gv.Columns["KalemSayisi"].Caption = "Kalem";
                gv.Columns["KalemSayisi"].Width = 65;
                gv.Columns["KalemSayisi"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            }

            if (gv.Columns["ToplamAdet"] != null)
            {
                gv.Columns["ToplamAdet"].Caption = "Toplam Adet";
                gv.Columns["ToplamAdet"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gv.Columns["ToplamAdet"].DisplayFormat.FormatString = "N2";
                gv.Columns["ToplamAdet"].Width = 90;
            }

            if (gv.Columns["ToplamTutar"] != null)
            {
                gv.Columns["ToplamTutar"].Caption = "Fiş Tutarı";
                gv.Columns["ToplamTutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gv.Columns["ToplamTutar"].DisplayFormat.FormatString = "N2";
                gv.Columns["ToplamTutar"].Width = 110;
                gv.Columns["ToplamTutar"].AppearanceCell.Font = new Font("Tahoma", 10F, FontStyle.Bold);
                gv.Columns["ToplamTutar"].AppearanceCell.ForeColor = Color.FromArgb(22, 101, 52);
            }

            if (gv.Columns["UrunOzeti"] != null)
            {
                gv.Columns["UrunOzeti"].Caption = "Ürün Özeti";
                gv.Columns["UrunOzeti"].Width = 200;
                gv.Columns["UrunOzeti"].AppearanceCell.ForeColor = Color.FromArgb(100, 116, 139);
            }

            // Focusing the first row lets Enter or Delete act at once; with an empty list no row
            // is focused, so both actions return early.
            if (gv.RowCount > 0)
            {
                gv.FocusedRowHandle = 0;
            }
        }

        private void FisiSecVeKapat()
        {
            // A negative handle means no data row is focused.
            if (gv.FocusedRowHandle < 0) return;

            DataRow row = gv.GetDataRow(gv.FocusedRowHandle);
            if (row == null) return;

            // The receipt is found through the stored Index rather than the row handle, because
            // handles follow the grid's current sort order.
            int index = Convert.ToInt32(row["Index"]);
            // The bounds check stops a stale Index from reaching outside the list.
            if (index >= 0 && index < _bekleyenler.Count)
            {
                SecilenFis = _bekleyenler[index];
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void SeciliFisiSil()
        {
            if (gv.FocusedRowHandle < 0) return;

            DataRow row = gv.GetDataRow(gv.FocusedRowHandle);
            if (row == null) return;

            int index = Convert.ToInt32(row["Index"]);
            if (index >= 0 && index < _bekleyenler.Count)
            {
                // The receipt number is shown in the confirmation prompt so the user can check
                // which receipt will be removed.
                string fisNo = row["FisNo"]?.ToString() ?? "";
                var onay = XtraMessageBox.Show(
                    $"'{fisNo}' numaralı bekleyen fişi silmek istediğinizden emin misiniz?",
                    "Fiş Silme Onayı",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (onay == DialogResult.Yes)
                {
                    // After RemoveAt the later receipts shift down one position, so the table is
                    // rebuilt to renumber Index and SiraNo to match the list.
                    _bekleyenler.RemoveAt(index);
                    VerileriDoldur();

                    // Removing the last receipt closes the dialog with Cancel, and SecilenFis
                    // stays null.
                    if (_bekleyenler.Count == 0)
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                }
            }
        }
    }
}
