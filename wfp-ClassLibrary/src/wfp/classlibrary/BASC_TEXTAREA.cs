/*
 * A multi-line WinForms text box used as a validated form field. The constructor derives the width
 * from the maximum length. PerformValidate enforces Mustable and an optional regular expression.
 * OnLeave runs that validation when focus leaves and, on a pattern mismatch, shows a message and
 * pulls focus back. Label setters and moves or resizes reposition attached labels through
 * WFPPublic.Utility.LayoutLabel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WFPPublic;
using System.Text.RegularExpressions;

namespace wfp.classlibrary
{
    public class BASC_TEXTAREA : System.Windows.Forms.TextBox, WFPPublic.IValidateable,IWFPCtrlApp
    {

        ///<summary>
        /// 应用对象.
        ///</summary>
        private WFPCtrlApp _appCtrl;

        private bool m_Mustable;
        private string m_Regex;
        private string m_Tips;
        private string m_Descript;
        private System.Windows.Forms.Label m_Label;
        private WFPPublic.LableLayout m_Layout;
        private bool m_AutoLayoutLable;
        private System.Windows.Forms.Label m_TitleLabel;

        /// <summary>
        /// Negative MaxLength becomes 100, and the width is the length clamped to 100..255 pixels.
        /// For example, 40 gives 100, 180 gives 180, and 500 gives 255 with MaxLength still 500.
        /// </summary>
        public BASC_TEXTAREA(int MaxLength,DataTable DT)
        {
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
            this.MaxLength = MaxLength;
            this.Multiline = true;
        // With WordWrap on, lines wrap at the box edge, so in practice only the vertical bar of
        // this pair comes into play.
        this.ScrollBars = ScrollBars.Both;
              this.WordWrap= true;
        }


        ///<summary>
        /// 应用对象.
        ///</summary>
        public WFPCtrlApp appCtrl
        {
            // Created on first read if none was assigned; assigning null makes the next read
            // create a fresh one.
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
        public System.Windows.Forms.Label OwnedLabel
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
        /// Checks run in order. An empty required field returns Empty_FillInValue before any
        /// pattern is tried, and an empty optional field skips the pattern entirely.
        /// </summary>
        public WFPPublic.ValidatedType PerformValidate()
        {
            if (this.m_Mustable && (this.Text == "" || this.Text == null))
            {
                return WFPPublic.ValidatedType.Empty_FillInValue;
            }
            else if (!string.IsNullOrEmpty(this.m_Regex) && !string.IsNullOrEmpty(this.Text))
            {
                // A new Regex is built from m_Regex on every call, and an invalid pattern string
                // makes this constructor throw. Match is unanchored, so a match anywhere in the
                // text passes unless the pattern uses ^ and $.
                Regex rx = new Regex(this.m_Regex);
                Match mx = rx.Match(this.Text);
                if (mx.Success)
                {
                    return WFPPublic.ValidatedType.Validate_OK;
                }
                else
                {
                    return WFPPublic.ValidatedType.Regex_Invalidate;
                }
            }
            else
            {
                return WFPPublic.ValidatedType.Validate_OK;
            }
        }

        public void SetReadOnly()
        {
            // Uses the TextBox ReadOnly property directly.
            this.ReadOnly = true;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            WFPPublic.Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {            
            base.OnSizeChanged(e);
            WFPPublic.Utility.LayoutLabel(this, false);
        }

        /// <summary>
        /// Only a pattern mismatch triggers the prompt; an empty required field is left for a later
        /// PerformValidate call.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (WFPPublic.ValidatedType.Regex_Invalidate == this.PerformValidate())
            {
                if (WFPPublic.ValidatedType.Regex_Invalidate == this.PerformValidate())
                {
                    string Msg = "";
                    // The message uses Tips when set, otherwise Descript followed by a fixed
                    // notice.
                    if (string.IsNullOrEmpty(this.Tips))
                    {
                        Msg = this.Descript + ":值不符合规范，请重新录入！";
                    }
                    else
                    {
                        Msg = this.Tips;
                    }
                    MessageBox.Show(Msg, "验证提示", MessageBoxButtons.OK);
                    // Focus returns to the box so the value is corrected before moving on.
                    this.Focus();
                }
            }
        }
    }
    
    
}
