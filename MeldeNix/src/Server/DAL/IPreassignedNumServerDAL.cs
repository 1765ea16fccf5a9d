using System.Data;

namespace MeldeNix.Server.DAL
{
    //预分订单业务接口
    public interface IPreassignedNumServerDAL
    {
        //获取物流公司
        DataSet GetWT_USR_T2014_02(string param, out string err);
        //获取地址栏下拉框信息
        DataSet GetWT_USR_T2014_10(string param, out string err);
        //获取省份列表信息
        DataSet GetWT_USR_T2014_12(string param, out string err);
        //获取快递下拉框信息
        DataSet GetWT_USR_T2014_20(string param, out string err);
        //获取打印模板列表信息
        DataSet GetWT_USR_T2014_14(string param, out string err);
        //副单信息查询
        DataSet GetWT_USR_T2014_04(string param, DataSet orderSet, out string err);
        //副单信息保存
        DataSet UpdateWT_USR_T2014_06(string param, DataSet updateSet, out string err);
        //预分单处理中订单保存
        DataSet UpdateWT_USR_T2014_30(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod, string bz,
                                                      string lup_express, out string err);
        //导出Excel时取预分单对应的详细信息保存
        DataSet UpdateWT_USR_T2014_32(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod,
                                             string express, string numberSum, out string err);
        //预分单处理功能
        DataSet UpdateWT_USR_T2014_34(string lup_express, string localNum, string OrderNum, out string err);
        //补打/补充订单模式
        DataSet UpdateWT_USR_T2014_36(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod,
                                                      string express, string bz, string by001,
                                                      string by002, out string err);
        //根据编码获取名称
        DataSet GetWT_USR_T2014_38(string param, DataSet orderSet, out string err);
        //处理中进行订单处理
        DataSet UpdateWT_USR_T2014_34(string lup_express, DataSet updateSet, out string err);
    }
}
