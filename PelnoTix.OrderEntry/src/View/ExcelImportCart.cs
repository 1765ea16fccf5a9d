using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using TALVENO.Helper;
using TALVENO.MODEL;
using PelnoTix.Localhost.DAL;

namespace PelnoTix.View
{
    /// <summary>
    /// Excel导入购物车:第一个工作表第一行为列名(条形码、订货数量),按条形码在当前仓库查出产品后加入购物车
    /// </summary>
    public class ExcelImportCart : Form
    {
        private WFPUSER_T0404Model modelt0404;
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnImport;
        private Button btnClose;
        private Label lblResult;

        public ExcelImportCart(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        /// <summary>
        /// 要导入的Excel文件
        /// </summary>
        public string FileName
        {
            get { return txtFile.Text.Trim(); }
            set { txtFile.Text = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel文件|*.xls;*.xlsx";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlg.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!File.Exists(FileName))
            {
                MessageBox.Show("请选择要导入的Excel文件！", "提示");
                return;
            }
            if (string.IsNullOrEmpty(modelt0404.AC0016))
            {
                MessageBox.Show("请选择仓库！", "提示");
                return;
            }
            try
            {
                lblResult.Text = Import(FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("导入失败：" + ex.Message, "提示");
            }
        }

        /// <summary>
        /// 读取Excel(条形码、订货数量)
        /// </summary>
        public static DataTable ReadExcel(string fileName)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("条形码");
            dt.Columns.Add("订货数量", typeof(int));
            IWorkbook book;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                book = WorkbookFactory.Create(fs);
            }
            ISheet sheet = book.GetSheetAt(0);
            IRow head = sheet.GetRow(sheet.FirstRowNum);
            int colBarcode = -1, colNum = -1;
            DataFormatter fmt = new DataFormatter();
            for (int c = head.FirstCellNum; c < head.LastCellNum; c++)
            {
                string name = fmt.FormatCellValue(head.GetCell(c)).Trim();
                if (name == "条形码") colBarcode = c;
                if (name == "订货数量" || name == "数量") colNum = c;
            }
            if (colBarcode < 0 || colNum < 0)
            {
                throw new Exception("第一行必须有【条形码】和【订货数量】两列");
            }
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                string barcode = fmt.FormatCellValue(row.GetCell(colBarcode)).Trim();
                if (barcode == "") continue;
                int num;
                int.TryParse(fmt.FormatCellValue(row.GetCell(colNum)).Trim(), out num);
                dt.Rows.Add(barcode, num);
            }
            return dt;
        }

        /// <summary>
        /// 导入:数量大于0且在当前仓库找到的产品加入购物车(同一产品数量累加),返回导入结果
        /// </summary>
        public string Import(string fileName)
        {
            DataTable excel = ReadExcel(fileName);
            WFPUSER_T0304LocalhostDAL dal = new WFPUSER_T0304LocalhostDAL(modelt0404);
            DataTable products = dal.ExcelIntShoppingCar(excel);
            Dictionary<string, DataRow> found = new Dictionary<string, DataRow>();
            if (products != null)
            {
                foreach (DataRow p in products.Rows)
                {
                    found[p["条形码"].ToString().Trim().ToLower()] = p;
                }
            }
            int added = 0;
            List<string> missing = new List<string>();
            foreach (DataRow dr in excel.Rows)
            {
                string barcode = dr["条形码"].ToString();
                int num = (int)dr["订货数量"];
                DataRow p;
                if (num <= 0 || !found.TryGetValue(barcode.ToLower(), out p))
                {
                    missing.Add(barcode);
                    continue;
                }
                WFPUSER_T0408Model model = new WFPUSER_T0408Model();
                model.AC0018 = modelt0404.AC0018;
                model.TC0013 = p["产品明细编号"].ToString();
                model.AC0011 = p["产品编号"].ToString();
                model.AC0016 = modelt0404.AC0016;
                model.TD0502 = p["品牌"].ToString();
                model.EC0155 = p["产品品名"].ToString();
                model.EC0123 = p["规格"].ToString();
                model.AC2037 = p["条形码"].ToString();
                model.EC0128 = p["产品状态"].ToString();
                model.TB0017 = false;
                model.EI0734 = num;
                model.EQ0147 = DateTime.Now;
                model.TC0027 = modelt0404.AD0527;
                model.AI0520 = p["是否套装"].ToString() == "1" ? 1 : 0;
                model.AM0024 = ToDecimal(p["等级价格"]);
                model.TM0030 = model.AM0024;
                model.TC0069 = model.TM0030.ToString();
                model.AM0025 = ToDecimal(p["成本价"]);
                model.AM0040 = ToDecimal(p["销售价"]);
                model.AD0001 = ToDecimal(p["重量"]);
                model.AI0030 = string.Format("{0:F0}", ToDecimal(p["库存数量"]));
                model.AI0034 = p["装箱数"].ToString();
                model.AC0534 = p["产品图片"].ToString();
                model.AB0002 = p["是否包装"].ToString() == "是";
                model.AM0008 = ToDecimal(p["包装费"]);
                model.AM0009 = ToDecimal(p["毛重比例"]);
                modelt0404.T0408.Add(model, 1);
                added++;
            }
            string msg = "导入" + added + "行。";
            if (missing.Count > 0)
            {
                msg += "未导入(没有此产品或数量不对)：" + string.Join("，", missing.ToArray());
            }
            return msg;
        }

        private static decimal ToDecimal(object value)
        {
            decimal d;
            decimal.TryParse(Convert.ToString(value), out d);
            return d;
        }

        private void InitializeComponent()
        {
            this.txtFile = new TextBox();
            this.btnBrowse = new Button();
            this.btnImport = new Button();
            this.btnClose = new Button();
            this.lblResult = new Label();
            this.SuspendLayout();
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(12, 19);
            l.Text = "Excel文件";
            this.txtFile.Location = new Point(80, 16);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(300, 21);
            this.btnBrowse.Location = new Point(388, 15);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Text = "浏览…";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblResult.Location = new Point(12, 50);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(450, 60);
            this.lblResult.Text = "第一行为列名：条形码、订货数量";
            this.btnImport.Location = new Point(306, 120);
            this.btnImport.Name = "btnImport";
            this.btnImport.Text = "导入";
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            this.btnClose.Location = new Point(388, 120);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "关闭";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { l, txtFile, btnBrowse, lblResult, btnImport, btnClose });
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(474, 156);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelImportCart";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Excel导入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
