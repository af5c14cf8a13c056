using System;
using System.Collections.Generic;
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
        static readonly string Root = Path.Combine(Path.GetTempPath(), "gz-" + Guid.NewGuid().ToString("N"));

        static Program()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // Mono caches HOME at start-up, so its registry store is pointed into the temporary folder directly.
            Type handler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            handler?.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, Path.Combine(Root, "registry"));
        }

        public readonly GalveZaForm Form;
        public readonly Queue<string> Answers = new Queue<string>();
        public readonly List<string> Dialogs = new List<string>();
        readonly Timer driver = new Timer { Interval = 100 };
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Program() : this(string.Empty) { }

        /// <summary>The program as the start command runs it with a file argument.</summary>
        public Program(string file)
        {
            driver.Tick += delegate { Answer(); };
            driver.Start();
            Form = new GalveZaForm(file);
            Form.Show();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>The test scenario (Data/) zipped into a scenario file.</summary>
        public static string ScenarioFile()
        {
            string file = Path.Combine(Root, "campus.scenario");
            Directory.CreateDirectory(Root);
            if (!File.Exists(file))
                new FastZip().CreateZip(file, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), true, null);
            return file;
        }

        public ApplicationManager App { get { return Get<ApplicationManager>("appManager"); } }

        public T Get<T>(string field)
        {
            return (T)typeof(GalveZaForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        void Answer()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == Form || !form.Visible || form.Modal == false && form.Owner == Form || answered.Contains(form))
                    continue;
                answered.Add(form);
                Dialogs.Add(form.GetType().Name);
                string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                Button button = Buttons(form).FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                if (button != null)
                    button.PerformClick();
                else
                    form.Close();
            }
        }

        static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button)
                    yield return (Button)c;
                foreach (Button b in Buttons(c))
                    yield return b;
            }
        }

        public void Dispose()
        {
            Answers.Enqueue("Yes");
            Form.Close();
            Form.Dispose();
            driver.Dispose();
        }
    }
}
