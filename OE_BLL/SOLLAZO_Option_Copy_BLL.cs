/*
 * Forwards inserts, updates, deletes and queries on copied option rows (oc_* columns) to one
 * data-access object and maps the results into SOLLAZO_Option_Copy_Model objects. Add, Update and
 * DeleteItem each have an overload that takes a caller's SqlTransaction and one that passes null
 * in its place. DataRowToModel and DataTableToList use the same column rules, including how the
 * oc_answer text becomes a bool. GetOption and getResultOption return raw tables for the ids they
 * are given.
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
	/// SOLLAZO_Option_Copy_BLL
	/// </summary>
	public class SOLLAZO_Option_Copy_BLL
	{
        	/// <summary>
        	/// Each instance of this class creates its own data-access object, and every data call
        	/// below delegates to it.
        	/// </summary>
        	private readonly SOLLAZO_Option_Copy_DAL service = new SOLLAZO_Option_Copy_DAL();
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Add(SOLLAZO_Option_Copy_Model model, SqlTransaction tran)
		{
			// Passing the caller's transaction lets this insert commit or roll back together with
			// the caller's other writes.
			return service.Add(model, tran);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_Option_Copy_Model model)
		{
            // Passes null in place of a transaction.
            return service.Add(model, null);
		}
		
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		/// <returns></returns>
		public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
		{
			// The data layer fills count through the out parameter while returning the requested
			// page.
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
        public bool Update(SOLLAZO_Option_Copy_Model model)
		{
            return service.Update(model, null);
		}

        /// <summary>
        /// Overload that shares a caller's transaction; the overload above passes null.
        /// </summary>
        public bool Update(SOLLAZO_Option_Copy_Model model, SqlTransaction tran) {
            return service.Update(model, tran);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{
			return service.DeleteItem(key, null);
		}

        /// <summary>
        /// Overload that shares a caller's transaction; the overload above passes null.
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran) {
            return service.DeleteItem(key,tran);
        }
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Keys are strings and are forwarded without parsing; the returned int is the data
			// layer's count.
			return service.DeleteList(keys);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_Option_Copy_Model GetModel(Guid key)
        {

            // GetDataItem's row is mapped by DataRowToModel, so a null row gives a null model.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_Option_Copy_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_Option_Copy_Model model = new SOLLAZO_Option_Copy_Model();
            // A null row returns null; any other row returns a model, even when all of its columns
            // are empty.
            if (row != null)
            {
                if (row["oc_id"].ToString() != "")
                {
                    model.oc_id = new Guid(row["oc_id"].ToString());
                }
                if (row["oc_cpid"].ToString() != "")
                {
                    model.oc_cpid = new Guid(row["oc_cpid"].ToString());
                }
                // oc_option is copied without a check, so a NULL option text becomes an empty
                // string.
                model.oc_option = row["oc_option"].ToString();
                if (row["oc_numnber"].ToString() != "")
                {
                    // An empty string from a NULL column leaves the default; non-integer text
                    // makes int.Parse throw FormatException.
                    model.oc_numnber = int.Parse(row["oc_numnber"].ToString());
                }
                if (row["oc_sort"].ToString() != "")
                {
                    model.oc_sort = int.Parse(row["oc_sort"].ToString());
                }
                // An empty oc_answer leaves the property at its default; otherwise only "1" or
                // "true" in any letter case counts as true. For example, "True" and "1" give true,
                // while "0", "False" and "yes" give false.
                if (row["oc_answer"].ToString() != "")
                {
                    if ((row["oc_answer"].ToString() == "1") || (row["oc_answer"].ToString().ToLower() == "true"))
                    {
                        model.oc_answer = true;
                    }
                    else
                    {
                        model.oc_answer = false;
                    }
                }
                return model;
            }
            return null;
        }

        /// <summary>
        /// 得到一个对象实体集合
        /// </summary>
        public List<SOLLAZO_Option_Copy_Model> DataTableToList(DataTable dt)
        {
            List<SOLLAZO_Option_Copy_Model> list = new List<SOLLAZO_Option_Copy_Model>();
            // dt is read without a null check; a table with no rows returns an empty list.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_Option_Copy_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    // Repeats DataRowToModel's rules row by row instead of calling it, so both
                    // mappings must be changed together.
                    model = new SOLLAZO_Option_Copy_Model();
                    if (dt.Rows[i]["oc_id"].ToString() != "")
                    {
                        model.oc_id = new Guid(dt.Rows[i]["oc_id"].ToString());
                    }
                    if (dt.Rows[i]["oc_cpid"].ToString() != "")
                    {
                        model.oc_cpid = new Guid(dt.Rows[i]["oc_cpid"].ToString());
                    }
                    model.oc_option = dt.Rows[i]["oc_option"].ToString();
                    if (dt.Rows[i]["oc_numnber"].ToString() != "")
                    {
                        model.oc_numnber = int.Parse(dt.Rows[i]["oc_numnber"].ToString());
                    }
                    if (dt.Rows[i]["oc_sort"].ToString() != "")
                    {
                        model.oc_sort = int.Parse(dt.Rows[i]["oc_sort"].ToString());
                    }
                    if (dt.Rows[i]["oc_answer"].ToString() != "")
                    {
                        // Same answer rule as in DataRowToModel: "1" or a case-insensitive "true"
                        // gives true, and any other non-empty text gives false.
                        if ((dt.Rows[i]["oc_answer"].ToString() == "1") || (dt.Rows[i]["oc_answer"].ToString().ToLower() == "true"))
                        {
                            model.oc_answer = true;
                        }
                        else
                        {
                            model.oc_answer = false;
                        }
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
        /// 获取该选择题下的选项
        /// </summary>
        /// <param name="cp_id"></param>
        /// <returns></returns>
        public DataTable GetOption(Guid cp_id) { 
            // Returns the option rows for the given question id as a raw table, without mapping
            // them to models.
            return service.GetOption(cp_id);
        }
        /// <summary>
        /// 获取结果的选项
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public DataTable getResultOption(Guid guid) {
            // The id is forwarded unchanged, and the data layer's table is returned without
            // mapping.
            return service.getResultOption(guid);
        }
	}
}
