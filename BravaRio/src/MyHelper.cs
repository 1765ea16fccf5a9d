using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BravaRio
{
    /// <summary>
    /// 界面公共方法:提示框、窗体图标、定位文件
    /// </summary>
    public class MyHelper
    {
        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="text">显示内容</param>
        /// <param name="type">类型(提示、错误、停止、问号)</param>
        public static void ShowMessage(string title, string text, string type)
        {
            MessageBoxIcon icon = MessageBoxIcon.None;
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
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 设置窗体图标
        /// </summary>
        public static void SetFormICO(Form form)
        {
            form.Icon = BravaRio.Properties.Resources.centaur;
        }

        /// <summary>
        /// 打开文件所在的文件夹并选中该文件
        /// </summary>
        public static void RunPath(string FilePath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start("Explorer", "/select," + FilePath);
            }
            else
            {
                //非Windows系统:用桌面的默认程序打开所在文件夹(没有桌面程序时文件照样已保存)
                try
                {
                    Process.Start("xdg-open", Path.GetDirectoryName(Path.GetFullPath(FilePath)));
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
            }
        }
    }
}
