using System.Collections.Generic;

namespace PelnoTix
{
    /// <summary>
    /// 验货窗体用到的工作表名、本地保存文件名、共享状态和委托
    /// </summary>
    public partial class OrderInspectionMainForm
    {
        private const string WT_USR_T1006_02 = "WT_USR_T1006_02";   //按快递单号/订单号/分拣单号取验货数据
        private const string WT_USR_T1006_04 = "WT_USR_T1006_04";   //重新上传保存在本地的验货数据
        private const string WT_USR_T1006_06 = "WT_USR_T1006_06";   //重置验货
        private const string WT_USR_T1006_10 = "WT_USR_T1006_10";   //提交箱单
        private const string WT_USR_T1006_12 = "WT_USR_T1006_12";   //挂单
        private const string WT_USR_T1006_14 = "WT_USR_T1006_14";   //我的排名
        private const string WT_USR_T1006_16 = "WT_USR_T1006_16";   //提交验货

        /// <summary>
        /// 上传失败后保存验货数据的文件(程序目录下)
        /// </summary>
        public const string SaveExamineGoodsCompleted = "SaveExamineGoodsCompleted.xml";

        /// <summary>
        /// 已提交的框号
        /// </summary>
        public static List<string> SumbitList = new List<string>();

        /// <summary>
        /// 排名窗体是否已打开
        /// </summary>
        public static bool isshow = false;

        private delegate void myDelegate(string info);
        private delegate string GetTxt();
        private delegate void SaveExamineDatatoXmlFile();
    }
}
