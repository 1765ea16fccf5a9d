/*
 * A banded grid column that maps stored values to display strings taken from a DataTable. Setting
 * DataSource rebuilds a key-to-text dictionary, and GetDisplayText looks values up in it,
 * returning an empty string when nothing matches.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace wfp.classlibrary
{
    /// <summary>
    /// 下拉框编辑框
    /// </summary>
    public class WFPGridMultilayerComboBoxColumn: WFPGridMultilayerColumn
    {
        /// <summary>
        /// 数据源
        /// </summary>
        private object m_DataSource;
        /// <summary>
        /// 保存的数据
        /// </summary>
        private Dictionary<object, string> m_Items;
        /// <summary>
        /// 新构造 
        /// </summary>
        public WFPGridMultilayerComboBoxColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            m_Items = new Dictionary<object, string>();
        }
        /// <summary>
        /// 获得显示值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetDisplayText(object value)
        {
            // The lookup uses object equality on the key, so a boxed int 7 does not match a key
            // stored as a long 7; null and unknown values both return the empty string.
            if (value != null && m_Items.ContainsKey(value))
            {
                return m_Items[value];
            }
            return string.Empty;
        }
        /// <summary>
        /// 下拉框数据源
        /// </summary>
        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                m_DataSource = value;
                // The old mapping is dropped on every set, so assigning null or anything other
                // than a DataTable leaves the column with no display texts.
                m_Items.Clear();
                DataTable dt = m_DataSource as DataTable;
                if (dt != null && dt.Columns.Contains("objname"))
                {
                    // Each row maps its objname cell to the text of its objjc cell: a row with
                    // objname 3 and objjc "A" makes GetDisplayText(3) return "A". A repeated
                    // objname value makes Dictionary.Add throw, and so does reading a table
                    // without an objjc column.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string cValue = dt.Rows[i]["objjc"].ToString();
                        object cKey = cValue;
                        if (dt.Columns.Contains("objname"))
                        {
                            cKey = dt.Rows[i]["objname"];
                        }
                        m_Items.Add(cKey, cValue);
                    }
                }
            }
        }
    }
}
