/*
 * A diagram node that draws a text label, centred in the node rectangle, in its own font and
 * colour. The text, font and colour are persisted through SaveState and LoadState, and through
 * binary serialization, where the brush is skipped and rebuilt from LabelColor when next needed.
 * Text comes either from the label editor dialog in EditNode or from an import block that ends at
 * an "<end label>" line. The context menu adds a command that disconnects the label from all other
 * nodes, and OnDeserialized gives nodes saved without data a fresh LabelData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Editors;


namespace SWAP_NG.Nodes
{
    /// <summary>
    /// Label node is a text node that displays the lable imported by a import edit operation
    /// </summary>
    [Serializable]
    public class LabelNode : Node
    {
        // Fonts, brushes, and strings
        // ---------------------------
        Font _font = new Font("Arial", 10.0f);
        public Font LabelFont { get { return _font; } set { _font = value; } }

        string _label = "Label";
        public string Label { get { return _label; } set { _label = value; } }

        [NonSerialized]
        SolidBrush _brush = (SolidBrush)Brushes.Black;
        /// <summary>
        /// NonSerialized leaves _brush null after binary deserialization; this getter then rebuilds
        /// it from LabelColor.
        /// </summary>
        public SolidBrush LabelBrush { get { if (_brush == null) _brush = new SolidBrush(LabelColor); return _brush; } set { _brush = value; } }

        private Color _labelColor = Color.Black;
        /// <summary>
        /// Setting the colour also replaces the brush, so LabelBrush and LabelColor stay in step.
        /// </summary>
        public Color LabelColor { get { return _labelColor; } set { _labelColor = value; LabelBrush = new SolidBrush(value); } }

        public LabelNode(INodeContainer inc, Rectangle rect)
            : base(inc, rect, new LabelData())
        {
        }

        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("LabelNode"); // </LabelNode>
            base.SaveState(writer);

            // Save Label Font
            writer.WriteStartElement("LabelFont");
            writer.SetElementVal("Name", LabelFont.Name);
            writer.SetElementVal("Size", LabelFont.Size);
            writer.SetElementVal("Style", (int)LabelFont.Style);
            writer.WriteEndElement();

            writer.SetElementVal("LabelText", Label);
            // The colour is stored as its 32-bit ARGB integer, which Color.FromArgb turns back
            // into the same colour in LoadState.
            writer.SetElementVal("LabelColor", LabelColor.ToArgb());
            writer.WriteEndElement();
        }

        public override bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("LabelNode") && base.LoadState(nav))
            {
                // Load Label Font
                if (nav.MoveToChild("LabelFont"))
                {
                    string fontName = nav.GetElementVal("Name");
                    float fontSize = nav.GetElementValFloat("Size");
                    int fontStyle = nav.GetElementValInt("Style");
                    LabelFont = new Font(fontName, fontSize, (FontStyle)fontStyle);
                    nav.MoveToParent();
                }

                Label = nav.GetElementVal("LabelText");

                int labelColor = nav.GetElementValInt("LabelColor");
                LabelColor = Color.FromArgb(labelColor);
                nav.MoveToParent();
                return true;
            }
            return false;
        }

        // DRAWING
        // -------
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // The base drawing always runs first; only the text is skipped when the node is
            // hidden.
            if (IsVisible == false)
                return;

            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Center;
            fmt.LineAlignment = StringAlignment.Center;
            // With both alignments centred, the text sits in the middle of NodeRect and is clipped
            // to it; ResizeLabelRectToText can grow the rectangle to fit.
            g.DrawString(Label, LabelFont, LabelBrush, NodeRect, fmt);
        }

        public void ResizeLabelRectToText(Graphics g)
        {
            SizeF sizef = g.MeasureString(Label, LabelFont);
            // Adding 1 before truncating rounds the measured size up, so 52.3 by 15.6 becomes 53
            // by 16 and the text fits; the top-left corner stays where it was.
            NodeRect = new Rectangle(NodeRect.Location, new Size((int)(sizef.Width+1), (int)(sizef.Height+1)));
        }

            public override bool EditNode()
        {
            LabelEditor ie = new LabelEditor(DrawBorder, Label, LabelFont, LabelColor);
            // The node changes only when the dialog returns OK; on cancel all four values stay as
            // they were and false is returned.
            if (ie.ShowDialog() == DialogResult.OK)
            {
                DrawBorder = ie.DrawBorder;
                Label = ie.Label;
                LabelFont = ie.LabelFont;
                LabelColor = ie.LabelColor;
                return true;
            }
            return false;
        }

        public override bool Import(List<string> lineList)
        {
            string nextLine = lineList[0];
            lineList.RemoveAt(0);
            // Lines are read until the "<end label>" line, which is consumed too, and a newline is
            // added only when both the text so far and the next line are non-empty. For example,
            // lines A, an empty line and B give "A\nB". If the marker is missing, lineList[0]
            // throws once the list is empty.
            Label = "";
            while (nextLine != "<end label>")
            {
                if (Label.Length > 0 && nextLine.Length > 0)
                    Label += "\n";
                Label += nextLine;
                nextLine = lineList[0];
                lineList.RemoveAt(0);
            }

            return true;
        }

        // Context Menu
        // ------------
        public override ContextMenuStrip GetContextMenu()
        {
            // The base menu is extended, not replaced, with a separator and the disconnect item.
            ContextMenuStrip cms = base.GetContextMenu();

            ToolStripSeparator tss = new ToolStripSeparator();
            cms.Items.Add(tss);

            ToolStripMenuItem mi = new ToolStripMenuItem("&Disconnect From All");
            mi.ToolTipText = "Remove the label's connection to all other nodes.";
            mi.Click += new EventHandler(click_mi_Click);
            cms.Items.Add(mi);

            return cms;
        }

        private void click_mi_Click(object sender, EventArgs e)
        {
            // The disconnect goes through nodeContainer.ExecuteCommand rather than changing the
            // links here directly.
            nodeContainer.ExecuteCommand(new DisconnectNodesCommand(null, this));
        }

        // Deserialization
        // ===============
        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Runs after binary deserialization: a node saved without NodeData gets a fresh
            // LabelData, and every deserialized label is made visible.
            if (NodeData == null)
            {
                NodeData = new LabelData();
                ID = ID;    // Create a unique ID for this node
            }
            IsVisible = true;
        }
    }
}
