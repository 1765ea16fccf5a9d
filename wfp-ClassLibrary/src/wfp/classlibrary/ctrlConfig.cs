namespace wfp.classlibrary
{
    /// <summary>
    /// 控件的个人设置，保存在 wfpconfig.xml 的 wfpcontrol 节点下
    /// </summary>
    public static class ctrlConfig
    {
        /// <summary>
        /// 读设置，没有时返回默认值
        /// </summary>
        public static string Read_config(string key, string defaultValue)
        {
            string value = WFPConfig.xmlConfig_Read("wfpcontrol", key, "value");
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        public static void Save_config(string key, string value)
        {
            WFPConfig.xmlConfig_Save("wfpcontrol", key, "value", value);
        }
    }
}
