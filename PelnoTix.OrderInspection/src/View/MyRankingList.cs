/*
 * Shows the logged-in inspector's ranking for the day and the full ranking list. On load, and on
 * each click of the refresh button, it runs one server query and fills two things from it: the red
 * label from the user's own row, and the grid from the list table. While the window is open it
 * sets the static OrderInspectionMainForm.isshow flag to true, and it clears the flag on close.
 * Set ObjName and CurrentUser before showing the form, because the query reads both.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WFPPublic;

namespace PelnoTix.View
{
    public partial class MyRankingList : Form
    {
        private string objName = "";
        private string currentUser = "";
        public MyRankingList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 操作当前的验货对象
        /// </summary>
        public string ObjName
        {
            private get { return objName; }
            set { this.objName = value; }
        }
        /// <summary>
        /// 验证当前的登陆用户
        /// </summary>
        public string CurrentUser
        {
            private get { return currentUser; }
            set { this.currentUser = value; }
        }

        private void MyRankingList_Load(object sender, EventArgs e)
        {
            OrderInspectionMainForm.isshow = true;
            SelectInspectionRanking();
        }

        /// <summary>
        /// The query result must hold exactly three tables: Tables[1] is the user's own row and
        /// Tables[2] is the full list. Any other table count is treated as having no ranking. Any
        /// exception, including a missing column name, only shows a message box.
        /// </summary>
        private void SelectInspectionRanking()
        {
            try
            {
                PelnoTix.Server.BLL.WT_USR_T1006_14ServerBll userServer = new Server.BLL.WT_USR_T1006_14ServerBll();
                DataSet ds = userServer.SelectWT_USR_T1006_14(currentUser, objName);
                // An empty Err string means success. On error, the label and the grid keep
                // whatever they showed before.
                if (!userServer.Err.Equals(""))
                {
                    IOctrl.MsgShow(userServer.Err);
                    return;
                }
                if (ds != null && ds.Tables.Count == 3)
                {
                    // The label shows a ranking only when exactly one row comes back. Zero rows or
                    // several rows both produce the "no ranking yet" text.
                    if (ds.Tables[1].Rows.Count == 1)
                    {
                        labelControl2.Text = "排名第" + ds.Tables[1].Rows[0]["名次"].ToString() + "名,今天共验" + ds.Tables[1].Rows[0]["验货订单数"].ToString() + "单 " + ds.Tables[1].Rows[0]["验货产品总条数"].ToString() + "个产品.继续加油哦！";
                    }
                    else
                    {
                        labelControl2.Text = "您今天还没验货没有排名,新一天的刚开始 加油！";
                    }
                    // If the list table is empty, the grid keeps its previous rows rather than
                    // being cleared.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        //清除refresh
                        gcInspectionRanking.DataSource = null;
                        gcInspectionRanking.MainView.PopulateColumns();
                        gcInspectionRanking.Refresh();
                        gcInspectionRanking.DataSource = ds.Tables[2];
                    }
                }
                else
                {
                    labelControl2.Text = "今天还没验货没有排名,新一天的刚开始 加油！";
                }
            }
            catch
            {
                IOctrl.MsgShow("查询排名失败！");
            }
        }


        private void sbRefreshPos_Click(object sender, EventArgs e)
        {
            SelectInspectionRanking();
        }

        private void MyRankingList_FormClosed(object sender, FormClosedEventArgs e)
        {
            OrderInspectionMainForm.isshow = false;
        }
    }
}
