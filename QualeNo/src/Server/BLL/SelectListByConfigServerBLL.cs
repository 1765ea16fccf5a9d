/*
 * Loads, shows and saves the express-company and print-template settings for a WinForms settings
 * screen. BindGrid first calls SelectExpressTemplate to fill the shared DataSet. It then binds
 * table 1 of that DataSet to the company grid, table 2 to the template lookup and table 3 to the
 * template grid. It also fills each company's printer from a local XML config and marks which
 * templates already have a local .repx file. AddorUpdateConfig writes the same grid back to the
 * server and to the XML config, building the XML key the same way BindGrid reads it, so the two
 * key schemes must change together. Deleting, uploading and image lookups go through
 * WFPUSER_T1818ServerBLL, and their outcome is reported through errorMsg or message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.IO;
using wfp.Server;
using TALVENO.Helper;
using System.Drawing.Imaging;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// 类名：SelectListByConfigServerBLL
    /// 功能说明：模板设置公共处理类
    /// 模板表中的字段为：汇总文件单，二次分拣文件单，地址汇总文件单;
    /// 模板下载时验证打印模板是否为空；打印设置保存，完善打印模板设置功能。
    /// </summary>
    public class SelectListByConfigServerBLL
    {
        //所有操作中的错误信息
        public string errorMsg = "";

        /// <summary>
        /// 查询服务器的模板设置
        /// </summary>
        public void SelectExpressTemplate()
        {
            // The query result is stored in a static field on VelteLioPrintQueryUserControl, so
            // every caller reads the same shared DataSet; errorMsg is overwritten with the server
            // error, which may be empty.
            WFPCODE_TD0006ServerBLL objModelByDBWF = new WFPCODE_TD0006ServerBLL();

            // Errors are read from Err after the call returns, so the DataSet is stored in the
            // static field even when an error text comes back.
            DataSet ds = objModelByDBWF.SelectExpressListByTemplateSettings();
            VelteLioPrintQueryUserControl.dsDefaultTemplate = ds;
            this.errorMsg = objModelByDBWF.Err;
        } 

        /// <summary>
        /// 绑定模板设置调用处理函数。
        /// </summary>
        /// <param name="form">当前窗体</param>
        /// <param name="grdExpress">快递公司列表GridControl控件</param>
        /// <param name="grdExpressList">快递公司列表GridView控件</param>
        /// <param name="grdTemplate">模板列表GridControl控件</param>
        /// <param name="grvTemplate">模板列表GridView控件</param>
        /// <param name="cboPrint">模板打印机设置</param>
        /// <param name="strXml">xml配置节点名</param>
        public void BindGrid(Form form, GridControl grdExpress, GridView grdExpressList, GridControl grdTemplate, GridView grvTemplate, DevExpress.XtraEditors.Repository.RepositoryItemComboBox cboPrint, string strXml)
        {
            //执行查询操作
            SelectExpressTemplate();
            //如果出现错误，则返回
            if (!string.IsNullOrEmpty(this.errorMsg))
            {
                // On a load error the form is closed before any grid is bound, and the method
                // returns without touching the controls.
                MessageBox.Show("加载快递打印模板列表时发生错误:" + this.errorMsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                form.Close();
                return;
            }

            
            // Reads back the static DataSet that SelectExpressTemplate has just filled.
            DataSet ds = VelteLioPrintQueryUserControl.dsDefaultTemplate;
            //绑定快递公司列表及打印机设置
            if (ds.Tables.Count > 4)
            {
                // The company grid and printer combo are bound only when at least five tables come
                // back. The lookup and template blocks below need only three and four tables.
                grdExpress.DataSource = ds.Tables[1];
                // The combo editor is registered in the grid's repository before it is assigned to
                // the printer column.
                grdExpress.RepositoryItems.Add(cboPrint);
                grdExpressList.Columns["本地打印机设置"].ColumnEdit = cboPrint;

                grdExpressList.Columns["objid"].Visible = false;
                grdExpressList.Columns["快递公司编号"].Visible = false;
                grdExpressList.Columns["快递公司名称"].OptionsColumn.ReadOnly = true;
            }

            #region 加载打印机设置

            // Each printer is stored in the strXml config under the section "打印模板打印机设置", one entry
            // per company and template pair.
            XMLOperating xmloperating = new XMLOperating();
            //快递公司打印机设置根据模板区分
            for (int i = 0; i < grdExpressList.RowCount; i++)
            {
                // Rows with no template assigned are skipped, so their printer cell is left as
                // bound.
                if (grdExpressList.GetRowCellValue(i, "对应打印模板").ToString() != "")
                {
                    // The XML key is built as AddorUpdateConfig writes it: brackets replaced, "EDB_"
                    // added before a leading digit, then "_" and the template number, e.g. "1号快递"
                    // with template "T01" reads "EDB_1号快递_T01".
                    string key_printname = grdExpressList.GetRowCellValue(i, "快递公司名称").ToString().Replace("(", "_").Replace(")", "");
                    // Characters 48 to 57 are the ASCII digits '0' to '9'. The length check stops
                    // an empty company name from being indexed.
                    if (key_printname.Length > 0 && key_printname[0] > 47 && key_printname[0] < 58)
                    {
                        key_printname = "EDB_" + key_printname;
                    }
                    grdExpressList.SetRowCellValue(i, "本地打印机设置", xmloperating.G_GetXml(strXml, "打印模板打印机设置", key_printname + "_" + grdExpressList.GetRowCellValue(i, "对应打印模板").ToString(), ""));
                }
            }

            #endregion



            //绑定快递公司列表_模板个性化设置的下拉选
            if (ds.Tables.Count > 2)
            {
                // The lookup shows the template name but stores the template number in "对应打印模板",
                // which is the value used in the XML key.
                RepositoryItemLookUpEdit rpository = new RepositoryItemLookUpEdit();
                rpository.DisplayMember = "模板名称";
                rpository.ValueMember = "模板编号";
                rpository.DataSource = ds.Tables[2];
                grdExpressList.Columns["对应打印模板"].ColumnEdit = rpository;
            }

            //绑定模板列表
            if (ds.Tables.Count > 3)
            {
                // Table 3 lists the templates. Id and file-bytes columns are hidden and the rest
                // are made read-only.
                grdTemplate.DataSource = ds.Tables[3];
                grvTemplate.Columns["objid"].Visible = false;
                grvTemplate.Columns["模板编号"].OptionsColumn.ReadOnly = true;
                grvTemplate.Columns["模板名称"].OptionsColumn.ReadOnly = true;
                grvTemplate.Columns["操作员"].OptionsColumn.ReadOnly = true;
                grvTemplate.Columns["imgFile"].Visible = false;
                grvTemplate.Columns["模板文件"].OptionsColumn.ReadOnly = true;
                grvTemplate.Columns["本地模板文件"].OptionsColumn.ReadOnly = true;

                //设置模板是否下载
                string FilePath = Config.GetConfigPath();
                // For each template, looks for "<模板编号>.repx" under the config path. For example,
                // number "T01" is looked up as GetConfigPath() + "T01.repx". The cell gets that
                // path when the file exists and "" otherwise.
                for (int i = 0; i < grvTemplate.RowCount; i++)
                {
                    FilePath = Config.GetConfigPath() + grvTemplate.GetRowCellValue(i, "模板编号").ToString() + ".repx";
                    if (File.Exists(FilePath))
                    {
                        grvTemplate.SetRowCellValue(i, "本地模板文件", FilePath);
                    }
                    else
                        grvTemplate.SetRowCellValue(i, "本地模板文件", "");
                }
            }
        }

        /// <summary>
        /// 更改保存快递公司对应打印机(本地打印机设置)与模板编号
        /// </summary>
        /// <param name="table">打印机与模板对照DataTable</param>
        /// <param name="mbid">当前的默认汇总单模板的编号（物理表行数较少，将读取的数据传过来）</param>
        /// <param name="hzid">当前的默认汇总明细模板的编号</param>
        /// <param name="ecfjid">当前的默认二次分拣模板的编号</param>
        /// <param name="dzhzd">当前的默认地址汇总单模板的编号</param>
        /// <param name="dzhzmxd">当前的默认地址汇总明细模板的编号</param>
        /// <param name="strXml"></param>
        /// <param name="grdExpressList">快递公司列表</param>
        public void AddorUpdateConfig(DataTable table, string strXml, GridView grdExpressList, string mbid, string hzid, string ecfjid, string dzhzd, string dzhzmxd)
        {
            //更改快递公司与打印机对照数据库中的配置
            WFPUSER_T1818ServerBLL objModelByDBWF = new WFPUSER_T1818ServerBLL();
            // Sends the company-printer table and the five current default template numbers to the
            // server in one call.
            objModelByDBWF.AddorUpdateTemplateSettings(table, mbid, hzid, ecfjid, dzhzd, dzhzmxd);

            string str_err = objModelByDBWF.Err;

            #region 出错

            // An error containing "网络问题" is shown without details; any other error text is shown
            // in full.
            if (!String.IsNullOrEmpty(str_err))
            {
                if (str_err.Contains("网络问题"))
                    TALVENO.Helper.MyHelper.ShowMessage("提示", "保存快递公司默认模板设置时发生错误!", "提示");
                else
                    TALVENO.Helper.MyHelper.ShowMessage("提示", "保存快递公司默认模板设置时发生错误:\r\n" + str_err, "提示");
            }
            #endregion

            //保存模板对应的打印机到本地配置文件中
            XMLOperating xmloperating = new XMLOperating();
            // Runs whether or not the server save reported an error. It writes one XML entry per
            // row that has a template, using the key scheme BindGrid reads.
            for (int i = 0; i < grdExpressList.RowCount; i++)
            {
                if (grdExpressList.GetRowCellValue(i, "对应打印模板").ToString() != "")
                {
                    //读取快递公司,去括号
                    string key_printname = grdExpressList.GetRowCellValue(i, "快递公司名称").ToString().Replace("(", "_").Replace(")", "");
                    //值以数字打头时前面加EDB_
                    char prefix = key_printname[0];
                    // Same digit test as in BindGrid, so a name such as "1号快递" is stored under
                    // "EDB_1号快递_<template>".
                    if (prefix > 47 && prefix < 58)
                    {
                        key_printname = "EDB_" + key_printname;
                    }
                    // The stored value is the row's printer cell as text.
                    xmloperating.G_WriteXML(strXml, "打印模板打印机设置", key_printname + "_" + grdExpressList.GetRowCellValue(i, "对应打印模板").ToString(), grdExpressList.GetRowCellValue(i, "本地打印机设置").ToString());
                }
            }

            TALVENO.Helper.MyHelper.ShowMessage("提示", "保存设置成功!", "提示");
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="strTbName">模板名</param>
        public DataSet DeleteTemplate(string strTbName)
        {
            // The server reports the outcome in the first cell of table 1, and "1" means the
            // delete succeeded.
            try
            {
                #region 如果成功,则删除本地XML配置文件中的快递设置,并刷新界面

                // Stays "" when no DataSet or no row comes back, which leads to the failure branch
                // with empty details.
                string isSuccLocalNow = "";
                WFPUSER_T1818ServerBLL objModelByDBWF = new WFPUSER_T1818ServerBLL();
                DataSet ds = objModelByDBWF.DeleteTemplateByTemplateNumber(strTbName);
                // Both branches below overwrite errorMsg, so callers see either "" or the failure
                // text built here.
                this.errorMsg = objModelByDBWF.Err;
                if (null != ds)
                    isSuccLocalNow = ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0][0].ToString() : "";

                //删除成功,则删除本地模板中的已上传但现在删除了的模板
                if (isSuccLocalNow.Equals("1"))
                {
                    this.errorMsg = "";

                    //删除本地模板
                    XMLOperating xmloperating = new XMLOperating();
                    // Local config entries for the template are removed only after the server has
                    // confirmed the delete.
                    xmloperating.RemoveTemplatesConfig(strTbName);
                }
                else
                {
                    // The details are the server's first cell as returned, for example "0", or ""
                    // when nothing came back.
                    this.errorMsg = "删除模板失败。\r\n详情：" + isSuccLocalNow;
                }


                #endregion
            }
            catch (Exception e)
            {
                this.errorMsg = "删除模板失败。\r\n详情：" + e.Message;
            }

            // Returns null in every path; callers learn the outcome from errorMsg.
            return null;
        }

        /// <summary>
        /// 移除行，DataSet.Remove没用，只能自己移除（避免循环移除报错）
        /// 删除模板时如果修改了快递公司绑定的模板，则重新绑定
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="field"></param>
        /// <param name="where"></param>
        private void DeleteTableRow(DataTable dt, string field, string where)
        {
            // Removes only the first row whose field text equals where, then stops. Changing Rows
            // and continuing the foreach would throw an InvalidOperationException on the next
            // step.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[field].ToString().Equals(where))
                {
                    dt.Rows.Remove(dr);
                    break;
                }
            }
        }

        /// <summary>
        /// 上传文件到服务器
        /// </summary>
        /// <param name="intobjid"></param>
        /// <param name="txtCode"></param>
        /// <param name="txtName"></param>
        /// <param name="txtFileName"></param>
        /// <param name="rbgUploadType"></param>
        /// <param name="rgbType"></param>
        /// <param name="form"></param>
        /// <param name="temptype"></param>
        public void UploadTemplate(int intobjid, string txtCode, string txtName, DevExpress.XtraEditors.RadioGroup rgbType, DevExpress.XtraEditors.RadioGroup rbgUploadType, string txtFileName, System.Windows.Forms.Form form, string temptype)
        {
            // Builds a one-row DataTable holding the template's metadata and file bytes, uploads
            // it, and then shows the server's answer.
            try
            {
                DataTable dt = new DataTable();
                // objid is stored in an Int16 column, so intobjid is kept as a 16-bit value.
                dt.Columns.Add(new DataColumn("objid", System.Type.GetType("System.Int16")));
                dt.Columns.Add(new DataColumn("模板编号", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("模板名称", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("操作员", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("模板文件", System.Type.GetType("System.Byte[]")));

                DataRow dr = dt.NewRow();
                dr["objid"] = intobjid;
                dr["模板编号"] = txtCode.Trim();
                dr["模板名称"] = txtName.Trim();
                
                //打印模板不绑定操作员，其他模板绑定操作员
                dr["操作员"] = rgbType.SelectedIndex == 0 ? "" : TALVENO.Helper.EdbPublic.loginuser;

                #region 读取模板文件

                // The whole file is read into memory. A missing path throws here and ends in the
                // catch at the bottom, which shows "上传异常".
                FileStream file = new FileStream(txtFileName.Trim(), FileMode.Open);
                byte[] buff = new byte[file.Length];
                file.Read(buff, 0, buff.Length);
                dr["模板文件"] = buff;
                file.Close();

                #endregion

                dt.Rows.Add(dr);

                //由模板名称确定temptype
                string mer = "";
                // temptype is replaced only when the name exactly matches one of the four kinds,
                // for example "汇总单" gives "汇总单". Any other name keeps the caller's value.
                if (txtName.Equals("汇总单"))
                    temptype = "汇总单";
                else if (txtName.Equals("二次分拣单"))
                {
                    temptype = "二次分拣单";
                }
                else if (txtName.Equals("地址汇总单"))
                {
                    temptype = "地址汇总单";
                }
                else if (txtName.Equals("地址汇总明细单"))
                {
                    temptype = "地址汇总明细单";
                }

                WFPUSER_T1818ServerBLL objModelByDBWF = new WFPUSER_T1818ServerBLL();
                // The upload mode and the template kind are passed as the radio groups' selected
                // indexes in text, such as "0" or "1".
                DataSet ds = objModelByDBWF.UploadTemplate(rbgUploadType.SelectedIndex.ToString(), rgbType.SelectedIndex.ToString(), dt, temptype);

                mer = objModelByDBWF.Err;
                if (!String.IsNullOrEmpty(mer))
                {
                    if (mer.Contains("网络问题"))
                    {
                        form.Cursor = Cursors.Default;
                        MessageBox.Show("上传模板文件时发生错误!" + mer, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        form.Cursor = Cursors.Default;
                        MessageBox.Show("程序发生其他错误!错误原因:" + mer, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    form.Cursor = Cursors.Default;
                    // A non-empty first cell in table 1 is the server's failure text; an empty one
                    // means the upload was saved.
                    if (ds.Tables[1].Rows[0][0].ToString() != "")
                    {
                        System.Windows.Forms.MessageBox.Show(ds.Tables[1].Rows[0][0].ToString(), "上传保存失败", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("文件模板上传成功！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // DialogResult OK tells the opening form that the upload succeeded before
                        // this form closes.
                        form.DialogResult = System.Windows.Forms.DialogResult.OK;
                        form.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("上传异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 查询服务器模板对应的图片。
        /// </summary>
        /// <param name="strTbName"></param>
        public byte[] SelectImgFile(string strTbName)
        {
            byte[] imgFile;
            WFPUSER_T1818ServerBLL objModelByDBWF = new WFPUSER_T1818ServerBLL();
            // The image bytes are expected in the first cell of table 1. The "as byte[]" cast
            // yields null when that cell holds DBNull or another type.
            DataSet ds = objModelByDBWF.SelectImgFile(strTbName);
            this.errorMsg = objModelByDBWF.Err;
            if (ds.Tables.Count > 0)
            {
                imgFile = ds.Tables[1].Rows[0][0] as byte[];
            }
            else
            {
                imgFile = null;
            }
            return imgFile;
        }
    }
}
