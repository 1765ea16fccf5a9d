/*
 * Provides a WinForms picture-upload control: a picture strip on top, and below it a read-only
 * file-name box with an open button. The open button lets the user pick an image. The image is
 * rescaled into a 500-pixel-wide JPEG in the temp folder and its bytes go to the server upload
 * call. The returned name is stored in the text box, and a URL under /uploadimage/ built from it
 * is handed to the picture box to display. Changes to the text box are written into the control's
 * first data binding. When AccessibleName is set, mouse handlers on the picture let the whole
 * control be dragged or resized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.IO;
using System.Drawing.Imaging;

using WFPPublic;

namespace wfp.classlibrary
{
    /// <summary>
    /// Acts as an IValidateable and IWFPCtrlApp input whose value is the uploaded file name, with
    /// label placement delegated to Utility.LayoutLabel whenever a label-related property, the
    /// location or the size changes.
    /// </summary>
    public class BASC_WFPUPLoadPic : UserControl, IValidateable, IWFPCtrlApp
    {
        /// <summary>
        /// Fills the control's width and all of its height except the bottom 21 pixels; its
        /// MouseMove, MouseDown, MouseUp and MouseLeave events drive dragging and resizing of the
        /// whole control, and its Text receives the image URL to show.
        /// </summary>
        BASC_PICBOX Pic_MyPic;
        /// <summary>
        /// Read-only, so its text only changes through DoneUpload or the Text property setter;
        /// every change raises FileNameChanged.
        /// </summary>
        private TextBox Txt_MyFileName;
        private Button Btn_MyUpload;
        /// <summary>
        /// Passed unchanged as the OpenFileDialog filter each time the open button is clicked.
        /// </summary>
        string File_Filter;
        /// <summary>
        /// When false, the upload sends the selected path minus its last four characters as the
        /// file name; when true, an empty name is sent.
        /// </summary>
        bool Re_Name;

        /// <summary>
        /// Replaced by a new form on every double-click; it is shown modally, so only one enlarged
        /// view is open at a time.
        /// </summary>
        System.Windows.Forms.Form Frm_BigPic;//放大图片窗口名

        //始化引发误差10.。，10。靠近的，当大小值小于许可误差时调整控制大小。
        private const int Band = 5; //放大点缩小点误差
        /// <summary>
        /// Lower bound applied after a mouse drag-resize; setting Width or Height there also raises
        /// Resize, whose handler then clamps further to 45 by 30.
        /// </summary>
        private const int MinWidth = 10; //调整控件的最小范围， 
        private const int MinHeight = 10;//调整控件的最小范围， 
        /// <summary>
        /// Computed while the mouse moves with no button down and then reused unchanged while the
        /// left button is held, so a drag keeps the mode chosen before the press.
        /// </summary>
        EnumMousePointPosition m_MousePointPosition;
        /// <summary>
        /// Mouse-down point in picture coordinates; never updated during a drag, used where the
        /// control's origin moves with the mouse.
        /// </summary>
        private System.Drawing.Point p = new Point();//声明一个坐标为空
        /// <summary>
        /// Also starts at the mouse-down point but is reset on each move for right and bottom edge
        /// resizes, where the origin does not move and deltas must be incremental.
        /// </summary>
        private Point p1 = new Point();//声明一个坐标为空

        [Browsable(false)]
        WFPCtrlApp _appCtrl;
        /// <summary>
        /// When true, PerformValidate reports AssertSucceed while no file name is present.
        /// </summary>
        bool m_Mustable;
        string m_Regex;
        string m_Tips;
        string m_Descript;
        Label m_Label;
        WFPPublic.LableLayout m_Layout;
        /// <summary>
        /// Backs AutoLayoutLabel, and is also set on left mouse-down and cleared on mouse-up
        /// directly, bypassing the setter so no relayout happens then.
        /// </summary>
        bool m_AutoLayoutLable;
        Label m_TitleLabel;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Texts are assigned only when ToolTipInfo is called, so Tips must be set before that
        /// call.
        /// </summary>
        ToolTip ToolTip_Info = new ToolTip();
        public BASC_WFPUPLoadPic(int MaxLength, string FileFilter, bool ReName)
        {
            //控件初始化设置
            InitializeComponent();

            File_Filter = FileFilter;
            Re_Name = ReName;

            // A negative length falls back to 100 before the width clamp below.
            MaxLength = (MaxLength < 0 ? 100 : MaxLength);

            // Width is 100 when the length is below 45 and is capped at 800; height always starts
            // at 30. For example MaxLength 300 gives a 300 by 30 control.
            this.Size = new Size((MaxLength < 45 ? 100 : (MaxLength > 800 ? 800 : MaxLength)), 30);

            Pic_MyPic = new BASC_PICBOX(this.Size.Width);
            Pic_MyPic.Location = new Point(0, 0);
            // With the starting height of 30 the picture is only 9 pixels tall, since the bottom
            // 21 pixels hold the text box and button row.
            Pic_MyPic.Size = new Size(this.Size.Width, this.Size.Height - 21);
            Pic_MyPic.Name = "Pic_MyPic";
            Pic_MyPic.Tips = "双击放大图片";

            Txt_MyFileName = new TextBox();
            Txt_MyFileName.Location = new Point(0, this.Size.Height - 21);
            // The 40-pixel button sits to the right of the text box, so for width 300 the box is
            // 260 wide and the button starts at x 260.
            Txt_MyFileName.Size = new Size(this.Size.Width - 40, 21);
            Txt_MyFileName.Name = "Txt_MyFileName";
            Txt_MyFileName.TextChanged += new System.EventHandler(FileNameChanged);
            Txt_MyFileName.ReadOnly = true;

            Btn_MyUpload = new Button();
            Btn_MyUpload.Location = new Point(this.Size.Width - 40, this.Size.Height - 21);
            Btn_MyUpload.Size = new Size(40, 21);
            Btn_MyUpload.Name = "Btn_MyUpload";
            Btn_MyUpload.Text = "打开";

            
            this.Move += new System.EventHandler(CtrlMove);
            this.Resize += new System.EventHandler(CtrlResize);
            this.ForeColorChanged += new System.EventHandler(CtrlForeColorChanged);
            this.BackColorChanged += new System.EventHandler(CtrlBackColorChanged);

            this.Controls.Add(Pic_MyPic);
            this.Controls.Add(Txt_MyFileName);
            this.Controls.Add(Btn_MyUpload);

            Pic_MyPic.MouseMove += new System.Windows.Forms.MouseEventHandler(MyMouseMove);
            Pic_MyPic.MouseDown += new System.Windows.Forms.MouseEventHandler(MyMouseDown);
            // Mouse-up on the picture clears the flag set by MyMouseDown.
            Pic_MyPic.MouseUp += Txt_MyFileName_MouseUp;
            Pic_MyPic.MouseLeave += new EventHandler(MyMouseLeave);
            Btn_MyUpload.Click += new System.EventHandler(DoneUpload);
            //双击放大图片
            Pic_MyPic.DoubleClick += new System.EventHandler(DClick_BigPic);
        }

        void DoneUpload(System.Object sender, System.EventArgs e)
        {
            // Invoked by the open button; the whole upload happens synchronously on the UI thread.
            OpenFileDialog openImageFile = new OpenFileDialog();
            openImageFile.Filter = File_Filter;
            // Shows a loading image while the dialog is open; the cancel branch replaces it with
            // the current image or clears it.
            Pic_MyPic.Image = wfp.Properties.Resources.imageloading;
            DialogResult result = openImageFile.ShowDialog(Utility.AppMainform);
            if (result == DialogResult.OK)
            {
                try
                {
                        string errMess;
                        //图片固定大小 宽:500  高:500*图片设计大小的比例
                        int FW=500;
                        // Integer arithmetic keeps the picture's aspect ratio at a 500-pixel
                        // width; a 300 by 9 picture gives 4500 / 300 = 15 rows.
                        int FH=500 * Pic_MyPic.Height/Pic_MyPic.Width;

                        //通过jpg文件的文件流创建一个临时文件位图，如果不行根据该位图创建一个新的文件上传
                        System.IO.FileStream fs = new System.IO.FileStream(openImageFile.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        // The share mode lets the file be read even if another process has it open
                        // for writing.
                        System.Drawing.Image img = System.Drawing.Image.FromStream(fs);

                        //根据创建的图片文件进行压缩

                        //mySaveHelpImg是压缩大小后的图像   
                        System.Drawing.Image mySaveHelpImg = new System.Drawing.Bitmap(FW, FH);
                        //使用Graphics是由GDI和GDI+提供...  
                        //根据该图像创建一个新的Graphics 
                        Graphics graphics = System.Drawing.Graphics.FromImage(mySaveHelpImg);
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                        //执行高质量方式  
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        //hqks 画笔的透明度 
                        graphics.Clear(System.Drawing.Color.Transparent);
                        //画图像的一部分   
                        //参数1： 要绘制的图像 
                        //参数2：绘制图像的位置 
                        //参数3是要从其绘制图像的源图像（原来图片）的矩形部分，要绘制的图像的大小由其从中绘制的矩形确定，源矩形通过每个点中的 Width（宽度）和 Height （高度）大小确定，它具有指定为源矩形矩形的左上角位置的 X 和 Y 坐标
                        //参数4：是枚举指定绘制图片时要使用的度量单位 
                        graphics.DrawImage(img, new System.Drawing.Rectangle(0, 0, FW, FH), new System.Drawing.Rectangle(0, 0, img.Width, img.Height), System.Drawing.GraphicsUnit.Pixel);
                        //输出到指定目录的图像中  
                        mySaveHelpImg.Save(Path.GetTempPath() + "tempimage", System.Drawing.Imaging.ImageFormat.Jpeg);
                        // The source stream stays open until after drawing and saving, as the
                        // decoded image is read from it during DrawImage.
                        fs.Close();

                        //上传图片保存到中间服务器上

                        //根据 压缩大小后的文件重新创建文件流生成新的文件上传
                        System.IO.FileStream tempFs = new System.IO.FileStream(Path.GetTempPath() + "tempimage", System.IO.FileMode.OpenOrCreate);
                        // The temp JPEG is read back whole into memory; its length sets the buffer
                        // size.
                        byte[] buffer = new Byte[tempFs.Length];
                        //BinaryReader对数据进行读取操作  
                        System.IO.BinaryReader r = new System.IO.BinaryReader(tempFs);
                        //读取操作--》数据存储到缓冲区  
                        r.Read(buffer, 0, buffer.Length);
                        tempFs.Close();

                        string tempFileName = "";
                        string[] suffix = openImageFile.FileName.Split('.');
                        string ex="jpg";
                        //文件不重命名
                        if (!Re_Name)
                        {
                            // Strips "jpg".Length + 1 = 4 characters from the full path whatever
                            // the real extension is, so "C:\pics\a.png" becomes "C:\pics\a".
                            tempFileName=openImageFile.FileName.Substring(0,openImageFile.FileName.Length-ex.Length-1);
                        }

                        //上传图片
                        string upFile = wfp.Server.WFPWS_DataSource.WFP_SYS_UploadImage(DataCtrl.ZipByte(buffer), tempFileName, ex, out errMess);
                        if (string.IsNullOrEmpty(errMess))
                        {
                            //上传成功，显示图片
                            Txt_MyFileName.Text = upFile;
                        }
                        else
                        {
                            // On failure the previous name is kept, so the display below falls
                            // back to the image already stored.
                            upFile = Txt_MyFileName.Text;
                            Utility.ShowMessage("图片上传失败!\r\n" + errMess, "图片上传", MessageIcon.Error);
                        }

                        string imagePath = WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "").Replace("tcp://", "http://") + "/uploadimage/" + upFile;
                        if (!string.IsNullOrEmpty(upFile))
                        {
                            Pic_MyPic.Text = imagePath;
                        }
                        
                }
                catch (Exception ex)
                {
                    // Any failure in resizing, temp-file access or the upload call ends here with
                    // only a message box; the text box is left as it was.
                    System.Windows.Forms.MessageBox.Show(ex.Message,"图片上传发生错误");
                }
            }
            else
            {
                //图片不变
                string upFile=Txt_MyFileName.Text;
                // Dialog cancelled: redisplays the image for the name already stored, using the
                // same URL rule as after an upload.
                string imagePath = WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "").Replace("tcp://", "http://") + "/uploadimage/" + upFile;

                //查看图片是否存在
                if (!string.IsNullOrEmpty(upFile))
                {
                    Pic_MyPic.Text = imagePath;
                }
                else
                {
                    // With no stored name the loading image is removed, leaving the picture empty.
                    Pic_MyPic.Image = null;
                }
            }
        }

        /// <summary>
        /// Opens a modal window with an enlarged copy of the current picture; the window uses the
        /// same 500-pixel width and aspect ratio as the upload resize.
        /// </summary>
        void DClick_BigPic(System.Object sender, System.EventArgs e)
        {
            Frm_BigPic = new Form();
            BASC_PICBOX tempPic = new BASC_PICBOX();
            int FW = 500;
            int FH = 500 * Pic_MyPic.Height / Pic_MyPic.Width;
            Frm_BigPic.MaximizeBox = false;
            Frm_BigPic.MinimizeBox = false;
            Frm_BigPic.Size = new System.Drawing.Size(FW, FH);
            Frm_BigPic.Text = "图片放大";
            // Borrows the icon from MDIForm's resources, then replaces it with the logo icon when
            // Utility finds logo.png.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIForm));
            Frm_BigPic.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            if (Utility.GetLogoImage("logo.png") != null)
            {
                Frm_BigPic.Icon = Utility.GetLogoIcon(Utility.GetLogoImage("logo.png"));
            }

            Frm_BigPic.StartPosition = FormStartPosition.CenterParent;
            Frm_BigPic.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            tempPic.Dock = DockStyle.Fill;
            // Shares the same Image object rather than reloading the URL, so the enlarged view
            // shows exactly what is displayed.
            tempPic.Image = Pic_MyPic.Image;
            Frm_BigPic.Controls.Add(tempPic);
            // Both the form and the picture listen, because key presses reach whichever of them
            // has focus.
            Frm_BigPic.KeyPress += Frm_KeyPress;
            tempPic.KeyPress += Frm_KeyPress;
            Frm_BigPic.ShowDialog();
        }

        /// <summary>
        /// Closes the enlarged view on any key: the sender is either the form itself or the picture
        /// box, whose parent is the form.
        /// </summary>
        void Frm_KeyPress(object sender, KeyPressEventArgs e)
        {
            System.Windows.Forms.Form tempForm = sender as System.Windows.Forms.Form;
            if (tempForm != null)
            {
                tempForm.Close();
            }
            else
            {
                BASC_PICBOX temppic=sender as BASC_PICBOX;
                if (temppic != null)
                {
                    tempForm = temppic.Parent as Form;
                    if (tempForm != null)
                    {
                        tempForm.Close();
                    }
                }
            }
        }

        //控件的主要Text属性
        override public string Text {
            // Returns the stored file name, not the URL shown in the picture.
            get
            {
                return Txt_MyFileName.Text;
            }
            set
            {
                // Assigning here raises FileNameChanged when the text differs, so setting Text
                // from code also writes through the first data binding.
                this.Txt_MyFileName.Text = value;
                if (!string.IsNullOrEmpty(Txt_MyFileName.Text))
                {
                    string upFile = Txt_MyFileName.Text;
                    string imagePath = WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "").Replace("tcp://", "http://") + "/uploadimage/" + upFile;
                    // Reloads the picture from the URL built from the new name; an empty name
                    // clears the image instead.
                    this.Pic_MyPic.Text = imagePath;
                }
                else
                {
                    Pic_MyPic.Image = null;
                }
            }
        }

        /// <summary>
        /// Copies the current Tips into the tooltips of all three child controls, prefixing the
        /// picture's own hint for the picture.
        /// </summary>
        public void ToolTipInfo()
        {
            ToolTip_Info.SetToolTip(Txt_MyFileName, this.Tips);
            ToolTip_Info.SetToolTip(Btn_MyUpload, this.Tips);
            ToolTip_Info.SetToolTip(Pic_MyPic, Pic_MyPic.Tips+ "  " +  this.Tips);

        }


        public WFPCtrlApp appCtrl
        {
            get
            {
                // Created lazily on first read, so the getter never returns null unless null was
                // assigned and then read again, which creates a fresh one.
                if (_appCtrl == null)
                {
                    _appCtrl = new WFPCtrlApp();
                }
                return _appCtrl;
            }
            set
            {
                _appCtrl = value;
            }
        }

        /// <summary>
        /// Writes the new name back to the data source immediately; only the first binding is
        /// written.
        /// </summary>
        void FileNameChanged(object sender, EventArgs e) {
            if (this.DataBindings.Count > 0)
            {
                this.DataBindings[0].WriteValue();
            }
        }

        /// <summary>
        /// Clamps the control to 45–800 pixels wide and 30–821 tall, then lays the picture over all
        /// but the bottom 21 pixels and the box and 40-pixel button along that row.
        /// </summary>
        private void CtrlResize(System.Object sender, System.EventArgs e) {
            if (this.Width < 45)
            {
                this.Width = 45;
            }
            if (this.Width > 800)
            {
                this.Width = 800;
            }
            if (this.Height > 821)
            {
                // 821 is 800 pixels of picture plus the 21-pixel text row.
                this.Height = 821;
            }
            if (this.Height < 30)
            {
                this.Height = 30;
            }

            Pic_MyPic.Location = new Point(0, 0);
            Pic_MyPic.Size = new Size(this.Width, this.Height - 21);
            Txt_MyFileName.Location = new Point(0, this.Height - 21);
            Txt_MyFileName.Size = new Size(this.Width - 40, 21);
            Btn_MyUpload.Location = new Point(this.Width - 40, this.Height - 21);
            Btn_MyUpload.Size = new Size(40, 21);
        }
        private void CtrlMove(System.Object sender, System.EventArgs e) {
            this.Location = this.Location;
        }
        private void CtrlForeColorChanged(System.Object sender, System.EventArgs e) {

            // Only the text box follows the control's colours; the picture and button keep their
            // own.
            this.Txt_MyFileName.ForeColor = base.ForeColor;
        }
        private void CtrlBackColorChanged(System.Object sender, System.EventArgs e) {
            this.Txt_MyFileName.BackColor = base.BackColor;
        }

        /// <summary>
        /// Modes for a mouse gesture on the picture: one of eight resize edges or corners, a
        /// whole-control drag, or none.
        /// </summary>
        enum EnumMousePointPosition
        {
            MouseSizeNone,
            MouseSizeRight,
            MouseSizeLeft,
            MouseSizeBottom,
            MouseSizeTop,
            MouseSizeTopLeft,
            MouseSizeTopRight,
            MouseSizeBottomLeft,
            MouseSizeBottomRight,

            MouseDrag,
        }
        /// <summary>
        /// 当鼠标被按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Both points start at the press position; see the field notes for how each is used
            // during the drag.
            this.p.X = e.X;//记录下鼠标按下的X坐标
            this.p.Y = e.Y;//记录下鼠标按下的 Y坐标
            this.p1.X = e.X;//记录下鼠标按下的X坐标
            this.p1.Y = e.Y;//记录下鼠标按下的 Y坐标

            // The flag is set only for the left button and only when it was false.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && m_AutoLayoutLable == false)
            {
                m_AutoLayoutLable = true;
            }
        }

        void Txt_MyFileName_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_AutoLayoutLable == true)
            {
                m_AutoLayoutLable = false;
            }
        }

        /// <summary>
        /// 当鼠标离开时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyMouseLeave(System.Object sender, System.EventArgs e)
        {
            //离开当前控件就设置为默认的鼠标形状
            this.m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            // Reset on leave so a later move re-evaluates the mode from scratch.
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// 返回鼠标的位置
        /// </summary>
        /// <param name="size">目标控件的大小</param>
        /// <param name="e">该鼠标事件相关信息</param>
        /// <returns></returns>
        //获取鼠标相对控件位置的函数      
        private static EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            // Positions within Band (5) pixels of an edge select a resize mode, corners checked
            // first; elsewhere the result is MouseDrag. For a 100 by 9 picture, (3, 2) gives
            // MouseSizeTopLeft and (97, 4) gives MouseSizeTopRight, because Y 4 is below Band.
            if (e.X >= -5 | e.X <= size.Width | e.Y >= -5 | (e.Y <= size.Height))
            {
                //判断鼠标位于哪个范围之内则作出相应的改变
                //如果靠近左边，则作出相应的判断
                if (e.X < Band)
                {
                    //如果同时靠近上面
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    else if (e.Y > (-Band + size.Height))
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeLeft;
                    }

                }
                else if (e.X > (-Band + size.Width))
                {
                    //如果靠近上边
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;
                    }
                    else if (e.Y > (-Band + size.Height))
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeRight;
                    }
                }
                else if (e.Y < Band)
                {
                    return EnumMousePointPosition.MouseSizeTop;
                }
                else if (e.Y > (-Band + size.Height))
                {
                    return EnumMousePointPosition.MouseSizeBottom;
                }
                else
                {
                    return EnumMousePointPosition.MouseDrag;
                }
            }
            else
            {
                return EnumMousePointPosition.MouseSizeNone;
            }
        }
        //进行当鼠标靠近窗体时改变鼠标形状的工作
        private void MyMouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Dragging and resizing are enabled only when AccessibleName is non-empty; otherwise
            // the cursor and mode are left unchanged.
            if (string.IsNullOrEmpty(this.AccessibleName))
            {
                return;
            }

            // The whole upload control moves or resizes, while coordinates come from the picture
            // at its top-left corner.
            Control c = this;//得到当前目标控件
            if (e.Button == System.Windows.Forms.MouseButtons.Left)//如果按下的鼠标是左键
            {
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag://进行拖动控件的工作
                        // Moving the control moves the picture with it, so the mouse's picture
                        // coordinates stay measured from the press point p, and the same delta is
                        // applied on each move until the mouse catches up.
                        c.Left = c.Left + e.X - p.X;
                        c.Top = c.Top + e.Y - p.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        // The top edge does not move, so the delta is taken from p1 and p1 is
                        // reset to give the next step's increment: pressed at Y 50, moving to 53
                        // adds 3 and stores 53.
                        c.Height = c.Height + e.Y - p1.Y;
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        c.Width = c.Width + e.X - p1.X;
                        c.Height = c.Height + e.Y - p1.Y;
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        c.Width = c.Width + e.X - p1.X;
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        // Top and left resizes move the origin along with the edge, so they keep
                        // using the fixed press point p, as dragging does.
                        c.Top = c.Top + (e.Y - p.Y);
                        c.Height = c.Height - (e.Y - p.Y);
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        c.Left = c.Left + e.X - p.X;
                        c.Width = c.Width - (e.X - p.X);
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        c.Left = c.Left + e.X - p.X;
                        c.Width = c.Width - (e.X - p.X);
                        c.Height = c.Height + e.Y - p1.Y;
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        c.Top = c.Top + (e.Y - p.Y);
                        c.Width = c.Width + (e.X - p1.X);
                        c.Height = c.Height - (e.Y - p.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        c.Left = c.Left + e.X - p.X;
                        c.Top = c.Top + (e.Y - p.Y);
                        c.Width = c.Width - (e.X - p.X);
                        c.Height = c.Height - (e.Y - p.Y);
                        break;
                }
                // Applied after every drag step; the Resize handler raised by these assignments
                // enforces its own larger limits.
                if (c.Width < MinWidth)
                {
                    c.Width = MinWidth;
                }
                if (c.Height < MinHeight)
                {
                    c.Height = MinHeight;
                }
            }
            else//如果鼠标未被按下则进行鼠标的位置判断和形状设置
            {
                // With no button pressed, the mode under the pointer is recomputed and only the
                // cursor shape changes.
                m_MousePointPosition = MousePointPosition(c.Size, e);

                switch (this.m_MousePointPosition)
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
                        // Diagonal cursors match the corners: bottom-left and top-right use the
                        // NE–SW arrow, the other two corners use NW–SE.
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

        public bool Mustable
        {
            get { return this.m_Mustable; }
            set {
                this.m_Mustable = value;
            }
        }

        public string Regex
        {
            get { return m_Regex; }
            set { this.m_Regex = value; }
        }

        public string Tips
        {
            get { return this.m_Tips; }
            set { this.m_Tips = value; }
        }

        public string Descript
        {
            get { return m_Descript; }
            set { this.m_Descript = value; }
        }

        public Label OwnedLabel
        {
            get { return this.m_Label; }
            // Each label-related setter immediately re-runs Utility.LayoutLabel with the new
            // value.
            set { this.m_Label = value; Utility.LayoutLabel(this); }
        }

        public WFPPublic.LableLayout LabelLayout
        {
            get { return this.m_Layout; }
            set { this.m_Layout = value; Utility.LayoutLabel(this); }
        }

        public bool AutoLayoutLabel
        {
            get { return m_AutoLayoutLable; }
            set { this.m_AutoLayoutLable = value; Utility.LayoutLabel(this); }
        }

        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set { this.m_TitleLabel = value; Utility.LayoutLabel(this); }
        }

        #region IValidateable 成员

        /// <summary>
        /// Returns AssertSucceed only when Mustable is set and the file name is empty; every other
        /// case returns Skipped.
        /// </summary>
        public WFPPublic.ValidatedType PerformValidate()
        {
            if (m_Mustable && string.IsNullOrEmpty(Txt_MyFileName.Text))
            {
                return WFPPublic.ValidatedType.AssertSucceed;
            }
            return WFPPublic.ValidatedType.Skipped;
        }

        #endregion

        public void SetReadOnly()
        {
            // Only the open button is disabled; the name box is read-only already, and
            // double-click enlargement still works.
            Btn_MyUpload.Enabled = false;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Keeps the owned label placed beside the control after it is moved, including by
            // mouse dragging.
            Utility.LayoutLabel(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Relayout after size changes too, including those made by CtrlResize clamping.
            Utility.LayoutLabel(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when present, then lets the base class dispose the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
    }
}
