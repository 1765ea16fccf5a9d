/*
 * Models named query parameters and renders them as text. Parameter holds a fixed name and value
 * and formats the value two ways: WFPValue gives a quoted name/value pair ending in [##], and
 * ToString gives Name=value with quoting chosen by type. ParaList keeps parameters in insertion
 * order with names unique regardless of case; adding or inserting a name that already exists first
 * removes the old entry. WFPString joins the WFPValue of every entry, and Parse reads that joined
 * format back into string-valued parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WFPPublic.BytesQuery {
    /// <summary>
    /// 参数
    /// </summary>
    [Serializable]
    public class Parameter {
        private string m_Name;
        private object m_Value;

        /// <summary>
        /// 参数
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        public Parameter(string name, object value) {
            m_Name = name;
            m_Value = value;
        }
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name {
            get { return m_Name; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public object Value {
            get { return m_Value; }
        }

        /// <summary>
        /// WFP查询中的值
        /// </summary>
        public string WFPValue {
            get {
                object val = m_Value;
                // An array becomes one string. Each element is converted by valueToWFPValue and
                // wrapped in two single quotes on each side, and the elements are joined by
                // commas. For example, {"a ", true} gives ''a'',''1''.
                Array arrayVal = val as Array;
                if (arrayVal != null) {
                    //数组视为语句列表操作
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < arrayVal.Length; i++) {
                        sb.Append(",''");
                        sb.Append(valueToWFPValue(arrayVal.GetValue(i)));
                        sb.Append("''");
                    }
                    if (sb.Length > 0) {
                        // Removes the leading comma added before the first element.
                        sb.Remove(0, 1);
                    } else {
                        // An empty array becomes four single quotes.
                        sb.Append("''''");
                    }
                    val = sb.ToString();
                }
                // A scalar goes straight in: name P with value true gives 'P','1'[##]. An array
                // passes its built string, which is then only trimmed.
                return string.Format("'{0}','{1}'[##]", Name, valueToWFPValue(val));
            }
        }

        /// <summary>
        /// 根据不同的类型转换为查询提供器中的类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static object valueToWFPValue(object value) {
            // Maps a bool to 1 or 0, a DateTime to its date only (the time of day is dropped), and
            // a string to its trimmed text. Any other value is returned unchanged and later
            // formatted by string.Format with the current culture.
            if (value is bool) {
                return ((bool)value) ? 1 : 0;
            }
            else if (value is DateTime) {
                return ((DateTime)value).ToString("yyyy-MM-dd");
            } else if (value is string) {
                return (value as string).Trim();
            }
            return value;
        }

        /// <summary>
        /// 根据类型转换值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string valueToString(object value) {
            // The type comes from the argument, but most branches format m_Value. Array elements
            // below are formatted through a Parameter holding the element, so the two match.
            Type type = null;
            if (value != null) {
                type = value.GetType();
            }
            // A null value yields null, which string.Format in ToString prints as nothing, giving
            // "Name=".
            if (type == null) {
                return null;
            }
            else if (type == typeof(DBNull)) {
                // DBNull, bool and the numeric types are written without quotes; bool prints as
                // True or False.
                return m_Value.ToString();
            } else if (type == typeof(bool)) {
                return m_Value.ToString();
            } else if (type == typeof(byte)) {
                return m_Value.ToString();
            } else if (type == typeof(char)) {
                // Char, DateTime, TimeSpan, string and Guid values are wrapped in single quotes
                // around their default ToString text.
                return "'" + m_Value.ToString() + "'";
            } else if (type == typeof(DateTime)) {
                return "'" + m_Value.ToString() + "'";
            } else if (type == typeof(TimeSpan)) {
                return "'" + m_Value.ToString() + "'";
            } else if (type == typeof(decimal)) {
                return m_Value.ToString();
            } else if (type == typeof(double)) {
                return m_Value.ToString();
            } else if (type == typeof(Int16)) {
                return m_Value.ToString();
            } else if (type == typeof(Int32)) {
                return m_Value.ToString();
            } else if (type == typeof(Int64)) {
                return m_Value.ToString();
            } else if (type == typeof(sbyte)) {
                return m_Value.ToString();
            } else if (type == typeof(float)) {
                return m_Value.ToString();
            } else if (type == typeof(string)) {
                return "'" + m_Value.ToString() + "'";
            } else if (type == typeof(UInt16)) {
                return m_Value.ToString();
            } else if (type == typeof(UInt32)) {
                return m_Value.ToString();
            } else if (type == typeof(UInt64)) {
                return m_Value.ToString();
            } else if (type == typeof(Guid)) {
                return "'" + m_Value + "'";
            } else if (type == typeof(byte[])) {
                return "'" + Convert.ToBase64String(m_Value as byte[]) + "'";
            } else if (type.IsArray) {
                StringBuilder sb = new StringBuilder();
                Array arr = m_Value as Array;
                if (arr != null) {
                    for (int i = 0; i < arr.Length; i++) {
                        // Recurses for each element through a Parameter whose value is that
                        // element, so the element itself is what gets formatted.
                        sb.Append(new Parameter(m_Name, arr.GetValue(i)).valueToString(arr.GetValue(i)));
                        sb.Append(",");
                    }
                }
                if (sb.Length > 0) {
                    // Drops the trailing comma left after the last element.
                    sb.Remove(sb.Length - 1, 1);
                }
                return string.Format("'{0}'", sb.ToString());
            }

            // Any other type falls back to its ToString text in quotes.
            return "'" + m_Value.ToString() + "'";
        }
        
        /// <summary>
        /// 返回格式为：<参数名>=<参数值对应成SQL语句中的SQL字符串>
        /// 如：ACC_TRAN.syskey='A00120090611000001'
        /// ACC_TRAN.amount=1234.56
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format("{0}={1}", m_Name, valueToString(m_Value));
        }
    }

    /// <summary>
    /// 参数列表
    /// </summary>
    [Serializable]
    public class ParaList {
        /// <summary>
        /// Order is kept. The add and insert methods keep names unique regardless of case, but the
        /// List property exposes this object, so direct edits bypass that rule.
        /// </summary>
        private List<Parameter> m_List;

        /// <summary>
        /// 参数列表
        /// </summary>
        public ParaList() {
            m_List = new List<Parameter>(); ;
        }
        
        /// <summary>
        /// 添加参数
        /// </summary>
        private void AddParameter(Parameter para) {
            // Removes an entry with the same name (compared case-insensitively, and two null names
            // also match), then appends the new one. Replacing a parameter therefore moves it to
            // the end.
            for (int i = 0; i < m_List.Count; i++) {
                if (string.Compare(m_List[i].Name, para.Name, true) == 0) {
                    m_List.RemoveAt(i);
                    break;
                }
            }
            m_List.Add(para);
        }

        /// <summary>
        /// 插入参数
        /// </summary>
        /// <param name="index">插入位置 (0 &lt;= index &lt;= Count)</param>
        /// <param name="paraName">参数名</param>
        /// <param name="value">参数值</param>
        /// <returns>参数名、参数值</returns>
        public Parameter InsertParameter(int index, string paraName, object value) {
            Parameter para = new Parameter(paraName, value);
            InsertParameter(index, para);
            return para;
        }
        /// <summary>
        /// 插入参数
        /// </summary>
        /// <param name="para">要插入的参数</param>
        /// <param name="index">插入位置 (0 &lt;= index &lt;= Count)</param>
        private void InsertParameter(int index, Parameter para) {
            // The index applies after the removal. Inserting B at 2 into [A,B,C] first removes B
            // to give [A,C], then yields [A,C,B]. An index greater than the count after the
            // removal makes List.Insert throw.
            for (int i = 0; i < m_List.Count; i++) {
                if (string.Compare(m_List[i].Name, para.Name, true) == 0) {
                    m_List.RemoveAt(i);
                    break;
                }
            }
            m_List.Insert(index, para);
        }
            
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="paraName">参数名</param>
        /// <param name="value">参数值</param>
        /// <returns>参数名、参数值</returns>
        public Parameter AddParameter(string paraName, object value) {
            Parameter para = new Parameter(paraName, value);
            AddParameter(para);
            return para;
        }
        /// <summary>
        /// 添加参数集合
        /// </summary>
        /// <param name="collection">要插入的《参数名、参数值》集合</param>
        public void AddRange(IEnumerable<Parameter> collection) {
            // A null collection is ignored. Each item follows the replace-by-name rule, so a later
            // duplicate replaces an earlier one.
            if (collection != null) {
                foreach (Parameter item in collection) {
                    AddParameter(item);
                }
            }
        }

       
        /// <summary>
        /// 判断是否包含参数
        /// </summary>
        /// <param name="paraName">参数名</param>
        /// <returns>存在则返回 true，否则返回 false</returns>
        public bool Contains(string paraName) {
            for (int i = 0; i < m_List.Count; i++) {
                if (string.Compare(m_List[i].Name, paraName, true) == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 移除参数
        /// </summary>
        /// <param name="paraName">参数名</param>
        public void Remove(string paraName) {
            // Removes the first match only. Nothing happens when no name matches.
            for (int i = 0; i < m_List.Count; i++) {
                if (string.Compare(m_List[i].Name, paraName, true) == 0) {
                    m_List.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 移除指定位置的参数
        /// </summary>
        /// <param name="index">要移除的位置（0 &lt;= index &lt; Count）</param>
        public void RemoveAt(int index) {
            // Unlike the int indexer, an index outside 0 to Count-1 throws here.
            m_List.RemoveAt(index);
        }

        /// <summary>
        /// 根据下标返回参数
        /// </summary>
        /// <param name="index">下标（从0开始）</param>
        /// <returns>指定位置的参数</returns>
        public Parameter this[int index] {
            get {
                // An index out of range returns null instead of throwing.
                if (index > -1 && index < m_List.Count) {
                    return m_List[index];
                }
                return null;
            }
        }

        /// <summary>
        /// 获取指定名称的参数
        /// </summary>
        /// <param name="paraName">参数名称</param>
        /// <returns>参数</returns>
        public Parameter this[string paraName] {
            get {
                for (int i = 0; i < m_List.Count; i++) {
                    Parameter para = m_List[i];
                    // The match ignores case and returns the first entry found.
                    if (string.Compare(para.Name, paraName, true) == 0) {
                        return para;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 参数数量
        /// </summary>
        public int Count {
            get { return m_List.Count; }
        }

        /// <summary>
        /// 返回参数内存List,不保存作为其他用途
        /// </summary>
        public List<Parameter> List {
            get { return m_List; }
        }

        /// <summary>
        /// 清除参数
        /// </summary>
        public void Clear() {
            m_List.Clear();
        }

        /// <summary>
        /// 返回格式为：'参数名','参数值'[##]'参数名','参数值'[##]......
        /// </summary>
        /// <returns></returns>
        public string WFPString() {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_List.Count; i++) {
                // Each entry adds its own 'name','value'[##] segment, so the result ends with [##]
                // whenever the list is not empty.
                sb.Append(m_List[i].WFPValue);
                //业务库多代理 AGT_TRAD交易需要特殊参数
                if(string.Compare(m_List[i].Name, "AGT_TRAD.", true) == 0) {
                    sb.Append("'AGT_TRAD_','" + m_List[i].Value.ToString().Replace(".", "_") + "'[##]");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 解析参数
        /// </summary>
        /// <param name="wfpString">WFP参数列表字符串</param>
        public void Parse(string wfpString) {
            if (string.IsNullOrEmpty(wfpString)) {
                return;
            }
            // Splits on the [##] terminator. The empty piece after a trailing [##] is then skipped
            // by the checks below.
            string[] strArr = wfpString.Split(new string[] { "[##]" }, StringSplitOptions.None);
            string str, strKey, strValue;
            int iKey;
            foreach (string item in strArr) {
                str = item;

                // Handles the N'...' prefixed form by dropping the leading N and the N before the
                // value. For example, N'P',N'v' becomes 'P','v'.
                if (str.StartsWith("N'")) {
                    str = str.Remove(0, 1);

                    if (str.IndexOf("',N'") > 0) {
                        str = str.Remove(str.IndexOf("',N'") + 2, 1);
                    } else if (str.IndexOf("', N'") > 0) {
                        str = str.Remove(str.IndexOf("', N'") + 3, 1);
                    }
                }

                // For 'P','v', iKey is 2, so the key is the one character "P" at index 1. The
                // value starts at index 5 and is 7-2-4 = 1 character long, "v"; the closing quote
                // is dropped.
                iKey = str.IndexOf("','");
                if (iKey > 0) {
                    // Pieces of 5 characters or fewer, and pieces with no "','" after the first
                    // character, are ignored.
                    if (str.Length > 5) {
                        strKey = str.Substring(1, iKey - 1);
                        strValue = str.Substring(iKey + 3, str.Length - iKey - 4);

                        // Every parsed value is stored as a string, whatever its original type.
                        // AddParameter lets a later repeat of a name replace the earlier one.
                        Parameter para = new Parameter(strKey, strValue);

                        AddParameter(para);
                    }
                }
            }
        }

        /// <summary>
        /// 返回参数字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Joins each parameter's Name=value text with commas. An empty list gives an empty
            // string.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_List.Count; i++) {
                sb.Append(m_List[i].ToString());
                sb.Append(",");
            }
            if (sb.Length > 0) {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }
    }
}
