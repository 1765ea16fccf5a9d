/*
 * A GroupBox that, on construction, creates its own ControlRunMobile helper and passes itself to
 * it through SetRunMobileControl, keeping the helper in a field.
 */
using System.Windows.Forms;
using WFPPublic.ControlSetClass;

namespace wfp.classlibrary
{
    /// <summary>
    /// 可浮动分组框
    /// </summary>
    public class WFPDockPanel:GroupBox
    {
        private ControlRunMobile controlRunMobile;
        /// <summary>
        /// 构造函数
        /// </summary>
        public WFPDockPanel()
        {
            controlRunMobile = new ControlRunMobile();
            controlRunMobile.SetRunMobileControl(this);
        }
    }
}
