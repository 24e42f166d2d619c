/*
 * Stores UI state as files in one folder under the common application data directory: grid layouts
 * and ribbon layouts as XML, and window size as JSON. Grid layouts are saved or restored for one
 * view, or for every GridControl with a GridView main view found by walking a control tree.
 * Restore falls back to a global file saved with an empty form name. A reset marks the file path
 * so that a later closing save does not write it back. Ribbon restore removes the old-named file,
 * repairs listed character sequences in the saved XML, deletes a file that fails its checks, then
 * loads the layout and fixes item captions. Most public methods catch their own errors, either
 * logging them or dropping them.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Text;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows.Forms;
using LORBETOR._4;
using TaskKeys = System.Collections.Generic.Dictionary<string, string>;

namespace LORBETOR._4
{
    public static class GridLayoutHelper
    {
        /// <summary>
        /// Creates the folder whenever it is missing, so any path builder works before anything has
        /// been saved.
        /// </summary>
        private static string GetLayoutDirectory()
        {
            string path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "VELRELOR_DENEME",
                "Layouts"
            );
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// For example, ("frmCari", "gridView1") gives "frmCari_gridView1.xml". An empty form name
        /// gives "_gridView1.xml", the global file RestoreLayout falls back to.
        /// </summary>
        public static string GetLayoutFilePath(string formName, string gridName)
        {
            if (string.IsNullOrEmpty(formName))
            {
                return Path.Combine(GetLayoutDirectory(), "_" + gridName + ".xml");
            }
            return Path.Combine(GetLayoutDirectory(), formName + "_" + gridName + ".xml");
        }

        /// <summary>
        /// StoreAllOptions writes the view's options, not only its columns, into the layout file.
        /// </summary>
        private static OptionsLayoutGrid GetSaveOptions()
        {
            return new OptionsLayoutGrid
            {
                StoreAllOptions = true,
                Columns =
                {
                    AddNewColumns = true,
                    RemoveOldColumns = false
                }
            };
        }

        /// <summary>
        /// Leaves StoreAllOptions at its default and keeps the same column flags as the save
        /// options.
        /// </summary>
        private static OptionsLayoutGrid GetRestoreOptions()
        {
            return new OptionsLayoutGrid
            {
                Columns = { AddNewColumns = true, RemoveOldColumns = false }
            };
        }

        /// <summary>
        /// Keyed weakly by view, so an entry disappears along with its view. Each set holds the
        /// layout paths ResetLayout deleted for that view since its last explicit save.
        /// </summary>
        private static readonly ConditionalWeakTable<GridView, HashSet<string>> _sifirlananlar = new ConditionalWeakTable<GridView, HashSet<string>>();

        /// <summary>
        /// The custom name replaces view.Name in the file key, so different uses of one view can
        /// keep separate layouts. Errors are only logged. A save on close skips a layout this view
        /// reset since its last explicit save.
        /// </summary>
        public static void SaveLayout(GridView view, string formName, string customViewName = null, bool kapanis = false)
        {
            try
            {
                string viewName = !string.IsNullOrEmpty(customViewName) ? customViewName : view?.Name;
                if (view != null && !string.IsNullOrEmpty(viewName))
                {
                    string path = GetLayoutFilePath(formName, viewName);
                    HashSet<string> sifirlanan = _sifirlananlar.GetOrCreateValue(view);
                    // Trace: ResetLayout adds the path, then a closing save returns here and the
                    // file stays deleted. Any other save clears the mark below and writes the file
                    // again.
                    if (kapanis && sifirlanan.Contains(path)) return;
                    sifirlanan.Remove(path);
                    view.SaveLayoutToXml(path, GetSaveOptions());
                }
            }
            catch (Exception ex)
            {
                try { Logger.Kaydet("Layout Kaydetme Hatası", "GridLayoutHelper", ex.Message); } catch { }
            }
        }

        /// <summary>
        /// Holds identity hash codes of views that already have the menu handler. Because
        /// RestoreLayout calls the hook on every restore, without this set the handler would pile
        /// up. Entries are never removed.
        /// </summary>
        private static readonly HashSet<int> _hookedViews = new HashSet<int>();
        
        
        public static void AttachMenuIconHook(GridView view)
        {
            if (view == null) return;
            try
            {
                int id = RuntimeHelpers.GetHashCode(view);
                // HashSet.Add returns false for a code already present, so the handler is
                // subscribed only once.
                if (_hookedViews.Add(id))
                {
                    view.PopupMenuShowing += (s, e) =>
                    {
                        
                        if (e?.Menu != null)
                        {
                            // Only column-header and row menus are passed on; every other grid
                            // menu type is ignored.
                            if (e.MenuType == GridMenuType.Columns || e.MenuType == GridMenuType.Row)
                            {
                                MenuIconHelper.EnsureMenuIcons(e.Menu);
                            }
                        }
                    };
                }
            }
            catch { }
        }

        public static void RestoreLayout(GridView view, string formName, string customViewName = null)
        {
            try
            {
                // Attached even when no layout file exists, and before the name checks below.
                AttachMenuIconHook(view); 
                
                string viewName = !string.IsNullOrEmpty(customViewName) ? customViewName : view?.Name;
                if (view != null && !string.IsNullOrEmpty(viewName))
                {
                    string path = GetLayoutFilePath(formName, viewName);
                    // The global file is tried only when a form name was given and the form's own
                    // file is missing.
                    if (!File.Exists(path) && !string.IsNullOrEmpty(formName))
                    {
                        
                        string globalPath = GetLayoutFilePath("", viewName);
                        if (File.Exists(globalPath))
                        {
                            path = globalPath;
                        }
                    }

                    // With no file at either path the view keeps its current layout.
                    if (File.Exists(path))
                    {
                        view.RestoreLayoutFromXml(path, GetRestoreOptions());
                    }
                }
            }
            catch (Exception ex)
            {
                try { Logger.Kaydet("Layout Yükleme Hatası", "GridLayoutHelper", ex.Message); } catch { }
            }
        }

        /// <summary>
        /// Unlike the save and restore methods, this one works even with a null view: the file is
        /// still deleted, but no mark is recorded. Errors are dropped without logging.
        /// </summary>
        public static void ResetLayout(GridView view, string formName, string customViewName = null)
        {
            try
            {
                string viewName = !string.IsNullOrEmpty(customViewName) ? customViewName : view?.Name;
                if (!string.IsNullOrEmpty(viewName))
                {
                    string path = GetLayoutFilePath(formName, viewName);
                    // The path is marked even when there is no file to delete, so a closing save
                    // stays suppressed either way.
                    if (view != null) _sifirlananlar.GetOrCreateValue(view).Add(path);
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Walks the tree depth-first and keys each file by view.Name, because no custom name is
        /// passed. The closing flag is passed to every save.
        /// </summary>
        public static void SaveAllLayouts(Control parent, string formName, bool kapanis = false)
        {
            if (parent == null) return;

            foreach (Control c in parent.Controls)
            {
                if (c is DevExpress.XtraGrid.GridControl gridControl)
                {
                    if (gridControl.MainView is GridView view)
                    {
                        SaveLayout(view, formName, null, kapanis);
                    }
                }

                if (c.HasChildren)
                {
                    SaveAllLayouts(c, formName, kapanis);
                }
            }
        }

        /// <summary>
        /// The same walk as SaveAllLayouts, using RestoreLayout's global-file fallback.
        /// </summary>
        public static void RestoreAllLayouts(Control parent, string formName)
        {
            if (parent == null) return;

            foreach (Control c in parent.Controls)
            {
                if (c is DevExpress.XtraGrid.GridControl gridControl)
                {
                    if (gridControl.MainView is GridView view)
                    {
                        RestoreLayout(view, formName);
                    }
                }

                if (c.HasChildren)
                {
                    RestoreAllLayouts(c, formName);
                }
            }
        }

        /// <summary>
        /// The "_v2" file is the only ribbon file that is saved and loaded. The older name from
        /// GetLegacyRibbonLayoutFilePath is only ever deleted.
        /// </summary>
        public static string GetRibbonLayoutFilePath(string formName)
        {
            return Path.Combine(GetLayoutDirectory(), formName + "_Ribbon_v2.xml");
        }

        public static string GetLegacyRibbonLayoutFilePath(string formName)
        {
            return Path.Combine(GetLayoutDirectory(), formName + "_Ribbon.xml");
        }

        /// <summary>
        /// Reaches a DevExpress type by reflection. It reads the static Instance property and that
        /// instance's Info dictionary, then calls the static Create method for the ribbon when the
        /// dictionary has no entry for it. forceRecreate drops an existing entry first. If the type
        /// is missing it returns; missing members or failures end in the empty catch.
        /// </summary>
        public static void EnsureRibbonSourceState(RibbonControl ribbon, bool forceRecreate = false)
        {
            if (ribbon == null) return;

            try
            {
                Type infoType = typeof(DevExpress.XtraBars.Ribbon.RibbonControl).Assembly.GetType("DevExpress.XtraBars.Ribbon.RibbonSourceStateInfo");
                if (infoType == null) return;

                object instance = infoType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null, null);
                IDictionary sourceMap = infoType.GetField("Info", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(instance) as IDictionary;

                if (forceRecreate && sourceMap != null && sourceMap.Contains(ribbon))
                {
                    sourceMap.Remove(ribbon);
                }

                if (sourceMap == null || !sourceMap.Contains(ribbon))
                {
                    // GetMethod searches only public static members; when none is found, the
                    // null-conditional skips the call.
                    infoType.GetMethod("Create", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, new object[] { ribbon });
                }
            }
            catch { }
        }

        /// <summary>
        /// Counts non-overlapping, case-insensitive matches, because the search resumes after each
        /// whole match. For example, "aaa" with "aa" gives 1, and an empty source or value gives 0.
        /// </summary>
        private static int CountOccurrences(string source, string value)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value)) return 0;

            int count = 0;
            int startIndex = 0;

            while ((startIndex = source.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                count++;
                startIndex += value.Length;
            }

            return count;
        }

        /// <summary>
        /// Returns true when the text is blank, contains any of the listed markers, or contains
        /// certain names more than once. RestoreRibbonLayout deletes the file in that case instead
        /// of loading it.
        /// </summary>
        private static bool IsRibbonLayoutCorrupted(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return true;

            if (xml.Contains("name=\"Text\">ribbonPageGroup4<", StringComparison.OrdinalIgnoreCase) ||
                xml.Contains("name=\"Alias\">ribbonPageGroup4<", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (xml.Contains("(Custom)", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (CountOccurrences(xml, "groupMobilTakipVeBaglanti") > 1)
            {
                return true;
            }

            if (CountOccurrences(xml, ">ribbonPage2<") > 1) return true;
            if (CountOccurrences(xml, ">ribbonPage3<") > 1) return true;
            if (CountOccurrences(xml, "name=\"Text\">Veri Ambarı<") > 1) return true;

            return false;
        }

        public static void SaveRibbonLayout(RibbonControl ribbon, string formName)
        {
            try
            {
                if (ribbon != null)
                {
                    // Ensures the ribbon's source-state entry exists before writing, as it does
                    // again before loading.
                    EnsureRibbonSourceState(ribbon);
                    string path = GetRibbonLayoutFilePath(formName);
                    ribbon.SaveLayoutToXml(path);
                }
            }
            catch (Exception ex)
            {
                try { Logger.Kaydet("Ribbon Layout Kaydetme Hatası", "GridLayoutHelper", ex.Message); } catch { }
            }
        }

        public static void RestoreRibbonLayout(RibbonControl ribbon, string formName)
        {
            try
            {
                if (ribbon != null)
                {
                    // Deleted on every restore and never loaded; failures to delete are ignored.
                    string legacyPath = GetLegacyRibbonLayoutFilePath(formName);
                    if (File.Exists(legacyPath))
                    {
                        try { File.Delete(legacyPath); } catch { }
                    }

                    string path = GetRibbonLayoutFilePath(formName);
                    if (File.Exists(path))
                    {
                        // Stays empty if reading throws. An empty string counts as corrupted at
                        // the check below, so an unreadable file is deleted.
                        string xmlContent = string.Empty;
                        try
                        {
                            xmlContent = File.ReadAllText(path, Encoding.UTF8);
                            // Detection looks for only a few of the sequences. Once any one
                            // matches, the whole replacement chain runs and the file is rewritten
                            // in UTF-8, so later restores find nothing to repair.
                            bool needsFix = xmlContent.Contains("FiÅŸ") || xmlContent.Contains("FiÂŸ") ||
                                            xmlContent.Contains("ÅŸ") || xmlContent.Contains("Ã¼") || xmlContent.Contains("Ã¶");

                            if (needsFix)
                            {
                                xmlContent = xmlContent.Replace("FiÅŸleri", "Fişleri").Replace("FiÂŸleri", "Fişleri")
                                                            .Replace("ÅŸ", "ş").Replace("Åž", "Ş")
                                                            .Replace("Ã§", "ç").Replace("Ã‡", "Ç")
                                                            .Replace("Ã¼", "ü").Replace("Ãœ", "Ü")
                                                            .Replace("Ä±", "ı").Replace("Ä°", "İ")
                                                            .Replace("Ã¶", "ö").Replace("Ã–", "Ö")
                                                            .Replace("ÄŸ", "ğ").Replace("Äž", "Ğ");

                                File.WriteAllText(path, xmlContent, Encoding.UTF8);
                            }
                        }
                        catch { }

                        // Checks the repaired text, not the original file content.
                        if (IsRibbonLayoutCorrupted(xmlContent))
                        {
                            try
                            {
                                File.Delete(path);
                            }
                            catch { }

                            // Skips loading entirely, so the ribbon keeps the layout it already
                            // has.
                            return;
                        }

                        EnsureRibbonSourceState(ribbon);

                        ribbon.RestoreLayoutFromXml(path);
                        // Captions are fixed after loading, because the loaded layout sets them.
                        FixRibbonCaptions(ribbon);
                    }
                }
            }
            catch (Exception ex)
            {
                try { Logger.Kaydet("Ribbon Layout Yükleme Hatası", "GridLayoutHelper", ex.Message); } catch { }
            }
        }


        /// <summary>
        /// For each item with a non-empty caption, the first matching rule wins. The name
        /// btnHariciTeklifler, or a caption containing the teklif text, gets a fixed caption.
        /// Otherwise, a caption containing one of the listed sequences gets the same replacement
        /// chain as the file, plus one more pair.
        /// </summary>
        public static void FixRibbonCaptions(RibbonControl ribbon)
        {
            if (ribbon == null) return;
            try
            {
                foreach (BarItem item in ribbon.Items)
                {
                    if (!string.IsNullOrEmpty(item.Caption))
                    {
                        if (item.Name == "btnHariciTeklifler" || item.Caption.Contains("Harici Teklif") || item.Caption.Contains("Teklif Fi"))
                        {
                            item.Caption = "Harici Teklif Fişleri";
                        }
                        else if (item.Caption.Contains("FiÅŸ") || item.Caption.Contains("FiÂŸ") || item.Caption.Contains("ÅŸ") || item.Caption.Contains("Ã") || item.Caption.Contains("Ä"))
                        {
                            item.Caption = item.Caption.Replace("FiÅŸleri", "Fişleri").Replace("FiÂŸleri", "Fişleri")
                                                          .Replace("FiÂ\u009Fleri", "Fişleri")
                                                          .Replace("ÅŸ", "ş").Replace("Åž", "Ş")
                                                          .Replace("Ã§", "ç").Replace("Ã‡", "Ç")
                                                          .Replace("Ã¼", "ü").Replace("Ãœ", "Ü")
                                                          .Replace("Ä±", "ı").Replace("Ä°", "İ")
                                                          .Replace("Ã¶", "ö").Replace("Ã–", "Ö")
                                                          .Replace("ÄŸ", "ğ").Replace("Äž", "Ğ");
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the size and the maximized flag are stored; window position is never saved.
        /// </summary>
        private class FormBoundsState
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsMaximized { get; set; }
        }

        public static void SaveFormBounds(Form form, string customKey = null)
        {
            // MDI children are skipped. The key is customKey when it is non-blank, otherwise the
            // form's Name.
            if (form == null || form.IsMdiChild) return;
            try
            {
                string formKey = !string.IsNullOrWhiteSpace(customKey) ? customKey : form.Name;
                if (string.IsNullOrWhiteSpace(formKey)) return;

                bool isMax = form.WindowState == FormWindowState.Maximized;
                // While maximized or minimized, Bounds describes that state, so RestoreBounds
                // supplies the normal size instead.
                Rectangle normalBounds = (form.WindowState == FormWindowState.Normal) 
                                         ? form.Bounds 
                                         : form.RestoreBounds;

                // Sizes below 300x200 are not written, which leaves the previous file in place.
                if (normalBounds.Width < 300 || normalBounds.Height < 200) return;

                var state = new FormBoundsState
                {
                    Width = normalBounds.Width,
                    Height = normalBounds.Height,
                    IsMaximized = isMax
                };

                string path = Path.Combine(GetLayoutDirectory(), formKey + "_Bounds.json");
                string json = JsonSerializer.Serialize(state);
                File.WriteAllText(path, json);
            }
            catch { }
        }

        public static void RestoreFormBounds(Form form, string customKey = null)
        {
            if (form == null || form.IsMdiChild) return;
            try
            {
                string formKey = !string.IsNullOrWhiteSpace(customKey) ? customKey : form.Name;
                if (string.IsNullOrWhiteSpace(formKey)) return;

                string path = Path.Combine(GetLayoutDirectory(), formKey + "_Bounds.json");
                if (!File.Exists(path)) return;

                string json = File.ReadAllText(path);
                var state = JsonSerializer.Deserialize<FormBoundsState>(json);
                if (state == null) return;

                Screen screen = Screen.FromControl(form);
                Rectangle workingArea = screen.WorkingArea;

                // Uses the same 300x200 minimum as the save, then clamps to the current screen's
                // working area. For example, a saved 1920x1080 on a 1366x728 area becomes
                // 1366x728, with Left equal to the area's Left.
                if (state.Width >= 300 && state.Height >= 200)
                {
                    int w = Math.Min(state.Width, workingArea.Width);
                    int h = Math.Min(state.Height, workingArea.Height);

                    form.Size = new Size(w, h);
                    // Only these two start positions are recentred; any other keeps its location
                    // and gets the new size only.
                    if (form.StartPosition == FormStartPosition.CenterScreen || form.StartPosition == FormStartPosition.WindowsDefaultLocation)
                    {
                        form.Left = workingArea.Left + (workingArea.Width - w) / 2;
                        form.Top = workingArea.Top + (workingArea.Height - h) / 2;
                    }
                }

                // Maximizes only when the form allows it, applied after the normal size has been
                // set.
                if (state.IsMaximized && form.MaximizeBox)
                {
                    form.WindowState = FormWindowState.Maximized;
                }
            }
            catch { }
        }

        /// <summary>
        /// Deletes both ribbon files, then resets the toolbar items, toolbar location and minimized
        /// state of the live ribbon. Errors are logged.
        /// </summary>
        public static void ResetRibbonLayout(RibbonControl ribbon, string formName)
        {
            try
            {
                string path = GetRibbonLayoutFilePath(formName);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                string legacyPath = GetLegacyRibbonLayoutFilePath(formName);
                if (File.Exists(legacyPath))
                {
                    File.Delete(legacyPath);
                }

                if (ribbon != null)
                {
                    ribbon.Toolbar.ItemLinks.Clear();
                    ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Above;
                    ribbon.Minimized = false;
                }
            }
            catch (Exception ex)
            {
                try { Logger.Kaydet("Ribbon Layout Sıfırlama Hatası", "GridLayoutHelper", ex.Message); } catch { }
            }
        }
    }
}
