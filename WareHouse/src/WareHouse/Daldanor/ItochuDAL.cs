/*
 * Turns order, inbound, outbound and product DataTables into delimited files for the 伊藤忠 warehouse
 * interface, moves them by FTP, and reads the warehouse's result files back. Each sync method
 * reshapes its input into a DataSet, writes it with CreateFile, and uploads it from
 * ..\\UserData\\<folder> to \\E_U\\ through the shared ftp object. Only after a successful upload
 * does it record the documents through wuliuds and set 同步标记 to 已导入 on the caller's rows. The
 * *Return methods call GetServerFile, which lists Y_U, downloads the matching files into UserData
 * and parses them into tables, then log confirmations and report through Progress. Errors travel
 * in out strings or errmsg, and the sync methods hand them to ClsErrorEx.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.IO;
using Connecton;
using WareHouse.common;
using ClsCompress;
using WareHouse.Daldanor.CommonEnvironment;

namespace WareHouse.Daldanor
{
    /// <summary>
    /// 伊藤忠仓储接口的同步操作类
    /// </summary>
    public class ItochuDAL : ClsPWL
    {
        /// <summary>
        /// Used as the UserData sub-folder name when old files are deleted and when result files
        /// are downloaded.
        /// </summary>
        const string shopType = "伊藤忠";
        /// <summary>
        /// Passed to Data_Logs.CreateDataFile when writing and to Data_Logs.ReadDataToDs when
        /// parsing, so both directions share this one setting.
        /// </summary>
        private const int split = 8;
        /// <summary>
        /// Encoding name handed to the same two Data_Logs calls, so files are written and read as
        /// UTF-8.
        /// </summary>
        const string codeType = "UTF-8";
        private const string FtpUrl = "";

        private const string FtpUserName = "";
        private const string FtpPassWord = "";
        WuLiuDs wlds = new WareHouse.WuLiuDs();

        /// <summary>
        /// One FTPDemo instance serves every upload, listing, download and delete in this class.
        /// Its Errormessage and FileSize are read after a call, so they reflect the most recent
        /// operation.
        /// </summary>
        common.FTPDemo ftp = new WareHouse.common.FTPDemo(PublicCls.publicModel.SetKey1,
            PublicCls.publicModel.SetKey2, PublicCls.publicModel.SetKey3);

        /// <summary>
        /// Stores the database switch and user on the base class; every wuliuds call and every
        /// ClsErrorEx below passes them on.
        /// </summary>
        public ItochuDAL(string DBSwitch, string UserName)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
        }

        #region 同步产品
        #region 伊藤忠创建产品
        /// <summary>
        /// 同步伊藤忠产品
        /// </summary>
        /// <param name="dtProduct">需要同步的产品表</param>
        public void Ito_SynchronousProducts(DataTable dtProduct)
        {
            string err = null; //错误信息
            string fileName;   //生成的文件名称
            bool flage;        //FTP操作返回的结构信息
            DataSet dsFile = new DataSet();
            DataSet dsProduct = new DataSet();
            Middleware.Model wl = new Middleware.Model();
            // Must equal "伊藤忠\\" + operationType + "\\", the folder CreateFile writes to, or the
            // upload looks for a file that is not there.
            string filePath = "伊藤忠\\创建产品\\";

            //由商品数据得到数据集
            dsProduct = ProductArrangement(dtProduct);
            // For "创建产品" CreateFile returns a name such as Item_ followed by the 14-digit
            // timestamp and ".im", and err is null. An unknown type would return null with err
            // set.
            fileName = CreateFile("创建产品", ".im", dsProduct, out err);
            if (err == null)
            {
                // The local source is relative to the working directory,
                // ..\\UserData\\伊藤忠\\创建产品\\<fileName>, and the remote target has the same name
                // under \\E_U\\.
                flage = ftp.OpenUpload("..\\UserData\\" + filePath + fileName, "\\E_U\\" + fileName);

                if (flage)
                {
                    // ProductArrangement builds only one table, so the last table is Tables[0].
                    // Its Item column holds the 条形码 values copied from the input.
                    wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", getStringFenge(dsProduct.Tables[dsProduct.Tables.Count - 1], "Item"), PublicCls.storeType, "0", out this.errmsg);

                    // Every input row is marked, because ProductArrangement converted all of them;
                    // there is no 未导入 filter here.
                    foreach (DataRow row in dtProduct.Rows)
                        row["同步标记"] = "已导入";
                }
                else
                {
                    // When the upload fails, nothing is recorded and the rows keep their current
                    // 同步标记.
                    new ClsErrorEx(ftp.Errormessage, UserName, DBSwitch);
                }
            }
            else
            {
                new ClsErrorEx(err, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// 逐行读取本地的sftp上传日志
        /// </summary>
        public void ReadData()
        {
            // FileMode.Open throws FileNotFoundException when the fixed absolute path is missing.
            // The lines read are kept only in the local variable.
            FileStream fs = new FileStream("E:\\工具\\sftpput.log", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            string line;
            do
            {
                line = sr.ReadLine();
            } while (sr.ReadLine() != null);
            line = sr.ReadLine();
        }

        /// <summary>
        /// 用伊藤忠创建产品需要的数据内容简析一个DataSet
        /// </summary>
        /// <param name="dt_List">数据表内容</param>
        /// <returns>伊藤忠创建产品需要的Dataset</returns>
        private DataSet ProductArrangement(DataTable dt_List)
        {
            DataSet ds = new DataSet();

            // One output row is produced per input row. IMDN, Company and Active are copied
            // straight through, so dt_List must have those columns as well as 条形码, 产品名称 and 品牌; a
            // missing column makes the DataRow indexer throw ArgumentException.
            DataTable head = new DataTable();
            head.Columns.Add("IMDN");
            head.Columns.Add("Interface Record ID");
            head.Columns.Add("Company");
            head.Columns.Add("Item");
            head.Columns.Add("Description");
            head.Columns.Add("long Description");
            head.Columns.Add("ITEM_COLOR");
            head.Columns.Add("ITEM_SIZE");
            head.Columns.Add("Item_style");
            head.Columns.Add("Item_class");
            head.Columns.Add("Division");
            head.Columns.Add("User_def1");
            head.Columns.Add("Active");

            DataRow headrow;

            foreach (DataRow row in dt_List.Rows)
            {
                headrow = head.NewRow();
                headrow["IMDN"] = row["IMDN"];
                // The barcode fills both Interface Record ID and Item, so the warehouse sees the
                // same value as the record key and the item code.
                headrow["Interface Record ID"] = row["条形码"];
                headrow["Company"] = row["Company"];
                headrow["Item"] = row["条形码"];
                headrow["Description"] = row["产品名称"];
                headrow["long Description"] = row["产品名称"];
                // Assigning null to a DataRow column stores DBNull.Value, leaving these fields
                // empty in the output.
                headrow["ITEM_COLOR"] = null;
                headrow["ITEM_SIZE"] = null;
                headrow["Item_style"] = null;
                headrow["Item_class"] = null;
                headrow["Division"] = row["品牌"];
                headrow["User_def1"] = null;
                headrow["Active"] = row["Active"];
                // Rows.Add(object[]) creates a new row from the values; headrow itself is never
                // attached to the table.
                head.Rows.Add(headrow.ItemArray);
            }
            ds.Tables.Add(head);
            return ds;
        }
        #endregion
        #endregion

        #region 出库单同步
        /// <summary>
        /// 伊藤忠同步
        /// </summary>
        /// <param name="dt_List">订单信息</param>
        /// <param name="dt_Item">商品信息</param>
        public void Ito_OrderSyn(DataTable dt_List, DataTable dt_Item)
        {
            string err = null; //错误信息
            string fileName;   //生成的文件名称
            bool flage = false;        //FTP操作返回的结构信息
            DataSet dsFile = new DataSet();
            DataSet dsOrder = new DataSet();
            // Clone copies only the schema. These two tables collect the unsynced orders and their
            // items so that the file holds nothing already sent.
            DataTable dt_nList = dt_List.Clone();
            DataTable dt_nItem = dt_Item.Clone();
            string filePath = "伊藤忠\\出库指示\\";
            // Only rows whose 同步标记 is exactly 未导入 are taken. Each order's items are pulled by
            // matching 订单编码 in a filter string built from the order's value.
            foreach (DataRow row in dt_List.Select("同步标记='未导入'"))
            {
                DataRow drT = row;
                dt_nList.Rows.Add(drT.ItemArray);
                foreach (DataRow drT1 in dt_Item.Select("订单编码='" + drT["订单编码"] + "'"))
                {
                    DataRow drT2 = drT1;
                    dt_nItem.Rows.Add(drT2.ItemArray);
                }
            }
            //由订单数据得到数据集
            dsOrder = OrderArrangement(dt_nList, dt_nItem);
            // Data_Logs.SetOrderNum gets the detail table, Interface_Link_ID (the order code) as
            // the key and the columns listed in arr2. It runs before CreateFile, so whatever it
            // writes into those columns ends up in the file.
            string[] arr2 = { "Interface_Record_ID", "ERP_Order_Line_Num", "User_def3" };
            Data_Logs.SetOrderNum(dsOrder.Tables[1], "Interface_Link_ID", arr2);
            // This produces Deliver_<timestamp>.sh under 伊藤忠\\出库指示\\, which matches filePath
            // above.
            fileName = CreateFile("出库指示", ".sh", dsOrder, out err);
            if (err == null)
            {
                flage = ftp.OpenUpload("..\\UserData\\" + filePath + fileName, "\\E_U\\" + fileName);
                if (flage)
                {
                    // One scratch table is reused for each order and cleared after each
                    // InsertInterOrder, so every record carries only that order's barcodes and
                    // quantities.
                    DataTable dt_Temp = dt_Item.Clone();
                    foreach (DataRow drT4 in dt_nList.Rows)
                    {
                        DataRow drT3 = drT4;
                        foreach (DataRow drT5 in dt_nItem.Select("订单编码='" + drT3["订单编码"] + "'"))
                        {
                            DataRow drT6 = drT5;
                            dt_Temp.Rows.Add(drT6.ItemArray);
                        }

                        // The record is keyed by 订单编码. The call overwrites err, and err is not
                        // checked afterwards.
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "发货订单更新", "", "成功", "1", "", "", drT3["订单编码"].ToString(), "已同步", PublicCls.storeType, getStringFenge(dt_Temp, "商品条形码"), getStringFenge(dt_Temp, "发货数量"), out err);
                        dt_Temp.Clear();

                        // dt_nList holds copies, so the mark is set on the matching rows of the
                        // caller's dt_List.
                        foreach (DataRow drT7 in dt_List.Select("订单编码='" + drT3["订单编码"] + "'"))
                        {
                            drT7["同步标记"] = "已导入";
                        }
                    }
                }
                else
                {
                    new ClsErrorEx(ftp.Errormessage, UserName, DBSwitch);
                }
                // Runs whenever the file was written, whether or not the upload succeeded.
                wuliuds.GetData("", DBSwitch, UserName, "发货订单更新", PublicCls.storeType, "", out this.errmsg);
            }
            else
            {
                new ClsErrorEx(err, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// 用伊藤忠出库需要的数据内容简析一个DataSet
        /// </summary>
        /// <param name="dt_List">订单数据表内容</param>
        /// <param name="dt_Item">订单商品表内容</param>
        /// <returns>伊藤忠出库需要的Dataset</returns>
        public DataSet OrderArrangement(DataTable dt_List, DataTable dt_Item)
        {
            // Builds a header table with one row per order and a detail table with one row per
            // item. Details are tied to their header because Interface_Link_ID and Interface
            // Record ID both carry 订单编码.
            DataSet ds = new DataSet();

            DataTable head = new DataTable();
            DataTable body = new DataTable();
            head.Columns.Add("SHHDRDNNEW");
            head.Columns.Add("Warehouse");
            head.Columns.Add("Interface Record ID");
            head.Columns.Add("ShipmentID");
            head.Columns.Add("Company");
            head.Columns.Add("Customer_name");
            head.Columns.Add("CUSTOMER_PHONE_NUM");
            head.Columns.Add("CUSTOMER_FAX_NUM");
            head.Columns.Add("CUSTOMER_EMAIL_ADDRESS");
            head.Columns.Add("CUSTOMER_ATTENTION_TO");
            head.Columns.Add("SHIP_To_Name");
            head.Columns.Add("SHIP_TO_COUNTRY");
            head.Columns.Add("SHIP_TO_STATE");
            head.Columns.Add("SHIP_TO_CITY");
            head.Columns.Add("Customer_Address3");
            head.Columns.Add("SHIP_TO_POSTAL_CODE");
            head.Columns.Add("SHIP_TO_ADDRESS1");
            head.Columns.Add("SHIP_TO_ADDRESS2");
            head.Columns.Add("SHIP_TO_ADDRESS3");
            head.Columns.Add("Carrier");
            head.Columns.Add("Carrier Services");
            head.Columns.Add("SHIP_TO_PHONE_NUM");
            head.Columns.Add("SHIP_TO_FAX_NUM");
            head.Columns.Add("User_def6");
            head.Columns.Add("Customer_Address2");
            head.Columns.Add("Process_Type");
            head.Columns.Add("Parties");
            head.Columns.Add("User_def1");
            head.Columns.Add("User_def2");
            head.Columns.Add("ALLOCATE_COMPLETE");
            head.Columns.Add("Order_type");

            body.Columns.Add("SHDTLDNNEW");
            body.Columns.Add("Interface_Link_ID");
            body.Columns.Add("Interface_Record_ID");
            body.Columns.Add("ERP_Order_Line_Num");
            body.Columns.Add("Company");
            body.Columns.Add("Item");
            body.Columns.Add("ITEM_LIST_PRICE");
            body.Columns.Add("Total_qty");
            body.Columns.Add("ITEM_COLOR");
            body.Columns.Add("ITEM_SIZE");
            body.Columns.Add("User_def1");
            body.Columns.Add("User_def2");
            body.Columns.Add("User_def3");

            DataRow headrow;
            DataRow bodyrow;

            foreach (DataRow row in dt_List.Rows)
            {
                headrow = head.NewRow();
                headrow["SHHDRDNNEW"] = row["SHHDRDNNEW"];
                headrow["Warehouse"] = row["仓库编码"];
                headrow["Interface Record ID"] = row["订单编码"];
                headrow["ShipmentID"] = row["订单编码"];
                headrow["Company"] = row["Company"];
                headrow["Customer_name"] = row["买家ID"];
                headrow["CUSTOMER_PHONE_NUM"] = row["商品总金额"];
                headrow["CUSTOMER_FAX_NUM"] = null;
                headrow["CUSTOMER_EMAIL_ADDRESS"] = null;
                headrow["CUSTOMER_ATTENTION_TO"] = null;
                headrow["SHIP_To_Name"] = row["收货人"];
                headrow["SHIP_TO_COUNTRY"] = row["国家"];
                headrow["SHIP_TO_STATE"] = row["省"];
                headrow["SHIP_TO_CITY"] = row["市"];
                headrow["Customer_Address3"] = row["区县"];
                // A DBNull postal code is replaced by the fixed "100000"; any other value passes
                // through unchanged.
                headrow["SHIP_TO_POSTAL_CODE"] = (row["邮政编码"] == DBNull.Value ? "100000" : row["邮政编码"]);
                headrow["SHIP_TO_ADDRESS1"] = row["买家地址"];
                headrow["SHIP_TO_ADDRESS2"] = null;
                headrow["SHIP_TO_ADDRESS3"] = null;
                // Only a 快递公司 value whose text is exactly "EMS" gives "EMS". Any other value,
                // including DBNull (which ToString turns into ""), gives "快递".
                headrow["Carrier"] = row["快递公司"].ToString() == "EMS" ? "EMS" : "快递";
                headrow["Carrier Services"] = row["快递公司"].ToString() == "EMS" ? "EMS" : "快递";
                headrow["SHIP_TO_PHONE_NUM"] = row["电话"];
                headrow["SHIP_TO_FAX_NUM"] = row["手机"];
                headrow["User_def6"] = row["创建时间"];
                headrow["Customer_Address2"] = null;
                headrow["Process_Type"] = row["Process_Type"];
                headrow["Parties"] = null;
                headrow["User_def1"] = null;
                headrow["User_def2"] = null;
                headrow["ALLOCATE_COMPLETE"] = row["ALLOCATE_COMPLETE"];
                headrow["Order_type"] = row["Order_type"];
                head.Rows.Add(headrow);

                // An order with no matching items still gets a header row but no detail rows.
                foreach (DataRow rowitem in dt_Item.Select("订单编码='" + row["订单编码"] + "'"))
                {
                    bodyrow = body.NewRow();
                    bodyrow["SHDTLDNNEW"] = rowitem["SHDTLDNNEW"];
                    bodyrow["Interface_Link_ID"] = rowitem["订单编码"];
                    bodyrow["Interface_Record_ID"] = rowitem["Interface_Record_ID"];
                    bodyrow["ERP_Order_Line_Num"] = rowitem["ERP_Order_Line_Num"];
                    bodyrow["Company"] = rowitem["货主代码"];
                    bodyrow["Item"] = rowitem["商品条形码"];
                    bodyrow["ITEM_LIST_PRICE"] = rowitem["销售单价"];
                    bodyrow["Total_qty"] = rowitem["发货数量"];
                    bodyrow["ITEM_COLOR"] = null;
                    bodyrow["ITEM_SIZE"] = null;
                    bodyrow["User_def1"] = null;
                    bodyrow["User_def2"] = null;
                    // The source column is named User_der3 in dt_Item, so the input must use that
                    // exact name.
                    bodyrow["User_def3"] = rowitem["User_der3"];
                    body.Rows.Add(bodyrow);
                }
            }
            ds.Tables.Add(head);
            ds.Tables.Add(body);

            return ds;
        }
        #endregion

        #region 入库单同步
        /// <summary>
        /// 伊藤忠入库
        /// </summary>
        /// <param name="dt_List">订单信息</param>
        /// <param name="dt_Item">商品信息</param>
        public void Ito_InStore(DataTable dt_List, DataTable dt_Item)
        {
            string err = null; //错误信息
            string fileName;   //生成的文件名称
            bool flage = false;        //FTP操作返回的结构信息
            DataSet dsOrder = new DataSet();
            DataTable dt_Head = new DataTable();
            DataTable dt_Body = new DataTable();
            string filePath = "伊藤忠\\退货指示\\";
            //由入库数据得到数据集
            dsOrder = InStoreOrder(dt_List, dt_Item);
            // Only two columns are passed here, because InStoreOrder has already filled
            // ERP_Order_Line_Num from 明细流水号.
            string[] arr2 = { "Interface_Record_ID", "User_def3" };
            Data_Logs.SetOrderNum(dsOrder.Tables[1], "Interface_Link_ID", arr2);
            // The file is written under "伊藤忠\\退货指示\\" (CreateFile's folder for 退货指示), and uploaded from there.
            fileName = CreateFile("退货指示", ".rc", dsOrder, out err);
            if (err == null)
            {
                flage = ftp.OpenUpload("..\\UserData\\" + filePath + fileName, "\\E_U\\" + fileName);
                if (flage)
                {
                    // Items are matched here by 订单编码, while InStoreOrder matched them by 退货单号, so
                    // dt_Item needs both columns.
                    DataTable dt_Temp = dt_Item.Clone();
                    foreach (DataRow drT3 in dt_List.Rows)
                    {
                        foreach (DataRow drT5 in dt_Item.Select("订单编码='" + drT3["订单编码"] + "'"))
                        {
                            dt_Temp.Rows.Add(drT5.ItemArray);
                        }
                        // The record is keyed by the list row's Source_ID column. The quantities
                        // come from 数量, whereas the file's Total_qty came from 库存数量.
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "退货订单更新", "", "成功", "1", "", "", drT3["Source_ID"].ToString(), "已导入", PublicCls.storeType, getStringFenge(dt_Temp, "商品条形码"), getStringFenge(dt_Temp, "数量"), out this.errmsg);
                        dt_Temp.Clear();
                        // Every row of dt_List is marked, because all of them were written; there
                        // is no 未导入 filter as in Ito_OrderSyn.
                        drT3["同步标记"] = "已导入";
                    }
                }
                else
                {
                    new ClsErrorEx(ftp.Errormessage, UserName, DBSwitch);
                }
            }
            else
            {
                new ClsErrorEx(err, UserName, DBSwitch);
            }

        }

        /// <summary>
        /// 同步伊藤忠出库指示
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        public void Ito_OutStore(DataTable dt_List, DataTable dt_Item)
        {
            bool flage = false;        //FTP操作返回的结构信息
            DataSet dsOrder = new DataSet();
            // All rows of dt_List are converted; nothing is filtered by 同步标记 first.
            dsOrder = OutStoreOrder(dt_List, dt_Item);
            // OutStoreOrder writes "0" into these three detail columns, and Data_Logs.SetOrderNum
            // is given the same columns before the file is written.
            string[] arr2 = { "Interface_Record_ID", "ERP_Order_Line_Num", "User_def3" };
            Data_Logs.SetOrderNum(dsOrder.Tables[1], "Interface_Link_ID", arr2);
            // Other outbound orders use the same "出库指示" type and ".sh" extension as customer
            // shipments, so the file is written under "伊藤忠\\出库指示\\" and uploaded from there.
            string filePath = "伊藤忠\\出库指示\\";
            // errmsg doubles as the out parameter. CreateFile sets it to null on success, which is
            // what the check below tests.
            string fileName = CreateFile("出库指示", ".sh", dsOrder, out this.errmsg);

            if (this.errmsg == null)
            {
                flage = ftp.OpenUpload("..\\UserData\\" + filePath + fileName, "\\E_U\\" + fileName);
                if (flage)
                {
                    DataTable dt_Temp = dt_Item.Clone();
                    foreach (DataRow drT4 in dt_List.Rows)
                    {
                        DataRow drT3 = drT4;
                        // The join key is 出入库单号, the same key OutStoreOrder used to build the
                        // detail rows.
                        foreach (DataRow drT5 in dt_Item.Select("出入库单号='" + drT3["出入库单号"] + "'"))
                        {
                            DataRow drT6 = drT5;
                            dt_Temp.Rows.Add(drT6.ItemArray);
                        }
                        // The record key comes from an "Interface Record ID" column on dt_List
                        // itself, not from the built header, so the input must carry that column.
                        // The call overwrites errmsg.
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "出入库单更新", "", "成功", "1", "", "", drT3["Interface Record ID"].ToString(), "已导入", PublicCls.storeType, getStringFenge(dt_Temp, "商品条形码"), getStringFenge(dt_Temp, "数量"), out this.errmsg);
                        dt_Temp.Clear();

                        drT3["同步标记"] = "已导入";
                    }
                }

                else
                {
                    new ClsErrorEx(ftp.Errormessage, UserName, DBSwitch);
                }

            }
            else
            {
                new ClsErrorEx(errmsg, UserName, DBSwitch);
            }
        }



        /// <summary>
        /// 用伊藤忠入库需要的数据内容简析一个DataSet
        /// </summary>
        /// <param name="dt_List">入库数据内容</param>
        /// <param name="dt_Item">入库商片信息</param>
        /// <returns>伊藤忠入库需要的DataSet</returns>
        private DataSet InStoreOrder(DataTable dt_List, DataTable dt_Item)
        {
            // Builds one header per dt_List row and adds the items whose 退货单号 matches. Details
            // point to their header through 订单流水号, which fills both Interface_Link_ID and the
            // header's Interface Record ID and Receipt_ID.
            DataSet ds = new DataSet();

            DataTable head = new DataTable();
            DataTable body = new DataTable();
            head.Columns.Add("RCHDRRTNEW");
            head.Columns.Add("Warehouse");
            head.Columns.Add("Interface Record ID");
            head.Columns.Add("Receipt_ID");
            head.Columns.Add("Company");
            head.Columns.Add("Source_Name");
            head.Columns.Add("SOURCE_PHONE_NUM");
            head.Columns.Add("SOURCE_FAX_NUM");
            head.Columns.Add("SHIP_From");
            head.Columns.Add("SHIP_from_STATE");
            head.Columns.Add("SHIP_from_CITY");
            head.Columns.Add("Source_Address1");
            head.Columns.Add("SHIP_From_POSTAL_CODE");
            head.Columns.Add("SHIP_From_ADDRESS1");
            head.Columns.Add("SHIP_From_ADDRESS2");
            head.Columns.Add("SHIP_From_ADDRESS3");
            head.Columns.Add("Source_Email_Address");
            head.Columns.Add("SHIP_From_PHONE_NUM");
            head.Columns.Add("SHIP_From_FAX_NUM");
            head.Columns.Add("SOURCE_ADDRESS2");
            head.Columns.Add("User_def1");
            head.Columns.Add("Receipt_ID_Type");
            head.Columns.Add("Source_ID");

            body.Columns.Add("RCDTLDNNEW");
            body.Columns.Add("Interface_Link_ID");
            body.Columns.Add("Interface_Record_ID");
            body.Columns.Add("Company");
            body.Columns.Add("Item");
            body.Columns.Add("ITEM_LIST_PRICE");
            body.Columns.Add("Total_qty");
            body.Columns.Add("ITEM_COLOR");
            body.Columns.Add("ITEM_SIZE");
            body.Columns.Add("User_def1");
            body.Columns.Add("ERP_Order_Line_Num");
            body.Columns.Add("ERP_ORDER_TYPE");
            body.Columns.Add("User_def3");

            DataRow headrow;
            DataRow bodyrow;

            foreach (DataRow row in dt_List.Rows)
            {
                headrow = head.NewRow();
                headrow["RCHDRRTNEW"] = row["RCHDRRTNEW"];
                headrow["Warehouse"] = row["仓库编码"];
                headrow["Interface Record ID"] = row["订单流水号"];
                headrow["Receipt_ID"] = row["订单流水号"];
                headrow["Company"] = row["货主代码"];
                // Source_Name is always the fixed text "供应商", whatever the input holds.
                headrow["Source_Name"] = "供应商";
                headrow["SOURCE_PHONE_NUM"] = null;
                headrow["SOURCE_FAX_NUM"] = null;
                headrow["SHIP_From"] = row["收货人"];
                headrow["SHIP_from_STATE"] = row["省"];
                headrow["SHIP_from_CITY"] = row["市"];
                headrow["Source_Address1"] = row["区县"];
                // As in OrderArrangement, a DBNull postal code becomes "100000".
                headrow["SHIP_From_POSTAL_CODE"] = (row["邮政编码"] == DBNull.Value ? "100000" : row["邮政编码"]);
                headrow["SHIP_From_ADDRESS1"] = row["买家地址"];
                headrow["SHIP_From_ADDRESS2"] = null;
                headrow["SHIP_From_ADDRESS3"] = null;
                headrow["Source_Email_Address"] = row["运单号"];
                headrow["SHIP_From_PHONE_NUM"] = row["电话"];
                headrow["SHIP_From_FAX_NUM"] = row["手机"];
                headrow["SOURCE_ADDRESS2"] = null;
                headrow["User_def1"] = null;
                headrow["Receipt_ID_Type"] = (row["订单编码"] == null ? "0" : "1");
                headrow["Source_ID"] = row["退货单号"];

                foreach (DataRow rowitem in dt_Item.Select("退货单号='" + row["退货单号"] + "'"))
                {
                    bodyrow = body.NewRow();
                    bodyrow["RCDTLDNNEW"] = rowitem["RCDTLDNNEW"];
                    bodyrow["Interface_Link_ID"] = rowitem["订单流水号"];
                    // 明细流水号 fills Interface_Record_ID, ERP_Order_Line_Num and User_def3, so all
                    // three detail identifiers are the same value.
                    bodyrow["Interface_Record_ID"] = rowitem["明细流水号"];
                    bodyrow["Company"] = rowitem["货主代码"];
                    bodyrow["Item"] = rowitem["商品条形码"];
                    bodyrow["ITEM_LIST_PRICE"] = rowitem["商品单价"];
                    bodyrow["Total_qty"] = rowitem["库存数量"];
                    bodyrow["ITEM_COLOR"] = rowitem["颜色"];
                    bodyrow["ITEM_SIZE"] = rowitem["尺码"];
                    bodyrow["User_def1"] = null;
                    bodyrow["ERP_Order_Line_Num"] = rowitem["明细流水号"];
                    bodyrow["ERP_ORDER_TYPE"] = (row["订单编码"] == null ? "0" : "1");
                    bodyrow["User_def3"] = rowitem["明细流水号"];
                    body.Rows.Add(bodyrow);
                }
                // The header row is added after its details. The two tables are separate, so this
                // order does not affect how they link.
                head.Rows.Add(headrow);
            }
            ds.Tables.Add(head);
            ds.Tables.Add(body);

            return ds;
        }

        /// <summary>
        /// 出库
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        /// <returns></returns>
        private DataSet OutStoreOrder(DataTable dt_List, DataTable dt_Item)
        {
            // Same header/detail shape as the other builders, keyed by 出入库单号. Unlike them, the
            // postal code here passes through without a default.
            DataSet ds = new DataSet();

            DataTable head = new DataTable();
            DataTable body = new DataTable();
            head.Columns.Add("SHHDRRTNEW");
            head.Columns.Add("Warehouse");
            head.Columns.Add("Interface Record ID");
            head.Columns.Add("ShipmentID");
            head.Columns.Add("Company");
            head.Columns.Add("SHIP_Name");
            head.Columns.Add("SHIP_TO_COUNTRY");
            head.Columns.Add("SHIP_TO_STATE");
            head.Columns.Add("SHIP_TO_CITY");
            head.Columns.Add("Customer_Address3");
            head.Columns.Add("SHIP_TO_POSTAL_CODE");
            head.Columns.Add("SHIP_TO_ADDRESS1");
            head.Columns.Add("SHIP_TO_ADDRESS2");
            head.Columns.Add("SHIP_TO_ADDRESS3");
            head.Columns.Add("Carrier");
            head.Columns.Add("Carrier Services");
            head.Columns.Add("SHIP_TO_PHONE_NUM");
            head.Columns.Add("SHIP_TO_FAX_NUM");
            head.Columns.Add("Process_Type");
            head.Columns.Add("User_def1");
            head.Columns.Add("User_def2");
            head.Columns.Add("ALLOCATE_COMPLETE");
            head.Columns.Add("Order_type");

            body.Columns.Add("SHDTLRTNEW");
            body.Columns.Add("Interface_Link_ID");
            body.Columns.Add("Interface_Record_ID");
            body.Columns.Add("ERP_Order_Line_Num");
            body.Columns.Add("Company");
            body.Columns.Add("Item");
            body.Columns.Add("ITEM_LIST_PRICE");
            body.Columns.Add("Total_qty");
            body.Columns.Add("ITEM_COLOR");
            body.Columns.Add("ITEM_SIZE");
            body.Columns.Add("User_def1");
            body.Columns.Add("User_def3");

            DataRow headrow;
            DataRow bodyrow;

            foreach (DataRow row in dt_List.Rows)
            {
                headrow = head.NewRow();
                headrow["SHHDRRTNEW"] = row["SHHDRRTNEW"];
                headrow["Warehouse"] = row["仓库编码"];
                headrow["Interface Record ID"] = row["出入库单号"];
                headrow["ShipmentID"] = row["出入库单号"];
                headrow["Company"] = row["货主代码"];
                headrow["SHIP_Name"] = row["收货人"];
                headrow["SHIP_TO_COUNTRY"] = row["国家"];
                headrow["SHIP_TO_STATE"] = row["省"];
                headrow["SHIP_TO_CITY"] = row["市"];
                headrow["Customer_Address3"] = row["区县"];
                headrow["SHIP_TO_POSTAL_CODE"] = row["邮政编码"];
                headrow["SHIP_TO_ADDRESS1"] = row["详细地址"];
                headrow["SHIP_TO_ADDRESS2"] = null;
                headrow["SHIP_TO_ADDRESS3"] = null;
                headrow["Carrier"] = row["运输公司"];
                headrow["Carrier Services"] = row["运输公司"];
                headrow["SHIP_TO_PHONE_NUM"] = null;
                headrow["SHIP_TO_FAX_NUM"] = null;
                headrow["Process_Type"] = row["出入库状态"];
                headrow["User_def1"] = null;
                headrow["User_def2"] = null;
                headrow["ALLOCATE_COMPLETE"] = row["订单完全分配标识"];
                headrow["Order_type"] = row["出入库类型"];
                foreach (DataRow rowitem in dt_Item.Select("出入库单号='" + row["出入库单号"] + "'"))
                {
                    bodyrow = body.NewRow();
                    bodyrow["SHDTLRTNEW"] = rowitem["SHDTLRTNEW"];
                    bodyrow["Interface_Link_ID"] = rowitem["出入库单号"];
                    // These fields start as "0". Ito_OutStore then passes Interface_Record_ID,
                    // ERP_Order_Line_Num and User_def3 to Data_Logs.SetOrderNum.
                    bodyrow["Interface_Record_ID"] = "0";
                    bodyrow["ERP_Order_Line_Num"] = "0";
                    bodyrow["Company"] = rowitem["货主代码"];
                    bodyrow["Item"] = rowitem["商品条形码"];
                    bodyrow["ITEM_LIST_PRICE"] = rowitem["商品单价"];
                    bodyrow["Total_qty"] = rowitem["库存数量"];
                    bodyrow["ITEM_COLOR"] = null;
                    bodyrow["ITEM_SIZE"] = null;
                    bodyrow["User_def1"] = null;
                    bodyrow["User_def3"] = "0";
                    body.Rows.Add(bodyrow);
                }
                head.Rows.Add(headrow);
            }
            ds.Tables.Add(head);
            ds.Tables.Add(body);
            return ds;
        }
        #endregion

        #region 下载状态文件
        /// <summary>
        /// 伊藤忠
        /// </summary>
        /// <returns>伊藤忠的订单状态</returns>
        public DataTable Ito_OrderSynReturn()
        {
            DataSet st = new DataSet();
            // GetServerFile sets errmsg only for an unknown type. When no file matches, errmsg is
            // null and st is null, which is why st is checked again below.
            string serverFile = GetServerFile(".shupl", "出库实绩", out this.errmsg, out st);

            if (!String.IsNullOrEmpty(this.errmsg))
            {
                // On error the message is shown and null is returned, so the caller cannot tell
                // this apart from an empty result.
                Progress(1, 1, this.errmsg);
                return null;
            }
            Progress(1, 1, serverFile);
            if (st != null && st.Tables.Count > 0)
            {
                for (int st_i = 0; st_i < st.Tables.Count; st_i++)
                {
                    for (int st_j = 0; st_j < st.Tables[st_i].Rows.Count; st_j++)
                    {
                        // Each row of every downloaded table is logged as 发货订单确认. Carrier and
                        // User_def2 come from the 出库实绩 column list in GetServerFile.
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "发货订单确认", "", "成功", "1", st.Tables[st_i].Rows[st_j]["Carrier"].ToString(), st.Tables[st_i].Rows[st_j]["User_def2"].ToString(), st.Tables[st_i].Rows[st_j]["ShipmentID"].ToString(), "已导入", PublicCls.storeType, "", "", out this.errmsg);
                        // Passes the table's row count and the zero-based row index as progress.
                        Progress(st.Tables[st_i].Rows.Count, st_j, "正在确认发货订单：" + st.Tables[st_i].Rows[st_j]["ShipmentID"].ToString());
                    }
                }
                // GetData runs once, after all rows have been logged, and only when at least one
                // table was read.
                wuliuds.GetData("", DBSwitch, UserName, "发货订单确认", PublicCls.storeType, "", out this.errmsg);
                Progress(1, 1, "发货订单确认成功！");
            }
            // Only the first table is returned, even when several files were downloaded; rows in
            // the other tables were still logged above.
            if (st != null && st.Tables.Count > 0) return st.Tables[0]; else return null;
        }

        /// <summary>
        /// 伊藤忠
        /// </summary>
        /// <returns>伊藤忠的出入库单状态</returns>
        public DataTable Ito_OutStoreReturn()
        {
            DataSet st = new DataSet();
            // This also uses the .shupl extension. It is kept apart from 出库实绩 by the prefix:
            // "SHIP-" is not a substring of "SHIPF-", so each type picks up only its own files.
            string serverFile = GetServerFile(".shupl", "返厂实绩", out this.errmsg, out st);

            if (!String.IsNullOrEmpty(this.errmsg))
            {
                Progress(1, 1, this.errmsg);

                return null;
            }
            Progress(1, 1, serverFile);

            if (st != null && st.Tables.Count > 0)
            {
                for (int st_i = 0; st_i < st.Tables.Count; st_i++)
                {
                    for (int st_j = 0; st_j < st.Tables[st_i].Rows.Count; st_j++)
                    {
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "出入库单确认", "", "成功", "1", "", "", st.Tables[st_i].Rows[st_j]["ShipmentID"].ToString(), "已导入", PublicCls.storeType, "", "", out this.errmsg);
                        Progress(st.Tables[st_i].Rows.Count, st_j, "正在确认入订单：" + st.Tables[st_i].Rows[st_j]["ShipmentID"].ToString());
                    }
                }
                wuliuds.GetData("", DBSwitch, UserName, "出入库单确认", PublicCls.storeType, "", out this.errmsg);
                Progress(1, 1, "入库单确认成功！");
            }

            if (st != null && st.Tables.Count > 0) return st.Tables[0]; else return null;
        }


        /// <summary>
        /// 伊藤忠
        /// </summary>
        /// <returns>伊藤忠的退货入库单状态</returns>
        public DataTable Ito_InStoreReturn()
        {
            DataSet st = new DataSet();
            // Picks RECV-*.rcupl files. Each row's Receipt_ID fills three arguments of the
            // confirmation record.
            string serverFile = GetServerFile(".rcupl", "退货入库实绩", out this.errmsg, out st);

            if (!String.IsNullOrEmpty(this.errmsg))
            {
                Progress(1, 1, this.errmsg);

                return null;
            }
            Progress(1, 1, serverFile);
            if (st != null && st.Tables.Count > 0)
            {
                for (int st_i = 0; st_i < st.Tables.Count; st_i++)
                {
                    for (int st_j = 0; st_j < st.Tables[st_i].Rows.Count; st_j++)
                    {
                        wuliuds.InsertInterOrder(DBSwitch, UserName, "", "出入库单确认", "", "成功", "1", st.Tables[st_i].Rows[st_j]["Receipt_ID"].ToString(), st.Tables[st_i].Rows[st_j]["Receipt_ID"].ToString(), st.Tables[st_i].Rows[st_j]["Receipt_ID"].ToString(), "已导入", PublicCls.storeType, "", "", out this.errmsg);
                        Progress(st.Tables[st_i].Rows.Count, st_j, "正在确认出入订单：" + st.Tables[st_i].Rows[st_j]["Receipt_ID"].ToString());
                    }
                }
                wuliuds.GetData("", DBSwitch, UserName, "出入库单确认", PublicCls.storeType, "", out this.errmsg);
                Progress(1, 1, "出入库单确认成功!");
            }
            if (st != null && st.Tables.Count > 0) return st.Tables[0]; else return null;
        }

        /// <summary>
        /// 伊藤忠
        /// </summary>
        /// <returns>伊藤忠的日在库数据</returns>
        public DataTable Ito_InventoryReturn()
        {
            DataSet st = new DataSet();
            // For 日在库实绩, GetServerFile also accepts any file whose name contains today's date as
            // yy-MM-dd and always returns the DataSet, even an empty one. The Tables.Count check
            // below handles that case.
            string serverFile = GetServerFile(".upl", "日在库实绩", out this.errmsg, out st);

            if (!String.IsNullOrEmpty(this.errmsg))
            {
                Progress(1, 1, this.errmsg);

                return null;
            }
            Progress(1, 1, serverFile);
            if (st != null && st.Tables.Count > 0)
            {
                // Returns the last table read. Nothing is logged through wuliuds for inventory.
                return st.Tables[st.Tables.Count - 1]; 
            }
            else return null;
        }
        #endregion

        #region 私有操作
        /// <summary>
        /// 根据要同步的数据生成文件
        /// </summary>
        /// <param name="operationType">操作类型</param>
        /// <param name="fileType">文件类型</param>
        /// <param name="ds">要写入文件的数据</param>
        /// <param name="err">返回信息</param>
        /// <returns>成功时返回生成文件的名称，否则返回null值</returns>
        private string CreateFile(string operationType, string fileType, DataSet ds, out string err)
        {

            // The name is the 14-digit local timestamp plus the lower-cased extension. For
            // example, ("出库指示", ".SH") gives "Deliver_" + timestamp + ".sh".
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + fileType.ToLower();

            switch (operationType)
            {
                case "创建产品":
                    fileName = "Item_" + fileName;
                    break;
                case "出库指示":
                    fileName = "Deliver_" + fileName;
                    break;
                case "返厂指示":
                    fileName = "ReturnNote_" + fileName;
                    break;
                case "退货指示":
                    fileName = "Deliver_" + fileName;
                    break;
                default:
                    fileName = "error";
                    break;
            }
            // Every known case adds a prefix, so the name equals "error" only when the default
            // branch ran.
            if (fileName == "error")
            {
                err = "提交操作类型错误";
                return null;
            }

            // Passes the extension without its dot, e.g. ".im" becomes "im", together with the 伊藤忠
            // folder under ..\\UserData.
            Data_Logs.DeleteFile("..\\UserData\\" + shopType, fileType.Substring(fileType.IndexOf('.') + 1));
            // The relative path "伊藤忠\\<operationType>\\<fileName>" is what callers rebuild as
            // ..\\UserData\\ + filePath + fileName for the upload, so the two must stay in step.
            Data_Logs.CreateDataFile(ds, 0, "伊藤忠\\" + operationType + "\\" + fileName, split, codeType,"",false);
            err = null;
            return fileName;
        }

        /// <summary>
        /// 从伊藤忠方下载需要的文件
        /// </summary>
        /// <param name="fileType">文件类型</param>
        /// <param name="type">文件内容类别</param>
        /// <param name="err">错误信息</param>
        /// <param name="ds">读取到的数据</param>
        /// <returns>下载到的文件名称</returns>
        private string GetServerFile(string fileType, string type, out string err, out DataSet ds)
        {
            string systemTime = System.DateTime.Now.ToString("yyyyMMdd");
            string fi = "";
            string tstr = "";
            string[] arrr = null;
            // Each type sets the expected name prefix (fi) and the column names ReadDataToDs
            // assigns. tstr starts as that prefix, because it was empty before.
            switch (type)
            {
                case "出库实绩":
                    fi = "SHIP-";
                    tstr = fi + tstr;
                    arrr = new string[] { "SHHDRUP", "Warehouse", "ShipmentID", "Company", "ACTUAL_SHIP_DATE_TIME", "Carrier", "User_def2", "User_def7", "Customer_Address1", "User_def1", "Order_type" };
                    break;
                case "返厂实绩":
                    fi = "SHIPF-";
                    tstr = fi + tstr;
                    arrr = new string[] { "SHDTLUP", "COMPANY", "shipmentID", "Item", "shipped_qty", "User_def1", "Order_type", "User_def3" };
                    break;
                case "退货入库实绩":
                    fi = "RECV-";
                    tstr = fi + tstr;
                    arrr = new string[] { "RCDTLUP", "Receipt_ID", "ERP_Order_Line_Num", "ORDER_TYPE", "Company", "Item", "Total_qty", "User_def4" };
                    break;
                case "日在库实绩":
                    fi = "IBAL-";
                    tstr = fi + tstr;
                    arrr = new string[] { "INVUP", "Warehouse", "Company", "Item", "On_hand_qty", "Inventory_Status" };
                    break;
                default:
                    tstr = "error";
                    break;
            }
            // For an unknown type, ds is null, err is set and the text "错误" is returned.
            if (tstr == "error")
            {
                err = "操作类型错误";
                ds = null;
                return "错误";
            }

            Data_Logs.DeleteFile("..\\UserData" + shopType, fileType.Substring(fileType.IndexOf('.') + 1));

            // Lists the remote Y_U directory. Every entry is tested by name; nothing else is known
            // about it before download.
            ArrayList arrLst = ftp.ListFiles("Y_U");
            int i = 0;
            DataSet dsFile = new DataSet();
            foreach (string name in arrLst)
            {
                // A file matches when the extension appears past position 0 and the prefix appears
                // anywhere. For example, "SHIP-1.shupl" matches ".shupl"/"SHIP-". Inventory files
                // also match on today's date alone.
                if ((name.IndexOf(fileType) > 0 && name.IndexOf(fi) >= 0) || ((type == "日在库实绩") && name.IndexOf(System.DateTime.Now.ToString("yy-MM-dd")) >= 0))
                {
                    i++;
                    // Cuts the name back to start at the prefix. The first time, tstr is "SHIP-",
                    // so its part up to and including the first '-' is "SHIP-". Later, tstr holds
                    // the previous file name, whose part up to the first '-' is that same prefix.
                    tstr = name.Substring(name.IndexOf(tstr.Substring(0, tstr.IndexOf('-') + 1)));
                    string strPath = "UserData\\" + shopType + "\\" + tstr;
                    string tostrPath = "\\Y_U\\" + tstr;
                    ftp.OpenDownload(tostrPath, strPath);
                    // The remote copy is removed only when Data_Logs.GetFile's value for the local
                    // file equals ftp.FileSize from this download; otherwise it stays on the
                    // server.
                    if (Data_Logs.GetFile(strPath) == Convert.ToInt32(ftp.FileSize))
                    {
                        ftp.RemoveFile(tostrPath);
                    }
                    // Parsed with the same split and encoding used for writing, and named by the
                    // column list chosen in the switch.
                    DataTable dt_Temp = Data_Logs.ReadDataToDs(strPath, split, codeType, arrr);
                    // Any exception from Tables.Add, such as a null table or a duplicate table
                    // name, is swallowed. That file then contributes no table but still counts in
                    // i.
                    try
                    {
                        dsFile.Tables.Add(dt_Temp);
                    }
                    catch { }
                }
            }

            // Inventory always ends here, even with no files, returning dsFile (possibly with no
            // tables). Other types reach this only with exactly one match.
            if (i == 1 || (type == "日在库实绩"))
            {
                err = null;
                ds = dsFile;
                return "成功下载一个指定类型文件" + tstr;
            }
            else if (i > 0)
            {
                err = null;
                ds = dsFile;
                return "下载多个指定类型文件";
            }
            else
            {
                err = null;
                ds = null;
                return "下载失败,没有符合条件的" + type + "数据";
            }
        }
        #endregion
    }
}
