/*
 * Print-template requests to the server. Each method sets the given data set as the inherited
 * updata and sends one request key: WT_USR_T0906_17 to download a template, _19 for the system
 * template, and _18 to upload.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using TALVENO.Server.DAL;


namespace PelnoTix.Server.DAL
{
    /// <summary>
    /// Table:WFPUSER_1820 单据模板信息    数据访问对象：WFPUSER_T1818ServerDAL
    /// </summary>
    public class WFPUSER_T1818ServerDAL : DataConnectionServerDAL
    {
        public DataSet DownLoadPosModel(DataSet myst1)
        {
            updata = myst1;
            return this.WTSelectDataSet("WT_USR_T0906_17");
        }
        public DataSet DownLoadSystemModel(DataSet myst1)
        {
            updata = myst1;
            return this.WTSelectDataSet("WT_USR_T0906_19");
        }
        //上传单据打印模板
        public DataSet UploadPosModel(DataSet myst1)
        {
            updata = myst1;
            return this.WTSelectDataSet("WT_USR_T0906_18");
        }
    }
}
