/*
 * Represents an inflow point in the node network whose payload is InflowData, either created fresh
 * or supplied to the constructor. Editing opens an editor on the current data, keeps a deep copy
 * of the result when accepted, marks the node dirty and has the project refresh its
 * period-of-record dependencies. The context menu adds one disconnect entry per downstream stream
 * or label node, tagged with that node's ID. The click handler reads the ID back and issues a
 * disconnect command through the shared node container.
 */
using System;
using System.Linq;

namespace SWAP_NG.Nodes
{
    /// <summary>
    ///   Inflow node.
    /// </summary>
    [Serializable]
    public class InflowNode : NodeContainer.ImageNode
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////////
        public InflowNode(NodeContainer.INodeContainer inc, System.Drawing.Rectangle rect, string fname )
            : base(inc, rect,fname, new SWAP_NG.Data.InflowData())
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        public InflowNode(NodeContainer.INodeContainer inc, System.Drawing.Rectangle rect, string fname, NodeContainer.NodeDataClass ndc)
            : base(inc, rect, fname, ndc)
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the InflowData data associated with the node.
        /// </summary>
        public virtual SWAP_NG.Data.InflowData Data
        {
			get 
			{ 
				// The `as` cast yields null when NodeData holds another data type, so callers such
				// as InitializeSchedule need the node to have been built with InflowData.
				return NodeData as SWAP_NG.Data.InflowData; 
			}
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Save the contents of the node.
        /// </summary>
        /// <param name="writer"></param>
        public override void SaveState(IDS.IDSXmlTextWriter writer)
        {
            // Adds nothing inflow-specific, so everything written comes from the base node.
            base.SaveState(writer);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Load the contents of the node.
        /// </summary>
        /// <param name="nav"></param>
        public override bool LoadState(IDS.IDSXmlNav nav)
        {
            // Loading likewise relies entirely on the base node, and its success flag is passed
            // through unchanged.
            return base.LoadState(nav);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Provide the node with an editor.
        /// </summary>
        /// <returns></returns>
        public override bool EditNode()
        {
            // The editor works from the node's current data object.
            SWAP_NG.Editors.InflowEditor nwe = new SWAP_NG.Editors.InflowEditor(NodeData as SWAP_NG.Data.InflowData);
            if (nwe.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Keeps a deep copy of the editor's result, so the node does not hold the editor's
                // own object after the dialog closes.
                this.NodeData = nwe.inflowData.DeepCopy();
                this.Dirty = true;

                // The accepted edit may change the period of record, so the project is asked to
                // bring dependent settings up to date before reporting success.
                SWAP_Project.self.UpdatePeriodOfRecordDependencies();
                return true;
            }
            return false;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initialize the period of record from the project settings.
        /// </summary>
        /// <param name="startYear"></param>
        /// <param name="endYear"></param>
        public void InitializeSchedule(int startYear, int endYear)
        {
            // Sets the inflow's period of record to the given start and end years.
            Data.SetPeriodOfRecord(startYear, endYear);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Context menu for the node.  Includes option to disconnect
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Forms.ContextMenuStrip GetContextMenu()
        {
            System.Windows.Forms.ContextMenuStrip ctxm = base.GetContextMenu();
			// With no downstream connections the base menu is returned as is, without a separator.
			if( NodeData.downstreamNodes.Count > 0 )
			{
				SWAP_Project project = nodeContainer.ContainerNetwork.Project as SWAP_Project;

				System.Windows.Forms.ToolStripSeparator seperator = new System.Windows.Forms.ToolStripSeparator();
				ctxm.Items.Add( seperator );
				// Downstream nodes that are neither StreamNode nor LabelNode get no menu entry.
				foreach(int downstream in NodeData.downstreamNodes)
				{
					NodeContainer.Node node = NodeContainer.Node.nodeContainer.GetNodeFromID(downstream);
					StreamNode stream = node as StreamNode;
					if( stream != null )
					{
						System.Windows.Forms.ToolStripMenuItem removeMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Disconnect Canal (" + stream.NodeData.name + ")");
						removeMenuItem.ToolTipText = "Remove the connection to the service area.";
						removeMenuItem.Click += new System.EventHandler(this.disconnect_Click);
						// The Tag carries the downstream node's ID so disconnect_Click can tell
						// which connection to remove.
						removeMenuItem.Tag = downstream;
						ctxm.Items.Add(removeMenuItem);
					}
					else if( node is LabelNode )
					{
						LabelNode label = node as LabelNode;
						System.Windows.Forms.ToolStripMenuItem removeMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Disconnect Label (" + label.Label + ")");
						removeMenuItem.ToolTipText = "Remove the connection to the label.";
						removeMenuItem.Click += new System.EventHandler(this.disconnect_Click);
						removeMenuItem.Tag = downstream;
						ctxm.Items.Add(removeMenuItem);
					}
				}
			}
			return ctxm;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Disconnect Menu Item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void disconnect_Click(object sender, System.EventArgs e)
        {
            SWAP_Project project = nodeContainer.ContainerNetwork.Project as SWAP_Project;
            // Assumes the sender is one of the menu items built in GetContextMenu, whose Tag holds
            // an int node ID.
            NodeContainer.Node downstream = NodeContainer.Node.nodeContainer.GetNodeFromID((int)(sender as System.Windows.Forms.ToolStripMenuItem).Tag);
            // The disconnection runs as a container command, with this node upstream and the
            // tagged node downstream.
            NodeContainer.Node.nodeContainer.ExecuteCommand(new NodeContainer.DisconnectNodesCommand(this, downstream));
        }
    }
}
