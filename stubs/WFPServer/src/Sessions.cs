// Stand-in for the WFP application server: users, login sessions and the MD5 signatures of the file calls.
using System;
using System.Collections.Generic;
using MySqlConnector;

namespace WFPServer
{
    public class Session
    {
        public string Key;
        public string UserName;
        public string DBName;
    }

    /// <summary>
    /// Sessions live in wfpserver.sys_session: login adds one (Online = 1), logout takes it offline.
    /// A request whose key is not an online session is refused with ",请重新登录！".
    /// </summary>
    public class Sessions
    {
        public const string ReLogin = "登录已失效或会话密钥无效,请重新登录！";
        readonly string m_ConnectionString;

        public Sessions(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        public MySqlConnection Open()
        {
            MySqlConnection cn = new MySqlConnection(m_ConnectionString);
            cn.Open();
            using (MySqlCommand cmd = new MySqlCommand("SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',MSSQL')", cn))
            {
                cmd.ExecuteNonQuery();
            }
            return cn;
        }

        /// <summary>Checks user and password; returns the new session, or null with the refusal in err.</summary>
        public Session Login(string user, string password, string machineName, out string err)
        {
            err = null;
            using (MySqlConnection cn = Open())
            {
                string dbName = null;
                int enabled = 0;
                using (MySqlCommand cmd = new MySqlCommand("SELECT DBName, Enabled FROM sys_user WHERE UserName = @u AND UserPass = MD5(@p)", cn))
                {
                    cmd.Parameters.AddWithValue("@u", user ?? "");
                    cmd.Parameters.AddWithValue("@p", password ?? "");
                    using (MySqlDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            dbName = r.GetString(0);
                            enabled = r.GetInt32(1);
                        }
                    }
                }
                if (dbName == null)
                {
                    err = "用户名或密码错误！";
                    return null;
                }
                if (enabled == 0)
                {
                    err = "此账号已停用！";
                    return null;
                }
                Session s = new Session { Key = Guid.NewGuid().ToString("N"), UserName = user, DBName = dbName };
                using (MySqlCommand cmd = new MySqlCommand("INSERT INTO sys_session (SessionKey, UserName, DBName, MachineName, LoginTime, LastSeen, Online) VALUES (@k, @u, @d, @m, NOW(), NOW(), 1)", cn))
                {
                    cmd.Parameters.AddWithValue("@k", s.Key);
                    cmd.Parameters.AddWithValue("@u", s.UserName);
                    cmd.Parameters.AddWithValue("@d", s.DBName);
                    cmd.Parameters.AddWithValue("@m", machineName);
                    cmd.ExecuteNonQuery();
                }
                return s;
            }
        }

        public Session Find(string key)
        {
            if (string.IsNullOrEmpty(key)) return null;
            using (MySqlConnection cn = Open())
            using (MySqlCommand cmd = new MySqlCommand("SELECT UserName, DBName FROM sys_session WHERE SessionKey = @k AND Online = 1", cn))
            {
                cmd.Parameters.AddWithValue("@k", key);
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read()) return null;
                    return new Session { Key = key, UserName = r.GetString(0), DBName = r.GetString(1) };
                }
            }
        }

        public void Touch(Session s)
        {
            Exec("UPDATE sys_session SET LastSeen = NOW() WHERE SessionKey = @k", s.Key);
        }

        public void Logout(Session s)
        {
            Exec("UPDATE sys_session SET Online = 0, LastSeen = NOW() WHERE SessionKey = @k", s.Key);
        }

        /// <summary>
        /// The file calls carry MD5(arguments + session key) instead of the key itself: the session is the
        /// online one whose key gives the same signature.
        /// </summary>
        public Session FindBySign(string sign, Func<string, string> signOf)
        {
            if (!string.IsNullOrEmpty(sign))
            {
                foreach (Session s in Online())
                {
                    if (string.Equals(signOf(s.Key), sign, StringComparison.OrdinalIgnoreCase)) return s;
                }
            }
            throw new SoapFault("签名校验失败," + ReLogin.Substring(ReLogin.IndexOf("请重新登录")));
        }

        List<Session> Online()
        {
            List<Session> list = new List<Session>();
            using (MySqlConnection cn = Open())
            using (MySqlCommand cmd = new MySqlCommand("SELECT SessionKey, UserName, DBName FROM sys_session WHERE Online = 1 ORDER BY LastSeen DESC", cn))
            using (MySqlDataReader r = cmd.ExecuteReader())
            {
                while (r.Read()) list.Add(new Session { Key = r.GetString(0), UserName = r.GetString(1), DBName = r.GetString(2) });
            }
            return list;
        }

        void Exec(string sql, string key)
        {
            using (MySqlConnection cn = Open())
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                cmd.Parameters.AddWithValue("@k", key);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
