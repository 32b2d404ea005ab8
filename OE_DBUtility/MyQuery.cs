/*
 * Builds the text of a SELECT statement from lists of columns, WHERE conditions and sort terms,
 * plus a source and an optional row limit. Callers fill the lists through the constructors and the
 * chainable Add methods, then call ToSql for the statement and ToParameter or ToOleDbParameter for
 * the matching parameter objects. The smaller To* methods render single clauses without their
 * keywords, while ToSql assembles the whole statement itself. Every constructor creates all three
 * lists, so they are never null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Data;

namespace OE_DBUtility
{
    public class MyQuery
    {
        private List<MyColumn> columnList = null;
        private List<MyOrder> orderList = null;
        private List<MyParameter> parameterList = null;
        private MyFrom from = null;

        /// <summary>
        /// -1 is the "no limit" marker checked in ToSql; setTop stores any value unchanged.
        /// </summary>
        private int top = -1;

        /// <summary>
        /// The single column and order given here are added as they are, so both lists start with
        /// one entry each.
        /// </summary>
        public MyQuery(MyColumn column, MyFrom from, MyOrder order)
        {
            columnList = new List<MyColumn>();
            orderList = new List<MyOrder>();
            parameterList = new List<MyParameter>();

            columnList.Add(column);
            orderList.Add(order);
            this.from = from;
        }

        public MyQuery(MyFrom from)
        {
            columnList = new List<MyColumn>();
            orderList = new List<MyOrder>();
            parameterList = new List<MyParameter>();

            this.from = from;
        }

        /// <summary>
        /// The given lists are copied rather than kept, so later changes to the caller's lists do
        /// not affect this query; a null list just leaves that part empty.
        /// </summary>
        public MyQuery(List<MyColumn> column, List<MyOrder> order, List<MyParameter> parameter, MyFrom from)
        {
            columnList = new List<MyColumn>();
            orderList = new List<MyOrder>();
            parameterList = new List<MyParameter>();

            if (column != null)
                columnList.AddRange(column);
            if (order != null)
                orderList.AddRange(order);
            if (parameter != null)
                parameterList.AddRange(parameter);
            this.from = from;
        }

        /// <summary>
        /// Each AddParam, AddColumn and AddOrder overload wraps its arguments in a new object and
        /// returns this same instance, so calls can be chained like
        /// query.AddColumn("Id").AddOrder("Id").
        /// </summary>
        public MyQuery AddParam(string paramName, string value, SqlDbType type, int size, string sourceColumn, OperType operType)
        {
            MyParameter param = new MyParameter(paramName, value, type, size, sourceColumn, operType);
            parameterList.Add(param);
            return this;
        }

        public MyQuery AddParam(DbParameter sqlparam, object value, OperType operType)
        {
            MyParameter param = new MyParameter(sqlparam, value, operType);
            parameterList.Add(param);

            return this;
        }

        public MyQuery AddParam(string where)
        {
            MyParameter param = new MyParameter(where);
            parameterList.Add(param);

            return this;
        }

        public MyQuery AddColumn(string name, string asName)
        {
            MyColumn column = new MyColumn(name, asName);
            columnList.Add(column);

            return this;
        }

        public MyQuery AddColumn(string name)
        {
            MyColumn column = new MyColumn(name);
            columnList.Add(column);

            return this;
        }

        public MyQuery AddOrder(string order)
        {
            MyOrder orders = new MyOrder(order);
            orderList.Add(orders);

            return this;
        }

        public MyQuery AddOrder(string order, bool isDesc)
        {
            MyOrder orders = new MyOrder(order, isDesc);
            orderList.Add(orders);

            return this;
        }

        /// <summary>
        /// After clearing, ToSql falls back to "*" for the select list.
        /// </summary>
        public void ClearAllColumn()
        {
            columnList.Clear();
        }

        /// <summary>
        /// With no sort terms left, ToSql emits no ORDER BY at all.
        /// </summary>
        public void ClearAllOrder()
        {
            orderList.Clear();
        }

        public void setTop(int top)
        {
            this.top = top;
        }

        public string ToWhere()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < parameterList.Count; i++)
            {
                MyParameter param = parameterList[i];
                sb.Append(param.getWhere);
                if (i != parameterList.Count - 1)
                    sb.Append(" AND ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Delegates to the MyFrom instance; a query built with a null source throws here.
        /// </summary>
        public string ToFrom()
        {
            return from.toFrom();
        }

        /// <summary>
        /// Comma-separated with no space and no ORDER BY keyword, for example "Id ASC,Name Desc".
        /// </summary>
        public string ToOrder()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < orderList.Count; i++)
            {
                MyOrder Order = orderList[i];
                sb.Append(Order.ToOrder());
                if (i != orderList.Count - 1)
                    sb.Append(',');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same layout as ToOrder, but each term's direction is flipped.
        /// </summary>
        public string ToReverseOrder()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < orderList.Count; i++)
            {
                MyOrder Order = orderList[i];
                sb.Append(Order.ToReverseOrder());
                if (i != orderList.Count - 1)
                    sb.Append(',');
            }
            return sb.ToString();
        }

        public string ToColumn()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < columnList.Count; i++)
            {
                MyColumn column = columnList[i];
                sb.Append(column.ToColumn());
                if (i != columnList.Count - 1)
                    sb.Append(",");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 组装sql
        /// </summary>
        /// <returns></returns>
        public string ToSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            // Any value other than -1 is written, even 0 or a negative; with top 10 and no columns
            // the text starts "SELECT  top 10 *".
            if (top != -1)
            {
                sb.Append(string.Format(" top {0} ", top));
            }
            // An empty column list selects every column.
            if (columnList.Count == 0)
            {
                sb.Append("*");
            }
            for (int i = 0; i < columnList.Count; i++)
            {
                MyColumn column = columnList[i];
                sb.Append(column.ToColumn());
                if (i != columnList.Count - 1)
                    sb.Append(",");
            }
            sb.Append(" FROM ");
            sb.Append(from.toFrom());
            // The WHERE keyword is added only before the first condition, so with no parameters
            // the clause is left out entirely.
            for (int i = 0; i < parameterList.Count; i++)
            {
                if (i == 0)
                    sb.Append(" WHERE ");
                MyParameter param = parameterList[i];
                sb.Append(param.getWhere);
                if (i != parameterList.Count - 1)
                    sb.Append(" AND ");
            }
            // Likewise, ORDER BY appears only when at least one sort term exists.
            for (int i = 0; i < orderList.Count; i++)
            {
                if (i == 0)
                    sb.Append(" Order by ");
                MyOrder Order = orderList[i];
                sb.Append(Order.ToOrder());
                if (i != orderList.Count - 1)
                    sb.Append(',');
            }
            return sb.ToString();
        }


        /// <summary>
        /// 集合返回sql连接参数集合
        /// </summary>
        /// <returns></returns>
        public List<SqlParameter> ToParameter()
        {
            // Each entry's parameter object is cast directly, so this suits parameters built as
            // SqlParameter; an object of another provider type makes the cast throw.
            List<SqlParameter> listparameter = new List<SqlParameter>();
            foreach (MyParameter param in parameterList)
            {
                listparameter.Add((SqlParameter)param.getParameter);
            }
            return listparameter;
        }

        /// <summary>
        /// 集合返回sql连接参数集合
        /// </summary>
        /// <returns></returns>
        public List<OleDbParameter> ToOleDbParameter()
        {
            // The OleDb counterpart of ToParameter, with the same direct cast for each entry.
            List<OleDbParameter> listparameter = new List<OleDbParameter>();
            foreach (MyParameter param in parameterList)
            {
                listparameter.Add((OleDbParameter)param.getParameter);
            }
            return listparameter;
        }
    }
}
