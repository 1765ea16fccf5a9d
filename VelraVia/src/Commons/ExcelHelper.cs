/*
 * Imports a spreadsheet or CSV file into a DataTable, choosing the reader by file extension. For
 * .xls files, NPOI's HSSF workbook is read cell by cell. For .csv files, each line is split by
 * GetDataList, which keeps commas inside quoted fields. Failures are reported through errMsg
 * rather than thrown: the xls path then returns null, while the CSV path returns whatever rows it
 * had read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using DevExpress.XtraEditors;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace VelraVia.Commons
{
    /// <summary>
    /// Excel帮助类
    /// </summary>
    public class ExcelHelper
    {
        #region 导入Excel文件
        /// <summary>
        /// 读取excel文件，导入到DataTable（使用NPOI）
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="index">表索引，用来读取excel中的哪一个表</param>
        /// <param name="isHeader">是否包含表头:true-包含表头，false-不包含表头（默认表头在第一行）</param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public DataTable ReadExcelIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                errMsg = "请选择要导入的文件";
                return null;
            }
            // The extension is compared in lower case, so ".XLS" and ".Csv" also match. Any other
            // extension, including .xlsx, sets errMsg and returns null.
            string fileExtens = new FileInfo(filePath.Trim()).Extension;
            if (fileExtens.ToLower().Equals(".xls"))
                return ReadxlsIntoDataTable(filePath, index, isHeader, ref errMsg);//读取excel文件
            else if (fileExtens.ToLower().Equals(".csv"))
                return ImportCSVIntoDataTable(filePath, ref errMsg);//导入CSV
            else
            {
                errMsg = "请选择正确的文件格式";
                return null;
            }
        }
        private DataTable ReadxlsIntoDataTable(string filePath, int index, bool isHeader, ref string errMsg)
        {
            IWorkbook workbook;
            //读取Excel文件
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // HSSFWorkbook reads only the binary .xls format, which is why only that
                    // extension is routed here.
                    workbook = new HSSFWorkbook(fs);
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                errMsg = "导入Excel异常：" + e.Message;
                return null;
            }
            // The sheet at index is read; the first row gives the column names only when isHeader
            // is true, otherwise the columns get default names and the first row is data.
            ISheet sheet = workbook.GetSheetAt(index);
            DataTable table = new DataTable();
            IRow headerRow = sheet.GetRow(0);//第一行 
            // LastCellNum is one past the last used cell. A header with cells A to C gives 3, so
            // columns 0 to 2 are created.
            int columnCount = headerRow.LastCellNum;//取得最后一列号
            int i = headerRow.FirstCellNum;//第一列
            for (; i < columnCount; i++)
            {
                // A missing header cell gives an empty name, which the table replaces with a
                // default column name; other cells use their displayed text.
                DataColumn column = new DataColumn(isHeader ? Convert.ToString(headerRow.GetCell(i)) : "");
                table.Columns.Add(column);
            }
            // LastRowNum is the zero-based index of the last row, hence the loop bound of rowCount
            // + 1.
            int rowCount = sheet.LastRowNum;

            i = isHeader ? sheet.FirstRowNum + 1 : sheet.FirstRowNum;//第一行是列名,所以i的初始值加上1
            for (; i < rowCount + 1; i++)
            {
                // A fully empty row gives null here and is skipped.
                IRow row = sheet.GetRow(i);//行
                if (row == null)
                    continue;
                DataRow dataRow = table.NewRow();
                // Values are stored by cell index j, so a cell's position in the sheet decides its
                // column. Cells beyond the header's last column are not read.
                for (int j = row.FirstCellNum; j < columnCount; j++)
                {
                    ICell cell = row.GetCell(j);//某一行的某一列
                    if (cell == null)
                    {
                        dataRow[j] = null;
                    }
                    else
                    {
                        switch (cell.CellType)
                        {
                            case CellType.Blank:
                                dataRow[j] = null;
                                break;
                            case CellType.Boolean:
                                dataRow[j] = cell.BooleanCellValue;
                                break;
                            case CellType.Numeric:
                                // A numeric cell whose style format is one of the listed codes is
                                // read as a date and written as yyyy-MM-dd HH:mm:ss text. Other
                                // numeric cells keep NPOI's displayed text.
                                short dataFormat = cell.CellStyle.DataFormat;
                                if (
                                    dataFormat != 14 && dataFormat != 31 && dataFormat != 57 &&
                                    dataFormat != 58 && dataFormat != 22 && dataFormat != 0xb0
                   )
                                {
                                    string CVStr = cell.ToString().Trim();
                                    dataRow[j] = CVStr;
                                }
                                else
                                {
                                    DateTime date = cell.DateCellValue.Value;
                                    dataRow[j] = date.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                break;
                            case CellType.String:
                                dataRow[j] = cell.StringCellValue;
                                break;
                            case CellType.Error:
                                dataRow[j] = cell.ErrorCellValue;
                                break;
                            case CellType.Formula:
                            default:
                                // A formula cell stores its formula text with a leading equals
                                // sign, not the computed result.
                                dataRow[j] = "=" + cell.CellFormula;
                                break;
                        }
                    }
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
        /// <summary>
        /// 导入CSV文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private DataTable ImportCSVIntoDataTable(string filePath, ref string errMsg)
        {
            DataTable dt = new DataTable();
            try
            {
                // Encoding.Default is the system's ANSI code page, so the file is decoded with it
                // rather than as UTF-8.
                using (StreamReader sr = new StreamReader(filePath, Encoding.Default)) //读取CSV文件中的数据
                {
                    string firstLine = sr.ReadLine(); //第一行是文件标题名
                    // Header cells are split on plain commas, and their quote characters become
                    // spaces that are then trimmed away.
                    string[] headerArr = firstLine.Split(',');
                    foreach (string header in headerArr) //Table增加表头
                        dt.Columns.Add(header.Replace('"', ' ').Trim());
                    string rowLine = sr.ReadLine();
                    while (rowLine != null)
                    {
                        List<string> rowDataList = GetDataList(rowLine);
                        string[] rowDataArr = rowDataList.ToArray();
                        // The string array supplies the row's values. A line with more fields than
                        // there are header columns throws, and the catch records errMsg while
                        // keeping the rows already added.
                        dt.Rows.Add(rowDataArr); //向表中增加数据
                        rowLine = sr.ReadLine();
                    }
                    sr.Close();
                }
            }
            catch (Exception e)
            {
                // This is also reached for an empty file, because its null first line cannot be
                // split; the empty table is still returned.
                errMsg = "导入Excel异常：" + e.Message;
            }
            return dt;
        }
        /// <summary>
        /// 根据CVS每一行数据得到List
        /// </summary>
        /// <param name="csvStr"></param>
        /// <returns></returns>
        private List<string> GetDataList(string csvStr)
        {
            // Splits one CSV line into fields while keeping commas inside double-quoted fields.
            // Quoted fields are pulled out first and keyed by column index in a SortedList. The
            // rest of the line is then split on commas to fill the free indexes. Enumerating the
            // SortedList yields the fields in column order. Example: 1,"a,b",c stores a,b at index
            // 1 and leaves 1,,c, so the result is [1, a,b, c].
            List<string> list = new List<string>();
            SortedList sortList = new SortedList();
            // Each pair of double quotes becomes a single quote mark, so the regex, which allows
            // no quote inside a field, still matches. The mark is turned back into a double quote
            // when the field is stored.
            string tempStr = csvStr.Replace("\"\"", "'");
            MatchCollection mCollection = System.Text.RegularExpressions.Regex.Matches(
                tempStr,
                "(?<=^|,)\"([^\"]+)\"(?=,|$)",
                System.Text.RegularExpressions.RegexOptions.ExplicitCapture);
            foreach (var item in mCollection)
            {
                string oldString = item.ToString();
                if (tempStr.IndexOf(oldString) < 0)
                    continue;
                string prefixStr = tempStr.Substring(0, tempStr.IndexOf(oldString));
                // The number of commas before the field gives its column index.
                int index = prefixStr.Split(',').Length - 1;
                if (!sortList.ContainsKey(index))
                {
                    sortList.Add(index, oldString.Trim('"').Replace("'", "\""));
                    // The quoted field is removed, which leaves an empty piece at its index that
                    // the lookup below skips.
                    tempStr = tempStr.Remove(prefixStr.Length, oldString.Length);
                }
            }
            string[] remainArr = tempStr.Split(',');
            for (int i = 0; i < remainArr.Length; i++)
            {
                if (!sortList.ContainsKey(i))
                    sortList.Add(i, remainArr[i]);
            }
            System.Collections.IDictionaryEnumerator etor = sortList.GetEnumerator();
            while (etor.MoveNext())
            {
                list.Add(etor.Value.ToString().Replace("\"", ""));
            }
            sortList.Clear();
            tempStr = string.Empty;
            return list;
        }
        #endregion 导入Excel文件
    }
}
