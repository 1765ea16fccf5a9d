using System.Drawing;

namespace wfp.Properties
{
    /// <summary>
    /// 程序资源（图片为空白占位）
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 窗口图标
        /// </summary>
        internal static Icon centaur
        {
            get { return SystemIcons.Application; }
        }

        /// <summary>
        /// 图片上传时的加载中占位图
        /// </summary>
        internal static Bitmap imageloading
        {
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 数据源（OLE DB）出错时加在错误信息前的说明
        /// </summary>
        internal static string oledberr
        {
            get { return "数据源连接出错，请稍后重试；如果仍然出错，请联系管理员。"; }
        }
    }
}
