/*
 * Works out, and creates on demand, the folders and files where the app keeps per-user data: a
 * folder per logged-in user under UserData, a Settings.ini inside it, and grid layout XML files
 * named from the current tab type and a caller-given name. RootDir and SettingFilePath are cached
 * in static fields after their first read. UserDir is rebuilt and checked on every access.
 */
using System;
using System.Windows.Forms;
using wfp.classlibrary;

namespace VelraVia.Commons
{
    /// <summary>
    /// 应用程序默认配置
    /// </summary>
    public class BaseConfiger
    {
        /// <summary>
        /// 取当前登录用户的个人配置目录
        /// </summary>
        public static string UserDir
        {
            get
            {
                string output = System.IO.Path.Combine("UserData", WFPConfig.Login_Usr);
                if (!System.IO.Directory.Exists(output))
                    System.IO.Directory.CreateDirectory(output);
                return output;
            }
        }
        /// <summary>
        /// 取当前应用程序的根目录
        /// </summary>
        private static string _RootDir;
        /// <summary>
        /// 取当前应用程序的根目录
        /// </summary>
        public static string RootDir
        {
            get
            {
                if (!String.IsNullOrEmpty(_RootDir))
                    return _RootDir;
                _RootDir = AppDomain.CurrentDomain.BaseDirectory; //应用程序工作及初始目录
                if (!System.IO.Directory.Exists(_RootDir))
                    System.IO.Directory.CreateDirectory(_RootDir);
                return _RootDir;
            }
        }
        /// <summary>
        /// 取系统设置文件目录
        /// </summary>
        public static string SettingFilePath
        {
            get
            {
                if (!String.IsNullOrEmpty(_SettingFilePath))
                    return _SettingFilePath;
                // Cached on first access, so if Login_Usr changes later this still points at the
                // first user's Settings.ini. A missing file is created empty and its stream closed
                // at once.
                _SettingFilePath = System.IO.Path.Combine(UserDir, "Settings.ini");
                if (!System.IO.File.Exists(_SettingFilePath))
                    System.IO.File.Create(_SettingFilePath).Close();
                return _SettingFilePath;
            }
        }
        /// <summary>
        /// 取系统设置文件目录
        /// </summary>
        private static string _SettingFilePath;
        /// <summary>
        /// 适用于grid功能列设置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GridStyleFilePath(string name)
        {
            //grid列位置和状态根据订单类型来区分
            string output = System.IO.Path.Combine(UserDir, SelectedTabPage.TabType.ToString() + name + "_CSS.xml");

            // The name is TabType's text, then name, then "_CSS.xml", inside UserDir, so each tab
            // type keeps its own layout for the same grid name. No file is created here.
            return output;
        }
    }
}
