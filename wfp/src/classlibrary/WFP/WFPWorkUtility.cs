/*
 * Runs two workflow form commands through WFPWSDataSource.WFP_SYS_ExeWTSQL, the close-form query
 * and the submit check, with the same retry and result rules. Each call repeats only while the
 * error text carries the network-problem marker and the count stays within WFPConfig.trytimes. A
 * remaining error, an empty result or an empty last table gives null, and only errMsg tells an
 * error from missing data.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace wfp.classlibrary.WFP
{
    class WFPWorkUtility
    {
        public static System.Data.DataTable ExeFormCloseSql(string User_Name, WFPPublic.WorkType startForm_WorkType,
            string flowName, string startForm_Objname, out string errMsg)
        {
            errMsg = null;
            System.Data.DataSet result = null;
            try
            {
                int trytimes = 0;
                WFPPublic.BytesQuery.ParaList para = new WFPPublic.BytesQuery.ParaList();
                // The parameter list is built once and reused by every retry; it carries the
                // database name from WFPConfig and the user.
                para.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
                para.AddParameter("WFPUSER", User_Name);
                do
                {
                    result = wfp.classlibrary.WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.CloseForm, startForm_WorkType, flowName,
                        startForm_Objname, 0, para, User_Name, out errMsg);
                    trytimes++;
                } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(errMsg) && errMsg.Contains("网络问题"));
                // An error still present after the retries wins over any data returned with it.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    return null;
                }
                if (result != null && result.Tables.Count > 0)
                {
                    // Only the last table of the result is checked and returned, and only when it
                    // has rows.
                    if (result.Tables[result.Tables.Count - 1] != null && result.Tables[result.Tables.Count - 1].Rows.Count > 0)
                    {
                        return result.Tables[result.Tables.Count - 1];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not thrown to the caller; their message goes out through errMsg
                // with a null result.
                errMsg = ex.Message;
                return null;
            }
        }

        public static System.Data.DataTable ExeFormStartCheckSql(string User_Name, WFPPublic.WorkType startForm_WorkType, string flowName, string startForm_Objname,
            WFPPublic.BytesQuery.ParaList keys, out string errMsg)
        {
            errMsg = null;
            System.Data.DataSet result = null;
            try
            {                               
                int trytimes = 0;
                do
                {
                    // Sends the caller's keys list unchanged as the query parameters, with the
                    // SubmitCheck command in place of CloseForm.
                    result = wfp.classlibrary.WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.SubmitCheck, startForm_WorkType, flowName,
                        startForm_Objname, 0, keys, User_Name, out errMsg);
                    trytimes++;
                } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(errMsg) && errMsg.Contains("网络问题"));
                if (!string.IsNullOrEmpty(errMsg))
                {
                    return null;
                }
                if (result != null && result.Tables.Count > 0)
                {
                    if (result.Tables[result.Tables.Count - 1] != null && result.Tables[result.Tables.Count - 1].Rows.Count > 0)
                    {
                        return result.Tables[result.Tables.Count - 1];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }
    }
}
