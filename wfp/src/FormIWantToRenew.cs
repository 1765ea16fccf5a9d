/*
 * Shows a borderless window whose docked browser, on load, opens a web page addressed by an
 * account id cut from the data source switch text. The quit button closes it with a Cancel result.
 * With no title bar, the window closes through that button or, when built with the parameterless
 * constructor, the Esc key.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Drawing.Imaging;
using wfp.classlibrary.WFP;
using wfp.classlibrary.Common;
using wfp.Server;

namespace wfp
{
    public partial class FormIWantToRenew : WFPPublic.Base_Control.FormBase
    {
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "CreateRectRgn", SetLastError = true, CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern IntPtr IntCreateRectRgn(int x1, int y1, int x2, int y2);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowRgn", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern int IntSetWindowRgn(System.IntPtr hwnd, System.IntPtr hrgn, bool fRedraw);

        /// <summary>
        /// Only this constructor maps Esc to the quit button through CancelButton.
        /// </summary>
        public FormIWantToRenew()
        {
            this.InitializeComponent();
            //弹出后ESC，强制数据不保存退出；
            this.CancelButton = this.button1;
        }
        public FormIWantToRenew(PlatformType platform)
        {
            InitializeComponent();
        }

        private void FormIWantToRenew_Load(object sender, EventArgs e)
        {
            // Takes the 10 characters starting at index 13 of the switch text, so that text must
            // be at least 23 characters long or Substring throws ArgumentOutOfRangeException.
            string accountId = wfp.Server.WFPWS_DataSource.DBSwitch.ToString().Substring(13, 10);
            WebPlatformLogin.Url = new Uri("http://saas.vendor.example/payset.aspx?mainaccount=" + accountId);
        }

        private void QuitBtn_Click(object sender, EventArgs e)
        {
            //最佳退出方式；
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
