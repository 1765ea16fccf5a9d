namespace wfp.classlibrary
{
    /// <summary>
    /// 控件的应用对象:计算字段对象名、登录用户、软件版本
    /// </summary>
    public class WFPCtrlApp
    {
        /// <summary>
        /// 控件取数的对象名(字段的 FieldCode)
        /// </summary>
        public string WTableCtrl { get; set; }
        /// <summary>
        /// 登录用户
        /// </summary>
        public string Login_Usr { get; set; }
        /// <summary>
        /// 软件版本
        /// </summary>
        public string Vipsoftver { get; set; }
    }

    /// <summary>
    /// 带应用对象的控件(FormWork 建控件时设置 appCtrl)
    /// </summary>
    public interface IWFPCtrlApp
    {
        WFPCtrlApp appCtrl { get; set; }
    }
}
