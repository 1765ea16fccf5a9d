/*
 * Helpers for the POS receipt template and the receipt printer: creating the local folders,
 * uploading the template file, listing installed printers, seeding a printer settings XML and
 * checking a printer name. Paths such as ../UserData are relative, so they resolve against the
 * process's current directory. UploadPosModel and CreateXmlFile call IsReportPathExists first, so
 * the report folder exists before any file there is opened or written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WFPPublic;
using System.IO;
using System.Windows.Forms;
using lorreRex.Helper;
using System.Drawing.Printing;

namespace lorreRex.Helper
{
    public class OperatePos
    {
        public static string printName = "";

        /// <summary>
        /// 上传Pos机小票模板
        /// </summary>
        /// <returns></returns>
        public Boolean UploadPosModel()
        {
            string err = "";
            Boolean bResult = false;
            string sLocalPath = Application.StartupPath + "/UserData/report/pos.repx";
            IsReportPathExists();
            // If no template exists, OpenOrCreate creates an empty one; zero bytes are then read,
            // zipped and uploaded.
            FileStream fs = new FileStream(@"../UserData/report/pos.repx", FileMode.OpenOrCreate);
            Byte[] byteArry = new Byte[fs.Length];
            BinaryReader br = new BinaryReader(fs);
            br.Read(byteArry, 0, byteArry.Length);
            fs.Close();
            // The upload key joins a fixed prefix, the database name and pos, so the key differs
            // for each database name.
            String keyvalue = "自定模版_" + wfp.classlibrary.WFPConfig.getDBname() + "pos";
            String fileName = "repx";
            String strRetW = wfp.Server.WFPWS_DataSource.WFP_SYS_Upload(WFPPublic.DataCtrl.ZipByte(byteArry), keyvalue, fileName, out err);

            // Success depends only on the out error text being empty.
            if (string.IsNullOrEmpty(err))
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// 判断本地目录是否存在
        /// </summary>
        public static void IsReportPathExists()
        {
            if (!Directory.Exists("../UserData"))
            {
                //创建主目录
                Directory.CreateDirectory("../UserData");
            }
            // The parent folder is ensured before its child, and each folder is created only when
            // missing.
            if (!Directory.Exists("../UserData/report"))
            {
                //创建主目录
                Directory.CreateDirectory("../UserData/report");
            }
        }

        public static void IsPosPathExists()
        {
            if (!Directory.Exists("../UserData"))
            {
                //创建主目录
                Directory.CreateDirectory("../UserData");
            }
            if (!Directory.Exists("../UserData/pos"))
            {
                //创建主目录
                Directory.CreateDirectory("../UserData/pos");
            }
        }

        /// <summary>
        /// 获取Pos机打印机默认名称
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultPrinter()
        {
            // A new PrintDocument starts with the system's default printer, so the name returned
            // is that printer's.
            PrintDocument mPD = new PrintDocument();
            return mPD.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// 拆分成两张表
        /// </summary>
        /// <param name="myDatatable">要拆分的表</param>
        /// <returns>拆分后的表集合</returns>
        public static System.Data.DataSet TowDataTable(System.Data.DataTable myDatatable)
        {
            // Tables are added in this order, so index 0 is the order header and index 1 is the
            // order details.
            System.Data.DataTable CopyOrder = new System.Data.DataTable("订单信息");
            System.Data.DataTable CopyOrderDetails = new System.Data.DataTable("订单明细信息");

            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(CopyOrder);
            ds.Tables.Add(CopyOrderDetails);

            return ds;
        }

        /// <summary>
        /// 获取本机的打印设备列表
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<string> GetLocalPrinters()
        {
            System.Collections.Generic.List<string> printerList = new System.Collections.Generic.List<string>();
            System.Drawing.Printing.PrintDocument mPrtDoc = new System.Drawing.Printing.PrintDocument();
            string sDefaultPrintName = mPrtDoc.PrinterSettings.PrinterName;

            for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
            {
                // Inserting at i is the same as appending, so the list keeps the order that
                // InstalledPrinters reports.
                printerList.Insert(i, System.Drawing.Printing.PrinterSettings.InstalledPrinters[i].ToString());
            }

            return printerList;
        }

        public static void CreateXmlFile()
        {
            IsReportPathExists();
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // An existing printer.xml is left untouched, so saved settings survive. Only a missing
            // file is seeded, in UTF-8, with empty date and name elements under PrintSetting.
            if (System.IO.File.Exists(@"../UserData/report/printer.xml"))
            {
                return;
            }
            else
            {
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(@"../UserData/report/printer.xml", System.Text.Encoding.UTF8);
                writer.WriteStartDocument();

                writer.WriteStartElement("PrintSetting");//主节点

                writer.WriteStartElement("date");//时间节点
                writer.WriteEndElement();

                writer.WriteStartElement("name");//打印机名称
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
        }

        /// <summary>
        /// 检查打印机名称
        /// </summary>
        /// <param name="printName"></param>
        /// <returns></returns>
        public static Boolean CheckPrintName(string printName)
        {
            Boolean bResult = true;
            // The parameter hides the static printName field, which is not read here. Empty and
            // unknown names return false, and List.Contains compares exactly and case-sensitively.
            // A null name is not equal to the empty string, so it reaches Contains and also
            // returns false.
            if (printName != "")
            {
                if (!OperatePos.GetLocalPrinters().Contains(printName))
                {
                    bResult = false;
                }
            }
            else
            {
                bResult = false;
            }
            return bResult;
        }
    }
}
