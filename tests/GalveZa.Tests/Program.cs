/*
 * Starts the real GalveZaForm for a test, with XDG_DATA_HOME and the Mono registry store set to a
 * temporary folder before any form is created. A 100 ms timer is running before the form opens, so
 * it can answer windows the form raises while it starts. On each tick it answers every new visible
 * window with the next queued button text, or closes it. Drive pauses that timer and hands modal
 * windows to its own steps instead. The static helpers reach private fields and methods by
 * reflection and send real mouse input through xdotool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;
using ZenneNexPCommon.Application.Context;
using Path = System.IO.Path;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalveZa.Tests
{
    /// <summary>
    /// The real main window, started with its workspace and registry in a temporary folder, and a timer that
    /// answers the windows it opens (button texts, in order; any other window is closed).
    /// </summary>
    sealed class Program : IDisposable
    {
        /// <summary>
        /// One folder per test run, shared by every Program and by ScenarioFile.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "gz-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before the first Program is built, so the environment variable and registry store
        /// are set before GalveZaForm reads them.
        /// </summary>
        static Program()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // Mono caches HOME at start-up, so its registry store is pointed into the temporary folder directly.
            Type handler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            // Both lookups are null-conditional: if the runtime has no such type or field, nothing
            // is redirected and no exception is raised.
            handler?.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, Path.Combine(Root, "registry"));
        }

        public readonly GalveZaForm Form;
        /// <summary>
        /// Answer takes one entry per window it handles; an empty queue means the window is closed.
        /// </summary>
        public readonly Queue<string> Answers = new Queue<string>();
        public readonly List<string> Dialogs = new List<string>();
        readonly Timer driver = new Timer { Interval = 100 };
        /// <summary>
        /// Windows already handled, so a window still open on the next tick is not answered twice.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Program() : this(string.Empty) { }

        /// <summary>The program as the start command runs it with a file argument.</summary>
        public Program(string file)
        {
            // A WinForms timer ticks on the UI thread, including inside the message loop of a
            // modal window, so windows shown with ShowDialog still get answered.
            driver.Tick += delegate { Answer(); };
            driver.Start();
            Form = new GalveZaForm(file);
            Form.Show();
            // Lets the messages from Show be handled before the constructor returns.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>The test scenario (Data/) zipped into a scenario file.</summary>
        public static string ScenarioFile()
        {
            // The zip is built once per run; later calls return the existing file.
            string file = Path.Combine(Root, "campus.scenario");
            Directory.CreateDirectory(Root);
            if (!File.Exists(file))
                new FastZip().CreateZip(file, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), true, null);
            return file;
        }

        public ApplicationManager App { get { return Get<ApplicationManager>("appManager"); } }

        public T Get<T>(string field)
        {
            // Reads a private instance field declared on GalveZaForm itself; the cast throws if
            // the field has a different type.
            return (T)typeof(GalveZaForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        void Answer()
        {
            // The list is a snapshot because clicking or closing a window changes OpenForms during
            // the loop.
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                // && binds tighter than ||, so the skipped windows are the main form, hidden
                // windows, non-modal windows owned by the main form, and windows already handled.
                if (form == Form || !form.Visible || form.Modal == false && form.Owner == Form || answered.Contains(form))
                    continue;
                answered.Add(form);
                Dialogs.Add(form.GetType().Name);
                string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                // Ampersands are removed before comparing, so a queued "Yes" matches a button
                // shown as "&Yes". A null answer never matches a button.
                Button button = Buttons(form).FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                if (button != null)
                    button.PerformClick();
                else
                    form.Close();
            }
        }

        public void Dispose()
        {
            // Queued before Close, so a window raised while the form closes is answered with Yes.
            // The timer is disposed last so it can still answer that window.
            Answers.Enqueue("Yes");
            Form.Close();
            Form.Dispose();
            driver.Dispose();
        }

        #region helpers the test classes share (using static)

        /// <summary>
        /// Depth-first search that finds buttons nested at any depth inside panels or group boxes.
        /// </summary>
        public static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button)
                    yield return (Button)c;
                foreach (Button b in Buttons(c))
                    yield return b;
            }
        }

        /// <summary>
        /// Runs trigger and hands each modal window it opens, in turn, to the next step, with the program's own
        /// answering timer paused so that it does not close the windows first.
        /// </summary>
        public static void Drive(Program program, System.Action trigger, params Action<Form>[] steps)
        {
            Timer answering = program.driver;
            answering.Stop();
            int next = 0;
            Form current = null;
            Exception failure = null;
            using (Timer driver = new Timer { Interval = 50 })
            {
                driver.Tick += delegate
                {
                    // Takes the last visible modal window, which is the one currently on top.
                    // Skipping `current` keeps one window from getting two steps.
                    Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null || dialog == current || next == steps.Length)
                        return;
                    current = dialog;
                    try
                    {
                        steps[next++](dialog);
                    }
                    catch (Exception e)
                    {
                        // Only the first failure is kept. The failing window is closed so that the
                        // trigger's ShowDialog returns.
                        failure = failure ?? e;
                        dialog.Close();
                    }
                };
                driver.Start();
                try
                {
                    trigger();
                }
                finally
                {
                    // Restarts the shared timer even if the trigger throws.
                    answering.Start();
                }
            }
            if (failure != null)
                throw failure;
            // Fails when fewer windows appeared than steps were given. For example, with two steps
            // and one window, next is 1.
            Assert.Equal(steps.Length, next);
        }

        public static T Get<T>(object target, string name)
        {
            // Walks up the base types, because GetField does not return private fields declared on
            // a base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void Call(object target, string name, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the method's own exception instead of the reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>A mouse click at a point of a control, made on the X display.</summary>
        public static void Click(Control control, int x, int y, int button = 1)
        {
            // xdotool works in screen coordinates, so the client point is converted first. Button
            // 1 is the left button.
            Point p = control.PointToScreen(new Point(x, y));
            Xdo(string.Format("mousemove {0} {1} click {2}", p.X, p.Y, button));
        }

        public static string Drag(Control control, Point from, Point to)
        {
            Point a = control.PointToScreen(from), b = control.PointToScreen(to);
            // Returns the xdotool arguments for Xdo without running them. The drag presses, moves
            // one pixel, then moves to the target, with 0.2 s pauses between steps.
            return string.Format("mousemove {0} {1} mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.2 mousemove {4} {5} sleep 0.2 mouseup 1",
                a.X, a.Y, a.X + 1, a.Y + 1, b.X, b.Y);
        }

        /// <summary>Runs xdotool on the display and lets the program handle what it sent.</summary>
        public static void Xdo(string args)
        {
            using (Process xdo = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                // Keeps pumping messages while xdotool runs, so the program handles the input as
                // it arrives.
                while (!xdo.HasExited)
                    Pump(20);
            }
            Pump(300);
        }

        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Runs for at least ms, handling pending messages every 10 ms.
            while (watch.ElapsedMilliseconds < ms)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        #endregion
    }
}
