/*
 * Keeps one shared ProgressbarForm in the static mpf1 and reuses it across calls, creating a new
 * one only when none exists or the old one was disposed. The form, title and text reach the
 * constructor only at creation; after that, ShowOrHide and ShowForm receive title and text again.
 */
using SelnoTo.View;

namespace SelnoTo.Helper
{
    public class ProgressHelper
    {
        //要显示的窗体
        public static ProgressbarForm mpf1 = null;

        //显示或隐藏查询窗体状态
        public static void ShowOrHideLoadPanelStatus(bool showOrhide, System.Windows.Forms.Form form, string title, string text)
        {
            if (mpf1 == null || mpf1.IsDisposed)
                mpf1 = new ProgressbarForm(form, title, text);
            mpf1.ShowOrHide(showOrhide, title, text);
        }

        //显示提交窗体状态
        public static void ShowPanelStatus(System.Windows.Forms.Form form, string title, string text)
        {
            if (mpf1 == null || mpf1.IsDisposed)
            {
                mpf1 = new ProgressbarForm(form, title, text);
            }
            mpf1.ShowForm(title, text);
        }

        //隐藏提交窗体状态
        public static void HidePanelStatus(System.Windows.Forms.Form form, string title, string text)
        {
            if (mpf1 == null || mpf1.IsDisposed)
            {
                mpf1 = new ProgressbarForm(form, title, text);
            }
            mpf1.HideForm();
        }
    }
}
