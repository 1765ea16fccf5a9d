/*
 * Borderless form hosting a lock control; on load it hides the application's main form and, when a
 * logo image can be found, uses it as this window's icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using wfp.classlibrary.WFP;
using wfp.classlibrary.Common;
using wfp.Server;

namespace wfp
{
    public partial class FormLock : WFPPublic.Base_Control.FormBase
    {        
        public FormLock(string wfname, string wfcaption)
        {

            InitializeComponent();
        }
        public FormLock()
        {
            InitializeComponent();
        }

        private void FormLock_Load(object sender, EventArgs e)
        {
            // Hides the main form; nothing in this form shows it again.
            WFPPublic.Utility.AppMainform.Visible = false;
            if (WFPPublic.Utility.GetLogoImage("logo.png") != null)
            {
                this.Icon = WFPPublic.Utility.GetLogoIcon(WFPPublic.Utility.GetLogoImage("logo.png"));
            }
        }
        
    }
}
