/*
 * Declares a remoting type that derives from MarshalByRefObject and implements IWFPDataSource.
 * Under .NET Remoting, a client of a MarshalByRefObject holds a proxy, and each call is forwarded
 * to the object instead of to a copy of it. Every member here has the same body: it throws a plain
 * System.Exception carrying the NotLocal message, so no member reads its arguments or touches
 * data, files or state in the calling process. The members form parallel families (a base form
 * plus CHK, SE and CA forms that add key or sign strings), and the only thing they share is the
 * NotLocal constant.
 */
using System;
using System.Data;


namespace WFPRemoting
{
    /// <summary>
    /// 远程对象代理类型，方法体只在服务器端执行
    /// </summary>
    public class WFPWS_DataSource : MarshalByRefObject, WFPDataSource.IWFPDataSource
    {
        /// <summary>
        /// This is the one message used by every throwing member. Changing it changes the text that
        /// every local caller sees, so any caller that tells these failures apart by message rather
        /// than by exception type depends on it.
        /// </summary>
        private const string NotLocal = "The method or operation is not implemented.";

        /// <summary>
        /// Takes a raw byte array and returns one. The throw happens before argsBts is read, so a
        /// null, empty or well-formed array all end the same way.
        /// </summary>
        public byte[] WFP_SYS_BytesSQL(byte[] argsBts)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// This is the base form of four table operations (select, delete, update and insert) that
        /// share the parameters Objname, TaskID, Param and UserName. A member implementing
        /// IWFPDataSource must keep the interface's exact signature, so renaming or reordering
        /// these breaks the build rather than just callers.
        /// </summary>
        public byte[] WFP_SYS_ExeWTSelectSQL(string Objname, int TaskID, string Param, string UserName)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTDeleteSQL(string Objname, int TaskID, string Param, string UserName)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTUpdateSQL(string Objname, int TaskID, string Param, string UserName)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTInsertSQL(string Objname, int TaskID, string Param, string UserName)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// DS is passed by reference but never read, and FilePath and FileName are not checked. A
        /// local call therefore cannot return true or false; it can only throw.
        /// </summary>
        public bool WFP_SYS_BuildExcel(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Because this method is void, the exception is its only observable outcome. A caller
        /// cannot tell a local call from a failed save except by the exception.
        /// </summary>
        public void WFP_SYS_SaveRecordStream(string UserName, int TaskID, string Worktable, byte[] MydsByte)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Pairs with WFP_SYS_SaveRecordStream by TaskID and table name, but nothing is stored
        /// between the two here. A save followed by a get keeps no state in this class.
        /// </summary>
        public byte[] WFP_SYS_GetRecordStream(int TaskID, string WorkTable)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_Upload(byte[] ZipFileStream, string FileName, string FileExt)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadImage(byte[] ZipFileStream, string FileName, string FileExt)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// err is never assigned. C# accepts this because the method leaves only by throwing, so a
        /// local caller never receives a value in err.
        /// </summary>
        public string WFP_SYS_UploadTable(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadNZ(byte[] ZipFileStream, string FileName, string FileExt)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_Download(string FileName)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_DownloadNZ(string FileName)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_FileToDBStream(string FileName, string TableName, string FieldName, int Objid, string UserName)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_DBStreamToFile(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_ModelToFile(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The method name is kept as spelled. dsdata, encrypt and strkey all go unread, so even a
        /// null key reaches the throw unchanged.
        /// </summary>
        public byte[] WFP_SYS_WFInport(byte[] dsdata, string username, string encrypt, string strkey)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Extends the select form with an updata byte array. The parameter order (Objname, TaskID,
        /// Param, UserName, updata) is the order positional callers rely on.
        /// </summary>
        public byte[] WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName, byte[] updata)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The CHK family starts here. Each member repeats a base method's parameters and appends
        /// encryptKey1 then encryptKey2. For example, WFP_SYS_ExeWTSelectSQL's four parameters
        /// become six here.
        /// </summary>
        public byte[] WFP_SYS_ExeWTSelectSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTDeleteSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTUpdateSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTInsertSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public bool WFP_SYS_BuildExcelCHK(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_SaveRecordStreamCHK(string UserName, int TaskID, string Worktable, byte[] MydsByte, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_GetRecordStreamCHK(int TaskID, string WorkTable, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadImageCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Unlike WFP_SYS_UploadTable, this CHK form has no out err parameter. The two forms
        /// therefore differ in shape and not only in the trailing keys.
        /// </summary>
        public string WFP_SYS_UploadTableCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_DownloadCHK(string FileName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_FileToDBStreamCHK(string FileName, string TableName, string FieldName, int Objid, string UserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_DBStreamToFileCHK(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_ModelToFileCHK(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTSelectSQLOutCHK(string Objname, int TaskID, string Param, string UserName, byte[] updata, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The NZ upload and download forms follow the same rule as the other CHK members: the base
        /// parameters followed by encryptKey1 and encryptKey2.
        /// </summary>
        public string WFP_SYS_UploadNZCHK(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_DownloadNZCHK(string FileName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The SE family starts here. This member takes an int EType in place of separate select,
        /// delete, update and insert members. The E-prefixed parameters are plain strings with the
        /// same positions as their unprefixed counterparts.
        /// </summary>
        public byte[] WFP_SYS_WTExecSQLSE(int EType, string EObjname, int TaskID, string EParam, string EUserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public bool WFP_SYS_BuildExcelSE(int WorkAppID, string EFilePath, string EFileName, DataSet DS, string EUserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_SaveRecordStreamSE(string EUserName, int TaskID, string EWorktable, byte[] MydsByte, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_GetRecordStreamSE(int TaskID, string EWorkTable, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_ExeWTSelectSQLOutSE(string EObjname, int TaskID, string EParam, string EUserName, byte[] updata, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// This is the only SE select form that takes and returns a DataSet rather than a byte
        /// array. Callers that switch to it change the types they pass and receive, not just the
        /// method name.
        /// </summary>
        public DataSet WFP_SYS_ExeWTSelectSQLOutDSSE(string EObjname, int TaskID, string EParam, string EUserName, DataSet updata, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Takes three EWordKey strings between Param and EUserName. Because positional callers
        /// must supply them in this order, the order should not be rearranged.
        /// </summary>
        public byte[] WFP_SYS_ExeWTRunCA(string SqlType, string Param, string EWordKey1, string EWordKey2, string EWordKey3, string EUserName, string encryptKey1, string encryptKey2)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Returns an int built from a name, a password, a parameter string and a sign. A local
        /// call yields no int at all, since the throw comes before any return.
        /// </summary>
        public int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign)
        {
            throw new Exception(NotLocal);
        }

        public DataSet WFP_SYS_ExeWTDPSSQLSE(string EObjname, string EParam, string EUserName, DataSet updata, string encryptKey1, string encryptKey2, int nettype)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The name keeps its lowercase style and must stay spelled exactly as the interface
        /// declares it. key1 is unread.
        /// </summary>
        public string internal_clientIP(string key1)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// The CA family starts here. Its members place Param before encryptKey1 and end with
        /// encryptSign instead of a second key. CmdType arrives as a string, unlike the int EType
        /// in the SE family.
        /// </summary>
        public DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, DataSet updata, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Mirrors the byte-in, byte-out shape of WFP_SYS_BytesSQL and throws with the same
        /// message.
        /// </summary>
        public byte[] WFP_SYS_BytesCA(byte[] argsBts)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, byte[] MydsByte, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_GetRecordStreamCA(int TaskID, string WorkTable, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadImageCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadTableCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_UploadNZCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Every CA download and upload form takes Param, encryptKey1 and encryptSign in that order
        /// after its base parameters.
        /// </summary>
        public byte[] WFP_SYS_DownloadCA(string FileName, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        public string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Param comes before DS here, whereas the other BuildExcel forms put DS straight after the
        /// file name. A positional caller moving between forms must reorder its arguments.
        /// </summary>
        public bool WFP_SYS_BuildExcelCA(int WorkAppID, string EFilePath, string EFileName, string Param, DataSet DS, string EUserName, string encryptKey1, string encryptSign)
        {
            throw new Exception(NotLocal);
        }

        /// <summary>
        /// Takes isCollect and returns a float. Apart from internal_clientIP, it is the only member
        /// without the WFP_SYS_ prefix, and it throws with NotLocal like every other member.
        /// </summary>
        public float TotalMemory(bool isCollect)
        {
            throw new Exception(NotLocal);
        }
    }
}
