/*
 * Rewrites one SQL Server (T-SQL) batch into text that SQLite accepts, and can split a batch that
 * begins with IF [NOT] EXISTS into a condition query and two follow-up batches. Translate first
 * swaps a few catalog queries for fixed SQLite queries. It then runs a token pass: Tokenize,
 * NormalizeBasicTokens, Detokenize. Next comes a fixed sequence of text rewrites (CAST, CONVERT,
 * DATEADD, TOP, OUTPUT, aliased UPDATE/DELETE), which find calls with regexes and parenthesis
 * counting. It ends by tokenizing again to flag text-valued operands and turn + into ||. The Tok
 * list is the shared form throughout, and Detokenize rebuilds text by joining token texts.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Holds no changing state: every member is static, and the two sets are only read after they
    /// are built.
    /// </summary>
    public static class TSqlToSqliteTranslator
    {
        /// <summary>
        /// stringParamNames holds the names, each with its @, of parameters bound as text. It
        /// decides which parameters get wrapped in DATEONLY next to a date comparison, and which +
        /// operators become ||. When it is null, no parameter counts as text.
        /// </summary>
        public static string Translate(string sql, ISet<string>? stringParamNames = null)
        {
            // Null, empty or all-blank input returns an empty string and raises no error.
            if (string.IsNullOrWhiteSpace(sql)) return string.Empty;

            // Trimming lets the ^ and $ anchors in the UPDATE/DELETE and CTE patterns below meet
            // the statement itself, not surrounding whitespace.
            string result = sql.Trim();

            // A column-catalog query is replaced whole, whatever else the batch holds. The new
            // query lists each table's columns, ordered by table name and then by column position
            // (cid), and leaves out tables named sqlite_*.
            if (result.IndexOf("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME\n" +
                       "                         FROM sqlite_master m\n" +
                       "                         JOIN pragma_table_info(m.name) p\n" +
                       "                         WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite_%'\n" +
                       "                         ORDER BY m.name, p.cid;";
            }
            // This needs both names to appear. The fixed query lists tables and views, tables
            // first because 'table' sorts before 'view'.
            if (result.IndexOf("sys.tables", StringComparison.OrdinalIgnoreCase) >= 0 &&
                result.IndexOf("sys.partitions", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "SELECT name AS [TabloAdi], type AS [Tip]\n" +
                       "                         FROM sqlite_master\n" +
                       "                         WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%'\n" +
                       "                         ORDER BY type ASC, name ASC;";
            }

            // An existence-guarded block loses its test, and its body always runs. For example,
            // "IF OBJECT_ID('T') IS NOT NULL BEGIN DROP TABLE T END" becomes "DROP TABLE T;". The
            // pattern takes the body up to the first END word that has whitespace before it.
            result = Regex.Replace(
                result,
                @"\bIF\s+OBJECT_ID\s*\([^)]*\)\s+IS\s+NOT\s+NULL\s+BEGIN\s+([\s\S]*?)\s+END\b",
                "$1;",
                RegexOptions.IgnoreCase
            );

            // Any other catalog lookup becomes a valid SQLite statement that returns zero rows.
            // This check runs after the unwrap above, so a guarded block that reads these names
            // also ends up here.
            if (Regex.IsMatch(result, CatalogLookupPattern, RegexOptions.IgnoreCase))
            {
                return "SELECT 1 WHERE 1=0;";
            }

            // The first pass works on tokens, so the renames and removals in NormalizeBasicTokens
            // never touch text inside string literals or comments.
            var tokens = Tokenize(result);

            var normalized = NormalizeBasicTokens(tokens, stringParamNames);

            // The steps below work on plain text, finding calls by regex and locating their
            // arguments by counting parentheses.
            string sqlVal = Detokenize(normalized);

            // RIGHT/LEFT run before the SUBSTRING rename; their output already uses SUBSTR, so the
            // rename leaves it as it is.
            sqlVal = RewriteRightAndLeft(sqlVal);
            sqlVal = Regex.Replace(sqlVal, @"\bSUBSTRING\s*\(", "SUBSTR(", RegexOptions.IgnoreCase);
            sqlVal = Regex.Replace(sqlVal, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);

            // CAST runs first. CONVERT is handled inside RewriteDateAddAndDiff, and it sends each
            // CAST it builds through RewriteCastExpressions itself.
            sqlVal = RewriteCastExpressions(sqlVal);
            sqlVal = RewriteDateAddAndDiff(sqlVal);
            // This must follow the CAST rewrite, because the DATEONLY calls it looks for come from
            // CAST(... AS DATE).
            sqlVal = RewriteDateOnlyComparisons(sqlVal, stringParamNames);
            sqlVal = RewriteOutputInserted(sqlVal);
            // TOP must become LIMIT before the CTE-delete pattern below is tried, since that
            // pattern needs "SELECT *" right after the opening parenthesis.
            sqlVal = RewriteSelectTop(sqlVal);
            sqlVal = RewriteAliasedUpdateDelete(sqlVal);
            // Example: "WITH c AS (SELECT TOP 5 * FROM T ORDER BY Id) DELETE FROM c" first gets
            // "... ORDER BY Id LIMIT 5 )" from RewriteSelectTop. That then becomes "DELETE FROM T
            // WHERE rowid IN (SELECT rowid FROM T ORDER BY Id LIMIT 5 )". The whole text must be
            // this one statement.
            sqlVal = Regex.Replace(sqlVal, @"^WITH\s+(\w+)\s+AS\s*\(\s*SELECT\s+\*\s+FROM\s+(\w+)([\s\S]*?)\)\s*DELETE\s+FROM\s+\1\s*;?\s*$", "DELETE FROM $2 WHERE rowid IN (SELECT rowid FROM $2$3)", RegexOptions.IgnoreCase);

            // Tokenizing again matters because the rewrites above created the SUBSTR, CAST ... AS
            // TEXT and DATEONLY calls that the text-flagging pass must see.
            normalized = Tokenize(sqlVal);

            // Flags have to be set before the + pass reads them; the + pass then spreads them
            // along a chain of operands.
            MarkStringExpressions(normalized, stringParamNames);
            RewriteStringConcatPlus(normalized);

            return Detokenize(normalized);
        }

        /// <summary>
        /// Translate and TryLeadingIfExists share this pattern, so both agree on which batches are
        /// answered with the empty query. Table names must match as whole words; COL_LENGTH and
        /// SERVERPROPERTY match only when called with "(".
        /// </summary>
        private const string CatalogLookupPattern = @"\b(sys\.objects|sys\.indexes|sys\.views|sys\.databases|sys\.master_files|sysobjects|xp_instance_regread)\b|\b(COL_LENGTH|SERVERPROPERTY)\s*\(";

        /// <summary>
        /// Splits a batch that begins with IF [NOT] EXISTS (subquery) into the query that asks the
        /// condition ("SELECT CASE WHEN [NOT] EXISTS (...) THEN 1 ELSE 0 END") and the two batches
        /// that run after it: the IF branch or the ELSE branch (empty when there is none), each
        /// followed by the statements after the IF. A branch is a BEGIN ... END block or one
        /// statement, which ends at a top-level ";", at ELSE or at the end of the text. The texts
        /// stay in the server dialect, for Translate. Batches that Translate replaces whole
        /// (catalog lookups) are left to it and give false.
        /// </summary>
        internal static bool TryLeadingIfExists(string sql, out string condition, out string whenTrue, out string whenFalse)
        {
            // All three outputs start as null, so every early false return leaves them null.
            condition = whenTrue = whenFalse = null;
            // These repeat the checks Translate makes before any rewriting. A batch that Translate
            // answers with a fixed query is therefore never split here.
            if (string.IsNullOrWhiteSpace(sql) ||
                sql.IndexOf("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase) >= 0 ||
                (sql.IndexOf("sys.tables", StringComparison.OrdinalIgnoreCase) >= 0 &&
                 sql.IndexOf("sys.partitions", StringComparison.OrdinalIgnoreCase) >= 0) ||
                Regex.IsMatch(sql, CatalogLookupPattern, RegexOptions.IgnoreCase))
                return false;

            var tokens = Tokenize(sql);
            // Leading whitespace and comments are skipped; IF must be the first real token, and a
            // quoted [IF] does not count.
            int ifIdx = NextNonTrivia(tokens, 0);
            if (!IsWord(tokens, ifIdx, "IF")) return false;
            int condStart = NextNonTrivia(tokens, ifIdx + 1);
            // NOT is optional. When present, condStart stays on it, so the condition text keeps
            // the NOT.
            int existsIdx = IsWord(tokens, condStart, "NOT") ? NextNonTrivia(tokens, condStart + 1) : condStart;
            if (!IsWord(tokens, existsIdx, "EXISTS")) return false;
            int open = NextNonTrivia(tokens, existsIdx + 1);
            if (open < 0 || tokens[open].Text != "(") return false;
            // A -1 here means the subquery's parenthesis never closes, and the batch is not split.
            int close = FindMatchingParenToken(tokens, open);
            if (close < 0) return false;
            // Example: "IF NOT EXISTS (SELECT 1 FROM T WHERE Id = @id) ..." gives "SELECT CASE
            // WHEN NOT EXISTS (SELECT 1 FROM T WHERE Id = @id) THEN 1 ELSE 0 END".
            condition = "SELECT CASE WHEN " + Join(tokens, condStart, close + 1) + " THEN 1 ELSE 0 END";

            // With no text after the condition there is no branch to run, so the method gives
            // false.
            int thenStart = NextNonTrivia(tokens, close + 1);
            if (thenStart < 0) return false;
            int thenEnd = BranchEnd(tokens, thenStart);
            string thenBody = BranchBody(tokens, thenStart, thenEnd);
            string elseBody = "";

            // BranchEnd stops on a statement's ";" or ELSE rather than past it, so one ";" is
            // stepped over here before ELSE is tested.
            int next = SkipSemicolon(tokens, thenEnd);
            if (IsWord(tokens, next, "ELSE"))
            {
                int elseStart = NextNonTrivia(tokens, next + 1);
                // When ELSE is followed by nothing, elseEnd is the token count and elseBody stays
                // empty.
                int elseEnd = elseStart < 0 ? tokens.Count : BranchEnd(tokens, elseStart);
                if (elseStart >= 0) elseBody = BranchBody(tokens, elseStart, elseEnd);
                next = SkipSemicolon(tokens, elseEnd);
            }
            // A -1 from SkipSemicolon means nothing follows the branches.
            string rest = next < 0 ? "" : Join(tokens, next, tokens.Count);

            // Example: "IF NOT EXISTS (...) INSERT INTO T (Id) VALUES (@id) ELSE UPDATE T SET n =
            // 1 WHERE Id = @id; SELECT 5". This gives whenTrue "INSERT INTO T (Id) VALUES
            // (@id);\nSELECT 5" and whenFalse "UPDATE T SET n = 1 WHERE Id = @id;\nSELECT 5".
            whenTrue = thenBody + ";\n" + rest;
            // With no ELSE, whenFalse is only the trailing statements, and it is empty when there
            // are none.
            whenFalse = (elseBody.Length > 0 ? elseBody + ";\n" : "") + rest;
            return true;
        }

        /// <summary>
        /// A negative index gives false, so the -1 that the search helpers return can be passed
        /// straight in. Only Word tokens match, compared without regard to case.
        /// </summary>
        private static bool IsWord(List<Tok> tokens, int idx, string word)
            => idx >= 0 && tokens[idx].Kind == TokKind.Word && tokens[idx].Text.Equals(word, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The range is half-open: tokens from 'from' up to, but not including, 'to'.
        /// </summary>
        private static string Join(List<Tok> tokens, int from, int to)
            => Detokenize(tokens.GetRange(from, to - from));

        /// <summary>
        /// Returns the index just past the branch that starts at start: past the END that closes a
        /// BEGIN, or at the ";" or ELSE that ends a single statement outside parentheses and
        /// BEGIN/CASE ... END, or the token count.
        /// </summary>
        private static int BranchEnd(List<Tok> tokens, int start)
        {
            // Block mode means the branch starts with BEGIN and ends at the END that brings the
            // nesting count back to zero.
            bool block = IsWord(tokens, start, "BEGIN");
            // parens counts open parentheses; ends counts BEGIN and CASE words still waiting for
            // their END.
            int parens = 0, ends = 0;
            for (int j = start; j < tokens.Count; j++)
            {
                var t = tokens[j];
                if (t.Kind == TokKind.Symbol && t.Text == "(") parens++;
                else if (t.Kind == TokKind.Symbol && t.Text == ")") parens--;
                else if (IsWord(tokens, j, "BEGIN") || IsWord(tokens, j, "CASE")) ends++;
                else if (IsWord(tokens, j, "END"))
                {
                    ends--;
                    if (block && ends == 0) return j + 1;
                }
                else if (!block && parens == 0 && ends == 0 &&
                         ((t.Kind == TokKind.Symbol && t.Text == ";") || IsWord(tokens, j, "ELSE")))
                    return j;
            }
            // A block with no closing END, or a statement that runs to the end of the text, ends
            // at the token count.
            return tokens.Count;
        }

        /// <summary>The statements of a branch: the inside of a BEGIN ... END block, or the statement.</summary>
        private static string BranchBody(List<Tok> tokens, int start, int end)
        {
            // BEGIN is stripped only when the branch's last token is END, so a block cut off at
            // the end of the text keeps its BEGIN.
            if (IsWord(tokens, start, "BEGIN") && IsWord(tokens, end - 1, "END"))
                return Join(tokens, start + 1, end - 1).Trim();
            return Join(tokens, start, end).Trim();
        }

        /// <summary>The first token from idx on that is not trivia, past one ";"; -1 at the end.</summary>
        private static int SkipSemicolon(List<Tok> tokens, int idx)
        {
            int n = NextNonTrivia(tokens, idx);
            // Only one ";" is skipped; a second one in a row is returned as the next token.
            if (n >= 0 && tokens[n].Kind == TokKind.Symbol && tokens[n].Text == ";") n = NextNonTrivia(tokens, n + 1);
            return n;
        }

        /// <summary>
        /// These are the operators that count as a comparison next to a DATEONLY call. Both
        /// "&lt;&gt;" and "!=" are listed because the tokenizer keeps each as one symbol.
        /// </summary>
        private static readonly HashSet<string> ComparisonOperators = new HashSet<string> { "=", "<", ">", "<=", ">=", "<>", "!=" };

        /// <summary>
        /// On the server a date compared with text (a 'yyyy-MM-dd' literal or a text parameter)
        /// turns the text into a date, so "CAST(Tarih AS DATE) &lt;= '2024-03-15'" holds for any
        /// time that day. DATEONLY gives "yyyy-MM-dd 00:00:00", which as text is greater than
        /// "yyyy-MM-dd", so the text on the other side of the comparison goes through DATEONLY as
        /// well. A date parameter is bound as "yyyy-MM-dd HH:mm:ss" and compares as it is, as the
        /// server compares a date with a datetime.
        /// </summary>
        private static string RewriteDateOnlyComparisons(string sql, ISet<string>? stringParams)
        {
            var tokens = Tokenize(sql);
            // WrapDateText only changes a token's text, never the number of tokens, so i and the
            // indexes found below stay valid as the loop goes on.
            for (int i = 0; i < tokens.Count; i++)
            {
                // Only Word tokens named DATEONLY are visited. Text that has been wrapped is still
                // a StringLit token, so it is never visited or wrapped again.
                if (!IsWord(tokens, i, "DATEONLY")) continue;
                int open = NextNonTrivia(tokens, i + 1);
                if (open < 0 || tokens[open].Text != "(") continue;
                int close = FindMatchingParenToken(tokens, open);
                if (close < 0) continue;

                int op = NextNonTrivia(tokens, close + 1);
                // Only the one token right after the operator is tested. "DATEONLY(d) <=
                // '2024-03-15'" becomes "DATEONLY(d) <= DATEONLY('2024-03-15')".
                if (op >= 0 && tokens[op].Kind == TokKind.Symbol && ComparisonOperators.Contains(tokens[op].Text))
                    WrapDateText(tokens, NextNonTrivia(tokens, op + 1), stringParams);
                // This is the mirror case, with the text on the left: "@from <= DATEONLY(d)" wraps
                // @from when @from is in the text-parameter set.
                op = PrevNonTrivia(tokens, i - 1);
                if (op >= 0 && tokens[op].Kind == TokKind.Symbol && ComparisonOperators.Contains(tokens[op].Text))
                    WrapDateText(tokens, PrevNonTrivia(tokens, op - 1), stringParams);
            }
            return Detokenize(tokens);
        }

        private static void WrapDateText(List<Tok> tokens, int idx, ISet<string>? stringParams)
        {
            if (idx < 0) return;
            var t = tokens[idx];
            // The set is searched with the token text, which includes the @, so names in the set
            // need their @ too. A date parameter that is not in the set is left as it is.
            if (t.Kind == TokKind.StringLit || (t.Kind == TokKind.Param && stringParams != null && stringParams.Contains(t.Text)))
            {
                t.Text = "DATEONLY(" + t.Text + ")";
                tokens[idx] = t;
            }
        }

        /// <summary>
        /// Tokenize gives each token one of these kinds, and the rewrites test the kind before the
        /// text.
        /// </summary>
        private enum TokKind
        {
            Trivia,
            Word,
            /// <summary>
            /// A quoted literal, including its quotes and any doubled '' inside.
            /// </summary>
            StringLit,
            /// <summary>
            /// A [name] or "name", including its delimiters.
            /// </summary>
            QuotedIdent,
            Param,
            Number,
            /// <summary>
            /// One character, or one of the two-character operators &lt;&gt; &lt;= &gt;= != ||.
            /// </summary>
            Symbol
        }

        /// <summary>
        /// Tok is a value type, so a changed copy has an effect only once it is stored back into
        /// the list. The code here stores each changed copy back.
        /// </summary>
        private struct Tok
        {
            public TokKind Kind;
            public string Text;
            /// <summary>
            /// Tokenize sets this on literals. MarkStringExpressions and RewriteStringConcatPlus
            /// set it on parameters, on the parentheses of text-valued calls and on the last token
            /// of an operand. RewriteStringConcatPlus reads it to choose between + and ||.
            /// </summary>
            public bool IsStringExpr;
        }

        /// <summary>
        /// Every character goes into exactly one token, and the branches are tried in order.
        /// Joining the token texts gives back the input, except that the N of an N'…' literal is
        /// left out.
        /// </summary>
        private static List<Tok> Tokenize(string input)
        {
            // The starting capacity is only a size guess; the list grows as needed.
            var tokens = new List<Tok>((input.Length / 4) + 8);
            int i = 0;
            int len = input.Length;

            while (i < len)
            {
                char c = input[i];

                if (char.IsWhiteSpace(c))
                {
                    int start = i;
                    while (i < len && char.IsWhiteSpace(input[i])) i++;
                    tokens.Add(new Tok { Kind = TokKind.Trivia, Text = input.Substring(start, i - start) });
                    continue;
                }

                // A line comment stops before the newline, and the newline then becomes its own
                // whitespace token.
                if (c == '-' && i + 1 < len && input[i + 1] == '-')
                {
                    int start = i;
                    while (i < len && input[i] != '\n') i++;
                    tokens.Add(new Tok { Kind = TokKind.Trivia, Text = input.Substring(start, i - start) });
                    continue;
                }

                if (c == '/' && i + 1 < len && input[i + 1] == '*')
                {
                    int start = i;
                    i += 2;
                    while (i + 1 < len && !(input[i] == '*' && input[i + 1] == '/')) i++;
                    if (i + 1 < len) i += 2;
                    else i = len;
                    tokens.Add(new Tok { Kind = TokKind.Trivia, Text = input.Substring(start, i - start) });
                    continue;
                }

                // The N is skipped before start is set. "N'abc'" therefore yields the token
                // "'abc'", and the output carries the literal without its N.
                if ((c == 'N' || c == 'n') && i + 1 < len && input[i + 1] == '\'')
                {
                    i++;
                    int start = i;
                    i++;
                    while (i < len)
                    {
                        if (input[i] == '\'')
                        {
                            // A doubled quote stays inside the literal: 'it''s' is one token. An
                            // unclosed literal runs to the end of the text.
                            if (i + 1 < len && input[i + 1] == '\'')
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    tokens.Add(new Tok { Kind = TokKind.StringLit, Text = input.Substring(start, i - start), IsStringExpr = true });
                    continue;
                }

                if (c == '\'')
                {
                    int start = i;
                    i++;
                    while (i < len)
                    {
                        if (input[i] == '\'')
                        {
                            if (i + 1 < len && input[i + 1] == '\'')
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    tokens.Add(new Tok { Kind = TokKind.StringLit, Text = input.Substring(start, i - start), IsStringExpr = true });
                    continue;
                }

                // A bracketed name runs to the first "]", or to the end of the text if there is
                // none.
                if (c == '[')
                {
                    int start = i;
                    i++;
                    while (i < len && input[i] != ']') i++;
                    if (i < len) i++;
                    tokens.Add(new Tok { Kind = TokKind.QuotedIdent, Text = input.Substring(start, i - start) });
                    continue;
                }

                if (c == '"')
                {
                    int start = i;
                    i++;
                    while (i < len && input[i] != '"') i++;
                    if (i < len) i++;
                    tokens.Add(new Tok { Kind = TokKind.QuotedIdent, Text = input.Substring(start, i - start) });
                    continue;
                }

                if (c == '@')
                {
                    int start = i;
                    i++;
                    // A second @ is taken in, so @@IDENTITY is a single Param token that
                    // NormalizeBasicTokens can match.
                    if (i < len && input[i] == '@') i++;
                    while (i < len && (char.IsLetterOrDigit(input[i]) || input[i] == '_')) i++;
                    tokens.Add(new Tok { Kind = TokKind.Param, Text = input.Substring(start, i - start) });
                    continue;
                }

                // Digits and dots make one token, so "12.50" stays whole.
                if (char.IsDigit(c))
                {
                    int start = i;
                    while (i < len && (char.IsDigit(input[i]) || input[i] == '.')) i++;
                    tokens.Add(new Tok { Kind = TokKind.Number, Text = input.Substring(start, i - start) });
                    continue;
                }

                // char.IsLetter also accepts non-ASCII letters, so names such as Turkish
                // identifiers form single words.
                if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < len && (char.IsLetterOrDigit(input[i]) || input[i] == '_')) i++;
                    tokens.Add(new Tok { Kind = TokKind.Word, Text = input.Substring(start, i - start) });
                    continue;
                }

                if (i + 1 < len)
                {
                    string two = input.Substring(i, 2);
                    // These pairs are kept together, so "<=" is not seen as "<" followed by "=",
                    // and the comparison test can match it as one symbol.
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||")
                    {
                        tokens.Add(new Tok { Kind = TokKind.Symbol, Text = two });
                        i += 2;
                        continue;
                    }
                }

                // Any other character is a one-character symbol, for example "(", ")", ",", ".",
                // ";" and "+".
                tokens.Add(new Tok { Kind = TokKind.Symbol, Text = c.ToString() });
                i++;
            }

            return tokens;
        }

        /// <summary>
        /// Returns -1 when only trivia is left. A start at or past the end also gives -1.
        /// </summary>
        private static int NextNonTrivia(List<Tok> tokens, int start)
        {
            for (int i = start; i < tokens.Count; i++)
                if (tokens[i].Kind != TokKind.Trivia) return i;
            return -1;
        }

        /// <summary>
        /// Returns -1 when nothing but trivia lies before; a start of -1 gives -1.
        /// </summary>
        private static int PrevNonTrivia(List<Tok> tokens, int start)
        {
            for (int i = start; i >= 0; i--)
                if (tokens[i].Kind != TokKind.Trivia) return i;
            return -1;
        }

        private static List<Tok> NormalizeBasicTokens(List<Tok> tokens, ISet<string>? stringParams)
        {
            // A new list is built, and a dropped token is simply never copied into it.
            var result = new List<Tok>(tokens.Count);
            int i = 0;
            while (i < tokens.Count)
            {
                var t = tokens[i];

                // "dbo.T" becomes "T" and "[dbo].[T]" becomes "[T]". A dbo that is not followed by
                // "." is kept.
                if ((t.Kind == TokKind.Word && t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) ||
                    (t.Kind == TokKind.QuotedIdent && t.Text.Equals("[dbo]", StringComparison.OrdinalIgnoreCase)))
                {
                    int next = NextNonTrivia(tokens, i + 1);
                    if (next >= 0 && tokens[next].Kind == TokKind.Symbol && tokens[next].Text == ".")
                    {
                        // Any trivia between dbo and "." is dropped along with them; whitespace
                        // after the "." stays.
                        i = next + 1;
                        continue;
                    }
                }

                // Only SET NOCOUNT ON or OFF is removed, because an SQLite statement has no such
                // setting.
                if (t.Kind == TokKind.Word && t.Text.Equals("SET", StringComparison.OrdinalIgnoreCase))
                {
                    int w2 = NextNonTrivia(tokens, i + 1);
                    int arg = w2 >= 0 ? NextNonTrivia(tokens, w2 + 1) : -1;
                    if (w2 >= 0 && arg >= 0 &&
                        tokens[w2].Kind == TokKind.Word && tokens[w2].Text.Equals("NOCOUNT", StringComparison.OrdinalIgnoreCase) &&
                        tokens[arg].Kind == TokKind.Word &&
                        (tokens[arg].Text.Equals("ON", StringComparison.OrdinalIgnoreCase) ||
                         tokens[arg].Text.Equals("OFF", StringComparison.OrdinalIgnoreCase)))
                    {
                        int semicolon = NextNonTrivia(tokens, arg + 1);
                        // A ";" right after it goes too, so no empty statement is left behind.
                        if (semicolon >= 0 && tokens[semicolon].Kind == TokKind.Symbol && tokens[semicolon].Text == ";")
                        {
                            i = semicolon + 1;
                            continue;
                        }
                        i = arg + 1;
                        continue;
                    }
                }

                // This handles only WITH ( NOLOCK ). A CTE such as "WITH x AS (" fails the "("
                // test and is kept; hint lists are removed later in RewriteDateAddAndDiff.
                if (t.Kind == TokKind.Word && t.Text.Equals("WITH", StringComparison.OrdinalIgnoreCase))
                {
                    int p1 = NextNonTrivia(tokens, i + 1);
                    int k = p1 >= 0 ? NextNonTrivia(tokens, p1 + 1) : -1;
                    int p2 = k >= 0 ? NextNonTrivia(tokens, k + 1) : -1;
                    if (p1 >= 0 && k >= 0 && p2 >= 0 &&
                        tokens[p1].Text == "(" &&
                        tokens[k].Text.Equals("NOLOCK", StringComparison.OrdinalIgnoreCase) &&
                        tokens[p2].Text == ")")
                    {
                        i = p2 + 1;
                        continue;
                    }
                }

                // Only the name changes; the "()" that follows stays, giving last_insert_rowid().
                if (t.Kind == TokKind.Word && t.Text.Equals("SCOPE_IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    t.Text = "last_insert_rowid";
                    result.Add(t);
                    i++;
                    continue;
                }

                // @@IDENTITY has no parentheses of its own, so they are added here. The new token
                // is a Word, so later passes treat it as a call name.
                if (t.Kind == TokKind.Param && t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(new Tok { Kind = TokKind.Word, Text = "last_insert_rowid()" });
                    i++;
                    continue;
                }

                // The rename needs a following "(", so a column that happens to be named ISNULL
                // keeps its name.
                if (t.Kind == TokKind.Word && t.Text.Equals("ISNULL", StringComparison.OrdinalIgnoreCase))
                {
                    int paren = NextNonTrivia(tokens, i + 1);
                    if (paren >= 0 && tokens[paren].Text == "(")
                    {
                        t.Text = "IFNULL";
                    }
                }

                // The collation name after COLLATE is swapped in place.
                if (t.Kind == TokKind.Word && t.Text.Equals("Turkish_CI_AS", StringComparison.OrdinalIgnoreCase))
                {
                    t.Text = "TR_NOCASE";
                }

                result.Add(t);
                i++;
            }
            return result;
        }

        private static string RewriteCastExpressions(string sql)
        {
            int start = 0;
            var sb = new StringBuilder(sql);

            while (true)
            {
                // The text is rebuilt each round because the previous round's replacement changed
                // it.
                string currentSql = sb.ToString();
                // The search starts at start, so a replacement that was already written out is not
                // searched again.
                var match = Regex.Match(currentSql.Substring(start), @"\bCAST\s*\(", RegexOptions.IgnoreCase);
                if (!match.Success) break;

                int idx = start + match.Index;
                int openParenIdx = idx + match.Length - 1;
                int closeParenIdx = FindMatchingParen(currentSql, openParenIdx);

                // A CAST with no closing parenthesis is skipped past its "(".
                if (closeParenIdx < 0)
                {
                    start = openParenIdx + 1;
                    continue;
                }

                string inside = currentSql.Substring(openParenIdx + 1, closeParenIdx - openParenIdx - 1);

                // Example: for inside "CAST(a AS INT) AS VARCHAR(5)", the first AS is inside
                // parentheses. The one at offset 15 is returned, so expr is "CAST(a AS INT)" and
                // type is "VARCHAR(5)".
                int asIdx = FindLastTopLevelAsKeyword(inside);
                if (asIdx < 0)
                {
                    // Without a top-level AS, this is not a CAST form to rewrite, and the search
                    // moves past the word.
                    start = idx + 5;
                    continue;
                }

                string expr = inside.Substring(0, asIdx).Trim();
                // The +2 steps over the letters "AS".
                string type = inside.Substring(asIdx + 2).Trim();

                // Nested CASTs are rewritten here, because after the outer replacement start jumps
                // past the whole new text. For example, "CAST(CAST(d AS DATE) AS NVARCHAR(10))"
                // becomes "CAST(DATEONLY(d) AS TEXT)".
                expr = RewriteCastExpressions(expr);

                string repl;
                // An optional [ ] around the type name is accepted in every pattern below.
                if (Regex.IsMatch(type, @"^\[?DATE\]?$", RegexOptions.IgnoreCase))
                {
                    repl = $"DATEONLY({expr})";
                }
                else if (Regex.IsMatch(type, @"^\[?N?VARCHAR\]?\s*(\(\s*(MAX|\d+)\s*\))?$", RegexOptions.IgnoreCase) ||
                         Regex.IsMatch(type, @"^\[?N?CHAR\]?\s*(\(\s*\d+\s*\))?$", RegexOptions.IgnoreCase) ||
                         Regex.IsMatch(type, @"^\[?(SMALL)?DATETIME2?\]?\s*(\(\s*\d+\s*\))?$", RegexOptions.IgnoreCase))
                {
                    // Dates are kept as text: a DATETIME type name would give numeric affinity
                    // and cut '2024-05-06' to 2024.
                    repl = $"CAST({expr} AS TEXT)";
                }
                else if (Regex.IsMatch(type, @"^\[?(DECIMAL|NUMERIC)\]?\s*(\(\s*\d+\s*(,\s*\d+)?\s*\))?$", RegexOptions.IgnoreCase) ||
                         Regex.IsMatch(type, @"^\[?(MONEY|FLOAT)\]?$", RegexOptions.IgnoreCase))
                {
                    // DECIMAL(18,2), NUMERIC, MONEY and FLOAT all map to REAL; the precision and
                    // scale are dropped.
                    repl = $"CAST({expr} AS REAL)";
                }
                else if (Regex.IsMatch(type, @"^\[?(INT|BIGINT|SMALLINT|TINYINT|BIT)\]?$", RegexOptions.IgnoreCase))
                {
                    repl = $"CAST({expr} AS INTEGER)";
                }
                else
                {
                    // Any other type is written back as given, for example UNIQUEIDENTIFIER.
                    repl = $"CAST({expr} AS {type})";
                }

                // The whole "CAST(...)", from the word to the closing parenthesis, is replaced.
                sb.Remove(idx, closeParenIdx - idx + 1);
                sb.Insert(idx, repl);
                start = idx + repl.Length;
            }

            return sb.ToString();
        }

        private static int FindLastTopLevelAsKeyword(string inside)
        {
            // The value returned is a character offset into inside, found by adding up the lengths
            // of the tokens before the match.
            var tokens = Tokenize(inside);
            int depth = 0;
            int pos = 0;
            int lastAsPos = -1;

            for (int i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Kind == TokKind.Symbol)
                {
                    if (t.Text == "(") depth++;
                    else if (t.Text == ")") depth--;
                }
                else if (depth == 0 && t.Kind == TokKind.Word && t.Text.Equals("AS", StringComparison.OrdinalIgnoreCase))
                {
                    lastAsPos = pos;
                }
                pos += t.Text.Length;
            }
            return lastAsPos;
        }

        private static string RewriteDateAddAndDiff(string sql)
        {
            // This removes lock-hint lists such as "WITH (UPDLOCK, ROWLOCK)". m.Index refers to
            // the text before replacement, and sql still holds that text while Replace runs.
            sql = Regex.Replace(sql, @"\bWITH\s*\(\s*(?:(?:NOLOCK|UPDLOCK|HOLDLOCK|ROWLOCK|PAGLOCK|TABLOCK|TABLOCKX|READPAST|READUNCOMMITTED|READCOMMITTED|REPEATABLEREAD|SERIALIZABLE|XLOCK|NOWAIT)\s*,?\s*)+\)", 
                m => IsInsideStringLiteral(sql, m.Index) ? m.Value : "", 
                RegexOptions.IgnoreCase);

            sql = RewriteConvertExpressions(sql);

            // The unit word becomes a lowercase quoted argument: "DATEADD(dd, -1, x)" becomes
            // "DATEADD_FN('dd', -1, x)". The unit must be letters only.
            sql = Regex.Replace(sql, @"\bDATEADD\s*\(\s*([A-Za-z]+)\s*,", m => $"DATEADD_FN('{m.Groups[1].Value.ToLowerInvariant()}',", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDATEDIFF\s*\(\s*([A-Za-z]+)\s*,", m => $"DATEDIFF_FN('{m.Groups[1].Value.ToLowerInvariant()}',", RegexOptions.IgnoreCase);

            return sql;
        }

        private static string RewriteConvertExpressions(string sql)
        {
            int start = 0;
            while (start < sql.Length)
            {
                // The search goes from start, so text already rewritten is not searched again.
                var match = Regex.Match(sql.Substring(start), @"\bCONVERT\s*\(", RegexOptions.IgnoreCase);
                if (!match.Success) break;

                int idx = start + match.Index;
                // IsInsideStringLiteral also says true for comments, so a CONVERT inside a literal
                // or comment is left alone.
                if (IsInsideStringLiteral(sql, idx))
                {
                    start = idx + match.Length;
                    continue;
                }

                int openParenIdx = idx + match.Length - 1;
                int closeParenIdx = FindMatchingParen(sql, openParenIdx);

                if (closeParenIdx < 0)
                {
                    start = openParenIdx + 1;
                    continue;
                }

                string inside = sql.Substring(openParenIdx + 1, closeParenIdx - openParenIdx - 1);
                // CONVERT puts the type first, then the expression and an optional style. With no
                // top-level comma, the call is left as it is.
                int firstComma = FindTopLevelComma(inside);

                if (firstComma < 0)
                {
                    start = openParenIdx + 1;
                    continue;
                }

                // Example: inside "VARCHAR(10), d, 120" has its first top-level comma at offset
                // 11, giving type "VARCHAR(10)", expr "d" and style "120".
                string type = inside.Substring(0, firstComma).Trim();
                string rest = inside.Substring(firstComma + 1);

                int secondComma = FindTopLevelComma(rest);
                string expr = (secondComma >= 0 ? rest.Substring(0, secondComma) : rest).Trim();
                string style = secondComma >= 0 ? rest.Substring(secondComma + 1).Trim() : "";

                // Nested CONVERTs are rewritten first, since start jumps past this call's
                // replacement.
                expr = RewriteConvertExpressions(expr);

                string repl;
                // These are the styles that give 'yyyy-mm-dd hh:mi:ss' text, so the character
                // length picks how much of that pattern to keep.
                if (style == "120" || style == "121" || style == "20" || style == "21")
                {
                    if (Regex.IsMatch(type, @"^\[?N?VARCHAR\]?", RegexOptions.IgnoreCase) ||
                        Regex.IsMatch(type, @"^\[?N?CHAR\]?", RegexOptions.IgnoreCase))
                    {
                        var lenMatch = Regex.Match(type, @"\(\s*(\d+)\s*\)");
                        if (lenMatch.Success && int.TryParse(lenMatch.Groups[1].Value, out int len))
                        {
                            if (len == 10)
                                repl = $"STRFTIME('%Y-%m-%d', {expr})";
                            else if (len == 16)
                                repl = $"STRFTIME('%Y-%m-%d %H:%M', {expr})";
                            else if (len >= 19)
                                repl = $"STRFTIME('%Y-%m-%d %H:%M:%S', {expr})";
                            else
                                repl = $"SUBSTR(STRFTIME('%Y-%m-%d %H:%M:%S', {expr}), 1, {len})";
                        }
                        else
                        {
                            // A character type with no length, or with MAX, gets the full
                            // date-and-time text.
                            repl = $"STRFTIME('%Y-%m-%d %H:%M:%S', {expr})";
                        }
                    }
                    else
                    {
                        // A non-character type with one of these styles falls back to a CAST, and
                        // the style plays no part.
                        repl = RewriteCastExpressions($"CAST({expr} AS {type})");
                    }
                }
                else
                {
                    // Any other style is dropped too: "CONVERT(INT, x)" becomes "CAST(x AS
                    // INTEGER)" through the CAST mapping.
                    repl = RewriteCastExpressions($"CAST({expr} AS {type})");
                }

                sql = sql.Substring(0, idx) + repl + sql.Substring(closeParenIdx + 1);
                start = idx + repl.Length;
            }

            return sql;
        }

        private static string RewriteRightAndLeft(string sql)
        {
            int start = 0;
            while (start < sql.Length)
            {
                // The pattern needs "(" right after the word, so LEFT JOIN and RIGHT JOIN do not
                // match.
                var match = Regex.Match(sql.Substring(start), @"\b(RIGHT|LEFT)\s*\(", RegexOptions.IgnoreCase);
                if (!match.Success) break;

                int idx = start + match.Index;
                if (IsInsideStringLiteral(sql, idx))
                {
                    start = idx + match.Length;
                    continue;
                }

                string type = match.Groups[1].Value.ToUpperInvariant();
                int openParenIdx = idx + match.Length - 1;
                int closeParenIdx = FindMatchingParen(sql, openParenIdx);

                if (closeParenIdx < 0)
                {
                    start = openParenIdx + 1;
                    continue;
                }

                string inside = sql.Substring(openParenIdx + 1, closeParenIdx - openParenIdx - 1);
                int commaIdx = FindTopLevelComma(inside);
                if (commaIdx < 0)
                {
                    // A one-argument call is skipped whole and left unchanged.
                    start = closeParenIdx + 1;
                    continue;
                }

                string expr = inside.Substring(0, commaIdx).Trim();
                string countArg = inside.Substring(commaIdx + 1).Trim();

                // Both arguments are rewritten first, since start then jumps past this call's
                // replacement.
                expr = RewriteRightAndLeft(expr);
                countArg = RewriteRightAndLeft(countArg);

                // SQLite's SUBSTR counts a negative start from the end, so "RIGHT(x, 3)" becomes
                // "SUBSTR(x, -(3))", the last three characters. The parentheses negate a count
                // expression as a whole: n+1 becomes -(n+1).
                string repl = type == "RIGHT"
                    ? $"SUBSTR({expr}, -({countArg}))"
                    : $"SUBSTR({expr}, 1, {countArg})";

                sql = sql.Substring(0, idx) + repl + sql.Substring(closeParenIdx + 1);
                start = idx + repl.Length;
            }

            return sql;
        }

        /// <summary>
        /// Returns the offset of the first comma outside parentheses and quoted text, or -1 when
        /// there is none.
        /// </summary>
        private static int FindTopLevelComma(string s)
        {
            int depth = 0;
            bool inString = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'')
                {
                    // A doubled '' inside a literal is stepped over and does not end the literal.
                    if (inString && i + 1 < s.Length && s[i + 1] == '\'')
                    {
                        i++;
                        continue;
                    }
                    inString = !inString;
                    continue;
                }
                if (inString) continue;

                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0) return i;
            }
            return -1;
        }

        private static string RewriteOutputInserted(string sql)
        {
            // Only the first "OUTPUT INSERTED.col" is handled, and only the single column name
            // after INSERTED.
            var m = Regex.Match(sql, @"\bOUTPUT\s+INSERTED\.(\[?\w+\]?)", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;

            string colName = m.Groups[1].Value;
            // Example: "INSERT INTO T (a) OUTPUT INSERTED.Id VALUES (1);" becomes "INSERT INTO T
            // (a)  VALUES (1) RETURNING Id;". RETURNING goes before a trailing ";".
            string head = sql.Remove(m.Index, m.Length).TrimEnd();
            if (head.EndsWith(";"))
            {
                return head.Substring(0, head.Length - 1) + " RETURNING " + colName + ";";
            }
            else
            {
                return head + " RETURNING " + colName;
            }
        }

        /// <summary>
        /// "UPDATE a SET a.c = … FROM T a [JOIN …] WHERE w" updates T's rows that the FROM, the
        /// joins and w select: the FROM becomes a subquery over T that carries each row's rowid (a
        /// joined table's rowid is not visible in UPDATE … FROM), so the SET may still read the
        /// joined tables. "DELETE a FROM T a [JOIN …] WHERE w" deletes the rowids that the same
        /// FROM selects. Only these forms with a WHERE are handled; the input holds one statement.
        /// </summary>
        private static string RewriteAliasedUpdateDelete(string sql)
        {
            // Group 1 is the alias, group 3 the table, group 4 the joins between the alias and
            // WHERE, and group 5 the condition. A trailing ";" is not carried into the result.
            var m = Regex.Match(sql, @"^UPDATE\s+(\w+)\s+SET\s+([\s\S]*?)\s+FROM\s+(\w+)\s+\1\b([\s\S]*?)\bWHERE\b([\s\S]*?);?\s*$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                string a = m.Groups[1].Value, t = m.Groups[3].Value;
                // Only SET targets at the start of the list or after a comma lose their "a."
                // prefix. Right-hand sides keep it, and there it names the subquery alias.
                string sets = Regex.Replace(m.Groups[2].Value, @"(^|,)(\s*)" + a + @"\.(\w+\s*=)", "$1$2$3", RegexOptions.IgnoreCase);
                // Example: "UPDATE a SET a.x = b.y FROM T a JOIN U b ON b.k = a.k WHERE a.z = 1"
                // becomes "UPDATE T SET x = b.y FROM (SELECT rowid, * FROM T) a JOIN U b ON b.k =
                // a.k WHERE T.rowid = a.rowid AND ( a.z = 1)".
                return $"UPDATE {t} SET {sets} FROM (SELECT rowid, * FROM {t}) {a}{m.Groups[4].Value}WHERE {t}.rowid = {a}.rowid AND ({m.Groups[5].Value})";
            }
            m = Regex.Match(sql, @"^DELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b([\s\S]*?);?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;
            // Example: "DELETE a FROM T a JOIN U b ON b.k = a.k WHERE b.z = 1" becomes "DELETE
            // FROM T WHERE rowid IN (SELECT a.rowid FROM T a JOIN U b ON b.k = a.k WHERE b.z =
            // 1)".
            return $"DELETE FROM {m.Groups[2].Value} WHERE rowid IN (SELECT {m.Groups[1].Value}.rowid FROM {m.Groups[2].Value} {m.Groups[1].Value}{m.Groups[3].Value})";
        }

        private static bool IsPrecededByCompound(string sql, int matchIdx)
        {
            // This reads backwards from the SELECT, skipping whitespace, to find the word before
            // it.
            int i = matchIdx - 1;
            while (i >= 0 && char.IsWhiteSpace(sql[i])) i--;
            if (i < 0) return false;

            int end = i;
            while (i >= 0 && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i--;
            // If the character before the SELECT is not part of a word, for example "(", w1 is
            // empty and the result is false.
            string w1 = sql.Substring(i + 1, end - i);

            if (w1.Equals("UNION", StringComparison.OrdinalIgnoreCase) ||
                w1.Equals("EXCEPT", StringComparison.OrdinalIgnoreCase) ||
                w1.Equals("INTERSECT", StringComparison.OrdinalIgnoreCase)) return true;

            // This covers "UNION ALL SELECT" by stepping back one more word.
            if (w1.Equals("ALL", StringComparison.OrdinalIgnoreCase) || w1.Equals("DISTINCT", StringComparison.OrdinalIgnoreCase))
            {
                while (i >= 0 && char.IsWhiteSpace(sql[i])) i--;
                if (i < 0) return false;

                end = i;
                while (i >= 0 && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i--;
                string w2 = sql.Substring(i + 1, end - i);
                if (w2.Equals("UNION", StringComparison.OrdinalIgnoreCase) ||
                    w2.Equals("EXCEPT", StringComparison.OrdinalIgnoreCase) ||
                    w2.Equals("INTERSECT", StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }

        private static bool IsFollowedByCompound(string textAfterClauseEnd)
        {
            // The text is the rest of the query after the end that FindSelectQueryEnd found; only
            // its first word is tested.
            string trimmed = textAfterClauseEnd.TrimStart();
            return trimmed.StartsWith("UNION", StringComparison.OrdinalIgnoreCase) ||
                   trimmed.StartsWith("EXCEPT", StringComparison.OrdinalIgnoreCase) ||
                   trimmed.StartsWith("INTERSECT", StringComparison.OrdinalIgnoreCase);
        }

        private static string RewriteSelectTop(string sql)
        {
            int start = 0;
            while (true)
            {
                // Only a literal count matches, either TOP 5 or TOP (5); a TOP given by a
                // parameter or an expression is left as it is.
                var match = Regex.Match(sql.Substring(start), @"\bSELECT\s+(DISTINCT\s+)?TOP\s*(?:\(\s*(\d+)\s*\)|(\d+)\b)", RegexOptions.IgnoreCase);
                if (!match.Success) break;

                int idx = start + match.Index;

                if (IsInsideStringLiteral(sql, idx))
                {
                    start = idx + match.Length;
                    continue;
                }

                string distinct = match.Groups[1].Success ? "DISTINCT " : "";
                string limitVal = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value;

                bool isPreceded = IsPrecededByCompound(sql, idx);

                string prefixInsert = "SELECT " + distinct;
                // This is the text with "TOP n" removed, and it is used only to find where this
                // query ends.
                string sqlWithPrefix = sql.Substring(0, idx) + prefixInsert + sql.Substring(idx + match.Length);

                int newQueryStartIdx = idx + prefixInsert.Length;
                // The end lies after ORDER BY, so LIMIT lands behind it, which is where SQLite
                // expects LIMIT.
                int queryEndIdx = FindSelectQueryEnd(sqlWithPrefix, newQueryStartIdx);

                string textAfterEnd = sqlWithPrefix.Substring(queryEndIdx);
                bool isFollowed = IsFollowedByCompound(textAfterEnd);

                // SQLite takes LIMIT only at the end of a whole compound SELECT, so one arm's
                // limit has to sit in its own subquery.
                bool wrap = isPreceded || isFollowed;

                string newPrefix = wrap ? "SELECT * FROM (SELECT " + distinct : "SELECT " + distinct;
                string newSuffix = wrap ? " LIMIT " + limitVal + " ) " : " LIMIT " + limitVal + " ";

                string newSql = sql.Substring(0, idx) + newPrefix + sql.Substring(idx + match.Length);
                // The end offset moves by the extra length of the wrapping prefix.
                int newQueryEndIdx = queryEndIdx + (newPrefix.Length - prefixInsert.Length);
                
                // Example: "SELECT TOP 3 a FROM T UNION SELECT b FROM U" becomes "SELECT * FROM
                // (SELECT  a FROM T  LIMIT 3 ) UNION SELECT b FROM U".
                sql = newSql.Substring(0, newQueryEndIdx) + newSuffix + newSql.Substring(newQueryEndIdx);

                // The next search starts inside the rewritten query, so a TOP in a nested or later
                // SELECT is still found.
                start = idx + newPrefix.Length;
            }

            return sql;
        }

        private static bool IsInsideStringLiteral(string sql, int targetIndex)
        {
            // The whole text is tokenized on every call, and the token lengths are added up until
            // one covers targetIndex.
            var tokens = Tokenize(sql);
            int currentPos = 0;
            foreach (var t in tokens)
            {
                int tokenLen = t.Text.Length;
                int tokenEnd = currentPos + tokenLen;
                if (targetIndex >= currentPos && targetIndex < tokenEnd)
                {
                    // Comments and whitespace count as well, so a match that starts in a comment
                    // is also skipped.
                    return t.Kind == TokKind.StringLit || t.Kind == TokKind.Trivia;
                }
                currentPos = tokenEnd;
            }
            // An index past the end of the text gives false.
            return false;
        }

        private static int FindSelectQueryEnd(string sql, int startIdx)
        {
            // Offsets are counted within the tokens of the remaining text and returned relative to
            // the whole sql.
            var tokens = Tokenize(sql.Substring(startIdx));
            int depth = 0;
            int pos = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Kind == TokKind.Symbol)
                {
                    if (t.Text == "(") depth++;
                    else if (t.Text == ")")
                    {
                        // A ")" with no "(" to match closes the subquery that holds this SELECT,
                        // so the query ends there.
                        if (depth == 0) return startIdx + pos;
                        depth--;
                    }
                    else if (t.Text == ";" && depth == 0) return startIdx + pos;
                }
                else if (depth == 0 && t.Kind == TokKind.Word)
                {
                    if (t.Text.Equals("UNION", StringComparison.OrdinalIgnoreCase) ||
                        t.Text.Equals("EXCEPT", StringComparison.OrdinalIgnoreCase) ||
                        t.Text.Equals("INTERSECT", StringComparison.OrdinalIgnoreCase))
                    {
                        return startIdx + pos;
                    }
                }
                pos += t.Text.Length;
            }
            // With no closing mark, the query runs to the end of the text.
            return sql.Length;
        }

        private static int FindMatchingParen(string s, int openParenIndex)
        {
            // The scan starts on the "(" itself, so depth becomes 1 at once and the ")" that
            // brings it back to 0 is the match.
            int depth = 0;
            bool inString = false;
            for (int i = openParenIndex; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'')
                {
                    if (inString && i + 1 < s.Length && s[i + 1] == '\'')
                    {
                        i++;
                        continue;
                    }
                    inString = !inString;
                    continue;
                }
                if (inString) continue;

                if (c == '(') depth++;
                else if (c == ')')
                {
                    depth--;
                    if (depth == 0) return i;
                }
            }
            // Returns -1 when the parenthesis never closes.
            return -1;
        }

        /// <summary>
        /// Calls to these functions count as text-valued, so a + next to them becomes ||. The
        /// lookup ignores case.
        /// </summary>
        private static readonly HashSet<string> StringReturningFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "RIGHT", "LEFT", "SUBSTRING", "SUBSTR", "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "REPLACE", "FORMAT", "CHAR",
            "DATEONLY", "GETDATE"
        };

        private static void MarkStringExpressions(List<Tok> tokens, ISet<string>? stringParams)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                // Literals already carry the flag from Tokenize; it is set again here.
                if (t.Kind == TokKind.StringLit)
                {
                    t.IsStringExpr = true;
                    tokens[i] = t;
                    continue;
                }

                if (t.Kind == TokKind.Param && stringParams != null)
                {
                    // Param tokens always begin with @, so the name is looked up with its @.
                    string pName = t.Text.StartsWith("@") ? t.Text : "@" + t.Text;
                    if (stringParams.Contains(pName))
                    {
                        t.IsStringExpr = true;
                        tokens[i] = t;
                    }
                    continue;
                }

                if (t.Kind == TokKind.Word)
                {
                    int paren = NextNonTrivia(tokens, i + 1);
                    if (paren >= 0 && tokens[paren].Text == "(")
                    {
                        int close = FindMatchingParenToken(tokens, paren);
                        if (close > paren)
                        {
                            bool isStringFunc = false;
                            if (StringReturningFunctions.Contains(t.Text))
                            {
                                isStringFunc = true;
                            }
                            else if (t.Text.Equals("CAST", StringComparison.OrdinalIgnoreCase))
                            {
                                // The CAST counts as text only when its last token is TEXT, which
                                // is the form RewriteCastExpressions writes for character and date
                                // types.
                                int typeToken = PrevNonTrivia(tokens, close - 1);
                                if (typeToken > paren && tokens[typeToken].Text.Equals("TEXT", StringComparison.OrdinalIgnoreCase))
                                {
                                    isStringFunc = true;
                                }
                            }
                            else if (t.Text.Equals("IFNULL", StringComparison.OrdinalIgnoreCase) || t.Text.Equals("COALESCE", StringComparison.OrdinalIgnoreCase))
                            {
                                // Any string literal between the parentheses, nested ones
                                // included, makes the call count as text: "IFNULL(Name, '')"
                                // counts.
                                bool hasStr = false;
                                for (int k = paren + 1; k < close; k++)
                                {
                                    if (tokens[k].Kind == TokKind.StringLit)
                                    {
                                        hasStr = true;
                                        break;
                                    }
                                }
                                if (hasStr) isStringFunc = true;
                            }

                            // Both parentheses get the flag. The ")" serves a + that follows the
                            // call as its left operand, and the "(" is what IsRightOperandString
                            // checks for a + in front of the call.
                            if (isStringFunc)
                            {
                                var openTok = tokens[paren];
                                openTok.IsStringExpr = true;
                                tokens[paren] = openTok;

                                var closeTok = tokens[close];
                                closeTok.IsStringExpr = true;
                                tokens[close] = closeTok;
                            }
                        }
                    }
                }
            }
        }

        private static void RewriteStringConcatPlus(List<Tok> tokens)
        {
            bool modified = true;
            // Passes repeat until one changes nothing. Each change turns one + into ||, so the
            // number of + left falls and the loop ends.
            while (modified)
            {
                modified = false;
                for (int i = 0; i < tokens.Count; i++)
                {
                    var t = tokens[i];
                    if (t.Kind == TokKind.Symbol && t.Text == "+")
                    {
                        int leftIdx = PrevNonTrivia(tokens, i - 1);
                        int rightIdx = NextNonTrivia(tokens, i + 1);

                        if (leftIdx < 0 || rightIdx < 0) continue;

                        var left = tokens[leftIdx];

                        // A + after "(", ",", "=" or another operator is a unary sign, not a join
                        // of two values, so it is left alone.
                        if (left.Kind == TokKind.Symbol && left.Text != ")" && left.Text != "]")
                            continue;
                        if (left.Kind == TokKind.Word && (left.Text.Equals("SELECT", StringComparison.OrdinalIgnoreCase) || left.Text.Equals("WHERE", StringComparison.OrdinalIgnoreCase) || left.Text.Equals("SET", StringComparison.OrdinalIgnoreCase) || left.Text.Equals("VALUES", StringComparison.OrdinalIgnoreCase) || left.Text.Equals("RETURN", StringComparison.OrdinalIgnoreCase)))
                            continue;

                        // The left side counts as text through its own flag, which for a call is
                        // the flag on its ")".
                        bool leftIsStr = left.IsStringExpr;
                        bool rightIsStr = IsRightOperandString(tokens, rightIdx);

                        if (leftIsStr || rightIsStr)
                        {
                            var op = tokens[i];
                            op.Text = "||";
                            tokens[i] = op;

                            // The last token of the right operand is flagged so the next + in a
                            // chain sees text on its left. Example: "'No: ' + t.Id + x" gives
                            // "'No: ' || t.Id || x", because Id gets the flag after the first
                            // change.
                            int end = GetOperandEndToken(tokens, rightIdx);
                            if (end >= 0 && end < tokens.Count)
                            {
                                var endTok = tokens[end];
                                endTok.IsStringExpr = true;
                                tokens[end] = endTok;
                            }

                            modified = true;
                        }
                    }
                }
            }
        }

        private static bool IsRightOperandString(List<Tok> tokens, int rightIdx)
        {
            var t = tokens[rightIdx];
            // This covers literals, text parameters and operand ends flagged by an earlier change.
            if (t.IsStringExpr) return true;

            if (t.Kind == TokKind.Word)
            {
                int parenIdx = NextNonTrivia(tokens, rightIdx + 1);
                if (parenIdx >= 0 && tokens[parenIdx].Text == "(")
                {
                    // This catches a call on the right, such as "+ UPPER(x)", through the flag
                    // MarkStringExpressions put on its "(".
                    if (tokens[parenIdx].IsStringExpr) return true;
                }
            }
            return false;
        }

        private static int GetOperandEndToken(List<Tok> tokens, int startIdx)
        {
            var t = tokens[startIdx];
            // For "f(...)" the end is the matching ")". For "t.c" it is c, the token right after
            // the dot.
            if (t.Kind == TokKind.Word)
            {
                int parenIdx = NextNonTrivia(tokens, startIdx + 1);
                if (parenIdx >= 0 && tokens[parenIdx].Text == "(")
                {
                    int matched = FindMatchingParenToken(tokens, parenIdx);
                    if (matched >= 0) return matched;
                }
                else if (parenIdx >= 0 && tokens[parenIdx].Text == ".")
                {
                    int colIdx = NextNonTrivia(tokens, parenIdx + 1);
                    if (colIdx >= 0) return colIdx;
                }
            }
            else if (t.Text == "(")
            {
                // A parenthesized operand ends at its matching ")".
                int matched = FindMatchingParenToken(tokens, startIdx);
                if (matched >= 0) return matched;
            }
            // A lone word, literal or parameter is its own end. An unmatched "(" also falls back
            // to the start token.
            return startIdx;
        }

        private static int FindMatchingParenToken(List<Tok> tokens, int openTokenIdx)
        {
            int depth = 0;
            for (int i = openTokenIdx; i < tokens.Count; i++)
            {
                // Only Symbol tokens count, so parentheses inside literals, comments and bracketed
                // names are ignored.
                if (tokens[i].Kind == TokKind.Symbol)
                {
                    if (tokens[i].Text == "(") depth++;
                    else if (tokens[i].Text == ")")
                    {
                        depth--;
                        if (depth == 0) return i;
                    }
                }
            }
            // Returns -1 when the parenthesis never closes.
            return -1;
        }

        private static string Detokenize(List<Tok> tokens)
        {
            var sb = new StringBuilder(tokens.Count * 6);
            for (int i = 0; i < tokens.Count; i++)
            {
                // Trivia tokens are joined as well, so the input's spacing and comments come back
                // unchanged around the rewritten tokens.
                sb.Append(tokens[i].Text);
            }
            return sb.ToString();
        }
    }
}
