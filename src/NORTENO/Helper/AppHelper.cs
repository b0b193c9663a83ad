using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;

namespace NORTENO.Helper
{
    public static class AppHelper
    {
        /// <summary>
        /// The newest Access provider (Microsoft.ACE.OLEDB.x, else Microsoft.Jet.OLEDB.4.0) that OLE DB
        /// lists; "" when there is none or OLE DB is not available.
        /// </summary>
        public static string GetAccessOleDbProvider()
        {
            try
            {
                var names = new OleDbEnumerator().GetElements().Rows.Cast<DataRow>()
                    .Select(r => r["SOURCES_NAME"].ToString()).ToList();
                return names.Where(n => n.StartsWith("Microsoft.ACE.OLEDB.", StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(n => Version.TryParse(n.Substring("Microsoft.ACE.OLEDB.".Length), out var v) ? v : new Version())
                    .FirstOrDefault() ?? names.FirstOrDefault(n => n.Equals("Microsoft.Jet.OLEDB.4.0", StringComparison.OrdinalIgnoreCase)) ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string GetAccessOleDbConnectionString(string dbSource) =>
            $"Provider={GetAccessOleDbProvider()};Data Source={dbSource};Persist Security Info=False;";

        /// <summary>
        /// The folder of this assembly.
        /// </summary>
        public static string AssemblyPath() => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }
}
