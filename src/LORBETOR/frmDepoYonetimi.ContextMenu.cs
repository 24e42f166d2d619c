/*
 * Builds three right-click popup menus for the form's grids: the warehouse list (gvDepolar), the
 * selected warehouse's contents (gvIcerik) and its movement statement (gvEkstre). Each item is a
 * DXMenuItem with an SVG icon and a lambda that calls a method on this form, and each grid's
 * PopupMenuShowing handler replaces the built-in grid menu with its custom menu. The lambdas read
 * _seciliDepoID, _seciliDepoAdi and _seciliDepoKodu when an item is clicked, not when the menu is
 * built, so they always use the current selection. Call SetupContextMenu only once per form,
 * because each call subscribes another PopupMenuShowing handler to every grid.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmDepoYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The menus are local variables, but they stay alive for the form's lifetime because the
        /// PopupMenuShowing lambdas capture them.
        /// </summary>
        private void SetupContextMenu()
        {
            // --- MASTER (DEPOLAR) CONTEXT MENU ---
            DXPopupMenu menuDepolar = new DXPopupMenu();
            
            // Items in the master menu pass 0 as the warehouse id instead of _seciliDepoID, unlike
            // the detail menus. The called method decides what 0 selects.
            DXMenuItem itemDepoIcerikDepolar = new DXMenuItem("Depo İçeriğini Gör (Ne Var Ne Yok)", (s, e) => DepoIceriginiAc(0));
            itemDepoIcerikDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            menuDepolar.Items.Add(itemDepoIcerikDepolar);

            DXMenuItem itemDepoHareketDepolar = new DXMenuItem("Depo Hareket Ekstresini Gör", (s, e) => DepoEkstresiniAc(0, 0));
            itemDepoHareketDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
            menuDepolar.Items.Add(itemDepoHareketDepolar);
            
            // BeginGroup draws a separator above this item. Edit, New, Set Default and Delete
            // forward the menu's sender and args to the toolbar button handlers, so they behave
            // exactly like the buttons. "(F4)" in the caption is only display text and binds no
            // shortcut here.
            DXMenuItem itemDuzenleDepolar = new DXMenuItem("Düzenle (F4)", (s, e) => btnDuzenle_Click(s, e)) { BeginGroup = true };
            itemDuzenleDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
            menuDepolar.Items.Add(itemDuzenleDepolar);

            DXMenuItem itemYeniDepolar = new DXMenuItem("Yeni Depo (F3)", (s, e) => btnYeni_Click(s, e));
            itemYeniDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
            menuDepolar.Items.Add(itemYeniDepolar);

            DXMenuItem itemVarsayilanDepolar = new DXMenuItem("Varsayılan Yap", (s, e) => btnVarsayilanYap_Click(s, e));
            itemVarsayilanDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            menuDepolar.Items.Add(itemVarsayilanDepolar);

            DXMenuItem itemSilDepolar = new DXMenuItem("Sil / Pasif Yap", (s, e) => btnSil_Click(s, e));
            itemSilDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            menuDepolar.Items.Add(itemSilDepolar);

            // Refresh reloads only the warehouse list, through ListeleDepolar.
            DXMenuItem itemRefreshDepolar = new DXMenuItem("Yenile (F5)", (s, e) => ListeleDepolar());
            itemRefreshDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            menuDepolar.Items.Add(itemRefreshDepolar);
            
            DXMenuItem itemSayimDepolar = new DXMenuItem("Sayım Fişi Oluştur", (s, e) => SayimFisiOlusturAc(0)) { BeginGroup = true };
            itemSayimDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
            menuDepolar.Items.Add(itemSayimDepolar);

            DXMenuItem itemTransferDepolar = new DXMenuItem("Depolar Arası Transfer Fişi", (s, e) => IcerikTransferAc());
            itemTransferDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("navigation");
            menuDepolar.Items.Add(itemTransferDepolar);

            // Reuses the button handler for syncing past movements, so any confirmation or
            // progress handling is whatever that handler does.
            DXMenuItem itemGecmisSenkronDepolar = new DXMenuItem("Geçmiş Hareketleri Depoyla Eşitle", (s, e) => btnGecmisSenkronize_Click(s, e));
            itemGecmisSenkronDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/recurrence");
            menuDepolar.Items.Add(itemGecmisSenkronDepolar);

            // The grid and its view are passed together with a fixed report title. Printing starts
            // only when the item is clicked.
            DXMenuItem itemYazdirDepolar = new DXMenuItem("Depo Listesini Yazdır", (s, e) => 
                GridExportYardimcisi.Yazdir(gcDepolar, gvDepolar, "Depo Listesi ve Stok Durumu")) 
            { BeginGroup = true };
            itemYazdirDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            menuDepolar.Items.Add(itemYazdirDepolar);

            // The export file name ends with a yyyyMMdd stamp of the current local date. Two
            // exports on the same day therefore get the same base name.
            DXMenuItem itemExportDepolar = new DXMenuItem("Dışa Aktar", (s, e) => 
                GridExportYardimcisi.ExportGrid(gcDepolar, $"DepoListesi_{DateTime.Now:yyyyMMdd}"));
            itemExportDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            menuDepolar.Items.Add(itemExportDepolar);

            // Layouts are stored under the form's Name plus the view key "gvDepolar". Save and
            // Reset must use the same key string, or Reset will not clear the saved layout.
            DXMenuItem itemSaveDepolar = new DXMenuItem("Görünümü Kaydet", (s, e) => 
                GridLayoutHelper.SaveLayout(gvDepolar, this.Name, "gvDepolar")) 
            { BeginGroup = true };
            itemSaveDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
            menuDepolar.Items.Add(itemSaveDepolar);

            DXMenuItem itemResetDepolar = new DXMenuItem("Görünümü Sıfırla", (s, e) => 
                GridLayoutHelper.ResetLayout(gvDepolar, this.Name, "gvDepolar"));
            itemResetDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
            menuDepolar.Items.Add(itemResetDepolar);

            // The custom menu opens for a right-click on a row, on a cell, or anywhere that is not
            // a column header. A header click skips this branch, so the grid's own column menu
            // still appears there.
            gvDepolar.PopupMenuShowing += (s, e) =>
            {
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    // Setting e.Allow to false suppresses the grid's built-in menu. Without it,
                    // both menus would open.
                    e.Allow = false;
                    // e.Point is relative to the grid control, so gcDepolar is passed as the owner
                    // that positions the menu.
                    MenuIconHelper.ShowMenu(menuDepolar, UserLookAndFeel.Default, null, gcDepolar, e.Point);
                }
            };

            // --- DETAIL (İÇERİK) CONTEXT MENU ---
            DXPopupMenu menuIcerik = new DXPopupMenu();
            
            // Opens the statement filtered to the focused product in the selected warehouse.
            DXMenuItem itemDepoEkstresiIcerik = new DXMenuItem("Bu Ürünün Depo Hareket Ekstresi", (s, e) =>
            {
                // A negative row handle means a group row, a special row or no focused data row.
                // In that case the click does nothing.
                if (gvIcerik.FocusedRowHandle >= 0)
                {
                    var o = gvIcerik.GetRowCellValue(gvIcerik.FocusedRowHandle, "StokID");
                    // The cell value goes through ToString and int.TryParse, so a boxed long or
                    // decimal-free string such as "42" becomes 42. Any value that does not parse
                    // makes the click do nothing.
                    if (o != null && int.TryParse(o.ToString(), out int stokID))
                    {
                        DepoEkstresiniAc(_seciliDepoID, stokID);
                    }
                }
            });
            itemDepoEkstresiIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
            menuIcerik.Items.Add(itemDepoEkstresiIcerik);

            // Opens the stock card as a modal dialog for the focused product.
            DXMenuItem itemKartAcIcerik = new DXMenuItem("Stok Kartını Aç / Düzenle (F4)", (s, e) =>
            {
                if (gvIcerik.FocusedRowHandle >= 0)
                {
                    var o = gvIcerik.GetRowCellValue(gvIcerik.FocusedRowHandle, "StokID");
                    if (o != null && int.TryParse(o.ToString(), out int stokID))
                    {
                        // Ids of 0 or below are skipped, so no card opens for rows without a real
                        // product.
                        if (stokID > 0)
                        {
                            // The using block disposes the dialog after it closes, whatever result
                            // it returns.
                            using (var frm = new frmStokKarti(stokID))
                            {
                                // Only an OK result reloads the contents grid and the header
                                // panel. Cancel leaves both unchanged.
                                if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    ListeleDepoIcerigi(_seciliDepoID);
                                    UstBilgiPaneliniGuncelle();
                                }
                            }
                        }
                    }
                }
            });
            itemKartAcIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
            menuIcerik.Items.Add(itemKartAcIcerik);

            // This same count-slip item, with argument 0, appears in all three menus.
            DXMenuItem itemSayimIcerik = new DXMenuItem("Sayım Fişi Oluştur", (s, e) => SayimFisiOlusturAc(0)) { BeginGroup = true };
            itemSayimIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
            menuIcerik.Items.Add(itemSayimIcerik);

            // IcerikSayimAc takes no arguments, so it must read the focused product and warehouse
            // itself.
            DXMenuItem itemDuzeltIcerik = new DXMenuItem("Hızlı Sayım / Stok Düzelt (Tek Ürün)", (s, e) => IcerikSayimAc());
            itemDuzeltIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            menuIcerik.Items.Add(itemDuzeltIcerik);

            DXMenuItem itemTransferIcerik = new DXMenuItem("Depolar Arası Transfer Fişi", (s, e) => IcerikTransferAc());
            itemTransferIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("navigation");
            menuIcerik.Items.Add(itemTransferIcerik);

            // Refresh reloads the contents of the currently selected warehouse, not the warehouse
            // list.
            DXMenuItem itemRefreshIcerik = new DXMenuItem("Yenile (F5)", (s, e) => ListeleDepoIcerigi(_seciliDepoID));
            itemRefreshIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            menuIcerik.Items.Add(itemRefreshIcerik);

            // The title is the warehouse name followed by " - Envanter". If _seciliDepoAdi is
            // null, C# concatenation treats it as empty and only the suffix remains.
            DXMenuItem itemYazdirIcerik = new DXMenuItem("Yazdır", (s, e) => 
                GridExportYardimcisi.Yazdir(gcIcerik, gvIcerik, _seciliDepoAdi + " - Envanter")) 
            { BeginGroup = true };
            itemYazdirIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            menuIcerik.Items.Add(itemYazdirIcerik);

            // The file name is built from a fixed prefix and the date stamp, as in the master
            // export.
            DXMenuItem itemExportIcerik = new DXMenuItem("Dışa Aktar", (s, e) => 
                GridExportYardimcisi.ExportGrid(gcIcerik, $"DepoIcerik_{DateTime.Now:yyyyMMdd}"));
            itemExportIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            menuIcerik.Items.Add(itemExportIcerik);

            // Uses the view key "gvIcerik", kept separate from the other two grids so each grid's
            // layout is saved on its own.
            DXMenuItem itemSaveIcerik = new DXMenuItem("Görünümü Kaydet", (s, e) => 
                GridLayoutHelper.SaveLayout(gvIcerik, this.Name, "gvIcerik")) 
            { BeginGroup = true };
            itemSaveIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
            menuIcerik.Items.Add(itemSaveIcerik);

            DXMenuItem itemResetIcerik = new DXMenuItem("Görünümü Sıfırla", (s, e) => 
                GridLayoutHelper.ResetLayout(gvIcerik, this.Name, "gvIcerik"));
            itemResetIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
            menuIcerik.Items.Add(itemResetIcerik);

            // Uses the same hit-test rule as the master grid: rows, cells and non-header areas get
            // the custom menu.
            gvIcerik.PopupMenuShowing += (s, e) =>
            {
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(menuIcerik, UserLookAndFeel.Default, null, gcIcerik, e.Point);
                }
            };

            // --- EXTRE CONTEXT MENU ---
            DXPopupMenu menuEkstre = new DXPopupMenu();
            
            // EkstreBelgesiniVeyaKartiniAc takes no arguments and works out the focused statement
            // row on its own.
            DXMenuItem itemBelgeAcEkstre = new DXMenuItem("İlgili Belgeyi / Fişi Aç", (s, e) => EkstreBelgesiniVeyaKartiniAc());
            itemBelgeAcEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            menuEkstre.Items.Add(itemBelgeAcEkstre);

            // Follows the same steps as the contents-grid card item, but reads StokID from the
            // statement grid.
            DXMenuItem itemKartAcEkstre = new DXMenuItem("Bu Ürünün Kartını Aç (F4)", (s, e) =>
            {
                if (gvEkstre.FocusedRowHandle >= 0)
                {
                    var o = gvEkstre.GetRowCellValue(gvEkstre.FocusedRowHandle, "StokID");
                    if (o != null && int.TryParse(o.ToString(), out int stokID))
                    {
                        if (stokID > 0)
                        {
                            using (var frm = new frmStokKarti(stokID))
                            {
                                if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    // After an OK result, the statement is reloaded with 0 as the
                                    // second argument rather than the row's stokID, and the header
                                    // panel is updated.
                                    ListeleDepoEkstresi(_seciliDepoID, 0);
                                    UstBilgiPaneliniGuncelle();
                                }
                            }
                        }
                    }
                }
            });
            itemKartAcEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
            menuEkstre.Items.Add(itemKartAcEkstre);

            // This item only checks that a data row is focused. It then opens the contents of the
            // selected warehouse and does not pass the row's product.
            DXMenuItem itemIcerikEkstre = new DXMenuItem("Bu Ürünün Depo İçeriğindeki Durumu", (s, e) =>
            {
                if (gvEkstre.FocusedRowHandle >= 0)
                {
                    DepoIceriginiAc(_seciliDepoID);
                }
            });
            itemIcerikEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            menuEkstre.Items.Add(itemIcerikEkstre);

            // The items below repeat the contents-menu actions, except that Refresh and Print
            // target the statement grid.
            DXMenuItem itemSayimEkstre = new DXMenuItem("Sayım Fişi Oluştur", (s, e) => SayimFisiOlusturAc(0)) { BeginGroup = true };
            itemSayimEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
            menuEkstre.Items.Add(itemSayimEkstre);

            DXMenuItem itemTransferEkstre = new DXMenuItem("Depolar Arası Transfer Fişi", (s, e) => IcerikTransferAc());
            itemTransferEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("navigation");
            menuEkstre.Items.Add(itemTransferEkstre);

            // Refresh reloads the statement for the selected warehouse with 0 as the second
            // argument.
            DXMenuItem itemRefreshEkstre = new DXMenuItem("Yenile (F5)", (s, e) => ListeleDepoEkstresi(_seciliDepoID, 0));
            itemRefreshEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            menuEkstre.Items.Add(itemRefreshEkstre);

            // The print title combines the warehouse name with " - Depo Hareket Ekstresi".
            DXMenuItem itemYazdirEkstre = new DXMenuItem("Yazdır", (s, e) => 
                GridExportYardimcisi.Yazdir(gcEkstre, gvEkstre, _seciliDepoAdi + " - Depo Hareket Ekstresi")) 
            { BeginGroup = true };
            itemYazdirEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            menuEkstre.Items.Add(itemYazdirEkstre);

            // Unlike the other exports, this file name also includes _seciliDepoKodu before the
            // date stamp, so statements from different warehouses exported on the same day get
            // different names.
            DXMenuItem itemExportEkstre = new DXMenuItem("Dışa Aktar", (s, e) => 
                GridExportYardimcisi.ExportGrid(gcEkstre, $"DepoEkstre_{_seciliDepoKodu}_{DateTime.Now:yyyyMMdd}"));
            itemExportEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            menuEkstre.Items.Add(itemExportEkstre);

            // Saves the statement grid's layout under the view key "gvEkstre".
            DXMenuItem itemSaveEkstre = new DXMenuItem("Görünümü Kaydet", (s, e) => 
                GridLayoutHelper.SaveLayout(gvEkstre, this.Name, "gvEkstre")) 
            { BeginGroup = true };
            itemSaveEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
            menuEkstre.Items.Add(itemSaveEkstre);

            DXMenuItem itemResetEkstre = new DXMenuItem("Görünümü Sıfırla", (s, e) => 
                GridLayoutHelper.ResetLayout(gvEkstre, this.Name, "gvEkstre"));
            itemResetEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
            menuEkstre.Items.Add(itemResetEkstre);

            // Wires the statement menu with the same hit-test rule and suppression of the built-in
            // menu as the other two grids.
            gvEkstre.PopupMenuShowing += (s, e) =>
            {
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(menuEkstre, UserLookAndFeel.Default, null, gcEkstre, e.Point);
                }
            };
        }
    }
}
