/*
 * Owns the list of links in a container and connects user input, drawing and the command system.
 * Mouse handling goes through GetLinkAtPoint and SelectLink, then DragVertex or DragLinks, which
 * draw XOR previews until commit and then issue MoveVertexCommand or MoveLinkCommand through
 * nodeContainer; MoveLink and MoveVertex apply such offsets. Removed links move to linksTrash so
 * that UndeleteNodeConnections can put back the NodeLinks of a restored node. NodeMoved mirrors
 * node moves by keeping NodeLink endpoints on node midpoints.
 */
using System;
using System.Collections.Generic;
using IDS;
using System.Drawing;
using System.Windows.Forms;

namespace NodeContainer
{
    [Serializable]
    public class LinkManager
    {
        /// <summary>
        /// The container this manager's links are drawn in and act on.
        /// </summary>
        [NonSerialized]
        public INodeContainer nodeContainer;
        public List<Link> links = new List<Link>();
        [NonSerialized]
        public List<Link> linksTrash = new List<Link>();   // for disconnectedNodes;
        /// <summary>
        /// Current selection, read and written through SelectedLink.
        /// </summary>
        Link selLink;
        /// <summary>
        /// Screen end point of the vertex-drag preview currently drawn; Point.Empty when none is on
        /// screen.
        /// </summary>
        Point mouseDownP = Point.Empty;

        public LinkManager(INodeContainer nodeCon)
        {
            nodeContainer = nodeCon;
        }
        #region properties

        public List<Link> LinksList
        {
            get { return links; }
        }
        public Link SelectedLink
        {
            get { return selLink; }
            set { selLink = value; }
        }
        #endregion
        #region Save/Load
        public void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("LinkManager");	// xml parent
            foreach (Link l in links)
            {
                l.SaveState(writer);
            }
            writer.WriteEndElement();
        }

        public bool LoadState(IDSXmlNav nav)
        {
            // The list is cleared even when no LinkManager element exists, leaving it empty; the
            // method returns true in both cases.
            links.Clear();
            if (nav.MoveToChild("LinkManager"))
            {
                // MakeLink is called until it returns null, reading one saved link per call.
                Link l = nodeContainer.ContainerNetwork.MakeLink(nav);
                while (l != null)
                {
                    links.Add(l);
                    l = nodeContainer.ContainerNetwork.MakeLink(nav);
                }
                nav.MoveToParent();
            }
            return true;
        }
        #endregion
        #region info
        public int GetCountByType(Type tp)
        {
            int count = 0;
            foreach (Link l in LinksList)
            {
                // Exact type comparison: subclasses of tp are not counted.
                if (l.GetType() == tp) count++;
            }
            return count;
        }
        public bool VertexIsSelected()
        {
            return ((SelectedLink != null) && (SelectedLink.SelectedVert != PointF.Empty));

        }
        #endregion
        #region handling link point operations

        /// <summary>
        /// Check all our links to see if they contain the point, and
        /// if so, if any of the contained vertices contains the point.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="whichVertex"></param>
        /// <returns></returns>
        public Link GetLinkAtPoint(Point point, out int whichVertex)
        {
            whichVertex = -1;
            Link link = null;
            // The selected link's vertices get the first chance, so a vertex on it can be grabbed
            // where links overlap.
            if (selLink != null)
            {
                whichVertex = selLink.GetVertexAtPoint(point);
                if (whichVertex >= 0)
                    link = selLink;
            }
            if (whichVertex < 0)
            {
                // No break: when several links contain the point the last in the list wins, and
                // whichVertex may stay -1 for a click on a segment away from any vertex.
                foreach (Link l in LinksList)
                {
                    if (l.Contains(point))
                    {
                        link = l;
                        whichVertex = l.GetVertexAtPoint(point);
                    }
                }
            }
            return link;
        }
        #endregion
        #region selecting and unselecting links
        public void SelectLink(Point p, bool addToGroup)
        {
            int index;
            Link l = GetLinkAtPoint(p, out index);
            UnselectLink();
            if (l != null)
            {
                // Captured before Select, because Select sets Selected and that alone makes
                // Grouped read true.
                bool oldgroup = l.Grouped;
                l.Select(index);
                // Clicking a link that was already grouped keeps the group so it can be dragged
                // together; otherwise grouping is reset. Since SelectedLink is null at this point,
                // UngroupAllButSelected clears grouped on every link, and the clicked one stays
                // grouped only through Selected.
                if (!oldgroup || (!addToGroup && !l.Grouped))
                    UngroupAllButSelected();
            }
            else
            {
                // Clicking empty space clears all grouping.
                UngroupAllButSelected();
            }
            // Assigned after ungrouping; UnselectLink has already cleared the previous selection.
            SelectedLink = l;
        }
        public void UngroupAllButSelected()
        {
            foreach (Link l in LinksList)
            {
                // Exactly the selected link stays grouped; with no selection, none does.
                l.Grouped = (l == SelectedLink);
            }
        }
        void UnselectLink()
        {
            SelectedLink = null;
            foreach (Link l in LinksList)
            {
                l.Selected = false;
            }
        }
        #endregion

        #region Drag and move
        /// <summary>
        /// Drag a selected vertex in the currently selected link.
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="commit"></param>
        internal void DragVertex(Point offset, bool commit)
        {
            if (SelectedLink != null)
            {
                if (SelectedLink.SelectedVertIndex >= 0)
                {
                    // For a NodeLink the first and last vertices sit on nodes, so fixedLast keeps
                    // them out of the preview lines; free links preview any vertex.
                    int fixedLast = (SelectedLink is NodeLink) ? 1 : 0;
                    // draw line from mouse down to mousemove
                    if (mouseDownP != Point.Empty && SelectedLink.SelectedVertIndex >= fixedLast &&
                        SelectedLink.SelectedVertIndex < SelectedLink.vertexList.Count - fixedLast)
                    {
                        PointF p = SelectedLink.vertexList[SelectedLink.SelectedVertIndex];
                        // Adding 0.5 before the int cast rounds non-negative coordinates to the
                        // nearest pixel, e.g. (10.4, 20.6) becomes (10,21).
                        Point downp = new Point((int)(p.X + 0.5), (int)(p.Y + 0.5));
                        Point downScreen = nodeContainer.GetDA().PointToScreen(downp);
                        ControlPaint.DrawReversibleLine(downScreen, mouseDownP, Color.Black);
                    }

                    // draw line from mouse down (point) to mousemove
                    PointF vert = SelectedLink.SelectedVert;
                    // The vertex itself hasn't moved yet, so the preview end is its stored
                    // position plus offset.
                    PointF moveto = new PointF(vert.X + offset.X, vert.Y + offset.Y);
                    Point moveToPt = new Point((int)(moveto.X + 0.5), (int)(moveto.Y + 0.5));
                    Point moveToScreen = nodeContainer.GetDA().PointToScreen(moveToPt);
                    if (!commit && SelectedLink.SelectedVertIndex >= fixedLast &&
                        SelectedLink.SelectedVertIndex < SelectedLink.vertexList.Count - fixedLast)
                    {
                        PointF p = SelectedLink.vertexList[SelectedLink.SelectedVertIndex];
                        Point downp = new Point((int)(p.X + 0.5), (int)(p.Y + 0.5));
                        Point downScreen = nodeContainer.GetDA().PointToScreen(downp);
                        ControlPaint.DrawReversibleLine(downScreen, moveToScreen, Color.Black);
                    }
                    if (commit)
                    {
                        // The vertex moves only here, through an undoable command; the preview was
                        // erased above, so nothing is drawn on commit.
                        nodeContainer.ExecuteCommand(new MoveVertexCommand(SelectedLink,
                            SelectedLink.SelectedVertIndex, offset));
                        mouseDownP = Point.Empty;
                    }
                    else
                        mouseDownP = moveToScreen;
                }
            }
            else throw new Exception("no link selected.");
        }
        internal void NodeMoved(Node node)
        {
            // find link for node, if there is one...
            foreach (Link l in LinksList)
            {
                NodeLink nl = l as NodeLink;
                if (nl != null)
                {
                    // A NodeLink's first vertex follows its upstream node and its last vertex
                    // follows its downstream node, both placed at the node's midpoint; free links
                    // are left alone.
                    if (nl.upStreamNode == node)
                    {
                        // The count checks skip an empty vertex list; with a single vertex, both
                        // ends write the same slot.
                        if (l.vertexList.Count > 0)
                            l.vertexList[0] = node.GetMidPoint();
                    }
                    if (nl.downStreamNode == node)
                    {
                        if (l.vertexList.Count > 0)
                            l.vertexList[l.vertexList.Count - 1] = node.GetMidPoint();
                    }
                }
            }
        }
        #endregion
        #region drawing support
        internal void AddLink(Link newLink)
        {
            LinksList.Add(newLink);
        }
        internal void DrawLinks(ContainerDA container, Graphics g)
        {
            foreach (Link l in LinksList)
            {
                NodeLink nl = l as NodeLink;
                if (nl != null)
                {
                    Node up = nl.upStreamNode;
                    Node down = nl.downStreamNode;
                    // NodeLinks are drawn from their nodes, not their vertices, and only when both
                    // nodes exist and are visible; free links are always drawn from their own
                    // vertices.
                    if (up != null && down != null && down.IsVisible && up.IsVisible)
                        container.DrawConnection(g, up, down, true);
                }
                else
                {
                    container.DrawConnection(g, l);
                }
            }
        }
        #endregion
        #region context menu
        public bool IsLinkNodeSelected()
        {
            return (SelectedLink is NodeLink);
        }
        public ContextMenuStrip GetContextMenu()
        {
            if (SelectedLink != null)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                ToolStripMenuItem mi = new ToolStripMenuItem("&Edit");
                mi.ToolTipText = "Bring up the editor for this node.";
                mi.Click += new EventHandler(edit_Click);
                cm.Items.Add(mi);
                // Delete is offered only for free links; NodeLinks are removed by the node
                // connection methods below. Edit is always offered, and Delete Vertex whenever a
                // vertex is selected.
                if (!IsLinkNodeSelected())
                {
                    ToolStripMenuItem mid = new ToolStripMenuItem("&Delete");
                    mid.ToolTipText = "Delete this link.";
                    mid.Click += new EventHandler(del_Click);
                    cm.Items.Add(mid);
                }
                if (SelectedLink.SelectedVertIndex >= 0)
                {
                    ToolStripMenuItem mid = new ToolStripMenuItem("Delete &Vertex");
                    mid.ToolTipText = "Delete this vertex.";
                    mid.Click += new EventHandler(delVert_Click);
                    cm.Items.Add(mid);
                }
                return cm;
            }
            // No menu is returned when nothing is selected.
            return null;
        }
        void edit_Click(object sender, EventArgs e)
        {
            Link l = SelectedLink;
            LinkEditor le = new LinkEditor(l.override_defaults, l.color, l.width, l.dashStyle, l.useCurves);
            // Changes apply only on OK; the container is then redrawn and SetDirty is called on
            // the network.
            if (le.ShowDialog() == DialogResult.OK)
            {
                l.override_defaults = le.Override;
                l.color = le.LinkColor;
                l.width = le.LinkWidth;
                l.dashStyle = le.LinkStyle;
                l.useCurves = le.UseCurvedLines;
                nodeContainer.RefreshNode(null);
                nodeContainer.ContainerNetwork.SetDirty();
            }
        }
        void del_Click(object sender, EventArgs e)
        {
            if (!IsLinkNodeSelected())
            {
                Link l = SelectedLink;
                // This removal goes straight to linksTrash and is not recorded through the command
                // system.
                this.Remove(l);
                nodeContainer.RefreshNode(null);
                nodeContainer.ContainerNetwork.SetDirty();
            }
        }
        void delVert_Click(object sender, EventArgs e)
        {
            Link l = SelectedLink;
            if (l.SelectedVertIndex >= 0)
            {
                // Deletes the vertex directly, without an undo command.
                l.DeleteSelectedVertex();
                nodeContainer.RefreshNode(null);
                nodeContainer.ContainerNetwork.SetDirty();
            }
        }

        #endregion
        #region Remove and UndeleteConnections

        public void Remove(Link l)
        {
            // Removed links are kept in the trash rather than dropped, so they can be restored.
            linksTrash.Add(l);
            LinksList.Remove(l);
        }
        public void UndeleteNodeConnections(Node n)
        {
            // first, undelete the actual ids in each node's info
            foreach (Node oth in nodeContainer.ContainerNetwork.NodeList)
            {
                // First each node's record of its connection to n is restored, then the matching
                // trashed links are put back.
                oth.NodeData.UndeleteConnection(n.ID);
            }
            {
                // now, find the link between this node and the one referenced, and add it.
                List<Link> removeList = new List<Link>();
                // Matches are gathered in removeList because removing from linksTrash while
                // enumerating it would throw InvalidOperationException.
                foreach (Link l in linksTrash)
                {
                    NodeLink nl = l as NodeLink;
                    if (nl != null && ((nl.upStreamNode == n) || (nl.downStreamNode == n)))
                    {
                        this.LinksList.Add(nl);
                        removeList.Add(l);
                    }
                }
                // now remove the ones we added from the trash
                foreach (Link l in removeList)
                {
                    linksTrash.Remove(l);
                }
            }
        }
        public void DeleteNodeConnections(Node n)
        {
            // first, delete each downlink
            foreach (int i in n.NodeData.downstreamNodes)
            {
                Node node = nodeContainer.GetNodeFromID(i);
                Link l = this.GetLink(n, node);
                Remove(l);
            }
            // now, for each upstream node to this one, find its link, delete that.
            foreach (Node node in nodeContainer.ContainerNetwork.NodeList)
            {
                Link l = this.GetLink(node, n);
                if (l != null && node.NodeData != null)
                {
                    node.NodeData.DeleteConnection(n.ID);
                    Remove(l);
                }
            }
        }
        #endregion
        /// <summary>
        /// Rubber-band grouping: a link is grouped only if one of its vertices lies in rc, and any
        /// earlier grouping is replaced; a selected link still reads as grouped.
        /// </summary>
        public void GroupLinks(Rectangle rc)
        {
            foreach (Link l in LinksList)
            {
                l.Grouped = l.IntersectsWith(rc);
            }
        }
        internal void DragLinks(Point offset, bool commit, bool groupedOnly)
        {
            // This overload always drags grouped links only and records each move for undo.
            DragLinks(offset, commit, true, true);
        }
        internal void DragLinks(Point offset, bool commit, bool groupedOnly, bool addToUndoStack)
        {
            foreach (Link l in LinksList)
            {
                // With groupedOnly false, every link moves.
                if (!groupedOnly || l.Grouped)
                {
                    // Each call erases the link's previous preview and, unless committing, draws a
                    // new one.
                    l.DragLink(offset, commit, nodeContainer.GetDA());
                    if (commit)
                    {
                        // One MoveLinkCommand per moved link is issued through nodeContainer.
                        nodeContainer.ExecuteCommand(new MoveLinkCommand(l, offset), addToUndoStack);
                        nodeContainer.ContainerNetwork.SetDirty();
                    }
                }
            }
        }

        internal void MoveLink(Link l, PointF offset)
        {
            l.Move(offset);
        }

        internal void MoveVertex(Link l, int whichVert, PointF offset)
        {
            // PointF is a value type, so the changed copy is written back; an index outside the
            // list throws ArgumentOutOfRangeException.
            PointF f = l.vertexList[whichVert];
            f.X += offset.X;
            f.Y += offset.Y;
            l.vertexList[whichVert] = f;
        }

        public void UnselectAll()
        {
            // Clears Selected, and with it each link's selected vertex; the grouped flags and
            // SelectedLink are unchanged.
            foreach (Link l in LinksList)
            {
                l.Selected = false;
            }
        }

        #region Delete and Get Links

        public void DisconectNodeLink(Node upNode, Node downNode)
        {
            // The link is dropped without going to linksTrash, so UndeleteNodeConnections cannot
            // bring it back.
            Link l = this.GetLink(upNode, downNode);
            this.LinksList.Remove(l);
        }


        /// <summary>
        /// Returns the first NodeLink going from upNode to downNode, with direction mattering, or
        /// null when none exists.
        /// </summary>
        public Link GetLink(Node upNode, Node downNode)
        {
            foreach (Link l in LinksList)
            {
                NodeLink nl = l as NodeLink;
                if (nl != null)
                {
                    if (nl.upStreamNode.Equals(upNode) &&
                        nl.downStreamNode.Equals(downNode))
                    {
                        return l;
                    }
                }
            }
            return null;
        }

        #endregion
        internal void SelectAll()
        {
            foreach (Link l in LinksList)
            {
                // Sets only the grouped flag; no link becomes Selected.
                l.Grouped = true;
            }
        }


    }
}
