/*
 * Plays the test scenario through a Player helper that loads it and records the tracker's events
 * as text, then checks tracker state, saved files and generated pages after each job. Each test
 * builds its own Player, so each starts from the scenario's initial location, time and spend.
 * Objects are looked up by name through Player, while ids such as "3", "5", "6" and "9" are the
 * unique ids of those objects in the test scenario.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Core.Io;
using ZenneNexPCommon.Application.Gui.DataViews;
using ZenneNexPCommon.Application.Utils;
using Action = ZenneNexPCommon.Application.Core.Action;
using Path = System.IO.Path;

namespace ZenneNexPCommon.Tests
{
    /// <summary>One test per scenario job, through the real ScenarioLoader, ApplicationManager and ScenarioTracker.</summary>
    public class JobTests
    {
        [Fact]
        public void ScenarioLoadsAndStartsAtItsInitialLocation()
        {
            // Player loads the scenario when it is built, so the tracker already holds it here.
            Player p = new Player();

            Assert.Equal("Test scenario", p.Tracker.CurrentScenario.Name);
            Assert.Equal("General Locations", p.Tracker.CurrentLocationMap.Name);
            Assert.Equal("Reception", p.Tracker.CurrentLocation.Name);
            Assert.Equal(new[] { "Ask for directions", "Hire a consultant", "Wait", "Read the map" }, p.Tracker.GetAllActions().Cast<Action>().Select(a => a.Name));
            Assert.Equal(new DateTime(2010, 3, 1, 9, 0, 0), p.Tracker.CurrentTime);
            // Loading writes the content script into the scenario directory.
            Assert.True(File.Exists(Path.Combine(ApplicationManager.ScenarioDirectory, "contentscript.js")));
            // saved on Windows: HTML\lcncontent3.html in the archive and in the scenario
            Assert.Equal("lcncontent3.html", p.Location("Reception").ContentPageName);
            string page = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML", "lcncontent3.html");
            // The absolute path joins the scenario directory, the HTML folder and the page name.
            Assert.Equal(page, p.Location("Reception").ContentPageAbsolutePath);
            // pages of scenarios saved by older versions are repaired and get the content script
            string html = File.ReadAllText(page);
            // The repaired page keeps the report image markup and gets the content script link
            // just before the closing head tag.
            Assert.Contains("<img id=\"ReportItm_Q1\" src=\"report.gif\" />", html);
            Assert.Contains(HTMLEngineCommon.ContentScriptLink + "</head>", html);

            // A scenario that does not say which version saved it loads too, as it stands.
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), older = Path.Combine(Path.GetTempPath(), "znp-" + Guid.NewGuid().ToString("N"));
            // Every data file is copied with the saved-by-version attribute removed, then zipped
            // by zipAsOnWindows and loaded.
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                // Substring drops the data folder and its separator, keeping the path relative.
                string copy = Path.Combine(older, file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.WriteAllText(copy, File.ReadAllText(file).Replace("lastsavedbyappversion=\"2.0.0\"", ""));
            }
            Player.zipAsOnWindows(older, older + ".scenario");
            // The unversioned copy must load and start at Reception like the original.
            p.App.LoadScenario(older + ".scenario");
            Assert.Equal("Reception", p.Tracker.CurrentLocation.Name);

            // Loaded into another working directory, the pages extracted there are the ones repaired.
            string working = older + "-working";
            Directory.CreateDirectory(working);
            // ScenarioLoader is pointed at another working directory, and the page extracted there
            // must get the script link too.
            ScenarioLoader.LoadScenario(working, p.ScenarioFile);
            Assert.Contains(HTMLEngineCommon.ContentScriptLink + "</head>", File.ReadAllText(Path.Combine(working, "HTML", "lcncontent3.html")));
        }

        [Fact]
        public void ANewScenarioStartsWithOneMapAndFreshIds()
        {
            Player p = new Player();

            // The new scenario replaces the loaded test scenario.
            p.App.LoadNewScenario();

            Scenario scenario = p.Tracker.CurrentScenario;
            Assert.Equal(Constants.DefaultScenarioName, scenario.Name);
            Assert.Same(scenario.InitialLocationMap, p.Tracker.CurrentLocationMap);
            // A new scenario gets its own debrief page in the HTML folder.
            Assert.True(File.Exists(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML", "debrief.html")));
            // the next id handed out must not be one the new scenario already holds
            Assert.True(SimpleIdGenerator.GetLastId() > int.Parse(scenario.InitialLocationMap.UniqueID));
        }

        [Fact]
        public void MovingExaminingCollectingAndActingUpdateTheTracker()
        {
            Player p = new Player();
            Item map = p.Item("Map");

            // Setting the current location to Reception again still raises LocationChanged, as the
            // first expected event shows.
            p.Tracker.CurrentLocation = p.Location("Reception");
            p.Tracker.CurrentItem = map;
            p.Tracker.CollectItem(map);
            // Ask for directions takes the spend from 0 to 10 and the clock forward by 15 minutes.
            p.Perform("Ask for directions");

            // Events come in call order, and the action adds a time change after its own change
            // event.
            Assert.Equal(new[] { "LocationChanged Reception > Reception", "ItemChanged The Empty Item > Map", "ItemCollected",
                "ActionChanged The Empty Action > Ask for directions", "ScenarioTimeChanged" }, p.Events);
            Assert.True(p.Tracker.VisitedLocations.ContainsKey("3"));
            Assert.Same(map, p.Tracker.ExaminedItems["6"]);
            Assert.Same(map, p.Tracker.CollectedItems["6"]);
            // Collecting removes the map from Reception's contained items.
            Assert.DoesNotContain(map, p.Location("Reception").CurrentlyContainedItems);
            Assert.True(p.Tracker.PerformedActions.ContainsKey("5"));
            Assert.Equal(10, p.Tracker.CurrentSpend);
            Assert.Equal(new DateTime(2010, 3, 1, 9, 15, 0), p.Tracker.CurrentTime);
            Assert.Equal(ScenarioTracker.ScenarioState.RUNNING, p.Tracker.ScenarioStatus);
        }

        [Fact]
        public void ACollectedItemDroppedElsewhereStaysThere()
        {
            Player p = new Player();
            Item map = p.Item("Map");

            // The map is collected at Reception and dropped after moving to Office, so it must end
            // up in Office.
            p.Tracker.CollectItem(map);
            p.Tracker.CurrentLocation = p.Location("Office");
            p.Tracker.UncollectItem(map);

            Assert.Empty(p.Tracker.CollectedItems);
            Assert.Contains(map, p.Location("Office").CurrentlyContainedItems);
            Assert.DoesNotContain(map, p.Location("Reception").CurrentlyContainedItems);
            // The last recorded event is still the move, so the drop adds no recorded event.
            Assert.Equal("LocationChanged Office > Office", p.Events.Last());
        }

        [Theory]
        [InlineData("Hire a consultant", ScenarioTracker.ScenarioState.BudgetExceeded)]
        [InlineData("Wait", ScenarioTracker.ScenarioState.DeadlineExceeded)]
        [InlineData("Read the map", ScenarioTracker.ScenarioState.FinalActionCalled)]
        public void AnActionPastBudgetOrDeadlineOrAFinalTaskEndsTheScenario(string action, ScenarioTracker.ScenarioState end)
        {
            Player p = new Player();

            // A first action must not end the scenario, so the ending seen afterwards comes from
            // the chosen action alone.
            p.Perform("Ask for directions");
            Assert.DoesNotContain(p.Events, e => e.StartsWith("ScenarioEnded"));
            p.Perform(action);

            Assert.Equal(end, p.Tracker.ScenarioStatus);
            Assert.Contains("ScenarioEnded " + end, p.Events);
        }

        [Fact]
        public void APrerequisiteHidesALocationUntilItsConditionHolds()
        {
            Player p = new Player();
            Location office = p.Location("Office");
            // The view is set up and its state handlers are attached before BuilderMode is turned
            // off, so it reacts to tracker changes as in play.
            office.SetupView(p.App);
            LocationView view = (LocationView)office.GetView();
            view.AddStateChangeHandlers();

            view.BuilderMode = false;
            Assert.False(view.Visible);
            // The map is made current and collected, then the current item is cleared; collecting
            // meets the prerequisite and the office becomes visible.
            p.Tracker.CurrentItem = p.Item("Map");
            p.Tracker.CollectItem(p.Item("Map"));
            p.Tracker.CurrentItem = Item.Empty;
            Assert.True(view.Visible);
        }

        [Fact]
        public void ASubmittedReportGivesItsFeedback()
        {
            Player p = new Player();
            Report report = p.Location("Reception").Report;
            ReportSubmission submission = new ReportSubmission(report);
            // What the player's page view does with the checked radio button "Yes" and the unchecked "No".
            foreach (ReportItemMultiOption option in report.GetReportItemByName("Q1").GetUserMultiResponses())
            {
                // Each option's feedback is its selected or not-selected response, matching its
                // checked state.
                CompletedMultichoiceOption answer = submission.GetReportItemByName("Q1").GetMultiOption(option.Name);
                answer.Checked = option.Name == "Yes";
                answer.Feedback = answer.Checked ? option.SelectedResponse : option.NotSelectedResponse;
            }

            p.Tracker.SubmitReport(submission);
            string feedback = submission.GetUserFeedbackHtml(new FileInfo(Path.Combine(ApplicationManager.ScenarioDirectory, "scenario.css")));

            Assert.Contains("ReportSubmitted", p.Events);
            // Checking Yes scores 5 for report 9, and the feedback page shows the same total.
            Assert.Equal(5, p.Tracker.GetBestScoreForReport("9"));
            Assert.Contains("Right, it is.", feedback);
            Assert.Contains("Your score for all items : 5", feedback);
        }

        [Fact]
        public void ASavedScenarioLoadsBackWithItsActionsAndIds()
        {
            Player p = new Player();
            // Wait's cost is changed before saving, so reading 7 after the reload shows the edit
            // was written.
            p.Action("Wait").Cost = 7;
            string saved = Path.Combine(Path.GetDirectoryName(p.ScenarioFile), "saved.scenario");

            // The scenario is saved to a new file beside the original and loaded back from it.
            p.App.SaveScenarioAs(saved, false, true);
            p.App.LoadScenario(saved);

            Action wait = p.Action("Wait");
            // Ids, cost, time and the final-task flag must survive the round trip.
            Assert.Equal("13", wait.UniqueID);
            Assert.Equal(7, wait.Cost);
            Assert.Equal(120, wait.Time);
            Assert.True(p.Action("Read the map").IsFinalTask);
            Assert.Equal("6", p.Item("Map").UniqueID);
            Assert.Single(p.Tracker.CurrentLocationMap.GetAllRoads());
            Assert.Equal(new DateTime(2010, 3, 1, 9, 0, 0), p.Tracker.CurrentScenario.StartDate);
            Assert.Equal(new DateTime(2010, 3, 1, 10, 0, 0), p.Tracker.CurrentScenario.Deadline);
            // the second map was never shown: its locations, ids, pages and road come back all the same
            LocationMap upstairs = p.Tracker.CurrentScenario.GetLocationMapById("16");
            Assert.Equal("Upstairs", upstairs.Name);
            Assert.Equal("18", p.Location("Boardroom").UniqueID);
            Assert.Equal("lcncontent4.html", p.Location("Landing").ContentPageName);
            Assert.Single(upstairs.GetAllRoads());
            // Diseminate lists the scenario's objects; an icon resource must be among them, and
            // badge.gif must be found by name.
            Assert.Contains(p.Tracker.CurrentScenario.Diseminate().ToArray(), o => o is IconResource);
            Assert.NotNull(p.Tracker.CurrentScenario.GetIconResourceByName("badge.gif"));
        }
    }
}
