-- QualeNo: the procedures behind the print screen's catalog rows (03_catalog.sql), in demo000001.
-- A DataSet the client uploads is the temporary table tempinto of the server's connection. Parameters arrive as text.
SET NAMES utf8mb4;
USE demo000001;
SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION';

DELIMITER $$

-- One row, for a check-box column (tinyint(1)) in a result.
DROP TABLE IF EXISTS qn_sel$$
CREATE TABLE qn_sel (选择 tinyint(1) NOT NULL) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci$$
INSERT INTO qn_sel VALUES (0)$$

-- A date and its hour / minute / second texts as a datetime (NULL when not a date).
CREATE OR REPLACE FUNCTION qn_dt(p_d VARCHAR(20), p_h VARCHAR(5), p_m VARCHAR(5), p_s VARCHAR(5)) RETURNS DATETIME
  RETURN STR_TO_DATE(CONCAT(IFNULL(p_d, ''), ' ', IFNULL(NULLIF(p_h, ''), '00'), ':', IFNULL(NULLIF(p_m, ''), '00'), ':', IFNULL(NULLIF(p_s, ''), '00')), '%Y-%m-%d %H:%i:%s')$$

-- Whether value p_v satisfies the comparison p_pred (等于, 包含, 大于, 为空, ...) with keyword p_kw.
CREATE OR REPLACE FUNCTION qn_match(p_v VARCHAR(1000), p_pred VARCHAR(20), p_kw VARCHAR(200)) RETURNS INT
BEGIN
  DECLARE v VARCHAR(1000) DEFAULT IFNULL(p_v, '');
  DECLARE k VARCHAR(200) DEFAULT IFNULL(p_kw, '');
  CASE p_pred
    WHEN '等于' THEN RETURN v = k;
    WHEN '不等于' THEN RETURN v <> k;
    WHEN '包含' THEN RETURN LOCATE(k, v) > 0;
    WHEN '不包含' THEN RETURN LOCATE(k, v) = 0;
    WHEN '开头是' THEN RETURN LEFT(v, CHAR_LENGTH(k)) = k;
    WHEN '结尾是' THEN RETURN RIGHT(v, CHAR_LENGTH(k)) = k;
    WHEN '为空' THEN RETURN v = '';
    WHEN '不为空' THEN RETURN v <> '';
    WHEN '大于' THEN RETURN IF(v REGEXP '^-?[0-9.]+$' AND k REGEXP '^-?[0-9.]+$', CAST(v AS DECIMAL(18,4)) > CAST(k AS DECIMAL(18,4)), v > k);
    WHEN '小于' THEN RETURN IF(v REGEXP '^-?[0-9.]+$' AND k REGEXP '^-?[0-9.]+$', CAST(v AS DECIMAL(18,4)) < CAST(k AS DECIMAL(18,4)), v < k);
    WHEN '大于等于' THEN RETURN IF(v REGEXP '^-?[0-9.]+$' AND k REGEXP '^-?[0-9.]+$', CAST(v AS DECIMAL(18,4)) >= CAST(k AS DECIMAL(18,4)), v >= k);
    WHEN '小于等于' THEN RETURN IF(v REGEXP '^-?[0-9.]+$' AND k REGEXP '^-?[0-9.]+$', CAST(v AS DECIMAL(18,4)) <= CAST(k AS DECIMAL(18,4)), v <= k);
    ELSE RETURN v = k;
  END CASE;
END$$

-- The value of order field p_field (the names of the query bar's condition list and of query plans).
CREATE OR REPLACE FUNCTION qn_field(p_objid INT, p_field VARCHAR(20)) RETURNS VARCHAR(1000)
BEGIN
  DECLARE v VARCHAR(1000);
  SELECT CASE p_field
           WHEN '订单编号' THEN o.订单编号 WHEN '买家ID' THEN o.买家ID WHEN '收货人' THEN o.收货人
           WHEN '收货人手机' THEN o.手机 WHEN '收货人电话' THEN o.电话 WHEN '收货人地址' THEN o.买家地址
           WHEN '快递单号' THEN o.快递单号 WHEN '客服备注' THEN o.客服备注 WHEN '买家留言' THEN o.买家留言
           WHEN '内部便签' THEN o.内部便签 WHEN '城市' THEN o.市 WHEN '省' THEN o.省
           WHEN '订单总金额' THEN CAST(o.订单金额 AS CHAR) WHEN '快递公司名称' THEN e.快递公司名称
           WHEN '店铺名称' THEN s.店铺名称 WHEN '仓库' THEN w.仓库名称 ELSE NULL END
    INTO v
    FROM qn_order o
    LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
    LEFT JOIN qn_shop s ON s.店铺编号 = o.店铺
    LEFT JOIN qn_warehouse w ON w.仓库编号 = o.仓库
   WHERE o.objid = p_objid;
  RETURN v;
END$$

-- One query-bar condition on an order: NULL when it filters nothing (no keyword), else 1 / 0.
CREATE OR REPLACE FUNCTION qn_cond(p_objid INT, p_field VARCHAR(20), p_pred VARCHAR(20), p_kw VARCHAR(200)) RETURNS INT
BEGIN
  IF IFNULL(p_field, '') = '' OR (IFNULL(p_kw, '') = '' AND IFNULL(p_pred, '') NOT IN ('为空', '不为空')) THEN
    RETURN NULL;
  END IF;
  IF p_field IN ('产品编号', '条形码') THEN
    RETURN EXISTS (SELECT 1 FROM qn_order_item i WHERE i.parentid = p_objid
                    AND qn_match(IF(p_field = '产品编号', i.产品编号, i.条形码), p_pred, p_kw) = 1);
  END IF;
  IF p_field = '订单仅含条形码' THEN
    RETURN NOT EXISTS (SELECT 1 FROM qn_order_item i WHERE i.parentid = p_objid AND i.条形码 <> IFNULL(p_kw, ''))
       AND EXISTS (SELECT 1 FROM qn_order_item i WHERE i.parentid = p_objid);
  END IF;
  RETURN qn_match(qn_field(p_objid, p_field), p_pred, p_kw);
END$$

-- Whether a temporary table of this connection exists (an upload came with the request).
CREATE OR REPLACE FUNCTION qn_has_upload() RETURNS INT
BEGIN
  DECLARE v INT DEFAULT 1;
  DECLARE CONTINUE HANDLER FOR 1146 SET v = 0;
  DO (SELECT COUNT(*) FROM tempinto);
  RETURN v;
END$$

-- WT_USR_T0934_02: the lists of the query bar (tables 1-12) and the user's last conditions (table 13; times in the
-- date pickers' format yyyy/MM/dd HH:mm:ss).
CREATE OR REPLACE PROCEDURE qn_menu(IN p_user VARCHAR(50))
BEGIN
  SELECT objid, objname FROM qn_dict WHERE 类别 = 1 ORDER BY 排序;
  SELECT 仓库编号 AS objname, 仓库名称 AS objjc FROM qn_warehouse ORDER BY 仓库编号;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 3 ORDER BY 排序;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 4 ORDER BY 排序;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 5 ORDER BY 排序;
  SELECT objname, objjc FROM qn_dict WHERE 类别 = 6 ORDER BY 排序;
  SELECT 店铺编号 AS objname, 店铺名称 AS objjc FROM qn_shop ORDER BY 店铺编号;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 8 ORDER BY 排序;
  SELECT 快递公司编号 AS objname, 快递公司名称 AS objjc FROM qn_express ORDER BY objid;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 10 ORDER BY 排序;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 11 ORDER BY 排序;
  SELECT objid, objname FROM qn_dict WHERE 类别 = 12 ORDER BY 排序;
  SELECT IFNULL(q.日期类型, '下单时间') AS 日期类型,
         IFNULL(q.开始时间, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00')) AS 开始时间,
         IFNULL(q.结束时间, DATE_FORMAT(CURDATE() + INTERVAL 1 DAY, '%Y/%m/%d 00:00:00')) AS 结束时间,
         IFNULL(q.显示条数, '500') AS 显示条数,
         IFNULL((SELECT 店铺名称 FROM qn_shop WHERE 店铺编号 = q.店铺), '') AS 店铺名称,
         IFNULL(NULLIF(q.订单渠道, ''), '全部') AS 订单渠道,
         IFNULL((SELECT 快递公司名称 FROM qn_express WHERE 快递公司编号 = q.快递), '全部') AS 快递公司,
         IFNULL((SELECT 仓库名称 FROM qn_warehouse WHERE 仓库编号 = q.仓库), '全部') AS 仓库,
         IFNULL(NULLIF(q.处理状态, ''), '全部') AS 处理状态, IFNULL(q.付款状态, '全部') AS 付款状态,
         IFNULL(q.发货状态, '未发货') AS 发货状态,
         IFNULL((SELECT objname FROM qn_dict WHERE 类别 = 6 AND objjc = q.订单类型), '全部') AS 订单类型,
         IFNULL(q.条件1, '订单编号') AS 条件1, IFNULL(q.操作1, '等于') AS 操作1, IFNULL(q.联接词, '并且') AS 联接词,
         IFNULL(q.条件2, '订单编号') AS 条件2, IFNULL(q.操作2, '等于') AS 操作2,
         IFNULL(q.是否挂起, '') AS 是否挂起, IFNULL(q.已打印, '0') AS 已打印, IFNULL(q.货到付款, '0') AS 货到付款
    FROM (SELECT 1 AS one) d LEFT JOIN qn_query_last q ON q.操作员 = p_user;
END$$

-- WT_USR_T0934_04: the orders matching the query bar (table 1; the uploaded 订单编号 stay ticked), the lines of the
-- listed orders (table 2, kept by the client as its print cache) and the number of matching orders (table 3).
CREATE OR REPLACE PROCEDURE qn_order_list(IN p_日期类型 VARCHAR(20), IN p_开始日期 VARCHAR(20), IN p_开始时 VARCHAR(5),
  IN p_开始分 VARCHAR(5), IN p_开始秒 VARCHAR(5), IN p_结束日期 VARCHAR(20), IN p_结束时 VARCHAR(5), IN p_结束分 VARCHAR(5),
  IN p_结束秒 VARCHAR(5), IN p_显示条数 VARCHAR(10), IN p_仓库 VARCHAR(20), IN p_处理状态 VARCHAR(20), IN p_已打印 VARCHAR(5),
  IN p_付款状态 VARCHAR(20), IN p_发货状态 VARCHAR(20), IN p_订单类型 VARCHAR(20), IN p_店铺名称 VARCHAR(500),
  IN p_订单渠道 VARCHAR(20), IN p_快递 VARCHAR(20), IN p_是否货到付款 VARCHAR(5), IN p_条件1 VARCHAR(20),
  IN p_谓词1 VARCHAR(20), IN p_关键字1 VARCHAR(200), IN p_异或状态 VARCHAR(10), IN p_条件2 VARCHAR(20), IN p_谓词2 VARCHAR(20),
  IN p_关键字2 VARCHAR(200), IN p_是否挂起 VARCHAR(10), IN p_查询方案 VARCHAR(500), IN p_排序方式 VARCHAR(5),
  IN p_热敏打印状态 VARCHAR(20), IN p_user VARCHAR(50))
BEGIN
  DECLARE v_begin DATETIME DEFAULT qn_dt(p_开始日期, p_开始时, p_开始分, p_开始秒);
  DECLARE v_end DATETIME DEFAULT qn_dt(p_结束日期, p_结束时, p_结束分, p_结束秒);
  DECLARE v_top INT DEFAULT IF(IFNULL(p_显示条数, '') REGEXP '^[0-9]+$', CAST(p_显示条数 AS UNSIGNED), 500);
  DECLARE v_total INT;
  IF v_top = 0 THEN SET v_top = 500; END IF;

  DROP TEMPORARY TABLE IF EXISTS qn_tick;
  CREATE TEMPORARY TABLE qn_tick (订单编号 VARCHAR(40) PRIMARY KEY);
  IF qn_has_upload() = 1 THEN
    INSERT IGNORE INTO qn_tick SELECT 订单编号 FROM tempinto WHERE IFNULL(订单编号, '') <> '';
  END IF;

  DROP TEMPORARY TABLE IF EXISTS qn_list;
  CREATE TEMPORARY TABLE qn_list (
    选择 tinyint(1), objid INT, 订单编号 VARCHAR(40), 处理状态 VARCHAR(20), 付款状态 VARCHAR(20), 是否货到付款 tinyint(1),
    是否挂起 tinyint(1), 已打印 tinyint(1), 打印日期 DATETIME, 发货状态 VARCHAR(20), 快递公司名称 VARCHAR(50), 快递单号 VARCHAR(50),
    收货人 VARCHAR(50), 手机 VARCHAR(30), 电话 VARCHAR(30), 省 VARCHAR(30), 市 VARCHAR(30), 区 VARCHAR(30), 买家地址 VARCHAR(200),
    邮政编码 VARCHAR(10), 店铺名称 VARCHAR(50), 订单渠道 VARCHAR(20), 买家ID VARCHAR(50), 订单金额 DECIMAL(12,2), 重量 DECIMAL(10,3),
    下单时间 DATETIME, 买家留言 VARCHAR(200), 客服备注 VARCHAR(200), 内部便签 VARCHAR(1000), 外部处理状态 VARCHAR(20),
    外部打印时间 DATETIME, 热敏打印状态 VARCHAR(20), 框号分组 VARCHAR(20), 原寄地代码 VARCHAR(20), 目的地代码 VARCHAR(20),
    大头笔 VARCHAR(100), 集包地 VARCHAR(50), 库位 VARCHAR(20), 序列 INT, wfpcolor VARCHAR(20), 仓库 VARCHAR(20),
    快递公司编号 VARCHAR(20), 快递公司 VARCHAR(50), 地址 VARCHAR(300), 发件人省市 VARCHAR(60), 业务员姓名 VARCHAR(50),
    业务员账号 VARCHAR(50), 配货员姓名 VARCHAR(50), 预配货员账号 VARCHAR(50));

  INSERT INTO qn_list
  SELECT EXISTS (SELECT 1 FROM qn_tick t WHERE t.订单编号 = o.订单编号), o.objid, o.订单编号, o.处理状态, o.付款状态, o.是否货到付款,
         o.是否挂起, o.已打印, o.打印日期, o.发货状态, IFNULL(e.快递公司名称, ''), o.快递单号,
         o.收货人, o.手机, o.电话, o.省, o.市, o.区, o.买家地址, o.邮政编码, IFNULL(s.店铺名称, ''), o.订单渠道, o.买家ID, o.订单金额, o.重量,
         o.下单时间, o.买家留言, o.客服备注, o.内部便签, o.外部处理状态, o.外部打印时间, o.热敏打印状态, o.框号分组, o.原寄地代码, o.目的地代码,
         o.大头笔, o.集包地, o.库位,
         ROW_NUMBER() OVER (ORDER BY CASE WHEN p_排序方式 = '0' THEN o.快递单号 END, CASE WHEN p_排序方式 = '1' THEN o.库位 END,
                             CASE WHEN p_排序方式 = '2' THEN (SELECT MIN(i.产品编号) FROM qn_order_item i WHERE i.parentid = o.objid) END,
                             o.订单编号),
         CASE WHEN o.是否挂起 = 1 THEN 'LightPink' WHEN o.买家留言 <> '' OR o.客服备注 <> '' THEN 'LightYellow' ELSE '' END,
         o.仓库, o.快递公司编号, IFNULL(e.快递公司名称, ''), CONCAT(o.省, o.市, o.区, o.买家地址),
         CONCAT(IFNULL(w.发件人省, ''), IFNULL(w.发件人市, '')), o.业务员姓名, o.业务员账号, o.配货员姓名, o.预配货员账号
    FROM qn_order o
    LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
    LEFT JOIN qn_shop s ON s.店铺编号 = o.店铺
    LEFT JOIN qn_warehouse w ON w.仓库编号 = o.仓库
   WHERE (v_begin IS NULL OR CASE IFNULL(p_日期类型, '') WHEN '付款时间' THEN o.付款时间 WHEN '打印时间' THEN o.打印日期 ELSE o.下单时间 END >= v_begin)
     AND (v_end IS NULL OR CASE IFNULL(p_日期类型, '') WHEN '付款时间' THEN o.付款时间 WHEN '打印时间' THEN o.打印日期 ELSE o.下单时间 END <= v_end)
     AND (IFNULL(p_仓库, '') = '' OR o.仓库 = p_仓库)
     AND (IFNULL(p_处理状态, '') IN ('', '全部') OR o.处理状态 = p_处理状态)
     AND o.已打印 = IF(IFNULL(p_已打印, '0') = '1', 1, 0)
     AND (IFNULL(p_付款状态, '') IN ('', '全部') OR o.付款状态 = p_付款状态)
     AND (IFNULL(p_发货状态, '') IN ('', '全部') OR o.发货状态 = p_发货状态)
     AND (IFNULL(p_订单类型, '') = '' OR o.订单类型 = p_订单类型)
     AND (IFNULL(p_店铺名称, '') = '' OR FIND_IN_SET(o.店铺, REPLACE(p_店铺名称, ' ', '')) > 0)
     AND (IFNULL(p_订单渠道, '') = '' OR o.订单渠道 = p_订单渠道)
     AND (IFNULL(p_快递, '') = '' OR o.快递公司编号 = p_快递)
     AND (IFNULL(p_是否货到付款, '0') <> '1' OR o.是否货到付款 = 1)
     AND (IFNULL(p_是否挂起, '') IN ('', '全部') OR o.是否挂起 = IF(p_是否挂起 = '1', 1, 0))
     AND (IFNULL(p_热敏打印状态, '') IN ('', '全部') OR o.热敏打印状态 = p_热敏打印状态)
     AND NOT EXISTS (SELECT 1 FROM qn_plan p WHERE FIND_IN_SET(p.编号, REPLACE(IFNULL(p_查询方案, ''), ' ', '')) > 0
                        AND IFNULL(qn_field(o.objid, p.`key`), '') <> p.`sql`)
     AND IFNULL(CASE
           WHEN qn_cond(o.objid, p_条件1, p_谓词1, p_关键字1) IS NULL THEN qn_cond(o.objid, p_条件2, p_谓词2, p_关键字2)
           WHEN qn_cond(o.objid, p_条件2, p_谓词2, p_关键字2) IS NULL THEN qn_cond(o.objid, p_条件1, p_谓词1, p_关键字1)
           WHEN p_异或状态 = '或者' THEN qn_cond(o.objid, p_条件1, p_谓词1, p_关键字1) OR qn_cond(o.objid, p_条件2, p_谓词2, p_关键字2)
           ELSE qn_cond(o.objid, p_条件1, p_谓词1, p_关键字1) AND qn_cond(o.objid, p_条件2, p_谓词2, p_关键字2) END, 1) = 1;

  SELECT COUNT(*) INTO v_total FROM qn_list;
  DELETE FROM qn_list WHERE 序列 > v_top;

  REPLACE INTO qn_query_last VALUES (p_user, p_日期类型, DATE_FORMAT(v_begin, '%Y/%m/%d %H:%i:%s'), DATE_FORMAT(v_end, '%Y/%m/%d %H:%i:%s'),
    p_显示条数, p_店铺名称, p_订单渠道, p_快递, p_仓库, p_处理状态, p_付款状态, p_发货状态, p_订单类型, p_条件1, p_谓词1, p_异或状态,
    p_条件2, p_谓词2, p_是否挂起, p_已打印, p_是否货到付款);

  SELECT * FROM qn_list ORDER BY 序列;
  SELECT i.parentid, i.订单编号, i.产品编号, i.条形码, i.产品名称, i.规格, i.订货数量, i.成交价, i.产品总价, i.优惠, i.产品运费,
         i.重量小计, i.成交金额, i.报价总金额, i.打折金额, i.折扣分摊金额, i.审核备注, i.产品备注, i.库位产品备注, i.库位名称
    FROM qn_order_item i JOIN qn_list l ON l.objid = i.parentid ORDER BY l.序列, i.objid;
  SELECT v_total AS 数量总;
  DROP TEMPORARY TABLE qn_list;
  DROP TEMPORARY TABLE qn_tick;
END$$

-- WT_USR_T0934_44 / _53: the lines of one order / of the uploaded orders (tempinto.订单编号).
CREATE OR REPLACE PROCEDURE qn_order_detail(IN p_order VARCHAR(40))
BEGIN
  IF p_order IS NOT NULL THEN
  SELECT i.parentid, i.订单编号, i.产品编号, i.条形码, i.产品名称, i.规格, i.订货数量, i.成交价, i.产品总价, i.优惠, i.产品运费,
         i.重量小计, i.成交金额, i.报价总金额, i.打折金额, i.折扣分摊金额, i.审核备注, i.产品备注, i.库位产品备注, i.库位名称
    FROM qn_order_item i WHERE i.订单编号 = p_order ORDER BY i.objid;
  ELSE
  SELECT i.parentid, i.订单编号, i.产品编号, i.条形码, i.产品名称, i.规格, i.订货数量, i.成交价, i.产品总价, i.优惠, i.产品运费,
         i.重量小计, i.成交金额, i.报价总金额, i.打折金额, i.折扣分摊金额, i.审核备注, i.产品备注, i.库位产品备注, i.库位名称
    FROM qn_order_item i
   WHERE i.订单编号 IN (SELECT 订单编号 FROM tempinto)
   ORDER BY i.订单编号, i.objid;
  END IF;
END$$

-- Writes one line of the print log.
CREATE OR REPLACE PROCEDURE qn_log(IN p_order VARCHAR(40), IN p_type VARCHAR(20), IN p_note VARCHAR(200), IN p_user VARCHAR(50), IN p_ip VARCHAR(300))
BEGIN
  INSERT INTO qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间)
  SELECT o.订单编号, p_type, IFNULL(e.快递公司名称, ''), o.快递单号, IFNULL(p_note, ''), IFNULL(p_user, ''), IFNULL(p_ip, ''), NOW()
    FROM qn_order o LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号 WHERE o.订单编号 = p_order;
END$$

-- WT_USR_T0934_12: couriers with their template (1), templates to choose (2), the template list with files (3),
-- the template of each system sheet (4) and the parameters (5).
CREATE OR REPLACE PROCEDURE qn_templates(IN p_user VARCHAR(50))
BEGIN
  SELECT objid, 快递公司编号, 快递公司名称, 对应打印模板, CAST('' AS CHAR(100)) AS 本地打印机设置 FROM qn_express ORDER BY objid;
  SELECT 模板编号, 模板名称, 模板类型 FROM qn_template WHERE 操作员 IN ('', IFNULL(p_user, '')) ORDER BY objid;
  SELECT objid, 模板编号, 模板名称, 模板类型, 操作员, imgFile, 模板文件, CAST('' AS CHAR(300)) AS 本地模板文件
    FROM qn_template WHERE 操作员 IN ('', IFNULL(p_user, '')) ORDER BY objid;
  SELECT d.模板类型, d.对应打印模板 FROM qn_template_default d
   ORDER BY FIELD(d.模板类型, '发货单', '汇总单', '二次分拣单', '地址汇总单', '地址汇总明细单');
  SELECT 编码, 值 FROM qn_param ORDER BY 编码;
END$$

-- WT_USR_T0934_14: saves the couriers' templates (tempinto: the courier grid) and the system sheets' templates.
CREATE OR REPLACE PROCEDURE qn_template_settings(IN p_fhd VARCHAR(20), IN p_hzd VARCHAR(20), IN p_ecfj VARCHAR(20), IN p_dzhz VARCHAR(20), IN p_dzmx VARCHAR(20))
BEGIN
  UPDATE qn_express e JOIN tempinto t ON t.快递公司编号 = e.快递公司编号
     SET e.对应打印模板 = IFNULL(t.对应打印模板, '');
  REPLACE INTO qn_template_default SELECT '发货单', p_fhd FROM DUAL WHERE IFNULL(p_fhd, '') <> '';
  REPLACE INTO qn_template_default SELECT '汇总单', p_hzd FROM DUAL WHERE IFNULL(p_hzd, '') <> '';
  REPLACE INTO qn_template_default SELECT '二次分拣单', p_ecfj FROM DUAL WHERE IFNULL(p_ecfj, '') <> '';
  REPLACE INTO qn_template_default SELECT '地址汇总单', p_dzhz FROM DUAL WHERE IFNULL(p_dzhz, '') <> '';
  REPLACE INTO qn_template_default SELECT '地址汇总明细单', p_dzmx FROM DUAL WHERE IFNULL(p_dzmx, '') <> '';
END$$

-- WT_USR_T0934_16: uploads a template (tempinto: objid, 模板编号, 模板名称, 操作员, 模板文件). 上传类型 0 adds (refused when
-- the code exists), 1 replaces. Answers one row: '' on success, else the reason.
CREATE OR REPLACE PROCEDURE qn_template_upload(IN p_upload VARCHAR(5), IN p_type VARCHAR(20))
BEGIN
  DECLARE v_code VARCHAR(20);
  DECLARE v_exists INT;
  SELECT TRIM(模板编号) INTO v_code FROM tempinto LIMIT 1;
  SELECT COUNT(*) INTO v_exists FROM qn_template WHERE 模板编号 = v_code;
  IF IFNULL(v_code, '') = '' THEN
    SELECT '模板编号不能为空。' AS 信息;
  ELSEIF v_exists > 0 AND IFNULL(p_upload, '0') = '0' THEN
    SELECT CONCAT('模板编号[', v_code, ']已存在，请选择覆盖上传。') AS 信息;
  ELSE
    IF v_exists > 0 THEN
      UPDATE qn_template q JOIN tempinto t ON TRIM(t.模板编号) = q.模板编号
         SET q.模板名称 = TRIM(t.模板名称), q.模板类型 = IFNULL(NULLIF(p_type, ''), q.模板类型), q.操作员 = IFNULL(t.操作员, ''),
             q.模板文件 = t.模板文件, q.上传时间 = NOW();
    ELSE
      INSERT INTO qn_template (模板编号, 模板名称, 模板类型, 操作员, 模板文件, 上传时间)
      SELECT TRIM(模板编号), TRIM(模板名称), IFNULL(NULLIF(p_type, ''), '快递单'), IFNULL(操作员, ''), 模板文件, NOW() FROM tempinto LIMIT 1;
    END IF;
    SELECT '' AS 信息;
  END IF;
END$$

-- WT_USR_T0934_21: deletes a template and its use by couriers; answers '1' when it existed.
CREATE OR REPLACE PROCEDURE qn_template_delete(IN p_code VARCHAR(20))
BEGIN
  DECLARE v_n INT;
  DELETE FROM qn_template WHERE 模板编号 = p_code;
  SET v_n = ROW_COUNT();
  UPDATE qn_express SET 对应打印模板 = '' WHERE 对应打印模板 = p_code;
  DELETE FROM qn_template_default WHERE 对应打印模板 = p_code;
  SELECT IF(v_n > 0, '1', '模板不存在') AS 结果;
END$$

-- WT_USR_T0934_52: 标记打印 / 取消打印 of the uploaded orders (tempinto.订单编号). Held orders (是否挂起) are marked
-- only with 挂起且打印 = 1; otherwise they are listed in a third table for the user to confirm.
CREATE OR REPLACE PROCEDURE qn_mark_print(IN p_type VARCHAR(10), IN p_hold VARCHAR(5), IN p_user VARCHAR(50), IN p_ip VARCHAR(300))
BEGIN
  DECLARE v_n INT DEFAULT 0;
  DECLARE v_held INT DEFAULT 0;
  DECLARE v_order VARCHAR(40);
  DECLARE done INT DEFAULT 0;
  DECLARE cur CURSOR FOR SELECT 订单编号 FROM qn_mark;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  DROP TEMPORARY TABLE IF EXISTS qn_mark;
  CREATE TEMPORARY TABLE qn_mark (订单编号 VARCHAR(40) PRIMARY KEY);
  IF p_type = '取消打印' THEN
    INSERT IGNORE INTO qn_mark SELECT o.订单编号 FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 WHERE o.已打印 = 1;
    UPDATE qn_order o JOIN qn_mark m ON m.订单编号 = o.订单编号 SET o.已打印 = 0, o.打印日期 = NULL;
  ELSE
    SELECT COUNT(*) INTO v_held FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 WHERE o.是否挂起 = 1;
    INSERT IGNORE INTO qn_mark SELECT o.订单编号 FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号
     WHERE o.是否挂起 = 0 OR IFNULL(p_hold, '0') = '1';
    UPDATE qn_order o JOIN qn_mark m ON m.订单编号 = o.订单编号 SET o.已打印 = 1, o.打印日期 = NOW();
  END IF;
  OPEN cur;
  read_loop: LOOP
    FETCH cur INTO v_order;
    IF done = 1 THEN LEAVE read_loop; END IF;
    CALL qn_log(v_order, IF(p_type = '取消打印', '取消打印', '标记打印'), '', p_user, p_ip);
    SET v_n = v_n + 1;
  END LOOP;
  CLOSE cur;
  IF p_type = '取消打印' THEN
    SELECT CONCAT('已取消 ', v_n, ' 条订单的打印标记。') AS 信息;
  ELSEIF v_held > 0 AND IFNULL(p_hold, '0') <> '1' THEN
    SELECT CONCAT('已标记 ', v_n, ' 条订单；以下 ', v_held, ' 条订单已挂起，未标记：') AS 信息;
    SELECT o.订单编号, o.快递单号 FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 WHERE o.是否挂起 = 1 ORDER BY o.订单编号;
  ELSE
    SELECT CONCAT('成功标记 ', v_n, ' 条订单。') AS 信息;
  END IF;
  DROP TEMPORARY TABLE qn_mark;
END$$

-- WT_USR_T0934_54: marks the uploaded orders as printed by the courier company (外部处理状态 待外部打印; an order without a
-- number gets the placeholder 外部快递打印). Answers no row on success, else the orders already marked.
CREATE OR REPLACE PROCEDURE qn_external_print(IN p_user VARCHAR(50))
BEGIN
  DECLARE v_done VARCHAR(1000);
  SELECT GROUP_CONCAT(o.订单编号 ORDER BY o.订单编号) INTO v_done FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号
   WHERE o.外部处理状态 IN ('待外部打印', '已导入已打印');
  INSERT INTO qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间)
  SELECT o.订单编号, '快递公司打印', IFNULL(e.快递公司名称, ''), o.快递单号, '', IFNULL(p_user, ''), '', NOW()
    FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
   WHERE o.外部处理状态 NOT IN ('待外部打印', '已导入已打印');
  UPDATE qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号
     SET o.外部处理状态 = '待外部打印', o.外部打印时间 = NOW(), o.快递单号 = IF(o.快递单号 = '', '外部快递打印', o.快递单号)
   WHERE o.外部处理状态 NOT IN ('待外部打印', '已导入已打印');
  IF v_done IS NOT NULL THEN
    SELECT CONCAT('订单[', v_done, ']已标记为快递公司打印，未重复标记。') AS 信息;
  END IF;
END$$

-- WT_USR_T0934_78: before printing express sheets: the uploaded orders already printed (no row when none).
CREATE OR REPLACE PROCEDURE qn_external_check()
BEGIN
  DECLARE v_done VARCHAR(1000);
  SELECT GROUP_CONCAT(o.订单编号 ORDER BY o.订单编号) INTO v_done FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 WHERE o.已打印 = 1;
  IF v_done IS NOT NULL THEN
    SELECT CONCAT('订单[', v_done, ']已经打印过快递单') AS 信息;
  END IF;
END$$

-- WT_USR_T0934_42: a tracking number typed into the grid. Answers 修改成功 or why not.
CREATE OR REPLACE PROCEDURE qn_update_number(IN p_order VARCHAR(40), IN p_number VARCHAR(50), IN p_ip VARCHAR(300), IN p_user VARCHAR(50))
BEGIN
  DECLARE v_other VARCHAR(40);
  DECLARE v_state VARCHAR(20);
  SELECT 发货状态 INTO v_state FROM qn_order WHERE 订单编号 = p_order;
  SELECT 订单编号 INTO v_other FROM qn_order WHERE 快递单号 = TRIM(p_number) AND TRIM(p_number) <> '' AND 订单编号 <> p_order LIMIT 1;
  IF v_state IS NULL THEN
    SELECT CONCAT('订单[', p_order, ']不存在') AS 信息;
  ELSEIF v_state <> '未发货' THEN
    SELECT CONCAT('订单[', p_order, ']已发货，不能修改快递单号') AS 信息;
  ELSEIF v_other IS NOT NULL THEN
    SELECT CONCAT('快递单号[', p_number, ']已被订单[', v_other, ']使用') AS 信息;
  ELSE
    UPDATE qn_order SET 快递单号 = TRIM(p_number) WHERE 订单编号 = p_order;
    CALL qn_log(p_order, '修改单号', '', p_user, p_ip);
    SELECT '修改成功' AS 信息;
  END IF;
END$$

-- WT_USR_T0934_20: the internal note of an order: appended to the old one when parameter 110501021 is 1, else replaced.
CREATE OR REPLACE PROCEDURE qn_update_note(IN p_order VARCHAR(40), IN p_old VARCHAR(1000), IN p_new VARCHAR(1000))
BEGIN
  UPDATE qn_order
     SET 内部便签 = IF((SELECT 值 FROM qn_param WHERE 编码 = '110501021') = '1', CONCAT(TRIM(IFNULL(p_old, '')), TRIM(IFNULL(p_new, ''))), TRIM(IFNULL(p_new, '')))
   WHERE 订单编号 = p_order;
END$$

-- WT_USR_T0934_08: numbers for the uploaded orders (tempinto: objid, 订单编号, 快递公司, 快递单号) from the first number p_first
-- by rule 普通 (the last 5 digits count up), in the order of the grid (界面顺序) or by 订单编号; only orders without a
-- number get one unless p_replace = 1. An empty first number only changes the courier. Answers the orders.
CREATE OR REPLACE PROCEDURE qn_generate_numbers(IN p_express VARCHAR(50), IN p_first VARCHAR(50), IN p_type VARCHAR(20),
  IN p_replace VARCHAR(5), IN p_sort VARCHAR(20), IN p_ip VARCHAR(300), IN p_user VARCHAR(50))
BEGIN
  DECLARE v_code VARCHAR(20);
  DECLARE v_prefix VARCHAR(50);
  DECLARE v_serial BIGINT;
  DECLARE v_first VARCHAR(50) DEFAULT TRIM(IFNULL(p_first, ''));
  SELECT 快递公司编号 INTO v_code FROM qn_express WHERE 快递公司名称 = p_express;
  IF v_code IS NULL THEN
    SELECT CONCAT('快递公司[', IFNULL(p_express, ''), ']不存在') AS 信息;
  ELSEIF v_first <> '' AND (CHAR_LENGTH(v_first) < 5 OR RIGHT(v_first, 5) NOT REGEXP '^[0-9]{5}$') THEN
    SELECT CONCAT('起始单号[', v_first, ']的最后5位必须是数字') AS 信息;
  ELSE
    SET v_prefix = LEFT(v_first, CHAR_LENGTH(v_first) - 5);
    SET v_serial = IF(v_first = '', 0, CAST(RIGHT(v_first, 5) AS UNSIGNED));
    DROP TEMPORARY TABLE IF EXISTS qn_gen;
    CREATE TEMPORARY TABLE qn_gen (行号 INT, 订单编号 VARCHAR(40), 新单号 VARCHAR(50), 取号序 INT);
    INSERT INTO qn_gen (行号, 订单编号) SELECT ROW_NUMBER() OVER (), 订单编号 FROM tempinto;
    UPDATE qn_gen g JOIN (
      SELECT g2.订单编号, ROW_NUMBER() OVER (ORDER BY IF(p_sort = '订单编号', g2.订单编号, LPAD(g2.行号, 10, '0'))) AS n
        FROM qn_gen g2 JOIN qn_order o ON o.订单编号 = g2.订单编号
       WHERE IFNULL(p_replace, '0') = '1' OR o.快递单号 = ''
    ) x ON x.订单编号 = g.订单编号
       SET g.取号序 = x.n;
    UPDATE qn_gen SET 新单号 = CONCAT(v_prefix, LPAD(v_serial + 取号序 - 1, 5, '0')) WHERE 取号序 IS NOT NULL AND v_first <> '';
    UPDATE qn_order o JOIN qn_gen g ON g.订单编号 = o.订单编号
       SET o.快递公司编号 = v_code, o.快递单号 = IFNULL(g.新单号, o.快递单号);
    INSERT INTO qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间)
    SELECT o.订单编号, '生成单号', p_express, o.快递单号, IFNULL(p_type, ''), IFNULL(p_user, ''), IFNULL(p_ip, ''), NOW()
      FROM qn_order o JOIN qn_gen g ON g.订单编号 = o.订单编号;
    SELECT o.objid, o.订单编号, o.快递公司编号 AS 快递公司, o.快递单号
      FROM qn_gen g JOIN qn_order o ON o.订单编号 = g.订单编号 ORDER BY g.行号;
    DROP TEMPORARY TABLE qn_gen;
  END IF;
END$$

-- WT_USR_T0934_23 / _24: imported numbers (tempinto: 订单编号, 快递单号, 快递公司 name or ''): the check of each row; _24
-- saves the rows that pass and answers how many.
CREATE OR REPLACE PROCEDURE qn_import_numbers(IN p_replace VARCHAR(5), IN p_save INT, IN p_user VARCHAR(50))
BEGIN
  DECLARE v_n INT;
  DROP TEMPORARY TABLE IF EXISTS qn_imp;
  CREATE TEMPORARY TABLE qn_imp (订单编号 VARCHAR(40), 原快递单号 VARCHAR(50), 新快递单号 VARCHAR(50), 快递公司 VARCHAR(50), 快递公司编号 VARCHAR(20), 说明 VARCHAR(100));
  INSERT INTO qn_imp
  SELECT TRIM(t.订单编号), o.快递单号, TRIM(IFNULL(t.快递单号, '')), IFNULL(t.快递公司, ''), e.快递公司编号,
         CASE WHEN o.订单编号 IS NULL THEN '订单不存在'
              WHEN TRIM(IFNULL(t.快递单号, '')) = '' THEN '单号为空'
              WHEN o.发货状态 <> '未发货' THEN '订单已发货'
              WHEN IFNULL(t.快递公司, '') <> '' AND e.快递公司编号 IS NULL THEN '快递公司不存在'
              WHEN EXISTS (SELECT 1 FROM qn_order x WHERE x.快递单号 = TRIM(t.快递单号) AND x.订单编号 <> o.订单编号) THEN '单号已被其他订单使用'
              WHEN o.快递单号 <> '' AND o.快递单号 <> TRIM(t.快递单号) AND IFNULL(p_replace, '0') <> '1' THEN '已有单号(不覆盖)'
              ELSE '可导入' END
    FROM tempinto t
    LEFT JOIN qn_order o ON o.订单编号 = TRIM(t.订单编号)
    LEFT JOIN qn_express e ON e.快递公司名称 = t.快递公司;
  IF p_save = 1 THEN
    UPDATE qn_order o JOIN qn_imp i ON i.订单编号 = o.订单编号
       SET o.快递单号 = i.新快递单号, o.快递公司编号 = IFNULL(i.快递公司编号, o.快递公司编号)
     WHERE i.说明 = '可导入';
    INSERT INTO qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间)
    SELECT i.订单编号, '导入单号', i.快递公司, i.新快递单号, '', IFNULL(p_user, ''), '', NOW() FROM qn_imp i WHERE i.说明 = '可导入';
    SELECT COUNT(*) INTO v_n FROM qn_imp WHERE 说明 = '可导入';
    SELECT v_n AS 成功条数;
  ELSE
    SELECT 订单编号, 原快递单号, 新快递单号, 快递公司, 说明 FROM qn_imp;
  END IF;
  DROP TEMPORARY TABLE qn_imp;
END$$

-- WT_USR_T0934_36: the products of the ticked orders (tempinto.objexplain_chk) summed.
CREATE OR REPLACE PROCEDURE qn_summary()
BEGIN
  SELECT i.产品编号, i.条形码, i.产品名称, i.规格, i.库位名称, SUM(i.订货数量) AS 数量, COUNT(DISTINCT i.订单编号) AS 订单数
    FROM qn_order_item i JOIN tempinto t ON t.objexplain_chk = i.订单编号
   GROUP BY i.产品编号, i.条形码, i.产品名称, i.规格, i.库位名称
   ORDER BY i.库位名称, i.产品编号;
END$$

-- WT_USR_T0934_32: secondary sorting of the ticked orders: each order gets a box (框号分组 round-box, p_num boxes a round;
-- all in round 1 when p_num is empty or 0). Table 1 the lines by box, table 2 the box of each order.
CREATE OR REPLACE PROCEDURE qn_secondary_sorting(IN p_num VARCHAR(10))
BEGIN
  DECLARE v_num INT DEFAULT IF(IFNULL(p_num, '') REGEXP '^[0-9]+$', CAST(p_num AS UNSIGNED), 0);
  DROP TEMPORARY TABLE IF EXISTS qn_box_of;
  CREATE TEMPORARY TABLE qn_box_of (订单编号 VARCHAR(40), 框号分组 VARCHAR(20));
  INSERT INTO qn_box_of
  SELECT x.订单编号, IF(v_num > 0, CONCAT(FLOOR((x.n - 1) / v_num) + 1, '-', MOD(x.n - 1, v_num) + 1), CONCAT('1-', x.n))
    FROM (SELECT t.objexplain_chk AS 订单编号, ROW_NUMBER() OVER (ORDER BY IFNULL(t.xulie, 0), t.objexplain_chk) AS n FROM tempinto t) x;
  IF NOT EXISTS (SELECT 1 FROM qn_order_item i JOIN qn_box_of b ON b.订单编号 = i.订单编号) THEN
    SELECT '选择的订单没有产品明细，不能分拣。' AS 信息;
  ELSE
    UPDATE qn_order o JOIN qn_box_of b ON b.订单编号 = o.订单编号 SET o.框号分组 = b.框号分组;
    SELECT b.框号分组, i.订单编号, i.产品编号, i.产品名称, i.规格, i.订货数量 AS 数量, i.库位名称
      FROM qn_order_item i JOIN qn_box_of b ON b.订单编号 = i.订单编号
     ORDER BY CAST(SUBSTRING_INDEX(b.框号分组, '-', 1) AS UNSIGNED), CAST(SUBSTRING_INDEX(b.框号分组, '-', -1) AS UNSIGNED), i.objid;
    SELECT 订单编号, 框号分组 FROM qn_box_of;
  END IF;
  DROP TEMPORARY TABLE qn_box_of;
END$$

-- WT_USR_T0934_82: a printed secondary-sorting sheet (tempinto: its lines) becomes a sorting list; answers its number.
CREATE OR REPLACE PROCEDURE qn_sorting_save(IN p_user VARCHAR(50))
BEGIN
  DECLARE v_no VARCHAR(30);
  SELECT CONCAT('FJ', DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(COUNT(*) + 1, 4, '0')) INTO v_no
    FROM qn_sorting WHERE 分拣单号 LIKE CONCAT('FJ', DATE_FORMAT(NOW(), '%Y%m%d'), '%');
  INSERT INTO qn_sorting (分拣单号, 仓库, 订单数, 操作员, 分拣时间)
  SELECT v_no, IFNULL(MIN(o.仓库), ''), COUNT(DISTINCT t.订单编号), IFNULL(p_user, ''), NOW()
    FROM tempinto t LEFT JOIN qn_order o ON o.订单编号 = t.订单编号;
  INSERT INTO qn_sorting_item SELECT v_no, t.框号分组, t.订单编号, t.产品编号, t.产品名称, t.规格, t.数量, t.库位名称 FROM tempinto t;
  SELECT v_no AS 分拣单号;
END$$

-- WT_USR_T0934_80: the ticked orders (tempinto.订单编号) by delivery address: a message row (1), addresses (2), orders (3).
CREATE OR REPLACE PROCEDURE qn_address_summary()
BEGIN
  SELECT '' AS 信息;
  SELECT CONCAT(o.省, o.市, o.区, o.买家地址) AS 买家地址, MIN(o.收货人) AS 收货人, MIN(o.手机) AS 手机, COUNT(*) AS 订单数,
         GROUP_CONCAT(o.订单编号 ORDER BY o.订单编号) AS 订单编号
    FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号
   GROUP BY CONCAT(o.省, o.市, o.区, o.买家地址) ORDER BY 买家地址;
  SELECT CONCAT(o.省, o.市, o.区, o.买家地址) AS 买家地址, o.订单编号, o.收货人, i.产品名称, i.规格, i.订货数量 AS 数量
    FROM qn_order o JOIN tempinto t ON t.订单编号 = o.订单编号 JOIN qn_order_item i ON i.parentid = o.objid
   ORDER BY 买家地址, o.订单编号, i.objid;
END$$

-- WT_USR_T0934_62: the packing list of one order: lines (1), totals (2), header (3).
CREATE OR REPLACE PROCEDURE qn_box_list(IN p_order VARCHAR(40))
BEGIN
  SELECT 系列品, 货号, 规格, 数量, 单位, CEILING(数量 / 装箱数) AS 箱数, 装箱数, CONCAT(装箱数, 单位, '/箱') AS 装箱率,
         长, 宽, 高, ROUND(CEILING(数量 / 装箱数) * 长 * 宽 * 高 / 1000000, 4) AS 立方数, 套装编号
    FROM qn_box WHERE 订单编号 = p_order ORDER BY 序号;
  SELECT SUM(数量) AS 总数量, SUM(CEILING(数量 / 装箱数)) AS 总箱数 FROM qn_box WHERE 订单编号 = p_order;
  SELECT o.订单编号, o.收货人 AS 客户名称, IF(o.手机 <> '', o.手机, o.电话) AS 电话, CONCAT(o.省, o.市, o.区, o.买家地址) AS 收货地址,
         o.客服备注 AS 备注, o.业务员姓名 AS 业务员, DATE_FORMAT(NOW(), '%Y-%m-%d') AS 制表日期
    FROM qn_order o WHERE o.订单编号 = p_order;
END$$

-- WT_USR_T0934_74: to-do counts: to print (1), printed not shipped (2), held (3), and the newest sorting list (4).
CREATE OR REPLACE PROCEDURE qn_todo()
BEGIN
  SELECT COUNT(*) AS 待打印 FROM qn_order WHERE 已打印 = 0 AND 发货状态 = '未发货' AND 是否挂起 = 0;
  SELECT COUNT(*) AS 待发货 FROM qn_order WHERE 已打印 = 1 AND 发货状态 = '未发货';
  SELECT COUNT(*) AS 已挂起 FROM qn_order WHERE 是否挂起 = 1 AND 发货状态 = '未发货';
  SELECT IFNULL((SELECT 分拣单号 FROM qn_sorting ORDER BY 分拣时间 DESC, 分拣单号 DESC LIMIT 1), '') AS 波次号;
END$$

-- WT_USR_T0934_58: 新增 / 修改 / 删除 a query plan of the user.
CREATE OR REPLACE PROCEDURE qn_plan_save(IN p_type VARCHAR(10), IN p_name VARCHAR(50), IN p_id VARCHAR(10), IN p_order VARCHAR(10), IN p_user VARCHAR(50))
BEGIN
  IF p_type = '新增' THEN
    INSERT INTO qn_plan (方案名称, 排序, 类型, 操作员) VALUES (p_name, IF(IFNULL(p_order, '') REGEXP '^[0-9]+$', p_order, 0), '', p_user);
  ELSEIF p_type = '删除' THEN
    DELETE FROM qn_plan WHERE 编号 = p_id AND 操作员 = p_user;
  ELSE
    UPDATE qn_plan SET 方案名称 = p_name, 排序 = IF(IFNULL(p_order, '') REGEXP '^[0-9]+$', p_order, 排序) WHERE 编号 = p_id AND 操作员 = p_user;
  END IF;
END$$

-- WT_USR_T0934_48 / _51: sorting lists by time and keyword (分拣单号 or an order number in it) / the lines of one.
CREATE OR REPLACE PROCEDURE qn_sorting_list(IN p_timetype VARCHAR(20), IN p_kw VARCHAR(50), IN p_begin VARCHAR(20), IN p_end VARCHAR(20))
BEGIN
  SELECT s.分拣单号, w.仓库名称 AS 仓库, s.订单数, s.操作员, s.分拣时间, s.打印时间
    FROM qn_sorting s LEFT JOIN qn_warehouse w ON w.仓库编号 = s.仓库
   WHERE (IF(p_timetype = '打印时间', s.打印时间, s.分拣时间) BETWEEN STR_TO_DATE(p_begin, '%Y-%m-%d %H:%i:%s') AND STR_TO_DATE(p_end, '%Y-%m-%d %H:%i:%s'))
     AND (IFNULL(p_kw, '') = '' OR s.分拣单号 LIKE CONCAT('%', p_kw, '%')
          OR EXISTS (SELECT 1 FROM qn_sorting_item i WHERE i.分拣单号 = s.分拣单号 AND i.订单编号 = p_kw))
   ORDER BY s.分拣时间 DESC;
END$$

-- WT_USR_T0934_10 (类型 1): the uploaded sorting lists (tempinto.分拣单号) to fill the Excel template: headers (1), lines (2);
-- their 打印时间 is set.
CREATE OR REPLACE PROCEDURE qn_sorting_print()
BEGIN
  UPDATE qn_sorting s JOIN tempinto t ON t.分拣单号 = s.分拣单号 SET s.打印时间 = NOW();
  SELECT s.分拣单号, s.仓库, s.订单数, s.操作员, s.分拣时间 FROM qn_sorting s JOIN tempinto t ON t.分拣单号 = s.分拣单号 ORDER BY s.分拣单号;
  SELECT i.* FROM qn_sorting_item i JOIN tempinto t ON t.分拣单号 = i.分拣单号 ORDER BY i.分拣单号, i.框号分组, i.订单编号;
END$$

-- WT_USR_T1235_02 / _18: print data of the uploaded orders (tempinto.订单编号, in the upload order, or by 订单编号 with
-- p_sort = 1) for thermal sheets and electronic waybill numbers.
CREATE OR REPLACE PROCEDURE qn_thermal_orders(IN p_sort VARCHAR(5))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS qn_th;
  CREATE TEMPORARY TABLE qn_th (行号 INT, 订单编号 VARCHAR(40));
  INSERT INTO qn_th SELECT ROW_NUMBER() OVER (), 订单编号 FROM tempinto;
  SELECT o.订单编号, o.快递单号, IFNULL(e.快递公司名称, '') AS 快递公司名称, o.快递公司编号 AS 快递公司,
         w.发件人姓名, w.发件人省, w.发件人市, w.发件人区, w.发件人地址, w.发件人电话, w.发件人手机, w.发件人邮编,
         o.收货人, o.省, o.市, o.区, o.买家地址, o.邮政编码, o.电话, o.手机, o.重量, o.客服备注, o.热敏打印状态
    FROM qn_th t JOIN qn_order o ON o.订单编号 = t.订单编号
    LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
    LEFT JOIN qn_warehouse w ON w.仓库编号 = o.仓库
   ORDER BY IF(p_sort = '1', o.订单编号, LPAD(t.行号, 10, '0'));
  DROP TEMPORARY TABLE qn_th;
END$$

-- WT_USR_T1235_06: a number (类型 1) or weight (类型 2) edited on the thermal print screen.
CREATE OR REPLACE PROCEDURE qn_thermal_update(IN p_order VARCHAR(40), IN p_value VARCHAR(50), IN p_type VARCHAR(5), IN p_user VARCHAR(50))
BEGIN
  IF p_type = '1' THEN
    UPDATE qn_order SET 快递单号 = TRIM(p_value) WHERE 订单编号 = p_order;
    CALL qn_log(p_order, '修改单号', '热敏打印', p_user, '');
  ELSEIF TRIM(p_value) REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN
    UPDATE qn_order SET 重量 = CAST(TRIM(p_value) AS DECIMAL(10,3)) WHERE 订单编号 = p_order;
  END IF;
END$$

-- WT_USR_T1235_20 / _26: electronic waybill numbers of EMS (tempinto: bigAccountDataId, billno) / SF (tempinto: 订单编号,
-- 快递单号, 原寄地代码, 目的地代码). Table 1 the orders not saved (number used by another order, or no such order), table 2
-- the saved orders.
CREATE OR REPLACE PROCEDURE qn_temp_save(IN p_sf INT, IN p_user VARCHAR(50))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS qn_got;
  CREATE TEMPORARY TABLE qn_got (订单编号 VARCHAR(40), 快递单号 VARCHAR(50), 原寄地代码 VARCHAR(20), 目的地代码 VARCHAR(20), 可保存 INT);
  IF p_sf = 1 THEN
    INSERT INTO qn_got SELECT 订单编号, 快递单号, IFNULL(原寄地代码, ''), IFNULL(目的地代码, ''), 0 FROM tempinto;
  ELSE
    INSERT INTO qn_got SELECT bigAccountDataId, billno, '', '', 0 FROM tempinto;
  END IF;
  UPDATE qn_got g SET g.可保存 = 1
   WHERE EXISTS (SELECT 1 FROM qn_order o WHERE o.订单编号 = g.订单编号)
     AND NOT EXISTS (SELECT 1 FROM qn_order o WHERE o.快递单号 = g.快递单号 AND o.订单编号 <> g.订单编号);
  UPDATE qn_order o JOIN qn_got g ON g.订单编号 = o.订单编号 AND g.可保存 = 1
     SET o.快递单号 = g.快递单号, o.原寄地代码 = g.原寄地代码, o.目的地代码 = g.目的地代码;
  INSERT INTO qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间)
  SELECT g.订单编号, '电子面单', IF(p_sf = 1, '顺丰速运', 'EMS'), g.快递单号, '', IFNULL(p_user, ''), '', NOW() FROM qn_got g WHERE g.可保存 = 1;
  SELECT 订单编号 FROM qn_got WHERE 可保存 = 0;
  SELECT o.objid AS 编号, o.订单编号, o.快递单号, o.快递公司编号 AS 快递公司, IFNULL(e.快递公司名称, '') AS 快递公司名称, o.处理状态
    FROM qn_got g JOIN qn_order o ON o.订单编号 = g.订单编号 LEFT JOIN qn_express e ON e.快递公司编号 = o.快递公司编号
   WHERE g.可保存 = 1 ORDER BY o.订单编号;
  DROP TEMPORARY TABLE qn_got;
END$$

-- For MeldeNix's pre-assignment (pr_yfp_保存单号): copies its temporary table yfp_saved into qn_order.
CREATE OR REPLACE PROCEDURE qn_yfp_save()
BEGIN
  UPDATE qn_order o JOIN yfp_saved s ON s.订单编号 = o.订单编号
     SET o.快递单号 = s.快递单号, o.原寄地代码 = IFNULL(s.原寄地代码, o.原寄地代码), o.目的地代码 = IFNULL(s.目的地代码, o.目的地代码);
END$$

DELIMITER ;
