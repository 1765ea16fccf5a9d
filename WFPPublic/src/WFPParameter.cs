/*
 * Pairs a name with a value of any type, both fixed at construction, and formats them into a
 * readable string that lists array elements one by one.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WFPPublic
{
    /// <summary>
    /// 返回结果集
    /// </summary>
    public class WFPParameter
    {
        private string m_Name;
        private object m_Value;
        /// <summary>
        /// 结果集构造方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public WFPParameter(string name, object value)
        {
            m_Name = name;
            m_Value = value;
        }
        /// <summary>
        /// 表或字段名称
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
        }
        /// <summary>
        /// 结果集的值 一般为Byte[] DataTable等类型
        /// </summary>
        public object Value
        {
            get
            {
                return m_Value;
            }
        }

        /// <summary>
        /// 返回表含义
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            Array arrValue = Value as Array;
            if (arrValue != null)
            {
                StringBuilder sb = new StringBuilder();
                // Each element is followed by ", "; for an int[] {1, 2} this builds "1, 2, ".
                for (int i = 0; i < arrValue.Length; i++)
                {
                    sb.Append(arrValue.GetValue(i));
                    sb.Append(", ");
                }
                // An empty array leaves the builder empty, so the trim is skipped and the result
                // ends with "Value:". Otherwise the trailing separator is removed, giving "1, 2".
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 2, 2);
                }
                return string.Format("Name:{0}, Value:{1}", m_Name, sb);
            }
            else
            {
                // Non-array values, strings included, are formatted whole; a null value prints
                // nothing after "Value:".
                return string.Format("Name:{0}, Value:{1}", m_Name, Value);
            }
        }
    }
}
