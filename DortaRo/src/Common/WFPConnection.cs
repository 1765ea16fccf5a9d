using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace DortaRo.Common
{
    /// <summary>
    /// Settings shared by every WFPConnection: the config file that holds the connection string
    /// (appSettings key ConnectionString) and the event log errors go to.
    /// </summary>
    public static class WFPConnectionObj
    {
        public static string WebConfigPath { get; set; }

        public static EventLog EventLog { get; set; }

        /// <summary>
        /// appSettings ConnectionString of WebConfigPath, else of the program's own config, else
        /// the local server's wfp database.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                string cs = null;
                if (!string.IsNullOrEmpty(WebConfigPath) && File.Exists(WebConfigPath))
                {
                    ExeConfigurationFileMap map = new ExeConfigurationFileMap() { ExeConfigFilename = WebConfigPath };
                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                    KeyValueConfigurationElement e = config.AppSettings.Settings["ConnectionString"];
                    if (e != null) cs = e.Value;
                }
                if (string.IsNullOrEmpty(cs)) cs = ConfigurationManager.AppSettings["ConnectionString"];
                if (string.IsNullOrEmpty(cs))
                    cs = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
                return cs;
            }
        }
    }

    /// <summary>
    /// The data layer on MariaDB: stored procedures by name ("wfp..pr_X" is procedure pr_X of
    /// database wfp; a name without a database is looked up in the connection's database), raw
    /// SQL and bulk insert of a DataTable. Errors come back as text, never as exceptions.
    /// </summary>
    public class WFPConnection
    {
        private readonly string m_ConnectionString;

        public WFPConnection()
            : this(null)
        {
        }

        public WFPConnection(string connectionString)
        {
            m_ConnectionString = string.IsNullOrEmpty(connectionString) ? WFPConnectionObj.ConnectionString : connectionString;
        }

        private MySqlConnection Open()
        {
            MySqlConnection con = new MySqlConnection(m_ConnectionString);
            con.Open();
            using (MySqlCommand cmd = new MySqlCommand("SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',MSSQL')", con))
                cmd.ExecuteNonQuery();
            return con;
        }

        /// <summary>
        /// Runs the procedure and returns its result sets (Table, Table1, ...). Parameters are
        /// matched by name (without '@'; the procedure may name them p_name); a procedure
        /// parameter not given gets NULL, a given one the procedure lacks is an error.
        /// </summary>
        public DataSet ExcuteSpDataSet(string spName, out string err, params SqlParameter[] parameters)
        {
            err = null;
            DataSet ds = new DataSet();
            try
            {
                string db, proc;
                SplitName(spName, out db, out proc);
                using (MySqlConnection con = Open())
                {
                    if (string.IsNullOrEmpty(db)) db = con.Database;
                    List<string> names = new List<string>();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA=@db AND ROUTINE_NAME=@p AND ROUTINE_TYPE='PROCEDURE'", con))
                    {
                        cmd.Parameters.AddWithValue("@db", db);
                        cmd.Parameters.AddWithValue("@p", proc);
                        if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                            throw new Exception(string.Format("找不到存储过程 '{0}'。", spName));
                        cmd.CommandText = "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA=@db AND SPECIFIC_NAME=@p AND ROUTINE_TYPE='PROCEDURE' AND PARAMETER_MODE IS NOT NULL ORDER BY ORDINAL_POSITION";
                        using (MySqlDataReader rd = cmd.ExecuteReader())
                            while (rd.Read()) names.Add(rd.GetString(0));
                    }

                    object[] values = new object[names.Count];
                    for (int i = 0; i < values.Length; i++) values[i] = DBNull.Value;
                    foreach (SqlParameter p in parameters ?? new SqlParameter[0])
                    {
                        string name = p.ParameterName.Trim().TrimStart('@');
                        int k = names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(n, "p_" + name, StringComparison.OrdinalIgnoreCase));
                        if (k < 0)
                            throw new Exception(string.Format("过程 {0} 没有名为 @{1} 的参数。", spName, name));
                        values[k] = p.Value ?? DBNull.Value;
                    }

                    StringBuilder call = new StringBuilder();
                    call.AppendFormat("CALL {0}.{1}(", Quote(db), Quote(proc));
                    MySqlCommand command = new MySqlCommand() { Connection = con, CommandTimeout = 600 };
                    for (int i = 0; i < values.Length; i++)
                    {
                        call.Append(i == 0 ? "" : ",").Append("@p").Append(i);
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    command.CommandText = call.Append(")").ToString();
                    using (MySqlDataAdapter da = new MySqlDataAdapter(command))
                        da.Fill(ds);
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                WriteEvent(spName + ": " + ex.Message);
            }
            return ds;
        }

        /// <summary>
        /// Runs a SQL batch; err is null on success. The T-SQL batches the callers build (the
        /// staging-table batch of DataHelper.GetCreateTableSql and "if exists (select id from
        /// db..sysobjects ...) begin ... end") are carried out with their MariaDB equivalents;
        /// "db..table" names become "db.table".
        /// </summary>
        public void ExecuteDataReader(string sql, out string err)
        {
            err = null;
            try
            {
                using (MySqlConnection con = Open())
                {
                    if (!CreateStagingTable(con, sql))
                    {
                        Match m = Regex.Match(sql, @"^\s*if\s+(not\s+)?exists\s*\(\s*select\s+id\s+from\s+(\S+?)\.\.sysobjects\s+where\s+name\s*=\s*'((?:[^']|'')*)'\s*\)\s*begin\s(.*)\send\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (m.Success)
                        {
                            bool exists = TableExists(con, Unquote(m.Groups[2].Value), m.Groups[3].Value.Replace("''", "'"));
                            if (exists == !m.Groups[1].Success)
                                Execute(con, DotDot(m.Groups[4].Value));
                        }
                        else
                        {
                            Execute(con, DotDot(sql));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                WriteEvent(ex.Message + "\r\n" + sql);
            }
        }

        /// <summary>
        /// Inserts every row of dt into tableName ("db..[table]"), columns matched by name, in one
        /// transaction. Returns null on success, else the error text.
        /// </summary>
        public string DataBulkCopy(DataTable dt, string tableName)
        {
            try
            {
                string db, table;
                SplitName(tableName, out db, out table);
                string target = string.IsNullOrEmpty(db) ? Quote(table) : Quote(db) + "." + Quote(table);
                StringBuilder cols = new StringBuilder();
                foreach (DataColumn dc in dt.Columns)
                    cols.Append(cols.Length == 0 ? "" : ",").Append(Quote(dc.ColumnName));
                int perBatch = Math.Max(1, 2000 / Math.Max(1, dt.Columns.Count));
                using (MySqlConnection con = Open())
                using (MySqlTransaction tr = con.BeginTransaction())
                {
                    for (int start = 0; start < dt.Rows.Count; start += perBatch)
                    {
                        MySqlCommand cmd = new MySqlCommand() { Connection = con, Transaction = tr, CommandTimeout = 600 };
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("INSERT INTO {0} ({1}) VALUES ", target, cols);
                        for (int r = start; r < Math.Min(dt.Rows.Count, start + perBatch); r++)
                        {
                            sb.Append(r == start ? "(" : ",(");
                            for (int c = 0; c < dt.Columns.Count; c++)
                            {
                                string pn = "@r" + (r - start) + "c" + c;
                                sb.Append(c == 0 ? "" : ",").Append(pn);
                                cmd.Parameters.AddWithValue(pn, dt.Rows[r][c] ?? DBNull.Value);
                            }
                            sb.Append(")");
                        }
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                return null;
            }
            catch (Exception ex)
            {
                WriteEvent(tableName + ": " + ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// The batch of DataHelper.GetCreateTableSql(two): drop the table when its column count
        /// differs, create it when missing (with its 订单编号 index), then empty it. Returns false
        /// when sql is not such a batch.
        /// </summary>
        private static bool CreateStagingTable(MySqlConnection con, string sql)
        {
            Match t = Regex.Match(sql, @"create table ((?:\[(?:[^\]]|\]\])*\])|\S+?)\.\.((?:\[(?:[^\]]|\]\])*\])|\S+?) \((.*?) \)  (create index (\S+) on|end )", RegexOptions.Singleline);
            Match n = Regex.Match(sql, @"if\(@ta_count !='(\d+)'\)");
            if (!t.Success || !n.Success) return false;
            string db = Unquote(t.Groups[1].Value), table = Unquote(t.Groups[2].Value);
            string target = Quote(db) + "." + Quote(table);
            string columns = t.Groups[3].Value;
            columns = columns.Replace("[int] IDENTITY(1,1) NOT NULL", "int NOT NULL AUTO_INCREMENT PRIMARY KEY").Replace("[int]", "int");
            // Long varchar columns would pass MariaDB's row size limit; they are kept as text.
            columns = Regex.Replace(columns, @"varchar\((\d+)\)", m => int.Parse(m.Groups[1].Value) > 255 ? "text" : m.Value);

            bool exists = TableExists(con, db, table);
            if (exists)
            {
                using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=@db AND TABLE_NAME=@t", con))
                {
                    cmd.Parameters.AddWithValue("@db", db);
                    cmd.Parameters.AddWithValue("@t", table);
                    if (Convert.ToInt32(cmd.ExecuteScalar()).ToString() != n.Groups[1].Value)
                    {
                        Execute(con, "DROP TABLE " + target);
                        exists = false;
                    }
                }
            }
            if (!exists)
            {
                Execute(con, string.Format("CREATE TABLE {0} ({1}) DEFAULT CHARSET=utf8mb4", target, columns));
                if (t.Groups[5].Success)
                    Execute(con, string.Format("CREATE INDEX {0} ON {1} ([订单编号])", t.Groups[5].Value, target));
            }
            Execute(con, "TRUNCATE TABLE " + target);
            return true;
        }

        private static bool TableExists(MySqlConnection con, string db, string table)
        {
            using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA=@db AND TABLE_NAME=@t", con))
            {
                cmd.Parameters.AddWithValue("@db", db);
                cmd.Parameters.AddWithValue("@t", table);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private static void Execute(MySqlConnection con, string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, con) { CommandTimeout = 600 })
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// "db..name" becomes "db.name" outside of string literals.
        /// </summary>
        private static string DotDot(string sql)
        {
            StringBuilder sb = new StringBuilder(sql.Length);
            bool inString = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') inString = !inString;
                if (!inString && c == '.' && i + 1 < sql.Length && sql[i + 1] == '.')
                {
                    sb.Append('.');
                    i++;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits "db..[name]", "[db].[dbo].[name]", "db.name" or "name" into database and name.
        /// </summary>
        internal static void SplitName(string fullName, out string db, out string name)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            string s = fullName.Trim();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '[' || c == '`')
                {
                    char close = c == '[' ? ']' : '`';
                    for (i++; i < s.Length; i++)
                    {
                        if (s[i] == close)
                        {
                            if (i + 1 < s.Length && s[i + 1] == close) { cur.Append(close); i++; continue; }
                            break;
                        }
                        cur.Append(s[i]);
                    }
                }
                else if (c == '.')
                {
                    parts.Add(cur.ToString());
                    cur.Length = 0;
                }
                else cur.Append(c);
            }
            parts.Add(cur.ToString());
            parts.RemoveAll(p => p.Length == 0);
            name = parts.Count > 0 ? parts[parts.Count - 1] : "";
            db = parts.Count > 1 ? parts[0] : null;
        }

        private static string Unquote(string name)
        {
            string db, n;
            SplitName(name, out db, out n);
            return n;
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        private static void WriteEvent(string text)
        {
            try
            {
                if (WFPConnectionObj.EventLog != null)
                    WFPConnectionObj.EventLog.WriteEntry("WFPConnection " + text, EventLogEntryType.Error);
            }
            catch
            {
            }
        }
    }
}
