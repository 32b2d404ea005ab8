/*
 * Business layer for test item records; most methods forward to one data-access object. The
 * exception is the one-argument Add, which opens its own connection and transaction and inserts
 * the item. It then copies each choice question returned for the item's ti_tpid, and each of that
 * question's options, into copy records tied to the new item. It commits only if every insert
 * reports success. The other methods pass a caller's transaction or null through, convert DataRow
 * and DataTable results into models field by field, and expose the data layer's queries, counts
 * and existence checks unchanged.
 */
using System;
using System.Collections.Generic;
using OE_Model;
using System.Data;
using System.Data.SqlClient;
using OE_DBUtility;
using OE_DAL;
namespace OE_BLL
{
    public class SOLLAZO_TestItem_BLL
    {
        /// <summary>
        /// The one data-access instance used by every forwarding method here; the copy work in Add
        /// goes through other business classes instead.
        /// </summary>
        private readonly SOLLAZO_TestItem_DAL service = new SOLLAZO_TestItem_DAL();
        #region 增、删、改

        #region 添加记录
        /// <summary>
        /// Inserts only the item row inside the caller's transaction; unlike the overload below it
        /// copies no questions or options, and committing or rolling back is left to the caller.
        /// </summary>
        public bool Add(SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        public bool Add(SOLLAZO_TestItem_Model model)
        {
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {

                conn.Open();
                // The item insert and every question and option copy share this transaction, so a
                // failure part way rolls back the item as well as the copies made so far.
                SqlTransaction tran = conn.BeginTransaction();
                bool b = service.Add(model, tran);
                if ( b )
                {
                    //首先把相关的那个考试类型的题目找出来（一级题目）
                    //然后把这些题目导入到当前新建的考试中去
                    SOLLAZO_ChoiceQuestion_BLL choiceQuestionBLL = new SOLLAZO_ChoiceQuestion_BLL();
                    // Source questions are picked by the new item's ti_tpid; an empty list means
                    // the item is committed with no copied questions.
                    List<SOLLAZO_ChoiceQuestion_Model> cqList = choiceQuestionBLL.GetCopyChoiceQuestion(model.ti_tpid);

                    // One copy model is reused for every question; each pass overwrites the fields
                    // set below, including a fresh cqc_id, before it is added.
                    SOLLAZO_ChoiceQuestion_Copy_Model copyCQModel = new SOLLAZO_ChoiceQuestion_Copy_Model();
                    SOLLAZO_ChoiceQuestion_Copy_BLL copyCQBLL = new SOLLAZO_ChoiceQuestion_Copy_BLL();


                    SOLLAZO_Option_BLL optionBLL = new SOLLAZO_Option_BLL();
                    SOLLAZO_Option_Copy_BLL copyOptionBLL = new SOLLAZO_Option_Copy_BLL();


                    foreach (SOLLAZO_ChoiceQuestion_Model cqModel in cqList)
                    {
                        copyCQModel.cqc_id = System.Guid.NewGuid();
                        copyCQModel.cqc_number = cqModel.cq_number;
                        copyCQModel.cqc_sort = cqModel.cq_sort;
                        // Ties the copy to the newly added item's ti_id, not to anything on the
                        // source question.
                        copyCQModel.cqc_tiid = model.ti_id;
                        copyCQModel.cqc_title = cqModel.cq_title;
                        copyCQModel.cqc_type = cqModel.cq_type;
                        copyCQModel.cqc_value = cqModel.cq_value;

                        // b is reused for each copy insert; a false result rolls back everything,
                        // including the item insert, and returns false.
                        b = copyCQBLL.Add(copyCQModel, tran);
                        if (!b)
                        {
                            tran.Rollback();
                            return false;
                        }

                        // Options are read by the source question's cq_id, not by the copy's new
                        // id.
                        List<SOLLAZO_Option_Model> optionList = optionBLL.GetCopyOption(cqModel.cq_id);
                        // One option copy model is made per question and reused for each of that
                        // question's options.
                        SOLLAZO_Option_Copy_Model copyOptionModel = new SOLLAZO_Option_Copy_Model();
                        foreach (SOLLAZO_Option_Model optionModel in optionList)
                        {
                            copyOptionModel.oc_id = System.Guid.NewGuid();
                            copyOptionModel.oc_numnber = optionModel.o_numnber;
                            copyOptionModel.oc_option = optionModel.o_option;
                            copyOptionModel.oc_sort = optionModel.o_sort;
                            copyOptionModel.oc_answer = optionModel.o_answer;

                            // Points the copied option at the copied question's new cqc_id, which
                            // is why this runs after that id is set for the current pass.
                            copyOptionModel.oc_cpid = copyCQModel.cqc_id;

                            b = copyOptionBLL.Add(copyOptionModel, tran);
                            if (!b)
                            {
                                tran.Rollback();
                                return false;
                            }
                        }
                    }

                    // Reached only after the item insert and every question and option insert have
                    // returned true.
                    tran.Commit();
                    return true;
                }
                else
                {
                    // If the item insert itself fails, nothing is copied and false is returned.
                    tran.Rollback();
                    return false;

                }
            }
        }
        #endregion
        #region 查询记录
        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }

        /// <summary>
        /// 全表查询记录
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }
        #endregion

        #region 修改记录
        /// <summary>
        ///更新一条数据
        /// </summary>
        public bool Update(SOLLAZO_TestItem_Model model)
        {
            // Passes null as the transaction, while the overload below joins the caller's
            // transaction.
            return service.Update(model, null);
        }
        public bool Update(SOLLAZO_TestItem_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        #endregion

        #region 删除记录
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passes null as the transaction; the overload below joins the caller's.
            return service.DeleteItem(key, null);
        }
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
        #endregion
        #endregion

        #region 基于模型的操作
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_TestItem_Model GetModel(Guid key)
        {
            DataRow row = service.GetDataItem(key);
            // A null row from the data layer gives a null model.
            return DataRowToModel(row);
        }

        /// <summary>
        /// DBNull.ToString() returns an empty string, so the empty-string checks skip null Guid and
        /// int columns and leave those model values as construction left them. Text columns become
        /// "" instead. For example, a DBNull ti_time leaves ti_time untouched, while a non-empty
        /// value that is not valid integer or Guid text throws FormatException.
        /// </summary>
        public SOLLAZO_TestItem_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_TestItem_Model model = new SOLLAZO_TestItem_Model();
            if (row != null)
            {
                if (row["ti_id"].ToString() != "")
                {
                    model.ti_id = new Guid(row["ti_id"].ToString());
                }
                model.ti_name = row["ti_name"].ToString();
                if (row["ti_time"].ToString() != "")
                {
                    model.ti_time = int.Parse(row["ti_time"].ToString());
                }
                if (row["ti_tpid"].ToString() != "")
                {
                    model.ti_tpid = new Guid(row["ti_tpid"].ToString());
                }
                if (row["ti_pass"].ToString() != "")
                {
                    model.ti_pass = int.Parse(row["ti_pass"].ToString());
                }
                model.ti_note = row["ti_note"].ToString();
                return model;
            }
            else
            {
                return null;
            }

        }



        /// <summary>
        /// 转换到实体集合
        /// </summary>
        public List<SOLLAZO_TestItem_Model> DataTableToList(DataTable dt)
        {
            // Uses the same per-column rules as DataRowToModel; a table with no rows gives an
            // empty list, and a null dt throws when Rows is read.
            List<SOLLAZO_TestItem_Model> modelList = new List<SOLLAZO_TestItem_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_TestItem_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_TestItem_Model();

                    if (dt.Rows[n]["ti_id"].ToString() != "")
                    {
                        model.ti_id = new Guid(dt.Rows[n]["ti_id"].ToString());
                    }
                    model.ti_name = dt.Rows[n]["ti_name"].ToString();
                    if (dt.Rows[n]["ti_time"].ToString() != "")
                    {
                        model.ti_time = int.Parse(dt.Rows[n]["ti_time"].ToString());
                    }
                    if (dt.Rows[n]["ti_tpid"].ToString() != "")
                    {
                        model.ti_tpid = new Guid(dt.Rows[n]["ti_tpid"].ToString());
                    }
                    if (dt.Rows[n]["ti_pass"].ToString() != "")
                    {
                        model.ti_pass = int.Parse(dt.Rows[n]["ti_pass"].ToString());
                    }
                    model.ti_note = dt.Rows[n]["ti_note"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion
        #region 验证相关

        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // Forwards all three arguments unchanged and returns the data layer's answer.
            return service.isExist(name, param, p_name);
        }
        #endregion

        #region 查询相关方法
        /// <summary>
        /// The three lookups below forward the parameter, value and operator type unchanged to the
        /// matching data-layer method.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {

            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        public System.Data.DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {

            return service.GetWhereDataRow(sqlParameter, value, operType);

        }

        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        #endregion
    }
}
