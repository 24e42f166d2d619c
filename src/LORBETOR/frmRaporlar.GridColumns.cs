/*
 * Sets up the columns of the gvRaporlar report grid once a result has been bound to it.
 * EnsureColumnNames gives every column that has no Name one built from GetCleanReportKey of its
 * field name. GridiDuzenle hides ID columns, chooses date formats, adds footer sums to known money
 * and quantity fields, right-aligns numeric columns and gives most of them two decimals. It then
 * sizes the columns to fit unless the caller opts out. Both methods return at once when the view
 * has no columns, so they only have an effect after data binding has created columns.
 */
using System;
using Krypton.Toolkit;
using Microsoft.Data.Sqlite;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.IO.Ports;
using System.Linq;
using DevExpress.XtraPrinting;
using System.Speech.Synthesis;
using DevExpress.XtraEditors;
using Certes.Pkcs;
using Open.Nat;
using System.Security.Policy;
using DevExpress.XtraGrid.Views.Layout;
using System.ServiceModel.Channels;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Only columns with an empty Name are changed, so names that are already set stay as they
        /// are.
        /// </summary>
        private void EnsureColumnNames()
        {
            // An unset view and a view with no columns are both treated as nothing to do.
            if (gvRaporlar == null || gvRaporlar.Columns.Count == 0) return;
            foreach (GridColumn col in gvRaporlar.Columns)
            {
                // Eğer kolonun ismi (Name) boşsa, temizlenmiş alan adından üret
                if (string.IsNullOrEmpty(col.Name))
                {
                    col.Name = "col_" + GetCleanReportKey(col.FieldName);
                }
            }
        }

        private void GridiDuzenle(bool applyBestFit = true)
        {
            if (gvRaporlar.Columns.Count == 0) return;
            // The selected report name is read once and used both for the CariID rule and for the
            // date check below.
            string aktifRaporAdi = GetSelectedReportName();

            // The column indexer returns null for a field the current report does not contain, so
            // each ID column is hidden only if present. These columns stay in the view as hidden
            // columns rather than being removed.
            if (gvRaporlar.Columns["HareketID"] != null) gvRaporlar.Columns["HareketID"].Visible = false;
            if (gvRaporlar.Columns["FisID"] != null) gvRaporlar.Columns["FisID"].Visible = false;
            if (gvRaporlar.Columns["StokID"] != null) gvRaporlar.Columns["StokID"].Visible = false;
            if (gvRaporlar.Columns["CekID"] != null) gvRaporlar.Columns["CekID"].Visible = false;
            if (gvRaporlar.Columns["SenetID"] != null) gvRaporlar.Columns["SenetID"].Visible = false;

            // In the RAP_CARI_BAZLI_CEK_SENET report CariID stays visible; in every other report
            // it is hidden like the other IDs.
            if (gvRaporlar.Columns["CariID"] != null && aktifRaporAdi != RAP_CARI_BAZLI_CEK_SENET)
                gvRaporlar.Columns["CariID"].Visible = false;

            if (gvRaporlar.Columns["CiroCariID"] != null) gvRaporlar.Columns["CiroCariID"].Visible = false;

            if (gvRaporlar.Columns["DepoID"] != null) gvRaporlar.Columns["DepoID"].Visible = false;
            if (gvRaporlar.Columns["KaynakDepoID"] != null) gvRaporlar.Columns["KaynakDepoID"].Visible = false;
            if (gvRaporlar.Columns["HedefDepoID"] != null) gvRaporlar.Columns["HedefDepoID"].Visible = false;
            if (gvRaporlar.Columns["AnaStokID"] != null) gvRaporlar.Columns["AnaStokID"].Visible = false;

            foreach (GridColumn col in gvRaporlar.Columns)
            {
                // Any field whose name contains "Tarih" takes this date-only branch, and that
                // includes "Vade Tarihi" and the RAP_GUN_SONU "Tarih" case.
                if ((col.FieldName == "Tarih" && aktifRaporAdi == RAP_GUN_SONU) || col.FieldName.Contains("Tarih") || col.FieldName == "Vade Tarihi")
                {
                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    col.DisplayFormat.FormatString = "dd.MM.yyyy";
                }
                else if (col.ColumnType == typeof(DateTime))
                {
                    // DateTime columns whose names lack "Tarih" also show the time, e.g.
                    // 14.03.2024 09:05.
                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    col.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                }

                // Money fields get a footer sum with a TL suffix. N2 follows the current culture,
                // so a total of 1234.5 shows as "1.234,50 TL" under a Turkish culture.
                if (col.FieldName == "Tutar" || col.FieldName == "Bekleyen Evrak Tutarı" || col.FieldName == "Tahsil Edilen Tutar" ||
                    col.FieldName == "Riskli (Sorunlu) Tutar" || col.FieldName == "Genel Evrak Hacmi" ||
                    col.FieldName == "Bekleyen Müşteri Çekleri" || col.FieldName == "Bekleyen Senet Alacakları" || col.FieldName == "Toplam Bekleyen Giriş" ||
                    col.FieldName == "Ödenecek Firma Çekleri" || col.FieldName == "Ödenecek Borç Senetleri" || col.FieldName == "Toplam Ödenecek Çıkış" ||
                    col.FieldName == "Net Nakit Pozisyonu")
                {
                    col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    col.SummaryItem.DisplayFormat = "{0:N2} TL";
                }
                else if (col.FieldName == "Envanter Maliyeti (TL)" ||
                         col.FieldName == "Envanter Satış Değeri (TL)" || col.FieldName == "Potansiyel Kâr (TL)" ||
                         col.FieldName == "Toplam Değer (TL)" ||
                         col.FieldName == "Transfer Tutarı (TL)" || col.FieldName == "Toplam Sevk Tutarı (TL)" || col.FieldName == "Sevk Maliyet Değeri (TL)" ||
                         col.FieldName == "Net Maliyet Etkisi (TL)" ||
                         col.FieldName == "Son Alışa Göre Değer (TL)" ||
                         col.FieldName == "Dönem Satış Ciro (TL)")
                {
                    col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    col.SummaryItem.DisplayFormat = "{0:N2} TL";
                }
                else if (_dinamikDepoSutunlari.Contains(col.FieldName) || col.FieldName == "Toplam Mevcut" ||
                    col.FieldName == "Depo Mevcudu" || col.FieldName == "Depodaki Mevcut" || col.FieldName == "Giren Miktar" ||
                    col.FieldName == "Çıkan Miktar" || col.FieldName == "Dönem Sonu Kalan" || col.FieldName == "Transfer Miktarı" ||
                    col.FieldName == "Toplam Sevk Miktarı" || col.FieldName == "Önerilen Sevk Miktarı" || col.FieldName == "Net Fark Miktar" ||
                    col.FieldName == "Toplam Ağırlık (Kg)" || col.FieldName == "Toplam Tonaj (Ton)")
                {
                    col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    col.SummaryItem.DisplayFormat = "{0:N2}";
                }

                // Only decimal, double and int columns are aligned and formatted here; other
                // numeric types keep their default look.
                if (col.ColumnType == typeof(decimal) || col.ColumnType == typeof(double) || col.ColumnType == typeof(int))
                {
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                    // Counts, day counts and ID-like fields are left out so they show as whole
                    // numbers: "Fiş Sayısı" 12 stays 12, while a quantity of 12 shows as 12,00.
                    if (col.FieldName != "Kodu" && col.FieldName != "Cari ID" && col.FieldName != "ID" &&
                        col.FieldName != COL_KAYIT_SAYISI && col.FieldName != COL_SATILAN_ADET && col.FieldName != COL_ALINAN_ADET && col.FieldName != COL_ISLEM_HACMI &&
                        col.FieldName != "Fiş Sayısı" && col.FieldName != "Cari Sayısı" && col.FieldName != "Gecikme (Gün)" &&
                        col.FieldName != "Ürün Çeşidi Sayısı" && col.FieldName != "Aktif Ürün Çeşidi" && col.FieldName != "İşlem Sayısı" &&
                        col.FieldName != "Alım Sayısı" && col.FieldName != "Satış Sayısı" && col.FieldName != "Hareket Sayısı" &&
                        col.FieldName != "Bekleme (Gün)" && col.FieldName != "Varyant Sayısı" && col.FieldName != "Renk Çeşidi" &&
                        col.FieldName != "Beden/Boyut Çeşidi" && col.FieldName != "Sevk Edilen Ürün Çeşidi" && col.FieldName != "Raf Çeşidi" && col.FieldName != "Depodaki Ürün Çeşidi")
                    {
                        // This format also applies to int columns that are not listed above, so an
                        // int 5 is shown as 5,00.
                        col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        col.DisplayFormat.FormatString = "N2";
                    }
                }
            }

            // Best-fit runs last so the widths match the formatted text. Passing false keeps the
            // widths the columns already have.
            if (applyBestFit) gvRaporlar.BestFitColumns();
        }
    }
}
