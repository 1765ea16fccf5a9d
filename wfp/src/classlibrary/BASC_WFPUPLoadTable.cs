/*
 * A user control that pairs a read-only text box with an open button. It lets the user pick a
 * local table file, passes its bytes through DataCtrl.ZipByte to
 * WFPWS_DataSource.WFP_SYS_UploadTable, and shows the returned table name as its Text. That text
 * change pushes the name into the first data binding, and PerformValidate checks it against
 * Mustable. Mouse handlers on the text box drag or edge-resize the control when AccessibleName is
 * set, and the Resize handler keeps the width within 100 to 255. Label properties and location or
 * size changes call Utility.LayoutLabel so attached labels follow the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using wfp.Server;
using WFPPublic;

namespace wfp.classlibrary
{
    ///<summary>
    ///功能:上传表格自定义控件
    ///</summary>
    public partial class BASC_WFPUPLoadTable : UserControl, IValidateable, IWFPCtrlApp
    {
        #region 字段及属性

        /// <summary>
        /// Width in pixels of the zone inside each edge where MousePointPosition reports a resize
        /// position instead of a drag.
        /// </summary>
        private const int Band = 5;
        
        /// <summary>
        /// Floor applied after each drag step in MyMouseMove; setting Width there raises Resize,
        /// whose floor of 100 takes effect first, so this value never decides the width.
        /// </summary>
        private const int MinWidth = 10;

        /// <summary>
        /// Height floor for drag steps; no other handler limits height, so this is the only lower
        /// bound on it.
        /// </summary>
        private const int MinHeight = 10; 

        private TextBox Txt_MyFileName;

        private Button Btn_MyUpload;

        /// <summary>
        /// Handed unchanged to OpenFileDialog.Filter in DoneUpload; the constructor replaces this
        /// default with its FileFilter argument.
        /// </summary>
        private string File_Filter = "*.csv,*.xls,*.xlsx"; 

        /// <summary>
        /// The button keeps this fixed width at the right edge and the text box takes the rest;
        /// both children use Btn_Height as their height.
        /// </summary>
        private int Btn_width = 40; 

        private int Btn_Height = 20;
        //是否重新命名存储(否则以原始文件名存储)
        private bool Re_Name=false; 

        /// <summary>
        /// One tooltip instance shared by both child controls in ToolTipsInfo.
        /// </summary>
        ToolTip ToolTip_Info = new ToolTip();

        ///<summary>
        ///鼠标指针位置设置
        ///</summary>
        private enum  EnumMousePointPosition
        {
            MouseSizeNone, //无指示
            MouseSizeRight,// 在控件右边框
            MouseSizeLeft,// 在控件左边框
            MouseSizeBottom,// 在控件下
            MouseSizeTop, //在控件上
            MouseSizeTopLeft,//控件左上角
            MouseSizeTopRight,//控件右上角
            MouseSizeBottomLeft, //控件左下角
            MouseSizeBottomRight, //在控件右下角
            MouseDrag, //鼠标可拖动
        }

        /// <summary>
        /// Set on each plain mouse move over the text box and read while the left button is held,
        /// so the zone found before pressing governs the whole drag.
        /// </summary>
        private  EnumMousePointPosition m_MousePointPosition;

        /// <summary>
        /// Pointer position at button-down, kept fixed for the whole drag; used for moves and for
        /// the left and top edges, where the control itself shifts and the pointer stays near this
        /// local point.
        /// </summary>
        private Point p; 

        /// <summary>
        /// Also set at button-down, but moved on after each step for right and bottom edges, where
        /// the origin stays put and each delta must be taken from the previous event.
        /// </summary>
        private Point p1; 
        /// <summary>
        /// 自定义控件的Text（文件名）
        /// </summary>
        public string Text
        {
            get
            {
                return Txt_MyFileName.Text;
            }
            set
            {
                Txt_MyFileName.Text = value;
            }
        }
        #endregion
        #region 公共方法

        /// <summary>
        /// Negative MaxLength becomes 100, then width is clamped to 100..255 and height fixed at
        /// Btn_Height; e.g. MaxLength 300 gives a 255-wide control with a 215-wide text box and the
        /// button at x 215, and -5 gives 100 wide with a 60-wide box. Handlers are attached after
        /// the initial size is set, so that first sizing does not run CtrlResize.
        /// </summary>
        public BASC_WFPUPLoadTable(int MaxLength, string FileFilter, bool ReName)
        {
            File_Filter = FileFilter;
            Re_Name = ReName;
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            Size p = new Size(MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength, Btn_Height);
            this.Size = p;
            p.Width = p.Width - Btn_width;

            Txt_MyFileName = new TextBox();
            Txt_MyFileName.Location = new Point(0, 0);
            Txt_MyFileName.Size = p;
            Txt_MyFileName.Name = "Txt_MyFileTableName";
            Txt_MyFileName.TextChanged += new EventHandler(FileNameChanged );
            // Read-only, so the name changes only through an upload or the Text setter, either of
            // which raises FileNameChanged when the value differs.
            Txt_MyFileName.ReadOnly = true;

            Btn_MyUpload = new Button();
            Btn_MyUpload.Location = new Point(p.Width, 0);
            Btn_MyUpload.Size = new Size(Btn_width, Btn_Height);
            Btn_MyUpload.Name = "Btn_MyUploadTable";
            Btn_MyUpload.Text = "打开";

            this.Move += new EventHandler(CtrlMove);
            this.Resize += new EventHandler(CtrlResize);
            this.ForeColorChanged += new EventHandler(CtrlForeColorChanged);
            this.BackColorChanged += new EventHandler(CtrlBackColorChanged);


            this.Controls.Add(this.Txt_MyFileName);
            this.Controls.Add(this.Btn_MyUpload);
            // Drag and resize handling is wired to the text box rather than the control, so e.X
            // and e.Y are text-box coordinates; these match control coordinates because the box
            // sits at 0,0.
            this.Txt_MyFileName.MouseMove += new MouseEventHandler(MyMouseMove);
            this.Txt_MyFileName.MouseDown += new MouseEventHandler(MyMouseDown);
            this.Txt_MyFileName.MouseLeave += new EventHandler(MyMouseLeave);
            this.Btn_MyUpload.Click += new EventHandler(DoneUpload);

        }

        /// <summary>
        /// Runs on the button click: opens the dialog owned by the main form, reads the whole file,
        /// splits off the extension, uploads and reports the outcome. The wait cursor is restored
        /// at the end whether the dialog was cancelled, the upload succeeded or the upload threw.
        /// </summary>
        private void DoneUpload(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            OpenFileDialog oFileDialog = new OpenFileDialog();
            oFileDialog.Filter = File_Filter;
            DialogResult rs = oFileDialog.ShowDialog(WFPPublic.Utility.AppMainform);
            if (rs == DialogResult.OK)
            {
                string err;
                try
                {
                    // FileShare.ReadWrite lets this handle coexist with other handles that hold
                    // read or write access to the same file.
                    FileStream fs = new FileStream(oFileDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] fb = new byte[fs.Length];
                    BinaryReader br = new BinaryReader(fs);
                    br.Read(fb, 0, fb.Length);
                    fs.Close();
                    string pfilename = "";
                    // The text after the last dot is the type; e.g. C:\data\a.b.xlsx gives ptype
                    // xlsx and, without renaming, pfilename C:\data\a.b, the full path minus the
                    // dot and extension. With Re_Name true the name stays empty.
                    string[] ptmpname = oFileDialog.FileName.Split('.');
                    string ptype = ptmpname[ptmpname.Length - 1];
                    if (!Re_Name)
                    {
                        pfilename = oFileDialog.FileName.Substring(0, oFileDialog.FileName.Length - ptype.Length - 1);
                    }
                    // The returned name is shown even when err is set, so the text and its binding
                    // change before the outcome is reported.
                    string tbName=WFPWS_DataSource.WFP_SYS_UploadTable(DataCtrl.ZipByte(fb), pfilename, ptype, out err);
                    Txt_MyFileName.Text = tbName;
                    if (string.IsNullOrEmpty(err))
                    {
                        System.Windows.Forms.MessageBox.Show("文件上传成功!");
                    }
                    else 
                    {
                        Utility.ShowMessage(string.Format("文件上传失败或文件数据有误！\r\n问题详情:{0}", err), "文件上传", 2);
                    }
                }
                catch (System.Exception ex)
                {
                    // An inner exception's message is shown as is; otherwise a message about the
                    // file being used by another process is replaced by a hint to close the
                    // program holding it.
                    if (ex.InnerException != null)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("文件上传失败!\r\n问题详情：{0}", ex.InnerException.Message), "文件上传发生错误");
                    }
                    else
                    {
                        if (ex.Message.Contains("正由另一进程使用"))
                        {
                            err = "请确认上传的文件是否已经打开，或者正被其他的程序使用,关闭相关程序后重试";
                        }
                        else
                        {
                            err = ex.Message;
                        }
                        System.Windows.Forms.MessageBox.Show(string.Format("文件上传失败!\r\n问题详情：{0}", err), "文件上传发生错误");

                    }
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// WriteValue pushes the new name into the first binding's data source at once instead of
        /// waiting for validation; any further bindings are not written.
        /// </summary>
        private void FileNameChanged(object sender, System.EventArgs e)
        {
            if (this.DataBindings.Count > 0)
            {
                this.DataBindings[0].WriteValue();
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// Each resize, including those raised by the drag code, clamps width to 100..255 and
        /// recomputes child layout; e.g. width 300 becomes 255, with a 215-wide text box and the
        /// button at x 215. Setting Width here raises Resize again, which then finds the width in
        /// range.
        /// </summary>
        private void CtrlResize(object sender, System.EventArgs e)
        {
            //自定义控件的大小不允许超出限定范围
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Width > 255)
            {
                this.Width = 255;
            }
            Txt_MyFileName.Location = new Point(0, 0);
            Txt_MyFileName.Size = new Size(this.Width - Btn_width, Btn_Height);
            Btn_MyUpload.Location = new Point(this.Width - Btn_width, 0);
            Btn_MyUpload.Size = new Size(Btn_width, Btn_Height);
        }

        private void CtrlMove(object sender, System.EventArgs e)
        {
            this.Location = this.Location;
        }

        /// <summary>
        /// Only the text box follows the control's colours; the button keeps its own.
        /// </summary>
        private void CtrlForeColorChanged(object sender, System.EventArgs e)
        {
            this.Txt_MyFileName.ForeColor = this.ForeColor;
        }

        private void CtrlBackColorChanged(object sender, System.EventArgs e)
        {
            this.Txt_MyFileName.BackColor = this.BackColor;
        }

        #endregion
        #region IWFPCtrlApp 接口函数

        WFPCtrlApp _appCtrl;
        /// <summary>
        /// Created on first read when unset or set to null, so the getter never returns null.
        /// </summary>
        public WFPCtrlApp appCtrl
        {
            get
            {
                if (this._appCtrl == null)
                {
                    this._appCtrl = new WFPCtrlApp();
                }
                return this._appCtrl;
            }
            set
            {
                this._appCtrl = value;
            }
        }

        #endregion
        #region IWFPCtrlApp 成员设置
        ///<summary>
        /// 判断是否移入字段,并显示说明内容(ToolTips)
        ///</summary>
        public void ToolTipsInfo()
        {
            // Tips is read at call time, so this has to run again after Tips changes for the
            // tooltips to show the new text.
            ToolTip_Info.SetToolTip(this.Btn_MyUpload, this.Tips);
            ToolTip_Info.SetToolTip(this.Txt_MyFileName, this.Tips);
        }

        #endregion 
        #region 窗体内部事件

        ///<summary>
        ///鼠标按下的处理
        ///</summary>
        private void MyMouseDown(object sender, MouseEventArgs e)
        {
            p.X = e.X;
            p.Y = e.Y;
            p1.X = e.X;
            p1.Y = e.Y;
        }

        private void MyMouseLeave(object sender, EventArgs e)
        {
            // After this reset, a left-button move that comes before any plain move leaves the
            // control unchanged, since no case in the drag switch matches MouseSizeNone.
            m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Arrow;
        }

        ///<summary>
        ///获取鼠标指针的位置
        ///</summary>
        private static EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if (e.X >= -Band | e.X <= size.Width | e.Y >= -Band | e.Y <= size.Height)
            {
                if (e.X < Band)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    else
                    {
                        if (e.Y > -Band + size.Height)
                        {
                            return EnumMousePointPosition.MouseSizeBottomLeft;
                        }
                        else
                        {
                            return EnumMousePointPosition.MouseSizeLeft;
                        }
                    }
                }
                else
                {
                    if (e.X > -Band + size.Width)
                    {
                        if (e.Y < Band)
                        {
                            return EnumMousePointPosition.MouseSizeTopRight;
                        }
                        else
                        {
                            if (e.Y > -Band + size.Height)
                            {
                                return EnumMousePointPosition.MouseSizeBottomRight;
                            }
                            else
                            {
                                return EnumMousePointPosition.MouseSizeRight;
                            }
                        }
                    }
                    else
                    {
                        if (e.Y < Band)
                        {
                            return EnumMousePointPosition.MouseSizeTop;
                        }
                        else
                        {
                            if (e.Y > -Band + size.Height)
                            {
                                return EnumMousePointPosition.MouseSizeBottom;
                            }
                            else
                            {
                                return EnumMousePointPosition.MouseDrag;
                            }
                        }
                    }
                }
            }
            return EnumMousePointPosition.MouseSizeNone;
        }

        /// <summary>
        /// Without the left button it only records the zone and sets the matching cursor; with the
        /// button held it applies the pointer delta for the recorded zone to this control. It does
        /// nothing while AccessibleName is null or empty.
        /// </summary>
        private void MyMouseMove(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.AccessibleName) == true)
                return;
            Control sender1 = this as Control;
            if (e.Button == MouseButtons.Left)
            {
                EnumMousePointPosition b = m_MousePointPosition;
                switch (b)
                {
                    case EnumMousePointPosition.MouseDrag:
                        // The pointer is read relative to the control being moved, so e.X minus
                        // p.X is the shift still owed; e.g. a press at x 50 and a move to 55 adds
                        // 5 to Left, after which the same screen point reads 50 again and the
                        // delta is zero.
                        sender1.Left = sender1.Left + (e.X - p.X);
                        sender1.Top = sender1.Top + (e.Y - p.Y);
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        // Bottom and right edges keep the origin, so the delta is taken against
                        // the previous event and p1 is moved on; e.g. p1.Y 10 and e.Y 14 adds 4 to
                        // Height and sets p1.Y to 14.
                        sender1.Height = sender1.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        sender1.Width = sender1.Width + (e.X - p1.X);
                        sender1.Height = sender1.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        sender1.Width = sender1.Width + (e.X - p1.X);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        // Top and left edges move the origin with the pointer, so the offset from
                        // the fixed press point both shifts the edge and shrinks the opposite size
                        // by the same amount.
                        sender1.Top = sender1.Top + (e.Y - p.Y);
                        sender1.Height = sender1.Height - (e.Y - p.Y);
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        sender1.Left = sender1.Left + (e.X - p.X);
                        sender1.Width = sender1.Width - (e.X - p.X);
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        sender1.Left = sender1.Left + (e.X - p.X);
                        sender1.Width = sender1.Width - (e.X - p.X);
                        sender1.Height = sender1.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        sender1.Top = sender1.Top + (e.Y - p.Y);
                        sender1.Width = sender1.Width + (e.X - p1.X);
                        sender1.Height = sender1.Height - (e.Y - p.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        sender1.Left = sender1.Left + (e.X - p.X);
                        sender1.Top = sender1.Top + (e.Y - p.Y);
                        sender1.Width = sender1.Width - (e.X - p.X);
                        sender1.Height = sender1.Height - (e.Y - p.Y);
                        break;
                }
                // Applied after the switch, so a step that pulls height to 4 is raised back to 10.
                if (sender1.Width < MinWidth)
                {
                    sender1.Width = MinWidth;
                }
                if (sender1.Height < MinHeight)
                {
                    sender1.Height = MinHeight;
                }
            }
            else
            {
                // Opposite corners share a cursor shape: top-left with bottom-right, and top-right
                // with bottom-left.
                m_MousePointPosition = MousePointPosition(sender1.Size, e);
                switch (m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        this.Cursor = Cursors.Arrow;
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        this.Cursor = Cursors.SizeAll;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                }
            }
        }
        #endregion

        #region IValidateable 成员

        /// <summary>
        /// Plain storage behind the IValidateable properties; of these, only Mustable and Tips are
        /// read elsewhere in this class.
        /// </summary>
        bool m_Mustable;
        string m_Regex;
        string m_Tips;
        string m_Descript;

        ///<summary>
        ///控制输入字段是否允许为空
        ///</summary>
        public bool Mustable
        {
            get
            {
                return m_Mustable;
            }
            set
            {
               m_Mustable=value;
            }
        }
        ///<summary>
        ///输入内容格式描述
        ///</summary>
        public string Regex
        {
            get
            {
                return m_Regex;
            }
            set
            {
                m_Regex=value;
            }
        }
        ///<summary>
        ///录入提示
        ///</summary>
        public string Tips
        {
            get
            {
                return m_Tips;
            }
            set
            {
                m_Tips=value;
            }
        }
        ///<summary>
        ///字段说明
        ///</summary>
        public string Descript
        {
            get
            {
                return m_Descript;
            }
            set
            {
                m_Descript=value;
            }
        }
        #endregion

        #region IValidateable 成员

        System.Windows.Forms.Label m_Label;
        ///<summary>
        ///指定窗体对象用来显示字段中文名
        ///</summary>
        public System.Windows.Forms.Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                // Each label-related setter stores the value first and then calls
                // Utility.LayoutLabel, so the layout sees the new value.
                m_Label = value;
                Utility.LayoutLabel(this, false);
            }
        }

        LableLayout m_Layout;
        ///<summary>
        ///标签的布局位置
        ///</summary>
        public LableLayout LabelLayout
        {
            get
            {
                return m_Layout; 
            }
            set
            {
                m_Layout = value;
                Utility.LayoutLabel(this, false);
            }
        }

        bool m_AutoLayoutLable = false;
        ///<summary>
        ///自动调整文本
        ///</summary>
        public bool AutoLayoutLabel
        {
            get
            {
                return m_AutoLayoutLable; 
            }
            set
            {
                m_AutoLayoutLable = value;
                Utility.LayoutLabel(this, false);
            }
        }

        System.Windows.Forms.Label m_TitleLabel;
        ///<summary>
        ///显示标题
        ///</summary>
        public System.Windows.Forms.Label OwnedTitle
        {
            get
            {
                return m_TitleLabel;
            }
            set
            {
                m_TitleLabel = value;
                Utility.LayoutLabel(this, false);
            }
        }

        #endregion

        #region ICtrlApp 成员

        ///<summary>
        ///执行检验判断
        ///</summary>
        public ValidatedType PerformValidate()
        {
            // Only a required control with an empty name fails; a control that is not required
            // passes even when empty.
            if (this.m_Mustable)
            {
                if (string.IsNullOrEmpty(Txt_MyFileName.Text))
                {
                    return ValidatedType.MustNull;
                }
                else
                {
                    return ValidatedType.Pass;
                }
            }
            else
            {
                return ValidatedType.Pass;
            }
        }

        /// <summary>
        /// 设置为只读,禁用上传按钮
        /// </summary>
        public void SetReadOnly()
        {
            // Only the button needs disabling, because the text box is already read-only.
            this.Btn_MyUpload.Enabled = false;
        }
        #endregion

        #region 控件事件重写
        /// <summary>
        /// Laying out the labels again on each move or size change keeps them attached to the
        /// control, including during a drag or resize.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Utility.LayoutLabel(this, false);
        }
        #endregion

    }
}
