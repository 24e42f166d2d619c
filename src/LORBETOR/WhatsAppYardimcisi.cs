/*
 * Prepares and sends a current-account (cari) balance notification over WhatsApp.
 * CariBakiyeEkstreGonder reads the account, its totals and its movements from SQL Server into
 * local variables. The local EkstreBilgisiniUret function turns those variables into one of three
 * message templates, which are shown in an editable modal dialog. From the dialog the user can
 * copy the text, or put a PDF statement on the clipboard through OlusturVePanoyaKopyalaPdfEkstre.
 * Sending normalizes the typed number with NormalizePhoneForWhatsApp, can save that number back to
 * the account, copies the PDF, and opens a wa.me or api.whatsapp.com link. The only state shared
 * across calls is the cached button icon.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    /// <summary>
    /// Stateless helper apart from the lazily built icon cache in _cachedIcon; every public entry
    /// point is static and runs on the calling UI thread.
    /// </summary>
    public static class WhatsAppYardimcisi
    {
        // WhatsApp ikonu SVG'si (Primary-Green #25D366 temelli)
        private const string WhatsAppSvgXml = @"<svg viewBox=""0 0 32 32"" xmlns=""http://www.w3.org/2000/svg"">
  <circle cx=""16"" cy=""16"" r=""14"" fill=""#25D366""/>
  <path d=""M7 25 L9.2 19.2 A10 10 0 1 1 16 25 A10 10 0 0 1 11.5 23.9 Z"" fill=""#25D366""/>
  <path d=""M12.2 10.2 C11.8 10.2 11.3 10.4 10.9 10.8 C10.4 11.3 9.8 12.2 9.8 13.6 C9.8 15.1 10.9 16.6 11.1 16.9 C11.3 17.2 13.3 20.3 16.5 21.6 C19.2 22.7 19.7 22.5 20.4 22.4 C21.1 22.3 22.3 21.6 22.6 20.8 C22.9 20.0 22.9 19.4 22.8 19.2 C22.7 19.0 22.4 18.9 22.0 18.7 C21.6 18.5 19.8 17.6 19.5 17.5 C19.2 17.4 18.9 17.3 18.7 17.7 C18.5 18.1 17.8 18.9 17.6 19.1 C17.4 19.3 17.2 19.4 16.8 19.2 C16.4 19.0 15.1 18.6 13.7 17.3 C12.6 16.3 11.8 15.0 11.6 14.6 C11.4 14.2 11.6 14.0 11.8 13.8 C12.0 13.6 12.2 13.3 12.4 13.1 C12.6 12.9 12.7 12.7 12.8 12.5 C12.9 12.3 12.9 12.0 12.8 11.8 C12.7 11.6 12.1 9.9 11.8 9.2"" fill=""#FFFFFF""/>
</svg>";

        /// <summary>
        /// Holds the first successfully parsed icon. It stays null after a parse failure, so every
        /// later call tries the parse again.
        /// </summary>
        private static SvgImage _cachedIcon;

        /// <summary>
        /// Returns the cached image, or parses the embedded SVG markup once and caches it. Callers
        /// must handle null, which is returned when parsing throws; the send button then simply has
        /// no image.
        /// </summary>
        public static SvgImage GetWhatsAppSvgIcon()
        {
            if (_cachedIcon != null)
                return _cachedIcon;

            try
            {
                // The markup string is turned into UTF-8 bytes because SvgImage.FromStream reads
                // from a stream, not from a string.
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(WhatsAppSvgXml)))
                {
                    _cachedIcon = SvgImage.FromStream(ms);
                }
            }
            catch
            {
                // Fallback durumu
            }
            return _cachedIcon;
        }

        /// <summary>
        /// Gelen telefon numarasini uluslararasi E.164 formatina (baslik + gereksiz karakter yok) cevirir.
        /// Ornek: "0532 123 45 67" -> "905321234567", "+90 (533) 987-65-43" -> "905339876543"
        /// </summary>
        public static string NormalizePhoneForWhatsApp(string rawPhone)
        {
            // Null, empty or whitespace input yields an empty string. The send handler treats that
            // the same as a number that is too short.
            if (string.IsNullOrWhiteSpace(rawPhone))
                return "";

            // Strips every non-digit, so spaces, parentheses, dashes and a leading '+' all
            // disappear before the prefix rules are checked.
            string digits = Regex.Replace(rawPhone, @"[^\d]", "");
            if (string.IsNullOrEmpty(digits))
                return "";

            // Only the first matching rule applies. "0090 532 123 45 67" becomes 00905321234567
            // (14 digits) and drops "00" to give 905321234567. "0532..." (11 digits starting with
            // 0) gets a "9" prefix to become 905321234567. "5321234567" (10 digits starting with
            // 5) gets "90". Anything else, such as an already international 905321234567, passes
            // through unchanged.
            if (digits.StartsWith("0090") && digits.Length >= 14)
                digits = digits.Substring(2);
            else if (digits.StartsWith("0") && digits.Length == 11)
                digits = "9" + digits;
            else if (digits.Length == 10 && digits.StartsWith("5"))
                digits = "90" + digits;

            return digits;
        }

        /// <summary>
        /// Hareket aciklamalarindan teknik sonekleri (" - Yukleme Noktasina Gonderildi..", 
        /// " - ... tarafindan ... Teslim Edildi..") ve "Mobilden Gelen Teklif" oneklerini temizler ve saf aciklamayi dondurur.
        /// </summary>
        private static string CleanHareketAciklama(string txt)
        {
            // Null or blank descriptions become an empty string, so the movement line still
            // formats, with an empty text part.
            if (string.IsNullOrWhiteSpace(txt))
                return "";

            // The '.' wildcards each match any single character, so these patterns hit the phrases
            // whether they were stored with Turkish letters or with plain ASCII substitutes. Each
            // suffix pattern ends in ".*", which removes everything from the " - " separator to
            // the end of the text.
            txt = Regex.Replace(txt, @" - Y.kleme Noktas.na G.nderildi.*", "", RegexOptions.IgnoreCase);
            txt = Regex.Replace(txt, @" - .* taraf.ndan .*Teslim Edildi.*", "", RegexOptions.IgnoreCase);
            // The longer prefix, with its trailing " - ", is removed before the shorter forms.
            // Otherwise the shorter match would leave a dangling " - " at the start of the
            // description.
            txt = Regex.Replace(txt, @"Mobilden Gelen Teklif - Sat.. - ", "", RegexOptions.IgnoreCase);
            txt = Regex.Replace(txt, @"Mobilden Gelen Teklif - Sat..", "", RegexOptions.IgnoreCase);
            txt = Regex.Replace(txt, @"Mobilden Gelen Teklif - ", "", RegexOptions.IgnoreCase);
            // The final Trim removes whitespace left behind where a prefix was cut.
            return txt.Trim();
        }

        /// <summary>
        /// Cariye ait ekstre raporunu (PDF) belgelere (Documents/VELRELOR_Ekstreler) kaydeder,
        /// ve sistem panosuna dosya referansı olarak kopyalar (WhatsApp'ta Ctrl+V ile PDF'i direkt yapıştırabilmeniz için).
        /// </summary>
        private static string OlusturVePanoyaKopyalaPdfEkstre(int cariId, string cariAdi, GridControl gcEkstre, GridView gvEkstre)
        {
            // Exports go to a fixed subfolder of the user's Documents folder. It is created on
            // first use; CreateDirectory is skipped when the folder already exists.
            string klasor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VELRELOR_Ekstreler");
            if (!Directory.Exists(klasor))
            {
                Directory.CreateDirectory(klasor);
            }

            // Keeps only word characters, digits, hyphens, underscores and spaces, then turns
            // spaces into underscores. For example "Demir Ltd. Şti." becomes "Demir_Ltd_Şti". A
            // null name falls back to "Cari".
            string firmaAdi = Regex.Replace(cariAdi ?? "Cari", @"[^\w\d\-_ ]", "").Trim().Replace(" ", "_");
            // If stripping leaves nothing, for example a name made only of punctuation, the
            // account id is used instead, giving "Cari_42" for id 42.
            if (string.IsNullOrEmpty(firmaAdi))
            {
                firmaAdi = "Cari_" + cariId;
            }

            // The timestamp has minute resolution, so two exports for the same account within one
            // minute target the same path.
            string dosyaAdi = $"{firmaAdi}_Ekstre_{DateTime.Now:yyyyMMdd_HHmm}.pdf";
            string filePath = Path.Combine(klasor, dosyaAdi);

            // The caller's grid is exported only when both the control and the view were passed in
            // and the view has at least one row. In that case the PDF shows whatever columns,
            // filters and sorting the user currently sees.
            if (gcEkstre != null && gvEkstre != null && gvEkstre.RowCount > 0)
            {
                gvEkstre.ExportToPdf(filePath);
            }
            else
            {
                // Grid yüklenmemişse arka planda ekstre grid'ini oluşturup PDF'e export et
                using (GridControl gc = new GridControl())
                {
                    using (GridView gv = new GridView(gc))
                    {
                        gc.MainView = gv;
                        gc.ViewCollection.Add(gv);
                        gc.BindingContext = new BindingContext(); // DataSource bindingContext null hatasını önler

                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            // Kalan Bakiye is a running total of Borc minus Alacak over rows
                            // ordered by date and then HareketID. Rows with Borç 100 followed by
                            // Alacak 40 show 100 and then 60. The same ordering numbers the rows
                            // in Sıra No.
                            SqlDataAdapter da = new SqlDataAdapter(@"SELECT ROW_NUMBER() OVER (ORDER BY Tarih ASC, HareketID ASC) AS [Sıra No],
                                            Tarih, [Açıklama], Adet AS Miktar, [B.Fiyat], Borc + Alacak AS [Toplam Tutar], Borc AS [Borç], Alacak,
                                            SUM(Borc - Alacak) OVER (ORDER BY Tarih ASC, HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kalan Bakiye]
                                     FROM vw_CariEkstre WHERE CariID = @cid ORDER BY Tarih ASC, HareketID ASC", conn);
                            da.SelectCommand.Parameters.AddWithValue("@cid", cariId);
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            gc.DataSource = dt;
                            // ForceInitialize makes the grid bind to the table before
                            // PopulateColumns. The columns are then created from the DataTable's
                            // columns.
                            gc.ForceInitialize();
                            gv.PopulateColumns();
                            // AutoWidth fits all columns to the page width in the exported PDF.
                            gv.OptionsPrint.AutoWidth = true;
                            gv.ExportToPdf(filePath);
                        }
                    }
                }
            }

            // The file is placed on the clipboard as a file-drop list rather than as text, so
            // pasting into a chat attaches the PDF itself. Null is returned when no file was
            // written, and callers then show no success message.
            if (File.Exists(filePath))
            {
                var fileList = new StringCollection();
                fileList.Add(filePath);
                Clipboard.SetFileDropList(fileList);
                return filePath;
            }

            return null;
        }

        /// <summary>
        /// Cariye ait toplam borç, alacak, güncel bakiye ve opsiyonel hareket özetlerini
        /// şablonlu bir mesaj olarak hazırlar, numarayı düzenlemeye açar ve doğrudan
        /// API (wa.me) üzerinden WhatsApp masaüstü uygulamasında sohbeti başlatır.
        /// </summary>
        public static bool CariBakiyeEkstreGonder(int cariId, Form owner, int seciliHareketId = -1, GridControl gcEkstre = null, GridView gvEkstre = null)
        {
            // Zero or negative ids are rejected before any database work. The method then returns
            // false, meaning no phone number was saved.
            if (cariId <= 0)
            {
                XtraMessageBox.Show("Lütfen önce geçerli bir cari seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            string cariKoduStr = "";
            string cariAdi = "";
            // Defaults used when the account row is missing or a column is null. With no row
            // found, the dialog still opens, with an empty name and zero balances.
            string cariTipi = "Müşteri";
            string telefon = "";
            decimal topBorc = 0, topAlacak = 0, guncelBakiye = 0;
            DateTime? sonIslemTarihi = null;
            // Both lists are filled inside the try block and are captured later by
            // EkstreBilgisiniUret, so the template can change without querying again.
            List<string> son5HareketSatirlari = new List<string>();
            List<string> tumHareketSatirlari = new List<string>();

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // One open connection serves the three queries in turn. Each reader is
                    // disposed before the next command runs, which is required because a
                    // connection carries only one active reader unless MARS is enabled.
                    conn.Open();

                    // 1. Cari Bilgileri
                    string qBilgi = @"
                        SELECT 
                            v.CariKodu,
                            v.[Müşteri Adı] AS CariAdi,
                            v.Tipi,
                            ISNULL(NULLIF(LTRIM(RTRIM(c.Telefon)), ''), ISNULL(LTRIM(RTRIM(c.Gsm)), '')) AS Telefon,
                            v.[Güncel Bakiye] AS GuncelBakiye,
                            v.[Son İşlem T.] AS SonIslemTarihi
                        FROM vw_CariListesi v
                        INNER JOIN Cariler c ON v.CariID = c.CariID
                        WHERE v.CariID = @cid";

                    using (SqlCommand cmdBilgi = new SqlCommand(qBilgi, conn))
                    {
                        cmdBilgi.Parameters.AddWithValue("@cid", cariId);
                        using (SqlDataReader dr = cmdBilgi.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                cariKoduStr = dr["CariKodu"]?.ToString() ?? "";
                                cariAdi = dr["CariAdi"]?.ToString() ?? "";
                                cariTipi = dr["Tipi"]?.ToString() ?? "Müşteri";
                                telefon = dr["Telefon"]?.ToString() ?? "";
                                if (dr["GuncelBakiye"] != DBNull.Value)
                                    guncelBakiye = Convert.ToDecimal(dr["GuncelBakiye"]);
                                if (dr["SonIslemTarihi"] != DBNull.Value)
                                    sonIslemTarihi = Convert.ToDateTime(dr["SonIslemTarihi"]);
                            }
                        }
                    }

                    // 2. Toplam Borç / Alacak
                    string qOzet = @"
                        SELECT 
                            ISNULL(SUM(CASE WHEN IslemTipi = N'Borç' OR IslemTipi LIKE N'%Borç%' THEN Tutar ELSE 0 END), 0) AS TopBorc,
                            ISNULL(SUM(CASE WHEN IslemTipi = N'Alacak' OR IslemTipi LIKE N'%Alacak%' THEN Tutar ELSE 0 END), 0) AS TopAlacak
                        FROM CariHareketler
                        WHERE CariID = @cid";
                    using (SqlCommand cmdOzet = new SqlCommand(qOzet, conn))
                    {
                        cmdOzet.Parameters.AddWithValue("@cid", cariId);
                        using (SqlDataReader dr = cmdOzet.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                topBorc = dr["TopBorc"] != DBNull.Value ? Convert.ToDecimal(dr["TopBorc"]) : 0;
                                topAlacak = dr["TopAlacak"] != DBNull.Value ? Convert.ToDecimal(dr["TopAlacak"]) : 0;
                            }
                        }
                    }

                    // 3. Ekstre Hareketleri (En Eskiden En Yeniye)
                    string qHareket = @"
                        SELECT 
                            Tarih,
                            IslemTipi,
                            Aciklama,
                            ISNULL(Miktar, 1) AS Miktar,
                            ISNULL(Tutar, 0) AS Tutar
                        FROM CariHareketler
                        WHERE CariID = @cid
                        ORDER BY Tarih ASC, HareketID ASC";
                    using (SqlCommand cmdHareket = new SqlCommand(qHareket, conn))
                    {
                        cmdHareket.Parameters.AddWithValue("@cid", cariId);
                        using (SqlDataReader dr = cmdHareket.ExecuteReader())
                        {
                            // Numbering starts at 1 in chronological order. Lines keep these
                            // numbers when they are later picked for the last-five template, so
                            // that list may read 8 to 12.
                            int sayac = 1;
                            while (dr.Read())
                            {
                                // A null date falls back to the current time instead of failing
                                // the whole read.
                                DateTime islemTarihi = dr["Tarih"] != DBNull.Value ? Convert.ToDateTime(dr["Tarih"]) : DateTime.Now;
                                string islemTipi = dr["IslemTipi"]?.ToString() ?? "";
                                string aciklama = CleanHareketAciklama(dr["Aciklama"]?.ToString() ?? "");
                                decimal miktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 1;
                                decimal tutar = dr["Tutar"] != DBNull.Value ? Convert.ToDecimal(dr["Tutar"]) : 0;

                                // Classification for the message is binary: anything whose type
                                // does not contain "Alacak" is labelled Borç.
                                string tip = islemTipi.IndexOf("Alacak", StringComparison.OrdinalIgnoreCase) >= 0 ? "Alacak" : "Borç";
                                // The quantity note appears only for positive quantities other
                                // than 1, so single-unit and zero-quantity movements show just the
                                // amount. A quantity of 2.5 adds " (2,50 Ad.)" under Turkish
                                // culture.
                                string miktarNotu = (miktar > 0 && miktar != 1) ? $" ({miktar:N2} Ad.)" : "";

                                // The asterisks are WhatsApp bold markers around the amount.
                                string satir = $"- {sayac}. {islemTarihi:dd.MM.yyyy} | {aciklama}{miktarNotu} : *{tutar:N2} TL* ({tip})";
                                tumHareketSatirlari.Add(satir);
                                sayac++;
                            }
                        }
                    }

                    // Son 5 hareketi ayır
                    int toplamHareket = tumHareketSatirlari.Count;
                    int baslangic = Math.Max(0, toplamHareket - 5);
                    for (int i = baslangic; i < toplamHareket; i++)
                    {
                        son5HareketSatirlari.Add(tumHareketSatirlari[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any database error aborts before the dialog opens and reports the exception
                // text.
                XtraMessageBox.Show("Cari bilgileri okunurken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string firmaUnvan = "";
            try
            {
                // The company title is preferred, then the short name. A failure while loading
                // them is ignored, and the message is then sent without a signature line.
                FirmaBilgisi firma = FirmaConfig.FirmaBilgisiGetir();
                if (!string.IsNullOrWhiteSpace(firma?.FirmaUnvan))
                    firmaUnvan = firma.FirmaUnvan.Trim();
                else if (!string.IsNullOrWhiteSpace(firma?.KisaAd))
                    firmaUnvan = firma.KisaAd.Trim();
            }
            catch { }

            string bakiyeDurumu;
            bool isTedarikci = cariTipi.Trim().Equals("Tedarikçi", StringComparison.OrdinalIgnoreCase);
            // Amounts below half a kuruş would print as 0,00 with N2, so they are reported as
            // closed instead of taking a sign-based label.
            if (Math.Abs(guncelBakiye) < 0.005m)
            {
                bakiyeDurumu = "Bakiyesiz / Kapalı";
            }
            else if (!isTedarikci)
            {
                // For customers a positive balance means the customer owes. For suppliers the same
                // sign is worded as a receivable, so the label flips while the shown amount stays
                // absolute.
                bakiyeDurumu = guncelBakiye > 0 ? "Borç Bakiyesi" : "Alacak / Avans Bakiyesi";
            }
            else
            {
                bakiyeDurumu = guncelBakiye > 0 ? "Alacak Bakiyesi" : "Borç / Avans Bakiyesi";
            }

            // Returned by the outer method. It becomes true only inside the send handler, after
            // the UPDATE of the phone number succeeds.
            bool telefonGuncellendi = false;

            // Builds the message from the captured account data. Template 0 is the summary only; 1
            // adds the last-five block; 2 adds every movement. When the chosen list is empty, the
            // block and its heading are left out entirely.
            string EkstreBilgisiniUret(int sablonTipi)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine($"*CARİ HESAP BİLGİLENDİRME ÖZETİ*");
                sb.AppendLine($"──────────────────────");
                sb.AppendLine($"Sayın *{cariAdi}*,");
                // The "as of" time is taken each time the text is generated, so switching
                // templates refreshes it.
                sb.AppendLine($"*{DateTime.Now:dd.MM.yyyy HH:mm}* itibarıyla cari hesap durumunuz ve bakiye özetiniz aşağıda bilgilerinize sunulmuştur:");
                sb.AppendLine();
                sb.AppendLine($"*GENEL HESAP ÖZETİ*");
                sb.AppendLine($"- *Toplam Borç:* {topBorc:N2} TL");
                sb.AppendLine($"- *Toplam Alacak:* {topAlacak:N2} TL");
                sb.AppendLine($"- *GÜNCEL BAKİYE:* *{Math.Abs(guncelBakiye):N2} TL ({bakiyeDurumu})*");
                if (sonIslemTarihi != null)
                {
                    sb.AppendLine($"- *Son İşlem Tarihi:* {sonIslemTarihi.Value:dd.MM.yyyy}");
                }

                if (sablonTipi == 1 && son5HareketSatirlari.Count > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine($"*SON 5 HAREKET ÖZETİ*");
                    foreach (var s in son5HareketSatirlari)
                        sb.AppendLine(s);
                }
                else if (sablonTipi == 2 && tumHareketSatirlari.Count > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine($"*TÜM HAREKETLER ÖZETİ*");
                    foreach (var s in tumHareketSatirlari)
                        sb.AppendLine(s);
                }

                sb.AppendLine();
                sb.AppendLine($"Hesap mutabakatı veya detaylı ekstre talepleriniz için bizimle iletişime geçebilirsiniz.");
                // Append without a newline. When a company name exists, the AppendLine below ends
                // this line before the bold signature, and the message never ends with a trailing
                // newline.
                sb.Append($"İyi çalışmalar dileriz.");
                if (!string.IsNullOrEmpty(firmaUnvan))
                {
                    sb.AppendLine();
                    sb.Append($"*{firmaUnvan}*");
                }
                return sb.ToString();
            }

            // --- Önizleme & Telefon Düzenleme Diyaloğu ---
            using (XtraForm frm = new XtraForm())
            {
                frm.Text = "WhatsApp ile Bakiye / Ekstre Gönder — " + cariAdi;
                frm.Size = new Size(840, 520);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                // --- Üst Panel: Özet + Telefon ---
                PanelControl pnlUst = new PanelControl
                {
                    Dock = DockStyle.Top,
                    Height = 122,
                    Padding = new Padding(12, 10, 12, 8),
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
                };
                pnlUst.Appearance.BackColor = System.Drawing.Color.FromArgb(242, 250, 245);
                pnlUst.Appearance.Options.UseBackColor = true;

                LabelControl lblOzet = new LabelControl
                {
                    Dock = DockStyle.Top,
                    Height = 32,
                    AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None,
                    AllowHtmlString = true,
                    Text = $"<size=11><b>{cariAdi}</b> ({cariKoduStr})</size>   " +
                           $"<size=9.5><color=#444444>Toplam Borç: <b>{topBorc:N2} TL</b>   |   Toplam Alacak: <b>{topAlacak:N2} TL</b>   |   Güncel Bakiye: </color><color=#117A37><b>{Math.Abs(guncelBakiye):N2} TL ({bakiyeDurumu})</b></color></size>"
                };

                Panel pnlTel = new Panel { Dock = DockStyle.Top, Height = 36 };
                LabelControl lblTelBaslik = new LabelControl
                {
                    Text = "WhatsApp Telefon No:",
                    Location = new Point(0, 9),
                    Appearance = { Font = new System.Drawing.Font("Segoe UI", 9.5f, FontStyle.Bold) }
                };

                TextEdit txtTelefon = new TextEdit
                {
                    Location = new Point(145, 5),
                    Width = 185,
                    Text = telefon
                };
                txtTelefon.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 10f, FontStyle.Bold);
                txtTelefon.Properties.NullValuePrompt = "Örn: 0532 123 45 67";
                txtTelefon.Properties.NullValuePromptShowForEmptyValue = true;

                // Checked by default, so an edited number is written back unless the user unticks
                // this box.
                CheckEdit chkKaydetTel = new CheckEdit
                {
                    Text = "Numarayı cari karta da kaydet",
                    Location = new Point(340, 7),
                    Width = 240,
                    Checked = true
                };

                pnlTel.Controls.Add(lblTelBaslik);
                pnlTel.Controls.Add(txtTelefon);
                pnlTel.Controls.Add(chkKaydetTel);

                // --- Şablon seçimi (Radiogrup) ---
                RadioGroup rgSablon = new RadioGroup
                {
                    Dock = DockStyle.Bottom,
                    Height = 34
                };
                // Item values 0, 1 and 2 are the template codes that EkstreBilgisiniUret expects.
                rgSablon.Properties.Columns = 3;
                rgSablon.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Genel Bakiye & Hesap Özeti"));
                rgSablon.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(1, $"Son 5 Hareket + Bakiye Özeti"));
                rgSablon.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(2, $"Tüm Hareketler + Bakiye Özeti"));
                rgSablon.SelectedIndex = 0;

                pnlUst.Controls.Add(rgSablon);
                pnlUst.Controls.Add(pnlTel);
                pnlUst.Controls.Add(lblOzet);

                // --- Orta Panel: Mesaj Önizleme ---
                PanelControl pnlOrta = new PanelControl
                {
                    Dock = DockStyle.Fill,
                    Padding = new Padding(12, 6, 12, 6),
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
                };
                // The preview is editable. Whatever the user types here is what gets copied or
                // sent, but switching templates overwrites those edits.
                MemoEdit memoMesaj = new MemoEdit
                {
                    Dock = DockStyle.Fill,
                    Text = EkstreBilgisiniUret(0)
                };
                memoMesaj.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 10f);
                memoMesaj.Properties.ScrollBars = ScrollBars.Vertical;

                rgSablon.SelectedIndexChanged += (s, e) =>
                {
                    // EditValue holds the item value rather than the position. A null falls back
                    // to template 0.
                    int seciliSablon = Convert.ToInt32(rgSablon.EditValue ?? 0);
                    memoMesaj.Text = EkstreBilgisiniUret(seciliSablon);
                };

                pnlOrta.Controls.Add(memoMesaj);

                // --- Alt Buton Paneli ---
                PanelControl pnlAlt = new PanelControl
                {
                    Dock = DockStyle.Bottom,
                    Height = 56,
                    Padding = new Padding(12, 8, 12, 8),
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
                };

                SimpleButton btnKopyala = new SimpleButton { Text = "Metni Kopyala", Width = 120, Dock = DockStyle.Left };
                MenuIconHelper.SetButtonIcon(btnKopyala, "copy");
                // Clipboard errors are swallowed, and in that case no confirmation appears.
                btnKopyala.Click += (s, e) =>
                {
                    try
                    {
                        Clipboard.SetText(memoMesaj.Text ?? "");
                        XtraMessageBox.Show("Bilgilendirme mesajı panoya kopyalandı.", "Kopyalandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch { }
                };

                SimpleButton btnEkstreKopyala = new SimpleButton { Text = "PDF Ekstre Kopyala (WhatsApp'ta Ctrl+V)", Width = 250, Dock = DockStyle.Left };
                MenuIconHelper.SetButtonIcon(btnEkstreKopyala, "export");
                btnEkstreKopyala.Click += (s, e) =>
                {
                    try
                    {
                        // Uses the caller's grid when it has rows, otherwise the built-in
                        // statement query. A null path shows no message.
                        string path = OlusturVePanoyaKopyalaPdfEkstre(cariId, cariAdi, gcEkstre, gvEkstre);
                        if (!string.IsNullOrEmpty(path))
                        {
                            XtraMessageBox.Show("PDF Ekstre hazırlandı ve panoya kopyalandı!\n\nWhatsApp sohbet ekranında doğrudan 'Ctrl + V' (Yapıştır) tuşlarına basarak PDF ekstreyi gönderebilirsiniz.", "PDF Ekstre Kopyalandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("PDF ekstre oluşturulurken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };

                SimpleButton btnKapat = new SimpleButton { Text = "Kapat", Width = 90, Dock = DockStyle.Right };
                MenuIconHelper.SetButtonIcon(btnKapat, "cancel");
                btnKapat.Click += (s, e) => frm.Close();

                SimpleButton btnGonder = new SimpleButton { Text = "WhatsApp ile Gönder", Width = 175, Dock = DockStyle.Right };
                btnGonder.Appearance.BackColor = System.Drawing.Color.FromArgb(37, 211, 102);
                btnGonder.Appearance.ForeColor = System.Drawing.Color.White;
                btnGonder.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, FontStyle.Bold);
                btnGonder.Appearance.Options.UseBackColor = true;
                btnGonder.Appearance.Options.UseForeColor = true;
                btnGonder.Appearance.Options.UseFont = true;

                // Logoyu Butona Uygula
                SvgImage waIcon = GetWhatsAppSvgIcon();
                if (waIcon != null)
                {
                    btnGonder.ImageOptions.SvgImage = waIcon;
                    btnGonder.ImageOptions.SvgImageSize = new Size(18, 18);
                }

                Panel pnlSpacerAlt = new Panel { Dock = DockStyle.Left, Width = 8 };
                Panel pnlSpacerAlt2 = new Panel { Dock = DockStyle.Right, Width = 8 };

                // Docking is applied from the last added control backwards. Close sits at the
                // right edge with Send beside it, and Copy Text sits at the left edge with the PDF
                // button next to it. The spacer panels keep 8 pixels between the buttons.
                pnlAlt.Controls.Add(btnEkstreKopyala);
                pnlAlt.Controls.Add(pnlSpacerAlt);
                pnlAlt.Controls.Add(btnKopyala);
                pnlAlt.Controls.Add(btnGonder);
                pnlAlt.Controls.Add(pnlSpacerAlt2);
                pnlAlt.Controls.Add(btnKapat);

                btnGonder.Click += (s, e) =>
                {
                    string editedPhone = txtTelefon.Text?.Trim() ?? "";
                    string waNo = NormalizePhoneForWhatsApp(editedPhone);

                    // Anything shorter than 10 digits after normalization counts as missing. The
                    // user may still continue without a number, in which case nothing is saved and
                    // the generic send link is used.
                    if (string.IsNullOrEmpty(waNo) || waNo.Length < 10)
                    {
                        if (XtraMessageBox.Show("Geçerli bir cep telefonu numarası girilmedi.\n\nYine de WhatsApp'ı açıp kişiyi uygulama içinden seçmek ister misiniz?",
                            "Telefon Numarası Eksik", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            txtTelefon.Focus();
                            return;
                        }
                    }
                    else
                    {
                        // The number is saved only with the box checked and the text differing
                        // from the loaded value. The trimmed text as typed is stored, not the
                        // normalized digits. A failed update is ignored and leaves
                        // telefonGuncellendi false.
                        if (chkKaydetTel.Checked && !string.Equals(editedPhone, telefon, StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                using (SqlConnection c = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                                {
                                    c.Open();
                                    string sqlUp = "UPDATE Cariler SET Telefon = @tel WHERE CariID = @cid";
                                    using (SqlCommand cmdUp = new SqlCommand(sqlUp, c))
                                    {
                                        cmdUp.Parameters.AddWithValue("@tel", editedPhone);
                                        cmdUp.Parameters.AddWithValue("@cid", cariId);
                                        cmdUp.ExecuteNonQuery();
                                    }
                                }
                                telefonGuncellendi = true;
                            }
                            catch { }
                        }
                    }

                    // Escaping keeps line breaks, asterisks and Turkish letters intact inside the
                    // query string.
                    string msgEncoded = Uri.EscapeDataString(memoMesaj.Text ?? "");

                    // wa.me API üzerinden sohbet direkt olarak masaüstü app veya tarayıcı araçlarında açılır.
                    string urlWa;
                    // With a usable number the chat opens directly with that contact. Otherwise
                    // api.whatsapp.com/send opens with only the text, so the user picks the
                    // contact in the app.
                    if (!string.IsNullOrEmpty(waNo) && waNo.Length >= 10)
                    {
                        urlWa = $"https://wa.me/{waNo}?text={msgEncoded}";
                    }
                    else
                    {
                        urlWa = $"https://api.whatsapp.com/send?text={msgEncoded}";
                    }

                    // PDF Ekstre üretip sistem panosuna da ekle
                    try
                    {
                        // This runs before the link opens, so the PDF file reference replaces
                        // whatever text was on the clipboard, ready to paste into the chat. Export
                        // errors are ignored so that sending still goes ahead.
                        OlusturVePanoyaKopyalaPdfEkstre(cariId, cariAdi, gcEkstre, gvEkstre);
                    }
                    catch { }

                    try
                    {
                        // UseShellExecute hands the URL to the system's default handler for https
                        // links, which may be the desktop app or a browser.
                        Process.Start(new ProcessStartInfo(urlWa) { UseShellExecute = true });
                        Logger.Kaydet("WhatsApp Gönderim", "Cari Yönetimi", cariAdi + " (" + waNo + ") için WhatsApp bakiye/ekstre bilgilendirmesi başlatıldı.");
                        // The dialog closes only after the link launched; if launching throws, the
                        // dialog stays open for another attempt.
                        frm.DialogResult = DialogResult.OK;
                        frm.Close();
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("WhatsApp bağlantısı açılırken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };

                frm.Controls.Add(pnlOrta);
                frm.Controls.Add(pnlUst);
                frm.Controls.Add(pnlAlt);

                frm.Shown += (s, e) =>
                {
                    // Focus goes to the phone box when no number was found, otherwise to the send
                    // button, so Enter sends right away.
                    if (string.IsNullOrWhiteSpace(txtTelefon.Text))
                    {
                        txtTelefon.Focus();
                    }
                    else
                    {
                        btnGonder.Focus();
                    }
                };

                // Blocks until the dialog closes. Closing it in any way still returns whether the
                // phone number was saved.
                frm.ShowDialog(owner);
            }
            return telefonGuncellendi;
        }
    }
}
