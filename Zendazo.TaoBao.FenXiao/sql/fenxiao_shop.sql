-- Zendazo.TaoBao.FenXiao (Taobao distribution): the shop FX01's task rows naming Zendazo.TaoBao.FenXiao.dll in the
-- engine's T接口_店铺任务表 (DortaRo/sql, loaded first by .ci/db), and the account database tbshop.
-- Credentials, relay account and window are those of the relay/router stand-in (stubs/TaobaoRouter/seed.json).
-- Re-runnable: deletes and inserts only the rows naming Zendazo.TaoBao.FenXiao.dll.
CREATE DATABASE IF NOT EXISTS tbshop DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE wfp;

DELETE FROM T接口_店铺任务表 WHERE 文件 = 'Zendazo.TaoBao.FenXiao.dll';
INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法,
                          key1, key2, key3, key4, 同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数,
                          中转服务器, 主帐号密码, 服务器) VALUES
('tbshop', 'tbshop', '淘宝分销', 'FX01', '测试分销店', '同步订单', '1', 'Zendazo.TaoBao.FenXiao.dll', 'Trade', 'GetTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '20', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝分销', 'FX01', '测试分销店', '同步经销单', '1', 'Zendazo.TaoBao.FenXiao.dll', 'Trade_Dealers', 'GetTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '', '10', '正常',
 '2025-06-01 00:00:00', '2025-06-02 00:00:00', '', '20', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝分销', 'FX01', '测试分销店', '同步商品', '1', 'Zendazo.TaoBao.FenXiao.dll', 'Item', 'GetItems',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '', '60', '正常',
 '', '', '', '20', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝分销', 'FX01', '测试分销店', '上下架', '1', 'Zendazo.TaoBao.FenXiao.dll', 'AutoUpDownFrame', 'UpdateUpDownInfo',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '', '10', '正常',
 '', '', '', '20', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01'),
('tbshop', 'tbshop', '淘宝分销', 'FX01', '测试分销店', '批量发货', '1', 'Zendazo.TaoBao.FenXiao.dll', 'Delivery', 'DeliveryTrade',
 '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '', '10', '正常',
 '', '', '', '20', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', 'tbRelayPass16abc', 'rds01');

-- Example input of 批量发货: a distribution order sent offline and a dealer order (是否经销单) sent online (mailType 在线下单).
DELETE FROM T接口_待发货快递单 WHERE 主帐号 = 'tbshop' AND 店铺编号 = 'FX01';
INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, mailType, 是否经销单) VALUES
('tbshop', '淘宝分销', 'FX01', 'FX-S0001', '7001001', '7001001', '圆通速递', '圆通速递', 'YTO', 'YT7001001', '', ''),
('tbshop', '淘宝分销', 'FX01', 'FX-S0002', '7501001', '7501001', '顺丰速运', '顺丰速运', 'SF', 'SF7501001', '在线下单', 'True');
