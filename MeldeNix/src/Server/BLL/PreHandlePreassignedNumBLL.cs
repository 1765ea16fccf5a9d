/*
 * Passes message and data requests through to a data-access object. The constructor asks
 * FormTypeFactory for an implementation based on AppConfiger.Type and keeps it, and every method
 * hands its arguments to a DAL method and returns that method's DataSet and err unchanged. The
 * class adds no validation, logging or exception handling, so any exception from the data-access
 * object reaches the caller. The message methods take a request string, the data methods add a
 * DataSet, and the update methods add further string fields forwarded in the same order.
 */
using System;
using System.Data;

using MeldeNix;
using MeldeNix.Server.DAL;

namespace MeldeNix.Server.BLL
{
    public class PreHandlePreassignedNumBLL
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; if the factory returns null, every
        /// method below throws NullReferenceException.
        /// </summary>
        private IPreassignedNumServerDAL preDal = null;
        public PreHandlePreassignedNumBLL()
        {
            // AppConfiger.Type is read on each construction, so each instance holds the DAL chosen
            // by the configuration at that moment.
            preDal = MeldeNix.FormTypeFactory.GetServerBLL(MeldeNix.AppConfiger.Type);
        }

        #region 报文处理
        /// <summary>
        /// 处理报文##########################################################
        /// </summary>
        /// <param name="param">请求报文</param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_02(string param, out string err)
        {
            // Only the DAL assigns err; the BLL reads neither it nor the DataSet, so callers must
            // check err themselves before using the result.
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_02(param, out err);
            return resultSet;
        }
        /// <summary>
        /// 处理报文##########################################################
        /// </summary>
        /// <param name="param">请求报文</param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_10(string param, out string err)
        {
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_10(param, out err);
            return resultSet;
        }
        /// <summary>
        /// 处理报文##########################################################
        /// </summary>
        /// <param name="param">请求报文</param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_12(string param, out string err)
        {
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_12(param, out err);
            return resultSet;
        }
        /// <summary>
        /// 处理报文
        /// </summary>
        /// <param name="param">请求报文</param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_16(string param, out string err)
        {
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_20(param, out err);
            return resultSet;
        }
        /// <summary>
        /// 处理报文##########################################################
        /// </summary>
        /// <param name="param">请求报文</param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_14(string param, out string err)
        {
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_14(param, out err);
            return resultSet;
        }
        #endregion

        #region 数据处理

        /// <summary>
        /// 数据处理##########################################################
        /// </summary>
        /// <param name="param"></param>
        /// <param name="orderSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_04(string param, System.Data.DataSet orderSet, out string err)
        {
            // orderSet reaches the DAL as the same reference, so any changes the DAL makes to it
            // are visible to the caller.
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_04(param, orderSet, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################修改预分配项数
        /// </summary>
        /// <param name="param"></param>
        /// <param name="updateSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_06(string param, System.Data.DataSet updateSet, out string err)
        {
            // The request string and updateSet are forwarded together in that order; nothing here
            // checks that they refer to the same records.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_06(param, updateSet, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################配置中心新预约单单号 2017-05-18
        /// </summary>
        /// <param name="updateSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_30(System.Data.DataSet updateSet, string expressType, string logicsType, string PayMethod, string bz, string lup_express, out string err)
        {
            // The five string fields are positional, so swapping two of them at a call site
            // compiles but sends each value to the wrong DAL parameter.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_30(updateSet, expressType, logicsType, PayMethod, bz, lup_express, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################上传条码号
        /// </summary>
        /// <param name="updateSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_32(System.Data.DataSet updateSet, string expressType, string logicsType, string PayMethod, string express, string numberSum, out string err)
        {
            // Differs from UpdateWT_USR_T2014_30 only in taking express and numberSum in place of
            // bz and lup_express; all of them are passed on as strings with no parsing here.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_32(updateSet, expressType, logicsType, PayMethod, express,numberSum, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################修改近端单号
        /// </summary>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_34(string lup_express, string localNum, string OrderNum, out string err)
        {
            // Three-string overload; the other UpdateWT_USR_T2014_34 below takes lup_express with
            // a DataSet, and the compiler picks between them by the second argument's type.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_34(lup_express, localNum, OrderNum, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################修改预约单，修改近端单号
        /// </summary>
        /// <param name="updateSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_36(System.Data.DataSet updateSet, string expressType, string logicsType, string PayMethod, string express, string bz, string by001, string by002, out string err)
        {
            // Forwards eight values plus err; by001 and by002 are passed on as they are.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_36(updateSet, expressType, logicsType, PayMethod, express, bz, by001, by002, out err);
            return resultSet;
        }

        /// <summary>
        /// 数据处理##########################################################预约单
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet GetWT_USR_T2014_38(string param, System.Data.DataSet orderSet, out string err)
        {
            // Same argument shape as GetWT_USR_T2014_04, but it reaches a separate DAL method.
            System.Data.DataSet resultSet = preDal.GetWT_USR_T2014_38(param, orderSet,  out err);
            return resultSet;


        }


        /// <summary>
        /// 数据处理##########################################################修改预约单，修改近端单号
        /// </summary>
        /// <param name="updateSet"></param>
        /// <param name="err">错误(0:没有错误;1:请求报文错误;xml:客户端错误报文)</param>
        public System.Data.DataSet UpdateWT_USR_T2014_34(string lup_express, System.Data.DataSet updateSet, out string err)
        {
            // DataSet form of UpdateWT_USR_T2014_34: one lup_express value goes with all rows of
            // updateSet, where the three-string overload takes a single localNum and OrderNum.
            System.Data.DataSet resultSet = preDal.UpdateWT_USR_T2014_34(lup_express, updateSet, out err);
            return resultSet;
        }
        #endregion
    }
}
