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

    /// <summary>Answers modal windows while a test runs (../Shared/WfpTestSupport.cs).</summary>
    public class DialogWatcher : DialogWatcherBase
    {
    }
}
