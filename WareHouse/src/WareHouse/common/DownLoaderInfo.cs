using System;
using System.Windows.Forms;
using System.Data;


namespace WareHouse.common
{
    /// <summary>
    /// Relays progress, messages and grid updates from background work to the screen through
    /// events, so the worker needs no reference to the form.
    /// </summary>
    public class DownLoaderInfo
    {
        /// <summary>
        /// 下载进度委托
        /// </summary>
        /// <param name="total"> 总大小</param>
        /// <param name="current"> 当前大小</param>
        public delegate void dDownloadProgress(long total, long current);

        public event dDownloadProgress onDownLoadProgress;

        /// <summary>
        /// 下载要显示的信息委托
        /// </summary>
        /// <param name="str"></param>
        public delegate void dDownloadInfo(string str);

        public event dDownloadInfo onDownloadInfo;

        /// <summary>
        /// 同步进度信息
        /// </summary>
        /// <param name="a">总共</param>
        /// <param name="b">当前</param>
        /// <param name="str">要显示的信息</param>
        public void Progress(long a, long b, string str)
        { //显示在控制界面中
          //通过Lable显示下载量
          if (onDownLoadProgress != null)
          {
              // The info event is raised only when progress has a subscriber, and may itself
              // have none.
              onDownLoadProgress(a, b);
              if (onDownloadInfo != null) onDownloadInfo(str);
          }
        }
        
        
        /// <summary>
        /// 消息代理
        /// </summary>
        /// <param name="str"></param>
        public delegate void dDownloadMsg(string str);

        /// <summary>
        /// Separate from the info event: this one carries standalone messages rather than text that
        /// accompanies a progress step.
        /// </summary>
        public event dDownloadMsg ondDownloadMsg;


        /// <summary>
        /// 通过代理发送消息
        /// </summary>
        /// <param name="Msg"></param>
        public void PostMsg(string Msg)
        {
            if (ondDownloadMsg != null)
            {
                ondDownloadMsg(Msg);
            }
        }

        /// <summary>
        /// 更改DATAGRIDVIEW的指定列值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="str"></param>
        public delegate void setDatagridview(int a, string str);
        public event setDatagridview setDatagridviewValue;

        /// <summary>
        /// The index and text are passed through unchanged; with no subscriber the call does
        /// nothing.
        /// </summary>
        public void setDgv(int a, string str)
        {
            if (setDatagridviewValue != null) setDatagridviewValue(a, str);
        }

        #region 设置GridViewDs中的表格
        public delegate void dSetGridViewDsCallbackS(DataGridView dgv, DataTable dt, bool AutoCol);
        public event dSetGridViewDsCallbackS onSetGridViewDsCallback;

        /// <summary>
        /// Handlers receive the target grid explicitly, so one instance can update more than one
        /// grid.
        /// </summary>
        public void SetGridViewDsDt(DataGridView dgv, DataTable dt, bool AutoCol)
        {

            if (onSetGridViewDsCallback != null)
            {
                onSetGridViewDsCallback(dgv, dt, AutoCol);
            }
        } 
        #endregion
    }
}
