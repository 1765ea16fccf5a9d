/*
 * Moves tabular data between Excel or CSV files and DataTable objects. SelectDataTableByExcel
 * queries the first sheet of an .xls file through the Jet OLE DB provider. ReadExcelIntoDataTable
 * chooses a reader by extension: .xls files go to ReadxlsIntoDataTable (NPOI) and .csv files go to
 * ImportCSVIntoDataTable. Export asks for a target path in a save dialog and writes a DataTable
 * cell by cell into a new workbook through Excel interop. It then saves the workbook as .xls, ends
 * the Excel process found through GetWindowThreadProcessId and passes the saved path to
 * MyHelper.RunPath. A bad path or format comes back through the ref string argument with a null
 * return.
 */
using System;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Windows.Forms;

namespace BravaRio
{
    public class ExcelOperatingHelper
    {
        /// <summary>
        /// Writes the id of the process that owns window hwnd into ID; the export uses it to turn
        /// the Excel application's window handle into a process it can end.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]    //找到并关闭Excel进程（速度慢）
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        #region 导入

        //导入Excel到datatable表里面(仅支持2003版本Excel)
        public DataTable SelectDataTableByExcel(string path, ref string strErr)
        {
            // Stays null unless the query succeeds; a wrong extension or any exception sets strErr
            // and ends at the final return null.
            DataTable dataTableSelected = null;
            try
            {
                // The extension check ignores case, so .XLS passes too; .xlsx and every other
                // extension take the else branch.
                if (new FileInfo(path.Trim()).Extension.ToLower().Equals(".xls"))
                {
                    DataTable dataTable = new DataTable();
                    ArrayList arrSheets = new ArrayList();
                    // Jet with Excel 8.0 reads only the binary .xls format, and with no HDR
                    // setting the provider takes the sheet's first row as column names.
                    string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + path.Trim() + ";" + "Extended Properties=Excel 8.0;";
                    OleDbConnection conn = new OleDbConnection(strConn);
                    conn.Open();
                    // Column 2 of the Tables schema is the table name; a file with no sheets makes
                    // Rows[0] throw, and the catch below reports it.
                    DataTable sheetsName = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    //得到第一个工作表
                    string firstSheetName = sheetsName.Rows[0][2].ToString().Trim();
                    //获取Excel里面总共有多少个工作表
                    for (int i = 0; i < sheetsName.Rows.Count; i++)
                    {
                        // Jet lists a sheet name with a trailing $ and, when it holds spaces,
                        // wrapped in quotes, so 'My Sheet$' becomes My Sheet here, while
                        // firstSheetName keeps the raw form that the Select query needs.
                        arrSheets.Add(sheetsName.Rows[i][2].ToString().TrimStart('\'').Trim(new char[] { '\'', '$' }));
                    }
                    //将工作表名称从小到大进行排序
                    arrSheets.Sort();
                    //查询第一个工作表,获取所有数据
                    string strExcel = "Select * From [" + firstSheetName + "]";
                    OleDbCommand myCommand = new OleDbCommand(strExcel, conn);
                    dataTableSelected = new DataTable();
                    OleDbDataAdapter oledbAdpter = new OleDbDataAdapter(strExcel, conn);
                    oledbAdpter.Fill(dataTableSelected);
                    conn.Close();
                    return dataTableSelected;
                }
                else
                {
                    strErr = "请导入.xls格式文件，即 Excel 93-2003 类型工作表。";
                }
            }
            catch (Exception ex)
            {
                strErr = "导入Excel异常：" + ex.Message;
            }
            return null;
        }

        /// <summary>
        /// 读取excel转换成datatable并返回（仅限第一个sheet）
        /// </summary>
        /// <param name="filePath">excel 文件路径</param>
        /// <returns>转换后的datatable</returns>
        public DataTable ReadExcelIntoDataTable(string filePath, int index,bool isHeader, ref string errMsg)
        {
            // A null or empty path returns null with a prompt before FileInfo can throw on it.
            if (string.IsNullOrEmpty(filePath))
            {
                errMsg = "请选择要导入的文件";
                return null;
            }
            string strFileExtension = new FileInfo(filePath.Trim()).Extension;
            if (strFileExtension.ToLower().Equals(".xls"))
            {
                return ReadxlsIntoDataTable(filePath, index,isHeader,ref errMsg);
            }
            else if (strFileExtension.ToLower().Equals(".csv"))
            {
                // The CSV route takes no errMsg, so read errors such as a missing file are thrown
                // to the caller instead of being reported.
                return ImportCSVIntoDataTable(filePath);
            }
            else
            {
                errMsg = "请选择正确的文件格式";
                return null;
            }
        }

        /// <summary>
        /// 读取xls
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private DataTable ReadxlsIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            //初始化
            IWorkbook workbook = null;
            try
            {
                // The stream can close right after the constructor because HSSFWorkbook reads the
                // whole file into memory.
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(stream);
                }
            }
            catch (Exception ex)
            {
                errMsg = "导入Excel异常：" + ex.Message;
                return null;
            }
            // Only the first sheet is read, and its row 0 is taken as the header; if that row is
            // empty, GetRow returns null and the next line throws.
            ISheet sheet = workbook.GetSheetAt(0);
            DataTable data = new DataTable();
            IRow headerRow = sheet.GetRow(0);
            // LastCellNum is one past the last used cell index, so the loop stops before it:
            // header cells in B to D give FirstCellNum 1 and LastCellNum 4, which makes three
            // columns.
            int cellCount = headerRow.LastCellNum;
            int j = headerRow.FirstCellNum;

            for (int i = j; i < cellCount; i++)
            {
                // Every header position from first to last must hold a text cell; an empty gap or
                // a numeric header throws, and so does a repeated header text when Columns.Add
                // meets the duplicate name.
                DataColumn column = new DataColumn(headerRow.GetCell(i).StringCellValue);
                data.Columns.Add(column);
            }
            //数据转换
            //先填充数据对象
            for (int i = sheet.FirstRowNum + 1; i < sheet.LastRowNum + 1; i++)
            {
                IRow row = sheet.GetRow(i);
                DataRow dataRow = data.NewRow();
                // A missing row still adds an empty DataRow, so blank lines in the sheet stay
                // blank rows in the table.
                if (row != null)
                {
                    for (int j1 = j; j1 < cellCount; j1++)
                    {
                        // Cell j1 goes to column j1 - j, so the first header cell becomes column
                        // 0; empty cells stay DBNull, and filled ones are stored as their ToString
                        // text whatever their cell type.
                        if (row.GetCell(j1) != null)
                            dataRow[j1 - j] = row.GetCell(j1).ToString();
                    }
                }
                data.Rows.Add(dataRow);
            }
            return data;
        }


        /// <summary>
        /// 导入CSV
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private DataTable ImportCSVIntoDataTable(string filePath)
        {
            DataTable dt = new DataTable();

            using (StreamReader reader = new StreamReader(filePath, System.Text.Encoding.Default))
            {
                // The first line gives the column names; an empty file makes ReadLine return null,
                // and Split then throws.
                string[] headers = reader.ReadLine().Split(',');
                foreach (string header in headers)
                {
                    // Quotes become spaces and are trimmed away, so a quoted Name becomes Name;
                    // quotes do not protect commas, because each line is split at every comma.
                    dt.Columns.Add(header.Replace('"', ' ').Trim());
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] value = line.Replace('"', ' ').Trim().Split(',');
                    // The array fills one value per column: fewer values leave the remaining
                    // columns empty, and more values than columns make Rows.Add throw.
                    dt.Rows.Add(value);
                }
                reader.Close();
            }

            return dt;
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="mytb1"></param>
        public bool ExportDataTableToExcel(DataTable mytb1)
        {
            // Stays false when the dialog is cancelled, the only path that reaches the final
            // return.
            bool result = false;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            DateTime nowTime = DateTime.Now;
            // Builds a yyyyMMdd-HHmmss stamp: month, day and time parts are zero-padded, so month
            // 3 and minute 5 become 03 and 05, while PadLeft(2) leaves the four-digit year as it
            // is.
            string strNewFileName = nowTime.Year.ToString().PadLeft(2) + nowTime.Month.ToString().PadLeft(2, '0') + nowTime.Day.ToString().PadLeft(2, '0') + "-" + nowTime.Hour.ToString().PadLeft(2, '0') + nowTime.Minute.ToString().PadLeft(2, '0') + nowTime.Second.ToString().PadLeft(2, '0');

            saveFileDialog1.Title = "导出Excel文件到";
            saveFileDialog1.FileName = strNewFileName + ".xls";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Microsoft.Office.Interop.Excel.Application app = null;
                // Creating the Application throws COMException when Excel is not registered on the
                // machine; app then stays null and the message below is shown.
                try { app = new Microsoft.Office.Interop.Excel.Application(); } catch (COMException) { }
                if (app == null)
                {
                    System.Windows.Forms.MessageBox.Show("导出表格失败，请检查电脑是否已安装Excel。", "提示");
                    return false;
                }
                Workbooks workbooks = app.Workbooks;
                Workbook workbook = workbooks.Add(XlWBATemplate.xlWBATWorksheet);//创建Excel文档,并创建一个工作表

                Worksheet worksheet = null;
                if (worksheet == null)
                {
                    // Adds a sheet in front of the active one and names it with the 15-character
                    // stamp, which fits Excel's 31-character limit for sheet names.
                    worksheet = (Worksheet)workbook.Worksheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
                    worksheet.Name = strNewFileName;
                }
                Microsoft.Office.Interop.Excel.Range range = null;  //使用range给单元格赋值

                long totalCount = mytb1.Rows.Count; //总共记录条数
                long rowRead = 0;//已前进到的行数
                float percent = 0;
                // Excel cells are 1-based, so column i of the table becomes the header in row 1,
                // column i + 1.
                for (int i = 0; i < mytb1.Columns.Count; i++)
                {
                    worksheet.Cells[1, i + 1] = mytb1.Columns[i].ColumnName;    //赋值当前的列名

                    range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, i + 1];
                    range.Font.Bold = true;//字体加粗
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;//水平居中
                    range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, null);
                    range.ColumnWidth = 4.63;
                    range.EntireColumn.AutoFit();

                }
                // Data starts in row 2 under the headers, and each value goes through its own COM
                // calls, so export time grows with rows times columns.
                for (int i = 0; i < mytb1.Rows.Count; i++)
                {
                    for (int j = 0; j < mytb1.Columns.Count; j++)
                    {
                        worksheet.Cells[i + 2, j + 1] = mytb1.Rows[i][j];
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[i + 2, j + 1];
                        range.Font.Size = 9;
                        //根据列给行设置边框样式(外边框)
                        range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, null);
                        //设置列宽自适应
                        range.EntireColumn.AutoFit();
                    }
                    rowRead++;
                    percent = ((float)(100 * rowRead)) / totalCount;

                }
                // range holds the last cell written; it is null only when the table has no
                // columns, and then nothing is saved.
                if (range == null)
                {
                    return false;
                }
                range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = XlBorderWeight.xlThin;
                if (mytb1.Columns.Count > 1)
                {
                    range.Borders[XlBordersIndex.xlInsideVertical].Weight = XlBorderWeight.xlThin;
                }
                try
                {
                    // xlExcel8 is the 97-2003 binary format, which matches the .xls name offered
                    // in the dialog; a failed save shows the exception text and returns false.
                    workbook.SaveAs(saveFileDialog1.FileName, XlFileFormat.xlExcel8, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "提示");
                    return false;
                }

                if (app != null && app.Hwnd != 0)
                {
                    int generatedProcessID;

                    // An Excel instance started through interop can outlive its COM objects, so
                    // its process is found by window handle and killed once the file is saved.
                    // Without an Excel window (Hwnd 0) there is no Excel process to end.
                    GetWindowThreadProcessId(new IntPtr(app.Hwnd), out generatedProcessID);
                    Process proc = Process.GetProcessById(generatedProcessID);
                    proc.Kill();
                }
                MyHelper.RunPath(saveFileDialog1.FileName);

                return true;
            }


            return result;
        }
        #endregion
    }
}
