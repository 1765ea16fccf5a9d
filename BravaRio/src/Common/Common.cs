/*
 * Static Windows Forms helpers: a bill type mapped to a display label, plus text setting and form
 * closing that worker threads can call because each marshals itself onto the UI thread.
 */
using System;
using System.Windows.Forms;

namespace BravaRio.Common
{
    public class Common
    {

        public enum BillType
        {
            retail,
            distribution,
            cashondelivery
        }

        /// <summary>
        /// Only retail and distribution have labels; any other value, cashondelivery included,
        /// returns the empty string.
        /// </summary>
        public static string GetText(BillType type)
        {
            string text = "";
            if (type==BillType.retail)
            {
                text = "平台订单";
            }
            else if (type == BillType.distribution) 
            {
                text = "分销商";
            }
            return text;
        }


        #region 设置某个控件的文本
        private delegate void SetTextHandler(System.Windows.Forms.Control ctrl,string text);
        public static void SetText(System.Windows.Forms.Control ctrl, string text)
        {
            // Off the UI thread, Invoke reruns this method on the owning thread and waits; there
            // InvokeRequired is false, so the else branch does the work.
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new SetTextHandler(SetText), ctrl, text);
            }
            else
            {
                ctrl.Text = text;
                if (ctrl is System.Windows.Forms.RichTextBox)
                {
                    // A RichTextBox gets its caret moved to the trimmed text's length and scrolled
                    // to, keeping the newest text in view.
                    ctrl.Refresh();
                    (ctrl as System.Windows.Forms.RichTextBox).SelectionStart = ctrl.Text.Trim().Length;
                    (ctrl as System.Windows.Forms.RichTextBox).ScrollToCaret();
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="form"></param>
        private delegate void FormClose(System.Windows.Forms.Form form);
        public static void CloseForm(System.Windows.Forms.Form form)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new FormClose(CloseForm), form);
            }
            else
            {
                form.Close();
            }
        }
        #endregion
    }
}
