using System;
using System.Data;
using System.Data.SqlClient;

namespace OE_DBUtility
{
    /// <summary>
    /// Overloads taking a connection string open and close their own connection. The transaction
    /// overload uses tran's connection and leaves it open.
    /// </summary>
    public static class SQLServerHelper
    {
        /// <summary>
        /// Runs the command with the parameters that are not null, then detaches them, because the
        /// same parameter objects are handed to several commands.
        /// </summary>
        private static T Run<T>(SqlCommand cmd, CommandType type, SqlParameter[] parameters, Func<SqlCommand, T> run)
        {
            cmd.CommandType = type;
            // A null array and null entries are skipped, so the output of MyQuery.ToParameter can
            // be passed unchanged.
            if (parameters != null)
            {
                foreach (SqlParameter p in parameters)
                {
                    if (p != null)
                        cmd.Parameters.Add(p);
                }
            }
            // Clearing in finally detaches the parameters even when the command throws. A
            // SqlParameter still held by another command's collection cannot be added again.
            try { return run(cmd); }
            finally { cmd.Parameters.Clear(); }
        }

        private static T Run<T>(string connectionString, CommandType type, string sql, SqlParameter[] parameters, Func<SqlCommand, T> run)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                // The run delegates need an open connection. The using blocks close it even on
                // error.
                conn.Open();
                return Run(cmd, type, parameters, run);
            }
        }

        public static int ExecuteNonQuery(SqlTransaction tran, CommandType type, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand cmd = new SqlCommand(sql, tran.Connection, tran))
                return Run(cmd, type, parameters, c => c.ExecuteNonQuery());
        }

        public static int ExecuteNonQuery(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            return Run(connectionString, type, sql, parameters, c => c.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            return Run(connectionString, type, sql, parameters, c => c.ExecuteScalar());
        }

        public static System.Data.DataTable DataTable(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            return Run(connectionString, type, sql, parameters, c =>
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                // Fill runs on the connection that is already open inside Run, so the parameters
                // are still attached.
                new SqlDataAdapter(c).Fill(dt);
                return dt;
            });
        }

        /// <summary>
        /// The first row, or null when none matches.
        /// </summary>
        public static System.Data.DataRow DataRow(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            System.Data.DataTable dt = DataTable(connectionString, type, sql, parameters);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }
}
