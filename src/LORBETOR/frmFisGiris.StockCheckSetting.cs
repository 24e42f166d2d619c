/*
 * Keeps a per-user on/off setting under the current user's registry key. The getter reads it with
 * a fallback to an older value name, and the setter always writes the newer name.
 */
using System;
using Microsoft.Win32;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmFisGiris : XtraForm
    {
        private static bool GetStokKontroluAyari()
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR"))
                {
                    if (rk != null)
                    {
                        object val = rk.GetValue("FisStokKontrolu");
                        if (val != null) return Convert.ToBoolean(val);
                        // Checked only when the newer value is absent, so once the setter has run
                        // this older value is ignored.
                        object oldVal = rk.GetValue("MiktarKontroluYap");
                        if (oldVal != null) return Convert.ToBoolean(oldVal);
                    }
                }
            }
            catch { }
            // Also reached when the key or both values are missing, or when opening or converting
            // throws.
            return true;
        }

        private static void SetStokKontroluAyari(bool secili)
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR"))
                {
                    // Stored as DWord 1 or 0, which Convert.ToBoolean reads back as true or false.
                    if (rk != null) rk.SetValue("FisStokKontrolu", secili ? 1 : 0, RegistryValueKind.DWord);
                }
            }
            catch { }
        }
    }
}
