-- BravaRio: the procedures behind the finance forms' catalog rows (03_catalog.sql), in demo000001.
-- A DataSet the client uploads is the temporary table tempinto (tempinto1, ...) of the server's connection.
-- Created without strict mode: a text that is not a date or number reads as NULL, it does not end the call.
USE demo000001;
SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION';

DROP FUNCTION IF EXISTS fin_dt;
DROP FUNCTION IF EXISTS fin_date;
DROP FUNCTION IF EXISTS fin_num;
DROP FUNCTION IF EXISTS fin_state;
DROP PROCEDURE IF EXISTS fin_list;
DROP PROCEDURE IF EXISTS fin_menu_recon;
DROP PROCEDURE IF EXISTS fin_menu_rerecon;
DROP PROCEDURE IF EXISTS fin_menu_accounting;
DROP PROCEDURE IF EXISTS fin_menu_ver;
DROP PROCEDURE IF EXISTS fin_menu_import;
DROP PROCEDURE IF EXISTS fin_menu_importcsv;
DROP PROCEDURE IF EXISTS fin_recon_list;
DROP PROCEDURE IF EXISTS fin_recon_detail;
DROP PROCEDURE IF EXISTS fin_recon_receivables;
DROP PROCEDURE IF EXISTS fin_recon_add;
DROP PROCEDURE IF EXISTS fin_recon_delete;
DROP PROCEDURE IF EXISTS fin_apply;
DROP PROCEDURE IF EXISTS fin_upload_kind;
DROP PROCEDURE IF EXISTS fin_verify;
DROP PROCEDURE IF EXISTS fin_auto_verify;
DROP PROCEDURE IF EXISTS fin_bill_match;
DROP PROCEDURE IF EXISTS fin_bill_list;
DROP PROCEDURE IF EXISTS fin_bill_detail;
DROP PROCEDURE IF EXISTS fin_bill_receivables;
DROP PROCEDURE IF EXISTS fin_bill_cancel;
DROP PROCEDURE IF EXISTS fin_bill_import;
DROP PROCEDURE IF EXISTS fin_csv_preview;
DROP PROCEDURE IF EXISTS fin_csv_import;
DROP PROCEDURE IF EXISTS fin_order_list;
DROP PROCEDURE IF EXISTS fin_order_account;
DROP PROCEDURE IF EXISTS fin_order_detail;
DROP PROCEDURE IF EXISTS fin_refund_list;
DROP PROCEDURE IF EXISTS fin_refund_account;
DROP PROCEDURE IF EXISTS fin_refund_detail;
DROP PROCEDURE IF EXISTS fin_account_list;
DROP PROCEDURE IF EXISTS fin_account_detail;
DROP PROCEDURE IF EXISTS fin_account_delete;
DROP PROCEDURE IF EXISTS fin_ver_list;
DROP PROCEDURE IF EXISTS fin_ver_detail;
DROP PROCEDURE IF EXISTS fin_ver_delete;

DELIMITER $$

-- A date sent as 'yyyy-MM-dd' plus hour, minute and second texts.
CREATE FUNCTION fin_dt(d VARCHAR(30), h VARCHAR(10), m VARCHAR(10), s VARCHAR(10)) RETURNS DATETIME DETERMINISTIC
  RETURN STR_TO_DATE(CONCAT(IFNULL(d, ''), ' ', IFNULL(NULLIF(h, ''), '00'), ':', IFNULL(NULLIF(m, ''), '00'), ':', IFNULL(NULLIF(s, ''), '00')), '%Y-%m-%d %H:%i:%s')$$

-- A date text of a statement or sheet (yyyy-MM-dd [HH:mm[:ss]] or yyyy/MM/dd ...), NULL when it is none.
CREATE FUNCTION fin_date(t VARCHAR(100)) RETURNS DATETIME DETERMINISTIC
  RETURN COALESCE(STR_TO_DATE(REPLACE(TRIM(t), '/', '-'), '%Y-%m-%d %H:%i:%s'), STR_TO_DATE(REPLACE(TRIM(t), '/', '-'), '%Y-%m-%d %H:%i'),
                  STR_TO_DATE(REPLACE(TRIM(t), '/', '-'), '%Y-%m-%d'))$$

-- An amount text ('1,234.50', ' 12 '), NULL when it is not a number.
CREATE FUNCTION fin_num(t VARCHAR(100)) RETURNS DECIMAL(18,2) DETERMINISTIC
  RETURN IF(REPLACE(TRIM(IFNULL(t, '')), ',', '') REGEXP '^[-+]?[0-9]+(\\.[0-9]+)?$', CAST(REPLACE(TRIM(t), ',', '') AS DECIMAL(18,2)), NULL)$$

-- Write-off state of an amount partly paid.
CREATE FUNCTION fin_state(paid DECIMAL(18,2), total DECIMAL(18,2)) RETURNS VARCHAR(10) DETERMINISTIC
  RETURN IF(paid = 0, '未核销', IF(ABS(paid) >= ABS(total), '已核销', '部分核销'))$$

-- One combo list (objname, objjc) of fin_dict.
CREATE PROCEDURE fin_list(p_kind VARCHAR(20))
BEGIN
  SELECT objname, objjc FROM fin_dict WHERE 类别 = p_kind ORDER BY 排序;
END$$

-- WT_USR_T1592_50: FrmRecon (receipts) and FrmAddRecon.
CREATE PROCEDURE fin_menu_recon()
BEGIN
  CALL fin_list('收款日期类型');
  CALL fin_list('结算方式');
  CALL fin_list('核销状态');
  CALL fin_list('库房');
  CALL fin_list('快递公司');
  CALL fin_list('店铺');
  CALL fin_list('分销商');
  CALL fin_list('银行账户');
  SELECT '收款日期' AS 日期类型, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00') AS 开始时间,
         DATE_FORMAT(CURDATE(), '%Y/%m/%d 23:59:59') AS 结束时间, '' AS 核销状态;
  CALL fin_list('应收日期类型');
  CALL fin_list('关键字类型');
  SELECT '记账日期' AS 日期类型, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00') AS 开始时间,
         DATE_FORMAT(CURDATE(), '%Y/%m/%d 23:59:59') AS 结束时间, '订单编号' AS 关键字类型;
  CALL fin_list('收款来源');
END$$

-- WT_USR_T1592_60: FrmRecon1 (statements).
CREATE PROCEDURE fin_menu_rerecon()
BEGIN
  CALL fin_list('对账日期类型');
  CALL fin_list('账单类型');
  CALL fin_list('结算方式');
  SELECT objname, objjc FROM fin_dict WHERE 类别 = '对账状态' AND objname <> '' ORDER BY 排序;
  CALL fin_list('店铺');
  CALL fin_list('分销商');
  CALL fin_list('店铺');
  CALL fin_list('分销商');
  SELECT '交易日期' AS 日期类型, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00') AS 开始时间,
         DATE_FORMAT(CURDATE(), '%Y/%m/%d 23:59:59') AS 结束时间, '500' AS 显示条数;
END$$

-- WT_USR_T1592_14: FrmAccounting1 (posting).
CREATE PROCEDURE fin_menu_accounting()
BEGIN
  CALL fin_list('记账日期类型');
  CALL fin_list('记账状态');
  CALL fin_list('对账状态');
  CALL fin_list('库房');
  CALL fin_list('快递公司');
  CALL fin_list('店铺');
  CALL fin_list('分销商');
  CALL fin_list('应收日期类型');
  SELECT objname, objjc FROM fin_dict WHERE 类别 = '关键字类型' AND objname <> '快递单号' ORDER BY 排序;
  SELECT '发货日期' AS 日期类型, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00') AS 开始时间,
         DATE_FORMAT(CURDATE(), '%Y/%m/%d 23:59:59') AS 结束时间, '' AS 记账状态, '记账日期' AS 应收日期类型,
         '订单编号' AS 关键字, '500' AS 显示条数;
  CALL fin_list('退款日期类型');
  SELECT '退款日期' AS 日期类型;
END$$

-- WT_USR_T1594_20: FrmVerification.
CREATE PROCEDURE fin_menu_ver()
BEGIN
  CALL fin_list('核销日期类型');
  CALL fin_list('店铺');
  CALL fin_list('分销商');
  CALL fin_list('快递公司');
  SELECT '核销日期' AS 日期类型, DATE_FORMAT(CURDATE() - INTERVAL 30 DAY, '%Y/%m/%d 00:00:00') AS 开始时间,
         DATE_FORMAT(CURDATE(), '%Y/%m/%d 23:59:59') AS 结束时间;
END$$

-- WT_USR_T1592_38: FrmImportBill.
CREATE PROCEDURE fin_menu_import()
BEGIN
  CALL fin_list('导入类型');
  CALL fin_list('店铺');
  SELECT '支付宝' AS 导入类型, '天猫旗舰店' AS 店铺;
END$$

-- WT_USR_T1592_62: FrmImportCsv.
CREATE PROCEDURE fin_menu_importcsv()
BEGIN
  CALL fin_list('收款导入类型');
  CALL fin_list('结算方式');
  CALL fin_list('库房');
  CALL fin_list('快递公司');
  CALL fin_list('店铺');
  CALL fin_list('银行账户');
  SELECT '支付宝' AS 导入类型;
END$$

-- WT_USR_T1592_02: receipts of one customer kind (查询类型 平台订单 -> 零售买家, 分销商, else 货到付款).
CREATE PROCEDURE fin_recon_list(p_datetype VARCHAR(20), p_bd VARCHAR(30), p_bh VARCHAR(10), p_bm VARCHAR(10), p_bs VARCHAR(10),
  p_ed VARCHAR(30), p_eh VARCHAR(10), p_em VARCHAR(10), p_es VARCHAR(10), p_express VARCHAR(50), p_shop VARCHAR(50),
  p_buyer VARCHAR(50), p_clear VARCHAR(20), p_bank VARCHAR(50), p_ver VARCHAR(10), p_store VARCHAR(50), p_order VARCHAR(30),
  p_dist VARCHAR(50), p_type VARCHAR(20), p_source VARCHAR(10))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_dt(p_bd, p_bh, p_bm, p_bs), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_dt(p_ed, p_eh, p_em, p_es), '9999-12-31');
  DECLARE v_kind VARCHAR(10) DEFAULT CASE p_type WHEN '平台订单' THEN '零售买家' WHEN '分销商' THEN '分销商' ELSE '货到付款' END;
  SELECT s.选择, r.收款单编号, r.核销状态, r.收款日期, r.收款类型, r.收款来源, r.店铺, r.快递公司, r.快递单号, r.买家ID, r.分销商,
         r.结算方式, r.银行账户, r.库房, r.收款金额, r.已核销金额, r.收款金额 - r.已核销金额 AS 未核销金额, r.订单编号, r.付款凭证号,
         r.备注, r.录入人, r.录入时间, r.Objid
  FROM fin_receipt r CROSS JOIN fin_sel s
  WHERE r.收款类型 = v_kind
    AND IF(p_datetype = '录入日期', r.录入时间, r.收款日期) BETWEEN v_begin AND v_end
    AND (IFNULL(p_express, '') = '' OR r.快递公司 = p_express)
    AND (IFNULL(p_shop, '') = '' OR r.店铺 = p_shop)
    AND (IFNULL(p_buyer, '') = '' OR r.买家ID LIKE CONCAT('%', p_buyer, '%'))
    AND (IFNULL(p_clear, '') = '' OR r.结算方式 = p_clear)
    AND (IFNULL(p_bank, '') = '' OR r.银行账户 = p_bank)
    AND (IFNULL(p_ver, '') = '' OR r.核销状态 = p_ver)
    AND (IFNULL(p_store, '') = '' OR r.库房 = p_store)
    AND (IFNULL(p_order, '') = '' OR r.订单编号 LIKE CONCAT('%', p_order, '%'))
    AND (IFNULL(p_dist, '') = '' OR r.分销商 = p_dist)
    AND (IFNULL(p_source, '') = '' OR r.收款来源 = p_source)
  ORDER BY r.收款日期 DESC, r.Objid DESC;
END$$

-- WT_USR_T1592_04: one receipt, and the write-offs made with it.
CREATE PROCEDURE fin_recon_detail(p_no VARCHAR(30))
BEGIN
  SELECT 收款单编号, 收款日期, 收款类型, 收款来源, 订单编号, 快递单号, 付款凭证号, 结算方式, 银行账户, 收款金额, 已核销金额,
         收款金额 - 已核销金额 AS 未核销金额, 备注
  FROM fin_receipt WHERE 收款单编号 = p_no;
  SELECT v.核销单号, v.应收单号, a.订单编号, a.外部订单编号, v.核销金额, v.核销日期, v.核销人, v.核销方式
  FROM fin_verification v LEFT JOIN fin_receivable a ON a.应收单编号 = v.应收单号
  WHERE v.收款单号 = p_no ORDER BY v.Objid;
END$$

-- WT_USR_T1592_06: receivables of one customer kind (查询类型 零售买家 / 分销商 / 货到付款) to write off against.
CREATE PROCEDURE fin_recon_receivables(p_datetype VARCHAR(20), p_bd VARCHAR(30), p_bh VARCHAR(10), p_bm VARCHAR(10), p_bs VARCHAR(10),
  p_ed VARCHAR(30), p_eh VARCHAR(10), p_em VARCHAR(10), p_es VARCHAR(10), p_keytype VARCHAR(20), p_key VARCHAR(50), p_type VARCHAR(20))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_dt(p_bd, p_bh, p_bm, p_bs), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_dt(p_ed, p_eh, p_em, p_es), '9999-12-31');
  SELECT s.选择, a.应收单编号, a.核销状态, a.单据类型, a.订单编号, a.外部订单编号, a.店铺, a.买家ID, a.分销商, a.快递公司, a.快递单号,
         a.应收金额, a.已核销金额, a.应收金额 - a.已核销金额 AS 未核销金额, a.记账日期, a.发货日期
  FROM fin_receivable a CROSS JOIN fin_sel s
  WHERE a.客户类型 = p_type
    AND IF(p_datetype = '发货日期', a.发货日期, a.记账日期) BETWEEN v_begin AND v_end
    AND (IFNULL(p_key, '') = '' OR CASE p_keytype WHEN '外部订单编号' THEN a.外部订单编号 WHEN '买家ID' THEN a.买家ID
           WHEN '快递单号' THEN a.快递单号 WHEN '应收单编号' THEN a.应收单编号 ELSE a.订单编号 END LIKE CONCAT('%', p_key, '%'))
  ORDER BY a.记账日期, a.应收单编号;
END$$

-- WT_USR_T1592_08: a new receipt; answers its number (or why not) in one cell.
CREATE PROCEDURE fin_recon_add(p_d VARCHAR(30), p_h VARCHAR(10), p_m VARCHAR(10), p_s VARCHAR(10), p_express VARCHAR(50), p_shop VARCHAR(50),
  p_buyer VARCHAR(50), p_clear VARCHAR(20), p_bank VARCHAR(50), p_store VARCHAR(50), p_dist VARCHAR(50), p_amount VARCHAR(30),
  p_memo VARCHAR(200), p_type VARCHAR(10), p_user VARCHAR(50))
main: BEGIN
  DECLARE v_amount DECIMAL(18,2) DEFAULT fin_num(p_amount);
  DECLARE v_date DATETIME DEFAULT fin_dt(p_d, p_h, p_m, p_s);
  DECLARE v_no VARCHAR(30);
  IF v_amount IS NULL OR v_amount <= 0 THEN
    SELECT '新增失败：收款金额必须大于0。' AS 提示;
    LEAVE main;
  END IF;
  IF p_type NOT IN ('零售买家', '分销商', '货到付款') THEN
    SELECT CONCAT('新增失败：未知的收款类型[', IFNULL(p_type, ''), ']。') AS 提示;
    LEAVE main;
  END IF;
  INSERT INTO fin_receipt (收款日期, 收款类型, 收款来源, 店铺, 快递公司, 买家ID, 分销商, 结算方式, 银行账户, 库房, 收款金额, 备注, 录入人, 录入时间)
  VALUES (IFNULL(v_date, NOW()), p_type, '手工录入', IFNULL(p_shop, ''), IFNULL(p_express, ''), IFNULL(p_buyer, ''), IFNULL(p_dist, ''),
          IFNULL(p_clear, ''), IFNULL(p_bank, ''), IFNULL(p_store, ''), v_amount, IFNULL(p_memo, ''), IFNULL(p_user, ''), NOW());
  SET v_no = CONCAT('SK', DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(LAST_INSERT_ID(), 4, '0'));
  UPDATE fin_receipt SET 收款单编号 = v_no WHERE Objid = LAST_INSERT_ID();
  SELECT CONCAT('收款单[', v_no, ']新增成功，金额', v_amount, '元。') AS 提示;
END$$

-- WT_USR_T1592_10: deletes the uploaded receipts (tempinto.收款单编号) that nothing was written off against.
CREATE PROCEDURE fin_recon_delete(p_type VARCHAR(10))
BEGIN
  DECLARE v_total INT;
  DECLARE v_done INT;
  SELECT COUNT(*) INTO v_total FROM tempinto;
  DELETE r FROM fin_receipt r JOIN tempinto t ON t.收款单编号 = r.收款单编号
  WHERE r.已核销金额 = 0 AND r.收款类型 = p_type
    AND NOT EXISTS (SELECT 1 FROM fin_verification v WHERE v.收款单号 = r.收款单编号);
  SET v_done = ROW_COUNT();
  SELECT IF(v_done = v_total, CONCAT('成功删除', v_done, '张收款单。'),
            CONCAT('删除', v_done, '张收款单，', v_total - v_done, '张已核销或类型不符，未删除。')) AS 提示;
END$$

-- One write-off: p_amount of receipt p_sk against receivable p_ys; both sides' amounts and states follow.
CREATE PROCEDURE fin_apply(p_sk VARCHAR(30), p_ys VARCHAR(30), p_amount DECIMAL(18,2), p_mode VARCHAR(10), p_user VARCHAR(50))
BEGIN
  INSERT INTO fin_verification (收款单号, 应收单号, 核销金额, 核销日期, 核销人, 核销方式)
  VALUES (p_sk, p_ys, p_amount, NOW(), IFNULL(p_user, ''), p_mode);
  UPDATE fin_verification SET 核销单号 = CONCAT('HX', DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(Objid, 4, '0')) WHERE Objid = LAST_INSERT_ID();
  UPDATE fin_receipt SET 已核销金额 = 已核销金额 + p_amount, 核销状态 = fin_state(已核销金额, 收款金额) WHERE 收款单编号 = p_sk;
  UPDATE fin_receivable SET 已核销金额 = 已核销金额 + p_amount, 核销状态 = fin_state(已核销金额, 应收金额) WHERE 应收单编号 = p_ys;
END$$

-- What the client uploaded as tempinto: statement lines (they carry 财务对账号) or receipts.
CREATE PROCEDURE fin_upload_kind(OUT p_kind VARCHAR(10))
BEGIN
  DECLARE v_nocol INT DEFAULT 0;
  BEGIN
    DECLARE CONTINUE HANDLER FOR 1054 SET v_nocol = 1;
    SET p_kind = (SELECT COUNT(财务对账号) FROM tempinto);
  END;
  SET p_kind = IF(v_nocol = 1, 'receipt', 'bill');
END$$

-- Reconciles statement line p_bill with the receivables in fin_match: equal sums -> 已对账, else 存在差异.
CREATE PROCEDURE fin_bill_match(p_bill INT, p_actual DECIMAL(18,2), p_user VARCHAR(50), OUT p_state VARCHAR(10), OUT p_sum DECIMAL(18,2))
BEGIN
  SELECT IFNULL(SUM(a.应收金额), 0) INTO p_sum FROM fin_receivable a JOIN fin_match m ON m.应收单编号 = a.应收单编号;
  SET p_state = IF(p_sum = p_actual, '已对账', '存在差异');
  DELETE FROM fin_bill_link WHERE 账单Objid = p_bill;
  INSERT INTO fin_bill_link (账单Objid, 应收单编号, 对账金额)
  SELECT p_bill, a.应收单编号, a.应收金额 FROM fin_receivable a JOIN fin_match m ON m.应收单编号 = a.应收单编号;
  UPDATE fin_bill SET 对账状态 = p_state, 实收金额 = p_actual, 对账核销时间 = NOW(), 对账人 = IFNULL(p_user, '') WHERE Objid = p_bill;
  UPDATE fin_receivable a JOIN fin_match m ON m.应收单编号 = a.应收单编号 SET a.对账状态 = p_state;
END$$

-- WT_USR_T1592_12: manual write-off. tempinto holds one receipt (FrmRecon) or one statement line (FrmRecon1),
-- tempinto1 the ticked receivables.
CREATE PROCEDURE fin_verify(p_type VARCHAR(10), p_user VARCHAR(50))
main: BEGIN
  DECLARE v_kind VARCHAR(10);
  DECLARE v_sk VARCHAR(30);
  DECLARE v_rtype VARCHAR(10);
  DECLARE v_left DECIMAL(18,2);
  DECLARE v_total DECIMAL(18,2) DEFAULT 0;
  DECLARE v_n INT DEFAULT 0;
  DECLARE v_ys VARCHAR(30);
  DECLARE v_open DECIMAL(18,2);
  DECLARE v_bill INT;
  DECLARE v_actual DECIMAL(18,2);
  DECLARE v_memo VARCHAR(200);
  DECLARE v_state VARCHAR(10);
  DECLARE v_sum DECIMAL(18,2);
  DECLARE v_end INT DEFAULT 0;
  DECLARE cur CURSOR FOR
    SELECT a.应收单编号, a.应收金额 - a.已核销金额 FROM fin_receivable a JOIN tempinto1 t ON t.应收单编号 = a.应收单编号
    WHERE a.应收金额 - a.已核销金额 > 0 ORDER BY a.记账日期, a.应收单编号;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_end = 1;

  CALL fin_upload_kind(v_kind);
  IF v_kind = 'bill' THEN
    SELECT CAST(Objid AS UNSIGNED), fin_num(实收金额), IFNULL(备注, '') INTO v_bill, v_actual, v_memo FROM tempinto LIMIT 1;
    IF NOT EXISTS (SELECT 1 FROM fin_bill WHERE Objid = v_bill) THEN
      SELECT '对账失败：账单不存在。' AS 提示;
      LEAVE main;
    END IF;
    IF v_actual IS NULL THEN
      SELECT '对账失败：实收金额必须是数字。' AS 提示;
      LEAVE main;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS fin_match;
    CREATE TEMPORARY TABLE fin_match (应收单编号 VARCHAR(30) PRIMARY KEY) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
    INSERT IGNORE INTO fin_match SELECT 应收单编号 FROM tempinto1;
    UPDATE fin_bill SET 备注 = v_memo WHERE Objid = v_bill;
    CALL fin_bill_match(v_bill, v_actual, p_user, v_state, v_sum);
    SELECT IF(v_state = '已对账', CONCAT('对账成功：账单实收', v_actual, '元，与', (SELECT COUNT(*) FROM fin_match), '张应收单金额一致。'),
              CONCAT('对账完成，存在差异：账单实收', v_actual, '元，应收合计', v_sum, '元。')) AS 提示;
    DROP TEMPORARY TABLE fin_match;
    LEAVE main;
  END IF;

  SELECT 收款单编号 INTO v_sk FROM tempinto LIMIT 1;
  SELECT 收款类型, 收款金额 - 已核销金额 INTO v_rtype, v_left FROM fin_receipt WHERE 收款单编号 = v_sk;
  IF v_rtype IS NULL THEN
    SELECT '核销失败：收款单不存在。' AS 提示;
    LEAVE main;
  END IF;
  IF EXISTS (SELECT 1 FROM tempinto1 t JOIN fin_receivable a ON a.应收单编号 = t.应收单编号 WHERE a.客户类型 <> v_rtype) THEN
    SELECT CONCAT('核销失败：勾选的应收单与收款单的客户类型[', v_rtype, ']不一致。') AS 提示;
    LEAVE main;
  END IF;
  IF v_left <= 0 THEN
    SELECT CONCAT('核销失败：收款单', v_sk, '没有可核销的余额。') AS 提示;
    LEAVE main;
  END IF;
  OPEN cur;
  l: LOOP
    FETCH cur INTO v_ys, v_open;
    IF v_end = 1 OR v_left <= 0 THEN LEAVE l; END IF;
    CALL fin_apply(v_sk, v_ys, LEAST(v_left, v_open), '手工', p_user);
    SET v_total = v_total + LEAST(v_left, v_open), v_left = v_left - LEAST(v_left, v_open), v_n = v_n + 1;
  END LOOP;
  CLOSE cur;
  SELECT IF(v_n = 0, '核销失败：勾选的应收单没有未核销的金额。',
            CONCAT('核销成功：收款单', v_sk, '核销', v_n, '张应收单，金额', v_total, '元，余额', v_left, '元。')) AS 提示;
END$$

-- WT_USR_T1592_16: automatic write-off of the uploaded receipts (by 订单编号, else 快递单号, else buyer and shop /
-- distributor / courier, oldest receivable first), or automatic reconciliation of the uploaded statement lines
-- (receivables whose 外部订单编号 is the line's 财务对账号).
CREATE PROCEDURE fin_auto_verify(p_user VARCHAR(50))
main: BEGIN
  DECLARE v_kind VARCHAR(10);
  DECLARE v_end INT DEFAULT 0;
  DECLARE v_sk VARCHAR(30);
  DECLARE v_ys VARCHAR(30);
  DECLARE v_open DECIMAL(18,2);
  DECLARE v_left DECIMAL(18,2);
  DECLARE v_total DECIMAL(18,2) DEFAULT 0;
  DECLARE v_n INT DEFAULT 0;
  DECLARE v_r INT DEFAULT 0;
  DECLARE v_bill INT;
  DECLARE v_no VARCHAR(50);
  DECLARE v_actual DECIMAL(18,2);
  DECLARE v_state VARCHAR(10);
  DECLARE v_sum DECIMAL(18,2);
  DECLARE v_ok INT DEFAULT 0;
  DECLARE v_diff INT DEFAULT 0;
  DECLARE v_none INT DEFAULT 0;
  DECLARE cur_r CURSOR FOR
    SELECT r.收款单编号 FROM fin_receipt r JOIN tempinto t ON t.收款单编号 = r.收款单编号
    WHERE r.收款金额 > r.已核销金额 ORDER BY r.收款日期, r.Objid;
  DECLARE cur_a CURSOR FOR
    SELECT a.应收单编号, a.应收金额 - a.已核销金额 FROM fin_receivable a JOIN fin_receipt r ON r.收款单编号 = v_sk
    WHERE a.客户类型 = r.收款类型 AND a.应收金额 - a.已核销金额 > 0
      AND CASE WHEN r.订单编号 <> '' THEN a.订单编号 = r.订单编号
               WHEN r.快递单号 <> '' THEN a.快递单号 = r.快递单号
               WHEN r.收款类型 = '分销商' THEN a.分销商 = r.分销商
               WHEN r.收款类型 = '货到付款' THEN a.快递公司 = r.快递公司
               ELSE a.买家ID = r.买家ID AND a.店铺 = r.店铺 END
    ORDER BY a.记账日期, a.应收单编号;
  DECLARE cur_b CURSOR FOR
    SELECT b.Objid, b.财务对账号, b.实收金额 FROM fin_bill b JOIN tempinto t ON CAST(t.Objid AS UNSIGNED) = b.Objid
    WHERE b.对账状态 <> '已对账' ORDER BY b.Objid;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_end = 1;

  CALL fin_upload_kind(v_kind);
  IF v_kind = 'bill' THEN
    DROP TEMPORARY TABLE IF EXISTS fin_match;
    CREATE TEMPORARY TABLE fin_match (应收单编号 VARCHAR(30) PRIMARY KEY) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
    OPEN cur_b;
    lb: LOOP
      FETCH cur_b INTO v_bill, v_no, v_actual;
      IF v_end = 1 THEN LEAVE lb; END IF;
      DELETE FROM fin_match;
      INSERT INTO fin_match SELECT 应收单编号 FROM fin_receivable
      WHERE 外部订单编号 = v_no AND v_no <> '' AND (对账状态 <> '已对账'
            OR 应收单编号 IN (SELECT 应收单编号 FROM fin_bill_link WHERE 账单Objid = v_bill));
      IF (SELECT COUNT(*) FROM fin_match) = 0 THEN
        SET v_none = v_none + 1;
      ELSE
        CALL fin_bill_match(v_bill, v_actual, p_user, v_state, v_sum);
        IF v_state = '已对账' THEN SET v_ok = v_ok + 1; ELSE SET v_diff = v_diff + 1; END IF;
      END IF;
    END LOOP;
    CLOSE cur_b;
    DROP TEMPORARY TABLE fin_match;
    SELECT CONCAT('自动对账完成：已对账', v_ok, '张，存在差异', v_diff, '张，未找到应收单', v_none, '张。') AS 提示;
    LEAVE main;
  END IF;

  OPEN cur_r;
  lr: LOOP
    FETCH cur_r INTO v_sk;
    IF v_end = 1 THEN LEAVE lr; END IF;
    SELECT 收款金额 - 已核销金额 INTO v_left FROM fin_receipt WHERE 收款单编号 = v_sk;
    SET v_r = v_r + 1;
    OPEN cur_a;
    la: LOOP
      FETCH cur_a INTO v_ys, v_open;
      IF v_end = 1 OR v_left <= 0 THEN LEAVE la; END IF;
      CALL fin_apply(v_sk, v_ys, LEAST(v_left, v_open), '自动', p_user);
      SET v_total = v_total + LEAST(v_left, v_open), v_left = v_left - LEAST(v_left, v_open), v_n = v_n + 1;
    END LOOP;
    CLOSE cur_a;
    SET v_end = 0;
  END LOOP;
  CLOSE cur_r;
  SELECT CONCAT('自动核销完成：处理收款单', v_r, '张，核销应收单', v_n, '张，金额', v_total, '元。') AS 提示;
END$$

-- WT_USR_T1592_24: statement lines (查询类型 平台订单 / 分销商); 对账状态 is the checked list 'a, b'.
CREATE PROCEDURE fin_bill_list(p_datetype VARCHAR(20), p_begin VARCHAR(30), p_end VARCHAR(30), p_billtype VARCHAR(20), p_out VARCHAR(50),
  p_buyer VARCHAR(50), p_state VARCHAR(100), p_count VARCHAR(10), p_shop VARCHAR(50), p_order VARCHAR(30), p_dist VARCHAR(50),
  p_canal VARCHAR(50), p_type VARCHAR(20))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_date(p_begin), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_date(p_end), '9999-12-31');
  DECLARE v_count INT DEFAULT IFNULL(CAST(fin_num(p_count) AS SIGNED), 5000);
  SELECT 选择, 财务对账号, 单据类型, 对账状态, 实收金额, 备注, 业务流水号, 商家订单号, 财务流水号, 业务类型, 交易渠道, 收款金额, 支出金额,
         账户余额, 交易日期, 对方账号, 对方名称, 商品名称, 所属店铺, 导入时间, 对账核销时间, Objid
  FROM (
    SELECT s.选择, b.*, ROW_NUMBER() OVER (ORDER BY b.交易日期 DESC, b.Objid DESC) AS rn
    FROM fin_bill b CROSS JOIN fin_sel s
    WHERE b.窗口类型 = IF(p_type = '分销商', '分销商', '平台订单')
      AND IF(p_datetype = '导入时间', b.导入时间, b.交易日期) BETWEEN v_begin AND v_end
      AND (IFNULL(p_billtype, '') = '' OR b.单据类型 = p_billtype)
      AND (IFNULL(p_out, '') = '' OR b.商家订单号 LIKE CONCAT('%', p_out, '%') OR b.财务对账号 LIKE CONCAT('%', p_out, '%'))
      AND (IFNULL(p_buyer, '') = '' OR b.对方账号 LIKE CONCAT('%', p_buyer, '%'))
      AND (IFNULL(p_state, '') = '' OR FIND_IN_SET(b.对账状态, REPLACE(p_state, ' ', '')) > 0)
      AND (IFNULL(p_shop, '') = '' OR b.所属店铺 = p_shop)
      AND (IFNULL(p_order, '') = '' OR EXISTS (SELECT 1 FROM fin_receivable a WHERE a.外部订单编号 = b.财务对账号 AND a.订单编号 LIKE CONCAT('%', p_order, '%')))
      AND (IFNULL(p_dist, '') = '' OR EXISTS (SELECT 1 FROM fin_receivable a WHERE a.外部订单编号 = b.财务对账号 AND a.分销商 = p_dist))
      AND (IFNULL(p_canal, '') = '' OR b.所属店铺 = p_canal OR EXISTS (SELECT 1 FROM fin_receivable a WHERE a.外部订单编号 = b.财务对账号 AND a.分销商 = p_canal))
  ) t
  WHERE rn <= v_count
  ORDER BY rn;
END$$

-- WT_USR_T1592_26: the receivables of a statement line's order, and the statement's lines of that number.
CREATE PROCEDURE fin_bill_detail(p_no VARCHAR(50), p_billtype VARCHAR(20))
BEGIN
  SELECT a.应收单编号, a.单据类型, a.订单编号, a.外部订单编号, a.店铺, a.买家ID, a.分销商, a.应收金额, a.对账状态, a.记账日期
  FROM fin_receivable a
  WHERE (a.外部订单编号 = p_no AND p_no <> '')
     OR a.应收单编号 IN (SELECT l.应收单编号 FROM fin_bill_link l JOIN fin_bill b ON b.Objid = l.账单Objid WHERE b.财务对账号 = p_no AND b.单据类型 = p_billtype)
  ORDER BY a.应收单编号;
  SELECT 财务对账号, 单据类型, 业务流水号, 商家订单号, 业务类型, 收款金额, 支出金额, 实收金额, 交易日期, 对方账号, 商品名称, 对账状态, 备注
  FROM fin_bill WHERE 财务对账号 = p_no AND 单据类型 = p_billtype ORDER BY Objid;
END$$

-- WT_USR_T1592_28: receivables not yet reconciled (未对应账单); 账单类型 支付宝退款单 -> refund receivables.
CREATE PROCEDURE fin_bill_receivables(p_billtype VARCHAR(20), p_shop VARCHAR(50), p_out VARCHAR(50), p_type VARCHAR(20))
BEGIN
  SELECT s.选择, a.应收单编号, a.对账状态, a.单据类型, a.订单编号, a.外部订单编号, a.店铺, a.买家ID, a.分销商, a.应收金额, a.记账日期
  FROM fin_receivable a CROSS JOIN fin_sel s
  WHERE a.对账状态 <> '已对账'
    AND IF(p_type = '分销商', a.客户类型 = '分销商', a.客户类型 IN ('零售买家', '货到付款'))
    AND (IFNULL(p_billtype, '') = '' OR a.单据类型 = IF(p_billtype = '支付宝退款单', '退款单', '订单'))
    AND (IFNULL(p_shop, '') = '' OR a.店铺 = p_shop)
    AND (IFNULL(p_out, '') = '' OR a.外部订单编号 LIKE CONCAT('%', p_out, '%'))
  ORDER BY a.记账日期, a.应收单编号;
END$$

-- WT_USR_T1592_30: cancels the reconciliation of the uploaded statement lines.
CREATE PROCEDURE fin_bill_cancel()
BEGIN
  DECLARE v_n INT;
  DROP TEMPORARY TABLE IF EXISTS fin_cancel;
  CREATE TEMPORARY TABLE fin_cancel (Objid INT PRIMARY KEY);
  INSERT IGNORE INTO fin_cancel SELECT b.Objid FROM fin_bill b JOIN tempinto t ON CAST(t.Objid AS UNSIGNED) = b.Objid WHERE b.对账状态 <> '未对账';
  SET v_n = (SELECT COUNT(*) FROM fin_cancel);
  UPDATE fin_receivable a SET a.对账状态 = '未对账'
  WHERE a.应收单编号 IN (SELECT l.应收单编号 FROM fin_bill_link l JOIN fin_cancel c ON c.Objid = l.账单Objid)
    AND NOT EXISTS (SELECT 1 FROM fin_bill_link l2 WHERE l2.应收单编号 = a.应收单编号 AND l2.账单Objid NOT IN (SELECT Objid FROM fin_cancel));
  DELETE l FROM fin_bill_link l JOIN fin_cancel c ON c.Objid = l.账单Objid;
  UPDATE fin_bill b JOIN fin_cancel c ON c.Objid = b.Objid SET b.对账状态 = '未对账', b.对账核销时间 = NULL, b.对账人 = '';
  DROP TEMPORARY TABLE fin_cancel;
  SELECT CONCAT('取消对账成功：', v_n, '张账单恢复为未对账。') AS 提示;
END$$

-- WT_USR_T1592_32: imports one batch of statement lines (FrmImportBill's table); lines already imported
-- (same 账单类型, 业务流水号 and 财务对账号) are skipped. Answers 导入条数 and 错误信息.
CREATE PROCEDURE fin_bill_import(p_shop VARCHAR(50), p_billtype VARCHAR(20), p_frmtype VARCHAR(20))
main: BEGIN
  IF IFNULL(p_shop, '') = '' THEN
    SELECT 0 AS 导入条数, '请选择所属店铺，不能为 全部。' AS 错误信息;
    LEAVE main;
  END IF;
  IF IFNULL(p_billtype, '') = '' THEN
    SELECT 0 AS 导入条数, '请选择导入类型。' AS 错误信息;
    LEAVE main;
  END IF;
  INSERT INTO fin_bill (财务对账号, 单据类型, 窗口类型, 业务流水号, 商家订单号, 财务流水号, 业务类型, 交易渠道, 收款金额, 支出金额, 账户余额,
                        实收金额, 交易日期, 对方账号, 对方名称, 商品名称, 备注, 所属店铺, 导入时间)
  SELECT DISTINCT TRIM(IFNULL(t.财务对账号, '')), p_billtype, IF(p_frmtype = '分销商', '分销商', '平台订单'), TRIM(IFNULL(t.业务流水号, '')),
         TRIM(IFNULL(t.商家订单号, '')), TRIM(IFNULL(t.财务流水号, '')), IFNULL(t.业务类型, ''), IFNULL(t.交易渠道, ''),
         IFNULL(fin_num(t.收款金额), 0), ABS(IFNULL(fin_num(t.支出金额), 0)), IFNULL(fin_num(t.账户余额), 0),
         IFNULL(fin_num(t.收款金额), 0) - ABS(IFNULL(fin_num(t.支出金额), 0)), IFNULL(fin_date(t.交易日期), NOW()),
         IFNULL(t.对方账号, ''), IFNULL(t.对方名称, ''), IFNULL(t.商品名称, ''), IFNULL(t.备注, ''), p_shop, NOW()
  FROM tempinto t
  WHERE NOT EXISTS (SELECT 1 FROM fin_bill b WHERE b.单据类型 = p_billtype AND b.业务流水号 = TRIM(IFNULL(t.业务流水号, ''))
                    AND b.财务对账号 = TRIM(IFNULL(t.财务对账号, '')));
  SELECT ROW_COUNT() AS 导入条数, '' AS 错误信息;
END$$

-- WT_USR_T1592_18: checks a receipt sheet (FrmImportCsv) and answers it in the receipt layout:
-- 错误信息 (empty when the sheet is fine), then the rows with the order each one belongs to (by 快递单号 for
-- cash on delivery, else by the platform order number), 付款凭证号 first (the form reads an empty first cell as no data).
CREATE PROCEDURE fin_csv_preview(p_importtype VARCHAR(20), p_frmtype VARCHAR(20))
main: BEGIN
  DECLARE v_bad VARCHAR(200);
  DROP TEMPORARY TABLE IF EXISTS fin_csv;
  CREATE TEMPORARY TABLE fin_csv (快递单号 VARCHAR(50), 外部订单编号 VARCHAR(50), 付款凭证号 VARCHAR(50), 收入金额 VARCHAR(50),
    收款日期 VARCHAR(50), 备注 VARCHAR(200)) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
  IF p_frmtype = '货到付款' THEN
    INSERT INTO fin_csv SELECT TRIM(快递单号), '', TRIM(付款凭证号), 收入金额, 收款日期, IFNULL(备注, '') FROM tempinto;
  ELSEIF p_importtype = '支付宝' THEN
    INSERT INTO fin_csv SELECT '', TRIM(TRIM(LEADING 'T200P' FROM TRIM(商户订单号))), TRIM(业务流水号), 收入金额, 发生时间, IFNULL(备注, '') FROM tempinto;
  ELSEIF p_importtype = '财富通' THEN
    INSERT INTO fin_csv SELECT '', TRIM(商家订单号), TRIM(财付通订单号), 收入, 交易时间, IFNULL(交易信息, '') FROM tempinto;
  ELSE
    INSERT INTO fin_csv SELECT '', TRIM(商家订单号), TRIM(付款凭证号), 收入金额, 收款日期, IFNULL(备注, '') FROM tempinto;
  END IF;
  SELECT CONCAT('凭证号', IFNULL(付款凭证号, ''), '的收入金额[', IFNULL(收入金额, ''), ']不是数字') INTO v_bad
  FROM fin_csv WHERE fin_num(收入金额) IS NULL LIMIT 1;
  IF v_bad IS NULL THEN
    SELECT CONCAT('凭证号', IFNULL(付款凭证号, ''), '的收款日期[', IFNULL(收款日期, ''), ']不是日期') INTO v_bad
    FROM fin_csv WHERE fin_date(收款日期) IS NULL LIMIT 1;
  END IF;
  SELECT IFNULL(v_bad, '') AS 错误信息;
  IF v_bad IS NULL THEN
    SELECT c.付款凭证号, c.快递单号, c.外部订单编号, IFNULL(o.订单编号, '') AS 订单编号, IFNULL(o.买家ID, '') AS 买家ID, c.收入金额,
           c.收款日期, c.备注, IF(o.单据编号 IS NULL, '未找到订单', '已匹配订单') AS 匹配结果
    FROM fin_csv c
    LEFT JOIN fin_order o ON o.单据编号 = (SELECT MIN(x.单据编号) FROM fin_order x
         WHERE x.订单类型 = '平台订单' AND IF(p_frmtype = '货到付款', x.快递单号 = c.快递单号 AND x.支付方式 = '货到付款',
                                                  x.外部订单编号 = c.外部订单编号));
  END IF;
  DROP TEMPORARY TABLE fin_csv;
END$$

-- WT_USR_T1592_20: imports the previewed receipt rows (收款来源 导入); a 付款凭证号 already imported is skipped.
-- Answers 错误信息, then 导入条数.
CREATE PROCEDURE fin_csv_import(p_clear VARCHAR(20), p_importtype VARCHAR(20), p_store VARCHAR(50), p_shop VARCHAR(50), p_bank VARCHAR(50),
  p_express VARCHAR(50), p_frmtype VARCHAR(20), p_user VARCHAR(50))
main: BEGIN
  DECLARE v_n INT;
  DECLARE EXIT HANDLER FOR 1054
  BEGIN
    SELECT '导入的数据不是预览后的收款数据，请重新预览。' AS 错误信息;
    SELECT 0 AS 导入条数;
  END;
  IF EXISTS (SELECT 1 FROM tempinto WHERE fin_num(收入金额) IS NULL OR fin_date(收款日期) IS NULL) THEN
    SELECT '收入金额或收款日期有误，请修改文件后重新预览。' AS 错误信息;
    SELECT 0 AS 导入条数;
    LEAVE main;
  END IF;
  INSERT INTO fin_receipt (收款日期, 收款类型, 收款来源, 店铺, 快递公司, 快递单号, 买家ID, 结算方式, 银行账户, 库房, 收款金额, 订单编号, 付款凭证号,
                           备注, 录入人, 录入时间)
  SELECT fin_date(t.收款日期), IF(p_frmtype = '货到付款', '货到付款', '零售买家'), '导入', IFNULL(p_shop, ''),
         IF(p_frmtype = '货到付款', IFNULL(p_express, ''), ''), IFNULL(t.快递单号, ''), IFNULL(t.买家ID, ''), IFNULL(p_clear, ''),
         IFNULL(p_bank, ''), IFNULL(p_store, ''), fin_num(t.收入金额), IFNULL(t.订单编号, ''), IFNULL(t.付款凭证号, ''),
         IFNULL(t.备注, ''), IFNULL(p_user, ''), NOW()
  FROM tempinto t
  WHERE IFNULL(t.付款凭证号, '') = '' OR NOT EXISTS (SELECT 1 FROM fin_receipt r WHERE r.付款凭证号 = t.付款凭证号);
  SET v_n = ROW_COUNT();
  UPDATE fin_receipt SET 收款单编号 = CONCAT('SK', DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(Objid, 4, '0')) WHERE 收款单编号 = '';
  SELECT '' AS 错误信息;
  SELECT v_n AS 导入条数;
END$$

-- WT_USR_T1592_34: orders to post (查询类型 = 订单类型 平台订单 / 分销商).
CREATE PROCEDURE fin_order_list(p_datetype VARCHAR(20), p_bd VARCHAR(30), p_bh VARCHAR(10), p_bm VARCHAR(10), p_bs VARCHAR(10),
  p_ed VARCHAR(30), p_eh VARCHAR(10), p_em VARCHAR(10), p_es VARCHAR(10), p_express_end VARCHAR(50), p_express_begin VARCHAR(50),
  p_account VARCHAR(10), p_recon VARCHAR(10), p_buyer VARCHAR(50), p_store VARCHAR(50), p_dist VARCHAR(50), p_express VARCHAR(50),
  p_order VARCHAR(30), p_out VARCHAR(50), p_shop VARCHAR(50), p_type VARCHAR(20), p_count VARCHAR(10))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_dt(p_bd, p_bh, p_bm, p_bs), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_dt(p_ed, p_eh, p_em, p_es), '9999-12-31');
  DECLARE v_count INT DEFAULT IFNULL(CAST(fin_num(p_count) AS SIGNED), 5000);
  SELECT 选择, 单据编号, 订单编号, 外部订单编号, 记账状态, 记账日期, 对账状态, 店铺, 店铺编码, 快递公司, 快递公司编码, 快递单号, 仓库,
         仓库编号, 分销商, 买家ID, 支付方式, 订单金额, 下单日期, 发货日期, 来源
  FROM (
    SELECT s.选择, o.*, IFNULL(a.对账状态, '未对账') AS 对账状态, ROW_NUMBER() OVER (ORDER BY o.发货日期 DESC, o.单据编号 DESC) AS rn
    FROM fin_order o CROSS JOIN fin_sel s
    LEFT JOIN fin_receivable a ON a.来源单据编号 = o.单据编号
    WHERE o.订单类型 = IF(p_type = '分销商', '分销商', '平台订单')
      AND CASE p_datetype WHEN '下单日期' THEN o.下单日期 WHEN '记账日期' THEN o.记账日期 ELSE o.发货日期 END BETWEEN v_begin AND v_end
      AND (IFNULL(p_express_begin, '') = '' OR o.快递单号 >= p_express_begin)
      AND (IFNULL(p_express_end, '') = '' OR o.快递单号 <= p_express_end)
      AND (IFNULL(p_account, '') = '' OR o.记账状态 = p_account)
      AND (IFNULL(p_recon, '') = '' OR IFNULL(a.对账状态, '未对账') = p_recon)
      AND (IFNULL(p_buyer, '') = '' OR o.买家ID LIKE CONCAT('%', p_buyer, '%'))
      AND (IFNULL(p_store, '') = '' OR o.仓库 = p_store)
      AND (IFNULL(p_dist, '') = '' OR o.分销商 = p_dist)
      AND (IFNULL(p_express, '') = '' OR o.快递公司 = p_express)
      AND (IFNULL(p_order, '') = '' OR o.订单编号 LIKE CONCAT('%', p_order, '%'))
      AND (IFNULL(p_out, '') = '' OR o.外部订单编号 LIKE CONCAT('%', p_out, '%'))
      AND (IFNULL(p_shop, '') = '' OR o.店铺 = p_shop)
  ) t
  WHERE rn <= v_count
  ORDER BY rn;
END$$

-- WT_USR_T1592_36: posts the uploaded orders (tempinto.单据编号) that are not posted: one receivable each.
CREATE PROCEDURE fin_order_account(p_type VARCHAR(20))
BEGIN
  DECLARE v_n INT;
  DECLARE v_sum DECIMAL(18,2);
  DROP TEMPORARY TABLE IF EXISTS fin_post;
  CREATE TEMPORARY TABLE fin_post (单据编号 VARCHAR(30) PRIMARY KEY) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
  INSERT IGNORE INTO fin_post SELECT o.单据编号 FROM fin_order o JOIN tempinto t ON t.单据编号 = o.单据编号
  WHERE o.记账状态 = '未记账' AND o.订单类型 = IF(p_type = '分销商', '分销商', '平台订单');
  SELECT COUNT(*), IFNULL(SUM(o.订单金额), 0) INTO v_n, v_sum FROM fin_order o JOIN fin_post p ON p.单据编号 = o.单据编号;
  UPDATE fin_order o JOIN fin_post p ON p.单据编号 = o.单据编号 SET o.记账状态 = '已记账', o.记账日期 = NOW();
  REPLACE INTO fin_receivable (应收单编号, 单据类型, 来源单据编号, 订单编号, 外部订单编号, 客户类型, 店铺, 买家ID, 分销商, 快递公司, 快递单号, 应收金额,
                               已核销金额, 核销状态, 对账状态, 记账日期, 发货日期)
  SELECT CONCAT('YS', o.单据编号), '订单', o.单据编号, o.订单编号, o.外部订单编号,
         CASE WHEN o.订单类型 = '分销商' THEN '分销商' WHEN o.支付方式 = '货到付款' THEN '货到付款' ELSE '零售买家' END,
         o.店铺, o.买家ID, o.分销商, o.快递公司, o.快递单号, o.订单金额, 0, '未核销', '未对账', o.记账日期, o.发货日期
  FROM fin_order o JOIN fin_post p ON p.单据编号 = o.单据编号;
  DROP TEMPORARY TABLE fin_post;
  SELECT IF(v_n = 0, '记账失败：勾选的订单都已记账或不属于本窗口。', CONCAT('记账成功：', v_n, '张订单，应收金额合计', v_sum, '元。')) AS 提示;
END$$

-- WT_USR_T1592_40: lines of one order.
CREATE PROCEDURE fin_order_detail(p_no VARCHAR(30), p_account VARCHAR(10), p_date VARCHAR(30), p_from VARCHAR(20))
BEGIN
  SELECT o.订单编号, l.商品编号, l.商品名称, l.数量, l.单价, l.金额, o.分销商
  FROM fin_order_line l JOIN fin_order o ON o.单据编号 = l.单据编号
  WHERE l.单据编号 = p_no ORDER BY l.Objid;
END$$

-- WT_USR_T1592_42: refunds to post; a refund belongs to the customer kind of its order.
CREATE PROCEDURE fin_refund_list(p_datetype VARCHAR(20), p_begin VARCHAR(30), p_end VARCHAR(30), p_count VARCHAR(10), p_out VARCHAR(50),
  p_shop VARCHAR(50), p_store VARCHAR(50), p_express VARCHAR(50), p_account VARCHAR(10), p_recon VARCHAR(10), p_dist VARCHAR(50),
  p_type VARCHAR(20))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_date(p_begin), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_date(p_end), '9999-12-31');
  DECLARE v_count INT DEFAULT IFNULL(CAST(fin_num(p_count) AS SIGNED), 5000);
  SELECT 选择, 问题编号, 单据编号, 订单编号, 外部单号, 记账状态, 记账日期, 对账状态, 店铺, 店铺编码, 仓库, 仓库编号, 快递公司, 快递公司编码,
         退回快递单号, 分销商, 买家ID, 退款金额, 退款日期, 发货日期, 来源
  FROM (
    SELECT s.选择, f.问题编号, f.单据编号, f.订单编号, f.外部单号, f.记账状态, f.记账日期, IFNULL(a.对账状态, '未对账') AS 对账状态,
           o.店铺, o.店铺编码, o.仓库, o.仓库编号, o.快递公司, o.快递公司编码, f.退回快递单号, o.分销商, o.买家ID, f.退款金额, f.退款日期,
           o.发货日期, f.来源, ROW_NUMBER() OVER (ORDER BY f.退款日期 DESC, f.单据编号 DESC) AS rn
    FROM fin_refund f JOIN fin_order o ON o.订单编号 = f.订单编号 CROSS JOIN fin_sel s
    LEFT JOIN fin_receivable a ON a.来源单据编号 = f.单据编号
    WHERE o.订单类型 = IF(p_type = '分销商', '分销商', '平台订单')
      AND IF(p_datetype = '记账日期', f.记账日期, f.退款日期) BETWEEN v_begin AND v_end
      AND (IFNULL(p_out, '') = '' OR f.外部单号 LIKE CONCAT('%', p_out, '%'))
      AND (IFNULL(p_shop, '') = '' OR o.店铺 = p_shop)
      AND (IFNULL(p_store, '') = '' OR o.仓库 = p_store)
      AND (IFNULL(p_express, '') = '' OR f.退回快递单号 LIKE CONCAT('%', p_express, '%'))
      AND (IFNULL(p_account, '') = '' OR f.记账状态 = p_account)
      AND (IFNULL(p_recon, '') = '' OR IFNULL(a.对账状态, '未对账') = p_recon)
      AND (IFNULL(p_dist, '') = '' OR o.分销商 = p_dist)
  ) t
  WHERE rn <= v_count
  ORDER BY rn;
END$$

-- WT_USR_T1592_44: posts the uploaded refunds (tempinto.单据编号): a negative receivable each.
CREATE PROCEDURE fin_refund_account(p_type VARCHAR(20))
BEGIN
  DECLARE v_n INT;
  DECLARE v_sum DECIMAL(18,2);
  DROP TEMPORARY TABLE IF EXISTS fin_post;
  CREATE TEMPORARY TABLE fin_post (单据编号 VARCHAR(30) PRIMARY KEY) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
  INSERT IGNORE INTO fin_post SELECT f.单据编号 FROM fin_refund f JOIN tempinto t ON t.单据编号 = f.单据编号
  JOIN fin_order o ON o.订单编号 = f.订单编号
  WHERE f.记账状态 = '未记账' AND o.订单类型 = IF(p_type = '分销商', '分销商', '平台订单');
  SELECT COUNT(*), IFNULL(SUM(f.退款金额), 0) INTO v_n, v_sum FROM fin_refund f JOIN fin_post p ON p.单据编号 = f.单据编号;
  UPDATE fin_refund f JOIN fin_post p ON p.单据编号 = f.单据编号 SET f.记账状态 = '已记账', f.记账日期 = NOW();
  REPLACE INTO fin_receivable (应收单编号, 单据类型, 来源单据编号, 订单编号, 外部订单编号, 客户类型, 店铺, 买家ID, 分销商, 快递公司, 快递单号, 应收金额,
                               已核销金额, 核销状态, 对账状态, 记账日期, 发货日期)
  SELECT CONCAT('YS', f.单据编号), '退款单', f.单据编号, f.订单编号, o.外部订单编号,
         CASE WHEN o.订单类型 = '分销商' THEN '分销商' WHEN o.支付方式 = '货到付款' THEN '货到付款' ELSE '零售买家' END,
         o.店铺, o.买家ID, o.分销商, o.快递公司, f.退回快递单号, -f.退款金额, 0, '未核销', '未对账', f.记账日期, o.发货日期
  FROM fin_refund f JOIN fin_post p ON p.单据编号 = f.单据编号 JOIN fin_order o ON o.订单编号 = f.订单编号;
  DROP TEMPORARY TABLE fin_post;
  SELECT IF(v_n = 0, '记账失败：勾选的退款单都已记账或不属于本窗口。', CONCAT('记账成功：', v_n, '张退款单，冲减应收', v_sum, '元。')) AS 提示;
END$$

-- WT_USR_T1592_52: lines of one refund.
CREATE PROCEDURE fin_refund_detail(p_billtype VARCHAR(10), p_no VARCHAR(30), p_from VARCHAR(20), p_order VARCHAR(30))
BEGIN
  SELECT f.问题编号, f.订单编号, l.商品编号, l.商品名称, l.数量, l.退款金额
  FROM fin_refund_line l JOIN fin_refund f ON f.单据编号 = l.单据编号
  WHERE l.单据编号 = p_no ORDER BY l.Objid;
END$$

-- WT_USR_T1592_54: receivables (查询类型 平台订单 -> 零售买家 and 货到付款, 分销商).
CREATE PROCEDURE fin_account_list(p_datetype VARCHAR(20), p_bd VARCHAR(30), p_bh VARCHAR(10), p_bm VARCHAR(10), p_bs VARCHAR(10),
  p_ed VARCHAR(30), p_eh VARCHAR(10), p_em VARCHAR(10), p_es VARCHAR(10), p_recon VARCHAR(10), p_keytype VARCHAR(20), p_key VARCHAR(50),
  p_out VARCHAR(50), p_type VARCHAR(20))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_dt(p_bd, p_bh, p_bm, p_bs), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_dt(p_ed, p_eh, p_em, p_es), '9999-12-31');
  SELECT s.选择, a.应收单编号, a.对账状态, a.核销状态, a.单据类型, a.来源单据编号, a.订单编号, a.外部订单编号, a.客户类型, a.店铺, a.买家ID,
         a.分销商, a.快递公司, a.快递单号, a.应收金额, a.已核销金额, a.记账日期, a.发货日期
  FROM fin_receivable a CROSS JOIN fin_sel s
  WHERE IF(p_type = '分销商', a.客户类型 = '分销商', a.客户类型 IN ('零售买家', '货到付款'))
    AND IF(p_datetype = '发货日期', a.发货日期, a.记账日期) BETWEEN v_begin AND v_end
    AND (IFNULL(p_recon, '') = '' OR a.对账状态 = p_recon)
    AND (IFNULL(p_key, '') = '' OR CASE p_keytype WHEN '外部订单编号' THEN a.外部订单编号 WHEN '买家ID' THEN a.买家ID
           WHEN '应收单编号' THEN a.应收单编号 ELSE a.订单编号 END LIKE CONCAT('%', p_key, '%'))
    AND (IFNULL(p_out, '') = '' OR a.外部订单编号 LIKE CONCAT('%', p_out, '%'))
  ORDER BY a.记账日期 DESC, a.应收单编号;
END$$

-- WT_USR_T1592_56: lines of the order or refund a receivable was posted from.
CREATE PROCEDURE fin_account_detail(p_no VARCHAR(30))
BEGIN
  SELECT a.应收单编号, l.商品编号, l.商品名称, l.数量, l.金额
  FROM fin_receivable a JOIN fin_order_line l ON l.单据编号 = a.来源单据编号
  WHERE a.应收单编号 = p_no
  UNION ALL
  SELECT a.应收单编号, l.商品编号, l.商品名称, l.数量, -l.退款金额
  FROM fin_receivable a JOIN fin_refund_line l ON l.单据编号 = a.来源单据编号
  WHERE a.应收单编号 = p_no;
END$$

-- WT_USR_T1592_58: cancels posting: deletes the uploaded receivables that are neither reconciled nor written off;
-- their order or refund is unposted again.
CREATE PROCEDURE fin_account_delete()
BEGIN
  DECLARE v_total INT;
  DECLARE v_n INT;
  DROP TEMPORARY TABLE IF EXISTS fin_post;
  CREATE TEMPORARY TABLE fin_post (应收单编号 VARCHAR(30) PRIMARY KEY, 来源单据编号 VARCHAR(30)) DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
  SELECT COUNT(*) INTO v_total FROM tempinto;
  INSERT IGNORE INTO fin_post SELECT a.应收单编号, a.来源单据编号 FROM fin_receivable a JOIN tempinto t ON t.应收单编号 = a.应收单编号
  WHERE a.对账状态 = '未对账' AND a.已核销金额 = 0;
  SET v_n = (SELECT COUNT(*) FROM fin_post);
  UPDATE fin_order o JOIN fin_post p ON p.来源单据编号 = o.单据编号 SET o.记账状态 = '未记账', o.记账日期 = NULL;
  UPDATE fin_refund f JOIN fin_post p ON p.来源单据编号 = f.单据编号 SET f.记账状态 = '未记账', f.记账日期 = NULL;
  DELETE a FROM fin_receivable a JOIN fin_post p ON p.应收单编号 = a.应收单编号;
  DROP TEMPORARY TABLE fin_post;
  SELECT IF(v_n = v_total, CONCAT('取消记账成功：', v_n, '张应收单。'),
            CONCAT('取消记账', v_n, '张应收单，', v_total - v_n, '张已对账或已核销，未取消。')) AS 提示;
END$$

-- WT_USR_T1594_22: write-offs of one customer kind (查询类型 零售买家 / 分销商 / 货到付款).
CREATE PROCEDURE fin_ver_list(p_datetype VARCHAR(20), p_bd VARCHAR(30), p_bh VARCHAR(10), p_bm VARCHAR(10), p_bs VARCHAR(10),
  p_ed VARCHAR(30), p_eh VARCHAR(10), p_em VARCHAR(10), p_es VARCHAR(10), p_shop VARCHAR(50), p_order VARCHAR(30), p_dist VARCHAR(50),
  p_buyer VARCHAR(50), p_express VARCHAR(50), p_ver VARCHAR(30), p_sk VARCHAR(30), p_ys VARCHAR(30), p_type VARCHAR(10))
BEGIN
  DECLARE v_begin DATETIME DEFAULT IFNULL(fin_dt(p_bd, p_bh, p_bm, p_bs), '1900-01-01');
  DECLARE v_end DATETIME DEFAULT IFNULL(fin_dt(p_ed, p_eh, p_em, p_es), '9999-12-31');
  SELECT s.选择, v.核销单号, v.收款单号, v.应收单号, v.核销金额, v.核销日期, v.核销人, v.核销方式, a.客户类型, a.订单编号, a.外部订单编号,
         a.店铺, a.买家ID, a.分销商, a.快递公司, v.Objid
  FROM fin_verification v JOIN fin_receivable a ON a.应收单编号 = v.应收单号 CROSS JOIN fin_sel s
  WHERE a.客户类型 = p_type
    AND v.核销日期 BETWEEN v_begin AND v_end
    AND (IFNULL(p_shop, '') = '' OR a.店铺 = p_shop)
    AND (IFNULL(p_order, '') = '' OR a.订单编号 LIKE CONCAT('%', p_order, '%'))
    AND (IFNULL(p_dist, '') = '' OR a.分销商 = p_dist)
    AND (IFNULL(p_buyer, '') = '' OR a.买家ID LIKE CONCAT('%', p_buyer, '%'))
    AND (IFNULL(p_express, '') = '' OR a.快递公司 = p_express)
    AND (IFNULL(p_ver, '') = '' OR v.核销单号 LIKE CONCAT('%', p_ver, '%'))
    AND (IFNULL(p_sk, '') = '' OR v.收款单号 LIKE CONCAT('%', p_sk, '%'))
    AND (IFNULL(p_ys, '') = '' OR v.应收单号 LIKE CONCAT('%', p_ys, '%'))
  ORDER BY v.核销日期 DESC, v.Objid DESC;
END$$

-- WT_USR_T1594_24: the receivable and the receipt of a write-off.
CREATE PROCEDURE fin_ver_detail(p_sk VARCHAR(30), p_ys VARCHAR(30))
BEGIN
  SELECT 应收单编号, 单据类型, 订单编号, 外部订单编号, 客户类型, 店铺, 买家ID, 分销商, 应收金额, 已核销金额, 核销状态, 对账状态, 记账日期
  FROM fin_receivable WHERE 应收单编号 = p_ys;
  SELECT 收款单编号, 收款日期, 收款类型, 店铺, 买家ID, 分销商, 快递公司, 结算方式, 银行账户, 收款金额, 已核销金额, 核销状态, 备注
  FROM fin_receipt WHERE 收款单编号 = p_sk;
END$$

-- WT_USR_T1594_26: deletes the uploaded write-offs (tempinto.核销单号) of one customer kind; the receipt and
-- the receivable get the amount back.
CREATE PROCEDURE fin_ver_delete(p_type VARCHAR(10))
BEGIN
  DECLARE v_total INT;
  DECLARE v_n INT;
  DROP TEMPORARY TABLE IF EXISTS fin_del;
  CREATE TEMPORARY TABLE fin_del (Objid INT PRIMARY KEY);
  SELECT COUNT(*) INTO v_total FROM tempinto;
  INSERT IGNORE INTO fin_del SELECT v.Objid FROM fin_verification v JOIN tempinto t ON t.核销单号 = v.核销单号
  JOIN fin_receivable a ON a.应收单编号 = v.应收单号 WHERE a.客户类型 = p_type;
  SET v_n = (SELECT COUNT(*) FROM fin_del);
  UPDATE fin_receipt r JOIN (SELECT v.收款单号, SUM(v.核销金额) AS amt FROM fin_verification v JOIN fin_del d ON d.Objid = v.Objid GROUP BY v.收款单号) x
    ON x.收款单号 = r.收款单编号
  SET r.已核销金额 = r.已核销金额 - x.amt;
  UPDATE fin_receivable a JOIN (SELECT v.应收单号, SUM(v.核销金额) AS amt FROM fin_verification v JOIN fin_del d ON d.Objid = v.Objid GROUP BY v.应收单号) x
    ON x.应收单号 = a.应收单编号
  SET a.已核销金额 = a.已核销金额 - x.amt;
  UPDATE fin_receipt SET 核销状态 = fin_state(已核销金额, 收款金额);
  UPDATE fin_receivable SET 核销状态 = fin_state(已核销金额, 应收金额);
  DELETE v FROM fin_verification v JOIN fin_del d ON d.Objid = v.Objid;
  DROP TEMPORARY TABLE fin_del;
  SELECT IF(v_n = v_total, CONCAT('成功删除', v_n, '张核销单。'), CONCAT('删除', v_n, '张核销单，', v_total - v_n, '张类型不符，未删除。')) AS 提示;
END$$

DELIMITER ;
