/*
 * Loads the inspection parameter switches from the server and shows them as disabled check boxes.
 * It also stores the barcode-cut settings and the financial-review flag in fields that other code
 * reads. One lazily created instance is shared through Instance. When the window is not modal,
 * closing it only hides it, so the loaded values survive. SetData runs on Load and reads Tables[1]
 * of the result, where each row is keyed by Objname and an Objjc of "1" means the switch is on.
 * Tables[2] supplies the extra parameter values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PelnoTix.Server.BLL;
using System.Reflection;
using WFPPublic;

namespace PelnoTix.View
{
    public partial class ParameterSetAidForm : Form
    {

        /// <summary>
        /// The fixed name passed to the parameter query in GetData.
        /// </summary>
        private readonly string paramSetObjname = "WT_USR_T1006_08";

        /// <summary>
        /// When err is non-empty, SetData loads nothing and the Shown handler displays err in a
        /// message box.
        /// </summary>
        public string err = "";
        /// <summary>
        /// This value and the cut length are assigned only when switch 201310292 is on and
        /// Tables[2] has a row. Otherwise they keep their earlier values, which start at 0.
        /// </summary>
        public int p_intStartPosBarCode; //截断编码起始位置  

        public int p_intCutBarCodeLength;//截断编码长度

        public bool p_blnCutBarCode = false; //是否开启截断编码

        /// <summary>
        /// Reassigned on every SetData call: it becomes Tables[2] when the result has more than two
        /// tables, and null otherwise.
        /// </summary>
        public DataTable dt_param = null;  //存截体参数

        public static ParameterSetAidForm Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the instance
                // exists, and the inner test stops two threads that both passed the outer test
                // from each creating a form.
                if (paraSet == null)
                {
                    lock (syncObj)
                    {
                        if (paraSet == null)
                        {
                            paraSet = new ParameterSetAidForm();
           
                        }
                    }
                }
                return paraSet;
            }
        }
        public ParameterSetAidForm()
        {
            InitializeComponent();
        }



        private void ParameterSetAidForm_Load(object sender, EventArgs e)
        {
            SetData();
            lblVersion.Text = "版本："+System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();//获取程序当前版本
        }

        /// <summary>
        /// Returns the DataSet only when Err is empty, the set is not null and Tables[1] has at
        /// least one row. Every other case returns null, and SetData then changes no check box or
        /// field.
        /// </summary>
        private DataSet GetData()
        {
            WT_USR_T1006_08ServerBll paramSetServer = new WT_USR_T1006_08ServerBll();
            DataSet paramSetDs = paramSetServer.SelectWT_USR_A0676_08(paramSetObjname);
            if (string.IsNullOrEmpty(paramSetServer.Err))
            {
                if (paramSetDs != null && paramSetDs.Tables[1].Rows.Count > 0)
                {
                    return paramSetDs;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Public, so other code can reload the settings into the shared instance without reopening
        /// the window.
        /// </summary>
        public void SetData()
        {
            DataSet ds = GetData();

            if (string.IsNullOrEmpty(err) && ds != null)
            {
                DataTable table = ds.Tables[1];
                if (ds.Tables.Count > 2)
                    dt_param = ds.Tables[2];
                else
                    dt_param = null;
                string objName;
                string objJc;
                foreach (DataRow row in table.Rows)
                {
                    objName = row["Objname"].ToString();
                    objJc = row["Objjc"].ToString();

                    // Keys not listed here are skipped. If a key appears in more than one row, the
                    // last row's value wins.
                    switch (objName)
                    {
                        case "110505005":
                            if (objJc == "1")
                                ceMandatoryInspection.Checked = true;
                            else
                                ceMandatoryInspection.Checked = false;
                            break;
                        case "110505006":
                            if (objJc == "1")
                                ceAutoDelivery.Checked = true;
                            else
                                ceAutoDelivery.Checked = false;
                            break;
                        case "110508006":
                            if (objJc == "1")
                                ceSendMessage.Checked = true;
                            else
                                ceSendMessage.Checked = false;
                            break;
                        // Besides the check box, this switch also sets the shared
                        // config.isChoiTrial flag.
                        case "110502015":
                            if (objJc == "1")
                            {
                                checkEdit1.Checked = true;
                                config.isChoiTrial = true;
                            }
                            else
                            {
                                checkEdit1.Checked = false;
                                config.isChoiTrial = false;
                            }
                                
                            break;
                        // This case reads ds.Tables[2] directly, without the table-count check
                        // used above. For example, CI0002 = "3" and CI0003 = "8" give a start
                        // position of 3 and a length of 8. int.Parse throws on non-numeric text,
                        // and nothing in this method catches that exception. Turning the switch
                        // off clears only the flag; the start position and length stay as they
                        // were.
                        case "201310292":
                            if (objJc == "1")
                            {
                                ceIsTruncated.Checked = true;
                                p_blnCutBarCode = true;
                                if (ds.Tables[2].Rows.Count > 0)
                                {
                                    p_intStartPosBarCode = int.Parse(ds.Tables[2].Rows[0]["CI0002"].ToString());
                                    p_intCutBarCodeLength = int.Parse(ds.Tables[2].Rows[0]["CI0003"].ToString());
                                }
                            }
                            else
                            {
                                ceIsTruncated.Checked = false;
                                p_blnCutBarCode = false;
                            }
                            break;                      
                        default:
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// The error is shown on Shown, not on Load, so the message box appears after the window is
        /// visible.
        /// </summary>
        private void ParameterSetAidForm_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(err))
            {
                IOctrl.MsgShow("订单验货",err);
            }
        }

        private void ParameterSetAidForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the form, so the shared instance and its barcode settings survive
            // for later reads. Opened with ShowDialog it closes as a dialog (hidden, not disposed):
            // Mono does not end the modal loop on a hide and would leave the main window disabled.
            if (this.Modal) return;
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// Lock object used only while Instance creates paraSet, which holds the single shared
        /// form.
        /// </summary>
        private static readonly object syncObj = new object();
        private static ParameterSetAidForm paraSet = null;
    }
}
