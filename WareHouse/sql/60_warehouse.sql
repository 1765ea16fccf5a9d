-- 第三方物流 (WareHouse): the WFP objects the WMS form and the partner adapters ask for (WT_USR_A2093_*),
-- the work that opens the form from wfp.exe, and the business tables in demo000001 (wms_*).
-- Re-runnable: deletes and re-inserts only rows with Part = 'WareHouse'; the wms_* tables are dropped and created.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'WareHouse';
DELETE FROM wt_workflow WHERE Part = 'WareHouse';
DELETE FROM wt_work WHERE Part = 'WareHouse';
DELETE FROM wt_showpanel WHERE Part = 'WareHouse';
DELETE FROM wt_worktable WHERE Part = 'WareHouse';
DELETE FROM wt_workfieldset WHERE Part = 'WareHouse';
DELETE FROM wt_worktablelink WHERE Part = 'WareHouse';

-- Work W_WMS (menu 第三方物流): the partners and (in a frame) the warehouses of the one picked; the partners' link
-- button 第三方物流 starts the WMS form (WareHouse.WareHouseForm.WMSAction, a plug-in of FormWork).
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_WMS', '仓储物流', '第三方仓储与物流接口', 'W_WMS', 0, 'WareHouse');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part) VALUES
('W_WMS', '第三方物流', '第三方仓储物流接口', 'WF_WMS', 'WT_WMS_Provider', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 'WareHouse');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, SplDistance, DefaultBtn, Memo, Part) VALUES
('W_WMS', 'L_WMS_Store', '库房', 'WT_WMS_Provider', '仓储物流', 'WT_WMS_Store', '库房', 'frame', 1, 1, 640, 0, NULL, 'WareHouse'),
('W_WMS', 'L_WMS_Form', '第三方物流', 'WT_WMS_Provider', '仓储物流', 'WT_WMS_Form', '第三方物流', 'window', 1, 2, 640, 0, NULL, 'WareHouse');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES ('L_WMS_Store', 'A', 'WareHouse'), ('L_WMS_Form', 'A', 'WareHouse');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, RightDelete, RightInsert, RightEdit, Part) VALUES
('WT_WMS_Provider', '仓储物流', '接入的仓储物流', NULL, 'G', 0, 0, 0, 0, 'WareHouse'),
('WT_WMS_Store', '库房', '仓储物流的库房', NULL, 'G', 0, 0, 0, 0, 'WareHouse'),
('WT_WMS_Form', '第三方物流', '第三方物流窗口', 'CUS_Assmbly:WareHouse.dll||WareHouse.WareHouseForm.WMSAction', 'G', 0, 0, 0, 0, 'WareHouse');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_WMS_Provider', '物流类型', '物流类型', 1, 'string', 'BASC_TEXTBOX', 50, 1, 'ASC', '物流类型', 0, 'WareHouse'),
('WT_WMS_Provider', '库房数', '库房数', 0, 'int', 'BASC_NUMTEXT', 10, 0, NULL, '库房数', 0, 'WareHouse'),
('WT_WMS_Store', '库房', '库房', 0, 'string', 'BASC_TEXTBOX', 50, 1, 'ASC', '库房', 0, 'WareHouse'),
('WT_WMS_Store', '库房编码', '库房编码', 1, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '库房编码', 0, 'WareHouse'),
('WT_WMS_Form', '说明', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'WareHouse');

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_WMS_Provider', 'Select',
 'SELECT p.objjc AS 物流类型, (SELECT COUNT(*) FROM AGT_TRAD.wms_store s WHERE s.仓储 = p.objjc) AS 库房数 FROM AGT_TRAD.wms_provider p ORDER BY p.sortno',
 'WareHouse', 'work W_WMS: the partners'),
('WT_WMS_Store', 'Select',
 'SELECT 库房, 库房编码 FROM AGT_TRAD.wms_store WHERE 仓储 = @物流类型 ORDER BY id',
 'WareHouse', 'work W_WMS: the warehouses of the partner picked'),
('WT_USR_A2093_10', 'Select',
 'SELECT objjc, sortno FROM AGT_TRAD.wms_provider ORDER BY sortno;
  SELECT objjc, AC0072, objjc AS Objname FROM AGT_TRAD.wms_operation ORDER BY objjc, sortno;
  SELECT 仓储, 库房, 库房编码 FROM AGT_TRAD.wms_store ORDER BY 仓储, id;
  SELECT objname FROM AGT_TRAD.wms_shop ORDER BY id;
  SELECT 快递代号, 快递名称, 仓储类型 FROM AGT_TRAD.wms_courier ORDER BY id',
 'WareHouse', 'WMS form load: providers, operations, warehouses, shops, couriers'),
('WT_USR_A2093_06', 'Select',
 'CALL AGT_TRAD.wms_a2093_06(@操作类型, @仓储类型, @仓库名称, @库房代码)',
 'WareHouse', 'WuLiuDs.GetData: the list (and detail) rows of an operation, 读取仓储信息, and the ...更新/确认 status updates'),
('WT_USR_A2093_07', 'Select',
 'INSERT INTO AGT_TRAD.wms_prodlog (产品序号, 仓储产品序号, 条形码, 仓储类型, 停用, 库房编码, 时间)
    VALUES (@产品序号, @仓储产品序号, @条形码, @仓储类型, @停用, @库房编码, NOW());
  UPDATE AGT_TRAD.wms_product SET 同步标记 = ''已同步'', 仓储产品序号 = IF(IFNULL(@仓储产品序号, '''') <> '''', @仓储产品序号, 仓储产品序号)
    WHERE 仓储类型 = @仓储类型 AND (FIND_IN_SET(条形码, REPLACE(@条形码, ''^'', '','')) OR FIND_IN_SET(产品编号, REPLACE(@条形码, ''^'', '','')));
  SELECT ROW_COUNT() AS 更新条数',
 'WareHouse', 'WuLiuDs.InsertInterProduct: a product was taken by the warehouse'),
('WT_USR_A2093_09', 'Select',
 'INSERT INTO AGT_TRAD.wms_interorder (仓储编号, 操作类型, 原始订单号, 结果, 完成标识, 物流公司, 物流单号, 订单编号, 同步标识, 仓储类型, 条形码, 数量, 备注, 时间)
    VALUES (IFNULL(@仓储编号, ''''), TRIM(IFNULL(@操作类型, '''')), IFNULL(@原始订单号, ''''), IFNULL(@结果, ''''), IFNULL(@完成标识, ''''), IFNULL(@物流公司, ''''),
            IFNULL(@物流单号, ''''), IFNULL(@订单编号, ''''), IFNULL(@同步标识, ''''), IFNULL(@仓储类型, ''''), IFNULL(@条形码, ''''), IFNULL(@数量, ''''), IFNULL(@备注, ''''), NOW());
  SELECT LAST_INSERT_ID() AS id;
  CALL AGT_TRAD.wms_apply(CASE TRIM(@操作类型) WHEN ''入库单更新'' THEN ''出入库单更新'' WHEN ''出库单更新'' THEN ''出入库单更新''
    WHEN ''退货更新'' THEN ''退货订单更新'' WHEN ''入库取消'' THEN ''入库取消更新'' WHEN ''入库确认'' THEN ''出入库单确认'' ELSE TRIM(@操作类型) END, @仓储类型, '''')',
 'WareHouse', 'WuLiuDs.InsertInterOrder: one order/stock document result, applied to the document at once (wms_apply)'),
('WT_USR_A2093_11', 'Select',
 'SELECT AI0028, AC0079, AC0080, AB0027, AB0028, AB0029, AI0027, objjc, AC0081 FROM AGT_TRAD.wms_xmltemp
    WHERE objjc = @wareHouseName AND AC0081 = @interfaceName ORDER BY sortno',
 'WareHouse', 'XML template rows of a partner interface (MakeXML.CreateXmlTemp)'),
('WT_USR_A2093_12', 'Select',
 'INSERT INTO AGT_TRAD.wms_errlog (AC0070, AC0073, EC0104, AC0071, AC0077, AC0074, AC0075, AC0072, 时间)
    VALUES (IFNULL(@AC0070, ''''), IFNULL(@AC0073, ''''), IFNULL(@EC0104, ''''), IFNULL(@AC0071, ''''), IFNULL(@AC0077, ''''), IFNULL(@AC0074, ''''), IFNULL(@AC0075, ''''), IFNULL(@AC0072, ''''), NOW());
  SELECT LAST_INSERT_ID() AS id',
 'WareHouse', 'ClsEx.insertEx: error and operation log'),
('WT_USR_A2093_13', 'Select',
 'INSERT INTO AGT_TRAD.wms_httplog (AC0084, ac0082, ac0083, 时间) VALUES (IFNULL(@AC0084, ''''), IFNULL(@ac0082, ''''), IFNULL(@ac0083, ''''), NOW());
  SELECT LAST_INSERT_ID() AS id',
 'WareHouse', 'Middleware.MakeUrl.InsertLog: every HTTP attempt'),
('WT_USR_A2093_16', 'Select',
 'SELECT 时间, 仓储类型, 操作类型, 单号, 接口, 信息 FROM (
    SELECT 时间, AC0070 AS 仓储类型, AC0072 AS 操作类型, AC0073 AS 单号, AC0071 AS 接口, IF(AC0075 <> '''', AC0075, AC0074) AS 信息 FROM AGT_TRAD.wms_errlog
    UNION ALL
    SELECT 时间, 仓储类型, 操作类型, 订单编号, 仓储编号, CONCAT(结果, '' '', 同步标识, IF(物流单号 <> '''', CONCAT('' '', 物流公司, '' '', 物流单号), '''')) FROM AGT_TRAD.wms_interorder) l
  WHERE 仓储类型 = @仓库类型
    AND (IFNULL(@操作类别, '''') = '''' OR 操作类型 = @操作类别 OR 操作类型 IN (SELECT k.操作类型 FROM AGT_TRAD.wms_logkind k WHERE k.操作类别 = @操作类别))
    AND 时间 >= @开始时间 AND 时间 < DATE_ADD(@结束时间, INTERVAL 1 DAY)
  ORDER BY 时间 DESC',
 'WareHouse', 'log tab: operation and error log of a partner between two dates'),
('WT_USR_A0662_02', 'Select',
 'INSERT INTO AGT_TRAD.wms_datalog (模块名称, 内容, 单据编号, 时间) VALUES (IFNULL(@模块名称, ''''), IFNULL(@centent, ''''), IFNULL(@单据编号, ''''), NOW());
  SELECT LAST_INSERT_ID() AS id',
 'WareHouse', 'Data_Logs.DataLogsFile: file exchange log (伊藤忠)');

-- ---------------------------------------------------------------------------------------------------------------
-- Business tables (demo000001)
USE demo000001;

DROP TABLE IF EXISTS wms_provider, wms_operation, wms_store, wms_shop, wms_courier, wms_cols, wms_xmltemp, wms_logkind,
  wms_product, wms_order, wms_order_item, wms_stock, wms_stock_item, wms_return, wms_return_item,
  wms_prodlog, wms_interorder, wms_errlog, wms_httplog, wms_datalog;

CREATE TABLE wms_provider (objjc varchar(50) NOT NULL PRIMARY KEY, sortno int NOT NULL);
CREATE TABLE wms_operation (id int AUTO_INCREMENT PRIMARY KEY, objjc varchar(50) NOT NULL, AC0072 varchar(50) NOT NULL, sortno int NOT NULL);
-- 读取仓储信息 gives 仓库编码/parentID/appKey/customer = SetKey1..4 of the adapters.
CREATE TABLE wms_store (id int AUTO_INCREMENT PRIMARY KEY, 仓储 varchar(50) NOT NULL, 库房 varchar(50) NOT NULL, 库房编码 varchar(50) NOT NULL,
  parentID varchar(200) NOT NULL DEFAULT '', appKey varchar(200) NOT NULL DEFAULT '', customer varchar(200) NOT NULL DEFAULT '');
CREATE TABLE wms_shop (id int AUTO_INCREMENT PRIMARY KEY, objname varchar(50) NOT NULL);
CREATE TABLE wms_courier (id int AUTO_INCREMENT PRIMARY KEY, 快递代号 varchar(50) NOT NULL, 快递名称 varchar(50) NOT NULL, 仓储类型 varchar(50) NOT NULL);

-- The list of each operation of each partner: columns (with the names the adapter reads), row filter, detail rows.
CREATE TABLE wms_cols (仓储类型 varchar(50) NOT NULL, 操作类型 varchar(50) NOT NULL, 源表 varchar(50) NOT NULL, 键 varchar(50) NOT NULL,
  列 text NOT NULL, 条件 text NOT NULL, 明细表 varchar(50) NOT NULL DEFAULT '', 明细列 text NULL, PRIMARY KEY (仓储类型, 操作类型));

-- The names the adapters log an operation's results under (WT_USR_A2093_09/12), per operation of the log tab.
CREATE TABLE wms_logkind (操作类别 varchar(50) NOT NULL, 操作类型 varchar(50) NOT NULL, PRIMARY KEY (操作类别, 操作类型));
INSERT INTO wms_logkind (操作类别, 操作类型) VALUES
('商品信息同步', '同步创建产品'), ('商品信息同步', '同步商品信息'), ('商品信息同步', '同步查询产品'),
('读取发货同步', '发货订单更新'), ('读取发货同步', '取消订单更新'), ('读取发货同步', '出库单更新'), ('读取发货同步', '订单信息同步'),
('获取发货订单', '发货订单确认'), ('发货回传', '发货订单确认'),
('库存信息同步', '入库单更新'), ('库存信息同步', '出库单更新'), ('库存信息同步', '出入库单更新'), ('库存信息同步', '入库'), ('库存信息同步', '出库'),
('获取库存同步', '入库确认'), ('获取库存同步', '出入库单确认'), ('获取库存同步', '获取出入库单信息'),
('订单取消', '取消订单更新'), ('订单取消', '取消订单同步'),
('退货单同步', '退货订单更新'), ('退货单同步', '退货更新'), ('退货单同步', '退货单'), ('退货单同步', '退货入库单'),
('退货入库单', '退货订单更新'), ('退货入库单', '退货更新'), ('退货入库单', '退货单'),
('其他出库单', '出库单更新'), ('其他出库单', '出入库单更新'), ('其他出库单', '出库'),
('入库取消', '入库取消更新'), ('出入库单取消', '出入库单更新'),
('返厂回传', '出入库单确认'), ('退货回传', '出入库单确认');

-- XML templates (MakeXML): one row per element, level AI0028, tag AC0079, text AC0080 (column name or constant),
-- AB0027 expand, AB0028 has children, AB0029 enabled, AI0027 table (1 list, 2 detail).
CREATE TABLE wms_xmltemp (id int AUTO_INCREMENT PRIMARY KEY, objjc varchar(50) NOT NULL, AC0081 varchar(100) NOT NULL, sortno int NOT NULL,
  AI0028 int NOT NULL, AC0079 varchar(100) NOT NULL, AC0080 varchar(100) NOT NULL DEFAULT '', AB0027 tinyint(1) NOT NULL DEFAULT 0,
  AB0028 tinyint(1) NOT NULL DEFAULT 0, AB0029 tinyint(1) NOT NULL DEFAULT 1, AI0027 int NOT NULL DEFAULT 1);

CREATE TABLE wms_product (
  id int AUTO_INCREMENT PRIMARY KEY, 仓储类型 varchar(50) NOT NULL, 库房编码 varchar(50) NOT NULL,
  选择 tinyint(1) NOT NULL DEFAULT 0, 同步标记 varchar(20) NOT NULL DEFAULT '未导入', 操作结果 varchar(500) NOT NULL DEFAULT '', 错误信息 varchar(500) NOT NULL DEFAULT '',
  条形码 varchar(50) NOT NULL, 产品名称 varchar(100) NOT NULL, 产品编号 varchar(50) NOT NULL DEFAULT '', 仓储产品序号 varchar(50) NOT NULL DEFAULT '',
  品牌 varchar(50) NOT NULL DEFAULT '', 规格 varchar(50) NOT NULL DEFAULT '', 颜色 varchar(50) NOT NULL DEFAULT '', 重量 varchar(20) NOT NULL DEFAULT '0.5',
  价格 varchar(20) NOT NULL DEFAULT '0', 商品类型 varchar(50) NOT NULL DEFAULT '', 商品属性 varchar(100) NOT NULL DEFAULT '', 商品体积 varchar(20) NOT NULL DEFAULT '1',
  预警库存 varchar(20) NOT NULL DEFAULT '0', 包装规格 varchar(50) NOT NULL DEFAULT '', 操作类型 varchar(20) NOT NULL DEFAULT 'ADD', newspuCode varchar(50) NOT NULL DEFAULT '',
  MemberNO varchar(50) NOT NULL DEFAULT '', 仓库编号 varchar(50) NOT NULL DEFAULT '', 库存数 varchar(20) NOT NULL DEFAULT '', 可销售库存数 varchar(20) NOT NULL DEFAULT '',
  备注 varchar(200) NOT NULL DEFAULT '');

CREATE TABLE wms_order (
  id int AUTO_INCREMENT PRIMARY KEY, 仓储类型 varchar(50) NOT NULL, 库房编码 varchar(50) NOT NULL,
  选择 tinyint(1) NOT NULL DEFAULT 0, 同步标记 varchar(20) NOT NULL DEFAULT '未导入', 操作结果 varchar(500) NOT NULL DEFAULT '', 错误信息 varchar(500) NOT NULL DEFAULT '',
  订单编码 varchar(50) NOT NULL, 仓储订单编号 varchar(50) NOT NULL DEFAULT '', 物流公司 varchar(50) NOT NULL DEFAULT '', 物流单号 varchar(50) NOT NULL DEFAULT '',
  收货人 varchar(50) NOT NULL DEFAULT '', 电话 varchar(50) NOT NULL DEFAULT '', 手机 varchar(50) NOT NULL DEFAULT '', 邮政编码 varchar(20) NOT NULL DEFAULT '',
  省 varchar(50) NOT NULL DEFAULT '', 市 varchar(50) NOT NULL DEFAULT '', 区县 varchar(50) NOT NULL DEFAULT '', 买家地址 varchar(200) NOT NULL DEFAULT '',
  快递代码 varchar(50) NOT NULL DEFAULT '', 快递公司 varchar(50) NOT NULL DEFAULT '', 店铺名称 varchar(50) NOT NULL DEFAULT '', 买家ID varchar(50) NOT NULL DEFAULT '',
  商品总金额 varchar(20) NOT NULL DEFAULT '0', 代收付款 varchar(20) NOT NULL DEFAULT '0', 单据备注 varchar(200) NOT NULL DEFAULT '', 订单备注 varchar(200) NOT NULL DEFAULT '',
  MemberNO varchar(50) NOT NULL DEFAULT '', 仓库编号 varchar(50) NOT NULL DEFAULT '', 创建时间 varchar(30) NOT NULL DEFAULT '',
  订单种类 varchar(10) NOT NULL DEFAULT '订单');
CREATE TABLE wms_order_item (
  id int AUTO_INCREMENT PRIMARY KEY, 订单编码 varchar(50) NOT NULL, 商品条形码 varchar(50) NOT NULL, 产品名称 varchar(100) NOT NULL DEFAULT '',
  发货数量 varchar(20) NOT NULL DEFAULT '1', 销售单价 varchar(20) NOT NULL DEFAULT '0', SendType varchar(20) NOT NULL DEFAULT '');

CREATE TABLE wms_stock (
  id int AUTO_INCREMENT PRIMARY KEY, 仓储类型 varchar(50) NOT NULL, 库房编码 varchar(50) NOT NULL,
  选择 tinyint(1) NOT NULL DEFAULT 0, 同步标记 varchar(20) NOT NULL DEFAULT '未导入', 操作结果 varchar(500) NOT NULL DEFAULT '', 错误信息 varchar(500) NOT NULL DEFAULT '',
  出入库单号 varchar(50) NOT NULL, 出入库类别 varchar(10) NOT NULL DEFAULT '入库', 仓储订单编号 varchar(50) NOT NULL DEFAULT '', 订单编码 varchar(50) NOT NULL DEFAULT '',
  MemberNO varchar(50) NOT NULL DEFAULT '', 仓库编号 varchar(50) NOT NULL DEFAULT '', 备注 varchar(200) NOT NULL DEFAULT '',
  收货人 varchar(50) NOT NULL DEFAULT '', 省 varchar(50) NOT NULL DEFAULT '', 市 varchar(50) NOT NULL DEFAULT '', 区县 varchar(50) NOT NULL DEFAULT '',
  邮政编码 varchar(20) NOT NULL DEFAULT '', 详细地址 varchar(200) NOT NULL DEFAULT '', 运输公司 varchar(50) NOT NULL DEFAULT '');
CREATE TABLE wms_stock_item (
  id int AUTO_INCREMENT PRIMARY KEY, 出入库单号 varchar(50) NOT NULL, 商品条形码 varchar(50) NOT NULL, 产品名称 varchar(100) NOT NULL DEFAULT '',
  库存数量 varchar(20) NOT NULL DEFAULT '1', 商品单价 varchar(20) NOT NULL DEFAULT '0', Status varchar(20) NOT NULL DEFAULT '');

CREATE TABLE wms_return (
  id int AUTO_INCREMENT PRIMARY KEY, 仓储类型 varchar(50) NOT NULL, 库房编码 varchar(50) NOT NULL,
  选择 tinyint(1) NOT NULL DEFAULT 0, 同步标记 varchar(20) NOT NULL DEFAULT '未导入', 操作结果 varchar(500) NOT NULL DEFAULT '', 错误信息 varchar(500) NOT NULL DEFAULT '',
  退货单号 varchar(50) NOT NULL, 订单编码 varchar(50) NOT NULL DEFAULT '', 退回运单号 varchar(50) NOT NULL DEFAULT '', 退回快递公司 varchar(50) NOT NULL DEFAULT '',
  MemberNO varchar(50) NOT NULL DEFAULT '', 仓库编号 varchar(50) NOT NULL DEFAULT '', 备注 varchar(200) NOT NULL DEFAULT '',
  收货人 varchar(50) NOT NULL DEFAULT '', 电话 varchar(50) NOT NULL DEFAULT '', 手机 varchar(50) NOT NULL DEFAULT '', 省 varchar(50) NOT NULL DEFAULT '',
  市 varchar(50) NOT NULL DEFAULT '', 区县 varchar(50) NOT NULL DEFAULT '', 邮政编码 varchar(20) NOT NULL DEFAULT '', 买家地址 varchar(200) NOT NULL DEFAULT '');
CREATE TABLE wms_return_item (
  id int AUTO_INCREMENT PRIMARY KEY, 退货单号 varchar(50) NOT NULL, 商品条形码 varchar(50) NOT NULL, 产品名称 varchar(100) NOT NULL DEFAULT '',
  退货数量 varchar(20) NOT NULL DEFAULT '1', 商品单价 varchar(20) NOT NULL DEFAULT '0');

-- Logs the adapters write through WFP.
CREATE TABLE wms_prodlog (id int AUTO_INCREMENT PRIMARY KEY, 产品序号 varchar(50) NULL, 仓储产品序号 varchar(50) NULL, 条形码 text NULL, 仓储类型 varchar(50) NULL,
  停用 varchar(10) NULL, 库房编码 varchar(50) NULL, 时间 datetime NOT NULL);
CREATE TABLE wms_interorder (id int AUTO_INCREMENT PRIMARY KEY, 仓储编号 varchar(50) NOT NULL, 操作类型 varchar(50) NOT NULL, 原始订单号 varchar(50) NOT NULL,
  结果 varchar(20) NOT NULL, 完成标识 varchar(10) NOT NULL, 物流公司 varchar(50) NOT NULL, 物流单号 varchar(50) NOT NULL, 订单编号 varchar(50) NOT NULL,
  同步标识 varchar(20) NOT NULL, 仓储类型 varchar(50) NOT NULL, 条形码 text NOT NULL, 数量 text NOT NULL, 备注 text NOT NULL, 时间 datetime NOT NULL,
  已应用 tinyint(1) NOT NULL DEFAULT 0);
CREATE TABLE wms_errlog (id int AUTO_INCREMENT PRIMARY KEY, AC0070 varchar(50) NOT NULL, AC0073 text NOT NULL, EC0104 text NOT NULL, AC0071 varchar(200) NOT NULL,
  AC0077 varchar(100) NOT NULL, AC0074 mediumtext NOT NULL, AC0075 mediumtext NOT NULL, AC0072 varchar(50) NOT NULL, 时间 datetime NOT NULL);
CREATE TABLE wms_httplog (id int AUTO_INCREMENT PRIMARY KEY, AC0084 mediumtext NOT NULL, ac0082 mediumtext NOT NULL, ac0083 mediumtext NOT NULL, 时间 datetime NOT NULL);
CREATE TABLE wms_datalog (id int AUTO_INCREMENT PRIMARY KEY, 模块名称 varchar(100) NOT NULL, 内容 mediumtext NOT NULL, 单据编号 varchar(200) NOT NULL, 时间 datetime NOT NULL);

DROP PROCEDURE IF EXISTS wms_a2093_06;
DROP PROCEDURE IF EXISTS wms_apply;
DELIMITER //
-- WT_USR_A2093_06 (WuLiuDs.GetData). p_op is the 操作类型 the adapter names:
--   读取仓储信息                 the warehouse's keys (SetKey1..4);
--   发货订单更新 ... 出入库单确认  apply the results logged through WT_USR_A2093_09 to the documents (p_code: 标杆's
--                                order list "(''''A'''',''''B'''')" of orders taken);
--   any other                    the list rows of the partner's operation (wms_cols) and their detail rows.
CREATE PROCEDURE wms_a2093_06(IN p_op varchar(50), IN p_type varchar(50), IN p_store varchar(50), IN p_code text)
BEGIN
  DECLARE v_src, v_key, v_item varchar(50);
  DECLARE v_cols, v_cond, v_itemcols text;
  DECLARE v_n int DEFAULT 0;
  SET p_op = IFNULL(p_op, ''), p_type = IFNULL(p_type, ''), p_store = IFNULL(p_store, ''), p_code = IFNULL(p_code, '');
  IF p_op = '读取仓储信息' THEN
    SELECT 库房编码 AS 仓库编码, parentID, appKey, customer FROM wms_store
      WHERE 仓储 = p_type AND (p_store = '' OR 库房编码 = p_store) ORDER BY id LIMIT 1;
  ELSEIF p_op IN ('发货订单更新', '取消订单更新', '出入库单更新', '退货订单更新', '入库取消更新', '发货订单确认', '出入库单确认') THEN
    CALL wms_apply(p_op, p_type, p_code);
  ELSE
    SELECT COUNT(*) INTO v_n FROM wms_cols WHERE 仓储类型 = p_type AND 操作类型 = p_op;
    IF v_n = 0 THEN
      SELECT CONCAT(p_type, '没有“', p_op, '”的数据') AS 信息提示;
    ELSE
      SELECT 源表, 键, 列, 条件, 明细表, 明细列 INTO v_src, v_key, v_cols, v_cond, v_item, v_itemcols
        FROM wms_cols WHERE 仓储类型 = p_type AND 操作类型 = p_op;
      SET @wms_sql = CONCAT('SELECT ', v_cols, ' FROM ', v_src, ' WHERE 仓储类型 = ? AND (? = '''' OR 库房编码 = ?) AND (', v_cond, ') ORDER BY id');
      PREPARE wms_stmt FROM @wms_sql;
      EXECUTE wms_stmt USING p_type, p_store, p_store;
      DEALLOCATE PREPARE wms_stmt;
      IF v_item <> '' THEN
        SET @wms_sql = CONCAT('SELECT ', v_itemcols, ' FROM ', v_item, ' WHERE ', v_key, ' IN (SELECT ', v_key, ' FROM ', v_src,
          ' WHERE 仓储类型 = ? AND (? = '''' OR 库房编码 = ?) AND (', v_cond, ')) ORDER BY id');
        PREPARE wms_stmt FROM @wms_sql;
        EXECUTE wms_stmt USING p_type, p_store, p_store;
        DEALLOCATE PREPARE wms_stmt;
      END IF;
    END IF;
  END IF;
END //

-- The pending WT_USR_A2093_09 rows of p_op's kind set the 同步标记 (and the warehouse's number, courier and waybill)
-- of the order, stock document or return they name; then they count as applied.
CREATE PROCEDURE wms_apply(IN p_op varchar(50), IN p_type varchar(50), IN p_code text)
BEGIN
  DECLARE v_kinds varchar(200);
  DECLARE v_list text;
  DECLARE v_n int DEFAULT 0;
  SET v_kinds = CASE p_op
    WHEN '出入库单更新' THEN '出入库单更新,入库单更新,出库单更新'
    WHEN '退货订单更新' THEN '退货订单更新,退货更新'
    WHEN '入库取消更新' THEN '入库取消,入库取消更新'
    WHEN '出入库单确认' THEN '出入库单确认,入库确认'
    ELSE p_op END;
  UPDATE wms_order o JOIN wms_interorder i ON i.订单编号 = o.订单编码 AND i.仓储类型 = o.仓储类型
    SET o.同步标记 = CASE WHEN p_op IN ('取消订单更新', '入库取消更新') THEN '已处理' WHEN p_op = '发货订单确认' THEN '已发货'
                        WHEN p_op = '出入库单确认' THEN '已完成' WHEN o.同步标记 = '已取消' THEN '已处理'
                        WHEN i.同步标识 NOT IN ('', '未导入', '已取消') THEN i.同步标识 ELSE '已导入' END,
        o.仓储订单编号 = IF(i.仓储编号 <> '', i.仓储编号, o.仓储订单编号),
        o.物流公司 = IF(i.物流公司 <> '', i.物流公司, o.物流公司), o.物流单号 = IF(i.物流单号 <> '', i.物流单号, o.物流单号)
    WHERE i.已应用 = 0 AND i.仓储类型 = p_type AND i.结果 = '成功' AND FIND_IN_SET(i.操作类型, v_kinds);
  SET v_n = v_n + ROW_COUNT();
  UPDATE wms_stock s JOIN wms_interorder i ON i.订单编号 = s.出入库单号 AND i.仓储类型 = s.仓储类型
    SET s.同步标记 = CASE WHEN p_op IN ('取消订单更新', '入库取消更新') THEN '已处理' WHEN p_op = '出入库单确认' THEN '已完成'
                        WHEN s.同步标记 = '已取消' THEN '已处理' WHEN i.同步标识 NOT IN ('', '未导入', '已取消') THEN i.同步标识 ELSE '已导入' END,
        s.仓储订单编号 = IF(i.仓储编号 <> '', i.仓储编号, s.仓储订单编号)
    WHERE i.已应用 = 0 AND i.仓储类型 = p_type AND i.结果 = '成功' AND FIND_IN_SET(i.操作类型, v_kinds);
  SET v_n = v_n + ROW_COUNT();
  UPDATE wms_return r JOIN wms_interorder i ON i.订单编号 = r.退货单号 AND i.仓储类型 = r.仓储类型
    SET r.同步标记 = CASE WHEN p_op = '出入库单确认' THEN '已完成' WHEN i.同步标识 NOT IN ('', '未导入', '已取消') THEN i.同步标识 ELSE '已导入' END
    WHERE i.已应用 = 0 AND i.仓储类型 = p_type AND i.结果 = '成功' AND FIND_IN_SET(i.操作类型, v_kinds);
  SET v_n = v_n + ROW_COUNT();
  UPDATE wms_interorder SET 已应用 = 1 WHERE 已应用 = 0 AND 仓储类型 = p_type AND FIND_IN_SET(操作类型, v_kinds);
  IF p_code <> '' THEN
    SET v_list = REPLACE(REPLACE(REPLACE(REPLACE(p_code, '''', ''), '(', ''), ')', ''), ' ', '');
    UPDATE wms_order SET 同步标记 = IF(同步标记 = '已取消', '已处理', '已导入')
      WHERE 仓储类型 = p_type AND FIND_IN_SET(订单编码, v_list) AND 同步标记 IN ('未导入', '已取消');
    SET v_n = v_n + ROW_COUNT();
  END IF;
  SELECT p_op AS 操作类型, v_n AS 更新条数;
END //
DELIMITER ;

-- ---------------------------------------------------------------------------------------------------------------
-- Partners, operations, warehouses (the keys point at the stand-ins of stubs/WmsPartners), shops, couriers.
INSERT INTO wms_provider (objjc, sortno) VALUES
('发网', 1), ('富勒', 2), ('伊藤忠', 3), ('京东', 4), ('酷武新', 5), ('物流宝', 6), ('厚德宝', 7), ('EMS', 8), ('科捷', 9), ('标杆物流', 10), ('百世', 11);

INSERT INTO wms_operation (objjc, AC0072, sortno) VALUES
('发网', '商品信息同步', 1), ('发网', '读取发货同步', 2), ('发网', '库存信息同步', 3), ('发网', '订单取消', 4),
('发网', '出入库单取消', 5), ('发网', '退货单同步', 6), ('发网', '库存信息查询', 7),
('富勒', '商品信息同步', 1), ('富勒', '读取发货同步', 2), ('富勒', '库存信息同步', 3), ('富勒', '退货单同步', 4), ('富勒', '其他出库单', 5),
('伊藤忠', '商品信息同步', 1), ('伊藤忠', '读取发货同步', 2), ('伊藤忠', '退货单同步', 3), ('伊藤忠', '其他出库单', 4),
('伊藤忠', '发货回传', 5), ('伊藤忠', '返厂回传', 6), ('伊藤忠', '退货回传', 7), ('伊藤忠', '日在库实绩', 8),
('京东', '商品信息同步', 1), ('京东', '读取发货同步', 2), ('京东', '获取发货订单', 3), ('京东', '库存信息同步', 4), ('京东', '获取库存同步', 5), ('京东', '订单取消', 6),
('酷武新', '商品信息同步', 1), ('酷武新', '读取发货同步', 2), ('酷武新', '库存信息同步', 3), ('酷武新', '入库取消', 4), ('酷武新', '退货入库单', 5),
('物流宝', '商品信息同步', 1), ('物流宝', '读取发货同步', 2), ('物流宝', '获取发货订单', 3), ('物流宝', '库存信息同步', 4), ('物流宝', '获取库存同步', 5),
('厚德宝', '商品信息同步', 1), ('厚德宝', '读取发货同步', 2), ('厚德宝', '库存信息同步', 3), ('厚德宝', '退货单同步', 4),
('EMS', '读取发货同步', 1), ('EMS', '库存信息同步', 2), ('EMS', '订单取消', 3),
('科捷', '商品信息同步', 1), ('科捷', '读取发货同步', 2), ('科捷', '库存信息同步', 3),
('标杆物流', '商品信息同步', 1), ('标杆物流', '读取发货同步', 2), ('标杆物流', '库存信息同步', 3), ('标杆物流', '订单取消', 4),
('标杆物流', '查询订单状态', 5), ('标杆物流', '查询库存状态', 6), ('标杆物流', '查询出库汇总', 7), ('标杆物流', '查询入库明细', 8), ('标杆物流', '查询出库明细', 9),
('百世', '库存信息同步', 1);

INSERT INTO wms_store (仓储, 库房, 库房编码, parentID, appKey, customer) VALUES
('发网', '发网上海仓', 'FW-SH01', 'FWMEMBER01', 'fwkey001', ''),
-- 富勒: SetKey1..4 = datahub user, password, customer id, warehouse id
('富勒', '富勒苏州仓', 'FLUSER01', 'flpass01', 'FLCUST01', 'FLWH01'),
-- 伊藤忠: SetKey1..3 = FTP server, user, password (files go to E_U, results come from Y_U)
('伊藤忠', '伊藤忠上海仓', '127.0.0.1:8906', 'itcftp', 'itcpass', ''),
-- 京东: SetKey1..4 = warehouse number, app_key, app secret, access token
('京东', '京东华东仓', 'JDWH01', 'JDAPPKEY01', 'jdsecret01', 'jdtoken01'),
-- 酷武新: the address and signing id come with each list row (columns URL, SignId)
('酷武新', '酷武新杭州仓', 'KW-HZ01', '', '', ''),
-- 物流宝: SetKey2..4 = app_key, app secret, session
('物流宝', '物流宝杭州仓', 'STORE_HZ01', 'WLBAPPKEY01', 'wlbsecret01', 'wlbsession01'),
-- 厚德宝: SetKey1..4 = warehouse code, storer id, sign key, interface address
('厚德宝', '厚德宝广州仓', 'HDB-WH01', 'HDBSTORER01', 'hdbkey01', 'http://127.0.0.1:8907/Interface/'),
-- EMS: SetKey1..4 = warehouse code, owner code, appkey, sign key
('EMS', 'EMS北京仓', 'EMS-BJ01', 'EMSOWNER01', 'EMSAPPKEY01', 'emskey01'),
-- 科捷: the customer and company ids come with each list row (CustID, CompID)
('科捷', '科捷南京仓', 'KJ-NJ01', '', '', ''),
-- 标杆物流: SetKey2/3 = BMLQuery login and password, SetKey4 = 标杆's customer code
('标杆物流', '标杆昆山仓', 'BG-KS01', 'BGLOGIN01', 'bgpwd01', 'BGCUST01'),
-- 百世: SetKey1..4 = warehouse code, partner id, partner key, customer code
('百世', '百世杭州仓', 'BS-HZ01', 'BSPARTNER01', 'bskey01', 'BSCUST01');

INSERT INTO wms_shop (objname) VALUES ('淘宝旗舰店'), ('京东专营店');

INSERT INTO wms_courier (快递代号, 快递名称, 仓储类型) VALUES
('SF', '顺丰速运', '物流宝'), ('YTO', '圆通速递', '物流宝'), ('EMS', 'EMS', '物流宝');

-- 发网 (FaWangOperation builds its XML from these columns)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('发网', '同步创建产品', 'wms_product', '条形码',
 '选择, 条形码, 产品名称, MemberNO, 仓库编号, newspuCode, 商品类型, 操作类型, 商品属性, 商品体积, 预警库存, 包装规格, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''未导入''', '', NULL),
('发网', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 收货人, 电话, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递代码, 店铺名称, 商品总金额, 代收付款, 单据备注, MemberNO, 仓库编号,
  ''N'' AS IsPaging, 订单编码 AS Uniqid, 1 AS CurrentPage, 1 AS TotalPage, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''未导入''', 'wms_order_item', '订单编码, SendType, 商品条形码, 产品名称, 发货数量, 销售单价'),
('发网', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, IF(出入库类别 = ''入库'', ''IN'', ''OUT'') AS ActionType, MemberNO, 仓库编号, ''N'' AS IsPaging, 出入库单号 AS Uniqid,
  1 AS CurrentPage, 1 AS TotalPage, 备注, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量, ''GOOD'' AS Status'),
('发网', '读取已取消订单', 'wms_order', '订单编码',
 '选择, 订单编码, MemberNO, 仓库编号, ''CANCEL'' AS infoType, 订单备注 AS infoContent, 订单备注, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''已取消''', '', NULL),
('发网', '读取出入库取消', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, IF(出入库类别 = ''入库'', ''IN'', ''OUT'') AS ActionType, MemberNO AS MemberNo, 仓库编号, 备注, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''已取消''', '', NULL),
('发网', '读取退货单', 'wms_return', '退货单号',
 '选择, 退货单号, 订单编码 AS 订单编号, 退回运单号, 退回快递公司, MemberNO, 仓库编号, 备注, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''未导入''', 'wms_return_item', '退货单号, 商品条形码, 产品名称, 退货数量'),
('发网', '库存查询', 'wms_product', '条形码',
 '选择, 条形码, 产品名称, MemberNO, 库存数, 可销售库存数, 备注, 操作结果, 错误信息',
 '同步标记 <> ''未导入''', '', NULL);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 商品类型, 商品属性, 包装规格, MemberNO, 仓库编号) VALUES
('发网', 'FW-SH01', '6901000000011', '棉质T恤 白色 M', '服装', '白色;M', '件', 'FWMEMBER01', 'FW-SH01'),
('发网', 'FW-SH01', '6901000000028', '棉质T恤 黑色 L', '服装', '黑色;L', '件', 'FWMEMBER01', 'FW-SH01'),
('发网', 'FW-SH01', '6901000000035', '帆布鞋 40码', '鞋', '40', '双', 'FWMEMBER01', 'FW-SH01');

INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 收货人, 电话, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递代码, 店铺名称, 商品总金额, MemberNO, 仓库编号) VALUES
('发网', 'FW-SH01', '未导入', 'FW-SO-1001', '张三', '021-5555001', '13800000001', '200000', '上海', '上海市', '浦东新区', '世纪大道100号', 'SF', '淘宝旗舰店', '138.00', 'FWMEMBER01', 'FW-SH01'),
('发网', 'FW-SH01', '未导入', 'FW-SO-1002', '李四', '', '13800000002', '310000', '浙江省', '杭州市', '西湖区', '文三路200号', 'YTO', '淘宝旗舰店', '89.00', 'FWMEMBER01', 'FW-SH01'),
('发网', 'FW-SH01', '已取消', 'FW-SO-0901', '王五', '', '13800000003', '100000', '北京', '北京市', '朝阳区', '建国路8号', 'SF', '淘宝旗舰店', '49.00', 'FWMEMBER01', 'FW-SH01');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('FW-SO-1001', '6901000000011', '棉质T恤 白色 M', '2', '49.00'),
('FW-SO-1001', '6901000000035', '帆布鞋 40码', '1', '40.00'),
('FW-SO-1002', '6901000000028', '棉质T恤 黑色 L', '1', '89.00'),
('FW-SO-0901', '6901000000011', '棉质T恤 白色 M', '1', '49.00');

INSERT INTO wms_stock (仓储类型, 库房编码, 同步标记, 出入库单号, 出入库类别, MemberNO, 仓库编号, 备注) VALUES
('发网', 'FW-SH01', '未导入', 'FW-IN-2001', '入库', 'FWMEMBER01', 'FW-SH01', '采购入库'),
('发网', 'FW-SH01', '未导入', 'FW-OUT-2002', '出库', 'FWMEMBER01', 'FW-SH01', '调拨出库'),
('发网', 'FW-SH01', '已取消', 'FW-IN-1901', '入库', 'FWMEMBER01', 'FW-SH01', '取消的入库单');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('FW-IN-2001', '6901000000011', '棉质T恤 白色 M', '50'),
('FW-IN-2001', '6901000000028', '棉质T恤 黑色 L', '30'),
('FW-OUT-2002', '6901000000011', '棉质T恤 白色 M', '5'),
('FW-IN-1901', '6901000000035', '帆布鞋 40码', '10');

INSERT INTO wms_return (仓储类型, 库房编码, 退货单号, 订单编码, 退回运单号, 退回快递公司, MemberNO, 仓库编号, 备注) VALUES
('发网', 'FW-SH01', 'FW-RT-3001', 'FW-SO-1001', 'SF1000000001', '顺丰速运', 'FWMEMBER01', 'FW-SH01', '尺码不合适');
INSERT INTO wms_return_item (退货单号, 商品条形码, 产品名称, 退货数量) VALUES
('FW-RT-3001', '6901000000011', '棉质T恤 白色 M', '1');

-- 富勒 (MivoRaOperation fills the datahub documents from the XML templates below)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('富勒', '同步创建产品', 'wms_product', '条形码', '选择, 条形码, 产品名称, 价格, 重量, 同步标记', '同步标记 = ''未导入''', '', NULL),
('富勒', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 收货人, 手机, 电话, 省, 市, 区县, 买家地址, 快递代码, 单据备注, 同步标记',
 '同步标记 IN (''未导入'', ''已取消'')', 'wms_order_item', '订单编码, 商品条形码, 产品名称, 发货数量, 销售单价'),
('富勒', '读取出入库单', 'wms_stock', '出入库单号', '选择, 出入库单号, 出入库类别, 备注, 同步标记',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价'),
('富勒', '读取退货单', 'wms_return', '退货单号', '选择, 退货单号 AS 订单编码, 订单编码 AS 原订单编码, 退回运单号, 退回快递公司, 备注, 同步标记',
 '同步标记 = ''未导入''', 'wms_return_item', '退货单号 AS 订单编码, 商品条形码, 产品名称, 退货数量 AS 发货数量');

INSERT INTO wms_xmltemp (objjc, AC0081, sortno, AI0028, AC0079, AC0080, AB0027, AB0028, AI0027) VALUES
('富勒', '同步商品信息wmsSkuInfo', 1, 1, 'wmsSkuInfo', '', 0, 1, 1),
('富勒', '同步商品信息wmsSkuInfo', 2, 2, 'wmsSkuHeaders', '', 1, 1, 1),
('富勒', '同步商品信息wmsSkuInfo', 3, 3, 'CUSTOMERID', 'FLCUST01', 0, 0, 1),
('富勒', '同步商品信息wmsSkuInfo', 4, 3, 'SKU', '条形码', 0, 0, 1),
('富勒', '同步商品信息wmsSkuInfo', 5, 3, 'DESCR_C', '产品名称', 0, 0, 1),
('富勒', '同步商品信息wmsSkuInfo', 6, 3, 'ACTIVE_FLAG', 'Y', 0, 0, 1),
('富勒', '同步商品信息wmsSkuInfo', 7, 3, 'PRICE', '价格', 0, 0, 1),
('富勒', '同步商品信息wmsSkuInfo', 8, 3, 'GROSSWEIGHT', '重量', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 1, 1, 'wmsSOInfo', '', 0, 1, 1),
('富勒', '同步发货单信息wmsSOInfo', 2, 2, 'wmsSOHeaders', '', 1, 1, 1),
('富勒', '同步发货单信息wmsSOInfo', 3, 3, 'CUSTOMERID', 'FLCUST01', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 4, 3, 'WAREHOUSEID', 'FLWH01', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 5, 3, 'ORDERNO', '订单编码', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 6, 3, 'ORDERTYPE', 'SO', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 7, 3, 'c_CONTACT', '收货人', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 8, 3, 'c_TEL1', '手机', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 9, 3, 'c_PROVINCE', '省', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 10, 3, 'c_CITY', '市', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 11, 3, 'c_ADDRESS1', '买家地址', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 12, 3, 'CARRIERID', '快递代码', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 13, 3, 'NOTES', '单据备注', 0, 0, 1),
('富勒', '同步发货单信息wmsSOInfo', 14, 3, 'detailsItem', '', 0, 1, 2),
('富勒', '同步发货单信息wmsSOInfo', 15, 4, 'SKU', '商品条形码', 0, 0, 2),
('富勒', '同步发货单信息wmsSOInfo', 16, 4, 'QTYORDERED', '发货数量', 0, 0, 2),
('富勒', '同步发货单信息wmsSOInfo', 17, 4, 'PRICE', '销售单价', 0, 0, 2),
('富勒', '出库wmsSOInfo', 1, 1, 'wmsSOInfo', '', 0, 1, 1),
('富勒', '出库wmsSOInfo', 2, 2, 'wmsSOHeaders', '', 1, 1, 1),
('富勒', '出库wmsSOInfo', 3, 3, 'CUSTOMERID', 'FLCUST01', 0, 0, 1),
('富勒', '出库wmsSOInfo', 4, 3, 'WAREHOUSEID', 'FLWH01', 0, 0, 1),
('富勒', '出库wmsSOInfo', 5, 3, 'ORDERNO', '出入库单号', 0, 0, 1),
('富勒', '出库wmsSOInfo', 6, 3, 'ORDERTYPE', 'TO', 0, 0, 1),
('富勒', '出库wmsSOInfo', 7, 3, 'NOTES', '备注', 0, 0, 1),
('富勒', '出库wmsSOInfo', 8, 3, 'detailsItem', '', 0, 1, 2),
('富勒', '出库wmsSOInfo', 9, 4, 'SKU', '商品条形码', 0, 0, 2),
('富勒', '出库wmsSOInfo', 10, 4, 'QTYORDERED', '库存数量', 0, 0, 2),
('富勒', '出库wmsSOInfo', 11, 4, 'PRICE', '商品单价', 0, 0, 2),
('富勒', '入库wmsASNInfo', 1, 1, 'wmsASNInfo', '', 0, 1, 1),
('富勒', '入库wmsASNInfo', 2, 2, 'wmsASNHeaders', '', 1, 1, 1),
('富勒', '入库wmsASNInfo', 3, 3, 'CUSTOMERID', 'FLCUST01', 0, 0, 1),
('富勒', '入库wmsASNInfo', 4, 3, 'WAREHOUSEID', 'FLWH01', 0, 0, 1),
('富勒', '入库wmsASNInfo', 5, 3, 'ASNNO', '出入库单号', 0, 0, 1),
('富勒', '入库wmsASNInfo', 6, 3, 'ASNTYPE', 'PO', 0, 0, 1),
('富勒', '入库wmsASNInfo', 7, 3, 'NOTES', '备注', 0, 0, 1),
('富勒', '入库wmsASNInfo', 8, 3, 'detailsItem', '', 0, 1, 2),
('富勒', '入库wmsASNInfo', 9, 4, 'SKU', '商品条形码', 0, 0, 2),
('富勒', '入库wmsASNInfo', 10, 4, 'EXPECTEDQTY', '库存数量', 0, 0, 2),
('富勒', '退货单wmsASNInfo', 1, 1, 'wmsASNInfo', '', 0, 1, 1),
('富勒', '退货单wmsASNInfo', 2, 2, 'wmsASNHeaders', '', 1, 1, 1),
('富勒', '退货单wmsASNInfo', 3, 3, 'CUSTOMERID', 'FLCUST01', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 4, 3, 'WAREHOUSEID', 'FLWH01', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 5, 3, 'ASNNO', '订单编码', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 6, 3, 'ASNTYPE', 'RT', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 7, 3, 'ASNREFERENCE1', '原订单编码', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 8, 3, 'NOTES', '备注', 0, 0, 1),
('富勒', '退货单wmsASNInfo', 9, 3, 'detailsItem', '', 0, 1, 2),
('富勒', '退货单wmsASNInfo', 10, 4, 'SKU', '商品条形码', 0, 0, 2),
('富勒', '退货单wmsASNInfo', 11, 4, 'EXPECTEDQTY', '发货数量', 0, 0, 2);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 价格, 重量) VALUES
('富勒', 'FLUSER01', '6902000000012', '保温杯 500ml', '59.00', '0.4'),
('富勒', 'FLUSER01', '6902000000029', '保温杯 350ml', '49.00', '0.3'),
('富勒', 'FLUSER01', '6902000000036', '', '19.00', '0.1');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码) VALUES
('富勒', 'FLUSER01', '未导入', 'FL-SO-1001', '赵六', '13900000001', '江苏省', '苏州市', '工业园区', '星湖街1号', 'SF'),
('富勒', 'FLUSER01', '未导入', 'FL-SO-1002', '钱七', '13900000002', '江苏省', '南京市', '鼓楼区', '中山路2号', 'YTO'),
('富勒', 'FLUSER01', '已取消', 'FL-SO-0901', '孙八', '13900000003', '江苏省', '无锡市', '滨湖区', '湖滨路3号', 'SF');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('FL-SO-1001', '6902000000012', '保温杯 500ml', '1', '59.00'),
('FL-SO-1001', '6902000000029', '保温杯 350ml', '2', '49.00'),
('FL-SO-1002', '6902000000029', '保温杯 350ml', '1', '49.00'),
('FL-SO-0901', '6902000000012', '保温杯 500ml', '1', '59.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('富勒', 'FLUSER01', 'FL-IN-2001', '入库', '采购入库'),
('富勒', 'FLUSER01', 'FL-OUT-2002', '出库', '退供应商');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价) VALUES
('FL-IN-2001', '6902000000012', '保温杯 500ml', '100', '30.00'),
('FL-IN-2001', '6902000000029', '保温杯 350ml', '80', '25.00'),
('FL-OUT-2002', '6902000000029', '保温杯 350ml', '5', '25.00');
INSERT INTO wms_return (仓储类型, 库房编码, 退货单号, 订单编码, 退回运单号, 退回快递公司, 备注) VALUES
('富勒', 'FLUSER01', 'FL-RT-3001', 'FL-SO-1001', 'SF2000000001', '顺丰速运', '质量问题');
INSERT INTO wms_return_item (退货单号, 商品条形码, 产品名称, 退货数量) VALUES
('FL-RT-3001', '6902000000012', '保温杯 500ml', '1');

-- 伊藤忠 (ItochuDAL writes \b-separated instruction files from these columns and exchanges them by FTP)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('伊藤忠', '同步创建产品', 'wms_product', '条形码', '选择, ''IMDN'' AS IMDN, 条形码, ''ITC'' AS Company, 产品名称, 品牌, ''Y'' AS Active, 同步标记',
 '同步标记 = ''未导入''', '', NULL),
('伊藤忠', '读取发货订单', 'wms_order', '订单编码',
 '选择, ''SHHDRDN'' AS SHHDRDNNEW, ''ITC-SH'' AS 仓库编码, 订单编码, ''ITC'' AS Company, 买家ID, 商品总金额, 收货人, ''中国'' AS 国家, 省, 市, 区县, 邮政编码,
  买家地址, 快递公司, 电话, 手机, 创建时间, ''B2C'' AS Process_Type, ''Y'' AS ALLOCATE_COMPLETE, ''SO'' AS Order_type, 同步标记',
 '同步标记 = ''未导入''', 'wms_order_item',
 '''SHDTLDN'' AS SHDTLDNNEW, 订单编码, ''0'' AS Interface_Record_ID, ''0'' AS ERP_Order_Line_Num, ''ITC'' AS 货主代码, 商品条形码, 产品名称, 销售单价, 发货数量, ''0'' AS User_der3'),
('伊藤忠', '读取退货单', 'wms_return', '退货单号',
 '选择, ''RCHDRRT'' AS RCHDRRTNEW, ''ITC-SH'' AS 仓库编码, 退货单号 AS 订单流水号, ''ITC'' AS 货主代码, 收货人, 省, 市, 区县, 邮政编码, 买家地址,
  退回运单号 AS 运单号, 电话, 手机, 订单编码, 退货单号, 退货单号 AS Source_ID, 同步标记',
 '同步标记 = ''未导入''', 'wms_return_item',
 '''RCDTLRT'' AS RCDTLDNNEW, 退货单号 AS 订单流水号, id AS 明细流水号, ''ITC'' AS 货主代码, 商品条形码, 产品名称, 商品单价, 退货数量 AS 库存数量, '''' AS 颜色, '''' AS 尺码,
  退货单号, (SELECT r.订单编码 FROM wms_return r WHERE r.退货单号 = wms_return_item.退货单号 LIMIT 1) AS 订单编码, 退货数量 AS 数量'),
('伊藤忠', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, ''SHHDRRT'' AS SHHDRRTNEW, ''ITC-SH'' AS 仓库编码, 出入库单号, 出入库单号 AS `Interface Record ID`, 出入库类别, ''ITC'' AS 货主代码, 收货人, ''中国'' AS 国家,
  省, 市, 区县, 邮政编码, 详细地址, 运输公司, ''RTV'' AS 出入库状态, ''Y'' AS 订单完全分配标识, ''RT'' AS 出入库类型, 同步标记',
 '同步标记 = ''未导入''', 'wms_stock_item', '''SHDTLRT'' AS SHDTLRTNEW, 出入库单号, ''ITC'' AS 货主代码, 商品条形码, 产品名称, 商品单价, 库存数量, 库存数量 AS 数量');

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 品牌) VALUES
('伊藤忠', '127.0.0.1:8906', '6903000000013', '纯棉毛巾', '织美'),
('伊藤忠', '127.0.0.1:8906', '6903000000020', '纯棉浴巾', '织美');
INSERT INTO wms_order (仓储类型, 库房编码, 订单编码, 买家ID, 收货人, 电话, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递公司, 商品总金额, 创建时间) VALUES
('伊藤忠', '127.0.0.1:8906', 'ITC-SO-1001', 'buyer01', '周九', '', '13700000001', '200001', '上海', '上海市', '黄浦区', '南京东路1号', 'EMS', '58.00', '2026-12-01 10:00:00'),
('伊藤忠', '127.0.0.1:8906', 'ITC-SO-1002', 'buyer02', '吴十', '', '13700000002', '', '上海', '上海市', '徐汇区', '漕溪北路2号', '圆通', '88.00', '2026-12-01 11:00:00');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('ITC-SO-1001', '6903000000013', '纯棉毛巾', '2', '29.00'),
('ITC-SO-1002', '6903000000020', '纯棉浴巾', '1', '88.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 收货人, 省, 市, 区县, 邮政编码, 详细地址, 运输公司) VALUES
('伊藤忠', '127.0.0.1:8906', 'ITC-OUT-2002', '出库', '织美工厂', '江苏省', '南通市', '通州区', '226300', '工业路9号', '德邦');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价) VALUES
('ITC-OUT-2002', '6903000000020', '纯棉浴巾', '3', '40.00');
INSERT INTO wms_return (仓储类型, 库房编码, 退货单号, 订单编码, 退回运单号, 收货人, 手机, 省, 市, 区县, 买家地址) VALUES
('伊藤忠', '127.0.0.1:8906', 'ITC-RT-3001', 'ITC-SO-1001', 'EMS3000000001', '周九', '13700000001', '上海', '上海市', '黄浦区', '南京东路1号');
INSERT INTO wms_return_item (退货单号, 商品条形码, 产品名称, 退货数量, 商品单价) VALUES
('ITC-RT-3001', '6903000000013', '纯棉毛巾', '1', '29.00');

-- 京东 (JDOperation reads these columns)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('京东', '同步创建产品', 'wms_product', '条形码', '选择, 条形码, 产品名称, ''EBU001'' AS 事业部编码, 同步标记, 操作结果', '同步标记 = ''未导入''', '', NULL),
('京东', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 收货人, 手机, 电话, 省, 市, 区县, 买家地址 AS 地址, ''JDSHOP01'' AS 店铺编码, ''EBU001'' AS 事业部编码, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_order_item', '订单编码, 商品条形码, 产品名称, 发货数量'),
('京东', '读取发货订单更新', 'wms_order', '订单编码', '选择, 订单编码, 仓储订单编号, 收货人, 同步标记, 物流公司, 物流单号, 操作结果', '同步标记 = ''已导入''', '', NULL),
('京东', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, ''EBU001'' AS 事业部编码, ''SUP001'' AS 供应商编码, 备注, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量'),
('京东', '获取出入库单', 'wms_stock', '出入库单号', '选择, 出入库单号, 仓储订单编号, 出入库类别, 同步标记, 操作结果', '同步标记 = ''已导入''', '', NULL),
('京东', '读取已取消订单', 'wms_order', '订单编码', '选择, 订单编码, 仓储订单编号, 同步标记, 操作结果', '同步标记 = ''已取消''', '', NULL);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称) VALUES
('京东', 'JDWH01', '6904000000014', '蓝牙耳机'),
('京东', 'JDWH01', '6904000000021', '充电宝 10000mAh');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 仓储订单编号, 收货人, 手机, 省, 市, 区县, 买家地址) VALUES
('京东', 'JDWH01', '未导入', 'JD-SO-1001', '', '郑一', '13600000001', '广东省', '广州市', '天河区', '天河路1号'),
('京东', 'JDWH01', '未导入', 'JD-SO-1002', '', '王二', '13600000002', '广东省', '深圳市', '南山区', '科技园2号'),
('京东', 'JDWH01', '未导入', 'JD-SO-1003', '', '冯三', '13600000003', '广东省', '佛山市', '禅城区', '祖庙路3号');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量) VALUES
('JD-SO-1001', '6904000000014', '蓝牙耳机', '1'),
('JD-SO-1002', '6904000000021', '充电宝 10000mAh', '2'),
('JD-SO-1003', '6904000000099', '未备案的商品', '1');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('京东', 'JDWH01', 'JD-IN-2001', '入库', '采购入库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('JD-IN-2001', '6904000000014', '蓝牙耳机', '200'),
('JD-IN-2001', '6904000000021', '充电宝 10000mAh', '150');

-- 酷武新 (KuWuNew fills the XML templates below; URL and SignId are read from the rows)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('酷武新', '同步创建产品', 'wms_product', '条形码',
 '选择, 条形码, 产品名称, 价格, 重量, 品牌, ''http://127.0.0.1:8908/kuwu/warehouse'' AS URL, ''kwsign01'' AS SignId, 同步标记, 操作结果',
 '同步标记 = ''未导入''', '', NULL),
('酷武新', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 订单编码 AS 订单编号, IF(同步标记 = ''已取消'', ''取消订单'', ''创建发货单'') AS 操作类型, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码, 订单备注,
  ''http://127.0.0.1:8908/kuwu/warehouse'' AS URL, ''kwsign01'' AS SignId, 同步标记, 操作结果',
 '同步标记 IN (''未导入'', ''已取消'')', 'wms_order_item', '订单编码, 商品条形码 AS Item_条形码, 发货数量 AS Item_商品数量, 销售单价 AS Item_单价'),
('酷武新', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, 备注, ''http://127.0.0.1:8908/kuwu/warehouse'' AS URL, ''kwsign01'' AS SignId, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 库存数量'),
('酷武新', '读取入库取消', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库单号 AS 订单编码, 备注, ''http://127.0.0.1:8908/kuwu/warehouse'' AS URL, ''kwsign01'' AS SignId, 同步标记, 操作结果',
 '同步标记 = ''已取消'' AND 出入库类别 = ''入库''', '', NULL),
('酷武新', '读取退货单', 'wms_return', '退货单号',
 '选择, 退货单号 AS 出入库单号, 订单编码, ''退货订单'' AS 操作类型, 退回运单号, ''http://127.0.0.1:8908/kuwu/warehouse'' AS URL, ''kwsign01'' AS SignId, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_return_item', '退货单号 AS 出入库单号, 商品条形码, 退货数量 AS 库存数量');

INSERT INTO wms_xmltemp (objjc, AC0081, sortno, AI0028, AC0079, AC0080, AB0027, AB0028, AI0027) VALUES
('酷武新', '商品信息同步RequestProductInfo', 1, 1, 'RequestProductInfo', '', 0, 1, 1),
('酷武新', '商品信息同步RequestProductInfo', 2, 2, 'SkuCode', '条形码', 0, 0, 1),
('酷武新', '商品信息同步RequestProductInfo', 3, 2, 'SkuName', '产品名称', 0, 0, 1),
('酷武新', '商品信息同步RequestProductInfo', 4, 2, 'Brand', '品牌', 0, 0, 1),
('酷武新', '商品信息同步RequestProductInfo', 5, 2, 'Price', '价格', 0, 0, 1),
('酷武新', '商品信息同步RequestProductInfo', 6, 2, 'Weight', '重量', 0, 0, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 1, 1, 'RequestPurchaseOrderInfo', '', 0, 1, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 2, 2, 'OrderCode', '出入库单号', 0, 0, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 3, 2, 'OrderType', 'PURCHASE', 0, 0, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 4, 2, 'Remark', '备注', 0, 0, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 5, 2, 'Items', '', 0, 1, 1),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 6, 3, 'Item', '', 1, 1, 2),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 7, 4, 'SkuCode', '商品条形码', 0, 0, 2),
('酷武新', '入库单接口RequestPurchaseOrderInfo', 8, 4, 'Qty', '库存数量', 0, 0, 2),
('酷武新', '入库单取消接口RequestCancelPurchaseOrderInfo', 1, 1, 'RequestCancelPurchaseOrderInfo', '', 0, 1, 1),
('酷武新', '入库单取消接口RequestCancelPurchaseOrderInfo', 2, 2, 'OrderCode', '出入库单号', 0, 0, 1),
('酷武新', '入库单取消接口RequestCancelPurchaseOrderInfo', 3, 2, 'Reason', '备注', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 1, 1, 'RequestOrderInfo', '', 0, 1, 1),
('酷武新', '发货单接口RequestOrderInfo', 2, 2, 'OrderCode', '订单编号', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 3, 2, 'Receiver', '收货人', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 4, 2, 'Mobile', '手机', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 5, 2, 'Province', '省', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 6, 2, 'City', '市', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 7, 2, 'Area', '区县', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 8, 2, 'Address', '买家地址', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 9, 2, 'ExpressCode', '快递代码', 0, 0, 1),
('酷武新', '发货单接口RequestOrderInfo', 10, 2, 'Items', '', 0, 1, 1),
('酷武新', '发货单接口RequestOrderInfo', 11, 3, 'Item', '', 1, 1, 2),
('酷武新', '发货单接口RequestOrderInfo', 12, 4, 'SkuCode', 'Item_条形码', 0, 0, 2),
('酷武新', '发货单接口RequestOrderInfo', 13, 4, 'Qty', 'Item_商品数量', 0, 0, 2),
('酷武新', '发货单接口RequestOrderInfo', 14, 4, 'Price', 'Item_单价', 0, 0, 2),
('酷武新', '发货单取消接口RequestCancelOrderInfo', 1, 1, 'RequestCancelOrderInfo', '', 0, 1, 1),
('酷武新', '发货单取消接口RequestCancelOrderInfo', 2, 2, 'OrderCode', '订单编号', 0, 0, 1),
('酷武新', '发货单取消接口RequestCancelOrderInfo', 3, 2, 'Reason', '订单备注', 0, 0, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 1, 1, 'RequestReturnOrderInfo', '', 0, 1, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 2, 2, 'ReturnCode', '出入库单号', 0, 0, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 3, 2, 'OrderCode', '订单编码', 0, 0, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 4, 2, 'LogisticsCode', '退回运单号', 0, 0, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 5, 2, 'Items', '', 0, 1, 1),
('酷武新', '退货单接口RequestReturnOrderInfo', 6, 3, 'Item', '', 1, 1, 2),
('酷武新', '退货单接口RequestReturnOrderInfo', 7, 4, 'SkuCode', '商品条形码', 0, 0, 2),
('酷武新', '退货单接口RequestReturnOrderInfo', 8, 4, 'Qty', '库存数量', 0, 0, 2);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 品牌, 价格) VALUES
('酷武新', 'KW-HZ01', '6905000000015', '运动水壶', '酷动', '39.00'),
('酷武新', 'KW-HZ01', '6905000000022', '瑜伽垫', '酷动', '99.00');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码, 订单备注) VALUES
('酷武新', 'KW-HZ01', '未导入', 'KW-SO-1001', '陈一', '13500000001', '浙江省', '杭州市', '上城区', '延安路1号', 'STO', ''),
('酷武新', 'KW-HZ01', '未导入', 'KW-SO-1002', '林二', '13500000002', '浙江省', '宁波市', '海曙区', '中山西路2号', 'STO', ''),
('酷武新', 'KW-HZ01', '已取消', 'KW-SO-0901', '何三', '13500000003', '浙江省', '温州市', '鹿城区', '五马街3号', 'STO', '买家申请取消');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('KW-SO-1001', '6905000000015', '运动水壶', '2', '39.00'),
('KW-SO-1002', '6905000000022', '瑜伽垫', '1', '99.00'),
('KW-SO-0901', '6905000000015', '运动水壶', '1', '39.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 同步标记, 出入库单号, 出入库类别, 备注) VALUES
('酷武新', 'KW-HZ01', '未导入', 'KW-IN-2001', '入库', '采购入库'),
('酷武新', 'KW-HZ01', '已取消', 'KW-IN-1901', '入库', '供应商缺货');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('KW-IN-2001', '6905000000015', '运动水壶', '60'),
('KW-IN-2001', '6905000000022', '瑜伽垫', '40'),
('KW-IN-1901', '6905000000022', '瑜伽垫', '10');
INSERT INTO wms_return (仓储类型, 库房编码, 退货单号, 订单编码, 退回运单号) VALUES
('酷武新', 'KW-HZ01', 'KW-RT-3001', 'KW-SO-1001', 'STO4000000001');
INSERT INTO wms_return_item (退货单号, 商品条形码, 产品名称, 退货数量) VALUES
('KW-RT-3001', '6905000000015', '运动水壶', '1');

-- 物流宝 (ClsWuliubaoWuliu sends the columns its field tables name: receiver/sender as the JSON the API takes)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('物流宝', '同步创建产品', 'wms_product', '条形码', '选择, 条形码, 产品名称, 重量, ''false'' AS SKU, 仓储产品序号, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''未导入''', '', NULL),
('物流宝', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 订单编码 AS 外部订单编码, 库房编码 AS 外部仓储系统库房, ''NORMAL_OUT'' AS 订单类型, ''TAOBAO_TRADE'' AS 订单来源, 仓储订单编号, 买家ID,
  CONCAT(''{"receiver_name":"'', 收货人, ''","receiver_mobile":"'', 手机, ''","receiver_province":"'', 省, ''","receiver_city":"'', 市,
         ''","receiver_area":"'', 区县, ''","receiver_address":"'', 买家地址, ''"}'') AS 收货人,
  ''{"sender_name":"好物旗舰店","sender_mobile":"057100000000"}'' AS 发货方信息, 快递代码, 同步标记, 操作结果, 错误信息',
 '同步标记 IN (''未导入'', ''已取消'')', 'wms_order_item',
 '订单编码, 商品条形码, 产品名称, 发货数量, 销售单价, ''NORMAL'' AS 库存类型, ''false'' AS 是否赠品,
  (SELECT p.仓储产品序号 FROM wms_product p WHERE p.仓储类型 = ''物流宝'' AND p.条形码 = wms_order_item.商品条形码 LIMIT 1) AS 仓储产品序号'),
('物流宝', '读取发货订单更新', 'wms_order', '订单编码',
 '选择, 订单编码, 仓储订单编号, 订单编码 AS 原始单号, '''' AS 快递代码, '''' AS 快递公司, '''' AS 单据状态, '''' AS 提示信息, 同步标记, 操作结果, 错误信息',
 '同步标记 = ''已导入''', '', NULL),
('物流宝', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, 库房编码 AS 仓储编码, IF(出入库类别 = ''入库'', ''PURCHASE_IN'', ''OTHER_OUT'') AS 订单类型, ''OTHER'' AS 订单来源, 仓储订单编号,
  ''{"receiver_name":"物流宝杭州仓"}'' AS 收货方信息, ''{"tms_company":"德邦物流"}'' AS 运输公司信息, 备注, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_stock_item',
 '出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价, ''NORMAL'' AS 库存类型,
  (SELECT p.仓储产品序号 FROM wms_product p WHERE p.仓储类型 = ''物流宝'' AND p.条形码 = wms_stock_item.商品条形码 LIMIT 1) AS 仓储产品序号'),
('物流宝', '获取出入库单', 'wms_stock', '出入库单号', '选择, 出入库单号, 仓储订单编号, 出入库类别, 同步标记, 操作结果', '同步标记 = ''已导入''', '', NULL);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 重量) VALUES
('物流宝', 'STORE_HZ01', '6906000000016', '陶瓷马克杯', '0.35'),
('物流宝', 'STORE_HZ01', '6906000000023', '玻璃水杯', '0.25');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 买家ID, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码) VALUES
('物流宝', 'STORE_HZ01', '未导入', 'WLB-SO-1001', 'tb_buyer01', '褚一', '13300000001', '浙江省', '杭州市', '滨江区', '网商路1号', 'SF'),
('物流宝', 'STORE_HZ01', '未导入', 'WLB-SO-1002', 'tb_buyer02', '卫二', '13300000002', '浙江省', '嘉兴市', '南湖区', '南湖路2号', 'SF'),
('物流宝', 'STORE_HZ01', '已取消', 'WLB-SO-0901', 'tb_buyer03', '蒋三', '13300000003', '浙江省', '湖州市', '吴兴区', '人民路3号', 'SF');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('WLB-SO-1001', '6906000000016', '陶瓷马克杯', '2', '25.00'),
('WLB-SO-1002', '6906000000023', '玻璃水杯', '3', '15.00'),
('WLB-SO-0901', '6906000000016', '陶瓷马克杯', '1', '25.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('物流宝', 'STORE_HZ01', 'WLB-IN-2001', '入库', '采购入库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价) VALUES
('WLB-IN-2001', '6906000000016', '陶瓷马克杯', '120', '10.00'),
('WLB-IN-2001', '6906000000023', '玻璃水杯', '90', '6.00');

-- 厚德宝 (ClsRenvivo fills the XML templates below)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('厚德宝', '同步创建产品', 'wms_product', '条形码', '选择, 条形码, 产品名称, 价格, 重量, 同步标记, 操作结果', '同步标记 = ''未导入''', '', NULL),
('厚德宝', '读取发货订单', 'wms_order', '订单编码', '选择, 订单编码, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码, 订单备注, 同步标记, 操作结果',
 '同步标记 IN (''未导入'', ''已取消'')', 'wms_order_item', '订单编码, 商品条形码, 产品名称, 发货数量, 销售单价'),
('厚德宝', '读取出入库单', 'wms_stock', '出入库单号', '选择, 出入库单号, 出入库类别, 备注, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量'),
('厚德宝', '读取退货单', 'wms_return', '退货单号', '选择, 退货单号 AS 出入库单号, 订单编码, 退回运单号, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_return_item', '退货单号 AS 出入库单号, 商品条形码, 产品名称, 退货数量 AS 库存数量');

INSERT INTO wms_xmltemp (objjc, AC0081, sortno, AI0028, AC0079, AC0080, AB0027, AB0028, AI0027) VALUES
('厚德宝', '商品信息同步SyncProductInfo', 1, 1, 'itemPush', '', 0, 1, 1),
('厚德宝', '商品信息同步SyncProductInfo', 2, 2, 'skuCode', '条形码', 0, 0, 1),
('厚德宝', '商品信息同步SyncProductInfo', 3, 2, 'name', '产品名称', 0, 0, 1),
('厚德宝', '商品信息同步SyncProductInfo', 4, 2, 'barCode', '条形码', 0, 0, 1),
('厚德宝', '商品信息同步SyncProductInfo', 5, 2, 'price', '价格', 0, 0, 1),
('厚德宝', '商品信息同步SyncProductInfo', 6, 2, 'weight', '重量', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 1, 1, 'deliveryOrder', '', 0, 1, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 2, 2, 'orderCode', '订单编码', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 3, 2, 'warehouseCode', 'warehouseCode', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 4, 2, 'receiverName', '收货人', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 5, 2, 'receiverMobile', '手机', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 6, 2, 'receiverProvince', '省', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 7, 2, 'receiverCity', '市', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 8, 2, 'receiverArea', '区县', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 9, 2, 'receiverAddress', '买家地址', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 10, 2, 'logisticsCode', '快递代码', 0, 0, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 11, 2, 'items', '', 0, 1, 1),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 12, 3, 'item', '', 1, 1, 2),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 13, 4, 'skuCode', '商品条形码', 0, 0, 2),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 14, 4, 'quantity', '发货数量', 0, 0, 2),
('厚德宝', '发货单信息同步接口SyncSalesOrderInfo', 15, 4, 'price', '销售单价', 0, 0, 2),
('厚德宝', '取消发货单信息同步接口SyncSalesOrderInfoCancel', 1, 1, 'deliveryOrderCancel', '', 0, 1, 1),
('厚德宝', '取消发货单信息同步接口SyncSalesOrderInfoCancel', 2, 2, 'orderCode', '订单编码', 0, 0, 1),
('厚德宝', '取消发货单信息同步接口SyncSalesOrderInfoCancel', 3, 2, 'warehouseCode', 'warehouseCode', 0, 0, 1),
('厚德宝', '取消发货单信息同步接口SyncSalesOrderInfoCancel', 4, 2, 'reason', '订单备注', 0, 0, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 1, 1, 'entryOrder', '', 0, 1, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 2, 2, 'entryOrderCode', '出入库单号', 0, 0, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 3, 2, 'warehouseCode', 'warehouseCode', 0, 0, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 4, 2, 'orderType', 'CGRK', 0, 0, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 5, 2, 'remark', '备注', 0, 0, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 6, 2, 'items', '', 0, 1, 1),
('厚德宝', '入库单信息同步接口SyncStoreIn', 7, 3, 'item', '', 1, 1, 2),
('厚德宝', '入库单信息同步接口SyncStoreIn', 8, 4, 'skuCode', '商品条形码', 0, 0, 2),
('厚德宝', '入库单信息同步接口SyncStoreIn', 9, 4, 'planQty', '库存数量', 0, 0, 2),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 1, 1, 'returnOrder', '', 0, 1, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 2, 2, 'returnOrderCode', '出入库单号', 0, 0, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 3, 2, 'preDeliveryOrderCode', '订单编码', 0, 0, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 4, 2, 'logisticsNo', '退回运单号', 0, 0, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 5, 2, 'warehouseCode', 'warehouseCode', 0, 0, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 6, 2, 'items', '', 0, 1, 1),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 7, 3, 'item', '', 1, 1, 2),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 8, 4, 'skuCode', '商品条形码', 0, 0, 2),
('厚德宝', '退货单信息同步接口SyncSaleOrderBack', 9, 4, 'planQty', '库存数量', 0, 0, 2);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 价格, 重量) VALUES
('厚德宝', 'HDB-WH01', '6907000000017', '竹制砧板', '45.00', '1.2'),
('厚德宝', 'HDB-WH01', '6907000000024', '不锈钢汤锅', '129.00', '2.0');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 收货人, 手机, 省, 市, 区县, 买家地址, 快递代码, 订单备注) VALUES
('厚德宝', 'HDB-WH01', '未导入', 'HDB-SO-1001', '沈一', '13200000001', '广东省', '广州市', '越秀区', '北京路1号', 'ZTO', ''),
('厚德宝', 'HDB-WH01', '未导入', 'HDB-SO-1002', '韩二', '13200000002', '广东省', '东莞市', '南城区', '鸿福路2号', 'ZTO', ''),
('厚德宝', 'HDB-WH01', '已取消', 'HDB-SO-0901', '杨三', '13200000003', '广东省', '珠海市', '香洲区', '情侣路3号', 'ZTO', '买家不要了');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('HDB-SO-1001', '6907000000017', '竹制砧板', '1', '45.00'),
('HDB-SO-1002', '6907000000024', '不锈钢汤锅', '1', '129.00'),
('HDB-SO-1002', '6907000000017', '竹制砧板', '2', '45.00'),
('HDB-SO-0901', '6907000000024', '不锈钢汤锅', '1', '129.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('厚德宝', 'HDB-WH01', 'HDB-IN-2001', '入库', '采购入库'),
('厚德宝', 'HDB-WH01', 'HDB-OUT-2002', '出库', '调拨出库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('HDB-IN-2001', '6907000000017', '竹制砧板', '80'),
('HDB-OUT-2002', '6907000000024', '不锈钢汤锅', '4');
INSERT INTO wms_return (仓储类型, 库房编码, 退货单号, 订单编码, 退回运单号) VALUES
('厚德宝', 'HDB-WH01', 'HDB-RT-3001', 'HDB-SO-1001', 'ZTO5000000001');
INSERT INTO wms_return_item (退货单号, 商品条形码, 产品名称, 退货数量) VALUES
('HDB-RT-3001', '6907000000017', '竹制砧板', '1');

-- EMS (EMSOperation builds its XML from these columns; items as ac0018/spuCode/itemCount/itemValue)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('EMS', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 订单种类, 订单编码 AS 参考订单号, IF(订单种类 = ''订单'', ''SO'', ''TO'') AS 订单类型, IF(订单种类 = ''订单'', ''销售出库'', ''调拨出库'') AS 出库单类型,
  快递代码, 快递公司, 买家ID AS 收货方编码, 收货人 AS 收货方名称, 收货人, 邮政编码, 电话, 手机, 省, 市, 区县, 买家地址 AS address, 代收付款 AS 代收金额, 店铺名称,
  ''淘宝'' AS 平台, ''NORMAL'' AS 发货模式, '''' AS 配送站点, 订单备注 AS 卖家备注, 商品总金额 AS 总金额, 单据备注 AS 备注, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_order_item', '订单编码 AS ac0018, 商品条形码 AS spuCode, 产品名称, 发货数量 AS itemCount, 销售单价 AS itemValue'),
('EMS', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, ''PO'' AS 入库单类型编码, ''采购入库'' AS 入库单类型名称, 订单编码, ''SUP01'' AS 发货方编码, 收货人 AS 发货方名称, 收货人 AS 发货方联系人,
  '''' AS 发货方联系电话, ''YTO'' AS 物流公司编码, '''' AS 运单号, 运输公司 AS 运输公司名称, '''' AS 发货时间, '''' AS 预计到达的时间, 备注, 同步标记, 操作结果',
 '同步标记 = ''未导入'' AND 出入库类别 = ''入库''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 商品条形码 AS 产品编码, 库存数量, 商品单价'),
('EMS', '读取已取消订单', 'wms_order', '订单编码', '选择, 订单编码, 同步标记, 操作结果', '同步标记 = ''已取消''', '', NULL);

INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 订单种类, 买家ID, 收货人, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递代码, 快递公司, 店铺名称, 商品总金额, 代收付款) VALUES
('EMS', 'EMS-BJ01', '未导入', 'EMS-SO-1001', '订单', 'buyer11', '秦一', '13100000001', '100010', '北京', '北京市', '东城区', '王府井大街1号', 'EMS', 'EMS', '京东专营店', '199.00', '0'),
('EMS', 'EMS-BJ01', '未导入', 'EMS-SO-1002', '订单', 'buyer12', '尤二', '13100000002', '300000', '天津', '天津市', '和平区', '南京路2号', 'EMS', 'EMS', '京东专营店', '88.00', '88.00'),
('EMS', 'EMS-BJ01', '未导入', 'EMS-TO-1003', '出库单', 'WH-TJ', '天津分仓', '13100000003', '300000', '天津', '天津市', '河西区', '友谊路3号', 'EMS', 'EMS', '', '0', '0'),
('EMS', 'EMS-BJ01', '未导入', 'EMS-SO-1004', '订单', 'buyer14', '许四', '13100000004', '050000', '河北省', '石家庄市', '长安区', '中山路4号', 'EMS', 'EMS', '京东专营店', '30.00', '0'),
('EMS', 'EMS-BJ01', '已取消', 'EMS-SO-0901', '订单', 'buyer19', '何九', '13100000009', '100020', '北京', '北京市', '朝阳区', '光华路9号', 'EMS', 'EMS', '京东专营店', '50.00', '0');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('EMS-SO-1001', '6908000000018', '电热水壶', '1', '199.00'),
('EMS-SO-1002', '6908000000025', '保鲜盒', '4', '22.00'),
('EMS-TO-1003', '6908000000018', '电热水壶', '10', '0'),
('EMS-SO-1004', '6908000000025', '保鲜盒', '1.5', '20.00'),
('EMS-SO-0901', '6908000000025', '保鲜盒', '1', '50.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 订单编码, 收货人, 运输公司, 备注) VALUES
('EMS', 'EMS-BJ01', 'EMS-IN-2001', '入库', '', '家电供应商', '圆通速递', '采购入库'),
('EMS', 'EMS-BJ01', 'EMS-IN-2002', '入库', '', '厨具供应商', '圆通速递', '采购入库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价) VALUES
('EMS-IN-2001', '6908000000018', '电热水壶', '50', '90.00'),
('EMS-IN-2002', '6908000000025', '保鲜盒', '200', '8.00');

-- 科捷 (FenroLioWuliu builds its XML from these columns; the province and city come out of 买家地址 with country.xml)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('科捷', '同步创建产品', 'wms_product', '条形码',
 '选择, ''KJCUST01'' AS CustID, ''KJCOMP01'' AS CompID, 产品编号, 产品名称, ''T01'' AS typeid, ''G01'' AS groupid, 重量, 价格, 规格, 颜色, 条形码, 同步标记, 操作结果',
 '同步标记 = ''未导入''', '', NULL),
('科捷', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, ''KJCUST01'' AS CustID, ''KJCOMP01'' AS CompID, ''V001'' AS VendeeCode, ''1000'' AS 来源计划点, ''A01'' AS 来源库存地, ''0'' AS 付款标记,
  商品总金额, 快递代码, 收货人, 邮政编码, 手机, 电话, 省, 市, 区县, 买家地址, ''本人签收'' AS 签收标准, 单据备注, 订单备注 AS 买家备注, 0 AS 订单行项目, 同步标记, 操作结果',
 '同步标记 IN (''未导入'', ''已取消'')', 'wms_order_item', '订单编码, 商品条形码, 产品名称, 销售单价, 发货数量, '''' AS item'),
('科捷', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, ''KJCUST01'' AS CustID, ''KJCOMP01'' AS CompID, 备注 AS 买家备注, 0 AS 订单行项目, ''2000'' AS 目的计划点, ''B01'' AS 目的库存地,
  ''1000'' AS 来源计划点, ''A01'' AS 来源库存地, 同步标记, 操作结果',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量');

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品编号, 产品名称, 重量, 价格, 规格, 颜色) VALUES
('科捷', 'KJ-NJ01', '6909000000019', 'KJP-001', '羽绒服 男款', '1.0', '599.00', 'L', '黑色'),
('科捷', 'KJ-NJ01', '6909000000026', 'KJP-002', '羽绒服 女款', '0.9', '559.00', 'M', '白色');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 收货人, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递代码, 商品总金额) VALUES
('科捷', 'KJ-NJ01', '未导入', 'KJ-SO-1001', '吕一', '13000000001', '210000', '江苏省', '南京市', '玄武区', '江苏省南京市玄武区中山路1号', 'SF', '599.00'),
('科捷', 'KJ-NJ01', '未导入', 'KJ-SO-1002', '施二', '13000000002', '200000', '上海市', '上海市', '浦东新区', '上海市浦东新区世纪大道2号', 'SF', '559.00'),
('科捷', 'KJ-NJ01', '未导入', 'KJ-SO-1003', '张三', '13000000003', '', '', '', '', '火星基地3号', 'SF', '599.00'),
('科捷', 'KJ-NJ01', '已取消', 'KJ-SO-0901', '孔九', '13000000009', '310000', '浙江省', '杭州市', '西湖区', '浙江省杭州市西湖区文三路9号', 'SF', '559.00');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('KJ-SO-1001', 'KJP-001', '羽绒服 男款', '1', '599.00'),
('KJ-SO-1002', 'KJP-002', '羽绒服 女款', '1', '559.00'),
('KJ-SO-1003', 'KJP-001', '羽绒服 男款', '1', '599.00'),
('KJ-SO-0901', 'KJP-002', '羽绒服 女款', '1', '559.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('科捷', 'KJ-NJ01', 'KJ-IN-2001', '入库', '采购入库'),
('科捷', 'KJ-NJ01', 'KJ-OUT-2002', '出库', '调拨出库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('KJ-IN-2001', 'KJP-001', '羽绒服 男款', '30'),
('KJ-IN-2001', 'KJP-002', '羽绒服 女款', '20'),
('KJ-OUT-2002', 'KJP-001', '羽绒服 男款', '2');

-- 标杆物流 (BiaoGan builds its XML from these columns; order lines as ac0018/spuCode/itemName/itemCount/itemValue)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('标杆物流', '同步创建产品', 'wms_product', '条形码', '选择, 条形码, 产品名称, 商品属性 AS `Desc`, '''' AS ALTERNATESKU1, '''' AS ALTERNATESKU2, 同步标记',
 '同步标记 = ''未导入''', '', NULL),
('标杆物流', '读取发货订单', 'wms_order', '订单编码',
 '选择, 订单编码, 库房编码 AS 外部仓储库房, IF(订单种类 = ''出库单'', ''DB'', ''XS'') AS 订单类型, 快递代码, ''SHOP01'' AS 店铺ID, 店铺名称, 买家ID, ''已付款'' AS 支付状态,
  创建时间, ''0'' AS 运费, 收货人, 邮政编码, 电话, 手机, 省, 市, 区县, 买家地址 AS address, 商品总金额 AS 总金额, 同步标记',
 '同步标记 = ''未导入''', 'wms_order_item', '订单编码 AS ac0018, 商品条形码 AS spuCode, 产品名称 AS itemName, 发货数量 AS itemCount, 销售单价 AS itemValue'),
('标杆物流', '读取出入库单', 'wms_stock', '出入库单号',
 '选择, 出入库单号, 出入库类别, 库房编码 AS 仓储编码, '''' AS 下单日期, '''' AS 到货日期, ''仓管员'' AS 经办人, 备注 AS BZ, 同步标记',
 '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价'),
('标杆物流', '读取已取消订单', 'wms_order', '订单编码', '选择, 订单编码, 收货人, 同步标记', '同步标记 = ''已取消''', '', NULL);

INSERT INTO wms_product (仓储类型, 库房编码, 条形码, 产品名称, 商品属性) VALUES
('标杆物流', 'BG-KS01', '6910000000015', '儿童积木', '300片'),
('标杆物流', 'BG-KS01', '6910000000022', '拼图', '1000片');
INSERT INTO wms_order (仓储类型, 库房编码, 同步标记, 订单编码, 订单种类, 买家ID, 收货人, 手机, 邮政编码, 省, 市, 区县, 买家地址, 快递代码, 店铺名称, 商品总金额, 创建时间) VALUES
('标杆物流', 'BG-KS01', '未导入', 'BG-SO-1001', '订单', 'buyer21', '曹一', '15800000001', '215300', '江苏省', '苏州市', '昆山市', '前进路1号', 'YTO', '淘宝旗舰店', '128.00', '2026-12-13 09:00:00'),
('标杆物流', 'BG-KS01', '未导入', 'BG-SO-1002', '出库单', 'WH-SH', '上海门店', '15800000002', '200000', '上海市', '上海市', '静安区', '南京西路2号', 'YTO', '淘宝旗舰店', '0', '2026-12-13 09:30:00'),
('标杆物流', 'BG-KS01', '已取消', 'BG-SO-0901', '订单', 'buyer29', '严九', '15800000009', '215000', '江苏省', '苏州市', '姑苏区', '观前街9号', 'YTO', '淘宝旗舰店', '99.00', '2026-12-12 20:00:00'),
('标杆物流', 'BG-KS01', '已取消', 'BG-SO-0902', '订单', 'buyer28', '华八', '15800000008', '215000', '江苏省', '苏州市', '吴中区', '东吴路8号', 'YTO', '淘宝旗舰店', '99.00', '2026-12-12 21:00:00');
INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES
('BG-SO-1001', '6910000000015', '儿童积木', '2', '64.00'),
('BG-SO-1002', '6910000000022', '拼图', '5', '0'),
('BG-SO-0901', '6910000000015', '儿童积木', '1', '99.00'),
('BG-SO-0902', '6910000000022', '拼图', '1', '99.00');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('标杆物流', 'BG-KS01', 'BG-IN-2001', '入库', '采购入库'),
('标杆物流', 'BG-KS01', 'BG-IN-2002', '入库', '采购入库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量, 商品单价) VALUES
('BG-IN-2001', '6910000000015', '儿童积木', '100', '30.00'),
('BG-IN-2002', '6910000000022', '拼图', '60', '20.00');

-- 百世 (ClsBaishiWuliuBLL sends each stock document as JSON bizData; BS-IN-2004 names an item 百世 does not have)
INSERT INTO wms_cols (仓储类型, 操作类型, 源表, 键, 列, 条件, 明细表, 明细列) VALUES
('百世', '读取出入库单', 'wms_stock', '出入库单号', '选择, 出入库单号, 出入库类别, 备注, 同步标记, 操作结果', '同步标记 = ''未导入''', 'wms_stock_item', '出入库单号, 商品条形码, 库存数量');
INSERT INTO wms_stock (仓储类型, 库房编码, 出入库单号, 出入库类别, 备注) VALUES
('百世', 'BS-HZ01', 'BS-IN-2001', '入库', '采购入库'),
('百世', 'BS-HZ01', 'BS-IN-2002', '入库', '采购入库'),
('百世', 'BS-HZ01', 'BS-OUT-2003', '出库', '调拨出库'),
('百世', 'BS-HZ01', 'BS-IN-2004', '入库', '新品入库');
INSERT INTO wms_stock_item (出入库单号, 商品条形码, 产品名称, 库存数量) VALUES
('BS-IN-2001', '6911000000011', '收纳箱', '20'),
('BS-IN-2001', '6911000000028', '晾衣架', '50'),
('BS-IN-2002', '6911000000028', '晾衣架', '30'),
('BS-OUT-2003', '6911000000011', '收纳箱', '4'),
('BS-IN-2004', '6911000000099', '未备案的商品', '10');
