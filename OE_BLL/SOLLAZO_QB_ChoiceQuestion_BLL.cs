/*
 * Manages question-bank choice questions and copies them onto test papers. Add and Update write a
 * question together with its options, parsed from a JSON array, inside a transaction they open
 * themselves, so the question and its options are stored together or not at all.
 * SelectCopyChoiceQuestion copies the chosen bank questions, and Generation copies rows chosen by
 * the data layer, into SOLLAZO_ChoiceQuestion_Model rows for a paper id; the options of each
 * question are re-created through SOLLAZO_Option_BLL in the same transaction. The remaining
 * methods forward to one data-access object or map DataRow and DataTable results into
 * SOLLAZO_QB_ChoiceQuestion_Model objects.
 */
using OE_DAL;
using OE_Model;
using OE_DBUtility;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jayrock.Json;

namespace OE_BLL
{
	/// <summary>
	/// SOLLAZO_QB_ChoiceQuestion_BLL
	/// </summary>
	public class SOLLAZO_QB_ChoiceQuestion_BLL
	{
        	/// <summary>
        	/// Each instance of this class creates its own data-access object; the transactional
        	/// methods below also create the option BLLs they need on each call.
        	/// </summary>
        	private readonly SOLLAZO_QB_ChoiceQuestion_DAL service = new SOLLAZO_QB_ChoiceQuestion_DAL();
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Add(SOLLAZO_QB_ChoiceQuestion_Model cqModel, JsonArray array)
        {
            // Add opens its own connection and transaction, so it cannot join a caller's
            // transaction; the question insert and every option insert commit together.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString)) {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                // The question is written first because each option row below takes its qo_cpid
                // from cqModel.cq_id. If this insert reports false, the transaction is rolled back
                // and nothing is stored.
                bool result = service.Add(cqModel, tran);
                if (result)
                {
                    SOLLAZO_QB_Option_BLL option_bll = new SOLLAZO_QB_Option_BLL();
                    // Each array element is expected to be a JSON object with a "v" text and an
                    // "a" flag; an element that is not a JsonObject makes jobj null, and the next
                    // line throws. An empty array commits the question with no options.
                    for (int i = 0; i < array.Count; i++)
                    {
                        JsonObject jobj = array[i] as JsonObject;
                        string option = jobj["v"].ToString();
                        // Convert.ToBoolean accepts "true" or "false" in any letter case and
                        // throws FormatException on anything else, such as "1". An exception
                        // leaves the method without Commit.
                        bool isAnswer = Convert.ToBoolean(jobj["a"].ToString());
                        SOLLAZO_QB_Option_Model model = new SOLLAZO_QB_Option_Model();
                        model.qo_id = Guid.NewGuid();
                        model.qo_cpid = cqModel.cq_id;
                        model.qo_answer = isAnswer;
                        model.qo_option = option;
                        // Every option gets a fresh Guid and the same sort value of 100.
                        model.qo_sort = 100;
                        result=option_bll.Add(model,tran);
                        if(!result){
                            // The first failed option insert rolls back the question insert as
                            // well and ends the method.
                            tran.Rollback();
                            return false;
                        }
                    }
                    tran.Commit();
                    return true;
                }
                else {
                    tran.Rollback();
                    return false;
                }
            }
        }
		
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		/// <returns></returns>
		public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
		{
			return service.PageingQuery(pageindex,pagesize,query,out count);
		}
		/// <summary>
		/// 查询列表
		/// </summary>
		public DataTable Query(MyQuery query)
		{
			return service.QueryData(query);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SOLLAZO_QB_ChoiceQuestion_Model cqModel, JsonArray array) {
            // Update also runs in a transaction it opens itself: it updates the question, removes
            // its existing options and inserts the array as a new option set.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString)) {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                bool result=service.Update(cqModel, tran);
                if(result){
                    SOLLAZO_QB_Option_BLL option_bll = new SOLLAZO_QB_Option_BLL();
                    // Removing the old options before inserting keeps the stored set equal to the
                    // array. Because each option is re-created with a new Guid, option ids change
                    // on every update; for example, a question with options A and B updated with
                    // [A, C] ends with two new rows.
                    option_bll.DeleteAllOption(cqModel.cq_id, tran);
                    for (int i = 0; i < array.Count; i++)
                    {
                        JsonObject jobj = array[i] as JsonObject;
                        string option = jobj["v"].ToString();
                        bool isAnswer = Convert.ToBoolean(jobj["a"].ToString());
                        SOLLAZO_QB_Option_Model model = new SOLLAZO_QB_Option_Model();
                        model.qo_id = Guid.NewGuid();
                        model.qo_cpid = cqModel.cq_id;
                        model.qo_answer = isAnswer;
                        model.qo_option = option;
                        model.qo_sort = 100;
                        result = option_bll.Add(model, tran);
                        if (!result)
                        {
                            // Rolling back here also undoes the question update and the option
                            // removal.
                            tran.Rollback();
                            return false;
                        }
                    }
                    tran.Commit();
                    return true;
                } else {
                    tran.Rollback();
                    return false;
                }
            }
        }
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passes null in place of a transaction; the overload below shares a caller's
            // transaction.
            return service.DeleteItem(key,null);
        }
        public bool DeleteItem(Guid key,SqlTransaction tran) {
            return service.DeleteItem(key,tran);
        }
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Keys are strings and are forwarded without parsing.
			return service.DeleteList(keys);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SOLLAZO_QB_ChoiceQuestion_Model GetModel(Guid key)
		{

			// A null row from GetDataItem gives a null model.
			return DataRowToModel(service.GetDataItem(key));
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SOLLAZO_QB_ChoiceQuestion_Model DataRowToModel(DataRow row)
		{
			SOLLAZO_QB_ChoiceQuestion_Model model=new SOLLAZO_QB_ChoiceQuestion_Model();
			// A null row returns null; any other row returns a model, even when all of its columns
			// are empty.
			if (row != null)
			{
				  if(row["cq_id"].ToString()!="")
				{
				model.cq_id= new Guid(row["cq_id"].ToString());
				}
				  if(row["cq_tid"].ToString()!="")
				{
				model.cq_tid= new Guid(row["cq_tid"].ToString());
				}
				  if(row["cq_type"].ToString()!="")
				{
				model.cq_type=int.Parse(row["cq_type"].ToString());
				}
				// cq_title is copied without a check, so a NULL title becomes an empty string.
				model.cq_title=row["cq_title"].ToString();
				  if(row["cq_number"].ToString()!="")
				{
				model.cq_number=int.Parse(row["cq_number"].ToString());
				}
				  if(row["cq_sort"].ToString()!="")
				{
				model.cq_sort=int.Parse(row["cq_sort"].ToString());
				}
				  if(row["cq_value"].ToString()!="")
				{
				// The column is turned into text and read back by decimal.Parse, both under the
				// current culture, so the value keeps its decimal separator; an empty string from
				// NULL leaves the default.
				model.cq_value=decimal.Parse(row["cq_value"].ToString());
				}
				return model;
			}
			return null;
		}
		
		/// <summary>
		/// 得到一个对象实体集合
		/// </summary>
		public List<SOLLAZO_QB_ChoiceQuestion_Model> DataTableToList(DataTable dt)
		{
			List<SOLLAZO_QB_ChoiceQuestion_Model> list=new List<SOLLAZO_QB_ChoiceQuestion_Model>();
			// dt is read without a null check; an empty table gives an empty list.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				SOLLAZO_QB_ChoiceQuestion_Model model;
				for (int i = 0; i < rowsCount; i++)
				{
				// Repeats DataRowToModel's column rules for each row, so a change to one mapping
				// must be made in the other too.
				model=new SOLLAZO_QB_ChoiceQuestion_Model();
					  if(dt.Rows[i]["cq_id"].ToString()!="")
					{
					model.cq_id= new Guid(dt.Rows[i]["cq_id"].ToString());
					}
					  if(dt.Rows[i]["cq_tid"].ToString()!="")
					{
					model.cq_tid= new Guid(dt.Rows[i]["cq_tid"].ToString());
					}
					  if(dt.Rows[i]["cq_type"].ToString()!="")
					{
					model.cq_type=int.Parse(dt.Rows[i]["cq_type"].ToString());
					}
					model.cq_title=dt.Rows[i]["cq_title"].ToString();
					  if(dt.Rows[i]["cq_number"].ToString()!="")
					{
					model.cq_number=int.Parse(dt.Rows[i]["cq_number"].ToString());
					}
					  if(dt.Rows[i]["cq_sort"].ToString()!="")
					{
					model.cq_sort=int.Parse(dt.Rows[i]["cq_sort"].ToString());
					}
					  if(dt.Rows[i]["cq_value"].ToString()!="")
					{
					model.cq_value=decimal.Parse(dt.Rows[i]["cq_value"].ToString());
					}
					list.Add(model);
				}
			}
			return list;
		}
		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name,param, p_name);
        }
        /// <summary>
        /// 获取where条件的table
        /// </summary>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType) {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        /// <summary>
        /// 获取where条件的 datarow
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <param name="opertype"></param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType) {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        /// <summary>
        /// 按条件获取count
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType) {
            return service.GetWhereCount(sqlParameter, value, operType);
        }

        /// <summary>
        /// 复制选中的选择题
        /// </summary>
        public int SelectCopyChoiceQuestion(string[] list,Guid tpid)
        {
            // All copies share one transaction, so either every selected question is copied with
            // its options or none of them is.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                SOLLAZO_ChoiceQuestion_BLL cq_bll = new SOLLAZO_ChoiceQuestion_BLL();
                SOLLAZO_Option_BLL option_bll = new SOLLAZO_Option_BLL();
                SOLLAZO_QB_Option_BLL qbo_bll = new SOLLAZO_QB_Option_BLL();
                // number counts fully copied questions and is returned only after Commit, while
                // every failure path returns 0. An empty list commits nothing and also returns 0,
                // the same value as a failure.
                int number = 0;
                foreach (string cq_id in list)
                {
                    // Each key string must be a valid Guid or the Guid constructor throws; the
                    // bank question is read through GetModel, which does not take the transaction.
                    SOLLAZO_QB_ChoiceQuestion_Model model = GetModel(new Guid(cq_id));
                    SOLLAZO_ChoiceQuestion_Model cqModel = new SOLLAZO_ChoiceQuestion_Model();
                    // The copy gets a new id and the target paper id tpid; title, type and value
                    // come from the bank question, sort is fixed at 100, and cq_number is not
                    // copied.
                    cqModel.cq_id = Guid.NewGuid();
                    cqModel.cq_title = model.cq_title;
                    cqModel.cq_tpid = tpid;
                    cqModel.cq_type = model.cq_type;
                    cqModel.cq_value = model.cq_value;
                    cqModel.cq_sort = 100;
                    bool result=cq_bll.Add(cqModel, tran);
                    if (!result) {
                        tran.Rollback();
                        return 0;
                    }
                    // Options are read by the bank question's id, while the copies point at the
                    // new question through o_cpid.
                    List<SOLLAZO_QB_Option_Model> oplist = qbo_bll.getOptionList(model.cq_id);

                    foreach (SOLLAZO_QB_Option_Model qbo_op in oplist) {
                        SOLLAZO_Option_Model o_model = new SOLLAZO_Option_Model();
                        o_model.o_id = Guid.NewGuid();
                        o_model.o_cpid = cqModel.cq_id;
                        o_model.o_option = qbo_op.qo_option;
                        o_model.o_answer = qbo_op.qo_answer;
                        result = option_bll.Add(o_model, tran);
                        if (!result) {
                            tran.Rollback();
                            return 0;
                        }
                    }
                    // Incremented only after a question and all of its options were added, so
                    // three keys that all copy successfully return 3.
                    number++;
                }
                tran.Commit();
                return number;
            }
        }
        /// <summary>
        /// 随机选择题目
        /// </summary>
        /// <param name="qbType">大类型</param>
        /// <param name="type">小类型</param>
        /// <param name="number">数量</param>
        /// <param name="tpid">组ID</param>
        /// <returns></returns>
        public bool Generation(string qbType,string type,int number,Guid tpid)
        {
            // The rows are fetched and mapped before any connection is opened here; the data
            // layer's Generation receives the two type strings and the requested number.
            List<SOLLAZO_QB_ChoiceQuestion_Model> cqlist = DataTableToList(service.Generation(qbType,type, number));
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                SOLLAZO_ChoiceQuestion_BLL cq_bll = new SOLLAZO_ChoiceQuestion_BLL();
                SOLLAZO_QB_Option_BLL qbo_bll = new SOLLAZO_QB_Option_BLL();
                SOLLAZO_Option_BLL option_bll = new SOLLAZO_Option_BLL();
                // If fewer rows than number come back, or none at all, the loop copies what there
                // is and the method still returns true.
                foreach (SOLLAZO_QB_ChoiceQuestion_Model model in cqlist) { 
                    SOLLAZO_ChoiceQuestion_Model cqModel = new SOLLAZO_ChoiceQuestion_Model();
                    cqModel.cq_id = Guid.NewGuid();
                    cqModel.cq_tpid = tpid;
                    cqModel.cq_sort = 100;
                    cqModel.cq_title = model.cq_title;
                    cqModel.cq_type = model.cq_type;
                    cqModel.cq_value = model.cq_value;
                    // Same copy rules as SelectCopyChoiceQuestion: a new id, the target tpid and
                    // sort 100, with title, type and value taken from the bank question.
                    bool result = cq_bll.Add(cqModel,tran);
                    if (!result) {
                        tran.Rollback();
                        return false;
                    }
                    List<SOLLAZO_QB_Option_Model> oplist = qbo_bll.getOptionList(model.cq_id);
                    foreach (SOLLAZO_QB_Option_Model qbo_op in oplist) { 
                        SOLLAZO_Option_Model o_model=new SOLLAZO_Option_Model();
                        o_model.o_id = Guid.NewGuid();
                        o_model.o_cpid = cqModel.cq_id;
                        o_model.o_answer = qbo_op.qo_answer;
                        o_model.o_option = qbo_op.qo_option;
                        // A failed option insert rolls back every question and option added so far
                        // in this call.
                        result = option_bll.Add(o_model, tran);
                        if (!result) {
                            tran.Rollback();
                            return false;
                        }
                    }
                }
                tran.Commit();
                return true;
            } 
        }
        /// <summary>
        /// 测试时获取选择题数据
        /// </summary>
        /// <param name="chapter">章ID</param>
        /// <param name="top">条数</param>
        /// <returns></returns>
        public DataTable GetChapterChoiceQuestion(Guid chapter,int top) {
            // Forwards the chapter id and the top row count to the data layer and returns the raw
            // table without mapping.
            return service.GetChapterChoiceQuestion(chapter, top);
        }
	}
}
