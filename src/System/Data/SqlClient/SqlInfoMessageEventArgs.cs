/*
 * Declares the handler delegate signature for events that carry SqlInfoMessageEventArgs.
 */
using System.Data.Common;

namespace System.Data.SqlClient;

public delegate void SqlInfoMessageEventHandler(object sender, SqlInfoMessageEventArgs e);
