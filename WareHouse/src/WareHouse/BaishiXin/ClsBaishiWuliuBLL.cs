using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace WareHouse.BaishiXin
{
    /// <summary>
    /// 百世仓储：库存信息同步把勾选的出入库单（入库 STOCK_IN_CREATE，出库 STOCK_OUT_CREATE）连同明细和所选店铺
    /// 作为 JSON 业务数据（bizData）表单 POST 到 ModelBaishiWuliu.Url（appSettings BaishiUrl）。报文外壳为 partnerId、
    /// serviceType、serviceVersion、msgType、msgId、bizData 和 sign = Base64(MD5(bizData + partnerKey))；仓库、帐户、
    /// 密钥、客户为 SetKey1..4（读取仓储信息）。应答 {"flag":"SUCCESS","wmsOrderCode":…} 或
    /// {"flag":"FAILURE","errorCode":…,"errorMsg":…}；单据已存在也算已导入。百世不提供的操作抛出 NotSupportedException。
    /// </summary>
    public class ClsBaishiWuliuBLL : ClsPWL, InterFaceSync
    {
        string wmsType;
        DataGridView dgv = new DataGridView();
        ModelBaishiWuliu modelInfo = new ModelBaishiWuliu();

        public ClsBaishiWuliuBLL(string DBSwitch, string UserName, string wmsType, DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            //从公共池子里面取出来
            modelInfo.WarehouseCode = PublicCls.publicModel.SetKey1;
            modelInfo.PartnerId = PublicCls.publicModel.SetKey2;
            modelInfo.PartnerKey = PublicCls.publicModel.SetKey3;
            modelInfo.CustomerCode = PublicCls.publicModel.SetKey4;
            modelInfo.MsgType = "SYNC";
        }

        /// <summary>
        /// 同步出入库单：每张勾选的单子一个请求，成功的标为已导入并记下百世单号，失败的记入操作日志
        /// </summary>
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            if (PublicCls.ShopId == "" || PublicCls.ShopId == "请选择店铺")
            {
                Progress(1, 0, "请选择店铺");
                return;
            }
            JavaScriptSerializer json = new JavaScriptSerializer();
            int total = dt.Rows.Count;
            int m = 0;
            int trueCount = 0;
            foreach (DataRow dr in dt.Rows)
            {
                m++;
                Progress(total, m, string.Format("当前第{0}条，共{1}条", m, total));
                DataRow[] lines = ds.Tables[2].Select("出入库单号='" + dr["出入库单号"].ToString() + "'");
                List<Dictionary<string, object>> items = new List<Dictionary<string, object>>();
                foreach (DataRow line in lines)
                {
                    Dictionary<string, object> item = new Dictionary<string, object>();
                    item.Add("skuCode", line["商品条形码"].ToString());
                    item.Add("quantity", line["库存数量"].ToString());
                    items.Add(item);
                }
                Dictionary<string, object> biz = new Dictionary<string, object>();
                biz.Add("warehouseCode", modelInfo.WarehouseCode);
                biz.Add("customerCode", modelInfo.CustomerCode);
                biz.Add("shopName", PublicCls.ShopId);
                biz.Add("orderCode", dr["出入库单号"].ToString());
                biz.Add("remark", dr["备注"].ToString());
                biz.Add("items", items);
                bool stockIn = dr["出入库类别"].ToString().Trim() == "入库";
                modelInfo.ServiceType = stockIn ? "STOCK_IN_CREATE" : "STOCK_OUT_CREATE";
                modelInfo.MsgId = GetRadom();
                modelInfo.BizData = json.Serialize(biz);
                string reply = getStrResutlXml(modelInfo.Url, InvokeApi(modelInfo), "application/x-www-form-urlencoded", "sign", true, true, "POST");
                Dictionary<string, object> back = null;
                try
                {
                    back = json.DeserializeObject(reply) as Dictionary<string, object>;
                }
                catch
                {
                }
                string resultType = "失败";
                // 重复下发的单子百世答“已存在”：它已在仓库里，同样标为已导入
                if (Value(back, "flag") == "SUCCESS" || reply.Contains("已存在"))
                {
                    trueCount++;
                    dr["同步标记"] = "已导入";
                    dr["操作结果"] = "成功";
                    resultType = "成功";
                }
                else
                {
                    dr["操作结果"] = "失败：" + Value(back, "errorMsg");
                    new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", modelInfo.ServiceType, reply, Value(back, "errorMsg"), "库存信息同步", UserName, DBSwitch);
                }
                wuliuds.InsertInterOrder(DBSwitch, UserName, Value(back, "wmsOrderCode"), stockIn ? "入库单更新" : "出库单更新", "", resultType, "1", "", "",
                    dr["出入库单号"].ToString(), dr["同步标记"].ToString(), PublicCls.storeType, getStringFenge(lines, "商品条形码"), getStringFenge(lines, "库存数量"), out errmsg);
            }
            SetProgress(PublicCls.storeType, trueCount, total, "库存信息同步");
            //刷新列表-删除已同步的单子
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            if (setGridViewDsCallbackS != null) setGridViewDsCallbackS(dt);
        }

        /// <summary>
        /// 请求参数：报文外壳和业务数据，签名为 bizData 加密钥的 MD5（Base64）
        /// </summary>
        Dictionary<string, string> InvokeApi(ModelBaishiWuliu requestComm)
        {
            Dictionary<string, string> createParams = new Dictionary<string, string>();
            createParams.Add("partnerId", requestComm.PartnerId);
            createParams.Add("serviceType", requestComm.ServiceType);
            createParams.Add("serviceVersion", requestComm.ServiceVersion);
            createParams.Add("msgType", requestComm.MsgType);
            createParams.Add("msgId", requestComm.MsgId);
            createParams.Add("bizData", requestComm.BizData);
            createParams.Add("sign", base64Encrypt(requestComm.BizData + requestComm.PartnerKey));
            return createParams;
        }

        static string Value(Dictionary<string, object> reply, string name)
        {
            object value;
            return reply != null && reply.TryGetValue(name, out value) && value != null ? value.ToString() : "";
        }

        public void SyncProductInfo() { throw new NotSupportedException(); }
        public void SyncSalesOrderInfo(DataSet ds) { throw new NotSupportedException(); }
        public void SyncGetSalesOrderInfo() { throw new NotSupportedException(); }
        public void SynGetStorInfo() { throw new NotSupportedException(); }
        public void CancelOrder() { throw new NotSupportedException(); }
        public void SynOrderBack(DataSet ds) { throw new NotSupportedException(); }
        public void SynOutOrder(DataSet ds) { throw new NotSupportedException(); }
        public void SyncCancelStock() { throw new NotSupportedException(); }
        public void CancelOutInStore() { throw new NotSupportedException(); }
        public void GetStoreInfo() { throw new NotSupportedException(); }
        public void SynOrderUpdate() { throw new NotSupportedException(); }
        public void OutStoreReturn() { throw new NotSupportedException(); }
        public void InStoreReturn() { throw new NotSupportedException(); }
        public void StoreInfo() { throw new NotSupportedException(); }

        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;
    }
}
