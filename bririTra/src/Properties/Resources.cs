using System.Drawing;

namespace bririTra.Properties
{
    /// <summary>
    /// 工具栏按钮图片（空白占位）
    /// </summary>
    internal static class Resources
    {
        /// <summary>执行</summary>
        internal static Bitmap execute { get { return new Bitmap(16, 16); } }
        /// <summary>查询</summary>
        internal static Bitmap search { get { return new Bitmap(16, 16); } }
        /// <summary>上架</summary>
        internal static Bitmap up { get { return new Bitmap(16, 16); } }
        /// <summary>下架</summary>
        internal static Bitmap down { get { return new Bitmap(16, 16); } }
        /// <summary>修改</summary>
        internal static Bitmap modify { get { return new Bitmap(16, 16); } }
        /// <summary>旗帜</summary>
        internal static Bitmap z13 { get { return new Bitmap(16, 16); } }
        /// <summary>刷新</summary>
        internal static Bitmap Refresh_Icon { get { return new Bitmap(16, 16); } }
    }
}
