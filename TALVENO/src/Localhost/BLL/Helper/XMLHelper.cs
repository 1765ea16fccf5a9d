/*
 * Stores and reads string values in an XML file laid out as Root, then segment elements, then key
 * elements whose text is the value. Each read or write loads the file into one shared XmlDocument
 * field. A missing file is first created with a declaration and an empty Root, and a missing
 * segment or key is then added. The whole document is saved after every change. The private insert
 * helpers act on whatever that field holds, so the document must be loaded or created before they
 * run. Most caught errors are shown in a message box and then returned as text or dropped.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using TALVENO.Helper;

namespace TALVENO.Localhost.BLL.Helper
{
    public class XMLHelper
    {
        #region 显式声明常量
        /// 操作XML文件的数据
        XmlDocument xmlDoc = new XmlDocument() { XmlResolver = null };
        /// XmlDocument默认就是无效元素，所以，你直接访问它会出错
        /// 此处用于向XmlDocument加入有效元素
        XmlElement xmlEle;
        /// <summary>
        /// These are scratch fields that the create and insert methods overwrite each time they
        /// build a node; nothing reads them after the call that set them.
        /// </summary>
        XmlNode xmlNode;
        XmlText xmlText;
        #endregion

        #region 版本信息接口
        /// <summary>
        /// Overwrites all four ref arguments: the version comes from the running application's
        /// product version, and the other three are fixed literals.
        /// </summary>
        public void G_GetInfo(ref string strVersion, ref string strAuthor, ref string strCompany, ref DateTime dteDate)
        {
            strVersion = Application.ProductVersion;
            strAuthor = "李华";
            strCompany = "";
            dteDate = Convert.ToDateTime("2012-04-09");
        }
        #endregion
        //删除XML特定节点
        public void RemoveNode(string StringName)
        {
            // Works on my.xml in the startup folder with a Root/信息 layout; if either element is
            // missing, SelectSingleNode returns null and the next member access throws.
            string xmlPaths = Application.StartupPath + "\\my.xml";
            xmlDoc.Load(xmlPaths);
            //这个XmlNode用来存储XML的某个特定项，下令为根节点
            XmlNode node = xmlDoc.SelectSingleNode("Root");
            //获得“信息”节点下的所有子节点
            XmlNodeList xmlNodeList = node.SelectSingleNode("信息").ChildNodes;
            //遍历子节点列表
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                //把列表中的每个元素类型转换为XmlElement类型
                XmlElement xmlE = (XmlElement)xmlNodeList.Item(i);

                //判断Name属性是否为name
                if (xmlE.Name.Equals(StringName))
                {
                    //删除根节点中的特定节点
                    node.SelectSingleNode("信息").RemoveChild(xmlE);
                    // Only the first element whose tag name matches is removed; stopping here also
                    // avoids walking the live ChildNodes list after removal has shifted its
                    // indices.
                    break;
                }
            }
            //保存修改结果，也就是把修改写入到xml文件中
            xmlDoc.Save(xmlPaths);
        }
        #region 取最近路径
        /// <summary>
        /// Reads my.xml in the startup folder; a missing file, segment or key is created holding
        /// strDefaultString, which is then returned.
        /// </summary>
        public string G_GetRecentXML(string strSegment, string strKey, string strDefaultString)
        {   //取得最近相关XML出来，strSegment:XML段名，strKey:XML段中键的名,strDefaultString:若取不到返回默认值
            string xmlPaths = Application.StartupPath + "\\my.xml";
            return G_GetXml(xmlPaths, strSegment, strKey, strDefaultString);
        }
        public string G_WriteRecentXML(string strSegment, string strKey, string strValue)
        {   //将参数值写入相关的XML文件信息中
            string xmlPaths = Application.StartupPath + "\\my.xml";
            return G_WriteXML(xmlPaths, strSegment, strKey, strValue);

        }
        #endregion

        #region 改写XML文件
        /// <summary>
        /// Returns "1" on success, a fixed message when a name fails G_CheckXMLName, or the
        /// exception text after showing it. The insert helpers catch their own errors, so "1" can
        /// come back even when an insert failed.
        /// </summary>
        public string G_WriteXML(string strFileName, string strSegment, string strKey, string strValue)//写XML里的档 
        {
            if (strValue == null) strValue = "";
            if (G_CheckXMLName(strSegment) == false) { return "XML中存在不符合语法的字符！"; }
            // No EDB_ prefix is added here, unlike in G_GetXml, so a key such as "1001" gets the
            // syntax message.
            if (G_CheckXMLName(strKey) == false) { return "XML中存在不符合语法的字符！"; }
            try
            {
                if (File.Exists(strFileName) == false)
                {
                    G_CreateXML(strFileName);
                }
                xmlDoc.Load(strFileName);

                // Item(1) is Root because Item(0) is the declaration that G_CreateXML writes; a
                // file without a leading declaration would shift this index.
                if (xmlDoc.ChildNodes.Item(1).SelectNodes(strSegment).Count != 0)//有服务器段
                {
                    if (xmlDoc.ChildNodes.Item(1)[strSegment].SelectNodes(strKey).Count != 0)
                    {

                        if (strValue == null)
                        {
                            if (xmlDoc.ChildNodes.Item(1)[strSegment].ChildNodes.Count == 1)
                            { //只有自己节点信息，删除节点
                                xmlDoc.ChildNodes[1].RemoveChild(xmlDoc.ChildNodes[1][strSegment]);
                            }
                            else
                            {
                                xmlDoc.ChildNodes[1][strSegment].RemoveChild(xmlDoc.ChildNodes[1][strSegment][strKey]);
                            }
                        }
                        else
                        {
                            // The [strKey] indexer returns the first child element with that name,
                            // so when a key is duplicated only the first copy is updated.
                            xmlDoc.ChildNodes[1][strSegment][strKey].InnerText = strValue;
                        }
                        xmlDoc.Save(strFileName);
                    }
                    else
                    {
                        G_InsertValue(strFileName, strSegment, strKey, strValue);
                    }
                }
                else//没有服务器段
                {
                    // The segment must be appended and saved before the value, because
                    // G_InsertValue finds the segment by name.
                    G_InsertSegment(strFileName, strSegment);
                    G_InsertValue(strFileName, strSegment, strKey, strValue);

                }//if
                return "1";//成功返回
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return ex.Message;
            }


        }//end Write

        
        /// <summary>
        /// Returns the stored text, or strAnyString after adding whatever segment or key was
        /// missing; a caught exception's message is returned in the same way as a value.
        /// </summary>
        public string G_GetXml(string strFileName, string strSegment, string strKey, string strAnyString)//取XML里的档 
        {
            if (G_CheckXMLName(strSegment) == false) { return "XML中存在不符合语法的字符！"; }
            // The key must be non-empty, because its first character is read directly. A key that
            // starts with an ASCII digit (codes 48 to 57) gets a prefix, so "1001" becomes
            // "EDB_1001" for both lookup and insert.
            char[] c = strKey.ToCharArray();
            if (c[0] > 47 && c[0] < 58)//数字
            {
                strKey = "EDB_" + strKey;
            }
            // This branch is outside the try block, so an exception from Load here reaches the
            // caller.
            if (File.Exists(strFileName) == false)//无文件路径
            {
                G_CreateXML(strFileName);
                xmlDoc.Load(strFileName);
                G_InsertSegment(strFileName, strSegment);
                G_InsertValue(strFileName, strSegment, strKey, strAnyString);

                return strAnyString;

            }
            else//有文件路径
            {
                try
                {
                    xmlDoc.Load(strFileName);
                    if (xmlDoc.ChildNodes.Item(1).SelectNodes(strSegment).Count == 0)
                    {
                        //没有服务器段,同时也没有正确信息键,建立服务器段和键
                        G_InsertSegment(strFileName, strSegment);
                        G_InsertValue(strFileName, strSegment, strKey, strAnyString);

                        return strAnyString;
                    }
                    else
                    {
                        if (xmlDoc.ChildNodes.Item(1)[strSegment].SelectNodes(strKey).Count == 0)
                        {
                            G_InsertValue(strFileName, strSegment, strKey, strAnyString);

                            return strAnyString;

                        }
                        else
                        {

                            return xmlDoc.ChildNodes.Item(1)[strSegment][strKey].InnerText;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return ex.Message;//失败返回
                       
                }
            }
        }//end GetXML
        #endregion

        #region 保存类
        //保存类
        private void G_CreateXML(string strFile)//创建xml文件      
        {
            try
            {
                string path = EdbPublic.GetConfigPath() + "lrddStyle/";
                if ((!Directory.Exists(path)))
                {
                    Directory.CreateDirectory(path);
                }
                // This replaces the shared document and discards anything loaded before. The
                // declaration is appended first so that Root becomes the second child, the
                // position that every Item(1) lookup depends on.
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlNode);

                xmlEle = xmlDoc.CreateElement("Root");
                xmlText = xmlDoc.CreateTextNode("");
                xmlEle.AppendChild(xmlText);
                xmlDoc.AppendChild(xmlEle);
                xmlDoc.Save(strFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }//end CreateXML
        /// <summary>
        /// Appends a new segment under Root and saves; it does not look for an existing segment
        /// with that name, so callers check first.
        /// </summary>
        private void G_InsertSegment(string strFileName, string strSegmentName)//创建服务器段
        {
            if (G_CheckXMLName(strSegmentName) == false)
            {
                return;
            }
            try
            {
                xmlEle = xmlDoc.CreateElement(strSegmentName);
                xmlText = xmlDoc.CreateTextNode("");
                xmlEle.AppendChild(xmlText);
                xmlDoc.ChildNodes.Item(1).AppendChild(xmlEle);//服务器段创建在根节点之下
                xmlDoc.Save(strFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               
            }
        }
        /// <summary>
        /// Appends the key with strValue as text to the first segment named strSegment and saves.
        /// If the segment is absent, the indexer yields null and the append throws into the catch.
        /// </summary>
        private void G_InsertValue(string strFileName, string strSegment, string strKey, string strValue)
        {
            if (G_CheckXMLName(strSegment) == false)
            {
                return;
            }
            if (G_CheckXMLName(strKey) == false)
            {
                return;
            }
            try
            {

                xmlEle = xmlDoc.CreateElement(strKey);
                xmlText = xmlDoc.CreateTextNode(strValue);
                xmlEle.AppendChild(xmlText);
                xmlDoc.ChildNodes.Item(1)[strSegment].AppendChild(xmlEle);
                xmlDoc.Save(strFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
            }
        }
        #endregion
        /// <summary>
        /// Rejects, with a message, names that start with '.', '_', an ASCII digit or ':', names
        /// containing a space, and names longer than three characters that start with "xml" in any
        /// case. By that length test "xmlA" fails while "XML" passes. A null or empty name throws
        /// at the first Substring call.
        /// </summary>
        private bool G_CheckXMLName(string strName)//XML值必须必须符合XML的语法规定:不允许空格，不允许字\开头或数字开头。
        {
            if (strName.Substring(0, 1) == ".")
            {
                MessageBox.Show("XML存储时不允许用 . 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (strName.Substring(0, 1) == "_")
            {
                MessageBox.Show("XML存储时不允许用 _ 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            char[] c = strName.ToCharArray();
            if (c[0] > 47 && c[0] < 58)//数字
            {
                MessageBox.Show("XML存储时不允许用 数字 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (strName.Length > 3)
            {
                if (strName.Substring(0, 3).ToLower() == "xml")
                {
                    MessageBox.Show("XML存储时不允许用 xml 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            if (strName.IndexOf(" ") >= 0)
            {
                MessageBox.Show("XML存储时不允许用存在空格！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (strName.Substring(0, 1) == ":")
            {
                MessageBox.Show("XML存储时不允许用 : 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives a character's GB2312 code: two bytes combine as lead*256+trail, and one byte is
        /// returned as is, so 'A' gives 65. The short cast wraps once the sum passes 32767, so any
        /// lead byte of 0x80 or more gives a negative result.
        /// </summary>
        private short ASC(char s)
        {
            byte[] code = System.Text.Encoding.GetEncoding("GB2312").GetBytes(s.ToString());
            if (code.Length == 2)
                return (short)(code[0] * 256 + code[1]);
            else
                return code[0];
        }


        /// <summary>
        /// Built once from the config path when the type is first initialized.
        /// </summary>
        public static string xmlPath=EdbPublic.GetConfigPath()+"lrddStyle\\LRDDSettings.xml";
    }
}
