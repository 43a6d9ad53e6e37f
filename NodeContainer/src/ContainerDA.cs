using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NodeContainer
{
    /// <summary>
    /// The drawing area ("DA") of a node network: paints links, nodes and the owner's overlay, turns
    /// mouse and keys into undoable commands, and is the receiver those commands act on. Client
    /// coordinates are world coordinates; scrolling is left to a host that holds a large DA.
    /// </summary>
    public class ContainerDA : Panel, INodeContainer, IReceiver
    {
        enum DragKind { None, Node, Link, Vertex, Connect }

        INodeContainerParent network;
        CommandManager commands;
        ToolTip toolTip = new ToolTip();
        DragKind drag = DragKind.None;
        Node dragNode;
        Node.RectCorners dragMode;
        Point downPt;
        bool moved;
        /// <summary>
        /// Screen point where the rubber line of a connect drag ends; Point.Empty when none is drawn.
        /// </summary>
        Point connectEnd = Point.Empty;

        /// <summary>
        /// Set by the host's connect tool: the next drag from a node to a node connects them (upstream
        /// order is the network's choice), after which the mode ends and the network's ResetMode runs.
        /// </summary>
        public bool ConnectMode;

        public ContainerDA()
        {
            commands = new CommandManager(this);
            DoubleBuffered = true;
            BackColor = Color.White;
            SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// The owner of the node and link lists; the host sets it (again after it replaces the
        /// project) before nodes are made, since node constructors already ask for images.
        /// </summary>
        public INodeContainerParent Network
        {
            get { return network; }
            set { network = value; Node.nodeContainer = this; }
        }

        LinkManager LM { get { return network.LM; } }

        #region INodeContainer
        public INodeContainerParent ContainerNetwork { get { return network; } }
        public Panel GetDA() { return this; }
        public void RefreshNode(Node node_to_update) { Invalidate(); }
        public void Redraw() { Invalidate(); }
        public void Undo() { commands.Undo(); }
        public void Redo() { commands.Redo(); }
        public void ExecuteCommand(IUndoCommand cmd) { commands.ExecuteCommand(cmd); }
        public void ExecuteCommand(IUndoCommand cmd, bool addToUndoStack) { commands.ExecuteCommand(cmd, addToUndoStack); }

        public Node GetNodeFromID(int id)
        {
            return network.NodeList.Find(delegate(Node n) { return n.ID == id; });
        }

        /// <summary>
        /// Drag frames are drawn with ControlPaint, which works in screen coordinates.
        /// </summary>
        public Rectangle GetViewRectangle(Rectangle worldRect)
        {
            return RectangleToScreen(worldRect);
        }

        /// <summary>
        /// Node pictures are blank placeholder PNGs embedded as NodeContainer.Images.name.png; names
        /// without one (such as "") get blank.png. Decoded from PNG so ImageNode.SaveState can save
        /// the image in its RawFormat.
        /// </summary>
        public Image GetImage(string image_source)
        {
            Stream s = typeof(ContainerDA).Assembly.GetManifestResourceStream("NodeContainer.Images." + image_source + ".png")
                ?? typeof(ContainerDA).Assembly.GetManifestResourceStream("NodeContainer.Images.blank.png");
            return Image.FromStream(s);
        }

        public void ChangeImageForSelectedNode()
        {
            ImageNode n = network.NodeList.Find(delegate(Node x) { return x.Selected; }) as ImageNode;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Images|*.png;*.bmp;*.jpg;*.gif|All files|*.*";
            if (n != null && dlg.ShowDialog() == DialogResult.OK)
            {
                n.ChangeImage(dlg.FileName);
                Changed();
            }
        }
        #endregion

        #region IReceiver
        void Changed()
        {
            network.SetDirty();
            Invalidate();
        }

        public void MoveNode(int actorNodeID, Rectangle newLoc)
        {
            Node n = GetNodeFromID(actorNodeID);
            n.MoveTo(newLoc);
            LM.NodeMoved(n);
            Changed();
        }

        public void DeleteNode(int actorNodeID)
        {
            network.DeleteNode(GetNodeFromID(actorNodeID));
            Changed();
        }

        public void UndeleteNode(int actorNodeID)
        {
            network.UndeleteNode(network.DeletedNodeList.Find(delegate(Node n) { return n.ID == actorNodeID; }));
            Changed();
        }

        /// <summary>
        /// A new node starts selected and grouped, so the others are cleared first. The network's
        /// UndeleteNode puts it on NodeList and, on a redo after undo, takes it out of the trash.
        /// </summary>
        public void AddNode(Node n)
        {
            ClearSelection();
            n.Selected = true;
            network.UndeleteNode(n);
            Changed();
        }

        /// <summary>
        /// fromNode is null only when undoing LabelNode's "Disconnect From All", which restores
        /// nothing.
        /// </summary>
        public void ConnectNodes(Node fromNode, Node toNode)
        {
            if (fromNode == null) return;
            network.GetUpstreamOrderOfNodes(ref fromNode, ref toNode);
            network.ConnectNodes(fromNode, toNode);
            Changed();
        }

        /// <summary>
        /// Does the work itself (the network's DisconnectNodes calls this). The pair is taken in
        /// whichever order is connected, since ConnectNodes may have swapped it. A null up node
        /// disconnects down from every node, in both directions.
        /// </summary>
        public void DisconnectNodes(Node up, Node down)
        {
            if (up == null)
            {
                foreach (Node n in network.NodeList)
                {
                    if (n.NodeData.downstreamNodes.Contains(down.ID)) DisconnectNodes(n, down);
                    if (down.NodeData.downstreamNodes.Contains(n.ID)) DisconnectNodes(down, n);
                }
                return;
            }
            if (!up.NodeData.downstreamNodes.Contains(down.ID))
            {
                Node t = up; up = down; down = t;
            }
            LM.DisconectNodeLink(up, down);
            up.NodeData.downstreamNodes.Remove(down.ID);
            Changed();
        }

        public void DeleteLink(Link actorLink) { LM.Remove(actorLink); Changed(); }
        public void AddLink(Link actorLink) { LM.AddLink(actorLink); Changed(); }
        public void MoveLink(Link actorLink, PointF offset) { LM.MoveLink(actorLink, offset); Changed(); }
        public void MoveVertex(Link actorLink, int whichVertex, PointF offset) { LM.MoveVertex(actorLink, whichVertex, offset); Changed(); }
        #endregion

        #region Drawing
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (network == null) return;
            LM.DrawLinks(this, e.Graphics);
            foreach (Node n in network.NodeList)
                n.Draw(e.Graphics);
            network.Draw(e.Graphics);
        }

        /// <summary>
        /// Draws the link between two nodes along its vertices; with networkPen the network chooses
        /// pen, thickness and curves unless the link overrides the defaults.
        /// </summary>
        public void DrawConnection(Graphics g, Node up, Node down, bool networkPen)
        {
            Link l = LM.GetLink(up, down);
            if (!networkPen || l.override_defaults)
            {
                DrawConnection(g, l);
                return;
            }
            Pen p = (Pen)network.GetPen(down, up).Clone();
            p.Width = network.GetPenThickness(down, up);
            DrawVertices(g, p, l, network.GetUseCurvesForLink(down, up));
        }

        public void DrawConnection(Graphics g, Link l)
        {
            Pen p = new Pen(l.color, l.width);
            p.DashStyle = l.dashStyle;
            DrawVertices(g, p, l, l.useCurves);
        }

        void DrawVertices(Graphics g, Pen p, Link l, bool curves)
        {
            PointF[] pts = l.vertexList.ToArray();
            if (pts.Length < 2) return;
            if (curves && pts.Length > 2)
                g.DrawCurve(p, pts);
            else
                g.DrawLines(p, pts);
            if (l.Grouped)
                foreach (PointF pt in pts)
                    g.FillRectangle(Brushes.Black, pt.X - 2, pt.Y - 2, 5, 5);
        }
        #endregion

        #region Mouse and keys
        Node NodeAt(Point p, out Node.RectCorners mode)
        {
            mode = Node.RectCorners.OTHER;
            for (int i = network.NodeList.Count - 1; i >= 0; i--)
            {
                Node n = network.NodeList[i];
                if (n.IsVisible && n.TestSelect(p, out mode)) return n;
            }
            return null;
        }

        void ClearSelection()
        {
            foreach (Node n in network.NodeList)
                n.Selected = n.Grouped = false;
            LM.SelectedLink = null;
            LM.UnselectAll();
            LM.UngroupAllButSelected();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (network == null) return;
            downPt = e.Location;
            moved = false;
            Node n = NodeAt(e.Location, out dragMode);
            if (n != null)
            {
                ClearSelection();
                n.Selected = true;
            }
            else
            {
                foreach (Node o in network.NodeList)
                    o.Selected = o.Grouped = false;
                LM.SelectLink(e.Location, false);
            }
            Invalidate();
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menu = n != null ? n.GetContextMenu() : LM.GetContextMenu();
                if (menu != null) menu.Show(this, e.Location);
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                dragNode = n;
                if (n != null && n.ProcessClick(e.Location)) return;
                if (n != null)
                    drag = ConnectMode ? DragKind.Connect : DragKind.Node;
                else if (LM.VertexIsSelected())
                    drag = DragKind.Vertex;
                else if (LM.SelectedLink != null)
                    drag = DragKind.Link;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (network == null) return;
            Point offset = new Point(e.X - downPt.X, e.Y - downPt.Y);
            if (drag != DragKind.None)
            {
                // offsets are measured from the mouse-down point, as Drag, DragLink and DragVertex expect
                moved = true;
                if (drag == DragKind.Node) dragNode.Drag(offset, false, dragMode);
                else if (drag == DragKind.Link) LM.DragLinks(offset, false, true);
                else if (drag == DragKind.Vertex) LM.DragVertex(offset, false);
                else
                {
                    Point from = PointToScreen(Point.Round(dragNode.GetMidPoint()));
                    if (connectEnd != Point.Empty) ControlPaint.DrawReversibleLine(from, connectEnd, Color.Black);
                    connectEnd = PointToScreen(e.Location);
                    ControlPaint.DrawReversibleLine(from, connectEnd, Color.Black);
                }
                return;
            }
            Node.RectCorners mode;
            Node n = NodeAt(e.Location, out mode);
            int vertex;
            object over = (object)n ?? LM.GetLinkAtPoint(e.Location, out vertex);
            Cursor c;
            Cursor = (!ConnectMode && n != null && n.GetCursor(e.X, e.Y, out c)) ? c : network.GetCursor();
            string tip = over == null ? "" : network.GetToolTipText(over);
            if (toolTip.GetToolTip(this) != tip) toolTip.SetToolTip(this, tip);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            DragKind was = drag;
            drag = DragKind.None;
            if (!moved) return;
            Point offset = new Point(e.X - downPt.X, e.Y - downPt.Y);
            if (was == DragKind.Node)
                ExecuteCommand(new MoveNodeCommand(dragNode.ID, dragNode.NodeRect, dragNode.Drag(offset, true, dragMode)));
            else if (was == DragKind.Link)
                LM.DragLinks(offset, true, true);
            else if (was == DragKind.Vertex)
                LM.DragVertex(offset, true);
            else if (was == DragKind.Connect)
            {
                if (connectEnd != Point.Empty)
                    ControlPaint.DrawReversibleLine(PointToScreen(Point.Round(dragNode.GetMidPoint())), connectEnd, Color.Black);
                connectEnd = Point.Empty;
                Node.RectCorners mode;
                Node to = NodeAt(e.Location, out mode);
                if (to != null && to != dragNode)
                {
                    ExecuteCommand(new ConnectNodesCommand(dragNode, to));
                    ConnectMode = false;
                    network.ResetMode();
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Node.RectCorners mode;
            Node n = network == null ? null : NodeAt(e.Location, out mode);
            if (n != null && n.EditNode())
                Changed();
            else if (n == null && network != null && LM.SelectedLink != null)
            {
                // a double-click on a link puts a vertex there, which can then be dragged
                LM.SelectedLink.AddVertex(e.Location);
                Changed();
            }
        }

        /// <summary>
        /// Ctrl+Z undoes, Ctrl+Y redoes, Delete deletes the selected node or link (a node link by
        /// disconnecting its nodes).
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (network == null) return;
            if (e.Control && e.KeyCode == Keys.Z) Undo();
            else if (e.Control && e.KeyCode == Keys.Y) Redo();
            else if (e.KeyCode == Keys.Delete)
            {
                Node n = network.NodeList.Find(delegate(Node x) { return x.Selected; });
                NodeLink nl = LM.SelectedLink as NodeLink;
                if (n != null) ExecuteCommand(new DeleteNodeCommand(n.ID));
                else if (nl != null) ExecuteCommand(new DisconnectNodesCommand(nl.upStreamNode, nl.downStreamNode));
                else if (LM.SelectedLink != null) ExecuteCommand(new DeleteLinkCommand(LM.SelectedLink));
                LM.SelectedLink = null;
            }
        }
        #endregion
    }
}
