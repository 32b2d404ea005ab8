using System;
using System.Data;
using System.Data.SqlClient;

namespace OE_DBUtility
{
    public class SqlPagingHandler
    {
        /// <summary>
        /// One page (pageIndex from 1) of the rows matching where, in reverse of order, and the
        /// total through count; the last page holds only the rows left after the pages before it.
        /// </summary>
        public System.Data.DataTable PageInfo(string connectionString, string from, int pageIndex, int pageSize, string columns, string order, string reverseOrder, string where, SqlParameter[] parameters, out int count)
        {
            string condition = string.IsNullOrEmpty(where) ? string.Empty : " WHERE " + where;
            count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(connectionString, CommandType.Text,
                string.Format("SELECT COUNT(*) FROM {0}{1}", from, condition), parameters));
            int rows = Math.Max(0, Math.Min(pageSize, count - (pageIndex - 1) * pageSize));
            string sql = string.Format("SELECT TOP {0} * FROM (SELECT TOP {1} {2} FROM {3}{4} ORDER BY {5}) t ORDER BY {6}",
                rows, pageIndex * pageSize, columns, from, condition, order, reverseOrder);
            return SQLServerHelper.DataTable(connectionString, CommandType.Text, sql, parameters);
        }
    }
}
