-- MideNix: the WFP server side of the PDA scan check (MideNix.Server.DAL): packers, waybills and the
-- scans recorded against them (database demo000001, prefix mn_), and the catalog rows (Part 'MideNix')
-- of WT_USR_T1004_xx (picking/packing scans) and WT_USR_T1007_xx (inspection scans, packer list).
-- Re-runnable: drops and creates only its own tables and rows.
USE demo000001;

DROP TABLE IF EXISTS mn_packer;
CREATE TABLE mn_packer (
  工号 varchar(50) NOT NULL PRIMARY KEY,
  姓名 varchar(50) NOT NULL,
  岗位 varchar(20) NOT NULL,
  权限 int NOT NULL DEFAULT 1
);

DROP TABLE IF EXISTS mn_waybill;
CREATE TABLE mn_waybill (
  快递单号 varchar(50) NOT NULL PRIMARY KEY,
  订单编号 varchar(50) NOT NULL,
  二次分拣单号 varchar(50) NULL,
  快递公司 varchar(50) NULL
);

DROP TABLE IF EXISTS mn_scan;
CREATE TABLE mn_scan (
  objid int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  快递单号 varchar(50) NOT NULL,
  配货员 varchar(50) NOT NULL,
  类型 varchar(20) NOT NULL,
  扫描时间 datetime NOT NULL,
  操作员 varchar(50) NULL,
  备注 varchar(200) NULL,
  UNIQUE KEY uq_scan (快递单号, 类型)
);

INSERT INTO mn_packer (工号, 姓名, 岗位, 权限) VALUES
('edb_c001', '演示分销商', '主管', 1), ('PH001', '周配货', '配货员', 1), ('PH002', '吴打包', '打包员', 1), ('PH009', '郑离职', '配货员', 0);
INSERT INTO mn_waybill (快递单号, 订单编号, 二次分拣单号, 快递公司) VALUES
('SF1000000001', 'DD0001', 'FJ001', '顺丰速运'), ('YT2000000002', 'DD0002', 'FJ001', '圆通速递'), ('SF1000000003', 'DD0003', 'FJ002', '顺丰速运');

DELETE FROM wfpserver.sys_catalog WHERE Part = 'MideNix';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T1004_10', 'Select',
 'SELECT 工号, 姓名, 岗位 FROM AGT_TRAD.mn_packer WHERE 工号 = @WFPUSER AND 权限 = 1',
 'MideNix', '配货扫描权限:有权限时返回该工号'),
('WT_USR_T1004_02', 'Select',
 'INSERT IGNORE INTO AGT_TRAD.mn_scan (快递单号, 配货员, 类型, 扫描时间, 操作员) SELECT w.快递单号, p.工号, ''配货'', NOW(), @SYSUser FROM AGT_TRAD.mn_waybill w JOIN AGT_TRAD.mn_packer p ON p.工号 = @wfpuser AND p.权限 = 1 WHERE w.快递单号 = @WFPFilter; SELECT @WFPFilter AS 快递单号, @wfpuser AS 配货员, CASE WHEN ROW_COUNT() > 0 THEN ''扫描成功'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_waybill WHERE 快递单号 = @WFPFilter) THEN ''快递单号不存在'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_packer WHERE 工号 = @wfpuser AND 权限 = 1) THEN ''配货员无效'' ELSE CONCAT(''重复扫描:'', (SELECT 配货员 FROM AGT_TRAD.mn_scan WHERE 快递单号 = @WFPFilter AND 类型 = ''配货'')) END AS 结果',
 'MideNix', '记录配货扫描(wfpuser配货员,WFPFilter快递单号)'),
('WT_USR_T1004_08', 'Select',
 'SELECT 快递单号, 订单编号, 快递公司 FROM AGT_TRAD.mn_waybill WHERE 快递单号 = @WFPFilter; INSERT IGNORE INTO AGT_TRAD.mn_scan (快递单号, 配货员, 类型, 扫描时间, 操作员) SELECT w.快递单号, p.工号, ''打包'', NOW(), @SYSUser FROM AGT_TRAD.mn_waybill w JOIN AGT_TRAD.mn_packer p ON p.工号 = @wfpuser AND p.权限 = 1 WHERE w.快递单号 = @WFPFilter; SELECT @WFPFilter AS 快递单号, @wfpuser AS 配货员, CASE WHEN ROW_COUNT() > 0 THEN ''扫描成功'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_waybill WHERE 快递单号 = @WFPFilter) THEN ''快递单号不存在'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_packer WHERE 工号 = @wfpuser AND 权限 = 1) THEN ''打包员无效'' ELSE ''重复扫描'' END AS 结果',
 'MideNix', '记录打包扫描:第一个结果为运单,第二个为扫描结果'),
('WT_USR_T1004_04', 'Select',
 'SELECT s.快递单号, w.订单编号, s.配货员, p.姓名, s.类型, s.扫描时间, s.备注 FROM AGT_TRAD.mn_scan s JOIN AGT_TRAD.mn_waybill w ON w.快递单号 = s.快递单号 LEFT JOIN AGT_TRAD.mn_packer p ON p.工号 = s.配货员 WHERE s.类型 IN (''配货'', ''打包'') AND s.扫描时间 >= COALESCE(STR_TO_DATE(@开始时间, ''%m/%d/%Y %H:%i:%s''), STR_TO_DATE(@开始时间, ''%Y/%c/%e %H:%i:%s''), CAST(@开始时间 AS DATETIME)) AND s.扫描时间 <= CAST(@结束时间 AS DATETIME) AND (IFNULL(@查询类型, '''') IN ('''', ''全部'') OR s.类型 = @查询类型) AND (IFNULL(@配货员, '''') = '''' OR s.配货员 = @配货员) AND (IFNULL(@快递单号, '''') = '''' OR s.快递单号 = @快递单号) AND (IFNULL(@备注, '''') = '''' OR s.备注 LIKE CONCAT(''%'', @备注, ''%'')) ORDER BY s.扫描时间, s.objid',
 'MideNix', '查询配货/打包扫描(开始时间,结束时间,查询类型,配货员,备注,快递单号)'),
('WT_USR_T1004_06', 'Select',
 'SELECT w.二次分拣单号, w.快递单号, w.订单编号, w.快递公司, s.配货员 FROM AGT_TRAD.mn_waybill w LEFT JOIN AGT_TRAD.mn_scan s ON s.快递单号 = w.快递单号 AND s.类型 = ''配货'' WHERE w.二次分拣单号 = @二次分拣单号 ORDER BY w.快递单号',
 'MideNix', '二次分拣单号下的运单'),
('WT_USR_T1007_02', 'Select',
 'SELECT 快递单号, 订单编号, 快递公司 FROM AGT_TRAD.mn_waybill WHERE 快递单号 = @WFPFilter; INSERT IGNORE INTO AGT_TRAD.mn_scan (快递单号, 配货员, 类型, 扫描时间, 操作员) SELECT w.快递单号, p.工号, ''验货'', NOW(), @SYSUser FROM AGT_TRAD.mn_waybill w JOIN AGT_TRAD.mn_packer p ON p.工号 = @wfpuser AND p.权限 = 1 WHERE w.快递单号 = @WFPFilter; SELECT @WFPFilter AS 快递单号, @wfpuser AS 配货员, CASE WHEN ROW_COUNT() > 0 THEN ''扫描成功'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_waybill WHERE 快递单号 = @WFPFilter) THEN ''快递单号不存在'' WHEN NOT EXISTS (SELECT 1 FROM AGT_TRAD.mn_packer WHERE 工号 = @wfpuser AND 权限 = 1) THEN ''验货员无效'' ELSE ''重复扫描'' END AS 结果',
 'MideNix', '记录验货扫描:第一个结果为运单,第二个为扫描结果'),
('WT_USR_T1007_04', 'Select',
 'SELECT s.快递单号, w.订单编号, s.配货员, p.姓名, s.类型, s.扫描时间, s.备注 FROM AGT_TRAD.mn_scan s JOIN AGT_TRAD.mn_waybill w ON w.快递单号 = s.快递单号 LEFT JOIN AGT_TRAD.mn_packer p ON p.工号 = s.配货员 WHERE s.类型 = ''验货'' AND s.扫描时间 >= COALESCE(STR_TO_DATE(@开始时间, ''%m/%d/%Y %H:%i:%s''), STR_TO_DATE(@开始时间, ''%Y/%c/%e %H:%i:%s''), CAST(@开始时间 AS DATETIME)) AND s.扫描时间 <= CAST(@结束时间 AS DATETIME) AND (IFNULL(@配货员, '''') = '''' OR s.配货员 = @配货员) AND (IFNULL(@快递单号, '''') = '''' OR s.快递单号 = @快递单号) AND (IFNULL(@备注, '''') = '''' OR s.备注 LIKE CONCAT(''%'', @备注, ''%'')) ORDER BY s.扫描时间, s.objid',
 'MideNix', '查询验货扫描(开始时间,结束时间,配货员,备注,快递单号)'),
('WT_USR_T1007_06', 'Select',
 'SELECT 工号, 姓名, 岗位 FROM AGT_TRAD.mn_packer WHERE 权限 = 1 AND (@WFPUSER IS NULL OR 工号 = @WFPUSER) ORDER BY 工号',
 'MideNix', '有权限的员工:带WFPUSER时为该工号的权限检查,不带时为配货员列表');
