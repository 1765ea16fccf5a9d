/*
 * Carries one run's report: the configuration row, the configured and actual start and end times,
 * the result messages, the produced file names, the run type, the success text and the batch id.
 * Every member is a plain field behind a get/set pair with no checks, so values are stored exactly
 * as assigned. OPCreateTrade fills one and hands it to InsertData.InsertTradeRunMessage.
 */
using System.Data;

namespace DortaRo.Common
{
    public class RunMsg
    {
        /// <summary>
        /// The row is held by reference, so later edits to it show through Dr.
        /// </summary>
        private DataRow dr;
        /// <summary>
        /// Times are kept as text. OPCreateTrade copies the row's 开始时间 and 结束时间 here, or stores
        /// current times formatted yyyy-MM-dd HH:mm:ss on the authorization-failure path.
        /// </summary>
        private string startTime;
        private string endTime;

        private string excuteStartTime;
        private string excuteEndTime;

        private string excuteRunMsg;
        private string excuteMsg;

        /// <summary>
        /// The array is stored as assigned, not copied, and may be null.
        /// </summary>
        private string[] filenamelist;

        /// <summary>
        /// OPCreateTrade stores 普通 here unless the row's 同步方式 is 增量.
        /// </summary>
        private string runmodel;//运行类型（普通同步，增量同步）
        /// <summary>
        /// Holds the text 成功 or 失败 rather than a bool, as set by OPCreateTrade.
        /// </summary>
        private string success;//运行是否成功
        /// <summary>
        /// OPCreateTrade puts a fresh GUID from Md5.getGUID here on each loop pass, shared by every
        /// status fetched in that pass.
        /// </summary>
        private string runBatch;//批次号

        /// <summary>
        /// 数据配置表行
        /// </summary>
        public DataRow Dr
        {
            set
            {
                this.dr = value;
            }
            get
            {
                return this.dr;
            }
        }

        /// <summary>
        /// 配置业务开始时间
        /// </summary>
        public string StartTime
        {
            set
            {
                this.startTime = value;
            }
            get
            {
                return this.startTime;
            }
        }

        /// <summary>
        /// 配置业务结束时间
        /// </summary>
        public string EndTime
        {
            set
            {
                this.endTime = value;
            }
            get
            {
                return this.endTime;
            }
        }

        /// <summary>
        /// 执行同步开始时间
        /// </summary>
        public string ExcuteStartTime
        {
            set
            {
                this.excuteStartTime = value;
            }
            get
            {
                return this.excuteStartTime;
            }
        }

        /// <summary>
        /// 执行同步开结束时间
        /// </summary>
        public string ExcuteEndTime
        {
            set
            {
                this.excuteEndTime = value;
            }
            get
            {
                return this.excuteEndTime;
            }
        }

        /// <summary>
        /// 执行结果
        /// </summary>
        public string ExcuteRunMsg
        {
            set
            {
                this.excuteRunMsg = value;
            }
            get
            {
                return this.excuteRunMsg;
            }
        }

        /// <summary>
        /// 执行信息
        /// </summary>
        public string ExcuteMsg
        {
            set
            {
                this.excuteMsg = value;
            }
            get
            {
                return this.excuteMsg;
            }
        }

        /// <summary>
        /// 文件名列表
        /// </summary>
        public string[] fileNameList
        {
            set
            {
                this.filenamelist = value;
            }
            get
            {
                return this.filenamelist;
            }
        }

        /// <summary>
        /// 执行类型
        /// </summary>
        public string RunModel
        {
            set
            {
                this.runmodel = value;
            }
            get
            {
                return this.runmodel;
            }
        }

        /// <summary>
        /// 是否成功
        /// </summary>
        public string Success
        {
            set
            {
                this.success = value;
            }
            get
            {
                return this.success;
            }
        }

        /// <summary>
        /// 批次号
        /// </summary>
        public string runbatch
        {
            set
            {
                this.runBatch = value;
            }
            get
            {
                return this.runBatch;
            }
        }
    }
}
