/*
 * Moves table data between files and DataTable objects for a Windows Forms program.
 * SelectDataTableByExcel reads the first sheet of an .xls through the Jet OLE DB provider.
 * ReadExcelIntoDataTable chooses by extension: .xls files go to NPOI and .csv files go to a plain
 * text parser. ExportDataTableToExcel works the other way: it drives an installed Excel through
 * COM interop to write a new .xls chosen in a save dialog, ends that Excel process and calls
 * MyHelper.RunPath to show the file. Read failures that the code catches come back as null with a
 * message in the ref string, and export failures appear in message boxes.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using Microsoft.Office.Interop.Excel;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using DataTable = System.Data.DataTable;

namespace SelnoTo.Helper
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls; only GetWindowThreadProcessId
    /// is static.
    /// </summary>
    public class ExcelOperatingHelper
    {
        /// <summary>
        /// 专门用来打开指定Excel文件的文件路径（.xls）读取指定目标表名为DataTable表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable SelectDataTableByExcel(string path, ref string strErr)
        {
            DataTable dt = null;
            try
            {
                // ToLower makes the extension check case-insensitive, so .XLS passes; a null path
                // throws here and ends in the catch with the exception text in strErr.
                string fileExtend = new FileInfo(path.Trim()).Extension;
                if (fileExtend.ToLower().Equals(".xls"))  //Excel 97-2003
                {
                    DataTable dtTable = new DataTable();
                    System.Collections.ArrayList sTable = new System.Collections.ArrayList();
                    // Jet 4.0 with Excel 8.0 reads only the 97-2003 binary format, which is why
                    // the extension is checked first; the provider is a 32-bit component and must
                    // be installed.
                    string oleDbConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path.Trim() + ";Extended Properties=Excel 8.0;";
                    System.Data.OleDb.OleDbConnection myConn = new System.Data.OleDb.OleDbConnection(oleDbConnectionString);
                    myConn.Open();
                    // The Tables schema has one row per sheet or named range, and column 2 of each
                    // row holds the table name, such as Sheet1$.
                    System.Data.DataTable schemaTable = myConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                    // The first schema row picks the sheet to read; a schema with no rows makes
                    // Rows[0] throw, which lands in the catch.
                    string sTableName = schemaTable.Rows[0][2].ToString().Trim(); //Excel中第一个sheet名称
                    int i = 0;
                    while (i < schemaTable.Rows.Count)
                    {
                        // Removes leading quotes and then surrounding quotes and dollar signs, so
                        // 'My Sheet$' becomes My Sheet.
                        sTable.Add(schemaTable.Rows[i][2].ToString().TrimStart('\'').Trim(new char[] { '\'', '$' }));
                        i++;
                    }
                    sTable.Sort(); 
                    // The name is bracketed as the schema returned it, with its $ kept, because
                    // OLE DB addresses a whole sheet as [Name$].
                    string sql_SLECTE = "Select * From [" + sTableName + "]";
                    System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(sql_SLECTE, myConn);
                    dt = new DataTable();
                    System.Data.OleDb.OleDbDataAdapter ad = new System.Data.OleDb.OleDbDataAdapter(sql_SLECTE, myConn);
                    // Fill copies each sheet row into dt; with the provider's default settings the
                    // first sheet row supplies the column names.
                    ad.Fill(dt);
                    myConn.Close();
                    return dt;
                }
                else
                {
                    strErr = "请导入.xls格式文件，即 Excel 93-2003 类型工作表。";
                    return null;
                }
            }
            catch (Exception excep)
            {
                strErr = "导入Excel异常：" + excep.Message;
                return null;
            }
        }

        /// <summary>
        /// Win32 call that writes the id of the process owning window hwnd into ID;
        /// ExportDataTableToExcel uses it to find the process behind excelApp.Hwnd.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        /// <summary>  
        /// 将excel表格的数据读到dataTable中
        /// </summary>
        /// <param Name="filePath">excel文件路径</param>
        /// <param Name="index">要读的表格表示第几个表格,0表示第一个.只能读取但值不能相同</param>
        /// <param Name="isHeader">表格是否有表头</param>
        public DataTable ReadExcelIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            // Null and empty paths are refused before FileInfo, which would throw on them.
            if (string.IsNullOrEmpty(filePath))
            {
                errMsg = "请选择要导入的文件";
                return null;
            }

            string fileExtend = new FileInfo(filePath.Trim()).Extension;
            if (fileExtend.ToLower().Equals(".xls")) //Excel 97-2003 
            {
                // The .xls route reports load failures through errMsg.
                return ReadxlsIntoDataTable(filePath, index, isHeader, ref errMsg);
            }
            else if (fileExtend.ToLower().Equals(".csv"))
            {
                // The CSV route takes no errMsg, so its exceptions, such as a missing file, go up
                // to the caller.
                return ImportCSVIntoDataTable(filePath);
            }
            else
            {
                errMsg = "请选择正确的文件格式";
                return null;
            }
        }

        /// <summary>  
        /// 将excel表格的数据读到dataTable中
        /// </summary>
        /// <param Name="filePath">excel文件路径</param>
        /// <param Name="index">要读的表格表示第几个表格,0表示第一个</param>
        /// <param Name="isHeader">表格是否有表头</param>
        private DataTable ReadxlsIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            IWorkbook workbook;
            try
            {
                // HSSFWorkbook reads the whole stream into memory, so the file is closed right
                // after loading; a missing, locked or non-97-2003 file fails here and is reported
                // through errMsg.
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    workbook = new HSSFWorkbook(stream);  //HSSF存储的是excel的97-2003版文件 
            }
            catch (Exception excep)
            {
                errMsg = "导入Excel异常：" + excep.Message;
                return null;
            }


            //获取第一个sheet  
            var sheet = workbook.GetSheetAt(0);
            // Exceptions from this point on are not caught and go up to the caller.
            DataTable data = new DataTable();
            //获取表头 
            IRow headerRow = sheet.GetRow(0);
            // LastCellNum is one past the last cell index, so a header with cells 0 to 4 gives
            // cellCount 5 and five columns.
            int cellCount = headerRow.LastCellNum;
            int j = headerRow.FirstCellNum;
            DataColumn column;
            for (; j < cellCount; j++)
            {
                // Each header cell must exist and hold text: a blank gap or a numeric header
                // throws, and two equal headers make Columns.Add throw a DuplicateNameException.
                column = new DataColumn(headerRow.GetCell(j).StringCellValue);
                data.Columns.Add(column);
            }
            // LastRowNum is the zero-based index of the last row, hence the inclusive bound
            // rowCount + 1 below; data starts on the row after the header.
            int rowCount = sheet.LastRowNum;
            //把每行的值放入表格  
            j = sheet.FirstRowNum + 1;
            for (; j < (rowCount + 1); j++)
            {
                IRow row = sheet.GetRow(j);
                DataRow dataRow = data.NewRow();
                // A missing row still adds an empty DataRow, so blank lines in the sheet keep
                // their position.
                if (row != null)
                {
                    // Cells beyond the header width are dropped, and each kept cell is stored as
                    // its ToString text, so numbers and dates arrive as strings.
                    for (int k = row.FirstCellNum; k < cellCount; k++)
                    {
                        if (row.GetCell(k) != null)
                            dataRow[k] = row.GetCell(k).ToString();
                    }
                }
                data.Rows.Add(dataRow);
            }
            return data;
        }


        private DataTable ImportCSVIntoDataTable(string filePath)
        {
            DataTable dt = new DataTable();
            // Encoding.Default is the system ANSI code page on .NET Framework; a byte order mark
            // in the file still takes precedence over it.
            using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
            {
                // The first line supplies the column names; an empty file makes ReadLine return
                // null, and Split then throws.
                string strLine = sr.ReadLine();
                string[] strArray = strLine.Split(',');
                foreach (var item in strArray)
                {
                    // Quotes become spaces and each header cell is trimmed, so "Name" gives Name.
                    dt.Columns.Add(item.Replace('"', ' ').Trim());
                }
                string strLine2 = sr.ReadLine();
                while (strLine2 != null)
                {
                    // Data lines are split with no quote handling, so commas inside quoted fields
                    // start new fields. Quotes become spaces and only the line ends are trimmed,
                    // so "a","b" yields a with a trailing space and b with a leading space. More
                    // fields than columns make Rows.Add throw, and fewer fields leave the rest
                    // DBNull.
                    string[] sArray = strLine2.Replace('"', ' ').Trim().Split(',');
                    dt.Rows.Add(sArray);
                    strLine2 = sr.ReadLine();
                }
                sr.Close();
            }
            return dt;
        }

        /// <summary>
        /// 将DataTable内数据插入到Excel(xls)
        /// </summary>
        /// <param name="mytb1"></param>
        /// <returns></returns>
        public bool ExportDataTableToExcel(DataTable mytb1)
        {
            bool ret = false;
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();//保存文件对话框
            DateTime nowtime = DateTime.Now;
            //显示默认的时间格式和文件后缀
            string date = nowtime.Year.ToString().PadLeft(2) + nowtime.Month.ToString().PadLeft(2, '0') + nowtime.Day.ToString().PadLeft(2, '0') + '-' + nowtime.Hour.ToString().PadLeft(2, '0') + nowtime.Minute.ToString().PadLeft(2, '0') + nowtime.Second.ToString().PadLeft(2, '0');
            // The timestamp is a four-digit year, two-digit month and day, a dash, then two-digit
            // hour, minute and second. That makes 15 characters, which fits Excel's 31-character
            // sheet name limit, and it serves as both the default file name and the sheet name.
            sfd.Title = "导出Excel文件到";
            sfd.FileName = date + ".xls";//默认文件名
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)//点击确定按钮
            {
                // Starts a new Excel instance, not visible by default, through COM, so Excel must
                // be installed on the machine.
                ApplicationClass excelApp = new ApplicationClass();
                if (excelApp == null)
                {
                    System.Windows.Forms.MessageBox.Show("导出表格失败，请检查电脑是否已安装Excel。", "提示");
                    return false;
                }
                Workbooks workbooks;
                Workbook workbook;
                Worksheet worksheet;
                Range range;
                workbooks = excelApp.Workbooks;
                // xlWBATWorksheet creates a workbook that holds a single worksheet.
                workbook = workbooks.Add(XlWBATemplate.xlWBATWorksheet);//创建工作簿（WorkBook：即Excel文件主体本省，其中可以包含多个Sheet（抽屉），用来存储不同的数据表。

                worksheet = null;
                // Worksheets.Add with count 1 inserts one more sheet before the active one; that
                // new sheet gets the timestamp name and all the data.
                if (worksheet == null)
                {
                    //先添加一个worksheet表
                    worksheet = workbook.Worksheets.Add(Type.Missing, Type.Missing, 1, Type.Missing) as Worksheet;
                    worksheet.Name = date;
                }
                range = null;

                //进度条取值
                long totalCount = mytb1.Rows.Count;
                long rowRead = 0;
                //行记录数
                float percent = 0;
                // Excel cells are 1-based, so DataTable column i goes to column i + 1 of row 1,
                // where it is bolded, centred and boxed.
                for (int i = 0; i < mytb1.Columns.Count; i++)//数据集中列名填充到worksheet表第一行
                {
                    worksheet.Cells[1, i + 1] = mytb1.Columns[i].ColumnName;
                    range = (Range)worksheet.Cells[1, i + 1];
                    range.Font.Bold = true;//标题加粗，默认是第一行为标题行
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;           //单元格内容水平居中
                    //单元格黑色细线
                    range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, null);
                    // The fixed width is set first and then replaced by AutoFit, which sizes the
                    // column to its content so far.
                    range.ColumnWidth = 4.63;//特定列的宽度
                    range.EntireColumn.AutoFit();

                }
                // Data starts on row 2 under the headers; every cell is written and styled with
                // its own COM calls, and AutoFit runs after each write so the width tracks the
                // longest value.
                for (int i = 0; i < mytb1.Rows.Count; i++)//数据集数据填充到Worksheet表中
                {
                    for (int j = 0; j < mytb1.Columns.Count; j++)
                    {
                        worksheet.Cells[i + 2, j + 1] = mytb1.Rows[i][j];
                        range = (Range)worksheet.Cells[i + 2, j + 1];
                        range.Font.Size = 9;
                        range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, null);
                        
                        range.EntireColumn.AutoFit();                        //自动调整列宽
                    }
                    rowRead++;
                    percent = (float)(100 * rowRead) / totalCount;
                }
                // range still points to the last cell written: the bottom-right data cell, or the
                // last header cell when the table has no rows.
                range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = XlBorderWeight.xlThin;
                if (mytb1.Columns.Count > 1)
                {
                    range.Borders[XlBordersIndex.xlInsideVertical].Weight = XlBorderWeight.xlThin;
                }

                
                try
                {
                    // xlExcel8 saves in the 97-2003 .xls format, the same format the readers above
                    // accept; a failed save is shown in a message box and returns false.
                    workbook.SaveAs(sfd.FileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel8, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, XlSaveAsAccessMode.xlNoChange,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);//保存文件
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "提示");
                    return false;
                }
                //这里，先杀掉创建的进程，然后在打开这个文件
                // Hwnd 0: no Excel window, so no Excel process to end (user32 is not there under Mono either).
                if (excelApp != null && excelApp.Hwnd != 0)
                {
                    // The window handle leads to the owning process id, and killing that process
                    // ends Excel without calling Quit; the workbook was already saved just above.
                    int id = 0;
                    GetWindowThreadProcessId(new IntPtr(excelApp.Hwnd), out id);
                    System.Diagnostics.Process myProcess = System.Diagnostics.Process.GetProcessById(id);
                    myProcess.Kill();
                }
                // Opens Explorer with the saved file selected; this also runs when no process was
                // ended.
                MyHelper.RunPath(sfd.FileName);
                return true;
            }
            // Reached when the dialog is cancelled, with ret still false.
            return ret;
        }
    }
}
