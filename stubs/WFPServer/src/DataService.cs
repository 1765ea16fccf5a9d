// Stand-in for the WFP application server: WFP_SYS_BytesCA (catalog SQL per Objname and RunSqlType) and WFP_SYS_ExeWTRunCA.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;
using WFPPublic;
using WFPPublic.BytesQuery;

namespace WFPServer
{
    /// <summary>
    /// Runs what a request names: the SQL stored in wfpserver.sys_catalog for (Objname, RunSqlType), with
    /// every @name in it bound to the request parameter of that name (NULL when the request has none).
    /// "AGT_TRAD." in the SQL and the connection's database are the business database: the request's
    /// AGT_TRAD. parameter, else the logged-in user's database.
    /// </summary>
    public class DataService
    {
        /// <summary>Replies of these types start with the statement's results at Tables[0]; all others
        /// carry the field settings of Objname in Tables[0] and the results from Tables[1] on.</summary>
        static readonly string[] DataChangeTypes = { "Insert", "Update", "Delete", "CtrlReturnTable" };
        static readonly Regex ParamName = new Regex(@"(?<![@\w])@([A-Za-z0-9_$.\u0080-\uFFFF]+)", RegexOptions.Compiled);
        static readonly Regex DbSwitch = new Regex(@"\bAGT_TRAD\.", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        static readonly Regex DbName = new Regex(@"^[A-Za-z0-9_]{1,64}$", RegexOptions.Compiled);
        const byte WireVersion = 3;

        readonly Sessions m_Sessions;

        public DataService(Sessions sessions)
        {
            m_Sessions = sessions;
        }

        public byte[] BytesCA(byte[] argsBts)
        {
            ExeSQLSEArgs args = new ExeSQLSEArgs();
            string info;
            if (argsBts == null || !args.LoadFromBytes(argsBts, out info))
            {
                return Fail("请求数据无法解析");
            }
            string objname = args.EObjname;
            string type = Enum.GetName(typeof(RunSqlType), args.ExecuteType) ?? ((int)args.ExecuteType).ToString();
            try
            {
                if (string.Equals(objname, "WT_SYS_UserLogin", StringComparison.OrdinalIgnoreCase))
                {
                    return Login(args);
                }
                Session session = m_Sessions.Find(args.EncryptKey2);
                if (session == null)
                {
                    ServerHost.Log("BytesCA {0} ({1}) refused: no session", objname, type);
                    return Fail(Sessions.ReLogin);
                }
                bool logout = string.Equals(objname, "WT_SYS_UserLogout", StringComparison.OrdinalIgnoreCase);
                bool keepAlive = string.Equals(objname, "WT_SYS_Message", StringComparison.OrdinalIgnoreCase);
                if (logout) m_Sessions.Logout(session);
                if (keepAlive) m_Sessions.Touch(session);

                string db = BusinessDb(args.Param, session);
                using (MySqlConnection cn = m_Sessions.Open())
                {
                    string sql = CatalogSql(cn, objname, type);
                    // A work without a close command (CloseForm row) closes: the reply is then only the field settings.
                    if (sql == null && !logout && !keepAlive && type != "CloseForm")
                    {
                        ServerHost.Log("BytesCA {0} ({1}) user {2}: not in catalog", objname, type, session.UserName);
                        return Fail(string.Format("对象 {0} ({1}) 未在服务器目录 wfpserver.sys_catalog 中定义", objname, type));
                    }
                    bool dataChange = Array.IndexOf(DataChangeTypes, type) >= 0;
                    DataSet ds = new DataSet();
                    if (!dataChange)
                    {
                        DataTable fieldSet = FieldSet(cn, objname);
                        fieldSet.TableName = "Table";
                        ds.Tables.Add(fieldSet);
                    }
                    int affected = 0;
                    List<DataTable> results = new List<DataTable>();
                    if (sql != null)
                    {
                        cn.ChangeDatabase(db);
                        LoadUpload(cn, args.UpdateBytes);
                        results = Execute(cn, sql, db, name => ValueOf(args.Param, name, session, args.TaskID, db), out affected);
                    }
                    // Without a result set, a data change answers one row RowsAffected; a query answers only the
                    // field settings (PelnoTix.OrderWeight's WT_USR_T1008_28 check reads a second table as a refusal).
                    if (results.Count == 0 && dataChange)
                    {
                        DataTable t = new DataTable();
                        t.Columns.Add("RowsAffected", typeof(int));
                        t.Rows.Add(affected);
                        results.Add(t);
                    }
                    foreach (DataTable t in results)
                    {
                        t.TableName = ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count;
                        ds.Tables.Add(t);
                    }
                    ServerHost.Log("BytesCA {0} ({1}) user {2} db {3}: {4} table(s), {5} row(s)", objname, type, session.UserName, db,
                        ds.Tables.Count, ds.Tables[ds.Tables.Count - 1].Rows.Count);
                    return Ok(ds);
                }
            }
            catch (Exception e)
            {
                ServerHost.Log("BytesCA {0} ({1}) failed: {2}", objname, type, e.Message);
                return Fail(string.Format("{0} 执行失败：{1}", objname, e.Message));
            }
        }

        /// <summary>
        /// WT_SYS_UserLogin: Tables[1] carries sessionkey and dbswitch ('AGT_TRAD.','&lt;db&gt;'), which the
        /// client keeps for every later call.
        /// </summary>
        byte[] Login(ExeSQLSEArgs args)
        {
            string user = ParamText(args.Param, "WFPUSER");
            string err;
            Session s = m_Sessions.Login(user, ParamText(args.Param, "WFPPASS"), ParamText(args.Param, "MachineName"), out err);
            if (s == null)
            {
                ServerHost.Log("login {0} refused: {1}", user, err);
                return Fail(err);
            }
            DataSet ds = new DataSet();
            DataTable info = new DataTable("Table");
            ds.Tables.Add(info);
            DataTable row = new DataTable("Table1");
            row.Columns.Add("sessionkey", typeof(string));
            row.Columns.Add("dbswitch", typeof(string));
            row.Columns.Add("username", typeof(string));
            row.Columns.Add("dbname", typeof(string));
            row.Rows.Add(s.Key, string.Format("'AGT_TRAD.','{0}'", s.DBName), s.UserName, s.DBName);
            ds.Tables.Add(row);
            ServerHost.Log("login {0}: session {1}, db {2}", user, s.Key, s.DBName);
            return Ok(ds);
        }

        /// <summary>
        /// WFP_SYS_ExeWTRunCA: runs the catalog row (SqlType, 'WTRun') with @WordKey1..3, @UserName and the
        /// parameters of Param; the reply is DataCtrl.ZipDataset of its results (Tables[0] first).
        /// </summary>
        public byte[] ExeWTRunCA(string sqlType, string param, string eWordKey1, string eWordKey2, string eWordKey3, string eUserName, string sign)
        {
            // The client passes these through encryptMeg.Encrypt, which is the identity (029).
            string w1 = eWordKey1, w2 = eWordKey2, w3 = eWordKey3, userName = eUserName;
            Session session = m_Sessions.FindBySign(sign, key => Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", sqlType, param, w1, w2, w3, userName, key)));
            ParaList list = new ParaList();
            list.Parse(param);
            list.AddParameter("WordKey1", w1);
            list.AddParameter("WordKey2", w2);
            list.AddParameter("WordKey3", w3);
            list.AddParameter("UserName", userName);
            string db = BusinessDb(list, session);
            using (MySqlConnection cn = m_Sessions.Open())
            {
                string sql = CatalogSql(cn, sqlType, "WTRun");
                if (sql == null)
                {
                    throw new SoapFault(string.Format("对象 {0} (WTRun) 未在服务器目录 wfpserver.sys_catalog 中定义", sqlType));
                }
                cn.ChangeDatabase(db);
                int affected;
                DataSet ds = new DataSet();
                foreach (DataTable t in Execute(cn, sql, db, name => ValueOf(list, name, session, 0, db), out affected))
                {
                    t.TableName = ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count;
                    ds.Tables.Add(t);
                }
                ServerHost.Log("ExeWTRunCA {0} {1} user {2}: {3} table(s)", sqlType, w1, session.UserName, ds.Tables.Count);
                return DataCtrl.ZipDataset(ds);
            }
        }

        internal string CatalogSql(MySqlConnection cn, string objname, string type)
        {
            using (MySqlCommand cmd = new MySqlCommand("SELECT SqlText FROM wfpserver.sys_catalog WHERE Objname = @o AND RunSqlType = @t", cn))
            {
                cmd.Parameters.AddWithValue("@o", objname ?? "");
                cmd.Parameters.AddWithValue("@t", type);
                object sql = cmd.ExecuteScalar();
                return sql == null || sql == DBNull.Value ? null : sql.ToString();
            }
        }

        /// <summary>The field settings of a work table (WorkFieldSet), empty for other objects.</summary>
        DataTable FieldSet(MySqlConnection cn, string objname)
        {
            using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM wfpserver.wt_workfieldset WHERE WorkTable = @o ORDER BY FieldOrder", cn))
            {
                cmd.Parameters.AddWithValue("@o", objname ?? "");
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    return ReadTable(r);
                }
            }
        }

        internal string BusinessDb(ParaList list, Session session)
        {
            string db = ParamText(list, "AGT_TRAD.");
            if (string.IsNullOrEmpty(db)) db = session.DBName;
            // A switch in the '<database>.<schema>.' form (WareHouse's WMS) names the database before the first dot.
            if (db.IndexOf('.') > 0) db = db.Substring(0, db.IndexOf('.'));
            if (!DbName.IsMatch(db)) throw new Exception("数据库名无效：" + db);
            return db;
        }

        /// <summary>
        /// The value bound to @name: the request parameter of that name (arrays as a comma list), else
        /// SYSUser (the session's user), SYSTaskID (the request's TaskID) or SYSDB (the business database),
        /// else NULL.
        /// </summary>
        static object ValueOf(ParaList list, string name, Session session, int taskID, string db)
        {
            Parameter p = list == null ? null : list[name];
            if (p != null)
            {
                object v = p.Value;
                if (v == null) return DBNull.Value;
                if (v is Array && !(v is byte[]))
                {
                    List<string> items = new List<string>();
                    foreach (object o in (Array)v) items.Add(Convert.ToString(o));
                    return string.Join(",", items.ToArray());
                }
                return v;
            }
            if (string.Equals(name, "SYSUser", StringComparison.OrdinalIgnoreCase)) return session.UserName;
            if (string.Equals(name, "SYSTaskID", StringComparison.OrdinalIgnoreCase)) return taskID;
            if (string.Equals(name, "SYSDB", StringComparison.OrdinalIgnoreCase)) return db;
            return DBNull.Value;
        }

        static string ParamText(ParaList list, string name)
        {
            Parameter p = list == null ? null : list[name];
            return p == null || p.Value == null ? null : p.Value.ToString();
        }

        /// <summary>Runs the SQL with its @names bound; returns every result set that has columns.</summary>
        internal static List<DataTable> Execute(MySqlConnection cn, string sql, string db, Func<string, object> valueOf, out int affected)
        {
            sql = DbSwitch.Replace(sql, db + ".");
            List<DataTable> tables = new List<DataTable>();
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                HashSet<string> bound = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (Match m in ParamName.Matches(sql))
                {
                    string name = m.Groups[1].Value;
                    if (bound.Add(name))
                    {
                        cmd.Parameters.AddWithValue("@" + name, valueOf(name));
                    }
                }
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    do
                    {
                        if (r.FieldCount > 0) tables.Add(ReadTable(r));
                    } while (r.NextResult());
                    affected = Math.Max(r.RecordsAffected, 0);
                }
            }
            return tables;
        }

        /// <summary>
        /// One result set as a DataTable, with column types narrowed to those the wire codec carries
        /// (string, int, long, decimal, double, bool, DateTime, byte[]).
        /// </summary>
        static DataTable ReadTable(MySqlDataReader r)
        {
            DataTable t = new DataTable();
            Type[] types = new Type[r.FieldCount];
            for (int i = 0; i < r.FieldCount; i++)
            {
                string name = r.GetName(i);
                string unique = name;
                for (int n = 1; t.Columns.Contains(unique); n++) unique = name + n;
                types[i] = WireType(r.GetFieldType(i));
                t.Columns.Add(unique, types[i]);
            }
            object[] values = new object[r.FieldCount];
            while (r.Read())
            {
                for (int i = 0; i < values.Length; i++)
                {
                    object v = r.IsDBNull(i) ? DBNull.Value : r.GetValue(i);
                    if (v != DBNull.Value && v.GetType() != types[i])
                    {
                        v = types[i] == typeof(string) ? Convert.ToString(v) : Convert.ChangeType(v, types[i]);
                    }
                    values[i] = v;
                }
                t.Rows.Add(values);
            }
            return t;
        }

        static Type WireType(Type t)
        {
            if (t == typeof(sbyte) || t == typeof(byte) || t == typeof(short) || t == typeof(ushort)) return typeof(int);
            if (t == typeof(uint)) return typeof(long);
            if (t == typeof(ulong)) return typeof(decimal);
            if (t == typeof(float)) return typeof(double);
            if (t == typeof(string) || t == typeof(int) || t == typeof(long) || t == typeof(decimal) || t == typeof(double)
                || t == typeof(bool) || t == typeof(DateTime) || t == typeof(byte[])) return t;
            return typeof(string);
        }

        /// <summary>
        /// A DataSet the client uploaded with the request (UpdateBytes) becomes the temporary tables tempinto,
        /// tempinto1, ... of this connection, for the catalog SQL to read.
        /// </summary>
        static void LoadUpload(MySqlConnection cn, byte[] updateBytes)
        {
            if (updateBytes == null || updateBytes.Length == 0) return;
            string err = null;
            DataSetParse parse = new DataSetParse();
            try
            {
                if (!parse.Parse(updateBytes, true, ref err) || parse.DataSet == null)
                {
                    throw new Exception("上传数据无法解析：" + err);
                }
                for (int n = 0; n < parse.DataSet.Tables.Count; n++)
                {
                    DataTable t = parse.DataSet.Tables[n];
                    string name = n == 0 ? "tempinto" : "tempinto" + n;
                    StringBuilder create = new StringBuilder("DROP TEMPORARY TABLE IF EXISTS " + name + "; CREATE TEMPORARY TABLE " + name + " (");
                    StringBuilder insert = new StringBuilder("INSERT INTO " + name + " VALUES (");
                    for (int i = 0; i < t.Columns.Count; i++)
                    {
                        if (i > 0) { create.Append(", "); insert.Append(", "); }
                        create.Append('`').Append(t.Columns[i].ColumnName.Replace("`", "``")).Append("` ").Append(SqlType(t.Columns[i].DataType));
                        insert.Append("@p").Append(i);
                    }
                    create.Append(")");
                    insert.Append(")");
                    using (MySqlCommand cmd = new MySqlCommand(create.ToString(), cn)) cmd.ExecuteNonQuery();
                    foreach (DataRow row in t.Rows)
                    {
                        using (MySqlCommand cmd = new MySqlCommand(insert.ToString(), cn))
                        {
                            for (int i = 0; i < t.Columns.Count; i++) cmd.Parameters.AddWithValue("@p" + i, row[i]);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            finally
            {
                parse.Dispose();
            }
        }

        static string SqlType(Type t)
        {
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte)) return "int";
            if (t == typeof(long)) return "bigint";
            if (t == typeof(decimal)) return "decimal(28,8)";
            if (t == typeof(double) || t == typeof(float)) return "double";
            if (t == typeof(bool)) return "tinyint(1)";
            if (t == typeof(DateTime)) return "datetime";
            if (t == typeof(byte[])) return "longblob";
            return "longtext";
        }

        static byte[] Ok(DataSet ds)
        {
            return new ExeSQLSEResult(WireVersion, true, null, WFPPublic.BytesQuery.BytesQuery.QueryDataSet(WireVersion, ds)).ToBytes();
        }

        static byte[] Fail(string message)
        {
            return new ExeSQLSEResult(WireVersion, false, message, null).ToBytes();
        }
    }
}
