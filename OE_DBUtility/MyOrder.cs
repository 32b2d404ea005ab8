/*
 * Holds one sort column with a direction flag and renders it as an ORDER BY term, either in its
 * own direction or flipped.
 */
namespace OE_DBUtility
{
    public class MyOrder
    {
        private string order = string.Empty;
        private bool isDesc = false;
        public MyOrder(string column, bool isDesc)
        {
            this.order = column;
            this.isDesc = isDesc;
        }
        public MyOrder(string column)
        {
            this.order = column;
        }
        public string ToOrder()
        {
            // An empty column renders nothing; the one-argument constructor leaves isDesc false,
            // so ("Id") gives "Id ASC".
            if (order != string.Empty)
            {
                return string.Format("{0} {1}", order, this.isDesc ? "Desc" : "ASC");
            }
            return string.Empty;
        }
        public string ToReverseOrder()
        {
            // The direction is inverted, so ("Id", true) gives "Id ASC" here while ToOrder gives
            // "Id Desc".
            if (order != string.Empty)
            {
                return string.Format("{0} {1}", order, this.isDesc ? "ASC" : "DESC");
            }
            return string.Empty;
        }
    }
}
