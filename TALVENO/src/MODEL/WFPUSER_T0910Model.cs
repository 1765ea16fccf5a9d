using System;

namespace TALVENO.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0910 订单发票
    /// </summary>
    [Serializable]
    public class WFPUSER_T0910Model
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string AC0018 { get; set; }
        /// <summary>
        /// 发票类型
        /// </summary>
        public string ED1011 { get; set; }
        /// <summary>
        /// 发票抬头
        /// </summary>
        public string TC0262 { get; set; }
        /// <summary>
        /// 发票内容
        /// </summary>
        public string TC0035 { get; set; }
        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal EM0934 { get; set; }
    }
}
