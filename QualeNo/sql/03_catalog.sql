-- QualeNo (订单打印, QualeNo.dll): the WFP server's catalog rows the print screen's DALs call (procedures in
-- 02_procedures.sql), the Excel template of sorting lists, and the work WK_USR_T0934 (订单打印) that opens the screen from
-- wfp.exe's menu. Re-runnable: deletes and inserts only rows with Part = 'QualeNo'.
SET NAMES utf8mb4;
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'QualeNo';
DELETE FROM wt_workflow WHERE Part = 'QualeNo';
DELETE FROM wt_work WHERE Part = 'QualeNo';
DELETE FROM wt_showpanel WHERE Part = 'QualeNo';
DELETE FROM wt_worktable WHERE Part = 'QualeNo';
DELETE FROM wt_workfieldset WHERE Part = 'QualeNo';
DELETE FROM wt_worktablelink WHERE Part = 'QualeNo';
DELETE FROM WFPSYS_File WHERE Part = 'QualeNo';

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
-- query bar and order list
('WT_USR_T0934_02', 'Select', 'CALL AGT_TRAD.qn_menu(@SYSUser)', 'QualeNo', 'PrintQueryServerBLL.SelectMenuList: lists of the query bar, last conditions'),
('WT_USR_T0934_04', 'Select',
 'CALL AGT_TRAD.qn_order_list(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @显示条数, @仓库, @处理状态, @已打印, @付款状态, @发货状态, @订单类型, @店铺名称, @订单渠道, @快递, @是否货到付款, @条件1, @谓词1, @关键字1, @异或状态, @条件2, @谓词2, @关键字2, @是否挂起, @查询方案, @排序方式, @热敏打印状态, @SYSUser)',
 'QualeNo', 'SelectOrderListByParm (tempinto: ticked 订单编号): orders, lines, count'),
('WT_USR_T0934_44', 'Select', 'CALL AGT_TRAD.qn_order_detail(@订单编号)', 'QualeNo', 'SelectOrderDetailsByOrderNumber'),
('WT_USR_T0934_53', 'Select', 'CALL AGT_TRAD.qn_order_detail(NULL)', 'QualeNo', 'SelectPrintOrderReady (tempinto: orders to print): lines'),
-- templates and parameters
('WT_USR_T0934_12', 'Select', 'CALL AGT_TRAD.qn_templates(@WFPUSER)', 'QualeNo', 'SelectExpressListByTemplateSettings'),
('WT_USR_T0934_14', 'Select', 'CALL AGT_TRAD.qn_template_settings(@发货单模板编号, @汇总单模板编号, @二次分拣单模板编号, @地址汇总单模板编号, @地址汇总明细单模板编号)', 'QualeNo', 'AddorUpdateTemplateSettings (tempinto: couriers)'),
('WT_USR_T0934_16', 'Select', 'CALL AGT_TRAD.qn_template_upload(@上传类型, @类型)', 'QualeNo', 'UploadTemplate (tempinto: the template file)'),
('WT_USR_T0934_21', 'Select', 'CALL AGT_TRAD.qn_template_delete(@模板编号)', 'QualeNo', 'DeleteTemplateByTemplateNumber'),
('WT_USR_T0934_60', 'Select', 'SELECT (SELECT imgFile FROM AGT_TRAD.qn_template WHERE 模板编号 = @objname) AS imgFile', 'QualeNo', 'SelectImgFile'),
('WT_USR_T0934_38', 'Select', 'SELECT 用户, 用户组 FROM AGT_TRAD.qn_user_group WHERE 用户 = @WFPUSER AND 用户组 = ''打印账号''', 'QualeNo', 'SelectPrintGroup: may set template printers'),
('WT_USR_T0934_49', 'Select', 'SELECT 编码, 值 FROM AGT_TRAD.qn_param ORDER BY 编码; SELECT 快递公司编号, 快递公司名称 FROM AGT_TRAD.qn_express WHERE 可生成单号 = 1 ORDER BY objid', 'QualeNo', 'SelectParameters: parameters, couriers that generate numbers'),
('WT_USR_T0934_26', 'Select', 'SELECT 值 FROM AGT_TRAD.qn_param WHERE 编码 = @参数名', 'QualeNo', 'SelectObjjcByObjname'),
('WT_USR_T0934_76', 'Select', 'UPDATE AGT_TRAD.qn_param SET 值 = @数量 WHERE 编码 = ''110505004''; SELECT 值 AS 分拣数量 FROM AGT_TRAD.qn_param WHERE 编码 = ''110505004''', 'QualeNo', 'SelectSaveTwoNum: secondary sorting boxes'),
-- marks, numbers, notes
('WT_USR_T0934_52', 'Select', 'CALL AGT_TRAD.qn_mark_print(@标记类型, @挂起且打印, @SYSUser, @IP地址)', 'QualeNo', 'MarkPrint / cancel (tempinto: orders)'),
('WT_USR_T0934_54', 'Select', 'CALL AGT_TRAD.qn_external_print(@WFPUSER)', 'QualeNo', 'ExternalPrint (tempinto: orders)'),
('WT_USR_T0934_78', 'Select', 'CALL AGT_TRAD.qn_external_check()', 'QualeNo', 'ExternalPrintCheck (tempinto: orders to print)'),
('WT_USR_T0934_42', 'Select', 'CALL AGT_TRAD.qn_update_number(@订单编号, @快递单号, @IP地址, @SYSUser)', 'QualeNo', 'UpdateExpressNum'),
('WT_USR_T0934_20', 'Select', 'CALL AGT_TRAD.qn_update_note(@订单编号, @旧便签内容, @新内部便签)', 'QualeNo', 'UpdateInternalNotesByOrderNumber'),
('WT_USR_T0934_06', 'Select', 'SELECT 快递公司编号, 快递公司名称 FROM AGT_TRAD.qn_express WHERE 可生成单号 = 1 ORDER BY objid; SELECT ''普通'' AS 联想方式', 'QualeNo', 'SelectGenerateNumberExpressList: couriers, rules'),
('WT_USR_T0934_08', 'Select', 'CALL AGT_TRAD.qn_generate_numbers(@快递公司, @快递单号, @联想方式, @是否覆盖, @联想排序, @ip地址, @WFPUSER)', 'QualeNo', 'CalculateSingleNumber (tempinto: orders)'),
('WT_USR_T0934_23', 'Select', 'CALL AGT_TRAD.qn_import_numbers(@是否更新, 0, @WFPUSER)', 'QualeNo', 'CalculateIntoSingleNumberPreview (tempinto: file rows)'),
('WT_USR_T0934_24', 'Select', 'CALL AGT_TRAD.qn_import_numbers(@是否更新, 1, @WFPUSER)', 'QualeNo', 'CalculateSingleNumber import (tempinto: file rows)'),
('WT_USR_T0934_30', 'Select', 'SELECT 操作时间, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址 FROM AGT_TRAD.qn_print_log WHERE 订单编号 = @条数 ORDER BY objid DESC', 'QualeNo', 'SelectPrintLog (条数 carries the order number)'),
-- tabs
('WT_USR_T0934_36', 'Select', 'CALL AGT_TRAD.qn_summary()', 'QualeNo', 'SelectSummary (tempinto: ticked orders)'),
('WT_USR_T0934_32', 'Select', 'CALL AGT_TRAD.qn_secondary_sorting(@分拣数量)', 'QualeNo', 'SelectSecondarysorting (tempinto: ticked orders)'),
('WT_USR_T0934_82', 'Select', 'CALL AGT_TRAD.qn_sorting_save(@WFPUSER)', 'QualeNo', 'UPDATETwoSortingSingle (tempinto: sorting lines)'),
('WT_USR_T0934_80', 'Select', 'CALL AGT_TRAD.qn_address_summary()', 'QualeNo', 'addressSelectSum (tempinto: ticked orders)'),
('WT_USR_T0934_62', 'Select', 'CALL AGT_TRAD.qn_box_list(@订单编号)', 'QualeNo', 'SelectOrderBoxList'),
('WT_USR_T0934_74', 'Select', 'CALL AGT_TRAD.qn_todo()', 'QualeNo', 'GetToDoList'),
-- cars and baskets
('WT_USR_T0934_64', 'Select', 'SELECT s.选择, c.objid, c.配货车名称, c.配货车条码 FROM AGT_TRAD.qn_car c CROSS JOIN AGT_TRAD.qn_sel s ORDER BY c.objid; SELECT s.选择, b.objid, b.TI0168, b.配货篮名称, b.配货篮条码 FROM AGT_TRAD.qn_basket b CROSS JOIN AGT_TRAD.qn_sel s ORDER BY b.objid', 'QualeNo', 'GetCarList: cars, baskets'),
('WT_USR_T0934_66', 'Select', 'INSERT INTO AGT_TRAD.qn_car (配货车名称, 配货车条码) VALUES (@配货车名称, @配货车条码)', 'QualeNo', 'AddCar'),
('WT_USR_T0934_68', 'Select', 'INSERT INTO AGT_TRAD.qn_basket (TI0168, 配货篮名称, 配货篮条码) SELECT objid, @配货篮名称, @配货篮条码 FROM AGT_TRAD.qn_car WHERE objid = @配货车ID', 'QualeNo', 'AddBasket'),
('WT_USR_T0934_70', 'Select', 'DELETE FROM AGT_TRAD.qn_basket WHERE TI0168 IN (SELECT objid FROM tempinto); DELETE FROM AGT_TRAD.qn_car WHERE objid IN (SELECT objid FROM tempinto)', 'QualeNo', 'DeleteCar (tempinto: objid) with its baskets'),
('WT_USR_T0934_72', 'Select', 'DELETE FROM AGT_TRAD.qn_basket WHERE objid IN (SELECT objid FROM tempinto)', 'QualeNo', 'DeleteBasket (tempinto: objid, TI0168)'),
-- query plans
('WT_USR_T0934_55', 'Select', 'SELECT 编号, 方案名称, 排序, 类型, `key`, `sql` FROM AGT_TRAD.qn_plan WHERE 操作员 = @WFPUSER ORDER BY 排序, 编号', 'QualeNo', 'SelectProgramList'),
('WT_USR_T0934_58', 'Select', 'CALL AGT_TRAD.qn_plan_save(@类型, @方案名称, @编号, @排序, @WFPUSER)', 'QualeNo', 'SaveProgram'),
('WT_USR_T0934_59', 'Select', 'UPDATE AGT_TRAD.qn_plan SET `key` = @key, `sql` = @sql WHERE 编号 = @编号', 'QualeNo', 'SaveSql'),
-- sorting lists and their Excel template
('WT_USR_T0934_48', 'Select', 'CALL AGT_TRAD.qn_sorting_list(@时间类型, @关键字, @开始时间, @结束时间)', 'QualeNo', 'SelectListByTimeAndText'),
('WT_USR_T0934_51', 'Select', 'SELECT 分拣单号, 框号分组, 订单编号, 产品编号, 产品名称, 规格, 数量, 库位名称 FROM AGT_TRAD.qn_sorting_item WHERE 分拣单号 = @分拣单号 ORDER BY 框号分组, 订单编号', 'QualeNo', 'SelectListByOrder'),
('WT_USR_T0934_34', 'Select', 'SELECT Objid AS FileID, FileName, FileVersion FROM wfpserver.WFPSYS_File WHERE WorkName = ''WK_USR_T0934'' ORDER BY Objid', 'QualeNo', 'SelectListTemplates: Excel templates'),
('WT_USR_T0934_10', 'Select', 'CALL AGT_TRAD.qn_sorting_print()', 'QualeNo', 'Excel preview (类型 1, tempinto: sorting lists)'),
-- thermal print and electronic waybill numbers
('WT_USR_T1235_14', 'Select', 'SELECT 热敏打印 FROM AGT_TRAD.qn_thermal_user WHERE 登录账号 = @登录账号', 'QualeNo', 'IsThermalPrintBtn'),
('WT_USR_T1235_02', 'Select', 'CALL AGT_TRAD.qn_thermal_orders(''0'')', 'QualeNo', 'SelectOrders (tempinto: orders)'),
('WT_USR_T1235_04', 'Select', 'UPDATE AGT_TRAD.qn_order SET 热敏打印状态 = ''热敏打印完成'' WHERE 订单编号 IN (SELECT 订单编号 FROM tempinto); SELECT COUNT(*) AS 数量 FROM tempinto', 'QualeNo', 'UpdateOrders (tempinto: printed orders)'),
('WT_USR_T1235_06', 'Select', 'CALL AGT_TRAD.qn_thermal_update(@订单编号, @快递单号, @类型, @SYSUser)', 'QualeNo', 'UpdateOrders: number (1) or weight (2)'),
('WT_USR_T1235_08', 'Select', 'SELECT 大客户号, 密码 FROM AGT_TRAD.qn_express WHERE 快递公司名称 = @快递公司', 'QualeNo', 'SelectNameAndPassword'),
('WT_USR_T1235_18', 'Select', 'CALL AGT_TRAD.qn_thermal_orders(@type)', 'QualeNo', 'SelectTempOrderId (tempinto: orders)'),
('WT_USR_T1235_20', 'Select', 'CALL AGT_TRAD.qn_temp_save(0, @SYSUser)', 'QualeNo', 'UpdateTempOrders: EMS numbers'),
('WT_USR_T1235_26', 'Select', 'CALL AGT_TRAD.qn_temp_save(1, @SYSUser)', 'QualeNo', 'UpdateSFTempOrders: SF numbers');

-- The Excel template of sorting lists (Excel print panel of 分拣单打印): one sheet with the column headers.
INSERT INTO WFPSYS_File (WorkName, FileName, FileVersion, FileData, Part) VALUES
('WK_USR_T0934', '分拣单', '1.0', X'd0cf11e0a1b11ae1000000000000000000000000000000003b000300feff0900060000000000000000000000010000000000000000000000001000000200000001000000feffffff0000000001000000ffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff52006f006f007400200045006e00740072007900000000000000000000000000000000000000000000000000000000000000000000000000000000000000000016000501ffffffffffffffff0100000000000000000000000000000000000000000000000000000000000000000000000000000003000000400700000000000057006f0072006b0062006f006f006b0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000012000201ffffffffffffffffffffffff000000000000000000000000000000000000000000000000000000000000000000000000000000001f0700000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000fefffffffdfffffffeffffff040000000500000006000000feffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff0100000002000000030000000400000005000000060000000700000008000000090000000a0000000b0000000c0000000d0000000e0000000f000000100000001100000012000000130000001400000015000000160000001700000018000000190000001a0000001b0000001c000000feffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff0908100000060500d310cc074100000006000000e1000200b004c10002000000e20000005c007000040000726f6f7420202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202020202042000200b0046101020000003d01020000009c0002000e00190002000000120002000000130002000000af0102000000bc01020000003d00120068010e015c3abe23380000000000010058024000020000008d00020000002200020000000e0002000100b70102000000da000200000031001500c8000000ff7f90010000000000000500417269616c31001500c8000000ff7f90010000000000000500417269616c31001500c8000000ff7f90010000000000000500417269616c31001500c8000000ff7f90010000000000000500417269616c1e041a000500150000222422232c2323305f293b28222422232c232330291e041f0006001a0000222422232c2323305f293b5b5265645d28222422232c232330291e04200007001b0000222422232c2323302e30305f293b28222422232c2323302e3030291e0425000800200000222422232c2323302e30305f293b5b5265645d28222422232c2323302e3030291e042c002a002700005f282a20232c2323305f293b5f282a2028232c232330293b5f282a20222d225f293b5f28405f291e04350029003000005f282224222a20232c2323305f293b5f282224222a2028232c232330293b5f282224222a20222d225f293b5f28405f291e043d002c003800005f282224222a20232c2323302e30305f293b5f282224222a2028232c2323302e3030293b5f282224222a20222d223f3f5f293b5f28405f291e0434002b002f00005f282a20232c2323302e30305f293b5f282a2028232c2323302e3030293b5f282a20222d223f3f5f293b5f28405f29e000140000000000f5ff200000000000000000000000c020e000140001000000f5ff200000f40000000000000000c020e000140001000000f5ff200000f40000000000000000c020e000140002000000f5ff200000f40000000000000000c020e000140002000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e000140000000000f5ff200000f40000000000000000c020e0001400000000000100200000000000000000000000c020e000140001002b00f5ff200000f80000000000000000c020e000140001002900f5ff200000f80000000000000000c020e000140001002c00f5ff200000f80000000000000000c020e000140001002a00f5ff200000f80000000000000000c020e000140001000900f5ff200000f80000000000000000c02093020400108003ff93020400118006ff93020400128004ff93020400138007ff93020400008000ff93020400148005ff60010200000085000e0094050000000003010652e36255538c00040001000100ae01040001000104170008000100000000000000fc00460006000000060000000400010652e3625553f7530400014668f7530652c47e040001a28b5553167ff753040001a74ec154167ff753040001a74ec1540d54f0790200017065cf91ff000a000800440500000c0000000a0000000908100000061000bb0dcc07c1000000060000000b02140000000000000000000100000000000000d00600000d00020001000c00020064000f000200010011000200000010000800fca9f1d24d62503f5f00020001002a00020000002b0002000000820002000100800008000000000000000000250204000000ff008100020004011400000015000000830002000000840002000000a10022000100640001000100010002002c012c01000000000000e03f000000000000e03f010055000200080000020e00000000000100000000000600000008021000000000000600ff000000000000010f00fd000a00000000000f0000000000fd000a00000001000f0001000000fd000a00000002000f0002000000fd000a00000003000f0003000000fd000a00000004000f0004000000fd000a00000005000f0005000000d70006006800000000003e021200b606000000004000000000000000000000001d000f000300000000000001000000000000006208140062080000000000000000000014000000ff0000000a000000ffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000', 'QualeNo');

-- Work WK_USR_T0934 (订单打印): one row naming the work; its link 打开 starts QualeNo.PrintAction with it.
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_USR_T0934', '订单打印', '快递单、发货单打印', 'WK_USR_T0934', 0, 'QualeNo');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, RightSelect, Part)
VALUES ('WK_USR_T0934', '订单打印', '快递单、发货单打印', 'WF_USR_T0934', 'WT_USR_T0934_00', '600', '1', '0', '1', '1', 'A', 'Normal', '600', '300', 1, 'QualeNo');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part) VALUES
('WK_USR_T0934', 'L_USR_T0934_00', '订单打印', 'WT_USR_T0934_00', '订单打印', 'WT_USR_T0934_00', '订单打印', 'tab', 1, 1, 0, NULL, 'QualeNo'),
('WK_USR_T0934', 'L_USR_T0934_Open', '打开', 'WT_USR_T0934_00', '订单打印', 'WT_USR_T0934_Open', '打开', 'window', 1, 2, 1, NULL, 'QualeNo');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES ('L_USR_T0934_00', 'A', 'QualeNo'), ('L_USR_T0934_Open', 'A', 'QualeNo');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, Part) VALUES
('WT_USR_T0934_00', '订单打印', '选中后点 打开', NULL, 'G', 0, 'QualeNo'),
('WT_USR_T0934_Open', '打开', '订单打印窗体启动插件', 'CUS_Assmbly:QualeNo.dll||QualeNo.PrintAction', 'G', 0, 'QualeNo');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_USR_T0934_00', '工作', '工作', 1, 'string', 'BASC_TEXTBOX', 20, 0, 'ASC', '工作', 0, 'QualeNo'),
('WT_USR_T0934_00', '名称', '名称', 0, 'string', 'BASC_TEXTBOX', 20, 0, NULL, '名称', 0, 'QualeNo'),
('WT_USR_T0934_Open', '工作', '工作', 1, 'string', 'BASC_TEXTBOX', 20, 0, NULL, '工作', 0, 'QualeNo');
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0934_00', 'Select', 'SELECT Objname AS 工作, Objjc AS 名称 FROM wfpserver.wt_work WHERE Objname = ''WK_USR_T0934''', 'QualeNo', '订单打印: the work the launcher opens'),
('WT_USR_T0934_Open', 'Select', 'SELECT Objname AS 工作 FROM wfpserver.wt_work WHERE 1 = 0', 'QualeNo', '订单打印: launcher (CUS_Assmbly)');
