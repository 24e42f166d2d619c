/*
 * Builds a panel with a simple border and a caller-chosen background color that fills its parent,
 * and puts one label inside it that can show HTML text. The label is returned through the out
 * parameter so callers can set its text later. It has a fixed 8.5 pt font, does not wrap, is
 * vertically centered and uses the given horizontal alignment, which defaults to near.
 */
using System.Data.SqlClient;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.Utils.Menu;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using KryptonManager = Krypton.Toolkit.KryptonManager;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Renkli standart bilgi paneli oluşturur.
        /// </summary>
        internal static PanelControl AltOzetPanelOlustur(Color backColor, out LabelControl lbl, HorzAlignment hAlign = HorzAlignment.Near)
        {
            PanelControl pnl = new PanelControl
            {
                Dock = DockStyle.Fill,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                Margin = new Padding(3, 1, 3, 1),
                Appearance = { BackColor = backColor, Options = { UseBackColor = true } }
            };

            // With AutoSizeMode set to None and Dock set to Fill, the label takes the panel's size
            // rather than growing to fit its text.
            LabelControl l = new LabelControl
            {
                AllowHtmlString = true,
                ShowToolTips = false,
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None,
                Dock = DockStyle.Fill,
                Padding = new Padding(8, 4, 8, 4)
            };

            lbl = l;
            lbl.Appearance.Font = new Font("Segoe UI", 8.5f);
            lbl.Appearance.Options.UseFont = true;
            // UseTextOptions must be true, otherwise the wrap and alignment settings below are
            // ignored by the appearance.
            lbl.Appearance.Options.UseTextOptions = true;
            lbl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lbl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lbl.Appearance.TextOptions.HAlignment = hAlign;

            pnl.Controls.Add(lbl);
            return pnl;
        }
    }
}
