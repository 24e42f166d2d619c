/*
 * Shows a dialog that lets the user pick which column of a read file feeds each target field,
 * working on the shared DosyaOkumaSonucu result passed in. BuildUi creates the controls and the
 * mapping DataTable, then TabloyuDoldur fills one grid row per file column. It takes the header
 * and sample values from HamSatirlar and the current choice from AlanSutunHaritasi. Changing the
 * header checkbox or row number rewrites AlgilananBaslikSatiri and refills the grid. On confirm,
 * OnaylaVeKapat rebuilds AlanSutunHaritasi from the grid rows and closes with DialogResult.OK,
 * unless a required field is left unmapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public class frmSutunEslestirmeDialog : XtraForm
    {
        /// <summary>
        /// Shared with the caller and changed in place: AlgilananBaslikSatiri on header edits, and
        /// AlanSutunHaritasi on confirm. The caller reads the outcome from this object after the
        /// dialog closes.
        /// </summary>
        private readonly DosyaOkumaSonucu _sonuc;
        private readonly List<HedefAlanTanimi> _hedefAlanlar;

        private SpinEdit _spnBaslikSatiri;
        private CheckEdit _chkBaslikVar;
        private GridControl _gcMap;
        private GridView _gvMap;
        private DataTable _dtMap;

        /// <summary>
        /// BuildUi must run before TabloyuDoldur, because _dtMap is created inside BuildUi.
        /// </summary>
        public frmSutunEslestirmeDialog(DosyaOkumaSonucu sonuc, List<HedefAlanTanimi> hedefAlanlar)
        {
            _sonuc = sonuc;
            _hedefAlanlar = hedefAlanlar;
            this.Text = $"Akıllı Sütun Eşleştirme Sihirbazı — {_sonuc.KaynakAdi}";
            this.Size = new Size(920, 580);
            this.StartPosition = FormStartPosition.CenterParent;

            BuildUi();
            TabloyuDoldur();
        }

        private void BuildUi()
        {
            PanelControl pnlTop = new PanelControl { Dock = DockStyle.Top, Height = 72, Padding = new Padding(12) };
            LabelControl lblInfo = new LabelControl
            {
                Location = new Point(12, 10),
                AutoSizeMode = LabelAutoSizeMode.Horizontal,
                Size = new Size(880, 22),
                Text = "🔗 Farklı programdan gelen dosyadaki sütunlar aşağıda otomatik eşleştirilmiştir. Değiştirmek istediğiniz alanı 'VELRELOR Karşılığı' sütunundan seçebilirsiniz.",
                Appearance = { Font = new Font("Segoe UI", 9f, FontStyle.Bold), ForeColor = Color.FromArgb(30, 64, 175) }
            };

            // AlgilananBaslikSatiri is a 0-based row index, and -1 means the file has no header
            // row.
            _chkBaslikVar = new CheckEdit
            {
                Text = "Dosyada Başlık Satırı Var",
                Location = new Point(12, 38),
                Width = 175,
                Checked = _sonuc.AlgilananBaslikSatiri >= 0
            };

            LabelControl lblBaslikSatir = new LabelControl { Text = "Başlık Satır No (1'den başlar):", Location = new Point(200, 41) };
            // The spinner is 1-based, so a detected header index of 2 shows as 3. With no header
            // it shows 1.
            _spnBaslikSatiri = new SpinEdit
            {
                Location = new Point(370, 38),
                Width = 70,
                Value = _sonuc.AlgilananBaslikSatiri >= 0 ? _sonuc.AlgilananBaslikSatiri + 1 : 1
            };
            _spnBaslikSatiri.Properties.MinValue = 1;
            // Math.Max keeps the upper bound at 1 or more even when HamSatirlar is empty, so it
            // never falls below MinValue.
            _spnBaslikSatiri.Properties.MaxValue = Math.Max(1, _sonuc.HamSatirlar.Count);
            _spnBaslikSatiri.Properties.IsFloatValue = false;
            _spnBaslikSatiri.Enabled = _chkBaslikVar.Checked;

            // Converts the spinner back to a 0-based index, or -1 when unchecked, and refills the
            // grid. The refill reads targets again from AlanSutunHaritasi, so grid picks not yet
            // confirmed are replaced.
            _chkBaslikVar.CheckedChanged += (s, e) =>
            {
                _spnBaslikSatiri.Enabled = _chkBaslikVar.Checked;
                _sonuc.AlgilananBaslikSatiri = _chkBaslikVar.Checked ? (Convert.ToInt32(_spnBaslikSatiri.Value) - 1) : -1;
                TabloyuDoldur();
            };

            // Ignored while unchecked, so the spinner value cannot set a header index when the
            // file has no header.
            _spnBaslikSatiri.EditValueChanged += (s, e) =>
            {
                if (_chkBaslikVar.Checked)
                {
                    _sonuc.AlgilananBaslikSatiri = Convert.ToInt32(_spnBaslikSatiri.Value) - 1;
                    TabloyuDoldur();
                }
            };

            pnlTop.Controls.AddRange(new Control[] { lblInfo, _chkBaslikVar, lblBaslikSatir, _spnBaslikSatiri });

            PanelControl pnlBottom = new PanelControl { Dock = DockStyle.Bottom, Height = 52, Padding = new Padding(8) };
            SimpleButton btnVazgec = new SimpleButton { Text = "Vazgeç", Dock = DockStyle.Right, Width = 100 };
            SimpleButton btnOnayla = new SimpleButton
            {
                Text = "✅ Eşleştirmeyi Uygula ve Tabloya Aktar",
                Dock = DockStyle.Right,
                Width = 285,
                Appearance = { BackColor = Color.SeaGreen, ForeColor = Color.White, Font = new Font("Segoe UI", 9.25f, FontStyle.Bold), Options = { UseBackColor = true, UseForeColor = true, UseFont = true } }
            };

            pnlBottom.Controls.Add(btnOnayla);
            // Spacer panel that keeps an 8-pixel gap between the two right-docked buttons.
            pnlBottom.Controls.Add(new Panel { Dock = DockStyle.Right, Width = 8 });
            pnlBottom.Controls.Add(btnVazgec);

            // Eşleştirme Grid Yapısı
            _dtMap = new DataTable();
            // SutunIndex is the 0-based column key read back on confirm, while SutunNo is only a
            // 1-based display label.
            _dtMap.Columns.Add("SutunIndex", typeof(int));
            _dtMap.Columns.Add("SutunNo", typeof(string));
            _dtMap.Columns.Add("DosyaBasligi", typeof(string));
            _dtMap.Columns.Add("OrnekVeri1", typeof(string));
            _dtMap.Columns.Add("OrnekVeri2", typeof(string));
            _dtMap.Columns.Add("HedefAlan", typeof(string));

            _gcMap = new GridControl { Dock = DockStyle.Fill, DataSource = _dtMap };
            _gvMap = new GridView(_gcMap);
            _gcMap.MainView = _gvMap;
            _gvMap.OptionsView.ShowGroupPanel = false;
            _gvMap.OptionsView.ColumnAutoWidth = true;
            _gvMap.RowHeight = 28;

            // Hedef Alan Seçim Listesini Hazırla
            DataTable dtTargets = new DataTable();
            dtTargets.Columns.Add("Key", typeof(string));
            dtTargets.Columns.Add("Title", typeof(string));
            // The empty key means "ignore this column". OnaylaVeKapat skips blank keys, so such
            // columns never enter the map.
            dtTargets.Rows.Add("", "⚪ (Yoksay / İçe Aktarma)");
            foreach (var h in _hedefAlanlar)
            {
                dtTargets.Rows.Add(h.FieldName, $"🟢 {h.DisplayName}");
            }

            RepositoryItemLookUpEdit repoLookUpTargets = new RepositoryItemLookUpEdit
            {
                DataSource = dtTargets,
                ValueMember = "Key",
                DisplayMember = "Title",
                NullText = "⚪ (Yoksay / İçe Aktarma)",
                ShowHeader = false
            };
            repoLookUpTargets.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Title", "VELRELOR Alanı"));
            _gcMap.RepositoryItems.Add(repoLookUpTargets);

            // Hidden but kept, because OnaylaVeKapat reads each row's column index from it.
            var colSutunIndex = _gvMap.Columns.AddField("SutunIndex"); colSutunIndex.Visible = false;
            var colSutunNo = _gvMap.Columns.AddField("SutunNo"); colSutunNo.Caption = "Sütun"; colSutunNo.Width = 65; colSutunNo.Visible = true; colSutunNo.OptionsColumn.AllowEdit = false;
            var colBaslik = _gvMap.Columns.AddField("DosyaBasligi"); colBaslik.Caption = "Dosyadaki Sütun Başlığı"; colBaslik.Width = 175; colBaslik.Visible = true; colBaslik.OptionsColumn.AllowEdit = false; colBaslik.AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            var colOrnek1 = _gvMap.Columns.AddField("OrnekVeri1"); colOrnek1.Caption = "Dosyadan 1. Örnek Satır"; colOrnek1.Width = 195; colOrnek1.Visible = true; colOrnek1.OptionsColumn.AllowEdit = false;
            var colOrnek2 = _gvMap.Columns.AddField("OrnekVeri2"); colOrnek2.Caption = "Dosyadan 2. Örnek Satır"; colOrnek2.Width = 195; colOrnek2.Visible = true; colOrnek2.OptionsColumn.AllowEdit = false;
            var colHedef = _gvMap.Columns.AddField("HedefAlan"); colHedef.Caption = "Eşleşen VELRELOR Alanı (Seçiniz)"; colHedef.Width = 235; colHedef.Visible = true; colHedef.ColumnEdit = repoLookUpTargets; colHedef.AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);

            // WinForms docks the last-added control first, so the top and bottom panels take their
            // edges before the Fill grid gets the remaining space.
            Controls.Add(_gcMap);
            Controls.Add(pnlTop);
            Controls.Add(pnlBottom);

            btnVazgec.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            btnOnayla.Click += (s, e) => OnaylaVeKapat();
        }

        /// <summary>
        /// Builds one row per column of the widest raw row. With a header at index 2, the header
        /// comes from row 2 and the samples from rows 3 and 4. With no header, the samples come
        /// from rows 0 and 1 and the header becomes "Sütun n".
        /// </summary>
        private void TabloyuDoldur()
        {
            _dtMap.Clear();
            // Also needed because Max throws on an empty sequence.
            if (_sonuc.HamSatirlar.Count == 0) return;

            int maxSutunSayisi = _sonuc.HamSatirlar.Max(r => r.Count);
            int bIdx = _sonuc.AlgilananBaslikSatiri;
            int o1Idx = bIdx >= 0 ? bIdx + 1 : 0;
            int o2Idx = o1Idx + 1;

            for (int i = 0; i < maxSutunSayisi; i++)
            {
                // Rows shorter than the widest one fall back to a generated name or an empty
                // sample instead of indexing out of range.
                string baslik = (bIdx >= 0 && bIdx < _sonuc.HamSatirlar.Count && i < _sonuc.HamSatirlar[bIdx].Count) ? _sonuc.HamSatirlar[bIdx][i] : $"Sütun {i + 1}";
                string ornek1 = (o1Idx < _sonuc.HamSatirlar.Count && i < _sonuc.HamSatirlar[o1Idx].Count) ? _sonuc.HamSatirlar[o1Idx][i] : "";
                string ornek2 = (o2Idx < _sonuc.HamSatirlar.Count && i < _sonuc.HamSatirlar[o2Idx].Count) ? _sonuc.HamSatirlar[o2Idx][i] : "";
                // The default KeyValuePair has a null Key, so a column no field maps to gets "".
                // If several fields point at the same column, only the first one found is shown.
                string hedef = _sonuc.AlanSutunHaritasi.FirstOrDefault(kv => kv.Value == i).Key ?? "";

                _dtMap.Rows.Add(i, $"Sütun {i + 1}", baslik, ornek1, ornek2, hedef);
            }
        }

        private void OnaylaVeKapat()
        {
            // Commits a lookup edit still open in the grid into _dtMap, so the loop below sees the
            // user's last choice.
            _gvMap.CloseEditor();
            _gvMap.UpdateCurrentRow();

            // Keys are case-insensitive. If two rows pick the same field, the later column
            // overwrites the earlier one.
            Dictionary<string, int> yeniHarita = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow r in _dtMap.Rows)
            {
                int idx = Convert.ToInt32(r["SutunIndex"]);
                // DBNull from an untouched cell turns into "", which is then skipped.
                string hedef = r["HedefAlan"]?.ToString() ?? "";
                if (!string.IsNullOrWhiteSpace(hedef)) yeniHarita[hedef] = idx;
            }

            // Only the first target with IsRequired set is checked. With none required, any
            // mapping, even an empty one, is accepted.
            HedefAlanTanimi zorunluAlan = _hedefAlanlar.FirstOrDefault(h => h.IsRequired);
            if (zorunluAlan != null && !yeniHarita.ContainsKey(zorunluAlan.FieldName))
            {
                XtraMessageBox.Show($"Lütfen zorunlu olan '{zorunluAlan.DisplayName}' alanının dosyadaki hangi sütuna karşılık geldiğini seçiniz.", "Zorunlu Alan Eşleşmedi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Leaves the dialog open and AlanSutunHaritasi unchanged, so the user can correct
                // the choice.
                return;
            }

            // The map is replaced only after validation passes, so cancelling or failing leaves
            // the caller's original mapping in place.
            _sonuc.AlanSutunHaritasi = yeniHarita;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
