using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo
{
    /// <summary>
    /// 模板设置:快递公司(及发货单、汇总单等)对应的打印模板和本机打印机,模板的上传、删除、下载、预览
    /// </summary>
    public class VelteLioConfigAidForm : Form
    {
        /// <summary>
        /// 打开前主界面已读到的模板设置
        /// </summary>
        public static DataSet dtDefaultTemplate = null;

        /// <summary>
        /// 预览模板用的订单数据:表0为订单,表1为订单明细
        /// </summary>
        public DataSet SelectedDs { get; set; }

        /// <summary>
        /// 模板或对应关系有变动,主界面需要重新读模板列表
        /// </summary>
        public bool isnewData { get; set; }

        private string strXml = Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
        private SelectListByConfigServerBLL bll = new SelectListByConfigServerBLL();
        private GridControl grdExpress;
        private GridView grdExpressList;
        private GridControl grdTemplate;
        private GridView grvTemplate;
        private RepositoryItemComboBox cboPrint;
        private Panel panelButtons;
        private SimpleButton btnSave;
        private SimpleButton btnUpload;
        private SimpleButton btnDelete;
        private SimpleButton btnDownload;
        private SimpleButton btnPreview;
        private SimpleButton btnImage;
        private SimpleButton btnClose;
        private SplitContainer splitContainer1;

        public VelteLioConfigAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        private void VelteLioConfigAidForm_Load(object sender, EventArgs e)
        {
            BindAll();
        }

        private void BindAll()
        {
            cboPrint.Items.Clear();
            foreach (string printer in LocalPrinter.SelectLocalPrinters())
            {
                cboPrint.Items.Add(printer);
            }
            bll.BindGrid(this, grdExpress, grdExpressList, grdTemplate, grvTemplate, cboPrint, strXml);
        }

        /// <summary>
        /// 快递公司列表中某个系统单据(发货单等)当前对应的模板编号
        /// </summary>
        private string TemplateOf(string expressCode)
        {
            for (int i = 0; i < grdExpressList.RowCount; i++)
            {
                if (Convert.ToString(grdExpressList.GetRowCellValue(i, "快递公司编号")) == expressCode)
                {
                    return Convert.ToString(grdExpressList.GetRowCellValue(i, "对应打印模板"));
                }
            }
            return "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            grdExpressList.CloseEditor();
            grdExpressList.UpdateCurrentRow();
            DataTable table = grdExpress.DataSource as DataTable;
            if (table == null)
            {
                return;
            }
            bll.AddorUpdateConfig(table.Copy(), strXml, grdExpressList, TemplateOf("SYS_FHD"), TemplateOf("SYS_HZD"), TemplateOf("SYS_ECFJD"), TemplateOf("SYS_DZHZD"), TemplateOf("SYS_DZHZMXD"));
            isnewData = true;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            VelteLioUploadTemplateAidForm frm = new VelteLioUploadTemplateAidForm();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                isnewData = true;
                BindAll();
            }
        }

        private string FocusedTemplate()
        {
            if (grvTemplate.FocusedRowHandle < 0)
            {
                return "";
            }
            return Convert.ToString(grvTemplate.GetRowCellValue(grvTemplate.FocusedRowHandle, "模板编号"));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string code = FocusedTemplate();
            if (code == "")
            {
                MessageBox.Show("请先选择模板！", "提示");
                return;
            }
            if (MessageBox.Show("确定删除模板[" + code + "]吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            bll.DeleteTemplate(code);
            if (!string.IsNullOrEmpty(bll.errorMsg))
            {
                MessageBox.Show(bll.errorMsg, "提示");
                return;
            }
            isnewData = true;
            BindAll();
        }

        /// <summary>
        /// 下载选中的模板到本地模板目录(模板编号.repx)
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            int row = grvTemplate.FocusedRowHandle;
            string code = FocusedTemplate();
            if (code == "")
            {
                MessageBox.Show("请先选择模板！", "提示");
                return;
            }
            byte[] file = grvTemplate.GetRowCellValue(row, "模板文件") as byte[];
            if (file == null || file.Length == 0)
            {
                MessageBox.Show("模板[" + code + "]在服务器上是空的，请重新上传。", "提示");
                return;
            }
            string path = Config.GetConfigPath();
            Directory.CreateDirectory(path);
            File.WriteAllBytes(path + code + ".repx", file);
            grvTemplate.SetRowCellValue(row, "本地模板文件", path + code + ".repx");
            MessageBox.Show("模板[" + code + "]下载成功。", "提示");
        }

        /// <summary>
        /// 用选中的订单预览本地模板
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            string code = FocusedTemplate();
            if (code == "")
            {
                MessageBox.Show("请先选择模板！", "提示");
                return;
            }
            string path = Config.GetConfigPath() + code + ".repx";
            if (!File.Exists(path))
            {
                MessageBox.Show("本地没有模板[" + code + "]，请先下载。", "提示");
                return;
            }
            if (SelectedDs == null || SelectedDs.Tables.Count < 2)
            {
                MessageBox.Show("请先在订单列表中勾选要预览的订单。", "提示");
                return;
            }
            DataSet ds = SelectedDs.Copy();
            ds.DataSetName = "订单报表字段";
            ds.Tables[0].TableName = "订单主表字段";
            ds.Tables[1].TableName = "订单子表字段";
            DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
            report.LoadLayout(path);
            report.DataMember = "订单主表字段";
            report.DataSource = ds;
            report.ShowPreview();
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            string code = FocusedTemplate();
            if (code == "")
            {
                MessageBox.Show("请先选择模板！", "提示");
                return;
            }
            byte[] img = bll.SelectImgFile(code);
            if (!string.IsNullOrEmpty(bll.errorMsg) || img == null || img.Length == 0)
            {
                MessageBox.Show("模板[" + code + "]没有图片。", "提示");
                return;
            }
            Form f = new Form { Text = "模板图片：" + code, Width = 600, Height = 400 };
            PictureBox pb = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            using (MemoryStream ms = new MemoryStream(img))
            {
                pb.Image = new Bitmap(Image.FromStream(ms));
            }
            f.Controls.Add(pb);
            f.Show(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.grdExpress = new GridControl();
            this.grdExpressList = new GridView();
            this.grdTemplate = new GridControl();
            this.grvTemplate = new GridView();
            this.cboPrint = new RepositoryItemComboBox();
            this.panelButtons = new Panel();
            this.btnSave = new SimpleButton();
            this.btnUpload = new SimpleButton();
            this.btnDelete = new SimpleButton();
            this.btnDownload = new SimpleButton();
            this.btnPreview = new SimpleButton();
            this.btnImage = new SimpleButton();
            this.btnClose = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdExpress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdExpressList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.grdExpress);
            this.splitContainer1.Panel2.Controls.Add(this.grdTemplate);
            this.splitContainer1.Size = new Size(800, 460);
            this.splitContainer1.SplitterDistance = 230;
            // 
            // grdExpress
            // 
            this.grdExpress.Dock = DockStyle.Fill;
            this.grdExpress.MainView = this.grdExpressList;
            this.grdExpress.Name = "grdExpress";
            this.grdExpress.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.grdExpressList });
            this.grdExpressList.GridControl = this.grdExpress;
            this.grdExpressList.Name = "grdExpressList";
            this.grdExpressList.OptionsView.ShowGroupPanel = false;
            // 
            // grdTemplate
            // 
            this.grdTemplate.Dock = DockStyle.Fill;
            this.grdTemplate.MainView = this.grvTemplate;
            this.grdTemplate.Name = "grdTemplate";
            this.grdTemplate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.grvTemplate });
            this.grvTemplate.GridControl = this.grdTemplate;
            this.grvTemplate.Name = "grvTemplate";
            this.grvTemplate.OptionsView.ShowGroupPanel = false;
            // 
            // cboPrint
            // 
            this.cboPrint.Name = "cboPrint";
            this.cboPrint.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnSave);
            this.panelButtons.Controls.Add(this.btnUpload);
            this.panelButtons.Controls.Add(this.btnDelete);
            this.panelButtons.Controls.Add(this.btnDownload);
            this.panelButtons.Controls.Add(this.btnPreview);
            this.panelButtons.Controls.Add(this.btnImage);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Size = new Size(800, 36);
            this.btnSave.Location = new Point(8, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(90, 23);
            this.btnSave.Text = "保存设置";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnUpload.Location = new Point(104, 6);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(90, 23);
            this.btnUpload.Text = "上传模板";
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            this.btnDelete.Location = new Point(200, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(90, 23);
            this.btnDelete.Text = "删除模板";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnDownload.Location = new Point(296, 6);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new Size(90, 23);
            this.btnDownload.Text = "下载模板";
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            this.btnPreview.Location = new Point(392, 6);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(90, 23);
            this.btnPreview.Text = "预览模板";
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            this.btnImage.Location = new Point(488, 6);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new Size(90, 23);
            this.btnImage.Text = "模板图片";
            this.btnImage.Click += new EventHandler(this.btnImage_Click);
            this.btnClose.Location = new Point(700, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // VelteLioConfigAidForm
            // 
            this.ClientSize = new Size(800, 496);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelButtons);
            this.Name = "VelteLioConfigAidForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "模板设置";
            this.Load += new EventHandler(this.VelteLioConfigAidForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdExpress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdExpressList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 上传模板:模板编号、名称、单据类型、模板归属(打印模板/个人模板)、上传方式(新增/覆盖)和模板文件
    /// </summary>
    public class VelteLioUploadTemplateAidForm : Form
    {
        private Label label1;
        private TextBox txtCode;
        private Label label2;
        private TextBox txtName;
        private Label label3;
        private ComboBox cboTempType;
        private RadioGroup rgbType;
        private RadioGroup rbgUploadType;
        private Label label4;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public VelteLioUploadTemplateAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "打印模板(*.repx)|*.repx";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = dlg.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtCode.Text.Trim() == "" || txtName.Text.Trim() == "")
            {
                MessageBox.Show("请填写模板编号和模板名称！", "提示");
                return;
            }
            if (!File.Exists(txtFileName.Text.Trim()))
            {
                MessageBox.Show("请选择模板文件！", "提示");
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            new SelectListByConfigServerBLL().UploadTemplate(0, txtCode.Text, txtName.Text, rgbType, rbgUploadType, txtFileName.Text, this, cboTempType.Text);
            this.Cursor = Cursors.Default;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtCode = new TextBox();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.label3 = new Label();
            this.cboTempType = new ComboBox();
            this.rgbType = new RadioGroup();
            this.rbgUploadType = new RadioGroup();
            this.label4 = new Label();
            this.txtFileName = new TextBox();
            this.btnBrowse = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "模板编号：";
            this.txtCode.Location = new Point(86, 12);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(200, 21);
            this.label2.Location = new Point(12, 45);
            this.label2.Size = new Size(70, 20);
            this.label2.Text = "模板名称：";
            this.txtName.Location = new Point(86, 42);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(200, 21);
            this.label3.Location = new Point(12, 75);
            this.label3.Size = new Size(70, 20);
            this.label3.Text = "单据类型：";
            this.cboTempType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTempType.Items.AddRange(new object[] { "快递单", "发货单", "汇总单", "二次分拣单", "地址汇总单", "地址汇总明细单" });
            this.cboTempType.Location = new Point(86, 72);
            this.cboTempType.Name = "cboTempType";
            this.cboTempType.SelectedIndex = 0;
            this.cboTempType.Size = new Size(200, 20);
            this.rgbType.Location = new Point(86, 100);
            this.rgbType.Name = "rgbType";
            this.rgbType.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "打印模板"),
                new RadioGroupItem(1, "个人模板")});
            this.rgbType.Size = new Size(200, 26);
            this.rgbType.EditValue = 0;
            this.rbgUploadType.Location = new Point(86, 130);
            this.rbgUploadType.Name = "rbgUploadType";
            this.rbgUploadType.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "新增"),
                new RadioGroupItem(1, "覆盖")});
            this.rbgUploadType.Size = new Size(200, 26);
            this.rbgUploadType.EditValue = 0;
            this.label4.Location = new Point(12, 165);
            this.label4.Size = new Size(70, 20);
            this.label4.Text = "模板文件：";
            this.txtFileName.Location = new Point(86, 162);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(200, 21);
            this.btnBrowse.Location = new Point(292, 161);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(60, 23);
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOK.Location = new Point(196, 196);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "上传";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(277, 196);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(364, 231);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboTempType);
            this.Controls.Add(this.rgbType);
            this.Controls.Add(this.rbgUploadType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "VelteLioUploadTemplateAidForm";
            this.Text = "上传模板";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
