/*
 * Exposes, as read-write properties, what a form shares for order handling: a string-to-string map
 * of the selected orders, the order and detail grids with their views, and the order control that
 * hosts them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.UserControls;

namespace VelraVia.Authorize
{
    public interface IAuthorizedForm
    {
        /// <summary>
        /// 当前选择的订单编号列表
        /// </summary>
        Dictionary<string, string> SelectedOrder
        {
            get;
            set;
        }

        /// <summary>
        /// 订单列表控件
        /// </summary>
        GridControl OrderGrid
        {
            get;
            set;
        }

        /// <summary>
        /// The view used with OrderGrid; this interface does not tie the two together.
        /// </summary>
        GridView OrderView
        {
            get;
            set;
 
        }

        GridControl DetailGird
        {
            get;
            set;
        }

        GridView DetailView
        {
            get;
            set;
 
        }
        OrderUserControl UserControl
        {
            get;
            set;
        }
    }
}
