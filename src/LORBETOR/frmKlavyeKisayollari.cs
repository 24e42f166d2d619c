/*
 * Shows a fixed list of keyboard shortcuts as cards in a scrollable panel, narrowed by the search
 * box. The constructor fills the shortcut table, builds the controls, then draws every card with
 * an empty query. After that, each change to the search text and each resize of the body panel
 * calls FiltreleKisayollari, which throws away the old cards and lays out new ones for the current
 * width.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmKlavyeKisayollari : XtraForm
    {
        private (string Tus, string Aciklama, string Detay)[] _kisayollar;

        public frmKlavyeKisayollari()
        {
            // Data is filled before the controls are built because the resize handler wired in
            // InitializeComponent may run filtering, which reads _kisayollar.
            InitializeData();
            InitializeComponent();
            FiltreleKisayollari("");
        }

        private void InitializeData()
        {
            _kisayollar = new[]
            {
                ("F2", "Hızlı Tahsilat / Ödeme", "Seçili cariye anında nakit, pos veya havale tahsilat/ödeme penceresini açar."),
                ("F3", "Cari Hareket Gir (Satış / Alış)", "Cariye doğrudan ürünlü veya genel satış/alış hareketi girer."),
                ("F4", "Vade Tarihi & Hatırlatma", "Tahsilat veya ödeme için vade günü belirleme takvimini açar."),
                ("F5", "Ekranı Yenile", "Açık olan tüm listeleri, carileri, stokları ve raporları veritabanından tazeler."),
                ("F6", "Yeni Stok Kartı Tanımla", "Hızlıca yeni ürün ve stok kartı ekleme formunu açar."),
                ("F7", "Fiş / Fatura Giriş Ekranı", "Perakende, toptan veya alış fişi oluşturma ekranını açar."),
                ("F8", "Barkod & Etiket Basımı", "Seçili ürünler için raf veya ürün barkod etiketi basım ekranını açar."),
                ("F9", "Kasa Yönetimi & Günlük Kasa", "Günlük kasa hareketleri, nakit ve pos bakiyelerini görüntüler."),
                ("Ctrl + F", "Hızlı Cari ve Stok Arama", "Açık olan listelerde filtre/arama kutusuna anında odaklanır."),
                ("Ctrl + S", "Formdaki Verileri Kaydet", "Açık olan penceredeki formu doğrular ve veritabanına kaydeder."),
                ("Ctrl + P", "Cari Ekstresi veya Fiş Yazdır", "Hesap ekstresini veya fiş dökümünü doğrudan yazdırma önizlemesine gönderir."),
                ("Ctrl + T", "Yükleme Noktası & Teslimat", "Siparişlerin yükleme noktası ve kısmi teslimat ekstre akışını açar."),
                ("Ctrl + B", "Veritabanı Yedeği Al", "Hızlı manuel SQL veritabanı yedeği alma işlemini başlatır."),
                ("Ctrl + Shift + S", "SQL Script Konsolu", "Uzman veritabanı sorgulama ve toplu güncelleme konsolunu açar."),
                ("Esc", "Pencereyi Kapat", "Açık olan formu veya diyalog kutusunu onay sormadan anında kapatır."),
                ("Enter", "Satır Kaydet / Sonraki Alan", "Tablolarda ve fiş satırlarında bir sonraki hücreye veya kayda geçer.")
            };
        }

        /// <summary>
        /// Collects the fonts created for the card's button and labels, disposes the card, and only
        /// then disposes those fonts, so no control is still using them.
        /// </summary>
        private static void KartiTemizle(Control card)
        {
            var fontlar = card.Controls.OfType<SimpleButton>().Select(b => b.Appearance.Font)
                .Concat(card.Controls.OfType<LabelControl>().Select(l => l.Font)).ToArray();
            card.Dispose();
            foreach (var f in fontlar) f?.Dispose();
        }

        private void FiltreleKisayollari(string query)
        {
            // The child list is copied first because Clear changes the collection being read.
            var eskiKartlar = pnlBody.Controls.Cast<Control>().ToArray();
            pnlBody.Controls.Clear();
            foreach (var eski in eskiKartlar) KartiTemizle(eski);
            pnlBody.SuspendLayout();

            // A null query counts as empty and so does a query of only spaces, which shows every
            // shortcut. Both the query and the fields are lowercased, so matching ignores case.
            query = (query ?? "").Trim().ToLowerInvariant();
            var filtered = _kisayollar.Where(k =>
                string.IsNullOrEmpty(query) ||
                k.Tus.ToLowerInvariant().Contains(query) ||
                k.Aciklama.ToLowerInvariant().Contains(query) ||
                k.Detay.ToLowerInvariant().Contains(query)
            ).ToArray();

            // Width 28 pixels narrower than the client area. With a client width of 760,
            // panelWidth is 732, which gives two columns of (732 - 12) / 2 = 360. With a client
            // width of 600, panelWidth is 572, which gives one column 572 wide.
            int panelWidth = pnlBody.ClientSize.Width - 28;
            bool useColumns = panelWidth >= 700;
            int colWidth = useColumns ? (panelWidth - 12) / 2 : panelWidth;
            int cardH = 64;
            int col = 0;
            int y = 6;

            for (int i = 0; i < filtered.Length; i++)
            {
                var k = filtered[i];

                var card = new PanelControl
                {
                    Width = colWidth,
                    Height = cardH
                };

                // The button is disabled, so it only shows the key as a badge and cannot be
                // clicked.
                var btnKey = new SimpleButton
                {
                    Text = k.Tus,
                    Width = 84,
                    Height = 36,
                    Location = new Point(10, 14),
                    Enabled = false
                };
                btnKey.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);

                var lblName = new LabelControl
                {
                    Text = k.Aciklama,
                    Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                    Location = new Point(104, 12)
                };

                // Turning off auto size fixes the width to the card width minus 114 (a 104-pixel
                // left offset plus a 10-pixel margin), so long text stays inside the card.
                var lblDetail = new LabelControl
                {
                    Text = k.Detay,
                    Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                    Location = new Point(104, 34),
                    AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None,
                    Width = colWidth - 114,
                    Height = 20
                };

                card.Controls.Add(btnKey);
                card.Controls.Add(lblName);
                card.Controls.Add(lblDetail);

                // In two-column mode, y moves down only after the right-hand card. Cards 0 and 1
                // sit at y = 6 and cards 2 and 3 at y = 6 + 64 + 8 = 78.
                if (useColumns)
                {
                    int x = col == 0 ? 6 : 6 + colWidth + 12;
                    card.Location = new Point(x, y);
                    if (col == 0) col = 1;
                    else { col = 0; y += cardH + 8; }
                }
                else
                {
                    card.Location = new Point(6, y);
                    y += cardH + 8;
                }

                pnlBody.Controls.Add(card);
            }

            pnlBody.ResumeLayout(true);
        }
    }
}
