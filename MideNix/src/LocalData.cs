/*
 * Saves a DataTable to an XML file and loads such a file back into a DataTable, and can also
 * delete the file. CreateXmlFile writes a ScanGoods root holding one Express element, with one
 * ScanResult element per row and one child element per column. ReadXmlElementToDataTable walks the
 * same Express/ScanResult path and fills only the columns the caller's table already defines. A
 * table that is saved and then read back keeps its values as text.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace MideNix
{
    class LocalData
    {
        /// <summary>
        /// Built on the application's startup folder, so the data folder sits under the install
        /// location.
        /// </summary>
        public static string Path
        {
            get
            {
                return Application.StartupPath + "\\Program Files\\CABEDBPDACheck\\Data";
            }
        }

        /// <summary>
        /// Unlike Path, this is a relative string and is not joined to the startup folder.
        /// </summary>
        public static string PathBackUp
        {
            get
            {
                return @"Program Files\CABEDBPDACheck\BackUpData";
            }
        }

        /// <summary>
        /// Adds one new row to dt for each ScanResult element and keeps any rows dt already holds.
        /// Each value is looked up by the column's name, so XML elements with no matching column
        /// are ignored.
        /// </summary>
        public static void ReadXmlElementToDataTable(string fileName, ref DataTable dt)
        {
            if (dt != null)
            {
                // fileName must contain a backslash; if it has none, LastIndexOf returns -1 and
                // Substring throws ArgumentOutOfRangeException.
                int index = fileName.LastIndexOf("\\");
                string filePath = fileName.Substring(0, index);
                // A missing folder or file leaves dt unchanged and raises no error.
                if (!Directory.Exists(filePath))
                {
                    return;
                }
                if (!File.Exists(fileName))
                {
                    return;
                }
                //Xml文档对象
                XmlDocument document = new XmlDocument();
                // With no resolver, external resources that the file refers to are not fetched
                // while it loads.
                document.XmlResolver = null;
                document.Load(fileName);
                //集合
                string secondElement = "Express";
                XmlElement rootElement = document.DocumentElement;     //获得根
                // A relative XPath, so only Express elements that are direct children of the root
                // are visited.
                XmlNodeList roomNodeList = rootElement.SelectNodes(secondElement);
                XmlNode roomNode;
                XmlNodeList xn;
                XmlNode xn1;
                XmlNode imageNode;
                DataRow dr;
                foreach (XmlNode rNode in roomNodeList)
                {
                    //集合节点
                    roomNode = rNode;
                    //每一组解析
                    xn = roomNode.SelectNodes("ScanResult");
                    foreach (XmlNode xNode in xn)
                    {
                        xn1 = xNode;
                        dr = dt.NewRow();
                        foreach (DataColumn dc in dt.Columns)
                        {
                            //获取指定节点
                            imageNode = xn1.SelectSingleNode(dc.ColumnName);
                            // A column with no matching element keeps the new row's default value.
                            if (imageNode != null)
                            {
                                if (dc.ColumnName == "选择")
                                {
                                    // An empty selection value is stored as the text "false", so a
                                    // saved DBNull reads back as unselected.
                                    if (string.IsNullOrEmpty(imageNode.InnerText))
                                    {
                                        dr[dc.ColumnName] = "false";
                                    }
                                    else
                                    {
                                        dr[dc.ColumnName] = imageNode.InnerText;
                                    }
                                }
                                else if (dc.ColumnName == "配货日期")
                                {
                                    if (string.IsNullOrEmpty(imageNode.InnerText))
                                    {
                                        // The fallback reads row 0 of the table being filled;
                                        // when no row exists yet, the column keeps its default.
                                        if (dt.Rows.Count > 0)
                                        {
                                            // This branch throws if dt has no "更新日期" column.
                                            dr[dc.ColumnName] = dt.Rows[0]["更新日期"];
                                        }
                                    }
                                    else
                                    {
                                        dr[dc.ColumnName] = imageNode.InnerText;
                                    } 
                                    
                                }
                                else
                                {
                                    dr[dc.ColumnName] = imageNode.InnerText;
                                }

                            }
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
        }


        /// <summary>
        /// The success flag from CreateXmlFile is discarded, so a failed save is silent here.
        /// </summary>
        public static void SaveDataToXML(DataTable dt, string fullName)
        {
            CreateXmlFile(fullName, dt);
        }


        /// <summary>
        /// 创建Xml文件
        /// </summary>
        /// <param name="fileName">Xml文件名称</param>
        /// <param name="dt"></param>
        /// <returns>是否创建Xml文档成功ture：成功，false：失败</returns>
        public static bool CreateXmlFile(string fileName, DataTable dt)
        {
            try
            {
                // An empty or null table writes nothing, and any existing file at fileName is left
                // as it was.
                if (dt == null || dt.Rows.Count == 0)
                {
                    return false;
                }
                int index = fileName.LastIndexOf("\\");
                string filePath = fileName.Substring(0, index);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                string secondElement = "Express";
                //节点内容初始化
                string prN = string.Format("<{0}>", secondElement);
                string sufN = string.Format("</{0}>", secondElement);
                //xml文档解析初始化
                StringBuilder xmlB = new StringBuilder();
                // The skeleton is parsed from text so that the Express node exists before rows are
                // appended to it.
                xmlB.Append(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                xmlB.Append("<ScanGoods>");
                xmlB.Append(prN);
                xmlB.Append(sufN);
                xmlB.Append("</ScanGoods>");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlB.ToString());
                //获得根
                XmlNode xmlRoot = xmlDoc.DocumentElement;
                XmlNode xmlSRoot = xmlRoot.SelectSingleNode(secondElement);
                //构造xml
                CreateElementByDataTable(xmlDoc, xmlSRoot, "ScanResult", dt);
                // Save replaces any existing file at this path.
                xmlDoc.Save(fileName);
                return true;
            }
            catch
            {
                // Every failure, including path and write errors, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        private static XmlNode CreateElementByDataTable(XmlDocument xmlDoc, XmlNode xeRoot, string secondElement, DataTable dt)
        {
            //创建第二节点元素
            if (dt != null && dt.Rows.Count > 0)
            {
                XmlElement xeDetail;
                XmlElement xeSubDetail;
                foreach (DataRow dr in dt.Rows)
                {
                    //循环创建节点
                    //创建子节点secondElement
                    xeDetail = xmlDoc.CreateElement(secondElement);
                    //创建列元素
                    foreach (DataColumn dc in dt.Columns)
                    {
                        //创建列元素
                        xeSubDetail = xmlDoc.CreateElement(dc.ColumnName);
                        // ToString turns DBNull into an empty string, so null cells are written as
                        // empty elements.
                        xeSubDetail.InnerText = dr[dc.ColumnName].ToString();
                        //添加到子节点
                        xeDetail.AppendChild(xeSubDetail);
                    }
                    xeRoot.AppendChild(xeDetail);
                }
                // Both branches return the node that was passed in, and CreateXmlFile ignores the
                // return value.
                return xeRoot;
            }
            return xeRoot;
        }

        #region 删除Xml文件

        /// <summary>
        /// 删除Xml文件
        /// </summary>
        public static void DeleteXMLFile(string fullName)
        {
            try
            {
                if (File.Exists(fullName))
                {
                    // A missing file is a no-op, and delete errors are swallowed by the empty
                    // catch.
                    File.Delete(fullName);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
