/*
 * Shows a form that gets a JingDong access token from the shop's app credentials and the user name
 * and password typed in, and reports each step in the message box. The button starts a
 * BackgroundWorker so the request runs off the UI thread, and every message is marshalled back to
 * the form through oauth_OnPostMsg.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DortaRo.ApiInterface.JingDong;

namespace bririTra
{
    public partial class JDOauth : Form
    {
        public JDOauth()
        {
            InitializeComponent();
        }
        private string appkey; 
        private string secrets;
        private string shopName;
        private string userName;
        private string dbSwitch;
        /// <summary>
        /// Stores the shop's app credentials, shop name, user name and database switch for the
        /// button handler; chains to the default constructor so the controls exist first.
        /// </summary>
        public JDOauth(string appkey, string secrets, string shopName, string UserName, string DB_Switch):this()
        {
            this.appkey = appkey;
            this.secrets = secrets;
            this.shopName = shopName;
            userName = UserName;
            dbSwitch = DB_Switch;
        }

        private void btn_GetToken_Click(object sender, EventArgs e)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // The order here must match the indexes read in worker_DoWork: 0 appkey, 1 secrets, 2
            // typed user, 3 typed password, 4 shop name, 5 user name, 6 database switch.
            string[] param = new string[] { appkey, secrets, txt_User.Text, txt_Pwd.Text, shopName, userName,dbSwitch };
            worker.RunWorkerAsync(param);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] agurment = e.Argument as string[];
            JD_Oauth j = new JD_Oauth();
            j.OnPostMsg += new JD_Oauth.PostMsgEventHandler(oauth_OnPostMsg);
            // Taken before the request and uploaded with the token as the time it was obtained.
            string tokenTime=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string Token = j.GetAccessToken(agurment[0], agurment[1], agurment[2], agurment[3],agurment[4],agurment[5],agurment[6]);
            // Any reply containing "false" counts as a failure and skips the upload. An
            // exception here is reported by the RunWorkerCompleted handler.
            if (Token.Contains("false"))
            {
                oauth_OnPostMsg("获取AccessToken失败" + Token); return;
            }
            else
            {
                oauth_OnPostMsg("AccessToken为:" + Token);
                //上传token
                j.VerifyCode_upload(agurment[4], Token, tokenTime, agurment[5],agurment[6]);
            }
        }

        /// <summary>
        /// Reports only an exception thrown in DoWork; a normal finish adds no message.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                oauth_OnPostMsg("获取AccessToken失败" + e.Error.Message);
            }
        }

        /// <summary>
        /// Invoke blocks the calling thread until the message has been appended on the UI thread.
        /// </summary>
        private void oauth_OnPostMsg(string msg)
        {
            if (this.InvokeRequired)
            {
                JD_Oauth.PostMsgEventHandler oauthOnMsg = new JD_Oauth.PostMsgEventHandler(oauth_OnPostMsg);
                this.Invoke(oauthOnMsg, msg);
            }
            else
            {
                // Each message is added after a line break, so the text always begins with an
                // empty line.
                rtxt_Msg.Text = rtxt_Msg.Text +"\r\n"+msg;
            }
        }
       
    }
}
