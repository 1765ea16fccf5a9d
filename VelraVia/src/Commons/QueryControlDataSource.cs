/*
 * Keeps session-wide caches of server data for four order tabs (approval, approved, intercept,
 * non-payment): each tab's authorization rights, its search-control options and its default
 * values, plus a menu tree for the login user. Every property fetches lazily on its first read and
 * then returns the stored reference, so all callers share one DataSet per slot. Dispose empties
 * every cache and resets SelectedTabPage and SelectedOrders state, so the next read of each
 * property goes back to the server. Calling Dispose is the only way these caches are refreshed.
 */
using System.Collections.Generic;
using System.Data;
using wfp.classlibrary;
using WFPPublic;
using WFPCSWork;

namespace VelraVia.Commons
{
    /// <summary>
    /// 查询控件数据源组
    /// </summary>
    public class QueryControlDataSource
    {
        /// <summary>
        /// One cached authorization DataSet per tab. Null means either not yet fetched or the
        /// server returned null, and in both cases the next read fetches again.
        /// </summary>
        private static DataSet _AuthorizeApprovalSet;
        private static DataSet _AuthorizeApprovaledSet;
        private static DataSet _AuthorizeInterceptSet;
        private static DataSet _AuthorizeNonPaySet;
        /// <summary>
        /// Search-option sets, each filled from the query text that the application resources hold
        /// for that tab.
        /// </summary>
        private static DataSet _ApprovalSet;
        private static DataSet _ApprovaledSet;
        private static DataSet _InterceptSet;
        private static DataSet _NonPaymentSet;
        /// <summary>
        /// Default-value sets. All four are requested with the current tab type as key, so two of
        /// them read first while the same tab is active end up holding the same server data.
        /// </summary>
        private static DataSet _ApprovalDefSet;
        private static DataSet _ApprovaledDefSet;
        private static DataSet _InterceptDefSet;
        private static DataSet _NonPaymentDefSet;
        /// <summary>
        /// 目录树 
        /// </summary>
        private static DataTable _MenuTable;

        #region 属性
        /// <summary>
        /// 待审单权限
        /// </summary>
        public static DataSet AuthorizeApprovalSet
        {
            get
            {
                // Each authorization set is fetched once per session and cached until Dispose
                // clears it. The type key selects which tab's rights the server returns.
                if (_AuthorizeApprovalSet != null) return _AuthorizeApprovalSet;
                // A fresh dictionary is built for every fetch and carries only the type key.
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = "APPROVAL";
                // If the server returns null, the null check above fails on every later read, and
                // the server call repeats on each access.
                _AuthorizeApprovalSet = VelraVia.Server.BLL.AuthorizationServerBLL.Instance.GetAuthorization(paraDict);
                return _AuthorizeApprovalSet;
            }
        }
        /// <summary>
        /// 已审单权限
        /// </summary>
        public static DataSet AuthorizeApprovaledSet
        {
            get
            {
                if (_AuthorizeApprovaledSet != null) return _AuthorizeApprovaledSet;
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = "APPROVALED";
                _AuthorizeApprovaledSet = VelraVia.Server.BLL.AuthorizationServerBLL.Instance.GetAuthorization(paraDict);
                return _AuthorizeApprovaledSet;
            }
        }
        /// <summary>
        /// 截单权限
        /// </summary>
        public static DataSet AuthorizeInterceptSet
        {
            get
            {
                if (_AuthorizeInterceptSet != null) return _AuthorizeInterceptSet;
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = "INTERCEPT";
                _AuthorizeInterceptSet = VelraVia.Server.BLL.AuthorizationServerBLL.Instance.GetAuthorization(paraDict);
                return _AuthorizeInterceptSet;
            }
        }
        /// <summary>
        /// 未付款权限
        /// </summary>
        public static DataSet AuthorizeNonPaySet
        {
            get
            {
                if (_AuthorizeNonPaySet != null) return _AuthorizeNonPaySet;
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = "NON_Payment";
                _AuthorizeNonPaySet = VelraVia.Server.BLL.AuthorizationServerBLL.Instance.GetAuthorization(paraDict);
                return _AuthorizeNonPaySet;
            }
        }
        /// <summary>
        /// 待审单数据组
        /// </summary>
        public static DataSet ApprovalSet
        {
            get
            {
                // The resource string is passed as is; a change to its text changes which options
                // the server returns, but only after Dispose clears this slot.
                if (_ApprovalSet != null) return _ApprovalSet;
                // Search options are cached per tab. Query text comes from the application's
                // resources.
                _ApprovalSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlValues(VelraVia.Properties.Resources.待审单查询条件);
                return _ApprovalSet;
            }
        }
        /// <summary>
        /// 已审单数据组
        /// </summary>
        public static DataSet ApprovaledSet
        {
            get
            {
                if (_ApprovaledSet != null) return _ApprovaledSet;
                _ApprovaledSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlValues(VelraVia.Properties.Resources.已审单查询条件);
                return _ApprovaledSet;
            }
        }
        /// <summary>
        /// 截单数据组
        /// </summary>
        public static DataSet InterceptSet
        {
            get
            {
                if (_InterceptSet != null) return _InterceptSet;
                _InterceptSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlValues(VelraVia.Properties.Resources.截单查询条件);
                return _InterceptSet;
            }
        }
        /// <summary>
        /// 未付款数据组
        /// </summary>
        public static DataSet NonPaymentSet
        {
            get
            {
                if (_NonPaymentSet != null) return _NonPaymentSet;
                _NonPaymentSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlValues(VelraVia.Properties.Resources.未付款查询条件);
                return _NonPaymentSet;
            }
        }

        /// <summary>
        /// 待审单默认数据组
        /// </summary>
        public static DataSet ApprovalDefSet
        {
            get
            {
                // The key sent is the current tab type, not a fixed value. Whichever tab is active
                // on first access decides what every one of these four default sets caches.
                if (_ApprovalDefSet != null) return _ApprovalDefSet;
                // This DataSet is replaced by the server result on the next lines, so only the
                // server's naming survives.
                _ApprovalDefSet = new DataSet(SelectedTabPage.TabType.ToString());
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = SelectedTabPage.TabType.ToString();
                // If GetControlDefaultValue returns null, the slot stays null and the next read
                // calls the server again.
                _ApprovalDefSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlDefaultValue(paraDict);
                return _ApprovalDefSet;
            }
        }
        /// <summary>
        /// 已审单默认数据组
        /// </summary>
        public static DataSet ApprovaledDefSet
        {
            get
            {
                if (_ApprovaledDefSet != null) return _ApprovaledDefSet;
                // This follows the same pattern as ApprovalDefSet: the key is the active tab type,
                // not a fixed value for the approved tab.
                _ApprovaledDefSet = new DataSet(SelectedTabPage.TabType.ToString());
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = SelectedTabPage.TabType.ToString();
                _ApprovaledDefSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlDefaultValue(paraDict);
                return _ApprovaledDefSet;
            }
        }
        /// <summary>
        /// 截单默认数据组
        /// </summary>
        public static DataSet InterceptDefSet
        {
            get
            {
                if (_InterceptDefSet != null) return _InterceptDefSet;
                // The intercept defaults are also keyed by whichever tab is active at first read.
                _InterceptDefSet = new DataSet(SelectedTabPage.TabType.ToString());
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = SelectedTabPage.TabType.ToString();
                _InterceptDefSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlDefaultValue(paraDict);
                return _InterceptDefSet;
            }
        }
        /// <summary>
        /// 未付款默认数据组
        /// </summary>
        public static DataSet NonPaymentDefSet
        {
            get
            {
                if (_NonPaymentDefSet != null) return _NonPaymentDefSet;
                // The non-payment defaults follow the same rule, so their content depends on the
                // tab active at first read, not on the property's name.
                _NonPaymentDefSet = new DataSet(SelectedTabPage.TabType.ToString());
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["type"] = SelectedTabPage.TabType.ToString();
                _NonPaymentDefSet = VelraVia.Server.BLL.QueryControlServerBLL.Instance.GetControlDefaultValue(paraDict);
                return _NonPaymentDefSet;
            }
        }
        /// <summary>
        /// 查询控件(用于保存界面控件默认值)
        /// 在切换TABPAGE时使用.
        /// </summary>
        private static Dictionary<string, string> _QueryControlDefVal;
        /// <summary>
        /// Holds control default values for restoring on tab switch. It is null until a caller
        /// assigns it.
        /// </summary>
        public static Dictionary<string, string> QueryControlDefVal
        {
            // Returns whatever was last assigned. Dispose does not clear this, so saved control
            // defaults outlive a cache reset.
            get { return QueryControlDataSource._QueryControlDefVal; }
            // The caller's dictionary is stored by reference, so later changes the caller makes to
            // it also show up here.
            set { QueryControlDataSource._QueryControlDefVal = value; }
        }
        /// <summary>
        /// 查询目录树
        /// </summary>
        public static DataTable MenuTable
        {
            get
            {
                // On error the message is shown and null is returned, but the failed result stays
                // cached in _MenuTable, so the next access returns it without retrying.
                if (_MenuTable != null) return _MenuTable;
                string resultMessage = string.Empty;
                // resultMessage is filled by the call. A non-empty message is treated as failure
                // regardless of what table came back.
                _MenuTable = WFPData_WorkInfo.WT_SYS_ShowPanel("WK_USR_T0915", WFPConfig.Login_Usr, out resultMessage);
                if (!string.IsNullOrEmpty(resultMessage))
                {
                    System.Windows.Forms.MessageBox.Show(resultMessage);
                    // Callers must null-check this property on the error path, even though the
                    // field may hold a table.
                    return null;
                }
                return _MenuTable;
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public static void Dispose()
        {
            // Dropping the references lets each getter fetch again on its next read. The DataSets
            // themselves are not disposed here.
            _AuthorizeApprovalSet = null;
            _AuthorizeApprovaledSet = null;
            _AuthorizeInterceptSet = null;
            _AuthorizeNonPaySet = null;
            _ApprovalSet = null;
            _ApprovaledSet = null;
            _InterceptSet = null;
            _NonPaymentSet = null;
            _ApprovalDefSet = null;
            _ApprovalDefSet = null;
            _ApprovaledDefSet = null;
            _InterceptDefSet = null;
            _NonPaymentDefSet = null;
            // Clearing the menu tree also drops a table that was kept after an earlier error, so
            // the next read retries the query.
            _MenuTable = null;
            // Tab flags go back to their starting values in the same step as the caches, so tab
            // state and cached data are reset together.
            SelectedTabPage.IsFirstChanged = true;
            SelectedTabPage.IsApprovalHit = false;
            SelectedTabPage.IsApprovaledHit = false;
            SelectedTabPage.IsInterceptHit = false;
            SelectedTabPage.IsNONPaymentHit = false;
            //初始化按钮状态
            SelectedOrders.LastSelectedRowIndex = 0;
            // Resetting SelectedOrders here ties the grid selection to the cache lifetime: a
            // caller that only wants fresh data also loses the last selected row.
            SelectedOrders.IsOver = 0;
        }
        #endregion
    }
}
