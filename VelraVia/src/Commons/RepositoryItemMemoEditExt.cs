/*
 * A grid memo editor whose KeyUp handler moves the assigned grid view to its next row when Enter
 * is released without Alt. The View property must be set before Enter is used, since the handler
 * calls it without a null check.
 */
using System;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace VelraVia.Commons
{
    /// <summary>
    /// 自定义文本编辑控件，检测Enter将光标移动开
    /// </summary>
    public class RepositoryItemMemoEditExt : DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit
    {
        private GridView view;
        public RepositoryItemMemoEditExt()
        {
            // The handler is attached in the constructor, so every instance reacts. Because it
            // listens to KeyUp, it runs after the key is released.
            this.KeyUp += KeyEnterPress;
        }
        public GridView View
        {
            get { return view; }
            set { view = value; }
        }

        // 屏蔽掉Enter键
        private void KeyEnterPress(Object sender, KeyEventArgs e)
        {
            // Alt+Enter returns early and triggers no row move, leaving that key combination to
            // the editor.
            if (e.Alt && e.KeyCode == Keys.Return)
            {
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                View.MoveNext();
            }
        }
    }
}
