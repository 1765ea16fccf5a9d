/*
 * Part of the work-content form: it pushes choose-all and multi-choose check states to the
 * work-table SQL web service, and it builds the grid-plus-controls layout for one work table
 * inside its tab page. BuildMultilayerCtrls finds the tab page named after the work table and
 * reuses or creates its split containers. It then creates a new grid and hands field-by-field work
 * to helpers such as haveSettingsMultilayerRow1, which creates a bound input control, its labels
 * and the grid column styling for one field. All of these methods read the shared m_Work,
 * m_WorkFlow and UserName state, and the layout code also reads MyFromBGColor and TreeImgList. On
 * a rebuild the split containers and controls stay in place, but each field's binding is redone
 * against the new DataView.
 */
#pragma warning disable 472,114

#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection.Emit;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using wfp.classlibrary;
using WFPPublic;
using WFPPublic.BytesQuery;
using wfp.classlibrary.Common;
using DevExpress.XtraTreeList.Nodes;

#endregion

namespace wfp
{
    /// <summary>
    /// 工作内容执行窗体Work Content Performing Window
    /// </summary>
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        /// <summary>
        /// Set Extended Frame Width  设置延伸桢宽
        /// </summary>
        private const int Band = 5;

        /// <summary>
        /// Set Window Minimum Width
        /// 设置窗活最小宽度
        /// </summary>
        private const int MinWidth = 10;

        /// <summary>
        /// Set Window Minimum Height
        /// 设置窗活最小高度
        /// </summary>
        private const int MinHeight = 10;

        /// <summary>
        /// Make Window Hidden
        /// 能使窗口隐藏起来
        /// </summary>
        private const int AW_HIDE = 0x10000;

        /// <summary>
        /// Active Window
        /// 激活窗口
        /// </summary>
        private const int AW_ACTIVE = 0x20000;

        /// <summary>
        /// Appliction Error-Exception Handling
        /// 应用程序出错处理标志
        /// </summary>
        public static bool RaiseErred;

        /// <summary>
        /// Close Window Error Exception Handling
        /// 关闭窗口出错异常处理标志
        /// </summary>
        internal bool RaiseCloseErred;


        /// <summary>
        /// IsNewWin 窗体是否有新窗口打开
        /// </summary>
        private bool ISNewWin;

        /// <summary>
        /// 编辑框状态标志
        /// </summary>
        private bool EditStateFlag;

        /// <summary>
        /// 系统的当前操作员名
        /// </summary>
        private string UserName;

        /// <summary>
        /// 关闭执行窗口时刷新工作表
        /// </summary>
        private string m_CloseRefreshWTs;

        /// <summary>
        /// 关闭执行窗口时刷新部分工作表
        /// </summary>
        private string m_ClosePartialRefreshWTs;
        /// <summary>
        /// 是否刷新按钮
        /// </summary>
        private bool m_IsRefershBtn;
        /// <summary>
        /// 当前工作流
        /// </summary>
        internal WFPWorkFlow m_WorkFlow;
        /// <summary>
        /// 当前工作
        /// </summary>
        internal WFPWork m_Work;
        /// <summary>
        /// 当前任务流
        /// </summary>
        private WFPTaskFlow m_TaskFlow;
        /// <summary>
        /// 当前任务
        /// </summary>
        private WFPTask m_Task;
        /// <summary>
        /// 当前使用的web服务器地址
        /// </summary>
        private string WebServUrl;

        /// <summary>
        /// From的工作类型
        /// </summary>
        private WorkType m_StartForm_WorkType;
        /// <summary>
        /// 工作表Objname或者工作编码Objname
        /// </summary>
        private string m_StartForm_Objname;

        /// <summary>
        /// 关闭方式
        /// </summary>
        private int CloseNum;

        /// <summary>
        /// 用户点击关闭用此次参数为true,其他菜单的不需要此参数
        /// </summary>
        internal bool m_UserCloseForm;

        /// <summary>
        /// 关闭后关闭父窗口的标记
        /// </summary>
        private bool m_CloseParent;

        private wfp.FormWork.EnumMousePointPosition m_MousePointPosition;

        private Point m_CtrlLastPoint;
        private Rectangle m_CtrlLastBounds;

        private EventHandler<wfp.classlibrary.ThreadList.TaskChangedArgs> bm;

        private bool closeing;
        /// <summary>
        ///  此窗体对应树节点
        /// </summary>
        private TreeListNode m_OwnedNode;
        /// <summary>
        /// 此窗体的父窗体
        /// </summary>
        private System.Windows.Forms.Form m_Opener;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList FormImgList;
        private System.Windows.Forms.ImageList TreeImgList;
        private bool IsRefershBtnRow;//是否包涵刷新按钮

        private System.Windows.Forms.ContextMenu m_EditMenu;

        private System.Drawing.Point wMousePosition;

        //设置工具栏中的全部数据按钮，属性为true时显示全部数据
        public bool AllDataBtn;

        //用于单次工作流，窗体（父窗体）存储对应的子窗体，用于关闭时的处理
        private string ChildFormName;

        #region 显示窗口动画特效
        /// <summary>
        /// Native user32 animation entry point, called only through the animateWindow wrapper
        /// below.
        /// </summary>
        [DllImport("user32")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);

        /// <summary>
        /// AnimateWindow; where user32 has no such entry (Mono) the window is only hidden (AW_HIDE) or shown.
        /// </summary>
        private void animateWindow(int dwFlags)
        {
            // The call uses a duration of 0 milliseconds, so the window changes state at once
            // rather than over time.
            try
            {
                AnimateWindow(this.Handle, 0, dwFlags);
            }
            catch (EntryPointNotFoundException)
            {
                // Fallback when the entry point is missing: the form is hidden only if the AW_HIDE
                // bit is set. For example, AW_ACTIVE alone gives 0x20000 & 0x10000 = 0, so the
                // form is shown; AW_HIDE | AW_ACTIVE gives a nonzero result, so the form is
                // hidden.
                this.Visible = (dwFlags & FormWork.AW_HIDE) == 0;
            }
        }


        #endregion

        #region{编辑工作界面中工作表（界面）的工具（快捷）栏}

        private ToolStripComboBox appTsPrintType;
        #endregion




        #region 用于带choose的打印出数据包
        #region 全选
        /// <summary>
        /// 全选操作
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="CheckedState"></param>
        /// <param name="errTable"></param>
        /// <returns></returns>
        private bool ChooseAllOrCancelAll(WFPDataGridView dgv, bool CheckedState, out DataTable errTable)
        {

            // Any exception before the service call is caught by the outer catch, which returns
            // false with a null errTable. Examples are a grid whose DataSource is not a DataView,
            // no current row, or a table name missing from WorkTables.
            try
            {
                DataTable dataTable = ((DataView)dgv.DataSource).Table;
                // Marking the current row as selected makes SelectedDataRows[0] return it; that
                // row is the one whose keys are sent.
                dgv.CurrentRow.Selected = true;

                DataRow dataRow = dgv.SelectedDataRows[0];

                string tableName = dataTable.TableName;
                // The work table is looked up by the DataTable's TableName, so the grid's table
                // must carry the same name as the work table key.
                var wt = this.m_Work.WorkTables[tableName];

                // When the work table does not allow choose-all, nothing is sent and the method
                // reports success, so callers cannot tell a skipped call from a completed one.
                if (!wt.IsChooseAll)
                {
                    errTable = null;
                    return true;
                }

                string strError;

                // A synthetic Change event for the current row lets getkey_build derive the key
                // parameters as if that row had just been edited.
                var rowEvt = new DataRowChangeEventArgs(dataRow, DataRowAction.Change);

                // The flag entries are added to the list obtained from wt.ListPar and removed
                // again after the call.
                ParaList lst = wt.ListPar;

                var ls = getkey_build(dataTable, rowEvt);

                lst.AddRange(ls.List);

                // The database name goes under the key "AGT_TRAD." alongside the check flags.
                lst.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
                lst.AddParameter("WFPCHKED", "1");

                lst.AddParameter("WFPCheckedState", CheckedState);
                lst.AddParameter("WFPIsChooseAll", "1");

                // The values come from every row of the underlying DataTable, not only the rows
                // the view shows, and they are read from the "选择_value" column.
                var col = new List<Object>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    col.Add(dataTable.Rows[i]["选择_value"]);
                }

                // A trailing -9 keeps the array non-empty. A table with 3 rows sends 4 elements,
                // and an empty table sends just [-9].
                col.Add(-9);
                lst.AddParameter("chk_多选", col.ToArray());

                try
                {
                    // CtrlReturnTable asks the service for a result table. Any error text returned
                    // through strError is handled before the result table is looked at.
                    DataSet tempSet = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.CtrlReturnTable, 0, m_WorkFlow.Objname, tableName, 0, lst, UserName, out strError);

                    // The choose flags and row values are removed when the service call returns
                    // without throwing. The key parameters added above stay in lst.
                    lst.Remove("WFPCHKED");
                    lst.Remove("WFPIsChooseAll");
                    lst.Remove("WFPCheckedState");
                    lst.Remove("chk_多选");


                    // A non-empty error string shows a failure box worded by CheckedState (select
                    // all or cancel select all), logs the text and returns false. The OK/Cancel
                    // choice in the box is not read.
                    if (!string.IsNullOrEmpty(strError))
                    {
                        if (CheckedState == true)
                        {
                            MessageBox.Show("全选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("取消全选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                        }
                        RaiseErrorMessage("数据更新失败：" + strError);
                        errTable = null;
                        return false;
                    }

                    // The result is read only when the first table has at least one row. A table
                    // with both "选择_value" and "errmsg" columns is passed back as a per-row error
                    // table with a true result. Otherwise the first column's name, compared
                    // ignoring case, selects error (false), warning or message (true), and only
                    // the first cell is shown.
                    if (tempSet != null && tempSet.Tables.Count > 0 && tempSet.Tables[0].Rows.Count > 0)
                    {

                        if (tempSet.Tables[0].Columns.Contains("选择_value") && tempSet.Tables[0].Columns.Contains("errmsg"))
                        {
                            errTable = tempSet.Tables[0];
                            return true;
                        }

                        if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "errmsg", true) == 0)
                        {
                            MessageBox.Show("错误：" + tempSet.Tables[0].Rows[0][0].ToString(), "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                            errTable = null;
                            return false;
                        }
                        else if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "warmsg", true) == 0)
                        {
                            MessageBox.Show("警告：" + tempSet.Tables[0].Rows[0][0].ToString(), "警告提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            errTable = null;
                            return true;
                        }
                        else if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "msg", true) == 0)
                        {
                            MessageBox.Show("提示：" + tempSet.Tables[0].Rows[0][0].ToString(), "提示消息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            errTable = null;
                            return true;
                        }
                    }

                    // A null or empty result, or a first column with any other name, counts as
                    // success.
                    errTable = null;
                    return true;
                }
                catch (System.Exception ex)
                {
                    // Exceptions thrown by the service call are reported with the same
                    // select/cancel wording as an error string and return false.
                    if (CheckedState == true)
                    {
                        MessageBox.Show("全选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("取消全选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                    RaiseErrorMessage("数据更新失败：" + ex);
                    errTable = null;
                    return false;
                }

            }
            catch (System.Exception ex)
            {
                // This path covers failures in the setup before the service call.
                RaiseErrorMessage("全选失败:" + ex.ToString());
                errTable = null;
                return false;
            }
        }
        /// <summary>
        /// 选择计算
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="CheckedState"></param>
        /// <param name="rows"></param>
        /// <param name="errTable"></param>
        /// <returns></returns>
        private bool ChooseOrCancelAll(WFPDataGridView dgv, bool CheckedState, DataRowView[] rows, out DataTable errTable)
        {
            // This uses the same service protocol as ChooseAllOrCancelAll, with three differences:
            // the values come from the rows passed in, they are read from "多选_value", and there is
            // neither an IsChooseAll check nor any key parameters from getkey_build.
            try
            {
                DataTable dataTable = ((DataView)dgv.DataSource).Table;

                string tableName = dataTable.TableName;
                var wt = this.m_Work.WorkTables[tableName];
                string strError;

                // The flags below are added to the work table's parameter list; the finally block
                // takes them out again.
                ParaList lst = wt.ListPar;

                lst.AddParameter("AGT_TRAD.", WFPConfig.getDBname());

                lst.AddParameter("WFPCHKED", "1");
                lst.AddParameter("WFPCheckedState", CheckedState);
                lst.AddParameter("WFPIsChooseAll", "1");

                var col = new List<object>();
                // An empty rows array still sends the one-element array [-9]. A null array throws
                // here and ends in the outer catch.
                for (int i = 0; i < rows.Length; i++)
                {
                    col.Add(rows[i]["多选_value"]);
                }

                col.Add(-9);
                lst.AddParameter("chk_多选", col.ToArray());

                // The finally block removes the four choose entries whether the call returns
                // normally, returns early or throws; the "AGT_TRAD." entry is kept.
                try
                {
                    DataSet tempSet = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.CtrlReturnTable, 0, m_WorkFlow.Objname, tableName, 0, lst, UserName, out strError);

                    // Error text from the service is reported with multi-choose wording and
                    // returns false before any result table is examined.
                    if (!string.IsNullOrEmpty(strError))
                    {
                        if (CheckedState == true)
                        {
                            MessageBox.Show("多选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("取消多选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                        }

                        RaiseErrorMessage("数据更新失败：" + strError);
                        errTable = null;
                        return false;
                    }

                    // Results are read in the same order as in choose-all, but the per-row error
                    // table is recognised by a "多选_value" column together with "errmsg".
                    if (tempSet != null && tempSet.Tables.Count > 0 && tempSet.Tables[0].Rows.Count > 0)
                    {
                        if (tempSet.Tables[0].Columns.Contains("多选_value") && tempSet.Tables[0].Columns.Contains("errmsg"))
                        {
                            errTable = tempSet.Tables[0];
                            return true;
                        }

                        if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "errmsg", true) == 0)
                        {
                            MessageBox.Show("错误：" + tempSet.Tables[0].Rows[0][0].ToString(), "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                            errTable = null;
                            return false;
                        }
                        else if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "warmsg", true) == 0)
                        {
                            MessageBox.Show("警告：" + tempSet.Tables[0].Rows[0][0].ToString(), "警告提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            errTable = null;
                            return true;
                        }
                        else if (string.Compare(tempSet.Tables[0].Columns[0].ColumnName, "msg", true) == 0)
                        {
                            MessageBox.Show("提示：" + tempSet.Tables[0].Rows[0][0].ToString(), "提示消息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            errTable = null;
                            return true;
                        }
                    }

                    // A missing result, an empty result or an unrecognised first column is treated
                    // as success.
                    errTable = null;
                    return true;
                }
                catch (System.Exception ex)
                {
                    if (CheckedState == true)
                    {
                        MessageBox.Show("多选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("取消多选失败", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                    RaiseErrorMessage("数据更新失败：" + ex);
                    errTable = null;
                    return false;
                }
                finally
                {
                    lst.Remove("WFPCHKED");
                    lst.Remove("WFPCheckedState");
                    lst.Remove("WFPIsChooseAll");
                    lst.Remove("chk_多选");
                }
            }
            catch (System.Exception ex)
            {
                // Reached when reading the grid's table or work table fails, or when rows is null.
                RaiseErrorMessage("多选失败:" + ex.ToString());
                errTable = null;
                return false;
            }
        }
        #endregion
        #endregion

        #region Build Controls 创建控件

        /// <summary>
        /// 作用于 WFP_SetUIXML 模块中 创建窗口的一个工作表控件集
        /// </summary>
        /// <param name="wfpWorkTable">Work Table 工作表</param>
        internal void BuildMultilayerCtrls(WFPWorkTable wfpWorkTable)
        {
            // The grid shows the latest result of the work table's task record, and each rebuild
            // takes it from there again.
            DataTable dataTable = wfpWorkTable.TaskRecord.ExecuteResult; //取得工作表数据

            // The fresh data is stored with SaveBackData before any control is built on it.
            SaveBackData(wfpWorkTable.Objname, dataTable);//保存生成的更新数据

            //如果Tabpage存在则Tabpage的连接特征也存在否则不存在
            string objname = wfpWorkTable.Objname;

            //递归方式寻找，保证嵌套能找到相关控件
            Control[] cs = base.Controls.Find(objname, true);
            // If no control carries the work table's name, nothing is built and no message is
            // shown.
            if (cs.Length == 0)
            {
                return;
            }

            //每个控件单独使用数据集
            WFPSplitContainer toolbar_split = null;   //tools hold spilt
            // Only the first match is used, and it must be a tab page. Any other control type
            // shows the warning and stops the build.
            WFPTabPage _tabpage = cs[0] as WFPTabPage;
            if (_tabpage != null)
            {
                VDisable_TabPage(objname, wfpWorkTable.Visible, wfpWorkTable.Enable);
                // The toolbar splitter is created once per tab page, horizontal with a 30-pixel
                // first panel; later rebuilds find it by name and reuse it.
                toolbar_split = _tabpage.Controls["toolbar_split" + objname] as WFPSplitContainer;
                if (toolbar_split == null)
                {
                    toolbar_split = new WFPSplitContainer();
                    toolbar_split.Name = "toolbar_split" + objname;
                    toolbar_split.Orientation = Orientation.Horizontal;
                    toolbar_split.SplitterDistance = 30;
                    toolbar_split.Resize += new EventHandler(ToolBarSplit_Resize); //防止陈封范围内闪烁

                    toolbar_split.Dock = DockStyle.Fill;
                    toolbar_split.BackColor = this.MyFromBGColor;
                    toolbar_split.Panel1.BackColor = this.MyFromBGColor;
                    toolbar_split.Panel2.BackColor = this.MyFromBGColor;
                    addControls(_tabpage, toolbar_split, true);
                }
                _tabpage.BackColor = this.MyFromBGColor;
            }
            else
            {
                WFPPublic.IOctrl.MsgShow("注意工作表连接编码不能跟工作表编码一致!", "二次开发", 2);
                return;
            }

            // A new DataView is created over the same table on every build, so all bindings below
            // point at this view.
            DataView dataView = new DataView(dataTable); //取得数据视图

            DataRow[] settings = WFPConfig.GetXmlUIStyle(objname); //取得工作表Xml界面样式

            //界面布局确定
            WFPSplitContainer split = null;   //buildmutimayer spilt
            // The inner splitter is reused on rebuild, so the saved splitter distance and its
            // Resize handler are applied only when it is first created.
            if (toolbar_split.Panel2.Controls.ContainsKey("split_" + objname))
            {
                split = toolbar_split.Panel2.Controls["split_" + objname] as WFPSplitContainer;
            }
            else
            {
                split = new WFPSplitContainer();
                split.Name = "split_" + objname;
                split.BackColor = this.MyFromBGColor;
                split.Panel1.BackColor = this.MyFromBGColor;
                split.Panel2.BackColor = this.MyFromBGColor;

                // The splitter distance comes first from the pvalue of the first saved style row,
                // where a non-numeric value becomes 0. Failing that, a nonzero SplDistance is
                // used; otherwise the default stays. The distance is also stored as text in
                // AccessibleDescription, and the Resize handler is attached only in these two
                // cases.
                if (settings != null && settings.Length > 0)
                {
                    split.AccessibleDescription = settings[0]["pvalue"].ToString(); //分割窗口的窗帘距离
                    split.SplitterDistance = WFPPublic.Utility.GetIntValue(settings[0]["pvalue"], 0);
                    split.Resize += new EventHandler(SplitDistance_Resize); //保存窗帘
                }
                else if (wfpWorkTable.SplDistance != 0)
                {
                    split.AccessibleDescription = wfpWorkTable.SplDistance.ToString();
                    split.SplitterDistance = wfpWorkTable.SplDistance;
                    split.Resize += new EventHandler(SplitDistance_Resize);
                }

                // Double-clicking the splitter saves its current distance.
                split.DoubleClick += new EventHandler(SplitContainer_SaveDis);

                split.Panel1.AutoScroll = true;
                split.Panel2.AutoScroll = true;
                split.Dock = DockStyle.Fill;
                addControls(toolbar_split.Panel2, split, true);
            }

            SplitGroupPanel panelControl;
            SplitGroupPanel panelGrid;
            // FormStyle "1" puts the grid in the top panel and the input controls below it. Any
            // other value puts the controls on the left and the grid on the right. Orientation is
            // set again on every build, even on a reused splitter.
            if (wfpWorkTable.FormStyle == "1")
            {
                panelControl = split.Panel2;
                panelGrid = split.Panel1;
                split.Orientation = Orientation.Horizontal; //设置水平布局
            }
            else
            {
                panelControl = split.Panel1;
                panelGrid = split.Panel2;
                split.Orientation = Orientation.Vertical;
            }
            panelControl.BackColor = this.MyFromBGColor;
            panelGrid.BackColor = this.MyFromBGColor;

            // A new grid is made on each build; the previous one is kept in oldDg only to restore
            // the focused cell afterwards.
            var DG = new WFPGridMultilayerControl();

            DG.Name = "DG_" + objname;
            DG.RightExport = wfpWorkTable.RightExport;
            // The grid's menu name is built from the workflow abbreviation, the work table
            // abbreviation and its key string.
            DG.GetMemuName(this.m_WorkFlow.Objjc, wfpWorkTable.Objjc, wfpWorkTable.KeysString);
            // Exports from the grid are written to the user operation log through this delegate.
            DG.tsmenuOutfile = new WFPGridMultilayerControl.tsmenuOutDelegate(
                UserOperationLog.WriteOperationLog);
            DG.DevFilterRow(wfpWorkTable.DevFilterRow);

            DG.Dock = DockStyle.Fill; //停靠在容器的工作区域（减去边框区）的全部区域
            if (wfpWorkTable.SumRow)
            {
                DG.isAddSumRow = true;
            }
            //对工作表树图的设置，树图表示接受原来WFPDataGridView的点击控制权
            var edgTreeView = new WFPTreeView();
            edgTreeView.BackColor = Color.White;
            edgTreeView.AppWFPWorkTable = wfpWorkTable;
            edgTreeView.ImageList = TreeImgList;
            edgTreeView.HideSelection = false;

            // Layout defaults: each field row is 24 pixels high, controls are 105 pixels wide and
            // start 1 pixel from the left. AddTop collects the extra vertical offset that taller
            // controls add, and it is passed by reference down the helpers.
            int ctrlheight = 24;
            int ctrlWidth = 105; //设置每个控件的宽度
            int ctrlleft = 1; //左边控件分布情况
            int AddTop = 0;
            ToolStripComboBox sel_filter = null;
            // The filter combo is created only the first time a work table is built and starts
            // with the "全部" (all) entry. On rebuilds it stays null, and the helpers touch it only
            // when WorkCreated is false.
            if (!wfpWorkTable.WorkCreated)
            {
                sel_filter = new ToolStripComboBox();
                sel_filter.Name = "FiltSel_" + objname;
                sel_filter.Items.Add("全部");
                sel_filter.Text = "全部";
            }

            #region Set Multilayer All Fields 内嵌工作表中所有字段属性设置
            // The grid hides the group panel and allows selecting several cells at once without
            // highlighting the focused row.
            DG.AdvBandedGridView1.OptionsView.ShowGroupPanel = false;
            DG.AdvBandedGridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            DG.AdvBandedGridView1.OptionsSelection.MultiSelect = true;
            DG.AdvBandedGridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            DG.Dock = DockStyle.Fill;
            DG.DoubleClick += new EventHandler(this.DEVGridMultilayer_DBClick);
            // For navigation work tables, a change of row also runs the double-click handler, so
            // moving through rows acts like opening them.
            if (wfpWorkTable.NavType) //智能工作表double click
            {
                DG.RowChanged = new WFPGridMultilayerControl.RowChangedDelegate(this.DEVGridMultilayer_DBClick);
                if (wfpWorkTable.IsFilter)
                    DG.IsFilter = true;
            }

            var oldDg = wfpWorkTable.Grid as WFPGridMultilayerControl;

            // The new grid is assigned before the table events are registered and before the data
            // source is set, so both see the new grid.
            wfpWorkTable.Grid = DG;

            regTableEvents(wfpWorkTable, dataView);//注册工作表事件

            DG.setDataSource(dataView, wfpWorkTable.TaskRecord.WorkFieldSet); ;
            try
            {
                // Layout is suspended while the per-field controls are added. The finally block
                // resumes it even if building throws, and exceptions only show a message, so the
                // build goes on with whatever controls were made.
                panelGrid.SuspendLayout();


                BuildMultilayerCtrls_DGCtrls(ref dataTable, ref dataView,
                    ref objname, ref wfpWorkTable, ref DG, ref ctrlheight, ref AddTop, ref ctrlWidth,
                    ref ctrlleft, ref sel_filter, ref panelGrid);


                #region DataGrid界面中数据网格控件属性设置


                // With isEdit equal to 0 the whole grid becomes read-only, after all columns have
                // been set up.
                if (wfpWorkTable.isEdit == 0) //表示不可编辑
                {
                    DG.Editable = false;
                }
                #endregion
            }
            catch (OutOfMemoryException oomEx)
            {
                WFPPublic.IOctrl.MsgShow(oomEx.Message, "BuildControls");
            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow(ex.Message, "BuildControls");
            }
            finally
            {
                panelGrid.ResumeLayout();
            }

            #endregion
            // The sum row is shown only after the columns and their formats exist.
            if (wfpWorkTable.SumRow)
            {
                DG.ShowSumRow();
            }
            // The count is the number of rows the view shows after the per-field sort and filter
            // settings; a missing view or table leaves it at 0.
            int dataCount = 0;
            if (dataView != null && dataView.Table != null)
            {
                dataCount = dataView.Count;
            }



            showControls(wfpWorkTable, dataTable, toolbar_split, dataView, split, settings, panelControl, panelGrid, DG, edgTreeView, ctrlheight, ctrlWidth, ref AddTop, sel_filter);




            // Passing true when there are no rows lets DisableControls treat the table as empty.
            this.DisableControls(objname, dataCount == 0);
            this.CtrlColumnHandle(dataView.Table); //处理特殊字段的值为不可见或者可编辑
            try
            {
                // The focused row and column are carried over from the previous grid only when
                // refreshing is flagged. Otherwise the flag is set, so the next rebuild restores
                // focus. Errors here, such as an old row index beyond the new row count, are
                // ignored.
                if (oldDg != null && oldDg.CurrentRowIndex >= 0 && wfpWorkTable.IsRefreshWTS)
                {
                    DG.FocusedColumnIndex = oldDg.FocusedColumnIndex;
                    DG.CurrentRowIndex = oldDg.CurrentRowIndex;
                }
                else
                {
                    wfpWorkTable.IsRefreshWTS = true;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// 创建控件一行控件
        /// </summary>
        /// <param name="fieldKey">是否键值字段</param>
        /// <param name="isControlsType">是窗口控件还是一般数据表列</param>
        /// <param name="dataTable">创建控件的数据表</param>
        /// <param name="dataView">创建控件的数据视图</param>
        /// <param name="wfpWorkTable">工作表对像</param>
        /// <param name="ctrlheight">创建控件的高度</param>
        /// <param name="AddTop">控件的高度坐标</param>
        /// <param name="ctrlleft">控件的水平坐标</param>
        /// <param name="lableft">标签的水平坐标</param>
        /// <param name="sel_filter">用于过滤数据的控件</param>
        /// <param name="isRowFilter">如果为true而且此行以"所属"开头，则只能填充本人登录用户名，不能填自己的用户名</param>
        /// <param name="ControlPanel">用来加载创建控件的面板</param>
        /// <param name="fieldIndex">字段索引</param>
        /// <param name="visibleIndex">不隐藏的列索引</param>
        /// <param name="myctrlapp">计算字段计算参数</param>
        /// <param name="drSettings">行的设置</param>
        /// <param name="dataColumn">列的设置(gridview)</param>
        /// <param name="ctrlDT">创建控件的基础数据表</param>
        private void haveSettingsMultilayerRow1(bool fieldKey, bool isControlsType,
            DataTable dataTable, DataView dataView, WFPWorkTable wfpWorkTable,
            int ctrlheight, ref int AddTop, int ctrlleft, int lableft,
            ToolStripComboBox sel_filter, SplitGroupPanel ControlPanel, int fieldIndex, int visibleIndex, WFPCtrlApp myctrlapp, DataRow[] drSettings, WFPGridMultilayerColumn dataColumn, DataTable ctrlDT)
        {
            // Only the first settings row is read, so drSettings must hold at least one row.
            // CtrlEntEven 1 adds the tab-key handler, 0 adds the sub-key handler, and any other
            // value adds neither.
            var addInputEnter = Utility.GetIntValue(drSettings[0]["CtrlEntEven"], 0);

            // The control type name picks which input control is created. It also decides the
            // read-only style and whether the control is brought to the front.
            var mxtype = drSettings[0]["CtrlName"].ToString();
            var bEnable = getEnable(drSettings);
            var bVisible = getVisible(drSettings);
            var bRightEdit = getRightEdit(drSettings);
            var bRightSelet = getRightSelect(drSettings);

            Control ctrlChild = null;
            IValidateable ctrlV = null;


            // The grid column's tooltip starts as the field's title text and is set again below
            // when a title label is created.
            dataColumn.ToolTip = drSettings[0]["CtrlTitle"].ToString();//列出字段设计文档中字段的中文描述；

            // For plain data columns no input control is made; only sorting, filtering and grid
            // column styling below apply.
            if (isControlsType)
            {
                // The control name joins "ctrl", the work table name and the column name, so each
                // field gets a unique name per work table.
                String ctrlname = "ctrl" + wfpWorkTable.Objname + dataTable.Columns[fieldIndex].ColumnName;

                createControlByType(ctrlDT, drSettings, mxtype, ControlPanel, ctrlname, out ctrlChild);


                #region 适应客户金额控件中的内容为本币工差异明细帐（自动干预数据框中显示内容的格式）
                // Numeric text controls pass their display format to the grid column, so the grid
                // and the input box format numbers alike.
                BASC_NUMTEXT txtForMat = ctrlChild as BASC_NUMTEXT;
                if (txtForMat != null)
                {
                    dataColumn.DisplayFormat.FormatString = txtForMat.TextFormat;
                }
                #endregion

                //以下代码用在创建后创建的工作表
                if (!wfpWorkTable.WorkCreated)
                {
                    // Controls that take calculation settings receive the work table's calculation
                    // parameters.
                    var objinfo = ctrlChild as IWFPCtrlApp; //设置计算字段

                    if (objinfo != null)
                    {
                        objinfo.appCtrl = myctrlapp;
                    }
                    var bw = ctrlChild as BASC_WEBROWSER;     //设置Html显示字段
                    if (bw != null)
                    {
                        bw.Load_config();
                    }
                    // Without edit rights, or when disabled, a text-area field is made read-only
                    // through its rich text properties and stays focusable, while every other
                    // control is disabled.
                    if (!bRightEdit || !bEnable)
                    {
                        if (mxtype == "BASC_TEXTAREA")
                        {
                            var rt = ctrlChild as BASC_RICHTEXT;
                            rt.Properties.ReadOnly = true;
                        }
                        else
                        {
                            ctrlChild.Enabled = false;
                        }
                    }

                    // A control is shown only with select rights and visibility. Its position
                    // follows the visible-field index: for example, visibleIndex 3 with height 24
                    // and AddTop 10 places it at top 82.
                    if (bRightSelet && bVisible != false)
                    {
                        ctrlChild.TabIndex = visibleIndex; //设置创建控件的索引
                        ctrlV = ctrlChild as IValidateable;    //设置验证控件参数

                        if (ctrlV != null)
                        {
                            // The must-input flag and the regular expression are applied only if
                            // the settings table has those columns.
                            if (drSettings[0].Table.Columns.Contains("MastInput"))
                                ctrlV.Mustable = Utility.GetBoolValue(drSettings[0]["MastInput"], false);
                            //用于标记控件是否验证
                            if (drSettings[0].Table.Columns.Contains("Regex"))
                                ctrlV.Regex = drSettings[0]["Regex"].ToString(); //设置验证正则表达式
                            ctrlV.Descript = getCtrDesc(dataTable, fieldIndex, drSettings); //设置描述
                        }

                        setControlProperties(ctrlleft, visibleIndex * ctrlheight + AddTop, drSettings, 0, ctrlChild);

                        if (addInputEnter == 1)
                        {
                            ctrlChild.KeyPress += new KeyPressEventHandler(this.Control_TabKeyUp);
                        }
                        else if (addInputEnter == 0)
                        {
                            ctrlChild.KeyPress += new KeyPressEventHandler(this.Control_SubKeyUp);
                        }

                        ctrlChild.GotFocus += new EventHandler(this.Control_GotFocus);  //给控件设置一个回通函数
                    }
                    else
                        ctrlChild.Visible = false;        //设置行是否可见，全局属性


                    // The field's language code is kept in the control's accessible action
                    // description.
                    ctrlChild.AccessibleDefaultActionDescription = drSettings[0]["CtrlLanguage"].ToString(); //辅助性描功能，代码翻译平台
                }
            }

            // Sort orders are added in the order fields are processed. For example, an existing
            // sort "A ASC" plus field B with FieldOrder "DESC" gives "A ASC,B DESC".
            if (!string.IsNullOrEmpty(drSettings[0]["FieldOrder"].ToString()))
            {
                dataView.Sort = dataView.Sort + (string.IsNullOrEmpty(dataView.Sort) ? "" : ",") + dataTable.Columns[fieldIndex].ColumnName + " " + drSettings[0]["FieldOrder"].ToString();
            }

            // A FieldFilter of 1 offers this column in the filter combo, but only on the first
            // build, when the combo exists.
            if (WFPPublic.DataCtrl.StrToInt(drSettings[0]["FieldFilter"].ToString()) == 1 && !wfpWorkTable.WorkCreated)
            {
                sel_filter.Items.Add(dataTable.Columns[fieldIndex].ColumnName);
            }

            if (isControlsType)
            {
                // The binding is cleared and redone on every build, because each build supplies a
                // new DataView. Text changes are written back as soon as the property changes,
                // with formatting on.
                ctrlChild.DataBindings.Clear();
                ctrlChild.DataBindings.Add("Text", dataView, dataTable.Columns[fieldIndex].ColumnName, true, DataSourceUpdateMode.OnPropertyChanged, null);

                if (!wfpWorkTable.WorkCreated)
                {
                    // The control is added to the panel only on first creation; rebuilds keep the
                    // existing control and only rebind it.
                    addControls(ControlPanel, ctrlChild, true);

                    // Picture boxes are not brought to the front, so they stay behind the other
                    // controls on the panel.
                    if (mxtype != "BASC_PICBOX")
                    {
                        ctrlChild.BringToFront();
                    }

                    ctrlChild.AccessibleDescription = wfpWorkTable.Objname;

                    // With edit rights on the work, the control is marked through setEditControl
                    // with its column name.
                    if (m_Work.RightEdit)
                    {
                        this.setEditControl(ctrlChild, dataTable.Columns[fieldIndex].ColumnName);  //标记创建控件参数
                    }
                }

                #region 创建关联Label以及窗口中的Label

                // Labels are created only for visible fields with select rights, and only on the
                // first build.
                if (bRightSelet) //当前登录用户对当前数据有查询权限
                {
                    if (bVisible && !wfpWorkTable.WorkCreated) //当前的控件不隐藏
                    {
                        #region 创建标签

                        System.Windows.Forms.Label labelChild = new System.Windows.Forms.Label();

                        // The label is bold when the caller marks the field as a key or when the
                        // FieldKey setting is true. That setting is cast straight to bool and must
                        // not be null.
                        if (fieldKey)
                            labelChild.Font = new Font("宋体", 9.0F, FontStyle.Bold);

                        labelChild.AutoSize = true;
                        labelChild.Text = getCtrDesc(dataTable, fieldIndex, drSettings);

                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
                            labelChild.ForeColor = Color.FromName(drSettings[0]["CtrlFontColor"].ToString());

                        if ((bool)drSettings[0]["FieldKey"])
                            labelChild.Font = new Font("宋体", 9.0F, FontStyle.Bold);

                        int _WLength = 0;

                        #region emun/GroupBox/button等控件显示宽度

                        if (mxtype == "BASC_LABEL" || mxtype == "BASC_LINKLABEL")
                        {
                            _WLength = 4;
                        }

                        #endregion

                        // The validating control keeps a reference to its label, which is later
                        // used to position it.
                        if (ctrlV != null)
                            ctrlV.OwnedLabel = labelChild;

                        addControls(ControlPanel, labelChild, true);

                        #endregion

                        //设置工作表设计中的用户栏位名称Unit_Chn

                        #region 创建页脚

                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlTitle"].ToString()))
                        {
                            // A second label shows the field title in the same font as the main
                            // label, and the grid column tooltip is set to the same text.
                            System.Windows.Forms.Label lableTitle = new System.Windows.Forms.Label();
                            lableTitle.Font = labelChild.Font;

                            lableTitle.Text = drSettings[0]["CtrlTitle"].ToString();
                            lableTitle.AutoSize = true;

                            dataColumn.ToolTip = lableTitle.Text;

                            if (ctrlV != null)
                            {
                                ctrlV.OwnedTitle = lableTitle;
                            }

                            addControls(ControlPanel, lableTitle, true);
                        }

                        #endregion

                        // The label is placed to the left of the control, and its size is worked
                        // out from its text.
                        if (ctrlV != null)
                        {
                            ctrlV.LabelLayout = LableLayout.Left;
                            //计算Label的文本大小
                            Utility.LayoutLabel(ctrlV as Control, true);
                        }

                        // A field with its own height and no fixed top moves later rows down by
                        // its extra height plus 4 pixels. For example, a 60-pixel control against
                        // the 24-pixel row adds 40 to AddTop.
                        if (bRightSelet && bVisible != false && Utility.GetIntValue(drSettings[0]["CtrlHeight"], 0) != 0 && Utility.GetIntValue(drSettings[0]["CtrlTop"], 0) == 0)
                        {
                            AddTop += ctrlChild.Height - ctrlheight + 4;
                        }
                        else if (!bRightSelet || !bVisible)  //隐藏的我们设定为无控件覆盖，因为隐藏了嘛
                        {
                            AddTop -= ctrlheight;
                        }
                    }
                }

                #endregion


            }

            #region 设置字段样式，在数据网格中查看数据时

            // Background and font colours come from colour names in the settings and apply to the
            // grid cells.
            if (!string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
            {
                dataColumn.AppearanceCell.Options.UseBackColor = true;
                dataColumn.AppearanceCell.BackColor = Color.FromName(drSettings[0]["CtrlBGColor"].ToString());
            }

            if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
            {
                dataColumn.AppearanceCell.Options.UseForeColor = true;
                dataColumn.AppearanceCell.ForeColor = Color.FromName(drSettings[0]["CtrlFontColor"].ToString());
            }

            // Key fields get a bold column header in the grid.
            if ((bool)drSettings[0]["FieldKey"])  //描述键值字段
            {
                dataColumn.AppearanceCell.Options.UseFont = true;
                dataColumn.AppearanceHeader.Font = new Font("宋体", 9.0F, FontStyle.Bold);
            }

            // Without select rights the column is hidden in the grid, whatever its visibility
            // setting says.
            if (!bRightSelet) //当前登录用户对当前数据没有查询权限
            {
                dataColumn.Visible = false;
            }

            // A width of 0 or a non-numeric value keeps the grid's default column width.
            var col_Width = Utility.GetIntValue(drSettings[0]["CtrlWidth"], 0);
            //设置列宽
            if (col_Width != 0)
            {
                dataColumn.Width = col_Width;
            }

            #endregion

            // Read-only columns get a light-gray to white-smoke cell background, unless a
            // background colour is already configured for the field.
            if (!bRightEdit || !bEnable)
            {
                if (string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
                {
                    dataColumn.AppearanceCell.BackColor = Color.LightGray;
                    dataColumn.AppearanceCell.BackColor2 = Color.WhiteSmoke;
                }
            }

        }



        #endregion

    }//类腾 
}//命名空间 
