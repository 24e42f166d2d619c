/*
 * Sets up the receipt form's header controls and the line-item grid that edits the shared
 * `dtKalemler` table. `InitUI_Logic` lays out the totals area, persists the customer lookup's
 * layout, seeds a receipt number and connects the header buttons. For transfer receipts, a change
 * of source depot is pushed into every line. `InitKalemTablosu` builds the table and the depot
 * lookup column, binds the grid and subscribes the row handlers. While a cell is being edited,
 * Enter or Tab steps the focus through product, quantity, price, discount and VAT; each step
 * recalculates the line. Leaving the VAT cell commits the row and opens a new one. Edits to
 * quantity, depot or product on stock-issuing receipts check the depot balance; `_isCheckingStock`
 * keeps that check from running again while its dialog is open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        #region --- UI EKRAN MANTIĞI ---

        /// <summary>
        /// Subscribes to `this.Load`, so it must run before the form loads, or the first
        /// bottom-panel alignment is missed.
        /// </summary>
        private void InitUI_Logic()
        {
            // Lays the totals out right to left from the panel edge. Example: a panel 800 wide and
            // a group 200 wide give Left 590. A grand-total box 120 wide then sits at
            // 590-120-15=455, and a label 60 wide at 455-60-10=385.
            Action alignBottom = () =>
            {
                // A zero-width panel has not been laid out yet, so positioning is skipped rather
                // than pushed to negative offsets.
                if (pnlAlt.Width > 0)
                {
                    gcFisToplami.Left = pnlAlt.Width - gcFisToplami.Width - 10;
                    txtGenelToplam.Left = gcFisToplami.Left - txtGenelToplam.Width - 15;
                    lblGenel.Left = txtGenelToplam.Left - lblGenel.Width - 10;
                }
            };

            // Runs on every resize as well as on load, so the totals stay pinned to the right
            // edge.
            pnlAlt.Resize += (s, e) => alignBottom();
            this.Load += (s, e) => alignBottom();

            sluCari.EditValueChanged += SluCari_EditValueChanged;

            // The lookup view's layout is restored on each popup and saved on close, keyed by form
            // name and "sluCariView", so column changes persist between openings; a null view is
            // skipped both times.
            sluCari.Popup += (s, e) =>
            {
                if (sluCari.Properties.View != null)
                {
                    GridLayoutHelper.RestoreLayout(sluCari.Properties.View, this.Name, "sluCariView");
                }
            };

            sluCari.Closed += (s, e) =>
            {
                if (sluCari.Properties.View != null)
                {
                    GridLayoutHelper.SaveLayout(sluCari.Properties.View, this.Name, "sluCariView");
                }
            };

            deTarih.DateTime = DateTime.Now;

            // Removes any existing buttons, so the two added below are the only ones
            // `TxtFisNo_ButtonClick` receives.
            txtFisNo.Properties.Buttons.Clear();
            var btnFisBul = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis) { ToolTip = "Fiş Bul" };
            var btnFisCagir = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Search) { ToolTip = "Fiş Çağır" };
            txtFisNo.Properties.Buttons.Add(btnFisBul);
            txtFisNo.Properties.Buttons.Add(btnFisCagir);
            txtFisNo.ButtonClick += TxtFisNo_ButtonClick;
            // The default number is "TRF-" for transfer receipts or "FIS-" otherwise, followed by
            // a 14-digit timestamp down to the second.
            txtFisNo.Text = (IsTransferFisi() ? "TRF-" : "FIS-") + DateTime.Now.ToString("yyyyMMddHHmmss");

            if (sluCikisDepo != null)
            {
                // Only a positive source-depot value on a transfer receipt rewrites lines; null or
                // zero leaves them unchanged.
                sluCikisDepo.EditValueChanged += (s, e) =>
                {
                    if (IsTransferFisi() && sluCikisDepo.EditValue != null && Convert.ToInt32(sluCikisDepo.EditValue) > 0)
                    {
                        int newDepoId = Convert.ToInt32(sluCikisDepo.EditValue);
                        if (dtKalemler != null)
                        {
                            foreach (DataRow r in dtKalemler.Rows)
                            {
                                // Reading or writing fields of a deleted DataRow throws, so rows
                                // pending deletion are skipped.
                                if (r.RowState != DataRowState.Deleted)
                                {
                                    r["DepoID"] = newDepoId;
                                }
                            }
                        }
                    }
                };
            }

            if (btnBarkodOkuyucu != null)
            {
                // Falls back to the generic add icon when the barcode icon is not found.
                btnBarkodOkuyucu.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/barcode") ?? MenuIconHelper.GetSvgImage("actions/add");
                btnBarkodOkuyucu.ImageOptions.SvgImageSize = new Size(16, 16);
                btnBarkodOkuyucu.Click += BtnBarkodOkuyucu_Click;
            }

            btnYeniFis.Click += BtnYeniFis_Click;
            btnDetayGetir.Click += BtnDetayGetir_Click;
            btnFisiSil.Click += BtnFisiSil_Click;
            // The finish button goes straight to the save handler.
            btnFisBitti.Click += BtnKaydet_Click;
            btnKapat.Click += (s, e) => this.Close();
        }

        #endregion

        #region --- GRID KALEMLER LOGIC ---

        /// <summary>
        /// Creates `dtKalemler`, adds the depot column when the form does not already have one,
        /// binds the grid and subscribes its handlers.
        /// </summary>
        private void InitKalemTablosu()
        {
            dtKalemler = new DataTable();
            dtKalemler.Columns.Add("UrunAdi", typeof(string));
            dtKalemler.Columns.Add("Miktar", typeof(decimal));
            var depoCol = dtKalemler.Columns.Add("DepoID", typeof(int));
            // The default applies to rows created through the table; rows added in the grid also
            // get it explicitly in `GvKalemler_InitNewRow`.
            depoCol.DefaultValue = StokDepoServisi.VarsayilanDepoIdGetir();
            dtKalemler.Columns.Add("BirimFiyat", typeof(decimal));
            dtKalemler.Columns.Add("IskontoOrani", typeof(decimal));
            dtKalemler.Columns.Add("KdvOrani", typeof(int));
            dtKalemler.Columns.Add("NetTutar", typeof(decimal));
            dtKalemler.Columns.Add("KdvTutari", typeof(decimal));
            dtKalemler.Columns.Add("ToplamTutar", typeof(decimal));
            dtKalemler.Columns.Add("Sil", typeof(string));

            // Built only when `colDepo` is null. Any exception inside the try stops setup before
            // `gvKalemler.Columns.Add`, and the grid then runs without a depot column.
            if (colDepo == null)
            {
                colDepo = new DevExpress.XtraGrid.Columns.GridColumn();
                repoDepo = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                try
                {
                    repoDepo.DataSource = StokDepoServisi.DepoListesiGetir(true);
                    repoDepo.DisplayMember = "DepoAdi";
                    repoDepo.ValueMember = "DepoID";
                    repoDepo.NullText = "Depo Seçiniz";
                    repoDepo.Columns.Clear();

                    // The code and name columns take 65+185=250 of the 260-wide popup.
                    var colKod = new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoKodu", "Kod", 65);
                    var colAd = new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoAdi", "Depo Adı", 185);
                    repoDepo.Columns.Add(colKod);
                    repoDepo.Columns.Add(colAd);

                    repoDepo.PopupFormMinSize = new Size(260, 150);
                    repoDepo.PopupWidth = 260;
                    repoDepo.ShowFooter = false;
                    gcKalemler.RepositoryItems.Add(repoDepo);

                    colDepo.Caption = "Depo";
                    colDepo.FieldName = "DepoID";
                    colDepo.Name = "colDepo";
                    colDepo.ColumnEdit = repoDepo;

                    // Transfer receipts hide the per-line depot, because lines take their depot
                    // from `sluCikisDepo`. For other receipts the column is placed at visible
                    // index 2.
                    bool isTransfer = IsTransferFisi();
                    colDepo.Visible = !isTransfer;
                    if (!isTransfer)
                    {
                        colDepo.VisibleIndex = 2;
                    }
                    colDepo.Width = 105;
                    gvKalemler.Columns.Add(colDepo);
                }
                catch { }
            }

            // Bound after the depot column exists, so the grid shows `DepoID` through the lookup
            // from the start.
            gcKalemler.DataSource = dtKalemler;

            gvKalemler.ShownEditor += GvKalemler_ShownEditor;
            gvKalemler.CellValueChanged += GvKalemler_CellValueChanged;
            gvKalemler.InitNewRow += GvKalemler_InitNewRow;
            gvKalemler.ValidateRow += GvKalemler_ValidateRow;
            gvKalemler.InvalidRowException += GvKalemler_InvalidRowException;
            gvKalemler.KeyDown += GvKalemler_KeyDown;

            if (repositoryItemButtonEditSil != null)
            {
                // Deletes only a real data row: a negative handle or the new-item row is ignored.
                // Totals are recomputed afterwards through `Hesapla`.
                repositoryItemButtonEditSil.ButtonClick += (s, e) =>
                {
                    if (gvKalemler.FocusedRowHandle >= 0 && !gvKalemler.IsNewItemRow(gvKalemler.FocusedRowHandle))
                    {
                        gvKalemler.DeleteRow(gvKalemler.FocusedRowHandle);
                        Hesapla();
                    }
                };
            }
        }

        /// <summary>
        /// Defaults for a new line: quantity 1, the service's default depot, price 0, discount 0,
        /// VAT 20 and "?" in the `Sil` column.
        /// </summary>
        private void GvKalemler_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            gvKalemler.SetRowCellValue(e.RowHandle, "Miktar", 1m);
            gvKalemler.SetRowCellValue(e.RowHandle, "DepoID", StokDepoServisi.VarsayilanDepoIdGetir());
            gvKalemler.SetRowCellValue(e.RowHandle, "BirimFiyat", 0m);
            gvKalemler.SetRowCellValue(e.RowHandle, "IskontoOrani", 0m);
            gvKalemler.SetRowCellValue(e.RowHandle, "KdvOrani", 20);
            gvKalemler.SetRowCellValue(e.RowHandle, "Sil", "?");
        }

        /// <summary>
        /// A line whose product name is empty or whitespace after trimming is rejected with a
        /// message.
        /// </summary>
        private void GvKalemler_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            var val = gvKalemler.GetRowCellValue(e.RowHandle, "UrunAdi")?.ToString()?.Trim();
            if (string.IsNullOrWhiteSpace(val))
            {
                e.Valid = false;
                e.ErrorText = "Ürün adı boş bırakılamaz.";
            }
        }

        private void GvKalemler_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            // Replaces the grid's default error handling for an invalid row.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            // An invalid new-item row has its edits cancelled, so the user can leave it; an
            // invalid existing row keeps its values.
            if (gvKalemler.IsNewItemRow(gvKalemler.FocusedRowHandle))
            {
                gvKalemler.CancelUpdateCurrentRow();
            }
        }

        private void GvKalemler_ShownEditor(object sender, EventArgs e)
        {
            var edit = gvKalemler.ActiveEditor;
            if (edit != null)
            {
                // Unsubscribing first keeps the handler attached only once when the same editor
                // instance is shown again.
                edit.KeyDown -= ActiveEditor_KeyDown;
                edit.KeyDown += ActiveEditor_KeyDown;
            }

            // Only the product-name cell gets the popup handlers; other columns get just the key
            // handling.
            if (gvKalemler.FocusedColumn != null && gvKalemler.FocusedColumn.FieldName == "UrunAdi")
            {
                var txt = edit as DevExpress.XtraEditors.TextEdit;
                if (txt != null)
                {
                    txt.TextChanged -= CellUrunAdi_TextChanged;
                    txt.TextChanged += CellUrunAdi_TextChanged;

                    txt.Click -= CellUrunAdi_Click;
                    txt.Click += CellUrunAdi_Click;

                    txt.DoubleClick -= CellUrunAdi_DoubleClick;
                    txt.DoubleClick += CellUrunAdi_DoubleClick;
                }
            }
        }

        /// <summary>
        /// Enter or Tab moves the focus through a fixed order: `UrunAdi`, `Miktar`, `BirimFiyat`,
        /// `IskontoOrani`, `KdvOrani`. The key is suppressed each time. Focus moves through
        /// `BeginInvoke`, so the change runs after this key event finishes rather than while the
        /// editor is still handling it.
        /// </summary>
        private void ActiveEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                string col = gvKalemler.FocusedColumn?.FieldName;
                if (col == "UrunAdi")
                {
                    // With the popup open and holding rows, Enter applies the popup's selection
                    // instead of moving on; Tab still advances.
                    if (_popupForm != null && _popupForm.Visible && _popupGridView.RowCount > 0 && e.KeyCode == Keys.Enter)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        SecimiUygulaForGrid(-1);
                        return;
                    }

                    var activeEditor = sender as DevExpress.XtraEditors.BaseEdit;
                    string txt = activeEditor?.Text?.Trim() ?? "";

                    // Typed text goes to `SonFiyatiVeKdvGetirSatir` for that row. A null, DBNull
                    // or zero quantity is then set to 1 before the line is recalculated.
                    if (!string.IsNullOrEmpty(txt))
                    {
                        int handle = gvKalemler.FocusedRowHandle;
                        SonFiyatiVeKdvGetirSatir(handle, txt);

                        var miktarObj = gvKalemler.GetRowCellValue(handle, "Miktar");
                        if (miktarObj == null || miktarObj == DBNull.Value || ToDecimalSafe(miktarObj) == 0)
                        {
                            gvKalemler.SetRowCellValue(handle, "Miktar", 1m);
                        }

                        HesaplaSatir(handle);
                    }

                    // The popup is hidden before the focus leaves the product cell.
                    if (_popupForm != null && _popupForm.Visible)
                    {
                        _popupForm.Hide();
                    }

                    this.BeginInvoke(new Action(() =>
                    {
                        gvKalemler.FocusedColumn = gvKalemler.Columns["Miktar"];
                        gvKalemler.ShowEditor();
                    }));

                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (col == "Miktar")
                {
                    // `PostEditor` writes the edited value to the row first, so `HesaplaSatir`
                    // works with the new number.
                    gvKalemler.PostEditor();
                    HesaplaSatir(gvKalemler.FocusedRowHandle);
                    this.BeginInvoke(new Action(() =>
                    {
                        gvKalemler.FocusedColumn = gvKalemler.Columns["BirimFiyat"];
                        gvKalemler.ShowEditor();
                    }));
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (col == "BirimFiyat")
                {
                    gvKalemler.PostEditor();
                    HesaplaSatir(gvKalemler.FocusedRowHandle);
                    this.BeginInvoke(new Action(() =>
                    {
                        gvKalemler.FocusedColumn = gvKalemler.Columns["IskontoOrani"];
                        gvKalemler.ShowEditor();
                    }));
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (col == "IskontoOrani")
                {
                    gvKalemler.PostEditor();
                    HesaplaSatir(gvKalemler.FocusedRowHandle);
                    this.BeginInvoke(new Action(() =>
                    {
                        gvKalemler.FocusedColumn = gvKalemler.Columns["KdvOrani"];
                        gvKalemler.ShowEditor();
                    }));
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (col == "KdvOrani")
                {
                    // Without a product name the key is swallowed, so the row is neither committed
                    // nor followed by a new one.
                    var urunAdi = gvKalemler.GetRowCellValue(gvKalemler.FocusedRowHandle, "UrunAdi")?.ToString()?.Trim() ?? "";
                    if (string.IsNullOrWhiteSpace(urunAdi))
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        return;
                    }

                    // `UpdateCurrentRow` commits the line, which runs `GvKalemler_ValidateRow`.
                    // `Hesapla` then recomputes totals before a new row is opened on its product
                    // cell.
                    gvKalemler.PostEditor();
                    gvKalemler.UpdateCurrentRow();
                    Hesapla();

                    this.BeginInvoke(new Action(() =>
                    {
                        gvKalemler.AddNewRow();
                        gvKalemler.FocusedColumn = gvKalemler.Columns["UrunAdi"];
                        gvKalemler.ShowEditor();
                    }));
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            else if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && gvKalemler.FocusedColumn?.FieldName == "UrunAdi" && _popupForm != null && _popupForm.Visible && _popupGridView.RowCount > 0)
            {
                if (e.KeyCode == Keys.Down)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (_popupGridView.FocusedRowHandle < _popupGridView.RowCount - 1)
                    {
                        _popupGridView.FocusedRowHandle++;
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (_popupGridView.FocusedRowHandle > 0)
                    {
                        _popupGridView.FocusedRowHandle--;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only while the editor has focus, so text set from code does not open the popup;
        /// passes false, unlike the click handlers.
        /// </summary>
        private void CellUrunAdi_TextChanged(object sender, EventArgs e)
        {
            var txt = sender as DevExpress.XtraEditors.TextEdit;
            if (txt != null && txt.ContainsFocus)
            {
                PopupGetirForCell(txt, false);
            }
        }

        /// <summary>
        /// A click on an empty product cell opens the popup with true.
        /// </summary>
        private void CellUrunAdi_Click(object sender, EventArgs e)
        {
            var txt = sender as DevExpress.XtraEditors.TextEdit;
            if (txt != null && string.IsNullOrWhiteSpace(txt.Text))
            {
                PopupGetirForCell(txt, true);
            }
        }

        /// <summary>
        /// A double-click does the same as a single click on an empty cell.
        /// </summary>
        private void CellUrunAdi_DoubleClick(object sender, EventArgs e)
        {
            var txt = sender as DevExpress.XtraEditors.TextEdit;
            if (txt != null && string.IsNullOrWhiteSpace(txt.Text))
            {
                PopupGetirForCell(txt, true);
            }
        }

        /// <summary>
        /// The Delete key follows the same guard as the delete button and marks the key handled
        /// only when a row was removed.
        /// </summary>
        private void GvKalemler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && gvKalemler.FocusedRowHandle >= 0 && !gvKalemler.IsNewItemRow(gvKalemler.FocusedRowHandle))
            {
                gvKalemler.DeleteRow(gvKalemler.FocusedRowHandle);
                Hesapla();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Boxed decimal, double and int values are converted directly. Anything else is parsed as
        /// text with Turkish number rules, so "1.234,5" gives 1234.5. Null, DBNull or unparsable
        /// text return `defaultVal`.
        /// </summary>
        private decimal ToDecimalSafe(object val, decimal defaultVal = 0)
        {
            if (val == null || val == DBNull.Value) return defaultVal;
            if (val is decimal) return (decimal)val;
            if (val is double) return (decimal)(double)val;
            if (val is int) return (decimal)(int)val;
            if (decimal.TryParse(val.ToString(), System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"), out decimal d)) return d;
            return defaultVal;
        }

        /// <summary>
        /// Decimal and double casts truncate toward zero (2.9 gives 2). Text is parsed as a plain
        /// integer, so "2,5" fails and returns `defaultVal`.
        /// </summary>
        private int ToIntSafe(object val, int defaultVal = 0)
        {
            if (val == null || val == DBNull.Value) return defaultVal;
            if (val is int) return (int)val;
            if (val is decimal) return (int)(decimal)val;
            if (val is double) return (int)(double)val;
            if (int.TryParse(val.ToString(), out int i)) return i;
            return defaultVal;
        }

        private void GvKalemler_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Any change to a price-relevant column, or to the product name, recalculates that
            // line.
            if (e.Column.FieldName == "Miktar" || e.Column.FieldName == "BirimFiyat" || e.Column.FieldName == "IskontoOrani" || e.Column.FieldName == "KdvOrani" || e.Column.FieldName == "UrunAdi")
            {
                HesaplaSatir(e.RowHandle);
            }

            // The stock check runs when the checkbox is absent or checked. It does not run while a
            // stock dialog is already open.
            if (chkStokKontrolu == null || chkStokKontrolu.Checked)
            {
                if (!_isCheckingStock)
                {
                    if (e.Column.FieldName == "Miktar" || e.Column.FieldName == "DepoID" || e.Column.FieldName == "UrunAdi")
                    {
                        // Only stock-issuing receipts are checked, and "Bekleyen Teklif" receipts
                        // are excluded.
                        if (IsStokCikisiFisi() && _fisTuru != "Bekleyen Teklif")
                        {
                            string urunAdi = gvKalemler.GetRowCellValue(e.RowHandle, "UrunAdi")?.ToString()?.Trim() ?? "";
                            // A missing quantity counts as 1 here.
                            decimal miktar = ToDecimalSafe(gvKalemler.GetRowCellValue(e.RowHandle, "Miktar"), 1);
                            
                            // Transfer receipts use the header source depot when it is positive.
                            // Otherwise the row's `DepoID` is used, falling back to the default
                            // depot.
                            int depoId = IsTransferFisi() && sluCikisDepo != null && sluCikisDepo.EditValue != null && Convert.ToInt32(sluCikisDepo.EditValue) > 0
                                ? Convert.ToInt32(sluCikisDepo.EditValue)
                                : ToIntSafe(gvKalemler.GetRowCellValue(e.RowHandle, "DepoID"), StokDepoServisi.VarsayilanDepoIdGetir());

                            if (!string.IsNullOrWhiteSpace(urunAdi) && miktar > 0 && depoId > 0)
                            {
                                // Resolves the product name to a stock id; a non-positive id skips
                                // the check.
                                int stokId = StokDepoServisi.StokIdBulVeyaOlustur(urunAdi, 0, 0);
                                if (stokId > 0)
                                {
                                    decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(stokId, depoId);
                                    // Example: a balance of 3 against a quantity of 5 shows a
                                    // remaining -2. Products allowed negative stock skip the
                                    // prompt.
                                    if (mevcutStok < miktar)
                                    {
                                        if (!StokDepoServisi.NegatifStokIzniVarMi(stokId))
                                        {
                                            string depoAdi = StokDepoServisi.DepoAdiGetir(depoId);
                                            string msg = $"'{urunAdi}' ürünü için '{depoAdi}' deposunda yeterli stok bulunmuyor!\n\n" +
                                                         $"Mevcut Stok: {mevcutStok:N2}\n" +
                                                         $"Çıkılmak İstenen: {miktar:N2}\n" +
                                                         $"Kalan Bakiye: {mevcutStok - miktar:N2}\n\n" +
                                                         $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?";

                                            // The flag is raised only while the modal dialog is
                                            // open, so cell changes during it do not start a
                                            // second check.
                                            _isCheckingStock = true;
                                            var dr = DevExpress.XtraEditors.XtraMessageBox.Show(this, msg, "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                            _isCheckingStock = false;

                                            if (dr != DialogResult.Yes)
                                            {
                                                // Detached while the quantity is reset, so the reset
                                                // does not re-enter this handler. Because of that,
                                                // the line is recalculated explicitly afterwards. A
                                                // negative balance is clamped, so a balance of -1
                                                // sets the quantity to 0.
                                                gvKalemler.CellValueChanged -= GvKalemler_CellValueChanged;
                                                gvKalemler.SetRowCellValue(e.RowHandle, "Miktar", Math.Max(0, mevcutStok));
                                                gvKalemler.CellValueChanged += GvKalemler_CellValueChanged;
                                                HesaplaSatir(e.RowHandle);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
