/*
 * Turns a master/child pair of tables into DevExpress reports and opens them in a report designer,
 * a preview or a print dialog. It also holds the grid double-click handlers and the helpers that
 * push code tables into controls. WFP_SYS_DevPrint downloads the template bytes, then calls
 * devPrintdo or devPrintdo1 depending on PutPageType. devPrintdo filters rows with
 * RemoveNeedntRows and joins the tables through SetDataRelation into one report. devPrintdo1
 * builds one DataSet per master row and merges their pages into a single Report. In both,
 * PrintSite 2 opens the designer, 1 the preview, and any other value the print dialog. The
 * double-click handlers either toggle a batch selection column or navigate through the rows of
 * m_Work.WorkPanels and m_Work.WorkTables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using System.Text;
using DevExpress.XtraTreeList.Nodes;
using wfp.classlibrary;

using DevExpress.XtraGrid.Views.Layout;

using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using WFPPublic;
using wfp.classlibrary.Common;
using WFPPublic.BytesQuery;
using TALVENO.Helper;
using DevExpress.XtraReports.UI;
using System.IO;
using DevExpress.XtraPrinting.Preview;
using wfp.Server;

namespace wfp
{
    public partial class FormWork
    {  //      打印 | 导出


        /// <summary>
        /// Returns a map from grid column index to column name for the grid columns that exist in
        /// tempTb and belong to its primary key. For example, grid columns [ID, Name] with ID as
        /// the key give {0: "ID"}. Every other matching column only gets a grid.ColumnVisible(i)
        /// call.
        /// </summary>
        private static Dictionary<int, string> ForeachCol(DataTable tempTb, IGrid grid)
        {
            Dictionary<int, string> RtnDic = new Dictionary<int, string>();

            RtnDic.Clear();

            for (int i = 0, Count = grid.ColumnCount(false); i < Count; i++)
            {
                string ColName = grid.ColumnName(i);
                if (tempTb.Columns.Contains(ColName))
                {
                    if (FormWork.IsPrimarykey(tempTb, ColName))//不能删除主键
                    {
                        RtnDic.Add(i, ColName);
                    }
                    else
                    {
                        grid.ColumnVisible(i);
                    }
                }
            }
            return RtnDic;
        }

        /// <summary>
        /// Does a linear, case-sensitive name match against tempTb.PrimaryKey. A table with no
        /// primary key always returns false.
        /// </summary>
        private static bool IsPrimarykey(DataTable tempTb, string colName)
        {
            foreach (DataColumn item in tempTb.PrimaryKey)
            {
                if (item.ColumnName == colName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Per-row variant: each remaining master row becomes its own DataSet ("订单数据") holding
        /// "订单信息" and "订单产品信息". The master table gets two extra columns: a product summary and a
        /// running page number. In designer mode only the first DataSet is handed to the editor.
        /// Otherwise each DataSet is rendered with the same layout and all pages are appended to
        /// one Report.
        /// </summary>
        public void devPrintdo1(byte[] ModeStream, string FilePath, string FileName, DataSet DS, string wfpuser, ToolStripLabel TSWorkAppText, int PrintSite,string UpFileName)
        {
            string fileout;            
            // Outside designer mode the template goes to a throw-away name: "f", a timestamp to
            // the second, a random 000–999 suffix and "temp.repx". Two prints in the same second
            // are therefore unlikely to share a file. Designer mode writes to the caller's
            // FileName instead, so the edited template keeps that name.
            if (PrintSite != 2)
            {
                Random My = new Random();
                string fileouttmp = string.Format("f{0:yyMMddHHmmss}{1:000}temp.repx", DateTime.Now, My.Next(1000));
                fileout = Path.Combine(FilePath, fileouttmp);
            }
            else
            {
                fileout = Path.Combine(FilePath, FileName);
            }
            // FileMode.Create overwrites any file of that name. With null bytes, which happens
            // when no template could be downloaded, nothing is written and fileout is used as it
            // stands.
            if (ModeStream != null)
            {
                FileStream filemodel = new FileStream(fileout, FileMode.Create);
                filemodel.Write(ModeStream, 0, ModeStream.Length);
                filemodel.Close();
                filemodel.Dispose();
            }
            if (TSWorkAppText != null)
                TSWorkAppText.Text = "初始化报表数据...";
            // The default pair is WT_USR_A0624_08/_36. If DS contains WT_USR_A0604_02, the pair
            // switches to that table with WT_USR_A0604_06. Both tables of the chosen pair must be
            // present, or the else branch at the end shows the "no data" message.
            string MasterTN = "WT_USR_A0624_08";
            string ChildTN = "WT_USR_A0624_36";
            if (DS != null && DS.Tables.Contains("WT_USR_A0604_02"))
            {
                MasterTN = "WT_USR_A0604_02";
                ChildTN = "WT_USR_A0604_06";
            }
            if (DS != null && DS.Tables.IndexOf(MasterTN) != -1 && DS.Tables.IndexOf(ChildTN) != -1)//判断是否只有主表有数据，附加表无数据
            {
                DataTable tempPtable = DS.Tables[MasterTN];
                DataTable tempStable = DS.Tables[ChildTN];

                List<string> cRandn = new List<string>();
                List<DataSet> lstds = new List<DataSet>();
                bool dateok = true;
                string str = "";
                //移除客户端未勾选字段
                DataRow[] nerow;
                if (PrintSite != 2)
                {
                    // AND binds tighter than OR in DataColumn expressions. A row is removed when
                    // WFP_SEL is not '1'/'true' and the WFP_NOW clause also holds. Example:
                    // WFP_SEL null with WFP_NOW 1 leaves every term of the second clause false, so
                    // that row stays. Rows are removed from DS itself, so the caller's table loses
                    // them too, and tempPtable, being the same table, sees the removal.
                    nerow = DS.Tables[MasterTN].Select("(WFP_SEL is null or CONVERT(WFP_SEL ,'System.String')<>'1' and CONVERT(WFP_SEL ,'System.String')<>'true') and (CONVERT(WFP_NOW ,'System.String')<>'1' or WFP_NOW is null or CONVERT(WFP_SEL ,'System.String')='false')");
                    foreach (DataRow nervo in nerow)
                    {
                        DS.Tables[MasterTN].Rows.Remove(nervo);
                    }
                }

                // Linking columns are the master's primary-key columns that also exist in the
                // child table. They are kept in primary-key order.
                for (int i = 0; i < DS.Tables[MasterTN].PrimaryKey.Length; i++)
                {
                    if (DS.Tables[ChildTN].Columns.Contains(DS.Tables[MasterTN].PrimaryKey[i].ColumnName))
                    {
                        cRandn.Add(DS.Tables[MasterTN].PrimaryKey[i].ColumnName);
                    }
                }
                // When no key column is shared, fixed columns are chosen by the child table's
                // name. A name matching no branch clears dateok, which ends in the "没有有效的数据来源"
                // message after the per-row loop.
                if (cRandn.Count == 0) //如果不存在主外键关系
                {
                    if (string.Compare("WT_USR_A0624_36", ChildTN, true) == 0)
                    {
                        cRandn.Add("订单编码");
                    }
                    else if (string.Compare("WT_USR_A0604_06", ChildTN, true) == 0)
                    {
                        cRandn.Add("订单编码");
                        cRandn.Add("Parentid");
                    }
                    else if (string.Compare("WT_USR_A0604_02", ChildTN, true) == 0)
                    {
                        cRandn.Add("订单编码");
                        cRandn.Add("Parentid");
                    }
                    else
                        dateok = false;
                }
                //判断是否包含主外键关系的列
                List<string> lsrmliod = new List<string>(cRandn);
                // Iterates over a copy because cRandn is modified inside the loop. Any linking
                // column missing from either table is dropped. If all are dropped, strwhere stays
                // "" and Select("") returns every child row for each master row.
                foreach (string rmcol in lsrmliod)
                {
                    if (!tempPtable.Columns.Contains(rmcol))
                    {
                        cRandn.Remove(rmcol);
                    }
                    if (!tempStable.Columns.Contains(rmcol))
                    {
                        cRandn.Remove(rmcol);
                    }
                }
                lsrmliod.Clear(); lsrmliod = null;
                if (string.IsNullOrEmpty(str))
                {
                    DataSet tempds;
                    DataTable dataTablem, dataTables;
                    string strwhere;
                    DataRow[] crow;
                    int pnum = 0;
                    //读取主外键关系
                    //判断表中必须有主键信息；如果有主键在主外键关系中，则每条数据都应该只有一张报表
                    foreach (DataRow dr in tempPtable.Rows)
                    {
                        tempds = new DataSet("订单数据");

                        dataTablem = tempPtable.Clone();
                        dataTablem.Columns.Add("订单产品信息");
                        dataTablem.Columns.Add("订单编码页码");
                        dataTables = tempStable.Clone();

                        strwhere = "";
                        // Builds a string-equality filter with single quotes doubled. For example,
                        // 订单编码 = A'01 and Parentid = 7 gives "订单编码 = 'A''01' and Parentid = '7'".
                        foreach (string wcol in cRandn)
                        {
                            if (string.IsNullOrEmpty(strwhere))
                            {
                                strwhere = wcol + " = '" + dr[wcol].ToString().Replace("'", "''") + "'";
                            }
                            else
                            {
                                strwhere = strwhere + " and " + wcol + " = '" + dr[wcol].ToString().Replace("'", "''") + "'";
                            }
                        }
                        dataTablem.ImportRow(dr);
                        crow = tempStable.Select(strwhere);

                        if (crow.Length > 0)
                        {
                            //构建订单产品信息字符串
                            StringBuilder tmps = new StringBuilder();
                            string pscol = ""; string pgcol = "";
                            // Picks the product and specification column names by checking whether
                            // 产品_编号 exists. The fallback assumes 产品编号 and 软件规格 exist. 订货数量 must
                            // exist in either case, or the row indexer throws.
                            if (crow[0].Table.Columns.Contains("产品_编号"))
                            {
                                pscol = "产品_编号";
                                pgcol = "规格";
                            }
                            else
                            {
                                pscol = "产品编号";
                                pgcol = "软件规格";
                            }
                            foreach (DataRow row in crow)
                            {
                                dataTables.ImportRow(row);
                                // Entries are concatenated with no separator. Two child rows
                                // P1/S/2 and P2/T/5 give "P1_S(2)P2_T(5)".
                                tmps.Append(string.Format("{0}_{1}({2})", row[pscol], row[pgcol], row["订货数量"]));
                            }
                            dataTablem.Rows[0]["订单产品信息"] = tmps.ToString();
                        }
                        // pnum numbers the DataSets 1..n in master row order and is stored as
                        // text. A master row with no matching child rows still gets a number and
                        // an empty child table.
                        pnum++;
                        dataTablem.Rows[0]["订单编码页码"] = pnum.ToString();
                        dataTablem.TableName = "订单信息";
                        dataTables.TableName = "订单产品信息";
                        tempds.Tables.Add(dataTablem);
                        tempds.Tables.Add(dataTables);
                        lstds.Add(tempds);
                    }
                    if (dateok)
                    {
                        // Designer mode needs at least one DataSet as sample data. Otherwise the
                        // user is told there is nothing to print and the method returns.
                        if (PrintSite == 2)
                        {
                            if (lstds.Count > 0)
                            {
                                if (TSWorkAppText != null)
                                    TSWorkAppText.Text = "启动报表编辑器...";
                                try
                                {
                                    // The template name passed in as UpFileName is handed to the
                                    // helper together with the template path and the first
                                    // DataSet.
                                    DevEditReportHelper editrpt = new DevEditReportHelper() { UpFileName=UpFileName};
                                    editrpt.OpenXtraReport(fileout, lstds[0]);
                                }
                                catch (Exception e)
                                {
                                    IOctrl.MsgShow(string.Format("启动报表设置失败;\r\n{0}\r\n{1}", e.Message, e.StackTrace));
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择要打印数据\r\n没有打印的数据!");
                                return;
                            }
                        }
                        else
                        {
                            if (TSWorkAppText != null)
                                TSWorkAppText.Text = "启动报表预览...";
                            // rptview collects the pages of every per-row report, so the preview
                            // or print shows them as one document.
                            Report rptview = new Report();
                            using (Stream streamm = new FileStream(fileout, FileMode.Open))
                            {
                                // Reads the whole template into memory once so the same layout can
                                // be loaded for every DataSet without reopening the file.
                                int bytelenth = (int)streamm.Length;
                                byte[] btsm = new byte[bytelenth];
                                streamm.Position = 0;
                                streamm.Read(btsm, 0, bytelenth);
                                MemoryStream ms = new MemoryStream(btsm);

                       
                                int rnum = 0;
                                foreach(DataSet tempdks in lstds)
                                {
                                    try
                                    {
                                        XtraReport xtr = new XtraReport();
                                        // Rewinds the shared buffer so each XtraReport loads the
                                        // layout from its start.
                                        ms.Position = 0;
                                        xtr.LoadLayout(ms);
                                        // DataMember is the child table name "订单产品信息", so the
                                        // report's detail band runs over that DataSet's child
                                        // rows.
                                        xtr.DataMember = tempdks.Tables[1].TableName;
                                        xtr.DataSource = tempdks;
                                        xtr.CreateDocument();
                                        rnum++;
                                        IMainForm imain = WFPPublic.Utility.AppMainform as IMainForm;
                                        // Progress example: with 3 DataSets, after the first one
                                        // the text is "输出报表页1/3" with total 3 and 2 remaining.
                                        // Nothing is reported when the main form does not
                                        // implement IMainForm.
                                        if (imain != null)
                                            imain.ChangedProgress(rptview, string.Format("输出报表页{0}/{1}", rnum, lstds.Count), lstds.Count, (lstds.Count - rnum));
                                        for (int r = 0; r < xtr.Pages.Count; r++)
                                        {
                                            rptview.Pages.Add(xtr.Pages[r]);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A failing DataSet is skipped and only the last error
                                        // text is kept. The pages that did render are still shown,
                                        // and the message appears once after the loop.
                                        str = e.Message;
                                        continue;
                                    }
                                }
                                
                                streamm.Close();
                            }
                            // Stops the busy indicator before any error message is shown or the
                            // preview opens.
                            IOctrl.Busy_Stop();
                            if (!string.IsNullOrEmpty(str))
                            {
                                IOctrl.MsgShow(string.Format("报表打印失败;\r\n{0}", str));
                            }
                            rptview.RegsiterCloseEven();
                            if (PrintSite == 1)
                                rptview.ShowPreview();
                            else
                                rptview.PrintDialog();
                            return;
                        }
                    }
                    else
                    {
                        IOctrl.MsgShow("没有有效的数据来源!\r\n数据表之间必须有主外键关系\r\n" + str);
                        return;
                    }
                }
                else
                {
                    IOctrl.MsgShow(string.Format("打印失败!\r\n{0}", str), "提示信息");
                    return;
                }
            }
            else
            {
                IOctrl.MsgShow("没有数据，请检查是否勾选或者尝试使用【Excel打印】!", "提示信息");
            }
        }

        /// <summary>
        /// Single-report variant. It writes the template and chooses the tables the same way as
        /// devPrintdo1. It then filters the master rows through RemoveNeedntRows (except in
        /// designer mode) and joins the tables with SetDataRelation. The result is one report whose
        /// detail follows the "订单产品明细" relation, with no per-row split and no summary or
        /// page-number columns.
        /// </summary>
        public void devPrintdo(byte[] ModeStream, string FilePath, string FileName, DataSet DS, string wfpuser, ToolStripLabel TSWorkAppText, int PrintSite, string UpFileName)
        {
            string fileout;            
            if (PrintSite != 2)
            {
                Random My = new Random();
                string fileouttmp = string.Format("f{0:yyMMddHHmmss}{1:000}temp.repx", DateTime.Now, My.Next(1000));
                fileout = Path.Combine(FilePath, fileouttmp);
            }
            else
            {
                fileout = Path.Combine(FilePath, FileName);
            }
            if (ModeStream != null)
            {
                FileStream filemodel = new FileStream(fileout, FileMode.Create);
                filemodel.Write(ModeStream, 0, ModeStream.Length);
                filemodel.Close();
                filemodel.Dispose();
            }
            if (TSWorkAppText != null)
                TSWorkAppText.Text = "初始化报表数据...";
            string MasterTN = "WT_USR_A0624_08";
            string ChildTN = "WT_USR_A0624_36";
            if (DS != null && DS.Tables.Contains("WT_USR_A0604_02"))
            {
                MasterTN = "WT_USR_A0604_02";
                ChildTN = "WT_USR_A0604_06";
            }
            if (DS != null && DS.Tables.IndexOf(MasterTN) != -1 && DS.Tables.IndexOf(ChildTN) != -1)//判断是否只有主表有数据，附加表无数据
            {
                //移除客户端未勾选字段
                if (PrintSite != 2)
                    RemoveNeedntRows(DS, MasterTN, ChildTN);
                // Both tables were checked above, so SetDataRelation returns a DataSet here and
                // not null.
                DataSet tempDS = SetDataRelation(DS, MasterTN, ChildTN);
                if (PrintSite == 2)
                {
                    if (TSWorkAppText != null)
                        TSWorkAppText.Text = "启动报表编辑器...";
                    try
                    {
                        DevEditReportHelper editrpt = new DevEditReportHelper() { UpFileName = UpFileName };
                        // Unlike devPrintdo1, the designer gets the whole joined DataSet, not one
                        // row's data.
                        editrpt.OpenXtraReport(fileout, tempDS);
                    }
                    catch (Exception e)
                    {
                        IOctrl.MsgShow(string.Format("启动报表设置失败;\r\n{0}\r\n{1}", e.Message, e.StackTrace));
                    }
                }
                else
                {
                    if (TSWorkAppText != null)
                        TSWorkAppText.Text = "启动报表预览...";
                    Report rptview = new Report();
                    using (Stream streamm = new FileStream(fileout, FileMode.Open))
                    {
                        int bytelenth = (int)streamm.Length;
                        byte[] btsm = new byte[bytelenth];
                        streamm.Position = 0;
                        streamm.Read(btsm, 0, bytelenth);
                        MemoryStream ms = new MemoryStream(btsm);

                        // DataMember "订单产品明细" must match the relation name created in
                        // SetDataRelation; renaming one requires renaming the other.
                        XtraReport xt1 = new XtraReport();
                        xt1.LoadLayout(ms);
                        xt1.DataMember = "订单产品明细";
                        xt1.DataSource = tempDS;
                        xt1.CreateDocument();
                        for (int i = 0; i < xt1.Pages.Count; i++)
                        {
                            rptview.Pages.Add(xt1.Pages[i]);
                        }
                        streamm.Close();
                    }
                    rptview.RegsiterCloseEven();
                    if (PrintSite == 1)
                        rptview.ShowPreview();
                    else
                        rptview.PrintDialog();
                    return;
                }
            }
            else
            {
                // Shown when either table of the chosen pair is missing from DS or DS is null.
                IOctrl.MsgShow("此模块暂不支持高速打印，请使用Excel客户端打印!", "提示信息");
            }
        }

        /// <summary>
        /// 设置数据的关系
        /// </summary>
        /// <param name="SDataSet">数据源</param>
        /// <param name="ptablename">主表名</param>
        /// <param name="stablename">附加表名</param>
        /// <returns>返回更新后的数据集</returns>
        public static DataSet SetDataRelation(DataSet SDataSet, string ptablename, string stablename)
        {
            // cRandn collects the linking column names. They come from the parent's primary-key
            // columns that the child also has, or from the name-based fallback below.
            List<string> cRandn = new List<string>();
            string strwhere = "";
            if (SDataSet != null && SDataSet.Tables.IndexOf(ptablename) != -1 && SDataSet.Tables.IndexOf(stablename) != -1)
            {
                for (int i = 0; i < SDataSet.Tables[ptablename].PrimaryKey.Length; i++)
                {
                    if (SDataSet.Tables[stablename].Columns.Contains(SDataSet.Tables[ptablename].PrimaryKey[i].ColumnName))
                    {
                        cRandn.Add(SDataSet.Tables[ptablename].PrimaryKey[i].ColumnName);
                    }
                }
                DataSet tempDS = new DataSet("订单数据");
                // Copy brings the master rows along, while Clone gives an empty child table. Only
                // child rows matching some master row are imported, so orphan child rows are left
                // out of the result.
                DataTable dataTable1 = SDataSet.Tables[ptablename].Copy();
                DataTable dataTabledt = SDataSet.Tables[stablename].Clone();
                dataTable1.TableName = "订单信息";
                dataTabledt.TableName = "订单产品信息";
                tempDS.Tables.Add(dataTable1);
                tempDS.Tables.Add(dataTabledt);
                // The fallback covers only the two known child table names. For WT_USR_A0604_06
                // the relation uses two columns, 订单编码 then Parentid.
                if (cRandn.Count == 0) //如果不存在主外键关系
                {
                    if (string.Compare("WT_USR_A0624_36", stablename, true) == 0)
                    {
                        cRandn.Add("订单编码");
                    }
                    else if (string.Compare("WT_USR_A0604_06", stablename, true) == 0)
                    {
                        cRandn.Add("订单编码");
                        cRandn.Add("Parentid");
                    }
                }
                // Parent and child arrays are filled in the same cRandn order, so position i of
                // each forms one key pair. Every linking column must exist in both tables.
                DataColumn[] parentKeyCol = new DataColumn[cRandn.Count];
                DataColumn[] childKeyCol = new DataColumn[cRandn.Count];
                for (int i = 0; i < cRandn.Count; i++)
                {
                    parentKeyCol[i] = dataTable1.Columns[cRandn[i]];
                    childKeyCol[i] = dataTabledt.Columns[cRandn[i]];
                }
                // For each master row, builds the same quoted equality filter as devPrintdo1 and
                // imports the matching child rows. strwhere is reset at the end of each pass so
                // one row's conditions never carry into the next.
                for (int i = 0; i < dataTable1.Rows.Count; i++)
                {
                    foreach (string wcol in cRandn)
                    {
                        if (string.IsNullOrEmpty(strwhere))
                        {
                            strwhere = wcol + " = '" + dataTable1.Rows[i][wcol].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            strwhere = strwhere + " and " + wcol + " = '" + dataTable1.Rows[i][wcol].ToString().Replace("'", "''") + "'";
                        }
                    }
                    DataRow[] crow = SDataSet.Tables[stablename].Select(strwhere);
                    foreach (DataRow row in crow)
                    {
                        dataTabledt.ImportRow(row);
                    }
                    strwhere = "";
                }
                // This Relations.Add overload also creates constraints, so the parent key values
                // must be unique and every child key must exist in the parent. The matching done
                // above ensures the second rule.
                tempDS.Relations.Add("订单产品明细", parentKeyCol, childKeyCol);
                return tempDS;
            }
            return null;
        }
        /// <summary>
        /// Drops unselected master rows before a non-design print. The rule depends on the
        /// WorktableIsSaved entry for the child table. If that entry is "True", rows whose WFP_SEL
        /// is null or false are removed, except when that would remove every row; then only WFP_NOW
        /// = false rows go. For any other value, only WFP_NOW = false rows are removed. DS must not
        /// be null.
        /// </summary>
        private void RemoveNeedntRows(DataSet DS, string MasterTableName, string ChildTableName)
        {
            string fromgrid = "False";    //附加表是否是窗体界面
            if (string.IsNullOrEmpty(MasterTableName) || !DS.Tables.Contains(MasterTableName))
            {
                return;
            }
            if (WorktableIsSaved.ContainsKey(ChildTableName))
            {
                fromgrid = WorktableIsSaved[ChildTableName];               
            }
            int seri = DS.Tables[MasterTableName].Columns.IndexOf("WFP_SEL");
            // WFP_SEL may be a string or a boolean column, and each type needs its own literal
            // form in the Select expression.
            bool bstr = seri != -1 && DS.Tables[MasterTableName].Columns[seri].DataType == typeof(string);
            if (seri != -1)
            {
                if (fromgrid == "True")
                {
                    if (bstr)
                    {
                      DataRow[] ners = DS.Tables[MasterTableName].Select(" isnull(WFP_SEL, 'False') = 'False' ");                    
                      // Example: 5 rows with none checked gives ners.Length 5, equal to the row
                      // count. The filter then switches to WFP_NOW, so the current row still
                      // prints instead of an empty report.
                      if (ners.Length == DS.Tables[MasterTableName].Rows.Count)
                      {
                          ners = DS.Tables[MasterTableName].Select(" WFP_NOW = false ");
                      }                                        
                       foreach (DataRow ner in ners)
                       {
                           DS.Tables[MasterTableName].Rows.Remove(ner);
                       }
                    }
                    else
                    {
                       DataRow[] ners = DS.Tables[MasterTableName].Select(" isnull(WFP_SEL,false) = false ");                    
                       if (ners.Length == DS.Tables[MasterTableName].Rows.Count)
                       {
                           ners = DS.Tables[MasterTableName].Select(" WFP_NOW = false ");
                       }                
                       foreach (DataRow ner in ners)
                       {
                           DS.Tables[MasterTableName].Rows.Remove(ner);
                       }
                    }
                    // Both marker columns are removed after filtering so they do not reach the
                    // report. WFP_NOW must exist whenever WFP_SEL does, or Remove throws.
                    DS.Tables[MasterTableName].Columns.Remove("WFP_SEL");
                    DS.Tables[MasterTableName].Columns.Remove("WFP_NOW");
                }
                else
                {
                    DataRow[] ners = DS.Tables[MasterTableName].Select(" WFP_NOW = false ");
                    foreach (DataRow ner in ners)
                    {
                        DS.Tables[MasterTableName].Rows.Remove(ner);
                    }
                    DS.Tables[MasterTableName].Columns.Remove("WFP_SEL");
                    DS.Tables[MasterTableName].Columns.Remove("WFP_NOW");
                }
            }
        }
        //删除表中无权字段
        private static void RemoveNoRightCol(DataTable tempTb, IGrid grid, DataTable tableRight)
        {
            for (int i = 0; i < grid.ColumnCount(false); i++)
            {
                string objname = grid.ColumnName(i);
                DataRow[] dr = tableRight.Select(string.Format("objname = '{0}' and rightSelect ='{1}'", objname, "True"));

                if (tempTb.Columns.Contains(objname) && !IsPrimarykey(tempTb, objname))
                {
                    if (dr.Length == 0 || !grid.ColumnVisible(i)) //没权限并且数据表的列名有包含
                    {
                        tempTb.Columns.Remove(objname);
                    }
                }
            }
        }
        /// <summary>
        /// 执行报表打印,高速打印(Excel数据按数据库格式输入)
        /// </summary>
        /// <param name="ModelFileName">报表模板文件名</param>
        /// <param name="TableName">表名</param>
        /// <param name="FieldName">字段名【逗号分割】</param>
        /// <param name="FileName">下载文件名(服务器地址+路径)</param>
        /// <param name="FillDs">填充的数据</param>
        /// <returns>返回报表模板文件名</returns>
        public string WFP_SYS_DevPrint(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, DataSet FillDs, ToolStripLabel TSWorkAppText, int PrintSite, int PutPageType, out string errmsg)
        {
            // strPar packs the user, object id, field list and table name into
            // "[##]'name','value'" pairs.
            errmsg = "";
            string strPar = string.Format("[##]'WFPUSER','{0}'[##]'objid','{1}'[##]'FieldName','{2}'[##]'TableName','{3}'", UserName, Objid, FieldName, TableName);

            if (TSWorkAppText != null)
                TSWorkAppText.Text = "下载报表模板文件...";       //20160305
            // Tries WFP_SYS_DownloadNZ first. If its error text contains "未能识别 HTTP 头", the
            // template is fetched again through WFP_SYS_Download.
            byte[] bModelfile = WFPWS_DataSource.WFP_SYS_DownloadNZ(ModelFileName, out errmsg);
            if (errmsg.Contains("未能识别 HTTP 头"))
            {
                bModelfile = WFPWS_DataSource.WFP_SYS_Download(ModelFileName, out errmsg);
            }
            if (bModelfile != null)
            {
                if (TSWorkAppText != null)
                    TSWorkAppText.Text = "打开报表文件...";     //20160305
                // PutPageType 1 selects the single joined report; any other value selects one
                // report per master row.
                if (1 == PutPageType)
                    devPrintdo(bModelfile, classlibrary.Common.WFPPublic.GetExcelPath(), FileName, FillDs, UserName, TSWorkAppText, PrintSite, ModelFileName);
                else
                    devPrintdo1(bModelfile, classlibrary.Common.WFPPublic.GetExcelPath(), FileName, FillDs, UserName, TSWorkAppText, PrintSite,ModelFileName);
            }
            else
            {
                // Without a template only designer mode can continue, starting the editor with no
                // template file written. Preview and print stop with a message.
                if (PrintSite == 2)
                {
                    //启动报表设计器   20160305
                    if (1 == PutPageType)
                        devPrintdo(null, classlibrary.Common.WFPPublic.GetExcelPath(), FileName, FillDs, UserName, TSWorkAppText, PrintSite, ModelFileName);
                    else
                        devPrintdo1(null, classlibrary.Common.WFPPublic.GetExcelPath(), FileName, FillDs, UserName, TSWorkAppText, PrintSite, ModelFileName);
                }
                else
                {
                    IOctrl.MsgShow("打印失败！没有报表模板，请先设计模板后再打印!");
                }
            }
            // Returns the template name unchanged. Download problems reach the caller only through
            // errmsg.
            return ModelFileName;
        }
        /// <summary>
        /// Runs the WT_SYS_WorkFieldSet report query for a table and user. It returns the second
        /// result table, or null when fewer than two tables come back.
        /// </summary>
        private static DataTable getWorkFieldRight(string tabname, string wfpuser)
        {
            string errMSG;
            ParaList pa = new ParaList();
            pa.AddParameter("WorkTableName", tabname);
            pa.AddParameter("WFPUSER", wfpuser);
            string strPar = string.Format("[##]'WorkTableName','{0}'[##]'WFPUSER','{1}'", tabname, wfpuser);
            DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.SqlKind, WorkType.Report, null, "WT_SYS_WorkFieldSet", 0, pa, "", out errMSG);
            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }
            return null;
        }

        /// <summary>
        /// Handles only a double-click on the grid's top-left header cell, where both indexes are
        /// -1. The grid must also have rows and a "选择" or "多选" column. If the first row is already
        /// checked, the click clears every row. Otherwise it checks rows from the top, up to
        /// maxnum.
        /// </summary>
        private void TableGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) //批量
        {
            WFPDataGridView dgstb = sender as WFPDataGridView;
            string tmpstr = "选择";
            if (!dgstb.Columns.Contains("选择")) //兼容工作II表格
                tmpstr = "多选";
            int maxnum = 20; //最大批量选择条数
            int j = 0;
            try
            {
                //20151230 修改，用户取消选择，再重新全选也只能选20条数据
                if (dgstb.Columns.Contains(tmpstr) && dgstb.Rows.Count > 0 && e.ColumnIndex == -1 && e.RowIndex == -1)
                {
                    bool bj = false;
                    //20160129 注：如果2次要求选择，再全选是不合理的 (2次判断表格中都是true)              
                    if (string.Compare(dgstb[tmpstr, 0].Value.ToString(), "true", true) == 0)  //从必选数据开始判断                        
                        bj = true;
                    foreach (DataGridViewRow dgomr in dgstb.Rows)
                    {
                        // Example: 35 unchecked rows. Rows 0–19 are set true, j reaches 20 and the
                        // loop breaks, so the "at most 20" message is shown. When clearing, the
                        // limit does not apply. Rows with a null cell are counted in j but left
                        // unchanged.
                        if (j >= maxnum && !bj)
                            break;
                        if (dgomr.Cells[tmpstr].Value != null)
                        {
                            bool.TryParse(dgomr.Cells[tmpstr].Value.ToString(), out bool bv);
                            // Writes a cell only when its parsed value differs from the target
                            // !bj. An unparsable value parses as false.
                            if (bv != !bj)
                                dgomr.Cells[tmpstr].Value = !bj;
                        }
                        j++;
                    }

                    if (tmpstr == "选择")
                    {
                        // For "选择" grids the table name is the grid name without "DG_". That name
                        // locates the ToolStrip_ toolbar and clicks its UpdaBtn_ button. A missing
                        // toolbar returns before any message is shown.
                        string tablename = dgstb.Name.Replace("DG_", "");
                        Control[] cbn = Controls.Find("ToolStrip_" + tablename, true);
                        if (cbn.Length == 0)
                            return;
                        ToolStrip tbn = cbn[0] as ToolStrip;
                        if (tbn == null)
                            return;
                        if (tbn.Items.ContainsKey("UpdaBtn_" + tablename))
                        {
                            tbn.Items["UpdaBtn_" + tablename].PerformClick();
                        }
                    }

                    if (j >= maxnum && !bj) //注：如果2次要求选择，再全选是不合理的 (2次判断表格中都是true)
                    {
                        MessageBox.Show(sender as System.Windows.Forms.Control, "提示：最多允许批量选择" + maxnum + "条记录。", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // When the work table has a sum row, its style is reapplied after the
                        // batch change so the total row follows the new selection.
                        if (m_Work.WorkTables[dgstb.Name.Replace("DG_", "")].SumRow)
                        {
                            DataGrid_SetSumStyle(dgstb);
                        }
                        return;
                    }
                    else if (!bj)
                    {
                        MessageBox.Show(sender as System.Windows.Forms.Control, "提示：成功批量选择" + j + "条记录。", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        //处理选择后合计行不能跟进显示的问题
                        if (m_Work.WorkTables[dgstb.Name.Replace("DG_", "")].SumRow)
                        {
                            DataGrid_SetSumStyle(dgstb);
                        }
                    }
                    else
                    {
                        MessageBox.Show(sender as System.Windows.Forms.Control, "提示：全部取消选择！", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        //处理选择后合计行不能跟进显示的问题
                        if (m_Work.WorkTables[dgstb.Name.Replace("DG_", "")].SumRow)
                        {
                            DataGrid_SetSumStyle(dgstb);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }

        /// <summary>
        /// The work table name is the control name minus its first three characters. Rows for that
        /// table marked DefaultBtn are used first; if there are none, rows with Target 'frame' are
        /// used. For each row, the next work table's filter and argument list are cleared, then
        /// WorkTable_Nav opens the row's Objname. The first failed navigation shows its text and
        /// returns without refreshing.
        /// </summary>
        private void DEVGrid_DBClick(object sender, EventArgs e)
        {
            string strfilter = null;
            WFPGridControl dx = sender as WFPGridControl;

            //是否有指定的Work
            string worktable = dx.Name.Substring(3, dx.Name.Length - 3);
            DataRow[] drs = m_Work.WorkPanels.Select(string.Format("WorkTable='{0}' and DefaultBtn ", worktable));

            if (drs.Length > 0)
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    if (m_Work.WorkTables.Contains(drs[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].ListArg.Clear();
                    }
                    if (!WorkTable_Nav(drs[i]["Objname"].ToString(), null, false, null, false, out strfilter))
                    {
                        if (!string.IsNullOrEmpty(strfilter))
                        {
                            IOctrl.MsgShow(strfilter, "提示", 2);
                        }
                        return;
                    }
                }
            }
            else
            {
                drs = m_Work.WorkPanels.Select(string.Format("WorkTable='{0}' and Target='{1}' ", worktable, "frame"));

                for (int i = 0; i < drs.Length; i++)
                {
                    if (m_Work.WorkTables.Contains(drs[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].ListArg.Clear();
                    }
                    if (!WorkTable_Nav(drs[i]["Objname"].ToString(), null, false, null, false, out strfilter))
                    {
                        if (!string.IsNullOrEmpty(strfilter))
                        {
                            IOctrl.MsgShow(strfilter, "提示", 2);
                        }
                        return;
                    }
                }

            }
            // Refreshes the work tables only after every navigation succeeded.
            refreshWTS(null, null, false);
            return;
        }

        /// <summary>
        /// Same navigation as DEVGrid_DBClick, for the multilayer grid control. Both handlers must
        /// be kept in step when the rules change.
        /// </summary>
        private void DEVGridMultilayer_DBClick(object sender, EventArgs e)
        {
            string strfilter = null;
            WFPGridMultilayerControl dx = sender as WFPGridMultilayerControl;

            //是否有指定的Work
            string worktable = dx.Name.Substring(3, dx.Name.Length - 3);
            DataRow[] drs = m_Work.WorkPanels.Select(string.Format("WorkTable='{0}' and DefaultBtn ", worktable));

            if (drs.Length > 0)
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    if (m_Work.WorkTables.Contains(drs[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].ListArg.Clear();
                    }
                    if (!WorkTable_Nav(drs[i]["Objname"].ToString(), null, false, null, false, out strfilter))
                    {
                        if (!string.IsNullOrEmpty(strfilter))
                        {
                            IOctrl.MsgShow(strfilter, "提示", 2);
                        }
                        return;
                    }
                }
            }
            else
            {
                drs = m_Work.WorkPanels.Select(string.Format("WorkTable='{0}' and Target='{1}' ", worktable, "frame"));

                for (int i = 0; i < drs.Length; i++)
                {
                    if (m_Work.WorkTables.Contains(drs[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[drs[i]["NextWorkTable"].ToString()].ListArg.Clear();
                    }
                    if (!WorkTable_Nav(drs[i]["Objname"].ToString(), null, false, null, false, out strfilter))
                    {
                        if (!string.IsNullOrEmpty(strfilter))
                        {
                            IOctrl.MsgShow(strfilter, "提示", 2);
                        }
                        return;
                    }
                }

            }
            refreshWTS(null, null, false);
            return;
        }

        private void binding_CtrlCode(System.Windows.Forms.Control appCtrl, DataTable dtcode)
        {
            // Invoke runs setCode synchronously on the form's UI thread, so callers on other
            // threads can bind codes to controls.
            ctrlCode cCode = new ctrlCode(setCode);
            this.Invoke(cCode, new object[] { appCtrl, dtcode });
        }

        /// <summary>
        /// Only controls implementing IDataCode receive the table; any other control is left
        /// unchanged.
        /// </summary>
        private static void setCode(System.Windows.Forms.Control appCtrl, DataTable dtcode)
        {
            IDataCode iCode = appCtrl as IDataCode;
            if (iCode != null)
            {
                iCode.DataCode = dtcode;
            }
        }
        /// <summary>
        /// For each row of TaskRecord.DataValue2 with a non-empty WFPFUN_R value, finds the control
        /// named "ctrl" + WTName + that value. The control's WTableCtrl query is run with the
        /// table's parameter list and the current user. The second result table is then bound to
        /// the control through binding_CtrlCode.
        /// </summary>
        private void CtrlColumnHandle2(wfp.classlibrary.WFPWorkTable MyWorkTable, string WTName, string flowName)
        {
            if (MyWorkTable.TaskRecord == null || MyWorkTable.TaskRecord.DataValue2 == null)
                return;
            DataTable tmptb = MyWorkTable.TaskRecord.DataValue2;

            if (tmptb.Columns.Contains("WFPFUN_R") && tmptb.Rows.Count > 0)
            {
                string modelname;
                for (int i = 0; i < tmptb.Rows.Count; i++)
                {
                    modelname = tmptb.Rows[i]["WFPFUN_R"].ToString();
                    if (!string.IsNullOrEmpty(modelname))
                    {
                        Control[] appctrl = this.Controls.Find("ctrl" + WTName + modelname, true);
                        if (appctrl.Length > 0)
                        {
                            wfp.classlibrary.IWFPCtrlApp iCA = appctrl[0] as wfp.classlibrary.IWFPCtrlApp;
                            // A found control that does not implement IWFPCtrlApp ends the whole
                            // method, so later rows are not processed.
                            if (iCA == null)
                                return;

                            ParaList myPar = MyWorkTable.ListPar;
                            DataSet DS = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.SqlKind, WorkType.CtrlApp, flowName, iCA.appCtrl.WTableCtrl, 0, myPar, UserName, out string errmsg);
                            if (DS != null && DS.Tables.Count > 1)
                            {
                                binding_CtrlCode(appctrl[0], DS.Tables[1]);
                            }
                        }
                    }
                }
            }



        }
    }
}
