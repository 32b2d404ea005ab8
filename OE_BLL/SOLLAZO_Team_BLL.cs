/*
 * Wraps a SOLLAZO_Team_DAL so callers can read and write tm_-prefixed records as
 * SOLLAZO_Team_Model objects or as DataTables. Inserts, updates, deletes and queries are forwarded
 * to a single DAL instance. Overloads without a transaction pass null, and those with one let the
 * call take part in a caller's SqlTransaction. DataRowToModel and DataTableToList map the same
 * columns with the same NULL and parsing rules, including culture-dependent date parsing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using OE_DBUtility;
using OE_Model;
using OE_DAL;
namespace OE_BLL
{
	/// <summary>
    /// 数据服务页 对象: SOLLAZO_Team_BLL
	/// 以下代码自动生成的辅助类，设计的目的是提高代码的重用性
	/// 任何修改，若能重用则未来的代码修改量将会大大减少
	/// </summary>
    public class SOLLAZO_Team_BLL
    {
        /// <summary>
        /// Shared by every method of this object; the class keeps no other state.
        /// </summary>
        readonly SOLLAZO_Team_DAL service = new SOLLAZO_Team_DAL();
        #region 后台操作方法


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_Team_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_Team_Model model)
        {
            // Passes null as the transaction; use the overload that takes a SqlTransaction when
            // this insert must succeed or fail together with other writes.
            return service.Add(model, null);
        }

        /// <summary>
        /// 排序与翻页
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // count comes back from the DAL through the out parameter together with the requested
            // page of rows.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// 查询相关对象数据
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_Team_Model model)
        {
            // Null transaction, as in the single-argument Add.
            return service.Update(model, null);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_Team_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Null transaction here; the overload below lets a caller group the delete with other
            // work.
            return service.DeleteItem(key, null);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Keys are passed through as strings, and the int returned by the DAL is handed back
            // as-is.
            return service.DeleteList(keys);
        }

        #endregion 后台操作方法
        #region 对象实体转换

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_Team_Model GetModel(Guid key)
        {
            // Gives null when the DAL returns no row for key, because DataRowToModel maps a null
            // row to null.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_Team_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_Team_Model model = new SOLLAZO_Team_Model();
            // A null row returns null instead of a blank model.
            if (row != null)
            {
                // ToString on a NULL column gives an empty string, so NULL skips the assignment;
                // other text must be a valid Guid or the constructor throws.
                if (row["tm_id"].ToString() != "")
                {
                    model.tm_id = new Guid(row["tm_id"].ToString());
                }
                if (row["tm_gid"].ToString() != "")
                {
                    model.tm_gid = new Guid(row["tm_gid"].ToString());
                }
                // tm_name is copied without a check; NULL becomes an empty string.
                model.tm_name = row["tm_name"].ToString();
                if (row["tm_index"].ToString() != "")
                {
                    // tm_index and tm_sort use int.Parse, which throws on non-integer text.
                    model.tm_index = int.Parse(row["tm_index"].ToString());
                }
                if (row["tm_sort"].ToString() != "")
                {
                    model.tm_sort = int.Parse(row["tm_sort"].ToString());
                }
                if (row["tm_cdate"].ToString() != "")
                {
                    // DateTime.Parse reads the column's ToString output using the current culture,
                    // so the text has to match that culture's date format.
                    model.tm_cdate = DateTime.Parse(row["tm_cdate"].ToString());
                }
                if (row["tm_udate"].ToString() != "")
                {
                    model.tm_udate = DateTime.Parse(row["tm_udate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 与数据行的相关列数据赋值给实体相关字段
        /// </summary>
        public List<SOLLAZO_Team_Model> DataTableToList(DataTable dt)
        {
            // Builds one model per row in table order with the same rules as DataRowToModel; zero
            // rows return an empty list.
            List<SOLLAZO_Team_Model> modelList = new List<SOLLAZO_Team_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Team_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_Team_Model();
                    if (dt.Rows[n]["tm_id"].ToString() != "")
                    {
                        model.tm_id = new Guid(dt.Rows[n]["tm_id"].ToString());
                    }
                    if (dt.Rows[n]["tm_gid"].ToString() != "")
                    {
                        model.tm_gid = new Guid(dt.Rows[n]["tm_gid"].ToString());
                    }
                    model.tm_name = dt.Rows[n]["tm_name"].ToString();
                    if (dt.Rows[n]["tm_index"].ToString() != "")
                    {
                        model.tm_index = int.Parse(dt.Rows[n]["tm_index"].ToString());
                    }
                    if (dt.Rows[n]["tm_sort"].ToString() != "")
                    {
                        model.tm_sort = int.Parse(dt.Rows[n]["tm_sort"].ToString());
                    }
                    if (dt.Rows[n]["tm_cdate"].ToString() != "")
                    {
                        model.tm_cdate = DateTime.Parse(dt.Rows[n]["tm_cdate"].ToString());
                    }
                    if (dt.Rows[n]["tm_udate"].ToString() != "")
                    {
                        model.tm_udate = DateTime.Parse(dt.Rows[n]["tm_udate"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #endregion 对象实体转换
        /// <summary>
        /// Forwards name, param and value unchanged; the check's meaning is set by the DAL.
        /// </summary>
        public bool isExist(string name, SqlParameter param, string value)
        {
            return service.isExist(name, param, value);
        }


        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // The condition is expressed as a parameter, a value and an OperType, passed straight
            // to the DAL; the row and count variants below take the same triple.
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, Object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, Object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }

        #region 第三方调用数据
        /// <summary>
        /// 获得团队的子节点
        /// </summary>
        /// <param name="key">团队的编号ID，父节点ID</param>
        /// <returns>父节点的数据表</returns>
        public DataTable GetOption(Guid key)
        {
            // key goes to the DAL unchanged and its table is returned directly.
            return service.GetOption(key);
        }
        #endregion
        #region 获取某一团队的兄弟实体
        /// <summary>
        /// Same pass-through pattern as GetOption, using the DAL's sibling query.
        /// </summary>
        public DataTable GetSiblingsOption(Guid key)
        {
            return service.GetSiblingsOption(key);
        }
        #endregion
    }
}
