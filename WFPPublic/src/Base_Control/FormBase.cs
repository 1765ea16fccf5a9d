using System.Windows.Forms;

namespace WFPPublic.Base_Control
{
    /// <summary>
    /// 业务窗体的基类
    /// </summary>
    public class FormBase : Form
    {
    }
}
