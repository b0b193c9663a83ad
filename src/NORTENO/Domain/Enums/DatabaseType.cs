/*
 * Names the database engine a call targets; None, at value 0, is the default.
 */
namespace NORTENO.Domain.Enums
{
    public enum DatabaseType
    {
        None,
        MySQL,
        MSSQL
    }
}
