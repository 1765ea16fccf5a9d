/*
 * Manages print templates through WFPUSER_T1818ServerDAL: it saves template settings, deletes
 * templates by number, uploads template data and queries image files. Each method makes one DAL
 * call and then copies the DAL's error text into Err. The first three methods use their own fixed
 * work table; SelectImgFile passes the caller's name instead.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class WFPUSER_T1818ServerBLL
    {

        private string err = "";

        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return err; }
            set
            {
                if (this.err == value)
                    return;
                this.err = value;
            }
        }
        /// <summary>
        /// One work table per operation: save settings, delete by number, and upload.
        /// </summary>
        private string WorkTableName1 = "WT_USR_T0934_14";//保存模板到工作表
        private string WorkTableName2 = "WT_USR_T0934_21";//根据模板编号删除
        private string WorkTableName3 = "WT_USR_T0934_16";//上传模板

        public void AddorUpdateTemplateSettings(System.Data.DataTable table, string mbid, string hzid, string ecfjid, string dzhzd, string dzhzmxd)
        {
            WFPUSER_T1818ServerDAL WFPUSER_T1818DAL = new WFPUSER_T1818ServerDAL();
            // The table and the five id strings are forwarded unchanged; nothing is returned, so
            // Err is the only result.
            WFPUSER_T1818DAL.AddorUpdateTemplateSettings(WorkTableName1, table, mbid, hzid, ecfjid, dzhzd, dzhzmxd);

            this.Err = WFPUSER_T1818DAL.err;
        }

        /// <summary>
        /// 模板删除接口
        /// </summary>
        /// <param name="strTbName">false（批量）；true（单个）</param>
        /// <returns></returns>
        public System.Data.DataSet DeleteTemplateByTemplateNumber(string strTbName)
        {
            WFPUSER_T1818ServerDAL WFPUSER_T1818DAL = new WFPUSER_T1818ServerDAL();
            // strTbName is forwarded unchanged alongside the delete work table.
            System.Data.DataSet retDs = WFPUSER_T1818DAL.DeleteTemplateByTemplateNumber(WorkTableName2, strTbName);

            this.Err = WFPUSER_T1818DAL.err;
            return retDs;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="strUploadType"></param>
        /// <param name="rgbType"></param>
        /// <param name="dtUp"></param>
        /// <returns></returns>
        public System.Data.DataSet UploadTemplate(string strUploadType, string rgbType, System.Data.DataTable dtUp, string temptype)
        {
            WFPUSER_T1818ServerDAL WFPUSER_T1818DAL = new WFPUSER_T1818ServerDAL();
            // The upload type, rgbType, the table and temptype are forwarded unchanged, and the
            // reply DataSet is returned as is.
            System.Data.DataSet retDs = WFPUSER_T1818DAL.UploadTemplate(WorkTableName3, strUploadType, rgbType, dtUp, temptype);
            this.Err = WFPUSER_T1818DAL.err;
            return retDs;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="strTbName"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectImgFile(string strTbName)
        {
            WFPUSER_T1818ServerDAL WFPUSER_T1818DAL = new WFPUSER_T1818ServerDAL();
            // No fixed work table is supplied here; the caller's strTbName is the only argument.
            System.Data.DataSet retDs = WFPUSER_T1818DAL.SelectImgFile(strTbName);
            this.Err = WFPUSER_T1818DAL.err;
            return retDs;
        }


    }

}
