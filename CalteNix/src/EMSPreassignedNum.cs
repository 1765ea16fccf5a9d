/*
 * Assigns courier bill numbers to order rows through the EMS web service and stores the results
 * through a business-layer update, in batches of up to 100 rows. IsValidateCaptcha must run first,
 * because it stores the account name and the MD5 of the password in fields that both XML builders
 * read. ExecAssignedNum then handles each batch in turn. It requests as many bill numbers as the
 * batch has rows, writes them into the caller's rows by position, uploads the full print data, and
 * passes a copy of the batch to the update. Successes accumulate in the static
 * PreassignedNumResult, and a failing service step logs its error and moves on to the next batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data;

using MeldeNix.Server.BLL;

namespace CalteNix
{
    /// <summary>
    /// One instance carries one account: the fields below are set by IsValidateCaptcha and
    /// ExecAssignedNum and read later by the builders.
    /// </summary>
    public class EMSPreassignedNum : MeldeNix.IExpressPreassigned
    {
        #region 属性
        /// <summary>
        /// 用户名
        /// </summary>
        private string emsNumber = string.Empty;
        /// <summary>
        /// 密码其实就是MD5加密
        /// </summary>
        private string emsPassword = string.Empty;
        /// <summary>
        /// EMS用的快递类型，详见文档
        /// </summary>
        private string emsExpressType = string.Empty;
        /// <summary>
        /// 物流类型
        /// </summary>
        private string emsLogicsType = string.Empty;
        #endregion

        /// <summary>
        /// Rows in dt must hold every column BuildBillContext reads, plus 快递单号, which is
        /// overwritten here. errorMsg is always returned empty, so per-batch failures show up only
        /// in the EMS log directory.
        /// </summary>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            errorMsg = string.Empty;
            // Results live in static members, so they are reset on every call and callers read
            // them after the method returns.
            MeldeNix.PreassignedNumResult.SuccessCount = 0;
            MeldeNix.PreassignedNumResult.ResultTable = new DataTable();
            // Stored for the builders: expressType goes into the bill-number request and
            // logicsType into the print-data upload.
            this.emsExpressType = expressType;
            this.emsLogicsType = logicsType;
            //分批处理，每批100条
            int count = (int)Math.Ceiling(dt.Rows.Count * 1.00 / 100);
            // Example: 250 rows gives count = ceil(2.5) = 3, so the batches are rows 0–99, 100–199
            // and 200–249. Zero rows gives no batches and leaves the reset results.
            Dictionary<int, List<DataRow>> dict = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < count; i++)
            {
                List<DataRow> rowList = new List<DataRow>();
                // The break trims the last batch, so no batch is ever empty, which the Clone at
                // the end of the loop relies on.
                for (int j = i * 100; j < (i + 1) * 100; j++)
                {
                    if (j >= dt.Rows.Count)
                        break;
                    // The list holds references to the caller's rows, so the bill numbers written
                    // later change dt itself.
                    rowList.Add(dt.Rows[j]);
                }
                dict[i] = rowList;
            }
            //对每一批数据进行处理
            EMSService.getPrintDatas client = new EMSService.getPrintDatas();
            foreach (var one in dict)
            {
                #region 根据需要分配的数量从EMS获取快递单号
                // Declared outside the try so the finally block can log them even when an
                // exception fires before they are assigned.
                string billCountContext = string.Empty;
                string resultOfGetBillNoBySys = string.Empty;
                try
                {
                    //获取每一笔订单对应的快递单号，然后拼装成xml,批量上传信息至EMS
                    billCountContext = BuildBillCountContext(one.Value.Count);
                    // Requests and responses travel as Base64 of UTF-8 XML in both directions.
                    string billCountData = Convert.ToBase64String((Encoding.GetEncoding("utf-8").GetBytes(billCountContext)));
                    resultOfGetBillNoBySys = Encoding.GetEncoding("utf-8").GetString(Convert.FromBase64String(client.getBillNoBySys(billCountData)));
                    client.Abort();
                    //分解单号
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(resultOfGetBillNoBySys);
                    XmlElement e = doc.SelectSingleNode("response/result") as XmlElement;
                    // Only an exact "0" counts as success. Any other value logs errorDesc and
                    // skips the batch, and a missing result node throws and is caught below.
                    if (!e.InnerXml.Equals("0"))
                    {
                        XmlElement info = doc.SelectSingleNode("response/errorDesc") as XmlElement;
                        MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口:获取快递单号", info.InnerXml);
                        continue;
                    }

                    XmlNodeList assignIds = doc.SelectNodes("response/assignIds/assignId");
                    int index = 0;
                    // Bill numbers are matched to rows purely by position: the nth assignId goes
                    // to the nth row of the batch.
                    foreach (DataRow row in one.Value)
                    {
                        try
                        {
                            // When the service returns fewer ids than rows, the indexer yields
                            // null for the extra rows. The next line then throws, and that row
                            // gets an empty number.
                            XmlNode node = assignIds[index];
                            XmlElement billNo = node.SelectSingleNode("billno") as XmlElement;
                            row["快递单号"] = billNo.InnerXml;//设置每个快递单的新的订单号
                        }
                        catch (Exception ex)
                        {
                            MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口:获取快递单号", "返回条数不足:" + ex.Message);
                            row["快递单号"] = "";
                        }
                        finally
                        {
                            // Incremented in finally so a failed row still consumes its position
                            // and later rows stay aligned.
                            index++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception here skips the upload and the database update for this batch.
                    MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口异常:获取快递单号", ex.Message);
                    continue;
                }
                finally
                {
                    // Both finally logs run even after continue, and the request is masked so the
                    // stored password hash does not reach the log.
                    MeldeNix.LogManager.WriteOperateLog("请求EMS接口,获取快递单号的报文:", MaskPassword(billCountContext), MeldeNix.AppConfiger.LogsDir + "\\EMS");
                    MeldeNix.LogManager.WriteOperateLog("请求EMS接口,获取快递单号的返回结果:", resultOfGetBillNoBySys, MeldeNix.AppConfiger.LogsDir + "\\EMS");
                }
                #endregion

                #region 批量更新订单信息
                string billContext = string.Empty;
                string resultOfUpdatePrintEMSDatas = string.Empty;
                try
                {
                    //上传信息至EMS
                    billContext = BuildBillContext(one.Value);
                    string billData = Convert.ToBase64String((Encoding.GetEncoding("utf-8").GetBytes(billContext)));
                    // The same client object is used for both calls of the batch.
                    resultOfUpdatePrintEMSDatas = Encoding.GetEncoding("utf-8").GetString(Convert.FromBase64String(client.updatePrintEMSDatas(billData)));
                    //分解快递单
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(resultOfUpdatePrintEMSDatas);
                    XmlElement e = doc.SelectSingleNode("response/result") as XmlElement;
                    // A non-zero result skips the database update for this batch. An exception
                    // caught below skips it too.
                    if (!e.InnerXml.Equals("0"))
                    {
                        XmlElement info = doc.SelectSingleNode("response/errorDesc") as XmlElement;
                        MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口:更新订单信息", info.InnerXml);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口异常:更新订单信息", ex.Message);
                    continue;
                }
                finally
                {
                    MeldeNix.LogManager.WriteOperateLog("请求EMS接口,上传订单信息的报文:", MaskPassword(billContext), MeldeNix.AppConfiger.LogsDir + "\\EMS");
                    MeldeNix.LogManager.WriteOperateLog("请求EMS接口,上传订单信息的返回结果:", resultOfUpdatePrintEMSDatas, MeldeNix.AppConfiger.LogsDir + "\\EMS");
                }
                #endregion

                #region 具体更新数据
                // The batch is copied into a fresh table with the same schema, because a DataRow
                // cannot be added to a second table. ItemArray carries the new bill numbers.
                DataSet emsds = new DataSet();
                DataTable emsdt = new DataTable();
                emsdt = one.Value[0].Table.Clone();
                foreach (DataRow emsrow in one.Value)
                    emsdt.Rows.Add(emsrow.ItemArray);
                emsds.Tables.Add(emsdt);

                // Parameters form one string of [##]-separated, quoted name/value pairs. For a
                // DBUserName of ABC, the last pair reads 'DBSwitch','ABC.'.
                string emsparams = "[##]'express','EMS'";
                emsparams += "[##]'WFPUSER','" + MeldeNix.AppConfiger.UserName + "'";
                emsparams += "[##]'DBSwitch','" + MeldeNix.AppConfiger.DBUserName + ".'";

                string emserrStr = string.Empty;

                PreHandlePreassignedNumBLL bllTekEms = new PreHandlePreassignedNumBLL();
                if (bllTekEms != null)
                {
                    // Exceptions from this call are not caught inside the loop. An error string is
                    // logged for the batch instead.
                    DataSet emsdss = bllTekEms.UpdateWT_USR_T2014_06(emsparams, emsds, out emserrStr);
                    //检查结果集
                    if (string.IsNullOrEmpty(emserrStr))
                    {
                        // Only the second returned table counts. It needs at least two tables and
                        // at least one row.
                        if (emsdss != null && emsdss.Tables.Count > 1)
                        {
                            if (emsdss.Tables[1] != null)
                            {
                                if (emsdss.Tables[1].Rows.Count > 0)
                                {
                                    // Example: batches returning 100, 0 and 50 rows give
                                    // SuccessCount 150. The first non-empty table is copied and
                                    // later ones are merged into it.
                                    MeldeNix.PreassignedNumResult.SuccessCount += emsdss.Tables[1].Rows.Count;
                                    if (MeldeNix.PreassignedNumResult.ResultTable == null || MeldeNix.PreassignedNumResult.ResultTable.Rows.Count < 1)
                                        MeldeNix.PreassignedNumResult.ResultTable = emsdss.Tables[1].Copy();
                                    else
                                        MeldeNix.PreassignedNumResult.ResultTable.Merge(emsdss.Tables[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        MeldeNix.LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\EMS", "第" + (one.Key + 1) + "批请求EMS服务接口:更新订单信息", emserrStr);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Despite the name, this checks the carrier configuration row and stores the credentials
        /// the requests need. A false return leaves the account fields unchanged.
        /// </summary>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;
            //1、没有配物流公司
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            else
            {
                //设置登录账号密码
                if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
                {
                    errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                    return false;
                }
                else
                {
                    emsNumber = row["name"].ToString();
                    // Only the MD5 result is kept, and it is what appears in the passWord element
                    // of both requests.
                    emsPassword = MeldeNix.Encryption.MD5Encrypt(row["pwd"].ToString());
                    return true;
                }
            }
        }

        /// <summary>
        /// 日志中隐藏密码
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string MaskPassword(string context)
        {
            // The empty-password guard is needed because String.Replace throws on an empty search
            // string, for example when IsValidateCaptcha was never called.
            if (string.IsNullOrEmpty(context) || string.IsNullOrEmpty(emsPassword))
                return context;
            return context.Replace(emsPassword, "******");
        }

        /// <summary>
        /// 拼装快递信息，以用于请求EMS服务器获取快递单号
        /// </summary>
        /// <param name="billNoAmount"></param>
        /// <returns></returns>
        private string BuildBillCountContext(int billNoAmount)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            builder.Append("<XMLInfo>");
            builder.AppendFormat("<sysAccount>{0}</sysAccount>", emsNumber);
            builder.AppendFormat("<passWord>{0}</passWord>", emsPassword);
            builder.AppendFormat("<businessType>{0}</businessType>", emsExpressType);
            builder.AppendFormat("<billNoAmount>{0}</billNoAmount>", billNoAmount);
            builder.Append("</XMLInfo>");
            return builder.ToString();
        }
        /// <summary>
        /// 根据订单信息生成快递信息
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private string BuildBillContext(List<DataRow> rows)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?><XMLInfo>");
            builder.AppendLine(string.Format("<sysAccount>{0}</sysAccount>", emsNumber));
            builder.AppendLine(string.Format("<passWord>{0}</passWord>", emsPassword));
            // Fixed to mode 2 for every batch.
            builder.AppendLine(string.Format("<printKind>{0}</printKind>", 2)); // 1:一单一证,2:一单多证
            builder.AppendLine("<printDatas>"); //批量发送
            foreach (DataRow row in rows)
            {
                builder.AppendLine("<printData>");
                builder.AppendLine(string.Format("<bigAccountDataId>{0}</bigAccountDataId>", row["订单编号"].ToString()));
                builder.AppendLine(string.Format("<billno>{0}</billno>", row["快递单号"].ToString()));
                builder.AppendLine(string.Format("<scontactor>{0}</scontactor>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["发件人姓名"].ToString()), 50)));
                builder.AppendLine(string.Format("<scustMobile>{0}</scustMobile>", MeldeNix.StringCode.SubString(row["发件人手机"].ToString(), 20)));
                builder.AppendLine(string.Format("<scustTelplus>{0}</scustTelplus>", MeldeNix.StringCode.SubString(row["发件人电话"].ToString(), 20)));
                builder.AppendLine(string.Format("<scustPost>{0}</scustPost>", MeldeNix.StringCode.SubString(row["发件人邮编"].ToString(), 6)));
                builder.AppendLine(string.Format("<scustAddr>{0}</scustAddr>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["发件人地址"].ToString()), 200)));
                builder.AppendLine(string.Format("<scustComp>{0}</scustComp>", ""));
                builder.AppendLine(string.Format("<tcontactor>{0}</tcontactor>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["收货人"].ToString()), 50)));
                builder.AppendLine(string.Format("<tcustMobile>{0}</tcustMobile>", MeldeNix.StringCode.SubString(row["手机"].ToString(), 20)));
                builder.AppendLine(string.Format("<tcustTelplus>{0}</tcustTelplus> ", MeldeNix.StringCode.SubString(row["电话"].ToString(), 20)));
                builder.AppendLine(string.Format("<tcustPost>{0}</tcustPost>", MeldeNix.StringCode.SubString(row["邮政编码"].ToString(), 6))); // 长度是6
                builder.AppendLine(string.Format("<tcustAddr>{0}</tcustAddr>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["买家地址"].ToString()), 200)));
                builder.AppendLine(string.Format("<tcustComp>{0}</tcustComp>", ""));
                builder.AppendLine(string.Format("<tcustProvince>{0}</tcustProvince>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["省"].ToString()), 20)));
                builder.AppendLine(string.Format("<tcustCity>{0}</tcustCity>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["市"].ToString()), 20)));
                builder.AppendLine(string.Format("<tcustCounty>{0}</tcustCounty>", MeldeNix.StringCode.SubString(MeldeNix.StringCode.ReplaceString(row["县"].ToString()), 20)));
                builder.AppendLine(string.Format("<weight>{0}</weight>", row["重量"].ToString() == "" ? 0 : Convert.ToDouble(row["重量"])));
                builder.AppendLine(string.Format("<length>{0}</length>", 0));
                //以上两个指可以为0

                builder.AppendLine(string.Format("<insure>{0}</insure>", 0)); //保价总额，没有则填零
                builder.AppendLine(string.Format("<insurance>{0}</insurance>", 0)); //保价总额大写
                // logicsType 2 or 3 sends the deal price and its uppercase form from 成交价格. A value
                // that Convert.ToDecimal rejects throws and skips the batch.
                if (emsLogicsType.Equals("2") || emsLogicsType.Equals("3")) //只有代收代付才需要填写货款
                {
                    builder.AppendLine(string.Format("<fee>{0:F0}</fee>", row["成交价格"].ToString()));	//货物金额（代收代付款）
                    builder.AppendLine(string.Format("<feeUppercase>{0:F0}</feeUppercase>", MeldeNix.StringCode.Change2Upper(Convert.ToDecimal(row["成交价格"])))); //货物金额大写
                }
                else
                {
                    // Other logistics types send a fee of 0, formatted with F2 as 0.00, and an
                    // empty uppercase field.
                    builder.AppendLine(string.Format("<fee>{0:F2}</fee>", 0));	//货物金额（代收代付款）
                    builder.AppendLine("<feeUppercase></feeUppercase>"); //货物金额大写
                }
                // The upload's businessType uses the logistics type, while the bill-number request
                // uses the express type.
                builder.AppendLine(string.Format("<businessType>{0}</businessType>", emsLogicsType));
                builder.AppendLine(string.Format("<cargoDesc>{0}</cargoDesc>", "*"));
                builder.AppendLine(string.Format("<cargoType>{0}</cargoType>", ""));
                builder.AppendLine(string.Format("<remark>{0}</remark>", ""));
                builder.AppendLine(string.Format("<deliveryclaim>{0}</deliveryclaim>", "")); //投递要求
                builder.AppendLine(string.Format("<productCode>{0}</productCode>", "")); //产品编号
                builder.AppendLine(string.Format("<blank1>{0}</blank1>", ""));
                builder.AppendLine(string.Format("<blank2>{0}</blank2>", ""));
                builder.AppendLine(string.Format("<blank3>{0}</blank3>", ""));
                builder.AppendLine(string.Format("<blank4>{0}</blank4>", ""));
                builder.AppendLine(string.Format("<blank5>{0}</blank5>", ""));
                builder.AppendLine("</printData>");
            }
            builder.AppendLine("</printDatas>");
            builder.AppendLine("</XMLInfo>");
            return builder.ToString();
        }
    }
}
