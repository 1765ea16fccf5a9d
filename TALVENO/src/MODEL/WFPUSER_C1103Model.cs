using System;

namespace TALVENO.MODEL
{
		/// <summary>
		/// WFPUSER_C1103Model
		/// </summary>
    public class WFPUSER_C1103Model : PublicBaseModel
    {
        /// <summary>
        /// 工程类别
        /// </summary>
        private string _ec0151;
        /// <summary>
        /// 一级类别
        /// </summary>
        private string _ac0001;
        /// <summary>
        /// 二级类别
        /// </summary>
        private string _ac0002;
        /// <summary>
        /// 三级类别
        /// </summary>
        private string _ac0003;
        /// <summary>
        /// 四级类别
        /// </summary>
        private string _ac0004;
        /// <summary>
        /// 渠道类型
        /// </summary>
        private string _ec0514;
        /// <summary>
        /// 长度/m/0.001
        /// </summary>
        private decimal? _tm0029;
        /// <summary>
        /// 用金额计列
        /// </summary>
        private string _ec0505;
        /// <summary>
        /// 是否启用压缩
        /// </summary>
        private string _ec0516;
        /// <summary>
        /// 是否计算预留
        /// </summary>
        private string _ec0143;
        /// <summary>
        /// 基础定额编码
        /// </summary>
        private string _ac0006;
        /// <summary>
        /// 标准施工工艺
        /// </summary>
        private string _ac0007;
        /// <summary>
        /// 添加人工情况
        /// </summary>
        private string _ac0008;
        /// <summary>
        /// 施工现场情况
        /// </summary>
        private string _ac0009;
        /// <summary>
        /// 生产回填
        /// </summary>
        private decimal? _am0001;
        /// <summary>
        /// 计列
        /// </summary>
        private decimal? _am0002;
        /// <summary>
        /// 对应显示图形码
        /// </summary>
        private string _tc0186;
        /// <summary>
        /// 简易工程
        /// </summary>
        private string _ec0150;
        /// <summary>
        /// 是否在定额库显示
        /// </summary>
        private string _ec0521;
        /// <summary>
        /// 土方量算法
        /// </summary>
        private string _ac0544;
        /// <summary>
        /// 钢筋量算法
        /// </summary>
        private string _ac0545;
        /// <summary>
        /// 混凝土量算法
        /// </summary>
        private string _ac0546;
        /// <summary>
        /// 垫层量算法
        /// </summary>
        private string _ac547;
        /// <summary>
        /// 模板量算法
        /// </summary>
        private string _ac548;
        /// <summary>
        /// 脚手架量算法
        /// </summary>
        private string _ac549;
        /// <summary>
        /// 添加挖填方量参照系数
        /// </summary>
        private string _ad0528;
        /// <summary>
        /// 添加钢筋量参照系数
        /// </summary>
        private string _ad0529;
        /// <summary>
        /// 添加砼量参照参照系数
        /// </summary>
        private string _ed0996;
        /// <summary>
        /// 添加垫层量参照系数
        /// </summary>
        private string _ed0995;
        /// <summary>
        /// 添加模板量参照系数
        /// </summary>
        private string _ad0530;
        /// <summary>
        /// 添加脚手架量参照系数
        /// </summary>
        private string _ad0532;
        /// <summary>
        /// This field and AQ2044, EQ0001 below are DateTime? with no description. Unset means null.
        /// </summary>
        private DateTime? _eq0725;
        /// <summary>
        /// 限额调整并定额调整的选项
        /// </summary>
        private DateTime? _aq2043;
        /// <summary>
        /// 上一级子目地调整文件编码
        /// </summary>
        private string _ac0560;
        /// <summary>
        /// 工日人工调整文件编码
        /// </summary>
        private string _ac0561;
        /// <summary>
        /// 主材市场调整后调整文件编码
        /// </summary>
        private string _ac0562;
        /// <summary>
        /// 已设置金额调整文件，此开关则不起作用
        /// </summary>
        private string _ec0711;
        /// <summary>
        /// 强制调平方式
        /// </summary>
        private string _ed1000;
        private DateTime? _aq2044;
        /// <summary>
        /// 所执定额库有的才能调整文件编码
        /// </summary>
        private string _ac0570;
        /// <summary>
        /// 引用预算指标上限标志
        /// </summary>
        private DateTime? _aq2503;
        /// <summary>
        /// 被引用预算指标上限标志
        /// </summary>
        private DateTime? _aq2505;
        /// <summary>
        /// 是否自动添加相应子目
        /// </summary>
        private int? _ai2506;
        /// <summary>
        /// 是否强制添加
        /// </summary>
        private int? _ai2507;
        /// <summary>
        /// 含量对工程量增加值
        /// </summary>
        private decimal? _am2508;
        /// <summary>
        /// 含量对工程量的作用
        /// </summary>
        private string _ac2508;
        /// <summary>
        /// 添加增加项的格式
        /// </summary>
        private string _hd0105;
        /// <summary>
        /// AM0050 is a nullable decimal with no description, and it is null until set.
        /// </summary>
        private decimal? _am0050;
        /// <summary>
        /// 修改金额文件编码
        /// </summary>
        private DateTime? _aq2506;
        /// <summary>
        /// 造价参数调整文件编码
        /// </summary>
        private string _ad0552;
        /// <summary>
        /// 分项数量计算表达式-土方
        /// </summary>
        private string _tc0284;
        /// <summary>
        /// 分项数量计算表达式-垫层
        /// </summary>
        private string _ac0026;
        /// <summary>
        /// 分项数量计算表达式-金属、钢筋制作安装
        /// </summary>
        private string _tc0274;
        /// <summary>
        /// 分项数量计算表达式-混凝土
        /// </summary>
        private decimal? _cn0004;
        /// <summary>
        /// 分项数量计算表达式-垫层
        /// </summary>
        private string _tc0294;
        /// <summary>
        /// 分项数量计算表达式-混凝土构件模板
        /// </summary>
        private decimal? _qq;
        /// <summary>
        /// 分项数量计算表达-混凝土构件模板
        /// </summary>
        private string _tc0213;
        /// <summary>
        /// 分项数量计算表达式-土方
        /// </summary>
        private string _tc0027;
        /// <summary>
        /// 签约时定额子目只能被添加，不能被删除
        /// </summary>
        private bool? _ab0012;
        /// <summary>
        /// 阅读或审核意见中只允许修改含量
        /// </summary>
        private bool? _tb0028;
        /// <summary>
        /// 查看报表清单
        /// </summary>
        private string _tc0149;
        /// <summary>
        /// 查看报表直接费
        /// </summary>
        private string _tc0150;
        /// <summary>
        /// 查看报表建筑面积
        /// </summary>
        private string _tc0151;
        /// <summary>
        /// 查看报表清单、脚手架措施
        /// </summary>
        private string _tc0152;
        /// <summary>
        /// 查看报表不付税金格式
        /// </summary>
        private string _tc0153;
        /// <summary>
        /// 查看报表直接费取费表
        /// </summary>
        private string _tc0154;
        /// <summary>
        /// 查看报表官网报表格式
        /// </summary>
        private string _tc0155;
        /// <summary>
        /// 查看报表精工设计报表格式
        /// </summary>
        private string _tc0156;
        /// <summary>
        /// 查看报表软件证据验收报表格式
        /// </summary>
        private string _tc0157;
        private DateTime? _eq0001;
        /// <summary>
        /// 钢筋设计损耗系数
        /// </summary>
        private decimal? _am0003;
        /// <summary>
        /// 匹配检查种类
        /// </summary>
        private string _hc1019;
        /// <summary>
        /// 在预算书界面中根据立项材料批量清单
        /// </summary>
        private string _tc0019;
        /// <summary>
        /// 材料类别
        /// </summary>
        private string _tc0290;
        /// <summary>
        /// 代表材料不允许修改
        /// </summary>
        private bool? _tb0048;
        /// <summary>
        /// 措施动态设计计算子目
        /// </summary>
        private string _cc0029;
        /// <summary>
        /// 子目计算式
        /// </summary>
        private string _cc0030;
        /// <summary>
        /// 设计指标上限标注
        /// </summary>
        private decimal? _tn0024;

        /// <summary>
        /// rowver is a non-nullable DateTime, so a new instance holds DateTime.MinValue until it is
        /// assigned.
        /// </summary>
        private DateTime _rowver;

        /// <summary>
        /// The constructor sets nothing, so every nullable and string field starts as null.
        /// </summary>
        public WFPUSER_C1103Model()
        { }
        #region Model
        /// <summary>
        /// 工程类别
        /// </summary>
        public string EC0151
        {
            set { _ec0151 = value; }
            get { return _ec0151; }
        }
        /// <summary>
        /// 一级类别
        /// </summary>
        public string AC0001
        {
            set { _ac0001 = value; }
            get { return _ac0001; }
        }
        /// <summary>
        /// 二级类别
        /// </summary>
        public string AC0002
        {
            set { _ac0002 = value; }
            get { return _ac0002; }
        }
        /// <summary>
        /// 三级类别
        /// </summary>
        public string AC0003
        {
            set { _ac0003 = value; }
            get { return _ac0003; }
        }
        /// <summary>
        /// 四级类别
        /// </summary>
        public string AC0004
        {
            set
            {
                _ac0004 = value;
            }
            get { return _ac0004; }
        }
        /// <summary>
        /// 渠道类型
        /// </summary>
        public string EC0514
        {
            set { _ec0514 = value; }
            get { return _ec0514; }
        }
        /// <summary>
        /// 长度/m/0.001
        /// </summary>
        public decimal? TM0029
        {
            set { _tm0029 = value; }
            get { return _tm0029; }
        }
        /// <summary>
        /// 用金额计列
        /// </summary>
        public string EC0505
        {
            set { _ec0505 = value; }
            get { return _ec0505; }
        }
        /// <summary>
        /// 是否启用压缩
        /// </summary>
        public string EC0516
        {
            set { _ec0516 = value; }
            get { return _ec0516; }
        }
        /// <summary>
        /// 是否计算预留
        /// </summary>
        public string EC0143
        {
            set { _ec0143 = value; }
            get { return _ec0143; }
        }
        /// <summary>
        /// 基础定额编码
        /// </summary>
        public string AC0006
        {
            set { _ac0006 = value; }
            get { return _ac0006; }
        }
        /// <summary>
        /// 标准施工工艺
        /// </summary>
        public string AC0007
        {
            set { _ac0007 = value; }
            get { return _ac0007; }
        }
        /// <summary>
        /// 添加人工情况
        /// </summary>
        public string AC0008
        {
            set { _ac0008 = value; }
            get { return _ac0008; }
        }
        /// <summary>
        /// 施工现场情况
        /// </summary>
        public string AC0009
        {
            set { _ac0009 = value; }
            get { return _ac0009; }
        }
        /// <summary>
        /// 生产回填
        /// </summary>
        public decimal? AM0001
        {
            set { _am0001 = value; }
            get { return _am0001; }
        }
        /// <summary>
        /// 计列
        /// </summary>
        public decimal? AM0002
        {
            set { _am0002 = value; }
            get { return _am0002; }
        }
        /// <summary>
        /// 对应显示图形码
        /// </summary>
        public string TC0186
        {
            set { _tc0186 = value; }
            get { return _tc0186; }
        }
        /// <summary>
        /// 简易工程
        /// </summary>
        public string EC0150
        {
            set { _ec0150 = value; }
            get { return _ec0150; }
        }
        /// <summary>
        /// 是否在定额库显示
        /// </summary>
        public string EC0521
        {
            set { _ec0521 = value; }
            get { return _ec0521; }
        }
        /// <summary>
        /// 土方量算法
        /// </summary>
        public string AC0544
        {
            set { _ac0544 = value; }
            get { return _ac0544; }
        }
        /// <summary>
        /// 钢筋量算法
        /// </summary>
        public string AC0545
        {
            set { _ac0545 = value; }
            get { return _ac0545; }
        }
        /// <summary>
        /// 混凝土量算法
        /// </summary>
        public string AC0546
        {
            set { _ac0546 = value; }
            get { return _ac0546; }
        }
        /// <summary>
        /// 垫层量算法
        /// </summary>
        public string AC547
        {
            // AC547, AC548 and AC549 use three-digit names, unlike AC0544 to AC0546. Bindings must
            // use these exact names.
            set { _ac547 = value; }
            get { return _ac547; }
        }
        /// <summary>
        /// 模板量算法
        /// </summary>
        public string AC548
        {
            set { _ac548 = value; }
            get { return _ac548; }
        }
        /// <summary>
        /// 脚手架量算法
        /// </summary>
        public string AC549
        {
            set { _ac549 = value; }
            get { return _ac549; }
        }
        /// <summary>
        /// 添加挖填方量参照系数
        /// </summary>
        public string AD0528
        {
            set { _ad0528 = value; }
            get { return _ad0528; }
        }
        /// <summary>
        /// 添加钢筋量参照系数
        /// </summary>
        public string AD0529
        {
            set { _ad0529 = value; }
            get { return _ad0529; }
        }
        /// <summary>
        /// 添加砼量参照参照系数
        /// </summary>
        public string ED0996
        {
            set { _ed0996 = value; }
            get { return _ed0996; }
        }
        /// <summary>
        /// 添加垫层量参照系数
        /// </summary>
        public string ED0995
        {
            set { _ed0995 = value; }
            get { return _ed0995; }
        }
        /// <summary>
        /// 添加模板量参照系数
        /// </summary>
        public string AD0530
        {
            set { _ad0530 = value; }
            get { return _ad0530; }
        }
        /// <summary>
        /// 添加脚手架量参照系数
        /// </summary>
        public string AD0532
        {
            set { _ad0532 = value; }
            get { return _ad0532; }
        }
        public DateTime? EQ0725
        {
            set { _eq0725 = value; }
            get { return _eq0725; }
        }
        /// <summary>
        /// 限额调整并定额调整的选项
        /// </summary>
        public DateTime? AQ2043
        {
            set { _aq2043 = value; }
            get { return _aq2043; }
        }
        /// <summary>
        /// 上一级子目地调整文件编码
        /// </summary>
        public string AC0560
        {
            set { _ac0560 = value; }
            get { return _ac0560; }
        }
        /// <summary>
        /// 工日人工调整文件编码
        /// </summary>
        public string AC0561
        {
            set { _ac0561 = value; }
            get { return _ac0561; }
        }
        /// <summary>
        /// 主材市场调整后调整文件编码
        /// </summary>
        public string AC0562
        {
            set { _ac0562 = value; }
            get { return _ac0562; }
        }
        /// <summary>
        /// 已设置金额调整文件，此开关则不起作用
        /// </summary>
        public string EC0711
        {
            set { _ec0711 = value; }
            get { return _ec0711; }
        }
        /// <summary>
        /// 强制调平方式
        /// </summary>
        public string ED1000
        {
            set { _ed1000 = value; }
            get { return _ed1000; }
        }
        public DateTime? AQ2044
        {
            set { _aq2044 = value; }
            get { return _aq2044; }
        }
        /// <summary>
        /// 所执定额库有的才能调整文件编码
        /// </summary>
        public string AC0570
        {
            set { _ac0570 = value; }
            get { return _ac0570; }
        }
        /// <summary>
        /// 引用预算指标上限标志
        /// </summary>
        public DateTime? AQ2503
        {
            set { _aq2503 = value; }
            get { return _aq2503; }
        }
        /// <summary>
        /// 被引用预算指标上限标志
        /// </summary>
        public DateTime? AQ2505
        {
            set { _aq2505 = value; }
            get { return _aq2505; }
        }
        /// <summary>
        /// 是否自动添加相应子目
        /// </summary>
        public int? AI2506
        {
            set { _ai2506 = value; }
            get { return _ai2506; }
        }
        /// <summary>
        /// 是否强制添加
        /// </summary>
        public int? AI2507
        {
            set { _ai2507 = value; }
            get { return _ai2507; }
        }
        /// <summary>
        /// 含量对工程量增加值
        /// </summary>
        public decimal? AM2508
        {
            set { _am2508 = value; }
            get { return _am2508; }
        }
        /// <summary>
        /// 含量对工程量的作用
        /// </summary>
        public string AC2508
        {
            set { _ac2508 = value; }
            get { return _ac2508; }
        }
        /// <summary>
        /// 添加增加项的格式
        /// </summary>
        public string HD0105
        {
            set { _hd0105 = value; }
            get { return _hd0105; }
        }
        public decimal? AM0050
        {
            set { _am0050 = value; }
            get { return _am0050; }
        }
        /// <summary>
        /// 修改金额文件编码
        /// </summary>
        public DateTime? AQ2506
        {
            set { _aq2506 = value; }
            get { return _aq2506; }
        }
        /// <summary>
        /// 造价参数调整文件编码
        /// </summary>
        public string AD0552
        {
            set { _ad0552 = value; }
            get { return _ad0552; }
        }
        /// <summary>
        /// 分项数量计算表达式-土方
        /// </summary>
        public string TC0284
        {
            set { _tc0284 = value; }
            get { return _tc0284; }
        }
        /// <summary>
        /// 分项数量计算表达式-垫层
        /// </summary>
        public string AC0026
        {
            set { _ac0026 = value; }
            get { return _ac0026; }
        }
        /// <summary>
        /// 分项数量计算表达式-金属、钢筋制作安装
        /// </summary>
        public string TC0274
        {
            set { _tc0274 = value; }
            get { return _tc0274; }
        }
        /// <summary>
        /// 分项数量计算表达式-混凝土
        /// </summary>
        public decimal? CN0004
        {
            set
            {
                _cn0004 = value;
            }
            get { return _cn0004; }
        }
        /// <summary>
        /// 分项数量计算表达式-垫层
        /// </summary>
        public string TC0294
        {
            set { _tc0294 = value; }
            get { return _tc0294; }
        }
        /// <summary>
        /// 分项数量计算表达式-混凝土构件模板
        /// </summary>
        public decimal? QQ
        {
            set { _qq = value; }
            get { return _qq; }
        }
        /// <summary>
        /// 分项数量计算表达-混凝土构件模板
        /// </summary>
        public string TC0213
        {
            set { _tc0213 = value; }
            get { return _tc0213; }
        }
        /// <summary>
        /// 分项数量计算表达式-土方
        /// </summary>
        public string TC0027
        {
            set { _tc0027 = value; }
            get { return _tc0027; }
        }
        /// <summary>
        /// 签约时定额子目只能被添加，不能被删除
        /// </summary>
        public bool? AB0012
        {
            set { _ab0012 = value; }
            get { return _ab0012; }
        }
        /// <summary>
        /// 阅读或审核意见中只允许修改含量
        /// </summary>
        public bool? TB0028
        {
            set { _tb0028 = value; }
            get { return _tb0028; }
        }
        /// <summary>
        /// 查看报表清单
        /// </summary>
        public string TC0149
        {
            set { _tc0149 = value; }
            get { return _tc0149; }
        }
        /// <summary>
        /// 查看报表直接费
        /// </summary>
        public string TC0150
        {
            set { _tc0150 = value; }
            get { return _tc0150; }
        }
        /// <summary>
        /// 查看报表建筑面积
        /// </summary>
        public string TC0151
        {
            set { _tc0151 = value; }
            get { return _tc0151; }
        }
        /// <summary>
        /// 查看报表清单、脚手架措施
        /// </summary>
        public string TC0152
        {
            set { _tc0152 = value; }
            get { return _tc0152; }
        }
        /// <summary>
        /// 查看报表不付税金格式
        /// </summary>
        public string TC0153
        {
            set { _tc0153 = value; }
            get { return _tc0153; }
        }
        /// <summary>
        /// 查看报表直接费取费表
        /// </summary>
        public string TC0154
        {
            set { _tc0154 = value; }
            get { return _tc0154; }
        }
        /// <summary>
        /// 查看报表官网报表格式
        /// </summary>
        public string TC0155
        {
            set { _tc0155 = value; }
            get { return _tc0155; }
        }
        /// <summary>
        /// 查看报表精工设计报表格式
        /// </summary>
        public string TC0156
        {
            set { _tc0156 = value; }
            get { return _tc0156; }
        }
        /// <summary>
        /// 查看报表软件证据验收报表格式
        /// </summary>
        public string TC0157
        {
            set { _tc0157 = value; }
            get { return _tc0157; }
        }
        public DateTime? EQ0001
        {
            set { _eq0001 = value; }
            get { return _eq0001; }
        }
        /// <summary>
        /// 钢筋设计损耗系数
        /// </summary>
        public decimal? AM0003
        {
            set { _am0003 = value; }
            get { return _am0003; }
        }
        /// <summary>
        /// 匹配检查种类
        /// </summary>
        public string HC1019
        {
            set { _hc1019 = value; }
            get { return _hc1019; }
        }
        /// <summary>
        /// 在预算书界面中根据立项材料批量清单
        /// </summary>
        public string TC0019
        {
            set { _tc0019 = value; }
            get { return _tc0019; }
        }
        /// <summary>
        /// 材料类别
        /// </summary>
        public string TC0290
        {
            set { _tc0290 = value; }
            get { return _tc0290; }
        }
        /// <summary>
        /// 代表材料不允许修改
        /// </summary>
        public bool? TB0048
        {
            set { _tb0048 = value; }
            get { return _tb0048; }
        }
        /// <summary>
        /// 措施动态设计计算子目
        /// </summary>
        public string CC0029
        {
            set { _cc0029 = value; }
            get { return _cc0029; }
        }
        /// <summary>
        /// 子目计算式
        /// </summary>
        public string CC0030
        {
            set { _cc0030 = value; }
            get { return _cc0030; }
        }
        /// <summary>
        /// 设计指标上限标注
        /// </summary>
        public decimal? TN0024
        {
            set { _tn0024 = value; }
            get { return _tn0024; }
        }

        /// <summary>
        /// Unlike the other members here, this property is lower-case, matching the rowver property
        /// in WFPCODE_TD0006Model.
        /// </summary>
        public DateTime rowver
        {
            get { return _rowver; }
            set { _rowver = value; }
        }
        #endregion Model
    }
}
