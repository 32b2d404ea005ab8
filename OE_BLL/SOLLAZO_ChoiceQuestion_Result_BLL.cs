/*
 * Gives callers access to stored choice-question result rows (cqr_* columns) by forwarding
 * inserts, updates, deletes, paged and filtered queries to one data-access object, and turns the
 * returned DataRow or DataTable into SOLLAZO_ChoiceQuestion_Result_Model objects. Add, Update and
 * DeleteItem each have two overloads: one passes the caller's SqlTransaction on so several writes
 * can be grouped, and the other passes null in its place. GetModel reads one row by key and maps
 * it through DataRowToModel, and DataTableToList maps every row with the same column rules. The
 * only state is the data-access instance held in the field.
 */
using OE_DAL;
using OE_Model;
using OE_DBUtility;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace OE_BLL
{
	/// <summary>
	/// SOLLAZO_ChoiceQuestion_Result_BLL
	/// </summary>
	public class SOLLAZO_ChoiceQuestion_Result_BLL
	{
        	/// <summary>
        	/// Each instance of this class builds its own data-access object here, and every data
        	/// call below delegates to it.
        	/// </summary>
        	private readonly SOLLAZO_ChoiceQuestion_Result_DAL service = new SOLLAZO_ChoiceQuestion_Result_DAL();
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Add(SOLLAZO_ChoiceQuestion_Result_Model model, SqlTransaction tran)
		{
			// The caller's transaction goes straight to the data layer, so this insert commits or
			// rolls back with the caller's other work on that transaction.
			return service.Add(model, tran);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_ChoiceQuestion_Result_Model model)
		{
            // Passes null instead of a transaction; use the other overload when the insert must
            // share a caller's transaction.
            return service.Add(model, null);
		}
		
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		/// <returns></returns>
		public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
		{
			// The data layer fills count through the out parameter alongside the page rows;
			// pageindex and pagesize are forwarded with no range check here.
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
		public bool Update(SOLLAZO_ChoiceQuestion_Result_Model model)
		{
			return service.Update(model,null);
		}
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SOLLAZO_ChoiceQuestion_Result_Model model,SqlTransaction tran)
        {
            return service.Update(model,tran);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{
			
			return service.DeleteItem(key,null);
		}

        public bool DeleteItem(Guid key,SqlTransaction tran){

            return service.DeleteItem(key,tran);
        }
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Keys are passed as strings and are not parsed here; the int returned is the count
			// the data layer reports.
			return service.DeleteList(keys);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_ChoiceQuestion_Result_Model GetModel(Guid key)
        {

            // GetDataItem's row goes through DataRowToModel, so a null row gives a null model
            // rather than an empty one.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_ChoiceQuestion_Result_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_ChoiceQuestion_Result_Model model = new SOLLAZO_ChoiceQuestion_Result_Model();
            // A null row returns null; any other row always returns a model, even when every
            // column is empty.
            if (row != null)
            {
                // DBNull.ToString() gives an empty string, so a NULL column skips the assignment
                // and leaves the property at its default; non-empty text that is not a valid Guid
                // makes the Guid constructor throw FormatException.
                if (row["cqr_id"].ToString() != "")
                {
                    model.cqr_id = new Guid(row["cqr_id"].ToString());
                }
                if (row["cqr_trid"].ToString() != "")
                {
                    model.cqr_trid = new Guid(row["cqr_trid"].ToString());
                }
                if (row["cqr_cqcid"].ToString() != "")
                {
                    model.cqr_cqcid = new Guid(row["cqr_cqcid"].ToString());
                }
                if (row["cqr_number"].ToString() != "")
                {
                    // int.Parse throws on text that is not an integer or is out of range, for
                    // example 2147483648.
                    model.cqr_number = int.Parse(row["cqr_number"].ToString());
                }
                return model;
            }
            return null;
        }

        /// <summary>
        /// 得到一个对象实体集合
        /// </summary>
        public List<SOLLAZO_ChoiceQuestion_Result_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_ChoiceQuestion_Result_Model> list = new List<SOLLAZO_ChoiceQuestion_Result_Model>();
            // dt is read without a null check; an empty table returns an empty list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_ChoiceQuestion_Result_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    // Repeats DataRowToModel's column rules for each row instead of calling it, so
                    // a column change has to be made in both places.
                    model = new SOLLAZO_ChoiceQuestion_Result_Model();
                    if (dt.Rows[i]["cqr_id"].ToString() != "")
                    {
                        model.cqr_id = new Guid(dt.Rows[i]["cqr_id"].ToString());
                    }
                    if (dt.Rows[i]["cqr_trid"].ToString() != "")
                    {
                        model.cqr_trid = new Guid(dt.Rows[i]["cqr_trid"].ToString());
                    }
                    if (dt.Rows[i]["cqr_cqcid"].ToString() != "")
                    {
                        model.cqr_cqcid = new Guid(dt.Rows[i]["cqr_cqcid"].ToString());
                    }
                    if (dt.Rows[i]["cqr_number"].ToString() != "")
                    {
                        model.cqr_number = int.Parse(dt.Rows[i]["cqr_number"].ToString());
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
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 获取where条件的table
        /// </summary>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        /// <summary>
        /// 获取where条件的 datarow
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <param name="opertype"></param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        /// <summary>
        /// 按条件获取count
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        /// <summary>
        /// 删除某卷所有数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tran"></param>
        public void RemoveEmpAll(Guid key, SqlTransaction tran)
        {
            // Returns nothing, so the caller gets no success flag from this method.
            service.RemoveEmpAll(key, tran);
        }
        /// <summary>
        /// 获取选择题结果
        /// </summary>
        /// <param name="tiid"></param>
        /// <returns></returns>
        public DataTable GetChoiceQuestion(Guid tiid) { 
            // tiid is forwarded unchanged, and the raw DataTable is returned without mapping to
            // models.
            return service.GetChoiceQuestion(tiid);
        }
	}
}
