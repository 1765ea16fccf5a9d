/*
 * Static settings and folder paths for the current account set and login user. The paths sit in a
 * UserData folder beside the startup folder and are keyed by ZendazoPublic.DBName, not by the
 * DBName field declared here. ConfigPathLogin is computed once, when the class is initialized, so
 * later changes to ZendazoPublic do not reach it.
 */
using System.Windows.Forms;
using TALVENO.Helper;

namespace QualeNo
{
    public class Config
    {
        /// <summary>
        /// 登录用户配置路径
        /// </summary>
        public static string ConfigPathLogin = "..\\UserData\\" + ZendazoPublic.DBName + "\\" + ZendazoPublic.loginuser;

        public static bool isWFP = true;

        public static string DBName = "edberp.";

        public static string User = "demo_user";

        /// <summary>
        /// 获取打印模板目录
        /// </summary>
        /// <returns></returns>
        public static string GetConfigPath()
        {
            // Uses the same parent-folder derivation as CommHelper.GetConfigPath: for C:\App\bin
            // it yields C:\App\UserData\<DBName>\打印模板\.
            string[] arrPath = Application.StartupPath.Split(new char[] { '\\', '/' });
            string strParentPath = "";
            for (int i = 0; i < arrPath.Length - 1; i++)
            {
                if (i == arrPath.Length - 2)
                    strParentPath += arrPath[i];
                else
                    strParentPath = strParentPath + arrPath[i] + "\\";
            }
            return strParentPath + "\\UserData\\" + ZendazoPublic.DBName + "\\打印模板\\";
        }

        /// <summary>
        /// 获取当前账套的配置目录
        /// </summary>
        /// <returns></returns>
        public static string GetConfigPathByConfig()
        {
            string[] arrPath = Application.StartupPath.Split(new char[] { '\\', '/' });
            string strParentPath = "";
            for (int i = 0; i < arrPath.Length - 1; i++)
            {
                if (i == arrPath.Length - 2)
                    strParentPath += arrPath[i];
                else
                    strParentPath = strParentPath + arrPath[i] + "\\";
            }
            // Unlike GetConfigPath, this result has no trailing separator, so callers must add one
            // before a file name.
            return strParentPath + "\\UserData\\" + ZendazoPublic.DBName;
        }
    }
}
