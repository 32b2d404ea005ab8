/*
 * Business-layer wrapper for book records. Each method either forwards its arguments to the one
 * SOLLAZO_Book_DAL object held in a field, or turns that DAL's DataRow and DataTable results into
 * SOLLAZO_Book_Model objects. Add, Update and DeleteItem come in pairs: one takes a SqlTransaction
 * so the call can join a caller's transaction, and the other passes null as the transaction. When
 * converting, an empty column text counts as absent and leaves the model's default in place.
 */
using System;
using System.Data;
using OE_Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using OE_DBUtility;

namespace OE_BLL
{
    public class SOLLAZO_Book_BLL
    {
        /// <summary>
        /// Each instance of this class creates its own DAL object here, and every method below goes
        /// through that one object.
        /// </summary>
        readonly OE_DAL.SOLLAZO_Book_DAL service = new OE_DAL.SOLLAZO_Book_DAL();
        public SOLLAZO_Book_BLL()
        { }

        #region  添加、更新、删除

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_Book_Model model, SqlTransaction tran)
        {
            // Passes the caller's transaction through unchanged, so the insert commits or rolls
            // back with whatever else the caller runs on it.
            return service.Add(model, tran);
        }

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_Book_Model model)
        {
            // Passes null as the transaction; what happens without a transaction is decided inside
            // the DAL.
            return service.Add(model, null);
        }




        #endregion  基本方法

        #region  查询基本方法


        /// <summary>
        /// 分页查询详细
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // count is filled by the DAL as an out value; pageindex and pagesize are handed on
            // without any range check here.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }

        /// <summary>
        /// 查询数据, 不考虑分页
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            // Takes the same filter object as PageingQuery but asks for every matching row in one
            // table.
            return service.QueryData(query);
        }



        #endregion

        #region  更新、修改


        /// <summary>
        /// 修改 数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_Book_Model model)
        {
            // Update with null handed on as the transaction argument.
            return service.Update(model, null);
        }
        /// <summary>
        /// Overload for use inside a caller's transaction, matching the Add pair above.
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_Book_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }


        #endregion

        #region  删除

        /// <summary>
        /// 根据 guid 删除指定数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Deletes by primary key with a null transaction; the bool comes straight from the
            // DAL.
            return service.DeleteItem(key, null);
        }

        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        /// <summary>
        /// 根据集合删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // keys are ids in string form; the int returned is the count the DAL reports.
            return service.DeleteList(keys);
        }


        #endregion


        #region  数据 转换

        /// <summary>
        /// 根据 id 获取数据
        /// </summary>
        public OE_Model.SOLLAZO_Book_Model GetModel(Guid key)
        {
            // If the DAL gives back a null row, DataRowToModel returns null, so callers must check
            // for null rather than for an empty model.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 将DataRow数据行对象------------->转成实体类对象
        /// </summary>
        public OE_Model.SOLLAZO_Book_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_Book_Model model = new OE_Model.SOLLAZO_Book_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // A database NULL arrives as DBNull, whose ToString() is the empty string, so this
                // test skips NULL columns and leaves the Guid at its default. Non-empty text that
                // is not a Guid makes the constructor throw FormatException.
                if (row["b_id"].ToString() != "")
                {
                    model.b_id = new Guid(row["b_id"].ToString());
                }
                if (row["b_tid"].ToString() != "")
                {
                    model.b_tid = new Guid(row["b_tid"].ToString());
                }
                // b_name has no empty check, so a NULL name becomes the empty string.
                model.b_name = row["b_name"].ToString();
                if (row["b_index"].ToString() != "")
                {
                    // int.Parse throws on text that is not a whole number in Int32 range, and that
                    // aborts the whole conversion.
                    model.b_index = int.Parse(row["b_index"].ToString());
                }
                if (row["b_sort"].ToString() != "")
                {
                    model.b_sort = int.Parse(row["b_sort"].ToString());
                }
                if (row["b_cdate"].ToString() != "")
                {
                    // The text comes from the column value's ToString under the current culture,
                    // and DateTime.Parse reads it back under that same culture.
                    model.b_cdate = DateTime.Parse(row["b_cdate"].ToString());
                }
                if (row["b_udate"].ToString() != "")
                {
                    model.b_udate = DateTime.Parse(row["b_udate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 将DataTable数据集对象------------->转成实体类集合对象
        /// </summary>
        public List<OE_Model.SOLLAZO_Book_Model> DataTableToList(DataTable dt)
        {
            List<OE_Model.SOLLAZO_Book_Model> modelList = new List<OE_Model.SOLLAZO_Book_Model>();
            // dt must not be null, because Rows is read directly; an empty table gives an empty
            // list, never null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                OE_Model.SOLLAZO_Book_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new OE_Model.SOLLAZO_Book_Model();
                    // Repeats the column rules of DataRowToModel inline, so a change to one
                    // mapping has to be made in both places.
                    if (dt.Rows[n]["b_id"].ToString() != "")
                    {
                        model.b_id = new Guid(dt.Rows[n]["b_id"].ToString());
                    }
                    if (dt.Rows[n]["b_tid"].ToString() != "")
                    {
                        model.b_tid = new Guid(dt.Rows[n]["b_tid"].ToString());
                    }
                    model.b_name = dt.Rows[n]["b_name"].ToString();
                    if (dt.Rows[n]["b_index"].ToString() != "")
                    {
                        model.b_index = int.Parse(dt.Rows[n]["b_index"].ToString());
                    }
                    if (dt.Rows[n]["b_sort"].ToString() != "")
                    {
                        model.b_sort = int.Parse(dt.Rows[n]["b_sort"].ToString());
                    }
                    if (dt.Rows[n]["b_cdate"].ToString() != "")
                    {
                        model.b_cdate = DateTime.Parse(dt.Rows[n]["b_cdate"].ToString());
                    }
                    if (dt.Rows[n]["b_udate"].ToString() != "")
                    {
                        model.b_udate = DateTime.Parse(dt.Rows[n]["b_udate"].ToString());
                    }

                    // One new model per row, so the list has as many items as dt has rows, in row
                    // order.
                    modelList.Add(model);
                }
            }
            return modelList;
        }


        #endregion


        #region  判断是否已存在

        /// <summary>
        /// 名称是否存在
        /// </summary>
        public bool isExist(string name, SqlParameter param, string value)
        {
            // All three arguments reach the DAL unchanged, and the existence check is built there.
            return service.isExist(name, param, value);
        }

        #endregion

        #region  统计查询


        /// <summary>
        /// 查询指定字段 多个数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // operType tells the DAL how value is compared with the column named by sqlParameter;
            // the comparison itself is built in the DAL.
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 查询指定字段 单个数据
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter form as GetWhereDataTable, with one row handed back instead of a table.
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }


        /// <summary>
        /// 查询指定字段多少行
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter form again, returning only the count the DAL computes.
            return service.GetWhereCount(sqlParameter, value, operType);
        }

        #endregion

        #region  辅助方法

       /// <summary>
       /// 获取选项
       /// </summary>
        public DataTable GetOption(Guid key)
        {
            // key is forwarded as is; the columns of the returned table come from the DAL query.
            return service.GetOption(key);
        }
        /// <summary>
        ///  获取 同胞 选项
        /// </summary>
        public DataTable GetSiblingsOption(Guid key)
        {
            // Same pattern as GetOption but through the DAL's sibling query.
            return service.GetSiblingsOption(key);
        }


        #endregion

    }

}
