/*
 * A user control that draws one road's path and shapes its own window region to a band around that
 * path, so only the road's strip of the control is painted and takes mouse input. Painting is
 * split into handlers that are attached and detached at run time: PaintRoad toggles the line
 * itself, and Highlight toggles red markers on each path point. The constructor turns the line on
 * but does not shape the region; EvalRegion does that, and LineWidth calls it on every set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
    public class RoadView : System.Windows.Forms.UserControl
    {
        //Road Object containing I/O for Scenario.xml

        private Road roadData;
        
        /// <summary>
        /// Becomes ForeColor while Highlight is on, and Road_Paint strokes in ForeColor, so this is
        /// the colour of the highlighted line.
        /// </summary>
        public Color HighlightColor = Color.Red;

        private bool paintRoad = false;

        /// <summary>
        /// Write-only. Turning it off restores LineColour, detaches the marker painter and repaints
        /// at once so the markers vanish.
        /// </summary>
        public bool Highlight
        {
            set
            {
                if (value)
                {
                    ForeColor = HighlightColor;
                    Paint += new PaintEventHandler(RoadPoints_Paint);
                }
                else
                {
                    ForeColor = _lineColour;
                    Paint -= new PaintEventHandler(RoadPoints_Paint);
                    this.Refresh();
                }
            }
        }

        public const LineJoin RoadJoinMode = LineJoin.Round;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Road GetData() { return roadData; }
        private Color _lineColour = Color.Black;

        /// <summary>
        /// Also writes ForeColor, so setting it while highlighted replaces the highlight colour on
        /// the line.
        /// </summary>
        public Color LineColour
        {
            get { return this._lineColour; }
            set { this._lineColour = value;
            ForeColor = _lineColour;
            }
        }

        private int _lineWidth = 3;


        /// <summary>
        /// The region band is two pixels wider than this width, so the region is rebuilt on every
        /// set.
        /// </summary>
        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; 
            EvalRegion();
            }
        }

        public RoadView(Road rdData)
        {
            InitializeComponent();
            
             SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.roadData = rdData;
            this.BackColor = Color.White;
            // paintRoad starts false, so this passes the setter's guard and attaches Road_Paint.
            this.PaintRoad = true;
        }

        public void EvalRegion()
        {
            // Widening works on a clone so the road's own path, which Road_Paint strokes, stays a
            // thin line. With the default width 3 the band is 5 wide, 2.5 each side of the centre
            // against the stroke's 1.5, leaving a one-pixel margin.
            GraphicsPath g = roadData.Path.Clone() as GraphicsPath;
            Pen p = new Pen(Color.Black, _lineWidth + 2);
            g.Widen(p);
            // libgdiplus (Mono) does not widen paths: each segment's band is added by hand.
            if (g.PointCount == roadData.Path.PointCount)
            {
                // An unchanged point count marks a path that Widen left alone; it is rebuilt from
                // one polygon per segment, and Winding fill makes the polygons that overlap at
                // joints add up instead of cancelling into holes.
                PointF[] pts = roadData.Path.PathPoints;
                g.Reset();
                g.FillMode = FillMode.Winding;
                for (int i = 1; i < pts.Length; i++)
                    g.AddPolygon(Road.Band(pts[i - 1], pts[i], p.Width / 2));
            }

            // Interior points get a 12×12 circle centred on them, the same size as the markers
            // RoadPoints_Paint draws.
            for (int i = 1; i < roadData.Path.PathPoints.Length - 1; i++)
            {
                g.AddEllipse(roadData.Path.PathPoints[i].X - 6, roadData.Path.PathPoints[i].Y - 6, 12, 12);
            }

            Region = new Region(g);
            // Under Mono the views in front show this road through the map's painting: they are redrawn too.
            if (Parent != null) Parent.Invalidate(true);
        }

        private void Road_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Pen p = new Pen(ForeColor, _lineWidth);
            p.LineJoin = RoadJoinMode;

            e.Graphics.DrawPath(p, roadData.Path);
        }

        /// <summary>
        /// The state check keeps Road_Paint attached at most once through this property, since a
        /// second += would run it twice per paint.
        /// </summary>
        public bool PaintRoad
        {
            get { return paintRoad; }
            set
            {
                if (value && !paintRoad)
                {
                    paintRoad = value;
                    Paint += new PaintEventHandler(Road_Paint);
                }
                else if (!value && paintRoad)
                {
                    paintRoad = value;
                    Paint -= new PaintEventHandler(Road_Paint);
                }
            }
        }

        private void RoadPoints_Paint(object sender, PaintEventArgs e)
        {
            foreach (PointF p in roadData.Path.PathPoints)
            {
                RectangleF rdKink = new RectangleF(p.X - 6, p.Y - 6, 12, 12);
                e.Graphics.FillEllipse(Brushes.Red, rdKink);
            }

            // A selectedKink equal to Point.Empty counts as no selection; otherwise its dot is
            // filled black over the red one drawn in the loop.
            if (roadData.selectedKink != Point.Empty)
            {
                Rectangle rdKinkSelected = new Rectangle(roadData.selectedKink.X - 6, roadData.selectedKink.Y - 6, 12, 12);
                e.Graphics.FillEllipse(Brushes.Black, rdKinkSelected);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
