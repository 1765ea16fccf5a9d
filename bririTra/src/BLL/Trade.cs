/*
 * Asks a shop's platform plugin for customer trade data by order number and seller nick.
 * GetTradeClient validates the shop's settings and fills a parameter row. It then loads the
 * plugin's Trade class by reflection, invokes its GetTradeClient method, and passes the first
 * table of the result to BaseClass.UpdataDataTableCol before returning it. Validation failures and
 * an unsupported platform are reported through Progress and return null.
 */
using System;
using System.Data;
using DortaRo.Common;
using DortaRo;
using System.IO;
using System.Windows.Forms;
using bririTra.Model;
using System.Reflection;
using DevExpress.XtraTreeList.Nodes;
using WFPPublic;
using DortaRo;

namespace bririTra.BLL
{
    class Trade : DownInfoHandler
    {
        public DataSet GetTradeClient(ShopInfo shopInfo, string runbatch, string tid,string seller_nick)
        {
            string dllfilepath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            string errStr = null;
            // The checks run in order and only the first failure is reported; the 拍拍 platform
            // additionally requires an order number.
            if (string.IsNullOrEmpty(shopInfo.Key1))
            {
                errStr = "授权码为空!退出同步订单操作";
            }
            else if (string.IsNullOrEmpty(shopInfo.DllName))
            {
                errStr = string.Format("[{0}]平台服务端配置错误!退出当前操作", shopInfo.Platform);
            }
            else if (!File.Exists(dllfilepath))
            {
                errStr = string.Format("[{0}]文件不存在!退出当前操作", dllfilepath);
            }
            else if (string.IsNullOrEmpty(shopInfo.Name))
            {
                errStr = string.Format("店铺读取错误");
            }
            else if (shopInfo.Platform == "拍拍" && string.IsNullOrEmpty(tid))
            {
                errStr = string.Format("拍拍店铺只支持按订单编号查询!");
            }
            if (!string.IsNullOrEmpty(errStr))
            {
                SetMsg(errStr);
                return null;
            }
            DataRow dr = BaseClass.GetSysDr();
            // The main account is the database name minus its last character; an empty name makes
            // Substring throw.
            dr["主帐号"] = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length-1);
            dr["主帐号密码"] = shopInfo.accountPwd;
            dr["服务器"] = shopInfo.server;
            dr["操作帐号"] = wfp.classlibrary.WFPConfig.Login_Usr;
            dr["key1"] = shopInfo.Key1;
            dr["key2"] = shopInfo.Key2;
            dr["key3"] = shopInfo.Key3;
            dr["key4"] = shopInfo.Key4;
            dr["key5"] = shopInfo.Key5;
            dr["key6"] = shopInfo.Key6;
            // The query window runs from six days ago to now.
            dr["开始时间"] = System.DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            dr["结束时间"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            dr["类"] = "Trade";
            dr["方法"] = "GetTrade";
            dr["文件"] = "";
            dr["店铺编号"] = shopInfo.Code;
            dr["平台类型"] = shopInfo.Platform;
            dr["操作类型"] = "同步商品";
            dr["同步方式"] = "增量";
            dr["中转服务器"] = shopInfo.url_jump;
            dr["是否导入服务类产品"] = shopInfo.service_openStatus;
            dr["旺旺ID"] = shopInfo.Nick;
            dr["rdsid"] = shopInfo.Rdsid;
            dr["RDS服务器"] = shopInfo.url_jump;
            dr["是否启用"] =shopInfo.isStartRDS;
            dr["是否激活"] = shopInfo.isDownOrder;
         Type varclass1 = GetTypeByClassName(dllfilepath, "Trade");
            MethodInfo method1 = null;
            object SignClient = null;
            if (varclass1 != null)
            {
                SignClient = Activator.CreateInstance(varclass1, null);
                method1 = varclass1.GetMethod("GetTradeClient");
            }
            // A missing class and a missing method are treated the same way and reported as the
            // platform not supporting customer queries.
            if (varclass1 == null || method1 == null)
            {
                SetMsg(string.Format("当前平台[{0}]不支持客户查单！", shopInfo.Platform));
                return null;
            }
            // The argument order must match the plugin's GetTradeClient parameters; the third
            // argument is always an empty string.
            object[] parameters = new object[]{
                 dr,//dr
                 runbatch,
                 "",
                 tid,
                 seller_nick
                };
            DataSet dsRet = (DataSet)method1.Invoke(SignClient, parameters);
            // A null result from the plugin is passed on as null; a non-null result must hold at
            // least one table, or Tables[0] throws.
            if (dsRet == null)
            {
                return null;
            }
            BaseClass.UpdataDataTableCol(dsRet.Tables[0]);
            return dsRet;
        }

        /// <summary>
        /// 获得插件接口类
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        private static Type GetTypeByClassName(string filePath, string className)
        {
            Type type = null;
            try
            {
                // The type lookup matches the short name only and returns the first hit; any load
                // error is logged to rundebug.log and gives null.
                Assembly DLL = Assembly.LoadFrom(filePath);
                foreach (Type var in DLL.GetTypes())
                {
                    if (var.Name == className)
                    {
                        type = var;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, e.ToString()), Application.StartupPath + "\\rundebug.log", false);
            }
            return type;
        }

        private void SetMsg(string msg)
        {
            // Sends only the message text through the base Progress call.
            Progress(null, 0, 0, msg, null, null, null, null);
        }
    }
}
