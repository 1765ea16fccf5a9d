using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using wfp;
using wfp.classlibrary;
using Xunit;

namespace WfpClient.Tests
{
    /// <summary>
    /// One test per job of wfp.exe, through the login window, the main window and FormWork as the program joins
    /// them. The demo works are wfp/sql/50_wfp_client.sql.
    /// </summary>
    public class WfpJobsTests : IClassFixture<ServerFixture>, IDisposable
    {
        readonly ServerFixture m_Server;
        MDIForm m_Main;

        public WfpJobsTests(ServerFixture server)
        {
            m_Server = server;
        }

        public void Dispose()
        {
            if (m_Main != null && !m_Main.IsDisposed)
            {
                foreach (Form f in m_Main.MdiChildren) f.Dispose();
                m_Main.Dispose();
            }
        }

        FormWork openOrders()
        {
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            FormWork fw = m_Main.StartWFPForm(m_Main.FindMenuNode("W_WFPDEMO"), "W_WFPDEMO", "订单");
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order") != null && grid(fw, "WT_WFP_Order").Rows.Count > 1
                && grid(fw, "WT_WFP_OrderLine") != null && grid(fw, "WT_WFP_OrderLine").Rows.Count > 1), "订单没有打开");
            return fw;
        }

        static WFPDataGridView grid(FormWork fw, string table)
        {
            return Ui.Find<WFPDataGridView>(fw, "DG_" + table);
        }

        static ToolStrip strip(FormWork fw, string table)
        {
            return Ui.Find<ToolStrip>(fw, "ToolStrip_" + table);
        }

        /// <summary>A key as the grid takes it from its editor or from the keyboard (Enter, Escape).</summary>
        static void dialogKey(DataGridView g, Keys key)
        {
            typeof(DataGridView).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(g, new object[] { key });
        }

        [Fact]
        public void Login_refuses_a_wrong_password_and_opens_the_main_window_with_the_menu()
        {
            FormLogin bad = new FormLogin();
            bad.ServerUrl = m_Server.Address;
            bad.UserName = "demo";
            bad.Password = "wrong";
            Assert.False(bad.Login());
            Assert.Contains("用户名或密码错误", bad.Message);

            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            Assert.Equal("demo", WFPConfig.Login_Usr);
            Assert.Equal("demo000001", WFPConfig.getDBname());
            Assert.NotNull(m_Main.FindMenuNode("W_WFPDEMO"));
            Assert.NotNull(m_Main.FindMenuNode("WK_WFPDOC"));
        }

        [Fact]
        public void Opening_a_work_loads_its_tables_and_picking_an_order_moves_to_its_lines()
        {
            FormWork fw = openOrders();
            WFPDataGridView orders = grid(fw, "WT_WFP_Order");
            WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
            Assert.Equal("SO0001", orders.ViewSource[0]["OrderNo"]);
            Assert.Contains(lines.ViewSource.Cast<DataRowView>(), r => r["Item"] as string == "垫片");

            orders.CurrentCell = orders.Rows[1].Cells[orders.Columns["OrderNo"].Index];
            Ui.Raise(orders, "OnDoubleClick", EventArgs.Empty);
            // Each load builds a new grid for the table, so it is looked up again.
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_OrderLine").ViewSource.Count == 1
                && (string)grid(fw, "WT_WFP_OrderLine").ViewSource[0]["Item"] == "扳手"), "明细没有跟到 SO0002");
        }
        [Fact]
        public void Refresh_pages_through_the_orders_searches_on_the_server_and_filters_in_the_grid()
        {
            FormWork fw = openOrders();
            Assert.Equal(200, grid(fw, "WT_WFP_Order").ViewSource.Count);
            WFPC_Pager pager = Ui.Find<WFPC_Pager>(fw, "Pager_WT_WFP_Order");
            Assert.Equal(230, pager.RowCount);
            Ui.Find<Button>(pager, "PagerNext").PerformClick();
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order").ViewSource.Count == 30
                && (string)grid(fw, "WT_WFP_Order").ViewSource[0]["OrderNo"] == "SO0201"), "第二页没有出来");

            ToolStrip ts = strip(fw, "WT_WFP_Order");
            // The overflow button of a narrow toolbar only opens its drop-down.
            Ui.Click(ts.OverflowButton);
            ts.Items["FiltTxt_WT_WFP_Order"].Text = "华东";
            ts.Items["SearBtn_WT_WFP_Order"].PerformClick();
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order").ViewSource.Count == 76), "搜索没有从服务器取到 76 条");
            Assert.All(grid(fw, "WT_WFP_Order").ViewSource.Cast<DataRowView>(), r => Assert.Equal("华东贸易", r["Customer"]));

            ts = strip(fw, "WT_WFP_Order");
            ts.Items["FiltTxt_WT_WFP_Order"].Text = "SO000";
            ts.Items["FiltBtn_WT_WFP_Order"].PerformClick();
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order").ViewSource.Count == 3), "过滤后应剩 SO0003、SO0006、SO0009");

            ts.Items["AllDBtn_WT_WFP_Order"].PerformClick();
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order").ViewSource.Count == 200), "刷新没有回到全部");
        }

        [Fact]
        public void A_filter_word_with_a_quote_filters_the_grid()
        {
            Ui.Exec("UPDATE demo000001.wfp_order SET Customer = 'O''Neil 商行' WHERE OrderNo = 'SO0002'");
            try
            {
                FormWork fw = openOrders();
                ToolStrip ts = strip(fw, "WT_WFP_Order");
                Ui.Click(ts.OverflowButton);
                ts.Items["FiltTxt_WT_WFP_Order"].Text = "O'Neil";
                ts.Items["FiltBtn_WT_WFP_Order"].PerformClick();
                Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Order").ViewSource.Count == 1), "过滤 O'Neil 应剩 SO0002");
                Assert.Equal("SO0002", grid(fw, "WT_WFP_Order").ViewSource[0]["OrderNo"]);
            }
            finally
            {
                Ui.Exec("UPDATE demo000001.wfp_order SET Customer = '客户2' WHERE OrderNo = 'SO0002'");
            }
        }

        [Fact]
        public void Rows_added_edited_saved_and_deleted_in_the_grid_reach_the_database()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item NOT IN ('螺丝', '垫片')");
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                strip(fw, "WT_WFP_OrderLine").Items["AddeBtn_WT_WFP_OrderLine"].PerformClick();
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                DataGridViewRow row = lines.CurrentRow;
                DataRowView newRow = (DataRowView)row.DataBoundItem;
                newRow["Item"] = "螺母";
                newRow["Qty"] = 5;
                strip(fw, "WT_WFP_OrderLine").Items["UpdaBtn_WT_WFP_OrderLine"].PerformClick();
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '螺母' AND Qty = 5")) == 1),
                    "新行没有保存：" + string.Join(" | ", dialogs.Seen));

                lines = grid(fw, "WT_WFP_OrderLine");
                DataRowView added = lines.ViewSource.Cast<DataRowView>().First(r => r["Item"] as string == "螺母");
                added["Qty"] = 6;
                added.EndEdit();
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT Qty FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '螺母'")) == 6),
                    "修改没有保存：" + string.Join(" | ", dialogs.Seen));

                Func<int> findRow = () => grid(fw, "WT_WFP_OrderLine").ViewSource.Cast<DataRowView>().ToList().FindIndex(r => r["Item"] as string == "螺母");
                Assert.True(Ui.Pump(() => findRow() >= 0), "刷新后找不到新行");
                lines = grid(fw, "WT_WFP_OrderLine");
                lines.CurrentCell = lines.Rows[findRow()].Cells[0];
                strip(fw, "WT_WFP_OrderLine").Items["DeleBtn_WT_WFP_OrderLine"].PerformClick();
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '螺母'")) == 0),
                    "删除没有到数据库：" + string.Join(" | ", dialogs.Seen));
                Assert.True(Ui.Pump(() => dialogs.Seen.Any(s => s.Contains("删除成功"))), string.Join(" | ", dialogs.Seen));
            }
        }
        [Fact]
        public void Enter_after_editing_the_last_line_saves_it_and_opens_one_new_line_that_the_server_numbers()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item NOT IN ('螺丝', '垫片')");
            Ui.Exec("UPDATE demo000001.wfp_orderline SET Qty = 50 WHERE OrderNo = 'SO0001' AND Item = '垫片'");
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                // Enter in the cell editor reaches the grid's own key handling, which moves down into the new-row slot.
                Action<string, string> type = (column, text) =>
                {
                    lines.CurrentCell = lines.Rows[lines.CurrentCellAddress.Y].Cells[lines.Columns[column].Index];
                    lines.BeginEdit(true);
                    lines.EditingControl.Text = text;
                };
                Action enter = () => dialogKey(lines, Keys.Enter);
                lines.CurrentCell = lines.Rows[lines.NewRowIndex - 1].Cells[0];
                type("Qty", "60");
                enter();
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT Qty FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '垫片'")) == 60),
                    "数量没有保存：" + string.Join(" | ", dialogs.Seen));
                Ui.Pump(500);
                Assert.Equal(2L, Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001'")));
                Assert.DoesNotContain(dialogs.Seen, s => s.Contains("添加新数据失败"));
                Assert.True(((DataRowView)lines.CurrentRow.DataBoundItem).IsNew);

                // Left untouched for a line above, the new line is dropped; typed into, it is saved when left so.
                lines.CurrentCell = lines.Rows[0].Cells[0];
                Ui.Pump(500);
                Assert.Equal(2, lines.ViewSource.Count);
                Assert.DoesNotContain(dialogs.Seen, s => s.Contains("添加新数据失败"));
                lines.CurrentCell = lines.Rows[lines.NewRowIndex].Cells[0];
                DataRowView line = (DataRowView)lines.CurrentRow.DataBoundItem;
                Assert.True(line.IsNew);
                type("Item", "螺母");
                type("Qty", "5");
                lines.CurrentCell = lines.Rows[0].Cells[0];
                Assert.True(Ui.Pump(() => line.Row["LineID"].Equals(Ui.Scalar("SELECT MAX(LineID) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '螺母' AND Qty = 5"))),
                    "新行没有保存或没有从服务器得到行号：" + string.Join(" | ", dialogs.Seen));
            }
        }

        [Fact]
        public void Escape_drops_a_new_line_and_Enter_on_the_last_line_opens_one_again()
        {
            FormWork fw = openOrders();
            WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
            int count = lines.ViewSource.Count;
            Action enterOnLastLine = () =>
            {
                lines.CurrentCell = lines.Rows[lines.NewRowIndex - 1].Cells[0];
                dialogKey(lines, Keys.Enter);
                Assert.Equal(count + 1, lines.ViewSource.Count);
            };
            enterOnLastLine();
            // The second Escape lands on the new-row slot, which nothing may remove.
            Ui.Raise(lines, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Ui.Raise(lines, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(count, lines.ViewSource.Count);
            Assert.Equal(count + 1, lines.Rows.Count);
            // A line of the add button goes too, and the move onto the slot adds none in its place.
            lines.CurrentCell = lines.Rows[0].Cells[0];
            strip(fw, "WT_WFP_OrderLine").Items["AddeBtn_WT_WFP_OrderLine"].PerformClick();
            lines.CancelEdit();
            Ui.Raise(lines, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(count, lines.ViewSource.Count);
            enterOnLastLine();
        }

        [Fact]
        public void Enter_on_an_untouched_new_line_stays_on_it_and_what_is_typed_there_is_saved()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item NOT IN ('螺丝', '垫片')");
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                int count = lines.ViewSource.Count;
                lines.CurrentCell = lines.Rows[count - 1].Cells[lines.Columns["Item"].Index];
                dialogKey(lines, Keys.Enter);
                dialogKey(lines, Keys.Enter);
                Assert.Equal(count, lines.CurrentCell.RowIndex);
                lines.BeginEdit(true);
                lines.EditingControl.Text = "螺母";
                dialogKey(lines, Keys.Enter);
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item = '螺母'")) == 1), dialogs.All);
                Assert.Equal(count + 2, lines.ViewSource.Count);
            }
        }

        [Fact]
        public void A_new_line_taken_by_the_Delete_key_lets_Enter_on_the_last_line_open_one_again()
        {
            FormWork fw = openOrders();
            WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
            int count = lines.ViewSource.Count;
            for (int i = 0; i < 2; i++)
            {
                lines.CurrentCell = lines.Rows[count - 1].Cells[0];
                dialogKey(lines, Keys.Enter);
                Assert.Equal(count + 1, lines.ViewSource.Count);
                lines.UserDeleteRow();
                Assert.Equal(count, lines.ViewSource.Count);
            }
        }

        [Fact]
        public void Typing_into_the_new_row_slot_after_Escape_starts_a_new_line()
        {
            FormWork fw = openOrders();
            WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
            int count = lines.ViewSource.Count;
            lines.CurrentCell = lines.Rows[count - 1].Cells[lines.Columns["Item"].Index];
            dialogKey(lines, Keys.Enter);
            Ui.Raise(lines, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(lines.NewRowIndex, lines.CurrentCell.RowIndex);
            lines.BeginEdit(true);
            Assert.Equal(count + 1, lines.ViewSource.Count);
            Assert.Equal(count, lines.CurrentCell.RowIndex);
        }

        [Fact]
        public void Escape_that_cancels_the_edit_of_an_added_line_gives_the_grid_the_keys()
        {
            FormWork fw = openOrders();
            WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
            strip(fw, "WT_WFP_OrderLine").Items["AddeBtn_WT_WFP_OrderLine"].PerformClick();
            lines.EditingControl.Focus();
            Assert.True(Ui.Pump(() => lines.EditingControl.Focused), "编辑框没有得到焦点");
            dialogKey(lines, Keys.Escape);
            Assert.True(Ui.Pump(() => lines.Focused), "取消编辑后表格没有得到焦点");
        }

        [Fact]
        public void A_line_is_added_to_an_order_that_has_none()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0003'");
            FormWork fw = openOrders();
            WFPDataGridView orders = grid(fw, "WT_WFP_Order");
            orders.CurrentCell = orders.Rows[2].Cells[orders.Columns["OrderNo"].Index];
            Ui.Raise(orders, "OnDoubleClick", EventArgs.Empty);
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_OrderLine").ViewSource.Count == 0 && grid(fw, "WT_WFP_OrderLine").ViewSource.Table.Columns["OrderNo"].DefaultValue.Equals("SO0003")),
                "SO0003 的明细没有打开");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                strip(fw, "WT_WFP_OrderLine").Items["AddeBtn_WT_WFP_OrderLine"].PerformClick();
                Assert.DoesNotContain(dialogs.Seen, s => s.Contains("添加数据失败"));
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                DataRowView line = (DataRowView)lines.CurrentRow.DataBoundItem;
                line["Item"] = "扳手";
                line["Qty"] = 3;
                // Enter leaves the line for the new-row slot and saves it; the grid then shows the saved line and the slot's.
                dialogKey(lines, Keys.Enter);
                Assert.True(Ui.Pump(() => Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0003' AND Item = '扳手' AND Qty = 3")) == 1),
                    "新行没有保存：" + string.Join(" | ", dialogs.Seen));
                Assert.True(Ui.Pump(() => lines.Rows.Count == lines.ViewSource.Count + 1), "表格行数与数据不符：" + lines.Rows.Count);
            }
        }
        [Fact]
        public void A_required_number_emptied_in_the_grid_is_refused_on_save()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_order WHERE OrderNo = '' OR OrderNo = 'SO9999'");
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                strip(fw, "WT_WFP_Order").Items["AddeBtn_WT_WFP_Order"].PerformClick();
                WFPDataGridView orders = grid(fw, "WT_WFP_Order");
                foreach (string[] edit in new[] { new[] { "Customer", "测试客户" }, new[] { "OrderNo", "SO9999" }, new[] { "OrderNo", "" } })
                {
                    orders.CurrentCell = orders.Rows[orders.CurrentCellAddress.Y].Cells[orders.Columns[edit[0]].Index];
                    orders.BeginEdit(true);
                    orders.EditingControl.Text = edit[1];
                    orders.EndEdit();
                }
                strip(fw, "WT_WFP_Order").Items["UpdaBtn_WT_WFP_Order"].PerformClick();
                Assert.True(Ui.Pump(() => dialogs.Seen.Any(s => s.Contains("验证提示"))), "空的订单号没有被拦下：" + string.Join(" | ", dialogs.Seen));
                Assert.Equal(0L, Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_order WHERE Customer = '测试客户'")));
            }
        }

        [Fact]
        public void A_required_item_emptied_on_a_saved_line_is_refused_once_and_the_line_kept()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Item NOT IN ('螺丝', '垫片')");
            Ui.Exec("INSERT INTO demo000001.wfp_orderline (OrderNo, Item, Qty) VALUES ('SO0001', '螺母', 3)");
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                System.Collections.Generic.HashSet<Form> shown = new System.Collections.Generic.HashSet<Form>();
                dialogs.Handler = f => { shown.Add(f); return false; };
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                int row = lines.ViewSource.Cast<DataRowView>().ToList().FindIndex(r => r["Item"] as string == "螺母");
                lines.CurrentCell = lines.Rows[row].Cells[lines.Columns["Item"].Index];
                lines.BeginEdit(true);
                lines.EditingControl.Text = "";
                lines.EndEdit();
                // The row-change save sends the emptied item as NULL only, which the server refuses.
                Assert.True(Ui.Pump(() => dialogs.Said("数据更新失败")), dialogs.All);
                Ui.Pump(500);
                Assert.True(shown.Count == 1, dialogs.All);
                Assert.Equal("螺母", Ui.Scalar("SELECT Item FROM demo000001.wfp_orderline WHERE OrderNo = 'SO0001' AND Qty = 3"));
            }
        }

        [Fact]
        public void A_link_to_a_table_whose_memo_names_a_plug_in_starts_the_plug_in()
        {
            FormWork fw = openOrders();
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                strip(fw, "WT_WFP_Order").Items["Btn_WT_WFP_Plugin"].PerformClick();
                Assert.True(Ui.Pump(() => dialogs.Seen.Any(s => s.StartsWith("WFPCSWork.Form1"))), "插件没有打开：" + string.Join(" | ", dialogs.Seen));
            }
        }

        /// <summary>A WFPGridControl on the form showing the table's one column as col.</summary>
        static WFPGridControl ShowGrid(Form form, WFPGridColumn col, DataTable rows)
        {
            WFPGridControl g = new WFPGridControl();
            col.Name = col.FieldName = rows.Columns[0].ColumnName;
            col.Visible = true;
            g.Columns.Add(col);
            g.Dock = DockStyle.Fill;
            form.Controls.Add(g);
            g.DataSource = rows.DefaultView;
            form.Show();
            return g;
        }

        [Fact]
        public void A_link_cell_or_link_field_holding_a_program_path_does_not_start_it()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wfp-link-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string ran = Path.Combine(dir, "ran");
            string program = Path.Combine(dir, "run.sh");
            File.WriteAllText(program, "#!/bin/sh\ntouch '" + ran + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            DataTable links = new DataTable();
            links.Columns.Add("网址");
            links.Rows.Add("说明{**}" + program);
            using (Form form = new Form())
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                DataGridView cells = ShowGrid(form, new WFPGridLinkLabelColumn(), links).Controls.OfType<DataGridView>().First();
                Assert.True(Ui.Pump(() => cells.Rows.Count == 1));
                Ui.Raise(cells, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 0, 2, 2, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0)));
                Assert.True(Ui.Pump(() => dialogs.Said("导航失败")), dialogs.All);

                BASC_LINKLABEL field = new BASC_LINKLABEL(100, null);
                form.Controls.Add(field);
                field.Text = program;
                Ui.Raise(field, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(field.Links[0]));
            }
            System.Threading.Thread.Sleep(1500);
            Assert.False(File.Exists(ran), "链接启动了程序");
        }

        [Fact]
        public void Ctrl_c_on_several_cells_of_a_grid_with_no_log_handler_does_not_throw()
        {
            DataTable lines = new DataTable();
            lines.Columns.Add("物品");
            lines.Rows.Add("螺丝");
            lines.Rows.Add("垫片");
            using (Form form = new Form())
            {
                WFPGridControl g = ShowGrid(form, new WFPGridColumn(), lines);
                DataGridView cells = g.Controls.OfType<DataGridView>().First();
                Assert.True(Ui.Pump(() => cells.Rows.Count == 2));
                cells.SelectAll();
                Ui.Raise(g, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
            }
        }

        [Fact]
        public void Change_password_refuses_a_wrong_old_password_and_stores_the_new_one()
        {
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            string[][] tries = { new[] { "bad", "demo456" }, new[] { "demo123", "demo456" } };
            int attempt = 0;
            try
            {
                using (DialogWatcher dialogs = new DialogWatcher())
                {
                    dialogs.Handler = f =>
                    {
                        if (!(f is WFPCSWork.FormResetPassWord)) return false;
                        if (attempt == tries.Length) { f.Close(); return true; }
                        Ui.Find<TextBox>(f, "txt_OldPass").Text = tries[attempt][0];
                        Ui.Find<TextBox>(f, "txt_NewPass").Text = tries[attempt][1];
                        Ui.Find<TextBox>(f, "txt_ReNewPass").Text = tries[attempt][1];
                        attempt++;
                        // Clicked after this tick returns: the click shows a message box the watcher answers.
                        f.BeginInvoke(new Action(() => Ui.Find<Button>(f, "btn_PassSet").PerformClick()));
                        return true;
                    };
                    m_Main.ShowResetPassWord();
                    Assert.Contains(dialogs.Seen, s => s.Contains("原密码错误"));
                    Assert.Contains(dialogs.Seen, s => s.Contains("密码修改成功"));
                }
                Assert.Equal(1L, Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM wfpserver.sys_user WHERE UserName = 'demo' AND UserPass = MD5('demo456')")));
            }
            finally
            {
                Ui.Exec("UPDATE wfpserver.sys_user SET UserPass = MD5('demo123') WHERE UserName = 'demo'");
            }
        }

        [Fact]
        public void Lock_screen_hides_the_main_window_until_the_password_is_given()
        {
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            FormLock lockForm = m_Main.LockScreen();
            Assert.True(Ui.Pump(() => !m_Main.Visible), "主窗口没有隐藏");
            LockUse lockUse = Ui.Find<LockUse>(lockForm, "lockUse1");
            Assert.False(lockUse.Unlock("wrong"));
            Assert.False(m_Main.Visible);
            Assert.True(lockUse.Unlock("demo123"));
            Assert.True(Ui.Pump(() => m_Main.Visible && lockForm.IsDisposed), "解锁后主窗口没有回来");
        }

        [Fact]
        public void The_number_format_option_groups_thousands_in_number_boxes()
        {
            string before = WFPConfig.xmlConfig_Read("wfpcontrol", "wfpnumtext", "vformat");
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            try
            {
                using (DialogWatcher dialogs = new DialogWatcher())
                {
                    dialogs.Handler = f =>
                    {
                        if (!(f is formLocSet)) return false;
                        Ui.Find<CheckBox>(f, "chknum").Checked = true;
                        Ui.Find<Button>(f, "butok").PerformClick();
                        return true;
                    };
                    m_Main.ShowLocSet();
                }
                Assert.Equal("1", WFPConfig.xmlConfig_Read("wfpcontrol", "wfpnumtext", "vformat"));

                FormWork fw = m_Main.StartWFPForm(null, "WK_WFPDOC", "资料");
                Assert.True(Ui.Pump(() => Ui.Find<BASC_NUMTEXT>(fw, "ctrlWT_WFP_DocPrice") != null
                    && Ui.Find<BASC_NUMTEXT>(fw, "ctrlWT_WFP_DocPrice").Text.Contains("1,234,567")), "单价没有千分位");
                // The grouped number passes the check that saving makes (FormWork.validateInput).
                string msg;
                Assert.True(WFPPublic.Utility.PerformValidate(fw, false, out msg), msg);
            }
            finally
            {
                WFPConfig.xmlConfig_Save("wfpcontrol", "wfpnumtext", "vformat", before == "1" ? "1" : "0");
            }
        }
        [Fact]
        public void Text_typed_in_the_full_screen_window_of_a_text_area_stays_when_it_closes()
        {
            using (Form host = new Form())
            {
                BASC_RICHTEXT area = new BASC_RICHTEXT(200, null);
                host.Controls.Add(area);
                host.Show();
                area.Text = "第一行";
                Ui.Click(area.ContextMenuStrip.Items["TlSpFull"]);
                BASC_RICHTEXT full = Application.OpenForms.Cast<Form>().Select(f => Ui.Find<BASC_RICHTEXT>(f, "rtf_fullsrceen")).First(c => c != null);
                full.Controls.OfType<TextBox>().First().AppendText("\r\n第二行");
                full.FindForm().Close();
                Assert.True(Ui.Pump(() => area.Visible), "全屏关闭后文本框没有回来");
                Assert.Equal("第一行\n第二行", area.Text);
            }
        }
        [Fact]
        public void Grid_menu_copies_exports_csv_and_chooses_columns()
        {
            FormWork fw = openOrders();
            string csv = Path.Combine(Path.GetTempPath(), "wfp-lines-" + Guid.NewGuid().ToString("N") + ".csv");
            long logged = Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM wfpserver.wt_operationlog"));
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                dialogs.FilePath = csv;
                WFPDataGridView lines = grid(fw, "WT_WFP_OrderLine");
                Ui.Raise(lines, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0));
                ToolStripItem copy = lines.conMenudgv.Items["RightClickCopy"];
                copy.PerformClick();
                Assert.True(Ui.Pump(() => dialogs.Seen.Any(s => s.Contains("复制成功"))), string.Join(" | ", dialogs.Seen));
                Assert.Contains("螺丝", Clipboard.GetText());

                ((ToolStripMenuItem)lines.conMenudgv.Items["tsmenuOut"]).DropDownItems["tsmenuOutcsv"].PerformClick();
                Assert.True(Ui.Pump(() => File.Exists(csv) && File.ReadAllText(csv, System.Text.Encoding.GetEncoding("GB2312")).Contains("垫片")),
                    "没有导出：" + string.Join(" | ", dialogs.Seen));
                string[] csvLines = File.ReadAllLines(csv, System.Text.Encoding.GetEncoding("GB2312"));
                Assert.Equal("\"行号\",\"订单号\",\"物品\",\"数量\"", csvLines[0]);
                Assert.True(Ui.Pump(() => Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM wfpserver.wt_operationlog")) >= logged + 2), "复制、导出没有记入操作日志");
                // The menu is built anew on the next right click; its export entry is shown there again.
                Ui.Raise(lines, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0));
                Assert.True(Ui.Pump(() => lines.conMenudgv.Items["tsmenuOut"].Visible), "导出一次后右键菜单的导出项没有显示");

                dialogs.Handler = f =>
                {
                    if (f.GetType().Name != "frmItemsSetting") return false;
                    ListView list = Ui.Find<ListView>(f, "lvwVisibleableItems");
                    list.Items.Cast<ListViewItem>().First(i => i.Text == "数量").Checked = false;
                    f.BeginInvoke(new Action(() => Ui.Find<Button>(f, "btnSave").PerformClick()));
                    return true;
                };
                lines.conMenudgv.Items["settingColumns"].PerformClick();
                Assert.True(Ui.Pump(() => lines.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText == "数量" && !c.Visible)), "数量列没有隐藏");
            }
            File.Delete(csv);
        }
        // Uploads the template chosen in the file dialog; the server keeps it for W_WFPDEMO.
        static void uploadTemplate(ToolStrip appBar, DialogWatcher dialogs, string template)
        {
            Ui.Click(appBar.Items["WorkAppAll"]);
            dialogs.FilePath = template;
            Ui.Click(appBar.Items["WorkAppAdd"]);
            Assert.True(Ui.Pump(() => Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM wfpserver.WFPSYS_File WHERE WorkName = 'W_WFPDEMO' AND FileData IS NOT NULL")) == 1),
                "模板没有上传：" + string.Join(" | ", dialogs.Seen));
        }

        // Prints the order with the uploaded template and reads back the .xls written under the Excel folder.
        static NPOI.HSSF.UserModel.HSSFWorkbook printWithExcel(ToolStrip appBar, DialogWatcher dialogs)
        {
            string excelPath = wfp.classlibrary.Common.WFPPublic.GetExcelPath();
            DateTime start = DateTime.Now.AddSeconds(-1);
            Ui.Click(appBar.Items["WorkAppOpen"]);
            Func<FileInfo> output = () => new DirectoryInfo(excelPath).GetFiles("*.xls").Where(f => f.LastWriteTime >= start && !f.Name.Contains("__"))
                .OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            Assert.True(Ui.Pump(() => output() != null), "没有生成 Excel：" + string.Join(" | ", dialogs.Seen));
            using (FileStream fs = File.OpenRead(output().FullName)) return new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
        }

        [Fact]
        public void Report_template_is_uploaded_downloaded_and_filled_by_Excel_print()
        {
            string template = Path.Combine(Path.GetTempPath(), "wfp-template-" + Guid.NewGuid().ToString("N") + ".xls");
            NPOI.HSSF.UserModel.HSSFWorkbook wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("订单号");
            sheet.GetRow(0).CreateCell(1).SetCellValue("#WT_WFP_Order#.#OrderNo#");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("#WT_WFP_OrderLine#.#Item#");
            sheet.GetRow(1).CreateCell(1).SetCellValue("#WT_WFP_OrderLine#.#Qty#");
            using (FileStream fs = File.Create(template)) wb.Write(fs);
            string downloaded = Path.ChangeExtension(template, ".down.xls");
            Ui.Exec("UPDATE wfpserver.WFPSYS_File SET FileData = NULL WHERE WorkName = 'W_WFPDEMO'");

            FormWork fw = openOrders();
            ToolStrip appBar = Ui.Find<ToolStrip>(fw, "WorkAppToolBar");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                uploadTemplate(appBar, dialogs, template);

                dialogs.FilePath = downloaded;
                Ui.Click(appBar.Items["WorkAppDown"]);
                Assert.True(Ui.Pump(() => File.Exists(downloaded) && new FileInfo(downloaded).Length == new FileInfo(template).Length), "模板没有下载：" + string.Join(" | ", dialogs.Seen));

                NPOI.HSSF.UserModel.HSSFWorkbook filled = printWithExcel(appBar, dialogs);
                string cells = string.Join(",", Enumerable.Range(0, filled.GetSheetAt(0).LastRowNum + 1).Select(r => filled.GetSheetAt(0).GetRow(r))
                    .Where(r => r != null).SelectMany(r => r.Cells).Select(c => c.ToString()));
                Assert.Contains("SO0001", cells);
                Assert.Contains("螺丝", cells);
            }
            File.Delete(template);
            File.Delete(downloaded);
        }
        [Fact]
        public void Excel_print_keeps_the_template_picture_and_a_formula_under_the_lines()
        {
            string template = Path.Combine(Path.GetTempPath(), "wfp-template-" + Guid.NewGuid().ToString("N") + ".xls");
            NPOI.HSSF.UserModel.HSSFWorkbook wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("订单号");
            sheet.GetRow(0).CreateCell(1).SetCellValue("#WT_WFP_Order#.#OrderNo#");
            sheet.GetRow(0).CreateCell(2).SetCellValue("#WT_WFP_Order#.#Amount#");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("#WT_WFP_OrderLine#.#Item#");
            sheet.GetRow(1).CreateCell(1).SetCellValue("#WT_WFP_OrderLine#.#Qty#");
            sheet.CreateRow(2).CreateCell(0).SetCellValue("两倍金额");
            sheet.GetRow(2).CreateCell(2).SetCellFormula("C1*2");
            using (System.Drawing.Bitmap logo = new System.Drawing.Bitmap(8, 8))
            using (MemoryStream png = new MemoryStream())
            {
                logo.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                int pic = wb.AddPicture(png.ToArray(), NPOI.SS.UserModel.PictureType.PNG);
                sheet.CreateDrawingPatriarch().CreatePicture(new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 0, 0, 3, 0, 4, 2), pic);
            }
            using (FileStream fs = File.Create(template)) wb.Write(fs);
            Ui.Exec("UPDATE wfpserver.WFPSYS_File SET FileData = NULL WHERE WorkName = 'W_WFPDEMO'");

            FormWork fw = openOrders();
            ToolStrip appBar = Ui.Find<ToolStrip>(fw, "WorkAppToolBar");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                uploadTemplate(appBar, dialogs, template);

                NPOI.HSSF.UserModel.HSSFWorkbook filled = printWithExcel(appBar, dialogs);
                // The order's lines push the formula row down; its reference to the order's amount stays.
                NPOI.SS.UserModel.ISheet printed = filled.GetSheetAt(0);
                NPOI.SS.UserModel.ICell doubled = Enumerable.Range(0, printed.LastRowNum + 1).Select(r => printed.GetRow(r))
                    .First(r => r != null && r.GetCell(0) != null && r.GetCell(0).ToString() == "两倍金额").GetCell(2);
                Assert.Equal(NPOI.SS.UserModel.CellType.Formula, doubled.CellType);
                Assert.Equal("C1*2", doubled.CellFormula);
                Assert.Equal(1, filled.GetAllPictures().Count);
            }
            File.Delete(template);
        }
        [Fact]
        public void Layout_edit_mode_saves_a_moved_control_and_splitter_which_reopening_the_work_shows()
        {
            Ui.Exec("DELETE FROM wfpserver.wt_layout WHERE UserName = 'demo' AND WorkTable = 'WT_WFP_Doc'");
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            FormWork fw = m_Main.StartWFPForm(null, "WK_WFPDOC", "资料");
            Assert.True(Ui.Pump(() => Ui.Find<Control>(fw, "ctrlWT_WFP_DocTitle") != null), "资料没有打开");
            Control title = Ui.Find<Control>(fw, "ctrlWT_WFP_DocTitle");
            ContextMenu menu = title.ContextMenu;
            // The menu's source control is what a right click on the control sets.
            typeof(ContextMenu).GetField("src_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(menu, title);
            try
            {
                System.Drawing.Point moved;
                int distance;
                using (DialogWatcher dialogs = new DialogWatcher())
                {
                    menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "编辑").PerformClick();
                    title.Location = moved = new System.Drawing.Point(title.Left + 40, title.Top + 30);
                    menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "保存").PerformClick();
                    Assert.Contains(dialogs.Seen, s => s.Contains("是否确定保存当前控件布局"));

                    // A double click on the splitter bar between the grid and the controls saves its place.
                    WFPSplitContainer split = Ui.Find<WFPSplitContainer>(fw, "split_WT_WFP_Doc");
                    split.SplitterDistance = distance = split.SplitterDistance + 60;
                    Ui.Raise(split.Controls.OfType<Splitter>().First(), "OnDoubleClick", EventArgs.Empty);
                    Assert.Contains(dialogs.Seen, s => s.Contains("是否确定保存当前界面布局"));

                    // Closing asks nothing (the work has no close command); a question is left unanswered.
                    dialogs.Handler = f => { f.Close(); return true; };
                    fw.Close();
                    Assert.True(Ui.Pump(() => fw.IsDisposed), "资料没有关闭：" + string.Join(" | ", dialogs.Seen));
                }
                fw = m_Main.StartWFPForm(null, "WK_WFPDOC", "资料");
                Assert.True(Ui.Pump(() => Ui.Find<Control>(fw, "ctrlWT_WFP_DocTitle") != null), "资料没有再打开");
                Assert.Equal(moved, Ui.Find<Control>(fw, "ctrlWT_WFP_DocTitle").Location);
                Assert.Equal(distance, Ui.Find<WFPSplitContainer>(fw, "split_WT_WFP_Doc").SplitterDistance);
            }
            finally
            {
                Ui.Exec("UPDATE wfpserver.wt_workfieldset SET CtrlLeft = 0, CtrlTop = 0, CtrlWidth = 0, CtrlHeight = 0 WHERE WorkTable = 'WT_WFP_Doc' AND Objname = 'Title'");
                Ui.Exec("UPDATE wfpserver.wt_worktable SET SplDistance = 0 WHERE Objname = 'WT_WFP_Doc'");
            }
        }
        [Fact]
        public void A_new_document_is_saved_under_the_number_the_server_gives()
        {
            Ui.Exec("DELETE FROM demo000001.wfp_doc WHERE DocID > 1");
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            FormWork fw = m_Main.StartWFPForm(null, "WK_WFPDOC", "资料");
            Assert.True(Ui.Pump(() => grid(fw, "WT_WFP_Doc") != null && grid(fw, "WT_WFP_Doc").ViewSource.Count == 1), "资料没有打开");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                // Two in a row: after the first is saved and the table read again, the second starts afresh too.
                foreach (string title in new[] { "装箱单", "发票" })
                {
                    strip(fw, "WT_WFP_Doc").Items["AddeBtn_WT_WFP_Doc"].PerformClick();
                    Ui.Find<Control>(fw, "ctrlWT_WFP_DocTitle").Text = title;
                    strip(fw, "WT_WFP_Doc").Items["UpdaBtn_WT_WFP_Doc"].PerformClick();
                    Assert.True(Ui.Pump(() => Convert.ToInt64(Ui.Scalar("SELECT COUNT(*) FROM demo000001.wfp_doc WHERE Title = @p0 AND DocID > 1", title)) == 1),
                        title + " 没有保存：" + string.Join(" | ", dialogs.Seen));
                }
            }
        }
        [Fact]
        public void Upload_control_sends_the_file_and_the_row_keeps_its_stored_name()
        {
            Ui.Exec("UPDATE demo000001.wfp_doc SET FileName = NULL");
            string file = Path.Combine(Path.GetTempPath(), "wfp-upload-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "说明书正文");
            m_Main = Ui.LoginAndOpenMain(m_Server.Address);
            FormWork fw = m_Main.StartWFPForm(null, "WK_WFPDOC", "资料");
            Assert.True(Ui.Pump(() => Ui.Find<BASC_WFPUPLoad>(fw, "ctrlWT_WFP_DocFileName") != null), "资料没有打开");
            BASC_WFPUPLoad upload = Ui.Find<BASC_WFPUPLoad>(fw, "ctrlWT_WFP_DocFileName");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                dialogs.FilePath = file;
                Ui.Find<Button>(upload, "Btn_MyUpload").PerformClick();
                Assert.True(Ui.Pump(() => dialogs.Seen.Any(s => s.Contains("文件上传成功"))), string.Join(" | ", dialogs.Seen));
                string stored = Ui.Find<TextBox>(upload, "Txt_MyFileName").Text;
                Assert.False(string.IsNullOrEmpty(stored));
                Assert.Contains(Directory.GetFiles(m_Server.Files, "*", SearchOption.AllDirectories), f => Path.GetFileName(f).StartsWith(Path.GetFileNameWithoutExtension(stored)));

                strip(fw, "WT_WFP_Doc").Items["UpdaBtn_WT_WFP_Doc"].PerformClick();
                Assert.True(Ui.Pump(() => stored.Equals(Ui.Scalar("SELECT FileName FROM demo000001.wfp_doc WHERE DocID = 1"))),
                    "行没有保存上传的文件名：" + string.Join(" | ", dialogs.Seen));
            }
            File.Delete(file);
        }
    }
}
