using System;

namespace WareHouse
{
    #region ClsEx  错误日志表（WMS错误日志）
    /// <summary>
    /// 日志异常的基类：insertEx 把一条记录写进错误/操作日志（WT_USR_A2093_12）。子类在构造时写日志，
    /// 所以既可以只 new 出来记一笔，也可以 throw。
    /// </summary>
    public class ClsEx : Exception
    {
        public ClsEx()
        {
        }

        public ClsEx(string message)
            : base(message)
        {
        }

        public ClsEx(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// 写一条日志；写日志本身出错时不再抛出（记录日志不能打断同步）。
        /// </summary>
        public void insertEx(ModelEx modelEx)
        {
            string err;
            try
            {
                new WuLiuDs().InsertErrorLog(modelEx.WareHouseName, modelEx.Sku, modelEx.ProdName, modelEx.InterFaceName, modelEx.BackMsg,
                    modelEx.ErrorMsg, modelEx.OperationType, modelEx.OperTypeList, modelEx.ShowError, modelEx.UserName, modelEx.DBSwitch, out err);
            }
            catch
            {
            }
        }
    }
    #endregion

    #region ClsErrorEx  错误日志
    /// <summary>
    /// 错误日志：每个构造函数立即写一条错误记录（仓储类型取当前的 PublicCls.storeType，操作类型取 PublicCls.operType，
    /// 除非调用方给出）。
    /// </summary>
    public class ClsErrorEx : ClsEx
    {
        //错误信息
        public ClsErrorEx(string errorMsg, string UserName, string DBSwitch)
            : base(errorMsg)
        {
            insertEx(NewModel(PublicCls.storeType, PublicCls.operType, "", "", "", errorMsg, UserName, DBSwitch));
        }

        //异常
        public ClsErrorEx(Exception ex, string UserName, string DBSwitch)
            : base(ex == null ? "" : ex.Message, ex)
        {
            insertEx(NewModel(PublicCls.storeType, PublicCls.operType, "", "", "", ex == null ? "" : ex.ToString(), UserName, DBSwitch));
        }

        //单号 返回信息
        public ClsErrorEx(string id, string backMsg, string UserName, string DBSwitch)
            : base(backMsg)
        {
            insertEx(NewModel(PublicCls.storeType, PublicCls.operType, id, "", backMsg, backMsg, UserName, DBSwitch));
        }

        //商品编码 商品名称 返回信息
        public ClsErrorEx(string sku, string prodName, string backMsg, string UserName, string DBSwitch)
            : base(backMsg)
        {
            insertEx(NewModel(PublicCls.storeType, PublicCls.operType, sku, prodName, backMsg, backMsg, UserName, DBSwitch));
        }

        //仓储类型 操作类型 单号 错误信息
        public ClsErrorEx(string wareHouseName, string operationType, string sku, string errorMsg, string UserName, string DBSwitch)
            : base(errorMsg)
        {
            insertEx(NewModel(wareHouseName, operationType, sku, "", "", errorMsg, UserName, DBSwitch));
        }

        private static ModelEx NewModel(string wareHouseName, string operationType, string sku, string prodName, string backMsg, string errorMsg,
            string UserName, string DBSwitch)
        {
            ModelEx modelEx = new ModelEx();
            modelEx.WareHouseName = wareHouseName;
            modelEx.OperationType = operationType;
            modelEx.Sku = sku;
            modelEx.ProdName = prodName;
            modelEx.BackMsg = backMsg;
            modelEx.ErrorMsg = errorMsg;
            modelEx.ShowError = string.IsNullOrEmpty(backMsg) ? errorMsg : backMsg;
            modelEx.UserName = UserName;
            modelEx.DBSwitch = DBSwitch;
            return modelEx;
        }
    }
    #endregion
}
