-- TALVENO: the WFP server side of the TALVENO local cache (SQLite) sync and the express outer-print helper.
-- Business tables (database demo000001, prefix tv_) hold what the server hands out; catalog rows (Part
-- 'TALVENO') answer the WT_USR_T0904_xx sync queries of AllWaitingSynchronizationDataServerDAL, the
-- WT_USR_T0304_xx product checks of WFPUSER_T0304ServerDAL and the WT_USR_T0935_xx outer-print queries.
-- A sync query gets the client's highest local rowver as the uploaded table tempinto (column rowver) and
-- returns the rows changed after it. Re-runnable: drops and creates only its own tables and rows.
USE demo000001;

DROP TABLE IF EXISTS tv_wfpcode_td0552;
CREATE TABLE tv_wfpcode_td0552 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0501;
CREATE TABLE tv_wfpcode_td0501 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0006;
CREATE TABLE tv_wfpcode_td0006 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0422;
CREATE TABLE tv_wfpuser_t0422 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0424;
CREATE TABLE tv_wfpuser_t0424 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0423;
CREATE TABLE tv_wfpuser_t0423 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0527;
CREATE TABLE tv_wfpuser_t0527 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0601;
CREATE TABLE tv_wfpcode_td0601 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0502;
CREATE TABLE tv_wfpcode_td0502 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_c0101;
CREATE TABLE tv_wfpuser_c0101 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_c0110;
CREATE TABLE tv_wfpuser_c0110 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0701;
CREATE TABLE tv_wfpuser_t0701 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0702;
CREATE TABLE tv_wfpuser_t0702 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0703;
CREATE TABLE tv_wfpuser_t0703 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t1121;
CREATE TABLE tv_wfpuser_t1121 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0504;
CREATE TABLE tv_wfpcode_td0504 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t1304;
CREATE TABLE tv_wfpuser_t1304 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1321;
CREATE TABLE tv_wfpcode_td1321 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1322;
CREATE TABLE tv_wfpcode_td1322 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1323;
CREATE TABLE tv_wfpcode_td1323 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1324;
CREATE TABLE tv_wfpcode_td1324 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1325;
CREATE TABLE tv_wfpcode_td1325 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1326;
CREATE TABLE tv_wfpcode_td1326 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1327;
CREATE TABLE tv_wfpcode_td1327 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1328;
CREATE TABLE tv_wfpcode_td1328 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td1329;
CREATE TABLE tv_wfpcode_td1329 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0102;
CREATE TABLE tv_wfpuser_t0102 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  EC0139 varchar(100) NULL,
  EC0150 varchar(100) NULL,
  AC0001 varchar(100) NULL,
  AD0552 varchar(100) NULL,
  AD0501 varchar(100) NULL,
  EC0514 varchar(100) NULL,
  AM0001 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0114;
CREATE TABLE tv_wfpuser_t0114 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0011 varchar(100) NULL,
  EC0139 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0106;
CREATE TABLE tv_wfpuser_t0106 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  EC0139 varchar(100) NULL,
  AD0506 varchar(100) NULL,
  AD0502 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0107;
CREATE TABLE tv_wfpuser_t0107 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  EC0139 varchar(100) NULL,
  AD0506 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0110;
CREATE TABLE tv_wfpuser_t0110 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  EC0139 varchar(100) NULL,
  AC0016 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0401;
CREATE TABLE tv_wfpuser_t0401 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  AC0016 varchar(100) NULL,
  AC0017 varchar(100) NULL,
  ED1000 varchar(100) NULL,
  TI0025 int NULL,
  AB0007 tinyint(1) NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS tv_wfpuser_t1104;
CREATE TABLE tv_wfpuser_t1104 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0011 varchar(100) NULL,
  AC0016 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t1113;
CREATE TABLE tv_wfpuser_t1113 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0011 varchar(100) NULL,
  AD0006 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t1109;
CREATE TABLE tv_wfpuser_t1109 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0011 varchar(100) NULL,
  AD0527 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t1301;
CREATE TABLE tv_wfpuser_t1301 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL,
  parentid int NULL,
  AC0016 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0301;
CREATE TABLE tv_wfpuser_t0301 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TI0106 varchar(100) NULL,
  AC0011 varchar(100) NULL,
  EC0104 varchar(100) NULL,
  AC0012 varchar(100) NULL,
  Objdatetime datetime NULL,
  AM0006 decimal(18,2) NULL,
  AM0007 decimal(18,2) NULL,
  AC0013 varchar(100) NULL,
  AB0002 tinyint(1) NOT NULL DEFAULT 0,
  AM0008 decimal(18,2) NULL,
  AM0009 decimal(18,2) NULL,
  AD0520 varchar(100) NULL,
  AD2503 varchar(100) NULL,
  Objpy varchar(100) NULL,
  Memo varchar(100) NULL,
  TD0502 varchar(100) NULL,
  ad0521 varchar(100) NULL,
  TD1408 varchar(100) NULL,
  TD0521 varchar(100) NULL,
  AI0520 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0304;
CREATE TABLE tv_wfpuser_t0304 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TI0106 varchar(100) NULL,
  TC0013 varchar(100) NULL,
  EC0123 varchar(100) NULL,
  AC2037 varchar(100) NULL,
  AM0010 decimal(18,2) NULL,
  AM0025 decimal(18,2) NULL,
  AD0001 decimal(18,2) NULL,
  AC0534 varchar(100) NULL,
  TD0522 varchar(100) NULL,
  AI0034 int NULL,
  tb0042 tinyint(1) NOT NULL DEFAULT 0,
  TD0550 varchar(100) NULL,
  TD0551 varchar(100) NULL,
  AM0004 decimal(18,2) NULL,
  TI0005 int NULL,
  TI0023 int NULL,
  ED1016 varchar(100) NULL,
  TI0014 int NULL,
  AM0016 decimal(18,2) NULL,
  AC0014 varchar(100) NULL,
  AC0015 varchar(100) NULL,
  AI2038 int NULL,
  AI2039 int NULL,
  AI2040 int NULL,
  AQ2041 datetime NULL,
  ai0011 int NULL,
  AI0012 int NULL,
  TC0149 varchar(100) NULL,
  TC0150 varchar(100) NULL,
  TC0151 varchar(100) NULL,
  TC0152 varchar(100) NULL,
  TC0153 varchar(100) NULL,
  TC0154 varchar(100) NULL,
  TC0155 varchar(100) NULL,
  TC0156 varchar(100) NULL,
  TC0157 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0310;
CREATE TABLE tv_wfpuser_t0310 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0013 varchar(100) NULL,
  AC0016 varchar(100) NULL,
  TN0010 decimal(18,2) NULL,
  TN0014 decimal(18,2) NULL,
  AI0018 decimal(18,2) NULL,
  TI0085 decimal(18,2) NULL,
  TD0031 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0549;
CREATE TABLE tv_wfpcode_td0549 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL,
  AC0016 varchar(100) NULL,
  AI0003 int NULL,
  AI0004 int NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0306;
CREATE TABLE tv_wfpuser_t0306 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0013 varchar(100) NULL,
  TC0117 varchar(100) NULL,
  ai0031 int NULL
);

DROP TABLE IF EXISTS tv_wfpuser_c0102;
CREATE TABLE tv_wfpuser_c0102 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  objjc varchar(100) NULL,
  `分类编号` varchar(100) NULL,
  `账号` varchar(100) NULL,
  `添加人` varchar(100) NULL,
  `添加时间` varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0101;
CREATE TABLE tv_wfpuser_t0101 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL,
  AM0043 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpcode_td0510;
CREATE TABLE tv_wfpcode_td0510 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  Objname varchar(100) NULL,
  Objjc varchar(100) NULL,
  EM0949 decimal(18,2) NULL,
  TN0030 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_c1103;
CREATE TABLE tv_wfpuser_c1103 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  `会员卡号` varchar(100) NULL,
  `密码` varchar(100) NULL,
  `客户收货人` varchar(100) NULL,
  `客户编码` varchar(100) NULL,
  `客户名称` varchar(100) NULL,
  `积分` decimal(18,2) NULL,
  `预付款余额` decimal(18,2) NULL,
  `客户类别` varchar(100) NULL,
  `客户等级` varchar(100) NULL,
  `手机` varchar(100) NULL,
  `联系电话` varchar(100) NULL,
  `省` varchar(100) NULL,
  `市` varchar(100) NULL,
  `县区` varchar(100) NULL,
  `收货地址` varchar(100) NULL,
  `邮编` varchar(100) NULL,
  `买家ID` varchar(100) NULL,
  `所属经销商` varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0314;
CREATE TABLE tv_wfpuser_t0314 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0013 varchar(100) NULL,
  TC0186 varchar(100) NULL,
  TM0044 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0316;
CREATE TABLE tv_wfpuser_t0316 (
  objid int NOT NULL PRIMARY KEY,
  rowver bigint NOT NULL DEFAULT 0,
  TC0013 varchar(100) NULL,
  AD0502 varchar(100) NULL,
  TM0044 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0404;
CREATE TABLE tv_wfpuser_t0404 (
  ROWVER varchar(100) NULL,
  AC0550 varchar(100) NULL,
  AC0018 varchar(100) NULL,
  EC0139 varchar(100) NULL,
  AD0502 varchar(100) NULL,
  AC0016 varchar(100) NULL,
  EM0945 decimal(18,2) NULL,
  AM0030 decimal(18,2) NULL,
  TM0034 decimal(18,2) NULL,
  AM0060 decimal(18,2) NULL,
  EM0934 decimal(18,2) NULL,
  ED1011 varchar(100) NULL,
  TC0262 varchar(100) NULL,
  AB0003 varchar(100) NULL,
  AM0008 decimal(18,2) NULL,
  TM0021 decimal(18,2) NULL,
  EM0949 decimal(18,2) NULL,
  TM0067 decimal(18,2) NULL,
  TC0348 varchar(100) NULL,
  AC0020 varchar(100) NULL,
  EC0514 varchar(100) NULL,
  EC0141 varchar(100) NULL,
  ED1000 varchar(100) NULL,
  EC0142 varchar(100) NULL,
  EC0516 varchar(100) NULL,
  AD0006 varchar(100) NULL,
  AD0527 varchar(100) NULL,
  AB0008 varchar(100) NULL,
  AC0543 varchar(100) NULL,
  TC0359 varchar(100) NULL,
  TC0158 varchar(100) NULL,
  EC0151 varchar(100) NULL,
  TC0011 varchar(100) NULL,
  AD0510 varchar(100) NULL,
  EQ0722 datetime NULL,
  AD0545 varchar(100) NULL,
  TD0423 varchar(100) NULL,
  TD0424 varchar(100) NULL,
  TQ0010 datetime NULL,
  EQ0914 datetime NULL,
  AQ0007 datetime NULL,
  TQ0029 datetime NULL,
  TQ0002 datetime NULL,
  AQ2045 datetime NULL,
  AI0022 int NULL,
  AQ2520 datetime NULL,
  AQ2046 datetime NULL,
  AQ2523 datetime NULL,
  AQ2047 datetime NULL,
  AQ0001 datetime NULL,
  AQ0002 datetime NULL,
  EQ0147 datetime NULL,
  TC0114 varchar(100) NULL,
  TC0031 varchar(100) NULL,
  TD0421 varchar(100) NULL,
  AM0005 decimal(18,2) NULL,
  TD0425 varchar(100) NULL,
  TI0110 int NULL,
  EC0981 varchar(100) NULL,
  AB0004 varchar(100) NULL,
  TC0035 varchar(100) NULL,
  AM0023 decimal(18,2) NULL,
  TD0426 varchar(100) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0408;
CREATE TABLE tv_wfpuser_t0408 (
  rowver varchar(100) NULL,
  AC0018 varchar(100) NULL,
  TC0013 varchar(100) NULL,
  AC0016 varchar(100) NULL,
  EC0155 varchar(100) NULL,
  EC0123 varchar(100) NULL,
  AC2037 varchar(100) NULL,
  TB0017 varchar(100) NULL,
  AI0033 int NULL,
  EI0734 int NULL,
  AI0013 decimal(18,2) NULL,
  AI0030 varchar(100) NULL,
  EC0128 varchar(100) NULL,
  EQ0147 datetime NULL,
  TC0027 varchar(100) NULL,
  AI0520 int NULL,
  AM0024 decimal(18,2) NULL,
  AM0100 decimal(18,2) NULL,
  TM0030 decimal(18,2) NULL,
  TM0037 decimal(18,2) NULL,
  AD0001 decimal(18,2) NULL,
  AM0025 decimal(18,2) NULL,
  AM0040 decimal(18,2) NULL
);

DROP TABLE IF EXISTS tv_wfpuser_t0315;
CREATE TABLE tv_wfpuser_t0315 (
  tc0115 varchar(20) NOT NULL PRIMARY KEY,
  objjc varchar(100) NULL,
  enable varchar(10) NOT NULL DEFAULT 'true'
);

DROP TABLE IF EXISTS tv_express_outer_print;
CREATE TABLE tv_express_outer_print (
  订单编号 varchar(50) NOT NULL PRIMARY KEY,
  快递公司 varchar(50) NULL,
  快递单号 varchar(50) NULL,
  收货人 varchar(50) NULL,
  操作员 varchar(50) NULL,
  打印状态 varchar(20) NOT NULL DEFAULT '未打印',
  打印人 varchar(50) NULL,
  打印时间 datetime NULL
);

-- Login edb_c001 (password demo123, database demo000001): a distributor account (TALVENO reads the role from
-- the login name: edb_a/edb_b staff, edb_c distributor). Demo data: distributor D001 (account edb_c001), staff edb_a_admin.
DELETE FROM wfpserver.sys_user WHERE Part = 'TALVENO';
INSERT INTO wfpserver.sys_user (UserName, UserPass, DBName, Nick, Enabled, Part)
VALUES ('edb_c001', MD5('demo123'), 'demo000001', '演示分销商', 1, 'TALVENO');
INSERT INTO tv_wfpuser_t0102 (objid, rowver, EC0139, EC0150, AC0001, AD0552, AD0501, EC0514, AM0001) VALUES
(1, 1, 'D001', '张三', 'edb_c001', 'C01', 'L1', '13800000001', 100),
(2, 2, 'D002', '李四', 'lisi', 'C01', 'L1', '13800000002', 0);
INSERT INTO tv_wfpuser_t0114 (objid, rowver, TC0011, EC0139) VALUES (1, 1, 'edb_a_admin', 'D001'), (2, 2, 'edb_a_admin', 'D002');
INSERT INTO tv_wfpcode_td0552 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'C01', '普通分销商');
INSERT INTO tv_wfpcode_td0501 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'L1', '一级分销商');
INSERT INTO tv_wfpuser_t0106 (objid, rowver, EC0139, AD0506, AD0502) VALUES (1, 1, 'D001', 'B01', 'L1');
INSERT INTO tv_wfpuser_t0107 (objid, rowver, EC0139, AD0506) VALUES (1, 1, 'D002', 'B02');
INSERT INTO tv_wfpuser_t0110 (objid, rowver, EC0139, AC0016) VALUES (1, 1, 'D001', 'WH01'), (2, 2, 'D001', 'WH02'), (3, 3, 'D002', 'WH02');
INSERT INTO tv_wfpuser_t0401 (objid, rowver, AC0016, AC0017, ED1000, TI0025, AB0007) VALUES
(1, 1, 'WH01', '北京仓', '110000', 1, 0), (2, 2, 'WH02', '上海仓', '310000', 2, 0), (3, 3, 'WH03', '广州仓', '440000', 3, 0);
INSERT INTO tv_wfpuser_t1104 (objid, rowver, TC0011, AC0016) VALUES (1, 1, 'edb_a_admin', 'WH03'), (2, 2, 'edb_a_admin', 'WH01');
INSERT INTO tv_wfpcode_td0006 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'SF', '顺丰速运'), (2, 2, 'YTO', '圆通速递'), (3, 3, 'EMS', '中国邮政');
INSERT INTO tv_wfpuser_t1113 (objid, rowver, TC0011, AD0006) VALUES (1, 1, 'edb_c001', 'SF'), (2, 2, 'edb_c001', 'YTO');
INSERT INTO tv_wfpuser_t0422 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'Q1', '华北');
INSERT INTO tv_wfpuser_t0424 (objid, rowver, Objname, Objjc) VALUES (1, 1, '110000', 'Q1');
INSERT INTO tv_wfpuser_t0423 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'D1', '首重1kg');
INSERT INTO tv_wfpuser_t0527 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'SHOP01', '天猫旗舰店'), (2, 2, 'SHOP02', '京东店');
INSERT INTO tv_wfpuser_t1109 (objid, rowver, TC0011, AD0527) VALUES (1, 1, 'edb_c001', 'SHOP01');
INSERT INTO tv_wfpcode_td0601 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'PT', '普通发票'), (2, 2, 'ZZ', '增值税专用发票');
INSERT INTO tv_wfpuser_t1301 (objid, rowver, Objname, Objjc, parentid, AC0016) VALUES (1, 1, 'F01', '服装', 0, 'WH01,WH02'), (2, 2, 'F02', '套装', 0, 'WH01,WH02');
INSERT INTO tv_wfpuser_t0301 (objid, rowver, TI0106, AC0011, EC0104, AC0012, Objdatetime, AM0006, AM0007, AB0002, AM0008, AM0009, AD0520, Objpy, TD0502, ad0521, TD0521, AI0520) VALUES
(1, 1, 'P001', 'P001', 'T恤', 'HH-001', '2026-01-01', 79, 69, 0, 0, 0.1, '0', 'tx', 'B01', 'F01', '成品', '0'),
(2, 2, 'P002', 'P002', '休闲裤', 'HH-002', '2026-01-01', 129, 119, 0, 0, 0.1, '0', 'xxk', 'B02', 'F01', '成品', '0'),
(3, 3, 'P003', 'P003', '夏季套装', 'HH-003', '2026-01-01', 199, 179, 1, 2, 0.1, '1', 'xjtz', 'B01', 'F02', '成品', '1');
INSERT INTO tv_wfpuser_t0304 (objid, rowver, TI0106, TC0013, EC0123, AC2037, AM0010, AM0025, AD0001, TD0522, AI0034, tb0042, TC0149) VALUES
(1, 1, 'P001', 'P001-01', 'M', '6900000000011', 59, 30, 0.2, '正常', 20, 0, 'red'),
(2, 2, 'P002', 'P002-01', 'L', '6900000000028', 99, 50, 0.5, '正常', 10, 0, NULL),
(3, 3, 'P003', 'P003-01', '套', '6900000000035', 149, 80, 0.7, '正常', 5, 0, NULL);
INSERT INTO tv_wfpcode_td0502 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'B01', '品牌甲'), (2, 2, 'B02', '品牌乙');
INSERT INTO tv_wfpuser_t0310 (objid, rowver, TC0013, AC0016, TN0010, TN0014, AI0018, TI0085, TD0031) VALUES
(1, 1, 'P001-01', 'WH01', 100, 90, 5, 0, 10), (2, 2, 'P002-01', 'WH01', 20, 20, 0, 0, 0), (3, 3, 'P001-01', 'WH02', 8, 8, 0, 0, 0);
INSERT INTO tv_wfpcode_td0549 (objid, rowver, Objname, Objjc, AC0016, AI0003, AI0004) VALUES (1, 1, 'K1', '充足', 'WH01', 10, 100000), (2, 2, 'K2', '紧张', 'WH01', 0, 9);
INSERT INTO tv_wfpuser_t0306 (objid, rowver, TC0013, TC0117, ai0031) VALUES (1, 1, 'P003-01', 'P001-01', 1), (2, 2, 'P003-01', 'P002-01', 1);
INSERT INTO tv_wfpcode_td0504 (objid, rowver, Objname, Objjc) VALUES
(1, 1, '110504001', '实际数量'), (2, 2, '110504002', '可销库存'), (3, 3, '110504003', '否'), (4, 4, '110504005', '1'),
(5, 5, '110904008', '2'), (6, 6, '110904109', '1'), (7, 7, '110904110', '1');
INSERT INTO tv_wfpuser_t0314 (objid, rowver, TC0013, TC0186, TM0044) VALUES (1, 1, 'P001-01', 'VIP', 55), (2, 2, 'P002-01', 'VIP', 95);
INSERT INTO tv_wfpuser_t0316 (objid, rowver, TC0013, AD0502, TM0044) VALUES (1, 1, 'P001-01', 'L1', 50), (2, 2, 'P002-01', 'L1', 90), (3, 3, 'P003-01', 'L1', 139);
INSERT INTO tv_wfpuser_c0101 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'K01', '零售客户'), (2, 2, 'K02', '批发客户');
INSERT INTO tv_wfpuser_c0110 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'VIP', 'VIP客户'), (2, 2, 'PT', '普通客户');
INSERT INTO tv_wfpuser_c0102 (objid, rowver, Objname, objjc, 分类编号, 账号, 添加人, 添加时间) VALUES (1, 1, 'P1', '1', 'K01', 'edb_c001', 'edb_a_admin', '2026-01-01');
INSERT INTO tv_wfpuser_c1103 (objid, rowver, 会员卡号, 密码, 客户收货人, 客户编码, 客户名称, 积分, 预付款余额, 客户类别, 客户等级, 手机, 联系电话, 省, 市, 县区, 收货地址, 邮编, 买家ID, 所属经销商) VALUES
(1, 1, 'M0001', '', '王五', 'KH001', '王五', 10, 200, 'K01', 'VIP', '13900000001', '', '北京', '北京市', '朝阳区', '建国路1号', '100000', 'wangwu', 'edb_c001'),
(2, 2, 'M0002', '', '赵六', 'KH002', '赵六', 0, 0, 'K02', 'PT', '13900000002', '', '上海', '上海市', '浦东新区', '世纪大道2号', '200000', 'zhaoliu', 'edb_c001'),
(3, 3, 'M0003', '', '孙七', 'KH003', '孙七', 5, 50, 'K01', 'PT', '13900000003', '', '北京', '北京市', '海淀区', '中关村3号', '100080', 'sunqi', 'edb_c001');
INSERT INTO tv_wfpuser_t0701 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'CX01', '满100减10');
INSERT INTO tv_wfpuser_t0702 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'CX01', 'P001-01');
INSERT INTO tv_wfpuser_t0703 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'CX01', 'P002-01');
INSERT INTO tv_wfpuser_t1121 (objid, rowver, Objname, Objjc) VALUES (1, 1, '110000', '北京'), (2, 2, '310000', '上海');
INSERT INTO tv_wfpuser_t0101 (objid, rowver, Objname, Objjc, AM0043) VALUES (1, 1, 'CO1', '演示公司', 88.5);
INSERT INTO tv_wfpcode_td0510 (objid, rowver, Objname, Objjc, EM0949, TN0030) VALUES (1, 1, 'XJ', '现金', 0, 0), (2, 2, 'HDFK', '货到付款', 0.02, 5);
INSERT INTO tv_wfpuser_t1304 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'TC0149', '颜色');
INSERT INTO tv_wfpcode_td1321 (objid, rowver, Objname, Objjc) VALUES (1, 1, 'red', '红色'), (2, 2, 'blue', '蓝色');
INSERT INTO tv_wfpuser_t0315 (tc0115, objjc, enable) VALUES ('TC0149', '颜色', 'true'), ('TC0150', '材质', 'false');
INSERT INTO tv_express_outer_print (订单编号, 快递公司, 快递单号, 收货人, 操作员) VALUES
('DD0001', 'SF', 'SF1000000001', '王五', 'edb_c001'), ('DD0002', 'YTO', 'YT2000000002', '赵六', 'edb_c001'), ('DD0003', 'SF', 'SF1000000003', '孙七', 'lisi');

DELETE FROM wfpserver.sys_catalog WHERE Part = 'TALVENO';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0904_02_1', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0552 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商分类 WFPCODE_TD0552'),
('WT_USR_T0904_02_5', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0501 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商等级 WFPCODE_TD0501'),
('WT_USR_T0904_10', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0006 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步物流公司 WFPCODE_TD0006'),
('WT_USR_T0904_42', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0422 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步区运费表 WFPUSER_T0422'),
('WT_USR_T0904_44', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0424 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步区域划分表 WFPUSER_T0424'),
('WT_USR_T0904_46', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0423 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步运费分段表 WFPUSER_T0423'),
('WT_USR_T0904_12', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0527 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步店铺 WFPUSER_T0527'),
('WT_USR_T0904_14', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0601 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步发票类型 WFPCODE_TD0601'),
('WT_USR_T0904_34', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0502 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步产品品牌 WFPCODE_TD0502'),
('WT_USR_T0904_08_2', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_c0101 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步客户分类 WFPUSER_C0101'),
('WT_USR_T0904_08_3', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_c0110 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步客户等级 WFPUSER_C0110'),
('WT_USR_T0904_16', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0701 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步促销活动 WFPUSER_T0701'),
('WT_USR_T0904_18', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0702 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步促销产品 WFPUSER_T0702'),
('WT_USR_T0904_20', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0703 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步促销赠品 WFPUSER_T0703'),
('WT_USR_T0904_26', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1121 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步省市 WFPUSER_T1121'),
('WT_USR_T0904_38', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0504 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步系统参数 WFPCODE_TD0504'),
('WT_USR_T0904_02', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0102 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商 WFPUSER_T0102'),
('WT_USR_T0904_02_2', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0114 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步员工分销商权限 WFPUSER_T0114'),
('WT_USR_T0904_02_3', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0106 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商品牌等级对照 WFPUSER_T0106'),
('WT_USR_T0904_02_4', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0107 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商无权品牌 WFPUSER_T0107'),
('WT_USR_T0904_04', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0110 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步分销商仓库对照 WFPUSER_T0110'),
('WT_USR_T0904_06', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0401 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步仓库 WFPUSER_T0401'),
('WT_USR_T0904_06_1', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1104 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步操作员仓库对照 WFPUSER_T1104'),
('WT_USR_T0904_56', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1113 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步快递用户权限 WFPUSER_T1113'),
('WT_USR_T0904_08_54', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1109 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步店铺用户权限 WFPUSER_T1109'),
('WT_USR_T0904_28', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1301 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步产品分类 WFPUSER_T1301'),
('WT_USR_T0904_30', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0301 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步产品 WFPUSER_T0301'),
('WT_USR_T0904_32', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0304 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步产品明细 WFPUSER_T0304'),
('WT_USR_T0904_36', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0310 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步产品库存 WFPUSER_T0310'),
('WT_USR_T0904_37', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0549 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步库存显示方式 WFPCODE_TD0549'),
('WT_USR_T0904_39', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0306 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步组合套装 WFPUSER_T0306'),
('WT_USR_T0904_08_52', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_c0102 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步客户分类用户权限 WFPUSER_C0102'),
('WT_USR_T0904_48', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0101 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步公司信息 WFPUSER_T0101'),
('WT_USR_T0904_50', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpcode_td0510 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver',
 'TALVENO', '同步支付方式 WFPCODE_tD0510'),
('WT_USR_T0904_60', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t1304 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1321 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto1) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1322 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto2) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1323 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto3) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1324 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto4) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1325 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto5) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1326 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto6) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1327 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto7) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1328 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto8) ORDER BY rowver; SELECT * FROM AGT_TRAD.tv_wfpcode_td1329 WHERE rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto9) ORDER BY rowver;',
 'TALVENO', '同步自定义属性 WFPUSER_T1304, WFPCODE_TD1321..TD1329 (tempinto..tempinto9)'),
('WT_USR_T0904_08_1', 'Select',
 'SELECT COUNT(*) AS 总记录, IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500) AS 显示条数, CEILING(COUNT(*) / IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500)) AS 总页数 FROM AGT_TRAD.tv_wfpuser_c1103 WHERE rowver > CAST(IFNULL(NULLIF(@maxrowver, ''''), ''0'') AS SIGNED)',
 'TALVENO', '客户同步的记录数、每页条数(参数110904008)和页数'),
('WT_USR_T0904_08', 'Select',
 'SELECT objid, rowver, 会员卡号, 密码, 客户收货人, 客户编码, 客户名称, 积分, 预付款余额, 客户类别, 客户等级, 手机, 联系电话, 省, 市, 县区, 收货地址, 邮编, 买家ID, 所属经销商 FROM (SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.rowver, c.objid) AS rn FROM AGT_TRAD.tv_wfpuser_c1103 c WHERE c.rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto)) x WHERE rn > CAST(@page AS SIGNED) * CAST(@num AS SIGNED) AND rn <= (CAST(@page AS SIGNED) + 1) * CAST(@num AS SIGNED) ORDER BY rn',
 'TALVENO', '客户分页同步 WFPUSER_C1103(page从0开始,num每页条数)'),
('WT_USR_T0904_09_1', 'Select',
 'SELECT COUNT(*) AS 总记录, IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500) AS 显示条数, CEILING(COUNT(*) / IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500)) AS 总页数 FROM AGT_TRAD.tv_wfpuser_t0314 WHERE rowver > CAST(IFNULL(NULLIF(@maxrowver, ''''), ''0'') AS SIGNED)',
 'TALVENO', '客户等级价格同步的记录数、每页条数(参数110904008)和页数'),
('WT_USR_T0904_09', 'Select',
 'SELECT objid, rowver, TC0013, TC0186, TM0044 FROM (SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.rowver, c.objid) AS rn FROM AGT_TRAD.tv_wfpuser_t0314 c WHERE c.rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto)) x WHERE rn > CAST(@page AS SIGNED) * CAST(@num AS SIGNED) AND rn <= (CAST(@page AS SIGNED) + 1) * CAST(@num AS SIGNED) ORDER BY rn',
 'TALVENO', '客户等级价格分页同步 WFPUSER_T0314(page从0开始,num每页条数)'),
('WT_USR_T0904_40_1', 'Select',
 'SELECT COUNT(*) AS 总记录, IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500) AS 显示条数, CEILING(COUNT(*) / IFNULL((SELECT CAST(Objjc AS SIGNED) FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904008''), 500)) AS 总页数 FROM AGT_TRAD.tv_wfpuser_t0316 WHERE rowver > CAST(IFNULL(NULLIF(@maxrowver, ''''), ''0'') AS SIGNED)',
 'TALVENO', '分销商等级价格同步的记录数、每页条数(参数110904008)和页数'),
('WT_USR_T0904_40', 'Select',
 'SELECT objid, rowver, TC0013, AD0502, TM0044 FROM (SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.rowver, c.objid) AS rn FROM AGT_TRAD.tv_wfpuser_t0316 c WHERE c.rowver > (SELECT IFNULL(MAX(CAST(rowver AS SIGNED)), 0) FROM tempinto)) x WHERE rn > CAST(@page AS SIGNED) * CAST(@num AS SIGNED) AND rn <= (CAST(@page AS SIGNED) + 1) * CAST(@num AS SIGNED) ORDER BY rn',
 'TALVENO', '分销商等级价格分页同步 WFPUSER_T0316(page从0开始,num每页条数)'),
('WT_USR_T0904_22', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0404 WHERE 1 = 0',
 'TALVENO', '本地订单表结构 WFPUSER_T0404'),
('WT_USR_T0904_24', 'Select',
 'SELECT * FROM AGT_TRAD.tv_wfpuser_t0408 WHERE 1 = 0',
 'TALVENO', '本地订单明细表结构 WFPUSER_T0408'),
('WT_USR_T0904_109', 'Select',
 'SELECT Objjc AS objjc FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904109''; SELECT Objjc AS objjc FROM AGT_TRAD.tv_wfpcode_td0504 WHERE Objname = ''110904110''',
 'TALVENO', '客户端开关:键值显示(110904109),客户权限(110904110)'),
('WT_USR_T0304_01', 'Select',
 'SELECT IFNULL(GROUP_CONCAT(CONCAT(''t.'', tc0115, '' as ['', objjc, ''],'') ORDER BY tc0115 SEPARATOR ''''), '''') AS 查询列 FROM AGT_TRAD.tv_wfpuser_t0315 WHERE enable = ''true''',
 'TALVENO', '启用的产品自定义列拼成的本地查询列'),
('WT_USR_T0304_02', 'Select',
 'SELECT tc0115, objjc, enable FROM AGT_TRAD.tv_wfpuser_t0315 ORDER BY tc0115',
 'TALVENO', '产品自定义列及是否启用'),
('WT_USR_T0304_03', 'Select',
 'SELECT objid FROM tempinto WHERE CAST(objid AS SIGNED) NOT IN (SELECT objid FROM AGT_TRAD.tv_wfpuser_t0304)',
 'TALVENO', '本地有而服务器已删除的产品明细(上传本地objid)'),
('WT_USR_T0304_04', 'Select',
 'SELECT objid FROM tempinto WHERE CAST(objid AS SIGNED) NOT IN (SELECT objid FROM AGT_TRAD.tv_wfpuser_t0301)',
 'TALVENO', '本地有而服务器已删除的产品(上传本地objid)'),
('WT_USR_T0304_05', 'Select',
 'SELECT objid FROM tempinto WHERE CAST(objid AS SIGNED) NOT IN (SELECT objid FROM AGT_TRAD.tv_wfpuser_t0310)',
 'TALVENO', '本地有而服务器已删除的产品库存(上传本地objid)'),
('WT_USR_T0935_01', 'Select',
 'SELECT 订单编号, 快递公司, 快递单号, 收货人, 打印状态 FROM AGT_TRAD.tv_express_outer_print WHERE 操作员 = @WFPUSER AND 打印状态 = ''未打印'' ORDER BY 订单编号',
 'TALVENO', '外包快递单:当前用户未打印的'),
('WT_USR_T0935_02', 'Select',
 'UPDATE AGT_TRAD.tv_express_outer_print SET 打印状态 = ''已打印'', 打印人 = @WFPUSER, 打印时间 = NOW() WHERE 订单编号 IN (SELECT 订单编号 FROM tempinto) AND 打印状态 = ''未打印'' AND @标记类型 = ''标记打印''; SELECT 订单编号, 快递单号, 打印状态, 打印人 FROM AGT_TRAD.tv_express_outer_print WHERE 订单编号 IN (SELECT 订单编号 FROM tempinto) ORDER BY 订单编号',
 'TALVENO', '外包快递单:标记打印(上传订单编号,参数标记类型、WFPUSER)');
