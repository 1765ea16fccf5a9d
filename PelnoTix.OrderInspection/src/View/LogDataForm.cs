using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PelnoTix.View
{
    /// <summary>
    /// 操作日志:按日期查看本地的验货日志
    /// </summary>
    public class LogDataForm : Form
    {
        private readonly DateTimePicker dtpDay = new DateTimePicker();
        private readonly TextBox txtLog = new TextBox();
        protected string LogKind = "验货日志";

        public LogDataForm()
        {
            Text = "操作日志";
            Name = "LogDataForm";
            ClientSize = new Size(700, 420);
            dtpDay.Name = "dtpDay";
            dtpDay.Format = DateTimePickerFormat.Short;
            dtpDay.Location = new Point(10, 8);
            dtpDay.ValueChanged += (s, e) => ShowLog();
            txtLog.Name = "txtLog";
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.WordWrap = false;
            txtLog.Location = new Point(10, 38);
            txtLog.Size = new Size(680, 372);
            txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(dtpDay);
            Controls.Add(txtLog);
            Load += (s, e) => ShowLog();
        }

        private void ShowLog()
        {
            string file = config.LogFile(LogKind, dtpDay.Value);
            txtLog.Text = File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8) : "当天没有" + LogKind + "。";
        }
    }

    /// <summary>
    /// 验货错误信息:按日期查看本地的验货错误日志
    /// </summary>
    public class ErrLogDataForm : LogDataForm
    {
        public ErrLogDataForm()
        {
            Text = "验货错误信息";
            Name = "ErrLogDataForm";
            LogKind = "验货错误日志";
        }
    }
}
