/*
 * Builds DevExpress toolbar buttons from panel configuration and runs the plugin each button
 * points to. Load_PlugBarButtonItem fetches panel rows for a work and user. PlugButtonList keeps
 * the rows for one work table whose target table's memo starts with "CUS_", and Create_ToolItem
 * turns each of them into a BarButtonItem that carries a WPFPLug_Params in its Tag. A click goes
 * through ToolStripMenuItem_Click to Run_Plugs, which parses the memo, loads the named DLL from
 * the program directory and calls its ICustomAction type. Server results stay in static DataSets
 * for the life of the process, so later loads skip the query.
 */
using System;
using System.Linq;
using System.Data;
using DevExpress.XtraBars;
using WFPPublic;
using System.IO;
using System.Reflection;

namespace WFPCSWork
{
    /// <summary>
    /// 控制台，菜单，颜色改自定义颜色。插件工具
    /// </summary>
    public class WFPPlug_Button
    {
        /// <summary>
        /// These are process-wide caches: dsPanels holds panel tables named "{work}_{user}" and
        /// dswtinfo holds work-table info named "{worktable}_{user}". Neither is cleared in this
        /// class, so once a table is cached it is reused by every later call.
        /// </summary>
        private static DataSet dsPanels;
        private static DataSet dswtinfo; 
        private static DataSet dsplugs;

        /// <summary>
        /// 工作表操作数据
        /// </summary>
        public static DataTable worktableinfos;
    
        
        /// <summary>
        /// Appends a copy of drPanel to dtplug only when memo starts with "CUS_" in any case.
        /// Columns are copied by index using dtplug's names. This lines up because dtplug is a
        /// clone of the panel table with worktablememo appended last, so indexes 0 to n-1 match,
        /// and worktablememo is then set to the memo.
        /// </summary>
        private static void plugadddatarow(DataTable dtplug, DataRow drPanel, string memo)
        {
            if (!string.IsNullOrEmpty(memo))
            {
                if (memo.StartsWith("CUS_", StringComparison.OrdinalIgnoreCase))
                {
                    DataRow drnewplug = dtplug.NewRow();
                    for (int i = 0; i < drPanel.Table.Columns.Count; i++)
                    {
                        drnewplug[dtplug.Columns[i].ColumnName] = drPanel[dtplug.Columns[i].ColumnName];
                    }
                    drnewplug["worktablememo"] = memo;
                    dtplug.Rows.Add(drnewplug);
                }
            }
        }

        /// <summary>
        /// 载入菜单按钮
        /// </summary>
        /// <param name="workname">工作名称</param>
        /// <param name="worktablename">工作表</param>
        /// <param name="UserName">登录用户名</param>
        /// <param name="ObjParam">传入按钮参数</param>
        /// <param name="HanderBar">传入菜单面板</param>
        /// <param name="errmsg">提示信息</param>
        /// <returns>载入的按钮数</returns>
        public static int Load_PlugBarButtonItem(string workname, string worktablename, string UserName,  WPFPLug_Params ObjParam, Bar HanderBar, out string errmsg)
        {
            errmsg = "";

            //放在数据集中的数据名称
            if (dsPanels == null)
            {
                dsPanels = new DataSet("workpanel");
            }
            //工作按钮数据表
            DataTable dtbPanel = null;
            // The cache key combines work and user, e.g. work "W1" for user "u" is stored as table
            // "W1_u".
            string paneltablename = string.Format("{0}_{1}", workname, UserName);

            if (!dsPanels.Tables.Contains(paneltablename))
            {//为防网络问题，先将采用到数据放在数据集中
                // The fetched table is renamed to the key and a copy is cached before the error
                // check. A table returned together with an error message is therefore kept and
                // used on the next call, even though this call returns 0. A null result caches
                // nothing and is queried again next time.
                dtbPanel = WFPData_WorkInfo.WT_SYS_ShowPanel(workname, UserName, out errmsg);
                if (dtbPanel != null)
                {
                    dtbPanel.TableName = paneltablename;
                    dsPanels.Tables.Add(dtbPanel.Copy());
                    dtbPanel.Dispose();
                }
                if (!string.IsNullOrEmpty(errmsg))
                {
                    return 0;
                }
            }
            //取数据集内容
            if (dsPanels.Tables.Contains(paneltablename))
            {
                dtbPanel = dsPanels.Tables[paneltablename];
            }
            // An empty cached panel makes every later call return 0 without querying again.
            if (dtbPanel == null || dtbPanel.Rows.Count == 0)
            {
                return 0;
            }

            DataTable dtpanellist = PlugButtonList(worktablename, UserName, dtbPanel, out errmsg);
            if (dtpanellist == null || dtpanellist.Rows.Count == 0)
            {
                return 0;
            }

            // Each button gets its own parameter object: the connection and windows come from
            // ObjParam and the user from the caller, while the target work table and plugin memo
            // come from the row.
            for (int i = 0; i < dtpanellist.Rows.Count; i++)
            {
                WPFPLug_Params pargs = new WPFPLug_Params();
                pargs.DBSwitch = ObjParam.DBSwitch;
                pargs.MainForm = ObjParam.MainForm;
                pargs.Owner = ObjParam.Owner;
                pargs.UserName = UserName;
                pargs.WFPWorkTableName = dtpanellist.Rows[i]["nextworktable"].ToString();
                pargs.CmdMemo = dtpanellist.Rows[i]["worktablememo"].ToString();
                // errmsg is overwritten by each Create_ToolItem call, so only the last button's
                // message survives.
                BarButtonItem tlbtn = Create_ToolItem(dtpanellist.Rows[i]["objjc"].ToString(), pargs, out errmsg);
                // objorder must parse as an integer, or int.Parse throws.
                int Sindex = int.Parse(dtpanellist.Rows[i]["objorder"].ToString());

                // Sindex is a position among the bar's current links. With 3 links, order 1
                // inserts at the second link, while order 3 or more appends. Links grow as buttons
                // are added, so later positions also count the buttons inserted earlier in this
                // loop.
                if (Sindex < HanderBar.ItemLinks.Count)
                {
                   
                    HanderBar.InsertItem(HanderBar.ItemLinks[Sindex], tlbtn);
                }
                else
                {
                    HanderBar.AddItem(tlbtn);
                }
            }
            // The count is of plugin rows processed, not of buttons confirmed as created.
            return dtpanellist.Rows.Count;
        }

        /// <summary>
        /// 插件列表操作按钮数据，表结构与面板一致
        /// </summary>
        /// <param name="Worktable"></param>
        /// <param name="UserName"></param>
        /// <param name="dtPanel"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public static DataTable PlugButtonList(string Worktable, string UserName, DataTable dtPanel, out string errmsg)
        {
            errmsg = "";
            if (dtPanel == null)
            {
                return null;
            }
            // Single quotes are doubled so the name forms a valid string literal in the DataTable
            // filter expression, and a null name is filtered as an empty string.
            DataRow[] DRPanel = dtPanel.Select(string.Format("worktable='{0}'", (Worktable ?? string.Empty).Replace("'", "''")));
            if (DRPanel == null)
            {
                return null;
            }
            if (DRPanel.Length == 0)
            {
                return null;
            }
            //插件列表
            DataTable dtpanel = dtPanel.Clone();
            // The result keeps the panel's schema plus worktablememo, so Load_PlugBarButtonItem
            // can read nextworktable, objjc and objorder next to the memo.
            dtpanel.Columns.Add("worktablememo");
            if (dswtinfo == null)
            {
                dswtinfo = new DataSet();
            }
            for (int i = 0; i < DRPanel.Length; i++)
            {
                string nextworktable = DRPanel[i]["nextworktable"].ToString();
                string objname = DRPanel[i]["objname"].ToString();
               
                 // Info for a target table is fetched once per table and user, and rows pointing
                 // at the same nextworktable share one cached entry.
                 string worktableinfoname = string.Format("{0}_{1}", nextworktable, UserName);
                if (!dswtinfo.Tables.Contains(worktableinfoname))
                {
                    // As with panels, a null result is not cached, and errmsg keeps the message of
                    // the last fetch made in this loop.
                    DataTable dtWorkTable = WFPData_WorkInfo.WT_SYS_WorkTable(nextworktable, UserName, out errmsg);
                    if (dtWorkTable != null)
                    {
                        dtWorkTable.TableName = worktableinfoname;
                        dswtinfo.Tables.Add(dtWorkTable.Copy());
                        if (dtWorkTable.Rows.Count > 0)
                        {
                            // Only the first info row's memo decides whether this panel row
                            // becomes a plugin button.
                            plugadddatarow(dtpanel, DRPanel[i], dtWorkTable.Rows[0]["memo"].ToString());
                        }
                        dtWorkTable.Dispose();
                    }
                }
                else
                {
                    DataTable  dtWorkTable = dswtinfo.Tables[worktableinfoname];
                    if (dtWorkTable.Rows.Count > 0)
                    {
                        plugadddatarow(dtpanel, DRPanel[i], dtWorkTable.Rows[0]["memo"].ToString());
                    }
                }
            }
            // AcceptChanges marks the added rows Unchanged, so the returned table carries no
            // pending changes.
            dtpanel.AcceptChanges();
            return dtpanel;
        }

        /// <summary>
        /// 按配置生成按钮
        /// </summary>
        /// <param name="Caption"></param>
        /// <param name="ObjParam"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public static BarButtonItem Create_ToolItem(string Caption, WPFPLug_Params ObjParam, out string errmsg)
        {
            errmsg = "";
            if (ObjParam == null)
            {
                errmsg = "ObjParam 不能为空";
                return null;
            }
            if (ObjParam.CmdMemo == null)
            {
                errmsg = "ObjParam.CmdMemo  不能为空";
                return null;
            }
            BarButtonItem tlbtn = new BarButtonItem();
           
            tlbtn.Caption = Caption;
            // The name joins table and caption, e.g. "barItem_T1_Print" for table T1 and caption
            // Print.
            tlbtn.Name = string.Format("barItem_{0}_{1}", ObjParam.WFPWorkTableName, Caption);
            tlbtn.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // Tag carries the parameters to the click handler, which casts it back to
            // WPFPLug_Params.
            tlbtn.Tag = ObjParam;

            tlbtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolStripMenuItem_Click);
            return tlbtn;
        }

        /// <summary>
        /// 按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ToolStripMenuItem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The exact type is compared, so items of classes derived from BarButtonItem are
            // ignored.
            if (e.Item.GetType().Equals(typeof(BarButtonItem)))
            {
                var tlbtn = e.Item as BarButtonItem;
                WPFPLug_Params pargs = (WPFPLug_Params)tlbtn.Tag;
                string errmsg = "";
                Run_Plugs(pargs, out errmsg);
                // Only failures that set errmsg are shown, and most false returns from Run_Plugs
                // leave errmsg empty and pass silently.
                if (!string.IsNullOrEmpty(errmsg))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("执行按钮插件失败\r\n{0}", errmsg), tlbtn.Caption);
                }
            }
        }

        /// <summary>
        /// 运行执行指定的按钮插件
        /// </summary>
        /// <param name="ObjParam"></param>
        /// <param name="errmsg"></param>
        public static bool Run_Plugs(WPFPLug_Params ObjParam, out string errmsg)
        {
            Assembly ab = null;
            errmsg = "";
            if (ObjParam == null)
            {
                return false;
            }
            // The memo must read "CUS_Assmbly:<dll>||<class>", with both prefixes
            // case-insensitive. For example, "CUS_Assmbly:Demo||WFPCSWork.CmdButPlugdemo" drops 4
            // and then 8 characters to give "Demo||WFPCSWork.CmdButPlugdemo". It then finds || at
            // index 4 and yields dll "Demo" and class "WFPCSWork.CmdButPlugdemo".
            if (string.IsNullOrEmpty(ObjParam.CmdMemo) || !ObjParam.CmdMemo.StartsWith("CUS_", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string runparam=ObjParam.CmdMemo.Substring(4);
            if (!runparam.StartsWith("Assmbly:", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string cmdstr = runparam.Substring(8);
            int n = cmdstr.IndexOf("||");
            if (n == -1)
            {
                return false;
            }
            string dllname=cmdstr.Substring(0, n).Trim ();
            string plugclass = cmdstr.Substring(n+2).Trim();
            
            // The base directory gets a trailing separator so the prefix check below matches only
            // paths inside it, not a sibling directory whose name begins with the same text.
            string plugbasedir = Path.GetFullPath(System.Windows.Forms.Application.StartupPath);
            if (!plugbasedir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                plugbasedir += Path.DirectorySeparatorChar;
            }
            string pldllpath = Path.GetFullPath(Path.Combine(plugbasedir, dllname));
            // After GetFullPath resolves segments such as "..", a DLL name that leads outside the
            // program directory fails this prefix check and sets errmsg.
            if (!pldllpath.StartsWith(plugbasedir, StringComparison.OrdinalIgnoreCase))
            {
                errmsg = string.Format("{0}不在程序目录内", dllname);
                return false;
            }
            // ".dll" is appended after the directory check, so "Demo" resolves to Demo.dll in the
            // program directory.
            if (!pldllpath.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                pldllpath += ".dll";
            }
            if (!File.Exists(pldllpath))
            {
                errmsg = string.Format("{0}文件不存在", pldllpath);
                return false;
            }
            ab = Assembly.LoadFrom(pldllpath );

            if (ab == null)
            {
                return false;
            }

            // The type lookup does not throw and ignores case, and the class name must include its
            // namespace.
            Type typeofplug = ab.GetType(plugclass, false, true);

            if (typeofplug == null)
            {
                return false;
            }

            // The interface is matched by full name, ignoring case.
            if (typeofplug.GetInterface(typeof(ICustomAction).FullName, true) == null)
            {
                return false;
            }

            // Only a public parameterless constructor is found, and a type without one returns
            // false.
            ConstructorInfo construct = typeofplug.GetConstructor(Type.EmptyTypes);
            if (construct == null)
            {
                return false;
            }
            object plugObj = construct.Invoke(null);

            if (plugObj == null)
            {
                return false;
            }

            if (plugObj is ICustomAction)
            {
                ICustomAction plug = plugObj as ICustomAction;
                // All properties except ObjTag are copied onto the plugin before Initialize and
                // DoAction are called, in that order.
                plug.MainForm = ObjParam.MainForm;
                plug.Owner = ObjParam.Owner;
                plug.UserName = ObjParam.UserName;
                plug.DBSwitch = ObjParam.DBSwitch;
                plug.WFPWorkTableName = ObjParam.WFPWorkTableName;

                // Initialize receives a null parameter array, and a false from it stops the run
                // before DoAction.
                if (!plug.Initialize((WFPParameter[])null))
                {
                    return false;
                }
                if (!plug.DoAction())
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 按钮执行参数
    /// </summary>
    public class WPFPLug_Params
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        public System.Windows.Forms.Form MainForm { get; set; }

        /// <summary>
        /// 所有者窗口
        /// </summary>
        public System.Windows.Forms.Form Owner { get; set; }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 连接参数
        /// </summary>
        public string DBSwitch { get; set; }

        /// <summary>
        /// 工作表名
        /// </summary>
        public string WFPWorkTableName { get; set; }

        /// <summary>
        /// 预留
        /// </summary>
        public object  ObjTag { get; set; }

        /// <summary>
        /// 命令配置参数 插件
        /// </summary>
        public string CmdMemo { get; set; }
    }
}
