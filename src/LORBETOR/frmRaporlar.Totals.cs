/*
 * Fills the report footer with totals computed from the rows of a DevExpress GridView, for the
 * report picked by the key in secili. TabloyuEkranaBas first shows the row count, then makes one
 * pass over the rows. That pass adds cell values into six shared accumulators, chosen by which
 * columns the grid carries. A long chain of comparisons against the RAP_ report constants then
 * picks the wording for lblTopBorc, lblTopAlacak and lblNetBakiye. Many branches ignore the shared
 * accumulators and re-scan the rows for their own columns. Every summed cell passes through
 * SafeDec, and computed amounts use two decimals, except tonnage, which uses three.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using Krypton.Toolkit;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Linq.Expressions;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace LORBETOR._4
{
    public partial class frmRaporlar : XtraForm
    {
        /// <summary>
        /// Rebuilds every footer text from scratch on each call, reading row handles 0 to
        /// RowCount-1 of the given view. A secili value that matches none of the RAP_ constants
        /// below falls through to the generic Borç/Alacak/NET branch at the end.
        /// </summary>
        private void TabloyuEkranaBas(GridView view, string secili)
        {
            // A null view returns before anything is written, so all labels, including the record
            // count, keep their previous text.
            if (view == null) return;

            // The count is taken before the negative-HareketID skip below, so skipped rows are
            // still counted here.
            lblKayitSayisi.Text = "Listelenen Kayıt: " + view.RowCount;

            // Shared accumulators filled by the first pass; only some report branches read them,
            // while others sum their own columns. In the process-list case borc ends up holding a
            // quantity, not money.
            decimal borc = 0, alacak = 0, topSatis = 0, topAlis = 0, topTahsilat = 0, topOdeme = 0;

            // The column tests in the else-if chain depend only on which columns the view has,
            // never on row data, so every row of a given grid takes the same branch.
            for (int i = 0; i < view.RowCount; i++)
            {
                if (view.Columns["HareketID"] != null)
                {
                    // A row whose HareketID parses as a negative integer is left out of all
                    // first-pass totals. An empty or non-numeric HareketID does not skip the row,
                    // because TryParse fails and the && short-circuits.
                    if (int.TryParse(view.GetRowCellValue(i, "HareketID")?.ToString(), out int hId) && hId < 0) continue;
                }

                // A grid carrying both collection and payment columns is handled here first, so it
                // never reaches the single-column cases below, even if it also has one of those
                // columns.
                if (view.Columns["Tahsilatlar"] != null && view.Columns[COL_OÖDEMELER] != null)
                {
                    topTahsilat += SafeDec(view.GetRowCellValue(i, "Tahsilatlar"));
                    topOdeme += SafeDec(view.GetRowCellValue(i, COL_OÖDEMELER));
                    // Sales and purchases are added only when the sales column exists; the
                    // purchase column is then read without its own column check.
                    if (view.Columns[COL_SATISLAR] != null)
                    {
                        topSatis += SafeDec(view.GetRowCellValue(i, COL_SATISLAR));
                        topAlis += SafeDec(view.GetRowCellValue(i, COL_ALISLAR));
                    }
                }
                else if (view.Columns[COL_BEKLEYEN] != null)
                {
                    // Each of the following branches feeds one column into either borc or alacak.
                    // Because only one branch runs per grid, at most one of the two ever becomes
                    // non-zero.
                    borc += SafeDec(view.GetRowCellValue(i, COL_BEKLEYEN));
                }
                else if (view.Columns[COL_KALAN_BORC] != null)
                {
                    alacak += SafeDec(view.GetRowCellValue(i, COL_KALAN_BORC));
                }
                else if (view.Columns[COL_TOPLAM_CIRO] != null)
                {
                    // Turnover goes to alacak when the grid also has the purchased-quantity
                    // column, which is what RAP_COK_ALIS prints. Otherwise it goes to borc, which
                    // RAP_COK_SATIS and the ciro reports print.
                    if (view.Columns[COL_ALINAN_ADET] != null)
                        alacak += SafeDec(view.GetRowCellValue(i, COL_TOPLAM_CIRO));
                    else
                        borc += SafeDec(view.GetRowCellValue(i, COL_TOPLAM_CIRO));
                }
                else if (view.Columns[COL_TOPLAM_KAZANC] != null)
                {
                    // Earnings also land in borc, but only when the grid has no COL_TOPLAM_CIRO
                    // column, because that test comes first.
                    borc += SafeDec(view.GetRowCellValue(i, COL_TOPLAM_KAZANC));
                }
                else if (view.Columns[COL_ISLEM_DETAYI] != null && view.Columns["Toplam Tutar"] != null && view.Columns["Tipi"] != null)
                {
                    // Process-list grids add Miktar to borc for every row regardless of type. The
                    // amount is routed by the pair of account type and process type; a pair
                    // matching none of the six cases adds the amount nowhere.
                    decimal adet = SafeDec(view.GetRowCellValue(i, "Miktar"));
                    decimal ciro = SafeDec(view.GetRowCellValue(i, "Toplam Tutar"));
                    string sTipi = view.GetRowCellValue(i, "Tipi")?.ToString() ?? "";
                    string iTip = view.GetRowCellValue(i, COL_ISLEM_TIPI)?.ToString() ?? "";

                    borc += adet;
                    // Example: a row with Tipi equal to MUSTERI, process type ALACAK and Toplam
                    // Tutar 500 adds 500 to topTahsilat; with BORC instead, it adds 500 to
                    // topSatis. KASA_TIP rows map ALACAK to collection and BORC to payment, like
                    // customers.
                    if (sTipi == MUSTERI && iTip == ALACAK) topTahsilat += ciro;
                    else if (sTipi == TEDARIKCI && iTip == BORC) topOdeme += ciro;
                    else if (sTipi == MUSTERI && iTip == BORC) topSatis += ciro;
                    else if (sTipi == TEDARIKCI && iTip == ALACAK) topAlis += ciro;
                    else if (sTipi == KASA_TIP && iTip == ALACAK) topTahsilat += ciro;
                    else if (sTipi == KASA_TIP && iTip == BORC) topOdeme += ciro;
                }
            }

            // Both cash reports show the same two totals but derive the current balance
            // differently.
            if (secili == RAP_GENEL_KASA || secili == RAP_DETAYLI_KASA)
            {
                lblTopBorc.Text = "Top. Tahsilat: " + topTahsilat.ToString("N2") + " TL";
                lblTopAlacak.Text = "Top. Ödeme: " + topOdeme.ToString("N2") + " TL";

                if (secili == RAP_DETAYLI_KASA)
                {
                    // The detailed cash balance is derived from the listed rows. For example,
                    // 12.000 collected and 15.000 paid gives -3.000, shown in crimson.
                    decimal netBakiye = topTahsilat - topOdeme;
                    lblNetBakiye.Text = "GÜNCEL KASA: " + netBakiye.ToString("N2") + " TL";
                    lblNetBakiye.Appearance.ForeColor = netBakiye >= 0 ? Color.DarkGreen : Color.Crimson;
                }
                else
                {
                    // The general cash balance is the running-total cell of the last row, not a
                    // sum. It therefore depends on the view's current row order, and any change
                    // that puts a different row last changes the figure.
                    if (view.Columns[COL_KASA_YURUYEN] != null && view.RowCount > 0)
                    {
                        int lastIdx = view.RowCount - 1;
                        decimal sonBakiye = SafeDec(view.GetRowCellValue(lastIdx, COL_KASA_YURUYEN));
                        lblNetBakiye.Text = "GÜNCEL KASA: " + sonBakiye.ToString("N2") + " TL";
                        lblNetBakiye.Appearance.ForeColor = sonBakiye >= 0 ? Color.DarkGreen : Color.Crimson;
                    }
                    else
                    {
                        // This zero is literal text and does not go through N2 formatting like the
                        // other amounts.
                        lblNetBakiye.Text = "GÜNCEL KASA: 0,00 TL";
                        lblNetBakiye.Appearance.ForeColor = Color.Black;
                    }
                }
            }
            else if (secili == RAP_GUN_SONU || secili == RAP_AYLIK_FINANS_OZET)
            {
                // Daily and monthly summaries use all four first-pass totals. Net cash counts only
                // collections minus payments, so sales and purchases never move it.
                lblTopBorc.Text = "Top. Satış: " + topSatis.ToString("N2") + " TL | Top. Alış: " + topAlis.ToString("N2") + " TL";
                lblTopAlacak.Text = "Top. Tahsilat: " + topTahsilat.ToString("N2") + " TL | Top. Ödeme: " + topOdeme.ToString("N2") + " TL";
                decimal net = topTahsilat - topOdeme;
                lblNetBakiye.Text = "NET KASA: " + net.ToString("N2") + " TL";
                lblNetBakiye.Appearance.ForeColor = net >= 0 ? Color.DarkGreen : Color.Crimson;
            }
            else if (secili == RAP_COK_SATIS)
            {
                // The other two labels are blanked so figures from a previously selected report do
                // not stay visible; their colour is left as it was.
                lblTopBorc.Text = "Toplam Satış (Ciro): " + borc.ToString("N2") + " TL";
                lblTopAlacak.Text = "";
                lblNetBakiye.Text = "";
            }
            else if (secili == RAP_COK_ALIS)
            {
                lblTopBorc.Text = "";
                // This total is filled only when the grid has both COL_TOPLAM_CIRO and
                // COL_ALINAN_ADET.
                lblTopAlacak.Text = "Toplam Alış (Ciro): " + alacak.ToString("N2") + " TL";
                lblNetBakiye.Text = "";
            }
            else if (secili == RAP_EN_COK_CIRO || secili == RAP_EN_COK_HAREKET)
            {
                // borc holds either the COL_TOPLAM_CIRO total (grid without COL_ALINAN_ADET) or
                // the COL_TOPLAM_KAZANC total, depending on which the first pass matched.
                lblTopBorc.Text = "Toplam Kazanç (Ciro): " + borc.ToString("N2") + " TL";
                lblTopAlacak.Text = "";
                lblNetBakiye.Text = "";
            }
            else if (secili == RAP_ISLEMLER)
            {
                // Here borc is the summed Miktar column, a quantity, which is why no TL follows
                // it.
                lblTopBorc.Text = "İşlem Adeti: " + view.RowCount + " | Toplam Miktar: " + borc.ToString("N2");
                lblTopAlacak.Text = "Satış: " + topSatis.ToString("N2") + " TL | Alış: " + topAlis.ToString("N2") + " TL";
                lblNetBakiye.Text = "Tahsilat: " + topTahsilat.ToString("N2") + " TL | Ödeme: " + topOdeme.ToString("N2") + " TL";
                // Black replaces any green or crimson that an earlier report left on this label.
                lblNetBakiye.Appearance.ForeColor = Color.Black;
            }
            else if (secili == RAP_SATIS_FATURALARI || secili == RAP_ALIS_FATURALARI || secili == RAP_TUM_FISLER || secili == RAP_FIS_ARAMA || secili == RAP_EBELGE_DURUM)
            {
                // Invoice and receipt reports re-scan every row, without the negative-HareketID
                // skip of the first pass. A column missing from the grid leaves its total at zero.
                decimal topFatura = 0, topKdv = 0, topAratoplam = 0;
                for (int i = 0; i < view.RowCount; i++)
                {
                    if (view.Columns["Genel Toplam"] != null) topFatura += SafeDec(view.GetRowCellValue(i, "Genel Toplam"));
                    if (view.Columns["Toplam KDV"] != null) topKdv += SafeDec(view.GetRowCellValue(i, "Toplam KDV"));
                    if (view.Columns["Ara Toplam"] != null) topAratoplam += SafeDec(view.GetRowCellValue(i, "Ara Toplam"));
                }
                lblTopBorc.Text = "Ara Toplam: " + topAratoplam.ToString("N2") + " TL";
                lblTopAlacak.Text = "Toplam KDV: " + topKdv.ToString("N2") + " TL";
                lblNetBakiye.Text = "Genel Toplam: " + topFatura.ToString("N2") + " TL";
                lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_SAHA_ISLEMLERI)
            {
                // Field-operation totals come from their own loop; the shared accumulators are not
                // used.
                decimal topCiro = 0, topTahsil = 0;
                for (int i = 0; i < view.RowCount; i++)
                {
                    if (view.Columns["Satış Tutarı"] != null) topCiro += SafeDec(view.GetRowCellValue(i, "Satış Tutarı"));
                    if (view.Columns["Tahsilat Tutarı"] != null) topTahsil += SafeDec(view.GetRowCellValue(i, "Tahsilat Tutarı"));
                }
                lblTopBorc.Text = "Toplam Ciro: " + topCiro.ToString("N2") + " TL";
                lblTopAlacak.Text = "Toplam Tahsilat: " + topTahsil.ToString("N2") + " TL";
                // The remainder is turnover minus collections, e.g. 10.000 sold and 7.500
                // collected shows 2.500. The colour stays green even when the result is negative.
                lblNetBakiye.Text = "Ciro - Tahs. Kalanı: " + (topCiro - topTahsil).ToString("N2") + " TL";
                lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_MOBIL_KULLANICI_OZET)
            {
                decimal genelToplam = 0;
                // The column check sits inside the loop, so a grid without this column still loops
                // RowCount times and shows a total of zero.
                for (int i = 0; i < view.RowCount; i++) if (view.Columns["Toplam Tutar (TL)"] != null) genelToplam += SafeDec(view.GetRowCellValue(i, "Toplam Tutar (TL)"));
                // Only the middle label carries a value; the outer two are cleared.
                lblTopBorc.Text = ""; lblTopAlacak.Text = "Genel Toplam: " + genelToplam.ToString("N2") + " TL"; lblNetBakiye.Text = "";
            }
            else if (secili == RAP_ISKONTO_RAPORU)
            {
                decimal isk = 0;
                // Same single-total pattern: discount amounts summed into the middle label, with
                // the outer labels cleared.
                for (int i = 0; i < view.RowCount; i++) if (view.Columns["İskonto Tutarı"] != null) isk += SafeDec(view.GetRowCellValue(i, "İskonto Tutarı"));
                lblTopBorc.Text = ""; lblTopAlacak.Text = "Toplam İskonto: " + isk.ToString("N2") + " TL"; lblNetBakiye.Text = "";
            }
            else if (secili == RAP_KDV_RAPORU)
            {
                decimal kdv = 0;
                // The VAT total here comes from a line-level column, which is named differently
                // from the invoice branch's Toplam KDV.
                for (int i = 0; i < view.RowCount; i++) if (view.Columns["KDV Tutarı"] != null) kdv += SafeDec(view.GetRowCellValue(i, "KDV Tutarı"));
                lblTopBorc.Text = ""; lblTopAlacak.Text = "Toplam KDV: " + kdv.ToString("N2") + " TL"; lblNetBakiye.Text = "";
            }
            else if (secili == RAP_EN_COK_SATAN)
            {
                decimal cS = 0;
                // Sums COL_TOPLAM_CIRO directly, independent of the COL_ALINAN_ADET split the
                // first pass applies to the same column.
                for (int i = 0; i < view.RowCount; i++) if (view.Columns[COL_TOPLAM_CIRO] != null) cS += SafeDec(view.GetRowCellValue(i, COL_TOPLAM_CIRO));
                lblTopBorc.Text = ""; lblTopAlacak.Text = "Toplam Ciro: " + cS.ToString("N2") + " TL"; lblNetBakiye.Text = "";
            }
            // ⭐ v1.4 CARİ FİNANS KARTI TOPLAMLARI
            else if (secili == RAP_PORTFOY_CEKLER || secili == RAP_ODENECEK_FIRMA_CEKLER || secili == RAP_PORTFOY_SENETLER || secili == RAP_ODENECEK_SENETLER ||
                     secili == RAP_YAKLASAN_CEK_SENET || secili == RAP_GECIKMIS_CEK_SENET || secili == RAP_TAHSILDE_CEK_SENET || secili == RAP_CIRO_CEK_SENET ||
                     secili == RAP_TAHSIL_EDILEN_CEK_SENET || secili == RAP_KARSILIKSIZ_PROTESTO || secili == RAP_CARI_BAZLI_CEK_SENET || secili == RAP_AYLIK_VADE_DAGILIS)
            {
                // One loop serves three grid shapes. For each row, the first present of Tutar,
                // Bekleyen Evrak Tutarı or Toplam Bekleyen Giriş decides which companion columns
                // are also read, so topA and topB stay zero for the plain document lists.
                decimal toplamEvrak = 0, topA = 0, topB = 0;
                for (int i = 0; i < view.RowCount; i++)
                {
                    if (view.Columns["Tutar"] != null) toplamEvrak += SafeDec(view.GetRowCellValue(i, "Tutar"));
                    else if (view.Columns["Bekleyen Evrak Tutarı"] != null) { toplamEvrak += SafeDec(view.GetRowCellValue(i, "Bekleyen Evrak Tutarı")); topA += SafeDec(view.GetRowCellValue(i, "Genel Evrak Hacmi")); }
                    else if (view.Columns["Toplam Bekleyen Giriş"] != null) { toplamEvrak += SafeDec(view.GetRowCellValue(i, "Toplam Bekleyen Giriş")); topA += SafeDec(view.GetRowCellValue(i, "Toplam Ödenecek Çıkış")); topB += SafeDec(view.GetRowCellValue(i, "Net Nakit Pozisyonu")); }
                }
                if (secili == RAP_AYLIK_VADE_DAGILIS)
                {
                    lblTopBorc.Text = "Toplam Bekleyen Giriş: " + toplamEvrak.ToString("N2") + " TL";
                    lblTopAlacak.Text = "Toplam Ödenecek Çıkış: " + topA.ToString("N2") + " TL";
                    lblNetBakiye.Text = "NET NAKİT DURUMU: " + topB.ToString("N2") + " TL";
                    // Green when the net is zero or positive, crimson below zero.
                    lblNetBakiye.Appearance.ForeColor = topB >= 0 ? Color.DarkGreen : Color.Crimson;
                }
                else if (secili == RAP_CARI_BAZLI_CEK_SENET)
                {
                    lblTopBorc.Text = "Bekleyen Evrak Tutarı: " + toplamEvrak.ToString("N2") + " TL";
                    lblTopAlacak.Text = "Genel Portföy Hacmi: " + topA.ToString("N2") + " TL";
                    // For the per-account report the third label shows how many accounts are
                    // listed, not an amount.
                    lblNetBakiye.Text = "Listelenen Cari: " + view.RowCount;
                    lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
                }
                else { lblTopBorc.Text = "Listelenen Evrak Tutarı: " + toplamEvrak.ToString("N2") + " TL"; lblTopAlacak.Text = "Kayıt Sayısı: " + view.RowCount; lblNetBakiye.Text = ""; }
            }
            // ⭐ TÜM DEPO RAPORLARI
            else if (secili == RAP_DEPO_CAPRAZ_MATRIS)
            {
                // The stock quantity is printed without TL because it is a quantity; the cost and
                // sale-value totals are in TL.
                decimal tToplam = 0, tMaliyet = 0, tSatisDegeri = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Toplam Mevcut"] != null) tToplam += SafeDec(view.GetRowCellValue(i, "Toplam Mevcut")); if (view.Columns["Envanter Maliyeti (TL)"] != null) tMaliyet += SafeDec(view.GetRowCellValue(i, "Envanter Maliyeti (TL)")); if (view.Columns["Envanter Satış Değeri (TL)"] != null) tSatisDegeri += SafeDec(view.GetRowCellValue(i, "Envanter Satış Değeri (TL)")); }
                lblTopBorc.Text = "Toplam Stok Miktarı: " + tToplam.ToString("N2"); lblTopAlacak.Text = "Envanter Maliyeti: " + tMaliyet.ToString("N2") + " TL"; lblNetBakiye.Text = "SATIŞ DEĞERİ: " + tSatisDegeri.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_DEPO_DONEMSEL_MIZAN)
            {
                // Opening and closing balances are quantities; only the cost total is shown in TL.
                decimal mDevir = 0, mSonKalan = 0, mMaliyet = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Dönem Başı Devir"] != null) mDevir += SafeDec(view.GetRowCellValue(i, "Dönem Başı Devir")); if (view.Columns["Dönem Sonu Kalan"] != null) mSonKalan += SafeDec(view.GetRowCellValue(i, "Dönem Sonu Kalan")); if (view.Columns["Envanter Maliyeti (TL)"] != null) mMaliyet += SafeDec(view.GetRowCellValue(i, "Envanter Maliyeti (TL)")); }
                lblTopBorc.Text = "Dönem Başı Devir: " + mDevir.ToString("N2"); lblTopAlacak.Text = "Dönem Sonu Kalan: " + mSonKalan.ToString("N2"); lblNetBakiye.Text = "DÖNEM SONU MALİYET: " + mMaliyet.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_DEPO_NEGATIF_KRITIK)
            {
                int negAdet = 0; decimal tedarikTop = 0;
                for (int i = 0; i < view.RowCount; i++)
                {
                    // A row counts as negative only when the column exists and its value is below
                    // zero. Without the column the value is taken as 0, so no row is counted.
                    if ((view.Columns["Depodaki Mevcut"] != null ? SafeDec(view.GetRowCellValue(i, "Depodaki Mevcut")) : 0) < 0) negAdet++;
                    if (view.Columns["Tahmini Tedarik Maliyeti (TL)"] != null) tedarikTop += SafeDec(view.GetRowCellValue(i, "Tahmini Tedarik Maliyeti (TL)"));
                }
                // The warning total is the full row count, so it also includes critical rows whose
                // stock is not negative.
                lblTopBorc.Text = "Negatif Depo Kalemi: " + negAdet + " | Toplam Uyarı: " + view.RowCount; lblTopAlacak.Text = ""; lblNetBakiye.Text = "TEDARİK MALİYETİ: " + tedarikTop.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.Crimson;
            }
            else if (secili == RAP_DEPO_AKILLI_DENGELEME)
            {
                decimal sevkMiktari = 0, transferMaliyet = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Önerilen Sevk Miktarı"] != null) sevkMiktari += SafeDec(view.GetRowCellValue(i, "Önerilen Sevk Miktarı")); if (view.Columns["Sevk Maliyet Değeri (TL)"] != null) transferMaliyet += SafeDec(view.GetRowCellValue(i, "Sevk Maliyet Değeri (TL)")); }
                // The balanceable-item count is simply the number of listed rows.
                lblTopBorc.Text = "Dengelenebilir Kalem: " + view.RowCount; lblTopAlacak.Text = "Önerilen Sevk Miktarı: " + sevkMiktari.ToString("N2"); lblNetBakiye.Text = "İÇ TRANSFER DEĞERİ: " + transferMaliyet.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_DEPO_TRANSFER_ANALIZI || secili == RAP_DEPO_TRANSFER_MATRIS_OZET)
            {
                decimal trMiktar = 0, trTutar = 0;
                // Detail and matrix transfer grids name their columns differently. For each value,
                // the detail name is tried first, and the summary name is used only when the
                // detail name is absent.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Transfer Miktarı"] != null) trMiktar += SafeDec(view.GetRowCellValue(i, "Transfer Miktarı")); else if (view.Columns["Toplam Sevk Miktarı"] != null) trMiktar += SafeDec(view.GetRowCellValue(i, "Toplam Sevk Miktarı")); if (view.Columns["Transfer Tutarı (TL)"] != null) trTutar += SafeDec(view.GetRowCellValue(i, "Transfer Tutarı (TL)")); else if (view.Columns["Toplam Sevk Tutarı (TL)"] != null) trTutar += SafeDec(view.GetRowCellValue(i, "Toplam Sevk Tutarı (TL)")); }
                lblTopBorc.Text = "Toplam Transfer Miktarı: " + trMiktar.ToString("N2"); lblTopAlacak.Text = "Kayıt / Rota: " + view.RowCount; lblNetBakiye.Text = "TRANSFER HACMİ: " + trTutar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_DEPO_SAYIM_FARKLARI)
            {
                decimal fazla = 0, eksik = 0, maliyetEtki = 0;
                // Net differences are split by sign: rows of +5, -3 and -2 give 5 surplus and 5
                // shortage, both shown as positive figures. The cost effect is summed with its
                // sign and decides the colour.
                for (int i = 0; i < view.RowCount; i++) { decimal netF = view.Columns["Net Fark Miktar"] != null ? SafeDec(view.GetRowCellValue(i, "Net Fark Miktar")) : 0; if (netF > 0) fazla += netF; else if (netF < 0) eksik += Math.Abs(netF); if (view.Columns["Net Maliyet Etkisi (TL)"] != null) maliyetEtki += SafeDec(view.GetRowCellValue(i, "Net Maliyet Etkisi (TL)")); }
                lblTopBorc.Text = "Sayım Fazlası (+): " + fazla.ToString("N2"); lblTopAlacak.Text = "Fire / Eksik (-): " + eksik.ToString("N2"); lblNetBakiye.Text = "NET MALİYET ETKİSİ: " + maliyetEtki.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = maliyetEtki >= 0 ? Color.DarkGreen : Color.Crimson;
            }
            else if (secili == RAP_DEPO_TONAJ_HACIM_RAF)
            {
                decimal topKg = 0, topTon = 0, topDesi = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Toplam Ağırlık (Kg)"] != null) topKg += SafeDec(view.GetRowCellValue(i, "Toplam Ağırlık (Kg)")); if (view.Columns["Toplam Tonaj (Ton)"] != null) topTon += SafeDec(view.GetRowCellValue(i, "Toplam Tonaj (Ton)")); if (view.Columns["Toplam Hacim (Desi)"] != null) topDesi += SafeDec(view.GetRowCellValue(i, "Toplam Hacim (Desi)")); }
                // Tonnage is shown with three decimals; weight and volume use two.
                lblTopBorc.Text = "Toplam Ağırlık: " + topKg.ToString("N2") + " Kg"; lblTopAlacak.Text = "Toplam Hacim: " + topDesi.ToString("N2") + " Desi"; lblNetBakiye.Text = "TOPLAM TONAJ: " + topTon.ToString("N3") + " TON"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_VARYANT_AILE_PERFORMANS || secili == RAP_MARKA_SEZON_ANALIZI)
            {
                decimal topMaliyet = 0, topSatisDeg = 0, topCiro = 0;
                // Variant-family and brand-season reports share this loop and the same three
                // column names.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Envanter Maliyeti (TL)"] != null) topMaliyet += SafeDec(view.GetRowCellValue(i, "Envanter Maliyeti (TL)")); if (view.Columns["Envanter Satış Değeri (TL)"] != null) topSatisDeg += SafeDec(view.GetRowCellValue(i, "Envanter Satış Değeri (TL)")); if (view.Columns["Dönem Satış Ciro (TL)"] != null) topCiro += SafeDec(view.GetRowCellValue(i, "Dönem Satış Ciro (TL)")); }
                lblTopBorc.Text = "Envanter Maliyeti: " + topMaliyet.ToString("N2") + " TL"; lblTopAlacak.Text = "Envanter Satış Değeri: " + topSatisDeg.ToString("N2") + " TL"; lblNetBakiye.Text = "DÖNEM SATIŞ CİRO: " + topCiro.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_SON_ALIS_YASLANDIRMA)
            {
                decimal tKartMaliyet = 0, tSonAlis = 0, top90Gun = 0;
                // Each row's last-purchase value goes into the overall total. When its
                // ageing-group text contains 90+, the value also goes into the 90+ total. Example:
                // values 1.000 in another group and 400 in a 90+ group give 1.400 overall and 400
                // aged.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Kart Maliyet Değeri (TL)"] != null) tKartMaliyet += SafeDec(view.GetRowCellValue(i, "Kart Maliyet Değeri (TL)")); decimal sA = view.Columns["Son Alışa Göre Değer (TL)"] != null ? SafeDec(view.GetRowCellValue(i, "Son Alışa Göre Değer (TL)")) : 0; tSonAlis += sA; string yasGrubu = view.Columns["Yaşlandırma Grubu"] != null ? view.GetRowCellValue(i, "Yaşlandırma Grubu")?.ToString() ?? "" : ""; if (yasGrubu.Contains("90+")) top90Gun += sA; }
                lblTopBorc.Text = "Kart Maliyeti: " + tKartMaliyet.ToString("N2") + " TL"; lblTopAlacak.Text = "90+ Gün Yatan: " + top90Gun.ToString("N2") + " TL"; lblNetBakiye.Text = "SON ALIŞ DEĞERLEME: " + tSonAlis.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_COKLU_BARKOD_BIRIM_LISTESI || secili == RAP_FIYAT_MARJ_LISTESI || secili == RAP_KIRMIZI_PASIF_STOKLAR)
            {
                // These lists have no amount to sum; only the row count is shown.
                lblTopBorc.Text = "Listelenen Barkod / Stok: " + view.RowCount; lblTopAlacak.Text = ""; lblNetBakiye.Text = ""; 
            }
            else if (secili == RAP_STOK_ENVANTER || secili == RAP_DEPO_OZET_DEGERLEME || secili == RAP_KATEGORI_BAZLI_STOK)
            {
                decimal topMaliyet = 0, topSatisDeg = 0, topKar = 0;
                // Potential profit is summed from its own column, not recomputed as sale value
                // minus cost.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Envanter Maliyeti (TL)"] != null) topMaliyet += SafeDec(view.GetRowCellValue(i, "Envanter Maliyeti (TL)")); if (view.Columns["Envanter Satış Değeri (TL)"] != null) topSatisDeg += SafeDec(view.GetRowCellValue(i, "Envanter Satış Değeri (TL)")); if (view.Columns["Potansiyel Kâr (TL)"] != null) topKar += SafeDec(view.GetRowCellValue(i, "Potansiyel Kâr (TL)")); }
                lblTopBorc.Text = "Toplam Maliyet: " + topMaliyet.ToString("N2") + " TL"; lblTopAlacak.Text = "Satış Değeri: " + topSatisDeg.ToString("N2") + " TL"; lblNetBakiye.Text = "POTANSİYEL KÂR: " + topKar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_DEPO_BAZLI_STOK || secili == RAP_STOK_ABC_ANALIZI || secili == RAP_HAREKETSIZ_STOK)
            {
                decimal topDeger = 0;
                // Each row contributes one value, from the first present of three column names, so
                // grids of all three reports can share this loop.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Toplam Değer (TL)"] != null) topDeger += SafeDec(view.GetRowCellValue(i, "Toplam Değer (TL)")); else if (view.Columns["Envanter Satış Değeri (TL)"] != null) topDeger += SafeDec(view.GetRowCellValue(i, "Envanter Satış Değeri (TL)")); else if (view.Columns["Stok Değeri (TL)"] != null) topDeger += SafeDec(view.GetRowCellValue(i, "Stok Değeri (TL)")); }
                lblTopBorc.Text = ""; lblTopAlacak.Text = ""; lblNetBakiye.Text = "TOPLAM STOK DEĞERİ: " + topDeger.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_STOK_MIZANI)
            {
                decimal tGiris = 0, tCikis = 0, tCikisTutar = 0;
                // Quantities in and out are summed separately; only the outflow amount is shown in
                // TL.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Dönem İçi Giriş"] != null) tGiris += SafeDec(view.GetRowCellValue(i, "Dönem İçi Giriş")); if (view.Columns["Dönem İçi Çıkış"] != null) tCikis += SafeDec(view.GetRowCellValue(i, "Dönem İçi Çıkış")); if (view.Columns["Dönem İçi Çıkış Tutarı (TL)"] != null) tCikisTutar += SafeDec(view.GetRowCellValue(i, "Dönem İçi Çıkış Tutarı (TL)")); }
                lblTopBorc.Text = "Dönem İçi Giriş: " + tGiris.ToString("N2"); lblTopAlacak.Text = "Dönem İçi Çıkış: " + tCikis.ToString("N2"); lblNetBakiye.Text = "ÇIKIŞ TUTARI: " + tCikisTutar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_KRITIK_STOK || secili == RAP_OTOMATIK_SIPARIS_IHTIYAC || secili == RAP_NEGATIF_STOKLAR)
            {
                decimal tKritikMaliyet = 0;
                // The estimated supply cost column is preferred; the missing-stock cost column is
                // read only when the estimated one is absent.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Tahmini Tedarik Maliyeti (TL)"] != null) tKritikMaliyet += SafeDec(view.GetRowCellValue(i, "Tahmini Tedarik Maliyeti (TL)")); else if (view.Columns["Eksik Stok Maliyeti (TL)"] != null) tKritikMaliyet += SafeDec(view.GetRowCellValue(i, "Eksik Stok Maliyeti (TL)")); }
                lblTopBorc.Text = "Kritik / Eksik Ürün Sayısı: " + view.RowCount; lblTopAlacak.Text = ""; lblNetBakiye.Text = "TEDARİK MALİYETİ: " + tKritikMaliyet.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.Crimson;
            }
            else if (secili == RAP_STOK_HAREKETLERI || secili == RAP_DEPO_ISLEM_TURU_OZET)
            {
                decimal topMiktar = 0, topHareketTutar = 0;
                // Quantity and amount each fall back to a summary column name when the detail name
                // is missing.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Miktar"] != null) topMiktar += SafeDec(view.GetRowCellValue(i, "Miktar")); else if (view.Columns["Toplam Miktar"] != null) topMiktar += SafeDec(view.GetRowCellValue(i, "Toplam Miktar")); if (view.Columns["Toplam Tutar"] != null) topHareketTutar += SafeDec(view.GetRowCellValue(i, "Toplam Tutar")); else if (view.Columns["Toplam Tutar (TL)"] != null) topHareketTutar += SafeDec(view.GetRowCellValue(i, "Toplam Tutar (TL)")); }
                lblTopBorc.Text = "Toplam Hareket Miktarı: " + topMiktar.ToString("N2"); lblTopAlacak.Text = ""; lblNetBakiye.Text = "TOPLAM TUTAR: " + topHareketTutar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_STOK_DEVIR_HIZI || secili == RAP_MUSTERI_STOK_SATIS || secili == RAP_TEDARIKCI_STOK_ALIS)
            {
                decimal topSatan = 0, topStokSatis = 0;
                // Quantity comes from the first present of the sold-out, sold or bought quantity
                // columns, and the amount works the same way. As a result, the supplier report
                // totals purchases under the same TOPLAM TUTAR label.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Satılan / Çıkan Miktar"] != null) topSatan += SafeDec(view.GetRowCellValue(i, "Satılan / Çıkan Miktar")); else if (view.Columns["Satılan Miktar"] != null) topSatan += SafeDec(view.GetRowCellValue(i, "Satılan Miktar")); else if (view.Columns["Alınan Miktar"] != null) topSatan += SafeDec(view.GetRowCellValue(i, "Alınan Miktar")); if (view.Columns["Toplam Çıkış Ciro (TL)"] != null) topStokSatis += SafeDec(view.GetRowCellValue(i, "Toplam Çıkış Ciro (TL)")); else if (view.Columns["Toplam Satış Tutarı (TL)"] != null) topStokSatis += SafeDec(view.GetRowCellValue(i, "Toplam Satış Tutarı (TL)")); else if (view.Columns["Toplam Alış Tutarı (TL)"] != null) topStokSatis += SafeDec(view.GetRowCellValue(i, "Toplam Alış Tutarı (TL)")); }
                lblTopBorc.Text = "Toplam Miktar: " + topSatan.ToString("N2"); lblTopAlacak.Text = ""; lblNetBakiye.Text = "TOPLAM TUTAR: " + topStokSatis.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_AYLIK_STOK_TREND)
            {
                decimal topGE = 0, topCE = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Giriş Tutarı (TL)"] != null) topGE += SafeDec(view.GetRowCellValue(i, "Giriş Tutarı (TL)")); if (view.Columns["Çıkış Tutarı (TL)"] != null) topCE += SafeDec(view.GetRowCellValue(i, "Çıkış Tutarı (TL)")); }
                // NET FARK is outflow minus inflow: 1.000 in and 1.500 out shows 500. It is always
                // coloured green.
                lblTopBorc.Text = "Toplam Giriş: " + topGE.ToString("N2") + " TL"; lblTopAlacak.Text = "Toplam Çıkış: " + topCE.ToString("N2") + " TL"; lblNetBakiye.Text = "NET FARK: " + (topCE - topGE).ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkGreen;
            }
            else if (secili == RAP_URUN_KARLILIK)
            {
                decimal tCiro = 0, tMaliyet = 0, tKar = 0;
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Toplam Satış Ciro (TL)"] != null) tCiro += SafeDec(view.GetRowCellValue(i, "Toplam Satış Ciro (TL)")); if (view.Columns["Toplam Maliyet (TL)"] != null) tMaliyet += SafeDec(view.GetRowCellValue(i, "Toplam Maliyet (TL)")); if (view.Columns["Brüt Kâr (TL)"] != null) tKar += SafeDec(view.GetRowCellValue(i, "Brüt Kâr (TL)")); }
                // The colour follows the sign of the summed gross-profit column, not turnover
                // minus cost.
                lblTopBorc.Text = "Satış Ciro: " + tCiro.ToString("N2") + " TL"; lblTopAlacak.Text = "Toplam Maliyet: " + tMaliyet.ToString("N2") + " TL"; lblNetBakiye.Text = "BRÜT KÂR: " + tKar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = tKar >= 0 ? Color.DarkGreen : Color.Crimson;
            }
            else if (secili == RAP_BEKLEYEN_TESLIMAT)
            {
                decimal toplamBekleyenAdet = 0, toplamBekleyenTutar = 0;
                // Remaining delivery quantity and the Toplam Tutar column are summed independently
                // for every listed row.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Kalan Teslim Adeti"] != null) toplamBekleyenAdet += SafeDec(view.GetRowCellValue(i, "Kalan Teslim Adeti")); if (view.Columns["Toplam Tutar"] != null) toplamBekleyenTutar += SafeDec(view.GetRowCellValue(i, "Toplam Tutar")); }
                // The pending-delivery total uses a custom RGB colour instead of the named colours
                // used elsewhere.
                lblTopBorc.Text = "Bekleyen Kalan Miktar: " + toplamBekleyenAdet.ToString("N2"); lblTopAlacak.Text = ""; lblNetBakiye.Text = "TOPLAM TUTAR: " + toplamBekleyenTutar.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.FromArgb(210, 95, 0);
            }
            else if (secili == RAP_VADE_TAAHHUT)
            {
                decimal topTaahhut = 0;
                // Only the commitment total is shown; the first two labels are cleared.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns["Taahhüt Tutarı"] != null) topTaahhut += SafeDec(view.GetRowCellValue(i, "Taahhüt Tutarı")); }
                lblTopBorc.Text = ""; lblTopAlacak.Text = ""; lblNetBakiye.Text = "TOPLAM TAAHHÜT: " + topTaahhut.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.DarkBlue;
            }
            else if (secili == RAP_RISKLI_CARILER || secili == RAP_ALACAK_YASLANDIRMA)
            {
                decimal toplamBakiye = 0, toplamLimitAsimi = 0;
                // Both reports sum the current balance of every listed account. The limit-excess
                // total stays zero for any grid without that column.
                for (int i = 0; i < view.RowCount; i++) { if (view.Columns[COL_GUNCEL_BAKIYE] != null) toplamBakiye += SafeDec(view.GetRowCellValue(i, COL_GUNCEL_BAKIYE)); if (view.Columns["Limit Aşım Tutarı"] != null) toplamLimitAsimi += SafeDec(view.GetRowCellValue(i, "Limit Aşım Tutarı")); }
                lblTopBorc.Text = "Riskli / Geciken Cari: " + view.RowCount; lblTopAlacak.Text = "Toplam Limit Aşımı: " + toplamLimitAsimi.ToString("N2") + " TL"; lblNetBakiye.Text = "TOPLAM BAKİYE: " + toplamBakiye.ToString("N2") + " TL"; lblNetBakiye.Appearance.ForeColor = Color.Crimson;
            }
            else
            {
                // Fallback for any report key not matched above. Since the first pass fills at
                // most one of borc and alacak per grid, a grid whose COL_KALAN_BORC values total
                // 3.000 shows NET -3.000 in crimson.
                lblTopBorc.Text = "Borç/Ciro: " + borc.ToString("N2") + " TL";
                lblTopAlacak.Text = "Alacak: " + alacak.ToString("N2") + " TL";
                decimal net = borc - alacak;
                lblNetBakiye.Text = "NET: " + net.ToString("N2") + " TL";
                lblNetBakiye.Appearance.ForeColor = net >= 0 ? Color.DarkGreen : Color.Crimson;
            }
        }
    }
}
