using System.Data;
using WFPPublic.BytesQuery;

namespace WFPPublic.BytesCQuery
{
    /// <summary>
    /// 数据集与字节的转换
    /// </summary>
    public static class OperatBytes
    {
        /// <summary>
        /// 数据集转为字节(BytesQuery.QueryDataSet 的格式,由 DataSetParse.Parse(bts, true, ...) 还原)
        /// </summary>
        public static byte[] ToArrayJ(DataSet ds)
        {
            return WFPPublic.BytesQuery.BytesQuery.QueryDataSet((byte)QueryType.NODataSet, ds);
        }
    }
}
