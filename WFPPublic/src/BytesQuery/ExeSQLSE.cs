/*
 * Defines the two messages of a SQL-execution exchange and their compressed binary form.
 * ExeSQLSEArgs is the request: the statement block to run, the run and work types, a task id,
 * named parameters, a user name, two key strings, refresh bytes and a timestamp. ExeSQLSEResult is
 * the reply: a success flag, a message, the result bytes and the returned parameters. Each ToBytes
 * writes its fields in a fixed order with the Record helpers and compresses the buffer with
 * Record.ZipBytes. The matching LoadFromBytes unzips the buffer, reads the same fields in the same
 * order, and stops at the first short read with a message. The leading version byte decides how
 * Record encodes every later field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Web.Services;
using WFPPublic.BytesQuery;

namespace WFPPublic.BytesQuery {
    /// <summary>
    /// 数据库执行参数
    /// </summary>
    public class ExeSQLSEArgs {
        private RunSqlType m_ExecuteType;
        private string m_EObjname;
        private WorkType m_WorkType;
        private int m_TaskID;
        private ParaList m_Param;
        private string m_UserName;
        private string m_EncryptKey1;
        private string m_EncryptKey2;
        private byte[] m_UpdateBytes;
        
        /// <summary>
        /// Set only by ToBytes, which stamps the local time at serialization, or by LoadFromBytes,
        /// which restores the sender's value. It is 0 on a newly constructed object.
        /// </summary>
        private long m_Ticks;

        /// <summary>
        /// Default format version. It is written as the first byte and passed to every Record read
        /// and write, so changing it changes the encoding of all later fields.
        /// </summary>
        private byte m_Version = 3;
        /// <summary>
        /// 数据库执行参数
        /// </summary>
        public ExeSQLSEArgs() {
            // LoadFromBytes fills this list. The other constructors store the caller's list
            // reference instead and do not create one.
            m_Param = new ParaList();
        }
        /// <summary>
        /// 数据库执行参数
        /// </summary>
        /// <param name="executeType">执行类型</param>
        /// <param name="objName">SQL语句块的名称</param>
        /// <param name="taskID">任务ID</param>
        /// <param name="userName">用户名</param>
        /// <param name="updateBytes">当使用（AAA|BBB|CCC...）方式的刷新时，对应的数据</param>
        /// <param name="list">参数</param>
        /// <param name="key1">密钥</param>
        /// <param name="key2">密钥</param>
        public ExeSQLSEArgs(RunSqlType executeType, string objName, int taskID, string userName, byte[] updateBytes, ParaList list, string key1, string key2) {
            // The list and byte array are kept by reference, so later changes the caller makes to
            // them show up in what ToBytes writes. WorkType is fixed to Default in this overload.
            m_UpdateBytes = updateBytes;
            m_Param = list;
            m_ExecuteType = executeType;
            m_WorkType = WorkType.Default;
            m_EObjname = objName;
            m_TaskID = taskID;
            m_UserName = userName;
            m_EncryptKey1 = key1;
            m_EncryptKey2 = key2;
        }

        /// <summary>
        /// 数据库执行参数
        /// </summary>
        /// <param name="executeType">执行类型</param>
        /// <param name="workType">工作类型</param>
        /// <param name="objName">SQL语句块的名称</param>
        /// <param name="taskID">任务ID</param>
        /// <param name="userName">用户名</param>
        /// <param name="updateBytes">当使用（AAA|BBB|CCC...）方式的刷新时，对应的数据</param>
        /// <param name="list">参数</param>
        /// <param name="key1">密钥</param>
        /// <param name="key2">密钥</param>
        public ExeSQLSEArgs(RunSqlType executeType, WorkType workType, string objName, int taskID, string userName, byte[] updateBytes, ParaList list, string key1, string key2) {
            // Same as the previous constructor, except that the work type comes from the caller.
            m_UpdateBytes = updateBytes;
            m_Param = list;
            m_ExecuteType = executeType;
            m_WorkType = workType;
            m_EObjname = objName;
            m_TaskID = taskID;
            m_UserName = userName;
            m_EncryptKey1 = key1;
            m_EncryptKey2 = key2;
        }
        /// <summary>
        /// 版本号
        /// </summary>
        public byte Version {
            get { return m_Version; }
            set { m_Version = value; }
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        public RunSqlType ExecuteType {
            get { return m_ExecuteType; }
            set { m_ExecuteType = value; }
        }

        /// <summary>
        /// 工作类型
        /// </summary>
        public WorkType WorkType {
            get { return m_WorkType; }
            set { m_WorkType = value; }
        }
        /// <summary>
        /// SQL语句块的名称
        /// </summary>
        public string EObjname {
            get { return m_EObjname; }
        }
        /// <summary>
        /// 任务ID
        /// </summary>
        public int TaskID {
            get { return m_TaskID; }
        }
        /// <summary>
        /// 参数
        /// </summary>
        public ParaList Param {
            get { return m_Param; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string EUserName {
            get { return m_UserName; }
        }
        /// <summary>
        /// 密钥
        /// </summary>
        public string EncryptKey1 {
            get { return m_EncryptKey1; }
        }
        /// <summary>
        /// 密钥
        /// </summary>
        public string EncryptKey2 {
            get { return m_EncryptKey2; }
        }
        /// <summary>
        /// 数据刷新对应的以 AAA|BBB|CCC... 方式排序的值
        /// </summary>
        public byte[] UpdateBytes {
            get { return m_UpdateBytes; }
        }
        /// <summary>
        /// 当前时间串
        /// </summary>
        public long Ticks {
            // Reads 0 until ToBytes or LoadFromBytes has run on this instance.
            get { return m_Ticks; }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes() {
            // Layout before compression: version, execute type and work type as one byte each; the
            // object name; a 4-byte task id; a 4-byte parameter count; the parameters; the user
            // name; the two keys; the refresh bytes; then the ticks. LoadFromBytes reads exactly
            // this order, so both methods must change together.
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream()) {
                memStream.WriteByte(m_Version);

                // Only the low byte of each enum value is stored, so a value round-trips only if
                // it lies between 0 and 255.
                memStream.WriteByte((byte)m_ExecuteType);

                memStream.WriteByte((byte)m_WorkType);

                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_EObjname);

                // The task id is written little-endian by hand: 0x01020304 becomes the bytes 04 03
                // 02 01. A negative id keeps its two's-complement bytes and reads back unchanged.
                byte[] taskBytes = new byte[4];
                taskBytes[0] = (byte)m_TaskID;
                taskBytes[1] = (byte)(m_TaskID >> 8);
                taskBytes[2] = (byte)(m_TaskID >> 16);
                taskBytes[3] = (byte)(m_TaskID >> 24);
                memStream.Write(taskBytes, 0, taskBytes.Length);

                // A null parameter list is written as count 0, which LoadFromBytes reads as having
                // no parameters.
                int prmCount = 0;
                if (m_Param != null) {
                    prmCount = m_Param.Count;
                }
                byte[] lenBytes = new byte[4];
                lenBytes[0] = (byte)prmCount;
                lenBytes[1] = (byte)(prmCount >> 8);
                lenBytes[2] = (byte)(prmCount >> 16);
                lenBytes[3] = (byte)(prmCount >> 24);
                memStream.Write(lenBytes, 0, lenBytes.Length);

                for (int i = 0; i < prmCount; i++) {
                    Parameter prm = m_Param[i];
                    // A null entry can only get in through ParaList.List. It stops serialization
                    // with an exception instead of leaving a gap in the stream.
                    if (prm == null) {
                        throw new ArgumentNullException("Param中不能包括未定义的参数！");
                    }

                    Record.WriteTypeValue(m_Version, memStream, DataType.String, prm.Name);

                    // Each value is preceded by a one-byte type tag taken from its runtime type,
                    // so the reader can decode it without knowing the parameter in advance. For a
                    // null value, a null type is passed to Record.TypeToDataType.
                    Type vType = null;
                    if (prm.Value != null) {
                        vType = prm.Value.GetType();
                    }
                    DataType type = Record.TypeToDataType(vType);
                    memStream.WriteByte((byte)type);
                    Record.WriteTypeValue(m_Version, memStream, type, prm.Value);
                }

                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_UserName);

                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_EncryptKey1);

                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_EncryptKey2);

                Record.WriteTypeValue(m_Version, memStream, DataType.Bytes, m_UpdateBytes);

                // The timestamp is taken at serialization time and also kept in m_Ticks, so the
                // sender can see the value it sent.
                m_Ticks = DateTime.Now.Ticks;
                Record.WriteTypeValue(m_Version, memStream, DataType.Int64, m_Ticks);

                // The whole buffer is compressed, so LoadFromBytes must be given these compressed
                // bytes and not the raw stream.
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
            // Returns false with a message at the first field that cannot be read. Fields read
            // before that point have already been overwritten on this object.
            infoMessage = null;
            // When decompression fails, the message set by Record.UnzipBytes is what the caller
            // receives.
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
                // Only data newer than Record.Version is rejected. Older versions are accepted and
                // stored, and the stored value then decides how every later field is decoded.
                if (Record.Version < verBytes[0]) {
                    infoMessage = "不支持此版本的数据！";
                    return false;
                }
                m_Version = verBytes[0];

                byte[] typeBytes = new byte[1];
                if (typeBytes.Length != memoryStream.Read(typeBytes, 0, typeBytes.Length)) {
                    infoMessage = "读取操作类型出错！";
                    return false;
                }
                m_ExecuteType = (RunSqlType)typeBytes[0];

                byte[] typeBytes1 = new byte[1];
                if (typeBytes1.Length != memoryStream.Read(typeBytes1, 0, typeBytes1.Length)) {
                    infoMessage = "读取工作类型WorkType出错！";
                    return false;
                }
                m_WorkType = (WorkType)typeBytes1[0];

                object eobjnameValue = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out eobjnameValue)) {
                    infoMessage = "读取Objname出错！";
                    return false;
                }
                m_EObjname = null;
                if (eobjnameValue != null) {
                    m_EObjname = eobjnameValue.ToString();
                }

                byte[] taskBytes = new byte[4];
                if (taskBytes.Length != memoryStream.Read(taskBytes, 0, taskBytes.Length)) {
                    infoMessage = "读取TaskID出错！";
                    return false;
                }
                // Rebuilds the little-endian id written by ToBytes: the bytes 04 03 02 01 give
                // 0x01020304.
                m_TaskID = taskBytes[0] | taskBytes[1] << 8 | taskBytes[2] << 16 | taskBytes[3] << 24;

                byte[] lenBytes = new byte[4];
                if (lenBytes.Length != memoryStream.Read(lenBytes, 0, lenBytes.Length)) {
                    infoMessage = "读取Param个数出错！";
                    return false;
                }
                int paraCount = lenBytes[0] | lenBytes[1] << 8 | lenBytes[2] << 16 | lenBytes[3] << 24;
                // Each parameter needs at least its one-byte type tag, so a count larger than the
                // bytes left cannot be valid. The check stops a corrupt count from allocating a
                // huge array. A negative count passes here and produces no parameters.
                if (paraCount > memoryStream.Length - memoryStream.Position) {
                    infoMessage = "读取Param个数出错！";
                    return false;
                }


                // With a count of zero, the current m_Param contents are left as they are.
                // Otherwise they are replaced only after every parameter has been read.
                if (paraCount > 0) {
                    Parameter[] parameters = new Parameter[paraCount];
                    for (int i = 0; i < parameters.Length; i++) {
                        object paraName = null;
                        if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out paraName)) {
                            infoMessage = "读取参数名称时出错！";
                            return false;
                        }

                        byte[] paraTypeBytes = new byte[1];
                        if (paraTypeBytes.Length != memoryStream.Read(paraTypeBytes, 0, paraTypeBytes.Length)) {
                            infoMessage = "读取参数类型时出错！";
                            return false;
                        }
                        DataType type = (DataType)paraTypeBytes[0];
                        object value = null;
                        if (!Record.ReadTypeValue(m_Version, memoryStream, type, out value)) {
                            infoMessage = "读取参数值时出错！";
                            return false;
                        }
                        // The array is added through ParaList.AddRange, which removes earlier
                        // entries whose name matches case-insensitively. If the data holds
                        // duplicate names, only the last one is kept.
                        parameters[i] = new Parameter(paraName == null ? null : paraName.ToString(), value);
                    }
                    m_Param.Clear();
                    m_Param.AddRange(parameters);
                }


                object eUserNameValue = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out eUserNameValue)) {
                    infoMessage = "读取用户名时出错！";
                    return false;
                }

                m_UserName = eUserNameValue == null ? null : eUserNameValue.ToString();

                object encryptKey1Value = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out encryptKey1Value)) {
                    infoMessage = "读取Key1时出错！";
                    return false;
                }
                m_EncryptKey1 = encryptKey1Value == null ? null : encryptKey1Value.ToString();

                object encryptKey2Value = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out encryptKey2Value)) {
                    infoMessage = "读取Key1时出错！";
                    return false;
                }
                m_EncryptKey2 = encryptKey2Value == null ? null : encryptKey2Value.ToString();

                object updateBytesValue = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Bytes, out updateBytesValue)) {
                    infoMessage = "读取UpdateBytes时出错！";
                    return false;
                }

                // The as cast turns any value that is not a byte[] into null.
                m_UpdateBytes = updateBytesValue as byte[];

                object ticksValue = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Int64, out ticksValue)) {
                    infoMessage = "读取时间戳时出错！";
                    return false;
                }

                // Restores the sender's timestamp, not the time of loading.
                m_Ticks = (long)ticksValue;

            }
            return true;
        }

    }

    /// <summary>
    /// SQL执行结果返回
    /// </summary>
    [Serializable]
    public class ExeSQLSEResult {
        private bool m_Sucess;
        private string m_InfoMessage;
        private ParaList m_Param;
        
        private byte[] m_ResultArray;

        /// <summary>
        /// Default version 3. The version constructor overrides it, and LoadFromBytes replaces it
        /// with the version read from the data.
        /// </summary>
        private byte m_Version = 3;
        /// <summary>
        /// SQL执行结果返回构造
        /// </summary>
        public ExeSQLSEResult() {
            // Starts empty so that LoadFromBytes, or a caller filling in output parameters, can
            // add entries.
            m_Param = new ParaList();
        }
        /// <summary>
        /// SQL执行结果返回构造
        /// </summary>
        /// <param name="version">版本</param>
        /// <param name="sucess">操作是否成功</param>
        /// <param name="infoMessage">如果失败则返回原因</param>
        /// <param name="resultArray">执行结果</param>
        public ExeSQLSEResult(byte version, bool sucess, string infoMessage, byte[] resultArray) {
            // The version given here decides how ToBytes encodes every field, including whether
            // the parameter count uses the version 1 format.
            m_Version = version;
            m_Param = new ParaList();
            m_Sucess = sucess;
            m_InfoMessage = infoMessage;
            m_ResultArray = resultArray;
        }
        /// <summary>
        /// 版本
        /// </summary>
        public byte Version {
            get { return m_Version; }
            set { m_Version = value; }
        }
        /// <summary>
        /// 数据库操作结果
        /// </summary>
        public bool Sucess {
            get { return m_Sucess; }
        }
        /// <summary>
        /// 如果数据库操作失败则返回失败原因信息
        /// </summary>
        public string InfoMessage {
            get { return m_InfoMessage; }
        }
        /// <summary>
        /// 数据库操作参数
        /// </summary>
        public ParaList Param {
            get { return m_Param; }
        }
        /// <summary>
        /// 返回结果集
        /// </summary>
        public byte[] ResultArray {
            get { return m_ResultArray; }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes() {
            // Layout before compression: the version byte, the success flag, the message, the
            // result bytes, the parameter count and then the parameters. Each parameter is a name,
            // a type tag and a value. LoadFromBytes reads the same order.
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream()) {
                memStream.WriteByte(m_Version);

                Record.WriteTypeValue(m_Version, memStream, DataType.Bool, m_Sucess);

                Record.WriteTypeValue(m_Version, memStream, DataType.String, m_InfoMessage);

                Record.WriteTypeValue(m_Version, memStream, DataType.Bytes, m_ResultArray);

                // Version 1 data uses Record's older count format, and later versions use the
                // current one. LoadFromBytes makes the same choice from the version byte it reads.
                if (m_Version == 1) {
                    Record.WriteCount_V1(memStream, m_Param.Count);
                } else {
                    Record.WriteCount(memStream, m_Param.Count);
                }

                for (int i = 0; i < m_Param.Count; i++) {
                    Parameter prm = m_Param[i];
                    // A null entry can only come through ParaList.List and stops serialization
                    // with an exception.
                    if (prm == null) {
                        throw new ArgumentNullException("Param中不能包括未定义的参数！");
                    }

                    Record.WriteTypeValue(m_Version, memStream, DataType.String, prm.Name);

                    // Each value is preceded by a type tag taken from its runtime type, the same
                    // scheme ExeSQLSEArgs uses.
                    DataType type = Record.TypeToDataType(prm.Value == null ? null : prm.Value.GetType());
                    memStream.WriteByte((byte)type);
                    Record.WriteTypeValue(m_Version, memStream, type, prm.Value);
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
            // When decompression fails, the message set by Record.UnzipBytes is returned
            // unchanged.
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
                // Only data newer than Record.Version is rejected. An accepted older version is
                // stored and then decides how the following fields are decoded.
                if (Record.Version < verBytes[0]) {
                    infoMessage = "不支持此版本的数据！";
                    return false;
                }
                m_Version = verBytes[0];


                object valueV = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Bool, out valueV)) {
                    infoMessage = "读取操作结果时出错！";
                    return false;
                }
                m_Sucess = (bool)valueV;

                object messageValue = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out messageValue)) {
                    infoMessage = "读取infoMessage出错！";
                    return false;
                }
                m_InfoMessage = null;
                if (messageValue != null) {
                    m_InfoMessage = messageValue.ToString();
                }

                object resultArray = null;
                if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.Bytes, out resultArray)) {
                    infoMessage = "读取参数值时出错！";
                    return false;
                }

                // The as cast turns any value that is not a byte[] into null.
                m_ResultArray = resultArray as byte[];

                int paraCount = 0;
                // Must match the branch in ToBytes, so that version 1 data is read with the older
                // count format.
                if (m_Version == 1) {
                    if (!Record.ReadCount_V1(memoryStream, out paraCount)) {
                        infoMessage = "读取Param个数出错！";
                        return false;
                    }
                } else {
                    if (!Record.ReadCount(memoryStream, out paraCount)) {
                        infoMessage = "读取Param个数出错！";
                        return false;
                    }
                }
                // Each parameter takes at least one byte for its type tag, so a count larger than
                // the bytes left is treated as corrupt. This happens before any array is
                // allocated.
                if (paraCount > memoryStream.Length - memoryStream.Position) {
                    infoMessage = "读取Param个数出错！";
                    return false;
                }

                // A count of zero leaves the current m_Param contents as they are. Otherwise they
                // are replaced only after every parameter has been read successfully.
                if (paraCount > 0) {
                    Parameter[] parameters = new Parameter[paraCount];
                    for (int i = 0; i < parameters.Length; i++) {
                        object paraName = null;
                        if (!Record.ReadTypeValue(m_Version, memoryStream, DataType.String, out paraName)) {
                            infoMessage = "读取参数名称时出错！";
                            return false;
                        }

                        byte[] paraTypeBytes = new byte[1];
                        if (paraTypeBytes.Length != memoryStream.Read(paraTypeBytes, 0, paraTypeBytes.Length)) {
                            infoMessage = "读取参数类型时出错！";
                            return false;
                        }
                        DataType type = (DataType)paraTypeBytes[0];
                        object value = null;
                        if (!Record.ReadTypeValue(m_Version, memoryStream, type, out value)) {
                            infoMessage = "读取参数值时出错！";
                            return false;
                        }

                        // Goes through ParaList.AddRange, so a name repeated in the data (compared
                        // case-insensitively) keeps only its last value.
                        parameters[i] = new Parameter(paraName == null ? null : paraName.ToString(), value);
                    }
                    m_Param.Clear();
                    m_Param.AddRange(parameters);
                }
            }
            return true;
        }

    }
}
