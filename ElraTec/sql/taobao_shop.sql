-- ElraTec (Taobao through the vendor relay): the shop TB01's task rows naming ElraTec.dll in the engine's
-- T接口_店铺任务表 (DortaRo/sql, loaded first by .ci/db), and the account database tbshop.
-- Credentials, relay account (主帐号 / 主帐号密码 / 服务器) and window are those of the relay/router stand-in
-- (stubs/TaobaoRouter/seed.json). Re-runnable: deletes and inserts only the rows naming ElraTec.dll.
CREATE DATABASE IF NOT EXISTS tbshop DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'ElraTec.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数,
                          中转服务器, 主帐号密码, 服务器) VALUES
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '上下架', '1', 'ElraTec.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步评价', '1', 'ElraTec.dll', 'ExtendedFun', 'GetTradeRate',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步创建订单', '1', 'ElraTec.dll', 'CreateTrade', 'GetCreateTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '订单全链路', '1', 'ElraTec.dll', 'TradeRelease', 'TradeReleaseInfo',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01');

-- Example input of 订单全链路: a full-link state to report for an order.
DELETE FROM T接口_订单全链路 WHERE 主帐号 = 'tbshop' AND 店铺编号 = 'TB01';
INSERT INTO T接口_订单全链路 (主帐号, 平台类型, 店铺编号, 原始编号, 外部平台子单号, 平台状态, 操作时间, 客服ID) VALUES
('tbshop', '淘宝', 'TB01', '3001001', '300100101,300100102', 'X_LOGISTICS_PRINTED', '2025-06-01 14:00:00', 'kf01');
