using System.Drawing;

namespace wfp.classlibrary.Properties
{
    /// <summary>
    /// 控件资源（空白占位图）
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 图片列加载中的占位图
        /// </summary>
        internal static Bitmap loadpicture
        {
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 浏览器控件的图标
        /// </summary>
        internal static Bitmap ie
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
