/*
 * Moves tabular data between DataTables and spreadsheet files. Imports choose a reader by file
 * extension: .xls goes through the Jet OLE DB provider or through NPOI, and .csv is read by plain
 * comma splitting. Import failures come back as a ref error string and a null table. Exports first
 * ask for a target file in a SaveFileDialog, defaulting to a name built from the current time.
 * They then either drive an Excel instance through COM interop and kill its process after saving,
 * or write tab-separated text under an .xls name. Both exports pass the saved path to
 * MyHelper.RunPath.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace QualeNo.Helper.VelteLio
{
    public class ExcelOperatingHelper
    {
        /// <summary>
        /// Maps the automated Excel window handle to its process id so that ExportDataTableToExcel
        /// can end that process.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetWindowThreadProcessId", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        /// <summary>
        /// 读取Excel到DataTable（仅支持.xls）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="strErr"></param>
        /// <returns></returns>
        public DataTable SelectDataTableByExcel(string path, ref string strErr)
        {
            DataTable dt = null;
            try
            {
                string strExtension = new FileInfo(path.Trim()).Extension;
                if (strExtension.ToLower().Equals(".xls"))
                {
                    // Jet 4.0 with Excel 8.0 reads the binary workbook format, hence the extension
                    // check. The first table name in the schema (column 2, TABLE_NAME) is the
                    // sheet that gets read in full.
                    string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path.Trim() + ";Extended Properties=Excel 8.0;";
                    OleDbConnection conn = new OleDbConnection(strConn);
                    conn.Open();
                    DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    string strSheetName = schemaTable.Rows[0][2].ToString().Trim();
                    string strSql = "Select * From [" + strSheetName + "]";
                    dt = new DataTable();
                    OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, conn);
                    adapter.Fill(dt);
                    conn.Close();
                    return dt;
                }
                // Reached only for files that are not .xls; on success strErr is left untouched.
                strErr = "请导入.xls格式文件，即 Excel 93-2003 类型工作表。";
            }
            catch (Exception ex)
            {
                strErr = "导入Excel异常：" + ex.Message;
            }
            return null;
        }

        /// <summary>
        /// 读取Excel或CSV文件到DataTable
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="index"></param>
        /// <param name="isHeader"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public DataTable ReadExcelIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                errMsg = "请选择要导入的文件";
                return null;
            }
            string strExtension = new FileInfo(filePath.Trim()).Extension;
            // Extension matching is case-insensitive. The CSV branch sets no error text and lets
            // its exceptions propagate to the caller.
            if (strExtension.ToLower().Equals(".xls"))
                return ReadxlsIntoDataTable(filePath, index, isHeader, ref errMsg);
            else if (strExtension.ToLower().Equals(".csv"))
                return ImportCSVIntoDataTable(filePath);
            else
            {
                errMsg = "请选择正确的文件格式";
                return null;
            }
        }

        /// <summary>
        /// 用NPOI读取.xls文件
        /// </summary>
        private DataTable ReadxlsIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            IWorkbook workbook;
            try
            {
                // Only opening and parsing the workbook is guarded here. HSSFWorkbook handles the
                // binary .xls format only.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(fs);
                }
            }
            catch (Exception ex)
            {
                errMsg = "导入Excel异常：" + ex.Message;
                return null;
            }
            ISheet sheet = workbook.GetSheetAt(0);
            DataTable dt = new DataTable();
            // Row 0 of the first sheet supplies the column names from each cell's string value.
            // LastCellNum is one past the last cell index, so the loop bound is exclusive.
            IRow headerRow = sheet.GetRow(0);
            int cellCount = headerRow.LastCellNum;
            for (int i = headerRow.FirstCellNum; i < cellCount; i++)
            {
                DataColumn column = new DataColumn(headerRow.GetCell(i).StringCellValue);
                dt.Columns.Add(column);
            }
            int rowCount = sheet.LastRowNum;
            // LastRowNum is a zero-based index, hence the inclusive bound. Missing rows still add
            // an empty DataRow, so row positions match the sheet.
            for (int i = sheet.FirstRowNum + 1; i < rowCount + 1; i++)
            {
                IRow row = sheet.GetRow(i);
                DataRow dataRow = dt.NewRow();
                if (row != null)
                {
                    // Cells are shifted by the header's first column: with a header starting at
                    // column B (index 1), sheet cell 1 lands in DataTable column 0. Each value is
                    // stored as the cell's text.
                    for (int j = Math.Max(row.FirstCellNum, headerRow.FirstCellNum); j < cellCount; j++)
                    {
                        if (row.GetCell(j) != null)
                            dataRow[j - headerRow.FirstCellNum] = row.GetCell(j).ToString();
                    }
                }
                dt.Rows.Add(dataRow);
            }
            return dt;
        }

        /// <summary>
        /// 读取CSV文件到DataTable
        /// </summary>
        private DataTable ImportCSVIntoDataTable(string filePath)
        {
            DataTable dt = new DataTable();
            // Reads with Encoding.Default. The first line gives the column names, with quotes
            // turned into spaces and each name trimmed.
            using (StreamReader reader = new StreamReader(filePath, Encoding.Default))
            {
                string strHeader = reader.ReadLine();
                string[] headers = strHeader.Split(new char[] { ',' });
                foreach (string header in headers)
                {
                    dt.Columns.Add(header.Replace('"', ' ').Trim());
                }
                string strLine = reader.ReadLine();
                while (strLine != null)
                {
                    // Every comma splits, quoted or not. Quotes become spaces that are trimmed
                    // only at the ends of the line, so "a","b" yields the fields 'a ' and ' b'.
                    // The string[] becomes the row's item array, filling columns in order.
                    string[] values = strLine.Replace('"', ' ').Trim().Split(new char[] { ',' });
                    dt.Rows.Add(values);
                    strLine = reader.ReadLine();
                }
                reader.Close();
            }
            return dt;
        }

        /// <summary>
        /// 通过Excel组件导出DataTable
        /// </summary>
        /// <param name="mytb1"></param>
        /// <returns></returns>
        public bool ExportDataTableToExcel(DataTable mytb1)
        {
            bool result = false;
            SaveFileDialog saveDialog = new SaveFileDialog();
            DateTime now = DateTime.Now;
            // Builds a timestamp name: four-digit year, then two-digit month and day, a dash, then
            // two-digit hour, minute and second. It names both the default file and the new
            // worksheet.
            string strFileName = now.Year.ToString().PadLeft(2) + now.Month.ToString().PadLeft(2, '0') + now.Day.ToString().PadLeft(2, '0') + "-" + now.Hour.ToString().PadLeft(2, '0') + now.Minute.ToString().PadLeft(2, '0') + now.Second.ToString().PadLeft(2, '0');
            saveDialog.Title = "导出Excel文件到";
            saveDialog.FileName = strFileName + ".xls";
            // Cancelling the dialog returns false before any Excel instance starts.
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return result;
            }

            // Starts Excel through COM and adds one worksheet to a new single-sheet workbook; that
            // worksheet is the one that gets filled.
            Excel.Application excelApp = new Excel.Application();
            if (excelApp == null)
            {
                MessageBox.Show("导出表格失败，请检查电脑是否已安装Excel。", "提示");
                return false;
            }
            Excel.Workbooks workbooks = excelApp.Workbooks;
            Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
            worksheet.Name = strFileName;

            Excel.Range range = null;
            // Row 1 holds the bold, centered, bordered column names, and data starts at row 2,
            // since Excel cells are 1-based.
            for (int col = 0; col < mytb1.Columns.Count; col++)
            {
                worksheet.Cells[1, col + 1] = mytb1.Columns[col].ColumnName;
                range = (Excel.Range)worksheet.Cells[1, col + 1];
                range.Font.Bold = true;
                range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                range.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, null);
                range.ColumnWidth = 4.63;
                range.EntireColumn.AutoFit();
            }
            for (int row = 0; row < mytb1.Rows.Count; row++)
            {
                for (int col = 0; col < mytb1.Columns.Count; col++)
                {
                    // Each value is written cell by cell with a 9-point font and a border, and the
                    // column width is re-fitted after every cell.
                    worksheet.Cells[row + 2, col + 1] = mytb1.Rows[row][col];
                    range = (Excel.Range)worksheet.Cells[row + 2, col + 1];
                    range.Font.Size = 9;
                    range.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin, Excel.XlColorIndex.xlColorIndexAutomatic, null);
                    range.EntireColumn.AutoFit();
                }
            }
            // At this point range still refers to the last cell written by the loops above.
            range.Borders[Excel.XlBordersIndex.xlInsideHorizontal].Weight = Excel.XlBorderWeight.xlThin;
            if (mytb1.Columns.Count > 1)
            {
                range.Borders[Excel.XlBordersIndex.xlInsideVertical].Weight = Excel.XlBorderWeight.xlThin;
            }
            try
            {
                // xlExcel8 saves in the binary 97-2003 format, matching the .xls name. On failure
                // the exception text is shown and false is returned.
                workbook.SaveAs(saveDialog.FileName, Excel.XlFileFormat.xlExcel8, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "提示");
                return false;
            }
            if (excelApp != null)
            {
                int processId;
                // The process is found through the application's main window handle and killed,
                // which ends Excel without a Quit call.
                GetWindowThreadProcessId(new IntPtr(excelApp.Hwnd), out processId);
                Process.GetProcessById(processId).Kill();
            }
            MyHelper.RunPath(saveDialog.FileName);
            return true;
        }

        /// <summary>
        /// 以制表符文本方式导出DataTable（不含第一列）
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public bool OutExcelList(DataTable dgv)
        {
            bool result = false;
            string strPath = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
            DateTime now = DateTime.Now;
            string strFileName = now.Year.ToString().PadLeft(2) + now.Month.ToString().PadLeft(2, '0') + now.Day.ToString().PadLeft(2, '0') + "-" + now.Hour.ToString().PadLeft(2, '0') + now.Minute.ToString().PadLeft(2, '0') + now.Second.ToString().PadLeft(2, '0');
            saveDialog.Title = "导出Excel文件到";
            saveDialog.FileName = strFileName + ".xls";
            saveDialog.FilterIndex = 0;
            saveDialog.RestoreDirectory = true;
            saveDialog.CreatePrompt = false;
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            // A chosen name of exactly .xls skips the write and returns false.
            if (saveDialog.FileName != ".xls")
            {
                Stream stream = null;
                try
                {
                    stream = saveDialog.OpenFile();
                    strPath = saveDialog.FileName;
                    if (strPath.Equals("")) return false;
                    if (!Path.IsPathRooted(strPath)) return false;
                    StreamWriter writer = null;
                    string strHeader = "";
                    try
                    {
                        // Code page 0 selects the system default encoding. Column 0 is left out of
                        // the header and of every row, and tabs separate the remaining columns.
                        writer = new StreamWriter(stream, Encoding.GetEncoding(0));
                        for (int col = 1; col < dgv.Columns.Count; col++)
                        {
                            if (col > 1)
                            {
                                strHeader += "\t";
                            }
                            strHeader += dgv.Columns[col].ColumnName;
                        }
                        writer.WriteLine(strHeader);
                        for (int row = 0; row < dgv.Rows.Count; row++)
                        {
                            string strLine = "";
                            for (int col = 1; col < dgv.Columns.Count; col++)
                            {
                                if (col > 1)
                                {
                                    strLine += "\t";
                                }
                                // Values that are grid cells are exported by their content: a link
                                // cell by its Value, an image cell by its ToolTipText, and a
                                // single space when that is null.
                                if (dgv.Rows[row][col] is DataGridViewLinkCell)
                                {
                                    if (((DataGridViewLinkCell)dgv.Rows[row][col]).Value != null)
                                        strLine += ((DataGridViewLinkCell)dgv.Rows[row][col]).Value.ToString().Replace("\t", "");
                                    else
                                        strLine += " ";
                                }
                                else if (dgv.Rows[row][col] is DataGridViewImageCell)
                                {
                                    if (((DataGridViewImageCell)dgv.Rows[row][col]).ToolTipText != null)
                                        strLine += ((DataGridViewImageCell)dgv.Rows[row][col]).ToolTipText.ToString().Replace("\t", "");
                                    else
                                        strLine += " ";
                                }
                                else
                                {
                                    // In plain values, angle brackets become full-width forms,
                                    // line feeds are removed, and carriage returns and tabs become
                                    // NUL characters, so the tab layout holds. Each row ends with
                                    // a bare line feed.
                                    strLine += dgv.Rows[row][col].ToString().Replace("<", "＜").Replace(">", "＞").Replace("\n", "").Replace('\r', '\0').Replace('\t', '\0');
                                }
                            }
                            writer.Write(strLine);
                            writer.Write("\n");
                        }
                        writer.Close();
                        stream.Close();
                        result = true;
                        // On success, reports the row count and passes the file to
                        // MyHelper.RunPath.
                        MessageBox.Show("导出Excel成功,共计" + dgv.Rows.Count.ToString() + "条数据。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        MyHelper.RunPath(saveDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("导出失败，错误消息如下：\t\n" + ex.ToString());
                    }
                    finally
                    {
                        writer.Close();
                        stream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Matches the runtime's Chinese message text for a file in use by another
                    // process, so this branch depends on the message language. For any other
                    // failure, a message is shown only if the stream was opened.
                    if (ex.Message.IndexOf("正由另一进程使用") > -1)
                        MessageBox.Show("导出覆盖失败，该文档已经打开，请先关闭后再覆盖。", "失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else if (stream != null)
                        MessageBox.Show("导出失败，请先确认该Excel文档没有被打开。", "失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            return result;
        }
    }
}
