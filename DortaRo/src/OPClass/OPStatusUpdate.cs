/*
 * Repeatedly calls a reflected status-update method for the shop in Dr, pausing 同步间隔 minutes after
 * each call. Any exception ends the loop and removes this worker's entry from the shared
 * threadList, and the method then returns.
 */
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
            // TryParse sets time to 0 when it fails, which is why the value is set again
            // afterwards.
            int time = 10; 
            // A failed parse keeps the default of 10 minutes between calls.
            if (!int.TryParse(Dr["同步间隔"].ToString(),out time)) time = 10;
            while (true)
            {
                if (men1 == null)
                {
                    Log.WriteLogs("", "", "OPStatusUpdate.Execute", "映射的方法为空", Application.StartupPath + "\\DRChange.log");
                }
                try
                {
                    // When men1 is null this throws, and the catch logs it and removes the entry.
                    object varRet = men1.Invoke(obj, new object[] { Dr});
                    // With 同步间隔 "5" this sleeps 5 * 1000 * 60 = 300000 ms; the pause follows the
                    // call, so the first call happens at once.
                    System.Threading.Thread.Sleep(time * 1000 * 60);
                }
                catch (Exception ex) 
                {
                    Log.WriteLogs("", "", "OPStatusUpdate.Execute", ex.Message + (men1 == null ? "" : men1.Name), Application.StartupPath + "\\DRChange.log");
                    // Removes the entry named opType + zh + shopId, which is the name this worker
                    // is expected to be listed under.
                    threadList.Dispose(arr,zh,shopId,opType);
                    break;
                }
            }
        }
    }
}
