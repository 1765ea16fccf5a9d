using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace wfp
{
    /// <summary>
    /// 模板单元格的信息（NPOIPrint 读模板时记录，填数据时按它建样式和取值）
    /// </summary>
    public class CellInfo
    {
        public int rowIndex { get; set; }
        public int colIndex { get; set; }
        public CellType cellType { get; set; }
        public string StringValue { get; set; }
        public double NumericValue { get; set; }
        public bool BoolValue { get; set; }
        public byte ErrorValue { get; set; }
        /// <summary>
        /// 标记 #表名.字段# 中的表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 标记中的字段名
        /// </summary>
        public string ColumnName { get; set; }
        public bool IsMasterTable { get; set; }
        public bool IsMultiRow { get; set; }
        public bool IsContains { get; set; }
        public bool IsTime { get; set; }
        public bool IsWapText { get; set; }
        public HorizontalAlignment Alignment { get; set; }
        public short DataFormat { get; set; }
        public HSSFFont Font { get; set; }
        /// <summary>
        /// 边框，没有下边框时为 null
        /// </summary>
        public BorderInfo Bi { get; set; }
    }

    /// <summary>
    /// 单元格边框
    /// </summary>
    public class BorderInfo
    {
        public BorderStyle Bottom { get; set; }
        public short BottomColor { get; set; }
        public BorderStyle Left { get; set; }
        public short LeftColor { get; set; }
        public BorderStyle Right { get; set; }
        public short RightColor { get; set; }
        public BorderStyle Top { get; set; }
        public short TopColor { get; set; }
    }
}
