extern alias inspection;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using inspection::PelnoTix;
using inspection::PelnoTix.Server.BLL;
using inspection::PelnoTix.View;
using Xunit;

namespace PelnoTix.Tests
{
    /// <summary>
    /// 019 订单验货: each job through the main form (handlers as the designer wires them) or the BLL the form calls.
    /// Messages go to the error log ("异常不弹窗" on), so a refusal is read from the label or the log.
    /// </summary>
    [Collection("PelnoTix")]
    public class InspectionTests : IDisposable
    {
        readonly OrderInspectionMainForm m_Form;
        readonly DialogCloser m_Dialogs;

        public InspectionTests(PelnoTixFixture fixture)
        {
            PelnoTixFixture.Reload();
            config.isChoiTrial = false;
            m_Form = new OrderInspectionMainForm();
            m_Form.Show();
            m_Dialogs = new DialogCloser(m_Form);
            Ui.Get<CheckEdit>(m_Form, "cedMsg").Checked = true;       // 异常不弹窗
            Ui.Get<CheckEdit>(m_Form, "checkEdit2").Checked = true;   // 同步验货上传
            Ui.Pump(100);
        }

        public void Dispose()
        {
            m_Dialogs.Dispose();
            m_Form.Dispose();
        }

        string Label(string name) { return Ui.Get<Control>(m_Form, name).Text; }
        void Waybill(string no) { Ui.Enter(m_Form, "txtExpressWaybill", no, "txtExpressWaybill_KeyDown"); }
        void Scan(string box, string code) { Ui.Enter(m_Form, box, code, "txtProductBarcode_KeyDown"); }
        static string ErrLog() { string f = config.LogFile("验货错误日志", DateTime.Now); return File.Exists(f) ? File.ReadAllText(f) : ""; }

        [Fact]
        public void LoadScanAndSubmit_Order_WithSetAndBackupBarcode()
        {
            Waybill("YT9000000001");
            Assert.Equal("6", Label("lblTotalExaminedGoodsQuantity"));
            Scan("txtProductBarcode", "1234");                       // a barcode the order does not have
            Assert.Contains("没有找到匹配的条形码", ErrLog());
            Assert.Equal("0", Label("lblExaminedGoodsQuantity"));
            foreach (string code in new[] { "6900000000011", "BK0000000011", "6900000000028" }) Scan("txtProductBarcode", code);
            Assert.Equal("3", Label("lblExaminedGoodsQuantity"));
            Scan("txtProductBarcode", "6900000000097");              // the set: 1 teapot + 2 cups
            Ui.Pump(500);
            Assert.Equal("已验货|edb_c001", PelnoTixFixture.Scalar("SELECT 验货状态 FROM pt_order WHERE 订单编号 = 'DD1001'"));
            Assert.Equal(6L, Convert.ToInt64(PelnoTixFixture.Scalar("SELECT 产品数 FROM pt_inspection WHERE 订单编号 = 'DD1001'")));
            Waybill("YT9000000001");                                  // the same waybill again is refused
            Assert.Equal("此订单已验货完成！", Label("lblErrorMsg"));
        }

        [Fact]
        public void ScanningMoreThanOrdered_IsRefused()
        {
            Waybill("YT9000000002");
            Scan("txtProductBarcode", "6900000000028");
            Scan("txtProductBarcode", "6900000000028");
            Assert.Equal("1", Label("lblExaminedGoodsQuantity"));
            Assert.Contains("验货数量过多", ErrLog());
        }

        [Fact]
        public void PickerBarcode_WithTheLongPrefix_SetsThePickerNumber()
        {
            Ui.Get<CheckEdit>(m_Form, "checkEdit1").Checked = true;   // 使用配货员代码
            Waybill("YT9000000002");
            Scan("txtProductBarcode", "zendazo_phP02");
            Assert.Equal("P02", Label("txtPickingMember"));
        }

        [Fact]
        public void NextWaybill_ParksTheUnfinishedOrder_AndReloadContinues()
        {
            Waybill("YT9000000002");
            Scan("txtProductBarcode", "6900000000059");
            Waybill("YT9000000003");
            Assert.Equal(1, Convert.ToInt32(PelnoTixFixture.Scalar("SELECT 验货数量 FROM pt_order_item WHERE 订单编号 = 'DD1002' AND 条形码 = '6900000000059'")));
            Waybill("YT9000000002");
            Assert.Equal("1", Label("lblExaminedGoodsQuantity"));
        }

        [Fact]
        public void Reset_ClearsInspectedQuantities()
        {
            PelnoTixFixture.Exec("UPDATE pt_order_item SET 验货数量 = 2 WHERE 订单编号 = 'DD1002'");
            WT_USR_T1006_06ServerBll bll = new WT_USR_T1006_06ServerBll();
            DataSet ds = bll.SelectWT_USR_T1006_06("WT_USR_T1006_06", "DD1002", PelnoTixFixture.User);
            Assert.Equal("重置成功", ds.Tables[1].Rows[0]["Message"]);
            Assert.Equal(0, Convert.ToInt32(PelnoTixFixture.Scalar("SELECT SUM(验货数量) FROM pt_order_item WHERE 订单编号 = 'DD1002'")));
        }

        [Fact]
        public void Refused_NotPrinted_Cancelled_AndFinanceAuditSwitch()
        {
            Waybill("YT9000000009");
            Assert.Equal("此订单未打印，无法验货。", Label("lblErrorMsg"));
            Waybill("YT9000000010");
            Assert.Equal("此订单已作废，不可验货！", Label("lblErrorMsg"));
            Waybill("NO-SUCH-WAYBILL");
            Assert.Contains("此快递单号或订单号没有数据", ErrLog());
            // 参数110502015(是否开启财务审核):开启后只有【已财务审核】的订单可验货
            PelnoTixFixture.Exec("UPDATE pt_param SET Objjc = '1' WHERE Objname = '110502015'");
            ParameterSetAidForm para = new ParameterSetAidForm();
            para.SetData();
            Assert.True(config.isZalsavelTrial);
            Waybill("YT9000000002");
            Assert.Equal("不是【已财务审核】订单！无法验货。", Label("lblErrorMsg"));
        }

        [Fact]
        public void ParameterWindow_Closed_ReturnsToAnEnabledMainWindow()
        {
            // 查看参数信息 opens the shared window with ShowDialog; the dialog closer closes it as the user would.
            Ui.Call(m_Form, "参数设置PToolStripMenuItem_Click", Ui.Get<ToolStripMenuItem>(m_Form, "参数设置PToolStripMenuItem"), EventArgs.Empty);
            Assert.Contains("查看参数信息", m_Dialogs.All);
            Assert.True(m_Form.Enabled);
            Assert.False(ParameterSetAidForm.Instance.IsDisposed);
        }

        [Fact]
        public void Parameters_BarcodeCut()
        {
            PelnoTixFixture.Exec("UPDATE pt_param SET Objjc = '1' WHERE Objname = '201310292'");
            ParameterSetAidForm para = new ParameterSetAidForm();
            para.SetData();
            Assert.True(para.p_blnCutBarCode);
            Assert.Equal(18, Convert.ToInt32(para.dt_param.Rows[0]["CI0002"]));
        }

        [Fact]
        public void Boxes_AreSubmitted()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "EC0307", "AC0018", "EC0317", "Objname", "TC0013", "TC0132", "AM0024" }) dt.Columns.Add(c, typeof(string));
            dt.Columns.Add("TQ0001", typeof(DateTime));
            dt.Columns.Add("TQ0027", typeof(DateTime));
            dt.Columns.Add("Identify", typeof(int));
            dt.Rows.Add("XD26121300001", "DD1002", "YT9000000002", "edb_c001", "CP02-01", "edb_c001", "23.00", DateTime.Now, DateTime.Now, 1);
            dt.Rows.Add("XD26121300002", "DD1002", "YT9000000002", "edb_c001", "CP05-01", "edb_c001", "12.00", DateTime.Now, DateTime.Now, 1);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            DataSet result = new WT_USR_T1006_10ServerBll().SelectWT_USR_T1006_10("WT_USR_T1006_10", ds);
            Assert.Single(result.Tables[1].Rows);
            Assert.Equal(2L, Convert.ToInt64(PelnoTixFixture.Scalar("SELECT COUNT(DISTINCT EC0307) FROM pt_box WHERE AC0018 = 'DD1002'")));
        }

        [Fact]
        public void Sorting_ScanBoxes_ThenSubmitTheFinishedBoxes()
        {
            Ui.Get<ComboBoxEdit>(m_Form, "comboBoxEdit1").Text = "分拣";
            Waybill("FJ2001");
            Assert.Equal("10", Label("labelControl2"));
            for (int i = 0; i < 8; i++) Scan("textEdit1", "6900000000059");   // all toothbrushes: boxes 1 and 2 are done
            Assert.Equal("8", Label("labelControl4"));
            Ui.Call(m_Form, "CheckOkNum");
            System.Collections.Generic.List<string> ok = Ui.Get<System.Collections.Generic.List<string>>(m_Form, "okNumList");
            Assert.Equal(new[] { "1", "2" }, ok.ToArray());
            FenjianSubmitForm submit = new FenjianSubmitForm(false, "FJ2001", "", ok);
            Ui.Call(submit, "btnSubmit_Click", null, EventArgs.Empty);
            Assert.True(DialogResult.OK == submit.DialogResult, Ui.Get<Label>(submit, "lblMsg").Text);
            Assert.Equal(2L, Convert.ToInt64(PelnoTixFixture.Scalar("SELECT COUNT(*) FROM pt_order WHERE 订单编号 IN ('DD1003','DD1004','DD1005') AND 验货状态 LIKE '已验货%'")));
            Assert.Equal("未验货", PelnoTixFixture.Scalar("SELECT 验货状态 FROM pt_order WHERE 订单编号 = 'DD1005'"));
        }

        [Fact]
        public void GroupBuy_RangeCheckAndExecute()
        {
            DataSet orders = new WT_USR_T1006_22ServerBll().GetWT_USR_T1006_22(PelnoTixFixture.User, "YT9000000006", "YT9000000010", 0, "WT_USR_T1006_22");
            Assert.Equal(5, orders.Tables[1].Rows.Count);
            Assert.Equal("未打印", orders.Tables[1].Select("订单编号 = 'DD1009'")[0]["异常状态"]);
            Assert.Equal("1", new WT_USR_T1006_26ServerBll().GetWT_USR_T1006_26("P02", PelnoTixFixture.User, "WT_USR_T1006_26").Tables[1].Rows[0][0]);
            Assert.Equal("0", new WT_USR_T1006_26ServerBll().GetWT_USR_T1006_26("P99", PelnoTixFixture.User, "WT_USR_T1006_26").Tables[1].Rows[0][0]);
            DataTable picked = new DataTable();
            picked.Columns.Add("序号", typeof(int));
            picked.Columns.Add("快递单号", typeof(string));
            picked.Columns.Add("订单编号", typeof(string));
            picked.Rows.Add(1, "YT9000000007", "DD1007");
            picked.Rows.Add(2, "YT9000000008", "DD1008");
            DataSet check = new DataSet();
            check.Tables.Add(picked.Copy());
            DataSet abnormal = new WT_USR_T1006_28ServerBll().GetWT_USR_T1006_28(check, PelnoTixFixture.User, "WT_USR_T1006_28");
            Assert.Equal(0, abnormal.Tables[1].Select("异常状态 <> ''").Length);
            DataSet run = new DataSet();
            run.Tables.Add(picked.Copy());
            DataSet done = new WT_USR_T1006_30ServerBll().GetWT_USR_T1006_30("P02", run, 1, "2.05", "WT_USR_T1006_30");
            Assert.Equal("1", done.Tables[1].Rows[0][0]);
            Assert.Equal(2.05m, Convert.ToDecimal(PelnoTixFixture.Scalar("SELECT 订单毛重 FROM pt_order WHERE 订单编号 = 'DD1008'")));
            Assert.Equal("已验货", new WT_USR_T1006_28ServerBll().GetWT_USR_T1006_28(check, PelnoTixFixture.User, "WT_USR_T1006_28").Tables[1].Rows[0]["异常状态"]);
        }

        [Fact]
        public void Ranking_CountsTodaysInspections()
        {
            new WT_USR_T1006_04ServerBll().SelectWT_USR_T1006_16("WT_USR_T1006_16", "DD1002", PelnoTixFixture.User, "", "");
            // Re-upload of saved data (重新上传订单) runs the same submit under WT_USR_T1006_04.
            DataSet again = new WT_USR_T1006_04ServerBll().SelectWT_USR_T1006_16("WT_USR_T1006_04", "DD1003", PelnoTixFixture.User, "", "");
            Assert.Equal("提交成功", again.Tables[1].Rows[0]["Msg"]);
            DataSet ds = new WT_USR_T1006_14ServerBll().SelectWT_USR_T1006_14(PelnoTixFixture.User, "WT_USR_T1006_14");
            Assert.Equal(3, ds.Tables.Count);
            Assert.Equal(2, Convert.ToInt32(ds.Tables[1].Rows[0]["验货订单数"]));
            Assert.Equal(2, ds.Tables[2].Rows.Count);
        }

        [Fact]
        public void GridLayout_IsSavedAndReadBack()
        {
            Waybill("YT9000000002");
            DevExpress.XtraGrid.Views.Grid.GridView view = Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(m_Form, "gvProduct");
            view.Columns["品牌"].Visible = false;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            m_Form.AddorUpdateColumnToLocal("验货订单明细样式", view.Columns, file);
            DevExpress.XtraGrid.Views.Grid.GridView other = new DevExpress.XtraGrid.Views.Grid.GridView();
            m_Form.SelectColumnFromLocal("验货订单明细样式", ref other, file);
            File.Delete(file);
            Assert.Equal(view.Columns.Count, other.Columns.Count);
            Assert.False(other.Columns.ColumnByFieldName("品牌").Visible);
        }
    }
}
