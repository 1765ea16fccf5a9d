-- GallaRa: the HTKY (百世汇通) courier of the waybill pre-assignment, in MeldeNix's tables (this file loads
-- after MeldeNix's): its courier row (WT_USR_T2014_02), lookups (_10/_12/_20) and interface address (_14, one row) of the
-- HTKY stand-in of stubs/Couriers2 (port 8821). Re-runnable: replaces its own rows.
SET NAMES utf8mb4;
USE demo000001;
DELETE FROM yfp_express WHERE objname = 'HTKY001';
DELETE FROM yfp_logicstype WHERE express = 'HTKY';
DELETE FROM yfp_expresstype WHERE express = 'HTKY';
DELETE FROM yfp_paymethod WHERE express = 'HTKY';
DELETE FROM yfp_interface WHERE express = 'HTKY';

-- name = parternID, pwd = the partner key of its digest.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd) VALUES (7, 'HTKY001', '百世汇通', 'htky_partner', 'htky_key');
INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES ('HTKY', 1, '1', '标准快递');
INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES ('HTKY', '1', 1, '1', '普通件');
INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES ('HTKY', 1, '1', '寄方付');
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES ('HTKY', '0', 1, 'http://127.0.0.1:8821/htky/print');
