-- VelraVia (订单处理): the server logic of the order jobs, as procedures of demo000001 that the catalog rows
-- (52_velravia_catalog.sql) call. Every procedure answers as the client reads it: a first column holding the
-- message for actions ("成功" only when the change was made), data tables for queries; no result set where the
-- client counts one table as success (全选, 取消全选). An uploaded DataSet is the temporary table tempinto
-- (tempinto1, ...). p_user is the logged-in user (WFPUSER).
USE demo000001;

DROP VIEW IF EXISTS vv_order_list;
-- The order list as the grid shows it; every list query selects these columns in this order (rows are copied
-- into the grid by position).
CREATE VIEW vv_order_list AS
SELECT o.选择, o.订单编号, o.处理状态, o.付款状态, o.发货状态, o.财审状态, o.店铺名称, o.订单渠道, o.订单类型, o.买家ID,
  o.收货人, o.买家地址, o.省, o.市, o.电话, o.手机, o.电子邮件, o.仓库, o.快递公司, o.快递单号, o.快递单号 AS 快递链接,
  o.应收金额, o.实收金额, o.实收快递费, o.快递代收金额, o.支付方式, o.是否货到付款, o.是否打印发票, o.是否挂起, o.挂起类型,
  o.挂起说明, o.是否锁定, o.验货状态, o.异常状态, o.打印状态, o.提交状态, o.外部订单状态, o.导入标记, o.买家留言, o.客服备注,
  o.内部便签, o.其他备注, o.分销商帐号, o.终端类型, o.省区域代码, o.市区域代码, o.区县区域代码, o.订货日期, o.付款日期,
  o.审单时间, o.财审时间, o.发货日期, o.验货日期, o.取消时间, o.归档日期, o.开票内容, o.开票金额, NOW() AS 查询时间,
  CONCAT('{', IFNULL((SELECT c.objjc FROM vv_code c WHERE c.codeset = '快递' AND c.objname = o.快递公司 AND o.快递公司 <> '' LIMIT 1), ''),
         ' ', o.快递单号, '}') AS 快递链接扩展,
  IFNULL((SELECT r.颜色 FROM vv_color r
          WHERE (r.处理状态 = '' OR r.处理状态 = o.处理状态) AND (r.付款状态 = '' OR r.付款状态 = o.付款状态)
            AND (r.发货状态 = '' OR r.发货状态 = o.发货状态) AND (r.外部订单状态 = '' OR r.外部订单状态 = o.外部订单状态)
            AND (r.异常类型 = '' OR r.异常类型 = o.异常状态) AND (r.打印状态 = '' OR r.打印状态 = o.打印状态)
            AND (r.货到付款 = '' OR r.货到付款 = CAST(o.是否货到付款 AS CHAR))
          ORDER BY r.异常类型优先级 DESC, r.objid LIMIT 1), '') AS wfpcolor,
  o.Version, o.表名称, o.objid, o.是否截单, o.选择人
FROM vv_order o;

DROP FUNCTION IF EXISTS vv_in_tab;
DROP FUNCTION IF EXISTS vv_cond;
DROP FUNCTION IF EXISTS vv_next_order;
DROP FUNCTION IF EXISTS vv_time;
DROP PROCEDURE IF EXISTS vv_log;
DROP PROCEDURE IF EXISTS vv_query_conditions;
DROP PROCEDURE IF EXISTS vv_query_defaults;
DROP PROCEDURE IF EXISTS vv_order_query;
DROP PROCEDURE IF EXISTS vv_select;
DROP PROCEDURE IF EXISTS vv_unselect;
DROP PROCEDURE IF EXISTS vv_save_order;
DROP PROCEDURE IF EXISTS vv_order_details;
DROP PROCEDURE IF EXISTS vv_inner_tab;
DROP PROCEDURE IF EXISTS vv_confirm_check;
DROP PROCEDURE IF EXISTS vv_confirm;
DROP PROCEDURE IF EXISTS vv_unconfirm;
DROP PROCEDURE IF EXISTS vv_finance;
DROP PROCEDURE IF EXISTS vv_autoconfirm_run;
DROP PROCEDURE IF EXISTS vv_autoconfirm_save;
DROP PROCEDURE IF EXISTS vv_autoconfirm_get;
DROP PROCEDURE IF EXISTS vv_merge_list;
DROP PROCEDURE IF EXISTS vv_merge;
DROP PROCEDURE IF EXISTS vv_merge_into;
DROP PROCEDURE IF EXISTS vv_automerge;
DROP PROCEDURE IF EXISTS vv_split_list;
DROP PROCEDURE IF EXISTS vv_split_choose;
DROP PROCEDURE IF EXISTS vv_split_qty;
DROP PROCEDURE IF EXISTS vv_split;
DROP PROCEDURE IF EXISTS vv_cancel;
DROP PROCEDURE IF EXISTS vv_delete;
DROP PROCEDURE IF EXISTS vv_hangup;
DROP PROCEDURE IF EXISTS vv_payment_load;
DROP PROCEDURE IF EXISTS vv_payment_confirm;
DROP PROCEDURE IF EXISTS vv_send_list;
DROP PROCEDURE IF EXISTS vv_send;
DROP PROCEDURE IF EXISTS vv_batch_edit;
DROP PROCEDURE IF EXISTS vv_mark;
DROP PROCEDURE IF EXISTS vv_copy;
DROP PROCEDURE IF EXISTS vv_detail_edit;
DROP PROCEDURE IF EXISTS vv_suit;
DROP PROCEDURE IF EXISTS vv_invoice;
DROP PROCEDURE IF EXISTS vv_color_edit;
DROP PROCEDURE IF EXISTS vv_csv;
DROP PROCEDURE IF EXISTS vv_produce;

DELIMITER $$

-- Does an order belong to a tab? p_tab is the tab type (APPROVAL, ...) or the list's type (待审核, ...).
CREATE FUNCTION vv_in_tab(p_tab varchar(20), p_table varchar(20), p_intercept tinyint) RETURNS tinyint DETERMINISTIC
BEGIN
  RETURN CASE
    WHEN p_tab IN ('APPROVAL', '待审核') THEN p_table = 'WFPUSER_T0625'
    WHEN p_tab IN ('APPROVALED', '已审核') THEN p_table = 'WFPUSER_T0404'
    WHEN p_tab IN ('INTERCEPT', '截单') THEN p_intercept = 1
    WHEN p_tab IN ('NON_Payment', '未付款') THEN p_table = 'WFPUSER_T0621'
    ELSE 1 END;
END$$

-- One query condition (条件 / 谓词 / 关键字) on the value of the field it names; an empty keyword matches all.
CREATE FUNCTION vv_cond(p_pred varchar(10), p_key varchar(200), p_value varchar(500)) RETURNS tinyint DETERMINISTIC
BEGIN
  IF IFNULL(p_key, '') = '' THEN RETURN 1; END IF;
  RETURN CASE p_pred
    WHEN '等于' THEN IFNULL(p_value, '') = p_key
    WHEN '不等于' THEN IFNULL(p_value, '') <> p_key
    WHEN '开头是' THEN IFNULL(p_value, '') LIKE CONCAT(p_key, '%')
    ELSE IFNULL(p_value, '') LIKE CONCAT('%', p_key, '%') END;
END$$

-- A date and time the client sent as text (yyyy-MM-dd HH:mm:ss, or DateTime.ToString() of its culture:
-- MM/dd/yyyy HH:mm:ss, MM/dd/yyyy h:mm:ss AM|PM, yyyy/MM/dd HH:mm:ss); NULL when it is none of these.
CREATE FUNCTION vv_time(p_text varchar(40)) RETURNS datetime DETERMINISTIC
BEGIN
  DECLARE v_text varchar(40) DEFAULT TRIM(IFNULL(p_text, ''));
  RETURN CASE
    WHEN v_text REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}( [0-9]{1,2}:[0-9]{1,2}(:[0-9]{1,2})?)?$' THEN
      STR_TO_DATE(IF(LOCATE(' ', v_text) = 0, CONCAT(v_text, ' 00:00:00'), v_text), '%Y-%m-%d %H:%i:%s')
    WHEN v_text REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{1,2}:[0-9]{1,2} (AM|PM)$' THEN STR_TO_DATE(v_text, '%m/%d/%Y %h:%i:%s %p')
    WHEN v_text REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{1,2}:[0-9]{1,2}$' THEN STR_TO_DATE(v_text, '%m/%d/%Y %H:%i:%s')
    WHEN v_text REGEXP '^[0-9]{4}/[0-9]{1,2}/[0-9]{1,2} [0-9]{1,2}:[0-9]{1,2}:[0-9]{1,2}$' THEN STR_TO_DATE(v_text, '%Y/%m/%d %H:%i:%s')
    ELSE NULL END;
END$$

-- A new order number: VV + date + running number.
CREATE FUNCTION vv_next_order() RETURNS varchar(30) NOT DETERMINISTIC MODIFIES SQL DATA
BEGIN
  DECLARE v_no int;
  UPDATE vv_sequence SET 值 = 值 + 1 WHERE 名称 = '订单';
  SELECT 值 INTO v_no FROM vv_sequence WHERE 名称 = '订单';
  RETURN CONCAT('VV', DATE_FORMAT(NOW(), '%Y%m%d'), LPAD(v_no, 4, '0'));
END$$

CREATE PROCEDURE vv_log(p_order varchar(30), p_type varchar(30), p_content varchar(500), p_user varchar(50))
BEGIN
  INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间) VALUES (p_order, p_type, p_content, IFNULL(p_user, ''), NOW());
END$$

-- 查询条件: the lookup lists of one tab's query panel. Each list is (objid, objname, objjc, control name); the
-- 待审核 set keeps the positions the dialogs read (Tables[2] 处理状态 ... Tables[25] 发票类型).
CREATE PROCEDURE vv_query_conditions(p_tab varchar(20))
BEGIN
  IF p_tab = 'APPROVAL' THEN
    SELECT objid, objname, objjc, 'lue_datetype' AS ctrl FROM vv_code WHERE codeset = '日期类型' ORDER BY sort;          -- 1
    SELECT objid, objname, objjc, 'lue_handlestate' AS ctrl FROM vv_code WHERE codeset = '处理状态' ORDER BY sort;       -- 2
    SELECT objid, objname, objjc, 'lue_channel' AS ctrl FROM vv_code WHERE codeset = '订单渠道' ORDER BY sort;           -- 3
    SELECT objid, objname, objjc, 'lue_cashondelivery' AS ctrl FROM vv_code WHERE codeset = '是否货到付款' ORDER BY sort; -- 4
    SELECT objid, objname, objjc, 'lue_paystate' AS ctrl FROM vv_code WHERE codeset = '付款状态' ORDER BY sort;          -- 5
    SELECT objid, objname, objjc, 'lue_hangupstate' AS ctrl FROM vv_code WHERE codeset = '是否挂起' ORDER BY sort;       -- 6
    SELECT objid, objname, objjc, 'lue_ordertype' AS ctrl FROM vv_code WHERE codeset = '订单类型' ORDER BY sort;         -- 7
    SELECT objid, objname, objjc, 'lue_sendstate' AS ctrl FROM vv_code WHERE codeset = '发货状态' ORDER BY sort;         -- 8
    SELECT objid, objname, objjc, 'lue_exceptionstate' AS ctrl FROM vv_code WHERE codeset = '异常状态' ORDER BY sort;    -- 9
    SELECT objid, objname, objjc, 'lue_lockedstate' AS ctrl FROM vv_code WHERE codeset = '显示锁定' ORDER BY sort;       -- 10
    SELECT objid, objname, objjc, 'lue_expressage' AS ctrl FROM vv_code WHERE codeset = '快递' ORDER BY sort;            -- 11
    SELECT objid, objname, objjc, 'lue_conditions1' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;           -- 12
    SELECT objid, objname, objjc, 'lue_conditions2' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;           -- 13
    SELECT objid, objname, objjc, 'lue_or' AS ctrl FROM vv_code WHERE codeset = '异或' ORDER BY sort;                    -- 14
    SELECT objid, objname, objjc, 'lue_terminaltype' AS ctrl FROM vv_code WHERE codeset = '终端类型' ORDER BY sort;      -- 15
    SELECT objid, objname, objjc, 'lue_storage' AS ctrl FROM vv_code WHERE codeset = '仓库' ORDER BY sort;               -- 16
    SELECT objid, objname, objjc, 'lue_predicate1' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;            -- 17
    SELECT objid, objname, objjc, 'lue_predicate2' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;            -- 18
    SELECT objid, objname, objjc, 'chk_shops' AS ctrl FROM vv_code WHERE codeset = '店铺名称' ORDER BY sort;             -- 19
    SELECT objid, objname, objjc, '' AS ctrl FROM vv_code WHERE codeset = '打印状态' ORDER BY sort;                      -- 20
    SELECT objid, objname, objjc, '' AS ctrl FROM vv_code WHERE codeset = '支付方式' ORDER BY sort;                      -- 21
    SELECT objid, objname, objjc, '' AS ctrl FROM vv_code WHERE codeset = '导入标记' ORDER BY sort;                      -- 22
    SELECT objid, parentId, objname, 名称, objjc FROM vv_colorname ORDER BY objid;                                      -- 23
    SELECT objid, objname, objjc, '' AS ctrl FROM vv_code WHERE codeset = '短信模板' ORDER BY sort;                      -- 24
    SELECT objid, objname, objjc, '' AS ctrl FROM vv_code WHERE codeset = '发票类型' ORDER BY sort;                      -- 25
  ELSEIF p_tab = 'APPROVALED' THEN
    SELECT objid, objname, objjc, 'lue_datetype2' AS ctrl FROM vv_code WHERE codeset = '日期类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_storage2' AS ctrl FROM vv_code WHERE codeset = '仓库' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_printstate' AS ctrl FROM vv_code WHERE codeset = '打印状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_paystate2' AS ctrl FROM vv_code WHERE codeset = '付款状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_sendstate2' AS ctrl FROM vv_code WHERE codeset = '发货状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_ordertype2' AS ctrl FROM vv_code WHERE codeset = '订单类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'chk_shops2' AS ctrl FROM vv_code WHERE codeset = '店铺名称' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_channel2' AS ctrl FROM vv_code WHERE codeset = '订单渠道' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_expressage2' AS ctrl FROM vv_code WHERE codeset = '快递' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_cashondelivery2' AS ctrl FROM vv_code WHERE codeset = '是否货到付款' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_conditions3' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_predicate3' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_or2' AS ctrl FROM vv_code WHERE codeset = '异或' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_conditions4' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_predicate4' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_hangupstate2' AS ctrl FROM vv_code WHERE codeset = '是否挂起' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_lockedstate2' AS ctrl FROM vv_code WHERE codeset = '显示锁定' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_terminaltype2' AS ctrl FROM vv_code WHERE codeset = '终端类型' ORDER BY sort;
  ELSEIF p_tab = 'INTERCEPT' THEN
    SELECT objid, objname, objjc, 'lue_datetype3' AS ctrl FROM vv_code WHERE codeset = '日期类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_conditions5' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_predicate5' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_hangupstate3' AS ctrl FROM vv_code WHERE codeset = '是否挂起' ORDER BY sort;
  ELSE
    SELECT objid, objname, objjc, 'lue_datetype4' AS ctrl FROM vv_code WHERE codeset = '日期类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_storage4' AS ctrl FROM vv_code WHERE codeset = '仓库' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_handlestate4' AS ctrl FROM vv_code WHERE codeset = '处理状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_paystate4' AS ctrl FROM vv_code WHERE codeset = '付款状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_exceptionstate4' AS ctrl FROM vv_code WHERE codeset = '异常状态' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_ordertype4' AS ctrl FROM vv_code WHERE codeset = '订单类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'chk_shops4' AS ctrl FROM vv_code WHERE codeset = '店铺名称' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_channel4' AS ctrl FROM vv_code WHERE codeset = '订单渠道' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_expressage4' AS ctrl FROM vv_code WHERE codeset = '快递' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_conditions7' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_predicate7' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_or3' AS ctrl FROM vv_code WHERE codeset = '异或' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_conditions8' AS ctrl FROM vv_code WHERE codeset = '条件' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_predicate8' AS ctrl FROM vv_code WHERE codeset = '谓词' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_hangupstate4' AS ctrl FROM vv_code WHERE codeset = '是否挂起' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_lockedstate4' AS ctrl FROM vv_code WHERE codeset = '显示锁定' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_terminaltype4' AS ctrl FROM vv_code WHERE codeset = '终端类型' ORDER BY sort;
    SELECT objid, objname, objjc, 'lue_CommitState' AS ctrl FROM vv_code WHERE codeset = '提交状态' ORDER BY sort;
  END IF;
END$$

-- 查询条件缺省值: one row, one column per query control of the tab (the last 30 days, 500 rows, no filter).
CREATE PROCEDURE vv_query_defaults(p_tab varchar(20))
BEGIN
  DECLARE v_start datetime DEFAULT DATE_SUB(CURDATE(), INTERVAL 30 DAY);
  DECLARE v_end datetime DEFAULT DATE_ADD(CURDATE(), INTERVAL 1 DAY);
  IF p_tab = 'APPROVAL' THEN
    SELECT '订货日期' AS lue_datetype, v_start AS dateEdit_start, v_end AS dateEdit_end, '500' AS txt_resultcount, '' AS lue_storage,
      '' AS lue_handlestate, '' AS lue_paystate, '' AS lue_exceptionstate, '' AS lue_sendstate, '' AS lue_ordertype, '' AS chk_shops,
      '' AS lue_channel, '' AS lue_expressage, '' AS lue_cashondelivery, '订单编号' AS lue_conditions1, '包含' AS lue_predicate1,
      '' AS txt_key1, '并且' AS lue_or, '收货人' AS lue_conditions2, '包含' AS lue_predicate2, '' AS txt_key2,
      '' AS lue_hangupstate, '' AS lue_lockedstate, '' AS lue_terminaltype;
  ELSEIF p_tab = 'APPROVALED' THEN
    SELECT '订货日期' AS lue_datetype2, v_start AS dateEdit_start2, v_end AS dateEdit_end2, '500' AS txt_resultcount2,
      '' AS lue_storage2, '' AS lue_printstate, '' AS lue_paystate2, '' AS lue_sendstate2, '' AS lue_ordertype2, '' AS chk_shops2,
      '' AS lue_channel2, '' AS lue_expressage2, '' AS lue_cashondelivery2, '订单编号' AS lue_conditions3, '包含' AS lue_predicate3,
      '' AS txt_key3, '并且' AS lue_or2, '收货人' AS lue_conditions4, '包含' AS lue_predicate4, '' AS txt_key4,
      '' AS lue_hangupstate2, '' AS lue_lockedstate2, '' AS lue_terminaltype2;
  ELSEIF p_tab = 'INTERCEPT' THEN
    SELECT '订货日期' AS lue_datetype3, v_start AS dateEdit_start3, v_end AS dateEdit_end3, '订单编号' AS lue_conditions5,
      '包含' AS lue_predicate5, '' AS txt_key5, '' AS lue_hangupstate3;
  ELSE
    SELECT '订货日期' AS lue_datetype4, v_start AS dateEdit_start4, v_end AS dateEdit_end4, '500' AS txt_resultcount4,
      '' AS lue_storage4, '' AS lue_handlestate4, '' AS lue_paystate4, '' AS lue_exceptionstate4, '' AS lue_ordertype4,
      '' AS chk_shops4, '' AS lue_channel4, '' AS lue_expressage4, '订单编号' AS lue_conditions7, '包含' AS lue_predicate7,
      '' AS txt_key7, '并且' AS lue_or3, '收货人' AS lue_conditions8, '包含' AS lue_predicate8, '' AS txt_key8,
      '' AS lue_hangupstate4, '' AS lue_lockedstate4, '' AS lue_terminaltype4, '' AS lue_CommitState;
  END IF;
END$$

-- 获取订单数据: the orders of a tab that meet the query panel's conditions, newest first, at most 显示条数;
-- with 是否临时表 = 1 only those of the uploaded list (tempinto.ac0018) that still meet them.
CREATE PROCEDURE vv_order_query(p_type varchar(20), p_datetype varchar(20), p_start varchar(30), p_end varchar(30),
  p_count varchar(10), p_storage varchar(20), p_handle varchar(20), p_pay varchar(20), p_exception varchar(20),
  p_send varchar(20), p_ordertype varchar(20), p_shops varchar(500), p_channel varchar(20), p_express varchar(20),
  p_cod varchar(10), p_cond1 varchar(20), p_pred1 varchar(10), p_key1 varchar(200), p_or varchar(10), p_cond2 varchar(20),
  p_pred2 varchar(10), p_key2 varchar(200), p_hang varchar(10), p_locked varchar(10), p_terminal varchar(20),
  p_print varchar(20), p_hangstate varchar(10), p_commit varchar(20), p_temp varchar(5))
BEGIN
  DECLARE v_limit int DEFAULT 500;
  DECLARE v_start datetime;
  DECLARE v_end datetime;
  IF IFNULL(p_count, '') REGEXP '^[0-9]+$' AND CAST(p_count AS UNSIGNED) > 0 THEN SET v_limit = CAST(p_count AS UNSIGNED); END IF;
  SET v_start = IFNULL(vv_time(p_start), '1900-01-01');
  SET v_end = IFNULL(vv_time(p_end), '2999-12-31');
  DROP TEMPORARY TABLE IF EXISTS vv_wanted;
  CREATE TEMPORARY TABLE vv_wanted (订单编号 varchar(30) PRIMARY KEY);
  SET p_temp = IFNULL(p_temp, '0');
  IF p_temp = '1' THEN
    INSERT IGNORE INTO vv_wanted SELECT ac0018 FROM tempinto WHERE ac0018 IS NOT NULL;
  END IF;
  SELECT l.选择, l.订单编号, l.处理状态, l.付款状态, l.发货状态, l.财审状态, l.店铺名称, l.订单渠道, l.订单类型, l.买家ID, l.收货人,
    l.买家地址, l.省, l.市, l.电话, l.手机, l.电子邮件, l.仓库, l.快递公司, l.快递单号, l.快递链接, l.应收金额, l.实收金额, l.实收快递费,
    l.快递代收金额, l.支付方式, l.是否货到付款, l.是否打印发票, l.是否挂起, l.挂起类型, l.挂起说明, l.是否锁定, l.验货状态, l.异常状态,
    l.打印状态, l.提交状态, l.外部订单状态, l.导入标记, l.买家留言, l.客服备注, l.内部便签, l.其他备注, l.分销商帐号, l.终端类型,
    l.省区域代码, l.市区域代码, l.区县区域代码, l.订货日期, l.付款日期, l.审单时间, l.财审时间, l.发货日期, l.验货日期, l.取消时间,
    l.归档日期, l.开票内容, l.开票金额, l.查询时间, l.快递链接扩展, l.wfpcolor, l.Version, l.表名称, l.objid
  FROM vv_order_list l
  WHERE vv_in_tab(p_type, l.表名称, l.是否截单)
    AND (p_temp <> '1' OR l.订单编号 IN (SELECT 订单编号 FROM vv_wanted))
    AND (CASE IFNULL(p_datetype, '') WHEN '付款日期' THEN l.付款日期 WHEN '审单时间' THEN l.审单时间 WHEN '发货日期' THEN l.发货日期
         ELSE l.订货日期 END) BETWEEN v_start AND v_end
    AND (IFNULL(p_storage, '') = '' OR l.仓库 = p_storage)
    AND (IFNULL(p_handle, '') IN ('', '全部') OR l.处理状态 = p_handle)
    AND (IFNULL(p_pay, '') IN ('', '全部') OR l.付款状态 = p_pay)
    AND (IFNULL(p_exception, '') = '' OR l.异常状态 = p_exception)
    AND (IFNULL(p_send, '') IN ('', '全部') OR l.发货状态 = p_send)
    AND (IFNULL(p_ordertype, '') = '' OR l.订单类型 = p_ordertype)
    AND (IFNULL(p_shops, '') = '' OR FIND_IN_SET(l.店铺名称, p_shops) > 0)
    AND (IFNULL(p_channel, '') = '' OR l.订单渠道 = p_channel)
    AND (IFNULL(p_express, '') = '' OR l.快递公司 = p_express)
    AND (IFNULL(p_cod, '') = '' OR l.是否货到付款 = p_cod)
    AND (IFNULL(p_hang, '') = '' OR l.是否挂起 = p_hang)
    AND (IFNULL(p_hangstate, '') = '' OR l.是否挂起 = p_hangstate)
    AND (IFNULL(p_locked, '') = '' OR l.是否锁定 = p_locked)
    AND (IFNULL(p_terminal, '') = '' OR l.终端类型 = p_terminal)
    AND (IFNULL(p_print, '') = '' OR l.打印状态 = p_print)
    AND (IFNULL(p_commit, '') = '' OR l.提交状态 = p_commit)
    AND (CASE
      WHEN IFNULL(p_key2, '') = '' THEN
        vv_cond(p_pred1, p_key1, CASE p_cond1 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
      WHEN IFNULL(p_key1, '') = '' THEN
        vv_cond(p_pred2, p_key2, CASE p_cond2 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
      WHEN p_or = '或者' THEN
        vv_cond(p_pred1, p_key1, CASE p_cond1 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
        OR vv_cond(p_pred2, p_key2, CASE p_cond2 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
      ELSE
        vv_cond(p_pred1, p_key1, CASE p_cond1 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
        AND vv_cond(p_pred2, p_key2, CASE p_cond2 WHEN '收货人' THEN l.收货人 WHEN '买家ID' THEN l.买家ID WHEN '快递单号' THEN l.快递单号
          WHEN '手机' THEN l.手机 WHEN '买家地址' THEN l.买家地址 WHEN '客服备注' THEN l.客服备注 WHEN '内部便签' THEN l.内部便签 ELSE l.订单编号 END)
      END)
  ORDER BY l.订货日期 DESC, l.订单编号
  LIMIT v_limit;
  DROP TEMPORARY TABLE IF EXISTS vv_wanted;
END$$

-- 全选 / 选择订单: ticks the uploaded orders (tempinto.订单编号) for the user. No result set = accepted.
CREATE PROCEDURE vv_select(p_user varchar(50))
BEGIN
  UPDATE vv_order o JOIN tempinto t ON t.订单编号 = o.订单编号 SET o.选择 = 1, o.选择人 = p_user;
END$$

-- 取消全选 / 取消选择: unticks the uploaded orders (tempinto.订单编号); without an upload every tick of the user on
-- the tab.
CREATE PROCEDURE vv_unselect(p_user varchar(50), p_tab varchar(20))
BEGIN
  DECLARE v_upload tinyint DEFAULT 1;
  BEGIN
    DECLARE CONTINUE HANDLER FOR SQLSTATE '42S02' SET v_upload = 0;
    UPDATE vv_order o JOIN tempinto t ON t.订单编号 = o.订单编号 SET o.选择 = 0, o.选择人 = '';
  END;
  IF v_upload = 0 THEN
    UPDATE vv_order SET 选择 = 0, 选择人 = '' WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单);
  END IF;
END$$

-- 保存订单列表: the edited row of the grid (Version must still be the stored one).
CREATE PROCEDURE vv_save_order(p_user varchar(50), p_order varchar(30), p_choose varchar(5), p_express varchar(20),
  p_expressno varchar(50), p_service varchar(500), p_inner varchar(500), p_receiver varchar(50), p_address varchar(200),
  p_tel varchar(30), p_mobile varchar(30), p_fee varchar(20), p_storage varchar(20), p_ordertype varchar(20), p_import varchar(20),
  p_email varchar(100), p_prov varchar(20), p_city varchar(20), p_county varchar(20), p_cod varchar(20), p_channel varchar(20),
  p_other varchar(500), p_invoice varchar(5), p_version varchar(20))
BEGIN
  DECLARE v_version int;
  DECLARE v_locked tinyint;
  SELECT Version, 是否锁定 INTO v_version, v_locked FROM vv_order WHERE 订单编号 = p_order;
  IF v_version IS NULL THEN
    SELECT CONCAT('订单', IFNULL(p_order, ''), '不存在') AS msg;
  ELSEIF v_locked = 1 THEN
    SELECT CONCAT('订单', p_order, '已锁定，不允许修改') AS msg;
  ELSEIF CAST(IFNULL(p_version, '0') AS SIGNED) <> v_version THEN
    SELECT CONCAT('订单', p_order, '已被其他人修改，请刷新后再改') AS msg;
  ELSEIF IFNULL(p_email, '') <> '' AND p_email NOT REGEXP '^[A-Za-z0-9_.]+@[A-Za-z0-9_]+(\\.[A-Za-z0-9_]+)+$' THEN
    SELECT CONCAT('电子邮件格式不正确：', p_email) AS msg;
  ELSEIF IFNULL(p_mobile, '') <> '' AND p_mobile NOT REGEXP '^1[0-9]{10}$' THEN
    SELECT CONCAT('手机号码格式不正确：', p_mobile) AS msg;
  ELSE
    UPDATE vv_order SET 选择 = (p_choose = '1'), 选择人 = IF(p_choose = '1', p_user, ''), 快递公司 = IFNULL(p_express, ''),
      快递单号 = IFNULL(p_expressno, ''), 客服备注 = IFNULL(p_service, ''), 内部便签 = IFNULL(p_inner, ''), 收货人 = IFNULL(p_receiver, ''),
      买家地址 = IFNULL(p_address, ''), 电话 = IFNULL(p_tel, ''), 手机 = IFNULL(p_mobile, ''),
      实收快递费 = IF(IFNULL(p_fee, '') REGEXP '^[0-9]+(\\.[0-9]+)?$', p_fee, 实收快递费), 仓库 = IFNULL(p_storage, ''),
      订单类型 = IFNULL(p_ordertype, 订单类型), 导入标记 = IFNULL(p_import, 导入标记), 电子邮件 = IFNULL(p_email, ''),
      省区域代码 = IFNULL(p_prov, ''), 市区域代码 = IFNULL(p_city, ''), 区县区域代码 = IFNULL(p_county, ''),
      快递代收金额 = IF(IFNULL(p_cod, '') REGEXP '^[0-9]+(\\.[0-9]+)?$', p_cod, 快递代收金额), 订单渠道 = IFNULL(p_channel, ''),
      其他备注 = IFNULL(p_other, ''), 是否打印发票 = (p_invoice = '1')
    WHERE 订单编号 = p_order;
    CALL vv_log(p_order, '修改', '修改订单', p_user);
    SELECT CONCAT('订单', p_order, '修改成功') AS msg;
  END IF;
END$$

-- 获取订单明细: the lines of the uploaded orders (tempinto.订单编号); wfpcolor marks a line the warehouse can't fill.
CREATE PROCEDURE vv_order_details()
BEGIN
  SELECT d.objid AS pobjid, d.订单编号, d.产品编号 AS 产品明细编号, d.条形码, d.网店品名, d.网店规格, d.产品类型, d.订货数量,
    d.成交单价, d.订货数量 * d.成交单价 AS 金额, d.客服备注, IFNULL(s.库存数量, 0) AS 可用库存, o.仓库 AS 仓库编号,
    IFNULL(s.库位编号, '') AS 库位编号, IFNULL(p.图片, '') AS 图片, CONCAT(d.订单编号, '_', d.objid) AS 产品唯一标识,
    o.objid AS 订单ID, IF(IFNULL(s.库存数量, 0) < d.订货数量, 'LightPink', '') AS wfpcolor
  FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
    LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
    LEFT JOIN vv_product p ON p.产品编号 = d.产品编号
  WHERE d.订单编号 IN (SELECT 订单编号 FROM tempinto)
  ORDER BY d.订单编号, d.objid;
END$$

-- The inner tabs of one order (套装明细, 参与的促销, 合并拆分历史, 线上原始订单, 操作记录, 日志, 支付明细, 产品库位, 汇总,
-- 发票信息) and 查看全部日志.
CREATE PROCEDURE vv_inner_tab(p_what varchar(20), p_order varchar(30), p_tab varchar(20))
BEGIN
  IF p_what = '套装明细' THEN
    SELECT sd.id, d.objid AS pobjid, d.订单编号, d.网店品名 AS 套装名称, sd.套装产品明细编号, sd.产品名称, sd.数量, d.订货数量 * sd.数量 AS 合计数量
    FROM vv_suitdetail sd JOIN vv_orderdetail d ON d.objid = sd.明细objid WHERE d.订单编号 = p_order ORDER BY sd.id;
  ELSEIF p_what = '促销' THEN
    SELECT objid, 订单编号, 促销名称, 优惠金额 FROM vv_promotion WHERE 订单编号 = p_order ORDER BY objid;
  ELSEIF p_what = '合并拆分' THEN
    SELECT objid, 订单编号, 原订单编号, 操作类型, 操作人, 操作时间 FROM vv_mergehistory
    WHERE 订单编号 = p_order OR 原订单编号 = p_order ORDER BY objid;
  ELSEIF p_what = '线上原始订单' THEN
    SELECT objid, 订单编号, 外部平台单号, 平台状态, 买家ID, 应付金额, 下单时间 FROM vv_onlineorder WHERE 订单编号 = p_order;
  ELSEIF p_what = '操作记录' THEN
    SELECT objid, 订单编号, 操作类型, 操作内容, 操作人, 操作时间 FROM vv_orderlog
    WHERE 订单编号 = p_order AND 操作类型 <> '日志' ORDER BY objid DESC;
  ELSEIF p_what = '日志' THEN
    SELECT objid, 订单编号, 操作类型, 操作内容, 操作人, 操作时间 FROM vv_orderlog WHERE 订单编号 = p_order ORDER BY objid DESC LIMIT 20;
  ELSEIF p_what = '全部日志' THEN
    SELECT objid AS pobjid, 订单编号, 操作类型, 操作内容, 操作人, 操作时间 FROM vv_orderlog WHERE 订单编号 = p_order ORDER BY objid;
  ELSEIF p_what = '支付明细' THEN
    SELECT objid, 订单编号, (SELECT c.objjc FROM vv_code c WHERE c.codeset = '支付方式' AND c.objname = p.支付方式 LIMIT 1) AS 支付方式,
      支付金额, 支付时间, 备注, 操作人 FROM vv_payment p WHERE 订单编号 = p_order ORDER BY objid;
  ELSEIF p_what = '产品库位' THEN
    SELECT d.objid AS pobjid, d.订单编号, d.产品编号, d.网店品名, s.仓库编号, s.库位编号, s.库存数量, d.订货数量
    FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号 JOIN vv_stock s ON s.产品编号 = d.产品编号
    WHERE d.订单编号 = p_order ORDER BY d.objid, s.仓库编号;
  ELSEIF p_what = '汇总' THEN
    SELECT d.产品编号, d.网店品名, COUNT(DISTINCT d.订单编号) AS 订单数, SUM(d.订货数量) AS 订货数量, SUM(d.订货数量 * d.成交单价) AS 金额
    FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
    WHERE vv_in_tab(p_tab, o.表名称, o.是否截单) AND o.处理状态 <> '已取消'
    GROUP BY d.产品编号, d.网店品名 ORDER BY d.产品编号;
  ELSEIF p_what = '发票信息' THEN
    SELECT 发票编号, 订单编号, 外部平台单号, 发票类型, 发票抬头, 发票内容, 发票备注, 开票纳税人识别号, 开票公司电话, 开票公司地址,
      开票公司银行账号, 开票公司开户行, 原始发票类型, 原始发票内容, 开票号码, 发票序号, 开票时间, 开票金额
    FROM vv_invoice WHERE 订单编号 = p_order ORDER BY 发票编号;
  END IF;
END$$

-- 订单确认发票信息验证 / 订单确认信息提示: checks before 确认 on the ticked orders of the tab.
CREATE PROCEDURE vv_confirm_check(p_user varchar(50), p_what varchar(10), p_tab varchar(20))
BEGIN
  IF p_what = '发票' THEN
    SELECT o.订单编号, o.收货人, '需开发票但发票抬头为空' AS 说明
    FROM vv_order o LEFT JOIN vv_invoice i ON i.订单编号 = o.订单编号
    WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单) AND o.是否打印发票 = 1
      AND IFNULL(i.发票抬头, '') = '';
  ELSEIF NOT EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单)) THEN
    SELECT '没有选中的订单' AS quitmsg;
  ELSEIF EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 买家留言 <> '') THEN
    SELECT CONCAT('选中的订单中有', COUNT(*), '条有买家留言，是否继续确认？') AS msg
    FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 买家留言 <> '';
  END IF;
END$$

-- 订单确认: the ticked 待审核 orders that are paid (or cash on delivery), not hung up, not cancelled and whose
-- lines the warehouse can fill become 已确认. On 截单 the uploaded order. Answers message, confirmed, refused.
CREATE PROCEDURE vv_confirm(p_user varchar(50), p_tab varchar(20), p_intercept varchar(5))
BEGIN
  DECLARE v_ok int DEFAULT 0;
  DECLARE v_all int DEFAULT 0;
  DROP TEMPORARY TABLE IF EXISTS vv_target;
  CREATE TEMPORARY TABLE vv_target (订单编号 varchar(30) PRIMARY KEY, ok tinyint NOT NULL DEFAULT 0);
  IF p_intercept = 'INTERCEPT' THEN
    INSERT IGNORE INTO vv_target (订单编号) SELECT 订单编号 FROM tempinto;
  ELSE
    INSERT INTO vv_target (订单编号) SELECT 订单编号 FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625';
  END IF;
  UPDATE vv_target t JOIN vv_order o ON o.订单编号 = t.订单编号 SET t.ok = 1
  WHERE o.表名称 = 'WFPUSER_T0625' AND o.处理状态 = '未确认' AND o.是否挂起 = 0
    AND (o.付款状态 = '已付款' OR o.是否货到付款 = 1)
    AND NOT EXISTS (SELECT 1 FROM vv_orderdetail d LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
                    WHERE d.订单编号 = o.订单编号 AND IFNULL(s.库存数量, 0) < d.订货数量);
  UPDATE vv_order o JOIN vv_target t ON t.订单编号 = o.订单编号 AND t.ok = 1
  SET o.处理状态 = '已确认', o.审单时间 = NOW(), o.Version = o.Version + 1, o.选择 = 0, o.选择人 = '';
  INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
  SELECT 订单编号, '确认', '订单确认', p_user, NOW() FROM vv_target WHERE ok = 1;
  SELECT COUNT(*), IFNULL(SUM(ok), 0) INTO v_all, v_ok FROM vv_target;
  IF v_all = 0 THEN
    SELECT '没有选中要确认的订单' AS msg;
  ELSE
    SELECT CONCAT('确认成功', v_ok, '条,', v_all - v_ok, '条订单不满足条件') AS msg;
    SELECT v_ok AS 确认条数;
    SELECT v_all - v_ok AS 不满足条数;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS vv_target;
END$$

-- 订单反确认: ticked orders of the tab that the client lets through (paid and 未确认, or cash on delivery)
-- and that are not shipped go back to 未确认 (an 已审核 order back to 待审核).
CREATE PROCEDURE vv_unconfirm(p_user varchar(50), p_tab varchar(20))
BEGIN
  DECLARE v_ok int DEFAULT 0;
  DECLARE v_all int DEFAULT 0;
  SELECT COUNT(*) INTO v_all FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单);
  INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
  SELECT 订单编号, '反确认', '订单反确认', p_user, NOW() FROM vv_order
  WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单)
    AND (付款状态 = '已付款' AND 处理状态 = '未确认' OR 是否货到付款 <> 0) AND 发货状态 = '未发货';
  UPDATE vv_order SET 处理状态 = '未确认', 财审状态 = '未财审', 表名称 = IF(表名称 = 'WFPUSER_T0404', 'WFPUSER_T0625', 表名称),
    审单时间 = NULL, 财审时间 = NULL, Version = Version + 1, 选择 = 0, 选择人 = ''
  WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单)
    AND (付款状态 = '已付款' AND 处理状态 = '未确认' OR 是否货到付款 <> 0) AND 发货状态 = '未发货';
  SET v_ok = ROW_COUNT();
  SELECT CONCAT('反确认成功', v_ok, '条,', v_all - v_ok, '条不满足条件') AS msg;
END$$

-- 订单财审验证成交价 / 财审确认 / 反财审确认.
CREATE PROCEDURE vv_finance(p_user varchar(50), p_what varchar(10))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_what = '验证' THEN
    IF EXISTS (SELECT 1 FROM vv_order o JOIN vv_orderdetail d ON d.订单编号 = o.订单编号 JOIN vv_product p ON p.产品编号 = d.产品编号
               WHERE o.选择 = 1 AND o.选择人 = p_user AND o.表名称 = 'WFPUSER_T0625' AND d.成交单价 < p.成本价) THEN
      SELECT CONCAT('订单', GROUP_CONCAT(DISTINCT o.订单编号), '的成交价低于成本价，是否继续财审？') AS msg
      FROM vv_order o JOIN vv_orderdetail d ON d.订单编号 = o.订单编号 JOIN vv_product p ON p.产品编号 = d.产品编号
      WHERE o.选择 = 1 AND o.选择人 = p_user AND o.表名称 = 'WFPUSER_T0625' AND d.成交单价 < p.成本价;
    ELSE
      SELECT '验证成交价成功' AS msg;
    END IF;
  ELSEIF p_what = '财审' THEN
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '财审', '财审通过', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625' AND 处理状态 = '已确认';
    UPDATE vv_order SET 表名称 = 'WFPUSER_T0404', 财审状态 = '已财审', 财审时间 = NOW(), Version = Version + 1, 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625' AND 处理状态 = '已确认';
    SET v_n = ROW_COUNT();
    SELECT CONCAT('财审通过', v_n, '条订单') AS msg;
  ELSE
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '反财审', '反财审', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货';
    UPDATE vv_order SET 表名称 = 'WFPUSER_T0625', 财审状态 = '未财审', 财审时间 = NULL, Version = Version + 1, 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货';
    SET v_n = ROW_COUNT();
    SELECT CONCAT('反财审成功', v_n, '条订单') AS msg;
  END IF;
END$$

-- 自动确认: the user's rule set (a first one from today 00:00 to tomorrow when there is none yet).
CREATE PROCEDURE vv_autoconfirm_get(p_user varchar(50))
BEGIN
  INSERT IGNORE INTO vv_autoconfirm (wfpuser, 开始时间, 结束时间, 结束时, 结束分, 结束秒)
  VALUES (p_user, DATE_FORMAT(CURDATE(), '%Y-%m-%d %H:%i:%s'), DATE_FORMAT(CURDATE() + INTERVAL 1 DAY, '%Y-%m-%d %H:%i:%s'), 0, 0, 0);
  SELECT * FROM vv_autoconfirm WHERE wfpuser = p_user;
END$$

-- 保存自动确认参数: the rule set of the user (columns in the order the dialog reads them). No answer = saved.
CREATE PROCEDURE vv_autoconfirm_save(p_user varchar(50), p_a varchar(10), p_b varchar(10), p_c varchar(100), p_d varchar(100),
  p_e varchar(10), p_f varchar(10), p_start varchar(30), p_end varchar(30), p_shop varchar(50), p_storage varchar(20),
  p_express varchar(20), p_cond1 varchar(20), p_pred1 varchar(10), p_key1 varchar(100), p_cond2 varchar(20), p_pred2 varchar(10),
  p_key2 varchar(100), p_or varchar(10), p_exception varchar(20))
BEGIN
  DECLARE v_start datetime;
  DECLARE v_end datetime;
  -- the dialog sends DateEdit.EditValue as text, in the client's culture
  SET v_start = vv_time(p_start);
  SET v_end = vv_time(p_end);
  IF v_start IS NULL OR v_end IS NULL THEN
    SELECT '付款时间格式不正确' AS msg;
  ELSEIF v_start > v_end THEN
    SELECT '开始时间不能晚于结束时间' AS msg;
  ELSE
    REPLACE INTO vv_autoconfirm VALUES ((p_a = 'True'), (p_b = 'True'), IFNULL(p_c, ''), IFNULL(p_d, ''), (p_e = 'True'), (p_f = 'True'),
      DATE_FORMAT(v_start, '%Y-%m-%d %H:%i:%s'), HOUR(v_start), MINUTE(v_start), SECOND(v_start),
      DATE_FORMAT(v_end, '%Y-%m-%d %H:%i:%s'), HOUR(v_end), MINUTE(v_end), SECOND(v_end),
      IFNULL(p_shop, ''), IFNULL(p_storage, ''), IFNULL(p_express, ''), IFNULL(p_cond1, ''), IFNULL(p_pred1, ''), IFNULL(p_key1, ''),
      IFNULL(p_cond2, ''), IFNULL(p_pred2, ''), IFNULL(p_key2, ''), IFNULL(p_or, ''), IFNULL(p_exception, ''), p_user);
  END IF;
END$$

-- 执行自动确认: confirms the 待审核 orders that meet the user's saved rules; answers message and count.
CREATE PROCEDURE vv_autoconfirm_run(p_user varchar(50))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF NOT EXISTS (SELECT 1 FROM vv_autoconfirm WHERE wfpuser = p_user) THEN
    SELECT '请先保存自动确认参数' AS msg;
    SELECT 0 AS 条数;
  ELSE
    DROP TEMPORARY TABLE IF EXISTS vv_target;
    CREATE TEMPORARY TABLE vv_target (订单编号 varchar(30) PRIMARY KEY);
    INSERT INTO vv_target
    SELECT o.订单编号 FROM vv_order o JOIN vv_autoconfirm a ON a.wfpuser = p_user
    WHERE o.表名称 = 'WFPUSER_T0625' AND o.处理状态 = '未确认' AND o.是否挂起 = 0 AND (o.付款状态 = '已付款' OR o.是否货到付款 = 1)
      AND IFNULL(o.付款日期, o.订货日期) BETWEEN
          CAST(a.开始时间 AS DATETIME) AND CAST(a.结束时间 AS DATETIME)
      AND (a.店铺 = '' OR o.店铺名称 = a.店铺) AND (a.仓库 = '' OR o.仓库 = a.仓库) AND (a.快递 = '' OR o.快递公司 = a.快递)
      AND (a.订单异常状态 = '' OR o.异常状态 = a.订单异常状态)
      AND (a.客服备注包含 = '' OR o.客服备注 LIKE CONCAT('%', a.客服备注包含, '%'))
      AND (a.买家留言包含 = '' OR o.买家留言 LIKE CONCAT('%', a.买家留言包含, '%'))
      AND (a.客服备注为空 = 0 OR o.客服备注 = '') AND (a.买家留言为空 = 0 OR o.买家留言 = '')
      AND (a.快递不到不允许确认 = 0 OR o.快递公司 <> '')
      AND IF(a.异或状态 = '或者' AND a.关键字1 <> '' AND a.关键字2 <> '',
          vv_cond(a.谓词1, a.关键字1, CASE a.条件1 WHEN '收货人' THEN o.收货人 WHEN '买家ID' THEN o.买家ID WHEN '手机' THEN o.手机
            WHEN '买家地址' THEN o.买家地址 ELSE o.订单编号 END)
          OR vv_cond(a.谓词2, a.关键字2, CASE a.条件2 WHEN '收货人' THEN o.收货人 WHEN '买家ID' THEN o.买家ID WHEN '手机' THEN o.手机
            WHEN '买家地址' THEN o.买家地址 ELSE o.订单编号 END),
          vv_cond(a.谓词1, a.关键字1, CASE a.条件1 WHEN '收货人' THEN o.收货人 WHEN '买家ID' THEN o.买家ID WHEN '手机' THEN o.手机
            WHEN '买家地址' THEN o.买家地址 ELSE o.订单编号 END)
          AND vv_cond(a.谓词2, a.关键字2, CASE a.条件2 WHEN '收货人' THEN o.收货人 WHEN '买家ID' THEN o.买家ID WHEN '手机' THEN o.手机
            WHEN '买家地址' THEN o.买家地址 ELSE o.订单编号 END))
      AND NOT EXISTS (SELECT 1 FROM vv_orderdetail d LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
                      WHERE d.订单编号 = o.订单编号 AND IFNULL(s.库存数量, 0) < d.订货数量);
    UPDATE vv_order o JOIN vv_target t ON t.订单编号 = o.订单编号
    SET o.处理状态 = '已确认', o.审单时间 = NOW(), o.Version = o.Version + 1;
    SET v_n = ROW_COUNT();
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间) SELECT 订单编号, '确认', '自动确认', p_user, NOW() FROM vv_target;
    SELECT CONCAT('自动确认完成，确认', v_n, '条订单') AS msg;
    SELECT v_n AS 条数;
    DROP TEMPORARY TABLE IF EXISTS vv_target;
  END IF;
END$$

-- 合并: the ticked 待审核 orders to merge; they must be at least two, unconfirmed, of one receiver and address.
CREATE PROCEDURE vv_merge_list(p_user varchar(50))
BEGIN
  DECLARE v_n int;
  DECLARE v_groups int;
  SELECT COUNT(*), COUNT(DISTINCT CONCAT(收货人, '|', 买家地址)) INTO v_n, v_groups FROM vv_order
  WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625';
  IF v_n < 2 THEN
    SELECT '请选择两条以上待审核订单' AS msg;
  ELSEIF v_groups > 1 THEN
    SELECT '收货人或收货地址不同的订单不能合并' AS msg;
  ELSEIF EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625' AND 处理状态 <> '未确认') THEN
    SELECT '只能合并未确认的订单' AS msg;
  ELSE
    SELECT objid, 订单编号, 订单编号 AS 订单号, 店铺名称, 收货人, 买家地址, 应收金额, 实收金额, 订货日期,
      (SELECT COUNT(*) FROM vv_orderdetail d WHERE d.订单编号 = o.订单编号) AS 明细条数
    FROM vv_order o WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625' ORDER BY 订货日期;
  END IF;
END$$

-- Moves the lines and amounts of p_from into p_into and deletes p_from (合并 and 自动合并).
CREATE PROCEDURE vv_merge_into(p_into varchar(30), p_from varchar(30), p_user varchar(50), p_kind varchar(10))
BEGIN
  UPDATE vv_orderdetail SET 订单编号 = p_into WHERE 订单编号 = p_from;
  UPDATE vv_order t JOIN vv_order f ON f.订单编号 = p_from
  SET t.应收金额 = t.应收金额 + f.应收金额, t.实收金额 = t.实收金额 + f.实收金额, t.Version = t.Version + 1,
      t.买家留言 = TRIM(BOTH ' ' FROM CONCAT(t.买家留言, ' ', f.买家留言))
  WHERE t.订单编号 = p_into;
  UPDATE vv_payment SET 订单编号 = p_into WHERE 订单编号 = p_from;
  DELETE FROM vv_order WHERE 订单编号 = p_from;
  INSERT INTO vv_mergehistory (订单编号, 原订单编号, 操作类型, 操作人, 操作时间) VALUES (p_into, p_from, '合并', p_user, NOW());
  CALL vv_log(p_into, p_kind, CONCAT('合并订单', p_from), p_user);
END$$

-- 执行合并: merges the other ticked orders into the chosen one (objid).
CREATE PROCEDURE vv_merge(p_user varchar(50), p_objid varchar(20))
BEGIN
  DECLARE v_main varchar(30);
  DECLARE v_from varchar(30);
  DECLARE v_n int DEFAULT 0;
  DECLARE v_done int DEFAULT 0;
  DECLARE cur CURSOR FOR SELECT 订单编号 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0625' AND objid <> p_objid;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  SELECT 订单编号 INTO v_main FROM vv_order WHERE objid = p_objid AND 选择 = 1 AND 选择人 = p_user;
  IF v_main IS NULL THEN
    SELECT '主订单不在选中的订单中' AS msg;
  ELSE
    OPEN cur;
    l: LOOP
      FETCH cur INTO v_from;
      IF v_done = 1 THEN LEAVE l; END IF;
      CALL vv_merge_into(v_main, v_from, p_user, '合并');
      SET v_n = v_n + 1;
    END LOOP;
    CLOSE cur;
    UPDATE vv_order SET 选择 = 0, 选择人 = '' WHERE 订单编号 = v_main;
    SELECT CONCAT('手工合并成功，', v_n, '条订单合并到', v_main) AS msg;
  END IF;
END$$

-- 自动合并: unconfirmed 待审核 orders of one buyer, receiver, address, shop and warehouse are merged into the oldest.
CREATE PROCEDURE vv_automerge(p_user varchar(50))
BEGIN
  DECLARE v_main varchar(30);
  DECLARE v_from varchar(30);
  DECLARE v_n int DEFAULT 0;
  DECLARE v_done int DEFAULT 0;
  DECLARE cur CURSOR FOR
    SELECT f.订单编号, (SELECT m.订单编号 FROM vv_order m WHERE m.表名称 = 'WFPUSER_T0625' AND m.处理状态 = '未确认' AND m.是否挂起 = 0
                        AND m.买家ID = f.买家ID AND m.收货人 = f.收货人 AND m.买家地址 = f.买家地址 AND m.店铺名称 = f.店铺名称
                        AND m.仓库 = f.仓库 ORDER BY m.订货日期, m.objid LIMIT 1)
    FROM vv_order f WHERE f.表名称 = 'WFPUSER_T0625' AND f.处理状态 = '未确认' AND f.是否挂起 = 0;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  DROP TEMPORARY TABLE IF EXISTS vv_pairs;
  CREATE TEMPORARY TABLE vv_pairs (订单编号 varchar(30) PRIMARY KEY, 主订单 varchar(30));
  OPEN cur;
  l: LOOP
    FETCH cur INTO v_from, v_main;
    IF v_done = 1 THEN LEAVE l; END IF;
    IF v_from <> v_main THEN INSERT INTO vv_pairs VALUES (v_from, v_main); END IF;
  END LOOP;
  CLOSE cur;
  SET v_done = 0;
  BEGIN
    DECLARE cur2 CURSOR FOR SELECT 订单编号, 主订单 FROM vv_pairs;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
    OPEN cur2;
    l2: LOOP
      FETCH cur2 INTO v_from, v_main;
      IF v_done = 1 THEN LEAVE l2; END IF;
      CALL vv_merge_into(v_main, v_from, p_user, '自动合并');
      SET v_n = v_n + 1;
    END LOOP;
    CLOSE cur2;
  END;
  SELECT CONCAT('自动合并完成，合并', v_n, '条订单') AS msg;
  DROP TEMPORARY TABLE IF EXISTS vv_pairs;
END$$

-- 拆分: the lines of the order with the user's split choices (选择, 拆分数量); they start afresh for another order.
CREATE PROCEDURE vv_split_list(p_user varchar(50), p_order varchar(30), p_table varchar(20))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM vv_order WHERE 订单编号 = p_order AND 表名称 = p_table AND 处理状态 = '未确认') THEN
    SELECT '只能拆分未确认的待审核订单' AS msg;
  ELSEIF (SELECT SUM(订货数量) FROM vv_orderdetail WHERE 订单编号 = p_order) < 2 THEN
    SELECT '订单只有一件物品，不能拆分' AS msg;
  ELSE
    IF NOT EXISTS (SELECT 1 FROM vv_split s JOIN vv_orderdetail d ON d.objid = s.明细objid WHERE s.wfpuser = p_user AND d.订单编号 = p_order) THEN
      DELETE FROM vv_split WHERE wfpuser = p_user;
      INSERT INTO vv_split (wfpuser, 明细objid, 选择, 拆分数量) SELECT p_user, objid, 0, 订货数量 FROM vv_orderdetail WHERE 订单编号 = p_order;
    END IF;
    SELECT s.选择, d.objid, d.条形码, d.网店品名, d.网店规格, d.订货数量, s.拆分数量, d.成交单价,
      CONCAT('从', d.订货数量, '件中拆出', s.拆分数量, '件') AS 说明
    FROM vv_orderdetail d JOIN vv_split s ON s.明细objid = d.objid AND s.wfpuser = p_user
    WHERE d.订单编号 = p_order ORDER BY d.objid;
  END IF;
END$$

CREATE PROCEDURE vv_split_choose(p_user varchar(50), p_objid varchar(20))
BEGIN
  UPDATE vv_split SET 选择 = 1 - 选择 WHERE wfpuser = p_user AND 明细objid = p_objid;
  SELECT IF(ROW_COUNT() = 1, '0', '1') AS result;
END$$

CREATE PROCEDURE vv_split_qty(p_user varchar(50), p_objid varchar(20), p_qty varchar(20))
BEGIN
  DECLARE v_have int;
  SELECT d.订货数量 INTO v_have FROM vv_orderdetail d JOIN vv_split s ON s.明细objid = d.objid AND s.wfpuser = p_user WHERE d.objid = p_objid;
  IF v_have IS NULL THEN
    SELECT '没有这条拆分项' AS msg;
  ELSEIF IFNULL(p_qty, '') NOT REGEXP '^[1-9][0-9]*$' OR CAST(p_qty AS UNSIGNED) > v_have THEN
    SELECT CONCAT('拆分数量须在1到', v_have, '之间') AS msg;
  ELSE
    UPDATE vv_split SET 拆分数量 = p_qty WHERE wfpuser = p_user AND 明细objid = p_objid;
    SELECT CONCAT('拆分数量已改为', p_qty) AS msg;
  END IF;
END$$

-- 手动拆分 (the chosen lines and quantities) / 自动拆分 (the lines the warehouse can't fill): into a new order.
CREATE PROCEDURE vv_split(p_user varchar(50), p_order varchar(30), p_auto tinyint)
BEGIN
  DECLARE v_new varchar(30);
  DECLARE v_left int;
  DROP TEMPORARY TABLE IF EXISTS vv_move;
  CREATE TEMPORARY TABLE vv_move (明细objid int PRIMARY KEY, 数量 int);
  IF p_auto = 1 THEN
    INSERT INTO vv_move SELECT d.objid, d.订货数量 FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
      LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
    WHERE d.订单编号 = p_order AND IFNULL(s.库存数量, 0) < d.订货数量;
  ELSE
    INSERT INTO vv_move SELECT s.明细objid, s.拆分数量 FROM vv_split s JOIN vv_orderdetail d ON d.objid = s.明细objid
    WHERE s.wfpuser = p_user AND s.选择 = 1 AND d.订单编号 = p_order;
  END IF;
  SELECT SUM(d.订货数量 - IFNULL(m.数量, 0)) INTO v_left FROM vv_orderdetail d LEFT JOIN vv_move m ON m.明细objid = d.objid
  WHERE d.订单编号 = p_order;
  IF NOT EXISTS (SELECT 1 FROM vv_move) THEN
    SELECT IF(p_auto = 1, '订单所有物品都有库存，无需自动拆分', '请选择要拆分的物品') AS msg;
  ELSEIF IFNULL(v_left, 0) < 1 THEN
    SELECT '不能把订单的全部物品拆走' AS msg;
  ELSE
    SET v_new = vv_next_order();
    INSERT INTO vv_order (订单编号, 表名称, 店铺名称, 订单渠道, 终端类型, 订单类型, 处理状态, 付款状态, 财审状态, 异常状态, 是否货到付款,
      买家ID, 收货人, 买家地址, 省, 市, 电话, 手机, 电子邮件, 省区域代码, 市区域代码, 区县区域代码, 仓库, 快递公司, 支付方式, 导入标记,
      分销商帐号, 订货日期, 付款日期)
    SELECT v_new, 表名称, 店铺名称, 订单渠道, 终端类型, 订单类型, '未确认', 付款状态, '未财审', 异常状态, 是否货到付款,
      买家ID, 收货人, 买家地址, 省, 市, 电话, 手机, 电子邮件, 省区域代码, 市区域代码, 区县区域代码, 仓库, 快递公司, 支付方式, 导入标记,
      分销商帐号, 订货日期, 付款日期 FROM vv_order WHERE 订单编号 = p_order;
    INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 网店规格, 产品类型, 订货数量, 成交单价, 客服备注)
    SELECT v_new, d.产品编号, d.条形码, d.网店品名, d.网店规格, d.产品类型, m.数量, d.成交单价, d.客服备注
    FROM vv_orderdetail d JOIN vv_move m ON m.明细objid = d.objid;
    UPDATE vv_orderdetail d JOIN vv_move m ON m.明细objid = d.objid SET d.订货数量 = d.订货数量 - m.数量;
    DELETE FROM vv_orderdetail WHERE 订单编号 = p_order AND 订货数量 = 0;
    UPDATE vv_order o SET o.应收金额 = (SELECT IFNULL(SUM(订货数量 * 成交单价), 0) FROM vv_orderdetail WHERE 订单编号 = o.订单编号),
      o.Version = o.Version + 1
    WHERE o.订单编号 IN (p_order, v_new);
    INSERT INTO vv_mergehistory (订单编号, 原订单编号, 操作类型, 操作人, 操作时间) VALUES (v_new, p_order, '拆分', p_user, NOW());
    CALL vv_log(p_order, '拆分', CONCAT('拆分出订单', v_new), p_user);
    CALL vv_log(v_new, '拆分', CONCAT('由订单', p_order, '拆分'), p_user);
    DELETE FROM vv_split WHERE wfpuser = p_user;
    IF p_auto = 1 THEN
      SELECT CONCAT('自动拆分成功；', v_new) AS msg;
    ELSE
      SELECT CONCAT('手动拆分成功:', v_new) AS msg;
    END IF;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS vv_move;
END$$

-- 订单取消 / 订单反取消: the ticked orders of the tab (on 截单 the ticked order of the given table).
CREATE PROCEDURE vv_cancel(p_user varchar(50), p_tab varchar(20), p_table varchar(20), p_undo tinyint)
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_undo = 0 THEN
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '取消', '订单取消', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND (IFNULL(p_table, '') = '' OR 表名称 = p_table)
      AND 处理状态 <> '已取消' AND 发货状态 = '未发货';
    UPDATE vv_order SET 处理状态 = '已取消', 取消时间 = NOW(), Version = Version + 1, 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND (IFNULL(p_table, '') = '' OR 表名称 = p_table)
      AND 处理状态 <> '已取消' AND 发货状态 = '未发货';
    SET v_n = ROW_COUNT();
    SELECT IF(v_n = 0, '没有可取消的订单(已发货或已取消的订单不能取消)', CONCAT('订单取消成功', v_n, '条')) AS msg;
  ELSE
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '反取消', '订单反取消', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND (IFNULL(p_table, '') = '' OR 表名称 = p_table)
      AND 处理状态 = '已取消';
    UPDATE vv_order SET 处理状态 = '未确认', 取消时间 = NULL, Version = Version + 1, 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND (IFNULL(p_table, '') = '' OR 表名称 = p_table)
      AND 处理状态 = '已取消';
    SET v_n = ROW_COUNT();
    SELECT IF(v_n = 0, '没有已取消的订单', CONCAT('订单反取消成功', v_n, '条')) AS msg;
  END IF;
END$$

-- 批量删除: only cancelled orders are deleted, with their lines.
CREATE PROCEDURE vv_delete(p_user varchar(50), p_tab varchar(20))
BEGIN
  DECLARE v_all int;
  DECLARE v_n int;
  SELECT COUNT(*), IFNULL(SUM(处理状态 = '已取消'), 0) INTO v_all, v_n FROM vv_order
  WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单);
  IF v_all > v_n THEN
    SELECT CONCAT('只能删除已取消的订单，选中的订单中有', v_all - v_n, '条未取消') AS msg;
  ELSE
    DELETE d FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
    WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单) AND o.处理状态 = '已取消';
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '删除', '批量删除', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 处理状态 = '已取消';
    DELETE FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 处理状态 = '已取消';
    SELECT CONCAT('批量删除成功', v_n, '条') AS msg;
  END IF;
END$$

-- 挂起 (the hold types), 确认挂起, 订单解挂 on the ticked orders of the tab.
CREATE PROCEDURE vv_hangup(p_user varchar(50), p_what varchar(10), p_tab varchar(20), p_kind varchar(20), p_memo varchar(500))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_what = '类型' THEN
    IF EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 发货状态 = '已发货') THEN
      SELECT '已发货的订单不能挂起' AS msg;
    ELSE
      SELECT objid AS Objid, objname AS Objname, objjc AS Objjc FROM vv_code WHERE codeset = '挂起类型' ORDER BY sort;
    END IF;
  ELSEIF p_what = '挂起' THEN
    IF IFNULL(p_kind, '') = '' THEN
      SELECT '请选择挂起类型' AS msg;
    ELSE
      INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
      SELECT 订单编号, '挂起', CONCAT(p_kind, ' ', IFNULL(p_memo, '')), p_user, NOW() FROM vv_order
      WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 发货状态 = '未发货';
      UPDATE vv_order SET 是否挂起 = 1, 挂起类型 = p_kind, 挂起说明 = IFNULL(p_memo, ''), Version = Version + 1
      WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 发货状态 = '未发货';
      SET v_n = ROW_COUNT();
      SELECT IF(v_n > 0, '订单挂起成功', '没有可挂起的订单') AS msg;
    END IF;
  ELSE
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '解挂', '订单解挂', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 是否挂起 = 1;
    UPDATE vv_order SET 是否挂起 = 0, 挂起类型 = '', 挂起说明 = '', Version = Version + 1
    WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单) AND 是否挂起 = 1;
    SET v_n = ROW_COUNT();
    SELECT IF(v_n > 0, '订单解挂成功', '选中的订单没有挂起') AS msg;
  END IF;
END$$

-- 到款: the order's amounts for the dialog (订单编号, 应收, 商品金额, 实收, 支付方式, 备注, 网店, 收货人, 分销商, 买家ID, 预付,
-- 日期, 时, 分, 秒) or a refusal; 批量到款: the check before the dialog.
CREATE PROCEDURE vv_payment_load(p_user varchar(50), p_order varchar(30))
BEGIN
  IF p_order IS NULL THEN
    IF NOT EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0621') THEN
      SELECT '请选择未付款的订单' AS msg;
    ELSE
      SELECT COUNT(*) AS 订单数, SUM(应收金额) AS 应收金额 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0621';
    END IF;
  ELSEIF NOT EXISTS (SELECT 1 FROM vv_order WHERE 订单编号 = p_order AND 付款状态 = '未付款') THEN
    SELECT CONCAT('订单', p_order, '不是未付款订单') AS msg;
  ELSE
    SELECT o.订单编号, o.应收金额, (SELECT IFNULL(SUM(订货数量 * 成交单价), 0) FROM vv_orderdetail d WHERE d.订单编号 = o.订单编号) AS 商品金额,
      o.应收金额 AS 实收金额, IF(o.支付方式 = '', 'zfb', o.支付方式) AS 支付方式, o.客服备注 AS 备注, o.店铺名称, o.收货人, o.分销商帐号, o.买家ID,
      0 AS 预付金额, DATE_FORMAT(NOW(), '%Y-%m-%d') AS 日期, HOUR(NOW()) AS 时, MINUTE(NOW()) AS 分, SECOND(NOW()) AS 秒
    FROM vv_order o WHERE o.订单编号 = p_order;
  END IF;
END$$

-- 确认到款 (one order), 确认批量到款 (the ticked 未付款 orders), 确认货到付款到款 (the ticked orders become cash on
-- delivery): paid orders go from 未付款 to 待审核.
CREATE PROCEDURE vv_payment_confirm(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_paytype varchar(20),
  p_memo varchar(500), p_amount varchar(20), p_date varchar(30), p_h varchar(5), p_m varchar(5), p_s varchar(5))
BEGIN
  DECLARE v_n int DEFAULT 0;
  DECLARE v_time datetime;
  IF p_what = '单条' THEN
    SET v_time = IFNULL(vv_time(CONCAT(p_date, ' ', p_h, ':', p_m, ':', p_s)), NOW());
    IF NOT EXISTS (SELECT 1 FROM vv_order WHERE 订单编号 = p_order AND 付款状态 = '未付款') THEN
      SELECT CONCAT('订单', p_order, '已到款，不能重复到款') AS msg;
    ELSE
      UPDATE vv_order SET 付款状态 = '已付款', 实收金额 = p_amount, 支付方式 = p_paytype, 付款日期 = v_time,
        表名称 = IF(表名称 = 'WFPUSER_T0621', 'WFPUSER_T0625', 表名称), Version = Version + 1, 选择 = 0, 选择人 = ''
      WHERE 订单编号 = p_order;
      INSERT INTO vv_payment (订单编号, 支付方式, 支付金额, 支付时间, 备注, 操作人) VALUES (p_order, p_paytype, p_amount, v_time, IFNULL(p_memo, ''), p_user);
      CALL vv_log(p_order, '到款', CONCAT('到款', p_amount), p_user);
      SELECT CONCAT('订单', p_order, '到款操作成功') AS msg;
    END IF;
  ELSE
    DROP TEMPORARY TABLE IF EXISTS vv_target;
    CREATE TEMPORARY TABLE vv_target (订单编号 varchar(30) PRIMARY KEY, 金额 decimal(12,2));
    INSERT INTO vv_target SELECT 订单编号, 应收金额 FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0621' AND 付款状态 = '未付款';
    IF p_what = '批量' THEN
      UPDATE vv_order o JOIN vv_target t ON t.订单编号 = o.订单编号
      SET o.付款状态 = '已付款', o.实收金额 = o.应收金额, o.支付方式 = p_paytype, o.付款日期 = NOW(), o.表名称 = 'WFPUSER_T0625',
          o.Version = o.Version + 1, o.选择 = 0, o.选择人 = '';
      INSERT INTO vv_payment (订单编号, 支付方式, 支付金额, 支付时间, 备注, 操作人) SELECT 订单编号, p_paytype, 金额, NOW(), IFNULL(p_memo, ''), p_user FROM vv_target;
    ELSE
      UPDATE vv_order o JOIN vv_target t ON t.订单编号 = o.订单编号
      SET o.付款状态 = '货到付款', o.是否货到付款 = 1, o.支付方式 = p_paytype, o.快递代收金额 = o.应收金额, o.表名称 = 'WFPUSER_T0625',
          o.Version = o.Version + 1, o.选择 = 0, o.选择人 = '';
    END IF;
    SELECT COUNT(*) INTO v_n FROM vv_target;
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '到款', IF(p_what = '批量', '批量到款', '货到付款'), p_user, NOW() FROM vv_target;
    SELECT IF(v_n = 0, '没有选中的未付款订单', CONCAT('到款操作成功', v_n, '条')) AS msg;
    DROP TEMPORARY TABLE IF EXISTS vv_target;
  END IF;
END$$

-- 发货: the ticked 已审核 orders not yet shipped (提示 √ when it can ship: courier and waybill number set, not hung up).
CREATE PROCEDURE vv_send_list(p_user varchar(50))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货') THEN
    SELECT '请选择未发货的已审核订单' AS msg;
  ELSE
    SELECT COUNT(*) AS 订单数, IFNULL(SUM(快递公司 <> '' AND 快递单号 <> '' AND 是否挂起 = 0), 0) AS 可发货
    FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货';
    SELECT CAST(0 AS UNSIGNED) = 1 AS 选择, IF(o.快递公司 <> '' AND o.快递单号 <> '' AND o.是否挂起 = 0, '√', '缺快递信息或已挂起') AS 提示,
      o.订单编号, o.收货人, o.买家地址, o.快递公司 AS 物流公司, o.快递单号, o.订单附言, o.是否打印发票 AS 是否开发票, NOW() AS 发货日期,
      o.应收金额, o.objid AS Objid, l.wfpcolor
    FROM vv_order o JOIN vv_order_list l ON l.objid = o.objid
    WHERE o.选择 = 1 AND o.选择人 = p_user AND o.表名称 = 'WFPUSER_T0404' AND o.发货状态 = '未发货' ORDER BY o.订单编号;
  END IF;
END$$

-- 保存修改的发货信息, 确认发货, 去除不可发货, 取消发货, 批量验货.
CREATE PROCEDURE vv_send(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_express varchar(20), p_no varchar(50),
  p_note varchar(500), p_invoice varchar(5), p_tab varchar(20), p_table varchar(20))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_what = '保存' THEN
    UPDATE vv_order SET 快递公司 = IFNULL(p_express, ''), 快递单号 = IFNULL(p_no, ''), 订单附言 = IFNULL(p_note, ''),
      是否打印发票 = (p_invoice = '1'), Version = Version + 1
    WHERE 订单编号 = p_order AND 发货状态 = '未发货';
    SET v_n = ROW_COUNT();
    IF v_n > 0 THEN CALL vv_log(p_order, '修改', CONCAT('发货信息 ', IFNULL(p_express, ''), ' ', IFNULL(p_no, '')), p_user); END IF;
    SELECT IF(v_n > 0, CONCAT('订单', p_order, '发货信息保存成功'), '订单不存在或已发货') AS msg;
  ELSEIF p_what = '发货' THEN
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '发货', CONCAT('手动发货 ', 快递公司, ' ', 快递单号), p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货' AND 快递公司 <> '' AND 快递单号 <> '' AND 是否挂起 = 0;
    UPDATE vv_order SET 发货状态 = '已发货', 发货日期 = NOW(), Version = Version + 1, 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND 发货状态 = '未发货' AND 快递公司 <> '' AND 快递单号 <> '' AND 是否挂起 = 0;
    SET v_n = ROW_COUNT();
    SELECT IF(v_n > 0, CONCAT('发货成功', v_n, '条'), '没有可发货的订单') AS msg;
  ELSEIF p_what = '去除' THEN
    UPDATE vv_order SET 选择 = 0, 选择人 = ''
    WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = 'WFPUSER_T0404' AND NOT (快递公司 <> '' AND 快递单号 <> '' AND 是否挂起 = 0);
    SELECT CONCAT('已去除', ROW_COUNT(), '条不可发货的订单') AS msg;
  ELSEIF p_what = '取消发货' THEN
    UPDATE vv_order SET 发货状态 = '未发货', 发货日期 = NULL, 验货状态 = 0, Version = Version + 1
    WHERE 订单编号 = p_order AND 发货状态 = '已发货' AND (IFNULL(p_table, '') = '' OR 表名称 = p_table);
    SET v_n = ROW_COUNT();
    IF v_n > 0 THEN CALL vv_log(p_order, '取消发货', '订单发货取消', p_user); END IF;
    SELECT IF(v_n > 0, '订单发货取消成功', CONCAT('订单', IFNULL(p_order, ''), '没有发货，不能取消发货')) AS msg;
  ELSE
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '验货', '批量验货', p_user, NOW() FROM vv_order
    WHERE 选择 = 1 AND 选择人 = p_user AND 发货状态 = '已发货' AND 验货状态 = 0;
    UPDATE vv_order SET 验货状态 = 1, 验货日期 = NOW(), Version = Version + 1
    WHERE 选择 = 1 AND 选择人 = p_user AND 发货状态 = '已发货' AND 验货状态 = 0;
    SET v_n = ROW_COUNT();
    SELECT IF(v_n > 0, CONCAT('成功验货', v_n, '条'), '没有可验货的订单(只能验已发货的订单)') AS msg;
  END IF;
END$$

-- 批量改 (the check before the dialog, then 确认批量改) and 确认批量改快递 (tempinto: 订单编号, 快递公司).
CREATE PROCEDURE vv_batch_edit(p_user varchar(50), p_what varchar(10), p_table varchar(20), p_shop varchar(50),
  p_ordertype varchar(20), p_storage varchar(20), p_express varchar(20), p_field varchar(20), p_old varchar(200), p_new varchar(200))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_what = '检查' THEN
    IF EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = p_table AND 发货状态 = '已发货') THEN
      SELECT '已发货的订单不能批量改' AS msg;
    ELSE
      SELECT '' AS msg;
    END IF;
  ELSEIF p_what = '快递' THEN
    IF IFNULL(p_express, '') = '' THEN
      SELECT '请选择快递公司' AS msg;
    ELSE
      UPDATE vv_order o JOIN tempinto t ON t.订单编号 = o.订单编号 SET o.快递公司 = t.快递公司, o.Version = o.Version + 1
      WHERE o.发货状态 = '未发货';
      SET v_n = ROW_COUNT();
      INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
      SELECT t.订单编号, '修改', CONCAT('批量改快递 ', t.快递公司), p_user, NOW() FROM tempinto t;
      SELECT CONCAT('批量改执行完成，共影响', v_n, '条订单') AS msg;
    END IF;
  ELSE
    IF IFNULL(p_shop, '') = '' AND IFNULL(p_ordertype, '') = '' AND IFNULL(p_storage, '') = '' AND IFNULL(p_express, '') = ''
       AND (IFNULL(p_field, '') = '' OR IFNULL(p_old, '') = '') THEN
      SELECT '批量改执行完成，共影响0条订单(没有要修改的内容)' AS msg;
    ELSE
      UPDATE vv_order SET
        店铺名称 = IF(IFNULL(p_shop, '') = '', 店铺名称, p_shop), 订单类型 = IF(IFNULL(p_ordertype, '') = '', 订单类型, p_ordertype),
        仓库 = IF(IFNULL(p_storage, '') = '', 仓库, p_storage), 快递公司 = IF(IFNULL(p_express, '') = '', 快递公司, p_express),
        客服备注 = IF(p_field = '客服备注' AND IFNULL(p_old, '') <> '', REPLACE(客服备注, p_old, IFNULL(p_new, '')), 客服备注),
        买家地址 = IF(p_field = '买家地址' AND IFNULL(p_old, '') <> '', REPLACE(买家地址, p_old, IFNULL(p_new, '')), 买家地址),
        内部便签 = IF(p_field = '内部便签' AND IFNULL(p_old, '') <> '', REPLACE(内部便签, p_old, IFNULL(p_new, '')), 内部便签),
        其他备注 = IF(p_field = '其他备注' AND IFNULL(p_old, '') <> '', REPLACE(其他备注, p_old, IFNULL(p_new, '')), 其他备注),
        Version = Version + 1
      WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = p_table AND 发货状态 = '未发货';
      SET v_n = ROW_COUNT();
      IF p_field IN ('网店品名', '网店规格') AND IFNULL(p_old, '') <> '' THEN
        UPDATE vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
        SET d.网店品名 = IF(p_field = '网店品名', REPLACE(d.网店品名, p_old, IFNULL(p_new, '')), d.网店品名),
            d.网店规格 = IF(p_field = '网店规格', REPLACE(d.网店规格, p_old, IFNULL(p_new, '')), d.网店规格)
        WHERE o.选择 = 1 AND o.选择人 = p_user AND o.表名称 = p_table AND o.发货状态 = '未发货';
      END IF;
      INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
      SELECT 订单编号, '修改', '批量改', p_user, NOW() FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = p_table AND 发货状态 = '未发货';
      -- the client drops its selection after a batch edit and reloads the list
      UPDATE vv_order SET 选择 = 0, 选择人 = '' WHERE 选择 = 1 AND 选择人 = p_user AND 表名称 = p_table;
      SELECT CONCAT('批量改执行完成，共影响', v_n, '条订单') AS msg;
    END IF;
  END IF;
END$$

-- 内部便签 (the check before the dialog: no answer = it may open) and 修改内部便签 / 修改客服备注 / 修改其他备注. The answer is 修改成功0,
-- or 修改成功1 when the order changed since it was read (the new note then goes in front of the stored one); the
-- second table is the new Version.
CREATE PROCEDURE vv_mark(p_user varchar(50), p_field varchar(10), p_order varchar(30), p_text varchar(500), p_version varchar(20))
BEGIN
  DECLARE v_version int;
  DECLARE v_stale tinyint DEFAULT 0;
  SELECT Version INTO v_version FROM vv_order WHERE 订单编号 = p_order;
  IF v_version IS NULL THEN
    SELECT CONCAT('订单', IFNULL(p_order, ''), '不存在') AS msg;
  ELSEIF p_field = '读取' THEN
    IF EXISTS (SELECT 1 FROM vv_order WHERE 订单编号 = p_order AND 是否锁定 = 1) THEN
      SELECT CONCAT('订单', p_order, '已锁定，不能修改内部便签') AS msg;
    END IF;
  ELSEIF CHAR_LENGTH(IFNULL(p_text, '')) > IF(p_field = '内部便签', 400, 300) THEN
    SELECT CONCAT(p_field, '超过最大长度') AS msg;
  ELSE
    SET v_stale = p_version IS NOT NULL AND p_version <> '' AND CAST(p_version AS SIGNED) <> v_version;
    UPDATE vv_order SET
      内部便签 = IF(p_field = '内部便签', IF(v_stale, CONCAT(IFNULL(p_text, ''), 内部便签), IFNULL(p_text, '')), 内部便签),
      客服备注 = IF(p_field = '客服备注', IF(v_stale, CONCAT(IFNULL(p_text, ''), 客服备注), IFNULL(p_text, '')), 客服备注),
      其他备注 = IF(p_field = '其他备注', IF(v_stale, CONCAT(IFNULL(p_text, ''), 其他备注), IFNULL(p_text, '')), 其他备注),
      Version = Version + 1
    WHERE 订单编号 = p_order;
    CALL vv_log(p_order, p_field, IFNULL(p_text, ''), p_user);
    SELECT CONCAT(p_field, '修改成功', IF(v_stale, '1', '0')) AS msg;
    SELECT Version FROM vv_order WHERE 订单编号 = p_order;
  END IF;
END$$

-- 订单复制 (the order's lines into the user's copy cart), 复制时物品列表, 复制时订单明细, 复制时添加物品 (chk_多选 = product
-- numbers), 复制时清空订单明细, 复制时删除一条订单明细, 复制时保存订单明细的修改, 执行复制 (a new order from the cart).
CREATE PROCEDURE vv_copy(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_table varchar(20), p_key varchar(100),
  p_storage varchar(20), p_suit varchar(5), p_ids varchar(1000), p_objid varchar(20), p_qty varchar(20))
BEGIN
  DECLARE v_new varchar(30);
  DECLARE v_n int DEFAULT 0;
  IF p_what = '载入' THEN
    DELETE FROM vv_copycart WHERE wfpuser = p_user;
    REPLACE INTO vv_copysource SELECT p_user, 订单编号, 表名称, 仓库 FROM vv_order WHERE 订单编号 = p_order;
    INSERT INTO vv_copycart (wfpuser, 产品编号, 条形码, 网店品名, 订货数量, 成交单价, 成本价, 经销商)
    SELECT p_user, d.产品编号, d.条形码, d.网店品名, d.订货数量, d.成交单价, IFNULL(p.成本价, 0), o.分销商帐号
    FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号 LEFT JOIN vv_product p ON p.产品编号 = d.产品编号
    WHERE d.订单编号 = p_order ORDER BY d.objid;
  ELSEIF p_what = '物品' THEN
    SELECT p.产品编号, CAST(0 AS UNSIGNED) = 1 AS 选择, 0 AS 选择_value, p.条形码, p.产品名称, p.规格, p.单价, p.成本价, p.是否套装,
      IFNULL(s.库存数量, 0) AS 库存数量, IFNULL(s.仓库编号, p_storage) AS 仓库编号, p_user AS wfpuser
    FROM vv_product p LEFT JOIN vv_stock s ON s.产品编号 = p.产品编号 AND s.仓库编号 = p_storage
    WHERE (IFNULL(p_key, '') = '' OR p.产品名称 LIKE CONCAT('%', p_key, '%') OR p.条形码 LIKE CONCAT('%', p_key, '%') OR p.产品编号 = p_key)
      AND (p_suit <> '1' OR p.是否套装 = 1)
    ORDER BY p.产品编号;
  ELSEIF p_what = '明细' THEN
    SELECT objid, 产品编号, 条形码, 网店品名, 订货数量, 成交单价, 成本价, 经销商 FROM vv_copycart WHERE wfpuser = p_user ORDER BY objid;
  ELSEIF p_what = '添加' THEN
    IF IFNULL(p_ids, '') = '' THEN
      SELECT '请选择物品' AS msg;
    ELSE
      INSERT INTO vv_copycart (wfpuser, 产品编号, 条形码, 网店品名, 订货数量, 成交单价, 成本价)
      SELECT p_user, 产品编号, 条形码, 产品名称, 1, 单价, 成本价 FROM vv_product WHERE FIND_IN_SET(产品编号, p_ids) > 0;
      SELECT CONCAT('添加成功', ROW_COUNT(), '个物品') AS msg;
    END IF;
  ELSEIF p_what = '清空' THEN
    DELETE FROM vv_copycart WHERE wfpuser = p_user;
    SELECT '清空购物车成功' AS msg;
  ELSEIF p_what = '删除' THEN
    DELETE FROM vv_copycart WHERE wfpuser = p_user AND objid = p_objid;
    SELECT IF(ROW_COUNT() > 0, '成功删除一条记录', '没有这条记录') AS msg;
  ELSEIF p_what = '修改' THEN
    IF IFNULL(p_qty, '') NOT REGEXP '^[1-9][0-9]{0,6}$' THEN
      SELECT '订货数量须为正整数' AS msg;
    ELSE
      UPDATE vv_copycart SET 订货数量 = p_qty WHERE wfpuser = p_user AND objid = p_objid;
      SELECT IF(ROW_COUNT() > 0, '修改成功', '没有修改') AS msg;
    END IF;
  ELSE
    IF NOT EXISTS (SELECT 1 FROM vv_copycart WHERE wfpuser = p_user) OR NOT EXISTS (SELECT 1 FROM vv_copysource WHERE wfpuser = p_user) THEN
      SELECT '复制失败' AS msg;
      SELECT '没有要复制的物品' AS msg;
    ELSE
      SET v_new = vv_next_order();
      INSERT INTO vv_order (订单编号, 表名称, 店铺名称, 订单渠道, 终端类型, 订单类型, 处理状态, 付款状态, 财审状态, 异常状态, 是否货到付款,
        买家ID, 收货人, 买家地址, 省, 市, 电话, 手机, 电子邮件, 省区域代码, 市区域代码, 区县区域代码, 仓库, 快递公司, 支付方式, 导入标记,
        分销商帐号, 客服备注, 订货日期, 付款日期, 应收金额, 实收金额)
      SELECT v_new, IF(o.表名称 = 'WFPUSER_T0621', 'WFPUSER_T0621', 'WFPUSER_T0625'), o.店铺名称, o.订单渠道, o.终端类型, 'BF', '未确认',
        o.付款状态, '未财审', '0', o.是否货到付款, o.买家ID, o.收货人, o.买家地址, o.省, o.市, o.电话, o.手机, o.电子邮件, o.省区域代码,
        o.市区域代码, o.区县区域代码, o.仓库, o.快递公司, o.支付方式, '手工', o.分销商帐号, CONCAT('复制自', o.订单编号), NOW(), o.付款日期,
        (SELECT SUM(订货数量 * 成交单价) FROM vv_copycart WHERE wfpuser = p_user), 0
      FROM vv_order o JOIN vv_copysource c ON c.订单编号 = o.订单编号 WHERE c.wfpuser = p_user;
      INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 产品类型, 订货数量, 成交单价)
      SELECT v_new, c.产品编号, c.条形码, c.网店品名, IF(IFNULL(p.是否套装, 0) = 1, '套装', '普通'), c.订货数量, c.成交单价
      FROM vv_copycart c LEFT JOIN vv_product p ON p.产品编号 = c.产品编号 WHERE c.wfpuser = p_user ORDER BY c.objid;
      INSERT INTO vv_suitdetail (明细objid, 套装产品明细编号, 产品名称, 数量)
      SELECT d.objid, sp.配件编号, pr.产品名称, sp.数量 FROM vv_orderdetail d JOIN vv_suitpart sp ON sp.套装编号 = d.产品编号
        JOIN vv_product pr ON pr.产品编号 = sp.配件编号 WHERE d.订单编号 = v_new;
      CALL vv_log(v_new, '复制', CONCAT('复制订单', (SELECT 订单编号 FROM vv_copysource WHERE wfpuser = p_user)), p_user);
      DELETE FROM vv_copycart WHERE wfpuser = p_user;
      SELECT CONCAT('复制成功，新订单编号：', v_new) AS msg;
    END IF;
  END IF;
END$$

-- 删除订单明细 and 保存订单明细 (a line of an unshipped order; the order total follows).
CREATE PROCEDURE vv_detail_edit(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_pobjid varchar(20),
  p_barcode varchar(30), p_qty varchar(20), p_price varchar(20), p_name varchar(100), p_memo varchar(200))
BEGIN
  DECLARE v_product varchar(30);
  IF NOT EXISTS (SELECT 1 FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
                 WHERE d.objid = p_pobjid AND d.订单编号 = p_order AND o.发货状态 = '未发货') THEN
    SELECT '订单明细不存在或订单已发货' AS msg;
  ELSEIF p_what = '删除' THEN
    IF (SELECT COUNT(*) FROM vv_orderdetail WHERE 订单编号 = p_order) < 2 THEN
      SELECT '只含有一条订单明细，不允许删除' AS msg;
    ELSE
      DELETE FROM vv_suitdetail WHERE 明细objid = p_pobjid;
      DELETE FROM vv_orderdetail WHERE objid = p_pobjid;
      UPDATE vv_order SET 应收金额 = (SELECT SUM(订货数量 * 成交单价) FROM vv_orderdetail WHERE 订单编号 = p_order), Version = Version + 1
      WHERE 订单编号 = p_order;
      CALL vv_log(p_order, '修改', CONCAT('删除订单明细', p_pobjid), p_user);
      SELECT '删除操作成功!' AS msg;
    END IF;
  ELSE
    SELECT 产品编号 INTO v_product FROM vv_product WHERE 条形码 = p_barcode;
    IF v_product IS NULL THEN
      SELECT CONCAT('条形码', IFNULL(p_barcode, ''), '不存在') AS msg;
    ELSEIF IFNULL(p_qty, '') NOT REGEXP '^[1-9][0-9]{0,6}$' OR IFNULL(p_price, '') NOT REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN
      SELECT '订货数量或成交单价格式不正确' AS msg;
    ELSE
      UPDATE vv_orderdetail SET 产品编号 = v_product, 条形码 = p_barcode, 订货数量 = p_qty, 成交单价 = p_price,
        网店品名 = IFNULL(p_name, 网店品名), 客服备注 = IFNULL(p_memo, '')
      WHERE objid = p_pobjid;
      UPDATE vv_order SET 应收金额 = (SELECT SUM(订货数量 * 成交单价) FROM vv_orderdetail WHERE 订单编号 = p_order), Version = Version + 1
      WHERE 订单编号 = p_order;
      CALL vv_log(p_order, '修改', CONCAT('修改订单明细', p_pobjid, ' 数量', p_qty), p_user);
      SELECT '订单明细修改成功' AS msg;
    END IF;
  END IF;
END$$

-- 订单明细中套装明细 (the parts of a suit line) and 删除套装明细 (a part becomes a line of its own).
CREATE PROCEDURE vv_suit(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_pobjid varchar(20), p_id varchar(20))
BEGIN
  DECLARE v_qty int;
  IF p_what = '明细' THEN
    IF NOT EXISTS (SELECT 1 FROM vv_suitdetail WHERE 明细objid = p_pobjid) THEN
      SELECT '该明细不是套装' AS msg;
    ELSE
      SELECT sd.id, sd.明细objid AS objid, CONCAT(d.订单编号, '_', d.objid) AS 产品唯一标识, sd.套装产品明细编号, sd.产品名称,
        sd.数量, d.订货数量 * sd.数量 AS 合计数量
      FROM vv_suitdetail sd JOIN vv_orderdetail d ON d.objid = sd.明细objid WHERE sd.明细objid = p_pobjid ORDER BY sd.id;
    END IF;
  ELSE
    SELECT d.订货数量 * sd.数量 INTO v_qty FROM vv_suitdetail sd JOIN vv_orderdetail d ON d.objid = sd.明细objid
    WHERE sd.id = p_id AND d.订单编号 = p_order;
    IF v_qty IS NOT NULL THEN
      INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 网店规格, 产品类型, 订货数量, 成交单价)
      SELECT p_order, p.产品编号, p.条形码, p.产品名称, p.规格, '普通', v_qty, 0 FROM vv_suitdetail sd JOIN vv_product p ON p.产品编号 = sd.套装产品明细编号
      WHERE sd.id = p_id;
      DELETE FROM vv_suitdetail WHERE id = p_id;
      CALL vv_log(p_order, '修改', CONCAT('套装拆出配件 ', p_id), p_user);
      SELECT '套装明细拆分成功' AS msg;
    END IF;
    -- no answer when nothing was taken out (the dialog counts any answer as done)
  END IF;
END$$

-- 发票信息保存 and 开票标记 (the ticked orders' invoices get number, time and amount).
CREATE PROCEDURE vv_invoice(p_user varchar(50), p_what varchar(10), p_outer varchar(50), p_kind varchar(20), p_title varchar(100),
  p_content varchar(100), p_memo varchar(200), p_taxno varchar(50), p_tel varchar(30), p_addr varchar(200), p_account varchar(50),
  p_bank varchar(100), p_tab varchar(20))
BEGIN
  DECLARE v_n int DEFAULT 0;
  IF p_what = '保存' THEN
    UPDATE vv_invoice SET 发票类型 = p_kind, 发票抬头 = p_title, 发票内容 = IFNULL(p_content, ''), 发票备注 = IFNULL(p_memo, ''),
      开票纳税人识别号 = IFNULL(p_taxno, ''), 开票公司电话 = IFNULL(p_tel, ''), 开票公司地址 = IFNULL(p_addr, ''),
      开票公司银行账号 = IFNULL(p_account, ''), 开票公司开户行 = IFNULL(p_bank, '')
    WHERE 外部平台单号 = p_outer;
    SET v_n = ROW_COUNT();
    SELECT IF(v_n > 0, '发票信息保存成功', '发票信息没有修改') AS msg;
  ELSE
    INSERT INTO vv_invoice (订单编号, 外部平台单号, 发票类型, 发票内容)
    SELECT o.订单编号, IFNULL((SELECT 外部平台单号 FROM vv_onlineorder n WHERE n.订单编号 = o.订单编号 LIMIT 1), o.订单编号), '普通发票', o.开票内容
    FROM vv_order o WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单)
      AND NOT EXISTS (SELECT 1 FROM vv_invoice i WHERE i.订单编号 = o.订单编号);
    UPDATE vv_invoice i JOIN vv_order o ON o.订单编号 = i.订单编号
    SET i.开票时间 = NOW(), i.开票金额 = o.应收金额, i.开票号码 = CONCAT('FP', LPAD(i.发票编号, 8, '0')), i.发票序号 = i.发票编号,
        o.是否打印发票 = 1, o.开票金额 = o.应收金额
    WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单) AND i.开票时间 IS NULL;
    SELECT COUNT(*) INTO v_n FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单);
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 订单编号, '开票', '开票标记', p_user, NOW() FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单);
    SELECT IF(v_n > 0, CONCAT('开票标记成功', v_n, '条'), '没有选中的订单') AS msg;
  END IF;
END$$

-- 颜色中的下拉列表 (处理/付款/发货/外部订单状态), 颜色 (the rules), 添加颜色, 保存颜色, 删除颜色.
CREATE PROCEDURE vv_color_edit(p_what varchar(10), p_objid varchar(20), p_handle varchar(20), p_pay varchar(20), p_send varchar(20),
  p_exception varchar(20), p_color varchar(30), p_print varchar(20), p_cod varchar(10), p_priority varchar(10), p_outer varchar(20))
BEGIN
  IF p_what = '下拉' THEN
    SELECT objid, objname, objjc FROM vv_code WHERE codeset = '处理状态' ORDER BY sort;
    SELECT objid, objname, objjc FROM vv_code WHERE codeset = '付款状态' ORDER BY sort;
    SELECT objid, objname, objjc FROM vv_code WHERE codeset = '发货状态' ORDER BY sort;
    SELECT objid, objname, objjc FROM vv_code WHERE codeset = '外部订单状态' ORDER BY sort;
  ELSEIF p_what = '列表' THEN
    SELECT objid, 处理状态, 付款状态, 发货状态, 外部订单状态, 异常类型, 打印状态, 货到付款, 颜色 AS objexplain, 颜色, 异常类型优先级, 颜色 AS wfpcolor
    FROM vv_color ORDER BY 异常类型优先级 DESC, objid;
  ELSEIF p_what = '删除' THEN
    DELETE FROM vv_color WHERE objid = p_objid;
    SELECT IF(ROW_COUNT() > 0, '删除成功', '没有这条颜色设置') AS msg;
  ELSEIF IFNULL(p_color, '') = '' THEN
    SELECT '请选择颜色' AS msg;
  ELSEIF IFNULL(p_priority, '') NOT REGEXP '^-?[0-9]+$' AND IFNULL(p_priority, '') <> '' THEN
    SELECT '优先级须为整数' AS msg;
  ELSEIF p_what = '添加' THEN
    INSERT INTO vv_color (处理状态, 付款状态, 发货状态, 外部订单状态, 异常类型, 打印状态, 货到付款, 颜色, 异常类型优先级)
    VALUES (IFNULL(p_handle, ''), IFNULL(p_pay, ''), IFNULL(p_send, ''), IFNULL(p_outer, ''), IFNULL(p_exception, ''), IFNULL(p_print, ''),
            IFNULL(p_cod, ''), p_color, IF(IFNULL(p_priority, '') = '', 0, p_priority));
    SELECT '保存成功' AS msg;
  ELSE
    UPDATE vv_color SET 处理状态 = IFNULL(p_handle, ''), 付款状态 = IFNULL(p_pay, ''), 发货状态 = IFNULL(p_send, ''),
      外部订单状态 = IFNULL(p_outer, ''), 异常类型 = IFNULL(p_exception, ''), 打印状态 = IFNULL(p_print, ''), 货到付款 = IFNULL(p_cod, ''),
      颜色 = p_color, 异常类型优先级 = IF(IFNULL(p_priority, '') = '', 0, p_priority)
    WHERE objid = p_objid;
    SELECT '保存成功' AS msg;
  END IF;
END$$

-- csv预览 / 执行csv导入. iType 0: Taobao export, tempinto = orders (订单编号, 买家会员名, 收货人姓名, 收货地址, 联系手机,
-- 买家留言, 总金额, 买家实际支付金额, 订单付款时间), tempinto1 = items (订单编号, 标题, 价格, 购买数量, 外部系统编号);
-- iType 1: group-buy sheet, tempinto (订单号, 收货人, 收货地址, 手机, 商品编码, 数量, 单价). Each row gets 提示 (√ or why not).
CREATE PROCEDURE vv_csv(p_user varchar(50), p_import tinyint, p_itype varchar(5), p_shop varchar(50), p_express varchar(20),
  p_storage varchar(20))
BEGIN
  DECLARE v_n int DEFAULT 0;
  DROP TEMPORARY TABLE IF EXISTS vv_csvorder;
  CREATE TEMPORARY TABLE vv_csvorder (外部单号 varchar(50) PRIMARY KEY, 买家ID varchar(50), 收货人 varchar(50), 买家地址 varchar(200),
    手机 varchar(30), 买家留言 varchar(500), 应收金额 decimal(12,2), 实收金额 decimal(12,2), 付款日期 datetime NULL, 提示 varchar(100), 新订单 varchar(30));
  DROP TEMPORARY TABLE IF EXISTS vv_csvitem;
  CREATE TEMPORARY TABLE vv_csvitem (外部单号 varchar(50), 产品编号 varchar(30), 标题 varchar(200), 单价 decimal(12,2), 数量 int);
  IF p_itype = '1' THEN
    INSERT IGNORE INTO vv_csvorder (外部单号, 买家ID, 收货人, 买家地址, 手机, 买家留言, 应收金额, 实收金额, 付款日期, 提示)
    SELECT TRIM(订单号), TRIM(收货人), TRIM(收货人), TRIM(收货地址), TRIM(手机), '', 0, 0, NOW(), '√' FROM tempinto WHERE TRIM(IFNULL(订单号, '')) <> '';
    INSERT INTO vv_csvitem SELECT TRIM(订单号), TRIM(商品编码), '', IF(TRIM(单价) REGEXP '^[0-9]+(\\.[0-9]+)?$', TRIM(单价), 0),
      IF(TRIM(数量) REGEXP '^[0-9]+$', TRIM(数量), 0) FROM tempinto WHERE TRIM(IFNULL(订单号, '')) <> '';
    UPDATE vv_csvorder c SET c.应收金额 = (SELECT IFNULL(SUM(单价 * 数量), 0) FROM vv_csvitem i WHERE i.外部单号 = c.外部单号),
      c.实收金额 = (SELECT IFNULL(SUM(单价 * 数量), 0) FROM vv_csvitem i WHERE i.外部单号 = c.外部单号);
  ELSE
    INSERT IGNORE INTO vv_csvorder (外部单号, 买家ID, 收货人, 买家地址, 手机, 买家留言, 应收金额, 实收金额, 付款日期, 提示)
    SELECT TRIM(订单编号), TRIM(买家会员名), TRIM(收货人姓名), TRIM(收货地址), TRIM(联系手机), TRIM(IFNULL(买家留言, '')),
      IF(TRIM(总金额) REGEXP '^[0-9]+(\\.[0-9]+)?$', TRIM(总金额), 0),
      IF(TRIM(买家实际支付金额) REGEXP '^[0-9]+(\\.[0-9]+)?$', TRIM(买家实际支付金额), 0),
      vv_time(订单付款时间), '√'
    FROM tempinto WHERE TRIM(IFNULL(订单编号, '')) <> '';
    INSERT INTO vv_csvitem SELECT TRIM(订单编号), TRIM(外部系统编号), TRIM(标题), IF(TRIM(价格) REGEXP '^[0-9]+(\\.[0-9]+)?$', TRIM(价格), 0),
      IF(TRIM(购买数量) REGEXP '^[0-9]+$', TRIM(购买数量), 0) FROM tempinto1 WHERE TRIM(IFNULL(订单编号, '')) <> '';
  END IF;
  UPDATE vv_csvorder c SET c.提示 = CASE
    WHEN IFNULL(p_shop, '') = '' OR IFNULL(p_storage, '') = '' THEN '请选择店铺和仓库'
    WHEN EXISTS (SELECT 1 FROM vv_onlineorder n WHERE n.外部平台单号 = c.外部单号) THEN '订单已导入过'
    WHEN c.收货人 = '' OR c.买家地址 = '' THEN '收货人或地址为空'
    WHEN NOT EXISTS (SELECT 1 FROM vv_csvitem i WHERE i.外部单号 = c.外部单号) THEN '没有宝贝明细'
    WHEN EXISTS (SELECT 1 FROM vv_csvitem i WHERE i.外部单号 = c.外部单号 AND (i.数量 < 1 OR NOT EXISTS (SELECT 1 FROM vv_product p WHERE p.产品编号 = i.产品编号)))
      THEN '商品编码不存在或数量不正确'
    ELSE '√' END;
  IF p_import = 0 THEN
    SELECT c.提示, c.外部单号 AS 订单编号, c.买家ID, c.收货人, c.买家地址, c.手机, c.买家留言, c.应收金额, c.实收金额, c.付款日期,
      (SELECT GROUP_CONCAT(CONCAT(i.产品编号, '×', i.数量)) FROM vv_csvitem i WHERE i.外部单号 = c.外部单号) AS 宝贝,
      IF(c.提示 = '√', '', 'LightPink') AS wfpcolor
    FROM vv_csvorder c ORDER BY c.外部单号;
  ELSE
    UPDATE vv_csvorder SET 新订单 = vv_next_order() WHERE 提示 = '√';
    INSERT INTO vv_order (订单编号, 表名称, 店铺名称, 订单渠道, 终端类型, 订单类型, 处理状态, 付款状态, 买家ID, 收货人, 买家地址, 手机,
      仓库, 快递公司, 应收金额, 实收金额, 支付方式, 导入标记, 买家留言, 订货日期, 付款日期)
    SELECT 新订单, IF(实收金额 > 0, 'WFPUSER_T0625', 'WFPUSER_T0621'), p_shop, IF(p_itype = '1', '线下', '淘宝'), 'PC', 'PT', '未确认',
      IF(实收金额 > 0, '已付款', '未付款'), 买家ID, 收货人, 买家地址, 手机, p_storage, IFNULL(p_express, ''), 应收金额, 实收金额,
      IF(实收金额 > 0, 'zfb', ''), 'CSV', 买家留言, NOW(), IF(实收金额 > 0, IFNULL(付款日期, NOW()), NULL)
    FROM vv_csvorder WHERE 提示 = '√';
    SET v_n = ROW_COUNT();
    INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 网店规格, 产品类型, 订货数量, 成交单价)
    SELECT c.新订单, p.产品编号, p.条形码, IF(i.标题 = '', p.产品名称, i.标题), p.规格, IF(p.是否套装 = 1, '套装', '普通'), i.数量, i.单价
    FROM vv_csvorder c JOIN vv_csvitem i ON i.外部单号 = c.外部单号 JOIN vv_product p ON p.产品编号 = i.产品编号 WHERE c.提示 = '√';
    INSERT INTO vv_onlineorder (订单编号, 外部平台单号, 平台状态, 买家ID, 应付金额, 下单时间)
    SELECT 新订单, 外部单号, 'CSV', 买家ID, 应收金额, NOW() FROM vv_csvorder WHERE 提示 = '√';
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT 新订单, '导入', CONCAT('CSV导入 ', 外部单号), p_user, NOW() FROM vv_csvorder WHERE 提示 = '√';
    SELECT CONCAT('导入完成，成功导入', v_n, '条订单，', (SELECT COUNT(*) FROM vv_csvorder) - v_n, '条未导入') AS msg;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS vv_csvorder;
  DROP TEMPORARY TABLE IF EXISTS vv_csvitem;
END$$

-- 加产品物品列表, 加产品, 批量加产品 (tempinto.订单编号), 更换产品列表 (the products of the ticked orders),
-- 添加更换产品, 执行更换产品, 清空更换产品临时表, 缺货单列表.
CREATE PROCEDURE vv_produce(p_user varchar(50), p_what varchar(10), p_order varchar(30), p_key varchar(100), p_product varchar(30),
  p_qty varchar(20), p_new varchar(30), p_tab varchar(20))
BEGIN
  DECLARE v_n int DEFAULT 0;
  DECLARE v_storage varchar(20);
  IF p_what = '物品' THEN
    SELECT 仓库 INTO v_storage FROM vv_order WHERE 订单编号 = p_order;
    IF IFNULL(p_order, '') <> '' AND NOT EXISTS (SELECT 1 FROM vv_order WHERE 订单编号 = p_order AND 发货状态 = '未发货' AND 处理状态 <> '已取消') THEN
      SELECT '已发货或已取消的订单不能加产品' AS msg;
    ELSE
      SELECT p.产品编号, p.条形码, p.产品名称, p.规格, p.单价, p.是否套装, IFNULL(s.库存数量, 0) AS 库存数量
      FROM vv_product p LEFT JOIN vv_stock s ON s.产品编号 = p.产品编号 AND s.仓库编号 = v_storage
      WHERE IFNULL(p_key, '') = '' OR p.产品名称 LIKE CONCAT('%', p_key, '%') OR p.条形码 LIKE CONCAT('%', p_key, '%') OR p.产品编号 = p_key
      ORDER BY p.产品编号;
    END IF;
  ELSEIF p_what IN ('加', '批量加') THEN
    IF NOT EXISTS (SELECT 1 FROM vv_product WHERE 产品编号 = p_product) THEN
      SELECT '产品不存在' AS msg;
    ELSEIF IFNULL(p_qty, '') NOT REGEXP '^[1-9][0-9]{0,6}$' THEN
      SELECT '订货数量须为正整数' AS msg;
    ELSE
      DROP TEMPORARY TABLE IF EXISTS vv_target;
      CREATE TEMPORARY TABLE vv_target (订单编号 varchar(30) PRIMARY KEY);
      IF p_what = '加' THEN
        INSERT INTO vv_target VALUES (p_order);
      ELSE
        INSERT IGNORE INTO vv_target SELECT 订单编号 FROM tempinto;
      END IF;
      DELETE t FROM vv_target t JOIN vv_order o ON o.订单编号 = t.订单编号 WHERE o.发货状态 <> '未发货' OR o.处理状态 = '已取消';
      DELETE t FROM vv_target t WHERE NOT EXISTS (SELECT 1 FROM vv_order o WHERE o.订单编号 = t.订单编号);
      INSERT INTO vv_orderdetail (订单编号, 产品编号, 条形码, 网店品名, 网店规格, 产品类型, 订货数量, 成交单价)
      SELECT t.订单编号, p.产品编号, p.条形码, p.产品名称, p.规格, IF(p.是否套装 = 1, '套装', '普通'), p_qty, p.单价
      FROM vv_target t JOIN vv_product p ON p.产品编号 = p_product;
      SET v_n = ROW_COUNT();
      INSERT INTO vv_suitdetail (明细objid, 套装产品明细编号, 产品名称, 数量)
      SELECT d.objid, sp.配件编号, pr.产品名称, sp.数量 FROM vv_orderdetail d JOIN vv_target t ON t.订单编号 = d.订单编号
        JOIN vv_suitpart sp ON sp.套装编号 = d.产品编号 JOIN vv_product pr ON pr.产品编号 = sp.配件编号
      WHERE NOT EXISTS (SELECT 1 FROM vv_suitdetail x WHERE x.明细objid = d.objid);
      UPDATE vv_order o JOIN vv_target t ON t.订单编号 = o.订单编号
      SET o.应收金额 = (SELECT SUM(订货数量 * 成交单价) FROM vv_orderdetail d WHERE d.订单编号 = o.订单编号), o.Version = o.Version + 1;
      INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
      SELECT 订单编号, '加产品', CONCAT(p_product, '×', p_qty), p_user, NOW() FROM vv_target;
      IF v_n = 0 THEN
        SELECT '没有可加产品的订单(已发货或已取消)' AS msg;
      ELSEIF p_what = '加' THEN
        SELECT CONCAT('增加产品成功：', p_product, '×', p_qty) AS msg;
        SELECT d.objid AS pobjid, d.产品编号, d.条形码, d.网店品名, d.订货数量, d.成交单价 FROM vv_orderdetail d WHERE d.订单编号 = p_order ORDER BY d.objid;
      ELSE
        SELECT CONCAT('批量加产品成功，共', v_n, '条订单') AS msg;
      END IF;
      DROP TEMPORARY TABLE IF EXISTS vv_target;
    END IF;
  ELSEIF p_what = '订单物品' THEN
    IF NOT EXISTS (SELECT 1 FROM vv_order WHERE 选择 = 1 AND 选择人 = p_user AND vv_in_tab(p_tab, 表名称, 是否截单)) THEN
      SELECT '请选择要更换产品的订单' AS msg;
    ELSE
      SELECT d.产品编号, d.条形码, d.网店品名, COUNT(DISTINCT d.订单编号) AS 订单数, SUM(d.订货数量) AS 订货数量
      FROM vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
      WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单)
      GROUP BY d.产品编号, d.条形码, d.网店品名 ORDER BY d.产品编号;
    END IF;
  ELSEIF p_what = '添加更换' THEN
    IF p_product = p_new THEN
      SELECT '更换前后的产品相同' AS msg;
    ELSEIF NOT EXISTS (SELECT 1 FROM vv_product WHERE 产品编号 = p_new) THEN
      SELECT '产品不存在' AS msg;
    ELSE
      REPLACE INTO vv_changetmp VALUES (p_user, p_product, p_new);
      SELECT '添加更换成功' AS msg;
    END IF;
    SELECT c.原产品编号, a.产品名称 AS 原产品名称, c.新产品编号, b.产品名称 AS 新产品名称
    FROM vv_changetmp c JOIN vv_product a ON a.产品编号 = c.原产品编号 JOIN vv_product b ON b.产品编号 = c.新产品编号
    WHERE c.wfpuser = p_user ORDER BY c.原产品编号;
  ELSEIF p_what = '执行更换' THEN
    UPDATE vv_orderdetail d JOIN vv_order o ON o.订单编号 = d.订单编号
      JOIN vv_changetmp c ON c.wfpuser = p_user AND c.原产品编号 = d.产品编号 JOIN vv_product p ON p.产品编号 = c.新产品编号
    SET d.产品编号 = p.产品编号, d.条形码 = p.条形码, d.网店品名 = p.产品名称, d.网店规格 = p.规格
    WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单) AND o.发货状态 = '未发货';
    SET v_n = ROW_COUNT();
    INSERT INTO vv_orderlog (订单编号, 操作类型, 操作内容, 操作人, 操作时间)
    SELECT DISTINCT o.订单编号, '更换产品', '更换产品', p_user, NOW() FROM vv_order o
    WHERE o.选择 = 1 AND o.选择人 = p_user AND vv_in_tab(p_tab, o.表名称, o.是否截单) AND o.发货状态 = '未发货';
    SELECT IF(v_n > 0, CONCAT('更换产品成功', v_n, '条明细'), '没有可更换的明细') AS msg;
  ELSEIF p_what = '清空' THEN
    DELETE FROM vv_changetmp WHERE wfpuser = p_user;
  ELSE
    SELECT o.订单编号, o.收货人, o.仓库, o.处理状态, o.订货日期, COUNT(*) AS 缺货物品数
    FROM vv_order o JOIN vv_orderdetail d ON d.订单编号 = o.订单编号 LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
    WHERE o.处理状态 <> '已取消' AND o.发货状态 = '未发货' AND IFNULL(s.库存数量, 0) < d.订货数量
      AND (IFNULL(p_key, '') = '' OR o.订单编号 LIKE CONCAT('%', p_key, '%'))
    GROUP BY o.订单编号, o.收货人, o.仓库, o.处理状态, o.订货日期 ORDER BY o.订单编号;
    SELECT d.产品编号, d.网店品名, o.仓库, SUM(d.订货数量) AS 需要数量, MAX(IFNULL(s.库存数量, 0)) AS 库存数量,
      SUM(d.订货数量) - MAX(IFNULL(s.库存数量, 0)) AS 缺货数量
    FROM vv_order o JOIN vv_orderdetail d ON d.订单编号 = o.订单编号 LEFT JOIN vv_stock s ON s.仓库编号 = o.仓库 AND s.产品编号 = d.产品编号
    WHERE o.处理状态 <> '已取消' AND o.发货状态 = '未发货'
    GROUP BY d.产品编号, d.网店品名, o.仓库 HAVING SUM(d.订货数量) > MAX(IFNULL(s.库存数量, 0)) ORDER BY d.产品编号;
  END IF;
END$$

DELIMITER ;
