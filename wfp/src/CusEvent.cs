/*
 * Runs user-defined handlers for control events, as configured in controlevent.xml in the working
 * directory. Each contrlevent entry pairs a control name and a lower-case event type with an
 * assembly file, a class and a public method. IsHaveCusEvent only reports whether such an entry
 * exists. ControlCusEventRun looks the entry up and passes its three attributes to
 * ControlCusEventDoWork, which builds a fresh instance through createInstance and invokes the
 * method by reflection. The XML is read into the shared static xmlDoc on first use by either entry
 * point.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using wfp.classlibrary;
using WFPPublic;

namespace wfp
{
    public class CusEvent
    {
        /// <summary>
        /// Loaded once and shared by both lookups; after it is created it is never reloaded, so
        /// edits to the file, or a file created after the first call, go unseen for the life of the
        /// process.
        /// </summary>
        public static XmlDocument xmlDoc;

        public static bool IsHaveCusEvent(string ctrlname, string Source)
        {
            try
            {
                // If the file is missing, the empty document is still cached, so later calls match
                // nothing.
                if (xmlDoc == null)
                {
                    xmlDoc = new XmlDocument();
                    string xmlfile = "controlevent.xml";
                    if (File.Exists(xmlfile))
                        xmlDoc.Load(xmlfile);
                }
                XmlElement xmlNode = xmlDoc.DocumentElement;
                // The control name is compared exactly, but the event type is lowered first, so
                // evtype values in the XML must be lower case; for example, Source "Click" matches
                // evtype 'click'.
                XmlNode evtNode = xmlDoc.SelectSingleNode(String.Format("//contrlevent[name='{0}' and evtype='{1}']", ctrlname, Source.ToLower()));
                if (evtNode != null)
                    return true;
                else
                    return false;
            }
            catch
            {
                // Any failure, such as malformed XML, is reported as no handler. Because xmlDoc
                // was assigned before Load, the empty document stays cached.
                return false;
            }
        }
 
        public static void ControlCusEventRun(FormWork frmwork, Control ctrl, String Source)
        {
            //执行自定义事件
            if (Source == "GotFocus")
                return;
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
                string xmlfile = "controlevent.xml";
                if (File.Exists(xmlfile))
                    xmlDoc.Load(xmlfile);
            }
            XmlElement xmlNode = xmlDoc.DocumentElement;
            // Nothing here catches exceptions, so a load failure, or an entry lacking classfile,
            // classname or funname, throws to the caller.
            XmlNode evtNode = xmlDoc.SelectSingleNode(String.Format("//contrlevent[name='{0}' and evtype='{1}']", ctrl.Name, Source.ToLower()));
            if (evtNode != null)
            {
                string clafile = evtNode.Attributes["classfile"].Value;
                string claname = evtNode.Attributes["classname"].Value;
                string funname = evtNode.Attributes["funname"].Value;
                ControlCusEventDoWork(frmwork, ctrl, Source, clafile, claname, funname);
            }
        }

        /// <summary>
        /// 控件事件
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="Source"></param>
        private static void ControlCusEventDoWork(FormWork frmwork, Control ctrl, String Source, string clafile, string claname, string funname)
        {
            //执行自定义事件
            if (ctrl == null)
                return;
            if (String.IsNullOrEmpty(clafile))
                return;
            if (String.IsNullOrEmpty(claname))
                return;
            if (String.IsNullOrEmpty(funname))
                return;
            // A new object is created for every event, so a handler instance does not carry state
            // from one event to the next.
            object obj = createInstance(frmwork, clafile, claname);
            if (obj != null)
            {
                Type type = obj.GetType();
                try
                {
                    // The control's AccessibleDescription is the key the form resolves into the
                    // argument string, which becomes the handler's fourth parameter.
                    string args = frmwork.WorkTable_GetArgs(ctrl.AccessibleDescription);//获取到描述为控件解析
                    // The handler must be a public instance method whose parameters accept
                    // (Control, string, FormWork, string) in that order; any failure, including a
                    // missing method, is shown in a message box rather than rethrown.
                    type.InvokeMember(funname,
                                             BindingFlags.InvokeMethod |
                                             BindingFlags.Public |
                                             BindingFlags.Instance,
                                             null,
                                             obj,
                                             new object[] { ctrl, Source, frmwork,args});
                }
                catch (Exception e)
                {
                    IOctrl.MsgShow(String.Format("执行控件事件失败!\r\n{0}", e.Message, "自定义事件执行"));
                }
            }
        }
        /// <summary>
        /// 根据出来的文件反映出来的类库创建相应的实例
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="winFormName"></param>
        /// <returns>返回创建的实例</returns>
        private static object createInstance(FormWork frmwork, string fileName, String winFormName)
        {
            try
            {
                Assembly assembly = null;
                // An empty file name resolves the class inside this program's own assembly;
                // otherwise the path is taken relative to the current directory.
                if (String.IsNullOrEmpty(fileName))
                {
                    assembly = Assembly.GetExecutingAssembly();
                }
                else
                {
                    if (!File.Exists(fileName))
                    {
                        MessageBox.Show(frmwork, "程序集文件不存在!" + "\r\n" + fileName, "StartWinForm", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return null;
                    }
                    assembly = Assembly.LoadFrom(fileName);
                }

                // The class name is matched case-insensitively and without throwing, so a miss
                // yields null and the message below.
                Type type = assembly.GetType(winFormName, false, true);
                if (type == null)
                {
                    MessageBox.Show(frmwork, String.Format("\"{0}\"在类型库中不存在！", winFormName), "StartWinForm", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }
                System.Reflection.ConstructorInfo con = null;


                // Only a public parameterless constructor is used; a class without one returns
                // null with no message, and ControlCusEventDoWork then does nothing.
                con = type.GetConstructor(System.Type.EmptyTypes);
                if (con != null)
                {
                    return con.Invoke(null);
                }

            }
            catch (Exception ex)
            {
                // Constructor failures arrive wrapped, so the inner exception's message is shown
                // when there is one.
                if (ex.InnerException != null)
                    MessageBox.Show(frmwork, ex.InnerException.Message, "初始化组件失败");
                else
                    MessageBox.Show(frmwork, ex.Message);
                return null;
            }
            return null;
        }
    }
}
