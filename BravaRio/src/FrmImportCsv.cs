/*
 * Loads a spreadsheet of payment records, checks its headers against the layout required by
 * FrmType and the chosen import type, sends it to the server for a preview, and then imports it
 * with the settings picked in the combo boxes. The flow is: btnOpen stores a path, the preview
 * button calls LoadExcelData to bind the sheet to grdList and then PreviewTable to send a copy to
 * the server, and btnImport imports whatever the grid then holds. The two flags are shared state
 * that gates the import on a finished, error-free preview. MenuListLoad fills every combo box from
 * one server DataSet by table position.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using BravaRio.Server.BLL;
using System;
using System.Data;
using System.Windows.Forms;

namespace BravaRio
{
  public partial class FrmImportCsv : XtraForm
  {
    /// <summary>
    /// Reset to false at the start of each PreviewTable and set true only when the server preview
    /// reports an error through Err.
    /// </summary>
    private bool isPreviewError = false;
    /// <summary>
    /// Set true whenever PreviewTable runs to its end, and nothing in the code shown sets it back
    /// to false; btnImport requires it to be true.
    /// </summary>
    private bool isPreview = false;
    /// <summary>
    /// Compared with the literals "货到付款" and "零售买家"; any other value gets no column check in
    /// LoadExcelData and no template in the link handler.
    /// </summary>
    public string FrmType;
    /// <summary>
    /// The four tables hold only column schemas and no rows; they are the downloadable templates:
    /// mydt4 for "货到付款", and for "零售买家" mydt2 ("支付宝"), mydt3 ("财富通") or mydt1 (any other import
    /// type).
    /// </summary>
    public DataTable mydt1;
    public DataTable mydt2;
    public DataTable mydt3;
    public DataTable mydt4;

    public FrmImportCsv()
    {
      this.InitializeComponent();
      // Runs before FrmType can be assigned, so the combo lists and default selections do not
      // depend on the form mode.
      this.MenuListLoad();
      this.mydt1 = new DataTable();
      this.mydt2 = new DataTable();
      this.mydt3 = new DataTable();
      this.mydt4 = new DataTable();
      this.mydt4.Columns.Add("快递单号", typeof (string));
      this.mydt4.Columns.Add("付款凭证号", typeof (string));
      this.mydt4.Columns.Add("收入金额", typeof (string));
      this.mydt4.Columns.Add("收款日期", typeof (DateTime));
      this.mydt4.Columns.Add("备注", typeof (string));
      this.mydt2.Columns.Add("业务流水号", typeof (string));
      this.mydt2.Columns.Add("商户订单号", typeof (string));
      this.mydt2.Columns.Add("账务流水号", typeof (string));
      this.mydt2.Columns.Add("业务类型", typeof (string));
      this.mydt2.Columns.Add("交易渠道", typeof (string));
      this.mydt2.Columns.Add("收入金额", typeof (string));
      this.mydt2.Columns.Add("支出金额", typeof (string));
      this.mydt2.Columns.Add("账户余额", typeof (string));
      this.mydt2.Columns.Add("发生时间", typeof (DateTime));
      this.mydt2.Columns.Add("对方账号", typeof (string));
      this.mydt2.Columns.Add("备注", typeof (string));
      this.mydt3.Columns.Add("商家订单号", typeof (string));
      this.mydt3.Columns.Add("财付通订单号", typeof (string));
      this.mydt3.Columns.Add("交易对方", typeof (string));
      this.mydt3.Columns.Add("交易对方名称", typeof (string));
      this.mydt3.Columns.Add("收入", typeof (string));
      this.mydt3.Columns.Add("支出", typeof (string));
      this.mydt3.Columns.Add("账户金额", typeof (string));
      this.mydt3.Columns.Add("交易信息", typeof (string));
      this.mydt3.Columns.Add("交易时间", typeof (string));
      this.mydt1.Columns.Add("商家订单号", typeof (string));
      this.mydt1.Columns.Add("付款凭证号", typeof (string));
      this.mydt1.Columns.Add("收入金额", typeof (string));
      this.mydt1.Columns.Add("收款日期", typeof (DateTime));
      this.mydt1.Columns.Add("备注", typeof (string));
    }

    /// <summary>
    /// Both control pairs start hidden in the designer and the constructor does not call this, so
    /// the caller must call it after setting FrmType; any value other than "货到付款" shows the
    /// import-type pair.
    /// </summary>
    public void ControlInitial()
    {
      if (this.FrmType == "货到付款")
      {
        this.cmbDelivery.Visible = true;
        this.lblDeliviry.Visible = true;
      }
      else
      {
        this.cmbImportType.Visible = true;
        this.lblImportType.Visible = true;
      }
    }

    /// <summary>
    /// Result tables map by index: 1 import type, 2 settlement, 3 warehouse, 4 courier, 5 shop, 6
    /// bank, and table 0 is not read. Each combo is bound only when its table exists, all
    /// displaying "objjc" and using "objname" as value. If Err is set, no combo is bound at all.
    /// </summary>
    public void MenuListLoad()
    {
      SystemShowServerBLL showServerBll = new SystemShowServerBLL();
      DataSet ds = showServerBll.SelectMenuImportCsv();
      if (!string.IsNullOrEmpty(showServerBll.Err))
      {
        MyHelper.ShowMessage("提示", showServerBll.Err, "提示");
      }
      else
      {
        if (ds.Tables.Count > 1)
        {
          this.cmbImportType.DataSource = ds.Tables[1];
          this.cmbImportType.DisplayMember = "objjc";
          this.cmbImportType.ValueMember = "objname";
        }
        if (ds.Tables.Count > 2)
        {
          this.cmbClearForm.DataSource = ds.Tables[2];
          this.cmbClearForm.DisplayMember = "objjc";
          this.cmbClearForm.ValueMember = "objname";
        }
        if (ds.Tables.Count > 3)
        {
          this.cmbStorage.DataSource = ds.Tables[3];
          this.cmbStorage.DisplayMember = "objjc";
          this.cmbStorage.ValueMember = "objname";
        }
        if (ds.Tables.Count > 4)
        {
          this.cmbDelivery.DataSource = ds.Tables[4];
          this.cmbDelivery.DisplayMember = "objjc";
          this.cmbDelivery.ValueMember = "objname";
        }
        if (ds.Tables.Count > 5)
        {
          this.cmbShopList.DataSource = ds.Tables[5];
          this.cmbShopList.DisplayMember = "objjc";
          this.cmbShopList.ValueMember = "objname";
        }
        if (ds.Tables.Count > 6)
        {
          this.cmbBank.DataSource = ds.Tables[6];
          this.cmbBank.DisplayMember = "objjc";
          this.cmbBank.ValueMember = "objname";
        }
        // Table 7 holds the default selections in its first row; with no such table or no rows,
        // the bound combos keep their first entries.
        if (ds.Tables.Count <= 7 || ds.Tables[7].Rows.Count <= 0)
          return;
        // Each default is applied only when its named column is present, and only after the
        // DataSource above, because SelectedValue needs the bound list to match against.
        if (ds.Tables[7].Columns.Contains("导入类型"))
          this.cmbImportType.SelectedValue = ds.Tables[7].Rows[0]["导入类型"].ToString();
        if (ds.Tables[7].Columns.Contains("结算方式"))
          this.cmbClearForm.SelectedValue = ds.Tables[7].Rows[0]["结算方式"].ToString();
        if (ds.Tables[7].Columns.Contains("库房"))
          this.cmbStorage.SelectedValue = ds.Tables[7].Rows[0]["库房"].ToString();
        if (ds.Tables[7].Columns.Contains("快递"))
          this.cmbDelivery.SelectedValue = ds.Tables[7].Rows[0]["快递"].ToString();
        if (ds.Tables[7].Columns.Contains("店铺"))
          this.cmbShopList.SelectedValue = ds.Tables[7].Rows[0]["店铺"].ToString();
        if (!ds.Tables[7].Columns.Contains("银行账户"))
          return;
        this.cmbBank.SelectedValue = ds.Tables[7].Rows[0]["银行账户"].ToString();
      }
    }

    private void liklblExample_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ExcelOperatingHelper excelOperatingHelper = new ExcelOperatingHelper();
      DataTable mydt = new DataTable();
      // For any FrmType other than the two checked, the exported table is the fresh empty one with
      // no columns.
      if (this.FrmType == "货到付款")
        mydt = this.mydt4;
      if (this.FrmType == "零售买家")
      {
        if (this.cmbImportType.SelectedValue.ToString() == "支付宝")
          mydt = this.mydt2;
        else if (this.cmbImportType.SelectedValue.ToString() == "财富通")
          mydt = this.mydt3;
        else
          mydt = this.mydt1;
      }
      // The success message appears only when the export helper returns true.
      if (!excelOperatingHelper.ExportDataTableToExcel(mydt))
        return;
      MessageBox.Show("导出表格成功", "提示");
    }

    /// <summary>
    /// Returns an empty string on success and an error text otherwise; grdList is rebound only on
    /// success, so a failed load leaves the previous grid contents in place. Column checks test
    /// only that each header name is present; extra columns are allowed.
    /// </summary>
    private string LoadExcelData()
    {
      if (this.txtFilePath.Text.Trim().Equals(""))
        return "请先选择导入的格式文件后再操作。\r\n(注：请导入.xls格式文件，即 Excel 93-2003 类型工作表)";
      string error = "";
      DataTable dataTable = new ExcelOperatingHelper().ReadExcelIntoDataTable(this.txtFilePath.Text, 0, true, ref error);
      if (!string.IsNullOrEmpty(error))
        return error;
      // In "货到付款" mode the import type is ignored and the five template headers of mydt4 are
      // required.
      if (this.FrmType == "货到付款" && (!dataTable.Columns.Contains("快递单号") || !dataTable.Columns.Contains("付款凭证号") || !dataTable.Columns.Contains("收入金额") || !dataTable.Columns.Contains("收款日期") || !dataTable.Columns.Contains("备注")))
        return "选择的文件中必须包含【快递单号】、【付款凭证号】、【收入金额】、【收款日期】、【备注】列！";
      if (this.FrmType == "零售买家")
      {
        if (this.cmbImportType.SelectedValue.ToString() == "支付宝")
        {
          if (!dataTable.Columns.Contains("业务流水号") || !dataTable.Columns.Contains("商户订单号") || !dataTable.Columns.Contains("账务流水号") || !dataTable.Columns.Contains("业务类型") || !dataTable.Columns.Contains("交易渠道") || !dataTable.Columns.Contains("收入金额") || !dataTable.Columns.Contains("支出金额") || !dataTable.Columns.Contains("账户余额") || !dataTable.Columns.Contains("发生时间") || !dataTable.Columns.Contains("对方账号") || !dataTable.Columns.Contains("备注"))
            return "选择的文件中必须包含【业务流水号】、【商户订单号】、【账务流水号】、【业务类型】、【交易渠道】、【收入金额（+元）】、【支出金额（-元）】、【账户余额（元）】、【发生时间】、【对方账号】、【备注】列！";
        }
        else if (this.cmbImportType.SelectedValue.ToString() == "财富通")
        {
          if (!dataTable.Columns.Contains("商家订单号") || !dataTable.Columns.Contains("财付通订单号") || !dataTable.Columns.Contains("交易对方") || !dataTable.Columns.Contains("交易对方名称") || !dataTable.Columns.Contains("收入") || !dataTable.Columns.Contains("支出") || !dataTable.Columns.Contains("账户金额") || !dataTable.Columns.Contains("交易信息") || !dataTable.Columns.Contains("交易时间"))
            return "选择的文件中必须包含【商家订单号】、【财付通订单号】、【交易对方】、【交易对方名称】、【收入】、【支出】、【账户金额】、【交易信息】、【交易时间】列！";
        }
        else if (!dataTable.Columns.Contains("商家订单号") || !dataTable.Columns.Contains("付款凭证号") || !dataTable.Columns.Contains("收入金额") || !dataTable.Columns.Contains("收款日期") || !dataTable.Columns.Contains("备注"))
          return "选择的文件中必须包含【商家订单号】、【付款凭证号】、【收入金额】、【收款日期】、【备注】列！";
      }
      // Reaching here means error is still empty, so the return value signals success.
      this.grdList.DataSource = dataTable;
      return error;
    }

    private void btnOpen_Click(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      // Several files can be chosen, but only FileName, the first selection, is kept.
      openFileDialog.Multiselect = true;
      openFileDialog.Filter = "EXCEL 2003-2007(*.xls)|*.xls|EXCEL 2010(*.xlsx)|*.xlsx|CSV文件(*.csv)|*.csv|所有文件(*.*)|*.*";
      if (openFileDialog.ShowDialog() != DialogResult.OK)
        return;
      this.txtFilePath.Text = openFileDialog.FileName;
    }

    private void btnImportandpreview_Click(object sender, EventArgs e)
    {
      if (this.txtFilePath.Text.Trim().Equals(""))
      {
        MyHelper.ShowMessage("请先选择要导入的文件再预览");
      }
      else
      {
        string str = this.LoadExcelData();
        // An empty result means the grid now holds the loaded sheet, which the server then
        // previews.
        if (string.IsNullOrEmpty(str))
        {
          this.PreviewTable();
          return;
        }
        MyHelper.ShowMessage("提示", str, "提示");
      }
    }

    /// <summary>
    /// Sends a copy of the grid table, wrapped in a new DataSet, to the server. Table 1, row 0,
    /// column 0 of the result is a message: empty means accepted, and then table 2, if present,
    /// replaces the grid contents. The button stays disabled during the call and is re-enabled on
    /// both the error and normal paths.
    /// </summary>
    private void PreviewTable()
    {
      this.btnImportandpreview.Enabled = false;
      this.isPreviewError = false;
      DataTable dataTable = this.grdList.DataSource as DataTable;
      // Read even in "货到付款" mode, where this combo is hidden but still holds its first or default
      // entry.
      string objjc = this.cmbImportType.SelectedValue.ToString();
      if (dataTable == null || dataTable.Rows.Count <= 0)
        MyHelper.ShowMessage("提示", "没有可预览的数据。", "提示");
      else {
        DataSet excelResultSet = new DataSet();
        excelResultSet.Tables.Add(dataTable.Copy());
        WFPUSER_T0802ServerBLL userT0802ServerBll = new WFPUSER_T0802ServerBLL();
        DataSet dataSet = userT0802ServerBll.ExcelPreview(excelResultSet, objjc, FrmType);
        if (!userT0802ServerBll.Err.Equals(""))
        {
          this.isPreviewError = true;
          MyHelper.ShowMessage("提示", userT0802ServerBll.Err, "提示");
          this.btnImportandpreview.Enabled = true;
          return;
        }
        if (dataSet != null && dataSet.Tables.Count > 1)
        {
          // Assumes table 1 has at least one row.
          if (string.IsNullOrEmpty(dataSet.Tables[1].Rows[0][0].ToString()))
          {
            if (dataSet.Tables.Count > 2)
            {
              // Clearing the source and repopulating first makes the view rebuild its columns from
              // the server's table instead of keeping the sheet's columns.
              this.grdList.DataSource = null;
              this.grdList.MainView.PopulateColumns();
              this.grdList.Refresh();
              this.grdList.DataSource = dataSet.Tables[2];
            }
          }
          else
          {
            MyHelper.ShowMessage("提示", dataSet.Tables[1].Rows[0][0].ToString(), "提示");
          }
        }
      }
      this.isPreview = true;
      this.btnImportandpreview.Enabled = true;
    }

    /// <summary>
    /// Imports the grid's current table, which after a preview is the server's table 2 rather than
    /// the sheet. Import goes ahead only if the table has rows, a non-blank first cell, and a
    /// completed error-free preview. All required combo values must also be non-empty.
    /// </summary>
    private void btnImport_Click(object sender, EventArgs e)
    {
      DataTable dataTable = this.grdList.DataSource as DataTable;
      // A blank first cell counts as no data, e.g. a sheet whose first row starts with an empty
      // cell is refused.
      if (dataTable == null || dataTable.Rows.Count == 0 || (dataTable.Columns.Count == 0 || dataTable.Rows[0][0].ToString().Trim().Equals("")))
      {
        MyHelper.ShowMessage("提示", "没有可导入的数据。", "提示");
      }
      else if (this.isPreview && !this.isPreviewError)
      {
        DataSet excelResultSet = new DataSet();
        excelResultSet.Tables.Add(dataTable.Copy());
        // An empty value marks the combo's "all" or empty entry; the checks below show only the
        // first missing setting found.
        string settlement = this.cmbClearForm.SelectedValue.ToString();
        string importType = this.cmbImportType.SelectedValue.ToString();
        string shop = this.cmbShopList.SelectedValue.ToString();
        string warehouse = this.cmbStorage.SelectedValue.ToString();
        string bank = this.cmbBank.SelectedValue.ToString();
        string courier = this.cmbDelivery.SelectedValue.ToString();
        if (settlement == "")
        {
          MyHelper.ShowMessage("提示", "结算方式为全部，无法进行导入操作！", "提示");
        }
        else if (shop == "")
        {
          MyHelper.ShowMessage("提示", "店铺为空，无法进行导入操作！", "提示");
        }
        else if (warehouse == "")
        {
          MyHelper.ShowMessage("提示", "仓库为空，无法进行导入操作！", "提示");
        }
        else if (bank == "")
        {
          MyHelper.ShowMessage("提示", "银行账户为空，无法进行导入操作！", "提示");
        }
        else if (importType == "" && this.FrmType == "零售买家")
        {
          MyHelper.ShowMessage("提示", "导入类型为空，无法进行导入操作！", "提示");
        }
        else if (courier == "" && this.FrmType == "货到付款")
        {
          MyHelper.ShowMessage("提示", "快递公司为空，无法进行导入操作！", "提示");
        }
        else
        {
          WFPUSER_T0802ServerBLL userT0802ServerBll = new WFPUSER_T0802ServerBLL();
          // The argument order is settlement, import type, warehouse, shop, bank, courier.
          // Warehouse comes before shop here, unlike the checks above.
          DataSet ful = userT0802ServerBll.ExcelImport(excelResultSet, settlement, importType, warehouse, shop, bank, courier, this.FrmType);
          if (!userT0802ServerBll.Err.Equals(""))
          {
            MyHelper.ShowMessage("提示", userT0802ServerBll.Err, "提示");
          }
          else if (ful != null && ful.Tables.Count > 1 && !string.IsNullOrEmpty(ful.Tables[1].Rows[0]["错误信息"].ToString()))
          {
            MyHelper.ShowMessage("提示", "导入失败:原因：" + ful.Tables[1].Rows[0]["错误信息"].ToString() + "。", "提示");
          }
          else if (ful.Tables.Count <= 2)
          {
            MyHelper.ShowMessage("提示", "  返回更新信息为空。", "提示");
          }
          else
          {
            // Table 2, row 0, column 0 holds the imported row count; the form closes only after
            // that count is shown.
            try
            {
              string str1 = ful.Tables[2].Rows[0][0].ToString();
              MyHelper.ShowMessage("提示", "成功导入：" + str1 + "条", "提示");
              this.Close();
            }
            catch (Exception ex)
            {
              MyHelper.ShowMessage("提示", "读取成功条数错误：" + ex.Message, "提示");
            }
          }
        }
      }
      else
      {
        // Reached when no preview has finished or the last preview returned a server error, e.g.
        // after a preview whose Err was non-empty.
        MyHelper.ShowMessage("提示", "导入失败。\r\n您还没有预览或者预览信息有错误。", "提示");
      }
    }
  }
}
