/*
 * Starts the program and builds its main window: a scrolling network canvas bound to
 * SWAP_Project.self, the File, Edit and other menus, and a toolbar for adding nodes and
 * connections. The constructor first builds every control, with the partial Init…Menu hooks adding
 * each area's entries before the menu strip is assembled, and then binds the current project. New
 * nodes pass through the canvas's command stack, so Undo and Redo cover them, and long jobs run
 * through RunJob on a BackgroundWorker behind a progress dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Miscellaneous;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as the file and folder pickers need the single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new SWAPForm());
        }
    }

    /// <summary>
    /// Main window: the network canvas (a ContainerDA in a scrolling panel) of SWAP_Project.self,
    /// with the File and Edit menus and a toolbar that adds nodes and opens the canal connections.
    /// </summary>
    public partial class SWAPForm : Form
    {
        /// <summary>
        /// The canvas has a fixed size of 3000 by 2000; the panel it sits in supplies the scroll
        /// bars.
        /// </summary>
        public ContainerDA container;
        public Panel scrollPanel;
        public MenuStrip menuStrip;
        public ToolStripMenuItem fileMenu, editMenu, networkMenu, dataMenu, demandsMenu, scheduleMenu;
        public ToolStrip toolStrip;
        public ToolStripButton tsbConnect;
        public ToolStripButton tsbStreamConnectionsSummary;

        public SWAPForm()
        {
            InitializeComponent();
            // Binds the project that already exists at startup.
            SetProject(SWAP_Project.self);
        }

        void InitializeComponent()
        {
            container = new ContainerDA();
            container.Size = new Size(3000, 2000);
            scrollPanel = new Panel();
            scrollPanel.Dock = DockStyle.Fill;
            scrollPanel.AutoScroll = true;
            scrollPanel.Controls.Add(container);

            menuStrip = new MenuStrip();
            fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&New", null, delegate { SetProject(new SWAP_Project()); });
            fileMenu.DropDownItems.Add("&Open...", null, miOpen_Click);
            fileMenu.DropDownItems.Add("&Save", null, delegate { Save(SWAP_Project.self.currentFileName); });
            fileMenu.DropDownItems.Add("Save &As...", null, delegate { Save(null); });
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add("E&xit", null, delegate { Close(); });
            editMenu = new ToolStripMenuItem("&Edit");
            editMenu.DropDownItems.Add("&Undo", null, delegate { container.Undo(); });
            editMenu.DropDownItems.Add("&Redo", null, delegate { container.Redo(); });
            networkMenu = new ToolStripMenuItem("&Network");
            dataMenu = new ToolStripMenuItem("&Data");
            demandsMenu = new ToolStripMenuItem("De&mands");
            scheduleMenu = new ToolStripMenuItem("&Schedule");
            InitNetworkMenu();
            InitAccessMenu();
            InitMySqlMenu();
            InitETToolboxMenu();
            InitIDSCUMenu();
            InitDemandsMenu();
            InitScheduleMenu();
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, editMenu, networkMenu, dataMenu, demandsMenu, scheduleMenu });

            toolStrip = new ToolStrip();
            toolStrip.Items.Add("Canal", null, delegate { AddStream(new StreamNode(container, NewNodeRect(), "stream_canal"), StreamData.StreamTypes.CANAL); });
            toolStrip.Items.Add("Lateral", null, delegate { AddStream(new StreamNode(container, NewNodeRect(), "stream_lateral"), StreamData.StreamTypes.LATERAL); });
            toolStrip.Items.Add("Check", null, delegate { AddStream(new StreamNode(container, NewNodeRect(), "stream_check"), StreamData.StreamTypes.CHECK); });
            toolStrip.Items.Add("Tail", null, delegate { AddNode(new TailNode(container, NewNodeRect(), "stream_check")); });
            toolStrip.Items.Add("Demand", null, delegate { AddNode(new DemandNode(container, NewNodeRect(), "demand")); });
            toolStrip.Items.Add("Inflow", null, delegate { AddNode(new InflowNode(container, NewNodeRect(), "")); });
            toolStrip.Items.Add("Return Flow", null, delegate { AddNode(new ReturnFlowNode(container, NewNodeRect(), "")); });
            toolStrip.Items.Add("Label", null, delegate { AddNode(new LabelNode(container, NewNodeRect())); });
            toolStrip.Items.Add(new ToolStripSeparator());
            tsbConnect = new ToolStripButton("Connect");
            tsbConnect.ToolTipText = "Drag from the upstream node to the downstream node.";
            tsbConnect.Click += delegate { container.ConnectMode = true; };
            tsbStreamConnectionsSummary = new ToolStripButton("Canal Connections");
            tsbStreamConnectionsSummary.Click += tsbStreamConnectionsSummary_Click;
            toolStrip.Items.AddRange(new ToolStripItem[] { tsbConnect, tsbStreamConnectionsSummary });

            Controls.Add(scrollPanel);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new Size(1000, 700);
            Text = "SWAP";
        }

        // Each menu's entries are added in the SWAPForm.<area>.cs file that implements its method.
        partial void InitNetworkMenu();
        partial void InitAccessMenu();
        partial void InitMySqlMenu();
        partial void InitETToolboxMenu();
        partial void InitIDSCUMenu();
        partial void InitDemandsMenu();
        partial void InitScheduleMenu();

        /// <summary>
        /// Runs work on a BackgroundWorker behind the progress dialog (titled title, if given),
        /// then calls finished with whether it succeeded.
        /// </summary>
        BackgroundWorker RunJob(string title, DoWorkEventHandler work, Action<bool> finished)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += work;
            // The progress dialog drives the worker, and the worker is set to report progress and
            // accept cancellation.
            ProgressDlg progDlg = new ProgressDlg(bw);
            if (title != null)
                progDlg.Text = title;
            progDlg.Run(null, delegate(bool success)
            {
                // The dialog is hidden and disposed before finished runs, so a follow-up window
                // such as the error list is not covered by it.
                progDlg.Hide();
                progDlg.Dispose();
                if (finished != null)
                    finished(success);
            });
            // Returned so a caller can keep the worker; UseETDatabase stores it in the database's
            // bw.
            return bw;
        }

        /// <summary>
        /// Makes p the project on the canvas.
        /// </summary>
        void SetProject(SWAP_Project p)
        {
            SWAP_Project.self = p;
            p.parentForm = this;
            container.Network = p;
            // The node and link list is built only after the canvas has this project as its
            // network.
            p.InitializeNodeLinkList(container);
            // A project with no file name is titled "untitled".
            Text = "SWAP - " + (p.currentFileName ?? "untitled");
            container.Invalidate();
        }

        void miOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "SWAP projects (*.swp)|*.swp|All files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The file is read into a fresh project already tied to this window; it is bound
                // again afterwards so the title and links match what was loaded.
                SetProject(new SWAP_Project());
                SWAP_Project.self.OpenFile(ofd.FileName);
                SetProject(SWAP_Project.self);
            }
        }

        void Save(string fname)
        {
            // A null name, from Save As or from Save on a project never saved, asks for one;
            // Cancel leaves everything unchanged.
            if (fname == null)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "SWAP projects (*.swp)|*.swp|All files (*.*)|*.*";
                if (sfd.ShowDialog() != DialogResult.OK)
                    return;
                fname = sfd.FileName;
            }
            // The name is recorded and the dirty flag cleared only when saving succeeds.
            if (SWAP_Project.self.SaveFile(fname))
            {
                SWAP_Project.self.currentFileName = fname;
                SWAP_Project.self.Dirty = false;
                Text = "SWAP - " + fname;
            }
        }

        /// <summary>
        /// New nodes go near the top left of the visible part of the canvas, stepped so they do not
        /// cover each other.
        /// </summary>
        Rectangle NewNodeRect()
        {
            Point p = SWAP_Project.self.GetScrollPosition();
            // The offset steps 20 pixels per node and repeats every ten nodes; with 23 nodes, 23 %
            // 10 * 20 = 60, which places the node 100 pixels right of and below the scroll
            // position.
            int step = SWAP_Project.self.NodeList.Count % 10 * 20;
            return new Rectangle(p.X + 40 + step, p.Y + 40 + step, 32, 32);
        }

        void AddStream(StreamNode n, StreamData.StreamTypes type)
        {
            // The type is set before the add command runs, so the node is added with its final
            // type.
            n.Data.streamType = type;
            AddNode(n);
        }

        void AddNode(Node n)
        {
            // Going through the command lets Edit, Undo remove the node again.
            container.ExecuteCommand(new AddNodeCommand(n));
        }

        /// <summary>
        /// Grid of every canal connection (capacity, conveyance loss, length).
        /// </summary>
        void tsbStreamConnectionsSummary_Click(object sender, EventArgs e)
        {
            List<StreamLinkData> links = new List<StreamLinkData>();
            foreach (Link l in SWAP_Project.self.lm.LinksList)
            {
                // Only canal links are listed; any other kind of link is skipped.
                if (l is StreamLinkData)
                    links.Add((StreamLinkData)l);
            }
            ShowSummary("Canal Connections", new StreamLinkTableData(links));
        }
    }
}
