using System.Windows.Forms;
using System.Xml.Serialization;
using wfp.classlibrary;

namespace bririTra
{
    /// <summary>
    /// 上一次重启信息
    /// </summary>
    class ExecInfo
    {
        /// <summary>
        /// 店铺Id
        /// </summary>
        public string shopId;
        /// <summary>
        /// 店铺名称+时间
        /// </summary>
        public string shopInfo;
        /// <summary>
        /// 时间段
        /// </summary>
        public int split;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime;
    }
}
