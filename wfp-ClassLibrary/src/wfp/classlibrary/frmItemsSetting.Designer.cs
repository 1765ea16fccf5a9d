namespace wfp.classlibrary
{
    partial class frmItemsSetting
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblList = new System.Windows.Forms.Label();
            this.lvwVisibleableItems = new frmItemsSetting.EditableList();
            this.itemText = new System.Windows.Forms.ColumnHeader();
            this.itemTip = new System.Windows.Forms.ColumnHeader();
            this.itemFormat = new System.Windows.Forms.ColumnHeader();
            this.listViewImages = new System.Windows.Forms.ImageList(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnReverse = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblList
            // 
            this.lblList.AutoSize = true;
            this.lblList.Location = new System.Drawing.Point(11, 9);
            this.lblList.Name = "lblList";
            this.lblList.Size = new System.Drawing.Size(119, 12);
            this.lblList.TabIndex = 0;
            this.lblList.Text = "备选项目(勾选显示）";
            // 
            // lvwVisibleableItems
            // 
            this.lvwVisibleableItems.CheckBoxes = true;
            this.lvwVisibleableItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemText,
            this.itemTip,
            this.itemFormat});
            this.lvwVisibleableItems.FullRowSelect = true;
            this.lvwVisibleableItems.GridLines = true;
            this.lvwVisibleableItems.HideSelection = false;
            this.lvwVisibleableItems.Location = new System.Drawing.Point(13, 30);
            this.lvwVisibleableItems.Name = "lvwVisibleableItems";
            this.lvwVisibleableItems.Size = new System.Drawing.Size(363, 228);
            this.lvwVisibleableItems.SmallImageList = this.listViewImages;
            this.lvwVisibleableItems.TabIndex = 1;
            this.lvwVisibleableItems.UseCompatibleStateImageBehavior = false;
            this.lvwVisibleableItems.View = System.Windows.Forms.View.Details;
            this.lvwVisibleableItems.OnScroll += new System.EventHandler<System.EventArgs>(this.lvwVisibleableItems_OnScroll);
            this.lvwVisibleableItems.SelectedIndexChanged += new System.EventHandler(this.lvwVisibleableItems_SelectedIndexChanged);
            this.lvwVisibleableItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwVisibleableItems_KeyDown);
            this.lvwVisibleableItems.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvwVisibleableItems_MouseClick);
            // 
            // itemText
            // 
            this.itemText.Name = "itemText";
            this.itemText.Text = "显示项标题";
            this.itemText.Width = 147;
            // 
            // itemTip
            // 
            this.itemTip.Name = "itemTip";
            this.itemTip.Text = "说明信息";
            this.itemTip.Width = 90;
            // 
            // itemFormat
            // 
            this.itemFormat.Name = "itemFormat";
            this.itemFormat.Text = "显示格式";
            this.itemFormat.Width = 99;
            // 
            // listViewImages
            // 
            this.listViewImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.listViewImages.ImageSize = new System.Drawing.Size(16, 16);
            this.listViewImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(382, 30);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(382, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(382, 125);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 4;
            this.btnSelectAll.Text = "全选(&A)";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnReverse
            // 
            this.btnReverse.Location = new System.Drawing.Point(382, 156);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(75, 23);
            this.btnReverse.TabIndex = 5;
            this.btnReverse.Text = "反选(&R)";
            this.btnReverse.UseVisualStyleBackColor = true;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(382, 187);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(75, 23);
            this.btnMoveUp.TabIndex = 6;
            this.btnMoveUp.Text = "向上移动";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Visible = false;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(382, 218);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(75, 23);
            this.btnMoveDown.TabIndex = 7;
            this.btnMoveDown.Text = "向下移动";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Visible = false;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // frmItemsSetting
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 272);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnReverse);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lvwVisibleableItems);
            this.Controls.Add(this.lblList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmItemsSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自定义显示项";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblList;
        private frmItemsSetting.EditableList lvwVisibleableItems;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnReverse;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.ColumnHeader itemText;
        private System.Windows.Forms.ImageList listViewImages;
        private System.Windows.Forms.ColumnHeader itemTip;
        private System.Windows.Forms.ColumnHeader itemFormat;
    }
}
