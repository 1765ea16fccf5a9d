using System.Data;
using System.IO;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace PelnoTix.Helper
{
    /// <summary>
    /// 下单界面用到的帮助方法:输入长度校验和表格列样式的本地保存
    /// </summary>
    public partial class CommHelper
    {
        /// <summary>
        /// 字符串的字节长度(汉字等非ASCII字符按2个计)
        /// </summary>
        public static int GetLength(string str)
        {
            int len = 0;
            if (str == null)
            {
                return len;
            }
            foreach (char c in str)
            {
                len += c > 127 ? 2 : 1;
            }
            return len;
        }

        /// <summary>
        /// 把表格各列的宽度、是否显示、显示顺序保存到本地XML(表名为styleName)
        /// </summary>
        public static void AddorUpdateColumnToLocal(string styleName, GridColumnCollection columns, string filePath)
        {
            DataTable dt = new DataTable(styleName);
            dt.Columns.Add("列名");
            dt.Columns.Add("宽度");
            dt.Columns.Add("显示");
            dt.Columns.Add("顺序");
            foreach (GridColumn col in columns)
            {
                dt.Rows.Add(col.FieldName, col.Width.ToString(), col.Visible.ToString(), col.VisibleIndex.ToString());
            }
            DataSet ds = new DataSet("表格样式");
            ds.Tables.Add(dt);
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            ds.WriteXml(filePath);
        }

        /// <summary>
        /// 从本地XML读取列样式,应用到表格中已有的同名列
        /// </summary>
        public static void SelectColumnFromLocal(string styleName, ref GridView gv, string filePath)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(filePath);
            if (!ds.Tables.Contains(styleName))
            {
                return;
            }
            foreach (DataRow dr in ds.Tables[styleName].Rows)
            {
                GridColumn col = gv.Columns[dr["列名"].ToString()];
                if (col == null)
                {
                    continue;
                }
                int width;
                if (int.TryParse(dr["宽度"].ToString(), out width))
                {
                    col.Width = width;
                }
                col.Visible = dr["显示"].ToString() == "True";
                int index;
                if (col.Visible && int.TryParse(dr["顺序"].ToString(), out index))
                {
                    col.VisibleIndex = index;
                }
            }
        }
    }
}
