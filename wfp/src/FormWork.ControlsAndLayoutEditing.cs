/*
 * Lets the user move and resize data-entry controls at run time and save their layout, copies grid
 * contents to the clipboard, sets the default printer, saves query conditions when the form
 * closes, and builds each work table's tab page out of split containers, a grid and a tree. Layout
 * editing goes in order: the right-click Edit item turns on EditStateFlag and AutoLayoutLabel,
 * ctrl_MouseDown records the starting bounds and cursor position, MyMouseMove changes geometry
 * relative to that start, and Save or Ctrl_SaveDis asks for confirmation and persists it.
 * setCursor and MyMouseMove share m_MousePointPosition. Grids are named "DG_" plus the work table
 * name, and the row handlers recover that name by dropping the first three characters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using WFPCSBase;
using WFPPublic;
using wfp.classlibrary;
using WFPPublic.BytesQuery;

namespace wfp
{
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        /// <summary>
        /// The sender's AccessibleName holds the grid name, for example "DG_Orders", which finds
        /// the grid and, once the prefix is stripped, gives "Orders" as the work table key used for
        /// logging.
        /// </summary>
        private void MyToolStripCopyItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem copyItem = sender as ToolStripMenuItem;

            WFPDataGridView Temptdg = Find_GridControl(copyItem.AccessibleName) as WFPDataGridView;

            // Replace strips every "DG_" in the name, not only the leading one.
            string lSubName = copyItem.AccessibleName.Replace("DG_", "");

            // With zero rows or one row selected, the whole grid is selected first, so the copy
            // then covers every row instead of the single row.
            if (Temptdg.SelectedRows.Count < 2)
            {
                Temptdg.SelectAll();
            }

            // The header text goes into the copied data, so a paste into a spreadsheet keeps the
            // column titles.
            Temptdg.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
            // GetClipboardContent returns null when nothing is selected, and then the clipboard is
            // left untouched.
            DataObject clip = Temptdg.GetClipboardContent();
            // Only the plain-text form is put on the clipboard, not the other formats the
            // DataObject holds.
            if (clip != null)
                Clipboard.SetData(DataFormats.Text, clip.GetData(DataFormats.Text));

            MessageBox.Show(Utility.AppMainform, "复制成功！请粘贴到excel或文本中。", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The logged count is SelectedCells.Count, so after the select-all above it is the
            // number of all selected cells, not rows.
            UserOperationLog.WriteOperationLog(m_WorkFlow.Objjc, m_Work.WorkTables[lSubName].Objjc, "复制数据", Temptdg.SelectedCells.Count, Temptdg.KeysString, "所有显示列");
        }

        /// <summary>
        /// Stores the control's bounds and the screen cursor position at press time. MyMouseMove
        /// measures every later change from this pair, so the geometry comes from the total
        /// movement rather than from small steps added up. setCursor also sets the edge mode before
        /// the first move.
        /// </summary>
        private void ctrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (!EditStateFlag)
                return;
            Control lCtrl = sender as Control;
            m_CtrlLastBounds = lCtrl.Bounds;
            m_CtrlLastPoint = Cursor.Position;
            setCursor(e, lCtrl);
        }
        /// <summary>
        /// 鼠标右键菜单：编辑
        /// </summary>
        private void MyMenuItemRightClick_Edit(object sender, EventArgs e)
        {
            // Needs the work's RightEdit permission; without it the menu item does nothing.
            if (m_Work.RightEdit)
            {
                Control lCtrl = getSourceControl(sender);
                if (lCtrl != null)
                {
                    // AutoLayoutLabel on the control must be true, and EditStateFlag must be set,
                    // before MyMouseMove will change anything.
                    IValidateable lctrlV = lCtrl as IValidateable;
                    if (lctrlV != null)
                        lctrlV.AutoLayoutLabel = true;
                    EditStateFlag = true;
                }
            }
        }

        /// <summary>
        /// 鼠标右键菜单：保存
        /// </summary>
        private void MyMenuItemRightClick_Save(object sender, EventArgs e)
        {
            if (m_Work.RightEdit)
            {
                Control lCtrl = getSourceControl(sender);
                if (lCtrl != null)
                {
                    // Ctrl_SaveDis already asks, saves and clears the flag. The resets after it
                    // set the same state again for the control that was found here.
                    Ctrl_SaveDis(lCtrl, null);
                    IValidateable lctrlV = lCtrl as IValidateable;
                    if (lctrlV != null)
                        lctrlV.AutoLayoutLabel = false;
                    EditStateFlag = false;
                }
            }
        }
        /// <summary>
        /// 得到右键菜单的源控件
        /// </summary>
        private Control getSourceControl(object sender)
        {
            // Returns null unless the sender is a MenuItem inside a ContextMenu. Otherwise it
            // starts at the control that opened the menu and walks up the parents until it reaches
            // an IValidateable. If none is found, the walk stops at the last control that has no
            // parent above it, and that control is returned.
            MenuItem lMenu = sender as MenuItem;
            if (lMenu != null && lMenu.Parent is ContextMenu)
            {
                ContextMenu lctm = lMenu.Parent as ContextMenu;
                Control lCtrl = lctm.SourceControl;
                do
                {
                    if (lCtrl is IValidateable)
                        break;
                    lCtrl = lCtrl.Parent;
                } while (lCtrl.Parent != null);
                return lCtrl;
            }
            return null;
        }
        /// <summary>
        /// Has the EventHandler signature, so it can be wired to an event and also called directly
        /// with null arguments. Position and size are stored under the control's
        /// AccessibleDescription and AccessibleName, and only when the user answers Yes.
        /// </summary>
        private void Ctrl_SaveDis(object sender, EventArgs e)
        {
            Control lCtrl = sender as Control;
            if (m_Work.RightEdit && lCtrl != null)
            {
                IValidateable lctrlV = lCtrl as IValidateable;
                if (lctrlV != null)
                    lctrlV.AutoLayoutLabel = false;
                DialogResult res = MessageBox.Show(Utility.AppMainform, "是否确定保存当前控件布局?", "布局保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                    m_Work.SaveCtrlDistance(lCtrl.AccessibleDescription, lCtrl.AccessibleName, lCtrl.Left, lCtrl.Top, lCtrl.Height, lCtrl.Width);
            }
            // Edit mode ends even when the user answers No or RightEdit is false, so a declined
            // save still stops the dragging.
            EditStateFlag = false;
        }
        private void MyMouseLeave(object sender, EventArgs e)
        {
            if (!EditStateFlag)
                return;
            // Clears the mode so that leaving the control does not keep a resize or move cursor on
            // the form.
            m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sorts a point in the control's client coordinates into a zone. The edge zone is Band
        /// pixels wide. Corners are tested before sides and left before right, so a point near both
        /// the left and right edges of a narrow control counts as left. A point at least Band away
        /// from every edge gives MouseDrag.
        /// </summary>
        private static EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if ((e.X >= -Band | e.X <= size.Width) | (e.Y >= -Band | e.Y <= size.Height))
            {
                if (((e.X < Band) && (e.Y < Band)))
                    return EnumMousePointPosition.MouseSizeTopLeft;
                else if (((e.X < Band) && (e.Y > -Band + size.Height)))
                    return EnumMousePointPosition.MouseSizeBottomLeft;
                else if ((e.X < Band))
                    return EnumMousePointPosition.MouseSizeLeft;
                else if ((e.X > -Band + size.Width && e.Y < Band))
                    return EnumMousePointPosition.MouseSizeTopRight;
                else if ((e.X > -Band + size.Width && e.Y > -Band + size.Height))
                    return EnumMousePointPosition.MouseSizeBottomRight;
                else if ((e.X > -Band + size.Width))
                    return EnumMousePointPosition.MouseSizeRight;
                else if ((e.Y < Band))
                    return EnumMousePointPosition.MouseSizeTop;
                else if ((e.Y > -Band + size.Height))
                    return EnumMousePointPosition.MouseSizeBottom;
                else
                    return EnumMousePointPosition.MouseDrag;
            }
            else
                return EnumMousePointPosition.MouseSizeNone;
        }
        /// <summary>
        /// Runs only in edit mode and only for a control whose AutoLayoutLabel is on. With the left
        /// button held, the new geometry is the starting bounds plus the total cursor movement.
        /// Example: start bounds (10,20,100,30), cursor moved from (500,300) to (530,290).
        /// MouseDrag gives location (40,10), MouseSizeRight gives width 130, and MouseSizeTop gives
        /// top 10 and height 40, so the bottom stays at 50.
        /// </summary>
        private void MyMouseMove(object sender, MouseEventArgs e)
        {
            if (!EditStateFlag)
                return;
            Control lCtrl = sender as Control;
            IValidateable lctrlV = sender as IValidateable;
            if (!lctrlV.AutoLayoutLabel)
                return;

            if ((e.Button == MouseButtons.Left))
            {
                // Screen coordinates are used because the control moves during the drag, and its
                // own client coordinates would move with it.
                Point pnow = Cursor.Position;

                // The mode comes from the setCursor call at the end of the previous move or at
                // mouse down, so it is worked out again from where the pointer sits on the updated
                // bounds.
                switch (m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag:
                        Point re = new Point(m_CtrlLastBounds.Left + (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Top + (pnow.Y - m_CtrlLastPoint.Y));
                        lCtrl.Location = re;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        lCtrl.Height = m_CtrlLastBounds.Height + pnow.Y - m_CtrlLastPoint.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        Size rre = new Size(m_CtrlLastBounds.Width + pnow.X - m_CtrlLastPoint.X, m_CtrlLastBounds.Height + pnow.Y - m_CtrlLastPoint.Y);
                        lCtrl.Size = rre;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        lCtrl.Width = m_CtrlLastBounds.Width + pnow.X - m_CtrlLastPoint.X;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        Rectangle rret = new Rectangle(m_CtrlLastBounds.Left, m_CtrlLastBounds.Top + (pnow.Y - m_CtrlLastPoint.Y), m_CtrlLastBounds.Width, m_CtrlLastBounds.Height - (pnow.Y - m_CtrlLastPoint.Y));
                        lCtrl.Bounds = rret;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        // FromLTRB keeps the original right and bottom fixed, so only the left
                        // edge follows the cursor.
                        Rectangle rreti = Rectangle.FromLTRB(m_CtrlLastBounds.Left + (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Top, m_CtrlLastBounds.Right, m_CtrlLastBounds.Bottom);
                        lCtrl.Bounds = rreti;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        Rectangle rretib = new Rectangle(m_CtrlLastBounds.Left + (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Top, m_CtrlLastBounds.Width - (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Height + (pnow.Y - m_CtrlLastPoint.Y));
                        lCtrl.Bounds = rretib;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        Rectangle rretc = new Rectangle(m_CtrlLastBounds.Left, m_CtrlLastBounds.Top + (pnow.Y - m_CtrlLastPoint.Y), m_CtrlLastBounds.Width + (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Height - (pnow.Y - m_CtrlLastPoint.Y));
                        lCtrl.Bounds = rretc;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        Rectangle rrett = new Rectangle(m_CtrlLastBounds.Left + (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Top + (pnow.Y - m_CtrlLastPoint.Y), m_CtrlLastBounds.Width - (pnow.X - m_CtrlLastPoint.X), m_CtrlLastBounds.Height - (pnow.Y - m_CtrlLastPoint.Y));
                        lCtrl.Bounds = rrett;
                        break;
                }

                // The clamps set Width and Height, and these keep Left and Top. So when a left or
                // top edge is dragged past the minimum, the opposite edge moves outward instead.
                if (lCtrl.Width < MinWidth)
                    lCtrl.Width = MinWidth;
                if (lCtrl.Height < MinHeight)
                    lCtrl.Height = MinHeight;
            }
            // Runs even when no button is pressed, so hovering alone updates the cursor shape and
            // the stored mode.
            setCursor(e, lCtrl);
        }
        /// <summary>
        /// Sets the form's cursor, not the control's. Opposite edges share a cursor: top and bottom
        /// use SizeNS, left and right use SizeWE, and the diagonal corners pair up as NWSE and
        /// NESW.
        /// </summary>
        private void setCursor(MouseEventArgs e, Control lCtrl)
        {
            this.m_MousePointPosition = MousePointPosition(lCtrl.Size, e);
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
        /// <summary>
        /// Queries WMI Win32_Printer and makes the first printer whose name matches without regard
        /// to case the default, through the WMI SetDefaultPrinter method. Every exception is
        /// swallowed, so if WMI fails or no printer matches, the default printer stays as it was.
        /// </summary>
        private void Printer_AutoSet(string PrinterName)
        {
            try
            {
                string sSQL = "SELECT * FROM Win32_Printer";
                ManagementObjectSearcher Search = new ManagementObjectSearcher(sSQL);
                ManagementObjectCollection Allprinter = Search.Get();
                foreach (ManagementObject printer in Allprinter)
                {
                    if (String.Compare(printer["Name"].ToString(), PrinterName, true) == 0)
                    {
                        printer.InvokeMethod("SetDefaultPrinter", null);
                        break;
                    }
                }
            }
            catch
            { }
        }

        internal void SetTreeNode(TreeListNode node)
        {
            // Remembers the navigation tree node for this form so that OnActivated can bring it
            // back into focus.
            m_OwnedNode = node;
        }

        protected override void OnActivated(EventArgs e)
        {
            if (m_OwnedNode != null)
            {
                // A node that has been removed from its tree has a null TreeList, and then
                // focusing is skipped.
                if (m_OwnedNode.TreeList != null)
                    m_OwnedNode.TreeList.FocusedNode = m_OwnedNode;
            }
            base.OnActivated(e);
        }
        /// <summary>
        /// The form that opened this one; it is only stored and returned here.
        /// </summary>
        public Form Opener
        {
            get { return m_Opener; }
            set { m_Opener = value; }
        }
        /// <summary>
        /// On close, saves query conditions for each table that has IsSeveQuery set, a result of
        /// exactly one row, and a WorkTableCtrl whose only "C" is its first character ("C" or "CR"
        /// qualify, "RC" and "CC" do not). Errors are logged, and base.OnClosed still runs in the
        /// finally block.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                foreach (WFPWorkTable eachTable in m_Work.WorkTables)
                {
                    if (eachTable.IsSeveQuery && eachTable.TaskRecord != null && eachTable.TaskRecord.ExecuteResult != null
                        && eachTable.TaskRecord.ExecuteResult.Rows.Count == 1
                        && eachTable.WorkTableCtrl.IndexOf("C") == 0 && eachTable.WorkTableCtrl.LastIndexOf("C") == 0)
                    {
                        // Builds change arguments for the single row so that getkey_build can take
                        // its key parameters as if that row had just been edited.
                        DataRowChangeEventArgs lde = new DataRowChangeEventArgs(eachTable.TaskRecord.ExecuteResult.Rows[0], DataRowAction.Change);
                        ParaList BlobParaList = getkey_build(eachTable.TaskRecord.ExecuteResult, lde);
                        eachTable.saveConfig(BlobParaList, m_Task.TaskRecords[eachTable.Objname].WorkFieldSet);
                    }
                }
            }
            catch (Exception ex)
            {
                RunLog.WriteLog("关闭窗体时保存查询条件出错：" + ex.Message.ToString());
            }
            finally
            {
                base.OnClosed(e);
            }
        }
        /// <summary>
        /// Any exception while disposing the components or the base is swallowed, so disposal never
        /// throws out of this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
                base.Dispose(disposing);
            }
            catch { }
        }

        /// <summary>
        /// Both image lists load from the form's resources. The keys set here name the images, and
        /// BuildControls gives TreeImgList to every work table tree. The form opens maximized,
        /// centred and without a taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWork));
            this.FormImgList = new System.Windows.Forms.ImageList(this.components);
            this.TreeImgList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // FormImgList
            // 
            this.FormImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FormImgList.ImageStream")));
            this.FormImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.FormImgList.Images.SetKeyName(0, "add");
            this.FormImgList.Images.SetKeyName(1, "addchild");
            this.FormImgList.Images.SetKeyName(2, "del");
            this.FormImgList.Images.SetKeyName(3, "search");
            this.FormImgList.Images.SetKeyName(4, "refresh");
            this.FormImgList.Images.SetKeyName(5, "run");
            this.FormImgList.Images.SetKeyName(6, "save");
            this.FormImgList.Images.SetKeyName(7, "filter");
            this.FormImgList.Images.SetKeyName(8, "excel");
            this.FormImgList.Images.SetKeyName(9, "print");
            this.FormImgList.Images.SetKeyName(10, "ok");
            this.FormImgList.Images.SetKeyName(11, "edit");
            this.FormImgList.Images.SetKeyName(12, "alldata");
            // 
            // TreeImgList
            // 
            this.TreeImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeImgList.ImageStream")));
            this.TreeImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeImgList.Images.SetKeyName(0, "foldors.bmp");
            this.TreeImgList.Images.SetKeyName(1, "foldorsopen.bmp");
            this.TreeImgList.Images.SetKeyName(2, "arrow.bmp");
            this.TreeImgList.Images.SetKeyName(3, "arrowopen.bmp");
            this.TreeImgList.Images.SetKeyName(4, "fold.bmp");
            this.TreeImgList.Images.SetKeyName(5, "foldopen.bmp");
            this.TreeImgList.Images.SetKeyName(6, "file.bmp");
            this.TreeImgList.Images.SetKeyName(7, "fileopen.bmp");
            this.TreeImgList.Images.SetKeyName(8, "users.bmp");
            this.TreeImgList.Images.SetKeyName(9, "usersopen.bmp");
            this.TreeImgList.Images.SetKeyName(10, "user.bmp");
            this.TreeImgList.Images.SetKeyName(11, "useropen.bmp");
            this.TreeImgList.Images.SetKeyName(12, "fold.bmp");
            this.TreeImgList.Images.SetKeyName(13, "foldopen.bmp");
            this.TreeImgList.Images.SetKeyName(14, "usual.bmp");
            this.TreeImgList.Images.SetKeyName(15, "usualopen.bmp");
            this.TreeImgList.Images.SetKeyName(16, "datas.bmp");
            this.TreeImgList.Images.SetKeyName(17, "datasopen.bmp");
            this.TreeImgList.Images.SetKeyName(18, "data.bmp");
            this.TreeImgList.Images.SetKeyName(19, "dataopen.bmp");
            // 
            // FormWork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormWork";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ChildForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Looks up the tab page named after the work table and returns quietly if there is none.
        /// It reuses the "toolbar_split" and "split_" containers when they already exist and
        /// creates them otherwise. A new grid and tree are built on every call, and the new grid
        /// replaces wfpWorkTable.Grid.
        /// </summary>
        internal void BuildControls(WFPWorkTable wfpWorkTable)
        {
            DataTable lTable = wfpWorkTable.TaskRecord.ExecuteResult;
            SaveBackData(wfpWorkTable.Objname, lTable);
            string lKey = wfpWorkTable.Objname;
            Control[] lCs = this.Controls.Find(lKey, true);
            if (lCs.Length == 0) return;

            WFPSplitContainer toolbarSplit = null;
            WFPTabPage lctrl = (WFPTabPage)lCs[0];
            if (lctrl != null)
            {
                VDisable_TabPage(lKey, wfpWorkTable.Visible, wfpWorkTable.Enable);
                toolbarSplit = lctrl.Controls["toolbar_split" + lKey] as WFPSplitContainer;
                if (toolbarSplit == null)
                {
                    toolbarSplit = new WFPSplitContainer();
                    toolbarSplit.Name = "toolbar_split" + lKey;
                    toolbarSplit.Orientation = Orientation.Horizontal;
                    // The outer split is horizontal, so 30 is the height of Panel1, the top strip,
                    // and the content sits in Panel2 below it.
                    toolbarSplit.SplitterDistance = 30;
                    toolbarSplit.Resize += new EventHandler(ToolBarSplit_Resize);
                    toolbarSplit.Dock = DockStyle.Fill;
                    toolbarSplit.BackColor = MyFromBGColor;
                    toolbarSplit.Panel1.BackColor = MyFromBGColor;
                    toolbarSplit.Panel2.BackColor = MyFromBGColor;
                    addControls(lctrl, toolbarSplit, true);
                }
                lctrl.BackColor = MyFromBGColor;
            }
            else
            {
                IOctrl.MsgShow("注意工作表连接编码不能跟工作表编码一致!", "二次开发", 2);
                return;
            }

            DataView lView = new DataView(lTable);
            DataRow[] layout = WFPConfig.GetXmlUIStyle(lKey);
            WFPSplitContainer lsp = null;
            if (toolbarSplit.Panel2.Controls.ContainsKey("split_" + lKey))
            {
                lsp = toolbarSplit.Panel2.Controls["split_" + lKey] as WFPSplitContainer;
            }
            else
            {
                lsp = new WFPSplitContainer();
                lsp.Name = "split_" + lKey;
                lsp.BackColor = MyFromBGColor;
                lsp.Panel1.BackColor = MyFromBGColor;
                lsp.Panel2.BackColor = MyFromBGColor;
                // A splitter distance saved in the UI style XML wins over the table's SplDistance.
                // A SplDistance of 0 means neither the preset nor the Resize handler is applied.
                if (layout != null && layout.Length > 0)
                {
                    // The configured distance is also kept as text in AccessibleDescription, next
                    // to the Resize handler that is attached.
                    lsp.AccessibleDescription = layout[0]["pvalue"].ToString();
                    lsp.SplitterDistance = Utility.GetIntValue(layout[0]["pvalue"], 0);
                    lsp.Resize += new EventHandler(SplitDistance_Resize);
                }
                else if (wfpWorkTable.SplDistance != 0)
                {
                    lsp.AccessibleDescription = wfpWorkTable.SplDistance.ToString();
                    lsp.SplitterDistance = wfpWorkTable.SplDistance;
                    lsp.Resize += new EventHandler(SplitDistance_Resize);
                }
                lsp.DoubleClick += new EventHandler(SplitContainer_SaveDis);
                lsp.Panel1.AutoScroll = true;
                lsp.Panel2.AutoScroll = true;
                lsp.Dock = DockStyle.Fill;
                addControls(toolbarSplit.Panel2, lsp, true);
            }

            SplitGroupPanel Pane1, Pane2;
            // A horizontal SplitContainer stacks Panel1 above Panel2. So FormStyle "1" puts Pane2
            // on top and Pane1 below it. Any other value puts Pane1 on the left and Pane2 on the
            // right.
            if (wfpWorkTable.FormStyle == "1")
            {
                Pane1 = lsp.Panel2;
                Pane2 = lsp.Panel1;
                lsp.Orientation = Orientation.Horizontal;
            }
            else
            {
                Pane1 = lsp.Panel1;
                Pane2 = lsp.Panel2;
                lsp.Orientation = Orientation.Vertical;
            }

            Pane1.BackColor = MyFromBGColor;
            Pane2.BackColor = MyFromBGColor;

            WFPDataGridView lgrid = new WFPDataGridView();
            // The row handlers take Substring(3) of this name to get the work table key back, so
            // the "DG_" prefix must stay exactly three characters long.
            lgrid.Name = "DG_" + lKey;
            lgrid.AutoGenerateColumns = false;
            lgrid.RightExport = wfpWorkTable.RightExport;
            lgrid.Dock = DockStyle.Fill;
            lgrid.BackgroundColor = Color.LightCyan;
            lgrid.ShowCellToolTips = true;
            lgrid.GetMemuName(wfpWorkTable);
            if (wfpWorkTable.RightInsert)
            {
                lgrid.AllowUserToAddRows = true;
            }
            if (wfpWorkTable.SumRow)
            {
                lgrid.isAddSumRow = true;
            }
            WFPTreeView lTree = new WFPTreeView();
            lTree.BackColor = Color.White;
            lTree.AppWFPWorkTable = wfpWorkTable;
            lTree.ImageList = TreeImgList;
            lTree.HideSelection = false;

            // These counters are passed by ref so BuildControls_DGCtrls can change them, and the
            // changed values then go to showControls.
            int singRowHeight = 24, FilterHeight = 105;
            int i = 1;
            int filterRows = 0;

            ToolStripComboBox filterSel = null;
            // The filter combo is created only on the first build. Rebuilds pass null.
            if (!wfpWorkTable.WorkCreated)
            {
                filterSel = new ToolStripComboBox();

                filterSel.Name = "FiltSel_" + lKey;
                filterSel.Items.Add("全部");
                filterSel.Text = "全部";
                filterSel.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            try
            {
                // Layout stays suspended and grid events stay off while columns are built and data
                // is bound. Pane2 resumes in finally even on failure, and errors are only shown,
                // so the build goes on with whatever part of the grid was made.
                Pane2.SuspendLayout();
                lgrid.DisableEvents = true;
                BuildControls_DGCtrls(ref lTable, ref lView, ref lKey, ref wfpWorkTable, ref lgrid, ref singRowHeight, ref filterRows, ref FilterHeight, ref i, ref filterSel, ref Pane2);

                lgrid.DataSource = lView; ;
                lgrid.DisableEvents = false;
                lgrid.Refresh();
                lgrid.VirtualMode = false;
            }
            catch (OutOfMemoryException exp)
            {
                IOctrl.MsgShow(exp.Message, "BuildControls");
            }
            catch (Exception exp)
            {
                IOctrl.MsgShow(exp.Message, "BuildControls");
            }
            finally
            {
                Pane2.ResumeLayout();
            }
            lgrid.DoubleClick += new EventHandler(TableGrid_DBClick);
            lgrid.OnRowChecked += dg_OnRowChecked;
            lgrid.MouseClick += new MouseEventHandler(TableGrid_Click);
            lgrid.CellDoubleClick += new DataGridViewCellEventHandler(TableGrid_CellDoubleClick);

            lgrid.Sorted += new EventHandler(TableGrid_Sorted);

            // The previous grid's current cell is read before it is replaced, so that a refresh
            // can put the cursor back in the same place.
            WFPDataGridView existGrid = wfpWorkTable.Grid as WFPDataGridView;
            int currCellCI = 0,currCellRI=0;
            if (existGrid != null)
            {
                currCellCI = existGrid.CurrentCellColIndex;
                currCellRI = existGrid.CurrentCellRowIndex;
            }

            wfpWorkTable.Grid = lgrid;
            regTableEvents(wfpWorkTable, lView);
            
            showControls(wfpWorkTable, lTable, toolbarSplit, lView, lsp, layout, Pane1, Pane2, lgrid, lTree, singRowHeight, FilterHeight, ref filterRows, filterSel);

            if (lgrid.Columns.Contains("totalFlag"))
            {
                lgrid.Columns["totalFlag"].Visible = false;
            }

            if (wfpWorkTable.SumRow)
            {
                DataGrid_SetSumStyle(lgrid);
            }
            // The first build only sets IsRefreshWTS, so restoring the current cell happens on
            // later rebuilds.
            if (wfpWorkTable.WorkCreated && wfpWorkTable.IsRefreshWTS)
            {                
                try
                {
                    if (currCellCI > -1 || currCellRI > -1)
                    {
                        // The saved row must exist and must not be the new-row placeholder. Any
                        // other failure, such as a column index the new grid lacks, falls back to
                        // cell (0,0).
                        if (lgrid.Rows.Count > currCellRI && !lgrid.Rows[currCellRI].IsNewRow)
                        {                                    
                            lgrid.CurrentCell = lgrid[currCellCI, currCellRI];
                        }
                    }
                }
                catch
                {
                    lgrid.CurrentCellRowIndex = 0;
                    lgrid.CurrentCellColIndex = 0;
                }
            }
            else
            {
                wfpWorkTable.IsRefreshWTS = true;
            }
            int lViewCount = 0;
            if (lView != null && lView.Table != null)
                lViewCount = lView.Count;
            // Passes true when the view has no rows, and the work table's controls are disabled or
            // enabled to match.
            DisableControls(lKey, lViewCount == 0);

            CtrlColumnHandle(lView.Table);


            // These handlers are attached only after binding and cell restoration, so row events
            // raised during the build do not reach them. Because each call makes a new grid, they
            // are never attached twice to the same grid.
            lgrid.RowEnter += new DataGridViewCellEventHandler(dg_RowEnter);
            lgrid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dg_RowsRemoved);

            // For navigation tables, every selection change calls the same handler as a
            // double-click.
            if (wfpWorkTable.NavType)
            {
                lgrid.SelectionChanged += new EventHandler(TableGrid_DBClick);
            }
        }

        /// <summary>
        /// After rows are removed, it refreshes CanInsert and the disabled state for the grid's
        /// work table. It acts only for visible grids and, for the WFPDataGridView branch, only
        /// when issubmitEidt is set.
        /// </summary>
        private void dg_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // The type check is exact, so subclasses of WFPDataGridView take the plain
            // DataGridView branch.
            if (sender.GetType().Equals(typeof(WFPDataGridView)))
            {
                WFPDataGridView lDG = sender as WFPDataGridView;

                if (lDG != null && lDG.Visible && lDG.issubmitEidt)
                {
                    // Dropping the first three characters removes the "DG_" prefix and gives the
                    // work table key.
                    string lstr = lDG.Name.Substring(3);
                    WFPWorkTable lobjW = createWorkTable(lstr, true);
                    DataView lDV = lDG.DataSource as DataView;
                    lobjW.CanInsert = true;
                    // Disables the table's controls when the grid has no DataView or the view has
                    // no rows.
                    DisableControls(lstr, lDV == null || lDV.Count == 0);
                }
            }
            else
            {
                DataGridView dg = sender as DataGridView;

                if ((dg != null ) && dg.Visible)
                {
                    string dgname = dg.Name.Substring(3);
                    WFPWorkTable dgwkObj = createWorkTable(dgname, true);
                    DataView dgview = dg.DataSource as DataView;
                    dgwkObj.CanInsert = true;
                    DisableControls(dgname, dgview == null || dgview.Count == 0);
                }
            }
        }

        /// <summary>
        /// Runs when a row is entered on a WFPDataGridView with issubmitEidt set. It sets the
        /// table's CanInsert according to whether the entered row is already saved, then refreshes
        /// the disabled state from the row count.
        /// </summary>
        private void dg_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            WFPDataGridView grid = sender as WFPDataGridView;
            if (grid != null)
            {
                if (!grid.issubmitEidt)
                {
                    return;
                }

                System.Data.DataView lview = grid.DataSource as DataView;
                string gridname = grid.Name.Substring(3);
                WFPWorkTable wkObj = createWorkTable(gridname, true);

                DataGridViewRow row = grid.Rows[e.RowIndex];
                try
                {
                    DataRowView rowv = row.DataBoundItem as DataRowView;
                    Boolean cansave = true;
                    // && binds tighter than ||, so saving is blocked for the new-row placeholder,
                    // for a detached row, and for any row in the Added state. Under Mono a row that is
                    // being removed has no bound item and is blocked too.
                    if (row.IsNewRow || rowv == null || (rowv.Row != null && rowv.Row.RowState == DataRowState.Detached || rowv.Row.RowState == DataRowState.Added))
                    {
                        cansave = false;
                    }
                    // IsRefershBtnRow is a one-shot override. It allows saving for a single
                    // blocked row entry and then clears itself.
                    if (IsRefershBtnRow && !cansave)
                    {
                        cansave = true;
                        IsRefershBtnRow = false;
                    }
                    // CanInsert takes the result, so entering a row that has not been saved yet
                    // blocks inserting.
                    wkObj.CanInsert = cansave;

                    DisableControls(gridname, lview == null || lview.Count == 0);
                }
                catch (IndexOutOfRangeException)
                {
                }
            }
        }
    }
}
