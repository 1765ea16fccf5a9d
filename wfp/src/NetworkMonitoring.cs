/*
 * Samples round-trip latency to the host named by Server.WFPWS_DataSource.ServerUrl once a minute
 * and summarises it hourly. A one-shot ping timer calls pingSend, which either re-arms the timer
 * at once when the URL is unusable or starts an asynchronous ping. PingCompletedCallBack then
 * records the round-trip time or counts a failure, and re-arms the timer. The next ping is
 * therefore scheduled only after the previous one finishes. A periodic post timer calls
 * PostExecution, which folds the collected times into Max, Min and Average, raises
 * TimingPostExecution and then zeroes the failure count.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace wfp
{
    /// <summary>
    /// 网络监测
    /// </summary>
    public class NetworkMonitoring : IDisposable
    {
        /// <summary>
        /// ping时间记录
        /// </summary>
        private List<long> pingList = new List<long>();

        /// <summary>
        /// 超时记录
        /// </summary>
        private Int32 timeoutNumber;

        /// <summary>
        /// 发送Ping
        /// </summary>
        private System.Net.NetworkInformation.Ping ping;

        /// <summary>
        /// Ping检查计时器
        /// </summary>
        private System.Threading.Timer timerPing;

        /// <summary>
        /// Post检查计时器
        /// </summary>
        private System.Threading.Timer timerPost;


        /// <summary>
        /// 延迟时间_间隔时间
        /// </summary>
        private Int32 pingInterval = 60 * 1000;

        /// <summary>
        /// 发送数据_间隔时间
        /// </summary>
        private Int32 postInterval = 60*60 * 1000;
        

        /// <summary>
        /// Raised by PostExecution after the statistics are computed and before timeoutNumber is
        /// reset, so handlers can read Max, Min, Average and TimeoutNumber for the period just
        /// ended.
        /// </summary>
        public event EventHandler TimingPostExecution;

        /// <summary>
        /// 计算最大值
        /// </summary>
        private Int32 max;

        /// <summary>
        /// 计算最小值
        /// </summary>
        private Int32 min;

        /// <summary>
        /// 计算平均值
        /// </summary>
        private Int32 average;

        /// <summary>
        /// Only this constructor creates the Ping and starts both timers.
        /// </summary>
        public NetworkMonitoring()
        {
            pingList = new List<long>();

            ping = new System.Net.NetworkInformation.Ping();
            ping.PingCompleted += new System.Net.NetworkInformation.PingCompletedEventHandler(PingCompletedCallBack);

            
           // A due time of pingInterval with period -1 fires once, one minute after construction.
           // Every exit of pingSend and PingCompletedCallBack re-arms it the same way.
           timerPing = new Timer(state =>{ pingSend(); }, null, pingInterval, -1);
       
           // Created disabled (due time -1); the Change call below starts it, so the first post
           // comes after one hour and then repeats hourly.
           timerPost = new Timer(state => { PostExecution(); }, null, -1, postInterval);
            timerPost.Change(postInterval, postInterval);

           

        }

        /// <summary>
        /// Stores only the supplied list and count; no Ping or timers are created, so nothing
        /// samples on its own and PostExecution must be called directly. Dispose skips the null
        /// timers.
        /// </summary>
        public NetworkMonitoring(List<long> pingList, Int32 timeoutNumber)
        {

            this.pingList = pingList;
            this.timeoutNumber = timeoutNumber;
        }

        /// <summary>
        /// 发送Ping消息
        /// </summary>
        private void pingSend()
        {
            // Each early return re-arms the ping timer, so sampling resumes by itself once the URL
            // becomes usable.
            if (string.IsNullOrEmpty(Server.WFPWS_DataSource.ServerUrl))
            {
                timerPing.Change(pingInterval, -1);
                return;
            }

            Uri uri;
            if (!Uri.TryCreate(Server.WFPWS_DataSource.ServerUrl, UriKind.Absolute, out uri))
            {
                timerPing.Change(pingInterval, -1);
                return;
            }

            // Only the host part of the URL is pinged; scheme, port and path are dropped.
            if (string.IsNullOrEmpty(uri.DnsSafeHost))
            {
                timerPing.Change(pingInterval, -1);
                return;
            }

            ping.SendAsync(uri.DnsSafeHost, null);
        }

        /// <summary>
		///  异步ping执行成功之后调用
		/// </summary>
		private void PingCompletedCallBack(object sender, System.Net.NetworkInformation.PingCompletedEventArgs e)
        {
            // Cancelled and failed sends are neither recorded nor counted in timeoutNumber; they
            // only reschedule.
            if (e.Cancelled)
            {
                timerPing.Change(pingInterval, -1);
                return;
            }

            if (e.Error != null)
            {
                timerPing.Change(pingInterval, -1);
                return;
            }

            System.Net.NetworkInformation.PingReply reply = e.Reply;
            switch (reply.Status)
            {
                case System.Net.NetworkInformation.IPStatus.Success:
                    if (reply.RoundtripTime >= 0)
                    {
                        pingList.Add(reply.RoundtripTime);
                    }
                    break;
                default:
                    // Any status other than Success, such as TimedOut, counts as one timeout for
                    // the current period.
                    timeoutNumber++;
                    break;
            }

            timerPing.Change(pingInterval, -1);
		}

        /// <summary>
        /// 网络最大值
        /// </summary>
        public int Max
        {
            get { return max; }
            
        }

        /// <summary>
        /// 网络最小值
        /// </summary>
        public int Min
        {
            get { return min; }
            
        }

        /// <summary>
        /// 网络平均值
        /// </summary>
        public int Average
        {
            get { return average; }
            
        }

        /// <summary>
        /// 超时次数
        /// </summary>
        public int TimeoutNumber
        {
            get { return timeoutNumber; }
            
        }  

        /// <summary>
        /// 计算值
        /// </summary>
        private void calculate()
        {
            long _val = 0;
            bool first = true;

            foreach (long val in pingList)
            {
                // Round-trip times are narrowed to Int32 before comparing and summing.
                Int32 intval = (Int32)val;
                if (intval > max)
                {
                    max = intval;
                }

                // The first element always sets min, so min reflects only this period's list. For
                // times 30, 12 and 45, min is 12 and average is 87 / 3 = 29 with integer division.
                if (first || intval < min)
                {
                    min = intval;
                    first = false;
                }

                _val += (int)val;
            }
            try
            {
                // With an empty list, Max, Min and Average keep the values from the previous
                // calculation.
                if (pingList.Count > 0)
                {
                    average = (Int32)(_val / pingList.Count);
                }
                
            }
            catch (Exception ex)
            {
                error.WriteErrLog(ex.Message + "\n" + ex.StackTrace, "NetworkMonitoring");
            }
            finally
            {
                // The list is cleared even if averaging fails, so each hourly period
                // starts from zero.
                pingList.Clear();
            }

        }

        /// <summary>
        /// 定时执行响应函数
        /// </summary>
        public void PostExecution()
        {
            calculate();

            if (TimingPostExecution != null)
            {
                TimingPostExecution(this, EventArgs.Empty);
            } 

            // Reset after the event, so the next period counts timeouts from zero.
            timeoutNumber = 0;
        }

        #region IDisposable 成员

        /// <summary>
        /// Disposing stops both timers; nulling the fields lets Dispose be called again without
        /// error.
        /// </summary>
        public void Dispose()
        {
            if (timerPing != null)
            {
                timerPing.Dispose();
                timerPing = null;
            }

            if (timerPost != null)
            {
                timerPost.Dispose();
                timerPost = null;
            }
        }

        #endregion
    }
}
