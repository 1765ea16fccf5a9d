using System;
using System.Data;
using System.IO;

namespace WFPPublic.BytesQuery {
    /// <summary>
    /// 数据集编码格式
    /// </summary>
    public enum QueryType : byte {
        /// <summary>
        /// 数据集按列类型逐值编码
        /// </summary>
        NODataSet = 3
    }

    /// <summary>
    /// 数据集编码
    /// </summary>
    public static class BytesQuery {
        /// <summary>
        /// 把数据集编码为压缩字节:版本、编码格式、数据集名、表个数,
        /// 每表:表名、列个数、(列名、列类型标记)...、行个数、按列类型写的值。已删除的行不写。
        /// </summary>
        /// <param name="queryType">编码格式(QueryType)</param>
        /// <param name="ds">数据集</param>
        /// <returns>压缩后的字节</returns>
        public static byte[] QueryDataSet(byte queryType, DataSet ds) {
            using (MemoryStream memStream = new MemoryStream()) {
                byte version = Record.Version;
                memStream.WriteByte(version);
                memStream.WriteByte(queryType);
                Record.WriteTypeValue(version, memStream, DataType.String, ds.DataSetName);
                Record.WriteCount(memStream, ds.Tables.Count);
                foreach (DataTable table in ds.Tables) {
                    Record.WriteTypeValue(version, memStream, DataType.String, table.TableName);
                    Record.WriteCount(memStream, table.Columns.Count);
                    DataType[] types = new DataType[table.Columns.Count];
                    for (int i = 0; i < table.Columns.Count; i++) {
                        types[i] = Record.TypeToDataType(table.Columns[i].DataType);
                        Record.WriteTypeValue(version, memStream, DataType.String, table.Columns[i].ColumnName);
                        memStream.WriteByte((byte)types[i]);
                    }
                    int rowCount = 0;
                    foreach (DataRow row in table.Rows) {
                        if (row.RowState != DataRowState.Deleted) rowCount++;
                    }
                    Record.WriteCount(memStream, rowCount);
                    foreach (DataRow row in table.Rows) {
                        if (row.RowState == DataRowState.Deleted) continue;
                        for (int i = 0; i < types.Length; i++) {
                            Record.WriteTypeValue(version, memStream, types[i], row[i]);
                        }
                    }
                }
                return Record.ZipBytes(memStream.ToArray());
            }
        }
    }

    /// <summary>
    /// 把 BytesQuery.QueryDataSet 的字节还原为数据集
    /// </summary>
    public class DataSetParse : IDisposable {
        private DataSet m_DataSet;

        /// <summary>
        /// 解析得到的数据集
        /// </summary>
        public DataSet DataSet {
            get { return m_DataSet; }
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="bts">数据</param>
        /// <param name="unzip">数据是否为压缩的(QueryDataSet 的结果是压缩的)</param>
        /// <param name="infoMessage">失败原因</param>
        /// <returns>成功返回 true</returns>
        public bool Parse(byte[] bts, bool unzip, ref string infoMessage) {
            m_DataSet = null;
            byte[] source = bts;
            if (unzip) {
                string msg;
                source = Record.UnzipBytes(bts, out msg);
                if (source == null) {
                    infoMessage = msg;
                    return false;
                }
            }
            if (source == null || source.Length < 2) {
                infoMessage = "没有可解析的数据集！";
                return false;
            }
            using (MemoryStream memStream = new MemoryStream(source)) {
                byte version = (byte)memStream.ReadByte();
                if (version > Record.Version) {
                    infoMessage = "不支持此版本的数据！";
                    return false;
                }
                byte queryType = (byte)memStream.ReadByte();
                if (queryType != (byte)QueryType.NODataSet) {
                    infoMessage = "不支持的数据集格式！";
                    return false;
                }
                object value;
                if (!Record.ReadTypeValue(version, memStream, DataType.String, out value)) {
                    infoMessage = "读取数据集名称出错！";
                    return false;
                }
                DataSet ds = new DataSet();
                if (value != null) ds.DataSetName = (string)value;
                int tableCount;
                if (!Record.ReadCount(memStream, out tableCount)) {
                    infoMessage = "读取表个数出错！";
                    return false;
                }
                for (int t = 0; t < tableCount; t++) {
                    if (!Record.ReadTypeValue(version, memStream, DataType.String, out value)) {
                        infoMessage = "读取表名出错！";
                        return false;
                    }
                    DataTable table = new DataTable(value as string);
                    int colCount;
                    if (!Record.ReadCount(memStream, out colCount) || colCount > memStream.Length - memStream.Position) {
                        infoMessage = "读取列个数出错！";
                        return false;
                    }
                    DataType[] types = new DataType[colCount];
                    for (int i = 0; i < colCount; i++) {
                        if (!Record.ReadTypeValue(version, memStream, DataType.String, out value)) {
                            infoMessage = "读取列名出错！";
                            return false;
                        }
                        int tag = memStream.ReadByte();
                        if (tag == -1) {
                            infoMessage = "读取列类型出错！";
                            return false;
                        }
                        types[i] = (DataType)tag;
                        table.Columns.Add(value as string, Record.DataTypeToType(types[i]));
                    }
                    int rowCount;
                    if (!Record.ReadCount(memStream, out rowCount)) {
                        infoMessage = "读取行数出错！";
                        return false;
                    }
                    object[] values = new object[colCount];
                    table.BeginLoadData();
                    for (int r = 0; r < rowCount; r++) {
                        for (int i = 0; i < colCount; i++) {
                            if (!Record.ReadTypeValue(version, memStream, types[i], out value)) {
                                infoMessage = "读取数据出错！";
                                return false;
                            }
                            values[i] = value ?? System.DBNull.Value;
                        }
                        table.LoadDataRow(values, true);
                    }
                    table.EndLoadData();
                    ds.Tables.Add(table);
                }
                m_DataSet = ds;
            }
            return true;
        }

        /// <summary>
        /// 释放对解析结果的引用(已取出的数据集仍可使用)
        /// </summary>
        public void Dispose() {
            m_DataSet = null;
        }
    }
}
