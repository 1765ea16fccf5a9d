-- LordaVik (JD): the shop's task rows (文件 LordaVik.dll) in the engine's T接口_店铺任务表
-- (DortaRo/sql/01_schema.sql, loaded before this file by .ci/db).
-- Credentials are those of the JD router stand-in (stubs/JDRouter/data/JDRouter.seed.json); the window
-- covers its orders. Re-runnable: deletes and inserts only the rows naming LordaVik.dll.
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'LordaVik.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数) VALUES
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '同步订单', '1', 'LordaVik.dll', 'Trade', 'GetTrade',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '10', '正常', '2026-12-01 00:00:00', '2026-12-31 23:59:59', 'WAIT_SELLER_STOCK_OUT', '50'),
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '订单守护', '1', 'LordaVik.dll', 'Trade', 'GetTrade',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '10', '正常', '2026-12-01 00:00:00', '2026-12-31 23:59:59', 'WAIT_SELLER_STOCK_OUT', '50'),
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '同步修改订单', '1', 'LordaVik.dll', 'ModifyTrade', 'GetModifyTrade',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '10', '正常', '2026-12-01 00:00:00', '2026-12-31 23:59:59', '', '50'),
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '同步订单明细', '1', 'LordaVik.dll', 'DetailedTrade', 'GetDetailedTrade',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '10', '正常', '', '', '', '50'),
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '同步商品', '1', 'LordaVik.dll', 'Item', 'GetItems',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '60', '正常', '', '', '', '50'),
('demo', 'demo', '京东', 'JD001', '京东示例店铺', '上下架', '1', 'LordaVik.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '10', '正常', '', '', '', '50');
