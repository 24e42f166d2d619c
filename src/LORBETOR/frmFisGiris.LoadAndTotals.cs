/*
 * Loads and prepares the voucher entry form and keeps its footer totals in step with the line
 * grid. On load the account lookup is filled, then either a field offer (`_sahaTeklifId`) or a
 * saved voucher (`_fisId`) is read. Each loader reads the header first, calls
 * `GuncelleTransferModu` once `_fisTuru` is known, then rebuilds `dtKalemler` from the line rows
 * and ends with `Hesapla`. The fields `_fisId`, `_sahaTeklifId`, `_fisTuru`, `_eskiFisNo` and
 * `dtKalemler` are shared by every load and reset path. The same method also sets up grid layouts,
 * context menus and numeric editors, and resets the form for a new voucher.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The account lookup is filled before any loader runs. The loaders then set
        /// `sluCari.EditValue`, and `SluCari_EditValueChanged` resolves that value with
        /// `GetRowByKeyValue`, which needs the data source in place first.
        /// </summary>
        private void FrmFisGiris_Load(object sender, EventArgs e)
        {
            CariListesiniDoldur();
            GuncelleTransferModu();
            // A field offer id wins over a voucher id. When both are zero nothing is read and the
            // form stays blank for a new entry.
            if (_sahaTeklifId > 0) SahaTeklifBilgileriniGetir();
            else if (_fisId > 0) FisBilgileriniGetir();

            // Layouts are restored per form name plus a fixed key, so the line grid and the
            // lookup's dropdown view are saved separately.
            GridLayoutHelper.RestoreLayout(gvKalemler, this.Name, "gvKalemler");
            if (sluCari.Properties.View != null) GridLayoutHelper.RestoreLayout(sluCari.Properties.View, this.Name, "sluCariView");

            // This runs after the layout restore, so it overrides any saved visibility of the
            // depot column. Transfer vouchers hide it. Other vouchers show it, and if the column
            // was hidden (`VisibleIndex` < 0) it is put back at position 2.
            if (colDepo != null)
            {
                colDepo.Caption = "Depo";
                if (IsTransferFisi())
                {
                    colDepo.Visible = false;
                }
                else
                {
                    colDepo.Visible = true;
                    if (colDepo.VisibleIndex < 0)
                        colDepo.VisibleIndex = 2;
                }
            }

            // A column-header click appends save/reset items to the grid's built-in column menu. A
            // click on a row, a cell or any area outside the headers replaces the built-in menu
            // with the custom one built below.
            gvKalemler.PopupMenuShowing += (s, popupEvent) =>
            {
                if (popupEvent.MenuType == GridMenuType.Column && popupEvent.Menu != null)
                {
                    var menuItemSaveLayout = new DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvKalemler, this.Name, "gvKalemler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Kalemler tablosu görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(menuItemSaveLayout, "kaydet");

                    var menuItemResetLayout = new DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvKalemler, this.Name, "gvKalemler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Kalemler tablosu görünüm ayarları sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(menuItemResetLayout, "sifirla");

                    ((DXSubMenuItem)popupEvent.Menu).Items.Add(menuItemSaveLayout);
                    ((DXSubMenuItem)popupEvent.Menu).Items.Add(menuItemResetLayout);
                }
                else if (popupEvent.HitInfo.InRow || popupEvent.HitInfo.InRowCell || !popupEvent.HitInfo.InColumn)
                {
                    DXPopupMenu menu = new DXPopupMenu();

                    // Barcode, add and delete items are offered only when the form is editable.
                    // Print, export and layout items are always shown.
                    if (_isReadOnly == false)
                    {
                        var menuItemBarcode = new DXMenuItem("Hızlı Barkod Okuyucu ile Ekle [F8]", (s1, e1) => BtnBarkodOkuyucu_Click(s1, e1));
                        menuItemBarcode.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/barcode") ?? MenuIconHelper.GetSvgImage("actions/add");
                        ((DXSubMenuItem)menu).Items.Add(menuItemBarcode);

                        var menuItemAdd = new DXMenuItem("Yeni Satır Ekle", (s1, e1) => gvKalemler.AddNewRow());
                        MenuIconHelper.SetIcon(menuItemAdd, "ekle");
                        ((DXSubMenuItem)menu).Items.Add(menuItemAdd);

                        // Deletion needs a real data row. A negative handle, such as the new-item
                        // row, does nothing. `Hesapla` runs after the delete so the footer drops
                        // the removed line.
                        var menuItemDel = new DXMenuItem("Satırı Sil", (s1, e1) =>
                        {
                            if (gvKalemler.FocusedRowHandle >= 0)
                            {
                                if (DevExpress.XtraEditors.XtraMessageBox.Show("Seçili satırı silmek istediğinize emin misiniz?", "Satır Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    gvKalemler.DeleteRow(gvKalemler.FocusedRowHandle);
                                    Hesapla();
                                }
                            }
                        });
                        MenuIconHelper.SetIcon(menuItemDel, "sil");
                        ((DXSubMenuItem)menu).Items.Add(menuItemDel);
                    }

                    // The print title carries the current day in `dd.MM.yyyy` form, and the export
                    // file name uses a compact `yyyyMMdd` stamp.
                    var menuItemPrint = new DXMenuItem("Kalemleri Yazdır", (s1, e1) => GridExportYardimcisi.Yazdir(gcKalemler, gvKalemler, "Fiş Kalemleri - " + DateTime.Now.ToString("dd.MM.yyyy"))) { BeginGroup = true };
                    MenuIconHelper.SetIcon(menuItemPrint, "yazdir");
                    ((DXSubMenuItem)menu).Items.Add(menuItemPrint);

                    var menuItemExport = new DXMenuItem("Dışa Aktar", (s1, e1) => GridExportYardimcisi.ExportGrid(gcKalemler, $"FisKalemleri_{DateTime.Now:yyyyMMdd}"));
                    MenuIconHelper.SetIcon(menuItemExport, "excel");
                    ((DXSubMenuItem)menu).Items.Add(menuItemExport);

                    var menuItemSaveLayout = new DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvKalemler, this.Name, "gvKalemler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Kalemler tablosu görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(menuItemSaveLayout, "kaydet");
                    ((DXSubMenuItem)menu).Items.Add(menuItemSaveLayout);

                    var menuItemResetLayout = new DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvKalemler, this.Name, "gvKalemler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Kalemler tablosu görünüm ayarları sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(menuItemResetLayout, "sifirla");
                    ((DXSubMenuItem)menu).Items.Add(menuItemResetLayout);

                    // Setting `Allow` to false suppresses the grid's default menu, so only this
                    // custom menu appears at the click point.
                    popupEvent.Allow = false;
                    MenuIconHelper.ShowMenu(menu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcKalemler, popupEvent.Point);
                }
            };

            // These options run on every load. `MakeReadOnly`, called further down, is what turns
            // editing back off for read-only forms.
            gvKalemler.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvKalemler.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gvKalemler.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gvKalemler.OptionsBehavior.Editable = true;
            gvKalemler.OptionsBehavior.ReadOnly = false;
            gvKalemler.OptionsView.ShowGroupPanel = false;

            // Sayısal sütunlar için sayısal maske
            var editorSayi = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            // One editor instance is shared by all four numeric columns. The mask accepts up to
            // five decimal places. With `UseMaskAsDisplayFormat` false, the column's own display
            // format applies when the cell is not being edited. A column missing from the view is
            // skipped.
            editorSayi.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            editorSayi.Mask.EditMask = "###,###,###,##0.#####";
            editorSayi.Mask.UseMaskAsDisplayFormat = false;

            if (gvKalemler.Columns["Miktar"] != null) gvKalemler.Columns["Miktar"].ColumnEdit = editorSayi;
            if (gvKalemler.Columns["BirimFiyat"] != null) gvKalemler.Columns["BirimFiyat"].ColumnEdit = editorSayi;
            if (gvKalemler.Columns["IskontoOrani"] != null) gvKalemler.Columns["IskontoOrani"].ColumnEdit = editorSayi;
            if (gvKalemler.Columns["KdvOrani"] != null) gvKalemler.Columns["KdvOrani"].ColumnEdit = editorSayi;

            gvKalemler.InvalidValueException += GvKalemler_InvalidValueException;
            // `MakeReadOnly` runs last so it can override the editable settings applied above.
            if (_isReadOnly) MakeReadOnly();

            // For a new voucher with no lines, `BeginInvoke` defers adding the first row until
            // after the load event has finished. The cursor then opens in the product-name cell.
            if (_fisId == 0 && dtKalemler.Rows.Count == 0)
            {
                this.BeginInvoke(new Action(() =>
                {
                    gvKalemler.AddNewRow();
                    gvKalemler.FocusedColumn = gvKalemler.Columns["UrunAdi"];
                    gvKalemler.ShowEditor();
                }));
            }
        }
        /// <summary>
        /// The search button picks a voucher from a list dialog, passing `_fisTuru` to its
        /// constructor. The OK button looks up the number typed in the box. Both paths set `_fisId`
        /// and reload the voucher.
        /// </summary>
        private void TxtFisNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Search)
            {
                using (frmFislerListesi frm = new frmFislerListesi(_fisTuru))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        txtFisNo.Text = frm.SecilenFisNo;
                        _fisId = frm.SecilenFisID;
                        dtKalemler.Rows.Clear();
                        FisBilgileriniGetir();
                    }
                }
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.OK)
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // `ExecuteScalar` returns the first row's `FisID`, so if several vouchers
                    // share a number, the first one returned is loaded.
                    SqlCommand cmd = new SqlCommand("SELECT FisID FROM Fisler WHERE FisNo = @no", conn);
                    cmd.Parameters.AddWithValue("@no", txtFisNo.Text);
                    object res = cmd.ExecuteScalar();
                    if (res != null && res != DBNull.Value)
                    {
                        _fisId = Convert.ToInt32(res);
                        dtKalemler.Rows.Clear();
                        FisBilgileriniGetir();
                    }
                    else
                    {
                        MessageBox.Show("Fiş bulunamadı!", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for an unsaved form (`_fisId` 0) with no lines and no account. For
        /// transfer vouchers the account check repeats the lines check, so the lookup is ignored.
        /// An account value of 0 counts as empty.
        /// </summary>
        public bool IsFisBosMu()
        {
            bool kalemlerBos = dtKalemler == null || dtKalemler.Rows.Count == 0;
            bool cariBos = IsTransferFisi()
                ? (dtKalemler == null || dtKalemler.Rows.Count == 0)
                : (sluCari.EditValue == null || sluCari.EditValue == DBNull.Value || Convert.ToInt32(sluCari.EditValue) == 0);
            return (_fisId == 0 && kalemlerBos && cariBos);
        }

        /// <summary>
        /// Same lookup as the OK button, but it reports the outcome as a return value instead of a
        /// message box. It returns false for a null or empty number and for a number not found.
        /// </summary>
        public bool FisNoIleYukle(string fisNo)
        {
            if (string.IsNullOrEmpty(fisNo)) return false;

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("SELECT FisID FROM Fisler WHERE FisNo = @no", conn);
                cmd.Parameters.AddWithValue("@no", fisNo);
                object res = cmd.ExecuteScalar();
                if (res != null && res != DBNull.Value)
                {
                    _fisId = Convert.ToInt32(res);
                    dtKalemler.Rows.Clear();
                    FisBilgileriniGetir();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The header comes from `SahaTeklifleri` and the lines come from `SahaTeklifKalemleri`, in
        /// line-id order. `_fisTuru` is taken from `BelgeTipi` unless that value is blank or one of
        /// three reserved labels; otherwise it is mapped from `TeklifTuru`. For example,
        /// `BelgeTipi` "Satış Fatura" falls through to the mapping. There, "HariciTeklif" becomes
        /// "Harici Teklif" and any other value, including an empty one, becomes "Bekleyen Teklif".
        /// </summary>
        private void SahaTeklifBilgileriniGetir()
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                SqlCommand cmdT = new SqlCommand("SELECT * FROM dbo.SahaTeklifleri WHERE TeklifID = @tid", conn);
                cmdT.Parameters.AddWithValue("@tid", _sahaTeklifId);
                using (SqlDataReader r = cmdT.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // A database null gives "" here rather than null, so the `??` default is
                        // not used. The "" still maps to "Bekleyen Teklif" below.
                        string teklifTuru = r["TeklifTuru"]?.ToString() ?? "BekleyenTeklif";
                        string belgeTipi = string.Empty;
                        try
                        {
                            // `GetOrdinal` throws when the column is absent. The empty catch then
                            // leaves `belgeTipi` empty, so the `TeklifTuru` mapping decides.
                            int ordinal = r.GetOrdinal("BelgeTipi");
                            if (!r.IsDBNull(ordinal))
                                belgeTipi = r.GetString(ordinal)?.Trim() ?? string.Empty;
                        }
                        catch
                        {
                            // Eski şemada BelgeTipi kolonu olmayabilir.
                        }

                        if (!string.IsNullOrWhiteSpace(belgeTipi)
                            && !string.Equals(belgeTipi, "Satış Fatura", StringComparison.OrdinalIgnoreCase)
                            && !string.Equals(belgeTipi, "Bekleyen Teklif", StringComparison.OrdinalIgnoreCase)
                            && !string.Equals(belgeTipi, "Harici Teklif", StringComparison.OrdinalIgnoreCase))
                        {
                            _fisTuru = belgeTipi;
                        }
                        else
                        {
                            _fisTuru = teklifTuru == "HariciTeklif"
                                ? "Harici Teklif"
                                : "Bekleyen Teklif";
                        }

                        this.Text = "Saha Teklifi Düzenle - " + _fisTuru;
                        deTarih.DateTime = Convert.ToDateTime(r["Tarih"]);
                        txtFisNo.Text = r["TeklifNo"]?.ToString() ?? "";
                        _eskiFisNo = txtFisNo.Text;
                        txtGenelAciklama.Text = r["Aciklama"]?.ToString() ?? "";
                        // A null `CariID` leaves the lookup holding `DBNull`, which the balance
                        // handler treats as no account.
                        sluCari.EditValue = r["CariID"] != DBNull.Value ? r["CariID"] : DBNull.Value;
                    }
                }
                // This is called even when no header row was found. The mode then follows whatever
                // `_fisTuru` already held.
                GuncelleTransferModu();

                // Values are added by position, so their order must match the `dtKalemler` column
                // order: name, quantity, depot, price, discount rate, VAT rate, net, VAT amount,
                // total and the delete-button glyph.
                dtKalemler.Rows.Clear();
                SqlCommand cmdK = new SqlCommand("SELECT * FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @tid ORDER BY TeklifKalemID", conn);
                cmdK.Parameters.AddWithValue("@tid", _sahaTeklifId);
                using (SqlDataReader r = cmdK.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // A null or non-positive `DepoID` is replaced by the default depot from
                        // `StokDepoServisi`, so every loaded line carries a depot.
                        int d = (r["DepoID"] != DBNull.Value && Convert.ToInt32(r["DepoID"]) > 0) ? Convert.ToInt32(r["DepoID"]) : StokDepoServisi.VarsayilanDepoIdGetir(null, null);
                        dtKalemler.Rows.Add(
                            r["UrunAdi"]?.ToString() ?? "",
                            r["Miktar"],
                            d,
                            r["BirimFiyat"],
                            r["IskontoOrani"],
                            r["KdvOrani"],
                            r["NetTutar"],
                            r["KdvTutari"],
                            r["ToplamTutar"],
                            "✕"
                        );
                    }
                }
            }
            // The footer is recomputed from quantity, price, discount and VAT rate. It is not
            // summed from the stored amount columns.
            Hesapla();
        }
        /// <summary>
        /// Reads a saved voucher by `_fisId`. For transfers, the header `DepoID` fills the exit
        /// depot, and the entry depot is read from the stock movements. For other vouchers the
        /// header's `CariID` fills the account lookup. The lines are then rebuilt in the same
        /// positional order as the offer loader.
        /// </summary>
        private void FisBilgileriniGetir()
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("SELECT * FROM Fisler WHERE FisID = @fid", conn);
                cmd.Parameters.AddWithValue("@fid", _fisId);
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // `_fisTuru` is set before `IsTransferFisi` is called just below, so the
                        // depot-or-account branch follows the loaded type.
                        _fisTuru = r["FisTuru"].ToString();
                        this.Text = "Fiş Düzenle - " + _fisTuru;
                        deTarih.DateTime = Convert.ToDateTime(r["Tarih"]);
                        txtFisNo.Text = r["FisNo"].ToString();
                        _eskiFisNo = txtFisNo.Text;
                        txtGenelAciklama.Text = r["Aciklama"]?.ToString() ?? "";
                        if (IsTransferFisi())
                        {
                            // A null or zero header depot leaves the exit depot selection
                            // unchanged.
                            int cid = r["DepoID"] != DBNull.Value ? Convert.ToInt32(r["DepoID"]) : 0;
                            if (cid > 0 && sluCikisDepo != null) sluCikisDepo.EditValue = cid;
                        }
                        else
                        {
                            sluCari.EditValue = r["CariID"];
                        }
                    }
                }
                GuncelleTransferModu();

                if (IsTransferFisi())
                {
                    int girisDepoId = 0;
                    // The `N` prefix keeps the dotted capital İ in the literal intact. `TOP 1`
                    // without `ORDER BY` takes any one matching incoming transfer movement.
                    using (SqlCommand cmdGiris = new SqlCommand("SELECT TOP 1 DepoID FROM StokHareketleri WHERE FisID = @fid AND HareketYonu = N'GİRİŞ' AND HareketTuru = 'Depo Transferi'", conn))
                    {
                        cmdGiris.Parameters.AddWithValue("@fid", _fisId);
                        object val = cmdGiris.ExecuteScalar();
                        if (val != null && val != DBNull.Value) girisDepoId = Convert.ToInt32(val);
                    }
                    // If no incoming movement exists, the entry depot selection is left as it was.
                    if (girisDepoId > 0 && sluGirisDepo != null) sluGirisDepo.EditValue = girisDepoId;
                }

                dtKalemler.Rows.Clear();
                SqlCommand cmd2 = new SqlCommand("SELECT * FROM FisKalemleri WHERE FisID = @fid", conn);
                cmd2.Parameters.AddWithValue("@fid", _fisId);
                using (SqlDataReader r = cmd2.ExecuteReader())
                {
                    while (r.Read())
                    {
                        int d = (r["DepoID"] != DBNull.Value && Convert.ToInt32(r["DepoID"]) > 0) ? Convert.ToInt32(r["DepoID"]) : StokDepoServisi.VarsayilanDepoIdGetir(null, null);
                        dtKalemler.Rows.Add(r["UrunAdi"].ToString(), r["Miktar"], d, r["BirimFiyat"], r["IskontoOrani"], r["KdvOrani"], r["NetTutar"], r["KdvTutari"], r["ToplamTutar"], "✕");
                    }
                }
            }
            Hesapla();
        }
        /// <summary>
        /// Only active accounts (`AktifMi=1`) are listed. `Fill` opens and closes the connection
        /// itself. The view columns are generated only when the view has none, and every column
        /// except `CariTipi` and `AdSoyad` is hidden.
        /// </summary>
        void CariListesiniDoldur()
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM Cariler WHERE AktifMi=1", conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                sluCari.Properties.DataSource = dt;
                if (sluCari.Properties.View.Columns.Count == 0)
                {
                    sluCari.Properties.PopulateViewColumns();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn col in sluCari.Properties.View.Columns)
                    {
                        if (col.FieldName != "CariTipi" && col.FieldName != "AdSoyad")
                            col.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for a positive account id. A null or zero value leaves the old balance texts
        /// in place; `BtnYeniFis_Click` is what clears them.
        /// </summary>
        private void SluCari_EditValueChanged(object sender, EventArgs e)
        {
            if (sluCari.EditValue != null && sluCari.EditValue != DBNull.Value && Convert.ToInt32(sluCari.EditValue) > 0)
            {
                DataRowView drv = sluCari.Properties.GetRowByKeyValue(sluCari.EditValue) as DataRowView;
                if (drv != null && gcCariBakiye != null)
                    gcCariBakiye.Text = drv["AdSoyad"].ToString() + " Bakiyesi";

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // `ISNULL` turns an account with no movements into zeros instead of nulls, so
                    // the decimal conversions below do not fail.
                    SqlCommand cmd = new SqlCommand(@"SELECT 
                                    ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar ELSE 0 END), 0) AS Borc,
                                    ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' THEN Tutar ELSE 0 END), 0) AS Alacak
                                   FROM CariHareketler WHERE CariID = @cid", conn);
                    cmd.Parameters.AddWithValue("@cid", Convert.ToInt32(sluCari.EditValue));
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            decimal borc = Convert.ToDecimal(dr["Borc"]);
                            decimal alacak = Convert.ToDecimal(dr["Alacak"]);
                            // Debit minus credit. Example: debit 1500 and credit 400 give 1100,
                            // shown as "1,100.00 (B)". Debit 200 and credit 500 give -300, shown
                            // as "300.00 (A)". Equal sums show no suffix.
                            decimal kalan = borc - alacak;

                            // `#,##0.00###` shows at least two and at most five decimals. The
                            // separators follow the current culture.
                            if (txtBorcBakiye != null) txtBorcBakiye.Text = borc.ToString("#,##0.00###");
                            if (txtAlacakBakiye != null) txtAlacakBakiye.Text = alacak.ToString("#,##0.00###");
                            if (txtKalanBakiye != null) txtKalanBakiye.Text = Math.Abs(kalan).ToString("#,##0.00###") + (kalan > 0 ? " (B)" : (kalan < 0 ? " (A)" : ""));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each line: gross is quantity × price, discount is gross × rate/100, net is gross
        /// minus discount, VAT is net × rate/100, and total is net plus VAT. Example: 10 × 25 = 250
        /// gross, 10% gives 25 discount and 225 net, 20% VAT gives 45, so the total is 270. The
        /// footer subtotal is the sum of net amounts, after discount.
        /// </summary>
        private void Hesapla()
        {
            decimal araToplam = 0, toplamKdv = 0, genelToplam = 0;
            decimal toplamMiktar = 0, toplamIskonto = 0;
            if (dtKalemler != null)
            {
                foreach (DataRow row in dtKalemler.Rows)
                {
                    // Deleted rows are skipped; reading their fields would throw.
                    if (row.RowState == DataRowState.Deleted) continue;

                    // Each value goes through the safe converters with 0 as the fallback argument.
                    // The VAT rate is read as an integer.
                    decimal mik = ToDecimalSafe(row["Miktar"], 0);
                    decimal fyt = ToDecimalSafe(row["BirimFiyat"], 0);
                    decimal isk = ToDecimalSafe(row["IskontoOrani"], 0);
                    int kdv = ToIntSafe(row["KdvOrani"], 0);

                    // Kalem bazlı KDV hesaplama
                    decimal satirBrut = mik * fyt;
                    decimal satirIskonto = satirBrut * (isk / 100);
                    decimal satirNet = satirBrut - satirIskonto;
                    decimal satirKdv = satirNet * ((decimal)kdv / 100);
                    decimal satirToplam = satirNet + satirKdv;

                    araToplam += satirNet;
                    toplamKdv += satirKdv;
                    genelToplam += satirToplam;
                    toplamMiktar += mik;
                    toplamIskonto += satirIskonto;
                }
            }
            // Each footer box is updated only if it exists, so a layout without some boxes still
            // works.
            if (txtAraToplam != null) txtAraToplam.Text = araToplam.ToString("#,##0.00###");
            if (txtToplamKdv != null) txtToplamKdv.Text = toplamKdv.ToString("#,##0.00###");
            if (txtGenelToplam != null) txtGenelToplam.Text = genelToplam.ToString("#,##0.00###");
            if (txtToplamMiktar != null) txtToplamMiktar.Text = toplamMiktar.ToString("#,##0.00###");
            if (txtToplamIskonto != null) txtToplamIskonto.Text = toplamIskonto.ToString("#,##0.00###");
        }
        /// <summary>
        /// Resets both ids and `_eskiFisNo` while keeping `_fisTuru`, so the new voucher keeps the
        /// current type.
        /// </summary>
        private void BtnYeniFis_Click(object sender, EventArgs e)
        {
            _fisId = 0;
            _sahaTeklifId = 0;
            _eskiFisNo = "";
            // The number is a prefix plus a timestamp to the second. Two presses within the same
            // second produce the same number.
            txtFisNo.Text = (IsTransferFisi() ? "TRF-" : "FIS-") + DateTime.Now.ToString("yyyyMMddHHmmss");
            dtKalemler.Rows.Clear();
            txtGenelAciklama.Text = "";
            deTarih.DateTime = DateTime.Now;
            // Transfers reload the depot lists. Other vouchers clear the account and reset the
            // balance panel to its default caption and empty texts.
            if (IsTransferFisi())
            {
                DepolariYukle();
            }
            else
            {
                sluCari.EditValue = null;
                if (gcCariBakiye != null) gcCariBakiye.Text = "Cari Hesap Bakiye";
                if (txtBorcBakiye != null) txtBorcBakiye.Text = "";
                if (txtAlacakBakiye != null) txtAlacakBakiye.Text = "";
                if (txtKalanBakiye != null) txtKalanBakiye.Text = "";
            }
            // With the lines cleared, `Hesapla` sets every footer total to zero.
            Hesapla();
            // Deferred for the same reason as on load: the new row and its editor open after the
            // current click handling has finished.
            this.BeginInvoke(new Action(() =>
            {
                gvKalemler.AddNewRow();
                gvKalemler.FocusedColumn = gvKalemler.Columns["UrunAdi"];
                gvKalemler.ShowEditor();
            }));
        }
    }
}
