/*
 * Sends shop, trade and run-log requests to the server through shared base-class state. Most
 * methods blank err, clear parm and null updata. They then fill parm, sometimes attach a DataSet
 * through updata, and pass a key string to WFP_SYS_ExeWTSelectSQLOut, or WFP_SYS_ExeWTInsertSQL in
 * TradeToBusiness. Because parm and updata are instance fields, calls on one object must not
 * overlap. Several methods drop the last character of the configured database name before sending
 * it. InsertTradeRunMsg turns any exception into a log entry and a null result.
 */
using System;
using System.Data;
using System.Text;
using wfp.client;
using wfp.classlibrary;
using DortaRo.Common;
using System.Windows.Forms;

namespace bririTra.DAL
{
    class ClientTrade : DataConnectionServerDAL
    {
        public DataSet GetShopInfo()
        {
            err = null;

            parm.Clear();

            updata = null;

            //变量没有定义的时候需放在此处
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("Dbname", WFPConfig.getDBname());
            parm.Add("version", DortaRo.SysInfo.Version);

            return  WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_01");
        }

        public DataSet TradeToBusiness()
        {
            err = null;

            parm.Clear();

            updata = null;

            //变量没有定义的时候需放在此处
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("Dbname", WFPConfig.getDBname());
            parm.Add("version", DortaRo.SysInfo.Version);
            // The same key is also sent by TradeWrite, but there through the select call with a
            // DataSet attached.
            return WFP_SYS_ExeWTInsertSQL("WT_USR_T2018_02");
        }
        public DataSet clientTradeWrite(DataSet upds, string PlatForm, string ShopId, string runbattch,string tid)
        {
            err = null;

            parm.Clear();

            updata = null;

            string Dbname = WFPConfig.getDBname();
            // Drops the final character, so "abc1" becomes "abc". An empty name gives Substring a
            // length of -1 and throws, and a null name throws as well.
            Dbname = Dbname.Substring(0, Dbname.Length - 1);
            //变量没有定义的时候需放在此处
            parm.Add("tid", tid);
            parm.Add("PlatForm", PlatForm);
            parm.Add("Dbname", Dbname);
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("ShopId", ShopId);
            parm.Add("runbattch", runbattch);
            parm.Add("version", DortaRo.SysInfo.Version);
            updata = upds;
            // This is the TradeWrite pattern with an extra tid parameter and a different key.
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_18");
        }


        public DataSet TradeWrite(DataSet upds, string PlatForm,string ShopId, string runbattch)
        {
            err = null;

            parm.Clear();

            updata = null;

            string Dbname = WFPConfig.getDBname();
            Dbname = Dbname.Substring(0, Dbname.Length - 1);
            //变量没有定义的时候需放在此处
            parm.Add("PlatForm", PlatForm);
            parm.Add("Dbname", Dbname);
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("ShopId", ShopId);
            parm.Add("runbattch", runbattch);
            parm.Add("version", DortaRo.SysInfo.Version);
            updata = upds;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_02");
        }
        
        public DataSet GetDelTradeList(string Dbname,string ShopId, string type,string runbattch)
        {
            err = null;

            parm.Clear();

            updata = null;

            string Dbname1 = WFPConfig.getDBname();
            Dbname1 = Dbname1.Substring(0, Dbname1.Length - 1);
            //变量没有定义的时候需放在此处
            parm.Add("Dbname", Dbname);
            parm.Add("shopId", ShopId);
            parm.Add("type", type);
            parm.Add("runbattch", runbattch);
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_07");
        }

        public DataSet InsertTradeRunMsg(RunMsg rm, string runtype)
        {
            #region
            err = null;
            try
            {
                // Only text longer than 8000 characters is cut, and then down to 4000. A
                // 9000-character message becomes 4000 characters, while an 8000-character one is
                // kept whole. A null ExcuteMsg throws here and ends in the catch block.
                if (rm.ExcuteMsg.Length > 8000)
                {
                    rm.ExcuteMsg = rm.ExcuteMsg.Substring(0, 4000);
                }
                parm.Clear();

                updata = null;

                string Dbname = WFPConfig.getDBname();
                Dbname = Dbname.Substring(0, Dbname.Length - 1);

                //变量没有定义的时候需放在此处
                parm.Add("Dbname", rm.Dr["主帐号"].ToString());
                parm.Add("PlatForm", rm.Dr["平台类型"].ToString());
                parm.Add("shopid", rm.Dr["店铺编号"].ToString());
                parm.Add("starttime", rm.StartTime);
                parm.Add("endtime", rm.EndTime);
                parm.Add("excutestarttime", rm.ExcuteStartTime);
                parm.Add("excuteendtime", rm.ExcuteEndTime);
                parm.Add("success", rm.Success);
                parm.Add("excuterunmsg", rm.ExcuteRunMsg);
                parm.Add("excutemsg", rm.ExcuteMsg);
                parm.Add("runmodel", rm.RunModel);//原执行方式，现执行方式
                // A non-null fileNameList needs at least two entries. Otherwise the indexing below
                // throws and the catch block returns null.
                parm.Add("file1", rm.fileNameList == null ? "" : rm.fileNameList[0]);
                parm.Add("file2", rm.fileNameList == null ? "" : rm.fileNameList[1]);
                parm.Add("runbatch", rm.runbatch);
                // The runtype is sent with the fixed prefix "[数据]".
                parm.Add("runtype", "[数据]" + runtype);
                return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_08");
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder("");
                // Each Data entry is written as key:value, with no separator between entries.
                foreach (System.Collections.DictionaryEntry de in ex.Data)
                {
                    sb.Append(de.Key).Append(":").Append(de.Value);
                }

                string rqsj = "";
                string jsqsj = "";
                string json = "";
                // Writes the exception, target site, source, inner exception and Data text to
                // 同步订单.log in the startup folder. The three empty strings fill the leading
                // WriteLogs arguments.
                DortaRo.Common.Log.WriteLogs(rqsj, jsqsj, json, string.Format("写入执行结果{0}{1}{2}{3}{4}", ex, ex.TargetSite, ex.Source, ex.InnerException, sb.ToString()), string.Format(@"{0}\{1}.log", Application.StartupPath, "同步订单"), false);
                // Callers detect failure through the null return, not through an exception.
                err = "";
                return null;
            }
            #endregion
        }
        public DataSet GetServersTime()
        {
            // parm and updata are not reset here, so whatever the previous call left in them is
            // still set when this key is sent.
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_16");
        }
        public DataSet SerchMissorders(DataSet upds, string starttime, string endtime, string PlatForm, string ShopId)
        {
            err = null;

            parm.Clear();

            updata = null;


            string Dbname = WFPConfig.getDBname();
            Dbname = Dbname.Substring(0, Dbname.Length - 1);
            
            parm.Add("dbname", Dbname);
            parm.Add("starttime", starttime);
            parm.Add("endtime", endtime); 
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            parm.Add("version", DortaRo.SysInfo.Version); 
            // The rows in upds go along with the time window and the shop filter.
            updata = upds;

            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_17");
        }


        public DataSet GetSatteByPlatForm(string PlatForm)
        {
            err = "";
            // updata is not cleared here, so a DataSet left by an earlier call stays attached.
            parm.Clear();

            string Dbname = WFPConfig.getDBname();
            Dbname = Dbname.Substring(0, Dbname.Length - 1);
            parm.Add("dbname", Dbname);
            parm.Add("platform", PlatForm);
            parm.Add("version", DortaRo.SysInfo.Version); 
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_19");

        }

    }
}
