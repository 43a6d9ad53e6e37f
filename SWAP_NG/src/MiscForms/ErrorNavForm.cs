/*
 * Messages and nodes are parallel lists: the message at row i refers to nodes[i], so SetLists
 * needs both lists in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NodeContainer;

namespace SWAP_NG.MiscForms
{
    /// <summary>
    /// Lists messages about nodes; GetNode gives the node of the selected message.
    /// </summary>
    public class ErrorNavForm : Form
    {
        List<Node> nodes = new List<Node>();

        public ListBox lbErrors;

        public ErrorNavForm()
        {
            InitializeComponent();
        }

        public void SetLists(List<string> messages, List<Node> errorNodes)
        {
            lbErrors.Items.Clear();
            lbErrors.Items.AddRange(messages.ToArray());
            // The caller's list is kept by reference, not copied.
            nodes = errorNodes;
        }

        public Node GetNode()
        {
            int i = lbErrors.SelectedIndex;
            // No selection (-1), or a row with no matching node, gives null.
            return i >= 0 && i < nodes.Count ? nodes[i] : null;
        }

        private void InitializeComponent()
        {
            this.lbErrors = new ListBox();
            this.lbErrors.Dock = DockStyle.Fill;
            this.lbErrors.HorizontalScrollbar = true;
            this.Controls.Add(this.lbErrors);
            this.ClientSize = new Size(500, 240);
            this.Text = "Problems";
        }
    }
}
