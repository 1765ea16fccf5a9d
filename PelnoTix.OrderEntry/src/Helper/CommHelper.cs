/*
 * Builds the DataTable used for receipt printing, with one fixed set of string columns, and fills
 * it in one of two ways: from an order model and its item list, or from a header table plus a
 * detail table, where the second way also appends a totals row. Both fillers start from
 * CreatePrintDetailsTable, so the column names they write must match the ones created there. Small
 * utilities sit beside them: a file-existence check, the first address resolved for the local host
 * name, and a two-value lookup for certain distributor accounts through the server business layer.
 */
using System;
using System.Linq;
using System.IO;
using WFPCSBase;
using PelnoTix.Server.BLL;
using PelnoTix.MODEL;
using TALVENO.MODEL;
using TALVENO.Helper;
using System.Data;
using WFPUSER_T0408Model = PelnoTix.MODEL.WFPUSER_T0408Model;

namespace PelnoTix.Helper
{
    public partial class CommHelper
    {
        /// <summary>
        /// 获取小票的dataTable样式
        /// </summary>
        /// <returns></returns>
        public static DataTable CreatePrintDetailsTable()
        {
            // Every column is typed string, so numbers written into rows are stored as text. Money
            // values are formatted with {0:F} first, so under a culture with two default decimal
            // digits 12.5 becomes 12.50.
            DataTable dt = new DataTable();
            DataColumn col = new DataColumn("订单编号", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("产品名称", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("产品明细编号", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("产品编号", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("规格", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("单价", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("数量", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("条形码", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("小计", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("操作员", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("打印日期", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("应收金额", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("实收金额", Type.GetType("System.String"));
            dt.Columns.Add(col);

            col = new DataColumn("优惠金额", Type.GetType("System.String"));
            dt.Columns.Add(col);

            return dt;
        }

        /// <summary>
        /// 设置小票的值
        /// </summary>
        /// <param name="mModel404"></param>
        /// <returns></returns>
        public static DataTable SetValuesPrintDetails(WFPUSER_T0404Model mModel404)
        {
            DataTable dt = CreatePrintDetailsTable();
            int i = 0;

            // Produces one output row per item in T0408, in list order, and an empty list gives an
            // empty table. The amounts due, received and discounted come from the order header and
            // repeat on every row.
            foreach (WFPUSER_T0408Model item in mModel404.T0408)
            {
                i++;
                DataRow row = dt.NewRow();
                row["订单编号"] = item.AC0018;
                row["产品名称"] = item.EC0155;
                row["产品明细编号"] = item.TC0013;
                row["规格"] = item.EC0123;
                row["数量"] = item.EI0734;
                row["条形码"] = item.AC2037;
                // Print time and operator are stamped separately on each row at call time; they
                // are not read from the order.
                row["打印日期"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                row["操作员"] = ZendazoPublic.loginuser;
                row["应收金额"] = string.Format("{0:F}", mModel404.EM0945);
                row["实收金额"] = string.Format("{0:F}", mModel404.AM0030);
                row["优惠金额"] = string.Format("{0:F}", mModel404.TM0034);
                // The item whose position equals the list count, which is the last one, leaves 单价
                // blank and takes 小计 from SumPrice. Every earlier item gets 单价, and its 小计 is
                // quantity times unit price, so 3 × 4.50 gives 13.50.
                if (i == mModel404.T0408.Count)
                {
                    row["小计"] = string.Format("{0:F}", item.SumPrice);
                }
                else
                {
                    row["单价"] = string.Format("{0:F}", item.TM0030);
                    row["小计"] = string.Format("{0:F}", item.EI0734 * item.TM0030);
                }
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// 设置小票的值
        /// </summary>
        /// <param name="dt1">表头</param>
        /// <param name="dt2">表身</param>
        /// <returns></returns>
        public static DataTable SetValuesPrintDetails(DataTable dt1, DataTable dt2)
        {
            // dt1 supplies the three order-level amounts from its first row only. When dt1 is null
            // or has no rows, they stay 0 on every output row.
            DataTable dt = CreatePrintDetailsTable();
            int k = 0;
            decimal ysMoney = 0;
            decimal ssMoney = 0;
            decimal yhMoney = 0;

            if (dt1 != null && dt1.Rows.Count > 0)
            {
                // Each amount is formatted with {0:F} and parsed back, which rounds it to the
                // culture's default decimal digits. An empty or non-numeric cell makes
                // Convert.ToDecimal throw.
                ysMoney = Convert.ToDecimal(string.Format("{0:F}", dt1.Rows[0]["应收金额"]));
                ssMoney = Convert.ToDecimal(string.Format("{0:F}", dt1.Rows[0]["实收金额"]));
                yhMoney = Convert.ToDecimal(string.Format("{0:F}", dt1.Rows[0]["优惠金额"]));
            }

            if (dt2 != null && dt2.Rows.Count > 0)
            {
                int count = 0;
                decimal sunMoney = 0;
                foreach (DataRow item in dt2.Rows)
                {
                    k++;
                    DataRow row = dt.NewRow();
                    row["订单编号"] = item["订单编号"].ToString();
                    row["产品名称"] = item["产品名称"].ToString();
                    row["产品明细编号"] = item["产品明细编号"].ToString();
                    row["规格"] = item["规格"].ToString();
                    row["数量"] = item["数量"].ToString();
                    // Quantities are summed for the totals row. The cell text must parse as an
                    // integer, so text such as 1.5 or an empty cell throws.
                    count += Convert.ToInt32(item["数量"].ToString());
                    row["条形码"] = item["条形码"].ToString();
                    row["打印日期"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    row["操作员"] = ZendazoPublic.loginuser;
                    row["应收金额"] = ysMoney;
                    row["实收金额"] = ssMoney;
                    row["优惠金额"] = yhMoney;
                    // When k reaches the detail row count, the last detail row is added and a
                    // totals row follows it, so the result has one more row than dt2. For example,
                    // quantities 2 and 3 with subtotals 10 and 15 give a totals row with 数量 5 and
                    // 小计 25. An empty or null dt2 gives no totals row at all.
                    if (k == dt2.Rows.Count)
                    {
                        row["单价"] = string.Format("{0:F}", item["单价"]);
                        row["小计"] = string.Format("{0:F}", item["小计"]);
                        sunMoney += Convert.ToDecimal(item["小计"]);
                        dt.Rows.Add(row);

                        //添加总计行
                        DataRow row1 = dt.NewRow();
                        row1["订单编号"] = null;
                        row1["产品名称"] = null;
                        row1["产品明细编号"] = null;
                        row1["规格"] = null;
                        row1["数量"] = count;
                        row1["条形码"] = null;
                        row1["打印日期"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        row1["操作员"] = ZendazoPublic.loginuser;
                        row1["应收金额"] = ysMoney;
                        row1["实收金额"] = ssMoney;
                        row1["优惠金额"] = yhMoney;
                        row1["小计"] = sunMoney;
                        dt.Rows.Add(row1);
                    }
                    else
                    {
                        row["单价"] = string.Format("{0:F}", item["单价"]);
                        row["小计"] = string.Format("{0:F}", item["小计"]);
                        sunMoney += Convert.ToDecimal(item["小计"]);
                        dt.Rows.Add(row);
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// 检查文件路径是否存在
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>bool</returns>
        public static bool CheckFilesByPath(string filePath)
        {
            // File.Exists returns false instead of throwing for null, empty or invalid paths and
            // for directories, so true means an existing file.
            Boolean bResult = false;
            if (File.Exists(filePath))
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// 获取本地Ip地址
        /// </summary>
        /// <returns>Ip</returns>
        public static string Get_UserIP()
        {
            // Returns the first address listed for the local host name, or an empty string when
            // the list is empty. On machines with several adapters, which address comes first
            // depends on name resolution.
            string sLocalIP = "";
            //获取本机的计算机名
            string strHostName = System.Net.Dns.GetHostName();
            //根据计算机名获取Ip
            System.Net.IPHostEntry IpEntry = System.Net.Dns.GetHostByName(strHostName);
            if (IpEntry.AddressList.Length > 0)
            {
                sLocalIP = IpEntry.AddressList[0].ToString();
            }
            return sLocalIP;
        }

        /// <summary>
        /// 获取自定义仓库的编号
        /// </summary>
        /// <param name="loginNum">分销商账号</param>
        /// <returns></returns>
        public static string[] SelectDistributor(string loginNum)
        {
            // Both slots start null and stay null unless three things hold: the account contains
            // one of the two markers, the business call reports no error, and the DataSet has a
            // second table with at least one row. Then the first two columns of that row are
            // returned. A null loginNum throws on Contains.
            string[] strArr = new string[2];
            WFPUSER_T0102ServerBLL bll = new WFPUSER_T0102ServerBLL();
            if (loginNum.Contains("zendazo_c") || loginNum.Contains("ecj_c"))
            {
                DataSet ds = bll.SelectDistributor(loginNum);
                if (string.IsNullOrEmpty(bll.Err))
                {
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            strArr[0] = ds.Tables[1].Rows[0][0].ToString();
                            strArr[1] = ds.Tables[1].Rows[0][1].ToString();
                        }
                    }
                }
            }

            return strArr;
        }
    }
}
