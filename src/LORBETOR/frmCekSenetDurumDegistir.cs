/*
 * Moves one cheque or note record to a new status. The constructor stores the record's identity,
 * builds the controls, loads accounts into the endorsee lookup and then matches the optional
 * controls to the selected status. Applying checks the endorsee, works out two integration flags
 * from the checkbox and status, and passes them to CekSenetServisi. The dialog closes with OK only
 * when that call returns without an exception.
 */
using System;
using System.Data.SqlClient;

#nullable disable
namespace LORBETOR._4;

public partial class frmCekSenetDurumDegistir : DevExpress.XtraEditors.XtraForm
{
    /// <summary>
    /// True selects the cheque title, the Karşılıksız option and CekDurumGuncelle; false selects
    /// the note title, Protestolu and SenetDurumGuncelle.
    /// </summary>
    private bool _isCek;

    private int _id;

    private string _belgeTanim;

    private string _mevcutDurum;


    public frmCekSenetDurumDegistir(bool isCek, int id, string belgeTanim, string mevcutDurum)
    {
        this._isCek = isCek;
        this._id = id;
        this._belgeTanim = belgeTanim;
        this._mevcutDurum = mevcutDurum;
        this.InitializeComponent();
        this.CarileriYukle();
        // Needed because InitializeComponent sets SelectedIndex to 0 before it attaches the
        // SelectedIndexChanged handler, so the first status would otherwise never adjust the
        // controls.
        this.DurumSeciminiAyarla();
    }

    /// <summary>
    /// Shows the endorsee pair only for Ciro Edildi and retitles the shared checkbox for each
    /// status, checking it by default. For example, Tahsil Edildi offers a cash-entry option, while
    /// Tahsile Verildi, İade Edildi and Portföyde hide and uncheck it.
    /// </summary>
    private void DurumSeciminiAyarla()
    {
        string yeniDurum = this.cmbYeniDurum.Text;
        if (yeniDurum == "Ciro Edildi")
        {
            this.lblCiroCari.Visible = true;
            this.sluCiroCari.Visible = true;
            this.chkEntegrasyon.Visible = true;
            this.chkEntegrasyon.Text = "Tedarikçi Cari Hesabına Borç (Ödeme) Olarak Yansıt";
            this.chkEntegrasyon.Checked = true;
        }
        else
        {
            this.lblCiroCari.Visible = false;
            this.sluCiroCari.Visible = false;
            if (yeniDurum == "Tahsil Edildi")
            {
                this.chkEntegrasyon.Visible = true;
                this.chkEntegrasyon.Text = "Merkez Kasaya Nakit Tahsilat Girişi Yap";
                this.chkEntegrasyon.Checked = true;
            }
            else if (yeniDurum == "Karşılıksız" || yeniDurum == "Protestolu")
            {
                this.chkEntegrasyon.Visible = true;
                this.chkEntegrasyon.Text = "Müşteri Cari Hesabına Tekrar Borç Olarak Yansıt";
                this.chkEntegrasyon.Checked = true;
            }
            else
            {
                this.chkEntegrasyon.Visible = false;
                this.chkEntegrasyon.Checked = false;
            }
        }
    }

    /// <summary>
    /// Fills the lookup with active accounts other than type Kasa. ValueMember CariID makes
    /// EditValue the numeric id that the apply handler converts. If loading throws, the lookup
    /// keeps no data source.
    /// </summary>
    private void CarileriYukle()
    {
        try
        {
            using (SqlConnection sqlConnection = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                sqlConnection.Open();
                string sorgu = "SELECT CariID, CariKodu AS [Cari Kodu], AdSoyad AS [Cari Ünvanı], CariTipi AS [Tipi], Telefon FROM Cariler WHERE AktifMi = 1 AND CariTipi <> 'Kasa' ORDER BY AdSoyad ASC";
                using SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sorgu, sqlConnection);
                System.Data.DataTable dataTable = new System.Data.DataTable();
                sqlDataAdapter.Fill(dataTable);
                this.sluCiroCari.Properties.DataSource = dataTable;
                this.sluCiroCari.Properties.DisplayMember = "Cari Ünvanı";
                this.sluCiroCari.Properties.ValueMember = "CariID";
            }
        }
        catch
        {
        }
    }

    private void BtnUygula_Click(object sender, System.EventArgs e)
    {
        string yeniDurum = this.cmbYeniDurum.Text;
        int? ciroCariId = null;
        if (yeniDurum == "Ciro Edildi")
        {
            // Rejects an empty or non-positive selection and keeps the dialog open. For any other
            // status ciroCariId stays null.
            if (this.sluCiroCari.EditValue == null || Convert.ToInt32(this.sluCiroCari.EditValue) <= 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen evrakın ciro edileceği cariyi seçiniz.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.sluCiroCari.Focus();
                return;
            }
            ciroCariId = Convert.ToInt32(this.sluCiroCari.EditValue);
        }
        try
        {
            // Both flags need the checkbox visible and checked, and the status decides which one
            // applies. Ciro Edildi with the box ticked gives cariEntegrasyon true and
            // kasaEntegrasyon false, and Tahsil Edildi gives the reverse.
            bool cariEntegrasyon = this.chkEntegrasyon.Visible && this.chkEntegrasyon.Checked && (yeniDurum == "Ciro Edildi" || yeniDurum == "Karşılıksız" || yeniDurum == "Protestolu");
            bool kasaEntegrasyon = this.chkEntegrasyon.Visible && this.chkEntegrasyon.Checked && yeniDurum == "Tahsil Edildi";
            if (this._isCek)
            {
                // The note is trimmed, and the date is whatever the DateEdit holds, which starts
                // as today.
                CekSenetServisi.CekDurumGuncelle(this._id, yeniDurum, this.dtIslem.DateTime, ciroCariId, this.txtNot.Text.Trim(), cariEntegrasyon, kasaEntegrasyon);
            }
            else
            {
                CekSenetServisi.SenetDurumGuncelle(this._id, yeniDurum, this.dtIslem.DateTime, ciroCariId, this.txtNot.Text.Trim(), cariEntegrasyon, kasaEntegrasyon);
            }
            DevExpress.XtraEditors.XtraMessageBox.Show("Durum değişikliği başarıyla uygulandı.", "Bilgi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        catch (Exception ex)
        {
            // On any error the message is shown and no DialogResult is set, so the dialog stays
            // open for another attempt.
            DevExpress.XtraEditors.XtraMessageBox.Show("İşlem hatası: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }
}
