-- IxmeBex (Amazon MWS): the task rows of the example account demo that name the plug-in (bin/IxmeBex.dll; the host
-- is started in bin/). key1..key4 = AWSAccessKeyId, AWSSecretAccessKey, SellerId, MarketplaceId: the
-- seller of the MWS stand-in's sample state (stubs/MwsServer/sample-data.xml). Shop AMZ01 ships order by order, AMZ02
-- in batches (是否批量发货 = 1); each has two waybills waiting (AMZ01's second order is canceled on the platform, so its
-- report is refused). Re-runnable: replaces only these rows.
USE wfp;
DELETE FROM T接口_店铺任务表 WHERE 主帐号 = 'demo' AND 店铺编号 IN ('AMZ01', 'AMZ02');
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
  key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 是否批量发货, 失败重试次数, 线程数) VALUES
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '同步订单', '1', 'IxmeBex.dll', 'Trade', 'GetTrade',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '10', '正常', '2024-01-01 00:00:00', '', 'Unshipped', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '订单守护', '1', 'IxmeBex.dll', 'Trade', 'GetTrade',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '30', '正常', '2024-01-01 00:00:00', '', 'Unshipped', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '批量发货', '1', 'IxmeBex.dll', 'Delivery', 'DeliveryTrade',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '10', '正常', '', '', '', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '发货守护', '1', 'IxmeBex.dll', 'Delivery', 'DeliveryTrade',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '30', '正常', '', '', '', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '同步商品', '1', 'IxmeBex.dll', 'Item', 'GetItems',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '60', '正常', '', '', '', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ01', '亚马逊样例店', '上下架', '1', 'IxmeBex.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '10', '正常', '', '', '', '0', '3', '1'),
('demo', 'demo', '亚马逊', 'AMZ02', '亚马逊样例店(批量发货)', '批量发货', '1', 'IxmeBex.dll', 'DeliveryPiLiang', 'DeliveryTradePL',
 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '10', '正常', '', '', '', '1', '3', '1');

DELETE FROM T接口_待发货快递单 WHERE 主帐号 = 'demo' AND 店铺编号 IN ('AMZ01', 'AMZ02');
INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, 快递单号) VALUES
('demo', '亚马逊', 'AMZ01', 'AMZ-S1', 'C01-1000001-0000001', 'C01-1000001-0000001', '顺丰速运', '顺丰速运', 'SF100000001'),
('demo', '亚马逊', 'AMZ01', 'AMZ-S2', 'C01-1000003-0000003', 'C01-1000003-0000003', '顺丰速运', '顺丰速运', 'SF100000002'),
('demo', '亚马逊', 'AMZ02', 'AMZ-P1', 'C01-1000002-0000002', 'C01-1000002-0000002', '圆通速递', '圆通速递', 'YT200000001'),
('demo', '亚马逊', 'AMZ02', 'AMZ-P2', 'C01-1000004-0000004', 'C01-1000004-0000004', '圆通速递', '圆通速递', 'YT200000002');
