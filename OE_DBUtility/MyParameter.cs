using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace OE_DBUtility
{
    /// <summary>
    /// One WHERE condition. It is either a bound parameter compared with its SourceColumn, or a raw
    /// condition string when built from where alone.
    /// </summary>
    public class MyParameter
    {
        private DbParameter parameter = null;
        private OperType operType = OperType.Equal;
        private string where = null;

        /// <summary>
        /// SourceColumn names the column that getWhere compares against.
        /// </summary>
        public MyParameter(string paramName, string value, SqlDbType type, int size, string sourceColumn, OperType operType)
            : this(new SqlParameter(paramName, type, size, sourceColumn), value, operType)
        {
        }

        public MyParameter(DbParameter sqlparam, object value, OperType operType)
        {
            // Value is set on the passed object itself, so the caller's parameter changes too.
            sqlparam.Value = value;
            this.parameter = sqlparam;
            this.operType = operType;
        }

        public MyParameter(string where)
        {
            this.where = where;
        }

        public DbParameter getParameter
        {
            get { return parameter; }
        }

        /// <summary>
        /// The condition without WHERE; the value always stays a parameter.
        /// </summary>
        public string getWhere
        {
            get
            {
                // Raw conditions are returned exactly as given.
                if (parameter == null)
                    return where;
                switch (operType)
                {
                    case OperType.Like:
                        // The wildcards are joined in SQL, so the parameter value holds only the
                        // search text.
                        return string.Format("{0} LIKE CONCAT('%',{1},'%')", parameter.SourceColumn, parameter.ParameterName);
                    case OperType.BLike:
                        return string.Format("{0} LIKE CONCAT({1},'%')", parameter.SourceColumn, parameter.ParameterName);
                    default:
                        return string.Format("{0}={1}", parameter.SourceColumn, parameter.ParameterName);
                }
            }
        }
    }
}
