/*
 * Shows DevExpress message boxes of four kinds and tries to close each one on its own after about
 * two seconds. Every Show method stores the caption in a shared static field. It then starts a
 * fresh Windows Forms timer before the modal Show call, because Show does not return until the box
 * closes. The timer ticks inside the box's message loop and closes the window whose title equals
 * the stored caption. The caption is shared, so a second box opened before the first timer fires
 * makes both timers look for the newer caption.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VelraVia.Commons
{
    /// <summary>
    /// 消息提示框
    /// </summary>
    public class MessageBoxExt
    {
        #region 自动关闭功能
        /// <summary>
        /// Windows API calls that find a top-level window by its title and post it a message.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        public const int WM_CLOSE = 0x10; //关闭   
        #endregion
        /// <summary>
        /// Delay before the auto-close, in milliseconds, used by all four Show methods.
        /// </summary>
        private static int _Interval = 2000; //毫秒
        private static string _Caption;
        /// <summary>
        /// 基本提示
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult ShowBaseInfo(string text, string caption)
        {
            _Caption = caption;
            StartTimer(_Interval);
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// 错误提示
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult ShowError(string text, string caption)
        {
            _Caption = caption;
            StartTimer(_Interval);
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// 警告提示
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult ShowWarning(string text, string caption)
        {
            _Caption = caption;
            StartTimer(_Interval);
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// 疑问提示
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestion(string text, string caption)
        {
            _Caption = caption;
            StartTimer(_Interval);
            // The Yes/No box is closed by the same timer, so it waits no longer than the interval
            // for an answer.
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// 计时开始
        /// </summary>
        /// <param name="interval">毫秒</param>
        private static void StartTimer(int interval)
        {
            Timer timer = new Timer();
            timer.Interval = interval;
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Enabled = true;
        }
        private static void Timer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer after the close makes each one fire once; it is not disposed
            // here.
            CloseMessageBox();
            ((Timer)sender).Enabled = false;
        }
        public static void CloseMessageBox()
        {
            // Off Windows NT, the open forms are searched and the first one whose title matches
            // the caption is closed; if none matches, nothing happens.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // No user32 here (Mono): the box is found by its caption among the open forms.
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Text == _Caption)
                    {
                        form.Close();
                        return;
                    }
                }
                return;
            }
            // FindWindow with a null class matches any top-level window with that exact title, and
            // PostMessage queues WM_CLOSE without waiting. If no window matches, the box stays
            // open.
            IntPtr ptrHWND = FindWindow(null, _Caption);
            if (ptrHWND != IntPtr.Zero)
            {
                PostMessage(ptrHWND, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
