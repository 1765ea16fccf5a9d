/*
 * Exchanges warehouse documents with a partner warehouse over FTP. Outbound methods read pending
 * products, shipments, returns-to-stock and factory returns through GetData, write the result to a
 * timestamped file, upload it, and confirm the batch back to the database. Inbound methods
 * download result files from the FTP server, parse them, load the CSV through GetData and report
 * the query's message. Both directions run the same stored query and differ only by the
 * operation-type string, so the type literals here must match the cases in CreateUpLoadFile and
 * GetFtpFile. Failures come back as message strings through PostMsg and return values, not as
 * exceptions.
 */
namespace WareHouse.Daldanor
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using WareHouse;
    using WareHouse.common;

    public class Itochu : PubDelegate
    {
        /// <summary>
        /// Sent as the warehouse-type value in every query; the same text is also hard-coded into
        /// the local UserData folder paths below, so both must change together.
        /// </summary>
        private const string shopType = "伊藤忠";
        private const int split = 8;
        private const string codeType = "UTF-8";
        private const string ServerIP = "";
        private const string SerName = "";
        private const string SerPwd = "";
        /// <summary>
        /// The public methods take their own DBSwitch and UserName arguments, which shadow these
        /// fields.
        /// </summary>
        private string DBSwitch;
        /// <summary>
        /// Shared across GetFtpFile calls: its FileSize and ResponseString are read right after
        /// each OpenDownload, so they describe only the latest download.
        /// </summary>
        private FTPDemo ftpdemo = new FTPDemo();
        private string UserName;
        /// <summary>
        /// Used only by CreateUpLoadFile to confirm an uploaded batch.
        /// </summary>
        private WuLiuDs wlds = new WuLiuDs();

        public Itochu(string DBSwitch, string UserName)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
        }

        public Itochu()
        {
        }
        //同步产品信息
        public DataTable GetProductData(string DBSwitch, string UserName)
        {
            string err = null;                   
            DataSet ds = new DataSet();
            ds = this.GetData("", DBSwitch, UserName, "创建产品", out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return null;
            }
            // A single returned table is treated as "nothing to sync", as the else branch logs.
            if (ds.Tables.Count > 1)
            {
                string FilePath = "伊藤忠\\创建产品";
                // CreateUpLoadFile returns either the file name or an error text, and either one
                // is logged as the file.
                string file = this.CreateUpLoadFile(DBSwitch, UserName, ds, ".im", "创建产品", FilePath);
                Data_Logs.DataLogsFile(DBSwitch, UserName, "同步产品信息", file, "同步到伊藤忠产品信息", "");
            }
            else
            {
                Data_Logs.DataLogsFile(DBSwitch, UserName, "同步产品信息", "没有获取到提交到伊藤忠的产品信息，当前没有新产品信息需要同步到伊藤忠", "同步到伊藤忠产品信息", err);
            }
            // Table 1 when there was data to send, otherwise table 0.
            return ds.Tables.Count > 1 ? ds.Tables[1] : ds.Tables[0];
        }

        public DataTable SubmitTrade(string DBSwitch, string UserName)
        {
            string err = null;
            DataSet ds = this.GetData("", DBSwitch, UserName, "读取发货", out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return null;
            }
            if (ds.Tables.Count > 1)
            {
                string FilePath = "伊藤忠\\提交发货单";
                string[] array = new string[] { "Interface_Record_ID", "ERP_Order_Line_Num", "User_def3" };
                // Runs on table 2 before CreateUpLoadFile, so whatever it changes in the data set
                // goes into the upload; this path needs at least three tables.
                Data_Logs.SetOrderNum(ds.Tables[2], "Interface_Link_ID", array);               
                // The ".sh" extension with this operation type produces a file named Deliver_ plus
                // a 14-digit timestamp plus ".sh".
                string file = this.CreateUpLoadFile(DBSwitch, UserName, ds, ".sh", "出库指示", FilePath);
                Data_Logs.DataLogsFile(DBSwitch, UserName, "上传发货单", file, "上传到伊藤忠的发货单", "");
                
                this.PostMsg("上传发货单：" + file + "\n");
            }
            else
            {
                Data_Logs.DataLogsFile(DBSwitch, UserName, "获取发货单", "没有获取到提交到伊藤忠的发货单,检查是否有正常订单或产品是否及时更新到伊藤忠仓储", "提交到伊藤忠的发货单", err);
            }
            return ds.Tables.Count > 1 ? ds.Tables[1] : ds.Tables[0];
        }
        //创建入库单
        public DataTable SubmitStockTrade(string DBSwitch, string UserName)
        {
            string err = null;
            string op = null;
            DataSet ds = this.GetData("", DBSwitch, UserName, "读取退货入库单", out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return null;
            }
            if (ds.Tables.Count > 1)
            {
                string[] array = new string[] { "Interface_Record_ID", "User_def3" };
                Data_Logs.SetOrderNum(ds.Tables[2], "Interface_Link_ID", array);
                
                string FilePath = "伊藤忠\\创建入库单";
                string file = this.CreateUpLoadFile(DBSwitch, UserName, ds, ".rc", "退货指示", FilePath);
                Data_Logs.DataLogsFile(DBSwitch, UserName, "上传退货入库单", file, "上传到伊藤忠的退货入库单", "");
                this.PostMsg("上传退货入库单：" + file + "\n");
            }
            else
            {
                Data_Logs.DataLogsFile(DBSwitch, UserName, "获取退货入库单", "没有获取到提交到伊藤忠的退货入库单,检查是否需要提交的退货入库单或产品是否及时更新到伊藤忠仓储", "提交到伊藤忠的退货入库单", op);
            }
            // Returns table 0 in both branches, unlike the sibling methods.
            return ds.Tables[0];
        }

        public DataTable SubmitReturnStock(string DBSwitch, string UserName)
        {
            string err = null;
            string op = null;
            DataSet ds = this.GetData("", DBSwitch, UserName, "读取返厂单", out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return null;
            }
            if (ds.Tables.Count > 1)
            {
                string[] array = new string[] { "Interface_Record_ID", "ERP_Order_Line_Num", "User_def3" };
                Data_Logs.SetOrderNum(ds.Tables[2], "Interface_Link_ID", array);
                
                string FilePath = "伊藤忠\\创建返厂单";
                // Factory returns reuse the ".sh" extension but get the ReturnNote_ prefix.
                string file = this.CreateUpLoadFile(DBSwitch, UserName, ds, ".sh", "返厂指示", FilePath);
                Data_Logs.DataLogsFile(DBSwitch, UserName, "上传返厂单", file, "上传到伊藤忠的返厂单", "");
                this.PostMsg("上传返厂单：" + file + "\n");
            }
            else
            {
                Data_Logs.DataLogsFile(DBSwitch, UserName, "获取返厂单", "没有获取到提交到伊藤忠的返厂单,检查是否需要提交的返厂单或产品是否及时更新到伊藤忠仓储", "提交到伊藤忠的返厂单", op);
            }
            return ds.Tables.Count > 1 ? ds.Tables[1] : ds.Tables[0];
        }

        public string GetSendTrade(string DBSwitch, string UserName)
        {
            string err;
            string file = this.GetFtpFile(".shupl", "出库实绩", DBSwitch, UserName, out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return ("下载出库实绩失败，错误：" + err);
            }
            // GetFtpFile returns a .csv path only for a single match; any other outcome is a
            // message without ".csv", which is passed straight back to the caller.
            if ((file == "") || (file.IndexOf(".csv") <= 0))
            {
                return file;
            }
            string op = null;
            // A non-empty file makes GetData upload the CSV before it runs the query.
            DataSet ds = this.GetData(file, DBSwitch, UserName, "出库实绩", out op);
            if (!string.IsNullOrEmpty(op))
            {
                this.PostMsg(op);
                return ("读取出库实绩csv文件失败，错误：" + op);
            }
            // The first cell of table 1 carries the query's result message.
            this.PostMsg(ds.Tables[1].Rows[0][0].ToString());
            return ds.Tables[1].Rows[0][0].ToString();
        }
        //返厂实绩
        public string GetReturnStock(string DBSwitch, string UserName)
        {
            string err;
            string file = this.GetFtpFile(".dhupl", "返厂实绩", DBSwitch, UserName, out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return ("下载返厂实绩失败，错误：" + err);
            }
            if ((file == "") || (file.IndexOf(".csv") <= 0))
            {
                return file;
            }
            string op = null;
            DataSet ds = this.GetData(file, DBSwitch, UserName, "返厂实绩", out op);
            if (!string.IsNullOrEmpty(op))
            {
                this.PostMsg(op);
                return ("读取返厂实绩csv文件失败，错误：" + op);
            }
            this.PostMsg(ds.Tables[1].Rows[0][0].ToString());
            return ds.Tables[1].Rows[0][0].ToString();
        }
        //退货实绩
        public string GetSendStock2(string DBSwitch, string UserName)
        {
            string err;
            string file = this.GetFtpFile(".rcupl", "退货入库实绩", DBSwitch, UserName,out err);
            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return ("下载退货入库实绩失败，错误：" + err + "\n");
            }
            if ((file == "") || (file.IndexOf(".csv") <= 0))
            {
                return file;
            }
            string op = null;
            DataSet ds = this.GetData(file, DBSwitch, UserName, "退货入库实绩",out op);
            if (!string.IsNullOrEmpty(op))
            {
                this.PostMsg(op);
                return ("读取退货入库csv文件失败，错误：" + op + "\n");
            }
            // Returns two result messages, from table 1 and table 2, joined by a comma.
            this.PostMsg(ds.Tables[1].Rows[0][0].ToString() + "," + ds.Tables[2].Rows[0][0].ToString());
            return ds.Tables[1].Rows[0][0].ToString() + "," + ds.Tables[2].Rows[0][0].ToString();
        }
        //日在库实绩
        public string GetWareHouse(string DBSwitch, string UserName)
        {
            string err;
            string file = this.GetFtpFile(".upl", "日在库实绩", DBSwitch, UserName, out err);

            if (!string.IsNullOrEmpty(err))
            {
                this.PostMsg(err);
                return ("下载日在库实绩失败，错误：" + err + "\n");
            }
            // For this type GetFtpFile returns a .csv path however many files matched, so this
            // check passes even when nothing was downloaded.
            if ((file == "") || (file.IndexOf(".csv") <= 0))
            {
                return file;
            }
            string op = null;
            DataSet ds = this.GetData(file, DBSwitch, UserName, "日在库实绩", out op);
            if (!string.IsNullOrEmpty(op))
            {
                this.PostMsg(op);
                return ("生成日在库实绩csv文件失败，错误：" + op + "\n");
            }
            this.PostMsg(ds.Tables[1].Rows[0][0].ToString());
            // The query's message is only posted; the caller always gets this fixed reminder that
            // the daily stock step has to be run by hand.
            return "日在库实绩csv数据已经同步到数据库，需手动执行日在库！";
        }

        /// <summary>
        /// Returns the uploaded file name on success and an error text otherwise; callers can only
        /// tell the two apart by their content.
        /// </summary>
        private string CreateUpLoadFile(string DBSwitch, string UserName, DataSet ds, string FileType, string OperationType, string FilePath)
        {
            // For example, type ".SH" gives a name made of the 14-digit local timestamp followed
            // by ".sh"; the switch then adds the prefix.
            string filename = DateTime.Now.ToString("yyyyMMddHHmmss") + FileType.ToLower();
            string type = "";
            switch (OperationType)
            {
                case "出库指示":
                    filename = "Deliver_" + filename;
                    type = "发货更新";
                    break;
                case "返厂指示":
                    filename = "ReturnNote_" + filename;
                    type = "返厂更新";
                    break;
                case "退货指示":
                    // Return-to-stock files share the Deliver_ prefix with shipments and differ
                    // only by their extension.
                    filename = "Deliver_" + filename;
                    type = "退货入库更新";
                    break;
                case "创建产品":
                    filename = "Item_" + filename;
                    type = "商品更新";
                    break;
                default:
                    filename = "error";
                    break;
            }
            // An unknown operation type returns before any local file or FTP work happens.
            if (filename == "error")
            {
                return "提交操作类型错误";
            }
            try
            {
                // Clears old local files with the same extension (the text after the dot, e.g.
                // "sh") before writing the new one.
                Data_Logs.DeleteFile(@"..\UserData\伊藤忠", FileType.Substring(FileType.IndexOf('.') + 1));
                // The file is written under FilePath and uploaded from ..\UserData\ plus FilePath,
                // so these two paths must stay aligned.
                Data_Logs.CreateDataFile(ds, 1, FilePath + @"\" + filename, split, codeType, "", false);
                FTPDemo demo = new FTPDemo("", "", "");
                bool flag = demo.OpenUpload(@"..\UserData\" + FilePath + @"\" + filename, @"\E_U\" + filename);
                if (flag)
                {
                    // The batch key is the first cell of the last table. It is confirmed only
                    // after a successful upload, and any non-empty return counts as failure.
                    string errstr = this.wlds.ReturnData(DBSwitch, UserName, ds.Tables[ds.Tables.Count - 1].Rows[0][0].ToString(), type);
                    if (!string.IsNullOrEmpty(errstr))
                    {
                        return (type + "操作失败");
                    }
                }
                else
                {
                    return ("上传" + type + "类型文件失败");
                }
            }
            catch (Exception exception)
            {
                // The exception message is returned in place of a file name.
                return exception.Message;
            }
            return filename;
        }

        /// <summary>
        /// Fixes the shop type to the class constant and the shop name to empty. On failure it
        /// returns null and sets err, so callers must check err before using the data set.
        /// </summary>
        public DataSet GetData(string file, string DBSwitch, string UserName, string type, out string err)
        {
            string str;
            err = null;
            DataSet set = this.GetData(file, DBSwitch, UserName, type, "伊藤忠", "", out str);
            if (!string.IsNullOrEmpty(str))
            {
                err = str;
                return null;
            }
            return set;
        }

        public DataSet GetData(string file, string DBSwitch, string UserName, string type, string shoptype, string shopname, out string err)
        {
            string str;
            err = null;
            string uploadResult = "";
            // Outbound methods pass an empty file, so only the inbound methods upload a CSV here.
            if (!string.IsNullOrEmpty(file))
            {
                uploadResult = Data_Logs.UpLoad_DataFile(file, UserName, shoptype, type);
            }
            string param = "WT_USR_A2093_06";
            int odbcData = 0;
            // The parameter string is name/value pairs separated by [##], with DBSwitch last; for
            // type "读取发货" it begins '操作类型','读取发货'[##]'库房代码',''[##]'仓库类型', followed by the shop
            // type.
            DataSet set = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(param, odbcData, "'操作类型','" + type + "'[##]'库房代码',''[##]'仓库类型','" + shoptype + "'[##]" + DBSwitch, UserName, out str);
            if (!string.IsNullOrEmpty(str))
            {
                err = str;
                return null;
            }
            return set;
        }

        /// <summary>
        /// Maps the type to a file-name prefix and a target column list, downloads every matching
        /// file from Y_U, and returns a CSV path or a message; err is set only for an unknown type
        /// or an exception.
        /// </summary>
        private string GetFtpFile(string filetype, string type, string DBSwitch, string UserName,out string err)
        {
            string fileNameKey = DateTime.Now.ToString("yyyyMMdd");
            err = null;
            string fileName = "";
            string prefix = "";
            string[] targetColumns = null;
            string updataPath = "";
            switch (type)
            {
                case "出库实绩":
                    {
                        prefix = "SHIP-";
                        // fileName starts empty, so it now equals the prefix, e.g. "SHIP-".
                        fileName = prefix + fileName;
                        string[] sourceColumns = new string[] { "SHHDRUP", "Warehouse", "ShipmentID", "Company", "ACTUAL_SHIP_DATE_TIME", "Carrier", "User_def2", "User_def7", "Customer_Address1", "User_def1", "Order_type" };
                        targetColumns = sourceColumns;
                        break;
                    }
                case "返厂实绩":
                    {
                        prefix = "SHIPF-";
                        fileName = prefix + fileName;
                        string[] textArray2 = new string[] { "SHDTLUP", "COMPANY", "shipmentID", "Item", "shipped_qty", "User_def1", "Order_type", "User_def3" };
                        targetColumns = textArray2;
                        break;
                    }
                case "退货入库实绩":
                    {
                        prefix = "RECV-";
                        fileName = prefix + fileName;
                        string[] textArray3 = new string[] { "RCDTLUP", "Receipt_ID", "ERP_Order_Line_Num", "ORDER_TYPE", "Company", "Item", "Total_qty", "User_def4" };
                        targetColumns = textArray3;
                        break;
                    }
                case "日在库实绩":
                    {
                        prefix = "IBAL-";
                        fileName = prefix + fileName;
                        string[] textArray4 = new string[] { "INVUP", "Warehouse", "Company", "Item", "On_hand_qty", "Inventory_Status" };
                        targetColumns = textArray4;
                        break;
                    }
                default:
                    fileName = "error";
                    break;
            }
            if (fileName == "error")
            {
                err = "提交操作类型错误";
                return "失败";
            }
            try
            {
				Data_Logs.DeleteFile(@"..\UserData伊藤忠", filetype.Substring(filetype.IndexOf('.') + 1));
                 ArrayList list = this.ftpdemo.ListFiles("Y_U");
                int num = 0;
                string file = "";
                foreach (string listedName in list)
                {
                    // ".upl" also occurs inside ".shupl", ".dhupl" and ".rcupl", so the prefix
                    // check keeps the types apart; daily stock files also match on today's date in
                    // yy-MM-dd form.
                    if ((listedName.IndexOf(filetype) > 0 && listedName.IndexOf(prefix) >= 0) || (type == "日在库实绩" && listedName.IndexOf(DateTime.Now.ToString("yy-MM-dd")) >= 0))
                    {
                        num++;
                        
						// Cuts the listed name so it starts at the prefix; on later iterations
						// fileName holds the previous match, which still begins with the same
						// prefix.
						fileName = listedName.Substring(listedName.IndexOf(fileName.Substring(0, fileName.IndexOf('-') + 1)));
                        updataPath = @"..\UserData\伊藤忠\" + fileName;
                        string localFilePath = @"\Y_U\" + fileName;

                        // Downloads from the \Y_U\ path into updataPath under the local UserData
                        // folder.
                        this.ftpdemo.OpenDownload(localFilePath, updataPath);

                        Data_Logs.GETUpLoadFile(DBSwitch, UserName, updataPath, this.ftpdemo.FileSize, this.ftpdemo.ResponseString);
                        // The remote file is removed only when the local size equals the reported
                        // FTP size, so a short download stays on the server for the next run.
                        if (Data_Logs.GetFile(updataPath) == Convert.ToInt32(this.ftpdemo.FileSize))
                        {
                            this.ftpdemo.RemoveFile(localFilePath);
                        }
                        // The name without its extension, e.g. "SHIP-x.shupl" becomes "SHIP-x", is
                        // used to build the returned .csv path.
                        file = fileName.Substring(0, fileName.LastIndexOf('.'));
                        DataTable table = Data_Logs.ReadDataToDs(updataPath, split, codeType, targetColumns);
                        Data_Logs.DeleteFile(@"..\UserData\伊藤忠\" + type, "csv");
                    }
                }
                // A single match, or any daily stock run, returns ..\UserData\<shop>\<type>\ plus
                // the last matched name plus ".csv".
                if ((num == 1) || (type == "日在库实绩"))
                {
                    return (string.Format(@"..\UserData\{0}\{1}\", "伊藤忠", type) + file + ".csv");
                }
                // Every match has already been downloaded, but the user has to pick the CSV by
                // hand.
                if (num > 0)
                {
                    return ("下载了多个伊藤忠" + type + "数据，点击‘读取伊藤忠csv’，手动添加csv文件！");
                }
            }
            catch (Exception exception)
            {
                err = exception.ToString();
                return ("下载失败，错误：" + err);
            }
            // Reached only when no listed file matched.
            return ("下载失败,没有符合条件的" + type + "数据");
        }
    }
}
