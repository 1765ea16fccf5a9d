-- TelraVo: the work 预分配单号 (WK_USR_T2014) of the wfp.exe menu that opens the pre-handle and handle dialogs
-- (ICustomAction plug-ins TelraVo.UI.PreHandlePreassignedNumForm / HandlePreassignedNumForm): a list of the orders of
-- MeldeNix's yfp_order (MeldeNix/sql/yfpdh.sql) with two buttons. Re-runnable: deletes and re-inserts rows of Part TelraVo.
SET NAMES utf8mb4;
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'TelraVo';
DELETE FROM wt_workflow WHERE Part = 'TelraVo';
DELETE FROM wt_work WHERE Part = 'TelraVo';
DELETE FROM wt_showpanel WHERE Part = 'TelraVo';
DELETE FROM wt_worktable WHERE Part = 'TelraVo';
DELETE FROM wt_workfieldset WHERE Part = 'TelraVo';
DELETE FROM wt_worktablelink WHERE Part = 'TelraVo';

-- Work 预分配单号: the orders (WT_USR_T2014_00) -> button 预处理分配 (WT_USR_T2014_98), button 处理中分配 (WT_USR_T2014_99).
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_USR_T2014', '预分配单号', '快递单号预分配', 'WK_USR_T2014', 0, 'TelraVo');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part) VALUES
('WK_USR_T2014', '预分配单号', '预处理、处理中订单的快递单号预分配', 'WF_USR_T2014', 'WT_USR_T2014_00', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 'TelraVo');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part) VALUES
('WK_USR_T2014', 'L_USR_T2014_98', '预处理分配', 'WT_USR_T2014_00', '订单', 'WT_USR_T2014_98', '预处理分配', 'window', 1, 1, 0, NULL, 'TelraVo'),
('WK_USR_T2014', 'L_USR_T2014_99', '处理中分配', 'WT_USR_T2014_00', '订单', 'WT_USR_T2014_99', '处理中分配', 'window', 1, 2, 0, NULL, 'TelraVo');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES ('L_USR_T2014_98', 'A', 'TelraVo'), ('L_USR_T2014_99', 'A', 'TelraVo');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, Part) VALUES
('WT_USR_T2014_00', '订单', '待预分配的订单(选中 = 1 的参与分配)', NULL, 'G', 0, 'TelraVo'),
('WT_USR_T2014_98', '预处理分配', '预处理订单的预分配窗口', 'CUS_Assmbly:TelraVo||TelraVo.UI.PreHandlePreassignedNumForm', 'G', 0, 'TelraVo'),
('WT_USR_T2014_99', '处理中分配', '处理中订单的预分配窗口', 'CUS_Assmbly:TelraVo||TelraVo.UI.HandlePreassignedNumForm', 'G', 0, 'TelraVo');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_USR_T2014_00', '订单编号', '订单编号', 1, 'string', 'BASC_TEXTBOX', 50, 1, 'ASC', '订单编号', 0, 'TelraVo'),
('WT_USR_T2014_00', '来源', '来源', 0, 'string', 'BASC_TEXTBOX', 10, 1, NULL, '来源', 0, 'TelraVo'),
('WT_USR_T2014_00', '选中', '选中', 0, 'int', 'BASC_NUMTEXT', 10, 0, NULL, '选中', 0, 'TelraVo'),
('WT_USR_T2014_00', '物流公司', '物流公司', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '物流公司', 0, 'TelraVo'),
('WT_USR_T2014_00', '快递单号', '快递单号', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '快递单号', 0, 'TelraVo'),
('WT_USR_T2014_98', 'Msg', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'TelraVo'),
('WT_USR_T2014_99', 'Msg', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'TelraVo');
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T2014_00', 'Select', 'SELECT 订单编号, 来源, 选中, 物流公司, 快递单号 FROM AGT_TRAD.yfp_order ORDER BY 来源 DESC, 订单编号', 'TelraVo', '预分配单号: 订单'),
('WT_USR_T2014_00', 'Update',
 'UPDATE AGT_TRAD.yfp_order SET 选中 = IFNULL(@选中, 0) WHERE 订单编号 = @订单编号;
  SELECT 订单编号, 来源, 选中, 物流公司, 快递单号 FROM AGT_TRAD.yfp_order WHERE 订单编号 = @订单编号',
 'TelraVo', '预分配单号: 订单的选中'),
('WT_USR_T2014_98', 'Select', 'SELECT CAST(''预处理订单预分配'' AS CHAR(50)) AS Msg', 'TelraVo', NULL),
('WT_USR_T2014_99', 'Select', 'SELECT CAST(''处理中订单预分配'' AS CHAR(50)) AS Msg', 'TelraVo', NULL);
