using System.Configuration;

namespace WFPCSBase.Properties
{
    /// <summary>
    /// 程序设置:SOAP 代理的默认地址(appSettings 键 WFPCSBase_localhost_WFPWS_DataSource)
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public string WFPCSBase_localhost_WFPWS_DataSource
        {
            get
            {
                string url = ConfigurationManager.AppSettings["WFPCSBase_localhost_WFPWS_DataSource"];
                return string.IsNullOrEmpty(url) ? "http://localhost:8700/WFPWS_DataSource.asmx" : url;
            }
        }
    }
}
