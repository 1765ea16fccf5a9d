using System.Linq;
using System.Windows.Forms;
using wfp;
using WfpTestSupport;
using Xunit;

namespace Finance.Tests
{
    /// <summary>All test classes share one server.</summary>
    [CollectionDefinition("finance")]
    public class FinanceCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>The server stand-in (../Shared/WfpTestSupport.cs) with BravaRio.dll put beside the test platform.</summary>
    public class ServerFixture : ServerFixtureBase
    {
        public ServerFixture()
            : base("finance", "BravaRio.dll")
        {
        }
    }

    /// <summary>Helpers: the message pump, the database, controls (../Shared/WfpTestSupport.cs).</summary>
    public abstract class Ui : UiBase
    {
        /// <summary>Reloads BravaRio's tables and demo rows (BravaRio/sql/01_tables.sql) with the mysql client.</summary>
        public static void ResetData()
        {
            Reload("BravaRio");
        }
    }

    /// <summary>Answers modal windows while a test runs (../Shared/WfpTestSupport.cs).</summary>
    public class DialogWatcher : DialogWatcherBase
    {
    }

    /// <summary>
    /// wfp.exe as a user runs it: log in, open 财务管理 (WK_BRAVARIO) from the menu, pick a form's row and press 打开
    /// (the link whose table names the plug-in BravaRio.FinanceAction).
    /// </summary>
    public class Program : ProgramBase
    {
        FormWork m_Work;

        public Program(string address)
            : base(address)
        {
        }

        /// <summary>Opens the form of row 名称 of the forms list; returns it once it shows.</summary>
        public T Open<T>(string name) where T : Form
        {
            if (m_Work == null || m_Work.IsDisposed)
            {
                m_Work = Main.StartWFPForm(Main.FindMenuNode("WK_BRAVARIO"), "WK_BRAVARIO", "财务管理");
                Assert.True(Ui.Pump(() => grid() != null && grid().ViewSource != null && grid().ViewSource.Count >= 12), "财务管理没有打开");
            }
            else
            {
                // Back to the 财务管理 window, as a click on it does.
                m_Work.Activate();
                Ui.Pump(200);
            }
            Assert.True(Ui.Pump(() => grid().RowCount() >= 12), "财务窗体列表没有行");
            WFPPublic.IGrid g = grid();
            int row = g.ViewSource.Cast<System.Data.DataRowView>().ToList().FindIndex(r => (string)r["名称"] == name);
            Assert.True(row >= 0, name);
            g.SetCurrent(row, g.ColumnIndex("名称"));
            Form[] before = Main.MdiChildren;
            ToolStrip ts = Ui.Find<ToolStrip>(m_Work, "ToolStrip_WT_BRAVARIO_Form");
            ts.Items["Btn_WT_BRAVARIO_Open"].PerformClick();
            T form = null;
            Assert.True(Ui.Pump(() => (form = Main.MdiChildren.OfType<T>().FirstOrDefault(f => f.Visible && !before.Contains(f))) != null),
                name + " 没有打开：" + string.Join(" | ", wfp.classlibrary.WFPConfig.Errors.Select(e => e.Message)));
            Ui.Pump(200);
            return form;
        }

        WFPPublic.IGrid grid()
        {
            return m_Work.Controls.Find("DG_WT_BRAVARIO_Form", true).OfType<WFPPublic.IGrid>().FirstOrDefault();
        }
    }
}
