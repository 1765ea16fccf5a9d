/*
 * Extends the inherited T0408 business class to turn a collection of order-line models into a
 * display table and to pass insert and query calls to the local T0408 data-access class. Each data
 * call builds a new data-access object from the inherited modelt0404, so it uses whatever model
 * the constructor gave the base class. InsertT0408 copies the data-access error text into Err,
 * while the two queries return their tables without reading any error.
 */
using System.Data;
using System.Data.SQLite;
using PelnoTix.MODEL;
using PelnoTix.Localhost.DAL;
using TALVENO.ModelAid;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T0408LocalhostBLL : TALVENO.Localhost.BLL.WFPUSER_T0408LocalhostBLL
    {
        public WFPUSER_T0408LocalhostBLL()
        {
        }

        public WFPUSER_T0408LocalhostBLL(TALVENO.MODEL.WFPUSER_T0404Model model) : base(model)
        {

        }

        /// <summary>
        /// POS将集合转为数据集
        /// </summary>
        /// <param name="t0408s"></param>
        public DataTable PosWFPUSER_T0408CollectionToDataTable(WFPUSER_T0408CollectionModelAid t0408s)
        {
            // Every column is added untyped, so cells hold whatever objects the model properties
            // return.
            DataTable dt = new DataTable();

            #region 添加表头字段
            dt.Columns.Add("品牌");
            dt.Columns.Add("条形码");
            dt.Columns.Add("产品明细编号");
            dt.Columns.Add("产品名称");
            dt.Columns.Add("规格");
            dt.Columns.Add("成本价");
            dt.Columns.Add("等级价格");
            dt.Columns.Add("单品优惠");
            dt.Columns.Add("加权平均优惠");
            dt.Columns.Add("成交价格");
            dt.Columns.Add("订货数量");
            dt.Columns.Add("赠品数量");
            dt.Columns.Add("小计");
            dt.Columns.Add("库存数量");
            dt.Columns.Add("重量");
            dt.Columns.Add("产品图片");
            dt.Columns.Add("是否异常");
            #endregion

            // Rows.Add fills columns by position: its 17 values must stay in the same order as the
            // 17 Columns.Add calls above, so adding or moving a column means changing both places.
            foreach (WFPUSER_T0408Model t0408 in t0408s)
            {
                dt.Rows.Add(t0408.TD0502, t0408.AC2037, t0408.TC0013, t0408.EC0155, t0408.EC0123, t0408.AM0025, t0408.TM0030, t0408.AM0100, t0408.TM0037
                , t0408.AM0024, t0408.EI0734, t0408.AI0033, t0408.SumPrice, t0408.AI0030, t0408.AD0001, t0408.AC0534,t0408.IsDataErr);
            }

            return dt;
        }

        /// <summary>
        /// 更新WFPUSER_T0408
        /// </summary>
        public void InsertT0408()
        {
            WFPUSER_T0408LocalhostDAL t0408DAL = new WFPUSER_T0408LocalhostDAL(modelt0404);
            t0408DAL.InsertT0408();
            // Err is read from the data-access object after the insert, so callers check Err to
            // learn what error text, if any, the insert left.
            this.Err = t0408DAL.err;
        }

        /// <summary>
        /// 查询T0408中的AC0018
        /// </summary>
        /// <param name="ac0018"></param>
        /// <returns></returns>
        public DataTable GetACT0408(string ac0018)
        {
            WFPUSER_T0408LocalhostDAL t0408DAL = new WFPUSER_T0408LocalhostDAL(modelt0404);
            return t0408DAL.GetAC0018(ac0018);
        }

        /// <summary>
        /// 查询明细单
        /// </summary>
        /// <param name="ac0018"></param>
        /// <returns></returns>
        public DataTable SelectOrdersDetailT0408(string ac0018)
        {
            WFPUSER_T0408LocalhostDAL t0408DAL = new WFPUSER_T0408LocalhostDAL(modelt0404);
            return t0408DAL.SelectOrdersDetailT0408(ac0018);
        }

    }
}
