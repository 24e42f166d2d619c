/*
 * Builds the dialog's controls in code: a summary label, a status combo with cheque or note
 * options, date, endorsee lookup, integration checkbox, note memo and two buttons, placed by a
 * running y offset. Escape cancels and F2 runs the apply handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

#nullable disable
namespace LORBETOR._4;

public partial class frmCekSenetDurumDegistir
{
    private System.ComponentModel.IContainer components;

    private DevExpress.XtraEditors.LabelControl lblBilgi;

    private DevExpress.XtraEditors.ComboBoxEdit cmbYeniDurum;

    private DevExpress.XtraEditors.DateEdit dtIslem;

    private DevExpress.XtraEditors.SearchLookUpEdit sluCiroCari;

    private DevExpress.XtraEditors.LabelControl lblCiroCari;

    private DevExpress.XtraEditors.CheckEdit chkEntegrasyon;

    private DevExpress.XtraEditors.MemoEdit txtNot;

    private DevExpress.XtraEditors.SimpleButton btnUygula;

    private DevExpress.XtraEditors.SimpleButton btnIptal;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Reads _isCek, _belgeTanim and _mevcutDurum for the title, status list and label, so the
    /// constructor must set those fields before calling this.
    /// </summary>
    private void InitializeComponent()
    {
        this.Text = (this._isCek ? "Çek Bordro & Durum Değiştir" : "Senet Bordro & Durum Değiştir");
        this.Size = new Size(500, 390);
        this.StartPosition = FormStartPosition.CenterParent;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.KeyPreview = true;
        this.KeyDown += delegate(object s, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.KeyCode == Keys.F2)
            {
                this.BtnUygula_Click(this.btnUygula, EventArgs.Empty);
            }
        };
        int y = 16;
        int satirAralik = 32;
        int editorX = 140;
        int editorGenislik = 320;
        this.lblBilgi = new DevExpress.XtraEditors.LabelControl
        {
            Text = "<b>İşlem Yapılacak Evrak:</b><br>" + this._belgeTanim + "<br><b>Mevcut Durum:</b> " + this._mevcutDurum,
            AllowHtmlString = true,
            AutoSizeMode = LabelAutoSizeMode.None,
            Location = new Point(20, y),
            Size = new Size(440, 50),
            Parent = this
        };
        this.lblBilgi.Appearance.Font = new Font("Segoe UI", 9.25f);
        y += 58;
        DevExpress.XtraEditors.LabelControl lblYeniDurum = new DevExpress.XtraEditors.LabelControl();
        lblYeniDurum.Text = "Yeni Durum (*):";
        lblYeniDurum.Location = new Point(20, y + 3);
        lblYeniDurum.Parent = this;
        this.cmbYeniDurum = new DevExpress.XtraEditors.ComboBoxEdit
        {
            Location = new Point(editorX, y),
            Width = editorGenislik,
            Parent = this
        };
        this.cmbYeniDurum.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        if (this._isCek)
        {
            this.cmbYeniDurum.Properties.Items.AddRange(new object[6] { "Tahsile Verildi", "Tahsil Edildi", "Ciro Edildi", "Karşılıksız", "İade Edildi", "Portföyde" });
        }
        else
        {
            this.cmbYeniDurum.Properties.Items.AddRange(new object[6] { "Tahsile Verildi", "Tahsil Edildi", "Ciro Edildi", "Protestolu", "İade Edildi", "Portföyde" });
        }
        this.cmbYeniDurum.SelectedIndex = 0;
        this.cmbYeniDurum.SelectedIndexChanged += delegate
        {
            this.DurumSeciminiAyarla();
        };
        y += satirAralik;
        DevExpress.XtraEditors.LabelControl lblIslemTarihi = new DevExpress.XtraEditors.LabelControl();
        lblIslemTarihi.Text = "İşlem Tarihi:";
        lblIslemTarihi.Location = new Point(20, y + 3);
        lblIslemTarihi.Parent = this;
        this.dtIslem = new DevExpress.XtraEditors.DateEdit
        {
            Location = new Point(editorX, y),
            Width = 150,
            Parent = this
        };
        this.dtIslem.DateTime = DateTime.Today;
        y += satirAralik;
        this.lblCiroCari = new DevExpress.XtraEditors.LabelControl
        {
            Text = "Ciro Cari (*):",
            Location = new Point(20, y + 3),
            Parent = this
        };
        this.sluCiroCari = new DevExpress.XtraEditors.SearchLookUpEdit
        {
            Location = new Point(editorX, y),
            Width = editorGenislik,
            Parent = this
        };
        y += satirAralik;
        this.chkEntegrasyon = new DevExpress.XtraEditors.CheckEdit
        {
            Location = new Point(editorX, y),
            Width = editorGenislik,
            Parent = this
        };
        y += 28;
        DevExpress.XtraEditors.LabelControl lblIslemNotu = new DevExpress.XtraEditors.LabelControl();
        lblIslemNotu.Text = "İşlem Notu:";
        lblIslemNotu.Location = new Point(20, y + 3);
        lblIslemNotu.Parent = this;
        this.txtNot = new DevExpress.XtraEditors.MemoEdit
        {
            Location = new Point(editorX, y),
            Size = new Size(editorGenislik, 50),
            Parent = this
        };
        y += 62;
        this.btnUygula = new DevExpress.XtraEditors.SimpleButton
        {
            Text = "Durumu Uygula [F2]",
            Location = new Point(editorX + 60, y),
            Size = new Size(130, 36),
            Parent = this
        };
        this.btnUygula.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
        this.btnUygula.Click += BtnUygula_Click;
        this.btnIptal = new DevExpress.XtraEditors.SimpleButton
        {
            Text = "Vazgeç [ESC]",
            Location = new Point(editorX + 200, y),
            Size = new Size(120, 36),
            Parent = this
        };
        this.btnIptal.Click += delegate
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        };
        try
        {
            _ = ImageResourceCache.Default;
            this.btnUygula.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            this.btnUygula.ImageOptions.SvgImageSize = new Size(18, 18);
            this.btnIptal.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            this.btnIptal.ImageOptions.SvgImageSize = new Size(18, 18);
        }
        catch
        {
        }
    }
}
