/*
 * Runs the editor's dialogs and the location prerequisites panel against a scenario loaded through
 * the program's own File > Load menu item, then checks what each dialog leaves on the scenario,
 * the location or the style settings. Each test builds its program with Loaded. Most tests host a
 * LocationContextPanel on a shown Form, then give it the application manager and only after that a
 * location. Dialogs are reached through Drive, which is given the call that opens a form and a
 * callback that acts on that form; controls, fields and private handlers are reached by name
 * through Get and Call. The static helpers at the end fill the reporting dialog, press the
 * prerequisite builder's Save and register a one-picture media library.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalveZa.Application.Gui;
using GalveZa.Application.Gui.ContextPanels;
using GalveZa.Application.Gui.Forms;
using Microsoft.Win32;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using static GalveZa.Tests.Program;

namespace GalveZa.Tests
{
    /// <summary>The dialogs and the prerequisites panel, opened by the program's own callers.</summary>
    public class DialogTests
    {
        [Fact]
        public void ReportingConfigChangesTheScenarioOnlyOnOk()
        {
            // Both dialogs below open from the same menu item on the same scenario object, so the
            // two runs can be compared field by field.
            using (Program program = Loaded())
            {
                Scenario scenario = program.App.ScenarioTracker.CurrentScenario;
                // These starting values let the cancelled run be checked: after Cancel both fields
                // must still hold exactly these strings.
                scenario.ReportingEmail = "tutor@example.org";
                scenario.MailServer = "127.0.0.1";
                MenuItem menu = program.Get<MenuItem>("scnReportingCfgMnuItm");

                // Cancel is pressed only after both boxes are filled, so the assertions show that
                // typing alone writes nothing to the scenario.
                Drive(program, menu.PerformClick, f => Type(f, "me@example.org", "localhost", "cancelBtn"));
                Assert.Equal("tutor@example.org", scenario.ReportingEmail);
                Assert.Equal("127.0.0.1", scenario.MailServer);

                // The same input is now confirmed with OK, and the scenario must take the typed
                // values.
                Drive(program, menu.PerformClick, f => Type(f, "me@example.org", "localhost", "okBtn"));
                Assert.Equal("me@example.org", scenario.ReportingEmail);
                Assert.Equal("localhost", scenario.MailServer);
            }
        }

        [Fact]
        public void PrereqsPanelAddsEditsAndRemovesThroughTheBuilder()
        {
            // The panel is parented to a shown host Form first, then given the application manager
            // and only then the location, the order used in every panel test here.
            using (Program program = Loaded())
            using (Form host = new Form())
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                // Single throws unless the loaded scenario has exactly one location named Library,
                // so the test stops before editing the wrong one.
                Location library = tracker.GetAllLocations().Cast<Location>().Single(l => l.Name == "Library");
                LocationContextPanel lcnPanel = new LocationContextPanel();
                host.Controls.Add(lcnPanel);
                host.Show();
                lcnPanel.SetAppManager(program.App);
                lcnPanel.SelectedLocation = library;
                // The prerequisites panel is a private child of the location panel, fetched by its
                // field name; its list box is then read by control name.
                PrereqsPanel panel = Get<PrereqsPanel>(lcnPanel, "locationPrereqsPanel");
                ListBox list = (ListBox)panel.Controls["prereqsListBox"];

                // A new row of the builder: "the item Ticket has been <done>".
                Func<Form, string, DependsOnCondition> ticketRow = (f, done) =>
                {
                    // AddNew on the builder's binding source appends a grid row as typing a new
                    // line would. Id "6" is the item that the display string later shows as
                    // Ticket.
                    DependsOnCondition row = (DependsOnCondition)Get<BindingSource>(f, "bsConditions").AddNew();
                    row.Type = "the item";
                    row.ObjectName = "6";
                    row.Condition = "has been";
                    row.WhatsDone = done;
                    // The operator and both parenthesis cells get the dash placeholder, so the row
                    // has no joining operator and no grouping.
                    row.Operator = row.FirstParanthesis = row.LastParanthesis = "-";
                    return row;
                };

                // Add: "the item Ticket has been collected".
                Drive(program, Get<Button>(panel, "addBtn").PerformClick, f =>
                {
                    // Add opens the builder, one complete row is entered and Save is pressed;
                    // exactly one prerequisite must then be stored on the location.
                    ticketRow(f, "collected");
                    Save(f);
                });
                // Single both fetches the stored prerequisite and proves that Add stored only one.
                Prereq added = library.Prereqs.Single();
                AssertTicketCollected(added);
                // Assert.Same shows that the list box holds the very object stored on the
                // location.
                Assert.Same(added, list.Items.Cast<Prereq>().Single());
                Assert.Contains("Ticket has been collected", added.DisplayString);

                // Edit: the builder gets the stored prerequisite back as its row and saves it again unchanged.
                List<DependsOnCondition> rows = null;
                Drive(program, Get<Button>(panel, "editBtn").PerformClick, f =>
                {
                    // The rows are copied with ToList before Save, so they can still be checked
                    // after the builder closes.
                    rows = ((MultiPreReqBuilder)f).Conditions.ToList();
                    Save(f);
                });
                // The edit dialog rebuilds its row from the stored attributes: the item type, id
                // "6", the has-been condition and collected.
                Assert.Equal(new[] { "the item", "6", "has been", "collected" },
                    new[] { rows.Single().Type, rows[0].ObjectName, rows[0].Condition, rows[0].WhatsDone });
                Prereq saved = library.Prereqs.Single();
                // Saving stores a new object with the same attributes, so identity differs while
                // AssertTicketCollected still passes.
                Assert.NotSame(added, saved);
                AssertTicketCollected(saved);

                // A complete last row leaves Save off while an earlier row is incomplete; a save refused for its
                // parentheses, then cancelled, leaves the stored prerequisite in place.
                string refusal = null;
                Drive(program, Get<Button>(panel, "editBtn").PerformClick, f =>
                {
                    // A second row with an opening parenthesis and no closing one is added, and
                    // the first row's WhatsDone is cleared so that row is incomplete.
                    ticketRow(f, "examined").FirstParanthesis = "(";
                    ((MultiPreReqBuilder)f).Conditions[0].WhatsDone = null;
                    // The grid's end-edit handler is called directly for the new row, index 1, to
                    // recompute whether Save may be used; with row 0 incomplete, OK must stay
                    // disabled.
                    Call(f, "grdConditions_CellEndEdit", Get<DataGridView>(f, "grdConditions"), new DataGridViewCellEventArgs(3, 1));
                    Assert.False(Get<Button>(f, "okBtn").Enabled);
                    // Save shows a modal message box that blocks this callback. The Windows Forms
                    // timer ticks inside that box's modal loop, reads its text from a private
                    // field and closes it so Save can return.
                    using (Timer answer = new Timer { Interval = 100 })
                    {
                        answer.Tick += delegate
                        {
                            // The box is found by type name among the open forms; ToList takes a
                            // snapshot, because closing a form changes OpenForms during
                            // enumeration.
                            foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(b => b.GetType().Name == "MessageBoxForm").ToList())
                            {
                                refusal = (string)Get<object>(box, "msgbox_text");
                                box.Close();
                            }
                        };
                        answer.Start();
                        // Save forces OK on before clicking, so the refusal comes from the
                        // builder's own parenthesis check on click.
                        Save(f);
                    }
                    // Cancel then closes the builder without storing the refused rows.
                    Get<Button>(f, "cancelBtn").PerformClick();
                });
                // The refusal text is compared exactly, spelling included.
                Assert.Equal("Error in Paranthesises !", refusal);
                // The object stored by the previous edit must still be the one on the location.
                Assert.Same(saved, library.Prereqs.Single());

                // Remove acts on the list selection, so row 0 is selected first; afterwards both
                // the location and the list must be empty.
                list.SelectedIndex = 0;
                Get<Button>(panel, "removeBtn").PerformClick();
                Assert.Empty(library.Prereqs);
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void MediaLibraryDialogNeedsASelectionAndReturnsTheChosenFile()
        {
            using (Program program = Loaded())
            using (Form host = new Form())
            {
                Location gate = program.App.ScenarioTracker.GetAllLocations().Cast<Location>().Single(l => l.Name == "Gate");
                LocationContextPanel lcnPanel = new LocationContextPanel();
                host.Controls.Add(lcnPanel);
                host.Show();
                lcnPanel.SetAppManager(program.App);
                lcnPanel.SelectedLocation = gate;
                // The private changingIcon flag is set by reflection before the private picker
                // method is reached through Call.
                typeof(LocationContextPanel).GetField("changingIcon", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lcnPanel, true);

                // No library installed: only Cancel is left, each time the picker opens.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\SYLETO", false);
                // The per-user key was just deleted, so no library is registered. The picker is
                // opened twice to show that each opening, not only the first, offers only Cancel.
                for (int open = 0; open < 2; open++)
                {
                    Drive(program, () => Call(lcnPanel, "ChangeImageFromMediaLibrary"), f =>
                    {
                        Assert.False(Get<Button>(f, "okBtn").Enabled);
                        Get<Button>(f, "cancelBtn").PerformClick();
                    });
                    // Opening the picker must not create the library's registry key itself.
                    Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\SYLETO\Media Library"));
                }

                // Now a library holding one picture is registered, so the next picker can list it.
                MediaLibraryWithOnePicture();
                bool openAfterEmptyOk = false;
                Drive(program, () => Call(lcnPanel, "ChangeImageFromMediaLibrary"), f =>
                {
                    Button ok = Get<Button>(f, "okBtn");
                    // OK with nothing selected must leave the picker open with no result. This is
                    // recorded here and asserted only after Drive returns.
                    ok.PerformClick();
                    openAfterEmptyOk = f.Visible && f.DialogResult == DialogResult.None;
                    // Enter in the search box, handled by the picker's own message loop, searches; the result is chosen.
                    Control centre = Get<Control>(f, "mediaCentre");
                    // The search button switches the centre to its search view before the search
                    // box is filled.
                    Get<ToolStripButton>(centre, "itemsSearchTSB").PerformClick();
                    TextBox search = Get<TextBox>(centre, "searchTB");
                    search.Text = "pic";
                    search.Focus();
                    // A real Return key press is sent by an external process to the focused search
                    // box, so the key goes through the picker's message loop rather than a direct
                    // handler call.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "key Return") { UseShellExecute = false });
                    // The timer gives the key press and the search 1.5 s, then selects pic.png
                    // among the results, presses OK and closes the picker if it is still open.
                    Timer choose = new Timer { Interval = 1500 };
                    choose.Tick += delegate
                    {
                        // Disposing the timer in its first tick stops it, so the selection and OK
                        // run only once.
                        choose.Dispose();
                        foreach (ListViewItem found in Get<ListView>(centre, "searchLV").Items)
                            found.Selected = found.Text == "pic.png";
                        ok.PerformClick();
                        if (f.Visible)
                            f.Close();
                    };
                    choose.Start();
                });

                Assert.True(openAfterEmptyOk);
                // The chosen PNG comes back as a GIF path under Media/Icons, relative to the
                // scenario, keeping the base name pic.
                Assert.Equal(Path.Combine("Media", "Icons", "pic.gif"), gate.IconImagePath);
            }
        }

        [Fact]
        public void RenamingAContentPageRenamesTheFileAndItsReferences()
        {
            using (Program program = Loaded())
            using (Form host = new Form())
            {
                Location gate = program.App.ScenarioTracker.GetAllLocations().Cast<Location>().Single(l => l.Name == "Gate");
                LocationContextPanel lcnPanel = new LocationContextPanel();
                host.Controls.Add(lcnPanel);
                host.Show();
                lcnPanel.SetAppManager(program.App);
                lcnPanel.SelectedLocation = gate;
                // The HTML folder under the scenario working directory holds the location content
                // pages.
                string html = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");

                // The rename button's click handler is called directly with a null sender; the
                // name dialog it opens is filled in the callback.
                Drive(program, () => Call(lcnPanel, "contentPgRnBtn_Click", null, EventArgs.Empty), f =>
                {
                    Get<TextBox>(f, "nameTxtBx").Text = "gate.html";
                    Get<Button>(f, "okBtn").PerformClick();
                });

                // The location must name the new page, the file must exist under that name, and
                // the old lcncontent3.html must be gone.
                Assert.Equal("gate.html", gate.ContentPageName);
                Assert.True(File.Exists(Path.Combine(html, "gate.html")));
                Assert.False(File.Exists(Path.Combine(html, "lcncontent3.html")));
            }
        }

        [Fact]
        public void ExternalStyleEditorIsAwaitedBeforeTheStyleSheetIsReadBack()
        {
            using (Program program = Loaded())
            using (Preferences preferences = new Preferences())
            {
                // The editor takes a second, then writes a new colour into the style sheet it was given.
                string editor = Path.Combine(Path.GetTempPath(), "gz-editor-" + Guid.NewGuid().ToString("N") + ".sh");
                // The script sleeps one second before overwriting the file passed as its first
                // argument, so a style sheet read back before it exits would still hold the old
                // colour.
                File.WriteAllText(editor, "#!/bin/sh\nsleep 1\nprintf '.MainInterface { background-color: #654321; }\\n' > \"$1\"\n");
                // The test waits for chmod to finish, so the script is executable before the
                // preferences window can start it.
                System.Diagnostics.Process.Start("chmod", "+x " + editor).WaitForExit();
                program.App.Configuration.ExternalCSSEditorExePath = editor;
                // Preferences gets the application manager before it is shown.
                preferences.SetAppManager(program.App);
                preferences.Show();

                string title = null;
                // Nothing answers the wait window: it has to close itself when the editor exits (a guard closes it
                // after 20 s, too late for the editor's change to be read back).
                using (Timer guard = new Timer { Interval = 20000 })
                    Drive(program, () => Call(preferences, "extStyleEditorLnk_LinkClicked", null, null), f =>
                    {
                        // The wait window's title is read while it is still open and checked after
                        // Drive returns.
                        title = f.Text;
                        guard.Tick += delegate { f.Close(); };
                        guard.Start();
                    });

                Assert.StartsWith("Waiting for external editor: ", title);
                // #654321 read back as the main interface colour shows the sheet was reloaded
                // after the script wrote it. ToArgb compares only the colour values, since Color
                // equality also compares names.
                Assert.Equal(Color.FromArgb(0x65, 0x43, 0x21).ToArgb(), program.App.StyleConfiguration.MainInterfaceColour.ToArgb());
            }
        }

        /// <summary>
        /// Checks the three stored attributes of the Ticket prerequisite: item dependency, id "6"
        /// and has-been-collected. Convert.ToInt32 accepts an attribute stored either as a number
        /// or as numeric text.
        /// </summary>
        static void AssertTicketCollected(Prereq prereq)
        {
            Assert.Equal((int)Prereq.DependsOnType.Item, Convert.ToInt32(prereq.Attributes[Prereq.AttribKey_DependOnType]));
            Assert.Equal("6", prereq.Attributes[Prereq.AttribKey_DependsOnId].ToString());
            Assert.Equal((int)Prereq.Condition.HasBeenCollected, Convert.ToInt32(prereq.Attributes[Prereq.AttribKey_Condition]));
        }

        /// <summary>The program with the test scenario loaded through File > Load.</summary>
        static Program Loaded()
        {
            // The open-file dialog is given the scenario path before the Load menu item is
            // clicked, so loading needs no user choice.
            string file = Program.ScenarioFile();
            Program program = new Program();
            program.Get<OpenFileDialog>("openFileDialog").FileName = file;
            program.Get<MenuItem>("loadScenMenuItem").PerformClick();
            return program;
        }

        /// <summary>A registered media library whose root category holds one 40x30 picture.</summary>
        static void MediaLibraryWithOnePicture()
        {
            // A new temp folder on each call keeps libraries of separate tests apart.
            string libPath = Path.Combine(Path.GetTempPath(), "gz-ml-" + Guid.NewGuid().ToString("N"));
            string picture = Path.Combine(libPath, "Media Library", "pic.png");
            Directory.CreateDirectory(Path.GetDirectoryName(picture));
            // The 40x30 size matches the dimension written into the catalogue below.
            using (Bitmap bmp = new Bitmap(40, 30))
                bmp.Save(picture);
            // The catalogue lists this picture as the only item of the LibraryRoot category.
            File.WriteAllText(Path.Combine(libPath, "Media_Library.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><categories><category id=\"LibraryRoot\" name=\"Media Library\">" +
                "<item id=\"i1\" name=\"pic.png\" size=\"1\" dimension=\"40 x 30\" /></category></categories>");
            // The library path and a DWord 1 initialized flag go under the current user's key, the
            // key that was deleted to leave the picker with no library.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\SYLETO\Media Library");
            key.SetValue("Media Library Path", libPath);
            key.SetValue("Library Initialized", 1, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Fills the reporting dialog's email and mail server boxes, then presses the named button.
        /// </summary>
        static void Type(Form dialog, string email, string mailServer, string button)
        {
            Get<TextBox>(dialog, "emailTxtBx").Text = email;
            Get<TextBox>(dialog, "mailServerTxtBx").Text = mailServer;
            Get<Button>(dialog, button).PerformClick();
        }

        /// <summary>The builder's Save, enabled as the grid would after a complete row.</summary>
        static void Save(Form builder)
        {
            // Save is enabled by hand so the test does not rely on the grid recomputing it; any
            // refusal then comes from the builder's checks on click.
            Button ok = Get<Button>(builder, "okBtn");
            ok.Enabled = true;
            ok.PerformClick();
        }
    }
}
