/*
 * A TreeView that stores the checked state of its first root and that root's direct children, and
 * rebuilds that two-level tree on load. ReadSelectedInfo builds the configuration key from the
 * form and tree names, reads the XML saved under it via WFPConfig, adds the rebuilt root to Nodes
 * and records the text of checked children in selectShopInfo. SaveSelectedNode runs on disposal
 * and writes only after ReadSelectedInfo has set that key, because it requires the key to contain
 * SelectedNodeName.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using wfp.classlibrary;

namespace bririTra.DEF_Control
{
    class DEF_TreeView : TreeView
    {
        /// <summary>
        /// Empty until ReadSelectedInfo runs; SaveSelectedNode uses it both as the storage key and
        /// as the sign that loading happened.
        /// </summary>
        private String configName;
        public string selectShopInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SaveSelectedNode();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 保存控件选中情况
        /// </summary>
        protected void SaveSelectedNode()
        {
            try
            {
                TreeView tree = this;
                if (tree == null || tree.Nodes.Count == 0) return;      //不存在控件或者没有节点的时候跳过
                if (string.IsNullOrEmpty(configName)) return;           //找不到存储的条件跳过
                if(!configName.Contains("SelectedNodeName")) return;    //检查是否须是存储店铺选择

                TreeNode rootNode = tree.Nodes[0];
                XmlDocument xDoc = new XmlDocument();
                // Element names are the node names with _prefix in front, which SubPrefix strips
                // again on load; a node named Shops is stored as element _XShops.
                XmlNode rootX = xDoc.CreateElement(_prefix + rootNode.Name);
                xDoc.AppendChild(rootX);
                rootX.Attributes.Append(CreateXmlAttribute(xDoc, "text", rootNode.Text));
                rootX.Attributes.Append(CreateXmlAttribute(xDoc, "checked", rootNode.Checked.ToString()));

                // Only the direct children of the first root are written; deeper levels and other
                // roots are not saved.
                foreach (TreeNode node in rootNode.Nodes)
                {
                    XmlNode subNode = xDoc.CreateElement(_prefix + node.Name);
                    subNode.Attributes.Append(CreateXmlAttribute(xDoc, "text", node.Text));
                    subNode.Attributes.Append(CreateXmlAttribute(xDoc, "checked", node.Checked.ToString()));
                    rootX.AppendChild(subNode);
                }
                WFPConfig.SetReloadXmlUIStyle(configName, xDoc.InnerXml, "");
            }
            catch
            {}
            
        }

        /// <summary>
        /// 读取控件上选中的值
        /// </summary>
        public void ReadSelectedInfo()
        {
            try
            {
                TreeView tree = this;
                if (tree == null) return;

                Form form = tree.FindForm();
                if (form != null)
                {
                    configName = form.ProductName + "_" + form.Name;
                }
                // With no containing form the key starts at the tree part, e.g.
                // "_tvShop_SelectedNodeName" for a tree named tvShop.
                configName = configName + "_" + tree.Name + "_SelectedNodeName";

                string UIStyle = WFPConfig.GetXmlUIStyleValue(configName);
                if (UIStyle == null) { return; }
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(UIStyle);
                XmlNode rootX = xDoc.FirstChild;
                foreach (XmlNode xn in rootX.ChildNodes)
                {
                    // If several children are checked, selectShopInfo ends up holding the text of
                    // the last one. A child without a checked attribute throws here, and the empty
                    // catch ends the load before any node is added.
                    string ss = xn.Attributes["checked"].Value;
                    if (ss.ToLower() == "true")
                    {
                        selectShopInfo = xn.Attributes["text"].Value;
                    }
                }

                TreeNode root = new TreeNode();
                root.Name = SubPrefix(rootX.Name);
                root.Text = GetAttributeValue(rootX, "text");
                // GetAttributeValue returns an empty string for a missing attribute, so a missing
                // checked reads as false here.
                root.Checked = (GetAttributeValue(rootX, "checked").ToLower() == "true");

                TreeNode node;
                foreach (XmlNode xn in rootX.ChildNodes)
                {
                    TreeNodeCollection treeNodes = root.Nodes;
                    node = new TreeNode();
                    node.Name = SubPrefix(xn.Name);
                    node.Text = GetAttributeValue(xn, "text");
                    node.Checked = GetAttributeValue(xn, "checked").ToLower() == "true";
                    treeNodes.Add(node);
                }
                
                // The rebuilt root is added alongside any existing nodes rather than replacing
                // them.
                Nodes.Add(root);
            }
            catch
            {}

        }

        string _prefix = "_X";

        public string SubPrefix(string data)
        {
            // Only a leading prefix is removed: "_XShops" becomes "Shops", and a name without it
            // comes back unchanged.
            if (data.StartsWith(_prefix)) data = data.Substring(_prefix.Length);
            return data;
        }

        public XmlAttribute CreateXmlAttribute(XmlDocument xDoc, string attrName, string attrValue)
        {
            XmlAttribute attr = xDoc.CreateAttribute(attrName);
            attr.Value = attrValue;

            return attr;
        }

        public string GetAttributeValue(XmlNode xNode, string attrName)
        {
            foreach (XmlAttribute attr in xNode.Attributes)
            {
                if (attr.Name == attrName) return attr.Value;
            }

            return "";
        }


    }
}
