/*
 * Defines three diagram node types for a stream network. Stream nodes edit their data in a dialog,
 * change their icon by stream type and, when they head a system, draw a marker box whose click
 * toggles the system display. Tail nodes reuse all of that and work out the minimum inflow still
 * needed after subtracting the flow requested by every stream in the same system. Return flow
 * nodes and stream nodes both add one disconnect menu item per downstream link, and each item
 * sends a DisconnectNodesCommand to the container.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using NodeContainer;
using IDS;
using IDSCUReader;

using SWAP_NG.Data;
using SWAP_NG.Editors;

namespace SWAP_NG.Nodes
{
	[ Serializable ]
	public class StreamNode : ImageNode
	{
		public StreamNode( INodeContainer inc, Rectangle rect, string fname ) : base( inc, rect, fname, 
			new StreamData() )
		{
		}
		
		/// <summary>
		/// Lets subclasses such as TailNode supply their own data object in place of a new
		/// StreamData.
		/// </summary>
		public StreamNode( INodeContainer inc, Rectangle rect, string fname, NodeDataClass ndc ) : base( inc, rect, fname, ndc )
		{}
		
		public StreamData Data
		{
			get
			{ 
				// Yields null when NodeData is not a StreamData.
				return NodeData as StreamData; 
			}
		}

		public override void SaveState( IDSXmlTextWriter writer )
		{
			base.SaveState( writer );
		}
		
		public override bool LoadState( IDSXmlNav nav )
		{
			return base.LoadState( nav );
		}

		public override bool EditNode()
		{
			StreamData sd = NodeData as StreamData;
			SWAP_Project project = Node.nodeContainer.ContainerNetwork.Project as SWAP_Project;
			StreamEditor ste = new StreamEditor(this, sd);
			// Only the OK result replaces the data. After that the icon is refreshed and the
			// project recomputes system IDs from the edited data.
			if (ste.ShowDialog() == DialogResult.OK)
			{
				NodeData = ste.SD;
				Dirty = true;
				SetStreamImage();
				project.ResetSystemIDs();
				return true;
			}
			return false;
		}

		private void SetStreamImage()
		{
			// UNKNOWN reuses the check icon. Any other value leaves the image as it is.
			switch (Data.streamType)
			{
				case (StreamData.StreamTypes.CANAL):
					ChangeImage("stream_canal");
					break;
				case (StreamData.StreamTypes.CHECK):
					ChangeImage("stream_check");
					break;
				case (StreamData.StreamTypes.LATERAL):
					ChangeImage("stream_lateral");
					break;
				case (StreamData.StreamTypes.UNKNOWN):
					ChangeImage("stream_check");
					break;
			}
		}

		public override ContextMenuStrip GetContextMenu()
		{
			ContextMenuStrip cms = base.GetContextMenu();
				// Adds one item per downstream ID that resolves to a node, and skips IDs that
				// resolve to nothing. Label nodes are titled by their label text, other nodes by
				// their data name.
				if (NodeData.downstreamNodes.Count > 0)
				{
					ToolStripSeparator tss = new ToolStripSeparator();
					cms.Items.Add(tss);
                                        foreach (int id in NodeData.downstreamNodes)
					{
						Node node = Node.nodeContainer.GetNodeFromID(id);
						if (node != null)
						{
							if (node is LabelNode)
							{
								ToolStripMenuItem tsmi = new ToolStripMenuItem("&Disconnect Label (" +
									(node as LabelNode).Label + ")");
								tsmi.ToolTipText = "Remove the connection to the label.";
								tsmi.Click += new EventHandler(disconnectStream_Click);
								// The ID stored here is unboxed in disconnectStream_Click to find
								// the target node again.
								tsmi.Tag = node.ID;
								cms.Items.Add(tsmi);
							}
							else
							{
								ToolStripMenuItem tsmi = new ToolStripMenuItem("&Disconnect " + node.NodeData.name);
								tsmi.ToolTipText = "Remove the connection to the downstream node.";
								tsmi.Click += new EventHandler(disconnectStream_Click);
								tsmi.Tag = node.ID;
								cms.Items.Add(tsmi);
							}
						}
					}
				}
			return cms;
		}

        private void disconnectStream_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			int id = (int) tsmi.Tag;
			Node toNode = Node.nodeContainer.GetNodeFromID(id);

            Node.nodeContainer.ExecuteCommand(new DisconnectNodesCommand(this, toNode));
		}

		/// <summary>
		/// Half the side of the top-of-system box in pixels, so the box is 8 pixels square.
		/// </summary>
		static int wid = 4;
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			if (NodeData.IsTopOfSystem)  // show top of system
			{
				// The box centre sits wid pixels left of and above the node's top-left corner. For
				// a NodeRect at (100,50) the centre is (96,46) and the box spans (92,42) to
				// (100,50).
				PointF pt = new PointF(NodeRect.Left - StreamNode.wid, (float)(NodeRect.Top - wid));
				// A displayed system gets a minus sign (horizontal bar only); otherwise a plus
				// sign is drawn.
				if (this.IsSystemDisplayed)
				{
					g.DrawLine(Pens.Black, pt.X - wid, pt.Y, pt.X + wid, pt.Y);
					g.DrawRectangle(Pens.Black, pt.X - wid, pt.Y - wid, wid * 2, wid * 2);
				}
				else
				{
					g.DrawLine(Pens.Black, pt.X - StreamNode.wid, pt.Y, pt.X + StreamNode.wid, pt.Y);
					g.DrawLine(Pens.Black, pt.X, pt.Y - StreamNode.wid, pt.X, pt.Y + StreamNode.wid);
					g.DrawRectangle(Pens.Black, pt.X - StreamNode.wid, pt.Y - StreamNode.wid, 
						StreamNode.wid * 2, StreamNode.wid * 2);
				}

				// A ring around the node marks it as a system top, drawn red when the system is
				// independent.
				Pen p = new Pen(Color.Black, 3.0f);
				if (Data.IsIndependent)
				{
					p = new Pen(Color.Red, 3.0f);
				}

				Rectangle r = NodeRect;
				// Growing the rectangle by 2 on each side keeps the ring just outside the node
				// image.
				r.Inflate(new Size(2, 2));
				g.DrawEllipse(p, r);
			}
		}

		public bool SystemBoxClicked(int x, int y)
		{
			if (NodeData.IsTopOfSystem)  // show top of system
			{
				// Matches the drawn box: with NodeRect at (100,50) the hit area starts at (92,42)
				// and is 8 by 8. Rectangle.Contains excludes the right and bottom edges.
				Point pt = new Point(NodeRect.Left - wid * 2, NodeRect.Top - wid * 2);
				Rectangle r = new Rectangle(pt.X, pt.Y, wid * 2, wid * 2);
				return r.Contains(x, y);
			}
			return false;
		}

		public override Cursor GetNodeCursor(int x, int y)
		{
			Cursor cur = base.GetNodeCursor(x, y);
			if (SystemBoxClicked(x, y))
			{
				cur = Cursors.Hand;
			}
			return cur;
		}

		public override bool TestSelect(Point point, out RectCorners resizeMode)
		{
			// The box lies outside NodeRect, so without this test clicks on it would not select
			// the node.
			return base.TestSelect(point, out resizeMode) || SystemBoxClicked(point.X, point.Y);
		}

		public override bool ProcessClick(Point point)
		{
			// A box click toggles the system and is consumed; any other click goes to the base
			// class.
			if (SystemBoxClicked(point.X, point.Y))
			{
				this.ToggleSystemSetting();
				return true;
			}
			return base.ProcessClick(point);
		}
	}

	[ Serializable ]
	public class TailNode : StreamNode
	{
		public TailNode( INodeContainer inc, Rectangle rect, string fname ) : base( inc, rect, fname, 
			new TailNodeData() )
		{}
		
		public TailNodeData TNData
		{
			get
			{ 
				return NodeData as TailNodeData; 
			}
		}

		public override void SaveState(IDSXmlTextWriter writer)
		{
			base.SaveState (writer);
		}

		public override bool LoadState(IDSXmlNav nav)
		{
			return base.LoadState (nav);
		}

		/// <summary>
		/// Unlike StreamNode.EditNode, this neither changes the icon nor resets system IDs.
		/// </summary>
		public override bool EditNode()
		{
			TailNodeEditor tne = new TailNodeEditor(TNData);
			if (tne.ShowDialog() == DialogResult.OK)
			{
				NodeData = tne.TND;
				this.Dirty = true;
				return true;
			}
			return false;
		}

		public void InitializeSchedule(int startYear, int endYear)
		{
			TNData.InitializeSchedule(startYear, endYear);
		}

		public float CalculateMinInflow(bool is_irrigating, float startRamFrac, DateTime d)
		{
			// add up diversions from tributary streams
			Node.nodeContainer.GetNodeFromID(ID);
			// An ID of zero or less means the node belongs to no system, so the full minimum flow
			// is returned.
			int topNodeID = Data.TopOfSystemID;
			float flowInSystem = 0.0f;
			if (topNodeID > 0)
			{
				if (is_irrigating)
				{
					// Sums requested flow from every StreamNode in the network, including
					// TailNodes and this node, whose top-of-system ID matches.
					foreach (Node sn in Node.nodeContainer.ContainerNetwork.NodeList)
					{
						StreamNode strN = sn as StreamNode;
						if (strN != null)
						{
							if (strN.Data.TopOfSystemID == Data.TopOfSystemID)
							{
								{
									flowInSystem += strN.Data.GetRequestedFlow(startRamFrac, d);
								}
							}
						}
					}
				}
			}
			// Clamped at zero. For a minimum flow of 10, a system request of 4 gives 6, and a
			// request of 12 gives 0.
			return Math.Max(TNData.GetMinFlow(d) - flowInSystem, 0.0f);
		}
	}

	[Serializable()]
    public class ReturnFlowNode : InflowNode
    {
        public ReturnFlowNode(INodeContainer inc, Rectangle rect, string fname)
			: 
            base(inc, rect, fname, new ReturnFlowData()) 
        { }

        public ReturnFlowData Data
        {
            get
            {
                return NodeData as ReturnFlowData;
            }
        }

        public override void SaveState(IDSXmlTextWriter writer)
        {
            base.SaveState(writer);
        }

        public override bool LoadState(IDSXmlNav nav)
        {
            return base.LoadState(nav);
        }

        public override bool EditNode()
        {
            ReturnFlowEditor rfe = new ReturnFlowEditor(NodeData as ReturnFlowData);
            if (rfe.ShowDialog() == DialogResult.OK)
            {
                // Stores a deep copy, so the node does not share the editor's data object.
                NodeData = rfe.returnFlowData.DeepCopy();
                this.Dirty = true;
                return true;
            }
            return false;
        }

        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip cms = base.GetContextMenu();
            // Same menu as StreamNode, except that label nodes get no special title.
            if (NodeData.downstreamNodes.Count > 0)
            {
                    ToolStripSeparator tss = new ToolStripSeparator();
                    cms.Items.Add(tss);
                    foreach (int id in NodeData.downstreamNodes)
                    {
                        Node node = Node.nodeContainer.GetNodeFromID(id);
                        if (node != null)
                        {
													ToolStripMenuItem tsmi = new ToolStripMenuItem("&Disconnect " + node.NodeData.name);
													tsmi.ToolTipText = "Remove the connection to node.";
													tsmi.Click += new EventHandler(disconnectStream_Click);
													tsmi.Tag = node.ID;
													cms.Items.Add(tsmi);
                        }
                    }
            }
            return cms;
        }

        private void disconnectStream_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            int id = (int)tsmi.Tag;
            Node toNode = Node.nodeContainer.GetNodeFromID(id);

            Node.nodeContainer.ExecuteCommand(new DisconnectNodesCommand(this, toNode));
        }
    }
}
