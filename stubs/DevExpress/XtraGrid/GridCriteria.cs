// Stand-in for DevExpress (not served here): a small evaluator for the grid's filter strings
// ("[Durum] = 'Aktif'", "[A] <> 0 AND ([B] > 0 OR Contains([C], 'x'))"). Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    internal sealed class GridCriteria
    {
        private readonly Func<Func<string, object>, object> eval;
        private GridCriteria(Func<Func<string, object>, object> eval) { this.eval = eval; }

        public bool Matches(Func<string, object> getValue) => Truthy(eval(getValue));

        public static GridCriteria Parse(string text) => new GridCriteria(new Parser(text).ParseAll());

        private static bool Truthy(object v)
        {
            if (v is bool b) return b;
            if (v == null || v is DBNull) return false;
            if (ColumnView.IsNumeric(v)) return Convert.ToDecimal(v) != 0;
            return true;
        }

        private enum Tok { End, Field, String, Number, Ident, Op, LParen, RParen, Comma }

        private sealed class Parser
        {
            private readonly string s;
            private int pos;
            private Tok tok;
            private string val;

            public Parser(string s) { this.s = s; Next(); }

            public Func<Func<string, object>, object> ParseAll()
            {
                var e = ParseOr();
                if (tok != Tok.End) throw new FormatException("Filtre ifadesi çözümlenemedi: " + s);
                return e;
            }

            private void Next()
            {
                while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
                if (pos >= s.Length) { tok = Tok.End; val = null; return; }
                char c = s[pos];
                if (c == '[')
                {
                    int end = s.IndexOf(']', pos + 1);
                    if (end < 0) throw new FormatException("']' eksik: " + s);
                    val = s.Substring(pos + 1, end - pos - 1);
                    pos = end + 1; tok = Tok.Field; return;
                }
                if (c == '\'' || c == '"')
                {
                    var sb = new StringBuilder();
                    pos++;
                    while (pos < s.Length)
                    {
                        if (s[pos] == c)
                        {
                            if (pos + 1 < s.Length && s[pos + 1] == c) { sb.Append(c); pos += 2; continue; }
                            break;
                        }
                        sb.Append(s[pos++]);
                    }
                    pos++;
                    val = sb.ToString(); tok = Tok.String; return;
                }
                if (char.IsDigit(c) || (c == '-' && pos + 1 < s.Length && char.IsDigit(s[pos + 1]) && PrevAllowsSign()))
                {
                    int start = pos++;
                    while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) pos++;
                    // One trailing type suffix (m, d, f or l) is skipped and dropped, so the
                    // literal's type comes only from a dot: 5 and 5m both become a long and 5.0
                    // becomes a decimal, unlike the DevExpress criteria language, where the suffix
                    // picks the literal's type.
                    if (pos < s.Length && "mMdDfFlL".IndexOf(s[pos]) >= 0) pos++;
                    val = s.Substring(start, pos - start).TrimEnd('m', 'M', 'd', 'D', 'f', 'F', 'l', 'L');
                    tok = Tok.Number; return;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int start = pos;
                    // A #...# date literal stays text here, unlike DevExpress, where it parses to
                    // a DateTime; it is compared as a date only when the other operand is already
                    // a DateTime, and otherwise as a string.
                    if (c == '#')
                    {
                        int end = s.IndexOf('#', pos + 1);
                        val = s.Substring(pos + 1, end - pos - 1);
                        pos = end + 1; tok = Tok.String; return;
                    }
                    while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_')) pos++;
                    val = s.Substring(start, pos - start); tok = Tok.Ident; return;
                }
                if (c == '(') { pos++; tok = Tok.LParen; return; }
                if (c == ')') { pos++; tok = Tok.RParen; return; }
                if (c == ',') { pos++; tok = Tok.Comma; return; }
                string two = pos + 1 < s.Length ? s.Substring(pos, 2) : null;
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "==" || two == "&&" || two == "||")
                { pos += 2; val = two; tok = Tok.Op; return; }
                if ("=<>!".IndexOf(c) >= 0) { pos++; val = c.ToString(); tok = Tok.Op; return; }
                // Arithmetic operators such as + or * are not parsed here and end in this
                // exception, although the DevExpress criteria language supports them in filter
                // strings.
                throw new FormatException("Beklenmeyen karakter '" + c + "': " + s);
            }

            private bool PrevAllowsSign()
            {
                return tok == Tok.Op || tok == Tok.LParen || tok == Tok.Comma || tok == Tok.Ident;
            }

            private bool IsWord(string w) => tok == Tok.Ident && string.Equals(val, w, StringComparison.OrdinalIgnoreCase);

            private Func<Func<string, object>, object> ParseOr()
            {
                var left = ParseAnd();
                while (IsWord("or") || (tok == Tok.Op && val == "||"))
                {
                    Next();
                    var l = left; var r = ParseAnd();
                    left = g => Truthy(l(g)) || Truthy(r(g));
                }
                return left;
            }

            private Func<Func<string, object>, object> ParseAnd()
            {
                var left = ParseNot();
                while (IsWord("and") || (tok == Tok.Op && val == "&&"))
                {
                    Next();
                    var l = left; var r = ParseNot();
                    left = g => Truthy(l(g)) && Truthy(r(g));
                }
                return left;
            }

            private Func<Func<string, object>, object> ParseNot()
            {
                if (IsWord("not") || (tok == Tok.Op && val == "!"))
                {
                    Next();
                    var inner = ParseNot();
                    return g => !Truthy(inner(g));
                }
                return ParseComparison();
            }

            private Func<Func<string, object>, object> ParseComparison()
            {
                var left = ParsePrimary();
                if (IsWord("is"))
                {
                    Next();
                    bool neg = false;
                    if (IsWord("not")) { neg = true; Next(); }
                    if (!IsWord("null")) throw new FormatException("'Is Null' bekleniyordu: " + s);
                    Next();
                    var l0 = left;
                    return g => { object v = l0(g); bool isNull = v == null || v is DBNull; return neg ? !isNull : isNull; };
                }
                if (IsWord("like"))
                {
                    Next();
                    var pat = ParsePrimary();
                    var l1 = left;
                    return g => Like(l1(g), pat(g));
                }
                if (IsWord("between"))
                {
                    Next(); Expect(Tok.LParen);
                    var lo = ParseOr(); Expect(Tok.Comma); var hi = ParseOr(); Expect(Tok.RParen);
                    var l2 = left;
                    return g => { object v = l2(g); return Compare(v, lo(g)) >= 0 && Compare(v, hi(g)) <= 0; };
                }
                if (IsWord("in"))
                {
                    Next(); Expect(Tok.LParen);
                    var items = new List<Func<Func<string, object>, object>> { ParseOr() };
                    while (tok == Tok.Comma) { Next(); items.Add(ParseOr()); }
                    Expect(Tok.RParen);
                    var l3 = left;
                    return g => { object v = l3(g); foreach (var it in items) if (Equal(v, it(g))) return true; return false; };
                }
                if (tok == Tok.Op && val != "!" && val != "&&" && val != "||")
                {
                    string op = val;
                    Next();
                    var right = ParsePrimary();
                    var l = left;
                    switch (op)
                    {
                        case "=": case "==": return g => Equal(l(g), right(g));
                        case "<>": case "!=": return g => !Equal(l(g), right(g));
                        case "<": return g => Ordered(l(g), right(g), c => c < 0);
                        case "<=": return g => Ordered(l(g), right(g), c => c <= 0);
                        case ">": return g => Ordered(l(g), right(g), c => c > 0);
                        case ">=": return g => Ordered(l(g), right(g), c => c >= 0);
                    }
                }
                return left;
            }

            private void Expect(Tok t)
            {
                if (tok != t) throw new FormatException("Filtre ifadesi hatalı: " + s);
                Next();
            }

            private Func<Func<string, object>, object> ParsePrimary()
            {
                switch (tok)
                {
                    case Tok.Field: { string f = val; Next(); return g => g(f); }
                    case Tok.String: { string v = val; Next(); return g => v; }
                    case Tok.Number:
                        {
                            string v = val; Next();
                            object num = v.Contains(".") ? (object)decimal.Parse(v, CultureInfo.InvariantCulture) : long.Parse(v, CultureInfo.InvariantCulture);
                            return g => num;
                        }
                    case Tok.LParen:
                        {
                            Next();
                            var e = ParseOr();
                            Expect(Tok.RParen);
                            return e;
                        }
                    case Tok.Op when val == "-":
                        {
                            Next();
                            var inner = ParsePrimary();
                            return g => -Convert.ToDecimal(inner(g));
                        }
                    case Tok.Ident:
                        {
                            string name = val; Next();
                            if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase)) return g => true;
                            if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase)) return g => false;
                            if (string.Equals(name, "null", StringComparison.OrdinalIgnoreCase)) return g => null;
                            if (tok != Tok.LParen) return g => g(name);
                            Next();
                            var args = new List<Func<Func<string, object>, object>>();
                            if (tok != Tok.RParen)
                            {
                                args.Add(ParseOr());
                                while (tok == Tok.Comma) { Next(); args.Add(ParseOr()); }
                            }
                            Expect(Tok.RParen);
                            return Function(name, args);
                        }
                }
                throw new FormatException("Filtre ifadesi hatalı: " + s);
            }

            private Func<Func<string, object>, object> Function(string name, List<Func<Func<string, object>, object>> a)
            {
                CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
                const CompareOptions o = CompareOptions.IgnoreCase;
                Func<Func<string, object>, int, string> str = (g, i) => i < a.Count ? Text(a[i](g)) : "";
                switch (name.ToLowerInvariant())
                {
                    case "contains": return g => ci.IndexOf(str(g, 0), str(g, 1), o) >= 0;
                    case "startswith": return g => ci.IsPrefix(str(g, 0), str(g, 1), o);
                    case "endswith": return g => ci.IsSuffix(str(g, 0), str(g, 1), o);
                    case "isnull": return g => { object v = a[0](g); return v == null || v is DBNull; };
                    case "isnullorempty": return g => string.IsNullOrEmpty(str(g, 0));
                    case "upper": return g => str(g, 0).ToUpper(CultureInfo.CurrentCulture);
                    case "lower": return g => str(g, 0).ToLower(CultureInfo.CurrentCulture);
                    case "len": return g => (long)str(g, 0).Length;
                    case "trim": return g => str(g, 0).Trim();
                    case "tostr": return g => str(g, 0);
                    case "iif":
                        return g =>
                        {
                            for (int i = 0; i + 1 < a.Count; i += 2) if (Truthy(a[i](g))) return a[i + 1](g);
                            return a.Count % 2 == 1 ? a[a.Count - 1](g) : null;
                        };
                    case "today": return g => DateTime.Today;
                    case "now": return g => DateTime.Now;
                }
                // Only the function names handled above are known here; other DevExpress criteria
                // functions, such as Concat or GetYear, throw a FormatException when the filter is
                // parsed.
                throw new FormatException("Bilinmeyen filtre işlevi: " + name);
            }
        }

        private static string Text(object v) => v == null || v is DBNull ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);

        private static bool Equal(object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an && bn;
            if (a is bool ab) return ToBool(b, out bool bb) && ab == bb;
            if (b is bool bb2) return ToBool(a, out bool aa) && aa == bb2;
            if (ColumnView.IsNumeric(a) || ColumnView.IsNumeric(b))
            {
                if (TryDecimal(a, out decimal da) && TryDecimal(b, out decimal db)) return da == db;
            }
            if (a is DateTime || b is DateTime) return Compare(a, b) == 0;
            return string.Equals(Text(a), Text(b), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool Ordered(object a, object b, Func<int, bool> test)
        {
            if (a == null || a is DBNull || b == null || b is DBNull) return false;
            return test(Compare(a, b));
        }

        private static int Compare(object a, object b)
        {
            if ((ColumnView.IsNumeric(a) || ColumnView.IsNumeric(b)) && TryDecimal(a, out decimal da) && TryDecimal(b, out decimal db))
                return da.CompareTo(db);
            if (a is DateTime || b is DateTime)
            {
                DateTime x = a is DateTime ad ? ad : Convert.ToDateTime(a, CultureInfo.CurrentCulture);
                DateTime y = b is DateTime bd ? bd : Convert.ToDateTime(b, CultureInfo.CurrentCulture);
                return x.CompareTo(y);
            }
            return ColumnView.CompareValues(a, b);
        }

        private static bool TryDecimal(object v, out decimal d)
        {
            if (ColumnView.IsNumeric(v)) { d = Convert.ToDecimal(v); return true; }
            if (v is bool b) { d = b ? 1 : 0; return true; }
            return decimal.TryParse(Text(v), NumberStyles.Any, CultureInfo.InvariantCulture, out d)
                || decimal.TryParse(Text(v), NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }

        private static bool ToBool(object v, out bool b)
        {
            if (v is bool x) { b = x; return true; }
            if (ColumnView.IsNumeric(v)) { b = Convert.ToDecimal(v) != 0; return true; }
            return bool.TryParse(Text(v), out b);
        }

        private static bool Like(object value, object pattern)
        {
            string p = Text(pattern);
            var sb = new StringBuilder("^");
            foreach (char c in p)
            {
                if (c == '%') sb.Append(".*");
                else if (c == '_') sb.Append('.');
                else sb.Append(System.Text.RegularExpressions.Regex.Escape(c.ToString()));
            }
            sb.Append('$');
            return System.Text.RegularExpressions.Regex.IsMatch(Text(value), sb.ToString(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        }
    }
}
