/*
 * Fills an Excel 97-2003 (HSSF) template with DataSet rows through NPOI and writes the result as a
 * new workbook. NpoiPrint loads the template's Sheet1, and GetExcelCellInfo records each cell's
 * content and formatting in CellInfoD, together with row heights, hidden rows and columns, widths
 * and picture anchors. RemoveNeedntRows then trims the data to the chosen records. CreateExcel
 * builds a new workbook and calls CopySheet for each record. CopySheet repeats the detail row once
 * per child record, and SetCellValue fills each cell from the master row, a child row or the
 * template. Nearly all state lives in instance fields that NpoiPrint resets, so the steps must run
 * in its order, one print at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;
using System.Collections;
using NPOI.SS.UserModel;
using System.Data;
using System.Text;
using NPOI.POIFS.FileSystem;
using System.Text.RegularExpressions;
using NPOI.DDF;
using NPOI.SS.Util;
using WFPPublic;
using NPOI.HSSF;
using NPOI.HSSF.Record;

namespace wfp
{
    /// <summary>
    /// Keeps every scan result and output object in fields shared between methods, so an instance
    /// must not run two prints at once.
    /// </summary>
    public class NPOIPrint
    {
        public int SheetNum { get; set; }
        // 行属性 行高
        Dictionary<int, short> RowHeights = new Dictionary<int, short>();
        // 列属性  列宽 ,Key为列的索引，列的索引从0开始，Value为列宽
        Dictionary<int, int> ColWidths = new Dictionary<int, int>();

        /// <summary>
        /// Name of the first table met in a "#table#.#column#" marker; its cells read the record
        /// each sheet is made for. It stays empty when the template names no table that way.
        /// </summary>
        string MasterTableName = "";
        /// <summary>
        /// Detail table name. It is the first other table in a "#.#" marker, but any "#WT_" marker
        /// seen later in the scan overrides it.
        /// </summary>
        string ChildTableName = "";
        /// <summary>
        /// Text flag copied from the caller's worktableIsSaved entry. It decides whether selection
        /// flags are honoured and whether detail rows are matched to a master row by key columns.
        /// </summary>
        string isChildTableSaved = "False";
        // 隐藏列
        Dictionary<int, bool> HiddenCol = new Dictionary<int, bool>();
        // 隐藏行
        Dictionary<int, bool> HiddenRow = new Dictionary<int, bool>();
        bool IsGetMasterTable = false;
        // key为表名，第一个key值为KeyCol的Key，第二个key为列的索引，文本值为"字段*字段"，以＊分隔
        Dictionary<string, Dictionary<int, string>> KeyCol = new Dictionary<string, Dictionary<int, string>>();
        /// <summary>
        /// Number of template columns scanned: the largest LastCellNum of any row, or more if a
        /// picture anchor reaches further right.
        /// </summary>
        int colNum = 0;
        // 复制的行
        int RowCopy = -1;
        // 记录一行的数据
        Dictionary<string, CellInfo> CellInfoD = new Dictionary<string, CellInfo>();
        // 样式
        HSSFCellStyle style;
        HSSFFont font;
        /// <summary>
        /// Index of the first row that reached the widest LastCellNum. It stays 0 when no row is
        /// wider than the picture anchors.
        /// </summary>
        int MaxColRowIndex = 0;
        /// <summary>
        /// Rows added beyond the template for the current record's detail block: detail count minus
        /// one, 0 without a detail table, and -1 with an empty one. CreateRow and CopyRegion shift
        /// the rows below RowCopy by this amount.
        /// </summary>
        int sheetrowcount = 0;

        //图片存储
        List<EscherClientAnchorRecord> anchorList = new List<EscherClientAnchorRecord>();
        /// <summary>
        /// Picture data from the template workbook. CreateExcel adds it to the output workbook in
        /// this order, so the i-th entry gets the picture index i + 1 that CopyPicture uses.
        /// </summary>
        List<HSSFPictureData> PictureList = new List<HSSFPictureData>();
        /// <summary>
        /// Output styles keyed by template cell key, so all copies of one template cell share one
        /// style. The GUID part of each key is new on every call, so entries from an earlier call
        /// are never matched.
        /// </summary>
        Dictionary<string, HSSFCellStyle> StyleDic = new Dictionary<string, HSSFCellStyle>();
        /// <summary>
        /// Shared workbook reference. GetSheet sets it to the template, which GetPictureInfo and
        /// GetCi read. CreateExcel then replaces it with the output workbook, which GetStyle,
        /// CopyPicture and SetCellFormula write to.
        /// </summary>
        HSSFWorkbook wb;
        HSSFWorkbook wbs;
        // 多工作表打印
        string RealCellValue = "";
        /// <summary>
        /// Number of records to print: the rows left in the filtered table, or 1 when only a detail
        /// table is used. It stays 0 when a master table is named but has no WFP_SEL column, and
        /// then no per-record sheet is made.
        /// </summary>
        int sheetCount = 0;
        /// <summary>
        /// Column count of the detail table. CopySheet widens every row by this many cells so that
        /// detail values can extend to the right of the template, and it hides those extra columns.
        /// </summary>
        int colcount = 0;
        // DataSet
        DataSet ds_temp;
        /// <summary>
        /// Template column of the detail anchor cell. On the detail row, columns to its right reuse
        /// its CellInfo and take detail values by position.
        /// </summary>
        int sheetcolIndex = -1;
        /// <summary>
        /// Position of the template cell holding OrderNoValue. Detail cells in that column below it
        /// receive a running number.
        /// </summary>
        int OrderNoCol = -1;
        int OrderNoRow = -1;
        string OrderNoValue = "序号";
        /// <summary>
        /// Detail record count for the record being copied, set when CopySheet reaches RowCopy.
        /// SetCellFormula uses it to stretch ranges over the repeated rows.
        /// </summary>
        int detailCount = 0;

        // 判断是否是最后一个子sheet
        bool isLastSheet = false;
        // 特征码字符组
        string[] a_string;
        // 行开始索引
        int StartIndex = 0;
        // 分页符
        bool pageBreaks = false;
        HSSFCellStyle styleuse;
        /// <summary>
        /// Working objects for CopyPicture, assigned again for each picture.
        /// </summary>
        HSSFPatriarch patriarch;
        HSSFClientAnchor anchor;
        HSSFPicture picture;
        EscherClientAnchorRecord anchor_temp;
        //Excel输出
        HSSFCellStyle stylexx;
        /// <summary>
        /// stylexx and stylexx2, with font1 and font2, are built by createstyle and read by
        /// CreateExcelData.
        /// </summary>
        HSSFCellStyle stylexx2;
        HSSFFont font1;
        HSSFFont font2;
        /// <summary>
        /// Matches an A1-style reference: letters followed directly by digits, such as B12. An
        /// absolute reference like $B$12 does not match and is left as written.
        /// </summary>
        string regex = @"[A-Za-z]+[0-9]+";

        /// <summary>
        /// Returns the path of the written output. It returns the template path when the DataSet
        /// has no tables, and null when the template lacks Sheet1. The template bytes are written
        /// to filePath plus modeFileName only if that file is missing, so an existing file there is
        /// used as the template unchanged.
        /// </summary>
        internal string NpoiPrint(byte[] modeStream, string filePath, string modeFileName, string fileName, DataSet ds, Dictionary<string, string> worktableIsSaved, Dictionary<string, Dictionary<int, string>> wtKeyCol, string UserName, ToolStripLabel TSWorkAppText)
        {
            string outFileName = Path.Combine(filePath, modeFileName);
            string NewFileName = Path.Combine(filePath, fileName);
            
            Random rm = new Random();
            
            if (!File.Exists(outFileName))
            {
                // 生成模板文件
                CreateModuleFile(modeStream, outFileName);
            }
            
            if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
            {
                return outFileName;
            }

            // 获取Excel Sheet对象
            
            HSSFSheet sht = GetSheet(outFileName);
            
            // GetSheet has already loaded the template into wb. A template without a sheet named
            // exactly Sheet1 stops here after a message box.
            if (sht == null)
            {
                IOctrl.MsgShow("请检查模板是否设置在Sheet1中！");
                return null;
            }
            // Fields filled by the scan are reset because the same instance keeps them between
            // calls.
            RowHeights.Clear();
            ColWidths.Clear();
            HiddenCol.Clear();
            CellInfoD.Clear();
            HiddenRow.Clear();
            anchorList.Clear();
            MasterTableName = "";
            ChildTableName = "";
            isChildTableSaved = "False";
            RowCopy = -1;
            sheetcolIndex = -1;
            OrderNoCol = -1;
            OrderNoRow = -1;
            StartIndex = 0;
            isLastSheet = false;
            pageBreaks = false;
            sheetCount = 0;
            colcount = 0;
            KeyCol.Clear();
            // 获取key列对应字典
            KeyCol = wtKeyCol;
            // 获取Excel CellInfo
            GetExcelCellInfo(sht,ds);

            // The saved flag is looked up under the detail table name found by the scan. With no
            // detail table, the key is the empty string.
            if (worktableIsSaved.ContainsKey(ChildTableName))
            {
                isChildTableSaved = worktableIsSaved[ChildTableName].ToString();
            }


            // 移除不需要的数据 
            RemoveNeedntRows(ds);

            CreateExcel(modeStream, sht, ds, NewFileName);

            return NewFileName;
        }

        /// <summary>
        /// Writes the raw template bytes to fullPath, replacing any file there. CreateExcel also
        /// uses it to output an unfilled template.
        /// </summary>
        private static void CreateModuleFile(byte[] modeStream, string fullPath)
        {
            // 生成模板文件
            FileStream modeFile = new FileStream(fullPath, FileMode.Create);
            modeFile.Write(modeStream, 0, modeStream.Length);
            modeFile.Close();
            modeFile.Dispose();
        }

        // 获取excel cell info
        private void GetExcelCellInfo(HSSFSheet sht, DataSet ds)
        {
            // Gathers the template in three passes: rows (heights, hidden state, widest column
            // count), then columns (hidden flags and widths), then each existing cell into
            // CellInfoD. Picture anchors are gathered first and may already raise colNum. The scan
            // goes five rows past LastRowNum, so trailing empty rows are recorded as hidden and
            // have a key prefix; CopySheet visits only up to LastRowNum + 2.
            int RowNum = sht.LastRowNum + 5;
            // 列数
            colNum = 0;
            // 记录导入信息中最大列号，方便复制列模型
            MaxColRowIndex = 0;

            // 获取图片信息
            GetPictureInfo(sht);

            // 行
            for (int i = 0; i < RowNum; i++)
            {
                HSSFRow row = (HSSFRow)sht.GetRow(i);
                if (row != null)
                {
                    if (!RowHeights.ContainsKey(i))
                    {
                        RowHeights.Add(i, row.Height);
                    }
                    if (!HiddenRow.ContainsKey(i))
                    {
                        HiddenRow.Add(i, row.IsHidden);
                    }
                    // LastCellNum is one past the last cell index, so colNum is a count; the cell
                    // pass below uses j < colNum.
                    if (row.LastCellNum > colNum)
                    {
                        colNum = sht.GetRow(i).LastCellNum;
                        MaxColRowIndex = i;
                    }

                }
                else
                {
                    // A missing row records no height and is treated as hidden.
                    if (!HiddenRow.ContainsKey(i))
                    {
                        // 行为空，设置为隐藏
                        HiddenRow.Add(i, true);
                    }
                }
            }
            // 特征码
            GetPostion(RowNum, colNum);

            // 列
            CellInfo ci = new CellInfo();
            int ColWidth = 0;
            // This pass runs to colNum inclusive, one column further than the cell pass.
            for (int i = 0; i <= colNum; i++)
            {
                // A hidden column gets no width entry; CopySheet hides it instead of sizing it.
                if (!HiddenCol.ContainsKey(i) && sht.IsColumnHidden(i))
                {
                    // 隐藏的列
                    HiddenCol.Add(i, sht.IsColumnHidden(i));
                }
                else
                {
                    if (!ColWidths.ContainsKey(i))
                    {
                        // The width is scaled by 9/8, then 32 units are added for each whole 2100
                        // of the scaled width, using integer division. Example: 2560 becomes 2880;
                        // 2880 / 2100 = 1, so 2880 + 32 = 2912 is stored.
                        ColWidth = (int)sht.GetColumnWidth(i) * 9 / 8;
                        ColWidths.Add(i, ColWidth / 2100 * 32 + ColWidth);
                    }
                }
            }

            // 单元格
            for (int i = 0; i < RowNum; i++)
            {
                HSSFRow row = (HSSFRow)sht.GetRow(i);
                if (row != null)
                {
                    // Only existing cells get an entry. CopySheet leaves an output cell empty and
                    // unstyled when its template key is absent.
                    for (int j = 0; j < colNum; j++)
                    {
                        HSSFCell cell = sht.GetRow(i).GetCell(j) as HSSFCell;
                        if (cell != null)
                        {
                            try
                            {
                                ci = GetCi(cell, i, j, ds);
                                
                                // Key format is "<row GUID>-R<row>C<col>". CopySheet rebuilds the
                                // same string to find the cell.
                                CellInfoD.Add(a_string[i] + "-" + "R" + i.ToString() + "C" + j.ToString(), ci);
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one template cell's value and formatting into a CellInfo, and passes string cells
        /// to GetCiTableInfo to parse table markers. The font is read from wb, which at this point
        /// is still the template workbook.
        /// </summary>
        private CellInfo GetCi(HSSFCell cell, int rowIndex, int colIndex,DataSet ds)
        {
            CellInfo ci = new CellInfo();
            // 水平对齐方式（Center:居中,Right:靠右,Left:靠左,default）
            ci.Alignment = cell.CellStyle.Alignment;
            // 行号
            ci.rowIndex = rowIndex;
            // 列号
            ci.colIndex = colIndex;

            #region 单元格格式
            switch (cell.CellType)
            {
                case CellType.String:
                    ci.DataFormat = cell.CellStyle.DataFormat;
                    ci.StringValue = cell.StringCellValue;
                    // The order-number marker must match the cell text exactly, without trimming.
                    if (ci.StringValue == OrderNoValue)
                    {
                        OrderNoCol = colIndex;
                        OrderNoRow = rowIndex;
                    }
                    GetCiTableInfo(ci, colIndex, cell.StringCellValue, rowIndex, ds);
                    break;
                case CellType.Numeric:
                    ci.NumericValue = cell.NumericCellValue;
                    ci.DataFormat = cell.CellStyle.DataFormat;
                    break;
                case CellType.Formula:
                    // A formula cell stores its formula text, minus the marker that sets IsTime,
                    // as StringValue; SetCellValue later writes it back as the cell formula. The
                    // marker is also removed from the template cell itself.
                    ci.StringValue = cell.CellFormula.Replace("时间类型", "");
                    if (cell.CellFormula.ToUpper().Contains("时间类型"))
                    {
                        cell.CellFormula = cell.CellFormula.Replace("时间类型", "");
                        ci.IsTime = true;
                    }
                    // A formula containing NOW() is also treated as a date, so GetStyle gives it a
                    // year-month-day format.
                    if (cell.CellFormula.ToUpper().Contains("NOW()"))
                    {
                        ci.IsTime = true;
                    }
                    break;
                case CellType.Boolean:
                    ci.BoolValue = cell.BooleanCellValue;
                    ci.DataFormat = cell.CellStyle.DataFormat;
                    break;
                case CellType.Error:
                    ci.ErrorValue = cell.ErrorCellValue;
                    ci.DataFormat = cell.CellStyle.DataFormat;
                    break;
                default:
                    ci.DataFormat = cell.CellStyle.DataFormat;
                    break;
            }
            // 单元格格式
            ci.cellType = cell.CellType;

            #region  文字设置
            // 设置字体
            ci.Font = (HSSFFont)cell.CellStyle.GetFont((IWorkbook)wb);
            // 换行
            ci.IsWapText = cell.CellStyle.WrapText;


            #endregion

            #region 边框设置

            BorderInfo bf = null;
            // Borders are captured only when the bottom border is set, and then all four sides and
            // their colours are copied. A cell with left, right or top borders but no bottom
            // border gets Bi = null and no borders in the output.
            if (cell.CellStyle.BorderBottom != NPOI.SS.UserModel.BorderStyle.None)
            {
                bf = new BorderInfo();
                bf.Bottom = cell.CellStyle.BorderBottom;
                bf.BottomColor = cell.CellStyle.BottomBorderColor;

                bf.Left = cell.CellStyle.BorderLeft;
                bf.LeftColor = cell.CellStyle.LeftBorderColor;


                bf.Right = cell.CellStyle.BorderRight;
                bf.RightColor = cell.CellStyle.RightBorderColor;


                bf.Top = cell.CellStyle.BorderTop;
                bf.TopColor = cell.CellStyle.TopBorderColor;
            }
            ci.Bi = bf;


            #endregion

            #endregion

            return ci;
        }

        /// <summary>
        /// Reads marker text in a template string cell. "^|^" alone, after trimming, turns on page
        /// breaks between records in the combined sheet. "#table#.#column#" binds the cell to a
        /// column. Text containing "#WT_" names a detail table whose rows repeat from this cell's
        /// row.
        /// </summary>
        private void GetCiTableInfo(CellInfo ci, int colIndex, string str, int rowIndex, DataSet ds)
        {
            // 验证主表表字段
            // 应打印的数据
            if (str.Trim() == "^|^")
            {
                pageBreaks = true;
                return;
            }
            // 主表
            if (str.IndexOf("#.#") > 0)
            {
                // The table name is the text between the first character and "#.#". The column
                // name is what remains after removing the table name and every "#" and ".".
                // Example: "#Orders#.#Amount#" gives table Orders and column Amount. IndexOf > 0
                // requires at least one character before "#.#".
                ci.TableName = str.Substring(1, str.IndexOf("#.#") - 1);
                ci.ColumnName = str.Replace(ci.TableName, "").Replace("#", "").Replace(".", "");


                // The first table met in row-major scan order becomes the master table.
                if (string.IsNullOrEmpty(MasterTableName))
                {
                    MasterTableName = ci.TableName;
                }
                if (ci.TableName == MasterTableName)
                {
                    ci.IsMasterTable = true;
                }
                else //取从表表名同时保存当前列索引，以备纵向扩展使用
                {
                    // Only the first non-master table counts here. Its cell fixes the detail row
                    // RowCopy and the anchor column.
                    if (string.IsNullOrEmpty(ChildTableName))
                    {
                        ChildTableName = ci.TableName;
                        sheetcolIndex = colIndex;
                        RowCopy = rowIndex;
                    }                     
                }
                // IsContains marks a column that exists in the DataSet. The Tables indexer returns
                // null for an unknown name, so a missing table leaves it false.
                if (ds.Tables[ci.TableName] != null && ds.Tables[ci.TableName].Columns.Contains(ci.ColumnName))
                {
                    ci.IsContains = true;
                }
            }
            //子表
            else if(str.Contains("#WT_"))
            {
                // In this branch the whole text minus "#" is the detail table name. Each such cell
                // overwrites ChildTableName, RowCopy and sheetcolIndex, so the last one in scan
                // order wins.
                ci.TableName = str.Replace("#", "");

                ChildTableName = str.Replace("#", "");
                ci.IsMultiRow = true;
                sheetcolIndex = colIndex;
                RowCopy = rowIndex;

            }
        }


        // 移除不需要的数据
        private void RemoveNeedntRows(DataSet DS)
        {

            // Filters the master table, or the detail table when no usable master exists, by the
            // WFP_SEL and WFP_NOW flag columns. It then drops both columns and sets sheetCount to
            // the rows left. Nothing changes when the chosen table has no WFP_SEL. When it does,
            // WFP_NOW must exist too, because Columns.Remove by name throws for an absent column.
            string tableName = MasterTableName;

            if (string.IsNullOrEmpty(tableName) || !DS.Tables.Contains(tableName))
            {
                tableName = ChildTableName;
            }
            if (string.IsNullOrEmpty(tableName) || !DS.Tables.Contains(tableName))
            {
                return;
            }

            int index = DS.Tables[tableName].Columns.IndexOf("WFP_SEL");

            bool IsSelString = false;

            if (index != -1)
            {
                // A string-typed WFP_SEL is compared with the text 'False'; a boolean one is
                // compared with false.
                if (DS.Tables[tableName].Columns[index].DataType == typeof(String))
                {
                    IsSelString = true;
                }
            }
            if (index != -1)
            {
                // Selection is honoured when there is only a detail table, no detail table, or a
                // saved detail table; otherwise only WFP_NOW decides.
                if ((string.IsNullOrEmpty(MasterTableName) && !string.IsNullOrEmpty(ChildTableName))
                    || (string.IsNullOrEmpty(ChildTableName) || isChildTableSaved == "True"))
                {
                    // 删除选中的行
                    if (IsSelString)
                    {
                        DataRow[] drs = DS.Tables[tableName].Select(" WFP_SEL = 'False' ");
                        // If no row is selected, the rows not flagged WFP_NOW are removed
                        // instead, so only the flagged rows print.
                        if (drs.Length == DS.Tables[tableName].Rows.Count)
                        {
                            drs = DS.Tables[tableName].Select(" WFP_NOW = false ");
                        }
                        // The rows are collected by Select before any removal, so deleting them
                        // does not disturb the loop.
                        foreach (DataRow dr in drs)
                        {
                            DS.Tables[tableName].Rows.Remove(dr);
                        }
                    }
                    else
                    {
                        DataRow[] drs = DS.Tables[tableName].Select(" WFP_SEL = false ");
                        if (drs.Length == DS.Tables[tableName].Rows.Count)
                        {
                            drs = DS.Tables[tableName].Select(" WFP_NOW = false ");
                        }
                        foreach (DataRow dr in drs)
                        {
                            DS.Tables[tableName].Rows.Remove(dr);
                        }
                    }
                    // 删除列
                    DS.Tables[tableName].Columns.Remove("WFP_SEL");
                    DS.Tables[tableName].Columns.Remove("WFP_NOW");

                    // GetDataTableRelation is reached only when the filtered table has WFP_SEL.
                    // Without it, the detail table keeps its flag columns and KeyCol is not
                    // filled.
                    GetDataTableRelation(DS);
                }
                else
                {
                    // Reached when a master and a detail table are both named and the detail table
                    // is not saved. Here WFP_SEL is ignored and only rows with WFP_NOW false are
                    // dropped.
                    DataRow[] drs = DS.Tables[tableName].Select(" WFP_NOW = false ");
                    foreach (DataRow dr in drs)
                    {
                        DS.Tables[tableName].Rows.Remove(dr);
                    }
                    // 删除列
                    DS.Tables[tableName].Columns.Remove("WFP_SEL");
                    DS.Tables[tableName].Columns.Remove("WFP_NOW");

                    GetDataTableRelation(DS);
                }

                // Each remaining row becomes one printed record. CreateExcel reads them by
                // position through DefaultView.
                sheetCount = DS.Tables[tableName].Rows.Count;
            }

        }


        // 获取数据集中数据表的关系
        private void GetDataTableRelation(DataSet DS)
        {
            // 无子表
            if (string.IsNullOrEmpty(ChildTableName) || DS.Tables.IndexOf(ChildTableName) == -1)
            {
                return;
            }
            // 删除子表中的NOW，SEL列
            if (DS.Tables[ChildTableName].Columns.Contains("WFP_SEL"))
            {
                // The flag columns are dropped from the detail table, so they are not printed by
                // position or counted in colcount.
                DS.Tables[ChildTableName].Columns.Remove("WFP_SEL");
            }
            if (DS.Tables[ChildTableName].Columns.Contains("WFP_NOW"))
            {
                DS.Tables[ChildTableName].Columns.Remove("WFP_NOW");
            }
            // For a saved detail table with no key list from the caller, the list is built from
            // every column name shared by master and detail, keyed by master column index.
            // GetSelectDrs then matches detail rows on these columns. Example: master (objid,
            // OrderNo, Date) and detail (objid, OrderNo, Qty) give {0: objid, 1: OrderNo};
            // GetSelectDrs skips objid.
            if (isChildTableSaved == "True" && DS.Tables.Contains(MasterTableName))
            {
                // key为主表列名，是表名加索引，value为子表列名, 
                // 保证主表和子表的关键列相同
                if (!KeyCol.ContainsKey(MasterTableName) || KeyCol[MasterTableName] == null || KeyCol[MasterTableName].Count == 0)
                {
                    KeyCol[MasterTableName] = new Dictionary<int, string>();
                    for (int _d = 0; _d < DS.Tables[MasterTableName].Columns.Count; _d++)
                    {
                        for (int _c = 0; _c < DS.Tables[ChildTableName].Columns.Count; _c++)
                        {
                            if (DS.Tables[MasterTableName].Columns[_d].ColumnName == DS.Tables[ChildTableName].Columns[_c].ColumnName)
                            {
                                KeyCol[MasterTableName].Add(_d, DS.Tables[MasterTableName].Columns[_d].ColumnName);
                            }
                        }
                    }
                }
            }

        }


        // 获取HSSFWorkBook
        private void GetWorkBook(string fileName)
        {
            // 读取excel文件
            wbs = new HSSFWorkbook(new FileStream(fileName, FileMode.Open));

        }


        // 生成excel并另存
        private void CreateExcel(byte[] modeStream, HSSFSheet sheet, DataSet ds, string fileName)
        {
            // Builds the output in a new workbook that replaces the template in wb; the template
            // stays readable through the sheet argument. Pictures are added first, so their
            // indexes 1 to n follow PictureList order for CopyPicture.
            wb = new HSSFWorkbook();
            foreach (HSSFPictureData pic in PictureList)
            {
                wb.AddPicture(pic.Data, (PictureType)pic.Format);
            }
            style = (HSSFCellStyle)wb.CreateCellStyle();
            font = (HSSFFont)wb.CreateFont();
            styleuse = (HSSFCellStyle)wb.CreateCellStyle();

            int startRowIndex = sheet.FirstRowNum;        // 行开始索引
            // Two rows past the last template row are also copied. They are null in the template
            // and come out as blank rows.
            int endRowIndex = sheet.LastRowNum + 2;       // 行结束索引
            if (startRowIndex < 0 || endRowIndex < 0 || startRowIndex > endRowIndex || ds == null)
            {
                return;
            }
        
            // A named master table that is missing, or has no rows after filtering, leaves the
            // unfilled template as the output file.
            if ((!string.IsNullOrEmpty(MasterTableName) && !ds.Tables.Contains(MasterTableName))
                || (!string.IsNullOrEmpty(MasterTableName) && ds.Tables[MasterTableName].Rows.Count == 0))
            {
                // 生成模板文件
                CreateModuleFile(modeStream, fileName);
                return;
            }
            if (string.IsNullOrEmpty(MasterTableName) && !string.IsNullOrEmpty(ChildTableName))
            {
                // 只有子表，子表单纯的打打印一次模板
                sheetCount = 1;
            }
            if (!string.IsNullOrEmpty(ChildTableName) && ds.Tables.Contains(ChildTableName))
            {
                colcount = ds.Tables[ChildTableName].Columns.Count;
            }
            // SetCellValue reads tables other than master and detail through ds_temp.
            ds_temp = ds;
            //联合sheet
            if (sheetCount > 1)
            {
                // With more than one record, all records are first stacked on one combined sheet.
                // isLastSheet makes CopySheet advance StartIndex by each record's row count, so
                // the next record starts below it. StartIndex is reset afterwards, so each
                // per-record sheet starts at row 0.
                HSSFSheet sheetNew = (HSSFSheet)wb.CreateSheet("sheet联合");
                isLastSheet = true;
                for (int s = 0; s < sheetCount; s++)
                {
                    // Records are taken through DefaultView, so they follow the view's sort and
                    // filter rather than raw table order.
                    DataRow drs = ds.Tables[MasterTableName].DefaultView[s].Row;
                    DataRow[] dr2 = GetSelectDrs(ds, drs);



                    CopySheet(sheetNew, sheet, startRowIndex, endRowIndex, drs, dr2);
                    sheetNew.ForceFormulaRecalculation = true;

                }
                isLastSheet = false;
                StartIndex = 0;
            }

            // Each record also gets its own sheet, named sheet1, sheet2 and so on. Without a
            // master table, the single sheet receives every detail row GetSelectDrs returns.
            for (int s = 0; s < sheetCount; s++)
            {
                // 1. 拷贝sheet页
                HSSFSheet sheetNew = (HSSFSheet)wb.CreateSheet("sheet" + (s + 1));

                // 存在主表，则打印多次
                if (!string.IsNullOrEmpty(MasterTableName))
                {
                    DataRow dr1 = ds.Tables[MasterTableName].DefaultView[s].Row;
                    DataRow[] dr2 = GetSelectDrs(ds, dr1);

                    CopySheet(sheetNew, sheet, startRowIndex, endRowIndex, dr1, dr2);
                }
                else
                {
                    DataRow[] dr2 = GetSelectDrs(ds, null);
                    CopySheet(sheetNew, sheet, startRowIndex, endRowIndex, null, dr2);
                }
                sheetNew.ForceFormulaRecalculation = true;
            }

            // FileMode.Create overwrites an existing output file.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                // excel输出流
                wb.Write(fs);
                fs.Close();
            }

        }


        /// <summary>
        /// Returns the detail rows for one master row, or null when there is no detail table. Key
        /// matching is used only when DR is given and the detail table is saved; otherwise every
        /// detail row is taken. Rows whose totalFlag is -1 are dropped when that column exists.
        /// </summary>
        private DataRow[] GetSelectDrs(DataSet DS, DataRow DR)
        {
            DataRow[] drs;

            StringBuilder strSel = new StringBuilder("");
            // 无子表
            if (string.IsNullOrEmpty(ChildTableName) || !DS.Tables.Contains(ChildTableName))
            {
                return null;
            }
            if (DR != null && isChildTableSaved.ToLower() == "true")
            {
                // Each shared key column other than objid and parentid adds " and col='value'".
                // Booleans become '1' or '0', and single quotes are doubled for DataTable.Select.
                // Example: OrderNo O'1 gives " and OrderNo='O''1'".
                foreach (KeyValuePair<int, string> k2 in KeyCol[MasterTableName])
                {
                    if (DR.Table.Columns.Contains(k2.Value) && DS.Tables[ChildTableName].Columns.Contains(k2.Value)
                        && k2.Value.ToLower() != "objid" && k2.Value.ToLower() != "parentid")
                    {

                        if (DS.Tables[ChildTableName].Columns[k2.Value].DataType.ToString() == "System.Boolean")
                        {
                            strSel.Append(string.Format(" and {0}='{1}'", k2.Value, DR[k2.Value].ToString() == "True" ? "1" : "0"));
                        }
                        else
                        {
                            strSel.Append(string.Format(" and {0}='{1}'", k2.Value, DR[k2.Value].ToString().Replace("'", "''")));
                        }
                    }

                }
            }
            else
            {
                strSel.Append(" and 1 = 1 ");
            }

            if (DS.Tables[ChildTableName].Columns.Contains("totalFlag"))
            {
                strSel.Append(" and isnull(totalFlag,0) <> -1 ");
            }

            // An empty builder means every key was skipped, so the always-true clause keeps the
            // expression valid.
            if (strSel.Length < 1)
            {
                strSel.Append(" and 1 = 1 ");
            }

            //子表数据按主表中的排序来排序，解决序号混乱问题
            drs = DS.Tables[ChildTableName].Select(strSel.ToString().Substring(5, strSel.Length - 5), DS.Tables[ChildTableName].DefaultView.Sort);
            return drs;
        }


        /// <summary>
        /// Writes one record into newsheet from output row StartIndex. Template rows above RowCopy
        /// are written once, the detail row once per detail record, and the rows below are shifted
        /// down by the extra detail rows. It then places pictures, advances StartIndex on the
        /// combined sheet, and sets column widths and hidden columns.
        /// </summary>
        private void CopySheet(HSSFSheet newsheet, HSSFSheet fromsheet, int firstrow, int lastrow, DataRow dr1, DataRow[] dr2)
        {
            setSheetInfo(newsheet, fromsheet);
            // Example: 3 detail records give sheetrowcount 2. An empty detail array gives -1: the
            // template row after RowCopy is then created on the same output row as the hidden
            // empty detail row, and later rows move up by one.
            if (dr2 != null)
            {
                // 子表每行
                sheetrowcount = dr2.Length - 1;
            }
            else
            {
                sheetrowcount = 0;
            }

            // Merged regions are copied before any row exists, using the same offsets as
            // CreateRow.
            CopyRegion(newsheet, fromsheet, firstrow, lastrow, sheetrowcount);

            HSSFRow row = null;
            HSSFRow rownew = null;
            HSSFCell cellnew = null;

            CellInfo ci = new CellInfo();
            // 循环行
            int RowCount;
            // srccount counts the output rows written for this record. After each increment,
            // StartIndex + srccount is the 1-based sheet row number of the current output row,
            // which SetCellFormula uses.
            int srccount = 0;
            bool IsSubTableRow = false;
            for (int i = 0; i <= lastrow; i++)
            {
                try
                {
                    row = (HSSFRow)fromsheet.GetRow(i);
                    if (row == null)
                    {
                        // A template row that does not exist still takes an output row, filled
                        // with colNum empty cells.
                        srccount++;

                        rownew = CreateRow(newsheet, i, 0);
                        for (int j = 0; j < colNum; j++)
                        {
                            cellnew = (HSSFCell)rownew.CreateCell(j);

                        }
                        continue;
                    }
                    // 子记录
                    if (i == RowCopy)
                    {
                        // The detail row is repeated once per detail record. With none, a single
                        // hidden row stands in its place and the inner loop does not run.
                        RowCount = dr2 == null ? 0 : dr2.Length;
                        detailCount = RowCount;
                        IsSubTableRow = true;
                        if (RowCount == 0)
                        {
                            rownew = CreateRow(newsheet, i, 0);
                            rownew.IsHidden = true;
                        }
                    }
                    // 主记录
                    else
                    {
                        RowCount = 1;
                        IsSubTableRow = false;
                    }
                    // 行复制数
                    for (int inc = 0; inc < RowCount; inc++)
                    {
                        srccount++;
                        rownew = CreateRow(newsheet, i, inc);
                        rownew.Height = row.Height;
                        rownew.IsHidden = row.IsHidden;


                        // 列
                        // ******所有数据项包括子表数据项*******
                        for (int j = 0; j < colNum + colcount; j++)
                        {
                            try
                            {
                                cellnew = (HSSFCell)rownew.CreateCell(j);
                                //  原来cellinfo的key
                                int cxy;
                                // On the detail row, every column right of the anchor reuses the
                                // anchor's template cell; for example, with sheetcolIndex 2,
                                // column 5 is looked up under template column 2. SetCellValue can
                                // then fill it by position from the detail row.
                                if (IsSubTableRow)
                                {
                                    cxy = j > sheetcolIndex ? sheetcolIndex : j;
                                }
                                else cxy = j;
                                // 原来cellinfo的信息  
                                string cellToCopy = a_string[i] + "-R" + i.ToString() + "C" + cxy.ToString();
                                // 新生成数组cellinfo的信息
                                string cellNow = a_string[i] + "-R" + i.ToString() + "C" + (j).ToString();

                                // 如果是子表行
                                if (CellInfoD.ContainsKey(cellToCopy))
                                {
                                    // The style is cached under the anchor key. Every cell that
                                    // shares that key therefore gets the style first created for
                                    // it, even if its type, format or font is changed below.
                                    CellInfoD.TryGetValue(cellToCopy, out ci);

                                    // 如果是新增列的情况
                                    if (CellInfoD.ContainsKey(cellNow) && j != cxy)
                                    {
                                        // When the template has its own cell at this position, its
                                        // type, format and font replace the anchor's; otherwise
                                        // the extra cell is treated as text.
                                        CellInfo ci1 = new CellInfo();
                                        CellInfoD.TryGetValue(cellNow, out ci1);
                                        ci.cellType = ci1.cellType;
                                        ci.DataFormat = ci1.DataFormat;
                                        ci.Font = ci1.Font;

                                    }
                                    else if (j != cxy) ci.cellType = CellType.String;


                                    //将指定位置的文本复制到新行
                                    SetCell(cellnew, cellToCopy, ci, dr1, dr2 == null || dr2.Length == 0 ? null : dr2[inc], j,
                                        i, StartIndex + srccount, inc + 1); //注意：开始索引计算
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing cell is skipped so the rest of the row is still
                                // written.
                                ex.ToString();
                            }
                        }// 列

                    }// 行复制数
                }
                catch (Exception ex)
                {
                    // A failing row is skipped and the loop goes on to the next template row.
                    ex.ToString();
                }
            }// 行
            // 移动图片
            CopyPicture(newsheet);
            // Pictures are placed before StartIndex moves, so they use this record's start row. On
            // the combined sheet, StartIndex then moves past this record; with the page-break
            // marker, a break follows its last row (StartIndex - 1).
            if (isLastSheet)
            {
                StartIndex += srccount;
                if (pageBreaks)
                {
                    newsheet.SetRowBreak(StartIndex - 1);
                }
            }
            // Example: records of 10 rows on the combined sheet. After the first, StartIndex is 10
            // and 10 < 11, so widths are set; after the second, 20 < 11 fails. Per-record sheets
            // keep StartIndex 0, so widths are always set there.
            if (StartIndex < srccount + 1)
            {
                for (int ss = 0; ss <= colNum + colcount; ss++)
                {
                    int ColWidth=0;
                    // Columns past colNum hold only extra detail cells, so they are hidden.
                    // Template hidden columns stay hidden, and the others get the width computed
                    // in the scan.
                    if (HiddenCol.ContainsKey(ss) || ss > colNum)
                    {
                        // 隐藏列
                        newsheet.SetColumnHidden(ss, true);
                    }
                    else
                    {
                        if (ColWidths.ContainsKey(ss))
                        {
                            ColWidths.TryGetValue(ss, out ColWidth);
                            newsheet.SetColumnWidth(ss, ColWidth);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies margins, orientation, paper size, vertical resolution, header and footer margins
        /// and the automatic-break flag, so each output sheet prints like the template. A null
        /// sheet leaves everything unchanged.
        /// </summary>
        private void setSheetInfo(HSSFSheet newsheet, HSSFSheet fromsheet)
        {
            if (fromsheet == null || newsheet == null)
            {
                return;
            }
            newsheet.SetMargin(MarginType.TopMargin, fromsheet.GetMargin(MarginType.TopMargin));
            newsheet.SetMargin(MarginType.BottomMargin, fromsheet.GetMargin(MarginType.BottomMargin));
            newsheet.SetMargin(MarginType.LeftMargin, fromsheet.GetMargin(MarginType.LeftMargin));
            newsheet.SetMargin(MarginType.RightMargin, fromsheet.GetMargin(MarginType.RightMargin));
            newsheet.PrintSetup.Landscape = fromsheet.PrintSetup.Landscape;
            newsheet.PrintSetup.PaperSize = fromsheet.PrintSetup.PaperSize;
            newsheet.PrintSetup.VResolution = fromsheet.PrintSetup.VResolution;
            newsheet.PrintSetup.HeaderMargin = fromsheet.PrintSetup.HeaderMargin;
            newsheet.PrintSetup.FooterMargin = fromsheet.PrintSetup.FooterMargin;
            newsheet.PrintSetup.ValidSettings = fromsheet.PrintSetup.ValidSettings;
            newsheet.Autobreaks = fromsheet.Autobreaks;

        }

        /// <summary>
        /// Copies merged regions with CreateRow's offsets: those above RowCopy by StartIndex, those
        /// on RowCopy once per detail record one row lower each time, and those below by StartIndex
        /// + sheetrowcount. Example: RowCopy 4, three records, StartIndex 0: a merge on row 4 is
        /// added on rows 4, 5 and 6, and one on row 7 moves to row 9. With RowCopy -1, every region
        /// takes the last branch.
        /// </summary>
        private void CopyRegion(HSSFSheet newsheet, HSSFSheet fromsheet, int firstrow, int lastrow, int sheetrowcount)
        {
            CellRangeAddress cra = null;
            //循环单元格区域
            for (int j = 0; j < fromsheet.NumMergedRegions; j++)
            {
                cra = fromsheet.GetMergedRegion(j);
                if (cra.FirstRow >= firstrow && cra.LastRow <= lastrow)
                {
                    if (cra.FirstRow < RowCopy)
                    {
                        CellRangeAddress newRA = cra.Copy();
                        newRA.FirstRow = StartIndex + cra.FirstRow;
                        newRA.LastRow = StartIndex + cra.LastRow;
                        newsheet.AddMergedRegion(newRA);
                    }
                    else if (cra.FirstRow == RowCopy)
                    {
                        for (int k = 0; k <= sheetrowcount; k++)
                        {
                            CellRangeAddress newRA = cra.Copy();
                            newRA.FirstRow = StartIndex + cra.FirstRow +k;
                            newRA.LastRow = StartIndex + cra.LastRow + k;
                            newsheet.AddMergedRegion(newRA);
                        }
                    }
                    else
                    {
                        CellRangeAddress newRA = cra.Copy();
                        newRA.FirstRow = StartIndex + cra.FirstRow + sheetrowcount;
                        newRA.LastRow = StartIndex + cra.LastRow + sheetrowcount;
                        newsheet.AddMergedRegion(newRA);

                    }

                }
            }
        }


        private void SetCell(HSSFCell cell, string indexStr, CellInfo ci, DataRow dr1, DataRow dr2,int j,int i,int rowIndex,int orderNo)
        {
            // GetStyle leaves its result in the style field, so that field is read into the cache
            // right after the call.
            if (!StyleDic.ContainsKey(indexStr))
            {
                GetStyle(ci);
                StyleDic.Add(indexStr, style);
            }
            if (StyleDic.ContainsKey(indexStr))
            {
                StyleDic.TryGetValue(indexStr, out styleuse);
                cell.CellStyle = styleuse;
                SetCellValue(cell, ci, dr1, dr2, j, i, rowIndex, orderNo);
            }
        }


        /// <summary>
        /// Collects the template's picture data and, by walking the sheet's drawing records, their
        /// anchors; wb must still be the template here. A sheet without drawings leaves anchorList
        /// empty, and CopyPicture then places nothing if pictures exist.
        /// </summary>
        private void GetPictureInfo(HSSFSheet sht)
        {

            PictureList = (List<HSSFPictureData>)wb.GetAllPictures();
            EscherAggregate eag = sht.DrawingEscherAggregate;
            if (eag == null)
            {
                return;
            }
            EscherContainerRecord cr = eag.GetEscherContainer();
            List<EscherRecord> er = cr.ChildRecords;
            // 搜索图片位置
            SearchForAnchor(er);
           
        }

        // 搜索图片位置
        private void SearchForAnchor(IList escherRecords)
        {
            // Walks the Escher records depth first and appends anchors in the order met;
            // CopyPicture pairs them with PictureList by position. Each anchor's right column also
            // raises colNum, so the scan and widths cover the picture's columns.
            if (escherRecords == null)
            {
                return;
            }
            IEnumerator ir = escherRecords.GetEnumerator();
            while (ir.MoveNext())
            {
                Object Obj = ir.Current;
                // 是EscherRecord
                if (Obj is EscherRecord)
                {
                    EscherRecord er = (EscherRecord)Obj;
                    // 是图片位置
                    if (er is EscherClientAnchorRecord)
                    {
                        anchorList.Add((EscherClientAnchorRecord)er);
                        if (((EscherClientAnchorRecord)er).Col2 > colNum)
                        {
                            colNum = ((EscherClientAnchorRecord)er).Col2;
                        }
                    }
                    // 迭代
                    SearchForAnchor(er.ChildRecords);


                }
            }
        }

        /// <summary>
        /// Recreates each picture on the output sheet at its template anchor, moved down by
        /// StartIndex only. Rows inserted for detail records are not added, so a picture below the
        /// detail row keeps its template offset. Nothing is placed unless the picture and anchor
        /// counts are equal.
        /// </summary>
        private void CopyPicture(HSSFSheet sht)
        {
            if (PictureList.Count != anchorList.Count)
            {
                return;
            }
            for (int i = 0; i < PictureList.Count; i++)
            {

                try
                {
                    anchor_temp = anchorList[i];
                    patriarch =(HSSFPatriarch) sht.CreateDrawingPatriarch();
                    
                    anchor = new HSSFClientAnchor(anchor_temp.Dx1, anchor_temp.Dy1, anchor_temp.Dx2, anchor_temp.Dy2,
                        anchor_temp.Col1, anchor_temp.Row1 + StartIndex, anchor_temp.Col2, anchor_temp.Row2 + StartIndex);

                    anchor.AnchorType = (AnchorType)2;
                    picture = (HSSFPicture)patriarch.CreatePicture(anchor, i + 1);
                    picture.LineStyle = LineStyle.DashDotGel;
                }
                catch(Exception ex)
                {
                    ex.ToString();
                }

            }
        }


        /// <summary>
        /// Creates a new style and font in the output workbook from a CellInfo and leaves them in
        /// the style and font fields for SetCell. IsTime cells get a year-month-day format created
        /// through the workbook's format table; other cells reuse the template's format index.
        /// </summary>
        private void GetStyle(CellInfo ci)
        {
            style = (HSSFCellStyle)wb.CreateCellStyle();
            font = (HSSFFont)wb.CreateFont();

            //边框
            style.Alignment = ci.Alignment;
            if (ci.Bi != null)
            {
                style.BorderBottom = ci.Bi.Bottom;
                style.BorderLeft = ci.Bi.Left;
                style.BorderRight = ci.Bi.Right;
                style.BorderTop = ci.Bi.Top;
                style.BottomBorderColor = ci.Bi.BottomColor;
                style.LeftBorderColor = ci.Bi.LeftColor;
                style.RightBorderColor = ci.Bi.RightColor;
                style.TopBorderColor = ci.Bi.TopColor;
            }

            // 换行
            style.WrapText = ci.IsWapText;

            if (ci.IsTime)
            {
                HSSFDataFormat format = (HSSFDataFormat)wb.CreateDataFormat();
                style.DataFormat = format.GetFormat("yyyy年m月d日");

            }
            else
            {
                style.DataFormat = ci.DataFormat;
            }

            // Only weight, charset, colour, height, name, strikeout and underline are taken from
            // the template font.
            font.Boldweight = ci.Font.Boldweight;
            font.Charset = ci.Font.Charset;
            font.Color = ci.Font.Color;
            font.FontHeight = ci.Font.FontHeight;
            font.FontName = ci.Font.FontName;
            font.IsStrikeout = ci.Font.IsStrikeout;
            font.Underline = ci.Font.Underline;
            style.SetFont(font);

        }


        // 单元格设值
        private void SetCellValue(HSSFCell cell, CellInfo ci, DataRow dr1, DataRow dr2, int j, int i, int rowIndex, int orderNo)
        {
            // Chooses the value in priority order: running number, positional detail value, named
            // detail column, master column, first row of another table, then the template's own
            // value. For a positional detail cell, ci.colIndex is the anchor column, so an anchor
            // at 2 makes column 5 read detail column 3. Any exception blanks the cell.
            string st = ci.StringValue;
            try
            {
                Object value;

                //序号赋值 for降费
                if (i == RowCopy && j == OrderNoCol && i > OrderNoRow)
                {
                    // Numbering applies only on a detail row below the marker row, so the marker
                    // cell itself keeps its text.
                    value = orderNo;
                }
                else if (i == RowCopy && j >= sheetcolIndex && (j - ci.colIndex) < dr2.Table.Columns.Count)
                {
                    // 子表取值第0列对应该子单元格所在列
                    value = dr2[j - ci.colIndex];
                }

                // 取子表值  //copy cell所在列表名和列名匹配的子表列值
                else if (i == RowCopy && !string.IsNullOrEmpty(ci.TableName) && !string.IsNullOrEmpty(ci.ColumnName)
                    && dr2.Table.TableName == ci.TableName && dr2.Table.Columns.Contains(ci.ColumnName))
                {
                    // Named detail lookup serves detail-row cells left of the anchor, or past the
                    // detail columns, whose marker names the detail table.
                    value = dr2[ci.ColumnName];
                }

                //主表
                else if (ci.IsMasterTable && !string.IsNullOrEmpty(ci.ColumnName) && dr1 != null && dr1.Table.Columns.Contains(ci.ColumnName))
                {
                    // Master cells read the record this sheet is made for.
                    value = dr1[ci.ColumnName];
                }
                //其他表！在表格中首次出现的表名编号赋值黑认第一条进行赋值，之后出现的列名统一不作改变
                else if (!string.IsNullOrEmpty(ci.TableName) && !string.IsNullOrEmpty(ci.ColumnName) && ds_temp.Tables.Contains(ci.TableName))
                {
                    // Other tables supply their first row, as text. With no rows or no such
                    // column, the cell is blank.
                    if ((ds_temp.Tables[ci.TableName].Rows.Count > 0 && ds_temp.Tables[ci.TableName].Columns.Contains(ci.ColumnName)))
                    {
                        value = ds_temp.Tables[ci.TableName].Rows[0][ci.ColumnName].ToString();
                    }
                    else
                    {
                        value = null;
                    }
                }
                else
                {
                    //单元格赋值
                    value = getCiValue(ci);
                }
                if (value is string)
                {
                    cell.SetCellValue((string)value);
                }
                else if (value is bool)
                {
                    cell.SetCellValue((bool)value);
                }
                else if (value is DateTime)
                {
                    cell.SetCellValue((DateTime)value);
                }
                else if (value == null || value.GetType() == typeof(DBNull))
                {
                    // DBNull from the data and null from a missing value both give a blank cell.
                    cell.SetCellType(CellType.Blank);
                }
                else if (value is int)
                {
                    // Each numeric type is widened to double, the only numeric cell value.
                    cell.SetCellValue((double)(int)value);
                }
                else if (value is float)
                {
                    cell.SetCellValue((double)(float)value);
                }
                else if (value is decimal)
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else if (value is double)
                {
                    cell.SetCellValue((double)value);
                }
                else if (value is short)
                {
                    cell.SetCellValue((double)(short)value);
                }
                else if (value is long)
                {
                    cell.SetCellValue((double)(long)value);
                }
                else
                {
                    // Any other type is written as its text.
                    cell.SetCellValue(value.ToString());
                }

                // 设置Excel公式
                if (ci.cellType == CellType.Formula)
                {

                    try
                    {
                        // For a template formula cell, the value here is normally its formula text
                        // from getCiValue, which SetCellFormula rewrites for the output row. An
                        // invalid formula leaves the cell blank.
                        SetCellFormula(cell, value.ToString(), ci.colIndex, i, rowIndex);
                        cell.SetCellType(ci.cellType);
                    }
                    catch (Exception)
                    {
                        cell.SetCellType(CellType.Blank);
                    }
                }

            }
            catch (Exception)
            {
                cell.SetCellType(CellType.Blank);
            }
            
        }

        /// <summary>
        /// Returns the template's own value by recorded cell type: the stored boolean or number,
        /// null for blank, and StringValue for every other type, which for formulas is the formula
        /// text.
        /// </summary>
        private object getCiValue(CellInfo ci)
        {
            Object value = null;
            switch (ci.cellType)
            {

                case CellType.Boolean:
                    value = ci.BoolValue;
                    break;
                case CellType.Numeric:
                    value = ci.NumericValue;
                    break;
                case CellType.Blank:
                    value = null;
                    break;
                default:
                    value = ci.StringValue;
                    break;
            }
            return value;

        }

        // 设置Excel公式
        private void SetCellFormula(HSSFCell cell, string formula,int Deviation,int i,int index)
        {
            //表格内或跨区域从
            Regex r = new Regex(regex);
            // Rewrites row numbers in a copied formula. index is the output row's 1-based number,
            // i the template row, and Deviation the template column. Nothing is rewritten unless
            // index is above i. A formula containing ':' has only its ranges adjusted; otherwise
            // single references are moved. After a rewrite, the formula is evaluated so the cell
            // also holds a result.
            Regex r1 = new Regex("[0-9]+");

            //表格外主（跨区域）
            Regex r2 = new Regex(regex + ":" + regex);//区域主
            if (index > i)
            {
                //范围
                if (formula.ToLower().Contains(":"))
                {
                    string formulaToReplace = formula;
                    foreach (Match m in r2.Matches(formula))
                    {
                        int indexi = m.Value.IndexOf(":");
                        int ii1 = 0, ii2 = 0;
                        string strxy1 = m.Value.Substring(0, indexi);
                        string strxy2 = m.Value.Substring(indexi + 1, m.Value.Length - indexi - 1);
                        // Convert.ToInt16 limits row numbers to 32767. A larger one throws, and
                        // SetCellValue then blanks the cell.
                        ii1 = Convert.ToInt16(r1.Match(strxy1).Value);
                        ii2 = Convert.ToInt16(r1.Match(strxy2).Value);
                        // A range is stretched only if it spans the detail row (RowCopy + 1 in
                        // 1-based terms); its start moves down by StartIndex and its end row
                        // becomes StartIndex + RowCopy + detailCount. Example: a detail row at
                        // index 4 with 3 records and StartIndex 0 turns C5:C5 into C5:C7.
                        if (ii1 <= RowCopy + 1 && RowCopy + 1 <= ii2)
                        {
                            int I1 = StartIndex + RowCopy + detailCount;
                            formulaToReplace = formulaToReplace.Replace(strxy1 + ":" + strxy2, strxy1.Replace(ii1.ToString(), (StartIndex + ii1).ToString()) + ":" + strxy2.Replace(ii2.ToString(), I1.ToString()));
                        }
                        // The formula is written after each matching range, so a formula with ':'
                        // but no letter-digit range is never set here.
                        cell.SetCellFormula(formulaToReplace);
                    }


                }
                //非范围
                else
                {
                    string formulaToReplace = formula;
                    // A formula in template column 0 is written unchanged.
                    if (Deviation == 0)
                    {
                        cell.SetCellFormula(formulaToReplace);
                        return;
                    }
                    string formulaToReplaceChar = "";
                    int findIndex = 0;
                    int index2 = 0;
                    //分割
                    foreach (Match m in r.Matches(formula))
                    {
                        formulaToReplaceChar = "";
                        int inrow = 0;
                        Match m2 = r1.Match(m.Value);
                        if (findIndex == 0)
                        {
                            findIndex = formulaToReplace.IndexOf(m.Value);
                        }
                        else
                        {
                            // The search restarts past the previous match, offset by the length of
                            // the last replacement, to reach the next occurrence.
                            findIndex = formulaToReplace.IndexOf(m.Value, findIndex + index2);
                        }

                        if (formulaToReplace.Length > findIndex + m.Value.Length)
                        {
                            formulaToReplaceChar = formulaToReplace.Substring(findIndex + m.Value.Length, 1);
                        }

                        //返回被捕获匹配中第一次捕获的子字符串 
                        int.TryParse(m2.Value, out inrow);

                        // Only references above the output row (1 to index - 1) move. On the
                        // detail row they point to the current output row; elsewhere they shift by
                        // StartIndex only. Example: on a detail row at output row 7, B5*C5 becomes
                        // B7*C7; with StartIndex 20, A3 on another row becomes A23.
                        if (inrow > 0 && inrow < index)
                        {

                            string inrowstr;
                            if (i == RowCopy)
                            {
                                inrowstr = index.ToString();
                            }
                            else
                            {
                                inrowstr = (StartIndex + inrow).ToString();
                            }
                            index2 = inrowstr.Length;
                            //替换
                            formulaToReplace = formulaToReplace.Replace(m.Value, m.Value.Replace(inrow.ToString(), inrowstr));
                        }

                    }

                    cell.SetCellFormula(formulaToReplace);

                }

                // Evaluation uses wb, the output workbook, and stores the computed result with the
                // formula.
                HSSFFormulaEvaluator evaluator = new HSSFFormulaEvaluator(wb);
                evaluator.EvaluateFormulaCell(cell);

                return;
            }
            // A formula whose output row is not below its template row is written verbatim.
            cell.SetCellFormula(formula);
        }

        /// <summary>
        /// Maps a template row to its output row. Example: RowCopy 4, three detail records
        /// (sheetrowcount 2), StartIndex 0: template row 3 goes to 3, detail copies 0 to 2 go to
        /// rows 4 to 6, and template row 5 goes to 7.
        /// </summary>
        private HSSFRow CreateRow(HSSFSheet newsheet, int i, int num)
        {


            if (i < RowCopy)
            {
                return (HSSFRow)newsheet.CreateRow(i + StartIndex);
            }
            else if (i == RowCopy)
            {
                return (HSSFRow)newsheet.CreateRow(i + StartIndex + num);
            }
            else
            {
                return (HSSFRow)newsheet.CreateRow(i + StartIndex + sheetrowcount);
            }


        }

        // 获取Excel Sheet对象
        private HSSFSheet GetSheet(string fileName)
        {
            // 读取excel文件
            // sheet页的名称必须为Sheet1，才算是模版sheet页
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                // The stream closes once HSSFWorkbook has read it, and the template stays in wb
                // for the scan.
                wb = new HSSFWorkbook(fs);
            }

            HSSFSheet sheetd = (HSSFSheet)wb.GetSheet("Sheet1");

            return sheetd;


        }

        //样式2012-08-08
        private void createstyle()
        {
            // Builds two styles in wb: centred text in a bold 20-point font, and one with an
            // 80-point font of weight 400. Font heights are in twentieths of a point.
            stylexx = (HSSFCellStyle)wb.CreateCellStyle();
            stylexx2 = (HSSFCellStyle)wb.CreateCellStyle();
            font1 = (HSSFFont)wb.CreateFont();
            font2 = (HSSFFont)wb.CreateFont();
            stylexx.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            font1.FontHeight = 20 * 20;
            font1.Boldweight = 700;
            stylexx.SetFont(font1);
            font2.FontHeight = 20 * 80;
            font2.Boldweight = 20 * 20;
            stylexx2.SetFont(font2);
        }
        //取特征码
        private void GetPostion(int a, int b)
        {
            // Sized to the scanned row count, so every row index CopySheet visits, up to
            // LastRowNum + 2, has a prefix.
            a_string = new string[a];
            for (int i = 0; i < a; i++)
            {
                a_string[i] = System.Guid.NewGuid().ToString();

            }

        }

        private void CreateExcelData(HSSFSheet sht)
        {
            // Fills 70 rows with fixed text in columns 0 and 1 using the createstyle styles, so
            // createstyle must run first. It then adds row breaks after rows 2, 8, 22 and 60 with
            // automatic breaks on.
            for (int i = 0; i < 70; i++)
            {
                HSSFRow excelRow = (HSSFRow)sht.CreateRow(i);

                HSSFCell excelCell = (HSSFCell)excelRow.CreateCell(0);
                excelCell.SetCellValue("Sales Report");
                excelCell.CellStyle = stylexx;

                HSSFCell excelCell2 = (HSSFCell)excelRow.CreateCell(1);
                excelCell2.SetCellValue("aaaaaa");
                excelCell2.CellStyle = stylexx2;
            }
            sht.SetRowBreak(2);
            sht.Autobreaks = true;
            IEnumerator ie = sht.RowBreaks.GetEnumerator();
            sht.SetRowBreak(8);
            sht.SetRowBreak(22);
            sht.SetRowBreak(60);

        }
    }




}
