using System.Windows.Forms;
using MIDETORPublic.ControlSetClass;

namespace midetor.classlibrary
{
    /// <summary>
    /// 可浮动分组框
    /// </summary>
    public class MIDETORDockPanel:GroupBox
    {
        private ControlRunMobile controlRunMobile;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MIDETORDockPanel()
        {
            // ControlRunMobile is attached to this group box from construction, so it is in place
            // before the box is shown.
            controlRunMobile = new ControlRunMobile();
            controlRunMobile.SetRunMobileControl(this);
        }
    }
}
