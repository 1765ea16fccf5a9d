/*
 * Builds the express-company list used for template printing. It reads a DataSet from
 * WFPCODE_TD0006ServerDAL and, for each template row in table 4, appends a synthetic entry to
 * table 1. Each synthetic entry has objid 0 and a SYS_ code for the delivery note or one of the
 * summary or sorting document types. A second method returns the list used for generating numbers
 * without changing it. Err always starts from the data layer's message, and any exception from the
 * post-processing is appended to it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TALVENO;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class WFPCODE_TD0006ServerBLL
    {
        /// <summary>
        /// Replaced by each method's data-layer message, and then possibly extended with an
        /// exception message.
        /// </summary>
        private string err = "";
        /// <summary>
        /// 错误提示
        /// </summary>
        public string Err
        {
            get
            {
                return err;
            }
            set
            {
                if (err == value) return;
                err = value;
            }
        }

        private string WorkTableName = "WT_USR_T0934_12";
        private string WorkTableName2 = "WT_USR_T0934_14";
        private string WorkTableName3="WT_USR_T0934_06";
        /// <summary>
        /// 通过模板查找快递列表
        /// </summary>
        public DataSet SelectExpressListByTemplateSettings()
        {
            WFPCODE_TD0006ServerDAL dal = new WFPCODE_TD0006ServerDAL();
            // Table 1 is the list that receives added rows, and table 4 supplies the 模板类型 and
            // 对应打印模板 columns read below.
            DataSet tables = dal.SelectExpressListByTemplateSettings(WorkTableName);
            Err = dal.err;
            try
            {
                // Post-processing runs only when the DataSet has at least six tables. Otherwise
                // the data layer's result is returned unchanged.
                if (tables.Tables.Count > 5)
                {

                    for (int t = 0; t < tables.Tables[4].Rows.Count; t++)
                    {
                        // A plain template adds one "发货单" row only if table 1's current last row
                        // is not already "发货单". So consecutive plain templates add a single entry,
                        // while one separated by a summary row adds another. An empty table 1
                        // makes the index -1 throw, and the catch below records that.
                        if (!tables.Tables[1].Rows[tables.Tables[1].Rows.Count - 1]["快递公司名称"].ToString().Equals("发货单") && !tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("汇总单") &&
                            !tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("二次分拣单")
                             && !tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("地址汇总单")
                             && !tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("地址汇总明细单")
                            )
                        {
                            // Added rows use fixed objid 0 and a SYS_ code, and take their
                            // template name from the matching table 4 row.
                            DataRow dr = tables.Tables[1].NewRow();
                            dr["objid"] = 0;
                            dr["快递公司编号"] = "SYS_FHD";
                            dr["快递公司名称"] = "发货单";
                            if (tables.Tables[4].Rows.Count > 0) dr["对应打印模板"] = tables.Tables[4].Rows[t]["对应打印模板"].ToString();
                            else dr["对应打印模板"] = "没有对应的发货单模板";
                            tables.Tables[1].Rows.Add(dr);
                        }
                        else if (tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("汇总单"))
                        {
                            DataRow dr = tables.Tables[1].NewRow();
                            dr["objid"] = 0;
                            dr["快递公司编号"] = "SYS_HZD";
                            dr["快递公司名称"] = "汇总单";
                            if (tables.Tables[4].Rows.Count > 0) dr["对应打印模板"] = tables.Tables[4].Rows[t]["对应打印模板"].ToString();
                            else dr["对应打印模板"] = "没有对应的汇总单模板";
                            tables.Tables[1].Rows.Add(dr);
                        }
                        else if (tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("地址汇总明细单"))
                        {
                            DataRow dr = tables.Tables[1].NewRow();
                            dr["objid"] = 0;
                            dr["快递公司编号"] = "SYS_DZHZMXD";
                            dr["快递公司名称"] = "地址汇总明细单";
                            if (tables.Tables[4].Rows.Count > 0) dr["对应打印模板"] = tables.Tables[4].Rows[t]["对应打印模板"].ToString();
                            else dr["对应打印模板"] = "没有对应的地址汇总明细单模板";
                            tables.Tables[1].Rows.Add(dr);
                        }
                        else if (tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("地址汇总单"))
                        {
                            DataRow dr = tables.Tables[1].NewRow();
                            dr["objid"] = 0;
                            dr["快递公司编号"] = "SYS_DZHZD";
                            dr["快递公司名称"] = "地址汇总单";
                            if (tables.Tables[4].Rows.Count > 0) dr["对应打印模板"] = tables.Tables[4].Rows[t]["对应打印模板"].ToString();
                            else dr["对应打印模板"] = "没有对应的地址汇总单模板";
                            tables.Tables[1].Rows.Add(dr);
                        }
                        else if (tables.Tables[4].Rows[t]["模板类型"].ToString().Equals("二次分拣单")
                            && !tables.Tables[1].Rows[tables.Tables[1].Rows.Count - 1]["快递公司名称"].ToString().Equals("二次分拣单"))
                        {
                           // Only this type is checked against the last row's name, so repeated
                           // "二次分拣单" templates in a row add one entry. Repeated summary types each
                           // add a row.
                           DataRow dr = tables.Tables[1].NewRow();
                            dr["objid"] = 0;
                            dr["快递公司编号"] = "SYS_ECFJD";
                            dr["快递公司名称"] = "二次分拣单";
                            if (tables.Tables[4].Rows.Count > 0) dr["对应打印模板"] = tables.Tables[4].Rows[t]["对应打印模板"].ToString();
                            else dr["对应打印模板"] = "没有对应的二次分拣单模板";
                            tables.Tables[1].Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text is appended on a new line, and the partly extended DataSet is
                // still returned.
                Err = Err + "\r\n" + e.Message;
            }
            return tables;
        }
        /// <summary>
        /// 生单物流查找快递列表
        /// </summary>
        public DataSet SelectGenerateNumberExpressList()
        {
            // Returns the data layer's DataSet as is, from a different work table than the
            // template list.
            WFPCODE_TD0006ServerDAL dal = new WFPCODE_TD0006ServerDAL();
            DataSet tables = dal.SelectGenerateNumberExpressList(WorkTableName3);
            Err = dal.err;
            return tables;
        }
    }
}
