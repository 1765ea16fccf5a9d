/*
 * A base handler whose overridable hooks are mostly empty. Only PostMsg does work: it passes the
 * message fields to ExcuteSql.RunLog and discards the out message, so callers get no feedback on
 * whether logging failed.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace DortaRo.Common
{
    public class DownInfoHandler:IDownInfoHadler
    {
        public virtual void Progress(DownLoaderInfo info, long a, long b, string KeyStr, string operation, string step, string RequestStr, string ResponeStr)
        {
           
        }
       
        public virtual void PostMsg(DownLoaderInfo info,string KeyStr, string operation, string step, string RequestStr, string ResponeStr)
        {
            string mes=null;
            ExcuteSql.RunLog(info, KeyStr, operation, step, RequestStr, ResponeStr, out mes);
        }
        public virtual void setDgv(int i, string returncodename)
        { }
        public virtual void SetGridViewDsDt(DataGridView dgv, DataTable dt, bool AutoCol)
        { 
           
        }

    }
}
