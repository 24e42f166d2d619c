/*
 * Runs the user and permission settings screen: it lists active users from the Kullanicilar table,
 * shows each user's office and mobile permissions as checkboxes built from the YetkiSistemi
 * definitions, and writes changes back. Clicking a row turns the stored role and detail JSON into
 * a model with YetkiSistemi.Coz and pushes it into the checkboxes. Saving reads the checkboxes
 * back into a model, serializes it, and inserts or updates the row. The shared _permChecks
 * dictionary links permission keys to boxes, and the _updatingUi flag stops checkbox handlers from
 * reacting while code changes boxes itself. The seciliKullaniciID field decides between insert (0)
 * and update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public partial class frmAyarlar : XtraForm
    {
        /// <summary>
        /// Zero means no user is selected: save then inserts a new user and delete does nothing.
        /// </summary>
        private int seciliKullaniciID = 0;

        /// <summary>
        /// Filled once per permission key by BuildPermissionCheckboxes; every read and write of a
        /// permission goes through this map, with case-insensitive keys.
        /// </summary>
        private readonly Dictionary<string, CheckEdit> _permChecks = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set while code changes checkboxes, so their CheckedChanged handlers return early instead
        /// of running the dependency rules again.
        /// </summary>
        private bool _updatingUi = false;

        public frmAyarlar()
        {
            InitializeComponent();

            // The boxes must exist before Load runs, because ApplyModelToUi and ReadModelFromUi
            // only walk the keys already in _permChecks.
            BuildPermissionCheckboxes(scrollOfis, YetkiSistemi.OfisTanimlari);
            BuildPermissionCheckboxes(scrollMobil, YetkiSistemi.MobilTanimlari);

            this.Load += FrmAyarlar_Load;
            this.FormClosing += (s, e) => GridLayoutHelper.SaveAllLayouts(this, this.Name);

            gvKullanicilar.RowClick += GvKullanicilar_RowClick;
            chkTumYetkiler.CheckedChanged += ChkTumYetkiler_CheckedChanged;
            btnTemizle.Click += BtnTemizle_Click;
            btnSil.Click += BtnSil_Click;
            btnKaydet.Click += BtnKaydet_Click;

            // Each template name goes to YetkiSistemi.SablonOlustur, and the result is shown
            // through ApplyModelToUi.
            btnSablonPlasiyer.Click += (s, e) => ApplyTemplate("Plasiyer");
            btnSablonDepocu.Click += (s, e) => ApplyTemplate("Depocu");
            btnSablonMuhasebe.Click += (s, e) => ApplyTemplate("Ön Muhasebe");
            btnSablonOkunur.Click += (s, e) => ApplyTemplate("Salt Okunur");
            btnSablonTemizle.Click += (s, e) => ApplyTemplate("Bos");
        }

        // =========================================================
        // YETKİ CHECKBOX ÜRETİMİ (Grup + 2 sütun)
        // =========================================================
        private void BuildPermissionCheckboxes(XtraScrollableControl host, YetkiTanimi[] tanimlar)
        {
            // The panel is emptied so that a rebuild lays out groups from the top again.
            host.Controls.Clear();

            // Running top edge for the next group box; each box is placed 10 px below the previous
            // one's height.
            int y = 8;
            var gruplar = tanimlar.GroupBy(t => t.Grup);

            // GroupBy keeps the order in which each Grup value first appears, so groups show in
            // definition order.
            foreach (var grup in gruplar)
            {
                GroupControl grp = new GroupControl
                {
                    Text = grup.Key,
                    Location = new Point(8, y),
                    Width = 740,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };

                // With the 740 px group width the button sits at x 608 and is anchored right, so
                // it follows the box when the panel widens.
                SimpleButton btnKapat = new SimpleButton
                {
                    Text = "Grubu Aç / Kapat",
                    Location = new Point(grp.Width - 132, 26),
                    Size = new Size(118, 24),
                    Anchor = AnchorStyles.Top | AnchorStyles.Right
                };
                btnKapat.Appearance.Font = new Font("Tahoma", 7.8F);
                btnKapat.Appearance.Options.UseFont = true;

                // The group's items are captured by the click handler below, so each button
                // toggles only its own group.
                var grpItems = grup.ToList();
                btnKapat.Click += (s, e) =>
                {
                    // In full-rights mode all boxes are checked and disabled, so the group toggle
                    // does nothing.
                    if (chkTumYetkiler.Checked) return;
                    // True only when every item in the group has a checked box; the click then
                    // clears them all, otherwise it checks them all. Example: 3 of 4 checked gives
                    // false, so all 4 are turned on.
                    bool hepsiAcik = grpItems.All(x => _permChecks.TryGetValue(x.Anahtar, out var c) && c.Checked);
                    // The guard stops each box's handler from running the dependency rules during
                    // the bulk change, which is why the mobile master key is set explicitly below.
                    _updatingUi = true;
                    try
                    {
                        foreach (var item in grpItems)
                        {
                            if (_permChecks.TryGetValue(item.Anahtar, out var c))
                            {
                                c.Checked = !hepsiAcik;
                                // Turning on any mobile item also turns on mobil.erisimAktif,
                                // matching what OnPermissionCheckboxChanged does for a single box.
                                if (!hepsiAcik && item.MobilMi)
                                {
                                    if (_permChecks.TryGetValue("mobil.erisimAktif", out var m)) m.Checked = true;
                                }
                            }
                        }
                    }
                    finally { _updatingUi = false; }
                };

                grp.Controls.Add(btnKapat);

                // First row starts 30 px down, below the group caption and the toggle button.
                int yGroup = 30;
                int column = 0;
                // A caption longer than 42 characters puts the whole group in one 590 px column;
                // otherwise items use two 350 px columns at x 14 and 380.
                int colCountForGroup = grpItems.Any(x => x.Baslik.Length > 42) ? 1 : 2;

                foreach (var item in grpItems)
                {
                    CheckEdit ce = new CheckEdit
                    {
                        Name = "chk_" + item.Anahtar.Replace('.', '_'),
                        Location = new Point(column == 0 ? 14 : 380, yGroup),
                        Size = new Size(colCountForGroup == 1 ? 590 : 350, 22)
                    };
                    ce.Properties.Caption = item.Baslik;

                    // Mobil Ana Erişim Anahtarını koyu mavi kalın stil yap
                    if (item.Anahtar == "mobil.erisimAktif")
                    {
                        ce.Properties.Appearance.Font = new Font("Tahoma", 8.5F, FontStyle.Bold);
                        ce.Properties.Appearance.ForeColor = Color.DarkBlue;
                        ce.Properties.Appearance.Options.UseFont = true;
                        ce.Properties.Appearance.Options.UseForeColor = true;
                    }

                    // The key is copied into a local so that each handler is tied to its own item.
                    string capturedKey = item.Anahtar;
                    ce.CheckedChanged += (s, e) => OnPermissionCheckboxChanged(capturedKey, ce.Checked);

                    grp.Controls.Add(ce);
                    _permChecks[item.Anahtar] = ce;

                    // Rows are 24 px apart; in two-column mode the row advances after the second
                    // column. Example: 5 items give rows at 30, 54 and 78, and the half-filled
                    // last row is closed below, so yGroup ends at 102 and the height is 114.
                    if (colCountForGroup == 1)
                    {
                        yGroup += 24;
                    }
                    else
                    {
                        column++;
                        if (column >= 2)
                        {
                            column = 0;
                            yGroup += 24;
                        }
                    }
                }
                // Closes a last row that holds only the left column.
                if (column > 0) yGroup += 24;

                grp.Height = yGroup + 12;
                host.Controls.Add(grp);
                y += grp.Height + 10;
            }
        }

        // =========================================================
        // ÇİFT YÖNLÜ CHECKBOX VE DAL - YAPRAK (PARENT-CHILD) MANTIĞI
        // =========================================================
        private void OnPermissionCheckboxChanged(string key, bool checkedVal)
        {
            // No dependency rules run while code is updating boxes or while full rights are on.
            if (_updatingUi || chkTumYetkiler.Checked) return;

            // Changes made below fire handlers that return at once, so each rule acts one level
            // only. For example, clearing ofis.cariGor unchecks its children, but their own
            // handlers do nothing further.
            _updatingUi = true;
            try
            {
                // 1) Mobil alt bir yetki açılırsa ana mobil erişimi de aç
                if (key.StartsWith("mobil.", StringComparison.OrdinalIgnoreCase) && key != "mobil.erisimAktif")
                {
                    // Only checking a mobile item affects the master switch; unchecking one leaves
                    // it as is.
                    if (checkedVal && _permChecks.TryGetValue("mobil.erisimAktif", out var mAna))
                        mAna.Checked = true;
                }

                // Yardımcı Metot: Ebeveyn/Çocuk bağımlılık çiftini işle
                void BagKur(string ebeveynKey, string[] cocukKeys)
                {
                    // A parent being cleared clears all its children, and a child being checked
                    // checks its parent. Checking a parent or clearing a child changes nothing
                    // else. Example: checking ofis.cariSil while ofis.cariGor is off turns
                    // ofis.cariGor on.
                    if (key == ebeveynKey && !checkedVal)
                    {
                        // Ebeveyn kapandıysa tüm çocukları zorla kapat
                        foreach (var cKey in cocukKeys)
                            if (_permChecks.TryGetValue(cKey, out var cCheck)) cCheck.Checked = false;
                    }
                    else if (checkedVal && cocukKeys.Contains(key, StringComparer.OrdinalIgnoreCase))
                    {
                        // Çocuk yaprağa dokunulup açıldıysa ebeveyni de zorla aç
                        if (_permChecks.TryGetValue(ebeveynKey, out var pCheck)) pCheck.Checked = true;
                    }
                }

                // ============ OFİS BAĞIMLILIKLARI ============
                BagKur("ofis.cariGor", new[] { "ofis.cariEkle", "ofis.cariDuzenle", "ofis.cariSil", "ofis.cariHareket", "ofis.cariTopluIslem" });
                // Every BagKur call tests the same changed key against one parent and its
                // children; a key that belongs to no set is left alone.
                BagKur("ofis.stokGor", new[] { "ofis.stokEkle", "ofis.stokDuzenle", "ofis.stokSil", "ofis.stokFiyat" });
                BagKur("ofis.depoGor", new[] { "ofis.depoEkleDuzenle", "ofis.depoSil", "ofis.depoSayim", "ofis.depoTransfer" });
                BagKur("ofis.fisGor", new[] { "ofis.fisEkle", "ofis.fisDuzenle", "ofis.fisSil" });
                BagKur("ofis.kasaGor", new[] { "ofis.kasaEkle", "ofis.kasaDuzenle", "ofis.kasaSil" });
                BagKur("ofis.cekSenetGor", new[] { "ofis.cekSenetEkleDuzenle", "ofis.cekSenetSil" });
                BagKur("ofis.mobilSahaGor", new[] { "ofis.mobilBekleyenOnay", "ofis.mobilYukleme", "ofis.mobilSayimOnay", "ofis.mobilMutabakatMesaj", "ofis.mobilAyarlar" });

                // ============ MOBİL BAĞIMLILIKLARI ============
                BagKur("mobil.bekleyenGor", new[] { "mobil.bekleyenDuzenle", "mobil.bekleyenOnayla", "mobil.bekleyenIptalSil" });
                // Because the master switch was already turned on above, checking a mobile child
                // here can change both its parent and mobil.erisimAktif in one event.
                BagKur("mobil.yuklemeMerkezi", new[] { "mobil.teslimatYap" });
                BagKur("mobil.fiyatStokGor", new[] { "mobil.stokKartAcDuzenle", "mobil.hizliFiyatGuncelle" });
                BagKur("mobil.kritikStokGor", new[] { "mobil.kritikStokSiparis" });
                BagKur("mobil.cariGor", new[] { "mobil.cariBakiyeRiskGor", "mobil.cariEkleDuzenle", "mobil.cariSil", "mobil.cariHareketEkle", "mobil.cariHareketDuzenleSil", "mobil.ekstreMakbuzPaylas" });
                BagKur("mobil.kasaGor", new[] { "mobil.kasaIslem" });
                BagKur("mobil.hatirlatmaGor", new[] { "mobil.hatirlatmaIslem" });

                // Mobil Erişim kapandıysa tüm alt mobil modülleri zorla kapat
                if (key == "mobil.erisimAktif" && !checkedVal)
                {
                    // Clearing the master switch clears every other mobile box, parents included,
                    // without running their own rules.
                    foreach (var item in YetkiSistemi.MobilTanimlari)
                    {
                        if (item.Anahtar != "mobil.erisimAktif" && _permChecks.TryGetValue(item.Anahtar, out var c))
                            c.Checked = false;
                    }
                }
            }
            finally
            {
                // The guard is reset even if a checkbox handler throws, so later clicks still run
                // the rules.
                _updatingUi = false;
            }
        }

        // =========================================================
        // ROL ŞABLONU UYGULAMA
        // =========================================================
        private void ApplyTemplate(string sablonAdi)
        {
            // Templates go through the same path as loading a stored user, so they follow the same
            // admin and role-name rules.
            var model = YetkiSistemi.SablonOlustur(sablonAdi);
            ApplyModelToUi(model);
        }

        private void ApplyModelToUi(YetkiDetayModel model)
        {
            // Under the guard, both chkTumYetkiler's handler and the per-box handlers return
            // early; this method sets Enabled and Checked itself.
            _updatingUi = true;
            try
            {
                chkTumYetkiler.Checked = model.TumYetkiler;
                // The role box shows Admin for full rights; otherwise it shows the model's role
                // name, or Özel Yetkili when that name is blank.
                cmbRol.Text = model.TumYetkiler ? "Admin" : (string.IsNullOrWhiteSpace(model.RolAdi) ? "Özel Yetkili" : model.RolAdi);

                foreach (var kv in _permChecks)
                {
                    // In full-rights mode every box is disabled and checked; otherwise each box
                    // shows what YetkiSistemi.KontrolEt returns for its key.
                    kv.Value.Enabled = !model.TumYetkiler;
                    kv.Value.Checked = model.TumYetkiler || YetkiSistemi.KontrolEt(model, kv.Key);
                }
            }
            finally
            {
                _updatingUi = false;
            }
        }

        private YetkiDetayModel ReadModelFromUi()
        {
            // With the admin checkbox on, the individual boxes are ignored and the Admin template
            // is returned.
            if (chkTumYetkiler.Checked)
                return YetkiSistemi.SablonOlustur("Admin");

            // A typed role name of Admin without the admin checkbox is stored as Özel Yetkili, so
            // the Admin role name only comes with full rights.
            var model = new YetkiDetayModel
            {
                TumYetkiler = false,
                RolAdi = string.IsNullOrWhiteSpace(cmbRol.Text) || string.Equals(cmbRol.Text.Trim(), "Admin", StringComparison.OrdinalIgnoreCase) ? "Özel Yetkili" : cmbRol.Text.Trim()
            };

            // Checked keys are sorted by prefix into Ofis or Mobil; a key with neither prefix is
            // not saved.
            foreach (var kv in _permChecks)
            {
                if (kv.Value.Checked)
                {
                    if (kv.Key.StartsWith("ofis.", StringComparison.OrdinalIgnoreCase)) model.Ofis.Add(kv.Key);
                    else if (kv.Key.StartsWith("mobil.", StringComparison.OrdinalIgnoreCase)) model.Mobil.Add(kv.Key);
                }
            }
            return model;
        }

        private void ChkTumYetkiler_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the change when ApplyModelToUi set this box.
            if (_updatingUi) return;
            bool adminOn = chkTumYetkiler.Checked;

            _updatingUi = true;
            try
            {
                // Turning admin off only renames an Admin role to Özel Yetkili and re-enables the
                // boxes, which stay checked from admin mode.
                if (adminOn)
                {
                    cmbRol.Text = "Admin";
                }
                else if (string.Equals(cmbRol.Text, "Admin", StringComparison.OrdinalIgnoreCase))
                {
                    cmbRol.Text = "Özel Yetkili";
                }

                foreach (var kv in _permChecks)
                {
                    kv.Value.Enabled = !adminOn;
                    if (adminOn) kv.Value.Checked = true;
                }
            }
            finally
            {
                _updatingUi = false;
            }
        }

        // =========================================================
        // VERİ YÜKLEME VE KAYIT
        // =========================================================
        private void FrmAyarlar_Load(object sender, EventArgs e)
        {
            // Failures here are swallowed so the form still opens; ListeyiYenile then reports any
            // database error itself.
            try
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    YetkiSistemi.SemaGarantile(conn);
                }
            }
            catch { }

            // Layouts are restored after the grid has its columns from the data source.
            ListeyiYenile();
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
        }

        private void ListeyiYenile()
        {
            try
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Only active users are listed; ISNULL turns missing role and detail values
                    // into empty strings.
                    var da = new System.Data.SqlClient.SqlDataAdapter("SELECT KullaniciID, AdSoyad, KullaniciAdi, ISNULL(Yetki, '') AS Yetki, ISNULL(YetkiDetay, '') AS YetkiDetay FROM Kullanicilar WHERE IsActive = 1 ORDER BY KullaniciID", conn);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    gridKullanicilar.DataSource = dt;
                    // The ID and detail JSON columns are hidden but stay in the data, so the row
                    // click handler can still read them.
                    if (gvKullanicilar.Columns["KullaniciID"] != null) gvKullanicilar.Columns["KullaniciID"].Visible = false;
                    if (gvKullanicilar.Columns["YetkiDetay"] != null) gvKullanicilar.Columns["YetkiDetay"].Visible = false;
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Kullanıcı listesi yüklenemedi: " + ex.Message); }
        }

        private void GvKullanicilar_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            // Negative row handles are not data rows, so there is nothing to load.
            if (e.RowHandle < 0) return;

            // Selecting a row puts save into update mode for this ID.
            seciliKullaniciID = Convert.ToInt32(gvKullanicilar.GetRowCellValue(e.RowHandle, "KullaniciID"));
            string ad = gvKullanicilar.GetRowCellValue(e.RowHandle, "AdSoyad")?.ToString() ?? "";
            string kad = gvKullanicilar.GetRowCellValue(e.RowHandle, "KullaniciAdi")?.ToString() ?? "";
            string yetkiRol = gvKullanicilar.GetRowCellValue(e.RowHandle, "Yetki")?.ToString() ?? "";
            string yetkiDetay = gvKullanicilar.GetRowCellValue(e.RowHandle, "YetkiDetay")?.ToString() ?? "";

            txtAdSoyad.Text = ad;
            txtKullaniciAdi.Text = kad;
            // The password box starts empty; on update, a blank box keeps the stored password.
            txtSifre.Text = "";

            // Coz builds the permission model from the user name, the legacy role text and the
            // detail JSON.
            var model = YetkiSistemi.Coz(kad, yetkiRol, yetkiDetay);
            ApplyModelToUi(model);
        }

        /// <summary>
        /// Returns to new-user mode with the Plasiyer template preselected.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            seciliKullaniciID = 0;
            txtAdSoyad.Text = "";
            txtKullaniciAdi.Text = "";
            txtSifre.Text = "";
            ApplyTemplate("Plasiyer");
        }

        private void BtnSil_Click(object sender, EventArgs e)
        {
            if (seciliKullaniciID == 0) return;
            // The signed-in user cannot deactivate their own account. The admin check reads the
            // name text box, which the row click filled.
            if (seciliKullaniciID == KullaniciSession.ID)
            {
                XtraMessageBox.Show("Kendi hesabınızı silemezsiniz!", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (string.Equals(txtKullaniciAdi.Text.Trim(), "admin", StringComparison.OrdinalIgnoreCase))
            {
                XtraMessageBox.Show("Ana Sistem Yöneticisi (admin) hesabı silinemez!", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The delete only sets IsActive to 0; the row stays in the table, and the list query
            // hides it.
            if (XtraMessageBox.Show("Kullanıcıyı silmek (pasife almak) istediğinize emin misiniz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    var cmd = new System.Data.SqlClient.SqlCommand("UPDATE Kullanicilar SET IsActive = 0 WHERE KullaniciID = @id", conn);
                    cmd.Parameters.AddWithValue("@id", seciliKullaniciID);
                    cmd.ExecuteNonQuery();
                }
                // The ID is still the selected one here; BtnTemizle_Click sets it to 0 afterwards,
                // so logging and the mobile server call must come first.
                MobilApiExtSunucusu.InvalidateUserCache(seciliKullaniciID);
                Logger.Kaydet("Kullanıcı Silindi", "Ayarlar", $"ID: {seciliKullaniciID} pasife alındı.");
                BtnTemizle_Click(null, null);
                ListeyiYenile();
            }
        }

        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            string kAdi = txtKullaniciAdi.Text.Trim();
            string ad = txtAdSoyad.Text.Trim();

            if (string.IsNullOrWhiteSpace(kAdi)) { XtraMessageBox.Show("Kullanıcı adı boş bırakılamaz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            // A blank full name falls back to the user name.
            if (string.IsNullOrWhiteSpace(ad)) ad = kAdi;

            var model = ReadModelFromUi();

            // A user named admin is always saved with full rights, whatever the boxes show.
            if (string.Equals(kAdi, "admin", StringComparison.OrdinalIgnoreCase))
                model = YetkiSistemi.SablonOlustur("Admin");

            // Value for the legacy Yetki column: Admin for full rights, Yetkisiz when no key is
            // checked, otherwise the role name. Example: one mobile key checked with role Depocu
            // gives Depocu.
            string legacyRol = model.TumYetkiler ? "Admin" : (model.Ofis.Count == 0 && model.Mobil.Count == 0 ? "Yetkisiz" : model.RolAdi);
            // The full model is stored as JSON in YetkiDetay, next to the legacy role text.
            string detayJson = YetkiSistemi.Serialize(model);

            try
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    YetkiSistemi.SemaGarantile(conn);

                    // Insert path: no user is selected.
                    if (seciliKullaniciID == 0)
                    {
                        // Returning inside the using block closes the connection, writes nothing
                        // and keeps the form filled.
                        if (string.IsNullOrEmpty(txtSifre.Text)) { XtraMessageBox.Show("Yeni kullanıcı için şifre zorunludur.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

                        // LİSANS PAKETİ KULLANICI SAYISI SINIRI KONTROLÜ
                        int maksimumKullanicilar = LisansManager.MaksimumKullaniciSayisi();
                        // The user limit is checked only when adding a user; int.MaxValue from the
                        // licence manager means no limit.
                        var aktifKullanicilar = LisansPolitikasi.AktifKullanicilariGetir(conn);
                        if (maksimumKullanicilar != int.MaxValue && aktifKullanicilar.Count >= maksimumKullanicilar)
                        {
                            var sonucLimit = XtraMessageBox.Show(
                                $"🔒 Mevcut lisans paketiniz ({LisansManager.AktifPaketAdiGetir()}) en fazla {maksimumKullanicilar} aktif kullanıcıya izin vermektedir.\n" +
                                $"Sistemde şu an {aktifKullanicilar.Count} aktif kullanıcı bulunmaktadır.\n\n" +
                                $"Daha fazla kullanıcı eklemek için Lisans & Paket Yönetimi ekranını açmak ister misiniz?",
                                "Kullanıcı Limiti Aşıldı", 
                                MessageBoxButtons.YesNo, 
                                MessageBoxIcon.Warning);

                            if (sonucLimit == DialogResult.Yes)
                            {
                                LisansPolitikasi.LisansEkraniAc(this);
                            }
                            // No user is added in either case; after changing the licence the user
                            // has to press save again.
                            return;
                        }

                        var cmd = new System.Data.SqlClient.SqlCommand("INSERT INTO Kullanicilar (KullaniciAdi, Sifre, AdSoyad, Yetki, YetkiDetay, IsActive) VALUES (@kAdi, @sifre, @ad, @yetki, @detay, 1)", conn);
                        cmd.Parameters.AddWithValue("@kAdi", kAdi);
                        // The trimmed password is stored through SifreHashle, never as typed.
                        cmd.Parameters.AddWithValue("@sifre", KullaniciSession.SifreHashle(txtSifre.Text.Trim()));
                        cmd.Parameters.AddWithValue("@ad", ad);
                        cmd.Parameters.AddWithValue("@yetki", legacyRol);
                        cmd.Parameters.AddWithValue("@detay", detayJson);
                        cmd.ExecuteNonQuery();
                        Logger.Kaydet("Yeni Kullanıcı Eklendi", "Ayarlar", $"'{kAdi}' ({legacyRol}) yetkilendirildi.");
                    }
                    else
                    {
                        // The password column is changed only when a non-blank password was typed.
                        string updSql = "UPDATE Kullanicilar SET KullaniciAdi = @kAdi, AdSoyad = @ad, Yetki = @yetki, YetkiDetay = @detay";
                        if (!string.IsNullOrEmpty(txtSifre.Text.Trim())) updSql += ", Sifre = @sifre";
                        updSql += " WHERE KullaniciID = @id";

                        var cmd = new System.Data.SqlClient.SqlCommand(updSql, conn);
                        cmd.Parameters.AddWithValue("@kAdi", kAdi);
                        cmd.Parameters.AddWithValue("@ad", ad);
                        cmd.Parameters.AddWithValue("@yetki", legacyRol);
                        cmd.Parameters.AddWithValue("@detay", detayJson);
                        cmd.Parameters.AddWithValue("@id", seciliKullaniciID);
                        if (!string.IsNullOrEmpty(txtSifre.Text.Trim())) cmd.Parameters.AddWithValue("@sifre", KullaniciSession.SifreHashle(txtSifre.Text.Trim()));
                        cmd.ExecuteNonQuery();

                        MobilApiExtSunucusu.InvalidateUserCache(seciliKullaniciID);

                        // When editing their own account, the user's session is refreshed and
                        // every open AnaForm re-applies its permissions, so the change takes
                        // effect without a new sign-in.
                        if (seciliKullaniciID == KullaniciSession.ID)
                        {
                            KullaniciSession.OturumAyarla(seciliKullaniciID, kAdi, ad, legacyRol, detayJson);
                            foreach (Form f in Application.OpenForms) if (f is AnaForm af) af.YetkileriYenidenUygula();
                        }
                        Logger.Kaydet("Kullanıcı Güncellendi", "Ayarlar", $"ID: {seciliKullaniciID} ({legacyRol}) güncellendi.");
                    }
                }
                // Any exception in the try block skips this message and the reset, so the form
                // keeps what was typed.
                XtraMessageBox.Show("Kullanıcı bilgileri ve Ofis + Mobil yetkileri kaydedildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                BtnTemizle_Click(null, null);
                ListeyiYenile();
            }
            catch (Exception ex) { XtraMessageBox.Show("Kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
