/*
 * Keeps two process-wide DataTables, one of order weighing records and one of packaging materials,
 * each loaded from an XML file in the program folder the first time its nested class is touched.
 * Each static constructor reads its file into a DataSet, deletes the file if reading throws, and
 * then either adopts the first table found or builds an empty one with a fixed column set. Either
 * way mytb1 ends up as myst1.Tables[0], and mytb1_RowChanged passes saving on to createXml or
 * createPackagingXml. The form also declares delegate types for label, grid and combo-box updates,
 * plus shared static state.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using TALVENO.MODEL;
using PelnoTix;
using System;
using System.Data;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace PelnoTix
{
    public partial class OrderWeightMainForm : Form
    {
        /// <summary>
        /// Static, so one value is shared by every OrderWeightMainForm instance in the process.
        /// </summary>
        public static bool isshow = false;

        public class WeightSystem
        {
            /// <summary>
            /// Static, so there is one lock object for the nested class, not one per instance.
            /// </summary>
            public static object syncRoot = new Object();

            public static DataTable mytb1 = new DataTable();
            public static DataSet myst1 = new DataSet();

            /// <summary>
            /// Runs once, on first access to any static member of WeightSystem, so the file is read
            /// at most once per process.
            /// </summary>
            static WeightSystem()
            {
                try
                {
                    // The data file sits in the program folder.
                    if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "UserOrderWeightData.xml")))
                    {
                        // Without an embedded schema, ReadXml infers every column as string, so a
                        // loaded table can lack the double type that a freshly built 订单毛重 column
                        // gets.
                        myst1.ReadXml(System.IO.Path.Combine(Application.StartupPath, "UserOrderWeightData.xml"));
                        if (myst1 != null && myst1.Tables.Count > 0)
                        {
                            // A loaded table that still has a 快递单号 column gets it renamed to
                            // 扫描单单号, matching the first column of the fresh schema below.
                            if (myst1.Tables[0].Columns.Contains("快递单号"))
                            {
                                myst1.Tables[0].Columns["快递单号"].ColumnName = "扫描单单号";
                            }
                        }


                    }
                }
                catch
                {
                    // A file that fails to load is removed, so the next start begins from the
                    // empty schema instead of failing again.
                    File.Delete(System.IO.Path.Combine(Application.StartupPath, "UserOrderWeightData.xml"));
                }

                // Only the first table is used; any further tables read from the file stay in
                // myst1 but are never bound to mytb1.
                if (myst1.Tables.Count >= 1)
                {
                    mytb1 = myst1.Tables[0];
                }
                else
                {
                    // Attaching the empty table keeps the rule that mytb1 is always
                    // myst1.Tables[0], whichever branch runs.
                    myst1.Tables.Add(mytb1);
                    mytb1.Columns.Add("扫描单单号", typeof(string));
                    mytb1.Columns.Add("订单编号", typeof(string));
                    mytb1.Columns.Add("应收快递费", typeof(string));
                    mytb1.Columns.Add("实付快递费", typeof(string));
                    // The only typed column in this schema; all the others are strings, including
                    // the fee, net weight and time columns.
                    mytb1.Columns.Add("订单毛重", typeof(double));
                    mytb1.Columns.Add("称重状态", typeof(string));
                    mytb1.Columns.Add("买家ID", typeof(string));
                    mytb1.Columns.Add("收货人", typeof(string));
                    mytb1.Columns.Add("打包员", typeof(string));
                    mytb1.Columns.Add("称重员", typeof(string));
                    mytb1.Columns.Add("快递单号", typeof(string));
                    mytb1.Columns.Add("订单净重", typeof(string));
                    mytb1.Columns.Add("订单状态", typeof(string));
                    mytb1.Columns.Add("称重时间", typeof(string));
                    mytb1.Columns.Add("所属仓库", typeof(string));
                    mytb1.Columns.Add("快递公司", typeof(string));
                    mytb1.Columns.Add("标记", typeof(string));
                    mytb1.Columns.Add("包材条形码", typeof(string));
                    mytb1.Columns.Add("包材明细编号", typeof(string));
                    mytb1.Columns.Add("包材名称", typeof(string));
                    mytb1.Columns.Add("包材进货价", typeof(string));
                    mytb1.Columns.Add("包材销售价", typeof(string));
                    mytb1.Columns.Add("是否多包材", typeof(string));
                }

            }

            /// <summary>
            /// Takes no sender or event arguments, so it does not match the DataTable.RowChanged
            /// handler signature and must be called directly after an edit.
            /// </summary>
            public static void mytb1_RowChanged()
            {
                createXml();
            }
        }

        /// <summary>
        /// 包材表
        /// </summary> 
        public class PackagingSystem
        {
            public static object syncRoot = new Object();

            public static DataTable mytb1 = new DataTable();
            public static DataSet myst1 = new DataSet();

            /// <summary>
            /// Same load, delete-on-failure and fallback flow as WeightSystem, for the packaging
            /// file.
            /// </summary>
            static PackagingSystem()
            {
                try
                {
                    if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "UserPackagingData.xml")))
                    {
                        myst1.ReadXml(System.IO.Path.Combine(Application.StartupPath, "UserPackagingData.xml"));
                    }
                }
                catch
                {
                    File.Delete(System.IO.Path.Combine(Application.StartupPath, "UserPackagingData.xml"));
                }

                if (myst1.Tables.Count >= 1)
                {
                    mytb1 = myst1.Tables[0];
                    // Upgrades a loaded table that has no 重量 column: the column is added as double
                    // and every existing row gets 0, so a file with three rows ends with three
                    // rows of weight 0, not DBNull.
                    if (!mytb1.Columns.Contains("重量"))
                    {
                        mytb1.Columns.Add("重量", typeof(double));

                        foreach (DataRow row in mytb1.Rows)
                        {
                            row["重量"] = 0;
                        }
                    }
                }
                else
                {
                    // Fresh schema: 数量 is int and 重量 is double, while both prices are kept as
                    // strings.
                    myst1.Tables.Add(mytb1);
                    mytb1.Columns.Add("产品明细编号", typeof(string));
                    mytb1.Columns.Add("仓库", typeof(string));
                    mytb1.Columns.Add("包材条形码", typeof(string));
                    mytb1.Columns.Add("包材名称", typeof(string));
                    mytb1.Columns.Add("数量", typeof(int));
                    mytb1.Columns.Add("进货价", typeof(string));
                    mytb1.Columns.Add("销售价", typeof(string));
                    mytb1.Columns.Add("重量", typeof(double));
                }

            }
            /// <summary>
            /// Called directly in the same way as WeightSystem.mytb1_RowChanged, but saves through
            /// createPackagingXml.
            /// </summary>
            public static void mytb1_RowChanged()
            {
                createPackagingXml();
            }
        }
        /// <summary>
        /// 修改行DataRow
        /// </summary>
        /// <param name="i">列下标</param>
        /// <param name="row">行</param>
        public delegate void DelDataTablerow(int i, DataRow row);



        private delegate void UpdateLabEventHandle(LabelControl label, int i, string msg);

        /// <summary>
        /// Stays null until some code assigns a table.
        /// </summary>
        public static DataTable PackagingInfoDt = null;

        private static object lockObj = new object();

        /// <summary>
        /// 下拉菜单绑定包材显示界面
        /// </summary>
        /// <param name="cPackagingData">复选菜单绑定的所有包材信息</param>
        /// <param name="strCangKu">仓库</param>
        /// <param name="strProductID">产品明细</param>
        public delegate void selectValuesComboBox(DataTable cPackagingData, string strCangKu, string strProductID);


        /// <summary>
        /// 需求重量标签
        /// </summary>
        /// <param name="LabErrors">当前标签值</param>
        /// <param name="msg">需要显示的文本值</param>
        /// <param name="labColor">文本 颜色</param>
        public delegate void setValuesLabError(System.Windows.Forms.Label LabErrors, string msg, string labColor);


        /// <summary>
        /// 称重已称重成功
        /// </summary>
        /// <param name="lbl">当前表格组件</param>
        /// <param name="msg">需要绑定的对象值</param>
        public delegate void setValuesLblHavless(System.Windows.Forms.DataGridView lbl, DataTable msg, System.Windows.Forms.TextBox txtorder);


    }
}
