/*
 * Holds process-wide settings that other code reads and writes, such as the store type, the
 * logged-in user and shop, and the sync timing counters, together with static helpers for
 * DataTables and grids. The helpers pick a grid's checked rows, add or reorder columns, and copy
 * filtered rows into a new table. They also check for a per-warehouse interface XML file, fetch
 * interface definitions from the server, and build text for the sync log.
 */
namespace WareHouse
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;

    public static  class PublicCls
    {
        //筛选货品时显示所有货品
        public static  PubDelegate PD = new PubDelegate();

        public static string storeType = "";//WMS类型

        public static string DBSwitch = "'AGT_TRAD.','AGT_TRAD.'";//区分本地还是外网的AgtTrad标志
    
        public static string UserName = "sampleuser";//后台登录人员名称

        public static string ShopId = "淘宝";//后台登录店铺名称

        public const string wlb_productNoRepeat = "isv.wlb-error:10002";//商品货号重复

        public static string storeName = "";//连接WMS的仓库名称

        public static string operType = "";//订单接口或退单接口

        /// <summary>
        /// Set once when the class is first used, to ten minutes before that moment.
        /// </summary>
        public static DateTime LastTime = DateTime.Now.AddMinutes(-10);//同步物流状态的最近时间

        public static int Frequency = 10;//同步多少条表示到达单位时间

        public static  PublicModel publicModel = new PublicModel();

        /// <summary>
        /// 表格中勾选（“选择”为 True）的行；表格未绑定时为 null
        /// </summary>
        public static DataTable SelectedRows(DataGridView dgv)
        {
            // A null DataSource passes this cast and gives the null return below, while a non-null
            // source of any other type throws here.
            DataTable dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return null;
            // Clone copies only the columns and constraints, so the result has the same schema and
            // no rows.
            DataTable dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                // Compares the text form, so a boolean true ("True") matches while DBNull or false
                // rows are skipped.
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            return dt;
        }

        /// <summary>
        /// Adds the column only when it is missing, so an existing column keeps its own type and
        /// default; the same table instance is changed and returned.
        /// </summary>
        public  static  DataTable insertColToDataTable(DataTable insertdt, Type type, string columname, string defalutValue)
        {
            if (!insertdt.Columns.Contains(columname))
            {
                DataColumn dc = new DataColumn();
                dc.DataType = type;
                dc.ColumnName = columname;
                dc.DefaultValue = defalutValue;
                insertdt.Columns.Add(dc);
            }

            return insertdt;
        }

        /// <summary>
        /// Whether the column is new or already present, it ends at position 0; for example,
        /// columns A,B with a new X become X,A,B.
        /// </summary>
        public static  void tableAddColumn(ref DataTable dt, string columaName,Type columnType)
        {
            if (!dt.Columns.Contains(columaName))
            {
                dt.Columns.Add(columaName,columnType);
                dt.Columns[dt.Columns.Count - 1].SetOrdinal(0);
            }
            else
            {
                dt.Columns[dt.Columns.IndexOf(columaName)].SetOrdinal(0);
            }
        }

        //复制出新的DataTable
        public static  DataTable GetNewDataTable(DataTable dt, string condition)
        {
            DataTable newdt = new DataTable();
            newdt = dt.Clone();
            // The condition is a DataTable.Select filter expression, and an empty one selects
            // every row.
            DataRow[] findrows = dt.Select(condition);

            for (int i = 0; i < findrows.Length; i++)
            {
                newdt.ImportRow(findrows[i]);
            }
            return newdt;
        }

         //同步物流状态
        public static  void WuLiuWork_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The sync worker's completion only forces a garbage collection; the result and any
            // error in e are not read.
            GC.Collect();
        }
        //判断是否存在于xml中的接口定义表
        public static bool HasXmlFile(string wareHouseName,string interFaceName)
        {
            // Built from the current working directory, so the result depends on where the process
            // was started, e.g. UserData\A\B.xml for warehouse A and interface B.
            string xmlDirectoryPath = System.IO.Directory.GetCurrentDirectory() + "\\UserData\\" + wareHouseName + "\\" + interFaceName + ".xml";//xml的存储路径

            if (System.IO.File.Exists(xmlDirectoryPath))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //获取对应的接口定义数据。
        public static  DataTable GetXmlTempTable(string wareHouseName, string InterFaceName)
        {
            DataTable dt = new DataTable();

            string msg = "";

            // Parameters go as quoted name,value pairs joined by "[##]"; the returned message is
            // not used.
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A2093_11", 0, "'wareHouseName','" + wareHouseName + "'[##]" + "'interfaceName','" + InterFaceName + "'", "",out msg);//查找对应的数据

            // The definition rows are taken from the second table of the result set.
            dt = ds.Tables[1];

            return dt;
        }


        //生成LOG
        public static string GetLogs(string wmsType, string option, int tcount, int fcount)
        {
            System.Text.StringBuilder logStr = new System.Text.StringBuilder();
            // The leading blank lines separate entries when several are appended to one log.
            logStr.Append("\r\n\r\n\r\n");
            logStr.Append("操作:\r\n");
            logStr.Append(DateTime.Now.ToString() + ":\t仓储类型:" + wmsType.ToString());
            logStr.Append("\t操作类型：" + option.ToString() + "\t\r\n");
            logStr.Append("-------------------------------------------------------------------------\r\n");
            logStr.Append("\t\t\t成功" + tcount.ToString() + "条,\r\n");
            logStr.Append("\t\t\t失败" + fcount.ToString() + "条,\r\n");
            logStr.Append("\t\t\t如发生同步错误，详情请查询操作日志\r\n");
            logStr.Append("-------------------------------------------------------------------------\r\n");
            return logStr.ToString();
        }
    }
}
