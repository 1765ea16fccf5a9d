/*
 * Runs a platform sign-in in an embedded browser and turns the landing page into a dialog result.
 * Load picks the start address from Platform. Each completed navigation goes through
 * WebPlatformLogin_Navigated, which calls the parser for Platform once the page is complete and
 * its address contains the callback host text. The TaoBao parser scrapes the nick and session key
 * from the HTML into the static WFPConfig and sets OK or No; the quit button sets Cancel.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Drawing.Imaging;
using wfp.classlibrary;
using wfp.classlibrary.WFP;
using wfp.classlibrary.Common;
using wfp.Server;

namespace wfp
{
    public partial class FormPlatformLogin : WFPPublic.Base_Control.FormBase
    {
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;

        /// <summary>
        /// Read at load to pick the start page, and again on every completed navigation to pick the
        /// parser.
        /// </summary>
        public PlatformType Platform;

        #region 移动WINFORM窗体
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion

        #region 生成圆角
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "CreateRectRgn", SetLastError = true, CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern IntPtr IntCreateRectRgn(int x1, int y1, int x2, int y2);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowRgn", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern int IntSetWindowRgn(System.IntPtr hwnd, System.IntPtr hrgn, bool fRedraw);
        #endregion
        public FormPlatformLogin()
        {
            this.InitializeComponent();
            Platform = PlatformType.TaoBao;
        }
        public FormPlatformLogin(PlatformType platform)
        {
            InitializeComponent();
            Platform = platform;
        }
        private void FormPlatformLogin_Load(object sender, EventArgs e)
        {
            // Routes DocumentCompleted to the same handler with null arguments, which the handler
            // never reads; with the ReadyState check, whichever event arrives after the page is
            // complete triggers parsing.
            WebPlatformLogin.DocumentCompleted += (s, a) => WebPlatformLogin_Navigated(s, null);
            switch (Platform)
            {
                case PlatformType.TaoBao:
                       WebPlatformLogin.Url = new Uri("http://container.open.taobao.com/container?appkey=YOUR_APP_KEY&encode=utf-8");
                       break;
                // JD and other platforms set no address, so no page loads.
                case PlatformType.JD: break;
                default: break;
            }
            
        }

        private void WebPlatformLogin_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            //判断有无login页面正常回调
            if (WebPlatformLogin.ReadyState != WebBrowserReadyState.Complete)
                return;

            if (WebPlatformLogin.Url.AbsoluteUri.Contains("edb.vendor.example"))
            {
                switch(Platform)
                {
                    case PlatformType.TaoBao:
                            platformACTaoBao();
                         break;
                    case PlatformType.JD:
                            platformACJD();
                         break;
                    default:                      
                        break;
                }
            }
        }

        private void platformACTaoBao()
        {
            string strBody = WebPlatformLogin.DocumentText;
            String szPattern_nick = "当前账号:【";
            String szPattern_mobile = "】";
            String szPattern_NickStart = "value=\"";
            String szPattern_NickEnd = "\">";
            // IndexOf returns -1 when the marker is absent, making nStart one less than the marker
            // length (6 - 1 = 5), so the test below fails and the dialog result is untouched; a
            // marker found at index 100 gives nStart 106.
            int nStart = strBody.IndexOf(szPattern_nick) + szPattern_nick.Length;//接点开始位置
            if (nStart >= szPattern_nick.Length)
            {
                int nStart1 = nStart;
                // Nick is the text between the marker and the next closing bracket; with no
                // bracket the length goes negative and Nick becomes empty.
                int nEnd1 = strBody.IndexOf(szPattern_mobile, nStart1) - nStart1;
                string szAdr1 = nEnd1 < 0 ? "" : strBody.Substring(nStart1, nEnd1);
                WFPConfig.Nick = szAdr1;
                //------SESSIONKEY--------
                int nValue3 = strBody.IndexOf(szPattern_NickStart, nStart);
                // The key is the first value attribute after the nick marker, read up to the next
                // quote-and-angle, so value="abc"> yields abc; a missing start or end leaves it
                // empty.
                int nStart3 = nValue3 + szPattern_NickStart.Length;
                int nEnd3 = strBody.IndexOf(szPattern_NickEnd, nStart3) - nStart3;
                string szAdr3 = (nValue3 < 0 || nEnd3 < 0) ? "" : strBody.Substring(nStart3, nEnd3);
                WFPConfig.PlatfromSessionkey = szAdr3;
                // Both values are written to WFPConfig before this check, so even a failed parse
                // overwrites the stored nick and key; setting DialogResult on a modal form closes
                // it.
                if (string.IsNullOrEmpty(WFPConfig.Nick) || string.IsNullOrEmpty( WFPConfig.PlatfromSessionkey))
                {
                    this.DialogResult = DialogResult.No;

                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void platformACJD() {
        }


        private void QuitBtn_Click(object sender, EventArgs e)
        {
            //最佳退出方式；
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
