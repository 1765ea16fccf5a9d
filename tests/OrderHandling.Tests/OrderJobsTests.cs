using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.UI;
using VelraVia;
using VelraVia.UserControls;
using wfp;
using Xunit;

namespace OrderHandling.Tests
{
    /// <summary>
    /// One test per job of 订单处理 (VelraVia), through wfp.exe's menu work, its button to the order window and the
    /// order control's own toolbar buttons and dialogs. The demo orders are VelraVia/sql/50_velravia_schema.sql,
    /// loaded again before each test.
    /// </summary>
    [Collection("Server")]
    public class OrderJobsTests : IDisposable
    {
        readonly ServerFixture m_Server;
        MDIForm m_Main;
        OrderHandlingForm m_Form;

        public OrderJobsTests(ServerFixture server)
        {
            m_Server = server;
            Ui.ResetOrders();
            // A new start of the program: no order's save answer is left from an earlier test.
            VelraVia.Commons.SelectedOrders.hashtable.Clear();
            m_Form = Ui.OpenOrderWindow(m_Server.Address, out m_Main);
        }

        public void Dispose()
        {
            if (m_Form != null && !m_Form.IsDisposed) m_Form.Close();
            if (m_Main != null && !m_Main.IsDisposed)
            {
                foreach (Form f in m_Main.MdiChildren) f.Dispose();
                m_Main.Dispose();
            }
            // The closed windows' drawing objects are finalized now, not while the next test draws (libgdiplus is not
            // safe for drawing on two threads at once).
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        OrderUserControl uc(string section = "APPROVAL") { return Ui.Control(m_Form, section); }
        GridView orders(string section = "APPROVAL") { return Ui.Orders(m_Form, section); }

        [Fact]
        public void Each_tab_lists_its_orders_with_the_lines_of_the_focused_one()
        {
            Assert.Equal(5, orders().DataRowCount);
            Assert.True(Ui.Listed(orders(), "VV2026001"));
            Assert.False(Ui.Listed(orders(), "VV2026006"));
            GridView lines = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_OrderDetail").MainView;
            Assert.True(Ui.Pump(() => lines.DataRowCount > 0));
            Ui.ShowTab(m_Form, "APPROVALED");
            Assert.Equal(3, orders("APPROVALED").DataRowCount);
            Ui.ShowTab(m_Form, "INTERCEPT");
            Assert.Equal(2, orders("INTERCEPT").DataRowCount);
            Ui.ShowTab(m_Form, "NON_Payment");
            Assert.Equal(3, orders("NON_Payment").DataRowCount);
        }

        [Fact]
        public void Search_uses_the_query_panel_conditions()
        {
            Ui.Find<DevExpress.XtraEditors.LookUpEdit>(m_Form, "lue_conditions1").EditValue = "收货人";
            Ui.Find<DevExpress.XtraEditors.TextEdit>(m_Form, "txt_key1").EditValue = "李明";
            Ui.Find<DevExpress.XtraEditors.LookUpEdit>(m_Form, "lue_paystate").EditValue = "已付款";
            Ui.Find<DevExpress.XtraEditors.SimpleButton>(m_Form, "simplebtn_search_APPROVAL").PerformClick();
            Assert.True(Ui.Pump(() => orders().DataRowCount == 3), "李明's three paid orders");
            Assert.False(Ui.Listed(orders(), "VV2026002"));
        }

        [Fact]
        public void Rights_show_the_granted_buttons_of_each_tab()
        {
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, Ui.Field<DevExpress.XtraBars.BarItem>(uc(), "确认barButtonItem").Visibility);
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, Ui.Field<DevExpress.XtraBars.BarItem>(uc(), "手动发货barButtonItem").Visibility);
            Ui.ShowTab(m_Form, "APPROVALED");
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, Ui.Field<DevExpress.XtraBars.BarItem>(uc("APPROVALED"), "手动发货barButtonItem").Visibility);
            // 开启财审允许反确认 is on: 反财审 is offered, 反确认 is not.
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, Ui.Field<DevExpress.XtraBars.BarItem>(uc("APPROVALED"), "反财审barButtonItem").Visibility);
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, Ui.Field<DevExpress.XtraBars.BarItem>(uc("APPROVALED"), "反确认barButtonItem").Visibility);
        }

        [Fact]
        public void Inner_tabs_show_the_focused_orders_records()
        {
            GridView list = orders();
            list.FocusedRowHandle = Ui.RowOf(list, "VV2026001");
            DevExpress.XtraTab.XtraTabControl inner = Ui.Find<DevExpress.XtraTab.XtraTabControl>(uc(), "xtraTab_List");
            inner.SelectedTabPage = inner.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().First(p => p.Text == "参与的促销");
            GridView promotions = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_Promotion").MainView;
            Assert.True(Ui.Pump(() => promotions.DataRowCount == 1 && (string)promotions.GetRowCellValue(0, "促销名称") == "满150减10"));
            inner.SelectedTabPage = inner.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().First(p => p.Text == "操作记录");
            GridView log = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_operationlog").MainView;
            Assert.True(Ui.Pump(() => log.DataRowCount == 1 && (string)log.GetRowCellValue(0, "操作类型") == "下载"));
        }

        [Fact]
        public void Product_pictures_from_the_server_leave_its_calls_free()
        {
            // The products' pictures are images uploaded to the server, which serves them at /uploadimage/.
            string images = System.IO.Path.Combine(m_Server.Files, "uploadimage");
            foreach (string product in new[] { "P1001", "P1002" })
            {
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                        g.Clear(product == "P1001" ? System.Drawing.Color.Red : System.Drawing.Color.Green);
                    b.Save(System.IO.Path.Combine(images, product + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            Ui.Exec("UPDATE demo000001.vv_product SET 图片 = CONCAT(@p0, 产品编号, '.png')", "http://" + m_Server.Address + "/uploadimage/");
            Ui.Find<DevExpress.XtraEditors.SimpleButton>(m_Form, "simplebtn_search_APPROVAL").PerformClick();
            GridView lines = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_OrderDetail").MainView;
            Assert.True(Ui.Pump(() =>
            {
                // 查询 lists the orders again and fetches their lines, now with the pictures.
                if (!Ui.Listed(orders(), "VV2026001")) return false;
                orders().FocusedRowHandle = Ui.RowOf(orders(), "VV2026001");
                return lines.DataRowCount == 2 && (string)lines.GetRowCellValue(1, "图片") != "";
            }));
            Ui.Field<DevExpress.XtraBars.BarEditItem>(uc(), "显示图片barEditItem").EditValue = true;
            DevExpress.XtraEditors.PictureEdit picture = Ui.Field<DevExpress.XtraEditors.PictureEdit>(uc(), "picture_img");
            // Three pictures one after another: the lines P1002 (green), P1001 (red), P1002 again.
            foreach (int line in new[] { 1, 0, 1 })
            {
                lines.FocusedRowHandle = line;
                int colour = (line == 0 ? System.Drawing.Color.Red : System.Drawing.Color.Green).ToArgb();
                Assert.True(Ui.Pump(() => picture.Image is System.Drawing.Bitmap && ((System.Drawing.Bitmap)picture.Image).GetPixel(0, 0).ToArgb() == colour),
                    "the picture of line " + line + " was not shown");
            }
            // A call to the server after the pictures.
            Ui.Tick(orders(), "VV2026002");
        }

        [Fact]
        public void Ticking_and_select_all_mark_the_orders_on_the_server()
        {
            Ui.Tick(orders(), "VV2026001");
            Assert.Equal("demo", Ui.Text("SELECT 选择人 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'"));
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Press(uc(), "全选barButtonItem");
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_order WHERE 选择 = 1 AND 表名称 = 'WFPUSER_T0625'")) == 5));
                Assert.True(Ui.Pump(() => dialogs.Saw("全选：操作选择5条")));
                Ui.Press(uc(), "全选barButtonItem");
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_order WHERE 选择 = 1")) == 0));
            }
        }

        [Fact]
        public void Confirm_makes_the_ticked_paid_orders_confirmed()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Press(uc(), "确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("请选择您要确认的订单")));
                // VV2026001 wants an invoice whose title is still empty: refused before anything is asked.
                Ui.Tick(orders(), "VV2026001");
                Ui.Press(uc(), "确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单编号为:VV2026001需开发票但发票抬头为空")), string.Join("\n", dialogs.Seen));
                Ui.Tick(orders(), "VV2026001");
                Ui.Tick(orders(), "VV2026002");
                Ui.Tick(orders(), "VV2026005");
                Ui.Press(uc(), "确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("确认成功2条,0条订单不满足条件")), string.Join("\n", dialogs.Seen));
                // VV2026002 has a buyer's message: the server asked first.
                Assert.True(dialogs.Saw("有买家留言"));
            }
            Assert.Equal("已确认", Ui.Text("SELECT 处理状态 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'"));
            Assert.Equal("未确认", Ui.Text("SELECT 处理状态 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'"));
            Assert.True(Ui.Pump(() => (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026005"), "处理状态") == "已确认"));
        }

        [Fact]
        public void Unconfirm_takes_back_the_orders_the_client_lets_through_and_refuses_a_paid_confirmed_one()
        {
            Ui.Exec("UPDATE demo000001.vv_order SET 处理状态 = '已确认' WHERE 订单编号 = 'VV2026003'");
            Ui.Find<DevExpress.XtraEditors.SimpleButton>(m_Form, "simplebtn_search_APPROVAL").PerformClick();
            Assert.True(Ui.Pump(() => (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026003"), "处理状态") == "已确认"));
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026004");
                Ui.Press(uc(), "反确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单编号为:VV2026004不符合条件")));
                Ui.Tick(orders(), "VV2026004");
                // The client's rule lets through a cash-on-delivery order and a paid one that is still 未确认.
                Ui.Tick(orders(), "VV2026003");
                Ui.Tick(orders(), "VV2026001");
                Ui.Press(uc(), "反确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("反确认成功2条,0条不满足条件")), string.Join("\n", dialogs.Seen));
                // Removing the two rows saved no stale row (a refused save would block the toolbar): 确认 still works.
                Ui.Tick(orders(), "VV2026002");
                Ui.Press(uc(), "确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("确认成功1条,0条订单不满足条件")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("未确认", Ui.Text("SELECT 处理状态 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026003'"));
            Assert.Equal(2, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_orderlog WHERE 操作类型 = '反确认'")));
        }

        static int count(string where)
        {
            return Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_order WHERE " + where));
        }

        /// <summary>Handles one dialog of the given type once; false for every other window.</summary>
        static Func<Form, bool> once(string type, Action<Form> act)
        {
            bool done = false;
            return f =>
            {
                if (f.GetType().Name != type) return false;
                if (!done)
                {
                    done = true;
                    // After the watcher's tick: message boxes the dialog shows are then answered too.
                    f.BeginInvoke((MethodInvoker)delegate { act(f); });
                }
                return true;
            };
        }

        [Fact]
        public void Auto_confirm_saves_its_rules_and_confirms_the_orders_they_take()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                dialogs.Handler = once("AutoConfirmForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.DateEdit>(f, "date_paytimestart").EditValue = DateTime.Now.AddDays(-10);
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lookUpEdit_store").EditValue = "CK01";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_Save").PerformClick();
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_Exec").PerformClick();
                    f.Close();
                });
                Ui.Press(uc(), "自动确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("自动确认完成，确认3条订单")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("保存成功!"));
            }
            Assert.Equal("CK01", Ui.Text("SELECT 仓库 FROM demo000001.vv_autoconfirm WHERE wfpuser = 'demo'"));
            Assert.Equal(3, count("处理状态 = '已确认' AND 订单编号 IN ('VV2026001', 'VV2026002', 'VV2026005')"));
            // VV2026003 is in warehouse CK02.
            Assert.Equal("未确认", Ui.Text("SELECT 处理状态 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026003'"));
            Assert.True(Ui.Pump(() => (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026002"), "处理状态") == "已确认"));
        }

        [Fact]
        public void Finance_check_moves_confirmed_orders_to_approved_and_back()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026004");
                Ui.Press(uc(), "财审确认barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("财审通过1条订单")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => !Ui.Listed(orders(), "VV2026004")));
                Assert.Equal("WFPUSER_T0404", Ui.Text("SELECT 表名称 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026004'"));

                Ui.ShowTab(m_Form, "APPROVALED");
                Assert.True(Ui.Listed(orders("APPROVALED"), "VV2026004"));
                Ui.Tick(orders("APPROVALED"), "VV2026004");
                Ui.Press(uc("APPROVALED"), "反财审barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("反财审成功1条订单")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => !Ui.Listed(orders("APPROVALED"), "VV2026004")));
            }
            Assert.Equal("WFPUSER_T0625", Ui.Text("SELECT 表名称 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026004'"));
        }

        [Fact]
        public void Merge_joins_the_ticked_orders_of_one_receiver_into_the_chosen_one()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                Ui.Tick(orders(), "VV2026002");
                Ui.Press(uc(), "合并barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("收货人或收货地址不同的订单不能合并")), string.Join("\n", dialogs.Seen));
                Ui.Tick(orders(), "VV2026002");
                Ui.Tick(orders(), "VV2026005");
                dialogs.Handler = once("MergeOrderForm", f =>
                {
                    GridView merge = Ui.Field<GridView>(f, "gv_mergeOrder");
                    int main = Enumerable.Range(0, merge.DataRowCount).First(i => (string)merge.GetRowCellValue(i, "订单编号") == "VV2026001");
                    Ui.Call(f, "gv_mergeOrder_RowClick", merge, Ui.RowClick(main));
                    Ui.Field<ToolStripButton>(f, "toolStripBtn_exec").PerformClick();
                });
                Ui.Press(uc(), "合并barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("手工合并成功")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => !Ui.Listed(orders(), "VV2026005")));
            }
            Assert.Equal(0, count("订单编号 = 'VV2026005'"));
            Assert.Equal(3, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026001'")));
            Assert.Equal(277m, Convert.ToDecimal(Ui.Scalar("SELECT 应收金额 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'")));
        }

        [Fact]
        public void Auto_merge_joins_unconfirmed_orders_of_one_buyer()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Press(uc(), "自动合并barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("自动合并完成，合并0条订单")), string.Join("\n", dialogs.Seen));
                Ui.Exec("UPDATE demo000001.vv_order SET 店铺名称 = '天猫旗舰店' WHERE 订单编号 = 'VV2026005'");
                Ui.Press(uc(), "自动合并barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("自动合并完成，合并1条订单")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => orders().DataRowCount == 4));
            }
            Assert.Equal(0, count("订单编号 = 'VV2026005'"));
            Assert.Equal("合并", Ui.Text("SELECT 操作类型 FROM demo000001.vv_mergehistory WHERE 订单编号 = 'VV2026001' AND 原订单编号 = 'VV2026005'"));
        }

        [Fact]
        public void Split_moves_the_chosen_lines_into_a_new_order()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                dialogs.Handler = once("SplitOrderForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_SplitByHand").PerformClick();
                    GridView split = Ui.Field<GridView>(f, "gv_orderSplit");
                    int jeans = Enumerable.Range(0, split.DataRowCount).First(i => (string)split.GetRowCellValue(i, "网店品名") == "牛仔裤");
                    Ui.Call(f, "gv_orderSplit_RowCellClick", split, Ui.CellClick(split, jeans, "选择"));
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_SplitByHand").PerformClick();
                });
                Ui.Press(uc(), "拆分barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("手动拆分成功:")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("手动拆分必须至少选择一条产品记录"));
                Assert.True(Ui.Pump(() => orders().DataRowCount == 6));
            }
            string created = Ui.Text("SELECT 订单编号 FROM demo000001.vv_mergehistory WHERE 原订单编号 = 'VV2026001' AND 操作类型 = '拆分'");
            Assert.Equal("P1002", Ui.Text("SELECT 产品编号 FROM demo000001.vv_orderdetail WHERE 订单编号 = @p0", created));
            Assert.Equal("P1001", Ui.Text("SELECT GROUP_CONCAT(产品编号) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026001'"));
        }

        [Fact]
        public void Cancel_uncancel_and_delete_work_on_the_ticked_orders()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                Ui.Press(uc(), "批量删除barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("只能删除已取消的订单")), string.Join("\n", dialogs.Seen));
                Assert.Equal(1, count("订单编号 = 'VV2026001'"));
                Ui.Tick(orders(), "VV2026002");
                Ui.Press(uc(), "取消barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单取消成功2条")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => !Ui.Listed(orders(), "VV2026001")));
                Assert.Equal(2, count("处理状态 = '已取消'"));

                Ui.Find<DevExpress.XtraEditors.LookUpEdit>(m_Form, "lue_handlestate").EditValue = "已取消";
                Ui.Find<DevExpress.XtraEditors.SimpleButton>(m_Form, "simplebtn_search_APPROVAL").PerformClick();
                Assert.True(Ui.Pump(() => orders().DataRowCount == 2));
                Ui.Tick(orders(), "VV2026002");
                Ui.Press(uc(), "反取消barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单反取消成功1条")), string.Join("\n", dialogs.Seen));
                Assert.Equal("未确认", Ui.Text("SELECT 处理状态 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'"));

                Ui.Tick(orders(), "VV2026001");
                Ui.Press(uc(), "批量删除barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("批量删除成功1条")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal(0, count("订单编号 = 'VV2026001'"));
            Assert.Equal(0, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026001'")));
        }

        [Fact]
        public void Hang_up_and_release_the_ticked_orders()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("HangUpOrderForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_hangupType").EditValue = "缺货";
                    Ui.Field<DevExpress.XtraEditors.MemoEdit>(f, "memo_mark").Text = "等补货";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_Confirm").PerformClick();
                });
                Ui.Press(uc(), "挂起barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单挂起成功")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => (bool)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026002"), "是否挂起")));
                Assert.Equal("缺货|等补货", Ui.Text("SELECT CONCAT(挂起类型, '|', 挂起说明) FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'"));

                // 挂起 keeps the order ticked (the list shows it so): 解挂 works on it at once.
                Ui.Press(uc(), "解挂barButtonIte");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单解挂成功")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal(0, count("是否挂起 = 1"));
        }

        [Fact]
        public void Payment_received_moves_an_unpaid_order_to_review()
        {
            Ui.ShowTab(m_Form, "NON_Payment");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders("NON_Payment"), "VV2026009");
                dialogs.Handler = once("ReceivedPaymentForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_realRecive").Text = "59元";
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_confirm").PerformClick();
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_realRecive").Text = "59.00";
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_confirm").PerformClick();
                });
                Ui.Press(uc("NON_Payment"), "到款barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单VV2026009到款操作成功")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("实收金额不可以为数字以外的字符"));
                Assert.True(Ui.Pump(() => !Ui.Listed(orders("NON_Payment"), "VV2026009")));
            }
            Assert.Equal("WFPUSER_T0625|已付款|59.00", Ui.Text("SELECT CONCAT(表名称, '|', 付款状态, '|', 实收金额) FROM demo000001.vv_order WHERE 订单编号 = 'VV2026009'"));
            Assert.Equal(1, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_payment WHERE 订单编号 = 'VV2026009'")));
        }

        [Fact]
        public void Batch_payment_and_cash_on_delivery_take_the_ticked_unpaid_orders()
        {
            Ui.ShowTab(m_Form, "NON_Payment");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders("NON_Payment"), "VV2026009");
                Ui.Tick(orders("NON_Payment"), "VV2026010");
                dialogs.Handler = once("ReceivedMorePayForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_payType").EditValue = "yhzz";
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_exec").PerformClick();
                });
                Ui.Press(uc("NON_Payment"), "批量到款barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("到款操作成功2条")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => orders("NON_Payment").DataRowCount == 1));

                Ui.Tick(orders("NON_Payment"), "VV2026011");
                dialogs.Handler = once("CashOnDeliveryForm", f => Ui.Field<ToolStripButton>(f, "toolStripbtn_exec").PerformClick());
                Ui.Press(uc("NON_Payment"), "货到付款到款barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("到款操作成功1条") && !dialogs.Saw("到款操作成功2条到款")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal(2, count("支付方式 = 'yhzz' AND 付款状态 = '已付款' AND 表名称 = 'WFPUSER_T0625'"));
            Assert.Equal("货到付款|1|hdfk", Ui.Text("SELECT CONCAT(付款状态, '|', 是否货到付款, '|', 支付方式) FROM demo000001.vv_order WHERE 订单编号 = 'VV2026011'"));
        }

        [Fact]
        public void Ship_by_hand_saves_the_waybill_and_ships_the_ticked_orders()
        {
            Ui.ShowTab(m_Form, "APPROVALED");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders("APPROVALED"), "VV2026006");
                Ui.Tick(orders("APPROVALED"), "VV2026007");
                dialogs.Handler = once("SendGoodsByHandForm", f =>
                {
                    GridView list = Ui.Field<GridView>(f, "gv_orders");
                    int row = Enumerable.Range(0, list.DataRowCount).First(i => (string)list.GetRowCellValue(i, "订单编号") == "VV2026007");
                    Assert.Equal("缺快递信息或已挂起", list.GetRowCellValue(row, "提示"));
                    Ui.Call(f, "gv_orders_RowClick", list, Ui.RowClick(row));
                    list.SetRowCellValue(row, "快递单号", "YT2026000007");
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_Save").PerformClick();
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_confirm").PerformClick();
                });
                Ui.Press(uc("APPROVALED"), "手动发货barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("发货成功2条")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("订单VV2026007发货信息保存成功"));
                Assert.True(Ui.Pump(() => (string)orders("APPROVALED").GetRowCellValue(Ui.RowOf(orders("APPROVALED"), "VV2026007"), "发货状态") == "已发货"));
            }
            Assert.Equal(2, count("发货状态 = '已发货'"));
            Assert.Equal("YT2026000007", Ui.Text("SELECT 快递单号 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026007'"));
        }

        [Fact]
        public void Cancel_shipping_and_batch_inspection_on_shipped_orders()
        {
            Ui.Exec("UPDATE demo000001.vv_order SET 发货状态 = '已发货', 发货日期 = NOW() WHERE 订单编号 IN ('VV2026006', 'VV2026008')");
            Ui.ShowTab(m_Form, "APPROVALED");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders("APPROVALED"), "VV2026006");
                Ui.Tick(orders("APPROVALED"), "VV2026008");
                Ui.Press(uc("APPROVALED"), "批量验货barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("成功验货2条")), string.Join("\n", dialogs.Seen));
                Assert.Equal(2, count("验货状态 = 1"));
                // 取消发货 takes the first ticked order only.
                Ui.Tick(orders("APPROVALED"), "VV2026006");
                Ui.Tick(orders("APPROVALED"), "VV2026008");
                Ui.Tick(orders("APPROVALED"), "VV2026007");
                Ui.Press(uc("APPROVALED"), "取消发货barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单VV2026007没有发货，不能取消发货")), string.Join("\n", dialogs.Seen));
                Ui.Tick(orders("APPROVALED"), "VV2026007");
                Ui.Tick(orders("APPROVALED"), "VV2026006");
                Ui.Press(uc("APPROVALED"), "取消发货barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单发货取消成功")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("未发货|0", Ui.Text("SELECT CONCAT(发货状态, '|', 验货状态) FROM demo000001.vv_order WHERE 订单编号 = 'VV2026006'"));
            Assert.Equal(1, count("验货状态 = 1"));
        }

        [Fact]
        public void Add_produce_adds_a_line_to_the_focused_order()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("AddProduceForm", f =>
                {
                    GridView pro = Ui.Field<GridView>(f, "gv_produces");
                    pro.FocusedRowHandle = Enumerable.Range(0, pro.DataRowCount).First(i => (string)pro.GetRowCellValue(i, "产品编号") == "P1004");
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_count").Text = "0";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_add").PerformClick();
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_count").Text = "2";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_add").PerformClick();
                    Assert.True(Ui.Field<GridView>(f, "gv_added").DataRowCount == 2);
                    f.Close();
                });
                Ui.Press(uc(), "加产品barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("增加产品成功：P1004×2")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("数据格式不正确!"));
            }
            Assert.Equal(377m, Convert.ToDecimal(Ui.Scalar("SELECT 应收金额 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'")));
        }

        [Fact]
        public void Batch_add_produce_adds_a_line_to_every_ticked_order()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("AddMoreProduceForm", f =>
                {
                    GridView pro = Ui.Field<GridView>(f, "gv_produces");
                    pro.FocusedRowHandle = Enumerable.Range(0, pro.DataRowCount).First(i => (string)pro.GetRowCellValue(i, "产品编号") == "P1004");
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_confirm").PerformClick();
                });
                Ui.Press(uc(), "批量加产品barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("批量加产品成功，共2条订单")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal(2, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_orderdetail WHERE 产品编号 = 'P1004' AND 订单编号 IN ('VV2026001', 'VV2026002')")));
        }

        [Fact]
        public void Change_produce_swaps_a_product_in_the_ticked_orders()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                dialogs.Handler = once("ChangeProduceForm", f =>
                {
                    GridView had = Ui.Field<GridView>(f, "gv_orderPro");
                    had.FocusedRowHandle = Enumerable.Range(0, had.DataRowCount).First(i => (string)had.GetRowCellValue(i, "产品编号") == "P1001");
                    GridView pro = Ui.Field<GridView>(f, "gv_produces");
                    pro.FocusedRowHandle = Enumerable.Range(0, pro.DataRowCount).First(i => (string)pro.GetRowCellValue(i, "产品编号") == "P1004");
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_addChange").PerformClick();
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_exec").PerformClick();
                });
                Ui.Press(uc(), "更换产品barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("更换产品成功1条明细")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("P1002,P1004", Ui.Text("SELECT GROUP_CONCAT(产品编号 ORDER BY 产品编号) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026001'"));
            Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.vv_changetmp")) == 0));
        }

        [Fact]
        public void Batch_edit_and_batch_courier_change_the_ticked_orders()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026001");
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("ModifyOrderForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_storage").EditValue = "CK02";
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_attribute").EditValue = "买家地址";
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_oldStr").Text = "市";
                    Ui.Field<DevExpress.XtraEditors.TextEdit>(f, "txt_newStr").Text = "城";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_confirm").PerformClick();
                });
                Ui.Press(uc(), "批量改barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("批量改执行完成，共影响2条订单")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => orders().DataRowCount == 5 && (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026002"), "仓库") == "CK02"));

                Ui.Tick(orders(), "VV2026003");
                dialogs.Handler = once("ModifyExpressForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_express").EditValue = "EMS";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_confirm").PerformClick();
                });
                Ui.Press(uc(), "批量改快递barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("批量改执行完成，共影响1条订单")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("CK02|上海城浦东新区世纪大道100号", Ui.Text("SELECT CONCAT(仓库, '|', 买家地址) FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'"));
            Assert.Equal("EMS", Ui.Text("SELECT 快递公司 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026003'"));
        }

        [Fact]
        public void Copy_makes_a_new_order_from_the_edited_lines()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("CopyOrderForm", f =>
                {
                    GridView pro = Ui.Field<GridView>(f, "gv_produces");
                    int cap = Enumerable.Range(0, pro.DataRowCount).First(i => (string)pro.GetRowCellValue(i, "产品编号") == "P1004");
                    pro.SetRowCellValue(cap, "CheckMarkSelection", true);
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_execAdd").PerformClick();
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_copy").PerformClick();
                    f.Close();
                });
                Ui.Press(uc(), "复制barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("添加成功1个物品")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => orders().DataRowCount == 6), string.Join("\n", dialogs.Seen));
            }
            string created = Ui.Text("SELECT 订单编号 FROM demo000001.vv_order WHERE 客服备注 = '复制自VV2026002'");
            Assert.Equal("P1003,P1004", Ui.Text("SELECT GROUP_CONCAT(产品编号 ORDER BY 产品编号) FROM demo000001.vv_orderdetail WHERE 订单编号 = @p0", created));
            Assert.True(Application.OpenForms.OfType<MessaageForm>().Any(m => Ui.AllText(m).Contains(created)));
        }

        // Ticks VV2026001 and gives it the inner mark 核对地址 through the 内部便签 dialog.
        void innerMarkVV2026001(DialogWatcher dialogs)
        {
            Ui.Tick(orders(), "VV2026001");
            dialogs.Handler = once("InnerMarkForm", f =>
            {
                Ui.Field<DevExpress.XtraEditors.MemoEdit>(f, "memo_myMark").Text = "核对地址";
                Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_confirm").PerformClick();
            });
            Ui.Press(uc(), "内部便签barButtonItem");
            Assert.True(Ui.Pump(() => dialogs.Saw("内部便签修改成功")), string.Join("\n", dialogs.Seen));
        }

        [Fact]
        public void Notes_are_saved_from_the_dialog_and_from_the_note_boxes()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                innerMarkVV2026001(dialogs);
                Assert.True(Ui.Pump(() => (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026001"), "内部便签") == "核对地址"));

                orders().FocusedRowHandle = Ui.RowOf(orders(), "VV2026002");
                Ui.Field<DevExpress.XtraEditors.MemoEdit>(uc(), "memo_customerService").Text = "周末送";
                Ui.Call(uc(), "memo_customerService_Leave", uc(), EventArgs.Empty);
                Assert.True(Ui.Pump(() => dialogs.Saw("客服备注修改成功")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("核对地址", Ui.Text("SELECT 内部便签 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'"));
            Assert.Equal("周末送", Ui.Text("SELECT 客服备注 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'"));
            Assert.Equal(2, Convert.ToInt32(Ui.Scalar("SELECT Version FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'")));
        }

        [Fact]
        public void Inner_mark_on_a_sorted_list_goes_to_the_ticked_order()
        {
            orders().Columns["订单编号"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                innerMarkVV2026001(dialogs);
            }
            Assert.Equal("核对地址", Ui.Text("SELECT 内部便签 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'"));
        }

        [Fact]
        public void Csv_fields_quoted_in_the_last_column_keep_their_commas()
        {
            string csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vv-" + Guid.NewGuid().ToString("N") + ".csv");
            System.IO.File.WriteAllText(csv, "订单编号,收货地址,买家留言\nTB9004,\"苏州市人民路4号\",\"要发票,谢谢\"\n");
            string err = null;
            System.Data.DataTable read = new VelraVia.Commons.ExcelHelper().ReadExcelIntoDataTable(csv, 0, true, ref err);
            System.IO.File.Delete(csv);
            Assert.Null(err);
            Assert.Equal("苏州市人民路4号", read.Rows[0]["收货地址"]);
            Assert.Equal("要发票,谢谢", read.Rows[0]["买家留言"]);
        }

        [Fact]
        public void Save_sends_the_edited_row_and_marks_a_wrong_mobile_number()
        {
            GridView list = orders();
            int row = Ui.RowOf(list, "VV2026002");
            list.FocusedRowHandle = row;
            list.SetRowCellValue(row, "收货人", "王芳芳");
            Ui.Press(uc(), "保存barButtonItem");
            Assert.True(Ui.Pump(() => Ui.Text("SELECT 收货人 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'") == "王芳芳"));

            list.SetRowCellValue(row, "手机", "1380000");
            Ui.Press(uc(), "保存barButtonItem");
            System.Data.DataTable table = (System.Data.DataTable)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_orderList").DataSource;
            System.Data.DataRow data = table.Select("订单编号 = 'VV2026002'")[0];
            Assert.True(Ui.Pump(() => data.GetColumnError("手机").Contains("手机号码格式不正确")));
            Assert.Equal("13800000002", Ui.Text("SELECT 手机 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026002'"));
        }

        GridView lines() { return (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_OrderDetail").MainView; }

        void focus(string order)
        {
            orders().FocusedRowHandle = Ui.RowOf(orders(), order);
            Assert.True(Ui.Pump(() => lines().DataRowCount > 0 && (string)lines().GetRowCellValue(0, "订单编号") == order), order + "'s lines");
        }

        [Fact]
        public void Suit_detail_takes_a_part_out_of_a_suit_line()
        {
            focus("VV2026005");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                dialogs.Handler = once("SuitDetailForm", f =>
                {
                    GridView parts = Ui.Field<GridView>(f, "gridView_suit");
                    parts.FocusedRowHandle = Enumerable.Range(0, parts.DataRowCount).First(i => (string)parts.GetRowCellValue(i, "套装产品明细编号") == "P1004");
                    Ui.Field<ToolStripButton>(f, "删除套装明细toolStripButton").PerformClick();
                });
                Ui.Press(uc(), "套装明细barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("拆分成功")), string.Join("\n", dialogs.Seen));
                Assert.True(Ui.Pump(() => lines().DataRowCount == 2));
            }
            Assert.Equal("P1004,P2001", Ui.Text("SELECT GROUP_CONCAT(产品编号 ORDER BY 产品编号) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026005'"));
            Assert.Equal("P1001", Ui.Text("SELECT GROUP_CONCAT(s.套装产品明细编号) FROM demo000001.vv_suitdetail s JOIN demo000001.vv_orderdetail d ON d.objid = s.明细objid WHERE d.订单编号 = 'VV2026005'"));
        }

        [Fact]
        public void Order_lines_are_edited_deleted_and_all_shown_from_the_detail_toolbar()
        {
            focus("VV2026001");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                int jeans = Enumerable.Range(0, lines().DataRowCount).First(i => (string)lines().GetRowCellValue(i, "网店品名") == "牛仔裤");
                lines().FocusedRowHandle = jeans;
                lines().SetRowCellValue(jeans, "条形码", "0000");
                Ui.Press(uc(), "订单明细保存barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("条形码0000不存在")), string.Join("\n", dialogs.Seen));
                lines().SetRowCellValue(jeans, "条形码", "6900000000028");
                lines().SetRowCellValue(jeans, "订货数量", 3);
                Ui.Press(uc(), "订单明细保存barButtonItem");
                Assert.True(Ui.Pump(() => Convert.ToDecimal(Ui.Scalar("SELECT 应收金额 FROM demo000001.vv_order WHERE 订单编号 = 'VV2026001'")) == 446m));

                int tee = Enumerable.Range(0, lines().DataRowCount).First(i => (string)lines().GetRowCellValue(i, "网店品名") == "纯棉T恤");
                lines().FocusedRowHandle = tee;
                Ui.Press(uc(), "订单明细删除barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("删除成功")), string.Join("\n", dialogs.Seen));
                Assert.Equal(1, lines().DataRowCount);
                Ui.Press(uc(), "订单明细删除barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("只含有一条订单明细，不允许删除")));
            }
            Assert.Equal("P1002×3", Ui.Text("SELECT GROUP_CONCAT(CONCAT(产品编号, '×', 订货数量)) FROM demo000001.vv_orderdetail WHERE 订单编号 = 'VV2026001'"));
            Ui.Press(uc(), "全部订单明细barButtonItem");
            Assert.True(Ui.Pump(() => lines().DataRowCount == 5));
            Ui.Press(uc(), "订单明细刷新barButtonItem");
            Assert.True(Ui.Pump(() => lines().DataRowCount == 1));
        }

        [Fact]
        public void All_log_lists_everything_done_to_the_focused_order()
        {
            Ui.Exec("INSERT INTO demo000001.vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间) VALUES ('VV2026002', '修改', '改地址', 'demo', NOW())");
            focus("VV2026002");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                int shown = -1;
                dialogs.Handler = once("AllLogForm", f =>
                {
                    shown = Ui.Field<GridView>(f, "gridView_alllog").DataRowCount;
                    f.Close();
                });
                Ui.Press(uc(), "查看全部日志barButtonItem");
                Assert.True(Ui.Pump(() => shown == 2));
            }
        }

        [Fact]
        public void Invoice_is_saved_on_its_tab_and_marked_for_the_ticked_orders()
        {
            focus("VV2026001");
            Ui.Press(uc(), "发票barButtonItem");
            GridView invoices = (GridView)Ui.Find<DevExpress.XtraGrid.GridControl>(uc(), "gc_Invoice").MainView;
            Assert.True(Ui.Pump(() => invoices.DataRowCount == 1));
            // Shaded as the focused order (no colour), not as the list's first row VV2026004 (LightGreen).
            Assert.True(Ui.Pump(() => invoices.Columns["发票抬头"].AppearanceCell.BackColor == System.Drawing.Color.FromArgb(211, 211, 211)));
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                invoices.FocusedRowHandle = 0;
                invoices.SetRowCellValue(0, "发票抬头", "上海某某贸易有限公司");
                Ui.Press(uc(), "Invoice_Save");
                Assert.True(Ui.Pump(() => dialogs.Saw("发票信息保存成功")), string.Join("\n", dialogs.Seen));

                Ui.ShowTab(m_Form, "NON_Payment");
                Ui.Tick(orders("NON_Payment"), "VV2026009");
                Ui.Press(uc("NON_Payment"), "开票标记barButtonItem32");
                Assert.True(Ui.Pump(() => dialogs.Saw("开票标记成功1条")), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("上海某某贸易有限公司", Ui.Text("SELECT 发票抬头 FROM demo000001.vv_invoice WHERE 订单编号 = 'VV2026001'"));
            Assert.Equal("59.00", Ui.Text("SELECT 开票金额 FROM demo000001.vv_invoice WHERE 订单编号 = 'VV2026009'"));
        }

        [Fact]
        public void Colour_rules_are_added_and_colour_the_whole_list_after_a_hang_up()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                // 挂起 reloads its order alone (是否临时表 = 1 with the order uploaded); closing 颜色 reloads the whole list.
                Ui.Tick(orders(), "VV2026002");
                dialogs.Handler = once("HangUpOrderForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_hangupType").EditValue = "缺货";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_Confirm").PerformClick();
                });
                Ui.Press(uc(), "挂起barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("订单挂起成功")), string.Join("\n", dialogs.Seen));
                dialogs.Handler = once("ColorForm", f =>
                {
                    Ui.Field<ToolStripButton>(f, "toolStrip_add").PerformClick();
                    GridView rules = Ui.Field<GridView>(f, "gv_color");
                    int row = rules.DataRowCount - 1;
                    rules.FocusedRowHandle = row;
                    rules.SetRowCellValue(row, "付款状态", "货到付款");
                    rules.SetRowCellValue(row, "异常类型优先级", 20);
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_save").PerformClick();
                    rules.SetRowCellValue(row, "objexplain", "LightBlue");
                    rules.SetRowCellValue(row, "颜色", "浅蓝");
                    Ui.Field<ToolStripButton>(f, "toolStripbtn_save").PerformClick();
                    f.Close();
                });
                Ui.Press(uc(), "颜色barButtonItem");
                Assert.True(Ui.Pump(() => dialogs.Saw("保存成功")), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("请选择颜色"));
                Assert.True(Ui.Pump(() => orders().DataRowCount == 5
                    && (string)orders().GetRowCellValue(Ui.RowOf(orders(), "VV2026003"), "wfpcolor") == "LightBlue"), string.Join("\n", dialogs.Seen));
            }
            Assert.Equal("LightBlue", Ui.Text("SELECT 颜色 FROM demo000001.vv_color WHERE 付款状态 = '货到付款'"));
        }

        [Fact]
        public void Csv_import_previews_and_creates_the_orders_of_a_taobao_export()
        {
            string dir = System.IO.Path.Combine(Ui.RepoRoot(), "tests", "OrderHandling.Tests", "data");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                int previewed = -1;
                dialogs.Handler = once("ImportCSVForm", f =>
                {
                    Ui.Field<DevExpress.XtraEditors.CheckEdit>(f, "check_taobao").Checked = true;
                    Ui.Field<DevExpress.XtraEditors.ButtonEdit>(f, "btn_orderFilePath").Text = System.IO.Path.Combine(dir, "taobao_orders.csv");
                    Ui.Field<DevExpress.XtraEditors.ButtonEdit>(f, "btn_proFilePath").Text = System.IO.Path.Combine(dir, "taobao_items.csv");
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_shopName").EditValue = "天猫旗舰店";
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_storage").EditValue = "CK01";
                    Ui.Field<DevExpress.XtraEditors.LookUpEdit>(f, "lue_express").EditValue = "SF";
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_preView").PerformClick();
                    previewed = Ui.Field<GridView>(f, "gv_orders").DataRowCount;
                    Ui.Field<DevExpress.XtraEditors.SimpleButton>(f, "simplebtn_execImp").PerformClick();
                    f.Close();
                });
                Ui.Press(uc(), "barButtonItem13");
                Assert.True(Ui.Pump(() => dialogs.Saw("导入完成，成功导入2条订单，1条未导入")), string.Join("\n", dialogs.Seen));
                Assert.Equal(3, previewed);
            }
            Assert.Equal(2, count("导入标记 = 'CSV'"));
            Assert.Equal("P1001×2", Ui.Text("SELECT GROUP_CONCAT(CONCAT(d.产品编号, '×', d.订货数量)) FROM demo000001.vv_orderdetail d JOIN demo000001.vv_onlineorder n ON n.订单编号 = d.订单编号 WHERE n.外部平台单号 = 'TB9001'"));
        }

        [Fact]
        public void Shortage_list_shows_the_orders_the_warehouse_cannot_fill()
        {
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                string shown = null;
                dialogs.Handler = once("ShortageOrderForm", f =>
                {
                    GridView list = Ui.Field<GridView>(f, "gv_shortage");
                    shown = string.Join(",", Enumerable.Range(0, list.DataRowCount).Select(i => (string)list.GetRowCellValue(i, "订单编号")));
                    f.Close();
                });
                Ui.Press(uc(), "缺货单列表barButtonItem");
                Assert.True(Ui.Pump(() => shown != null));
                Assert.Equal("VV2026003", shown);
            }
        }

        [Fact]
        public void Export_writes_the_order_list_as_excel_text_and_html()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "orderhandling-export-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                using (DialogWatcher dialogs = new DialogWatcher())
                {
                    dialogs.Handler = f => { if (f.GetType().Name != "MessageBoxForm") return false; f.Close(); return true; };
                    dialogs.FilePath = System.IO.Path.Combine(dir, "orders.xls");
                    Ui.Call(uc(), "导出ExcelToolStripMenuItem_Click", uc(), EventArgs.Empty);
                    dialogs.FilePath = System.IO.Path.Combine(dir, "orders.txt");
                    Ui.Call(uc(), "导出文本ToolStripMenuItem_Click", uc(), EventArgs.Empty);
                    dialogs.FilePath = System.IO.Path.Combine(dir, "orders.html");
                    Ui.Call(uc(), "导出HtmlToolStripMenuItem_Click", uc(), EventArgs.Empty);
                }
                using (var fs = System.IO.File.OpenRead(System.IO.Path.Combine(dir, "orders.xls")))
                {
                    NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0);
                    Assert.Equal(6, sheet.LastRowNum + 1);
                }
                Assert.Contains("VV2026003", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "orders.txt")));
                Assert.Contains("VV2026003", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "orders.html")));
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Copy_puts_the_selected_cells_on_the_clipboard()
        {
            GridView list = orders();
            list.ClearSelection();
            list.SelectCell(Ui.RowOf(list, "VV2026002"), list.Columns["订单编号"]);
            list.SelectCell(Ui.RowOf(list, "VV2026002"), list.Columns["收货人"]);
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Call(uc(), "复制2toolStripMenuItem_Click", uc(), EventArgs.Empty);
                Assert.True(Ui.Pump(() => dialogs.Saw("复制成功")));
            }
            Assert.Equal("VV2026002\t王芳", Clipboard.GetText());
        }

        [Fact]
        public void Column_layout_and_splitter_positions_are_remembered()
        {
            string file = System.IO.Path.Combine("UserData", "demo", "APPROVAL_ORDERLIST_CSS.xml");
            if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
            orders().Columns["收货人"].Width = 177;
            Ui.Call(uc(), "gv_orderList_ColumnWidthChanged", orders(), new DevExpress.XtraGrid.Views.Base.ColumnEventArgs(orders().Columns["收货人"]));
            Assert.True(System.IO.File.Exists(file));
            m_Form.Close();
            Assert.True(Ui.Pump(() => m_Form.IsDisposed));
            string ini = System.IO.File.ReadAllText(System.IO.Path.Combine("UserData", "demo", "Settings.ini"));
            Assert.Contains("[ApprovalTabPage]", ini);
            Assert.Contains("TabName=待审核", ini);
            m_Form = Ui.OpenOrderWindow(m_Server.Address, out m_Main);
            Assert.Equal(177, orders().Columns["收货人"].Width);
        }
    }
}
