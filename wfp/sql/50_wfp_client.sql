-- wfp.exe (wfp): the WT_SYS_* objects the program's own code asks for beyond the stand-in's seed, and the
-- demo works its jobs run on. Re-runnable: deletes and re-inserts only rows with Part = 'wfp'; business
-- tables wfp_* in demo000001 are dropped and created.
USE wfpserver;

DELETE FROM sys_catalog WHERE Part = 'wfp';
DELETE FROM wt_workflow WHERE Part = 'wfp';
DELETE FROM wt_work WHERE Part = 'wfp';
DELETE FROM wt_showpanel WHERE Part = 'wfp';
DELETE FROM wt_worktable WHERE Part = 'wfp';
DELETE FROM wt_workfieldset WHERE Part = 'wfp';
DELETE FROM wt_worktablelink WHERE Part = 'wfp';
DELETE FROM wt_codelist WHERE Part = 'wfp';
DELETE FROM WFPSYS_File WHERE Part = 'wfp';

-- State of a task (WFPTask.TaskStop/TaskPause/TaskDone): 1 done, 2 paused, 3 stopped.
CREATE TABLE IF NOT EXISTS wfp_taskstate (
  TaskID    int         NOT NULL PRIMARY KEY,
  TaskState varchar(10) NOT NULL,
  UserName  varchar(50) NULL,
  StateTime datetime    NOT NULL
);

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_SYS_ShowMenu', 'sql_name',
 'SELECT w.Objname, w.Objjc, w.WorkFlow, f.Objjc AS WorkFlowJc FROM wfpserver.wt_work w JOIN wfpserver.wt_workflow f ON f.Objname = w.WorkFlow WHERE w.RightSelect = 1 ORDER BY f.Objname, w.Objname',
 'wfp', 'MDIForm menu (WFPWorkFlow.ShowMenu)'),
('WT_SYS_GetTaskApp', 'sql_name',
 'SELECT Objid, Objjc FROM (SELECT 0 AS Objid, CAST('''' AS CHAR(100)) AS Objjc) t WHERE 1 = 0',
 'wfp', 'WFPTask.GetTaskApp: no task attachments here'),
('WT_SYS_TaskState', 'sql_name',
 'REPLACE INTO wfpserver.wfp_taskstate (TaskID, TaskState, UserName, StateTime) VALUES (@TaskID, @TaskState, @SYSUser, NOW())',
 'wfp', 'WFPTask.TaskDone/TaskPause/TaskStop'),
('WT_SYS_GetIsVerify', 'Normal',
 'SELECT 0 AS IsVerify, CAST('''' AS CHAR(100)) AS Nick',
 'wfp', '044 FormResetPassWord: no platform (Taobao) verification configured'),
('WT_SYS_PWDSetSave', 'Normal',
 'UPDATE wfpserver.sys_user SET UserPass = MD5(@新密码)
    WHERE UserName = @wfpuser AND UserPass = MD5(@原密码) AND IFNULL(@新密码, '''') <> '''' AND @新密码 = @重复新密码;
  SELECT CASE WHEN IFNULL(@新密码, '''') = '''' THEN ''新密码不能为空！''
              WHEN @新密码 <> IFNULL(@重复新密码, '''') THEN ''两次输入的新密码不一致！''
              WHEN EXISTS (SELECT 1 FROM wfpserver.sys_user WHERE UserName = @wfpuser AND UserPass = MD5(@新密码)) THEN ''密码修改成功！''
              ELSE ''原密码错误！'' END AS msg',
 'wfp', '044 FormResetPassWord: change the login password');

-- A delete answers an empty result set: FormWork shows the first cell of a reply row as a message.
-- Work W_WFPDEMO: orders (paged, searchable) -> order lines in a frame; a link button starts the demo plug-in.
-- Work WK_WFPDOC: one table, no next table (a link to itself would make its own current row's keys the
-- defaults of its new rows).
INSERT INTO wt_workflow (Objname, Objjc, Objexplain, StartWork, ISWF, Part)
VALUES ('WF_WFPDEMO', 'WFP演示', 'wfp.exe 演示工作流', 'W_WFPDEMO', 0, 'wfp');
INSERT INTO wt_work (Objname, Objjc, Objexplain, WorkFlow, StartForm, FormType, AutoClose, Resizable, Toolbar, Status, WinType, WinState, WinWidth, WinHeight, Part) VALUES
('W_WFPDEMO', '订单', '订单与明细', 'WF_WFPDEMO', 'WT_WFP_Order', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 'wfp'),
('WK_WFPDOC', '资料', '资料与附件', 'WF_WFPDEMO', 'WT_WFP_Doc', '600', '1', '0', '1', '1', 'A', 'Normal', '900', '600', 'wfp');
INSERT INTO wt_showpanel (WorkName, Objname, Objjc, WorkTable, WorkTableJc, NextWorkTable, NextWorkTableJc, Target, Grade, objorder, DefaultBtn, Memo, Part) VALUES
('W_WFPDEMO', 'L_WFP_Order', '明细', 'WT_WFP_Order', '订单', 'WT_WFP_OrderLine', '订单明细', 'frame', 1, 1, 0, NULL, 'wfp'),
('W_WFPDEMO', 'L_WFP_Plugin', '插件', 'WT_WFP_Order', '订单', 'WT_WFP_Plugin', '插件', 'window', 1, 2, 0, NULL, 'wfp'),
('WK_WFPDOC', 'L_WFP_Doc', '资料', 'WT_WFP_Doc', '资料', NULL, NULL, 'tab', 1, 1, 0, NULL, 'wfp');
INSERT INTO wt_worktablelink (Objname, WinType, Part) VALUES
('L_WFP_Order', 'A', 'wfp'),
('L_WFP_Plugin', 'A', 'wfp'),
('L_WFP_Doc', 'A', 'wfp');
INSERT INTO wt_worktable (Objname, Objjc, Objexplain, Memo, WorkTableCtrl, IsPaging, Part) VALUES
('WT_WFP_Order', '订单', '订单表（分页）', NULL, 'G', 1, 'wfp'),
('WT_WFP_OrderLine', '订单明细', '订单的明细行', NULL, 'G', 0, 'wfp'),
('WT_WFP_Plugin', '插件', '按钮插件演示', 'CUS_Assmbly:WFPCSWork.dll||WFPCSWork.CmdButPlugdemo', 'G', 0, 'wfp'),
('WT_WFP_Doc', '资料', '资料与附件上传', NULL, 'GC', 0, 'wfp');
INSERT INTO wt_workfieldset (WorkTable, Objname, Objjc, FieldKey, FieldType, CtrlName, FieldLen, FieldFilter, FieldOrder, CtrlTitle, MastInput, Part) VALUES
('WT_WFP_Order', 'OrderNo',  '订单号', 1, 'string', 'BASC_TEXTBOX', 20, 1, 'ASC', '订单号', 1, 'wfp'),
('WT_WFP_Order', 'Customer', '客户',   0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '客户',   0, 'wfp'),
('WT_WFP_Order', 'Amount',   '金额',   0, 'decimal','BASC_NUMTEXT', 12, 0, NULL, '金额',   0, 'wfp'),
('WT_WFP_OrderLine', 'LineID',  '行号', 1, 'int',    'BASC_NUMTEXT', 10, 0, 'ASC', '行号', 0, 'wfp'),
('WT_WFP_OrderLine', 'OrderNo', '订单号', 0, 'string', 'BASC_TEXTBOX', 20, 0, NULL, '订单号', 0, 'wfp'),
('WT_WFP_OrderLine', 'Item',    '物品', 0, 'string', 'BASC_TEXTBOX', 50, 1, NULL, '物品', 1, 'wfp'),
('WT_WFP_OrderLine', 'Qty',     '数量', 0, 'int',    'BASC_NUMTEXT', 10, 0, NULL, '数量', 0, 'wfp'),
('WT_WFP_Plugin', 'Msg', '说明', 0, 'string', 'BASC_TEXTBOX', 50, 0, 'ASC', '说明', 0, 'wfp'),
('WT_WFP_Doc', 'DocID',    '编号',   1, 'int',    'BASC_LABEL',       10, 0, 'ASC', '编号', 0, 'wfp'),
('WT_WFP_Doc', 'Title',    '标题',   0, 'string', 'BASC_TEXTBOX',     50, 1, NULL, '标题', 1, 'wfp'),
('WT_WFP_Doc', 'Price',    '单价',   0, 'decimal','BASC_THONUMBOX',   12, 0, NULL, '单价', 0, 'wfp'),
('WT_WFP_Doc', 'FileName', '附件',   0, 'string', 'BASC_UPLOAD',      200, 0, NULL, '附件', 0, 'wfp'),
('WT_WFP_Doc', 'Pic',      '图片',   0, 'string', 'BASC_WFPUPLOADPIC', 200, 0, NULL, '图片', 0, 'wfp');

INSERT INTO WFPSYS_File (WorkName, FileName, FileVersion, FileData, Part)
VALUES ('W_WFPDEMO', '订单.xls', '1', NULL, 'wfp');

INSERT INTO sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_WFP_Order', 'Select',
 'SELECT OrderNo, Customer, Amount FROM (
    SELECT o.OrderNo, o.Customer, o.Amount, ROW_NUMBER() OVER (ORDER BY o.OrderNo) AS rn FROM AGT_TRAD.wfp_order o
    WHERE (@WFPFilter IS NULL OR @WFPFilter = ''#WFPFilter#'' OR o.OrderNo LIKE CONCAT(''%'', @WFPFilter, ''%'') OR o.Customer LIKE CONCAT(''%'', @WFPFilter, ''%''))
      AND (@OrderNo IS NULL OR o.OrderNo LIKE CONCAT(''%'', @OrderNo, ''%''))
      AND (@Customer IS NULL OR o.Customer LIKE CONCAT(''%'', @Customer, ''%''))) t
  WHERE rn > (IFNULL(@SYSPageIndex, 1) - 1) * IFNULL(@SYSPageRows, 200) AND rn <= IFNULL(@SYSPageIndex, 1) * IFNULL(@SYSPageRows, 200)
  ORDER BY OrderNo;
  SELECT COUNT(*) AS SYSRowsCount FROM AGT_TRAD.wfp_order o
    WHERE (@WFPFilter IS NULL OR @WFPFilter = ''#WFPFilter#'' OR o.OrderNo LIKE CONCAT(''%'', @WFPFilter, ''%'') OR o.Customer LIKE CONCAT(''%'', @WFPFilter, ''%''))
      AND (@OrderNo IS NULL OR o.OrderNo LIKE CONCAT(''%'', @OrderNo, ''%''))
      AND (@Customer IS NULL OR o.Customer LIKE CONCAT(''%'', @Customer, ''%''))',
 'wfp', 'orders, paged (SYSPageIndex/SYSPageRows), searched by WFPFilter or a field'),
('WT_WFP_Order', 'Insert',
 'INSERT INTO AGT_TRAD.wfp_order (OrderNo, Customer, Amount) VALUES (@OrderNo, @Customer, IFNULL(@Amount, 0));
  SELECT OrderNo, Customer, Amount FROM AGT_TRAD.wfp_order WHERE OrderNo = @OrderNo',
 'wfp', NULL),
('WT_WFP_Order', 'Update',
 'UPDATE AGT_TRAD.wfp_order SET Customer = @Customer, Amount = IFNULL(@Amount, 0) WHERE OrderNo = @OrderNo;
  SELECT OrderNo, Customer, Amount FROM AGT_TRAD.wfp_order WHERE OrderNo = @OrderNo',
 'wfp', NULL),
('WT_WFP_Order', 'Delete',
 'DELETE FROM AGT_TRAD.wfp_orderline WHERE OrderNo = @OrderNo; DELETE FROM AGT_TRAD.wfp_order WHERE OrderNo = @OrderNo;
  SELECT OrderNo FROM AGT_TRAD.wfp_order WHERE OrderNo = @OrderNo',
 'wfp', NULL),
('WT_WFP_OrderLine', 'Select',
 'SELECT LineID, OrderNo, Item, Qty FROM AGT_TRAD.wfp_orderline WHERE OrderNo = @OrderNo ORDER BY LineID',
 'wfp', 'lines of the order picked in WT_WFP_Order'),
('WT_WFP_OrderLine', 'Insert',
 'INSERT INTO AGT_TRAD.wfp_orderline (OrderNo, Item, Qty) VALUES (@OrderNo, @Item, IFNULL(@Qty, 0));
  SELECT LineID, OrderNo, Item, Qty FROM AGT_TRAD.wfp_orderline WHERE LineID = LAST_INSERT_ID()',
 'wfp', NULL),
('WT_WFP_OrderLine', 'Update',
 'UPDATE AGT_TRAD.wfp_orderline SET Item = @Item, Qty = IFNULL(@Qty, 0) WHERE LineID = @LineID;
  SELECT LineID, OrderNo, Item, Qty FROM AGT_TRAD.wfp_orderline WHERE LineID = @LineID',
 'wfp', NULL),
('WT_WFP_OrderLine', 'Delete',
 'DELETE FROM AGT_TRAD.wfp_orderline WHERE LineID = @LineID;
  SELECT LineID FROM AGT_TRAD.wfp_orderline WHERE LineID = @LineID',
 'wfp', NULL),
('WT_WFP_Plugin', 'Select',
 'SELECT CAST(''按钮插件'' AS CHAR(50)) AS Msg',
 'wfp', NULL),
('WT_WFP_Doc', 'Select',
 'SELECT DocID, Title, Price, FileName, Pic FROM AGT_TRAD.wfp_doc ORDER BY DocID',
 'wfp', NULL),
('WT_WFP_Doc', 'Insert',
 'INSERT INTO AGT_TRAD.wfp_doc (Title, Price, FileName, Pic) VALUES (@Title, IFNULL(@Price, 0), @FileName, @Pic);
  SELECT DocID, Title, Price, FileName, Pic FROM AGT_TRAD.wfp_doc WHERE DocID = LAST_INSERT_ID()',
 'wfp', NULL),
('WT_WFP_Doc', 'Update',
 'UPDATE AGT_TRAD.wfp_doc SET Title = @Title, Price = IFNULL(@Price, 0), FileName = @FileName, Pic = @Pic WHERE DocID = @DocID;
  SELECT DocID, Title, Price, FileName, Pic FROM AGT_TRAD.wfp_doc WHERE DocID = @DocID',
 'wfp', NULL),
('WT_WFP_Doc', 'Delete',
 'DELETE FROM AGT_TRAD.wfp_doc WHERE DocID = @DocID;
  SELECT DocID FROM AGT_TRAD.wfp_doc WHERE DocID = @DocID',
 'wfp', NULL);

USE demo000001;
DROP TABLE IF EXISTS wfp_orderline;
DROP TABLE IF EXISTS wfp_order;
DROP TABLE IF EXISTS wfp_doc;
CREATE TABLE wfp_order (
  OrderNo  varchar(20)   NOT NULL PRIMARY KEY,
  Customer varchar(50)   NULL,
  Amount   decimal(12,2) NOT NULL DEFAULT 0
);
CREATE TABLE wfp_orderline (
  LineID  int         NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo varchar(20) NOT NULL,
  Item    varchar(50) NOT NULL,
  Qty     int         NOT NULL DEFAULT 0
);
CREATE TABLE wfp_doc (
  DocID    int           NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Title    varchar(50)   NOT NULL,
  Price    decimal(12,2) NOT NULL DEFAULT 0,
  FileName varchar(200)  NULL,
  Pic      varchar(200)  NULL
);
-- 230 orders (two pages of 200), every third one for customer 华东贸易.
INSERT INTO wfp_order (OrderNo, Customer, Amount)
WITH RECURSIVE n AS (SELECT 1 AS i UNION ALL SELECT i + 1 FROM n WHERE i < 230)
SELECT CONCAT('SO', LPAD(i, 4, '0')), CASE WHEN i % 3 = 0 THEN '华东贸易' ELSE CONCAT('客户', i) END, i * 10.5 FROM n;
INSERT INTO wfp_orderline (OrderNo, Item, Qty) VALUES
('SO0001', '螺丝', 100), ('SO0001', '垫片', 50), ('SO0002', '扳手', 2);
INSERT INTO wfp_doc (Title, Price, FileName, Pic) VALUES ('说明书', 1234567.5, NULL, NULL);
