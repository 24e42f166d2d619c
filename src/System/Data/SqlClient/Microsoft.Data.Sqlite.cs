using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using LORBETOR._4;

namespace System.Data.SqlClient
{
    public sealed class SqlInfoMessageEventArgs : EventArgs
    {
        public string Message { get; }

        public SqlInfoMessageEventArgs(string message)
        {
            // A null message is stored as an empty string, so handlers can read Message without a
            // null check.
            Message = message ?? string.Empty;
        }
    }

    /// <summary>
    /// When this file wraps a SqliteException, Number holds its SqliteErrorCode (for example 19 for
    /// a constraint failure). LineNumber keeps its default of 1, because no wrap site passes it.
    /// </summary>
    public sealed class SqlException : System.Data.Common.DbException
    {
        public int Number { get; }

        public int LineNumber { get; }

        public SqlException(string message, Exception innerException = null, int number = 0, int lineNumber = 1)
            : base(message, innerException)
        {
            Number = number;
            LineNumber = lineNumber;
        }
    }

    public sealed class SqlConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
        public string DataSource
        {
            // Data Source wins over its alias Server. A key that is present but holds null gives
            // an empty string. When neither key is present, a fixed placeholder label is returned
            // instead of a path.
            get => TryGetValue("Data Source", out var v1) ? v1?.ToString() ?? "" :
                   TryGetValue("Server", out var v2) ? v2?.ToString() ?? "" :
                   "Yerel (SQLite)";
            set => this["Data Source"] = value;
        }

        public string InitialCatalog
        {
            // Uses the same pattern as DataSource: Initial Catalog, then Database. The fixed
            // default name is returned both when the keys are absent and when the stored value is
            // null.
            get => TryGetValue("Initial Catalog", out var v1) ? v1?.ToString() ?? "VELRELOR_DENEME" :
                   TryGetValue("Database", out var v2) ? v2?.ToString() ?? "VELRELOR_DENEME" :
                   "VELRELOR_DENEME";
            set => this["Initial Catalog"] = value;
        }

        public string UserID
        {
            get => TryGetValue("User ID", out var v) ? v?.ToString() ?? "" : "";
            set => this["User ID"] = value;
        }

        public string Password
        {
            get => TryGetValue("Password", out var v) ? v?.ToString() ?? "" : "";
            set => this["Password"] = value;
        }

        public bool IntegratedSecurity
        {
            // An absent key reads as false. A present value goes through Convert.ToBoolean, so it
            // must be a bool or a string such as "true" or "false".
            get => TryGetValue("Integrated Security", out var v) && Convert.ToBoolean(v);
            set => this["Integrated Security"] = value;
        }

        public int ConnectTimeout
        {
            // Falls back to 30 seconds when the key is absent. A present value must be convertible
            // to int.
            get => TryGetValue("Connect Timeout", out var v) ? Convert.ToInt32(v) : 30;
            set => this["Connect Timeout"] = value;
        }

        public SqlConnectionStringBuilder() { }

        public SqlConnectionStringBuilder(string connectionString)
        {
            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                // A malformed string is swallowed and leaves the builder empty, so every getter
                // returns its fallback. For example, "Server=;;=" gives DataSource equal to the
                // placeholder label and ConnectTimeout equal to 30.
                try { ConnectionString = connectionString; } catch { /* ignore */ }
            }
        }
    }

    /// <summary>
    /// Each instance owns one SqliteConnection, created in the constructor and kept for its whole
    /// life. Changing ConnectionString updates that same inner object rather than replacing it.
    /// </summary>
    public sealed class SqlConnection : System.Data.Common.DbConnection, ICloneable
    {
        private Microsoft.Data.Sqlite.SqliteConnection _inner;
        private string _connectionString;

        public bool FireInfoMessageEventOnUserErrors { get; set; }

        public event SqlInfoMessageEventHandler InfoMessage;

        internal Microsoft.Data.Sqlite.SqliteConnection InnerConnection => _inner;

        /// <summary>
        /// Delegates to the string constructor, so the default string also passes through
        /// NormalizeConnectionString, which returns it unchanged only if it contains "Data Source="
        /// and none of the SQL Server markers.
        /// </summary>
        public SqlConnection()
            : this(SqliteSchemaInitializer.GetDefaultConnectionString())
        {
        }

        public SqlConnection(string connectionString)
        {
            _connectionString = NormalizeConnectionString(connectionString);
            _inner = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
        }

        /// <summary>
        /// The SQL Server markers are checked before Data Source, so a mixed string such as "Data
        /// Source=x;Initial Catalog=y" still falls back to the default. "Data Source=app.db" is
        /// kept as is. Null, whitespace or "Mode=Memory" also fall back to the default.
        /// </summary>
        private static string NormalizeConnectionString(string cs)
        {
            if (string.IsNullOrWhiteSpace(cs))
                return SqliteSchemaInitializer.GetDefaultConnectionString();
            if (cs.IndexOf("Server=", StringComparison.OrdinalIgnoreCase) >= 0 ||
                cs.IndexOf("Initial Catalog=", StringComparison.OrdinalIgnoreCase) >= 0 ||
                cs.IndexOf("TrustServerCertificate=", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return SqliteSchemaInitializer.GetDefaultConnectionString();
            }
            if (cs.IndexOf("Data Source=", StringComparison.OrdinalIgnoreCase) >= 0)
                return cs;
            return SqliteSchemaInitializer.GetDefaultConnectionString();
        }

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = NormalizeConnectionString(value);
                // The normalized value is pushed to the inner connection so both always agree; the
                // getter returns this normalized form, not what the caller set.
                _inner.ConnectionString = _connectionString;
            }
        }

        /// <summary>
        /// Database is a fixed name and DataSource reports the initializer's file path, whatever
        /// the connection string says.
        /// </summary>
        public override string Database => "VELRELOR_DENEME";

        public override string DataSource => SqliteSchemaInitializer.DatabaseFilePath;

        public override string ServerVersion => _inner.ServerVersion;

        /// <summary>
        /// State comes from the inner connection, which is what BuildExecutableCommand checks
        /// before its implicit Open.
        /// </summary>
        public override ConnectionState State => _inner.State;

        public override void Open()
        {
            try
            {
                // Initialization runs on every Open call, even when the connection is already
                // open, and always before the inner connection opens.
                SqliteSchemaInitializer.EnsureDatabaseInitialized(false);

                if (_inner.State != ConnectionState.Open)
                {
                    _inner.Open();

                    // SQLite functions belong to one connection handle, so they are registered
                    // each time the inner connection goes from closed to open. Without this, SQL
                    // produced by the translator that calls them would fail.
                    SqliteSchemaInitializer.RegisterCustomFunctions(_inner);

                    using (var pragmaCmd = _inner.CreateCommand())
                    {
                        // busy_timeout makes a locked database wait up to 5000 ms instead of
                        // failing at once with SQLITE_BUSY. synchronous = NORMAL reduces disk
                        // syncs per commit. Both are per-connection settings, so they are set on
                        // each open.
                        pragmaCmd.CommandText = "PRAGMA busy_timeout = 5000; PRAGMA synchronous = NORMAL;";
                        pragmaCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                // Only SqliteException is converted. Other exceptions from initialization or
                // function registration pass through unchanged.
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public override async Task OpenAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Runs the synchronous Open and completes only after it finishes, so callers awaiting
            // it see the same ordering and exceptions as Open.
            Open();
            await Task.CompletedTask;
        }

        public override void Close()
        {
            _inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            // SQLite'te tek dosya DB — değiştirilemez
        }

        public SqlTransaction BeginTransaction()
        {
            // The SQLite transaction is wrapped together with this connection, so commands can
            // reach it later through SqlTransaction.InnerTransaction.
            var tx = _inner.BeginTransaction();
            return new SqlTransaction(this, tx);
        }

        public SqlTransaction BeginTransaction(IsolationLevel il)
        {
            var tx = _inner.BeginTransaction(IsolationLevel.Serializable);
            return new SqlTransaction(this, tx);
        }

        protected override System.Data.Common.DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
            => BeginTransaction(isolationLevel);

        public new SqlCommand CreateCommand()
        {
            // Returns a command already bound to this connection with empty text. Nothing reaches
            // SQLite until one of its Execute methods builds the real command.
            return new SqlCommand(string.Empty, this);
        }

        protected override System.Data.Common.DbCommand CreateDbCommand()
            => CreateCommand();

        internal void RaiseInfoMessage(string msg)
        {
            // Raised only when a handler is attached; nothing in this file calls it from query
            // execution.
            InfoMessage?.Invoke(this, new SqlInfoMessageEventArgs(msg));
        }

        public static void ClearAllPools()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        }

        public static void ClearPool(SqlConnection connection)
        {
            // A null connection, or one without an inner connection, is ignored.
            if (connection?._inner != null)
                Microsoft.Data.Sqlite.SqliteConnection.ClearPool(connection._inner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the wrapper disposes the inner SqliteConnection it owns.
                _inner?.Dispose();
            }
            base.Dispose(disposing);
        }

        public object Clone()
        {
            // The copy starts closed with its own inner connection. InfoMessage handlers and
            // FireInfoMessageEventOnUserErrors are not carried over.
            return new SqlConnection(_connectionString);
        }
    }


    /// <summary>
    /// A thin pairing of the owning SqlConnection and the SQLite transaction. Commit, Rollback and
    /// IsolationLevel all forward to the inner transaction.
    /// </summary>
    public sealed class SqlTransaction : System.Data.Common.DbTransaction
    {
        private readonly SqlConnection _conn;

        internal Microsoft.Data.Sqlite.SqliteTransaction InnerTransaction { get; }

        internal SqlTransaction(SqlConnection conn, Microsoft.Data.Sqlite.SqliteTransaction inner)
        {
            _conn = conn;
            InnerTransaction = inner;
        }

        public new SqlConnection Connection => _conn;
        protected override System.Data.Common.DbConnection DbConnection => _conn;

        public override IsolationLevel IsolationLevel => InnerTransaction.IsolationLevel;

        public override void Commit()
        {
            InnerTransaction.Commit();
        }

        public override void Rollback()
        {
            InnerTransaction.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                InnerTransaction?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A plain property bag: nothing here talks to SQLite. SqlDbType and DbType are independent, so
    /// setting one never changes the other, and BuildExecutableCommand reads SqlDbType only when
    /// Value is null or DBNull.
    /// </summary>
    public sealed class SqlParameter : System.Data.Common.DbParameter, ICloneable
    {
        public override string ParameterName
        {
            get => _name;
            // A null name is stored as empty, which lets the collection's name lookups and the "@"
            // prefixing in SqlCommand run without null checks.
            set => _name = value ?? string.Empty;
        }

        public override int Size { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public SqlDbType SqlDbType { get; set; } = SqlDbType.NVarChar;
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; } = true;
        public override string SourceColumn { get; set; } = string.Empty;
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        private string _name = string.Empty;
        public byte Precision { get; set; }
        public byte Scale { get; set; }

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
            Size = size;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
            Size = size;
            SourceColumn = sourceColumn;
        }

        public override void ResetDbType()
        {
            SqlDbType = SqlDbType.NVarChar;
            DbType = DbType.String;
        }

        public object Clone()
        {
            // Value is shared by reference. Precision, Scale, SourceVersion and
            // SourceColumnNullMapping are not copied and start at their defaults.
            return new SqlParameter(ParameterName, Value)
            {
                SqlDbType = SqlDbType,
                DbType = DbType,
                Direction = Direction,
                IsNullable = IsNullable,
                Size = Size,
                SourceColumn = SourceColumn,
            };
        }
    }

    public sealed class SqlParameterCollection : System.Data.Common.DbParameterCollection
    {
        private readonly List<SqlParameter> _items = new();

        public override int Count => _items.Count;
        public override object SyncRoot => ((System.Collections.ICollection)_items).SyncRoot;

        public new SqlParameter this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        /// <summary>
        /// Reading an unknown name throws IndexOutOfRangeException. Writing an unknown name appends
        /// the value instead of throwing.
        /// </summary>
        public new SqlParameter this[string parameterName]
        {
            get
            {
                int idx = IndexOf(parameterName);
                if (idx < 0)
                    throw new IndexOutOfRangeException($"Parametre bulunamadı: {parameterName}");
                return _items[idx];
            }
            set
            {
                int idx = IndexOf(parameterName);
                if (idx >= 0)
                    _items[idx] = value;
                else
                    _items.Add(value);
            }
        }

        public SqlParameter Add(SqlParameter value)
        {
            _items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            if (value is SqlParameter sp)
            {
                _items.Add(sp);
                // Returns the new entry's position, which is always the last index because Add
                // appends.
                return _items.Count - 1;
            }
            throw new ArgumentException("SqlParameter bekleniyor.", nameof(value));
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            var sp = new SqlParameter(parameterName, sqlDbType);
            _items.Add(sp);
            return sp;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            var sp = new SqlParameter(parameterName, sqlDbType, size);
            _items.Add(sp);
            return sp;
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            int idx = IndexOf(parameterName);
            var sp = new SqlParameter(parameterName, value ?? DBNull.Value);
            if (idx >= 0)
                _items[idx] = sp;
            else
                _items.Add(sp);
            return sp;
        }

        public void AddRange(SqlParameter[] values)
        {
            // A null array is ignored. Elements are appended as they are, without name checks.
            if (values == null) return;
            _items.AddRange(values);
        }

        public override void AddRange(Array values)
        {
            if (values == null) return;
            // Each element goes through Add(object). A non-SqlParameter element throws, and the
            // elements before it stay in the collection.
            foreach (var v in values)
                Add(v);
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return value is SqlParameter sp && _items.Contains(sp);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)_items).CopyTo(array, index);
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        internal IReadOnlyList<SqlParameter> InternalList => _items;

        protected override System.Data.Common.DbParameter GetParameter(int index) => _items[index];
        protected override System.Data.Common.DbParameter GetParameter(string parameterName) => this[parameterName];

        public override int IndexOf(object value)
        {
            // A value that is not a SqlParameter gives -1. Otherwise List.IndexOf finds the entry
            // using the parameter's Equals.
            if (value is not SqlParameter sp) return -1;
            return _items.IndexOf(sp);
        }

        public override int IndexOf(string parameterName)
        {
            // The search is linear and returns the first match. For example, IndexOf("name") finds
            // an entry called "@Name".
            var name = NormalizeParamName(parameterName);
            for (int i = 0; i < _items.Count; i++)
            {
                if (string.Equals(NormalizeParamName(_items[i].ParameterName), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static string NormalizeParamName(string n)
        {
            if (string.IsNullOrEmpty(n)) return string.Empty;
            // Only one leading "@" is removed, so "@@x" compares as "@x".
            return n.StartsWith("@") ? n.Substring(1) : n;
        }

        public override void Insert(int index, object value)
        {
            // The value is cast directly, so a non-SqlParameter throws InvalidCastException here,
            // and so do Remove and SetParameter.
            _items.Insert(index, (SqlParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove((SqlParameter)value);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // Removing a name that is not present does nothing.
            int idx = IndexOf(parameterName);
            if (idx >= 0)
                _items.RemoveAt(idx);
        }

        protected override void SetParameter(int index, System.Data.Common.DbParameter value)
        {
            _items[index] = (SqlParameter)value;
        }

        protected override void SetParameter(string parameterName, System.Data.Common.DbParameter value)
        {
            this[parameterName] = (SqlParameter)value;
        }
    }

    /// <summary>
    /// Holds text, type, timeout, connection, transaction and parameters. Each Execute call builds
    /// a fresh SqliteCommand from them, so changes between executions take effect on the next call.
    /// </summary>
    public sealed class SqlCommand : System.Data.Common.DbCommand, ICloneable
    {
        private SqlConnection _connection;
        private SqlTransaction _transaction;
        /// <summary>
        /// Each command owns its own collection; Clone copies the parameters into a new one rather
        /// than sharing it.
        /// </summary>
        private readonly SqlParameterCollection _parameters = new();

        public override string CommandText { get; set; } = string.Empty;
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;
        public override bool DesignTimeVisible { get; set; }

        public new SqlConnection Connection
        {
            get => _connection;
            set => _connection = value;
        }

        protected override System.Data.Common.DbConnection DbConnection
        {
            get => _connection;
            set => _connection = (SqlConnection)value;
        }

        public new SqlTransaction Transaction
        {
            get => _transaction;
            set => _transaction = value;
        }

        protected override System.Data.Common.DbTransaction DbTransaction
        {
            get => _transaction;
            set => _transaction = (SqlTransaction)value;
        }

        public new SqlParameterCollection Parameters => _parameters;
        protected override System.Data.Common.DbParameterCollection DbParameterCollection => _parameters;

        public SqlCommand() { }

        public SqlCommand(string cmdText)
        {
            CommandText = cmdText ?? string.Empty;
        }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText ?? string.Empty;
            _connection = connection;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
        {
            CommandText = cmdText ?? string.Empty;
            _connection = connection;
            _transaction = transaction;
        }

        public override void Cancel() { }
        public override void Prepare() { /* SQLite'ta desteklenmiyor */ }

        public new SqlParameter CreateParameter() => new SqlParameter();
        protected override System.Data.Common.DbParameter CreateDbParameter() => CreateParameter();

        /// <summary>
        /// Runs in this order: check the connection, open it if needed, create the SQLite command,
        /// attach the transaction, bind the converted parameters, then set the SQL text. The SQL
        /// text comes last because the IF EXISTS loop runs condition queries that need the
        /// parameters already bound.
        /// </summary>
        private Microsoft.Data.Sqlite.SqliteCommand BuildExecutableCommand()
        {
            if (_connection == null)
                throw new InvalidOperationException("SqlCommand.Connection atanmamış.");

            // Opens the connection implicitly and leaves it open after the command finishes, so
            // callers may skip Open.
            if (_connection.State != ConnectionState.Open)
                _connection.Open();

            var cmd = _connection.InnerConnection.CreateCommand();

            if (_transaction != null)
                cmd.Transaction = _transaction.InnerTransaction;

            // Zero or a negative value leaves the SqliteCommand's own timeout in place.
            if (CommandTimeout > 0)
                cmd.CommandTimeout = CommandTimeout;

            // Collects the names of parameters bound as text, using the same case-insensitive
            // comparison as the collection.
            var textParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var p in _parameters.InternalList)
            {
                // Adds the "@" prefix so parameters named "Id" and "@Id" both bind the @Id
                // placeholder in the SQL.
                var paramName = p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
                object sqliteValue = p.Value;

                if (p.Value == null || p.Value == DBNull.Value)
                {
                    sqliteValue = DBNull.Value;
                    // A null value still counts as text when its declared SqlDbType is a character
                    // type, so the translator treats it the same as a non-null string.
                    if (p.SqlDbType == SqlDbType.NVarChar || p.SqlDbType == SqlDbType.VarChar ||
                        p.SqlDbType == SqlDbType.NChar || p.SqlDbType == SqlDbType.Char ||
                        p.SqlDbType == SqlDbType.Text)
                    {
                        textParams.Add(paramName);
                    }
                }
                else if (p.Value is string)
                {
                    sqliteValue = p.Value;
                    textParams.Add(paramName);
                }
                else if (p.Value is DateTime dt)
                {
                    // Formatted to whole seconds with the invariant culture; milliseconds and Kind
                    // are dropped.
                    sqliteValue = dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                else if (p.Value is DateTimeOffset dto)
                {
                    // The value is converted to local time before formatting, so the offset itself
                    // is lost.
                    sqliteValue = dto.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                else if (p.Value is bool b)
                {
                    // SQLite has no boolean type, so true and false are stored as 1 and 0.
                    sqliteValue = b ? 1 : 0;
                }
                else if (p.Value is decimal dec)
                {
                    // A whole-number decimal within long range is bound as an integer, for example
                    // 12.00m becomes 12L. Any other decimal becomes a double, for example 12.5m
                    // becomes 12.5.
                    if (dec == Math.Truncate(dec) && dec >= long.MinValue && dec <= long.MaxValue)
                    {
                        sqliteValue = (long)dec;
                    }
                    else
                    {
                        sqliteValue = (double)dec;
                    }
                }
                else if (p.Value is Guid g)
                {
                    // Guid.ToString() gives the hyphenated 36-character form, which is bound and
                    // tracked as text.
                    sqliteValue = g.ToString();
                    textParams.Add(paramName);
                }
                else if (p.Value.GetType().IsEnum)
                {
                    // Enums are bound as their numeric value through Convert.ToInt32.
                    sqliteValue = Convert.ToInt32(p.Value);
                }

                // Types not handled above, such as int, long, double or byte[], are passed to
                // SQLite unchanged.
                cmd.Parameters.AddWithValue(paramName, sqliteValue);
            }

            if (CommandType == CommandType.StoredProcedure)
            {
                // Only one procedure name is recognized, matched as a suffix after trimming spaces
                // and brackets, so "dbo.sp_SistemeLogYaz" also matches. The rewritten INSERT needs
                // parameters named KullaniciID, IslemTipi, Ekran and Aciklama.
                if (CommandText.Trim().Trim('[', ']').EndsWith("sp_SistemeLogYaz", StringComparison.OrdinalIgnoreCase))
                {
                    cmd.CommandText = @"
                        INSERT INTO SistemLoglari (KullaniciID, IslemTipi, Ekran, Aciklama)
                        VALUES (@KullaniciID, @IslemTipi, @Ekran, @Aciklama);";
                }
                else
                {
                    // Every other procedure name becomes a query that returns no rows, so
                    // ExecuteScalar on it gets no value back from SQLite.
                    cmd.CommandText = "SELECT 1 WHERE 1=0;";
                }
            }
            else
            {
                // Only Text commands go through the translator, and it receives the names of
                // parameters bound as text, so the translated SQL can treat them differently from
                // numeric ones.
                // A batch that begins with IF [NOT] EXISTS runs as on the server: its condition is
                // asked first, with the same connection, transaction and parameters, and only the
                // chosen branch, with the statements after the IF, goes on.
                string batch = CommandText;
                // Nested leading IFs are resolved one after another on the same command object.
                // For example, with "IF EXISTS (SELECT 1 FROM T WHERE Id=@Id) UPDATE ... ELSE
                // INSERT ...", a condition result of 1 keeps the UPDATE. These queries run while
                // the command is being built, before any empty-text check in the Execute methods.
                while (TSqlToSqliteTranslator.TryLeadingIfExists(batch, out var condition, out var whenTrue, out var whenFalse))
                {
                    cmd.CommandText = TSqlToSqliteTranslator.Translate(condition, textParams);
                    // Convert.ToInt32 turns a null scalar into 0, so a condition that returns
                    // nothing takes the false branch.
                    batch = Convert.ToInt32(cmd.ExecuteScalar()) != 0 ? whenTrue : whenFalse;
                }
                cmd.CommandText = TSqlToSqliteTranslator.Translate(batch, textParams);
            }
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                // The using disposes the SQLite command once the call returns. If the translated
                // text is blank, nothing is executed and 0 is returned.
                using var cmd = BuildExecutableCommand();
                if (string.IsNullOrWhiteSpace(cmd.CommandText))
                    return 0;
                return cmd.ExecuteNonQuery();
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public override object ExecuteScalar()
        {
            try
            {
                using var cmd = BuildExecutableCommand();
                if (string.IsNullOrWhiteSpace(cmd.CommandText))
                    return null;
                // The raw SQLite value goes through SqlTypeCoercer before it reaches the caller,
                // just as it does in ExecuteScalarAsync.
                var scalar = cmd.ExecuteScalar();
                return SqlTypeCoercer.NormalizeScalarValue(scalar);
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public new SqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            try
            {
                // The SqliteCommand is not disposed here. It is handed to SqlDataReader together
                // with the reader. Unlike the other Execute methods, blank text is not
                // short-circuited.
                var cmd = BuildExecutableCommand();
                var reader = cmd.ExecuteReader(behavior);
                return new SqlDataReader(reader, cmd);
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                // Only SQLite errors are wrapped. For example, the InvalidOperationException
                // thrown when Connection is unset reaches the caller as it is.
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public Task<SqlDataReader> ExecuteReaderAsync() =>
            ExecuteReaderAsync(CommandBehavior.Default, System.Threading.CancellationToken.None);

        public Task<SqlDataReader> ExecuteReaderAsync(System.Threading.CancellationToken cancellationToken) =>
            ExecuteReaderAsync(CommandBehavior.Default, cancellationToken);

        public Task<SqlDataReader> ExecuteReaderAsync(CommandBehavior behavior) =>
            ExecuteReaderAsync(behavior, System.Threading.CancellationToken.None);

        public async Task<SqlDataReader> ExecuteReaderAsync(
            CommandBehavior behavior, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // Building is synchronous, including the implicit open and any IF EXISTS condition
                // queries. Only the reader execution itself is awaited and can be cancelled.
                var cmd = BuildExecutableCommand();
                var reader = await cmd.ExecuteReaderAsync(behavior, cancellationToken);
                return new SqlDataReader(reader, cmd);
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public override async Task<int> ExecuteNonQueryAsync(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                using var cmd = BuildExecutableCommand();
                if (string.IsNullOrWhiteSpace(cmd.CommandText))
                    return 0;
                // Like ExecuteNonQuery, this returns 0 without touching SQLite when translation
                // leaves no text.
                return await cmd.ExecuteNonQueryAsync(cancellationToken);
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        public override async Task<object> ExecuteScalarAsync(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                using var cmd = BuildExecutableCommand();
                if (string.IsNullOrWhiteSpace(cmd.CommandText))
                    return null;
                var scalar = await cmd.ExecuteScalarAsync(cancellationToken);
                return SqlTypeCoercer.NormalizeScalarValue(scalar);
            }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                throw new SqlException(ex.Message, ex, ex.SqliteErrorCode);
            }
        }

        protected override System.Data.Common.DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            => ExecuteReader(behavior);

        protected override async Task<System.Data.Common.DbDataReader> ExecuteDbDataReaderAsync(
            CommandBehavior behavior, System.Threading.CancellationToken cancellationToken)
            => await ExecuteReaderAsync(behavior, cancellationToken);

        public object Clone()
        {
            // The copy shares the same connection and transaction objects but carries over only
            // text, timeout and command type among the settings.
            var cmd = new SqlCommand(CommandText, _connection, _transaction)
            {
                CommandTimeout = CommandTimeout,
                CommandType = CommandType,
            };
            // Parameters are cloned one by one, so later changes to the copy's parameters do not
            // affect this command's. Their Value objects are still shared by reference.
            foreach (var p in _parameters.InternalList)
            {
                ((SqlCommand)cmd).Parameters.Add((SqlParameter)p.Clone());
            }
            return cmd;
        }
    }
}
