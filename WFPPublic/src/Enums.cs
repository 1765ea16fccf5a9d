namespace WFPPublic
{
    /// <summary>
    /// 执行类型(随请求以一个字节传送;Select=0, Insert=1, Update=2, Delete=3)
    /// </summary>
    public enum RunSqlType : byte
    {
        Select = 0,
        Insert = 1,
        Update = 2,
        Delete = 3,
        sql_name,
        rstGetClassMember,
        Normal,
        RunSQLNoAffair,
        CloseForm,
        SubmitCheck,
        ExeQuery,
        ExeScript,
        UseWtname,
        SqlKind,
        CtrlReturnTable,
        getmodedataset,
        Worktable
    }

    /// <summary>
    /// 工作类型(随请求以一个字节传送)
    /// </summary>
    public enum WorkType : byte
    {
        NULL = 0,
        Default,
        WorkTable,
        wt_SYS_Work,
        ListWorkID0,
        dynamicwork,
        FormWork,
        None,
        NoSystem,
        wtUnknow,
        Show,
        ShowOldView,
        Report,
        Disconnect,
        CtrlApp
    }

    /// <summary>
    /// 任务类型(TaskArgs 以 Int32 传送)
    /// </summary>
    public enum TaskType
    {
    }

    /// <summary>
    /// 控件验证结果。各控件用不同的名字表示同一结果:
    /// 通过(Valid)、值无效(Invalid)、必填项为空(Required)。
    /// </summary>
    public enum ValidatedType
    {
        Valid = 0,
        CORRECT = Valid,
        OK = Valid,
        Pass = Valid,
        Sucess = Valid,
        NoCheck = Valid,
        Skipped = Valid,
        Validate_OK = Valid,

        Invalid = 1,
        REGEX_UNMATCH = Invalid,
        RegexError = Invalid,
        Regex_Invalidate = Invalid,

        Required = 2,
        Empty = Required,
        Empty_FillInValue = Required,
        MISSED = Required,
        MustNull = Required,
        MustedError = Required,
        ToBeCheck = Required,
        AssertSucceed = Required
    }

    /// <summary>
    /// 标签相对控件的位置
    /// </summary>
    public enum LableLayout
    {
        Left = 0,
        Top,
        UpLeft
    }
}
