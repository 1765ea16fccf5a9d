/*
 * Fills an Excel workbook template with the contents of a DataSet through Excel COM automation and
 * saves the result as a new file, alongside a small flag-file helper. The constructor does all the
 * work: it writes the template bytes to a temporary .xls, opens Excel on it, trims master tables
 * to their selected rows, copies the first sheet once per master row, and replaces "#WT_"
 * placeholder cells on each copy with single values or repeated detail rows. getWorkFieldSet,
 * getTableValue and getDataRowValue supply per-column settings so that columns marked hidden come
 * out blank, and SetCellPic turns picture-path cells into inserted pictures. When there is more
 * than one copy, the filled sheets are stacked onto one combined sheet before the workbook is
 * saved to FilePath/FileName. GetIsRunExcel and SetIsRunExcel read and write a one-value flag file
 * in a given folder and are not called by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data;
using WFPPublic;
using wfp.Server;

namespace wfp
{
    /// <summary>
    /// WFP ========= Microsoft Excel 支撑
    /// </summary>
    public class WFPExcel
    {
        #region 状态文件相关的功能

        /// <summary>
        /// Returns 1 only when the flag file in path exists and its first line is exactly "1". A
        /// missing file, an empty file (ReadLine gives null), any other text such as "0", or any
        /// I/O error all give 0, because the catch swallows the exception and falls through to the
        /// final return.
        /// </summary>
        public static int GetIsRunExcel(string path)
        {
            try
            {
                string iszonefile = getisexcelfile(path);
                if (System.IO.File.Exists(iszonefile))
                {
                    System.IO.StreamReader sw = new System.IO.StreamReader( getisexcelfile(path));
                    string shu = "";
                    shu = sw.ReadLine();
                    sw.Close();
                    if (shu == "1")
                        return 1;
                }
            }
            catch 
            {
	        }
            return 0;
        }
        /// <summary>
        /// Both the reader and the writer locate the flag through this helper, so the file name
        /// runexcellock.wfs is fixed in one place and sits directly inside the given folder.
        /// </summary>
        private static string getisexcelfile(string path)
        {
            return System.IO.Path.Combine(path, "runexcellock.wfs");
        }
        /// <summary>
        /// FileMode.Create creates or truncates the file, then the integer is written as decimal
        /// text with no newline, e.g. isRun 1 gives the single character "1", which is exactly what
        /// GetIsRunExcel compares against. Errors such as a missing folder are swallowed, so the
        /// caller gets no signal that the flag was not written.
        /// </summary>
        public static void SetIsRunExcel(string path, int isRun)
        {
            try
            {
                System.IO.FileStream folder = new System.IO.FileStream(getisexcelfile(path), System.IO.FileMode.Create);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(folder);
                sw.Write(isRun);
                sw.Flush();
                sw.Close();
                folder.Close();
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// ModeStream holds the template workbook bytes, the output goes to FilePath\FileName, and
        /// TSWorkAppText, when not null, shows progress text. The whole fill runs inside the
        /// constructor, so it blocks until Excel has saved and quit; exceptions raised before the
        /// fill steps, such as writing the temporary file, reach the caller.
        /// </summary>
        public WFPExcel(byte[] ModeStream, string FilePath, string FileName, DataSet DS,string wfpuser,System.Windows.Forms.ToolStripLabel TSWorkAppText)
        {
            // Set when the template's A1 holds the "^|^" marker; on the combined sheet it adds a
            // horizontal page break between the blocks taken from each filled sheet.
            bool iscopysheet = false;   //是否强制分页
            // iCount is set to 1 here and not changed in this method, so the row-insertion step
            // further down runs for every list placeholder.
            int iCount = 1;
            string mypath = System.IO.Path.Combine(FilePath, FileName);//目标存储文件
            // With no tables to fill, the template bytes are copied unchanged to the target file
            // and Excel is never started.
            if (DS == null || DS.Tables == null || DS.Tables.Count == 0)
            {
                System.IO.FileStream _fs = new System.IO.FileStream(mypath, System.IO.FileMode.Create);
                _fs.Write(ModeStream, 0, ModeStream.Length);
                _fs.Close();
                _fs.Dispose();
                return;
            }
            try
            {
                //写临时文件
                Random rnd=new Random();
                // The temporary name combines the current time to the second and a random number
                // from 0 to 999 padded to three digits, e.g. a value of 7 gives "007" before
                // "temp.xls", so two exports in the same second rarely share a name. The file is
                // written into FilePath next to the target.
                string tempFileName = string.Format("f{0:yyMMddHHmmss}{1:000}temp.xls",DateTime.Now,rnd.Next(1000));
                string tempPath =System.IO.Path.Combine(FilePath, tempFileName);//临时文件
                System.IO.FileStream fs = new System.IO.FileStream(tempPath, System.IO.FileMode.OpenOrCreate);
                fs.Write(ModeStream, 0, ModeStream.Length);
                fs.Close();
                fs.Dispose();

                if (!System.IO.File.Exists(tempPath))
                {
                    throw new Exception(string.Format("文件不存在{0}", tempPath));
                }


                // mytable0 ends up holding the table name of the last single-value placeholder
                // seen in the first scan; later it is treated as the master table that list
                // placeholders are filtered against.
                string mytable0 = "";
                string mytable1 = "";
                string mySheetname = "";        //数据集标识符
                string mycolumn = "";
                int cou = 0;
                // flag is the number of sheets to fill: the largest row count among master tables
                // after trimming, never less than 1, so an empty master table still yields one
                // sheet.
                int flag = 1;
                // Caches column settings by table name, so getWorkFieldSet is queried at most once
                // per table during the whole export.
                DataSet myws = new DataSet("workfieldset");

                Excel.Application app = new Excel.ApplicationClass();
                Excel.Workbook book;
                Excel.Worksheet sheet;
                Excel.Range rang = null;

                try
                {
                    // Suppresses Excel prompts such as overwrite confirmations, which would
                    // otherwise block the automated SaveAs calls.
                    app.DisplayAlerts = false;
                    if (app == null)
                    {
                        app.Quit();
                        Marshal.ReleaseComObject(app);
                        throw (new Exception("Excel无法启动"));
                    }
                    Excel.Workbooks mywb = app.Workbooks;
                    try
                    {
                        // Workbooks.Add with a file path creates a new workbook based on the
                        // temporary file, and only that workbook's first worksheet is used as the
                        // page to copy and fill.
                        book = mywb.Add(tempPath);
                        sheet = (Excel.Worksheet)book.Worksheets[1];

                        try
                        {
                            try
                            {
                                Excel.Range HXH = null;

                                //设置分页符
                                Excel.Range firstCell = sheet.get_Range("A1", Type.Missing);
                                // Either the displayed or the raw value of A1 may carry the
                                // marker; both are cleared so the marker does not appear in the
                                // output.
                                if ((firstCell.Value != null && firstCell.Value.ToString() == "^|^")
                                    || (firstCell.Value2 != null && firstCell.Value2.ToString() == "^|^"))
                                {
                                    iscopysheet = true;
                                    firstCell.Value2 = "";
                                    firstCell.Value = "";
                                }

                                if (TSWorkAppText != null)
                                    TSWorkAppText.Text ="填充报表数据...";

                                // The first scan covers only the fixed block A1:AZ100 of the first
                                // sheet, so placeholders outside it take no part in trimming
                                // master tables or in computing flag.
                                rang = sheet.get_Range("A1", "AZ100");
                                // Excel's Find wraps around to the start after the last match, so
                                // the loop keeps the first hit in HXH and stops when FindNext
                                // comes back to that same row and column.
                                Excel.Range myfindCol = rang.Find("#WT_", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSearchDirection.xlNext, Type.Missing, Type.Missing);
                                // islok has one slot per table index and marks tables already
                                // trimmed, so a table referenced by several placeholders is
                                // filtered only once.
                                string[] islok = new string[DS.Tables.Count];
                                while (myfindCol != null)
                                {
                                    if (HXH == null)
                                        HXH = myfindCol;
                                    else if (myfindCol.Row == HXH.Row && myfindCol.Column == HXH.Column)
                                        break;

                                    // A single-value placeholder has the form #TABLE#.#COLUMN#;
                                    // Substring(1, cou - 1) drops the leading '#', e.g.
                                    // "#WT_A#.#NAME#" gives cou 5 and table "WT_A". Cells without
                                    // "#.#" give cou -1 and are skipped in this scan.
                                    mytable1 = myfindCol.Value2.ToString();
                                    cou = mytable1.IndexOf("#.#");
                                    if (cou > 0)
                                    {
                                        mytable0 = mytable1.Substring(1, cou - 1);
                                        if (DS.Tables.IndexOf(mytable0) != -1 && islok[DS.Tables.IndexOf(mytable0)] == null)
                                        {
                                            islok[DS.Tables.IndexOf(mytable0)] = "1";
                                            // Deletes every row that is neither selected nor
                                            // current: a row stays when WFP_SEL is '1' or 'true',
                                            // or when WFP_NOW is '1' and WFP_SEL is not 'false'.
                                            // The rows are removed from the caller's DataSet
                                            // itself, so the caller sees the trimmed tables
                                            // afterwards.
                                            DataRow[] deldr = DS.Tables[mytable0].Select(" (WFP_SEL is null or CONVERT(WFP_SEL ,'System.String')<>'1' and CONVERT(WFP_SEL ,'System.String')<>'true') and (WFP_NOW<>'1' or WFP_NOW is null or CONVERT(WFP_SEL ,'System.String')='false')");
                                            for (int kk1 = 0; kk1 < deldr.Length; kk1 += 1)
                                                DS.Tables[mytable0].Rows.Remove(deldr[kk1]);
                                            // Keeps the running maximum, e.g. master tables with 3
                                            // and 5 remaining rows give flag 5.
                                            flag = DS.Tables[mytable0].Rows.Count > flag ? DS.Tables[mytable0].Rows.Count : flag;
                                        }
                                    }
                                    myfindCol = rang.FindNext(myfindCol);
                                }
                                // Each pass copies the first sheet after sheet i, so with flag 3
                                // the book gets the original plus three copies: sheets 1 to 3 are
                                // filled below and sheet 4 stays an unfilled template that later
                                // becomes the combined sheet. With flag 1 nothing is copied.
                                for (int i = 1; i <= flag; i++)
                                {
                                    if (flag > 1)
                                    {
                                        sheet.Copy(Type.Missing, app.ActiveWorkbook.Sheets[i]);
                                    }
                                }
                                rang = null;
                                myfindCol = null;
                                string allfindcolstring = "";
                                string mywhere = "";

                                //对sheet匹配参数修改sheet名，改成制定数据集的用化
                                sheet = (Excel.Worksheet)book.Worksheets[1];
                                string mysheetname = "";
                                string metbname = "";
                                // When the first sheet's name is itself a placeholder such as
                                // "#WT_A#.#NAME#", each filled sheet is renamed from that table
                                // and column; metbname drops the trailing '#' the same way as cell
                                // placeholders do.
                                if (sheet.Name.IndexOf("#WT_") == 0 && sheet.Name.IndexOf("#.#") >= 0)
                                {
                                    mysheetname = mySheetname = sheet.Name.Substring(1, sheet.Name.IndexOf("#.#") - 1);
                                    metbname = sheet.Name.Substring(sheet.Name.IndexOf("#.#") + 3, sheet.Name.Length - sheet.Name.IndexOf("#.#") - 4);
                                }

                                // Sheet i is filled from master row i - 1; once i passes a table's
                                // row count, that table's last row is used instead, so shorter
                                // tables repeat their final row on the remaining sheets.
                                for (int i = 1; i < (flag + 1); i++)
                                {
                                    mywhere = "";
                                    sheet = (Excel.Worksheet)book.Worksheets[i];
                                    if (mysheetname != "")
                                    {
                                        // Sheet names get the row's value plus "(i,flag)", e.g.
                                        // value "North" on sheet 2 of 3 gives "North(2,3)", and
                                        // the suffix keeps names distinct when values repeat.
                                        if (DS.Tables.IndexOf(mysheetname) != -1 && i > DS.Tables[mysheetname].Rows.Count && DS.Tables[mysheetname].Rows.Count > 0 && DS.Tables[mysheetname].Columns.Contains(metbname))
                                            sheet.Name = DS.Tables[mysheetname].Rows[DS.Tables[mysheetname].Rows.Count - 1][metbname].ToString() + "(" + i.ToString() + "," + flag.ToString() + ")";
                                        else if (DS.Tables.IndexOf(mysheetname) != -1 && DS.Tables[mysheetname].Rows.Count > 0 && DS.Tables[mysheetname].Columns.Contains(metbname))
                                            sheet.Name = DS.Tables[mysheetname].Rows[i - 1][metbname].ToString() + "(" + i.ToString() + "," + flag.ToString() + ")";
                                    }
                                    // This scan uses the sheet's UsedRange rather than A1:AZ100,
                                    // so placeholders anywhere in the used area of the copy are
                                    // found.
                                    rang = sheet.UsedRange;
                                    myfindCol = rang.Find("#WT_", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSearchDirection.xlNext, Type.Missing, Type.Missing);
                                    HXH = null;
                                    // erroInt counts matches on this sheet; the loop stops once it
                                    // exceeds 25, so at most 26 matches per sheet are processed
                                    // even if the wrap-around check never triggers.
                                    int erroInt = 0;
                                    string lastString = "";
                                    string myString = "";
                                    while (myfindCol != null)
                                    {
                                        erroInt++;
                                        if (HXH == null)
                                            HXH = myfindCol;
                                        else if (myfindCol.Row == HXH.Row && myfindCol.Column == HXH.Column)
                                            break;

                                        allfindcolstring = "";
                                        mytable1 = myfindCol.Value2.ToString();
                                        cou = mytable1.IndexOf("#.#");
                                        if (cou >= 0)
                                        {
                                            // mySheetname is reused here as the table name of the
                                            // current placeholder, overwriting the value taken
                                            // from the sheet name; mysheetname keeps the
                                            // sheet-naming table.
                                            mySheetname = mytable1.Substring(1, cou - 1);
                                            // Takes the text after "#.#" minus its final '#', e.g.
                                            // "#WT_A#.#NAME#" (length 13, cou 5) gives
                                            // Substring(8, 4) = "NAME".
                                            mycolumn = mytable1.Substring(cou + 3, mytable1.Length - cou - 4);

                                            if (DS.Tables.IndexOf(mySheetname) != -1 && DS.Tables[mySheetname].Columns.IndexOf(mycolumn) != -1)
                                            {
                                                // The cell is about to be overwritten, so if it was
                                                // the wrap-around anchor the anchor is cleared and
                                                // the next match becomes the new anchor; otherwise
                                                // the loop could never recognise that it had come
                                                // round to a cell whose text has changed.
                                                if (HXH == myfindCol)
                                                    HXH = null;
                                                // Settings are fetched the first time a table is
                                                // seen and stored in myws under the table's name.
                                                if (!myws.Tables.Contains(mySheetname))
                                                {
                                                    DataTable mydttp = getWorkFieldSet(mySheetname, wfpuser);
                                                    mydttp.TableName = mySheetname;
                                                    myws.Tables.Add(mydttp.Copy());
                                                }

                                                // The row is chosen as for the sheet name: row i -
                                                // 1, or the last row once i exceeds the count; with
                                                // zero rows the placeholder text is left in the
                                                // cell.
                                                if (i > DS.Tables[mySheetname].Rows.Count && DS.Tables[mySheetname].Rows.Count > 0)
                                                {
                                                    myfindCol.Value2 = getTableValue(DS.Tables[mySheetname], myws.Tables[mySheetname], mycolumn, (DS.Tables[mySheetname].Rows.Count - 1));
                                                }
                                                else if (DS.Tables[mySheetname].Rows.Count > 0)
                                                {
                                                    try
                                                    {
                                                        myfindCol.Value2 = getTableValue(DS.Tables[mySheetname], myws.Tables[mySheetname], mycolumn, (i - 1));
                                                    }
                                                    catch (Exception err)
                                                    {
                                                        // A failure for one cell is reported in a message
                                                        // box showing the row index, the column and the
                                                        // error text, and filling continues with the next
                                                        // placeholder.
                                                        WFPPublic.IOctrl.MsgShow(string.Format("填充数据失败!\r\n{0}\r\n{2}\r\n{1}", (i - 1), err.Message, mycolumn));
                                                    }
                                                }


                                                // For these column names the value just written is
                                                // treated as a picture path, and SetCellPic inserts
                                                // the image over the cell.
                                                if (mycolumn == "图片" || mycolumn == "照片" || mycolumn == "IMG" || mycolumn == "PIC")
                                                {
                                                    SetCellPic(sheet, myfindCol);
                                                }
                                            }
                                        }
                                        else if (lastString != mytable1)    /*当遇到重复列直接跳过*/
                                        {
                                            // lastString is updated before the cell is cleared, so
                                            // an identical list placeholder found straight after
                                            // this one is skipped by the check above.
                                            lastString = myfindCol.Value2.ToString();
                                            if (myfindCol.Value2 != null)
                                                myfindCol.Value2 = "";

                                            // A placeholder without "#.#" names a whole detail
                                            // table whose rows are written starting at this cell;
                                            // stripping the first and last character turns
                                            // "#WT_LINES#" into "WT_LINES".
                                            allfindcolstring = mytable1.Substring(1, mytable1.Length - 2);
                                            if (DS.Tables.IndexOf(allfindcolstring) != -1)
                                            {
                                                // WFP_SEL and WFP_NOW are dropped so they are not
                                                // written as data columns; because the DataSet
                                                // itself is changed, later sheets find them already
                                                // gone.
                                                if (DS.Tables[allfindcolstring].Columns.Contains("WFP_SEL"))
                                                    DS.Tables[allfindcolstring].Columns.Remove("WFP_SEL");
                                                if (DS.Tables[allfindcolstring].Columns.Contains("WFP_NOW"))
                                                    DS.Tables[allfindcolstring].Columns.Remove("WFP_NOW");
                                                // Detail rows are filtered against master table
                                                // mytable0 at the row used for this sheet,
                                                // Math.Min(i, Rows.Count) - 1; with no master name
                                                // every detail row is written.
                                                if (mytable0 != "")
                                                {
                                                    //如果主表键值存在，根据主表检索条件
                                                    if (DS.Tables.IndexOf(mytable0) != -1 && DS.Tables[mytable0].PrimaryKey.Length > 0)
                                                    {
                                                        // Each primary-key column of the master that also
                                                        // exists in the detail table, except objid and
                                                        // parentid in any letter case, adds an equality
                                                        // clause; Boolean keys compare as '1' or '0', e.g.
                                                        // key ID = 7 in the master row adds " and ID='7'".
                                                        foreach (DataColumn dcol in DS.Tables[mytable0].PrimaryKey)
                                                        {
                                                            if (DS.Tables[allfindcolstring].Columns.IndexOf(dcol.ColumnName) != -1
                                                                && dcol.ColumnName.ToLower() != "objid" && dcol.ColumnName.ToLower() != "parentid" && DS.Tables[mytable0].Rows.Count > 0)
                                                            {
                                                                if (dcol.DataType.ToString() == "System.Boolean")
                                                                    mywhere = mywhere + " and " + dcol.ColumnName + "='" + ((DS.Tables[mytable0].Rows[Math.Min(i, DS.Tables[mytable0].Rows.Count) - 1][dcol.ColumnName].ToString() == "True") ? "1" : "0") + "'";
                                                                else
                                                                    mywhere = mywhere + " and " + dcol.ColumnName + "='" + DS.Tables[mytable0].Rows[Math.Min(i, DS.Tables[mytable0].Rows.Count) - 1][dcol.ColumnName].ToString().Replace("'", "''") + "'";
                                                            }
                                                        }
                                                    }
                                                    //主键不存在，按列关联
                                                    else if (DS.Tables.IndexOf(mytable0) != -1 && DS.Tables[mytable0].Rows.Count > 0)
                                                    {
                                                        // Without a primary key, every column name shared by
                                                        // master and detail table adds a clause, e.g. shared
                                                        // ORDERNO and DEPT give " and ORDERNO = 'A1' and
                                                        // DEPT = 'X'". Single quotes in values are doubled
                                                        // so the DataTable filter expression stays valid.
                                                        for (int j = 0; j < DS.Tables[mytable0].Columns.Count; j++)
                                                        {
                                                            for (int y = 0; y < DS.Tables[allfindcolstring].Columns.Count; y++)
                                                            {
                                                                if (DS.Tables[mytable0].Columns[j].ColumnName == DS.Tables[allfindcolstring].Columns[y].ColumnName)
                                                                    mywhere = mywhere + " and " + DS.Tables[mytable0].Columns[j].ColumnName + " = '" + DS.Tables[mytable0].Rows[Math.Min(i, DS.Tables[mytable0].Rows.Count) - 1][j].ToString().Replace("'", "''") + "'";
                                                            }
                                                        }
                                                    }
                                                }

                                                if (!myws.Tables.Contains(allfindcolstring))
                                                {
                                                    DataTable mydttp = getWorkFieldSet(allfindcolstring, wfpuser);
                                                    mydttp.TableName = allfindcolstring;
                                                    myws.Tables.Add(mydttp.Copy());
                                                }

                                                //查数据范围
                                                DataRow[] finddr;
                                                // Substring(5) removes the leading " and " (five
                                                // characters) from the joined clauses; with no
                                                // clauses "1=1" selects every row.
                                                if (mywhere != "")
                                                    finddr = DS.Tables[allfindcolstring].Select(mywhere.Substring(5, mywhere.Length - 5));
                                                else
                                                    finddr = DS.Tables[allfindcolstring].Select("1=1");

                                                // Hidden columns are blanked in the selected rows
                                                // before anything is written to the sheet.
                                                finddr = getDataRowValue(DS.Tables[allfindcolstring], myws.Tables[allfindcolstring], finddr);
                                                #region 插入复制行
                                                if (iCount == 1)
                                                {
                                                    // The template row is copied and inserted below
                                                    // itself once per extra row, so n detail rows get n
                                                    // rows with the template's formatting, e.g. 3 rows
                                                    // cause 2 insertions at offsets 1 and 2; with 0 or 1
                                                    // row nothing is inserted.
                                                    for (int kk1 = 1; kk1 < finddr.Length; kk1 += 1)
                                                    {
                                                        myfindCol.EntireRow.Copy(Type.Missing);
                                                        myfindCol.get_Offset(kk1, 0).EntireRow.Insert(Type.Missing);
                                                    }
                                                }
                                                #endregion

                                                int HangShu = finddr.Length;  //插入行数
                                                // ozInt is the detail table's column count; data is
                                                // written left to right in the table's column order.
                                                int ozInt = DS.Tables[allfindcolstring].Columns.Count;  //转置列数
                                                string Zhuanzhicol = ",";
                                                int getturn = 0;    //单元格跳格数量
                                                int mergeCol = 0;   //合并单元格数量
                                                try
                                                {
                                                    // Walks cells to the right of the placeholder until
                                                    // ozInt data columns are matched. A cell whose merge
                                                    // area starts at the same column as its left
                                                    // neighbour's belongs to the same merged cell, so
                                                    // its offset goes into Zhuanzhicol and mergeCol and
                                                    // kk1 is stepped back so it consumes no data column.
                                                    // E.g. with A:B merged, C single and 2 columns,
                                                    // offset 1 is recorded: Zhuanzhicol ",1,", mergeCol
                                                    // 1.
                                                    for (int kk1 = 0; kk1 < ozInt; kk1 += 1)
                                                    {
                                                        if (getturn != 0 && myfindCol.get_Offset(0, getturn).MergeArea.Column == myfindCol.get_Offset(0, getturn - 1).MergeArea.Column)    //判断下一单元格是否和上一格在同一合并单元格区域中
                                                        {
                                                            Zhuanzhicol = Zhuanzhicol + getturn + ",";
                                                            mergeCol++;
                                                            kk1 -= 1;
                                                        }
                                                        getturn += 1;
                                                    }
                                                }
                                                catch
                                                {
                                                    // Any COM error while probing merge areas aborts the
                                                    // fill, with the offset and merge count reached put
                                                    // in the message.
                                                    throw new Exception("异常中断(" + getturn + "." + mergeCol + ")");
                                                }
                                                if (HangShu > 0 && ozInt > 0)
                                                {
                                                    // The target block is HangShu rows by ozInt +
                                                    // mergeCol columns anchored at the placeholder cell,
                                                    // filled from one array in a single COM call instead
                                                    // of one call per cell.
                                                    Excel.Range MyRANG = sheet.get_Range(myfindCol.get_Offset(0, 0), myfindCol.get_Offset(HangShu - 1, ozInt + mergeCol - 1));

                                                    object[,] myvalArray = new object[HangShu, ozInt + mergeCol];
                                                    for (int kk1 = 0; kk1 < HangShu; kk1 += 1)
                                                    {
                                                        getturn = 0;
                                                        for (int res = 0; res < ozInt; res += 1)
                                                        {
                                                            // Offsets listed in Zhuanzhicol get "" and res is
                                                            // stepped back so the same data column goes into the
                                                            // next cell; in the example above each row becomes
                                                            // value 0, "", value 1. The commas around each
                                                            // number keep offset 1 from matching 11.
                                                            if (Zhuanzhicol.IndexOf("," + getturn + ",") >= 0)
                                                            {
                                                                myvalArray[kk1, getturn] = "";
                                                                res--;
                                                            }
                                                            else
                                                            {

                                                                myvalArray[kk1, getturn] = finddr[kk1][res].ToString();
                                                            }
                                                            getturn++;
                                                        }
                                                    }
                                                    MyRANG.Value = myvalArray;
                                                }
                                            }
                                        }
                                        if (myfindCol.Value2 != null)
                                            myString = myString + "|" + myfindCol.Value2.ToString();
                                        else
                                            myString += "|空";
                                        myfindCol = rang.FindNext(myfindCol);
                                        if (myfindCol != null && myfindCol.Value2 != null)
                                            myString = myString + "-" + myfindCol.Value2.ToString();
                                        else
                                            myString +="-00";
                                        if (erroInt > 25)
                                            break;
                                    }

                                    // Progress text shows the sheet just filled and the total,
                                    // e.g. sheet 2 of 5.
                                    if (TSWorkAppText != null)
                                        TSWorkAppText.Text = string.Format("填充报表数据第{0}项共{1}项",i,flag);
                                }
                                if (TSWorkAppText != null)
                                    TSWorkAppText.Text = "整理报表数据....";

                                Excel._Worksheet lianhesheet = null;

                                #region 添加联合页
                                //添加联合页
                                if (flag > 1)
                                {
                                    ArrayList arrH = new ArrayList();
                                    // The extra copy made earlier at position flag + 1 becomes the
                                    // combined sheet; it still holds the template's content until
                                    // blocks are pasted over it.
                                    lianhesheet = (Excel.Worksheet)book.Worksheets[flag + 1];
                                    lianhesheet.Name = "联合页";
                                    int rowsStart = 0, rowsEnd = 0;
                                    for (int y = 1; y < flag + 1; y++)
                                    {
                                        sheet = (Excel.Worksheet)book.Worksheets[y];
                                        // hang and lie are the used row and column counts of the
                                        // filled sheet; the copied block runs from A1 to offset
                                        // (hang, lie), one row and one column beyond them.
                                        int hang = sheet.UsedRange.Rows.Count;
                                        int lie = sheet.UsedRange.Columns.Count;  
                                        // arrH holds the heights of rows 1 to hang - 1 and is
                                        // rebuilt only when a sheet's row count differs from the
                                        // previous one; Paste does not carry row heights, so they
                                        // are set by hand below.
                                        if (arrH.Count != hang - 1)
                                        {
                                            arrH.Clear();
                                            for (int ky = 1; ky < hang; ky++)
                                            {
                                                double gao = (double)((Excel.Range)sheet.Rows[ky + ":" + ky, Type.Missing]).Height;
                                                arrH.Add(gao);
                                            }
                                        }

                                        // Blocks are stacked: sheets of 20 and 18 used rows are
                                        // pasted at offset 0 and offset 20, and rowsStart then
                                        // moves on to 38.
                                        rowsEnd = rowsStart + hang;
                                        Excel.Range check = sheet.get_Range("A1", "A1");
                                        Excel.Range CopyArea = sheet.get_Range(check.get_Offset(0, 0), check.get_Offset(hang, lie));
                                        CopyArea.Copy(Type.Missing);
                                        Excel.Range check2 = lianhesheet.get_Range("A1", "A1");
                                        Excel.Range PasteArea = lianhesheet.get_Range(check2.get_Offset(rowsStart, 0), check2.get_Offset(rowsEnd, lie));
                                        lianhesheet.Paste(PasteArea, false);

                                        // Heights go to rows rowsStart + 1 through rowsStart +
                                        // hang - 1 of the combined sheet, matching the source rows
                                        // one to one.
                                        if (arrH.Count > 0 && hang>arrH.Count)
                                        {
                                            int hangleixing = arrH.Count;
                                            int nums = 0;
                                            for (int j = 0; j < hangleixing;j++ )
                                            {
                                                 nums=rowsStart + j;
                                                ((Excel.Range)lianhesheet.Rows[(nums + 1) + ":" + (nums + 1), Type.Missing]).RowHeight
                                               =double.Parse(arrH[j].ToString() );
                                            }
                                            
                                        }
                                        rowsStart = rowsEnd;

                                        // Between blocks, and not after the last one, a page break
                                        // is placed before the first row of the next block when
                                        // the template carried the marker.
                                        if (y < flag)
                                        {
                                            if (iscopysheet)
                                            {
                                                lianhesheet.HPageBreaks.Add(lianhesheet.Cells[(rowsStart + 1), 1]);
                                            }
                                        }
                                    }
                                }
                                #endregion

                                // The existing target is deleted first so SaveAs writes a fresh
                                // file; File.Delete does not throw when the file is absent.
                                System.IO.File.Delete(mypath);
                                book.SaveAs(mypath, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                                book.Close(Type.Missing, Type.Missing, Type.Missing);
                                mywb.Close();
                                app.Quit();

                                //释放资源
                                int gen = System.GC.GetGeneration(app);
                                // Each COM reference still held is released explicitly, since
                                // Excel keeps running while the runtime still holds references to
                                // its objects.
                                if (myfindCol != null)
                                    Marshal.ReleaseComObject(myfindCol);
                                if (rang != null)
                                    Marshal.ReleaseComObject(rang);
                                if (HXH != null)
                                    Marshal.ReleaseComObject(HXH);
                                if (sheet != null)
                                    Marshal.ReleaseComObject(sheet);

                                if (book != null)
                                    Marshal.ReleaseComObject(book);
                                if (mywb != null)
                                    Marshal.ReleaseComObject(mywb);
                                Marshal.ReleaseComObject(app);
                                System.GC.Collect(gen);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        finally
                        {
                            try
                            {
                                // This finally also runs when a step above failed, whose exception
                                // the empty catch has already absorbed, so a partly filled
                                // workbook is still saved to mypath; after the normal path has
                                // closed the book these calls fail and the empty catch absorbs
                                // that too.
                                book.SaveAs(mypath, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                book.Close(Type.Missing, Type.Missing, Type.Missing);
                                mywb.Close();
                                app.Quit();
                                if (sheet != null)
                                    Marshal.ReleaseComObject(sheet);
                                if (book != null)
                                    Marshal.ReleaseComObject(book);
                                if (mywb != null)
                                    Marshal.ReleaseComObject(mywb);
                                Marshal.ReleaseComObject(app);
                                System.GC.Collect();
                            }
                            catch
                            { }
                        }
                    }
                    catch (Exception ex)
                    { throw ex; }
                    finally
                    {
                        // 关闭Excel应用
                        try
                        {
                            // Closing and quitting are repeated at each nesting level, each inside
                            // its own try, so Excel is shut down whichever step failed.
                            if (mywb != null)
                                mywb.Close();

                            if (app != null)
                                app.Quit();

                            if (mywb != null)
                                Marshal.ReleaseComObject(mywb);

                            Marshal.ReleaseComObject(app);
                            GC.Collect();
                        }
                        catch
                        { }
                    }

                }
                catch (Exception ex)
                { throw ex; }
                finally
                {
                    //强制关闭
                    try
                    {
                        if (app != null)
                        {
                            app.Quit();
                            Marshal.ReleaseComObject(app);
                        }
                    }
                    catch
                    { }
                }

            }
            catch (Exception ex)
            { throw ex; }

        }
        /// <summary>
        /// The cell's text is taken as the image file path passed to Pictures.Insert; the picture
        /// is placed at the cell's top-left corner and not resized here, and the cell text is then
        /// cleared. If the insert fails the text becomes "ERR URL:" followed by the path, so the
        /// failing cell shows in the output; an empty cell is left alone.
        /// </summary>
        private void SetCellPic(Excel.Worksheet MySheet, Excel.Range MyRang)
        {

            if (MyRang.Value2.ToString() == "")
                return;
            string _FileName = MyRang.Value2.ToString();

            Excel.Pictures pics = (Excel.Pictures)MySheet.Pictures(Type.Missing);
            try
            {
                Excel.Picture pic = pics.Insert(_FileName, Type.Missing);

                pic.Left = (double)MyRang.Left;
                pic.Top = (double)MyRang.Top;

                MyRang.Value = MyRang.Value2;
                MyRang.Value2 = "";
            }
            catch
            {
                MyRang.Value2 = "ERR URL:" + MyRang.Value2;
            }
        }


        /// <summary>
        /// Column settings come from the second table of the query result. When that table is not
        /// there, an empty settings table is returned.
        /// </summary>
        private DataTable getWorkFieldSet(string tabname, string wfpuser)
        {
            string errstr;
            BytesQuery.ParaList pp = new BytesQuery.ParaList();
            pp.AddParameter("WorkTableName", tabname);
            pp.AddParameter("WFPUSER", wfpuser);
            // The query named WT_SYS_WorkFieldSet runs with the table name and user as parameters;
            // only the presence of a second table in the result is checked.
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.getmodedataset, "WT_SYS_WorkFieldSet", 0, pp, "", out errstr);
            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }
            DataTable emptyset = new DataTable();
            // The fallback has the objname and hidden columns that getTableValue and
            // getDataRowValue select on, so with it no column counts as hidden.
            emptyset.Columns.Add("objname", typeof(string));
            emptyset.Columns.Add("hidden", typeof(int));
            return emptyset;
        }

        /// <summary>
        /// 获取列值，判断该列是否是隐藏列，如果是，返回""
        /// </summary>
        /// <param name="mydtdata">提供数据的数据集</param>
        /// <param name="mydtfield">列信息数据集</param>
        /// <param name="colname">列名</param>
        /// <param name="rowindex">数据集所在行</param>
        /// <returns></returns>
        private string getTableValue(DataTable mydtdata, DataTable mydtfield, string colname, int rowindex)
        {
            // Quotes in the column name are doubled for the filter, e.g. O'Name becomes
            // objname='O''Name'; only the first matching settings row counts, and the column is
            // hidden when DataCtrl.StrToInt turns its hidden value into 1.
            DataRow[] colinfo = mydtfield.Select("objname='" + colname.Replace("'", "''") + "'");
            if (colinfo.Length > 0)
            {
                int ishidden = DataCtrl.StrToInt(colinfo[0]["hidden"]);
                if (ishidden == 1)
                    return "";
            }
            // rowindex must be a valid row index; callers pass i - 1 or the last row's index.
            return mydtdata.Rows[rowindex][colname].ToString();
        }
        /// <summary>
        /// 获取 查询出来的数据集，判断该列是否是隐藏列，如果是，设置优空字符串 /0
        /// </summary>
        /// <param name="mydtdata">提供数据的数据集</param>
        /// <param name="mydtfield">列信息数据集</param>
        /// <param name="finddr">提供数据的DataRow集合</param>
        /// <returns></returns>
        private DataRow[] getDataRowValue(DataTable mydtdata, DataTable mydtfield, DataRow[] finddr)
        {
            // Constraints are cleared before values are overwritten, so that writing the same
            // blank value into many rows is not rejected by a unique constraint.
            mydtdata.Constraints.Clear();
            // For every column of the data table, the settings row with the same objname decides
            // whether the column is hidden, as in getTableValue.
            for (int colname = 0; colname < mydtdata.Columns.Count; colname++)
            {
                DataRow[] colinfo = mydtfield.Select(string.Format("objname='{0}'", mydtdata.Columns[colname].ColumnName.Replace("'", "''")));
                if (colinfo.Length > 0)
                {
                    int ishidden = DataCtrl.StrToInt(colinfo[0]["hidden"]);
                    if (ishidden == 1)
                    {
                        try
                        {
                            for (int dr = 0; dr < finddr.Length; dr++)
                            {
                                // Hidden value-type columns get their type's default (0 for
                                // numbers) and all other columns get "".
                                // Only the rows in finddr are changed, not the whole table.
                                if (mydtdata.Columns[colname].DataType.IsValueType)
                                    finddr[dr][colname] = Activator.CreateInstance(mydtdata.Columns[colname].DataType);
                                else
                                    finddr[dr][colname] = "";
                            }
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                }
            }
            // The same array is returned; its rows have been changed in place in mydtdata.
            return finddr;
        }
    }
}
