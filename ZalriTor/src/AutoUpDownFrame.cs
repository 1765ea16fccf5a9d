/*
 * Implements the automatic repricing and listing/delisting contract by refusing every operation,
 * and no method keeps state or depends on another being called first. UpdateSKU, UpItem, DownItem
 * and ItemInit throw NotSupportedException before touching any argument. The four DataRow-driven
 * methods instead show a modal error box and return an empty string or null, with every out string
 * set to empty. Callers therefore have to catch the exception from the first group and must read
 * an empty or null result from the second group as "nothing was done", because errMsg carries no
 * reason there.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DortaRo;
using DortaRo.Common;
using System.Windows.Forms;

namespace ZalriTor
{
    public class AutoUpDownFrame : ZendazoDataCheck, IAutoUpDownFrame
    {
        #region 自动改价和上下架
        /// <summary>
        /// 修改sku数量
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="properties"></param>
        /// <param name="quantity"></param>
        /// <param name="outer_id"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            // Nothing is assigned to errMsg here, which C# allows because the method ends by
            // throwing instead of returning.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 宝贝上架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="num"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 宝贝下架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string DownItem(string num_iid, out string errMsg)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 自动上下架系列
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 修改宝贝信息
        /// </summary>
        /// <param name="dr">店铺信息</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            errMsg = "";
            // MessageBox.Show blocks the calling thread until the user presses OK, so an automated
            // batch stops at this point until someone dismisses the box.
            System.Windows.Forms.MessageBox.Show("下载宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }
        /// <summary>
        /// 自动上下架面向方法
        /// </summary>
        /// <param name="dr">店铺编码所在行</param>
        /// <param name="errMsg">错误信息</param>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            errMsg = "";
            System.Windows.Forms.MessageBox.Show("下载宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }
        /// <summary>
        /// 修改商品信息
        /// </summary>
        /// <param name="upData">修改的商品信息</param>
        /// <param name="runbatch">批次号</param>
        /// <param name="errmsg">错误信息</param>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            errmsg = "";
            // Both out parameters must be assigned before returning, so they get empty strings
            // even though no file is produced.
            filepath1 = "";
            System.Windows.Forms.MessageBox.Show("下载宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The result is null rather than an empty DataSet, so code reading Tables from it must
            // check for null first.
            return null;
        }
        /// <summary>
        /// 自动上下架改价
        /// </summary>
        /// <param name="dr">店铺编码所在行</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>错误信息</returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            errMsg = "";
            System.Windows.Forms.MessageBox.Show("下载宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }
        #endregion
    }
}
