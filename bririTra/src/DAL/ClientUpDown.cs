/*
 * Calls named server-side operations for the goods and image-stock data of one shop and platform.
 * Each method clears the inherited parameter dictionary and upload dataset, then adds the login
 * user, database name, shop id and platform. It optionally sets a dataset to upload and runs the
 * operation through WFP_SYS_ExeWTSelectSQLOut. UpdateLog first drops unselected rows and records
 * manual stock edits in 操作结果.
 */
using System.Data;
using System.Web;
using DortaRo.Common;
using DortaRo;
using System.Data;
using WFP_CS_WinFormControls;
using System.Windows.Forms;
using DortaRo.Common;
using DortaRo;

using WFPPublic;
namespace bririTra.DAL
{
    class ClientUpDown : DataConnectionServerDAL
    {/// <summary>
        /// 淘宝获得品类表
        /// </summary>
        /// <returns></returns>
        public DataSet GetGoodsList(string PlatForm, string ShopId)
        {
            // parm and updata are instance fields reused between calls. Clearing them keeps
            // earlier keys or data from being sent and stops Dictionary.Add from throwing on a
            // repeated key.
            parm.Clear();
            updata = null;
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string DBname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", DBname);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_03");
        }

        public DataSet GoodsWrite(DataSet ds, string PlatForm, string ShopId)
        {
            parm.Clear();
            updata = null;
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string DBname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", DBname);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            // The caller's dataset is uploaded together with the request.
            updata = ds;
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_04");
        }
        /// <summary>
        /// 校验修改日志
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateLog(DataSet ds, string PlatForm, string ShopId)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string oldvalue = ds.Tables[0].Rows[i]["原图片库存"].ToString();
                string newvalue = ds.Tables[0].Rows[i]["图片库存"].ToString();
                // A row counts as unselected when 选择 is "False" or empty; it is deleted and goes
                // away at the AcceptChanges below, so it is not uploaded.
                if (ds.Tables[0].Rows[i]["选择"].ToString() == "False" || ds.Tables[0].Rows[i]["选择"].ToString() == "")
                {
                    ds.Tables[0].Rows[i].Delete();
                    continue;
                }
                else
                {
                    // 原图片库存 "5" with 图片库存 "8" appends "{匹配产品,手动修改图片库存,旧值 5 新值8}", and an empty old
                    // value with new value "3" appends "{未匹配产品,手动修改图片库存为3}". Equal values or an
                    // empty new value add nothing.
                    if (oldvalue != newvalue && string.IsNullOrEmpty(oldvalue) == false && string.IsNullOrEmpty(newvalue) == false)
                    {
                        ds.Tables[0].Rows[i]["操作结果"] = ds.Tables[0].Rows[i]["操作结果"] + "{匹配产品,手动修改图片库存,旧值 " + ds.Tables[0].Rows[i]["原图片库存"] + " 新值" + ds.Tables[0].Rows[i]["图片库存"] + "}";
                    }
                    else if (string.IsNullOrEmpty(oldvalue) && string.IsNullOrEmpty(newvalue) == false)
                    {
                        ds.Tables[0].Rows[i]["操作结果"] = ds.Tables[0].Rows[i]["操作结果"] + "{未匹配产品,手动修改图片库存为" + ds.Tables[0].Rows[i]["图片库存"] + "}";
                    }
                }
            }
            ds.AcceptChanges();
            parm.Clear();
            updata = null;
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string DBname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", DBname);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            updata = ds;
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_05");
        }
        public DataSet AutoUpdateLog(DataSet ds, string PlatForm, string ShopId)
        {
            // Unlike UpdateLog, this neither filters rows nor adds notes; it only commits pending
            // changes and uploads the dataset to the same operation.
            ds.AcceptChanges();
            parm.Clear();
            updata = null;
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string DBname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", DBname);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            updata = ds;
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_05");
        }
        public DataSet GetProductStock(string PlatForm, string ShopId)
        {
            parm.Clear();
            updata = null;
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string DBname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", DBname);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_06");
        }
        public DataSet UPDataset()
        {
            parm.Clear();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            dt.Columns.Add("age");
            dt.Columns.Add("level");
            for (int i = 0; i < 5; i++)
            {
                DataRow dr = dt.NewRow();
                dr["name"] = "sample" + i.ToString();
                dr["age"] = i.ToString();
                dr["level"] = 10 - i;
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt.Copy());
            updata = ds;
            return this.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_04");
        }
    }
}
