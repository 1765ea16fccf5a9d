/*
 * A password text box built on BASC_TEXTBOX. Its sized constructor clamps the display width to
 * 100–255 and masks input with '*', and PasswordChar exposes the editor's mask character.
 */
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace wfp.classlibrary
{
    public class BASC_PASSBOX : BASC_TEXTBOX
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        public BASC_PASSBOX()
        {
            this.InitializeComponent(); 
        }
        public BASC_PASSBOX(int MaxLength, DataTable DT)
        {
            // Negative lengths become 100. For example, 50 gives width 100, while 300 gives width
            // 255 and MaxLength stays 300.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
            this.MaxLength = MaxLength;
            this.Properties.PasswordChar = '*';
        }

        public char PasswordChar
        {
            get { return this.Properties.PasswordChar; }
            set { this.Properties.PasswordChar = value ; }
        }
    }
    
    
}
