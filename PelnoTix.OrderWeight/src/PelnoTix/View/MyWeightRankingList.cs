/*
 * Tool window that shows the current user's weighing rank for the day and a ranking grid. The
 * caller sets UserName before showing it. Load clears the grid, sets OrderWeightMainForm.isshow to
 * true and queries the rank through WFPUSER_T0404ServerBLL. FormClosed sets isshow back to false,
 * so that flag is true only while this window is open. The refresh button runs the same query
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelnoTix.Server.BLL;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Data;

namespace PelnoTix.View
{
    public class MyWeightRankingList : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyWeightRankingList()
        {
            InitializeComponent();
        }
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraGrid.GridControl gcInspectionRanking;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcRanking;
        private DevExpress.XtraGrid.Columns.GridColumn gcWeightMan;
        private DevExpress.XtraGrid.Columns.GridColumn gcWeightOrderNum;

        private System.ComponentModel.IContainer components = null;

        #region 外部属性
        /// <summary>
        /// Starts empty, so if the form is shown without setting UserName, the ranking query is
        /// sent an empty name.
        /// </summary>
        private string userName = "";
        /// <summary>
        /// 当前用户名
        /// </summary>
        public string UserName
        {
            private get { return userName; }
            set { userName = value; }
        }
        #endregion


        #region 我的称重排名
        /// <summary>
        /// 我的称重排名
        /// </summary>
        private void SelectUserNameRanking()
        {
            try
            {
                WFPUSER_T0404ServerBLL bll = new WFPUSER_T0404ServerBLL();
                DataSet ds = bll.SelectUserNameRanking(this.userName);
                string err = bll.Err;
                // A non-empty Err is shown and ends the update, so the label and grid keep their
                // previous content.
                if ((!err.Equals(""))&&(err!=null))
                {
                    MessageBox.Show(err);
                    return;
                }
                // Expects exactly three tables: table 1 holds the user's own row and table 2 the
                // ranking list, while table 0 is not read. Any other count shows the no-rank
                // message.
                if (ds != null && ds.Tables.Count == 3)
                {
                    // Exactly one row means the user has a rank. For example, 名次 3 and 称重订单数 40
                    // produce 排名第3名,今天共称重40单 .继续加油哦！. Zero rows or several rows show the no-rank
                    // text.
                    if ((ds.Tables[1].Rows.Count) == 1)
                    {
                        labelControl2.Text = "排名第" + ds.Tables[1].Rows[0]["名次"].ToString() + "名,今天共称重" + ds.Tables[1].Rows[0]["称重订单数"].ToString() + "单 .继续加油哦！";
                    }
                    else
                    {
                        labelControl2.Text = "今天还没称重没有排名,新一天的刚开始 加油！";
                    }
                    // An empty ranking table leaves the grid's previous DataSource in place; on
                    // first load that is the null set in Load.
                    if ((ds.Tables[2].Rows.Count) > 0)
                    {
                        gcInspectionRanking.DataSource = ds.Tables[2];
                    }
                }
                else
                {
                    labelControl2.Text = "今天还没称重没有排名,新一天的刚开始 加油！";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed query, appears in a message box and the form
                // stays open.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion


        #region 加载事件
        private void MyRankingList_Load(object sender, EventArgs e)
        {
            gcInspectionRanking.DataSource = null;
            gcInspectionRanking.MainView.PopulateColumns();
            gcInspectionRanking.Refresh();
            // Set before the query, so the flag is already true even if the query fails.
            OrderWeightMainForm.isshow = true;
            SelectUserNameRanking();
        }
        #endregion

        #region 刷新
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            SelectUserNameRanking();
            // Shown after every refresh, because SelectUserNameRanking reports its own errors
            // before returning.
            MessageBox.Show("刷新成功！");
        }
        #endregion



        #region 窗口关闭
        private void MyRankingList_FormClosed(object sender, FormClosedEventArgs e)
        {
            OrderWeightMainForm.isshow = false;
        }
        #endregion

        #region 清理所有正在使用的资源
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyWeightRankingList));
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.gcInspectionRanking = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRanking = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWeightMan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWeightOrderNum = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcInspectionRanking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labelControl2.Location = new System.Drawing.Point(56, 162);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(200, 14);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "今天还没有称重,新一天刚开始 加油！";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(0, 162);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(52, 14);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "我的排名:";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(340, 158);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(47, 23);
            this.simpleButton1.TabIndex = 7;
            this.simpleButton1.Text = "刷新";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // gcInspectionRanking
            // 
            this.gcInspectionRanking.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcInspectionRanking.Location = new System.Drawing.Point(0, 0);
            this.gcInspectionRanking.MainView = this.gridView1;
            this.gcInspectionRanking.Name = "gcInspectionRanking";
            this.gcInspectionRanking.Size = new System.Drawing.Size(440, 154);
            this.gcInspectionRanking.TabIndex = 8;
            this.gcInspectionRanking.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRanking,
            this.gcWeightMan,
            this.gcWeightOrderNum});
            this.gridView1.GridControl = this.gcInspectionRanking;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcRanking
            // 
            this.gcRanking.Caption = "名次";
            this.gcRanking.FieldName = "名次";
            this.gcRanking.Name = "gcRanking";
            this.gcRanking.OptionsColumn.AllowEdit = false;
            this.gcRanking.ToolTip = "名次";
            this.gcRanking.Visible = true;
            this.gcRanking.VisibleIndex = 0;
            // 
            // gcWeightMan
            // 
            this.gcWeightMan.Caption = "称重员";
            this.gcWeightMan.FieldName = "称重员";
            this.gcWeightMan.Name = "gcWeightMan";
            this.gcWeightMan.OptionsColumn.AllowEdit = false;
            this.gcWeightMan.ToolTip = "称重员";
            this.gcWeightMan.Visible = true;
            this.gcWeightMan.VisibleIndex = 1;
            // 
            // gcWeightOrderNum
            // 
            this.gcWeightOrderNum.Caption = "称重订单数";
            this.gcWeightOrderNum.FieldName = "称重订单数";
            this.gcWeightOrderNum.Name = "gcWeightOrderNum";
            this.gcWeightOrderNum.OptionsColumn.AllowEdit = false;
            this.gcWeightOrderNum.ToolTip = "称重订单数";
            this.gcWeightOrderNum.Visible = true;
            this.gcWeightOrderNum.VisibleIndex = 2;
            // 
            // MyWeightRankingList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 186);
            this.Controls.Add(this.gcInspectionRanking);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.simpleButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyWeightRankingList";
            this.Text = "称重排名";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MyRankingList_FormClosed);
            this.Load += new System.EventHandler(this.MyRankingList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcInspectionRanking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
