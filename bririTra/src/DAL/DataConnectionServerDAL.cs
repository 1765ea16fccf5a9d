/*
 * Serves as the base for data-access classes. Subclasses fill parm, and optionally updata, then
 * call one of the two wrappers. The wrappers serialize the parameters and forward the request to
 * the static WFPWS_DataSource service with the current login user, and any server error text comes
 * back in err.
 */
using bririTra.BLLCommon;
using DortaRo;
using DortaRo.Common;
using WFPPublic;
using System;
using System.Collections.Generic;
using System.Web;
using WFP_CS_WinFormControls;

using WFPPublic;
namespace bririTra.DAL
{
    /// <summary>
    ///二级链接客服端与客服端数据交互公共类
    /// </summary>
    class DataConnectionServerDAL
    {
        /// <summary>
        /// Holds the names and values for the next request; subclasses clear and refill it on each
        /// call.
        /// </summary>
        protected Dictionary<string, string> parm = new Dictionary<string, string>();

        public System.Data.DataSet updata;

        /// <summary>
        /// Each entry becomes [##]'key','value', with single quotes in the value doubled and a null
        /// value sent as empty; shopid = a'b gives [##]'shopid','a''b'.
        /// </summary>
        private string GetParam()
        {
            string param = "";
            foreach (string key in parm.Keys)
            {
                param += "[##]'" + key + "',";
                param += "'" + (parm[key] ?? "").Replace("'", "''") + "'";
            }
            return param;
        }
        public string err = "";
         /// <summary>
         /// Sets the static encryption fields before every call; those fields are shared by
         /// everything that uses WFPWS_DataSource.
         /// </summary>
         public System.Data.DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname)
         {
             //转码加密
             wfp.Server.WFPWS_DataSource.encryptcode1 = encryptMeg.Encrypt("ENCRYPT_CODE_1_PLACEHOLDER", "ENCRYPT_PASSWORD_PLACEHOLDER");
             wfp.Server.WFPWS_DataSource.encryptcode2 = encryptMeg.Encrypt("ENCRYPT_CODE_2_PLACEHOLDER", "ENCRYPT_PASSWORD_PLACEHOLDER");
             wfp.Server.WFPWS_DataSource.EncKey1 = "ENC_KEY_1_PLACEHOLDER";
             wfp.Server.WFPWS_DataSource.EncKey2 = "ENC_KEY_2_PLACEHOLDER";
             wfp.Server.WFPWS_DataSource.EncKey3 = "ENC_KEY_3_PLACEHOLDER";
             return wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(Objname, 0, GetParam(), wfp.classlibrary.WFPConfig.Login_Usr, updata, out err);
         }
         public System.Data.DataSet WFP_SYS_ExeWTInsertSQL(string Objname)
         {
             //转码加密
             wfp.Server.WFPWS_DataSource.encryptcode1 = encryptMeg.Encrypt("ENCRYPT_CODE_1_PLACEHOLDER", "ENCRYPT_PASSWORD_PLACEHOLDER");
             wfp.Server.WFPWS_DataSource.encryptcode2 = encryptMeg.Encrypt("ENCRYPT_CODE_2_PLACEHOLDER", "ENCRYPT_PASSWORD_PLACEHOLDER");
             wfp.Server.WFPWS_DataSource.EncKey1 = "ENC_KEY_1_PLACEHOLDER";
             wfp.Server.WFPWS_DataSource.EncKey2 = "ENC_KEY_2_PLACEHOLDER";
             wfp.Server.WFPWS_DataSource.EncKey3 = "ENC_KEY_3_PLACEHOLDER";
             // Unlike the select wrapper, this call does not send updata.
             return wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTInsertSQL(Objname, 0, GetParam(), wfp.classlibrary.WFPConfig.Login_Usr, out err);
         }
    }
}
