namespace VelraVia.UI
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using VelraVia.Commons;
    using System.Data;
    using DevExpress.XtraEditors.Controls;
    using System.Collections.Generic;
    using DevExpress.XtraEditors.Repository;

    public class ObjectForm : Form
    {
        ///<summary>
        /// 必需的设计器变量。
        ///</summary>
        private System.ComponentModel.IContainer components = null;
        public ObjectForm()
        {
            InitializeComponent();
        }
        public void InitQueryControl(System.Windows.Forms.Control.ControlCollection controls, TabPageType tabpage)
        {
            SelectedTabPage.TabType = tabpage;
            switch (tabpage)
            {
                case TabPageType.APPROVAL:
                    this.InitControl(controls, QueryControlDataSource.ApprovalSet, QueryControlDataSource.ApprovalDefSet);
                    break;
                case TabPageType.APPROVALED:
                    this.InitControl(controls,QueryControlDataSource.ApprovaledSet,QueryControlDataSource.ApprovaledDefSet);
                    break;
                case TabPageType.INTERCEPT:
                    this.InitControl(controls, QueryControlDataSource.InterceptSet, QueryControlDataSource.InterceptDefSet);
                    break;
                case TabPageType.NON_Payment:
                    this.InitControl(controls, QueryControlDataSource.NonPaymentSet, QueryControlDataSource.NonPaymentDefSet);
                    break;
            }
        }
        private void InitControl(System.Windows.Forms.Control.ControlCollection controls,DataSet controlSet,DataSet controlDefSet)
        {
            if(controlSet == null || controlSet.Tables.Count<1 || controlDefSet==null ||controlDefSet.Tables.Count<1) return;
            foreach (System.Windows.Forms.Control child in controls)
            {
                foreach (DataTable dt in controlSet.Tables)
                {
                    if (dt.Rows.Count < 1) continue;
                    if (child.Name == dt.Rows[0][3].ToString())
                    {
                        if (child.GetType() == typeof(LookUpEdit))
                        {
                            if (this.InvokeRequired)
                            {
                                LookUpHandler setinfo = new LookUpHandler(UpdateLookUp);
                                this.Invoke(setinfo, new object[] { child, dt, controlDefSet });
                            }
                            else
                            {
                                UpdateLookUp(child as LookUpEdit, dt, controlDefSet);
                            }
                            break;
                        }
                        else if (child.GetType() == typeof(CheckedListBoxControl))
                        {
                            if (this.InvokeRequired)
                            {
                                CheckedListBoxHandler setinfo = new CheckedListBoxHandler(UpdateCheckedListBox);
                                this.Invoke(setinfo, new object[] { child, dt, controlDefSet });
                            }
                            else
                            {
                                UpdateCheckedListBox(child as CheckedListBoxControl, dt, controlDefSet);
                            }
                            break;
                        }
                    }
                    
                    if (child.GetType() == typeof(TextEdit))
                    {
                        if (this.InvokeRequired)
                        {
                            TextEditHandler setinfo = new TextEditHandler(UpdateTextEdit);
                            this.Invoke(setinfo, new object[] { child, controlDefSet });
                        }
                        else
                        {
                            UpdateTextEdit(child as TextEdit, controlDefSet);
                        }
                    }
                    if (child.GetType() == typeof(DateEdit))
                    {
                        if (this.InvokeRequired)
                        {
                            DateEditHandler setinfo = new DateEditHandler(UpdateDateEdit);
                            this.Invoke(setinfo, new object[] { child, controlDefSet });
                        }
                        else
                        {
                            UpdateDateEdit(child as DateEdit, controlDefSet);
                        }
                    }
                }
            }
        }
        private void UpdateDateEdit(DateEdit item,DataSet controlDefSet)
        {
            item.EditValue = controlDefSet.Tables[1].Rows[0][item.Name];
        }
        private void UpdateTextEdit(TextEdit item,DataSet controlDefSet)
        {
            item.EditValue = controlDefSet.Tables[1].Rows[0][item.Name];
        }
        private void UpdateCheckedListBox(CheckedListBoxControl item, DataTable dt,DataSet controlDefSet)
        {
            item.DataSource = dt;
            item.ValueMember = "objname";
            item.DisplayMember = "objjc"; 
            item.SelectedValue =controlDefSet.Tables[1].Rows[0][(item as Control).Name];
        }

        private void UpdateLookUp(LookUpEdit item, DataTable dt,DataSet controlDefSet)
        {
            item.Properties.Columns.Clear();
            item.Properties.DataSource = dt;
            item.Properties.ValueMember = "objname";
            item.Properties.DisplayMember = "objjc";
            item.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            item.EditValue = controlDefSet.Tables[1].Rows[0][(item as Control).Name];
        }
        private delegate void LookUpHandler(LookUpEdit item, DataTable dt,DataSet controlDefSet);
        private delegate void CheckedListBoxHandler(CheckedListBoxControl item, DataTable dt,DataSet controlDefSet);
        private delegate void TextEditHandler(TextEdit item,DataSet controlDefSet);
        private delegate void DateEditHandler(DateEdit item,DataSet controlDefSet);

        #region 收集查询条件值
        public void BulidQueryCondition(System.Windows.Forms.Control.ControlCollection controls)
        {
            QueryControlDataSource.QueryControlDefVal = new Dictionary<string, string>();
            Dictionary<string, string> qcvals = new Dictionary<string, string>();
            string key;
            foreach (System.Windows.Forms.Control control in controls)
            {
                key = string.Empty;
                switch (SelectedTabPage.TabType)
	            {
                    case TabPageType.APPROVAL:
                        qcvals["type"] = "待审核";
                        key = IniUtility.Read("APPROVAL", control.Name, BaseConfiger.SettingFilePath);
                        break;
		            case TabPageType.APPROVALED:
                        qcvals["type"] = "已审核";
                        key = IniUtility.Read("APPROVALED", control.Name, BaseConfiger.SettingFilePath); 
                        break;
                    case TabPageType.INTERCEPT:
                        qcvals["type"] = "截单";
                        key = IniUtility.Read("INTERCEPT", control.Name, BaseConfiger.SettingFilePath);
                        break;
                    case TabPageType.NON_Payment:
                        qcvals["type"] = "未付款";
                        key = IniUtility.Read("NON_Payment", control.Name, BaseConfiger.SettingFilePath);
                        break;
	            }
                if (control.GetType() == typeof(LookUpEdit))
                {
                    qcvals[key] = Convert.ToString(((LookUpEdit)control).EditValue);
                }
                else if (control.GetType() == typeof(CheckedListBoxControl))
                {
                    string checkvalue = string.Empty;
                    for (int i = 0; i < ((CheckedListBoxControl)control).CheckedItems.Count; i++)
                    {
                        checkvalue += ((CheckedListBoxControl)control).CheckedItems[i].ToString() + ",";
                    }
                    qcvals[key] = checkvalue;
                }
                else if (control.GetType() == typeof(TextEdit))
                {
                    qcvals[key] = Convert.ToString(((TextEdit)control).EditValue);
                }
                else if (control.GetType() == typeof(DateEdit))
                { 
                    qcvals[key]=Convert.ToDateTime(((DateEdit)control).EditValue).ToString("yyyy-MM-dd HH:mm:ss");
                }
                qcvals["是否临时表"] = "0";
            }
            QueryControlDataSource.QueryControlDefVal = qcvals;
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 105);
            this.Name = "ObjectForm";
            this.Text = "ObjectForm";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
