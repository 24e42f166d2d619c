/*
 * A dialog for a customer account's collection reminder. On load it fills read-only account
 * details, then either loads an existing reminder for editing or proposes a new one. On save it
 * validates the amount, writes the reminder row and logs it. _hatirlatmaId chooses every branch: 0
 * means insert with defaults, a positive value means edit that row. Success is reported to the
 * caller through DialogResult.OK.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmTahsilatGunuAl : XtraForm
    {
        private int _cariId;
        /// <summary>
        /// Zero, the constructor default, means a new reminder. A positive value is the
        /// CariHatirlatmalar row to edit.
        /// </summary>
        private int _hatirlatmaId;
        
        public frmTahsilatGunuAl(int cariId, int hatirlatmaId = 0)
        {
            InitializeComponent();
            this._cariId = cariId;
            this._hatirlatmaId = hatirlatmaId;

            this.Load += FrmLoad;
            btnKaydet.Click += BtnKaydet_Click;
            btnIptal.Click += (s, e) => this.Close();
            txtTutar.TextChanged += TxtTutar_TextChanged;
            txtTutar.Leave += TxtTutar_Leave;
        }

        private void TxtTutar_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTutar.Text)) return;
            // Strips both separators so every typed digit counts as cents. Typing "1234" gives
            // 1234, shown as 12.34 in the current culture's N2 format. Typing another "5" after
            // that strips to 12345 and shows 123.45.
            if (decimal.TryParse(txtTutar.Text.Replace(".", "").Replace(",", ""), out decimal deger))
            {
                // Unhooked while Text is reassigned so the assignment does not re-enter this
                // handler and divide by 100 again.
                txtTutar.TextChanged -= TxtTutar_TextChanged;
                int selectionStart = txtTutar.SelectionStart;
                int oldLength = txtTutar.Text.Length;
                txtTutar.Text = (deger / 100m).ToString("N2");
                // Moves the caret by the change in length so it stays near the same digit after
                // separators are added or removed.
                int lenDiff = txtTutar.Text.Length - oldLength;
                txtTutar.SelectionStart = Math.Max(0, selectionStart + lenDiff);
                txtTutar.TextChanged += TxtTutar_TextChanged;
            }
        }

        private void TxtTutar_Leave(object sender, EventArgs e)
        {
            // Parses the shown text without removing separators and rewrites it in N2 form when
            // leaving the field.
            if (decimal.TryParse(txtTutar.Text, out decimal d))
            {
                txtTutar.Text = d.ToString("N2");
            }
        }

        private void FrmLoad(object sender, EventArgs e)
        {
            // Account details load first. In edit mode HatirlatmaBilgileriniGetir then supplies
            // the amount; in new mode CariBilgileriniGetir supplies it.
            CariBilgileriniGetir();
            if (_hatirlatmaId > 0)
            {
                HatirlatmaBilgileriniGetir();
                this.Text = "Hatirlatma Düzenle";
                lblBaslik.Text = "Hatirlatma Düzenle";
            }
            else
            {
                // A new reminder defaults to today at 10:00. Only the hour and minute of dtpSaat
                // are used on save.
                dtpTarih.DateTime = DateTime.Today;
                dtpSaat.Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 10, 0, 0);
            }
        }

        /// <summary>
        /// Uses one connection for two reads: the account row from vw_CariListesi, then debit and
        /// credit totals from vw_CariEkstre. Any failure shows a message box and leaves the fields
        /// already filled.
        /// </summary>
        private void CariBilgileriniGetir()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Cari Bilgileri
                    string sqlCari = "SELECT * FROM vw_CariListesi WHERE CariID = @id";
                    SqlCommand cmdCari = new SqlCommand(sqlCari, conn);
                    cmdCari.Parameters.AddWithValue("@id", _cariId);
                    using (SqlDataReader dr = cmdCari.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            txtCariAdi.Text = dr["Müşteri Adı"].ToString();
                            txtCariTipi.Text = dr["Tipi"].ToString();
                            txtLimit.Text = Convert.ToDecimal(dr["Limiti"]).ToString("N2");
                            decimal bakiye = Convert.ToDecimal(dr["Güncel Bakiye"]);
                            txtGuncelBakiye.Text = bakiye.ToString("N2");
                            if (_hatirlatmaId == 0)
                            {
                                // Proposes the debt as a positive amount only when the balance is
                                // negative. A balance of -250 gives 250,00; zero or positive gives
                                // 0,00.
                                txtTutar.Text = bakiye < 0 ? Math.Abs(bakiye).ToString("N2") : "0,00";
                            }
                        }
                    }

                    // Toplam Borç ve Alacak
                    string sqlToplam = @"SELECT 
                                        SUM(Borc) as ToplamBorc, 
                                        SUM(Alacak) as ToplamAlacak 
                                        FROM vw_CariEkstre WHERE CariID = @id";
                    SqlCommand cmdToplam = new SqlCommand(sqlToplam, conn);
                    cmdToplam.Parameters.AddWithValue("@id", _cariId);
                    using (SqlDataReader dr = cmdToplam.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // SUM returns NULL when the account has no statement rows, so DBNull
                            // is shown as 0,00 rather than converted.
                            txtToplamBorc.Text = dr["ToplamBorc"] != DBNull.Value ? Convert.ToDecimal(dr["ToplamBorc"]).ToString("N2") : "0,00";
                            txtToplamAlacak.Text = dr["ToplamAlacak"] != DBNull.Value ? Convert.ToDecimal(dr["ToplamAlacak"]).ToString("N2") : "0,00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cari bilgileri yüklenirken hata olustu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the stored amount and promised date. The one DateTime fills both pickers; the date
        /// picker shows the day and the time picker the clock time.
        /// </summary>
        private void HatirlatmaBilgileriniGetir()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sql = "SELECT * FROM CariHatirlatmalar WHERE HatirlatmaID = @id";
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@id", _hatirlatmaId);
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            txtTutar.Text = Convert.ToDecimal(dr["AlinacakTutar"]).ToString("N2");
                            DateTime dt = Convert.ToDateTime(dr["TaahhutTarihi"]);
                            dtpTarih.DateTime = dt;
                            dtpSaat.Time = dt;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hatirlatma bilgileri yüklenirken hata olustu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTutar.Text))
            {
                MessageBox.Show("Lütfen tutar giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtTutar.Focus();
                return;
            }
            decimal tutar;
            // Rejects text that does not parse and any amount of zero or below, then returns focus
            // to the field.
            if (!decimal.TryParse(txtTutar.Text, out tutar) || tutar <= 0)
            {
                MessageBox.Show("Geçerli bir tutar giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtTutar.Focus();
                return;
            }

            // Joins the calendar day from dtpTarih with the hour and minute from dtpSaat, with
            // seconds set to zero. 5 March plus 14:37 becomes 5 March 14:37:00.
            DateTime tarih = new DateTime(dtpTarih.DateTime.Year, dtpTarih.DateTime.Month, dtpTarih.DateTime.Day, dtpSaat.Time.Hour, dtpSaat.Time.Minute, 0);

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sql = "";
                    // Zero inserts a row owned by the session user. Otherwise only the amount and
                    // date of the existing row are updated.
                    if (_hatirlatmaId == 0)
                    {
                        sql = @"INSERT INTO CariHatirlatmalar (CariID, AlinacakTutar, TaahhutTarihi, KullaniciID) 
                                VALUES (@cariId, @tutar, @tarih, @kullaniciId)";
                    }
                    else
                    {
                        sql = @"UPDATE CariHatirlatmalar 
                                SET AlinacakTutar = @tutar, TaahhutTarihi = @tarih 
                                WHERE HatirlatmaID = @hatirlatmaId";
                    }
                    
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    // Both statements receive @cariId, @tutar, @tarih and @kullaniciId.
                    // @hatirlatmaId is added only for the UPDATE.
                    cmd.Parameters.AddWithValue("@cariId", _cariId);
                    cmd.Parameters.AddWithValue("@tutar", tutar);
                    cmd.Parameters.AddWithValue("@tarih", tarih);
                    cmd.Parameters.AddWithValue("@kullaniciId", KullaniciSession.ID);
                    if (_hatirlatmaId > 0) cmd.Parameters.AddWithValue("@hatirlatmaId", _hatirlatmaId);
                    
                    cmd.ExecuteNonQuery();
                    // The log entry is written only after the statement runs without throwing. It
                    // records the account name, amount and date.
                    Logger.Kaydet(_hatirlatmaId == 0 ? "Yeni Tahsilat Hatırlatması Eklendi" : "Tahsilat Hatırlatması Düzenlendi",
                        "Tahsilat Günü Al",
                        $"Cari: {txtCariAdi.Text} | Tutar: {tutar:N2} | Tarih: {tarih:dd.MM.yyyy HH:mm}");
                    // Set before Close so the caller sees OK. On an exception the form stays open
                    // with the user's input.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kaydetme sırasında hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
