using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Runs SQL on the application's SQLite database (connection string "Jalsano")
    /// </summary>
    internal static class DataAccess
    {
        #region Internal Methods

        /// <summary>
        /// Runs a query; values bind to @p0, @p1, ... in order
        /// </summary>
        internal static DataTable GetDataTable(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Jalsano"].ConnectionString))
            using (SqliteCommand command = CreateCommand(connection, sql, values))
            {
                DataTable table = new DataTable();
                table.Load(command.ExecuteReader());
                return table;
            }
        }

        /// <summary>
        /// Runs a statement; values bind to @p0, @p1, ... in order
        /// </summary>
        internal static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Jalsano"].ConnectionString))
            using (SqliteCommand command = CreateCommand(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        #endregion

        #region Private Methods

        private static SqliteCommand CreateCommand(SqliteConnection connection, string sql, object[] values)
        {
            connection.Open();
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int index = 0; index < values.Length; index++)
            {
                command.Parameters.AddWithValue("@p" + index, values[index]);
            }
            return command;
        }

        #endregion
    }
}
