/*
 * Holds a display text, a string value and an optional attached object, all set once in the
 * constructor and read-only afterwards. ToString yields the text, and equality is decided by the
 * value alone, ignoring case.
 */
using System;

namespace WFPPublic
{
    /// <summary>
    /// 表示Text Value Tag的一个结构
    /// </summary>
    public class K_V
    {
        private string m_Text;
        /// <summary>
        /// 表示显示的文字
        /// </summary>
        public string Text
        {
            get
            {
                return m_Text;
            }
        }

        private string m_Value;
        /// <summary>
        /// 显示的文本对应的需要的值
        /// </summary>
        public string Value
        {
            get
            {
                return m_Value;
            }
        }

        private object m_Tag;
        /// <summary>
        /// 显示的文本对应的绑定的值
        /// </summary>
        public object Tag
        {
            get
            {
                return m_Tag;
            }
        }


        /// <summary>
        /// 构造方法
        /// </summary>
        public K_V(string text, string value, object tag = null)
        {
            m_Text = text;
            m_Value = value;
            m_Tag = tag;
        }

        /// <summary>
        /// 返回Text的值
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_Text;
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            K_V v = obj as K_V;
            if (v != null)
            {
                // Two items match when their Value strings compare equal ignoring case under the
                // current culture, so "ab" and "AB" are equal even when Text and Tag differ.
                return string.Compare(v.Value, m_Value, true) == 0;
            }
            // For anything not a K_V, including null, the base reference comparison decides.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
