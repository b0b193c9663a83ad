/*
 * Moves data between Microsoft Access databases and JSON over OLE DB, and runs scalar and
 * non-query SQL against MySQL. ImportJSON parses a JSON array into a DataTable and builds a CREATE
 * TABLE column list from its column types. It then appends to the target table, or drops and
 * recreates it, depending on ImportOptions. ExportToJSON reads a table, a query or raw SQL into
 * indented JSON and can also write that JSON to disk. Both report outcomes as one "result;message"
 * string instead of throwing. MySqlGetAvailableServer probes the given connection strings in
 * parallel and returns the first one that opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NORTENO.Domain;
using NORTENO.Domain.Enums;
using NORTENO.Helper;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// Keeps no data between calls; connections are created inside each call and disposed before it
    /// returns.
    /// </summary>
    public class DbCallsRepository : IDbCallsRepository
    {
        /// <summary>
        /// Only used to show an exception message from ImportJSON to the user, passing 3000
        /// alongside it.
        /// </summary>
        private readonly INotificationRepository _notifications = new NotificationRepository();
        private readonly IAppRepository _appDll = new AppRepository();
        /// <summary>
        /// Returns "True;Success" or a false result with a reason. Validation failures return
        /// before any connection is created, and recreate is only read by the two structure
        /// options.
        /// </summary>
        public string ImportJSON(dynamic jsonSource, string dbSource, string tableName,
            ImportOptions importOptions, bool recreate)
        {
            if (string.IsNullOrEmpty(dbSource))
                return "false;dbSource is missing";

            if (string.IsNullOrEmpty(jsonSource))
                return "false;jsonSource is missing";

            if (string.IsNullOrEmpty(tableName))
                return "false;Table name is missing";

            try
            {
                // Parsed once as a table only to reject malformed JSON, or JSON that is not an
                // array of flat objects, early with the parser's message; the value is discarded.
                JsonConvert.DeserializeObject(jsonSource, typeof(DataTable));
            }
            catch (Exception ex)
            {
                return String.Format("false;jsonSource is invalid:{0}", ex.Message);
            }

            var result = false;
            var message = "";

            var provider = AppHelper.GetAccessOleDbProvider();
            if (string.IsNullOrEmpty(provider))
                return "false;No OLEDB Provider found to connect to db";

            // Parsed again for real use; each JSON property becomes a column whose .NET type
            // Json.NET infers from the values.
            var dataTable = (DataTable)JsonConvert.DeserializeObject(jsonSource, typeof(DataTable));
            var connectionString = AppHelper.GetAccessOleDbConnectionString(dbSource);

            // Example: columns Name (String) and Age (Int64) give "[Name] Text, [Age] Number, ",
            // which the trim and comma check below reduce to "[Name] Text, [Age] Number".
            var fields = "";
            foreach (DataColumn dataTableColumn in dataTable.Columns)
                fields += String.Format("[{0}] {1}, ", dataTableColumn.ColumnName,
                    ConvertMsAccessFieldType(dataTableColumn.DataType.Name));

            // Trim removes the trailing space first so that EndsWith can see the trailing comma.
            fields = fields.Trim();
            if (fields.EndsWith(","))
                fields = fields.Substring(0, (fields.Length - 1));

            // Unlike the column names, the table name is inserted as given, without brackets.
            var createTableSql = String.Format("CREATE TABLE {0} ({1});", tableName, fields);

            using (var dbConnection = new OleDbConnection(connectionString))
            {
                try
                {
                    switch (importOptions)
                    {
                        // An existing table is kept and rows are added to it; the CREATE statement
                        // is only used when the table is missing.
                        case ImportOptions.acAppendData:

                            if (!dbConnection.TableExists(tableName))
                                result = dbConnection.CreateTable(createTableSql);
                            else
                                result = true;

                            if (result)
                            {
                                result = dbConnection.CopyDataTableToAccessTable(dataTable, tableName);
                                if (!result)
                                    message = "Unable to copy data";
                                else
                                    message = "Success";
                            }
                            else
                            {
                                message = "Unable to create table";
                            }

                            break;
                        // result is still false here when the table is absent or recreate is
                        // false, so no drop runs and "Drop table failed;" starts the message. A
                        // later success replaces it with "Success", while a later failure appends
                        // to it.
                        case ImportOptions.acStructureAndData:
                            //drop and recreate table to latest import structure and data

                            if (dbConnection.TableExists(tableName) && recreate)
                                result = dbConnection.DropTable(tableName);

                            if (!result)
                                message = "Drop table failed;";

                            // Attempted whatever the drop step did.
                            result = dbConnection.CreateTable(createTableSql);

                            if (result)
                            {
                                result = dbConnection.CopyDataTableToAccessTable(dataTable, tableName);
                                if (!result)
                                    message += "Unable to copy data;";
                                else
                                    message = "Success";
                            }
                            else
                            {
                                message += "Unable to create table;";
                            }

                            break;
                        // Same drop-and-create sequence as above, but no rows are copied.
                        case ImportOptions.acStructureOnly:
                            //drop and recreate table to latest import structure

                            if (dbConnection.TableExists(tableName) && recreate)
                                result = dbConnection.DropTable(tableName);

                            if (!result)
                                message = "Drop table failed;";

                            result = dbConnection.CreateTable(createTableSql);

                            if (result)
                                message = "Success";
                            else
                                message += "Unable to create table";

                            break;
                    }


                    // A bool formats as "True" or "False", unlike the lowercase literals above. An
                    // option matched by no case yields "False;" with an empty message.
                    return $"{result};{message}";
                }
                catch (Exception e)
                {
                    // The error is shown to the user and also returned in the result string.
                    _notifications.ShowError(e.Message, 3000);
                    return $"false;Unable to perform the query:{e.Message}";
                }
            }
        }

        /// <summary>
        /// With isRawSql, sourceName is run as the SQL text itself; otherwise it is wrapped in
        /// SELECT * FROM. On success, the message part is the full JSON, which may itself contain
        /// semicolons.
        /// </summary>
        public string ExportToJSON(string dbSource, string sourceName, string saveAs, bool overwrite,
            bool isRawSql)
        {
            if (string.IsNullOrEmpty(dbSource))
                return "false;Source database path missing";

            if (string.IsNullOrEmpty(sourceName))
                return "false;Source Table/Query name missing";

            if (string.IsNullOrEmpty(sourceName))
                return "false;Save as path missing";

            var result = false;
            var message = "";

            // Only the presence of a provider is checked; the connection string is built
            // separately from dbSource.
            var provider = AppHelper.GetAccessOleDbProvider();
            if (string.IsNullOrEmpty(provider))
                return "false;No OLEDB Provider found to connect to db";

            var connectionString = AppHelper.GetAccessOleDbConnectionString(dbSource);
            using (var dbConnection = new OleDbConnection(connectionString))
            {
                try
                {
                    var selectSql = "";
                    if (isRawSql)
                        selectSql = sourceName;
                    else
                        selectSql = string.Format("SELECT * FROM {0};", sourceName);

                    var dataTable = dbConnection.Select(selectSql);

                    // Json.NET writes a DataTable as an array of row objects, one property per
                    // column.
                    var json = JsonConvert.SerializeObject(
                        dataTable,
                        Formatting.Indented);

                    if (!string.IsNullOrEmpty(saveAs))
                    {
                        // GetFullPath returns the input unchanged only for an already absolute,
                        // normalized path. A relative name such as "out.json" is sanitized and
                        // placed beside the assembly. GetFullPath can throw on an invalid path,
                        // and the catch below reports that as "Failed.".
                        if (saveAs != Path.GetFullPath(saveAs))
                            saveAs = string.Format("{0}\\{1}", AppHelper.AssemblyPath(),
                                saveAs.SanitaizeFileName());

                        // Overwrites any existing file at that path.
                        File.WriteAllText(saveAs, json);
                    }

                    result = true;
                    message = json;
                }
                catch (Exception e)
                {
                    result = false;
                    message = "Failed. " + e.Message;
                }
            }

            return $"{result};{message}";
        }

        /// <summary>
        /// Convert.ToString turns a null or DBNull scalar into an empty string.
        /// </summary>
        public string ExecuteScalarString(DatabaseType dbType, string connectionString, string sql)
        {
            return Convert.ToString(ExecuteScalar(dbType, connectionString, sql));
        }

        /// <summary>
        /// Only MySQL runs a query; other database types get a text message back in place of a
        /// result, and nothing is thrown.
        /// </summary>
        public object ExecuteScalar(DatabaseType dbType, string connectionString, string sql)
        {
            switch (dbType)
            {
                case DatabaseType.MySQL:
                    using (var db = new MySQLHelper(connectionString))
                    {
                        return db.ExecuteScalar(sql);
                    }
                case DatabaseType.MSSQL:
                    return "MSSQL not supported";
                default:
                    return "Db Type not supported";
            }
        }

        /// <summary>
        /// Non-MySQL types return false without using the connection string or the SQL.
        /// </summary>
        public bool ExecuteNonQuery(DatabaseType dbType, string connectionString, string sql)
        {
            switch (dbType)
            {
                case DatabaseType.MySQL:
                    using (var db = new MySQLHelper(connectionString))
                    {
                        return db.ExecuteNonQuery(sql);
                    }
                case DatabaseType.MSSQL:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each connection string is probed on its own thread-pool task, and .Result blocks until
        /// one probe succeeds or all have finished. Example: with three strings where only the
        /// second opens, the second is returned; if none open, the result is "". Probes still
        /// running after the winner are not cancelled.
        /// </summary>
        public string MySqlGetAvailableServer(List<string> connectionStrings)
        {
            if (connectionStrings == null || connectionStrings.Count == 0)
                return "";

            var taskList = connectionStrings.Select(s =>
                Task<string>.Factory.StartNew(server => ConnectToMySqlServer((string)server), s)).ToList();
            var firstAvailableTask = WaitForFirstCompleted(taskList);
            return firstAvailableTask.Result;
        }

        /// <summary>
        /// Maps a .NET type's Name, such as "Int32" or "Byte[]", to an Access column type.
        /// Lowercasing makes the match case-insensitive, unlisted types such as "Object" fall to
        /// TEXT, and an empty name gives "", which leaves the column without a type.
        /// </summary>
        private string ConvertMsAccessFieldType(string systemFieldType)
        {
            if (string.IsNullOrEmpty(systemFieldType))
                return "";

            systemFieldType = systemFieldType.ToLower();

            switch (systemFieldType)
            {
                case "string":
                case "char":
                case "guid":
                    return "Text";
                case "int16":
                case "int32":
                case "int64":
                case "sbyte":
                case "single":
                case "uint16":
                case "uint32":
                case "uint64":
                case "long":
                case "double":
                    return "Number";
                case "float":
                case "decimal":
                    return "Currency";
                case "boolean":
                case "byte":
                    return "YESNO";
                case "datetime":
                case "timespan":
                    return "DateTime";
                case "byte[]":
                    return "OLEObject";
                default:
                    return "TEXT";
            }
        }

        /// <summary>
        /// Each pass awaits whichever remaining task finishes first. Faulted tasks and tasks with
        /// empty results are removed, and the loop waits on the rest.
        /// </summary>
        private async Task<string> WaitForFirstCompleted(List<Task<string>> tasks)
        {
            while (tasks != null && tasks.Any())
            {
                // ConfigureAwait(false) lets the continuation resume without the caller's context,
                // which the blocking .Result in MySqlGetAvailableServer would otherwise be
                // holding.
                var finished = await Task.WhenAny(tasks).ConfigureAwait(false);
                // Status is checked before Result so that a faulted task's Result, which would
                // throw, is never read.
                if (finished.Status == TaskStatus.RanToCompletion && !string.IsNullOrEmpty(finished.Result))
                {
                    // we don't care about the other tasks anymore, just clear the list
                    tasks.Clear();
                    return finished.Result;
                }
                // the finished task doesn't fit the requirements, remove it from the list
                tasks.Remove(finished);
            }
            return "";
        }

        /// <summary>
        /// Opens and closes at once only to test that the server is reachable and accepts the
        /// login. Success returns the input string; any exception returns "".
        /// </summary>
        private string ConnectToMySqlServer(string connectionString)
        {
            try
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                    return connectionString;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
