-- VelraVia (订单处理): business tables and demo data in demo000001. Re-runnable: drops and creates only the
-- vv_* tables. Orders of the four tabs: 表名称 WFPUSER_T0621 = 未付款, WFPUSER_T0625 = 待审核 (确认 sets
-- 处理状态, 财审确认 moves it on), WFPUSER_T0404 = 已审核 (财审 passed; 发货 ships it); 是否截单 = 1 puts an order
-- on the 截单 tab as well. 选择/选择人 is the server-side tick that the actions work on.
CREATE DATABASE IF NOT EXISTS demo000001 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE demo000001;

DROP TABLE IF EXISTS vv_code, vv_colorname, vv_product, vv_suitpart, vv_stock, vv_order, vv_orderdetail, vv_suitdetail,
  vv_promotion, vv_orderlog, vv_mergehistory, vv_onlineorder, vv_payment, vv_invoice, vv_color, vv_autoconfirm,
  vv_split, vv_copycart, vv_copysource, vv_changetmp, vv_right, vv_setting, vv_sequence;

-- Lookup lists of the query panels and dialogs: one row per entry of a list (codeset); objname is the value
-- sent and stored, objjc the text shown. The blank entry (objname '') means "all".
CREATE TABLE vv_code (
  objid    int AUTO_INCREMENT PRIMARY KEY,
  codeset  varchar(20) NOT NULL,
  sort     int NOT NULL DEFAULT 0,
  objname  varchar(50) NOT NULL,
  objjc    varchar(50) NOT NULL,
  memo     varchar(200) NULL,
  KEY (codeset, sort)
);

-- Row colours (System.Drawing colour names) for the colour rules, as a tree (group -> colour).
CREATE TABLE vv_colorname (
  objid    int PRIMARY KEY,
  parentId int NOT NULL,
  objname  varchar(30) NOT NULL,
  名称     varchar(30) NOT NULL,
  objjc    varchar(30) NOT NULL
);

CREATE TABLE vv_product (
  产品编号  varchar(30) PRIMARY KEY,
  条形码    varchar(30) NOT NULL,
  产品名称  varchar(100) NOT NULL,
  规格      varchar(50) NOT NULL DEFAULT '',
  单价      decimal(12,2) NOT NULL DEFAULT 0,
  成本价    decimal(12,2) NOT NULL DEFAULT 0,
  是否套装  tinyint(1) NOT NULL DEFAULT 0,
  图片      varchar(200) NOT NULL DEFAULT ''
);

CREATE TABLE vv_suitpart (
  套装编号  varchar(30) NOT NULL,
  配件编号  varchar(30) NOT NULL,
  数量      int NOT NULL,
  PRIMARY KEY (套装编号, 配件编号)
);

CREATE TABLE vv_stock (
  仓库编号  varchar(20) NOT NULL,
  产品编号  varchar(30) NOT NULL,
  库位编号  varchar(20) NOT NULL,
  库存数量  int NOT NULL,
  PRIMARY KEY (仓库编号, 产品编号)
);

CREATE TABLE vv_order (
  objid        int AUTO_INCREMENT PRIMARY KEY,
  订单编号     varchar(30) NOT NULL UNIQUE,
  表名称       varchar(20) NOT NULL,
  选择         tinyint(1) NOT NULL DEFAULT 0,
  选择人       varchar(50) NOT NULL DEFAULT '',
  店铺名称     varchar(50) NOT NULL DEFAULT '',
  订单渠道     varchar(20) NOT NULL DEFAULT '',
  终端类型     varchar(20) NOT NULL DEFAULT '',
  订单类型     varchar(20) NOT NULL DEFAULT 'PT',
  处理状态     varchar(20) NOT NULL DEFAULT '未确认',
  付款状态     varchar(20) NOT NULL DEFAULT '未付款',
  发货状态     varchar(20) NOT NULL DEFAULT '未发货',
  财审状态     varchar(20) NOT NULL DEFAULT '未财审',
  异常状态     varchar(20) NOT NULL DEFAULT '0',
  打印状态     varchar(20) NOT NULL DEFAULT '未打印',
  提交状态     varchar(20) NOT NULL DEFAULT '未提交',
  外部订单状态 varchar(20) NOT NULL DEFAULT '',
  是否挂起     tinyint(1) NOT NULL DEFAULT 0,
  挂起类型     varchar(20) NOT NULL DEFAULT '',
  挂起说明     varchar(500) NOT NULL DEFAULT '',
  是否锁定     tinyint(1) NOT NULL DEFAULT 0,
  是否截单     tinyint(1) NOT NULL DEFAULT 0,
  是否货到付款 int NOT NULL DEFAULT 0,
  是否打印发票 tinyint(1) NOT NULL DEFAULT 0,
  验货状态     tinyint(1) NOT NULL DEFAULT 0,
  买家ID       varchar(50) NOT NULL DEFAULT '',
  收货人       varchar(50) NOT NULL DEFAULT '',
  买家地址     varchar(200) NOT NULL DEFAULT '',
  省           varchar(20) NOT NULL DEFAULT '',
  市           varchar(20) NOT NULL DEFAULT '',
  电话         varchar(30) NOT NULL DEFAULT '',
  手机         varchar(30) NOT NULL DEFAULT '',
  电子邮件     varchar(100) NOT NULL DEFAULT '',
  省区域代码   varchar(20) NOT NULL DEFAULT '',
  市区域代码   varchar(20) NOT NULL DEFAULT '',
  区县区域代码 varchar(20) NOT NULL DEFAULT '',
  仓库         varchar(20) NOT NULL DEFAULT '',
  快递公司     varchar(20) NOT NULL DEFAULT '',
  快递单号     varchar(50) NOT NULL DEFAULT '',
  应收金额     decimal(12,2) NOT NULL DEFAULT 0,
  实收金额     decimal(12,2) NOT NULL DEFAULT 0,
  实收快递费   decimal(12,2) NOT NULL DEFAULT 0,
  快递代收金额 decimal(12,2) NOT NULL DEFAULT 0,
  支付方式     varchar(20) NOT NULL DEFAULT '',
  导入标记     varchar(20) NOT NULL DEFAULT '平台',
  买家留言     varchar(500) NOT NULL DEFAULT '',
  客服备注     varchar(500) NOT NULL DEFAULT '',
  内部便签     varchar(500) NOT NULL DEFAULT '',
  其他备注     varchar(500) NOT NULL DEFAULT '',
  订单附言     varchar(500) NOT NULL DEFAULT '',
  分销商帐号   varchar(50) NOT NULL DEFAULT '',
  开票内容     varchar(100) NOT NULL DEFAULT '',
  开票金额     decimal(12,2) NOT NULL DEFAULT 0,
  订货日期     datetime NOT NULL,
  付款日期     datetime NULL,
  审单时间     datetime NULL,
  财审时间     datetime NULL,
  发货日期     datetime NULL,
  验货日期     datetime NULL,
  取消时间     datetime NULL,
  归档日期     datetime NULL,
  Version      int NOT NULL DEFAULT 1
);

CREATE TABLE vv_orderdetail (
  objid      int AUTO_INCREMENT PRIMARY KEY,
  订单编号   varchar(30) NOT NULL,
  产品编号   varchar(30) NOT NULL,
  条形码     varchar(30) NOT NULL,
  网店品名   varchar(100) NOT NULL,
  网店规格   varchar(50) NOT NULL DEFAULT '',
  产品类型   varchar(10) NOT NULL DEFAULT '普通',
  订货数量   int NOT NULL,
  成交单价   decimal(12,2) NOT NULL,
  客服备注   varchar(200) NOT NULL DEFAULT '',
  KEY (订单编号)
);

-- Parts of a suit (套装) order line; taking a part out (删除套装明细) makes it an order line of its own.
CREATE TABLE vv_suitdetail (
  id               int AUTO_INCREMENT PRIMARY KEY,
  明细objid        int NOT NULL,
  套装产品明细编号 varchar(30) NOT NULL,
  产品名称         varchar(100) NOT NULL,
  数量             int NOT NULL,
  KEY (明细objid)
);

CREATE TABLE vv_promotion (
  objid     int AUTO_INCREMENT PRIMARY KEY,
  订单编号  varchar(30) NOT NULL,
  促销名称  varchar(100) NOT NULL,
  优惠金额  decimal(12,2) NOT NULL
);

-- Every action writes one row per order it changed (操作记录, 日志, 查看全部日志).
CREATE TABLE vv_orderlog (
  objid     int AUTO_INCREMENT PRIMARY KEY,
  订单编号  varchar(30) NOT NULL,
  操作类型  varchar(30) NOT NULL,
  操作内容  varchar(500) NOT NULL,
  操作人    varchar(50) NOT NULL,
  操作时间  datetime NOT NULL,
  KEY (订单编号)
);

CREATE TABLE vv_mergehistory (
  objid      int AUTO_INCREMENT PRIMARY KEY,
  订单编号   varchar(30) NOT NULL,
  原订单编号 varchar(30) NOT NULL,
  操作类型   varchar(10) NOT NULL,
  操作人     varchar(50) NOT NULL,
  操作时间   datetime NOT NULL
);

CREATE TABLE vv_onlineorder (
  objid        int AUTO_INCREMENT PRIMARY KEY,
  订单编号     varchar(30) NOT NULL,
  外部平台单号 varchar(50) NOT NULL,
  平台状态     varchar(30) NOT NULL,
  买家ID       varchar(50) NOT NULL,
  应付金额     decimal(12,2) NOT NULL,
  下单时间     datetime NOT NULL
);

CREATE TABLE vv_payment (
  objid     int AUTO_INCREMENT PRIMARY KEY,
  订单编号  varchar(30) NOT NULL,
  支付方式  varchar(20) NOT NULL,
  支付金额  decimal(12,2) NOT NULL,
  支付时间  datetime NOT NULL,
  备注      varchar(500) NOT NULL DEFAULT '',
  操作人    varchar(50) NOT NULL
);

CREATE TABLE vv_invoice (
  发票编号         int AUTO_INCREMENT PRIMARY KEY,
  订单编号         varchar(30) NOT NULL,
  外部平台单号     varchar(50) NOT NULL,
  发票类型         varchar(20) NOT NULL DEFAULT '',
  发票抬头         varchar(100) NOT NULL DEFAULT '',
  发票内容         varchar(100) NOT NULL DEFAULT '',
  发票备注         varchar(200) NOT NULL DEFAULT '',
  开票纳税人识别号 varchar(50) NOT NULL DEFAULT '',
  开票公司电话     varchar(30) NOT NULL DEFAULT '',
  开票公司地址     varchar(200) NOT NULL DEFAULT '',
  开票公司银行账号 varchar(50) NOT NULL DEFAULT '',
  开票公司开户行   varchar(100) NOT NULL DEFAULT '',
  原始发票类型     varchar(20) NOT NULL DEFAULT '',
  原始发票内容     varchar(100) NOT NULL DEFAULT '',
  开票号码         varchar(30) NOT NULL DEFAULT '',
  发票序号         varchar(30) NOT NULL DEFAULT '',
  开票时间         datetime NULL,
  开票金额         decimal(12,2) NOT NULL DEFAULT 0
);

-- Row colour rules: an order takes the colour of the highest-priority rule whose non-blank conditions it meets.
CREATE TABLE vv_color (
  objid          int AUTO_INCREMENT PRIMARY KEY,
  处理状态       varchar(20) NOT NULL DEFAULT '',
  付款状态       varchar(20) NOT NULL DEFAULT '',
  发货状态       varchar(20) NOT NULL DEFAULT '',
  外部订单状态   varchar(20) NOT NULL DEFAULT '',
  异常类型       varchar(20) NOT NULL DEFAULT '',
  打印状态       varchar(20) NOT NULL DEFAULT '',
  货到付款       varchar(10) NOT NULL DEFAULT '',
  颜色           varchar(30) NOT NULL,
  异常类型优先级 int NOT NULL DEFAULT 0
);

-- 自动确认 settings, one row per user; the column order is the one AutoConfirmForm reads by position.
CREATE TABLE vv_autoconfirm (
  备注自动分快递     tinyint(1) NOT NULL DEFAULT 0,
  快递不到不允许确认 tinyint(1) NOT NULL DEFAULT 0,
  客服备注包含       varchar(100) NOT NULL DEFAULT '',
  买家留言包含       varchar(100) NOT NULL DEFAULT '',
  客服备注为空       tinyint(1) NOT NULL DEFAULT 0,
  买家留言为空       tinyint(1) NOT NULL DEFAULT 0,
  开始时间           varchar(30) NOT NULL DEFAULT '',
  开始时             int NOT NULL DEFAULT 0,
  开始分             int NOT NULL DEFAULT 0,
  开始秒             int NOT NULL DEFAULT 0,
  结束时间           varchar(30) NOT NULL DEFAULT '',
  结束时             int NOT NULL DEFAULT 0,
  结束分             int NOT NULL DEFAULT 0,
  结束秒             int NOT NULL DEFAULT 0,
  店铺               varchar(50) NOT NULL DEFAULT '',
  仓库               varchar(20) NOT NULL DEFAULT '',
  快递               varchar(20) NOT NULL DEFAULT '',
  条件1              varchar(20) NOT NULL DEFAULT '',
  谓词1              varchar(10) NOT NULL DEFAULT '',
  关键字1            varchar(100) NOT NULL DEFAULT '',
  条件2              varchar(20) NOT NULL DEFAULT '',
  谓词2              varchar(10) NOT NULL DEFAULT '',
  关键字2            varchar(100) NOT NULL DEFAULT '',
  异或状态           varchar(10) NOT NULL DEFAULT '',
  订单异常状态       varchar(20) NOT NULL DEFAULT '',
  wfpuser            varchar(50) NOT NULL PRIMARY KEY
);

-- Working tables of the dialogs, per user: split items, the copy cart (and the order it came from), the
-- product swaps of 更换产品.
CREATE TABLE vv_split (
  wfpuser    varchar(50) NOT NULL,
  明细objid  int NOT NULL,
  选择       tinyint(1) NOT NULL DEFAULT 0,
  拆分数量   int NOT NULL,
  PRIMARY KEY (wfpuser, 明细objid)
);

CREATE TABLE vv_copycart (
  objid     int AUTO_INCREMENT PRIMARY KEY,
  wfpuser   varchar(50) NOT NULL,
  产品编号  varchar(30) NOT NULL,
  条形码    varchar(30) NOT NULL,
  网店品名  varchar(100) NOT NULL,
  订货数量  int NOT NULL,
  成交单价  decimal(12,2) NOT NULL,
  成本价    decimal(12,2) NOT NULL,
  经销商    varchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE vv_copysource (
  wfpuser   varchar(50) PRIMARY KEY,
  订单编号  varchar(30) NOT NULL,
  表名称    varchar(20) NOT NULL,
  仓库      varchar(20) NOT NULL
);

CREATE TABLE vv_changetmp (
  wfpuser     varchar(50) NOT NULL,
  原产品编号  varchar(30) NOT NULL,
  新产品编号  varchar(30) NOT NULL,
  PRIMARY KEY (wfpuser, 原产品编号)
);

-- Buttons granted per tab (权限设置: the ones listed are shown) and switches (开启财审允许反确认).
CREATE TABLE vv_right (
  objid     int AUTO_INCREMENT PRIMARY KEY,
  tab       varchar(20) NOT NULL,
  按钮名称  varchar(20) NOT NULL
);

CREATE TABLE vv_setting (
  名称  varchar(50) PRIMARY KEY,
  值    varchar(50) NOT NULL
);

CREATE TABLE vv_sequence (
  名称  varchar(20) PRIMARY KEY,
  值    int NOT NULL
);

INSERT INTO vv_sequence VALUES ('订单', 100);
INSERT INTO vv_setting VALUES ('开启财审允许反确认', '1');

INSERT INTO vv_code (codeset, sort, objname, objjc) VALUES
('日期类型', 1, '订货日期', '订货日期'), ('日期类型', 2, '付款日期', '付款日期'), ('日期类型', 3, '审单时间', '审单时间'), ('日期类型', 4, '发货日期', '发货日期'),
('仓库', 0, '', ''), ('仓库', 1, 'CK01', '主仓库'), ('仓库', 2, 'CK02', '南方仓'),
('处理状态', 0, '', ''), ('处理状态', 1, '未确认', '未确认'), ('处理状态', 2, '已确认', '已确认'), ('处理状态', 3, '已取消', '已取消'),
('付款状态', 0, '', ''), ('付款状态', 1, '已付款', '已付款'), ('付款状态', 2, '未付款', '未付款'), ('付款状态', 3, '货到付款', '货到付款'),
('异常状态', 0, '', ''), ('异常状态', 1, '0', '正常'), ('异常状态', 2, '11', '地址异常'), ('异常状态', 3, '12', '库存不足'), ('异常状态', 4, '17', '买家留言'),
('发货状态', 0, '', ''), ('发货状态', 1, '未发货', '未发货'), ('发货状态', 2, '已发货', '已发货'),
('订单类型', 0, '', ''), ('订单类型', 1, 'PT', '普通订单'), ('订单类型', 2, 'FX', '分销订单'), ('订单类型', 3, 'BF', '补发订单'),
('店铺名称', 1, '天猫旗舰店', '天猫旗舰店'), ('店铺名称', 2, '京东专营店', '京东专营店'), ('店铺名称', 3, '线下门店', '线下门店'),
('订单渠道', 0, '', ''), ('订单渠道', 1, '淘宝', '淘宝'), ('订单渠道', 2, '京东', '京东'), ('订单渠道', 3, '线下', '线下'),
('快递', 0, '', ''), ('快递', 1, 'SF', '顺丰速运'), ('快递', 2, 'YTO', '圆通速递'), ('快递', 3, 'ZTO', '中通快递'), ('快递', 4, 'EMS', 'EMS'),
('是否货到付款', 0, '', ''), ('是否货到付款', 1, '1', '是'), ('是否货到付款', 2, '0', '否'),
('条件', 1, '订单编号', '订单编号'), ('条件', 2, '收货人', '收货人'), ('条件', 3, '买家ID', '买家ID'), ('条件', 4, '快递单号', '快递单号'),
('条件', 5, '手机', '手机'), ('条件', 6, '买家地址', '买家地址'), ('条件', 7, '客服备注', '客服备注'), ('条件', 8, '内部便签', '内部便签'),
('谓词', 1, '包含', '包含'), ('谓词', 2, '等于', '等于'), ('谓词', 3, '不等于', '不等于'), ('谓词', 4, '开头是', '开头是'),
('异或', 1, '并且', '并且'), ('异或', 2, '或者', '或者'),
('是否挂起', 0, '', ''), ('是否挂起', 1, '1', '挂起'), ('是否挂起', 2, '0', '未挂起'),
('显示锁定', 0, '', ''), ('显示锁定', 1, '1', '锁定'), ('显示锁定', 2, '0', '未锁定'),
('终端类型', 0, '', ''), ('终端类型', 1, 'PC', '电脑'), ('终端类型', 2, '手机', '手机'),
('打印状态', 0, '', ''), ('打印状态', 1, '已打印', '已打印'), ('打印状态', 2, '未打印', '未打印'),
('提交状态', 0, '', ''), ('提交状态', 1, '已提交', '已提交'), ('提交状态', 2, '未提交', '未提交'),
('支付方式', 1, 'hdfk', '货到付款'), ('支付方式', 2, 'zfb', '支付宝'), ('支付方式', 3, 'yhzz', '银行转账'), ('支付方式', 4, 'xj', '现金'),
('导入标记', 1, '平台', '平台下载'), ('导入标记', 2, 'CSV', 'CSV导入'), ('导入标记', 3, '手工', '手工录入'),
('短信模板', 0, '', ''), ('短信模板', 1, 'M01', '发货通知'), ('短信模板', 2, 'M02', '签收提醒'),
('发票类型', 1, '普通发票', '普通发票'), ('发票类型', 2, '增值税发票', '增值税发票'),
('挂起类型', 1, '缺货', '缺货'), ('挂起类型', 2, '地址待确认', '地址待确认'), ('挂起类型', 3, '买家要求', '买家要求'),
('外部订单状态', 0, '', ''), ('外部订单状态', 1, 'WAIT_SELLER_SEND_GOODS', '等待发货'), ('外部订单状态', 2, 'TRADE_CLOSED', '交易关闭');

INSERT INTO vv_colorname VALUES
(1, 0, '', '暖色', '暖色'), (2, 0, '', '冷色', '冷色'),
(11, 1, 'LightPink', '浅粉红', '浅粉红'), (12, 1, 'Khaki', '卡其', '卡其'), (13, 1, 'Orange', '橙色', '橙色'),
(21, 2, 'LightGreen', '浅绿', '浅绿'), (22, 2, 'LightBlue', '浅蓝', '浅蓝');

INSERT INTO vv_color (处理状态, 付款状态, 发货状态, 外部订单状态, 异常类型, 打印状态, 货到付款, 颜色, 异常类型优先级) VALUES
('', '', '', '', '17', '', '', 'Khaki', 10),
('已确认', '', '', '', '', '', '', 'LightGreen', 5);

INSERT INTO vv_product VALUES
('P1001', '6900000000011', '纯棉T恤', '白色 L', 59.00, 25.00, 0, ''),
('P1002', '6900000000028', '牛仔裤', '蓝色 32', 129.00, 60.00, 0, ''),
('P1003', '6900000000035', '运动鞋', '黑色 42', 299.00, 150.00, 0, ''),
('P1004', '6900000000042', '棒球帽', '红色', 39.00, 12.00, 0, ''),
('P2001', '6900000000103', '夏季套装', 'T恤+帽子', 89.00, 37.00, 1, '');
INSERT INTO vv_suitpart VALUES ('P2001', 'P1001', 1), ('P2001', 'P1004', 1);
INSERT INTO vv_stock VALUES
('CK01', 'P1001', 'A-01-01', 100), ('CK01', 'P1002', 'A-01-02', 50), ('CK01', 'P1003', 'A-02-01', 2), ('CK01', 'P1004', 'A-02-02', 80),
('CK01', 'P2001', 'A-03-01', 20), ('CK02', 'P1001', 'S-01-01', 30), ('CK02', 'P1002', 'S-01-02', 0);

INSERT INTO vv_order (订单编号, 表名称, 店铺名称, 订单渠道, 终端类型, 订单类型, 处理状态, 付款状态, 财审状态, 异常状态, 是否货到付款,
  是否截单, 买家ID, 收货人, 买家地址, 省, 市, 手机, 电子邮件, 仓库, 快递公司, 快递单号, 应收金额, 实收金额, 实收快递费, 支付方式,
  买家留言, 客服备注, 订货日期, 付款日期, 审单时间, 财审时间) VALUES
('VV2026001', 'WFPUSER_T0625', '天猫旗舰店', '淘宝', 'PC', 'PT', '未确认', '已付款', '未财审', '0', 0, 0, 'buyer_li', '李明', '上海市浦东新区世纪大道100号', '上海', '上海', '13800000001', 'li@example.com', 'CK01', 'SF', '', 188.00, 188.00, 0, 'zfb', '', '', NOW() - INTERVAL 3 DAY, NOW() - INTERVAL 3 DAY, NULL, NULL),
('VV2026002', 'WFPUSER_T0625', '天猫旗舰店', '淘宝', '手机', 'PT', '未确认', '已付款', '未财审', '17', 0, 0, 'buyer_wang', '王芳', '北京市朝阳区建国路8号', '北京', '北京', '13800000002', 'wang@example.com', 'CK01', 'YTO', '', 299.00, 299.00, 0, 'zfb', '请周末送货', '', NOW() - INTERVAL 2 DAY, NOW() - INTERVAL 2 DAY, NULL, NULL),
('VV2026003', 'WFPUSER_T0625', '京东专营店', '京东', 'PC', 'PT', '未确认', '货到付款', '未财审', '0', 1, 0, 'buyer_zhao', '赵强', '广州市天河区体育西路1号', '广东', '广州', '13800000003', '', 'CK02', 'ZTO', '', 129.00, 0, 0, 'hdfk', '', '', NOW() - INTERVAL 2 DAY, NULL, NULL, NULL),
('VV2026004', 'WFPUSER_T0625', '天猫旗舰店', '淘宝', 'PC', 'PT', '已确认', '已付款', '未财审', '0', 0, 0, 'buyer_li', '李明', '上海市浦东新区世纪大道100号', '上海', '上海', '13800000001', 'li@example.com', 'CK01', 'SF', 'SF1000000004', 39.00, 39.00, 0, 'zfb', '', '老客户', NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 20 HOUR, NULL),
('VV2026005', 'WFPUSER_T0625', '线下门店', '线下', 'PC', 'PT', '未确认', '已付款', '未财审', '0', 0, 0, 'buyer_li', '李明', '上海市浦东新区世纪大道100号', '上海', '上海', '13800000001', 'li@example.com', 'CK01', 'SF', '', 89.00, 89.00, 0, 'xj', '', '', NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 1 DAY, NULL, NULL),
('VV2026006', 'WFPUSER_T0404', '天猫旗舰店', '淘宝', 'PC', 'PT', '已确认', '已付款', '已财审', '0', 0, 0, 'buyer_sun', '孙丽', '杭州市西湖区文三路20号', '浙江', '杭州', '13800000006', '', 'CK01', 'SF', 'SF1000000006', 118.00, 118.00, 0, 'zfb', '', '', NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 4 DAY, NOW() - INTERVAL 4 DAY),
('VV2026007', 'WFPUSER_T0404', '京东专营店', '京东', '手机', 'PT', '已确认', '已付款', '已财审', '0', 0, 0, 'buyer_zhou', '周杰', '南京市鼓楼区中山路5号', '江苏', '南京', '13800000007', '', 'CK01', 'YTO', '', 258.00, 258.00, 0, 'zfb', '', '', NOW() - INTERVAL 4 DAY, NOW() - INTERVAL 4 DAY, NOW() - INTERVAL 3 DAY, NOW() - INTERVAL 3 DAY),
('VV2026008', 'WFPUSER_T0404', '天猫旗舰店', '淘宝', 'PC', 'PT', '已确认', '已付款', '已财审', '0', 0, 1, 'buyer_wu', '吴敏', '成都市武侯区人民南路3号', '四川', '成都', '13800000008', '', 'CK01', 'EMS', 'EMS1000000008', 299.00, 299.00, 0, 'zfb', '买家申请退款', '', NOW() - INTERVAL 6 DAY, NOW() - INTERVAL 6 DAY, NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 5 DAY),
('VV2026009', 'WFPUSER_T0621', '天猫旗舰店', '淘宝', '手机', 'PT', '未确认', '未付款', '未财审', '0', 0, 0, 'buyer_qian', '钱进', '武汉市江汉区解放大道9号', '湖北', '武汉', '13800000009', '', 'CK01', 'SF', '', 59.00, 0, 0, '', '', '', NOW() - INTERVAL 1 DAY, NULL, NULL, NULL),
('VV2026010', 'WFPUSER_T0621', '京东专营店', '京东', 'PC', 'FX', '未确认', '未付款', '未财审', '0', 0, 0, 'buyer_zheng', '郑爽', '西安市雁塔区长安路2号', '陕西', '西安', '13800000010', '', 'CK01', 'YTO', '', 168.00, 0, 0, '', '', '', NOW() - INTERVAL 12 HOUR, NULL, NULL, NULL),
('VV2026011', 'WFPUSER_T0621', '天猫旗舰店', '淘宝', 'PC', 'FX', '未确认', '未付款', '未财审', '0', 0, 1, 'buyer_feng', '冯雪', '重庆市渝中区解放碑1号', '重庆', '重庆', '13800000011', '', 'CK01', 'SF', '', 129.00, 0, 0, '', '', '', NOW() - INTERVAL 10 HOUR, NULL, NULL, NULL);
UPDATE vv_order SET 分销商帐号 = 'fx_shop01' WHERE 订单编号 IN ('VV2026010', 'VV2026011');
UPDATE vv_order SET 是否打印发票 = 1 WHERE 订单编号 IN ('VV2026001', 'VV2026006');

INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 网店规格, 产品类型, 订货数量, 成交单价) VALUES
('VV2026001', 'P1001', '6900000000011', '纯棉T恤', '白色 L', '普通', 1, 59.00),
('VV2026001', 'P1002', '6900000000028', '牛仔裤', '蓝色 32', '普通', 1, 129.00),
('VV2026002', 'P1003', '6900000000035', '运动鞋', '黑色 42', '普通', 1, 299.00),
('VV2026003', 'P1002', '6900000000028', '牛仔裤', '蓝色 32', '普通', 1, 129.00),
('VV2026004', 'P1004', '6900000000042', '棒球帽', '红色', '普通', 1, 39.00),
('VV2026005', 'P2001', '6900000000103', '夏季套装', 'T恤+帽子', '套装', 1, 89.00),
('VV2026006', 'P1001', '6900000000011', '纯棉T恤', '白色 L', '普通', 2, 59.00),
('VV2026007', 'P1002', '6900000000028', '牛仔裤', '蓝色 32', '普通', 2, 129.00),
('VV2026008', 'P1003', '6900000000035', '运动鞋', '黑色 42', '普通', 1, 299.00),
('VV2026009', 'P1001', '6900000000011', '纯棉T恤', '白色 L', '普通', 1, 59.00),
('VV2026010', 'P1004', '6900000000042', '棒球帽', '红色', '普通', 1, 39.00),
('VV2026010', 'P1002', '6900000000028', '牛仔裤', '蓝色 32', '普通', 1, 129.00),
('VV2026011', 'P1002', '6900000000028', '牛仔裤', '蓝色 32', '普通', 1, 129.00);
INSERT INTO vv_suitdetail (明细objid, 套装产品明细编号, 产品名称, 数量)
SELECT d.objid, p.配件编号, pr.产品名称, p.数量 FROM vv_orderdetail d JOIN vv_suitpart p ON p.套装编号 = d.产品编号
  JOIN vv_product pr ON pr.产品编号 = p.配件编号;

INSERT INTO vv_promotion (订单编号, 促销名称, 优惠金额) VALUES ('VV2026001', '满150减10', 10.00), ('VV2026006', '第二件半价', 29.50);
INSERT INTO vv_onlineorder (订单编号, 外部平台单号, 平台状态, 买家ID, 应付金额, 下单时间)
SELECT 订单编号, CONCAT('TB', SUBSTRING(订单编号, 3)), 'WAIT_SELLER_SEND_GOODS', 买家ID, 应收金额, 订货日期 FROM vv_order;
INSERT INTO vv_payment (订单编号, 支付方式, 支付金额, 支付时间, 操作人)
SELECT 订单编号, 支付方式, 实收金额, 付款日期, 'system' FROM vv_order WHERE 付款日期 IS NOT NULL;
INSERT INTO vv_invoice (订单编号, 外部平台单号, 发票类型, 发票抬头, 发票内容, 原始发票类型, 原始发票内容)
VALUES ('VV2026001', 'TB2026001', '普通发票', '', '服装', '普通发票', '服装'),
       ('VV2026006', 'TB2026006', '普通发票', '杭州某某科技有限公司', '服装', '普通发票', '服装');
INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
SELECT 订单编号, '下载', '从平台下载订单', 'system', 订货日期 FROM vv_order;

INSERT INTO vv_right (tab, 按钮名称) VALUES
('APPROVAL', '全选'), ('APPROVAL', '确认'), ('APPROVAL', '反确认'), ('APPROVAL', '自动确认'), ('APPROVAL', '财审确认'),
('APPROVAL', '合并'), ('APPROVAL', '自动合并'), ('APPROVAL', '拆分'), ('APPROVAL', '加产品'), ('APPROVAL', '批量加产品'),
('APPROVAL', '批量改'), ('APPROVAL', '批量改快递'), ('APPROVAL', '更换产品'), ('APPROVAL', '取消'), ('APPROVAL', '反取消'),
('APPROVAL', '批量删除'), ('APPROVAL', '内部便签'), ('APPROVAL', '挂起'), ('APPROVAL', '解挂'), ('APPROVAL', '复制'),
('APPROVAL', '导入csv'), ('APPROVAL', '缺货单列表'), ('APPROVAL', '颜色'), ('APPROVAL', '汇总'), ('APPROVAL', '发票'),
('APPROVAL', '货到付款到款'),
('APPROVALED', '全选'), ('APPROVALED', '反确认'), ('APPROVALED', '反财审'), ('APPROVALED', '手动发货'), ('APPROVALED', '取消发货'),
('APPROVALED', '批量验货'), ('APPROVALED', '批量改快递'), ('APPROVALED', '内部便签'), ('APPROVALED', '挂起'), ('APPROVALED', '解挂'),
('APPROVALED', '复制'), ('APPROVALED', '颜色'), ('APPROVALED', '汇总'), ('APPROVALED', '发票'), ('APPROVALED', '取消'),
('INTERCEPT', '全选'), ('INTERCEPT', '确认'), ('INTERCEPT', '反确认'), ('INTERCEPT', '取消'), ('INTERCEPT', '反取消'),
('INTERCEPT', '取消发货'), ('INTERCEPT', '到款'), ('INTERCEPT', '更换产品'), ('INTERCEPT', '内部便签'), ('INTERCEPT', '解挂'),
('INTERCEPT', '复制'),
('NON_Payment', '全选'), ('NON_Payment', '到款'), ('NON_Payment', '批量到款'), ('NON_Payment', '货到付款到款'), ('NON_Payment', '取消'),
('NON_Payment', '反取消'), ('NON_Payment', '批量改'), ('NON_Payment', '内部便签'), ('NON_Payment', '挂起'), ('NON_Payment', '解挂'),
('NON_Payment', '复制'), ('NON_Payment', '开票标记'), ('NON_Payment', '汇总');
