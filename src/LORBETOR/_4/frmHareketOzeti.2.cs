using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using System.Data.SqlClient;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public partial class frmHareketOzeti : DevExpress.XtraEditors.XtraForm
    {
    }
}
