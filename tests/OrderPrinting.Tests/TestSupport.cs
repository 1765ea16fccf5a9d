using System.IO;
using System.Linq;
using System.Windows.Forms;
using wfp;
using WfpTestSupport;
using Xunit;

namespace OrderPrinting.Tests
{
    /// <summary>All test classes share one server.</summary>
    [CollectionDefinition("printing")]
    public class PrintingCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// The server stand-in (../Shared/WfpTestSupport.cs) with QualeNo.dll and TelraVo.dll put beside the test platform;
    /// removes the screen's UserData folder if the run made it.
    /// </summary>
    public class ServerFixture : ServerFixtureBase
    {
        public readonly string UserData;
        readonly bool m_MadeUserData;

        public ServerFixture()
            : base("printing", "QualeNo.dll", "TelraVo.dll")
        {
            UserData = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "UserData");
            m_MadeUserData = !Directory.Exists(UserData);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The screen keeps its settings, templates and print cache under the program folder's parent (UserData\<db>).
            if (m_MadeUserData) try { Directory.Delete(UserData, true); } catch { }
        }
    }

    /// <summary>Helpers: the message pump, the database, controls (../Shared/WfpTestSupport.cs).</summary>
    public abstract class Ui : UiBase
    {
        /// <summary>Reloads QualeNo's tables and demo rows (QualeNo/sql/01_tables.sql) with the mysql client.</summary>
        public static void ResetData()
        {
            Reload("QualeNo");
        }
    }

    /// <summary>Answers modal windows while a test runs (../Shared/WfpTestSupport.cs).</summary>
    public class DialogWatcher : DialogWatcherBase
    {
    }

    /// <summary>
    /// wfp.exe as a user runs it: log in, open 订单打印 (WK_USR_T0934) from the menu and press 打开 (the link whose table
    /// names the plug-in QualeNo.PrintAction), which shows the print screen.
    /// </summary>
    public class Program : ProgramBase
    {
        public Program(string address)
            : base(address)
        {
        }

        /// <summary>Opens the print screen; returns it once its template list has loaded.</summary>
        public QualeNo.PrintMainForm Open()
        {
            FormWork work = Main.StartWFPForm(Main.FindMenuNode("WK_USR_T0934"), "WK_USR_T0934", "订单打印");
            WFPPublic.IGrid g = null;
            Assert.True(Ui.Pump(() => (g = work.Controls.Find("DG_WT_USR_T0934_00", true).OfType<WFPPublic.IGrid>().FirstOrDefault()) != null
                && g.ViewSource != null && g.ViewSource.Count == 1), "订单打印没有打开");
            g.SetCurrent(0, g.ColumnIndex("工作"));
            ToolStrip ts = Ui.Find<ToolStrip>(work, "ToolStrip_WT_USR_T0934_00");
            ts.Items["Btn_WT_USR_T0934_Open"].PerformClick();
            QualeNo.PrintMainForm form = null;
            Assert.True(Ui.Pump(() => (form = Main.MdiChildren.OfType<QualeNo.PrintMainForm>().FirstOrDefault(f => f.Visible)) != null),
                "订单打印窗体没有打开：" + string.Join(" | ", wfp.classlibrary.WFPConfig.Errors.Select(e => e.Message)));
            Assert.True(Ui.Pump(() => QualeNo.PrintMainForm.LoadOk), "模板列表没有读到");
            Ui.Pump(500);
            return form;
        }
    }
}
