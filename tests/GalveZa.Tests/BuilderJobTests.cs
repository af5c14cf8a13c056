/*
 * End-to-end UI tests that start the whole program, press Ctrl+Tab on the display to enter builder
 * mode, and then work the real builder controls: the map and item editors, action list, context
 * popups, prerequisite builder, content editor and properties window. Each test checks both what
 * the controls show and the scenario objects behind them. Controls are looked up by field name
 * with Get, private handlers are reached with Call and Raise, and every modal window is worked
 * through Drive, which hands the opened window to a step. Message boxes a step will raise are
 * answered ahead of time by queuing the reply in program.Answers. Until waits, pumping messages,
 * for changes that arrive through the message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalveZa.Application.Gui;
using GalveZa.Application.Gui.ContextPanels;
using GalveZa.Application.Gui.Forms;
using Xunit;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Gui.DataViews;
using ZenneNexPCommon.Application.Utils;
using Path = System.IO.Path;
using static GalveZa.Tests.Program;

namespace GalveZa.Tests
{
    /// <summary>
    /// The builder's jobs, each from the program's start: Ctrl+Tab is pressed on the X display (xdotool), and the
    /// mouse clicks the real panels there.
    /// </summary>
    public class BuilderJobTests
    {
        [Fact]
        public void CtrlTabOnTheDisplayReachesWndProcAsHotKeyAndTogglesTheMode()
        {
            // Disposing the program at the end of the using block shuts it down even after a
            // failed assertion, so the next test starts fresh.
            using (Program program = new Program())
            {
                // The program starts in player mode.
                Assert.False(program.Form.BuilderMode);
                // In builder mode the properties window is shown and its menu item is enabled.
                Builder(program);
                Assert.True(program.Get<Form>("propViewerForm").Visible);
                Assert.True(program.Get<MenuItem>("showPropPnlMnuItm").Enabled);

                // The key goes through the display and reaches the form later through its message
                // loop, so the result is awaited with Until rather than checked at once.
                Xdo("key ctrl+Tab");
                Until(() => !program.Form.BuilderMode);
                // Back in player mode the properties window is hidden and saving is no longer
                // offered.
                Assert.False(program.Get<Form>("propViewerForm").Visible);
                Assert.False(program.Get<MenuItem>("saveScenMenuItem").Visible);
            }
        }

        [Fact]
        public void MapAddsMovesAndRemovesLocationsAndRoadsWithBends()
        {
            // Builder switches into builder mode and returns the same program, so the using block
            // still disposes it.
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                // The map's drawing surface inside mapCreator1; clicks in map coordinates land on
                // it.
                Control map = Get<Control>(tools.mapCreator1, "drawingPanel");
                LocationMap locMap = program.App.ScenarioTracker.CurrentLocationMap;

                Tool(tools, "addToolBtn");
                // Two clicks with the add tool make two locations. They are told apart by x: gate
                // was put at 80 and library at 300, on either side of 150.
                Click(map, 80, 60);
                Click(map, 300, 150);
                Location gate = Locations(locMap).Single(l => l.Position.X < 150), library = Locations(locMap).Single(l => l.Position.X > 150);
                Assert.Equal(2, locMap.LocationCount);
                // The location added last becomes the current one.
                Assert.Same(library, program.App.ScenarioTracker.CurrentLocation);

                // A road: a click on one location, one on empty ground (a bend), one on the other location.
                Click(View(gate), 30, 30);
                // The click on empty ground between the two locations adds a bend, so the road's
                // path holds three points: its two ends and the bend.
                Click(map, 200, 40);
                Click(View(library), 30, 30);
                Road road = locMap.GetAllRoads().Cast<Road>().Single();
                Assert.Equal(3, road.Path.PointCount);
                // A click on the road adds a second bend.
                PointF[] pts = road.Path.PathPoints;
                // Clicks the middle of the segment from the bend to the library end, which adds a
                // second bend and brings the path to four points.
                Click(road.GetView(), (int)((pts[1].X + pts[2].X) / 2), (int)((pts[1].Y + pts[2].Y) / 2));
                Assert.Equal(4, road.Path.PointCount);

                Tool(tools, "moveToolBtn");
                Point before = gate.Position;
                // Dragging the view from (30,30) to (60,70) is a move of (30,40), so the
                // location's position must change by exactly that offset.
                Xdo(Drag(View(gate), new Point(30, 30), new Point(60, 70)));
                Assert.Equal(new Point(before.X + 30, before.Y + 40), gate.Position);
                PointF bend = road.Path.PathPoints[1];
                // The first bend is grabbed at its own point and moved by (20,30); the path point
                // must follow exactly.
                Xdo(Drag(road.GetView(), Point.Round(bend), new Point((int)bend.X + 20, (int)bend.Y + 30)));
                Assert.Equal(new PointF(bend.X + 20, bend.Y + 30), road.Path.PathPoints[1]);
                // The second bend dragged onto the first one, in small steps as a hand drags.
                Point from = road.GetView().PointToScreen(Point.Round(road.Path.PathPoints[2])), to = road.GetView().PointToScreen(new Point((int)bend.X + 20, (int)bend.Y + 30));
                Xdo("mousemove " + from.X + " " + from.Y + " mousedown 1 " + string.Join(" ", Enumerable.Range(1, 20).Select(i =>
                    "mousemove " + (from.X + (to.X - from.X) * i / 20) + " " + (from.Y + (to.Y - from.Y) * i / 20) + " sleep 0.05")) + " mouseup 1");

                // Beside the road the add tool still adds a location, and the trial's fourth is refused.
                Tool(tools, "addToolBtn");
                // The third location is placed beside the road, away from its line, so the add
                // tool makes a location instead of acting on the road.
                Click(map, 60, 190);
                Assert.Equal(3, locMap.LocationCount);
                Location third = program.App.ScenarioTracker.CurrentLocation;
                // Compares the positions of the new location's view and the road's view in the
                // map's child collection.
                Assert.True(map.Controls.GetChildIndex(View(third)) < map.Controls.GetChildIndex(road.GetView()), "the new location lies under the road");
                // The trial mode refuses a fourth location; the queued OK answers the refusal
                // message, and the count stays at three.
                program.Answers.Enqueue("OK");
                Click(map, 420, 40);
                Assert.Equal(3, locMap.LocationCount);

                // A second road, to the new location; the first road's view lies over it.
                Click(View(library), 30, 30);
                Click(View(third), 30, 30);
                Road second = (Road)third.Roads[0];
                PointF[] ends = second.Path.PathPoints;
                // It is seen on the screen, though the first road's view lies over it, and it follows its location.
                Assert.True(Shade(map, ends) < 0.5, "the second road is drawn");
                Tool(tools, "moveToolBtn");
                // Moving the third location down by 40 moves the second road's end with it, so the
                // old midpoint turns light and the new one, read again from the path, is dark.
                Xdo(Drag(View(third), new Point(30, 30), new Point(30, 70)));
                Assert.True(Shade(map, ends) > 0.5, "the second road left its old place");
                ends = second.Path.PathPoints;
                Assert.True(Shade(map, ends) < 0.5, "the second road is drawn at its new place");

                // The remove tool takes the second road through the first one's view, then one of the two bends, then the first road.
                Tool(tools, "removeToolBtn");
                // The click is given in the first road's view, at the middle of the second road's
                // segment, so removal has to reach the second road through the view lying over it.
                Click(road.GetView(), (int)(ends[0].X + ends[1].X) / 2, (int)(ends[0].Y + ends[1].Y) / 2);
                // Only the second road is gone; the first still joins library.
                Assert.Empty(third.Roads);
                Assert.Same(road, library.Roads.Cast<Road>().Single());
                // At the point where both bends now lie, one bend is removed. Three points remain,
                // and the middle one is still at the dragged place.
                Click(road.GetView(), (int)bend.X + 20, (int)bend.Y + 30);
                Assert.Equal(3, road.Path.PointCount);
                pts = road.Path.PathPoints;
                Assert.Equal(new PointF(bend.X + 20, bend.Y + 30), pts[1]);
                // A point three quarters of the way from the first end to the bend, on the segment
                // rather than a bend: with x values of 100 and 200 it gives (100 + 600) / 4 = 175.
                // A click there removes the whole road.
                Click(road.GetView(), (int)(pts[0].X + pts[1].X * 3) / 4, (int)(pts[0].Y + pts[1].Y * 3) / 4);
                Assert.Empty(gate.Roads);
                Assert.Empty(library.Roads);

                Tool(tools, "selectToolBtn");
                // The select tool makes the clicked location the current one.
                Click(View(gate), 30, 30);
                Assert.Same(gate, program.App.ScenarioTracker.CurrentLocation);
                Click(View(third), 30, 30);
                Assert.Same(third, program.App.ScenarioTracker.CurrentLocation);

                // Removing a location asks for confirmation; the queued Yes agrees to it.
                program.Answers.Enqueue("Yes");
                Tool(tools, "removeToolBtn");
                Click(View(library), 30, 30);
                Assert.Equal(2, locMap.LocationCount);
                Assert.DoesNotContain(library, Locations(locMap));
            }
        }

        [Fact]
        public void LocationPropertiesAreEditedInThePopupThatFadesOnAClickElsewhere()
        {
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Control map = Get<Control>(tools.mapCreator1, "drawingPanel");
                Tool(tools, "addToolBtn");
                // Gate sits at x 120 and library at 300, so the x < 150 split still tells them
                // apart.
                Click(map, 120, 60);
                Click(map, 300, 150);
                Location gate = Locations(program.App.ScenarioTracker.CurrentLocationMap).Single(l => l.Position.X < 150);
                Tool(tools, "selectToolBtn");
                // A spare page written beside gate's content page gives the page combo a second
                // entry to choose.
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(gate.ContentPageAbsolutePath), "spare.html"), "<html><body></body></html>");

                ContextPopup popup = program.Get<ContextPopup>("locationContextPopup");
                Click(View(gate), 30, 30, 3);
                Assert.True(popup.Visible);
                LocationContextPanel panel = (LocationContextPanel)popup.ContextPanel;
                Assert.Same(gate, panel.SelectedLocation);

                // Type sets the text and raises OnLeave; the values are checked on the location
                // right after, as a user leaving each box would see them.
                Type(Get<TextBox>(panel, "lcnNameBox"), "Gate");
                Type(Get<TextBox>(panel, "feedbackIf"), "You have seen the gate.");
                Type(Get<TextBox>(panel, "feedbackIfNot"), "Find the gate first.");
                Assert.Equal(new[] { "Gate", "You have seen the gate.", "Find the gate first." }, new[] { gate.Name, gate.FeedbackIfDone, gate.FeedbackIfNotDone });

                // The icon from a file (the file picker is answered one call below it), the background from the media library.
                Call(panel, "ChangeIcon", Picture("tower.png"));
                Assert.Equal(Path.Combine("Media", "Icons", "tower.gif"), gate.IconImagePath);
                // Prepares the media library with one picture, pic.png, for the dialog opened
                // below.
                MediaLibraryWithOnePicture();
                Call(panel, "changeBackgroundBtn_Click", null, EventArgs.Empty);
                // The menu item opens the media centre as a modal window; the step picks pic.png
                // and confirms with OK.
                Drive(program, Get<ToolStripMenuItem>(panel, "mediaInsertFromMediaLibraryMI").PerformClick, f =>
                {
                    ListView items = Get<ListView>(Get<Control>(f, "mediaCentre"), "mediaItemsLV");
                    items.Items.Cast<ListViewItem>().Single(i => i.Text == "pic.png").Selected = true;
                    Get<Button>(f, "okBtn").PerformClick();
                });
                // The background is stored under Media by name and its image is loaded.
                Assert.Equal(Path.Combine("Media", "pic.png"), gate.EnvironmentImagePath);
                Assert.NotNull(gate.EnvironmentBG);

                // Checking the portal box points the location at the current map's ID, and
                // unchecking sets the ID back to an empty string.
                Get<CheckBox>(panel, "isPortalChkBx").Checked = true;
                Assert.Equal(program.App.ScenarioTracker.CurrentLocationMap.UniqueID, gate.PortalLocationMapId);
                Get<CheckBox>(panel, "isPortalChkBx").Checked = false;
                Assert.Equal("", gate.PortalLocationMapId);

                // The content page: another page is chosen, and then renamed.
                ComboBox pages = Get<ComboBox>(panel, "contentPgCmbBx");
                // Any listed page whose name differs from gate's own page, which is the spare page
                // when only the two are listed.
                FileInfo other = pages.Items.Cast<FileInfo>().First(f => f.Name != gate.ContentPageName);
                pages.SelectedItem = other;
                Assert.Equal(other.Name, gate.ContentPageName);
                // The rename dialog renames the file on disk: the new name exists in the same
                // folder and the old file is gone.
                Drive(program, Get<Button>(panel, "contentPgRnBtn").PerformClick, f =>
                {
                    Get<TextBox>(f, "nameTxtBx").Text = "gate.html";
                    Get<Button>(f, "okBtn").PerformClick();
                });
                Assert.Equal("gate.html", gate.ContentPageName);
                Assert.True(File.Exists(Path.Combine(other.DirectoryName, "gate.html")));
                Assert.False(File.Exists(other.FullName));

                // A click on the map, away from the popup, fades it out.
                Point outside = map.PointToClient(new Point(popup.Left - 20, popup.Top + 20));
                // x is fixed at 5, and y is clamped to the range from 5 to the map height minus 5;
                // an outside.Y of -30 becomes 5.
                Click(map, 5, Math.Max(5, Math.Min(outside.Y, map.Height - 5)));
                // The popup fades out rather than closing at once, so its hiding is awaited.
                Until(() => !popup.Visible);
            }
        }

        [Fact]
        public void ItemsAreAddedMovedEditedAndRemovedWithinTheTrialLimit()
        {
            using (Program program = Builder(new Program()))
            {
                // The trial limit allows two items per location here: the third click is refused
                // and answered with the queued OK.
                Assert.True(program.App.TrialMode);
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Control items = Get<Control>(tools.environmentCreator1, "itemsPanel");
                Tool(tools, "addToolBtn");
                // The location that will hold the items; a single click with the add tool makes it
                // the current one.
                Click(Get<Control>(tools.mapCreator1, "drawingPanel"), 120, 60);
                Location gate = program.App.ScenarioTracker.CurrentLocation;
                Click(items, 50, 40);
                Click(items, 200, 40);
                Assert.Equal(2, gate.Items.Count);
                program.Answers.Enqueue("OK");
                Click(items, 120, 90);
                Assert.Equal(2, gate.Items.Count);
                // Items were placed at x 50 and 200, so x 120 tells them apart.
                Item ticket = gate.Items.Cast<Item>().Single(i => i.Position.X < 120), coin = gate.Items.Cast<Item>().Single(i => i.Position.X > 120);

                Tool(tools, "moveToolBtn");
                Point before = ticket.Position;
                // Dragging from (10,10) to (40,30) moves the item by (30,20).
                Xdo(Drag((Control)ticket.GetView(), new Point(10, 10), new Point(40, 30)));
                Assert.Equal(new Point(before.X + 30, before.Y + 20), ticket.Position);

                Tool(tools, "selectToolBtn");
                ContextPopup popup = program.Get<ContextPopup>("itemContextPopup");
                Click((Control)ticket.GetView(), 10, 10, 3);
                Assert.True(popup.Visible);
                ItemContextPanel panel = (ItemContextPanel)popup.ContextPanel;
                Assert.Same(ticket, panel.SelectedItem);
                Type(Get<TextBox>(panel, "itmNameBox"), "Ticket");
                Get<CheckBox>(panel, "collctChkBox").Checked = true;
                Call(panel, "ChangeIcon", Picture("ticket.png"));
                ComboBox pages = Get<ComboBox>(panel, "contentPgCmbBx");
                // Chooses the last page in the combo, and the item's page name must then match it.
                pages.SelectedIndex = pages.Items.Count - 1;
                Assert.Equal("Ticket", ticket.Name);
                Assert.True(ticket.Collectable);
                Assert.Equal(Path.Combine("Media", "Icons", "ticket.gif"), ticket.IconImagePath);
                Assert.Equal(((FileInfo)pages.SelectedItem).Name, ticket.ContentPageName);
                PrereqsPanel prereqs = Get<PrereqsPanel>(panel, "itemPrereqsPanel");
                // The prerequisite builder gets one row saying the gate location has been viewed,
                // and the item then holds one prerequisite.
                Drive(program, Get<Button>(prereqs, "addBtn").PerformClick, f => Condition(f, "the location", gate.UniqueID, "has been", "viewed"));
                Assert.Single(ticket.Prereqs);

                // The queued Yes confirms removing the coin, leaving only the ticket.
                program.Answers.Enqueue("Yes");
                Tool(tools, "removeToolBtn");
                Click((Control)coin.GetView(), 10, 10);
                Assert.Same(ticket, gate.Items.Cast<Item>().Single());
            }
        }

        [Fact]
        public void ActionsAreAddedEditedMovedAndDeleted()
        {
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Tool(tools, "addToolBtn");
                Click(Get<Control>(tools.mapCreator1, "drawingPanel"), 120, 60);
                Location gate = program.App.ScenarioTracker.CurrentLocation;
                // The action list sits inside the tab panel's actionEditor.
                ActionListPanel list = Get<ActionListPanel>(program.Get<ZenneNexPTabPanel3>("pbliptabPnl").actionEditor, "actionListPnl");
                ZenneNexPCommon.Application.Core.Action read = AddAction(list, gate, "Read the notice"), pay = AddAction(list, gate, "Pay");
                // A third action is refused under the trial limit; the queued OK answers the
                // message and two actions remain.
                program.Answers.Enqueue("OK");
                Click(Get<LinkLabel>(list, "addActnLnkLbl"), 10, 5);
                Assert.Equal(2, gate.Actions().Count);

                ContextPopup popup = program.Get<ContextPopup>("actionContextPopup");
                Click(read.ActionView, 40, 5, 3);
                Assert.True(popup.Visible);
                ActionContextPanel panel = (ActionContextPanel)popup.ContextPanel;
                Assert.Same(read, panel.SelectedAction);
                Type(Get<TextBox>(panel, "actnNameBox"), "Read the big notice");
                // Cost and time boxes take plain numbers, read back as the integers 5 and 15.
                Type(Get<TextBox>(panel, "actnMnyCostBox"), "5");
                Type(Get<TextBox>(panel, "actnTimeCostBox"), "15");
                Type(Get<TextBox>(panel, "feedbackIf"), "Read.");
                Get<CheckBox>(panel, "actnFinalTaskChkBx").Checked = true;
                ComboBox pages = Get<ComboBox>(panel, "contentPgCmbBx");
                pages.SelectedIndex = pages.Items.Count - 1;
                Assert.Equal("Read the big notice", read.Name);
                Assert.Equal(5, read.Cost);
                Assert.Equal(15, read.Time);
                Assert.Equal("Read.", read.FeedbackIfDone);
                Assert.True(read.IsFinalTask);
                Assert.Equal(((FileInfo)pages.SelectedItem).Name, read.ContentPageName);

                // The list is drawn again in the new order.
                Call(panel, "moveDownBtn_Click", null, EventArgs.Empty);
                // Cast<object> lets the Action array be compared element by element with the
                // location's list.
                Assert.Equal(new[] { pay, read }, gate.Actions().Cast<object>());
                Assert.True(pay.ActionView.Top < read.ActionView.Top);
                Call(panel, "moveUpBtn_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { read, pay }, gate.Actions().Cast<object>());
                Assert.True(read.ActionView.Top < pay.ActionView.Top);

                // The queued Yes confirms the delete; Pump then lets the removal run through the
                // message loop before the check.
                program.Answers.Enqueue("Yes");
                Get<Button>(pay.ActionView, "deleteBtn").PerformClick();
                Pump(300);
                Assert.Same(read, gate.Actions().Cast<object>().Single());
            }
        }

        [Fact]
        public void PrerequisitesMadeInTheBuilderHideAnActionInThePlayer()
        {
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Tool(tools, "addToolBtn");
                Click(Get<Control>(tools.mapCreator1, "drawingPanel"), 120, 60);
                Location gate = program.App.ScenarioTracker.CurrentLocation;
                ActionListPanel list = Get<ActionListPanel>(program.Get<ZenneNexPTabPanel3>("pbliptabPnl").actionEditor, "actionListPnl");
                ZenneNexPCommon.Application.Core.Action read = AddAction(list, gate, "Read"), pay = AddAction(list, gate, "Pay");

                ContextPopup popup = program.Get<ContextPopup>("actionContextPopup");
                Click(pay.ActionView, 40, 5, 3);
                PrereqsPanel prereqs = Get<PrereqsPanel>(popup.ContextPanel, "actionPrereqsPanel");
                // The row is made in the grid, its name chosen from the list its type gives.
                Drive(program, Get<Button>(prereqs, "addBtn").PerformClick, f =>
                {
                    DataGridView grid = Get<DataGridView>(f, "grdConditions");
                    Get<ToolStripButton>(f, "bindingNavigatorAddNewItem").PerformClick();
                    Choose(grid, "colType", "the action");
                    Choose(grid, "colName", "Read");
                    Get<Button>(f, "okBtn").PerformClick();
                });
                Assert.Single(pay.Prereqs);
                List<DependsOnCondition> rows = null;
                // The edit dialog is opened only to read its rows, then closed, which Drive
                // accepts.
                Drive(program, Get<Button>(prereqs, "editBtn").PerformClick, f =>
                {
                    rows = ((MultiPreReqBuilder)f).Conditions.ToList();
                    f.Close();
                });
                // The row names the action by its UniqueID, not its display name; the two
                // parenthesis columns hold "-".
                Assert.Equal(new[] { "the action", read.UniqueID, "has been", "performed", "-", "-" },
                    new[] { rows[0].Type, rows[0].ObjectName, rows[0].Condition, rows[0].WhatsDone, rows[0].FirstParanthesis, rows[0].LastParanthesis });

                // In player mode pay's prerequisite, read having been performed, does not hold, so
                // pay's view is left out of the list while read's stays.
                Xdo("key ctrl+Tab");
                Until(() => !program.Form.BuilderMode);
                Assert.Contains(read.ActionView, list.Controls.Cast<Control>());
                Assert.DoesNotContain(pay.ActionView, list.Controls.Cast<Control>());
            }
        }

        [Fact]
        public void ContentPageEditsAreWrittenIntoThePageWhenThePageIsSwitched()
        {
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Control map = Get<Control>(tools.mapCreator1, "drawingPanel");
                Tool(tools, "addToolBtn");
                Click(map, 120, 60);
                Click(map, 300, 150);
                ScenarioTracker tracker = program.App.ScenarioTracker;
                // Library was added last, so it is the current location and the page being edited.
                Location gate = Locations(tracker.CurrentLocationMap).Single(l => l.Position.X < 150), library = tracker.CurrentLocation;
                ContentEditor4 editor = program.Get<ContentEditor4>("contentEditor");
                string page = library.ContentPageAbsolutePath;
                // The page gets known content, so later checks can see that the original text
                // survives the saves.
                File.WriteAllText(page, "<html><head><title>Library</title></head><body><p>Original words</p></body></html>");
                // Points the editor at the library page.
                editor.CurrentContentUrl = page;

                Drive(program, () => Call(editor, "linkBtn_Click", null, EventArgs.Empty), f =>
                {
                    // The second tab holds the internet address; OK stays disabled until the text
                    // is an address.
                    Get<TabControl>(f, "linkSourceTC").SelectedIndex = 1;
                    TextBox address = Get<TextBox>(f, "addressTxtBox");
                    Button ok = Get<Button>(f, "internetOkBtn");
                    address.Text = "not an address";
                    Assert.False(ok.Enabled);
                    address.Text = "http://example.org/help";
                    Assert.True(ok.Enabled);
                    ok.PerformClick();
                });
                Drive(program, () => Call(editor, "newPageBtn_Click", null, EventArgs.Empty), f =>
                {
                    ListBox pages = Get<ListBox>(f, "pagesListBox");
                    // Links to gate's page, which the page is expected to reference as ./ followed
                    // by its file name.
                    pages.SelectedItem = pages.Items.Cast<FileInfo>().First(i => i.Name == Path.GetFileName(gate.ContentPageAbsolutePath));
                    Assert.Equal(Path.GetFileName(gate.ContentPageAbsolutePath), pages.GetItemText(pages.SelectedItem));
                    Get<Button>(f, "okBtn").PerformClick();
                });
                // A table of 2 rows by 3 columns, which the assertion below counts as 6 cells.
                Drive(program, () => Call(editor, "insertTableBtn_Click", null, EventArgs.Empty), f =>
                {
                    Get<NumericUpDown>(f, "rowsNUD").Value = 2;
                    Get<NumericUpDown>(f, "columnsNUD").Value = 3;
                    Get<Button>(f, "okBtn").PerformClick();
                });
                // A picture embedded from a temporary file; the page must then mention tower.
                Call(editor, "EmbedMedia", Picture("tower.png"));
                // A sound file in its own temporary folder. The page is expected to refer to it as
                // ../Media/bell.mp3 and to drop its sound placeholder picture.
                string bell = Path.Combine(Path.GetTempPath(), "gz-" + Guid.NewGuid().ToString("N"), "bell.mp3");
                Directory.CreateDirectory(Path.GetDirectoryName(bell));
                File.WriteAllBytes(bell, new byte[64]);
                Call(editor, "EmbedMedia", bell);
                MediaLibraryWithOnePicture();
                Drive(program, () => Call(editor, "mediaInsertFromMediaLibraryMI_Click", null, EventArgs.Empty), f =>
                {
                    ListView items = Get<ListView>(Get<Control>(f, "mediaCentre"), "mediaItemsLV");
                    items.Items.Cast<ListViewItem>().Single(i => i.Text == "pic.png").Selected = true;
                    Get<Button>(f, "okBtn").PerformClick();
                });
                // Adds one report item through its dialog. type is the radio button naming the
                // item kind; options are typed one at a time into the option rows.
                Action<string, string, string, string[]> addReportItem = (type, name, question, options) => Drive(program, () => Call(editor, "insertInptTxtFldBtn_Click", null, EventArgs.Empty), f =>
                {
                    Get<RadioButton>(f, type).Checked = true;
                    Get<TextBox>(f, "reportItemNameTxtBx").Text = name;
                    Get<TextBox>(f, "reportItemHeadingTxtBx").Text = question;
                    foreach (string option in options)
                    {
                        // Typed into the blank option row, which adds the next blank row.
                        TextBox optionName = Get<TextBox>(Get<System.Collections.ArrayList>(f, "multiChoiceOptionPnls").Cast<Control>().Last(), "solNameTxtBox");
                        optionName.Text = option;
                        // Setting Text from code leaves Modified false, so it is set by hand to
                        // make the row count as typed.
                        optionName.Modified = true;
                    }
                    // The dialog's own reminder ("Add a submitted button") is answered.
                    using (Timer reminder = new Timer { Interval = 100 })
                    {
                        reminder.Tick += delegate
                        {
                            foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(b => b.GetType().Name == "MessageBoxForm").ToList())
                                box.Close();
                        };
                        reminder.Start();
                        Get<Button>(f, "acceptBtn").PerformClick();
                    }
                });
                addReportItem("reportTypeSingleTextRadBtn", "Opinion", "What did you find?", new string[0]);
                addReportItem("reportTypeMultiQuestRadBtn", "Floor", "Which floor?", new[] { "Reading room", "Archive" });
                // Adds the submit button that the report items go with.
                Call(editor, "insertRprtSbmtBttnBtn_Click", null, EventArgs.Empty);

                // Each save writes the report items once, however often the page is left and opened again.
                tracker.CurrentLocation = gate;
                tracker.CurrentLocation = library;
                tracker.CurrentLocation = gate;
                tracker.CurrentLocation = library;
                tracker.CurrentLocation = gate;
                string html = File.ReadAllText(page);
                // Counts occurrences as pieces minus one: splitting "axbx" on "x" gives three
                // pieces, so two occurrences.
                Func<string, int> count = text => html.Split(new[] { text }, StringSplitOptions.None).Length - 1;
                // Each question, the single-line box class and each option must appear exactly
                // once.
                Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "What did you find?", CssManager.SingleLineTxBx, "Which floor?", ">Reading room<", ">Archive<" }.Select(count));
                Assert.Contains("Original words", html);
                Assert.Contains("href=\"http://example.org/help\"", html);
                Assert.Contains("./" + Path.GetFileName(gate.ContentPageAbsolutePath), html);
                // 2 rows times 3 columns gives 6 cells.
                Assert.Equal(6, html.Split(new[] { "<td" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("tower", html);
                Assert.Contains("pic.png", html);
                Assert.Contains("ReportItm_Opinion", html);
                // The input's size as the dialog gives it, with its units.
                Assert.Contains("style=\"width:15%;height:80px;\"", html);
                Assert.DoesNotContain("InfoDefault.gif", html);
                // The page's sound player gets the embedded file, and the placeholder picture is gone.
                Assert.Contains("song_url=../Media/bell.mp3\"", html);
                Assert.DoesNotContain("FlashSoundPlaceHolder.gif", html);
                Assert.Contains("reportSubmitBtn", html);

                // The debrief page is edited the same way.
                Call(editor, "editDebriefBtn_Click", null, EventArgs.Empty);
                // The editor has switched to the scenario's debrief page.
                string debrief = editor.CurrentContentUrl;
                Assert.Equal("debrief.html", Path.GetFileName(debrief));
                Drive(program, () => Call(editor, "insertTableBtn_Click", null, EventArgs.Empty), f => Get<Button>(f, "okBtn").PerformClick());
                // Leaving the page by changing location saves the debrief with its table.
                tracker.CurrentLocation = library;
                Assert.Contains("<table", File.ReadAllText(debrief));
            }
        }

        [Fact]
        public void PropertiesWindowEditsTheScenarioAndItsMapsAndCtrlTabPlaysThem()
        {
            using (Program program = Builder(new Program()))
            {
                ScenarioTracker tracker = program.App.ScenarioTracker;
                Scenario scenario = tracker.CurrentScenario;
                Form props = program.Get<Form>("propViewerForm");
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Tool(tools, "addToolBtn");
                Click(Get<Control>(tools.mapCreator1, "drawingPanel"), 120, 60);
                Click(Get<Control>(tools.mapCreator1, "drawingPanel"), 300, 150);
                LocationMap campus = tracker.CurrentLocationMap;
                Location gate = Locations(campus).Single(l => l.Position.X < 150), library = Locations(campus).Single(l => l.Position.X > 150);

                Type(Get<TextBox>(props, "scnNameBox"), "Campus tour");
                // The budget and margins are typed as text and read back as integers.
                Type(Get<TextBox>(props, "scnBudgetTxBx"), "50");
                Type(Get<TextBox>(props, "scnBudgetSafetyTxtBx"), "10");
                Type(Get<TextBox>(props, "scnDeadlineSafetyTxtBx"), "30");
                Type(Get<TextBox>(props, "scnBdgtExcdMsg"), "Over budget.");
                Type(Get<TextBox>(props, "scnDdlneExcdMsg"), "Too late.");
                DateTimePicker start = Get<DateTimePicker>(props, "scnStartDatePckr"), deadline = Get<DateTimePicker>(props, "scnDeadlinePckr");
                start.Value = new DateTime(2010, 3, 1, 9, 0, 0);
                // The pickers commit their value when focus is lost, so OnLostFocus is raised
                // after each change.
                Raise(start, "OnLostFocus");
                deadline.Value = new DateTime(2010, 3, 1, 17, 0, 0);
                Raise(deadline, "OnLostFocus");
                // The three debrief-link boxes are set directly; all three scenario flags must
                // then be true.
                Get<CheckBox>(props, "scnBdgExdShowDebrf").Checked = true;
                Get<CheckBox>(props, "scnDdLneExcdShowDbrf").Checked = true;
                Get<CheckBox>(props, "scnFnlActnShowDebrf").Checked = true;
                Assert.Equal("Campus tour", scenario.Name);
                Assert.Equal(50, scenario.Budget);
                Assert.Equal(10, scenario.BudgetSafeMargin);
                Assert.Equal(30, scenario.DeadlineSafeMargin);
                Assert.Equal(new[] { "Over budget.", "Too late." }, new[] { scenario.BudgetExceededMessage, scenario.DeadlineExceededMessage });
                Assert.Equal(new DateTime(2010, 3, 1, 9, 0, 0), scenario.StartDate);
                Assert.Equal(new DateTime(2010, 3, 1, 17, 0, 0), scenario.Deadline);
                Assert.True(scenario.LinkDebriefOnOverBudget && scenario.LinkDebriefOnOverDeadline && scenario.LinkDebriefOnFinalAction);

                // The location map tab: name, initial location, road width and colour.
                Type(Get<TextBox>(props, "lcnmNameBox"), "Campus");
                ComboBox initial = Get<ComboBox>(props, "lcnmInitialLocCmbo");
                initial.SelectedItem = library;
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
                // handler is called by hand.
                Call(props, "lcnmInitialLocCmbo_SelectionChangeCommited", initial, EventArgs.Empty);
                Get<NumericUpDown>(props, "lcnmRoadWidth").Value = 5;
                // A click on the colour panel opens the colour dialog. The step sets its colour
                // and presses its OK button, found by text with any mnemonic ampersand removed.
                Drive(program, () => Raise(Get<Panel>(props, "lcnmRoadColour"), "OnClick"), f =>
                {
                    Get<ColorDialog>(props, "colourDialog").Color = Color.Red;
                    Buttons(f).First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                });
                Assert.Equal("Campus", campus.Name);
                Assert.Same(library, campus.InitialLocation);
                Assert.Equal(5, campus.RoadWidth);
                // Colours are compared by ARGB value, so a named colour and an equal unnamed one
                // match.
                Assert.Equal(Color.Red.ToArgb(), campus.RoadColour.ToArgb());

                // A second map is added, made the initial one, and removed again.
                Drive(program, () => Raise(Get<Control>(props, "scnAddLocMapBtn"), "OnClick"), f =>
                {
                    Get<TextBox>(f, "nameTxtBx").Text = "Town";
                    Get<Button>(f, "okBtn").PerformClick();
                });
                LocationMap town = scenario.GetAllLocationMaps().Cast<LocationMap>().Single(m => m.Name == "Town");
                ComboBox initialMap = Get<ComboBox>(props, "scnInitialLocMapCmbBx");
                initialMap.SelectedItem = town;
                Call(props, "scnInitialLocMapCmbBx_SelectionChangeCommitted", initialMap, EventArgs.Empty);
                Assert.Same(town, scenario.InitialLocationMap);
                // The remove dialog removes Town and names campus as the map to move to;
                // afterwards campus is the only map.
                Drive(program, () => Call(props, "scnRemoveLocMapBtn_Click", null, EventArgs.Empty), f =>
                {
                    Get<ComboBox>(f, "locMapCmbBx").SelectedItem = town;
                    Get<ComboBox>(f, "moveToCmbBx").SelectedItem = campus;
                    Get<Button>(f, "okBtn").PerformClick();
                });
                Assert.Same(campus, scenario.GetAllLocationMaps().Cast<LocationMap>().Single());

                // Back in the player the edits are in force.
                Xdo("key ctrl+Tab");
                Until(() => !program.Form.BuilderMode);
                Assert.False(props.Visible);
                Assert.EndsWith("Campus tour", program.Form.Text);
                Assert.Same(library, tracker.CurrentLocation);
            }
        }

        #region helpers

        /// <summary>Adds an action with the list's add link and names it in its edit box.</summary>
        static ZenneNexPCommon.Application.Core.Action AddAction(ActionListPanel list, Location location, string name)
        {
            // The add link appends a new action to the location, which is therefore the last in
            // its list.
            Click(Get<LinkLabel>(list, "addActnLnkLbl"), 10, 5);
            ZenneNexPCommon.Application.Core.Action action = location.Actions().Cast<ZenneNexPCommon.Application.Core.Action>().Last();
            TextBox box = Get<TextBox>(action.ActionView, "editBox");
            box.Text = name;
            // An Enter key press ('\r') commits the typed name.
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(name, action.Name);
            return action;
        }

        /// <summary>An item chosen in a combo cell of the first row, as the user does.</summary>
        static void Choose(DataGridView grid, string column, string text)
        {
            // Works on the first row only; BeginEdit returns true only if editing starts, and for
            // a combo column the editing control is a ComboBox.
            grid.CurrentCell = grid[column, 0];
            Assert.True(grid.BeginEdit(true));
            ComboBox box = (ComboBox)grid.EditingControl;
            // Matches by displayed text through GetItemText; an unknown text gives IndexOf -1,
            // which the next assertion reports with the text.
            box.SelectedIndex = box.Items.Cast<object>().Select(box.GetItemText).ToList().IndexOf(text);
            Assert.True(box.SelectedIndex >= 0, text + " is not offered");
            grid.EndEdit();
        }

        /// <summary>One row of the prerequisite builder, saved.</summary>
        static void Condition(Form builder, string type, string id, string condition, string done)
        {
            // AddNew on the builder's binding source adds the row object, whose fields are then
            // set directly.
            DependsOnCondition row = (DependsOnCondition)Get<BindingSource>(builder, "bsConditions").AddNew();
            row.Type = type;
            row.ObjectName = id;
            row.Condition = condition;
            row.WhatsDone = done;
            // The chained assignment sets operator and both parentheses to "-".
            row.Operator = row.FirstParanthesis = row.LastParanthesis = "-";
            Button ok = Get<Button>(builder, "okBtn");
            // OK is enabled directly before its click, because the row was filled without any grid
            // edits.
            ok.Enabled = true;
            ok.PerformClick();
        }

        /// <summary>Text typed into a box and the box left.</summary>
        static void Type(TextBox box, string text)
        {
            box.Text = text;
            Raise(box, "OnLeave");
        }

        static void Raise(Control control, string onEvent, EventArgs e = null)
        {
            // Calls Control's protected On method of that name through reflection; a null e
            // becomes EventArgs.Empty, and OnKeyPress needs its own KeyPressEventArgs.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e ?? EventArgs.Empty });
        }

        static string Picture(string name)
        {
            // Each call uses a new temporary folder, so repeated names never clash; the picture is
            // a blank 40 by 30 bitmap saved as PNG.
            string file = Path.Combine(Path.GetTempPath(), "gz-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (Bitmap bmp = new Bitmap(40, 30))
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            return file;
        }

        static void MediaLibraryWithOnePicture()
        {
            // Reuses the private static helper of DialogTests through reflection, looked up by its
            // name.
            typeof(DialogTests).GetMethod("MediaLibraryWithOnePicture", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        /// <summary>
        /// Runs trigger and hands the modal window it opens to step (as Program.Drive does); a window the step
        /// leaves open is closed and fails the test.
        /// </summary>
        static void Drive(Program program, System.Action trigger, Action<Form> step)
        {
            // A window still visible with no DialogResult after the step was not answered. It is
            // closed so the modal call returns, and then the test fails.
            Action<Form> checkedStep = f =>
            {
                step(f);
                if (f.Visible && f.DialogResult == DialogResult.None)
                {
                    f.Close();
                    Assert.True(false, f.GetType().Name + " was left open");
                }
            };
            Program.Drive(program, trigger, checkedStep);
        }

        /// <summary>Presses Ctrl+Tab on the display and waits for the builder mode.</summary>
        static Program Builder(Program program)
        {
            // Waits for the switch, since the key reaches the form later through the message loop.
            Xdo("key ctrl+Tab");
            Until(() => program.Form.BuilderMode);
            return program;
        }

        static IEnumerable<Location> Locations(LocationMap map)
        {
            return map.GetAllLocations().Cast<Location>();
        }

        static LocationView View(Location location)
        {
            return (LocationView)location.GetView();
        }

        /// <summary>The brightness on the screen at the middle of a road's first segment.</summary>
        static float Shade(Control map, PointF[] ends)
        {
            using (Bitmap shot = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(shot))
            {
                // Copies the one screen pixel at the segment's midpoint, so it reads what is
                // really shown, whatever view lies over it. GetBrightness gives 0 for black up to
                // 1 for white.
                g.CopyFromScreen(map.PointToScreen(new Point((int)(ends[0].X + ends[1].X) / 2, (int)(ends[0].Y + ends[1].Y) / 2)), Point.Empty, shot.Size);
                return shot.GetPixel(0, 0).GetBrightness();
            }
        }

        static void Tool(MapCreatorEnvCreatorToolSharer tools, string button)
        {
            Get<ToolStripButton>(tools, button).PerformClick();
        }

        /// <summary>
        /// Polls about every 50 ms for up to 5 seconds. The final assertion evaluates the condition
        /// once more, so a timeout fails the test and a late success still passes.
        /// </summary>
        static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Pump(50);
            Assert.True(condition());
        }

        #endregion
    }
}
