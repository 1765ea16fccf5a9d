using System.Data;
using Newtonsoft.Json;

namespace RalviTo
{
    /// <summary>
    /// 申通申请单号(vip0009)的返回: data 为逗号分隔的运单号
    /// </summary>
    public class DeserializationApplyNum
    {
        public string success { get; set; }
        public string message { get; set; }
        public string data { get; set; }
    }

    /// <summary>
    /// 申通创建订单(vip0007)的报文: 每行一个对象, 列名即字段名
    /// </summary>
    public class jsonNewNumSTO
    {
        public string jsonNewNum(DataTable dt)
        {
            return JsonConvert.SerializeObject(dt, Formatting.None);
        }
    }

    /// <summary>
    /// 解析申通创建订单(vip0007)返回的结果数组
    /// </summary>
    public class analyzeReturn007DataTable
    {
        public static DataTable JsonTo007Dt(string json)
        {
            return JsonConvert.DeserializeObject<DataTable>(json);
        }
    }
}
