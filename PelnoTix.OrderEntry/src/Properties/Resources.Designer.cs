namespace PelnoTix.Properties
{
    /// <summary>
    /// 强类型资源类:购物车产品图片的默认图(Properties/Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("PelnoTix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 没有产品图片时显示的默认图
        /// </summary>
        internal static global::System.Drawing.Bitmap _default
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_default"); }
        }

        /// <summary>
        /// 没有产品图片时显示的默认图(galsanor账号)
        /// </summary>
        internal static global::System.Drawing.Bitmap dranolia1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dranolia1"); }
        }
    }
}
