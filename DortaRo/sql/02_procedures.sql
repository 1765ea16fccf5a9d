-- DortaRo: the stored procedures ExcuteSql calls ("wfp..pr_X" is procedure pr_X of database wfp).
-- Parameters are named p_<name of the caller's SqlParameter>; WFPConnection binds them by name and
-- gives NULL to one the caller leaves out. @dbname values arrive as "主帐号." (the account database);
-- @temptable / @table1 / @table2 name a staging table "主帐号..[店铺编号...]" the engine just filled.
USE wfp;
DELIMITER $$

-- "demo." -> "demo"
CREATE OR REPLACE FUNCTION fn_T接口_帐套(p VARCHAR(200)) RETURNS VARCHAR(200) DETERMINISTIC
RETURN TRIM(TRAILING '.' FROM IFNULL(p, ''))$$

-- The value of one column of a row kept as JSON (NULL when absent).
CREATE OR REPLACE FUNCTION fn_T接口_值(d LONGTEXT, k VARCHAR(100)) RETURNS VARCHAR(4000) DETERMINISTIC
RETURN JSON_VALUE(d, CONCAT('$."', k, '"'))$$

-- Reads staging table p_table ("db..[t]") into the session table tmp_临时表 as one JSON row each,
-- under 表号 p_表号 (the engine's ID_Num/old columns are left out).
CREATE OR REPLACE PROCEDURE pr_T接口_内部_读取临时表(IN p_table VARCHAR(400), IN p_表号 INT)
BEGIN
  DECLARE v_name VARCHAR(400) DEFAULT REPLACE(REPLACE(IFNULL(p_table, ''), '[', ''), ']', '');
  DECLARE v_db VARCHAR(200) DEFAULT SUBSTRING_INDEX(v_name, '..', 1);
  DECLARE v_t VARCHAR(200) DEFAULT SUBSTRING_INDEX(v_name, '..', -1);
  DECLARE v_cols LONGTEXT;
  DECLARE v_err VARCHAR(500);
  CREATE TEMPORARY TABLE IF NOT EXISTS tmp_临时表 (表号 INT NOT NULL, 数据 LONGTEXT) DEFAULT CHARSET=utf8mb4;
  DELETE FROM tmp_临时表 WHERE 表号 = p_表号;
  SELECT GROUP_CONCAT(CONCAT('''', REPLACE(COLUMN_NAME, '''', ''''''), ''',`', REPLACE(COLUMN_NAME, '`', '``'), '`')
                      ORDER BY ORDINAL_POSITION SEPARATOR ',')
    INTO v_cols FROM information_schema.COLUMNS
   WHERE TABLE_SCHEMA = v_db AND TABLE_NAME = v_t AND COLUMN_NAME NOT IN ('ID_Num', 'old');
  IF v_cols IS NULL THEN
    SET v_err = CONCAT('临时表不存在: ', IFNULL(p_table, ''));
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = v_err;
  END IF;
  SET @t接口_sql = CONCAT('INSERT INTO tmp_临时表 (表号, 数据) SELECT ', p_表号, ', JSON_OBJECT(', v_cols, ') FROM `',
                        REPLACE(v_db, '`', '``'), '`.`', REPLACE(v_t, '`', '``'), '`');
  PREPARE t接口_st FROM @t接口_sql;
  EXECUTE t接口_st;
  DEALLOCATE PREPARE t接口_st;
END$$

-- ---------------------------------------------------------------- 系统
CREATE OR REPLACE PROCEDURE pr_T接口_系统_读取主体功能表()
BEGIN
  SELECT 功能列表 FROM T接口_主体功能表 WHERE 是否启用 = 1 ORDER BY 功能列表;
END$$

-- The shops to run for one job type: rows of the host's software version (@version). Empty times
-- start the window one 同步时间段 (hours) back.
CREATE OR REPLACE PROCEDURE pr_T接口_系统_自动执行店铺列表(IN p_dbname VARCHAR(50), IN p_Type VARCHAR(50),
  IN p_isservice VARCHAR(10), IN p_version VARCHAR(10))
BEGIN
  SELECT 主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 文件, 类, 方法, key1, key2, key3, key4, key5,
         同步间隔, 同步方式,
         IF(开始时间 = '', DATE_FORMAT(NOW() - INTERVAL CAST(IF(同步时间段 = '', '24', 同步时间段) AS UNSIGNED) HOUR, '%Y-%m-%d %H:%i:%s'), 开始时间) AS 开始时间,
         IF(结束时间 = '', DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s'), 结束时间) AS 结束时间,
         同步时间段, 单据状态, 状态必传, 是否批量发货, 失败重试次数, 线程数, 分页条数, 开始页码, 结束页码, 软件版本,
         中转服务器, 主帐号密码, 服务器, 旺旺ID, RDS服务器, rdsid, 是否启用, 是否激活
    FROM T接口_店铺任务表
   WHERE 操作类型 = p_Type AND 自动执行 = '1' AND 软件版本 = IFNULL(p_version, '')
   ORDER BY ID;
END$$

-- Shops switched off: the running workers of these rows stop after their current pass.
CREATE OR REPLACE PROCEDURE pr_T接口_系统_不自动执行店铺列表()
BEGIN
  SELECT 操作类型 AS 功能, 主帐号, 店铺编号 FROM T接口_店铺任务表 WHERE 自动执行 <> '1';
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_系统_写入执行日志(IN p_Dbname VARCHAR(50), IN p_PlatForm VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_KeyStr TEXT, IN p_operation VARCHAR(100), IN p_step TEXT, IN p_RequestStr MEDIUMTEXT, IN p_ResponeStr MEDIUMTEXT, IN p_runbatch VARCHAR(50))
BEGIN
  INSERT INTO T接口_执行日志 (主帐号, 平台类型, 店铺编号, 关键字, 操作, 步骤, 请求, 响应, 批次)
  VALUES (p_Dbname, p_PlatForm, p_shopid, p_KeyStr, p_operation, p_step, p_RequestStr, p_ResponeStr, p_runbatch);
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_系统_写入执行结果日志(IN p_Dbname VARCHAR(50), IN p_PlatForm VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_starttime VARCHAR(30), IN p_endtime VARCHAR(30), IN p_excutestarttime VARCHAR(30), IN p_excuteendtime VARCHAR(30),
  IN p_success VARCHAR(10), IN p_excuterunmsg TEXT, IN p_excutemsg TEXT, IN p_runmodel VARCHAR(50),
  IN p_file1 VARCHAR(500), IN p_file2 VARCHAR(500), IN p_runbatch VARCHAR(50), IN p_runtype VARCHAR(50))
BEGIN
  INSERT INTO T接口_执行结果日志 (主帐号, 平台类型, 店铺编号, 开始时间, 结束时间, 执行开始时间, 执行结束时间, 是否成功,
                             执行信息, 执行结果, 同步方式, 文件1, 文件2, 批次, 功能)
  VALUES (p_Dbname, p_PlatForm, p_shopid, p_starttime, p_endtime, p_excutestarttime, p_excuteendtime, p_success,
          p_excuterunmsg, p_excutemsg, p_runmodel, p_file1, p_file2, p_runbatch, p_runtype);
END$$

CREATE OR REPLACE PROCEDURE Pr_写入自动执行日志(IN p_Dbname VARCHAR(50), IN p_Type VARCHAR(50), IN p_PlatForm VARCHAR(50),
  IN p_ShopId VARCHAR(50), IN p_ExcuteTime DATETIME, IN p_SuceessTime DATETIME, IN p_StartTime DATETIME, IN p_EndTime DATETIME, IN p_Msg TEXT)
BEGIN
  INSERT INTO T接口_自动执行日志 (主帐号, 功能, 平台类型, 店铺编号, 执行时间, 成功时间, 开始时间, 结束时间, 信息)
  VALUES (p_Dbname, p_Type, p_PlatForm, p_ShopId, p_ExcuteTime, p_SuceessTime, p_StartTime, p_EndTime, p_Msg);
END$$

-- IsRun '0': the permission row of the shop's current credentials (none = check needed);
-- IsRun '1': the check passed, so it is recorded and switched off.
CREATE OR REPLACE PROCEDURE pr_T接口_建权_验证建权(IN p_dbname VARCHAR(50), IN p_objname VARCHAR(100), IN p_key1 VARCHAR(500),
  IN p_key2 VARCHAR(500), IN p_key3 VARCHAR(500), IN p_IsRun VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  IF p_IsRun = '1' THEN
    INSERT INTO T接口_建权 (主帐号, 对象, key1, key2, key3, 启用建权, 建权时间)
    VALUES (v_db, p_objname, IFNULL(p_key1, ''), IFNULL(p_key2, ''), IFNULL(p_key3, ''), 0, NOW())
    ON DUPLICATE KEY UPDATE key1 = VALUES(key1), key2 = VALUES(key2), key3 = VALUES(key3), 启用建权 = 0, 建权时间 = NOW();
  END IF;
  SELECT 启用建权, 建权时间 FROM T接口_建权
   WHERE 主帐号 = v_db AND 对象 = p_objname AND key1 = IFNULL(p_key1, '') AND key2 = IFNULL(p_key2, '') AND key3 = IFNULL(p_key3, '');
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_同步商品时间读取(IN p_dbname VARCHAR(50), IN p_vision VARCHAR(10))
BEGIN
  SELECT 同步商品时间 FROM T接口_同步商品时间 WHERE 主帐号 = fn_T接口_帐套(p_dbname);
END$$

-- ---------------------------------------------------------------- 订单
-- Staging order rows (table1) and their lines (table2) go to the transfer tables; an order already
-- waiting there is replaced.
CREATE OR REPLACE PROCEDURE pr_T接口_订单_临时表写入中转表(IN p_Path VARCHAR(500), IN p_Tradefile VARCHAR(500), IN p_TradeInfofile VARCHAR(500),
  IN p_PlatForm VARCHAR(50), IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50), IN p_ShopId VARCHAR(50), IN p_runbattch VARCHAR(50),
  IN p_table1 VARCHAR(400), IN p_table2 VARCHAR(400), IN p_is_guard VARCHAR(10), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_down INT DEFAULT 0;
  DECLARE v_update INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_table1, 1);
  CALL pr_T接口_内部_读取临时表(p_table2, 2);
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  SELECT COUNT(*) INTO v_update FROM T接口_订单中转表 z JOIN tmp_临时表 t ON t.表号 = 1
   WHERE z.主帐号 = v_db AND z.店铺编号 = p_ShopId AND z.订单编号 = fn_T接口_值(t.数据, '订单编号');
  DELETE d FROM T接口_订单明细中转表 d JOIN tmp_临时表 t ON t.表号 = 1
   WHERE d.主帐号 = v_db AND d.店铺编号 = p_ShopId AND d.订单编号 = fn_T接口_值(t.数据, '订单编号');
  INSERT INTO T接口_订单中转表 (主帐号, 操作员, 平台类型, 店铺编号, 订单编号, 批次, 是否守护, 文件路径, 数据)
  SELECT v_db, p_Wfpuser, p_PlatForm, p_ShopId, fn_T接口_值(数据, '订单编号'), p_runbattch, p_is_guard, CONCAT(IFNULL(p_Path, ''), IFNULL(p_Tradefile, '')), 数据
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(fn_T接口_值(数据, '订单编号'), '') <> ''
  ON DUPLICATE KEY UPDATE 操作员 = VALUES(操作员), 批次 = VALUES(批次), 是否守护 = VALUES(是否守护), 文件路径 = VALUES(文件路径),
                          数据 = VALUES(数据), 写入时间 = NOW();
  INSERT INTO T接口_订单明细中转表 (主帐号, 店铺编号, 订单编号, 批次, 数据)
  SELECT v_db, p_ShopId, fn_T接口_值(数据, '订单编号'), p_runbattch, 数据 FROM tmp_临时表 WHERE 表号 = 2;
  SELECT CONCAT('成功:下载', v_down, ',导入', v_down - v_update, ',更新', v_update) AS 结果;
END$$

-- Transfer tables -> business tables of the account (an order already there is updated).
CREATE OR REPLACE PROCEDURE pr_T接口_订单_中转表写入业务表(IN p_Dbname VARCHAR(50), IN p_wfpuser VARCHAR(50))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_count INT DEFAULT 0;
  SELECT COUNT(*) INTO v_count FROM T接口_订单中转表 WHERE 主帐号 = v_db;
  DELETE m FROM T接口_订单明细 m JOIN T接口_订单中转表 z ON z.主帐号 = m.主帐号 AND z.店铺编号 = m.店铺编号 AND z.订单编号 = m.订单编号
   WHERE z.主帐号 = v_db;
  INSERT INTO T接口_订单 (主帐号, 平台类型, 店铺编号, 订单编号, 订单状态, 收货人姓名, 收货地址, 数据, 来源)
  SELECT 主帐号, 平台类型, 店铺编号, 订单编号, fn_T接口_值(数据, '订单状态'), fn_T接口_值(数据, '收货人姓名'),
         fn_T接口_值(数据, '收货地址'), 数据, '同步订单'
    FROM T接口_订单中转表 WHERE 主帐号 = v_db
  ON DUPLICATE KEY UPDATE 订单状态 = VALUES(订单状态), 收货人姓名 = VALUES(收货人姓名), 收货地址 = VALUES(收货地址),
                          数据 = VALUES(数据), 更新时间 = NOW();
  INSERT INTO T接口_订单明细 (主帐号, 店铺编号, 订单编号, 数据)
  SELECT 主帐号, 店铺编号, 订单编号, 数据 FROM T接口_订单明细中转表 WHERE 主帐号 = v_db;
  DELETE FROM T接口_订单明细中转表 WHERE 主帐号 = v_db;
  DELETE FROM T接口_订单中转表 WHERE 主帐号 = v_db;
  SELECT CONCAT('写入业务表', v_count, '单') AS 结果;
END$$

-- Orders of one buyer and address that are not shipped yet get one 合并编号 (the smallest order number).
CREATE OR REPLACE PROCEDURE pr_T接口_订单_自动批量合并快递单(IN p_Dbname VARCHAR(50), IN p_操作员 VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  UPDATE T接口_订单 o
    JOIN (SELECT 店铺编号, 收货人姓名, 收货地址, MIN(订单编号) AS 合并编号
            FROM T接口_订单
           WHERE 主帐号 = v_db AND 合并编号 IS NULL AND IFNULL(收货人姓名, '') <> '' AND IFNULL(订单状态, '') NOT IN ('已发货', '交易成功', '交易关闭', '已取消')
           GROUP BY 店铺编号, 收货人姓名, 收货地址 HAVING COUNT(*) > 1) g
      ON g.店铺编号 = o.店铺编号 AND g.收货人姓名 = o.收货人姓名 AND g.收货地址 <=> o.收货地址
     SET o.合并编号 = g.合并编号
   WHERE o.主帐号 = v_db AND o.合并编号 IS NULL AND IFNULL(o.订单状态, '') NOT IN ('已发货', '交易成功', '交易关闭', '已取消');
  SELECT CONCAT('合并', ROW_COUNT(), '单') AS 结果;
END$$

-- Business orders without lines go to the to-download list (their detail is fetched again).
CREATE OR REPLACE PROCEDURE pr_T接口_订单_业务表守护写入待下载表(IN p_Dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  INSERT IGNORE INTO T接口_待下载列表 (主帐号, 店铺编号, 订单编号)
  SELECT o.主帐号, o.店铺编号, o.订单编号 FROM T接口_订单 o
   WHERE o.主帐号 = v_db
     AND NOT EXISTS (SELECT 1 FROM T接口_订单明细 m WHERE m.主帐号 = o.主帐号 AND m.店铺编号 = o.店铺编号 AND m.订单编号 = o.订单编号);
  SELECT CONCAT('写入待下载', ROW_COUNT(), '单') AS 结果;
END$$

-- type '读取': the shop's to-download orders, stamped with one runbattch; type '删除': drop that batch.
CREATE OR REPLACE PROCEDURE pr_T接口_订单_读取并清空待下载列表(IN p_Dbname VARCHAR(50), IN p_shopId VARCHAR(50), IN p_type VARCHAR(10),
  IN p_runbattch VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_batch VARCHAR(50) DEFAULT REPLACE(UUID(), '-', '');
  IF p_type = '删除' THEN
    DELETE FROM T接口_待下载列表 WHERE 主帐号 = v_db AND 店铺编号 = p_shopId AND runbattch = IFNULL(p_runbattch, '') AND runbattch <> '';
    SELECT CONCAT('删除', ROW_COUNT(), '单') AS 结果;
  ELSE
    UPDATE T接口_待下载列表 SET runbattch = v_batch WHERE 主帐号 = v_db AND 店铺编号 = p_shopId;
    SELECT 订单编号, runbattch FROM T接口_待下载列表 WHERE 主帐号 = v_db AND 店铺编号 = p_shopId AND runbattch = v_batch;
  END IF;
END$$

-- ---------------------------------------------------------------- 发货
CREATE OR REPLACE PROCEDURE Pr_T接口_发货_读取待发货快递单(IN p_操作员 VARCHAR(50), IN p_dbname VARCHAR(50), IN p_shoptype VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  SELECT 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, 子订单列表, 是否子订单发货, 订单包裹数量,
         订单可发包裹数量, 美丽说编号, 建行物流编号, '0' AS 合并, '1' AS `check`, 发货状态 AS 状态,
         mailType, 是否经销单, 子订单退款
    FROM T接口_待发货快递单
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shoptype AND 发货状态 = '待发货'
   ORDER BY ID;
END$$

-- 发货守护: waybills whose report failed are tried again.
CREATE OR REPLACE PROCEDURE pr_T接口_发货_读取发货守护数据(IN p_操作员 VARCHAR(50), IN p_dbname VARCHAR(50), IN p_shopid VARCHAR(50), IN p_platform VARCHAR(50))
BEGIN
  SELECT 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, 子订单列表, 是否子订单发货, 订单包裹数量,
         订单可发包裹数量, 美丽说编号, 建行物流编号, '0' AS 合并, '1' AS `check`, 发货状态 AS 状态,
         mailType, 是否经销单, 子订单退款
    FROM T接口_待发货快递单
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND 发货状态 = '发货失败'
   ORDER BY ID;
END$$

-- Logs one attempt; result code 2 or less marks the waybill shipped, else failed.
CREATE OR REPLACE PROCEDURE pr_T接口_发货_写入发货日志(IN p_操作员 VARCHAR(50), IN p_dbname VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_platform VARCHAR(50), IN p_isGuard VARCHAR(10), IN p_resultType VARCHAR(10), IN p_KeyStr TEXT, IN p_operation VARCHAR(50),
  IN p_step VARCHAR(100), IN p_tid VARCHAR(200), IN p_company_code VARCHAR(100), IN p_company_name VARCHAR(100), IN p_out_sid VARCHAR(100),
  IN p_requeststr MEDIUMTEXT, IN p_responeStr MEDIUMTEXT, IN p_runbatch VARCHAR(50), IN p_sysid VARCHAR(100), IN p_version VARCHAR(10),
  IN p_sub_tid VARCHAR(1000), IN p_isZiOrder VARCHAR(10), IN p_warpCount VARCHAR(10), IN p_canWarpCount VARCHAR(10),
  IN p_meiLiShuoId VARCHAR(100), IN p_jianHangId VARCHAR(100))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  INSERT INTO T接口_发货日志 (操作员, 主帐号, 店铺编号, 平台类型, 是否守护, 结果代码, 关键字, 操作, 步骤, 原始编号, 快递公司代码,
                          快递公司, 快递单号, 请求, 响应, 批次, 系统编号, 软件版本, 子订单列表, 是否子订单发货, 订单包裹数量,
                          订单可发包裹数量, 美丽说编号, 建行物流编号)
  VALUES (p_操作员, v_db, p_shopid, p_platform, p_isGuard, p_resultType, p_KeyStr, p_operation, p_step, p_tid, p_company_code,
          p_company_name, p_out_sid, p_requeststr, p_responeStr, p_runbatch, p_sysid, p_version, p_sub_tid, p_isZiOrder,
          p_warpCount, p_canWarpCount, p_meiLiShuoId, p_jianHangId);
  UPDATE T接口_待发货快递单
     SET 发货状态 = IF(CAST(p_resultType AS SIGNED) <= 2, '已发货', '发货失败'), 发货结果 = p_responeStr,
         发货次数 = 发货次数 + 1, 发货时间 = NOW()
   WHERE 主帐号 = v_db AND 系统编号 = p_sysid;
END$$

-- 发货状态复位: failed waybills of the account wait for delivery again.
CREATE OR REPLACE PROCEDURE Pr_更新发货状态(IN p_Dbname VARCHAR(50))
BEGIN
  UPDATE T接口_待发货快递单 SET 发货状态 = '待发货' WHERE 主帐号 = fn_T接口_帐套(p_Dbname) AND 发货状态 = '发货失败';
  SELECT CONCAT('复位', ROW_COUNT(), '单') AS 结果;
END$$

CREATE OR REPLACE PROCEDURE Pr_读取发货列表(IN p_Dbname VARCHAR(50), IN p_PlatForm VARCHAR(50), IN p_shopid VARCHAR(50))
BEGIN
  SELECT 系统编号, 原始编号, 快递公司, 快递单号, 发货状态, 发货结果, 发货时间 FROM T接口_待发货快递单
   WHERE 主帐号 = fn_T接口_帐套(p_Dbname) AND 店铺编号 = p_shopid AND (p_PlatForm IS NULL OR 平台类型 = p_PlatForm)
   ORDER BY ID;
END$$

-- ---------------------------------------------------------------- 退款 / 插旗 / 退货备注
CREATE OR REPLACE PROCEDURE Pr_T接口_退款_读取待退款单(IN p_dbname VARCHAR(50), IN p_shopid VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  SELECT 原始编号, 退款单号, 退款金额, 退款说明 FROM T接口_待退款单
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND 退款状态 = '待退款' ORDER BY ID;
END$$

-- Result code 1 = refunded, 0 = failed.
CREATE OR REPLACE PROCEDURE Pr_T接口_退款_写入退款日志(IN p_dbname VARCHAR(50), IN p_resultType VARCHAR(10), IN p_tid VARCHAR(200),
  IN p_refundId VARCHAR(200), IN p_responeStr MEDIUMTEXT, IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  INSERT INTO T接口_退款日志 (主帐号, 结果代码, 原始编号, 退款单号, 响应, 软件版本)
  VALUES (v_db, p_resultType, p_tid, p_refundId, p_responeStr, p_version);
  UPDATE T接口_待退款单 SET 退款状态 = IF(p_resultType = '1', '已退款', '退款失败'), 退款结果 = p_responeStr, 退款时间 = NOW()
   WHERE 主帐号 = v_db AND 退款单号 = p_refundId;
END$$

CREATE OR REPLACE PROCEDURE Pr_T接口_插旗_读取订单插旗备注(IN p_dbname VARCHAR(50), IN p_操作员 VARCHAR(50), IN p_shopid VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  SELECT 原始编号, 订单编号, 旗帜代码, 旗帜颜色, 备注内容 FROM T接口_订单插旗
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND 插旗状态 = '待插旗' ORDER BY ID;
END$$

-- Result code 1 = flagged; 2 and 3 = failed.
CREATE OR REPLACE PROCEDURE pr_T接口_插旗_写入插旗备注日志(IN p_操作员 VARCHAR(50), IN p_dbname VARCHAR(50), IN p_platform VARCHAR(50),
  IN p_shopid VARCHAR(50), IN p_resultType VARCHAR(10), IN p_operation VARCHAR(50), IN p_yid VARCHAR(200), IN p_tid VARCHAR(200),
  IN p_requeststr MEDIUMTEXT, IN p_responestr MEDIUMTEXT, IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  INSERT INTO T接口_插旗日志 (操作员, 主帐号, 平台类型, 店铺编号, 结果代码, 操作, 原始编号, 订单编号, 请求, 响应, 软件版本)
  VALUES (p_操作员, v_db, p_platform, p_shopid, p_resultType, p_operation, p_yid, p_tid, p_requeststr, p_responestr, p_version);
  UPDATE T接口_订单插旗 SET 插旗状态 = IF(p_resultType = '1', '已插旗', '插旗失败'), 插旗时间 = NOW()
   WHERE 主帐号 = v_db AND 店铺编号 = p_shopid AND 原始编号 = p_yid AND 插旗状态 = '待插旗';
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_退货备注_读取退货备注信息(IN p_wfpuser VARCHAR(50), IN p_dbname VARCHAR(50), IN p_shopid VARCHAR(50))
BEGIN
  SELECT ID AS 编号, 原始编号, 订单编号, 备注内容, 操作结果 FROM T接口_退货备注
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND 操作结果 IS NULL ORDER BY ID;
END$$

-- The plug-in's rows (编号, 操作结果) are written back.
CREATE OR REPLACE PROCEDURE pr_T接口_退货备注_更新退货备注信息(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  UPDATE T接口_退货备注 r JOIN tmp_临时表 t ON t.表号 = 1 AND r.ID = fn_T接口_值(t.数据, '编号')
     SET r.操作结果 = IFNULL(fn_T接口_值(t.数据, '操作结果'), ''), r.更新时间 = NOW()
   WHERE r.主帐号 = fn_T接口_帐套(p_dbname) AND r.店铺编号 = p_shopid;
  SELECT CONCAT('更新退货备注', ROW_COUNT(), '条') AS 结果;
END$$

-- Refund orders downloaded by 同步退款单 (table1 = RefundsData).
CREATE OR REPLACE PROCEDURE pr_T接口_退款_写入退款订单(IN p_PlatForm VARCHAR(50), IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50),
  IN p_ShopId VARCHAR(50), IN p_table1 VARCHAR(400), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_down INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_table1, 1);
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  INSERT INTO T接口_退款订单 (主帐号, 平台类型, 店铺编号, 来源, 退款单号, 数据)
  SELECT v_db, p_PlatForm, p_ShopId, '同步退款单', fn_T接口_值(数据, '退款单号'), 数据 FROM tmp_临时表
   WHERE 表号 = 1 AND IFNULL(fn_T接口_值(数据, '退款单号'), '') <> ''
  ON DUPLICATE KEY UPDATE 数据 = VALUES(数据), 更新时间 = NOW();
  SELECT CONCAT('成功:下载', v_down, '条退款单') AS 结果;
END$$

-- Paipai refunds: table1 the refunds, table2 their goods (PaiPaiRefundsItem).
CREATE OR REPLACE PROCEDURE pr_T接口_退款_写入拍拍退款单(IN p_PlatForm VARCHAR(50), IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50),
  IN p_ShopId VARCHAR(50), IN p_table1 VARCHAR(400), IN p_table2 VARCHAR(400), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_down INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_table1, 1);
  IF IFNULL(p_table2, '') <> '' THEN
    CALL pr_T接口_内部_读取临时表(p_table2, 2);
  ELSE
    DELETE FROM tmp_临时表 WHERE 表号 = 2;
  END IF;
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  INSERT INTO T接口_退款订单 (主帐号, 平台类型, 店铺编号, 来源, 退款单号, 数据)
  SELECT v_db, p_PlatForm, p_ShopId, '拍拍', IFNULL(fn_T接口_值(数据, '系统退款单号'), fn_T接口_值(数据, '外部退款单号')), 数据
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(IFNULL(fn_T接口_值(数据, '系统退款单号'), fn_T接口_值(数据, '外部退款单号')), '') <> ''
  ON DUPLICATE KEY UPDATE 数据 = VALUES(数据), 更新时间 = NOW();
  DELETE d FROM T接口_退款订单明细 d JOIN tmp_临时表 t ON t.表号 = 2
   WHERE d.主帐号 = v_db AND d.店铺编号 = p_ShopId AND d.退款单号 = IFNULL(fn_T接口_值(t.数据, '系统退款单号'), fn_T接口_值(t.数据, '外部退款单号'));
  INSERT INTO T接口_退款订单明细 (主帐号, 店铺编号, 退款单号, 数据)
  SELECT v_db, p_ShopId, IFNULL(fn_T接口_值(数据, '系统退款单号'), fn_T接口_值(数据, '外部退款单号')), 数据 FROM tmp_临时表 WHERE 表号 = 2;
  SELECT CONCAT('成功:下载', v_down, '条拍拍退款单') AS 结果;
END$$

CREATE OR REPLACE PROCEDURE pr_J接口_RefundSreceive_Insert(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  DECLARE v_count INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  SELECT COUNT(*) INTO v_count FROM tmp_临时表 WHERE 表号 = 1;
  INSERT INTO T接口_退款订单 (主帐号, 平台类型, 店铺编号, 来源, 退款单号, 数据)
  SELECT v_db, NULL, p_shopid, '退款签收', IFNULL(fn_T接口_值(数据, '退款单号'), fn_T接口_值(数据, '系统退款单号')), 数据 FROM tmp_临时表
   WHERE 表号 = 1 AND IFNULL(IFNULL(fn_T接口_值(数据, '退款单号'), fn_T接口_值(数据, '系统退款单号')), '') <> ''
  ON DUPLICATE KEY UPDATE 数据 = VALUES(数据), 更新时间 = NOW();
  SELECT CONCAT('写入退款单', v_count, '条') AS 结果;
END$$

CREATE OR REPLACE PROCEDURE pr_J接口_TradeAmount_Insert(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  INSERT INTO T接口_财务信息 (主帐号, 店铺编号, 数据) SELECT v_db, p_shopid, 数据 FROM tmp_临时表 WHERE 表号 = 1;
  SELECT CONCAT('写入财务信息', ROW_COUNT(), '条') AS 结果;
END$$

-- ---------------------------------------------------------------- 商品 / 上下架 / 评价
-- 同步商品: the downloaded items (ItemData) are added to or refreshed in the shop's products.
CREATE OR REPLACE PROCEDURE pr_T接口_上下架_网店产品_插入(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  DECLARE v_count INT DEFAULT 0;
  DECLARE v_new INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  SELECT COUNT(*) INTO v_count FROM tmp_临时表 WHERE 表号 = 1;
  SELECT COUNT(*) INTO v_new FROM tmp_临时表 t WHERE t.表号 = 1 AND NOT EXISTS (SELECT 1 FROM T接口_网店产品 p
     WHERE p.主帐号 = v_db AND p.店铺编号 = p_shopid AND p.条形码 = IFNULL(fn_T接口_值(t.数据, '条形码'), fn_T接口_值(t.数据, '商品id')));
  INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 商品属性, 品名, 是否主产品, 平台库存, 产品状态, 产品所属, 数据, 同步时间)
  SELECT v_db, p_shoptype, p_shopid, IFNULL(fn_T接口_值(数据, '条形码'), fn_T接口_值(数据, '商品id')), fn_T接口_值(数据, '商品id'),
         fn_T接口_值(数据, '商品数字id'), IFNULL(fn_T接口_值(数据, '商品属性'), fn_T接口_值(数据, '规格')), fn_T接口_值(数据, '品名'),
         IFNULL(NULLIF(fn_T接口_值(数据, '是否主产品'), ''), '1'), fn_T接口_值(数据, '库存数量'), fn_T接口_值(数据, '产品状态'),
         fn_T接口_值(数据, '产品所属'), 数据, NOW()
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(IFNULL(fn_T接口_值(数据, '条形码'), fn_T接口_值(数据, '商品id')), '') <> ''
  ON DUPLICATE KEY UPDATE 商品id = VALUES(商品id), 商品数字id = VALUES(商品数字id), 商品属性 = VALUES(商品属性), 品名 = VALUES(品名),
                          是否主产品 = VALUES(是否主产品), 平台库存 = VALUES(平台库存), 产品状态 = VALUES(产品状态), 产品所属 = VALUES(产品所属),
                          数据 = VALUES(数据), 同步时间 = NOW();
  SELECT CONCAT('成功:同步产品', v_count, '条,新增', v_new, '条') AS 结果;
END$$

-- 上下架: products whose 图片库存 (stock to publish) differs from what was last pushed; 0 takes the
-- product off sale. msg stays empty when there is work.
CREATE OR REPLACE PROCEDURE pr_T接口_上下架_网店产品_读取(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_shoptype VARCHAR(50))
BEGIN
  SELECT ID AS 编号, 商品id, 商品数字id, 商品属性, 品名, 条形码, 图片库存,
         -- a bit column in the Taobao plug-ins' eyes ("True"/"False")
         IF(是否主产品 IN ('1', 'True'), 'True', 'False') AS 是否主产品, 是否启用上下架, 自动上下架状态,
         IFNULL(上次更新数量, '') AS 上次更新数量, IF(CAST(图片库存 AS SIGNED) > 0, '可以上架', '下架') AS 操作类型,
         '' AS 操作结果, '' AS msg, '' AS 存在状态,
         -- what 同步商品 kept in 数据 that Amazon's stock feed reads (IxmeBex)
         IFNULL(fn_T接口_值(数据, '子产品存在'), '') AS 子产品存在, IFNULL(fn_T接口_值(数据, '配送渠道'), '') AS 配送渠道,
         IFNULL(fn_T接口_值(数据, '商品发货准备时间'), '') AS 商品发货准备时间,
         IFNULL(fn_T接口_值(数据, '上次商品发货准备时间'), '') AS 上次商品发货准备时间,
         -- what the Taobao plug-ins read (010/014 是否更新条形码, 011 skuid)
         IFNULL(fn_T接口_值(数据, '是否更新条形码'), 'False') AS 是否更新条形码, IFNULL(fn_T接口_值(数据, 'skuid'), '') AS skuid
    FROM T接口_网店产品
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND IFNULL(图片库存, '') <> ''
     AND 图片库存 <> IFNULL(上次更新数量, '')
   ORDER BY ID;
END$$

-- The plug-in's results (编号, 上次更新数量, 操作结果) are written back.
CREATE OR REPLACE PROCEDURE pr_T接口_上下架_网店产品_更新记录(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  UPDATE T接口_网店产品 p JOIN tmp_临时表 t ON t.表号 = 1 AND p.ID = fn_T接口_值(t.数据, '编号')
     SET p.上次更新数量 = fn_T接口_值(t.数据, '上次更新数量'), p.操作结果 = fn_T接口_值(t.数据, '操作结果'), p.更新时间 = NOW()
   WHERE p.主帐号 = fn_T接口_帐套(p_dbname) AND p.店铺编号 = p_shopid;
  SELECT CONCAT('成功:上下架更新', ROW_COUNT(), '条') AS 结果;
END$$

-- The first-generation (软件版本 1) product procedures work on the same products.
CREATE OR REPLACE PROCEDURE pr_T接口_一代_上下架_网店产品_插入(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_上下架_网店产品_插入(p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_一代_上下架_网店产品_读取(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_shoptype VARCHAR(50))
BEGIN
  CALL pr_T接口_上下架_网店产品_读取(p_dbname, p_wfpuser, p_shopid, p_shoptype);
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_一代_上下架_网店产品_更新记录(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_上下架_网店产品_更新记录(p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_扩展功能_评价信息_插入(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  DECLARE v_count INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  INSERT INTO T接口_评价 (主帐号, 平台类型, 店铺编号, 订单编号, 数据)
  SELECT fn_T接口_帐套(p_dbname), p_shoptype, p_shopid, IFNULL(fn_T接口_值(数据, '订单编号'), fn_T接口_值(数据, '交易编号')), 数据 FROM tmp_临时表 WHERE 表号 = 1;
  SET v_count = ROW_COUNT();
  SELECT CONCAT('成功:写入评价', v_count, '条') AS 结果;
END$$

-- ---------------------------------------------------------------- 订单全链路
CREATE OR REPLACE PROCEDURE pr_T接口_订单全链路_读取(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50), IN p_shoptype VARCHAR(50))
BEGIN
  SELECT ID AS 编号, 原始编号, 订单编号, 快递公司, 快递单号, 操作类型, '' AS 操作结果,
         原始编号 AS 外部平台单号, 外部平台子单号, 平台状态, 操作时间, 客服ID FROM T接口_订单全链路
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND 店铺编号 = p_shopid AND 操作结果 IS NULL ORDER BY ID;
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_订单全链路_更新记录(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  UPDATE T接口_订单全链路 r JOIN tmp_临时表 t ON t.表号 = 1 AND r.ID = fn_T接口_值(t.数据, '编号')
     SET r.操作结果 = IFNULL(fn_T接口_值(t.数据, '操作结果'), ''), r.更新时间 = NOW()
   WHERE r.主帐号 = fn_T接口_帐套(p_dbname) AND r.店铺编号 = p_shopid;
  SELECT CONCAT('成功:全链路更新', ROW_COUNT(), '条') AS 结果;
END$$

-- ---------------------------------------------------------------- 快递对接 (EEI)
-- Orders with a waybill not yet taken by EEI (Table) and their goods (Table1).
CREATE OR REPLACE PROCEDURE Pr_T接口_快递_读取快递对接待发货单(IN p_操作员 VARCHAR(50), IN p_dbname VARCHAR(50), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  SELECT 订单编号, 平台编号, 快递公司编号, 快递单号, 发货人姓名, 发货人邮编, 发货人所在省, 发货人所在市, 发货人地址, SenderPhone,
         SenderMobile, SendStartTime, SendEndTime, 收货人姓名, 收货人邮编, 收货人所在省, 收货人所在市, 收货人地址, ReceiverPhone,
         InsuranceValue, IsPackaged, Special, Remark, IFNULL(操作结果, '') AS 操作结果
    FROM T接口_快递对接待发货单 o WHERE 主帐号 = v_db AND IFNULL(操作结果, '') <> '上传成功'
   ORDER BY ID;
  SELECT d.订单编号, d.物品名称, d.物品数量 FROM T接口_快递对接待发货单明细 d
    JOIN T接口_快递对接待发货单 o ON o.主帐号 = d.主帐号 AND o.订单编号 = d.订单编号
   WHERE d.主帐号 = v_db AND IFNULL(o.操作结果, '') <> '上传成功' ORDER BY d.ID;
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_快递_更新快递对接待发货单(IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  UPDATE T接口_快递对接待发货单 o JOIN tmp_临时表 t ON t.表号 = 1 AND o.订单编号 = fn_T接口_值(t.数据, '订单编号')
     SET o.操作结果 = fn_T接口_值(t.数据, '操作结果'), o.更新时间 = NOW()
   WHERE o.主帐号 = fn_T接口_帐套(p_Dbname);
  SELECT CONCAT('更新待发货单', ROW_COUNT(), '条') AS 结果;
END$$

-- ---------------------------------------------------------------- 我的天猫
CREATE OR REPLACE PROCEDURE pr_T接口_平台信息同步_平台信息添加(IN p_dbname VARCHAR(50), IN p_platid VARCHAR(200), IN p_platname VARCHAR(200), IN p_wfpuser VARCHAR(50))
BEGIN
  INSERT INTO T接口_平台信息 (主帐号, 平台编号, 平台名称, 操作员, 更新时间)
  VALUES (fn_T接口_帐套(p_dbname), p_platid, p_platname, fn_T接口_帐套(p_wfpuser), NOW())
  ON DUPLICATE KEY UPDATE 平台名称 = VALUES(平台名称), 操作员 = VALUES(操作员), 更新时间 = NOW();
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_订单信息同步_订单信息查询(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_sendcode VARCHAR(200))
BEGIN
  SELECT * FROM T接口_订单信息 WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND sendcode = p_sendcode;
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_订单信息同步_订单信息添加(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_sendcode VARCHAR(200),
  IN p_ordertype VARCHAR(50), IN p_area VARCHAR(100), IN p_orderfrom VARCHAR(100), IN p_orderaccept VARCHAR(100), IN p_channeltype VARCHAR(50),
  IN p_sendcompany VARCHAR(100), IN p_carno VARCHAR(100), IN p_brand VARCHAR(100), IN p_spec VARCHAR(100), IN p_color VARCHAR(50),
  IN p_amount VARCHAR(20), IN p_date VARCHAR(30), IN p_acceptcity VARCHAR(100), IN p_address VARCHAR(500), IN p_linkman VARCHAR(100),
  IN p_tel VARCHAR(50), IN p_price VARCHAR(20))
BEGIN
  INSERT IGNORE INTO T接口_订单信息 (主帐号, 操作员, sendcode, ordertype, area, orderfrom, orderaccept, channeltype, sendcompany, carno,
                                brand, spec, color, amount, date, acceptcity, address, linkman, tel, price)
  VALUES (fn_T接口_帐套(p_dbname), fn_T接口_帐套(p_wfpuser), p_sendcode, p_ordertype, p_area, p_orderfrom, p_orderaccept, p_channeltype,
          p_sendcompany, p_carno, p_brand, p_spec, p_color, p_amount, p_date, p_acceptcity, p_address, p_linkman, p_tel, p_price);
END$$

-- Sales of the account in the window that were not yet accepted (retcode '0').
CREATE OR REPLACE PROCEDURE pr_T接口_销售数据同步_销售数据查询(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_starttime VARCHAR(30), IN p_endtime VARCHAR(30))
BEGIN
  SELECT imei, 销售时间, 品牌, 型号, 数量, 金额 FROM T接口_销售数据
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND IFNULL(retcode, '') <> '0'
     AND (IFNULL(p_starttime, '') = '' OR 销售时间 >= p_starttime) AND (IFNULL(p_endtime, '') = '' OR 销售时间 <= p_endtime)
   ORDER BY ID;
END$$

CREATE OR REPLACE PROCEDURE pr_T接口_销售数据同步_插入同步返回信息(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_imei VARCHAR(100),
  IN p_retcode VARCHAR(20), IN p_memo VARCHAR(500))
BEGIN
  UPDATE T接口_销售数据 SET retcode = p_retcode, Memo = p_memo, 同步时间 = NOW()
   WHERE 主帐号 = fn_T接口_帐套(p_dbname) AND imei = p_imei;
END$$

-- ---------------------------------------------------------------- 同步创建 / 修改订单, 订单明细
-- Created orders ([店铺编号CreateTradeCreate]); each waits for its detail (明细状态 '待下载').
CREATE OR REPLACE PROCEDURE pr_T接口_同步创建订单_插入(IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50), IN p_PlatForm VARCHAR(50),
  IN p_ShopId VARCHAR(50), IN p_runbattch VARCHAR(50), IN p_tradetable VARCHAR(400))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_down INT DEFAULT 0;
  DECLARE v_new INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_tradetable, 1);
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  SELECT COUNT(*) INTO v_new FROM tmp_临时表 t WHERE t.表号 = 1 AND NOT EXISTS (SELECT 1 FROM T接口_同步订单 s
     WHERE s.主帐号 = v_db AND s.店铺编号 = p_ShopId AND s.订单编号 = fn_T接口_值(t.数据, '订单编号'));
  INSERT INTO T接口_同步订单 (主帐号, 平台类型, 店铺编号, 订单编号, 订单状态, 订单修改时间, 来源, 数据)
  SELECT v_db, p_PlatForm, p_ShopId, fn_T接口_值(数据, '订单编号'), fn_T接口_值(数据, '订单状态'), fn_T接口_值(数据, '订单修改时间'), '创建', 数据
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(fn_T接口_值(数据, '订单编号'), '') <> ''
  ON DUPLICATE KEY UPDATE 订单状态 = VALUES(订单状态), 订单修改时间 = VALUES(订单修改时间), 数据 = VALUES(数据), 更新时间 = NOW();
  SELECT CONCAT('成功:下载', v_down, ',导入', v_new, ',更新', v_down - v_new) AS 结果;
END$$

-- Modified orders: a changed order waits for its detail again.
CREATE OR REPLACE PROCEDURE pr_T接口_同步修改订单_插入(IN p_dbname VARCHAR(50), IN p_wfpuser VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_shoptype VARCHAR(50), IN p_temptable VARCHAR(400))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  DECLARE v_down INT DEFAULT 0;
  DECLARE v_new INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_temptable, 1);
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  SELECT COUNT(*) INTO v_new FROM tmp_临时表 t WHERE t.表号 = 1 AND NOT EXISTS (SELECT 1 FROM T接口_同步订单 s
     WHERE s.主帐号 = v_db AND s.店铺编号 = p_shopid AND s.订单编号 = fn_T接口_值(t.数据, '订单编号'));
  INSERT INTO T接口_同步订单 (主帐号, 平台类型, 店铺编号, 订单编号, 订单状态, 订单修改时间, 来源, 数据)
  SELECT v_db, p_shoptype, p_shopid, fn_T接口_值(数据, '订单编号'), fn_T接口_值(数据, '订单状态'), fn_T接口_值(数据, '订单修改时间'), '修改', 数据
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(fn_T接口_值(数据, '订单编号'), '') <> ''
  ON DUPLICATE KEY UPDATE 订单状态 = VALUES(订单状态), 订单修改时间 = VALUES(订单修改时间), 来源 = '修改', 明细状态 = '待下载',
                          数据 = VALUES(数据), 更新时间 = NOW();
  SELECT CONCAT('成功:下载', v_down, ',导入', v_new, ',更新', v_down - v_new) AS 结果;
END$$

-- The next p_top orders of the shop waiting for their detail, stamped with the task batch.
CREATE OR REPLACE PROCEDURE pr_T接口_同步订单明细_读取(IN p_wfpuser VARCHAR(50), IN p_dbname VARCHAR(50), IN p_shopid VARCHAR(50),
  IN p_runbattch VARCHAR(50), IN p_version VARCHAR(10), IN p_top INT)
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_dbname);
  DECLARE v_top INT DEFAULT IF(IFNULL(p_top, 0) > 0, p_top, 100);
  UPDATE T接口_同步订单 SET runbattch = p_runbattch
   WHERE 主帐号 = v_db AND 店铺编号 = p_shopid AND 明细状态 = '待下载'
   ORDER BY ID LIMIT v_top;
  SELECT 订单编号, 订单状态, 订单修改时间, runbattch FROM T接口_同步订单
   WHERE 主帐号 = v_db AND 店铺编号 = p_shopid AND 明细状态 = '待下载' AND runbattch = p_runbattch
   ORDER BY ID;
END$$

-- Detailed orders ([店铺编号Trade_Detailed] / [店铺编号TradeItem_Detailed]) go to the business tables.
CREATE OR REPLACE PROCEDURE pr_T接口_同步订单明细_插入(IN p_Path VARCHAR(500), IN p_Tradefile VARCHAR(500), IN p_TradeInfofile VARCHAR(500),
  IN p_PlatForm VARCHAR(50), IN p_Dbname VARCHAR(50), IN p_Wfpuser VARCHAR(50), IN p_ShopId VARCHAR(50), IN p_runbattch VARCHAR(50),
  IN p_table1 VARCHAR(400), IN p_table2 VARCHAR(400), IN p_version VARCHAR(10))
BEGIN
  DECLARE v_db VARCHAR(50) DEFAULT fn_T接口_帐套(p_Dbname);
  DECLARE v_down INT DEFAULT 0;
  DECLARE v_new INT DEFAULT 0;
  CALL pr_T接口_内部_读取临时表(p_table1, 1);
  CALL pr_T接口_内部_读取临时表(p_table2, 2);
  SELECT COUNT(*) INTO v_down FROM tmp_临时表 WHERE 表号 = 1;
  SELECT COUNT(*) INTO v_new FROM tmp_临时表 t WHERE t.表号 = 1 AND NOT EXISTS (SELECT 1 FROM T接口_订单 o
     WHERE o.主帐号 = v_db AND o.店铺编号 = p_ShopId AND o.订单编号 = fn_T接口_值(t.数据, '订单编号'));
  DELETE m FROM T接口_订单明细 m JOIN tmp_临时表 t ON t.表号 = 1
   WHERE m.主帐号 = v_db AND m.店铺编号 = p_ShopId AND m.订单编号 = fn_T接口_值(t.数据, '订单编号');
  INSERT INTO T接口_订单 (主帐号, 平台类型, 店铺编号, 订单编号, 订单状态, 收货人姓名, 收货地址, 数据, 来源)
  SELECT v_db, p_PlatForm, p_ShopId, fn_T接口_值(数据, '订单编号'), fn_T接口_值(数据, '订单状态'), fn_T接口_值(数据, '收货人姓名'),
         fn_T接口_值(数据, '收货地址'), 数据, '订单明细'
    FROM tmp_临时表 WHERE 表号 = 1 AND IFNULL(fn_T接口_值(数据, '订单编号'), '') <> ''
  ON DUPLICATE KEY UPDATE 订单状态 = VALUES(订单状态), 收货人姓名 = VALUES(收货人姓名), 收货地址 = VALUES(收货地址), 数据 = VALUES(数据), 更新时间 = NOW();
  INSERT INTO T接口_订单明细 (主帐号, 店铺编号, 订单编号, 数据)
  SELECT v_db, p_ShopId, fn_T接口_值(数据, '订单编号'), 数据 FROM tmp_临时表 WHERE 表号 = 2;
  UPDATE T接口_同步订单 s JOIN tmp_临时表 t ON t.表号 = 1 AND s.订单编号 = fn_T接口_值(t.数据, '订单编号')
     SET s.明细状态 = '已下载', s.更新时间 = NOW()
   WHERE s.主帐号 = v_db AND s.店铺编号 = p_ShopId;
  SELECT CONCAT('成功:下载', v_down, ',导入', v_new, ',更新', v_down - v_new) AS 结果;
END$$

DELIMITER ;
