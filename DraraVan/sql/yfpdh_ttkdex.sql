-- DraraVan: the TTKDEX (天天快递) courier of the waybill pre-assignment, in MeldeNix's tables (this file loads
-- after MeldeNix's): its courier row (WT_USR_T2014_02), lookups (_10/_12/_20), interface addresses (_14: first the order
-- upload, then the number request, to which the plug-in appends its JSON) of the TTKDEX stand-in of stubs/Couriers2
-- (port 8825), and a few numbers in its local pool (WT_USR_T2014_30). Re-runnable: replaces its own rows.
SET NAMES utf8mb4;
USE demo000001;
DELETE FROM yfp_express WHERE objname = 'TTKDEX001';
DELETE FROM yfp_logicstype WHERE express = 'TTKDEX';
DELETE FROM yfp_expresstype WHERE express = 'TTKDEX';
DELETE FROM yfp_paymethod WHERE express = 'TTKDEX';
DELETE FROM yfp_interface WHERE express = 'TTKDEX';
DELETE FROM yfp_localnum WHERE express = 'TTKDEX001';

-- name = cus, pwd = password, name4 = site.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd, name4) VALUES (11, 'TTKDEX001', '天天快递', 'tt_customer', 'tt_password', 'tt_site');
INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES ('TTKDEX', 1, '1', '标准快递');
INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES ('TTKDEX', '1', 1, '1', '普通件');
INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES ('TTKDEX', 1, '1', '寄方付');
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES
('TTKDEX', '0', 1, 'http://127.0.0.1:8825/ttkdex/order'),
('TTKDEX', '0', 2, 'http://127.0.0.1:8825/ttkdex/billno?param=');
INSERT INTO yfp_localnum (express, 单号) VALUES ('TTKDEX001', '660000000001'), ('TTKDEX001', '660000000002');
