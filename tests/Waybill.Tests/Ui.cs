using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Waybill.Tests
{
    /// <summary>
    /// Drives modal WinForms screens as a user would: Run opens the screen (its own modal loop) on a fresh STA
    /// thread and a timer works through the steps while it is open; a step returns true when done. Clicks that
    /// open a message box are posted (Click), and a message box is read and answered with Answer.
    /// </summary>
    public static class Ui
    {
        public static void Run(Action open, params Func<bool>[] steps)
        {
            Exception failure = null;
            Thread t = new Thread(() =>
            {
                Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
                DateTime deadline = DateTime.Now.AddSeconds(90);
                bool busy = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (busy) return;
                    busy = true;
                    try
                    {
                        if (DateTime.Now > deadline) throw new TimeoutException("screen script timed out with " + queue.Count + " step(s) left; open: " + string.Join(", ", Forms().Select(f => f.GetType().Name + " '" + f.Text + "' " + MessageOf(f))));
                        while (queue.Count > 0 && queue.Peek()()) queue.Dequeue();
                        if (queue.Count == 0) timer.Stop();
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        queue.Clear();
                        timer.Stop();
                        foreach (Form f in Forms()) { f.DialogResult = DialogResult.Cancel; f.Close(); }
                    }
                    finally { busy = false; }
                };
                timer.Start();
                try { open(); }
                catch (Exception ex) { failure = failure ?? ex; }
                finally { timer.Stop(); timer.Dispose(); }
                if (failure == null && queue.Count > 0) failure = new Exception("the screen closed with " + queue.Count + " step(s) left");
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (failure != null) throw new Exception("UI script failed: " + failure.Message, failure);
        }

        public static List<Form> Forms()
        {
            return Application.OpenForms.Cast<Form>().ToList();
        }

        public static T Find<T>() where T : Form
        {
            return Forms().OfType<T>().FirstOrDefault(f => f.Visible);
        }

        static Form MessageBoxForm()
        {
            return Forms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
        }

        static string MessageOf(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? "" : Convert.ToString(fi.GetValue(f));
        }

        /// <summary>A step: when a message box is open, keeps its text in seen and answers it.</summary>
        public static Func<bool> Answer(DialogResult answer, List<string> seen)
        {
            return () =>
            {
                Form box = MessageBoxForm();
                if (box == null) return false;
                seen.Add(MessageOf(box));
                box.DialogResult = answer;
                return true;
            };
        }

        /// <summary>Posts a click, so a message box it opens does not block the script.</summary>
        public static void Click(Control button)
        {
            button.BeginInvoke(new Action(() => ((Button)button).PerformClick()));
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static void SetField(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) { fi.SetValue(o, value); return; }
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }
    }
}
