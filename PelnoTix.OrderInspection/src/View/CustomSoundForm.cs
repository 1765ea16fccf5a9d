using System;
using System.Drawing;
using System.Windows.Forms;
using PelnoTix.Helper;
using TALVENO.Localhost.BLL.Helper;

namespace PelnoTix.View
{
    /// <summary>
    /// 自定义提示音:每种提示选一个wav文件,存于验货设置的"自定义提示音"段;空为系统声音
    /// </summary>
    public class CustomSoundForm : Form
    {
        private static CustomSoundForm instance = null;
        private readonly TextBox[] txtFiles;
        private readonly PlaySoundType[] types = (PlaySoundType[])Enum.GetValues(typeof(PlaySoundType));

        public static CustomSoundForm GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new CustomSoundForm();
            }
            return instance;
        }

        public CustomSoundForm()
        {
            Text = "自定义提示音";
            Name = "CustomSoundForm";
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(520, 40 + types.Length * 32);
            txtFiles = new TextBox[types.Length];
            XMLHelper xml = new XMLHelper();
            for (int i = 0; i < types.Length; i++)
            {
                PlaySoundType type = types[i];
                Label lbl = new Label() { Text = type.ToString() + "：", AutoSize = true, Location = new Point(10, 13 + i * 32) };
                TextBox txt = new TextBox() { Name = "txt" + type, Location = new Point(90, 10 + i * 32), Size = new Size(260, 21) };
                txt.Text = xml.G_GetXml(config.PathConfig1, "自定义提示音", type.ToString(), "");
                Button btnBrowse = new Button() { Text = "浏览", Location = new Point(360, 9 + i * 32), Size = new Size(70, 23) };
                Button btnPlay = new Button() { Text = "试听", Location = new Point(440, 9 + i * 32), Size = new Size(70, 23) };
                btnBrowse.Click += (s, e) =>
                {
                    using (OpenFileDialog dlg = new OpenFileDialog() { Filter = "声音文件(*.wav)|*.wav" })
                    {
                        if (dlg.ShowDialog() == DialogResult.OK) txt.Text = dlg.FileName;
                    }
                };
                btnPlay.Click += (s, e) => new PlaySounder().PlaySoundByFileName(txt.Text, false);
                txtFiles[i] = txt;
                Controls.Add(lbl);
                Controls.Add(txt);
                Controls.Add(btnBrowse);
                Controls.Add(btnPlay);
            }
            Button btnSave = new Button() { Name = "btnSave", Text = "保存", Location = new Point(440, 10 + types.Length * 32) };
            btnSave.Click += btnSave_Click;
            Controls.Add(btnSave);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            XMLHelper xml = new XMLHelper();
            for (int i = 0; i < types.Length; i++)
            {
                xml.G_WriteXML(config.PathConfig1, "自定义提示音", types[i].ToString(), txtFiles[i].Text.Trim());
            }
            Close();
        }
    }
}
