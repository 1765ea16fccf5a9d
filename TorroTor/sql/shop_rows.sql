-- TorroTor (1688): the demo shop's task rows (文件 TorroTor.dll) in the engine's T接口_店铺任务表, and two waybills
-- waiting for 批量发货 in T接口_待发货快递单 (both tables: DortaRo/sql/01_schema.sql, loaded first by .ci/db).
-- The keys are those of the 1688 stand-in's seed (stubs/Api1688/data/Api1688.seed.json); an empty 开始时间 starts the window
-- 同步时间段 hours back. 文件 names the DLL beside DortaRoHost.exe; 软件版本 0 is the version of the shipped host
-- config (a host run for another version, as the tests do, leaves these rows alone). Re-runnable: touches only rows of shop ALI001.
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'TorroTor.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 同步时间段, 单据状态, 失败重试次数, 线程数, 软件版本) VALUES
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '同步订单', '1', 'TorroTor.dll', 'Trade', 'GetTrade',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0'),
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '订单守护', '1', 'TorroTor.dll', 'Trade', 'GetTrade',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0'),
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '批量发货', '1', 'TorroTor.dll', 'Delivery', 'DeliveryTrade',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0'),
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '发货守护', '1', 'TorroTor.dll', 'Delivery', 'DeliveryTrade',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0'),
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '同步商品', '1', 'TorroTor.dll', 'Item', 'GetItems',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0'),
('demo', 'demo', '阿里巴巴', 'ALI001', '1688示例店铺', '上下架', '1', 'TorroTor.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 '1688APPKEY01', 'alisecret01', 'alirefresh01', 'b2b-seller01', '10', '正常', '', '', '48', '', '3', '1', '0');

DELETE FROM T接口_待发货快递单 WHERE 主帐号 = 'demo' AND 店铺编号 = 'ALI001';
INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, 快递单号) VALUES
('demo', '阿里巴巴', 'ALI001', 'ALI-W1', '880001', '880001', '顺丰速运', '顺丰速运', 'SF1000000001'),
('demo', '阿里巴巴', 'ALI001', 'ALI-W2', '880002', '880002', '中通快递', '中通快递', 'ZT2000000002');
