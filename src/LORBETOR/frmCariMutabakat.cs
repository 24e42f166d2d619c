/*
 * Shows a balance-reconciliation screen for one account. On Load the pick list is filled from the
 * active, non-"Kasa" rows of Cariler. Every change of account or date, and Yenile or F5, runs
 * MutabakatiHesapla. It asks CariMutabakatYardimcisi for a model and fills the KPI cards, the
 * editable letter text and the statement grid from it. That model is kept in _mevcutModel, the
 * shared state read by Yazdir, PdfKaydet and WhatsAppGonder. Each of them refuses to run until a
 * calculation has set it, and each first offers to fill in missing company details, which can
 * recalculate and replace the model before it is read.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmCariMutabakat : XtraForm
    {
        /// <summary>
        /// Account to preselect when the form opens. The Load handler assigns it to sluCari only
        /// when it is above zero, and that assignment fires the first calculation.
        /// </summary>
        private int _baslangicCariId = 0;
        /// <summary>
        /// Result of the last successful calculation, or null before one. A failed calculation
        /// keeps the previous model, so the output actions can still use the last good one.
        /// </summary>
        private CariMutabakatModel _mevcutModel;

        /// <summary>
        /// Zero (the default) opens the form with no account chosen, and the user must pick one
        /// before anything is calculated.
        /// </summary>
        public frmCariMutabakat(int cariId = 0)
        {
            _baslangicCariId = cariId;
            InitializeComponent();
        }

        /// <summary>
        /// Builds one KPI card and hands its value label back through the out parameter. The form
        /// keeps that label in a field so MutabakatiHesapla can rewrite it later. The card's
        /// position and size are set by the resize handler on pnlKpi, not here.
        /// </summary>
        private PanelControl OlusturKpiKarti(string baslik, out LabelControl valLabel, Color bgColor, Color textColor)
        {
            PanelControl card = new PanelControl();
            card.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            // Turning off the default look-and-feel lets the flat style and the BackColor below
            // apply to this card.
            card.LookAndFeel.UseDefaultLookAndFeel = false;
            card.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            card.BackColor = bgColor;
            card.Padding = new Padding(8, 4, 8, 4);

            LabelControl lblHeader = new LabelControl();
            lblHeader.Text = baslik;
            lblHeader.Location = new Point(10, 6);
            lblHeader.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            lblHeader.ForeColor = Color.FromArgb(100, 116, 139);
            card.Controls.Add(lblHeader);

            valLabel = new LabelControl();
            // Placeholder shown until the first calculation replaces it with the model's formatted
            // total.
            valLabel.Text = "0,00 TL";
            valLabel.Location = new Point(10, 26);
            valLabel.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            valLabel.ForeColor = textColor;
            card.Controls.Add(valLabel);

            return card;
        }

        private void CarileriYukle()
        {
            try
            {
                // The connection is opened and disposed within this call. Only the filled
                // DataTable outlives it, as the lookup's data source.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Phone falls back from Telefon to Gsm to an empty string only when the value
                    // is NULL. A Telefon stored as '' stays '' and does not fall through to Gsm.
                    // VergiNo is also turned into '' so the lookup column never shows null.
                    string sql = @"
                        SELECT 
                            CariID, 
                            CariKodu, 
                            AdSoyad, 
                            CariTipi, 
                            ISNULL(Telefon, ISNULL(Gsm, '')) AS Telefon,
                            ISNULL(VergiNo, '') AS VergiNo
                        FROM Cariler
                        WHERE AktifMi = 1 AND CariTipi <> 'Kasa'
                        ORDER BY AdSoyad ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        sluCari.Properties.DataSource = dt;
                        // With CariID as the value member, sluCari.EditValue holds the ID, which
                        // MutabakatiHesapla converts with Convert.ToInt32.
                        sluCari.Properties.ValueMember = "CariID";
                        sluCari.Properties.DisplayMember = "AdSoyad";

                        // SearchLookUpEdit Kolonlarını Ayarla
                        gvSluCari.Columns.Clear();
                        // The columns were cleared first, so calling this loader again rebuilds
                        // the five columns rather than adding duplicates.
                        gvSluCari.Columns.AddVisible("CariKodu", "Cari Kodu").Width = 100;
                        gvSluCari.Columns.AddVisible("AdSoyad", "Müşteri / Cari Adı").Width = 260;
                        gvSluCari.Columns.AddVisible("CariTipi", "Tür").Width = 80;
                        gvSluCari.Columns.AddVisible("Telefon", "Telefon").Width = 110;
                        gvSluCari.Columns.AddVisible("VergiNo", "Vergi / TC No").Width = 110;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the lookup keeps whatever data source it had before, which on first
                // load is none, so no account can be chosen.
                XtraMessageBox.Show("Cari listesi yüklenirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MutabakatiHesapla()
        {
            // Returns quietly while no account is chosen. This matters because setting the date
            // during form setup already raises EditValueChanged and lands here.
            if (sluCari.EditValue == null || sluCari.EditValue == DBNull.Value) return;

            int cariId = Convert.ToInt32(sluCari.EditValue);
            if (cariId <= 0) return;

            // A date editor that yields DateTime.MinValue is treated as unset, and today is used.
            // The time part is dropped, so 14.03.2024 15:30 becomes 14.03.2024 00:00.
            DateTime tarih = dtTarih.DateTime != DateTime.MinValue ? dtTarih.DateTime.Date : DateTime.Today;

            try
            {
                // All totals, texts and rows below come from this model. It is stored before the
                // UI is updated, so the output buttons always work on the figures the screen
                // shows.
                _mevcutModel = CariMutabakatYardimcisi.MutabakatVerisiHazirla(cariId, tarih);

                // KPI Paneli Metinlerini Güncelle
                lblValBorc.Text = $"{_mevcutModel.ToplamBorc:N2} TL";
                // N2 follows the current culture. Under Turkish formatting 1234.5 appears as
                // "1.234,50 TL".
                lblValAlacak.Text = $"{_mevcutModel.ToplamAlacak:N2} TL";
                lblValBakiye.Text = $"{_mevcutModel.Bakiye:N2} TL";

                // A blank type, or "Müşteri" with any casing or surrounding spaces (for example "
                // müşteri "), counts as the customer side. Every other type is worded as the
                // supplier side.
                bool isMusteri = string.IsNullOrWhiteSpace(_mevcutModel.CariTipi) ||
                                 _mevcutModel.CariTipi.Trim().Equals("Müşteri", StringComparison.OrdinalIgnoreCase);

                // Direction is matched exactly against "Borç" and "Alacak". Any other value,
                // including null, falls to the balanced branch.
                if (_mevcutModel.BakiyeYonu == "Borç")
                {
                    lblValDurum.Text = isMusteri ? "Müşteri Borçlu (Alacağımız Var)" : "Tedarikçiye Borçluyuz (Ödeme Yapılacak)";
                    // A debt reads as owed to us for a customer and as owed by us for a supplier,
                    // so the two sides get different wording and colour.
                    lblValDurum.ForeColor = isMusteri ? Color.FromArgb(185, 28, 28) : Color.FromArgb(194, 65, 12);
                }
                else if (_mevcutModel.BakiyeYonu == "Alacak")
                {
                    lblValDurum.Text = isMusteri ? "Müşteri Alacaklı (Fazla Ödeme / Avans)" : "Tedarikçiden Alacaklıyız (Avans / İade)";
                    // Credit uses one colour for both sides, and only the wording differs.
                    lblValDurum.ForeColor = Color.FromArgb(21, 128, 61); // Green
                }
                else
                {
                    // Reached for a balance direction that is neither "Borç" nor "Alacak".
                    lblValDurum.Text = "Hesap Bakiyesiz (Tam Mutabık)";
                    lblValDurum.ForeColor = Color.FromArgb(30, 64, 175); // Blue
                }

                // Mektup Metnini Güncelle
                string bakiyeDurumMetni = "";
                // Uses the same direction and side rules as the KPI card, so the letter's sentence
                // agrees with the status shown above it.
                if (_mevcutModel.BakiyeYonu == "Borç")
                {
                    bakiyeDurumMetni = isMusteri
                        ? "firmanızın şirketimize BORÇ bakiyesi bulunmaktadır."
                        : "şirketimizin firmanıza BORÇ bakiyesi bulunmaktadır.";
                }
                else if (_mevcutModel.BakiyeYonu == "Alacak")
                {
                    bakiyeDurumMetni = isMusteri
                        ? "şirketimizin firmanıza ALACAK (fazla ödeme / avans) bakiyesi bulunmaktadır."
                        : "firmanızdan şirketimize ALACAK bakiyemiz bulunmaktadır.";
                }
                else
                {
                    bakiyeDurumMetni = "hesabımız SIFIR (BAKİYESİZ) olarak mutabıktır.";
                }

                // Lines are joined with CRLF so the multi-line MemoEdit breaks them into separate
                // lines.
                string nl = "\r\n";
                // The amount is printed as Bakiye with N2, and its direction is carried only by
                // bakiyeDurumMetni. Fields of the model that are empty or null simply leave gaps,
                // for example "Vergi Dairesi / No:  - ".
                string mektupMetni =
                    "SAYIN: " + _mevcutModel.CariUnvan + nl +
                    "Vergi Dairesi / No: " + _mevcutModel.CariVergiDairesi + " - " + _mevcutModel.CariVergiNo + nl +
                    $"Adres / İletişim: {_mevcutModel.CariAdres} {_mevcutModel.CariIlIlce} | Tel: {_mevcutModel.CariTelefon}" + nl +
                    $"Tarih: {_mevcutModel.MutabakatTarihi:dd.MM.yyyy}" + nl +
                    nl +
                    "KONU: CARİ HESAP BAKİYE MUTABAKAT MEKTUBU" + nl +
                    nl +
                    $"Şirketimiz nezdinde tutulan cari hesap muhasebe kayıtlarımıza göre, {_mevcutModel.MutabakatTarihi:dd.MM.yyyy} tarihi itibarıyla " +
                    $"cari hesap bakiyeniz {_mevcutModel.Bakiye:N2} TL ({_mevcutModel.BakiyeYaziyla}) olup, {bakiyeDurumMetni}" + nl +
                    nl +
                    "Muhasebe kayıtlarınızın şirketimiz kayıtlarıyla mutabık olup olmadığını kontrol ederek; mutabakat durumunu mektubun alt kısmında yer alan onay şerhini yetkili kaşe ve imzanız ile onaylayarak faks, e-posta veya WhatsApp yoluyla tarafımıza ivedilikle iletmenizi rica ederiz." + nl +
                    nl +
                    "Saygılarımızla," + nl +
                    _mevcutModel.FirmaUnvan + nl +
                    nl +
                    nl +
                    "────────────────────────────────────────────────────────────────────────" + nl +
                    "MUTABAKAT CEVAP VE ONAY ŞERHİ:" + nl +
                    $"[   ] Yukarıda belirtilen {_mevcutModel.MutabakatTarihi:dd.MM.yyyy} tarihi itibarıyla {_mevcutModel.Bakiye:N2} TL bakiye ile MUTABIKIZ." + nl +
                    "[   ] MUTABIK DEĞİLİZ. Kayıtlarımıza göre bakiyemiz: ____________________ TL'dir. (Fark: ____________________)" + nl +
                    nl +
                    _mevcutModel.FirmaUnvan + " (Kaşe/İmza)\t\t\t\t" + _mevcutModel.CariUnvan + " (Yetkili Kaşe/İmza/Tarih)";

                // Rebuilt on every recalculation, so any manual edits in the letter box are
                // overwritten when the account or date changes, or on refresh.
                memoMektup.Text = mektupMetni;

                // Ekstre Grid Güncelle
                gcEkstre.DataSource = _mevcutModel.Hareketler;
                // Recreates the grid columns from the new data's fields, so the captions, formats
                // and summaries below must be applied again after every load.
                gvEkstre.PopulateColumns();

                // Each column is styled only if the data has that field, so a missing field is
                // skipped instead of raising a null reference.
                if (gvEkstre.Columns["Tarih"] != null)
                {
                    gvEkstre.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    gvEkstre.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                    gvEkstre.Columns["Tarih"].Width = 130;
                }
                if (gvEkstre.Columns["IslemTuru"] != null)
                {
                    gvEkstre.Columns["IslemTuru"].Caption = "İşlem Türü";
                    gvEkstre.Columns["IslemTuru"].Width = 110;
                }
                if (gvEkstre.Columns["Aciklama"] != null)
                {
                    gvEkstre.Columns["Aciklama"].Caption = "Açıklama";
                    gvEkstre.Columns["Aciklama"].Width = 280;
                }
                if (gvEkstre.Columns["Borc"] != null)
                {
                    gvEkstre.Columns["Borc"].Caption = "Borç (TL)";
                    gvEkstre.Columns["Borc"].Width = 120;
                    gvEkstre.Columns["Borc"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvEkstre.Columns["Borc"].DisplayFormat.FormatString = "N2";
                    // Footer total of the Borç column over the grid's rows, shown with two
                    // decimals.
                    gvEkstre.Columns["Borc"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    gvEkstre.Columns["Borc"].SummaryItem.DisplayFormat = "{0:N2}";
                }
                if (gvEkstre.Columns["Alacak"] != null)
                {
                    gvEkstre.Columns["Alacak"].Caption = "Alacak (TL)";
                    gvEkstre.Columns["Alacak"].Width = 120;
                    gvEkstre.Columns["Alacak"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvEkstre.Columns["Alacak"].DisplayFormat.FormatString = "N2";
                    gvEkstre.Columns["Alacak"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    gvEkstre.Columns["Alacak"].SummaryItem.DisplayFormat = "{0:N2}";
                }
                if (gvEkstre.Columns["KalanBakiye"] != null)
                {
                    // Hidden but kept in the data, so the grid shows only movements and their
                    // column totals.
                    gvEkstre.Columns["KalanBakiye"].Visible = false; // Kümülatif kolonu gizle, özet tabloya KPI'dan bakılsın
                }
            }
            catch (Exception ex)
            {
                // Any failure in the helper or the UI updates ends up here. Labels and the grid
                // may be partly updated while _mevcutModel may still hold the previous account.
                XtraMessageBox.Show("Mutabakat hesaplanırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FirmaBilgisiKontrolEt()
        {
            // Only when company setup is not done does the user get the option to enter it.
            // Otherwise this returns at once.
            if (!FirmaConfig.KurulumYapildiMi())
            {
                DialogResult dr = XtraMessageBox.Show(
                    "Şirket / Firma bilgileriniz henüz tanımlanmamış görünüyor.\n" +
                    "Mektubun şirketinizin resmi unvanı ve antetiyle basılması için şimdi firma bilgilerinizi girmek ister misiniz?",
                    "Firma Bilgileri Eksik",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Declining, or closing the details form without OK, still lets the calling action
                // go on with the current model.
                if (dr == DialogResult.Yes)
                {
                    using (var frm = new frmFirmaBilgileri(false))
                    {
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Recalculating replaces _mevcutModel with one built after the company
                            // details were saved. This works because callers read _mevcutModel
                            // only after this method returns.
                            MutabakatiHesapla();
                        }
                    }
                }
            }
        }

        private void Yazdir()
        {
            // A model exists only after a calculation for an account with an ID above zero, so
            // this stops printing before an account is chosen.
            if (_mevcutModel == null || _mevcutModel.CariID <= 0)
            {
                XtraMessageBox.Show("Lütfen önce bir cari seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            FirmaBilgisiKontrolEt();

            try
            {
                // The report is built from the model, not from the text in the letter box.
                var rapor = CariMutabakatYardimcisi.MutabakatRaporuOlustur(_mevcutModel);
                ReportPrintTool printTool = new ReportPrintTool(rapor, false);
                // Opens a print preview dialog from which the user prints or exports.
                printTool.ShowRibbonPreviewDialog();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Rapor önizleme açılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void PdfKaydet()
        {
            if (_mevcutModel == null || _mevcutModel.CariID <= 0)
            {
                XtraMessageBox.Show("Lütfen önce bir cari seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            FirmaBilgisiKontrolEt();

            try
            {
                // The helper decides where the file is written and returns its path.
                string dosyaYolu = CariMutabakatYardimcisi.MutabakatPdfOlustur(_mevcutModel);
                // An empty path, or a path with no file on disk, ends the action without any
                // message.
                if (!string.IsNullOrEmpty(dosyaYolu) && File.Exists(dosyaYolu))
                {
                    DialogResult dr = XtraMessageBox.Show(
                        "Mutabakat Mektubu başarıyla PDF olarak oluşturuldu:\n\n" + dosyaYolu + "\n\n" +
                        "Dosyayı açmak istiyor musunuz?",
                        "PDF Başarılı", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    if (dr == DialogResult.Yes)
                    {
                        // Shell execute opens the PDF in whatever application the system
                        // associates with the file type.
                        Process.Start(new ProcessStartInfo() { FileName = dosyaYolu, UseShellExecute = true });
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("PDF kaydedilirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void WhatsAppGonder()
        {
            if (_mevcutModel == null || _mevcutModel.CariID <= 0)
            {
                XtraMessageBox.Show("Lütfen önce bir cari seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            FirmaBilgisiKontrolEt();

            // The stored phone is shown as entered. It is normalized again from the text box when
            // the user presses send, so edits made in the dialog count.
            string telefon = _mevcutModel.CariTelefon;
            WhatsAppYardimcisi.NormalizePhoneForWhatsApp(telefon);

            // A throwaway dialog built in code. Its controls join it through Parent, and disposing
            // the form at the end of the using block also disposes them.
            using (var frm = new XtraForm())
            {
                frm.Text = "WhatsApp ile Mutabakat Mektubu Gönder";
                frm.Size = new Size(540, 420);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                LabelControl lblTelefonBaslik = new LabelControl();
                lblTelefonBaslik.Text = "Cari WhatsApp / Cep Telefon No:";
                lblTelefonBaslik.Location = new Point(20, 16);
                lblTelefonBaslik.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                lblTelefonBaslik.Parent = frm;

                TextEdit txtTelefon = new TextEdit();
                txtTelefon.Text = string.IsNullOrEmpty(telefon) ? "" : telefon;
                txtTelefon.Location = new Point(20, 38);
                txtTelefon.Size = new Size(485, 26);
                txtTelefon.Parent = frm;
                txtTelefon.Properties.NullValuePrompt = "05xx xxx xx xx";

                LabelControl lblMesajBaslik = new LabelControl();
                lblMesajBaslik.Text = "Gönderilecek Mutabakat Mesajı:";
                lblMesajBaslik.Location = new Point(20, 75);
                lblMesajBaslik.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
                lblMesajBaslik.Parent = frm;

                MemoEdit memoMesaj = new MemoEdit();
                memoMesaj.Location = new Point(20, 95);
                memoMesaj.Size = new Size(485, 220);
                memoMesaj.Parent = frm;
                // Pre-filled with the helper's message. The user may edit it, and the edited text
                // is what gets sent.
                memoMesaj.Text = CariMutabakatYardimcisi.WhatsAppMesajMetniOlustur(_mevcutModel);

                SimpleButton btnGonder = new SimpleButton();
                btnGonder.Text = "WhatsApp ile Gönder";
                btnGonder.Location = new Point(285, 330);
                btnGonder.Size = new Size(220, 36);
                btnGonder.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                btnGonder.Parent = frm;
                btnGonder.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
                btnGonder.ImageOptions.SvgImageSize = new Size(18, 18);

                SimpleButton btnIptal = new SimpleButton();
                btnIptal.Text = "İptal";
                btnIptal.Location = new Point(175, 330);
                btnIptal.Size = new Size(100, 36);
                btnIptal.Parent = frm;
                btnIptal.Click += (s, e) => { frm.Close(); };

                btnGonder.Click += (s, e) => {
                    // An empty result from normalization means the number was not accepted. The
                    // dialog stays open with focus on the phone box.
                    string hedefTelefon = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(txtTelefon.Text.Trim());
                    if (string.IsNullOrEmpty(hedefTelefon))
                    {
                        XtraMessageBox.Show("Lütfen geçerli bir cep telefonu numarası giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtTelefon.Focus();
                        return;
                    }

                    // PDF Oluştur ve Panoya kopyala
                    string pdfYol = CariMutabakatYardimcisi.MutabakatPdfOlustur(_mevcutModel);
                    if (!string.IsNullOrEmpty(pdfYol) && File.Exists(pdfYol))
                    {
                        try
                        {
                            // Panoya dosyayı kopyala (Dosya nesnesi olarak yapıştırılabilmesi için)
                            StringCollection filePaths = new StringCollection();
                            filePaths.Add(pdfYol);
                            // Putting the file on the clipboard as a file-drop list lets Ctrl+V in
                            // the chat attach the PDF itself rather than its path. Any clipboard
                            // error is swallowed, so the link below still opens.
                            Clipboard.SetFileDropList(filePaths);
                        }
                        catch { }
                    }

                    // WhatsApp Web URL Encode
                    string encodedMesaj = Uri.EscapeDataString(memoMesaj.Text);
                    string waUrl = $"https://web.whatsapp.com/send?phone={hedefTelefon}&text={encodedMesaj}";

                    try
                    {
                        // Shell execute hands the URL to the default browser, which opens the chat
                        // for the given number with the message pre-filled.
                        Process.Start(new ProcessStartInfo() { FileName = waUrl, UseShellExecute = true });
                        XtraMessageBox.Show("Mutabakat bilgilendirmesi WhatsApp'a aktarıldı!\n\n" +
                            "📋 Ayrıca resmi Mutabakat Mektubu PDF belgesi panoya kopyalandı.\n" +
                            "WhatsApp açıldığında sohbet kutusunda Ctrl + V tuşlayarak PDF belgesini de hemen gönderebilirsiniz.",
                            "WhatsApp ile Paylaşıldı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The dialog closes only after the browser was started. If that start
                        // throws, the dialog stays open so the user can try again.
                        frm.DialogResult = DialogResult.OK;
                        frm.Close();
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("WhatsApp açılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };

                // Modal with this form as owner, so CenterParent places it over the reconciliation
                // screen. The using block disposes it once it closes.
                frm.ShowDialog(this);
            }
        }
    }
}
