/*
 * Runs one named server work item and hands its result to subscribers. execution picks the
 * Interact2DataBase overload, sending UpSet only when it has at least one table, and stores the
 * returned DataSet in _ResultSet. execover packs _ResultSet, the last error text, the grid, TaskId
 * and HandleDataRow into a RequestResult, then raises PostDataSet followed by Tread_HandleResult.
 * Title, Workname, Param and UpSet must be set before execution. execover reads what execution
 * left in _ResultSet and errmsg, so it has to run after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using VelraVia.Server.DAL;
using VelraVia.Commons;
using VelraVia.Notify;
using wfp.classlibrary;

namespace VelraVia.Server.BLL
{
    public class ThreadServerBLL : CommonComponent
    {
        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private DataRow _handleDataRow;

        public DataRow HandleDataRow
        {
            get { return _handleDataRow; }
            set { _handleDataRow = value; }
        }
        private string _Workname;

        public string Workname
        {
            get { return _Workname; }
            set { _Workname = value; }
        }

        private Dictionary<string, string> _Param = new Dictionary<string, string>();

        public Dictionary<string, string> Param
        {
            get { return _Param; }
            set { _Param = value; }
        }

        /// <summary>
        /// Starts as an empty DataSet with no tables, so execution takes the query-only overload
        /// unless a caller adds tables.
        /// </summary>
        private DataSet _UpSet = new DataSet();

        public DataSet UpSet
        {
            get { return _UpSet; }
            set { _UpSet = value; }
        }

        /// <summary>
        /// Holds the set from the last Interact2DataBase call. After execution it is null when the
        /// server returned no tables.
        /// </summary>
        private DataSet _ResultSet = new DataSet();

        public DataSet ResultSet
        {
            get { return _ResultSet; }
            set { _ResultSet = value; }
        }

        private GridControl _Grid;

        public GridControl Grid
        {
            get { return _Grid; }
            set { _Grid = value; }
        }

        /// <summary>
        /// Copied into RequestResult.OrderCode by execover.
        /// </summary>
        private string _TaskId;

        public string TaskId
        {
            get { return _TaskId; }
            set { _TaskId = value; }
        }

        ///<summary>
        ///查询结果信息处理方法
        ///</summary>
        public delegate void HandleResult(RequestResult askResult);

        /// <summary>
        /// Carries one run's outcome to Tread_HandleResult handlers: the grid, the result set
        /// (possibly null), the error text, TaskId as OrderCode and the row that was being handled.
        /// </summary>
        public class RequestResult
        {
            private GridControl _Grid;

            private DataSet _myset;

            private string _errmsg;
            private string _OrderCode;
            private DataRow _dataRow;

            public GridControl Grid
            {
                get { return _Grid; }
                set { _Grid = value; }
            }

            public DataSet myset
            {
                get { return _myset; }
                set { _myset = value; }
            }

            public string errmsg
            {
                get { return _errmsg; }
                set { _errmsg = value; }
            }

            public string OrderCode
            {
                get { return _OrderCode; }
                set { _OrderCode = value; }
            }

            public DataRow HandleDataRow
            {
                get { return _dataRow; }
                set { _dataRow = value; }
            }
        }


        public event HandleResult Tread_HandleResult;

        ///重载表格处理方法
        public delegate void postDataSet(GridControl grid, DataSet myset);

        public event postDataSet PostDataSet;


        ///<summary>
        ///调用事件
        ///</summary>
        protected void OnTread_HandleResult(RequestResult askResult)
        {
            // Records the grid from the result, so the component's Grid matches what handlers
            // receive.
            _Grid = askResult.Grid;
            if (Tread_HandleResult != null)
                Tread_HandleResult(askResult);
        }

        ///<summary>
        ///调用事件
        ///</summary>
        protected void OnpostDataSet(GridControl grid, DataSet myset)
        {
            this._Grid = grid;
            if (PostDataSet != null)
                PostDataSet(grid, myset);
        }

        /// <summary>
        /// Example: with UpSet left at its empty default (0 tables), the three-argument overload
        /// runs. If a caller has added one table, the overload that uploads UpSet runs instead.
        /// </summary>
        public override void execution(AsyncOperation asyncOp)
        {
            if (_UpSet == null || _UpSet.Tables.Count < 1)
            {
                _ResultSet = Interact2DataBase(_Title, _Workname, _Param);//指定了工作名称，就需要查询
            }
            else
                _ResultSet = Interact2DataBase(_Title, _Workname, _Param, _UpSet);
        }

        public override void execover()
        {
            // PostDataSet is raised before Tread_HandleResult, so grid handlers see the data
            // before result handlers run. Both get the same _ResultSet instance, which may be
            // null.
            this.OnpostDataSet(_Grid, _ResultSet);
            RequestResult askResult = new RequestResult();
            askResult.Grid = _Grid;
            askResult.myset = _ResultSet;
            askResult.errmsg = this.errmsg;
            askResult.OrderCode = _TaskId;
            askResult.HandleDataRow = HandleDataRow;
            this.OnTread_HandleResult(askResult);
        }

        /// <summary>
        /// Filled through BizAction's out parameter on each Interact2DataBase call and read by
        /// execover, so it keeps only the latest call's text.
        /// </summary>
        string errmsg = "";

        ///<summary>
        ///重载操作数据库
        /// </summary>
        /// <param name="title">提示框提示(空不提示)</param>
        /// <param name="workName">工作名称</param>
        /// <param name="param">参数类型</param>
        /// <returns></returns>
        public DataSet Interact2DataBase(string title, string workName, Dictionary<string, string> param)
        {
            // Empties the previous result before the field is replaced by the server's new set.
            if (_ResultSet != null)
                _ResultSet.Clear();
            // A null or empty title skips the busy indicator, and the matching close below is
            // skipped the same way.
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.showBusyState("", title);
            }
            // Times only the BizAction call and writes the elapsed milliseconds to the run log
            // under the work name.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            BizActionServerDAL serverdal = new BizActionServerDAL();
            _ResultSet = serverdal.BizAction(workName, param, out errmsg);
            sw.Stop();
            runlogs.WriteRunLog(string.Format("{0}执行时间{1}", workName, sw.ElapsedMilliseconds), "Interact2DataBase");
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.closeBusyState();
            }
            // A null result and a set with zero tables both yield null, though the field still
            // keeps whatever set came back.
            if (_ResultSet != null && _ResultSet.Tables.Count > 0)//对返回结果进行相关的处理
            {
                return _ResultSet;
            }
            return null;
        }

        /// <summary>
        /// 重载操作数据库
        /// </summary>
        /// <param name="title">提示框提示(空不提示)</param>
        /// <param name="workName">工作名称</param>
        /// <param name="param">参数类型</param>
        /// <param name="upSet">传到服务端的数据集</param>
        /// <returns></returns>
        public DataSet Interact2DataBase(string title, string workName, Dictionary<string, string> param, DataSet upSet)
        {
            // Same steps as the query overload, except that upSet is sent with the request and the
            // log entry is tagged Interact2DataBase_upSet.
            if (_ResultSet != null)
                _ResultSet.Clear();
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.showBusyState("", title);
            }
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            BizActionServerDAL serverdal = new BizActionServerDAL();
            _ResultSet = serverdal.BizAction(workName, param, upSet, out errmsg);
            sw.Stop();
            runlogs.WriteRunLog(string.Format("{0}执行时间{1}", workName, sw.ElapsedMilliseconds), "Interact2DataBase_upSet");
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.closeBusyState();
            }
            if (_ResultSet != null && _ResultSet.Tables.Count > 0)//对返回结果进行相关的处理
            {
                return _ResultSet;
            }
            return null;
        }
    }
}
