/*
 * Opens the voucher behind the focused report row from a context-menu click, and releases the
 * form's components on disposal. The handler takes a voucher number from whichever of two column
 * names exists and an ID from GetFisIdFromFocusedRow. It then looks the voucher up in dbo.Fisler,
 * by ID when the ID is positive and otherwise by number. Count vouchers open in a read-only count
 * form and transfer vouchers in the transfer form. Any other type, a miss or a database error
 * falls through to loading the number into a voucher-entry form.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraBars;
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        private void BtnCtxFiseGit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int row = gvRaporlar.FocusedRowHandle;
            // A negative handle means no data row is focused, so there is nothing to open.
            if (row < 0) return;

            string fisNo = "";
            if (gvRaporlar.Columns["Fiş No"] != null)
                fisNo = gvRaporlar.GetRowCellValue(row, "Fiş No")?.ToString() ?? "";
            else if (gvRaporlar.Columns["FisNo"] != null)
                fisNo = gvRaporlar.GetRowCellValue(row, "FisNo")?.ToString() ?? "";

            int focusedFisID = GetFisIdFromFocusedRow();

            // At least one key is required: a number other than empty or "-", or a positive ID.
            if ((string.IsNullOrEmpty(fisNo) || fisNo == "-") && focusedFisID <= 0)
                return;

            try
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    string q = focusedFisID > 0
                        ? "SELECT TOP 1 FisID, FisNo, FisTuru FROM dbo.Fisler WHERE FisID = @fid"
                        : "SELECT TOP 1 FisID, FisNo, FisTuru FROM dbo.Fisler WHERE FisNo = @fno";

                    using (SqlCommand cmd = new SqlCommand(q, con))
                    {
                        // Both parameters are added whichever query was chosen; the SQL uses only
                        // the one it names.
                        cmd.Parameters.AddWithValue("@fid", focusedFisID);
                        cmd.Parameters.AddWithValue("@fno", fisNo ?? "");
                        using (SqlDataReader r = cmd.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                int fisID = Convert.ToInt32(r["FisID"]);
                                // When the row had no usable number, it is taken from the database
                                // so the later fall-through can still load the voucher by number.
                                if (string.IsNullOrEmpty(fisNo) || fisNo == "-")
                                    fisNo = r["FisNo"]?.ToString() ?? "";
                                string fisTuru = r["FisTuru"]?.ToString() ?? "";

                                // The type is matched as a case-insensitive substring, and the
                                // count check comes first, so a type containing both words opens
                                // the count form.
                                if (fisTuru.IndexOf("Sayım", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    using (frmDepoSayimFisi frmSayim = new frmDepoSayimFisi(0, fisID))
                                    {
                                        frmSayim.MakeReadOnly();
                                        frmSayim.ShowDialog(this);
                                        // Returning inside the using block disposes the dialog
                                        // once it closes and skips the voucher-entry path.
                                        return;
                                    }
                                }
                                if (fisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    using (frmDepoTransfer frmTrf = new frmDepoTransfer(0, fisID, 0, 0, 0))
                                    {
                                        frmTrf.ShowDialog(this);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                /* seçilen türe göre fall-through */
            }

            // This point is reached after a lookup miss, a non-count, non-transfer type or a
            // swallowed exception, and loading here still needs a number.
            if (string.IsNullOrEmpty(fisNo) || fisNo == "-") return;

            Form mdiParent = this.MdiParent;
            // Nothing further happens unless this form is hosted in an AnaForm.
            if (mdiParent is AnaForm anaForm)
            {
                // Only a voucher-entry form under the same MDI parent is reused.
                var secilenFisForm = Application.OpenForms.OfType<frmFisGiris>()
                    .FirstOrDefault(x => x.MdiParent == anaForm);

                if (secilenFisForm != null)
                {
                    // Confirmation is asked only when the open form already holds data; answering
                    // No just brings that form forward.
                    if (!secilenFisForm.IsFisBosMu())
                    {
                        DialogResult cevap = XtraMessageBox.Show("Mevcut açık bir fişiniz var. Üzerinde çalıştığınız fiş kapatılıp yeni fiş yüklensin mi?\n(Kaydedilmemiş değişiklikler kaybolabilir!)", "Fiş Açık", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (cevap == DialogResult.No) { secilenFisForm.Activate(); return; }
                    }

                    secilenFisForm.FisNoIleYukle(fisNo);
                    secilenFisForm.Activate();
                }
                else
                {
                    // Without a reusable form, a new one is shown modally and read-only.
                    frmFisGiris yeniFrm = new frmFisGiris("Satış Fatura", 0, 0);
                    yeniFrm.FisNoIleYukle(fisNo);
                    yeniFrm.MakeReadOnly();
                    yeniFrm.ShowDialog(this);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only for an explicit dispose, and only when it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
