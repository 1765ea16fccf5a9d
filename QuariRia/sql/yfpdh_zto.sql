-- QuariRia: the ZTO (中通快递) courier of the waybill pre-assignment, in MeldeNix's tables (this file loads
-- after MeldeNix's): its courier row (WT_USR_T2014_02), lookups (_10/_12/_20), interface addresses (_14: first the number
-- request, then the order submit) of the ZTO stand-in of stubs/Couriers2 (port 8822), a few numbers in its local pool
-- (WT_USR_T2014_30), and WT_USR_T2014_34, which only ZTO calls: it joins the numbers of its submitted orders to them.
-- The order payload reads the order column 外部平台编号 (tradeid), added here when missing.
-- Re-runnable: replaces its own rows, procedure and catalog row.
SET NAMES utf8mb4;
USE demo000001;
ALTER TABLE yfp_order ADD COLUMN IF NOT EXISTS 外部平台编号 VARCHAR(200) NULL;
DELETE FROM yfp_express WHERE objname = 'ZTO001';
DELETE FROM yfp_logicstype WHERE express = 'ZTO';
DELETE FROM yfp_expresstype WHERE express = 'ZTO';
DELETE FROM yfp_paymethod WHERE express = 'ZTO';
DELETE FROM yfp_interface WHERE express = 'ZTO';
DELETE FROM yfp_localnum WHERE express = 'ZTO001';

-- name = partner, pwd = the key of its verify digest.
INSERT INTO yfp_express (序号, objname, objjc, name, pwd) VALUES (8, 'ZTO001', '中通快递', 'zto_partner', 'zto_key');
INSERT INTO yfp_logicstype (express, 序号, objname, objjc) VALUES ('ZTO', 1, '1', '标准快递');
INSERT INTO yfp_expresstype (express, logicsType, 序号, objname, objjc) VALUES ('ZTO', '1', 1, '1', '普通件');
INSERT INTO yfp_paymethod (express, 序号, objname, objjc) VALUES ('ZTO', 1, '1', '寄方付');
INSERT INTO yfp_interface (express, type, 序号, 接口地址) VALUES
('ZTO', '0', 1, 'http://127.0.0.1:8822/zto/mail.apply'),
('ZTO', '0', 2, 'http://127.0.0.1:8822/zto/order.submit');
INSERT INTO yfp_localnum (express, 单号) VALUES ('ZTO001', '730000000001'), ('ZTO001', '730000000002');

DELIMITER $$

-- WT_USR_T2014_34: the orders ZTO accepted (tempinto: 快递单号, 订单编号) get their numbers, and those numbers in the
-- pool of p_lup_express are marked used by them. Tables[1] 信息, Tables[2] the orders saved (订单编号, 快递单号).
CREATE OR REPLACE PROCEDURE pr_yfp_关联单号(IN p_lup_express VARCHAR(50), IN p_IP VARCHAR(50))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS yfp_linked;
  CREATE TEMPORARY TABLE yfp_linked (订单编号 VARCHAR(50), 快递单号 VARCHAR(50));
  INSERT INTO yfp_linked SELECT 订单编号, 快递单号 FROM tempinto WHERE IFNULL(订单编号, '') <> '' AND IFNULL(快递单号, '') <> '';
  UPDATE yfp_order o JOIN yfp_linked s ON s.订单编号 = o.订单编号 SET o.快递单号 = s.快递单号;
  UPDATE yfp_localnum l JOIN yfp_linked s ON s.快递单号 = l.单号
     SET l.状态 = 1, l.订单编号 = s.订单编号, l.IP = p_IP, l.使用时间 = IFNULL(l.使用时间, NOW())
   WHERE l.express = p_lup_express;
  SELECT CONCAT('成功关联', COUNT(*), '个订单') AS 信息 FROM yfp_order o JOIN yfp_linked s ON s.订单编号 = o.订单编号;
  SELECT o.订单编号, o.快递单号 FROM yfp_order o JOIN yfp_linked s ON s.订单编号 = o.订单编号 ORDER BY o.订单编号;
  DROP TEMPORARY TABLE yfp_linked;
END$$

DELIMITER ;

USE wfpserver;
DELETE FROM sys_catalog WHERE Part = 'QuariRia';
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T2014_34', 'Select', 'CALL AGT_TRAD.pr_yfp_关联单号(@lup_express, @IP)', 'QuariRia', '预分配单号: 中通订单关联单号');
