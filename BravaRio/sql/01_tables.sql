-- BravaRio (finance forms, BravaRio.dll): business tables and demo data in the business database demo000001.
-- Re-runnable: drops and creates only its own fin_* tables.
CREATE DATABASE IF NOT EXISTS demo000001;
USE demo000001;

DROP TABLE IF EXISTS fin_dict, fin_sel, fin_order, fin_order_line, fin_refund, fin_refund_line, fin_receivable,
  fin_receipt, fin_verification, fin_bill, fin_bill_link;

-- Lists of the filter combos: objname is the value sent to the server ('' = 全部), objjc the text shown.
CREATE TABLE fin_dict (
  类别    varchar(20)  NOT NULL,
  排序    int          NOT NULL,
  objname varchar(50)  NOT NULL,
  objjc   varchar(50)  NOT NULL,
  PRIMARY KEY (类别, 排序)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- One row: the grids' tick column 选择 (tinyint(1), read as a check box) is cross-joined from here.
CREATE TABLE fin_sel (选择 tinyint(1) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
INSERT INTO fin_sel VALUES (0);

-- Orders to post (记账): 订单类型 平台订单 / 分销商; 支付方式 在线支付 / 货到付款.
CREATE TABLE fin_order (
  单据编号     varchar(30)   NOT NULL PRIMARY KEY,
  订单编号     varchar(30)   NOT NULL,
  外部订单编号 varchar(50)   NOT NULL DEFAULT '',
  来源         varchar(20)   NOT NULL DEFAULT '订单',
  订单类型     varchar(20)   NOT NULL,
  支付方式     varchar(20)   NOT NULL DEFAULT '在线支付',
  店铺         varchar(50)   NOT NULL DEFAULT '',
  店铺编码     varchar(20)   NOT NULL DEFAULT '',
  快递公司     varchar(50)   NOT NULL DEFAULT '',
  快递公司编码 varchar(20)   NOT NULL DEFAULT '',
  快递单号     varchar(50)   NOT NULL DEFAULT '',
  仓库         varchar(50)   NOT NULL DEFAULT '',
  仓库编号     varchar(20)   NOT NULL DEFAULT '',
  分销商       varchar(50)   NOT NULL DEFAULT '',
  买家ID       varchar(50)   NOT NULL DEFAULT '',
  订单金额     decimal(18,2) NOT NULL,
  下单日期     datetime      NOT NULL,
  发货日期     datetime      NOT NULL,
  记账状态     varchar(10)   NOT NULL DEFAULT '未记账',
  记账日期     datetime      NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE fin_order_line (
  Objid    int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  单据编号 varchar(30)   NOT NULL,
  商品编号 varchar(30)   NOT NULL,
  商品名称 varchar(100)  NOT NULL,
  数量     int           NOT NULL,
  单价     decimal(18,2) NOT NULL,
  金额     decimal(18,2) NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Refunds to post: a posted refund is a negative receivable of its order's customer.
CREATE TABLE fin_refund (
  单据编号     varchar(30)   NOT NULL PRIMARY KEY,
  问题编号     varchar(30)   NOT NULL,
  订单编号     varchar(30)   NOT NULL,
  外部单号     varchar(50)   NOT NULL DEFAULT '',
  来源         varchar(20)   NOT NULL DEFAULT '退款单',
  退款金额     decimal(18,2) NOT NULL,
  退回快递单号 varchar(50)   NOT NULL DEFAULT '',
  退款日期     datetime      NOT NULL,
  记账状态     varchar(10)   NOT NULL DEFAULT '未记账',
  记账日期     datetime      NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE fin_refund_line (
  Objid    int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  单据编号 varchar(30)   NOT NULL,
  商品编号 varchar(30)   NOT NULL,
  商品名称 varchar(100)  NOT NULL,
  数量     int           NOT NULL,
  退款金额 decimal(18,2) NOT NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Receivables (应收单), made by posting: 客户类型 零售买家 / 分销商 / 货到付款.
-- 核销状态 follows the receipts written off against it, 对账状态 the statements reconciled with it.
CREATE TABLE fin_receivable (
  应收单编号   varchar(30)   NOT NULL PRIMARY KEY,
  单据类型     varchar(10)   NOT NULL,
  来源单据编号 varchar(30)   NOT NULL,
  订单编号     varchar(30)   NOT NULL,
  外部订单编号 varchar(50)   NOT NULL DEFAULT '',
  客户类型     varchar(10)   NOT NULL,
  店铺         varchar(50)   NOT NULL DEFAULT '',
  买家ID       varchar(50)   NOT NULL DEFAULT '',
  分销商       varchar(50)   NOT NULL DEFAULT '',
  快递公司     varchar(50)   NOT NULL DEFAULT '',
  快递单号     varchar(50)   NOT NULL DEFAULT '',
  应收金额     decimal(18,2) NOT NULL,
  已核销金额   decimal(18,2) NOT NULL DEFAULT 0,
  核销状态     varchar(10)   NOT NULL DEFAULT '未核销',
  对账状态     varchar(10)   NOT NULL DEFAULT '未对账',
  记账日期     datetime      NOT NULL,
  发货日期     datetime      NULL
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Receipts (收款单): 收款类型 = 客户类型; 收款来源 手工录入 / 导入.
CREATE TABLE fin_receipt (
  Objid      int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  收款单编号 varchar(30)   NOT NULL DEFAULT '',
  收款日期   datetime      NOT NULL,
  收款类型   varchar(10)   NOT NULL,
  收款来源   varchar(10)   NOT NULL DEFAULT '手工录入',
  店铺       varchar(50)   NOT NULL DEFAULT '',
  快递公司   varchar(50)   NOT NULL DEFAULT '',
  快递单号   varchar(50)   NOT NULL DEFAULT '',
  买家ID     varchar(50)   NOT NULL DEFAULT '',
  分销商     varchar(50)   NOT NULL DEFAULT '',
  结算方式   varchar(20)   NOT NULL DEFAULT '',
  银行账户   varchar(50)   NOT NULL DEFAULT '',
  库房       varchar(50)   NOT NULL DEFAULT '',
  收款金额   decimal(18,2) NOT NULL,
  已核销金额 decimal(18,2) NOT NULL DEFAULT 0,
  核销状态   varchar(10)   NOT NULL DEFAULT '未核销',
  订单编号   varchar(30)   NOT NULL DEFAULT '',
  付款凭证号 varchar(50)   NOT NULL DEFAULT '',
  备注       varchar(200)  NOT NULL DEFAULT '',
  录入人     varchar(50)   NOT NULL DEFAULT '',
  录入时间   datetime      NOT NULL,
  KEY (收款单编号)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Write-offs (核销单): one receipt against one receivable.
CREATE TABLE fin_verification (
  Objid    int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  核销单号 varchar(30)   NOT NULL DEFAULT '',
  收款单号 varchar(30)   NOT NULL,
  应收单号 varchar(30)   NOT NULL,
  核销金额 decimal(18,2) NOT NULL,
  核销日期 datetime      NOT NULL,
  核销人   varchar(50)   NOT NULL DEFAULT '',
  核销方式 varchar(10)   NOT NULL DEFAULT '手工'
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Imported statements (对账单: 支付宝, 支付宝退款单, 财付通, 其他); 财务对账号 = the platform order number.
CREATE TABLE fin_bill (
  Objid        int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  财务对账号   varchar(50)   NOT NULL DEFAULT '',
  单据类型     varchar(20)   NOT NULL,
  窗口类型     varchar(20)   NOT NULL DEFAULT '平台订单',
  业务流水号   varchar(50)   NOT NULL DEFAULT '',
  商家订单号   varchar(50)   NOT NULL DEFAULT '',
  财务流水号   varchar(50)   NOT NULL DEFAULT '',
  业务类型     varchar(20)   NOT NULL DEFAULT '',
  交易渠道     varchar(20)   NOT NULL DEFAULT '',
  收款金额     decimal(18,2) NOT NULL DEFAULT 0,
  支出金额     decimal(18,2) NOT NULL DEFAULT 0,
  账户余额     decimal(18,2) NOT NULL DEFAULT 0,
  实收金额     decimal(18,2) NOT NULL DEFAULT 0,
  交易日期     datetime      NOT NULL,
  对方账号     varchar(50)   NOT NULL DEFAULT '',
  对方名称     varchar(50)   NOT NULL DEFAULT '',
  商品名称     varchar(100)  NOT NULL DEFAULT '',
  备注         varchar(200)  NOT NULL DEFAULT '',
  所属店铺     varchar(50)   NOT NULL DEFAULT '',
  对账状态     varchar(10)   NOT NULL DEFAULT '未对账',
  导入时间     datetime      NOT NULL,
  对账核销时间 datetime      NULL,
  对账人       varchar(50)   NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Which receivables a statement line was reconciled with.
CREATE TABLE fin_bill_link (
  账单Objid  int           NOT NULL,
  应收单编号 varchar(30)   NOT NULL,
  对账金额   decimal(18,2) NOT NULL,
  PRIMARY KEY (账单Objid, 应收单编号)
) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

INSERT INTO fin_dict (类别, 排序, objname, objjc) VALUES
('店铺', 0, '', '全部'), ('店铺', 1, '天猫旗舰店', '天猫旗舰店'), ('店铺', 2, '京东专营店', '京东专营店'),
('快递公司', 0, '', '全部'), ('快递公司', 1, '顺丰速运', '顺丰速运'), ('快递公司', 2, '中通快递', '中通快递'),
('库房', 0, '', '全部'), ('库房', 1, '上海仓', '上海仓'), ('库房', 2, '广州仓', '广州仓'),
('分销商', 0, '', '全部'), ('分销商', 1, '华东分销商', '华东分销商'), ('分销商', 2, '华南分销商', '华南分销商'),
('结算方式', 0, '', '全部'), ('结算方式', 1, '支付宝', '支付宝'), ('结算方式', 2, '银行转账', '银行转账'), ('结算方式', 3, '现金', '现金'),
('银行账户', 0, '', '全部'), ('银行账户', 1, '工商银行6222', '工商银行6222'), ('银行账户', 2, '支付宝账户', '支付宝账户'),
('核销状态', 0, '', '全部'), ('核销状态', 1, '未核销', '未核销'), ('核销状态', 2, '部分核销', '部分核销'), ('核销状态', 3, '已核销', '已核销'),
('对账状态', 0, '', '全部'), ('对账状态', 1, '未对账', '未对账'), ('对账状态', 2, '已对账', '已对账'), ('对账状态', 3, '存在差异', '存在差异'),
('记账状态', 0, '', '全部'), ('记账状态', 1, '未记账', '未记账'), ('记账状态', 2, '已记账', '已记账'),
('收款日期类型', 1, '收款日期', '收款日期'), ('收款日期类型', 2, '录入日期', '录入日期'),
('应收日期类型', 1, '记账日期', '记账日期'), ('应收日期类型', 2, '发货日期', '发货日期'),
('关键字类型', 1, '订单编号', '订单编号'), ('关键字类型', 2, '外部订单编号', '外部订单编号'), ('关键字类型', 3, '买家ID', '买家ID'),
('关键字类型', 4, '快递单号', '快递单号'), ('关键字类型', 5, '应收单编号', '应收单编号'),
('收款来源', 0, '', '全部'), ('收款来源', 1, '手工录入', '手工录入'), ('收款来源', 2, '导入', '导入'),
('对账日期类型', 1, '交易日期', '交易日期'), ('对账日期类型', 2, '导入时间', '导入时间'),
('账单类型', 0, '', '全部'), ('账单类型', 1, '支付宝', '支付宝'), ('账单类型', 2, '支付宝退款单', '支付宝退款单'),
('账单类型', 3, '财付通', '财付通'), ('账单类型', 4, '其他', '其他'),
('记账日期类型', 1, '发货日期', '发货日期'), ('记账日期类型', 2, '下单日期', '下单日期'), ('记账日期类型', 3, '记账日期', '记账日期'),
('退款日期类型', 1, '退款日期', '退款日期'), ('退款日期类型', 2, '记账日期', '记账日期'),
('核销日期类型', 1, '核销日期', '核销日期'),
('导入类型', 1, '支付宝', '支付宝'), ('导入类型', 2, '支付宝退款单', '支付宝退款单'), ('导入类型', 3, '财付通', '财付通'), ('导入类型', 4, '其他', '其他'),
('收款导入类型', 1, '支付宝', '支付宝'), ('收款导入类型', 2, '财富通', '财付通'), ('收款导入类型', 3, '其他', '其他');

-- Demo data, dated relative to today so that the forms' default 30-day window shows it.
INSERT INTO fin_order (单据编号, 订单编号, 外部订单编号, 订单类型, 支付方式, 店铺, 店铺编码, 快递公司, 快递公司编码, 快递单号, 仓库, 仓库编号, 分销商, 买家ID, 订单金额, 下单日期, 发货日期, 记账状态, 记账日期) VALUES
('DJ0001', 'SO0001', '5101001', '平台订单', '在线支付', '天猫旗舰店', 'TM01', '顺丰速运', 'SF', 'SF100001', '上海仓', 'SH', '', 'tb_alice', 199.00, NOW() - INTERVAL 6 DAY, NOW() - INTERVAL 5 DAY, '未记账', NULL),
('DJ0002', 'SO0002', '5101002', '平台订单', '在线支付', '天猫旗舰店', 'TM01', '中通快递', 'ZTO', 'ZT200002', '上海仓', 'SH', '', 'tb_bob', 88.50, NOW() - INTERVAL 6 DAY, NOW() - INTERVAL 4 DAY, '未记账', NULL),
('DJ0003', 'SO0003', 'JD3003', '平台订单', '在线支付', '京东专营店', 'JD01', '顺丰速运', 'SF', 'SF100003', '广州仓', 'GZ', '', 'jd_carol', 320.00, NOW() - INTERVAL 9 DAY, NOW() - INTERVAL 8 DAY, '已记账', NOW() - INTERVAL 7 DAY),
('DJ0004', 'SO0004', 'FX4004', '分销商', '在线支付', '', '', '中通快递', 'ZTO', 'ZT200004', '上海仓', 'SH', '华东分销商', '', 500.00, NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 3 DAY, '未记账', NULL),
('DJ0005', 'SO0005', 'FX4005', '分销商', '在线支付', '', '', '顺丰速运', 'SF', 'SF100005', '广州仓', 'GZ', '华南分销商', '', 260.00, NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 3 DAY, '未记账', NULL),
('DJ0006', 'SO0006', '5101006', '平台订单', '在线支付', '天猫旗舰店', 'TM01', '顺丰速运', 'SF', 'SF100006', '上海仓', 'SH', '', 'tb_dave', 150.00, NOW() - INTERVAL 10 DAY, NOW() - INTERVAL 9 DAY, '已记账', NOW() - INTERVAL 8 DAY),
('DJ0007', 'SO0007', '5101007', '平台订单', '货到付款', '天猫旗舰店', 'TM01', '顺丰速运', 'SF', 'SF100007', '上海仓', 'SH', '', 'tb_frank', 120.00, NOW() - INTERVAL 10 DAY, NOW() - INTERVAL 9 DAY, '已记账', NOW() - INTERVAL 8 DAY),
('DJ0008', 'SO0008', '5101008', '平台订单', '在线支付', '天猫旗舰店', 'TM01', '中通快递', 'ZTO', 'ZT200008', '上海仓', 'SH', '', 'tb_erin', 60.00, NOW() - INTERVAL 12 DAY, NOW() - INTERVAL 11 DAY, '已记账', NOW() - INTERVAL 10 DAY),
('DJ0009', 'SO0009', 'FX4009', '分销商', '在线支付', '', '', '中通快递', 'ZTO', 'ZT200009', '上海仓', 'SH', '华东分销商', '', 200.00, NOW() - INTERVAL 12 DAY, NOW() - INTERVAL 11 DAY, '已记账', NOW() - INTERVAL 10 DAY);

INSERT INTO fin_order_line (单据编号, 商品编号, 商品名称, 数量, 单价, 金额) VALUES
('DJ0001', 'P001', '保温杯', 1, 99.00, 99.00), ('DJ0001', 'P002', '杯套', 2, 50.00, 100.00),
('DJ0002', 'P003', '毛巾', 3, 29.50, 88.50),
('DJ0003', 'P004', '电水壶', 1, 320.00, 320.00),
('DJ0004', 'P001', '保温杯', 5, 100.00, 500.00),
('DJ0005', 'P003', '毛巾', 10, 26.00, 260.00),
('DJ0006', 'P005', '台灯', 1, 150.00, 150.00),
('DJ0007', 'P002', '杯套', 2, 60.00, 120.00),
('DJ0008', 'P003', '毛巾', 2, 30.00, 60.00),
('DJ0009', 'P005', '台灯', 2, 100.00, 200.00);

INSERT INTO fin_refund (单据编号, 问题编号, 订单编号, 外部单号, 退款金额, 退回快递单号, 退款日期, 记账状态, 记账日期) VALUES
('TK0001', 'WT0001', 'SO0003', 'JD3003', 50.00, 'SF900001', NOW() - INTERVAL 4 DAY, '未记账', NULL),
('TK0002', 'WT0002', 'SO0004', 'FX4004', 100.00, 'ZT900002', NOW() - INTERVAL 2 DAY, '未记账', NULL);

INSERT INTO fin_refund_line (单据编号, 商品编号, 商品名称, 数量, 退款金额) VALUES
('TK0001', 'P004', '电水壶', 1, 50.00),
('TK0002', 'P001', '保温杯', 1, 100.00);

INSERT INTO fin_receivable (应收单编号, 单据类型, 来源单据编号, 订单编号, 外部订单编号, 客户类型, 店铺, 买家ID, 分销商, 快递公司, 快递单号, 应收金额, 已核销金额, 核销状态, 对账状态, 记账日期, 发货日期)
SELECT CONCAT('YS', o.单据编号), '订单', o.单据编号, o.订单编号, o.外部订单编号,
       CASE WHEN o.订单类型 = '分销商' THEN '分销商' WHEN o.支付方式 = '货到付款' THEN '货到付款' ELSE '零售买家' END,
       o.店铺, o.买家ID, o.分销商, o.快递公司, o.快递单号, o.订单金额, 0, '未核销', '未对账', o.记账日期, o.发货日期
FROM fin_order o WHERE o.记账状态 = '已记账';

INSERT INTO fin_receipt (收款单编号, 收款日期, 收款类型, 收款来源, 店铺, 快递公司, 快递单号, 买家ID, 分销商, 结算方式, 银行账户, 库房, 收款金额, 订单编号, 付款凭证号, 备注, 录入人, 录入时间) VALUES
('SK0001', NOW() - INTERVAL 3 DAY, '零售买家', '手工录入', '天猫旗舰店', '', '', 'tb_dave', '', '支付宝', '支付宝账户', '上海仓', 150.00, '', '', '台灯货款', 'demo', NOW() - INTERVAL 3 DAY),
('SK0002', NOW() - INTERVAL 3 DAY, '零售买家', '手工录入', '京东专营店', '', '', 'jd_carol', '', '银行转账', '工商银行6222', '广州仓', 300.00, '', '', '电水壶货款', 'demo', NOW() - INTERVAL 3 DAY),
('SK0003', NOW() - INTERVAL 2 DAY, '货到付款', '导入', '', '顺丰速运', 'SF100007', '', '', '现金', '工商银行6222', '上海仓', 120.00, 'SO0007', 'COD0001', '顺丰代收', 'demo', NOW() - INTERVAL 2 DAY),
('SK0004', NOW() - INTERVAL 9 DAY, '零售买家', '手工录入', '天猫旗舰店', '', '', 'tb_erin', '', '支付宝', '支付宝账户', '上海仓', 60.00, 'SO0008', '', '', 'demo', NOW() - INTERVAL 9 DAY),
('SK0005', NOW() - INTERVAL 9 DAY, '分销商', '手工录入', '', '', '', '', '华东分销商', '银行转账', '工商银行6222', '上海仓', 200.00, '', '', '华东分销商回款', 'demo', NOW() - INTERVAL 9 DAY);

-- Two receipts already written off (核销单 HX0001, HX0002).
INSERT INTO fin_verification (核销单号, 收款单号, 应收单号, 核销金额, 核销日期, 核销人, 核销方式) VALUES
('HX0001', 'SK0004', 'YSDJ0008', 60.00, NOW() - INTERVAL 8 DAY, 'demo', '手工'),
('HX0002', 'SK0005', 'YSDJ0009', 200.00, NOW() - INTERVAL 8 DAY, 'demo', '自动');
UPDATE fin_receipt SET 已核销金额 = 收款金额, 核销状态 = '已核销' WHERE 收款单编号 IN ('SK0004', 'SK0005');
UPDATE fin_receivable SET 已核销金额 = 应收金额, 核销状态 = '已核销' WHERE 应收单编号 IN ('YSDJ0008', 'YSDJ0009');

-- Statement lines already imported: 5101006 matches YSDJ0006 (150.00), 5101001 has no receivable yet,
-- JD3003 (财付通) is reconciled with YSDJ0003.
INSERT INTO fin_bill (财务对账号, 单据类型, 窗口类型, 业务流水号, 商家订单号, 财务流水号, 业务类型, 交易渠道, 收款金额, 支出金额, 账户余额, 实收金额, 交易日期, 对方账号, 商品名称, 所属店铺, 对账状态, 导入时间, 对账核销时间) VALUES
('5101006', '支付宝', '平台订单', 'ZFB0001', 'T200P5101006', 'CW0001', '交易付款', '淘宝', 150.00, 0, 1150.00, 150.00, NOW() - INTERVAL 4 DAY, 'tb_dave@example.com', '台灯', '天猫旗舰店', '未对账', NOW() - INTERVAL 1 DAY, NULL),
('5101001', '支付宝', '平台订单', 'ZFB0002', 'T200P5101001', 'CW0002', '交易付款', '淘宝', 199.00, 0, 1349.00, 199.00, NOW() - INTERVAL 3 DAY, 'tb_alice@example.com', '保温杯', '天猫旗舰店', '未对账', NOW() - INTERVAL 1 DAY, NULL),
('JD3003', '财付通', '平台订单', 'CFT0001', 'JD3003', '', '收款', '', 320.00, 0, 0, 320.00, NOW() - INTERVAL 6 DAY, 'jd_carol', '电水壶', '京东专营店', '已对账', NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 5 DAY);
INSERT INTO fin_bill_link (账单Objid, 应收单编号, 对账金额) SELECT Objid, 'YSDJ0003', 320.00 FROM fin_bill WHERE 财务对账号 = 'JD3003';
UPDATE fin_receivable SET 对账状态 = '已对账' WHERE 应收单编号 = 'YSDJ0003';
