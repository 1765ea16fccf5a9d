/*
 * Adapts the DevExpress split container to an API shaped like the WinForms SplitContainer,
 * translating collapse flags, orientation and splitter distance into the DevExpress properties. A
 * fixed splitter works through the shared position field: fixing it records the current position,
 * and every later position change is pushed back to that value. setSplitterPosition updates the
 * same field, so code can still move a fixed splitter. Clicking either panel selects it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace wfp.classlibrary
{
    public class WFPSplitContainer : DevExpress.XtraEditors.SplitContainerControl
    {
        bool Panel1collapsed = false;
        bool Panel2collapsed = false;
        bool issplitterfixed = false;
        /// <summary>
        /// Position a fixed splitter snaps back to; written only when fixing is turned on or by
        /// setSplitterPosition.
        /// </summary>
        int position;
        private System.ComponentModel.IContainer components;
        public WFPSplitContainer()
        {
            InitializeComponent();
        }

        public int SplitterDistance
        {
            get { return this.SplitterPosition; }
            set { this.SplitterPosition = value; }
        }
        public bool IsSplitterFixed
        {
            get { return issplitterfixed; }
            set
            {
                issplitterfixed = value;
                // Captured only on fixing; turning fixing off keeps the old value until the next
                // fix or setSplitterPosition.
                if (value)
                {
                    position = SplitterPosition;
                }
            }
        }
        
        public void setSplitterPosition(int loction)
        {
            // Must be stored before moving, or a fixed splitter would reset the move to the old
            // stored value.
            position = loction;
            SplitterPosition = loction;
        }

        protected override void OnSplitterPositionChanged()
        {
            // While fixed, the base handler is skipped and the position is forced back to the
            // stored value.
            if (issplitterfixed)
            {
                this.SplitterPosition = position;
            }
            else
            {
                base.OnSplitterPositionChanged();
            }
        }

        public bool Panel1Collapsed
        {
            get
            {
                return Panel1collapsed;
            }
            set
            {
                // The two collapse flags are not reconciled; whichever setter ran last decides
                // PanelVisibility.
                if (value == true)
                {
                    this.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                }
                else
                {
                    this.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                }
                Panel1collapsed = value;
            }
        }
        public bool Panel2Collapsed
        {
            get
            {
                return Panel2collapsed;
            }
            set
            {
                if (value == true)
                {
                    this.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                }
                else
                {
                    this.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                }
                Panel2collapsed = value;
            }
        }
        /// <summary>
        /// Hides the base member so callers get WinForms values, mapped inversely: Horizontal true
        /// reads as Orientation.Vertical.
        /// </summary>
        public new Orientation Orientation
        {
            get
            {
                if (this.Horizontal == false)
                    return Orientation.Horizontal;
                else
                    return Orientation.Vertical;
            }
            set
            {
                if (value == Orientation.Vertical)
                {
                    this.Horizontal = true;
                }
                else
                {
                    this.Horizontal = false;
                }
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel1_MouseDown);
            this.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseDown);

        }
        #endregion
        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves focus to the clicked panel.
        /// </summary>
        private void Panel1_MouseDown(object sender, MouseEventArgs e)
        {
            Control componenet = sender as Control;
            if (componenet != null)
            {
                componenet.Select();
            }
        }

        private void Panel2_MouseDown(object sender, MouseEventArgs e)
        {
            Control componenet = sender as Control;
            if (componenet != null)
            {
                componenet.Select();
            }
        }
    }
}
