/*
 * Validates a shop's plug-in settings, fills a request row for the category download, loads the
 * plug-in assembly from the DLL folder and calls its Category.GetCategory by reflection.
 * GetCategories drives the path: CheckErr, then CategoryOpInitDr, then GetDllMethod with
 * GetTypeByClassName, then Invoke, after which the plug-in's error text is copied out and the
 * first result table gets the numbering columns. Problems before the call are shown through SetMsg
 * and end with a null result.
 */
using System;
using System.Reflection;
using DortaRo;
using System.Data;
using System.IO;
using bririTra.bll;
using wfp.classlibrary.string_handler;
using DortaRo.Common;
using WFPConfig = wfp.classlibrary.WFPConfig;

namespace bririTra.BLL
{
    /// <summary>
    /// Downloads product categories through the plug-in's Category.GetCategory, called by
    /// reflection.
    /// </summary>
    class OPCategoryDown : DownInfoHandler
    {
        /// <summary>
        /// Creates a new plug-in instance on each call; CreateInstance needs a public parameterless
        /// constructor and, with no try here, its exceptions reach the caller. GetMethod gives null
        /// when no public method has that name.
        /// </summary>
        MethodInfo GetDllMethod(string className,string methodName, string dllName, out Type @var, out object classObj)
        {
            @var = null;
            classObj = null;
            string dllPath = IOCtrl.GetDllFilePath() + dllName;
            @var = GetTypeByClassName(dllPath,className);
            MethodInfo moded =null ;
            if (@var!=null)
            {
                classObj = Activator.CreateInstance(@var);
                moded = @var.GetMethod(methodName);

            }
            return moded;
        }
        /// <summary>
        /// Looks up a method on a type already resolved, without creating an instance.
        /// </summary>
        MethodInfo GetDllMethod(string methodName, Type @var)
        {
            MethodInfo moded = null;
            if (@var != null)
            {
                moded = @var.GetMethod(methodName);
            }
            return moded;
        }

        static Type GetTypeByClassName(string filePath, string className)
        {
            Type @var = null;
            try
            {
                // LoadFrom and GetTypes failures, such as a type that cannot be loaded, are caught
                // below and give null after a log line.
                Assembly assembly = Assembly.LoadFrom(filePath);

                //获取指定dll中所有类名
                foreach (Type type in assembly.GetTypes())
                {
                    //获取指定类名的类或Action
                    if (type.Name == className)
                    {
                        var = type;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, ex.ToString()), System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false);
            }
            return var;
        }

        /// <summary>
        /// Sends the text as a progress message with no row and zero counts through the inherited
        /// Progress.
        /// </summary>
        void SetMsg(string msg)
        {
            this.Progress(null, 0, 0, msg, "", "", "", "");
        }

        /// <summary>
        /// Checks Key1, then DllName, then the file, and reports only the first failure; null means
        /// all passed, so callers test with IsNullOrEmpty.
        /// </summary>
        string CheckErr(ShopInfo shopInfo)
        {
            string msg = null;
            string dllPath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            if (string.IsNullOrEmpty(shopInfo.Key1))
            {
                msg = "授权码为空!";
            }
            else
                if (string.IsNullOrEmpty(shopInfo.DllName))
            {
                msg = string.Format("[{0}]平台服务端配置错误!", shopInfo.Platform);
            }
            else
                    if (!File.Exists(dllPath))
            {
                msg = string.Format("[{0}]文件不存在!", dllPath);
            }
            return msg; 
        }


        DataRow CategoryOpInitDr(ShopInfo shopInfo)
        {
            DataRow dr = BaseClass.GetSysDr();
            // Trims one trailing character from the database name: "abc_" is sent as "abc"; an
            // empty name makes Substring throw.
            dr["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
            dr["主帐号密码"] = shopInfo.accountPwd;
            dr["服务器"] = shopInfo.server;
            dr["操作帐号"] = WFPConfig.LoginUsr;
            dr["key1"] = shopInfo.Key1;
            dr["key2"] = shopInfo.Key2;
            dr["key3"] = shopInfo.Key3;
            dr["key4"] = shopInfo.Key4;
            dr["key5"] = shopInfo.Key5;
            dr["key6"] = shopInfo.Key6;
            dr["类"] = "Category";
            dr["方法"] = "GetCategory";
            dr["文件"] = "";
            dr["店铺编号"] = shopInfo.Code;
            dr["平台类型"] = shopInfo.Platform;
            dr["操作类型"] = "下载类目";
            dr["旺旺ID"] = shopInfo.Nick;
            dr["中转服务器"] = shopInfo.url_jump;
            return dr;
        }


        public DataSet GetCategories(ShopInfo shopInfo,out string errmsg)
        {
            errmsg = string.Empty;
            // On a failed check errmsg stays empty and the text goes only to the progress message.
            string  msg = CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(msg))
            {
                SetMsg(msg);
                return null ;
            }
            DataRow syscol = CategoryOpInitDr(shopInfo);

            Type @var;
            object classObj;
            MethodInfo moded = GetDllMethod("Category", "GetCategory", shopInfo.DllName, out @var, out classObj);
            if (moded == null)
            {
                errmsg = string.Format("[{0}]Category.GetCategory 加载失败!", shopInfo.DllName);
                SetMsg(errmsg);
                return null;
            }
            string guid = DortaRo.Common.Md5.getGUID();
            string state = string.Empty;
            // Index 3 carries the plug-in's error text back; it is read after Invoke.
            object[] Param = new object[] { syscol, guid, state, msg };
            // Param order must match GetCategory's parameters; exceptions from the plug-in come
            // wrapped in TargetInvocationException and are not caught here.
            DataSet ds = (DataSet)moded.Invoke(classObj, Param);
             
             // msg is null when the call starts, so a non-null index 3 holds text the plug-in
             // wrote back.
             if (Param[3] != null)
             {
                 errmsg  = Param[3].ToString ();
             }

            // A null result means the download was cancelled; errmsg may still hold text.
            if (ds == null)
            {
                return ds; //取消下载.
            }
            // Tables[0] requires at least one table in the returned DataSet.
            BaseClass.UpdataDataTableCol(ds.Tables[0])  ;
            return ds;
        }


    }
}
