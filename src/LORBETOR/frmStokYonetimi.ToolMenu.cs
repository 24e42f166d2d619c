/*
 * Shows a custom pop-up list of stock tools directly above a button and runs the chosen tool. The
 * depot-stock button's click handler passes label, icon path, action, bold flag and optional
 * colour tuples to the pop-up builder. The builder makes one row button per tuple. Clicking a row
 * closes the pop-up and then runs that tuple's action. Most actions check a permission and then a
 * license feature, open a modal form, and refresh the stock grid with Listele afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using LORBETOR._4;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        #region YUKARI AÇILAN AKILLI BUTON YARDIMCISI
        /// <summary>
        /// Builds a ToolStripDropDown that hosts a bordered panel of stacked row buttons and opens
        /// it so it sits just above kaynakButon. Null or empty input shows nothing.
        /// </summary>
        private void YukariAcilanButonListesiGoster(SimpleButton kaynakButon, params (string Yazi, string IkonYolu, Action TiklamaOlayi, bool KirmiziMi, Color? YaziRengi)[] maddeler)
        {
            if (kaynakButon == null || maddeler == null || maddeler.Length == 0) return;

            ToolStripDropDown dropDown = new ToolStripDropDown();
            dropDown.AutoClose = true;
            dropDown.DropShadowEnabled = true;
            dropDown.Padding = Padding.Empty;
            dropDown.Margin = Padding.Empty;

            // Each row is 36 px tall plus a 2 px gap, with 3 px padding around the rows. For five
            // items the panel is (36+2)*5+6 = 196 px tall, and rows start at y = 3, 41, 79, 117
            // and 155. The width is at least 265 px, or the source button's width if that is
            // wider.
            int yukseklik = 36;
            int genislik = Math.Max(265, kaynakButon.Width);
            int toplamYukseklik = ((yukseklik + 2) * maddeler.Length) + 6;

            PanelControl pnlKonteyner = new PanelControl();
            pnlKonteyner.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            pnlKonteyner.Size = new Size(genislik, toplamYukseklik);
            pnlKonteyner.Padding = new Padding(3);

            int yPos = 3;

            foreach (var madde in maddeler)
            {
                SimpleButton satirButonu = new SimpleButton();
                // The two leading spaces keep the text clear of the left-aligned icon.
                satirButonu.Text = "  " + madde.Yazi;
                satirButonu.Location = new Point(3, yPos);
                satirButonu.Size = new Size(genislik - 6, yukseklik);
                // KirmiziMi only switches the font to bold. Colour is applied separately, and only
                // when YaziRengi has a value.
                satirButonu.Font = new Font("Segoe UI", 9.25f, madde.KirmiziMi ? FontStyle.Bold : FontStyle.Regular);

                if (madde.YaziRengi.HasValue)
                {
                    satirButonu.Appearance.ForeColor = madde.YaziRengi.Value;
                    satirButonu.Appearance.Options.UseForeColor = true;
                }

                satirButonu.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                satirButonu.Appearance.Options.UseTextOptions = true;
                satirButonu.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;

                if (!string.IsNullOrEmpty(madde.IkonYolu))
                {
                    satirButonu.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage(madde.IkonYolu);
                    satirButonu.ImageOptions.SvgImageSize = new Size(16, 16);
                }

                // The popup is closed before the action runs, so it is already gone when the
                // action opens a modal dialog. A null action only closes the popup.
                Action act = madde.TiklamaOlayi;
                satirButonu.Click += (s, e) =>
                {
                    dropDown.Close();
                    act?.Invoke();
                };

                pnlKonteyner.Controls.Add(satirButonu);
                yPos += yukseklik + 2;
            }

            ToolStripControlHost host = new ToolStripControlHost(pnlKonteyner);
            host.Padding = Padding.Empty;
            host.Margin = Padding.Empty;
            // AutoSize is off so the host keeps exactly the panel's computed size instead of
            // resizing itself.
            host.AutoSize = false;
            host.Size = pnlKonteyner.Size;

            dropDown.Items.Add(host);

            // BUTONUN TAM ÜSTÜNDE AÇILIR
            Point ekranKonumu = kaynakButon.PointToScreen(new Point(0, -toplamYukseklik - 2));
            dropDown.Show(ekranKonumu);
        }
        #endregion

        #region İŞLEM METOTLARI

        /// <summary>
        /// Opens the bulk price update form, pre-filled with the focused row's category. When no
        /// data row is focused (negative handle), it passes an empty string.
        /// </summary>
        private void TopluFiyatGuncelleAc()
        {
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.stokFiyat", null)) return;
            if (!LORBETOR._4.LisansManager.OzellikIzinliMi(LisansOzellik.TopluFiyatGuncelle, true, this)) return;

            string seciliKategori = "";
            if (gvStoklar.FocusedRowHandle >= 0)
                seciliKategori = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Kategori")?.ToString() ?? "";

            using (LORBETOR._4.frmTopluFiyatGuncelle f = new LORBETOR._4.frmTopluFiyatGuncelle(seciliKategori))
            {
                if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // The grid is reloaded only when the dialog returns OK, and the current stock
                    // selection is kept.
                    Listele(_seciliStokID, null);
                    // Label printing is offered only when the form both asks for it and reports at
                    // least one updated stock ID. Those IDs are loaded into the barcode form.
                    if (f.EtiketBasimiIstendi && f.GuncellenenStokIdler.Count > 0)
                    {
                        using (LORBETOR._4.frmBarkodEtiketBasimi barkodFrm = new LORBETOR._4.frmBarkodEtiketBasimi())
                        {
                            barkodFrm.StokIdListesiIleYukle(f.GuncellenenStokIdler, 1);
                            barkodFrm.ShowDialog(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same permission key as price editing. A stock ID of zero or below means nothing
        /// is selected, and the user is told to pick a product.
        /// </summary>
        private void SeciliUrunBarkodBas()
        {
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.stokFiyat", null)) return;
            if (!LORBETOR._4.LisansManager.OzellikIzinliMi(LisansOzellik.BarkodEtiket, true, this)) return;

            int stokId = SeciliStokIdGetir();
            if (stokId <= 0)
            {
                XtraMessageBox.Show("Lütfen etiket basmak istediğiniz ürünü seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (LORBETOR._4.frmBarkodEtiketBasimi frm = new LORBETOR._4.frmBarkodEtiketBasimi())
            {
                frm.StokIdListesiIleYukle(new int[] { stokId }, 1);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the barcode form empty, without preloading any stock IDs.
        /// </summary>
        private void BarkodBasimMerkeziAc()
        {
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.stokFiyat", null)) return;
            if (!LORBETOR._4.LisansManager.OzellikIzinliMi(LisansOzellik.BarkodEtiket, true, this)) return;

            using (LORBETOR._4.frmBarkodEtiketBasimi frm = new LORBETOR._4.frmBarkodEtiketBasimi())
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Checks for the "Admin" role through the session instead of YetkiSistemi. The license
        /// feature is checked only after the role check passes.
        /// </summary>
        private void StokBirlestirAc()
        {
            if (!LORBETOR._4.KullaniciSession.YetkiVarMi("Admin"))
            {
                XtraMessageBox.Show("Stok Birleştirme aracına sadece Sistem Yöneticisi erişebilir.", "Yetki Yetersiz", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!LORBETOR._4.LisansManager.OzellikIzinliMi(LisansOzellik.StokCariBirlestir, true, this)) return;

            using (LORBETOR._4.frmStokBirlestir frm = new LORBETOR._4.frmStokBirlestir())
            {
                frm.ShowDialog(this);
                // Reloads with no selection whatever the dialog result, since the merge may have
                // changed the set of stock rows.
                Listele(null, null);
            }
        }

        /// <summary>
        /// Inside an AnaForm MDI parent, the form opens as a tab and no grid refresh follows here.
        /// Otherwise it opens modally and the grid is reloaded after it closes.
        /// </summary>
        private void KritikStokSiparisAc()
        {
            AnaForm parent = MdiParent as AnaForm;
            if (parent != null)
            {
                parent.OpenFormInTab(new LORBETOR._4.frmKritikStokSiparis());
            }
            else
            {
                using (LORBETOR._4.frmKritikStokSiparis frm = new LORBETOR._4.frmKritikStokSiparis())
                {
                    frm.ShowDialog(this);
                    Listele(null, null);
                }
            }
        }

        // --- AKILLI BUTON TIKLAMASI ---
        private void btnDepoStoklari_Click(object sender, EventArgs e)
        {
            // Items are listed top to bottom in this order. The first two are bold and coloured,
            // and the others use the default colour.
            YukariAcilanButonListesiGoster(btnDepoStoklari,
                ("Kritik Stok & Sipariş İhtiyaç Listesi", "actions/warning", () => { KritikStokSiparisAc(); }, true, Color.FromArgb(185, 28, 28)), // Kırmızımsı
                ("Toplu Fiyat Güncelle (Zam / İndirim)", "business/money", () => TopluFiyatGuncelleAc(), true, Color.ForestGreen),
                ("Seçili Ürün Barkod / Etiket Bas", "barcode/barcode", () => SeciliUrunBarkodBas(), false, null),
                ("Toplu Barkod & Etiket Basım Merkezi", "print/print", () => BarkodBasimMerkeziAc(), false, null),
                ("Mükerrer Stok Birleştirme Aracı", "actions/merge", () => StokBirlestirAc(), false, null)
            );
        }

        /// <summary>
        /// Shows the warehouse distribution dialog for the selected stock, labelled with the
        /// focused row's StokAdi.
        /// </summary>
        private void DepoDagilimiGoster()
        {
            int stokId = SeciliStokIdGetir();
            if (stokId <= 0)
            {
                XtraMessageBox.Show("Lütfen depo dağılımını görmek istediğiniz ürünü seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string stokAdi = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "StokAdi")?.ToString() ?? "";
            int seciliDepoID = DepoDagilimiDialogGoster(this, stokId, stokAdi);
            // A positive return value is searched for in the grid's StokID column. The row is
            // focused only if it is found, but the value is stored as _seciliStokID and the
            // statement screen is opened either way.
            if (seciliDepoID > 0)
            {
                int foundRow = gvStoklar.LocateByValue("StokID", seciliDepoID);
                if (foundRow >= 0) gvStoklar.FocusedRowHandle = foundRow;
                _seciliStokID = seciliDepoID;
                EkstreEkraninaGec();
            }
        }
        #endregion
    }
}
