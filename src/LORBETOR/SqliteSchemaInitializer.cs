using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LORBETOR._4
{
    /// <summary>
    /// Static holder for the database location, the one-time init state and the SQL function
    /// registrations; nothing is instantiated, so the lock and flag below are shared by the whole
    /// process.
    /// </summary>
    public static class SqliteSchemaInitializer
    {
        /// <summary>
        /// Machine-wide data folder (CommonApplicationData) plus a fixed subfolder;
        /// GetDefaultConnectionString and EnsureDatabaseInitialized both create it on demand, so
        /// callers never need to prepare it.
        /// </summary>
        public static readonly string DataDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "VELRELOR_DENEME");

        /// <summary>
        /// Single database file that the connection string points at; EnsureDatabaseInitialized
        /// also checks that it exists before trusting an earlier successful init.
        /// </summary>
        public static readonly string DatabaseFilePath = Path.Combine(DataDirectory, "velrelor_deneme.db");

        /// <summary>
        /// Serialises EnsureDatabaseInitialized and ResetInitializationFlag so two threads cannot
        /// run the schema, migration and seed script at the same time.
        /// </summary>
        private static readonly object _initLock = new object();
        /// <summary>
        /// Set to true only at the end of a complete EnsureDatabaseInitialized run; if any step
        /// before that throws, it stays false and the next call retries the whole sequence.
        /// </summary>
        private static bool _initialized = false;

        // Türkçe harflerin (I,i,ı,İ,Ö,ö,Ş,ş,Ü,ü,Ç,ç,Ğ,ğ) karşılaştırma ve büyük/küçük harf dönüşümlerinde kullanılan kültür.
        private static readonly CultureInfo TrCulture = CultureInfo.GetCultureInfo("tr-TR");

        /// <summary>
        /// Builds the connection string for the shared file, creating the folder first because
        /// SQLite can create a missing database file but cannot open one whose parent directory
        /// does not exist.
        /// </summary>
        public static string GetDefaultConnectionString()
        {
            if (!Directory.Exists(DataDirectory))
            {
                Directory.CreateDirectory(DataDirectory);
            }
            // Pooling=True lets Microsoft.Data.Sqlite reuse physical connections between opens
            // that use this same string.
            return $"Data Source={DatabaseFilePath};Pooling=True";
        }

        // ---------------------------------------------------------------------------------
        // TÜM MEVCUT SQL ÖZEL KELİME/OPERATÖR/FONKSİYONLARI SQLITE'DAKİ KARŞILIKLARINA EŞLEMEK
        // ---------------------------------------------------------------------------------
        public static void RegisterCustomFunctions(SqliteConnection conn)
        {
            // 1. TR_NOCASE COLLATION (both sides upper-cased the Turkish way: Mono's IgnoreCase does not match i with İ)
            conn.CreateCollation("TR_NOCASE", (x, y) => string.Compare(x.ToUpper(TrCulture), y.ToUpper(TrCulture), TrCulture, CompareOptions.None));
            
            // Türkçe özel collation: TSQL (MSSQL) 'Turkish_CI_AS' (Türkçe, Büyük/Küçük Duyarsız) için karşılık
            conn.CreateCollation("Turkish_CI_AS", (x, y) => string.Compare(x.ToUpper(TrCulture), y.ToUpper(TrCulture), TrCulture, CompareOptions.None));

            // 2. UPPER ve LOWER (TÜRKÇE KÜLTÜRLÜ)
            conn.CreateFunction("UPPER", (string s) => s?.ToUpper(TrCulture));
            // Together with UPPER above, this replaces SQLite's ASCII-only upper/lower with
            // Turkish casing: UPPER('i') gives 'İ', UPPER('ı') gives 'I' and LOWER('I') gives 'ı';
            // a NULL argument returns NULL.
            conn.CreateFunction("LOWER", (string s) => s?.ToLower(TrCulture));

            // 3. LIKE
            // pattern, SQL Server handled style: [ %, _, [, ], ^ ] characters.
            conn.CreateFunction("like", (string pattern, string value) =>
            {
                // SQLite evaluates X LIKE Y as like(Y, X), so the pattern arrives first, and
                // defining like here replaces the built-in matcher for LIKE on this connection; a
                // NULL on either side returns false (0) instead of SQL NULL.
                if (pattern == null || value == null) return false;
                // Value goes first in the helper, the reverse of the SQL argument order; with no
                // escape character, every '%', '_' and '[' in the pattern keeps its wildcard
                // meaning.
                return TSqlLikeMatch(value, pattern, null);
            });
            // Three-argument form is what SQLite calls for X LIKE Y ESCAPE Z.
            conn.CreateFunction("like", (string pattern, string value, string escape) =>
            {
                if (pattern == null || value == null) return false;
                // Only the first character of the escape text is used, so ESCAPE '!!' behaves like
                // ESCAPE '!'; an empty or NULL escape makes this identical to the two-argument
                // form.
                char? escChar = string.IsNullOrEmpty(escape) ? (char?)null : escape[0];
                return TSqlLikeMatch(value, pattern, escChar);
            });

            // 4. DATEONLY ve Zaman Fonksiyonları
            conn.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            // Like GETDATE above, returns local time as text in the same yyyy-MM-dd HH:mm:ss shape
            // that the datetime('now', 'localtime') column defaults write, so text comparisons
            // with stored values order correctly; fractional seconds are dropped, so SYSDATETIME
            // gives no extra precision here.
            conn.CreateFunction("SYSDATETIME", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            // Truncates a parsable date to midnight but keeps the full timestamp shape, so the
            // result still compares as text against stored DATETIME values; SQL NULL stays NULL
            // and text TryParseFlexibleDate rejects is returned unchanged.
            conn.CreateFunction("DATEONLY", (object val) =>
            {
                if (val == null || val == DBNull.Value) return null;
                if (TryParseFlexibleDate(val, out var dt))
                {
                    // In a custom DateTime format '0' is not a specifier, so the zeros are copied
                    // literally, and ':' under the invariant culture is a plain colon.
                    return dt.Date.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
                }
                return val.ToString();
            });

            // DATEADD_FN (T-SQL DATEADD eşleniği)
            conn.CreateFunction("DATEADD_FN", (string unit, double amount, object dateVal) =>
            {
                // Arguments follow T-SQL order (unit, amount, date); a NULL date returns NULL and
                // an unparsable date is echoed back as text instead of failing the query.
                if (dateVal == null || dateVal == DBNull.Value) return null;
                if (!TryParseFlexibleDate(dateVal, out var dt))
                    return dateVal.ToString();

                // A NULL unit means days; names are matched after trimming and lower-casing, so '
                // Month ' works.
                string u = (unit ?? "day").Trim().ToLowerInvariant();
                // The rounded amount is used only for years, quarters and months, which need whole
                // numbers; Math.Round sends halves to the even neighbour, so 2.5 months adds 2 and
                // 3.5 adds 4, while weeks and smaller units keep the fraction.
                int intAmount = (int)Math.Round(amount);
                DateTime result;
                switch (u)
                {
                    case "year": case "yyyy": case "yy":
                        result = dt.AddYears(intAmount);
                        break;
                    case "qq": case "quarter": case "q":
                        // A quarter is three calendar months, so amount 2 adds 6 months; AddMonths
                        // clamps to the target month's last day, so day 31 moved into a 30-day
                        // month lands on day 30.
                        result = dt.AddMonths(intAmount * 3);
                        break;
                    case "mm": case "month": case "m":
                        result = dt.AddMonths(intAmount);
                        break;
                    case "week": case "wk": case "ww":
                        // Fractional weeks stay fractional: 1.5 weeks adds 10.5 days, that is 10
                        // days and 12 hours.
                        result = dt.AddDays(amount * 7);
                        break;
                    case "dayofyear": case "dy": case "dd": case "day": case "d": case "y":
                        // 'dy' and 'y' are T-SQL's day-of-year abbreviations and, as in T-SQL, add
                        // days; 0.25 here adds 6 hours.
                        result = dt.AddDays(amount); // Added days support for decimals too
                        break;
                    case "hour": case "hh":
                        result = dt.AddHours(amount);
                        break;
                    case "minute": case "mi": case "n":
                        result = dt.AddMinutes(amount);
                        break;
                    case "second": case "ss": case "s":
                        result = dt.AddSeconds(amount);
                        break;
                    case "millisecond": case "ms":
                        result = dt.AddMilliseconds(amount);
                        break;
                    // Any unit name not listed above, including a misspelt one, adds days instead
                    // of raising an error.
                    default:
                        result = dt.AddDays(amount);
                        break;
                }
                // Reformatting to seconds precision means milliseconds added with 'ms' only show
                // when they carry into a whole second: adding 1500 ms moves the value by one
                // second here.
                return result.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            });

            // DATEDIFF_FN (T-SQL DATEDIFF eşleniği)
            conn.CreateFunction("DATEDIFF_FN", (string unit, object startVal, object endVal) =>
            {
                // Either date NULL gives SQL NULL; if either cannot be parsed the result is 0
                // rather than an error.
                if (startVal == null || startVal == DBNull.Value || endVal == null || endVal == DBNull.Value) return (int?)null;
                if (!TryParseFlexibleDate(startVal, out var d1) || !TryParseFlexibleDate(endVal, out var d2))
                    return 0;

                // Same unit normalisation as DATEADD_FN; 'dy' and 'y' are not listed here and
                // reach the default branch, which also counts days.
                string u = (unit ?? "day").Trim().ToLowerInvariant();
                int diff;
                switch (u)
                {
                    case "year": case "yyyy": case "yy":
                        // Counts year-number boundaries, not elapsed years: month 12 of one year
                        // to month 1 of the next gives 1.
                        diff = d2.Year - d1.Year;
                        break;
                    case "qq": case "quarter": case "q":
                        // Quarter index is (Month - 1) / 3, so months 1–3 are 0 and 4–6 are 1;
                        // from month 3 to month 4 of the same year gives 0 * 4 + (1 - 0) = 1 even
                        // though one month passed.
                        diff = (d2.Year - d1.Year) * 4 + ((d2.Month - 1) / 3 - (d1.Month - 1) / 3);
                        break;
                    case "mm": case "month": case "m":
                        // Day of month is ignored: from month 11 to month 2 of the next year gives
                        // 1 * 12 + (2 - 11) = 3.
                        diff = (d2.Year - d1.Year) * 12 + (d2.Month - d1.Month);
                        break;
                    case "week": case "wk": case "ww":
                        // Whole weeks of the date-only difference, truncated toward zero by the
                        // cast: 13 days gives 1 and -13 days gives -1.
                        diff = (int)((d2.Date - d1.Date).TotalDays / 7.0);
                        break;
                    case "day": case "dd": case "d":
                        // Time of day is dropped before subtracting, so 23:59 to 00:01 on the next
                        // day counts as 1 day.
                        diff = (d2.Date - d1.Date).Days;
                        break;
                    case "hour": case "hh":
                        // Hours, minutes and seconds use elapsed time truncated toward zero: 90
                        // minutes gives 1 hour, -90 minutes gives -1.
                        diff = (int)(d2 - d1).TotalHours;
                        break;
                    case "minute": case "mi": case "n":
                        diff = (int)(d2 - d1).TotalMinutes;
                        break;
                    case "second": case "ss": case "s":
                        diff = (int)(d2 - d1).TotalSeconds;
                        break;
                    default:
                        diff = (d2.Date - d1.Date).Days;
                        break;
                }
                // End earlier than start gives a negative count in every branch above.
                return diff;
            });

            // 6. ISNULL / COALESCE
            conn.CreateFunction("ISNULL", (object val, object defVal) => (val == null || val == DBNull.Value) ? defVal : val);
            // Like ISNULL above, returns the first argument unless it is NULL or DBNull;
            // registered with two parameters, so this replaces SQLite's coalesce only for
            // two-argument calls.
            conn.CreateFunction("COALESCE", (object v1, object v2) => (v1 == null || v1 == DBNull.Value) ? v2 : v1);

            // 7. NEWID
            conn.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant());

            // 8. STRING / LABELS
            // LEN: T-SQL LEN sondaki boşlukları saymaz.
            conn.CreateFunction("LEN", (string s) => s == null ? (int?)null : s.TrimEnd(' ').Length);
            // DATALENGTH: T-SQL veri baytlarını döner (Unicode nvarchar için her karakter 2 bayt)
            conn.CreateFunction("DATALENGTH", (string s) => s == null ? (int?)null : s.Length * 2);
            // A length of zero or less gives an empty string; a length beyond the text returns all
            // of it, so LEFT('abc', 5) is 'abc'.
            conn.CreateFunction("LEFT", (string s, int len) =>
            {
                if (s == null) return null;
                if (len <= 0) return string.Empty;
                return len >= s.Length ? s : s.Substring(0, len);
            });
            // Takes the last len characters: RIGHT('abcdef', 2) starts at 6 - 2 = 4 and returns
            // 'ef'.
            conn.CreateFunction("RIGHT", (string s, int len) =>
            {
                if (s == null) return null;
                if (len <= 0) return string.Empty;
                return len >= s.Length ? s : s.Substring(s.Length - len, len);
            });
            
            // T-SQL-style 1-based start, with out-of-range values clipped instead of throwing as
            // String.Substring would.
            conn.CreateFunction("SUBSTRING", (string s, int start, int length) =>
            {
                if (s == null) return null;
                if (length <= 0) return string.Empty;
                // T-SQL is 1-based, 0-based conversion
                int idx = start - 1;
                if (idx < 0)
                {
                    // A start before position 1 eats into the length: start 0, length 3 gives idx
                    // -1, so length becomes 2 and the first two characters come back; start -2,
                    // length 2 leaves length -1 and the check below returns ''.
                    length += idx; // negative start shortens the length
                    idx = 0;
                }
                if (idx >= s.Length || length <= 0) return string.Empty;
                // Clips at the end: 'abc' with start 2, length 10 gives idx 1 and length 2,
                // returning 'bc'.
                if (idx + length > s.Length) length = s.Length - idx;
                return s.Substring(idx, length);
            });

            // 12. CHARINDEX
            conn.CreateFunction("CHARINDEX", (string find, string input) =>
            {
                // Search text comes first, as in T-SQL; the result is 1-based with 0 meaning not
                // found, NULL input gives NULL and an empty search string gives 0.
                if (find == null || input == null) return (int?)null;
                if (find.Length == 0) return 0;
                // T-SQL is case-insensitive by default (CI_AS).
                int idx = TrCulture.CompareInfo.IndexOf(input, find, CompareOptions.IgnoreCase);
                // Converts the 0-based index to T-SQL's 1-based position: CHARINDEX('an',
                // 'BANANA') finds index 1 case-insensitively and returns 2.
                return idx >= 0 ? idx + 1 : 0;
            });
            conn.CreateFunction("CHARINDEX", (string find, string input, int startLocation) =>
            {
                if (find == null || input == null) return (int?)null;
                // A start past the end returns 0 before IndexOf, which throws for a start index
                // beyond the string's length.
                if (find.Length == 0 || startLocation > input.Length) return 0;
                // A start of 0 or less searches from the beginning; CHARINDEX('a', 'banana', 3)
                // gives startIdx 2, finds index 3 and returns 4, still counted from the start of
                // the string.
                int startIdx = Math.Max(0, startLocation - 1);
                int idx = TrCulture.CompareInfo.IndexOf(input, find, startIdx, CompareOptions.IgnoreCase);
                return idx >= 0 ? idx + 1 : 0;
            });

            // 13. FORMAT
            conn.CreateFunction("FORMAT", (object val, string format) =>
            {
                // NULL stays NULL; a NULL format becomes empty, which .NET treats as the general
                // format for both dates and decimals.
                if (val == null || val == DBNull.Value) return null;
                string fmt = format ?? string.Empty;
                
                // Date check
                if (TryParseFlexibleDate(val, out var dt))
                {
                    // The date test runs before the number test, so any value TryParseFlexibleDate
                    // accepts is formatted as a date; the format is applied with Turkish culture,
                    // so month and day names and separators are Turkish.
                    try
                    {
                        return dt.ToString(fmt, TrCulture);
                    }
                    catch
                    {
                        // An invalid format string throws FormatException; this falls back to the
                        // fixed invariant timestamp so the query keeps running.
                        return dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
                // Numeric check
                if (decimal.TryParse(Convert.ToString(val, CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out var dec))
                {
                    // The value is turned into invariant text and parsed with NumberStyles.Any, so
                    // '1,234.5' reads as 1234.5; Turkish formatting then swaps separators, so 'N2'
                    // gives '1.234,50'.
                    try
                    {
                        return dec.ToString(fmt, TrCulture);
                    }
                    catch
                    {
                        // Invalid numeric format falls back to Turkish default output, so 1234.5
                        // becomes '1234,5'.
                        return dec.ToString(TrCulture);
                    }
                }
                // Neither a date nor a number: the value's own text is returned.
                return val.ToString();
            });

            // 15. ISNUMERIC
            conn.CreateFunction("ISNUMERIC", (object val) =>
            {
                // Returns 1 or 0 as T-SQL does; NULL and blank or whitespace-only text give 0.
                if (val == null || val == DBNull.Value) return 0;
                string s = val.ToString()?.Trim() ?? "";
                if (s.Length == 0) return 0;
                // Numeric if either invariant or Turkish parsing succeeds; NumberStyles.Any also
                // allows signs, parentheses, exponents, currency symbols and group separators, so
                // '(5)' and '1e3' both return 1.
                if (decimal.TryParse(s, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out _) ||
                    decimal.TryParse(s, System.Globalization.NumberStyles.Any, TrCulture, out _))
                {
                    return 1;
                }
                return 0;
            });
        }

        /// <summary>
        /// Shared date reader for DATEONLY, DATEADD_FN, DATEDIFF_FN and FORMAT: a DateTime passes
        /// straight through, anything else is converted to trimmed text and tried against exact
        /// formats, then general invariant parsing, then general Turkish parsing, and the first
        /// success wins. Null or blank input returns false with a default result.
        /// </summary>
        public static bool TryParseFlexibleDate(object raw, out DateTime result)
        {
            if (raw is DateTime dtRaw)
            {
                result = dtRaw;
                return true;
            }
            string s = raw?.ToString()?.Trim();
            if (string.IsNullOrEmpty(s))
            {
                result = default;
                return false;
            }
            // Exact formats cover the stored timestamp shapes (space or 'T' separator, optional 3
            // or 7 fractional digits) and Turkish day.month.year text with optional time, so for
            // those shapes the day-first order is fixed before any culture guessing.
            string[] formats = new[]
            {
                "yyyy-MM-dd HH:mm:ss",
                "yyyy-MM-dd HH:mm:ss.fff",
                "yyyy-MM-dd HH:mm:ss.fffffff",
                "yyyy-MM-ddTHH:mm:ss",
                "yyyy-MM-ddTHH:mm:ss.fff",
                "yyyy-MM-dd",
                "dd.MM.yyyy HH:mm:ss",
                "dd.MM.yyyy HH:mm",
                "dd.MM.yyyy"
            };
            // DateTimeStyles.None yields an unspecified-kind value with no time-zone conversion,
            // so stored local times are read as they are.
            if (DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return true;
            // General invariant parsing reads slash dates month-first; the Turkish attempt below
            // is reached only when this fails, so an ambiguous slash date gets the invariant
            // order.
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return true;
            if (DateTime.TryParse(s, TrCulture, DateTimeStyles.None, out result))
                return true;
            return false;
        }

        /// <summary>
        /// Makes LIKE case-insensitive by upper-casing input and pattern with Turkish rules before
        /// an exact character walk; as a result a pattern 'i' becomes 'İ' and matches 'İ' or 'i' in
        /// the data but not 'I'.
        /// </summary>
        private static bool TSqlLikeMatch(string input, string pattern, char? escapeChar)
        {
            string upperInput = input.ToUpper(TrCulture);
            string upperPattern = pattern.ToUpper(TrCulture);
            // The escape is upper-cased too because MatchLikeCore compares it with the upper-cased
            // pattern; a lower-case letter used as escape would otherwise never be seen.
            char? upperEscape = escapeChar.HasValue ? char.ToUpper(escapeChar.Value, TrCulture) : (char?)null;
            return MatchLikeCore(upperInput, 0, upperPattern, 0, upperEscape);
        }

        /// <summary>
        /// Walks pattern position pi and input position si together: literal, '_', bracket and
        /// escaped steps advance both, while '%' tries every possible split point by recursion.
        /// Returns true only when pattern and input are both consumed.
        /// </summary>
        private static bool MatchLikeCore(string s, int si, string p, int pi, char? esc)
        {
            while (pi < p.Length)
            {
                char pc = p[pi];

                // An escape applies only when another pattern character follows; that character,
                // even '%', '_' or '[', must equal the current input character. An escape at the
                // very end of the pattern falls through and is handled by the branches below like
                // any other character.
                if (esc != null && pc == esc.Value && pi + 1 < p.Length)
                {
                    pi++;
                    if (si >= s.Length || s[si] != p[pi]) return false;
                    si++;
                    pi++;
                    continue;
                }

                if (pc == '%')
                {
                    while (pi < p.Length && p[pi] == '%') pi++;
                    // Runs of '%' are collapsed first; a trailing '%' matches the rest of the
                    // input at once, including nothing.
                    if (pi == p.Length) return true;

                    // Tries the rest of the pattern at each input position from si up to and
                    // including the end: 'A%C' against 'ABXC' tries 'C' at positions 1 to 4 and
                    // succeeds at 3. Each further '%' nests another such search.
                    for (int k = si; k <= s.Length; k++)
                    {
                        if (MatchLikeCore(s, k, p, pi, esc))
                            return true;
                    }
                    return false;
                }
                else if (pc == '_')
                {
                    // '_' needs exactly one input character, so it fails at the end of the input.
                    if (si >= s.Length) return false;
                    si++;
                    pi++;
                }
                else if (pc == '[')
                {
                    // '[' opens a set only if a ']' follows somewhere after it; the first such ']'
                    // closes the set.
                    int closeBracket = p.IndexOf(']', pi + 1);
                    if (closeBracket > pi)
                    {
                        if (si >= s.Length) return false;
                        string group = p.Substring(pi + 1, closeBracket - pi - 1);
                        // '^' negates only as the first character of the set: '[^0-9]' accepts any
                        // character that is not a digit.
                        bool isNegated = group.StartsWith("^");
                        if (isNegated) group = group.Substring(1);

                        bool matched = false;
                        char cc = s[si];
                        for (int m = 0; m < group.Length; m++)
                        {
                            // A range needs a character on both sides of '-', so '[A-]' and '[-A]'
                            // take '-' literally; ranges compare UTF-16 code values, so after
                            // upper-casing '[a-z]' becomes 'A' to 'Z' and excludes Turkish letters
                            // such as 'Ç' or 'Ş'.
                            if (m + 2 < group.Length && group[m + 1] == '-')
                            {
                                char start = group[m];
                                char end = group[m + 2];
                                if (cc >= start && cc <= end)
                                {
                                    matched = true;
                                    break;
                                }
                                // Skips the '-' and the range end; the loop's own increment then
                                // moves past them, three characters in total.
                                m += 2;
                            }
                            else
                            {
                                if (cc == group[m])
                                {
                                    matched = true;
                                    break;
                                }
                            }
                        }

                        // A plain set needs a hit and a negated one needs a miss, so '[]' matches
                        // nothing and '[^]' matches any single character.
                        if (isNegated ? matched : !matched) return false;
                        si++;
                        pi = closeBracket + 1;
                    }
                    else
                    {
                        // With no closing ']' the '[' is an ordinary character to match literally.
                        if (si >= s.Length || s[si] != pc) return false;
                        si++;
                        pi++;
                    }
                }
                else
                {
                    // Ordinary characters are compared exactly; case-insensitivity comes only from
                    // the upper-casing done by TSqlLikeMatch.
                    if (si >= s.Length || s[si] != pc) return false;
                    si++;
                    pi++;
                }
            }
            // Pattern used up: a match only if the input is used up too, so pattern 'AB' does not
            // match 'ABC'.
            return si == s.Length;
        }

        // Hafızada tutulan initialization durumunu sıfırlar
        public static void ResetInitializationFlag()
        {
            // Clearing the flag under the lock makes the next EnsureDatabaseInitialized run the
            // full schema, migration and seed sequence again even though the file still exists.
            lock (_initLock)
            {
                _initialized = false;
            }
        }

        /// <summary>
        /// forceRepair skips both early returns and reruns everything; repeats add no duplicates
        /// because tables and indexes use IF NOT EXISTS, views are dropped and recreated, and seed
        /// inserts check for their rows first.
        /// </summary>
        public static void EnsureDatabaseInitialized(bool forceRepair = false)
        {
            // Fast path without the lock; the file check means a database file deleted after a
            // successful init causes a rebuild on the next call.
            if (_initialized && !forceRepair && File.Exists(DatabaseFilePath))
                return;

            lock (_initLock)
            {
                // Checked again inside the lock because another thread may have finished the init
                // while this one waited.
                if (_initialized && !forceRepair && File.Exists(DatabaseFilePath))
                    return;

                if (!Directory.Exists(DataDirectory))
                {
                    Directory.CreateDirectory(DataDirectory);
                }

                using (var conn = new SqliteConnection(GetDefaultConnectionString()))
                {
                    // Opening creates the file if needed; functions and collations are registered
                    // before the script because SQLite rejects a CREATE TABLE that names a
                    // collation the connection does not know.
                    conn.Open();
                    
                    // Tüm özel fonksiyonları kaydet
                    RegisterCustomFunctions(conn);

                    // 9. Temporal Settings (WAL mod, busy_timeout, sync optimizations)
                    using (var cmdPragma = conn.CreateCommand())
                    {
                        // journal_mode = WAL is stored in the database file and persists for later
                        // connections; synchronous, busy_timeout (wait up to 5000 ms on a locked
                        // database) and temp_store apply only to this connection, which is
                        // disposed when the method ends.
                        cmdPragma.CommandText = @"
                        PRAGMA journal_mode = WAL;
                        PRAGMA synchronous = NORMAL;
                        PRAGMA busy_timeout = 5000;
                        PRAGMA temp_store = MEMORY;";
                        cmdPragma.ExecuteNonQuery();
                    }

                    // 1. ŞEMA OLUŞTURMA (SQLite Syntax uyumlu, TR_NOCASE collation uygulanmış)
                    string sqlSchema = @"
CREATE TABLE IF NOT EXISTS SistemAyar (
    AyarID INTEGER PRIMARY KEY AUTOINCREMENT,
    AyarAdi TEXT NOT NULL UNIQUE COLLATE TR_NOCASE,
    AyarDeger TEXT
);

CREATE TABLE IF NOT EXISTS Kullanicilar (
    KullaniciID INTEGER PRIMARY KEY AUTOINCREMENT,
    KullaniciAdi TEXT NOT NULL UNIQUE COLLATE TR_NOCASE,
    Sifre TEXT NOT NULL,
    AdSoyad TEXT COLLATE TR_NOCASE,
    Yetki TEXT COLLATE TR_NOCASE,
    YetkiDetay TEXT,
    IsActive BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Cariler (
    CariID INTEGER PRIMARY KEY AUTOINCREMENT,
    CariKodu TEXT COLLATE TR_NOCASE,
    AdSoyad TEXT NOT NULL COLLATE TR_NOCASE,
    Telefon TEXT,
    Adres TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    AktifMi BIT NOT NULL DEFAULT 1,
    CariTipi TEXT DEFAULT 'Müşteri' COLLATE TR_NOCASE,
    BorcLimiti DECIMAL(18, 2) DEFAULT 0,
    VergiDairesi TEXT COLLATE TR_NOCASE,
    VergiNo TEXT,
    Yetkili TEXT COLLATE TR_NOCASE,
    Gsm TEXT,
    Fax TEXT,
    Il TEXT COLLATE TR_NOCASE,
    Ilce TEXT COLLATE TR_NOCASE,
    Eposta TEXT COLLATE TR_NOCASE,
    WebSite TEXT COLLATE TR_NOCASE,
    Not1 TEXT COLLATE TR_NOCASE,
    Not2 TEXT COLLATE TR_NOCASE,
    Not3 TEXT COLLATE TR_NOCASE,
    Not4 TEXT COLLATE TR_NOCASE,
    Not5 TEXT COLLATE TR_NOCASE,
    KirmiziListe BIT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS CariHareketler (
    HareketID INTEGER PRIMARY KEY AUTOINCREMENT,
    CariID INTEGER NOT NULL,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    IslemTipi TEXT NOT NULL COLLATE TR_NOCASE,
    Tutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Aciklama TEXT COLLATE TR_NOCASE,
    KullaniciID INTEGER,
    Miktar DECIMAL(18, 2) DEFAULT 1,
    BirimFiyat DECIMAL(18, 2) DEFAULT 0,
    KdvOrani DECIMAL(18, 2) DEFAULT 0,
    KdvTutari DECIMAL(18, 2) DEFAULT 0,
    NetTutar DECIMAL(18, 2) DEFAULT 0,
    DepoID INTEGER,
    StokID INTEGER,
    KalanTeslimMiktar DECIMAL(18, 4),
    TeslimAciklama TEXT COLLATE TR_NOCASE,
    FisKalemID INTEGER,
    IslemNotu TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS CariHatirlatmalar (
    HatirlatmaID INTEGER PRIMARY KEY AUTOINCREMENT,
    CariID INTEGER NOT NULL,
    AlinacakTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    TaahhutTarihi DATETIME NOT NULL,
    Durum TEXT NOT NULL DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    KullaniciID INTEGER,
    GizlemeTarihi DATETIME
);

CREATE TABLE IF NOT EXISTS SistemLoglari (
    LogID INTEGER PRIMARY KEY AUTOINCREMENT,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    KullaniciID INTEGER,
    IslemTipi TEXT COLLATE TR_NOCASE,
    Ekran TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    Kullanici TEXT COLLATE TR_NOCASE,
    Islem TEXT COLLATE TR_NOCASE,
    Detay TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS GizliAciklamalar (
    Aciklama TEXT PRIMARY KEY COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS SmsMailAyarlar (
    AyarID INTEGER PRIMARY KEY AUTOINCREMENT,
    SmtpSunucu TEXT,
    Port INTEGER,
    MailAdresi TEXT,
    Sifre TEXT,
    SslKullan BIT DEFAULT 1
);

CREATE TABLE IF NOT EXISTS MesajSablonlari (
    SablonID INTEGER PRIMARY KEY AUTOINCREMENT,
    SablonAdi TEXT COLLATE TR_NOCASE,
    Icerik TEXT,
    Tip TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS Depolar (
    DepoID INTEGER PRIMARY KEY AUTOINCREMENT,
    DepoKodu TEXT NOT NULL UNIQUE COLLATE TR_NOCASE,
    DepoAdi TEXT NOT NULL COLLATE TR_NOCASE,
    Yetkili TEXT COLLATE TR_NOCASE,
    Telefon TEXT,
    Adres TEXT COLLATE TR_NOCASE,
    VarsayilanMi BIT NOT NULL DEFAULT 0,
    AktifMi BIT NOT NULL DEFAULT 1,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Stoklar (
    StokID INTEGER PRIMARY KEY AUTOINCREMENT,
    StokKodu TEXT COLLATE TR_NOCASE,
    Barkod TEXT COLLATE TR_NOCASE,
    StokAdi TEXT NOT NULL COLLATE TR_NOCASE,
    KisaAd TEXT COLLATE TR_NOCASE,
    UrunTipi TEXT COLLATE TR_NOCASE,
    Kategori TEXT COLLATE TR_NOCASE,
    Marka TEXT COLLATE TR_NOCASE,
    Model TEXT COLLATE TR_NOCASE,
    Sezon TEXT COLLATE TR_NOCASE,
    Birim TEXT DEFAULT 'Adet' COLLATE TR_NOCASE,
    RafKodu TEXT COLLATE TR_NOCASE,
    AlisFiyati DECIMAL(18, 2) NOT NULL DEFAULT 0,
    SatisFiyati DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KritikStok DECIMAL(18, 2) NOT NULL DEFAULT 0,
    AktifMi BIT NOT NULL DEFAULT 1,
    SatisaKapali BIT NOT NULL DEFAULT 0,
    AlisaKapali BIT NOT NULL DEFAULT 0,
    ETicareteKapali BIT NOT NULL DEFAULT 0,
    NegatifStokIzni BIT NOT NULL DEFAULT 0,
    AgirlikKg DECIMAL(18, 4) NOT NULL DEFAULT 0,
    HacimDesi DECIMAL(18, 4) NOT NULL DEFAULT 0,
    AnaStokID INTEGER,
    VaryantAnaKartiMi BIT NOT NULL DEFAULT 0,
    VaryantRenk TEXT COLLATE TR_NOCASE,
    VaryantBeden TEXT COLLATE TR_NOCASE,
    VaryantKavala TEXT COLLATE TR_NOCASE,
    KirmiziListe BIT NOT NULL DEFAULT 0,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    Notlar TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS StokBarkodlari (
    BarkodID INTEGER PRIMARY KEY AUTOINCREMENT,
    StokID INTEGER NOT NULL,
    Barkod TEXT NOT NULL COLLATE TR_NOCASE,
    Birim TEXT NOT NULL DEFAULT 'Adet' COLLATE TR_NOCASE,
    Carpan DECIMAL(18, 4) NOT NULL DEFAULT 1,
    OzelSatisFiyati DECIMAL(18, 2) NOT NULL DEFAULT 0,
    VarsayilanMi BIT NOT NULL DEFAULT 0,
    Aciklama TEXT COLLATE TR_NOCASE,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Fisler (
    FisID INTEGER PRIMARY KEY AUTOINCREMENT,
    FisTuru TEXT NOT NULL COLLATE TR_NOCASE,
    FisNo TEXT NOT NULL COLLATE TR_NOCASE,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    CariID INTEGER,
    Aciklama TEXT COLLATE TR_NOCASE,
    AraToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ToplamKdv DECIMAL(18, 2) NOT NULL DEFAULT 0,
    GenelToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
    IskontoTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    DepoID INTEGER,
    EBelgeDurumu TEXT DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
    EBelgeNo TEXT COLLATE TR_NOCASE,
    EBelgeUUID TEXT COLLATE TR_NOCASE,
    EBelgeTarihi DATETIME,
    GonderimMesaji TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS FisKalemleri (
    KalemID INTEGER PRIMARY KEY AUTOINCREMENT,
    FisID INTEGER NOT NULL,
    Barkod TEXT COLLATE TR_NOCASE,
    UrunAdi TEXT NOT NULL COLLATE TR_NOCASE,
    Miktar DECIMAL(18, 2) NOT NULL DEFAULT 1,
    BirimFiyat DECIMAL(18, 2) NOT NULL DEFAULT 0,
    IskontoOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    NetTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvTutari DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ToplamTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    DepoID INTEGER,
    StokID INTEGER,
    MevcutStok DECIMAL(18, 4),
    FarkMiktar DECIMAL(18, 4),
    Birim TEXT COLLATE TR_NOCASE
);

CREATE TRIGGER IF NOT EXISTS trg_Fisler_DeleteCascade
AFTER DELETE ON Fisler
BEGIN
    DELETE FROM FisKalemleri WHERE FisID = OLD.FisID;
END;

CREATE TABLE IF NOT EXISTS StokHareketleri (
    HareketID INTEGER PRIMARY KEY AUTOINCREMENT,
    StokID INTEGER NOT NULL,
    DepoID INTEGER NOT NULL,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    HareketYonu TEXT NOT NULL COLLATE TR_NOCASE,
    HareketTuru TEXT NOT NULL COLLATE TR_NOCASE,
    Miktar DECIMAL(18, 2) NOT NULL DEFAULT 1,
    BirimFiyat DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ToplamTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    FisID INTEGER,
    KalemID INTEGER,
    CariID INTEGER,
    CariHareketID INTEGER,
    Aciklama TEXT COLLATE TR_NOCASE,
    KullaniciID INTEGER
);

CREATE TABLE IF NOT EXISTS TeslimatHareketleri (
    TeslimatID INTEGER PRIMARY KEY AUTOINCREMENT,
    HareketID INTEGER,
    FisKalemID INTEGER,
    FisID INTEGER,
    CariID INTEGER,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    IslemTuru TEXT NOT NULL COLLATE TR_NOCASE,
    UrunAdi TEXT COLLATE TR_NOCASE,
    SiparisMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    TeslimMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    KalanMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    BirimFiyat DECIMAL(18, 4) NOT NULL DEFAULT 0,
    TeslimTutar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Kullanici TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE
);

CREATE TABLE IF NOT EXISTS Cekler (
    CekID INTEGER PRIMARY KEY AUTOINCREMENT,
    CekTuru TEXT NOT NULL DEFAULT 'Müşteri Çeki' COLLATE TR_NOCASE,
    PortfoyNo TEXT COLLATE TR_NOCASE,
    CekNo TEXT NOT NULL COLLATE TR_NOCASE,
    VadeTarihi DATETIME NOT NULL,
    GirisTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    Tutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ParaBirimi TEXT NOT NULL DEFAULT 'TL' COLLATE TR_NOCASE,
    BankaAdi TEXT COLLATE TR_NOCASE,
    SubeAdi TEXT COLLATE TR_NOCASE,
    HesapNo TEXT,
    Iban TEXT,
    Kesideci TEXT COLLATE TR_NOCASE,
    KesideYeri TEXT COLLATE TR_NOCASE,
    CariID INTEGER,
    CiroCariID INTEGER,
    Durum TEXT NOT NULL DEFAULT 'Portföyde' COLLATE TR_NOCASE,
    IslemTarihi DATETIME,
    Aciklama TEXT COLLATE TR_NOCASE,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Senetler (
    SenetID INTEGER PRIMARY KEY AUTOINCREMENT,
    SenetTuru TEXT NOT NULL DEFAULT 'Müşteri Senedi' COLLATE TR_NOCASE,
    PortfoyNo TEXT COLLATE TR_NOCASE,
    SenetNo TEXT NOT NULL COLLATE TR_NOCASE,
    VadeTarihi DATETIME NOT NULL,
    DuzenlemeTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    Tutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ParaBirimi TEXT NOT NULL DEFAULT 'TL' COLLATE TR_NOCASE,
    Borclu TEXT COLLATE TR_NOCASE,
    TcVergiNo TEXT,
    Kefil TEXT COLLATE TR_NOCASE,
    OdemeYeri TEXT COLLATE TR_NOCASE,
    CariID INTEGER,
    CiroCariID INTEGER,
    Durum TEXT NOT NULL DEFAULT 'Portföyde' COLLATE TR_NOCASE,
    IslemTarihi DATETIME,
    Aciklama TEXT COLLATE TR_NOCASE,
    KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS AILoglar (
    LogID INTEGER PRIMARY KEY AUTOINCREMENT,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    KullaniciID INTEGER,
    Soru TEXT,
    Cevap TEXT,
    Model TEXT
);

CREATE TABLE IF NOT EXISTS tblMobilSayimlari (
    SayimID INTEGER PRIMARY KEY AUTOINCREMENT,
    SayimFisNo TEXT NOT NULL COLLATE TR_NOCASE,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    DepoID INTEGER,
    DepoAdi TEXT COLLATE TR_NOCASE,
    KullaniciAdi TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    SayimModu TEXT DEFAULT 'Miktarsız' COLLATE TR_NOCASE,
    ToplamKalem INTEGER NOT NULL DEFAULT 0,
    ToplamMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Durum TEXT NOT NULL DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
    IslemTarihi DATETIME,
    IslenenFisID INTEGER,
    KalemlerJson TEXT
);

CREATE TABLE IF NOT EXISTS tblMobilSayimKalemleri (
    KalemID INTEGER PRIMARY KEY AUTOINCREMENT,
    SayimID INTEGER NOT NULL,
    StokID INTEGER,
    Barkod TEXT COLLATE TR_NOCASE,
    StokKodu TEXT COLLATE TR_NOCASE,
    UrunAdi TEXT NOT NULL COLLATE TR_NOCASE,
    Birim TEXT DEFAULT 'Adet' COLLATE TR_NOCASE,
    SayilanMiktar DECIMAL(18, 4) NOT NULL DEFAULT 1,
    BirimFiyat DECIMAL(18, 2) DEFAULT 0
);

CREATE INDEX IF NOT EXISTS IX_tblMobilSayimlari_Tarih ON tblMobilSayimlari(Tarih DESC);
CREATE INDEX IF NOT EXISTS IX_tblMobilSayimlari_Durum ON tblMobilSayimlari(Durum);
CREATE INDEX IF NOT EXISTS IX_tblMobilSayimKalemleri_SayimID ON tblMobilSayimKalemleri(SayimID);

CREATE INDEX IF NOT EXISTS IX_CariHareketler_CariID ON CariHareketler(CariID, Tarih);
CREATE INDEX IF NOT EXISTS IX_SistemLoglari_Tarih ON SistemLoglari(Tarih DESC);
CREATE INDEX IF NOT EXISTS IX_Fisler_CariID ON Fisler(CariID);
CREATE INDEX IF NOT EXISTS IX_FisKalemleri_FisID ON FisKalemleri(FisID);
CREATE INDEX IF NOT EXISTS IX_Stoklar_StokAdi ON Stoklar(StokAdi);
CREATE INDEX IF NOT EXISTS IX_Stoklar_Barkod ON Stoklar(Barkod);
CREATE INDEX IF NOT EXISTS IX_StokHareketleri_Stok_Depo ON StokHareketleri(StokID, DepoID);
CREATE INDEX IF NOT EXISTS IX_StokHareketleri_CariHareketID ON StokHareketleri(CariHareketID);
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_HareketID ON TeslimatHareketleri(HareketID);
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_FisKalemID ON TeslimatHareketleri(FisKalemID);
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_FisID ON TeslimatHareketleri(FisID);
CREATE INDEX IF NOT EXISTS IX_Cekler_VadeTarihi ON Cekler(VadeTarihi);
CREATE INDEX IF NOT EXISTS IX_Cekler_Durum ON Cekler(Durum);
CREATE INDEX IF NOT EXISTS IX_Senetler_VadeTarihi ON Senetler(VadeTarihi);
CREATE INDEX IF NOT EXISTS IX_Senetler_Durum ON Senetler(Durum);

CREATE TABLE IF NOT EXISTS SahaTeklifleri (
    TeklifID INTEGER PRIMARY KEY AUTOINCREMENT,
    TeklifNo TEXT NOT NULL COLLATE TR_NOCASE,
    TeklifTuru TEXT NOT NULL DEFAULT 'BekleyenTeklif' COLLATE TR_NOCASE,
    BelgeTipi TEXT NOT NULL DEFAULT 'Satış Fatura' COLLATE TR_NOCASE,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    CariID INTEGER REFERENCES Cariler(CariID),
    MobilCariAdi TEXT COLLATE TR_NOCASE,
    DepoID INTEGER,
    AraToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ToplamKdv DECIMAL(18, 2) NOT NULL DEFAULT 0,
    GenelToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
    OdemeSekli TEXT COLLATE TR_NOCASE,
    AlinanOdeme DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Olusturan TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    Durum TEXT NOT NULL DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
    OnayTarihi DATETIME,
    OnaylananFisID INTEGER,
    BilgiCarisizHariciMi BIT NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_SahaTeklifleri_Durum_Tur ON SahaTeklifleri(Durum, TeklifTuru);
CREATE INDEX IF NOT EXISTS IX_SahaTeklifleri_CariID ON SahaTeklifleri(CariID);
CREATE INDEX IF NOT EXISTS IX_SahaTeklifleri_Tarih ON SahaTeklifleri(Tarih DESC);

CREATE TABLE IF NOT EXISTS SahaTeklifKalemleri (
    TeklifKalemID INTEGER PRIMARY KEY AUTOINCREMENT,
    TeklifID INTEGER NOT NULL REFERENCES SahaTeklifleri(TeklifID) ON DELETE CASCADE,
    StokID INTEGER,
    DepoID INTEGER,
    Barkod TEXT COLLATE TR_NOCASE,
    UrunAdi TEXT NOT NULL COLLATE TR_NOCASE,
    Birim TEXT DEFAULT 'Adet' COLLATE TR_NOCASE,
    Miktar DECIMAL(18, 4) NOT NULL DEFAULT 1,
    BirimFiyat DECIMAL(18, 4) NOT NULL DEFAULT 0,
    IskontoOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    NetTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
    KdvTutari DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ToplamTutar DECIMAL(18, 2) NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_SahaTeklifKalemleri_TeklifID ON SahaTeklifKalemleri(TeklifID);

CREATE TABLE IF NOT EXISTS YuklemeEmirleri (
    EmirID INTEGER PRIMARY KEY AUTOINCREMENT,
    EmirNo TEXT NOT NULL COLLATE TR_NOCASE,
    KaynakTuru TEXT NOT NULL COLLATE TR_NOCASE,
    KaynakFisID INTEGER,
    KaynakTeklifID INTEGER,
    CariID INTEGER REFERENCES Cariler(CariID),
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    Olusturan TEXT COLLATE TR_NOCASE,
    Aciklama TEXT COLLATE TR_NOCASE,
    Durum TEXT NOT NULL DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
    TamamlanmaTarihi DATETIME
);
CREATE INDEX IF NOT EXISTS IX_YuklemeEmirleri_Durum_Tarih ON YuklemeEmirleri(Durum, Tarih DESC);
CREATE INDEX IF NOT EXISTS IX_YuklemeEmirleri_CariID ON YuklemeEmirleri(CariID);
CREATE INDEX IF NOT EXISTS IX_YuklemeEmirleri_KaynakFisID ON YuklemeEmirleri(KaynakFisID) WHERE KaynakFisID IS NOT NULL;
CREATE INDEX IF NOT EXISTS IX_YuklemeEmirleri_KaynakTeklifID ON YuklemeEmirleri(KaynakTeklifID) WHERE KaynakTeklifID IS NOT NULL;

CREATE TABLE IF NOT EXISTS YuklemeEmriKalemleri (
    EmirKalemID INTEGER PRIMARY KEY AUTOINCREMENT,
    EmirID INTEGER NOT NULL REFERENCES YuklemeEmirleri(EmirID) ON DELETE CASCADE,
    CariHareketID INTEGER,
    FisID INTEGER,
    FisKalemID INTEGER,
    TeklifKalemID INTEGER,
    StokID INTEGER,
    DepoID INTEGER,
    UrunAdi TEXT NOT NULL COLLATE TR_NOCASE,
    Birim TEXT DEFAULT 'Adet' COLLATE TR_NOCASE,
    PlanlananMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    TeslimEdilenMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    KalanMiktar DECIMAL(18, 4) NOT NULL DEFAULT 0,
    BirimFiyat DECIMAL(18, 4) NOT NULL DEFAULT 0,
    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Durum TEXT NOT NULL DEFAULT 'Bekliyor' COLLATE TR_NOCASE
);
CREATE INDEX IF NOT EXISTS IX_YuklemeEmriKalemleri_EmirID ON YuklemeEmriKalemleri(EmirID);
CREATE INDEX IF NOT EXISTS IX_YuklemeEmriKalemleri_CariHareketID ON YuklemeEmriKalemleri(CariHareketID) WHERE CariHareketID IS NOT NULL;
CREATE INDEX IF NOT EXISTS IX_YuklemeEmriKalemleri_FisKalemID ON YuklemeEmriKalemleri(FisKalemID) WHERE FisKalemID IS NOT NULL;
CREATE INDEX IF NOT EXISTS IX_YuklemeEmriKalemleri_FisID ON YuklemeEmriKalemleri(FisID) WHERE FisID IS NOT NULL;

CREATE TABLE IF NOT EXISTS MobilAktifOturumlar (
    OturumID INTEGER PRIMARY KEY AUTOINCREMENT,
    KullaniciID INTEGER NOT NULL,
    KullaniciAdi TEXT NOT NULL COLLATE TR_NOCASE,
    AdSoyad TEXT COLLATE TR_NOCASE,
    Rol TEXT COLLATE TR_NOCASE,
    CihazBilgisi TEXT,
    SonIp TEXT,
    GirisTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    SonGorulme DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    TokenHash TEXT NOT NULL,
    AktifMi BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS MobilSahaDuyurulari (
    DuyuruID INTEGER PRIMARY KEY AUTOINCREMENT,
    Baslik TEXT NOT NULL COLLATE TR_NOCASE,
    Mesaj TEXT NOT NULL COLLATE TR_NOCASE,
    HedefKullaniciID INTEGER NOT NULL DEFAULT 0,
    HedefCariID INTEGER NOT NULL DEFAULT 0,
    HedefCariAdi TEXT COLLATE TR_NOCASE,
    Oncelik TEXT NOT NULL DEFAULT 'Normal' COLLATE TR_NOCASE,
    Olusturan TEXT COLLATE TR_NOCASE,
    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    AktifMi BIT NOT NULL DEFAULT 1,
    OkunduTarihi DATETIME NULL,
    TamamlandiMi BIT NOT NULL DEFAULT 0,
    ZiyaretNotu TEXT COLLATE TR_NOCASE
);
";
                    // UNIQUE columns declared with TR_NOCASE (AyarAdi, KullaniciAdi, DepoKodu, and
                    // later StokBarkodlari.Barkod) reject values that differ only by Turkish case:
                    // 'admin' and 'ADMİN' collide, but 'admin' and 'ADMIN' do not, because 'i'
                    // upper-cases to 'İ'.
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlSchema;
                        cmd.ExecuteNonQuery();
                    }

                    // Must run after the CREATE script and before the index block below: the
                    // TeslimatHareketleri definition above has no EmirID, EmirKalemID or
                    // TeslimatGrupNo, so even a new database gets those columns only from the
                    // migration.
                    EnsureSchemaMigrations(conn);

                    // Teslimat hareketleri için yükleme emri yardımcı endeksleri
                    using (var cmdV2 = conn.CreateCommand())
                    {
                        // Partial indexes leave rows with a NULL link out of the index; if the
                        // migration could not add one of these columns, this statement throws, the
                        // exception leaves the method and the init flag stays false.
                        cmdV2.CommandText = @"
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_EmirID ON TeslimatHareketleri(EmirID) WHERE EmirID IS NOT NULL;
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_EmirKalemID ON TeslimatHareketleri(EmirKalemID) WHERE EmirKalemID IS NOT NULL;
CREATE INDEX IF NOT EXISTS IX_TeslimatHareketleri_TeslimatGrupNo ON TeslimatHareketleri(TeslimatGrupNo) WHERE TeslimatGrupNo IS NOT NULL;";
                        cmdV2.ExecuteNonQuery();
                    }

                    // 2. DEFAULT SEED VERİLERİ
                    // The admin row's plain '1234' is replaced by its hash at its first login (frmLogin, mobile login).
                    string defaultUser = @"
INSERT INTO Kullanicilar (KullaniciAdi, Sifre, AdSoyad, Yetki, IsActive)
SELECT 'admin', '1234', 'Sistem Yöneticisi', 'Admin', 1
WHERE NOT EXISTS (SELECT 1 FROM Kullanicilar WHERE KullaniciAdi = 'admin');

INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi)
SELECT 'KASA-01', 'MERKEZ KASA', 'Kasa', 1
WHERE NOT EXISTS (SELECT 1 FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA');

INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi)
SELECT 'DEP-01', 'MERKEZ DEPO', 1, 1
WHERE NOT EXISTS (SELECT 1 FROM Depolar);

INSERT INTO MesajSablonlari (SablonAdi, Icerik, Tip)
SELECT 'Bakiye Hatırlatma', 'Sayın [CARI_ADI], [TARIH] tarihi itibariyle güncel hesap bakiyeniz [GUNCEL_BAKIYE]''dir. Bilginize sunar, iyi çalışmalar dileriz.', 'Sms'
WHERE NOT EXISTS (SELECT 1 FROM MesajSablonlari WHERE SablonAdi = 'Bakiye Hatırlatma');

INSERT INTO MesajSablonlari (SablonAdi, Icerik, Tip)
SELECT 'Bakiye Hatırlatma (Mail)', 'Sayın [CARI_ADI],' || char(13) || char(10) || char(13) || char(10) || '[TARIH] tarihi itibariyle firmamızdaki güncel hesap bakiyeniz [GUNCEL_BAKIYE] olarak görünmektedir.' || char(13) || char(10) || char(13) || char(10) || 'Mutabakat için lütfen bizimle iletişime geçiniz.' || char(13) || char(10) || char(13) || char(10) || 'Saygılarımızla,' || char(13) || char(10) || 'İyi çalışmalar dileriz.', 'Mail'
WHERE NOT EXISTS (SELECT 1 FROM MesajSablonlari WHERE SablonAdi = 'Bakiye Hatırlatma (Mail)');

INSERT INTO MesajSablonlari (SablonAdi, Icerik, Tip)
SELECT 'Ödeme Teşekkürü', 'Sayın [CARI_ADI], yapmış olduğunuz ödeme için teşekkür ederiz. Kalan güncel bakiyeniz: [GUNCEL_BAKIYE]. İyi günler dileriz.', 'Sms'
WHERE NOT EXISTS (SELECT 1 FROM MesajSablonlari WHERE SablonAdi = 'Ödeme Teşekkürü');

INSERT INTO MesajSablonlari (SablonAdi, Icerik, Tip)
SELECT 'Bayram Kutlaması', 'Sayın [CARI_ADI], Bayramınızı en içten dileklerimizle kutlar, ailenizle birlikte sağlıklı ve mutlu bir bayram geçirmenizi dileriz.', 'Sms'
WHERE NOT EXISTS (SELECT 1 FROM MesajSablonlari WHERE SablonAdi = 'Bayram Kutlaması');

INSERT INTO MesajSablonlari (SablonAdi, Icerik, Tip)
SELECT 'Kampanya Duyurusu', 'Sayın [CARI_ADI], sizlere özel kampanyamızdan haberdar olmak için bizimle iletişime geçmenizi rica ederiz. Fırsatları kaçırmayın! İyi günler dileriz.', 'Sms'
WHERE NOT EXISTS (SELECT 1 FROM MesajSablonlari WHERE SablonAdi = 'Kampanya Duyurusu');
";
                    // Each INSERT ... WHERE NOT EXISTS adds its row only when it is absent, so
                    // reruns add nothing; the admin check goes through KullaniciAdi's TR_NOCASE
                    // collation, the cash account is matched by type and name, and the warehouse
                    // is added only while Depolar is completely empty.
                    using (var cmdSeed = conn.CreateCommand())
                    {
                        cmdSeed.CommandText = defaultUser;
                        // Template texts keep bracketed tokens such as [CARI_ADI] verbatim; the
                        // doubled quote stores one apostrophe and char(13) || char(10) puts CRLF
                        // line breaks into the mail template.
                        cmdSeed.ExecuteNonQuery();
                    }

                    // Reached only if no step above threw; errors swallowed inside
                    // EnsureSchemaMigrations do not prevent the flag from being set.
                    _initialized = true;
                }
            }
        }

        // 10. ESKİ TABLOLARDA EKSİK KOLONLARIN SQLITE'A EKLENMESİ (Migration)
        public static void EnsureSchemaMigrations(SqliteConnection conn)
        {
            try
            {
                // 0. Mevcut ŞEMA ÜZERİNDE EKSİK KOLONLARI HER AÇILIŞTA KONTROL ET VE YÜKLE (FORWARD MIGRATION)
                var requiredColumns = new Dictionary<string, (string ColName, string ColDef)[]>(StringComparer.OrdinalIgnoreCase)
                {
                    // Table name to columns that older database files may lack, keyed
                    // case-insensitively; every NOT NULL entry carries a non-null DEFAULT, which
                    // SQLite requires for ADD COLUMN with NOT NULL, so new entries must follow
                    // that rule.
                    ["Stoklar"] = new[]
                    {
                        ("KisaAd", "TEXT COLLATE TR_NOCASE"),
                        ("UrunTipi", "TEXT COLLATE TR_NOCASE"),
                        ("Marka", "TEXT COLLATE TR_NOCASE"),
                        ("Model", "TEXT COLLATE TR_NOCASE"),
                        ("Sezon", "TEXT COLLATE TR_NOCASE"),
                        ("RafKodu", "TEXT COLLATE TR_NOCASE"),
                        ("SatisaKapali", "BIT NOT NULL DEFAULT 0"),
                        ("AlisaKapali", "BIT NOT NULL DEFAULT 0"),
                        ("ETicareteKapali", "BIT NOT NULL DEFAULT 0"),
                        ("NegatifStokIzni", "BIT NOT NULL DEFAULT 0"),
                        ("AgirlikKg", "DECIMAL(18, 4) NOT NULL DEFAULT 0"),
                        ("HacimDesi", "DECIMAL(18, 4) NOT NULL DEFAULT 0"),
                        ("AnaStokID", "INTEGER"),
                        ("VaryantAnaKartiMi", "BIT NOT NULL DEFAULT 0"),
                        ("VaryantRenk", "TEXT COLLATE TR_NOCASE"),
                        ("VaryantBeden", "TEXT COLLATE TR_NOCASE"),
                        ("VaryantKavala", "TEXT COLLATE TR_NOCASE"),
                        ("KirmiziListe", "BIT NOT NULL DEFAULT 0"),
                        ("Notlar", "TEXT COLLATE TR_NOCASE")
                    },
                    ["FisKalemleri"] = new[]
                    {
                        ("MevcutStok", "DECIMAL(18, 4)"),
                        ("FarkMiktar", "DECIMAL(18, 4)"),
                        ("DepoID", "INTEGER"),
                        ("StokID", "INTEGER")
                    },
                    ["TeslimatHareketleri"] = new[] 
                    {
                        ("EmirID", "INTEGER"),
                        ("EmirKalemID", "INTEGER"),
                        ("TeslimatGrupNo", "TEXT COLLATE TR_NOCASE")
                    },
                    ["Fisler"] = new[]
                    {
                        ("DepoID", "INTEGER"),
                        ("IskontoTutar", "DECIMAL(18, 2) NOT NULL DEFAULT 0"),
                        ("EBelgeDurumu", "TEXT DEFAULT 'Bekliyor' COLLATE TR_NOCASE"),
                        ("EBelgeNo", "TEXT COLLATE TR_NOCASE"),
                        ("EBelgeUUID", "TEXT COLLATE TR_NOCASE"),
                        ("EBelgeTarihi", "DATETIME"),
                        ("GonderimMesaji", "TEXT COLLATE TR_NOCASE")
                    },
                    ["CariHareketler"] = new[]
                    {
                        ("Miktar", "DECIMAL(18, 2) DEFAULT 1"),
                        ("BirimFiyat", "DECIMAL(18, 2) DEFAULT 0"),
                        ("KdvOrani", "DECIMAL(18, 2) DEFAULT 0"),
                        ("KdvTutari", "DECIMAL(18, 2) DEFAULT 0"),
                        ("NetTutar", "DECIMAL(18, 2) DEFAULT 0"),
                        ("DepoID", "INTEGER"),
                        ("StokID", "INTEGER"),
                        ("KalanTeslimMiktar", "DECIMAL(18, 4)"),
                        ("TeslimAciklama", "TEXT COLLATE TR_NOCASE"),
                        ("FisKalemID", "INTEGER"),
                        ("IslemNotu", "TEXT COLLATE TR_NOCASE")
                    },
                    ["Cariler"] = new[]
                    {
                        ("CariTipi", "TEXT DEFAULT 'Müşteri' COLLATE TR_NOCASE"),
                        ("BorcLimiti", "DECIMAL(18, 2) DEFAULT 0"),
                        ("VergiDairesi", "TEXT COLLATE TR_NOCASE"),
                        ("VergiNo", "TEXT"),
                        ("Yetkili", "TEXT COLLATE TR_NOCASE"),
                        ("Gsm", "TEXT"),
                        ("Fax", "TEXT"),
                        ("Il", "TEXT COLLATE TR_NOCASE"),
                        ("Ilce", "TEXT COLLATE TR_NOCASE"),
                        ("Eposta", "TEXT COLLATE TR_NOCASE"),
                        ("WebSite", "TEXT COLLATE TR_NOCASE"),
                        ("Not1", "TEXT COLLATE TR_NOCASE"),
                        ("Not2", "TEXT COLLATE TR_NOCASE"),
                        ("Not3", "TEXT COLLATE TR_NOCASE"),
                        ("Not4", "TEXT COLLATE TR_NOCASE"),
                        ("Not5", "TEXT COLLATE TR_NOCASE"),
                        ("KirmiziListe", "BIT NOT NULL DEFAULT 0")
                    },
                    ["CariHatirlatmalar"] = new[]
                    {
                        ("GizlemeTarihi", "DATETIME"),
                        ("Aciklama", "TEXT COLLATE TR_NOCASE")
                    },
                    ["SahaTeklifleri"] = new[]
                    {
                        ("BelgeTipi", "TEXT DEFAULT 'Satış Fatura' COLLATE TR_NOCASE"),
                        ("BilgiCarisizHariciMi", "BIT NOT NULL DEFAULT 0")
                    },
                    ["StokHareketleri"] = new[]
                    {
                        ("CariHareketID", "INTEGER")
                    },
                    ["FisKalemleri"] = new[]
                    {
                        ("Birim", "TEXT COLLATE TR_NOCASE")
                    },
                    ["Kullanicilar"] = new[]
                    {
                        ("YetkiDetay", "TEXT")
                    }
                };

                foreach (var kvp in requiredColumns)
                {
                    string tableName = kvp.Key;
                    // Column names are compared case-insensitively, so an existing 'notlar' counts
                    // as 'Notlar' and is not added again.
                    var existingCols = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    
                    using (var cmdCheck = conn.CreateCommand())
                    {
                        // The table name is written into the statement text; it comes only from
                        // the dictionary keys above.
                        cmdCheck.CommandText = $"PRAGMA table_info({tableName});";
                        using (var reader = cmdCheck.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                existingCols.Add(reader["name"]?.ToString() ?? string.Empty);
                            }
                        }
                    }

                    // No rows back means the table does not exist; it is skipped here rather than
                    // created.
                    if (existingCols.Count == 0) continue;

                    foreach (var colDef in kvp.Value)
                    {
                        if (!existingCols.Contains(colDef.ColName))
                        {
                            using (var cmdAddCol = conn.CreateCommand())
                            {
                                // The column definition text, including collation and default, is
                                // appended as is after the name.
                                cmdAddCol.CommandText = $"ALTER TABLE {tableName} ADD COLUMN {colDef.ColName} {colDef.ColDef};";
                                // A failed ALTER is ignored for that column only; the column stays
                                // absent and is tried again on the next run.
                                try { cmdAddCol.ExecuteNonQuery(); } catch { }
                            }
                        }
                    }
                }

                // B. Fisler tablosunda CariID'nin NOT NULL olması durumunu kontrol et ve varsa tabloyu nullable yap
                bool fislerCariNullableNeeded = false;
                // Step B rebuilds Fisler only when its CariID is declared NOT NULL, since SQLite
                // cannot drop a column constraint in place; a table without that constraint is
                // left alone.
                var fislerCols = new System.Collections.Generic.List<string>();
                using (var cmdFislerInfo = conn.CreateCommand())
                {
                    cmdFislerInfo.CommandText = "PRAGMA table_info(Fisler);";
                    using (var reader = cmdFislerInfo.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string col = reader["name"]?.ToString() ?? string.Empty;
                            if (!string.IsNullOrEmpty(col))
                            {
                                fislerCols.Add(col);
                                // table_info reports notnull as 1 for a NOT NULL column.
                                if (string.Equals(col, "CariID", StringComparison.OrdinalIgnoreCase) && Convert.ToInt32(reader["notnull"]) == 1)
                                {
                                    fislerCariNullableNeeded = true;
                                }
                            }
                        }
                    }
                }

                if (fislerCariNullableNeeded && fislerCols.Count > 0)
                {
                    // The copy uses the old table's own column list, so rows keep their FisID
                    // values, each copied column must also exist in the new definition, and
                    // columns only the new table has take their defaults.
                    string colsStr = string.Join(", ", fislerCols);
                    using (var cmdMig = conn.CreateCommand())
                    {
                        // foreign_keys is turned off for the swap and on again at the end;
                        // dropping Fisler also drops its index and trigger, so both are created
                        // again after the rename, and DROP TRIGGER IF EXISTS only guards a
                        // leftover one.
                        cmdMig.CommandText = $@"
                        PRAGMA foreign_keys = OFF;

                        DROP TABLE IF EXISTS Fisler_mig_temp;

                        CREATE TABLE Fisler_mig_temp (
                            FisID INTEGER PRIMARY KEY AUTOINCREMENT,
                            FisTuru TEXT NOT NULL COLLATE TR_NOCASE,
                            FisNo TEXT NOT NULL COLLATE TR_NOCASE,
                            Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
                            CariID INTEGER,
                            Aciklama TEXT COLLATE TR_NOCASE,
                            AraToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            ToplamKdv DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            GenelToplam DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            IskontoTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            DepoID INTEGER,
                            EBelgeDurumu TEXT DEFAULT 'Bekliyor' COLLATE TR_NOCASE,
                            EBelgeNo TEXT COLLATE TR_NOCASE,
                            EBelgeUUID TEXT COLLATE TR_NOCASE,
                            EBelgeTarihi DATETIME,
                            GonderimMesaji TEXT COLLATE TR_NOCASE
                        );

                        INSERT INTO Fisler_mig_temp ({colsStr})
                        SELECT {colsStr} FROM Fisler;

                        DROP TABLE Fisler;

                        ALTER TABLE Fisler_mig_temp RENAME TO Fisler;

                        CREATE INDEX IF NOT EXISTS IX_Fisler_CariID ON Fisler(CariID);

                        DROP TRIGGER IF EXISTS trg_Fisler_DeleteCascade;
                        CREATE TRIGGER IF NOT EXISTS trg_Fisler_DeleteCascade
                        AFTER DELETE ON Fisler
                        BEGIN
                            DELETE FROM FisKalemleri WHERE FisID = OLD.FisID;
                        END;

                        PRAGMA foreign_keys = ON;
                    ";
                        try { cmdMig.ExecuteNonQuery(); }
                        catch
                        {
                            // If the script stops at a failing statement, this catch only turns
                            // foreign key enforcement back on for the connection.
                            using (var cmdFk = conn.CreateCommand())
                            {
                                cmdFk.CommandText = "PRAGMA foreign_keys = ON;";
                                try { cmdFk.ExecuteNonQuery(); } catch { }
                            }
                        }
                    }
                }

                // C. StokHareketleri tablosunda CariID'nin NOT NULL olması durumunu kontrol et ve varsa tabloyu nullable yap
                bool stokHareketleriCariNullableNeeded = false;
                // Step C repeats step B for StokHareketleri: a rebuild happens only if its CariID
                // is NOT NULL.
                var stokHareketleriCols = new System.Collections.Generic.List<string>();
                using (var cmdShInfo = conn.CreateCommand())
                {
                    cmdShInfo.CommandText = "PRAGMA table_info(StokHareketleri);";
                    using (var reader = cmdShInfo.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string col = reader["name"]?.ToString() ?? string.Empty;
                            if (!string.IsNullOrEmpty(col))
                            {
                                stokHareketleriCols.Add(col);
                                if (string.Equals(col, "CariID", StringComparison.OrdinalIgnoreCase) && Convert.ToInt32(reader["notnull"]) == 1)
                                {
                                    stokHareketleriCariNullableNeeded = true;
                                }
                            }
                        }
                    }
                }

                if (stokHareketleriCariNullableNeeded && stokHareketleriCols.Count > 0)
                {
                    // Same rule as step B: the old column list is copied, so HareketID values are
                    // kept and each old column must exist in the new definition.
                    string shColsStr = string.Join(", ", stokHareketleriCols);
                    using (var cmdMigSh = conn.CreateCommand())
                    {
                        // vw_StokListesi reads StokHareketleri, so it is dropped before the old
                        // table goes and the renamed copy takes its place; step E recreates it on
                        // every run. The two indexes disappear with the dropped table and are
                        // rebuilt after the rename.
                        cmdMigSh.CommandText = $@"
                        PRAGMA foreign_keys = OFF;

                        DROP TABLE IF EXISTS StokHareketleri_mig_temp;

                        CREATE TABLE StokHareketleri_mig_temp (
                            HareketID INTEGER PRIMARY KEY AUTOINCREMENT,
                            StokID INTEGER NOT NULL,
                            DepoID INTEGER NOT NULL,
                            Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
                            HareketYonu TEXT NOT NULL COLLATE TR_NOCASE,
                            HareketTuru TEXT NOT NULL COLLATE TR_NOCASE,
                            Miktar DECIMAL(18, 2) NOT NULL DEFAULT 1,
                            BirimFiyat DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            ToplamTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            FisID INTEGER,
                            KalemID INTEGER,
                            CariID INTEGER,
                            CariHareketID INTEGER,
                            Aciklama TEXT COLLATE TR_NOCASE,
                            KullaniciID INTEGER
                        );

                        INSERT INTO StokHareketleri_mig_temp ({shColsStr})
                        SELECT {shColsStr} FROM StokHareketleri;

                        DROP VIEW IF EXISTS vw_StokListesi;

                        DROP TABLE StokHareketleri;

                        ALTER TABLE StokHareketleri_mig_temp RENAME TO StokHareketleri;

                        CREATE INDEX IF NOT EXISTS IX_StokHareketleri_Stok_Depo ON StokHareketleri(StokID, DepoID);
                        CREATE INDEX IF NOT EXISTS IX_StokHareketleri_CariHareketID ON StokHareketleri(CariHareketID);

                        PRAGMA foreign_keys = ON;
                    ";
                        // As in step B, a failure only restores foreign key enforcement.
                        try { cmdMigSh.ExecuteNonQuery(); }
                        catch
                        {
                            using (var cmdFkSh = conn.CreateCommand())
                            {
                                cmdFkSh.CommandText = "PRAGMA foreign_keys = ON;";
                                try { cmdFkSh.ExecuteNonQuery(); } catch { }
                            }
                        }
                    }
                }

                // D. StokBarkodlari tablosu migration + mevcut veri geçişi:
                // Önceden tek barkod Stoklar.Barkod alanında tutuluyordu. Artık her barkod StokBarkodlari tablosundan
                // taranabilmek için geriye dönük uyum adına mevcut barkodları tabloya aktaran INSERT eklendi.
                using (var cmdSb = conn.CreateCommand())
                {
                    // The unique index on Barkod uses TR_NOCASE, so INSERT OR IGNORE skips a code
                    // already held by another stock, including one differing only by Turkish case;
                    // copied codes are trimmed, become the default barcode with multiplier 1 and
                    // no special price, and a blank unit becomes 'Adet'. The AnaStokID index
                    // depends on step A having added that column.
                    cmdSb.CommandText = @"
                        CREATE TABLE IF NOT EXISTS StokBarkodlari (
                            BarkodID INTEGER PRIMARY KEY AUTOINCREMENT,
                            StokID INTEGER NOT NULL,
                            Barkod TEXT NOT NULL COLLATE TR_NOCASE,
                            Birim TEXT NOT NULL DEFAULT 'Adet' COLLATE TR_NOCASE,
                            Carpan DECIMAL(18, 4) NOT NULL DEFAULT 1,
                            OzelSatisFiyati DECIMAL(18, 2) NOT NULL DEFAULT 0,
                            VarsayilanMi BIT NOT NULL DEFAULT 0,
                            Aciklama TEXT COLLATE TR_NOCASE,
                            KayitTarihi DATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
                        );
                        CREATE UNIQUE INDEX IF NOT EXISTS IX_StokBarkodlari_Barkod ON StokBarkodlari(Barkod);
                        CREATE INDEX IF NOT EXISTS IX_StokBarkodlari_StokID ON StokBarkodlari(StokID);
                        CREATE INDEX IF NOT EXISTS IX_Stoklar_AnaStokID ON Stoklar(AnaStokID);

                        INSERT OR IGNORE INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                        SELECT s.StokID, TRIM(s.Barkod), IFNULL(NULLIF(TRIM(s.Birim), ''), 'Adet'), 1, 0, 1, 'Ana Barkod'
                        FROM Stoklar s
                        WHERE s.Barkod IS NOT NULL AND TRIM(s.Barkod) <> ''
                          AND NOT EXISTS (SELECT 1 FROM StokBarkodlari sb WHERE sb.Barkod = TRIM(s.Barkod));
                    ";
                    // A failure stops this batch at that statement and is ignored; statements that
                    // already ran stay applied.
                    try { cmdSb.ExecuteNonQuery(); } catch { }
                }

                // E. vw_StokListesi, vw_CariListesi, vw_CariEkstre ve KasaHareketleri view'larının tanımlanması
                using (var cmdViews = conn.CreateCommand())
                {
                    // Views are dropped and recreated on each call so their text follows this
                    // code. vw_StokListesi hides variant master cards and sums GİRİŞ as plus and
                    // ÇIKIŞ as minus through HareketYonu's TR_NOCASE collation, so case variants
                    // count; KritikMi is 1 only when KritikStok is above 0 and stock is at or
                    // below it: KritikStok 5 with stock 5 gives 1, KritikStok 0 always gives 0.
                    cmdViews.CommandText = @"
                        DROP VIEW IF EXISTS vw_StokListesi;
                        CREATE VIEW vw_StokListesi AS
                        SELECT 
                            s.StokID,
                            s.StokKodu,
                            s.Barkod,
                            s.StokAdi,
                            s.Kategori,
                            s.Marka,
                            s.Model,
                            s.RafKodu,
                            s.Birim,
                            s.AlisFiyati,
                            s.SatisFiyati,
                            s.KdvOrani,
                            s.KritikStok,
                            s.AktifMi,
                            IFNULL(s.KirmiziListe, 0) AS [KirmiziListe],
                            s.AnaStokID,
                            s.VaryantRenk,
                            s.VaryantBeden,
                            s.VaryantKavala,
                            IFNULL((SELECT SUM(CASE WHEN sh.HareketYonu = 'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = 'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                    FROM StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS [MevcutStok],
                            CASE WHEN IFNULL((SELECT SUM(CASE WHEN sh.HareketYonu = 'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = 'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                              FROM StokHareketleri sh WHERE sh.StokID = s.StokID), 0) <= s.KritikStok AND s.KritikStok > 0 THEN 1 ELSE 0 END AS [KritikMi],
                            s.KayitTarihi
                        FROM Stoklar s
                        WHERE IFNULL(s.VaryantAnaKartiMi, 0) = 0;

                        DROP VIEW IF EXISTS vw_CariListesi;
                        CREATE VIEW vw_CariListesi AS
                        SELECT
                            c.CariID,
                            c.CariKodu,
                            c.CariTipi AS Tipi,
                            c.AdSoyad AS [Müşteri Adı],
                            c.Telefon,
                            IFNULL(c.BorcLimiti, 0) AS Limiti,
                            IFNULL((SELECT SUM(CASE WHEN h.IslemTipi = 'Borç' THEN h.Tutar WHEN h.IslemTipi = 'Alacak' THEN -h.Tutar ELSE 0 END)
                                    FROM CariHareketler AS h WHERE h.CariID = c.CariID), 0) AS [Güncel Bakiye],
                            (SELECT MAX(Tarih) FROM CariHareketler AS h WHERE h.CariID = c.CariID) AS [Son İşlem T.],
                            c.KayitTarihi AS [Kayıt Tarihi],
                            c.AktifMi,
                            IFNULL(c.KirmiziListe, 0) AS KirmiziListe
                        FROM Cariler AS c
                        WHERE c.CariTipi != 'Kasa';

                        DROP VIEW IF EXISTS vw_CariEkstre;
                        CREATE VIEW vw_CariEkstre AS
                        SELECT
                            h.CariID,
                            h.HareketID,
                            ROW_NUMBER() OVER(PARTITION BY h.CariID ORDER BY h.Tarih ASC, h.HareketID ASC) AS [SıraNo],
                            h.Tarih,
                            h.Aciklama AS [Açıklama],
                            IFNULL(h.Miktar, 1) AS [Adet],
                            IFNULL(h.BirimFiyat, h.Tutar) AS [B.Fiyat],
                            CASE WHEN h.IslemTipi = 'Borç' THEN h.Tutar ELSE 0 END AS Borc,
                            CASE WHEN h.IslemTipi = 'Alacak' THEN h.Tutar ELSE 0 END AS Alacak,
                            SUM(CASE WHEN h.IslemTipi = 'Borç' THEN h.Tutar WHEN h.IslemTipi = 'Alacak' THEN -h.Tutar ELSE 0 END)
                                OVER (PARTITION BY h.CariID ORDER BY h.Tarih ASC, h.HareketID ASC) AS KalanBakiye
                        FROM CariHareketler AS h;

                        DROP VIEW IF EXISTS KasaHareketleri;
                        CREATE VIEW KasaHareketleri AS
                        SELECT
                            ch.HareketID,
                            ch.Tarih,
                            CASE WHEN ch.IslemTipi = 'Alacak' THEN 'Nakit Giriş' ELSE 'Nakit Çıkış' END AS IslemTipi,
                            ch.Tutar,
                            ch.Aciklama
                        FROM CariHareketler ch
                        INNER JOIN Cariler c ON c.CariID = ch.CariID
                        WHERE c.CariTipi = 'Kasa';
                    ";
                    // A failing view ends the batch there, so later views stay undefined until a
                    // run succeeds. vw_CariListesi also leaves out accounts whose CariTipi is
                    // NULL, because NULL != 'Kasa' is not true. In vw_CariEkstre, SıraNo and
                    // KalanBakiye share one order (date, then HareketID), so Borç 100 then Alacak
                    // 30 shows balances 100 then 70. KasaHareketleri labels Kasa accounts' Alacak
                    // rows 'Nakit Giriş' and all others 'Nakit Çıkış'.
                    try { cmdViews.ExecuteNonQuery(); } catch { }
                }
            }
            catch
            {
            }
        }
    }
}
