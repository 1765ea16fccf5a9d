using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VelraVia.Commons ;
using VelraVia.Server.BLL;


namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {
        #region 标签页切换时

        private void xtraTab_List_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Each order tab only reloads its detail once its own hit flag is set; until then a
            // page switch is ignored so no query runs on an unloaded list.
            if ( SelectedTabPage.TabType == TabPageType.APPROVAL)
            {
                if (!SelectedTabPage.IsApprovalHit)
                    return;
            }
            if (SelectedTabPage.TabType == TabPageType.APPROVALED)
            {
                if (!SelectedTabPage.IsApprovaledHit)
                    return;
            }
            if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
            {
                if (!SelectedTabPage.IsInterceptHit)
                    return;
            }
            if (SelectedTabPage.TabType == TabPageType.NON_Payment)
            {
                if (!SelectedTabPage.IsNONPaymentHit)
                    return;
            }

            // isCompeleted holds back detail loading until the list has finished loading.
            if (isCompeleted)
                SelectedPageChanged(xtraTab_List.SelectedTabPage.Text, false);
        }

        public void SelectedPageChanged(string tabPageName, bool isGotNew)
        {

            string orderId = string.Empty;
            string tableName = string.Empty;
            try
            {
                // When no row is focused or a column is absent, ToString throws and the catch
                // supplies a per-tab fallback table name; orderId then stays empty and is passed
                // on as is.
                orderId = gv_orderList.GetRowCellValue(gv_orderList.FocusedRowHandle, "订单编号").ToString();
                tableName = gv_orderList.GetRowCellValue(gv_orderList.FocusedRowHandle, "表名称").ToString();
            }
            catch 
            {
                // The fallback only covers the four order tabs; any other tab leaves tableName
                // empty.
                switch (SelectedTabPage.TabType)
                {
                    case TabPageType.APPROVAL:
                        tableName = "WFPUSER_T0625";
                        break;
                    case TabPageType.APPROVALED:
                        tableName = "WFPUSER_T0404";
                        break;
                    case TabPageType.INTERCEPT:
                        tableName = "WFPUSER_T0404";
                        break;
                    case TabPageType.NON_Payment:
                        tableName = "#表名称#";
                        break;
                    default:
                        break;
                }
            }

            // Each detail tab is matched by both its Chinese caption and an English name, so
            // either caption text selects the same inner tab and query.
            switch (tabPageName)
            {
                case "套装明细":
                case "SuitDetail":
                    SelectedTabPage.InnerTabType = InnerTabPageType.SuitDetail;
                    BindTabSource(gc_SuitDetail, gv_SuitDetail, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取套装明细, isGotNew);
                    break;

                case "参与的促销":
                case "Promotion":
                    SelectedTabPage.InnerTabType = InnerTabPageType.Promotion;
                    BindTabSource(gc_Promotion, gv_Promotion, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取参与的促销, isGotNew);
                    break;

                case "合并拆分历史":
                case "MergeHistory":
                    SelectedTabPage.InnerTabType = InnerTabPageType.MergeHistory;
                    BindTabSource(gc_MergeHistory, gv_MergeHistory, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取合并拆分历史, isGotNew);
                    break;

                case "线上原始订单":
                case "OnlineOriginal":
                    SelectedTabPage.InnerTabType = InnerTabPageType.OnlineOriginal;
                    BindTabSource(gc_OnlineOriginal, gv_OnlineOriginal, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取线上原始订单, isGotNew);
                    break;

                case "操作记录":
                case "OperateLog":
                    SelectedTabPage.InnerTabType = InnerTabPageType.OperateLog;
                    BindTabSource(gc_operationlog, gv_operationlog, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.操作记录, isGotNew);
                    break;

                case "日志":
                case "Log":
                    SelectedTabPage.InnerTabType = InnerTabPageType.Log;
                    BindTabSource(gc_Log, gv_Log, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取日志, isGotNew);
                    break;

                case "支付明细":
                case "PaymentDetail":
                    SelectedTabPage.InnerTabType = InnerTabPageType.PaymentDetail;
                    BindTabSource(gc_PaymentDetail, gv_PaymentDetail, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.支付明细, isGotNew);
                    break;

                case "产品库位":
                case "ProStroage":
                    SelectedTabPage.InnerTabType = InnerTabPageType.ProStroage;
                    BindTabSource(gc_ProStorage, gv_ProStorage, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.产品库位, isGotNew);
                    break;

                case "汇总":
                case "Summary":
                    SelectedTabPage.InnerTabType = InnerTabPageType.Summary;
                    BindTabSource(gc_Summary, gv_Summary, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.汇总, isGotNew);
                    break;

                case "发票信息":
                case "Invoice":
                    SelectedTabPage.InnerTabType = InnerTabPageType.Invoice;
                    BindTabSource(gc_Invoice, gv_Invoice, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.发票信息, isGotNew);
                    break;
                case "订单明细":
                case "OrderDetail":
                    SelectedTabPage.InnerTabType = InnerTabPageType.OrderDetail;
                    BindTabSource(gc_OrderDetail, gv_OrderDetail, orderId, tableName, SelectedTabPage.InnerTabType, Properties.Resources.获取订单明细, isGotNew);
                    break;
                default:
                    break;
            }

        }

        #endregion
        #region 订单列表事件

        private void gv_orderList_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                // Negative handles are group or new-item rows, which get no number. Rows are
                // numbered from 1, so handle 0 shows "1" and handle 9 shows "10".
                if (e.RowHandle >= 0)
                {

                    string s = (e.RowHandle + 1).ToString();

                    e.Info.DisplayText = s.Trim();
                }
            }
        }

        #region 设置行的显示效果

        private void SetOrderRowStyle()
        {
            DataTable dt = gc_orderList.DataSource as DataTable;
            // The column editors are built only once, tested through the warehouse column; later
            // calls skip straight to rebuilding the selection set.
            if (gv_orderList.Columns["仓库"].ColumnEdit == null)
            {

                // One shared single-line memo editor is reused by many text columns, so a change
                // to it affects all of them.
                RepositoryItemMemoEditExt re = new RepositoryItemMemoEditExt ();
                re.View = gv_orderList;
                re.LinesCount = 1;


                for (int i = 0; i < gv_orderList.Columns.Count; i++)
                {

                    GridColumn gc = gv_orderList.Columns[i];
                    switch (gc.FieldName)
                    {
                        case "选择":
                            gc.OptionsColumn.AllowEdit = false;
                            break;
                        case "提示":
                            gc.ColumnEdit = re;
                            break;
                        case "仓库":
                            gc.OptionsColumn.AllowEdit = true;
                            RepositoryItemLookUpEdit rlue_cangku = new RepositoryItemLookUpEdit();
                            rlue_cangku.DataSource = QueryControlDataSource.ApprovalSet.Tables[16];
                            rlue_cangku.ValueMember = "objname";
                            rlue_cangku.DisplayMember = "objjc";
                            rlue_cangku.ShowHeader = false;
                            rlue_cangku.Columns.Add(new LookUpColumnInfo("objjc"));
                            gc.ColumnEdit = rlue_cangku;
                            break;
                        case "快递公司":
                            gc.OptionsColumn.AllowEdit = true;
                            rlue_kuaidi = new RepositoryItemLookUpEdit();                          
                            // Courier rows with a blank short name are left out. Columns 1 and 2
                            // are copied by position into objname and objjc, so the order of
                            // columns in that table matters.
                            DataRow[] rs = QueryControlDataSource.ApprovalSet.Tables[11].Select("objjc<>''");
                            DataTable dtkuaidi = new DataTable();
                            dtkuaidi.Columns.AddRange(new DataColumn[]{
                                new DataColumn("objname",typeof(string)),
                                new DataColumn ("objjc",typeof(string))
                            });
                            for (int j = 0;j<rs.Length; j++)
                            {

                                DataRow dr = dtkuaidi.NewRow();
                                dr["objname"] = rs[j][1].ToString();
                                dr["objjc"] = rs[j][2].ToString();
                                dtkuaidi.Rows.Add(dr);
                            }
                            
                            rlue_kuaidi.DataSource = dtkuaidi;
                            rlue_kuaidi.ValueMember = "objname";
                            rlue_kuaidi.DisplayMember = "objjc";
                            rlue_kuaidi.ShowHeader = false;
                            rlue_kuaidi.Columns.Add(new LookUpColumnInfo("objjc"));
                            gc.ColumnEdit = rlue_kuaidi;
                            // Picking a courier saves the order straight away, with no separate
                            // confirm step.
                            rlue_kuaidi.EditValueChanged += new EventHandler(rlue_kuaidi_EditValueChanged);
                            break;
                        case "订单类型":
                            gc.OptionsColumn.AllowEdit = true;
                            RepositoryItemLookUpEdit re_ddlx = new RepositoryItemLookUpEdit();
                            re_ddlx.DataSource = QueryControlDataSource.ApprovalSet.Tables[7];
                            re_ddlx.ValueMember = "objname";
                            re_ddlx.DisplayMember = "objjc";
                            re_ddlx.ShowHeader = false;
                            re_ddlx.Columns.Add(new LookUpColumnInfo("objjc"));
                            gc.ColumnEdit = re_ddlx;
                            break;
                        case "支付方式":
                            gc.OptionsColumn.AllowEdit = true;
                            RepositoryItemLookUpEdit re_zffs = new RepositoryItemLookUpEdit();
                            re_zffs.DataSource = QueryControlDataSource.ApprovalSet.Tables[21];
                            re_zffs.ValueMember = "objname";
                            re_zffs.DisplayMember = "objjc";
                            re_zffs.ShowHeader = false;
                            re_zffs.Columns.Add(new LookUpColumnInfo("objjc"));
                            gc.ColumnEdit = re_zffs;
                            break;
                        case "导入标记":
                            gc.OptionsColumn.AllowEdit = true;
                            RepositoryItemLookUpEdit re_drbj = new RepositoryItemLookUpEdit();
                            re_drbj.DataSource = QueryControlDataSource.ApprovalSet.Tables[22];
                            re_drbj.ValueMember = "objname";
                            re_drbj.DisplayMember = "objjc";
                            re_drbj.ShowHeader = false;
                            re_drbj.Columns.Add(new LookUpColumnInfo("objjc"));
                            gc.ColumnEdit = re_drbj;
                            break;
                        case "快递单号":
                            gc.ColumnEdit = re;
                            gc.OptionsColumn.AllowEdit = true;
                            break;
                        case "快递链接":
                            RepositoryItemHyperLinkEdit linkUrl = new RepositoryItemHyperLinkEdit();
                            gc.ColumnEdit = linkUrl;
                            break;    
                        case "客服备注":
                        case "买家地址":
                        case "内部便签":
                        case "其他备注":
                            gc.ColumnEdit = re;
                            gc.OptionsColumn.AllowEdit = true;
                            break;
                        case "实收快递运费":
                        case "包邮类型":
                        case "订单渠道":
                        case "物流公司":                     
                        case "系统备注":
                        case "挂起类型":
                        case "挂起说明":
                        case "收货人":           
                        case "省":
                        case "市":
                        case "抵扣金额":
                        case "电话":                      
                        case "手机":
                        case "电子邮件":
                        case "订单净重":                       
                        case "应收快递费":
                        case "提交状态":
                        case "促销渠道":
                        case "首次支付金额":
                        case "快递代收金额":           
                        case "省区域代码":
                        case "市区域代码":
                        case "区县区域代码":
                            gc.ColumnEdit = re;
                            gc.OptionsColumn.AllowEdit = true;
                            break;
                        case "订货日期":
                        case "获取时间":
                        case "预计发货日期":
                        case "审单时间":
                        case "打印日期":
                        case "发货日期":
                        case "称重日期":
                        case "归档日期":
                        case "成交日期":
                        case "送货时间":
                        case "查询时间":
                        case "取消时间":
                        case "财审时间":
                        case "验货日期":
                            gc.DisplayFormat.FormatType = FormatType.DateTime;
                            gc.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                            gc.OptionsColumn.ReadOnly = true;
                            break;
                        case "是否挂起":
                        case "是否送货前通知":
                        case "是否打印发票":
                        case "是否货到付款":
                        case "已打印":
                        case "新客户":
                        case "是否经销单":
                        case "验货状态":
                            // Only the invoice column is changed here: its caption is shortened.
                            // The other flag columns keep their default editor.
                            if (gc.FieldName == "是否打印发票")
                            {
                                gv_orderList.Columns["是否打印发票"].Caption = "开发票";
                            }
                            break;
                        default:
                            gc.ColumnEdit = re;
                            break;
                    }
                }



            }
            // Every ticked row is put back into _SelectedOrders. The "选择" column must be a
            // non-null bool or the cast throws. Rows that are not ticked are not removed here.
            for (int i = 0; i < dt.Rows.Count; i++) {
                DataRow dr = dt.Rows[i];
                if((bool)dr["选择"])
                        _SelectedOrders[dr["订单编号"].ToString()] = dr["订单编号"].ToString();
            }
          
        }
        #endregion
        #region 快递公司下拉框事件
        private void rlue_kuaidi_EditValueChanged(object sender, EventArgs e)
        {
            biz.SaveOrder(gv_orderList, gc_orderList);
        }
        #endregion


        #region 选定行改变选中状态时

        private void gv_orderList_RowCellClick(object sender, RowCellClickEventArgs e)
        {

            GridView gv = sender as GridView;
            // A click outside a data row, such as a header or an empty area, does nothing.
            if (gv.FocusedRowHandle < 0)
                return;
            // isSecondChange is reset before the detail tabs are reloaded for the newly focused
            // row.
            isSecondChange = false;
            SelectedPageChanged(xtraTab_List.SelectedTabPage.Text, false);

            //买家留言
            string gv_orderList_买家留言 = gv.GetRowCellValue(gv.FocusedRowHandle, "买家留言").ToString ();
            memo_buyerLeaveMsg.EditValue = gv_orderList_买家留言;
            //内部便签
            string gv_orderList_内部便签 = gv.GetRowCellValue(gv.FocusedRowHandle, "内部便签").ToString ();
            //客服备注
            string gv_orderList_客服备注 = gv.GetRowCellValue(gv.FocusedRowHandle, "客服备注").ToString ();
            //其他备注
            string gv_orderList_其他备注 = gv.GetRowCellValue(gv.FocusedRowHandle, "其他备注").ToString ();
            // An empty note shows grey italic hint text giving the length limit, while real text
            // shows in black regular type. The limit is 400 characters for internal notes and 300
            // for the other two.
            if (!string.IsNullOrEmpty(gv_orderList_内部便签))
            {
                memo_innerMark.Text = gv_orderList_内部便签;
                memo_innerMark.ForeColor = Color.Black;
                memo_innerMark.Font = new Font("宋体", 9F, FontStyle.Regular);
            }
            else
            {
                memo_innerMark.Text = "最多允许输入400个字符";
                memo_innerMark.ForeColor = Color.Gray;
                memo_innerMark.Font = new Font("宋体", 9F, FontStyle.Italic);
            }
            if (!string.IsNullOrEmpty(gv_orderList_客服备注))
            {
                memo_customerService.Text = gv_orderList_客服备注;
                memo_customerService.ForeColor = Color.Black;
                memo_customerService.Font = new Font("宋体", 9F, FontStyle.Regular);
            }
            else
            {
                memo_customerService.Text = "最多允许输入300个字符";
                memo_customerService.ForeColor = Color.Gray;
                memo_customerService.Font = new Font("宋体", 9F, FontStyle.Italic);
            }
            if (!string.IsNullOrEmpty(gv_orderList_其他备注))
            {
                memo_otherMark.Text = gv_orderList_其他备注;
                memo_otherMark.ForeColor = Color.Black;
                memo_otherMark.Font = new Font("宋体", 9F, FontStyle.Regular);
            }
            else
            {
                memo_otherMark.Text = "最多允许输入300个字符";
                memo_otherMark.ForeColor = Color.Gray;
                memo_otherMark.Font = new Font("宋体", 9F, FontStyle.Italic);

            }

            isChange = false;
            DataTable _orderlist = gc_orderList.DataSource as DataTable;
            // The pane refresh above also runs when this is called with null; only a real click on
            // the "选择" cell flips the tick.
            if(e != null)
                if (e.Column.FieldName == "选择")
                {
                    isChange = true;
                    Dictionary<String, String> dic = new Dictionary<String, String>();
                    dic["type"] = "0";
                    dic["tabtype"] = SelectedTabPage.TabType.ToString ();
                    dic["订单编号"] = gv.GetRowCellValue(e.RowHandle, gv.Columns["订单编号"]).ToString();
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.AddRange(new DataColumn[] {
                        new DataColumn ("订单编号",typeof (string))
                    });
                    DataRow dr = dt.NewRow();
                    dr["订单编号"] = dic["订单编号"];
                    dt.Rows.Add(dr);
                    ds.Tables.Add(dt);
                    // The tick is flipped here instead of by the editor, because the column is not
                    // editable. The row is saved right after each flip, and _SelectedOrders is
                    // kept in step.
                    if ((bool)e.CellValue)
                    {

                        gv.SetRowCellValue(e.RowHandle, e.Column, false);
                        biz.SaveOrder(gv, gc_orderList);
                        string keyorder = string.Empty;
                        // keyorder stays empty if the order is no longer in the list, so Remove
                        // then does nothing.
                        for (int k = 0; k < _orderlist.Rows.Count; k++)
                        {
                            if (dic["订单编号"] == _orderlist.Rows[k]["订单编号"].ToString ())
                            {
                                keyorder = dic["订单编号"];
                                break;
                            }
                        }
                        _SelectedOrders.Remove(keyorder);
                    }
                    else
                    {
                        gv.SetRowCellValue(e.RowHandle, e.Column, true);
                        biz.SaveOrder(gv, gc_orderList);
                        _SelectedOrders[dic["订单编号"]] = dic["订单编号"];
                    }

                    // Select-all is set only when every data row is ticked. For example, 5 ticked
                    // out of 5 rows gives true, and 4 out of 5 gives false.
                    if (_SelectedOrders.Count == gv.DataRowCount)
                        BusinessResults.IsSelectAll = true;
                    else BusinessResults.IsSelectAll = false;

                }
        }

#if ORDER_CHECK_PROXY
        // Left out of the build (README): these two handlers are never subscribed, and the result codes they
        // switch on (RequestResult.ProxyResult/RequestType, VelraVia.Commons.Commons.*) belong to another version.
        private void SetCancelValue(ThreadServerBLL.RequestResult askResult)
        {
            // Invoke blocks the calling thread until the UI thread has run this.
            this.Invoke(new MethodInvoker(delegate
            {
                switch (askResult.ProxyResult)
                {
                    case VelraVia.Commons.Commons.ProxyResult.PROXY_SUCCEED:
                        switch (askResult.RequestType)
                        {
                            case VelraVia.Commons.Commons.RequestType.ORDER_CHECK_CANCEL:
                                break;
                        }
                        break;
                }
            }));
        }
#endif
        #endregion
#if ORDER_CHECK_PROXY
        private void SetSelectedValue(ThreadServerBLL.RequestResult askResult)
        {
            // BeginInvoke queues the restyle on the UI thread without waiting, since results
            // arrive from a worker thread.
            BeginInvoke(new MethodInvoker(delegate
            {
                switch (askResult.ProxyResult)
                {
                    case VelraVia.Commons.Commons.ProxyResult.PROXY_SUCCEED:
                        switch (askResult.RequestType)
                        {
                            case VelraVia.Commons.Commons.RequestType.ORDER_CHECK:
                                SetOrderRowStyle();
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }));
        }
#endif
        #endregion
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {

            if (e.SelectedControl != gc_orderList) return;

            ToolTipControlInfo info = null;

            GridView view = gc_orderList.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null) return;

            GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);

            if (hi.HitTest == GridHitTest.RowCell)
            {
              
               
                if (hi.Column.FieldName == "快递链接")
                {

                    // The tooltip key combines the hit type and the row handle, so each row gets
                    // its own tooltip and it refreshes when the pointer moves to another row.
                    object o = hi.HitTest.ToString() + hi.RowHandle.ToString();

                    StringBuilder sbExtend;
                    sbExtend = new StringBuilder();
                    string str;
                    foreach (GridColumn guan in view.Columns)
                    {
                        if (guan.FieldName == "快递链接")
                        {
                            // The tooltip text comes from the companion column "快递链接扩展", not from
                            // the link cell itself; if that column is missing, ToString throws.
                            str = view.GetRowCellValue(hi.RowHandle, "快递链接扩展").ToString();
                            sbExtend.Append(str);
                        }
                    
                    }


                    info = new ToolTipControlInfo(o, sbExtend.ToString());
                }

               

               
            }
           

            // Leaving e.Info unset shows no tooltip for any other cell.
            if (info != null)
            {
                e.Info = info;
            }
        }

        private void gv_OrderDetail_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {


                    string s = (e.RowHandle + 1).ToString();

                    e.Info.DisplayText = s.Trim();
                }
            }
        }
        #region 设置行的显示效果

        private void gv_OrderDetail_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Skipped while flag is set by the quantity check, so a failed edit is not repainted.
            if (flag)
                return;
            if (e.RowHandle >= 0)
            {
                try
                {
                    // GetRowCellValue returns null when the column is missing, and ToString then
                    // throws; the empty catch below turns any such row into one with no custom
                    // styling instead of stopping the paint.
                    string wfpcolor = gv_OrderDetail.GetRowCellValue(e.RowHandle, "wfpcolor").ToString();
                    string wfpproinfo = "";
                    string gv_OrderDetail_订单编号 = gv_OrderDetail.GetRowCellValue(e.RowHandle, "订单编号").ToString();
                    DataTable _orderlist = gc_orderList.DataSource as DataTable;


                    // Color.FromName gives an empty colour for an unknown or blank name rather
                    // than throwing, so a blank wfpcolor reaches the grey fallback below.
                    e.Appearance.BackColor = Color.FromName(wfpcolor);
                    switch (e.Column.FieldName)
                    {
                        case "订货数量":
                        case "条形码":
                        case "网店品名":
                        case "产品类型":
                        case "客服备注":
                        case "成交单价":
                            break;
                        default:
                            // Every column other than the six listed is made read-only while still
                            // allowing focus, so only those six, such as the ordered quantity, can
                            // be changed. AllowEdit true with ReadOnly true lets the cell be
                            // focused and copied but not changed.
                            e.Column.OptionsColumn.AllowEdit = true;
                            e.Column.OptionsColumn.ReadOnly = true;
                            if (string.IsNullOrEmpty(wfpcolor))
                            {
                                e.Appearance.BackColor = Color.FromArgb(211, 211, 211); //淡灰色 
                            }
                            break;
                    }
                }
                catch
                {

                }

            }
            
        }
        #endregion


        private void gv_OrderDetail_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.FocusedColumn == view.Columns["订货数量"])
            {
                // flag is shared with gv_OrderDetail_RowCellStyle: while it is true that handler
                // skips all styling, so the detail grid keeps its error look until a valid
                // quantity is entered.
                flag = false;
                string strRegex = "^([1-9]\\d*)$";
                Regex re = new Regex(strRegex);
                // The value must be 1 to 7 digits with no leading zero, so the accepted range is 1
                // to 9999999; zero, negatives, signs, decimals and blanks all fail. The length
                // check runs first so an over-long entry is rejected before the pattern is tried.
                string value = e.Value.ToString();
                if (value.Length > 7)
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    flag = true;
                }
                else if (!re.IsMatch(value))
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    flag = true;
                }
                else
                {
                    e.Valid = true;
                    flag = false;
                    gv_OrderDetail.ClearColumnErrors();
                }
            }


        }
    }
}
