-- BravaRio (finance forms, BravaRio.dll): the WFP server's catalog rows its DALs call (procedures in
-- 02_procedures.sql) and the work that opens the forms from wfp.exe's menu. Re-runnable: deletes and inserts only
-- rows with Part = 'BravaRio'.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'BravaRio';
DELETE FROM wt_workflow WHERE Part = 'BravaRio';
DELETE FROM wt_work WHERE Part = 'BravaRio';
DELETE FROM wt_showpanel WHERE Part = 'BravaRio';
DELETE FROM wt_worktable WHERE Part = 'BravaRio';
DELETE FROM wt_workfieldset WHERE Part = 'BravaRio';
DELETE FROM wt_worktablelink WHERE Part = 'BravaRio';

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
-- filter lists (SystemShowServerDAL)
('WT_USR_T1592_50', 'Select', 'CALL AGT_TRAD.fin_menu_recon()', 'BravaRio', 'FrmRecon, FrmAddRecon: filter lists'),
('WT_USR_T1592_60', 'Select', 'CALL AGT_TRAD.fin_menu_rerecon()', 'BravaRio', 'FrmRecon1: filter lists'),
('WT_USR_T1592_14', 'Select', 'CALL AGT_TRAD.fin_menu_accounting()', 'BravaRio', 'FrmAccounting1: filter lists'),
('WT_USR_T1594_20', 'Select', 'CALL AGT_TRAD.fin_menu_ver()', 'BravaRio', 'FrmVerification: filter lists'),
('WT_USR_T1592_38', 'Select', 'CALL AGT_TRAD.fin_menu_import()', 'BravaRio', 'FrmImportBill: import types, shops'),
('WT_USR_T1592_62', 'Select', 'CALL AGT_TRAD.fin_menu_importcsv()', 'BravaRio', 'FrmImportCsv: filter lists'),
-- receipts, write-off, statements (WFPUSER_T0802ServerDAL)
('WT_USR_T1592_02', 'Select',
 'CALL AGT_TRAD.fin_recon_list(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @快递公司, @店铺, @买家id, @结算方式, @银行账户, @核销状态, @库房, @订单编号, @分销商, @查询类型, @收款类型)',
 'BravaRio', 'SelectRecon: receipts'),
('WT_USR_T1592_04', 'Select', 'CALL AGT_TRAD.fin_recon_detail(@收款单编号)', 'BravaRio', 'SelectReconDetail'),
('WT_USR_T1592_06', 'Select',
 'CALL AGT_TRAD.fin_recon_receivables(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @关键字类型, @关键字, @查询类型)',
 'BravaRio', 'SelectAccountList: receivables to write off'),
('WT_USR_T1592_08', 'Select',
 'CALL AGT_TRAD.fin_recon_add(@收款日期, @收款时, @收款分, @收款秒, @快递公司, @店铺, @买家id, @结算方式, @银行账户, @库房, @分销商, @收款金额, @备注, @收款类型, @SYSUser)',
 'BravaRio', 'AddRecon'),
('WT_USR_T1592_10', 'Select', 'CALL AGT_TRAD.fin_recon_delete(@删除类型)', 'BravaRio', 'DeleteRecon (tempinto: receipts)'),
('WT_USR_T1592_12', 'Select', 'CALL AGT_TRAD.fin_verify(@核销类型, @SYSUser)', 'BravaRio', 'VerificateRecon (tempinto: receipt or statement line, tempinto1: receivables)'),
('WT_USR_T1592_16', 'Select', 'CALL AGT_TRAD.fin_auto_verify(@SYSUser)', 'BravaRio', 'AutoVerificateRecon (tempinto: receipts or statement lines)'),
('WT_USR_T1592_18', 'Select', 'CALL AGT_TRAD.fin_csv_preview(@导入类型, @窗口类型)', 'BravaRio', 'ExcelPreview (tempinto: the sheet)'),
('WT_USR_T1592_20', 'Select',
 'CALL AGT_TRAD.fin_csv_import(@结算方式, @导入类型, @库房, @店铺, @银行账户, @快递公司, @窗口类型, @SYSUser)',
 'BravaRio', 'ExcelImport (tempinto: the previewed rows)'),
('WT_USR_T1592_24', 'Select',
 'CALL AGT_TRAD.fin_bill_list(@日期类型, @开始时间, @结束时间, @账单类型, @外部订单编号, @买家id, @对账状态, @显示条数, @店铺, @订单编号, @分销商, @订单渠道, @查询类型)',
 'BravaRio', 'ReSelectRecon: statement lines'),
('WT_USR_T1592_26', 'Select', 'CALL AGT_TRAD.fin_bill_detail(@财务对账号, @单据类型)', 'BravaRio', 'ReSelectReconDetail'),
('WT_USR_T1592_28', 'Select', 'CALL AGT_TRAD.fin_bill_receivables(@账单类型, @店铺, @外部订单编号, @查询类型)', 'BravaRio', 'ReSelectAccountList'),
('WT_USR_T1592_30', 'Select', 'CALL AGT_TRAD.fin_bill_cancel()', 'BravaRio', 'CancleVerificate (tempinto: statement lines)'),
('WT_USR_T1592_32', 'Select', 'CALL AGT_TRAD.fin_bill_import(@店铺, @账单类型, @窗口类型)', 'BravaRio', 'ImportData (tempinto: statement lines)'),
-- posting (WFPUSER_T0404ServerDAL) and receivables (WFPUSER_T0801ServerDAL)
('WT_USR_T1592_34', 'Select',
 'CALL AGT_TRAD.fin_order_list(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @快递结束单号, @快递开始单号, @记账状态, @对账状态, @买家id, @仓库, @分销商, @快递公司, @订单编号, @外部订单编号, @店铺, @查询类型, @显示条数)',
 'BravaRio', 'SelectOrderList'),
('WT_USR_T1592_36', 'Select', 'CALL AGT_TRAD.fin_order_account(@查询类型)', 'BravaRio', 'OrderAccount (tempinto: orders)'),
('WT_USR_T1592_40', 'Select', 'CALL AGT_TRAD.fin_order_detail(@单据编号, @记账状态, @记账日期, @来源)', 'BravaRio', 'SelectOrderDatail'),
('WT_USR_T1592_42', 'Select',
 'CALL AGT_TRAD.fin_refund_list(@日期类型, @开始时间, @结束时间, @显示条数, @外部单号, @店铺, @仓库, @退回快递单号, @记账状态, @对账状态, @分销商, @查询类型)',
 'BravaRio', 'ReSelectOrderList'),
('WT_USR_T1592_44', 'Select', 'CALL AGT_TRAD.fin_refund_account(@查询类型)', 'BravaRio', 'ReOrderAccount (tempinto: refunds)'),
('WT_USR_T1592_52', 'Select', 'CALL AGT_TRAD.fin_refund_detail(@单据类型, @单据编号, @来源, @订单编号)', 'BravaRio', 'ReSelectOrderDatail'),
('WT_USR_T1592_54', 'Select',
 'CALL AGT_TRAD.fin_account_list(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @对账状态, @关键字类型, @关键字, @外部单号, @查询类型)',
 'BravaRio', 'T0801 SelectAccountList'),
('WT_USR_T1592_56', 'Select', 'CALL AGT_TRAD.fin_account_detail(@应收单编号)', 'BravaRio', 'SelectAccountDatail'),
('WT_USR_T1592_58', 'Select', 'CALL AGT_TRAD.fin_account_delete()', 'BravaRio', 'DeleteAccount (tempinto: receivables)'),
-- write-off slips (WFPUSER_T0803ServerDAL)
('WT_USR_T1594_22', 'Select',
 'CALL AGT_TRAD.fin_ver_list(@日期类型, @开始日期, @开始时, @开始分, @开始秒, @结束日期, @结束时, @结束分, @结束秒, @店铺, @订单编号, @分销商, @买家id, @快递公司, @核销单号, @收款单号, @应收单号, @查询类型)',
 'BravaRio', 'SelectVerList'),
('WT_USR_T1594_24', 'Select', 'CALL AGT_TRAD.fin_ver_detail(@收款单号, @应收单号)', 'BravaRio', 'SelectDetail'),
('WT_USR_T1594_26', 'Select', 'CALL AGT_TRAD.fin_ver_delete(@删除类型)', 'BravaRio', 'DeleteVerList (tempinto: write-offs)'),
-- the forms list of work WK_BRAVARIO
('WT_BRAVARIO_Form', 'Select',
 'SELECT 编号, 名称, 窗体, 类型 FROM (
  SELECT 1 AS 编号, ''零售收款单'' AS 名称, ''FrmRecon'' AS 窗体, ''retail'' AS 类型 UNION ALL
  SELECT 2, ''分销收款单'', ''FrmRecon'', ''distribution'' UNION ALL
  SELECT 3, ''货到付款收款单'', ''FrmRecon'', ''cashondelivery'' UNION ALL
  SELECT 4, ''平台核销对账单'', ''Retail.FrmReconRetail'', ''retail'' UNION ALL
  SELECT 5, ''分销核销对账单'', ''FrmRecon1'', ''distribution'' UNION ALL
  SELECT 6, ''平台记账'', ''FrmAccounting1'', ''retail'' UNION ALL
  SELECT 7, ''线下分销记账'', ''FrmAccounting1'', ''distribution'' UNION ALL
  SELECT 8, ''零售核销单'', ''FrmVerification'', ''retail'' UNION ALL
  SELECT 9, ''分销核销单'', ''FrmVerification'', ''distribution'' UNION ALL
  SELECT 10, ''货到付款核销单'', ''FrmVerification'', ''cashondelivery'' UNION ALL
  SELECT 11, ''零售收款导入'', ''FrmImportCsv'', ''零售买家'' UNION ALL
  SELECT 12, ''货到付款收款导入'', ''FrmImportCsv'', ''货到付款'') t ORDER BY 编号',
 'BravaRio', 'the finance forms: 窗体 = class in BravaRio, 类型 = OpeType (FrmType of the import form)'),
('WT_BRAVARIO_Open', 'Select', 'SELECT CAST(''打开财务窗体'' AS CHAR(50)) AS 说明', 'BravaRio', NULL);

-- Work WK_BRAVARIO (财务): the forms list; its link 打开 starts BravaRio.FinanceAction with the picked row.
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_BRAVARIO', '财务', '收款、记账、核销、对账', 'WK_BRAVARIO', 0, 'BravaRio');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part)
VALUES ('WK_BRAVARIO', '财务管理', '收款单、记账、核销单、对账单、导入', 'WF_BRAVARIO', 'WT_BRAVARIO_Form', '600', '1', '0', '1', '1', 'A', 'Normal', '700', '500', 'BravaRio');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part)
VALUES ('WK_BRAVARIO', 'L_BRAVARIO_Form', '财务窗体', 'WT_BRAVARIO_Form', '财务窗体', 'WT_BRAVARIO_Form', '财务窗体', 'tab', 1, 1, 0, NULL, 'BravaRio'),
       ('WK_BRAVARIO', 'L_BRAVARIO_Open', '打开', 'WT_BRAVARIO_Form', '财务窗体', 'WT_BRAVARIO_Open', '打开', 'window', 1, 2, 0, NULL, 'BravaRio');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES ('L_BRAVARIO_Form', 'A', 'BravaRio'), ('L_BRAVARIO_Open', 'A', 'BravaRio');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, RightDelete, RightInsert, RightEdit, SqlInsert, SqlEdit, SqlDelete, Part) VALUES
('WT_BRAVARIO_Form', '财务窗体', '选一行后点 打开', NULL, 'G', 0, 0, 0, 0, 0, 0, 0, 'BravaRio'),
('WT_BRAVARIO_Open', '打开', '财务窗体启动插件', 'CUS_Assmbly:BravaRio.dll||BravaRio.FinanceAction', 'G', 0, 0, 0, 0, 0, 0, 0, 'BravaRio');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_BRAVARIO_Form', '编号', '编号', 1, 'int', 'BASC_NUMTEXT', 10, 0, 'ASC', '编号', 0, 'BravaRio'),
('WT_BRAVARIO_Form', '名称', '名称', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '名称', 0, 'BravaRio'),
('WT_BRAVARIO_Form', '窗体', '窗体', 0, 'string', 'BASC_TEXTBOX', 50, 0, NULL, '窗体', 0, 'BravaRio'),
('WT_BRAVARIO_Form', '类型', '类型', 0, 'string', 'BASC_TEXTBOX', 20, 0, NULL, '类型', 0, 'BravaRio'),
('WT_BRAVARIO_Open', '说明', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'BravaRio');
