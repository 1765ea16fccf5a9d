namespace TelmeVo.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)SettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://erp-gateway.example:8888/datahubWeb/WMSSOAP2/WSERPService/ERP")]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        public string TelmeVo_MivoRa_CERPWSServiceService
        {
            get
            {
                return ((string)(this["TelmeVo_MivoRa_CERPWSServiceService"]));
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://ops.shop.example:8094/estore/services/PushExpressInfo")]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        public string WMS_GardaNor_PushExpressInfo
        {
            get
            {
                return ((string)(this["WMS_GardaNor_PushExpressInfo"]));
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://203.0.113.10:9012/order/BMLservices/BMLQuery")]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        public string WMS_GardaNorQuery_BMLQuery
        {
            get
            {
                return ((string)(this["WMS_GardaNorQuery_BMLQuery"]));
            }
        }
    }
}
