using System.Data;

namespace WFPDataSource
{
    /// <summary>
    /// 服务器端的远程对象(WFPRemoting.WFPWS_DataSource,经 Activator.GetObject 取得)
    /// </summary>
    public interface IWFPDataSource
    {
        byte[] WFP_SYS_BytesSQL(byte[] argsBts);
        byte[] WFP_SYS_ExeWTSelectSQL(string Objname, int TaskID, string Param, string UserName);
        byte[] WFP_SYS_ExeWTDeleteSQL(string Objname, int TaskID, string Param, string UserName);
        byte[] WFP_SYS_ExeWTUpdateSQL(string Objname, int TaskID, string Param, string UserName);
        byte[] WFP_SYS_ExeWTInsertSQL(string Objname, int TaskID, string Param, string UserName);
        bool WFP_SYS_BuildExcel(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName);
        void WFP_SYS_SaveRecordStream(string UserName, int TaskID, string Worktable, byte[] MydsByte);
        byte[] WFP_SYS_GetRecordStream(int TaskID, string WorkTable);
        string WFP_SYS_Upload(byte[] ZipFileStream, string FileName, string FileExt);
        string WFP_SYS_UploadImage(byte[] ZipFileStream, string FileName, string FileExt);
        string WFP_SYS_UploadTable(byte[] ZipFileStream, string FileName, string FileExt, out string err);
        string WFP_SYS_UploadNZ(byte[] ZipFileStream, string FileName, string FileExt);
        byte[] WFP_SYS_Download(string FileName);
        byte[] WFP_SYS_DownloadNZ(string FileName);
        void WFP_SYS_FileToDBStream(string FileName, string TableName, string FieldName, int Objid, string UserName);
        string WFP_SYS_DBStreamToFile(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte);
        string WFP_SYS_ModelToFile(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte);
        byte[] WFP_SYS_WFInport(byte[] dsdata, string username, string encrypt, string strkey);
        byte[] WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName, byte[] updata);
        byte[] WFP_SYS_ExeWTSelectSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTDeleteSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTUpdateSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTInsertSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2);
        bool WFP_SYS_BuildExcelCHK(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, string encryptKey1, string encryptKey2);
        void WFP_SYS_SaveRecordStreamCHK(string UserName, int TaskID, string Worktable, byte[] MydsByte, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_GetRecordStreamCHK(int TaskID, string WorkTable, string encryptKey1, string encryptKey2);
        string WFP_SYS_UploadCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2);
        string WFP_SYS_UploadImageCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2);
        string WFP_SYS_UploadTableCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_DownloadCHK(string FileName, string encryptKey1, string encryptKey2);
        void WFP_SYS_FileToDBStreamCHK(string FileName, string TableName, string FieldName, int Objid, string UserName, string encryptKey1, string encryptKey2);
        string WFP_SYS_DBStreamToFileCHK(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2);
        string WFP_SYS_ModelToFileCHK(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTSelectSQLOutCHK(string Objname, int TaskID, string Param, string UserName, byte[] updata, string encryptKey1, string encryptKey2);
        string WFP_SYS_UploadNZCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_DownloadNZCHK(string FileName, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_WTExecSQLSE(int EType, string EObjname, int TaskID, string EParam, string EUserName, string encryptKey1, string encryptKey2);
        bool WFP_SYS_BuildExcelSE(int WorkAppID, string EFilePath, string EFileName, DataSet DS, string EUserName, string encryptKey1, string encryptKey2);
        void WFP_SYS_SaveRecordStreamSE(string EUserName, int TaskID, string EWorktable, byte[] MydsByte, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_GetRecordStreamSE(int TaskID, string EWorkTable, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTSelectSQLOutSE(string EObjname, int TaskID, string EParam, string EUserName, byte[] updata, string encryptKey1, string encryptKey2);
        DataSet WFP_SYS_ExeWTSelectSQLOutDSSE(string EObjname, int TaskID, string EParam, string EUserName, DataSet updata, string encryptKey1, string encryptKey2);
        byte[] WFP_SYS_ExeWTRunCA(string SqlType, string Param, string EWordKey1, string EWordKey2, string EWordKey3, string EUserName, string encryptKey1, string encryptKey2);
        int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign);
        DataSet WFP_SYS_ExeWTDPSSQLSE(string EObjname, string EParam, string EUserName, DataSet updata, string encryptKey1, string encryptKey2, int nettype);
        string internal_clientIP(string key1);
        DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, DataSet updata, string encryptKey1, string encryptSign);
        byte[] WFP_SYS_BytesCA(byte[] argsBts);
        void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, byte[] MydsByte, string encryptKey1, string encryptSign);
        byte[] WFP_SYS_GetRecordStreamCA(int TaskID, string WorkTable, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_UploadCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_UploadImageCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_UploadTableCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_UploadNZCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign);
        byte[] WFP_SYS_DownloadCA(string FileName, string Param, string encryptKey1, string encryptSign);
        byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string encryptKey1, string encryptSign);
        void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string encryptKey1, string encryptSign);
        string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string encryptKey1, string encryptSign);
        bool WFP_SYS_BuildExcelCA(int WorkAppID, string EFilePath, string EFileName, string Param, DataSet DS, string EUserName, string encryptKey1, string encryptSign);
        float TotalMemory(bool isCollect);
    }
}
