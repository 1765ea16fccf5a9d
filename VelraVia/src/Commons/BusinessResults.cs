/*
 * Turns a return code into a message text read from the Exception section of the user's
 * Settings.ini, and holds a shared select-all flag.
 */
using System;

namespace VelraVia.Commons
{
    /// <summary>
    /// 应用程序处理结果类
    /// </summary>
    public class BusinessResults
    {
        #region 返回码
        /// <summary>
        /// 未知异常
        /// </summary>
        public const string EXCEPTION = "未知异常";
        #endregion
        private static bool _IsSelectAll;
        /// <summary>
        /// 返回码处理结果
        /// </summary>
        /// <param name="code">返回码</param>
        /// <returns>处理结果</returns>
        public static string Describe(string code)
        {
            string output = string.Empty;
            try
            {
                output = IniUtility.Read("Exception",code,BaseConfiger.SettingFilePath);
            }
            catch
            {
                // Any exception from the read, including one from building SettingFilePath, falls
                // back to the EXCEPTION text.
                output = BusinessResults.EXCEPTION;
            }
            return output;
        }
        /// <summary>
        /// 是否全选
        /// </summary>
        public static bool IsSelectAll
        {
            get { return _IsSelectAll; }
            set { _IsSelectAll = value; }
        }
    }
}
