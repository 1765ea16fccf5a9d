-- bririTra (数据同步平台 client screens): the WT_USR_T2018_* objects the screens call through the WFP server, the
-- business tables they read and write (demo000001.sync_*), the shops of user demo, and the works that open the screens
-- from wfp.exe's menu (WK_USR_T2018 -> plug-in bririTra.SyncScreens) and the delivery-failure log (WF_USR_T2007).
-- Re-runnable: catalog and metadata rows with Part = 'bririTra' are deleted and inserted again, the sync_* tables
-- dropped and created.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'bririTra';
DELETE FROM wt_workflow WHERE Part = 'bririTra';
DELETE FROM wt_work WHERE Part = 'bririTra';
DELETE FROM wt_showpanel WHERE Part = 'bririTra';
DELETE FROM wt_worktable WHERE Part = 'bririTra';
DELETE FROM wt_workfieldset WHERE Part = 'bririTra';
DELETE FROM wt_worktablelink WHERE Part = 'bririTra';

-- ---------------------------------------------------------------- works
-- WK_USR_T2018: the list of screens; the link 打开 passes the chosen row (窗体 = class name) to bririTra.SyncScreens.
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_USR_T2018', '数据同步平台', '网店订单、发货、商品的同步窗体', 'WK_USR_T2018', 0, 'bririTra');
-- WF_USR_T2007 / WF_USR_A1018 are opened by Delivery's 失败日志 (software version 2 / 1); the second stays out of the menu.
-- A log lists an order once per failed try, so no field of it is a key.
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, RightSelect, Part) VALUES
('WK_USR_T2018', '数据同步平台', '同步窗体', 'WF_USR_T2018', 'WT_USR_T2018_00', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 1, 'bririTra'),
('WF_USR_T2007', '发货失败日志监控', '批量发货失败的订单', 'WF_USR_T2018', 'WF_USR_T2007', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 1, 'bririTra'),
('WF_USR_A1018', '发货失败日志监控', '批量发货失败的订单（一代）', 'WF_USR_T2018', 'WF_USR_A1018', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 0, 'bririTra');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part) VALUES
('WK_USR_T2018', 'L_USR_T2018_00', '同步窗体', 'WT_USR_T2018_00', '同步窗体', 'WT_USR_T2018_00', '同步窗体', 'tab', 1, 1, 0, NULL, 'bririTra'),
('WK_USR_T2018', 'L_USR_T2018_Open', '打开', 'WT_USR_T2018_00', '同步窗体', 'WT_USR_T2018_Open', '打开', 'window', 1, 2, 1, NULL, 'bririTra'),
('WF_USR_T2007', 'L_USR_T2007_01', '失败日志', 'WF_USR_T2007', '发货失败', 'WF_USR_T2007', '发货失败', 'tab', 1, 1, 0, NULL, 'bririTra'),
('WF_USR_A1018', 'L_USR_A1018_01', '失败日志', 'WF_USR_A1018', '发货失败', 'WF_USR_A1018', '发货失败', 'tab', 1, 1, 0, NULL, 'bririTra');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES
('L_USR_T2018_00', 'A', 'bririTra'),
('L_USR_T2018_Open', 'A', 'bririTra'),
('L_USR_T2007_01', 'A', 'bririTra'),
('L_USR_A1018_01', 'A', 'bririTra');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, Part) VALUES
('WT_USR_T2018_00', '同步窗体', '数据同步平台的窗体', NULL, 'G', 0, 'bririTra'),
('WT_USR_T2018_Open', '打开', '打开所选的同步窗体', 'CUS_Assmbly:bririTra.dll||bririTra.SyncScreens', 'G', 0, 'bririTra'),
('WF_USR_T2007', '发货失败', '批量发货失败的订单（结果代码大于 2）', NULL, 'G', 0, 'bririTra'),
('WF_USR_A1018', '发货失败', '批量发货失败的订单（结果代码大于 2）', NULL, 'G', 0, 'bririTra');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_USR_T2018_00', '序号', '序号', 0, 'int', 'BASC_NUMTEXT', 10, 0, 'ASC', '序号', 0, 'bririTra'),
('WT_USR_T2018_00', '名称', '名称', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '名称', 0, 'bririTra'),
('WT_USR_T2018_00', '窗体', '窗体', 1, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '窗体', 0, 'bririTra'),
('WT_USR_T2018_00', '说明', '说明', 0, 'string', 'BASC_TEXTBOX', 200, 1, NULL, '说明', 0, 'bririTra'),
('WT_USR_T2018_Open', '窗体', '窗体', 1, 'string', 'BASC_TEXTBOX', 50, 0, NULL, '窗体', 0, 'bririTra'),
('WF_USR_T2007', '店铺编号', '店铺编号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '店铺编号', 0, 'bririTra'),
('WF_USR_T2007', '原始编号', '原始编号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '原始编号', 0, 'bririTra'),
('WF_USR_T2007', '快递公司', '快递公司', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '快递公司', 0, 'bririTra'),
('WF_USR_T2007', '快递单号', '快递单号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '快递单号', 0, 'bririTra'),
('WF_USR_T2007', '结果代码', '结果代码', 0, 'string', 'BASC_TEXTBOX', 10, 0, NULL, '结果代码', 0, 'bririTra'),
('WF_USR_T2007', '平台响应', '平台响应', 0, 'string', 'BASC_TEXTBOX', 500, 1, NULL, '平台响应', 0, 'bririTra'),
('WF_USR_T2007', '写入时间', '写入时间', 0, 'string', 'BASC_TEXTBOX', 20, 0, 'DESC', '写入时间', 0, 'bririTra'),
('WF_USR_A1018', '店铺编号', '店铺编号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '店铺编号', 0, 'bririTra'),
('WF_USR_A1018', '原始编号', '原始编号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '原始编号', 0, 'bririTra'),
('WF_USR_A1018', '快递公司', '快递公司', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '快递公司', 0, 'bririTra'),
('WF_USR_A1018', '快递单号', '快递单号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '快递单号', 0, 'bririTra'),
('WF_USR_A1018', '结果代码', '结果代码', 0, 'string', 'BASC_TEXTBOX', 10, 0, NULL, '结果代码', 0, 'bririTra'),
('WF_USR_A1018', '平台响应', '平台响应', 0, 'string', 'BASC_TEXTBOX', 500, 1, NULL, '平台响应', 0, 'bririTra'),
('WF_USR_A1018', '写入时间', '写入时间', 0, 'string', 'BASC_TEXTBOX', 20, 0, 'DESC', '写入时间', 0, 'bririTra');

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T2018_00', 'Select',
 'SELECT 序号, 名称, 窗体, 说明 FROM AGT_TRAD.sync_screen ORDER BY 序号',
 'bririTra', '数据同步平台: the screens'),
('WT_USR_T2018_Open', 'Select',
 'SELECT 窗体 FROM AGT_TRAD.sync_screen WHERE 1 = 0',
 'bririTra', 'plug-in table (CUS_Assmbly)'),
('WF_USR_T2007', 'Select',
 'SELECT 店铺编号, 原始编号, 快递公司, 快递单号, 结果代码, 响应 AS 平台响应, DATE_FORMAT(写入时间, ''%Y-%m-%d %H:%i:%s'') AS 写入时间
    FROM AGT_TRAD.sync_delivery_log WHERE CAST(结果代码 AS SIGNED) > 2 ORDER BY ID DESC',
 'bririTra', '发货失败日志监控 (Delivery.cs 失败日志, version 2)'),
('WF_USR_A1018', 'Select',
 'SELECT 店铺编号, 原始编号, 快递公司, 快递单号, 结果代码, 响应 AS 平台响应, DATE_FORMAT(写入时间, ''%Y-%m-%d %H:%i:%s'') AS 写入时间
    FROM AGT_TRAD.sync_delivery_log WHERE CAST(结果代码 AS SIGNED) > 2 ORDER BY ID DESC',
 'bririTra', '发货失败日志监控 (Delivery.cs 失败日志, version 1)');

-- ---------------------------------------------------------------- the screens' objects
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
-- 01 shops: Tables[1] 店铺编号, 店铺名称, 平台店铺名称 ([平台]店铺名称), 平台, 代码 (code|name|platform|key1..key4|dll|states|key5|key6|relay|...);
--    Tables[2] 时间间隔 (minutes between staging -> business imports, read for software version 1)
('WT_USR_T2018_01', 'Select',
 'SELECT 店铺编号, 店铺名称, CONCAT(''['', 平台类型, '']'', 店铺名称) AS 平台店铺名称, 平台类型 AS 平台,
         CONCAT_WS(''|'', 店铺编号, 店铺名称, 平台类型, key1, key2, key3, key4, 文件, 订单状态, key5, key6, 中转服务器,
                   ''0'', ''0'', ''1'', 旺旺ID, '''', ''0'', 是否批量发货, '''', '''', 主帐号密码, 服务器, '''', '''') AS 代码
    FROM AGT_TRAD.sync_shop ORDER BY 店铺编号;
  SELECT 10 AS 时间间隔',
 'bririTra', 'ClientTrade.GetShopInfo'),
-- 02 Select: one page of downloaded orders (tempinto) and lines (tempinto1) into the staging tables
('WT_USR_T2018_02', 'Select',
 'SELECT CONCAT(''成功:下载'', COUNT(t.订单编号), '',导入'', IFNULL(SUM(s.订单编号 IS NULL AND o.订单编号 IS NULL), 0),
                '',更新'', IFNULL(SUM(s.订单编号 IS NOT NULL OR o.订单编号 IS NOT NULL), 0)) AS 结果
    FROM tempinto t
    LEFT JOIN AGT_TRAD.sync_trade_stage s ON s.店铺编号 = @ShopId AND s.订单编号 = t.订单编号
    LEFT JOIN AGT_TRAD.sync_order o ON o.店铺编号 = @ShopId AND o.订单编号 = t.订单编号;
  DELETE s FROM AGT_TRAD.sync_trade_stage_item s JOIN tempinto t ON t.订单编号 = s.订单编号 WHERE s.店铺编号 = @ShopId;
  REPLACE INTO AGT_TRAD.sync_trade_stage (主帐号, 店铺编号, 平台类型, 订单编号, 订单状态, 买家会员名, 收货人姓名, 收货地址, 联系手机,
         总金额, 买家实际支付金额, 订单创建时间, 订单付款时间, 宝贝总数量, 批次, 操作员)
  SELECT @Dbname, @ShopId, @PlatForm, 订单编号, 订单状态, 买家会员名, 收货人姓名, 收货地址, 联系手机, 总金额, 买家实际支付金额,
         订单创建时间, 订单付款时间, 宝贝总数量, @runbattch, @WFPUSER
    FROM tempinto WHERE IFNULL(订单编号, '''') <> '''';
  INSERT INTO AGT_TRAD.sync_trade_stage_item (店铺编号, 订单编号, 子订单编号, 标题, 商家编码, 购买数量, 价格, 订单状态, 退款状态, 批次)
  SELECT @ShopId, 订单编号, 子订单编号, 标题, 商家编码, 购买数量, 价格, 订单状态, 退款状态, @runbattch
    FROM tempinto1 WHERE IFNULL(订单编号, '''') <> ''''',
 'bririTra', 'ClientTrade.TradeWrite'),
-- 02 Insert: staging -> business orders (the timer of the first order sync)
('WT_USR_T2018_02', 'Insert',
 'SELECT CONCAT(''中转表写入业务表'', COUNT(*), ''单'') AS 结果 FROM AGT_TRAD.sync_trade_stage;
  INSERT INTO AGT_TRAD.sync_order (店铺编号, 订单编号, 平台类型, 订单状态, 买家会员名, 收货人姓名, 收货地址, 联系手机, 总金额,
         买家实际支付金额, 订单创建时间, 订单付款时间, 宝贝总数量)
  SELECT 店铺编号, 订单编号, 平台类型, 订单状态, 买家会员名, 收货人姓名, 收货地址, 联系手机, 总金额, 买家实际支付金额,
         订单创建时间, 订单付款时间, 宝贝总数量 FROM AGT_TRAD.sync_trade_stage
  ON DUPLICATE KEY UPDATE 订单状态 = VALUES(订单状态), 收货人姓名 = VALUES(收货人姓名), 收货地址 = VALUES(收货地址),
         联系手机 = VALUES(联系手机), 总金额 = VALUES(总金额), 买家实际支付金额 = VALUES(买家实际支付金额),
         订单付款时间 = VALUES(订单付款时间), 宝贝总数量 = VALUES(宝贝总数量), 更新时间 = NOW();
  DELETE i FROM AGT_TRAD.sync_order_item i JOIN AGT_TRAD.sync_trade_stage s ON s.店铺编号 = i.店铺编号 AND s.订单编号 = i.订单编号;
  INSERT INTO AGT_TRAD.sync_order_item (店铺编号, 订单编号, 子订单编号, 标题, 商家编码, 购买数量, 价格, 订单状态, 退款状态)
  SELECT 店铺编号, 订单编号, 子订单编号, 标题, 商家编码, 购买数量, 价格, 订单状态, 退款状态 FROM AGT_TRAD.sync_trade_stage_item;
  DELETE FROM AGT_TRAD.sync_trade_stage_item;
  DELETE FROM AGT_TRAD.sync_trade_stage',
 'bririTra', 'ClientTrade.TradeToBusiness'),
-- 07 orders the server wants downloaded again: 读取 stamps them with one batch and lists them, 删除 drops that batch
('WT_USR_T2018_07', 'Select',
 'UPDATE AGT_TRAD.sync_todownload SET runbattch = MD5(CONCAT(店铺编号, NOW(6)))
   WHERE 店铺编号 = @shopId AND @type = ''读取'';
  DELETE FROM AGT_TRAD.sync_todownload WHERE 店铺编号 = @shopId AND @type = ''删除'' AND runbattch = IFNULL(@runbattch, '''') AND runbattch <> '''';
  SELECT 订单编号, runbattch FROM AGT_TRAD.sync_todownload WHERE 店铺编号 = @shopId AND @type = ''读取''',
 'bririTra', 'ClientTrade.GetDelTradeList'),
-- 08 run summary of a sync / delivery / flag pass
('WT_USR_T2018_08', 'Select',
 'INSERT INTO AGT_TRAD.sync_runlog (主帐号, 平台类型, 店铺编号, 开始时间, 结束时间, 执行开始时间, 执行结束时间, 是否成功, 执行信息,
         执行结果, 同步方式, 文件1, 文件2, 批次, 功能)
  VALUES (@Dbname, @PlatForm, @shopid, @starttime, @endtime, @excutestarttime, @excuteendtime, @success, @excuterunmsg,
          @excutemsg, @runmodel, @file1, @file2, @runbatch, @runtype)',
 'bririTra', 'ClientTrade.InsertTradeRunMsg'),
-- 09 waybills to report to the platform (批量发货)
('WT_USR_T2018_09', 'Select',
 'SELECT 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, 子订单列表, 是否子订单发货, 订单包裹数量,
         订单可发包裹数量, 美丽说编号, 建行物流编号, ''0'' AS 合并, ''1'' AS `check`, 发货状态 AS 状态, mailType, 是否经销单, 子订单退款
    FROM AGT_TRAD.sync_waybill WHERE 店铺编号 = @shoptype AND 发货状态 = ''待发货'' ORDER BY ID LIMIT 1000',
 'bririTra', 'ClientDelivery.GetDeliveryTrade'),
-- 10 waybills whose report failed (发货守护)
('WT_USR_T2018_10', 'Select',
 'SELECT 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, 子订单列表, 是否子订单发货, 订单包裹数量,
         订单可发包裹数量, 美丽说编号, 建行物流编号, ''0'' AS 合并, ''1'' AS `check`, 发货状态 AS 状态, mailType, 是否经销单, 子订单退款
    FROM AGT_TRAD.sync_waybill WHERE 店铺编号 = @shopid AND 发货状态 = ''发货失败'' ORDER BY ID',
 'bririTra', 'ClientDelivery.GetDeliveryGuardTrade'),
-- 11 one report: logged; result code 2 or less = shipped, else failed
('WT_USR_T2018_11', 'Select',
 'INSERT INTO AGT_TRAD.sync_delivery_log (操作员, 主帐号, 店铺编号, 平台类型, 是否守护, 结果代码, 关键字, 操作, 步骤, 原始编号,
         快递公司代码, 快递公司, 快递单号, 请求, 响应, 批次, 系统编号, 子订单列表, 是否子订单发货)
  VALUES (@操作员, @dbname, @shopid, @platform, @isGuard, @resultType, @KeyStr, @operation, @step, @tid, @company_code,
          @company_name, @out_sid, @requeststr, @responeStr, @runbatch, @sysid, @sub_tid, @isZiOrder);
  UPDATE AGT_TRAD.sync_waybill SET 发货状态 = IF(CAST(@resultType AS SIGNED) <= 2, ''已发货'', ''发货失败''), 发货结果 = @responeStr,
         发货次数 = 发货次数 + 1, 发货时间 = NOW()
   WHERE 店铺编号 = @shopid AND 系统编号 = @sysid',
 'bririTra', 'ClientDelivery.WriteDeliveryLog'),
-- 12 after a round with shipped waybills: their business orders are marked shipped
('WT_USR_T2018_12', 'Select',
 'UPDATE AGT_TRAD.sync_order o JOIN AGT_TRAD.sync_waybill w ON w.店铺编号 = o.店铺编号 AND w.原始编号 = o.订单编号
     SET o.软件状态 = ''已发货'', o.更新时间 = NOW()
   WHERE w.发货状态 = ''已发货'' AND o.软件状态 <> ''已发货''',
 'bririTra', 'ClientDelivery.UpdateDeliveryStatus'),
-- 13 flags / memos waiting to be set on the platform
('WT_USR_T2018_13', 'Select',
 'SELECT 选择, 原始编号, 订单编号, 备注内容, 旗帜颜色, 旗帜代码, '''' AS 操作结果
    FROM AGT_TRAD.sync_flag WHERE 店铺编号 = @shopid AND 插旗状态 = ''待插旗'' ORDER BY ID',
 'bririTra', 'ClientRemark.GetOrderRemark'),
-- 14 one flag result: logged; code 1 = flagged
('WT_USR_T2018_14', 'Select',
 'INSERT INTO AGT_TRAD.sync_flag_log (操作员, 主帐号, 平台类型, 店铺编号, 结果代码, 操作, 原始编号, 订单编号, 请求, 响应)
  VALUES (@操作员, @dbname, @platform, @shopid, @resultType, @operation, @yid, @tid, @requeststr, @responestr);
  UPDATE AGT_TRAD.sync_flag SET 插旗状态 = IF(@resultType = ''1'', ''已插旗'', ''插旗失败''), 插旗结果 = @responestr, 插旗时间 = NOW()
   WHERE 店铺编号 = @shopid AND 原始编号 = @yid AND 插旗状态 = ''待插旗''',
 'bririTra', 'ClientRemark.WriteDeliveryLog'),
-- 15 the 订单同步员 permission of the logged-in user (a row = permitted)
('WT_USR_T2018_15', 'Select',
 'SELECT 用户, 岗位 FROM AGT_TRAD.sync_right WHERE 用户 = @SYSUser AND 岗位 = ''订单同步员''',
 'bririTra', 'GetOrder.GetModuleRight'),
-- 16 the server's clock
('WT_USR_T2018_16', 'Select',
 'SELECT DATE_FORMAT(NOW(), ''%Y-%m-%d %H:%i:%s'') AS 服务器时间',
 'bririTra', 'ClientTrade.GetServersTime'),
-- 17 order monitor: the platform's orders (tempinto) the software lacks (Tables[1]) and the software's counts in the window (Tables[2])
('WT_USR_T2018_17', 'Select',
 'SELECT 0 AS 选择, t.订单编号, t.订单创建时间 AS 订货日期, t.订单付款时间 AS 付款日期, t.订单状态 AS 线上状态,
         IFNULL(st.objjc, t.订单状态) AS 线上中文状态, ''未下载'' AS 软件状态, ''软件中没有此订单'' AS 备注
    FROM tempinto t
    LEFT JOIN AGT_TRAD.sync_state st ON st.平台类型 = @platform AND st.状态 = t.订单状态
   WHERE NOT EXISTS (SELECT 1 FROM AGT_TRAD.sync_order o WHERE o.店铺编号 = @shopid AND o.订单编号 = t.订单编号)
     AND NOT EXISTS (SELECT 1 FROM AGT_TRAD.sync_trade_stage s WHERE s.店铺编号 = @shopid AND s.订单编号 = t.订单编号)
   ORDER BY t.订单创建时间;
  SELECT COUNT(*) AS 总数量, IFNULL(SUM(软件状态 IN (''已审核'', ''已打印'', ''已验货'', ''已发货'')), 0) AS 已审核数量,
         IFNULL(SUM(软件状态 IN (''已打印'', ''已验货'', ''已发货'')), 0) AS 已打印数量,
         IFNULL(SUM(软件状态 IN (''已验货'', ''已发货'')), 0) AS 已验货数量, IFNULL(SUM(软件状态 = ''已发货''), 0) AS 已发货数量
    FROM AGT_TRAD.sync_order WHERE 店铺编号 = @shopid AND 订单创建时间 >= @starttime AND 订单创建时间 <= @endtime',
 'bririTra', 'ClientTrade.SerchMissorders'),
-- 19 the platform's order states for the monitor's choice (text 名称(状态); the screen picks the 4th)
('WT_USR_T2018_19', 'Select',
 'SELECT IF(状态 = '''', objjc, CONCAT(objjc, ''('', 状态, '')'')) AS objjc, 状态 FROM AGT_TRAD.sync_state WHERE 平台类型 = @platform ORDER BY 排序',
 'bririTra', 'ClientTrade.GetSatteByPlatForm'),
-- 20 the shops the server's engine runs itself for a job type (DortaRo's task rows of this software version)
('WT_USR_T2018_20', 'Select',
 'CALL wfp.pr_T接口_系统_自动执行店铺列表(@dbname, @type, @isservice, @version)',
 'bririTra', 'ClientExecShop.GetExecShopList'),
-- 26 a JD shop's new access token (JD_Oauth.VerifyCode_upload: key3 token, key6 when it was taken)
('WT_USR_T2018_26', 'Select',
 'UPDATE AGT_TRAD.sync_shop SET key3 = @token, key6 = @tokentime WHERE 店铺编号 = @shopid AND 平台类型 = ''京东'';
  SELECT CONCAT(''店铺'', 店铺编号, ''的AccessToken已更新'') AS 结果 FROM AGT_TRAD.sync_shop WHERE 店铺编号 = @shopid AND key3 = @token',
 'bririTra', 'JD_Oauth.VerifyCode_upload'),
-- 03 the shop's products (as downloaded by 下载宝贝) with the stock to publish (图片库存) of the software's product
('WT_USR_T2018_03', 'Select',
 'SELECT g.选择, g.商品id, g.商品数字id, g.条形码, IFNULL(p.图片库存, '''') AS 图片库存, IFNULL(p.图片库存, '''') AS 原图片库存,
         IFNULL(p.品名, '''') AS 品名, g.品名 AS 网店产品名称, g.规格, g.库存数量 AS 网店库存, g.产品所属 AS 网店产品状态,
         g.销售价格 AS 店铺销售价, IFNULL(p.软件销售价, '''') AS 软件销售价, g.上架日期, g.下架日期, '''' AS 状态比较,
         IF(CAST(IFNULL(p.图片库存, ''0'') AS SIGNED) > 0, ''可以上架'', ''下架'') AS 操作类型, g.操作结果,
         IF(g.是否主产品 IN (''1'', ''True'', ''是''), ''True'', ''False'') AS 是否主产品, g.商品属性, g.子产品存在, g.上次更新数量,
         ''1'' AS 是否启用上下架, '''' AS 自动上下架状态, ''False'' AS 是否更新条形码, '''' AS 存在状态, '''' AS msg
    FROM AGT_TRAD.sync_goods g LEFT JOIN AGT_TRAD.sync_product p ON p.条形码 = g.条形码
   WHERE g.店铺编号 = @shopid ORDER BY g.条形码',
 'bririTra', 'ClientUpDown.GetGoodsList'),
-- 04 downloaded products (tempinto) kept for the shop
('WT_USR_T2018_04', 'Select',
 'SELECT CONCAT(''成功:写入商品'', COUNT(t.条形码), ''条,新增'', IFNULL(SUM(g.条形码 IS NULL), 0), ''条'') AS 结果
    FROM tempinto t LEFT JOIN AGT_TRAD.sync_goods g ON g.店铺编号 = @shopid AND g.条形码 = t.条形码;
  INSERT INTO AGT_TRAD.sync_goods (店铺编号, 平台类型, 条形码, 商品id, 商品数字id, 品名, 规格, 库存数量, 产品所属, 销售价格,
         是否主产品, 商品属性, 子产品存在, 上架日期, 下架日期, 同步时间)
  SELECT @shopid, @platform, 条形码, 商品id, 商品数字id, 品名, 规格, 库存数量, 产品所属, 销售价格, 是否主产品, 商品属性, 子产品存在,
         上架日期, 下架日期, NOW() FROM tempinto WHERE IFNULL(条形码, '''') <> ''''
  ON DUPLICATE KEY UPDATE 商品id = VALUES(商品id), 商品数字id = VALUES(商品数字id), 品名 = VALUES(品名), 规格 = VALUES(规格),
         库存数量 = VALUES(库存数量), 产品所属 = VALUES(产品所属), 销售价格 = VALUES(销售价格), 是否主产品 = VALUES(是否主产品),
         商品属性 = VALUES(商品属性), 子产品存在 = VALUES(子产品存在), 上架日期 = VALUES(上架日期), 下架日期 = VALUES(下架日期), 同步时间 = NOW()',
 'bririTra', 'ClientUpDown.GoodsWrite'),
-- 05 the result of a stock / listing / auto pass (tempinto = the grid's rows): logged, kept on the products
('WT_USR_T2018_05', 'Select',
 'SELECT CONCAT(''成功:写入操作日志'', COUNT(*), ''条'') AS 结果 FROM tempinto;
  INSERT INTO AGT_TRAD.sync_goods_log (操作员, 店铺编号, 平台类型, 条形码, 商品数字id, 图片库存, 操作类型, 操作结果)
  SELECT @wfpuser, @shopid, @platform, 条形码, 商品数字id, 图片库存, 操作类型, 操作结果 FROM tempinto;
  UPDATE AGT_TRAD.sync_goods g JOIN tempinto t ON t.条形码 = g.条形码 SET g.操作结果 = t.操作结果 WHERE g.店铺编号 = @shopid',
 'bririTra', 'ClientUpDown.UpdateLog / AutoUpdateLog'),
-- 06 the software's products and their stock to publish (matched with the downloaded ones by 条形码)
('WT_USR_T2018_06', 'Select',
 'SELECT 条形码, 品名, 产品分类, 图片库存, 图片库存 AS 原图片库存, 软件销售价, '''' AS 店铺销售价
    FROM AGT_TRAD.sync_product ORDER BY 条形码',
 'bririTra', 'ClientUpDown.GetProductStock'),
-- 21 the shop's seller categories as kept (选择 = in use)
('WT_USR_T2018_21', 'Select',
 'SELECT 选择, 类目编号, 父类目编号, 类目名称, 类目类型, 店铺名称 FROM AGT_TRAD.sync_category WHERE 店铺编号 = @shopid ORDER BY ID',
 'bririTra', 'ClientCategory.ReadCategory_ds'),
-- 23 downloaded categories (tempinto) replace the shop's; the in-use flag of a kept category stays
('WT_USR_T2018_23', 'Select',
 'SELECT CONCAT(''成功:下载类目'', COUNT(*), ''条'') AS 结果 FROM tempinto;
  DELETE c FROM AGT_TRAD.sync_category c LEFT JOIN tempinto t ON t.类目编号 = c.类目编号
   WHERE c.店铺编号 = @shopid AND t.类目编号 IS NULL;
  INSERT INTO AGT_TRAD.sync_category (店铺编号, 类目编号, 父类目编号, 类目名称, 类目类型, 店铺名称, 选择)
  SELECT @shopid, t.类目编号, t.父类目编号, t.类目名称, t.类目类型, s.店铺名称, 1
    FROM tempinto t LEFT JOIN AGT_TRAD.sync_shop s ON s.店铺编号 = @shopid
  ON DUPLICATE KEY UPDATE 父类目编号 = VALUES(父类目编号), 类目名称 = VALUES(类目名称), 类目类型 = VALUES(类目类型)',
 'bririTra', 'ClientCategory.DownCategory_ds'),
-- 24 one category switched on or off
('WT_USR_T2018_24', 'Select',
 'UPDATE AGT_TRAD.sync_category SET 选择 = IF(@categoryYesNo = ''True'', 1, 0)
   WHERE 店铺编号 = @shopid AND 类目编号 = @categoryNum;
  SELECT CONCAT(''类目'', 类目编号, ''['', 类目名称, '']'', IF(选择 = 1, ''启用'', ''停用'')) AS 结果
    FROM AGT_TRAD.sync_category WHERE 店铺编号 = @shopid AND 类目编号 = @categoryNum',
 'bririTra', 'ClientCategory.SaveCategory_ds'),
-- 25 Amazon orders whose invoice waits for confirmation, by order / payment (成交) / ship date and fulfilment channel
('WT_USR_T2018_25', 'Select',
 'SELECT 选择, 订单编号, 外部平台单号, 发货状态, 发票抬头, 收货人, 买家地址, 电话, 店铺名称, 订货日期, 成交日期, 发货日期,
         配送渠道, 发票发送日期, 操作结果
    FROM AGT_TRAD.sync_invoice
   WHERE 店铺编号 = @ShopId AND 发票状态 = ''待确认'' AND 配送渠道 = @DisChannel
     AND LEFT(CASE @DateType WHEN ''付款日期'' THEN 成交日期 WHEN ''发货日期'' THEN 发货日期 ELSE 订货日期 END, 10) BETWEEN @StartTime AND @EndTime
   ORDER BY 订单编号',
 'bririTra', 'ClientInvoiceConfirm.GetWaitCofOrders'),
-- 22 the confirmation results (tempinto): logged; a confirmed invoice leaves the list
('WT_USR_T2018_22', 'Select',
 'SELECT CONCAT(''成功:写入发票确认日志'', COUNT(*), ''条'') AS 结果 FROM tempinto;
  INSERT INTO AGT_TRAD.sync_invoice_log (操作员, 店铺编号, 外部平台单号, 操作结果, 批次)
  SELECT @WFPUSER, @ShopId, 外部平台单号, 操作结果, @runbattch FROM tempinto;
  UPDATE AGT_TRAD.sync_invoice i JOIN AGT_TRAD.sync_invoice_log l ON l.店铺编号 = i.店铺编号 AND l.外部平台单号 = i.外部平台单号
     SET i.发票状态 = ''已确认'', i.操作结果 = l.操作结果, i.发票发送日期 = DATE_FORMAT(NOW(), ''%Y-%m-%d'')
   WHERE i.店铺编号 = @ShopId AND l.批次 = @runbattch AND l.操作结果 LIKE ''%成功%''',
 'bririTra', 'ClientInvoiceConfirm.InsertLog');

-- ---------------------------------------------------------------- business tables of user demo
USE demo000001;
DROP TABLE IF EXISTS sync_screen;
CREATE TABLE sync_screen (
  序号 int NOT NULL PRIMARY KEY, 名称 varchar(50) NOT NULL, 窗体 varchar(50) NOT NULL, 说明 varchar(200) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
INSERT INTO sync_screen (序号, 名称, 窗体, 说明) VALUES
(1, '同步订单', 'GetOrder', '按店铺定时下载网店订单，写入中转表，再导入业务表'),
(2, '同步经销单', 'GetDelersOrders', '淘宝分销店铺的经销采购单'),
(3, '批量发货', 'Delivery', '把快递单号回传网店，失败日志'),
(4, '订单插旗', 'FlagRemarks', '把备注和旗帜写到网店订单'),
(5, '订单监控', 'OrderMonitor', '找出网店有、软件没有的订单并导入'),
(6, '商品上下架', 'UpdateGoods', '下载宝贝，更新库存，上架、下架、自动上下架'),
(7, '店铺类目', 'CategoryRun', '下载、读取、保存店铺的宝贝分类'),
(8, '发票确认', 'InvoiceConfirm', '亚马逊订单的发票确认');

-- Shops: 代码 of WT_USR_T2018_01 is built from these columns. Keys are those of the platform stand-ins' seeds
-- (stubs/TaobaoRouter, stubs/MwsServer, stubs/JDRouter); 中转服务器 reaches the Taobao stand-in unencrypted.
DROP TABLE IF EXISTS sync_shop;
CREATE TABLE sync_shop (
  店铺编号 varchar(50) NOT NULL PRIMARY KEY, 店铺名称 varchar(100) NOT NULL, 平台类型 varchar(50) NOT NULL,
  key1 varchar(200) NOT NULL DEFAULT '', key2 varchar(200) NOT NULL DEFAULT '', key3 varchar(200) NOT NULL DEFAULT '',
  key4 varchar(200) NOT NULL DEFAULT '', key5 varchar(200) NOT NULL DEFAULT '', key6 varchar(200) NOT NULL DEFAULT '',
  文件 varchar(100) NOT NULL DEFAULT '', 订单状态 varchar(500) NOT NULL DEFAULT '', 中转服务器 varchar(300) NOT NULL DEFAULT '',
  是否批量发货 varchar(10) NOT NULL DEFAULT '0', 主帐号密码 varchar(100) NOT NULL DEFAULT '', 服务器 varchar(100) NOT NULL DEFAULT '',
  旺旺ID varchar(100) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
INSERT INTO sync_shop (店铺编号, 店铺名称, 平台类型, key1, key2, key3, key4, key5, key6, 文件, 订单状态, 中转服务器, 是否批量发货, 主帐号密码, 服务器) VALUES
('TB1', '测试淘宝店', '淘宝', '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '', '',
 'EldaDor_TaoBao.dll', '', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', '0', 'tbRelayPass16abc', 'rds01'),
('FX1', '测试分销店', '淘宝分销', '21000001', 'tbsecret0123456789abcdef01234567', '6100a1b2c3d4e5f6session', '测试淘宝店', '', '',
 'Zendazo.TaoBao.FenXiao.dll', '', 'http://127.0.0.1:8750/router/rest?VMEncryption=NO', '0', 'tbRelayPass16abc', 'rds01'),
('AMZ1', '测试亚马逊店', '亚马逊', 'AKIADEMOAMZ01', 'demo-secret-amz01', 'A1DEMOSELLER', 'AAHKV2X7AFYLW', '', '',
 'IxmeBex.dll', '', '', '0', '', ''),
('JD1', '测试京东店', '京东', 'JDAPPKEY0001', 'jdsecret0001', 'jdtoken0001', 'SOP', '', '2026-01-01 00:00:00',
 'LordaVik.dll', '', '', '0', '', '');

DROP TABLE IF EXISTS sync_right;
CREATE TABLE sync_right (
  用户 varchar(50) NOT NULL, 岗位 varchar(50) NOT NULL, PRIMARY KEY (用户, 岗位)
) DEFAULT CHARSET=utf8mb4;
INSERT INTO sync_right (用户, 岗位) VALUES ('demo', '订单同步员');

-- Orders: staging (one page per upload) -> business.
DROP TABLE IF EXISTS sync_trade_stage;
CREATE TABLE sync_trade_stage (
  主帐号 varchar(50), 店铺编号 varchar(50) NOT NULL, 平台类型 varchar(50), 订单编号 varchar(100) NOT NULL, 订单状态 varchar(50),
  买家会员名 varchar(100), 收货人姓名 varchar(100), 收货地址 varchar(500), 联系手机 varchar(50), 总金额 varchar(20),
  买家实际支付金额 varchar(20), 订单创建时间 varchar(30), 订单付款时间 varchar(30), 宝贝总数量 varchar(20), 批次 varchar(50),
  操作员 varchar(50), 写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (店铺编号, 订单编号)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_trade_stage_item;
CREATE TABLE sync_trade_stage_item (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL, 订单编号 varchar(100) NOT NULL,
  子订单编号 varchar(100), 标题 varchar(500), 商家编码 varchar(100), 购买数量 varchar(20), 价格 varchar(20),
  订单状态 varchar(50), 退款状态 varchar(50), 批次 varchar(50)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_order;
CREATE TABLE sync_order (
  店铺编号 varchar(50) NOT NULL, 订单编号 varchar(100) NOT NULL, 平台类型 varchar(50), 订单状态 varchar(50),
  买家会员名 varchar(100), 收货人姓名 varchar(100), 收货地址 varchar(500), 联系手机 varchar(50), 总金额 varchar(20),
  买家实际支付金额 varchar(20), 订单创建时间 varchar(30), 订单付款时间 varchar(30), 宝贝总数量 varchar(20),
  软件状态 varchar(20) NOT NULL DEFAULT '未审核', 导入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP, 更新时间 datetime NULL,
  PRIMARY KEY (店铺编号, 订单编号)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_order_item;
CREATE TABLE sync_order_item (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL, 订单编号 varchar(100) NOT NULL,
  子订单编号 varchar(100), 标题 varchar(500), 商家编码 varchar(100), 购买数量 varchar(20), 价格 varchar(20),
  订单状态 varchar(50), 退款状态 varchar(50)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_todownload;
CREATE TABLE sync_todownload (
  店铺编号 varchar(50) NOT NULL, 订单编号 varchar(100) NOT NULL, runbattch varchar(50) NOT NULL DEFAULT '',
  PRIMARY KEY (店铺编号, 订单编号)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_runlog;
CREATE TABLE sync_runlog (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 主帐号 varchar(50), 平台类型 varchar(50), 店铺编号 varchar(50),
  开始时间 varchar(30), 结束时间 varchar(30), 执行开始时间 varchar(30), 执行结束时间 varchar(30), 是否成功 varchar(10),
  执行信息 text, 执行结果 text, 同步方式 varchar(50), 文件1 varchar(500), 文件2 varchar(500), 批次 varchar(50), 功能 varchar(50),
  写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;
-- Order states of the monitor's choice.
DROP TABLE IF EXISTS sync_state;
CREATE TABLE sync_state (
  平台类型 varchar(50) NOT NULL, 状态 varchar(50) NOT NULL, objjc varchar(50) NOT NULL, 排序 int NOT NULL,
  PRIMARY KEY (平台类型, 状态)
) DEFAULT CHARSET=utf8mb4;
INSERT INTO sync_state (平台类型, 状态, objjc, 排序) VALUES
('淘宝', '', '全部', 1), ('淘宝', 'WAIT_BUYER_PAY', '等待买家付款', 2), ('淘宝', 'TRADE_NO_CREATE_PAY', '没有创建支付宝交易', 3),
('淘宝', 'WAIT_SELLER_SEND_GOODS', '等待卖家发货', 4), ('淘宝', 'WAIT_BUYER_CONFIRM_GOODS', '卖家已发货', 5),
('淘宝', 'TRADE_FINISHED', '交易成功', 6), ('淘宝', 'TRADE_CLOSED', '交易关闭', 7);

-- Delivery: waybills to report (filled by the software's printing), the report log.
DROP TABLE IF EXISTS sync_waybill;
CREATE TABLE sync_waybill (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL,
  系统编号 varchar(100) NOT NULL, 原始编号 varchar(200) NOT NULL, 交易编号 varchar(200) NOT NULL DEFAULT '',
  快递公司 varchar(100) NOT NULL DEFAULT '', 快递公司名称 varchar(100) NOT NULL DEFAULT '', btnid varchar(50) NOT NULL DEFAULT '',
  快递单号 varchar(100) NOT NULL DEFAULT '', 子订单列表 varchar(1000) NOT NULL DEFAULT '', 是否子订单发货 varchar(10) NOT NULL DEFAULT '0',
  订单包裹数量 varchar(10) NOT NULL DEFAULT '', 订单可发包裹数量 varchar(10) NOT NULL DEFAULT '',
  美丽说编号 varchar(100) NOT NULL DEFAULT '', 建行物流编号 varchar(100) NOT NULL DEFAULT '',
  mailType varchar(20) NOT NULL DEFAULT '', 是否经销单 varchar(10) NOT NULL DEFAULT '', 子订单退款 varchar(10) NOT NULL DEFAULT '0',
  发货状态 varchar(20) NOT NULL DEFAULT '待发货', 发货结果 text, 发货次数 int NOT NULL DEFAULT 0, 发货时间 datetime NULL,
  UNIQUE KEY UK_sync_waybill (店铺编号, 系统编号)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_delivery_log;
CREATE TABLE sync_delivery_log (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 操作员 varchar(50), 主帐号 varchar(50), 店铺编号 varchar(50), 平台类型 varchar(50),
  是否守护 varchar(10), 结果代码 varchar(10), 关键字 text, 操作 varchar(50), 步骤 varchar(100), 原始编号 varchar(200),
  快递公司代码 varchar(100), 快递公司 varchar(100), 快递单号 varchar(100), 请求 mediumtext, 响应 mediumtext, 批次 varchar(50),
  系统编号 varchar(100), 子订单列表 varchar(1000), 是否子订单发货 varchar(10), 写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- Flags and memos to set on platform orders.
DROP TABLE IF EXISTS sync_flag;
CREATE TABLE sync_flag (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL, 原始编号 varchar(200) NOT NULL,
  订单编号 varchar(100) NOT NULL DEFAULT '', 旗帜代码 varchar(10) NOT NULL DEFAULT '', 旗帜颜色 varchar(20) NOT NULL DEFAULT '',
  备注内容 varchar(1000) NOT NULL DEFAULT '', 选择 tinyint(1) NOT NULL DEFAULT 0, 插旗状态 varchar(20) NOT NULL DEFAULT '待插旗',
  插旗结果 text, 插旗时间 datetime NULL
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_flag_log;
CREATE TABLE sync_flag_log (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 操作员 varchar(50), 主帐号 varchar(50), 平台类型 varchar(50), 店铺编号 varchar(50),
  结果代码 varchar(10), 操作 varchar(50), 原始编号 varchar(200), 订单编号 varchar(100), 请求 mediumtext, 响应 mediumtext,
  写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- Goods: the shop's products as downloaded, the software's products (stock to publish), the operation log.
DROP TABLE IF EXISTS sync_goods;
CREATE TABLE sync_goods (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL, 平台类型 varchar(50), 条形码 varchar(200) NOT NULL,
  商品id varchar(100), 商品数字id varchar(100), 品名 varchar(500), 规格 varchar(500), 库存数量 varchar(20), 产品所属 varchar(20),
  销售价格 varchar(20), 是否主产品 varchar(10), 商品属性 varchar(1000), 子产品存在 varchar(10), 上架日期 varchar(30),
  下架日期 varchar(30), 选择 tinyint(1) NOT NULL DEFAULT 0, 上次更新数量 varchar(20) NOT NULL DEFAULT '',
  操作结果 text, 同步时间 datetime NULL,
  UNIQUE KEY UK_sync_goods (店铺编号, 条形码)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_product;
CREATE TABLE sync_product (
  条形码 varchar(200) NOT NULL PRIMARY KEY, 品名 varchar(500) NOT NULL, 产品分类 varchar(100) NOT NULL DEFAULT '',
  图片库存 varchar(20) NOT NULL DEFAULT '0', 软件销售价 varchar(20) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_goods_log;
CREATE TABLE sync_goods_log (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 操作员 varchar(50), 店铺编号 varchar(50), 平台类型 varchar(50), 条形码 varchar(200),
  商品数字id varchar(100), 图片库存 varchar(20), 操作类型 varchar(50), 操作结果 text, 写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- Seller categories (选择 = in use).
DROP TABLE IF EXISTS sync_category;
CREATE TABLE sync_category (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 店铺编号 varchar(50) NOT NULL, 类目编号 varchar(50) NOT NULL,
  父类目编号 varchar(50), 类目名称 varchar(200), 类目类型 varchar(50), 店铺名称 varchar(100), 选择 tinyint(1) NOT NULL DEFAULT 1,
  UNIQUE KEY UK_sync_category (店铺编号, 类目编号)
) DEFAULT CHARSET=utf8mb4;

-- Amazon invoices to confirm, and the confirmation log.
DROP TABLE IF EXISTS sync_invoice;
CREATE TABLE sync_invoice (
  店铺编号 varchar(50) NOT NULL, 订单编号 varchar(100) NOT NULL, 外部平台单号 varchar(100) NOT NULL, 发货状态 varchar(20) NOT NULL DEFAULT '',
  发票抬头 varchar(200) NOT NULL DEFAULT '', 收货人 varchar(100) NOT NULL DEFAULT '', 买家地址 varchar(500) NOT NULL DEFAULT '',
  电话 varchar(50) NOT NULL DEFAULT '', 店铺名称 varchar(100) NOT NULL DEFAULT '', 订货日期 varchar(30) NOT NULL DEFAULT '',
  成交日期 varchar(30) NOT NULL DEFAULT '', 发货日期 varchar(30) NOT NULL DEFAULT '', 配送渠道 varchar(20) NOT NULL DEFAULT '商家自送',
  发票发送日期 varchar(30) NOT NULL DEFAULT '', 操作结果 text, 选择 tinyint(1) NOT NULL DEFAULT 0,
  发票状态 varchar(20) NOT NULL DEFAULT '待确认', PRIMARY KEY (店铺编号, 订单编号)
) DEFAULT CHARSET=utf8mb4;
DROP TABLE IF EXISTS sync_invoice_log;
CREATE TABLE sync_invoice_log (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY, 操作员 varchar(50), 店铺编号 varchar(50), 外部平台单号 varchar(100),
  操作结果 text, 批次 varchar(50), 写入时间 datetime NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- demo input of the jobs (shop TB1 = the Taobao stand-in's
-- orders 3001001..3001003 and items TS-001 / BAG-01 / HAT-01; AMZ1 = bririTra/data/mws-seed.xml)
-- Waybills to report: two for orders waiting to ship, one for an order the platform does not know (reported as failed).
INSERT INTO sync_waybill (店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号) VALUES
('TB1', 'S0001', '3001001', '3001001', '圆通速递', '圆通速递', 'YTO', 'YT3001001'),
('TB1', 'S0002', '3001002', '3001002', '圆通速递', '圆通速递', 'YTO', 'YT3001002'),
('TB1', 'S0009', '3009999', '3009999', '圆通速递', '圆通速递', 'YTO', 'YT3009999');
INSERT INTO sync_flag (店铺编号, 原始编号, 订单编号, 旗帜代码, 旗帜颜色, 备注内容) VALUES
('TB1', '3001001', 'D3001001', '2', '黄色', '已核对地址'),
('TB1', '3001002', 'D3001002', '4', '蓝色', '加急发货');
-- The software's products: the stock to publish (图片库存) of each bar code.
INSERT INTO sync_product (条形码, 品名, 产品分类, 图片库存, 软件销售价) VALUES
('TS-001-M', '纯棉T恤 M', '上衣', '15', '59.00'),
('TS-001-L', '纯棉T恤 L', '上衣', '25', '59.00'),
('BAG-01', '帆布包', '配件', '6', '99.00'),
('HAT-01', '旧款帽子', '配件', '3', '39.00');
-- Amazon orders shipped by the seller whose invoice waits: two the platform holds as InvoiceUnconfirmed, one it has not shipped.
INSERT INTO sync_invoice (店铺编号, 订单编号, 外部平台单号, 发货状态, 发票抬头, 收货人, 买家地址, 电话, 店铺名称, 订货日期, 成交日期, 发货日期, 配送渠道) VALUES
('AMZ1', 'A0001', 'C01-1000001-0000001', '已发货', '杭州某某贸易公司', '张三', '浙江省杭州市西湖区中山路1号', '13800000001', '测试亚马逊店',
 DATE_FORMAT(NOW() - INTERVAL 2 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW() - INTERVAL 2 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW() - INTERVAL 1 DAY, '%Y-%m-%d'), '商家自送'),
('AMZ1', 'A0002', 'C01-1000002-0000002', '已发货', '上海某某有限公司', '李四', '上海黄浦区人民路8号', '13800000002', '测试亚马逊店',
 DATE_FORMAT(NOW() - INTERVAL 2 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW() - INTERVAL 2 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW() - INTERVAL 1 DAY, '%Y-%m-%d'), '商家自送'),
('AMZ1', 'A0004', 'C01-1000004-0000004', '已发货', '个人', '赵六', '北京市朝阳区', '13800000004', '测试亚马逊店',
 DATE_FORMAT(NOW() - INTERVAL 1 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW() - INTERVAL 1 DAY, '%Y-%m-%d'), DATE_FORMAT(NOW(), '%Y-%m-%d'), '商家自送');
