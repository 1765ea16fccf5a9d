-- SelnoTo (waybill reconciliation): the waybills to reconcile (demo000001.st_waybill) and the two catalog rows the
-- BLLs ask for: WT_USR_T3004_12 (SystemShowServerBLL.SelectMenuList: the code lists of the screen) and WT_USR_T3004_14
-- (WFPUSER_T0404ServerBLL.SelectOrderListBys: waybills by date range, number, courier and states). Re-runnable.
CREATE DATABASE IF NOT EXISTS demo000001 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE demo000001;

DROP TABLE IF EXISTS st_code, st_waybill;
CREATE TABLE st_code (
  codeset  varchar(20) NOT NULL,
  sort     int NOT NULL,
  objname  varchar(30) NOT NULL,
  objjc    varchar(30) NOT NULL,
  PRIMARY KEY (codeset, sort)
);
INSERT INTO st_code VALUES
('日期类型', 1, '发货日期', '发货日期'), ('日期类型', 2, '对账日期', '对账日期'),
('快递公司', 0, '', '全部'), ('快递公司', 1, 'SF', '顺丰速运'), ('快递公司', 2, 'YTO', '圆通速递'), ('快递公司', 3, 'ZTO', '中通快递'),
('对账状态', 0, '', '全部'), ('对账状态', 1, '未对账', '未对账'), ('对账状态', 2, '已对账', '已对账'), ('对账状态', 3, '有差异', '有差异'),
('记账状态', 0, '', '全部'), ('记账状态', 1, '未记账', '未记账'), ('记账状态', 2, '已记账', '已记账');

CREATE TABLE st_waybill (
  快递单号   varchar(30) PRIMARY KEY,
  快递公司   varchar(20) NOT NULL,
  订单编号   varchar(30) NOT NULL,
  收货人     varchar(50) NOT NULL,
  重量       decimal(10,2) NOT NULL,
  运费       decimal(10,2) NOT NULL,
  对账运费   decimal(10,2) NULL,
  对账状态   varchar(10) NOT NULL DEFAULT '未对账',
  记账状态   varchar(10) NOT NULL DEFAULT '未记账',
  发货日期   datetime NOT NULL,
  对账日期   datetime NULL
);
INSERT INTO st_waybill VALUES
('SF1000000101', 'SF', 'VV2026101', '李明', 1.20, 12.00, 12.00, '已对账', '已记账', NOW() - INTERVAL 6 DAY, NOW() - INTERVAL 2 DAY),
('SF1000000102', 'SF', 'VV2026102', '王芳', 0.80, 12.00, 14.00, '有差异', '未记账', NOW() - INTERVAL 5 DAY, NOW() - INTERVAL 1 DAY),
('YTO100000103', 'YTO', 'VV2026103', '赵强', 2.50, 8.00, NULL, '未对账', '未记账', NOW() - INTERVAL 3 DAY, NULL),
('ZTO100000104', 'ZTO', 'VV2026104', '孙丽', 0.50, 6.00, NULL, '未对账', '未记账', NOW() - INTERVAL 1 DAY, NULL),
('SF1000000105', 'SF', 'VV2026105', '周杰', 3.10, 18.00, NULL, '未对账', '未记账', NOW() - INTERVAL 40 DAY, NULL);

USE wfpserver;
DELETE FROM sys_catalog WHERE Part = 'SelnoTo';
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T3004_12', 'Select',
 'SELECT objname, objjc FROM AGT_TRAD.st_code WHERE codeset = ''日期类型'' ORDER BY sort;
  SELECT objname, objjc FROM AGT_TRAD.st_code WHERE codeset = ''快递公司'' ORDER BY sort;
  SELECT objname, objjc FROM AGT_TRAD.st_code WHERE codeset = ''对账状态'' ORDER BY sort;
  SELECT objname, objjc FROM AGT_TRAD.st_code WHERE codeset = ''记账状态'' ORDER BY sort',
 'SelnoTo', 'code lists of the reconciliation screen: 日期类型, 快递公司, 对账状态, 记账状态'),
('WT_USR_T3004_14', 'Select',
 'SELECT 快递单号, 快递公司, 订单编号, 收货人, 重量, 运费, 对账运费, 对账状态, 记账状态, 发货日期, 对账日期 FROM (
    SELECT w.*, ROW_NUMBER() OVER (ORDER BY w.发货日期 DESC, w.快递单号) AS rn FROM AGT_TRAD.st_waybill w
    WHERE (CASE WHEN @日期类型 = ''对账日期'' THEN w.对账日期 ELSE w.发货日期 END)
          BETWEEN TIMESTAMP(@开始日期, MAKETIME(IFNULL(@开始时, 0), IFNULL(@开始分, 0), IFNULL(@开始秒, 0)))
              AND TIMESTAMP(@结束日期, MAKETIME(IFNULL(@结束时, 23), IFNULL(@结束分, 59), IFNULL(@结束秒, 59)))
      AND (IFNULL(@快递单号, '''') = '''' OR w.快递单号 LIKE CONCAT(''%'', @快递单号, ''%''))
      AND (IFNULL(@快递公司, '''') = '''' OR w.快递公司 = @快递公司)
      AND (IFNULL(@对账状态, '''') = '''' OR w.对账状态 = @对账状态)
      AND (IFNULL(@记账状态, '''') = '''' OR w.记账状态 = @记账状态)) t
  WHERE rn <= IF(IFNULL(@显示条数, '''') REGEXP ''^[0-9]+$'', CAST(@显示条数 AS UNSIGNED), 500)
  ORDER BY rn',
 'SelnoTo', 'waybills to reconcile by date range (date + hour/minute/second), number, courier, states; at most 显示条数');
