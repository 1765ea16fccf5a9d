-- Stand-in for the WFP application server: its own catalog rows (the WT_SYS_* objects and LinkAlertExp),
-- one user and one small work (W_DEMO with work table WT_DEMO_Item on demo000001.demo_item).
-- Re-runnable: deletes and re-inserts only the rows with Part = 'WFPServer'.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'WFPServer';
DELETE FROM sys_user WHERE Part = 'WFPServer';
DELETE FROM wt_workflow WHERE Part = 'WFPServer';
DELETE FROM wt_work WHERE Part = 'WFPServer';
DELETE FROM wt_showpanel WHERE Part = 'WFPServer';
DELETE FROM wt_worktable WHERE Part = 'WFPServer';
DELETE FROM wt_workfieldset WHERE Part = 'WFPServer';
DELETE FROM wt_worktablelink WHERE Part = 'WFPServer';
DELETE FROM wt_codelist WHERE Part = 'WFPServer';
DELETE FROM wt_flowserver WHERE Part = 'WFPServer';
DELETE FROM WFPSYS_File WHERE Part = 'WFPServer';

-- The login user: demo / demo123, business database demo000001.
INSERT INTO sys_user (UserName, UserPass, DBName, Nick, Enabled, Part)
VALUES ('demo', MD5('demo123'), 'demo000001', '演示用户', 1, 'WFPServer');

-- Metadata objects FormWork reads (all answered in Tables[1]).
INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_SYS_WorkFlow', 'sql_name',
 'SELECT Objname, Objjc, Objexplain, Memo, ISWF, RightSelect, RightEdit, RightExe, BS FROM wfpserver.wt_workflow WHERE Objname = @WorkFlowName',
 'WFPServer', 'WFPWorkFlow.GetInfo'),
('WT_SYS_WorkFlowStart', 'sql_name',
 'INSERT INTO wfpserver.wt_task (TaskFlowID, WorkFlow, UserName, StartTime) SELECT 0, Objname, @SYSUser, NOW() FROM wfpserver.wt_workflow WHERE Objname = @WorkFlowName;
  SELECT f.StartWork, t.TaskID AS TaskFlowID FROM wfpserver.wt_workflow f JOIN wfpserver.wt_task t ON t.TaskID = LAST_INSERT_ID() WHERE f.Objname = @WorkFlowName',
 'WFPServer', 'WFPWorkFlow.Start: column 0 = start work, column 1 = task flow id'),
('WT_SYS_Work', 'sql_name',
 'SELECT Objname, Objjc, Objexplain, Memo, WorkFlow, WorkStart, StartConExp, MoveStyle, WorkMsg, FormIco, FormImage, FormType, AutoClose, AutoRefresh, StartForm, Resizable, Scrollbar, Toolbar, Menubar, Status, WinType, WinState, WinWidth, WinHeight, BGColor, WinPosition, RightEdit, RightSelect, RightExe FROM wfpserver.wt_work WHERE Objname = @WorkName',
 'WFPServer', 'WFPWork.GetInfo'),
('WT_SYS_WorkStart', 'sql_name',
 'INSERT INTO wfpserver.wt_task (TaskFlowID, WorkName, UserName, StartTime) VALUES (IFNULL(@TaskFlowID, 0), @WorkName, @SYSUser, NOW());
  SELECT LAST_INSERT_ID() AS TaskID',
 'WFPServer', 'WFPWork.Start'),
('WT_SYS_WorkFirstTb', 'sql_name',
 'SELECT WorkTable, MIN(WorkTableJc) AS WorkTableJc FROM wfpserver.wt_showpanel WHERE WorkName = @WorkName GROUP BY WorkTable ORDER BY MIN(objorder)',
 'WFPServer', 'WFPWork.GetFirstTable: column 0 = work table, column 1 = caption'),
('WT_SYS_GetWorkApp', 'sql_name',
 'SELECT Objid AS FileID, Objid, FileName, FileVersion FROM wfpserver.WFPSYS_File WHERE WorkName = @WorkName ORDER BY Objid',
 'WFPServer', 'WFPWork.GetWorkApp: report templates'),
('WT_SYS_OpenWorkApp', 'sql_name',
 'SELECT Objid AS FileID, Objid, FileName, FileVersion FROM wfpserver.WFPSYS_File WHERE WorkName = @WorkName AND FileName = @FileName AND IFNULL(FileVersion, '''') = IFNULL(@FileVersion, '''')',
 'WFPServer', 'WFPWork.OpenApp'),
('WT_SYS_ShowPanel', 'sql_name',
 'SELECT Objid, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, RefreshWTS, FormStyle, SplDistance, DefaultBtn, Memo, worktablememo FROM wfpserver.wt_showpanel WHERE WorkName = @Objname ORDER BY Grade, objorder',
 'WFPServer', 'WFPWork.WorkPanels'),
('WT_SYS_ShowPanel', 'Normal',
 'SELECT Objid, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, RefreshWTS, FormStyle, SplDistance, DefaultBtn, Memo, worktablememo FROM wfpserver.wt_showpanel WHERE WorkName = @Objname ORDER BY Grade, objorder',
 'WFPServer', '044 WFPData_WorkInfo.WT_SYS_ShowPanel'),
('WT_SYS_WorkTableLink', 'sql_name',
 'SELECT Objname, WinType, FormStartCheckSql, AutoClose, CloseParent, Resizable, WinState, WinWidth, WinHeight, PartialRefreshWTS FROM wfpserver.wt_worktablelink WHERE Objname = @LinkName',
 'WFPServer', 'WFPWork.WorTablekLink'),
('WT_SYS_SaveDistance', 'sql_name',
 'REPLACE INTO wfpserver.wt_layout (UserName, WorkTable, Objname, Distance, SplType) VALUES (@SYSUser, '''', @Objname, @Distance, @SplType);
  UPDATE wfpserver.wt_worktable SET SplDistance = @Distance WHERE @SplType = ''Table'' AND Objname = @Objname;
  UPDATE wfpserver.wt_showpanel SET SplDistance = @Distance WHERE @SplType = ''Link'' AND Objname = @Objname',
 'WFPServer', 'WFPWork.SaveSplDistance: a work table''s splitter (Table) goes into its SplDistance (WT_SYS_WorkTable), a panel''s (Link, named by the link) into the panel''s (WT_SYS_ShowPanel)'),
('WT_SYS_SaveCtrlDist', 'sql_name',
 'REPLACE INTO wfpserver.wt_layout (UserName, WorkTable, Objname, CtrlLeft, CtrlTop, CtrlWidth, CtrlHeight) VALUES (@SYSUser, @MyWorkTableName, @MyWorkFieldName, @MyCtrlLeft, @MyCtrlTop, @MyCtrlWidth, @MyCtrlHeight);
  UPDATE wfpserver.wt_workfieldset SET CtrlLeft = @MyCtrlLeft, CtrlTop = @MyCtrlTop, CtrlWidth = @MyCtrlWidth, CtrlHeight = @MyCtrlHeight WHERE WorkTable = @MyWorkTableName AND Objname = @MyWorkFieldName',
 'WFPServer', 'WFPWork.SaveCtrlDistance: the place goes into the field settings, which every select of the table sends back'),
('WT_SYS_WorkTable', 'Select',
 'SELECT * FROM wfpserver.wt_worktable WHERE Objname = @WorkTableName',
 'WFPServer', 'WFPWorkTable.GetInfo'),
('WT_SYS_WorkTable', 'Normal',
 'SELECT * FROM wfpserver.wt_worktable WHERE Objname = @WorkTableName',
 'WFPServer', '044 WFPData_WorkInfo.WT_SYS_WorkTable'),
('WT_SYS_WorkTbStart', 'Select',
 'SELECT @TaskID AS TaskID, @WorkTableName AS WorkTable',
 'WFPServer', 'WFPWorkTable.workTbStart (an ErrMsg column would refuse the start)'),
('WT_SYS_ShowRecord', 'Select',
 'SELECT CASE WHEN EXISTS (SELECT 1 FROM wfpserver.sys_recordstream WHERE TaskID = @TaskID AND WorkTable = @WorkTable) THEN 1 ELSE 0 END AS IFWF',
 'WFPServer', 'WFPWorkTable.GetIFWFState'),
('WT_SYS_ShowCodeTable', 'Select',
 'SELECT objname, objjc FROM wfpserver.wt_codelist WHERE CodeTableName = @CodeTableName ORDER BY objorder, objname',
 'WFPServer', 'code list of a field (WFPWorkTable)'),
('WT_SYS_ShowCodeTable', 'ExeQuery',
 'SELECT objname, objjc FROM wfpserver.wt_codelist WHERE CodeTableName = @CodeTableName ORDER BY objorder, objname',
 'WFPServer', 'code list (FormWork.GridColumns)'),
('WT_SYS_ShowCodeTable', 'UseWtname',
 'SELECT objname, objjc FROM wfpserver.wt_codelist WHERE CodeTableName = @CodeTableName ORDER BY objorder, objname',
 'WFPServer', 'code list (FormWork.KeysAndToolbarButtons)'),
('WT_SYS_WorkFieldSet', 'SqlKind',
 'SELECT * FROM wfpserver.wt_workfieldset WHERE WorkTable = @WorkTableName ORDER BY FieldOrder',
 'WFPServer', 'FormWork.ReportPrintAndDoubleClick getWorkFieldRight (print path)'),
('WT_SYS_OperationLog', 'RunSQLNoAffair',
 'INSERT INTO wfpserver.wt_operationlog (UserName, LogTime, Content) VALUES (@SYSUser, NOW(), CONCAT_WS(''|'', @menu, @workTableName, @operationType, @cellCount, @keysString, @cellsName, @MachineName, @PID))',
 'WFPServer', 'UserOperationLog'),
('WT_SYS_FlowServer', 'Select',
 'SELECT flowname, worktablename, serverurl FROM wfpserver.wt_flowserver',
 'WFPServer', 'WFPWSDataSource.GetServerWF: work tables served by another server (none here)'),
('LinkAlertExp', 'WTRun',
 'SELECT LinkAlert FROM wfpserver.wt_worktablelink WHERE Objname = @WordKey1 AND IFNULL(LinkAlert, '''') <> ''''',
 'WFPServer', 'WFP_Get_LinkAlert: Tables[0].Rows[0][0] is the confirmation text');

-- One small work: W_DEMO (work flow WF_DEMO) showing work table WT_DEMO_Item in a frame. Its one panel links the
-- table to itself, so the table has RunOnTime = 0 (FormWork loads it as the grade-1 table of the panel; a table that
-- runs on load is queued only together with a different next table), and its Select takes no ItemID (the link hands
-- the table the key of its own current row, which would narrow every refresh to that row).
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_DEMO', '演示流程', '演示用工作流', 'W_DEMO', 0, 'WFPServer');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part)
VALUES ('W_DEMO', '演示物品', '演示用工作', 'WF_DEMO', 'WT_DEMO_Item', '600', '1', '0', '1', '1', 'A', 'Normal', '800', '600', 'WFPServer');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Part)
VALUES ('W_DEMO', 'L_DEMO_Item', '物品', 'WT_DEMO_Item', '物品', 'WT_DEMO_Item', '物品', 'frame', 1, 1, 1, 'WFPServer');
INSERT INTO WFPSYS_File (WorkName, FileName, FileVersion, FileData, Part)
VALUES ('W_DEMO', '物品清单.xls', '1', NULL, 'WFPServer');
INSERT INTO wt_worktablelink (Objname, WinType, LinkAlert, Part)
VALUES ('L_DEMO_Item', 'A', '确定打开物品清单吗？', 'WFPServer');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, WorkTableCtrl, RunOnTime, Part)
VALUES ('WT_DEMO_Item', '物品', '演示物品表', 'G', 0, 'WFPServer');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_DEMO_Item', 'ItemID',   '编号', 1, 'int',    'BASC_NUMTEXT', 10,  'ASC', '编号', 0, 'WFPServer'),
('WT_DEMO_Item', 'ItemName', '名称', 0, 'string', 'BASC_TEXTBOX', 50,  NULL,  '名称', 1, 'WFPServer'),
('WT_DEMO_Item', 'Qty',      '数量', 0, 'int',    'BASC_NUMTEXT', 10,  NULL,  '数量', 0, 'WFPServer'),
('WT_DEMO_Item', 'Memo',     '备注', 0, 'string', 'BASC_TEXTBOX', 200, NULL,  '备注', 0, 'WFPServer');

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_DEMO_Item', 'Select',
 'SELECT ItemID, ItemName, Qty, Memo FROM AGT_TRAD.demo_item WHERE (@ItemName IS NULL OR ItemName LIKE CONCAT(''%'', @ItemName, ''%'')) ORDER BY ItemID',
 'WFPServer', 'demo work table'),
('WT_DEMO_Item', 'Insert',
 'INSERT INTO AGT_TRAD.demo_item (ItemName, Qty, Memo) VALUES (@ItemName, IFNULL(@Qty, 0), @Memo);
  SELECT ItemID, ItemName, Qty, Memo FROM AGT_TRAD.demo_item WHERE ItemID = LAST_INSERT_ID()',
 'WFPServer', 'demo work table'),
('WT_DEMO_Item', 'Update',
 'UPDATE AGT_TRAD.demo_item SET ItemName = @ItemName, Qty = IFNULL(@Qty, 0), Memo = @Memo WHERE ItemID = @ItemID;
  SELECT ItemID, ItemName, Qty, Memo FROM AGT_TRAD.demo_item WHERE ItemID = @ItemID',
 'WFPServer', 'demo work table'),
('WT_DEMO_Item', 'Delete',
 'DELETE FROM AGT_TRAD.demo_item WHERE ItemID = @ItemID',
 'WFPServer', 'demo work table');

USE demo000001;
DROP TABLE IF EXISTS demo_item;
CREATE TABLE demo_item (
  ItemID   int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ItemName varchar(50)  NOT NULL,
  Qty      int          NOT NULL DEFAULT 0,
  Memo     varchar(200) NULL
);
INSERT INTO demo_item (ItemName, Qty, Memo) VALUES ('螺丝', 100, '十字'), ('垫片', 250, NULL), ('扳手', 3, '17mm');
