/*
 * Business-layer logic for choice-question options. Calls go to the one SOLLAZO_Option_DAL object
 * held in a field, and the conversion methods turn its rows into SOLLAZO_Option_Model objects.
 * Empty column text counts as absent, and o_answer is set from either 1 or true text. Methods
 * taking a SqlTransaction join a transaction the caller owns, and DeleteAllOption exists only in
 * that form.
 */
using System;
using System.Data;
using OE_Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using OE_DBUtility;

namespace OE_BLL
{
    public class SOLLAZO_Option_BLL
    {
        /// <summary>
        /// Each instance creates its own DAL object, and every method goes through it.
        /// </summary>
        readonly OE_DAL.SOLLAZO_Option_DAL service = new OE_DAL.SOLLAZO_Option_DAL();
        public SOLLAZO_Option_BLL()
        { }

        #region  添加、更新、删除

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_Option_Model model, SqlTransaction tran)
        {
            // Runs inside the caller's transaction. SOLLAZO_ChoiceQuestion_BLL uses this form to
            // save options together with their question.
            return service.Add(model, tran);
        }

        /// <summary>
        /// 添加 
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_Option_Model model)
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
        public bool Update(OE_Model.SOLLAZO_Option_Model model)
        {
            // Update with null handed on as the transaction argument.
            return service.Update(model, null);
        }
        /// <summary>
        /// Overload that joins the caller's transaction.
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_Option_Model model, SqlTransaction tran)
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
        public OE_Model.SOLLAZO_Option_Model GetModel(Guid key)
        {
            // Returns null when the DAL gives back a null row.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 将DataRow数据行对象------------->转成实体类对象
        /// </summary>
        public OE_Model.SOLLAZO_Option_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_Option_Model model = new OE_Model.SOLLAZO_Option_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // DBNull prints as the empty string, so NULL columns are skipped and keep the
                // model's defaults; non-empty text that is not a Guid throws.
                if (row["o_id"].ToString() != "")
                {
                    model.o_id = new Guid(row["o_id"].ToString());
                }
                if (row["o_cpid"].ToString() != "")
                {
                    model.o_cpid = new Guid(row["o_cpid"].ToString());
                }
                // o_option has no empty check, so a NULL option text becomes the empty string.
                model.o_option = row["o_option"].ToString();
                // The column key must match the table's column name exactly as written here, or
                // the DataRow indexer throws.
                if (row["o_numnber"].ToString() != "")
                {
                    model.o_numnber = int.Parse(row["o_numnber"].ToString());
                }
                if (row["o_sort"].ToString() != "")
                {
                    model.o_sort = int.Parse(row["o_sort"].ToString());
                }
                // Empty text (a NULL) leaves o_answer at its default. Otherwise the value is true
                // only for 1, or for true in any letter case. Example: a bit column holding true
                // prints as True, which lower-cases to true, so o_answer becomes true; 0 or False
                // gives false.
                if (row["o_answer"].ToString() != "")
                {
                    if ((row["o_answer"].ToString() == "1") || (row["o_answer"].ToString().ToLower() == "true"))
                    {
                        model.o_answer = true;
                    }
                    else
                    {
                        model.o_answer = false;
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
        public List<OE_Model.SOLLAZO_Option_Model> DataTableToList(DataTable dt)
        {
            List<OE_Model.SOLLAZO_Option_Model> modelList = new List<OE_Model.SOLLAZO_Option_Model>();
            // dt must not be null, because Rows is read directly; an empty table gives an empty
            // list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                OE_Model.SOLLAZO_Option_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new OE_Model.SOLLAZO_Option_Model();
                    // Repeats the column rules of DataRowToModel inline, including the o_answer
                    // test, so a change to one mapping has to be made in both places.
                    if (dt.Rows[n]["o_id"].ToString() != "")
                    {
                        model.o_id = new Guid(dt.Rows[n]["o_id"].ToString());
                    }
                    if (dt.Rows[n]["o_cpid"].ToString() != "")
                    {
                        model.o_cpid = new Guid(dt.Rows[n]["o_cpid"].ToString());
                    }
                    model.o_option = dt.Rows[n]["o_option"].ToString();
                    if (dt.Rows[n]["o_numnber"].ToString() != "")
                    {
                        model.o_numnber = int.Parse(dt.Rows[n]["o_numnber"].ToString());
                    }
                    if (dt.Rows[n]["o_sort"].ToString() != "")
                    {
                        model.o_sort = int.Parse(dt.Rows[n]["o_sort"].ToString());
                    }
                    if (dt.Rows[n]["o_answer"].ToString() != "")
                    {
                        if ((dt.Rows[n]["o_answer"].ToString() == "1") || (dt.Rows[n]["o_answer"].ToString().ToLower() == "true"))
                        {
                            model.o_answer = true;
                        }
                        else
                        {
                            model.o_answer = false;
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
        /// 获取指定 选择题 对象的 选项
        /// </summary>
        /// <param name="cp_id">选择题对象Id</param>
        /// <returns></returns>
        public DataTable GetOption(Guid cp_id)
        {
            // cp_id is the choice question's id; the DAL chooses which option rows and columns
            // come back.
            return service.GetOption(cp_id);
        }


        /// <summary>
        /// Unlike GetOption, this reads through the DAL's GetCopyOption and returns models built by
        /// DataTableToList; a question with no options gives an empty list.
        /// </summary>
        public List<OE_Model.SOLLAZO_Option_Model> GetCopyOption(Guid cqid)
        {
            return this.DataTableToList(service.GetCopyOption(cqid));
        }
        /// <summary>
        /// 删除和选择题有关的选项
        /// </summary>
        /// <param name="guid"></param>
        public void DeleteAllOption(Guid guid, SqlTransaction tran)
        {
            // Runs on the caller's transaction and returns nothing to check.
            // SOLLAZO_ChoiceQuestion_BLL.Update calls it before re-adding a question's options.
            service.DeleteAllOption(guid, tran);
        }

        #endregion
    }

}
