using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using System.IO;

namespace NodeContainer
{
    /// <summary>
    /// Abstract base for node classes
    /// </summary>
    [Serializable()]
    public abstract class Node
    {
        /// <summary>
        /// rectangle that contains the node
        /// </summary>
        private Rectangle _rect;
        /// <summary>
        /// One hit rectangle per RectCorners value, indexed by the enum's integer value; slot 8
        /// (OTHER) is the whole node and backs the move cursor and the move drag.
        /// </summary>
        private Rectangle[] resizeRects = new Rectangle[9];

        /// <summary>
        /// array of cursors to use to show the type of resize
        /// available on the node.
        /// </summary>
        private Cursor[] resizeCursors = { Cursors.SizeNWSE,
                                           Cursors.SizeNS,
                                           Cursors.SizeNESW,
                                           Cursors.SizeWE,
                                           Cursors.SizeNWSE,
                                           Cursors.SizeNS,
                                           Cursors.SizeNESW,
                                           Cursors.SizeWE,
                                           Cursors.Hand };

        /// <summary>
        /// cursor that tells editor where to insert added node
        /// </summary>
        [NonSerialized()]
        public Cursor addCursor;

        /// <summary>
        /// whether this node is dirty, i.e. altered since last save.
        /// </summary>
        [NonSerialized()]
        private bool isDirty;

        /// <summary>
        /// stores the rectangle that keeps track of the dragging, if one
        /// is being dragged.  Set to Rectangle.Empty if no drag in progress
        /// </summary>
        private Rectangle drag_rc = Rectangle.Empty;

        /// <summary>
        /// whether to draw the node's border
        /// </summary>
        private bool _drawBorder = true;
        
        /// <summary>
        /// whether this node is marked as grouped.
        /// </summary>
        private bool _grouped;
        /// <summary>
        /// whether this node is currently selected for changes.
        /// </summary>
        private bool _selected;
        
        /// <summary>
        /// Stores our internal node data
        /// </summary>
        private NodeDataClass _ndc;

        private bool isSystemDisplayed = true;

        [NonSerialized()]
        private bool isVisible = true;

        /// <summary>
        /// Keeps track of the <see cref="INodeContainer"/>
        /// </summary>
        /// <remarks>
        /// A totally separate instance is in our internal private data structure,
        /// which is why we have to declare it both nonserialized and static.
        /// </remarks>
        [NonSerialized()]
        public static INodeContainer nodeContainer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inc"><see cref="INodeContainer"/> implementor to notify when we're dirty</param>
        /// <param name="rect">node rectangle</param>
        /// <param name="newNDC">The new node data</param>
        public Node(INodeContainer inc, Rectangle rect, NodeDataClass newNDC)
        {
            // nodeContainer is static, so every node shares the container passed to the most
            // recently built node.
            nodeContainer = inc;
            this.NodeData = newNDC;
            // NodeData has to be assigned before ID is set, because ID reads and writes
            // NodeData.ID.
            NodeRect = rect; // property sets up the resize rectangles
            ID = NodeData.MakeNewID();
            // Selecting also sets Grouped, so a new node starts both selected and grouped.
            Selected = true;
        }

        /// <summary>
        /// Perform the editing
        /// </summary>
        /// <returns>True if the editing is complete for this session</returns>
        public abstract bool EditNode();

        /// <summary>
        /// Draws the node.
        /// </summary>
        /// <param name="g"><see cref="Graphics"/> object to draw on</param>
        public virtual void Draw(Graphics g) 
        {
            if (IsVisible == false) return;
            if (Selected)
            {
                // OTHER is skipped because its rectangle is the whole node, and filling it would
                // blacken the node.
                foreach (RectCorners corner in Enum.GetValues(typeof(RectCorners)))
                {
                    if (corner != RectCorners.OTHER)
                        g.FillRectangle(Brushes.Black, resizeRects[(int)corner]);
                }
                if (DrawBorder)
                    g.DrawRectangle(Pens.Black, NodeRect);
            }
            else
            {
                if (Grouped)
                {
                    Pen p = new Pen(Color.Black, 1);
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    g.DrawRectangle(p, NodeRect);
                }
                else
                {
                    if (DrawBorder)
                        g.DrawRectangle(Pens.Black, NodeRect);
                }
            }
        }

        /// <summary>
        /// Gets the rectangle that bounds the node
        /// </summary>
        /// <remarks>
        /// Not all nodes must implement every aspect of this.
        /// If a node class will *never* expand itself, there's never any
        /// need to implement the setter.
        /// </remarks>
        public Rectangle NodeRect
        {
            get { return this._rect; }
            set 
            { 
                // Setting the same rectangle again does nothing, so Dirty is not raised and the
                // handles are not rebuilt.
                if (this._rect != value) 
                {
                    this._rect = value;
                    // Ensure min. dimensions.
                    if (this._rect.Size.Width < 10)
                        this._rect = new Rectangle(this._rect.Location, 
                                                   new Size(10, this._rect.Size.Height));
                    if (this._rect.Size.Height < 10)
                        this._rect = new Rectangle(this._rect.Location, 
                                                   new Size(this._rect.Size.Width, 10));
                    // Handles are laid out from NodeRect, which already holds the clamped size, so
                    // they match the stored rectangle. The +2 nudges the centre so a 5-pixel
                    // handle ending there sits about over the midpoint; for Left 0 and Right 100,
                    // center_width is 52 and the N handle spans X 47 to 52.
                    int center_width = ((this.NodeRect.Right + this.NodeRect.Left) / 2) + 2;
                    int center_height = ((this.NodeRect.Top + this.NodeRect.Bottom) / 2) + 2;
                    int size = 5;
                    this.resizeRects[(int)RectCorners.NW] = new Rectangle(this.NodeRect.Left, this.NodeRect.Top, size, size);
                    this.resizeRects[(int)RectCorners.N] = new Rectangle(center_width - size, this.NodeRect.Top, size, size);
                    this.resizeRects[(int)RectCorners.NE] = new Rectangle(this.NodeRect.Right - size, this.NodeRect.Top, size, size);
                    this.resizeRects[(int)RectCorners.E] = new Rectangle(this.NodeRect.Right - size, center_height - size, size, size);
                    this.resizeRects[(int)RectCorners.SE] = new Rectangle(this.NodeRect.Right - size, this.NodeRect.Bottom - size, size, size);
                    this.resizeRects[(int)RectCorners.S] = new Rectangle(center_width - size, this.NodeRect.Bottom - size, size, size);
                    this.resizeRects[(int)RectCorners.SW] = new Rectangle(this.NodeRect.Left, this.NodeRect.Bottom - size, size, size);
                    this.resizeRects[(int)RectCorners.W] = new Rectangle(this.NodeRect.Left, center_height - size, size, size);
                    this.resizeRects[(int)RectCorners.OTHER] = NodeRect;

                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Enum used to indicate positions within node for resize
        /// </summary>
        public enum RectCorners
        {
            /// <summary>
            /// Values 0 to 8 index resizeRects and resizeCursors directly, so reordering or
            /// inserting members breaks handle hit-testing and cursors.
            /// </summary>
            NW = 0, N, NE, E, SE, S, SW, W, OTHER
        };

        /// <summary>
        /// the "Grouped" status - True if the node has been grouped.
        /// </summary>
        public bool Grouped
        {
            get { return this._grouped; }
            set { this._grouped = value; }
        }

        /// <summary>
        /// Whether or not the Node is selected.
        /// </summary>
        /// <remarks>
        /// Set/Get. Grouped is set implicitly when Selected is set
        /// True but not vice versa.
        /// </remarks>
        public bool Selected
        {
            get { return this._selected; }
            set 
            { 
                // Setting Selected to true always sets Grouped as well; setting it to false leaves
                // Grouped unchanged.
                this._selected = value;
                if (this._selected == true)
                    this.Grouped = true;
            }
        }

        /// <summary>
        /// Whether the node's border is drawn
        /// </summary>
        public bool DrawBorder
        {
            get { return this._drawBorder; }
            set { this._drawBorder = value; }
        }

        public bool IsSystemDisplayed
        {
            get { return this.isSystemDisplayed; }
            set { this.isSystemDisplayed = value; }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        /// <summary>
        /// Returns the cursor to use if the node is clicked and dragged
        /// </summary>
        /// <param name="x">Mouse coordinates</param>
        /// <param name="y">Mouse coordinates</param>
        /// <param name="newcursor">Cursor that the node type will use when being dragged</param>
        /// <returns></returns>
        public bool GetCursor(int x, int y, out Cursor newcursor)
        {
            newcursor = this.GetNodeCursor(x, y);
            if (NodeRect.Contains(x, y))
            {
                // Enum order matters here: the corner handles are tested before OTHER, and since
                // OTHER's rectangle is the whole node it would match every point if tested first.
                foreach (RectCorners corner in Enum.GetValues(typeof(RectCorners)))
                {
                    if (this.resizeRects[(int)corner].Contains(x, y))
                    {
                        newcursor = this.resizeCursors[(int)corner];
                        break;
                    }
                }
            }
            // A true result means the node wants a cursor other than Default, from a handle, the
            // move area, or GetNodeCursor.
            return newcursor != Cursors.Default;
        }

        /// <summary>
        /// Get cursor foor a specific node type
        /// </summary>
        /// <param name="x">Mouse coordinates</param>
        /// <param name="y">Mouse coordinates</param>
        public virtual Cursor GetNodeCursor(int x, int y)
        {
            return Cursors.Default;
        }       

        /// <summary>
        /// Gets the point representing the center of the node.
        /// Sometimes useful when reconnecting nodes after loading a network.
        /// </summary>
        /// <returns>point representing the center of the node</returns>
        public PointF GetMidPoint()
        {
            return new PointF((float)NodeRect.Location.X + ((float)NodeRect.Size.Width) / 2.0f,
                              (float)NodeRect.Location.Y + ((float)NodeRect.Size.Height) / 2.0f);
        }

        /// <summary>
        /// Called by the editor while moving the items around the screen
        /// </summary>
        /// <remarks>
        /// This is called by the editor for all selected nodes.  The drag
        /// will be called per selected node.  If a specialized node wants
        /// special control during a drag, they can overload this routine.
        /// </remarks>
        /// <param name="offset">Distance mouse has moved since last call</param>
        /// <param name="done">Whether this is the end of the drag operation</param>
        /// <param name="dragMode">The list of available directions to drag this item</param>
        /// <returns>If done, then return the new position of the node after
        /// the drag operaion.
        /// Otherwise, the editor will queue a paint event to draw the node at
        /// the new location.  Return a zero-sized rectangle to skip the redraw
        /// (like when collapsing a textbox - everything's moving, nothing's 
        /// changing size.)</returns>
        internal Rectangle Drag(Point offset, bool done, RectCorners dragMode)
        {
            Rectangle ret = new Rectangle();
            // Only grouped nodes take part in a drag; others get an empty rectangle back.
            if (!Grouped) return ret;
            // A reversible frame is undone by drawing it again at the same place, so the previous
            // frame is erased here before the new one is drawn.
            if (this.drag_rc != Rectangle.Empty)
                ControlPaint.DrawReversibleFrame(this.drag_rc, Color.Black, FrameStyle.Dashed);
            Point p1 = NodeRect.Location;
            Point p2 = new Point(NodeRect.Right, NodeRect.Bottom);
            switch (dragMode)
            {
                case RectCorners.OTHER: // Set the drag mode for moving the entire node.
                    p1.Offset(offset);
                    p2.Offset(offset);
                    break;

                case RectCorners.NW:
                    p1.Offset(offset);
                    break;
                case RectCorners.N:
                    p1.Y += offset.Y;
                    break;
                case RectCorners.NE:
                    // For NE the dragged corner is top-right, so the points are swapped to the
                    // top-right and bottom-left corners and only p1 moves; GetNormalizedRect
                    // rebuilds a proper rectangle afterwards.
                    p1 = new Point(NodeRect.Right, NodeRect.Top);
                    p2 = new Point(NodeRect.Left, NodeRect.Bottom);
                    p1.Offset(offset);
                    break;
                case RectCorners.E:
                    p2.X += offset.X;
                    break;
                case RectCorners.SE:
                    p2.Offset(offset);
                    break;
                case RectCorners.S:
                    p2.Y += offset.Y;
                    break;
                case RectCorners.SW:
                    // For SW the same swapped pair is used but p2, the bottom-left corner, takes
                    // the offset.
                    p1 = new Point(NodeRect.Right, NodeRect.Top);
                    p2 = new Point(NodeRect.Left, NodeRect.Bottom);
                    p2.Offset(offset);
                    break;
                case RectCorners.W:
                    p1.X += offset.X;
                    break;
                default:
                    break;
            }
            if (done == false)
            {
                this.drag_rc = Node.GetNormalizedRect(p1, p2);
                // The outline is drawn in the view's coordinates, so the rectangle is mapped
                // through the container before it is drawn and returned.
                this.drag_rc = nodeContainer.GetViewRectangle(this.drag_rc);
                ret = this.drag_rc;
                ControlPaint.DrawReversibleFrame(this.drag_rc, Color.Black, FrameStyle.Dashed);
            }
            else  // all drags done.  Go ahead and set some properties.
            {
                // On the final call no frame is drawn and the normalized rectangle is returned
                // unmapped, and drag_rc is reset so the next drag does not erase a stale frame.
                ret = Node.GetNormalizedRect(p1, p2);
                this.drag_rc = Rectangle.Empty;
            }
            return ret;
        }

        /// <summary>
        /// Builds and returnd a normal rectangle bounding the two supplied points.
        /// </summary>
        /// <param name="p1">Point to be corner of rectangle</param>
        /// <param name="p2">Point to be corner of rectangle</param>
        /// <returns>Rectangle that bounds p1 and p2</returns>
        public static Rectangle GetNormalizedRect(Point p1, Point p2)
        {
            // Dragging a handle past the opposite edge is fine because the result is always
            // rebuilt from the smaller coordinates. For p1 (50, 10) and p2 (20, 40) this gives X
            // 20, Y 10, Width 30 and Height 30.
            Rectangle ret = new Rectangle();
            if (p1.X < p2.X)
            {
                ret.X = p1.X;
                ret.Width = p2.X - p1.X;
            }
            else
            {
                ret.X = p2.X;
                ret.Width = p1.X - p2.X;
            }

            if (p1.Y < p2.Y)
            {
                ret.Y = p1.Y;
                ret.Height = p2.Y - p1.Y;
            }
            else
            {
                ret.Y = p2.Y;
                ret.Height = p1.Y - p2.Y;
            }
            return ret;
        }

        /// <summary>
        /// Is the mouse cursor over the node when the button is pressed?
        /// If so, it also selects the node.
        /// </summary>
        /// <param name="point">mouse click location</param>
        /// <param name="resizeMode">An out parameter to indicate whether we're over one of the
        /// resize rectangles, and which direction we can go in</param>
        /// <returns>True if selected</returns>
        public virtual bool TestSelect(Point point, out RectCorners resizeMode)
        {
            resizeMode = RectCorners.OTHER;
            if (NodeRect.Contains(point))
            {
                // Handles are tested before OTHER, whose rectangle is the full node; a click
                // inside the node but on no handle therefore always ends as OTHER.
                foreach (RectCorners corner in Enum.GetValues(typeof(RectCorners)))
                {
                    if (this.resizeRects[(int)corner].Contains(point))
                    {
                        resizeMode = corner;
                        break;
                    }
                }
                return true; // We contain our point
            }
            return false; // point not contained in node
        }
        
        public virtual ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
            edit.ToolTipText = "Bring up the editor for this node.";
            edit.Click += new EventHandler(edit_Click);
            menu.Items.Add(edit);
            edit = new ToolStripMenuItem("&Delete");
            edit.ToolTipText = "Delete the node from the network";
            edit.Click += new EventHandler(delete_Click);
            menu.Items.Add(edit);
            return menu;
        }

        void edit_Click(object sender, EventArgs e)
        {
            this.EditNode();
        }

        void delete_Click(object sender, EventArgs e)
        {
            nodeContainer.ExecuteCommand(new DeleteNodeCommand(this.ID));
        }

        /// <summary>
        /// Return a reference to the node's data structure
        /// </summary>
        /// <returns><see cref="NodeDataClass"/> for this node</returns>
        public NodeDataClass NodeData
        {
            get { return this._ndc; }
            set { this._ndc = value; }
        }

        /// <summary>
        /// Connect the two nodes.
        /// </summary>
        /// <remarks>This is very simple for some nodes, more complicated for others.
        /// Indeed, for some nodes it might be impossible.</remarks>
        public void AddDownstreamConnection(Node downNode)
        {
            // An ID is added only once, so connecting the same pair twice gives no duplicate link.
            if (this.NodeData.downstreamNodes.IndexOf(downNode.ID) < 0)
                this.NodeData.downstreamNodes.Add(downNode.ID);
        }

        /// <summary>
        /// Imports the network from the lines of the file.
        /// </summary>
        /// <param name="lineList">A list of all of the lines in the file.</param>
        /// <returns>True if everything was okay</returns>
        public virtual bool Import(List<string> lineList)
        {
            return NodeData.Import(lineList);
        }

        public void DisconnectAll()
        {
            this.NodeData.downstreamNodes.Clear();
        }

        public void ToggleSystemSetting()
        {
            // The flag is flipped first, and the new value is then pushed to every reachable
            // downstream node whose TopOfSystemID is this node.
            this.IsSystemDisplayed = !this.IsSystemDisplayed;
            List<int> nodesToProcess = new List<int>();
            nodesToProcess.AddRange(NodeData.downstreamNodes);
            while (nodesToProcess.Count > 0)
            {
                // This is a breadth-first walk over IDs. Branches are followed only through nodes
                // of this system, and since nodes are never marked as visited, an ID reached twice
                // is processed twice.
                Node node = nodeContainer.GetNodeFromID(nodesToProcess[0]);
                nodesToProcess.RemoveAt(0);
                // Unknown IDs (null) and nodes from other systems are skipped, and their
                // downstream links are not followed.
                if (node != null && node.NodeData.TopOfSystemID == this.ID)
                {
                    node.IsVisible = this.IsSystemDisplayed;
                    nodesToProcess.AddRange(node.NodeData.downstreamNodes);
                }
            }
        }

        /// <summary>
        /// Moves the node to the new location, not worrying about checking for collisions, jumping out
        /// of containers, etc.
        /// </summary>
        /// <remarks>Implemented to support drop and drag within a node container movements</remarks>
        /// <param name="newLoc">New location to move to</param>
        internal void MoveTo(Rectangle newLoc)
        {
            this.NodeRect = newLoc;
        }

        public virtual void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("BaseNode");
            writer.SetElementVal("X", this.NodeRect.X);
            writer.SetElementVal("Y", this.NodeRect.Y);
            writer.SetElementVal("Width", this.NodeRect.Width);
            writer.SetElementVal("Height", this.NodeRect.Height);
            writer.SetElementVal("Grouped", this.Grouped);
            writer.SetElementVal("DrawBorder", this.DrawBorder);
            writer.SetElementVal("Selected", this.Selected);
            writer.SetElementVal("IsSystemDisplayed", this.IsSystemDisplayed);
            writer.WriteEndElement();
        }

        public virtual bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("BaseNode"))
            {
                int x = nav.GetElementValInt("X");
                int y = nav.GetElementValInt("Y");
                int w = nav.GetElementValInt("Width");
                int h = nav.GetElementValInt("Height");
                // Loading goes through the NodeRect setter, so the minimum size is applied and the
                // node can be marked dirty.
                this.NodeRect = new Rectangle(x, y, w, h);
                this.Grouped = nav.GetElementValBool("Grouped");
                this.DrawBorder = nav.GetElementValBool("DrawBorder");
                // This is restored after Grouped, and Selected being true forces Grouped back to
                // true whatever was read.
                this.Selected = nav.GetElementValBool("Selected");
                // IsSystemDisplayed is optional so that saved data lacking it still loads; the
                // value then stays as it was.
                if (nav.HasChild("IsSystemDisplayed"))
                    this.IsSystemDisplayed = nav.GetElementValBool("IsSystemDisplayed");
                // Returns the navigator to the parent so the caller's position is the same as
                // before the call.
                nav.MoveToParent();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// ID for node.  Used for saving/loading so
        /// that connections are maintained.
        /// </summary>
        public int ID
        {
            get { return NodeData.ID; }
            set { NodeData.ID = value; }
        }

        public virtual bool ProcessClick(Point point)
        {
            return false;
        }

        /// <summary>
        /// If the node supports editing, set this true when there are unsaved changes.
        /// </summary>
        public bool Dirty
        {
            get { return isDirty; }
            set
            {
                isDirty = value;
            }
        }
    }

    /// <summary>
    /// Sample plug-in node class that just takes an image.
    /// </summary>
    /// <remarks>
    /// To use your own node class in the network, do the following:
    /// <list type="bullet">
    /// <item><description>Derive a class from <see cref="Node"/></description></item>
    /// <item><description>Override all the methods</description></item>
    /// <item><description>Add the component to a <see cref="ChartEditor.NodeContainerControl"/>'s
    /// <see cref="ChartEditor.NodeContainerControl.nodeToolbox"/> listing.</description></item>
    /// </list>
    /// </remarks>
    [Serializable()]
    public class ImageNode : Node 
    {
        /// <summary>
        /// image for the node
        /// </summary>
        private string imageFname;
        [NonSerialized()]
        public Image image;
        [NonSerialized()]
        private Form popup;

        /// <summary>
        /// Get the access to the string that contains the file name of the image
        /// </summary>
        public string ImageFname
        {
            get { return this.imageFname; }
            set
            {
                if (this.imageFname != value)
                {
                    this.imageFname = value;
                    // Files on disk take priority; any other name is resolved by the container,
                    // which lets a name that is not a path still yield an image.
                    if (File.Exists(this.imageFname))
                    {
                        this.image = Image.FromFile(this.imageFname);
                    }
                    else
                    {
                        this.image = nodeContainer.GetImage(this.imageFname);
                    }
                }
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="rect">bounding rectangle</param>
        /// <param name="source_fname">path to image we want</param>
        public ImageNode(INodeContainer inc, Rectangle rect, string source_fname, NodeDataClass newNodeData) 
            : base(inc, rect, newNodeData)
        {
            this.ImageFname = source_fname;
        }

        #region IO routines
        /// <summary>
        /// Saves the node
        /// </summary>
        /// <param name="writer"></param>
        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("ImageNode");
            // The BaseNode element is nested inside ImageNode, matching LoadState, which moves
            // into ImageNode before calling the base.
            base.SaveState(writer);
            writer.SetElementVal("ImageFname", this.ImageFname);
            // With no image loaded, ImageData is written as an empty string, and LoadState treats
            // an empty string as nothing to decode.
            string strData = "";
            if (this.image != null)
            {
                MemoryStream ms = new MemoryStream();
                // Saving in the image's RawFormat writes the data back in its original encoding
                // rather than converting it.
                this.image.Save(ms, this.image.RawFormat);
                byte[] data = ms.ToArray();
                strData = Convert.ToBase64String(data);
            }
            writer.SetElementVal("ImageData", strData); 
            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads a node's state from xml
        /// </summary>
        /// <remarks>Requires that the writer be at the correct element</remarks>
        /// <returns>True if the save was succesful</returns>
        public override bool LoadState(IDSXmlNav nav)
        {
            // If ImageNode is found but the base load fails, the navigator is left inside
            // ImageNode and false is returned.
            if (nav.MoveToChild("ImageNode") && base.LoadState(nav))
            {
                if (nav.HasChild("ImageFname"))
                    this.ImageFname = nav.GetElementVal("ImageFname");
                if (nav.HasChild("ImageData"))
				{					
				    string strData = nav.GetElementVal("ImageData");
				    if (strData.Length > 0)
				    {
				        byte[] data = Convert.FromBase64String(strData);
				        // The stream is left open because GDI+ images loaded from a stream need it
				        // kept alive for as long as the image is in use.
				        MemoryStream ms = new MemoryStream(data);
				        this.image = Image.FromStream(ms);
				    }
                }
                nav.MoveToParent();
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// This is the node's primitive drawing routine, used both in the editor
        /// and when there's no "draw" instance available.
        /// </summary>
        /// <param name="g">The drawing surface for the node</param>
        public override void Draw(Graphics g)
        {
            if (IsVisible == false) return;
            if (this.image != null)
                g.DrawImage(this.image, this.NodeRect);
            else 
                g.DrawImage(nodeContainer.GetImage(this.ImageFname), this.NodeRect);
            // The base draws after the picture so the handles and border show on top of it.
            base.Draw(g);
        }

        /// <summary>
        /// Perform the editing
        /// </summary>
        /// <returns>True if the editing is complete for this session</returns>
        public override bool EditNode()
        {
            //simplistic to get rid of ability to change image, as ultimately a 
            //node will have other parameters to edit
            //Get rid of this stub implementation in derived classes
            nodeContainer.ChangeImageForSelectedNode();
            return true;
        }

        /// <summary>
        /// Called from the form when a "ChangeImage" command is invoked for the selected rectangle.
        /// </summary>
        /// <param name="imageFname">new image file name</param>
        public void ChangeImage(string imageFname)
        {
            this.ImageFname = imageFname;
        }

        private Form Popup
        {
            get 
            {
                // A new form is made when the old one has been closed and disposed, so the popup
                // can be shown again after the user closes it.
                if (this.popup == null || this.popup.IsDisposed)
                    this.popup = new Form();
                return this.popup;
            }
        }

        public void PopupImage(Point p)
        {
            // Nothing pops up without an image, or when the file name is exactly "photo".
            if (this.image == null || this.ImageFname == "photo") return;
            // The popup is sized to the image's own pixel size and placed at the given point.
            this.Popup.SetBounds(p.X, p.Y, this.image.Width, this.image.Height);
            this.Popup.BackgroundImage = this.image;
            this.Popup.Show();
            this.Popup.BringToFront();
            this.Popup.Text = this.ImageFname;
        }

        #region context menu
        void changeImage_Click(object sender, EventArgs e)
        {
            nodeContainer.ChangeImageForSelectedNode();
        }

        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip cms = base.GetContextMenu();
            ToolStripSeparator sep = new ToolStripSeparator();
            ToolStripMenuItem item = new ToolStripMenuItem("Change &Image");
            item.ToolTipText = "Bring up the editor for this node.";
            item.Click += new EventHandler(this.changeImage_Click);
            // The separator and Change Image item are appended after the base Edit and Delete
            // items.
            cms.Items.AddRange(new ToolStripItem[] { sep, item });
            return cms;
        }
        #endregion
    }
}
