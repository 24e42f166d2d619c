/*
 * Holds two plain data types: an immutable definition with three strings and a mobile flag, and a
 * mutable model with a flag, a role name and two string sets.
 */
using System;
using System.Collections.Generic;

namespace LORBETOR._4
{
    public sealed class YetkiTanimi
    {
        public string Anahtar { get; }
        public string Baslik { get; }
        public string Grup { get; }
        public bool MobilMi { get; }

        /// <summary>
        /// Stores each argument as given; mobilMi is false when omitted.
        /// </summary>
        public YetkiTanimi(string anahtar, string baslik, string grup, bool mobilMi = false)
        {
            Anahtar = anahtar;
            Baslik = baslik;
            Grup = grup;
            MobilMi = mobilMi;
        }
    }

    public sealed class YetkiDetayModel
    {
        public bool TumYetkiler { get; set; }
        public string RolAdi { get; set; } = "Özel Yetkili";
        /// <summary>
        /// The ordinal ignore-case comparer makes "Abc" and "abc" one entry, so adding a key that
        /// differs only by case does nothing.
        /// </summary>
        public HashSet<string> Ofis { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Mobil { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    }
}
