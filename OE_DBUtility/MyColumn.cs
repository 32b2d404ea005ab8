/*
 * Holds one select-list entry and renders it as either the bare column text or "column as alias"
 * for a generated SELECT clause.
 */
namespace OE_DBUtility
{
    public class MyColumn
    {
        private string Column = string.Empty;
        private string AsName = string.Empty;
        public MyColumn(string name, string asName)
        {
            this.Column = name;
            this.AsName = asName;
        }
        public MyColumn(string name)
        {
            this.Column = name;
        }
        public string ToColumn()
        {
            // An empty alias, as the one-argument constructor leaves it, gives just the column:
            // ("Name","N") renders "Name as N" but ("Name") renders "Name".
            if (AsName != string.Empty)
            {
                return string.Format("{0} as {1}", Column, AsName);
            }
            else
            {
                return string.Format("{0}", Column);
            }
        }
    }
}
