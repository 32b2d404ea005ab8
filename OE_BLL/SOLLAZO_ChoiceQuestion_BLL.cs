/*
 * Business-layer logic for choice questions. Most methods forward to the one
 * SOLLAZO_ChoiceQuestion_DAL object held in a field, or convert its rows into
 * SOLLAZO_ChoiceQuestion_Model objects, treating empty column text as absent. The Add and Update
 * overloads that take a JsonArray work differently: they open their own connection and
 * transaction, write the question through the DAL, then write one option per array element through
 * SOLLAZO_Option_BLL on the same transaction. The question and its options are therefore committed
 * together. The SqlTransaction overloads instead join a transaction the caller already owns.
 */
using System;
using System.Data;
using OE_Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jayrock.Json;
using OE_DBUtility;

namespace OE_BLL
{
    public class SOLLAZO_ChoiceQuestion_BLL
    {
        /// <summary>
        /// Each instance creates its own DAL object; the JsonArray overloads pass their transaction
        /// into it and into the option BLL alike.
        /// </summary>
        readonly OE_DAL.SOLLAZO_ChoiceQuestion_DAL service = new OE_DAL.SOLLAZO_ChoiceQuestion_DAL();
        public SOLLAZO_ChoiceQuestion_BLL()
        { }

        #region  添加、更新、删除



        /// <summary>
        /// 添加 选择题【添加选项】
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Model cqModel, JsonArray array)
        {
            // The connection is opened here and disposed at the end of the using block, so the
            // transaction below lives no longer than it does.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // Every write in this method runs on this one transaction, so a rollback undoes
                // the question and all options written so far.
                SqlTransaction tran = conn.BeginTransaction();
                // The question row goes in first. Options are linked through cqModel.cq_id, so
                // that id must hold the question's key by the time the loop runs.
                bool b = service.Add(cqModel, tran);
                if (b)
                {
                    // A new option BLL brings its own DAL; passing tran to it keeps its inserts on
                    // this connection and transaction.
                    SOLLAZO_Option_BLL oBLL=new SOLLAZO_Option_BLL();
                    // An empty array commits the question alone, with no options.
                    for (int i = 0; i < array.Count; i++)
                    {
                        // Each element must be a JSON object with keys v and a; any other element
                        // leaves jo null, and the indexing below throws.
                        JsonObject jo = array[i] as JsonObject;
                        string val = jo["v"].ToString();
                        // Convert.ToBoolean accepts only true or false text, ignoring case and
                        // surrounding white space; any other text throws FormatException. Example:
                        // {"v":"Paris","a":"true"} becomes an option with text Paris marked as an
                        // answer, and {"v":"Rome","a":"false"} becomes one that is not.
                        bool answer = Convert.ToBoolean(jo["a"].ToString());
                        OE_Model.SOLLAZO_Option_Model oModel = new OE_Model.SOLLAZO_Option_Model();
                        // Each option gets a fresh id, so calling this twice with the same array
                        // stores two separate sets of rows.
                        oModel.o_id = Guid.NewGuid();
                        oModel.o_cpid = cqModel.cq_id;
                        oModel.o_answer = answer;
                        oModel.o_option = val;
                        // Every option written here gets the same sort value, 100, so o_sort does
                        // not set the order among them.
                        oModel.o_sort = 100;
                        // The first failed insert rolls back the question and any options already
                        // written, and the method returns false.
                        if (!oBLL.Add(oModel, tran))
                        {
                            tran.Rollback();
                            return false;
                        }
                    }
                    // Reached only when every option insert returned true.
                    tran.Commit();
                    return true;
                }
                else
                {
                    // A failed question insert rolls back before any option is attempted.
                    tran.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 添加 选择题
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Model cqModel, SqlTransaction tran)
        {
            // Joins the caller's transaction and writes the question only; no options are added by
            // this overload.
            return service.Add(cqModel, tran);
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
        /// 修改 数据数据库事务 
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Model cqModel, JsonArray array)
        {
            // Same shape as the JsonArray Add, with an update in place of the insert and a
            // clear-out of old options before the new ones go in.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                // The question row is updated first; on false the transaction is rolled back and
                // no option is touched.
                bool b = service.Update(cqModel, tran);
                if (b)
                {
                    SOLLAZO_Option_BLL oBLL = new SOLLAZO_Option_BLL();
                    // Clears the question's existing options on the same transaction, so the saved
                    // set ends up equal to the array. It has to run before the inserts, because it
                    // works by question id and would otherwise remove the new options too.
                    // Example: a question with options A, B and C, updated with one element for X,
                    // keeps only X after Commit.
                    oBLL.DeleteAllOption(cqModel.cq_id, tran);
                    for (int i = 0; i < array.Count; i++)
                    {
                        JsonObject jo = array[i] as JsonObject;
                        string val = jo["v"].ToString();
                        bool answer = Convert.ToBoolean(jo["a"].ToString());
                        OE_Model.SOLLAZO_Option_Model oModel = new OE_Model.SOLLAZO_Option_Model();
                        oModel.o_id = Guid.NewGuid();
                        oModel.o_cpid = cqModel.cq_id;
                        oModel.o_answer = answer;
                        oModel.o_option = val;
                        oModel.o_sort = 100;
                        // A failure here also undoes the delete above, so the old options remain.
                        if (!oBLL.Add(oModel, tran))
                        {
                            tran.Rollback();
                            return false;
                        }
                    }
                    tran.Commit();
                    // Reached only after the update, the delete and every insert.
                    return true;
                }
                else
                {
                    // A failed question update leaves the options as they were.
                    tran.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 修改 数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Model model, SqlTransaction tran)
        {
            // Joins the caller's transaction; unlike the JsonArray overload it leaves the options
            // untouched.
            return service.Update(model, tran);
        }



        #endregion

        #region  删除

        /// <summary>
        /// 根据 guid 删除指定数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Deletes the question row by key with a null transaction; whether its options go too
            // is decided in the DAL.
            return service.DeleteItem(key, null);
        }

        /// <summary>
        /// Transaction form of DeleteItem, for use alongside other writes on the caller's
        /// connection.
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
        public OE_Model.SOLLAZO_ChoiceQuestion_Model GetModel(Guid key)
        {
            // Returns null when the DAL gives back a null row.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 将DataRow数据行对象------------->转成实体类对象
        /// </summary>
        public OE_Model.SOLLAZO_ChoiceQuestion_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_ChoiceQuestion_Model model = new OE_Model.SOLLAZO_ChoiceQuestion_Model();
            // A null row yields null, not an empty model.
            if (row != null)
            {
                // DBNull prints as the empty string, so NULL columns are skipped and keep the
                // model's defaults; non-empty text that is not a Guid throws.
                if (row["cq_id"].ToString() != "")
                {
                    model.cq_id = new Guid(row["cq_id"].ToString());
                }
                if (row["cq_tpid"].ToString() != "")
                {
                    model.cq_tpid = new Guid(row["cq_tpid"].ToString());
                }
                if (row["cq_type"].ToString() != "")
                {
                    model.cq_type = int.Parse(row["cq_type"].ToString());
                }
                // cq_title has no empty check, so a NULL title becomes the empty string.
                model.cq_title = row["cq_title"].ToString();
                if (row["cq_number"].ToString() != "")
                {
                    model.cq_number = int.Parse(row["cq_number"].ToString());
                }
                if (row["cq_sort"].ToString() != "")
                {
                    model.cq_sort = int.Parse(row["cq_sort"].ToString());
                }
                if (row["cq_value"].ToString() != "")
                {
                    // decimal.Parse reads the text under the current culture, the same culture the
                    // column value's ToString used to write it.
                    model.cq_value = decimal.Parse(row["cq_value"].ToString());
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
        public List<OE_Model.SOLLAZO_ChoiceQuestion_Model> DataTableToList(DataTable dt)
        {
            List<OE_Model.SOLLAZO_ChoiceQuestion_Model> modelList = new List<OE_Model.SOLLAZO_ChoiceQuestion_Model>();
            // dt must not be null, because Rows is read directly; an empty table gives an empty
            // list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                OE_Model.SOLLAZO_ChoiceQuestion_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new OE_Model.SOLLAZO_ChoiceQuestion_Model();
                    // Repeats the column rules of DataRowToModel inline, so a change to one
                    // mapping has to be made in both places.
                    if (dt.Rows[n]["cq_id"].ToString() != "")
                    {
                        model.cq_id = new Guid(dt.Rows[n]["cq_id"].ToString());
                    }
                    if (dt.Rows[n]["cq_tpid"].ToString() != "")
                    {
                        model.cq_tpid = new Guid(dt.Rows[n]["cq_tpid"].ToString());
                    }
                    if (dt.Rows[n]["cq_type"].ToString() != "")
                    {
                        model.cq_type = int.Parse(dt.Rows[n]["cq_type"].ToString());
                    }
                    model.cq_title = dt.Rows[n]["cq_title"].ToString();
                    if (dt.Rows[n]["cq_number"].ToString() != "")
                    {
                        model.cq_number = int.Parse(dt.Rows[n]["cq_number"].ToString());
                    }
                    if (dt.Rows[n]["cq_sort"].ToString() != "")
                    {
                        model.cq_sort = int.Parse(dt.Rows[n]["cq_sort"].ToString());
                    }
                    if (dt.Rows[n]["cq_value"].ToString() != "")
                    {
                        model.cq_value = decimal.Parse(dt.Rows[n]["cq_value"].ToString());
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

        /// <summary>
        /// 获取 选择题
        /// </summary>
        /// <param name="tpid">试卷id</param>
        /// <returns></returns>
        public DataTable GetChoiceQuestion(Guid tpid)
        {
            // tpid selects the paper; the query itself is in the DAL.
            return service.GetChoiceQuestion(tpid);
        }

        /// <summary>
        /// 获取 选择题 实体集合
        /// </summary>
        /// <param name="tpid">试卷id</param>
        /// <returns></returns>
        public List<OE_Model.SOLLAZO_ChoiceQuestion_Model> GetCopyChoiceQuestion(Guid tpid)
        {
            // Feeds the result of GetChoiceQuestion through DataTableToList, so a paper with no
            // questions gives an empty list.
            return this.DataTableToList(GetChoiceQuestion(tpid));
        }

        /// <summary>
        /// 统计选择题分数
        /// </summary>
        /// <param name="tpid"></param>
        /// <returns></returns>
        public float getSumValue(Guid tpid)
        {
            // The total comes from the DAL as a float, while DataRowToModel reads each cq_value as
            // a decimal.
            return service.getSumValue(tpid);
        }

        
    }

}
