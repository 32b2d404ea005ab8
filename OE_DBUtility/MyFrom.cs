using System.Text;

namespace OE_DBUtility
{
    public class MyFrom
    {
        private StringBuilder from = new StringBuilder();

        public MyFrom(string tableName)
        {
            from.Append(tableName);
        }

        /// <summary>
        /// Appends a join and returns this so calls can chain. ("A", "B", "Id", "AId") appends "
        /// inner join B on A.Id=B.AId".
        /// </summary>
        public MyFrom InnerJoin(string leftTable, string rightTable, string leftColumn, string rightColumn)
        {
            from.AppendFormat(" inner join {1} on {0}.{2}={1}.{3}", leftTable, rightTable, leftColumn, rightColumn);
            return this;
        }

        public string toFrom()
        {
            return from.ToString();
        }
    }
}
