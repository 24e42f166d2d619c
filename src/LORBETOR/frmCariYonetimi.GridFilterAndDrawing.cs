/*
 * Filters and paints the customer grid, styles the reminders grid, opens the payment plan list,
 * and releases two cached bold fonts on disposal. The search box text is split into words, and a
 * row stays visible only if every word matches some column under the mode chosen in cmbAramaTipi.
 * The combo handler also switches the search control and the grid's built-in find to the same
 * condition. Both cell-draw handlers lazily create and share a cached bold font, which Dispose
 * frees.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Returns without setting Handled when there is no search box or no text, leaving the
        /// grid's own filtering in charge. Example in contains mode: "ali yılmaz" becomes "ali" and
        /// "yılmaz", and the row is shown if any column contains "ali" and any column, the same or
        /// another, contains "yılmaz".
        /// </summary>
        private void GvCariler_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            if (searchControl1 == null)
            {
                return;
            }

            string arananMetin = searchControl1.Text.Trim().ToLower(new System.Globalization.CultureInfo("tr-TR"));
            if (string.IsNullOrEmpty(arananMetin))
            {
                return;
            }

            // RemoveEmptyEntries keeps repeated spaces from producing empty words.
            string[] kelimeler = arananMetin.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (view == null)
            {
                return;
            }

            bool tumKelimelerBulundu = true;

            foreach (var kelime in kelimeler)
            {
                bool buKelimeBulundu = false;

                for (int i = 0; i < view.Columns.Count; i++)
                {
                    // During filtering, rows are addressed by their list source index, so values
                    // are read through that index and not through a row handle.
                    object val = view.GetListSourceRowCellValue(e.ListSourceRow, view.Columns[i]);

                    if (val != null && val != DBNull.Value)
                    {
                        var stringVal = val.ToString().ToLower(new System.Globalization.CultureInfo("tr-TR"));

                        // 3. SEÇENEK: TAM EŞLEŞME
                        if (cmbAramaTipi != null && cmbAramaTipi.SelectedIndex == 2)
                        {
                            // Index 2 needs the whole cell text to equal the word, and index 1
                            // needs the text to start with it. Any other index, including 0, -1 or
                            // a null combo, falls back to contains.
                            if (stringVal == kelime)
                            {
                                buKelimeBulundu = true;
                                break; // Eşleşirse direkt bu kelime tamam
                            }
                        }
                        // 2. SEÇENEK: BAŞLANGIÇ EŞLEŞMESİ
                        else if (cmbAramaTipi != null && cmbAramaTipi.SelectedIndex == 1)
                        {
                            if (stringVal.StartsWith(kelime))
                            {
                                buKelimeBulundu = true;
                                break; // Eşleşirse direkt bu kelime tamam
                            }
                        }
                        // 1. SEÇENEK (Varsayılan): İÇERİYOR
                        else
                        {
                            if (stringVal.Contains(kelime))
                            {
                                buKelimeBulundu = true;
                                break; // Eşleşirse direkt bu kelime tamam
                            }
                        }
                    }
                }

                // Eğer girilen kelimelerden BİRİ bile bulunmazsa bu kaydı ele
                if (!buKelimeBulundu)
                {
                    // One unmatched word hides the row, so the remaining words are not checked.
                    tumKelimelerBulundu = false;
                    break;
                }
            }

            e.Visible = tumKelimelerBulundu;
            // Handled tells the grid to use this Visible value instead of its own filter result.
            e.Handled = true;
        }

        private void GvCariler_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            // 1. Ham Kırmızı Liste durumunu kontrol et
            object kirmiziObj = GetUnderlyingValue(view, e.RowHandle, "KirmiziListe");
            // The blacklist flag is kept so the balance colouring below does not turn a
            // blacklisted customer's positive balance green.
            bool isKirmiziListe = false;

            // A null or DBNull KirmiziListe value counts as not blacklisted.
            if (kirmiziObj != null && kirmiziObj != DBNull.Value && Convert.ToBoolean(kirmiziObj))
            {
                isKirmiziListe = true;

                // Tüm hücrelerin yazı rengini Kırmızı ve yazı tipini kalın yap
                e.Appearance.ForeColor = Color.Crimson;
                // The bold font is created once and reused on every draw of a blacklisted cell.
                if (_kalinFontCari == null) _kalinFontCari = new Font(e.Appearance.Font, FontStyle.Bold);
                e.Appearance.Font = _kalinFontCari;
            }

            // 2. "Güncel Bakiye" sütunu:
            if (e.Column.FieldName == "Güncel Bakiye")
            {
                if (e.CellValue != null && e.CellValue != DBNull.Value)
                {
                    // The two-decimal format is applied only when the text parses as a decimal;
                    // otherwise the cell keeps its normal display text.
                    if (decimal.TryParse(e.CellValue.ToString(), out decimal val))
                    {
                        e.DisplayText = val.ToString("N2");
                    }
                }

                // Renk Hesaplama
                decimal bakiye = 0;
                if (e.CellValue != null && e.CellValue != DBNull.Value)
                {
                    bakiye = Convert.ToDecimal(e.CellValue);
                }

                // A negative balance is always crimson. A positive balance is dark green unless
                // the row is blacklisted, where it stays crimson. Zero keeps whatever colour was
                // set earlier. Example: -150.5 shows as "-150.50" in crimson, and 200 shows as
                // "200.00" in dark green.
                if (bakiye < 0)
                {
                    e.Appearance.ForeColor = Color.Crimson;
                }
                else if (bakiye > 0 && !isKirmiziListe)
                {
                    e.Appearance.ForeColor = Color.DarkGreen;
                }
            }
        }

        private void GvHatirlatmalar_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Every cell of the reminders grid is drawn crimson and bold, with no condition.
            e.Appearance.ForeColor = Color.Crimson;
            if (_kalinFontHatirlatma == null) _kalinFontHatirlatma = new Font(e.Appearance.Font, FontStyle.Bold);
            e.Appearance.Font = _kalinFontHatirlatma;
        }

        private void BtnPlanListesi_Click(object sender, EventArgs e)
        {
            // Nothing opens unless the license allows the payment plan and reminder feature.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.TahsilatPlanVeHatirlatma, true, this)) return;

            using (var frm = new frmTahsilatGunleriListesi())
            {
                frm.ShowDialog();
                // The data is refreshed after the dialog closes, whatever its result, and before
                // the form is disposed.
                TumSistemiYenile();
            }
        }

        private void CmbAramaTipi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbAramaTipi.SelectedIndex == 0)
            {
                searchControl1.Properties.FilterCondition = FilterCondition.Contains;
                gvCariler.OptionsFind.Condition = FilterCondition.Contains;

                // Appending a space and trimming it again makes the control see two edits while
                // leaving the final text unchanged. This step is repeated in each branch.
                searchControl1.Text += " ";
                searchControl1.Text = searchControl1.Text.Trim();
            }
            else if (cmbAramaTipi.SelectedIndex == 1)
            {
                searchControl1.Properties.FilterCondition = FilterCondition.StartsWith;
                gvCariler.OptionsFind.Condition = FilterCondition.StartsWith;

                searchControl1.Text += " ";
                searchControl1.Text = searchControl1.Text.Trim();
            }
            else if (cmbAramaTipi.SelectedIndex == 2) // Tam Eşleşme
            {
                searchControl1.Properties.FilterCondition = FilterCondition.Equals;
                gvCariler.OptionsFind.Condition = FilterCondition.Equals;

                searchControl1.Text += " ";
                searchControl1.Text = searchControl1.Text.Trim();
            }
        }

        /// <summary>
        /// Cached bold fonts created on first draw and reused afterwards; Dispose owns and frees
        /// them.
        /// </summary>
        private Font _kalinFontCari;
        private Font _kalinFontHatirlatma;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The fonts are disposed only on an explicit dispose. They are then set to null so no
            // disposed font stays referenced.
            if (disposing)
            {
                _kalinFontCari?.Dispose();
                _kalinFontCari = null;
                _kalinFontHatirlatma?.Dispose();
                _kalinFontHatirlatma = null;
            }
            base.Dispose(disposing);
        }
    }
}
