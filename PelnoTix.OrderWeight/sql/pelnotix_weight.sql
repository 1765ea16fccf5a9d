-- PelnoTix.OrderWeight (订单称重): weighs the orders of PelnoTix.OrderInspection's pt_order (PelnoTix.OrderInspection/sql loads first). Packers, weighing
-- parameters, packaging materials, the weighing log, error log and packaging issue slips; catalog rows Part
-- 'PelnoTix.OrderWeight' (WT_USR_T1008_xx, and WT_USR_T0404_30 = TALVENO's inspected-orders query). Re-runnable.
USE demo000001;

DROP TABLE IF EXISTS pt_packer;
CREATE TABLE pt_packer (用户名 varchar(40) NOT NULL PRIMARY KEY, 用户姓名 varchar(40) NOT NULL);
INSERT INTO pt_packer VALUES ('db01', '赵打包'), ('db02', '钱打包');

-- 称重参数:110801001 称重前必须验货, 110801002 包材仓库, 110801003 最小重量(g), 110801004 误差下限(g),
-- 110801005 误差上限(g), 110801006 称重后自动发货, 110801007 误差模式(1固定值 0百分比), 110801008 误差百分比
DROP TABLE IF EXISTS pt_weigh_param;
CREATE TABLE pt_weigh_param (Objname varchar(20) NOT NULL PRIMARY KEY, Objjc varchar(20) NOT NULL, 说明 varchar(40) NULL);
INSERT INTO pt_weigh_param VALUES
('110801001', '1', '称重前必须验货'), ('110801002', '0', '包材仓库'), ('110801003', '50', '最小重量(g)'),
('110801004', '100', '误差下限(g)'), ('110801005', '200', '误差上限(g)'), ('110801006', '0', '称重后自动发货'),
('110801007', '1', '误差模式'), ('110801008', '10', '误差百分比');

-- 包材资料(重量为kg)
DROP TABLE IF EXISTS pt_packaging;
CREATE TABLE pt_packaging (
  包材条形码 varchar(40) NOT NULL PRIMARY KEY, 产品明细编号 varchar(40) NOT NULL, 包材名称 varchar(40) NOT NULL,
  进货价 decimal(10,2) NOT NULL, 销售价 decimal(10,2) NOT NULL, 重量 decimal(10,3) NOT NULL
);
INSERT INTO pt_packaging VALUES ('BC001', 'BC-01', '小纸箱', 0.80, 1.50, 0.100), ('BC002', 'BC-02', '气泡袋', 0.20, 0.50, 0.020);

DROP TABLE IF EXISTS pt_weigh_log;
CREATE TABLE pt_weigh_log (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY, 订单编号 varchar(40) NOT NULL, 扫描单单号 varchar(40) NOT NULL,
  毛重 decimal(10,3) NOT NULL, 称重员 varchar(40) NOT NULL, 打包员 varchar(40) NULL, 装箱员 varchar(40) NULL,
  包材条形码 varchar(40) NULL, 包材明细编号 varchar(40) NULL, 添加多个包材 varchar(10) NULL, 地址 varchar(200) NULL, 称重时间 datetime NOT NULL
);
DROP TABLE IF EXISTS pt_weigh_err;
CREATE TABLE pt_weigh_err (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY, WFPUSER varchar(40) NULL, 错误信息 varchar(1000) NULL,
  订单编号 varchar(40) NULL, WFPIP varchar(200) NULL, 时间 datetime NOT NULL
);
DROP TABLE IF EXISTS pt_packaging_out;
CREATE TABLE pt_packaging_out (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY, 出库单号 varchar(40) NOT NULL, 产品明细编号 varchar(40) NOT NULL, 仓库 varchar(40) NULL,
  包材条形码 varchar(40) NULL, 包材名称 varchar(40) NULL, 数量 int NOT NULL, 进货价 varchar(20) NULL, 销售价 varchar(20) NULL,
  操作员 varchar(40) NULL, 地址 varchar(200) NULL, 时间 datetime NOT NULL
);
-- 其他称重员今天的记录(排名)
INSERT INTO pt_weigh_log (订单编号, 扫描单单号, 毛重, 称重员, 打包员, 称重时间) VALUES
('DD0901', 'YT8000000001', 1.000, 'edb_a001', 'db01', NOW());

DROP PROCEDURE IF EXISTS pt_t1008_28;
DELIMITER //
-- 扫描单号对应不到订单时返回提示(一张表),对应得到时不返回结果
CREATE PROCEDURE pt_t1008_28(p_no varchar(40))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pt_order WHERE 快递单号 = p_no OR 订单编号 = p_no) THEN
    SELECT CONCAT('扫描单号', p_no, '没有对应的订单') AS 提示;
  END IF;
END //

-- 称重用的订单信息:第一列为1表示须验货而未验货;已称重的单前面多一张“提示”表;批量时再比较与上一单的产品
DROP PROCEDURE IF EXISTS pt_t1008_01 //
CREATE PROCEDURE pt_t1008_01(p_no varchar(40), p_up varchar(40), p_same varchar(10))
BEGIN
  DECLARE v_need varchar(10);
  DECLARE v_order varchar(40);
  DECLARE v_gross decimal(10,3);
  SELECT Objjc INTO v_need FROM pt_weigh_param WHERE Objname = '110801001';
  SELECT 订单编号, 订单毛重 INTO v_order, v_gross FROM pt_order
   WHERE (快递单号 = p_no OR 订单编号 = p_no) AND 处理状态 <> '已作废' LIMIT 1;
  IF v_order IS NOT NULL AND v_gross > 0 THEN
    SELECT CONCAT('单号', p_no, '已称重(毛重', v_gross, 'kg),是否继续?') AS 提示;
  END IF;
  SELECT CASE WHEN v_need = '1' AND 验货状态 NOT LIKE '已验货%' THEN '1' ELSE '0' END AS 未验货,
         订单编号, 快递单号, 快递公司, 处理状态 AS 状态, 仓库 AS 所属仓库, 订单净重, 订单毛重, 买家ID, 收货人,
         应收快递费, 实付快递费, DATE_FORMAT(COALESCE(称重时间, NOW()), '%Y-%m-%d %H:%i:%s') AS 称重时间
    FROM pt_order WHERE (快递单号 = p_no OR 订单编号 = p_no) AND 处理状态 <> '已作废';
  IF p_same = '1' AND COALESCE(p_up, '') <> '' THEN
    SELECT CASE WHEN (SELECT GROUP_CONCAT(CONCAT(i.条形码, '*', i.订货数量) ORDER BY i.条形码) FROM pt_order o JOIN pt_order_item i ON i.订单编号 = o.订单编号 WHERE o.快递单号 = p_no OR o.订单编号 = p_no)
                  = (SELECT GROUP_CONCAT(CONCAT(i.条形码, '*', i.订货数量) ORDER BY i.条形码) FROM pt_order o JOIN pt_order_item i ON i.订单编号 = o.订单编号 WHERE o.快递单号 = p_up OR o.订单编号 = p_up)
                THEN '相同' ELSE '不相同' END AS 是否相同;
  END IF;
END //

-- 保存重量:表1列名为“提示”时成功(重复称重的提示含“已称重”),为“异常提示”时失败;表2为实付快递费
DROP PROCEDURE IF EXISTS pt_t1008_22 //
CREATE PROCEDURE pt_t1008_22(p_no varchar(40), p_weight varchar(20), p_weigher varchar(40), p_packer varchar(40), p_boxer varchar(40),
                             p_barcode varchar(40), p_product varchar(40), p_many varchar(10), p_address varchar(200))
BEGIN
  DECLARE v_order varchar(40);
  DECLARE v_gross decimal(10,3);
  DECLARE v_weight decimal(10,3);
  DECLARE v_unchecked varchar(10);
  SELECT 订单编号, 订单毛重, CASE WHEN 验货状态 NOT LIKE '已验货%' THEN '1' ELSE '0' END INTO v_order, v_gross, v_unchecked FROM pt_order
   WHERE (快递单号 = p_no OR 订单编号 = p_no) AND 处理状态 <> '已作废' LIMIT 1;
  SET v_weight = CAST(p_weight AS decimal(10,3));
  IF v_order IS NULL THEN
    SELECT CONCAT('单号', p_no, '没有可称重的订单') AS 异常提示;
  ELSEIF v_unchecked = '1' AND (SELECT Objjc FROM pt_weigh_param WHERE Objname = '110801001') = '1' THEN
    SELECT CONCAT('单号', p_no, '未验货不能进行称重') AS 异常提示;
  ELSEIF v_weight IS NULL OR v_weight <= 0 THEN
    SELECT CONCAT('单号', p_no, '重量无效:', p_weight) AS 异常提示;
  ELSE
    UPDATE pt_order SET 订单毛重 = v_weight, 称重员 = p_weigher, 打包员 = NULLIF(p_packer, ''), 装箱员 = NULLIF(p_boxer, ''),
           称重时间 = NOW(), 实付快递费 = 8 + 2 * GREATEST(CEILING(v_weight) - 1, 0) WHERE 订单编号 = v_order;
    INSERT INTO pt_weigh_log (订单编号, 扫描单单号, 毛重, 称重员, 打包员, 装箱员, 包材条形码, 包材明细编号, 添加多个包材, 地址, 称重时间)
    VALUES (v_order, p_no, v_weight, p_weigher, NULLIF(p_packer, ''), NULLIF(p_boxer, ''), NULLIF(p_barcode, ''), NULLIF(p_product, ''), p_many, p_address, NOW());
    SELECT CASE WHEN v_gross > 0 THEN CONCAT('订单', v_order, '已称重,更新成功!') ELSE CONCAT('订单', v_order, '称重成功!') END AS 提示;
    SELECT 实付快递费 FROM pt_order WHERE 订单编号 = v_order;
  END IF;
END //
DELIMITER ;

DELETE FROM wfpserver.sys_catalog WHERE Part = 'PelnoTix.OrderWeight';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T1008_28', 'Select', 'CALL AGT_TRAD.pt_t1008_28(@扫描单单号)', 'PelnoTix.OrderWeight', '扫描单号是否对应得到订单'),
('WT_USR_T1008_01', 'Select', 'CALL AGT_TRAD.pt_t1008_01(@快递单号, @UpOrderNo, @isOrderSame)', 'PelnoTix.OrderWeight', '称重用的订单信息'),
('WT_USR_T1008_22', 'Select', 'CALL AGT_TRAD.pt_t1008_22(@OrderNo, @OrderWeight, @秤重员, @打包员, @装箱员, @包材条形码, @包材明细编号, @添加多个包材, @wfpip)', 'PelnoTix.OrderWeight', '保存订单重量'),
('WT_USR_T1008_02', 'Select',
 'SELECT Objname, Objjc FROM AGT_TRAD.pt_weigh_param ORDER BY Objname;
  SELECT 包材条形码, 产品明细编号, 包材名称, 进货价, 销售价, 重量 FROM AGT_TRAD.pt_packaging ORDER BY 包材条形码', 'PelnoTix.OrderWeight', '称重参数与包材资料'),
('WT_USR_T1008_03', 'Select', 'SELECT 用户名, 用户姓名 FROM AGT_TRAD.pt_packer ORDER BY 用户名', 'PelnoTix.OrderWeight', '打包员'),
('WT_USR_T1008_23', 'Select',
 'CREATE TEMPORARY TABLE IF NOT EXISTS pt_wrank (名次 int, 称重员 varchar(40), 称重订单数 int);
  DELETE FROM pt_wrank;
  INSERT INTO pt_wrank SELECT RANK() OVER (ORDER BY COUNT(DISTINCT 订单编号) DESC), 称重员, COUNT(DISTINCT 订单编号)
    FROM AGT_TRAD.pt_weigh_log WHERE 称重时间 >= CURDATE() GROUP BY 称重员;
  SELECT 名次, 称重订单数 FROM pt_wrank WHERE 称重员 = @UserName;
  SELECT 名次, 称重员, 称重订单数 FROM pt_wrank ORDER BY 名次, 称重员', 'PelnoTix.OrderWeight', '今日称重排名'),
('WT_USR_T1008_24', 'Select',
 'CREATE TEMPORARY TABLE IF NOT EXISTS pt_outno (出库单号 varchar(40));
  DELETE FROM pt_outno;
  INSERT INTO pt_outno VALUES (CONCAT(''BCCK'', DATE_FORMAT(NOW(), ''%Y%m%d%H%i%s'')));
  INSERT INTO AGT_TRAD.pt_packaging_out (出库单号, 产品明细编号, 仓库, 包材条形码, 包材名称, 数量, 进货价, 销售价, 操作员, 地址, 时间)
  SELECT n.出库单号, t.产品明细编号, t.仓库, t.包材条形码, t.包材名称, t.数量, t.进货价, t.销售价, @wfpuser, @wfpid, NOW()
    FROM tempinto t CROSS JOIN pt_outno n WHERE COALESCE(t.产品明细编号, '''') <> '''';
  SELECT 出库单号 FROM pt_outno;
  SELECT o.包材名称, SUM(o.数量) AS 数量 FROM AGT_TRAD.pt_packaging_out o JOIN pt_outno n ON n.出库单号 = o.出库单号 GROUP BY o.包材名称;
  SELECT CONCAT(''出库单'', 出库单号, ''确认成功'') AS 结果 FROM pt_outno', 'PelnoTix.OrderWeight', '今日包材生成确认出库单'),
('WT_USR_T1008_26', 'Select', 'INSERT INTO AGT_TRAD.pt_weigh_err (WFPUSER, 错误信息, 订单编号, WFPIP, 时间) VALUES (@WFPUSER, @错误信息, @订单编号, @WFPIP, NOW())', 'PelnoTix.OrderWeight', '称重错误日志'),
('WT_USR_T0404_30', 'Select',
 'SELECT p.订单编号, p.快递单号, p.验货员, p.配货员, p.验货方式, p.验货时间, o.订单毛重
    FROM AGT_TRAD.pt_inspection p LEFT JOIN AGT_TRAD.pt_order o ON o.订单编号 = p.订单编号
   WHERE p.验货时间 BETWEEN @开始时间 AND @结束时间 ORDER BY p.验货时间', 'PelnoTix.OrderWeight', '时间段内已验货的订单(TALVENO WFPUSER_T0404ServerBLL.SelectInspectionOrder)');
