/*
 * Sends pending-shipment orders to the EEIService web service. Init fills the shared task fields
 * through the base Set under 同步待发货单, and WaitTrade builds XML from the trade and item tables with
 * XmlMake.CreateWait_Trade, submits it through ImportOrderToExp and returns the service's reply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;
using DortaRo.EEIService;

namespace DortaRo.Common
{
    public class WaitTradeUpLoad : EdbDataCheck
    {
        public void Init(DataRow dr, string runbatch)
        {
            Set(dr, "同步待发货单", runbatch);
        }
        public string WaitTrade(DataRow dr, DataTable tradeTable, DataTable itemTable, Dictionary<string, int> dicList,out string filepath1, string runbatch)
        {
            // This log path has no platform or shop folder, unlike the paths Set builds, and it is
            // handed back through filepath1 whether or not the call succeeds.
            string filepath = string.Format(@"{0}{1}\{2}\{3}\{4}", path, dr["主帐号"].ToString(), "同步待发货单", "同步待发货单", DateTime.Now.ToString("yyyy-MM-dd"));
            filepath1 = filepath;
            string syncFlag = "";
            string xml = "";
            try
            {
                xml = XmlMake.CreateWait_Trade(tradeTable, itemTable, dicList);
                EEIService.EEIService eeiService = new EEIService.EEIService();
                syncFlag = eeiService.ImportOrderToExp("EDB", xml);
                return syncFlag;
            }
            catch (Exception ex)
            {
                // Errors are not thrown to the caller: the XML built so far (empty if
                // CreateWait_Trade failed) is logged, and a string starting with 失败： is returned.
                Log.WriteLogs("", xml, "ImportOrderToExp", string.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", ex.Message, ex.Source, ex.StackTrace), filepath + "_err", false);
                return "失败：" + ex.Message;
            }
            
        }


    }

}
