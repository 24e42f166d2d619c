/*
 * Builds the report grid's right-click menu, handles its Excel, PDF and print toolbar actions, and
 * colors its rows and cells. A right-click on a column header adds save and reset layout items to
 * the built-in menu. A right-click on a row focuses that row, reads its account, stock, depot and
 * voucher IDs through the focused-row helpers, sets which context commands are enabled or visible,
 * and shows popupMenu1 at the mouse. RowStyle sets whole-row colors from movement type, direction
 * and report-specific columns. RowCellStyle then colors numeric money and quantity cells, except
 * on rows whose HareketID is negative, which keep RowStyle's highlight.
 */
using System;
using System.Drawing;
using Microsoft.Data.Sqlite;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Only column-header menus and row or cell hits are handled; a right-click anywhere else
        /// opens no menu.
        /// </summary>
        void GvRaporlar_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column && e.Menu != null)
            {
                var mnuSaveFull = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                {
                    // Saves the column layout first and then the splitter position, so one menu
                    // click stores both before the confirmation message appears.
                    SaveCurrentReportLayout();
                    SaveSplitterPosition();
                    DevExpress.XtraEditors.XtraMessageBox.Show("\"" + CurrentReportName + "\" raporu için sütun ve görünüm ayarları kaydedildi.", "Bilgi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                });
                mnuSaveFull.BeginGroup = true;
                mnuSaveFull.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("save/save");

                var mnuResetFull = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                {
                    ResetCurrentReportLayout();
                });
                mnuResetFull.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");

                e.Menu.Items.Add(mnuSaveFull);
                e.Menu.Items.Add(mnuResetFull);
            }
            else if (e.HitInfo.InRow || e.HitInfo.InRowCell)
            {
                // The clicked row has to be focused first, because every Get...FromFocusedRow call
                // below reads the focused row, not the row that was under the mouse.
                gvRaporlar.FocusedRowHandle = e.HitInfo.RowHandle;
                string curRaporAdi = GetSelectedReportName();
                int cId = GetCariIdFromFocusedRow();
                int sId = GetStokIdFromFocusedRow();

                string cariTipi = GetCariTipiFromFocusedRow(cId);
                // A null or empty account type counts as not a supplier. The match ignores case
                // and surrounding spaces, so " tedarikçi " would still equal TEDARIKCI if that
                // constant holds that word.
                bool isTedarikciMi = !string.IsNullOrEmpty(cariTipi) && cariTipi.Trim().Equals(TEDARIKCI, StringComparison.OrdinalIgnoreCase);

                if (btnCtxPasif != null) btnCtxPasif.Enabled = (cId > 0);

                if (btnCtxFiseGit != null)
                {
                    // For the listed voucher-type reports the command is always enabled; in any
                    // other report it is enabled only when the focused row has a voucher ID
                    // greater than zero.
                    btnCtxFiseGit.Enabled = (curRaporAdi == RAP_SATIS_FATURALARI ||
                                         curRaporAdi == RAP_ALIS_FATURALARI ||
                                         curRaporAdi == RAP_TUM_FISLER ||
                                         curRaporAdi == RAP_FIS_ARAMA ||
                                         curRaporAdi == RAP_SAHA_ISLEMLERI ||
                                         curRaporAdi == RAP_EBELGE_DURUM || GetFisIdFromFocusedRow() > 0);
                }

                bool isStokOrDepoRapor = SeciliRaporStokVeyaDepoMu(curRaporAdi);
                int depoId = GetDepoIdFromFocusedRow();

                if (btnCtxDepoDagilimi != null)
                {
                    // Rows without a stock ID hide this item and also disable it.
                    btnCtxDepoDagilimi.Visibility = sId > 0 ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                    btnCtxDepoDagilimi.Enabled = sId > 0;
                }

                if (btnCtxStokKartiAc != null)
                {
                    btnCtxStokKartiAc.Visibility = sId > 0 ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                    btnCtxStokKartiAc.Enabled = sId > 0;
                }

                if (btnCtxDepoTransferAc != null)
                {
                    // The transfer item also shows in stock or depot reports when the row has no
                    // stock ID. In the smart depot balancing report its caption changes to offer
                    // the suggested transfer.
                    btnCtxDepoTransferAc.Visibility = (isStokOrDepoRapor || sId > 0) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                    btnCtxDepoTransferAc.Caption = (curRaporAdi == RAP_DEPO_AKILLI_DENGELEME) ? "⚡ Önerilen Depo Transfer Fişini Hazırla" : "Depolar Arası Transfer Fişi Hazırla";
                }

                if (btnCtxDepoSayimAc != null)
                {
                    // The count item shows in stock or depot reports, or on any row that has a
                    // depot ID.
                    btnCtxDepoSayimAc.Visibility = (isStokOrDepoRapor || depoId > 0) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                }

                if (btnCtxStokHareket != null) btnCtxStokHareket.Enabled = (sId > 0);

                if (cId > 0)
                {
                    if (btnCtxWhatsApp != null) btnCtxWhatsApp.Enabled = true;
                    if (btnCtxMutabakat != null) btnCtxMutabakat.Enabled = true;

                    // For an account row, exactly one of payment and collection is enabled:
                    // payment for suppliers, collection for all other account types.
                    if (isTedarikciMi)
                    {
                        btnCtxOdeme.Enabled = true;
                        btnCtxTahsilat.Enabled = false;
                    }
                    else
                    {
                        btnCtxTahsilat.Enabled = true;
                        btnCtxOdeme.Enabled = false;
                    }
                }
                else
                {
                    // Without an account ID, every account-based command is disabled.
                    if (btnCtxWhatsApp != null) btnCtxWhatsApp.Enabled = false;
                    if (btnCtxMutabakat != null) btnCtxMutabakat.Enabled = false;
                    if (btnCtxTahsilat != null) btnCtxTahsilat.Enabled = false;
                    if (btnCtxOdeme != null) btnCtxOdeme.Enabled = false;
                }

                if (btnCtxGunSonuZRaporu != null) btnCtxGunSonuZRaporu.Visibility = (curRaporAdi == RAP_GUN_SONU) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                // Supply planning shows for the critical-stock, automatic-order and negative-stock
                // reports, or on any row that has a stock ID.
                if (btnCtxTedarikPlanlama != null) btnCtxTedarikPlanlama.Visibility = (curRaporAdi == RAP_KRITIK_STOK || curRaporAdi == RAP_OTOMATIK_SIPARIS_IHTIYAC || curRaporAdi == RAP_NEGATIF_STOKLAR || sId > 0) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

                MenuIconHelper.ShowPopup(popupMenu1, System.Windows.Forms.Control.MousePosition);
            }
        }

        /// <summary>
        /// Spaces are removed from the report name and the date is added as yyyyMMdd, so "Cari
        /// Liste" becomes "CariListe_" followed by eight digits. An empty name falls back to
        /// "Rapor".
        /// </summary>
        void BtnExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var safeName = string.IsNullOrEmpty(CurrentReportName) ? "Rapor" : CurrentReportName.Replace(" ", "");
            GridExportYardimcisi.ExportGrid(gridRaporlar, safeName + "_" + DateTime.Now.ToString("yyyyMMdd"));
        }

        void BtnPdf_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var safeName = string.IsNullOrEmpty(CurrentReportName) ? "Rapor" : CurrentReportName.Replace(" ", "");
            GridExportYardimcisi.ExportGrid(gridRaporlar, safeName + "_" + DateTime.Now.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// The print title is the report name, then " - Tarih: ", then today's date as dd.MM.yyyy.
        /// </summary>
        void BtnYazdir_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) { GridExportYardimcisi.Yazdir(gridRaporlar, gvRaporlar, CurrentReportName + " - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy")); }

        void GvRaporlar_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative row handles, such as group rows, are skipped.
            var view = sender as GridView; if (e.RowHandle < 0 || view == null) return;
            if (view.Columns["HareketID"] != null)
            {
                var valHid = view.GetRowCellValue(e.RowHandle, "HareketID");
                // A negative HareketID gets a yellow bold highlight. The early return means the
                // color rules below never apply to that row, and HighPriority lets this row
                // appearance take precedence over cell appearances.
                if (valHid != null && valHid != DBNull.Value && int.TryParse(valHid.ToString(), out int parsedHid) && parsedHid < 0)
                {
                    e.Appearance.BackColor = Color.LightGoldenrodYellow;
                    e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, 9F, FontStyle.Bold); e.HighPriority = true; return;
                }
            }
            // Missing columns give an empty string. The values are upper-cased with the current
            // culture before the keyword checks below.
            string det = view.Columns[COL_ISLEM_DETAYI] != null ? (view.GetRowCellValue(e.RowHandle, COL_ISLEM_DETAYI)?.ToString() ?? "").ToUpper() : "";
            string tip = view.Columns[COL_ISLEM_TIPI] != null ? (view.GetRowCellValue(e.RowHandle, COL_ISLEM_TIPI)?.ToString() ?? "").ToUpper() : "";
            string yon = view.Columns["Yön"] != null ? (view.GetRowCellValue(e.RowHandle, "Yön")?.ToString() ?? "").ToUpper() : "";
            // The income test comes before the expense test, so text that contains both keywords
            // turns green. Both branches return, so the report-specific backgrounds below apply
            // only to rows that match neither.
            if (det.Contains(TAHSILAT_LIKE) || det.Contains("GELİR") || tip.Contains(TAHSILAT_LIKE) || tip.Contains("GELİR") || yon == "GİRİŞ") { e.Appearance.ForeColor = Color.Green; e.HighPriority = true; return; }
            else if (det.Contains("ÖDEME") || det.Contains("GİDER") || det.Contains("ÇIKIŞ") || tip.Contains("ÖDEME") || tip.Contains("GİDER") || tip.Contains("ÇIKIŞ") || yon == "ÇIKIŞ") { e.Appearance.ForeColor = Color.Red; e.HighPriority = true; return; }
            if (CurrentReportName == RAP_DEPO_NEGATIF_KRITIK)
            {
                // A missing column or a value that cannot be parsed counts as 0. Negative stock
                // gets a light red background, zero gets light orange, and positive stock is left
                // unchanged.
                decimal val = view.Columns["Depodaki Mevcut"] != null ? SafeDec(view.GetRowCellValue(e.RowHandle, "Depodaki Mevcut")) : 0m;
                if (val < 0) { e.Appearance.BackColor = Color.FromArgb(255, 232, 232); }
                else if (val == 0) { e.Appearance.BackColor = Color.FromArgb(255, 246, 230); }
            }
            else if (CurrentReportName == RAP_DEPO_SAYIM_FARKLARI)
            {
                decimal fark = view.Columns["Net Fark Miktar"] != null ? SafeDec(view.GetRowCellValue(e.RowHandle, "Net Fark Miktar")) : 0m;
                // A shortage gets light red and a surplus gets light green; a difference of zero
                // keeps the default background.
                if (fark < 0) { e.Appearance.BackColor = Color.FromArgb(255, 235, 235); } else if (fark > 0) { e.Appearance.BackColor = Color.FromArgb(234, 248, 238); }
            }
            else if (CurrentReportName == RAP_SON_ALIS_YASLANDIRMA)
            {
                string yGrubu = view.Columns["Yaşlandırma Grubu"] != null ? view.GetRowCellValue(e.RowHandle, "Yaşlandırma Grubu")?.ToString() ?? "" : "";
                // Only the group text containing "90+" is highlighted.
                if (yGrubu.Contains("90+")) e.Appearance.BackColor = Color.FromArgb(255, 243, 224);
            }
            else if (CurrentReportName == RAP_ALACAK_YASLANDIRMA || CurrentReportName == RAP_RISKLI_CARILER)
            {
                // The delay stays 0 when the column is missing, because TryParse writes 0 to its
                // out value when parsing fails.
                int gecikme = 0; if (view.Columns["Gecikme (Gün)"] != null) int.TryParse(view.GetRowCellValue(e.RowHandle, "Gecikme (Gün)")?.ToString() ?? "0", out gecikme);
                string risk = view.Columns["Risk Durumu"] != null ? view.GetRowCellValue(e.RowHandle, "Risk Durumu")?.ToString() ?? "" : "";
                // The checks run from most to least severe. For example, 75 days gets orange, 45
                // days gets pale yellow, and "Kırmızı Liste" gets red whatever the delay.
                if (gecikme >= 90 || risk.Contains("Kırmızı Liste")) e.Appearance.BackColor = Color.FromArgb(255, 232, 232);
                else if (gecikme >= 60 || risk.Contains("Limit Aşımı")) e.Appearance.BackColor = Color.FromArgb(255, 243, 224);
                else if (gecikme >= 30) e.Appearance.BackColor = Color.FromArgb(255, 252, 225);
            }
        }

        void GvRaporlar_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var view = sender as GridView; if (e.RowHandle < 0 || e.Column == null) return;
            string col = e.Column.FieldName;
            if (view.Columns["HareketID"] != null)
            {
                var valHid = view.GetRowCellValue(e.RowHandle, "HareketID");
                // Cells of negative-HareketID rows are left unstyled here, so the row's yellow
                // bold highlight from RowStyle shows through.
                if (valHid != null && valHid != DBNull.Value && int.TryParse(valHid.ToString(), out int parsedHidCell) && parsedHidCell < 0) return;
            }
            // Money and quantity columns are picked by substring (such as "Bakiye") or by exact
            // name, including the dynamic per-depot columns in _dinamikDepoSutunlari.
            if (col.Contains("Bakiye") || col.Contains(BORC) || col.Contains(ALACAK) || col.Contains(KASA_TIP) || col.Contains("Kazanç") || col.Contains("Ciro") || col.Contains("Kâr") || col.Contains("Değeri") || col.Contains("Mevcut Stok") || col == COL_SATISLAR || col == COL_ALISLAR || col == "Tahsilatlar" || col == COL_OÖDEMELER || _dinamikDepoSutunlari.Contains(col) || col == "Depodaki Mevcut" || col == "Depo Mevcudu" || col == "Toplam Mevcut" || col == "Dönem Sonu Kalan" || col == "Kalan Stok" || col == "Net Fark Miktar" || col == "Net Maliyet Etkisi (TL)" || col == "Önerilen Sevk Miktarı" || col == "Son Alışa Göre Değer (TL)")
            {
                var val = view.GetRowCellValue(e.RowHandle, e.Column);
                // A value of 150 turns dark blue, -20 turns crimson, and 0 keeps its color. Every
                // value that parses is set to 9pt bold.
                if (val != null && val != DBNull.Value && decimal.TryParse(val.ToString(), out decimal d))
                {
                    if (d > 0) e.Appearance.ForeColor = Color.DarkBlue;
                    else if (d < 0) e.Appearance.ForeColor = Color.Crimson;
                    e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, 9F, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Returns 0 for null, DBNull or text that does not parse as a decimal, so callers can
        /// compare the result against zero without further checks.
        /// </summary>
        decimal SafeDec(object val) { if (val == null || val == DBNull.Value) return 0; return decimal.TryParse(val.ToString(), out decimal d) ? d : 0; }
    }
}
