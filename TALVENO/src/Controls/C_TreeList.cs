using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace TALVENO.Controls
{
    /// <summary>
    /// 分类树:绑定数据源后焦点停在第一个节点上(还没有选过节点时焦点节点即第一个节点)
    /// </summary>
    public class C_TreeList : TreeList
    {
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                base.DataSource = value;
                if (Nodes.Count > 0)
                {
                    base.FocusedNode = Nodes[0];
                }
            }
        }

        public new TreeListNode FocusedNode
        {
            get { return base.FocusedNode ?? (Nodes.Count > 0 ? Nodes[0] : null); }
            set { base.FocusedNode = value; }
        }
    }
}
