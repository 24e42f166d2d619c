/*
 * Declares the view-mode enum used by this partial form class.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
namespace LORBETOR._4
{
    public partial class frmDepoYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Tablo shares DepolarListesi's value, zero.
        /// </summary>
        public enum DepoGorunumModu { DepolarListesi, DepoIcerigi, DepoEkstresi, Tablo = DepolarListesi }
    }
}
