// Stand-in for the WFP application server: the file calls (upload, download, file <-> database field) and saved record streams.
using System;
using System.IO;
using System.Text.RegularExpressions;
using MySqlConnector;
using WFPPublic;

namespace WFPServer
{
    /// <summary>
    /// Files live in the FileStore folder: files/ for uploads, uploadimage/ for images (served by
    /// GET /uploadimage/&lt;name&gt;). Every call is signed with MD5(its arguments + Param + session key),
    /// in the order the client (041 WFPWS_DataSource) builds it. Names the client passes through
    /// encryptMeg.Encrypt arrive as they are (WFPPublic's encryptMeg.Encrypt is the identity).
    /// </summary>
    public class FileService
    {
        static readonly Regex Identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]{0,63}$", RegexOptions.Compiled);
        readonly Sessions m_Sessions;
        readonly string m_FileDir;
        readonly string m_ImageDir;

        public FileService(ServerConfig config, Sessions sessions)
        {
            m_Sessions = sessions;
            m_FileDir = Path.Combine(config.FileStore, "files");
            m_ImageDir = Path.Combine(config.FileStore, "uploadimage");
        }

        public void EnsureFolders()
        {
            Directory.CreateDirectory(m_FileDir);
            Directory.CreateDirectory(m_ImageDir);
        }

        /// <summary>
        /// Upload*CA: stores the file and returns its stored name. zipped: the bytes are gzip (DataCtrl.ZipByte),
        /// stored unzipped. The name is the last part of FileName (the client sends its local path without the
        /// extension) plus "." + FileExt; an empty FileName gets a new unique name.
        /// </summary>
        public string Upload(byte[] data, string fileName, string fileExt, string param, string sign, bool zipped, bool image)
        {
            Session s = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", fileName, fileExt, param, key)));
            if (data == null) throw new SoapFault("上传的文件为空");
            byte[] raw = zipped ? DataCtrl.UnzipByte(data) : data;
            string baseName = fileName ?? "";
            int cut = Math.Max(baseName.LastIndexOf('/'), baseName.LastIndexOf('\\'));
            baseName = SafeName(baseName.Substring(cut + 1).Trim());
            if (baseName.Length == 0)
            {
                baseName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Guid.NewGuid().ToString("N").Substring(0, 6);
            }
            string ext = SafeName((fileExt ?? "").Trim().TrimStart('.'));
            string stored = ext.Length > 0 ? baseName + "." + ext : baseName;
            File.WriteAllBytes(Path.Combine(image ? m_ImageDir : m_FileDir, stored), raw);
            ServerHost.Log("upload {0} ({1} bytes) by {2}", stored, raw.Length, s.UserName);
            return stored;
        }

        /// <summary>DownloadCA (gzip) / DownloadNZCA (raw): a stored file or image by its stored name.</summary>
        public byte[] Download(string fileName, string param, string sign, bool zipped)
        {
            Session s = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}", fileName, param, key)));
            string path = StoredPath(fileName);
            if (path == null) throw new SoapFault("文件不存在：" + fileName);
            byte[] raw = File.ReadAllBytes(path);
            ServerHost.Log("download {0} ({1} bytes) by {2}", fileName, raw.Length, s.UserName);
            return zipped ? DataCtrl.ZipByte(raw) : raw;
        }

        /// <summary>FileToDBStreamCA: writes a stored file into wfpserver.&lt;TableName&gt;.&lt;FieldName&gt; of row Objid.</summary>
        public void FileToDBStream(string fileName, string tableName, string fieldName, int objid, string userName, string param, string sign)
        {
            Session s = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", fileName, tableName, fieldName, objid, userName, param, key)));
            CheckIdentifiers(tableName, fieldName);
            string path = StoredPath(fileName);
            if (path == null) throw new SoapFault("文件不存在：" + fileName);
            using (MySqlConnection cn = m_Sessions.Open())
            using (MySqlCommand cmd = new MySqlCommand(string.Format("UPDATE wfpserver.`{0}` SET `{1}` = @data WHERE Objid = @objid", tableName, fieldName), cn))
            {
                cmd.Parameters.AddWithValue("@data", File.ReadAllBytes(path));
                cmd.Parameters.AddWithValue("@objid", objid);
                if (cmd.ExecuteNonQuery() == 0) throw new SoapFault(string.Format("{0} 中没有 Objid = {1} 的记录", tableName, objid));
            }
            ServerHost.Log("file {0} -> {1}.{2} #{3} by {4}", fileName, tableName, fieldName, objid, s.UserName);
        }

        /// <summary>DBStreamToFileCA: writes wfpserver.&lt;TableName&gt;.&lt;FieldName&gt; of row Objid to a stored file; returns its name.</summary>
        public string DBStreamToFile(string tableName, string fieldName, string fileName, int objid, string userName, string param, string sign)
        {
            Session s = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", tableName, fileName, fieldName, objid, userName, param, key)));
            CheckIdentifiers(tableName, fieldName);
            object data;
            using (MySqlConnection cn = m_Sessions.Open())
            using (MySqlCommand cmd = new MySqlCommand(string.Format("SELECT `{1}` FROM wfpserver.`{0}` WHERE Objid = @objid", tableName, fieldName), cn))
            {
                cmd.Parameters.AddWithValue("@objid", objid);
                data = cmd.ExecuteScalar();
            }
            if (!(data is byte[])) throw new SoapFault(string.Format("{0} 中 Objid = {1} 的记录没有文件数据", tableName, objid));
            string stored = SafeName(Path.GetFileName((fileName ?? "").Replace('\\', '/')));
            if (stored.Length == 0) stored = tableName + "_" + objid;
            File.WriteAllBytes(Path.Combine(m_FileDir, stored), (byte[])data);
            ServerHost.Log("{0}.{1} #{2} -> file {3} by {4}", tableName, fieldName, objid, stored, s.UserName);
            return stored;
        }

        /// <summary>SaveRecordStreamCA: keeps the client's zipped DataSet for (TaskID, work table).</summary>
        public void SaveRecordStream(string userName, int taskID, string worktable, string param, byte[] data, string sign)
        {
            Session s = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}", userName, taskID, worktable, param, key)));
            using (MySqlConnection cn = m_Sessions.Open())
            using (MySqlCommand cmd = new MySqlCommand("REPLACE INTO wfpserver.sys_recordstream (TaskID, WorkTable, UserName, Data, SaveTime) VALUES (@t, @w, @u, @d, NOW())", cn))
            {
                cmd.Parameters.AddWithValue("@t", taskID);
                cmd.Parameters.AddWithValue("@w", worktable);
                cmd.Parameters.AddWithValue("@u", s.UserName);
                cmd.Parameters.AddWithValue("@d", data);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>GetRecordStreamCA: the zipped DataSet saved for (TaskID, work table), or null.</summary>
        public byte[] GetRecordStream(int taskID, string worktable, string param, string sign)
        {
            m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", taskID, worktable, param, key)));
            using (MySqlConnection cn = m_Sessions.Open())
            using (MySqlCommand cmd = new MySqlCommand("SELECT Data FROM wfpserver.sys_recordstream WHERE TaskID = @t AND WorkTable = @w", cn))
            {
                cmd.Parameters.AddWithValue("@t", taskID);
                cmd.Parameters.AddWithValue("@w", worktable);
                return cmd.ExecuteScalar() as byte[];
            }
        }

        public byte[] ReadImage(string name)
        {
            string safe = SafeName(name);
            if (safe.Length == 0 || safe != name) return null;
            string path = Path.Combine(m_ImageDir, safe);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        string StoredPath(string fileName)
        {
            string safe = SafeName(Path.GetFileName((fileName ?? "").Replace('\\', '/')));
            if (safe.Length == 0) return null;
            foreach (string dir in new[] { m_FileDir, m_ImageDir })
            {
                string path = Path.Combine(dir, safe);
                if (File.Exists(path)) return path;
            }
            return null;
        }

        static void CheckIdentifiers(string tableName, string fieldName)
        {
            if (tableName == null || fieldName == null || !Identifier.IsMatch(tableName) || !Identifier.IsMatch(fieldName))
            {
                throw new SoapFault("表名或字段名无效");
            }
        }

        /// <summary>A file name without folders or characters a file system refuses.</summary>
        static string SafeName(string name)
        {
            if (name == null) return "";
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c.ToString(), "");
            name = name.Replace("/", "").Replace("\\", "").Replace(":", "");
            return name == "." || name == ".." ? "" : name;
        }

        public static string ContentType(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".bmp": return "image/bmp";
                default: return "application/octet-stream";
            }
        }
    }
}
