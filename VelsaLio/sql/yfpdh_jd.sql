-- VelsaLio: the JD (京东快递) courier of the waybill pre-assignment, in MeldeNix's tables (this file loads
-- after MeldeNix's): its courier row (WT_USR_T2014_02), lookups (_10/_12/_20) and the open-platform router address (_14)
-- of the JD courier stand-in of stubs/Couriers2 (port 8824; the plug-in appends the query string to it).
-- The order upload reads the order columns 平台 (salePlat) and 外部平台编号 (thrOrderId), added here when missing.
-- Re-runnable: replaces its own rows.
SET NAMES utf8mb4;
USE demo000001;
ALTER TABLE yfp_order ADD COLUMN IF NOT EXISTS 平台 VARCHAR(20) NULL, ADD COLUMN IF NOT EXISTS 外部平台编号 VARCHAR(200) NULL;
DELETE FROM yfp_express WHERE objname = 'JD001';
DELETE FROM yfp_logicstype WHERE express = 'JD';
DELETE FROM yfp_expresstype WHERE express = 'JD';
DELETE FROM yfp_paymethod WHERE express = 'JD';
DELETE FROM yfp_interface WHERE express = 'JD';

-- name = customerCode, pwd = app_key, pwd2 = app secret, pwd3 = access_token.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd, pwd2, pwd3) VALUES (10, 'JD001', '京东快递', '010K000001', 'jd_app_key', 'jd_app_secret', 'jd_access_token');
INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES ('JD', 1, '1', '标准快递');
INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES ('JD', '1', 1, '1', '普通件');
INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES ('JD', 1, '1', '寄方付');
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES ('JD', '0', 1, 'http://127.0.0.1:8824/routerjson?');
