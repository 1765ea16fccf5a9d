-- QualeNo (订单打印, QualeNo.dll): business tables and demo data in the business database demo000001.
-- Re-runnable: drops and creates only its own qn_* tables and views.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS demo000001 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE demo000001;

DROP VIEW IF EXISTS qn_yfp_order;
DROP TABLE IF EXISTS qn_order, qn_order_item, qn_box, qn_warehouse, qn_shop, qn_express, qn_template, qn_template_default,
  qn_param, qn_print_log, qn_car, qn_basket, qn_plan, qn_query_last, qn_sorting, qn_sorting_item, qn_user_group,
  qn_thermal_user, qn_dict;

-- Orders to print. Flags are tinyint(1) (read as check boxes / True-False by the client). 快递公司编号 is the courier
-- code of qn_express; 仓库 / 店铺 are codes of qn_warehouse / qn_shop.
CREATE TABLE qn_order (
  objid        int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号     varchar(40)   NOT NULL UNIQUE,
  处理状态     varchar(20)   NOT NULL DEFAULT '已确认',
  付款状态     varchar(20)   NOT NULL DEFAULT '已付款',
  是否货到付款 tinyint(1)    NOT NULL DEFAULT 0,
  是否挂起     tinyint(1)    NOT NULL DEFAULT 0,
  已打印       tinyint(1)    NOT NULL DEFAULT 0,
  打印日期     datetime      NULL,
  发货状态     varchar(20)   NOT NULL DEFAULT '未发货',
  快递公司编号 varchar(20)   NOT NULL DEFAULT '',
  快递单号     varchar(50)   NOT NULL DEFAULT '',
  仓库         varchar(20)   NOT NULL DEFAULT '',
  店铺         varchar(20)   NOT NULL DEFAULT '',
  订单渠道     varchar(20)   NOT NULL DEFAULT '',
  订单类型     varchar(20)   NOT NULL DEFAULT '',
  买家ID       varchar(50)   NOT NULL DEFAULT '',
  收货人       varchar(50)   NOT NULL DEFAULT '',
  电话         varchar(30)   NOT NULL DEFAULT '',
  手机         varchar(30)   NOT NULL DEFAULT '',
  省           varchar(30)   NOT NULL DEFAULT '',
  市           varchar(30)   NOT NULL DEFAULT '',
  区           varchar(30)   NOT NULL DEFAULT '',
  买家地址     varchar(200)  NOT NULL DEFAULT '',
  邮政编码     varchar(10)   NOT NULL DEFAULT '',
  买家留言     varchar(200)  NOT NULL DEFAULT '',
  客服备注     varchar(200)  NOT NULL DEFAULT '',
  内部便签     varchar(1000) NOT NULL DEFAULT '',
  下单时间     datetime      NOT NULL,
  付款时间     datetime      NULL,
  订单金额     decimal(12,2) NOT NULL DEFAULT 0,
  重量         decimal(10,3) NOT NULL DEFAULT 0,
  库位         varchar(20)   NOT NULL DEFAULT '',
  业务员姓名   varchar(50)   NOT NULL DEFAULT '',
  业务员账号   varchar(50)   NOT NULL DEFAULT '',
  配货员姓名   varchar(50)   NOT NULL DEFAULT '',
  预配货员账号 varchar(50)   NOT NULL DEFAULT '',
  外部处理状态 varchar(20)   NOT NULL DEFAULT '',
  外部打印时间 datetime      NULL,
  热敏打印状态 varchar(20)   NOT NULL DEFAULT '未热敏打印',
  原寄地代码   varchar(20)   NOT NULL DEFAULT '',
  目的地代码   varchar(20)   NOT NULL DEFAULT '',
  大头笔       varchar(100)  NOT NULL DEFAULT '',
  集包地       varchar(50)   NOT NULL DEFAULT '',
  框号分组     varchar(20)   NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Order lines (parentid = qn_order.objid); the amount columns are the ones the print merge sums.
CREATE TABLE qn_order_item (
  objid          int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  parentid       int           NOT NULL,
  订单编号       varchar(40)   NOT NULL,
  产品编号       varchar(40)   NOT NULL,
  条形码         varchar(40)   NOT NULL DEFAULT '',
  产品名称       varchar(100)  NOT NULL DEFAULT '',
  规格           varchar(50)   NOT NULL DEFAULT '',
  订货数量       decimal(12,2) NOT NULL DEFAULT 0,
  成交价         decimal(12,2) NOT NULL DEFAULT 0,
  产品总价       decimal(12,2) NOT NULL DEFAULT 0,
  优惠           decimal(12,2) NOT NULL DEFAULT 0,
  产品运费       decimal(12,2) NOT NULL DEFAULT 0,
  重量小计       decimal(12,3) NOT NULL DEFAULT 0,
  成交金额       decimal(12,2) NOT NULL DEFAULT 0,
  报价总金额     decimal(12,2) NOT NULL DEFAULT 0,
  打折金额       decimal(12,2) NOT NULL DEFAULT 0,
  折扣分摊金额   decimal(12,2) NOT NULL DEFAULT 0,
  审核备注       varchar(100)  NOT NULL DEFAULT '',
  产品备注       varchar(100)  NOT NULL DEFAULT '',
  库位产品备注   varchar(100)  NOT NULL DEFAULT '',
  库位名称       varchar(20)   NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Packing (箱单) lines of an order, in the column order the box list sheet expects: 系列品 货号 规格 数量 单位 箱数 装箱数
-- 装箱率 长 宽 高 立方数 (then 套装编号, not printed).
CREATE TABLE qn_box (
  订单编号 varchar(40)   NOT NULL,
  序号     int           NOT NULL,
  系列品   varchar(50)   NOT NULL,
  货号     varchar(40)   NOT NULL,
  规格     varchar(50)   NOT NULL,
  数量     decimal(12,0) NOT NULL,
  单位     varchar(10)   NOT NULL,
  装箱数   decimal(12,0) NOT NULL,
  长       decimal(8,1)  NOT NULL,
  宽       decimal(8,1)  NOT NULL,
  高       decimal(8,1)  NOT NULL,
  套装编号 varchar(20)   NOT NULL DEFAULT '',
  PRIMARY KEY (订单编号, 序号)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Warehouses with the sender (发件人) of their parcels; shops.
CREATE TABLE qn_warehouse (
  仓库编号   varchar(20)  NOT NULL PRIMARY KEY,
  仓库名称   varchar(50)  NOT NULL,
  发件人姓名 varchar(50)  NOT NULL,
  发件人电话 varchar(30)  NOT NULL DEFAULT '',
  发件人手机 varchar(30)  NOT NULL DEFAULT '',
  发件人邮编 varchar(10)  NOT NULL DEFAULT '',
  发件人省   varchar(30)  NOT NULL,
  发件人市   varchar(30)  NOT NULL,
  发件人区   varchar(30)  NOT NULL,
  发件人地址 varchar(200) NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
CREATE TABLE qn_shop (店铺编号 varchar(20) NOT NULL PRIMARY KEY, 店铺名称 varchar(50) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Couriers: code and name (those of MeldeNix's yfp_express), the express template (对应打印模板 = qn_template.模板编号), whether
-- numbers can be generated (生成单号), and the electronic-waybill account (大客户号 / 密码).
CREATE TABLE qn_express (
  objid        int          NOT NULL PRIMARY KEY,
  快递公司编号 varchar(20)  NOT NULL UNIQUE,
  快递公司名称 varchar(50)  NOT NULL,
  对应打印模板 varchar(20)  NOT NULL DEFAULT '',
  可生成单号   tinyint(1)   NOT NULL DEFAULT 0,
  大客户号     varchar(50)  NOT NULL DEFAULT '',
  密码         varchar(50)  NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Print templates (.repx files) and the one template of each system sheet type (发货单, 汇总单, ...).
-- 操作员 '' : a shared print template; otherwise the template of that user only.
CREATE TABLE qn_template (
  objid    int          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  模板编号 varchar(20)  NOT NULL UNIQUE,
  模板名称 varchar(50)  NOT NULL,
  模板类型 varchar(20)  NOT NULL,
  操作员   varchar(50)  NOT NULL DEFAULT '',
  模板文件 longblob     NULL,
  imgFile  longblob     NULL,
  上传时间 datetime     NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
CREATE TABLE qn_template_default (模板类型 varchar(20) NOT NULL PRIMARY KEY, 对应打印模板 varchar(20) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- System parameters (编码 / 值) the print screen reads.
CREATE TABLE qn_param (编码 varchar(20) NOT NULL PRIMARY KEY, 值 varchar(50) NOT NULL, 说明 varchar(100) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Print log: 标记打印, 取消打印, 修改单号, 生成单号, 导入单号, 快递公司打印, 热敏打印 ...
CREATE TABLE qn_print_log (
  objid    int          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40)  NOT NULL,
  操作类型 varchar(20)  NOT NULL,
  快递公司 varchar(50)  NOT NULL DEFAULT '',
  快递单号 varchar(50)  NOT NULL DEFAULT '',
  说明     varchar(200) NOT NULL DEFAULT '',
  操作员   varchar(50)  NOT NULL DEFAULT '',
  IP地址   varchar(300) NOT NULL DEFAULT '',
  操作时间 datetime     NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Delivery cars and their baskets (TI0168 = the car's objid).
CREATE TABLE qn_car (objid int NOT NULL AUTO_INCREMENT PRIMARY KEY, 配货车名称 varchar(50) NOT NULL, 配货车条码 varchar(50) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
CREATE TABLE qn_basket (objid int NOT NULL AUTO_INCREMENT PRIMARY KEY, TI0168 int NOT NULL, 配货篮名称 varchar(50) NOT NULL, 配货篮条码 varchar(50) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Query plans (查询方案) of a user: an order matches a plan when its field `key` equals `sql`.
CREATE TABLE qn_plan (
  编号     int          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  方案名称 varchar(50)  NOT NULL,
  排序     int          NOT NULL DEFAULT 0,
  类型     varchar(10)  NOT NULL DEFAULT '',
  操作员   varchar(50)  NOT NULL,
  `key`    varchar(20)  NOT NULL DEFAULT '',
  `sql`    varchar(200) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- The last query conditions of a user (codes as sent), shown again when the screen opens.
CREATE TABLE qn_query_last (
  操作员 varchar(50) NOT NULL PRIMARY KEY,
  日期类型 varchar(20), 开始时间 varchar(20), 结束时间 varchar(20), 显示条数 varchar(10), 店铺 varchar(200), 订单渠道 varchar(20),
  快递 varchar(20), 仓库 varchar(20), 处理状态 varchar(20), 付款状态 varchar(20), 发货状态 varchar(20), 订单类型 varchar(20),
  条件1 varchar(20), 操作1 varchar(20), 联接词 varchar(10), 条件2 varchar(20), 操作2 varchar(20), 是否挂起 varchar(10),
  已打印 varchar(10), 货到付款 varchar(10)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Sorting lists (分拣单): made when a secondary-sorting sheet is printed.
CREATE TABLE qn_sorting (
  分拣单号 varchar(30) NOT NULL PRIMARY KEY,
  仓库     varchar(20) NOT NULL DEFAULT '',
  订单数   int         NOT NULL,
  操作员   varchar(50) NOT NULL,
  分拣时间 datetime    NOT NULL,
  打印时间 datetime    NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
CREATE TABLE qn_sorting_item (
  分拣单号 varchar(30)   NOT NULL,
  框号分组 varchar(20)   NOT NULL,
  订单编号 varchar(40)   NOT NULL,
  产品编号 varchar(40)   NOT NULL,
  产品名称 varchar(100)  NOT NULL,
  规格     varchar(50)   NOT NULL,
  数量     decimal(12,2) NOT NULL,
  库位名称 varchar(20)   NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Users allowed to set the default printer of templates (用户组 打印账号); users shown the thermal print button.
CREATE TABLE qn_user_group (用户 varchar(50) NOT NULL, 用户组 varchar(50) NOT NULL, PRIMARY KEY (用户, 用户组)) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
CREATE TABLE qn_thermal_user (登录账号 varchar(50) NOT NULL PRIMARY KEY, 热敏打印 varchar(1) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- The lists of the query bar (类别 = the table of WT_USR_T0934_02 it fills): objname / objjc as the combos bind them.
CREATE TABLE qn_dict (类别 int NOT NULL, 排序 int NOT NULL, objid int NOT NULL, objname varchar(50) NOT NULL, objjc varchar(50) NULL, PRIMARY KEY (类别, 排序)) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

INSERT INTO qn_dict (类别, 排序, objid, objname, objjc) VALUES
(1, 1, 1, '下单时间', NULL), (1, 2, 2, '付款时间', NULL), (1, 3, 3, '打印时间', NULL),
(3, 1, 1, '全部', NULL), (3, 2, 2, '已确认', NULL), (3, 3, 3, '已财务审核', NULL), (3, 4, 4, '未确认', NULL),
(4, 1, 1, '全部', NULL), (4, 2, 2, '已付款', NULL), (4, 3, 3, '未付款', NULL), (4, 4, 4, '待退款部分退款', NULL), (4, 5, 5, '待退款全部退款', NULL),
(5, 1, 1, '未发货', NULL), (5, 2, 2, '已发货', NULL),
(6, 1, 1, '普通订单', '普通'), (6, 2, 2, '分销订单', '分销'),
(8, 1, 1, '淘宝', NULL), (8, 2, 2, '京东', NULL), (8, 3, 3, '线下', NULL),
(10, 1, 1, '订单编号', NULL), (10, 2, 2, '买家ID', NULL), (10, 3, 3, '收货人', NULL), (10, 4, 4, '收货人手机', NULL),
(10, 5, 5, '收货人电话', NULL), (10, 6, 6, '收货人地址', NULL), (10, 7, 7, '快递单号', NULL), (10, 8, 8, '产品编号', NULL),
(10, 9, 9, '条形码', NULL), (10, 10, 10, '客服备注', NULL), (10, 11, 11, '买家留言', NULL), (10, 12, 12, '内部便签', NULL),
(10, 13, 13, '城市', NULL), (10, 14, 14, '订单总金额', NULL), (10, 15, 15, '订单仅含条形码', NULL),
(11, 1, 1, '等于', NULL), (11, 2, 2, '不等于', NULL), (11, 3, 3, '包含', NULL), (11, 4, 4, '不包含', NULL),
(11, 5, 5, '开头是', NULL), (11, 6, 6, '结尾是', NULL), (11, 7, 7, '大于', NULL), (11, 8, 8, '小于', NULL),
(11, 9, 9, '为空', NULL), (11, 10, 10, '不为空', NULL),
(12, 1, 1, '并且', NULL), (12, 2, 2, '或者', NULL);

INSERT INTO qn_warehouse VALUES
('CK01', '深圳仓', '王发货', '0755-86000000', '13800000001', '518000', '广东省', '深圳市', '南山区', '科技园一路1号'),
('CK02', '上海仓', '周发货', '021-50000000', '13800000002', '200120', '上海', '上海市', '浦东新区', '张江路8号');
INSERT INTO qn_shop VALUES ('DP01', '演示店'), ('DP02', '旗舰店');

INSERT INTO qn_express VALUES
(1, 'SF001', '顺丰速运', 'KD_SF', 1, '7550000001', 'sf_checkword'),
(2, 'EMS001', 'EMS', 'KD_EMS', 0, 'ems_account', 'ems_secret'),
(3, 'ST001', '申通快递', 'KD_ST', 1, '', '');

-- Templates: the layouts are kept as the report designer saved them; the report stand-in does not lay them out.
INSERT INTO qn_template (模板编号, 模板名称, 模板类型, 操作员, 模板文件, imgFile, 上传时间) VALUES
('KD_SF', '顺丰快递单', '快递单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="顺丰快递单" DataMember="订单主表字段" />' AS BINARY), X'89504e470d0a1a0a0000000d49484452000000280000001408020000007024e8ec0000002549444154789c63f87f826140d0c0d83a6af1a8c5a3168f5a3c6af1a8c5a3168f5a3c200800451f8e2cc50ea4540000000049454e44ae426082', NOW()),
('KD_EMS', 'EMS快递单', '快递单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="EMS快递单" DataMember="订单主表字段" />' AS BINARY), NULL, NOW()),
('KD_ST', '申通快递单', '快递单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="申通快递单" DataMember="订单主表字段" />' AS BINARY), NULL, NOW()),
('FHD01', '发货单', '发货单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="发货单" DataMember="订单主表字段" />' AS BINARY), NULL, NOW()),
('HZD01', '汇总单', '汇总单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="汇总单" DataMember="汇总单" />' AS BINARY), NULL, NOW()),
('ECFJ01', '二次分拣单', '二次分拣单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="二次分拣单" DataMember="二次分拣单" />' AS BINARY), NULL, NOW()),
('DZHZ01', '地址汇总单', '地址汇总单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="地址汇总单" DataMember="表头信息" />' AS BINARY), NULL, NOW()),
('DZMX01', '地址汇总明细单', '地址汇总明细单', '', CAST('<?xml version="1.0" encoding="utf-8"?><XtraReportsLayout Version="11.1" Name="地址汇总明细单" DataMember="表头信息" />' AS BINARY), NULL, NOW());
INSERT INTO qn_template_default VALUES ('发货单', 'FHD01'), ('汇总单', 'HZD01'), ('二次分拣单', 'ECFJ01'), ('地址汇总单', 'DZHZ01'), ('地址汇总明细单', 'DZMX01');

INSERT INTO qn_param VALUES
('110501031', '0', '打印工作分配'),
('110505001', '0', '打印后自动标记打印'),
('110505002', '0', '允许订单多次打印'),
('110505024', '1', '打印排序(0 快递单号, 1 界面顺序)'),
('140816001', '1', '打印时合并相同产品'),
('110502015', '0', '是否启用财务审核'),
('110505004', '0', '二次分拣数量'),
('110501021', '1', '订单备注是否启用追加方式'),
('201305261', 'true', '仓库升级开启(地址汇总)');

INSERT INTO qn_order (订单编号, 处理状态, 付款状态, 是否货到付款, 是否挂起, 已打印, 打印日期, 发货状态, 快递公司编号, 快递单号, 仓库, 店铺, 订单渠道, 订单类型,
  买家ID, 收货人, 电话, 手机, 省, 市, 区, 买家地址, 邮政编码, 买家留言, 客服备注, 内部便签, 下单时间, 付款时间, 订单金额, 重量, 库位,
  业务员姓名, 业务员账号, 配货员姓名, 预配货员账号) VALUES
('DD20240001', '已确认', '已付款', 0, 0, 0, NULL, '未发货', 'SF001', 'SF1000000001', 'CK01', 'DP01', '淘宝', '普通', 'buyer_zhang', '张三', '', '13900000001', '北京', '北京市', '朝阳区', '朝阳路2号', '100000', '请尽快发货', '', '', NOW() - INTERVAL 3 HOUR, NOW() - INTERVAL 3 HOUR, 118.00, 1.200, 'A-01', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240002', '已确认', '已付款', 0, 0, 0, NULL, '未发货', 'SF001', '', 'CK01', 'DP01', '淘宝', '普通', 'buyer_li', '李四', '021-66666666', '13900000002', '上海', '上海市', '黄浦区', '南京路3号', '200000', '', '送礼用', '', NOW() - INTERVAL 2 HOUR, NOW() - INTERVAL 2 HOUR, 256.00, 2.000, 'A-02', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240003', '已确认', '未付款', 1, 0, 0, NULL, '未发货', 'EMS001', '', 'CK01', 'DP02', '京东', '普通', 'buyer_wang', '王五', '', '13900000003', '浙江省', '杭州市', '西湖区', '西湖路4号', '310000', '', '', '', NOW() - INTERVAL 5 HOUR, NULL, 88.00, 0.500, 'B-01', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240004', '未确认', '已付款', 0, 0, 0, NULL, '未发货', 'ST001', '', 'CK01', 'DP01', '淘宝', '普通', 'buyer_zhao', '赵六', '', '13900000004', '四川省', '成都市', '锦江区', '春熙路5号', '610000', '', '', '', NOW() - INTERVAL 6 HOUR, NOW() - INTERVAL 6 HOUR, 45.00, 2.000, 'B-02', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240005', '已确认', '已付款', 0, 1, 0, NULL, '未发货', 'SF001', '', 'CK01', 'DP01', '淘宝', '普通', 'buyer_qian', '钱七', '', '13900000005', '广东省', '广州市', '天河区', '天河路6号', '510000', '', '', '', NOW() - INTERVAL 7 HOUR, NOW() - INTERVAL 7 HOUR, 99.00, 0.800, 'A-03', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240006', '已确认', '已付款', 0, 0, 1, NOW() - INTERVAL 1 HOUR, '未发货', 'EMS001', 'EA100000006CN', 'CK01', 'DP02', '京东', '分销', 'buyer_sun', '孙八', '', '13900000006', '湖北省', '武汉市', '江汉区', '解放大道7号', '430000', '', '', '', NOW() - INTERVAL 8 HOUR, NOW() - INTERVAL 8 HOUR, 66.00, 0.300, 'B-03', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240007', '已确认', '已付款', 0, 0, 0, NULL, '未发货', 'SF001', '', 'CK01', 'DP01', '淘宝', '普通', 'buyer_zhang', '张三', '', '13900000001', '北京', '北京市', '朝阳区', '朝阳路2号', '100000', '和上一单一起发', '', '', NOW() - INTERVAL 1 HOUR, NOW() - INTERVAL 1 HOUR, 36.00, 0.400, 'A-01', '李业务', 'ywy01', '赵配货', 'phy01'),
('DD20240008', '已确认', '已付款', 0, 0, 1, NOW() - INTERVAL 20 HOUR, '已发货', 'ST001', '368000000009', 'CK02', 'DP01', '线下', '普通', 'buyer_zhou', '周九', '', '13900000008', '江苏省', '南京市', '玄武区', '中山路9号', '210000', '', '', '', NOW() - INTERVAL 30 HOUR, NOW() - INTERVAL 30 HOUR, 150.00, 3.000, 'C-01', '李业务', 'ywy01', '赵配货', 'phy01');

INSERT INTO qn_order_item (parentid, 订单编号, 产品编号, 条形码, 产品名称, 规格, 订货数量, 成交价, 产品总价, 优惠, 产品运费, 重量小计, 成交金额, 报价总金额, 打折金额, 折扣分摊金额, 审核备注, 产品备注, 库位产品备注, 库位名称)
SELECT o.objid, o.订单编号, i.产品编号, i.条形码, i.产品名称, i.规格, i.数量, i.单价, i.数量 * i.单价, 0, 0, i.重量, i.数量 * i.单价, i.数量 * i.单价, 0, 0, '', i.备注, '', o.库位
  FROM qn_order o JOIN (
    SELECT 'DD20240001' AS 订单编号, 'P001' AS 产品编号, '6900000000011' AS 条形码, '保温杯' AS 产品名称, '500ml 蓝' AS 规格, 2 AS 数量, 39.00 AS 单价, 0.800 AS 重量, '' AS 备注
    UNION ALL SELECT 'DD20240001', 'P002', '6900000000028', '茶叶', '250g', 1, 40.00, 0.400, '礼盒装'
    UNION ALL SELECT 'DD20240002', 'P002', '6900000000028', '茶叶', '250g', 4, 64.00, 2.000, ''
    UNION ALL SELECT 'DD20240003', 'P003', '6900000000035', '丝巾', '红色', 1, 88.00, 0.500, ''
    UNION ALL SELECT 'DD20240004', 'P004', '6900000000042', '火锅底料', '500g', 3, 15.00, 2.000, ''
    UNION ALL SELECT 'DD20240005', 'P001', '6900000000011', '保温杯', '500ml 蓝', 1, 39.00, 0.400, ''
    UNION ALL SELECT 'DD20240005', 'P005', '6900000000059', '水杯刷', '长柄', 2, 30.00, 0.400, ''
    UNION ALL SELECT 'DD20240006', 'P003', '6900000000035', '丝巾', '红色', 1, 66.00, 0.300, ''
    UNION ALL SELECT 'DD20240007', 'P001', '6900000000011', '保温杯', '500ml 蓝', 1, 36.00, 0.400, ''
    UNION ALL SELECT 'DD20240008', 'P004', '6900000000042', '火锅底料', '500g', 10, 15.00, 3.000, ''
  ) i ON i.订单编号 = o.订单编号;

INSERT INTO qn_box VALUES
('DD20240001', 1, '杯具', 'P001', '500ml 蓝', 2, '个', 12, 30, 20, 25, ''),
('DD20240001', 2, '杯具', 'P001', '500ml 蓝', 10, '个', 12, 30, 20, 25, ''),
('DD20240001', 3, '茶', 'P002', '250g', 1, '盒', 20, 40, 30, 20, ''),
('DD20240002', 1, '茶', 'P002', '250g', 4, '盒', 20, 40, 30, 20, '');

INSERT INTO qn_car (配货车名称, 配货车条码) VALUES ('1号车', 'CAR001');
INSERT INTO qn_basket (TI0168, 配货篮名称, 配货篮条码) SELECT objid, '1号篮', 'LAN001' FROM qn_car WHERE 配货车条码 = 'CAR001';
INSERT INTO qn_plan (方案名称, 排序, 类型, 操作员, `key`, `sql`) VALUES ('顺丰订单', 1, '', 'demo', '快递公司名称', '顺丰速运');
INSERT INTO qn_user_group VALUES ('demo', '打印账号');
INSERT INTO qn_thermal_user VALUES ('demo', '1');

-- MeldeNix's pre-assignment (TelraVo's PreassignedNumForm, print flavour) reads orders in yfp_order's shape: these are qn_order's
-- orders in that shape (yfp_order's columns, in its order, with 外部平台编号 / 平台, which the ZTO and JD plug-ins add, at the end).
CREATE VIEW qn_yfp_order AS
SELECT o.订单编号, '打印' AS 来源, 0 AS 选中, s.店铺名称 AS 店名, o.订单渠道 AS 平台名称, '0' AS 淘系, '' AS 子订单编号, '' AS 流水号,
       e.快递公司名称 AS 物流公司, o.快递单号, '3' AS 处理状态, '1' AS 交易状态,
       w.发件人姓名, w.发件人手机, w.发件人电话, w.发件人邮编, w.发件人地址, w.发件人省 AS 寄件人省, w.发件人市 AS 寄件人市, w.发件人区 AS 寄件人县,
       o.收货人, o.手机, o.电话, o.邮政编码, o.买家地址, o.省, o.市, o.区 AS 县,
       (SELECT GROUP_CONCAT(i.产品名称 SEPARATOR ',') FROM qn_order_item i WHERE i.parentid = o.objid) AS 商品名称,
       CAST(o.重量 AS CHAR) AS 重量, CAST(o.订单金额 AS CHAR) AS 成交价格, '0' AS 运费, CAST(o.订单金额 AS CHAR) AS 订单总金额,
       CASE WHEN o.是否货到付款 = 1 THEN CAST(o.订单金额 AS CHAR) ELSE '0' END AS 代收货款, o.客服备注 AS 其他备注,
       o.原寄地代码, o.目的地代码, '' AS 目的城市区号, '' AS 走货方式, '' AS 分拣编码, o.大头笔, '' AS 外部平台编号, o.订单渠道 AS 平台
  FROM qn_order o
  LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
  LEFT JOIN qn_warehouse w ON w.仓库编号 = o.仓库
  LEFT JOIN qn_shop s ON s.店铺编号 = o.店铺;
