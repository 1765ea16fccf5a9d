using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TALVENO.Helper;
using TALVENO.MODEL;
using PelnoTix.UserControls;
using PelnoTix.View;

namespace PelnoTix
{
    /// <summary>
    /// 下单主窗体:下单人信息(分销商、可选仓、业务员)、收货人信息和购物车三部分共用一张订单;
    /// 工具栏【订单确认生成】(购物车自己的同名按钮不显示)打开收款窗口提交订单,【Pos管理】打开POS收银
    /// </summary>
    public class OrderEntryMainForm : Form
    {
        private WFPUSER_T0404Model modelt0404;
        private ToolStrip toolStrip1;
        private ToolStripButton btnCreateOrder;
        private ToolStripButton btnPos;
        private ToolStripButton btnExit;
        private OrderEntryPeopleUserControl peopleUserControl;
        private OrderEntryConsigneeUserControl consigneeUserControl;
        private OrderEntryShoppingCartUserControl shoppingCartUserControl;
        private PanelControl panelStatus;
        private LabelControl lblUpdateDataSize;
        private LabelControl lblUpdateDateCount;
        private LabelControl lblLastUpdatedTime;

        public OrderEntryMainForm()
        {
            // 先加载本地数据(首次为全量,以后为增量),再初始化三部分
            OrderEntryLodingAidForm loding = new OrderEntryLodingAidForm();
            loding.ShowDialog();

            InitializeComponent();
            ZendazoPublic.SetFormICO(this);

            PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL t0404BLL = new PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL();
            modelt0404 = t0404BLL.GetLatestT0404(ZendazoPublic.loginuser);
            modelt0404.TC0011 = ZendazoPublic.loginuser; //订单录入员

            shoppingCartUserControl.InitializeLoad(modelt0404, this);
            peopleUserControl.ShoppingCar = shoppingCartUserControl;
            consigneeUserControl.ShoppingCar = shoppingCartUserControl;
            peopleUserControl.InitializeLoad(modelt0404);
            consigneeUserControl.InitializeLoad(modelt0404);
            modelt0404.TC0359 = ZendazoPublic.loginuser; //业务员默认为登录用户(同POS)
            shoppingCartUserControl.ReferenceGridView();

            shoppingCartUserControl.CreateOrdering += shoppingCartUserControl_CreateOrdering;
            shoppingCartUserControl.UpdateYunfeiing += shoppingCartUserControl_UpdateYunfeiing;
            peopleUserControl.MyupdateInfo += peopleUserControl_MyupdateInfo;
        }

        /// <summary>
        /// 本单金额:产品金额、运费、包装费、短信费及支付手续费(与POS购物车的计算相同)
        /// </summary>
        private void CalculateOrderMoney()
        {
            modelt0404.AM0030 = modelt0404.T0408.AllAM0030();
            WFPCODE_TD0510Model payInfo = new TALVENO.Localhost.BLL.WFPCODE_TD0510LocalhostBLL().SelectPayInfoOne(modelt0404.AD0510);
            decimal payFee = (modelt0404.AM0030 + modelt0404.TM0021 + modelt0404.AM0008 + modelt0404.TM0067) * payInfo.TN0030 + payInfo.EM0949;
            modelt0404.EM0949 = payFee;
            modelt0404.AM0060 = modelt0404.AM0030 + modelt0404.TM0021 + modelt0404.AM0008 + modelt0404.TM0067 + payFee;
            if (!modelt0404.AB0003)
            {
                modelt0404.EM0934 = modelt0404.AM0060;
            }
        }

        /// <summary>
        /// 订单确认生成:检查后打开收款窗口,由其保存并提交订单;成功后清空收货人信息
        /// </summary>
        private void shoppingCartUserControl_CreateOrdering(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(modelt0404.AC0016))
            {
                MessageBox.Show("请选择仓库！", "提示");
                return;
            }
            if (modelt0404.T0408.Count == 0)
            {
                MessageBox.Show("购物车为空，不允许下单。", "提示");
                return;
            }
            consigneeUserControl.Validate();
            shoppingCartUserControl.ReferenceGridView();
            CalculateOrderMoney();
            ZendazoPayCash payCash = new ZendazoPayCash(modelt0404);
            payCash.SetMyLastOrder += shoppingCartUserControl.SetLastOrderNum;
            payCash.ShowDialog();
            if (modelt0404.T0408.Count == 0)
            {
                consigneeUserControl.DataReconstruction();
            }
            shoppingCartUserControl.ReferenceGridView();
        }

        /// <summary>
        /// 查看运费
        /// </summary>
        private void shoppingCartUserControl_UpdateYunfeiing()
        {
            CalculateOrderMoney();
            MessageBox.Show(string.Format("产品金额：{0:F2}\r\n运费：{1:F2}\r\n包装费：{2:F2}\r\n短信服务费：{3:F2}\r\n手续费：{4:F2}\r\n合计：{5:F2}",
                modelt0404.AM0030, modelt0404.TM0021, modelt0404.AM0008, modelt0404.TM0067, modelt0404.EM0949, modelt0404.AM0060), "运费");
        }

        /// <summary>
        /// 更新数据源后重新绑定店铺和物流
        /// </summary>
        private void peopleUserControl_MyupdateInfo()
        {
            consigneeUserControl.BindStoreInfo();
            consigneeUserControl.BindExpressInfo();
        }

        private void btnPos_Click(object sender, EventArgs e)
        {
            PosOrder pos = new PosOrder();
            if (!pos.IsDisposed)
            {
                pos.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.btnCreateOrder = new ToolStripButton();
            this.btnPos = new ToolStripButton();
            this.btnExit = new ToolStripButton();
            this.panelStatus = new PanelControl();
            this.lblLastUpdatedTime = new LabelControl();
            this.lblUpdateDateCount = new LabelControl();
            this.lblUpdateDataSize = new LabelControl();
            this.peopleUserControl = new OrderEntryPeopleUserControl();
            this.consigneeUserControl = new OrderEntryConsigneeUserControl();
            this.shoppingCartUserControl = new OrderEntryShoppingCartUserControl(this.lblUpdateDataSize, this.lblUpdateDateCount, this.lblLastUpdatedTime);
            this.SuspendLayout();
            // toolStrip1
            this.btnCreateOrder.Name = "btnCreateOrder";
            this.btnCreateOrder.Text = "订单确认生成";
            this.btnCreateOrder.Click += new EventHandler(this.shoppingCartUserControl_CreateOrdering);
            this.btnPos.Name = "btnPos";
            this.btnPos.Text = "Pos管理";
            this.btnPos.Click += new EventHandler(this.btnPos_Click);
            this.btnExit.Name = "btnExit";
            this.btnExit.Text = "退出";
            this.btnExit.Click += (s, e) => Close();
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnCreateOrder, this.btnPos, this.btnExit });
            this.toolStrip1.Name = "toolStrip1";
            // peopleUserControl
            this.peopleUserControl.Dock = DockStyle.Top;
            this.peopleUserControl.Name = "peopleUserControl";
            this.peopleUserControl.Height = 66;
            // consigneeUserControl
            this.consigneeUserControl.Dock = DockStyle.Top;
            this.consigneeUserControl.Name = "consigneeUserControl";
            this.consigneeUserControl.Height = 184;
            // shoppingCartUserControl
            this.shoppingCartUserControl.Dock = DockStyle.Fill;
            this.shoppingCartUserControl.Name = "shoppingCartUserControl";
            // panelStatus: 购物车的数据更新信息
            this.lblLastUpdatedTime.Location = new Point(8, 4);
            this.lblLastUpdatedTime.Name = "lblLastUpdatedTime";
            this.lblUpdateDateCount.Location = new Point(200, 4);
            this.lblUpdateDateCount.Name = "lblUpdateDateCount";
            this.lblUpdateDataSize.Location = new Point(300, 4);
            this.lblUpdateDataSize.Name = "lblUpdateDataSize";
            this.panelStatus.Controls.Add(this.lblLastUpdatedTime);
            this.panelStatus.Controls.Add(this.lblUpdateDateCount);
            this.panelStatus.Controls.Add(this.lblUpdateDataSize);
            this.panelStatus.Dock = DockStyle.Bottom;
            this.panelStatus.Height = 22;
            this.panelStatus.Name = "panelStatus";
            // OrderEntryMainForm
            this.ClientSize = new Size(1136, 640);
            this.Controls.Add(this.shoppingCartUserControl);
            this.Controls.Add(this.consigneeUserControl);
            this.Controls.Add(this.peopleUserControl);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.toolStrip1);
            this.Name = "OrderEntryMainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "订单录入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
