/*
 * Forwards inserts, updates, deletes and queries on grade rows (g_* columns) to one data-access
 * object. Add, Update and DeleteItem are each offered with a caller's SqlTransaction and without
 * one, where null is passed in its place. DataRowToModel and DataTableToList turn query results
 * into SOLLAZO_Grade_Model objects, parsing the id as a Guid, index and sort as ints and the two
 * date columns with DateTime.Parse. GetOption returns the grade rows as a plain table.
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
	/// SOLLAZO_Grade_BLL
	/// </summary>
	public class SOLLAZO_Grade_BLL
	{
        	/// <summary>
        	/// Each instance of this class creates its own data-access object, and every data call
        	/// delegates to it.
        	/// </summary>
        	private readonly SOLLAZO_Grade_DAL service = new SOLLAZO_Grade_DAL();
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_Grade_Model model,SqlTransaction tran)
		{
			return service.Add(model, tran);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(SOLLAZO_Grade_Model model)
		{
			// Passes null in place of a transaction, so this insert is not grouped with other
			// writes.
			return service.Add(model,null);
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
		public bool Update(SOLLAZO_Grade_Model model)
		{
			return service.Update(model,null);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SOLLAZO_Grade_Model model,SqlTransaction tran)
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
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key,SqlTransaction tran)
		{
			
			return service.DeleteItem(key,tran);
		}
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			return service.DeleteList(keys);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SOLLAZO_Grade_Model GetModel(Guid key)
		{

			// A null row from GetDataItem comes back as a null model.
			return DataRowToModel(service.GetDataItem(key));
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SOLLAZO_Grade_Model DataRowToModel(DataRow row)
		{
			SOLLAZO_Grade_Model model=new SOLLAZO_Grade_Model();
			// A null row returns null; any other row returns a model, even when all of its columns
			// are empty.
			if (row != null)
			{
				  if(row["g_id"].ToString()!="")
				{
				model.g_id= new Guid(row["g_id"].ToString());
				}
				// g_name is copied without a check, so a NULL name becomes an empty string instead
				// of null.
				model.g_name=row["g_name"].ToString();
				  if(row["g_index"].ToString()!="")
				{
				// An empty string, which is what a NULL column gives, leaves the default;
				// non-integer text makes int.Parse throw.
				model.g_index=int.Parse(row["g_index"].ToString());
				}
				  if(row["g_sort"].ToString()!="")
				{
				model.g_sort=int.Parse(row["g_sort"].ToString());
				}
				  if(row["g_cdate"].ToString()!="")
				{
				// The column is turned into text by ToString and read back by DateTime.Parse, both
				// under the current culture, so a datetime value round-trips to the second but
				// loses any fraction of a second.
				model.g_cdate=DateTime.Parse(row["g_cdate"].ToString());
				}
				  if(row["g_udate"].ToString()!="")
				{
				model.g_udate=DateTime.Parse(row["g_udate"].ToString());
				}
				return model;
			}
			return null;
		}
		
		/// <summary>
		/// 得到一个对象实体集合
		/// </summary>
		public List<SOLLAZO_Grade_Model> DataTableToList(DataTable dt)
		{
			List<SOLLAZO_Grade_Model> list=new List<SOLLAZO_Grade_Model>();
			// dt is read without a null check; an empty table gives an empty list.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				SOLLAZO_Grade_Model model;
				for (int i = 0; i < rowsCount; i++)
				{
				// The column rules repeat those of DataRowToModel, so a change to one mapping must
				// be copied to the other.
				model=new SOLLAZO_Grade_Model();
					  if(dt.Rows[i]["g_id"].ToString()!="")
					{
					model.g_id= new Guid(dt.Rows[i]["g_id"].ToString());
					}
					model.g_name=dt.Rows[i]["g_name"].ToString();
					  if(dt.Rows[i]["g_index"].ToString()!="")
					{
					model.g_index=int.Parse(dt.Rows[i]["g_index"].ToString());
					}
					  if(dt.Rows[i]["g_sort"].ToString()!="")
					{
					model.g_sort=int.Parse(dt.Rows[i]["g_sort"].ToString());
					}
					  if(dt.Rows[i]["g_cdate"].ToString()!="")
					{
					model.g_cdate=DateTime.Parse(dt.Rows[i]["g_cdate"].ToString());
					}
					  if(dt.Rows[i]["g_udate"].ToString()!="")
					{
					model.g_udate=DateTime.Parse(dt.Rows[i]["g_udate"].ToString());
					}
					list.Add(model);
				}
			}
			return list;
		}
		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
        public bool isExist(string name, SqlParameter param, string value)
        {
            // name, param and value are forwarded unchanged to the data layer's existence check.
            return service.isExist(name,param, value);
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
        /// 获取等级
        /// </summary>
        /// <returns></returns>
        public DataTable GetOption() {
            // Returns the grade rows as a raw DataTable without mapping them to models.
            return service.GetOption();
        }
	}
}
