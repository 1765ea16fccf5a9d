using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WfpTestSupport;

namespace WfpClient.Tests
{
    /// <summary>The server stand-in (../Shared/WfpTestSupport.cs) with the program's own dlls beside the test platform.</summary>
    public class ServerFixture : ServerFixtureBase
    {
        public ServerFixture()
            : base("wfpclient")
        {
        }
    }

    /// <summary>Helpers: the message pump, modal dialogs answered by a timer, the database (../Shared/WfpTestSupport.cs).</summary>
    public abstract class Ui : UiBase
    {
        /// <summary>Raises a control's event the way user input does (its protected On... method).</summary>
        public static void Raise(Control c, string onMethod, EventArgs e)
        {
            System.Reflection.MethodInfo m = null;
            for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(onMethod, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            m.Invoke(c, new object[] { e });
        }

        /// <summary>A mouse click on a tool strip item: the strip's ItemClicked, then the item's Click.</summary>
        public static void Click(ToolStripItem item)
        {
            typeof(ToolStrip).GetMethod("OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
            item.PerformClick();
        }
    }

    /// <summary>
    /// Answers modal windows while a test runs: message boxes with Yes/OK, file dialogs with the given path, other
    /// modal forms through a test's handler. Records what each window said.
    /// </summary>
    public class DialogWatcher : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();
        public string FilePath;
        public Func<Form, bool> Handler;

        public DialogWatcher()
        {
            m_Timer.Interval = 150;
            m_Timer.Tick += tick;
            m_Timer.Start();
        }

        void tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                string type = f.GetType().FullName;
                Seen.Add(type + ": " + Ui.AllText(f));
                if (Handler != null && Handler(f)) continue;
                if (type.Contains("FileDialog") || type.Contains("CommonDialog"))
                {
                    ComboBox name = all(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null && FilePath != null) name.Text = FilePath;
                    Button ok = all(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains("打开") || b.Text.Contains("Open") || b.Text.Contains("保存") || b.Text.Contains("Save"));
                    if (ok != null) ok.PerformClick();
                    continue;
                }
                Button yes = all(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains("是") || b.Text.Contains("Yes") || b.Text.Contains("确定") || b.Text.Contains("OK"));
                if (yes != null) yes.PerformClick();
                else f.Close();
            }
        }

        static IEnumerable<Control> all(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in all(child)) yield return g;
            }
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }
}
