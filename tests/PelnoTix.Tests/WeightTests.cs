extern alias weight;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using weight::PelnoTix;
using Xunit;

namespace PelnoTix.Tests
{
    /// <summary>
    /// 026 订单称重: each job through the main form (handlers as the designer wires them). The weight is entered as a
    /// batch weight (批量称重), the way the form takes a typed weight; the scale itself is a device (see README).
    /// </summary>
    [Collection("PelnoTix")]
    public class WeightTests : IDisposable
    {
        readonly OrderWeightMainForm m_Form;
        readonly DialogCloser m_Dialogs;
        readonly string m_Cwd;

        public WeightTests(PelnoTixFixture fixture)
        {
            PelnoTixFixture.Reload();
            PelnoTixFixture.Exec("CALL pt_t1006_16('DD1001','edb_c001','',''); CALL pt_t1006_16('DD1006','edb_c001','',''); CALL pt_t1006_16('DD1007','edb_c001','','');");
            m_Cwd = Environment.CurrentDirectory;
            // The program keeps its settings in ..\UserData of its working folder.
            string work = Path.Combine(fixture.Files, "bin");
            Directory.CreateDirectory(work);
            // Each test starts from the program's default settings (unit, sounds, sync).
            if (Directory.Exists(TALVENO.Helper.ZendazoPublic.UserDataPath))
                foreach (string f in Directory.GetFiles(TALVENO.Helper.ZendazoPublic.UserDataPath, "*.txt")) File.Delete(f);
            Environment.CurrentDirectory = work;
            lock (OrderWeightMainForm.WeightSystem.syncRoot) OrderWeightMainForm.WeightSystem.mytb1.Clear();
            m_Form = new OrderWeightMainForm();
            m_Form.Show();
            m_Dialogs = new DialogCloser(m_Form);
            Ui.Pump(100);
        }

        public void Dispose()
        {
            m_Dialogs.Dispose();
            // Hidden, not disposed: the form's upload thread runs for the life of the program and keeps using it;
            // 同步称重 idles it, so the shared list is uploaded by the next test's form only.
            Box("chbIsSyncWeight").Checked = true;
            m_Form.Hide();
            Environment.CurrentDirectory = m_Cwd;
        }

        T Get<T>(string name) { return Ui.Get<T>(m_Form, name); }
        CheckBox Box(string name) { return Get<CheckBox>(name); }
        string Msg { get { return Get<Control>("LabMsg").Text; } }
        static decimal Gross(string order) { return Convert.ToDecimal(PelnoTixFixture.Scalar("SELECT 订单毛重 FROM pt_order WHERE 订单编号 = '" + order + "'")); }

        void Weigh(string scanNo, string kg)
        {
            Box("chbIsBatchWeight").Checked = true;
            Get<TextBox>("txtPiWeight").Text = kg;
            Ui.Enter(m_Form, "txtOrderNo", scanNo, "txtOrderNo_KeyDown");
        }

        static int Pending() { return OrderWeightMainForm.WeightSystem.mytb1.Select("标记 = '未获取未更新已称重'").Length; }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Ui.Pump(100);
        }

        [Fact]
        public void SyncWeigh_SavesWeight_AndRefusesUninspectedOrTooHeavy()
        {
            Box("chbIsSyncWeight").Checked = true;
            Weigh("YT9000000006", "1.1");
            Assert.True(1.1m == Gross("DD1006"), Msg + " / " + Get<Label>("labError").Text + " / " + m_Dialogs.All);
            Assert.Contains("称重成功", Msg);
            Weigh("YT9000000002", "0.9");                 // not inspected
            Assert.Contains("未验货不能进行称重", Msg);
            Assert.Equal(0m, Gross("DD1002"));
            Assert.Equal(1L, Convert.ToInt64(PelnoTixFixture.Scalar("SELECT COUNT(*) FROM pt_weigh_err WHERE 订单编号 = 'DD1002'")));
            Weigh("YT9000000007", "1.5");                 // net 1.0 kg, upper tolerance 200 g
            Assert.Contains("称重误差异常", Msg);
            Assert.Equal(0m, Gross("DD1007"));
            Weigh("NO-SUCH", "1.0");
            Assert.Contains("没有对应的订单", m_Dialogs.All);
        }

        [Fact]
        public void SyncBatchWeigh_AnOrderWeighedBefore_WithOtherProducts_IsRefused()
        {
            Box("chbIsSyncWeight").Checked = true;
            Weigh("YT9000000006", "1.1");
            Box("chbIsOrderSame").Checked = true;
            Weigh("YT9000000001", "1.25");                // remembered for the same-products check
            m_Dialogs.Answer = DialogResult.OK;           // 已称重,是否继续? -> 继续
            Weigh("YT9000000006", "1.1");                 // weighed before, other products than DD1001
            Assert.Contains("订单内的产品不相同批量称重失败", Msg);
            Assert.Equal(1L, Convert.ToInt64(PelnoTixFixture.Scalar("SELECT COUNT(*) FROM pt_weigh_err WHERE 订单编号 = 'DD1006'")));
        }

        [Fact]
        public void AsyncWeigh_QueuesLocally_ThenUploads_AndFailuresStayForReupload()
        {
            Box("chbIsSyncWeight").Checked = false;
            Weigh("YT9000000001", "1.25");
            Assert.Contains("异步称重", Msg);
            WaitFor(() => Gross("DD1001") != 0m && OrderWeightMainForm.WeightSystem.mytb1.Rows.Count == 0);
            Assert.Equal(1.25m, Gross("DD1001"));
            Assert.Empty(OrderWeightMainForm.WeightSystem.mytb1.Rows);
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "UserOrderWeightData.xml")));

            Weigh("YT9000000007", "3");                   // too heavy: the pass marks it failed and keeps it
            DataRow row = OrderWeightMainForm.WeightSystem.mytb1.Rows[0];
            WaitFor(() => row["标记"].ToString() == "更新失败");
            Assert.Equal("更新失败", row["标记"]);
            DataGridView grid = Get<DataGridView>("GridVeWieghtinfo");
            Ui.Pump(300);
            grid.Rows[0].Selected = true;
            Ui.Call(m_Form, "此条重新上传ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("未获取未更新已称重", OrderWeightMainForm.WeightSystem.mytb1.Rows[0]["标记"]);
            Box("ckbIgnore").Checked = false;
            WaitFor(() => OrderWeightMainForm.WeightSystem.mytb1.Rows[0]["标记"].ToString() == "更新失败");
            grid.Rows[0].Selected = true;
            Ui.Call(m_Form, "删除此行ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Empty(OrderWeightMainForm.WeightSystem.mytb1.Rows);
            Assert.Equal(0m, Gross("DD1007"));

            Box("ckbIgnore").Checked = true;
            Weigh("YT9000000009", "0.6");                 // not inspected (parameter 110801001): the upload is refused
            WaitFor(() => OrderWeightMainForm.WeightSystem.mytb1.Rows.Count == 1 && OrderWeightMainForm.WeightSystem.mytb1.Rows[0]["称重状态"].ToString().Contains("未验货"));
            Assert.Equal("更新失败", OrderWeightMainForm.WeightSystem.mytb1.Rows[0]["标记"]);
            Assert.Equal(0m, Gross("DD1009"));
        }

        [Fact]
        public void AsyncWeigh_TenInARow_UploadThreadLeavesTheStatusLabelToTheUiThread()
        {
            // Mono's drawing is not thread-safe. With the framework's cross-thread check on, a status write straight from
            // the upload thread throws inside its pass, and the row ends as 订单状态异常 instead of uploaded or failed.
            bool check = Control.CheckForIllegalCrossThreadCalls;
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                PelnoTixFixture.Exec("CALL pt_t1006_16('DD1002','edb_c001','',''); CALL pt_t1006_16('DD1003','edb_c001','',''); CALL pt_t1006_16('DD1004','edb_c001','',''); CALL pt_t1006_16('DD1005','edb_c001','',''); CALL pt_t1006_16('DD1008','edb_c001','','');");
                Box("chbIsSyncWeight").Checked = false;
                string[] kg = { "1.3", "0.9", "0.4", "0.4", "0.7", "1.1", "3", "0.5" };   // DD1007 too heavy, DD1008 too light
                for (int i = 0; i < kg.Length; i++) Weigh("YT900000000" + (i + 1), kg[i]);
                WaitFor(() => OrderWeightMainForm.WeightSystem.mytb1.Rows.Count == 2 && Pending() == 0);
                m_Dialogs.Answer = DialogResult.OK;                          // 已称重,是否继续? -> 继续
                Weigh("YT9000000001", "1.25");
                Weigh("YT9000000002", "0.85");
                WaitFor(() => OrderWeightMainForm.WeightSystem.mytb1.Rows.Count == 2 && Pending() == 0);
                Assert.Equal(2, OrderWeightMainForm.WeightSystem.mytb1.Select("标记 = '更新失败'").Length);
                Assert.Equal(0.85m, Gross("DD1002"));
                Box("ckbIgnore").Checked = true;                             // the failed two again, tolerance ignored
                Ui.Call(m_Form, "全部重新上传ToolStripMenuItem_Click", null, EventArgs.Empty);
                WaitFor(() => OrderWeightMainForm.WeightSystem.mytb1.Rows.Count == 0);
                Assert.Empty(OrderWeightMainForm.WeightSystem.mytb1.Rows);
                Assert.Equal(0.5m, Gross("DD1008"));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
        }

        [Fact]
        public void AsyncWeigh_ContinuePromptWithoutOrderTable_FailsTheRow()
        {
            // A server that answers an already-weighed order with its 是否继续 prompt alone, no order table after it.
            PelnoTixFixture.Exec("UPDATE wfpserver.sys_catalog SET SqlText = 'SELECT ''已称重,是否继续?'' AS 提示, NOW() AS 称重时间' WHERE Objname = 'WT_USR_T1008_01'");
            try
            {
                Box("chbIsSyncWeight").Checked = false;
                m_Dialogs.Answer = DialogResult.OK;           // 继续
                Weigh("YT9000000006", "1.1");
                WaitFor(() => Pending() == 0);                // the upload pass handles the row instead of failing on it
                DataRow row = OrderWeightMainForm.WeightSystem.mytb1.Rows[0];
                Assert.Equal("更新失败", row["标记"]);
                Assert.Contains("是否继续", row["称重状态"].ToString());
            }
            finally
            {
                PelnoTixFixture.Reload();
            }
        }

        [Fact]
        public void Packer_TypedByNameOrLogin()
        {
            Box("chbIsManual").Checked = true;
            Ui.Enter(m_Form, "txtPackagers", "钱打包", "textBox1_KeyDown");
            Assert.Equal("获取用户 钱打包 成功", Get<Label>("labPackagersMsg").Text);
            Assert.Equal("db02", Get<TextBox>("txtPackagers").Text);
            Ui.Enter(m_Form, "txtPackagers", "nobody", "textBox1_KeyDown");
            Assert.Equal("错误:无此用户信息", Get<Label>("labPackagersMsg").Text);
            Box("chbIsManual").Checked = false;                     // back to the packer list
            Get<ComboBox>("cobPackagers").SelectedValue = "db01";
            Box("chbIsSyncWeight").Checked = true;
            Weigh("YT9000000006", "1.05");
            Assert.Equal("db01", PelnoTixFixture.Scalar("SELECT 打包员 FROM pt_order WHERE 订单编号 = 'DD1006'"));
        }

        [Fact]
        public void Packaging_WeighedWithTheParcel_ThenIssuedAsTodaysPackaging()
        {
            PelnoTixFixture.Exec("UPDATE pt_weigh_param SET Objjc = '1' WHERE Objname = '110801002'");
            Ui.Call(m_Form, "LoadParameter", PelnoTixFixture.User);
            lock (OrderWeightMainForm.PackagingSystem.syncRoot) OrderWeightMainForm.PackagingSystem.mytb1.Clear();
            Box("chbIsSyncWeight").Checked = true;
            Box("chbIsBatchWeight").Checked = true;
            Get<TextBox>("txtPiWeight").Text = "1.1";                // net 1.0 + carton 0.1
            Ui.Enter(m_Form, "txtOrderNo", "YT9000000006", "txtOrderNo_KeyDown");
            Get<TextBox>("txtPackaging").Text = "BC001";
            Ui.Call(m_Form, "txtPackaging_KeyPress", Get<TextBox>("txtPackaging"), new KeyPressEventArgs((char)13));
            Assert.Equal(1.1m, Gross("DD1006"));
            Assert.Equal("BC001", PelnoTixFixture.Scalar("SELECT 包材条形码 FROM pt_weigh_log WHERE 订单编号 = 'DD1006'"));
            Assert.Equal(1, OrderWeightMainForm.PackagingSystem.mytb1.Rows.Count);

            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Application.StartupPath;       // the dialog rewrites UserPackagingData.xml of its folder
            try
            {
                weight::PelnoTix.View.SelecDaytPackaging dlg = new weight::PelnoTix.View.SelecDaytPackaging();
                dlg.PackagingInfoData = OrderWeightMainForm.PackagingSystem.mytb1;
                dlg.UserName = PelnoTixFixture.User;
                Ui.Call(dlg, "simpleButton1_Click", null, EventArgs.Empty);
                Ui.Pump(300);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            Assert.Contains("确认成功", m_Dialogs.All);
            Assert.Equal(1, Convert.ToInt32(PelnoTixFixture.Scalar("SELECT SUM(数量) FROM pt_packaging_out WHERE 包材条形码 = 'BC001'")));
            Assert.Empty(OrderWeightMainForm.PackagingSystem.mytb1.Rows);
        }

        [Fact]
        public void Merge_AddsTheSplitPackages()
        {
            // A USB scale types its reading into the weight box; batch weighing would turn merging off.
            Ui.Set(m_Form, "isUsb", true);
            Box("chbIsSyncWeight").Checked = true;
            Box("chbHebing").Checked = true;
            Get<TextBox>("txtPiWeight").Text = "0.5kg";
            Ui.Enter(m_Form, "txtOrderNo", "YT9000000007", "txtOrderNo_KeyDown");
            Assert.Contains("称重误差异常", Msg);                     // the first package alone is too light
            Get<TextBox>("txtPiWeight").Text = "0.6kg";
            Ui.Enter(m_Form, "txtOrderNo", "YT9000000007", "txtOrderNo_KeyDown");
            Assert.Equal(1.1m, Gross("DD1007"));
        }

        [Fact]
        public void Parameters_InspectedOrders_AndRanking()
        {
            Assert.Equal(50.0, Get<double>("MinWeight"));
            Assert.Equal(200.0, Get<double>("ErrorWeight2"));
            Assert.True(Get<bool>("yanhuo"));
            Ui.Call(m_Form, "称重参数查看ToolStripMenuItem_Click", null, EventArgs.Empty);
            Ui.Pump(300);

            Ui.Call(m_Form, "Ref_btn_Click", null, EventArgs.Empty);
            DataTable inspected = (DataTable)Get<DataGridView>("dataGridView1").DataSource;
            Assert.Equal(3, inspected.Select("验货员 = 'edb_c001'").Length);

            Box("chbIsSyncWeight").Checked = true;
            Weigh("YT9000000006", "1.0");
            weight::PelnoTix.View.MyWeightRankingList ranking = new weight::PelnoTix.View.MyWeightRankingList();
            ranking.UserName = PelnoTixFixture.User;
            ranking.Show();
            Ui.Pump(300);
            Assert.Equal("排名第1名,今天共称重1单 .继续加油哦！", Ui.Get<Control>(ranking, "labelControl2").Text);
            ranking.Close();
        }

        [Fact]
        public void Settings_UnitAndSounds_AreKept()
        {
            Get<DevExpress.XtraEditors.CheckEdit>("ckbG").Checked = true;
            Assert.Equal("g", Get<Label>("lblDanwei").Text);
            Assert.Equal("0", File.ReadAllText(Path.Combine("..", "UserData", "weightCompany.txt")).Trim());
            Get<ComboBox>("ckbErrorVoice").SelectedIndex = 2;
            Assert.Equal("2", File.ReadAllText(Path.Combine("..", "UserData", "ErrorSound.txt")).Trim());
            Box("chbIsSyncWeight").Checked = true;
            Weigh("YT9000000006", "1100");                 // grams
            Assert.Equal(1.1m, Gross("DD1006"));
        }
    }
}
