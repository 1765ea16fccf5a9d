/*
 * Static helpers. CutByteString trims a string to a byte budget, counting characters above code
 * 255 as two bytes and all others as one. WriteLog forwards text to WFPPublic.RunLog.WriteLog.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;


namespace VelraVia.Commons
{
    public static class Utils
    {
        /// <summary>
        /// 将字符串按指定的字节数切割
        /// </summary>
        /// <param name="str">被切割的字串</param>
        /// <param name="len">指定的字节数</param>
        /// <returns></returns>
        public static string CutByteString(string str, int len)
        {
            string rvalue = string.Empty;
            // Null or empty input yields string.Empty, never null.
            if (String.IsNullOrEmpty(str))
            {
                return rvalue;
            }

            // The up-front check uses Encoding.Default's byte count, while the loop below uses its
            // own two-or-one rule. If no cut point is found, tmpCutOffset stays at str.Length and
            // the whole string is returned.
            int tmpCt = Encoding.Default.GetByteCount(str);
            int tmpLen = str.Length;
            int tmpDataCt = 0;
            int tmpCutOffset = tmpLen;
            // A string that already fits the budget comes back unchanged.
            if (tmpCt > len)
            {
                for (int i = 0; i < tmpLen; i++)
                {
                    if (Convert.ToInt32(str.ToCharArray()[i]) > 255)
                    {
                        tmpDataCt += 2;
                    }
                    else
                    {
                        tmpDataCt += 1;
                    }

                    // Overshooting excludes the current character. For example, "ab中" with len 3
                    // counts 1, 2, then 4, so the cut is at index 2 and the result is "ab".
                    if (tmpDataCt > len)
                    {
                        tmpCutOffset = i;
                        break;
                    }
                    // An exact fill keeps the current character. With len 4, "ab中" reaches 4 at
                    // index 2, so the cut is at 3 and the whole string is kept.
                    if (tmpDataCt == len)
                    {
                        tmpCutOffset = i + 1;
                        break;
                    }
                }

                if (tmpCutOffset >= 0)
                {
                    rvalue = str.Substring(0, tmpCutOffset);
                }
            }
            else
            {
                rvalue = str;
            }

            return rvalue;
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="text"></param>
        public static void WriteLog(string text)
        {
            // The flag is a local set to true, so the forward always runs.
            bool IsWriteLog = true;

            if (IsWriteLog)
            {
                WFPPublic.RunLog.WriteLog(text);                
            }
        }
    }
}
