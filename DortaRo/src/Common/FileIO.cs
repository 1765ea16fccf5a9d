using System;
using System.Data;
using System.IO;
using System.Text;

namespace DortaRo.Common
{
    /// <summary>
    /// File helpers for logs, retry files and the CSV copies of imported tables.
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// Creates the folder (and its parents) when it is missing.
        /// </summary>
        public static void CreateFilePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            path = Native(path);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        public static bool FileExists(string file)
        {
            return !string.IsNullOrEmpty(file) && File.Exists(Native(file));
        }

        /// <summary>
        /// The callers build paths with backslashes; where the system separator is '/', they are
        /// turned into it.
        /// </summary>
        private static string Native(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>
        /// 文件分割: returns the file to write next. The file's folder is created. While the file
        /// holds maxMB megabytes or more, name_1.ext, name_2.ext ... are tried in turn.
        /// </summary>
        public static string NextFileName(string filePath, string ext, int maxMB = 5)
        {
            filePath = Native(filePath);
            string dir = Path.GetDirectoryName(filePath);
            CreateFilePath(dir);
            string suffix = "." + ext;
            string stem = filePath.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) ? filePath.Substring(0, filePath.Length - suffix.Length) : filePath;
            long max = (long)maxMB * 1024 * 1024;
            string name = stem + suffix;
            for (int i = 1; File.Exists(name) && new FileInfo(name).Length >= max; i++)
            {
                name = string.Format("{0}_{1}{2}", stem, i, suffix);
            }
            return name;
        }

        /// <summary>
        /// Writes the table as path\name.csv (header line, then one line per row; cells holding
        /// a comma, quote or line break are quoted). append adds the rows to an existing file.
        /// </summary>
        public static void createCsv(DataTable dt, string path, string name, bool append)
        {
            CreateFilePath(path);
            string file = Path.Combine(Native(path), name + ".csv");
            bool header = !(append && File.Exists(file));
            using (StreamWriter sw = new StreamWriter(file, append, Encoding.UTF8))
            {
                if (header)
                {
                    string[] cols = new string[dt.Columns.Count];
                    for (int i = 0; i < cols.Length; i++) cols[i] = CsvCell(dt.Columns[i].ColumnName);
                    sw.WriteLine(string.Join(",", cols));
                }
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted) continue;
                    string[] cells = new string[dt.Columns.Count];
                    for (int i = 0; i < cells.Length; i++) cells[i] = CsvCell(dr[i].ToString());
                    sw.WriteLine(string.Join(",", cells));
                }
            }
        }

        private static string CsvCell(string s)
        {
            if (s.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return s;
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
    }
}
