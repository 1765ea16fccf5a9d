-- PelnoTix.OrderInspection (订单验货): the orders, their lines, barcodes, sets and sorting lists that inspection reads, and what it
-- writes back (inspection records, boxes, parked quantities). PelnoTix.OrderWeight (订单称重) weighs the same orders (pt_order).
-- Business tables in demo000001 (prefix pt_); catalog rows Part 'PelnoTix.OrderInspection'. Re-runnable.
USE demo000001;

DROP TABLE IF EXISTS pt_order;
CREATE TABLE pt_order (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40) NOT NULL UNIQUE,
  快递单号 varchar(40) NOT NULL,
  快递公司 varchar(40) NULL,
  处理状态 varchar(20) NOT NULL DEFAULT '已确认',
  发货状态 varchar(20) NOT NULL DEFAULT '未发货',
  打印状态 varchar(20) NOT NULL DEFAULT '已打印',
  打印时间 datetime NULL,
  验货状态 varchar(60) NOT NULL DEFAULT '未验货',
  验货时间 datetime NULL,
  付款状态 varchar(20) NOT NULL DEFAULT '已付款',
  是否货到付款 varchar(10) NOT NULL DEFAULT 'False',
  配货员 varchar(40) NULL,
  配货员姓名 varchar(40) NULL,
  运费 decimal(10,2) NOT NULL DEFAULT 0,
  订单金额 decimal(10,2) NOT NULL DEFAULT 0,
  付款方式 varchar(20) NULL,
  外部订单状态 varchar(40) NULL,
  客服备注 varchar(200) NULL,
  仓库 varchar(40) NULL,
  是否挂起 varchar(10) NOT NULL DEFAULT 'False',
  买家ID varchar(40) NULL,
  收货人 varchar(40) NULL,
  订单净重 decimal(10,3) NOT NULL DEFAULT 0,
  订单毛重 decimal(10,3) NOT NULL DEFAULT 0,
  称重员 varchar(40) NULL,
  打包员 varchar(40) NULL,
  装箱员 varchar(40) NULL,
  称重时间 datetime NULL,
  应收快递费 decimal(10,2) NOT NULL DEFAULT 0,
  实付快递费 decimal(10,2) NULL
);

DROP TABLE IF EXISTS pt_order_item;
CREATE TABLE pt_order_item (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40) NOT NULL,
  类型 varchar(10) NOT NULL DEFAULT '单品',
  品牌 varchar(40) NULL,
  产品名称 varchar(100) NOT NULL,
  产品编号 varchar(40) NULL,
  产品明细编号 varchar(40) NOT NULL,
  相关产品编号 varchar(40) NOT NULL,
  规格 varchar(40) NULL,
  条形码 varchar(40) NOT NULL,
  销售单价 decimal(10,2) NOT NULL DEFAULT 0,
  订货数量 int NOT NULL,
  验货数量 int NOT NULL DEFAULT 0
);

-- 备用条形码:扫描它等于扫描该产品
DROP TABLE IF EXISTS pt_backup_barcode;
CREATE TABLE pt_backup_barcode (
  备用条形码 varchar(40) NOT NULL,
  产品明细编号 varchar(40) NOT NULL,
  相关产品编号 varchar(40) NOT NULL
);

-- 套装:条形码,及每套包含的单品数量
DROP TABLE IF EXISTS pt_suit;
CREATE TABLE pt_suit (
  产品明细编号 varchar(40) NOT NULL,
  套装条形码 varchar(40) NOT NULL,
  相关产品编号 varchar(40) NOT NULL,
  套装包含数量 int NOT NULL
);

-- 二次分拣单:分拣单号下各框放哪个订单
DROP TABLE IF EXISTS pt_sorting;
CREATE TABLE pt_sorting (
  分拣单号 varchar(40) NOT NULL,
  框号 int NOT NULL,
  订单编号 varchar(40) NOT NULL,
  配货员 varchar(40) NULL,
  PRIMARY KEY (分拣单号, 框号)
);

-- 验货参数(Objname 参数号, Objjc 1 开 0 关)与条码截取参数(CI0002 条码长度, CI0003 起始位置, CI0004 截取长度)
DROP TABLE IF EXISTS pt_param;
CREATE TABLE pt_param (
  Objname varchar(20) NOT NULL PRIMARY KEY,
  Objjc varchar(10) NOT NULL,
  说明 varchar(60) NULL
);
DROP TABLE IF EXISTS pt_barcode_cut;
CREATE TABLE pt_barcode_cut (
  CI0002 int NOT NULL,
  CI0003 int NOT NULL,
  CI0004 int NOT NULL
);

-- 可以手工修改验货数量的用户;配货员
DROP TABLE IF EXISTS pt_user_right;
CREATE TABLE pt_user_right (WFPUSER varchar(40) NOT NULL PRIMARY KEY);
DROP TABLE IF EXISTS pt_picker;
CREATE TABLE pt_picker (配货员 varchar(40) NOT NULL PRIMARY KEY, 姓名 varchar(40) NOT NULL);

-- 验货记录(排名、已验货订单查询)
DROP TABLE IF EXISTS pt_inspection;
CREATE TABLE pt_inspection (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  订单编号 varchar(40) NOT NULL,
  快递单号 varchar(40) NOT NULL,
  验货员 varchar(40) NOT NULL,
  配货员 varchar(40) NULL,
  产品数 int NOT NULL DEFAULT 0,
  验货方式 varchar(20) NOT NULL,
  验货时间 datetime NOT NULL,
  地址 varchar(200) NULL
);

-- 箱单
DROP TABLE IF EXISTS pt_box;
CREATE TABLE pt_box (
  EC0307 varchar(40) NOT NULL,
  AC0018 varchar(40) NOT NULL,
  EC0317 varchar(40) NULL,
  Objname varchar(40) NULL,
  TQ0001 datetime NULL,
  AM0024 varchar(20) NULL,
  TC0013 varchar(40) NOT NULL,
  TC0132 varchar(40) NULL,
  TQ0027 datetime NULL,
  Identify int NULL
);

INSERT INTO pt_order (订单编号, 快递单号, 快递公司, 打印时间, 配货员, 配货员姓名, 运费, 订单金额, 付款方式, 外部订单状态, 客服备注, 仓库, 买家ID, 收货人, 订单净重, 应收快递费) VALUES
('DD1001', 'YT9000000001', '圆通', '2026-12-13 09:00:00', 'P01', '张配货', 8, 167.00, '在线支付', '已付款', '', '主仓', 'buyer01', '王一', 1.200, 10),
('DD1002', 'YT9000000002', '圆通', '2026-12-13 09:00:00', 'P02', '李配货', 8, 59.00, '在线支付', '已付款', '', '主仓', 'buyer02', '王二', 0.800, 10),
('DD1003', 'YT9000000003', '圆通', '2026-12-13 09:00:00', 'P01', '张配货', 8, 36.00, '在线支付', '已付款', '', '主仓', 'buyer03', '王三', 0.300, 10),
('DD1004', 'YT9000000004', '圆通', '2026-12-13 09:00:00', 'P02', '李配货', 8, 36.00, '在线支付', '已付款', '', '主仓', 'buyer04', '王四', 0.300, 10),
('DD1005', 'YT9000000005', '圆通', '2026-12-13 09:00:00', 'P01', '张配货', 8, 72.00, '在线支付', '已付款', '', '主仓', 'buyer05', '王五', 0.600, 10),
('DD1006', 'YT9000000006', '中通', '2026-12-13 10:00:00', 'P01', '张配货', 8, 99.00, '在线支付', '已付款', '', '主仓', 'buyer06', '王六', 1.000, 10),
('DD1007', 'YT9000000007', '中通', '2026-12-13 10:00:00', 'P02', '李配货', 8, 99.00, '在线支付', '已付款', '', '主仓', 'buyer07', '王七', 1.000, 10),
('DD1008', 'YT9000000008', '中通', '2026-12-13 10:00:00', 'P01', '张配货', 8, 99.00, '在线支付', '已付款', '', '主仓', 'buyer08', '王八', 1.000, 10);
-- 未打印、已作废的订单(验货时被拒绝)
INSERT INTO pt_order (订单编号, 快递单号, 快递公司, 打印状态, 处理状态, 配货员, 配货员姓名, 订单金额, 仓库, 收货人, 订单净重) VALUES
('DD1009', 'YT9000000009', '中通', '未打印', '已确认', 'P01', '张配货', 20, '主仓', '王九', 0.500),
('DD1010', 'YT9000000010', '中通', '已打印', '已作废', 'P01', '张配货', 20, '主仓', '王十', 0.500);

INSERT INTO pt_order_item (订单编号, 类型, 品牌, 产品名称, 产品编号, 产品明细编号, 相关产品编号, 规格, 条形码, 销售单价, 订货数量) VALUES
('DD1001', '单品', '示例', '保温杯', 'CP01', 'CP01-01', 'CP01-01', '500ml', '6900000000011', 49.00, 2),
('DD1001', '单品', '示例', '毛巾', 'CP02', 'CP02-01', 'CP02-01', '白色', '6900000000028', 23.00, 1),
('DD1001', '套装', '示例', '【拆】茶具套装-茶壶', 'CP09', 'TZ01-01', 'CP03-01', '套', '6900000000035', 23.00, 1),
('DD1001', '套装', '示例', '【拆】茶具套装-茶杯', 'CP09', 'TZ01-01', 'CP04-01', '套', '6900000000042', 11.50, 2),
('DD1002', '单品', '示例', '毛巾', 'CP02', 'CP02-01', 'CP02-01', '白色', '6900000000028', 23.00, 1),
('DD1002', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 12.00, 3),
('DD1003', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 12.00, 3),
('DD1004', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 12.00, 3),
('DD1005', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 12.00, 2),
('DD1005', '单品', '示例', '毛巾', 'CP02', 'CP02-01', 'CP02-01', '白色', '6900000000028', 24.00, 2),
('DD1006', '单品', '示例', '保温杯', 'CP01', 'CP01-01', 'CP01-01', '500ml', '6900000000011', 49.50, 2),
('DD1007', '单品', '示例', '保温杯', 'CP01', 'CP01-01', 'CP01-01', '500ml', '6900000000011', 49.50, 2),
('DD1008', '单品', '示例', '保温杯', 'CP01', 'CP01-01', 'CP01-01', '500ml', '6900000000011', 49.50, 2),
('DD1009', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 10.00, 2),
('DD1010', '单品', '示例', '牙刷', 'CP05', 'CP05-01', 'CP05-01', '软毛', '6900000000059', 10.00, 2);

INSERT INTO pt_backup_barcode VALUES ('BK0000000011', 'CP01-01', 'CP01-01');
INSERT INTO pt_suit VALUES ('TZ01-01', '6900000000097', 'CP03-01', 1), ('TZ01-01', '6900000000097', 'CP04-01', 2);
-- 二次分拣单 FJ2001:框1 DD1003,框2 DD1004,框3 DD1005
INSERT INTO pt_sorting VALUES ('FJ2001', 1, 'DD1003', 'P02'), ('FJ2001', 2, 'DD1004', 'P02'), ('FJ2001', 3, 'DD1005', 'P02');
INSERT INTO pt_param VALUES
('110505005', '0', '是否开启强制验货'), ('110505006', '0', '验货后自动发货'), ('110508006', '0', '验货成功发短信'),
('110502015', '0', '是否开启财务审核'), ('201310292', '0', '是否截取条码');
INSERT INTO pt_barcode_cut VALUES (18, 3, 13);
INSERT INTO pt_user_right VALUES ('edb_c001');
INSERT INTO pt_picker VALUES ('P01', '张配货'), ('P02', '李配货');
-- 其他验货员今天的记录(排名)
INSERT INTO pt_inspection (订单编号, 快递单号, 验货员, 配货员, 产品数, 验货方式, 验货时间) VALUES
('DD0901', 'YT8000000001', 'edb_a001', 'P01', 3, '普通验货', NOW()),
('DD0902', 'YT8000000002', 'edb_a001', 'P02', 1, '普通验货', NOW());

-- 验货的读取与提交
DROP PROCEDURE IF EXISTS pt_t1006_02;
DELIMITER //
CREATE PROCEDURE pt_t1006_02(p_no varchar(40), p_user varchar(40), p_mode varchar(20))
BEGIN
  DECLARE v_force varchar(10);
  SELECT CASE WHEN Objjc = '1' THEN 'True' ELSE 'False' END INTO v_force FROM pt_param WHERE Objname = '110505005';
  IF p_mode = '分拣' THEN
    SELECT 分拣单号, MAX(配货员) AS 配货员, COUNT(*) AS 订单数, v_force AS 是否开启强制验货
      FROM pt_sorting WHERE 分拣单号 = p_no GROUP BY 分拣单号;
    -- 每个条码一行:数量_框号 为 "(数量):框号," 的串,如 "(3):1,(2):3,"
    SELECT s.分拣单号, MIN(i.类型) AS 类型, MIN(i.产品名称) AS 产品名称, SUM(i.订货数量) AS 订货数量,
           CONCAT(GROUP_CONCAT(CONCAT('(', i.订货数量, '):', s.框号) ORDER BY s.框号 SEPARATOR ','), ',') AS 数量_框号,
           MIN(i.产品编号) AS 产品编号, MIN(i.规格) AS 规格, i.条形码, MIN(i.品牌) AS 品牌, CAST(0 AS int) AS 验货数量,
           MIN(i.相关产品编号) AS 相关产品编号, MIN(i.产品明细编号) AS 产品明细编号
      FROM pt_sorting s JOIN pt_order_item i ON i.订单编号 = s.订单编号
     WHERE s.分拣单号 = p_no GROUP BY s.分拣单号, i.条形码 ORDER BY i.条形码;
    SELECT b.备用条形码, b.产品明细编号, b.相关产品编号 FROM pt_backup_barcode b
     WHERE b.相关产品编号 IN (SELECT i.相关产品编号 FROM pt_sorting s JOIN pt_order_item i ON i.订单编号 = s.订单编号 WHERE s.分拣单号 = p_no);
    SELECT DISTINCT u.套装条形码 AS 条形码, u.产品明细编号 FROM pt_suit u WHERE 1 = 0;
    SELECT u.产品明细编号, u.相关产品编号, u.套装包含数量 FROM pt_suit u;
    SELECT s.框号, o.快递单号, o.订单编号 FROM pt_sorting s JOIN pt_order o ON o.订单编号 = s.订单编号 WHERE s.分拣单号 = p_no ORDER BY s.框号;
    SELECT WFPUSER FROM pt_user_right WHERE WFPUSER = p_user;
  ELSE
    SELECT o.订单编号, o.快递单号, o.处理状态, o.发货状态, o.打印状态, o.验货状态, o.付款状态, o.是否货到付款,
           v_force AS 是否开启强制验货, o.配货员, o.配货员姓名, o.运费, o.订单金额, o.付款方式
      FROM pt_order o WHERE o.快递单号 = p_no OR o.订单编号 = p_no;
    SELECT i.订单编号, i.类型, i.品牌, i.产品名称, i.产品编号, i.产品明细编号, i.相关产品编号, i.规格, i.条形码, i.销售单价,
           i.订货数量, i.验货数量, o.配货员, i.id, o.id AS id430
      FROM pt_order o JOIN pt_order_item i ON i.订单编号 = o.订单编号
     WHERE o.快递单号 = p_no OR o.订单编号 = p_no ORDER BY i.id;
    SELECT b.备用条形码, b.产品明细编号, b.相关产品编号 FROM pt_backup_barcode b
     WHERE b.相关产品编号 IN (SELECT i.相关产品编号 FROM pt_order o JOIN pt_order_item i ON i.订单编号 = o.订单编号 WHERE o.快递单号 = p_no OR o.订单编号 = p_no);
    SELECT DISTINCT u.套装条形码 AS 条形码, u.产品明细编号 FROM pt_suit u
     WHERE u.产品明细编号 IN (SELECT i.产品明细编号 FROM pt_order o JOIN pt_order_item i ON i.订单编号 = o.订单编号 WHERE o.快递单号 = p_no OR o.订单编号 = p_no);
    SELECT u.产品明细编号, u.相关产品编号, u.套装包含数量 FROM pt_suit u;
    SELECT o.外部订单状态, o.客服备注 FROM pt_order o WHERE o.快递单号 = p_no OR o.订单编号 = p_no;
    SELECT WFPUSER FROM pt_user_right WHERE WFPUSER = p_user;
  END IF;
END //

-- 提交验货(也用于重新上传):整单置为已验货并记一条验货记录
DROP PROCEDURE IF EXISTS pt_t1006_16 //
CREATE PROCEDURE pt_t1006_16(p_order varchar(40), p_user varchar(40), p_picker varchar(40), p_address varchar(200))
BEGIN
  DECLARE v_state varchar(60);
  SELECT 验货状态 INTO v_state FROM pt_order WHERE 订单编号 = p_order;
  IF v_state IS NULL THEN
    SELECT CONCAT('订单', p_order, '不存在') AS Msg;
  ELSEIF v_state LIKE '已验货%' THEN
    SELECT CONCAT('订单', p_order, '已验货：', v_state) AS Msg;
  ELSE
    UPDATE pt_order_item SET 验货数量 = 订货数量 WHERE 订单编号 = p_order;
    UPDATE pt_order SET 验货状态 = CONCAT('已验货|', p_user), 验货时间 = NOW(),
           配货员 = COALESCE(NULLIF(p_picker, ''), 配货员) WHERE 订单编号 = p_order;
    INSERT INTO pt_inspection (订单编号, 快递单号, 验货员, 配货员, 产品数, 验货方式, 验货时间, 地址)
    SELECT o.订单编号, o.快递单号, p_user, o.配货员, (SELECT COALESCE(SUM(订货数量), 0) FROM pt_order_item WHERE 订单编号 = p_order), '普通验货', NOW(), p_address
      FROM pt_order o WHERE o.订单编号 = p_order;
    SELECT '提交成功' AS Msg;
  END IF;
END //

-- 分拣验货提交:已验完的框里的订单置为已验货
DROP PROCEDURE IF EXISTS pt_t1006_18 //
CREATE PROCEDURE pt_t1006_18(p_sorting varchar(40), p_boxes varchar(400), p_user varchar(40), p_picker varchar(40), p_address varchar(200))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pt_sorting WHERE 分拣单号 = p_sorting) THEN
    SELECT CONCAT('分拣单', p_sorting, '不存在') AS Msg;
  ELSE
    UPDATE pt_order_item i JOIN pt_sorting s ON s.订单编号 = i.订单编号
       SET i.验货数量 = i.订货数量 WHERE s.分拣单号 = p_sorting AND FIND_IN_SET(s.框号, p_boxes) > 0;
    INSERT INTO pt_inspection (订单编号, 快递单号, 验货员, 配货员, 产品数, 验货方式, 验货时间, 地址)
    SELECT o.订单编号, o.快递单号, p_user, COALESCE(NULLIF(p_picker, ''), s.配货员),
           (SELECT COALESCE(SUM(订货数量), 0) FROM pt_order_item WHERE 订单编号 = o.订单编号), '分拣', NOW(), p_address
      FROM pt_sorting s JOIN pt_order o ON o.订单编号 = s.订单编号
     WHERE s.分拣单号 = p_sorting AND FIND_IN_SET(s.框号, p_boxes) > 0 AND o.验货状态 NOT LIKE '已验货%';
    UPDATE pt_order o JOIN pt_sorting s ON s.订单编号 = o.订单编号
       SET o.验货状态 = CONCAT('已验货|', p_user), o.验货时间 = NOW()
     WHERE s.分拣单号 = p_sorting AND FIND_IN_SET(s.框号, p_boxes) > 0 AND o.验货状态 NOT LIKE '已验货%';
    SELECT '提交成功' AS Msg;
  END IF;
END //

-- 团购验货:订单的异常状态(空为正常)
DROP FUNCTION IF EXISTS pt_abnormal //
CREATE FUNCTION pt_abnormal(p_order varchar(40)) RETURNS varchar(40) READS SQL DATA
BEGIN
  DECLARE v varchar(40);
  SELECT CASE WHEN 处理状态 = '已作废' THEN '已作废' WHEN 发货状态 <> '未发货' THEN '已发货'
              WHEN 打印状态 <> '已打印' THEN '未打印' WHEN 验货状态 LIKE '已验货%' THEN '已验货'
              WHEN 处理状态 <> '已确认' THEN '未确认' WHEN 是否挂起 = 'True' THEN '已挂起' ELSE '' END
    INTO v FROM pt_order WHERE 订单编号 = p_order;
  RETURN COALESCE(v, '订单不存在');
END //
DELIMITER ;

DELETE FROM wfpserver.sys_catalog WHERE Part = 'PelnoTix.OrderInspection';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T1006_02', 'Select', 'CALL AGT_TRAD.pt_t1006_02(@快递单号, @WFPUSER, @验货方式)', 'PelnoTix.OrderInspection',
 '验货数据:订单、产品、备用条码、套装条码、套装组成、外部状态(分拣:框号与快递单号)、可改数量的用户'),
('WT_USR_T1006_16', 'Select', 'CALL AGT_TRAD.pt_t1006_16(@订单编号, @WFPUSER, @配货员, @WFPIP)', 'PelnoTix.OrderInspection', '提交验货'),
('WT_USR_T1006_04', 'Select', 'CALL AGT_TRAD.pt_t1006_16(@订单编号, @WFPUSER, @配货员, @WFPIP)', 'PelnoTix.OrderInspection', '重新上传保存在本地的验货数据'),
('WT_USR_T1006_18', 'Select', 'CALL AGT_TRAD.pt_t1006_18(@分拣单号, @框号, @WFPUSER, @配货员, @WFPIP)', 'PelnoTix.OrderInspection', '分拣验货提交'),
('WT_USR_T1006_06', 'Select',
 'UPDATE AGT_TRAD.pt_order_item SET 验货数量 = 0 WHERE 订单编号 = @订单编号 AND (SELECT 验货状态 FROM AGT_TRAD.pt_order WHERE 订单编号 = @订单编号) NOT LIKE ''已验货%'';
  SELECT CASE WHEN ROW_COUNT() >= 0 AND EXISTS (SELECT 1 FROM AGT_TRAD.pt_order WHERE 订单编号 = @订单编号 AND 验货状态 NOT LIKE ''已验货%'') THEN ''重置成功'' ELSE ''订单不存在或已验货'' END AS Message',
 'PelnoTix.OrderInspection', '重置验货:已验数量清零'),
('WT_USR_T1006_08', 'Select', 'SELECT Objname, Objjc FROM AGT_TRAD.pt_param ORDER BY Objname; SELECT CI0002, CI0003, CI0004 FROM AGT_TRAD.pt_barcode_cut', 'PelnoTix.OrderInspection', '验货参数与条码截取参数'),
('WT_USR_T1006_10', 'Select',
 'INSERT INTO AGT_TRAD.pt_box (EC0307, AC0018, EC0317, Objname, TQ0001, AM0024, TC0013, TC0132, TQ0027, Identify)
  SELECT EC0307, AC0018, EC0317, Objname, TQ0001, AM0024, TC0013, TC0132, TQ0027, Identify FROM tempinto;
  SELECT COUNT(DISTINCT EC0307) AS 箱数, COUNT(*) AS 行数 FROM tempinto', 'PelnoTix.OrderInspection', '提交箱单'),
('WT_USR_T1006_12', 'Select',
 'UPDATE AGT_TRAD.pt_order_item i JOIN tempinto t ON i.id = CAST(t.TC0013 AS int) SET i.验货数量 = CAST(t.AI0032 AS int);
  SELECT ''更新成功'' AS Msg', 'PelnoTix.OrderInspection', '挂单:保存各产品已验数量'),
('WT_USR_T1006_14', 'Select',
 'CREATE TEMPORARY TABLE IF NOT EXISTS pt_rank (名次 int, 验货员 varchar(40), 验货订单数 int, 验货产品总条数 int);
  DELETE FROM pt_rank;
  INSERT INTO pt_rank SELECT RANK() OVER (ORDER BY COUNT(*) DESC, SUM(产品数) DESC), 验货员, COUNT(*), SUM(产品数)
    FROM AGT_TRAD.pt_inspection WHERE 验货时间 >= CURDATE() GROUP BY 验货员;
  SELECT 名次, 验货订单数, 验货产品总条数 FROM pt_rank WHERE 验货员 = @WFPUSER;
  SELECT 名次, 验货员, 验货订单数, 验货产品总条数 FROM pt_rank ORDER BY 名次, 验货员', 'PelnoTix.OrderInspection', '今日验货排名'),
('WT_USR_T1006_22', 'Select',
 'SELECT ''False'' AS 选择, ROW_NUMBER() OVER (ORDER BY o.快递单号) AS 序号, o.快递单号, o.订单编号, o.验货状态, AGT_TRAD.pt_abnormal(o.订单编号) AS 异常状态,
         o.收货人, o.客服备注, o.打印状态, o.是否挂起, o.发货状态, o.仓库
    FROM AGT_TRAD.pt_order o
   WHERE o.快递单号 BETWEEN @开始快递单号 AND @结束快递单号 AND LENGTH(o.快递单号) = LENGTH(@开始快递单号)
     AND (@打印时间相同 <> ''1'' OR o.打印时间 = (SELECT f.打印时间 FROM AGT_TRAD.pt_order f WHERE f.快递单号 = @开始快递单号))
   ORDER BY o.快递单号', 'PelnoTix.OrderInspection', '团购验货:按快递单号范围查订单'),
('WT_USR_T1006_24', 'Select', 'SELECT 订单编号, 产品名称, 规格, 条形码, 订货数量, 验货数量 FROM AGT_TRAD.pt_order_item WHERE 订单编号 = @订单编号 ORDER BY id', 'PelnoTix.OrderInspection', '团购验货:订单明细'),
('WT_USR_T1006_26', 'Select', 'SELECT CASE WHEN EXISTS (SELECT 1 FROM AGT_TRAD.pt_picker WHERE 配货员 = @配货员) THEN ''1'' ELSE ''0'' END AS 有效', 'PelnoTix.OrderInspection', '团购验货:配货员条码校验'),
('WT_USR_T1006_28', 'Select', 'SELECT t.订单编号, AGT_TRAD.pt_abnormal(t.订单编号) AS 异常状态 FROM tempinto t', 'PelnoTix.OrderInspection', '团购验货:选中订单的异常状态'),
('WT_USR_T1006_30', 'Select',
 'UPDATE AGT_TRAD.pt_order_item i JOIN tempinto t ON t.订单编号 = i.订单编号 SET i.验货数量 = i.订货数量 WHERE AGT_TRAD.pt_abnormal(i.订单编号) = '''';
  INSERT INTO AGT_TRAD.pt_inspection (订单编号, 快递单号, 验货员, 配货员, 产品数, 验货方式, 验货时间)
  SELECT o.订单编号, o.快递单号, @SYSUser, COALESCE(NULLIF(@配货员, ''''), o.配货员), (SELECT SUM(订货数量) FROM AGT_TRAD.pt_order_item WHERE 订单编号 = o.订单编号), ''团购验货'', NOW()
    FROM AGT_TRAD.pt_order o JOIN tempinto t ON t.订单编号 = o.订单编号 WHERE AGT_TRAD.pt_abnormal(o.订单编号) = '''';
  UPDATE AGT_TRAD.pt_order o JOIN tempinto t ON t.订单编号 = o.订单编号
     SET o.配货员 = COALESCE(NULLIF(@配货员, ''''), o.配货员),
         o.订单毛重 = CASE WHEN @是否称重 = ''1'' THEN CAST(@称重重量 AS decimal(10,3)) ELSE o.订单毛重 END,
         o.称重员 = CASE WHEN @是否称重 = ''1'' THEN @SYSUser ELSE o.称重员 END,
         o.称重时间 = CASE WHEN @是否称重 = ''1'' THEN NOW() ELSE o.称重时间 END,
         o.验货状态 = CONCAT(''已验货|'', @SYSUser), o.验货时间 = NOW()
   WHERE AGT_TRAD.pt_abnormal(o.订单编号) = '''';
  SELECT ''1'' AS 结果', 'PelnoTix.OrderInspection', '团购验货:执行验货(可批量称重)');
