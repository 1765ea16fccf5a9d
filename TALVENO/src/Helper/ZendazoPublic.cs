using System.IO;
using System.Windows.Forms;
using wfp.classlibrary;

namespace TALVENO.Helper
{
    /// <summary>
    /// 客户端公共信息:登录用户、账套、本地目录和提示框
    /// </summary>
    public class ZendazoPublic
    {
        /// <summary>
        /// 登录用户
        /// </summary>
        public static string loginuser
        {
            get { return WFPConfig.Login_Usr; }
        }

        /// <summary>
        /// 账套(数据库)名称
        /// </summary>
        public static string DBName
        {
            get { return WFPConfig.getDBname(); }
        }

        public static string GetLoginUser()
        {
            return loginuser;
        }

        private static string userDataPath;

        /// <summary>
        /// UserData目录,默认为程序上一级目录下的UserData
        /// </summary>
        public static string UserDataPath
        {
            get { return userDataPath ?? Path.Combine(Path.GetDirectoryName(Application.StartupPath), "UserData"); }
            set { userDataPath = value; }
        }

        private static string CreatePath(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 当前账套、当前用户的配置目录(UserData\账套\用户\)
        /// </summary>
        public static string GetConfigPath()
        {
            return CreatePath(Path.Combine(Path.Combine(UserDataPath, DBName), loginuser));
        }

        /// <summary>
        /// 本地数据库目录(UserData\Order\)
        /// </summary>
        public static string GetDataPath()
        {
            return CreatePath(Path.Combine(UserDataPath, "Order"));
        }

        public static void ShowDialogMessage(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowMessage(string msg)
        {
            MessageBox.Show(msg);
        }

        /// <summary>
        /// 确认框:确定返回"1",取消返回"0"
        /// </summary>
        public static string ShowDialogMsgOKCancel(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK ? "1" : "0";
        }

        /// <summary>
        /// 编码表(编码,名称)整理成下拉框用的 Objname/objjc 两列;null 时为空表
        /// </summary>
        public System.Data.DataTable DataCode(System.Data.DataTable dt)
        {
            if (dt == null)
            {
                dt = new System.Data.DataTable();
            }
            if (!dt.Columns.Contains("Objname") && dt.Columns.Count > 0)
            {
                dt.Columns[0].ColumnName = "Objname";
            }
            if (!dt.Columns.Contains("objjc") && dt.Columns.Count > 1)
            {
                dt.Columns[1].ColumnName = "objjc";
            }
            if (!dt.Columns.Contains("Objname")) dt.Columns.Add("Objname");
            if (!dt.Columns.Contains("objjc")) dt.Columns.Add("objjc");
            return dt;
        }

        /// <summary>
        /// 窗体使用主窗体的图标
        /// </summary>
        public static void SetFormICO(Form form)
        {
            if (Application.OpenForms.Count > 0 && Application.OpenForms[0] != form)
            {
                form.Icon = Application.OpenForms[0].Icon;
            }
        }
    }

    /// <summary>
    /// ZendazoPublic的旧名称
    /// </summary>
    public class EdbPublic : ZendazoPublic
    {
    }
}
