namespace WFPPublic
{
    /// <summary>
    /// 数字输入框的值类型
    /// </summary>
    public enum ValueTypes
    {
        Integer,
        Double
    }
}
