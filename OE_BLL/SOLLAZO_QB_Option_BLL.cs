/*
 * Forwards each call to the one SOLLAZO_QB_Option_DAL object held in a field, and converts the
 * returned rows into SOLLAZO_QB_Option_Model objects. Add, Update and DeleteItem each have one
 * form that takes a SqlTransaction and one that passes null, while DeleteAllOption has only the
 * transaction form. During conversion, empty column text counts as absent and leaves the model
 * default, and qo_answer is true only for 1 or true text. GetOption and getCQOptionList return a
 * parent's options as a table from the same DAL call, and getOptionList returns them as a model
 * list.
 */
using System;
using System.Data;
using OE_Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using OE_DBUtility;

namespace OE_BLL
{
    /// <summary>
    /// Business layer for question-bank options. It mirrors SOLLAZO_Option_BLL but uses the qo_
    /// columns.
    /// </summary>
    public class SOLLAZO_QB_Option_BLL
    {
        /// <summary>
        /// Each instance creates its own DAL object, and every method goes through it.
        /// </summary>
        readonly OE_DAL.SOLLAZO_QB_Option_DAL service = new OE_DAL.SOLLAZO_QB_Option_DAL();
        public SOLLAZO_QB_Option_BLL()
        { }

        #region  添加、更新、删除

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_QB_Option_Model model, SqlTransaction tran)
        {
            // Passes the caller's transaction through unchanged, so the insert commits or rolls
            // back with the caller's other writes.
            return service.Add(model, tran);
        }

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_QB_Option_Model model)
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
            // count is filled by the DAL as an out value.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }

        /// <summary>
        /// 查询数据, 不考虑分页
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            // Same filter as PageingQuery, with every matching row returned at once.
            return service.QueryData(query);
        }



        #endregion

        #region  更新、修改


        /// <summary>
        /// 修改 数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_QB_Option_Model model)
        {
            // Update with null handed on as the transaction argument.
            return service.Update(model, null);
        }
        /// <summary>
        /// Overload that joins the caller's transaction.
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_QB_Option_Model model, SqlTransaction tran)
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
            // Deletes one option by key with a null transaction.
            return service.DeleteItem(key, null);
        }

        /// <summary>
        /// Transaction form of DeleteItem.
        /// </summary>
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
        public OE_Model.SOLLAZO_QB_Option_Model GetModel(Guid key)
        {
            // Returns null when the DAL gives back a null row.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 将DataRow数据行对象------------->转成实体类对象
        /// </summary>
        public OE_Model.SOLLAZO_QB_Option_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_QB_Option_Model model = new OE_Model.SOLLAZO_QB_Option_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // DBNull prints as the empty string, so NULL columns are skipped and keep the
                // model's defaults; non-empty text that is not a Guid throws.
                if (row["qo_id"].ToString() != "")
                {
                    model.qo_id = new Guid(row["qo_id"].ToString());
                }
                if (row["qo_cpid"].ToString() != "")
                {
                    model.qo_cpid = new Guid(row["qo_cpid"].ToString());
                }
                // qo_option has no empty check, so a NULL option text becomes the empty string.
                model.qo_option = row["qo_option"].ToString();
                // The column key must match the table's column name exactly as written here, or
                // the DataRow indexer throws.
                if (row["qo_numnber"].ToString() != "")
                {
                    model.qo_numnber = int.Parse(row["qo_numnber"].ToString());
                }
                if (row["qo_sort"].ToString() != "")
                {
                    model.qo_sort = int.Parse(row["qo_sort"].ToString());
                }
                // Empty text leaves qo_answer at its default. Otherwise the value is true only for
                // 1, or for true in any letter case. Example: True lower-cases to true and gives
                // true, while 0 or False gives false.
                if (row["qo_answer"].ToString() != "")
                {
                    if ((row["qo_answer"].ToString() == "1") || (row["qo_answer"].ToString().ToLower() == "true"))
                    {
                        model.qo_answer = true;
                    }
                    else
                    {
                        model.qo_answer = false;
                    }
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
        public List<OE_Model.SOLLAZO_QB_Option_Model> DataTableToList(DataTable dt)
        {
            List<OE_Model.SOLLAZO_QB_Option_Model> modelList = new List<OE_Model.SOLLAZO_QB_Option_Model>();
            // dt must not be null, because Rows is read directly; an empty table gives an empty
            // list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                OE_Model.SOLLAZO_QB_Option_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new OE_Model.SOLLAZO_QB_Option_Model();
                    // Repeats the column rules of DataRowToModel inline, so a change to one
                    // mapping has to be made in both places.
                    if (dt.Rows[n]["qo_id"].ToString() != "")
                    {
                        model.qo_id = new Guid(dt.Rows[n]["qo_id"].ToString());
                    }
                    if (dt.Rows[n]["qo_cpid"].ToString() != "")
                    {
                        model.qo_cpid = new Guid(dt.Rows[n]["qo_cpid"].ToString());
                    }
                    model.qo_option = dt.Rows[n]["qo_option"].ToString();
                    if (dt.Rows[n]["qo_numnber"].ToString() != "")
                    {
                        model.qo_numnber = int.Parse(dt.Rows[n]["qo_numnber"].ToString());
                    }
                    if (dt.Rows[n]["qo_sort"].ToString() != "")
                    {
                        model.qo_sort = int.Parse(dt.Rows[n]["qo_sort"].ToString());
                    }
                    if (dt.Rows[n]["qo_answer"].ToString() != "")
                    {
                        if ((dt.Rows[n]["qo_answer"].ToString() == "1") || (dt.Rows[n]["qo_answer"].ToString().ToLower() == "true"))
                        {
                            model.qo_answer = true;
                        }
                        else
                        {
                            model.qo_answer = false;
                        }
                    }

                    // One model per row, in row order.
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
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // All three arguments reach the DAL unchanged.
            return service.isExist(name, param, p_name);
        }

        #endregion

        #region  统计查询


        /// <summary>
        /// 查询指定字段 多个数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // operType tells the DAL how value is compared with the column named by sqlParameter.
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 查询指定字段 单个数据
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter form, returning a single row.
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }


        /// <summary>
        /// 查询指定字段多少行
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter form, returning the count the DAL computes.
            return service.GetWhereCount(sqlParameter, value, operType);
        }

        #endregion

        #region  辅助方法

        /// <summary>
        /// 删除指定id 下的所有选项
        /// </summary>
        public void DeleteAllOption(Guid guid, SqlTransaction tran)
        {
            // Removes every option under the given parent id, inside the caller's transaction.
            service.DeleteAllOption(guid, tran);
        }

        /// <summary>
        /// 获取指定 选择题 对象的 选项, Cp_id 是选择题对象的Id
        /// </summary>
        /// <param name="cp_id">选择题对象Id</param>
        /// <returns></returns>
        public DataTable GetOption(Guid cp_id)
        {
            // cp_id is the parent question's id; the DAL chooses which option rows and columns
            // come back.
            return service.GetOption(cp_id);
        }

        /// <summary>
        /// Goes through a separate DAL query, getOptionList, and turns its rows into models; an id
        /// with no options gives an empty list.
        /// </summary>
        public List<OE_Model.SOLLAZO_QB_Option_Model> getOptionList(Guid cqid)
        {
            return this.DataTableToList(service.getOptionList(cqid));
        }

        public DataTable getCQOptionList(Guid cqid)
        {
            // Returns the same table as GetOption for the same id, since both call the DAL's
            // GetOption.
            return service.GetOption(cqid);
        }

        #endregion
    }

}
