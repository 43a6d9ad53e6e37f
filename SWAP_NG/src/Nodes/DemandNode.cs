/*
 * Gives a demand node, drawn as an image, its DemandData and its editing and disconnect behaviour.
 * Editing runs a modal DemandEditor over the node's data together with the project's ET_DB and
 * crop data. On OK the node takes a copy of the result, refreshes its image and updates the
 * project's period-of-record dependencies. Its context menu adds disconnect items for the linked
 * stream and for each downstream node, and each item sends a DisconnectNodesCommand through the
 * node container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NodeContainer;
using IDS;
using SWAP_NG.Data;
using SWAP_NG.Editors;

namespace SWAP_NG.Nodes
{
    [Serializable]
    public class DemandNode : ImageNode
    {
        /// <summary>
        /// Each new demand node gets its own fresh DemandData instance.
        /// </summary>
        public DemandNode(INodeContainer inc, Rectangle rect, string fname)
            : base(inc, rect, fname, new DemandData())
        {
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
            SWAP_Project proj = SWAP_Project.self;

            DemandEditor de = new DemandEditor(NodeData as DemandData, proj.ET_DB, proj.cropData);
            if (de.ShowDialog() == DialogResult.OK)
            {
                // A deep copy keeps the node's data separate from the editor's object after the
                // dialog closes.
                NodeData = de.demandData.DeepCopy();

                Dirty = true;
                // The image depends on the new data, so it is refreshed only after NodeData is
                // replaced.
                SetImage();
                // Update period of record
                proj.UpdatePeriodOfRecordDependencies();
                // Only OK returns true; a cancel leaves the data, Dirty and the image unchanged.
                return true;
            }
            else
                return false;
        }

        private void SetImage()
        {
            // Data that reports HasGW gets the "demand_well" image; all other data gets "demand".
            if ((NodeData as DemandData).HasGW())
            {
                ChangeImage("demand_well");
            }
            else
            {
                ChangeImage("demand");
            }
        }

        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip menu = base.GetContextMenu();
            ToolStripSeparator sep = new ToolStripSeparator();
            menu.Items.Add(sep);

            SWAP_Project proj = Node.nodeContainer.ContainerNetwork.Project as SWAP_Project;
            StreamNode stream = proj.GetStreamForNode(this);
            // The canal item appears only when the project finds a stream for this node.
            if (stream != null)
            {
                ToolStripMenuItem miDisconnectCanal = new ToolStripMenuItem("&Disconnect Canal");
                miDisconnectCanal.ToolTipText = "Remove the connection to the service area.";
                miDisconnectCanal.Click += new EventHandler(disconnectStream_Click);
                menu.Items.Add(miDisconnectCanal);
            }

            // A second separator is added only when there are downstream IDs; for example, two IDs
            // give one separator and two items.
            if (NodeData.downstreamNodes.Count > 0)
            {
                sep = new ToolStripSeparator();
                menu.Items.Add(sep);
                foreach (int dsNode in NodeData.downstreamNodes)
                {
                    Node node = Node.nodeContainer.GetNodeFromID(dsNode);
                    ToolStripMenuItem miDisconnectDsNode;
                    if (node is LabelNode)
                    {
                        miDisconnectDsNode = new ToolStripMenuItem("&Disconnect Label (" + (node as LabelNode).Label + ")");
                    }
                    else
                    {
                        miDisconnectDsNode = new ToolStripMenuItem("&Disconnect " + node.NodeData.name);
                    }
                    miDisconnectDsNode.ToolTipText = "Remove the connection to the node.";
                    miDisconnectDsNode.Click += new EventHandler(disconnectNode_Click);
                    // The click handler reads this ID back, so one handler serves every downstream
                    // item.
                    miDisconnectDsNode.Tag = dsNode; // The ID of the downstream node
                    menu.Items.Add(miDisconnectDsNode);
                }
            }

            return menu;
        }

        private void disconnectStream_Click(object sender, EventArgs e)
        {
            SWAP_Project proj = Node.nodeContainer.ContainerNetwork.Project as SWAP_Project;
            // The stream is looked up again at click time rather than kept from when the menu was
            // built.
            StreamNode stream = proj.GetStreamForNode(this);

            // Process the command
            Node.nodeContainer.ExecuteCommand(new DisconnectNodesCommand(stream, this));
        }

        /// <summary>
        /// The stream is passed first and this node second, while this handler passes this node
        /// first and the downstream node second.
        /// </summary>
        private void disconnectNode_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            int nodeId = (int)menuItem.Tag;
            Node node = Node.nodeContainer.GetNodeFromID(nodeId);

            // Process the command
            Node.nodeContainer.ExecuteCommand(new DisconnectNodesCommand(this, node));

        }
    }
}
