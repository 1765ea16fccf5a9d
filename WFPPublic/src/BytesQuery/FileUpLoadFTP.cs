/*
 * Moves file descriptions, file chunks and download task lists as compressed bytes built with the
 * Record helpers. DownFileInfo describes one file by full path, name and size. FileData holds one
 * block of bytes with a progress value, a success flag and a message. TaskArgs bundles a task id,
 * a server address and a list of DownFileInfo, and nests each file's own compressed bytes inside
 * its buffer. DownFile pairs a path with file contents and has no byte form of its own. Each
 * LoadFromBytes reads fields in the order its ToBytes writes them and returns false with a message
 * at the first failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WFPPublic.BytesQuery {
    /// <summary>
    /// 要下载的文件信息
    /// </summary>
    [Serializable]
    public class DownFileInfo {
        private string m_FullName;
        private string m_FileName;
        private long m_Length;

        /// <summary>
        /// 全路径文件名
        /// </summary>
        public string FullName {
            get { return m_FullName; }
            set { m_FullName = value; }
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName {
            get { return m_FileName; }
            set { m_FileName = value; }
        }
        /// <summary>
        /// 文件长度
        /// </summary>
        public long Length {
            get { return m_Length; }
            set { m_Length = value; }
        }

        /// <summary>
        /// 文件信息
        /// </summary>
        public DownFileInfo() {

        }
        /// <summary>
        /// 文件信息
        /// </summary>
        /// <param name="fullname"></param>
        public DownFileInfo(string fullname) {
            // Reads the size from disk through FileInfo, so the file must exist when this runs;
            // FileInfo.Length throws FileNotFoundException otherwise. FileName is the last path
            // part: "C:\data\a.txt" gives "a.txt".
            m_FullName = fullname;
            m_FileName = Path.GetFileName(fullname);
            FileInfo fi = new FileInfo(m_FullName);
            m_Length = fi.Length;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes() {
            // No version byte is written, and both ends encode with their own Record.Version. The
            // two ends must therefore agree on that value for the fields to line up.
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream()) {
                Record.WriteTypeValue(Record.Version, memStream, DataType.String, m_FullName);
                Record.WriteTypeValue(Record.Version, memStream, DataType.String, m_FileName);
                Record.WriteTypeValue(Record.Version, memStream, DataType.Int64, Length);
                return Record.ZipBytes(memStream.ToArray());
            }
        }

        /// <summary>
        /// 从字节反序列化
        /// </summary>
        /// <param name="bts"></param>
        /// <param name="infoMessage"></param>
        /// <returns></returns>
        public bool LoadFromBytes(byte[] bts, out string infoMessage) {
            infoMessage = null;
            // When decompression fails, the message set by Record.UnzipBytes is returned.
            byte[] source = Record.UnzipBytes(bts, out infoMessage);
            if (source == null) {
                return false;
            }
            using (MemoryStream memoryStream = new MemoryStream(source)) {
                object fullName = null;
                // Reads use Record.Version, the same value ToBytes wrote with, because the data
                // carries no version of its own.
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.String, out fullName)) {
                    infoMessage = "读取文件路径及文件名出错！";
                    return false;
                }
                m_FullName = (string)fullName;
                object fileName = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.String, out fileName)) {
                    infoMessage = "读取文件名出错！";
                    return false;
                }
                m_FileName = fileName as string;
                object len = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.Int64, out len)) {
                    infoMessage = "读取文件长度出错！";
                    return false;
                }
                // The length is unboxed straight to long, so this field must decode to an Int64
                // value.
                m_Length = (long)len;
            }
            return true;
        }
    }

    /// <summary>
    /// 上传文件的信息
    /// </summary>
    [Serializable]
    public class FileData {
        private int m_Progress;
        private byte[] m_Data;
        /// <summary>
        /// Defaults to true. LoadFromBytes keeps this default when the data holds a null success
        /// value.
        /// </summary>
        private bool m_Success = true;
        private string m_InfoMessage;

        /// <summary>
        /// 当前进度
        /// </summary>
        public int Progress {
            get { return m_Progress; }
            set { m_Progress = value; }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public byte[] Data {
            get { return m_Data; }
            set { m_Data = value; }
        }
        /// <summary>
        /// 成功
        /// </summary>
        public bool Success {
            get { return m_Success; }
            set { m_Success = value; }
        }

        /// <summary>
        /// 不成功时返回的错误
        /// </summary>
        public string InfoMessage {
            get { return m_InfoMessage; }
            set { m_InfoMessage = value; }
        }

        /// <summary>
        /// 文件数据集
        /// </summary>
        public FileData() {

        }
        /// <summary>
        /// 文件数据集
        /// </summary>
        /// <param name="byts"></param>
        /// <param name="progress"></param>
        /// <param name="success"></param>
        /// <param name="infoMessage"></param>
        public FileData(byte[] byts, int progress, bool success, string infoMessage) {
            m_Data = byts;
            m_Progress = progress;
            m_Success = success;
            m_InfoMessage = infoMessage;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes() {
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream()) {
                // Leads with Record.Version. LoadFromBytes accepts only that exact version, so
                // both ends need the same one.
                memStream.WriteByte(Record.Version);

                // Field order is progress, data, success, then message. LoadFromBytes reads them
                // in this order.
                Record.WriteTypeValue(Record.Version, memStream, DataType.Int32, m_Progress);

                Record.WriteTypeValue(Record.Version, memStream, DataType.Bytes, m_Data);

                Record.WriteTypeValue(Record.Version, memStream, DataType.Bool, m_Success);

                Record.WriteTypeValue(Record.Version, memStream, DataType.String, m_InfoMessage);

                return Record.ZipBytes(memStream.ToArray());
            }
        }

        /// <summary>
        /// 从字节反序列化
        /// </summary>
        /// <param name="bts"></param>
        /// <param name="infoMessage"></param>
        /// <returns></returns>
        public bool LoadFromBytes(byte[] bts, out string infoMessage) {
            infoMessage = null;
            byte[] source = Record.UnzipBytes(bts, out infoMessage);
            if (source == null) {
                return false;
            }
            using (MemoryStream memoryStream = new MemoryStream(source)) {
                byte[] verBytes = new byte[1];
                if (verBytes.Length != memoryStream.Read(verBytes, 0, verBytes.Length)) {
                    infoMessage = "读取版本号出错！";
                    return false;
                }
                // Requires an exact match, which is stricter than the newer-than check in the SQL
                // argument classes.
                if (Record.Version != verBytes[0]) {
                    infoMessage = "不支持此版本的数据！";
                    return false;
                }

                object progress = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.Int32, out progress)) {
                    infoMessage = "读取Progress出错！";
                    return false;
                }
                m_Progress = (Int32)progress;

                object data = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.Bytes, out data)) {
                    infoMessage = "读取Data出错！";
                    return false;
                }
                // A null Data field leaves any existing m_Data in place instead of clearing it.
                if (data != null) {
                    m_Data = (byte[])data;
                }

                object success = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.Bool, out success)) {
                    infoMessage = "读取Success出错！";
                    return false;
                }
                // A null success value keeps the current m_Success, which is true on a new object.
                if (success != null) {
                    m_Success = (bool)success;
                }

                object info_message = null;
                if (!Record.ReadTypeValue(Record.Version, memoryStream, DataType.String, out info_message)) {
                    infoMessage = "读取InfoMessage出错！";
                    return false;
                }
                // The message is cleared first, so a null in the data leaves the message null
                // instead of keeping an earlier one.
                InfoMessage = null;
                if (info_message != null) {
                    m_InfoMessage = (string)info_message;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 下载文件
    /// </summary>
    [Serializable]
    public class DownFile {
        private string m_FullName;

        private byte[] m_Bytes;
        /// <summary>
        /// 服务器上的全路径文件名
        /// </summary>
        public string FullName {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] Bytes {
            get { return m_Bytes; }
            set { m_Bytes = value; }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public Int64 Length {
            // Computed from the byte array rather than stored: 0 when no bytes are set, otherwise
            // the array's length.
            get {
                if (m_Bytes == null) {
                    return 0;
                }
                return m_Bytes.LongLength;
            }
        }


        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fullName">全路径文件名</param>
        /// <param name="bts">文件数据</param>
        public DownFile(string fullName, byte[] bts) {
            m_FullName = fullName;
            m_Bytes = bts;
        }
    }

    /// <summary>
    /// 要下载或检查文件的任务信息
    /// </summary>
    [Serializable]
    public class TaskArgs {
        private string m_TaskID;
        private string m_ServerAddress;
        private List<DownFileInfo> m_Files;

        /// <summary>
        /// Starts at Record.Version. ToBytes writes with this value and LoadFromBytes reads with
        /// it, while the version byte found in the data is only compared against Record.Version.
        /// </summary>
        private byte m_Version = Record.Version;
        /// <summary>
        /// 版本
        /// </summary>
        public byte Version {
            get { return m_Version; }
            set { m_Version = value; }
        }
        /// <summary>
        /// 任务唯一标识
        /// </summary>
        public string TaskID {
            get { return m_TaskID; }
            set { m_TaskID = value; }
        }
        /// <summary>
        /// 任务主服务器地址
        /// </summary>
        public string ServerAddress {
            get { return m_ServerAddress; }
            set { m_ServerAddress = value; }
        }
        /// <summary>
        /// 文件集
        /// </summary>
        public List<DownFileInfo> Files {
            get { return m_Files; }
            set { m_Files = value; }
        }
        /// <summary>
        /// 检查或下载文件任务信息
        /// </summary>
        public TaskArgs() {
            // The parameterless constructor creates an empty list so LoadFromBytes can append to
            // it.
            m_Files = new List<DownFileInfo>();
        }

        /// <summary>
        /// 检查或下载文件任务信息
        /// </summary>
        /// <param name="taskID">任务唯一标识</param>
        /// <param name="svradrs">任务主服务器地址</param>
        /// <param name="files">文件集合</param>
        public TaskArgs(string taskID, string svradrs, List<DownFileInfo> files) {
            m_TaskID = taskID;
            m_ServerAddress = svradrs;
            // Keeps the caller's list reference, so later changes to that list affect ToBytes.
            m_Files = files;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes() {
            // Layout before compression: the version byte, task id, server address, and file count
            // as a typed Int32. Each file follows as a Bytes field holding that file's own
            // compressed ToBytes output.
            using (MemoryStream memStream = new MemoryStream()) {
                memStream.WriteByte(m_Version);
                //任务ID
                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_TaskID);
                //服务器地址
                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_ServerAddress);
                Record.WriteTypeValue(m_Version, memStream, DataType.Int32, m_Files.Count);
                foreach (DownFileInfo file in this.Files) {
                    // Each file is compressed on its own and then again as part of the outer
                    // buffer. LoadFromBytes unpacks it with DownFileInfo.LoadFromBytes.
                    Record.WriteTypeValue(m_Version, memStream, DataType.Bytes, file.ToBytes());
                }

                return Record.ZipBytes(memStream.ToArray());
            }
        }

        /// <summary>
        /// 从字节反序列化
        /// </summary>
        /// <param name="bts"></param>
        /// <param name="infoMessage"></param>
        /// <returns></returns>
        public bool LoadFromBytes(byte[] bts, out string infoMessage) {
            infoMessage = null;
            byte[] source = Record.UnzipBytes(bts, out infoMessage);
            if (source == null) {
                return false;
            }
            using (MemoryStream memoryStream = new MemoryStream(source)) {
                byte[] verBytes = new byte[1];
                if (verBytes.Length != memoryStream.Read(verBytes, 0, verBytes.Length)) {
                    infoMessage = "读取版本号出错！";
                    return false;
                }
                // The version must equal Record.Version exactly, matching FileData.
                if (Record.Version != verBytes[0]) {
                    infoMessage = "不支持此版本的数据！";
                    return false;
                }

                object taskID = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out taskID)) {
                    infoMessage = "读取任务ID出错！";
                    return false;
                }
                m_TaskID = (string)taskID;

                object serverAddress = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out serverAddress)) {
                    infoMessage = "读取主服务器地址出错！";
                    return false;
                }
                m_ServerAddress = serverAddress as string;

                object filesCount = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Int32, out filesCount)) {
                    infoMessage = "读取文件总数出错！";
                    return false;
                }
                Int32 count = 0;
                // A null count reads as zero files.
                if (filesCount != null) {
                    count = (Int32)filesCount;
                }
                // Files are appended to m_Files without clearing it, so loading into an object
                // that already holds files adds to them.
                for (int i = 0; i < count; i++) {
                    object downInfo = null;
                    if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Bytes, out downInfo)) {
                        infoMessage = "读取文件信息类出错！";
                        return false;
                    }
                    // A null entry is skipped, so the list can end up with fewer files than the
                    // count read.
                    if (downInfo != null) {
                        byte[] bts1 = downInfo as byte[];
                        DownFileInfo dfi = new DownFileInfo();
                        // A failed nested load passes its own message out through infoMessage.
                        // Files added before it stay in the list.
                        if (!dfi.LoadFromBytes(bts1, out infoMessage)) {
                            return false;
                        }
                        m_Files.Add(dfi);
                    }
                }
            }
            return true;
        }
    }
}
