/*
 * Supports the print-query screen by reading and building query data. Three read methods each pass
 * a fixed work-table name to a new PrintQueryServerDAL and copy its err text into Err.
 * CreateQueryValue walks the QueryUserControl rows of a panel, sends each row's condition to the
 * data layer and joins the returned fragments into one "and (...)" clause. It also records each
 * row in the caller's key string. CalculateQueryParm packs the screen's filter values into a
 * "[##]"-separated list and appends keyword validation messages after a ★ marker. Each call
 * creates its own data-access object, so the err field is the only state shared between calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TALVENO;
using QualeNo.UserControls;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// 查询功能服务器逻辑
    /// </summary>
    public class PrintQueryServerBLL
    {
        private string WorkTableName = "WT_USR_T0934_02";//查询方案工作表
        private string WorkTableName1 = "WT_USR_T0934_56";//查询的内容工作表
        private string WorkTableName2 = "WT_USR_T0934_57";//创建查询sql工作表
        private string WorkTableName3 = "WT_USR_T0934_76";//打印流水号工作表
        /// <summary>
        /// Shared by all methods. The read methods overwrite it with the data layer's message.
        /// CreateQueryValue either replaces it with its own message or appends the data layer's
        /// message plus a line break.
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
                // Assigning the same text again is a no-op.
                if (err == value) return;
                err = value;
            }
        }


        /// <summary>
        /// 查询方案两次分拣方案
        /// </summary>
        /// <param name="num">流水号</param>
        /// <returns>数据集</returns>
        public DataSet SelectSaveTwoNum(string num)
        {
            // Passes the fourth work table together with the caller's serial number. Afterwards
            // Err holds only this call's data-layer message.
            PrintQueryServerDAL dal = new PrintQueryServerDAL();
            DataSet tables = dal.SelectMenuList1(WorkTableName3, num);
            err = dal.err;
            return tables;
        }
        /// <summary>
        /// 查询方案
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet SelectMenuList()
        {
            PrintQueryServerDAL dal = new PrintQueryServerDAL();
            // Like the other read methods, it returns whatever DataSet the data layer produced,
            // null included, without inspecting it.
            DataSet tables = dal.SelectMenuList(WorkTableName);
            err = dal.err;
            return tables;
        }
        /// <summary>
        /// 查询的内容
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet SelectQuery()
        {
            PrintQueryServerDAL dal = new PrintQueryServerDAL();
            DataSet tables = dal.SelectQuery(WorkTableName1);
            err = dal.err;
            return tables;
        }
        /// <summary>
        /// 通过条件获取查询值
        /// </summary>
        public string CreateQueryValue(FlowLayoutPanel flp, ref string key)
        {
            // temp collects the clause text, and flag is true while a bracket opened by an "或者"
            // row is still unclosed.
            string temp = "";
            string tempValue = "";
            bool flag = false;
            // fisoc counts every control in the panel, not only QueryUserControl ones. So the
            // later test "tempFisoc < fisoc" means "not the last control in the panel".
            int fisoc = flp.Controls.Count;
            int tempFisoc = 0;
            foreach (Control c in flp.Controls)
            {
                tempFisoc++;
                // Controls are matched by type name, so other controls are skipped but still
                // advance tempFisoc.
                if (c.GetType().Name == "QueryUserControl")
                {//如果获取空间名称为QueryUserControl

                    QueryUserControl query = (QueryUserControl)c;
                    // A row with empty text is rejected unless its operator is "为空" or "不为空". The
                    // first such row stops the whole method with an empty result, and the err
                    // message replaces any earlier one.
                    if (query.GetText() == "" && (query.GetcboHandle() != "为空" && query.GetcboHandle() != "不为空"))
                    {
                        err = "条件值不能为空。";
                        return "";
                    }
                    if (query.GetcboHandle() == "为空" || query.GetcboHandle() == "不为空")
                    {
                        // The empty and not-empty operators need no value, so the control's own
                        // text is set to "空" before it is passed on. This change stays visible in
                        // the control.
                        query.SetText("空");
                    }
                    PrintQueryServerDAL dal = new PrintQueryServerDAL();
                    // Only the union word is translated, "并且" to "and" and "或者" to "or".
                    // Condition, operator and text go to the data layer as shown in the control.
                    DataSet c_tables = dal.CreateQueryValue(WorkTableName2, query.GetcboCondition(), query.GetcboHandle(), query.GetText(), query.GetcboUnion().Replace("并且", "and").Replace("或者", "or"));
                    if (dal.err != "") err = err + dal.err + "\r\n";
                    string tempfadf = "";//save query
                    string saveOne = "";
                    // Every processed row adds "condition,operator,text,union;" to key, whichever
                    // branch below runs.
                    saveOne = query.GetcboCondition() + "," + query.GetcboHandle() + "," + query.GetText() + "," + query.GetcboUnion() + ";";
                    // Table 0 of the result is skipped. The first cell of each later non-empty
                    // table is appended with a trailing space, so tempfadf always ends in a space
                    // when it is non-empty.
                    if (c_tables != null && c_tables.Tables.Count > 1)
                    {
                        for (int i = 1; i < c_tables.Tables.Count; i++)
                        {
                            if (c_tables.Tables[i].Columns.Count > 0 && c_tables.Tables[i].Rows.Count > 0)
                                tempfadf += c_tables.Tables[i].Rows[0][0].ToString() + " ";
                        }
                    }
                    // An "或者" row that is not the last control, met while no bracket is open,
                    // opens a bracket before its fragment.
                    if (query.GetcboUnion().ToString() == "或者" && flag == false && tempFisoc < fisoc)
                    {
                        key += saveOne;
                        temp += "(" + tempfadf;
                        flag = true;
                    }
                    else if ((query.GetcboUnion().ToString() == "并且" && flag == true) ||
                        ((tempFisoc == fisoc && flag != false) && query.GetcboUnion().ToString() == "或者"))
                    {
                        // This closes an open bracket when an "并且" row follows, or when the last
                        // control is an "或者" row. The last four characters of the fragment (the
                        // trailing union word) are replaced by ")" plus that word. Example: temp
                        // "(a=1 or " and fragment "b=2 and " give "(a=1 or b=2) and ". If the tail
                        // is neither and nor or, this row's fragment is not added at all.
                        string tempStr = tempfadf.Length >= 4 ? tempfadf.Substring(tempfadf.Length - 4, 4) : "";
                        if (tempStr.Trim() == "and")
                            temp += tempfadf.Substring(0, tempfadf.Length - 4) + ") and ";
                        else if (tempStr.Trim() == "or")
                            temp += tempfadf.Substring(0, tempfadf.Length - 4) + ") or ";
                        // Cleared even when nothing was appended, so the next "或者" row can open a
                        // new bracket.
                        flag = false;
                        key += saveOne;
                    }
                    else
                    {
                        // Rows outside any bracket logic, and rows inside an open bracket that are
                        // not "并且", add their fragment unchanged.
                        key += saveOne;
                        temp += tempfadf;
                    }
                }
            }
            // Clauses of five characters or fewer return an empty string.
            if (temp != "" && temp.Length > 5)
            {
                // A trailing "and " or " or " is cut off. Example: "(a=1 or b=2) and c=3 and "
                // becomes "and ((a=1 or b=2) and c=3 )". Replacing ' with ☆ keeps the length, so
                // the cut computed from temp still applies to the replaced string.
                string tempStr1 = temp.Substring(temp.Length - 4, 4);
                if (tempStr1.Trim() == "and" || tempStr1.Trim() == "or")
                    return "and (" + temp.Replace("'", "☆").Substring(0, temp.Length - 4) + ")";
                else
                    return "and (" + temp.Replace("'", "☆") + ")";
            }

            // Also reached when the panel holds no QueryUserControl.
            return "";

        }

        /// <summary>
        /// 转换查询值
        /// </summary>
        public string CalculateQueryParm(string datetimetype, string StartDate, string StartHour, string StartMinute, string StartSecond, string EndDate, string EndHour, string EndMinute, string EndSecond, string ShowNum, string Warehouse, string Processingstatus, string Printed,
            string PaymentStatus, string Shippingstatus, string OrderType, string StoreName, string Orderchannels, string ExpressName, string IsCashOnDelivery, string Condition1, string Predicate1, string Keyword1, string ComparisonOperators, string Condition2, string Predicate2, string Keyword2, string IsPending, string ErrorMeg, string Program, string orderType, string hotType)
        {
            // Each field is appended as [##]'label','value'. Most values are trimmed, and some
            // have "全部" removed so that choice becomes an empty value. The validation checks below
            // append their messages to the same string instead of returning them separately.
            string temp = "";
            string errorStr = "";
            temp += "[##]'日期类型','" + datetimetype.Trim() + "'";
            temp += "[##]'开始日期','" + StartDate + "'";
            temp += "[##]'开始时','" + StartHour + "'";
            temp += "[##]'开始分','" + StartMinute + "'";
            temp += "[##]'开始秒','" + StartSecond + "'";
            temp += "[##]'结束日期','" + EndDate + "'";
            temp += "[##]'结束时','" + EndHour + "'";
            temp += "[##]'结束分','" + EndMinute + "'";
            temp += "[##]'结束秒','" + EndSecond + "'";
            temp += "[##]'显示条数','" + ShowNum.Trim() + "'";
            temp += "[##]'仓库','" + Warehouse.Trim().Replace("全部", "") + "'";
            temp += "[##]'处理状态','" + Processingstatus.Trim().Replace("全部", "") + "'";
            temp += "[##]'已打印','" + Printed + "'";
            temp += "[##]'付款状态','" + PaymentStatus.Trim() + "'";
            temp += "[##]'发货状态','" + Shippingstatus.Trim() + "'";
            temp += "[##]'订单类型','" + OrderType.Trim().Replace("全部", "") + "'";
            temp += "[##]'店铺名称','" + StoreName.Trim() + "'";
            temp += "[##]'订单渠道','" + Orderchannels.Trim().Replace("全部", "") + "'";
            temp += "[##]'快递','" + ExpressName.Trim().Replace("全部", "") + "'";
            temp += "[##]'是否货到付款','" + IsCashOnDelivery + "'";
            temp += "[##]'条件1','" + Condition1.Trim() + "'";
            temp += "[##]'谓词1','" + Predicate1.Trim() + "'";
            temp += "[##]'关键字1','" + Keyword1.Trim() + "'";
            temp += "[##]'异或状态','" + ComparisonOperators.Trim() + "'";
            temp += "[##]'条件2','" + Condition2.Trim() + "'";
            temp += "[##]'谓词2','" + Predicate2.Trim() + "'";
            temp += "[##]'关键字2','" + Keyword2.Trim() + "'";
            temp += "[##]'是否挂起','" + IsPending + "'";
            temp += "[##]'异常状态','全部'";
            temp += "[##]'查询方案','" + Program + "'";
            temp += "[##]'排序方式','" + orderType + "'";
            temp += "[##]'热敏打印状态','" + hotType + "'";

            // For count-type conditions, Keyword1 must be all digits and at most 10 characters
            // long.
            if (Condition1.Trim().Contains("单品数量") || Condition1.Trim().Contains("单品条数") || Condition1.Trim().Contains("产品条数")
                || Condition1.Trim().Contains("产品总件数"))
            {
                if (!Keyword1.Trim().Equals(""))
                {
                    char[] ary = Keyword1.Trim().ToCharArray();
                    foreach (char a in ary)
                    {
                        // 48 to 57 is ASCII '0' to '9', so "-5", "1.5" or a space inside the
                        // keyword all fail, and only one digit message is added per keyword.
                        if (a < 48 || a > 57)
                        {
                            temp += "★关键字 [" + Condition1.Trim() + "] 必须填写数字。";
                            break;
                        }
                    }
                    // The length check uses the untrimmed keyword. For example, "123" padded with
                    // eight spaces is 11 characters long and fails here.
                    if (Keyword1.Length > 10)
                    {
                        // The first message is introduced by ★. Later messages go on new lines
                        // after it, so all of them stay together at the end of the string.
                        if (temp.Contains("★")) temp = temp + "\r\n 关键字 [" + Condition1.Trim() + "] 长度必须小于10位。";
                        else temp += "★关键字 [" + Condition1.Trim() + "] 长度必须小于10位。";
                        
                    }
                }
            }
            if (Condition2.Trim().Contains("单品数量") || Condition2.Trim().Contains("单品条数") || Condition2.Trim().Contains("产品条数")
                || Condition2.Trim().Contains("产品总件数"))
            {
                // Same digit and length rules as for Keyword1, applied to Keyword2. Messages here
                // always follow the ★ convention.
                if (!Keyword2.Trim().Trim().Equals(""))
                {
                    char[] ary2 = Keyword2.Trim().ToCharArray();
                    foreach (char a in ary2)
                    {
                        if (a < 48 || a > 57)
                        {
                            if (temp.Contains("★")) temp = temp + "\r\n" + "关键字 [" + Condition2.Trim() + "] 必须填写数字。"; 
                            else temp += "★关键字 [" + Condition2.Trim() + "] 必须填写数字。";                            
                            break;
                        }
                    }
                    if (Keyword2.Length > 10)
                    {
                        if (temp.Contains("★")) temp = temp + "\r\n 关键字 [" + Condition2.Trim() + "] 长度必须小于10位。";
                        else temp += "★关键字 [" + Condition2.Trim() + "] 长度必须小于10位。";
                    }
                }
            }

            if (Condition1.Trim().Contains("订单总金额") || Condition1.Trim().Contains("产品总金额"))
            {
                if (!Keyword1.Trim().Trim().Equals(""))
                {
                    float f;
                    // Amount conditions accept anything float.TryParse accepts under the current
                    // culture, such as "12.5". Unparsable text adds the out-of-range message.
                    if (!float.TryParse(Keyword1, out f))
                    {
                        if (temp.Contains("★")) temp = temp + "\r\n" + "关键字 [" + Condition1.Trim() + "]的输入数据超出范围，请重新输入。"; 
                        else temp += "★关键字 [" + Condition1.Trim() + "] 的输入数据超出范围，请重新输入。";
                    }
                    if (Keyword1.Length > 10)
                    {
                        if (temp.Contains("★")) temp = temp + "\r\n 关键字 [" + Condition1.Trim() + "] 长度必须小于10位。";
                        else temp += "★关键字 [" + Condition1.Trim() + "] 长度必须小于10位。";
                    }
                    
                }
            }
            if (Condition2.Trim().Contains("订单总金额") || Condition2.Trim().Contains("产品总金额"))
            {
                if (!Keyword2.Trim().Trim().Equals(""))
                {
                    float f;
                    if (!float.TryParse(Keyword2, out f))
                    {
                        if (temp.Contains("★")) temp = temp + "\r\n"+"关键字 [" + Condition2.Trim() + "] 的输入数据超出范围，请重新输入。"; 
                        else temp += "★关键字 [" + Condition2.Trim() + "] 的输入数据超出范围，请重新输入。";
                    }
                    if (Keyword2.Length > 10)
                    {
                        if (temp.Contains("★")) temp = temp + "\r\n 关键字 [" + Condition2.Trim() + "] 长度必须小于10位。";
                        else temp += "★关键字 [" + Condition2.Trim() + "] 长度必须小于10位。";
                    }
                }
            }
            // Weighing-status keywords must be digits too, but have no length limit. This branch
            // adds its message after a ★ even when one is already present.
            if (Condition1.Trim().Contains("称重状态"))
            {
                if (!Keyword1.Trim().Trim().Equals(""))
                {
                    char[] ary = Keyword1.Trim().ToCharArray();
                    foreach (char a in ary)
                    {
                        if (a < 48 || a > 57)
                        {
                            temp += "★关键字 [" + Condition1.Trim() + "] 必须填写数字。";
                            break;
                        }
                    }
                }
            }
            if (Condition2.Trim().Contains("称重状态"))
            {
                if (!Keyword2.Trim().Trim().Equals(""))
                {
                    char[] ary2 = Keyword2.Trim().ToCharArray();
                    foreach (char a in ary2)
                    {
                        if (a < 48 || a > 57)
                        {
                            if (temp.Contains("★")) temp = temp + "\r\n" + "关键字 [" + Condition2.Trim() + "] 必须填写数字。"; 
                            else temp += "★关键字 [" + Condition2.Trim() + "] 必须填写数字。";
                            break;
                        }
                    }
                }
            }


            // The caller gets the parameter list and any validation text in one string, with the
            // messages placed after the first ★.
            return temp;

        }
    }
}
