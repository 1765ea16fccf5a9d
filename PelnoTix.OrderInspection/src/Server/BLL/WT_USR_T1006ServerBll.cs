using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// 验货工作表的数据访问:按名称/值对收集参数,有上传数据集时一并上传
    /// </summary>
    public class WT_USR_T1006ServerDAL : DataConnectionServerDAL
    {
        public DataSet Select(string objname, DataSet upload, params string[] nameValues)
        {
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                parm[nameValues[i]] = nameValues[i + 1] ?? "";
            }
            updata = upload;
            return WTSelectDataSet(objname);
        }
    }

    /// <summary>
    /// 验货各业务层的公共部分:每次调用新建数据层,Err为本次调用的错误信息
    /// </summary>
    public class WT_USR_T1006ServerBll
    {
        private string err = "";
        public string Err
        {
            get { return err; }
            set { err = value; }
        }

        protected DataSet Select(string objname, DataSet upload, params string[] nameValues)
        {
            WT_USR_T1006ServerDAL dal = new WT_USR_T1006ServerDAL();
            DataSet ds = dal.Select(objname, upload, nameValues);
            err = dal.err ?? "";
            return ds;
        }
    }

    /// <summary>
    /// 按快递单号、订单编号或分拣单号取验货数据
    /// </summary>
    public class WT_USR_T1006_02ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_02(string objname, string expressWaybill, string currentUser, string inspectionWay)
        {
            return Select(objname, null, "快递单号", expressWaybill, "WFPUSER", currentUser, "验货方式", inspectionWay);
        }
    }

    /// <summary>
    /// 提交验货(WT_USR_T1006_16;重新上传时为WT_USR_T1006_04)
    /// </summary>
    public class WT_USR_T1006_04ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_16(string objName, string order, string currentUser, string pickingMember, string address)
        {
            return Select(objName, null, "订单编号", order, "WFPUSER", currentUser, "配货员", pickingMember, "WFPIP", address);
        }
    }

    /// <summary>
    /// 重置验货
    /// </summary>
    public class WT_USR_T1006_06ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_06(string objname, string orderCode, string currentUser)
        {
            return Select(objname, null, "订单编号", orderCode, "WFPUSER", currentUser);
        }
    }

    /// <summary>
    /// 验货参数(开关与条码截取参数)
    /// </summary>
    public class WT_USR_T1006_08ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_A0676_08(string objname)
        {
            return Select(objname, null);
        }
    }

    /// <summary>
    /// 提交箱单
    /// </summary>
    public class WT_USR_T1006_10ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_10(string objname, DataSet dsBox)
        {
            return Select(objname, dsBox);
        }
    }

    /// <summary>
    /// 挂单:上传各产品的已验数量
    /// </summary>
    public class WT_USR_T1006_12ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_12(string objname, DataSet ds, string currentUser)
        {
            return Select(objname, ds, "WFPUSER", currentUser);
        }
    }

    /// <summary>
    /// 今日验货排名
    /// </summary>
    public class WT_USR_T1006_14ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_14(string currentUser, string objname)
        {
            return Select(objname, null, "WFPUSER", currentUser);
        }
    }

    /// <summary>
    /// 分拣验货提交:分拣单号和已验完的框号
    /// </summary>
    public class WT_USR_T1006_18ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet SelectWT_USR_T1006_18(string objname, string sortingNumber, string boxNumbers, string currentUser, string pickingMember, string address)
        {
            return Select(objname, null, "分拣单号", sortingNumber, "框号", boxNumbers, "WFPUSER", currentUser, "配货员", pickingMember, "WFPIP", address);
        }
    }

    /// <summary>
    /// 团购验货:按快递单号范围查订单
    /// </summary>
    public class WT_USR_T1006_22ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet GetWT_USR_T1006_22(string currentUser, string beginOrderNumber, string endOrderNumber, int isCheck, string worktable)
        {
            return Select(worktable, null, "WFPUSER", currentUser, "开始快递单号", beginOrderNumber, "结束快递单号", endOrderNumber, "打印时间相同", isCheck.ToString());
        }
    }

    /// <summary>
    /// 团购验货:订单明细
    /// </summary>
    public class WT_USR_T1006_24ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet GetWT_USR_T1006_24(string orderNumber, string worktable)
        {
            return Select(worktable, null, "订单编号", orderNumber);
        }
    }

    /// <summary>
    /// 团购验货:配货员条码校验
    /// </summary>
    public class WT_USR_T1006_26ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet GetWT_USR_T1006_26(string distributionMember, string currentUser, string worktable)
        {
            return Select(worktable, null, "配货员", distributionMember, "WFPUSER", currentUser);
        }
    }

    /// <summary>
    /// 团购验货:选中订单的异常状态
    /// </summary>
    public class WT_USR_T1006_28ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet GetWT_USR_T1006_28(DataSet orders, string currentUser, string worktable)
        {
            return Select(worktable, orders, "WFPUSER", currentUser);
        }
    }

    /// <summary>
    /// 团购验货:执行验货(可同时批量称重)
    /// </summary>
    public class WT_USR_T1006_30ServerBll : WT_USR_T1006ServerBll
    {
        public DataSet GetWT_USR_T1006_30(string distributionMember, DataSet orders, int isCheckCZ, string weight, string worktable)
        {
            return Select(worktable, orders, "配货员", distributionMember, "是否称重", isCheckCZ.ToString(), "称重重量", weight);
        }
    }
}
