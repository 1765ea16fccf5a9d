using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using wfp;
using Xunit;

namespace WmsTests
{
    /// <summary>wfp.exe opens 第三方物流: log in, the menu's work W_WMS, its link button starts the WMS form (WMSAction).</summary>
    [Collection("backend")]
    public class ProgramTests : IDisposable
    {
        readonly Backend m_Backend;
        readonly List<string> m_Copied = new List<string>();
        MDIForm m_Main;

        public ProgramTests(Backend backend)
        {
            m_Backend = backend;
            backend.Reset();
            // The program loads its controls and plug-ins by file name from its start folder, which for the test host is
            // the test platform's folder: they are put there for the test and removed afterwards.
            string bin = Path.GetDirectoryName(new Uri(typeof(ProgramTests).Assembly.CodeBase).LocalPath);
            foreach (string name in new[] { "wfp-ClassLibrary.dll", "WFPCSWork.dll", "WareHouse.dll" })
            {
                string target = Path.Combine(Application.StartupPath, name);
                if (!File.Exists(target))
                {
                    File.Copy(Path.Combine(bin, name), target);
                    m_Copied.Add(target);
                }
            }
        }

        public void Dispose()
        {
            if (m_Main != null)
            {
                foreach (Form f in m_Main.MdiChildren) f.Dispose();
                m_Main.Dispose();
            }
            foreach (string f in m_Copied)
            {
                try { File.Delete(f); } catch { }
            }
        }

        [Fact]
        public void The_menu_work_opens_the_wms_form_inside_the_main_window()
        {
            FormLogin login = new FormLogin();
            login.ServerUrl = m_Backend.Address;
            login.UserName = "demo";
            login.Password = "demo123";
            Assert.True(login.Login(), login.Message);
            m_Main = new MDIForm();
            m_Main.Show();
            Wms.Pump(300);
            FormWork work = m_Main.StartWFPForm(m_Main.FindMenuNode("W_WMS"), "W_WMS", "第三方物流");
            ToolStrip strip = null;
            Assert.True(Wms.Pump(() => (strip = work.Controls.Find("ToolStrip_WT_WMS_Provider", true).OfType<ToolStrip>().FirstOrDefault()) != null
                && strip.Items.ContainsKey("Btn_WT_WMS_Form")), "第三方物流的工作没有打开");
            strip.Items["Btn_WT_WMS_Form"].PerformClick();
            Form wms = null;
            Assert.True(Wms.Pump(() => (wms = m_Main.MdiChildren.FirstOrDefault(f => f.GetType().FullName == "WareHouse.WareHouseForm.WMS")) != null), "WMS 没有打开");
            Assert.Equal("第三方物流", wms.Text);
            ToolStripComboBox partners = (ToolStripComboBox)wms.Controls.Find("toolStrip1", true).OfType<ToolStrip>().First().Items["tscb_StoreType"];
            Assert.True(Wms.Pump(() => partners.Items.Count == 11));
        }
    }
}
