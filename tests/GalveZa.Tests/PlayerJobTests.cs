/*
 * Runs the player's jobs end to end against a freshly generated scenario file. Harbour writes
 * ScenarioXml and a page for each object into a zip, and each test starts Program with that file.
 * The tests then work the form through Program's helpers: direct control clicks, xdotool command
 * text passed to Xdo, answers queued on program.Answers, and Drive for code that opens modal
 * windows. Results are read back from the ScenarioTracker, from labels and panels found by control
 * name, and from the Dialogs list. The helpers at the end find scenario objects and their views by
 * their name attribute, and Smtp records one mail conversation on loopback port 25.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GalveZa.Application.Gui;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Gui;
using ZenneNexPCommon.Application.Gui.DataViews;
using Action = ZenneNexPCommon.Application.Core.Action;
using Path = System.IO.Path;
using static GalveZa.Tests.Program;

namespace GalveZa.Tests
{
    /// <summary>
    /// The player's jobs, each from the program's start with a scenario file on its command line: the registration
    /// window is answered first (Cancel: trial mode), then the mouse works the real panels on the X display (xdotool).
    /// </summary>
    public class PlayerJobTests
    {
        // Two maps: Town (Gate with a collectable Pass and a plain Sign, Market, Office locked until the Pass is
        // collected, Pier a portal to Island) and Island (Beach). Budget 100 warns past 70, deadline 17:00 warns past 16:00.
        const string ScenarioXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<scenario name=\"Harbour day\" startdate=\"1/03/2010 9:00:00 AM\" deadline=\"1/03/2010 5:00:00 PM\" initialLocMapId=\"2\" budget=\"100\" " +
            "lastscenobjid=\"30\" lastsavedbyappversion=\"2.0.0\" warnOnFinalTask=\"False\" budgetSafeMargin=\"30\" deadlineSafeMargin=\"60\" " +
            "linkDebriefOnFinalAction=\"True\" linkDebriefOnOverBudget=\"True\" linkDebriefOnOverDeadline=\"False\" " +
            "mapWindowWidth=\"464\" mapWindowHeight=\"248\" tabPanelWidth=\"248\" reportingEmail=\"tutor@example.org\" mailServer=\"127.0.0.1\">" +
            "<locationmap id=\"2\" name=\"Town\" initialLocID=\"3\" roadWidth=\"3\" roadColour=\"#000000\">" +
            "<location id=\"3\" name=\"Gate\" posx=\"30\" posy=\"30\" contentpage=\"HTML/page3.html\" useIcon=\"False\" iconimage=\"\" bgimage=\"\">" +
            "<action id=\"10\" name=\"Ask the guard\" contentpage=\"HTML/page10.html\" cost=\"10\" time=\"15\" finaltask=\"False\" />" +
            "<item id=\"7\" name=\"Pass\" contentpage=\"HTML/page7.html\" collectable=\"True\" iconimage=\"\" posx=\"20\" posy=\"20\">" +
            "<action id=\"8\" name=\"Read the pass\" contentpage=\"HTML/page8.html\" cost=\"0\" time=\"5\" finaltask=\"False\" /></item>" +
            "<item id=\"9\" name=\"Sign\" contentpage=\"HTML/page9.html\" collectable=\"False\" iconimage=\"\" posx=\"130\" posy=\"20\" /></location>" +
            "<location id=\"4\" name=\"Market\" posx=\"220\" posy=\"40\" contentpage=\"HTML/page4.html\" useIcon=\"False\" iconimage=\"\" bgimage=\"\">" +
            "<action id=\"11\" name=\"Buy supplies\" contentpage=\"HTML/page11.html\" cost=\"70\" time=\"30\" finaltask=\"False\" /></location>" +
            "<location id=\"5\" name=\"Office\" posx=\"330\" posy=\"150\" contentpage=\"HTML/page5.html\" useIcon=\"False\" iconimage=\"\" bgimage=\"\">" +
            "<prereq id=\"6\" dependsontype=\"1\" dependantid=\"7\" condition=\"2\" />" +
            "<report id=\"13\" name=\"Office_Report\"><reportitem id=\"14\" name=\"Q1\" question=\"What did you buy?\" type=\"0\" /></report>" +
            "<action id=\"12\" name=\"Hand in the report\" contentpage=\"HTML/page12.html\" cost=\"0\" time=\"10\" finaltask=\"True\" /></location>" +
            "<location id=\"15\" name=\"Pier\" posx=\"60\" posy=\"170\" contentpage=\"HTML/page15.html\" useIcon=\"False\" iconimage=\"\" bgimage=\"\" portalmapid=\"20\" />" +
            "<road startLocID=\"3\" endLocID=\"4\" distance=\"0\" /><road startLocID=\"4\" endLocID=\"5\" distance=\"0\" /><road startLocID=\"3\" endLocID=\"15\" distance=\"0\" />" +
            "</locationmap>" +
            "<locationmap id=\"20\" name=\"Island\" initialLocID=\"21\" roadWidth=\"3\" roadColour=\"#000000\">" +
            "<location id=\"21\" name=\"Beach\" posx=\"100\" posy=\"80\" contentpage=\"HTML/page21.html\" useIcon=\"False\" iconimage=\"\" bgimage=\"\">" +
            "<action id=\"22\" name=\"Wait for the tide\" contentpage=\"HTML/page22.html\" cost=\"0\" time=\"490\" finaltask=\"False\" /></location>" +
            "</locationmap></scenario>";

        /// <summary>The scenario above as a .scenario file (zip) with a page for every object.</summary>
        static string Harbour()
        {
            // A new GUID on each call gives every test its own folder and file, so no two calls
            // share or overwrite a scenario; the name is "gz-harbour-" followed by 32 hex digits.
            string dir = Path.Combine(Path.GetTempPath(), "gz-harbour-" + Guid.NewGuid().ToString("N"));
            // CreateDirectory also creates the missing parent folder, so the HTML folder that
            // every contentpage attribute points into exists before the pages are written.
            Directory.CreateDirectory(Path.Combine(dir, "HTML"));
            File.WriteAllText(Path.Combine(dir, "scenario.xml"), ScenarioXml);
            File.WriteAllText(Path.Combine(dir, "scenario.css"), "body { background-color: #B0C4DE; }");
            // These ids are the objects in ScenarioXml that carry a contentpage attribute: five
            // locations, five actions and two items. The report and its report item have no page.
            foreach (string id in new[] { "3", "4", "5", "7", "8", "9", "10", "11", "12", "15", "21", "22" })
                File.WriteAllText(Path.Combine(dir, "HTML", "page" + id + ".html"), "<html><body><p>page" + id + "</p></body></html>");
            // The zip goes beside the folder rather than inside it, so the archive does not
            // include itself. Passing true recurses into HTML, and the null filter takes every
            // file.
            string file = dir + ".scenario";
            new FastZip().CreateZip(file, dir, true, null);
            // Neither the folder nor the zip is removed afterwards; both stay in the temp path.
            return file;
        }

        [Fact]
        public void RegistrationAtStartRefusesAnUnacceptedSerialAndCancelRunsInTrialMode()
        {
            // By the time the constructor returns, the start-up registration window has been
            // answered and the scenario loaded, as the first three asserts check.
            using (Program program = new Program(Harbour()))
            {
                // Nothing is registered here: the check opened the registration window before the file was loaded.
                Assert.Contains("RegistrationForm", program.Dialogs);
                Assert.True(program.App.TrialMode);
                Assert.Equal("Harbour day", program.App.ScenarioTracker.CurrentScenario.Name);

                // The same check again, typed into: a serial the check does not accept is refused, Cancel gives trial mode.
                program.App.TrialMode = false;
                string refusal = null;
                // checkRegistration is reached by name through Call and opens the registration
                // window modally. Drive answers the windows in order: the filled form, the refusal
                // box, then the same form again for Cancel.
                Drive(program, () => Call(program.Form, "checkRegistration"),
                    reg =>
                    {
                        Get<TextBox>(reg, "nameTxBx").Text = "Ann Player";
                        Get<TextBox>(reg, "emailTxBx").Text = "ann@example.org";
                        Get<TextBox>(reg, "companyTxBx").Text = "Uni";
                        // The asserts below show that the check turns this serial down.
                        Get<TextBox>(reg, "serialNumTxBx").Text = "12345-6789-0123-4567";
                        // After this step returns: the refusal is a window of its own, which the next step answers.
                        reg.BeginInvoke((MethodInvoker)Get<Button>(reg, "acceptBtn").PerformClick);
                    },
                    box => { refusal = Message(box); box.Close(); },
                    reg => Get<Button>(reg, "cancelBtn").PerformClick());

                // Message reads the refusal box's own text, so this compares the exact wording
                // shown to the player.
                Assert.Equal("Your serial number didn't validate, please ensure it is entered correctly.", refusal);
                // TrialMode was set to false before the check ran, so true here comes from this
                // second Cancel and not from the one at start-up.
                Assert.True(program.App.TrialMode);
                // A refused serial leaves no registration file in the working directory.
                Assert.False(File.Exists(Path.Combine(ApplicationManager.WorkingDirectory, "PBL_Interactive.registration")));
            }
        }

        [Fact]
        public void CommandLineOpensTheScenarioWithItsNameAndFileInTheTitle()
        {
            string file = Harbour();
            using (Program program = new Program(file))
            {
                // The title ends with the scenario's name, followed by the file name without its
                // folder in brackets.
                Assert.EndsWith("Harbour day (" + Path.GetFileName(file) + ")", program.Form.Text);
                Assert.Equal("Gate", program.App.ScenarioTracker.CurrentLocation.Name);
                // The full path heads the recent-files menu, preceded by the "&1 " mnemonic
                // prefix.
                Assert.Equal("&1 " + file, program.Get<MenuItem>("recentFilesMnuItm").MenuItems[0].Text);
            }
        }

        [Fact]
        public void ARecentFileThatFailsShowsTheErrorLeavesTheListAndABlankScenarioLoads()
        {
            string file = Harbour();
            using (Program program = new Program(file))
            {
                // The file that was just loaded is overwritten with text that is not a zip, so
                // opening it again from the recent list fails.
                File.WriteAllText(file, "not a zip");
                string error = null;
                // The first recent entry is the path that was just overwritten; Drive reads the
                // error box's text and closes it.
                Drive(program, program.Get<MenuItem>("recentFilesMnuItm").MenuItems[0].PerformClick, box => { error = Message(box); box.Close(); });

                // The expected text is the program's language string with the failing path
                // formatted into it.
                Assert.Equal(string.Format(program.App.GetLangString("FailedOpenScenarioMessage"), file), error);
                // The check uses EndsWith because entries carry a numbered mnemonic prefix such as
                // "&1 ".
                Assert.DoesNotContain(program.Get<MenuItem>("recentFilesMnuItm").MenuItems.Cast<MenuItem>(), m => m.Text.EndsWith(file));
                // After the failure, a blank scenario with the default name is loaded in its
                // place.
                Assert.Equal(ZenneNexPCommon.Constants.DefaultScenarioName, program.App.ScenarioTracker.CurrentScenario.Name);
                // With no file behind it, the title ends with " - " and the default name, not with
                // a file name in brackets.
                Assert.EndsWith(" - " + ZenneNexPCommon.Constants.DefaultScenarioName, program.Form.Text);
            }
        }

        [Fact]
        public void MapClicksMoveBetweenLocationsAndAPortalSwitchesTheMap()
        {
            using (Program program = new Program(Harbour()))
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                // Each location click lands at 10,10 inside that location's view.
                Click(View(program, "Market"), 10, 10);
                Assert.Equal("Market", tracker.CurrentLocation.Name);
                // The action list holds only the actions of the location that is now current.
                Assert.Equal(new[] { "Buy supplies" }, Actions(program));
                Assert.Equal(">> Market", Get<Label>(Bar(program), "currLocationLbl").Text.Trim());
                Assert.Contains("Harbour day", Get<Label>(program.Get<Control>("scenarioInformationStatusBar1"), "scenarioInfoLbl").Text);

                // An action is set straight on the tracker so that moving to Gate can be seen to
                // clear it back to Action.Empty and hide the action label.
                tracker.CurrentAction = Find<Action>(tracker.GetAllActions(), "Buy supplies");
                Click(View(program, "Gate"), 10, 10);
                Assert.Same(Action.Empty, tracker.CurrentAction);
                Assert.False(Get<Label>(Bar(program), "currActionLbl").Visible);
                // Pier carries portalmapid 20, so entering it switches to the Island map and to
                // that map's initial location, Beach.
                Click(View(program, "Pier"), 10, 10);
                Assert.Equal("Island", tracker.CurrentLocationMap.Name);
                Assert.Equal("Beach", tracker.CurrentLocation.Name);
                Assert.Equal(new[] { "Wait for the tide" }, Actions(program));
            }
        }

        [Fact]
        public void ItemsAreExaminedCollectedByDragIntoTheCollectorAndPutBackAndTheCollectionOpensTheLockedOffice()
        {
            using (Program program = new Program(Harbour()))
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Item pass = Find<Item>(tracker.GetAllItems(), "Pass");
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                // itemsPanel holds the item views of the current location, and collectorPanel is
                // the drop area. Both are found by name inside the environment creator.
                Control items = Get<Control>(tools.environmentCreator1, "itemsPanel"), collector = Get<Control>(tools.environmentCreator1, "collectorPanel");

                // The Sign has collectable False, so it is only examined: clicking it makes it the
                // current item.
                Click((Control)Find<Item>(tracker.GetAllItems(), "Sign").GetView(), 10, 10);
                Assert.Equal("Sign", tracker.CurrentItem.Name);
                // The Office stays hidden while its prereq on item 7, the Pass, is not met.
                Assert.False(View(program, "Office").Visible);

                // Dragged by the mouse until its centre is over the collector.
                Control passView = (Control)pass.GetView();
                // grab is the point where the mouse holds the view. target is where that point
                // must end up so that the view's centre sits on the collector's centre. For a 100
                // by 60 collector and a 40 by 40 view, the offset from the collector's corner is
                // 50 - 20 + 10 = 40 across and 30 - 20 + 10 = 20 down.
                Point grab = new Point(10, 10), target = collector.Location + new Size(collector.Width / 2 - passView.Width / 2 + grab.X, collector.Height / 2 - passView.Height / 2 + grab.Y);
                // target goes to screen coordinates through items, then into the pass view's own
                // client coordinates for Drag. The command text Drag returns is run by Xdo.
                Xdo(Drag(passView, grab, passView.PointToClient(items.PointToScreen(target))));
                // Collected items are keyed by the object's id as a string; "7" is the Pass.
                Assert.Same(pass, tracker.CollectedItems["7"]);
                // The same view object leaves the location's items panel and appears in the
                // collector tab's items panel.
                Assert.DoesNotContain(passView, items.Controls.Cast<Control>());
                Control collected = Get<Control>(Get<Control>(program.Get<ZenneNexPTabPanel3>("pbliptabPnl"), "itemCollector"), "itemsPanel");
                Assert.Contains(passView, collected.Controls.Cast<Control>());

                // Collecting the Pass meets the Office's prereq, so its view is shown now.
                Assert.True(View(program, "Office").Visible);
                Click(View(program, "Office"), 10, 10);
                Assert.Equal("Office", tracker.CurrentLocation.Name);

                // Examined in the collector, then put back at the Office: right-click on it, Uncollect.
                Click(Get<Control>(program.Get<ZenneNexPTabPanel3>("pbliptabPnl"), "itmCollTab"), 5, 5);
                // With the collector tab open, the pass view is on screen there and can be clicked
                // to examine it.
                Click(passView, 10, 10);
                Assert.Same(pass, tracker.CurrentItem);
                // xdotool works in screen coordinates, so the click point inside the view is
                // converted first.
                Point onPass = passView.PointToScreen(new Point(10, 10));
                // Button 3 opens the context menu, and the pause lets it appear. The relative move
                // of 20 across and 8 down from the click point lands on the Uncollect entry before
                // the left click, button 1.
                Xdo(string.Format("mousemove {0} {1} click 3 sleep 1 mousemove_relative 20 8 click 1", onPass.X, onPass.Y));
                // Uncollecting removes the key, empties the collector panel and returns the same
                // view to the location's items panel.
                Assert.False(tracker.CollectedItems.ContainsKey("7"));
                Assert.Empty(collected.Controls);
                Assert.Contains(passView, items.Controls.Cast<Control>());
                // The panels show the Office, and so does the tracker: its action is not taken as the Pass's.
                Assert.Same(Item.Empty, tracker.CurrentItem);
                Assert.Equal(new[] { "Hand in the report" }, Actions(program));
                Assert.False(Get<Label>(Bar(program), "currItemLbl").Visible);
            }
        }

        [Fact]
        public void AnActionSpendsItsCostAndTimeWarnsNearTheBudgetAndUpALevelGoesBack()
        {
            using (Program program = new Program(Harbour()))
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Control passView = (Control)Find<Item>(tracker.GetAllItems(), "Pass").GetView();
                Click(passView, 10, 10);
                Assert.Equal("Pass", tracker.CurrentItem.Name);
                DoAction(program, "Read the pass");
                Assert.Equal("Read the pass", tracker.CurrentAction.Name);
                // Read the pass costs 0 and takes 5 minutes, so the clock goes from the 9:00 start
                // to 9:05.
                Assert.Equal(new DateTime(2010, 3, 1, 9, 5, 0), tracker.CurrentTime);
                // The content viewer shows the action's page by its absolute path.
                Assert.Equal(Find<Action>(tracker.GetAllActions(), "Read the pass").ContentPageAbsolutePath, program.Get<ContentViewerNew>("contentViewer").CurrentContentUrl);

                LinkLabel up = Get<LinkLabel>(Bar(program), "backALevelLnk");
                // The first up-a-level click drops the action but keeps the item selected.
                Click(up, 5, 5);
                Assert.Same(Action.Empty, tracker.CurrentAction);
                Assert.Equal("Pass", tracker.CurrentItem.Name);
                Pump(500);
                // The second click drops the item, which leaves the location as the current view.
                Click(up, 5, 5);
                Assert.Same(Item.Empty, tracker.CurrentItem);
                Assert.Equal("Gate", tracker.CurrentLocation.Name);

                // Ask the guard costs 10 and takes 15 minutes, which moves spend from 0 to 10 and
                // the clock from 9:05 to 9:20.
                DoAction(program, "Ask the guard");
                Click(View(program, "Market"), 10, 10);
                // 10 + 70 crosses the budget less its margin of 30: the player is asked, and No spends nothing.
                program.Answers.Enqueue("No");
                DoAction(program, "Buy supplies");
                // After the queued No, spend stays at 10, so the declined purchase cost nothing.
                Assert.Equal(10, tracker.CurrentSpend);
                program.Answers.Enqueue("Yes");
                DoAction(program, "Buy supplies");
                Assert.Equal(80, tracker.CurrentSpend);
                // 9:00 plus 5, 15 and 30 minutes gives 9:50, so the declined purchase also took no
                // time.
                Assert.Equal(new DateTime(2010, 3, 1, 9, 50, 0), tracker.CurrentTime);
                // The last two windows recorded are the two budget questions, the one answered No
                // and the one answered Yes.
                Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, program.Dialogs.Skip(program.Dialogs.Count - 2));
                // The status bar shows the new total of 80 against the budget of 100.
                Assert.Contains("Spent: $80 of $100", Get<Label>(program.Get<Control>("scenarioInformationStatusBar1"), "scenarioInfoLbl").Text);
            }
        }

        [Fact]
        public void TheFinalTaskEndsTheScenarioWithItsMessageTheDebriefLinkAndTheSummaryMailed()
        {
            using (Program program = new Program(Harbour()))
            using (Smtp smtp = new Smtp())
            {
                ApplicationManager.ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
                ScenarioTracker tracker = program.App.ScenarioTracker;
                // The Pass is collected and the Office set directly on the tracker, without
                // clicks, so the locked Office and its final action can be reached.
                tracker.CollectItem(Find<Item>(tracker.GetAllItems(), "Pass"));
                tracker.CurrentLocation = Find<Location>(tracker.GetAllLocations(), "Office");
                // This action has finaltask True, so performing it ends the scenario.
                DoAction(program, "Hand in the report");

                Assert.Equal(ScenarioTracker.ScenarioState.FinalActionCalled, tracker.ScenarioStatus);
                Assert.Equal("The scenario has ended.  A final action was performed.", Get<Label>(Bar(program), "coverAllMsgLabel").Text);
                LinkLabel debrief = Get<LinkLabel>(Bar(program), "debriefLnk");
                Assert.True(debrief.Visible);
                // Once the scenario has ended, the action editor and the map creator are both
                // disabled.
                Assert.False(program.Get<ZenneNexPTabPanel3>("pbliptabPnl").actionEditor.Enabled);
                Assert.False(program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1").mapCreator1.Enabled);

                // Received waits up to five seconds for the mail conversation to finish before
                // reading it.
                string mail = smtp.Received();
                // The recipient is the scenario's reportingEmail attribute.
                Assert.Contains("RCPT TO:<tutor@example.org>", mail);
                Assert.Contains("<h1>Harbour day</h1>", mail);
                // The mailed summary carries the scenario's name as a heading and the name of the
                // end state.
                Assert.Contains("FinalActionCalled", mail);

                // The link is shown because linkDebriefOnFinalAction is True. It is clicked at
                // mid-height, 20 pixels in from its left edge.
                Click(debrief, 20, debrief.Height / 2);
                Assert.Equal(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML", "debrief.html"), program.Get<ContentViewerNew>("contentViewer").CurrentContentUrl);
            }
        }

        [Fact]
        public void PastTheBudgetTheScenarioEndsAndAFailedSendShowsTheProgramsMessage()
        {
            using (Program program = new Program(Harbour()))
            {
                ApplicationManager.ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Click(View(program, "Market"), 10, 10);
                string failure = null;
                // The first purchase takes spend from 0 to 70, which is not past the warning line
                // and asks nothing. The second would reach 140, so the question comes and is
                // answered Yes. The budget of 100 is then exceeded and the scenario ends. No Smtp
                // is started in this test, and the failed summary send gives the second box.
                Drive(program, () => { DoAction(program, "Buy supplies"); DoAction(program, "Buy supplies"); },
                    box => Yes(box), box => { failure = Message(box); box.Close(); });

                Assert.Equal(ScenarioTracker.ScenarioState.BudgetExceeded, tracker.ScenarioStatus);
                Assert.Equal(program.App.GetLangString("FailedSendUserSummaryMessage"), failure);
                Assert.Contains("You have exceeded the budget.", Get<Label>(Bar(program), "coverAllMsgLabel").Text);
                // linkDebriefOnOverBudget is True, so the debrief link shows after this ending.
                Assert.True(Get<LinkLabel>(Bar(program), "debriefLnk").Visible);
            }
        }

        [Fact]
        public void PastTheDeadlineTheScenarioEndsWithoutTheDebriefLinkAsTheScenarioSays()
        {
            using (Program program = new Program(Harbour()))
            {
                ApplicationManager.ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Click(View(program, "Pier"), 10, 10);
                program.Answers.Enqueue("Yes");
                // 490 minutes from 9:00 ends at 17:10. That is past the 16:00 warning line (the
                // deadline less its 60-minute margin), which is why the queued Yes is needed, and
                // past the 17:00 deadline itself.
                DoAction(program, "Wait for the tide");

                Assert.Equal(ScenarioTracker.ScenarioState.DeadlineExceeded, tracker.ScenarioStatus);
                Assert.Contains("You have exceeded the deadline.", Get<Label>(Bar(program), "coverAllMsgLabel").Text);
                // linkDebriefOnOverDeadline is False, so the link stays hidden for this ending.
                Assert.False(Get<LinkLabel>(Bar(program), "debriefLnk").Visible);
            }
        }

        [Fact]
        public void ResetStateForgetsWhatThePlayerDidPutsThePlayerAtTheStartAndViewStateShowsIt()
        {
            using (Program program = new Program(Harbour()))
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Item pass = Find<Item>(tracker.GetAllItems(), "Pass");
                // The Pass is collected on the tracker directly; the drag into the collector is
                // covered by another test.
                tracker.CollectItem(pass);
                DoAction(program, "Ask the guard");
                Assert.Equal(10, tracker.CurrentSpend);
                // Into the Office, which the collected Pass opens, with the Pass examined in the collector.
                Click(View(program, "Office"), 10, 10);
                Assert.Equal("Office", tracker.CurrentLocation.Name);
                Click(Get<Control>(program.Get<ZenneNexPTabPanel3>("pbliptabPnl"), "itmCollTab"), 5, 5);
                Click((Control)pass.GetView(), 10, 10);
                Assert.Same(pass, tracker.CurrentItem);

                program.Get<MenuItem>("resetStateMnuItm").PerformClick();
                Assert.Equal("Gate", tracker.CurrentLocation.Name);
                Assert.Same(Item.Empty, tracker.CurrentItem);
                // The reset forgets the collection as well, so the Office's prereq fails again and
                // its view is hidden.
                Assert.False(View(program, "Office").Visible);
                Assert.Equal(new[] { "Ask the guard" }, Actions(program));
                Assert.Equal(0, tracker.CurrentSpend);
                // The clock goes back to the scenario's start date, and no performed actions are
                // left.
                Assert.Equal(tracker.CurrentScenario.StartDate, tracker.CurrentTime);
                Assert.Empty(tracker.PerformedActions);
                Assert.Contains("Spent: $0 of $100", Get<Label>(program.Get<Control>("scenarioInformationStatusBar1"), "scenarioInfoLbl").Text);

                string state = null;
                // View state opens a window; Drive reads its text box and then closes it.
                Drive(program, program.Get<MenuItem>("viewStateMnuItm").PerformClick, f => { state = Get<TextBox>(f, "stateTxtBx").Text; f.Close(); });
                Assert.Contains("Scenario: Harbour day", state);
                // The money symbol comes from ApplicationManager rather than a literal, so the
                // check follows whatever symbol is set there.
                Assert.Contains("Spent: " + ApplicationManager.MoneySymbol + "0", state);
            }
        }

        [Fact]
        public void HelpAboutShowsTheAboutBoxAndOfflineHelpAndNotesShowTheirErrorsHere()
        {
            using (Program program = new Program(Harbour()))
            {
                string about = null, help = null, notes = null;
                // The about box is identified only by its window title.
                Drive(program, program.Get<MenuItem>("aboutMnuItm").PerformClick, f => { about = f.Text; f.Close(); });
                Drive(program, program.Get<MenuItem>("hlpLocalDocMnuItm").PerformClick, box => { help = Message(box); box.Close(); });
                Drive(program, program.Get<MenuItem>("takeNotesMnuItm").PerformClick, box => { notes = Message(box); box.Close(); });

                Assert.Equal("About SBL Interactive", about);
                // No help folder beside the program, and no notepad on this machine.
                Assert.Equal(program.App.GetLangString("FailedOpenHelpMessage"), help);
                Assert.Equal("There was a problem while opening Notepad", notes);
            }
        }

        [Fact]
        public void FileExitAsksQuitScenarioNowAndNoKeepsThePlayerIn()
        {
            using (Program program = new Program(Harbour()))
            {
                string question = null;
                // The question box is answered by its No button, which is found by its text.
                Drive(program, program.Get<MenuItem>("exitProgramMenuItem").PerformClick,
                    box => { question = Message(box); box.Controls.OfType<Button>().Single(b => b.Text == "No").PerformClick(); });
                Assert.Equal("Quit scenario now?", question);
                // After No, the main form is still shown.
                Assert.True(program.Form.Visible);

                Drive(program, program.Get<MenuItem>("exitProgramMenuItem").PerformClick, box => Yes(box));
                // After Yes, the form may be disposed or only hidden; either result counts as the
                // program having closed.
                Assert.True(program.Form.IsDisposed || !program.Form.Visible);
            }
        }

        #region helpers

        /// <summary>Clicks the action's name in the action list.</summary>
        static void DoAction(Program program, string action)
        {
            // Actions are taken through the action editor on the pbliptabPnl tab panel.
            ActionEditor editor = program.Get<ZenneNexPTabPanel3>("pbliptabPnl").actionEditor;
            // Single throws, and so fails the test, when no action view or more than one carries
            // that name.
            ActionView view = Get<Control>(editor, "actionListPnl").Controls.OfType<ActionView>().Single(v => v.GetDataObj().Attributes["name"].ToString() == action);
            // The click goes to the view's name label, 3 pixels in from its corner.
            Click(Get<Control>(view, "nameLabel"), 3, 3);
        }

        /// <summary>A one-message SMTP server on 127.0.0.1:25 (the scenario's mail server) that keeps what it is sent.</summary>
        sealed class Smtp : IDisposable
        {
            /// <summary>
            /// The listener is bound to the loopback address on port 25, the standard SMTP port.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
            readonly Thread thread;
            /// <summary>
            /// The listener thread appends to this builder and Received reads it, so both take a
            /// lock on it.
            /// </summary>
            readonly System.Text.StringBuilder received = new System.Text.StringBuilder();

            public Smtp()
            {
                // Start binds the port in the constructor. A connection made before the thread
                // reaches its accept waits in the listen queue.
                listener.Start();
                // The thread serves one connection only; after that client ends, no further client
                // is accepted.
                thread = new Thread(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        // The greeting is sent first because an SMTP client waits for it before
                        // its first command.
                        writer.WriteLine("220 test");
                        bool data = false;
                        // Each line is recorded before it is answered, so both the commands and
                        // the message body end up in received. A null read means the client has
                        // closed.
                        for (string line; (line = reader.ReadLine()) != null;)
                        {
                            lock (received) received.AppendLine(line);
                            // Lines inside DATA get no reply until a line holding a single dot.
                            // That line ends the message, gets 250, and returns the server to
                            // command mode.
                            if (data)
                            {
                                if (line == ".") { data = false; writer.WriteLine("250 ok"); }
                            }
                            else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                            else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine("250 ok");
                        }
                    }
                }) { IsBackground = true };
                // IsBackground lets the process exit even if no client ever connects.
                thread.Start();
            }

            public string Received()
            {
                // Join returns after QUIT, after the connection closes, or after 5000 ms; whatever
                // arrived by then is returned in every case.
                thread.Join(5000);
                lock (received) return received.ToString();
            }

            public void Dispose()
            {
                // Stop closes the listening socket, which frees port 25 for the next test.
                listener.Stop();
            }
        }

        static LocationView View(Program program, string location)
        {
            // The cast holds only for location views; a view of any other type throws
            // InvalidCastException.
            return (LocationView)Find<Location>(program.App.ScenarioTracker.GetAllLocations(), location).GetView();
        }

        static T Find<T>(System.Collections.ICollection objects, string name) where T : ScenarioDataObject
        {
            // Single throws when no object or several objects carry the name. The name attribute
            // is cast to string, so a value of another type would also throw.
            return objects.Cast<T>().Single(o => (string)o.Attributes["name"] == name);
        }

        static string[] Actions(Program program)
        {
            ActionEditor editor = program.Get<ZenneNexPTabPanel3>("pbliptabPnl").actionEditor;
            // The names come back in the panel's control order, which the array comparisons in the
            // tests depend on.
            return Get<Control>(editor, "actionListPnl").Controls.OfType<ActionView>().Select(v => v.GetDataObj().Attributes["name"].ToString()).ToArray();
        }

        static Control Bar(Program program)
        {
            // This bar holds the location, item and action labels, the up-a-level and debrief
            // links, and the end message.
            return program.Get<Control>("currentViewBar");
        }

        static void Yes(Form box)
        {
            // Single throws if the box has no button with the text "Yes" or more than one.
            box.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick();
        }

        static string Message(Form box)
        {
            // The text is read through Get as the box's msgbox_text member and cast to string.
            return (string)Get<object>(box, "msgbox_text");
        }

        #endregion
    }
}
