using System;
using System.Data;

namespace WareHouse.FenroLio
{
    /// <summary>
    /// 科捷只提供商品、发货单（含已取消订单的取消）和出入库单三项同步；其余操作抛出 NotSupportedException。
    /// </summary>
    public partial class FenroLioWuliuBLL
    {
        public void SyncGetSalesOrderInfo()
        {
            throw new NotSupportedException();
        }

        public void SynGetStorInfo()
        {
            throw new NotSupportedException();
        }

        public void CancelOrder()
        {
            throw new NotSupportedException();
        }

        public void SynOrderBack(DataSet ds)
        {
            throw new NotSupportedException();
        }

        public void SynOutOrder(DataSet ds)
        {
            throw new NotSupportedException();
        }

        public void SyncCancelStock()
        {
            throw new NotSupportedException();
        }

        public void CancelOutInStore()
        {
            throw new NotSupportedException();
        }

        public void GetStoreInfo()
        {
            throw new NotSupportedException();
        }

        public void SynOrderUpdate()
        {
            throw new NotSupportedException();
        }

        public void OutStoreReturn()
        {
            throw new NotSupportedException();
        }

        public void InStoreReturn()
        {
            throw new NotSupportedException();
        }

        public void StoreInfo()
        {
            throw new NotSupportedException();
        }
    }
}
