using System;

namespace TALVENO.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0401 仓库(下单库房)
    /// </summary>
    [Serializable]
    public class WFPUSER_T0401Model
    {
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string AC0016 { get; set; }
        /// <summary>
        /// 仓库名称(下单库房)
        /// </summary>
        public string AC0017 { get; set; }
    }
}
