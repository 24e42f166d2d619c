/*
 * Maps SQLite's loosely typed values onto fixed .NET types for the reader and adapter.
 * InferColumnType chooses a column type from its declared type text, then fixed column-name sets,
 * then SQLite's reported field type. TypeForAllRows revises that choice once all rows of a result
 * are buffered. The To* methods and CoerceValue convert single values: NULL becomes false,
 * DateTime.MinValue, 0 or DBNull, and date text is handed to
 * SqliteSchemaInitializer.TryParseFlexibleDate.
 */
using System.Collections.Generic;
using LORBETOR._4;

namespace System.Data.SqlClient;

/// <summary>
/// SQLite'dan gelen değerleri hedef .NET tipine güvenli biçimde dönüştürür.
/// 
/// SQLite'da BIT yok, TINYINT 0/1 olarak gelir; DATETIME yok, text olarak gelir.
/// Bu sınıf o boşlukları dolduruyor.
/// </summary>
internal static class SqlTypeCoercer
{
    /// <summary>
    /// Names match after trimming, ignoring case. The bool test runs first, so an INT column named
    /// "aktifmi" becomes bool.
    /// </summary>
    private static readonly HashSet<string> BoolColumnNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "AktifMi", "IsActive", "VarsayilanMi", "KirmiziListe", "KritikMi",
        "SslKullan", "Sec", "Secim"
    };

    /// <summary>
    /// Display aliases with spaces are listed here too, because names are compared exactly, not by
    /// keywords.
    /// </summary>
    private static readonly HashSet<string> DateColumnNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "Tarih", "KayitTarihi", "Kayıt Tarihi", "Son İşlem T.", "SonIslemTarihi",
        "VadeTarihi", "Vade Tarihi", "GirisTarihi", "Giriş Tarihi", "DuzenlemeTarihi",
        "Tanzim Tarihi", "IslemTarihi", "İşlem Tarihi", "İşlem Zamanı",
        "Tahsile Veriliş Tarihi", "Ciro Tarihi", "TaahhutTarihi", "GizlemeTarihi",
        "EBelgeTarihi", "SonAlisTarihi", "Son Alış Tarihi", "HatirlatmaTarihi"
    };

    /// <summary>
    /// A name here makes the column decimal even when SQLite reports an integer.
    /// </summary>
    private static readonly HashSet<string> DecimalColumnNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "Tutar", "Borc", "Borç", "Alacak", "KalanBakiye", "Kalan Bakiye",
        "Güncel Bakiye", "GuncelBakiye", "Bakiye", "Limiti", "BorcLimiti",
        "Miktar", "Adet", "BirimFiyat", "B.Fiyat", "Birim Fiyat",
        "KdvOrani", "KDV %", "KdvTutari", "KDV Tutarı", "NetTutar", "Net Tutar",
        "Toplam Tutar", "ToplamTutar", "AraToplam", "Ara Toplam", "ToplamKdv",
        "GenelToplam", "Genel Toplam", "IskontoOrani", "İsk %", "IskontoTutar",
        "İskonto", "AlisFiyati", "Alış Fiyatı", "SatisFiyati", "Satış Fiyatı",
        "KritikStok", "Kritik Sınır", "MevcutStok", "Mevcut Stok",
        "SiparisMiktar", "TeslimMiktar", "KalanMiktar", "KalanTeslimMiktar",
        "TeslimTutar", "AlinacakTutar", "HatirlatmaTutari", "Gelir", "Gider",
        "Toplam", "ToplamGiris", "ToplamCikis", "Son30GSatis", "NetAcik",
        "OnerilenSiparis", "TahminiTutar"
    };

    /// <summary>
    /// Names ending in "ID" already become int through the suffix test, so this set matters mainly
    /// for others such as "Port" or "KayitSayisi".
    /// </summary>
    private static readonly HashSet<string> IntColumnNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "AyarID", "KullaniciID", "CariID", "CiroCariID", "HareketID",
        "HatirlatmaID", "LogID", "SablonID", "DepoID", "StokID",
        "FisID", "KalemID", "FisKalemID", "CariHareketID", "TeslimatID",
        "CekID", "SenetID", "Port", "SıraNo", "SiraNo", "Kalan Gün",
        "Gecikme (Gün)", "CariSayi", "FisSayi", "VadeSayi", "DepoSayi",
        "KayitSayisi", "IslemSayisi"
    };

    /// <summary>
    /// The checks run in a fixed order (bool, date, decimal, int, string), and the first hit wins.
    /// Declared types are matched by substring: "DATETIME" contains "TIME" and gives DateTime, and
    /// "BIGINT" gives long.
    /// </summary>
    public static Type InferColumnType(string colName, string declaredType, Type sqliteFieldType)
    {
        string upper = (declaredType ?? string.Empty).Trim().ToUpperInvariant();
        var trimmedName = (colName ?? string.Empty).Trim();

        if (upper.Contains("BIT") || upper.Contains("BOOL") || BoolColumnNames.Contains(trimmedName))
            return typeof(bool);
        if (upper.Contains("DATE") || upper.Contains("TIME") || DateColumnNames.Contains(trimmedName))
            return typeof(DateTime);
        if (upper.Contains("DEC") || upper.Contains("NUM") || upper.Contains("MONEY")
            || upper.Contains("REAL") || upper.Contains("FLOAT") || upper.Contains("DOUBLE")
            || DecimalColumnNames.Contains(trimmedName))
            return typeof(decimal);
        if (upper.Contains("INT") || IntColumnNames.Contains(trimmedName)
            || trimmedName.EndsWith("ID", StringComparison.OrdinalIgnoreCase))
        {
            // BIGINT is the only way to get long. A match by name or by the ID suffix gives int.
            if (upper.Contains("BIGINT")) return typeof(long);
            return typeof(int);
        }
        if (upper.Contains("CHAR") || upper.Contains("TEXT") || upper.Contains("CLOB"))
            return typeof(string);

        // With nothing else matched, SQLite REAL becomes decimal, INTEGER becomes int and object
        // becomes string.
        if (sqliteFieldType == typeof(double) || sqliteFieldType == typeof(float))
            return typeof(decimal);
        if (sqliteFieldType == typeof(long))
            return typeof(int);
        if (sqliteFieldType == typeof(object))
            return typeof(string);

        // Any other type, such as byte[], is returned as it is.
        return sqliteFieldType;
    }

    /// <summary>
    /// The type of a column over all the rows of a result, for a DataTable. A column without a
    /// declared type is typed from its first row: one whose first value is NULL (byte[]) takes
    /// the type of its first value, and an int column whose rows hold fractions becomes decimal.
    /// </summary>
    public static Type TypeForAllRows(string colName, Type firstRowType, List<object[]> rows, int ordinal)
    {
        if (firstRowType == typeof(byte[]))
        {
            // The type is inferred from the first non-NULL, non-blob value's runtime type with no
            // declared type. Example: NULL first, then long 5, gives int.
            var ilk = rows.Find(r => r[ordinal] != DBNull.Value && !(r[ordinal] is byte[]));
            if (ilk != null) firstRowType = InferColumnType(colName, string.Empty, ilk[ordinal].GetType());
        }
        // Example: an int column holding decimal 2.5 in any row becomes decimal.
        if (firstRowType == typeof(int) && rows.Exists(r => r[ordinal] is decimal || r[ordinal] is double))
            return typeof(decimal);
        return firstRowType;
    }

    /// <summary>Scalar ExecuteScalar sonucunu normalize eder (long → int, double → decimal).</summary>
    public static object? NormalizeScalarValue(object? val)
    {
        if (val == null || val == DBNull.Value) return val;

        // Longs within int range become int, so 42L gives 42. Larger values stay long.
        if (val is long l && l >= int.MinValue && l <= int.MaxValue)
            return (int)l;

        // Example: 0.123456 becomes 0.1235m.
        if (val is double d)
            return Math.Round((decimal)d, 4);

        return val;
    }

    public static bool ToBoolean(object? v)
    {
        // Text is trimmed, so " TRUE " gives true. Text other than 1/0/true/false/empty goes to
        // Convert.ToBoolean, which throws FormatException for values like "yes".
        if (v == null || v == DBNull.Value) return false;
        if (v is bool b) return b;
        if (v is long l) return l != 0;
        if (v is int i) return i != 0;
        string s = v.ToString()?.Trim() ?? "";
        if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase))  return true;
        if (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Length == 0) return false;
        return Convert.ToBoolean(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static DateTime ToDateTime(object? v)
    {
        if (v == null || v == DBNull.Value) return DateTime.MinValue;
        if (v is DateTime dt) return dt;
        // If the flexible parse fails, Convert.ToDateTime throws on unreadable text.
        if (SqliteSchemaInitializer.TryParseFlexibleDate(v, out var parsed))
            return parsed;
        return Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Null, DBNull and unparsable text give 0. Floating values are rounded to 4 decimal places.
    /// Text is parsed with the invariant culture first without thousands separators, then with the
    /// tr-TR culture, so "1,5" is read as 1.5. The invariant culture with NumberStyles.Any is tried
    /// last.
    /// </summary>
    public static decimal ToDecimal(object? v)
    {
        if (v == null || v == DBNull.Value) return 0m;
        if (v is decimal dec) return dec;
        if (v is double d) return Math.Round((decimal)d, 4);
        if (v is float f) return Math.Round((decimal)f, 4);
        if (v is long l) return (decimal)l;
        if (v is int i) return (decimal)i;
        string s = v.ToString()?.Trim() ?? "";
        // "1.234,5" fails here because of the comma, and tr-TR then reads it as 1234.5. "1,234.5"
        // fails both times and only the last, grouped invariant parse accepts it.
        if (decimal.TryParse(s, System.Globalization.NumberStyles.Any & ~System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out var inv))
            return inv;
        if (decimal.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("tr-TR"), out var tr))
            return tr;
        if (decimal.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var invGrouped))
            return invGrouped;
        return 0m;
    }

    public static object CoerceValue(object raw, Type targetType)
    {
        // Unlike the To* methods, NULL stays DBNull here.
        if (raw == null || raw == DBNull.Value)
            return DBNull.Value;

        // A value that already has the target type is returned unchanged.
        if (targetType.IsInstanceOfType(raw))
            return raw;

        try
        {
            if (targetType == typeof(bool))    return ToBoolean(raw);
            if (targetType == typeof(DateTime))
            {
                if (SqliteSchemaInitializer.TryParseFlexibleDate(raw, out var dt))
                    return dt;
                // Unparsable dates become DBNull here, while ToDateTime throws for them.
                return DBNull.Value;
            }
            if (targetType == typeof(decimal))  return ToDecimal(raw);
            if (targetType == typeof(int))
            {
                // SQLite integers arrive as long and are narrowed by a cast.
                if (raw is long l) return (int)l;
                // A column without a declared type is typed from its first row, so a later row can
                // hold a fraction; it comes back as decimal, as SQL Server's decimal keeps it.
                if (raw is double d) return d == Math.Floor(d) ? (object)(int)d : ToDecimal(d);
                // Text such as "12" is parsed with the invariant culture.
                return Convert.ToInt32(raw, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (targetType == typeof(long))    return Convert.ToInt64(raw, System.Globalization.CultureInfo.InvariantCulture);
            if (targetType == typeof(double))  return Convert.ToDouble(raw, System.Globalization.CultureInfo.InvariantCulture);
            if (targetType == typeof(string))  return raw.ToString() ?? string.Empty;
            return Convert.ChangeType(raw, targetType, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
            // Any conversion exception returns the raw value, so the caller can get another type
            // than it asked for: "abc" meant for an int column stays a string.
            return raw;
        }
    }
}
