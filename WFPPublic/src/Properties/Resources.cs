using System.Drawing;

namespace WFPPublic.Properties
{
    /// <summary>
    /// 程序资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 对话框图标
        /// </summary>
        internal static Icon centaur
        {
            get { return SystemIcons.Application; }
        }
    }
}
