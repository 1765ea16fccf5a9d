#region
using System;
using System.Windows.Forms;
using System.Data;
#endregion
namespace DortaRo
{
    /// <summary>
    /// 下载信息进度操作接口
    /// </summary>
    public interface IDownInfoHadler
    {
        /// <summary>
        /// 进度条
        /// </summary>
        /// <param name="info"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="step"></param>
        void Progress(DownLoaderInfo info, long a, long b, string KeyStr, string operation, string step, string RequestStr, string ResponeStr);
        //记录操作记录
        void PostMsg(DownLoaderInfo info, string KeyStr, string operation, string step, string RequestStr, string ResponeStr);
        /// <summary>
        /// Implementers depend on Windows Forms, because SetGridViewDsDt takes a DataGridView.
        /// </summary>
        void setDgv(int a, string str);
        //自动设置列宽和将dt绑定到dataGridView上
        void SetGridViewDsDt(DataGridView dgv, DataTable dt, bool AutoCol);
    }
}
