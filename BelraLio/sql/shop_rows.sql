-- BelraLio (Meilishuo): the demo shop's task rows (文件 BelraLio.dll) in the engine's T接口_店铺任务表, and waybills waiting for 批量发货
-- in T接口_待发货快递单 (both tables: DortaRo/sql/01_schema.sql, loaded first by .ci/db). The keys are those of the
-- stand-in's seed (stubs/MeilishuoApi/data/MeilishuoApi.seed.json); an empty 开始时间 starts the window 同步时间段 hours back.
-- 文件 names the DLL beside DortaRoHost.exe (start the host in bin/); 软件版本 0 is the version of the shipped host config
-- (a host run for another version, as the tests do, leaves these rows alone). Re-runnable: touches only rows of shop MLS001.
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'BelraLio.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 同步时间段, 单据状态, 是否批量发货, 失败重试次数, 线程数, 软件版本) VALUES
('demo', 'demo', '美丽说', 'MLS001', '美丽说示例店铺', '同步订单', '1', 'BelraLio.dll', 'Trade', 'GetTrade',
 '', 'MLSVCODE01', '', '', '10', '正常', '', '', '48', '', '0', '3', '1', '0'),
('demo', 'demo', '美丽说', 'MLS001', '美丽说示例店铺', '订单守护', '1', 'BelraLio.dll', 'Trade', 'GetTrade',
 '', 'MLSVCODE01', '', '', '10', '正常', '', '', '48', '', '0', '3', '1', '0'),
('demo', 'demo', '美丽说', 'MLS001', '美丽说示例店铺', '批量发货', '1', 'BelraLio.dll', 'Delivery', 'DeliveryTrade',
 '', 'MLSVCODE01', '', '', '10', '正常', '', '', '48', '', '0', '3', '1', '0'),
('demo', 'demo', '美丽说', 'MLS001', '美丽说示例店铺', '发货守护', '1', 'BelraLio.dll', 'Delivery', 'DeliveryTrade',
 '', 'MLSVCODE01', '', '', '10', '正常', '', '', '48', '', '0', '3', '1', '0');

DELETE FROM T接口_待发货快递单 WHERE 主帐号 = 'demo' AND 店铺编号 = 'MLS001';
INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, 快递单号, 子订单列表, 订单包裹数量, 订单可发包裹数量, 美丽说编号) VALUES
('demo', '美丽说', 'MLS001', 'MLS-W1', 'M161201001', 'M161201001', '顺丰速运', '顺丰速运', 'SF1000000040', '', '', '', 'shunfeng'),
('demo', '美丽说', 'MLS001', 'MLS-W2', 'M161201002', 'M161201002', '韵达快运', '韵达快运', 'YD4000000041', '', '', '', 'yunda');
