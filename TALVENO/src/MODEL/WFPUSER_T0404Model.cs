using System;
using TALVENO.ModelAid;

namespace TALVENO.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0404 订单主表
    /// </summary>
    [Serializable]
    public class WFPUSER_T0404Model
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string AC0018 { get; set; } = "";
        /// <summary>
        /// 下单者(分销商编号)
        /// </summary>
        public string EC0139 { get; set; } = "";
        /// <summary>
        /// 分销商等级
        /// </summary>
        public string AD0502 { get; set; } = "";
        /// <summary>
        /// 客户等级编号
        /// </summary>
        public string TC0348 { get; set; } = "";
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string AC0016 { get; set; } = "";
        /// <summary>
        /// 下单员
        /// </summary>
        public string TC0114 { get; set; } = "";
        /// <summary>
        /// 操作员
        /// </summary>
        public string TC0011 { get; set; } = "";
        /// <summary>
        /// 业务员
        /// </summary>
        public string TC0359 { get; set; } = "";
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EC0151 { get; set; } = "";
        /// <summary>
        /// 收货人
        /// </summary>
        public string AC0020 { get; set; } = "";
        /// <summary>
        /// 收货人手机
        /// </summary>
        public string EC0514 { get; set; } = "";
        /// <summary>
        /// 电话
        /// </summary>
        public string EC0141 { get; set; } = "";
        /// <summary>
        /// 省
        /// </summary>
        public string ED1000 { get; set; } = "";
        /// <summary>
        /// 市
        /// </summary>
        public string ED1001 { get; set; } = "";
        /// <summary>
        /// 县区
        /// </summary>
        public string ED1002 { get; set; } = "";
        /// <summary>
        /// 地址
        /// </summary>
        public string EC0142 { get; set; } = "";
        /// <summary>
        /// 邮编
        /// </summary>
        public string EC0516 { get; set; } = "";
        /// <summary>
        /// 买家ID
        /// </summary>
        public string AC0543 { get; set; } = "";
        /// <summary>
        /// 快递公司
        /// </summary>
        public string AD0006 { get; set; } = "";
        /// <summary>
        /// 店铺代码
        /// </summary>
        public string AD0527 { get; set; } = "";
        /// <summary>
        /// 付款方式
        /// </summary>
        public string AD0510 { get; set; } = "";
        /// <summary>
        /// 财务状态
        /// </summary>
        public string AD0545 { get; set; } = "";
        /// <summary>
        /// 订单类型
        /// </summary>
        public string TD0421 { get; set; } = "";
        /// <summary>
        /// 付款状态
        /// </summary>
        public string TD0423 { get; set; } = "";
        /// <summary>
        /// 发货状态
        /// </summary>
        public string TD0424 { get; set; } = "";
        /// <summary>
        /// 订单来源
        /// </summary>
        public string TD0425 { get; set; } = "";
        public string TD0426 { get; set; } = "";
        /// <summary>
        /// 下单方式
        /// </summary>
        public string TC0031 { get; set; } = "";
        public string TC0158 { get; set; } = "";
        /// <summary>
        /// 发票抬头
        /// </summary>
        public string TC0262 { get; set; } = "";
        /// <summary>
        /// 发票类型
        /// </summary>
        public string ED1011 { get; set; } = "";
        /// <summary>
        /// 发票内容
        /// </summary>
        public string TC0035 { get; set; } = "";
        /// <summary>
        /// 发票名称
        /// </summary>
        public string EC0981 { get; set; } = "";
        /// <summary>
        /// 备注
        /// </summary>
        public string AC0550 { get; set; } = "";
        /// <summary>
        /// 分销商备注
        /// </summary>
        public string AC0551 { get; set; } = "";
        public string AC0565 { get; set; } = "";
        public string AC0572 { get; set; } = "";
        public string AC0573 { get; set; } = "";
        public string AC0574 { get; set; } = "";
        public string AC0575 { get; set; } = "";
        public string AC0576 { get; set; } = "";
        public string AC0579 { get; set; } = "";
        /// <summary>
        /// 便签
        /// </summary>
        public string AC0580 { get; set; } = "";
        public string AC2510 { get; set; } = "";
        /// <summary>
        /// 预付款余额
        /// </summary>
        public string AM0002 { get; set; } = "";
        /// <summary>
        /// 是否开发票
        /// </summary>
        public bool AB0003 { get; set; }
        /// <summary>
        /// 短信通知
        /// </summary>
        public bool AB0008 { get; set; }
        /// <summary>
        /// 是否已校验会员密码
        /// </summary>
        public bool IsCheckPwd { get; set; }
        /// <summary>
        /// 产品总价
        /// </summary>
        public decimal EM0945 { get; set; }
        /// <summary>
        /// 实收产品总价
        /// </summary>
        public decimal AM0030 { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public decimal AM0060 { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal TM0034 { get; set; }
        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal EM0934 { get; set; }
        /// <summary>
        /// 包装费
        /// </summary>
        public decimal AM0008 { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal TM0021 { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal EM0949 { get; set; }
        /// <summary>
        /// 短彩邮费
        /// </summary>
        public decimal TM0067 { get; set; }
        public decimal EM0974 { get; set; }
        public decimal AM0005 { get; set; }
        /// <summary>
        /// 产品总条数
        /// </summary>
        public int TI0110 { get; set; }
        public int AI0022 { get; set; }
        /// <summary>
        /// 订货日期
        /// </summary>
        public DateTime EQ0722 { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        public DateTime EQ0147 { get; set; }
        public DateTime EQ0914 { get; set; }
        public DateTime AQ0001 { get; set; }
        public DateTime AQ0002 { get; set; }
        public DateTime AQ0006 { get; set; }
        public DateTime AQ0007 { get; set; }
        public DateTime AQ0021 { get; set; }
        public DateTime AQ2045 { get; set; }
        public DateTime AQ2046 { get; set; }
        public DateTime AQ2047 { get; set; }
        public DateTime AQ2520 { get; set; }
        public DateTime AQ2523 { get; set; }
        public DateTime TQ0002 { get; set; }
        public DateTime TQ0010 { get; set; }
        public DateTime TQ0029 { get; set; }
        /// <summary>
        /// 运费口径
        /// </summary>
        public string AD0005 { get; set; } = "";
        private WFPUSER_T0408CollectionModelAid _t0408 = new WFPUSER_T0408CollectionModelAid();
        /// <summary>
        /// 订单明细
        /// </summary>
        public WFPUSER_T0408CollectionModelAid T0408
        {
            get { return _t0408; }
            set { _t0408 = value; }
        }

        /// <summary>
        /// 一单完成后清空本单的数据(明细、客户、金额、状态、发票),保留订单编号、下单者、
        /// 分销商等级、仓库、店铺、录入员和业务员,供下一单使用
        /// </summary>
        public void refresh()
        {
            T0408.Clear();
            TC0348 = ""; EC0151 = ""; AC0020 = ""; EC0514 = ""; EC0141 = ""; ED1000 = ""; ED1001 = ""; ED1002 = "";
            EC0142 = ""; EC0516 = ""; AC0543 = ""; AM0002 = ""; AC0565 = "";
            AD0006 = ""; AD0510 = ""; AD0545 = ""; TD0421 = ""; TD0423 = ""; TD0424 = ""; TD0425 = ""; TC0031 = "";
            AC0550 = ""; AC0551 = "";
            AB0003 = false; EC0981 = ""; TC0262 = ""; ED1011 = ""; TC0035 = "";
            EM0945 = 0; AM0030 = 0; AM0060 = 0; TM0034 = 0; EM0934 = 0; AM0008 = 0; TM0021 = 0; EM0949 = 0;
            TM0067 = 0; EM0974 = 0; AM0005 = 0; TI0110 = 0;
        }
    }
}
