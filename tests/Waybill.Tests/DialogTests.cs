using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MeldeNix;
using TelraVo.UI;
using TelraVo.UserControls;
using wfp.Server;
using WFPPublic;
using WFPPublic.BytesQuery;
using Xunit;

namespace Waybill.Tests
{
    /// <summary>
    /// The pre-assignment dialog as the program opens it: the PreHandle/Handle forms as FormWork starts an
    /// ICustomAction (properties, Initialize, DoAction), the print form as QualeNo's print screen creates it.
    /// </summary>
    [Collection("waybill")]
    public class DialogTests
    {
        readonly Backend b;

        public DialogTests(Backend backend)
        {
            b = backend;
            b.Sql("UPDATE yfp_version SET 版本号 = '1.0.0.0'");
        }

        static ICustomAction Plugin(ICustomAction action)
        {
            action.MainForm = null;
            action.Owner = null;
            action.UserName = "demo";
            action.DBSwitch = "demo000001";
            action.WFPWorkTableName = "W_YFPDH_预分配";
            Assert.True(action.Initialize());
            return action;
        }

        static PreassignedNumControl ControlOf(Form f)
        {
            return Ui.Field<PreassignedNumControl>(f, "preassignedNumControl");
        }

        static List<string> Lines(PreassignedNumControl c)
        {
            return Ui.Field<ListBoxControl>(c, "listBox_message").Items.Cast<object>().Select(Convert.ToString).ToList();
        }

        /// <summary>Opens the dialog as FormWork does (read, if given, sees its control once shown) and gives the 订单编号 it lists.</summary>
        static string[] Listed(Form form, Action<PreassignedNumControl> read = null)
        {
            ICustomAction action = Plugin((ICustomAction)form);
            string[] orders = null;
            Ui.Run(() => action.DoAction(),
                () =>
                {
                    if (!form.Visible) return false;
                    if (read != null) read(ControlOf(form));
                    orders = Ui.Field<DataTable>(ControlOf(form), "orderTable").Rows.Cast<DataRow>().Select(r => r["订单编号"].ToString()).ToArray();
                    form.Close();
                    return true;
                });
            return orders;
        }

        /// <summary>A step: presses 开始分配 once the dialog is shown.</summary>
        static Func<bool> Started(Form form)
        {
            return () =>
            {
                if (!form.Visible) return false;
                Ui.Click(Ui.Field<SimpleButton>(ControlOf(form), "btn_Confirm"));
                return true;
            };
        }

        /// <summary>A step: waits until the run started by 开始分配 has finished.</summary>
        static Func<bool> Finished(Func<Form> form)
        {
            return () =>
            {
                PreassignedNumControl c = ControlOf(form());
                return !c.isActive && Lines(c).Contains("已预分配完毕");
            };
        }

        [Fact]
        public void Lookups_list_the_couriers_preselect_the_orders_one_and_follow_the_choice()
        {
            b.Orders(Backend.Order("T-L1", "顺丰速运"), Backend.Order("T-L2", "顺丰速运"));
            PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
            ICustomAction action = Plugin(form);
            DataTable couriers = null, logics = null, pays = null, kinds = null, emsLogics = null, emsPays = null;
            string shown = null;
            Ui.Run(() => action.DoAction(),
                () =>
                {
                    if (!form.Visible) return false;
                    PreassignedNumControl c = ControlOf(form);
                    couriers = (DataTable)Ui.Field<LookUpEdit>(c, "lup_express").Properties.DataSource;
                    shown = Ui.Field<LookUpEdit>(c, "lup_express").Text;
                    logics = (DataTable)Ui.Field<LookUpEdit>(c, "lup_logicstype").Properties.DataSource;
                    pays = (DataTable)Ui.Field<LookUpEdit>(c, "lup_PayMethod").Properties.DataSource;
                    kinds = (DataTable)Ui.Field<LookUpEdit>(c, "lup_expresstype").Properties.DataSource;
                    Ui.Field<LookUpEdit>(c, "lup_express").EditValue = "EMS001";
                    emsLogics = (DataTable)Ui.Field<LookUpEdit>(c, "lup_logicstype").Properties.DataSource;
                    emsPays = (DataTable)Ui.Field<LookUpEdit>(c, "lup_PayMethod").Properties.DataSource;
                    form.Close();
                    return true;
                });

            Assert.Equal(new[] { "EMS", "顺丰速运", "申通快递", "圆通速递", "宅急送", "【云栈】中通快递" }, couriers.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()).Take(6));
            Assert.Equal("顺丰速运", shown);
            Assert.Equal(new[] { "标准快递", "顺丰特惠" }, logics.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()));
            Assert.Equal(new[] { "寄方付", "收方付", "第三方付" }, pays.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()));
            Assert.Equal(new[] { "普通件" }, kinds.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()));
            Assert.Equal(new[] { "标准快递", "代收货款" }, emsLogics.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()));
            Assert.Equal(new[] { "寄方付" }, emsPays.Rows.Cast<DataRow>().Select(r => r["objjc"].ToString()));
        }

        [Fact]
        public void Prehandle_dialog_gets_SF_numbers_for_the_selected_orders_and_saves_them()
        {
            b.Orders(Backend.Order("T-S1", "顺丰速运"), Backend.Order("T-S2", "顺丰速运", "市", "上海市", "省", "上海"));
            PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
            ICustomAction action = Plugin(form);
            List<string> lines = null;
            Ui.Run(() => action.DoAction(),
                Started(form),
                Finished(() => form),
                () => { lines = Lines(ControlOf(form)); form.Close(); return true; });

            Assert.Contains("共请求了2条,成功分配了:2条", lines);
            Assert.Contains("失败:0条", lines);
            Couriers.CourierOrder s1 = b.Sf.FindOrder("T-S1"), s2 = b.Sf.FindOrder("T-S2");
            Assert.Equal(s1.WaybillNo, b.Number("T-S1"));
            Assert.Equal(s2.WaybillNo, b.Number("T-S2"));
            Assert.NotEqual(s1.WaybillNo, s2.WaybillNo);
            Assert.Equal("7550000001", s1.Fields["j_custid"]);
            Assert.Equal("上海市", s2.Fields["d_city"]);
            DataTable saved = b.Query("SELECT 原寄地代码, 目的地代码 FROM yfp_order WHERE 订单编号 IN ('T-S1', 'T-S2') ORDER BY 订单编号");
            Assert.Equal(saved.Rows[0]["原寄地代码"], saved.Rows[1]["原寄地代码"]);
            Assert.NotEqual(saved.Rows[0]["目的地代码"], saved.Rows[1]["目的地代码"]);
            Assert.Equal(2, PreassignedNumResult.ResultTable.Rows.Count);
            Assert.True(File.Exists(Path.Combine(b.Root, "UserData_YFPDH", "demo", AppConfiger.Type.ToString(), "SF", DateTime.Now.ToString("yyyy-MM-dd") + ".txt")));
        }

        [Fact]
        public void Second_start_in_the_same_dialog_is_refused_and_asks_the_courier_for_nothing()
        {
            b.Orders(Backend.Order("T-R1", "宅急送"), Backend.Order("T-R2", "宅急送"));
            PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
            ICustomAction action = Plugin(form);
            List<string> seen = new List<string>();
            int issued = 0;
            Ui.Run(() => action.DoAction(),
                Started(form),
                Finished(() => form),
                () => { issued = b.Zjs.Issued.Count; Ui.Click(Ui.Field<SimpleButton>(ControlOf(form), "btn_Confirm")); return true; },
                Ui.Answer(DialogResult.OK, seen),
                () => { form.Close(); return true; });

            Assert.Equal(new[] { "已执行过预分配,请选择新的订单进行分配" }, seen);
            Assert.Equal(issued, b.Zjs.Issued.Count);
            Assert.Equal(b.Zjs.FindOrder("T-R1").WaybillNo, b.Number("T-R1"));
        }

        [Fact]
        public void Choice_saved_in_the_work_decides_the_orders_the_dialog_takes()
        {
            b.Orders(Backend.Order("T-K1", "顺丰速运"), Backend.Order("T-K2", "顺丰速运", "选中", "0"));
            foreach (string[] row in new[] { new[] { "T-K1", "0" }, new[] { "T-K2", "1" } })
            {
                // as FormWork saves an edited row of WT_USR_T2014_00: every column by name
                ParaList list = new ParaList();
                list.AddParameter("订单编号", row[0]);
                list.AddParameter("来源", "预处理");
                list.AddParameter("选中", int.Parse(row[1]));
                list.AddParameter("物流公司", "顺丰速运");
                list.AddParameter("快递单号", "");
                string err;
                WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Update, WorkType.WorkTable, "WT_USR_T2014_00", 0, list, "demo", out err);
                Assert.True(string.IsNullOrEmpty(err), err);
            }

            Assert.Equal(new[] { "T-K2" }, Listed(new PreHandlePreassignedNumForm()));
        }

        [Fact]
        public void Handle_dialog_works_on_the_orders_in_handling_and_uploads_them_to_YTO()
        {
            b.Orders(Backend.Order("T-Y1", "圆通速递", "来源", "处理中"), Backend.Order("T-Y2", "圆通速递", "来源", "处理中"),
                     Backend.Order("T-Y3", "圆通速递", "来源", "预处理"));
            HandlePreassignedNumForm form = new HandlePreassignedNumForm();
            ICustomAction action = Plugin(form);
            Ui.Run(() => action.DoAction(),
                Started(form),
                Finished(() => form),
                () => { form.Close(); return true; });

            Assert.Equal(b.Yto.FindOrder("T-Y1").WaybillNo, b.Number("T-Y1"));
            Assert.Equal(b.Yto.FindOrder("T-Y2").WaybillNo, b.Number("T-Y2"));
            Assert.Equal("", b.Number("T-Y3"));
            Assert.Null(b.Yto.FindOrder("T-Y3"));
            Assert.Equal("K10101010", b.Yto.FindOrder("T-Y1").Fields["clientID"]);
        }

        [Fact]
        public void Print_dialog_assigns_ZJS_numbers_for_the_orders_it_is_given()
        {
            b.Orders(Backend.Order("T-Z1", "宅急送", "选中", "0"), Backend.Order("T-Z2", "宅急送", "选中", "0"), Backend.Order("T-Z3", "宅急送", "选中", "0"));
            DataTable picked = new DataTable();
            picked.Columns.Add("订单编号");
            picked.Columns.Add("快递公司名称");
            picked.Columns.Add("快递单号");
            picked.Rows.Add("T-Z1", "宅急送", "");
            picked.Rows.Add("T-Z3", "宅急送", "");
            PreassignedNumForm form = new PreassignedNumForm(picked);
            Ui.Run(() => form.ShowDialog(),
                Started(form),
                Finished(() => form),
                () => { form.Close(); return true; });

            Assert.False(form.IsNeedUpdate);
            Assert.Equal(new[] { "T-Z1", "T-Z3" }, PreassignedNumResult.ResultTable.Rows.Cast<DataRow>().Select(r => r["订单编号"].ToString()).OrderBy(x => x));
            DataRow z1 = PreassignedNumResult.ResultTable.Select("订单编号 = 'T-Z1'")[0];
            Assert.Equal(b.Zjs.FindOrder("T-Z1").WaybillNo, z1["快递单号"]);
            Assert.Equal("陆运", z1["走货方式"]);
            Assert.Equal(z1["快递单号"], b.Number("T-Z1"));
            Assert.Equal("", b.Number("T-Z2"));
        }

        [Fact]
        public void Prehandle_dialog_after_the_print_dialog_lists_its_own_orders()
        {
            b.Orders(Backend.Order("T-H1", "顺丰速运"), Backend.Order("T-H2", "顺丰速运", "选中", "0"));
            DataTable picked = new DataTable();
            picked.Columns.Add("订单编号");
            picked.Rows.Add("T-H2");
            PreassignedNumForm print = new PreassignedNumForm(picked);
            Ui.Run(() => print.ShowDialog(), () => { if (!print.Visible) return false; print.Close(); return true; });

            Assert.Equal(new[] { "T-H1" }, Listed(new PreHandlePreassignedNumForm()));
        }

        [Fact]
        public void Cainiao_courier_list_keeps_each_dialogs_own_orders()
        {
            b.Orders(Backend.Order("T-C1", "中通快递", "来源", "处理中"), Backend.Order("T-C2", "中通快递"), Backend.Order("T-C3", "百世汇通"));
            foreach (Form form in new Form[] { new HandlePreassignedNumForm(), new PreHandlePreassignedNumForm() })
            {
                string shown = null;
                string[] orders = Listed(form, c => shown = Ui.Field<LookUpEdit>(c, "lup_express").Text);
                Assert.Equal("【云栈】中通快递", shown);
                Assert.Equal(form is HandlePreassignedNumForm ? new[] { "T-C1" } : new[] { "T-C2", "T-C3" }, orders);
            }
        }

        [Fact]
        public void Start_refuses_orders_the_rules_exclude_and_names_the_first_fault()
        {
            List<string> seen = new List<string>();
            Action<Dictionary<string, string>[], Action<PreassignedNumControl>> attempt = (orders, prepare) =>
            {
                b.Orders(orders);
                PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
                ICustomAction action = Plugin(form);
                Ui.Run(() => action.DoAction(),
                    () =>
                    {
                        if (!form.Visible) return false;
                        if (prepare != null) prepare(ControlOf(form));
                        Ui.Click(Ui.Field<SimpleButton>(ControlOf(form), "btn_Confirm"));
                        return true;
                    },
                    Ui.Answer(DialogResult.OK, seen),
                    () => { form.Close(); return true; });
            };

            attempt(new[] { Backend.Order("T-V1", "顺丰速运"), Backend.Order("T-V2", "圆通速递") }, null);
            attempt(new[] { Backend.Order("T-V1", "顺丰速运", "快递单号", "755000000000") }, null);
            attempt(new[] { Backend.Order("T-V1", "顺丰速运", "处理状态", "2") }, null);
            attempt(new[] { Backend.Order("T-V1", "顺丰速运", "交易状态", "5") }, null);
            attempt(new[] { Backend.Order("T-V1", "顺丰速运") }, c =>
            {
                DataTable many = Ui.Field<DataTable>(c, "orderTable").Clone();
                for (int i = 0; i < 10001; i++) many.Rows.Add(many.NewRow());
                Ui.SetField(c, "orderTable", many);
            });

            Assert.Equal(new[]
            {
                "所选择的物流公司与订单中不一致,请重新选择",
                "该订单编号【T-V1】中已存在快递单号",
                "只允许处理状态为:已导入;交易状态为:已确认已付款或者货到付款的单子才能预分配单号",
                "只允许处理状态为:已导入;交易状态为:已确认已付款或者货到付款的单子才能预分配单号",
                "所选订单不允许超过10000条",
            }, seen);
            Assert.Null(b.Sf.FindOrder("T-V1"));
        }

        [Fact]
        public void Cover_box_lets_orders_with_numbers_and_cash_on_delivery_through()
        {
            b.Orders(Backend.Order("T-C1", "顺丰速运", "快递单号", "755000000000", "交易状态", "11", "代收货款", "36.00"));
            PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
            ICustomAction action = Plugin(form);
            Ui.Run(() => action.DoAction(),
                () =>
                {
                    if (!form.Visible) return false;
                    Ui.Field<CheckEdit>(ControlOf(form), "chk_IsCover").Checked = true;
                    Ui.Click(Ui.Field<SimpleButton>(ControlOf(form), "btn_Confirm"));
                    return true;
                },
                Finished(() => form),
                () => { form.Close(); return true; });

            Couriers.CourierOrder c1 = b.Sf.FindOrder("T-C1");
            Assert.Equal(c1.WaybillNo, b.Number("T-C1"));
            Assert.Contains("代收货款", c1.Fields["services"]);
        }

        [Fact]
        public void Version_check_asks_when_the_server_has_a_newer_client_and_obeys_the_answer()
        {
            b.Orders(Backend.Order("T-W1", "顺丰速运", "来源", "处理中"));
            b.Sql("UPDATE yfp_version SET 版本号 = '1.2.0.0'");
            List<string> seen = new List<string>();

            HandlePreassignedNumForm handle = new HandlePreassignedNumForm();
            ICustomAction h = Plugin(handle);
            Ui.Run(() => h.DoAction(), Ui.Answer(DialogResult.No, seen));
            Assert.False(handle.IsHandleCreated);
            string ini = File.ReadAllText(Path.Combine(b.Root, "UserData_YFPDH", "demo", "Settings", "Settings.ini"));
            Assert.Contains("[ZENDAZO1_Handle]", ini);
            Assert.Contains("ClientVersion=1.0.0.0", ini);
            Assert.Contains("LastVersion=1.2.0.0", ini);

            PreHandlePreassignedNumForm prehandle = new PreHandlePreassignedNumForm();
            ICustomAction p = Plugin(prehandle);
            bool opened = false;
            Ui.Run(() => p.DoAction(), Ui.Answer(DialogResult.Yes, seen),
                () => { if (!prehandle.Visible) return false; opened = true; prehandle.Close(); return true; });
            Assert.True(opened);

            PreassignedNumForm print = null;
            Ui.Run(() => print = new PreassignedNumForm(new DataTable()), Ui.Answer(DialogResult.No, seen));
            Assert.True(print.IsNeedUpdate);

            b.Sql("UPDATE yfp_version SET 版本号 = '1.0.0.0'");
            Ui.Run(() => print = new PreassignedNumForm(new DataTable()));
            Assert.False(print.IsNeedUpdate);
            Assert.Equal(3, seen.Count);
            Assert.All(seen, m => Assert.StartsWith("当前版本过低", m));
        }

        [Fact]
        public void Local_log_button_opens_the_user_data_folder()
        {
            string bin = Path.Combine(b.Root, "fakebin");
            Directory.CreateDirectory(bin);
            string record = Path.Combine(b.Root, "opened.txt");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + record + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                b.Orders(Backend.Order("T-G1", "顺丰速运"));
                PreHandlePreassignedNumForm form = new PreHandlePreassignedNumForm();
                ICustomAction action = Plugin(form);
                Ui.Run(() => action.DoAction(),
                    () =>
                    {
                        if (!form.Visible) return false;
                        Ui.Field<SimpleButton>(ControlOf(form), "btn_LookLocal").PerformClick();
                        return true;
                    },
                    () => { if (!File.Exists(record)) return false; form.Close(); return true; });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Equal(Path.Combine(b.Root, "UserData_YFPDH"), File.ReadAllText(record).Trim());
        }
    }
}
