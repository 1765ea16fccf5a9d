using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

namespace WareHouse.common
{
    /// <summary>
    /// 伊藤忠的 FTP 文件交换：上传指示文件、列出/下载/删除实绩文件。host 为服务器地址（host 或 host:port，可带 ftp://），
    /// 远程路径可用 \ 或 /。每次操作后 ResponseString 为服务器最后的应答，出错时 Errormessage 为错误信息；
    /// OpenDownload 后 FileSize 为服务器报告的文件大小。
    /// </summary>
    public class FTPDemo
    {
        private string host = "";
        private string user = "";
        private string pwd = "";

        public string Errormessage = "";
        public string ResponseString = "";
        public long FileSize = 0;

        public FTPDemo()
        {
        }

        public FTPDemo(string host, string user, string pwd)
        {
            this.host = host ?? "";
            this.user = user ?? "";
            this.pwd = pwd ?? "";
        }

        private FtpWebRequest Create(string remotePath, string method)
        {
            string server = host.Trim().TrimEnd('/');
            if (!server.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
            {
                server = "ftp://" + server;
            }
            string path = (remotePath ?? "").Replace('\\', '/').TrimStart('/');
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(server + "/" + path));
            request.Method = method;
            request.Credentials = new NetworkCredential(user, pwd);
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            return request;
        }

        /// <summary>
        /// 上传本地文件 localFile 到服务器的 remoteFile
        /// </summary>
        public bool OpenUpload(string localFile, string remoteFile)
        {
            Errormessage = "";
            try
            {
                byte[] data = File.ReadAllBytes(localFile);
                FtpWebRequest request = Create(remoteFile, WebRequestMethods.Ftp.UploadFile);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    ResponseString = response.StatusDescription;
                }
                return true;
            }
            catch (Exception ex)
            {
                Errormessage = "FTP上传失败:" + localFile + ":" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 下载服务器的 remoteFile 到本地 localFile
        /// </summary>
        public bool OpenDownload(string remoteFile, string localFile)
        {
            Errormessage = "";
            try
            {
                FtpWebRequest sizeRequest = Create(remoteFile, WebRequestMethods.Ftp.GetFileSize);
                using (FtpWebResponse response = (FtpWebResponse)sizeRequest.GetResponse())
                {
                    FileSize = response.ContentLength;
                }
                FtpWebRequest request = Create(remoteFile, WebRequestMethods.Ftp.DownloadFile);
                string folder = Path.GetDirectoryName(localFile);
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = new FileStream(localFile, FileMode.Create))
                {
                    stream.CopyTo(file);
                    ResponseString = response.StatusDescription;
                }
                return true;
            }
            catch (Exception ex)
            {
                Errormessage = "FTP下载失败:" + remoteFile + ":" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 列出服务器目录 remoteDir 下的文件名
        /// </summary>
        public ArrayList ListFiles(string remoteDir)
        {
            ArrayList list = new ArrayList();
            Errormessage = "";
            try
            {
                FtpWebRequest request = Create(remoteDir.TrimEnd('\\', '/') + "/", WebRequestMethods.Ftp.ListDirectory);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length == 0) continue;
                        // Some servers list the names with their folder in front.
                        int slash = line.LastIndexOf('/');
                        list.Add(slash >= 0 ? line.Substring(slash + 1) : line);
                    }
                    ResponseString = response.StatusDescription;
                }
            }
            catch (Exception ex)
            {
                Errormessage = "FTP列表失败:" + remoteDir + ":" + ex.Message;
            }
            return list;
        }

        /// <summary>
        /// 删除服务器上的 remoteFile
        /// </summary>
        public bool RemoveFile(string remoteFile)
        {
            Errormessage = "";
            try
            {
                FtpWebRequest request = Create(remoteFile, WebRequestMethods.Ftp.DeleteFile);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    ResponseString = response.StatusDescription;
                }
                return true;
            }
            catch (Exception ex)
            {
                Errormessage = "FTP删除失败:" + remoteFile + ":" + ex.Message;
                return false;
            }
        }
    }
}
