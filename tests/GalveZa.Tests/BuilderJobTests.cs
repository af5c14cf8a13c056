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
using Path = System.IO.Path;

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
            using (Program program = new Program())
            {
                Assert.False(program.Form.BuilderMode);
                Builder(program);
                Assert.True(program.Get<Form>("propViewerForm").Visible);
                Assert.True(program.Get<MenuItem>("showPropPnlMnuItm").Enabled);

                Xdo("key ctrl+Tab");
                Until(() => !program.Form.BuilderMode);
                Assert.False(program.Get<Form>("propViewerForm").Visible);
                Assert.False(program.Get<MenuItem>("saveScenMenuItem").Visible);
            }
        }

        [Fact]
        public void MapAddsMovesAndRemovesLocationsAndRoadsWithBends()
        {
            using (Program program = Builder(new Program()))
            {
                MapCreatorEnvCreatorToolSharer tools = program.Get<MapCreatorEnvCreatorToolSharer>("mapCreatorEnvCreatorToolSharer1");
                Control map = Field<Control>(tools.mapCreator1, "drawingPanel");
                LocationMap locMap = program.App.ScenarioTracker.CurrentLocationMap;

                Tool(tools, "addToolBtn");
                Click(map, 80, 60);
                Click(map, 300, 150);
                Location gate = Locations(locMap).Single(l => l.Position.X < 150), library = Locations(locMap).Single(l => l.Position.X > 150);
                Assert.Equal(2, locMap.LocationCount);
                Assert.Same(library, program.App.ScenarioTracker.CurrentLocation);

                // A road: a click on one location, one on empty ground (a bend), one on the other location.
                Click(View(gate), 30, 30);
                Click(map, 200, 40);
                Click(View(library), 30, 30);
                Road road = locMap.GetAllRoads().Cast<Road>().Single();
                Assert.Equal(3, road.Path.PointCount);
                // A click on the road adds a second bend.
                PointF[] pts = road.Path.PathPoints;
                Click(road.GetView(), (int)((pts[1].X + pts[2].X) / 2), (int)((pts[1].Y + pts[2].Y) / 2));
                Assert.Equal(4, road.Path.PointCount);

                Tool(tools, "moveToolBtn");
                Point before = gate.Position;
                Xdo(Drag(View(gate), new Point(30, 30), new Point(60, 70)));
                Assert.Equal(new Point(before.X + 30, before.Y + 40), gate.Position);
                PointF bend = road.Path.PathPoints[1];
                Xdo(Drag(road.GetView(), Point.Round(bend), new Point((int)bend.X + 20, (int)bend.Y + 30)));
                Assert.Equal(new PointF(bend.X + 20, bend.Y + 30), road.Path.PathPoints[1]);

                // The remove tool takes a bend away, and then the road.
                Tool(tools, "removeToolBtn");
                Click(road.GetView(), (int)bend.X + 20, (int)bend.Y + 30);
                Assert.Equal(3, road.Path.PointCount);
                Click(road.GetView(), 5, 5);
                Assert.Empty(gate.Roads);
                Assert.Empty(library.Roads);

                Tool(tools, "selectToolBtn");
                Click(View(gate), 30, 30);
                Assert.Same(gate, program.App.ScenarioTracker.CurrentLocation);

                program.Answers.Enqueue("Yes");
                Tool(tools, "removeToolBtn");
                Click(View(library), 30, 30);
                Assert.Same(gate, Locations(locMap).Single());
            }
        }

        #region helpers

        /// <summary>Presses Ctrl+Tab on the display and waits for the builder mode.</summary>
        static Program Builder(Program program)
        {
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

        static void Tool(MapCreatorEnvCreatorToolSharer tools, string button)
        {
            Field<ToolStripButton>(tools, button).PerformClick();
        }

        /// <summary>A mouse click at a point of a control, made on the X display.</summary>
        static void Click(Control control, int x, int y, int button = 1)
        {
            Point p = control.PointToScreen(new Point(x, y));
            Xdo(string.Format("mousemove {0} {1} click {2}", p.X, p.Y, button));
        }

        static string Drag(Control control, Point from, Point to)
        {
            Point a = control.PointToScreen(from), b = control.PointToScreen(to);
            return string.Format("mousemove {0} {1} mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.2 mousemove {4} {5} sleep 0.2 mouseup 1",
                a.X, a.Y, a.X + 1, a.Y + 1, b.X, b.Y);
        }

        /// <summary>Runs xdotool on the display and lets the program handle what it sent.</summary>
        static void Xdo(string args)
        {
            using (Process xdo = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                while (!xdo.HasExited)
                    Pump(20);
            }
            Pump(300);
        }

        static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Pump(50);
            Assert.True(condition());
        }

        static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        #endregion
    }
}
