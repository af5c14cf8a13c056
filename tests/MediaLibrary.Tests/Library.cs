/*
 * Sets up a media library for each test: the registry key, the hosting form and the MediaCentre
 * control, plus a timer that answers the dialogs the centre opens. The static constructor moves
 * HOME and Mono's user and machine registry stores into one temporary folder for the whole run.
 * Each instance gets its own Root for library files and clears the registry key again. A test
 * builds a Library, then calls Create or Open, drives the centre through reflection helpers that
 * reach its private controls and handlers, and reads the saved XML back. Dispose stops the timer,
 * disposes the host and deletes that instance's Root.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaLibrary.Tests
{
    /// <summary>
    /// A media library in a temporary folder, the registry in a temporary HOME, the real MediaCentre hosted in a
    /// Form, and a timer that answers the dialogs the centre opens (button texts or actions, in order).
    /// </summary>
    sealed class Library : IDisposable
    {
        /// <summary>
        /// The key the constructor writes and Reg reads, under the redirected HOME.
        /// </summary>
        public const string Key = @"Software\SYLETO\Media Library";
        static readonly string Home = Path.Combine(Path.GetTempPath(), "ml-home-" + Guid.NewGuid().ToString("N"));

        static Library()
        {
            // Mono caches HOME at start-up, so its registry store is pointed into the temporary HOME directly.
            Environment.SetEnvironmentVariable("HOME", Home);
            Type handler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            // Each field is set only if the type and field exist; otherwise the registry is left
            // where it was.
            handler?.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, Path.Combine(Home, ".mono/registry"));
            handler?.GetField("machine_store", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, Path.Combine(Home, "machine"));
        }

        /// <summary>
        /// One folder per instance, unlike Home, which is shared by all of them.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ml-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each entry is a button text, or an Action&lt;Form&gt; that handles the window itself.
        /// </summary>
        public readonly Queue<object> Answers = new Queue<object>();
        /// <summary>
        /// Filled only for windows that declare a private msgbox_text field.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        public Form Host;
        public MediaCentre Centre;
        readonly Timer driver = new Timer { Interval = 100 };
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Library(bool registered = true)
        {
            Directory.CreateDirectory(LibPath);
            // Home is shared across tests, so the whole tree is deleted first. The false argument
            // stops it from throwing when the tree is missing.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SYLETO", false);
            if (registered)
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(Key);
                key.SetValue("Media Library Path", LibPath);
                // With registered false, the centre starts with no key at all.
                key.SetValue("Library Initialized", 1, RegistryValueKind.DWord);
            }
            driver.Tick += delegate { Answer(); };
            driver.Start();
        }

        public string LibPath { get { return Path.Combine(Root, "lib"); } }

        public string RootFolder { get { return Path.Combine(LibPath, "Media Library"); } }

        public static object Reg(string name)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Key);
            // Null if either the key or the value is missing.
            return key == null ? null : key.GetValue(name);
        }

        /// <summary>Creates the library (answering No to "browse for one?") and shows the centre.</summary>
        public Library Create()
        {
            // Queued before Open, so the first dialog the centre raises gets this answer.
            Answers.Enqueue("No");
            Open(LibPath);
            return this;
        }

        public void Open(string libPath)
        {
            // The host is shown first. The centre is added only after its path is set, so the path
            // is in place when adding it creates the centre's handle.
            Host = new Form { Size = new Size(900, 600) };
            Centre = new MediaCentre { Dock = DockStyle.Fill };
            Host.Show();
            // A null path leaves the centre to find its library on its own, which is what Reopen
            // relies on.
            if (libPath != null)
                Centre.MediaLibraryPath = libPath;
            Host.Controls.Add(Centre);
            Application.DoEvents();
        }

        /// <summary>Closes the host and opens the same library in a new one, as a restart would.</summary>
        public void Reopen()
        {
            // Disposing the host also disposes the old centre. The registry and library files stay
            // in place for the new one.
            Host.Dispose();
            Open(null);
        }

        void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Unlike the GalveZa driver, this handles any visible window other than the host,
                // modal or not.
                if (form == Host || !form.Visible || answered.Contains(form))
                    continue;
                answered.Add(form);
                Dialogs.Add(form.GetType().Name);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                    Messages.Add((string)text.GetValue(form));
                // An empty queue answers "OK".
                object answer = Answers.Count > 0 ? Answers.Dequeue() : "OK";
                if (answer is Action<Form> act)
                    act(form);
                else
                {
                    // The cast assumes any answer that is not an Action is a string.
                    Button button = Buttons(form).FirstOrDefault(b => b.Text.Replace("&", "") == (string)answer);
                    if (button != null)
                        button.PerformClick();
                    else
                        form.Close();
                }
            }
        }

        /// <summary>
        /// Depth-first search for buttons at any depth.
        /// </summary>
        static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button b)
                    yield return b;
                foreach (Button inner in Buttons(c))
                    yield return inner;
            }
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = type.GetField(name, flags);
            // Looks only on the runtime type, public or not, and falls back to a property with the
            // same name.
            return (T)(field != null ? field.GetValue(target) : type.GetProperty(name, flags).GetValue(target));
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the inner exception with its original stack trace. The throw that
                // follows never runs, but the compiler needs it to end the catch block.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public T Get<T>(string name) { return Get<T>(Centre, name); }

        public object Call(string name, params object[] args) { return Call(Centre, name, args); }

        public TreeView Tree { get { return Get<TreeView>("categoriesTV"); } }

        public ListView Items { get { return Get<ListView>("mediaItemsLV"); } }

        public ListView Found { get { return Get<ListView>("searchLV"); } }

        public string Status { get { return Get<ToolStripStatusLabel>("numberOfItemslbl").Text; } }

        public Model.CategoryTreeNode Node(string text)
        {
            // Searches the whole tree, not just the roots, and returns the first node with that
            // text. It throws if there is none.
            return Nodes(Tree.Nodes).Cast<Model.CategoryTreeNode>().First(n => n.Text == text);
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Pre-order: each node comes before its children.
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>Imports outside files into the selected category, as Import Media Items does past its file picker.</summary>
        public void Import(params string[] names)
        {
            // Each name is first created as a file in Root/in. The path array is wrapped in an
            // object[] so Call passes it as one argument instead of spreading it.
            Call("ImportItems", new object[] { names.Select(n => Path.Combine(Outside("in", n), n)).ToArray() });
            // Refreshes the item list for the selected category, or passes null when the selection
            // is not a category node.
            Call("ShowItemsForCategory", Tree.SelectedNode is Model.CategoryTreeNode node ? node.Category : null);
        }

        /// <summary>Adds a category under the selected one and types its name into the label editor.</summary>
        public Model.CategoryTreeNode AddCategory(string name)
        {
            // Needs a selected node. The child list is saved so the new node can be found after
            // the menu click.
            List<TreeNode> before = Tree.SelectedNode.Nodes.Cast<TreeNode>().ToList();
            Get<ToolStripMenuItem>("categoryAddTSMI").PerformClick();
            // Single throws unless the click added exactly one child.
            Model.CategoryTreeNode node = (Model.CategoryTreeNode)Tree.SelectedNode.Nodes.Cast<TreeNode>().Except(before).Single();
            Rename(node, name);
            return node;
        }

        public NodeLabelEditEventArgs Rename(TreeNode node, string name)
        {
            NodeLabelEditEventArgs e = new NodeLabelEditEventArgs(node, name);
            // Calls the handler directly with a hand-made event. The label is applied only when
            // the handler does not cancel, as the TreeView itself would do.
            Call("categoriesTV_AfterLabelEdit", Tree, e);
            if (!e.CancelEdit)
                node.Text = name;
            return e;
        }

        public void Select(string category)
        {
            Tree.SelectedNode = Node(category);
        }

        public void SelectItem(string name)
        {
            // Uses the search results when the item list is hidden. Every other item is
            // deselected.
            ListView list = Items.Visible ? Items : Found;
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == name;
        }

        public XmlDocument Xml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                // Loaded again on every access, so it always reflects the last save to disk.
                doc.Load(Path.Combine(LibPath, "Media_Library.xml"));
                return doc;
            }
        }

        public XmlElement XmlCategory(string name)
        {
            // Returns null when no category has that name.
            return (XmlElement)Xml.SelectSingleNode("//category[@name='" + name + "']");
        }

        public XmlElement XmlItem(string name)
        {
            return (XmlElement)Xml.SelectSingleNode("//item[@name='" + name + "']");
        }

        /// <summary>A folder of outside media files: a 40x30 PNG and a one-second WAV, plus any named extras.</summary>
        public string Outside(string folder, params string[] names)
        {
            string dir = Path.Combine(Root, folder);
            Directory.CreateDirectory(dir);
            foreach (string name in names)
            {
                string path = Path.Combine(dir, name);
                // Names may contain folders; those are created too.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (name.EndsWith(".wav"))
                    WriteWav(path, 1);
                else if (name.EndsWith(".avi"))
                    using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                        WriteAvi(w);
                else
                    using (Bitmap bmp = new Bitmap(40, 30))
                        bmp.Save(path);
            }
            return dir;
        }

        static void WriteWav(string path, int seconds)
        {
            const int rate = 8000;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // A standard RIFF WAVE header for 8-bit mono PCM. The RIFF size is the 36 header
                // bytes after it plus the data. At one second that is 8036, followed by 8000 zero
                // samples.
                w.Write("RIFF".ToCharArray()); w.Write(36 + rate * seconds); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(rate * seconds); w.Write(new byte[rate * seconds]);
            }
        }

        /// <summary>An uncompressed 64x48 AVI header of 20 frames at 10 per second, with no frames.</summary>
        static void WriteAvi(BinaryWriter w)
        {
            // Each nested Chunk is written into its parent's body, so every length covers
            // everything inside it, including the empty movi list.
            Chunk(w, "RIFF", riff =>
            {
                riff.Write("AVI ".ToCharArray());
                Chunk(riff, "LIST", hdrl =>
                {
                    hdrl.Write("hdrl".ToCharArray());
                    Chunk(hdrl, "avih", a => { foreach (int v in new[] { 100000, 0, 0, 0, 20, 0, 1, 0, 64, 48, 0, 0, 0, 0 }) a.Write(v); });
                    Chunk(hdrl, "LIST", strl =>
                    {
                        strl.Write("strl".ToCharArray());
                        Chunk(strl, "strh", h => { h.Write("vidsDIB ".ToCharArray()); foreach (int v in new[] { 0, 0, 0, 1, 10, 0, 20, 0, 0, 0, 0, 0 }) h.Write(v); });
                        Chunk(strl, "strf", f => { f.Write(40); f.Write(64); f.Write(48); f.Write((short)1); f.Write((short)24); foreach (int v in new[] { 0, 0, 0, 0, 0, 0 }) f.Write(v); });
                    });
                });
                Chunk(riff, "LIST", movi => movi.Write("movi".ToCharArray()));
            });
        }

        static void Chunk(BinaryWriter w, string id, Action<BinaryWriter> body)
        {
            // The body is written to memory first, because the chunk's length has to be written
            // before the body.
            MemoryStream data = new MemoryStream();
            BinaryWriter b = new BinaryWriter(data);
            body(b);
            b.Flush();
            w.Write(id.ToCharArray());
            w.Write((int)data.Length);
            w.Write(data.ToArray());
        }

        public void Dispose()
        {
            // The timer stops first so no dialog is answered during teardown.
            driver.Dispose();
            if (Host != null)
                Host.Dispose();
            // An IOException while deleting is ignored and may leave files behind. The shared Home
            // is never deleted here.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
