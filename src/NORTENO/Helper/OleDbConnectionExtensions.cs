using System;
using System.Data;
using System.Data.OleDb;

namespace NORTENO.Helper
{
    public static class OleDbConnectionExtensions
    {
        /// <summary>
        /// Indicates if a database table exists.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="table">table name</param>
        /// <returns>True if a table exists, false if it does not</returns>
        public static bool TableExists(this OleDbConnection conn, string table)
        {
            // The connection must be closed before the call, because Open throws if it is already
            // open.
            conn.Open();
            // The restriction array follows the OLE DB Tables schema order of catalog, schema,
            // table name and table type. Passing "TABLE" counts only user tables, so views and
            // system tables give false.
            var cnt = conn.GetSchema("Tables", new[] { null, null, table, "TABLE" }).Rows.Count;
            conn.Close();

            return cnt > 0;
        }

        /// <summary>
        /// Allows to create a database table (if not exists)
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="createCommandText">The command to execute. For example: "Create Table MyTable (TableID INT NOT NULL UNIQUE, TableName TEXT(50) NOT NULL)"</param>
        /// <returns>False if an exception occured</returns>
        public static bool CreateTable(this OleDbConnection conn, string createCommandText)
        {
            // The caller's connection must be closed on entry, because Open throws on an already
            // open connection and that case returns false.
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.CommandText = createCommandText;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    return true;
                }
                catch (Exception)
                {
                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Allows to drop a database table
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tableName">The table name</param>
        /// <returns>False if an exception occured</returns>
        public static bool DropTable(this OleDbConnection conn, string tableName)
        {
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    // The name is bracket-quoted, so spaces or reserved words in a table name
                    // still form valid SQL.
                    cmd.CommandText = string.Format("DROP TABLE {0};", QuoteIdentifier(tableName));
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    return true;
                }
                catch (Exception)
                {
                    conn.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Allows to insert or update (upsert) the content of a DataTable into an existing Access table.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="sourceDataTable">DataTable to insert or update</param>
        /// <param name="destinationTableName">The existing table</param>
        /// <returns>False if an exception occured</returns>
        public static bool CopyDataTableToAccessTable(this OleDbConnection conn, DataTable sourceDataTable, string destinationTableName)
        {
            try
            {
                string selectCommandText = string.Format("Select * FROM {0};", QuoteIdentifier(destinationTableName));
                using (OleDbDataAdapter da = new OleDbDataAdapter(selectCommandText, conn))
                using (OleDbCommandBuilder bld = new OleDbCommandBuilder(da))
                {
                    // Bracket quoting lets the generated INSERT handle column names with spaces or
                    // reserved words.
                    bld.QuotePrefix = "[";
                    bld.QuoteSuffix = "]";
                    conn.Open();
                    // The insert command is built here, after the connection is opened, because
                    // the builder reads the destination schema through the select text. The adapter
                    // keeps that select, so the builder can make the update command when needed.
                    da.InsertCommand = bld.GetInsertCommand();
                    // The adapter works on a copy, so the caller's row states are left untouched.
                    // Added rows are sent as inserts, Modified and Deleted rows as updates and
                    // deletes (which need a primary key), and unchanged rows write nothing.
                    var dt = sourceDataTable.Copy();
                    da.Update(dt);
                    conn.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                conn.Close();
                return false;
            }
        }

        /// <summary>
        /// Run a select statement that fill into a table
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="selectText">The SELECT text</param>
        /// <returns>The filled table</returns>
        public static DataTable Select(this OleDbConnection conn, string selectText)
        {
            // This using block disposes the caller's connection when the method returns, so the
            // same OleDbConnection cannot be used again after a call to Select.
            using (conn)
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = selectText;

                    conn.Open();
                    using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        conn.Close();
                        return dt;
                    }
                }
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Surrounding brackets are stripped first so an already-bracketed name like "[My
            // Table]" is not wrapped twice. Inner closing brackets are then doubled, so "a]b"
            // becomes "[a]]b]".
            string bare = name.Trim().TrimStart('[').TrimEnd(']');
            return "[" + bare.Replace("]", "]]") + "]";
        }
    }
}
