/*
 * Contract for database work: JSON import and export, plus scalar and non-query SQL run against
 * the engine named by DatabaseType.
 */
using System.Collections.Generic;
using NORTENO.Domain;
using NORTENO.Domain.Enums;

namespace NORTENO.Repositories
{
    public interface IDbCallsRepository
    {
        string ImportJSON(object jsonSource, string dbSource, string tableName, ImportOptions importOptions, bool recreate);
        string ExportToJSON(string dbSource, string sourceName, string saveAs, bool overwrite, bool isRawSql);
        string ExecuteScalarString(DatabaseType dbType, string connectionString, string sql);
        object ExecuteScalar(DatabaseType dbType, string connectionString, string sql);
        bool ExecuteNonQuery(DatabaseType dbType, string connectionString, string sql);
        /// <summary>
        /// Takes a list of connection strings and returns a single string from the call.
        /// </summary>
        string MySqlGetAvailableServer(List<string> connectionStrings);
    }
}
