-- MeldeNix: waybill pre-assignment (预分配单号) data of the WFP server: the business tables in demo000001
-- (couriers, orders, lookups, interface addresses, local number pool, newest client version), the procedures
-- behind them and the catalog rows WT_USR_T2014_02 ... _38 that MeldeNix's DAL calls (every reply's rows are in
-- Tables[1]). Re-runnable: drops and creates its own tables and procedures, replaces its own catalog rows.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS demo000001 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE demo000001;

-- Couriers (物流公司) as TelraVo's lookup lists them: objname is the value, objjc the name shown; name/pwd/... are
-- the courier account fields each plug-in reads in IsValidateCaptcha.
DROP TABLE IF EXISTS yfp_express;
CREATE TABLE yfp_express (
  序号 INT NOT NULL,
  objname VARCHAR(50) NOT NULL PRIMARY KEY,
  objjc VARCHAR(50) NOT NULL,
  name VARCHAR(100) NULL, pwd VARCHAR(100) NULL, pwd2 VARCHAR(100) NULL, pwd3 VARCHAR(200) NULL,
  name3 VARCHAR(100) NULL, name4 VARCHAR(100) NULL, name5 VARCHAR(100) NULL
);

-- Orders to pre-assign. 来源: '预处理' (WT_USR_T2014_04, pre-handle flavour) or '处理中' (WT_USR_T2014_16, handle
-- flavour); 选中 = 1 marks the rows the user selected in that work table. The print flavour sends its selected
-- 订单编号 with the request instead.
DROP TABLE IF EXISTS yfp_order;
CREATE TABLE yfp_order (
  订单编号 VARCHAR(50) NOT NULL PRIMARY KEY,
  来源 VARCHAR(10) NOT NULL DEFAULT '预处理',
  选中 INT NOT NULL DEFAULT 0,
  店名 VARCHAR(100) NULL, 平台名称 VARCHAR(50) NULL, 淘系 VARCHAR(10) NULL, 子订单编号 VARCHAR(200) NULL, 流水号 VARCHAR(50) NULL,
  物流公司 VARCHAR(50) NULL, 快递单号 VARCHAR(50) NULL, 处理状态 VARCHAR(10) NULL, 交易状态 VARCHAR(10) NULL,
  发件人姓名 VARCHAR(50) NULL, 发件人手机 VARCHAR(30) NULL, 发件人电话 VARCHAR(30) NULL, 发件人邮编 VARCHAR(10) NULL,
  发件人地址 VARCHAR(200) NULL, 寄件人省 VARCHAR(30) NULL, 寄件人市 VARCHAR(30) NULL, 寄件人县 VARCHAR(30) NULL,
  收货人 VARCHAR(50) NULL, 手机 VARCHAR(30) NULL, 电话 VARCHAR(30) NULL, 邮政编码 VARCHAR(10) NULL,
  买家地址 VARCHAR(200) NULL, 省 VARCHAR(30) NULL, 市 VARCHAR(30) NULL, 县 VARCHAR(30) NULL,
  商品名称 VARCHAR(200) NULL, 重量 VARCHAR(20) NULL, 成交价格 VARCHAR(20) NULL, 运费 VARCHAR(20) NULL,
  订单总金额 VARCHAR(20) NULL, 代收货款 VARCHAR(20) NULL, 其他备注 VARCHAR(200) NULL,
  原寄地代码 VARCHAR(20) NULL, 目的地代码 VARCHAR(20) NULL, 目的城市区号 VARCHAR(20) NULL, 走货方式 VARCHAR(20) NULL,
  分拣编码 VARCHAR(20) NULL, 大头笔 VARCHAR(100) NULL,
  -- label and sorting fields of HTKY (收件地 ... 发件地) and YD (its pdf_info: 二维码信息 ... 韵达运单编号)
  收件地 VARCHAR(100) NULL, 收件地代码 VARCHAR(20) NULL, 集包地 VARCHAR(100) NULL, 发件地 VARCHAR(100) NULL,
  二维码信息 VARCHAR(500) NULL, 始发网点 VARCHAR(100) NULL, 韵达条形码 VARCHAR(50) NULL, 邮包类型 VARCHAR(20) NULL,
  代签人 VARCHAR(50) NULL, 韵达运单编号 VARCHAR(50) NULL
);

-- 业务类型 (WT_USR_T2014_10), 快件种类 (WT_USR_T2014_12) and 付款方式 (WT_USR_T2014_20) per courier code.
DROP TABLE IF EXISTS yfp_logicstype;
CREATE TABLE yfp_logicstype (express VARCHAR(10) NOT NULL, 序号 INT NOT NULL, objname VARCHAR(20) NOT NULL, objjc VARCHAR(50) NOT NULL);
DROP TABLE IF EXISTS yfp_expresstype;
CREATE TABLE yfp_expresstype (express VARCHAR(10) NOT NULL, logicsType VARCHAR(20) NOT NULL, 序号 INT NOT NULL, objname VARCHAR(20) NOT NULL, objjc VARCHAR(50) NOT NULL);
DROP TABLE IF EXISTS yfp_paymethod;
CREATE TABLE yfp_paymethod (express VARCHAR(10) NOT NULL, 序号 INT NOT NULL, objname VARCHAR(20) NOT NULL, objjc VARCHAR(50) NOT NULL);

-- Courier interface addresses (WT_USR_T2014_14) in the order each plug-in reads them; type is SF's 0 (内网) /
-- 1 (外网). ZJS reads its third row as the signature of its upload.
DROP TABLE IF EXISTS yfp_interface;
CREATE TABLE yfp_interface (express VARCHAR(10) NOT NULL, type VARCHAR(5) NOT NULL DEFAULT '0', 序号 INT NOT NULL, 接口地址 VARCHAR(300) NOT NULL);

-- Local number pool (本地号源) per courier (lup_express = yfp_express.objname). 状态 0 free, 1 used.
DROP TABLE IF EXISTS yfp_localnum;
CREATE TABLE yfp_localnum (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  express VARCHAR(50) NOT NULL,
  单号 VARCHAR(50) NOT NULL,
  状态 INT NOT NULL DEFAULT 0,
  订单编号 VARCHAR(50) NULL,
  IP VARCHAR(50) NULL,
  使用时间 DATETIME NULL,
  UNIQUE KEY (express, 单号)
);

-- Newest client version (WT_USR_T2014_08).
DROP TABLE IF EXISTS yfp_version;
CREATE TABLE yfp_version (版本号 VARCHAR(30) NOT NULL);

INSERT INTO yfp_version VALUES ('1.0.0.0');

-- YZ001 (【云栈】): app key, secret and session of the app in stubs/TaobaoRouter's seed.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd, pwd2, pwd3, name3, name4, name5) VALUES
(1, 'EMS001', 'EMS', 'ems_account', 'ems_secret', NULL, NULL, NULL, NULL, NULL),
(2, 'SF001', '顺丰速运', '7550000001', 'sf_checkword', NULL, NULL, '7550000099', NULL, NULL),
(3, 'ST001', '申通快递', 'sto_customer', NULL, NULL, NULL, NULL, 'sto_site', NULL),
(4, 'YTO001', '圆通速递', 'K10101010', 'yto_partner_key', NULL, NULL, NULL, NULL, NULL),
(5, 'ZJS001', '宅急送', 'zjs_client', 'zjs_secret', NULL, NULL, NULL, NULL, NULL),
(6, 'YZ001', '【云栈】中通快递', NULL, '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', NULL, NULL, 'ZTO');

INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES
('EMS', 1, '1', '标准快递'), ('EMS', 2, '2', '代收货款'),
('SF', 1, '1', '标准快递'), ('SF', 2, '2', '顺丰特惠'),
('ST', 1, '1', '标准快递'), ('YTO', 1, '1', '标准快递'), ('ZJS', 1, '1', '标准快递'), ('YZ', 1, '1', '标准快递');

INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES
('EMS', '1', 1, '1', '标准快递'), ('EMS', '1', 2, '2', '经济快递'), ('EMS', '2', 1, '1', '标准快递'),
('SF', '1', 1, '1', '普通件'), ('SF', '2', 1, '1', '普通件'),
('ST', '1', 1, '1', '普通件'), ('YTO', '1', 1, '1', '普通件'), ('ZJS', '1', 1, '1', '普通件'), ('YZ', '1', 1, '1', '普通件');

INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES
('EMS', 1, '1', '寄方付'),
('SF', 1, '1', '寄方付'), ('SF', 2, '2', '收方付'), ('SF', 3, '3', '第三方付'),
('ST', 1, '1', '寄方付'), ('YTO', 1, '1', '寄方付'), ('ZJS', 1, '1', '寄方付'), ('YZ', 1, '1', '寄方付');

-- The courier stand-ins of stubs/Couriers (ports 8801-8809 of this machine).
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES
('SF', '0', 1, 'http://127.0.0.1:8802/sf/query'),
('SF', '1', 1, 'http://127.0.0.1:8802/sf/query'),
('ST', '0', 1, 'http://127.0.0.1:8803/sto/apply'),
('ST', '0', 2, 'http://127.0.0.1:8803/sto/create'),
('YTO', '0', 1, 'http://127.0.0.1:8804/yto/mailno'),
('YTO', '0', 2, 'http://127.0.0.1:8804/yto/order'),
('ZJS', '0', 1, 'http://127.0.0.1:8805/zjs/get'),
('ZJS', '0', 2, 'http://127.0.0.1:8805/zjs/upload'),
('ZJS', '0', 3, 'zjs_signature');

INSERT INTO yfp_localnum (express, 单号) VALUES
('ST001', '368000000001'), ('ST001', '368000000002'),
('YZ001', '530000000001'), ('YZ001', '530000000002'), ('YZ001', '530000000003');

INSERT INTO yfp_order (订单编号, 来源, 选中, 店名, 平台名称, 淘系, 子订单编号, 流水号, 物流公司, 快递单号, 处理状态, 交易状态,
  发件人姓名, 发件人手机, 发件人电话, 发件人邮编, 发件人地址, 寄件人省, 寄件人市, 寄件人县,
  收货人, 手机, 电话, 邮政编码, 买家地址, 省, 市, 县, 商品名称, 重量, 成交价格, 运费, 订单总金额, 代收货款, 其他备注) VALUES
('YF0001', '预处理', 1, '演示店', '淘宝', '1', '3100000001', 'T0001', '顺丰速运', '', '3', '1',
  '王发货', '13800000001', '', '518000', '科技园一路1号', '广东省', '深圳市', '南山区',
  '李收货', '13900000001', '', '100000', '朝阳路2号', '北京', '北京市', '朝阳区', '保温杯', '0.5', '59.00', '0', '59.00', '0', ''),
('YF0002', '预处理', 1, '演示店', '淘宝', '1', '3100000002', 'T0002', '顺丰速运', '', '3', '1',
  '王发货', '13800000001', '', '518000', '科技园一路1号', '广东省', '深圳市', '南山区',
  '赵收货', '13900000002', '', '200000', '南京路3号', '上海', '上海市', '黄浦区', '茶叶', '1.0', '128.00', '0', '128.00', '0', ''),
('YF0003', '处理中', 1, '演示店', '淘宝', '1', '3100000003', 'T0003', '顺丰速运', '', '3', '1',
  '王发货', '13800000001', '', '518000', '科技园一路1号', '广东省', '深圳市', '南山区',
  '钱收货', '13900000003', '', '310000', '西湖路4号', '浙江省', '杭州市', '西湖区', '丝巾', '0.2', '88.00', '0', '88.00', '0', ''),
('YF0004', '处理中', 1, '演示店', '淘宝', '1', '3100000004', 'T0004', '顺丰速运', '', '3', '11',
  '王发货', '13800000001', '', '518000', '科技园一路1号', '广东省', '深圳市', '南山区',
  '孙收货', '13900000004', '', '610000', '春熙路5号', '四川省', '成都市', '锦江区', '火锅底料', '2.0', '45.00', '0', '45.00', '45.00', '');

DELIMITER $$

-- WT_USR_T2014_04 / _16 / _38: the orders of one flavour. With an uploaded table (the print flavour's selected orders,
-- temporary table tempinto with column 订单编号) those orders, and those of QualeNo's print screen (view qn_yfp_order of
-- QualeNo/sql, when loaded: the columns it shares with yfp_order); otherwise the selected rows of 来源 p_来源 (any
-- 来源 when NULL). _38 (the 【云栈】 columns 平台名称/淘系/子订单编号) is handed the dialog's own orders by every flavour.
CREATE OR REPLACE PROCEDURE pr_yfp_订单列表(IN p_来源 VARCHAR(10))
BEGIN
  DECLARE v_upload INT DEFAULT 1;
  DECLARE v_cols TEXT;
  BEGIN
    DECLARE CONTINUE HANDLER FOR 1146 SET v_upload = 0;
    DO (SELECT COUNT(*) FROM tempinto);
  END;
  IF v_upload = 1 THEN
    DROP TEMPORARY TABLE IF EXISTS yfp_list;
    CREATE TEMPORARY TABLE yfp_list LIKE yfp_order;
    INSERT INTO yfp_list SELECT o.* FROM yfp_order o WHERE o.订单编号 IN (SELECT 订单编号 FROM tempinto);
    SELECT GROUP_CONCAT(CONCAT('`', COLUMN_NAME, '`') ORDER BY ORDINAL_POSITION) INTO v_cols FROM information_schema.COLUMNS
     WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'qn_yfp_order' AND COLUMN_NAME IN
       (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'yfp_order');
    IF v_cols IS NOT NULL THEN
      EXECUTE IMMEDIATE CONCAT('INSERT INTO yfp_list (', v_cols, ') SELECT ', v_cols, ' FROM qn_yfp_order',
        ' WHERE 订单编号 IN (SELECT 订单编号 FROM tempinto) AND 订单编号 NOT IN (SELECT 订单编号 FROM yfp_order)');
    END IF;
    SELECT * FROM yfp_list ORDER BY 订单编号;
    DROP TEMPORARY TABLE yfp_list;
  ELSE
    SELECT o.* FROM yfp_order o WHERE (p_来源 IS NULL OR o.来源 = p_来源) AND o.选中 = 1 ORDER BY o.订单编号;
  END IF;
END$$

-- WT_USR_T2014_06 / _18: saves the numbers of the uploaded table (tempinto) into the orders (yfp_order, and QualeNo's
-- through its qn_yfp_save when QualeNo/sql is loaded) and returns the rows saved into an order of either.
-- Its columns depend on the courier: ST sends STO's create result (orderno, billno), the others order rows
-- (订单编号, 快递单号; SF adds 原寄地代码/目的地代码, ZJS 目的城市区号/走货方式/分拣编码, HTKY its sorting details,
-- YD its label fields). Numbers of the local pool p_lup_express (TTKDEX and ST pass it) saved here are marked used.
CREATE OR REPLACE PROCEDURE pr_yfp_保存单号(IN p_express VARCHAR(20), IN p_lup_express VARCHAR(50))
BEGIN
  DECLARE v_qn INT DEFAULT 0;
  DROP TEMPORARY TABLE IF EXISTS yfp_saved;
  CREATE TEMPORARY TABLE yfp_saved (订单编号 VARCHAR(50), 快递单号 VARCHAR(50), 原寄地代码 VARCHAR(20), 目的地代码 VARCHAR(20),
    目的城市区号 VARCHAR(20), 走货方式 VARCHAR(20), 分拣编码 VARCHAR(20), 大头笔 VARCHAR(100),
    收件地 VARCHAR(100), 收件地代码 VARCHAR(20), 集包地 VARCHAR(100), 发件地 VARCHAR(100),
    二维码信息 VARCHAR(500), 始发网点 VARCHAR(100), 韵达条形码 VARCHAR(50), 邮包类型 VARCHAR(20), 代签人 VARCHAR(50), 韵达运单编号 VARCHAR(50));
  IF p_express = 'ST' THEN
    INSERT INTO yfp_saved (订单编号, 快递单号) SELECT orderno, billno FROM tempinto WHERE IFNULL(billno, '') <> '';
  ELSEIF p_express = 'SF' THEN
    INSERT INTO yfp_saved (订单编号, 快递单号, 原寄地代码, 目的地代码)
      SELECT 订单编号, 快递单号, 原寄地代码, 目的地代码 FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  ELSEIF p_express = 'ZJS' THEN
    INSERT INTO yfp_saved (订单编号, 快递单号, 目的城市区号, 走货方式, 分拣编码)
      SELECT 订单编号, 快递单号, 目的城市区号, 走货方式, 分拣编码 FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  ELSEIF p_express = 'HTKY' THEN
    INSERT INTO yfp_saved (订单编号, 快递单号, 大头笔, 收件地, 目的地代码, 收件地代码, 集包地, 发件地, 原寄地代码)
      SELECT 订单编号, 快递单号, 大头笔, 收件地, 目的地代码, 收件地代码, 集包地, 发件地, 原寄地代码 FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  ELSEIF p_express = 'YD' THEN
    INSERT INTO yfp_saved (订单编号, 快递单号, 二维码信息, 始发网点, 韵达条形码, 邮包类型, 集包地, 收件地代码, 收件地, 代签人, 韵达运单编号)
      SELECT 订单编号, 快递单号, 二维码信息, 始发网点, 韵达条形码, 邮包类型, 集包地, 收件地代码, 收件地, 代签人, 韵达运单编号
        FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  ELSE
    INSERT INTO yfp_saved (订单编号, 快递单号) SELECT 订单编号, 快递单号 FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  END IF;
  UPDATE yfp_order o JOIN yfp_saved s ON s.订单编号 = o.订单编号
     SET o.快递单号 = s.快递单号,
         o.原寄地代码 = IFNULL(s.原寄地代码, o.原寄地代码), o.目的地代码 = IFNULL(s.目的地代码, o.目的地代码),
         o.目的城市区号 = IFNULL(s.目的城市区号, o.目的城市区号), o.走货方式 = IFNULL(s.走货方式, o.走货方式),
         o.分拣编码 = IFNULL(s.分拣编码, o.分拣编码), o.大头笔 = IFNULL(s.大头笔, o.大头笔),
         o.收件地 = IFNULL(s.收件地, o.收件地), o.收件地代码 = IFNULL(s.收件地代码, o.收件地代码),
         o.集包地 = IFNULL(s.集包地, o.集包地), o.发件地 = IFNULL(s.发件地, o.发件地),
         o.二维码信息 = IFNULL(s.二维码信息, o.二维码信息), o.始发网点 = IFNULL(s.始发网点, o.始发网点),
         o.韵达条形码 = IFNULL(s.韵达条形码, o.韵达条形码), o.邮包类型 = IFNULL(s.邮包类型, o.邮包类型),
         o.代签人 = IFNULL(s.代签人, o.代签人), o.韵达运单编号 = IFNULL(s.韵达运单编号, o.韵达运单编号);
  SELECT COUNT(*) INTO v_qn FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = 'qn_yfp_save'
     AND EXISTS (SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'qn_yfp_order');
  IF v_qn > 0 THEN
    CALL qn_yfp_save();
    DELETE FROM yfp_saved WHERE 订单编号 NOT IN (SELECT 订单编号 FROM yfp_order) AND 订单编号 NOT IN (SELECT 订单编号 FROM qn_yfp_order);
  ELSE
    DELETE FROM yfp_saved WHERE 订单编号 NOT IN (SELECT 订单编号 FROM yfp_order);
  END IF;
  UPDATE yfp_localnum l JOIN yfp_saved s ON s.快递单号 = l.单号
     SET l.状态 = 1, l.订单编号 = s.订单编号, l.使用时间 = IFNULL(l.使用时间, NOW())
   WHERE l.express = p_lup_express;
  SELECT s.* FROM yfp_saved s ORDER BY s.订单编号;
  DROP TEMPORARY TABLE yfp_saved;
END$$

-- WT_USR_T2014_30: the local number pool of courier p_express for the uploaded orders (tempinto).
-- bz '0': Tables[1] 本地数量 (free numbers) and 单号 (the first free ones, one per order, comma separated),
-- Tables[2] those numbers as 快递单号. bz '1': gives each order (by 订单编号) the next free number, marks it used
-- and returns 订单编号, 快递单号 of the orders served.
CREATE OR REPLACE PROCEDURE pr_yfp_本地号源(IN p_express VARCHAR(50), IN p_bz VARCHAR(5), IN p_IP VARCHAR(50))
BEGIN
  DECLARE v_orders INT DEFAULT 0;
  DECLARE v_free INT DEFAULT 0;
  DECLARE v_done INT DEFAULT 0;
  DECLARE v_order VARCHAR(50);
  DECLARE v_id INT;
  DECLARE cur CURSOR FOR SELECT CAST(订单编号 AS CHAR(50)) FROM tempinto ORDER BY 订单编号;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  SELECT COUNT(*) INTO v_orders FROM tempinto;
  SELECT COUNT(*) INTO v_free FROM yfp_localnum WHERE express = p_express AND 状态 = 0;
  IF p_bz = '0' THEN
    SELECT v_free AS 本地数量,
           IFNULL((SELECT GROUP_CONCAT(单号 ORDER BY id SEPARATOR ',') FROM
                    (SELECT id, 单号 FROM yfp_localnum WHERE express = p_express AND 状态 = 0 ORDER BY id LIMIT v_orders) f), '') AS 单号;
    SELECT 单号 AS 快递单号 FROM yfp_localnum WHERE express = p_express AND 状态 = 0 ORDER BY id LIMIT v_orders;
  ELSE
    DROP TEMPORARY TABLE IF EXISTS yfp_taken;
    CREATE TEMPORARY TABLE yfp_taken (订单编号 VARCHAR(50), 快递单号 VARCHAR(50));
    OPEN cur;
    l: LOOP
      FETCH cur INTO v_order;
      IF v_done = 1 THEN LEAVE l; END IF;
      SET v_id = NULL;
      SELECT id INTO v_id FROM yfp_localnum WHERE express = p_express AND 状态 = 0 ORDER BY id LIMIT 1;
      IF v_done = 1 OR v_id IS NULL THEN LEAVE l; END IF;
      UPDATE yfp_localnum SET 状态 = 1, 订单编号 = v_order, IP = p_IP, 使用时间 = NOW() WHERE id = v_id;
      INSERT INTO yfp_taken SELECT v_order, 单号 FROM yfp_localnum WHERE id = v_id;
    END LOOP;
    CLOSE cur;
    SELECT 订单编号, 快递单号 FROM yfp_taken ORDER BY 订单编号;
    DROP TEMPORARY TABLE yfp_taken;
  END IF;
END$$

-- WT_USR_T2014_32: stores the numbers a courier handed out (tempinto, column 快递单号) in the pool of p_express,
-- then takes p_numberSum numbers for the orders (those just stored first, then older free ones) and marks them
-- used. Tables[1] 信息 ('成功' or why not), Tables[2] the numbers taken as 快递单号.
CREATE OR REPLACE PROCEDURE pr_yfp_申请单号(IN p_express VARCHAR(50), IN p_numberSum VARCHAR(10), IN p_IP VARCHAR(50))
BEGIN
  DECLARE v_need INT DEFAULT CAST(IFNULL(p_numberSum, '0') AS SIGNED);
  DECLARE v_free INT DEFAULT 0;
  INSERT IGNORE INTO yfp_localnum (express, 单号) SELECT p_express, CAST(快递单号 AS CHAR(50)) FROM tempinto WHERE IFNULL(快递单号, '') <> '';
  SELECT COUNT(*) INTO v_free FROM yfp_localnum WHERE express = p_express AND 状态 = 0;
  IF v_free < v_need THEN
    SELECT CONCAT('号源不足: 需要', v_need, '个, 可用', v_free, '个') AS 信息;
  ELSE
    DROP TEMPORARY TABLE IF EXISTS yfp_taken;
    CREATE TEMPORARY TABLE yfp_taken AS
      SELECT l.id, l.单号 FROM yfp_localnum l
       WHERE l.express = p_express AND l.状态 = 0
       ORDER BY (l.单号 IN (SELECT CAST(快递单号 AS CHAR(50)) FROM tempinto)) DESC, l.id LIMIT v_need;
    UPDATE yfp_localnum l JOIN yfp_taken t ON t.id = l.id SET l.状态 = 1, l.IP = p_IP, l.使用时间 = NOW();
    SELECT '成功' AS 信息;
    SELECT 单号 AS 快递单号 FROM yfp_taken ORDER BY id;
    DROP TEMPORARY TABLE yfp_taken;
  END IF;
END$$

-- WT_USR_T2014_36: saves the 【云栈】 waybill numbers (tempinto: 快递单号, 订单编号, 大头笔, 子订单编号) into the orders;
-- bz '1' (numbers of the local pool) also marks them used in the pool of p_express. Returns the saved rows, or one
-- column 信息 when none of the rows matched an order.
CREATE OR REPLACE PROCEDURE pr_yfp_云栈保存(IN p_express VARCHAR(50), IN p_bz VARCHAR(5), IN p_IP VARCHAR(50))
BEGIN
  DECLARE v_n INT DEFAULT 0;
  DROP TEMPORARY TABLE IF EXISTS yfp_saved;
  CREATE TEMPORARY TABLE yfp_saved (订单编号 VARCHAR(50), 快递单号 VARCHAR(50), 大头笔 VARCHAR(100));
  INSERT INTO yfp_saved SELECT 订单编号, 快递单号, 大头笔 FROM tempinto WHERE IFNULL(订单编号, '') <> '' AND IFNULL(快递单号, '') <> '';
  UPDATE yfp_order o JOIN yfp_saved s ON s.订单编号 = o.订单编号 SET o.快递单号 = s.快递单号, o.大头笔 = s.大头笔;
  SELECT COUNT(*) INTO v_n FROM yfp_order o JOIN yfp_saved s ON s.订单编号 = o.订单编号;
  IF p_bz = '1' THEN
    UPDATE yfp_localnum l JOIN yfp_saved s ON s.快递单号 = l.单号
       SET l.状态 = 1, l.订单编号 = s.订单编号, l.IP = p_IP, l.使用时间 = NOW()
     WHERE l.express = p_express;
  END IF;
  IF v_n = 0 THEN
    SELECT '没有可保存的订单' AS 信息;
  ELSE
    SELECT o.订单编号, o.快递单号, o.大头笔 FROM yfp_order o JOIN yfp_saved s ON s.订单编号 = o.订单编号 ORDER BY o.订单编号;
  END IF;
  DROP TEMPORARY TABLE yfp_saved;
END$$

DELIMITER ;

USE wfpserver;
DELETE FROM sys_catalog WHERE Part = 'MeldeNix';
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T2014_02', 'Select', 'SELECT objname, objjc, name, pwd, pwd2, pwd3, name3, name4, name5 FROM AGT_TRAD.yfp_express ORDER BY 序号', 'MeldeNix', '预分配单号: 物流公司'),
('WT_USR_T2014_04', 'Select', 'CALL AGT_TRAD.pr_yfp_订单列表(''预处理'')', 'MeldeNix', '预分配单号: 订单(预处理, 打印)'),
('WT_USR_T2014_16', 'Select', 'CALL AGT_TRAD.pr_yfp_订单列表(''处理中'')', 'MeldeNix', '预分配单号: 订单(处理中)'),
('WT_USR_T2014_06', 'Select', 'CALL AGT_TRAD.pr_yfp_保存单号(@express, @lup_express)', 'MeldeNix', '预分配单号: 保存单号(预处理, 打印)'),
('WT_USR_T2014_18', 'Select', 'CALL AGT_TRAD.pr_yfp_保存单号(@express, @lup_express)', 'MeldeNix', '预分配单号: 保存单号(处理中)'),
('WT_USR_T2014_08', 'Select', 'SELECT 版本号 FROM AGT_TRAD.yfp_version', 'MeldeNix', '预分配单号: 最新版本'),
('WT_USR_T2014_10', 'Select', 'SELECT objname, objjc FROM AGT_TRAD.yfp_logicstype WHERE express = @express ORDER BY 序号', 'MeldeNix', '预分配单号: 业务类型'),
('WT_USR_T2014_12', 'Select', 'SELECT objname, objjc FROM AGT_TRAD.yfp_expresstype WHERE express = @express AND logicsType = @logicsType ORDER BY 序号', 'MeldeNix', '预分配单号: 快件种类'),
('WT_USR_T2014_20', 'Select', 'SELECT objname, objjc FROM AGT_TRAD.yfp_paymethod WHERE express = @express ORDER BY 序号', 'MeldeNix', '预分配单号: 付款方式'),
('WT_USR_T2014_14', 'Select', 'SELECT 接口地址 FROM AGT_TRAD.yfp_interface WHERE express = @express AND (@type IS NULL OR type = @type) ORDER BY 序号', 'MeldeNix', '预分配单号: 接口地址'),
('WT_USR_T2014_30', 'Select', 'CALL AGT_TRAD.pr_yfp_本地号源(@lup_express, @bz, @IP)', 'MeldeNix', '预分配单号: 本地号源'),
('WT_USR_T2014_32', 'Select', 'CALL AGT_TRAD.pr_yfp_申请单号(@express, @numberSum, @IP)', 'MeldeNix', '预分配单号: 保存申请的单号'),
('WT_USR_T2014_36', 'Select', 'CALL AGT_TRAD.pr_yfp_云栈保存(@express, @bz, @IP)', 'MeldeNix', '预分配单号: 【云栈】保存单号'),
('WT_USR_T2014_38', 'Select', 'CALL AGT_TRAD.pr_yfp_订单列表(NULL)', 'MeldeNix', '预分配单号: 【云栈】订单信息');
