using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using ZenneNexPCommon.Application.Gui.DataViews;
using System.Drawing.Imaging;

namespace ZenneNexPCommon.Application.Core
{
    public class Road : ScenarioDataObject
    {
        public const string XMLTag_Name = "road";

        public const string AttribKey_StartLocID = "startLocID";
        public const string AttribKey_EndLocID   = "endLocID";
        public const string AttribKey_Distance   = "distance";

        /// <summary>
        /// Tolerance for selecting a kink (or node), in pixels
        /// Represents the area around the node that you can click
        /// </summary>
        public const int KINK_SELECT_THRESHOLD = 6;

        public static string[] AttribKeys =
		{
			AttribKey_StartLocID,
			AttribKey_EndLocID,
			AttribKey_Distance
		};


        #region Properties

        public string EndLocationId
        {
            set { this.Attributes[AttribKey_EndLocID] = value;  }
            get { 
                if(null == this.Attributes[AttribKey_EndLocID]) {
                    this.Attributes[AttribKey_EndLocID] = "";
                }
                return this.Attributes[AttribKey_EndLocID].ToString(); 
            }
        }

        public string StartLocationId
        {
            set { this.Attributes[AttribKey_StartLocID] = value; }
            get {
                if(null == this.Attributes[AttribKey_StartLocID]) {
                    this.Attributes[AttribKey_StartLocID] = "";
                }
                return this.Attributes[AttribKey_StartLocID].ToString();
            }
        }

        public bool MovingPoint
        {
            get
            {
                grabbedPointIndex = 0;
                return movingPoint;
            }
            set
            {
                grabbedPointIndex = 0;
                movingPoint = value;
            }
        }

        public bool Removing
        {
            get
            {
                grabbedPointIndex = 0;
                return removing;
            }
            set
            {
                grabbedPointIndex = 0;
                removing = value;
            }
        }

		public ArrayList adjoiningRoads = new ArrayList();

        #endregion Properties

        #region Fields

		// Kink stuff
		public int Distance;
		public System.Drawing.Drawing2D.GraphicsPath Path = null;
        #region Data that's used for Diseminate
		public object Start = null;
		public object End = null;
		private ArrayList Kinks = new ArrayList();
        #endregion

        public System.Drawing.Point selectedKink = Point.Empty;
        private bool movingPoint = false;
        private bool removing = false;
        private Rectangle prevSelectedKinkRect = Rectangle.Empty;

        private int grabbedPointIndex = 0;

        private RoadView roadView;

        #endregion Fields


        #region Methods

        #region Constructors

        /// <summary>
        /// Construct a road between 2 graphic points
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="roadPath"></param>
        public Road(ScenarioDataObject start, ScenarioDataObject end, System.Drawing.Drawing2D.GraphicsPath roadPath)
        {
			// keeping the original information for future reference
			this.Start = start;
            this.Attributes.Add(AttribKey_StartLocID, start.UniqueID);
			this.End = end;
            this.Attributes.Add(AttribKey_EndLocID, end.UniqueID);
			this.Path = roadPath;
            this.Attributes.Add(AttribKey_Distance, "0");
            roadView = new RoadView(this);
            roadView.EvalRegion();
        }

        /// <summary>
        /// Construct a road based on a set of attributes
        /// </summary>
        public Road(Hashtable attribs)
            : base(attribs)
        {
            roadView = new RoadView(this);
            this.Distance = int.Parse(attribs[AttribKey_Distance].ToString());
        }

        #endregion

		public void AddPoint(int x, int y, bool moveAfter)
		{
            // AddPoint works on a copy of the path points; the road changes only when updateRoad
            // installs a rebuilt path, so returning early leaves it as it was.
            PointF[] pts = Path.PathPoints.Clone() as PointF[];

            // use a fat Pen to represent line thickness
            System.Drawing.Pen fatPen = new Pen(System.Drawing.Color.Black, 6f);

            // Attempt to add the new point to the road
            // we need to check if it's actually close to any part of the road, so yeah
            for (int i = 1; i < pts.Length; i++)
            {
                PointF newPt = new PointF(x, y);

                // first off, if we match a current point, abort. Crappy - shouldn't happen, but does
                if (newPt.Equals(pts[i]) || pts[i].Equals(pts[i - 1]))
                    return;

                System.Drawing.Drawing2D.GraphicsPath lineSegment = new System.Drawing.Drawing2D.GraphicsPath();
                // paint a line, and check if the point we're during this intersects
                try
                {
                    lineSegment.AddLine(pts[i - 1], pts[i]);
                    // Widening by the 6-pixel pen turns the segment into a thin outline about 3
                    // pixels either side of the line. That outline is what the click is tested
                    // against.
                    lineSegment.Widen(fatPen);
                    // libgdiplus (Mono) does not widen paths: the same outline is built by hand.
                    if (lineSegment.PointCount < 4)
                    {
                        lineSegment.Reset();
                        lineSegment.AddPolygon(Band(pts[i - 1], pts[i], 3));
                    }
                }
                catch (OutOfMemoryException oe)
                {
                    Debug.WriteLine(oe.StackTrace);
                    Debug.WriteLine("x = " + x + " y = " + y + " p1 = " + pts[i] + " p2 = " + pts[i - 1]);
                    return;
                }
                // The test below uses the first four points of the widened outline as the corners
                // of the quadrilateral around the segment.
                PointF[] corners = {lineSegment.PathPoints[0], 
                                       lineSegment.PathPoints[1], 
                                       lineSegment.PathPoints[2], 
                                       lineSegment.PathPoints[3]};
                RectangleF lineRect = lineSegment.GetBounds();

                // first off, does the point we want to check intersect the bounding rect?
                if (x > lineRect.Left && x < lineRect.Right && y > lineRect.Top && y < lineRect.Bottom)
                {
                    // next, we count the number of times a ray cast along x = c intersects
                    // if it's odd, we need to insert a point
                    int counter = 0;
                    // For a vertical or horizontal segment the bounding-box test is taken as
                    // enough, because the widened shape fills its bounds. Forcing the count to 1
                    // here also avoids a zero dx in the slope below.
                    if (pts[i - 1].X - pts[i].X == 0 || pts[i - 1].Y - pts[i].Y == 0)
                    {
                        counter++;
                    }
                    else
                    {
                        for (int j = 1; j <= 4; j++)
                        {
                            // Each corner edge j-1 to j%4 is written as y = m*x + q. Edges where
                            // the line lies above the click, with x strictly inside the edge's
                            // span, are counted. For example, with corners (0,0) and (10,10), m =
                            // 1 and q = 0, so a click at (5,3) counts because 5 > 3.
                            float dy = corners[j % 4].Y - corners[j - 1].Y;
                            float dx = corners[j % 4].X - corners[j - 1].X;
                            float m = dy / dx;
                            float q = -(m * corners[j - 1].X) + corners[j - 1].Y;

                            if (((m * x) + q) > y && 
                                    ((dx > 0 && x > corners[j - 1].X && x < corners[j % 4].X )
                                    || (dx < 0 && x < corners[j - 1].X && x > corners[j % 4].X)))
                                counter++;
                        }
                    }
                    // An odd crossing count means the click is inside the widened segment.
                    if (counter % 2 == 1)
                    {
                        PointF[] newPts = new PointF[pts.Length + 1];
                        int newIndex = 0;
                        foreach (PointF pt in pts)
                        {
                            newPts[newIndex++] = pt;
                            // The new point is placed straight after the first point equal to
                            // pts[i-1], which puts it between the two ends of the segment that was
                            // hit.
                            if (pt == pts[i - 1])
                                newPts[newIndex++] = new PointF(x, y);
                            pts = newPts;
                        }
                        // Once the road is rebuilt, the new point is passed through AssessMove, so
                        // it can be grabbed at once when moveAfter is true.
                        updateRoad(pts);

                        // this is perhaps a bit crappy..
                        this.MovingPoint = moveAfter;
                        this.AssessMove(x, y);
                        return;
                    }
                }
            }
		}

		/// <summary>
		/// The outline that widening the segment a-b by a pen of twice halfWidth gives (libgdiplus, under Mono,
		/// does not widen paths).
		/// </summary>
		internal static PointF[] Band(PointF a, PointF b, float halfWidth)
		{
			float len = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
			float nx = len == 0 ? 0 : (a.Y - b.Y) * halfWidth / len, ny = len == 0 ? halfWidth : (b.X - a.X) * halfWidth / len;
			return new PointF[] { new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny), new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) };
		}

		/// <summary>
		/// AssessMove handles a mouse position. With MovingPoint set it drags the kink under the
		/// cursor. With Removing set it deletes that kink, or deletes the whole road if no kink is
		/// hit. Otherwise it highlights the kink.
		/// </summary>
		public void AssessMove(int x, int y)
		{			
			selectedKink = Point.Empty;
            PointF[] pts = Path.PathPoints.Clone() as PointF[];
			// Only the inner points are tested, so the two ends at the locations can never be
			// grabbed. That is also why grabbedPointIndex 0 can mean "nothing grabbed".
			for(int i = 1; i < pts.Length - 1; i++)
			{
				// if we are hitting a kink, then do something
				if(x > pts[i].X - KINK_SELECT_THRESHOLD && x < pts[i].X + KINK_SELECT_THRESHOLD &&
					y > pts[i].Y - KINK_SELECT_THRESHOLD && y < pts[i].Y + KINK_SELECT_THRESHOLD)
				{
                    if (movingPoint || removing)
                    {
                        grabbedPointIndex = i;
                    }
                    else
                    {
                        selectedKink = new Point((int) pts[i].X, (int) pts[i].Y);

                        // outline the road
                        Rectangle redrawRect = new Rectangle(selectedKink.X - KINK_SELECT_THRESHOLD - 1,
                            selectedKink.Y - KINK_SELECT_THRESHOLD - 1,
                            (KINK_SELECT_THRESHOLD * 2) + 2,
                            (KINK_SELECT_THRESHOLD * 2) + 2);
                        roadView.Invalidate(redrawRect);
                        // we need to unhighlight the previous selected kink road
                        roadView.Invalidate(prevSelectedKinkRect);
                        prevSelectedKinkRect = redrawRect;
                    }
                }
			}

            // grabbedPointIndex is reset to 0 by every get and set of MovingPoint and Removing.
            // Reading those properties between a hit and this check would therefore cancel the
            // grab.
            if (grabbedPointIndex != 0)
            {
                if (movingPoint)
                {
                    pts[grabbedPointIndex].X = x;
                    pts[grabbedPointIndex].Y = y;
                }
                else if (removing)
                {
                    PointF[] newPts = new PointF[pts.Length - 1];
                    int newIndex = 0;
                    int oldIndex = 0;
                    foreach (PointF pt in pts)
                    {
                        // Points are removed by position, so only the grabbed kink is
                        // dropped. The new array is sized for exactly one removal.
                        if (oldIndex++ != grabbedPointIndex)
                            newPts[newIndex++] = pt;
                    }
                    pts = newPts;
                    // Removal covers one kink only: the mode is switched off after each deletion.
                    Removing = false;
                }
                updateRoad(pts);
            }
            else if (removing)
            {
                // unlink with locations
                // delete this road.
                // destroy this road - don't just call the dispose, as this means connecting classes in particular still
                // have references to this. Also need to remove the Road from the appropriate locations.
                this.roadView.Dispose();
                (Start as Location).Roads.Remove(this);
                (End as Location).Roads.Remove(this);
            }

            // When the cursor has left every kink, the last highlighted rectangle is repainted
            // once and then forgotten.
            if (selectedKink == Point.Empty && prevSelectedKinkRect != Rectangle.Empty)
            {
                roadView.Invalidate(prevSelectedKinkRect);
                prevSelectedKinkRect = Rectangle.Empty;
            }
		}

		/// <summary>
		/// Build rebuilds the path from the two location centres and the RoadKinks collected by
		/// Assimilate. Both ends must be Locations that have views.
		/// </summary>
		public void Build(ScenarioDataObject start, ScenarioDataObject end)
		{
			// this method is designed to do a null construction of a road, and will be used construct via XmlSerialisation
			Start = start;
			End = end;

			LocationView startView = (start as Location).GetView() as LocationView;
			LocationView endView = (end as Location).GetView() as LocationView;

			System.Drawing.Drawing2D.GraphicsPath grfPath = new System.Drawing.Drawing2D.GraphicsPath();
			if (Kinks.Count > 0)
			{
				Point[] pts = new Point[Kinks.Count];
				for (int i = 0; i < Kinks.Count; i ++)
				{
					pts[i] = (Kinks[i] as RoadKink).GetPoint();
				}
				// The kinks are joined in the order they were assimilated, between the start
				// centre and the end centre.
				grfPath.AddLine(startView.GetCenter(), pts[0]);
				grfPath.AddLines(pts);
				grfPath.AddLine(pts[Kinks.Count - 1], endView.GetCenter());
			}
			else
				grfPath.AddLine(startView.GetCenter(), endView.GetCenter());
			this.Path = grfPath;
			roadView.EvalRegion();
		}

        /// <summary>
        /// GetDestinations collects the Locations at both ends. When an end is itself a Road, the
        /// search recurses into it; an end that is neither adds nothing.
        /// </summary>
        public ArrayList GetDestinations()
        {
            ArrayList points = new ArrayList();
            Location l = Start as Location;
            Road r;

            if (l != null)
            {
                points.Add(l);
            }
            else
            {
                r = Start as Road;
                if (r != null)
                {
                    points.AddRange(r.GetDestinations());
                }
            }

            l = End as Location;
            if (l != null)
            {
                points.Add(l);
            }
            else
            {
                r = End as Road;
                if (r != null)
                {
                    points.AddRange(r.GetDestinations());
                }
            }

            return points;
        }

        /// <summary>
        /// Repositions the nodes on a Road that are associated with a particular Location.
        /// </summary>
        public void RepositionEndPoint(Location endPoint)
        {
            PointF[] pts = Path.PathPoints.Clone() as PointF[];
            int foundLocation;
            // The start location maps to the first path point and the end location to the last.
            // Any other location throws.
            if (endPoint == Start)
                foundLocation = 0;
            else if (endPoint == End)
                foundLocation = pts.Length - 1;
            else
                throw new Exception("Tried to RepositionEndPoint with unrelated Location");

            pts[foundLocation].X = endPoint.GetView().GetCenter().X;
            pts[foundLocation].Y = endPoint.GetView().GetCenter().Y;

            // Painting is switched off while the path is rebuilt, so moving a location does not
            // flash the road's highlight.
            roadView.PaintRoad = false;
            updateRoad(pts);
            roadView.PaintRoad = true;
        }

        /// <summary>
        /// Returns the road's visual representation
        /// </summary>
        /// <returns>GraphicsRoad</returns>
        public RoadView GetView()
        {
            return roadView;
        }

        #region Private methods

        /// <summary>
        /// Updates the road with new points - adds new points if required
        /// </summary>
        /// <param name="pts"></param>
        private void updateRoad(PointF[] pts)
		{
            // The path is replaced instead of edited, and the view's region is then recalculated
            // from it.
            Path = new GraphicsPath();
            Path.AddLines(pts);

            roadView.EvalRegion();
            // The road is painted once in the highlight colour, then the back colour goes back to
            // white.
            roadView.BackColor = roadView.HighlightColor;
            roadView.Update();
            roadView.BackColor = Color.White;
		}

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach(Road road in adjoiningRoads)
                    road.Dispose(disposing);
            }

            roadView.Dispose();
        }

        #endregion

        #endregion Methods

        #region SVM Methods

        public override void Assimilate(ScenarioDataObject obj)
        {
            if (obj is RoadKink) Kinks.Add(obj);
            else base.Assimilate(obj);
        }

        public override ArrayList Diseminate()
        {
            ArrayList returnObj = base.Diseminate();
            // A road never built (its map not shown yet) still holds the kinks it was loaded with.
            if (null == Path) { returnObj.AddRange(Kinks); return returnObj; }
            // Only the inner path points are written out as RoadKinks. The ends come from the
            // start and end locations when Build runs.
            for (int i = 1; i < Path.PathPoints.Length - 1; i++)
                returnObj.Add(new RoadKink(Path.PathPoints[i]));
            return returnObj;
        }
        #endregion

    }

}
