-- POS checkout and the PelnoTix client layer of PelnoTix.OrderEntry.exe: the WFP server side of checkout,
-- which order entry submits through as well. Business tables in demo000001 (prefix poe_); catalog rows Part
-- 'PelnoTix.OrderEntry.Pos'. Reads TALVENO's synced master data (tv_*, TALVENO/sql). Re-runnable.
USE demo000001;

-- Columns the POS code's local queries read on top of what TALVENO's synced master data carries (TALVENO/sql
-- creates these tables; the values are copies of its own columns): shops (店铺编号/店铺名称/是否启用) and their user rights
-- (tc0027), couriers (物流公司编号/物流公司名称/是否启用).
ALTER TABLE tv_wfpuser_t0527 ADD COLUMN IF NOT EXISTS 店铺编号 varchar(100) NULL, ADD COLUMN IF NOT EXISTS 店铺名称 varchar(100) NULL,
  ADD COLUMN IF NOT EXISTS 是否启用 varchar(10) NOT NULL DEFAULT 'True';
UPDATE tv_wfpuser_t0527 SET 店铺编号 = Objname, 店铺名称 = Objjc;
ALTER TABLE tv_wfpuser_t1109 ADD COLUMN IF NOT EXISTS tc0027 varchar(100) NULL;
UPDATE tv_wfpuser_t1109 SET tc0027 = AD0527;
ALTER TABLE tv_wfpcode_td0006 ADD COLUMN IF NOT EXISTS 物流公司编号 varchar(100) NULL, ADD COLUMN IF NOT EXISTS 物流公司名称 varchar(100) NULL,
  ADD COLUMN IF NOT EXISTS 是否启用 varchar(10) NOT NULL DEFAULT 'True';
UPDATE tv_wfpcode_td0006 SET 物流公司编号 = Objname, 物流公司名称 = Objjc;

-- Order numbers handed out to clients: prefix 'POS' + yyMMdd (9 characters) + 'S' + a number; the client adds 5 to the
-- number for each order it saves, so the server steps by 1000 per hand-out.
DROP TABLE IF EXISTS poe_order_seq;
CREATE TABLE poe_order_seq (
  id int NOT NULL PRIMARY KEY,
  next_no int NOT NULL
);
INSERT INTO poe_order_seq (id, next_no) VALUES (1, 1000);

-- Submitted orders (T0906_13): header, lines and payments as the client uploads them, plus the outer and express
-- numbers order entry's consignee lookup (WT_USR_T0906_14, PelnoTix.OrderEntry/sql) searches.
DROP TABLE IF EXISTS poe_order;
CREATE TABLE poe_order (
  订单编号 varchar(40) NOT NULL PRIMARY KEY,
  下单类型 varchar(40) NULL,
  分销商编号 varchar(40) NULL,
  客户编码 varchar(40) NULL,
  仓库编号 varchar(40) NULL,
  店铺代码 varchar(40) NULL,
  收货人 varchar(60) NULL,
  收货人手机 varchar(40) NULL,
  电话 varchar(40) NULL,
  省 varchar(40) NULL,
  市 varchar(40) NULL,
  区 varchar(40) NULL,
  地址 varchar(300) NULL,
  邮编 varchar(20) NULL,
  买家ID varchar(60) NULL,
  快递公司 varchar(40) NULL,
  付款方式 varchar(40) NULL,
  产品总价 decimal(18,2) NOT NULL DEFAULT 0,
  应收金额 decimal(18,2) NOT NULL DEFAULT 0,
  实收金额 decimal(18,2) NOT NULL DEFAULT 0,
  优惠金额 decimal(18,2) NOT NULL DEFAULT 0,
  总数量 int NOT NULL DEFAULT 0,
  业务员 varchar(40) NULL,
  操作员 varchar(40) NULL,
  备注 varchar(300) NULL,
  外部平台编号 varchar(60) NULL,
  快递单号 varchar(60) NULL,
  客户端IP varchar(60) NULL,
  下单时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  扣减库存 tinyint(1) NOT NULL DEFAULT 1
);

DROP TABLE IF EXISTS poe_order_line;
CREATE TABLE poe_order_line (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40) NOT NULL,
  产品明细编号 varchar(40) NOT NULL,
  仓库编号 varchar(40) NULL,
  产品名称 varchar(100) NULL,
  规格 varchar(60) NULL,
  条形码 varchar(60) NULL,
  数量 int NOT NULL,
  单价 decimal(18,2) NOT NULL DEFAULT 0,
  KEY (订单编号)
);

DROP TABLE IF EXISTS poe_payment;
CREATE TABLE poe_payment (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40) NOT NULL,
  支付方式 varchar(20) NOT NULL,
  金额 decimal(18,2) NOT NULL DEFAULT 0
);

-- Prepaid balances: distributors (类型 distributor, 编号 = login) and members (类型 customer, 编号 = 客户编码).
DROP TABLE IF EXISTS poe_balance;
CREATE TABLE poe_balance (
  类型 varchar(20) NOT NULL,
  编号 varchar(40) NOT NULL,
  密码 varchar(40) NOT NULL,
  AM0002 decimal(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (类型, 编号)
);
INSERT INTO poe_balance (类型, 编号, 密码, AM0002) VALUES
('distributor', 'edb_c001', '123456', 1000.00),
('customer', 'KH001', '888888', 200.00),
('customer', 'KH003', '888888', 50.00);

-- Receipt templates: the public one (操作员 '') and each user's uploaded one.
DROP TABLE IF EXISTS poe_template;
CREATE TABLE poe_template (
  操作员 varchar(40) NOT NULL,
  模板编号 varchar(40) NOT NULL,
  模板名称 varchar(60) NULL,
  TC0366 varchar(20) NULL,
  模板文件 longblob NOT NULL,
  更新时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (操作员, 模板编号)
);
INSERT INTO poe_template (操作员, 模板编号, 模板名称, TC0366, 模板文件) VALUES ('', 'pos001', 'pos模板', 'pos', 0x3c3f786d6c2076657273696f6e3d22312e302220656e636f64696e673d227574662d38223f3e0a3c587472615265706f7274734c61796f75742056657273696f6e3d2231312e3122204e616d653d22706f73223e0a20203c5265706f7274204e616d653d22706f73e5b08fe7a5a82220446174614d656d6265723d22e5b08fe7a5a8e6988ee7bb86222050617065724b696e643d22437573746f6d22205061676557696474683d22323830223e0a202020203c42616e64204b696e643d225265706f7274486561646572223e3c4c6162656c20546578743d22504f53e5b08fe7a5a822202f3e3c4669656c64204e616d653d22e8aea2e58d95e7bc96e58fb722202f3e3c4669656c64204e616d653d22e68993e58db0e697a5e69c9f22202f3e3c4669656c64204e616d653d22e6938de4bd9ce5919822202f3e3c2f42616e643e0a202020203c42616e64204b696e643d2244657461696c223e3c4669656c64204e616d653d22e4baa7e59381e5908de7a7b022202f3e3c4669656c64204e616d653d22e8a784e6a0bc22202f3e3c4669656c64204e616d653d22e695b0e9878f22202f3e3c4669656c64204e616d653d22e58d95e4bbb722202f3e3c4669656c64204e616d653d22e5b08fe8aea122202f3e3c2f42616e643e0a202020203c42616e64204b696e643d225265706f7274466f6f746572223e3c4669656c64204e616d653d22e5ba94e694b6e98791e9a29d22202f3e3c4669656c64204e616d653d22e5ae9ee694b6e98791e9a29d22202f3e3c4669656c64204e616d653d22e4bc98e683a0e98791e9a29d22202f3e3c2f42616e643e0a20203c2f5265706f72743e0a3c2f587472615265706f7274734c61796f75743e0a);

-- POS parameters (T0906_22/23), hotkeys (T0906_12), payment ways (T0906_20), salespeople (T0906_21).
DROP TABLE IF EXISTS poe_param;
CREATE TABLE poe_param (
  参数 varchar(40) NOT NULL PRIMARY KEY,
  参数值 varchar(40) NOT NULL
);
INSERT INTO poe_param (参数, 参数值) VALUES ('混合支付输入密码', '0'), ('pos是否打印', '1'), ('改价小于原价', '0');

DROP TABLE IF EXISTS poe_hotkey;
CREATE TABLE poe_hotkey (
  objid int NOT NULL PRIMARY KEY,
  功能说明 varchar(20) NOT NULL,
  热键 varchar(40) NOT NULL,
  键值 int NOT NULL
);
INSERT INTO poe_hotkey (objid, 功能说明, 热键, 键值) VALUES
(1, '挂单', 'F1', 112), (2, '取单', 'F2', 113), (3, '删除行', 'F3', 114), (4, '补打小票', 'F4', 115),
(5, '编辑模版', 'F5', 116), (6, '打印预览', 'F6', 117), (7, '整单撤销', 'F7', 118), (8, '快捷键设置', 'F8', 119),
(9, '下载模版', 'F9', 120), (10, '上传模版', 'F10', 121);

DROP TABLE IF EXISTS poe_payway;
CREATE TABLE poe_payway (
  objname varchar(20) NOT NULL PRIMARY KEY,
  objjc varchar(20) NOT NULL,
  排序 int NOT NULL
);
INSERT INTO poe_payway (objname, objjc, 排序) VALUES ('xianjin', '现金', 1), ('yhk', '银行卡', 2), ('hhzf', '混合支付', 3), ('cash', '预付款', 4);

DROP TABLE IF EXISTS poe_salesman;
CREATE TABLE poe_salesman (
  objname varchar(40) NOT NULL,
  objjc varchar(40) NOT NULL,
  所属账号 varchar(40) NOT NULL,
  排序 int NOT NULL,
  PRIMARY KEY (所属账号, objname)
);
INSERT INTO poe_salesman (objname, objjc, 所属账号, 排序) VALUES
('edb_c001', '演示分销商', 'edb_c001', 1), ('ywy_zhang', '业务员张', 'edb_c001', 2), ('ywy_li', '业务员李', 'edb_c001', 3);

-- Earlier orders that the consignee lookup finds by 订单编号 / 外部平台编号 / 快递单号.
-- (shipped before TALVENO's stock figures were taken, so they do not reduce the sellable stock)
INSERT INTO poe_order (订单编号, 下单类型, 分销商编号, 客户编码, 仓库编号, 店铺代码, 收货人, 收货人手机, 电话, 省, 市, 区, 地址, 邮编, 买家ID, 快递公司, 付款方式, 产品总价, 应收金额, 实收金额, 总数量, 操作员, 外部平台编号, 快递单号, 下单时间, 扣减库存) VALUES
('POS261201S1000', '线下分销', 'edb_c001', 'KH002', 'WH01', 'SHOP01', '赵六', '13900000002', '021-55550000', '上海', '上海市', '浦东新区', '世纪大道2号', '200000', 'zhaoliu', 'SF', 'xianjin', 90, 90, 90, 1, 'edb_c001', 'TB20261201001', 'SF1000000088', '2026-12-01 10:00:00', 0),
('POS261202S2000', '线下分销', 'edb_c001', 'KH003', 'WH01', 'SHOP01', '孙七', '13900000003', '', '北京', '北京市', '海淀区', '中关村3号', '100080', 'sunqi', 'YTO', 'xianjin', 50, 50, 50, 1, 'edb_c001', 'TB20261202002', 'YT2000000099', '2026-12-02 11:00:00', 0);
INSERT INTO poe_order_line (订单编号, 产品明细编号, 仓库编号, 产品名称, 规格, 条形码, 数量, 单价) VALUES
('POS261201S1000', 'P002-01', 'WH01', '休闲裤', 'L', '6900000000028', 1, 90),
('POS261202S2000', 'P001-01', 'WH01', 'T恤', 'M', '6900000000011', 1, 50);
INSERT INTO poe_payment (订单编号, 支付方式, 金额) VALUES ('POS261201S1000', 'xianjin', 90), ('POS261202S2000', 'xianjin', 50);

-- Sellable stock of a product in a warehouse: TALVENO's synced stock less what POS orders have sold since.
CREATE OR REPLACE VIEW poe_stock AS
SELECT s.TC0013, s.AC0016,
       IFNULL(s.TN0010, 0) - IFNULL(s.AI0018, 0) - IFNULL(s.TI0085, 0) - IFNULL(SUM(l.数量), 0) AS 可销库存,
       IFNULL(s.TN0014, 0) - IFNULL(SUM(l.数量), 0) AS 实物库存
FROM tv_wfpuser_t0310 s
LEFT JOIN poe_order_line l ON l.产品明细编号 = s.TC0013 AND l.仓库编号 = s.AC0016
       AND l.订单编号 IN (SELECT 订单编号 FROM poe_order WHERE 扣减库存 = 1)
GROUP BY s.TC0013, s.AC0016, s.TN0010, s.AI0018, s.TI0085, s.TN0014;

DELIMITER //
-- 新订单编号 and the client switches: 显示缺货产品 from parameter 110504003 (negative stock allowed) and 验证密码 (prepaid
-- payments ask for the password unless the login has no prepaid account).
CREATE OR REPLACE PROCEDURE poe_new_order_no(IN p_user varchar(40))
BEGIN
  DECLARE n int;
  UPDATE poe_order_seq SET next_no = next_no + 1000 WHERE id = 1;
  SELECT next_no INTO n FROM poe_order_seq WHERE id = 1;
  SELECT CONCAT('POS', DATE_FORMAT(NOW(), '%y%m%d'), 'S', n) AS 订单编号,
         IFNULL((SELECT CASE WHEN Objjc = '1' THEN '1' ELSE '0' END FROM tv_wfpcode_td0504 WHERE Objname = '110504003'), '0') AS 显示缺货产品,
         CASE WHEN EXISTS (SELECT 1 FROM poe_balance WHERE 类型 = 'distributor' AND 编号 = p_user) THEN '1' ELSE '0' END AS 验证密码;
END //

-- T0906_13: stores the uploaded order (tempinto = header WFPUSER_T0404, tempinto1 = lines WFPUSER_T0408, tempinto2 =
-- payment 订单编号/支付方式/金额). Refuses (errmsg, then the lines at fault) an order number already stored, lines above
-- the sellable stock (unless negative stock is allowed) and a prepaid payment above the balance; a prepaid payment
-- is taken from the ordering distributor's account (EC0139) when it has one, else from the member's (客户编码), as the
-- client checks the password of the one or the other. Success: 提示, the payment, the receipt lines and the receipt
-- header.
CREATE OR REPLACE PROCEDURE poe_submit(IN p_ip varchar(60), IN p_user varchar(40))
BEGIN
  DECLARE v_no varchar(40);
  DECLARE v_paid decimal(18,2);
  DECLARE v_way varchar(20);
  DECLARE v_cust varchar(40);
  DECLARE v_dist varchar(40);
  DECLARE v_type varchar(20);
  DECLARE v_key varchar(40);
  DECLARE v_balance decimal(18,2);
  DECLARE v_negative varchar(10);
  DECLARE v_bad int;
  DECLARE v_wh varchar(40);
  SELECT AC0018, CAST(IFNULL(AM0030, 0) AS decimal(18,2)), IFNULL(EC0151, ''), IFNULL(EC0139, '')
    INTO v_no, v_paid, v_cust, v_dist FROM tempinto LIMIT 1;
  SELECT IFNULL(MAX(支付方式), '') INTO v_way FROM tempinto2;
  SELECT IFNULL((SELECT Objjc FROM tv_wfpcode_td0504 WHERE Objname = '110504003'), '0') INTO v_negative;
  -- a line without a warehouse (the POS adds lines before its warehouse is copied to the order) takes the order's
  SELECT IFNULL(AC0016, '') INTO v_wh FROM tempinto LIMIT 1;
  DROP TEMPORARY TABLE IF EXISTS poe_lines;
  CREATE TEMPORARY TABLE poe_lines AS
    SELECT t.*, IF(IFNULL(t.AC0016, '') = '', v_wh, t.AC0016) AS 仓库 FROM tempinto1 t;
  DROP TEMPORARY TABLE IF EXISTS poe_need;
  CREATE TEMPORARY TABLE poe_need AS
    SELECT t.TC0013, t.仓库 AS AC0016, SUM(CAST(t.EI0734 AS SIGNED)) AS 数量 FROM poe_lines t GROUP BY t.TC0013, t.仓库;
  SELECT COUNT(*) INTO v_bad FROM poe_need n LEFT JOIN poe_stock s ON s.TC0013 = n.TC0013 AND s.AC0016 = n.AC0016
    WHERE n.数量 > IFNULL(s.可销库存, 0);
  IF v_no IS NULL OR EXISTS (SELECT 1 FROM poe_order WHERE 订单编号 = v_no) THEN
    SELECT CONCAT('订单编号已存在：', IFNULL(v_no, '')) AS errmsg;
  ELSEIF v_bad > 0 AND v_negative <> '1' THEN
    SELECT '仓库库存不足' AS errmsg;
    SELECT n.TC0013, n.AC0016, n.数量 AS 订货数量, IFNULL(s.可销库存, 0) AS 可销库存 FROM poe_need n
      LEFT JOIN poe_stock s ON s.TC0013 = n.TC0013 AND s.AC0016 = n.AC0016 WHERE n.数量 > IFNULL(s.可销库存, 0);
  ELSE
    IF v_way = 'cash' THEN
      SET v_type = IF(EXISTS (SELECT 1 FROM poe_balance WHERE 类型 = 'distributor' AND 编号 = v_dist), 'distributor', 'customer');
      SET v_key = IF(v_type = 'customer', v_cust, v_dist);
      SELECT IFNULL(MAX(AM0002), 0) INTO v_balance FROM poe_balance WHERE 类型 = v_type AND 编号 = v_key;
    END IF;
    IF v_way = 'cash' AND v_balance < v_paid THEN
      SELECT CONCAT('预付款余额不足：余额', v_balance, '，需付', v_paid) AS errmsg;
    ELSE
      IF v_way = 'cash' THEN
        UPDATE poe_balance SET AM0002 = AM0002 - v_paid WHERE 类型 = v_type AND 编号 = v_key;
      END IF;
      INSERT INTO poe_order (订单编号, 下单类型, 分销商编号, 客户编码, 仓库编号, 店铺代码, 收货人, 收货人手机, 电话, 省, 地址, 邮编, 买家ID,
                             快递公司, 付款方式, 产品总价, 应收金额, 实收金额, 优惠金额, 总数量, 业务员, 操作员, 备注, 客户端IP)
      SELECT AC0018, TD0425, EC0139, EC0151, AC0016, AD0527, AC0020, EC0514, EC0141, ED1000, EC0142, EC0516, AC0543,
             AD0006, AD0510, IFNULL(EM0945, 0), IFNULL(AM0060, 0), IFNULL(AM0030, 0), IFNULL(TM0034, 0),
             (SELECT IFNULL(SUM(CAST(EI0734 AS SIGNED)), 0) FROM tempinto1), TC0359, IFNULL(TC0114, p_user), AC0550, p_ip
      FROM tempinto LIMIT 1;
      INSERT INTO poe_order_line (订单编号, 产品明细编号, 仓库编号, 产品名称, 规格, 条形码, 数量, 单价)
      SELECT v_no, TC0013, 仓库, EC0155, EC0123, AC2037, CAST(EI0734 AS SIGNED), CAST(IFNULL(AM0024, 0) AS decimal(18,2)) FROM poe_lines;
      INSERT INTO poe_payment (订单编号, 支付方式, 金额)
      SELECT v_no, 支付方式, CASE WHEN 支付方式 = 'cash' THEN v_paid ELSE CAST(IFNULL(NULLIF(金额, ''), '0') AS decimal(18,2)) END FROM tempinto2;
      SELECT '下单成功' AS 提示, v_no AS 订单编号;
      SELECT 订单编号, 支付方式, 金额 FROM poe_payment WHERE 订单编号 = v_no;
      SELECT 订单编号, 产品名称, 产品明细编号, 规格, 数量, 条形码, 单价, 数量 * 单价 AS 小计 FROM poe_order_line WHERE 订单编号 = v_no ORDER BY id;
      SELECT 订单编号, 应收金额, 实收金额, 优惠金额, 操作员 FROM poe_order WHERE 订单编号 = v_no;
    END IF;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS poe_need;
  DROP TEMPORARY TABLE IF EXISTS poe_lines;
END //
DELIMITER ;

DELETE FROM wfpserver.sys_catalog WHERE Part = 'PelnoTix.OrderEntry.Pos';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0906_10', 'Select',
 'CALL AGT_TRAD.poe_new_order_no(@SYSUser)',
 'PelnoTix.OrderEntry.Pos', '新订单编号、显示缺货产品、预付款验证密码'),
('WT_USR_T0904_99', 'Select',
 'SELECT AM0002 FROM AGT_TRAD.poe_balance WHERE 类型 = ''distributor'' AND 编号 = @经销商编号 AND 密码 = @密码',
 'PelnoTix.OrderEntry.Pos', '分销商预付款余额(账号+密码)'),
('WT_USR_T0904_102', 'Select',
 'SELECT AM0002 FROM AGT_TRAD.poe_balance WHERE 类型 = ''customer'' AND 编号 = @客户编号 AND 密码 = @密码',
 'PelnoTix.OrderEntry.Pos', '会员预付款余额(客户编号+密码)'),
('WT_USR_T0906_12', 'Select',
 'SELECT objid, 功能说明, 热键, 键值 FROM AGT_TRAD.poe_hotkey ORDER BY objid',
 'PelnoTix.OrderEntry.Pos', 'POS快捷键'),
('WT_USR_T0906_13', 'Select',
 'CALL AGT_TRAD.poe_submit(@wfpip, @SYSUser)',
 'PelnoTix.OrderEntry.Pos', 'POS/下单提交订单(上传表头、明细、支付)'),
('WT_USR_T0906_15_01', 'Select',
 'SELECT 订单编号, 下单时间, 下单类型, 应收金额, 实收金额, 优惠金额, 总数量, 付款方式, 操作员 FROM (SELECT o.*, ROW_NUMBER() OVER (ORDER BY o.下单时间 DESC) AS rn FROM AGT_TRAD.poe_order o WHERE o.操作员 = @SYSUser AND (IFNULL(@keyWord, '''') = '''' OR o.订单编号 LIKE CONCAT(''%'', @keyWord, ''%'')) AND o.下单时间 >= IFNULL(COALESCE(STR_TO_DATE(@fromTime, ''%Y-%m-%d %H:%i:%s''), STR_TO_DATE(@fromTime, ''%Y/%m/%d %H:%i:%s''), STR_TO_DATE(@fromTime, ''%m/%d/%Y %H:%i:%s''), STR_TO_DATE(@fromTime, ''%c/%e/%Y %r'')), ''1900-01-01'') AND o.下单时间 <= IFNULL(COALESCE(STR_TO_DATE(@toTime, ''%Y-%m-%d %H:%i:%s''), STR_TO_DATE(@toTime, ''%Y/%m/%d %H:%i:%s''), STR_TO_DATE(@toTime, ''%m/%d/%Y %H:%i:%s''), STR_TO_DATE(@toTime, ''%c/%e/%Y %r'')), ''2999-12-31'')) x WHERE rn > (CAST(@pagenum AS SIGNED) - 1) * CAST(@pagesize AS SIGNED) AND rn <= CAST(@pagenum AS SIGNED) * CAST(@pagesize AS SIGNED) ORDER BY rn',
 'PelnoTix.OrderEntry.Pos', '补打小票:按关键字、时间段分页查订单'),
('WT_USR_T0906_17', 'Select',
 'SELECT 模板文件 FROM AGT_TRAD.poe_template WHERE 模板编号 = ''pos001'' AND (操作员 = @SYSUser OR 操作员 = '''') ORDER BY 操作员 = '''' LIMIT 1',
 'PelnoTix.OrderEntry.Pos', '下载小票模板(用户的,没有时公共的)'),
('WT_USR_T0906_18', 'Select',
 'INSERT INTO AGT_TRAD.poe_template (操作员, 模板编号, 模板名称, TC0366, 模板文件, 更新时间) SELECT @SYSUser, 模板编号, 模板名称, TC0366, 模板文件, NOW() FROM tempinto ON DUPLICATE KEY UPDATE 模板名称 = VALUES(模板名称), TC0366 = VALUES(TC0366), 模板文件 = VALUES(模板文件), 更新时间 = NOW(); SELECT ''成功'' AS 提示',
 'PelnoTix.OrderEntry.Pos', '上传小票模板(上传表:模板文件,模板编号,模板名称,操作员,TC0366)'),
('WT_USR_T0906_19', 'Select',
 'SELECT 模板文件 FROM AGT_TRAD.poe_template WHERE 模板编号 = ''pos001'' AND 操作员 = ''''',
 'PelnoTix.OrderEntry.Pos', '下载公共小票模板'),
('WT_USR_T0906_20', 'Select',
 'SELECT objname, objjc FROM AGT_TRAD.poe_payway ORDER BY 排序',
 'PelnoTix.OrderEntry.Pos', '支付方式'),
('WT_USR_T0906_21', 'Select',
 'SELECT objname, objjc FROM AGT_TRAD.poe_salesman WHERE 所属账号 = @WFPUSER ORDER BY 排序',
 'PelnoTix.OrderEntry.Pos', '当前登录账号的业务员'),
('WT_USR_T0906_22', 'Select',
 'SELECT 参数, 参数值 FROM AGT_TRAD.poe_param ORDER BY 参数',
 'PelnoTix.OrderEntry.Pos', 'POS参数'),
('WT_USR_T0906_23', 'Select',
 'UPDATE AGT_TRAD.poe_param SET 参数值 = CASE 参数 WHEN ''混合支付输入密码'' THEN IFNULL(@混合支付是否输入用户密码, 参数值) WHEN ''改价小于原价'' THEN IFNULL(@改价小于原价, 参数值) WHEN ''pos是否打印'' THEN IFNULL(@pos是否打印, 参数值) ELSE 参数值 END; SELECT ''1'' AS 提示',
 'PelnoTix.OrderEntry.Pos', '保存POS参数'),
('WT_USR_T0906_24', 'Select',
 'SELECT l.订单编号, l.产品名称, l.产品明细编号, l.规格, l.数量, l.条形码, l.单价, l.数量 * l.单价 AS 小计 FROM AGT_TRAD.poe_order_line l WHERE l.订单编号 = @订单编码 ORDER BY l.id; SELECT o.订单编号, o.应收金额, o.实收金额, o.优惠金额, o.客户编码 AS 会员编号, o.操作员, o.总数量 FROM AGT_TRAD.poe_order o WHERE o.订单编号 = @订单编码',
 'PelnoTix.OrderEntry.Pos', '小票数据:明细、表头'),
('WT_USR_T0906_26', 'Select',
 'SELECT AC0001, EC0139 FROM AGT_TRAD.tv_wfpuser_t0102 WHERE LOWER(AC0001) = LOWER(@登录账号)',
 'PelnoTix.OrderEntry.Pos', '登录账号对应的分销商');
