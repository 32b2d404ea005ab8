/*
 * Business-layer wrapper for SOLLAZO_ChoiceQuestion_Copy_Model records. Every data call is
 * forwarded unchanged to one SOLLAZO_ChoiceQuestion_Copy_DAL instance. The only logic of its own
 * is turning DataRow values into models. GetModel chains the DAL's single-row fetch into
 * DataRowToModel, while DataTableToList maps a whole result table row by row. Write methods come
 * in pairs: one takes a SqlTransaction from the caller and one passes null. This lets a caller
 * group several writes under a transaction it opens and commits itself.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using OE_Model;
using OE_DBUtility;
namespace OE_BLL
{
    /// <summary>
    /// Holds no state besides its DAL instance, so separate BLL objects do not affect each other.
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_Copy_BLL
    {
         /// <summary>
         /// Created once per BLL instance and used by every data method; the class opens no
         /// connections of its own.
         /// </summary>
         private readonly OE_DAL.SOLLAZO_ChoiceQuestion_Copy_DAL service = new OE_DAL.SOLLAZO_ChoiceQuestion_Copy_DAL();
        /// <summary>
        ///新增
        /// </summary>
         public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
         public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model)
         {
             // Null stands for no transaction here; callers that must insert together with other
             // writes use the overload above and pass their own SqlTransaction.
             return service.Add(model, null);
         }
         /// <summary>
          /// 分页查找
          /// </summary>
          public DataTable PageingQuery(int pageindex, int pagesize, OE_DBUtility.MyQuery query, out int count)
          {
              // pageindex, pagesize and query go to the DAL unchanged and count is written by the
              // DAL; this layer checks no ranges, so zero or negative values are handled however
              // the DAL handles them.
              return service.PageingQuery(pageindex, pagesize, query, out count);
          }
          /// <summary>
          /// 排序查询
          /// </summary>
          /// <param name="query"></param>
          /// <returns></returns>
          public DataTable Query(OE_DBUtility.MyQuery query)
          {
              return service.QueryData(query);
          }
        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model)
        {
            return service.Update(model, null);
        }
        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        /// <summary>
        /// 按主键删除数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return service.DeleteItem(key, null);
        }
        /// <summary>
        /// 按主键删除数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Keys are strings here, unlike the Guid taken by DeleteItem, and the int returned is
            // the DAL's result for the whole array.
            return service.DeleteList(keys);
        }
        /// <summary>
        /// 得到一个对象1
        /// </summary>
        public OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model GetModel(Guid key)
        {
            // If GetDataItem returns null, DataRowToModel turns it into a null model, so callers
            // must check for null before using the result.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// //DataRow 转换成model
        /// </summary>
        public OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model;
            // A null row gives null rather than an empty model.
            if (row != null)
            {
                model = new OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model();
                // DBNull.ToString() is an empty string, so each != "" test skips database nulls
                // and leaves the model's default; a non-empty value that is not a valid Guid makes
                // new Guid throw FormatException.
                if (row["cqc_id"].ToString() != "")
                {
                    model.cqc_id = new Guid(row["cqc_id"].ToString());
                }
                if (row["cqc_tiid"].ToString() != "")
                {
                    model.cqc_tiid = new Guid(row["cqc_tiid"].ToString());
                }
                if (row["cqc_type"].ToString() != "")
                {
                    // int.Parse throws on text that is not a whole number, such as "2.5"; only
                    // empty values are skipped.
                    model.cqc_type = int.Parse(row["cqc_type"].ToString());
                }
                // Copied without a check, so a null title becomes "" rather than null.
                model.cqc_title= row["cqc_title"].ToString();
                if (row["cqc_number"].ToString() != "")
                {
                    model.cqc_number = int.Parse(row["cqc_number"].ToString());
                }
                if (row["cqc_sort"].ToString() != "")
                {
                    model.cqc_sort = int.Parse(row["cqc_sort"].ToString());
                }
                if (row["cqc_value"].ToString() != "")
                {
                    // ToString and decimal.Parse both use the current culture, so a stored value
                    // such as 2.5 comes back as 2.5 here.
                    model.cqc_value = decimal.Parse(row["cqc_value"].ToString());
                }
                return model;
            }
            return null;
        }
        /// <summary>
        /// 数据库到枚举 s
        /// </summary>
        public List<OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model> DataTableToList(DataTable dt)
        {
            // An empty table returns an empty list, never null; a null dt throws when Rows is
            // read.
            List<OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model> modelList = new List<OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
                {
                    OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model;
                    for (int n = 0; n < rowsCount; n++)
                    {
                        model = new OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model();
                        // Same column mapping and null skipping as DataRowToModel, repeated
                        // inline; a column change must be made in both places or the two results
                        // drift apart.
                        if (dt.Rows[n]["cqc_id"].ToString() != "")
                        {
                            model.cqc_id = new Guid(dt.Rows[n]["cqc_id"].ToString());
                        }
                        if (dt.Rows[n]["cqc_tiid"].ToString() != "")
                        {
                            model.cqc_tiid = new Guid(dt.Rows[n]["cqc_tiid"].ToString());
                        }
                        if (dt.Rows[n]["cqc_type"].ToString() != "")
                        {
                            model.cqc_type = int.Parse(dt.Rows[n]["cqc_type"].ToString());
                        }
                        model.cqc_title= dt.Rows[n]["cqc_title"].ToString();
                        if (dt.Rows[n]["cqc_number"].ToString() != "")
                        {
                            model.cqc_number = int.Parse(dt.Rows[n]["cqc_number"].ToString());
                        }
                        if (dt.Rows[n]["cqc_sort"].ToString() != "")
                        {
                            model.cqc_sort = int.Parse(dt.Rows[n]["cqc_sort"].ToString());
                        }
                        if (dt.Rows[n]["cqc_value"].ToString() != "")
                        {
                            model.cqc_value = decimal.Parse(dt.Rows[n]["cqc_value"].ToString());
                        }
                        modelList.Add(model);
                    }
                }
            return modelList;
        }
        /// <summary>
        /// 检测是否存在
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="param">字段值sqlparam</param>
        /// <returns></returns>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // name, param and p_name are passed straight on; the DAL decides what they are matched
            // against.
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 查询 返回 datatable
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值集合</returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        /// <summary>
        /// 查询 返回 DataRow
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值 DataRow</returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        /// <summary>
        /// 查询 返回 数字
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值 数字</returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        /// <summary>
        /// GetChoiceQuestion
        /// </summary>
        public DataTable GetChoiceQuestion(Guid tpid)
        {
            // tpid goes to the DAL as given, and the rows come back as a DataTable, not mapped to
            // models.
            return service.GetChoiceQuestion(tpid);
        }
        public float getSumValue(Guid tiid)
        {
            // Returns the DAL's float for tiid as is; nothing here rounds or checks it.
            return service.getSumValue(tiid);
        }
    }
}
