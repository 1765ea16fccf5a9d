/*
 * Loads a list of Authorized entries from an XML file in the user directory by deserializing it
 * through the AuthorizeList wrapper. Authorized is a plain serializable record, and AuthorizeList
 * supplies the root and array element names. GetAuthorize copies the deserialized array into a new
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VelraVia.Authorize
{
    /// <summary>
    /// Each public read/write property maps to a child element. FormName has no XmlElement
    /// attribute, but XmlSerializer still maps it to an element named after the property.
    /// </summary>
    [XmlRoot("Authorized")]
    public class Authorized
    {
        private string _DBSwitch;
        /// <summary>
        /// 当前数据库
        /// </summary>
        [XmlElement("DBSwitch")]
        public string DBSwitch
        {
            get { return _DBSwitch; }
            set { _DBSwitch = value; }
        }

        private string _ObjName;
        /// <summary>
        /// 节点对象
        /// </summary>
        [XmlElement("ObjName")]
        public string ObjName
        {
            get { return _ObjName; }
            set { _ObjName = value; }
        }

        private string _Objjc;
        /// <summary>
        /// 节点别名
        /// </summary>
        [XmlElement("Objjc")]
        public string Objjc
        {
            get { return _Objjc; }
            set { _Objjc = value; }
        }

        /// <summary>
        /// XmlSerializer writes and reads this as the enum member name of TabPageType.
        /// </summary>
        private VelraVia.Commons.TabPageType _TabPage;
        /// <summary>
        /// tabpage
        /// </summary>
        [XmlElement("TabPage")]
        public VelraVia.Commons.TabPageType TabPage
        {
            get { return _TabPage; }
            set { _TabPage = value; }
        }

        private string _FormName;
        /// <summary>
        /// 初始化窗体名称
        /// </summary>
        public string FormName
        {
            get { return _FormName; }
            set { _FormName = value; }
        }

        private bool _IsRefresh;
        /// <summary>
        /// 是否刷新
        /// </summary>
        [XmlElement("IsRefresh")]
        public bool IsRefresh
        {
            get { return _IsRefresh; }
            set { _IsRefresh = value; }
        }

        private string _Signature;
        /// <summary>
        /// 签名
        /// </summary>
        [XmlElement("Signature")]
        public string Signature
        {
            get { return _Signature; }
            set { _Signature = value; }
        }
    }

    public class AuthorizeExt
    {
        /// <summary>
        /// Returns null when the file is absent. When parsing fails it shows a message box and
        /// returns an empty list. Otherwise it returns one entry per Authorize element, in file
        /// order.
        /// </summary>
        public List<Authorized> GetAuthorize()
        {
            string CongfigPath = VelraVia.Commons.BaseConfiger.UserDir + "\\AuthorizeConfige.xml";
            if (!File.Exists(CongfigPath))
            {
                return null;
            }
            List<Authorized> list = new List<Authorized>();
            XmlSerializer xs = new XmlSerializer(typeof(AuthorizeList));
            XmlDocument xd = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            xd.XmlResolver = null;
            xd.Load(CongfigPath);
            // The loaded markup is turned back into UTF-8 bytes so that the serializer reads from
            // memory rather than from the file.
            string x = xd.InnerXml;
            Byte[] b = System.Text.Encoding.UTF8.GetBytes(x);
            try
            {
                using (MemoryStream ms = new MemoryStream(b, true))
                {
                    AuthorizeList al = xs.Deserialize(ms) as AuthorizeList;
                    ms.Position = 0;
                    for (int i = 0; i < al.Authorizes.Length; i++)
                    {
                        list.Add(al.Authorizes[i]);
                    }
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("配置文件错误,请检查。");
            }
            return list;
        }
    }
}
