/*
 * Shared state and helpers for an HTTP API served through HttpListener, plus one endpoint that
 * returns a customer's latest orders with their line items. The endpoint finds the customer by id
 * or by exact name, gathers the newest field quotes and legacy documents, keeps the five newest,
 * and attaches each one's lines before writing camelCase JSON. The JSON body readers accept
 * several alternative keys and loose value types, and return defaults instead of failing on
 * missing or unparsable values. The DataRow readers work the same way over a list of candidate
 * column names.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using Net = System.Net;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Only the naming policy is set, so property names are camelCased and all other settings
        /// keep their defaults.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOutOpts = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        private static readonly object _secretLock = new();
        private static readonly object _extSchemaLock = new();

        /// <summary>
        /// Keyed by user id, and each entry pairs a user record with a UTC expiry time.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, (AuthUserInfo User, DateTime ValidUntilUtc)> _userCache =
            new System.Collections.Concurrent.ConcurrentDictionary<int, (AuthUserInfo User, DateTime ValidUntilUtc)>();

        /// <summary>
        /// Keys are compared ordinally, so keys that differ only in case are separate entries.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, DateTime> _sessionTouchMap =
            new System.Collections.Concurrent.ConcurrentDictionary<string, DateTime>(StringComparer.Ordinal);

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, AIAssistantHelper> _aiSessions =
            new System.Collections.Concurrent.ConcurrentDictionary<int, AIAssistantHelper>();

        /// <summary>
        /// Used by ParseDateNullable as the second culture to try.
        /// </summary>
        private static readonly CultureInfo _trCulture = new CultureInfo("tr-TR");

        private sealed class AuthUserInfo
        {
            public int KullaniciID { get; set; }
            public string KullaniciAdi { get; set; } = string.Empty;
            public string AdSoyad { get; set; } = string.Empty;
            public string Yetki { get; set; } = string.Empty;
            public string YetkiDetayJson { get; set; } = string.Empty;
            public bool IsActive { get; set; }
            public bool IsAdmin { get; set; }
            public string RolAdi { get; set; } = "Özel";
            public YetkiDetayModel Permissions { get; set; } = new YetkiDetayModel();
            /// <summary>
            /// Keys are looked up case-insensitively.
            /// </summary>
            public Dictionary<string, bool> MobilPermMap { get; set; } = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Falls back to the user name when the full name is null, empty or whitespace.
            /// </summary>
            public string DisplayName => string.IsNullOrWhiteSpace(AdSoyad) ? KullaniciAdi : AdSoyad;
        }

        private sealed class TokenPayload
        {
            public string u { get; set; } = string.Empty;
            public int uid { get; set; }
            public long iat { get; set; }
            public long exp { get; set; }
        }

		/// <summary>
		/// Responds 400 only when neither a customer id nor a name is given. A name that matches no
		/// active customer still proceeds, matching quotes by their stored mobile customer name.
		/// Headers whose line query returns no rows are dropped, so fewer than five orders may be
		/// returned.
		/// </summary>
		private static async Task HandleSahaSonSiparislerAsync(Net.HttpListenerRequest req, Net.HttpListenerResponse resp, SqlConnection conn)
		{
			string cariAdQ = (req.QueryString["cari"] ?? string.Empty).Trim();
            // A missing or non-numeric cariId becomes 0, which the code below treats as no id.
            int cariId = int.TryParse(req.QueryString["cariId"], out int _cid) ? _cid : 0;

            // When the name matches an active customer, the resolved id and the stored spelling
            // replace the query values. When it matches none, cariId stays 0 and the raw name is
            // kept.
            if (cariId <= 0 && !string.IsNullOrWhiteSpace(cariAdQ))
			{
				string sqlC = DatabaseHelper.IsSqlite
					? "SELECT CariID, AdSoyad FROM Cariler WHERE AktifMi = 1 AND UPPER(AdSoyad) = UPPER(@ad) LIMIT 1"
					: "SELECT TOP 1 CariID, AdSoyad FROM Cariler WHERE AktifMi = 1 AND UPPER(AdSoyad) = UPPER(@ad)";
				using var cmdC = new SqlCommand(sqlC, conn);
				cmdC.Parameters.AddWithValue("@ad", cariAdQ);
				// This reader is disposed at the end of the if block, so it is closed before the
				// next command runs on the same connection.
				using var drc = await cmdC.ExecuteReaderAsync();
				if (await drc.ReadAsync())
				{
					cariId = Convert.ToInt32(drc["CariID"]);
					cariAdQ = drc["AdSoyad"]?.ToString() ?? cariAdQ;
				}
			}

			if (cariId <= 0 && string.IsNullOrWhiteSpace(cariAdQ))
			{
				WriteJson(resp, new { success = false, message = "Lütfen önce bir müşteri seçiniz." }, 400);
				return;
			}

			var headers = new List<(int id, string src, string no, DateTime tarih, decimal tutar, string odeme)>();

			// Exactly one of these two fragments is empty, so the row limit is written in the
			// syntax of the active dialect.
			string top5 = DatabaseHelper.IsSqlite ? "" : "TOP 5";
			string lim5 = DatabaseHelper.IsSqlite ? "LIMIT 5" : "";
			// The id condition is added only when an id is known. The @ad <> '' guard stops an
			// empty name from matching quotes whose mobile name is blank. A null TeklifTuru counts
			// as a pending quote and is kept.
			string sqlT = $@"
                SELECT {top5} TeklifID, TeklifNo, Tarih, GenelToplam, COALESCE(OdemeSekli, N'') AS OdemeSekli
                FROM dbo.SahaTeklifleri
                WHERE COALESCE(TeklifTuru, N'BekleyenTeklif') <> N'HariciTeklif'
                  AND COALESCE(Durum, N'') <> N'Iptal'
                  AND ({(cariId > 0 ? "CariID = @cid OR " : "")}(@ad <> N'' AND UPPER(COALESCE(MobilCariAdi, N'')) = UPPER(@ad)))
                ORDER BY Tarih DESC, TeklifID DESC {lim5}";
			using var cmdT = new SqlCommand(sqlT, conn);
            if (cariId > 0)
                cmdT.Parameters.AddWithValue("@cid", cariId);
            cmdT.Parameters.AddWithValue("@ad", cariAdQ);
			// The block closes this reader before the legacy query runs on the same connection.
			using (var dr = await cmdT.ExecuteReaderAsync())
			{
				while (await dr.ReadAsync())
				{
					headers.Add((Convert.ToInt32(dr["TeklifID"]), "SAHA_TEKLIF", dr["TeklifNo"]?.ToString() ?? "", Convert.ToDateTime(dr["Tarih"]), Convert.ToDecimal(dr["GenelToplam"]), dr["OdemeSekli"]?.ToString() ?? ""));
				}
			}

			// Legacy documents are only fetched by customer id, so a request that matched by name
			// alone returns field quotes only. The five newest legacy documents are added next to
			// the quotes, and the merge below keeps the latest five of both.
			if (cariId > 0)
			{
				// Only four document types qualify. FisTuru is stored in the tuple's payment slot,
				// so for legacy rows odemeTipi carries the document type.
				string sqlF = @"
                    SELECT " + top5 + @" FisID, FisNo, Tarih, GenelToplam, FisTuru
                    FROM Fisler
                    WHERE CariID = @cid AND FisTuru IN (N'Satış Faturası', N'Saha Siparişi', N'Hızlı Satış', N'Bekleyen Teklif')
                    ORDER BY Tarih DESC, FisID DESC " + lim5;
				using var cmdF = new SqlCommand(sqlF, conn);
				cmdF.Parameters.AddWithValue("@cid", cariId);
				using var drF = await cmdF.ExecuteReaderAsync();
				while (await drF.ReadAsync())
				{
					headers.Add((Convert.ToInt32(drF["FisID"]), "LEGACY_FIS", drF["FisNo"]?.ToString() ?? "", Convert.ToDateTime(drF["Tarih"]), Convert.ToDecimal(drF["GenelToplam"]), drF["FisTuru"]?.ToString() ?? ""));
				}
			}

			var siparisler = new List<object>();
			// With five quotes and five legacy documents there are ten headers, and the five
			// newest by date are kept. OrderByDescending is stable, so when dates tie, quotes keep
			// their place ahead of legacy documents.
			foreach (var h in headers.OrderByDescending(x => x.tarih).Take(5))
			{
                var kalemler = new List<object>();
				// One line query runs per header. Quote lines take their unit from the line and
				// then from the stock record, while legacy lines take it only from stock.
				// GuncelFiyat is the stock's current sale price, or the line's own price when
				// there is no stock match.
				string sqlKalemler = h.src == "SAHA_TEKLIF"
					? @"SELECT COALESCE(sk.StokID, 0) AS StokID, COALESCE(sk.Barkod, s.Barkod, N'') AS Barkod,
                               sk.UrunAdi, COALESCE(sk.Birim, s.Birim, N'Adet') AS Birim,
                               sk.Miktar, sk.BirimFiyat, COALESCE(s.SatisFiyati, sk.BirimFiyat) AS GuncelFiyat,
                               sk.KdvOrani
                        FROM dbo.SahaTeklifKalemleri sk
                        LEFT JOIN Stoklar s ON sk.StokID = s.StokID
                        WHERE sk.TeklifID = @id ORDER BY sk.TeklifKalemID"
					: @"SELECT COALESCE(fk.StokID, 0) AS StokID, COALESCE(fk.Barkod, s.Barkod, N'') AS Barkod,
                               fk.UrunAdi, COALESCE(s.Birim, N'Adet') AS Birim,
                               fk.Miktar, fk.BirimFiyat, COALESCE(s.SatisFiyati, fk.BirimFiyat) AS GuncelFiyat,
                               fk.KdvOrani
                        FROM FisKalemleri fk
                        LEFT JOIN Stoklar s ON fk.StokID = s.StokID
                        WHERE fk.FisID = @id ORDER BY fk.KalemID";
                using var cmdK = new SqlCommand(sqlKalemler, conn);
                cmdK.Parameters.AddWithValue("@id", h.id);
                // Declared inside the loop body, so each reader is disposed before the next
                // header's query runs.
                using var drK = await cmdK.ExecuteReaderAsync();
                while (await drK.ReadAsync())
                {
                    kalemler.Add(new
                    {
                        stokId = Convert.ToInt32(drK["StokID"]),
                        barkod = drK["Barkod"]?.ToString() ?? "",
                        stokAdi = drK["UrunAdi"]?.ToString() ?? "",
                        birim = drK["Birim"]?.ToString() ?? "Adet",
                        miktar = Convert.ToDecimal(drK["Miktar"]),
                        birimFiyat = Convert.ToDecimal(drK["BirimFiyat"]),
                        guncelFiyat = Convert.ToDecimal(drK["GuncelFiyat"]),
                        kdvOrani = Convert.ToDecimal(drK["KdvOrani"])
                    });
                }

                if (kalemler.Count > 0)
                {
                    siparisler.Add(new
                    {
                        ozetId = h.id,
                        kaynak = h.src,
                        no = h.no,
                        tarih = h.tarih.ToString("dd.MM.yyyy HH:mm"),
                        tutar = h.tutar,
                        odemeTipi = h.odeme,
                        kalemSayisi = kalemler.Count,
                        kalemler
                    });
                }
            }
			// cariId is 0 here when the customer was matched only by the quote's mobile name.
			WriteJson(resp, new { success = true, cariId, cariAdi = cariAdQ, siparisler = siparisler }, 200);
		}

		/// <summary>
		/// Closes the response after writing, so it must be the last thing a handler does with
		/// resp. The byte length is set as ContentLength64 before the body is written.
		/// </summary>
		internal static void WriteJson(Net.HttpListenerResponse resp, object data, int statusCode = 200)
        {
            resp.StatusCode = statusCode;
            string json = JsonSerializer.Serialize(data, _jsonOutOpts);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            resp.ContentLength64 = buffer.Length;
            resp.OutputStream.Write(buffer, 0, buffer.Length);
            resp.Close();
        }

        /// <summary>
        /// An empty or whitespace body yields an empty object, so the Get* helpers return their
        /// defaults. Invalid JSON throws JsonException. Clone detaches the element from the
        /// undisposed JsonDocument.
        /// </summary>
        internal static async Task<JsonElement> ReadBodyElementAsync(Net.HttpListenerRequest req)
        {
            using var sr = new StreamReader(req.InputStream, Encoding.UTF8);
            string raw = await sr.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(raw))
                return JsonDocument.Parse("{}").RootElement;
            return JsonDocument.Parse(raw).RootElement.Clone();
        }

        /// <summary>
        /// The first key holding a string or a number wins. Other kinds, such as null or bool, fall
        /// through to the next key. A number comes back as its raw text, so 12.50 gives "12.50".
        /// </summary>
        internal static string GetStr(JsonElement el, params string[] keys)
        {
            if (el.ValueKind != JsonValueKind.Object) return string.Empty;
            foreach (var k in keys)
            {
                if (!el.TryGetProperty(k, out var p)) continue;
                if (p.ValueKind == JsonValueKind.String) return p.GetString() ?? string.Empty;
                if (p.ValueKind == JsonValueKind.Number) return p.GetRawText();
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing or unparsable value gives 0, so callers cannot tell it apart from an explicit
        /// 0.
        /// </summary>
        internal static int GetInt(JsonElement el, params string[] keys) => GetIntN(el, keys) ?? 0;

        private static int? GetIntN(JsonElement el, params string[] keys)
        {
            if (el.ValueKind != JsonValueKind.Object) return null;
            foreach (var k in keys)
            {
                if (!el.TryGetProperty(k, out var p)) continue;
                // A number that does not fit Int32, such as 3.5, fails here and the next key is
                // tried.
                if (p.ValueKind == JsonValueKind.Number && p.TryGetInt32(out var n)) return n;
                if (p.ValueKind == JsonValueKind.String && int.TryParse(p.GetString(), out var ns)) return ns;
            }
            return null;
        }

        internal static decimal GetDec(JsonElement el, params string[] keys) => GetDecN(el, keys) ?? 0m;

        private static decimal? GetDecN(JsonElement el, params string[] keys)
        {
            if (el.ValueKind != JsonValueKind.Object) return null;
            foreach (var key in keys)
            {
                if (!el.TryGetProperty(key, out var p)) continue;
                if (p.ValueKind == JsonValueKind.Number && p.TryGetDecimal(out var d)) return d;
                // A string returns at once, even when it cannot be parsed (giving 0), so later
                // keys are not tried. This differs from GetIntN.
                if (p.ValueKind == JsonValueKind.String) return ParseDecimalFlexible(p.GetString());
            }
            return null;
        }

        internal static bool GetBool(JsonElement el, params string[] keys)
        {
            if (el.ValueKind != JsonValueKind.Object) return false;
            foreach (var k in keys)
            {
                if (!el.TryGetProperty(k, out var p)) continue;
                if (p.ValueKind == JsonValueKind.True) return true;
                if (p.ValueKind == JsonValueKind.False) return false;
                // Strings such as "true" or "False" are accepted. "1", "yes" and unparsable
                // strings move on to the next key.
                if (p.ValueKind == JsonValueKind.String && bool.TryParse(p.GetString(), out var bs)) return bs;
            }
            return false;
        }

        private static decimal ParseDecimalFlexible(string? raw)
        {
            // Only plain spaces are removed. With both separators present, dots are treated as
            // thousands separators: "1.234,56" becomes "1234.56". A comma alone becomes the
            // decimal point, so "12,5" gives 12.5. Dots alone are left as they are, so "1.234"
            // gives 1.234.
            string t = (raw ?? "").Trim().Replace(" ", "");
            if (string.IsNullOrEmpty(t)) return 0m;
            if (t.Contains(",") && t.Contains("."))
                t = t.Replace(".", "").Replace(",", ".");
            else if (t.Contains(","))
                t = t.Replace(",", ".");
            // NumberStyles.Any also accepts signs, currency symbols and parentheses. Any failure
            // gives 0, not an error.
            if (!decimal.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d)) return 0m;
            return d;
        }

        private static DateTime? ParseDateNullable(string? raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return null;
            // The invariant culture is tried first, so a string valid in both cultures is read
            // month-first. Only strings the invariant culture rejects get the day-first reading of
            // tr-TR. Values without an offset are taken as local time.
            if (DateTime.TryParse(raw.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime d)) return d;
            if (DateTime.TryParse(raw.Trim(), _trCulture, DateTimeStyles.AssumeLocal, out d)) return d;
            return null;
        }

        private static bool MatchesSearch(string q, params string[] fields)
        {
            // A blank query matches everything. Otherwise it is a case-insensitive substring match
            // against any non-empty field.
            if (string.IsNullOrWhiteSpace(q)) return true;
            foreach (var f in fields)
            {
                if (string.IsNullOrEmpty(f)) continue;
                if (f.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            }
            return false;
        }

        private static string RowStr(DataRow r, params string[] cols)
        {
            foreach (var c in cols)
            {
                // Columns missing from the table are skipped rather than throwing. The first
                // present, non-null column wins.
                if (r.Table.Columns.Contains(c) && r[c] != DBNull.Value)
                    return r[c]?.ToString() ?? "";
            }
            return "";
        }

        private static decimal RowDec(DataRow r, params string[] cols)
        {
            foreach (var c in cols)
            {
                // Parses the cell's text with the current culture. An unparsable value moves on to
                // the next column, and 0 is returned when none parse.
                if (r.Table.Columns.Contains(c) && r[c] != DBNull.Value && decimal.TryParse(r[c].ToString(), out var d))
                    return d;
            }
            return 0;
        }

        private static int RowInt(DataRow r, params string[] cols)
        {
            foreach (var c in cols)
            {
                // A cell holding a fractional value such as "5.0" fails int.TryParse and falls
                // through to the next column.
                if (r.Table.Columns.Contains(c) && r[c] != DBNull.Value && int.TryParse(r[c].ToString(), out var i))
                    return i;
            }
            return 0;
        }

        private static DateTime RowDate(DataRow r, params string[] cols)
        {
            foreach (var c in cols)
            {
                // Unlike the other readers, a present non-date value throws from
                // Convert.ToDateTime instead of being skipped.
                if (r.Table.Columns.Contains(c) && r[c] != DBNull.Value)
                    return Convert.ToDateTime(r[c]);
            }
            // When no candidate column has a value, today's local date at midnight is returned.
            return DateTime.Today;
        }
    }
}
