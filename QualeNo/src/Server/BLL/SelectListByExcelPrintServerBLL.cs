/*
 * Manages per-user Excel print templates kept on the server through WFPWS_DataSource. A user's
 * copy is named "自定模版_<workname>_<UserName>_<TemplateName>.xls" and the shared system copy
 * "<workname>_<TemplateName>.xls". Editing and previewing both rely on Btn_DownTemplate, which
 * saves a server file into the working directory and returns its name, falling back to the system
 * copy or to InitializationTemplate. Previewing first asks the server to write query data into the
 * template, then downloads it and opens it with the associated program. Uploading replaces the
 * user copy with a chosen local .xls after the user confirms.
 */
using System;
using System.Linq;
using QualeNo.Server.DAL;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Interop.Excel;
using wfp.Server;
using WFPPublic;
using TALVENO.Helper;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// Holds no state apart from the DAL instance used for the template list query.
    /// </summary>
    public class SelectListByExcelPrintServerBLL
    {
        /// <summary>
        /// 上传模版
        /// </summary>
        /// <param name="TemplateName">模版名称</param>
        public void Btn_UploadTemplate(string TemplateName, string workname, string UserName)
        {
            // Any answer other than Yes leaves the server template unchanged.
            DialogResult drResult = MessageBox.Show("是否更新覆盖服务器上的“" + TemplateName + "”模版吗？", "重新定义模版", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (drResult != DialogResult.Yes)
            {
                return;
            }
            string fileType;
            //如果office相应的COM组件已经是高版本(使用运行包后版本会变成2010),按高版本处理
            if (MyHelper.MSOfficeVersionNO >= 11)
            {
                // The file dialog is shown only when the detected Office version is 11 or higher;
                // otherwise the method does nothing.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "电子表格文件(*.xls)|*.xls";
                fileType = ".xls";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // FileShare.ReadWrite lets the file be read while another program, such as
                    // Excel, still has it open for writing.
                    System.IO.FileStream reader = new System.IO.FileStream(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] datas = new byte[reader.Length];
                    System.IO.BinaryReader breader = new System.IO.BinaryReader(reader);
                    breader.Read(datas, 0, datas.Length);
                    reader.Close();

                    string ret;
                    // With workname "W", UserName "u" and TemplateName "T", this gives
                    // "自定模版_W_u_T". The ".xls" extension is passed separately as fileType.
                    string filename = "自定模版_" + workname + "_" + UserName + "_" + TemplateName;
                    // The bytes are zipped before upload, and any error text comes back in ret.
                    string ret2 = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(datas), filename, fileType, out ret);
                    //第一次打开ws读取文件失败时再读一次
                    if (ret.Contains("未能识别 HTTP 头"))
                    {
                        // Retries once with the same data when the first response contains "未能识别
                        // HTTP 头".
                        ret2 = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(datas), filename, fileType, out ret);
                    }
                    // An empty ret means the upload succeeded.
                    if (!String.IsNullOrEmpty(ret))
                    {
                        MyHelper.ShowMessage("提示", ret, "模板更新");
                    }
                    else
                        MyHelper.ShowMessage("提示", "模板" + TemplateName + "更新成功。", "模板更新");
                }
            }
        }

        /// <summary>
        /// 编辑模版        
        /// </summary>
        /// <param name="FileID">文件编号</param>
        /// <param name="TemplateName">模版名称</param>
        public void Btn_EditTemplate(int FileID, string TemplateName, string workname, string UserName)
        {
            //1.0 打开选取的Excel模版
            string Filename = "自定模版_" + workname + "_" + UserName + "_" + TemplateName + ".xls";
            // Returns the local file name, or "" when the download fails. Starting a process with
            // an empty file name throws, which is caught below and shown as a missing file.
            string filenameString = Btn_DownTemplate(Filename, FileID, TemplateName, workname, UserName);
            try
            {
                //调用目录中相关联的应用程序来启动文件
                System.Diagnostics.Process pro = new Process();
                // Opening by file name hands the .xls to whatever program is associated with it.
                pro.StartInfo.FileName = filenameString;
                pro.Start();
            }
            catch
            {
                MyHelper.ShowMessage("错误", "文件打开失败，文件不存在！", "错误");
            }
        }

        /// <summary>
        /// 预览模板
        /// </summary>
        /// <param name="Filename">模板名</param>
        /// <param name="ds">数据集</param>
        public void Btn_PreviewTemplate(string Filename, int FileID, string TemplateName, string workname, string UserName, DataSet ds)
        {
            #region 1.0 处理点击打印问题

            //根据条件获取数据
            string strWhere = "[##]'类型','1'";
            DataSet objTable;
            string strErrText;
            // Fetches the print data with a fixed filter. Tables 1 and 2 are then renamed before
            // the DataSet is sent to the server with the template.
            objTable = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T0934_10", 0, strWhere, TALVENO.Helper.EdbPublic.loginuser, ds, out strErrText);
            if (!String.IsNullOrEmpty(strErrText))
            {
                MyHelper.ShowMessage("错误", "获取要打印的列表失败：" + strErrText, "错误");
                return;
            }
            objTable.Tables[1].TableName = "WT_USR_T0934_26";
            objTable.Tables[2].TableName = "WT_USR_T0934_28";

            #endregion

            #region 1.1 将要打印的列表数据写入服务器模板文件

            // The server merges the zipped DataSet into the stored template identified by Filename
            // and FileID; any error stops the preview.
            WFPWS_DataSource.WFP_SYS_DBStreamToFile("WFPSYS_File", "FileData", Filename, FileID, UserName, DataCtrl.ZipDataset(objTable), out strErrText);
            if (!String.IsNullOrEmpty(strErrText))
            {
                MyHelper.ShowMessage("错误", "最终生成Excel失败：" + strErrText, "错误");
                return;
            }

            #endregion

            //下载生成后的模板
            Btn_DownTemplate(Filename, FileID, TemplateName, workname, UserName);

            // The download's return value is not used; the file is opened by the Filename passed
            // in, which is the same name the download writes to when Filename is not empty.
            try
            {
                //调用目录中相关联的应用程序来启动文件
                System.Diagnostics.Process pro = new Process();
                pro.StartInfo.FileName = Filename;
                pro.Start();
            }
            catch
            {
                MyHelper.ShowMessage("错误", "文件打开失败，文件不存在！", "错误");
            }
        }

        /// <summary>
        /// 模板下载
        /// </summary>
        /// <param name="templateName">模板名</param>
        public string Btn_DownTemplate(string fliename, int FileID, string templateName, string workname, string UserName)
        {
            // Resolves which template to fetch, saves it in the working directory and returns the
            // saved name, or "" on failure.
            byte[] datas = null;
            //读取服务器的模版文件
            string excelFileName = "";
            string realFile = "自定模版_" + workname + "_" + UserName + "_" + templateName + ".xls";
            string sysFile = workname + "_" + templateName + ".xls";
            try
            {
                #region 1.0 读取默认模板文件
                //有就读取
                datas = WFPWS_DataSource.WFP_SYS_Download(fliename.Equals("") ? realFile : fliename, out excelFileName);
                if (!String.IsNullOrEmpty(excelFileName))
                {
                    MyHelper.ShowMessage("错误", "模板下载失败：" + excelFileName, "错误");
                    return "";
                }

                //将读取出来的文件留在客户端备份
                if (datas != null) //模板文件存在并且读取正确
                {
                    //写文件
                    FileStream file;
                    // If writing the local file fails, the error is swallowed and the method falls
                    // through to return "".
                    try
                    {
                        file = new FileStream((fliename.Equals("") ? realFile : fliename), FileMode.Create);
                        file.Write(datas, 0, datas.Length);
                        file.Close();
                        return (fliename.Equals("") ? realFile : fliename);
                    }
                    catch
                    { }
                }
                else//进行初始化没找到模板时建立模板
                {
                    //先下载系统已经存在的文件
                    datas = WFPWS_DataSource.WFP_SYS_Download(sysFile, out excelFileName);
                    // Reached when the user's copy has no data, so the system copy is tried.
                    // sysFile is returned even if that download also has no data and nothing is
                    // written.
                    if (!String.IsNullOrEmpty(excelFileName))
                    {
                        MyHelper.ShowMessage("错误", "系统模板下载失败：" + excelFileName, "错误");
                        return "";
                    }
                    if (datas != null)
                    {
                        FileStream file;
                        file = new FileStream(sysFile, FileMode.Create);
                        file.Write(datas, 0, datas.Length);
                        file.Close();
                    }
                    return sysFile;
                }

                #endregion
            }
            catch
            {
                //下载文件失败说明路径可能不存在或本地磁盘满或无权限,1.拷贝一个模板先,再重新下载   2.没有模板
                try
                {
                    //没找到用户自定义模板,则转而使用系统模板
                    if (InitializationTemplate(FileID, templateName, workname, UserName))
                    {
                        // After initialisation the user's copy realFile is downloaded again, even
                        // when a different fliename was requested.
                        datas = WFPWS_DataSource.WFP_SYS_Download(realFile, out excelFileName);
                        if (!(excelFileName == "")) //传递过来的错误不为空
                        {
                            MyHelper.ShowMessage("错误", "模板下载失败：" + excelFileName, "错误");
                            return "";
                        }
                        if (datas != null)
                        {
                            FileStream file;
                            file = new FileStream(realFile, FileMode.Create);
                            file.Write(datas, 0, datas.Length);
                            file.Close();
                        }
                        return realFile;
                    }
                }
                catch
                {
                }
            }

            // "" tells callers that no local file is available.
            return "";
        }

        /// <summary>
        /// 模板初始化
        /// </summary>
        /// <param name="templateName">模板名</param>
        public bool InitializationTemplate(int FileID, string templateName, string workname, string UserName)
        {
            // Sends an empty zipped DataSet to the server's file-write step under the user's
            // template name. The result is true only when no error text comes back.
            string Filename = "自定模版_" + workname + "_" + UserName + "_" + templateName + ".xls";
            try
            {
                string strErrText;
                DataSet objds = new DataSet();
                //模板文件名要先前端文件名大写，然后拼接
                WFPWS_DataSource.WFP_SYS_DBStreamToFile("WFPSYS_File", "FileData", Filename, FileID, UserName, DataCtrl.ZipDataset(objds), out strErrText);
                if (!String.IsNullOrEmpty(strErrText))
                {
                    MyHelper.ShowMessage("错误", "模板初始化失败：" + Environment.NewLine + strErrText, "错误");
                    return false;
                }
                return true;
            }
            catch
            {
                MessageBox.Show("Excel下载失败!" + '\n' + "可能原因:当前页面数据未正常显示,服务器权限配置不当,Excel模版。", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #region 查询电子表格模板列表

        /// <summary>
        /// One DAL instance is shared by this object's list queries; its err is read after each
        /// call.
        /// </summary>
        private SelectListByExcelPrintServerDAL sd = new SelectListByExcelPrintServerDAL();
        /// <summary>
        /// 查询电子表格模板列表并填充DataSet数据集
        /// </summary>
        /// <param name="strErr">执行存储过程出错时的详细报告</param>
        /// <returns>查询出的结果集</returns>
        public DataSet SelectListTemplates(ref string strErr)
        {
            // Runs the list query on work table "WT_USR_T0934_34" and hands back the DAL's error
            // text through strErr.
            DataSet objTable = sd.SelectListTemplates("WT_USR_T0934_34");
            //执行当前Action中的查询语句并返回异常消息
            strErr = sd.err;
            return objTable;
        }

        #endregion
    }
}
