/*
 * A form for office users to send field users announcements, urgent alerts or customer visit
 * tasks, and to manage the list of active ones. On Load it fills the target combo with active
 * users and the customer lookup with active customers, then loads the grid. Sending inserts a row
 * into MobilSahaDuyurulari and reloads the grid. Removing sets AktifMi to 0 on the focused row
 * instead of deleting it, and the grid lists only active rows. The send and remove buttons are
 * disabled without the permission, and both actions check it again before running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public class frmMobilDuyuruYonetimi : XtraForm
    {
        /// <summary>
        /// Maps each target combo item's display text to a user ID, with case-insensitive keys. The
        /// "all field users" entry maps to 0. If two users produce the same display text, the later
        /// row's ID replaces the earlier one, while the combo still lists both items.
        /// </summary>
        private readonly Dictionary<string, int> _plasiyerMap;
        private ComboBoxEdit cmbHedefPlasiyer;
        private ComboBoxEdit cmbOncelik;
        private SearchLookUpEdit sluCari;
        private TextEdit txtBaslik;
        private MemoEdit txtMesaj;
        private SimpleButton btnGonder, btnPasifSil, btnYenile, btnKapat;
        private GridControl gcDuyurular;
        private GridView gvDuyurular;

        public frmMobilDuyuruYonetimi()
        {
            _plasiyerMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            this.Text = "Sahaya Duyuru, Mesaj & Müşteri Ziyaret Görevi";
            this.Size = new Size(1060, 640);
            this.StartPosition = FormStartPosition.CenterScreen;

            BuildUi();
            // Loading happens when the form is shown, not in the constructor, so BuildUi has
            // already created every control these methods fill.
            this.Load += (s, e) => { HedefleriYukle(); Yenile(); };
        }

        private void BuildUi()
        {
            var pnlTop = new DevExpress.XtraEditors.GroupControl { Text = "Yeni Saha Mesajı / Ziyaret Görevi Gönder", Dock = DockStyle.Top, Height = 215, Padding = new Padding(10) };

            var lblHedef = new LabelControl { Text = "Hedef Plasiyer:", Location = new Point(16, 34) };
            cmbHedefPlasiyer = new ComboBoxEdit { Location = new Point(120, 31), Width = 220 };
            // Blocking typing means Text is always one of the item strings, and Gonder uses that
            // text as the key into _plasiyerMap.
            cmbHedefPlasiyer.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            
            var lblOnc = new LabelControl { Text = "Tür / Öncelik:", Location = new Point(360, 34) };
            cmbOncelik = new ComboBoxEdit { Location = new Point(455, 31), Width = 175 };
            // The selected text is stored as-is in Oncelik and comes back in the grid's Tür
            // column.
            cmbOncelik.Properties.Items.AddRange(new object[] { "Normal", "Acil Uyarı", "Ziyaret Görevi" });
            cmbOncelik.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbOncelik.SelectedIndex = 0;

            var lblCari = new LabelControl { Text = "Müşteri (Opsiyonel):", Location = new Point(650, 34) };
            sluCari = new SearchLookUpEdit { Location = new Point(775, 31), Width = 250 };
            // This text appears while EditValue is null, which Gonder reads as no customer (cariId
            // 0, empty name).
            sluCari.Properties.NullText = "(Seçilmedi - Genel Duyuru)";

            var lblBaslik = new LabelControl { Text = "Başlık:", Location = new Point(16, 70) };
            txtBaslik = new TextEdit { Location = new Point(120, 67), Width = 905 };

            var lblMesaj = new LabelControl { Text = "Mesaj / Talimat:", Location = new Point(16, 106) };
            txtMesaj = new MemoEdit { Location = new Point(120, 103), Size = new Size(740, 92) };

            btnGonder = new SimpleButton { Text = "📤 Sahaya Gönder", Location = new Point(872, 103), Size = new Size(153, 42) };
            btnGonder.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            btnGonder.Appearance.ForeColor = System.Drawing.Color.White;
            btnGonder.Appearance.Options.UseBackColor = true;
            btnGonder.Appearance.Options.UseForeColor = true;
            
            btnYenile = new SimpleButton { Text = "🔄 Yenile", Location = new Point(872, 152), Size = new Size(74, 42) };
            btnPasifSil = new SimpleButton { Text = "🗑️ Kaldır", Location = new Point(951, 152), Size = new Size(74, 42) };
            btnPasifSil.Appearance.BackColor = System.Drawing.Color.Crimson;
            btnPasifSil.Appearance.ForeColor = System.Drawing.Color.White;
            btnPasifSil.Appearance.Options.UseBackColor = true;
            btnPasifSil.Appearance.Options.UseForeColor = true;

            pnlTop.Controls.AddRange(new Control[] { lblHedef, cmbHedefPlasiyer, lblOnc, cmbOncelik, lblCari, sluCari, lblBaslik, txtBaslik, lblMesaj, txtMesaj, btnGonder, btnYenile, btnPasifSil });

            gcDuyurular = new GridControl { Dock = DockStyle.Fill };
            gvDuyurular = new GridView(gcDuyurular);
            gvDuyurular.OptionsBehavior.Editable = false;
            gvDuyurular.OptionsView.ShowGroupPanel = false;
            gcDuyurular.MainView = gvDuyurular;

            var pnlBottom = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Bottom, Height = 44, BorderStyle = BorderStyles.NoBorder };
            btnKapat = new SimpleButton { Text = "Kapat", Size = new Size(100, 30), Location = new Point(940, 7), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            pnlBottom.Controls.Add(btnKapat);

            // The fill grid is added first and the docked panels after it. WinForms docks the
            // later-added controls first, so the grid takes only the space left between the top
            // and bottom panels.
            this.Controls.Add(gcDuyurular);
            this.Controls.Add(pnlTop);
            this.Controls.Add(pnlBottom);

            btnGonder.Click += (s, e) => Gonder();
            btnYenile.Click += (s, e) => Yenile();
            btnPasifSil.Click += (s, e) => DuyuruKaldir();
            btnKapat.Click += (s, e) => this.Close();

            // This check only changes the initial button state. Gonder and DuyuruKaldir still
            // check the permission themselves when they run.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilMutabakatMesaj"))
            {
                btnGonder.Enabled = false; btnPasifSil.Enabled = false;
            }
        }

        private void HedefleriYukle()
        {
            // Both the map and the items are cleared so calling this again does not duplicate
            // entries. The fixed first entry is added before the database read so it is present
            // even if the read fails.
            _plasiyerMap.Clear();
            cmbHedefPlasiyer.Properties.Items.Clear();
            cmbHedefPlasiyer.Properties.Items.Add("Tüm Saha Kullanıcıları");
            _plasiyerMap["Tüm Saha Kullanıcıları"] = 0;

            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    YetkiSistemi.SemaGarantile(conn);
                    using (var cmd = new SqlCommand("SELECT KullaniciID, AdSoyad, KullaniciAdi FROM Kullanicilar WHERE IsActive = 1 ORDER BY AdSoyad", conn))
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            int id = Convert.ToInt32(rdr["KullaniciID"]);
                            // Items look like "AdSoyad (KullaniciAdi)", for example "X Y (xy)".
                            // The same string becomes the map key.
                            string adi = $"{rdr["AdSoyad"]} ({rdr["KullaniciAdi"]})";
                            cmbHedefPlasiyer.Properties.Items.Add(adi);
                            _plasiyerMap[adi] = id;
                        }
                    }
                    // COALESCE keeps customers whose CariTipi is NULL. Without it, NULL <> N'Kasa'
                    // evaluates to unknown and those rows would be dropped. Only the 'Kasa' type
                    // is excluded.
                    using (var da = new SqlDataAdapter("SELECT CariID, AdSoyad, CariTipi, Ilce FROM Cariler WHERE AktifMi = 1 AND COALESCE(CariTipi, N'') <> N'Kasa' ORDER BY AdSoyad", conn))
                    {
                        var dtC = new DataTable();
                        da.Fill(dtC);
                        sluCari.Properties.DataSource = dtC;
                        sluCari.Properties.ValueMember = "CariID";
                        sluCari.Properties.DisplayMember = "AdSoyad";
                    }
                }
            }
            catch { }
            // This runs after the catch, so the target still defaults to the all-users entry (ID
            // 0) when loading fails.
            cmbHedefPlasiyer.SelectedIndex = 0;
        }

        private void Gonder()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Sahaya Mesaj Gönderme")) return;
            if (string.IsNullOrWhiteSpace(txtBaslik.Text) || string.IsNullOrWhiteSpace(txtMesaj.Text))
            {
                XtraMessageBox.Show("Başlık ve mesaj alanları zorunludur.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any text not found in the map falls back to 0, which means the message goes to all
            // field users.
            int uid = _plasiyerMap.TryGetValue(cmbHedefPlasiyer.Text ?? "", out int id) ? id : 0;
            int cariId = 0;
            string cariAdi = "";
            // A customer counts only when EditValue parses to a positive integer. The stored name
            // is the lookup's display text (AdSoyad), so it stays readable even if the customer
            // changes later.
            if (sluCari.EditValue != null && int.TryParse(sluCari.EditValue.ToString(), out int cid) && cid > 0)
            {
                cariId = cid;
                cariAdi = sluCari.Text ?? "";
            }

            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    YetkiSistemi.SemaGarantile(conn);
                    // New rows start active and not completed, so Yenile lists them right away
                    // with the status Bekliyor. Tarih is the local client time.
                    using (var cmd = new SqlCommand(@"
                    INSERT INTO MobilSahaDuyurulari (Baslik, Mesaj, HedefKullaniciID, HedefCariID, HedefCariAdi, Oncelik, Olusturan, Tarih, AktifMi, TamamlandiMi)
                    VALUES (@b, @m, @uid, @cid, @cadi, @onc, @olusturan, @tar, 1, 0)", conn))
                    {
                        cmd.Parameters.AddWithValue("@b", txtBaslik.Text.Trim());
                        cmd.Parameters.AddWithValue("@m", txtMesaj.Text.Trim());
                        cmd.Parameters.AddWithValue("@uid", uid);
                        cmd.Parameters.AddWithValue("@cid", cariId);
                        cmd.Parameters.AddWithValue("@cadi", cariAdi);
                        cmd.Parameters.AddWithValue("@onc", cmbOncelik.Text ?? "Normal");
                        cmd.Parameters.AddWithValue("@olusturan", KullaniciSession.AdSoyad);
                        cmd.Parameters.AddWithValue("@tar", DateTime.Now);

                        cmd.ExecuteNonQuery();
                        // The fields are cleared only after the insert succeeds. If it throws, the
                        // catch keeps the typed text so the user can retry. The target and type
                        // selections are kept between sends.
                        txtBaslik.Text = ""; txtMesaj.Text = ""; sluCari.EditValue = null;
                        XtraMessageBox.Show("Mesaj / Görev sahaya gönderildi!", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Yenile();
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Gönderim hatası: " + ex.Message); }
        }

        private void DuyuruKaldir()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Duyuru Kaldırma")) return;
            // A negative handle means no data row is focused, for example when the grid is empty,
            // so the method does nothing.
            if (gvDuyurular.FocusedRowHandle < 0) return;
            // DuyuruID is read from the grid's data source. Yenile hides this column but does not
            // remove it.
            int id = Convert.ToInt32(gvDuyurular.GetRowCellValue(gvDuyurular.FocusedRowHandle, "DuyuruID"));

            try
            {
                using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                conn.Open();
                // This is a soft delete. The row stays in the table, but Yenile's AktifMi = 1
                // filter hides it.
                using var cmd = new SqlCommand("UPDATE MobilSahaDuyurulari SET AktifMi = 0 WHERE DuyuruID = @id", conn);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
                Yenile();
            }
            catch { }
        }

        private void Yenile()
        {
            try
            {
                using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                conn.Open();
                YetkiSistemi.SemaGarantile(conn);
                // HedefKullaniciID 0 is shown as 'Tüm Saha'. The LEFT JOIN keeps announcements
                // whose target user no longer exists and shows them as 'Kullanıcı'. The aliases
                // become the grid's column captions. Newest rows (highest DuyuruID) come first.
                using var da = new SqlDataAdapter(@"
                    SELECT d.DuyuruID, d.Tarih, d.Oncelik AS [Tür],
                           CASE WHEN d.HedefKullaniciID = 0 THEN N'Tüm Saha' ELSE COALESCE(u.AdSoyad, N'Kullanıcı') END AS [Hedef],
                           COALESCE(d.HedefCariAdi, N'') AS [Hedef Müşteri],
                           d.Baslik AS [Başlık], d.Mesaj,
                           d.OkunduTarihi AS [Okunma],
                           CASE WHEN d.TamamlandiMi = 1 THEN N'Tamamlandı' ELSE N'Bekliyor' END AS [Durum],
                           COALESCE(d.ZiyaretNotu, N'') AS [Saha Notu]
                    FROM MobilSahaDuyurulari d
                    LEFT JOIN Kullanicilar u ON u.KullaniciID = d.HedefKullaniciID
                    WHERE d.AktifMi = 1
                    ORDER BY d.DuyuruID DESC", conn);
                var dt = new DataTable();
                da.Fill(dt);
                // Assigning a new DataTable replaces the previous result completely. The grid
                // builds its columns from the table, which is why hiding DuyuruID has to happen
                // afterwards.
                gcDuyurular.DataSource = dt;
                // The null check covers the case where the column does not exist yet.
                if (gvDuyurular.Columns["DuyuruID"] != null) gvDuyurular.Columns["DuyuruID"].Visible = false;
            }
            catch { }
        }
    }
}
