namespace PelnoTix.Helper
{
    /// <summary>
    /// 中文处理帮助类(界面加载时创建,目前没有成员被调用)
    /// </summary>
    public class Chinese
    {
    }
}
