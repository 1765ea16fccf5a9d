-- VelraVia (订单处理): the WFP server catalog rows of the order jobs (WT_USR_T0915_nn, the names kept in
-- src/Properties/Resources.resx; the client runs them as RunSqlType Select through WFP_SYS_ExeWTSelectSQL(Out)),
-- and the work 订单处理 (WK_USR_T0915) of the wfp.exe menu: an overview of the four tabs with a button that opens
-- the order window (plug-in VelraVia.OrderHandlingAction). Re-runnable: deletes and re-inserts rows of Part VelraVia.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'VelraVia';
DELETE FROM wt_workflow WHERE Part = 'VelraVia';
DELETE FROM wt_work WHERE Part = 'VelraVia';
DELETE FROM wt_showpanel WHERE Part = 'VelraVia';
DELETE FROM wt_worktable WHERE Part = 'VelraVia';
DELETE FROM wt_workfieldset WHERE Part = 'VelraVia';
DELETE FROM wt_worktablelink WHERE Part = 'VelraVia';

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0915_01', 'Select', 'CALL AGT_TRAD.vv_order_query(@type, @日期类型, @开始日期, @结束日期, @显示条数, @仓库, @处理状态, @付款状态, @异常状态, @发货状态, @订单类型, @店铺名称, @订单渠道, @快递, @是否货到付款, @条件1, @谓词1, @关键字1, @异或状态, @条件2, @谓词2, @关键字2, @是否挂起, @显示锁定, @终端类型, @打印状态, @挂起状态, @提交状态, @是否临时表)', 'VelraVia', '获取订单数据'),
('WT_USR_T0915_02', 'Select', 'CALL AGT_TRAD.vv_query_conditions(''APPROVAL'')', 'VelraVia', '待审单查询条件'),
('WT_USR_T0915_03', 'Select', 'CALL AGT_TRAD.vv_query_conditions(''APPROVALED'')', 'VelraVia', '已审单查询条件'),
('WT_USR_T0915_04', 'Select', 'CALL AGT_TRAD.vv_query_conditions(''INTERCEPT'')', 'VelraVia', '截单查询条件'),
('WT_USR_T0915_05', 'Select', 'CALL AGT_TRAD.vv_query_conditions(''NON_Payment'')', 'VelraVia', '未付款查询条件'),
('WT_USR_T0915_06', 'Select', 'CALL AGT_TRAD.vv_query_defaults(@type)', 'VelraVia', '查询条件缺省值'),
('WT_USR_T0915_07', 'Select', 'SELECT objid, tab, 按钮名称 FROM AGT_TRAD.vv_right WHERE tab = @type ORDER BY objid', 'VelraVia', '权限设置'),
('WT_USR_T0915_08', 'Select', 'SELECT 值 FROM AGT_TRAD.vv_setting WHERE 名称 = ''开启财审允许反确认''', 'VelraVia', '开启财审允许反确认'),
('WT_USR_T0915_09', 'Select', 'CALL AGT_TRAD.vv_order_details()', 'VelraVia', '获取订单明细'),
('WT_USR_T0915_10', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''套装明细'', @订单编号, @type)', 'VelraVia', '获取套装明细'),
('WT_USR_T0915_11', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''促销'', @订单编号, @type)', 'VelraVia', '获取参与的促销'),
('WT_USR_T0915_12', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''合并拆分'', @订单编号, @type)', 'VelraVia', '获取合并拆分历史'),
('WT_USR_T0915_13', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''线上原始订单'', @订单编号, @type)', 'VelraVia', '获取线上原始订单'),
('WT_USR_T0915_14', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''操作记录'', @订单编号, @type)', 'VelraVia', '操作记录'),
('WT_USR_T0915_15', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''日志'', @订单编号, @type)', 'VelraVia', '获取日志'),
('WT_USR_T0915_16', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''支付明细'', @订单编号, @type)', 'VelraVia', '支付明细'),
('WT_USR_T0915_17', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''产品库位'', @订单编号, @type)', 'VelraVia', '产品库位'),
('WT_USR_T0915_18', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''汇总'', @订单编号, @type)', 'VelraVia', '汇总'),
('WT_USR_T0915_19', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''发票信息'', @订单编号, @type)', 'VelraVia', '发票信息'),
('WT_USR_T0915_20', 'Select', 'CALL AGT_TRAD.vv_select(@WFPUSER)', 'VelraVia', '全选'),
('WT_USR_T0915_21', 'Select', 'CALL AGT_TRAD.vv_unselect(@WFPUSER, @tabtype)', 'VelraVia', '取消全选'),
('WT_USR_T0915_22', 'Select', 'CALL AGT_TRAD.vv_save_order(@WFPUSER, @订单编号, @选择, @快递公司, @快递单号, @客服备注, @内部便签, @收货人, @买家地址, @电话, @手机, @应收运费, @仓库, @订单类型, @导入标记, @电子邮件, @省区域代码, @市区域代码, @区县区域代码, @快递代收金额, @订单渠道, @其他备注, @是否打印发票, @Version)', 'VelraVia', '保存订单列表'),
('WT_USR_T0915_23', 'Select', 'CALL AGT_TRAD.vv_confirm_check(@WFPUSER, ''提示'', @Type)', 'VelraVia', '订单确认信息提示'),
('WT_USR_T0915_24', 'Select', 'CALL AGT_TRAD.vv_confirm_check(@WFPUSER, ''发票'', @Type)', 'VelraVia', '订单确认发票信息验证'),
('WT_USR_T0915_25', 'Select', 'CALL AGT_TRAD.vv_confirm(@WFPUSER, @Type, @Type)', 'VelraVia', '订单确认'),
('WT_USR_T0915_26', 'Select', 'CALL AGT_TRAD.vv_unconfirm(@WFPUSER, @type)', 'VelraVia', '订单反确认'),
('WT_USR_T0915_27', 'Select', 'CALL AGT_TRAD.vv_autoconfirm_get(@WFPUSER)', 'VelraVia', '自动确认'),
('WT_USR_T0915_28', 'Select', 'CALL AGT_TRAD.vv_autoconfirm_save(@WFPUSER, @备注自动分快递, @快递不到不允许确认, @客服备注包含, @买家留言包含, @客服备注为空, @买家留言为空, @开始时间, @结束时间, @自动确认订单的店铺, @自动确认订单的仓库, @自动确认订单的快递, @条件1, @条件1谓词1, @条件1关键字1, @条件2, @条件2谓词2, @条件2关键字2, @异或状态, @订单异常状态)', 'VelraVia', '保存自动确认参数'),
('WT_USR_T0915_29', 'Select', 'CALL AGT_TRAD.vv_autoconfirm_run(@WFPUSER)', 'VelraVia', '执行自动确认'),
('WT_USR_T0915_30', 'Select', 'CALL AGT_TRAD.vv_finance(@WFPUSER, ''验证'')', 'VelraVia', '订单财审验证成交价'),
('WT_USR_T0915_31', 'Select', 'CALL AGT_TRAD.vv_finance(@WFPUSER, ''财审'')', 'VelraVia', '财审确认'),
('WT_USR_T0915_32', 'Select', 'CALL AGT_TRAD.vv_finance(@WFPUSER, ''反财审'')', 'VelraVia', '反财审确认'),
('WT_USR_T0915_33', 'Select', 'CALL AGT_TRAD.vv_merge_list(@WFPUSER)', 'VelraVia', '合并'),
('WT_USR_T0915_34', 'Select', 'CALL AGT_TRAD.vv_merge(@WFPUSER, @objid)', 'VelraVia', '执行合并'),
('WT_USR_T0915_35', 'Select', 'CALL AGT_TRAD.vv_automerge(@WFPUSER)', 'VelraVia', '自动合并'),
('WT_USR_T0915_36', 'Select', 'CALL AGT_TRAD.vv_split_list(@WFPUSER, @订单编号, @表名)', 'VelraVia', '拆分'),
('WT_USR_T0915_37', 'Select', 'CALL AGT_TRAD.vv_split_choose(@WFPUSER, @objid)', 'VelraVia', '选择拆分项'),
('WT_USR_T0915_38', 'Select', 'CALL AGT_TRAD.vv_split(@WFPUSER, @订单编号, 0)', 'VelraVia', '手动拆分'),
('WT_USR_T0915_39', 'Select', 'CALL AGT_TRAD.vv_split(@WFPUSER, @订单编号, 1)', 'VelraVia', '自动拆分'),
('WT_USR_T0915_40', 'Select', 'CALL AGT_TRAD.vv_split_qty(@WFPUSER, @objid, @拆分数量)', 'VelraVia', '订单拆分修改'),
('WT_USR_T0915_41', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''清空'', NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '清空更换产品临时表'),
('WT_USR_T0915_42', 'Select', 'CALL AGT_TRAD.vv_batch_edit(@WFPUSER, ''检查'', @表名, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '批量改'),
('WT_USR_T0915_43', 'Select', 'CALL AGT_TRAD.vv_batch_edit(@WFPUSER, ''改'', @表名, @店铺名称, @订单类型, @仓库, @快递公司, @替换属性, @原字符, @新字符)', 'VelraVia', '确认批量改'),
('WT_USR_T0915_44', 'Select', 'CALL AGT_TRAD.vv_batch_edit(@WFPUSER, ''快递'', @表名, NULL, NULL, NULL, @快递公司, NULL, NULL, NULL)', 'VelraVia', '确认批量改快递'),
('WT_USR_T0915_45', 'Select', 'CALL AGT_TRAD.vv_cancel(@WFPUSER, @type, @表名称, 0)', 'VelraVia', '订单取消'),
('WT_USR_T0915_46', 'Select', 'CALL AGT_TRAD.vv_cancel(@WFPUSER, @type, @表名称, 1)', 'VelraVia', '订单反取消'),
('WT_USR_T0915_47', 'Select', 'CALL AGT_TRAD.vv_delete(@WFPUSER, @type)', 'VelraVia', '批量删除'),
('WT_USR_T0915_48', 'Select', 'CALL AGT_TRAD.vv_hangup(@WFPUSER, ''类型'', @type, NULL, NULL)', 'VelraVia', '挂起'),
('WT_USR_T0915_49', 'Select', 'CALL AGT_TRAD.vv_hangup(@WFPUSER, ''挂起'', @type, @挂起类型, @备注)', 'VelraVia', '确认挂起'),
('WT_USR_T0915_50', 'Select', 'CALL AGT_TRAD.vv_hangup(@WFPUSER, ''解挂'', @type, NULL, NULL)', 'VelraVia', '订单解挂'),
('WT_USR_T0915_51', 'Select', 'CALL AGT_TRAD.vv_payment_load(@WFPUSER, @订单编号)', 'VelraVia', '到款'),
('WT_USR_T0915_52', 'Select', 'CALL AGT_TRAD.vv_payment_confirm(@WFPUSER, ''单条'', @订单编号, @支付方式, @备注, @实收金额, @支付时间, @时, @分, @秒)', 'VelraVia', '确认到款'),
('WT_USR_T0915_53', 'Select', 'CALL AGT_TRAD.vv_payment_load(@WFPUSER, @订单编号)', 'VelraVia', '批量到款'),
('WT_USR_T0915_54', 'Select', 'CALL AGT_TRAD.vv_payment_confirm(@WFPUSER, ''批量'', NULL, @支付方式, @备注, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '确认批量到款'),
('WT_USR_T0915_55', 'Select', 'CALL AGT_TRAD.vv_payment_confirm(@WFPUSER, ''货到付款'', NULL, @支付方式, @备注, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '确认货到付款到款'),
('WT_USR_T0915_56', 'Select', 'CALL AGT_TRAD.vv_send_list(@WFPUSER)', 'VelraVia', '发货'),
('WT_USR_T0915_57', 'Select', 'CALL AGT_TRAD.vv_send(@WFPUSER, ''保存'', @订单编号, @物流公司, @快递单号, @订单附言, @是否开发票, NULL, NULL)', 'VelraVia', '保存修改的发货信息'),
('WT_USR_T0915_58', 'Select', 'CALL AGT_TRAD.vv_send(@WFPUSER, ''发货'', NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '确认发货'),
('WT_USR_T0915_59', 'Select', 'CALL AGT_TRAD.vv_send(@WFPUSER, ''去除'', NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '去除不可发货'),
('WT_USR_T0915_60', 'Select', 'CALL AGT_TRAD.vv_send(@WFPUSER, ''取消发货'', @订单编号, NULL, NULL, NULL, NULL, @type, @表名称)', 'VelraVia', '取消发货'),
('WT_USR_T0915_61', 'Select', 'CALL AGT_TRAD.vv_send(@WFPUSER, ''验货'', NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '批量验货'),
('WT_USR_T0915_62', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''载入'', @订单编号, @表名称, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '订单复制'),
('WT_USR_T0915_63', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''物品'', NULL, NULL, @关键字, @下单仓库, @是否套装, NULL, NULL, NULL)', 'VelraVia', '复制时物品列表'),
('WT_USR_T0915_64', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''明细'', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '复制时订单明细'),
('WT_USR_T0915_65', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''添加'', NULL, NULL, NULL, NULL, NULL, @chk_多选, NULL, NULL)', 'VelraVia', '复制时添加物品'),
('WT_USR_T0915_66', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''清空'', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '复制时清空订单明细'),
('WT_USR_T0915_67', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''删除'', NULL, NULL, NULL, NULL, NULL, NULL, @objid, NULL)', 'VelraVia', '复制时删除一条订单明细'),
('WT_USR_T0915_68', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''修改'', NULL, NULL, NULL, NULL, NULL, NULL, @objid, @订货数量)', 'VelraVia', '复制时保存订单明细的修改'),
('WT_USR_T0915_69', 'Select', 'CALL AGT_TRAD.vv_copy(@WFPUSER, ''执行'', NULL, @表名称, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '执行复制'),
('WT_USR_T0915_70', 'Select', 'CALL AGT_TRAD.vv_mark(@WFPUSER, ''读取'', @订单编号, NULL, NULL)', 'VelraVia', '内部便签'),
('WT_USR_T0915_71', 'Select', 'CALL AGT_TRAD.vv_mark(@WFPUSER, ''内部便签'', @订单编号, @我的便签, @Version)', 'VelraVia', '修改内部便签'),
('WT_USR_T0915_72', 'Select', 'CALL AGT_TRAD.vv_mark(@WFPUSER, ''客服备注'', @订单编号, @客服备注, @Version)', 'VelraVia', '修改客服备注'),
('WT_USR_T0915_73', 'Select', 'CALL AGT_TRAD.vv_mark(@WFPUSER, ''其他备注'', @订单编号, @其他备注, @Version)', 'VelraVia', '修改其他备注'),
('WT_USR_T0915_74', 'Select', 'CALL AGT_TRAD.vv_suit(@WFPUSER, ''明细'', @订单编号, @pobjid, NULL)', 'VelraVia', '订单明细中套装明细'),
('WT_USR_T0915_75', 'Select', 'CALL AGT_TRAD.vv_suit(@WFPUSER, ''删除'', @订单编号, @objid, @id)', 'VelraVia', '删除套装明细'),
('WT_USR_T0915_76', 'Select', 'CALL AGT_TRAD.vv_detail_edit(@WFPUSER, ''删除'', @订单编号, @pobjid, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '删除订单明细'),
('WT_USR_T0915_77', 'Select', 'CALL AGT_TRAD.vv_detail_edit(@WFPUSER, ''保存'', @订单编号, @pobjid, @条形码, @订货数量, @成交单价, @网店品名, @客服备注)', 'VelraVia', '保存订单明细'),
('WT_USR_T0915_78', 'Select', 'CALL AGT_TRAD.vv_inner_tab(''全部日志'', @订单编号, NULL)', 'VelraVia', '查看全部日志'),
('WT_USR_T0915_79', 'Select', 'CALL AGT_TRAD.vv_invoice(@WFPUSER, ''保存'', @外部平台单号, @发票类型, @发票抬头, @发票内容, @发票备注, @开票纳税人识别号, @开票公司电话, @开票公司地址, @开票公司银行账号, @开票公司开户行, NULL)', 'VelraVia', '发票信息保存'),
('WT_USR_T0915_80', 'Select', 'CALL AGT_TRAD.vv_invoice(@WFPUSER, ''标记'', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, @type)', 'VelraVia', '开票标记'),
('WT_USR_T0915_81', 'Select', 'CALL AGT_TRAD.vv_color_edit(''下拉'', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '颜色中的下拉列表'),
('WT_USR_T0915_82', 'Select', 'CALL AGT_TRAD.vv_color_edit(''列表'', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '颜色'),
('WT_USR_T0915_83', 'Select', 'CALL AGT_TRAD.vv_color_edit(''添加'', @objid, @处理状态, @付款状态, @发货状态, @异常类型, @颜色, @打印状态, @货到付款, @优先级, @外部订单状态)', 'VelraVia', '添加颜色'),
('WT_USR_T0915_84', 'Select', 'CALL AGT_TRAD.vv_color_edit(''保存'', @objid, @处理状态, @付款状态, @发货状态, @异常类型, @颜色, @打印状态, @货到付款, @优先级, @外部订单状态)', 'VelraVia', '保存颜色'),
('WT_USR_T0915_85', 'Select', 'CALL AGT_TRAD.vv_color_edit(''删除'', @objid, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)', 'VelraVia', '删除颜色'),
('WT_USR_T0915_86', 'Select', 'CALL AGT_TRAD.vv_csv(@WFPUSER, 0, @iType, @店铺名称, @快递, @仓库)', 'VelraVia', 'csv预览'),
('WT_USR_T0915_87', 'Select', 'CALL AGT_TRAD.vv_csv(@WFPUSER, 1, @iType, @店铺名称, @快递, @仓库)', 'VelraVia', '执行csv导入'),
('WT_USR_T0915_88', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''物品'', @订单编号, @关键字, NULL, NULL, NULL, NULL)', 'VelraVia', '加产品物品列表'),
('WT_USR_T0915_89', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''加'', @订单编号, NULL, @产品编号, @订货数量, NULL, @type)', 'VelraVia', '加产品'),
('WT_USR_T0915_90', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''批量加'', NULL, NULL, @产品编号, @订货数量, NULL, @type)', 'VelraVia', '批量加产品'),
('WT_USR_T0915_91', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''订单物品'', NULL, NULL, NULL, NULL, NULL, @type)', 'VelraVia', '更换产品列表'),
('WT_USR_T0915_92', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''添加更换'', NULL, NULL, @原产品编号, NULL, @新产品编号, NULL)', 'VelraVia', '添加更换产品'),
('WT_USR_T0915_93', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''执行更换'', NULL, NULL, NULL, NULL, NULL, @type)', 'VelraVia', '执行更换产品'),
('WT_USR_T0915_94', 'Select', 'CALL AGT_TRAD.vv_produce(@WFPUSER, ''缺货'', NULL, @关键字, NULL, NULL, NULL, NULL)', 'VelraVia', '缺货单列表');

-- Work 订单处理: overview of the order tabs (WT_USR_T0915_00) -> button 订单处理 opens the window (WT_USR_T0915_99).
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_USR_T0915', '订单管理', '订单审核与处理', 'WK_USR_T0915', 0, 'VelraVia');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part) VALUES
('WK_USR_T0915', '订单处理', '待审核、已审核、截单、未付款订单的处理', 'WF_USR_T0915', 'WT_USR_T0915_00', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 'VelraVia');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part) VALUES
('WK_USR_T0915', 'L_USR_T0915_99', '订单处理', 'WT_USR_T0915_00', '订单概况', 'WT_USR_T0915_99', '订单处理', 'window', 1, 1, 0, NULL, 'VelraVia');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES ('L_USR_T0915_99', 'A', 'VelraVia');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, Part) VALUES
('WT_USR_T0915_00', '订单概况', '各标签页的订单数', NULL, 'G', 0, 'VelraVia'),
('WT_USR_T0915_99', '订单处理', '订单处理窗口', 'CUS_Assmbly:VelraVia.dll||VelraVia.OrderHandlingAction', 'G', 0, 'VelraVia');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_USR_T0915_00', '标签页', '标签页', 1, 'string', 'BASC_TEXTBOX', 20, 1, NULL, '标签页', 0, 'VelraVia'),
('WT_USR_T0915_00', '订单数', '订单数', 0, 'int', 'BASC_NUMTEXT', 10, 0, NULL, '订单数', 0, 'VelraVia'),
('WT_USR_T0915_00', '选中数', '选中数', 0, 'int', 'BASC_NUMTEXT', 10, 0, NULL, '选中数', 0, 'VelraVia'),
('WT_USR_T0915_99', 'Msg', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'VelraVia');
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0915_00', 'Select',
 'SELECT t.标签页, COUNT(o.objid) AS 订单数, IFNULL(SUM(o.选择 = 1 AND o.选择人 = @SYSUser), 0) AS 选中数
  FROM (SELECT 1 AS n, ''待审核'' AS 标签页 UNION ALL SELECT 2, ''已审核'' UNION ALL SELECT 3, ''截单'' UNION ALL SELECT 4, ''未付款'') t
  LEFT JOIN AGT_TRAD.vv_order o ON AGT_TRAD.vv_in_tab(t.标签页, o.表名称, o.是否截单) AND o.处理状态 <> ''已取消''
  GROUP BY t.n, t.标签页 ORDER BY t.n',
 'VelraVia', '订单概况'),
('WT_USR_T0915_99', 'Select', 'SELECT CAST(''订单处理窗口'' AS CHAR(50)) AS Msg', 'VelraVia', NULL);
