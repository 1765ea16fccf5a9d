/*
 * Records a WMS operation log entry as a side effect of construction: each constructor with
 * parameters fills a ModelEx with warehouse, SKU, product, interface, message, operation type,
 * user and DBSwitch values and hands it to the inherited insertEx. The three overloads differ only
 * in whether ErrorMsg and OperTypeList are also set. The parameterless constructor builds no
 * ModelEx and calls nothing, so callers use the other overloads for their side effect rather than
 * to keep the object.
 */
using Database;
using PublicFunction;

namespace WareHouse
{
    #region ClsOperEx  操作日志表（WMS操作日志）
    public class ClsOperEx : ClsEx
    {
        public ClsOperEx()
        {

        }

        //sku operationType success fail 
        public ClsOperEx(string wareHouseName, string sku, string prodName, string InterFaceName, string backMsg,
            string operationType, string UserName, string DBSwitch)
        {
            // ErrorMsg and OperTypeList are not assigned in this overload, so insertEx receives
            // whatever ModelEx holds for them by default.
            ModelEx modelEx = new ModelEx();
            modelEx.WareHouseName = wareHouseName;
            modelEx.Sku = sku;
            modelEx.ProdName = prodName;
            modelEx.InterFaceName = InterFaceName;
            modelEx.BackMsg = backMsg;
            modelEx.OperationType = operationType;// operationType success fail
            // ShowError is copied from backMsg here, as in every overload.
            modelEx.ShowError = backMsg;
            modelEx.UserName = UserName;
            modelEx.DBSwitch = DBSwitch;
            // The call runs inside the constructor, so each new ClsOperEx built with arguments
            // makes exactly one insertEx call.
            insertEx(modelEx);
        }
        //sku operationType success fail，带错误信息
        public ClsOperEx(string wareHouseName, string sku, string prodName, string InterFaceName, string backMsg, string errorMsg,
            string operationType, string UserName, string DBSwitch)
        {
            ModelEx modelEx = new ModelEx();
            modelEx.WareHouseName = wareHouseName;
            modelEx.Sku = sku;
            modelEx.ProdName = prodName;
            modelEx.InterFaceName = InterFaceName;
            modelEx.BackMsg = backMsg;
            modelEx.ErrorMsg = errorMsg;
            modelEx.OperationType = operationType;// operationType success fail
            // ShowError still takes backMsg, not errorMsg; errorMsg only goes into ErrorMsg.
            modelEx.ShowError = backMsg;
            modelEx.UserName = UserName;
            modelEx.DBSwitch = DBSwitch;
            insertEx(modelEx);
        }
        //sku operationType success fail，带错误信息，带类型
        public ClsOperEx(string wareHouseName, string sku, string prodName, string InterFaceName, string backMsg, string errorMsg,
            string operationType, string operTypeList, string UserName, string DBSwitch)
        {
            ModelEx modelEx = new ModelEx();
            modelEx.WareHouseName = wareHouseName;
            modelEx.Sku = sku;
            modelEx.ProdName = prodName;
            modelEx.InterFaceName = InterFaceName;
            modelEx.BackMsg = backMsg;
            modelEx.ErrorMsg = errorMsg;
            modelEx.OperationType = operationType;// operationType success fail
            // OperTypeList is set only by this overload.
            modelEx.OperTypeList = operTypeList;
            modelEx.ShowError = backMsg;
            modelEx.UserName = UserName;
            modelEx.DBSwitch = DBSwitch;
            insertEx(modelEx);
        }

    }
    #endregion
}
