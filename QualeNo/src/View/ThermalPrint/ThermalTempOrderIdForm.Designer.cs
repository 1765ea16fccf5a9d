namespace QualeNo.View.ThermalPrint {
    partial class ThermalTempOrderIdForm {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.boxYwlx = new System.Windows.Forms.ComboBox();
            this.boxYjzl = new System.Windows.Forms.ComboBox();
            this.lblYwlx = new System.Windows.Forms.Label();
            this.lblYjzl = new System.Windows.Forms.Label();
            this.btnSub = new System.Windows.Forms.Button();
            this.chkFg = new System.Windows.Forms.CheckBox();
            this.boxPxfs = new System.Windows.Forms.ComboBox();
            this.lblPxfs = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // boxYwlx
            // 
            this.boxYwlx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxYwlx.FormattingEnabled = true;
            this.boxYwlx.Items.AddRange(new object[] {
            "标准快递",
            "经济快递",
            "代收货款",
            "收件人付费"});
            this.boxYwlx.Location = new System.Drawing.Point(102, 24);
            this.boxYwlx.Name = "boxYwlx";
            this.boxYwlx.Size = new System.Drawing.Size(144, 20);
            this.boxYwlx.TabIndex = 2;
            this.boxYwlx.SelectedIndexChanged += new System.EventHandler(this.boxYwlx_SelectedIndexChanged);
            // 
            // boxYjzl
            // 
            this.boxYjzl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxYjzl.Enabled = false;
            this.boxYjzl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.boxYjzl.FormattingEnabled = true;
            this.boxYjzl.Items.AddRange(new object[] {
            "标准件",
            "经济件"});
            this.boxYjzl.Location = new System.Drawing.Point(102, 59);
            this.boxYjzl.Name = "boxYjzl";
            this.boxYjzl.Size = new System.Drawing.Size(144, 20);
            this.boxYjzl.TabIndex = 2;
            this.boxYjzl.SelectedIndexChanged += new System.EventHandler(this.boxYjzl_SelectedIndexChanged);
            // 
            // lblYwlx
            // 
            this.lblYwlx.AutoSize = true;
            this.lblYwlx.Location = new System.Drawing.Point(31, 27);
            this.lblYwlx.Name = "lblYwlx";
            this.lblYwlx.Size = new System.Drawing.Size(65, 12);
            this.lblYwlx.TabIndex = 3;
            this.lblYwlx.Text = "业务类型：";
            // 
            // lblYjzl
            // 
            this.lblYjzl.AutoSize = true;
            this.lblYjzl.Location = new System.Drawing.Point(32, 63);
            this.lblYjzl.Name = "lblYjzl";
            this.lblYjzl.Size = new System.Drawing.Size(65, 12);
            this.lblYjzl.TabIndex = 4;
            this.lblYjzl.Text = "快件种类：";
            // 
            // btnSub
            // 
            this.btnSub.Location = new System.Drawing.Point(34, 186);
            this.btnSub.Name = "btnSub";
            this.btnSub.Size = new System.Drawing.Size(75, 23);
            this.btnSub.TabIndex = 5;
            this.btnSub.Text = "确定";
            this.btnSub.UseVisualStyleBackColor = true;
            this.btnSub.Click += new System.EventHandler(this.btnSub_Click);
            // 
            // chkFg
            // 
            this.chkFg.AutoSize = true;
            this.chkFg.Location = new System.Drawing.Point(102, 135);
            this.chkFg.Name = "chkFg";
            this.chkFg.Size = new System.Drawing.Size(144, 16);
            this.chkFg.TabIndex = 6;
            this.chkFg.Text = "是否允许覆盖原始单号";
            this.chkFg.UseVisualStyleBackColor = true;
            // 
            // boxPxfs
            // 
            this.boxPxfs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxPxfs.FormattingEnabled = true;
            this.boxPxfs.Items.AddRange(new object[] {
            "界面顺序",
            "订单编号"});
            this.boxPxfs.Location = new System.Drawing.Point(102, 99);
            this.boxPxfs.Name = "boxPxfs";
            this.boxPxfs.Size = new System.Drawing.Size(144, 20);
            this.boxPxfs.TabIndex = 7;
            this.boxPxfs.SelectedIndexChanged += new System.EventHandler(this.boxPxfs_SelectedIndexChanged);
            // 
            // lblPxfs
            // 
            this.lblPxfs.AutoSize = true;
            this.lblPxfs.Location = new System.Drawing.Point(32, 104);
            this.lblPxfs.Name = "lblPxfs";
            this.lblPxfs.Size = new System.Drawing.Size(65, 12);
            this.lblPxfs.TabIndex = 8;
            this.lblPxfs.Text = "排序方式：";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(171, 186);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(102, 159);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(144, 12);
            this.progressBar1.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "分配进度：";
            // 
            // ThermalTempOrderIdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(290, 232);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblPxfs);
            this.Controls.Add(this.boxPxfs);
            this.Controls.Add(this.chkFg);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSub);
            this.Controls.Add(this.lblYjzl);
            this.Controls.Add(this.lblYwlx);
            this.Controls.Add(this.boxYjzl);
            this.Controls.Add(this.boxYwlx);
            this.MaximizeBox = false;
            this.Name = "ThermalTempOrderIdForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "预分配单号";
            this.Load += new System.EventHandler(this.ThermalTempOrderIdForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox boxYwlx;
        private System.Windows.Forms.ComboBox boxYjzl;
        private System.Windows.Forms.Label lblYwlx;
        private System.Windows.Forms.Label lblYjzl;
        private System.Windows.Forms.Button btnSub;
        private System.Windows.Forms.CheckBox chkFg;
        private System.Windows.Forms.ComboBox boxPxfs;
        private System.Windows.Forms.Label lblPxfs;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;

        #region 属性
        /// <summary>
        /// 订单信息
        /// </summary>
        private System.Data.DataTable dtOrderInfo = null;
        /// <summary>
        /// 业务类型
        /// 1：标准快递业务
        /// 2：代收货款业务
        /// 3：收件人付费
        /// 4：经济快递
        /// </summary>
        private int Ywlx = 1;
        /// <summary>
        /// 快件种类
        /// 1：标准件
        /// 2：经济件
        /// </summary>
        private int Yjzl = 1;
        /// <summary>
        /// 排序方式
        /// 0：界面顺序
        /// 1：订单编号
        /// </summary>
        private int Pxfs = 0;
        private string kdgs = "";
        private string kdbm = "";
        private string errKddh = "有快递单号预分配单列表:";
        public System.Data.DataTable dtOrder
        {
            get
            {
                return dt_Order;
            }
            set
            {
                dt_Order = value;
            }
        }

        private System.Data.DataTable dt_Order;
        #endregion
    }
}
