/*
 * Holds process-wide static state (a thread count and a set of service URLs) and instance methods
 * that ask a service URL for its function list and then fetch a task list for each function row
 * through ExcuteSql. ExcuteAllOp only settles the thread count. GetServiceTask calls GetServiceFun
 * first and stops at once when that returns null.
 */
using System.Collections.Generic;
using System.Configuration;
using DortaRo.Common;
using System.Windows.Forms;
using System.Data;

namespace DortaRo
{
    class BaseExcuteThreadPool
    {
        /// <summary>
        /// Static, so every instance shares it; zero means it has not yet been read from
        /// configuration.
        /// </summary>
        private static int ThreadCount = 0;
        private static List<TaskList> myTaskList = new List<TaskList>();
        private static Dictionary<string, string> myWebUrl = new Dictionary<string, string>(); // 存从配置里的url
        private static Dictionary<string, string> myExitDic = new Dictionary<string, string>();

        /// <summary>
        /// 系统版本
        /// </summary>
        public string sys_version = "1";
        private string dbname = "edberp";
        private Dictionary<string, string> FunType = new Dictionary<string, string>();
        public void ExcuteAllOp(string dbname, string isservice, string version)
        {
            // Configuration is read only while the count is still zero, so a value once set is
            // kept for the life of the process.
            if (ThreadCount == 0)
            {
                int.TryParse(ConfigurationManager.AppSettings["threadcount"], out ThreadCount);
            }
            // A missing or non-numeric threadcount setting makes TryParse write 0, which this line
            // turns into the default of 50.
            if (ThreadCount == 0) ThreadCount = 50;
        }

        /// <summary>
        /// 获取配置更新
        /// </summary>
        /// <param name="configFile"></param>
        private void GetConfigUpdate(string configFile)
        {
            DataTable taskList = new DataTable();
            foreach (DataRow dr in taskList.Rows)
            {

                // Keyed by the URL itself, so a URL that repeats across rows is stored once; the
                // check avoids the duplicate-key exception that Add would throw.
                if (!myWebUrl.ContainsKey(dr["VIPServiceUrl"].ToString()))
                {
                    myWebUrl.Add(dr["VIPServiceUrl"].ToString(), dr["VIPServiceUrl"].ToString());
                }
            }
        }



        private void GetAllTask()
        {
        }

        /// <summary>
        /// 获取接口
        /// </summary>
        /// <param name="webUrl">WebUrl</param>
        /// <returns></returns>
        private DataTable GetServiceFun(string webUrl)
        {
            string errorMessage = "";
            DataSet ds = ExcuteSql.GetAutoOp(out errorMessage, webUrl);
            // Success is judged only by an empty error message; any error text makes the method
            // return null, which GetServiceTask treats as nothing to do.
            if (string.IsNullOrEmpty(errorMessage))
            {
                // Only the first table of the returned set is used.
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 获取功能配置
        /// </summary>
        /// <param name="webUrl"></param>
        private void GetServiceTask(string webUrl)
        {
            //获取接口
            DataTable fun = GetServiceFun(webUrl);
            if (fun == null) return;
            string errorMessage = "";
            DataSet ds = null;
            foreach (DataRow funRow in fun.Rows)
            {
                // Reset for each row so an error from the previous function does not carry over.
                errorMessage = "";
                //获取功能
                if (FunType.Count > 0)
                {
                    // An empty FunType acts as no filter and every function row is fetched; once
                    // it has entries, only rows whose 功能列表 value is one of its keys are fetched.
                    if (FunType.ContainsKey(funRow["功能列表"].ToString()))
                    {
                        ds = ExcuteSql.GetAutoList(funRow["功能列表"].ToString(), dbname, "1", sys_version, out errorMessage, webUrl);
                    }
                }
                else
                {
                    {
                        ds = ExcuteSql.GetAutoList(funRow["功能列表"].ToString(), dbname, "1", sys_version, out errorMessage, webUrl);

                    }

                }
            }
        }

    }
    /// <summary>
    /// 存系统配置变量
    /// </summary>
    public class TaskList
    {
        private string TaskId;
        private string WebUrl;
        private DataRow dr;
    }
}
