/*
 * Builds and handles the right-click menu of the report grid gvRaporlar. SetupContextMenu creates
 * the menu buttons, wires each one to a handler or an inline lambda, and adds them to popupMenu1
 * in a fixed order. The handlers read the focused grid row through the GetCariId, GetCariTipi and
 * GetStokId helpers. Those helpers probe for whichever key column the current report has, and the
 * handlers then open a modal form for that account, stock item or depot. Several handlers call
 * BtnRaporGetir_Click afterwards to re-run the report so the grid shows the change. Column and
 * splitter layout is saved both from the menu and when the form closes.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        private void SetupContextMenu()
        {
            // Existing links are cleared first so that calling this method again does not append a
            // second copy of every entry to popupMenu1.
            popupMenu1.ClearLinks();

            btnCtxTahsilat = new DevExpress.XtraBars.BarButtonItem(barManager1, "Tahsilat Gir");
            btnCtxTahsilat.ImageOptions.ImageUri.Uri = "Currency";
            // Icon lookups are wrapped in try/catch so that a failing lookup leaves the button
            // without an SVG instead of stopping menu setup. The ?? falls back to a second icon
            // path when the first lookup returns null.
            try { btnCtxTahsilat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/currency") ?? MenuIconHelper.GetSvgImage("actions/currency"); } catch { }
            btnCtxTahsilat.ItemClick += BtnCtxTahsilat_ItemClick;

            btnCtxOdeme = new DevExpress.XtraBars.BarButtonItem(barManager1, "Ödeme Yap");
            btnCtxOdeme.ImageOptions.ImageUri.Uri = "Currency";
            try { btnCtxOdeme.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/currency") ?? MenuIconHelper.GetSvgImage("business/currency"); } catch { }
            btnCtxOdeme.ItemClick += BtnCtxOdeme_ItemClick;

            btnCtxWhatsApp = new DevExpress.XtraBars.BarButtonItem(barManager1, "WhatsApp ile Bakiye / Ekstre Gönder");
            btnCtxWhatsApp.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
            btnCtxWhatsApp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            // The report is re-run only when CariBakiyeEkstreGonder returns true. A send that was
            // not completed leaves the grid as it is, and no call is made at all when the focused
            // row has no account id.
            btnCtxWhatsApp.ItemClick += (a, b) => {
                int seciliCariId = GetCariIdFromFocusedRow();
                if (seciliCariId > 0 && WhatsAppYardimcisi.CariBakiyeEkstreGonder(seciliCariId, this, -1, null, null))
                {
                    BtnRaporGetir_Click(null, null);
                }
            };

            btnCtxMutabakat = new DevExpress.XtraBars.BarButtonItem(barManager1, "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)");
            try { btnCtxMutabakat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/signature") ?? MenuIconHelper.GetSvgImage("actions/print"); } catch { }
            btnCtxMutabakat.ItemClick += (a, b) => {
                int seciliCariId = GetCariIdFromFocusedRow();
                if (seciliCariId > 0)
                {
                    // The dialog is modal over this form and is disposed by the using block as
                    // soon as it closes.
                    using (var frmMutabakat = new LORBETOR._4.frmCariMutabakat(seciliCariId))
                    {
                        frmMutabakat.ShowDialog(this);
                    }
                }
            };

            btnCtxPasif = new DevExpress.XtraBars.BarButtonItem(barManager1, "Pasif Yap");
            btnCtxPasif.ImageOptions.ImageUri.Uri = "Cancel";
            try { btnCtxPasif.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel"); } catch { }
            btnCtxPasif.ItemClick += BtnCtxPasif_ItemClick;

            btnCtxFiseGit = new DevExpress.XtraBars.BarButtonItem(barManager1, "Fişe Git");
            btnCtxFiseGit.ImageOptions.ImageUri.Uri = "Forward";
            try { btnCtxFiseGit.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/forward"); } catch { }
            btnCtxFiseGit.ItemClick += BtnCtxFiseGit_ItemClick;

            btnCtxStokHareket = new DevExpress.XtraBars.BarButtonItem(barManager1, "Stok Hareketlerini Gör");
            btnCtxStokHareket.ImageOptions.ImageUri.Uri = "BOProduct";
            try { btnCtxStokHareket.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/boproduct"); } catch { }
            btnCtxStokHareket.ItemClick += BtnCtxStokHareket_ItemClick;

            var btnCtxYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Raporu Yazdır");
            btnCtxYazdir.ImageOptions.ImageUri.Uri = "Print";
            try { btnCtxYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print"); } catch { }
            // The print title is the current report name followed by today's date in dd.MM.yyyy
            // form.
            btnCtxYazdir.ItemClick += (a, b) => GridExportYardimcisi.Yazdir(gridRaporlar, gvRaporlar, CurrentReportName + " - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));

            var btnCtxExcel = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dışa Aktar");
            btnCtxExcel.ImageOptions.ImageUri.Uri = "ExportFile";
            try { btnCtxExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx"); } catch { }
            btnCtxExcel.ItemClick += (a, b) => {
                // Spaces are removed from the report name to form the file name, and "Rapor" is
                // used when there is no name. For example, "Cari Bakiye" becomes "CariBakiye_"
                // followed by today's date as yyyyMMdd.
                string reportNameSafe = string.IsNullOrEmpty(CurrentReportName) ? "Rapor" : CurrentReportName.Replace(" ", "");
                GridExportYardimcisi.ExportGrid(gridRaporlar, $"{reportNameSafe}_{DateTime.Now:yyyyMMdd}");
            };

            btnCtxGorunumKaydet = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            btnCtxGorunumKaydet.ImageOptions.ImageUri.Uri = "Save";
            try { btnCtxGorunumKaydet.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("save/save"); } catch { }
            btnCtxGorunumKaydet.ItemClick += (a, b) =>
            {
                // This saves the same layout and splitter pair that FrmRaporlar_FormClosing saves,
                // and then confirms the save to the user.
                SaveCurrentReportLayout();
                SaveSplitterPosition();
                XtraMessageBox.Show("\"" + CurrentReportName + "\" raporu için sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            btnCtxGorunumSifirla = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            btnCtxGorunumSifirla.ImageOptions.ImageUri.Uri = "Reset";
            try { btnCtxGorunumSifirla.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset"); } catch { }
            btnCtxGorunumSifirla.ItemClick += (a, b) =>
            {
                ResetCurrentReportLayout();
            };

            btnCtxGunSonuZRaporu = new DevExpress.XtraBars.BarButtonItem(barManager1, "Detaylı Gün Sonu Z Raporunu Aç");
            btnCtxGunSonuZRaporu.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            btnCtxGunSonuZRaporu.ItemClick += (a, b) =>
            {
                // The date starts as today. With a focused row, the row's Tarih value is used if
                // it parses as a date. If it does not, the filter's start date is used when it is
                // set. With no focused data row, today is kept.
                DateTime seciliTarih = DateTime.Today;
                if (gvRaporlar.FocusedRowHandle >= 0)
                {
                    object tarihObj = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Tarih");
                    if (tarihObj != null && DateTime.TryParse(tarihObj.ToString(), out DateTime parsedDate))
                    {
                        seciliTarih = parsedDate;
                    }
                    else if (dateBaslangic.DateTime != DateTime.MinValue)
                    {
                        seciliTarih = dateBaslangic.DateTime.Date;
                    }
                }

                using (var frmGunSonuZRaporu = new frmGunSonuZRaporu(seciliTarih))
                {
                    frmGunSonuZRaporu.ShowDialog(this);
                }
            };

            btnCtxTedarikPlanlama = new DevExpress.XtraBars.BarButtonItem(barManager1, "Tedarik ve Sipariş Planlama Merkezini Aç");
            btnCtxTedarikPlanlama.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/boproduct") ?? MenuIconHelper.GetSvgImage("actions/add");
            btnCtxTedarikPlanlama.ItemClick += (a, b) =>
            {
                using (var frm = new frmKritikStokSiparis())
                {
                    frm.ShowDialog(this);
                    // The report is re-run after the planning dialog closes, whatever result it
                    // returns.
                    BtnRaporGetir_Click(null, null);
                }
            };

            btnCtxDepoDagilimi = new DevExpress.XtraBars.BarButtonItem(barManager1, "Depo ve Varyant Dağılımını Gör (Çift Tablo)");
            try { btnCtxDepoDagilimi.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("chart/pie") ?? MenuIconHelper.GetSvgImage("business/boproduct"); } catch { }
            btnCtxDepoDagilimi.ItemClick += BtnCtxDepoDagilimi_ItemClick;

            btnCtxStokKartiAc = new DevExpress.XtraBars.BarButtonItem(barManager1, "Stok Kartını Aç / Düzenle");
            try { btnCtxStokKartiAc.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit") ?? MenuIconHelper.GetSvgImage("business/boproduct"); } catch { }
            btnCtxStokKartiAc.ItemClick += BtnCtxStokKartiAc_ItemClick;

            btnCtxDepoTransferAc = new DevExpress.XtraBars.BarButtonItem(barManager1, "Depolar Arası Transfer Fişi Hazırla");
            try { btnCtxDepoTransferAc.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/forward") ?? MenuIconHelper.GetSvgImage("actions/add"); } catch { }
            btnCtxDepoTransferAc.ItemClick += BtnCtxDepoTransferAc_ItemClick;

            btnCtxDepoSayimAc = new DevExpress.XtraBars.BarButtonItem(barManager1, "Seçili Depo İçin Sayım Fişi Aç");
            try { btnCtxDepoSayimAc.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/check") ?? MenuIconHelper.GetSvgImage("actions/add"); } catch { }
            btnCtxDepoSayimAc.ItemClick += BtnCtxDepoSayimAc_ItemClick;

            // The add order here is the order shown in the menu. The integer index used at the end
            // of this method depends on this order.
            popupMenu1.AddItem(btnCtxGunSonuZRaporu);
            popupMenu1.AddItem(btnCtxTedarikPlanlama);
            popupMenu1.AddItem(btnCtxTahsilat);
            popupMenu1.AddItem(btnCtxOdeme);
            popupMenu1.AddItem(btnCtxWhatsApp);
            popupMenu1.AddItem(btnCtxMutabakat);
            popupMenu1.AddItem(btnCtxPasif);
            popupMenu1.AddItem(btnCtxFiseGit);
            popupMenu1.AddItem(btnCtxStokHareket);
            popupMenu1.AddItem(btnCtxDepoDagilimi);
            popupMenu1.AddItem(btnCtxStokKartiAc);
            popupMenu1.AddItem(btnCtxDepoTransferAc);
            popupMenu1.AddItem(btnCtxDepoSayimAc);
            // BeginGroup draws a separator above the print entry and above the save-view entry.
            // This splits the menu into row actions, output actions and layout actions.
            popupMenu1.AddItem(btnCtxYazdir).BeginGroup = true;
            popupMenu1.AddItem(btnCtxExcel);
            popupMenu1.AddItem(btnCtxGorunumKaydet).BeginGroup = true;
            popupMenu1.AddItem(btnCtxGorunumSifirla);

            // Index 2 is the third link added, the collection button btnCtxTahsilat. This
            // explicitly keeps any group separator off it.
            popupMenu1.ItemLinks[2].BeginGroup = false;
        }

        private int GetCariIdFromFocusedRow()
        {
            // A negative handle means no data row is focused (for example a group row or no
            // selection), so -1 is returned as "no account".
            if (gvRaporlar.FocusedRowHandle < 0) return -1;
            // Column names are tried in this order, and the first existing column whose value
            // parses as an int wins. For example, if "Kodu" exists but holds a non-numeric code,
            // the lookup falls through to "Cari ID". If none match, -1 is returned.
            string[] keys = { "Kodu", "Cari ID", "CariID" };
            foreach (var keyName in keys)
            {
                if (gvRaporlar.Columns[keyName] != null)
                {
                    object val = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, keyName);
                    if (val != null && val != DBNull.Value && int.TryParse(val.ToString(), out int result)) return result;
                }
            }
            return -1;
        }

        private string GetCariTipiFromFocusedRow(int cariId)
        {
            // Supplier reports always yield TEDARIKCI without looking at the row or the database.
            if (CurrentReportName == RAP_TEDARIKCI_BORC || CurrentReportName == RAP_TEDARIKCI_STOK_ALIS)
            {
                return TEDARIKCI;
            }

            string cariTipi = "";
            if (gvRaporlar.FocusedRowHandle >= 0)
            {
                // Only the first of these columns that exists is read. If "Tipi" exists but is
                // empty, "Cari Tipi" is not checked, and the database lookup below is used
                // instead.
                if (gvRaporlar.Columns["Tipi"] != null)
                    cariTipi = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Tipi")?.ToString() ?? "";
                else if (gvRaporlar.Columns["Cari Tipi"] != null)
                    cariTipi = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Cari Tipi")?.ToString() ?? "";
                else if (gvRaporlar.Columns["CariTipi"] != null)
                    cariTipi = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "CariTipi")?.ToString() ?? "";
            }

            // The type is read from Cariler only when the grid gave nothing and the id is
            // positive.
            if (string.IsNullOrEmpty(cariTipi) && cariId > 0)
            {
                // Any connection or query error is swallowed, which leaves cariTipi empty so that
                // the default below applies.
                try
                {
                    using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        con.Open();
                        SqlCommand cmd = new SqlCommand("SELECT CariTipi FROM Cariler WHERE CariID = @cid", con);
                        cmd.Parameters.AddWithValue("@cid", cariId);
                        object tipiVal = cmd.ExecuteScalar();
                        if (tipiVal != null && tipiVal != DBNull.Value)
                        {
                            cariTipi = tipiVal.ToString();
                        }
                    }
                }
                catch { }
            }

            if (!string.IsNullOrEmpty(cariTipi)) return cariTipi;
            // When neither the grid nor the database supplied a type, the account is treated as
            // MUSTERI.
            return MUSTERI;
        }

        private int GetStokIdFromFocusedRow()
        {
            if (gvRaporlar.FocusedRowHandle < 0) return -1;
            // Only a StokID column is accepted here. Reports without it return -1, and the
            // stock-based menu actions then do nothing.
            if (gvRaporlar.Columns["StokID"] != null)
            {
                object val = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "StokID");
                if (val != null && val != DBNull.Value && int.TryParse(val.ToString(), out int result)) return result;
            }
            return -1;
        }

        private void BtnCtxDepoDagilimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            int stokId = GetStokIdFromFocusedRow();
            // Without a positive stock id the handler exits silently.
            if (stokId <= 0) return;

            string urunAdi = (gvRaporlar.FocusedRowHandle >= 0 && gvRaporlar.Columns["Ürün Adı"] != null) 
                ? gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Ürün Adı")?.ToString() ?? "" 
                : "";

            // The distribution dialog returns a depot id chosen by the user. A positive result is
            // passed to frmStokHareketleri, and zero or less ends the handler.
            int secilenDepoId = LORBETOR._4.frmStokYonetimi.DepoDagilimiDialogGoster(this, stokId, urunAdi);
            if (secilenDepoId > 0)
            {
                using (var frm = new LORBETOR._4.frmStokHareketleri(secilenDepoId))
                {
                    frm.ShowDialog(this);
                }
            }
        }

        private void BtnCtxStokKartiAc_ItemClick(object sender, ItemClickEventArgs e)
        {
            int stokId = GetStokIdFromFocusedRow();
            if (stokId <= 0) return;

            using (var frm = new LORBETOR._4.frmStokKarti(stokId))
            {
                // The report is re-run only when the stock card closes with OK.
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    BtnRaporGetir_Click(null, null);
                }
            }
        }

        private void BtnCtxDepoTransferAc_ItemClick(object sender, ItemClickEventArgs e)
        {
            int stokId = GetStokIdFromFocusedRow();
            int kaynakDepoId = 0;
            int hedefDepoId = 0;
            decimal oncelikSevkMiktari = 0;

            // Source and target depots come from KaynakDepoID and HedefDepoID when those columns
            // exist. A plain DepoID column fills the gap on one side, and the suggested shipment
            // quantity is read through SafeDec.
            if (gvRaporlar.FocusedRowHandle >= 0)
            {
                if (gvRaporlar.Columns["KaynakDepoID"] != null)
                    int.TryParse(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "KaynakDepoID")?.ToString() ?? "0", out kaynakDepoId);
                
                if (gvRaporlar.Columns["HedefDepoID"] != null)
                    int.TryParse(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "HedefDepoID")?.ToString() ?? "0", out hedefDepoId);

                // On reports other than RAP_DEPO_NEGATIF_KRITIK, DepoID is taken as the source
                // depot.
                if (kaynakDepoId <= 0 && gvRaporlar.Columns["DepoID"] != null && CurrentReportName != RAP_DEPO_NEGATIF_KRITIK)
                    int.TryParse(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "DepoID")?.ToString() ?? "0", out kaynakDepoId);
                
                // On RAP_DEPO_NEGATIF_KRITIK the row's depot is the one needing stock, so DepoID
                // becomes the target. For example, a row with DepoID 5 gives target 5 with the
                // source still 0.
                if (hedefDepoId <= 0 && gvRaporlar.Columns["DepoID"] != null && CurrentReportName == RAP_DEPO_NEGATIF_KRITIK)
                    int.TryParse(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "DepoID")?.ToString() ?? "0", out hedefDepoId);

                if (gvRaporlar.Columns["Önerilen Sevk Miktarı"] != null)
                    oncelikSevkMiktari = SafeDec(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Önerilen Sevk Miktarı"));
            }

            // If there is still no source, the depot selected in the filter is used, but only when
            // it differs from the target. In the example above, a selected depot 3 becomes the
            // source, while a selected depot 5 leaves the source at 0.
            if (kaynakDepoId <= 0 && GetSeciliDepoId() > 0 && GetSeciliDepoId() != hedefDepoId)
            {
                kaynakDepoId = GetSeciliDepoId();
            }

            // A missing stock id is passed as 0, so the transfer form still opens. The report is
            // re-run only on OK.
            using (var frm = new frmDepoTransfer(stokId > 0 ? stokId : 0, 0, kaynakDepoId, hedefDepoId, oncelikSevkMiktari))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    BtnRaporGetir_Click(null, null);
                }
            }
        }

        private void BtnCtxDepoSayimAc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The focused row's depot is tried first, then the filter's selected depot. If neither
            // is positive, 0 is passed.
            int depoId = GetDepoIdFromFocusedRow();
            if (depoId <= 0) depoId = GetSeciliDepoId();

            using (var frm = new frmDepoSayimFisi(depoId > 0 ? depoId : 0, 0))
            {
                frm.ShowDialog(this);
                // The report is re-run after the count form closes, whatever its result.
                BtnRaporGetir_Click(null, null);
            }
        }

        private void BtnCtxStokHareket_ItemClick(object sender, ItemClickEventArgs e)
        {
            int stokId = GetStokIdFromFocusedRow();
            if (stokId <= 0) return;

            using (var frm = new LORBETOR._4.frmStokHareketleri(stokId))
            {
                frm.ShowDialog(this);
            }
        }

        private void BtnCtxTahsilat_ItemClick(object sender, ItemClickEventArgs e)
        {
            int cariId = GetCariIdFromFocusedRow();
            if (cariId <= 0) return;
            string cariTipi = GetCariTipiFromFocusedRow(cariId);
            // The focused account's id and its resolved type are passed to
            // frmHareketGirDegistirSil. The report is re-run only when that form returns OK.
            using (var frm = new frmHareketGirDegistirSil(cariId, cariTipi, 0, true, 0))
            {
                if (frm.ShowDialog() == DialogResult.OK) BtnRaporGetir_Click(null, null);
            }
        }

        private void BtnCtxOdeme_ItemClick(object sender, ItemClickEventArgs e)
        {
            int cariId = GetCariIdFromFocusedRow();
            if (cariId <= 0) return;
            string cariTipi = GetCariTipiFromFocusedRow(cariId);
            // This uses the same form and the same arguments as the collection handler, and also
            // refreshes only on OK.
            using (var frm = new frmHareketGirDegistirSil(cariId, cariTipi, 0, true, 0))
            {
                if (frm.ShowDialog() == DialogResult.OK) BtnRaporGetir_Click(null, null);
            }
        }

        private void BtnCtxPasif_ItemClick(object sender, ItemClickEventArgs e)
        {
            int cariId = GetCariIdFromFocusedRow();
            if (cariId <= 0) return;
            // Nothing is written unless the user answers Yes. The update sets AktifMi to 0 for
            // this CariID only, and the report is then re-run.
            if (XtraMessageBox.Show("Bu cariyi pasif listesine taşımak istediğinize emin misiniz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand("UPDATE Cariler SET AktifMi = 0 WHERE CariID = @cid", con);
                    cmd.Parameters.AddWithValue("@cid", cariId);
                    cmd.ExecuteNonQuery();
                }
                BtnRaporGetir_Click(null, null);
            }
        }

        private void FrmRaporlar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Layout and splitter position are saved on every close, so adjustments persist
            // without using the menu.
            SaveCurrentReportLayout();
            SaveSplitterPosition();
        }

        private void FrmRaporlar_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form. F5 re-runs the report and is marked handled so that the key
            // does not reach other controls.
            if (e.KeyCode == Keys.Escape) { this.Close(); }
            else if (e.KeyCode == Keys.F5) { BtnRaporGetir_Click(null, null); e.Handled = true; }
        }

        private void GvRaporlar_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each wheel notch moves the grid's top row by three rows. Marking the DevExpress
            // event args as handled stops the grid's own wheel scrolling from also applying.
            if (e.Delta > 0) gvRaporlar.TopRowIndex -= 3;
            else gvRaporlar.TopRowIndex += 3;
            ((DevExpress.Utils.DXMouseEventArgs)e).Handled = true;
        }
    }
}
