/*
 * Checks that the runtime and the XtraReports libraries a feature needs are present, and downloads
 * and launches an installer when they are not. RequestFile first checks the runtime version and
 * then looks for the library beside the executable and in the Windows assembly folder. Only if
 * both searches fail does it download the file from strurl, unless the file already exists, and
 * then start it. Download progress reaches subscribers of outputmsg through the Alllength and
 * Length setters. RequestFile returns 2 for a failure or an outdated runtime, 1 after starting the
 * installer, and otherwise the current isDown.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
namespace devregic
{
    public class RequestServerFile
    {
        private string strurl;
        private long alllength;
        private bool bopen;
        private long length;
        /// <summary>
        /// Receives the total byte count and the bytes written so far; the total arrives first with
        /// a count of 0.
        /// </summary>
        public delegate void OutputMsg(long alllength, long leng);
        public string Strfilename
        {
            get { return strfilename; }
            set
            {
                if (strfilename == value) return;
                strfilename = value;

            }
        }
        string strfilename = "";
        private OutputMsg outputmsgHandler;
        /// <summary>
        /// The accessors use a compare-exchange loop, so concurrent subscribers are not lost. If
        /// another thread changed the delegate after it was read, CompareExchange returns that
        /// newer value and the loop retries with it.
        /// </summary>
        public event OutputMsg outputmsg
        {
            add
            {
                OutputMsg d1 = outputmsgHandler;
                OutputMsg d2;
                do
                {
                    d2 = d1;
                    OutputMsg d3 = (OutputMsg)System.Delegate.Combine(d2, value);
                    d1 = System.Threading.Interlocked.CompareExchange(ref outputmsgHandler, d3, d2);
                }
                while ((object)d1 != (object)d2);
            }
            remove
            {
                OutputMsg d1 = outputmsgHandler;
                OutputMsg d2;
                do
                {
                    d2 = d1;
                    OutputMsg d3 = (OutputMsg)System.Delegate.Remove(d2, value);
                    d1 = System.Threading.Interlocked.CompareExchange(ref outputmsgHandler, d3, d2);
                }
                while ((object)d1 != (object)d2);
            }
        }


        /// <summary>
        /// Setting a new total notifies subscribers with a progress of 0; assigning the same value
        /// sends nothing.
        /// </summary>
        public long Alllength
        {
            get { return alllength; }
            set
            {
                if (alllength == value) return;
                alllength = value;
                if (this.outputmsgHandler != null)
                {
                    this.outputmsgHandler(alllength, 0);
                }
            }
        }
        public bool Bopen
        {
            get { return bopen; }
            set
            {
                if (bopen == value) return;
                bopen = value;
            }
        }
        /// <summary>
        /// Notifies subscribers only when the count changes, passing the current total alongside
        /// it.
        /// </summary>
        public long Length
        {
            get { return length; }
            set
            {
                if (length == value) return;
                length = value;
                if (this.outputmsgHandler != null)
                {
                    this.outputmsgHandler(alllength, length);
                }
            }
        }
        public string strerr="";
        public RequestServerFile(string strurl, bool bopen)
        {
            this.strurl = strurl;
            this.bopen = bopen;
            // The default local path is the startup folder plus the file name taken from the URL,
            // and it is what RequestFile checks for an existing download.
            strfilename = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.GetFileName(this.strurl));
        }
        /// <summary>
        /// Kept across calls: it starts at 0 and is set to 1 or 2 only on the download path.
        /// </summary>
        int isDown = 0;
        public int RequestFile()
        {
            if (!checkVersion())
            {
                return 2;
            }
            // A copy of the grid library beside the executable counts as installed and skips the
            // download.
            if (System.IO.File.Exists(Application.StartupPath + @"\DevExpress.XtraGrid.v11.1.dll"))
            {
                return 0;
            }
            string windir = System.Environment.GetEnvironmentVariable("windir");
            string strPath = windir + @"\assembly";
            // Searches the Windows assembly folder and all its subfolders for any file whose name
            // contains this prefix.
            bool devExpressInstalled = ListFiles(new DirectoryInfo(strPath), "DevExpress.Xtra");
           if(!devExpressInstalled)
            {
                try
                {
                    if (!File.Exists(strfilename))
                    {
                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strurl);
                        HttpWebResponse myRes = (HttpWebResponse)httpWebRequest.GetResponse();
                        // Reported to subscribers before any bytes are written; HttpWebResponse
                        // reports -1 here when the server sends no length.
                        Alllength = myRes.ContentLength;
                        // The saved file name is replaced with the third segment of the response
                        // URI, so the file is written relative to the current directory.
                        strfilename = myRes.ResponseUri.Segments[2];
                        Stream tempStream = myRes.GetResponseStream();
                        using (Stream t = new FileStream(strfilename, FileMode.Create))
                        {
                            length = 0;
                            byte[] buffer = new byte[102400];
                            int i = tempStream.Read(buffer, 0, buffer.Length);

                            while (i > 0)
                            {
                                // The running total is the previous total plus this read. With a
                                // 102400-byte buffer, reads of 102400 and then 50000 bytes report
                                // 102400 and then 152400.
                                this.Length = i + length;
                                t.Write(buffer, 0, i);
                                i = tempStream.Read(buffer, 0, buffer.Length);
                            }
                        }
                        tempStream.Close();
                    }
                }
                catch (Exception err)
                {
                    File.Delete(strfilename);
                    WFPPublic.IOctrl.MsgShow("下载失败:\r\n" + err.Message, "下载失败!");
                    strerr = err.Message;
                    isDown = 2;
                }
                // An empty strerr means either a completed download or a file that already
                // existed; in both cases the installer is launched and 1 is returned.
                if (string.IsNullOrEmpty(strerr))
                {
                    MessageBox.Show("请在安装完成后，退出重新登录软件！\r\n\r\n注意：正常使用此功能需要安装Microsoft .NET Framework 2.0 Service Pack 2");
                    System.Diagnostics.Process.Start(strfilename);
                    isDown = 1;
                }
                return isDown;
            }
            return isDown;
        }

        private bool checkVersion()
        {
            // Runtimes below this version get a prompt to open a download page, and RequestFile
            // then returns 2 without checking for the libraries.
            Version netlesssp2 = new Version("2.0.50727.3053");
            Version mynetversion = System.Environment.Version;
            if (mynetversion < netlesssp2)
            {
                DialogResult rs = MessageBox.Show("系统安装的.net2.0的版本小于SP2的版本，需要更新为高版本，是否指定网站下载？", "提示", MessageBoxButtons.YesNo);
                if (rs == DialogResult.Yes)
                {
                    string url = "http://download.microsoft.com/download/c/6/e/c6e88215-0178-4c6c-b5f3-158ff77b1f38/NetFx20SP2_x86.exe";
                    try
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                    }
                }
                // False is returned whatever the user answers, so an outdated runtime always stops
                // RequestFile.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查给定的目录中是否存在指定的文件
        /// </summary>
        /// <param name="info">指定的目录</param>
        /// <param name="filename">指定的文件，比如"DevExpress.XtraGrid.v11.1.dll"</param>
        /// <returns></returns>
        public static bool ListFiles(FileSystemInfo info, string filename)
        {
            // The search is depth-first and returns on the first match. A missing path or a path
            // that is not a directory yields false.
            bool found = false;
            if (!info.Exists)
            {
                return found;
            }

            DirectoryInfo dir = info as DirectoryInfo;
            //不是目录 
            if (dir == null)
            {
                return found;
            }

            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i] as FileInfo;
                //是文件 
                if (file != null)
                {
                    // The match is a case-insensitive substring test.
                    // "DevExpress.XtraGrid.v11.1.dll" matches the prefix "DevExpress.Xtra".
                    if (file.Name.IndexOf(filename,StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        found = true;
                        return found;
                    }
                }
                else//对于子目录，进行递归调用 
                {
                    if (ListFiles(files[i], filename))
                        return true;
                }
            }
            return found;
        }
    }
}
