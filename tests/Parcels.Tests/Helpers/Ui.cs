using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The plug-in keeps its state in statics (AppModule): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parcels.Tests
{
    /// <summary>
    /// One WinForms UI thread for every test, as the host runs its commands on one, and the
    /// answers to the modal forms a job opens. A modal form with no answer queued is closed
    /// (Cancel) and noted in Unanswered, so no test can hang on a dialog or a MessageBox.
    /// </summary>
    public static class Ui
    {
        private static Form host;
        private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
        // What an answer (the handlers it clicks) threw: its form is closed, Run rethrows it.
        private static Exception thrown;

        /// <summary>Caption (and text, for message boxes) of each modal form closed without an answer.</summary>
        public static readonly List<string> Unanswered = new List<string>();

        /// <summary>Runs the body on the UI thread and rethrows what it throws.</summary>
        public static void Run(Action body)
        {
            if (host == null) Start();
            Exception error = null;
            host.Invoke((Action)(() =>
            {
                answers.Clear();
                Unanswered.Clear();
                thrown = null;
                try { body(); }
                catch (Exception ex) { error = ex; }
                error = error ?? thrown;
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Queues answers for the next modal forms, in the order they open.</summary>
        public static void Answer(params Action<Form>[] next)
        {
            foreach (var a in next) answers.Enqueue(a);
        }

        private static void Start()
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                host = new Form { ShowInTaskbar = false };
                IntPtr h = host.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerOpenForm();
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        private static void AnswerOpenForm()
        {
            var open = Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToList();
            // A form still open a while after its answer (a refused OK) is closed too.
            foreach (Form stuck in open.Where(x => seen.ContainsKey(x) && DateTime.Now - seen[x] > TimeSpan.FromSeconds(2)))
                Close(stuck, "still open");
            Form f = open.LastOrDefault(x => !seen.ContainsKey(x));
            if (f == null) return;
            seen[f] = DateTime.Now;
            if (answers.Count == 0) Close(f, "");
            else
                try { answers.Dequeue()(f); }
                catch (Exception ex) { thrown = thrown ?? ex; Close(f, "threw " + ex.Message); }
        }

        private static void Close(Form f, string why)
        {
            var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
            Control msg = f.Controls.Find("LblMsg", true).FirstOrDefault();
            Unanswered.Add(why + " " + f.Text + (text == null ? "" : ": " + text) + (msg == null ? "" : ": " + msg.Text));
            seen[f] = DateTime.MaxValue;
            f.DialogResult = DialogResult.Cancel;
        }

        /// <summary>The control of that name on the form (or control).</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>Answer: fill controls by name (text, combo index, number, check) and click BtOK.</summary>
        public static Action<Form> FillAndOk(params (string name, object value)[] values)
        {
            return f =>
            {
                foreach (var (name, value) in values)
                {
                    Control c = Find<Control>(f, name);
                    switch (c)
                    {
                        case ComboBox cmb when value is int index: cmb.SelectedIndex = index; break;
                        case NumericUpDown num: num.Value = Convert.ToDecimal(value); break;
                        case CheckBox chk: chk.Checked = (bool)value; break;
                        default: c.Text = value.ToString(); break;
                    }
                }
                Find<Button>(f, "BtOK").PerformClick();
            };
        }

        /// <summary>Answer: accept an open or save file dialog with that path.</summary>
        public static Action<Form> FilePath(string path)
        {
            return f =>
            {
                var all = AllControls(f).ToList();
                all.OfType<ComboBox>().First(b => b.GetType() == typeof(ComboBox) && b.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
            };
        }

        /// <summary>Answer: click OK on a message box (or any form with an OK button).</summary>
        public static Action<Form> Ok()
        {
            return f => f.DialogResult = DialogResult.OK;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c)) yield return d;
            }
        }
    }
}
