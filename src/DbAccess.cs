/*
 * Every statement gets a new command, and every command and reader is kept in the two lists until
 * CloseSqlConnection, so readers returned to callers stay open until that call. Values are bound
 * by position as @v0, @v1 and onward, in the order of the values array the caller passes.
 * UpdateWhere and the select methods build their WHERE clause with WhereString, and UpdateWhere
 * starts its WHERE numbering after the SET values.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// One save database connection. Table, column and operator words come from the callers' own
/// literals; every value goes in as a parameter. Each query runs on its own command, so a second
/// command can run while a reader of the same connection is still open.
/// </summary>
public class DbAccess
{
	SqliteConnection dbConnection;
	List<SqliteCommand> dbCommands = new List<SqliteCommand> ();
	List<SqliteDataReader> dbReaders = new List<SqliteDataReader> ();

	public DbAccess (string connectionString)
	{
		dbConnection = new SqliteConnection (connectionString);
		dbConnection.Open ();
	}

	SqliteCommand NewCommand (string sql, string[] values)
	{
		SqliteCommand dbCommand = dbConnection.CreateCommand ();
		dbCommand.CommandText = sql;
		for (int i = 0; i < values.Length; i++) {
			dbCommand.Parameters.AddWithValue ("@v" + i, values [i]);
		}
		dbCommands.Add (dbCommand);
		return dbCommand;
	}

	SqliteDataReader ExecuteReader (string sql, string[] values)
	{
		SqliteDataReader reader = NewCommand (sql, values).ExecuteReader ();
		dbReaders.Add (reader);
		return reader;
	}

	// " WHERE a = @v0 AND b > @v1", numbering the parameters from firstIndex.
	static string WhereString (string[] cols, string[] operations, int firstIndex)
	{
		// If cols is empty, no WHERE clause is made, so the statement reaches every row.
		// operations needs an entry for each column.
		string where = string.Empty;
		for (int i = 0; i < cols.Length; i++) {
			where += (i == 0 ? " WHERE " : " AND ") + cols [i] + " " + operations [i] + " @v" + (firstIndex + i);
		}
		return where;
	}

	public SqliteDataReader ReadFullTable (string tableName)
	{
		return ExecuteReader ("SELECT * FROM " + tableName, new string[0]);
	}

	public void InsertInto (string tableName, string[] values)
	{
		// The statement gives no column names, so values must match the table's columns in count
		// and order. For example, three values make "INSERT INTO t VALUES (@v0, @v1, @v2)".
		string sql = "INSERT INTO " + tableName + " VALUES (";
		for (int i = 0; i < values.Length; i++) {
			sql += (i == 0 ? "@v" : ", @v") + i;
		}
		NewCommand (sql + ")", values).ExecuteNonQuery ();
	}

	public void UpdateInto (string tableName, string[] cols, string[] colsValues, string selectKey, string selectValue)
	{
		UpdateWhere (tableName, cols, colsValues, new string[]{ selectKey }, new string[]{ "=" }, new string[]{ selectValue });
	}

	public void UpdateWhere (string tableName, string[] cols, string[] colsValues, string[] selectKeys, string[] operations, string[] selectValues)
	{
		string sql = "UPDATE " + tableName + " SET ";
		for (int i = 0; i < cols.Length; i++) {
			sql += (i == 0 ? string.Empty : ", ") + cols [i] + " = @v" + i;
		}
		// The SET part uses @v0 to @v(n-1), so the WHERE numbering starts at cols.Length and the
		// select values are appended after the set values to keep their positions. For example,
		// two set columns and one key give "SET a = @v0, b = @v1 WHERE k = @v2".
		List<string> values = new List<string> (colsValues);
		values.AddRange (selectValues);
		NewCommand (sql + WhereString (selectKeys, operations, cols.Length), values.ToArray ()).ExecuteNonQuery ();
	}

	/// <summary>
	/// items null selects every column.
	/// </summary>
	public SqliteDataReader SelectWhere (string tableName, string[] items, string[] cols, string[] operations, string[] colsValues)
	{
		string columns = items == null ? "*" : string.Join (", ", items);
		return ExecuteReader ("SELECT " + columns + " FROM " + tableName + WhereString (cols, operations, 0), colsValues);
	}

	public SqliteDataReader SelectWhereByOrder (string tableName, string[] cols, string[] operations, string[] colsValues, string[] orderCols, bool ascending)
	{
		string order = string.Empty;
		for (int i = 0; i < orderCols.Length; i++) {
			// The one ascending flag sets the direction for every order column.
			order += (i == 0 ? " ORDER BY " : ", ") + orderCols [i] + (ascending ? " ASC" : " DESC");
		}
		return ExecuteReader ("SELECT * FROM " + tableName + WhereString (cols, operations, 0) + order, colsValues);
	}

	public void CloseSqlConnection ()
	{
		// Readers are closed before their commands are disposed and before the connection is
		// closed. Any reader a caller still holds is closed here as well.
		foreach (SqliteDataReader reader in dbReaders) {
			reader.Close ();
		}
		foreach (SqliteCommand dbCommand in dbCommands) {
			dbCommand.Dispose ();
		}
		dbReaders.Clear ();
		dbCommands.Clear ();
		dbConnection.Close ();
	}
}
