using System;

namespace TALVENO.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0408 订单明细
    /// </summary>
    [Serializable]
    public class WFPUSER_T0408Model
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string AC0018 { get; set; }
        /// <summary>
        /// 产品明细编号
        /// </summary>
        public string TC0013 { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string AC0016 { get; set; }
        /// <summary>
        /// 产品编号
        /// </summary>
        public string AC0011 { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string EC0155 { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string EC0123 { get; set; }
        /// <summary>
        /// 条形码
        /// </summary>
        public string AC2037 { get; set; }
        /// <summary>
        /// 产品状态
        /// </summary>
        public string EC0128 { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string TD0502 { get; set; }
        /// <summary>
        /// 产品图片
        /// </summary>
        public string AC0534 { get; set; }
        /// <summary>
        /// 装箱数
        /// </summary>
        public string AI0034 { get; set; }
        /// <summary>
        /// 店铺代码
        /// </summary>
        public string TC0027 { get; set; }
        /// <summary>
        /// 订货数量
        /// </summary>
        public int EI0734 { get; set; }
        /// <summary>
        /// 发货数量
        /// </summary>
        public decimal AI0013 { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public string AI0030 { get; set; }
        public int AI0033 { get; set; }
        /// <summary>
        /// 是否套装
        /// </summary>
        public int AI0520 { get; set; }
        /// <summary>
        /// 是否包装
        /// </summary>
        public bool AB0002 { get; set; }
        public bool TB0017 { get; set; }
        /// <summary>
        /// 包装费
        /// </summary>
        public decimal AM0008 { get; set; }
        /// <summary>
        /// 毛重比例
        /// </summary>
        public decimal AM0009 { get; set; }
        /// <summary>
        /// 重量
        /// </summary>
        public decimal AD0001 { get; set; }
        /// <summary>
        /// 销售单价
        /// </summary>
        public decimal AM0024 { get; set; }
        /// <summary>
        /// 等级价格
        /// </summary>
        public decimal TM0030 { get; set; }
        /// <summary>
        /// 单品优惠
        /// </summary>
        public decimal AM0100 { get; set; }
        /// <summary>
        /// 平均优惠(整单优惠分摊到单品)
        /// </summary>
        public decimal TM0037 { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal AM0025 { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal AM0040 { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        public DateTime EQ0147 { get; set; }
        public string TC0068 { get; set; }
        public string TC0069 { get; set; }
        /// <summary>
        /// 自定义指标1
        /// </summary>
        public string TC0149 { get; set; }
        /// <summary>
        /// 自定义指标2
        /// </summary>
        public string TC0150 { get; set; }
        /// <summary>
        /// 自定义指标3
        /// </summary>
        public string TC0151 { get; set; }
        /// <summary>
        /// 自定义指标4
        /// </summary>
        public string TC0152 { get; set; }
        /// <summary>
        /// 自定义指标5
        /// </summary>
        public string TC0153 { get; set; }
        /// <summary>
        /// 自定义指标6
        /// </summary>
        public string TC0154 { get; set; }
        /// <summary>
        /// 自定义指标7
        /// </summary>
        public string TC0155 { get; set; }
        /// <summary>
        /// 自定义指标8
        /// </summary>
        public string TC0156 { get; set; }
        /// <summary>
        /// 自定义指标9
        /// </summary>
        public string TC0157 { get; set; }

    }
}
