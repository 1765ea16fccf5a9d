/*
 * A ToolStrip whose context menu lets the user choose which items show, reorder them and hide
 * button texts. The frmItemsSetting dialog returns an order and a checked set. The order is kept
 * in m_OrderList and applied by orderByItems, and both are written to an XML file named after the
 * strip's Name in the login user's config folder. LoadConfig reads that file back, so it belongs
 * after the items exist and Name is set. SetHelpInfo supplies the user and version that the Help
 * item builds into its link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WFPPublic;
using WFPPublic.Base_Control;
using System.Xml;
using System.IO;

namespace wfp.classlibrary
{
    /// <summary>
    /// 自定义项显示按钮
    /// </summary>
    public class MoveableToolStrip : ToolStrip
    {
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem mnuSettingVisibleItems;
        private IContainer components;
        ToolStripMenuItem mnuHideText;
        ToolStripMenuItem mnuHelp;
        /// <summary>
        /// 隐藏的按钮列表
        /// </summary>
        private List<string> m_HideItems;
        /// <summary>
        /// 按钮的显示的顺序
        /// </summary>
        private List<string> m_OrderList;
        /// <summary>
        /// 登录用户
        /// </summary>
        private string m_LoginUser;

        /// <summary>
        /// 软件版本
        /// </summary>
        private string m_SoftVer;


        /// <summary>
        /// 可移动按钮
        /// </summary>
        public MoveableToolStrip()
        {
            m_HideItems = new List<string>();
            m_OrderList = new List<string>();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSettingVisibleItems = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHideText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettingVisibleItems,
            this.mnuHideText,
            this.mnuHelp});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(152, 70);
            // 
            // mnuSettingVisibleItems
            // 
            this.mnuSettingVisibleItems.Name = "mnuSettingVisibleItems";
            this.mnuSettingVisibleItems.Size = new System.Drawing.Size(151, 22);
            this.mnuSettingVisibleItems.Text = "设置显示项(&S)";
            this.mnuSettingVisibleItems.Click += new System.EventHandler(this.mnuSettingVisibleItems_Click);
            // 
            // mnuHideText
            // 
            this.mnuHideText.CheckOnClick = true;
            this.mnuHideText.Name = "mnuHideText";
            this.mnuHideText.Size = new System.Drawing.Size(151, 22);
            this.mnuHideText.Text = "隐藏按钮文字";
            this.mnuHideText.Click += new System.EventHandler(this.mnuHideText_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(151, 22);
            this.mnuHelp.Text = "帮助";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelpText_Click);
            // 
            // WFPToolStrip
            // 
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 装载配置设置
        /// </summary>
        public void LoadConfig()
        {
            loadConfig();
        }
        /// <summary>
        /// 设置帮助信息
        /// </summary>
        /// <param name="loginUser"></param>
        /// <param name="softVer"></param>
        public void SetHelpInfo(string loginUser, string softVer)
        {
            m_LoginUser = loginUser;
            m_SoftVer = softVer;
        }
        /// <summary>
        /// 增加隐藏列
        /// </summary>
        /// <param name="colName"></param>
        public void AddHideColumns(string colName)
        {
            // Names added here are left out of the settings dialog; a name already present is
            // ignored, so each name is stored once.
            if (m_HideItems.Contains(colName))
            {
                return;
            }
            m_HideItems.Add(colName);
        }


        private void mnuSettingVisibleItems_Click(object sender, EventArgs e)
        {
            using (frmItemsSetting itemSetting = new frmItemsSetting())
            {
                // Only items not in m_HideItems are offered, with their Available state as the
                // initial check; the dialog itself drops items whose text is empty.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (this.m_HideItems.IndexOf(Items[i].Name) == -1)
                    {
                        itemSetting.AddColumns(Items[i].Name, Items[i].Text ,Items[i].ToolTipText,
                         null, Items[i].Available, Items[i].Image);
                    }
                }
                // Enabling moving shows the dialog's up and down buttons, so OrderedItems can come
                // back in a new order.
                itemSetting.ItemsMoveable = true;
                if (itemSetting.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    // The new order holds only the items the dialog listed; orderByItems appends
                    // all other items after them.
                    m_OrderList.Clear();
                    frmItemsSetting.SettingItem[] orderItems = itemSetting.OrderedItems;
                    foreach (frmItemsSetting.SettingItem item in orderItems)
                    {
                        m_OrderList.Add(item.itemName);
                    }
                    frmItemsSetting.SettingItem[] items = itemSetting.VisileItems;

                    // Items with empty text were never listed, so their visibility is left alone.
                    // The lookup passes a name string, so a match depends on SettingItem.Equals
                    // comparing a string argument with itemName.
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(Items[i].Text))
                        {
                            Items[i].Visible = !(Array.IndexOf(items, Items[i].Name) == -1);
                        }
                    }

                    // The reorder runs before saving because saveConfig writes the items in their
                    // current collection order.
                    orderByItems();
                    saveConfig(items);
                }
            }
        }


        private void loadConfig()
        {
            try
            {
                string configFilePath = Path.Combine(Utility.GetLoginUserConfigPath,"TS_" + this.Name + ".cfg") ;
                // Without a saved file the current order and visibility are left as they are.
                if (!File.Exists(configFilePath))
                {
                    return;
                }
                 m_OrderList.Clear();
                using (XmlTextReader reader = new XmlTextReader(configFilePath))
                {
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Setting")
                        {
                            // A Setting element naming another strip ends the load at once, with
                            // m_OrderList already cleared and no reordering done.
                            if (reader.GetAttribute("Name") != this.Name)
                            {
                                return;
                            }
                            using (XmlReader innerReader = reader.ReadSubtree())
                            {
                                while (innerReader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item")
                                    {
                                        setItem(reader);
                                    }
                                }
                            }
                        }
                    }
                }

                // The reorder runs only after the whole file is read, so the order follows the
                // Item elements in the file.
                orderByItems();
            }
            catch (Exception e)
            {
                // Any read or parse error is reported through Utility.SetError with its message
                // and is not passed to the caller.
                Utility.SetError(this, e.Message, null);
            }

        }
        /// <summary>
        /// 按Items项排序
        /// </summary>
        private void orderByItems()
        {
            List<ToolStripItem> sourceList = new List<ToolStripItem>();
            for (int i = 0; i < Items.Count; i++)
            {
                sourceList.Add(Items[i]);
            }
            {
                // An empty order changes nothing. Otherwise the named items are added in list
                // order and the rest follow in their old relative order. For example, items
                // A,B,C,D with order C,X,A become C,A,B,D, and the unknown X is skipped. A
                // repeated name matches only once, because a found item is removed from
                // sourceList.
                if (m_OrderList.Count > 0)
                {
                    this.Items.Clear();
                    for (int j = 0; j < m_OrderList.Count; j++)
                    {
                        int idx = -1;
                        string seatchName = m_OrderList[j];
                        for (int i = 0; i < sourceList.Count; i++)
                        {
                            if (sourceList[i].Name == seatchName)
                            {
                                idx = i;
                                break;
                            }
                        }
                        if (idx != -1)
                        {
                            Items.Add(sourceList[idx]);
                            sourceList.RemoveAt(idx);
                        }
                    }
                    for (int i = 0; i < sourceList.Count; i++)
                    {
                        Items.Add(sourceList[i]);
                    }

                }
            }
        }
        private void setItem(XmlTextReader reader)
        {
            string itemName = reader.GetAttribute("Name");
            // Every name is recorded in the order, even when the strip has no such item;
            // orderByItems then skips it.
            m_OrderList.Add(itemName);
            ToolStripItem item = Items[itemName];
            // Only items whose name starts with Btn_ take the saved Visible flag, with true as the
            // fallback; any other matching item is made visible whatever was saved.
            if (item != null && itemName.IndexOf("Btn_") == 0)
            {
                item.Visible = Utility.GetBoolValue(reader.GetAttribute("Visible"), true);
            }
            else if (item != null)
            {
                item.Visible = true;
            }
        }
        /// <summary>
        /// 保存配置到XML配置文件
        /// </summary>
        private void saveConfig(frmItemsSetting.SettingItem[] visibleItems)
        {
            try
            {
                // Nothing is written while the strip is hidden or empty, so a choice made then
                // lives only in memory.
                if (this.Visible == false || Items.Count == 0)
                {
                    return;
                }
                string configFilePath = Path.Combine(Utility.GetLoginUserConfigPath, "TS_" + this.Name + ".cfg");
                using (XmlTextWriter xtwFile = new XmlTextWriter(configFilePath, null))
                {
                    xtwFile.Formatting = Formatting.Indented;
                    xtwFile.WriteStartDocument(true);
                    xtwFile.WriteStartElement("Setting");
                    xtwFile.WriteAttributeString("Name", this.Name);
                    // Every item is written in its current order, including items the dialog never
                    // listed; those cannot be in visibleItems and are saved as False. The bool
                    // concatenation yields True or False.
                    foreach (ToolStripItem item in Items)
                    {
                        xtwFile.WriteStartElement("Item");
                        xtwFile.WriteAttributeString("Name", item.Name);
                        xtwFile.WriteAttributeString("Visible", (Array.IndexOf(visibleItems, item.Name) != -1) + "");
                        xtwFile.WriteEndElement();
                    }
                    xtwFile.WriteEndElement();
                    xtwFile.WriteEndDocument();
                }
            }
            catch (Exception e)
            {
                Utility.SetError(this, e.Message, null);
            }

        }

        private void mnuHideText_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when Click fires, so Checked holds the new
            // state; the setting applies to all items and is not saved.
            if (mnuHideText.Checked)
            {
                foreach (ToolStripItem item in Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                foreach (ToolStripItem item in Items)
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        private void mnuHelpText_Click(object sender, EventArgs e)
        {
            // Tag supplies the module name, and a Tag that is not a string gives null.
            help_Start(Tag as string);
        }
        /// <summary>
        /// 帮助接口链接
        /// </summary>
        /// <param name="ModeName"></param>
        private void help_Start(string ModeName)
        {
            // Any exception while building or opening the link is caught and ignored.
            try
            {
                System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

                // The check value is the MD5 of the module name, user and version joined with
                // fixed literals, computed over their GB2312 bytes.
                string verfy = ModeName + "HELP_SALT" + m_LoginUser + "admin" + m_SoftVer;
                byte[] bytesOut = System.Text.Encoding.GetEncoding("GB2312").GetBytes(verfy);

                byte[] bytesOutOut = md5.ComputeHash(bytesOut);
                string showVerfy = "";
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving a
                // 32-character string.
                for (int i = 0; i < bytesOutOut.Length; i++)
                {
                    showVerfy = showVerfy + bytesOutOut[i].ToString("x2");
                }

                // User, version and hash are URL-encoded, while the module name is inserted as is;
                // the whole link is wrapped in double quotes before it goes to IOctrl.OpenIELink.
                string url = "\"http://help.example/help/in/" + ModeName + "/" + System.Web.HttpUtility.UrlEncode(m_LoginUser) + "/"
                    + System.Web.HttpUtility.UrlEncode(m_SoftVer) + "/"
                    + System.Web.HttpUtility.UrlEncode(showVerfy) + "\"";


                IOctrl.OpenIELink(url);
            }
            catch { }

        }
    }
}
