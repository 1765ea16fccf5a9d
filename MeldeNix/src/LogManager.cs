/*
 * Writes log entries to day-named files under a given folder: two methods add entries to an XML
 * file, newest first, and a third appends plain text blocks under a process-wide lock. Each call
 * first creates the folder if needed and deletes the same kind of file dated exactly 30 days
 * earlier, so an older file is removed only if some call happens on the day it turns 30 days old.
 * Failures are swallowed; the text writer alone reports its own failure, by passing the message to
 * the XML error log in the same folder.
 */
using System;
using System.IO;
using System.Xml;

namespace MeldeNix
{
    public class LogManager
    {
        /// <summary>
        /// Shared by all callers of WriteOperateLog so appends to the text file from different
        /// threads do not interleave; the two XML writers do not take it.
        /// </summary>
        private static object objLock = new object();
        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="logPath"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        public static void WriteErrLog(string logPath, string title, string content)
        {
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }//如果日志目录不存在则创建

                // Name of the error file dated exactly 30 days ago; only that one file is deleted,
                // not every older one.
                string fileName = "Error-" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + ".xml";
                //删除以前的日志
                if (File.Exists(logPath + "\\" + fileName))
                    File.Delete(logPath + "\\" + fileName);


                fileName = "Error-" + DateTime.Now.ToString("yyyy-MM-dd") + ".xml";
                XmlDocument doc;
                XmlElement newEle;
                XmlElement newEle1;
                XmlElement newEle2;
                XmlElement newEle3;
                XmlText newText;
                XmlText newText1;
                XmlText newText2;

                string filePath = logPath + "\\" + fileName;
                doc = new XmlDocument();

                //检测xml是否存在，如果存在则使用，否则创建
                if (!File.Exists(filePath))
                {
                    // A new file starts from an empty WebLogs root; an existing file that is not
                    // well-formed XML makes Load throw, and the entry is lost in the catch.
                    doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><WebLogs></WebLogs>");
                }
                else
                {
                    doc.Load(filePath);// 装载XML文档
                }
                //创建新节点

                newEle = doc.CreateElement("WebLog");
                // PrependChild puts the newest entry first under the root, so the file reads
                // newest first.
                doc.DocumentElement.PrependChild(newEle);//新节点插入操作
                newEle1 = doc.CreateElement("Title");
                newEle2 = doc.CreateElement("Content");
                newEle3 = doc.CreateElement("Time");


                //创建节点文本

                newText = doc.CreateTextNode(title);
                // Turns escaped angle brackets back into '<' and '>' before the text node is made;
                // the XmlDocument escapes them again on save. A null content throws here and
                // nothing is written.
                content = content.Replace("&lt;", "<").Replace("&gt;", ">");
                newText1 = doc.CreateTextNode(content);
                newText2 = doc.CreateTextNode(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                //插入XML文档中
                newEle.AppendChild(newEle1);
                // An empty content leaves out the Content element, so such an entry holds only
                // Title and Time.
                if (!string.IsNullOrEmpty(newText1.InnerText)) newEle.AppendChild(newEle2);
                newEle.AppendChild(newEle3);
                newEle1.AppendChild(newText);
                if (!string.IsNullOrEmpty(newText1.InnerText)) newEle2.AppendChild(newText1);
                newEle3.AppendChild(newText2);
                // Save rewrites the whole file on each call, so the cost grows with the number of
                // entries already in today's file.
                doc.Save(filePath);
                doc = null;
            }
            catch (System.Exception e)
            {

            }
        }

        /// <summary>
        /// 写操作日志
        /// </summary>
        /// <param name="logPath"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        public static void WriteLog(string logPath, string title, string content)
        {
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                // Same scheme as WriteErrLog but with the 'Log-' prefix, so operation and error
                // files never share a name.
                string fileName = "Log-" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + ".xml";

                //删除以前的日志
                if (File.Exists(logPath + "\\" + fileName))
                    File.Delete(logPath + "\\" + fileName);

                fileName = "Log-" + DateTime.Now.ToString("yyyy-MM-dd") + ".xml";
                XmlDocument doc;
                XmlElement newEle;
                XmlElement newEle1;
                XmlElement newEle2;
                XmlElement newEle3;
                XmlText newText;
                XmlText newText1;
                XmlText newText2;


                string filePath = logPath + "\\" + fileName;
                doc = new XmlDocument();

                //检测xml是否存在，如果存在则使用，否则创建
                if (!File.Exists(filePath))
                {
                    doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><WebLogs></WebLogs>");
                }
                else
                {
                    doc.Load(filePath);// 装载XML文档
                }
                //创建新节点

                newEle = doc.CreateElement("WebLog");
                doc.DocumentElement.PrependChild(newEle);//新节点插入操作
                newEle1 = doc.CreateElement("Title");
                newEle2 = doc.CreateElement("Content");
                newEle3 = doc.CreateElement("Time");


                //创建节点文本

                newText = doc.CreateTextNode(title);
                // Unlike WriteErrLog, the content is not unescaped here, so '&lt;' stays literal
                // text.
                newText1 = doc.CreateTextNode(content);
                newText2 = doc.CreateTextNode(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                //插入XML文档中
                newEle.AppendChild(newEle1);
                if (!string.IsNullOrEmpty(newText1.InnerText)) newEle.AppendChild(newEle2);
                newEle.AppendChild(newEle3);
                newEle1.AppendChild(newText);
                if (!string.IsNullOrEmpty(newText1.InnerText)) newEle2.AppendChild(newText1);
                newEle3.AppendChild(newText2);
                doc.Save(filePath);
                doc = null;
            }
            catch (System.Exception e)
            {
            }

        }
        /// <summary>
        /// 写操作日志
        /// </summary>
        /// <param name="title"></param>
        /// <param name="errorMessage"></param>
        /// <param name="path"></param>
        public static void WriteOperateLog(string title, string errorMessage, string path)
        {
            try
            {
                lock (objLock)
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    // A plain date name with a .txt extension, so it cannot clash with the
                    // 'Error-' and 'Log-' XML files kept in the same folder.
                    string logFile = path + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                    //30天之前的日志
                    string delLogFile = path + "\\" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + ".txt";
                    //删除以前的日志
                    if (File.Exists(delLogFile))
                        File.Delete(delLogFile);
                    if (!File.Exists(logFile))
                    {
                        //File.Create：建立指定的文件
                        File.Create(logFile).Close();
                    }
                    // AppendText opens the file for appending in UTF-8, and the using block closes
                    // it before the lock is released.
                    using (StreamWriter writer = File.AppendText(logFile))
                    {
                        writer.WriteLine(title);
                        // 'G' gives the short date plus long time of the current culture, so the
                        // layout differs between machines.
                        writer.WriteLine("{0}", DateTime.Now.ToString("G"));
                        writer.WriteLine(errorMessage);
                        // Ends each four-line block of title, time, message and separator.
                        writer.WriteLine("___________________________________________________");
                        writer.Flush();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Reports the failure to the XML error log in the same folder; WriteErrLog catches
                // its own failures, so this method never throws.
                LogManager.WriteErrLog(path, "写报文日志", e.Message);
            }

        }
    }
}
