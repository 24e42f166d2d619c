/*
 * Lets the user add or clear a free-text note on the focused movement row of the gvHareketler
 * grid, and sorts description text into financial or system movements versus other lines. The
 * dialog is built in code on each call and seeded from the row's current IslemNotu value. Its
 * buttons write to CariHareketler.IslemNotu with parameterized UPDATEs, each on its own
 * connection. They close the form with OK, and only an OK result reloads the statement for that
 * movement. The static classifier stands apart and shares no state with the dialog.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi
    {
        #region Dialog Açma
        /// <summary>
        /// Reads the focused row, builds the note dialog around it and shows it modally. Any saving
        /// happens inside the button handlers before the dialog returns.
        /// </summary>
        private void HareketNotGirDialogAc()
        {
            int row = gvHareketler.FocusedRowHandle;
            // A negative handle means no data row is focused, for example a group row or an empty
            // grid, so the method does nothing.
            if (row < 0) return;

            // Dönem başı / dönem sonu bakiye satırlarına not eklenmez
            var hidVal = GetUnderlyingValue(gvHareketler, row, "HareketID");
            // A missing or DBNull id leaves silently, while a non-positive id gets the warning
            // below.
            if (hidVal == null || hidVal == DBNull.Value) return;
            int hid = Convert.ToInt32(hidVal);
            // Ids of zero or below mark the opening and closing balance rows, which have no
            // CariHareketler record to update.
            if (hid <= 0)
            {
                XtraMessageBox.Show("Dönem başı veya dönem sonu bakiye satırlarına not eklenemez.",
                    "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string islemAdi = GetUnderlyingValue(gvHareketler, row, "Açıklama")?.ToString() ?? "";
            string aciklama = gvHareketler.GetRowCellValue(row, "İşlem Açıklaması")?.ToString() ?? "";

            // 1. Zaten eklenmiş notu oku
            string mevcutNot = GetUnderlyingValue(gvHareketler, row, "IslemNotu")?.ToString()?.Trim() ?? "";

            // The using block disposes the form and every control added to it once ShowDialog
            // returns.
            using (XtraForm frm = new XtraForm())
            {
                frm.Text = "İşlem Açıklamasına Not Gir";
                // An existing note adds 20 pixels to both the form and the panel, which is room
                // for the extra label placed at y 50.
                frm.Size = new Size(500, string.IsNullOrWhiteSpace(mevcutNot) ? 265 : 310);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                PanelControl pnl = new PanelControl
                {
                    Location = new Point(14, 12),
                    Size = new Size(456, string.IsNullOrWhiteSpace(mevcutNot) ? 58 : 78),
                    Appearance = 
                    {
                        BackColor = Color.FromArgb(248, 250, 252),
                        BorderColor = Color.FromArgb(226, 232, 240)
                    }
                };
                // Without these Use flags the Appearance colours set above are not applied.
                pnl.Appearance.Options.UseBackColor = true;
                pnl.Appearance.Options.UseBorderColor = true;

                LabelControl lblIslemInfo = new LabelControl
                {
                    Text = "İşlem / Ürün: " + islemAdi,
                    Font = new Font("Segoe UI", 9.5F, FontStyle.Bold),
                    ForeColor = Color.FromArgb(30, 41, 59),
                    Location = new Point(10, 8),
                    AutoSizeMode = LabelAutoSizeMode.Vertical,
                    Size = new Size(434, 20)
                };
                // Mnemonics are turned off so an '&' in database text appears literally instead of
                // underlining the next letter.
                lblIslemInfo.UseMnemonic = false;
                pnl.Controls.Add(lblIslemInfo);

                LabelControl lblAciklamaInfo = new LabelControl
                {
                    Text = "İşlem Açıklaması: " + aciklama,
                    Font = new Font("Segoe UI", 8.5F, FontStyle.Regular),
                    ForeColor = Color.FromArgb(100, 116, 139),
                    Location = new Point(10, 30),
                    AutoSizeMode = LabelAutoSizeMode.Vertical,
                    Size = new Size(434, 18)
                };
                lblAciklamaInfo.UseMnemonic = false;
                pnl.Controls.Add(lblAciklamaInfo);

                if (!string.IsNullOrWhiteSpace(mevcutNot))
                {
                    LabelControl lblMevcutNot = new LabelControl
                    {
                        Text = "Mevcut Not: " + mevcutNot,
                        Font = new Font("Segoe UI", 8.5F, FontStyle.Bold),
                        ForeColor = Color.FromArgb(217, 119, 6),
                        Location = new Point(10, 50),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Size = new Size(434, 18)
                    };
                    lblMevcutNot.UseMnemonic = false;
                    pnl.Controls.Add(lblMevcutNot);
                }

                frm.Controls.Add(pnl);

                // Everything below is placed from the panel's bottom edge. With no note, Bottom is
                // 12 + 58 = 70, so y is 82. With a note, Bottom is 90, so y is 102.
                int y = pnl.Bottom + 12;

                LabelControl lbl = new LabelControl
                {
                    Text = "Eklenecek Not (' - ' ayıracı ile İşlem Açıklamasına eklenir):",
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold),
                    ForeColor = Color.FromArgb(51, 65, 85),
                    Location = new Point(14, y)
                };
                frm.Controls.Add(lbl);

                MemoEdit txtNot = new MemoEdit
                {
                    Location = new Point(14, y + 22),
                    Size = new Size(456, 62),
                    Font = new Font("Segoe UI", 10F)
                };
                txtNot.Properties.NullValuePrompt = "Buraya notunuzu yazınız...";
                txtNot.Properties.NullValuePromptShowForEmptyValue = true;
                frm.Controls.Add(txtNot);

                // The memo spans y + 22 to y + 84, so the buttons sit at y + 98, which is 180
                // without a note or 200 with one.
                int btnY = txtNot.Bottom + 14;

                // 2. Eğer mevcut not varsa "Notu Sil" butonu ekle (eski not temizlenebilir)
                if (!string.IsNullOrWhiteSpace(mevcutNot))
                {
                    SimpleButton btnSil = new SimpleButton
                    {
                        Text = "Mevcut Notu Sil",
                        Location = new Point(14, btnY),
                        Size = new Size(130, 34),
                        Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                    };
                    btnSil.Appearance.BackColor = Color.FromArgb(239, 68, 68);
                    btnSil.Appearance.ForeColor = Color.White;
                    btnSil.Appearance.Options.UseBackColor = true;
                    btnSil.Appearance.Options.UseForeColor = true;
                    // If the user answers No, the dialog stays open and nothing is written.
                    btnSil.Click += (s, ev) =>
                    {
                        if (XtraMessageBox.Show("Bu satıra eklenmiş olan notu silmek istediğinize emin misiniz?", "Notu Sil", 
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                conn.Open();
                                // Runs on the same open connection ahead of the UPDATE. The delete
                                // path does this too, so neither write depends on the other having
                                // run first.
                                EnsureIslemNotuColumn(conn);
                                using (SqlCommand cmd = new SqlCommand("UPDATE CariHareketler SET IslemNotu = NULL WHERE HareketID = @hid", conn))
                                {
                                    cmd.Parameters.AddWithValue("@hid", hid);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // Setting DialogResult to OK tells the caller to refresh the
                            // statement. A failing open or update throws out of this handler
                            // before this line, so no refresh happens.
                            frm.DialogResult = DialogResult.OK;
                            frm.Close();
                        }
                    };
                    frm.Controls.Add(btnSil);
                }

                SimpleButton btnKaydet = new SimpleButton
                {
                    Text = "Notu Ekle (Kaydet)",
                    Location = new Point(226, btnY),
                    Size = new Size(145, 34),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };
                btnKaydet.Appearance.BackColor = Color.FromArgb(16, 185, 129);
                btnKaydet.Appearance.ForeColor = Color.White;
                btnKaydet.Appearance.Options.UseBackColor = true;
                btnKaydet.Appearance.Options.UseForeColor = true;
                btnKaydet.Click += (s, ev) =>
                {
                    // An empty or all-space entry is refused and the dialog stays open. Otherwise
                    // the new text is appended to the trimmed existing note with " - " between
                    // them, so "Kargo" plus "Eksik" is stored as "Kargo - Eksik". The whole field
                    // is overwritten with that combined value.
                    string yeniNot = (txtNot.Text ?? "").Trim();
                    if (string.IsNullOrWhiteSpace(yeniNot))
                    {
                        XtraMessageBox.Show("Lütfen eklenecek bir not yazınız.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtNot.Focus();
                        return;
                    }

                    // Notlar ' - ' ayıracı ile ekleniyor
                    string nihaiNot = string.IsNullOrWhiteSpace(mevcutNot) ? yeniNot : (mevcutNot + " - " + yeniNot);

                    // The combined text is built from the note shown when the dialog opened. A
                    // change made elsewhere in the meantime is replaced, not merged.
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        EnsureIslemNotuColumn(conn);
                        using (SqlCommand cmd = new SqlCommand("UPDATE CariHareketler SET IslemNotu = @not WHERE HareketID = @hid", conn))
                        {
                            cmd.Parameters.AddWithValue("@not", nihaiNot);
                            cmd.Parameters.AddWithValue("@hid", hid);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    frm.DialogResult = DialogResult.OK;
                    frm.Close();
                };
                frm.Controls.Add(btnKaydet);

                // Cancel as the button's DialogResult, together with CancelButton, makes both the
                // click and the Esc key close the form without a refresh.
                SimpleButton btnVazgec = new SimpleButton
                {
                    Text = "Vazgeç",
                    Location = new Point(380, btnY),
                    Size = new Size(90, 34),
                    Font = new Font("Segoe UI", 9F, FontStyle.Regular),
                    DialogResult = DialogResult.Cancel
                };
                frm.Controls.Add(btnVazgec);
                frm.CancelButton = btnVazgec;

                // Focus is set on Shown because controls cannot take focus before the form is
                // visible.
                frm.Shown += (s, ev) => txtNot.Focus();

                DialogResult sonuc = frm.ShowDialog(this);
                if (sonuc == DialogResult.OK)
                {
                    // Reloads the statement, passing the edited movement's id and -1, so the grid
                    // shows the new IslemNotu.
                    EkstreyiDoldur(hid, -1);
                }
            }
        }
        #endregion


        #region Finansal / Sistem Hareketi Tespiti

        /// <summary>
        /// Returns true when the text looks like a payment, collection, income, expense, discount,
        /// cash or transfer line, a period balance line, or a mobile-sourced entry.
        /// </summary>
        private static bool FinansalVeyaSistemHareketiMi(string aciklama)
        {
            // Null, empty or blank text counts as a financial or system line.
            if (string.IsNullOrWhiteSpace(aciklama)) return true;

            // Turkish upper-casing turns "tahsilat" into "TAHSİLAT" and "ı" into "I". Checking
            // both the dotted and the plain-I spellings catches text typed either way.
            string u = aciklama.ToUpper(new CultureInfo("tr-TR"));

            // Matches only whole words, meaning the word bounded by a non-letter or by an end of
            // the string. "NAKİT-KASA" matches KASA, but "KASADAN" does not, because the next
            // character is a letter.
            bool HasWord(string word) => Regex.IsMatch(u, @"(^|[^\p{L}])" + Regex.Escape(word) + @"([^\p{L}]|$)");

            // These phrases are substring checks with no word boundary, so they also match inside
            // longer text.
            if (u.Contains("DÖNEM ÖNCESİ") || u.Contains("DONEM ONCESI") || u.Contains("DÖNEM SONU") || u.Contains("DONEM SONU") ||
                u.Contains("MOBİLDEN GELEN") || u.Contains("MOBILDEN GELEN")) return true;

            // Both spellings are listed because upper-casing leaves an already typed "I"
            // unchanged, and "TAHSILAT" would not match "TAHSİLAT".
            return HasWord("TAHSİLAT") || HasWord("TAHSILAT") || HasWord("TAHSİL") || HasWord("TAHSIL") ||
                   HasWord("ÖDEME") || HasWord("ODEME") || HasWord("GELİR") || HasWord("GELIR") || HasWord("GİDER") || HasWord("GIDER") ||
                   HasWord("İSKONTO") || HasWord("ISKONTO") || HasWord("KASA") ||
                   HasWord("VİRMAN") || HasWord("VIRMAN");
        }

        #endregion
    }
}
