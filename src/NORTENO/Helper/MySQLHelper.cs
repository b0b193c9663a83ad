/*
 * Wraps one MySqlConnection that is opened as soon as the object is built and stays open across
 * every ExecuteScalar, ExecuteScalarString and ExecuteNonQuery call until Dispose closes it. Each
 * query gets its own MySqlCommand bound to that shared connection, and the SQL text is sent
 * exactly as given.
 */
using MySql.Data.MySqlClient;
using System;
using NORTENO.Domain.Enums;

namespace NORTENO.Helper
{
    public class MySQLHelper : IDisposable
    {
        private MySqlConnection connection;
        private DatabaseType DatabaseType { get; set; }
        private string ConnectionString { get; set; }

        #region Constructors

        /// <summary>
        /// Both constructors open the connection at once, so a bad connection string or an
        /// unreachable server throws here rather than at the first query.
        /// </summary>
        public MySQLHelper(string connectionString)
        {
            this.ConnectionString = connectionString;
            this.Initialise();
        }

        public MySQLHelper(DatabaseType dbType, string connectionString)
        {
            this.ConnectionString = connectionString;
            this.DatabaseType = dbType;
            this.Initialise();
        }

        #endregion

        private void Initialise()
        {
            this.connection = new MySqlConnection(this.ConnectionString);
            this.OpenConnection();
        }

        #region Public methods
        /// <summary>
        /// Opens only when the connection is not already open, so a second call on a live
        /// connection does nothing; an error from Open is rethrown unchanged.
        /// </summary>
        private void OpenConnection()
        {
            try
            {
                if (this.connection.State != System.Data.ConnectionState.Open)
                {
                    this.connection.Open();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Errors while closing are swallowed, so Dispose does not throw because of Close.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                this.connection.Close();
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Returns the first column of the first row as text, "" when there is no row.
        /// </summary>
        public string ExecuteScalarString(string sql)
        {
            return Convert.ToString(this.ExecuteScalar(sql));
        }
        /// <summary>
        /// Returns null when the query yields no row and DBNull when the first column holds a SQL
        /// NULL; ExecuteScalarString turns both into an empty string.
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            try
            {
                using (var command = new MySqlCommand(sql))
                {
                    command.Connection = this.connection;
                    try
                    {
                        return command.ExecuteScalar();
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// True only when at least one row was affected, e.g. an UPDATE whose WHERE matches nothing
        /// returns false even though it ran without error.
        /// </summary>
        public bool ExecuteNonQuery(string sql)
        {
            try
            {
                using (var command = new MySqlCommand(sql))
                {
                    command.Connection = this.connection;
                    try
                    {
                        return command.ExecuteNonQuery() > 0;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        #endregion
        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// The disposedValue flag makes repeated Dispose calls close the connection only once; the
        /// disposing argument is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
                this.CloseConnection();
            }
        }
        public void Dispose() => this.Dispose(true);
        #endregion
    }
}
