using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using PelnoTix.Controls;
using PelnoTix.Server.DAL;
using wfp.classlibrary;
using WFPPublic;

namespace PelnoTix
{
    /// <summary>
    /// 订单称重主窗体:字段、加载、称重参数、电子秤、本地待上传列表
    /// </summary>
    public partial class OrderWeightMainForm : Form
    {
        #region 字段
        /// <summary>
        /// 称重的订单业务层(GetOrder、SetOrderWeight 用)
        /// </summary>
        private PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL WFPUSER_T0404ServerBLL = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
        /// <summary>
        /// 记录称重错误日志用
        /// </summary>
        private PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL bll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();

        /// <summary>
        /// 称重员(登录用户)
        /// </summary>
        private string UserName = "";
        /// <summary>
        /// 打包员(用户名、用户姓名);取不到时为空表,打包员查找答"无此用户信息"
        /// </summary>
        private DataTable PackagersDs = new DataTable { Columns = { "用户名", "用户姓名" } };
        /// <summary>
        /// 全部包材资料(包材条形码、产品明细编号、包材名称、进货价、销售价、重量)
        /// </summary>
        private DataTable AllPackagingInfoDt = null;

        /// <summary>
        /// 串口电子秤
        /// </summary>
        private WeightReader ReadWeight = new WeightReader();
        private bool ComOpen = false;
        private bool isUsb = false;
        private string iPort = "COM1";
        private int bStopBits = 1;
        private int bSize = 8;

        //称重参数
        private bool yanhuo = false;
        private bool materialWarehouse = false;
        private bool IsWeightFaHuo = false;
        private bool isFixed = true;
        private double dPercent = 0;
        private double MinWeight = 0;
        private double ErrorWeight = 0;
        private double ErrorWeight2 = 0;
        private string leastWeight = "";
        private string bnormalWeight = "";
        private string bnormalWeight2 = "";

        //声音与选项
        private int ErrorVoiceflag = 3;
        private int iRightVoiceFlag = 1;
        private string flags = "0";
        private bool bIgnoreWeight = false;
        private bool IsIgnoreWeightVoice = true;
        /// <summary>
        /// 是否另外弹出提示(不用时只显示在状态标签上)
        /// </summary>
        private bool isTianKuang = false;

        //称重过程
        private bool IsWeight = false;
        private int isSelectSame = 0;
        private string UpOrderNo = "";
        private string orderNoSema = "";
        private string lastScanCode = "";
        private string lastOrder = "";
        private double hebingWeight = 0;
        private double packgeWeight = 0;
        private bool isManyPackaging = false;
        private bool isClearRow = false;
        private Thread mythread = null;
        #endregion

        public OrderWeightMainForm()
        {
            InitializeComponent();
            // 串口名取配置文件 appSettings ScalePort(默认 COM1;Linux 下为设备文件,如 /tmp/scale)
            string port = ConfigurationManager.AppSettings["ScalePort"];
            if (!string.IsNullOrEmpty(port)) iPort = port;
        }

        private void OrderWeightMainForm_Load(object sender, EventArgs e)
        {
            UserName = WFPConfig.Login_Usr;
            this.Text = "订单称重 - " + UserName;
            IOctrl.CreateFilePath(@"..\UserData");
            // 本地选项;提示音最后读,因为每次读文件都会改写 ErrorVoiceflag
            TxtOp(@"..\UserData\RightSound.txt", "read", "");
            TxtOp(@"..\UserData\IgnoreWeight.txt", "read", "");
            TxtOp(@"..\UserData\ErrData.txt", "read", "");
            TxtOp(@"..\UserData\Synchronization.txt", "read", "");
            TxtOp(@"..\UserData\weightCompany.txt", "read", "");
            TxtOp(@"..\UserData\SoundType.txt", "read", "");
            ErrorVoiceflag = 3;
            TxtOp(@"..\UserData\ErrorSound.txt", "read", "");
            bIgnoreWeight = ckbIgnore.Checked;
            lblDanwei.Text = ckbKg.Checked ? "kg" : "g";

            LoadParameter(UserName);
            //打包员
            WFPSYS_UserServerDAL userDal = new WFPSYS_UserServerDAL();
            DataSet dsPackagers = userDal.GetPackedParticipan(UserName);
            if (dsPackagers != null && dsPackagers.Tables.Count > 1)
            {
                PackagersDs = dsPackagers.Tables[1];
            }
            else if (!string.IsNullOrEmpty(userDal.err))
            {
                labError.Text = "获取打包员失败：" + userDal.err;
            }
            bindComboBox();

            //电子秤:weightMode.xml 记着上次选的 USB 或 COM
            string modeFile = Path.Combine(Application.StartupPath, "weightMode.xml");
            if (File.Exists(modeFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(modeFile);
                isUsb = doc.DocumentElement.InnerText == "USB";
            }
            checkUsb.CheckedChanged -= checkUsb_CheckedChanged;
            checkUsb.Checked = isUsb;
            checkUsb.CheckedChanged += checkUsb_CheckedChanged;
            InitCom(isUsb);

            //待上传列表与今日包材
            PackagingInfoDt = PackagingSystem.mytb1;
            GridVeWieghtinfo.DataSource = WeightSystem.mytb1;
            LoadDGVStyle("OrderWeightMainForm", GridVeWieghtinfo);
            dateTimeStart.Value = DateTime.Today;
            dateTimeEnd.Value = DateTime.Today.AddDays(1).AddSeconds(-1);

            //异步称重的后台上传
            mythread = new Thread(DoBackWork);
            mythread.IsBackground = true;
            mythread.Start();
            txtOrderNo.Focus();
        }

        #region 扫描单号
        /// <summary>
        /// 扫描单号回车:包材仓库先扫包材(扫包材时称重),否则直接称重
        /// </summary>
        private void txtOrderNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || txtOrderNo.Text.Trim().Equals("")) return;
            if (materialWarehouse)
            {
                txtPackaging.Focus();
                txtPackaging.SelectAll();
                return;
            }
            StartWeigh("", "", "", "", "");
        }
        #endregion

        #region 称重参数
        /// <summary>
        /// 取称重参数与包材资料
        /// </summary>
        private void LoadParameter(string userName)
        {
            WFPUSER_T1008ServerDAL dal = new WFPUSER_T1008ServerDAL();
            DataSet ds = dal.SelectWeightParameter(userName);
            if (!string.IsNullOrEmpty(dal.err) || ds == null || ds.Tables.Count < 2)
            {
                labError.Text = "获取称重参数失败：" + dal.err;
                return;
            }
            foreach (DataRow row in ds.Tables[1].Rows)
            {
                string value = row["Objjc"].ToString().Trim();
                double number;
                double.TryParse(value, out number);
                switch (row["Objname"].ToString())
                {
                    case "110801001": yanhuo = value == "1"; break;              //称重前必须验货
                    case "110801002": materialWarehouse = value == "1"; break;   //包材仓库(扫描包材并出库)
                    case "110801003": leastWeight = value; MinWeight = number; break;        //最小重量(g)
                    case "110801004": bnormalWeight = value; ErrorWeight = number; break;    //误差下限(g)
                    case "110801005": bnormalWeight2 = value; ErrorWeight2 = number; break;  //误差上限(g)
                    case "110801006": IsWeightFaHuo = value == "1"; break;       //称重后自动发货
                    case "110801007": isFixed = value != "0"; break;             //误差模式:1固定值 0百分比
                    case "110801008": dPercent = number; break;                  //误差百分比
                }
            }
            if (ds.Tables.Count > 2)
            {
                AllPackagingInfoDt = ds.Tables[2];
            }
        }
        #endregion

        #region 打包员
        private void bindComboBox()
        {
            cobPackagers.DisplayMember = "用户姓名";
            cobPackagers.ValueMember = "用户名";
            cobPackagers.DataSource = PackagersDs;
        }
        #endregion

        #region 电子秤
        /// <summary>
        /// 串口秤按所选波特率打开;USB秤像键盘一样输入,不用打开
        /// </summary>
        private void InitCom(bool isUsb)
        {
            if (isUsb) return;
            int baudRate = cobSetingWeight.SelectedItem == null ? 9600 : int.Parse(cobSetingWeight.SelectedItem.ToString());
            try
            {
                ComOpen = ReadWeight.InitCom(iPort, baudRate, bStopBits, bSize, true);
            }
            catch (Exception ex)
            {
                ComOpen = false;
                labError.Text = ex.Message;
            }
        }
        #endregion

        #region 本地待上传列表
        /// <summary>
        /// 改写本地称重数据:0 新增行,1 删除行(上传成功或清除),3 新增包材行,4 删除包材行,其他 只保存(后台线程改了行)
        /// </summary>
        public void OperaDataTable(int i, DataRow row)
        {
            lock (lockObj)
            {
                switch (i)
                {
                    case 0:
                        WeightSystem.mytb1.Rows.Add(row);
                        WeightSystem.mytb1_RowChanged();
                        break;
                    case 1:
                        if (row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted)
                            WeightSystem.mytb1.Rows.Remove(row);
                        WeightSystem.mytb1_RowChanged();
                        break;
                    case 3:
                        PackagingSystem.mytb1.Rows.Add(row);
                        PackagingSystem.mytb1_RowChanged();
                        break;
                    case 4:
                        PackagingSystem.mytb1.Rows.Remove(row);
                        PackagingSystem.mytb1_RowChanged();
                        break;
                    default:
                        WeightSystem.mytb1_RowChanged();
                        break;
                }
            }
            if (i != 3 && i != 4)
            {
                BingGridViewRun();
            }
        }

        private static void createXml()
        {
            lock (WeightSystem.syncRoot)
            {
                WeightSystem.myst1.WriteXml(Path.Combine(Application.StartupPath, "UserOrderWeightData.xml"));
            }
        }

        private static void createPackagingXml()
        {
            lock (PackagingSystem.syncRoot)
            {
                PackagingSystem.myst1.WriteXml(Path.Combine(Application.StartupPath, "UserPackagingData.xml"));
            }
        }
        #endregion

        #region 列表样式
        private string DGVStyleFile(string name)
        {
            return wfp.classlibrary.WFPConfig.Login_Usr == "" ? "" : TALVENO.Helper.ZendazoPublic.GetConfigPath() + name + "_列样式.xml";
        }

        /// <summary>
        /// 保存列的显示顺序和宽度
        /// </summary>
        private void SaveDGVStyle(string name, DataGridView dgv)
        {
            DataTable dt = new DataTable("列样式");
            dt.Columns.Add("列名", typeof(string));
            dt.Columns.Add("显示序号", typeof(int));
            dt.Columns.Add("显示宽度", typeof(int));
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                dt.Rows.Add(c.Name, c.DisplayIndex, c.Width);
            }
            dt.WriteXml(DGVStyleFile(name), XmlWriteMode.WriteSchema);
        }

        private void LoadDGVStyle(string name, DataGridView dgv)
        {
            string file = DGVStyleFile(name);
            if (!File.Exists(file)) return;
            DataTable dt = new DataTable();
            dt.ReadXml(file);
            dgv.ColumnDisplayIndexChanged -= dbwieghtinfo_ColumnDisplayIndexChanged;
            foreach (DataRow row in dt.Select("", "显示序号"))
            {
                DataGridViewColumn c = dgv.Columns[row["列名"].ToString()];
                if (c == null) continue;
                c.DisplayIndex = Math.Min(Convert.ToInt32(row["显示序号"]), dgv.Columns.Count - 1);
                c.Width = Convert.ToInt32(row["显示宽度"]);
            }
            dgv.ColumnDisplayIndexChanged += dbwieghtinfo_ColumnDisplayIndexChanged;
        }
        #endregion

        #region 提示
        /// <summary>
        /// 状态标签:i 为1显示绿色(成功),0显示红色
        /// </summary>
        private void setLabMsgtext(LabelControl label, int i, string msg)
        {
            label.ForeColor = i == 1 ? Color.Green : Color.Red;
            label.Text = msg;
            if (isTianKuang && i == 0)
            {
                MessageBox.Show(msg, "提示");
            }
        }

        private void SetLableRedInfo(LabelControl label, int i, string msg)
        {
            label.ForeColor = Color.Red;
            label.Text = msg;
        }

        /// <summary>
        /// 称重成功("right")播放正确提示音,否则播放错误提示音
        /// </summary>
        private void BGSetOrderWeight(string result)
        {
            int sound = result == "right" ? iRightVoiceFlag : ErrorVoiceflag;
            Thread play = new Thread(() => { try { Audio.PlaySysSound(sound); } catch { } });
            play.IsBackground = true;
            play.Start();
        }
        #endregion
    }
}
