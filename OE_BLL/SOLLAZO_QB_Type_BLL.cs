/*
 * Wraps a SOLLAZO_QB_Type_DAL so callers can work with SOLLAZO_QB_Type_Model objects as well as
 * raw DataTables. Every insert, update, query and delete call is forwarded unchanged to one DAL
 * instance. Overloads without a SqlTransaction pass null, while those that take one let the write
 * join a caller's transaction. Rows coming back from the DAL are turned into models by
 * DataRowToModel and DataTableToList, which apply identical column rules.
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
    /// 数据服务页 对象: SOLLAZO_QB_Type_BLL
	/// 以下代码自动生成的辅助类，设计的目的是提高代码的重用性
	/// 任何修改，若能重用则未来的代码修改量将会大大减少
	/// </summary>
    public class SOLLAZO_QB_Type_BLL
    {
        /// <summary>
        /// The only state in the class; every method that reaches the database goes through this
        /// one DAL object.
        /// </summary>
        readonly SOLLAZO_QB_Type_DAL service = new SOLLAZO_QB_Type_DAL();
        #region 后台操作方法


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_QB_Type_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_QB_Type_Model model)
        {
            // Null means no transaction is supplied; use the two-argument overload when this
            // insert must commit or roll back together with other writes.
            return service.Add(model, null);
        }

        /// <summary>
        /// 排序与翻页
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // The DAL fills count through the out parameter alongside the page it returns, so one
            // call gives both the rows and the total for a pager.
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
        public bool Update(SOLLAZO_QB_Type_Model model)
        {
            // Same null-transaction rule as Add(model): pass a transaction through the other
            // overload to group this update with other writes.
            return service.Update(model, null);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_QB_Type_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key)
        {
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
            return service.DeleteList(keys);
        }

        #endregion 后台操作方法
        #region 对象实体转换

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_QB_Type_Model GetModel(Guid key)
        {
            // When the DAL returns no row, DataRowToModel gives null, so callers must test the
            // result before reading fields.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_QB_Type_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_QB_Type_Model model = new SOLLAZO_QB_Type_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // A NULL column turns into an empty string through ToString, so NULL leaves t_id
                // at the new model's value; any other text must parse as a Guid or the constructor
                // throws.
                if (row["t_id"].ToString() != "")
                {
                    model.t_id = new Guid(row["t_id"].ToString());
                }
                if (row["t_bid"].ToString() != "")
                {
                    model.t_bid = new Guid(row["t_bid"].ToString());
                }
                // Text columns are copied as-is, so NULL becomes an empty string rather than null.
                model.t_name = row["t_name"].ToString();
                if (row["t_index"].ToString() != "")
                {
                    // int.Parse throws on non-integer text such as "3.5", so the column must hold
                    // whole numbers.
                    model.t_index = int.Parse(row["t_index"].ToString());
                }
                model.t_note = row["t_note"].ToString();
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
        public List<SOLLAZO_QB_Type_Model> DataTableToList(DataTable dt)
        {
            // Applies exactly the same column rules as DataRowToModel, one model per row in table
            // order; an empty table gives an empty list, not null.
            List<SOLLAZO_QB_Type_Model> modelList = new List<SOLLAZO_QB_Type_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_QB_Type_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_QB_Type_Model();
                    if (dt.Rows[n]["t_id"].ToString() != "")
                    {
                        model.t_id = new Guid(dt.Rows[n]["t_id"].ToString());
                    }
                    if (dt.Rows[n]["t_bid"].ToString() != "")
                    {
                        model.t_bid = new Guid(dt.Rows[n]["t_bid"].ToString());
                    }
                    model.t_name = dt.Rows[n]["t_name"].ToString();
                    if (dt.Rows[n]["t_index"].ToString() != "")
                    {
                        model.t_index = int.Parse(dt.Rows[n]["t_index"].ToString());
                    }
                    model.t_note = dt.Rows[n]["t_note"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #endregion 对象实体转换
        /// <summary>
        /// All three arguments are handed to the DAL unchanged; the existence test itself is built
        /// there.
        /// </summary>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }


        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // The condition is given as a parameter, a value and an OperType, all forwarded
            // unchanged; GetWhereDataRow and GetWhereCount take the same three arguments.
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
        /// 获得团队的题库
        /// </summary>
        /// <param name="key">团队的编号ID，父节点ID</param>
        /// <returns>父节点的数据表</returns>
        public DataTable GetOption(Guid key)
        {
            return service.GetOption(key);
        }
        #endregion
        #region 获取某一成绩类型的兄弟实体
        /// <summary>
        /// key is forwarded unchanged and the DAL's table is returned as-is.
        /// </summary>
        public DataTable GetSiblingsOption(Guid key)
        {
            return service.GetSiblingsOption(key);
        }
        #endregion
        #region 获取某一题库的题目
        //返回该题库下算法获得的n条题目（1-数据量），返回结果表
        public DataTable GetRandomTop(Guid book, int top) 
        {
            // No check is made on top here; both arguments reach the DAL as given.
            return service.GetRandomTop(book, top);
        }
        #endregion
    }
}
