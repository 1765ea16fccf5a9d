using System.Collections.Generic;
using System.Data;

namespace TALVENO.Helper
{
    /// <summary>
    /// DataTable辅助方法
    /// </summary>
    public class MellariaHelper
    {
        /// <summary>
        /// 按指定列去掉重复行,保留每个值的第一行
        /// </summary>
        public DataTable SelectDistinctByField(DataTable dt, string field)
        {
            if (dt == null)
            {
                return dt;
            }
            DataTable result = dt.Clone();
            List<string> seen = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                string value = row[field].ToString();
                if (!seen.Contains(value))
                {
                    seen.Add(value);
                    result.ImportRow(row);
                }
            }
            return result;
        }
    }
}
