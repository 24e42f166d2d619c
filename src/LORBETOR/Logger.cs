/*
 * Writes audit log entries through the sp_SistemeLogYaz stored procedure on a background task. The
 * caller does not wait, and any error is discarded.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static class Logger
    {
        public static void Kaydet(string islemTipi, string ekran, string aciklama)
        {
            // The session user ID is read before Task.Run, so the entry records the user at the
            // time of the call, not when the task runs.
            int aktifId = KullaniciSession.ID;
            Task.Run(() =>
            {
                try
                {
                    // Each entry opens its own connection, separate from the caller's, and the
                    // using block closes it.
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        SqlCommand cmd = new SqlCommand("sp_SistemeLogYaz", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@KullaniciID", aktifId);
                        cmd.Parameters.AddWithValue("@IslemTipi", islemTipi);
                        cmd.Parameters.AddWithValue("@Ekran", ekran);
                        cmd.Parameters.AddWithValue("@Aciklama", aciklama);
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                catch { }
            });
        }
    }
}
