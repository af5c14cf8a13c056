using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Action = ZenneNexPCommon.Application.Core.Action;
using Path = System.IO.Path;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenneNexPCommon.Tests
{
    /// <summary>The program's application manager (abstract in 002, as the builder and player derive it).</summary>
    sealed class AppManager : ApplicationManager { }

    /// <summary>
    /// The test scenario (Data/) zipped into a .scenario file and loaded through the real ApplicationManager, with
    /// its workspace under a temporary XDG_DATA_HOME. One manager serves every test: its finaliser wipes the shared
    /// workspace, so a second, collected manager would wipe a later test's scenario.
    /// </summary>
    sealed class Player
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "znp-" + Guid.NewGuid().ToString("N"));
        static AppManager manager;

        public readonly AppManager App;
        public readonly string ScenarioFile = Path.Combine(Root, "test.scenario");
        public readonly List<string> Events = new List<string>();

        public Player()
        {
            if (null == manager)
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
                manager = new AppManager();
                zipAsOnWindows(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), ScenarioFile);
            }
            App = manager;
            App.LoadScenario(ScenarioFile);

            ScenarioTracker t = Tracker;
            t.LocationChanged += (s, e) => Events.Add("LocationChanged " + t.CurrentLocation.Name + " > " + ((Location)e.ChangedObject).Name);
            t.ItemChanged += (s, e) => Events.Add("ItemChanged " + t.CurrentItem.Name + " > " + ((Item)e.ChangedObject).Name);
            t.ActionChanged += (s, e) => Events.Add("ActionChanged " + t.CurrentAction.Name + " > " + ((Action)e.ChangedObject).Name);
            t.ItemCollected += (s, e) => Events.Add("ItemCollected");
            t.ScenarioTimeChanged += (s, e) => Events.Add("ScenarioTimeChanged");
            t.ScenarioEnded += (s, e) => Events.Add("ScenarioEnded " + t.ScenarioStatus);
            t.ReportSubmitted += (s, e) => Events.Add("ReportSubmitted");
        }

        /// <summary>Zips the folder as the program does on Windows: entries named with backslashes.</summary>
        internal static void zipAsOnWindows(string dir, string zipFile)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile)))
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    zip.PutNextEntry(new ZipEntry(file.Substring(dir.Length + 1).Replace('/', '\\')));
                    byte[] data = File.ReadAllBytes(file);
                    zip.Write(data, 0, data.Length);
                }
            }
        }

        public ScenarioTracker Tracker { get { return App.ScenarioTracker; } }

        public Location Location(string name) { return Tracker.GetAllLocations().Cast<Location>().Single(l => l.Name == name); }

        public Item Item(string name) { return Tracker.GetAllItems().Cast<Item>().Single(i => i.Name == name); }

        public Action Action(string name) { return Tracker.GetAllActions().Cast<Action>().Single(a => a.Name == name); }

        /// <summary>What ActionView does when the player clicks an action.</summary>
        public void Perform(string action)
        {
            Tracker.CurrentAction = Action(action);
            Tracker.ProcessActionCosts(Action(action));
        }
    }
}
