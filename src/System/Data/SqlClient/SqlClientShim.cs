/*
 * Wraps a SqliteDataReader so callers see SQL Server-style typed values. On construction and after
 * each NextResult, the reader works out one .NET type per column with SqlTypeCoercer, and
 * GetFieldType and GetValue report values converted to those types. SqlDataAdapter runs its
 * SelectCommand and casts the result to SqlDataReader, so SqlCommand.ExecuteReader must return
 * one. It opens the connection only if it found it closed, and closes it again afterwards.
 * FillTableFromReader buffers every row, then builds columns whose types account for all rows,
 * then converts each value to its column's DataType. Closing or disposing the reader also disposes
 * the command it was given.
 */
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient;

/// <summary>
/// SqlDataReader'ın SQLite/Sqlite reader'ı sarmalayan uyumluluk sınıfı.
/// 
/// Bu implementasyon GetFieldType() için SQLite'nın dinamik tipini değil,
/// sütun adı ve tanımlı tipten çıkarılan statik tipi döndürür.
/// </summary>
public sealed class SqlDataReader : DbDataReader
{
    private readonly SqliteDataReader _inner;
    /// <summary>
    /// The command that produced the reader. Close and Dispose both dispose it along with the inner
    /// reader, so this reader owns it.
    /// </summary>
    private readonly SqliteCommand _ownedCmd;
    /// <summary>
    /// Holds one type per column of the current result set only. GetFieldType falls back to the
    /// inner reader for ordinals outside it.
    /// </summary>
    private Type[] _inferredTypes;

    internal SqlDataReader(SqliteDataReader inner, SqliteCommand ownedCmd)
    {
        _inner = inner;
        _ownedCmd = ownedCmd;
        // The types must exist before any GetValue call, because GetValue converts through
        // GetFieldType.
        RebuildTypeMap();
    }

    private void RebuildTypeMap()
    {
        int fc = _inner.FieldCount;
        _inferredTypes = new Type[fc];
        for (int i = 0; i < fc; i++)
        {
            string colName = _inner.GetName(i);
            string dtName = string.Empty;
            // If GetDataTypeName fails, the declared type stays empty, so inference falls back to
            // the column name and SQLite's field type.
            try { dtName = _inner.GetDataTypeName(i) ?? string.Empty; }
            catch { /* ignore */ }
            
            // Example: column "Tutar" with no declared type and SQLite type double matches
            // DecimalColumnNames and gets decimal.
            _inferredTypes[i] = SqlTypeCoercer.InferColumnType(colName, dtName, _inner.GetFieldType(i));
        }
    }

    public override int Depth => _inner.Depth;
    public override int FieldCount => _inner.FieldCount;
    public override bool HasRows => _inner.HasRows;
    public override bool IsClosed => _inner.IsClosed;
    public override int RecordsAffected => _inner.RecordsAffected;

    public override object this[int ordinal] => GetValue(ordinal);
    /// <summary>
    /// This goes through GetOrdinal, so name lookup ignores case.
    /// </summary>
    public override object this[string name] => GetValue(GetOrdinal(name));

    public override bool GetBoolean(int ordinal)
    {
        // Uses the raw value, so 0/1 integers and "true"/"1" text all work, and NULL gives false
        // instead of throwing.
        return SqlTypeCoercer.ToBoolean(_inner.GetValue(ordinal));
    }

    /// <summary>
    /// Invariant culture, so numeric text must use '.' as the decimal separator.
    /// </summary>
    public override byte GetByte(int ordinal) => Convert.ToByte(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

    public override char GetChar(int ordinal) => Convert.ToChar(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

    public override string GetDataTypeName(int ordinal)
        => _inner.GetDataTypeName(ordinal);

    public override DateTime GetDateTime(int ordinal)
    {
        // NULL gives DateTime.MinValue.
        return SqlTypeCoercer.ToDateTime(_inner.GetValue(ordinal));
    }

    public override decimal GetDecimal(int ordinal)
    {
        // NULL gives 0.
        return SqlTypeCoercer.ToDecimal(_inner.GetValue(ordinal));
    }

    public override double GetDouble(int ordinal) => Convert.ToDouble(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override Type GetFieldType(int ordinal)
    {
        if (_inferredTypes != null && ordinal >= 0 && ordinal < _inferredTypes.Length)
            return _inferredTypes[ordinal];
        return _inner.GetFieldType(ordinal);
    }

    public override float GetFloat(int ordinal) => Convert.ToSingle(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// The value is read as text and parsed, so it must be in a format Guid.Parse accepts;
    /// otherwise a FormatException is thrown.
    /// </summary>
    public override Guid GetGuid(int ordinal) => Guid.Parse(_inner.GetString(ordinal));

    public override short GetInt16(int ordinal) => Convert.ToInt16(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override int GetInt32(int ordinal) => Convert.ToInt32(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override long GetInt64(int ordinal) => Convert.ToInt64(_inner.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture);

    public override string GetName(int ordinal) => _inner.GetName(ordinal);

    public override int GetOrdinal(string name)
    {
        // A case-insensitive scan runs first and the first match wins: with columns "Id" and "ID",
        // "id" returns 0. The inner reader handles names that are not found here.
        for (int i = 0; i < _inner.FieldCount; i++)
            if (string.Equals(_inner.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                return i;
        return _inner.GetOrdinal(name);
    }

    public override string GetString(int ordinal)
    {
        var val = _inner.GetValue(ordinal);
        // A NULL column yields an empty string rather than an exception.
        return val?.ToString() ?? string.Empty;
    }

    public override object GetValue(int ordinal)
    {
        // NULL is returned before conversion. Example: SQLite long 1 in column "AktifMi" becomes
        // true.
        if (_inner.IsDBNull(ordinal)) return DBNull.Value;
        var raw = _inner.GetValue(ordinal);
        var targetType = GetFieldType(ordinal);
        return SqlTypeCoercer.CoerceValue(raw, targetType);
    }

    public override int GetValues(object[] values)
    {
        // Copies only min(values.Length, FieldCount) columns, so a shorter array is filled only
        // partway and that count is returned.
        int n = Math.Min(values.Length, FieldCount);
        for (int i = 0; i < n; i++)
            values[i] = GetValue(i);
        return n;
    }

    public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);

    public override bool NextResult()
    {
        bool hasMore = _inner.NextResult();
        // Each result set has its own columns, so the type map is rebuilt. When there are no more
        // results, the old map is kept.
        if (hasMore) RebuildTypeMap();
        return hasMore;
    }

    public override bool Read() => _inner.Read();

    public override Task<bool> ReadAsync(CancellationToken cancellationToken)
        => _inner.ReadAsync(cancellationToken);

    public override System.Collections.IEnumerator GetEnumerator()
        => new System.Data.Common.DbEnumerator(this, closeReader: false);

    public override void Close()
    {
        _inner.Close();
        _ownedCmd.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        // Owned objects are released only on explicit disposal, not from a finalizer path.
        if (disposing) { _inner.Dispose(); _ownedCmd.Dispose(); }
        base.Dispose(disposing);
    }
}

/// <summary>
/// SqlDataAdapter'ın SQLite sürümü.
/// Fill(DataTable) kullanılanlar için tipi kırpılacak sütunları DataTable'ın şemasında düzeltir.
/// </summary>
public sealed class SqlDataAdapter : System.Data.Common.DbDataAdapter
{
    /// <summary>
    /// The getter casts, so a command that is not a SqlCommand, set through the base DbDataAdapter
    /// property, makes it throw InvalidCastException.
    /// </summary>
    public new SqlCommand SelectCommand
    {
        get => (SqlCommand)base.SelectCommand;
        set => base.SelectCommand = value;
    }

    public new SqlCommand InsertCommand
    {
        get => (SqlCommand)base.InsertCommand;
        set => base.InsertCommand = value;
    }

    public new SqlCommand UpdateCommand
    {
        get => (SqlCommand)base.UpdateCommand;
        set => base.UpdateCommand = value;
    }

    public new SqlCommand DeleteCommand
    {
        get => (SqlCommand)base.DeleteCommand;
        set => base.DeleteCommand = value;
    }

    public SqlDataAdapter() { }
    public SqlDataAdapter(SqlCommand selectCommand) => SelectCommand = selectCommand;
    public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        => SelectCommand = new SqlCommand(selectCommandText, selectConnection);
    public SqlDataAdapter(string selectCommandText, string selectConnectionString)
        => SelectCommand = new SqlCommand(selectCommandText, new SqlConnection(selectConnectionString));

    /// <summary>
    /// Loads only the first result set. Any later result sets are left unread.
    /// </summary>
    public int Fill(DataTable dataTable)
    {
        if (SelectCommand == null)
            throw new InvalidOperationException("SelectCommand atanmamış.");
        if (SelectCommand.Connection == null)
            throw new InvalidOperationException("SelectCommand.Connection atanmamış.");

        // Any state other than Open counts as closed and is opened here.
        bool wasClosed = SelectCommand.Connection.State != System.Data.ConnectionState.Open;
        if (wasClosed) SelectCommand.Connection.Open();

        try
        {
            using var reader = (SqlDataReader)SelectCommand.ExecuteReader();
            return FillTableFromReader(dataTable, reader);
        }
        finally
        {
            // Runs even when an exception is thrown, so a connection the caller opened stays open
            // and one opened here is closed.
            if (wasClosed) SelectCommand.Connection.Close();
        }
    }

    /// <summary>
    /// Each result set that has columns is loaded into its own table. Statements without columns
    /// add their affected-row counts to the total instead.
    /// </summary>
    public override int Fill(DataSet dataSet)
    {
        if (SelectCommand == null)
            throw new InvalidOperationException("SelectCommand atanmamış.");
        if (SelectCommand.Connection == null)
            throw new InvalidOperationException("SelectCommand.Connection atanmamış.");

        bool wasClosed = SelectCommand.Connection.State != ConnectionState.Open;
        if (wasClosed) SelectCommand.Connection.Open();

        int totalRows = 0;
        try
        {
            using var reader = (SqlDataReader)SelectCommand.ExecuteReader();
            int tableIndex = 0;
            do
            {
                if (reader.FieldCount > 0)
                {
                    // Example: SELECT, UPDATE, SELECT gives DefaultSourceTableName, then an
                    // affected count, then "Table1". tableIndex advances only for sets that have
                    // columns.
                    string tableName = tableIndex == 0
                        ? DefaultSourceTableName
                        : $"Table{tableIndex}";
                    // A table with the same name that already exists is reused, and rows are
                    // appended to it.
                    DataTable dt = dataSet.Tables.Contains(tableName)
                        ? dataSet.Tables[tableName]
                        : dataSet.Tables.Add(tableName);
                    totalRows += FillTableFromReader(dt, reader);
                    tableIndex++;
                }
                else
                {
                    // RecordsAffected is -1 for queries, so only positive counts are added.
                    if (reader.RecordsAffected > 0) totalRows += reader.RecordsAffected;
                }
            } while (reader.NextResult());
        }
        finally
        {
            if (wasClosed) SelectCommand.Connection.Close();
        }

        return totalRows;
    }

    private static int FillTableFromReader(DataTable dt, SqlDataReader reader)
    {
        int fieldCount = reader.FieldCount;
        // With no columns, nothing is read. A -1 count is raised to 0.
        if (fieldCount == 0)
            return Math.Max(0, reader.RecordsAffected);

        var names = new string[fieldCount];
        var types = new Type[fieldCount];
        for (int i = 0; i < fieldCount; i++)
        {
            names[i] = reader.GetName(i);
            // These are the reader's inferred types, not SQLite's dynamic ones.
            types[i] = reader.GetFieldType(i);
        }
        // The rows are read before the columns are made, so that a column's type follows all its
        // values and not only the first row's.
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var values = new object[fieldCount];
            reader.GetValues(values);
            rows.Add(values);
        }

        var colMap = new int[fieldCount];
        for (int i = 0; i < fieldCount; i++)
        {
            // A nameless column at index 2 becomes "Column3".
            string name = string.IsNullOrEmpty(names[i]) ? $"Column{i + 1}" : names[i];
            string baseName = name;
            // Example: an int column whose later row held 2.5 comes back from GetValues as decimal
            // 2.5, so the column becomes decimal.
            var colType = SqlTypeCoercer.TypeForAllRows(name, types[i], rows, i);

            // Türü nesne ise string'e çevir
            if (colType == typeof(object)) colType = typeof(string);

            // Yoksa ekle, varsa sonuna ek-isim koy
            if (!dt.Columns.Contains(baseName))
            {
                dt.Columns.Add(baseName, colType);
                colMap[i] = dt.Columns.IndexOf(baseName);
            }
            else
            {
                // Eğer çakışma olursa sıradaki isim için "Name1", "Name2" arıyoruz:
                bool alreadyMapped = false;
                // If an earlier column of this result already maps to the existing name, a new
                // column gets the first free numeric suffix ("Tutar" taken gives "Tutar1", or
                // "Tutar2" if "Tutar1" exists too).
                for (int k = 0; k < i; k++) {
                    if (colMap[k] == dt.Columns.IndexOf(baseName)) { alreadyMapped = true; break; }
                }
                if (alreadyMapped) {
                    int suffix = 1;
                    while (dt.Columns.Contains(baseName + suffix)) suffix++;
                    name = baseName + suffix;
                    dt.Columns.Add(name, colType);
                }
                // If no earlier column claimed it, a column left by a previous fill is reused with
                // its own DataType, and colType is ignored.
                colMap[i] = dt.Columns.IndexOf(name);
            }
        }

        int rowCount = 0;
        // BeginLoadData pauses notifications, index upkeep and constraint checks during the bulk
        // add. EndLoadData in finally turns them back on, even when an exception is thrown.
        dt.BeginLoadData();
        try
        {
            foreach (var values in rows)
            {
                var row = dt.NewRow();
                for (int i = 0; i < fieldCount; i++)
                {
                    object raw = values[i];
                    if (raw == DBNull.Value)
                    {
                        row[colMap[i]] = DBNull.Value;
                    }
                    else
                    {
                        // Supply correct .NET type so DataColumn doesn't throw on assign
                        var targetType = dt.Columns[colMap[i]].DataType;
                        // The target is the column's real DataType, which can differ from colType
                        // for a reused column. If conversion throws inside CoerceValue, the raw
                        // value is assigned as it is.
                        row[colMap[i]] = SqlTypeCoercer.CoerceValue(raw, targetType);
                    }
                }
                dt.Rows.Add(row);
                rowCount++;
            }
        }
        finally
        {
            dt.EndLoadData();
        }

        // This counts rows added to the table, not rows affected in the database.
        return rowCount;
    }
}
