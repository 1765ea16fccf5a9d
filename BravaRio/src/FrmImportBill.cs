/*
 * Loads a bill spreadsheet, shows it in the grid for preview, and passes a normalised table to a
 * progress dialog for import. The constructor fills the type and shop lists from the database and
 * builds blank template tables. btnOpen only stores the file path. The preview button calls
 * LoadExcelData, which checks the columns against the selected ImportType with CheckFormat,
 * filters rows, adds a 财务对账号 column and binds the result to the grid. The grid's DataSource and
 * the isPreview flag carry state to btnImport, which checks the format again, rebuilds Importdt
 * through CreateTable and ImportTodt, and opens FrmProgressBar.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BravaRio.Server;
using BravaRio.Server.BLL;
using System.Runtime.Remoting;
using DevExpress.XtraEditors;


namespace BravaRio
{
    public partial class FrmImportBill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Each template table gets exactly the columns CheckFormat demands for its import type, so
        /// an exported blank template passes the format check once rows are filled in.
        /// </summary>
        public FrmImportBill()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it binds and preselects cmbImportType and
            // cmbShopList, which only exist from that point on.
            MenuListLoad();//查找数据库中所有导入Excel的类型


            mydt1 = new DataTable();//导出Excel的表格


            mydt2 = new DataTable();//导出支付宝的表格
            mydt3 = new DataTable();//导出财付通的表格
            mydt22 = new DataTable();//导出支付宝退款单的表格



            // These twelve headers match the twelve columns CheckFormat requires for "支付宝",
            // including the full-width parentheses, which must match exactly.
            mydt2.Columns.Add("业务流水号", typeof(string));
            mydt2.Columns.Add("商户订单号", typeof(string));
            mydt2.Columns.Add("账务流水号", typeof(string));
            mydt2.Columns.Add("商品名称", typeof(string));
            mydt2.Columns.Add("业务类型", typeof(string));
            mydt2.Columns.Add("交易渠道", typeof(string));
            mydt2.Columns.Add("收入金额（+元）", typeof(string));
            mydt2.Columns.Add("支出金额（-元）", typeof(string));
            mydt2.Columns.Add("账户余额（元）", typeof(string));
            mydt2.Columns.Add("发生时间", typeof(string));
            mydt2.Columns.Add("对方账号", typeof(string));
            mydt2.Columns.Add("备注", typeof(string));

            //导出支付宝退款单的表格
            mydt22.Columns.Add("交易号", typeof(string));
            // Together with 交易号 this gives the fifteen columns CheckFormat requires for "支付宝退款单".
            mydt22.Columns.Add("商户订单号", typeof(string));
            mydt22.Columns.Add("商品名称", typeof(string));
            mydt22.Columns.Add("交易状态", typeof(string));
            mydt22.Columns.Add("类型", typeof(string));
            mydt22.Columns.Add("收/支", typeof(string));
            mydt22.Columns.Add("金额（元）", typeof(string));
            mydt22.Columns.Add("成功退款（元）", typeof(string));
            mydt22.Columns.Add("服务费（元）", typeof(string));
            mydt22.Columns.Add("交易对方", typeof(string));
            mydt22.Columns.Add("交易来源地", typeof(string));
            mydt22.Columns.Add("交易创建时间", typeof(string));
            mydt22.Columns.Add("付款时间", typeof(string));
            mydt22.Columns.Add("最近修改时间", typeof(string));
            mydt22.Columns.Add("备注", typeof(string));


            // Covers the nine columns CheckFormat requires for "财付通" and also 类型, which ImportTodt
            // reads into 业务类型.
            mydt3.Columns.Add("商家订单号", typeof(string));
            mydt3.Columns.Add("财付通订单号", typeof(string));
            mydt3.Columns.Add("类型", typeof(string));
            mydt3.Columns.Add("交易对方", typeof(string));
            mydt3.Columns.Add("交易对方名称", typeof(string));
            mydt3.Columns.Add("收入", typeof(string));
            mydt3.Columns.Add("支出", typeof(string));
            mydt3.Columns.Add("账户金额", typeof(string));
            mydt3.Columns.Add("交易信息", typeof(string));
            mydt3.Columns.Add("交易时间", typeof(string));


            // The five-column format that CheckFormat and ImportTodt use for every import type
            // other than the three named ones, including an empty type.
            mydt1.Columns.Add("商家订单号", typeof(string));
            mydt1.Columns.Add("付款凭证号", typeof(string));
            mydt1.Columns.Add("收入金额", typeof(string));
            mydt1.Columns.Add("收款日期", typeof(string));
            mydt1.Columns.Add("备注", typeof(string));

        }


        /// <summary>
        /// Table 1 of the returned set feeds the type list, table 2 the shop list, and the first
        /// row of table 3 supplies default selections. Table 0 is not used here. If the BLL reports
        /// an error in Err, no list is bound.
        /// </summary>
        public void MenuListLoad()//下拉列表框
        {
            DataSet dsMenus = new DataSet();
            SystemShowServerBLL sysBLL = new SystemShowServerBLL();
            dsMenus = sysBLL.SelectMenuImport();//查找下拉列表框的内容

            if (string.IsNullOrEmpty(sysBLL.Err))
            {
                // Each table is bound only if the set is large enough. A shorter result leaves the
                // matching combo box empty, so ImportType or ShopType returns "".
                if (dsMenus.Tables.Count > 1)
                {
                    cmbImportType.DataSource = dsMenus.Tables[1];
                    cmbImportType.DisplayMember = "objjc";
                    cmbImportType.ValueMember = "objname";
                }
                if (dsMenus.Tables.Count > 2)
                {
                    cmbShopList.DataSource = dsMenus.Tables[2];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";

                }
                // Defaults are optional. Each is applied only when table 3 has a row and carries
                // the named column, and it is matched against the objname values bound as
                // ValueMember.
                if (dsMenus.Tables.Count > 3)
                {
                    if (dsMenus.Tables[3].Rows.Count > 0)
                    {
                        if (dsMenus.Tables[3].Columns.Contains("导入类型"))
                        {
                            this.cmbImportType.SelectedValue = dsMenus.Tables[3].Rows[0]["导入类型"].ToString();

                        }
                        if (dsMenus.Tables[3].Columns.Contains("店铺"))
                        {
                            this.cmbShopList.SelectedValue = dsMenus.Tables[3].Rows[0]["店铺"].ToString();
                        }
                    }
                }

            }
            else
            {

                MyHelper.ShowMessage("提示", sysBLL.Err, "提示");

            }
        }

        /// <summary>
        /// Returns "" when nothing is selected. An empty type falls through to the last else branch
        /// in CheckFormat, ImportTodt and the template export.
        /// </summary>
        public string ImportType
        {
            get
            {
                string strValue = "";
                if (this.cmbImportType.SelectedValue != null)
                {
                    strValue = this.cmbImportType.SelectedValue.ToString();
                }
                return strValue;
            }
        }//导入的类型

        /// <summary>
        /// Read only when the import dialog is created. cmbShopList is hidden in the designer, so
        /// this value comes from the database default or the first bound row.
        /// </summary>
        public string ShopType
        {
            get
            {
                string strValue = "";
                if (this.cmbShopList.SelectedValue != null)
                {
                    strValue = this.cmbShopList.SelectedValue.ToString();
                }
                return strValue;
            }
        }//店铺

        public string FrmType;//窗口的类型
        private bool isPreviewError = false;//预览是否有错误
        /// <summary>
        /// Set by the preview button and never cleared. btnImport does nothing beyond its format
        /// check until this is true.
        /// </summary>
        private bool isPreview = false;//是否通过预览打开窗口
        public DataTable mydt1;
        public DataTable mydt2;
        public DataTable mydt22;
        public DataTable mydt3;
        /// <summary>
        /// Reused across imports: CreateTable empties it rather than creating a new table, and the
        /// same object is handed to FrmProgressBar.ImportData.
        /// </summary>
        public DataTable Importdt;
        /// <summary>
        /// 创建表格
        /// </summary>
        private void CreateTable()
        {
            if (Importdt == null)
            {
                Importdt = new DataTable();
            }
            else
            {
                // Both rows and columns are removed, so a second import does not keep the previous
                // import's rows and the column adds below do not fail on duplicate names.
                Importdt.Clear();
                Importdt.Columns.Clear();
            }
            // Creates nineteen untyped columns, which default to string. ImportTodt fills every
            // column except 账单类型 and 所属店铺, which stay DBNull.
            Importdt.Columns.Add("业务流水号");
            Importdt.Columns.Add("商家订单号");
            Importdt.Columns.Add("财务流水号");
            Importdt.Columns.Add("业务类型");
            Importdt.Columns.Add("交易渠道");
            Importdt.Columns.Add("收款金额");
            Importdt.Columns.Add("支出金额");
            Importdt.Columns.Add("账户余额");
            Importdt.Columns.Add("交易日期");
            Importdt.Columns.Add("对方账号");
            Importdt.Columns.Add("对方名称");
            Importdt.Columns.Add("商品名称");
            Importdt.Columns.Add("备注");
            Importdt.Columns.Add("核销状态");
            Importdt.Columns.Add("导入时间");
            Importdt.Columns.Add("对账核销时间");
            Importdt.Columns.Add("账单类型");
            Importdt.Columns.Add("所属店铺");
            Importdt.Columns.Add("财务对账号");

        }
        /// <summary>
        /// 将预览表格的数据添加到导入时要使用的表格中
        /// </summary>
        /// <param name="dt"></param>
        private void ImportTodt(DataTable dt)
        {
            // The branch follows the type selected when Import is clicked. The grid data was
            // checked against that type just before this call, so the source columns read in that
            // branch are present.
            if (this.ImportType == "支付宝")
            {
                foreach (DataRow row in dt.Rows)//通过每行的信息来添加到另外表格中
                {
                    DataRow rows = Importdt.NewRow();
                    rows["业务流水号"] = row["业务流水号"];
                    rows["商家订单号"] = row["商户订单号"];
                    rows["财务流水号"] = row["账务流水号"];
                    rows["业务类型"] = row["业务类型"];
                    rows["交易渠道"] = row["交易渠道"];
                    rows["收款金额"] = row["收入金额（+元）"];
                    rows["支出金额"] = row["支出金额（-元）"];
                    rows["账户余额"] = row["账户余额（元）"];
                    rows["交易日期"] = row["发生时间"];
                    rows["对方账号"] = row["对方账号"];
                    rows["对方名称"] = "";
                    rows["商品名称"] = row["商品名称"];
                    rows["备注"] = row["备注"];
                    rows["核销状态"] = "";
                    rows["导入时间"] = "";
                    rows["对账核销时间"] = "";
                    // 财务对账号 is not in the spreadsheet. It exists only because LoadExcelData added
                    // it during preview, so this branch needs data that went through preview.
                    rows["财务对账号"] = row["财务对账号"];
                    Importdt.Rows.Add(rows);
                }
            }
            else if (this.ImportType == "支付宝退款单")
            {
                foreach (DataRow row in dt.Rows)
                {
                    DataRow rows = Importdt.NewRow();
                    // Refund sheets have no ledger or balance columns. The trade number serves as
                    // the business serial, the status as the business type, and the refunded
                    // amount as the expense.
                    rows["业务流水号"] = row["交易号"];
                    rows["商家订单号"] = row["商户订单号"];
                    rows["财务流水号"] = "";
                    rows["业务类型"] = row["交易状态"];
                    rows["交易渠道"] = row["交易来源地"];
                    rows["收款金额"] = row["金额（元）"];
                    rows["支出金额"] = row["成功退款（元）"];
                    rows["账户余额"] = "";
                    rows["交易日期"] = row["交易创建时间"];
                    rows["对方账号"] = row["交易对方"];
                    rows["对方名称"] = "";
                    rows["商品名称"] = row["商品名称"];
                    rows["备注"] = row["备注"];
                    rows["核销状态"] = "";
                    rows["导入时间"] = "";
                    rows["对账核销时间"] = "";
                    rows["财务对账号"] = row["财务对账号"];
                    Importdt.Rows.Add(rows);
                }
            }
            else if (this.ImportType == "财付通")
            {
                foreach (DataRow row in dt.Rows)
                {
                    DataRow rows = Importdt.NewRow();
                    rows["业务流水号"] = row["财付通订单号"];
                    rows["商家订单号"] = row["商家订单号"];
                    rows["财务流水号"] = "";
                    rows["业务类型"] = row["类型"];
                    rows["交易渠道"] = "";
                    rows["收款金额"] = row["收入"];
                    rows["支出金额"] = row["支出"];
                    rows["账户余额"] = row["账户金额"];
                    rows["交易日期"] = row["交易时间"];
                    rows["对方账号"] = row["交易对方"];
                    rows["对方名称"] = row["交易对方名称"];
                    rows["商品名称"] = row["交易信息"];
                    rows["备注"] = "";
                    rows["核销状态"] = "";
                    rows["导入时间"] = "";
                    rows["对账核销时间"] = "";
                    // LoadExcelData adds no 财务对账号 column for this format, so the merchant order
                    // number is copied unchanged, without the prefix stripping used for the other
                    // two types.
                    rows["财务对账号"] = row["商家订单号"];
                    Importdt.Rows.Add(rows);
                }
            }

            else
            {
                // Fallback for any other ImportType, including "". It reads the five mydt1
                // columns.
                foreach (DataRow row in dt.Rows)
                {
                    DataRow rows = Importdt.NewRow();
                    rows["业务流水号"] = row["付款凭证号"];
                    rows["商家订单号"] = row["商家订单号"];
                    rows["财务流水号"] = "";
                    rows["业务类型"] = "";
                    rows["交易渠道"] = "";
                    rows["收款金额"] = row["收入金额"];
                    // The column is a string column, so the integer 0 is stored as the text "0".
                    rows["支出金额"] = 0;
                    rows["账户余额"] = 0;
                    rows["交易日期"] = row["收款日期"];
                    rows["对方账号"] = "";
                    rows["对方名称"] = "";
                    rows["商品名称"] = "";
                    rows["备注"] = row["备注"];
                    rows["核销状态"] = "";
                    rows["导入时间"] = "";
                    rows["对账核销时间"] = "";
                    rows["财务对账号"] = row["商家订单号"];
                    Importdt.Rows.Add(rows);
                }
            }


        }

        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // The grid's bound table is the handoff from preview. It is the filtered copy with
            // 财务对账号, not the raw file.
            DataTable dt = grdList.DataSource as DataTable;
            // Requires at least one row and a non-blank first cell. A table whose first row starts
            // empty is reported as having nothing to import.
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Count > 0 && !dt.Rows[0][0].ToString().Trim().Equals(""))
            {
                // Checks again because the type may have been changed after preview. For example,
                // data previewed as "支付宝" fails here if the type is now "财付通".
                string strErr = CheckFormat(dt);//检查格式是否正确
                if (!string.IsNullOrEmpty(strErr))
                {
                    MyHelper.ShowMessage("提示", strErr, "提示");
                    return;
                }
                if (this.isPreview)//如果是通过预览然后打开此窗口，重新生成datatable
                {
                    try
                    {
                        // A missing source column makes the row indexer throw. Any exception here
                        // stops the import before the progress dialog opens.
                        CreateTable();//创建表格
                        ImportTodt(dt);//添加表格数据
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("出现系统错误！");
                        return;
                    }
                    //调用进度条
                    FrmProgressBar frmProBar = new FrmProgressBar(ShopType, this.ImportType, this.FrmType);
                    frmProBar.StartPosition = FormStartPosition.CenterParent;
                    frmProBar.ImportData = Importdt;//传入导入的数据
                    DialogResult temp = frmProBar.ShowDialog();//显示进度条
                }

            }
            else
            {
                MyHelper.ShowMessage("提示", "没有可导入的数据。", "提示");
                return;
            }
        }

        /// <summary>
        /// 预览按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportandpreview_Click(object sender, EventArgs e)
        {

            // SelectedItem is checked first so SelectedValue.ToString() is not reached when
            // nothing is selected.
            if (!(cmbImportType.SelectedItem != null && !string.IsNullOrEmpty(cmbImportType.SelectedValue.ToString())))
            {
                MyHelper.ShowMessage("提示", "请选择导入类型！", "提示");
                return;
            }
            if (this.txtFilePath.Text.Trim().Equals(""))
            {
                MyHelper.ShowMessage("请先选择要导入的文件再预览");
                return;
            }
            // On error the grid is left unchanged. isPreview is set whatever the result, so import
            // then relies on the grid content and its own checks.
            string strResult = LoadExcelData();
            isPreview = true;

            if (!string.IsNullOrEmpty(strResult))//出现错误信息
            {
                MyHelper.ShowMessage("提示", strResult, "提示");
            }

            if (this.grvList.Columns.Count > 0)
            {
                // The column is only needed for import, so it is hidden from the user. The null
                // check covers formats where LoadExcelData does not add it.
                if (this.grvList.Columns["财务对账号"] != null)
                    this.grvList.Columns["财务对账号"].Visible = false;//隐藏导入时需要的列

            }
        }

        /// <summary>
        /// 预览出现的表格
        /// </summary>
        private string LoadExcelData()
        {
            if (this.txtFilePath.Text.Trim().Equals(""))
            {
                return "请先选择导入的格式文件后再操作。\r\n(注：请导入.xls格式文件，即 Excel 93-2003 类型工作表)";
            }
            string strErr = "";
            ExcelOperatingHelper excelHelper = new ExcelOperatingHelper();
            // A read error returns before the grid is touched, so the grid still shows any earlier
            // preview.
            DataTable dtExcel = excelHelper.ReadExcelIntoDataTable(this.txtFilePath.Text, 0, true, ref strErr);//将预览数据转化为datatable
            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }
            // Rejects files whose headers do not fit the selected type before anything is bound.
            strErr = CheckFormat(dtExcel);//检查格式是否正确
            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }
            // Clears the previous file's columns so the grid rebuilds its columns from the new
            // table's schema.
            this.grvList.Columns.Clear();
            // 业务类型 is tested first, so a file with both 业务类型 and 交易状态 is filtered only by business
            // type.
            if (dtExcel.Columns.Contains("业务类型"))//如果文件中包含有业务类型，那么只解析付款和提现，并增加对账号不同的列
            {
                DataTable dtCopy = dtExcel.Clone();
                // For example, rows typed 交易付款 or 提现 are kept, while a row typed 退款 is dropped
                // from preview and import.
                DataRow[] drs = dtExcel.Select("业务类型 = '交易付款' or 业务类型 = '提现'");
                foreach (DataRow dr in drs)
                {
                    // Clone copies only the schema, and the rows are copied in by value through
                    // ItemArray. The extra column is added afterwards so each ItemArray length
                    // matches the cloned schema.
                    dtCopy.Rows.Add(dr.ItemArray);
                }
                dtCopy.Columns.Add("财务对账号");
                foreach (DataRow row in dtCopy.Rows)
                {
                    // The prefix T200P is removed once: "T200P2001" becomes "2001".
                    // ImportTodt copies this value into 财务对账号.
                    row["财务对账号"] = Regex.Replace(row["商户订单号"].ToString().Trim(), "^T200P", "");
                }
                this.grdList.DataSource = dtCopy;

            }
            else if (dtExcel.Columns.Contains("交易状态"))//如果文件中包含有交易状态，那么只解析交易成功、等待对方确认收货和等待发货的数据，并增加对账号不同的列
            {
                DataTable dtCopy = dtExcel.Clone();
                // Keeps only trades that succeeded, await receipt confirmation or await shipping.
                // Other statuses never reach Importdt.
                DataRow[] drs = dtExcel.Select("交易状态 = '交易成功' or 交易状态 = '等待对方确认收货' or 交易状态 = '等待发货'");
                foreach (DataRow dr in drs)
                {
                    dtCopy.Rows.Add(dr.ItemArray);
                }
                dtCopy.Columns.Add("财务对账号");
                foreach (DataRow row in dtCopy.Rows)
                {
                    row["财务对账号"] = Regex.Replace(row["商户订单号"].ToString().Trim(), "^T200P", "");
                }
                this.grdList.DataSource = dtCopy;

            }
            else
            {
                // Other formats are shown in full, with no filtering and no 财务对账号 column.
                this.grdList.DataSource = dtExcel;
            }


            // strErr is "" at this point, and the preview button treats "" as success.
            return strErr;
        }

        /// <summary>
        /// 检查导入的Excel格式与选择的类型是否一致
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string CheckFormat(DataTable dt)
        {
            string strValue = "";
            // Headers must match exactly, including full-width parentheses. Extra columns are
            // allowed; only missing ones produce the message.
            if (this.ImportType == "支付宝")
            {
                if (!(dt.Columns.Contains("业务流水号") && dt.Columns.Contains("商户订单号") && dt.Columns.Contains("账务流水号") && dt.Columns.Contains("业务类型") && dt.Columns.Contains("交易渠道") && dt.Columns.Contains("收入金额（+元）") && dt.Columns.Contains("支出金额（-元）") && dt.Columns.Contains("账户余额（元）")
                    && dt.Columns.Contains("发生时间") && dt.Columns.Contains("对方账号") && dt.Columns.Contains("备注") && dt.Columns.Contains("商品名称")))
                {
                    strValue = "选择的文件中必须包含【业务流水号】【商户订单号】【账务流水号】【业务类型】【交易渠道】【收入金额】【支出金额】【账户余额】【发生时间】【对方账号】【备注】【商品名称】列！";
                }

            }
            else if (this.ImportType == "支付宝退款单")
            {
                if (!(dt.Columns.Contains("交易号") && dt.Columns.Contains("商户订单号") && dt.Columns.Contains("交易状态") && dt.Columns.Contains("交易来源地") && dt.Columns.Contains("金额（元）") && dt.Columns.Contains("成功退款（元）")
                    && dt.Columns.Contains("交易创建时间") && dt.Columns.Contains("交易对方") && dt.Columns.Contains("商品名称") && dt.Columns.Contains("备注") && dt.Columns.Contains("付款时间") && dt.Columns.Contains("最近修改时间")
                    && dt.Columns.Contains("类型") && dt.Columns.Contains("收/支") && dt.Columns.Contains("服务费（元）")))
                {
                    strValue = "选择的文件中必须包含【交易号】【商户订单号】【交易状态】【交易来源地】【金额】【成功退款】【交易创建时间】【交易对方】【商品名称】【备注】【付款时间】列！";
                }

            }
            else if (this.ImportType == "财付通")
            {
                if (!(dt.Columns.Contains("商家订单号") && dt.Columns.Contains("财付通订单号") && dt.Columns.Contains("交易对方") && dt.Columns.Contains("交易对方名称") && dt.Columns.Contains("收入") && dt.Columns.Contains("支出") && dt.Columns.Contains("账户金额") && dt.Columns.Contains("交易信息") && dt.Columns.Contains("交易时间")))
                {
                    strValue = "选择的文件中必须包含【商家订单号】【财付通订单号】【交易对方】【交易对方名称】【收入】【支出】【账户金额】【交易信息】【交易时间】列！";
                }
            }
            else
            {
                // Used for every other type string, including "" when nothing is selected.
                if (!(dt.Columns.Contains("商家订单号") && dt.Columns.Contains("付款凭证号") && dt.Columns.Contains("收入金额") && dt.Columns.Contains("收款日期") && dt.Columns.Contains("备注")))
                {
                    strValue = "选择的文件中必须包含【商家订单号】【付款凭证号】【收入金额】【收款日期】【备注】列！";
                }
            }

            return strValue;
        }

        private void liklblExample_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            //模板享文件的导出
            ExcelOperatingHelper exlHelp = new ExcelOperatingHelper();
            // Stays an empty table with no columns when FrmType is neither "分销商" nor "平台订单".
            // FrmType is never assigned in this class.
            DataTable dt = new DataTable();
            if (FrmType == "分销商")
            {
                // A window of type "分销商" always exports the five-column mydt1 template, whatever
                // the selected import type.
                dt = mydt1;
            }
            if (FrmType == "平台订单")
            {
                if (this.ImportType == "支付宝")
                {
                    dt = mydt2;
                }
                else if (this.ImportType == "支付宝退款单")
                {
                    dt = mydt22;
                }
                else if (this.ImportType == "财付通")
                {
                    dt = mydt3;
                }
                else
                {
                    dt = mydt1;
                }

            }
            // The success message appears only when the helper returns true. A false result shows
            // nothing here.
            if (exlHelp.ExportDataTableToExcel(dt))
            {
                MessageBox.Show("导出表格成功", "提示");
            }
        }


        /// <summary>
        /// 打开文件的窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Several files can be selected, but FileName returns only the first, so only one file
            // is ever previewed.
            openFileDialog.Multiselect = true;//是否可以选择多个文件
            // The first entry, .xls, is the default filter, which fits the .xls hint that
            // LoadExcelData returns when no path is set.
            openFileDialog.Filter = "EXCEL 2003-2007(*.xls)|*.xls|EXCEL 2010(*.xlsx)|*.xlsx|CSV文件(*.csv)|*.csv|所有文件(*.*)|*.*";//打开的文件格式

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the path is stored. The file is first read when preview is clicked, so it
                // can change in between.
                this.txtFilePath.Text = openFileDialog.FileName;
            }
        }
    }
}
