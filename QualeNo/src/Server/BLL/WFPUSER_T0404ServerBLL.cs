/*
 * Wraps WFPUSER_T0404ServerDAL for the order printing, express-number import, summary,
 * secondary-sorting and order-update screens. Each call passes the DAL a fixed work-table name and
 * returns either the DAL's DataSet or a single value read from it. Most public methods create a
 * fresh DAL, make one call and copy the DAL's err text into Err, so Err describes only the latest
 * call and must be read before the next one. Several methods take their scalar result from the
 * first cell of the second returned table, and fall back to "", "0" or a fixed message when that
 * cell is missing. MarkPrint and ShowMsg add a confirmation loop that may resend the mark request
 * with a different flag after asking the user.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using TALVENO.Helper;
using QualeNo.Client.BLL;
using QualeNo.Server.DAL;
using QualeNo.Client.DAL.TradeNumber;
using WFPUSER_T0404ServerDAL = QualeNo.Server.DAL.WFPUSER_T0404ServerDAL;
namespace QualeNo.Server.BLL
{
    public class WFPUSER_T0404ServerBLL
    {
        /// <summary>
        /// These names tell the DAL which work table a call runs against. Each method uses one
        /// fixed name, and some methods pass a literal instead of a field.
        /// </summary>
        private string WorkTableName1 = "WT_USR_T0934_04";//获取待打印单据信息
        private string WorkTableName2 = "WT_USR_T0934_10";//获取物料明细(单号打印)
        private string WorkTableName3 = "WT_USR_T0934_18";//更新订单打印状态
        private string WorkTableName4 = "WT_USR_T0934_20";//更新备注
        private string WorkTableName5 = "WT_USR_T0934_24";//导入单号(单个)
        private string WorkTableName6 = "WT_USR_T0934_23";//导入单号(单个)预览
        private string WorkTableName7 = "WT_USR_T0934_32";//二次分拣(单个)预览
        private string WorkTableName8 = "WT_USR_T0934_36";//汇总(通用查询)
        private string WorkTableName9 = "WT_USR_T0934_40";//(一号通打印)
        private string WorkTableName10 = "WT_USR_T0934_42";//修改物流单号
        private string WorkTableName11 = "WT_USR_T0934_80"; //地址汇总
        private string WorkTableName12 = "WT_USR_T0934_82";
        /// <summary>
        /// Backing field for Err. SelectOrderStatus and SelectOrderBoxList write it directly, which
        /// has the same effect as the setter.
        /// </summary>
        private string err = "";
        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return err; }
            // Assigns only when the text differs, so writing the same text does nothing and
            // assigning "" clears any earlier message.
            set
            {
                if (this.err == value)
                    return;
                this.err = value;
            }
        }
        /// <summary>
        /// 按条件查询订单信息
        /// </summary>
        /// <param name="parm">查询条件</param>
        /// <param name="dt">订单列表</param>
        /// <returns></returns>
        public System.Data.DataSet SelectOrderListByParm(string parm, DataTable dt)
        {
            // A new DAL per call means no DAL state carries over between calls; only Err survives
            // on this instance.
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = WFPUSER_T0404DAL.SelectOrderListByParm(this.WorkTableName1, parm, dt);
            // An empty Err right after the call means the DAL reported no error for this query.
            this.Err = WFPUSER_T0404DAL.err;

            return ds;
        }

        /// <summary>
        /// 查询订单物料明细
        /// </summary>
        /// <param name="dsUpList">订单明细[订单]</param>
        /// <returns></returns>
        public System.Data.DataSet Select404List408ListByOrderNumber(System.Data.DataSet dsUpList, string type, string selecttype)
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Calls the same SelectPrintOrderReady as SelectDataByObjname but fixes the work
            // table; SelectDataByObjname is the form where the caller supplies the name.
            System.Data.DataSet ds = WFPUSER_T0404DAL.SelectPrintOrderReady("WT_USR_T0934_53", dsUpList, type, selecttype);

            this.Err = WFPUSER_T0404DAL.err;

            return ds;
        }

        /// <summary>
        /// 根据工作表名查询预览
        /// </summary>
        /// <param name="_WorkTableName"></param>
        /// <param name="dsUpList"></param>
        /// <param name="type"></param>
        /// <param name="selecttype"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectDataByObjname(string _WorkTableName, System.Data.DataSet dsUpList, string type, string selecttype)
        {
            // This empty DataSet is replaced by the DAL result, so the method returns exactly what
            // the DAL returns, including null.
            System.Data.DataSet ds = new System.Data.DataSet();
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            ds = WFPUSER_T0404DAL.SelectPrintOrderReady(_WorkTableName, dsUpList, type, selecttype);
            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 连接打印
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet SelectSummaryPreview()
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // The only input sent is the work-table name.
            System.Data.DataSet ds = WFPUSER_T0404DAL.SelectSummaryPreview("WT_USR_T0934_46");

            this.Err = WFPUSER_T0404DAL.err;

            return ds;
        }

        /// <summary>
        /// 外部打印
        /// </summary>
        /// <param name="dsUpList"></param>
        /// <returns></returns>
        public string ExternalPrint(System.Data.DataSet dsUpList)
        {
            string kdgs = "";
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = WFPUSER_T0404DAL.ExternalPrint("WT_USR_T0934_54", dsUpList);
            // Only the first cell of Tables[1] is used. A null reply, fewer than two tables, or an
            // empty table leaves the result as "". Example: if Tables[1] holds one row whose first
            // cell is X, the method returns X.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Count > 0)
            {
                kdgs = ds.Tables[1].Rows[0][0].ToString();
            }

            // Err is set after the result is read, so it is refreshed on both the found and the
            // empty path.
            this.Err = WFPUSER_T0404DAL.err;

            return kdgs;
        }

        /// <summary>
        /// Same shape as ExternalPrint but against another work table: returns the first cell of
        /// Tables[1], or "" when that table is missing or empty.
        /// </summary>
        public string ExternalPrintCheck(System.Data.DataSet orderNum)
        {
            string kdgs = "";
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = WFPUSER_T0404DAL.ExternalPrintCheck("WT_USR_T0934_78", orderNum);
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Count > 0)
            {
                kdgs = ds.Tables[1].Rows[0][0].ToString();
            }

            this.Err = WFPUSER_T0404DAL.err;

            return kdgs;
        }

        /// <summary>
        /// 更新打打印状态
        /// </summary>
        /// <param name="type">0_,1_或格式订单</param>
        /// <param name="ip">通用_,1_或格式订单</param>
        /// <param name="dsUpList">订单</param>
        /// <returns></returns>
        public string UpdatePrintStatus(string type, string ip, System.Data.DataSet dsUpList)
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = WFPUSER_T0404DAL.UpdatePrintStatus(this.WorkTableName3, type, ip, dsUpList);
            // On success the first cell of Tables[1] is returned as the status text.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Count > 0)
            {//不为空
                return ds.Tables[1].Rows[0][0].ToString();
            }
            else
            {
                // Err is refreshed only on this failure path, so after a successful update it
                // still holds what the previous call on this instance left.
                this.Err = WFPUSER_T0404DAL.err;
                return "更新失败";
            }
        }

        /// <summary>
        /// 更新打印状态_返回ds
        /// </summary>
        /// <param name="type">0_,1_或格式订单</param>
        /// <param name="ip">通用_,1_或格式订单</param>
        /// <param name="dsUpList">订单</param>
        /// <returns>返回值ds</returns>
        public System.Data.DataSet UpdatePrintStatusDataSet(string type, string ip, System.Data.DataSet dsUpList)
        {
            // Same DAL call as UpdatePrintStatus, but it returns the whole DataSet and always
            // refreshes Err, for callers that need more than the first cell.
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = WFPUSER_T0404DAL.UpdatePrintStatus(this.WorkTableName3, type, ip, dsUpList);

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }

        /// <summary>
        /// 公共方法作为select和update的入口
        /// </summary>
        /// <param name="_WorkTableName">参数，工作表名</param>
        /// <param name="_MyParma">参数，工作表所需的参数</param>
        /// <param name="_dsUpList">参数，工作表所需的dataset数据集</param>
        /// <returns>返回ds</returns>
        public System.Data.DataSet CommonMethodForSelectOrUpdate(string _WorkTableName, Dictionary<string, string> _MyParma, System.Data.DataSet _dsUpList)
        {
            // General entry for selects and updates: the caller picks the work table and supplies
            // the named parameters and the DataSet. MarkPrint and ShowMsg send their mark-print
            // requests through here.
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = WFPUSER_T0404DAL.CommonMethodForSelectOrUpdate(_WorkTableName, _MyParma, _dsUpList);

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 对订单优客和一号通物流单号进行修改
        /// </summary>
        /// <param name="orderNum"></param>
        /// <param name="ExpressNum"></param>
        public string UpdateExpressNum(string orderNum, string ExpressNum)
        {
            // Identifies the client machine as local IP, public IP and host name joined by
            // full-width commas. The same string is built in UpdateInternalNotesByOrderNumber,
            // MarkPrint and ShowMsg and sent with each request.
            string ip = MyHelper.SelectLocalIP() + "，" + MyHelper.SelectPublicIp() + "，" + MyHelper.SelectHostName();
            var dal = new WFPUSER_T0404ServerDAL();
            var ds = dal.UpdateExpressNum(WorkTableName10, orderNum, ExpressNum, ip);
            // Err is set before the reply is examined, so it reflects the DAL call even when the
            // method returns "".
            this.Err = dal.err;
            if (ds != null)
            {
                // Returns the first cell of Tables[1]; a null reply, fewer than two tables, or an
                // empty table falls through to "".
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Count > 0)
                {
                    return ds.Tables[1].Rows[0][0].ToString();
                }
            }
            return "";

        }

        /// <summary>
        /// 用户保存内部备注
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="OldNotesTxt">历史备注</param>
        /// <param name="InternalNotesTxt">新备注</param>
        public void UpdateInternalNotesByOrderNumber(string OrderNumber, string OldNotesTxt, string InternalNotesTxt)
        {
            string ip = MyHelper.SelectLocalIP() + "，" + MyHelper.SelectPublicIp() + "，" + MyHelper.SelectHostName();
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Returns nothing, so Err is the only sign that saving the note failed.
            WFPUSER_T0404DAL.UpdateInternalNotesByOrderNumber(WorkTableName4, OrderNumber, OldNotesTxt, InternalNotesTxt, ip);
            this.Err = WFPUSER_T0404DAL.err;
        }

        /// <summary>
        /// 单个计算单号
        /// </summary>
        /// <param name="ched"></param>
        /// <param name="dstUp">更新值</param>
        /// <returns></returns>
        public string CalculateSingleNumber(string ched, System.Data.DataSet dstUp)
        {
            // The outer try turns any exception, including one from the DAL, into text appended to
            // Err; the method then returns "0".
            try
            {
                WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
                System.Data.DataSet ds = WFPUSER_T0404DAL.CalculateSingleNumber(ched, WorkTableName5, dstUp);
                this.Err = WFPUSER_T0404DAL.err;
                // Unlike the other readers, this takes the last table rather than Tables[1], but
                // it still requires at least two tables. Example: with three tables the count
                // comes from Tables[2].Rows[0][0]; with one table the else branch appends the
                // empty-reply note and "0" is returned.
                if (ds != null && ds.Tables.Count > 1 && ds.Tables[ds.Tables.Count - 1].Rows.Count > 0 && ds.Tables[ds.Tables.Count - 1].Columns.Count > 0)
                {
                    try
                    {
                        return ds.Tables[ds.Tables.Count - 1].Rows[0][0].ToString();
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading the cell is appended to the DAL's message rather
                        // than replacing it, and control falls through to return "0".
                        this.Err = this.Err + "  读取成功条数错误：" + ex.Message;

                    }
                }
                else
                    this.Err += "  返回更新信息为空。";

            }
            catch (Exception ex)
            {
                this.Err = this.Err + " 导入单号异常：" + ex.Message;

            }
            // "0" is the result on every failure path, so a caller must check Err to tell a real
            // zero from an error.
            return "0";
        }

        /// <summary>
        /// 单个计算单号预览
        /// </summary>
        /// <param name="ched"></param>
        /// <param name="dsUpList">更新值</param>
        /// <returns></returns>
        public System.Data.DataSet CalculateIntoSingleNumberPreview(string ched, System.Data.DataSet dsUpList)
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Preview counterpart of CalculateSingleNumber against a different work table; the
            // DAL's DataSet is returned unchanged.
            System.Data.DataSet ds = WFPUSER_T0404DAL.CalculateIntoSingleNumberPreview(ched, this.WorkTableName6, dsUpList);

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 汇总
        /// </summary>
        /// <param name="dsUpList"></param>
        /// <param name="WareHousId"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectSummary(System.Data.DataSet dsUpList, string WareHousId, string num)//批量
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // The warehouse id goes to the DAL as its third argument, and the fourth argument is
            // passed here as an empty string.
            System.Data.DataSet ds = WFPUSER_T0404DAL.SelectSummary(this.WorkTableName8, dsUpList, WareHousId, "");

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 二次分拣
        /// </summary>
        /// <param name="dsUpList"></param>
        /// <param name="ck"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectSecondarysorting(System.Data.DataSet dsUpList, string ck, string num)//批量
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Same DAL SelectSummary as SelectSummary but with the secondary-sorting work table,
            // and here the caller's num is forwarded.
            System.Data.DataSet ds = WFPUSER_T0404DAL.SelectSummary(this.WorkTableName7, dsUpList, ck, num);

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 地址簿汇总
        /// </summary>
        /// <param name="dsUpList"></param>
        /// <returns></returns>
        public System.Data.DataSet addressSumsorting(System.Data.DataSet dsUpList)//批量
        {
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Sends the DataSet to the DAL's address summary with the WorkTableName11 work table.
            System.Data.DataSet ds = WFPUSER_T0404DAL.addressSelectSum(this.WorkTableName11, dsUpList);

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 一号通更新
        /// </summary>
        /// <param name="ds"></param>
        public System.Data.DataSet UpdateExpress(System.Data.DataSet ds)//批量
        {
            System.Data.DataSet retDs = null;
            WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new WFPUSER_T0404ServerDAL();
            // Forwards the DataSet to the DAL's UpdateAD0006 with the WorkTableName9 work table
            // and returns its reply unchanged.
            retDs = WFPUSER_T0404DAL.UpdateAD0006(this.WorkTableName9, ds);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }

        /// <summary>
        /// 标记打印
        /// </summary>
        /// <param name="dtSelOrder"></param>
        /// <param name="worktablename"></param>
        public void MarkPrint(DataTable dtSelOrder, string worktablename)
        {
            // The first request sends 挂起且打印 as "0"; ShowMsg resends with "1" only after the user
            // confirms.
            Dictionary<string, string> parma = new Dictionary<string, string>();
            var _dtSelOrder = dtSelOrder;
            // An empty selection shows a message and sends nothing.
            if (_dtSelOrder.Rows.Count > 0)
            {
                System.Data.DataSet dstUpdatePrint = new System.Data.DataSet();
                // Copying lets the rows go into a new DataSet without moving the caller's table,
                // because a DataTable cannot belong to two DataSets at once.
                dstUpdatePrint.Tables.Add(_dtSelOrder.Copy());
                string ip = MyHelper.SelectLocalIP() + "，" + MyHelper.SelectPublicIp() + "，" + MyHelper.SelectHostName();
                System.Data.DataSet ds = new System.Data.DataSet();
                parma["IP地址"] = ip;
                parma["标记类型"] = "标记打印";
                parma["挂起且打印"] = "0";
                ds = this.CommonMethodForSelectOrUpdate(worktablename, parma, dstUpdatePrint);
                // Any text in Err after the request is shown as an error and the reply is not
                // examined; only an empty Err leads to ShowMsg.
                string err = this.Err;
                if (err != "")
                {
                    MyHelper.ShowMessage("手工标记打印错误，详情：\r\n" + err);
                }
                else
                {
                    this.ShowMsg(ds, dstUpdatePrint, worktablename);
                }
            }
            else
            {
                MyHelper.ShowMessage("没有选择任何订单。");
            }
        }

        /// <summary>
        /// Reads a mark-print reply by its table count. Three or more tables with rows in Tables[2]
        /// means some selected orders are held: they are listed and the user is asked to confirm.
        /// Exactly two tables means the message in Tables[1] is shown. A null reply, or one with
        /// fewer than two tables, shows nothing.
        /// </summary>
        private void ShowMsg(System.Data.DataSet ds, System.Data.DataSet dstUpdatePrint, string worktablename)
        {
            Dictionary<string, string> parma = new Dictionary<string, string>();
            string msg = "";
            if (ds != null)
            {
                if (ds.Tables.Count > 2)
                {
                    // When Tables[2] is empty, this message is read but nothing is displayed.
                    msg = ds.Tables[1].Rows[0][0].ToString();
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.AppendLine(msg);
                        // Each listed row must have 订单编号 and 快递单号 columns; each line of the text
                        // shows one order number and its express number.
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            sb.AppendLine("订单编号[" + dr["订单编号"].ToString() + "] 快递单号[" + dr["快递单号"].ToString() + "];");
                        }
                        sb.AppendLine("请确认已找出挂起单后 再确认标记打印!");
                        string result = TALVENO.Helper.ZendazoPublic.ShowDialogMsgOKCancel(sb.ToString());

                        // "1" is the confirm result of the dialog; any other value ends the loop
                        // without resending.
                        if (result == "1")
                        {
                            string ip = MyHelper.SelectLocalIP() + "，" + MyHelper.SelectPublicIp() + "，" + MyHelper.SelectHostName();
                            parma["IP地址"] = ip;
                            parma["标记类型"] = "标记打印";
                            parma["挂起且打印"] = "1";
                            // The resend uses the same rows with 挂起且打印 set to "1", and its reply
                            // is passed back into ShowMsg. The recursion stops when a reply is
                            // null, has two tables, has an empty Tables[2], or the user cancels.
                            // Example: a first reply with three tables and two held orders lists
                            // both orders; after OK, a two-table reply shows its message and the
                            // loop ends.
                            System.Data.DataSet ds1 = this.CommonMethodForSelectOrUpdate(worktablename, parma, dstUpdatePrint);
                            ShowMsg(ds1, dstUpdatePrint, worktablename);
                        }
                    }
                }
                else if (ds.Tables.Count == 2)
                {
                    msg = ds.Tables[1].Rows[0][0].ToString();
                    MyHelper.ShowMessage("标记打印，" + msg);
                }
            }
        }



        /// <summary>
        /// 获取分享码
        /// </summary>
        /// <param name="kdgs"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectNameAndPassword(string kdgs)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // Only kdgs is sent; no work-table name is supplied from here.
            retDs = WFPUSER_T0404DAL.SelectNameAndPassword(kdgs);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// 云商更改后，更改备注和信息
        /// </summary>
        /// <param name="myst1"></param>
        public System.Data.DataSet UpdateOrders(System.Data.DataSet myst1)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // This overload sends a whole DataSet; the overload below sends an order number, an
            // express number and an integer type instead.
            retDs = WFPUSER_T0404DAL.UpdateOrders(myst1);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }

        /// <summary>
        /// 保存订单更新
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="kdNumber"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public System.Data.DataSet UpdateOrders(string orderNumber, string kdNumber, int type)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // The arguments go to the DAL unchanged, and its reply is returned as is.
            retDs = WFPUSER_T0404DAL.UpdateOrders(orderNumber, kdNumber, type);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }

        /// <summary>
        /// 查询订单信息
        /// </summary>
        /// <param name="myst1"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectOrders(System.Data.DataSet myst1)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // Forwards the DataSet to the DAL's SelectOrders and returns the reply unchanged.
            retDs = WFPUSER_T0404DAL.SelectOrders(myst1);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// 获取当前单据的来源应用与来源地址
        /// </summary>
        /// <param name="AC0018"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectOrderShopOrSoftwareName(string AC0018, int number)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // AC0018 and number go to the DAL unchanged.
            retDs = WFPUSER_T0404DAL.SelectOrderShopOrSoftwareName(AC0018, number);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// Passes the login name to the DAL and returns its reply, with the DAL's error text in
        /// Err.
        /// </summary>
        public System.Data.DataSet IsThermalPrintBtn(string loginer)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            retDs = WFPUSER_T0404DAL.IsThermalPrintBtn(loginer);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// 二次分拣模块，查询订单商品的发货状态
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public string SelectOrderStatus(System.Data.DataSet ds)
        {
            string result = "";
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL dal = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            var dat = dal.SelectOrderStatus("WT_USR_T0934_61", ds);
            this.err = dal.err;
            // Returns "" when the DAL reported an error, when the reply has fewer than two tables,
            // or when Tables[1] is empty; otherwise it returns the first cell.
            if (string.IsNullOrEmpty(dal.err))
            {
                if (dat != null && dat.Tables.Count > 1)
                {
                    if (dat.Tables[1].Rows.Count > 0)
                    {
                        result = dat.Tables[1].Rows[0][0].ToString();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 二次分拣模块，获取装箱单列表
        /// </summary>
        /// <param name="orderNum"></param>
        /// <returns></returns>
        public DataSet SelectOrderBoxList(string orderNum)
        {
            DataTable dt = new DataTable();
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL dal = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            var dat = dal.SelectOrderBoxList("WT_USR_T0934_62", orderNum);
            this.err = dal.err;
            // The DataSet is returned only when err is empty; any error text yields null even if
            // data came back.
            if (string.IsNullOrEmpty(dal.err))
            {
                if (dat != null)
                {
                    return dat;
                }
                else
                    return null;
            }
            else
                return null;

        }
        /// <summary>
        /// 完成二次分拣，查询装箱单和快递公司信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetToDoList()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // Uses a literal work-table name and takes no other input.
            ds = WFPUSER_T0404DAL.GetToDoList("WT_USR_T0934_74");

            this.Err = WFPUSER_T0404DAL.err;
            return ds;
        }
        /// <summary>
        /// 完成二次分拣，更新订单
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public System.Data.DataSet UPDATETwoSortingSingle(System.Data.DataSet ds)
        {
            System.Data.DataSet ds1 = new System.Data.DataSet();
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // Goes through the DAL's UPDATET0501 with a literal work-table name and returns its
            // reply unchanged.
            ds1 = WFPUSER_T0404DAL.UPDATET0501("WT_USR_T0934_82", ds);

            this.Err = WFPUSER_T0404DAL.err;
            return ds1;
        }
        /// <summary>
        /// 支持50个订单打印
        /// </summary>
        /// <param name="myst1"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectTempOrderId(System.Data.DataSet myst1, string type)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // The DataSet and the type string go to the DAL unchanged.
            retDs = WFPUSER_T0404DAL.SelectTempOrderId(myst1, type);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// 支持50个订单打印
        /// </summary>
        /// <param name="myst1"></param>
        /// <returns></returns>
        public System.Data.DataSet UpdateTempOrders(System.Data.DataSet myst1)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            // Forwards the DataSet to the DAL's UpdateTempOrders and returns its reply.
            retDs = WFPUSER_T0404DAL.UpdateTempOrders(myst1);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
        /// <summary>
        /// Same pattern as UpdateTempOrders but calls the DAL's UpdateSFTempOrders.
        /// </summary>
        public System.Data.DataSet UpdateSFTempOrders(System.Data.DataSet myst1)
        {
            System.Data.DataSet retDs = null;
            QualeNo.Server.DAL.WFPUSER_T0404ServerDAL WFPUSER_T0404DAL = new QualeNo.Server.DAL.WFPUSER_T0404ServerDAL();
            retDs = WFPUSER_T0404DAL.UpdateSFTempOrders(myst1);

            this.Err = WFPUSER_T0404DAL.err;
            return retDs;
        }
    }

}
