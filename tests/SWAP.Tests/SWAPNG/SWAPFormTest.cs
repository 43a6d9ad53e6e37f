/*
 * Drives a freshly shown main window through its tool strip, menus and container commands, then
 * checks the project state that results. Each test puts a new SWAP_Project into the static
 * SWAP_Project.self before building the form, and reads nodes and links back through that static.
 * Nodes are added by clicking a tool strip button and taking the last entry of NodeList. Connects,
 * moves and deletes go through ExecuteCommand so that Undo and Redo can reverse them. Mouse input
 * is replayed by calling Control's protected handlers on the container through reflection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NodeContainer;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// The main window as the program starts it, and network edits with undo/redo through its
    /// ContainerDA and SWAP_Project. Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class SWAPFormTest
    {
        SWAPForm form;

        [SetUp]
        public void SetUp()
        {
            // The project is set before the form is built, so NodeList starts empty (the first
            // test checks for 0) and the new form can be checked against this same instance.
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
        }

        /// <summary>
        /// Clicks every tool strip item whose text is Canal, as a user would, and returns the last
        /// node in NodeList. This relies on there being one such button and on each click appending
        /// one StreamNode, so a second call returns a different node.
        /// </summary>
        StreamNode AddCanal()
        {
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Canal")
                    item.PerformClick();
            return (StreamNode)SWAP_Project.self.NodeList[SWAP_Project.self.NodeList.Count - 1];
        }

        [Test]
        public void StartCreatesProjectContainerAndMenu()
        {
            Assert.AreSame(form.container, SWAP_Project.self.container);
            Assert.AreSame(SWAP_Project.self, form.container.ContainerNetwork);
            Assert.AreSame(form, SWAP_Project.self.parentForm);
            Assert.IsNotNull(SWAP_Project.self.lm);
            Assert.AreEqual("&File", form.menuStrip.Items[0].Text);
            Assert.AreEqual("&Edit", form.menuStrip.Items[1].Text);
            Assert.AreEqual(0, SWAP_Project.self.NodeList.Count);
        }

        [Test]
        public void ConnectUndoRedo()
        {
            StreamNode a = AddCanal();
            StreamNode b = AddCanal();
            Assert.AreEqual(2, SWAP_Project.self.NodeList.Count);
            Assert.AreEqual(StreamData.StreamTypes.CANAL, a.Data.streamType);

            // The connection is recorded in two places: the link manager's link and the upstream
            // node's downstreamNodes list. Each step below checks both.
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
            Assert.IsInstanceOf<StreamLinkData>(SWAP_Project.self.lm.GetLink(a, b));
            Assert.Contains(b.ID, a.NodeData.downstreamNodes);

            // Undo has to clear both records, not only the link.
            form.container.Undo();
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, b));
            Assert.IsFalse(a.NodeData.downstreamNodes.Contains(b.ID));

            form.container.Redo();
            Assert.IsNotNull(SWAP_Project.self.lm.GetLink(a, b));
            Assert.Contains(b.ID, a.NodeData.downstreamNodes);
        }

        [Test]
        public void MoveUndo()
        {
            StreamNode a = AddCanal();
            Rectangle start = a.NodeRect;
            // Shifts the rectangle by (100, 50) and keeps its size, so a start of (10, 10, 32, 32)
            // becomes (110, 60, 32, 32).
            Rectangle moved = new Rectangle(start.X + 100, start.Y + 50, start.Width, start.Height);
            // The command is given both rectangles, and Undo is expected to put back the first
            // one.
            form.container.ExecuteCommand(new MoveNodeCommand(a.ID, start, moved));
            Assert.AreEqual(moved, a.NodeRect);
            form.container.Undo();
            Assert.AreEqual(start, a.NodeRect);
        }

        [Test]
        public void DeleteUndo()
        {
            StreamNode a = AddCanal();
            StreamNode b = AddCanal();
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));

            // Deleting b also drops the a-to-b link. A single Undo must then restore the node, the
            // link and a's downstream entry together.
            form.container.ExecuteCommand(new DeleteNodeCommand(b.ID));
            Assert.IsFalse(SWAP_Project.self.NodeList.Contains(b));
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, b));

            form.container.Undo();
            Assert.IsTrue(SWAP_Project.self.NodeList.Contains(b));
            Assert.IsNotNull(SWAP_Project.self.lm.GetLink(a, b));
            Assert.Contains(b.ID, a.NodeData.downstreamNodes);
        }
        [Test]
        public void SaveOpenKeepsCanalLinkAndCrops()
        {
            StreamNode a = AddCanal();
            StreamNode b = AddCanal();
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
            ((StreamLinkData)SWAP_Project.self.lm.GetLink(a, b)).inflowMax = 12.5f;
            SWAP_Project.self.cropData.AddCropList(new List<string> { "Alfalfa" });
            string fname = Path.GetTempFileName();
            Assert.IsTrue(SWAP_Project.self.SaveFile(fname));

            // File > New, then open, as the Open menu does
            form.fileMenu.DropDownItems[0].PerformClick();
            // File > New empties the nodes, so the counts after opening come from the file alone.
            Assert.AreEqual(0, SWAP_Project.self.NodeList.Count);
            Assert.IsTrue(SWAP_Project.self.OpenFile(fname));
            // The temporary file made by GetTempFileName is removed once it has been read back.
            File.Delete(fname);

            Assert.AreEqual(2, SWAP_Project.self.NodeList.Count);
            Assert.AreEqual(1, SWAP_Project.self.lm.LinksList.Count);
            StreamLinkData l = SWAP_Project.self.lm.LinksList[0] as StreamLinkData;
            Assert.AreEqual(12.5f, l.inflowMax);
            // The reloaded link's ends must be the very node objects the container returns for the
            // saved IDs.
            Assert.AreSame(form.container.GetNodeFromID(a.ID), l.upStreamNode);
            Assert.AreSame(form.container.GetNodeFromID(b.ID), l.downStreamNode);
            Assert.AreEqual(new List<string> { "Alfalfa" }, SWAP_Project.self.cropData.GetCropNames());
        }

        /// <summary>
        /// A serializable type from outside the program. Its OnDeserialized callback sets the
        /// static flag, so the test can tell whether a formatter ever built one.
        /// </summary>
        [System.Serializable]
        class Foreign { [OnDeserialized] void Made(StreamingContext c) { made = true; } }
        /// <summary>
        /// Static so the callback can set it; only Made ever writes it.
        /// </summary>
        static bool made;

        /// <summary>A binary stream makes no type from outside the program, and one that holds
        /// no project leaves the project as it was.</summary>
        [Test]
        public void DeserializeTakesOnlyAProject()
        {
            SWAP_Project project = SWAP_Project.self;
            // Neither object is a project, so Deserialize must return false for both a foreign
            // type and a framework collection.
            foreach (object o in new object[] { new Foreign(), new List<int>() })
            {
                MemoryStream ms = new MemoryStream();
                new BinaryFormatter().Serialize(ms, o);
                // Rewinds the stream so Deserialize reads from the first byte written.
                ms.Position = 0;
                Assert.IsFalse(SWAP_Project.Deserialize(ms, new BinaryFormatter()));
            }
            Assert.IsFalse(made);
            // After both failed reads, the static project is still the same instance.
            Assert.AreSame(project, SWAP_Project.self);
        }
        /// <summary>
        /// Calls the protected Control method named by handler on the container, through
        /// reflection, with a single left-button event. Coordinates are truncated to int. Virtual
        /// dispatch runs the container's own overrides.
        /// </summary>
        void Mouse(string handler, PointF p)
        {
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form.container, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0) });
        }

        [Test]
        public void LinkVertexAddMoveUndoRedo()
        {
            StreamNode a = AddCanal();
            StreamNode b = AddCanal();
            // Moving b to (400, 300) gives the link a segment of some length, so its midpoint is a
            // point on the link to click.
            form.container.ExecuteCommand(new MoveNodeCommand(b.ID, b.NodeRect, new Rectangle(400, 300, 32, 32)));
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
            Link l = SWAP_Project.self.lm.GetLink(a, b);
            // The midpoint of vertices 0 and 1, the link's only segment before a vertex is added.
            PointF mid = new PointF((l.vertexList[0].X + l.vertexList[1].X) / 2, (l.vertexList[0].Y + l.vertexList[1].Y) / 2);

            // click the link, double-click to put a vertex there, then drag the vertex
            Mouse("OnMouseDown", mid);
            Mouse("OnMouseUp", mid);
            // The click selects the link and the double-click on it inserts a vertex, so the count
            // goes from 2 to 3 and the new point sits at index 1.
            Mouse("OnMouseDoubleClick", mid);
            Assert.AreEqual(3, l.vertexList.Count);
            PointF v = l.vertexList[1];
            Mouse("OnMouseDown", v);
            // A press on the vertex, a move by (30, 20) and a release make up one drag.
            Mouse("OnMouseMove", new PointF(v.X + 30, v.Y + 20));
            Mouse("OnMouseUp", new PointF(v.X + 30, v.Y + 20));
            Assert.AreEqual(new PointF(v.X + 30, v.Y + 20), l.vertexList[1]);

            // One Undo takes vertex 1 back to where the double-click placed it, so the drag is a
            // separate step from the insertion.
            form.container.Undo();
            Assert.AreEqual(v, l.vertexList[1]);
            form.container.Redo();
            Assert.AreEqual(new PointF(v.X + 30, v.Y + 20), l.vertexList[1]);
        }
    }
}
