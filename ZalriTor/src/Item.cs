/*
 * Implements the item-download contract as unsupported. ItemInit returns null without reading its
 * arguments. GetItems shows a modal error box and returns null with both out strings empty, so
 * callers must check for null before using the DataSet.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DortaRo;
using DortaRo.Common;

namespace ZalriTor
{
    public class Item : ZendazoDataCheck, IItem
    {
        /// <summary>
        /// 下载宝贝初始化
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            return null;
        }


        /// <summary>
        /// 下载宝贝
        /// </summary>
        /// <param name="is_Guard">是否是尾单下载，否则尾单下载天数必须小于默认的30天</param>
        /// <param name="dr">店铺编码行</param>
        /// <param name="runbatch">批次号</param>
        /// <param name="filepath1">文件核实地址</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns></returns>
        public DataSet GetItems(DataRow dr, string runbatch,bool is_Guard, out string filepath1, out string errmsg)
        {
            filepath1 = "";
            errmsg = "";
            
            // The calling thread blocks here until the user closes the box, which also holds up
            // any batch run that reaches this call.
            System.Windows.Forms.MessageBox.Show("下载宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }
    }
}
