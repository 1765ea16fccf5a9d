/*
 * Borderless confirm dialog. The caller sets Message and, optionally, SureText and CancelText,
 * then shows the form. Load copies Message into a read-only multiline text box. The confirm button
 * returns DialogResult.OK and the cancel button returns Cancel. The X button and Escape close the
 * form without setting a result themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoTix.View
{
	/// <summary>
	/// MsgOkCanelForm
	/// </summary>
	public class MsgOkCanelForm : Form
	{
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnCloes;
        private TextBox textBox1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnSure;

		/// <summary>
		/// Read only once, in Load, so setting Message after the form has loaded does not change
		/// the shown text.
		/// </summary>
		private string _message;

		/// <summary>
		/// 提示信息
		/// </summary>
		public string Message
		{
			get{ return _message;}
			set{ _message = value; }
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 构造函数
		/// </summary>
		public MsgOkCanelForm()
		{
			InitializeComponent();
		}

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData;
            switch (key)
            {
                // Escape closes the form, and the key is still passed on to base.ProcessDialogKey
                // afterwards.
                case Keys.Escape:
                    this.Close();
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        public string SureText
        {
            set
            {
                // A null or empty value keeps the designer caption 确定.
                if (!string.IsNullOrEmpty(value))
                {
                    this.btnSure.Text = value;
                }
            }
        }

        public string CancelText
        {
            set
            {
                // A null or empty value keeps the designer caption 取消.
                if (!string.IsNullOrEmpty(value))
                {
                    this.btnClose.Text = value;
                }
            }
        }

		#region 事件处理
        private void MsgOkCanelForm_Load(object sender, EventArgs e)
        {
            groupControl1.Focus();
            textBox1.Text = Message;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // The DialogResult set before Close is the value that ShowDialog returns to the
            // caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCloes_Click(object sender, EventArgs e)
        {
            this.Close();
        }

		#region 清理所有正在使用的资源
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnCloes = new DevExpress.XtraEditors.SimpleButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnSure = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(263, 102);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(79, 21);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "取消";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCloes
            // 
            this.btnCloes.Location = new System.Drawing.Point(411, 1);
            this.btnCloes.Name = "btnCloes";
            this.btnCloes.Size = new System.Drawing.Size(26, 20);
            this.btnCloes.TabIndex = 3;
            this.btnCloes.Text = "X";
            this.btnCloes.Click += new System.EventHandler(this.btnCloes_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(5, 26);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(425, 70);
            this.textBox1.TabIndex = 0;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btnSure);
            this.groupControl1.Controls.Add(this.btnClose);
            this.groupControl1.Controls.Add(this.btnCloes);
            this.groupControl1.Controls.Add(this.textBox1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(437, 130);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "提示";
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(100, 102);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(79, 21);
            this.btnSure.TabIndex = 1;
            this.btnSure.Text = "确定";
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // MsgOkCanelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 130);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MsgOkCanelForm";
            this.Text = "提示";
            this.Load += new System.EventHandler(this.MsgOkCanelForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#endregion
	}
}
