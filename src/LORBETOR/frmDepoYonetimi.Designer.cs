namespace LORBETOR._4
{
    partial class frmDepoYonetimi
    {
        private System.ComponentModel.IContainer components = null;

        // 1. Üst Bilgi Paneli
        private DevExpress.XtraEditors.PanelControl pnlTopInfo;
        private DevExpress.XtraEditors.LabelControl lblDepoBaslik;
        private DevExpress.XtraEditors.LabelControl lblDepoAdi;
        private DevExpress.XtraEditors.LabelControl lblDepoKoduBaslik;
        private DevExpress.XtraEditors.LabelControl lblDepoKodu;
        private DevExpress.XtraEditors.LabelControl lblYetkiliBaslik;
        private DevExpress.XtraEditors.LabelControl lblYetkili;
        private DevExpress.XtraEditors.LabelControl lblTelefonBaslik;
        private DevExpress.XtraEditors.LabelControl lblTelefon;
        private DevExpress.XtraEditors.LabelControl lblKonumBaslik;
        private DevExpress.XtraEditors.LabelControl lblKonum;
        private DevExpress.XtraEditors.LabelControl lblVarsayilanBadge;
        private DevExpress.XtraEditors.LabelControl lblCesitSayisi;
        private DevExpress.XtraEditors.LabelControl lblTopGiris;
        private DevExpress.XtraEditors.LabelControl lblTopCikis;
        private DevExpress.XtraEditors.LabelControl lblMevcutBaslik;
        private DevExpress.XtraEditors.LabelControl lblMevcutMiktar;

        // 2. Navigasyon Paneli
        private DevExpress.XtraEditors.PanelControl pnlNavSegment;
        private DevExpress.XtraEditors.SimpleButton btnNavDepolar;
        private DevExpress.XtraEditors.SimpleButton btnNavIcerik;
        private DevExpress.XtraEditors.SimpleButton btnNavEkstre;
        private DevExpress.XtraEditors.LabelControl lblAktifGorunum;

        // 3. İçerik Paneli
        private DevExpress.XtraEditors.PanelControl pnlContent;

        // Depolar View
        private DevExpress.XtraEditors.PanelControl pnlViewDepolar;
        private DevExpress.XtraEditors.PanelControl pnlDepolarTop;
        private DevExpress.XtraEditors.SearchControl searchDepolar;
        private DevExpress.XtraEditors.RadioGroup radioDepolar;
        private DevExpress.XtraGrid.GridControl gcDepolar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDepolar;

        // İçerik (Envanter) View
        private DevExpress.XtraEditors.PanelControl pnlViewIcerik;
        private DevExpress.XtraEditors.PanelControl pnlIcerikTop;
        private DevExpress.XtraEditors.SimpleButton btnGeriDepolar1;
        private DevExpress.XtraEditors.SearchControl searchIcerik;
        private DevExpress.XtraEditors.RadioGroup radioIcerik;
        private DevExpress.XtraEditors.SimpleButton btnIcerikSayim;
        private DevExpress.XtraEditors.SimpleButton btnIcerikTransfer;
        private DevExpress.XtraEditors.SimpleButton btnIcerikYazdir;
        private DevExpress.XtraEditors.SimpleButton btnIcerikExcel;
        private DevExpress.XtraGrid.GridControl gcIcerik;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIcerik;

        // Ekstre View
        private DevExpress.XtraEditors.PanelControl pnlViewEkstre;
        private DevExpress.XtraEditors.PanelControl pnlEkstreTop;
        private DevExpress.XtraEditors.PanelControl pnlEkstreFilterRow;
        private DevExpress.XtraEditors.SimpleButton btnGeriDepolar2;
        private DevExpress.XtraEditors.LabelControl lblEkstreBaslangic;
        private DevExpress.XtraEditors.DateEdit dtEkstreBaslangic;
        private DevExpress.XtraEditors.LabelControl lblEkstreBitis;
        private DevExpress.XtraEditors.DateEdit dtEkstreBitis;
        private DevExpress.XtraEditors.SimpleButton btnEkstreFiltrele;
        private DevExpress.XtraEditors.ComboBoxEdit cmbEkstreTur;
        private DevExpress.XtraEditors.SearchControl searchEkstre;
        private DevExpress.XtraEditors.SimpleButton btnEkstreYazdir;
        private DevExpress.XtraEditors.SimpleButton btnEkstreExcel;
        private DevExpress.XtraEditors.LabelControl lblEkstreTopGiris;
        private DevExpress.XtraEditors.LabelControl lblEkstreTopCikis;
        private DevExpress.XtraEditors.LabelControl lblEkstreNetBakiye;
        private DevExpress.XtraGrid.GridControl gcEkstre;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEkstre;

        // 4. Alt Buton Paneli
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnVarsayilanYap;
        private DevExpress.XtraEditors.SimpleButton btnDepoIslemleri;
        private DevExpress.XtraEditors.SimpleButton btnDepoIcerigi;
        private DevExpress.XtraEditors.SimpleButton btnDepoEkstresi;
        private DevExpress.XtraEditors.SimpleButton btnDuzenle;
        private DevExpress.XtraEditors.SimpleButton btnYeni;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
    }
}
