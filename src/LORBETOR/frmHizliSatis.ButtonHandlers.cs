/*
 * Routes the quick-sale form's button clicks, clock timer, mouse-wheel, checkbox and warehouse
 * lookup events to the form's sale, basket, category, display-scale and payment routines. Most
 * handlers simply forward to one routine. Four of them instead write a user choice into
 * SistemParametreleri.Guncel and save it with KaydetSessiz: splitter position, receipt-print
 * default, loading-point default and last warehouse. Those handlers return early while the shared
 * _yukleniyor flag is true, so changes made by code in that state are not saved. BekleyenFisModel
 * holds one parked receipt with its customer, discount, total and basket rows.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Layout;
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace LORBETOR._4
{
    public partial class frmHizliSatis : XtraForm
    {
        /// <summary>
        /// Eight ascending scale steps from 65 to 175; 100, the value both reset handlers pass to
        /// VitrinOlcekUygula, sits in the middle of the list.
        /// </summary>
        private static readonly int[] _olcekKademeleri = { 65, 80, 90, 100, 115, 130, 150, 175 };

        /// <summary>
        /// Static, so one value is shared by every instance of this form for the life of the
        /// process; it starts false.
        /// </summary>
        private static bool _hizliSatisSchemaChecked = false;

        private void btnMusteriSec_Click(object s, EventArgs e)
        {
            MusteriSecimDialogAc();
        }

        private void btnMusteriTemizle_Click(object s, EventArgs e)
        {
            MusteriTemizle();
        }

        private void tmrSaat_Tick(object s, EventArgs e)
        {
            // Day.month.year with a 24-hour clock including seconds, refreshed on every timer
            // tick.
            lblSaat.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }

        private void btnNakit_Click(object s, EventArgs e)
        {
            // Cash and credit-account sales go straight to SatisTamamla with the payment type as
            // text and an empty second argument, while card sales take their own path.
            SatisTamamla("Nakit", "");
        }

        private void btnKrediKarti_Click(object s, EventArgs e)
        {
            KrediKartiSatisBaslat();
        }

        private void btnVeresiye_Click(object s, EventArgs e)
        {
            SatisTamamla("Veresiye", "");
        }

        private void btnParcaliOdeme_Click(object s, EventArgs e)
        {
            ParcaliOdemeYap();
        }

        private void btnBeklet_Click(object s, EventArgs e)
        {
            FisiBekletVeyaCagir();
        }

        private void btnFisTemizle_Click(object s, EventArgs e)
        {
            FisiTemizleOnayli();
        }

        private void btnUrunAra_Click(object s, EventArgs e)
        {
            UrunAramaDialogAc(txtBarkod.Text);
        }

        private void btnIptal_Click(object s, EventArgs e)
        {
            // Cancel and clear-receipt buttons both run the same confirmed clear.
            FisiTemizleOnayli();
        }

        private void btnHizliUrunAyar_Click(object s, EventArgs e)
        {
            HizliUrunAyarDialogAc();
        }

        private void btnDuzHesap_Click(object s, EventArgs e)
        {
            DuzHesapUygula();
        }

        private void btnSonSatislar_Click(object s, EventArgs e)
        {
            SonSatislariAc();
        }

        private void txtAlinanPara_EditValueChanged(object s, EventArgs e)
        {
            ParaUstuHesapla();
        }

        private void btnMiktarArti_Click(object s, EventArgs e)
        {
            // Deltas of +1, -1 and +10 are applied to the selected basket row's quantity.
            SeciliSatirMiktarDegistir(1m);
        }

        private void btnMiktarEksi_Click(object s, EventArgs e)
        {
            SeciliSatirMiktarDegistir(-1m);
        }

        private void btnMiktarArti10_Click(object s, EventArgs e)
        {
            SeciliSatirMiktarDegistir(10m);
        }

        private void btnSatirSil_Click(object s, EventArgs e)
        {
            SeciliSatiriSil();
        }

        private void btnVitrin_Click(object s, EventArgs e)
        {
            KategoriSec("Vitrin", true);
        }

        private void btnTumUrunler_Click(object s, EventArgs e)
        {
            KategoriSec("Tüm Ürünler", true);
        }

        private void btnKategoriSol_Click(object s, EventArgs e)
        {
            // Arrow buttons scroll the category strip by 180 per click, the wheel by 120; wheel up
            // (positive Delta) scrolls toward the start.
            KategoriKaydir(-180);
        }

        private void btnKategoriSag_Click(object s, EventArgs e)
        {
            KategoriKaydir(180);
        }

        private void pnlKategori_Resize(object s, EventArgs e)
        {
            KategoriKaydirmaButonlariniGuncelle();
        }

        private void pnlKategori_MouseWheel(object s, MouseEventArgs e)
        {
            KategoriKaydir(e.Delta > 0 ? -120 : 120);
        }

        private void flpKategori_MouseWheel(object s, MouseEventArgs e)
        {
            KategoriKaydir(e.Delta > 0 ? -120 : 120);
        }

        private void btnOlcekArti_Click(object s, EventArgs e)
        {
            VitrinOlcekKademeDegistir(1);
        }

        private void btnOlcekEksi_Click(object s, EventArgs e)
        {
            VitrinOlcekKademeDegistir(-1);
        }

        private void btnOlcekSifirla_Click(object s, EventArgs e)
        {
            VitrinOlcekUygula(100, true);
        }

        private void lblOlcek_DoubleClick(object s, EventArgs e)
        {
            VitrinOlcekUygula(100, true);
        }

        private void pnlVitrin_MouseWheel(object s, MouseEventArgs e)
        {
            // Only Ctrl plus wheel changes the showcase scale, one step per notch; a plain wheel
            // does nothing here.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                VitrinOlcekKademeDegistir(e.Delta > 0 ? 1 : -1);
            }
        }

        private void splitMain_SplitterPositionChanged(object s, EventArgs e)
        {
            // Skipped while loading or before the form is shown, so the restored position is not
            // immediately written back.
            if (_yukleniyor || !Visible) return;
            // Saved only when the window is wider than 700 and the splitter is at 260 or more, so
            // a narrow window or a nearly collapsed panel does not overwrite the stored layout.
            if (ClientSize.Width > 700 && splitMain.SplitterPosition >= 260)
            {
                SistemParametreleri p = SistemParametreleri.Guncel;
                p.HizliSatisSplitterKonum = splitMain.SplitterPosition;
                SistemParametreleri.KaydetSessiz(p);
            }
        }

        private void chkFisYazdir_CheckedChanged(object s, EventArgs e)
        {
            if (_yukleniyor) return;
            SistemParametreleri p = SistemParametreleri.Guncel;
            p.HizliSatisFisYazdirVarsayilan = chkFisYazdir.Checked;
            SistemParametreleri.KaydetSessiz(p);
        }

        private void chkYuklemeNoktasi_CheckedChanged(object s, EventArgs e)
        {
            if (_yukleniyor) return;
            // When the license does not allow the mobile-field feature, the box is turned back
            // off.
            if (chkYuklemeNoktasi.Checked && !LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this))
            {
                // Setting Checked raises this handler again; raising _yukleniyor first makes that
                // nested call return at once, so nothing is saved and the check does not repeat.
                _yukleniyor = true;
                chkYuklemeNoktasi.Checked = false;
                _yukleniyor = false;
                return;
            }
            SistemParametreleri p = SistemParametreleri.Guncel;
            p.HizliSatisYuklemeNoktasiVarsayilan = chkYuklemeNoktasi.Checked;
            SistemParametreleri.KaydetSessiz(p);
        }

        private void lueDepo_EditValueChanged(object s, EventArgs e)
        {
            // A cleared lookup (null or DBNull) is ignored, so the previous _seciliDepoId stays in
            // effect.
            if (lueDepo.EditValue != null && lueDepo.EditValue != DBNull.Value)
            {
                _seciliDepoId = Convert.ToInt32(lueDepo.EditValue);
                // The selected id is updated even while loading, but only saved as the last
                // warehouse outside loading.
                if (!_yukleniyor)
                {
                    SistemParametreleri p = SistemParametreleri.Guncel;
                    p.HizliSatisSonDepoId = _seciliDepoId;
                    SistemParametreleri.KaydetSessiz(p);
                }
            }
        }

        private void btnBanknot10_Click(object s, EventArgs e)
        {
            BanknotSec(10m);
        }

        private void btnBanknot20_Click(object s, EventArgs e)
        {
            BanknotSec(20m);
        }

        private void btnBanknot50_Click(object s, EventArgs e)
        {
            BanknotSec(50m);
        }

        private void btnBanknot100_Click(object s, EventArgs e)
        {
            BanknotSec(100m);
        }

        private void btnBanknot200_Click(object s, EventArgs e)
        {
            BanknotSec(200m);
        }

        private void btnTamPara_Click(object s, EventArgs e)
        {
            // Fills in the exact grand total as the amount received, formatted N2 with the current
            // culture's separators and two decimals, then returns focus to the barcode box for the
            // next scan.
            txtAlinanPara.Text = _genelToplam.ToString("N2");
            txtBarkod.Focus();
        }

        private void btnAlinanParaTemizle_Click(object s, EventArgs e)
        {
            txtAlinanPara.Text = "";
            // Change due is recomputed directly after clearing instead of relying only on the edit
            // event.
            ParaUstuHesapla();
            txtBarkod.Focus();
        }

        #region BEKLEYEN FIS MODEL
        /// <summary>
        /// Snapshot of a parked receipt: customer id, name and balance, overall discount, time,
        /// total and the basket rows as a DataTable. The string and table defaults keep these
        /// properties non-null on a fresh instance.
        /// </summary>
        public class BekleyenFisModel
        {
            public string FisNo { get; set; } = "";
            public int CariId { get; set; }
            public string CariAdi { get; set; } = "";
            public decimal CariBakiye { get; set; }
            public decimal GenelIskonto { get; set; }
            public DateTime Tarih { get; set; }
            public decimal Toplam { get; set; }
            public DataTable Sepet { get; set; } = new DataTable();
        }
        #endregion
    }
}
