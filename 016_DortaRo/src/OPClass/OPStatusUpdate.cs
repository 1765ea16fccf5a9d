using System;
using System.Reflection;
using System.Windows.Forms;
using DortaRo.Common;
using System.Data;

namespace DortaRo.OPClass
{
     class OPStatusUpdate
    {
        public DataRow Dr { get; set; }
        public void Execute(object obj, MethodInfo men1, threadList arr, string opType)
        {
            string shopId = Dr["店铺编号"].ToString();
            string zh = Dr["主帐号"].ToString();
            int time = 10; 
            // A failed parse sets time to 0, not 10, giving back-to-back calls with no wait.
            int.TryParse(Dr["同步间隔"].ToString(),out time);
            while (true)
            {
                if (men1 == null)
                {
                    Log.WriteLogs("", "", "OPStatusUpdate.Execute", "映射的方法为空", Application.StartupPath + "\\DRChange.log");
                }
                try
                {
                    // When men1 is null this throws, the catch reads men1.Name and throws again,
                    // so the removal below is not reached.
                    object varRet = men1.Invoke(obj, new object[] { Dr});
                    System.Threading.Thread.Sleep(time * 1000 * 60);
                }
                catch (Exception ex) 
                {
                    Log.WriteLogs("", "", "OPStatusUpdate.Execute", ex.Message + men1.Name, Application.StartupPath + "\\DRChange.log");
                    // On the first failure the entry is taken out of arr and the loop ends, so no
                    // retry is made.
                    threadList.Dispose(arr,zh,shopId,opType);
                    break;
                }
            }
        }
    }
}
