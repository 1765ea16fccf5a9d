/*
 * Wraps a DevExpress DateEdit as a form field whose Text is always a normalized date string and
 * which accepts several input formats. The Text getter formats EditValue as yyyy-MM-dd, or with
 * time when built with DateTimes, and raises anything earlier than 1900-01-01 to that floor. The
 * setter parses compact or general date strings and maps that same floor back to null, so an empty
 * value survives a get/set round trip. A date change writes the first data binding at once, and
 * validation only checks that a required value is present.
 */
using System;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using WFPPublic;
using WFPCSBase;

namespace wfp.classlibrary
{
    public class BASC_DATETIME : DevExpress.XtraEditors.DateEdit, WFPPublic.IValidateable,IWFPCtrlApp
    {

        ///<summary>
        /// 应用对象.
        ///</summary>
        private WFPCtrlApp _appCtrl;

        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit fProperties;
        /// <summary>
        /// Set only by the constructor; chooses between date-only and date-and-time text in the
        /// Text getter.
        /// </summary>
        private bool dateTimes;

        private bool m_Mustable;
        private string m_Regex;
        private string m_Tips;
        private string m_Descript;
        private System.Windows.Forms.Label m_Label;
        private WFPPublic.LableLayout m_Layout;
        private bool m_AutoLayoutLable;
        private System.Windows.Forms.Label m_TitleLabel;

        /// <summary>
        /// The field starts at today's date. With DateTimes the editor shows and edits in the
        /// culture's general "G" pattern (date plus long time), and the popup's Vista display and
        /// time editing are turned off.
        /// </summary>
        public BASC_DATETIME(int MaxLength,DataTable DT,bool DateTimes = false)
        {
            this.EditValue = DateTime.Today;
            if (DateTimes)
            {
                this.dateTimes = true;
                this.Properties.VistaDisplayMode = DefaultBoolean.False;
                this.Properties.VistaEditTime = DefaultBoolean.False;
                this.Properties.DisplayFormat.FormatString = "G";
                this.Properties.EditFormat.FormatString = "G";
                this.Properties.EditMask = "G";
            }
        }

        ///<summary>
        /// 应用对象.
        ///</summary>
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

        public override string Text
        {
            get
            {
                DateTime dt;
                DateTime baseDt;
                // The floor value; the getter never returns a date below it.
                DateTime.TryParse("1900-01-01 00:00:00", out baseDt);
                if (this.EditValue != null)
                {
                    // EditValue is re-parsed from its string form using the current culture.
                    if (DateTime.TryParse(this.EditValue.ToString(), out dt))
                    {
                        // Example: an EditValue before 1900 reads back as "1900-01-01" in
                        // date-only mode.
                        if (dt < baseDt)
                        {
                            dt = baseDt;
                        }
                        return this.dateTimes ? dt.ToString("yyyy-MM-dd HH:mm:ss") : dt.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        // An unparsable EditValue returns the floor in the culture's default
                        // format, not the yyyy-MM-dd pattern.
                        return baseDt.ToString();
                    }
                }
                else
                {
                    // A null EditValue reads as the floor date, which the setter turns back into
                    // null.
                    return this.dateTimes ? baseDt.ToString("yyyy-MM-dd HH:mm:ss") : baseDt.ToString("yyyy-MM-dd");
                }
            }
            set
            {
                DateTime dt = DateTime.Now;
                DateTime baseDt;//校正日期基准值
                // Any input that parses to exactly 1900-01-01 00:00:00 ends up as a null EditValue
                // after the branches below, so the floor written by the getter for null
                // round-trips to empty.
                DateTime.TryParse("1900-01-01", out baseDt);
                // Order matters: the 14-digit yyyyMMddHHmmss pattern is tried first, then the
                // 8-digit yyyyMMdd pattern, then a culture-dependent general parse. Each failed
                // attempt leaves dt as DateTime.MinValue.
                if(DateTime.TryParseExact(value, "yyyyMMddHHmmss",null,System.Globalization.DateTimeStyles.None, out dt))
                {
                    EditValue = dt;
                }
                else if (DateTime.TryParseExact(value, "yyyyMMdd",null,System.Globalization.DateTimeStyles.None, out dt))
                {
                    EditValue = dt;
                }
                else if (DateTime.TryParse(value, out dt))
                {
                    EditValue = dt;
                }
                else
                {
                    // Text that matches none of the formats clears the field.
                    EditValue = null;
                }
                //校正日期基准值
                if(dt == baseDt){EditValue = null;}
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Builds a repository item with a Plus button and hooks DateTimeChanged to write the
        /// binding; that hookup takes effect only once this method runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties.VistaTimeProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // fProperties
            // 
            this.fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.fProperties.Name = "fProperties";
            // 
            // fProperties.VistaTimeProperties
            // 
            this.fProperties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // BASC_DATETIME
            // 
            this.DateTimeChanged += new System.EventHandler(this.BASC_DATETIME_DateTimeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.fProperties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Pushes the new date to the source immediately rather than on validation, and needs at
        /// least one binding present.
        /// </summary>
        private void BASC_DATETIME_DateTimeChanged(object sender, EventArgs e)
        {
            this.DataBindings[0].WriteValue();
        }

        /// <summary>
        /// Selects the whole text on entry, so typing replaces the date.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            this.SelectAll();
            base.OnEnter(e);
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
        public System.Windows.Forms.Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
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
        public System.Windows.Forms.Label OwnedTitle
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
        /// A required field fails when EditValue is null or Text is empty; dates get no regex
        /// check.
        /// </summary>
        public WFPPublic.ValidatedType PerformValidate()
        {
            if(this.m_Mustable && (this.EditValue == null || this.Text == "" || this.Text == null))
            {
                return WFPPublic.ValidatedType.Empty_FillInValue;
            }
            else
	        {
                return WFPPublic.ValidatedType.Validate_OK;
	        }
        }

        public void SetReadOnly()
        {
            this.Properties.ReadOnly = true;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Moving the control moves its labels with it.
            WFPPublic.Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {            
            base.OnSizeChanged(e);
            // Labels are laid out again for the new size.
            WFPPublic.Utility.LayoutLabel(this, false);
        }
    }
}
