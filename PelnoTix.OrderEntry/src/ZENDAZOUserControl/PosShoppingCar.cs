/*
 * Shows a point-of-sale cart in a DevExpress grid bound to an order model, modelt0404, whose T0408
 * collection holds the lines. Each action that changes the lines edits the model and then calls
 * RefreshShoppingCar. That method strips the 合计 summary row, recomputes line amounts, order totals
 * and fees, appends a fresh summary row and rebinds the grid from a DataTable. Toolbar clicks and
 * InVokeMyShortCut tags lead to the same private actions: parking the order (header insert, then
 * line insert), recalling one, deleting a line and cancelling, plus previewing, editing,
 * downloading or uploading the receipt template. The template is kept at 打印模板\pos.repx under the
 * startup folder and is fetched from the server when missing. Hotkey descriptions come from a
 * local XML file or the server and are listed as labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TALVENO.Helper;
using TALVENO.MODEL;
using PelnoTix.MODEL;
using PelnoTix.View;
using DevExpress.XtraReports.UserDesigner;
using System.IO;
using PelnoTix.Server.BLL;
using TALVENO.Localhost;
using TALVENO.Localhost.BLL;
using PelnoTix.Localhost.BLL;
using PelnoTix.Helper;
using wfp.Server;
using wfp.classlibrary;
using WFPUSER_T0408Model = PelnoTix.MODEL.WFPUSER_T0408Model;
using WFPUSER_T0404LocalhostBLL = PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL;
using WFPUSER_T0408LocalhostBLL = PelnoTix.Localhost.BLL.WFPUSER_T0408LocalhostBLL;

namespace PelnoTix.ZENDAZOUserControl
{
    /// <summary>
    /// Nothing edits grid rows directly. Changes go into modelt0404 first, and RefreshShoppingCar
    /// then rebuilds the grid's whole DataTable from that model.
    /// </summary>
    public class PosShoppingCar : UserControl
    {
        /// <summary>
        /// LoadKeySetting stores whatever DataSet it obtained here, even one with no 快捷键设置 table,
        /// and even null when the server call returns nothing. It is handed unchanged to
        /// PosShortCutSetting and to the ShortCutSetting getter.
        /// </summary>
        private DataSet _shortCutSetting = null;

        /// <summary>
        /// Public and replaced wholesale by the model constructor or by InitializeLoad. It starts
        /// as a new, empty model.
        /// </summary>
        public WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
                
        /// <summary>
        /// Leaves modelt0404 as the default model and neither checks for the template nor fills the
        /// grid. InitializeLoad is the path that supplies a model and binds the grid afterwards.
        /// </summary>
        public PosShoppingCar()
        {
            InitializeComponent();
        }

        public PosShoppingCar(WFPUSER_T0404Model _modelt0404)
        {
            InitializeComponent();
            // The template check runs before the model is assigned, so it does not depend on cart
            // contents.
            CheckModelData();
            modelt0404 = _modelt0404;
            RefreshShoppingCar();
        }

        /// <summary>
        /// Fetches the user template only when pos.repx is absent. The bool returned by
        /// DowndLoadModelData is dropped, so a failed download shows nothing here.
        /// </summary>
        private void CheckModelData()
        {
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";
            if (!File.Exists(filePath))
            {
                DowndLoadModelData();
            }
        }

        /// <summary>
        /// Swaps in a new order model and rebuilds the grid. Unlike the model constructor it does
        /// no template check, which Load repeats anyway.
        /// </summary>
        public void InitializeLoad(WFPUSER_T0404Model _modelt0404)
        {
            modelt0404 = _modelt0404;
            RefreshShoppingCar();
        }
        
        /// <summary>
        /// Load looks up grid columns by name and by position. A DataSource therefore has to be
        /// bound before the control loads, and both the model constructor and InitializeLoad do
        /// that through RefreshShoppingCar.
        /// </summary>
        private void PosShoppingCar_Load(object sender, EventArgs e)
        {
            // Hides the hotkey panel and the internal columns (discount, gift quantity, weighted
            // discount, anomaly flag, cost) that the model table still carries.
            this.splitContainer1.Panel2.Hide();
            this.gvShoppingCar.Columns["单品优惠"].Visible = false;
            this.gvShoppingCar.Columns["赠品数量"].Visible = false;
            this.gvShoppingCar.Columns["加权平均优惠"].Visible = false;
            this.gvShoppingCar.Columns["是否异常"].Visible = false;
            this.gvShoppingCar.Columns["成本价"].Visible = false;

            // Widens the second-to-last column, which depends on the column order produced by the
            // DataTable conversion.
            this.gvShoppingCar.Columns[this.gvShoppingCar.Columns.Count - 2].Width = 276;
            Chinese chn = new Chinese(); 
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";
            // This is the same existence test as CheckModelData. A control built with a model
            // downloads again here only if the first attempt left no file.
            if (!CheckFilesByPath(filePath))
            {
                DowndLoadModelData();
            }
            // The labels are built into Panel2 even though that panel was just hidden.
            LoadKeySetting();
        }

        /// <summary>
        /// The XML path is relative, so it resolves against the process's current directory, not
        /// against Application.StartupPath as the template path does.
        /// </summary>
        private void LoadKeySetting()
        {
            DataSet ds = new DataSet();
            // The local hotkey file takes priority. The server is asked only when that file is
            // absent.
            if (!File.Exists("../UserData/pos快捷键设置.xml"))
            {
                string err = "";
                // The err output is not checked. The null and table-count tests below are the only
                // guard on the result.
                ds = WFPWS_DataSource.WTSelectDataSet("WT_USR_T0906_12", "", out err);

                // The server result is used only when it has exactly two tables, the second
                // holding the hotkeys. The local file must hold exactly one.
                if (ds != null && ds.Tables.Count == 2)
                {
                    ds.Tables[1].TableName = "快捷键设置";
                }
            }
            else
            {
                // ReadXml infers tables from the file's structure. A file that yields more than
                // one table keeps its inferred names, fails the Contains test below and so shows
                // no labels.
                ds.ReadXml("../UserData/pos快捷键设置.xml");
                if (ds != null && ds.Tables.Count == 1)
                {
                    ds.Tables[0].TableName = "快捷键设置";
                }
            }
            _shortCutSetting = ds;

            if (ds != null && ds.Tables.Contains("快捷键设置"))
            {
                DataTable tb = new DataTable();
                tb = ds.Tables["快捷键设置"];
                // The panel is emptied first, so calling this again replaces the labels rather
                // than adding a second set.
                this.splitContainer1.Panel2.Controls.Clear();
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    Label lbl = new Label();
                    lbl.AutoSize = true;
                    // Labels are stacked 25 pixels apart starting at 16, one per hotkey row.
                    lbl.Location = new System.Drawing.Point(20, i * 25 + 16);
                    lbl.Name = "kjj_key" + i;
                    lbl.Size = new System.Drawing.Size(41, 12);
                    lbl.TabIndex = 3;
                    // Every row needs both a 热键 and a 功能说明 column. A missing column makes the
                    // DataRow indexer throw.
                    lbl.Text = tb.Rows[i]["热键"].ToString() +"："+ "   " + tb.Rows[i]["功能说明"].ToString();
                    this.splitContainer1.Panel2.Controls.Add(lbl);
                }
            }

        }
        
        /// <summary>
        /// 设置商品数量
        /// </summary>
        public int ProductNum
        {
            set
            {
                this._productNum = value;
            }
        }

        /// <summary>
        /// 热键
        /// </summary>
        public DataSet ShortCutSetting
        {
            // Returns the stored DataSet reference itself, so a caller that changes it changes the
            // control's copy too.
            get
            {
                return _shortCutSetting;
            }
        }

        #region =="购物车刷新"==
        /// <summary>
        /// 购物车刷新
        /// </summary>
        public void RefreshShoppingCar()
        {
            //从购物车中找到汇总数据并清除，并更新汇总数据
            if (modelt0404.T0408.Count > 0)
            {
                // The "合计" summary row must come out before any totals are summed, or its quantity
                // and amount would be counted twice. The loop breaks right after Remove because
                // changing the collection during foreach would fail on the next step.
                foreach (WFPUSER_T0408Model item in modelt0404.T0408)
                {
                    // The match is on the ToString form of TD0502, and only the first line whose
                    // text reads 合计 is removed.
                    if (item.TD0502 != null && item.TD0502.ToString() == "合计")
                    {
                        modelt0404.T0408.Remove(item);
                        break;
                    }
                }

                foreach (WFPUSER_T0408Model item4081 in modelt0404.T0408)
                {
                    // Line amount is quantity × (deal price − AM0100). For example, 3 × (20 − 2) =
                    // 54.
                    item4081.SumPrice = item4081.EI0734 * (item4081.AM0024 - item4081.AM0100);
                }

                // TI0110 and EM0945 are summed after the summary row has been removed, so they
                // cover real lines only.
                modelt0404.TI0110 = modelt0404.T0408.AllEI0734();

                modelt0404.EM0945 = modelt0404.T0408.AllEM0945();

                decimal am0030 = 0; //合计订单价尚未减优惠
                // The order subtotal also subtracts TM0037 per unit, so it can be lower than the
                // sum of SumPrice. For example, 3 × (20 − 2 − 1) = 51 against a SumPrice of 54.
                foreach (WFPUSER_T0408Model item in modelt0404.T0408)
                {
                    am0030 += (item.AM0024 - item.AM0100 - item.TM0037) * item.EI0734;
                }
                // AM0030 is written to the model before the fee lines below, which read
                // modelt0404.AM0030 rather than the local variable.
                modelt0404.AM0030 = am0030;

                //重新加载汇总数据

                WFPUSER_T0422LocalhostBLL serverMoney = new WFPUSER_T0422LocalhostBLL();
                WFPUSER_T0101LocalhostBLL server = new WFPUSER_T0101LocalhostBLL();
                WFPCODE_TD0510LocalhostBLL codeT0510 = new WFPCODE_TD0510LocalhostBLL();
                // The payment-method row supplies the fee rate TN0030 and the fixed fee EM0949
                // used below.
                WFPCODE_TD0510Model modelT0511 = codeT0510.SelectPayInfoOne(modelt0404.AD0510);
                // The freight amount comes from AD0005, ED1000 and AD0006 on the order and from
                // the AD0001 values of the lines. How it is worked out is left to
                // WFPUSER_T0422LocalhostBLL.
                decimal am0040 = serverMoney.CalculateCustomerFreight(modelt0404.AD0005, modelt0404.ED1000, modelt0404.AD0006, modelt0404.T0408.AllAD0001());
                // The text-message charge applies only when AB0008 is set; otherwise it is zero.
                decimal t0067 = modelt0404.AB0008 ? server.SelectSMSMoney() : 0;
                // Summed over the lines with the summary row already gone, and then written back
                // to the order as AM0008.
                decimal am0008 = modelt0404.T0408.AllAM0008();
                // Payment fee is a rate on everything else owed plus a fixed charge. For example,
                // goods 100 + freight 10 + AM0008 5 + SMS 0 = 115; with TN0030 = 0.01 and EM0949 =
                // 2, totalFee = 115 × 0.01 + 2 = 3.15.
                decimal totalFee = (modelt0404.AM0030 + am0040 + am0008 + t0067) * modelT0511.TN0030 + modelT0511.EM0949;
                // The amount due adds the fee on top of the same four parts. Continuing the
                // example, 115 + 3.15 = 118.15, and EM0934 is set to that same figure.
                modelt0404.AM0060 = modelt0404.AM0030 + am0040 + am0008 + t0067 + totalFee;
                modelt0404.EM0934 = modelt0404.AM0060;
                // The parts computed above are written back, so the model carries the same SMS,
                // AM0008 and fee figures that add up to AM0060.
                modelt0404.TM0034 = modelt0404.T0408.AllTM0034();
                modelt0404.AM0008 = am0008;
                modelt0404.TM0021 = am0040;
                modelt0404.EM0949 = totalFee;
                modelt0404.TM0067 = t0067;

                // The summary row is rebuilt from the fresh totals and put back, so the collection
                // holds it again after every refresh. Callers that edit lines strip it first.
                modelt0404.T0408.Add(AddSumRow(), 1);
            }
            // This runs on an empty cart too, so the grid is always rebound and the edit columns
            // are reset on every refresh.
            WFPUSER_T0408LocalhostBLL bllT0408 = new WFPUSER_T0408LocalhostBLL();

            // On an empty cart the totals block is skipped, and the grid is rebound to whatever
            // lines remain.
            gcShoppingCar.DataSource = bllT0408.PosWFPUSER_T0408CollectionToDataTable(modelt0404.T0408);
            // The editable flags are set per column, so this runs after each rebind.
            EnableEditColumn();
        }

        private void EnableEditColumn()
        {
            // Only the deal-price and quantity columns can be edited. They are tinted sky blue so
            // staff can see which cells take input.
            gvShoppingCar.OptionsSelection.EnableAppearanceFocusedRow = false;
            for (int i = 0; i < gvShoppingCar.Columns.Count; i++)
            {
                string fieldName = this.gvShoppingCar.Columns[i].FieldName;
                // The match is on FieldName, which comes from the column names of the bound
                // DataTable.
                if (fieldName == "成交价格" || fieldName == "订货数量")
                {
                    gvShoppingCar.Columns[i].OptionsColumn.AllowEdit = true;
                    gvShoppingCar.Columns[i].AppearanceCell.BackColor = Color.SkyBlue;
                }
                else
                {
                    gvShoppingCar.Columns[i].OptionsColumn.AllowEdit = false;
                    gvShoppingCar.Columns[i].AppearanceCell.BackColor = Color.White;
                }
            }

        }
        /// <summary>
        /// 增加串接
        /// </summary>
        /// <returns></returns>
        protected WFPUSER_T0408Model AddSumRow()
        {
            // Only TD0502, SumPrice and the quantity are filled. SumPrice takes AM0030, which also
            // subtracts TM0037, so it can differ from the sum of the lines' SumPrice. TC0013 is
            // null, so the summary row never matches the product-id loop in the cell-edit handler.
            WFPUSER_T0408Model model = new WFPUSER_T0408Model();
            model.TD0502 = "合计";
            model.SumPrice = modelt0404.AM0030;
            // Goes through the string form of TI0110, so the total quantity has to be a whole
            // number that fits an int.
            model.EI0734 = int.Parse(modelt0404.TI0110.ToString());
            model.TC0013 = null;
            return model;
        }
        #endregion
        #region==设置控件状态==
        /// <summary>
        /// 设置控件状态
        /// </summary>
        public void SetControlValue()
        {
        }
        #endregion

        #region==热键功能实现==
        /// <summary>
        /// The tag strings must match these Chinese function names exactly. An unknown or empty tag
        /// does nothing.
        /// </summary>
        public void InVokeMyShortCut(string _tag)
        {
            if (!string.IsNullOrEmpty(_tag))
            {
                // Each case calls the same private method that the matching toolbar button's
                // handler calls, so hotkeys and clicks share one path.
                switch (_tag)
                {
                    case "挂单":
                        HandlOrder();
                        break;
                    case "取单":
                        TakeOrder();
                        break;
                    case "删除行":
                        DeleteRow();
                        break;
                    case "补打小票":
                        PrintOrder();
                        break;
                    case "编辑模版":
                        EditModel();
                        break;
                    case "打印预览":
                        PreviewModel();
                        break;
                    case "整单撤销":
                        CancelBill();
                        break;
                    case "快捷键设置":
                        ShortCutSettingNew();
                        break;
                    case "下载模版":
                        DownLoad();
                        break;
                    case "上传模版":
                        UpLoad();
                        break;
                    default:
                        break;
                }
                
            }
        }
        #endregion
        #region=="挂单"==
        /// <summary>
        /// 挂单
        /// </summary>
        private void HandlOrder()
        {
            // After a refresh the count includes the summary row, but an emptied cart has none.
            // RefreshShoppingCar skips adding it when no lines remain.
            if (modelt0404.T0408.Count > 0)
            {
                modelt0404.EQ0722 = DateTime.Now;
                DateTime date = DateTime.Now;
                modelt0404.EQ0722 = date;

                // A parked order is stamped with confirmed, paid and shipped statuses, and every
                // date field gets the same timestamp.
                modelt0404.AD0545 = "已确认，已财务核对";
                modelt0404.TD0423 = "已付款";
                modelt0404.TD0424 = "已发货";
                modelt0404.TQ0010 = date;
                modelt0404.EQ0914 = date;
                modelt0404.AQ0007 = date;
                modelt0404.TQ0029 = date;
                modelt0404.AQ2520 = date;
                modelt0404.AQ2046 = date;
                modelt0404.AQ2523 = date;
                modelt0404.AQ2047 = date;
                modelt0404.AQ0001 = date;
                modelt0404.AQ0002 = date;
                modelt0404.EQ0147 = date;
                //计算订货数量 (the 合计 row that RefreshShoppingCar adds holds the total and is not counted)
                modelt0404.TI0110 = modelt0404.T0408.AllEI0734();
                foreach (WFPUSER_T0408Model item in modelt0404.T0408)
                    if (item.TD0502 == "合计") modelt0404.TI0110 -= item.EI0734;

                // Both business objects wrap the same modelt0404 instance. Lines are inserted only
                // after the header insert reports no error, which is an Err that is null or empty.
                WFPUSER_T0404LocalhostBLL t0404BLL = new WFPUSER_T0404LocalhostBLL(modelt0404);
                WFPUSER_T0408LocalhostBLL t0408BLL = new WFPUSER_T0408LocalhostBLL(modelt0404);
                t0404BLL.InsertT0404();
                if (t0404BLL.Err == null || t0404BLL.Err.Length == 0)
                {
                    t0408BLL.InsertT0408();
                    if (t0408BLL.Err == null || t0408BLL.Err.Length == 0)
                    {
                        // AC0018 is read after InsertT0404, which is where the order number is
                        // expected to come from.
                        MessageBox.Show("挂单成功。单号：" + modelt0404.AC0018, "提示");
                        // Lines are cleared and the model is reset through refresh(), then the
                        // grid is rebound. An empty cart takes the no-totals path.
                        modelt0404.T0408.Clear();
                        modelt0404.refresh();
                        this.RefreshShoppingCar();
                    }
                    else
                    {
                        // The trailing lblT0408 or lblT0404 in the two failure messages tells
                        // which insert failed.
                        MessageBox.Show("挂单失败或操作失误，请重新操作:lblT0408", "提示");
                    }
                }
                else
                {
                    MessageBox.Show("挂单失败或操作失误，请重新操作。lblT0404", "提示");
                }

            }
            else
            {
                MessageBox.Show("购物车为空，不允许挂单。", "提示");
            }
        }

       #endregion
        #region=="取单"==
        /// <summary>
        /// 获取订单
        /// </summary>
        private void TakeOrder()
        {
            // The recall dialog works on the same order model, so the cart is refreshed after it
            // closes to show what was loaded.
            PosGetOrder PosOrder = new PosGetOrder(modelt0404);
            // Modal, so the refresh below runs only after the dialog closes.
            PosOrder.ShowDialog();
            RefreshShoppingCar();
        }
        #endregion

        #region==删除行==
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteRow();
        }

        private void DeleteRow()
        {
            // RowCount includes the summary row, so any cart holding lines passes this test.
            if (gvShoppingCar.RowCount != 0)
            {
                // The summary row is taken off before the focused line is removed.
                // RefreshShoppingCar then recomputes the totals and adds a fresh summary row.
                ClearSumRow();
                // The summary row has no product detail id, so focusing it and deleting removes
                // nothing beyond the summary row itself.
                if (gvShoppingCar.GetFocusedRowCellValue("产品明细编号") != null)
                {
                    // The line is removed by its id string through the collection's own Remove
                    // overload, not by position.
                    modelt0404.T0408.Remove(gvShoppingCar.GetFocusedRowCellValue("产品明细编号").ToString());
                }                
                RefreshShoppingCar();
            }
            else
            {
                MessageBox.Show("购物车中没有商品。","提示");
            }

        }

        #endregion
        #region==补打小票==
        /// <summary>
        /// 补打小票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintMore_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PrintOrder();
        }

        private void PrintOrder()
        {
            // Opens the PrintOrder form maximized and modal. The cart model is not passed to it.
            PrintOrder printOrder = new PrintOrder();
            printOrder.WindowState = FormWindowState.Maximized;
            printOrder.ShowDialog();

        }

        #endregion

        #region=="编辑模版"==
        /// <summary>
        /// 编辑模版
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditModel();                  
        }

        private void EditModel()
        {
            DataSet dsModel = new DataSet();
            //获取数据源
            string err = "";
            // The argument string carries 订单编码 with an empty value. err is not checked, and
            // OpenXtraReport reacts to a null result with a network message.
            dsModel = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T0906_24", 1, "[##]'订单编码',''", WFPConfig.Login_Usr, out err);
            OpenXtraReport(dsModel);
        }

        /// <summary>
        /// 打开报表
        /// </summary>
        /// <param name="dsModel"></param>
        protected void OpenXtraReport(DataSet dsModel)
        {
            // The layout is loaded first, and the data source is attached only after it loads.
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";

            DevExpress.XtraReports.UI.XtraReport xr = new DevExpress.XtraReports.UI.XtraReport();
            try
            {
                if (File.Exists(filePath))
                {
                    xr.LoadLayout(filePath);
                }
                else
                {
                    MessageBox.Show("本地模版不存在，请下载模版后重新操作！", "提示");
                    return;
                }
                
            }
            catch (Exception ex)
            {
                // A layout that fails to load closes the designer path silently, with no message.
                return;
            }

            //在设置数据源之前先为dsModel修改表名
            if (dsModel != null)
            {
                //有两个表时就是只存在代表汇总表，正常应有3个表
                if (dsModel.Tables.Count == 3)
                {
                    // The first of three tables is dropped. The remaining two are renamed 订单明细信息
                    // and 订单信息, and the report's DataMember points at the detail table.
                    dsModel.Tables.RemoveAt(0);
                    dsModel.Tables[0].TableName = "订单明细信息";
                    dsModel.Tables[1].TableName = "订单信息";
                    dsModel.DataSetName = "小票数据";

                    xr.DataMember = dsModel.Tables[0].TableName;
                }
            }
            else
            {
                MessageBox.Show("网络异常，请重新操作。");
                return;
            }
            
            // A data set whose table count is not three reaches here unchanged and is bound with
            // its own table names and no DataMember.
            xr.DataSource = dsModel;
           
            XRDesignForm designForm = new XRDesignForm();
            xr.Name = "pos机小票";
            designForm.DesignMdiController.OpenReport(xr);     
            XRDesignPanel designPanel = designForm.DesignMdiController.ActiveDesignPanel;
            // Save is routed through SaveCommandHandler instead of the designer's default save.
            designPanel.AddCommandHandler(new SaveCommandHandler(designPanel));
                      
            // The designer is modal, so CloseReport below runs only after the user closes it.
            designForm.ShowDialog();
            // The report is closed once the modal designer returns.
            designPanel.CloseReport();
        }
        #endregion

        #region=="查单退货"==
        /// <summary>
        /// 查单退货
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
           // The toolbar button wired to this handler is set to BarItemVisibility.Never in
           // InitializeComponent.
           MessageBox.Show("业务暂不明确，该模块开发中.....");
        }

        #endregion

        #region ==上传模板实现==
        /// <summary>
        /// 上传模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpLoad();
        }

        /// <summary>
        /// Asks for confirmation before anything else, and checks that the local file exists only
        /// after OK. Cancel returns with no message.
        /// </summary>
        private void UpLoad()
        {
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";
            DialogResult result =MessageBox.Show("确定将本地模版文件覆盖服务器端文件?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                if(CheckFilesByPath(filePath))
                {
                    // UploadModelFile returns 成功 on success. Otherwise it returns the server's Err
                    // text or 读取文件失败, and that text is shown after the prefix.
                    string result1 = UploadModelFile(filePath);
                    if (result1 == "成功")
                    {
                        MessageBox.Show("上传模板成功");
                    }
                    else
                    {
                        MessageBox.Show("上传模板出错：" + result1);
                    }
                }
                else
                {
                    MessageBox.Show("本地模版不存在，请先下载模版。");
                }
                
            }
            else
            {
                return;
            }
        }
        #endregion
        #region==打印预览==
        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PreviewModel();
        }

        private void PreviewModel()
        {
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";
            DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();

            // Preview needs at least one cart line and the local template. A load or bind failure
            // reports a missing file whatever the real cause.
            if (modelt0404.T0408.Count > 0)
            {
                if (CheckFilesByPath(filePath))
                {
                try
                {
                    report.LoadLayout(filePath);
                    DataTable dtPrintCommonInfo = new DataTable("小票明细");
                    // The table from CommHelper.SetValuesPrintDetails replaces the 小票明细 table
                    // created on the line above. Its own TableName becomes the report's
                    // DataMember.
                    dtPrintCommonInfo = CommHelper.SetValuesPrintDetails(modelt0404);
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dtPrintCommonInfo);
                    report.DataMember = dtPrintCommonInfo.TableName;
                    report.DataSource = ds;  
                    //最好设置默认打印机，不然找不到需要的纸张会报错
                    report.PrinterName = GetDefaultPrinter();
                    report.ShowPrintStatusDialog = false;
                    report.PrintingSystem.ShowMarginsWarning = false;
                    report.ShowPreview();//显示预览
                }
                catch (Exception ex)
                {
                    MessageBox.Show("加载模板异常，请查看文件是否存在:" + filePath, "提示");
                    return;
                }
            }
            else
                {
                    MessageBox.Show("本地模版不存在，请重新下载。", "提示");
                }
            }
            else
            {
                MessageBox.Show("购物车为空，不能进行打印预览", "提示");
            }
            
        }

        private string GetDefaultPrinter()
        {
            // A new PrintDocument starts with the system default printer, which is then named on
            // the report explicitly.
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            return pd.PrinterSettings.PrinterName;
        }

        #endregion
        #region ==整单撤销实现==
        /// <summary>
        /// 整单撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelBill_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
           CancelBill();
        }

        private void CancelBill()
        {
            // Confirmation is asked only when there are lines. Cancel returns without changes.
            if (modelt0404.T0408.Count > 0)
            {
                DialogResult result = MessageBox.Show("是否确定整单撤销？", "整单撤销！", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                // Cancelling clears only the lines. The order header fields keep their values
                // until the next refresh recomputes them.
                if (result == DialogResult.OK)
                {
                    modelt0404.T0408.Clear();
                    RefreshShoppingCar();
                }
                else
                {
                    return;
                }
            }
            else
            {
                MessageBox.Show("购物车为空，不需整单撤销。","提示");
            }
        }
        #endregion
        #region=="快捷键设置"==
        /// <summary>
        /// 快捷键设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetKey_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShortCutSettingNew();
        }

        /// <summary>
        /// Hands over the stored hotkey DataSet, which may be null. The labels are not reloaded
        /// after the dialog closes.
        /// </summary>
        private void ShortCutSettingNew()
        {
            PosShortCutSetting SetShortCut = new PosShortCutSetting(_shortCutSetting);
            SetShortCut.StartPosition = FormStartPosition.CenterScreen;
            SetShortCut.ShowDialog();
        }
        #endregion

        #region=="设置数量"==
        /// <summary>
        /// Written only through the ProductNum setter; it defaults to 1.
        /// </summary>
        private int _productNum = 1;
        #endregion

        #region ==下载模板实现==

        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownloadModel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DownLoad();
        }

        /// <summary>
        /// Yes fetches the public template and sets flag to 1, No fetches the user template and
        /// leaves flag empty, and Cancel returns. flag only picks which success message is shown.
        /// </summary>
        private void DownLoad()
        {
            DataSet ds = new DataSet();
            DialogResult result = MessageBox.Show("是否下载【云商】公共模版？\r\n【是】是下载公共模版。\r\n【否】是下载用户模版。\r\n【取消】即退出。", "提示",MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            WFPUSER_T1818ServerBLL server = new WFPUSER_T1818ServerBLL();
            string flag = "";
            //是否公共模板
            if (result == DialogResult.Yes)
            {
                flag = "1";
                ds = server.DownLoadSystemModel(new DataSet());
            }
            if (result == DialogResult.No)
            {
                ds = server.DownLoadPosModel(new DataSet());
            }
            if (result == DialogResult.Cancel)
            {
                return;
            }

            // A null result or a table count other than two ends here with no message.
            if (ds != null)
            {
                if (ds.Tables.Count == 2)
                {
                    object R0000 = null;
                    // Assumes the second table has at least one row whose first cell is a byte
                    // array.
                    R0000 = ds.Tables[1].Rows[0][0];
                    //写入文件流
                    if (WriteStream((byte[])R0000))
                    {
                        if (flag == "1")
                        {
                            MessageBox.Show("下载【云商】公共模板成功！");
                        }
                        else
                        {
                            MessageBox.Show("下载【用户自定义】模板成功！");
                        }
                    }
                    else
                    {
                        MessageBox.Show("下载模板出错,请重新操作！");
                    }
                }

            }
        }
        /// <summary>
        /// 下载默认老客户模板
        /// </summary>
        /// <returns></returns>
        private bool DowndLoadModelData()
        {
            // Unlike DownLoad, this always fetches the user template, asks nothing and shows no
            // message. It also checks that a row exists and that the cell is a byte array before
            // writing, and returns false when any check fails.
            bool isExist = false;

            DataSet ds = new DataSet();
            WFPUSER_T1818ServerBLL server = new WFPUSER_T1818ServerBLL();
            ds = server.DownLoadPosModel(new DataSet());
            if (ds != null)
            {
                if (ds.Tables.Count == 2)
                {
                    object R0000 = null;
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        R0000 = ds.Tables[1].Rows[0][0];
                    }
                    if (R0000 is byte[])
                    {
                        isExist = WriteStream((byte[])R0000);
                    }
                }
            }

            return isExist;
        }

        /// <summary>
        /// 写入文件流
        /// </summary>
        /// <param name="btBinary"></param>
        protected bool WriteStream(byte[] btBinary)
        {
            // Both the public and the user template are written to the same pos.repx path, so each
            // download replaces the local file.
            bool isExist = false;
            string filePath = Application.StartupPath + @"\打印模板\pos.repx";

            if (!CheckFilesByPath(filePath))
            {
                //如果文件夹不存在则创建
                if (!Directory.Exists(Application.StartupPath + @"\打印模板"))
                {
                    Directory.CreateDirectory(Application.StartupPath + @"\打印模板");
                }

                // Creates the folder and an empty file when needed. The write below uses
                // FileMode.Create, which truncates any existing template before writing.
                FileStream FS = File.Create(filePath);
                FS.Close();
            }

            FileStream fsObj = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            // Reports success once the bytes are written, with no read-back check.
            if (fsObj.CanWrite)
            {
                fsObj.Write(btBinary, 0, btBinary.Length);
                isExist = true;
            }
            fsObj.Close();
            
            return isExist;
        }
        #endregion


        #region==检查文件是否存在==
        /// <summary>
        /// 检查文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool CheckFilesByPath(string filePath)
        {
            // Returns exactly what File.Exists returns for the path.
            bool isExist = false;
            if (File.Exists(filePath))
            {
                isExist = true;
            }
            return isExist;
        }
        #endregion

        /// <summary>
        /// Column names must match what UploadPosModel expects on the server side.
        /// </summary>
        private static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn("模板文件", Type.GetType("System.Byte[]"));
            dt.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn("模板编号", Type.GetType("System.String"));
            dt.Columns.Add(dc2);
            DataColumn dc3 = new DataColumn("模板名称", Type.GetType("System.String"));
            dt.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn("操作员", Type.GetType("System.String"));
            dt.Columns.Add(dc4);
            // UploadModelFile fills this column with the fixed value pos.
            DataColumn dc5 = new DataColumn("TC0366", Type.GetType("System.String"));
            dt.Columns.Add(dc5);
            return dt;
        }

        /// <summary>
        /// 上传报表文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string UploadModelFile(string filePath)
        {
            // The whole file is read into one array sized from the stream length. A file longer
            // than Int32.MaxValue bytes makes Convert.ToInt32 throw an OverflowException.
            string result = "成功";
            FileStream fsObj = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            if (fsObj.CanRead)
            {
                //读取文件与之文件长度
                int videoFileLength = Convert.ToInt32(fsObj.Length);
                //创建流存储byte数组对象
                byte[] barrydata = new byte[videoFileLength];
                //把文件内容写进流中去
                fsObj.Read(barrydata, 0, videoFileLength);
                DataTable dt = CreateDataTable();
                DataRow row = dt.NewRow();
                // Template id, name and TC0366 are fixed strings. Only the operator, taken from
                // ZendazoPublic.loginuser, and the file bytes change between calls.
                row["模板编号"] = "pos001";
                row["模板名称"] = "pos模板";
                row["操作员"] = ZendazoPublic.loginuser;
                row["TC0366"] = "pos";
                row["模板文件"] = barrydata;
                dt.Rows.Add(row);

                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                WFPUSER_T1818ServerBLL server = new WFPUSER_T1818ServerBLL();
                // Success is judged only by server.Err being null or empty after the call.
                server.UploadPosModel(ds);
                if (string.IsNullOrEmpty(server.Err))
                {
                    result = "成功";
                }
                else
                {
                    result = server.Err;
                }
            }
            else
            {
                result = "读取文件失败";
            }
            fsObj.Close();

            return result;
        }

        /// <summary>
        /// 清除串接
        /// </summary>
        protected void ClearSumRow()
        {
            // Removes whatever entry is last in T0408. DeleteRow calls this to take off the
            // summary row that RefreshShoppingCar appended. On an empty collection it does
            // nothing.
            if (modelt0404.T0408.Count > 0)
            {
                modelt0404.T0408.RemoveAt(modelt0404.T0408.Count - 1);
            }
        }

        private void gvShoppingCar_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Rows with no backing DataRow are skipped.
            if (this.gvShoppingCar.GetDataRow(e.RowHandle) != null)
            {
                // A row flagged "1" in the hidden 是否异常 column is painted red.
                if (this.gvShoppingCar.GetDataRow(e.RowHandle)["是否异常"].ToString() == "1")
                {
                    // The handler runs once per cell, so every cell of a flagged row is painted
                    // red, including the sky-blue edit columns.
                    e.Appearance.BackColor = Color.Red;
                }
            }
        }

        #region==成交价格改变重新计算总价格==
        /// <summary>
        /// 成交价格改变重新计算总价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvShoppingCar_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow dr = this.gvShoppingCar.GetDataRow(e.RowHandle);
            // All five columns must exist in the bound table. Otherwise a message naming three of
            // them is shown and the model is left unchanged.
            if (dr != null && dr.Table.Columns.Contains("小计") && dr.Table.Columns.Contains("成交价格") && dr.Table.Columns.Contains("订货数量") && dr.Table.Columns.Contains("品牌") && dr.Table.Columns.Contains("产品明细编号"))
            {
                // An edit made on the summary row is thrown away by simply refreshing from the
                // model.
                if (dr["品牌"] != null && dr["品牌"].ToString() == "合计")
                {
                    RefreshShoppingCar();
                }
                else
                {
                    double flg;
                    try
                    {
                        // The typed value is only checked for being numeric here. The stored
                        // values are re-read from the row below, and quantity must also parse as
                        // an int.
                        flg = double.Parse(e.Value.ToString());
                    }
                    catch (Exception Error)
                    {
                        MessageBox.Show("请输入数字！", "提示");
                        RefreshShoppingCar();
                        return;
                    }
                    // 产品合计 = 价格 * 数量

                    string productInfoId = dr["产品明细编号"].ToString();
                    // Lines are matched by product detail id. Every line carrying that id gets the
                    // new price and quantity.
                    foreach (WFPUSER_T0408Model item in modelt0404.T0408)
                    {
                        if (item.TC0013 == productInfoId)
                        {
                            //重置成交价格
                            item.AM0024 = decimal.Parse(dr["成交价格"].ToString());
                            try
                            {
                                // A quantity that is not an integer stops the edit, and the
                                // refresh restores the model's previous quantity in the grid.
                                item.EI0734 = int.Parse(dr["订货数量"].ToString());
                            }
                            catch (Exception Error)
                            {
                                MessageBox.Show("订货数量需为整数，请重新输入！", "提示");
                                RefreshShoppingCar();
                                return;
                            }
                            
                            
                        }
                    }

                    // The refresh recomputes every total from the edited model and rebuilds the
                    // grid, replacing the edited DataRow.
                    RefreshShoppingCar();
                }

            }
            else
            {
                MessageBox.Show("请确定购物车是否包含这几列：【小计】【成交价格】【订货数量】", "提示");
            }

        }
        #endregion

        #region ==参数设置==
        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnParameterSetting_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the parameter dialog modally. Nothing in the cart is refreshed when it closes.
            PosParameterSetting pos = new PosParameterSetting();
            pos.ShowDialog();
        }
        #endregion

        /// <summary>
        /// 清空购物车
        /// </summary>
        public void ClearShoppingCart()
        {
            
                // Unlike CancelBill, this asks no question and also resets the order model through
                // refresh().
                modelt0404.T0408.Clear();
                modelt0404.refresh();
                this.RefreshShoppingCar();
          
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.Views.Grid.GridView gvShoppingCar;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl lblProductNum;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtPayCash;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem btnDeleteRow;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnSetKey;
        private DevExpress.XtraBars.BarButtonItem btnCancelBill;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem btnDownloadModel;
        private DevExpress.XtraBars.BarButtonItem btnPrintMore;
        private DevExpress.XtraBars.BarButtonItem btnReturn;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraBars.BarButtonItem btnUpload;
        private DevExpress.XtraGrid.GridControl gcShoppingCar;
        private DevExpress.XtraEditors.PanelControl panelShoppingCar;
        /// <summary>
        /// Panel1 holds the grid panel. Panel2 receives the hotkey labels from LoadKeySetting; it
        /// is collapsed here in the designer and hidden again on Load.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraBars.BarButtonItem btnParameterSetting;

        /// <summary>
        /// InitializeComponent never assigns components, and barManager1 is created without a
        /// container, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the control's Load event, the grid's CustomDrawCell and CellValueChanged, and each
        /// toolbar button's click handler. The preview button also gets Ctrl+A. btnSetKey is
        /// registered with the bar manager but not linked into bar1, so it does not appear on the
        /// toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDeleteRow = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancelBill = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDownloadModel = new DevExpress.XtraBars.BarButtonItem();
            this.btnUpload = new DevExpress.XtraBars.BarButtonItem();
            this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintMore = new DevExpress.XtraBars.BarButtonItem();
            this.btnParameterSetting = new DevExpress.XtraBars.BarButtonItem();
            this.btnReturn = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetKey = new DevExpress.XtraBars.BarButtonItem();
            this.gcShoppingCar = new DevExpress.XtraGrid.GridControl();
            this.gvShoppingCar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.lblProductNum = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.txtPayCash = new DevExpress.XtraEditors.TextEdit();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelShoppingCar = new DevExpress.XtraEditors.PanelControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            DevExpress.XtraBars.Bar bar1 = new DevExpress.XtraBars.Bar();
            ((System.ComponentModel.ISupportInitialize)(this.gcShoppingCar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShoppingCar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayCash.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelShoppingCar)).BeginInit();
            this.panelShoppingCar.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeleteRow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCancelBill),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDownloadModel),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUpload),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintMore),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnParameterSetting),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReturn)});
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.OptionsBar.DrawSizeGrip = true;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Tag = "";
            bar1.Text = "Tools";
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.Caption = "删除行";
            this.btnDeleteRow.Id = 0;
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteRow_ItemClick);
            // 
            // btnCancelBill
            // 
            this.btnCancelBill.Caption = "整单撤销";
            this.btnCancelBill.Id = 2;
            this.btnCancelBill.Name = "btnCancelBill";
            this.btnCancelBill.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCancelBill_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "打印预览";
            this.barButtonItem2.Id = 3;
            this.barButtonItem2.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // btnDownloadModel
            // 
            this.btnDownloadModel.Caption = "下载模板";
            this.btnDownloadModel.Id = 4;
            this.btnDownloadModel.Name = "btnDownloadModel";
            this.btnDownloadModel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDownloadModel_ItemClick);
            // 
            // btnUpload
            // 
            this.btnUpload.Caption = "上传模板";
            this.btnUpload.Id = 10;
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpload_ItemClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Caption = "编辑模板";
            this.btnEdit.Id = 9;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEdit_ItemClick);
            // 
            // btnPrintMore
            // 
            this.btnPrintMore.Caption = "补打小票";
            this.btnPrintMore.Id = 7;
            this.btnPrintMore.Name = "btnPrintMore";
            this.btnPrintMore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintMore_ItemClick);
            // 
            // btnParameterSetting
            // 
            this.btnParameterSetting.Caption = "参数设置";
            this.btnParameterSetting.Id = 11;
            this.btnParameterSetting.Name = "btnParameterSetting";
            this.btnParameterSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnParameterSetting_ItemClick);
            // 
            // btnReturn
            // 
            this.btnReturn.Caption = "查单退货";
            this.btnReturn.Id = 8;
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnReturn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReturn_ItemClick);
            // 
            // btnSetKey
            // 
            this.btnSetKey.Caption = "快捷键设置";
            this.btnSetKey.Id = 1;
            this.btnSetKey.Name = "btnSetKey";
            this.btnSetKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSetKey_ItemClick);
            // 
            // gcShoppingCar
            // 
            this.gcShoppingCar.AllowDrop = true;
            this.gcShoppingCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcShoppingCar.Location = new System.Drawing.Point(2, 2);
            this.gcShoppingCar.MainView = this.gvShoppingCar;
            this.gcShoppingCar.Name = "gcShoppingCar";
            this.gcShoppingCar.Size = new System.Drawing.Size(849, 318);
            this.gcShoppingCar.TabIndex = 21;
            this.gcShoppingCar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvShoppingCar});
            // 
            // gvShoppingCar
            // 
            this.gvShoppingCar.GridControl = this.gcShoppingCar;
            this.gvShoppingCar.IndicatorWidth = 100;
            this.gvShoppingCar.Name = "gvShoppingCar";
            this.gvShoppingCar.OptionsView.ColumnAutoWidth = false;
            this.gvShoppingCar.OptionsView.ShowGroupedColumns = true;
            this.gvShoppingCar.OptionsView.ShowGroupPanel = false;
            this.gvShoppingCar.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvShoppingCar_CustomDrawCell);
            this.gvShoppingCar.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvShoppingCar_CellValueChanged);
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(4, 329);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(48, 14);
            this.labelControl12.TabIndex = 22;
            this.labelControl12.Text = "产品数量";
            this.labelControl12.Visible = false;
            // 
            // lblProductNum
            // 
            this.lblProductNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProductNum.Location = new System.Drawing.Point(59, 329);
            this.lblProductNum.Name = "lblProductNum";
            this.lblProductNum.Size = new System.Drawing.Size(70, 14);
            this.lblProductNum.TabIndex = 23;
            this.lblProductNum.Visible = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(228, 329);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(48, 14);
            this.labelControl13.TabIndex = 24;
            this.labelControl13.Text = "应收金额";
            this.labelControl13.Visible = false;
            // 
            // txtPayCash
            // 
            this.txtPayCash.Enabled = false;
            this.txtPayCash.Location = new System.Drawing.Point(282, 326);
            this.txtPayCash.Name = "txtPayCash";
            this.txtPayCash.Size = new System.Drawing.Size(100, 21);
            this.txtPayCash.TabIndex = 25;
            this.txtPayCash.Visible = false;
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(136, 329);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(12, 14);
            this.labelControl14.TabIndex = 26;
            this.labelControl14.Text = "件";
            this.labelControl14.Visible = false;
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(389, 329);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(12, 14);
            this.labelControl15.TabIndex = 27;
            this.labelControl15.Text = "元";
            this.labelControl15.Visible = false;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnDeleteRow,
            this.btnSetKey,
            this.btnCancelBill,
            this.barButtonItem2,
            this.btnDownloadModel,
            this.btnPrintMore,
            this.btnReturn,
            this.btnEdit,
            this.btnUpload,
            this.btnParameterSetting});
            this.barManager1.MaxItemId = 12;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(853, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 353);
            this.barDockControlBottom.Size = new System.Drawing.Size(853, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 322);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(853, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 322);
            // 
            // panelShoppingCar
            // 
            this.panelShoppingCar.Appearance.BackColor = System.Drawing.Color.LightCyan;
            this.panelShoppingCar.Appearance.Options.UseBackColor = true;
            this.panelShoppingCar.Controls.Add(this.gcShoppingCar);
            this.panelShoppingCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelShoppingCar.Location = new System.Drawing.Point(0, 0);
            this.panelShoppingCar.Name = "panelShoppingCar";
            this.panelShoppingCar.Size = new System.Drawing.Size(853, 322);
            this.panelShoppingCar.TabIndex = 32;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 31);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panelShoppingCar);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(853, 322);
            this.splitContainer1.SplitterDistance = 677;
            this.splitContainer1.TabIndex = 37;
            // 
            // PosShoppingCar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.labelControl15);
            this.Controls.Add(this.labelControl14);
            this.Controls.Add(this.txtPayCash);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.lblProductNum);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PosShoppingCar";
            this.Size = new System.Drawing.Size(853, 353);
            this.Load += new System.EventHandler(this.PosShoppingCar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcShoppingCar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShoppingCar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayCash.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelShoppingCar)).EndInit();
            this.panelShoppingCar.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
