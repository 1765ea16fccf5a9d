using System.IO;
using System.Windows.Forms;
using DevExpress.XtraReports.UserDesigner;

namespace PelnoTix.Helper
{
    /// <summary>
    /// 报表设计器的保存命令:把编辑后的小票模板保存到本地 打印模板\pos.repx
    /// </summary>
    public class SaveCommandHandler : ICommandHandler
    {
        private XRDesignPanel panel;

        public SaveCommandHandler(XRDesignPanel panel)
        {
            this.panel = panel;
        }

        public bool CanHandleCommand(ReportCommand command)
        {
            return command == ReportCommand.SaveFile || command == ReportCommand.SaveAll || command == ReportCommand.SaveFileAs;
        }

        public void HandleCommand(ReportCommand command, object[] args, ref bool handled)
        {
            if (!CanHandleCommand(command) || panel.Report == null)
            {
                return;
            }
            string dir = Application.StartupPath + @"\打印模板";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            panel.Report.SaveLayout(dir + @"\pos.repx");
            panel.ReportState = ReportState.Saved;
            MessageBox.Show("模板已保存到本地。", "提示");
            handled = true;
        }
    }
}
