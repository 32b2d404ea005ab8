using System.Data;
using System.Data.SqlClient;

namespace OE_DBUtility
{
    public static class SQLServerHelper
    {
        private static void Prepare(SqlCommand cmd, SqlParameter[] parameters)
        {
            if (parameters == null)
                return;
            foreach (SqlParameter p in parameters)
            {
                if (p != null)
                    cmd.Parameters.Add(p);
            }
        }

        public static int ExecuteNonQuery(SqlTransaction tran, CommandType type, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand cmd = new SqlCommand(sql, tran.Connection, tran))
            {
                cmd.CommandType = type;
                Prepare(cmd, parameters);
                try { return cmd.ExecuteNonQuery(); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.CommandType = type;
                Prepare(cmd, parameters);
                try { return cmd.ExecuteNonQuery(); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        public static object ExecuteScalar(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.CommandType = type;
                Prepare(cmd, parameters);
                try { return cmd.ExecuteScalar(); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        public static System.Data.DataTable DataTable(string connectionString, CommandType type, string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandType = type;
                Prepare(cmd, parameters);
                System.Data.DataTable dt = new System.Data.DataTable();
                try { new SqlDataAdapter(cmd).Fill(dt); }
                finally { cmd.Parameters.Clear(); }
                return dt;
            }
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
