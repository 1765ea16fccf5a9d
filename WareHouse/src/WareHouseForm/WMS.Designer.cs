namespace WareHouse.WareHouseForm
{
    partial class WMS
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.storeUI1 = new Middleware.StoreUI();
            this.SuspendLayout();
            // 
            // storeUI1
            // 
            this.storeUI1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storeUI1.Location = new System.Drawing.Point(0, 0);
            this.storeUI1.Name = "storeUI1";
            this.storeUI1.Size = new System.Drawing.Size(976, 457);
            this.storeUI1.TabIndex = 1;
            this.storeUI1.Load += new System.EventHandler(this.storeUI1_Load);
            // 
            // WMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(976, 457);
            this.Controls.Add(this.storeUI1);
            this.Name = "WMS";
            this.Text = "第三方物流";
            this.ResumeLayout(false);

        }

        #endregion

        private Middleware.StoreUI storeUI1;
    }
}
