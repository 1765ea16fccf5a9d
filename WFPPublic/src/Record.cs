using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace WFPPublic
{
    /// <summary>
    /// 字节流中值的类型标记(一个字节)
    /// </summary>
    public enum DataType : byte
    {
        Null = 0,
        DBNull = 1,
        Bool = 2,
        Byte = 3,
        SByte = 4,
        Char = 5,
        Int16 = 6,
        UInt16 = 7,
        Int32 = 8,
        UInt32 = 9,
        Int64 = 10,
        UInt64 = 11,
        Single = 12,
        Double = 13,
        Decimal = 14,
        DateTime = 15,
        TimeSpan = 16,
        Guid = 17,
        String = 18,
        Bytes = 19,
        /// <summary>
        /// 其他可序列化类型(BinaryFormatter)
        /// </summary>
        Object = 20
    }

    /// <summary>
    /// 字节记录的读写:按类型写值、写个数、压缩与解压。
    /// 值的格式: Null/DBNull 不占字节;其他类型先写一个标志字节(0 = 空值, 1 = 有值),再写值。
    /// 数字为小端; String 为 UTF-8 字节, String/Bytes/Object 前面写长度(版本 1 为 4 字节小端,
    /// 其后版本为 7 位变长整数, 同 WriteCount)。
    /// </summary>
    public static class Record
    {
        /// <summary>
        /// 当前数据版本
        /// </summary>
        public const byte Version = 3;

        /// <summary>
        /// 由 .NET 类型取得类型标记, null 为 DataType.Null
        /// </summary>
        public static DataType TypeToDataType(Type type)
        {
            if (type == null) return DataType.Null;
            if (type == typeof(System.DBNull)) return DataType.DBNull;
            if (type == typeof(bool)) return DataType.Bool;
            if (type == typeof(byte)) return DataType.Byte;
            if (type == typeof(sbyte)) return DataType.SByte;
            if (type == typeof(char)) return DataType.Char;
            if (type == typeof(short)) return DataType.Int16;
            if (type == typeof(ushort)) return DataType.UInt16;
            if (type == typeof(int)) return DataType.Int32;
            if (type == typeof(uint)) return DataType.UInt32;
            if (type == typeof(long)) return DataType.Int64;
            if (type == typeof(ulong)) return DataType.UInt64;
            if (type == typeof(float)) return DataType.Single;
            if (type == typeof(double)) return DataType.Double;
            if (type == typeof(decimal)) return DataType.Decimal;
            if (type == typeof(System.DateTime)) return DataType.DateTime;
            if (type == typeof(System.TimeSpan)) return DataType.TimeSpan;
            if (type == typeof(System.Guid)) return DataType.Guid;
            if (type == typeof(string)) return DataType.String;
            if (type == typeof(byte[])) return DataType.Bytes;
            return DataType.Object;
        }

        /// <summary>
        /// 由类型标记取得 .NET 类型
        /// </summary>
        public static Type DataTypeToType(DataType type)
        {
            switch (type)
            {
                case DataType.Bool: return typeof(bool);
                case DataType.Byte: return typeof(byte);
                case DataType.SByte: return typeof(sbyte);
                case DataType.Char: return typeof(char);
                case DataType.Int16: return typeof(short);
                case DataType.UInt16: return typeof(ushort);
                case DataType.Int32: return typeof(int);
                case DataType.UInt32: return typeof(uint);
                case DataType.Int64: return typeof(long);
                case DataType.UInt64: return typeof(ulong);
                case DataType.Single: return typeof(float);
                case DataType.Double: return typeof(double);
                case DataType.Decimal: return typeof(decimal);
                case DataType.DateTime: return typeof(System.DateTime);
                case DataType.TimeSpan: return typeof(System.TimeSpan);
                case DataType.Guid: return typeof(System.Guid);
                case DataType.String: return typeof(string);
                case DataType.Bytes: return typeof(byte[]);
                default: return typeof(object);
            }
        }

        /// <summary>
        /// 以当前版本写值
        /// </summary>
        public static void WriteTypeValue(Stream stream, DataType type, object value)
        {
            WriteTypeValue(Version, stream, type, value);
        }

        /// <summary>
        /// 按类型写值
        /// </summary>
        public static void WriteTypeValue(byte version, Stream stream, DataType type, object value)
        {
            if (type == DataType.Null || type == DataType.DBNull)
            {
                return;
            }
            if (value == null || value is System.DBNull)
            {
                stream.WriteByte(0);
                return;
            }
            stream.WriteByte(1);
            byte[] bts;
            switch (type)
            {
                case DataType.Bool:
                    stream.WriteByte(Convert.ToBoolean(value) ? (byte)1 : (byte)0);
                    return;
                case DataType.Byte:
                    stream.WriteByte(Convert.ToByte(value));
                    return;
                case DataType.SByte:
                    stream.WriteByte(unchecked((byte)Convert.ToSByte(value)));
                    return;
                case DataType.Char:
                    bts = BitConverter.GetBytes(Convert.ToChar(value));
                    break;
                case DataType.Int16:
                    bts = BitConverter.GetBytes(Convert.ToInt16(value));
                    break;
                case DataType.UInt16:
                    bts = BitConverter.GetBytes(Convert.ToUInt16(value));
                    break;
                case DataType.Int32:
                    bts = BitConverter.GetBytes(Convert.ToInt32(value));
                    break;
                case DataType.UInt32:
                    bts = BitConverter.GetBytes(Convert.ToUInt32(value));
                    break;
                case DataType.Int64:
                    bts = BitConverter.GetBytes(Convert.ToInt64(value));
                    break;
                case DataType.UInt64:
                    bts = BitConverter.GetBytes(Convert.ToUInt64(value));
                    break;
                case DataType.Single:
                    bts = BitConverter.GetBytes(Convert.ToSingle(value));
                    break;
                case DataType.Double:
                    bts = BitConverter.GetBytes(Convert.ToDouble(value));
                    break;
                case DataType.Decimal:
                    {
                        int[] bits = decimal.GetBits(Convert.ToDecimal(value));
                        bts = new byte[16];
                        for (int i = 0; i < 4; i++)
                        {
                            Array.Copy(BitConverter.GetBytes(bits[i]), 0, bts, i * 4, 4);
                        }
                    }
                    break;
                case DataType.DateTime:
                    bts = BitConverter.GetBytes(Convert.ToDateTime(value).ToBinary());
                    break;
                case DataType.TimeSpan:
                    bts = BitConverter.GetBytes(((TimeSpan)value).Ticks);
                    break;
                case DataType.Guid:
                    bts = ((Guid)value).ToByteArray();
                    break;
                case DataType.String:
                    writeBlock(version, stream, Encoding.UTF8.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)));
                    return;
                case DataType.Bytes:
                    writeBlock(version, stream, (byte[])value);
                    return;
                case DataType.Object:
                    using (MemoryStream ms = new MemoryStream())
                    {
                        new BinaryFormatter().Serialize(ms, value);
                        writeBlock(version, stream, ms.ToArray());
                    }
                    return;
                default:
                    throw new ArgumentException("不支持的数据类型：" + type);
            }
            stream.Write(bts, 0, bts.Length);
        }

        /// <summary>
        /// 按类型读值,数据不足或格式不对返回 false
        /// </summary>
        public static bool ReadTypeValue(byte version, Stream stream, DataType type, out object value)
        {
            value = null;
            if (type == DataType.Null)
            {
                return true;
            }
            if (type == DataType.DBNull)
            {
                value = System.DBNull.Value;
                return true;
            }
            int flag = stream.ReadByte();
            if (flag == 0)
            {
                return true;
            }
            if (flag != 1)
            {
                return false;
            }
            byte[] bts;
            switch (type)
            {
                case DataType.Bool:
                    if ((bts = readBytes(stream, 1)) == null) return false;
                    value = bts[0] != 0;
                    return true;
                case DataType.Byte:
                    if ((bts = readBytes(stream, 1)) == null) return false;
                    value = bts[0];
                    return true;
                case DataType.SByte:
                    if ((bts = readBytes(stream, 1)) == null) return false;
                    value = unchecked((sbyte)bts[0]);
                    return true;
                case DataType.Char:
                    if ((bts = readBytes(stream, 2)) == null) return false;
                    value = BitConverter.ToChar(bts, 0);
                    return true;
                case DataType.Int16:
                    if ((bts = readBytes(stream, 2)) == null) return false;
                    value = BitConverter.ToInt16(bts, 0);
                    return true;
                case DataType.UInt16:
                    if ((bts = readBytes(stream, 2)) == null) return false;
                    value = BitConverter.ToUInt16(bts, 0);
                    return true;
                case DataType.Int32:
                    if ((bts = readBytes(stream, 4)) == null) return false;
                    value = BitConverter.ToInt32(bts, 0);
                    return true;
                case DataType.UInt32:
                    if ((bts = readBytes(stream, 4)) == null) return false;
                    value = BitConverter.ToUInt32(bts, 0);
                    return true;
                case DataType.Int64:
                    if ((bts = readBytes(stream, 8)) == null) return false;
                    value = BitConverter.ToInt64(bts, 0);
                    return true;
                case DataType.UInt64:
                    if ((bts = readBytes(stream, 8)) == null) return false;
                    value = BitConverter.ToUInt64(bts, 0);
                    return true;
                case DataType.Single:
                    if ((bts = readBytes(stream, 4)) == null) return false;
                    value = BitConverter.ToSingle(bts, 0);
                    return true;
                case DataType.Double:
                    if ((bts = readBytes(stream, 8)) == null) return false;
                    value = BitConverter.ToDouble(bts, 0);
                    return true;
                case DataType.Decimal:
                    {
                        if ((bts = readBytes(stream, 16)) == null) return false;
                        int[] bits = new int[4];
                        for (int i = 0; i < 4; i++)
                        {
                            bits[i] = BitConverter.ToInt32(bts, i * 4);
                        }
                        value = new decimal(bits);
                        return true;
                    }
                case DataType.DateTime:
                    if ((bts = readBytes(stream, 8)) == null) return false;
                    value = System.DateTime.FromBinary(BitConverter.ToInt64(bts, 0));
                    return true;
                case DataType.TimeSpan:
                    if ((bts = readBytes(stream, 8)) == null) return false;
                    value = new TimeSpan(BitConverter.ToInt64(bts, 0));
                    return true;
                case DataType.Guid:
                    if ((bts = readBytes(stream, 16)) == null) return false;
                    value = new Guid(bts);
                    return true;
                case DataType.String:
                    if ((bts = readBlock(version, stream)) == null) return false;
                    value = Encoding.UTF8.GetString(bts);
                    return true;
                case DataType.Bytes:
                    if ((bts = readBlock(version, stream)) == null) return false;
                    value = bts;
                    return true;
                case DataType.Object:
                    if ((bts = readBlock(version, stream)) == null) return false;
                    using (MemoryStream ms = new MemoryStream(bts))
                    {
                        value = new BinaryFormatter().Deserialize(ms);
                    }
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 写个数(7 位变长整数)
        /// </summary>
        public static void WriteCount(Stream stream, int count)
        {
            uint v = (uint)count;
            while (v >= 0x80)
            {
                stream.WriteByte((byte)(v | 0x80));
                v >>= 7;
            }
            stream.WriteByte((byte)v);
        }

        /// <summary>
        /// 读个数(7 位变长整数)
        /// </summary>
        public static bool ReadCount(Stream stream, out int count)
        {
            count = 0;
            int shift = 0;
            while (shift < 35)
            {
                int b = stream.ReadByte();
                if (b == -1) return false;
                count |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0) return count >= 0;
                shift += 7;
            }
            return false;
        }

        /// <summary>
        /// 版本 1 的个数格式(4 字节小端)
        /// </summary>
        public static void WriteCount_V1(Stream stream, int count)
        {
            stream.Write(BitConverter.GetBytes(count), 0, 4);
        }

        /// <summary>
        /// 读版本 1 的个数格式(4 字节小端)
        /// </summary>
        public static bool ReadCount_V1(Stream stream, out int count)
        {
            count = 0;
            byte[] bts = readBytes(stream, 4);
            if (bts == null) return false;
            count = BitConverter.ToInt32(bts, 0);
            return count >= 0;
        }

        /// <summary>
        /// GZip 压缩
        /// </summary>
        public static byte[] ZipBytes(byte[] bts)
        {
            return DataCtrl.ZipByte(bts ?? new byte[0]);
        }

        /// <summary>
        /// GZip 解压,失败返回 null 并在 infoMessage 中给出原因
        /// </summary>
        public static byte[] UnzipBytes(byte[] bts, out string infoMessage)
        {
            infoMessage = null;
            if (bts == null || bts.Length == 0)
            {
                infoMessage = "没有可解压的数据！";
                return null;
            }
            try
            {
                using (MemoryStream source = new MemoryStream(bts))
                using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(source, System.IO.Compression.CompressionMode.Decompress))
                using (MemoryStream result = new MemoryStream())
                {
                    zip.CopyTo(result);
                    return result.ToArray();
                }
            }
            catch (Exception ex)
            {
                infoMessage = "解压数据出错：" + ex.Message;
                return null;
            }
        }

        private static void writeBlock(byte version, Stream stream, byte[] bts)
        {
            if (version == 1)
            {
                WriteCount_V1(stream, bts.Length);
            }
            else
            {
                WriteCount(stream, bts.Length);
            }
            stream.Write(bts, 0, bts.Length);
        }

        private static byte[] readBlock(byte version, Stream stream)
        {
            int len;
            bool ok = version == 1 ? ReadCount_V1(stream, out len) : ReadCount(stream, out len);
            if (!ok || len > stream.Length - stream.Position)
            {
                return null;
            }
            return readBytes(stream, len);
        }

        private static byte[] readBytes(Stream stream, int count)
        {
            byte[] bts = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int n = stream.Read(bts, offset, count - offset);
                if (n <= 0) return null;
                offset += n;
            }
            return bts;
        }
    }
}
