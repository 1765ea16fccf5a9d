namespace WFPPublic
{
    /// <summary>
    /// 提示框图标(IOctrl.MsgShow、Utility.ShowMessage 的 img 参数)
    /// </summary>
    public static class MessageIcon
    {
        public const int Information = 0;
        public const int Question = 1;
        public const int Warning = 2;
        public const int Error = 3;
    }
}
