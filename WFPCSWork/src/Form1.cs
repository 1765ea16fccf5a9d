using System.Windows.Forms;
namespace WFPCSWork
{
    /// <summary>
    /// 按钮插件测试窗口（CmdButPlugdemo.DoAction 以模式窗口打开）
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            this.Text = "Form1";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
