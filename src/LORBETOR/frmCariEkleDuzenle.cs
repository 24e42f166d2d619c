/*
 * Lets a user create or edit one row of the Cariler table through a DevExpress dialog. The
 * constructor picks the mode from the id it receives: a positive id loads the row into the
 * editors, while any other id starts the form as a customer and asks the database for the next
 * free code. Changing the type regenerates that code only while the user has not typed over it.
 * Saving checks the title and the code's uniqueness on one connection, then runs an INSERT or
 * UPDATE with the same parameter set. It closes with OK only after the command succeeds, and F2
 * and Esc go to the save and cancel handlers.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// Account card (Cariler): frmCariYonetimi opens it with 0 to add an account [F1] or with a
    /// CariID to edit one. It returns DialogResult.OK after a save, and the caller then reloads
    /// its lists.
    /// </summary>
    public class frmCariEkleDuzenle : XtraForm
    {
        /// <summary>
        /// Zero or below means a new account. Set once in the constructor; decides insert or
        /// update.
        /// </summary>
        private int _cariId = 0;
        /// <summary>
        /// The code last filled in by the generator. While the box still holds it, a change of
        /// type replaces it with the next code of the new type (M… customer, T… supplier).
        /// </summary>
        private string _uretilenKod = "";

        /// <summary>
        /// Must come after InitializeComponent, because the loaders write into its controls.
        /// </summary>
        public frmCariEkleDuzenle(int cariId)
        {
            _cariId = cariId;
            InitializeComponent();

            // If the row can't be read, the loader reports the error in a message box and the form
            // still opens with empty editors.
            if (_cariId > 0)
            {
                BilgileriYukle();
                this.Text = "Cari Kartı Düzenle";
                lblHeaderTitle.Text = "Cari Kartı Düzenle";
            }
            else
            {
                this.Text = "Yeni Cari Kartı";
                lblHeaderTitle.Text = "Yeni Cari Kartı";
                // This is set before OtomatikKodVer, because SeciliTip reads it to choose the M or
                // T letter.
                cmbCariTipi.EditValue = "Müşteri";
                OtomatikKodVer();
            }
            // The handler is attached only after the initial assignments, so setting the type here
            // or in BilgileriYukle never fires it.
            cmbCariTipi.SelectedIndexChanged += (s, e) =>
            {
                // The code is regenerated only for new accounts and only while the box still shows
                // the generated code, so a code the user typed is kept. If generation failed
                // earlier, both values are empty, so a type change retries it.
                if (_cariId <= 0 && txtCariKodu.Text.Trim() == _uretilenKod) OtomatikKodVer();
            };
        }

        /// <summary>
        /// Falls back to Müşteri when the combo has no value, so neither the generator nor the
        /// saved CariTipi gets null.
        /// </summary>
        private string SeciliTip => cmbCariTipi.EditValue?.ToString() ?? "Müşteri";

        private void OtomatikKodVer()
        {
            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // The field is stored first, so the SelectedIndexChanged comparison sees the
                    // same string the box shows.
                    _uretilenKod = YeniCariKoduUret(con, SeciliTip);
                    txtCariKodu.Text = _uretilenKod;
                }
            }
            catch
            {
                // Without the database the box stays empty; the save generates the code then.
            }
        }

        /// <summary>
        /// The same rule as frmTopluCariAc's generator: M for customers, T for suppliers, then a
        /// six-digit sequence one above the highest numeric code of that letter. With M000041
        /// stored, the next customer code is M000042; codes whose tail is not a number (MUS01) do
        /// not count.
        /// </summary>
        private static string YeniCariKoduUret(SqlConnection con, string cariTipi)
        {
            // Any type other than Tedarikçi, including Kasa or a value added by the loader, gets
            // the customer letter M.
            string harf = string.Equals(cariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase) ? "T" : "M";
            int sira = 1;
            // LIKE with the letter plus % returns every code starting with that letter; the
            // numeric check below drops the others.
            using (var cmd = new SqlCommand("SELECT CariKodu FROM Cariler WHERE CariKodu LIKE @harf", con))
            {
                cmd.Parameters.AddWithValue("@harf", harf + "%");
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string kod = reader[0]?.ToString()?.Trim() ?? "";
                        // sira only grows, so it ends one above the largest numeric tail, or stays
                        // 1 when none parse. Example: tails 000041 and 7 give n = 41 and then 7,
                        // so sira becomes 42 and stays there. Length > 1 skips a bare letter.
                        if (kod.Length > 1 && int.TryParse(kod.Substring(1), out int n) && n >= sira) sira = n + 1;
                    }
                }
            }
            // D6 pads to at least six digits; a sequence above 999999 just prints with more
            // digits.
            return harf + sira.ToString("D6");
        }

        private void BilgileriYukle()
        {
            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    var cmd = new SqlCommand(@"SELECT CariKodu, AdSoyad, CariTipi, Yetkili, VergiDairesi, VergiNo, Telefon, Gsm, Fax,
                        Eposta, WebSite, Il, Ilce, Adres, BorcLimiti, AktifMi, Not1, Not2, Not3, Not4, Not5
                        FROM Cariler WHERE CariID = @id", con);
                    cmd.Parameters.AddWithValue("@id", _cariId);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // When no row matches, every editor keeps its default value.
                        if (!reader.Read()) return;
                        txtCariKodu.Text = reader["CariKodu"].ToString();
                        txtAdSoyad.Text = reader["AdSoyad"].ToString();
                        string tip = reader["CariTipi"].ToString();
                        // A type outside the list (the cash account "Kasa") is kept as it is.
                        if (tip.Length > 0 && !cmbCariTipi.Properties.Items.Contains(tip)) cmbCariTipi.Properties.Items.Add(tip);
                        // An empty stored type is shown as Müşteri.
                        cmbCariTipi.EditValue = tip.Length > 0 ? tip : "Müşteri";
                        txtYetkili.Text = reader["Yetkili"].ToString();
                        txtVergiDairesi.Text = reader["VergiDairesi"].ToString();
                        txtVergiNo.Text = reader["VergiNo"].ToString();
                        txtTelefon.Text = reader["Telefon"].ToString();
                        txtGsm.Text = reader["Gsm"].ToString();
                        txtFax.Text = reader["Fax"].ToString();
                        txtEposta.Text = reader["Eposta"].ToString();
                        txtWebSite.Text = reader["WebSite"].ToString();
                        txtIl.Text = reader["Il"].ToString();
                        txtIlce.Text = reader["Ilce"].ToString();
                        txtAdres.Text = reader["Adres"].ToString();
                        // A NULL limit is shown as zero.
                        spnBorcLimiti.Value = reader["BorcLimiti"] == DBNull.Value ? 0m : Convert.ToDecimal(reader["BorcLimiti"]);
                        // Pasif is the inverse of AktifMi; a NULL AktifMi counts as active, so the
                        // box stays unchecked.
                        chkPasif.Checked = reader["AktifMi"] != DBNull.Value && !Convert.ToBoolean(reader["AktifMi"]);
                        // Column names Not1 to Not5 are built from the editor index, so the array
                        // length must match those columns.
                        for (int i = 0; i < txtNotlar.Length; i++) txtNotlar[i].Text = reader["Not" + (i + 1)].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Cari bilgileri yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The title is required and the code must be unique (an empty code is generated). On a
        /// refusal the form stays open with the field focused.
        /// </summary>
        protected void btnKaydet_Click(object sender, EventArgs e)
        {
            string ad = txtAdSoyad.Text.Trim();
            if (string.IsNullOrWhiteSpace(ad))
            {
                Uyari("Lütfen 'Ünvan / Ad Soyad' alanını boş bırakmayınız!", txtAdSoyad);
                return;
            }

            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // Upper-cased so the duplicate check and the stored value use the same form as
                    // generated codes.
                    string kod = txtCariKodu.Text.Trim().ToUpperInvariant();
                    // An empty code is generated here on the open connection, from the currently
                    // selected type.
                    if (kod.Length == 0) kod = YeniCariKoduUret(con, SeciliTip);

                    // CariID <> @id leaves out the row being edited; for a new account any row
                    // with another id counts as a clash.
                    var checkCmd = new SqlCommand("SELECT COUNT(*) FROM Cariler WHERE CariKodu = @kod AND CariID <> @id", con);
                    checkCmd.Parameters.AddWithValue("@kod", kod);
                    checkCmd.Parameters.AddWithValue("@id", _cariId);
                    if (Convert.ToInt32(checkCmd.ExecuteScalar()) > 0)
                    {
                        Uyari("'" + kod + "' cari kodu başka bir caride zaten kullanılıyor. Lütfen farklı bir kod giriniz.", txtCariKodu);
                        return;
                    }

                    // The command text differs by mode, but both modes get the same parameters
                    // below; the INSERT just leaves @id unused.
                    var cmd = new SqlCommand(_cariId <= 0
                        ? @"INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, Yetkili, VergiDairesi, VergiNo, Telefon, Gsm, Fax, Eposta, WebSite,
                                                 Il, Ilce, Adres, BorcLimiti, AktifMi, Not1, Not2, Not3, Not4, Not5)
                            VALUES (@kod, @ad, @tip, @yetkili, @vd, @vn, @tel, @gsm, @fax, @eposta, @web,
                                    @il, @ilce, @adres, @limit, @aktif, @n1, @n2, @n3, @n4, @n5)"
                        : @"UPDATE Cariler SET CariKodu = @kod, AdSoyad = @ad, CariTipi = @tip, Yetkili = @yetkili, VergiDairesi = @vd,
                                VergiNo = @vn, Telefon = @tel, Gsm = @gsm, Fax = @fax, Eposta = @eposta, WebSite = @web, Il = @il,
                                Ilce = @ilce, Adres = @adres, BorcLimiti = @limit, AktifMi = @aktif,
                                Not1 = @n1, Not2 = @n2, Not3 = @n3, Not4 = @n4, Not5 = @n5
                            WHERE CariID = @id", con);
                    cmd.Parameters.AddWithValue("@id", _cariId);
                    cmd.Parameters.AddWithValue("@kod", kod);
                    cmd.Parameters.AddWithValue("@ad", ad);
                    cmd.Parameters.AddWithValue("@tip", SeciliTip);
                    cmd.Parameters.AddWithValue("@yetkili", txtYetkili.Text.Trim());
                    cmd.Parameters.AddWithValue("@vd", txtVergiDairesi.Text.Trim());
                    cmd.Parameters.AddWithValue("@vn", txtVergiNo.Text.Trim());
                    cmd.Parameters.AddWithValue("@tel", txtTelefon.Text.Trim());
                    cmd.Parameters.AddWithValue("@gsm", txtGsm.Text.Trim());
                    cmd.Parameters.AddWithValue("@fax", txtFax.Text.Trim());
                    cmd.Parameters.AddWithValue("@eposta", txtEposta.Text.Trim());
                    cmd.Parameters.AddWithValue("@web", txtWebSite.Text.Trim());
                    cmd.Parameters.AddWithValue("@il", txtIl.Text.Trim());
                    cmd.Parameters.AddWithValue("@ilce", txtIlce.Text.Trim());
                    cmd.Parameters.AddWithValue("@adres", txtAdres.Text.Trim());
                    cmd.Parameters.AddWithValue("@limit", spnBorcLimiti.Value);
                    // The column is stored as active, the inverse of the Pasif box.
                    cmd.Parameters.AddWithValue("@aktif", !chkPasif.Checked);
                    // @n1 to @n5 match the Not1 to Not5 placeholders in both statements.
                    for (int i = 0; i < txtNotlar.Length; i++) cmd.Parameters.AddWithValue("@n" + (i + 1), txtNotlar[i].Text.Trim());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open and DialogResult is not set, so the caller
                // never gets OK.
                XtraMessageBox.Show("Cari kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This is reached only after validation passed and the command ran without an
            // exception.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Tells why a save was refused and puts the cursor on the field to correct.
        /// </summary>
        protected virtual void Uyari(string mesaj, Control alan)
        {
            XtraMessageBox.Show(mesaj, "Zorunlu Alan", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The null-conditional call means a caller that passes no control still sees the
            // message.
            alan?.Focus();
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            // Cancel lets the caller tell a dialog closed without saving apart from a save.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmCariEkleDuzenle_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form while an editor has focus.
            if (e.KeyCode == Keys.F2)
            {
                // F2 runs the same validation as the button, so a refused save leaves the form
                // open.
                btnKaydet_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                btnIptal_Click(sender, e);
                e.Handled = true;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a caption and its editor on one row of a group: the label at x 14, the editor at
        /// x 145.
        /// </summary>
        private static void Satir(GroupControl grp, string baslik, Control editor, int y, int genislik)
        {
            var lbl = new LabelControl { Text = baslik, Location = new Point(14, y + 4) };
            lbl.Appearance.Font = new Font("Segoe UI", 9F);
            lbl.Appearance.Options.UseFont = true;
            editor.Location = new Point(145, y);
            // Memo editors get 56 pixels of height for multi-line text and other editors one
            // 24-pixel row; the label sits 4 pixels lower so it lines up with the editor's text.
            editor.Size = new Size(genislik, editor is MemoEdit ? 56 : 24);
            grp.Controls.Add(lbl);
            grp.Controls.Add(editor);
        }

        /// <summary>
        /// Builds every control in code, and the constructor calls it before loading or generating.
        /// In the notes loop, indices 0 to 2 fill the left column and 3 to 4 the right one, each
        /// row 30 pixels lower according to i % 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new PanelControl();
            this.lblHeaderTitle = new LabelControl();
            this.lblHeaderSub = new LabelControl();
            this.pnlFooter = new PanelControl();
            this.btnKaydet = new SimpleButton();
            this.btnIptal = new SimpleButton();
            this.grpKimlik = new GroupControl();
            this.grpIletisim = new GroupControl();
            this.grpRisk = new GroupControl();
            this.grpNotlar = new GroupControl();
            this.txtCariKodu = new TextEdit { Name = "txtCariKodu" };
            this.txtAdSoyad = new TextEdit { Name = "txtAdSoyad" };
            this.cmbCariTipi = new ComboBoxEdit { Name = "cmbCariTipi" };
            this.txtYetkili = new TextEdit { Name = "txtYetkili" };
            this.txtVergiDairesi = new TextEdit { Name = "txtVergiDairesi" };
            this.txtVergiNo = new TextEdit { Name = "txtVergiNo" };
            this.txtTelefon = new TextEdit { Name = "txtTelefon" };
            this.txtGsm = new TextEdit { Name = "txtGsm" };
            this.txtFax = new TextEdit { Name = "txtFax" };
            this.txtEposta = new TextEdit { Name = "txtEposta" };
            this.txtWebSite = new TextEdit { Name = "txtWebSite" };
            this.txtIl = new TextEdit { Name = "txtIl" };
            this.txtIlce = new TextEdit { Name = "txtIlce" };
            this.txtAdres = new MemoEdit { Name = "txtAdres" };
            this.spnBorcLimiti = new SpinEdit { Name = "spnBorcLimiti" };
            this.chkPasif = new CheckEdit { Name = "chkPasif" };
            this.txtNotlar = new TextEdit[5];
            for (int i = 0; i < txtNotlar.Length; i++) txtNotlar[i] = new TextEdit { Name = "txtNot" + (i + 1) };
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Controls.Add(this.lblHeaderTitle);
            this.pnlHeader.Controls.Add(this.lblHeaderSub);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Size = new Size(860, 56);
            this.lblHeaderTitle.Appearance.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            this.lblHeaderTitle.Appearance.Options.UseFont = true;
            this.lblHeaderTitle.Location = new Point(14, 7);
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Text = "Cari Kartı";
            this.lblHeaderSub.Appearance.Font = new Font("Segoe UI", 8.5F);
            this.lblHeaderSub.Appearance.ForeColor = Color.DimGray;
            this.lblHeaderSub.Appearance.Options.UseFont = true;
            this.lblHeaderSub.Appearance.Options.UseForeColor = true;
            this.lblHeaderSub.Location = new Point(15, 32);
            this.lblHeaderSub.Name = "lblHeaderSub";
            this.lblHeaderSub.Text = "Kimlik, Vergi, İletişim / Adres, Risk Limiti ve Notlar  (* zorunlu alan)";
            // 
            // grpKimlik
            // 
            this.grpKimlik.Text = "Kimlik ve Vergi Bilgileri";
            this.grpKimlik.Location = new Point(12, 62);
            this.grpKimlik.Size = new Size(412, 220);
            this.cmbCariTipi.Properties.Items.AddRange(new object[] { "Müşteri", "Tedarikçi" });
            this.cmbCariTipi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtCariKodu.Properties.MaxLength = 50;
            this.txtCariKodu.Properties.NullValuePrompt = "Boşsa otomatik verilir";
            this.txtCariKodu.Properties.CharacterCasing = CharacterCasing.Upper;
            Satir(grpKimlik, "Cari Tipi:", cmbCariTipi, 30, 150);
            Satir(grpKimlik, "Cari Kodu:", txtCariKodu, 60, 150);
            Satir(grpKimlik, "Ünvan / Ad Soyad *:", txtAdSoyad, 90, 252);
            Satir(grpKimlik, "Yetkili Kişi:", txtYetkili, 120, 252);
            Satir(grpKimlik, "Vergi Dairesi:", txtVergiDairesi, 150, 252);
            Satir(grpKimlik, "Vergi No / TCKN:", txtVergiNo, 180, 150);
            // 
            // grpIletisim
            // 
            this.grpIletisim.Text = "İletişim ve Adres";
            this.grpIletisim.Location = new Point(436, 62);
            this.grpIletisim.Size = new Size(412, 310);
            Satir(grpIletisim, "Telefon:", txtTelefon, 30, 150);
            Satir(grpIletisim, "GSM:", txtGsm, 60, 150);
            Satir(grpIletisim, "Faks:", txtFax, 90, 150);
            Satir(grpIletisim, "E-Posta:", txtEposta, 120, 252);
            Satir(grpIletisim, "Web Sitesi:", txtWebSite, 150, 252);
            Satir(grpIletisim, "İl:", txtIl, 180, 150);
            Satir(grpIletisim, "İlçe:", txtIlce, 210, 150);
            Satir(grpIletisim, "Adres:", txtAdres, 240, 252);
            // 
            // grpRisk
            // 
            this.grpRisk.Text = "Risk ve Durum";
            this.grpRisk.Location = new Point(12, 292);
            this.grpRisk.Size = new Size(412, 80);
            this.spnBorcLimiti.Properties.MinValue = 0m;
            this.spnBorcLimiti.Properties.MaxValue = 999999999999m;
            this.spnBorcLimiti.Properties.Increment = 100m;
            Satir(grpRisk, "Borç (Risk) Limiti:", spnBorcLimiti, 30, 150);
            this.chkPasif.Properties.Caption = "Pasif (listede gösterilmez)";
            this.chkPasif.Location = new Point(306, 28);
            this.chkPasif.Size = new Size(100, 40);
            this.grpRisk.Controls.Add(this.chkPasif);
            // 
            // grpNotlar
            // 
            this.grpNotlar.Text = "Notlar";
            this.grpNotlar.Location = new Point(12, 382);
            this.grpNotlar.Size = new Size(836, 130);
            for (int i = 0; i < txtNotlar.Length; i++)
            {
                var lbl = new LabelControl { Text = "Not " + (i + 1) + ":", Location = new Point(i < 3 ? 14 : 436, 34 + (i % 3) * 30) };
                txtNotlar[i].Location = new Point(i < 3 ? 70 : 492, 30 + (i % 3) * 30);
                txtNotlar[i].Size = new Size(330, 24);
                this.grpNotlar.Controls.Add(lbl);
                this.grpNotlar.Controls.Add(txtNotlar[i]);
            }
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnKaydet);
            this.pnlFooter.Controls.Add(this.btnIptal);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Size = new Size(860, 50);
            this.btnKaydet.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new Point(616, 9);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new Size(120, 32);
            this.btnKaydet.Text = "Kaydet (F2)";
            this.btnKaydet.Click += new EventHandler(this.btnKaydet_Click);
            this.btnIptal.Appearance.Font = new Font("Segoe UI", 9.5F);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new Point(746, 9);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new Size(100, 32);
            this.btnIptal.Text = "İptal (Esc)";
            this.btnIptal.Click += new EventHandler(this.btnIptal_Click);
            // 
            // frmCariEkleDuzenle
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(860, 574);
            this.Controls.Add(this.grpNotlar);
            this.Controls.Add(this.grpRisk);
            this.Controls.Add(this.grpIletisim);
            this.Controls.Add(this.grpKimlik);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCariEkleDuzenle";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cari Kartı";
            this.KeyDown += new KeyEventHandler(this.frmCariEkleDuzenle_KeyDown);
            this.ResumeLayout(false);
        }

        private PanelControl pnlHeader;
        private LabelControl lblHeaderTitle;
        private LabelControl lblHeaderSub;
        private PanelControl pnlFooter;
        private SimpleButton btnKaydet;
        private SimpleButton btnIptal;
        private GroupControl grpKimlik;
        private GroupControl grpIletisim;
        private GroupControl grpRisk;
        private GroupControl grpNotlar;
        private TextEdit txtCariKodu;
        private TextEdit txtAdSoyad;
        private ComboBoxEdit cmbCariTipi;
        private TextEdit txtYetkili;
        private TextEdit txtVergiDairesi;
        private TextEdit txtVergiNo;
        private TextEdit txtTelefon;
        private TextEdit txtGsm;
        private TextEdit txtFax;
        private TextEdit txtEposta;
        private TextEdit txtWebSite;
        private TextEdit txtIl;
        private TextEdit txtIlce;
        private MemoEdit txtAdres;
        private SpinEdit spnBorcLimiti;
        private CheckEdit chkPasif;
        /// <summary>
        /// Five note editors, built in InitializeComponent; the array length drives the layout, the
        /// load and the save parameters.
        /// </summary>
        private TextEdit[] txtNotlar;
    }
}
