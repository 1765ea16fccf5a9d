/*
 * Reads an on/off switch from plugsalijob.config in the application's startup folder and, when the
 * switch is on, passes a session id, app id and action to alisoftjob.HchSafe.DoSubmit.
 * xmlConfig_Read walks the fixed path DocumentElement/softsetup, then three nested child elements
 * whose names are built from its arguments with a one-letter prefix.
 */
using System;
using System.Xml;

namespace wfp.Plugs
{
    /// <summary>
    /// 扩张插件
    /// </summary>
    public class Expand
    {
        /// <summary>
        /// 运行阿里云函数复制库
        /// </summary>
        /// <param name="strSessionId"></param>
        /// <param name="strAppId"></param>
        /// <param name="strAction"></param>
        public static void RunAliyunHchsafe(string strSessionId, string strAppId, string strAction)
        {
            // Looks up the element path DocumentElement/softsetup/malijob/dhchsafe/kisrun.
            string isrun = xmlConfig_Read(System.Windows.Forms.Application.StartupPath, "alijob", "hchsafe", "isrun");

            // Only the exact text "1" enables the submit; a missing file or node, or any other
            // text, leaves it off.
            if (isrun == "1")
            {
                alisoftjob.HchSafe.DoSubmit(strSessionId, strAppId, strAction);
            }
        }

        /// <summary>
        /// 配置读取
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="ModeName"></param>
        /// <param name="NodeName"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public static string xmlConfig_Read(string filePath, string ModeName, string NodeName, string KeyName)
        {
            // filePath is a folder; the file name is fixed.
            String _filePath = System.IO.Path.Combine(filePath, "plugsalijob.config");
            if (!System.IO.File.Exists(_filePath))
            {
                return "";
            }

            // Each name has its spaces removed and gets a prefix of m, d or k; for example " hch
            // safe " as NodeName becomes "dhchsafe".
            string _ModeName = "m" + ModeName.Trim().Replace(" ", "");
            string _NodeName = "d" + NodeName.Trim().Replace(" ", "");
            string _KeyName = "k" + KeyName.Trim().Replace(" ", "");
            XmlDocument doc = new XmlDocument();
            try
            {
                // An unreadable or malformed file returns "", the same result as a missing file.
                doc.Load(_filePath);
            }
            catch
            {
                return "";
            }

            try
            {
                // A plain-name query from the document matches only its root element, so that root
                // must be named DocumentElement.
                XmlNode root = doc.SelectSingleNode("DocumentElement");
                if (root != null)
                {
                    XmlNode modeNode = root.SelectSingleNode("softsetup");
                    if (modeNode != null)
                    {
                        XmlNode type = modeNode.SelectSingleNode(_ModeName);
                        if (type != null)
                        {
                            XmlNode xmlDaoruide = type.SelectSingleNode(_NodeName);
                            if (xmlDaoruide != null)
                            {
                                XmlNode xmlLookEquipment = xmlDaoruide.SelectSingleNode(_KeyName);
                                if (xmlLookEquipment != null)
                                {
                                    return xmlLookEquipment.InnerText;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when any level of the path is missing or a lookup throws, so callers cannot
            // tell an absent setting from an empty one.
            return string.Empty;
        }
    }
}
