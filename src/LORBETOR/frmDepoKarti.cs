/*
 * Edits one warehouse row in the Depolar table. The constructor picks edit mode for a positive id
 * and loads that row into the controls, or new mode and proposes a next code. Saving checks the
 * code and name, rejects a code used by another row, clears every row's default flag when this
 * card is marked default, then inserts or updates. Each query opens its own connection from
 * DatabaseHelper.BaglantiDizesiAl, and _depoId is the only state shared between loading and
 * saving. F2 and Esc go through the same handlers as the two buttons.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmDepoKarti : XtraForm
    {
        /// <summary>
        /// Row id being edited. Zero or any non-positive value means a new record, and both the
        /// constructor and btnKaydet_Click branch on this sign test.
        /// </summary>
        private int _depoId = 0;

        public frmDepoKarti(int depoId = 0)
        {
            _depoId = depoId;
            // Must run before BilgileriYukle or OtomatikDepoKoduVer, because both write into
            // controls that InitializeComponent creates.
            InitializeComponent();

            if (_depoId > 0)
            {
                BilgileriYukle();
                this.Text = "Depo Kartı Düzenle";
            }
            else
            {
                this.Text = "Yeni Depo Kartı";
                OtomatikDepoKoduVer();
            }
        }

        private void OtomatikDepoKoduVer()
        {
            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // Builds the code in SQL from the highest existing DepoID. With MAX = 7, '00'
                    // + '8' gives '008', RIGHT(..., 2) keeps '08', and the result is DEP-08. An
                    // empty table gives ISNULL 0 + 1, so DEP-01.
                    var cmd = new SqlCommand("SELECT 'DEP-' + RIGHT('00' + CAST(ISNULL(MAX(DepoID), 0) + 1 AS VARCHAR(10)), 2) FROM Depolar", con);
                    txtDepoKodu.Text = cmd.ExecuteScalar()?.ToString() ?? "DEP-01";
                }
            }
            catch
            {
                // Any connection or query failure falls back to the first code instead of raising,
                // so the form still opens.
                txtDepoKodu.Text = "DEP-01";
            }
        }

        private void BilgileriYukle()
        {
            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    var cmd = new SqlCommand("SELECT DepoKodu, DepoAdi, Yetkili, Telefon, Adres, VarsayilanMi, AktifMi FROM Depolar WHERE DepoID = @id", con);
                    cmd.Parameters.AddWithValue("@id", _depoId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // If no row matches, the controls keep their designer defaults: Aktif
                        // stays checked and the text boxes stay empty.
                        if (reader.Read())
                        {
                            txtDepoKodu.Text = reader["DepoKodu"].ToString();
                            txtDepoAdi.Text = reader["DepoAdi"].ToString();
                            // A NULL column comes back as DBNull, whose ToString is an empty
                            // string, so the box is cleared.
                            txtYetkili.Text = reader["Yetkili"]?.ToString() ?? "";
                            txtTelefon.Text = reader["Telefon"]?.ToString() ?? "";
                            txtAdres.Text = reader["Adres"]?.ToString() ?? "";
                            chkVarsayilan.Checked = Convert.ToBoolean(reader["VarsayilanMi"]);
                            chkAktif.Checked = Convert.ToBoolean(reader["AktifMi"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown but not rethrown. The form stays open with whatever fields
                // were filled before the failure.
                XtraMessageBox.Show("Depo bilgileri yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            string kod = txtDepoKodu.Text.Trim();
            string ad = txtDepoAdi.Text.Trim();

            // Checking stops at the first empty field and focuses it. Nothing touches the database
            // until both code and name are present.
            if (string.IsNullOrWhiteSpace(kod))
            {
                XtraMessageBox.Show("Lütfen bir depo kodu giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDepoKodu.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(ad))
            {
                XtraMessageBox.Show("Lütfen bir depo adı giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDepoAdi.Focus();
                return;
            }

            try
            {
                using (var con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();

                    // Aynı kodla başka depo var mı kontrolü
                    var checkCmd = new SqlCommand("SELECT COUNT(*) FROM Depolar WHERE DepoKodu = @kod AND DepoID <> @id", con);
                    // Excluding the card's own DepoID lets an edit keep its unchanged code. For a
                    // new card the id is 0, so the code is compared against every row whose DepoID
                    // isn't 0.
                    checkCmd.Parameters.AddWithValue("@kod", kod);
                    checkCmd.Parameters.AddWithValue("@id", _depoId);
                    if (Convert.ToInt32(checkCmd.ExecuteScalar()) > 0)
                    {
                        XtraMessageBox.Show("'" + kod + "' depo kodu başka bir depoda zaten kullanılıyor. Lütfen farklı bir kod giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtDepoKodu.Focus();
                        return;
                    }

                    // VarsayilanMi seçiliyse diğer varsayılan kaydını temizle
                    if (chkVarsayilan.Checked)
                    {
                        // Clears the flag on all rows, this one included, before the insert or
                        // update writes @varsayilan back as true, so this card is left as the
                        // flagged row. It runs after the duplicate check, so a rejected code
                        // leaves the flags untouched.
                        var clearCmd = new SqlCommand("UPDATE Depolar SET VarsayilanMi = 0", con);
                        clearCmd.ExecuteNonQuery();
                    }

                    // Uses the same sign test as the constructor. A non-positive id inserts, with
                    // KayitTarihi taken from the server's GETDATE, and a positive id updates that
                    // row.
                    if (_depoId <= 0)
                    {
                        var cmd = new SqlCommand(@"
                        INSERT INTO Depolar (DepoKodu, DepoAdi, Yetkili, Telefon, Adres, VarsayilanMi, AktifMi, KayitTarihi)
                        VALUES (@kod, @ad, @yetkili, @tel, @adres, @varsayilan, @aktif, GETDATE())", con);
                        cmd.Parameters.AddWithValue("@kod", kod);
                        cmd.Parameters.AddWithValue("@ad", ad);
                        cmd.Parameters.AddWithValue("@yetkili", (object)txtYetkili.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@tel", (object)txtTelefon.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@adres", (object)txtAdres.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@varsayilan", chkVarsayilan.Checked);
                        cmd.Parameters.AddWithValue("@aktif", chkAktif.Checked);
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        var cmd = new SqlCommand(@"
                        UPDATE Depolar 
                        SET DepoKodu = @kod, DepoAdi = @ad, Yetkili = @yetkili, Telefon = @tel, Adres = @adres, 
                            VarsayilanMi = @varsayilan, AktifMi = @aktif
                        WHERE DepoID = @id", con);
                        cmd.Parameters.AddWithValue("@id", _depoId);
                        cmd.Parameters.AddWithValue("@kod", kod);
                        cmd.Parameters.AddWithValue("@ad", ad);
                        cmd.Parameters.AddWithValue("@yetkili", (object)txtYetkili.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@tel", (object)txtTelefon.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@adres", (object)txtAdres.Text.Trim() ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@varsayilan", chkVarsayilan.Checked);
                        cmd.Parameters.AddWithValue("@aktif", chkAktif.Checked);
                        cmd.ExecuteNonQuery();
                    }

                    // The OK result is set only after the write succeeds. A failure lands in the
                    // catch below and leaves the dialog open for another attempt.
                    XtraMessageBox.Show("Depo bilgileri başarıyla kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Depo kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            // Reports Cancel to whoever shows this form as a dialog, and nothing is written.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmDepoKarti_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these keys reach this handler even while an editor
            // has focus. F2 runs the full save path, including the empty-field and duplicate-code
            // checks.
            if (e.KeyCode == Keys.F2)
            {
                btnKaydet_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                btnIptal_Click(sender, e);
            }
        }
    }
}
