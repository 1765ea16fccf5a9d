using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace QualeNo.Helper.VelteLio
{
    /// <summary>
    /// 箱单打印用的 Excel 操作:合并、写值、对齐、字号、行高、格式、列宽,保存、关闭和打印
    /// </summary>
    public class ExcelPrintOperating
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        private static Excel.Range Area(Excel._Worksheet ws, object startCell, object endCell)
        {
            return ws.Range[startCell, endCell];
        }

        /// <summary>
        /// 合并单元格
        /// </summary>
        public void Merge(Excel._Worksheet ws, object startCell, object endCell)
        {
            Area(ws, startCell, endCell).Merge();
        }

        /// <summary>
        /// 给区域写值(不合并)
        /// </summary>
        public void WriteRange(Excel._Worksheet ws, object startCell, object endCell, object value)
        {
            Area(ws, startCell, endCell).Value2 = value;
        }

        /// <summary>
        /// 合并区域后写值
        /// </summary>
        public void WriteAfterMerge(Excel._Worksheet ws, object startCell, object endCell, object value)
        {
            Excel.Range range = Area(ws, startCell, endCell);
            range.Merge();
            ((Excel.Range)startCell).Value2 = value;
        }

        /// <summary>
        /// 水平居中
        /// </summary>
        public void SetHAlignCenter(Excel._Worksheet ws, object startCell, object endCell)
        {
            Area(ws, startCell, endCell).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        }

        /// <summary>
        /// 字号
        /// </summary>
        public void SetFontSize(Excel._Worksheet ws, object startCell, object endCell, int size)
        {
            Area(ws, startCell, endCell).Font.Size = size;
        }

        /// <summary>
        /// 行高
        /// </summary>
        public void SetRowHeight(Excel._Worksheet ws, object startCell, object endCell, double height)
        {
            Area(ws, startCell, endCell).RowHeight = height;
        }

        /// <summary>
        /// 数字格式("@" 文本,"" 常规)
        /// </summary>
        public void SetNumberFormat(Excel._Worksheet ws, object startCell, object endCell, string format)
        {
            Area(ws, startCell, endCell).NumberFormat = format;
        }

        /// <summary>
        /// 自动换行
        /// </summary>
        public void AutoWrapText(Excel._Worksheet ws, object startCell, object endCell)
        {
            Area(ws, startCell, endCell).WrapText = true;
        }

        /// <summary>
        /// 按列字母设置列宽
        /// </summary>
        public void SetColumnWidth(Excel._Worksheet ws, string column, double width)
        {
            int index = 0;
            foreach (char c in column.ToUpper())
            {
                index = index * 26 + (c - 'A' + 1);
            }
            Area(ws, ws.Cells[1, index], ws.Cells[1, index]).ColumnWidth = width;
        }

        /// <summary>
        /// 箱单文件目录:UserData\账套\箱单打印\(只放箱单,保存前会清空)
        /// </summary>
        public string GetConfigPath()
        {
            return Config.GetConfigPathByConfig() + "\\箱单打印\\";
        }

        /// <summary>
        /// 保存工作簿
        /// </summary>
        public void SaveAs(Excel._Workbook wb, string fileName)
        {
            wb.SaveAs(fileName);
            wb.Close();
        }

        /// <summary>
        /// 关闭 Excel:退出程序,还有进程时结束它
        /// </summary>
        public void Kill(Excel.Application app)
        {
            app.Quit();
            if (app.Hwnd == 0)
            {
                return;
            }
            try
            {
                int pid;
                GetWindowThreadProcessId(new IntPtr(app.Hwnd), out pid);
                Process.GetProcessById(pid).Kill();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 用本机关联程序打印文件;没有能打印 .xls 的程序或打印机时不打印,文件留在箱单目录
        /// </summary>
        public void ExcelPrint(string fileName, string title)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(fileName);
                info.Verb = "print";
                info.UseShellExecute = true;
                info.CreateNoWindow = true;
                Process.Start(info);
            }
            catch (Exception ex)
            {
                CommHelper.WriteError(title + " 打印失败：" + fileName + "：" + ex.Message);
            }
        }
    }
}
