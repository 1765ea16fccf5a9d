/*
 * A modal dialog that lists candidate items, each with a checkbox, title, tip and an editable
 * format cell. A caller fills it with AddColumns, may enable reordering through ItemsMoveable, and
 * shows it. After OK the caller reads VisileItems for the checked entries and OrderedItems for all
 * entries in list order. The format cell is edited through one TextBox laid over the list view. A
 * click on that cell, F2 or Insert starts editing; scrolling, Enter, Up or Down end it; Escape
 * discards it. The text is written back when the box loses focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WFPPublic.Base_Control;

namespace wfp.classlibrary
{
    /// <summary>
    /// 项目显示列表
    /// </summary>
    public partial class frmItemsSetting : FormBase
    {
        /// <summary>
        /// 备选项设置项
        /// </summary>
        public struct SettingItem
        {
            /// <summary>
            /// 备约项名称
            /// </summary>
            public string itemName;
            /// <summary>
            /// 备选项格式
            /// </summary>
            public string itemFormat;
            /// <summary>
            /// 设置项构造函数
            /// </summary>
            /// <param name="name">备约项名称</param>
            /// <param name="format">备选项格式</param>
            public SettingItem(string name, string format)
            {
                itemName = name;
                itemFormat = format;
            }
            /// <summary>
            /// 转换为字符串
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return itemName;
            }

            /// <summary>
            /// 项目名称相同返回true，否则返回false
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Equals compares by name. Another SettingItem matches when its itemName is equal,
                // and any other non-null object matches when its ToString text equals itemName, so
                // a bare name string can be found in a SettingItem array. Null compares false.
                SettingItem? item = obj as SettingItem?;
                if (item != null)
                {
                    return item.Value.itemName == this.itemName;
                }
                else if (obj != null)
                {
                    return string.Compare(this.itemName, obj.ToString()) == 0;
                }
                return base.Equals(obj);
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        };
        /// <summary>
        /// 可视化列表
        /// </summary>
        public class EditableList : ListView
        {
            /// <summary>
            /// 滚动条事件
            /// </summary>
            public event EventHandler<EventArgs> OnScroll;
            /// <summary>
            /// 滚动消息处理
            /// </summary>
            /// <param name="m"></param>
            protected override void WndProc(ref Message m)
            {
                // These are the Win32 vertical and horizontal scroll-bar messages. OnScroll is
                // raised before such a message reaches the base list view, and every message is
                // still passed on.
                const int WM_VSCROLL = 0x115;
                const int WM_HSCROLL = 0x114;
                switch (m.Msg)
                {
                    case WM_VSCROLL:
                    case WM_HSCROLL:
                        if (OnScroll != null)
                        {
                            EventArgs scrollEventArgs = new EventArgs();
                            OnScroll(this, scrollEventArgs);
                        }
                        break;
                    default:
                        break;
                }

                base.WndProc(ref m);
            }
        }
        /// <summary>
        /// m_Editor is created on the first edit and then reused, and its Tag holds the
        /// ListViewItem being edited, or null. m_Editting is true while the editor is shown and
        /// decides whether ProcessDialogKey handles Escape, Enter, Up and Down.
        /// </summary>
        TextBox m_Editor;
        bool m_Editting;
        /// <summary>
        /// 备选项目列表
        /// </summary>
        public frmItemsSetting()
        {
            InitializeComponent();
            m_Editting = false;
        }
        /// <summary>
        /// 增加可选列
        /// </summary>
        /// <param name="itemName">项目名称</param>
        /// <param name="itemTitle">项目标题</param>
        /// <param name="itemTipText">项目提示</param>
        /// <param name="itemFormat">项目格式</param>
        /// <param name="isChecked">是否选中</param>
        /// <param name="image">显示图像</param>
        public void AddColumns(string itemName,string itemTitle, string itemTipText
            , string itemFormat,bool isChecked,Image image)
        {
            // Items without a title are not listed, so they never appear in VisileItems or
            // OrderedItems.
            if (string.IsNullOrEmpty(itemTitle))
            {
                return;
            }
            if (image != null)
            {
                // The image is stored under the item name, and the next line uses that same name
                // as both the list item's key and its image key.
                listViewImages.Images.Add(itemName, image);
            }

            ListViewItem item = lvwVisibleableItems.Items.Add(itemName, itemTitle,itemName);
            ListViewItem.ListViewSubItem subItemColTip = item.SubItems.Add(itemTipText);
            // The sub-items are named so that they can be found later by SubItems["itemFormat"]
            // and recognized by name when clicked.
            subItemColTip.Name = "itemTip";
            ListViewItem.ListViewSubItem subItemColFormat = item.SubItems.Add(itemFormat);
            subItemColFormat.Name = "itemFormat";
            item.Checked = isChecked;
        }
        /// <summary>
        /// 备选项是否可移动
        /// </summary>
        public bool ItemsMoveable
        {
            get
            {
                // Both move buttons are shown or hidden together, so the up button alone reports
                // the state.
                return btnMoveUp.Visible;
            }
            set
            {
                btnMoveDown.Visible = btnMoveUp.Visible = value;
            }
        }
        /// <summary>
        /// 获得显示的备选项
        /// </summary>
        public SettingItem[] VisileItems
        {
            get
            {
                List<SettingItem> items = new List<SettingItem>();
                for (int i = 0; i < lvwVisibleableItems.Items.Count; i++)
                {
                    // Checked items come back in their current list order, each with its name and
                    // its possibly edited format text.
                    if (lvwVisibleableItems.Items[i].Checked != false)
                    {
                        items.Add(new SettingItem(lvwVisibleableItems.Items[i].Name
                            , lvwVisibleableItems.Items[i].SubItems["itemFormat"].Text));
                    }
                }
                return items.ToArray();
            }
        }
        /// <summary>
        /// 排序后的的备选项
        /// </summary>
        public SettingItem[] OrderedItems
        {
            get
            {
                List<SettingItem> items = new List<SettingItem>();
                for (int i = 0; i < lvwVisibleableItems.Items.Count; i++)
                {
                    // Every listed item is returned, checked or not, in the order left by any
                    // moves.
                    items.Add(new SettingItem(lvwVisibleableItems.Items[i].Name
                        , lvwVisibleableItems.Items[i].SubItems["itemFormat"].Text));
                }
                return items.ToArray();
            }
        }
        /// <summary>
        /// 全选所有备选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvwVisibleableItems.Items.Count; i++)
            {
                lvwVisibleableItems.Items[i].Checked = true;
            }
        }
        /// <summary>
        /// 反选所有备选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvwVisibleableItems.Items.Count; i++)
            {
                lvwVisibleableItems.Items[i].Checked = !lvwVisibleableItems.Items[i].Checked;
            }
        }
        /// <summary>
        /// 上移当前选择的备选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Moving follows the focused item, not the selection, and the top item cannot move up.
            // An item at index 2 is removed, reinserted at 1, then refocused and scrolled into
            // view.
            ListViewItem item = lvwVisibleableItems.FocusedItem;
            if (item != null)
            {
                int position = item.Index;
                if (position > 0)
                {
                    lvwVisibleableItems.Items.Remove(item);
                    lvwVisibleableItems.Items.Insert(position - 1, item);
                    lvwVisibleableItems.FocusedItem = item;
                    item.EnsureVisible();
                }
            }
        }
        /// <summary>
        /// 下移当前选择的备选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            ListViewItem item = lvwVisibleableItems.FocusedItem;
            if (item != null)
            {
                int position = item.Index;
                // The last item cannot move down; any other item is reinserted one place lower,
                // for example from 1 to 2.
                if (position < lvwVisibleableItems.Items.Count - 1)
                {
                    lvwVisibleableItems.Items.Remove(item);
                    lvwVisibleableItems.Items.Insert(position + 1, item);
                    lvwVisibleableItems.FocusedItem = item;
                    item.EnsureVisible();
                }
            }
        }

        private void lvwVisibleableItems_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 编辑选择输入框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_Editor_Leave(object sender, EventArgs e)
        {
            // The text is committed only while Tag still refers to an item. cancelEdit clears Tag
            // before hiding the editor, so any Leave raised then writes nothing; endEdit hides the
            // editor with Tag still set.
            ListViewItem mItem = m_Editor.Tag as ListViewItem;
            if (mItem != null)
            {
                mItem.SubItems["itemFormat"].Text = m_Editor.Text;
            }
        }
        /// <summary>
        /// 列表滚动时，取消编辑状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwVisibleableItems_OnScroll(object sender, EventArgs e)
        {
            endEdit();
        }
        /// <summary>
        /// 鼠标单击选择检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwVisibleableItems_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on empty space below the items do nothing. A click on an item first makes it
            // the focused item, so the move buttons act on it.
            ListViewItem mItem = lvwVisibleableItems.GetItemAt(e.X, e.Y);
            if (mItem != null)
            {
                if (!object.ReferenceEquals(lvwVisibleableItems.FocusedItem, mItem))
                {
                    lvwVisibleableItems.FocusedItem = mItem;
                }
                ListViewItem.ListViewSubItem subItem = mItem.GetSubItemAt(e.X, e.Y);
                // Only the format column starts editing; a click on any other column of an item
                // ends an open edit.
                if (subItem != null && subItem.Name == "itemFormat")
                {
                    beginEdit(mItem, subItem);
                }
                else
                {
                    endEdit();
                }
            }
        }
        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <param name="mItem">列表项</param>
        /// <param name="subItem">子项</param>
        private void beginEdit(ListViewItem mItem, ListViewItem.ListViewSubItem subItem)
        {
            Rectangle subItemBounds = subItem.Bounds;
            // The editor is created, and its Leave handler hooked, only once. As a child of the
            // list view it sits in the same coordinates as the sub-item bounds, so it lands
            // exactly over the cell.
            if (m_Editor == null)
            {
                m_Editor = new TextBox();
                m_Editor.Leave += new EventHandler(m_Editor_Leave);
                lvwVisibleableItems.Controls.Add(m_Editor);
            }
            m_Editting = true;
            m_Editor.Bounds = subItemBounds;
            // The editor starts from the cell's current text, fully selected so that typing
            // replaces it.
            m_Editor.Text = subItem.Text;
            m_Editor.Tag = mItem;
            if (m_Editor.Visible == false)
            {
                m_Editor.Visible = true;
            }
            m_Editor.SelectAll();
            m_Editor.Focus();
        }
        /// <summary>
        /// 撤销编辑
        /// </summary>
        private void cancelEdit()
        {
            if (m_Editor != null)
            {
                // Tag is cleared before the editor is hidden so that the typed text is discarded;
                // focus then returns to the list.
                m_Editor.Tag = null;
                m_Editor.Visible = false;
                m_Editor.Tag = null;
                lvwVisibleableItems.Focus();
                m_Editting = false;
            }
        }
        /// <summary>
        /// 完成编辑
        /// </summary>
        private void endEdit()
        {
            if (m_Editor != null)
            {
                // Hiding the editor while Tag still points at the item lets the Leave handler copy
                // the text back; Tag is cleared only afterwards.
                m_Editor.Visible = false;
                m_Editor.Tag = null;                
                lvwVisibleableItems.Focus();
                m_Editting = false;
            }
        }
        /// <summary>
        /// 开始编辑格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwVisibleableItems_KeyDown(object sender, KeyEventArgs e)
        {
            ///编辑模式F2或者Insert
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Insert)
            {
                // F2 or Insert edits the format cell of the focused item; nothing happens when no
                // item has focus.
                ListViewItem itm = lvwVisibleableItems.FocusedItem;
                if (itm == null)
                {
                    return;
                }
                ListViewItem.ListViewSubItem subItem = itm.SubItems["itemFormat"];
                if (subItem != null)
                {
                    beginEdit(itm, subItem);
                }
            }
        }
        /// <summary>
        /// 默认的按键处理函数
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData;
            switch (key)
            {
                case Keys.Escape:
                    // While editing, Escape discards the text and Enter, Up and Down keep it.
                    // Returning true stops the key here; otherwise Enter and Escape would reach
                    // the form's AcceptButton and CancelButton and close the dialog. When no edit
                    // is open the keys fall through, so Enter saves and Escape cancels the dialog.
                    if (m_Editting)
                    {
                        this.cancelEdit();
                        return true;
                    }
                    break;
                case Keys.Return:
                    if (m_Editting)
                    {
                        this.endEdit();
                        return true;
                    }
                    break;
                case Keys.Up:
                    if (m_Editting)
                    {
                        this.endEdit();
                        return true;
                    }
                    break;
                case Keys.Down:
                    if (m_Editting)
                    {
                        this.endEdit();
                        return true;
                    }
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
