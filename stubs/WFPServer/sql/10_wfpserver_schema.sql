-- Stand-in for the WFP application server's own database: catalog, users, sessions, file and stream stores,
-- and the WT_SYS_* metadata tables that FormWork (042) reads. Database `wfpserver`.
-- Re-runnable and non-destructive for rows of other parts: shared tables are created IF NOT EXISTS, and every
-- part deletes and re-inserts only its own rows (column Part = its folder name). Tables only this server
-- writes (sessions, record streams) are dropped and created.
CREATE DATABASE IF NOT EXISTS wfpserver CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE IF NOT EXISTS demo000001 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE wfpserver;

-- Objname -> SQL. RunSqlType is the name of the client's WFPPublic.RunSqlType value the request carries
-- ('Select', 'Insert', 'Update', 'Delete', 'sql_name', 'SubmitCheck', ...), or 'WTRun' for WFP_SYS_ExeWTRunCA
-- (Objname = its SqlType, e.g. 'LinkAlertExp'). Request parameters are bound as @name; see README.
CREATE TABLE IF NOT EXISTS sys_catalog (
  Objname    varchar(100) NOT NULL,
  RunSqlType varchar(40)  NOT NULL,
  SqlText    mediumtext   NOT NULL,
  Part       varchar(60)  NOT NULL,
  Memo       varchar(255) NULL,
  PRIMARY KEY (Objname, RunSqlType)
);

-- Login users. UserPass holds MD5(password) in lower-case hex; DBName is the business database the
-- login's dbswitch names (10 characters: the client keeps 10).
CREATE TABLE IF NOT EXISTS sys_user (
  UserName varchar(50)  NOT NULL PRIMARY KEY,
  UserPass char(32)     NOT NULL,
  DBName   varchar(64)  NOT NULL,
  Nick     varchar(100) NULL,
  Enabled  int          NOT NULL DEFAULT 1,
  Part     varchar(60)  NOT NULL
);

DROP TABLE IF EXISTS sys_session;
CREATE TABLE sys_session (
  SessionKey  char(32)    NOT NULL PRIMARY KEY,
  UserName    varchar(50) NOT NULL,
  DBName      varchar(64) NOT NULL,
  MachineName varchar(100) NULL,
  LoginTime   datetime    NOT NULL,
  LastSeen    datetime    NOT NULL,
  Online      int         NOT NULL DEFAULT 1
);

-- WFP_SYS_SaveRecordStream / GetRecordStream: the client's zipped DataSet per task and work table.
DROP TABLE IF EXISTS sys_recordstream;
CREATE TABLE sys_recordstream (
  TaskID    int          NOT NULL,
  WorkTable varchar(100) NOT NULL,
  UserName  varchar(50)  NULL,
  Data      longblob     NULL,
  SaveTime  datetime     NOT NULL,
  PRIMARY KEY (TaskID, WorkTable)
);

-- Report templates of a work (WT_SYS_GetWorkApp lists them; FileToDBStream / DBStreamToFile move FileData).
CREATE TABLE IF NOT EXISTS WFPSYS_File (
  Objid       int          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WorkName    varchar(100) NOT NULL,
  FileName    varchar(200) NOT NULL,
  FileVersion varchar(50)  NULL,
  FileData    longblob     NULL,
  Part        varchar(60)  NOT NULL
);

-- Task numbers handed out by WT_SYS_WorkFlowStart / WT_SYS_WorkStart.
CREATE TABLE IF NOT EXISTS wt_task (
  TaskID     int          NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TaskFlowID int          NOT NULL DEFAULT 0,
  WorkName   varchar(100) NULL,
  WorkFlow   varchar(100) NULL,
  UserName   varchar(50)  NULL,
  StartTime  datetime     NOT NULL
);

-- WT_SYS_WorkFlow (WFPWorkFlow.GetInfo) and WT_SYS_WorkFlowStart.
CREATE TABLE IF NOT EXISTS wt_workflow (
  Objname     varchar(100) NOT NULL PRIMARY KEY,
  Objjc       varchar(100) NULL,
  Objexplain  varchar(255) NULL,
  Memo        varchar(500) NULL,
  StartWork   varchar(100) NULL,
  ISWF        int NOT NULL DEFAULT 0,
  RightSelect int NOT NULL DEFAULT 1,
  RightEdit   int NOT NULL DEFAULT 1,
  RightExe    int NOT NULL DEFAULT 1,
  BS          int NOT NULL DEFAULT 0,
  Part        varchar(60) NOT NULL
);

-- WT_SYS_Work (WFPWork.GetInfo).
CREATE TABLE IF NOT EXISTS wt_work (
  Objname     varchar(100) NOT NULL PRIMARY KEY,
  Objjc       varchar(100) NULL,
  Objexplain  varchar(255) NULL,
  Memo        varchar(500) NULL,
  WorkFlow    varchar(100) NULL,
  WorkStart   varchar(100) NULL,
  StartConExp varchar(500) NULL,
  MoveStyle   varchar(20)  NULL,
  WorkMsg     varchar(255) NULL,
  FormIco     varchar(100) NULL,
  FormImage   varchar(100) NULL,
  FormType    varchar(20)  NULL,
  AutoClose   varchar(10)  NULL,
  AutoRefresh varchar(10)  NULL,
  StartForm   varchar(100) NULL,
  Resizable   varchar(10)  NULL,
  Scrollbar   varchar(10)  NULL,
  Toolbar     varchar(10)  NULL,
  Menubar     varchar(10)  NULL,
  Status      varchar(10)  NULL,
  WinType     varchar(10)  NULL,
  WinState    varchar(20)  NULL,
  WinWidth    varchar(10)  NULL,
  WinHeight   varchar(10)  NULL,
  BGColor     varchar(30)  NULL,
  WinPosition varchar(20)  NULL,
  RightEdit   int NOT NULL DEFAULT 1,
  RightSelect int NOT NULL DEFAULT 1,
  RightExe    int NOT NULL DEFAULT 1,
  Part        varchar(60) NOT NULL
);

-- WT_SYS_ShowPanel (WFPWork.WorkPanels): the panels/links of a work. Objname = link name; WorkTable ->
-- NextWorkTable; Target 'frame' or a window; DefaultBtn is read as a boolean in DataTable.Select.
CREATE TABLE IF NOT EXISTS wt_showpanel (
  Objid           int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WorkName        varchar(100) NOT NULL,
  Objname         varchar(100) NOT NULL,
  Objjc           varchar(100) NULL,
  WorkTable       varchar(100) NULL,
  WorkTableJc     varchar(100) NULL,
  NextWorkTable   varchar(100) NULL,
  NextWorkTableJc varchar(100) NULL,
  Target          varchar(20)  NULL,
  Grade           int NOT NULL DEFAULT 1,
  objorder        int NOT NULL DEFAULT 0,
  RefreshWTS      varchar(500) NULL,
  FormStyle       varchar(20)  NULL,
  SplDistance     int NOT NULL DEFAULT 0,
  DefaultBtn      tinyint(1) NOT NULL DEFAULT 0,
  Memo            varchar(500) NULL,
  worktablememo   varchar(500) NULL,
  Part            varchar(60) NOT NULL
);

-- WT_SYS_WorkTable (WFPWorkTable.GetInfo): one row per work table.
CREATE TABLE IF NOT EXISTS wt_worktable (
  Objname            varchar(100) NOT NULL PRIMARY KEY,
  Objjc              varchar(100) NULL,
  Objexplain         varchar(255) NULL,
  Memo               varchar(500) NULL,
  WorkTableCtrl      varchar(20)  NULL,
  Visible            int NOT NULL DEFAULT 1,
  Enable             int NOT NULL DEFAULT 1,
  ISWF               int NOT NULL DEFAULT 0,
  RunOnTime          int NOT NULL DEFAULT 1,
  FormStyle          varchar(20)  NULL,
  SplDistance        int NOT NULL DEFAULT 0,
  RightDelete        int NOT NULL DEFAULT 1,
  RightInsert        int NOT NULL DEFAULT 1,
  RightEdit          int NOT NULL DEFAULT 1,
  RightSelect        int NOT NULL DEFAULT 1,
  RightExe           int NOT NULL DEFAULT 1,
  RightExport        int NOT NULL DEFAULT 1,
  SqlInsert          int NOT NULL DEFAULT 1,
  SqlEdit            int NOT NULL DEFAULT 1,
  SqlDelete          int NOT NULL DEFAULT 1,
  Toolbar            int NOT NULL DEFAULT 1,
  SumRow             int NOT NULL DEFAULT 0,
  NavType            int NOT NULL DEFAULT 0,
  WinCompare         int NOT NULL DEFAULT 0,
  RefreshWTS         varchar(500) NULL,
  IsPaging           int NOT NULL DEFAULT 0,
  IsSeveQuery        int NOT NULL DEFAULT 0,
  DevFilterRow       int NOT NULL DEFAULT 0,
  PartialRefreshKey  varchar(100) NULL,
  IsCacheTable       int NOT NULL DEFAULT 0,
  IsChooseAll        int NOT NULL DEFAULT 0,
  IsMultilayerHeader int NOT NULL DEFAULT 0,
  Part               varchar(60) NOT NULL
);

-- Field settings of a work table. The server sends the rows of the requested Objname as Tables[0] of every
-- select-like reply (WorkFieldSet: FieldKey = 1 marks key columns); WT_SYS_WorkFieldSet reads them too.
-- The flags travel as booleans (FormWork casts FieldKey, Visible, Hidden, ... to bool); FieldOrder is the sort
-- direction of the column in the grid (ASC/DESC, NULL = unsorted).
CREATE TABLE IF NOT EXISTS wt_workfieldset (
  WorkTable     varchar(100) NOT NULL,
  Objname       varchar(100) NOT NULL,
  Objjc         varchar(100) NULL,
  FieldKey      tinyint(1) NOT NULL DEFAULT 0,
  FieldType     varchar(20)  NULL,
  CtrlName      varchar(50)  NULL,
  FieldDefault  varchar(255) NULL,
  FieldLen      int NOT NULL DEFAULT 0,
  FieldCode     varchar(500) NULL,
  FieldFilter   varchar(255) NULL,
  FieldOrder    varchar(10) NULL,
  Visible       tinyint(1) NOT NULL DEFAULT 1,
  Hidden        tinyint(1) NOT NULL DEFAULT 0,
  Enable        tinyint(1) NOT NULL DEFAULT 1,
  RightEdit     tinyint(1) NOT NULL DEFAULT 1,
  RightSelect   tinyint(1) NOT NULL DEFAULT 1,
  MastInput     tinyint(1) NOT NULL DEFAULT 0,
  Regex         varchar(255) NULL,
  Tips          varchar(255) NULL,
  CtrlTitle     varchar(100) NULL,
  CtrlLeft      int NOT NULL DEFAULT 0,
  CtrlTop       int NOT NULL DEFAULT 0,
  CtrlWidth     int NOT NULL DEFAULT 0,
  CtrlHeight    int NOT NULL DEFAULT 0,
  CtrlLanguage  varchar(20)  NULL,
  CtrlEntEven   varchar(100) NULL,
  CtrlFontColor varchar(30)  NULL,
  CtrlBGColor   varchar(30)  NULL,
  totalFlag     int NOT NULL DEFAULT 0,
  Part          varchar(60) NOT NULL,
  PRIMARY KEY (WorkTable, Objname)
);
ALTER TABLE wt_workfieldset MODIFY FieldKey tinyint(1) NOT NULL DEFAULT 0, MODIFY FieldOrder varchar(10) NULL,
  MODIFY Visible tinyint(1) NOT NULL DEFAULT 1, MODIFY Hidden tinyint(1) NOT NULL DEFAULT 0,
  MODIFY Enable tinyint(1) NOT NULL DEFAULT 1, MODIFY RightEdit tinyint(1) NOT NULL DEFAULT 1,
  MODIFY RightSelect tinyint(1) NOT NULL DEFAULT 1, MODIFY MastInput tinyint(1) NOT NULL DEFAULT 0;

-- WT_SYS_WorkTableLink (WFPWork.WorTablekLink): how a link opens its target; LinkAlert is the confirmation
-- text WFP_SYS_ExeWTRunCA 'LinkAlertExp' returns.
CREATE TABLE IF NOT EXISTS wt_worktablelink (
  Objname           varchar(100) NOT NULL PRIMARY KEY,
  WinType           varchar(10)  NULL,
  FormStartCheckSql varchar(100) NULL,
  AutoClose         int NOT NULL DEFAULT 0,
  CloseParent       int NOT NULL DEFAULT 0,
  Resizable         int NOT NULL DEFAULT 1,
  WinState          varchar(20)  NULL,
  WinWidth          int NOT NULL DEFAULT 0,
  WinHeight         int NOT NULL DEFAULT 0,
  PartialRefreshWTS varchar(500) NULL,
  LinkAlert         varchar(500) NULL,
  Part              varchar(60) NOT NULL
);

-- Code lists (WT_SYS_ShowCodeTable by CodeTableName): rows objname (code) / objjc (text).
CREATE TABLE IF NOT EXISTS wt_codelist (
  CodeTableName varchar(200) NOT NULL,
  objname       varchar(100) NOT NULL,
  objjc         varchar(200) NULL,
  objorder      int NOT NULL DEFAULT 0,
  Part          varchar(60) NOT NULL,
  PRIMARY KEY (CodeTableName, objname)
);

-- WT_SYS_FlowServer: work tables of a flow that another WFP server answers (WFPWSDataSource.GetServerWF).
CREATE TABLE IF NOT EXISTS wt_flowserver (
  flowname      varchar(100) NOT NULL,
  worktablename varchar(100) NOT NULL,
  serverurl     varchar(200) NOT NULL,
  Part          varchar(60)  NOT NULL,
  PRIMARY KEY (flowname, worktablename)
);

-- Saved layout (WT_SYS_SaveDistance, WT_SYS_SaveCtrlDist) and the operation log (WT_SYS_OperationLog).
CREATE TABLE IF NOT EXISTS wt_layout (
  UserName  varchar(50)  NOT NULL,
  WorkTable varchar(100) NOT NULL,
  Objname   varchar(100) NOT NULL,
  Distance  varchar(500) NULL,
  SplType   varchar(20)  NULL,
  CtrlLeft  int NULL,
  CtrlTop   int NULL,
  CtrlWidth int NULL,
  CtrlHeight int NULL,
  PRIMARY KEY (UserName, WorkTable, Objname)
);
CREATE TABLE IF NOT EXISTS wt_operationlog (
  Objid    int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName varchar(50)  NULL,
  LogTime  datetime     NOT NULL,
  Content  text         NULL
);
