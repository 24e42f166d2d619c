/*
 * Runs the warehouse screen's commands: opening the record behind a focused statement row, adding,
 * editing, setting as default, deleting or deactivating warehouses, and showing pop-up button
 * menus. Each database step opens its own SqlConnection from DatabaseHelper.BaglantiDizesiAl and
 * runs parameterized commands on it. After a child dialog or an update succeeds, the screen
 * reloads its data through ListeleDepoEkstresi, ListeleDepolar or UstBilgiPaneliniGuncelle. The
 * delete and toggle commands are menu actions built by YukariAcilanButonListesiGoster, which
 * closes its popup before it runs the chosen action. Permission checks through YetkiSistemi come
 * before any dialog or menu appears.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    public partial class frmDepoYonetimi : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Opens the most specific editor for the focused statement row, trying three sources in
        /// order: a receipt (FisID), then a current-account movement (CariHareketID), then the
        /// stock card (StokID). Each branch refreshes the statement for _seciliDepoID and the
        /// header panel only when its dialog returns OK. When the receipt branch is taken, the
        /// method returns even if that dialog is cancelled, so the later fallbacks are not tried.
        /// </summary>
        private void EkstreBelgesiniVeyaKartiniAc()
        {
            // A negative handle means no data row is focused, for example a group row, so nothing
            // is opened.
            if (gvEkstre.FocusedRowHandle < 0) return;

            object valHid = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "HareketID");
            // Rows without a positive HareketID are treated as non-movement rows and are ignored.
            if (valHid == null || Convert.ToInt32(valHid) <= 0) return;

            object valFis = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "FisID");
            // This is the first priority. The value must be non-null, not DBNull, parse as an
            // integer and be greater than zero before the receipt path is used.
            if (valFis != null && valFis != DBNull.Value && int.TryParse(valFis.ToString(), out int fId) && fId > 0)
            {
                // Keeps the grid's movement-type text so it can be used when the database lookup
                // gives nothing.
                string htStr = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "Hareket Türü")?.ToString() ?? "";

                // Gerçek fiş türünü DB'den oku (Hareket Türü kolonundan daha güvenilir)
                string gercekFisTuru = "";
                // Any exception in this lookup is swallowed, which leaves gercekFisTuru empty so
                // that the fallback below applies.
                try
                {
                    using (SqlConnection connFis = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        connFis.Open();
                        using (SqlCommand cmdFis = new SqlCommand("SELECT FisTuru FROM dbo.Fisler WHERE FisID = @fid", connFis))
                        {
                            cmdFis.Parameters.AddWithValue("@fid", fId);
                            object r = cmdFis.ExecuteScalar();
                            if (r != null && r != DBNull.Value) gercekFisTuru = r.ToString();
                        }
                    }
                }
                catch { }

                // The grid text is used when the Fisler row is missing, when FisTuru is NULL, or
                // when the query failed.
                if (string.IsNullOrEmpty(gercekFisTuru)) gercekFisTuru = htStr;

                // Sayım fişiyse sayım editörü
                if (gercekFisTuru.IndexOf("Sayım", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // The match is a case-insensitive substring test, and it is checked before the
                    // Transfer test. A type text containing both words therefore opens the count
                    // editor.
                    SayimFisiOlusturAc(fId);
                    return;
                }
                // Transfer fişiyse transfer formu
                if (gercekFisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // If the multi-warehouse transfer feature is not allowed, the method returns
                    // without opening anything or refreshing.
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this)) return;
                    // The receipt ID goes in the second constructor argument, and all other
                    // arguments are zero.
                    using (frmDepoTransfer fT = new frmDepoTransfer(0, fId, 0, 0, 0))
                    {
                        if (fT.ShowDialog(this) == DialogResult.OK)
                        {
                            ListeleDepoEkstresi(_seciliDepoID);
                            UstBilgiPaneliniGuncelle();
                        }
                    }
                }
                else
                {
                    // Every other receipt type opens the generic receipt entry form. It receives
                    // the resolved type string and the receipt ID.
                    using (frmFisGiris frmFis = new frmFisGiris(gercekFisTuru, fId, 0))
                    {
                        frmFis.StartPosition = FormStartPosition.CenterParent;
                        if (frmFis.ShowDialog(this) == DialogResult.OK)
                        {
                            ListeleDepoEkstresi(_seciliDepoID);
                            UstBilgiPaneliniGuncelle();
                        }
                    }
                }
                // Ends the receipt path no matter how the dialog closed, so the account and stock
                // fallbacks never run for a row that has a receipt.
                return;
            }

            // CariHareketID varsa hareket editörü
            object valCari = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "CariHareketID");
            // This is the second priority, used only when the row has no usable FisID.
            if (valCari != null && valCari != DBNull.Value && int.TryParse(valCari.ToString(), out int cId) && cId > 0)
            {
                int cariId = 0; string cariTipi = "";
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The join resolves both the account ID and its type. If no row matches,
                    // cariId stays 0 and control falls through to the stock card branch.
                    using (SqlCommand cmdL = new SqlCommand("SELECT ch.CariID, c.CariTipi FROM CariHareketler ch INNER JOIN Cariler c ON c.CariID = ch.CariID WHERE ch.HareketID = @hid", conn))
                    {
                        cmdL.Parameters.AddWithValue("@hid", cId);
                        using (SqlDataReader rd = cmdL.ExecuteReader())
                        {
                            if (rd.Read()) { cariId = Convert.ToInt32(rd["CariID"]); cariTipi = rd["CariTipi"]?.ToString() ?? ""; }
                        }
                    }
                }
                // A zero cariId skips the movement editor and lets the StokID fallback run.
                if (cariId > 0)
                {
                    using (frmHareketGirDegistirSil frmH = new frmHareketGirDegistirSil(cariId, cariTipi, cId))
                    {
                        if (frmH.ShowDialog(this) == DialogResult.OK)
                        {
                            ListeleDepoEkstresi(_seciliDepoID);
                            UstBilgiPaneliniGuncelle();
                        }
                    }
                    return;
                }
            }

            // StokID yedek: stok kartı
            object valStok = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "StokID");
            // This is the last fallback. If StokID is also missing or not positive, the method
            // ends without opening anything.
            if (valStok != null && valStok != DBNull.Value && int.TryParse(valStok.ToString(), out int sId2) && sId2 > 0)
            {
                using (frmStokKarti frmSK = new frmStokKarti(sId2))
                {
                    if (frmSK.ShowDialog(this) == DialogResult.OK)
                    {
                        ListeleDepoEkstresi(_seciliDepoID);
                        UstBilgiPaneliniGuncelle();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new warehouse after the permission check and a check of the licensed warehouse
        /// count.
        /// </summary>
        private void btnYeni_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoEkleDuzenle")) return;

            // Depo lisans limiti: mevcut aktif depo sayısı limite ulaştıysa ekleme engellenir
            int maxDepo = LisansManager.MaksimumDepoSayisi();
            // int.MaxValue means there is no limit, so the active warehouses are not counted at
            // all.
            if (maxDepo < int.MaxValue)
            {
                int mevcutSayi = 0;
                try
                {
                    using (SqlConnection cnL = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        cnL.Open();
                        using (SqlCommand cmdL = new SqlCommand("SELECT AktifMi FROM Depolar", cnL))
                        using (SqlDataReader rdL = cmdL.ExecuteReader())
                        {
                            // Rows with a NULL AktifMi are counted as active. For example, AktifMi
                            // values {1, NULL, 0} give mevcutSayi = 2.
                            while (rdL.Read())
                                if (rdL[0] == DBNull.Value || Convert.ToBoolean(rdL[0])) mevcutSayi++;
                        }
                    }
                }
                catch { }
                // If the count query failed, mevcutSayi stays 0, so only a limit of zero or less
                // blocks the add in that case.
                if (mevcutSayi >= maxDepo)
                {
                    // The result of this license call is ignored, and the method always returns
                    // here once the limit is reached.
                    LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this);
                    return;
                }
            }

            // An ID of 0 opens the warehouse card as a new record. Only the warehouse list is
            // reloaded afterwards.
            using (frmDepoKarti frm = new frmDepoKarti(0))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeleDepolar();
                }
            }
        }

        /// <summary>
        /// Edits the selected warehouse. On OK, it reloads both the list and the header panel,
        /// since the selected warehouse's details may have changed.
        /// </summary>
        private void btnDuzenle_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoEkleDuzenle")) return;

            // Any value of zero or less is treated as "no warehouse selected".
            int secili = SeciliDepoIdGetir();
            if (secili <= 0)
            {
                XtraMessageBox.Show("Lütfen düzenlemek istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (frmDepoKarti frm = new frmDepoKarti(secili))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeleDepolar();
                    UstBilgiPaneliniGuncelle();
                }
            }
        }

        private void btnVarsayilanYap_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoEkleDuzenle")) return;

            int secili = SeciliDepoIdGetir();
            if (secili <= 0)
            {
                XtraMessageBox.Show("Lütfen varsayılan yapmak istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Both statements run as one batch: the first clears the flag on every
                    // warehouse, and the second sets it on the selected one. If no row has that
                    // ID, no warehouse is left as the default.
                    string sql = "UPDATE Depolar SET VarsayilanMi = 0; UPDATE Depolar SET VarsayilanMi = 1 WHERE DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        cmd.ExecuteNonQuery();
                    }
                    XtraMessageBox.Show("Seçili depo varsayılan olarak ayarlandı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ListeleDepolar();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Varsayılan depo güncellenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSil_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSil")) return;

            // Each tuple holds the item text, the SVG icon key, the action to run, whether to use
            // a bold font, and an optional text color. Permission is checked once here, before
            // either action can be chosen.
            YukariAcilanButonListesiGoster(btnSil, new (string, string, Action, bool, Color?)[]
            {
                ("Seçili Depoyu Sil", "actions/delete", () => { DepoSil(); }, false, Color.DarkRed),
                ("Depoyu Pasife Al / Aktife Al", "actions/cancel", () => { DepoPasifDurumDegistir(); }, false, null)
            });
        }
        /// <summary>
        /// Deletes the selected warehouse only if it passes three checks in order: it is not the
        /// default, its net stock is zero, and it has no movement rows. A warehouse that has
        /// movement history can only be deactivated, after the user confirms. All checks and the
        /// final update or delete share one connection.
        /// </summary>
        private void DepoSil()
        {
            int secili = SeciliDepoIdGetir();
            if (secili <= 0)
            {
                XtraMessageBox.Show("Lütfen işlem yapmak istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. Varsayılan depo kontrolü
                    bool varsayilanMi = false;
                    string sorgu = "SELECT VarsayilanMi, DepoAdi FROM Depolar WHERE DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(sorgu, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            if (rd.Read())
                            {
                                // The default warehouse is blocked before any stock is examined,
                                // so it can be neither deleted nor deactivated from this path.
                                varsayilanMi = Convert.ToBoolean(rd["VarsayilanMi"] ?? false);
                                // The name read from the database is used only in the
                                // default-warehouse message. The later messages use
                                // _seciliDepoAdi.
                                string curName = rd["DepoAdi"]?.ToString() ?? _seciliDepoAdi;
                                if (varsayilanMi)
                                {
                                    XtraMessageBox.Show(
                                        $"'{curName}' sistemin VARSAYILAN ana deposudur!\n\n" +
                                        "Varsayılan depo silinemez ve pasife alınamaz.\n" +
                                        "Silmek istiyorsanız lütfen önce başka bir depoyu 'Varsayılan Yap' butonuyla varsayılan olarak belirleyiniz.",
                                        "Varsayılan Depo Silinemez",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }

                    // 2. Stok miktarı kontrolü
                    decimal anlikStok = 0;
                    int cesitSayisi = 0;
                    // Net stock adds GİRİŞ quantities, subtracts ÇIKIŞ quantities and ignores any
                    // other direction. For example, 10 in and 4 out give Mevcut = 6. ISNULL turns
                    // an empty set into 0.
                    string stokKontrolSql = @"
                    SELECT 
                        COUNT(DISTINCT sh.StokID) AS Cesit,
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS Mevcut
                    FROM StokHareketleri sh
                    WHERE sh.DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(stokKontrolSql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            if (rd.Read())
                            {
                                cesitSayisi = Convert.ToInt32(rd["Cesit"]);
                                anlikStok = Convert.ToDecimal(rd["Mevcut"]);
                            }
                        }
                    }

                    // Any non-zero balance blocks deletion, including a negative one such as -3.
                    if (anlikStok != 0)
                    {
                        XtraMessageBox.Show(
                            $"DİKKAT: '{_seciliDepoAdi}' deposunda halen {cesitSayisi} çeşit ürüne ait toplam {anlikStok:N2} ADET mevcut stok bulunmaktadır!\n\n" +
                            "İçinde ürün veya stok bakiyesi bulunan bir depo KESİNLİKLE SİLİNEMEZ.\n\n" +
                            "Lütfen önce 'Depolar Arası Transfer Fişi' veya 'Hızlı Sayım / Çıkış' işlemiyle bu depodaki stokları boşaltınız.",
                            "Depoda Ürün Var - Silme Engellendi",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }

                    // 3. Hareket kontrolü
                    int toplamHareket = 0;
                    // Counts every movement row, including those whose quantities net to zero. For
                    // example, 5 in and 5 out pass the stock check but still give a count of 2.
                    string hareketKontrolSql = "SELECT COUNT(*) FROM StokHareketleri WHERE DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(hareketKontrolSql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        toplamHareket = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // A warehouse with history is never deleted here. The user is only offered
                    // deactivation.
                    if (toplamHareket > 0)
                    {
                        var cevap = XtraMessageBox.Show(
                            $"'{_seciliDepoAdi}' deposunun anlık stok mevcudu sıfırdır, ancak geçmişte yapılmış {toplamHareket} adet işlem/hareket kaydı bulunmaktadır.\n\n" +
                            "Geçmiş faturaların, fişlerin ve resmi raporların tutarlılığı için hareket görmüş bir depo veritabanından tamamen silinemez.\n\n" +
                            "Bunun yerine depo PASİF duruma getirilebilir (Pasif depolar yeni satış ve fiş ekranlarında listelenmez).\n\n" +
                            "Depo pasife alınsın mı?",
                            "Hareket Görmüş Depo - Pasife Al",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question
                        );

                        if (cevap == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Sets AktifMi to 0 outright instead of toggling it, so confirming on
                            // a warehouse that is already inactive leaves it inactive.
                            string updSql = "UPDATE Depolar SET AktifMi = 0 WHERE DepoID = @id";
                            using (SqlCommand cmd = new SqlCommand(updSql, conn))
                            {
                                cmd.Parameters.AddWithValue("@id", secili);
                                cmd.ExecuteNonQuery();

                                ListeleDepolar();
                                XtraMessageBox.Show($"'{_seciliDepoAdi}' başarıyla pasife alındı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        return;
                    }

                    // 4. Hareketsiz ve boş depoyu tamamen sil
                    if (XtraMessageBox.Show($"'{_seciliDepoAdi}' isimli depoya ait hiçbir stok hareketi ve ürün bulunmamaktadır.\n\nBu depoyu sistemden tamamen silmek istediğinize emin misiniz?", "Depo Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // This point is reached only when the warehouse is not the default, its
                        // balance is zero and it has no movement rows, and only after the user
                        // confirms.
                        string delSql = "DELETE FROM Depolar WHERE DepoID = @id";
                        using (SqlCommand cmd = new SqlCommand(delSql, conn))
                        {
                            cmd.Parameters.AddWithValue("@id", secili);
                            cmd.ExecuteNonQuery();

                            ListeleDepolar();
                            XtraMessageBox.Show($"'{_seciliDepoAdi}' deposu tamamen silindi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Depo silme işleminde hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Flips the active flag of the selected warehouse. It first blocks deactivating the active
        /// default warehouse, then asks for confirmation when positive stock remains.
        /// </summary>
        private void DepoPasifDurumDegistir()
        {
            int secili = SeciliDepoIdGetir();
            if (secili <= 0)
            {
                XtraMessageBox.Show("Lütfen durumunu değiştirmek istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. Varsayılan depo kontrolü
                    string sqlVarsayilan = "SELECT VarsayilanMi, AktifMi, DepoAdi FROM Depolar WHERE DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(sqlVarsayilan, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        using (SqlDataReader rd = cmd.ExecuteReader())
                        {
                            if (rd.Read())
                            {
                                bool isVarsayilan = Convert.ToBoolean(rd["VarsayilanMi"] ?? false);
                                bool aktifMi = Convert.ToBoolean(rd["AktifMi"] ?? false);
                                string curName = rd["DepoAdi"]?.ToString() ?? _seciliDepoAdi;

                                // Only a default that is currently active is blocked, so a default
                                // warehouse that is already inactive can still be switched back
                                // on.
                                if (isVarsayilan && aktifMi)
                                {
                                    XtraMessageBox.Show($"'{curName}' sistemin VARSAYILAN ana deposudur!\n\nVarsayılan depo pasife alınamaz. Lütfen önce başka bir depoyu varsayılan yapınız.", "Varsayılan Depo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }

                    // 2. Stok miktarı kontrolü
                    decimal anlikStok = 0m;
                    // Uses the same net formula as the delete check, but returns only the balance,
                    // without the count of stock items.
                    string sqlStokKontrol = "SELECT ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN Miktar WHEN HareketYonu = N'ÇIKIŞ' THEN -Miktar ELSE 0 END), 0) FROM StokHareketleri WHERE DepoID = @id";
                    using (SqlCommand cmd = new SqlCommand(sqlStokKontrol, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        anlikStok = Convert.ToDecimal(cmd.ExecuteScalar() ?? 0m);
                    }

                    // Only a positive balance asks for confirmation. A zero or negative balance
                    // toggles without asking, and the warning also appears when the change would
                    // activate the warehouse.
                    if (anlikStok > 0)
                    {
                        var onay = XtraMessageBox.Show(
                            $"UYARI: Bu depoda halen {anlikStok:N2} ADET mevcut stok bulunmaktadır!\n\nDepoyu pasife alırsanız, bu depodaki ürünler yeni fişlerde ve satışlarda otomatik seçilemeyecektir.\n\nYine de deponun durumunu değiştirmek istiyor musunuz?",
                            "Depoda Stok Var",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        if (onay != DialogResult.Yes) return;
                    }

                    // 3. Durumu güncelle
                    string sqlForm = "UPDATE Depolar SET AktifMi = CASE WHEN AktifMi = 1 THEN 0 ELSE 1 END WHERE DepoID = @id";
                    // The CASE flips 1 to 0, and turns any other value, NULL included, into 1.
                    using (SqlCommand cmd = new SqlCommand(sqlForm, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", secili);
                        cmd.ExecuteNonQuery();
                    }

                    // Reloads the list and the header so that the active state shown on screen
                    // matches the change.
                    ListeleDepolar();
                    UstBilgiPaneliniGuncelle();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Durum değiştirilemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When this form is an MDI child of AnaForm, the critical stock list opens as a tab and no
        /// refresh follows. Otherwise it opens as a modal dialog, and the active view is refreshed
        /// after it closes.
        /// </summary>
        private void KritikStokSiparisAc()
        {
            var anaForm = this.MdiParent as AnaForm;
            if (anaForm != null)
            {
                anaForm.OpenFormInTab(new frmKritikStokSiparis());
                return;
            }

            using (frmKritikStokSiparis frm = new frmKritikStokSiparis())
            {
                frm.ShowDialog(this);
                YenileAktifMod();
            }
        }

        private void btnDepoIslemleri_Click(object sender, EventArgs e)
        {
            // The bold flag and color mark the first two items. The sync item reuses the button
            // handler, so its own permission check and confirmation still apply.
            YukariAcilanButonListesiGoster(btnDepoIslemleri, new (string, string, Action, bool, Color?)[]
            {
                ("Sayım Fişi Oluştur", "actions/new", () => { SayimFisiOlusturAc(0); }, true, Color.FromArgb(22, 101, 52)),
                ("Kritik Stok & Sipariş İhtiyaç Listesi", "actions/warning", () => { KritikStokSiparisAc(); }, true, Color.FromArgb(185, 28, 28)),
                ("Sayım / Hızlı Giriş-Çıkış (Tek Ürün)", "actions/open", () => { IcerikSayimAc(); }, false, null),
                ("Depolar Arası Transfer Fişi", "navigation", () => { IcerikTransferAc(); }, false, null),
                ("Geçmiş Hareketleri Depoyla Eşitle", "actions/refresh", () => { btnGecmisSenkronize_Click(null, EventArgs.Empty); }, false, null),
        ("Depo Listesini Yazdır", "actions/print", () => { GridExportYardimcisi.Yazdir(gcDepolar, gvDepolar, "Depo Listesi"); }, false, null),
("Dışa Aktar", "export/exporttoxlsx", () => { GridExportYardimcisi.ExportGrid(gcDepolar, $"Depolar_{DateTime.Now:yyyyMMdd}"); }, false, null)
            });
        }

        /// <summary>
        /// Builds a ToolStripDropDown that holds a borderless panel of stacked SimpleButtons, one
        /// per item. The popup opens above the source button, or below it when there is too little
        /// room above. It returns silently when there is no button or the item list is empty.
        /// </summary>
        private void YukariAcilanButonListesiGoster(DevExpress.XtraEditors.SimpleButton kaynakButon, params (string Metin, string IkonAnahtari, Action Islem, bool VurguMu, Color? RenkOverride)[] maddeler)
        {
            if (kaynakButon == null || maddeler == null || maddeler.Length == 0) return;

            ToolStripDropDown dropDown = new ToolStripDropDown
            {
                AutoClose = true,
                DropShadowEnabled = true,
                Padding = Padding.Empty,
                Margin = Padding.Empty
            };

            // Ölçüleri belirle
            int btnH = 36;
            // The popup is at least 265 pixels wide, or as wide as the source button if that is
            // wider.
            int bWidth = Math.Max(265, kaynakButon.Width);
            // Each row takes 36 pixels plus a 2-pixel gap, with 6 pixels of padding added. For
            // example, 7 items give 38 × 7 + 6 = 272.
            int totalHeight = (btnH + 2) * maddeler.Length + 6;

            PanelControl container = new PanelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                Size = new Size(bWidth, totalHeight),
                Padding = new Padding(3)
            };

            // Buttons start 3 pixels down and step by 38, matching the height computed above.
            int y = 3;
            foreach (var item in maddeler)
            {
                SimpleButton btn = new SimpleButton
                {
                    Text = "  " + item.Metin,
                    Location = new Point(3, y),
                    Size = new Size(bWidth - 6, btnH),
                    Appearance = { Font = new Font("Segoe UI", 9.5f, item.VurguMu ? FontStyle.Bold : FontStyle.Regular) }
                };

                // Without these Use* options the appearance settings would not override the skin
                // defaults, so the left alignment and font would not show.
                btn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                btn.Appearance.Options.UseFont = true;
                btn.Appearance.Options.UseTextOptions = true;

                // Only items that give a color override the skin's text color.
                if (item.RenkOverride.HasValue)
                {
                    btn.Appearance.ForeColor = item.RenkOverride.Value;
                    btn.Appearance.Options.UseForeColor = true;
                }

                // An empty icon key leaves the button without an image.
                if (!string.IsNullOrEmpty(item.IkonAnahtari))
                {
                    btn.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage(item.IkonAnahtari);
                    btn.ImageOptions.SvgImageSize = new Size(16, 16);
                }

                // Each handler captures its own loop item. It closes the popup first and then runs
                // the action, so any dialog the action opens does not sit behind the popup.
                btn.Click += (s, ev) =>
                {
                    dropDown.Close();
                    item.Islem?.Invoke();
                };

                container.Controls.Add(btn);
                y += btnH + 2;
            }

            // Wraps the panel so that it can be added as the only item in the dropdown.
            ToolStripControlHost host = new ToolStripControlHost(container)
            {
                Padding = Padding.Empty,
                Margin = Padding.Empty
            };
            dropDown.Items.Add(host);

            // Yukarı doğru açılacak şekilde konumlandır
            Point screenPos = kaynakButon.PointToScreen(Point.Empty);
            // If the button's top edge is less than totalHeight + 80 pixels from the top of the
            // screen, the popup opens below the button. Otherwise it opens above. When it opens
            // below and bWidth = 265 with a 120-pixel button, x = Min(0, -145) = -145, so the
            // popup's right edge lines up with the button's right edge.
            Point showLoc = (screenPos.Y < totalHeight + 80)
                ? new Point(Math.Min(0, kaynakButon.Width - bWidth), kaynakButon.Height + 2)
                : new Point(0, -totalHeight);

            // The location is relative to the button's client area, so -totalHeight places the
            // popup's bottom edge at the button's top edge.
            dropDown.Show(kaynakButon, showLoc);
        }

        /// <summary>
        /// After the permission check and the user's confirmation, this copies past receipt lines
        /// and account movements into the default warehouse through StokDepoServisi. It then
        /// reports four counts.
        /// </summary>
        private void btnGecmisSenkronize_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoEkleDuzenle")) return;
            if (XtraMessageBox.Show("Geçmişteki tüm fiş kalemleri (alış/satış faturaları) ve cari hareketlerdeki ürün hareketleri varsayılan depoya aktarılacaktır.\n\nDaha önce aktarılmış kayıtlar tekrar aktarılmaz (mükerrer kayıt engeli mevcuttur).\n\nİşlemi başlatmak istiyor musunuz?", "Geçmiş Hareketleri Depoyla Eşitle", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

            try
            {
                (int fBildirim, int fSatis, int cBildirim, int cSatis) = StokDepoServisi.GecmisHareketleriDepoyaAktar();
                // The list is reloaded before the summary is shown, so stock figures already
                // reflect the imported movements.
                ListeleDepolar();
                // The total is the plain sum of the four returned counts.
                int toplam = fBildirim + fSatis + cBildirim + cSatis;
                XtraMessageBox.Show($"Depo senkronizasyonu tamamlandı!\n\n" +
                                    $"• Fişlerden Giriş (Alış/İade): {fBildirim} adet\n" +
                                    $"• Fişlerden Çıkış (Satış): {fSatis} adet\n" +
                                    $"• Cari Hareketlerden Giriş (Tedarikçi Alışı/İade): {cBildirim} adet\n" +
                                    $"• Cari Hareketlerden Çıkış (Satış): {cSatis} adet\n\n" +
                                    $"Toplam {toplam} hareket başarıyla depoya işlendi.", "Senkronizasyon Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Senkronizasyon sırasında bir hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keyboard shortcuts: F3 adds, F4 edits, F5 refreshes the active mode, and Esc closes or
        /// goes back. The F3 and F4 shortcuts pass through the same permission checks as their
        /// buttons.
        /// </summary>
        private void frmDepoYonetimi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                btnYeni_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F4)
            {
                btnDuzenle_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F5)
            {
                YenileAktifMod();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                KapatVeyaGeriDon();
                // Esc is marked handled so that no further processing acts on the same key press.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter opens the focused warehouse's contents only in table mode, only while the
                // warehouses grid has focus, and only when the focused row is a data row. In any
                // other case the key is left unhandled.
                if (_aktifMod == DepoGorunumModu.Tablo && gcDepolar.ContainsFocus && gvDepolar.FocusedRowHandle >= 0)
                {
                    DepoIceriginiAc(0);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
