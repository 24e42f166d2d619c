/*
 * Confirmation dialog for an external offer. It shows the slip number, customer and total, and
 * pre-fills the amount with that total.
 */
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmHariciTeklifIslemPopup : DevExpress.XtraEditors.XtraForm
    {
        public decimal TahsilatTutari { get; private set; }
        public string SecilenYontem { get; private set; } = "Nakit";
        public bool YuklemeNoktasinaGonder { get; private set; } = true;

        private decimal _genelToplam;

        public frmHariciTeklifIslemPopup(string fisNo, string musteriAdi, decimal genelToplam)
        {
            // Stored before InitializeComponent, then shown in the header and used as the starting
            // amount.
            _genelToplam = genelToplam;
            InitializeComponent();
            lblBaslik.Text = $"<b>Fiş No:</b> {fisNo}  |  <b>Müşteri:</b> {musteriAdi}<br><b>Teklif Tutarı:</b> <color=DarkGreen>{genelToplam:N2} TL</color>";
            txtTahsilTutar.Value = _genelToplam;

            // Clicking Onayla copies the method, amount and shipping choice into the properties
            // the caller reads; closing any other way leaves the defaults: amount 0, method Nakit,
            // shipping on.
            this.btnOnayla.Click += (s, e) => {
                SecilenYontem = rgYontem.Properties.Items[rgYontem.SelectedIndex].Value?.ToString() ?? "Nakit";
                TahsilatTutari = txtTahsilTutar.Value;
                YuklemeNoktasinaGonder = chkYukleme.Checked;
            };
        }
    }
}
