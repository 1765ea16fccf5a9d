using System.Data;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;
using TALVENO.ModelAid;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 本地订单明细(WFPUSER_T0408)业务基类:购物车明细转为表格数据
    /// </summary>
    public class WFPUSER_T0408LocalhostBLL
    {
        protected WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }

        public WFPUSER_T0408LocalhostBLL()
        {
        }

        public WFPUSER_T0408LocalhostBLL(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
        }

        /// <summary>
        /// 购物车明细转为数据表(每行一个产品,库存取本地库存表,自定义列TC0149~TC0157)
        /// </summary>
        public DataTable TransformationT0408ModelAidToDataTable(WFPUSER_T0408CollectionModelAid t0408s)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("品牌");
            dt.Columns.Add("产品编号");
            dt.Columns.Add("产品明细编号");
            dt.Columns.Add("产品名称");
            dt.Columns.Add("规格");
            dt.Columns.Add("条形码");
            dt.Columns.Add("等级价格", typeof(decimal));
            dt.Columns.Add("成交价格", typeof(decimal));
            dt.Columns.Add("订货数量", typeof(int));
            dt.Columns.Add("小计", typeof(decimal));
            dt.Columns.Add("实物库存", typeof(decimal));
            dt.Columns.Add("台账库存", typeof(decimal));
            dt.Columns.Add("可销库存", typeof(decimal));
            dt.Columns.Add("重量", typeof(decimal));
            dt.Columns.Add("产品图片");
            for (int i = 149; i <= 157; i++)
            {
                dt.Columns.Add("TC0" + i);
            }

            WFPUSER_T0408LocalhostDAL dal = new WFPUSER_T0408LocalhostDAL();
            foreach (WFPUSER_T0408Model t0408 in t0408s)
            {
                DataRow row = dt.NewRow();
                row["品牌"] = t0408.TD0502;
                row["产品编号"] = t0408.AC0011;
                row["产品明细编号"] = t0408.TC0013;
                row["产品名称"] = t0408.EC0155;
                row["规格"] = t0408.EC0123;
                row["条形码"] = t0408.AC2037;
                row["等级价格"] = t0408.TM0030;
                row["成交价格"] = t0408.AM0024;
                row["订货数量"] = t0408.EI0734;
                row["小计"] = t0408.EI0734 * (t0408.AM0024 - t0408.AM0100 - t0408.TM0037);
                DataTable stock = dal.SelectStock(t0408.TC0013, t0408.AC0016);
                if (stock != null && stock.Rows.Count > 0)
                {
                    row["实物库存"] = stock.Rows[0]["实物库存"];
                    row["台账库存"] = stock.Rows[0]["台账库存"];
                    row["可销库存"] = stock.Rows[0]["可销库存"];
                }
                row["重量"] = t0408.AD0001;
                row["产品图片"] = t0408.AC0534 ?? "";
                row["TC0149"] = t0408.TC0149;
                row["TC0150"] = t0408.TC0150;
                row["TC0151"] = t0408.TC0151;
                row["TC0152"] = t0408.TC0152;
                row["TC0153"] = t0408.TC0153;
                row["TC0154"] = t0408.TC0154;
                row["TC0155"] = t0408.TC0155;
                row["TC0156"] = t0408.TC0156;
                row["TC0157"] = t0408.TC0157;
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
