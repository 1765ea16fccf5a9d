/*
 * Wraps a DevExpress CheckEdit as a fixed 20×20 form field that exchanges its checked state with
 * data-bound sources as text. Each Binding added to DataBindings gets Format and Parse handlers.
 * Format turns the source value (string, bool, byte or int) into Checked plus a "True"/"False"
 * display string. Parse turns that string back into byte or int when the source column wants one,
 * then writes through the first binding. Checking the box rewrites Text, which is the string Parse
 * later reads, while label setters and moves or resizes ask WFPPublic.Utility.LayoutLabel to
 * reposition attached labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace wfp.classlibrary
{
    public class BASC_CHECKBOX : DevExpress.XtraEditors.CheckEdit ,WFPPublic.IValidateable,IWFPCtrlApp
    {
        ///<summary>
        /// 应用对象.
        ///</summary>
        private WFPCtrlApp _appCtrl;
        /// <summary>
        /// PerformValidate ignores all of these, so Mustable and Regex have no effect on a
        /// checkbox.
        /// </summary>
        private bool m_Mustable;
        private string m_Regex;
        private string m_Tips;
        private string m_Descript;
        private Label m_Label;
        private WFPPublic.LableLayout m_Layout;
        private bool m_AutoLayoutLable;
        private Label m_TitleLabel;

        /// <summary>
        /// Fixes the size and wires the handlers. The DataBindings hook must be in place before
        /// bindings are added, because only Add actions receive Parse/Format handlers.
        /// </summary>
        public BASC_CHECKBOX(int MaxLength, DataTable DT)
        {
            this.Size = new Size(20, 20);
            this.SizeChanged += new EventHandler(BASC_CHECKBOX_SizeChanged);
            this.CheckedChanged += new EventHandler(BASC_CHECKBOX_CheckedChanged);
            this.DataBindings.CollectionChanged += new CollectionChangeEventHandler(DataBindings_CollectionChanged);
        }

        /// <summary>
        /// Any resize is snapped back to 20×20, so the box is effectively not resizable from
        /// outside.
        /// </summary>
        void BASC_CHECKBOX_SizeChanged(object sender, EventArgs e)
        {
            this.Size = new Size(20, 20);
        }

        /// <summary>
        /// Mirrors Checked into Text as "True" or "False", the string that binding_Parse later
        /// parses.
        /// </summary>
        void BASC_CHECKBOX_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = this.Checked.ToString();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Handlers are attached only when a binding is added; other collection actions do nothing
        /// here.
        /// </summary>
        void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add)
            {
                Binding binding = e.Element as Binding;
                if (binding != null)
                {
                    binding.Parse += new ConvertEventHandler(binding_Parse);
                    binding.Format += new ConvertEventHandler(binding_Format);
                }
            }
        }

        /// <summary>
        /// Example: an int source of 5 sets Checked to true and displays "True"; DBNull or any type
        /// not listed below falls through as false.
        /// </summary>
        void binding_Format(object sender, ConvertEventArgs e)
        {
            bool b = false;
            if (e.Value is string)
            {
                // A string that is not a bool literal, such as "1", yields false rather than true.
                if (!bool.TryParse(e.Value as string, out b))
                    b = false;
            }
            else 
            if (e.Value is bool || e.Value is byte)
            {
                b = Convert.ToBoolean(e.Value);
            }
            else if (e.Value is int)
            {
                // Any nonzero int counts as checked and zero as unchecked.
                b = ((int)e.Value == 0 ? 0 : 1) == 1;
            }         
            // Checked is set as a side effect, so loading a row updates the box even though the
            // formatted value passed on is only a string.
            this.Checked = b;
            e.Value = b.ToString();
        }

        /// <summary>
        /// Converts the control's "True"/"False" text into the type the data source expects.
        /// </summary>
        void binding_Parse(object sender, ConvertEventArgs e)
        {
            bool b = false;
            // A null value stays false, and so does any string that is not a bool literal.
            if (e.Value != null && !bool.TryParse(e.Value.ToString(), out b))
                b = false;
            // Byte and int columns get 1 or 0; for any other desired type e.Value is left as the
            // incoming value.
            if (e.DesiredType == typeof(byte))
            {
                e.Value = Convert.ToByte(b);
            }
            else if (e.DesiredType == typeof(int))
            {
                e.Value = b ? 1 : 0;
            }
            // Text is resynced and the first binding is written back, which relies on
            // DataBindings[0] existing.
            this.Text = b.ToString();
            this.DataBindings[0].WriteValue();
        }

        /// <summary>
        /// Created on first read if none was assigned; assigning null makes the next read create a
        /// fresh one.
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

        /// <summary>
        /// 是否必须输入
        /// </summary>
        public bool Mustable
        {
            get
            {
                return m_Mustable;
            }
            set
            {
                m_Mustable = value;
            }
        }

        /// <summary>
        /// 输入校验格式
        /// </summary>
        public string Regex
        {
            get
            {
                return m_Regex;
            }
            set
            {
                m_Regex = value;
            }
        }

        /// <summary>
        /// 字段录入提示信息
        /// </summary>
        public string Tips
        {
            get
            {
                return m_Tips;
            }
            set
            {
                m_Tips = value;
            }
        }

        /// <summary>
        /// 字段描述信息
        /// </summary>
        public string Descript
        {
            get
            {
                return m_Descript;
            }
            set
            {
                m_Descript = value;
            }
        }

        /// <summary>
        /// 控件所属标签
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
                // Each label-related setter re-runs the layout so the label follows the new
                // setting at once.
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 标签布局位置
        /// </summary>
        public WFPPublic.LableLayout LabelLayout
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
        /// 是否自动布局控件标签位置
        /// </summary>
        public bool AutoLayoutLabel
        {
            get
            {
                return m_AutoLayoutLable;
            }
            set
            {
                m_AutoLayoutLable = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 控件关联Title
        /// </summary>
        public Label OwnedTitle
        {
            get
            {
                return m_TitleLabel;
            }
            set
            {
                m_TitleLabel = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// Always reports success whatever Mustable or Regex hold.
        /// </summary>
        public WFPPublic.ValidatedType PerformValidate()
        {
            return WFPPublic.ValidatedType.Validate_OK;
        }

        public void SetReadOnly()
        {
            // Read-only is set on the DevExpress Properties rather than on the control itself.
            this.Properties.ReadOnly = true;
        }


        /// <summary>
        /// Moving the control moves its labels with it.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            WFPPublic.Utility.LayoutLabel(this, false);
        }


        /// <summary>
        /// base raises SizeChanged first, so the 20×20 reset happens before labels are laid out.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {            
            base.OnSizeChanged(e);
            WFPPublic.Utility.LayoutLabel(this, false);
        }

     }
}
