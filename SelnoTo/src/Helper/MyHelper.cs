/*
 * Small static UI helpers: two ShowMessage overloads wrap MessageBox.Show with an OK button, and
 * RunPath opens Windows Explorer with a given file selected. ExcelOperatingHelper calls RunPath
 * after an export.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace SelnoTo.Helper
{
    public class MyHelper
    {
        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="text">显示内容</param>
        /// <param name="type">类型</param>
        public static void ShowMessage(string title, string text, string type)
        {
            MessageBoxIcon icon = MessageBoxIcon.None;
            // The type word picks the icon: 提示 and any unknown value give Asterisk, 错误 and 停止 both
            // give Hand, and 问号 gives Question; a null type also falls to the default.
            switch (type)
            {
                case "提示":
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case "错误":
                    icon = MessageBoxIcon.Hand;
                    break;
                case "停止":
                    icon = MessageBoxIcon.Hand;
                    break;
                case "问号":
                    icon = MessageBoxIcon.Question;
                    break;
                default:
                    icon = MessageBoxIcon.Asterisk;
                    break;
            }
            MessageBox.Show(text, title, MessageBoxButtons.OK, icon);
        }

        //显示提示
        public static void ShowMessage(string text)
        {
            MessageBoxIcon icon = MessageBoxIcon.None;
            icon = MessageBoxIcon.Asterisk;
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, icon);
        }

        public static void RunPath(string FilePath)
        { 
           //定位文件
            string[] Sz = FilePath.Split(new Char[] { '\\' });
            string Path = "";
            for (int i = 0; i < Sz.Length - 1; i++)
            {
                if (i == Sz.Length - 2)
                    Path += Sz[i];
                else
                    Path = Path + Sz[i] + "\\";
            }
            //显示文件
            // Explorer is Windows only; elsewhere the file is not shown.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            Process.Start("Explorer", "/select," + Path + "\\" + Sz[Sz.Length - 1]);
        }
    }
}
