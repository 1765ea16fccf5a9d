-- BelsaRa: the YD (韵达) courier of the waybill pre-assignment, in MeldeNix's tables (this file loads after
-- MeldeNix's): its courier row (WT_USR_T2014_02), lookups (_10/_12/_20) and interface addresses (_14) of the YD stand-in of
-- stubs/Couriers2 (port 8823). The plug-in wants exactly two rows and posts its orders to the first.
-- Re-runnable: replaces its own rows.
SET NAMES utf8mb4;
USE demo000001;
DELETE FROM yfp_express WHERE objname = 'YD001';
DELETE FROM yfp_logicstype WHERE express = 'YD';
DELETE FROM yfp_expresstype WHERE express = 'YD';
DELETE FROM yfp_paymethod WHERE express = 'YD';
DELETE FROM yfp_interface WHERE express = 'YD';

-- name = partnerid, pwd = the password of its validation digest.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd) VALUES (9, 'YD001', '韵达快递', 'yd_partner', 'yd_secret');
INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES ('YD', 1, '1', '标准快递');
INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES ('YD', '1', 1, '1', '普通件');
INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES ('YD', 1, '1', '寄方付');
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES
('YD', '0', 1, 'http://127.0.0.1:8823/yd/interface_receive_order.php'),
('YD', '0', 2, 'http://127.0.0.1:8823/yd/interface_cancel_order.php');
