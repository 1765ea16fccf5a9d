/*
 * Resolves the program's folders and identity values as static properties: the startup folder, a
 * user-data folder inside that folder's parent, and per-database-user, per-login-user folders for
 * logs and settings. DBUserName and UserName are read from external static configuration and feed
 * those paths. Type is set by callers and picks the log folder and the Settings.ini section used
 * by Version, LastVersion and ClientVersion, so it should be assigned first. Failures are
 * swallowed, and a cached empty string fails the IsNullOrEmpty checks, so that lookup is tried
 * again on the next read.
 */
namespace MeldeNix
{

    /// <summary>
    /// 程序配置类
    /// </summary>
    public class AppConfiger
    {
        private static string _RootDir;
        /// <summary>
        /// 程序运行的当前目录
        /// </summary>
        public static string RootDir
        {
            get
            {
                if (string.IsNullOrEmpty(_RootDir))
                {
                    try
                    {
                        _RootDir = System.Windows.Forms.Application.StartupPath;
                    }
                    catch
                    {
                        _RootDir = "";
                    }
                }
                return _RootDir;
            }
        }


        private static string _UserDir;
        /// <summary>
        /// 用户数据目录
        /// </summary>
        public static string UserDir
        {
            get
            {
                if (string.IsNullOrEmpty(_UserDir))
                {
                    try
                    {
                        // Keeps every path segment except the last and rejoins them with
                        // backslashes, which gives the parent of RootDir whichever separator it
                        // used. Example: "C:\App\bin" splits into ["C:", "App", "bin"], and the
                        // loop covers i = 0 and 1, building "C:\" and then "C:\App".
                        string[] dirs = RootDir.Split('\\', '/');
                        string Dirs = "";
                        for (int i = 0; i < dirs.Length - 1; i++)
                        {
                            if (i == (dirs.Length - 2))
                                Dirs += (dirs[i]);
                            else
                                Dirs += (dirs[i]) + "\\";
                        }
                        // If RootDir is empty, the split gives one segment and the loop adds
                        // nothing. The result then starts with a backslash, which Windows resolves
                        // from the root of the current drive.
                        string udir = Dirs + "\\UserData_YFPDH";
                        if (!System.IO.Directory.Exists(udir))
                            System.IO.Directory.CreateDirectory(udir);

                        _UserDir = udir;
                    }
                    catch
                    {
                        _UserDir = "";
                    }
                }
                return _UserDir;
            }
        }

        private static string _LogsDir;

        /// <summary>
        /// 用户日志目录
        /// </summary>
        public static string LogsDir
        {
            get
            {
                // Rebuilt, and created if missing, on every read instead of being cached, so a
                // change to Type takes effect at once; _LogsDir only keeps the last result.
                string ldir = UserDir + "\\" + DBUserName + "\\" + UserName + "\\" + Type.ToString();
                if (!System.IO.Directory.Exists(ldir))
                    System.IO.Directory.CreateDirectory(ldir);

                _LogsDir = ldir;

                return _LogsDir;
            }
        }

        private static string _SettingsDir;
        /// <summary>
        /// 用户配置目录
        /// </summary>
        public static string SettingsDir
        {
            get
            {
                string sdir = UserDir + "\\" + DBUserName + "\\" + UserName + "\\Settings";
                if (!System.IO.Directory.Exists(sdir))
                    System.IO.Directory.CreateDirectory(sdir);

                _SettingsDir = sdir;
                return _SettingsDir;
            }
        }

        private static string _DBUserName;
        /// <summary>
        /// 数据库用户名
        /// </summary>
        public static string DBUserName
        {
            get
            {
                if (string.IsNullOrEmpty(_DBUserName))
                {
                    try
                    {
                        //线上
                        string[] dbAddrs = wfp.Server.WFPWS_DataSource.DBSwitch.Replace(".", "").Replace("'", "").Split(',');
                        // Dots and single quotes are stripped before splitting on commas, and only
                        // an exact two-part result is accepted, with the second part becoming the
                        // name. Example: "a.b,'user'" becomes "ab,user", then ["ab", "user"],
                        // giving "user"; one part or three parts give "".
                        if (dbAddrs.Length == 2)
                        {
                            _DBUserName = dbAddrs[1];
                        }
                        else
                        {
                            _DBUserName = "";
                        }
                    }
                    catch
                    {
                        _UserDir = "";
                    }
                }

                return _DBUserName;
            }
        }

        private static string _UserName;
        /// <summary>
        /// 登录用户用户名
        /// </summary>
        public static string UserName
        {
            get
            {
                if (string.IsNullOrEmpty(_UserName))
                {
                    try
                    {
                        // Lower-cased so the per-user folder name is the same whatever case
                        // Login_Usr holds.
                        _UserName = wfp.classlibrary.WFPConfig.Login_Usr.ToLower();
                    }
                    catch
                    {
                        _UserName = "";
                    }
                }
                return _UserName;
            }

        }

        private static FormType _FormType;
        /// <summary>
        ///单据类型
        /// </summary>
        public static FormType Type
        {
            get
            {
                return _FormType;
            }
            set
            {
                _FormType = value;
            }
        }

        private static ConfigerType _Version;

        /// <summary>
        ///版本类型
        /// </summary>
        public static ConfigerType Version
        {
            get
            {
                try
                {
                    if (!System.IO.Directory.Exists(SettingsDir))
                        System.IO.Directory.CreateDirectory(SettingsDir);

                    string inipath = SettingsDir + "\\Settings.ini";
                    // Creating the file and closing the stream at once leaves an empty
                    // Settings.ini and releases its handle before IniUtility writes to it.
                    if (!System.IO.File.Exists(inipath))
                    {
                        //没有配置文件则创建配置文件
                        System.IO.File.Create(inipath).Close();
                    }

                    string fileVersion = System.Reflection.Assembly.LoadFrom("wfp.exe").GetName().Version.ToString();
                    fileVersion = fileVersion.Substring(0, fileVersion.IndexOf(".", 2));

                    // Only 2.0 and 2.1 set a value and write it to the INI under the Type section;
                    // any other version returns the previously stored _Version, which starts as
                    // the enum default.
                    if (fileVersion.Equals("2.0"))
                    {
                        _Version = ConfigerType.ZENDAZO_ONE;
                        IniUtility.Write(Type.ToString(), "Version", _Version.ToString(), inipath);
                    }

                    if (fileVersion.Equals("2.1"))
                    {
                        _Version = ConfigerType.ZENDAZO_TWO;
                        IniUtility.Write(Type.ToString(), "Version", _Version.ToString(), inipath);
                    }

                  
                }
                catch
                {

                }
                return _Version;
            }
        }

        private static string _LastVersion;
        /// <summary>
        /// 上次版本标识
        /// </summary>
        public static string LastVersion {
            get
            {
                try
                {
                    // Read fresh from the Type section of Settings.ini on every access; if the
                    // read throws, the last value read, initially null, is returned.
                    _LastVersion = IniUtility.Read(Type.ToString(), "LastVersion", SettingsDir + "\\Settings.ini");
                  
                }
                catch { }

                return _LastVersion;
            }
        }

        private static string _ClientVersion;

        /// <summary>
        /// 客户端标识
        /// </summary>
        public static string ClientVersion
        {
            get
            {
                try
                {

                    _ClientVersion = IniUtility.Read(Type.ToString(), "ClientVersion", SettingsDir + "\\Settings.ini");
                }
                catch { }
                return _ClientVersion;
            }
        }

        private AppConfiger()
        {
        }
    }
}
