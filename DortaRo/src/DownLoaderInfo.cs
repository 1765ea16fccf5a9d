/*
 * Field bundle: shop id, database switch, platform, batch, output RichTextBox.
 */
using System.Windows.Forms;

namespace DortaRo
{
    public class DownLoaderInfo
    {
        public string shopid;
        public string dbswitch;
        public string platform;
        public string runbatch;
        public RichTextBox rTxt;
    }
}
