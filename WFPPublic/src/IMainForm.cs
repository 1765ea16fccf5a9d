namespace WFPPublic
{
    /// <summary>
    /// 业务系统主窗口(Utility.AppMainform)提供给其他模块的服务
    /// </summary>
    public interface IMainForm
    {
        /// <summary>
        /// 当前服务器名
        /// </summary>
        string CurrentServerName { get; }
        /// <summary>
        /// 当前登录用户
        /// </summary>
        string CurrentLoginUser { get; }
        /// <summary>
        /// 显示进度
        /// </summary>
        void ChangedProgress(object sender, string text, int total, int remain);
        /// <summary>
        /// 记录错误
        /// </summary>
        string SetError(string appName, string error, string sender, string module);
        /// <summary>
        /// 显示消息
        /// </summary>
        int ShowMessage(string strmsg, string strtitle, int img);
    }
}
