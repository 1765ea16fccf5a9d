-- EldaDor_TaoBao (Taobao): the shop TB01's task rows naming EldaDor_TaoBao.dll in the engine's T接口_店铺任务表
-- (DortaRo/sql, loaded first by .ci/db), and the account database tbshop the engine's staging tables go to.
-- Credentials, relay account and window are those of the relay/router stand-in (stubs/TaobaoRouter/seed.json);
-- 中转服务器 points at it with its encryption off. Re-runnable: deletes and inserts only the rows naming EldaDor_TaoBao.dll.
CREATE DATABASE IF NOT EXISTS tbshop DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'EldaDor_TaoBao.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数,
                          中转服务器, 主帐号密码, 服务器) VALUES
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步订单', '1', 'EldaDor_TaoBao.dll', 'Trade', 'GetTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '批量发货', '1', 'EldaDor_TaoBao.dll', 'Delivery', 'DeliveryTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步商品', '1', 'EldaDor_TaoBao.dll', 'Item', 'GetItems',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '60', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '订单插旗', '1', 'EldaDor_TaoBao.dll', 'FlagRemarks', 'FlagRemarksInfo',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步退款单', '1', 'EldaDor_TaoBao.dll', 'Refunds', 'GetTradeRefunds',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步修改订单', '1', 'EldaDor_TaoBao.dll', 'ModifyTrade', 'GetModifyTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB01', '测试淘宝店', '同步订单明细', '1', 'EldaDor_TaoBao.dll', 'DetailedTrade', 'GetDetailedTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
-- TB02: the same shop run by EldaDor_TaoBao.dll's own AutoUpDownFrame / ExtendedFun / CreateTrade (TB01 runs ElraTec.dll's)
('tbshop', 'tbshop', '淘宝', 'TB02', '测试淘宝店', '上下架', '1', 'EldaDor_TaoBao.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '', '', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB02', '测试淘宝店', '同步评价', '1', 'EldaDor_TaoBao.dll', 'ExtendedFun', 'GetTradeRate',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝', 'TB02', '测试淘宝店', '同步创建订单', '1', 'EldaDor_TaoBao.dll', 'CreateTrade', 'GetCreateTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '100', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01');

-- Example input of the jobs that report to the platform: a waybill to report (批量发货) and a flag with memo (订单插旗).
DELETE FROM T接口_待发货快递单 WHERE 主帐号 = 'tbshop' AND 店铺编号 = 'TB01';
INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号) VALUES
('tbshop', '淘宝', 'TB01', 'TB-S0001', '3001001', '3001001', '圆通速递', '圆通速递', 'YTO', 'YT3001001'),
('tbshop', '淘宝', 'TB01', 'TB-S0002', '3001002', '3001002', '圆通速递', '圆通速递', 'YTO', 'YT3001002');
DELETE FROM T接口_订单插旗 WHERE 主帐号 = 'tbshop' AND 店铺编号 = 'TB01';
INSERT INTO T接口_订单插旗 (主帐号, 平台类型, 店铺编号, 原始编号, 订单编号, 旗帜代码, 备注内容) VALUES
('tbshop', '淘宝', 'TB01', '3001001', 'D3001001', '2', '已核对地址');
