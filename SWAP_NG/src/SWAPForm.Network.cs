using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDS;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// Network menu: the stream and return flow summary grids, link drawing settings and the
    /// import of a network from a text file.
    /// </summary>
    public partial class SWAPForm
    {
        partial void InitNetworkMenu()
        {
            networkMenu.DropDownItems.Add("&Stream Summary...", null, miStreamSummary_Click);
            networkMenu.DropDownItems.Add("&Return Flow Summary...", null, miReturnFlowSummary_Click);
            networkMenu.DropDownItems.Add("&Customize Links...", null, miCustomize_Click);
            networkMenu.DropDownItems.Add(new ToolStripSeparator());
            networkMenu.DropDownItems.Add("&Import Network...", null, miImportNetwork_Click);
        }

        void miStreamSummary_Click(object sender, EventArgs e)
        {
            ShowSummary("Stream Summary", new StreamSummaryTableData(SWAP_Project.self.StreamNodes));
        }

        void miReturnFlowSummary_Click(object sender, EventArgs e)
        {
            List<ReturnFlowNode> nodes = new List<ReturnFlowNode>();
            foreach (Node n in SWAP_Project.self.NodeList)
            {
                if (n is ReturnFlowNode)
                    nodes.Add((ReturnFlowNode)n);
            }
            ShowSummary("Return Flow Summary", new RFSummaryTableData(nodes));
        }

        /// <summary>
        /// The grid writes each edit straight into the nodes' data.
        /// </summary>
        void ShowSummary(string title, IObjectGridData data)
        {
            Form dlg = new Form();
            dlg.Text = title;
            dlg.ClientSize = new Size(600, 400);
            IDSGrid grid = new IDSGrid();
            grid.Dock = DockStyle.Fill;
            dlg.Controls.Add(grid);
            grid.DataSource = data;
            dlg.ShowDialog(this);
            SWAP_Project.self.SetDirty();
            container.Invalidate();
        }

        void miCustomize_Click(object sender, EventArgs e)
        {
            CustomizeEditor ce = new CustomizeEditor(SWAP_Project.self.customizeData);
            if (ce.ShowDialog(this) == DialogResult.OK)
            {
                SWAP_Project.self.SetDirty();
                container.Invalidate();
            }
        }

        void miImportNetwork_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Network text files (*.txt)|*.txt|All files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
                ImportNetwork(ofd.FileName);
        }

        /// <summary>
        /// Adds the nodes of a network text file to the canvas. Each node is a line with its kind
        /// (StreamNode, TailNode, DemandNode, InflowNode, ReturnFlowNode or LabelNode) followed by
        /// the lines that node's Import reads; blank lines between nodes are skipped.
        /// </summary>
        public void ImportNetwork(string fname)
        {
            List<string> lines = new List<string>(File.ReadAllLines(fname));
            while (lines.Count > 0)
            {
                string kind = lines[0].Trim();
                lines.RemoveAt(0);
                Node n;
                switch (kind)
                {
                    case "": continue;
                    case "StreamNode": n = new StreamNode(container, NewNodeRect(), "stream_canal"); break;
                    case "TailNode": n = new TailNode(container, NewNodeRect(), "stream_check"); break;
                    case "DemandNode": n = new DemandNode(container, NewNodeRect(), "demand"); break;
                    case "InflowNode": n = new InflowNode(container, NewNodeRect(), ""); break;
                    case "ReturnFlowNode": n = new ReturnFlowNode(container, NewNodeRect(), ""); break;
                    case "LabelNode": n = new LabelNode(container, NewNodeRect()); break;
                    default: throw new FormatException("Unknown node kind: " + kind);
                }
                n.Import(lines);
                // the stream's picture follows the type read
                if (kind == "StreamNode")
                    ((StreamNode)n).ChangeImage("stream_" + ((StreamNode)n).Data.streamType.ToString().ToLower());
                AddNode(n);
            }
        }
    }
}
