/*
 * Business-layer wrapper for moving print templates to and from the server: downloading a
 * template, downloading a shared system template, and uploading one. Each call uses a new
 * WFPUSER_T1818ServerDAL and sends the given data set. It copies the DAL's err into Err and
 * returns the reply, so Err shows only the outcome of the latest call.
 */
using System.Data;
using PelnoTix.Server.DAL;


namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// Table:WFPUSER_T1800 模板表     数据访问对象:WFPUSER_T1818ServerDAL
    /// </summary>
    public class WFPUSER_T1818ServerBLL
    {
        private string err = "";
        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                    return;
                err = value;
            }
        }
        public DataSet DownLoadPosModel(DataSet myst1)
        {
            WFPUSER_T1818ServerDAL T1818dal = new WFPUSER_T1818ServerDAL();
            DataSet myst2 = new DataSet();
            myst2 = T1818dal.DownLoadPosModel(myst1);
            Err = T1818dal.err;
            return myst2;
        }
        /// <summary>
        /// 下载公共模板
        /// </summary>
        public DataSet DownLoadSystemModel(DataSet myst1)
        {
            WFPUSER_T1818ServerDAL T1818dal = new WFPUSER_T1818ServerDAL();
            DataSet myst2 = new DataSet();
            myst2 = T1818dal.DownLoadSystemModel(myst1);
            Err = T1818dal.err;
            return myst2;
        }
        /// <summary>
        /// The template to upload travels inside myst1; the returned data set is the server's
        /// reply.
        /// </summary>
        public DataSet UploadPosModel(DataSet myst1)
        {
            WFPUSER_T1818ServerDAL T1818dal = new WFPUSER_T1818ServerDAL();
            DataSet myst2 = new DataSet();
            myst2 = T1818dal.UploadPosModel(myst1);
            Err = T1818dal.err;
            return myst2;
        }
    }
}
