using System;
using System.Data;

namespace WFPDataSource
{
    /// <summary>
    /// 客户端到服务器的传输(WFPWebservice = SOAP, WFPDataRemoting = Remoting)
    /// </summary>
    public interface IPubDataSource : IDisposable
    {
        /// <summary>
        /// 服务器地址
        /// </summary>
        string ServerUrl { get; set; }
        void Abort();
        string WFP_SYS_UploadNZCA(byte[] FileStream, string FileName, string FileExt, string Param, string signkey, out string err);
        string WFP_SYS_UploadCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err);
        string WFP_SYS_UploadImageCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err);
        string WFP_SYS_UploadTableCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err);
        byte[] WFP_SYS_DownloadCA(string FileName, string Param, string signkey, out string err);
        byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string signkey, out string err);
        void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param, string signkey, out string err);
        string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string signkey, out string err);
        string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, string Param, string signkey, byte[] MydsByte, out string err);
        DataSet WFP_SYS_WFInport(byte[] dsdata, string username, out string err);
        byte[] WFP_SYS_BytesSQL(byte[] argsBts);
        DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, DataSet updata, string signkey, out string err);
        bool WFP_SYS_BuildExcelCA(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, string Param, string signkey, out string err);
        void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, string signkey, byte[] MydsByte, out string err);
        DataSet WFP_SYS_GetRecordStreamCA(int TaskID, string WorkTable, string Param, string signkey, out string err);
        int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign, out string err);
        DataSet WFP_SYS_CheckUser(string name, string key1, string key2, string key3, string param, out string err);
        DataSet WFP_SYS_ExeWTRunCA(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, out string err);
        string internal_clientIP(string key1, out string err);
        float TotalMemory(bool isCollect, out string err);
    }
}
