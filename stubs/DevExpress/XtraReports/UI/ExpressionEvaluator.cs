// Stand-in for DevExpress (not served here): evaluates the report expressions the files write ([Field], [A.B], 'text', Concat, Iif, IsNullOrEmpty, FormatString, + - * /, comparisons). Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.XtraReports.UI
{
    internal static class ExpressionEvaluator
    {
        public static object Evaluate(string expression, DataScope scope)
        {
            if (string.IsNullOrWhiteSpace(expression)) return null;
            var p = new Parser(expression, scope);
            var v = p.ParseExpression();
            p.ExpectEnd();
            return v;
        }

        /// <summary>
        /// Reads a field path such as "Kalemler" or "Dekont.MakbuzTipi" from the current record,
        /// falling back to the master records. Unknown fields give null.
        /// </summary>
        public static object Lookup(DataScope scope, string path)
        {
            if (string.IsNullOrEmpty(path)) return scope?.Record;
            var parts = path.Split('.');
            for (var s = scope; s != null; s = s.Parent)
            {
                if (TryMember(s.Record, parts[0], out object v))
                {
                    for (int i = 1; i < parts.Length && v != null; i++)
                        v = TryMember(v, parts[i], out object next) ? next : null;
                    return v;
                }
            }
            // The page arguments are fixed in this stub, so every page reads as index 0 of a
            // one-page document; DevExpress instead supplies the actual zero-based page index and
            // page count while the report prints.
            if (path == "Arguments.PageIndex") return 0;
            if (path == "Arguments.PageCount") return 1;
            return null;
        }

        private static bool TryMember(object obj, string name, out object value)
        {
            value = null;
            if (obj == null || obj == DBNull.Value) return false;
            if (obj is DataRow row)
            {
                if (!row.Table.Columns.Contains(name)) return false;
                value = row[name];
                return true;
            }
            if (obj is IDictionary dict)
            {
                if (!dict.Contains(name)) return false;
                value = dict[name];
                return true;
            }
            var props = TypeDescriptor.GetProperties(obj);
            var pd = props[name] ?? props.Cast<PropertyDescriptor>().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (pd == null) return false;
            value = pd.GetValue(obj);
            if (value == DBNull.Value) value = null;
            return true;
        }

        private sealed class Parser
        {
            private readonly string _s;
            private readonly DataScope _scope;
            private int _i;

            public Parser(string s, DataScope scope)
            {
                _s = s;
                _scope = scope;
            }

            public void ExpectEnd()
            {
                SkipWs();
                if (_i < _s.Length) throw new FormatException("İfadede beklenmeyen karakter: '" + _s.Substring(_i) + "'");
            }

            public object ParseExpression() => ParseOr();

            private object ParseOr()
            {
                var l = ParseAnd();
                while (Word("or") || Op("||")) { var r = ParseAnd(); l = Truth(l) || Truth(r); }
                return l;
            }

            private object ParseAnd()
            {
                var l = ParseNot();
                while (Word("and") || Op("&&")) { var r = ParseNot(); l = Truth(l) && Truth(r); }
                return l;
            }

            private object ParseNot()
            {
                if (Word("not") || (Peek('!') && !PeekAt(1, '='))) { if (Peek('!')) _i++; return !Truth(ParseNot()); }
                return ParseCompare();
            }

            private object ParseCompare()
            {
                var l = ParseAdd();
                foreach (var op in new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" })
                {
                    if (!Op(op)) continue;
                    var r = ParseAdd();
                    int c = Compare(l, r);
                    switch (op)
                    {
                        case "=": case "==": return c == 0;
                        case "!=": case "<>": return c != 0;
                        case "<": return c < 0;
                        case ">": return c > 0;
                        case "<=": return c <= 0;
                        default: return c >= 0;
                    }
                }
                return l;
            }

            private object ParseAdd()
            {
                var l = ParseMul();
                while (true)
                {
                    if (Op("+"))
                    {
                        var r = ParseMul();
                        if (l is string || r is string || !IsNumeric(l) || !IsNumeric(r)) l = Str(l) + Str(r);
                        else l = Num(l) + Num(r);
                    }
                    else if (Op("-")) { var r = ParseMul(); l = Num(l) - Num(r); }
                    else return l;
                }
            }

            private object ParseMul()
            {
                var l = ParseUnary();
                while (true)
                {
                    if (Op("*")) l = Num(l) * Num(ParseUnary());
                    else if (Op("/")) { var d = Num(ParseUnary()); l = d == 0 ? (object)null : Num(l) / d; }
                    else if (Op("%")) { var d = Num(ParseUnary()); l = d == 0 ? (object)null : Num(l) % d; }
                    else return l;
                }
            }

            private object ParseUnary()
            {
                if (Op("-")) return -Num(ParseUnary());
                if (Op("+")) return Num(ParseUnary());
                return ParsePrimary();
            }

            private object ParsePrimary()
            {
                SkipWs();
                if (_i >= _s.Length) throw new FormatException("İfade eksik.");
                char c = _s[_i];
                if (c == '(')
                {
                    _i++;
                    var v = ParseExpression();
                    Expect(')');
                    return v;
                }
                if (c == '\'') return ReadString();
                if (c == '[')
                {
                    int end = _s.IndexOf(']', _i + 1);
                    if (end < 0) throw new FormatException("']' eksik.");
                    string path = _s.Substring(_i + 1, end - _i - 1).Trim();
                    _i = end + 1;
                    return Lookup(_scope, path);
                }
                if (c == '#')
                {
                    int end = _s.IndexOf('#', _i + 1);
                    if (end < 0) throw new FormatException("'#' eksik.");
                    string d = _s.Substring(_i + 1, end - _i - 1);
                    _i = end + 1;
                    return DateTime.Parse(d, CultureInfo.InvariantCulture);
                }
                if (char.IsDigit(c) || c == '.')
                {
                    int st = _i;
                    while (_i < _s.Length && (char.IsDigit(_s[_i]) || _s[_i] == '.')) _i++;
                    if (_i < _s.Length && "mMdDfF".IndexOf(_s[_i]) >= 0) _i++;
                    string num = _s.Substring(st, _i - st).TrimEnd('m', 'M', 'd', 'D', 'f', 'F');
                    if (!num.Contains('.') && int.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out int iv)) return iv;
                    return decimal.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int st = _i;
                    while (_i < _s.Length && (char.IsLetterOrDigit(_s[_i]) || _s[_i] == '_')) _i++;
                    string name = _s.Substring(st, _i - st);
                    SkipWs();
                    if (Peek('('))
                    {
                        _i++;
                        var args = new List<object>();
                        SkipWs();
                        if (!Peek(')'))
                        {
                            do { args.Add(ParseExpression()); } while (Op(","));
                        }
                        Expect(')');
                        return Call(name, args);
                    }
                    switch (name.ToLowerInvariant())
                    {
                        case "true": return true;
                        case "false": return false;
                        case "null": return null;
                    }
                    throw new FormatException("Bilinmeyen ad: " + name);
                }
                if (c == '?')
                {
                    // Report parameters are not kept; a parameter reads as empty.
                    _i++;
                    while (_i < _s.Length && (char.IsLetterOrDigit(_s[_i]) || _s[_i] == '_')) _i++;
                    return null;
                }
                throw new FormatException("İfadede beklenmeyen karakter: '" + c + "'");
            }

            private object Call(string name, List<object> a)
            {
                switch (name.ToLowerInvariant())
                {
                    case "concat":
                        return string.Concat(a.Select(Str));
                    case "iif":
                        // Iif(c1, v1, c2, v2, ..., else)
                        for (int k = 0; k + 1 < a.Count; k += 2)
                            if (Truth(a[k])) return a[k + 1];
                        return a.Count % 2 == 1 ? a[a.Count - 1] : null;
                    case "isnullorempty":
                        return a.Count == 0 || a[0] == null || Str(a[0]).Length == 0;
                    case "isnull":
                        if (a.Count >= 2) return a[0] ?? a[1];
                        return a.Count == 0 || a[0] == null;
                    case "formatstring":
                        if (a.Count == 0) return "";
                        try { return string.Format(CultureInfo.CurrentCulture, Str(a[0]), a.Skip(1).ToArray()); }
                        catch (FormatException) { return Str(a[0]); }
                    case "tostr":
                        return a.Count > 0 ? Str(a[0]) : "";
                    case "trim":
                        return a.Count > 0 ? Str(a[0]).Trim() : "";
                    case "upper":
                        return a.Count > 0 ? Str(a[0]).ToUpper(CultureInfo.CurrentCulture) : "";
                    case "lower":
                        return a.Count > 0 ? Str(a[0]).ToLower(CultureInfo.CurrentCulture) : "";
                    case "len":
                        return a.Count > 0 ? Str(a[0]).Length : 0;
                    case "round":
                        return a.Count > 1 ? Math.Round(Num(a[0]), (int)Num(a[1])) : Math.Round(a.Count > 0 ? Num(a[0]) : 0m);
                    case "abs":
                        return Math.Abs(a.Count > 0 ? Num(a[0]) : 0m);
                    case "now":
                        return DateTime.Now;
                    case "today":
                        return DateTime.Today;
                    default:
                        throw new FormatException("Bilinmeyen işlev: " + name);
                }
            }

            // ---- values ----

            private static bool IsNumeric(object v) => v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float;

            private static decimal Num(object v)
            {
                if (v == null) return 0m;
                if (v is bool b) return b ? 1m : 0m;
                try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); }
                catch { return 0m; }
            }

            private static string Str(object v) => v == null || v == DBNull.Value ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);

            private static bool Truth(object v)
            {
                if (v == null) return false;
                if (v is bool b) return b;
                if (IsNumeric(v)) return Num(v) != 0;
                return Str(v).Length > 0;
            }

            private static int Compare(object l, object r)
            {
                if (l == null && r == null) return 0;
                if (l == null) return -1;
                if (r == null) return 1;
                if (IsNumeric(l) && IsNumeric(r)) return Num(l).CompareTo(Num(r));
                if (l is DateTime dl && r is DateTime dr) return dl.CompareTo(dr);
                if (l is bool bl && r is bool br) return bl.CompareTo(br);
                return string.Compare(Str(l), Str(r), StringComparison.CurrentCulture);
            }

            // ---- lexing ----

            private string ReadString()
            {
                _i++; // opening quote
                var sb = new StringBuilder();
                while (_i < _s.Length)
                {
                    char c = _s[_i++];
                    if (c == '\'')
                    {
                        if (_i < _s.Length && _s[_i] == '\'') { sb.Append('\''); _i++; continue; }
                        return sb.ToString();
                    }
                    sb.Append(c);
                }
                throw new FormatException("Kapanmayan metin: '" + sb + "'");
            }

            private void SkipWs()
            {
                while (_i < _s.Length && char.IsWhiteSpace(_s[_i])) _i++;
            }

            private bool Peek(char c) => _i < _s.Length && _s[_i] == c;

            private bool PeekAt(int offset, char c) => _i + offset < _s.Length && _s[_i + offset] == c;

            private bool Op(string op)
            {
                SkipWs();
                if (string.CompareOrdinal(_s, _i, op, 0, op.Length) != 0) return false;
                _i += op.Length;
                return true;
            }

            private bool Word(string w)
            {
                SkipWs();
                if (_i + w.Length > _s.Length || string.Compare(_s, _i, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                if (_i + w.Length < _s.Length && (char.IsLetterOrDigit(_s[_i + w.Length]) || _s[_i + w.Length] == '_')) return false;
                _i += w.Length;
                return true;
            }

            private void Expect(char c)
            {
                SkipWs();
                if (!Peek(c)) throw new FormatException("'" + c + "' bekleniyordu.");
                _i++;
            }
        }
    }
}
