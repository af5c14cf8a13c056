/*
 * Exercises the authoring menu items through their own click handlers on a running main form. Each
 * test calls Loaded, which builds a fresh two-map scenario archive in a temporary folder and opens
 * it through the Load menu item. The test then clicks one item and checks the scenario, the files
 * on disk, or the form's controls. Loaded clears the recorded dialogs before returning, so the
 * Empty(program.Dialogs) checks are not affected by anything from the load. Modal windows are
 * answered in the callbacks given to Drive, which reach private controls by name through Get and
 * press their buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalveZa.Application.Gui;
using GalveZa.Application.Gui.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using static GalveZa.Tests.Program;

namespace GalveZa.Tests
{
    /// <summary>
    /// The authoring menu items the player build hides: each one's own handler, run through its hidden item on a
    /// scenario of two maps with a report, an item action and a prerequisite, made by this test.
    /// </summary>
    public class HiddenMenuTests
    {
        /// <summary>
        /// Object ids run from 2 to 13 across the maps Docks and Town. The Lighthouse prereq has
        /// dependantid 6, the Rope item, which is why the schema test finds "Rope" in its
        /// DisplayString. The Quay's contentpage is the file Loaded writes from QuayPage, and
        /// tabPanelWidth 300 is the width checked before the window sizer runs.
        /// </summary>
        const string ScenarioXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<scenario name=\"Harbour\" startdate=\"1/03/2010 9:00:00 AM\" deadline=\"1/03/2010 5:00:00 PM\" initialLocMapId=\"2\" budget=\"80\" " +
            "lastscenobjid=\"14\" lastsavedbyappversion=\"2.0.3400.0\" warnOnFinalTask=\"False\" budgetSafeMargin=\"0\" deadlineSafeMargin=\"0\" " +
            "mapWindowWidth=\"400\" mapWindowHeight=\"200\" tabPanelWidth=\"300\" reportingEmail=\"\" mailServer=\"\">" +
            "<locationmap id=\"2\" name=\"Docks\" initialLocID=\"3\" roadWidth=\"3\" roadColour=\"#000000\">" +
            "<location id=\"3\" name=\"Quay\" posx=\"40\" posy=\"40\" iconimage=\"\" bgimage=\"\" contentpage=\"HTML/lcncontent3.html\" useIcon=\"False\">" +
            "<report id=\"9\" name=\"Quay_Report\"><reportitem id=\"10\" name=\"Which boat\" question=\"Which boat leaves first?\" type=\"2\" scored=\"True\" showScores=\"True\">" +
            "<multioption id=\"11\" name=\"Tug\" selResp=\"Right.\" notSelResp=\"The tug.\" score=\"5\" /></reportitem></report>" +
            "<action id=\"5\" contentpage=\"\" name=\"Board the tug\" cost=\"10\" time=\"15\" finaltask=\"False\" />" +
            "<item id=\"6\" name=\"Rope\" contentpage=\"\" collectable=\"True\" iconimage=\"\" posx=\"20\" posy=\"20\"><action id=\"7\" contentpage=\"\" name=\"Tie the rope\" cost=\"0\" time=\"5\" finaltask=\"True\" /></item>" +
            "</location>" +
            "<location id=\"4\" name=\"Lighthouse\" posx=\"260\" posy=\"100\" iconimage=\"\" bgimage=\"\" contentpage=\"\" useIcon=\"False\">" +
            "<prereq id=\"8\" dependsontype=\"1\" dependantid=\"6\" condition=\"2\" /></location>" +
            "<road startLocID=\"3\" endLocID=\"4\" distance=\"0\" /></locationmap>" +
            "<locationmap id=\"12\" name=\"Town\" initialLocID=\"13\" roadWidth=\"3\" roadColour=\"#000000\">" +
            "<location id=\"13\" name=\"Market\" posx=\"10\" posy=\"10\" iconimage=\"\" bgimage=\"\" contentpage=\"\" useIcon=\"False\" /></locationmap>" +
            "</scenario>";

        // A report page as older builders wrote it: the form tag and submit call that Update scenario format rewrites.
        const string QuayPage =
            "<html><head><link href=\"../scenario.css\" rel=\"stylesheet\" type=\"text/css\" /></head><body class=\"ContentBody\"><p>The quay</p>" +
            "<FORM id=report action=../../AcceptReport.aspx method=post><input type=button onclick=window.external.ProcessReportSubmit() value=Submit></FORM></body></html>";

        [Fact]
        public void NewScenarioReplacesTheLoadedOneWithoutAsking()
        {
            using (Program program = Loaded())
            {
                // The scenario is flagged as changed before the click, so the empty Dialogs check
                // at the end shows the replacement happened without any window being recorded.
                program.App.Dirty = true;
                program.Get<MenuItem>("newScenMenuItem").PerformClick();

                ScenarioTracker tracker = program.App.ScenarioTracker;
                Assert.NotEqual("Harbour", tracker.CurrentScenario.Name);
                // Checking a location as well as the name shows the old scenario's contents are
                // gone, not just its title.
                Assert.DoesNotContain(tracker.GetAllLocations().Cast<Location>(), l => l.Name == "Quay");
                Assert.Empty(program.Dialogs);
            }
        }

        [Fact]
        public void SaveAndSaveAsWriteNothingWhileSavingIsForbidden()
        {
            using (Program program = Loaded())
            {
                // This is the archive Loaded opened; its bytes are kept so any write to it would
                // show.
                string file = program.App.LastSavedAs;
                byte[] before = File.ReadAllBytes(file);
                // Renaming and flagging the scenario dirty mean a save that did run would produce
                // different bytes.
                program.App.ScenarioTracker.CurrentScenario.Name = "Renamed";
                program.App.Dirty = true;

                program.Get<MenuItem>("saveScenMenuItem").PerformClick();
                program.Get<MenuItem>("saveasMnuItm").PerformClick();

                Assert.Equal(before, File.ReadAllBytes(file));
                // GetFiles lists files only, so the src folder Loaded zipped from does not count.
                // The single entry shows Save As left no new file beside the archive.
                Assert.Equal(new[] { file }, Directory.GetFiles(Path.GetDirectoryName(file)));
                Assert.Empty(program.Dialogs);
            }
        }

        [Fact]
        public void DeployIsRefusedInTrialMode()
        {
            using (Program program = Loaded())
            {
                // This is a precondition; the refusal message below only applies in trial mode.
                Assert.True(program.App.TrialMode);
                string message = null;
                Drive(program, program.Get<MenuItem>("deployMnuItm").PerformClick, box =>
                {
                    // The message box's text is read from its private field msgbox_text, and the
                    // box is then closed to dismiss it.
                    message = (string)Get<object>(box, "msgbox_text");
                    box.Close();
                });
                Assert.Equal("You cannot deploy a scenario when SBLi is running in trial mode.", message);
            }
        }

        [Fact]
        public void ExportScenarioSchemaWritesEveryObjectWithTheEmbeddedStyleSheet()
        {
            using (Program program = Loaded())
            {
                // A Guid in the name keeps each run's output file apart from earlier ones.
                string schema = Path.Combine(Path.GetTempPath(), "gz-schema-" + Guid.NewGuid().ToString("N") + ".html");
                // The file picker is answered in its own name box; the progress window is left to the generator.
                Drive(program, program.Get<MenuItem>("exportSchmaMnuItm").PerformClick, picker => PickFile(picker, schema));

                string html = File.ReadAllText(schema);
                string css;
                // The expected CSS is read from the same embedded resource in the form's assembly,
                // so the test does not hard-code the style sheet's text.
                using (StreamReader reader = new StreamReader(typeof(GalveZaForm).Assembly.GetManifestResourceStream("GalveZa.Application.EmbeddedResources.Media.schema.css")))
                    css = reader.ReadToEnd();
                Assert.Contains("<style type='text/css'>" + css + "</style>", html);
                // These ten names cover the scenario, both maps, all three locations, the item,
                // both actions and the report item. Each must appear in its own Name span.
                foreach (string name in new[] { "Harbour", "Docks", "Town", "Quay", "Lighthouse", "Market", "Rope", "Board the tug", "Tie the rope", "Which boat" })
                    Assert.Contains("<span class='Name'>" + name + "</span>", html);
                // The prereq stores only id 6; its display string must resolve that id to the
                // Rope's name.
                Assert.Contains("Rope", program.App.ScenarioTracker.GetAllLocations().Cast<Location>().Single(l => l.Name == "Lighthouse").Prereqs.Cast<Prereq>().Single().DisplayString);
                Assert.EndsWith("</body></html>", html);
            }
        }

        [Fact]
        public void UpdateScenarioFormatRewritesTheReportForms()
        {
            using (Program program = Loaded())
            {
                // A page as the builder writes it (UTF-8 with a byte-order mark) and nothing to rewrite.
                string plain = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML", "lcncontent4.html");
                // Encoding.UTF8 writes a byte-order mark. File.ReadAllText drops it again on
                // reading, so the check below compares the text only.
                File.WriteAllText(plain, "<html><body><p>The lighthouse</p></body></html>", System.Text.Encoding.UTF8);
                // The progress window is left to the rewrite.
                Drive(program, program.Get<MenuItem>("updateScenMnuItm").PerformClick);
                Assert.Equal("<html><body><p>The lighthouse</p></body></html>", File.ReadAllText(plain));

                string page = File.ReadAllText(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML", "lcncontent3.html"));
                // QuayPage's upper-case, unquoted FORM tag must come back lower-case with quoted
                // attributes and target "_parent" added.
                Assert.Contains("<form id=\"report\" action=\"../../AcceptReport.aspx\" target=\"_parent\" method=\"post\">", page);
                // The bare submit call is rewritten to run only when window.external has
                // ProcessReportSubmit.
                Assert.Contains("onClick='if(window.external.ProcessReportSubmit)window.external.ProcessReportSubmit();'", page);
                Assert.DoesNotContain("<FORM", page);
            }
        }

        [Fact]
        public void WindowSizesAreStoredInTheScenarioAndResetToTheDefaults()
        {
            using (Program program = Loaded())
            {
                Scenario scenario = program.App.ScenarioTracker.CurrentScenario;
                // This precondition comes from tabPanelWidth="300" in ScenarioXml, so the reset
                // below has a value to change.
                Assert.Equal(300, program.Get<ZenneNexPTabPanel3>("pbliptabPnl").Width);
                int[] chosen = null;
                Drive(program, program.Get<MenuItem>("windowSizeMnuItm").PerformClick, f =>
                {
                    WindowSizerDialog sizer = (WindowSizerDialog)f;
                    Get<Button>(sizer, "resetBtn").PerformClick();
                    // The sizer's values are read after Reset and before OK, so the comparison
                    // below checks what OK stored, not the defaults directly.
                    chosen = new[] { sizer.ScaledUpperHeight, sizer.ScaledUpperLeftWidth, sizer.ScaledLowerLeftWidth };
                    Get<Button>(sizer, "okBtn").PerformClick();
                });

                // The order is height, upper-left width, lower-left width, matched to
                // MapWindowHeight, MapWindowWidth and TabPanelWidth.
                Assert.Equal(chosen, new[] { scenario.MapWindowHeight, scenario.MapWindowWidth, scenario.TabPanelWidth });
                // The sizer works in its own small scale, so the defaults come back to within a few pixels.
                Assert.InRange(scenario.MapWindowHeight, ZenneNexPCommon.Constants.DefaultMapWindowHeight - 5, ZenneNexPCommon.Constants.DefaultMapWindowHeight);
                Assert.InRange(scenario.MapWindowWidth, ZenneNexPCommon.Constants.DefaultMapWindowWidth - 5, ZenneNexPCommon.Constants.DefaultMapWindowWidth);
                Assert.InRange(scenario.TabPanelWidth, ZenneNexPCommon.Constants.DefaultTabPanelWidth - 5, ZenneNexPCommon.Constants.DefaultTabPanelWidth);
                // The stored sizes must also be applied to the live controls, not only saved in
                // the scenario.
                Assert.Equal(scenario.MapWindowHeight, program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1").Height);
                Assert.Equal(scenario.TabPanelWidth, program.Get<ZenneNexPTabPanel3>("pbliptabPnl").Width);
            }
        }

        [Fact]
        public void PreferencesEditTheBuilderSettingsAndTheStyleSheet()
        {
            using (Program program = Loaded())
            {
                Color colour = Color.FromArgb(0x12, 0x34, 0x56);
                // The builder settings are kept in the test host's own configuration file, so the width alternates.
                int width = program.App.Configuration.RecommendedMaximumImageWidth == 801 ? 802 : 801;
                Drive(program, program.Get<MenuItem>("prefMnuItm").PerformClick, f =>
                {
                    // Both grids are edited through their selected objects, then Save applies both
                    // sets of settings at once.
                    Edit(Get<PropertyGrid>(f, "applicationPropertyGrid"), "RecommendedMaximumImageWidth", width);
                    Edit(Get<PropertyGrid>(f, "scenarioPropertyGrid"), "MainInterfaceColour", colour);
                    Get<Button>(f, "saveSettingsBtn").PerformClick();
                });

                Assert.Equal(width, program.App.Configuration.RecommendedMaximumImageWidth);
                // The setting must reach the host's configuration file on disk, not only the
                // in-memory Configuration object.
                Assert.Contains("key=\"RecommendedMaximumImageWidth\" value=\"" + width + "\"", File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
                // The interface colour must reach the tab panel and the main form's background.
                Assert.Equal(colour.ToArgb(), program.Get<ZenneNexPTabPanel3>("pbliptabPnl").BackColor.ToArgb());
                Assert.Equal(colour.ToArgb(), program.Form.BackColor.ToArgb());
                // Loaded wrote scenario.css with #C0C0C0; the chosen colour must now appear there
                // as hex.
                Assert.Contains("#123456", File.ReadAllText(Path.Combine(ApplicationManager.ScenarioDirectory, "scenario.css")));
            }
        }

        [Fact]
        public void ModeMenuAndShowPropertiesTakeTheToggleRoute()
        {
            using (Program program = Loaded())
            {
                Form properties = program.Get<Form>("propViewerForm");
                // Entering builder mode shows the properties form, hides the content viewer and
                // enables the player-mode item.
                program.Get<MenuItem>("bldrModeMnuItm").PerformClick();
                Assert.True(program.Form.BuilderMode);
                Assert.True(properties.Visible);
                Assert.False(program.Get<ContentViewerNew>("contentViewer").Visible);
                Assert.True(program.Get<MenuItem>("plyrModeMnuItm").Enabled);

                // Show properties must make this same form object visible again after Close.
                properties.Close();
                Assert.False(properties.Visible);
                program.Get<MenuItem>("showPropPnlMnuItm").PerformClick();
                Assert.True(properties.Visible);

                // Returning to player mode hides the properties form and shows the content viewer
                // again.
                program.Get<MenuItem>("plyrModeMnuItm").PerformClick();
                Assert.False(program.Form.BuilderMode);
                Assert.False(properties.Visible);
                Assert.True(program.Get<ContentViewerNew>("contentViewer").Visible);
            }
        }

        /// <summary>The program with this test's scenario loaded through File > Load.</summary>
        static Program Loaded()
        {
            // Each call gets its own Guid-named root, so tests never share scenario files.
            string root = Path.Combine(Path.GetTempPath(), "gz-hidden-" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(root, "src");
            Directory.CreateDirectory(Path.Combine(dir, "HTML"));
            File.WriteAllText(Path.Combine(dir, "scenario.xml"), ScenarioXml);
            File.WriteAllText(Path.Combine(dir, "scenario.css"), ".MainInterface { background-color: #C0C0C0; }");
            File.WriteAllText(Path.Combine(dir, "HTML", "lcncontent3.html"), QuayPage);
            string file = Path.Combine(root, "harbour.scenario");
            // The archive is written to root, outside dir, so it is not zipped into itself. With
            // recursion on, scenario.xml sits at the archive root and HTML is a subfolder.
            new FastZip().CreateZip(file, dir, true, null);

            Program program = new Program();
            // The load handler gets the archive path through the form's own open dialog, whose
            // FileName is preset here.
            program.Get<OpenFileDialog>("openFileDialog").FileName = file;
            program.Get<MenuItem>("loadScenMenuItem").PerformClick();
            // This check stops with a plain error instead of running a test on the wrong scenario.
            // The program is disposed first because no using block owns it yet.
            if (program.App.ScenarioTracker.CurrentScenario.Name != "Harbour")
            {
                program.Dispose();
                throw new InvalidOperationException("the test scenario did not load");
            }
            // Clearing the dialogs recorded during the load leaves only those opened by the test's
            // own clicks.
            program.Dialogs.Clear();
            return program;
        }

        /// <summary>A property set as the grid sets it: through the descriptor of its selected object.</summary>
        static void Edit(PropertyGrid grid, string property, object value)
        {
            // The property is set through the selected object's descriptor, as the grid itself
            // sets it. Refresh then updates the grid's display of the value.
            TypeDescriptor.GetProperties(grid.SelectedObject)[property].SetValue(grid.SelectedObject, value);
            grid.Refresh();
        }

        /// <summary>Mono's file dialog: the path typed into its name box, then its Save button.</summary>
        static void PickFile(Form picker, string file)
        {
            // The picker form's private "owner" field holds the dialog object that owns the name
            // box and the Save button.
            object dialog = Get<object>(picker, "owner");
            Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }
    }
}
