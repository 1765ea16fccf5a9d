/*
 * Static helpers for a Windows Forms program. They launch programs and links, read and write local
 * files, and export grids as an HTML table saved under an .xls name, as tab-separated text or as
 * CSV. They find control types by reflection, and they use shell COM interop to open a folder with
 * one file selected. The many MsgShow overloads all reduce to two core methods that show frmMsgBox
 * and return its result field. Two busy-window schemes share the static myfrmbusy.
 * busy_Start/Busy_Stop run the window on a separate STA thread, guarded by isshowbus and busyLock,
 * and busy_Start1/Busy_Stop1 run it on the calling thread. Each start is meant to be followed by
 * the stop of the same pair.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using System.Drawing;
using WFPPublic.Properties;
using System.Diagnostics;
using System.Data.SqlTypes;
using System.Management;

namespace WFPPublic
{
    public static class IOctrl
    {
      #region WIN32_FIND_DATAW
      /// <summary>
    /// Nested Enum CLSCTX
    /// </summary>
    private enum CLSCTX : uint
    {
        /// <summary>
        /// INPROC_SERVER is the only context CoCreateInstance is asked for: the shell link object
        /// is loaded into this process.
        /// </summary>
        INPROC_SERVER = 0x1,
    }

    /// <summary>
    /// Nested Struct WIN32_FIND_DATAW
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode), BestFitMapping(false)]
    public struct WIN32_FIND_DATAW
    {
      /// <summary>
      /// Fields are laid out in native order because the interop marshaller copies this struct to
      /// and from IShellLinkW.GetPath field by field. Reordering or retyping any field shifts every
      /// field after it.
      /// </summary>
      public uint dwFileAttributes;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
      public uint nFileSizeHigh;
      public uint nFileSizeLow;
      public uint dwReserved0;
      public uint dwReserved1;
      /// <summary>
      /// ByValTStr with SizeConst stores each name as a fixed inline buffer of that many UTF-16
      /// characters, the struct's CharSet being Unicode. It is not a pointer, so these sizes must
      /// match the native structure.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string cFileName;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
      public string cAlternateFileName;
    }

    /// <summary>
    /// Nested Interface IShellLinkW
    /// </summary>
    [ComImport]
    [Guid("000214F9-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellLinkW
    {
      /// <summary>
      /// The methods are called through the COM vtable by position, so their order must not change
      /// and none may be removed. PreserveSig makes each one return the raw HRESULT as an int
      /// instead of throwing on failure.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetPath(StringBuilder pszFile, int cch, [In, Out] ref WIN32_FIND_DATAW pfd, uint fFlags);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetIDList(out IntPtr ppidl);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetIDList([In] ref IntPtr pidl);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetDescription(StringBuilder pszName, int cch);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetDescription([MarshalAs(UnmanagedType.LPWStr)]string pszName);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetWorkingDirectory(StringBuilder pszDir, int cch);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)]string pszDir);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetArguments(StringBuilder pszArgs, int cch);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetArguments([MarshalAs(UnmanagedType.LPWStr)]string pszArgs);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetHotkey(out ushort pwHotkey);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetHotkey(ushort wHotkey);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetShowCmd(out int piShowCmd);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetShowCmd(int iShowCmd);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetIconLocation(StringBuilder pszIconPath, int cch, out int piIcon);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetIconLocation([MarshalAs(UnmanagedType.LPWStr)]string pszIconPath, int iIcon);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetRelativePath([MarshalAs(UnmanagedType.LPWStr)]string pszPathRel, uint dwReserved);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int Resolve(IntPtr hwnd, uint fFlags);
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetPath([MarshalAs(UnmanagedType.LPWStr)]string pszFile);
    }
    #endregion

        /// <summary>
        /// Native entry points used only by OpenFolderAndSelectItems. ExactSpelling makes the
        /// runtime bind to exactly these export names.
        /// </summary>
        [DllImport("shell32.dll", ExactSpelling = true)]
        private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] IntPtr[] apidl, uint dwFlags);
        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value. OpenFolderAndSelectItems ignores it,
        /// and on failure ppv is left as IntPtr.Zero.
        /// </summary>
        [DllImport("ole32.dll", ExactSpelling = true, PreserveSig = true)]
        private static extern int CoCreateInstance([In]ref Guid rclsid, IntPtr pUnkOuter, CLSCTX dwClsContext, [In]ref Guid riid, out IntPtr ppv);


        /// <summary>
        /// 指定应用程序运行exe文件
        /// </summary>
        /// <param name="cmd">调用exe命令</param>
        /// <param name="ExeName">exe文件名称</param>
        /// <returns></returns>
        public static int StartWFPExe(string cmd, string ExeName)
        {
            // A match needs the first seven characters of cmd to equal ExeName, ignoring case. A
            // cmd shorter than seven characters makes Substring throw. The program receives cmd
            // from index 7 onward as its arguments.
            if (String.Compare(cmd.Substring(0,7), ExeName, true) == 0)
            {
                // Example: cmd "abc.exeX -a" with ExeName "ABC.EXE" matches, and the program gets
                // the arguments "X -a". Everything after the seventh character is passed
                // unchanged.
                ProcessStartInfo mySI = new ProcessStartInfo(ExeName, cmd.Substring(7, cmd.Length - 7));
                // UseShellExecute must be false for RedirectStandardOutput to be allowed. The
                // redirected output is never read, and the method returns 1 right after starting,
                // without waiting for the process.
                mySI.UseShellExecute = false;
                mySI.RedirectStandardOutput = true;
                mySI.CreateNoWindow = true;
                Process.Start(mySI);
                return 1;
            }
            return 0;
        }

      
        /// <summary>
        /// 创建本地文件
        /// </summary>
        /// <param name="str">内容</param>
        /// <param name="filename">文件名，包含完整路径和相对路径</param>
        /// <param name="append">是否追加，True--追加，False--源文件存在则覆盖</param>
        /// <param name="encoding">编码</param>
        /// <returns></returns>
        public static bool StringToFile(string str, string filename, bool append, System.Text.Encoding encoding)
        {
            // A null or empty name throws at once, so no file is created.
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentNullException("fileName", "不允许为空");
            }
            // Creating the file first makes sure it exists before the writer opens it. The stream
            // from File.Create is disposed straight away so that it does not hold the file open.
            if (!File.Exists(filename))
            {
                FileStream stream = File.Create(filename);
                stream.Dispose();
            }
            try
            {
                // With append false an existing file is truncated; with append true the text goes
                // after its current content. WriteLine always adds a line break after str.
                using (StreamWriter writer = new StreamWriter(filename, append, encoding))
                {
                    writer.WriteLine(str);
                }
                // The result is true whenever the write succeeds. Any I/O exception is rethrown
                // unchanged, so the method never returns false.
                return true;
            }
            catch
            {
                throw;
            }
           
        }
        /// <summary>
        /// 取得日志文件的临时目录，系统环境
        /// </summary>
        public static String GetLogFilePath()
        {
            // The value of the "temp" environment variable plus a trailing backslash. If the
            // variable is not set, the result is just "\".
            return Environment.GetEnvironmentVariable("temp") + @"\";
        }

        /// <summary>
        /// 打开IE链接
        /// </summary>
        /// <param name="url"></param>
        /// <returns>返回执行成功的说明</returns>
        public static String OpenIELink(String url)
        {
            try
            {
                // iexplore.exe is started directly with the URL as its only argument. If the start
                // throws (for example, the program is not found), the catch below tries again.
                Process p = new Process();
                p.StartInfo.FileName = "iexplore.exe";
                p.StartInfo.Arguments = url;
                p.Start();
                return "";
            }
            catch
            {
                try
                {
                    // The second try hands the URL itself to Process.Start, so whatever handler
                    // the system has for it opens it.
                    Process.Start(url);
                    return "";
                }
                catch (System.Exception e)
                {
                    // An empty string means one of the two starts succeeded. Otherwise the text of
                    // the inner exception is returned if there is one, else the outer message.
                    if(e.InnerException!=null)
                        return e.InnerException.Message;
                    else
                        return e.Message;
                }
            }
        }
        /// <summary>
        /// 复制文件到桌面当前用户目录，并创建快捷方式
        /// </summary>
        /// <param name="fileName">需发送的文件</param>
        /// <param name="lnkname">快捷方式名称</param>
        public static String SendDiskToplnk(String fileName,String lnkname)
        {
            // Each check returns a message string and does nothing else. An empty return means the
            // script was written and, if found, started.
            if (String.IsNullOrEmpty(fileName))
                return "没有文件名称!请指定文件名称";
            if (String.IsNullOrEmpty(lnkname))
                return "没有快捷方式的名称";
            if (!File.Exists(fileName))
                return "文件不存在\r\n" + fileName;

            // createvbs writes the script and shows the busy window. Its returned error text is
            // not checked here, because the File.Exists test below decides whether anything runs.
            createvbs(fileName, lnkname);
            // This path must stay equal to the one createvbs writes to: both use the user's
            // Templates folder and the same fixed file name.
            String startfile = Environment.GetFolderPath(Environment.SpecialFolder.Templates) + "\\wfptempsend.vbs";
            System.Threading.Thread.Sleep(1000);
            if (File.Exists(startfile))
            {
                // The path is wrapped in quotes so that a folder name with spaces stays one
                // argument when the script file is started.
                Process.Start("\"" + startfile + "\"");
            }
            // Closes the busy window that createvbs opened with busy_Start, whether or not the
            // script was found.
            Busy_Stop();  

            return "";
        }
        /// <summary>
        /// 生成在桌面创建快捷方式的vbs脚本文件
        /// </summary>
        /// <param name="fileName">快捷方式指向的文件名</param>
        /// <param name="lnkname">快捷方式名称</param>
        /// <returns>空串-成功,否则为错误信息</returns>
        private static String createvbs(String fileName,String lnkname)
        {
            String strvbs = string.Empty;
            // VBScript escapes a quote inside a string literal by doubling it. For example, a name
            // of He said "hi" becomes He said ""hi"" in the script, so the literal stays closed
            // where intended.
            String vbsLnkname = lnkname.Replace("\"", "\"\"");
            String vbsFileName = fileName.Replace("\"", "\"\"");

            strvbs += "set WshShell = WScript.CreateObject(\"WScript.Shell\")"+"\r\n";
            strvbs += "strDesktop = WshShell.SpecialFolders(\"Desktop\")" + "\r\n"; 
            // The shortcut is created on the desktop of the user who runs the script, under
            // lnkname plus ".lnk". An existing shortcut of the same name is replaced when the
            // script saves.
            strvbs += "set oShellLink = WshShell.CreateShortcut(strDesktop & \"\\" + vbsLnkname + ".lnk\")" + "\r\n"; 
            strvbs += "oShellLink.TargetPath = \"" + vbsFileName + "\"" + "\r\n"; 
            strvbs += "oShellLink.WindowStyle = 1" + "\r\n"; 
            strvbs += "oShellLink.Description = \"" + vbsLnkname + "\"" + "\r\n"; 
            // The working directory is the target file's parent folder. Its quotes are doubled
            // like the other literals.
            strvbs += "oShellLink.WorkingDirectory = \"" + Directory.GetParent(fileName).ToString().Replace("\"", "\"\"") + "\"" + "\r\n"; 
            strvbs += "oShellLink.Save";
            // The busy window starts here on its own thread. SendDiskToplnk stops it with
            // Busy_Stop after the script is launched.
            busy_Start("正在写入文件内容");
            String filePath = Environment.GetFolderPath(Environment.SpecialFolder.Templates) + "\\wfptempsend.vbs";
            // FileMode.Create overwrites any script left by an earlier call. Only one script file
            // exists at a time.
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            try
            {
                // Written as UTF-16. GetBytes adds no byte-order mark, so the preamble is written first.
                UnicodeEncoding uni = new UnicodeEncoding();
                byte[] bom = uni.GetPreamble();
                fs.Write(bom, 0, bom.Length);
                byte[] buffer = uni.GetBytes(strvbs);
                fs.Write(buffer, 0, buffer.Length);
                fs.Flush();
                fs.Close();
            }
            catch (System.Exception e)
            {
                // On a write failure the message is returned and the finally block still disposes
                // the stream. Dispose after Close in the success path is harmless.
                return e.Message;
            }
            finally
            {
                fs.Dispose();
            }
            return "";
        }
        /// <summary>
        /// 按path生成对应目录
        /// </summary>
        /// <param name="pathname">目录名称</param>
        /// <returns></returns>
        public static void CreateFilePath(String pathname)
        {
            // Directory.CreateDirectory also creates missing parent folders. The existence test
            // just skips the call when the folder is already there.
            if (!Directory.Exists(pathname))
            {
                Directory.CreateDirectory(pathname);
            }
        }

        /// <summary>
        /// 根据一个 DataTable ，写成一个带列名的csv
        /// </summary>
        /// <param name="dt">要导出的 Datatable</param>
        /// <param name="strName">导出的 CSV 文件名</param>
        public static void createCsv(DataTable dt, String strName)
        {
            System.Text.StringBuilder sb_clumename = new System.Text.StringBuilder();
            System.Text.StringBuilder sb_text = new System.Text.StringBuilder();
            int iColumn = 0;

            // The folder is relative to the current working directory, not to the program's
            // folder. The output goes to ..\UserData\<strName>.csv, replacing any file of that
            // name.
            CreateFilePath("..\\UserData");
            strName = "..\\UserData\\" + strName;
            // The file is encoded as GB2312, so characters outside that code page cannot be
            // written faithfully.
            StreamWriter stw = new StreamWriter(new FileStream(strName + ".csv", FileMode.Create), System.Text.Encoding.GetEncoding("GB2312"));
            try
            {
                for (iColumn = 0; iColumn <= dt.Columns.Count - 1; iColumn++)
                {
                    // Every header name is quoted and followed by a comma. The last comma is
                    // removed afterwards. With zero columns that Remove call gets index -1 and
                    // throws, which the outer catch reports in a message box.
                    sb_clumename.Append("\"" + dt.Columns[iColumn].ColumnName + "\"");
                    sb_clumename.Append(",");
                }
                sb_clumename.Remove(sb_clumename.Length - 1, 1);
                stw.WriteLine(sb_clumename);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // The row buffer is reused, so it is cleared before each row.
                        sb_text.Remove(0, sb_text.Length);
                        for (iColumn = 0; iColumn <= dt.Columns.Count - 1; iColumn++)
                        {
                            // Cell text is cleaned rather than escaped: single quotes are doubled,
                            // ASCII commas become full-width commas and double quotes are dropped.
                            // Example: 'a,b"c is written as "''a，bc".
                            sb_text.Append("\"" + dt.Rows[i][iColumn].ToString().Replace("'", "''").Replace(",", "，").Replace("\"", "") + "\"");
                            sb_text.Append(",");
                        }
                        sb_text.Remove(sb_text.Length - 1, 1);
                        // A row is written only after all its cells are built. A row whose build
                        // throws is skipped whole by the empty catch, and the export goes on with
                        // the next row.
                        stw.WriteLine(sb_text);
                    }
                    catch { }
                }
                stw.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of thrown, so callers cannot tell whether
                // the file was completed.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (stw!= null)
                {
                    stw.Close();
                }
            }

        }


        /// <summary>
        /// 通过反射方式取得成员
        /// </summary>
        /// <param name="ControlType">成员物理名称</param>
        /// <param name="URL">成员程序地址</param>
        /// <param name="MaxLength">长度</param>
        /// <param name="DT">表格名称</param>
        /// <returns></returns>
        public static object SmartClient_GetControl(string ControlType, string URL, int MaxLength, DataTable DT)
        {
            // The assembly is always loaded from wfp-ClassLibrary.dll in the program's folder. A
            // missing file throws from LoadFrom rather than returning null.
            Assembly asm = Assembly.LoadFrom(Application.StartupPath + "\\" + "wfp-ClassLibrary.dll");
            // GetType(string) needs the full, case-sensitive type name. An unknown name gives
            // null, and the method returns null.
            Type type = asm.GetType(ControlType);
            if (type == null)
                return null;
            // The type needs a public constructor taking an int and a DataTable, in that order, or
            // CreateInstance throws MissingMethodException.
            return Activator.CreateInstance(type,MaxLength, DT);
        }

        /// <summary>
        /// 自定义控件:在已加载的程序集和程序目录的 dll 中按类型名(全名或短名,不分大小写)查找控件类型,
        /// 有 (DataTable) 构造时传入控件数据,否则用无参构造;userData 放在控件的 Tag 中。找不到返回 null。
        /// </summary>
        public static Control FindCustomControl(string typeName, Control parent, string URL, DataTable DT, object userData)
        {
            // The search starts with the assemblies already loaded, so their types are found
            // before those of any dll that is only loaded here.
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            foreach (string dll in Directory.GetFiles(Application.StartupPath, "*.dll"))
            {
                try
                {
                    // LoadFrom on an already loaded file returns the same Assembly object, so the
                    // Contains check keeps out duplicates. Files that are not loadable .NET
                    // assemblies are skipped by the empty catch.
                    Assembly asm = Assembly.LoadFrom(dll);
                    if (!assemblies.Contains(asm)) assemblies.Add(asm);
                }
                catch { }
            }
            foreach (Assembly asm in assemblies)
            {
                Type[] types;
                // When some types in an assembly fail to load, ReflectionTypeLoadException still
                // gives the ones that loaded, with null entries for the rest. This is why null is
                // checked below.
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type type in types)
                {
                    if (type == null || !type.IsPublic || type.IsAbstract || !typeof(Control).IsAssignableFrom(type))
                        continue;
                    // Either the full name or the short name may match, ignoring case. The first
                    // match in assembly order wins, so two types sharing a short name resolve to
                    // whichever is met first.
                    if (string.Compare(type.FullName, typeName, true) != 0 && string.Compare(type.Name, typeName, true) != 0)
                        continue;
                    Control ctrl;
                    // A constructor taking a DataTable is preferred over a parameterless one. A
                    // matching type with neither is passed over and the search continues.
                    if (type.GetConstructor(new Type[] { typeof(DataTable) }) != null)
                        ctrl = (Control)Activator.CreateInstance(type, DT);
                    else if (type.GetConstructor(Type.EmptyTypes) != null)
                        ctrl = (Control)Activator.CreateInstance(type);
                    else
                        continue;
                    if (userData != null) ctrl.Tag = userData;
                    return ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// 读与写数据
        /// </summary>
        /// <param name="fileName">目录下文件名称</param>
        /// <returns>返回字节流</returns>
        public static byte[] ReadFile(String fileName)
        {
            // null is returned for an empty name, for a missing file and after an IOException.
            // Other exceptions, such as UnauthorizedAccessException, which is not an IOException,
            // reach the caller.
            if (String.IsNullOrEmpty(fileName))
                return null;
            if (File.Exists(fileName))
            {
                try
                {
                    // The file is opened for reading only. A single
                    // Read may return fewer bytes than requested, so the tail of bv could stay
                    // zero.
                    FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    // The buffer is sized to the whole file. The length is a long, so a file of
                    // more than int.MaxValue bytes throws here.
                    byte[] bv = new byte[fs.Length];
                    BinaryReader br = new BinaryReader(fs);
                    br.Read(bv, 0, bv.Length);
                    // The stream is closed only on success. If Read throws, the catch runs and the
                    // stream is not closed here.
                    fs.Close();
                    return bv;
                }
                catch (IOException ioe)
                {
                    IOctrl.MsgShow("文件读取错误:" + ioe.Message, "文件读取");
                }
                return null;
            }
            else
                return null;
        }

        public static void OpenFolderAndSelectItems(string pathfile)
        {
            // https://docs.microsoft.com/en-us/windows/win32/api/shlobj_core/nf-shlobj_core-shopenfolderandselectitems
            // https://www.pinvoke.net/default.aspx/shell32/SHOpenFolderAndSelectItems.html
            if (!string.IsNullOrEmpty(pathfile) && System.IO.File.Exists(pathfile))
            {
                // These are the class id of the shell link object and the IID of IShellLinkW. The
                // second must equal the Guid on the interface declared above.
                Guid CLSID_ShellLink = new Guid("00021401-0000-0000-C000-000000000046");
                Guid IID_IShellLink = new Guid("000214F9-0000-0000-C000-000000000046");

                IntPtr shellLinkPtr = IntPtr.Zero;
                // The shell link object is used only to turn a file path into an item ID list:
                // SetPath sets the target, and GetIDList returns that target's ID list.
                CoCreateInstance(ref CLSID_ShellLink, IntPtr.Zero, CLSCTX.INPROC_SERVER,
                    ref IID_IShellLink, out shellLinkPtr);
                IShellLinkW shellLink =
                    Marshal.GetObjectForIUnknown(shellLinkPtr) as IShellLinkW;
                shellLink.SetPath(pathfile);
                IntPtr ppidl = IntPtr.Zero;
                shellLink.GetIDList(out ppidl);
                // With cidl 0 and no item array, the shell treats pidlFolder as one fully
                // qualified item: it opens the item's parent folder with that item selected.
                SHOpenFolderAndSelectItems(ppidl, 0, null, 0);
                // The ID list returned by GetIDList belongs to the caller and is freed with the
                // COM task allocator. Release balances the reference that CoCreateInstance
                // returned.
                Marshal.FreeCoTaskMem(ppidl);
                Marshal.Release(shellLinkPtr);
            }
        }
        /// <summary>
        /// 打开文件对话框来访问制定文件
        /// </summary>
        /// <param name="Fielname">文件名</param>
        /// <returns>对话框结果集</returns>
        public static DialogResult OpenFileFolder(string Fielname)
        {
            // Uses a default title and no owner.
            return OpenFileFolder(Fielname, "文件...");
        }

        public static DialogResult OpenFileFolder(string Fielname, string title)
        {
            return OpenFileFolder(Fielname, title,null);
        }

        public static DialogResult OpenFileFolder(string Fielname, string title,IWin32Window owner)
        {
            // The result reports only whether the form was shown. It is OK whenever the file
            // exists and Cancel for an empty or missing name, not what the user did in
            // frmFileFolder.
            if (!String.IsNullOrEmpty(Fielname) && File.Exists(Fielname))
            {
                frmFileFolder frmnew = new frmFileFolder(Fielname);
                frmnew.Text = title;
                // Without an owner the form is shown modally over Utility.AppMainform. Otherwise
                // owner must be a Form: the dialog is run on the thread that created it through
                // Invoke, and FormShowDialog shows it owned by that form.
                if (owner == null)
                    frmnew.ShowDialog(Utility.AppMainform);
                else
                    ((Form)owner).Invoke(new gateFormShowDialog(FormShowDialog), new object[] { frmnew, owner });
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// 按显示顺序取 DataGridView 的可见列(Mono 的 GetFirstColumn/GetColumnCount 找不到列)
        /// </summary>
        private static List<DataGridViewColumn> visibleColumns(DataGridView dgvout)
        {
            // Only visible columns are kept. Sorting by DisplayIndex makes the exports follow the
            // column order the user sees, which can differ from their index order after columns
            // are moved.
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn dc in dgvout.Columns)
            {
                if (dc.Visible) cols.Add(dc);
            }
            cols.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            return cols;
        }

        /// <summary>
        /// 把 DataGridView 内容导入到xls中
        /// </summary>
        /// <param name="dgvout">DataGridVeiw 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_xls(DataGridView dgvout, string filename)
        {
            // Rows.Count includes the new-row placeholder when the grid allows adding rows. Its
            // cells hold null values, so it is exported as a row of empty cells.
            int rowcst = dgvout.Rows.Count;
            int colcst = visibleColumns(dgvout).Count;
            // With no rows no file is written at all, not even the header.
            if (rowcst > 0)
            {
                String buf;
                // CreateText replaces an existing file. The writer uses UTF-8, which matches the
                // charset meta tag.
                StreamWriter sw = System.IO.File.CreateText(filename);
                // The file is an HTML table with spreadsheet namespaces and a ProgId meta tag, so
                // a spreadsheet program opens it despite the .xls name. The x:str attribute asks
                // for cell text to be taken as strings.
                buf = "<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n"
                + "xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n"
                + "xmlns=\"http://www.w3.org/TR/REC-html40\">\r\n"
                + "<head>\r\n"
                 + "<meta http-equiv=Content-Type content=\"text/html; charset=utf-8\">\r\n"
               + "<meta name=ProgId content=Excel.Sheet>\r\n"
               + "<meta name=Generator content=\"Microsoft Excel 9\">\r\n"
               + "</head>";
                sw.WriteLine(buf);
                buf = "<table x:str border=1 cellpadding=0 cellspacing=0 width=300 style='border-collapse: collapse;table-layout:fixed;width:225pt'> ";
                sw.WriteLine(buf);

                buf = "<tr>";
                //写表头
                foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    buf += "<td class=x127 width=" + dc.Width.ToString() + " align=\"center\">" + dc.Name + "</td>";
                buf += "</tr>";
                sw.WriteLine(buf);

                String value = "";
                float result = 0;
                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "<tr>";
                    foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    {
                        #region 写列
                        // Cells are read through dc.Index, the column's position in the Columns
                        // collection, while the loop runs in display order. That keeps the values
                        // under the right headings.
                        if (dgvout.Rows[ro].Cells[dc.Index].Value != null)
                        {
                            String s = dgvout.Rows[ro].Cells[dc.Index].Value.ToString();
                            // Columns whose names contain 数量 or 库存 have numeric text reformatted
                            // with at most four decimals. For example, "3.141590" becomes "3.1416"
                            // and "12.50" becomes "12.5". Text that does not parse as a float is
                            // kept as it is.
                            if (dgvout.Columns[dc.Index].Name.Contains("数量") || dgvout.Columns[dc.Index].Name.Contains("库存"))
                            {
                                value = float.TryParse(s, out result) ? result.ToString("0.####") : s;
                            }
                            else
                            {
                              value = s;
                            }
                        }
                        else
                            value = "";
                        buf += "<td class=x127 width=" + dc.Width.ToString() + "\">" + value + "</td>";
                        #endregion
                    }
                    buf = buf + "</tr>";
                    sw.WriteLine(buf);
                }
                buf = "</table>";
                sw.WriteLine(buf);
                sw.Flush(); sw.Close();
            }
        }
        /// <summary>
        /// 把 IGrid 内容导入到xls中
        /// </summary>
        /// <param name="grid">IGrid 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_xls(IGrid grid, string filename)
        {
            if (grid == null) return;
            int rowcst = grid.RowCount();
            int colcst = grid.ColumnCount(true);
            // Unlike the DataGridView version, this one requires columns rather than rows. A grid
            // with columns but no rows still gets a file with just the header.
            if (colcst > 0)
            {
                String buf;
                StreamWriter sw = System.IO.File.CreateText(filename);
                buf = "<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n"
                + "xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n"
                + "xmlns=\"http://www.w3.org/TR/REC-html40\">\r\n"
                + "<head>\r\n"
                 + "<meta http-equiv=Content-Type content=\"text/html; charset=utf-8\">\r\n"
               + "<meta name=ProgId content=Excel.Sheet>\r\n"
               + "<meta name=Generator content=\"Microsoft Excel 9\">\r\n"
               + "</head>";
                sw.WriteLine(buf);
                buf = "<table x:str border=1 cellpadding=0 cellspacing=0 width=300 style='border-collapse: collapse;table-layout:fixed;width:225pt'> ";
                sw.WriteLine(buf);

                buf = "<tr>";
                //写表头
                for (int i = 0; i < colcst; i++)
                {
                    // Each position i from 0 to ColumnCount(true)-1 is mapped through
                    // NextVisibleColumn to a column index. -1 means nothing is written for that
                    // position, and the same mapping is used for the header and every row, so they
                    // line up.
                    int colindex = grid.NextVisibleColumn(i);
                    if (colindex != -1)
                    {
                        buf += "<td class=x127 width=" + grid.ColumnWidth(colindex).ToString() + " align=\"center\">"
                            + grid.ColumnText(colindex) + "</td>";
                    }
                }
                buf += "</tr>";
                sw.WriteLine(buf);
                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "<tr>";
                    for (int i = 0; i < colcst; i++)
                    {
                        int colindex = grid.NextVisibleColumn(i);
                        if (colindex != -1)
                        {
                            buf += "<td class=x127 width=" + grid.ColumnWidth(colindex).ToString()
                                + "\">" + grid.Value(ro, colindex) + "</td>";

                        }
                    }
                    buf = buf + "</tr>";
                    sw.WriteLine(buf);
                }
                buf = "</table>";
                sw.WriteLine(buf);
                sw.Flush(); sw.Close();
            }
        }

        /// <summary>
        /// 把 IGrid 内容导入到txt中
        /// </summary>
        /// <param name="grid">IGrid 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_Text(IGrid grid, string filename)
        {
            if (grid == null) return;
            int rowcst = grid.RowCount();
            int colcst = grid.ColumnCount(true);
            if (colcst > 0)
            {
                String buf = "";
                StringBuilder resculst = new StringBuilder();
                //写表头
                for (int i = 0; i < colcst; i++)
                {
                    int colindex = grid.NextVisibleColumn(i);
                    // Every column name is followed by a tab, so each line ends with a trailing
                    // tab.
                    if (colindex != -1) buf += grid.ColumnText(colindex) + "\t";
                }
                resculst.AppendLine(buf);
                // This first write leaves only the header line in the file. The write after the
                // loop replaces it with the last row's text, and the StreamWriter (append false)
                // then replaces that with the full contents of resculst. The final file is always
                // resculst.
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));

                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "";
                    for (int i = 0; i < colcst; i++)
                    {
                        int colindex = grid.NextVisibleColumn(i);
                        if (colindex != -1)
                        {
                            // The tab is added before CRLF pairs are removed, so a value of
                            // "a\r\nb" becomes "ab\t". A lone \n or \r is left in place and would
                            // break the line.
                            string value = grid.Value(ro, colindex) + "\t";
                            buf += value.Replace("\r\n", "");
                        }
                    }
                    resculst.AppendLine(buf);
                }
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));
                // append false truncates the file, so only resculst remains, encoded as GB2312.
                StreamWriter st = new StreamWriter(filename, false,Encoding.GetEncoding("GB2312"));
                st.Write(resculst.ToString());
                st.Close();
            }
        }

        /// <summary>
        /// 把 DataGridView 内容导入到txt中
        /// </summary>
        /// <param name="dgvout">DataGridVeiw 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_Text(DataGridView dgvout, string filename)
        {
            int rowcst = dgvout.Rows.Count;
            // Counting visible columns means nothing is written when every column is hidden, and
            // the file is left untouched.
            int colcst = visibleColumns(dgvout).Count;
            if (colcst > 0)
            {
                String buf="";
                StringBuilder resculst = new StringBuilder();
                //写表头
                foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    buf+=dc.HeaderText+"\t";
                resculst.AppendLine(buf);
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));

                String value = "";
                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "";
                    foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    {
                        #region 格式
                        if (dgvout.Rows[ro].Cells[dc.Index].Value != null)
                        {
                            // CRLF pairs are removed so that each grid row stays on one line of
                            // the text file.
                            value = dgvout.Rows[ro].Cells[dc.Index].Value.ToString().Replace("\r\n", "");
                        }
                        else
                            value = "";
                        buf += value + "\t";
                        #endregion
                    }
                    resculst.AppendLine(buf);
                }
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));
                StreamWriter st = new StreamWriter(filename, false, Encoding.GetEncoding("GB2312"));
                st.Write(resculst.ToString());
                st.Close();
            }
        }

        /// <summary>
        /// 把 DataGridView 内容导入到csv中
        /// </summary>
        /// <param name="dgvout">DataGridVeiw 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_csv(DataGridView dgvout, string filename)
        {
            int rowcst = dgvout.Rows.Count;
            // This counts all columns, hidden ones included. If there are columns but none is
            // visible, buf stays empty and buf.Remove(-1) below throws
            // ArgumentOutOfRangeException.
            int colcst = dgvout.Columns.Count;
            if (colcst > 0)
            {
                String buf = "";
                StringBuilder resculst = new StringBuilder();
                //写表头
                foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    buf += "\"" + dc.HeaderText + "\",";
                // Removing the last character drops the trailing comma. The header line then reads
                // "A","B" with no comma at the end.
                resculst.AppendLine(buf.Remove(buf.Length - 1));
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));

                String value = "";
                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "";
                    foreach (DataGridViewColumn dc in visibleColumns(dgvout))
                    {
                        #region 格式
                        if (dgvout.Rows[ro].Cells[dc.Index].Value != null)
                        {
                            // Values are cleaned as in createCsv, and CRLF pairs are also removed.
                            // Example: a cell holding 5,"x" is written as "5，x".
                            value = dgvout.Rows[ro].Cells[dc.Index].Value.ToString().Replace("\r\n", "").Replace("\"", "").Replace("'", "''").Replace(",", "，");
                        }
                        else
                            value = "";

                        buf += "\"" + value + "\",";
                        #endregion
                    }
                    resculst.AppendLine(buf.Remove(buf.Length - 1));
                }
                // As in the text export, the two WriteAllText calls are replaced by the
                // StreamWriter write, so the final file is the CSV text in resculst.
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));
                StreamWriter st = new StreamWriter(filename, false, Encoding.GetEncoding("GB2312"));
                st.Write(resculst.ToString());
                st.Close();
            }
        }
        /// <summary>
        /// 把 IGrid 内容导入到csv中
        /// </summary>
        /// <param name="grid">IGrid 控件</param>
        /// <param name="filename">生成的文件名</param>
        public static void putout_DataGrid_csv(IGrid grid, string filename)
        {
            if (grid == null) return;
            int rowcst = grid.RowCount();
            int colcst = grid.ColumnCount(true);
            if (colcst > 0)
            {
                String buf = "";
                StringBuilder resculst = new StringBuilder();
                //写表头
                for (int i = 0; i < colcst; i++)
                {
                    int colindex = grid.NextVisibleColumn(i);
                    if (colindex != -1)
                    buf += "\"" + grid.ColumnText(colindex) + "\",";
                }
                // If no position maps to a visible column, buf is empty here and Remove(-1)
                // throws.
                resculst.AppendLine(buf.Remove(buf.Length - 1));
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));

                for (int ro = 0; ro < rowcst; ro++)
                {
                    buf = "";
                    for (int i = 0; i < colcst; i++)
                    {
                        int colindex = grid.NextVisibleColumn(i);
                        if (colindex != -1)
                        {
                            #region 格式
                            object value = grid.Value(ro, colindex);
                            string resu = string.Empty;
                            // A null value becomes an empty quoted field ("").
                            if (value != null)
                            {
                                resu = value.ToString().Replace("\r\n", "").Replace("\"", "").Replace("'", "''").Replace(",", "，");
                            }
                            buf += "\"" + resu + "\",";
                            #endregion
                        }
                    }
                    resculst.AppendLine(buf.Remove(buf.Length - 1));
                }
                System.IO.File.WriteAllText(filename, buf, Encoding.GetEncoding("GB2312"));
                StreamWriter st = new StreamWriter(filename, false,Encoding.GetEncoding("GB2312"));
                st.Write(resculst.ToString());
                st.Close();
            }
        }

        /// <summary>
        /// Used with Control.Invoke so that a dialog is shown modally on the thread that created
        /// its owner.
        /// </summary>
        private delegate void gateFormShowDialog(Form myfrm, IWin32Window owner);
        private static void FormShowDialog(Form myfrm, IWin32Window owner)
        {
            // A null owner falls back to Utility.AppMainform as the dialog's owner.
            if (owner == null )
                myfrm.ShowDialog(Utility.AppMainform);
            else
                myfrm.ShowDialog(owner);
        }
        /// <summary>
        /// 提示YYes,No选择
        /// </summary>
        /// <param name="text">提示</param>
        public static DialogResult MessageBoxYesNo(String text)
        {
            // Uses the default caption 提示.
            return MessageBoxYesNo(text, "提示");
        }
        /// <summary>
        /// 提示YYes,No选择
        /// </summary>
        /// <param name="text">提示</param>
        /// <param name="caption">提示标题</param>
        public static DialogResult MessageBoxYesNo(String text, String caption)
        {
            using (FrmMsgYesNo frmyesno = new FrmMsgYesNo(caption, text))
            {
                // With no main form the dialog has no owner, so it is shown in the taskbar where
                // the user can still find it. The using block disposes the form once ShowDialog
                // returns its result.
                Form ownercontrol = Utility.AppMainform;
                if (ownercontrol == null) frmyesno.ShowInTaskbar = true;
                frmyesno.Icon = Resources.centaur;
                return frmyesno.ShowDialog(ownercontrol);
            }
        }

        /// <summary>
        /// 提示YYes,No选择
        /// </summary>
        /// <param name="text">提示</param>
        public static DialogResult MessageBoxYesNo(IWin32Window owner,String text)
        {
            // Uses the default caption 提示.
            return MessageBoxYesNo(owner, text, "提示");
        }

        /// <summary>
        /// 提示YYes,No选择
        /// </summary>
        /// <param name="text">提示</param>
        /// <param name="caption">提示标题</param>
        public static DialogResult MessageBoxYesNo(IWin32Window owner, String text, String caption)
        {
            using (FrmMsgYesNo frmyesno = new FrmMsgYesNo(caption, text))
            {
                // Unlike the overload without an owner, this one never sets ShowInTaskbar, so the
                // owner passed in is the only way to reach the dialog.
                frmyesno.Icon = Resources.centaur;
                return frmyesno.ShowDialog(owner);
            }
        }

        /// <summary>
        /// 单页显示新消息
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="text">提示内容</param>
        /// <param name="url">内容页地址</param>
        /// <param name="scrollbars">是否自动调用滚动条</param>
        public static Form MessageBoxNew(String title, String text, String url, bool scrollbars, int rowheight)
        {
            // The form is shown modeless and returned without being disposed. The caller keeps it
            // and decides when it closes, and this method returns at once.
            frmNewMsg frmnews = new frmNewMsg(title, text, url, scrollbars,rowheight);
            Form ownercontrol = Utility.AppMainform;
            if (ownercontrol == null) frmnews.ShowInTaskbar = true; 
            frmnews.Show(ownercontrol);
            return frmnews;
        }

        /// <summary>
        /// 单页显示新消息
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="text">提示内容</param>
        /// <param name="url">内容页地址</param>
        /// <param name="scrollbars">是否自动调用滚动条</param>
        public static Form MessageBoxNew(String title, String text, String url, bool scrollbars)
        {
            // The shorter overloads fill in defaults: scroll bars on, a row height of 260 and an
            // empty URL.
            return MessageBoxNew(title, text, url, scrollbars, 260);
        }
        public static Form MessageBoxNew(String title, String text, String url, int rowheight)
        {
            return MessageBoxNew(title, text, url, true, rowheight);
        }
        public static Form MessageBoxNew(String title, String text, String url)
        {
            return MessageBoxNew(title, text, url, true, 260);
        }
        public static Form MessageBoxNew(String title, String text)
        {
            return MessageBoxNew(title, text, "", true, 260);
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="strmsg">提示文本</param>
        /// <returns></returns>
        public static int MsgShow(String strmsg)
        {
            // Resolves to the five-argument overload below, which calls the core method with a
            // null owner, so the dialog is shown modally on the calling thread.
            return MsgShow(strmsg, "", 0, 0, "");
        }

      
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="strmsg">提示文本</param>
        /// <returns></returns>
        public static void MsgShow(String strmsg,String strtitle)
        {
            MsgShow(strmsg, strtitle, 0, 0, "");
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="strmsg">提示文本</param>
        /// <param name="img">标记显示图标</param>
        /// <returns></returns>
        public static void MsgShow(String strmsg, String strtitle, int img)
        {
            MsgShow(strmsg, strtitle, img, 0, "");
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="strmsg">提示文本</param>
        /// <param name="strtitle">标题</param>
        /// <param name="img">图标标记 一级 2，二级 3</param>
        /// <param name="isput">开启延时启动</param>
        /// <returns></returns>
        public static int MsgShow(String strmsg, String strtitle, int img, bool isput)
        {
            // Seven arguments select the Form-owner core method. Its null owner is then replaced
            // by Utility.AppMainform.
            return MsgShow(null, strmsg, strtitle, img, 0, "", isput);
        }
        public static int MsgShow(IWin32Window owner, String strmsg)
        {
            // An IWin32Window owner selects the IWin32Window overloads, which end in the core
            // method that casts owner to Form.
            return MsgShow(owner, strmsg, "");
        }
        public static int MsgShow(Form owner, String strmsg, String strtitle, int img, int closeTieme, String infoUrl, bool isput)
        {
            // This is one of the two core dialog methods. The form's fields are set before
            // showing, and result is read after the modal dialog closes.
            frmMsgBox mymsg = new frmMsgBox(strmsg);
            mymsg.strtitle = strtitle;
            mymsg.imgindex = img;
            mymsg.autotime = closeTieme;
            mymsg.infoUrl = infoUrl;
            mymsg.isPut = isput;
            mymsg.Icon = Resources.centaur;
            try
            {
                // When the owner is usable, Invoke runs ShowDialog on the owner's UI thread and
                // blocks the caller until the dialog closes. The dialog is always shown owned by
                // Utility.AppMainform there, even when a different owner was passed.
                if (owner == null) owner = Utility.AppMainform;
                mymsg.Owner = owner;
                if (owner != null && owner.IsHandleCreated && !owner.IsDisposed)
                {
                    owner.Invoke(new EventHandler(delegate
                    {
                        mymsg.StartPosition = FormStartPosition.CenterScreen;
                        mymsg.ShowDialog(Utility.AppMainform);
                    }));
                }
                else
                {
                    // With no usable owner, the dialog is shown on the calling thread, centred on
                    // the screen.
                    mymsg.StartPosition = FormStartPosition.CenterScreen;
                    mymsg.ShowDialog();
                }
                return mymsg.result;
            }
            catch (System.Exception)
            {
                // If showing through the owner throws, the dialog is shown once more on the
                // calling thread, unless the form is already disposed. result is returned either
                // way.
                if (!mymsg.IsDisposed)
                    mymsg.ShowDialog();
                return mymsg.result;
            }
            finally
            {
                // Close runs after result has been read, on every path.
                mymsg.Close();
            }
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="strmsg">提示文本</param>
        /// <param name="strtitle">标题</param>
        /// <returns></returns>
        public static int MsgShow(Form owner, String strmsg, String strtitle, int img, bool isput)
        {
            return MsgShow(owner, strmsg, strtitle, img, 0, "", isput);
        }
        public static int MsgShow(Form owner, String strmsg, String strtitle, int img)
        {
            return MsgShow(owner, strmsg, strtitle, img, 0, "", false);
        }
        public static int MsgShow2(String strmsg, String strtitle)
        {
            // Forwards to the same null-owner path as MsgShow(strmsg, strtitle), but returns the
            // result instead of discarding it.
            return MsgShow(strmsg, strtitle, 0, 0,"");
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="strmsg">提示文本</param>
        /// <returns></returns>
        public static int MsgShow(String strmsg, String strtitle, bool isput, String msgbody)
        {
            return MsgShow(null, strmsg, strtitle, 0,0,"", isput,msgbody);
        }
        public static int MsgShow2(String strmsg, string strtitle, int img)
        {
            return MsgShow(strmsg, strtitle, img, 0, "");
        }
        public static int MsgShow(String strmsg, string strtitle, int img, bool isput, String msgbody)
        {
            return MsgShow(null, strmsg, strtitle, img, 0, "", isput, msgbody);
        }
        public static int MsgShow(String strmsg, string strtitle, int img, int closeTieme, string infoUrl)
        {
            return MsgShow(null, strmsg, strtitle, img, closeTieme, infoUrl, false, "");
        }
        public static int MsgShow(IWin32Window owner, String strmsg, string strtitle, int img,int closeTieme,string infoUrl,bool isput, String msgbody)
        {
            // This is the other core dialog method. Unlike the Form overload it sets no icon, and
            // it uses the owner only when one is given.
            frmMsgBox mymsg = new frmMsgBox(strmsg);
            mymsg.strtitle = strtitle;
            mymsg.imgindex = img;
            mymsg.autotime = closeTieme;
            mymsg.infoUrl = infoUrl;
            mymsg.isPut = isput;
            // A null owner shows the dialog on the calling thread. Otherwise owner must be a Form,
            // and the dialog is shown through that form's Invoke on its thread.
            if (owner == null) mymsg.ShowDialog();
            else
            {
                mymsg.Owner=(Form)owner;
                ((Form)owner).Invoke(new EventHandler(show_frmmsg),new object[]{mymsg});
            }
            return mymsg.result;
        }

         /// <summary>
         /// show_frmmsg treats its sender as the form to show and shows it modally with no explicit
         /// owner. The Owner property set before the Invoke still applies.
         /// </summary>
         private  static void show_frmmsg(Object sender, EventArgs e)
         {
           ((Form)sender).ShowDialog();
         }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="strmsg">提示文本</param>
        /// <param name="strtitle">标题</param>
        /// <returns></returns>
        public static int MsgShow(IWin32Window owner, String strmsg, String strtitle)
        {
             return MsgShow(owner, strmsg, strtitle, 0, 0,"",false, "");
        }
        public static int MsgShow(IWin32Window owner, String strmsg, String strtitle, bool isput, String msgbody)
        {
            return MsgShow(owner, strmsg, strtitle, 0, 0, "", isput, msgbody);
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="strmsg">提示文本</param>
        /// <param name="strtitle">标题</param>
        /// <param name="img">标记提示</param>
        /// <returns></returns>
        public static int MsgShow(IWin32Window owner, String strmsg, String strtitle, int img, bool isput, String msgbody)
        {
            return MsgShow(owner, strmsg, strtitle, img, 0, "", isput,msgbody);
        }

        public static int MsgShow(IWin32Window owner, String strmsg, String strtitle, int img)
        {
            return MsgShow(owner, strmsg, strtitle, img, 0, "", false, "");
        }
        private delegate void showform(BushArg arg);
        /// <summary>
        /// Runs on the busy thread through Invoke in loadBusy. Application.Run starts a message
        /// loop for the busy window on that thread and returns only when the window closes.
        /// </summary>
        private static void frmsys_busy_Load(BushArg arg)
        {
            String wordshow = arg.Msg;

             //人这样会进程崩溃
             // 05-5e c010=->054f!(05fd0340 )   ==> 05-5e c010=->054f
             if (wordshow .Contains("&"))
             {
                 if (wordshow.Contains("(") && wordshow.Contains(")"))
                     wordshow = wordshow.Remove(wordshow.IndexOf("("), wordshow.IndexOf(")") - wordshow.IndexOf("(") + 1);
                 else if (wordshow.Contains("("))
                     wordshow = wordshow.Remove(wordshow.IndexOf("("));
             }
            myfrmbusy.lblmsg.Text = wordshow;
            Application.Run(myfrmbusy);
        }

        /// <summary>
        /// 1 while a busy window started by busy_Start is wanted and 0 once Busy_Stop has run. It
        /// is shared by loadBusy and Busy_Stop across threads.
        /// </summary>
        private static int isshowbus;
        /// <summary>
        /// The single busy window shared by both schemes. busy_Start1 creates it on the caller's
        /// thread, while loadBusy creates it on its own busy thread.
        /// </summary>
        private static frmsys_busy myfrmbusy;
        /// <summary>
        /// Held by loadBusy while it checks isshowbus and makes the window, and by Busy_Stop while it clears
        /// the flag and closes the window: a stop either comes first (no window is made) or finds the window.
        /// </summary>
        private static readonly object busyLock = new object();
         /// <summary>
        /// 显示控制，只运行在UI线程
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="msg">提示文本</param>
        public static void busy_Start(Form owner, String msg)
        {
             // The flag is set before the thread starts, so loadBusy's first check sees it. A
             // Busy_Stop that runs before loadBusy gets the lock clears it again, and no window
             // appears.
             isshowbus = 1;
             System.Threading.Thread tshow = new System.Threading.Thread(loadBusy);
             BushArg arg = new BushArg(owner, msg);
           // Windows Forms UI needs a single-threaded apartment, so the thread is made STA before
           // Start.
           tshow.SetApartmentState(System.Threading.ApartmentState.STA);
             // A busy thread never keeps the program running after it ends.
             tshow.IsBackground = true;
             tshow.Start(arg);
        }
        /// <summary>
        /// Carries the owner and message into the busy thread, because a thread start method takes
        /// only one object.
        /// </summary>
        private class BushArg
        {
          public BushArg(Form owner,string msg)
          {
            Owner = owner;
            Msg = msg;
          }
          public Form Owner { get; set; }
          public string Msg { get; set; }
        }

        private static void loadBusy(object arg)
        {
            try
            {
                // This unlocked check lets a thread started after a stop exit early. The same test
                // is repeated under the lock.
                if (isshowbus == 1)
                {
                    BushArg p = arg as BushArg;
                    if (p == null) return;
                    lock (busyLock)
                    {
                        // A Busy_Stop that came after the check above has cleared the flag: nothing is shown.
                        if (isshowbus == 0) return;
                        // An existing undisposed window is reused. A new one is made visible here,
                        // which creates its handle on this busy thread, so this thread owns it.
                        if (myfrmbusy == null || myfrmbusy.IsDisposed)
                        {
                            myfrmbusy = new frmsys_busy();
                            myfrmbusy.Visible = true;
                            myfrmbusy.TopMost = true;

                            myfrmbusy.Owner = p.Owner;
                        }
                    }
                    // Since this thread owns the window, Invoke runs frmsys_busy_Load right here.
                    // The call blocks inside Application.Run until the window is closed, usually
                    // by Busy_Stop.
                    myfrmbusy.Invoke(new showform(frmsys_busy_Load), new object[] { p });
                    // Once the message loop ends, a cleared flag means a stop was requested.
                    // Busy_Stop is called again to finish the cleanup. Every exception on this
                    // thread is swallowed by the catch below.
                    if (isshowbus == 0) Busy_Stop();
                }
            }
            catch { }
        }
        /// <summary>
        /// 显示控制，只运行在UI线程
        /// </summary>
        /// <param name="msg">提示文本</param>
        public static void busy_Start(String msg)
        {
            // Same as the overload above, with no owner for the busy window.
            isshowbus = 1;
            System.Threading.Thread tshow = new System.Threading.Thread(loadBusy);
            BushArg arg = new BushArg(null, msg);
            tshow.SetApartmentState(System.Threading.ApartmentState.STA);
            // A busy thread never keeps the program running after it ends.
            tshow.IsBackground = true;

            tshow.Start(arg);
        }
        public static void Busy_Stop()
        {
            try
            {
                lock (busyLock)
                {
                    // Clearing the flag under busyLock means loadBusy either sees 0 and makes no
                    // window, or has already made the window that is closed here.
                    isshowbus = 0;
                    // Closing goes through Invoke because the form belongs to the busy thread. If that
                    // thread has not created the form yet, it sees the cleared flag and makes none.
                    // The arguments are the handler's own two (Mono's Invoke passes them as they are).
                    if (myfrmbusy != null && !myfrmbusy.IsDisposed)
                        myfrmbusy.Invoke(new EventHandler(frmsys_busy_hide), new object[] { null, EventArgs.Empty });
                }
            }
            catch { }
           
        }


        /// <summary>
        /// Runs on the busy thread. Closing the form passed to Application.Run ends that message
        /// loop, which lets loadBusy return. Dispose makes later IsDisposed checks true, so the
        /// next start builds a new window.
        /// </summary>
        private static void frmsys_busy_hide(object sender, EventArgs e)
        {
            try
            {
              myfrmbusy.Close();
                myfrmbusy.Dispose();
            }
            catch { }
        }


        private delegate void showform1(IWin32Window owner, String msg);
        /// <summary>
        /// This method and the two busy_Start1 methods work on the calling thread with no second
        /// thread. Because the caller owns the window, the Invoke in busy_Start1 runs this method
        /// at once.
        /// </summary>
        private static void frmsys_busy_Load1(IWin32Window owner, String msg)
        {
            // owner must be a Form for the cast to succeed. A null owner leaves the current Owner
            // unchanged.
            if (owner != null)
                myfrmbusy.Owner = (Form)owner;
            myfrmbusy.TopMost = true;
            myfrmbusy.Visible = true;

            string wordshow = msg;
            //人这样会进程崩溃
            // 05-5e c010=->054f!(05fd0340 )   ==> 05-5e c010=->054f
            if (msg.Contains("&"))
            {
                if (msg.Contains("(") && msg.Contains(")"))
                    wordshow = msg.Remove(msg.IndexOf("("), msg.IndexOf(")") - msg.IndexOf("(") + 1);
                else if (msg.Contains("("))
                    wordshow = msg.Remove(msg.IndexOf("("));
            }
            myfrmbusy.lblmsg.Text = wordshow;
            // Refresh paints at once instead of waiting for the message loop, so the new text
            // shows even while the calling thread keeps working.
            myfrmbusy.lblmsg.Refresh();
            myfrmbusy.Refresh();
        }
        public static void busy_Start1(IWin32Window owner, String msg)
        {
            // The window is created and shown only if there is none or the old one was disposed.
            // Otherwise the same window is reused, and only its text and owner change.
            if (myfrmbusy == null || myfrmbusy.IsDisposed)
            {
                myfrmbusy = new frmsys_busy();
                myfrmbusy.Show(owner);
            }
            myfrmbusy.Invoke(new showform1(frmsys_busy_Load1), new object[] { owner, msg });
        }
        public static void busy_Start1(String msg)
        {
            if (myfrmbusy == null || myfrmbusy.IsDisposed)
            {
                myfrmbusy = new frmsys_busy();
                myfrmbusy.Show();
            }
            myfrmbusy.Invoke(new showform1(frmsys_busy_Load1), new object[] { null, msg });
        }
        /// <summary>
        /// Busy_Stop1 only hides the window. It is not closed or disposed, so the next busy_Start1
        /// finds it undisposed and shows it again.
        /// </summary>
        public static void Busy_Stop1()
        {
            try
            {
                if (myfrmbusy != null)
                    myfrmbusy.Invoke(new EventHandler(frmsys_busy_hide1), new object[] { false });
            }
            catch { }
        }
        private static void frmsys_busy_hide1(object sender, EventArgs e)
        {
            try
            {
                // Hide keeps the form and its handle alive. Errors are swallowed, so a stop with
                // no window does nothing.
                if (myfrmbusy != null)
                myfrmbusy.Hide();
            }
            catch { }
        }
    }
}
