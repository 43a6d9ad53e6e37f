using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using System.Xml;

namespace NodeContainer
{
  /// <summary>
  /// Links can connect nodes in a node network.
  /// They can have 0 or more vertices between the nodes.
  /// Links can be dragged.
  /// There are several methods which must be overridden
  /// in Node and all its children.
  /// This is so the actions below "work".
  /// 
  /// LoadState()       RELOAD A PREVIOUSLY-SAVED STATE INTO THE OBJECT
  /// Move()            MOVE THE WHOLE LINK TO A NEW LOCATION RELATIVE TO OTHER LINKS
  /// GetVertexAtPoint()CALLED TO SEE WHICH POINT INTERSECTS WITH A GIVEN POINT
  /// Draw()            DRAW THE LINK WITHIN A GRAPHICS OBJECT
  /// DragLink()        THIS IS A FEATURE THAT ALLOWS USERS TO DRAG A LINK TO A NEW
  ///                 LOCATION (TO MAKE A "BEND" IN THE LINK. THIS METHOD SHOWS THE LINK BEING
  ///                 DRAGGED
  /// SaveState()       SAVE THE OBJECT INFO SO WE CAN RELOAD IT LATER
  /// </summary>
  /// 
  [Serializable]
  public class NodeLink : Link
  {
    /// <summary>
    /// Node references are not serialized, so a deep copy or undo snapshot keeps only upID and
    /// downID and the node objects must be looked up again by ID.
    /// </summary>
    [NonSerialized]
    public Node upStreamNode;
    [NonSerialized]
    public Node downStreamNode;

    /// <summary>
    /// Node IDs kept alongside the references so the link survives serialization and XML reload,
    /// where only these integers are restored.
    /// </summary>
    public int upID, downID;
   
    /// <summary>
    /// This is a link between an upstream and a downstream node.
    /// The nodes are saved as upStreamNode and downStreamNode.
    /// </summary>
    /// <param name="from">a node</param>
    /// <param name="to">another node</param>
    public NodeLink(Node from, Node to)
      : base(from.GetMidPoint(), to.GetMidPoint())
    {
      // The base is built from both nodes' midpoints, so the first and last vertices start at the
      // node centers.
      upStreamNode = from;
      downStreamNode = to;
      upID = upStreamNode.ID;
      downID = downStreamNode.ID;
    }

    /// <summary>
    /// Used by Make before LoadState; the node references stay null until something resolves upID
    /// and downID.
    /// </summary>
    public NodeLink(): base(0,0)
    {
    }


    /// <summary>
    /// Make a new link and retrieve all its vertices and parameters
    /// from the Xml file.
    /// </summary>
    /// <param name="nav">Xml file</param>
    /// <param name="parentCon">the parent NodeContainer (Tab)</param>
    /// <returns>the new link, or null if error</returns>
    public static NodeLink Make(IDSXmlNav nav, INodeContainer parentCon)
    {
      NodeLink link = new NodeLink();
      // LoadState returns false when no NodeLink element is present, so Make returns null; a
      // NodeLink element with bad base data throws instead.
      if (link.LoadState(nav))
      {
        return link;
      }
      return null;
    }

    /// <summary>
    /// Called from Make()
    /// You must have identical procedures and order of tags.
    /// </summary>
    /// <param name="nav"></param>
    /// <returns></returns>
    public override bool LoadState(IDS.IDSXmlNav nav)
    {
      // Element order here must match SaveState: base link data first, then upID and downID.
      if (nav.MoveToChild("NodeLink"))
      {
        if (base.LoadState(nav))
        {
          upID = nav.GetElementValInt("upID");
          downID = nav.GetElementValInt("downID");
        }
        else
        { // something was wrong with the element(s) in the xml so don't work any further
          throw new Exception("Failed to load link data.");
        }
        // Returns the navigator to the parent so the caller's position is unchanged after a
        // successful load.
        nav.MoveToParent();
        return true;
      }
      else
      {
        return false;
      }
    }

    public override void SaveState(IDSXmlTextWriter writer)
    {
      writer.WriteStartElement("NodeLink");
      base.SaveState(writer);

      // IDs are read from the live node objects, not from upID and downID, so both node references
      // must be set before saving.
      writer.SetElementVal("upID", upStreamNode.ID);
      writer.SetElementVal("downID", downStreamNode.ID);

      writer.WriteEndElement();

    }

    public string GetLinkTitle() // for tooltip
    {
      // Requires both node references to be set; a link built by Make alone has them null.
      return upStreamNode.NodeData.name + " -> " + downStreamNode.NodeData.name;
    }

    /// <summary>
    /// This method is called every time the mouse moves while dragging the link.
    /// You can draw a "ghost" image of the dragged objects which doesn't
    /// interfere with the underlying controls.
    /// Also called when the drag ends (commit==true) to erase the "ghost"
    /// image for the last time so it doesn't linger on the display.
    /// </summary>
    /// <param name="offset">Where the mouse is relative to the world point</param>
    /// <param name="commit">true if this being called at end of drag</param>
    /// <param name="DA">the panel where this is being displayed</param>
    internal override void DragLink(Point offset, bool commit, Panel DA)
    {
      // Reversible lines are drawn by XOR, so drawing the same segments again erases the previous
      // ghost image.
      if (dragPoints != null)
      {
        for (int i = 0; i < dragPoints.Count - 1; i++)
        { // erase previous drag image for this number of points
          ControlPaint.DrawReversibleLine(dragPoints[i], dragPoints[i + 1], Color.Black);
        }
      }
      if (!commit)
      { // if this is not the last call to this method (telling us to erase the ghost link)
        dragPoints = new List<Point>();
        // The end vertices are included only when the attached node is grouped, because only then
        // does that end move with the drag.
        if (upStreamNode.Grouped)
        { // copy start
          // Vertices are in panel coordinates and reversible lines are drawn in screen
          // coordinates, hence PointToScreen before the offset is applied.
          Point p = DA.PointToScreen(new Point((int)vertexList[0].X, (int)vertexList[0].Y));
          p.Offset(offset); // offset from where the mouse pointer is (where the ghost link is drawn)
          dragPoints.Add(p);

        }
        for(int i = 1; i < vertexList.Count-1; i++)
        {        // copy all vertices except the vertices at both ends
          Point p = DA.PointToScreen(new Point((int)vertexList[i].X, (int)vertexList[i].Y));
          p.Offset(offset); // offset from where the mouse pointer is (where the ghost link is drawn)
          dragPoints.Add(p);
        }
        if (downStreamNode.Grouped)
        { // copy end
          int i = vertexList.Count - 1; // get last vertex in link
          Point p = DA.PointToScreen(new Point((int)vertexList[i].X, (int)vertexList[i].Y));
          p.Offset(offset); // offset from where the mouse pointer is (where the ghost link is drawn)
          dragPoints.Add(p);
        }

        // then draw the ghost image at the draggers new loaction
        for (int i = 0; i < dragPoints.Count - 1; i++)
        {
          ControlPaint.DrawReversibleLine(dragPoints[i], dragPoints[i + 1], Color.Black);
        }
      }
      else
      { // it's the last call to commit the link the movement
        // The final erase above has already run, so clearing dragPoints stops the next drag from
        // erasing lines that are no longer there.
        dragPoints = null;
      }
    }
    /// <summary>
    /// Used in selecting links in a rectangle.
    /// Should reject the link if it only has its
    /// end points in the rectangle.
    /// </summary>
    /// <param name="rc">the rectangle to test</param>
    /// <returns></returns>
    public override bool IntersectsWith(Rectangle rc)
    {
      // Only interior vertices count, so a straight link with two vertices never matches a
      // selection rectangle.
      for (int i = 1; i < vertexList.Count - 1; i++)
      { // start and end are outside the node, which we don't need to test
        PointF vertexPt = vertexList[i];
        Point pt = new Point((int)vertexPt.X, (int)vertexPt.Y);
        if (rc.Contains(pt))
        {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Right now, just moves any internal vertices.
    /// </summary>
    /// <param name="offset"></param>
    public override void Move(PointF offset)
    {
      // End vertices stay fixed because they sit on the node centers; a link with only two
      // vertices is not changed.
      for (int i = 1; i < vertexList.Count - 1; i++)
      { // all vertices except the first and last
        PointF pt = vertexList[i];
        pt.X += offset.X;
        pt.Y += offset.Y;
        vertexList[i] = pt;
      }
    }

    /// <summary>
    /// Tests if the given Point is on any of the vertices of the link.
    /// You can't select vertex zero (the first) or the last.
    /// </summary>
    /// <param name="point">Given Point</param>
    /// <returns>the vertex</returns>
    public override int GetVertexAtPoint(Point point)
    {
      int vertex = base.GetVertexAtPoint(point);
      // End vertices are the node centers and are not draggable bends; -1 means no selectable
      // vertex.
      if (vertex == 0 || vertex == vertexList.Count - 1)
      { // can't select first or last vertex, which are just coincidentally the nodes' center points
        return -1;
      }
      return vertex;
    }

  } // end of NodeLink class
} // end of NodeContainer namespace
