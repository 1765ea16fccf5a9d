/*
 * Holds application-wide static state for the order screens, shared by every form for the life of
 * the process. SelectedOrders keeps the table of queried orders and four DataSets of selected
 * order rows, one each for Approval, Approvaled, Intercept and NON_Payment. It also holds the last
 * selected row index, the IsOver state code, a synchronized Hashtable and the IsClose flag behind
 * IsEnd. SelectedTabPage records the current tab and inner tab and which page kind was hit. Its
 * TabType also chooses the grid layout file in BaseConfiger.GridStyleFilePath.
 */
using System.Data;
using DevExpress.XtraTab;
using System.Collections;
namespace VelraVia.Commons
{
    /// <summary>
    /// 当前选择的所有订单集合
    /// </summary>
    public class SelectedOrders
    {
        /// <summary>
        /// Starts null, unlike the four DataSets, so readers must check it before use.
        /// </summary>
        private static DataTable _TabTable;
        /// <summary>
        /// 作为查询后，装订单显示的表。用于查询后，插入新表。
        /// </summary>
        public static DataTable TabTable
        {
            get { return SelectedOrders._TabTable; }
            set { SelectedOrders._TabTable = value; }
        }
        /// <summary>
        /// 待审单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        private static DataSet _ApprovalDetailSet=new DataSet();
        /// <summary>
        /// 待审单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        public static DataSet ApprovalDetailSet
        {
            // The four detail DataSets start empty, not null. Their setters replace the whole
            // DataSet, so code holding the earlier instance keeps seeing the old rows.
            get { return _ApprovalDetailSet; }
            set { _ApprovalDetailSet = value; }
        }
        /// <summary>
        /// 已审单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        private static DataSet _ApprovaledDetailSet = new DataSet();
        /// <summary>
        /// 已审单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        public static DataSet ApprovaledDetailSet
        {
            get { return _ApprovaledDetailSet; }
            set { _ApprovaledDetailSet = value; }
        }
        /// <summary>
        /// 截单订单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        private static DataSet _InterceptDetailSet = new DataSet();
        /// <summary>
        /// 截单订单订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        public static DataSet InterceptDetailSet
        {
            get { return _InterceptDetailSet; }
            set { _InterceptDetailSet = value; }
        }
        /// <summary>
        /// 未付款订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        private static DataSet _NON_PaymentDetailSet = new DataSet();
        /// <summary>
        /// 未付款订单集合(详细信息行，一行一个选中订单)
        /// </summary>
        public static DataSet NON_PaymentDetailSet
        {
            get { return _NON_PaymentDetailSet; }
            set { _NON_PaymentDetailSet = value; }
        }
        /// <summary>
        ///自动化上一次光标选中位置(作用：切换按钮时取上一次的值)
        /// </summary>
        public static int LastSelectedRowIndex = 0;
        //全局键按下状态指定标识
        public static int IsOver = 0; //0:不能用全局键     1：灰色狀態(不能用快捷键)       2:红色（可以用快捷键）
        //自动化为了区分待审单和已审单而写，之所以弄成静态变量是为了提高性能。
        //待审单和已审单的某个列有交叉值，现在采用列名作为key。
        public static Hashtable hashtable = Hashtable.Synchronized(new Hashtable());
        //SelectedTabPage.Tabtype 不能用来确定是点待审单还是已审单按钮
        //用当前登入账户作为key，来标识时候在进行操作。
        public static bool IsClose = true;

        /// <summary>
        /// 确定是否可以自动加页 
        /// </summary>
        /// <returns> true :IsClose为真
        ///         false:IsClose为假 </returns>
        public static bool IsEnd()
        {
            // Returns IsClose as it is: true by default, and false only after some code sets
            // IsClose to false.
            if (!IsClose)
                return false;
            return true;
        }
    }
    /// <summary>
    /// 页面切换功能
    /// </summary>
    public class SelectedTabPage
    {
        /// <summary>
        /// 现在的功能类型
        /// </summary>
        private static TabPageType _TabType;
        /// <summary>
        /// 现在的功能类型
        /// </summary>
        public static TabPageType TabType
        {
            // Changing TabType changes the layout file name built by
            // BaseConfiger.GridStyleFilePath, so set it before saving or loading a grid's columns.
            get { return _TabType; }
            set { _TabType = value; }
        }
        /// <summary>
        /// 现在的子功能类型
        /// </summary>
        private static InnerTabPageType _InnerTabType;
        /// <summary>
        /// 现在的子功能类型
        /// </summary>
        public static InnerTabPageType InnerTabType
        {
            // Until assigned, this and TabType hold their enum's default (zero) value.
            get { return _InnerTabType; }
            set { _InnerTabType = value; }
        }
        /// <summary>
        /// 是切换页面的第一次事件发生
        /// </summary>
        private static bool _IsFirstChanged;
        /// <summary>
        /// 是切换页面的第一次事件发生
        /// </summary>
        public static bool IsFirstChanged
        {
            get { return _IsFirstChanged; }
            set { _IsFirstChanged = value; }
        }
        /// <summary>
        /// 是待审单页面类型选中
        /// </summary>
        private static bool _IsApprovalHit;
        /// <summary>
        /// 是待审单页面类型选中
        /// </summary>
        public static bool IsApprovalHit
        {
            // The four Hit flags are separate bools with no link between them: setting one does
            // not clear the others, so several can be true at once.
            get { return _IsApprovalHit; }
            set { _IsApprovalHit = value; }
        }
        /// <summary>
        /// 是已审单页面类型选中
        /// </summary>
        private static bool _IsApprovaledHit;
        /// <summary>
        /// 是已审单页面类型选中
        /// </summary>
        public static bool IsApprovaledHit
        {
            get { return _IsApprovaledHit; }
            set { _IsApprovaledHit = value; }
        }
        /// <summary>
        /// 是截单页面类型选中
        /// </summary>
        private static bool _IsInterceptHit;
        /// <summary>
        /// 是截单页面类型选中
        /// </summary>
        public static bool IsInterceptHit
        {
            get { return _IsInterceptHit; }
            set { _IsInterceptHit = value; }
        }
        /// <summary>
        /// 是未付款页面类型选中
        /// </summary>
        private static bool _IsNONPaymentHit;
        /// <summary>
        /// 是未付款页面类型选中
        /// </summary>
        public static bool IsNONPaymentHit
        {
            get { return _IsNONPaymentHit; }
            set { _IsNONPaymentHit = value; }
        }
    }
    
}
