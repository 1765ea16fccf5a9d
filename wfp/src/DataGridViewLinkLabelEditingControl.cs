/*
 * Turns a read-only LinkLabel into a DataGridView cell's editing control. The grid sets its text,
 * it takes no keyboard input, and it reports no formatted value back. A mouse click opens the
 * target held in AccessibleName. Opening goes through IOctrl.StartWFPExe first and falls back to
 * Process.Start when that returns 0; any exception shows a message box instead of propagating.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using WFPPublic;



namespace wfp
{
    class DataGridViewLinkLabelEditingControl : LinkLabel, IDataGridViewEditingControl
    {
        private System.Windows.Forms.DataGridView dataGridView;
        private bool valueChanged;
        private int rowIndex;
        public DataGridViewLinkLabelEditingControl()
        {
            // Keeps Tab navigation from landing on the link while the grid is editing.
            this.TabStop = false;
        }
        public virtual DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            // The grid supplies the cell's formatted value here. A non-string value fails the cast
            // with InvalidCastException, while null just clears the text.
            set
            {
                this.Text = (string)value;
            }
        }
        public virtual int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }
        public virtual bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }
        public virtual Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.Default;
            }
        }
        public virtual bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// WinForms controls reject a translucent BackColor unless they opt in to transparency, so
        /// an alpha below 255 is forced opaque. For example, ARGB(128,240,240,240) becomes
        /// (255,240,240,240). The grid's editing panel is given the same opaque color so it matches
        /// the control.
        /// </summary>
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Color c;
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                c = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                this.BackColor = c;
                dataGridView.EditingPanel.BackColor = c;
            }
            else
            {
                this.BackColor = dataGridViewCellStyle.BackColor;
            }
            this.ForeColor = dataGridViewCellStyle.ForeColor;
        }
        /// <summary>
        /// Returning false leaves every key, including arrows and Enter, to the grid.
        /// </summary>
        public virtual bool EditingControlWantsInputKey(
            Keys keyData, bool dataGridViewWantsInputKey)
        {
            return false;
        }
        /// <summary>
        /// Always null, so the control never reports an edited value; the link only displays and
        /// navigates.
        /// </summary>
        public virtual object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            return null;
        }
        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
        }
        private void NotifyDataGridViewOfValueChange()
        {
            if (!valueChanged)
            {
                valueChanged = true;
                dataGridView.NotifyCurrentCellDirty(true);
            }
        }
        /// <summary>
        /// The base handler is not called, so typed characters do not raise KeyPress on this
        /// control.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
        }
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            // A null AccessibleName means the cell has no target, and the click does nothing.
            // The preceding single click has already opened the target and marked the link visited.
            if (this.AccessibleName != null && !this.LinkVisited)
            {
                // Specify that the link has been visited.
                this.LinkVisited = true;

                try
                {
                    if (IOctrl.StartWFPExe(this.AccessibleName, "WFP.EXE") == 0)
                    {
                        Process.Start(this.AccessibleName);
                    }
                }
                catch
                {
                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                }
            }
        }
        /// <summary>
        /// Each click on a cell with a target marks the link visited and tries to open it. Unlike
        /// the double-click handler, it does not check LinkVisited, so repeated single clicks open
        /// the target again.
        /// </summary>
        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (this.AccessibleName != null)
            {
                // Specify that the link has been visited.
                this.LinkVisited = true;

                try
                {
                    if (IOctrl.StartWFPExe(this.AccessibleName, "WFP.EXE") == 0)
                    {
                        Process.Start(this.AccessibleName);
                    }
                }
                catch
                {
                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                }
            }
        }
    }
}
