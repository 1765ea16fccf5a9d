using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Management;

namespace WFPPublic
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 用当前登录的服务器URL,登录角色建立标识
        /// </summary>
        private static Mutex mInstance;
        /// <summary>
        /// Set by the host; ChangedProgress, SetError, ShowMessage and GetLoginUserConfigPath cast
        /// it to IMainForm and fall back to their defaults when it is null or does not implement
        /// that interface.
        /// </summary>
        private static Form m_AppMainform;
        private static string m_LoginUser;
        private static string m_DBSwitch;
        private static string m_ServerUrl;
        private static int m_LinkType;
        /// <summary>
        /// 登陆用户名
        /// </summary>
        public static string LoginUser
        {
            get { return m_LoginUser; }
            set { m_LoginUser = value; }
        }
        public static string DBSwitch
        {
            get { return m_DBSwitch; }
            set { m_DBSwitch = value; }
        }
        /// <summary>
        /// 服务器URL
        /// </summary>
        public static string ServerUrl
        {
            get { return m_ServerUrl; }
            set { m_ServerUrl = value; }
        }
        public static int LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        /// <summary>
        /// 业务系统的主窗口,供其他类使用
        /// </summary>
        public static Form AppMainform
        {
            get { return m_AppMainform; }
            set { m_AppMainform = value; }
        }

        /// <summary>
        /// Positions a control's owned label and title beside it; runs only when the control asks
        /// for auto layout or force is true.
        /// </summary>
        public static void LayoutLabel(Control ctr, bool force = false)
        {
            // Controls that do not implement IValidateable are left untouched.
            IValidateable iu = ctr as IValidateable;
            if (iu != null)
            {
                if (iu.AutoLayoutLabel || force)
                {
                    if (iu.OwnedLabel != null)
                    {
                        Label lb = iu.OwnedLabel;
                        switch (iu.LabelLayout)
                        {
                            case LableLayout.Left:
                                {
                                    // The label sits to the left with a 5 pixel gap; controls
                                    // under 40 pixels tall are centred vertically, taller ones are
                                    // top-aligned.
                                    int left = ctr.Left - lb.Width - 5;
                                    int top = ctr.Top;
                                    if (ctr.Height < 40)
                                    {
                                        // For example, a 23-pixel control at Top 100 with a
                                        // 13-pixel label gives top 100 + (23 - 13) / 2 = 105.
                                        top = ctr.Top + (ctr.Height - lb.Height) / 2;
                                    }
                                    lb.Location = new Point(left, top);
                                }
                                break;
                            case LableLayout.Top:
                                {
                                    // Top layout puts the label above the control, left-aligned
                                    // with it and 5 pixels clear, with no centring.
                                    lb.Location = new Point(ctr.Left, ctr.Top - lb.Height - 5);
                                }
                                break;
                        }
                    }
                    //layout title label
                    if (iu.OwnedTitle != null)
                    {
                        Label lb = iu.OwnedTitle;
                        // The title always goes to the right with a 5 pixel gap and the same
                        // centring rule.
                        int left = ctr.Right + 5;
                        int top = ctr.Top;
                        if (ctr.Height < 40)
                        {
                            top = ctr.Top + (ctr.Height - lb.Height) / 2;
                        }
                        lb.Location = new Point(left, top);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an indented text tree of the whole form, but the text is not returned or shown.
        /// </summary>
        public static void PrintControlTree(Control ctr)
        {
            // Nothing is built when the control is null or is not yet placed on a form.
            if (ctr == null) return;
            Form form = ctr.FindForm();
            if (form == null) return;
            int level = 0;
            StringBuilder sbText = new StringBuilder();
            seachControls(form, level, ref sbText);

        }
        /// <summary>
        /// Appends one line per control as type name, Name and Text, prefixed with one "|---" per
        /// nesting level, then recurses into the children in collection order; a button inside a
        /// panel on the form is at level 2 and gets "|---|---".
        /// </summary>
        private static void seachControls(Control ctr, int level, ref StringBuilder textTree)
        {
            for (int i = 0; i < level; i++)
            {
                textTree.Append("|---");
            }
            textTree.Append(string.Format("{0},{1},{2}\n", ctr.GetType().FullName, ctr.Name, ctr.Text));
            foreach (Control c in ctr.Controls)
            {
                seachControls(c, level + 1, ref textTree);
            }
        }

        /// <summary>
        /// Chooses the text that names a failing field: the control's own Descript, else its owned
        /// label's text, else null.
        /// </summary>
        private static string getDescript(IValidateable imu)
        {
            if (imu == null) return null;
            if (!string.IsNullOrEmpty(imu.Descript)) return imu.Descript;
            if (imu.OwnedLabel != null) return imu.OwnedLabel.Text;
            return null;
        }
        /// <summary>
        /// Falls back to a generic message when the control has no tips of its own.
        /// </summary>
        private static string getTips(IValidateable imu)
        {
            if (imu == null) return null;
            if (!string.IsNullOrEmpty(imu.Tips)) return imu.Tips;
            return "值不符合规范，请重新录入！";
        }

        /// <summary>
        /// 执行验证.
        /// </summary>
        /// <param name="parent">验证的容器(当然容器本身也验证自己)</param>
        /// <param name="selected">如果有控件未通过验证,则通过<see cref="System.Windows.Forms.Control.Select"/>定位该控件</param>
        /// <param name="infoMessage">用来输出描述信息的字符串</param>
        /// <returns>返回验证的状态,当输入的值为null或空String,则该函数返回true</returns>		
        public static bool PerformValidate(Control parent, bool selected, out string infoMessage)
        {
            // vt stays Valid when parent is null, so the inner call's false is ignored in that
            // case and this method returns true.
            ValidatedType vt = ValidatedType.Valid;

            // Wraps the field description in quotes and adds the reason, e.g. "Name" plus the
            // required-field text.
            if (!Utility.PerformValidate(parent, selected, out vt, out infoMessage) && vt != ValidatedType.Valid)
            {
                // An Invalid result already carries the description plus the tips from the inner
                // call, so it is returned unchanged.
                if (vt == ValidatedType.Invalid)
                {
                    return false;
                }
                else
                {
                    // For types other than Invalid and Required this is null, and string.Format
                    // writes null as nothing, leaving only the quoted description.
                    string typeString = GetValidateTypeString(vt);
                    infoMessage = string.Format("\"{0}\"{1}", infoMessage, typeString);
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Gives the reason text that is appended after a quoted field description; returns null
        /// for Valid or any other value.
        /// </summary>
        public static string GetValidateTypeString(ValidatedType vt)
        {
            switch (vt)
            {
                case ValidatedType.Invalid:
                    return "为无效的值，请输入有效的内容后重试！";
                case ValidatedType.Required:
                    return "为必填项，请输入内容后重试！";
                default:
                    return null;
            }
        }

        /// <summary>
        /// 执行验证.
        /// </summary>
        /// <param name="parent">验证的容器(当然容器本身也验证自己)</param>
        /// <param name="selected">如果有控件未通过验证,则通过<see cref="System.Windows.Forms.Control.Select"/>定位该控件</param>
        /// <param name="vt">验证信息</param>
        /// <param name="infoMessage">用来输出描述信息的字符串</param>
        /// <returns>返回控件的验证状态</returns>
        public static bool PerformValidate(Control parent, bool selected, out ValidatedType vt, out string infoMessage)
        {
            // Outputs are reset first, so a passing tree reports Valid and a null message.
            infoMessage = null;
            vt = ValidatedType.Valid;
            if (parent == null)
                return false;

            Form fm = parent as Form;

            // An MDI container validates only its child forms, each as its own tree, and returns
            // at the first one that fails; its own controls are not checked.
            if (fm != null && fm.IsMdiContainer)
            {
                foreach (Form frm in fm.MdiChildren)
                {
                    if (!PerformValidate(frm, selected, out vt, out infoMessage))
                        return false;
                }
                return true;
            }
            // Walks controls from last to first; in Windows Forms the last in the collection is
            // usually the first added, so this follows design order.
            int index = 0;
            index = parent.Controls.Count - 1;
            for (int i = index; i > -1; i--)
            {

                Control ctr = parent.Controls[i];

                IValidateable imu = ctr as IValidateable;

                // Hidden or disabled controls are skipped, and so is everything inside a hidden or
                // disabled container.
                if (imu != null && ctr.Visible && ctr.Enabled)
                {
                    // A control that passes its own check and also has children still has those
                    // children checked by the recursion below.
                    vt = imu.PerformValidate();
                    if (vt != ValidatedType.Valid)
                    {
                        infoMessage = getDescript(imu);
                        if (vt == ValidatedType.Invalid)
                        {
                            // Only Invalid adds the tips after a colon, giving e.g. "Name:" plus
                            // the tips; Required leaves just the description, which the two-output
                            // overload wraps with the required-field text.
                            infoMessage = infoMessage + ":" + getTips(imu);
                        }
                        // Focus moves only to a control that has a size and can take it, so the
                        // user lands on the bad field.
                        if (selected && (ctr.Size != Size.Empty) && ctr.CanSelect)
                        {
                            ctr.Select();
                        }
                        return false;
                    }
                }

                // The recursion writes into the same outputs, so a failure deep in the tree comes
                // back with that control's type and message.
                if (ctr.HasChildren && ctr.Visible && ctr.Enabled)
                {
                    if (PerformValidate(ctr, selected, out vt, out infoMessage) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks characters against the set minus, digits and dot (numerals[0] is the minus,
        /// numerals[2] the dot). Null or empty counts as numeric, the first minus must be the first
        /// character, and at most one dot may appear. No digit is required, so "-", "." and "-."
        /// pass, and "-1-2" passes because only the first minus is located; "-1.5" passes, while
        /// "1-2" and "1.2.3" fail.
        /// </summary>
        public static bool IsNumerical(string numberText)
        {
            if (numberText == null || numberText == string.Empty)
            {
                return true;
            }
            int index = 0;
            string numerals = "-0.123456789";
            index = numberText.IndexOf(numerals[0]);
            if (index >= 0 && index > 0)
            {
                return false;
            }
            // A second dot found after the first one rejects the text.
            index = numberText.IndexOf(numerals[2]);
            if (index != -1)
            {
                index = numberText.IndexOf(numerals[2], index + 1);
                if (index != -1)
                {
                    return false;
                }
            }
            for (int i = 0; i < numberText.Length; i++)
            {
                index = numerals.IndexOf(numberText[i]);
                if (index < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example results: "12.5" gives 12.5, "-" gives 0.000, and "abc" gives a plain 0 after its
        /// TryParse fails.
        /// </summary>
        public static decimal Numerical(string numberText)
        {
            // Zero with scale 3, so it prints as 0.000 rather than 0.
            decimal number = new decimal(0, 0, 0, false, 3);
            if (IsNumerical(numberText))
            {
                // Fragments that pass the check but cannot parse yield 0.000 instead of a TryParse
                // failure.
                switch (numberText)
                {
                    case null:
                    case "":
                    case "-":
                    case ".":
                    case "-.":
                        return number = new decimal(0, 0, 0, false, 3);
                    default:
                        // If TryParse fails here, as for "-1-2", number becomes a plain 0, not the
                        // 0.000 set above.
                        decimal.TryParse(numberText, out number);
                        return number;
                }
            }
            else
            {
                // Text that fails the check still tries to parse, so "1,000" or "1e3" may come out
                // as a number; on failure TryParse leaves 0.
                decimal.TryParse(numberText, out number);
                return number;
            }
        }

        /// <summary>
        /// Extracts the leading numeric prefix in three cuts: at the first character outside minus,
        /// digits and dot, then at any minus after position 0, then at a second dot. For example
        /// "12.5.3kg" becomes "12.5.3" and then "12.5", "3-4" becomes "3", and "a1" becomes "" and
        /// gives 0.
        /// </summary>
        public static decimal GetNumber(string numberText)
        {
            if (numberText == null || numberText == string.Empty)
            {
                return new decimal();
            }
            int index = 0;
            string numerals = "-0.123456789";
            string num = numberText;
            for (int i = 0; i < numberText.Length; i++)
            {
                index = numerals.IndexOf(numberText[i]);
                if (index < 0)
                {
                    num = num.Substring(0, i);
                    break;
                }
            }
            // The search starts at position 1 so that a leading minus is kept; a one-character
            // string has no later position to search.
            index = num.Length > 1 ? num.IndexOf(numerals[0], 1) : -1;
            if (index > 0)
            {
                num = num.Substring(0, index);
            }
            index = num.IndexOf(numerals[2]);
            if (index != -1)
            {
                index = num.IndexOf(numerals[2], index + 1);
                if (index != -1)
                {
                    num = num.Substring(0, index);
                }
            }
            // Prefixes that hold no digit return zero here instead of making decimal.Parse throw.
            switch (num)
            {
                case null:
                case "":
                case "-":
                case ".":
                case "-.":
                    return new decimal();
            }
            // A minus after the first character ends the number, so "--1" gives "-" and 0.
            return decimal.Parse(num);
        }

        // 根据颜色名获取Color(Color.Red,"red",games.ColorTranslate.String2Color("red"))
        public static bool GetNameColor(string strName, out Color outColor)
        {
            // Matches the name, ignoring case, against the Color type's Color-typed properties, so
            // "red" or "RED" give Color.Red; an unmatched name returns false and leaves
            // Color.Empty.
            outColor = Color.Empty;
            // 定义Color.X属性有静态方法GetGetMethod,返回目标
            MethodAttributes iPropGetAndStatAndPublic =
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static;
            // 遍历Color类型所有属性信息
            foreach (PropertyInfo pi in typeof(Color).GetProperties())
            {
                // 判断属性信息类型是Color，且不区分大小写时属性名相同
                if (pi.PropertyType == typeof(Color) && string.Compare(pi.Name, strName, true) == 0)
                {
                    // 获取属性信息中静态方法，并将System.FamANDAssem | System.Family | System.Static的方法取出
                    MethodInfo method = pi.GetGetMethod();
                    // FamANDAssem (2) and Family (4) together make 6, the Public access value, so
                    // among access levels only a public getter keeps both bits; together with the
                    // Static bit, only public static properties such as Color.Red are accepted.
                    if (method != null && (method.Attributes & iPropGetAndStatAndPublic) == iPropGetAndStatAndPublic)
                    {
                        // A null target reads the static property value.
                        outColor = (Color)pi.GetValue(null, null);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a region from 1-pixel-high strips of pixels with alpha above 10, one rectangle
        /// per opaque run in each row.
        /// </summary>
        public static GraphicsPath GetImageNoneTransparentRegion(Bitmap img)
        {
            if (img == null)
                return null;
            // A pixel counts as opaque when its alpha is above 10 on the 0 to 255 scale.
            byte transparentThreshold = 10;
            var height = img.Height;
            var width = img.Width;
            int x, xTemp;
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            //遍历每行
            for (int y = 0; y < height; y++)
            {
                //遍历每列
                for (x = 0; x < width; x++)
                {
                    //找第一个不是透明的像素 并记录X轴位置
                    if (img.GetPixel(x, y).A <= transparentThreshold) continue;
                    xTemp = x;
                    //遍历周边透明或者不透明的像素
                    for (; x < width; x++)
                    {
                        var p = img.GetPixel(x, y);
                        if (p.A <= transparentThreshold) break;
                    }
                    // width2 is the first transparent column or the row width, so opaque pixels 3
                    // to 7 give a rectangle at x 3 with width 8 - 3 = 5; the outer loop's x++ then
                    // steps past the transparent pixel that ended the run.
                    int width2 = x;
                    // After the inner loop x is one past the run, so x - 1 is its last opaque
                    // pixel.
                    if (img.GetPixel(x - 1, y).A > transparentThreshold)
                    {
                        //添加所有边角像素坐标到路径中
                        path.AddRectangle(new Rectangle(xTemp, y, width2 - xTemp, 1));
                    }
                }
            }
            path.CloseAllFigures();
            // The caller owns the returned GraphicsPath, which is disposable.
            return path;
        }

        /// <summary>
        /// null and DBNull give defaultValue, but empty text gives 0 regardless of the default.
        /// </summary>
        public static int GetIntValue(object obj, int defaultValue = 0)
        {
            if (obj == null || object.Equals(obj, DBNull.Value))
                return defaultValue;
            if (string.IsNullOrEmpty(obj.ToString()))
                return 0;
            if (obj is int)
                return (int)obj;
            // short and long values go through their text, so a long outside the int range makes
            // int.Parse throw OverflowException rather than return the default.
            if (obj is short || obj is long)
                return int.Parse(obj.ToString());
            else
            {
                string strValue = obj.ToString();
                int result2 = 0;
                // The text "全部" maps to 999999999 so it works as an upper bound meaning
                // everything.
                if (strValue.Trim() == "全部")
                {
                    result2 = 999999999;
                    return result2;
                }
                // Other types are parsed from their text, so a decimal such as 5.5 fails
                // int.TryParse and returns defaultValue rather than a truncated value.
                if (int.TryParse(strValue, out result2))
                    return result2;
                else
                    return defaultValue;
            }
        }

        public static decimal GetDecimalValue(object obj, decimal defaultValue = 0)
        {
            if (obj == null || object.Equals(obj, DBNull.Value))
                return defaultValue;
            // Floating types convert directly; a double NaN or an out-of-range value makes
            // Convert.ToDecimal throw OverflowException instead of returning the default.
            if (obj is decimal || obj is float || obj is double)
                return Convert.ToDecimal(obj);
            string strValue = obj.ToString();
            decimal result2 = new decimal(0);
            // Everything else, including ints and strings, is parsed from its text in the current
            // culture; text that does not parse gives defaultValue.
            if (decimal.TryParse(strValue, out result2))
                return result2;
            else
                return defaultValue;
        }

        /// <summary>
        /// After true/false parsing fails, any text other than "0" counts as true, so "no" or "abc"
        /// give true.
        /// </summary>
        public static bool GetBoolValue(object objValue, bool defaultValue = false)
        {
            if (objValue == null || object.Equals(objValue, DBNull.Value))
                return defaultValue;
            if (objValue is bool)
                return (bool)objValue;
            string stVal = objValue.ToString();
            // Empty text gives defaultValue here, whereas GetIntValue gives 0 for it.
            if (string.IsNullOrEmpty(stVal)) return defaultValue;

            bool val = false;
            // bool.TryParse accepts "true" or "false" in any case; "1" is not accepted there, so
            // it falls to the non-zero rule and gives true.
            if (bool.TryParse(stVal, out val))
                return val;
            if (stVal != "0")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Hashes the system default ANSI encoding of the text, so the same string may hash
        /// differently on machines with another code page.
        /// </summary>
        public static string GetMD5Value(string input)
        {
            MD5 md5Hash = MD5.Create();
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                // Each of the 16 hash bytes becomes two lowercase hex digits, so the result is
                // always 32 characters long.
                sb.Append(data[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turning the wait cursor off also resets any control left showing WaitCursor, children
        /// before parents.
        /// </summary>
        public static void UseWaitCursor(bool useWaite)
        {
            Application.UseWaitCursor = useWaite;
            if (!useWaite)
            {
                foreach (Form f in Application.OpenForms)
                {
                    useDefaultCursor(f);
                }
            }
        }

        private static void useDefaultCursor(Control control)
        {
            foreach (Control c in control.Controls)
            {
                useDefaultCursor(c);
            }
            if (control.Cursor == Cursors.WaitCursor)
            {
                control.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Pushes data source values back into every bound control in the tree, depth first.
        /// </summary>
        public static void ReadBindingsValues(Control parentControl)
        {
            for (int i = 0; i < parentControl.Controls.Count; i++)
            {
                Control c = parentControl.Controls[i];
                for (int k = 0; k < c.DataBindings.Count; k++)
                {
                    c.DataBindings[k].ReadValue();
                }
                // Each control's own bindings are read before its children's, so a container's
                // values are pulled in before those of its contents.
                ReadBindingsValues(c);
            }
        }
        /// <summary>
        /// Forwards to the main form when it implements IMainForm; otherwise does nothing, and
        /// ShowMessage returns -1, SetError null.
        /// </summary>
        public static void ChangedProgress(object sender, string text, int total, int remain)
        {
            IMainForm m = m_AppMainform as IMainForm;
            if (m != null)
            {
                m.ChangedProgress(sender, text, total, remain);
            }
        }
        /// <summary>
        /// The current application domain's friendly name goes first, and the sender's ToString
        /// third; a null sender sends null.
        /// </summary>
        public static string SetError(object sender, string error, string module = null)
        {
            string stSender = null;
            if (sender != null)
            {
                stSender = sender.ToString();
            }
            IMainForm m = m_AppMainform as IMainForm;
            if (m != null)
            {
                return m.SetError(AppDomain.CurrentDomain.FriendlyName, error, stSender, module);
            }
            else
            {
                return null;
            }
        }
        public static int ShowMessage(string strmsg, string strtitle, int img)
        {
            IMainForm m = m_AppMainform as IMainForm;
            if (m != null)
            {
                return m.ShowMessage(strmsg, strtitle, img);
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// 用户配置
        /// </summary>
        public static string GetLoginUserConfigPath
        {
            get
            {
                string loginUserConfigPath = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "userData");
                IMainForm m = m_AppMainform as IMainForm;
                if (m != null)
                {
                    try
                    {
                        loginUserConfigPath = Path.Combine(loginUserConfigPath, m.CurrentServerName);
                        if (!Directory.Exists(loginUserConfigPath))
                        {
                            // CreateDirectory also creates a missing userData folder above the
                            // server folder.
                            Directory.CreateDirectory(loginUserConfigPath);
                        }
                        loginUserConfigPath = Path.Combine(loginUserConfigPath, m.CurrentLoginUser);
                        if (!Directory.Exists(loginUserConfigPath))
                        {
                            Directory.CreateDirectory(loginUserConfigPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message is passed as the sender with null error text, and
                        // the path built so far is still returned, so it may point to a folder
                        // that was not created.
                        SetError(ex.Message, null, null);
                    }
                }
                // Without an IMainForm main form, the path is just the userData folder, and it is
                // not created.
                return loginUserConfigPath;
            }
        }

        /// <summary>
        /// 加载当前用户是否正在使用系统
        /// </summary>
        /// <param name="server">当前要链接服务的Server</param>
        /// <param name="userName">当前登录用户</param>
        /// <returns></returns>
        public static bool loadLoginFlag(String server, String userName)
        {
            // Returns true only when the file lists this server and user (tab-separated, compared
            // ignoring case) and the mutex for that pair already exists; a missing file or no
            // matching line gives false.
            String loginFlagFile = Path.Combine(Application.StartupPath, "loginFlag.data");
            if (!File.Exists(loginFlagFile))
            {
                return false;
            }
            if (!String.IsNullOrEmpty(server) && server.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(7);
            }
            if (!String.IsNullOrEmpty(server) && server.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(6);
            }
            using (StreamReader reader = new StreamReader(loginFlagFile))
            {
                while (reader.Peek() != -1)
                {
                    String line = reader.ReadLine();
                    if (!String.IsNullOrEmpty(line))
                    {
                        String[] values = line.Split(new char[] { '\t' });
                        // Columns after the user are ignored, and lines with fewer than two fields
                        // are skipped.
                        if (values != null && values.Length > 1 &&
                            string.Compare(values[0], server, true) == 0 &&
                            string.Compare(values[1], userName, true) == 0)
                        {
                            // Calling runningMutex here also takes the mutex when no one holds it,
                            // so this process becomes the holder.
                            return !runningMutex(server, userName);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 记录当前用户是否正在使用系统
        /// </summary>
        /// <param name="server">当前要链接服务的Server</param>
        /// <param name="userName">当前登录用户</param>
        /// <returns></returns>
        public static bool writeLoginFlag(String server, String userName)
        {
            if (!String.IsNullOrEmpty(server) && server.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(7);
            }
            if (!String.IsNullOrEmpty(server) && server.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(6);
            }
            // If the mutex for this server and user already exists, nothing is written and false
            // is returned; otherwise this process now owns it.
            if (runningMutex(server, userName))
            {
                return false;
            }
            String loginFlagFile = Path.Combine(Application.StartupPath, "loginFlag.data");
            if (File.Exists(loginFlagFile))
            {
                using (StreamReader reader = new StreamReader(loginFlagFile))
                {
                    while (reader.Peek() != -1)
                    {
                        String line = reader.ReadLine();
                        if (!String.IsNullOrEmpty(line))
                        {
                            String[] values = line.Split(new char[] { '\t' });
                            if (values != null && values.Length > 1 &&
                                string.Compare(values[0], server, true) == 0
                                && string.Compare(values[1], userName, true) == 0)
                            {
                                // An existing entry is not written twice; the mutex taken above
                                // stays held.
                                return true;
                            }
                        }
                    }
                }
            }
            // Append mode creates the file when it does not exist and otherwise adds one
            // server-tab-user line at its end.
            using (TextWriter writer = new StreamWriter(loginFlagFile, true))
            {
                writer.WriteLine(string.Format("{0}\t{1}", server, userName));
            }
            return true;
        }

        /// <summary>
        /// 记录当前用户是否正在使用系统
        /// </summary>
        /// <param name="server">当前要链接服务的Server</param>
        /// <param name="userName">当前登录用户</param>
        /// <returns></returns>
        public static bool clearLoginFlag(String server, String userName)
        {
            if (!String.IsNullOrEmpty(server) && server.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(7);
            }
            if (!String.IsNullOrEmpty(server) && server.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Substring(6);
            }

            // Collects every non-empty line except those matching server and user, so blank lines
            // are dropped too; when the file is missing it is created empty. The mutex is left for
            // closeMutex.
            StringBuilder sb = new StringBuilder();
            String loginFlagFile = Path.Combine(Application.StartupPath, "loginFlag.data");
            if (File.Exists(loginFlagFile))
            {
                using (StreamReader reader = new StreamReader(loginFlagFile))
                {
                    while (reader.Peek() != -1)
                    {
                        String line = reader.ReadLine();
                        if (!String.IsNullOrEmpty(line))
                        {
                            String[] values = line.Split(new char[] { '\t' });
                            if (values != null && values.Length > 1 &&
                                string.Compare(values[0], server, true) == 0 &&
                                string.Compare(values[1], userName, true) == 0)
                            {
                                continue;
                            }
                            sb.AppendLine(line);
                        }
                    }
                }
            }
            // Opening with append set to false truncates the file before the kept lines are
            // written back.
            using (TextWriter writer = new StreamWriter(loginFlagFile, false))
            {
                writer.Write(sb.ToString());
            }
            return true;
        }
        /// <summary>
        /// 创建互斥对象
        /// </summary>
        /// <param name="server"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool runningMutex(String server, String userName)
        {
            // Asks to own a system-wide mutex named by server followed by userName. createdNew is
            // false whenever that name already exists, including when this same process still
            // holds it from an earlier call, so a repeated call with the same pair in one process
            // also reports true.
            Boolean createdNew = false;
            String id = server + userName;
            mInstance = new Mutex(true, id, out createdNew);
            if (!createdNew)
            {
                mInstance.Close();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 关闭互斥量
        /// </summary>
        public static void closeMutex()
        {
            // Only the handle from the latest runningMutex call is closed, since each call
            // replaces mInstance.
            if (mInstance != null)
            {
                mInstance.Close();
            }
        }
        /// <summary>
        /// 由URL获取图片的Byte[]值
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Byte[] GetURLImageBytes(String url)
        {
            // An empty url returns null without a request; any failure, including an error status
            // that makes GetResponse throw, is logged through RunLog and returns null.
            try
            {
                if (String.IsNullOrEmpty(url)) return null;
                WebRequest myReq = WebRequest.Create(url);
                WebResponse result = myReq.GetResponse();
                using (Stream receiveStream = result.GetResponseStream())
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        // Copies in 1 KB chunks because the response length may be unknown.
                        byte[] data = new byte[1024];
                        int i;
                        while ((i = receiveStream.Read(data, 0, 1024)) > 0)
                        {
                            memStream.Write(data, 0, i);
                        }
                        memStream.Position = 0;
                        return memStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                RunLog.WriteLog(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Bitmap对象转换byte[]数组
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static byte[] BitmapToBytes(Bitmap bmp, ImageFormat format)
        {
            // Disposes the bitmap passed in, so callers must not use it afterwards. On error it
            // returns null and the bitmap is not disposed.
            try
            {
                byte[] data = null;
                using (MemoryStream mStream = new MemoryStream())
                {
                    // The bytes are in the encoding of the format passed, so the same bitmap saved
                    // as Png and as Bmp gives different arrays.
                    bmp.Save(mStream, format);
                    data = new byte[mStream.Length];
                    mStream.Position = 0;
                    mStream.Read(data, 0, data.Length);
                    bmp.Dispose();
                }
                return data;
            }
            catch (Exception ex)
            {
                RunLog.WriteLog(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 由文件名称获取图片
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static System.Drawing.Image GetLogoImage(String name)
        {
            try
            {
                // name is combined under the images folder of the startup path; a missing file or
                // a load error returns null.
                String imageFile = Path.Combine(Application.StartupPath, "images\\" + name);
                if (File.Exists(imageFile))
                {
                    // Reads the whole file into memory so the image file is not kept locked.
                    Byte[] data = File.ReadAllBytes(imageFile);
                    // The MemoryStream is left open because an Image loaded from a stream needs
                    // that stream for as long as the image lives.
                    return Image.FromStream(new MemoryStream(data));
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Copies the image into a new Bitmap and turns it into an Icon; any exception, such as one
        /// from a null image, returns null.
        /// </summary>
        public static System.Drawing.Icon GetLogoIcon(System.Drawing.Image imagename)
        {

            try
            {

                System.Drawing.Bitmap bit = new System.Drawing.Bitmap(imagename);

                // GetHicon makes an icon handle that Icon.FromHandle does not own.
                IntPtr ip = bit.GetHicon();

                System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(ip);

                return icon;
            }
            catch { }

            return null;
        }
        /// <summary>
        /// Creates images.xml with default values when missing, then returns the named column of
        /// its first row. Any error, including an unknown column, returns the built-in defaults.
        /// </summary>
        public static String GetLogoTitle(String columnName)
        {
            try
            {
                String imageFile = Path.Combine(Application.StartupPath, "images");
                if (!Directory.Exists(imageFile))
                {
                    Directory.CreateDirectory(imageFile);
                }
                imageFile = Path.Combine(imageFile, "images.xml");
                if (!File.Exists(imageFile))
                {
                    using (DataSet ds = new DataSet())
                    {
                        DataTable dt = new DataTable("Title");
                        dt.Columns.Add("HeadLine", typeof(System.String));
                        dt.Columns.Add("ad_Url", typeof(System.String));
                        DataRow dr = dt.NewRow();
                        dr["HeadLine"] = "E店宝";
                        dr["ad_Url"] = "http://www.vendor.example/wfp/imageUrl.htm";
                        dt.Rows.Add(dr);
                        ds.Tables.Add(dt);
                        ds.WriteXml(imageFile);
                        return dr[columnName].ToString();
                    }
                }
                else
                {
                    using (DataSet ds = new DataSet())
                    {
                        ds.ReadXml(imageFile);
                        // Only the first table's first row is read, so extra rows in the file have
                        // no effect.
                        return ds.Tables[0].Rows[0][columnName].ToString();
                    }
                }
            }
            catch
            {
                // Each known column falls back to its own built-in text; any other name gets a
                // third fixed text.
                if (columnName == "HeadLine")
                {
                    return "E店宝";
                }
                else if (columnName == "ad_Url")
                {
                    return "http://www.vendor.example/wfp/imageUrl.htm";
                }
                return "http://school.vendor.example/wfp/imageHref/id/2";
            }
        }
        /// <summary>
        /// FileVersionInfo.GetVersionInfo
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static String GetFileVersionInfo(string fileName)
        {
            // GetVersionInfo throws FileNotFoundException when the file is absent, and FileVersion
            // is null when the file has no version resource.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(fileName);
            return info.FileVersion;
        }
        /// <summary>
        /// 锁
        /// </summary>
        private static Object m_LockObj = new Object();
    }
}
