/*
 * This control pairs a read-only text box with an "Open" button. Clicking the button lets the user
 * pick a file, reads the whole file into memory and sends it to WFPWS_DataSource.WFP_SYS_Upload,
 * then puts the returned name in the text box, which pushes the value into the control's first
 * data binding. Through IValidateable it reports empty text on a required field, and it re-runs
 * WFPPublic.Utility.LayoutLabel whenever its location, size or label settings change. Mouse
 * handlers on the text box let the left button move or resize the control, and CtrlResize keeps
 * the width between 100 and 255 and lays out both children again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WFPPublic;
using wfp.Server;
namespace wfp.classlibrary
{
    public class BASC_WFPUPLoad : UserControl,IValidateable,IWFPCtrlApp
    {
        /// <summary>
        /// Btn_Height is also the control's height, so the text box and the button share one row of
        /// this many pixels.
        /// </summary>
        private int Btn_width = 40;
        private int Btn_Height = 20;
        private System.Windows.Forms.ToolTip ToolTip_Info = new ToolTip();
        /// <summary>
        /// A point within this many pixels of an edge counts as that border in MousePointPosition.
        /// For example, at width 150 any X above 145 is the right edge.
        /// </summary>
        private const int Band = 5;//可拖拽边线的宽度
        private const int MinWidth = 10;//控件拖拽后最小宽度10
        /// <summary>
        /// MyMouseMove applies this floor after each left-button step. Any width change also goes
        /// through CtrlResize's 100 to 255 clamp.
        /// </summary>
        private const int MinHeight = 10;//控件拖拽后最小高度10
        private System.Windows.Forms.TextBox Txt_MyFileName;
        private System.Windows.Forms.Button Btn_MyUpload;
        /// <summary>
        /// Assigned straight to OpenFileDialog.Filter, so it must use that property's
        /// "text|pattern" format.
        /// </summary>
        private String File_Filter;
        /// <summary>
        /// When false, the chosen path without its extension is sent as the upload name. When true,
        /// an empty name is sent.
        /// </summary>
        private Boolean Re_Name = false;
        /// <summary>
        /// Set only while hovering with no left button pressed, and read during a left-button drag.
        /// So the zone under the cursor before the press decides whether the control moves or
        /// resizes.
        /// </summary>
        private EnumMousePointPosition m_MousePointPosition;
        private Point p = new Point();
        /// <summary>
        /// p keeps the press point for moves and for the top and left edges. Those change Left or
        /// Top, which shifts the text box under the cursor, so offsets stay relative to the press.
        /// p1 is advanced after each step for the bottom and right edges, where the origin stays
        /// still and the cursor keeps drifting.
        /// </summary>
        private Point p1 = new Point();

        /// <summary>
        /// Created lazily by the appCtrl getter when nothing has been assigned.
        /// </summary>
        private WFPCtrlApp _appCtrl = null;
        public BASC_WFPUPLoad(int MaxLength,String FileFilter,Boolean ReName)
		{
            // InitializeComponent sets a 150 by 27 size, and the sizing below overwrites it, so
            // this call must come first.
            this.InitializeComponent();

            this.File_Filter = FileFilter;
            this.Re_Name = ReName;

            // A negative MaxLength becomes 100, and the width is then held to 100..255. So 50
            // gives 100, 300 gives 255, and 180 stays 180.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            Size newsize = new Size(MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength, this.Btn_Height);
            this.Size = newsize;

            // The text box gets what is left after the 40-pixel button. With width 180 the box is
            // 140 wide and the button starts at X = 140.
            newsize.Width = newsize.Width - this.Btn_width;
            //属性添加事件
            this.Txt_MyFileName = new TextBox();
            this.Txt_MyFileName.Location = new System.Drawing.Point(0, 0);
            this.Txt_MyFileName.Size = newsize;
            this.Txt_MyFileName.Name = "Txt_MyFileName";
            // Each text change, whether from an upload or the Text setter, writes through to the
            // first data binding.
            this.Txt_MyFileName.TextChanged += new EventHandler(FileNameChanged);
            // Read-only, so only DoneUpload or code setting Text can change the file name.
            this.Txt_MyFileName.ReadOnly = true;

            this.Btn_MyUpload = new Button();
            this.Btn_MyUpload.Location = new System.Drawing.Point(newsize.Width, 0);
            this.Btn_MyUpload.Size = new System.Drawing.Size(this.Btn_width, this.Btn_Height);
            this.Btn_MyUpload.Name = "Btn_MyUpload";
            this.Btn_MyUpload.Text = "打开";
           
            //宿主
            this.Move += new EventHandler(CtrlMove);
            // Resize is hooked after Size was set above, so the constructor's own sizing does not
            // run CtrlResize.
            this.Resize += new EventHandler(CtrlResize);
            this.ForeColorChanged += new EventHandler(CtrlForeColorChanged);
            this.BackColorChanged += new EventHandler(CtrlBackColorChanged);

            //Me
            this.Controls.Add(this.Txt_MyFileName); 
            this.Controls.Add(this.Btn_MyUpload); 

            // Mouse events are taken from the text box. It sits at (0,0), so its coordinates match
            // the control's over the box area.
            this.Txt_MyFileName.MouseMove += new MouseEventHandler(MyMouseMove);
            this.Txt_MyFileName.MouseDown += new MouseEventHandler(MyMouseDown);
            this.Txt_MyFileName.MouseUp += new MouseEventHandler(Txt_MyFileName_MouseUp);
            this.Txt_MyFileName.MouseLeave += new EventHandler(MyMouseLeave);
            this.Btn_MyUpload.Click += new EventHandler(DoneUpload);

        }

        /// <summary>
        /// Runs on the button's Click: it picks a file, uploads its bytes and shows the returned
        /// name. Failures from reading or uploading are caught here and shown in a message box.
        /// </summary>
        private void DoneUpload(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog(); 
            openFileDialog.Filter = this.File_Filter;

            // The dialog is owned by WFPPublic.Utility.AppMainform. Nothing happens unless the
            // user confirms with OK.
            DialogResult result = openFileDialog.ShowDialog(WFPPublic.Utility.AppMainform);
            if (result == DialogResult.OK)
            {
                String ResultMessage; 
                try
                {
                    System.IO.FileStream _FileStream = new System.IO.FileStream(openFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // The buffer is sized to the whole file length, so the entire file is held in
                    // memory before upload.
                    byte[] myByte = new byte[_FileStream.Length];
                    System.IO.BinaryReader _BinaryReader = new System.IO.BinaryReader(_FileStream); 
                     _BinaryReader.Read(myByte, 0, myByte.Length);
                     _FileStream.Close(); 

                    String FileName=""; 
                    string[] myFile_c = openFileDialog.FileName.Split('.');
                    // The extension is the text after the last dot of the full path. For
                    // "C:\d\a.b.txt" it is "txt".
                    string myExt = myFile_c[myFile_c.Length - 1];
                    if (!this.Re_Name)
                    {
                        // This drops the extension and its dot, so "C:\d\a.b.txt" becomes
                        // "C:\d\a.b".
                        FileName = openFileDialog.FileName.Substring(0, openFileDialog.FileName.Length - myExt.Length - 1);
                    }
                    
                    // The bytes go through DataCtrl.ZipByte before sending. ResultMessage comes
                    // back as an out value and decides which message is shown.
                    String ReturnFileName = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(myByte), FileName,myExt,out ResultMessage);

                    // The returned name is shown whether or not ResultMessage reports an error.
                    // Setting it also runs FileNameChanged.
                    this.Txt_MyFileName.Text = ReturnFileName;

                    // An empty or null ResultMessage means the upload succeeded.
                    if (String.IsNullOrEmpty(ResultMessage))
                    {
                        MessageBox.Show("文件上传成功!");                  
                    }
                    else
                    {
                        WFPPublic.Utility.ShowMessage(string.Format("文件上传失败!\r\n{0}", ResultMessage), "文件上传", MessageIcon.Warning);
                    }
                     
                } catch (Exception Exc)
                {
                    // When there is an inner exception, its message is shown instead of the outer
                    // one.
                    if (Exc.InnerException != null)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("文件上传失败!\r\n问题详情：{0}", Exc.InnerException.Message),
                    "文件上传发生错误");
                    }
                    else
                    {                                            
                        // This matches the localized "used by another process" text of a
                        // file-in-use error and replaces it with a hint to close the program
                        // holding the file.
                        if (Exc.Message.Contains("正由另一进程使用"))
                        {
                            ResultMessage = "请确认上传的文件是否已经打开，或者正被其他的程序使用,关闭相关程序后重试";
                        }
                        else
                        {
                            ResultMessage = Exc.Message;
                        }
                        System.Windows.Forms.MessageBox.Show(string.Format("文件上传失败!\r\n问题详情：{0}", ResultMessage),
                    "文件上传发生错误");
                    }
                    
                }
               
                
            }

        }
        /// <summary>
        /// Reads and writes the text box rather than the control's own text. Since it is not an
        /// override, it hides Control.Text, so callers holding a plain Control reference get the
        /// base property.
        /// </summary>
        public String Text
        {
            get
            {
                return this.Txt_MyFileName.Text;
            }
            set
            {
                this.Txt_MyFileName.Text=value;
            }
        }
        /// <summary>
        /// Both children get the same tooltip, taken from Tips at call time. So Tips must be set
        /// before calling this, and the call must be repeated after Tips changes.
        /// </summary>
        public void ToolTipInfo()
        {
            this.ToolTip_Info.SetToolTip(this.Txt_MyFileName, this.Tips);
            this.ToolTip_Info.SetToolTip(this.Btn_MyUpload, this.Tips);
        }


        #region IWFPCtrlApp 成员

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
        /// <summary>
        /// Only the first entry in DataBindings is written. Other bindings are not pushed from
        /// here.
        /// </summary>
        private void FileNameChanged(object sender, EventArgs e)
        {
            if (this.DataBindings.Count > 0)
            {
                this.DataBindings[0].WriteValue();
            }
        }

        /// <summary>
        /// A width outside 100..255 is clamped. Setting Width inside this handler raises Resize
        /// again, and the second pass finds the width in range. The children are then placed again:
        /// the text box fills the width minus 40, and the button sits at the right end.
        /// </summary>
        private void CtrlResize(object sender, EventArgs e)
        {
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Width > 255)
            {
                this.Width = 255;
            }
            this.Txt_MyFileName.Location = new System.Drawing.Point(0, 0);
            this.Txt_MyFileName.Size = new Size(this.Width - this.Btn_width, this.Btn_Height);
            this.Btn_MyUpload.Location = new System.Drawing.Point(this.Width - this.Btn_width, 0);
            this.Btn_MyUpload.Size = new System.Drawing.Size(this.Btn_width, this.Btn_Height);
        }

        private void CtrlMove(object sender, EventArgs e)
        {
            this.Location = this.Location;
        }
        /// <summary>
        /// Colors are forwarded only to the text box. The button keeps its own.
        /// </summary>
        private void CtrlForeColorChanged(object sender, EventArgs e)
        {
            Txt_MyFileName.ForeColor = this.ForeColor;
        }

        private void CtrlBackColorChanged(object sender, EventArgs e)
        {
            Txt_MyFileName.BackColor = this.BackColor;
        }

        /// <summary>
        /// Records the press point in both p and p1. It sets the field m_AutoLayoutLable directly,
        /// so unlike the AutoLayoutLabel setter it does not call LayoutLabel. Mouse-up clears it
        /// again.
        /// </summary>
        private void MyMouseDown(object sender, MouseEventArgs e)
        {
            this.p.X = e.X;
            this.p.Y = e.Y;
            this.p1.X = e.X;
            this.p1.Y = e.Y;

            if (e.Button == MouseButtons.Left && (!this.m_AutoLayoutLable))
            {
                this.m_AutoLayoutLable=true;
            }
        }
        private void Txt_MyFileName_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.m_AutoLayoutLable)
            {
                this.m_AutoLayoutLable = false;
            }
        }
        private void MyMouseLeave(object sender, EventArgs e)
        {
            // Resetting the zone makes a later left-button move fall into the switch's default
            // case, so nothing moves until the cursor hovers again.
            this.m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Arrow;
        }
        /// <summary> 
        /// 根据鼠标的位置判断鼠标所在控件的什么位置 
        /// </summary> 
        /// <param name="size">控件大小</param> 
        /// <param name="e">鼠标事件</param> 
        /// <returns>返回鼠标指针在控件上的位置（什么也不是，内部和边框左、上、右、下、左上、右上、左下、右下）</returns> 
        private static EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if (e.X >= -Band | e.X <= size.Width | e.Y >= -Band | e.Y <= size.Height)
            {
                // The left column (X < 5) and right column (X > width - 5) are checked first, then
                // the top and bottom strips, and anything else counts as the inside. For a 150 by
                // 20 control, (2,10) gives Left, (148,18) gives BottomRight, (70,3) gives Top and
                // (70,10) gives MouseDrag.
                if (e.X < Band)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;// 左上角  
                    }
                    if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;// 左下角  
                    }
                    return EnumMousePointPosition.MouseSizeLeft;// 左边  
                }

                if (e.X > -Band + size.Width)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;// 右上角  
                    }
                    if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;// 右下角  
                    }
                    return EnumMousePointPosition.MouseSizeRight;// 右边  
                }
                if (e.Y < Band)
                {
                    return EnumMousePointPosition.MouseSizeTop;// 上边  
                }
                if (e.Y > -Band + size.Height)
                {
                    return EnumMousePointPosition.MouseSizeBottom;// 下边  
                }
                return EnumMousePointPosition.MouseDrag;// 控件内部  
            }
            return EnumMousePointPosition.MouseSizeNone;// 控件外部  
        } 
        /// <summary> 
        /// 鼠标移动事件，完成控件的拖拽 
        /// </summary> 
        private void MyMouseMove(object sender, MouseEventArgs e)
        {
            // Moving and resizing work only while AccessibleName holds text. Otherwise even the
            // cursor shape is left alone.
            if (String.IsNullOrEmpty(this.AccessibleName))
            { return; }
            Control Sender = this;

            if (e.Button == MouseButtons.Left)// 按着左键拖动控件  
            {
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag:// 拖动控件内部，改变控件的left、top属性来实现控件的移动  
                        // For example, pressing at X = 30 and moving to 35 adds 5 to Left. The box
                        // moves under the cursor, so the next event again reads near 30, which is
                        // why p is not advanced.
                        Sender.Left += e.X - this.p.X;// 非常简单的移动算法  
                        Sender.Top += e.Y - this.p.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        // The bottom edge grows by the change since the last event, and p1 then
                        // follows the cursor.
                        Sender.Height += e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        Sender.Width += e.X - this.p1.X;
                        Sender.Height += e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        Sender.Width += e.X - this.p1.X;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        Sender.Top += e.Y - this.p.Y;
                        // Top moves by the offset and Height shrinks by the same amount, which
                        // keeps the bottom edge in place.
                        Sender.Height -= e.Y - this.p.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        Sender.Left += e.X - this.p.X;
                        // Left moves by the offset and Width shrinks by the same amount, which
                        // keeps the right edge in place.
                        Sender.Width -= e.X - this.p.X;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        Sender.Left += e.X - this.p.X;
                        Sender.Width -= e.X - this.p.X;
                        Sender.Height += e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        Sender.Top += e.Y - this.p.Y;
                        Sender.Width += e.X - this.p1.X;
                        Sender.Height -= e.Y - this.p.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        Sender.Left += e.X - this.p.X;
                        Sender.Top += e.Y - this.p.Y;
                        Sender.Width -= e.X - this.p.X;
                        Sender.Height -= e.Y - this.p.Y;
                        break;
                    default:
                        break;
                }
                // Applied after every drag step, so no edge drag can make the control smaller than
                // the minimum.
                if (Sender.Width < MinWidth)
                {
                    Sender.Width = MinWidth;
                }
                if (Sender.Height < MinHeight)
                {
                    Sender.Height = MinHeight;
                }
            }
            else// 没有按着鼠标左键移动鼠标，改变鼠标的形状  
            {
                // With no left button pressed, the zone is found again on each move and the cursor
                // shape is chosen from it.
                this.m_MousePointPosition = MousePointPosition(Sender.Size, e);
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        this.Cursor = Cursors.Arrow;// normal pointer  
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        this.Cursor = Cursors.SizeAll; // 4 directions sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        this.Cursor = Cursors.SizeNS;// vertical sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        this.Cursor = Cursors.SizeWE;// horizontal sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        this.Cursor = Cursors.SizeNESW;// diagonal sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        this.Cursor = Cursors.SizeNWSE;// diagonal sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        this.Cursor = Cursors.SizeNWSE;// diagonal sizing pointer  
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        this.Cursor = Cursors.SizeNESW;// diagonal sizing pointer  
                        break;
                    default:
                        break;
                }
            }
        }
        #region IValidateable 成员

        /// <summary>
        /// When true, PerformValidate reports an empty file name.
        /// </summary>
        private Boolean m_Mustable = false;
        /// <summary>
        /// 控件的必输性
        /// </summary>
        public Boolean Mustable
        {
            get
            {
                return this.m_Mustable;
            }
            set
            {
                this.m_Mustable = value;
            }
        }



        /// <summary>
        /// Only stored and returned. PerformValidate in this class does not use it.
        /// </summary>
        String m_Regex;
        /// <summary>
        /// 正则表达式
        /// </summary>
        public string Regex
        {
            get
            {
                return this.m_Regex;
            }
            set
            {
                this.m_Regex = value;
            }
        }

        /// <summary>
        /// Read by ToolTipInfo as the tooltip text for both children.
        /// </summary>
        String m_Tips;
        /// <summary>
        /// 提示信息
        /// </summary>
        public String Tips
        {
            get
            {
                return this.m_Tips;
            }
            set
            {
                this.m_Tips = value;
            }
        }

        String m_Descript;
        /// <summary>
        /// 字段描述
        /// </summary>
        public String Descript
        {
            get
            {
                return this.m_Descript;
            }
            set
            {
                this.m_Descript = value;
            }
        }

        Label m_Label;
        /// <summary>
        /// 从属标签.由系统设置
        /// </summary>
        public Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
                                // Changing the owned label lays the labels out again right away.
                                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        LableLayout m_Layout;
        /// <summary>
        /// 字段在标签的相对位置
        /// </summary>
        public LableLayout LabelLayout
        {
            get
            {
                return m_Layout;
            }
            set
            {
                m_Layout = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 如果我的文本域的大小一改变的话，自动布局标签.
        /// </summary>
        private Boolean m_AutoLayoutLable=false;
        /// <summary>
        /// The setter lays the labels out again. The mouse handlers set the field directly and skip
        /// that layout.
        /// </summary>
        public Boolean AutoLayoutLabel
        {
            get
            {
                return this.m_AutoLayoutLable;
            }
            set
            {
                this.m_AutoLayoutLable = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        Label m_TitleLabel;
        /// <summary>
        /// 字段标题.由系统设置
        /// </summary>
        public Label OwnedTitle
        {
            get
            {
                return this.m_TitleLabel;
            }
            set
            {
                this.m_TitleLabel = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 检验数据的有效性
        /// </summary>
        public ValidatedType PerformValidate()
        {
            // Returns ToBeCheck only when the field is required and the text box is empty. Every
            // other case returns NoCheck.
            if (this.m_Mustable && String.IsNullOrEmpty(this.Txt_MyFileName.Text))
            {
                return ValidatedType.ToBeCheck;
            }
            return ValidatedType.NoCheck;
        }
        #endregion
        #region 只读设置

        /// <summary>
        /// 设置控件为只读的样式.
        /// </summary>
        public void SetReadOnly()
        {
            // Disables only the button. The text box is already read-only, so the file name can
            // then change only through code.
            this.Btn_MyUpload.Enabled=false;
        }

        #endregion
        #region 布局自动设置.

        protected override void OnLocationChanged(EventArgs e)
        {

            base.OnLocationChanged(e);
            // Runs on every location change, including each drag step, so the labels follow the
            // control while it moves.
            WFPPublic.Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Also runs on the nested size changes from CtrlResize clamping and from edge drags.
            WFPPublic.Utility.LayoutLabel(this, false);
        }
        #endregion

        /// <summary> 
        /// 枚举出鼠标在控件上的位置，分别为（什么都不是、内部和边框左、上、右、下、左上、右上、左下、右下） 
        /// </summary> 
        private enum EnumMousePointPosition
        {
            MouseSizeNone,// 什么也不是  
            MouseSizeRight,// 边框右  
            MouseSizeLeft,// 边框左  
            MouseSizeBottom,// 边框下  
            MouseSizeTop,// 边框上  
            MouseSizeTopLeft,// 边框左上  
            MouseSizeTopRight,// 边框右上  
            MouseSizeBottomLeft,// 边框左下  
            MouseSizeBottomRight,// 边框右下  
            MouseDrag,// 内部
        }  
#region 组装的自动生成代码区域

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
 
 
 
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；
        /// 否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        #region 组件设计器生成的代码
 
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WFPUPLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WFPUPLoad";
            this.Size = new System.Drawing.Size(150, 27);
            this.ResumeLayout(false);

        }
 
        #endregion

        #endregion
    }
}
