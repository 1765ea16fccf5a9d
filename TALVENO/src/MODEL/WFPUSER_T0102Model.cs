using System;

namespace TALVENO.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0102 分销商
    /// </summary>
    [Serializable]
    public class WFPUSER_T0102Model
    {
        /// <summary>
        /// 分销商编码
        /// </summary>
        public string EC0139 { get; set; } = "";
        /// <summary>
        /// 分销商姓名
        /// </summary>
        public string EC0150 { get; set; } = "";
        /// <summary>
        /// 分销商名称
        /// </summary>
        public string AC0001 { get; set; } = "";
        /// <summary>
        /// 分销商类别
        /// </summary>
        public string AD0552 { get; set; } = "";
        /// <summary>
        /// 分销商级别
        /// </summary>
        public string AD0501 { get; set; } = "";
        /// <summary>
        /// 手机
        /// </summary>
        public string EC0514 { get; set; } = "";
        /// <summary>
        /// 积分
        /// </summary>
        public decimal AM0001 { get; set; }
        public long rowver { get; set; }

    }
}
