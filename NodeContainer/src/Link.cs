/*
 * Models a drawn link as a polyline of float vertices, with display style, selection state and XML
 * save and load. Hit testing works on these vertices: Contains measures the distance from a point
 * to each segment, GetVertexAtPoint and Select look for a vertex within selRadius, and AddVertex
 * splits the segment under the mouse. Selection has two layers: Selected marks the clicked link
 * and at most one vertex, while Grouped marks links moved together and also reads true for the
 * selected one. DragLink only draws an XOR preview of a move; the vertices change through Move.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using IDS;
using System.Windows.Forms;

namespace NodeContainer
{
    [Serializable]
    public class Link
    {
        /// <summary>
        /// Shared counter for IDs; MakeNewID pre-increments it, so the first link gets ID 1 and
        /// every constructor call consumes a number.
        /// </summary>
        public static int nextID = 0;
        /// <summary>
        /// Hit-test tolerance in pixels, used by every proximity check below.
        /// </summary>
        public static int selRadius = 5;
        public int ID;
        public List<PointF> vertexList = new List<PointF>();
        public Color color = Color.Black;
        public int width = 2;
        /// <summary>
        /// Index into vertexList of the selected vertex, or -1 for none.
        /// </summary>
        private int selectedVert = -1;
        /// <summary>
        /// Screen points of the XOR preview currently on screen; null when none is drawn.
        /// </summary>
        protected List<Point> dragPoints;
        bool selected, grouped;
        public DashStyle dashStyle;
        public bool useCurves;
        public bool override_defaults;

        public static int MakeNewID()
        {
            return ++nextID;
        }
        public Link(int x, int y)
        {
            // The default link is a 50-pixel diagonal centred on the given point, e.g. (100,100)
            // gives vertices (75,75) and (125,125).
            vertexList.Add(new Point(x - 25, y - 25));
            vertexList.Add(new Point(x + 25, y + 25));
            ID = MakeNewID();
        }
        public Link(PointF up, PointF down)
        {
            vertexList.Add(up);
            vertexList.Add(down);
            ID = MakeNewID();
        }
        /// <summary>
        /// Returns the enclosing rectangle of this link 
        /// </summary>
        /// <returns></returns>
        public Rectangle GetBoundingBox()
        {
            // Extremes start at the opposite limits so the first vertex sets them.
            int minX = Int32.MaxValue;
            int minY = Int32.MaxValue;
            int maxX = Int32.MinValue;
            int maxY = Int32.MinValue;
            
            foreach (PointF pf in vertexList)
            {
                // Minimums are cast to int and maximums rounded up with Ceiling so the box covers
                // fractional coordinates: vertices (1.5,2.2) and (4.1,3.0) give a rectangle at
                // (1,2) of size 4 by 1.
                minX = Math.Min(minX, (int)pf.X);
                maxX = Math.Max(maxX, (int)Math.Ceiling(pf.X));
                minY = Math.Min(minY, (int) pf.Y);
                maxY = Math.Max(maxY, (int)Math.Ceiling(pf.Y));
            }
            Rectangle rc = new Rectangle(minX, minY, maxX - minX, maxY - minY);
            return rc;
        }

        public bool IsFreeLink()
        {
            // Free links are those that aren't NodeLinks, i.e. not tied to nodes.
            return ! (this is NodeLink);
        }


        #region properties
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // Deselecting also drops the vertex selection, so SelectedVert cannot outlive the
                // link selection.
                if (!selected) selectedVert = -1;
            }
        }

        public bool Grouped
        {
            // A selected link always counts as grouped, even when the grouped field is false.
            get { return grouped || Selected; }
            set { grouped = value; }
        }

        public PointF SelectedVert
        {
            get
            {
                if (selectedVert >= 0)
                    return vertexList[selectedVert];
                // PointF.Empty signals that no vertex is selected; callers compare against it.
                return PointF.Empty;
            }
            set
            {
                // Setting requires a selected vertex; otherwise an exception is thrown.
                if (selectedVert >= 0)
                    vertexList[selectedVert] = value;
                else throw new Exception("No vertex selected.");
            }
        }

        public int SelectedVertIndex { get { return selectedVert; } }


        #endregion
        #region Save/Load
        public virtual void SaveState(IDSXmlTextWriter writer)
        {
            // Element order here must match the reads in LoadState.
            writer.WriteStartElement("Link");	// xml parent
            writer.SetElementVal("ID", ID);
            writer.SetElementVal("Selected", Selected);
            writer.SetElementVal("Grouped", Grouped);
            writer.WriteStartElement("VertexList");	// xml parent
            foreach (PointF p in vertexList)
            {
                writer.WriteStartElement("Vertex");	// xml parent
                writer.SetElementVal("X", p.X);
                writer.SetElementVal("Y", p.Y);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            // Color is stored as its 32-bit ARGB integer and DashStyle as its enum value, restored
            // by FromArgb and a cast.
            writer.SetElementVal("Color", color.ToArgb());
            writer.SetElementVal("DashStyle", (int)dashStyle);
            writer.SetElementVal("UseCurves", useCurves);
            writer.SetElementVal("Width", width);
            writer.SetElementVal("OverrideDefaults", override_defaults);
            writer.WriteEndElement();
        }
        public virtual bool LoadState(IDSXmlNav nav)
        {
            // Returns false, leaving every field unchanged, when there is no Link child at the
            // current position.
            if (nav.MoveToChild("Link"))
            {
                ID = nav.GetElementValInt("ID");
                Selected = nav.GetElementValBool("Selected");
                Grouped = nav.GetElementValBool("Grouped");
                if (nav.MoveToChild("VertexList"))
                {
                    // Existing vertices, such as the constructor's defaults, are replaced only
                    // when a VertexList element exists.
                    vertexList.Clear();
                    while (nav.MoveToChild("Vertex"))
                    {
                        float x = nav.GetElementValFloat("X");
                        float y = nav.GetElementValFloat("Y");
                        vertexList.Add(new PointF(x, y));
                        // The Vertex just read is deleted from the navigated document, so the next
                        // MoveToChild("Vertex") cannot find it again.
                        nav.Nav.DeleteSelf();
                    }
                    nav.MoveToParent();
                }
                color = Color.FromArgb(nav.GetElementValInt("Color"));
                dashStyle = (DashStyle)nav.GetElementValInt("DashStyle");
                useCurves = nav.GetElementValBool("UseCurves");
                width = nav.GetElementValInt("Width");
                override_defaults = nav.GetElementValBool("OverrideDefaults");
                nav.MoveToParent();
                return true;
            }
            return false;
        }
        public static Link Make(IDSXmlNav nav)
        {
            // The temporary (0,0) link still takes a fresh number from nextID, which LoadState
            // then overwrites with the saved ID.
            Link l = new Link(0, 0);
            if (l.LoadState(nav))
                return l;
            return null;
        }
        #endregion

        #region point operations
        public void AddVertex(PointF mouse_pt)
        {
            // Only interior projections count, because CalcDistance returns -1 when the mouse lies
            // beyond a segment's ends; the point is inserted after the first matching segment's
            // start, and nothing is added when no segment is within selRadius.
            for (int i = 0; i < vertexList.Count - 1; i++)
            {
                float dist = CalcDistance(vertexList[i], vertexList[i + 1], mouse_pt);
                if (dist < selRadius && dist >= 0)
                {
                    vertexList.Insert(i + 1, mouse_pt);
                    return;
                }
            }
        }
        internal void Select(Point point)
        {
            Selected = true;
            selectedVert = -1;
            // No break, so when several vertices are within selRadius the last one wins; if none
            // is, the link is selected with no vertex.
            for (int i = 0; i < vertexList.Count; i++)
            {
                if (CalcDistance(vertexList[i], point) < selRadius)
                {
                    selectedVert = i;
                }
            }

        }
        internal void Select(int selectedVertexIndex)
        {
            Selected = true;
            // The index is taken as given, with no range check against vertexList.
            selectedVert = selectedVertexIndex;
        }
        public virtual void Move(PointF offset)
        {
            for (int i = 0; i < vertexList.Count; i++)
            {
                // PointF is a struct, so the changed copy must be written back for the move to
                // take effect.
                PointF p = vertexList[i];
                p.X += offset.X;
                p.Y += offset.Y;
                vertexList[i] = p;
            }
        }
        public virtual bool IntersectsWith(Rectangle rc)
        {
            foreach (PointF pf in vertexList)
            {
                // Only vertices are tested, truncated to whole pixels; a segment that crosses rc
                // with both ends outside gives false.
                Point p = new Point((int)pf.X, (int)pf.Y);
                if (rc.Contains(p)) return true;
            }
            return false;
        }
        internal void DeleteSelectedVertex()
        {
            if (SelectedVertIndex >= 0)
            {
                vertexList.RemoveAt(SelectedVertIndex);
                // The index is reset because it would otherwise point at a different vertex or
                // past the end.
                selectedVert = -1;
            }
        }
        #endregion
        #region drag and drop
        internal virtual void DragLink(Point offset, bool commit, Panel DA)
        {
            // XOR old lines
            if (dragPoints != null)
            {
                // Drawing a reversible line twice restores the screen, so redrawing the previous
                // preview erases it.
                for (int i = 0; i < dragPoints.Count - 1; i++)
                {
                    ControlPaint.DrawReversibleLine(dragPoints[i],
                        dragPoints[i + 1], Color.Black);
                }
            }
            // make new points list, offset
            dragPoints = new List<Point>();
            foreach (PointF p in vertexList)
            {
                // Vertices are in drawing-area coordinates while DrawReversibleLine works in
                // screen coordinates, hence the conversion before the drag offset is added.
                Point op = DA.PointToScreen(new Point((int)p.X, (int)p.Y));
                op.Offset(offset);
                dragPoints.Add(op);
            }
            // depending on commit, do something
            if (commit)
            {
                // On commit the old preview is already erased and no new one is drawn; clearing
                // the list makes the next drag start without erasing anything. The vertices
                // themselves are not moved here.
                dragPoints = null;
            }
            else
            {	// draw new lines
                for (int i = 0; i < dragPoints.Count - 1; i++)
                {
                    ControlPaint.DrawReversibleLine(dragPoints[i],
                        dragPoints[i + 1], Color.Black);
                }
            }
        }

        /// <summary>
        /// VIRTUAL because Link and NodeLink need different behavior here.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public virtual int GetVertexAtPoint(Point point)
        {
            int index = -1;

            for (int i = 0; i < vertexList.Count; i++)
            {
                // Unlike Select(Point), this returns the first vertex within selRadius, or -1 when
                // none is.
                float dist = Magnitude(vertexList[i], point);
                if (dist < selRadius && dist >= 0)
                { index = i; break; }
            }
            return index;
        }

        #endregion
        #region Calculate distance from a limb to a point
        /// <summary>
        /// Distance marks how close your point has to be to the link before selection is established.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Contains(Point point)
        {
            // A point near a vertex but outside both adjacent segments' projections is not
            // matched, e.g. (12,-1) against segments (0,0)-(10,0) and (10,0)-(10,10), where the
            // fractions are 1.2 and -0.1.
            for (int i = 0; i < vertexList.Count - 1; i++)
            {
                float dist = CalcDistance(vertexList[i], vertexList[i + 1], point);
                if (dist < selRadius && dist >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static float CalcDistance(PointF line_start, PointF line_end, PointF point)
        {
            // The length of a line.
            float lineLength = Magnitude(line_end, line_start);
            // This is the projection of the point onto the segment as a fraction of its length:
            // for start (0,0), end (10,0) and point (4,3) it is 40/100 = 0.4, the foot is (4,0)
            // and the result is 3.
            float pctOfPointOnLine = ((point.X - line_start.X) * (line_end.X - line_start.X) +
                (point.Y - line_start.Y) * (line_end.Y - line_start.Y)) / (lineLength * lineLength);
            // Beyond either end, e.g. point (12,1) with fraction 1.2, -1 means "not beside this
            // segment". A zero-length segment divides 0 by 0, giving NaN, which fails every
            // caller's < selRadius test.
            if (pctOfPointOnLine < 0.0 || pctOfPointOnLine > 1) return -1;
            float onLineX = line_start.X + pctOfPointOnLine * (line_end.X - line_start.X);
            float onLineY = line_start.Y + pctOfPointOnLine * (line_end.Y - line_start.Y);
            return Magnitude(point, new PointF(onLineX, onLineY));
        }

        public static float Magnitude(PointF Point1, PointF Point2)
        {
            float dx = Point2.X - Point1.X;
            float dy = Point2.Y - Point1.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static float CalcDistance(PointF p1, Point p2)
        {
            // Same Euclidean distance as Magnitude, taking an integer Point as the second
            // argument.
            return (float)Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        #endregion
    }
}
