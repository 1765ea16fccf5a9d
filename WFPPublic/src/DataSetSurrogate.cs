using System;
using System.Data;

namespace WFPPublic
{
    /// <summary>
    /// 可由 BinaryFormatter 序列化的数据集替身:表名、列名、列类型和各行的值
    /// </summary>
    [Serializable]
    public class DataSetSurrogate
    {
        private string m_DataSetName;
        private DataTableSurrogate[] m_Tables;

        public DataSetSurrogate(DataSet ds)
        {
            m_DataSetName = ds.DataSetName;
            m_Tables = new DataTableSurrogate[ds.Tables.Count];
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                m_Tables[i] = new DataTableSurrogate(ds.Tables[i]);
            }
        }

        /// <summary>
        /// 还原为数据集
        /// </summary>
        public DataSet ConvertToDataSet()
        {
            DataSet ds = new DataSet(m_DataSetName);
            foreach (DataTableSurrogate table in m_Tables)
            {
                ds.Tables.Add(table.ConvertToDataTable());
            }
            return ds;
        }
    }

    [Serializable]
    internal class DataTableSurrogate
    {
        private string m_TableName;
        private string[] m_ColumnNames;
        private string[] m_ColumnTypes;
        private object[][] m_Rows;

        public DataTableSurrogate(DataTable dt)
        {
            m_TableName = dt.TableName;
            m_ColumnNames = new string[dt.Columns.Count];
            m_ColumnTypes = new string[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                m_ColumnNames[i] = dt.Columns[i].ColumnName;
                m_ColumnTypes[i] = dt.Columns[i].DataType.AssemblyQualifiedName;
            }
            System.Collections.Generic.List<object[]> rows = new System.Collections.Generic.List<object[]>();
            foreach (DataRow row in dt.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    rows.Add(row.ItemArray);
                }
            }
            m_Rows = rows.ToArray();
        }

        public DataTable ConvertToDataTable()
        {
            DataTable dt = new DataTable(m_TableName);
            for (int i = 0; i < m_ColumnNames.Length; i++)
            {
                dt.Columns.Add(m_ColumnNames[i], Type.GetType(m_ColumnTypes[i]) ?? typeof(object));
            }
            dt.BeginLoadData();
            foreach (object[] row in m_Rows)
            {
                dt.LoadDataRow(row, true);
            }
            dt.EndLoadData();
            return dt;
        }
    }
}
