/*
 * Holds one irrigation network project in the static self instance: its nodes, its links through
 * the LinkManager, its crop and ET sources and its scheduling settings, and it acts as the node
 * container's parent. Projects load and save as deflate-compressed XML through LoadState,
 * SaveState, MakeNode and MakeLink, or through a BinaryFormatter limited by a type binder.
 * CalculateSchedule steps day by day: it processes demands, opens and closes rotations per system,
 * ranks streams, builds a GLPK linear program in AllocateInflowsLP and writes the solution into
 * the nodes in DoSchedule. The cached node lists fix the LP row and column order, so
 * ResetShortcuts must run after every network change.
 */
using System;
using System.Collections.Generic;
using IDS;
using NodeContainer;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Compression;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using SWAP_NG.Data;
using System.Drawing;
using System.Data.OleDb;
using SWAP_NG.Database;
using SWAP_NG.Nodes;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;

namespace SWAP_NG
{
    /// <summary>
    /// This class contains all the SWAP project data and also SWAP scheduling functions.
    /// The NodeList is also saved with the project.
    /// </summary>
    [Serializable]
    public class SWAP_Project : INodeContainerParent
    {
        /// <summary>
        /// Selects the report title in WriteCIRReport (irrigation requirement or crop ET) and is
        /// passed on to DemandData.WriteCropReport, which decides which series it writes.
        /// </summary>
        public enum CIRMode { CIR, ET }
        /// <summary>
        /// In Planning mode AllocateInflowsLP raises the upper bound of every inflow that is not a
        /// return flow node to 1e30, so supply is treated as unlimited; Operational keeps each
        /// day's gaged inflow. Draw also uses the mode to decide whether to show "inflow -&gt;
        /// outflow" or only the outflow.
        /// </summary>
        public enum RunMode { Operational, Planning }
        /// <summary>
        /// AllocateInflowsLP returns only OK or Failure here; CalculateSchedule stores one code per
        /// day and stops the run at the first Failure.
        /// </summary>
        public enum RunReturnCode { OK, MinOutflowFailed, Failure }
        /// <summary>
        /// ET/CIR data source. When it is null, RecalculateDemandCIR stops with a message and
        /// IsLocationInDatabase returns false; LoadState assigns it through ICIR.Make.
        /// </summary>
        public SWAP_NG.Data.ICIR ET_DB;
        public SWAP_NG.Data.ICropDB CropData_DB;
        /// <summary>
        /// The single shared project. Static helpers and several instance methods read self rather
        /// than this, and Deserialize replaces it outright, so any reference held to the old
        /// instance stops matching the loaded project.
        /// </summary>
        public static SWAP_Project self = new SWAP_Project();
        /// <summary>
        /// Not serialized, so after a binary load it is null until the form sets it again;
        /// CheckForWarnings clicks a toolbar button on it.
        /// </summary>
        [NonSerialized]
        public SWAPForm parentForm;
        /// <summary>
        /// OptionalField lets binary streams without a link manager load; InitializeNodeLinkList
        /// creates one when it is still null.
        /// </summary>
        [OptionalField()]
        public LinkManager lm;
        /// <summary>
        /// Not serialized, so it must be reattached through InitializeNodeLinkList before any
        /// method that looks nodes up by ID, draws or scrolls.
        /// </summary>
        [NonSerialized]
        public ContainerDA container;
        /// <summary>
        /// Read by Draw only; CalculateSchedule and AllocateInflowsLP take their own runMode
        /// parameter, which hides this field.
        /// </summary>
        public RunMode runMode;
        /// <summary>
        /// Owns every node of the network. Its order fixes the order of the cached lists and
        /// therefore the row and column numbering of the linear programs.
        /// </summary>
        private List<Node> m_nodeList = new List<Node>();
        public List<Node> NodeList
        {
            get { return m_nodeList; }
            set { m_nodeList = value; }
        }
        /// <summary>
        /// Holds deleted nodes so UndeleteNode can restore them; OnDeserialized rebuilds it empty
        /// because it is not serialized.
        /// </summary>
        [NonSerialized]
        public List<Node> nodeTrashList = new List<Node>();

        /// <summary>
        /// Crop definitions used by RecalculateDemandCIR, RecalculateDemandRAM,
        /// AddLocationToEachDemand and crop renaming; a project with no crops in it makes
        /// RecalculateDemandCIR stop early.
        /// </summary>
        public CropData cropData = new SWAP_NG.Data.CropData();
        /// <summary>
        /// The OptionalField members below may be missing from a binary stream; OnDeserialized
        /// re-creates idscuData, idscuCropConversion, ettData, demandDB and customizeData with
        /// fresh defaults when they come back null.
        /// </summary>
        [OptionalField()]
        public IDSCU_Data idscuData = new SWAP_NG.Data.IDSCU_Data();
        [OptionalField()]
        public IDSCU_CropConversion idscuCropConversion = new SWAP_NG.Data.IDSCU_CropConversion();
        [OptionalField()]
        public ETT_Data ettData = new SWAP_NG.Data.ETT_Data();
        [OptionalField()]
        public DemandDBConfig demandDB = new SWAP_NG.Data.DemandDBConfig();
        [OptionalField()]
        public Customize customizeData = new SWAP_NG.Data.Customize();
        [OptionalField()]
        public Constraints constraintData = new SWAP_NG.Data.Constraints();
        public CanalGroup canalGroups = new SWAP_NG.Data.CanalGroup();
        /// <summary>
        /// Percent of readily available moisture at the start of a run; InitializeSchedule divides
        /// it by 100, so the default 50 reaches each stream as 0.5.
        /// </summary>
        public float RAM_init = 50f;
        /// <summary>
        /// Percent passed as the threshold to CheckIfNeedsIrrigation when a system may open a
        /// rotation and to CheckIfRotationNeedsReset when it may close one.
        /// </summary>
        public float RAM_start = 25f;
        /// <summary>
        /// Percent used for ranking, for each stream's requested flow and for the bypass test in
        /// DoSchedule, where groundwater flow is bypassed only while the groundwater fields'
        /// scheduled/max RAM ratio times 100 is below it.
        /// </summary>
        public float RAM_level_before_irr_starts_for_field = 50;
        /// <summary>
        /// DoSchedule scales each return flow by RFperc/100: with 10 applied, a daily return share
        /// of 20 and RFperc 50, the next day gets 10 * 0.2 * 0.5 = 1.
        /// </summary>
        public float RFperc = 50;                           // percent of return flow that is allowed to be sent to the stream
        /// <summary>
        /// Passed negated to StreamData.CheckIfNeedsIrrigation as its third argument.
        /// </summary>
        public bool RAM_is_calc_per_field = true;
        /// <summary>
        /// When true, the first LP solve of a day only collects streams to switch off through
        /// GetStreamsThatShouldNotBeRunning, and a second solve does the scheduling.
        /// </summary>
        public bool irrigateAtMaxOnly = true;
        /// <summary>
        /// Worked number: with a maximum flow to irrigation of 10 and the default 90, a stream that
        /// received more than 9 keeps running in GetStreamsThatShouldNotBeRunning.
        /// </summary>
        public float maxPercThreshold = 90;  // the threshold at which if a demand is over this many percent of max the stream node is not considered to be running

        /// <summary>
        /// Set by OpenFile only after a load succeeds.
        /// </summary>
        public string currentFileName;

        // shortcut lists
        private List<DemandNode> m_demandNodes = new List<DemandNode>();
        private List<StreamNode> m_streamNodes = new List<StreamNode>();
        private List<TailNode> m_tailInflowNodes = new List<TailNode>();
        private List<ReturnFlowNode> m_returnFlowNodesNoOutflow = new List<ReturnFlowNode>();

        /// <summary>
        /// Unlike the other caches this one has no initializer and InflowNodes rebuilds it only
        /// when null, so an empty list stays empty until UpdateInflowNodeList or ResetShortcuts
        /// runs again.
        /// </summary>
        private List<InflowNode> m_inflowNodes;
        /// <summary>
        /// Number of non-return-flow inflows at the front of InflowNodes, set by
        /// UpdateInflowNodeList.
        /// </summary>
        [NonSerialized]
        public int InflowCnt;

        /// <summary>
        /// The default DateTime means no day is selected, and Draw then writes no results.
        /// </summary>
        private DateTime outputDay = new DateTime();

        /// <summary>
        /// OnDeserialized replaces this list with a new empty one after every binary load.
        /// </summary>
        [OptionalField()]
        private List<StreamNode> bottomNodes = new List<StreamNode>();

        /// <summary>
        /// Takes at least three space-separated tokens and uses the first and third as node IDs: "4
        /// x 9" gives the names of nodes 4 and 9 joined by " -&gt; ". Fewer tokens throw
        /// IndexOutOfRangeException, a non-integer token throws FormatException, and an unknown ID
        /// throws when its NodeData is read.
        /// </summary>
        public static string StreamConnIDsToNames(string connIDs)
        {
            string[] connIDStrings = connIDs.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string startName = SWAP_Project.self.container.GetNodeFromID(int.Parse(connIDStrings[0])).NodeData.name;
            string endName = SWAP_Project.self.container.GetNodeFromID(int.Parse(connIDStrings[2])).NodeData.name;
            return startName + " -> " + endName;
        }

        /// <summary>
        /// Dirty state lives only on the nodes: the getter is true if any node is dirty (false for
        /// an empty NodeList), and setting it pushes the value to every node. Project-level fields
        /// are not tracked, so code that changes them sets Dirty = true itself.
        /// </summary>
        public bool Dirty
        {
            get
            {
                foreach (Node node in NodeList)
                {
                    if (node.Dirty)
                        return true;
                }
                return false;
            }

            set
            {
                foreach (Node node in NodeList)
                    node.Dirty = value;
            }
        }

        /// <summary>
        /// Serialize project data.
        /// </summary>
        /// <param name="a_stream"></param>
        /// <param name="bf"></param>
        internal static void Serialize(Stream a_stream, BinaryFormatter bf)
        {
            // Writes the static self, not the instance the call is made through; fields marked
            // NonSerialized (form, container, trash list, InflowCnt, status text) are left out of
            // the stream.
            bf.Serialize(a_stream, SWAP_Project.self);
        }

        /// <summary>
        /// De-serialize project data.
        /// </summary>
        /// <param name="a_stream"></param>
        /// <param name="bf"></param>
        internal static bool Deserialize(Stream a_stream, BinaryFormatter bf)
        {
            // The binder must be set before Deserialize reads anything, so that every type named
            // in the stream goes through ProjectBinder.Allowed.
            SWAP_Project project;
            try
            {
                bf.Binder = new ProjectBinder();
                project = bf.Deserialize(a_stream) as SWAP_Project;
            }
            catch (SerializationException)
            {
                return false;
            }
            // A stream whose root object is not a SWAP_Project also gives false, and self stays as
            // it was.
            if (project == null)
                return false;
            SWAP_Project.self = project;
            return true;
        }

        /// <summary>
        /// Binds only the program's own types and the framework's plain values, drawing structures
        /// and generic collections, so a project stream cannot make any other type.
        /// </summary>
        class ProjectBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the assembly-qualified name from the stream; a name that resolves to
            /// nothing, or to a type Allowed rejects, throws SerializationException, which
            /// Deserialize turns into false.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = Type.GetType(typeName + ", " + assemblyName);
                if (t == null || !Allowed(t))
                    throw new SerializationException("A project may not hold " + typeName + ".");
                return t;
            }

            /// <summary>
            /// Recurses through composite types: arrays are judged by their element type, and
            /// closed generics by their definition plus every type argument. For
            /// Dictionary&lt;string, int[]&gt; it checks Dictionary`2 (namespace
            /// System.Collections.Generic), string, and int[] through int, which is primitive.
            /// </summary>
            static bool Allowed(Type t)
            {
                if (t.IsArray)
                    return Allowed(t.GetElementType());
                if (t.IsGenericType && !t.IsGenericTypeDefinition)
                    return Allowed(t.GetGenericTypeDefinition()) && Array.TrueForAll(t.GetGenericArguments(), Allowed);
                // Program types are matched by simple assembly name; framework types pass only as
                // primitives, enums, string, DateTime, decimal or by namespace.
                string assembly = t.Assembly.GetName().Name;
                return assembly == "SWAP_NG" || assembly == "NodeContainer" || assembly == "IDS" || assembly == "GLPKwrapper"
                    || t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal)
                    || t.Namespace == "System.Collections.Generic" || t.Namespace == "System.Drawing";
            }
        }

        /// <summary>
        /// Runs after the object graph is rebuilt. It fills members that streams may lack with
        /// defaults and always replaces bottomNodes and nodeTrashList, the trash list because
        /// NonSerialized leaves it null.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            if (this.idscuData == null)
                this.idscuData = new SWAP_NG.Data.IDSCU_Data();
            if (this.idscuCropConversion == null)
                this.idscuCropConversion = new SWAP_NG.Data.IDSCU_CropConversion();
            if (this.ettData == null)
                this.ettData = new SWAP_NG.Data.ETT_Data();
            this.bottomNodes = new List<StreamNode>();
            if (this.customizeData == null)
                this.customizeData = new SWAP_NG.Data.Customize();
            if (this.demandDB == null)
                this.demandDB = new SWAP_NG.Data.DemandDBConfig();
            this.nodeTrashList = new List<Node>();
        }

        /// <summary>
        /// Find the latest start year of all the demand nodes.
        /// </summary>
        /// <returns></returns>
        public int GetStartYear()
        {
            // Takes the largest StartYear over all demand nodes, so 2001 and 2003 give 2003; a
            // start year of 0 never raises it. With no demand nodes, or only zero start years, it
            // returns -1.
            int startYear = 0;
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    startYear = Math.Max(startYear, (dn.NodeData as SWAP_NG.Data.DemandData).StartYear);
                }
            }
            if (startYear != 0)
                return startYear;
            return -1;
        }

        /// <summary>
        /// Find the earliest end year of all the demand nodes.
        /// </summary>
        /// <returns></returns>
        public int GetEndYear()
        {
            // 3000 is the sentinel for "none found": end years of 0 or less are skipped and the
            // smallest remaining one wins, so 2010 and 0 give 2010. If nothing lowers the sentinel
            // the result is -1.
            int endYear = 3000;
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    if ((dn.NodeData as SWAP_NG.Data.DemandData).EndYear > 0)
                        endYear = Math.Min(endYear, (dn.NodeData as SWAP_NG.Data.DemandData).EndYear);
                }
            }
            if (endYear != 3000)
                return endYear;
            return -1;
        }

        /// <summary>
        /// This is a shortcut to cache a list of demand nodes for easy processing.
        /// </summary>
        public List<DemandNode> DemandNodes
        {
            get
            {
                // Rebuilds on null or on an empty cache.
                if (m_demandNodes == null || m_demandNodes.Count == 0)
                    UpdateDemandNodeList();
                return m_demandNodes;
            }
        }

        /// <summary>
        /// Scans NodeList in order, so the cache follows NodeList order.
        /// </summary>
        public void UpdateDemandNodeList()
        {
            m_demandNodes = new List<DemandNode>();
            foreach (Node node in NodeList)
            {
                if (node is DemandNode)
                    m_demandNodes.Add(node as DemandNode);
            }
        }

        /// <summary>
        /// This is a shortcut to cache a list of stream nodes for easy processing.
        /// </summary>
        public List<StreamNode> StreamNodes
        {
            get
            {
                if (m_streamNodes == null || m_streamNodes.Count == 0)
                    UpdateStreamNodeList();
                return m_streamNodes;
            }
        }

        /// <summary>
        /// Rebuilt in NodeList order; tail nodes appear here too, since the LP code treats them as
        /// stream nodes.
        /// </summary>
        public void UpdateStreamNodeList()
        {
            m_streamNodes = new List<StreamNode>();
            foreach (Node node in NodeList)
            {
                if (node is StreamNode)
                    m_streamNodes.Add(node as StreamNode);
            }
        }

        /// <summary>
        /// This is a shortcut to cache a list of tail nodes with connections to stream nodes.
        /// </summary>
        public List<TailNode> TailInflowNodes
        {
            get
            {
                if (m_tailInflowNodes == null || m_tailInflowNodes.Count == 0)
                    UpdateTailNodeList();
                return m_tailInflowNodes;
            }
        }

        /// <summary>
        /// Keeps only tail nodes with at least one stream node downstream; the break adds each tail
        /// once even with several streams below it. Needs the container to resolve IDs.
        /// </summary>
        public void UpdateTailNodeList()
        {
            m_tailInflowNodes = new List<TailNode>();
            foreach (Node node in NodeList)
            {
                if (node is TailNode)
                {
                    foreach (int downNodeId in node.NodeData.downstreamNodes)
                    {
                        Node downNode = container.GetNodeFromID(downNodeId);
                        if (downNode is StreamNode)
                        {
                            m_tailInflowNodes.Add(node as TailNode);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is a shortcut to cache a list of inflow nodes with connections to stream nodes.
        /// </summary>
        public List<InflowNode> InflowNodes
        {
            get
            {
                if (m_inflowNodes == null)
                    UpdateInflowNodeList();
                return m_inflowNodes;
            }
        }

        public List<ReturnFlowNode> ReturnFlowNodesNoOutflow
        {
            get
            {
                return m_returnFlowNodesNoOutflow;
            }
        }

        /// <summary>
        /// Builds the inflow cache in two passes: first every non-return-flow inflow feeding a
        /// stream, counted in InflowCnt, then every return flow node feeding a stream. That order
        /// is the order of the inflow rows and columns in the LP and of the inflow columns
        /// DoSchedule reads, so reordering it changes the meaning of the solution.
        /// </summary>
        public void UpdateInflowNodeList()
        {
            m_inflowNodes = new List<InflowNode>();
            InflowCnt = 0;
            foreach (Node node in NodeList)
            {
                if (node is InflowNode && ! (node is ReturnFlowNode) )
                {
                    foreach (int downNodeId in node.NodeData.downstreamNodes)
                    {
                        Node downNode = container.GetNodeFromID(downNodeId);
                        if (downNode is StreamNode)
                        {
                            m_inflowNodes.Add(node as InflowNode);
                            InflowCnt++;
                            break;
                        }
                    }
                }
            }
            foreach (Node node in NodeList)
            {
                if (node is ReturnFlowNode)
                {
                    foreach (int downNodeId in node.NodeData.downstreamNodes)
                    {
                        Node downNode = container.GetNodeFromID(downNodeId);
                        if (downNode is StreamNode)
                        {
                            m_inflowNodes.Add(node as InflowNode);
                            break;
                        }
                    }
                }
            }
            // Cleared in place rather than replaced, so a caller holding the list sees the new
            // contents; return flow nodes with no stream downstream collect here.
            m_returnFlowNodesNoOutflow.Clear();
            foreach (Node node in NodeList)
            {
                if (node is ReturnFlowNode)
                {
                    bool hasOutflow = false;
                    foreach (int downNodeId in node.NodeData.downstreamNodes)
                    {
                        Node downNode = container.GetNodeFromID(downNodeId);
                        if (downNode is StreamNode)
                        {
                            hasOutflow = true;
                            break;
                        }
                    }
                    if (!hasOutflow)
                    {
                        m_returnFlowNodesNoOutflow.Add(node as ReturnFlowNode);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the network changes; it rebuilds every cache and the system IDs.
        /// </summary>
        public void NotifyNetworkChanged()
        {
            ResetShortcuts();
        }

        /// <summary>
        /// Finds the stream for the given demand node.
        /// </summary>
        /// <param name="dn"></param>
        /// <returns></returns>
        public StreamNode GetStreamForNode(Node dn)
        {
            // Scans NodeList in order and returns the first stream whose downstream list contains
            // the node's ID, or null when no stream feeds it.
            foreach (Node n in NodeList)
            {
                StreamNode sn = n as StreamNode;
                if (sn != null)
                {
                    int ind = sn.NodeData.downstreamNodes.IndexOf(dn.ID);
                    if (ind >= 0)
                        return sn;
                }
            }
            return null;
        }

        /// <summary>
        /// This function runs the scheduler.  It returns false if it is canceled.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public bool CalculateSchedule(DateTime startDate, DateTime endDate, RunMode runMode, BackgroundWorker worker, out List<List<DateTime>> irrDate, out List<List<int>> irrLength, out List<RunReturnCode> resultsList, out List<int> system_IDs)
        {
            // Caches and system IDs must match the current network before InitializeSchedule sizes
            // the per-stream and per-link series for the year range.
            ResetShortcuts();
            InitializeSchedule(startDate.Year, endDate.Year);
            resultsList = new List<RunReturnCode>();
            // One code slot per day of the start year, indexed by DayOfYear - 1.
            resultsList.AddRange(new RunReturnCode[DateTime.IsLeapYear(startDate.Year) ? 366 : 365]);
            // process spin-up prior to loading dialog
            for (DateTime d = new DateTime(startDate.Year, 1, 1); d < startDate; d = d.AddDays(1))
            {
                // Progress is DayOfYear * 100 / endDate.DayOfYear, so day 91 of a run ending on
                // day 182 reports 50.
                worker.ReportProgress(d.DayOfYear * 100 / endDate.DayOfYear, d.ToShortDateString());
                ProcessDemands(d, true);
                ProcessIrrigation(d);
            }
            // Days from startDate up to the latest current-conditions day of any stream are
            // replayed with demands applied, and the scheduled run then starts the day after. If
            // that day is not after startDate, this loop is skipped and startDate stays put.
            DateTime lastD = GetCurrentConditionsLastDay(startDate.Year);
            // process spin-up that overlaps
            for (DateTime d = startDate; d <= lastD && lastD > startDate; d = d.AddDays(1))
            {
                worker.ReportProgress(d.DayOfYear * 100 / endDate.DayOfYear, d.ToShortDateString());
                ProcessDemands(d, false);
                ProcessIrrigation(d);
            }
            if (lastD > startDate)
                startDate = lastD.AddDays(1);
            // each demand is part of its own system except independent ones which all share system 0
            system_IDs = GetIndependentSystemIDs();
            irrDate = new List<List<DateTime>>();
            irrLength = new List<List<int>>();
            List<bool> is_irrigating = new List<bool>();
            for (int sys = 0; sys < system_IDs.Count; sys++)
            {
                irrDate.Add(new List<DateTime>());
                irrLength.Add(new List<int>());
                is_irrigating.Add(false);
            }
            DateTime lastStart = startDate;
            for (DateTime d = startDate; d <= endDate; d = d.AddDays(1))
            {
                if (worker.CancellationPending)
                    return false;
                worker.ReportProgress(d.DayOfYear * 100 / endDate.DayOfYear, d.ToShortDateString());
                ProcessDemands(d, false);
                for (int sys = 0; sys < system_IDs.Count; sys++)
                {
                    // last indexes the current rotation of this system. An irrigating system adds
                    // one day to it; an idle one opens a new rotation of length 1 when any of its
                    // streams needs water at RAM_start, so irrDate[sys][k] and irrLength[sys][k]
                    // describe the same rotation.
                    int last = irrLength[sys].Count - 1;
                    int demandID = system_IDs[sys];
                    if (is_irrigating[sys])
                    {
                        irrLength[sys][last]++;
                    }
                    else if (CheckIfNeedsIrrigation(demandID, d, RAM_start))
                    {
                        // lastStart is shared by all systems and holds the most recent start of
                        // any rotation; ranking uses it as the start of rotation.
                        lastStart = d;
                        irrDate[sys].Add(d);
                        irrLength[sys].Add(1);
                        ResetHasBeenInRotation(demandID, d);
                        is_irrigating[sys] = true;
                    }
                }
                // CalculateRank returns the stream with the lowest Rank value. If that stream
                // belongs to a numbered system whose top node resolves, every stream is ranked
                // again with the same arguments; a top ID that resolves to no stream aborts the
                // run with an exception.
                StreamNode topNode = CalculateRank(d, RAM_level_before_irr_starts_for_field, lastStart);
                if (topNode != null && topNode.Data.TopOfSystemID > 0)
                {
                    StreamNode realNode = container.GetNodeFromID(topNode.Data.TopOfSystemID) as StreamNode;
                    if (realNode != null)
                    {
                        foreach (StreamNode sn in StreamNodes)
                        {
                            sn.Data.CalculateRank(d, RAM_level_before_irr_starts_for_field, lastStart);
                        }
                    }
                    else
                        throw new Exception("Could not find node object for the top of the system.");
                }
                // First solve: with irrigateAtMaxOnly and a successful solve, it only fills
                // streamsOffOverride, and the second solve treats those streams as requesting
                // nothing and writes the results.
                List<StreamNode> streamsOffOverride = null;
                RunReturnCode result = AllocateInflowsLP(runMode, system_IDs, is_irrigating, d, ref streamsOffOverride);
                if (streamsOffOverride != null)
                    result = AllocateInflowsLP(runMode, system_IDs, is_irrigating, d, ref streamsOffOverride); // rerun it after adjusting for nodes with no margin
                // A Failure stops the run with false after the day's code is stored; DoSchedule
                // has already written that day's partial results.
                resultsList[d.DayOfYear - 1] = result;
                if (result == RunReturnCode.Failure)
                {
                    return false;
                }
                // A system stops irrigating only after every one of its streams reports its
                // rotation finished; it can open a new rotation from the next day.
                for (int sys = 0; sys < system_IDs.Count; sys++)
                {
                    int demandID = system_IDs[sys];
                    if (is_irrigating[sys] && CheckIfRotationNeedsReset(demandID, d, RAM_start))
                    {
                        is_irrigating[sys] = false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a list of the independent system ID's.
        /// </summary>
        /// <returns></returns>
        private List<int> GetIndependentSystemIDs()
        {
            // System 0 always comes first, standing for every stream that is not under an
            // independent top-of-system node.
            List<int> system_IDs = new List<int>();
            system_IDs.Add(0);
            foreach (StreamNode sn in StreamNodes)
            {
                if (sn.NodeData.IsTopOfSystem)
                {
                    if (sn.Data.IsIndependent)
                        system_IDs.Add(sn.ID);
                }
            }
            return system_IDs;
        }

        /// <summary>
        /// Returns the last day necessary to process for spin-up based on current conditions input data.
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private DateTime GetCurrentConditionsLastDay(int year)
        {
            // Starts at January 1 of the year, so when no stream reports a later day the overlap
            // loop in CalculateSchedule does nothing.
            DateTime lastDay = new DateTime(year, 1, 1);
            foreach (StreamNode sn in StreamNodes)
            {
                DateTime date = sn.Data.GetCurrentConditionsLastDay(year);
                if (date > lastDay)
                    lastDay = date;
            }
            return lastDay;
        }

        /// <summary>
        /// Computes the Rank for each stream.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="RAM_level_before_irr_starts_for_field"></param>
        private StreamNode CalculateRank(DateTime d, float RAM_level_before_irr_starts_for_field, DateTime startOfRotation)
        {
            // Starts from the first stream and keeps the one whose Rank value is strictly smaller,
            // so ties keep the earlier stream in NodeList order. An empty list gives null.
            StreamNode highestNode;
            if (StreamNodes.Count > 0)
                highestNode = StreamNodes[0];
            else
                highestNode = null;
            foreach (StreamNode n in StreamNodes)
            {
                n.Data.CalculateRank(d, RAM_level_before_irr_starts_for_field, startOfRotation);
                // out of any schedulable nodes, find the one with the highest rank
                if (n.Data.Rank < highestNode.Data.Rank)
                    highestNode = n;
            }
            return highestNode;
        }

        /// <summary>
        /// This function is used to see if RAM criteria are met.
        /// </summary>
        /// <param name="systemID"></param>
        /// <param name="d"></param>
        /// <param name="RAM_level_before_irr_starts_for_field"></param>
        /// <returns></returns>
        private bool CheckIfRotationNeedsReset(int systemID, DateTime d, float RAM_level_before_irr_starts_for_field)
        {
            // True only when every stream of the system has finished its rotation; a system with
            // no streams counts as finished.
            foreach (StreamNode s in StreamNodes)
            {
                if (s.Data.TopOfSystemID == systemID)
                {
                    if (!s.Data.FinishedWithRotation(RAM_level_before_irr_starts_for_field, d))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True as soon as any stream of the system needs irrigation.
        /// </summary>
        private bool CheckIfNeedsIrrigation(int systemID, DateTime d, float RAM_level_before_irr_starts_for_field)
        {
            bool ret = false;
            foreach (StreamNode s in StreamNodes)
            {
                if (s.Data.TopOfSystemID == systemID)
                {
                    if (s.Data.CheckIfNeedsIrrigation(d, RAM_level_before_irr_starts_for_field, !RAM_is_calc_per_field))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Prepares every node for the year range. Streams start at RAM_init/100 (50 becomes 0.5),
        /// and each link between two streams gets its period of record; that link must be a
        /// StreamLinkData, which ConnectNodes creates for stream pairs. A tail node, being also a
        /// stream node, gets both the stream and the tail setup.
        /// </summary>
        private void InitializeSchedule(int startYear, int endYear)
        {
            foreach (Node node in NodeList)
            {
                StreamNode s1 = node as StreamNode;
                if (s1 != null)
                {
                    s1.Data.InitializeSchedule(RAM_init / 100f, startYear, endYear);
                    foreach (int id in s1.Data.downstreamNodes)
                    {
                        StreamNode s2 = container.GetNodeFromID(id) as StreamNode;
                        if (s2 != null)
                        {
                            StreamLinkData sld = lm.GetLink(s1, s2) as StreamLinkData;
                            sld.SetPeriodOfRecord(startYear, endYear);
                        }
                    }
                }
                InflowNode i1 = node as InflowNode;
                if (i1 != null)
                {
                    i1.InitializeSchedule(startYear, endYear);
                }
                ReturnFlowNode rfn = node as ReturnFlowNode;
                if (rfn != null)
                {
                    rfn.InitializeSchedule(startYear, endYear);
                }
                TailNode tailNode = node as TailNode;
                if (tailNode != null)
                {
                    tailNode.InitializeSchedule(startYear, endYear);
                }
            }
        }

        /// <summary>
        /// Clears the rotation flags of every stream in the system as its new rotation opens on day
        /// d.
        /// </summary>
        private void ResetHasBeenInRotation(int systemID, DateTime d)
        {
            foreach (StreamNode s in StreamNodes)
            {
                if (s.Data.TopOfSystemID == systemID)
                {
                    s.Data.ResetHasBeenInRotation(d);
                }
            }
        }

        /// <summary>
        /// Processes consumption data for the current day on demand nodes.
        /// </summary>
        /// <param name="d"></param>
        private void ProcessDemands(DateTime d, bool ignoreDemands)
        {
            // With ignoreDemands true (spin-up before the start date) the streams process the day
            // without consumption.
            foreach (StreamNode s in StreamNodes)
            {
                s.Data.ProcessDemands(d, ignoreDemands);
            }
        }

        /// <summary>
        /// Processes IrrigationScheduled for ending irrigations.
        /// </summary>
        /// <param name="d"></param>
        private void ProcessIrrigation(DateTime d)
        {
            // A current-conditions input above 0.5 counts as "on" and the stream is irrigated to
            // its maximum; otherwise it records zero irrigation flow for the day.
            foreach (StreamNode s in StreamNodes)
            {
                if (s.Data.GetParamInput(StreamData.StreamInputDataEnum.CurrentCond, d) > 0.5d)
                    s.Data.IrrigateToMax(d);
                else
                    s.Data.AddIrrigationFlow(0, d);
            }
        }

        public RunReturnCode AllocateInflowsLP(RunMode runMode, List<int> system_IDs, List<bool> is_irrigating, DateTime d, ref List<StreamNode> streamsOffOverride)
        {
            float majorDummyCapacity = 10000;
            GLPK_dataset ds = new GLPK_dataset();
            GLPK_dataset.ProblemRow problemRow = ds.Problem.NewProblemRow();

            problemRow.Prob_Name = d.ToString("MM_dd_yyyy");
            problemRow.Direction = "LPX_MIN";
            ds.Problem.AddProblemRow(problemRow);
            int row = 1;
            int col = 1;
            // Row numbers here follow StreamNodes order; the coefficient code finds them again
            // with IndexOf + 1.
            foreach (StreamNode n in StreamNodes)
            {
                // for each node, find island ID
                int sys = system_IDs.IndexOf(n.Data.TopOfSystemID);
                if (sys < 0)
                    sys = 0; // cover for unknown link errors
                // required FIXED constraint
                float val = 0;
                // A stream in streamsOffOverride keeps val 0, so it requests nothing on the second
                // solve; tail nodes in that list skip their minimum inflow as well.
                if (streamsOffOverride == null || streamsOffOverride.IndexOf(n) < 0)
                {
                    if (is_irrigating[sys])
                    {
                        val = n.Data.GetRequestedFlow(RAM_level_before_irr_starts_for_field, d);
                    }
                    // Tail nodes replace the request with their minimum inflow, even when the
                    // system is idle, and store it as the day's requested inflow.
                    if (n is TailNode)
                    {
                        TailNode tn = n as TailNode;
                        val = tn.CalculateMinInflow(is_irrigating[sys], RAM_level_before_irr_starts_for_field, d);
                        tn.TNData.SetRequestedInflow(d, val);
                    }
                }
                // An LPX_FX row has equal bounds, so a request of 5 fixes outflows minus inflows
                // at -5, meaning the stream must take in 5 more than it passes on.
                ds.Rows.AddRowsRow(problemRow, n.NodeData.name, row++, "LPX_FX", -val, -val, -1F);
            }
            foreach (InflowNode n in InflowNodes)
            {
                // Planning mode lifts the bound of every non-return inflow to 1e30; a zero or
                // negative bound becomes flowEpsilon so the upper bound stays positive.
                float val = ((n.NodeData as InflowData).GetInflow(d));
                if (runMode == RunMode.Planning && !(n is ReturnFlowNode))
                    val = 1e30f;
                if (val <= 0)
                    val = StreamData.flowEpsilon;
                ds.Rows.AddRowsRow(problemRow, n.NodeData.name, row++, "LPX_DB", 0F, val, -1F);
            }

            // t.returnFlow flows defined as an input with minimum constraint
            foreach (StreamNode n in StreamNodes)
            {
                // One supply row per tail node that feeds a stream, bounded by that day's return
                // flow; the break keeps it to one row per tail.
                TailNode t = n as TailNode;
                if (t != null)
                {
                    foreach (int toStreamID in t.NodeData.downstreamNodes)
                    {
                        StreamNode toStream = container.GetNodeFromID(toStreamID) as StreamNode;
                        if (toStream != null)
                        {
                            float val = t.TNData.returnFlowData.GetInflow(d);
                            if (val <= 0f)
                                val = StreamData.flowEpsilon;
                            ds.Rows.AddRowsRow(problemRow, t.NodeData.name + " inflow", row++, "LPX_DB", 0F, val, -1F);
                            break;
                        }
                    }
                }
            }

            // add dummy output row
            ds.Rows.AddRowsRow(problemRow, "Dummy", row++, "LPX_FR", 0F, 0F, -1F);

            // link flows defined as columns with simple bound because they are physical cap
            foreach (Link l in lm.LinksList)
            {
                // Links leaving a tail node are skipped here and become tail feed columns below. A
                // link into a tail node is uncapped; any other link is capped at inflowMax.
                StreamLinkData l1 = l as StreamLinkData;
                if (l1 != null && !(l1.upStreamNode is TailNode))
                {
                    string name = l1.GetLinkTitle();
                    StreamNode endNode = l1.downStreamNode as StreamNode;
                    if (!(endNode is TailNode))
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, l1.inflowMax, 0, -1F);
                    else
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, float.MaxValue, 0, -1F);
                    // The coefficient is +1 at the upstream row and -factor at the downstream row:
                    // with factor 0.9, 10 sent leaves 10 and delivers 9, the rest being conveyance
                    // loss.
                    row = StreamNodes.IndexOf(l1.upStreamNode as StreamNode) + 1;
                    ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                    float factor = l1.LossFactor(endNode.Data.conLossAdditionalMiles);
                    row = StreamNodes.IndexOf(endNode) + 1;
                    ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -factor);
                    col++;
                }
            }

            // inflow flows defined as columns with constraint because direction "up" has to be zero
            foreach (InflowNode n in InflowNodes)
            {
                // Only the first stream below each inflow gets a column, matching the single
                // column DoSchedule reads per inflow.
                foreach (int downNodeId in n.NodeData.downstreamNodes)
                {
                    StreamNode downNode = container.GetNodeFromID(downNodeId) as StreamNode;
                    if (downNode != null)
                    {
                        string name = "Inflow from " + n.NodeData.name + " to " + downNode.Data.name;
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_LO", 0F, 0, 1, -1F);
                        // The inflow's own supply row sits after the S stream rows, at S + its
                        // index in InflowNodes + 1.
                        row = StreamNodes.Count + InflowNodes.IndexOf(n) + 1;
                        ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                        row = StreamNodes.IndexOf(downNode) + 1;
                        ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -1);
                        col++;
                        break;
                    }
                }
            }
            // tailwater inflow flow defined as columns with constraint because direction "up" has to be zero
            int count = 0;
            foreach (StreamNode n in StreamNodes)
            {
                TailNode t = n as TailNode;
                if (t != null)
                {
                    foreach (int downNodeId in t.NodeData.downstreamNodes)
                    {
                        StreamNode downNode = container.GetNodeFromID(downNodeId) as StreamNode;
                        if (downNode != null)
                        {
                            StreamLinkData sld = lm.GetLink(n, downNode) as StreamLinkData;
                            string name = "Inflow from " + t.NodeData.name + " to " + downNode.Data.name;
                            // A tail link without capacity becomes a column with only a lower
                            // bound and cost 1; otherwise it is capped at inflowMax.
                            if (sld.inflowMax > 0)
                                ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, sld.inflowMax, 0, -1F);
                            else
                                ds.Cols.AddColsRow(problemRow, name, col, "LPX_LO", 0F, 0, 1, -1F);
                            row = StreamNodes.Count + InflowNodes.Count + count + 1;
                            ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                            float factor = sld.LossFactor(downNode.Data.conLossAdditionalMiles);
                            row = StreamNodes.IndexOf(downNode) + 1;
                            ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -factor);
                            col++;
                            count++;
                        }
                    }
                }
            }
            // minor dummy flows defined as columns with constraint because low on system cap matters
            foreach (StreamNode n in StreamNodes)
            {
                // The dummy bound mirrors the stream's request (a tail node's minimum flow for
                // tail nodes), with flowEpsilon as the floor, so a stream can never receive more
                // unmet water than it asked for.
                int sys = system_IDs.IndexOf(n.Data.TopOfSystemID);
                if (sys < 0)
                    sys = 0; // cover for unknown link errors
                float val = 0;
                if (is_irrigating[sys])
                    val = n.Data.GetRequestedFlow(RAM_level_before_irr_starts_for_field, d);

                if (n is TailNode)
                    val = ((n as TailNode).TNData.GetMinFlow(d));

                if (val <= 0)
                    val = StreamData.flowEpsilon;

                // Cost of unmet demand: Rank 0 gives 10000 and Rank 3 gives 2500, so the solver
                // leaves shortfalls on streams with larger Rank values first.
                float range = (float)Math.Round(((majorDummyCapacity / (n.Data.Rank + 1))), 0);

                // Tail nodes use the fixed TailNodeRank for their cost and write it into the day's
                // Rank series.
                if (n is TailNode)
                {
                    // I had a priority problem with tail flows.  This makes the rank way high (so priority is low) and gives it a massive range for negotiation.
                    range = (float)Math.Round(((majorDummyCapacity / (TailNodeData.TailNodeRank))), 0);
                    (n as TailNode).TNData.yd[(int)StreamData.StreamDataEnum.Rank][d] = (float)TailNodeData.TailNodeRank;
                }

                string name = "dummy -> " + n.Data.name;
                ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, val, range, -1F);
                row = StreamNodes.IndexOf(n) + 1;
                // -1 on the stream row makes the dummy act as supply into that stream; +1 puts it
                // on the free dummy row, which is after all tail rows.
                ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -1);
                row = StreamNodes.Count + InflowNodes.Count + count + 1;
                ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                col++;
            }
            GLPK_wrapper.GLPK glpk = new GLPK_wrapper.GLPK();
            bool complete = glpk.Create(ds, "");
            // After a successful first solve with irrigateAtMaxOnly, only the switch-off list is
            // gathered and nothing is written; that list is never null, so CalculateSchedule
            // always solves again. Otherwise, and also on failure, DoSchedule writes the solution.
            if (complete)
            {
                if (streamsOffOverride == null && irrigateAtMaxOnly)
                    streamsOffOverride = GetStreamsThatShouldNotBeRunning(ds, d);
                else
                    DoSchedule(ds, d, system_IDs, is_irrigating);
                return RunReturnCode.OK;
            }
            else
            {
                DoSchedule(ds, d, system_IDs, is_irrigating);
                return RunReturnCode.Failure;
            }
        }

        /// <summary>
        /// This is My experimental function that checks for margin in the current flows.  Used when a stream flow maximum is set to false.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="currentDate"></param>
        /// <returns></returns>
        private List<StreamNode> GetStreamsThatShouldNotBeRunning(GLPK_dataset ds, DateTime currentDate)
        {
            // Reads the first solve. For each stream, the negated row activity is its request and
            // the dummy column is its unmet part, so their difference is the water actually
            // delivered. A stream that did not run yesterday and got no more than maxPercThreshold
            // percent of its maximum is a candidate: if it got some water it is flagged
            // IrrigationOverride for the day, and if it has scheduled RAM it goes on the
            // switch-off list.
            List<StreamNode> ret = new List<StreamNode>();
            List<StreamNode> checkList = new List<StreamNode>();
            int ndx = -1;
            double totalFlowMoved = 0;
            foreach (StreamNode n in StreamNodes)
            {
                ndx++;
                // This just filters down the set of nodes to only those that are running
                StreamNode maybeNotRunningNode = n;
                float requestedFlowBeforeFilter = -Convert.ToSingle(ds.Rows[ndx]["Prim"]);
                // The count of all StreamLinkData equals the link columns plus the tail feed
                // columns, since each tail-to-stream link is itself a StreamLinkData; adding the
                // inflow column count lands on the ndx-th stream's dummy column.
                int row = ndx + lm.GetCountByType(typeof(StreamLinkData)) + InflowNodes.Count;
                float physicalFinalFlow = Convert.ToSingle(ds.Cols[row]["Prim"]);
                // The LP has inflated this node flow.  The question is whether actual usage inflow is now lower than it was
                float flowWithinNodeToIrrig = requestedFlowBeforeFilter - physicalFinalFlow;
                if (flowWithinNodeToIrrig < StreamData.flowEpsilon * 10)
                {
                    flowWithinNodeToIrrig = 0;
                }
                // A positive feasibleFlowToIrrigation from the max-margin test lowers the limit: a
                // maximum of 12 with a feasible 8 gives 8.
                float maxFlow = n.Data.GetMaxFlowToIrrigation(currentDate);
                if (n.Data.feasibleFlowToIrrigation > 0)
                    maxFlow = Math.Min(n.Data.feasibleFlowToIrrigation.Value, maxFlow);
                DateTime yesterday = currentDate.AddDays(-1);
                // A stream that ran yesterday is never switched off here, so a running rotation is
                // not cut short.
                if (n.Data.GetDaysRunning(yesterday, yesterday) == 1 || flowWithinNodeToIrrig > maxFlow * maxPercThreshold / 100d)
                    maybeNotRunningNode = null;
                if (maybeNotRunningNode != null)
                {
                    if (flowWithinNodeToIrrig > 0)
                    {
                        checkList.Add(n);
                        n.Data.SetParam(StreamData.StreamDataEnum.IrrigationOverride, 1, currentDate);
                        totalFlowMoved += flowWithinNodeToIrrig;
                    }
                    if (n.Data.GetRAM_Scheduled(currentDate) > 0)
                    {
                        ret.Add(maybeNotRunningNode);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This function is called after the GLPK library has been called.  It pushes the results down the links into the nodes.
        /// It also performs the bypass functions when daily flow exceeds season maximum.
        /// </summary>
        /// <param name="ds">The filled out GLPK_dataset</param>
        /// <param name="d">The current day</param>
        public void DoSchedule(GLPK_dataset ds, DateTime d, List<int> system_IDs, List<bool> is_irrigating)
        {
            // Reads the solution columns in the exact order AllocateInflowsLP built them: stream
            // links from non-tail nodes in LinksList order, then one column per inflow, then one
            // per tail feed. Flows at or below 10 * flowEpsilon count as 0.
            int row = -1;
            // process link flows to move between nodes
            foreach (Link l in lm.LinksList)
            {
                StreamLinkData l1 = l as StreamLinkData;
                if (l1 != null && !(l1.upStreamNode is TailNode))
                {
                    row++;
                    StreamNode upStream = l1.upStreamNode as StreamNode;
                    StreamNode downStream = l1.downStreamNode as StreamNode;
                    float LP_flow = Convert.ToSingle(ds.Cols[row]["Prim"]);
                    if (LP_flow <= StreamData.flowEpsilon * 10)
                        LP_flow = 0;
                    // The upstream gage takes the full flow, the downstream node the delivered
                    // part and the link the difference: 10 through factor 0.9 gives 9 inflow and 1
                    // conveyance loss.
                    upStream.Data.AddParam(StreamData.StreamDataEnum.Gage, LP_flow, d);
                    float endConLoss = LP_flow * l1.LossFactor(downStream.Data.conLossAdditionalMiles);
                    downStream.Data.AddParam(StreamData.StreamDataEnum.ComputedInflow, endConLoss, d);
                    l1.SetParam(StreamLinkData.StreamLinkOutputDataEnum.ConLoss, d, LP_flow - endConLoss);
                }
            }
            // process inflows
            foreach (InflowNode n in InflowNodes)
            {
                row++;
                float flow = Convert.ToSingle(ds.Cols[row]["Prim"]);
                if (flow <= StreamData.flowEpsilon * 10)
                    flow = 0;
                // Each inflow's outflow goes to the first stream below it, matching its single LP
                // column.
                n.Data.SetOutflow(d, flow);
                foreach (int downNodeId in n.NodeData.downstreamNodes)
                {
                    StreamNode s = container.GetNodeFromID(downNodeId) as StreamNode;
                    if (s != null)
                    {
                        s.Data.AddParam(StreamData.StreamDataEnum.ComputedInflow, flow, d);
                        break;
                    }
                }
            }
            // process tailwater inflows
            foreach (TailNode t in TailInflowNodes)
            {
                row++;
                float flow = Convert.ToSingle(ds.Cols[row]["Prim"]);
                if (flow <= StreamData.flowEpsilon * 10)
                    flow = 0;
                t.TNData.returnFlowData.SetOutflow(d, flow);
                foreach (int downNodeId in t.NodeData.downstreamNodes)
                {
                    StreamNode s = container.GetNodeFromID(downNodeId) as StreamNode;
                    if (s != null)
                    {
                        s.Data.AddParam(StreamData.StreamDataEnum.ComputedInflow, flow, d);
                        break;
                    }
                }
            }

            // The second pass restarts the index because rows and dummy columns are both numbered
            // in StreamNodes order.
            row = -1;
            foreach (StreamNode n in StreamNodes)
            {
                row++;
                int sys = system_IDs.IndexOf(n.Data.TopOfSystemID);
                if (sys < 0)
                    sys = 0;
                // gage1 is the fixed request and serialDemand the dummy (unmet) part, so their
                // difference is the water delivered to the stream's irrigation.
                float gage1 = -Convert.ToSingle(ds.Rows[row]["Prim"]);
                int col = row + lm.GetCountByType(typeof(StreamLinkData)) + InflowNodes.Count;
                // process dummy flows into actual flows
                float serialDemand = Convert.ToSingle(ds.Cols[col]["Prim"]);
                float irrWaterToConLoss = gage1 - serialDemand;
                if (irrWaterToConLoss < StreamData.flowEpsilon * 10)
                    irrWaterToConLoss = 0;
                // if this node is not a tailwater node, set the dump value
                if (!(n is TailNode))
                {
                    float bypass = 0;
                    // Bypass is considered only when nothing was delivered but a request was
                    // unmet. It sums the groundwater flow rates of the demand nodes below, but a
                    // demand whose groundwater fields are not below the RAM level resets the whole
                    // sum to 0. With no groundwater fields the ratio is 0/0 or x/0, which is never
                    // below the level, so bypass becomes 0.
                    if (irrWaterToConLoss <= 0 && serialDemand > 0)
                    {
                        foreach (int downNodeId in n.NodeData.downstreamNodes)
                        {
                            DemandNode dn = container.GetNodeFromID(downNodeId) as DemandNode;
                            if (dn != null)
                            {
                                double todaySum = 0;
                                double maxSum = 0;
                                DemandData dd = dn.NodeData as DemandData;
                                bypass += (float)dd.m_gwFlowRate;
                                foreach (DemandData.FieldData fd in dd.fieldList)
                                {
                                    if (fd.hasGW)
                                    {
                                        todaySum += fd.RAM_scheduled[d];
                                        maxSum += fd.RAM_max[d];
                                    }
                                }
                                bool belowRAM = (todaySum / maxSum) * 100 < RAM_level_before_irr_starts_for_field;
                                if (!(belowRAM))
                                    bypass = 0;
                            }
                        }
                    }
                    
                    n.Data.AddIrrigationFlow(irrWaterToConLoss, bypass, d);
                }
                // return flow handling
                // Return Flow assignment
                DateTime tomorrow = d.AddDays(1);
                foreach (int downNodeId in n.NodeData.downstreamNodes)
                {
                    ReturnFlowNode r = container.GetNodeFromID(downNodeId) as ReturnFlowNode;
                    if (r != null)
                    {
                        // The day's application loss is spread over the following days by the
                        // return node's daily percentages: percent i goes to tomorrow + i days,
                        // scaled by RFperc.
                        float appliedToHooks = n.Data.GetParam(StreamData.StreamDataEnum.AppLossFlow, d);
                        if (appliedToHooks > 0)
                        {
                            for (int i = 0; i < r.Data.rfDaily.Count; i++)
                            {
                                float rf = r.Data.rfDaily[i];
                                rf = rf / 100;
                                r.Data.tdArray[(int)InflowData.InflowDataEnum.Gage][tomorrow.AddDays(i)] += appliedToHooks * rf * (RFperc / 100f);
                            }
                        }
                    }
                }

                if (n is TailNode)
                {
                    tomorrow = d.AddDays(1);
                    TailNode tn = n as TailNode;
                    // The tail keeps at most its scaled minimum flow and passes the rest on as
                    // tomorrow's return flow, overwriting that day: with a request of 8, delivery
                    // of 5, riparianET 0.5 and a minimum of 4, it keeps min(5, 2) = 2 and returns
                    // 6.
                    float minFlow = tn.TNData.riparianET * tn.TNData.GetMinFlow(d);
                    float minFlowReq = Math.Min(irrWaterToConLoss, minFlow);
                    float returnFlow = gage1 - minFlowReq;
                    // tomorrow, since excess comes at the beginning of next day
                    tn.TNData.returnFlowData.tdArray[(int)InflowData.InflowDataEnum.Gage][tomorrow] = returnFlow;
                    n.Data.AddIrrigationFlow(minFlowReq, d);
                }
            }
        }
        /// <summary>
        /// Rebuilds every cache and the system IDs; run it after any node or link change so the LP
        /// numbering and system membership match the network.
        /// </summary>
        internal void ResetShortcuts()
        {
            UpdateDemandNodeList();
            UpdateInflowNodeList();
            UpdateStreamNodeList();
            UpdateTailNodeList();
            ResetSystemIDs();
        }
        /// <summary>
        /// Assigns each downstream node the appropriate system ID.
        /// </summary>
        public void ResetSystemIDs()
        {
            // Walks downstream from each top-of-system node, giving every node it reaches that
            // top's ID. Return flow nodes, canals and other top nodes get system 0, are made
            // visible and end that branch. A node reachable from two tops keeps the ID of the top
            // processed later in NodeList order.
            foreach (Node n in NodeList)
            {
                if (n.NodeData.IsTopOfSystem)
                {
                    n.NodeData.TopOfSystemID = n.NodeData.ID;
                    List<int> traverseIDs = new List<int>();
                    traverseIDs.AddRange(n.NodeData.downstreamNodes);
                    while (traverseIDs.Count > 0)
                    {
                        Node traverseNode = container.GetNodeFromID(traverseIDs[0]);
                        traverseIDs.RemoveAt(0);
                        StreamNode sn = traverseNode as StreamNode;
                        if (traverseNode is ReturnFlowNode || (sn != null && (sn.Data.streamType == StreamData.StreamTypes.CANAL || sn.NodeData.IsTopOfSystem)))
                        {
                            traverseNode.NodeData.TopOfSystemID = 0;
                            traverseNode.IsVisible = true;
                        }
                        else
                        {
                            traverseNode.NodeData.TopOfSystemID = n.ID;
                            traverseIDs.AddRange(traverseNode.NodeData.downstreamNodes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a node and it's associated links.
        /// </summary>
        /// <param name="n">The node to delete</param>
        /// <returns></returns>
        public bool DeleteNode(Node n)
        {
            // Connections go first, while the node is still in NodeList; then the node moves to
            // the trash list so UndeleteNode can restore it, and the caches are rebuilt without
            // it.
            lm.DeleteNodeConnections(n);
            nodeTrashList.Add(n);
            NodeList.Remove(n);
            ResetShortcuts();
            return true;
        }

        /// <summary>
        /// Disconnects two nodes.
        /// </summary>
        /// <param name="upNode">The upstream node</param>
        /// <param name="downNode">The downstream node</param>
        /// <returns></returns>
        public bool DisconnectNodes(Node upNode, Node downNode)
        {
            // Only the container's connection is removed here; the caches are not rebuilt.
            container.DisconnectNodes(upNode, downNode);
            return true;
        }

        /// <summary>
        /// Undeletes a node and iit's associated links.
        /// </summary>
        /// <param name="n">The node to undelete</param>
        /// <returns></returns>
        public bool UndeleteNode(Node n)
        {
            // Reverse order of DeleteNode: the node returns to NodeList before its connections are
            // restored and the caches rebuilt.
            nodeTrashList.Remove(n);
            NodeList.Add(n);
            lm.UndeleteNodeConnections(n);
            ResetShortcuts();
            return true;
        }

        /// <summary>
        /// Setting the day redraws the container at once, so the container must be attached;
        /// OpenFile resets it to the default to hide old results.
        /// </summary>
        public DateTime OutputDay
        {
            get { return outputDay; }
            set { outputDay = value; container.Redraw(); }
        }

        /// <summary>
        /// This function must be called AFTER the nodes have been drawn.
        /// It writes results onto the screen.
        /// </summary>
        /// <param name="g"></param>
        public void Draw(Graphics g)
        {
            // Draws results for OutputDay on top of the nodes, each value over a white box sized
            // to its text. Streams with inflow that day show flow to irrigation in red at the
            // upper right, conveyance loss per stream link in orange midway along it, and the
            // inflow in blue lower right. Inflow nodes show "inflow -> outflow" in green and the
            // bracketed inflow in blue.
            Font drawFont = new Font("Arial", 8);
            System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
            drawFormat.Alignment = StringAlignment.Near;
            SolidBrush drawBrushBlack = new SolidBrush(Color.Black);
            SolidBrush drawBrushWhite = new SolidBrush(Color.White);
            SolidBrush drawBrushRed = new SolidBrush(Color.Red);
            SolidBrush drawBrushGreen = new SolidBrush(Color.Green);
            SolidBrush drawBrushBlue = new SolidBrush(Color.Blue);
            SolidBrush drawBrushDarkOrange = new SolidBrush(Color.DarkOrange);

            if (OutputDay != new DateTime())
            {
                foreach (Node n in NodeList)
                {
                    string write;
                    SizeF sz;
                    RectangleF upperRight = new RectangleF(n.NodeRect.Left + n.NodeRect.Width, n.NodeRect.Top, 1000, 1000);
                    StreamNode sn = n as StreamNode;
                    if (sn != null)
                    {
                        float computedInflow = sn.Data.GetParam(StreamData.StreamDataEnum.ComputedInflow, OutputDay);
                        if (computedInflow > 0)
                        {
                            float irriFlow = sn.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, OutputDay);
                            if (irriFlow < StreamData.flowEpsilon * 10)
                                irriFlow = 0;
                            // Values below 10 * flowEpsilon are treated as zero and not drawn.
                            if (irriFlow > 0)
                            {
                                write = "[-" + Math.Round(irriFlow, 2) + "]";
                                sz = g.MeasureString(write, drawFont, int.MaxValue, drawFormat);
                                g.FillRectangle(drawBrushWhite, upperRight.Left, upperRight.Top, sz.Width, sz.Height);
                                g.DrawString(write, drawFont, drawBrushRed, upperRight, drawFormat);
                            }
                        }
                        if (computedInflow > 0)
                        {
                            // draw conveyance loss values here
                            foreach (int downNodeId in sn.Data.downstreamNodes)
                            {
                                StreamNode sn2 = container.GetNodeFromID(downNodeId) as StreamNode;
                                if (sn2 != null)
                                {
                                    RectangleF between = new RectangleF((sn.NodeRect.Left + sn2.NodeRect.Left) / 2 + 10, (sn.NodeRect.Top + sn2.NodeRect.Top) / 2, 1000, 1000);
                                    StreamLinkData l = lm.GetLink(sn, sn2) as StreamLinkData;
                                    float conLoss = l.GetParam(StreamLinkData.StreamLinkOutputDataEnum.ConLoss, OutputDay);
                                    if (conLoss > 0)
                                    {
                                        write = "-" + Math.Round(conLoss, 2).ToString();
                                        sz = g.MeasureString(write, drawFont, int.MaxValue, drawFormat);
                                        g.FillRectangle(drawBrushWhite, between.Left, between.Top, sz.Width, sz.Height);
                                        g.DrawString(write, drawFont, drawBrushDarkOrange, between, drawFormat);
                                    }
                                }
                            }
                            // draw farm delivery
                            RectangleF lowerRight = new RectangleF(sn.NodeRect.Left + sn.NodeRect.Width, sn.NodeRect.Top + 10, 1000, 1000);
                            {
                                double val = Math.Round(computedInflow, 2);
                                write = val.ToString();
                                sz = g.MeasureString(write, drawFont, int.MaxValue, drawFormat);
                                g.FillRectangle(drawBrushWhite, lowerRight.Left, lowerRight.Top, sz.Width, sz.Height);
                                g.DrawString(write, drawFont, drawBrushBlue, lowerRight, drawFormat);
                            }
                        }
                    }
                    InflowNode i = n as InflowNode;
                    if (i != null)
                    {
                        foreach (int downNodeId in i.Data.downstreamNodes)
                        {
                            RectangleF middle = new RectangleF(n.NodeRect.Left + n.NodeRect.Width, n.NodeRect.Top + 20, 1000, 1000);
                            // draw excess values here
                            float outflow = i.Data.GetOutflow(OutputDay);
                            if (outflow > 0)
                            {
                                float val = i.Data.GetInflow(OutputDay);
                                write = "";
                                // The input inflow is shown before the arrow only in Operational
                                // mode or for return flow nodes.
                                if (runMode == RunMode.Operational || i is ReturnFlowNode)
                                    write = Math.Round(val, 2).ToString() + " -> ";
                                write += Math.Round(outflow, 2).ToString();
                                sz = g.MeasureString(write, drawFont, int.MaxValue, drawFormat);
                                g.FillRectangle(drawBrushWhite, middle.Left, middle.Top, sz.Width, sz.Height);
                                g.DrawString(write, drawFont, drawBrushGreen, middle, drawFormat);
                            }
                        }
                        double i1 = ((n.NodeData as InflowData).GetInflow(outputDay));
                        if (i1 > 0)
                        {
                            write = "[" + Math.Round(i1, 2) + "]";
                            sz = g.MeasureString(write, drawFont, int.MaxValue, drawFormat);
                            g.FillRectangle(drawBrushWhite, upperRight.Left, upperRight.Top, sz.Width, sz.Height);
                            g.DrawString(write, drawFont, drawBrushBlue, upperRight, drawFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the location to each demand.  This is really just adding the demand name to the list of locations.
        /// </summary>
        public void AddLocationToEachDemand(bool silent)
        {
            // Demands whose name cannot be added as a source are gathered and, unless silent,
            // listed joined by ", ". The project is marked dirty either way.
            List<string> failList = new List<string>();
            foreach (Node nd in NodeList)
            {
                DemandNode dn = nd as DemandNode;
                if (dn != null)
                {
                    DemandData dd = dn.NodeData as DemandData;
                    if (!dd.AddCIR_Source(ET_DB, cropData, "IDSCU"))
                        failList.Add(dd.name);
                }
            }
            if (!silent)
            {
                if (failList.Count > 0)
                {
                    string names = failList[0];
                    failList.RemoveAt(0);
                    foreach (string n in failList)
                        names += ", " + n;
                    MessageBox.Show("Failed to find demand names " + names + " in list of database locations.");
                }
                else
                    MessageBox.Show("Added demand name to list of locations.");
            }
            Dirty = true;
        }
        public List<string> GetCropNamesInDemands()
        {
            // The sorted dictionary serves as a set of distinct crop names; fields with no crop
            // are skipped.
            SortedDictionary<string, string> crpNames = new SortedDictionary<string, string>();
            foreach (Node nd in NodeList)
            {
                DemandData dd = nd.NodeData as DemandData;
                if (dd != null)
                {
                    foreach (DemandData.FieldData fd in dd.fieldList)
                    {
                        if (fd.cropType != null)
                            crpNames[fd.cropType] = "";
                    }
                }
            }
            List<string> cropNames = new List<string>(); ;
            foreach (string cropName in crpNames.Keys)
                cropNames.Add(cropName);
            cropNames.Sort();
            return cropNames;
        }
        /// <summary>
        /// This important function calcualtes the IAC.
        /// </summary>
        public void RecalculateDemandCIR(BackgroundWorker worker, out List<string> errorList, out List<Node> nodeList)
        {
            // Waits for the ET source's background worker by pumping window messages, then needs
            // at least one crop and an ET source. Each error string is paired with its demand node
            // at the same index in the two out lists. Cancelling stops after the current demand,
            // and the project is marked dirty anyway.
            errorList = new List<string>();
            nodeList = new List<Node>();
            while (ET_DB != null && ET_DB.bw != null && ET_DB.bw.IsBusy)
                Application.DoEvents();
            if (cropData.cropList.Count == 0)
            {
                MessageBox.Show("There are no crops defined.  Please go to the Crop Data editor and add crops.");
                return;
            }
            if (ET_DB == null)
            {
                MessageBox.Show("There is no ET defined.  Please go to the CIR editor and add an ET source.");
                return;
            }
            int progressIndicator = 0;
            foreach (DemandNode dn in DemandNodes)
            {
                if (worker.CancellationPending)
                    break;
                progressIndicator++;
                List<string> ret = (dn.NodeData as DemandData).UpdateCIR(ET_DB, cropData);
                if (ret.Count > 0)
                {
                    foreach (string s in ret)
                    {
                        errorList.Add(s);
                        nodeList.Add(dn);
                    }
                }
                worker.ReportProgress(progressIndicator * 100 / DemandNodes.Count, "Loading " + dn.NodeData.name +
                    " (" + progressIndicator + "/" + DemandNodes.Count + ")");
            }
            Dirty = true;
        }

        /// <summary>
        /// This updates the RAM for all demands using the current crop data.
        /// </summary>
        public void RecalculateDemandRAM()
        {
            // Same pairing of errors and nodes as RecalculateDemandCIR, but the lists stay local;
            // only the dirty flag reaches callers.
            List<string> errorList = new List<string>();
            List<Node> nodeList = new List<Node>();
            foreach (Node nd in NodeList)
            {
                if (nd is DemandNode)
                {
                    List<string> ret = ((nd as DemandNode).NodeData as DemandData).UpdateRAM(cropData);
                    if (ret.Count > 0)
                    {
                        foreach (string s in ret)
                        {
                            errorList.Add(s);
                            nodeList.Add(nd as DemandNode);
                        }
                    }
                }
            }
            Dirty = true;
        }

        internal void UpdateDemandDependencies(DemandNode demandNode)
        {
            // Sets the current-conditions input period of the stream feeding this demand to the
            // overlap of its demands' years, the latest start and earliest end: 2000-2010 and
            // 2003-2008 give 2003-2008. Without a feeding stream nothing changes.
            StreamNode sn = GetStreamForNode(demandNode);
            if (sn != null)
            {
                int minYear = 0;
                int maxYear = 3000;
                foreach (int downNodeId in sn.Data.downstreamNodes)
                {
                    DemandNode dn = container.GetNodeFromID(downNodeId) as DemandNode;
                    if (dn != null)
                    {
                        DemandData dd = dn.NodeData as DemandData;
                        minYear = Math.Max(dd.StartYear, minYear);
                        maxYear = Math.Min(dd.EndYear, maxYear);
                    }
                }
                sn.Data.yd_input[(int)StreamData.StreamInputDataEnum.CurrentCond].SetPeriod(minYear, maxYear);
            }            
        }

        /// <summary>
        /// Uses the project-wide latest start year and earliest end year; when either is -1 (no
        /// demands or no years) every stream's period is left as it was.
        /// </summary>
        internal void UpdatePeriodOfRecordDependencies()
        {
            // find first year and last year
            int firstYear = GetStartYear();
            int lastYear = GetEndYear();
            if (firstYear >= 0 && lastYear >= 0)
            {
                // set up dependencies
                foreach (StreamNode sn in StreamNodes)
                {
                    sn.Data.yd_input[(int)StreamData.StreamInputDataEnum.CurrentCond].SetPeriod(firstYear, lastYear);
                }
            }
        }

        public void SetPeriodForDemands(int startYear, int endYear)
        {
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    DemandData dd = dn.NodeData as DemandData;
                    dd.SetPeriod(startYear, endYear);
                }
            }
        }

        /// <summary>
        /// Checks each year from the latest start year through the earliest end year, so a demand
        /// without yearly data is reported once per year checked.
        /// </summary>
        public void FindEmptyDemands(ref List<string> demandList, ref List<Node> demnodeList)
        {
            int endYear = GetEndYear();
            int startYear = GetStartYear();
            for (int year = startYear; year <= endYear; year++)
            {
                FindEmptyDemands(year, ref demandList, ref demnodeList);
            }
        }

        /// <summary>
        /// A demand can add up to three messages for one year; each message is paired with the node
        /// at the same index in demnodeList.
        /// </summary>
        public void FindEmptyDemands(int selyear, ref List<string> demandList, ref List<Node> demnodeList)
        {
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    DemandData dd = dn.NodeData as DemandData;
                    if (dd.HasNoConsumption(selyear, selyear))
                    {
                        demandList.Add(dd.name + " has no demand for " + selyear);
                        demnodeList.Add(dn);
                    }
                    if (dd.HasNoRAM(selyear, selyear))
                    {
                        demandList.Add(dd.name + " has no RAM for " + selyear);
                        demnodeList.Add(dn);
                    }
                    if (dd.StartYear == 0)
                    {
                        demandList.Add(dd.name + " has no yearly data.");
                        demnodeList.Add(dn);
                    }
                }
            }
        }

        /// <summary>
        /// Names of demand nodes only, sorted.
        /// </summary>
        public List<string> GetDemandNames()
        {
            List<string> names = new List<string>();
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    names.Add(dn.NodeData.name);
                }
            }
            names.Sort();
            return names;
        }

        /// <summary>
        /// This list of stream nodes that do NOT connect with a tail node.
        /// </summary>
        public List<StreamNode> BottomNodes
        {
            get { return bottomNodes; }
        }

        public void BuildBottomNodeList()
        {
            bottomNodes.Clear();
            foreach (InflowNode n in InflowNodes)
            {
                n.Data.ExcessFlowNode = null;
                if (bottomNodes.IndexOf(n.Data.ExcessFlowNode) < 0)
                    bottomNodes.Add(n.Data.ExcessFlowNode);
            }
        }

        /// <summary>
        /// Returns the main canal bottom node.
        /// Return value is the bottom node, totalConLoss is assigned to the total conveyance loss between
        /// the inflowNode and the bottomNode.
        /// </summary>
        /// <param name="inflowData"></param>
        /// <returns></returns>
        public StreamNode FindMainCanalBottom(InflowData inflowData, out float totalConLoss)
        {
            // Walks down from the inflow, taking the first canal stream at each step and
            // multiplying the loss factors of the links between canals, so totalConLoss is the
            // delivered fraction: two links at 0.9 give 0.81. A non-canal stream directly below
            // the inflow can only be the starting node. The walk stops when a pass takes no canal
            // step.
            StreamNode lastNode = null;
            totalConLoss = 1;
            List<int> downStreamNodes = inflowData.downstreamNodes;
            bool done = false;
            while (!done)
            {
                StreamNode foundStream = null;
                foreach (int id in downStreamNodes)
                {
                    foundStream = self.container.GetNodeFromID(id) as StreamNode;
                    if (foundStream != null)
                    {
                        if (foundStream.Data.streamType == StreamData.StreamTypes.CANAL)
                        {
                            if (lastNode != null)
                            {
                                StreamLinkData sld = lm.GetLink(lastNode, foundStream) as StreamLinkData;
                                if (sld != null)
                                    totalConLoss *= sld.LossFactor(lastNode.Data.conLossAdditionalMiles);
                                else
                                    MessageBox.Show("Problem with canal links.");
                            }
                            lastNode = foundStream;
                            downStreamNodes = foundStream.NodeData.downstreamNodes;
                            break;
                        }
                        else if (lastNode == null)
                        {
                            lastNode = foundStream;
                        }
                        else
                            foundStream = null;
                    }
                }
                done = (foundStream == null);
            }
            return lastNode;
        }

        /// <summary>
        /// Resizes each label rectangle to its text; OpenFile calls it after loading with the
        /// container's Graphics.
        /// </summary>
        public void FixLabelBorders(Graphics graphics)
        {
            foreach (Node node in NodeList)
            {
                LabelNode ln = node as LabelNode;
                if (ln != null)
                {
                    ln.ResizeLabelRectToText(graphics);
                }
            }
        }

        /// <summary>
        /// Returns true if location string is in the database or the file system.
        /// This will prevent the a pop-up from MySQLDataAdapter.UploadLocation if you call it.
        /// </summary>
        /// <param name="loc"></param>
        /// <returns></returns>
        public bool IsLocationInDatabase(string loc)
        {
            // Without an ET source every location counts as absent.
            if (ET_DB == null)
                return false;
            return ET_DB.Locations.IndexOf(loc) >= 0;
        }

        /// <summary>
        /// Converts cubic feet per second held for a day to acre-feet: 86400 seconds times the
        /// flow, divided by 43560 cubic feet per acre-foot, so 1 cfs gives about 1.983 acre-feet.
        /// </summary>
        public static float FlowToAcFt(float flow)
        {
            return flow * (60 * 60 * 24) / (43560);
        }
        /// <summary>
        /// Inverse of FlowToAcFt: 1 acre-foot per day is about 0.504 cfs.
        /// </summary>
        public static float AcFtToFlow(float vol)
        {
            return vol / (60 * 60 * 24) * (43560);
        }

        /// <summary>
        /// This is a fairly handy function that finds a node by name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="typ"></param>
        /// <returns></returns>
        public Node GetNodeFromName(string name, Type typ)
        {
            // Needs an exact type match, so asking for a base type does not return derived nodes;
            // the first match in NodeList order wins, else null.
            foreach (Node node in NodeList)
            {
                if (node.NodeData != null)
                    if (node.NodeData.name == name)
                        if (node.GetType() == typ)
                            return node;
            }
            return null;
        }

        /// <summary>
        /// Checks for problems in daily data.  Usually these situations cause the scheduler to fail
        /// before it even gets started.
        /// </summary>
        /// <returns></returns>
        public bool CheckForWarnings()
        {
            // check stream link capacities to make sure they are not zero
            foreach (Link l in lm.LinksList)
            {
                // A stream link with no capacity that touches no tail node stops the check with a
                // message and opens the connection summary on the parent form.
                StreamLinkData l2 = l as StreamLinkData;
                if (l2 != null && l2.inflowMax <= 0
                    && !(l2.upStreamNode is TailNode) && !(l2.downStreamNode is TailNode))                    
                {
                    MessageBox.Show(l2.GetLinkTitle() + " has no capacity.  This will cause the scheduler to fail.  Check the canal connection data.");
                    parentForm.tsbStreamConnectionsSummary.PerformClick();
                    return false;
                }
            }
            // check if each node that can be scheduled has no capacity for flow to irrigation
            int testYear = GetEndYear();
            // With no demand end year the per-stream check is skipped.
            if (testYear < 0)
                return true;
            // July 1 of the earliest end year is the test day: a stream with zero flow to
            // irrigation and zero days to irrigate but positive RAM capacity that day fails the
            // check.
            DateTime testday = new DateTime(testYear, 7, 1);
            foreach (StreamNode n in StreamNodes)
            {
                if (n.Data.flowToIrrigation == 0 && n.Data.daysToIrrig == 0 && n.Data.GetRAM_Capacity(testday) > 0)
                {
                    System.Windows.Forms.MessageBox.Show(n.Data.name + " has no flow for irrigation.  This will cause the scheduler to fail.");
                    return false;
                }
            }
            return true;
        }

        public void WriteAcreageReport(string fname, int startyear, int endyear)
        {
            // Overwrites the file, writes one section per demand in NodeList order, then opens it
            // through the shell with its associated program.
            StreamWriter sw = new StreamWriter(fname);
            sw.WriteLine("Crop Acreages");

            foreach (Node node in NodeList)
            {
                if (node is DemandNode)
                {
                    sw.WriteLine();
                    DemandData dd = node.NodeData as DemandData;
                    dd.WriteAcreageReport(sw, startyear, endyear);
                }
            }
            sw.Close();

            // starts to open with root browser
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(fname);
            p.StartInfo.UseShellExecute = true;
            p.Start();
        }
        public void WriteSoilReport(string fname)
        {
            StreamWriter sw = new StreamWriter(fname);
            sw.WriteLine("Soil Water Holding Capacities");

            foreach (Node node in NodeList)
            {
                if (node is DemandNode)
                {
                    sw.WriteLine();
                    DemandData dd = node.NodeData as DemandData;
                    dd.WriteSoilReport(sw);
                }
            }
            sw.Close();

            // starts to open with root browser
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(fname);
            p.StartInfo.UseShellExecute = true;
            p.Start();
        }
        /// <summary>
        /// Needs ET_DB, since its database name is written in the header.
        /// </summary>
        public void WriteCIRReport(string fname, int startyear, int endyear, int startMon, int endMon, CIRMode mode, DemandData.Units units, string crop, bool monthly)
        {
            StreamWriter sw = new StreamWriter(fname);
            if (mode == CIRMode.CIR)
                sw.WriteLine("Crop Irrigation Requirements in " + EnumUtils.GetDescription(units));
            else
                sw.WriteLine("Crop ET in " + EnumUtils.GetDescription(units));
            sw.WriteLine("ET Database: " + ET_DB.db.DBName);

            foreach (Node node in NodeList)
            {
                if (node is DemandNode)
                {
                    sw.WriteLine();
                    DemandData dd = node.NodeData as DemandData;
                    dd.WriteCropReport(sw, mode, units, crop, startyear, endyear, startMon, endMon, monthly);
                }
            }
            sw.Close();

            // starts to open with root browser
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(fname);
            p.StartInfo.UseShellExecute = true;
            p.Start();
        }

        /// <summary>
        /// The project becomes dirty only when the node's editor reports a change.
        /// </summary>
        public void DoEditNode(Node n)
        {
            if (n.EditNode())
                Dirty = true;
        }

        /// <summary>
        /// Must run after every load or deserialize so lookups, drawing and scrolling have a
        /// container; an existing link manager is kept.
        /// </summary>
        public void InitializeNodeLinkList(ContainerDA thecontainer)
        {
            this.container = thecontainer;
            if (lm == null)
                lm = new LinkManager(container as INodeContainer);
        }
        public void SetLink(Link link)
        {
            lm.LinksList.Add(link);
        }

        #region INodeContainerParent
        public object Project { get { return this; } }
        public LinkManager LM { get { return lm; } }
        public List<Node> DeletedNodeList { get { return nodeTrashList; } }
        [NonSerialized]
        string statusText;
        public string StatusText { get { return statusText; } set { statusText = value; } }
        public void SetDirty() { Dirty = true; }
        /// <summary>
        /// Returning null leaves hit-testing of nodes and links to the container.
        /// </summary>
        public Node GetNode(int x, int y, Size size) { return null; }
        public Link GetLink(int x, int y) { return null; }
        public Cursor GetCursor() { return container != null && container.ConnectMode ? Cursors.Cross : Cursors.Default; }
        public void ResetMode() { }
        public void GetUpstreamOrderOfNodes(ref Node fromNode, ref Node toNode) { }

        /// <summary>
        /// Connects fromNode downstream to toNode; stream to stream gets a canal link
        /// (StreamLinkData), anything else a plain NodeLink.
        /// </summary>
        public bool ConnectNodes(Node fromNode, Node toNode)
        {
            // The downstream connection is added on every call, but a link is created only when
            // none exists yet. A stream-to-stream pair gets a StreamLinkData, which the LP treats
            // as a capacity-limited canal. The caches and system IDs are then rebuilt.
            fromNode.AddDownstreamConnection(toNode);
            if (lm.GetLink(fromNode, toNode) == null)
            {
                if (fromNode is StreamNode && toNode is StreamNode)
                    SetLink(new StreamLinkData(fromNode, toNode));
                else
                    SetLink(new NodeLink(fromNode, toNode));
            }
            ResetShortcuts();
            return true;
        }

        /// <summary>
        /// Builds the next link saved under the LinkManager element and removes that element, so
        /// the next call reads the following one; null when none is left.
        /// </summary>
        public Link MakeLink(IDSXmlNav nav)
        {
            // Element kinds are tried in a fixed order: StreamLinkData, then NodeLink, then Link.
            // Deleting the element read is what lets LoadState's loop advance.
            Link l = null;
            string element = null;
            if (nav.HasChild("StreamLinkData"))
            {
                element = "StreamLinkData";
                l = new StreamLinkData();
                l.LoadState(nav);
            }
            else if (nav.HasChild("NodeLink"))
            {
                element = "NodeLink";
                l = NodeLink.Make(nav, container);
            }
            else if (nav.HasChild("Link"))
            {
                element = "Link";
                l = Link.Make(nav);
            }
            if (element != null && nav.MoveToChild(element))
                nav.Nav.DeleteSelf();
            return l;
        }
        public Node LoadStateForNode(IDSXmlNav nav) { return MakeNode(nav); }
        public Link LoadStateForLink(IDSXmlNav nav) { return MakeLink(nav); }

        /// <summary>
        /// GetPen, GetPenThickness and GetUseCurvesForLink all read the same style from
        /// GetLinkStyle, so the three always agree.
        /// </summary>
        public Pen GetPen(Node downNode, Node upNode)
        {
            Color color; float width; System.Drawing.Drawing2D.DashStyle dash; bool curves;
            GetLinkStyle(downNode, upNode, out color, out width, out dash, out curves);
            Pen p = new Pen(color, width);
            p.DashStyle = dash;
            return p;
        }
        public float GetPenThickness(Node downNode, Node upNode)
        {
            Color color; float width; System.Drawing.Drawing2D.DashStyle dash; bool curves;
            GetLinkStyle(downNode, upNode, out color, out width, out dash, out curves);
            return width;
        }
        public bool GetUseCurvesForLink(Node downNode, Node upNode)
        {
            Color color; float width; System.Drawing.Drawing2D.DashStyle dash; bool curves;
            GetLinkStyle(downNode, upNode, out color, out width, out dash, out curves);
            return curves;
        }
        /// <summary>
        /// The four link kinds of customizeData: return flow, inflow, demand, stream.
        /// </summary>
        void GetLinkStyle(Node downNode, Node upNode, out Color color, out float width, out System.Drawing.Drawing2D.DashStyle dash, out bool curves)
        {
            // The first matching rule wins, so a link touching a return flow node takes the return
            // flow style even if another rule would also match.
            Customize c = customizeData;
            if (upNode is ReturnFlowNode || downNode is ReturnFlowNode)
            { color = c.returnflowColor; width = c.returnflowWidth; dash = c.returnflowDash; curves = c.returnflowUseCurves; }
            else if (upNode is InflowNode)
            { color = c.inflowColor; width = c.inflowWidth; dash = c.inflowDash; curves = c.inflowUseCurves; }
            else if (upNode is DemandNode || downNode is DemandNode)
            { color = c.demandColor; width = c.demandWidth; dash = c.demandDash; curves = c.demandUseCurves; }
            else
            { color = c.streamColor; width = c.streamWidth; dash = c.streamDash; curves = c.streamUseCurves; }
        }

        /// <summary>
        /// AutoScrollPosition is set with positive offsets, while the WinForms getter reports them
        /// negated, which GetScrollPosition undoes.
        /// </summary>
        public void ScrollTo(Point zoomPosition)
        {
            ScrollableControl host = container.Parent as ScrollableControl;
            if (host != null)
                host.AutoScrollPosition = zoomPosition;
        }
        public Point GetScrollPosition()
        {
            ScrollableControl host = container.Parent as ScrollableControl;
            if (host == null)
                return Point.Empty;
            return new Point(-host.AutoScrollPosition.X, -host.AutoScrollPosition.Y);
        }

        public string GetToolTipText(object selObject)
        {
            // Labels are checked before plain nodes so a label's tooltip shows its text instead of
            // its node name.
            LabelNode ln = selObject as LabelNode;
            if (ln != null)
                return ln.Label;
            Node n = selObject as Node;
            if (n != null)
                return n.NodeData.name;
            NodeLink l = selObject as NodeLink;
            if (l != null && l.upStreamNode != null && l.downStreamNode != null)
                return l.GetLinkTitle();
            return "";
        }
        #endregion

        internal void RenameCropsInDemand(List<string>[] cropChanges)
        {
            // cropChanges[0] holds old names and cropChanges[1] the new ones, paired by index;
            // entries named "new crop" are skipped. Each rename is applied to every demand before
            // the crop data itself.
            for (int index = 0; index < cropChanges[0].Count; index++)
            {
                string orig = cropChanges[0][index];
                string changeTo = cropChanges[1][index];
                if (orig == "new crop")
                    continue;
                foreach (Node node in NodeList)
                {
                    DemandNode dn = node as DemandNode;
                    if (dn != null)
                    {
                        DemandData dd = dn.NodeData as DemandData;
                        dd.ChangeCrop(orig, changeTo);
                    }
                }
                cropData.ChangeCropName(orig, changeTo);
            }
        }

        /// <summary>
        /// This function creates the .CMN files necessary to hand off to IDSCU.exe.
        /// </summary>
        public bool CreateIDSCUDatasets(BackgroundWorker worker, string dirpath, 
            IDSCUReader.IDSCUData idscuReader, string wsname, SWAP_NG.Data.ICIR nexradDB, bool calcForAllCrops, 
            ref List<string> errorStrings, ref List<Node> errorNodes)
        {
            // Writes one .cmn scenario per demand node, named after the node in dirpath. With
            // nexradDB set, each year gets its own modeling area "name year", weighted to the
            // first location that has a station that year; a year with none is reported and
            // skipped. Without it, one area named after the demand is added in its first year and
            // wsname is used throughout.
            errorStrings.Clear();
            errorNodes.Clear();
            List<string> cropNames = null;
            if (calcForAllCrops)
                cropNames = GetCropNamesInDemands();
            int cnt = 0;
            foreach (Node node in NodeList)
            {
                if (worker.CancellationPending)
                    return false;
                // Progress counts every node, not just demands, so it reaches 100 at the last
                // node.
                worker.ReportProgress(++cnt * 100 / NodeList.Count, "Processing " + node.NodeData.name);
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    // The reader is cleared for each demand so each file holds only that demand's
                    // areas.
                    idscuReader.DeleteAllModelingAreas();
                    DemandData dd = dn.NodeData as DemandData;
                    for (int year = dd.StartYear; year <= dd.EndYear; year++)
                    {
                        string modelingAreaName = dd.name;
                        string weatherStation = wsname;
                        if (nexradDB != null)
                        {
                            modelingAreaName = null;
                            foreach (DemandLocationData.LocationItem li in dd.Locations.locationList)
                            {
                                weatherStation = nexradDB.GetWeatherStationForLocation(li.name, year);
                                if (!string.IsNullOrEmpty(weatherStation))
                                {
                                    modelingAreaName = dd.name + " " + year;
                                    break;
                                }
                            }
                            if (String.IsNullOrEmpty(modelingAreaName))
                            {
                                errorStrings.Add("Could not find a weather station for demand " + dd.name + " for year " + year);
                                errorNodes.Add(dn);
                                continue;
                            }
                            idscuReader.AddModelingArea(modelingAreaName, 38);
                        }
                        else
                        {
                            if (year == dd.StartYear)
                                idscuReader.AddModelingArea(modelingAreaName, 38);
                        }
                        string soilTypeName = idscuReader.AddSoilType(modelingAreaName, 1);
                        // Per-field mode adds each field's acreage for the year; all-crops mode
                        // adds every crop found in demands with 1 acre each.
                        if (!calcForAllCrops)
                        {
                            foreach (DemandData.FieldData fd in dd.fieldList)
                            {
                                idscuReader.AddCropToModelingArea(modelingAreaName, fd.cropType, soilTypeName, year, fd.acres[year][1]);
                            }
                        }
                        else
                        {
                            foreach (string cropName in cropNames)
                                idscuReader.AddCropToModelingArea(modelingAreaName, cropName, soilTypeName, year, 1);
                        }
                        if (!idscuReader.AssignWeightToStation(modelingAreaName, weatherStation, 1))
                            MessageBox.Show("Could not find weather station " + weatherStation);
                    }
                    idscuReader.SaveScenario(Path.Combine(dirpath, dn.NodeData.name + ".cmn"));
                }
            }
            return true;
        }

        /// <summary>
        /// This function finds the ETtoolbox weather stations for every ettoolbox file in the directory.
        /// Result is sent back as a map from station name to file code.
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> LoadETTWeatherCodes()
        {
            // Reads an archive listing from a base address in the application settings and follows
            // each .txt link in it. When a file's first line matches the station pattern, the
            // trimmed match maps to the file name before its first dot ("abc.txt" gives "abc"). A
            // failed listing returns null; a file that cannot be read is skipped.
            SortedDictionary<string, string> ret = new SortedDictionary<string, string>();

            HttpWebRequest req = (HttpWebRequest)System.Net.WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["USBRUrl"] + "rg/PROD/wx/txt/archive/2007/");
            StreamReader m = null;
            try
            {
                m = new StreamReader(req.GetResponse().GetResponseStream());
            }
            catch (WebException)
            {
                return null;
            }
            string line;
            line = m.ReadLine();
            while (line != null)
            {
                Regex fileRx = new Regex("a href=\"(.+\\.txt)\"");
                Match fileMat = fileRx.Match(line);
                if (fileMat.Success)
                {
                    string ettFile = fileMat.Groups[1].Value;
                    HttpWebRequest filereq = (HttpWebRequest)System.Net.WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["USBRUrl"] + "rg/PROD/wx/txt/archive/2007/" + ettFile);
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(filereq.GetResponse().GetResponseStream());
                    }
                    catch (WebException)
                    {
                    }
                    catch (ArgumentException)
                    {
                    }
                    if (sr != null)
                    {
                        string line2 = sr.ReadLine();
                        Regex stationRx = new Regex("^(.+ NM)");
                        Match stationMat = stationRx.Match(line2);
                        if (stationMat.Success)
                        {
                            int loc = ettFile.IndexOf(".");
                            ret[stationMat.Groups[1].Value.Trim()] = ettFile.Substring(0, loc);
                        }
                        sr.Close();
                    }
                }
                line = m.ReadLine();
            }
            return ret;
        }

        private SortedDictionary<string, float> GetWeatherStationsForDemands(DemandData dd)
        {
            // Location names of the form "<digits>x<digits>" become "<digits>.<digits>" to pick a
            // file; every "Weather station:" line adds the location's weight to that station, so
            // two locations of weight 0.5 naming the same station total 1. Other names and
            // unreachable files are skipped.
            SortedDictionary<string, float> stations = new SortedDictionary<string, float>();
            foreach (DemandLocationData.LocationItem li in dd.Locations.locationList)
            {
                Regex rdotd = new Regex(@"^(\d+)x(\d+)$", RegexOptions.IgnoreCase);
                Match matchdotd = rdotd.Match(li.name);
                if (matchdotd.Success)
                {
                    string nbr = matchdotd.Groups[1] + "." + matchdotd.Groups[2];
                    HttpWebRequest req = (HttpWebRequest)System.Net.WebRequest.Create(@"http://www.usbr.gov/pmts/rivers/awards/Nm2/rg/PROD/etcrop/REA5.etcrop." + nbr + ".txt");
                    StreamReader m = null;
                    try
                    {
                        m = new StreamReader(req.GetResponse().GetResponseStream());
                    }
                    catch (WebException)
                    {
                        continue;
                    }
                    Regex stationRx = new Regex(@"Weather station: (.+)", RegexOptions.IgnoreCase);
                    string line;
                    line = m.ReadLine();
                    while (line != null)
                    {
                        matchdotd = stationRx.Match(line);
                        if (matchdotd.Success)
                        {
                            string stationNbr = matchdotd.Groups[1].Value.Trim();
                            if (stations.ContainsKey(stationNbr))
                                stations[stationNbr] += li.weight;
                            else
                                stations[stationNbr] = li.weight;
                        }
                        line = m.ReadLine();
                    }
                }
            }
            return stations;
        }

        public void BuildIrrAcresDB(string database, string table, string servicearea_field, string year_field, string crop_field, string result_field)
        {
            // Opens the OLE DB file and replaces each demand's rows: first all rows for its name,
            // then one row per field per year of the field's acreage range.
            OleDbConnection c = new OleDbConnection();
            c.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database;
            try
            {
                c.Open();
            }
            catch (OleDbException)
            {
                MessageBox.Show("Unable to open database " + database, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            OleDbCommand insert = c.CreateCommand();
            // first clear out the old entries with the search stmt
            foreach (Node node in NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    DemandData dd = dn.NodeData as DemandData;
                    // OLE DB binds '?' parameters by position, so the names given to the
                    // parameters are labels only and the order of the Add calls must match the
                    // column order.
                    insert.CommandText = @"DELETE FROM [" + table + "] WHERE [" + servicearea_field + @"] = ?";
                    insert.Parameters.Clear();
                    insert.Parameters.AddWithValue("@" + servicearea_field, dd.name);
                    insert.ExecuteNonQuery();

                    foreach (DemandData.FieldData fd in dd.fieldList)
                    {
                        for (int year = fd.acres.StartYear; year <= fd.acres.EndYear; year++)
                        {
                            insert.CommandText = @"INSERT INTO [" + table + "] ([" + servicearea_field + "], [" + crop_field + "], [" + year_field + "], [" + result_field + "]) VALUES (?, ?, ?, ?)";
                            insert.Parameters.Clear();
                            insert.Parameters.Add("@" + servicearea_field, OleDbType.VarChar, 20).Value = dn.NodeData.name;
                            insert.Parameters.Add("@" + crop_field, OleDbType.VarChar, 20).Value = fd.cropType;
                            insert.Parameters.Add("@" + year_field, OleDbType.Integer).Value = year;
                            insert.Parameters.Add("@" + result_field, OleDbType.Single).Value = fd.acres[year][1];
                            insert.ExecuteNonQuery();
                        }
                    }
                }
            }
            c.Close();
        }
        /// <summary>
        /// This function checks for tables in the access database and creates them if needed.
        /// </summary>
        /// <param name="databasename"></param>
        public void CheckCreateIrrAcresTables(string databasename)
        {
            OleDbConnection c = new OleDbConnection();
            c.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + databasename;
            try
            {
                c.Open();
            }
            catch (OleDbException)
            {
                MessageBox.Show("Unable to open database " + databasename, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The table is created only when the database has no tables at all.
            if (OleDButils.BuildTableList(databasename).Count == 0)
            {
                OleDbCommand insert = c.CreateCommand();
                insert.CommandText = @"Create Table IrrAcres (Location varchar(20), [Crop Year] int, [Crop Type] varchar(20), Acres single)";
                insert.ExecuteNonQuery();
            }
            c.Close();
        }

        /// <summary>
        /// Uses ET_DB's source type, so an ET source must exist; the demand names are then added to
        /// the locations without messages.
        /// </summary>
        public void AddLocationData(SWAP_NG.Data.DemandDBConfig demandConfig)
        {
            demandConfig.AddLocationData(NodeList, ET_DB.sourceType);
            AddLocationToEachDemand(true);
        }

        public void AddSoilData(SWAP_NG.Data.DemandDBConfig demandConfig)
        {
            demandConfig.AddSoilData(NodeList);
        }

        public void AddAcreageData(SWAP_NG.Data.DemandDBConfig demandConfig)
        {
            demandConfig.AddIrrAcresData(NodeList);
        }

        /// <summary>
        /// This just removes CIR station locations from the demand node as a way to recover from user mistakes.
        /// </summary>
        public void ClearCIRLocations()
        {
            // Empties the location list of every demand in self, so CIR sources must be added
            // again afterwards.
            foreach (Node node in self.NodeList)
            {
                DemandNode dn = node as DemandNode;
                if (dn != null)
                {
                    DemandData dd = dn.NodeData as DemandData;
                    dd.Locations.locationList.Clear();
                }
            }
        }

        /// <summary>
        /// The order written here is the order LoadState reads back: Project_Data, NodeList, links,
        /// customization, demand database, constraints, the scalar settings, canal groups. The ET
        /// and crop databases are written only when they are set.
        /// </summary>
        public void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("Project_Data");
            cropData.SaveState(writer);
            if (ET_DB != null)
                ET_DB.SaveState(writer);
            if (CropData_DB != null)
                CropData_DB.SaveState(writer);
            idscuData.SaveState(writer);
            idscuCropConversion.SaveState(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("NodeList");
            foreach (Node n in NodeList)
                SaveStateForNode(writer, n);
            writer.WriteEndElement();
            lm.SaveState(writer);
            customizeData.SaveState(writer);
            demandDB.SaveState(writer);
            constraintData.SaveState(writer);
            writer.SetElementVal("RAM_init", RAM_init);
            writer.SetElementVal("RAM_start", RAM_start);
            writer.SetElementVal("RAM_level_before_irr_starts_for_field", RAM_level_before_irr_starts_for_field);
            writer.SetElementVal("RFperc", RFperc);
            writer.SetElementVal("RAM_is_calc_per_field", RAM_is_calc_per_field);
            writer.SetElementVal("irrigateAtMaxOnly", irrigateAtMaxOnly);
            writer.SetElementVal("maxPercThreshold", maxPercThreshold);
            canalGroups.SaveState(writer);
            writer.Flush();
        }
        public void SaveStateForNode(IDSXmlTextWriter writer, Node n)
        {
            // The full type name in the attribute lets MakeNode rebuild the node through
            // reflection.
            writer.WriteStartElement("Node");
            writer.WriteAttributeString("type", n.GetType().ToString());
            n.SaveState(writer);
            n.NodeData.SaveState(writer);
            writer.WriteEndElement();
        }
        public void SaveStateForLink(IDSXmlTextWriter writer, Link l)
        {
            // no such element as link manager any more
            l.SaveState(writer);
        }
        public bool LoadState(IDSXmlNav nav)
        {
            // Reads parts in SaveState's order and returns false at the first part that fails,
            // after the earlier parts have already been replaced. A constraint section that fails
            // to load is replaced by defaults instead.
            if (nav.MoveToChild("Project_Data"))
            {
                if (!cropData.LoadState(nav))
                    return false;
                ET_DB = SWAP_NG.Data.ICIR.Make(nav);
                CropData_DB = SWAP_NG.Data.ICropDB.Make(nav);
                if (!idscuData.LoadState(nav))
                    return false;
                idscuCropConversion.LoadState(nav);
                nav.MoveToParent();
                // NodeList is emptied, then MakeNode is called until it returns null, each call
                // consuming one Node element.
                NodeList.Clear();
                if (nav.MoveToChild("NodeList"))
                {
                    for (Node n = MakeNode(nav); n != null; n = MakeNode(nav))
                        NodeList.Add(n);
                }
                nav.MoveToParent();
                if (!lm.LoadState(nav))
                    return false;
                if (!customizeData.LoadState(nav))
                    return false;
                demandDB.LoadState(nav);
                if (!constraintData.LoadState(nav))
                    constraintData = new SWAP_NG.Data.Constraints();
                // Version gates: files older than 1.04 keep the current RAM settings, older than
                // 1.1 keep irrigateAtMaxOnly and the canal groups, older than 1.2 keep
                // maxPercThreshold.
                if (nav.Version >= 1.04f)
                {
                    RAM_init = nav.GetElementValFloat("RAM_init");
                    RAM_start = nav.GetElementValFloat("RAM_start");
                    RAM_level_before_irr_starts_for_field = nav.GetElementValFloat("RAM_level_before_irr_starts_for_field");
                    RFperc = nav.GetElementValFloat("RFperc");
                    RAM_is_calc_per_field = nav.GetElementValBool("RAM_is_calc_per_field");
                }
                if (nav.Version >= 1.1f)
                    irrigateAtMaxOnly = nav.GetElementValBool("irrigateAtMaxOnly");                
                if (nav.Version >= 1.2f)
                    maxPercThreshold = nav.GetElementValFloat("maxPercThreshold");                
                if (nav.Version >= 1.1f)
                    canalGroups.LoadState(nav);
                // in the 1.2 version add setting up and down node on links
                if (container != null)
                {
                    foreach (Link l in lm.LinksList)
                    {
                        NodeLink l1 = l as NodeLink;
                        if (l1 != null)
                        {
                            l1.upStreamNode = container.GetNodeFromID(l1.upID);
                            l1.downStreamNode = container.GetNodeFromID(l1.downID);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Project_Data element not found.");
                return false;
            }
            return true;
        }
        public Node MakeNode(IDSXmlNav nav)
        {
            // Looks the type up by name, falling back to the assembly of Node, and tries three
            // constructor shapes in turn. A node that cannot be built is skipped by deleting its
            // element and reading the next one. The node's data is loaded only when the node
            // itself loaded, and the element is always deleted so the next call moves on.
            if (nav.MoveToChild("Node"))
            {
                string typeStr = nav.GetAttribute("type");
                Node retNode = null;
                Type nodeType = Type.GetType(typeStr);
                if (nodeType == null)
                {
                    Assembly asm = Assembly.GetAssembly(typeof(Node));
                    nodeType = asm.GetType(typeStr);
                }
                Type[] retTypes = { typeof(ContainerDA), typeof(Rectangle) };
                ConstructorInfo retInfo = nodeType.GetConstructor(retTypes);
                if (retInfo != null)
                {
                    object[] retObj2 = { container, Rectangle.Empty };
                    retNode = retInfo.Invoke(retObj2) as Node;
                }
                else
                {
                    retTypes = new Type[] { typeof(ContainerDA), typeof(Rectangle), typeof(string) };
                    retInfo = nodeType.GetConstructor(retTypes);
                    if (retInfo != null)
                    {
                        object[] retObj2 = { container, Rectangle.Empty, "" };
                        retNode = retInfo.Invoke(retObj2) as Node;
                    }
                    else
                    {
                        retTypes = new Type[] { typeof(ContainerDA), typeof(Rectangle), typeof(string), typeof(NodeContainer.NodeDataClass) };
                        retInfo = nodeType.GetConstructor(retTypes);
                        if (retInfo != null)
                        {
                            object[] retObj3 = { container, Rectangle.Empty, "", new NodeDataClass() };
                            retNode = retInfo.Invoke(retObj3) as Node;
                        }
                        else
                            MessageBox.Show("Can't instantiate " + typeStr);
                    }
                }
                if (retNode == null)
                {
                    nav.Nav.DeleteSelf();
                    return MakeNode(nav);
                }
                bool worked = retNode.LoadState(nav);
                if (worked)
                    retNode.NodeData.LoadState(nav);
                nav.Nav.DeleteSelf();
                return retNode;
            }
            return null;
        }

        /// <summary>
        /// Clears the links and rebuilds the caches from the current NodeList; the nodes themselves
        /// are kept.
        /// </summary>
        public void ClearProjectData()
        {
            lm.LinksList.Clear();
            ResetShortcuts();
        }
        public bool SetPasswordIfNeeded(SWAP_NG.Data.IMYSQLDB db)
        {
            // Only when no password is set and the subnet check passes is a password asked for. A
            // refused login is turned into an exception so both failure paths share one catch,
            // which re-enables opening and clears the password before returning false. Cancelling
            // the dialog also gives false; in every other case the result is true.
            if (String.IsNullOrEmpty(db.Password))
            {
                if (InternetCS.IsOnIDS_Subnet())
                {
                    TextEntry textEntry = new TextEntry();
                    textEntry.label.Text = "Enter optional root password:";
                    if (textEntry.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            db.Password = textEntry.txtEntry.Text;
                            // Open swallows a refused login and leaves the connection closed.
                            if (!db.IsOpen())
                                throw new Exception("Login refused.");
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Unable to open database.  Make sure the passord is correct.",
                            "User swap_edit failed to log in.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // The failed Open blocked further opens; reconnect as the reader.
                            db.CanOpen = true;
                            db.Password = null;
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        public SWAP_NG.Data.CIR_DB_OLEDB SaveToDatabase(BackgroundWorker bw, string dbpath, List<String> selectedLocations, List<int> yearList)
        {
            // Copies data for the chosen locations, or all locations of the second source when
            // none are chosen, into the OLE DB file: time data per location, crop and year, then
            // precipitation per year. Cancelling stops at the next check. The OLE DB object is
            // returned even when it could not be opened.
            SWAP_NG.Data.CIR_DB_OLEDB ctOLEDB = new SWAP_NG.Data.CIR_DB_OLEDB();
            ctOLEDB.db.DBName = dbpath;
            if (ctOLEDB.db.Open())
            {
                SWAP_NG.Data.ICIR ctMySQL = new SWAP_NG.Data.CIR_DB_MySQL();
                if (ctMySQL.db.Open())
                {
                    ctMySQL.sourceType = "ET Toolbox";
                }
                ctOLEDB.CreateTables();

                if (selectedLocations == null || selectedLocations.Count == 0)
                    selectedLocations = ctMySQL.Locations;
                Dictionary<string, List<string>> crops = new Dictionary<string, List<string>>();
                foreach (string location in selectedLocations)
                {
                    crops[location] = ctMySQL.GetCrops(location);
                }
                int progressIndicator = 0;
                int startYear = ctMySQL.StartDate.Year;
                int endYear = ctMySQL.EndDate.Year;
                int totalCropCount = 0;
                foreach (KeyValuePair<string, List<string>> kvp in crops)
                {
                    totalCropCount += kvp.Value.Count;
                }
                progressIndicator = 0;
                TimeData td = null;
                foreach (KeyValuePair<string, List<string>> kvp in crops)
                {
                    string location = kvp.Key;
                    foreach (string cropType in kvp.Value)
                    {
                        foreach (int year in yearList)
                        {
                            td = ctMySQL.LoadTimeData(location, ctMySQL.sourceType, 1, cropType, year, year);
                            if (td != null)
                            {
                                Stopwatch sw = new Stopwatch();
                                sw.Start();
                                ctOLEDB.StoreTimeData(location, ctMySQL.sourceType, cropType, td);
                                sw.Stop();
                                bw.ReportProgress((progressIndicator++ * 100) / totalCropCount, "Location " + location +
                                    ", Crop " + cropType + ", Year " + year);
                            }
                            if (bw.CancellationPending)
                                break;
                        }
                    }
                    if (bw.CancellationPending)
                        break;
                    foreach (int year in yearList)
                    {
                        td = ctMySQL.LoadPrecip(location, ctMySQL.sourceType, 1, year, year);
                        if (td != null)
                        {
                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            ctOLEDB.StorePrecip(location, ctMySQL.sourceType, null, td);
                            sw.Stop();
                        }
                        if (bw.CancellationPending)
                            break;
                    }
                }
            }
            return ctOLEDB;
        }

        public List<string> GetLocationListFromDemands()
        {
            // Distinct location names in first-seen order across the demand nodes.
            List<string> locationList = new List<string>();
            List<DemandNode> demands = DemandNodes;
            foreach (DemandNode demandNode in demands)
            {
                DemandData demandData = demandNode.NodeData as DemandData;
                foreach (DemandLocationData.LocationItem locationItem in demandData.Locations.locationList)
                {
                    string location = locationItem.name;
                    if (locationList.IndexOf(location) < 0)
                        locationList.Add(location);
                }
            }
            return locationList;
        }

        internal void WeedBadLinks()
        {
            // Bad links are gathered first and removed afterwards, since removing from LinksList
            // inside its own foreach would throw. A link is bad when an end node is missing or the
            // upstream node no longer lists the downstream ID; the second kind is reported one by
            // one.
            List<Link> weed = new List<Link>();
            foreach (Link l in lm.LinksList)
            {
                NodeLink nl = l as NodeLink;
                if (nl != null)
                {
                    if (nl.downStreamNode == null || nl.upStreamNode == null)
                        weed.Add(l);
                    else if (nl.upStreamNode.NodeData.downstreamNodes.IndexOf(nl.downID) < 0)
                    {
                        weed.Add(l);
                        MessageBox.Show("Deleting link " + nl.upStreamNode.NodeData.name + " -> " + nl.downStreamNode.NodeData.name);
                    }
                }
            }
            foreach (Link l in weed)
                lm.LinksList.Remove(l);
            if (weed.Count > 0)
            {
                Dirty = true;
                MessageBox.Show(weed.Count + " links were removed.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        internal void AddAcreageData(int sourceYear, int targetYear)
        {
            // Copies each demand's acreage from sourceYear to targetYear.
            foreach (DemandNode node in DemandNodes)
            {
                DemandData dd = node.NodeData as DemandData;
                dd.CopyAcreageToYear(sourceYear, targetYear);
            }
        }

        /// <summary>
        /// This function runs the max margin algorithm for all testable nodes.  The stream node that
        /// belongs to the last testable node has had it's flow increased by some arbitray number to test
        /// how high it can go.  If the arbitrary number is greater than the actual capacity, then it
        /// does not work.
        /// </summary>
        public void CalculateMaximumFeasibleFarmDelivery()
        {
            // Tests on July 1 of the latest demand start year; streams with no RAM capacity that
            // day are skipped, and the loop stops at the first stream whose test fails.
            DateTime testDay = new DateTime(GetStartYear(), 7, 1);
            ResetShortcuts();
            foreach (StreamNode sn_test in StreamNodes)
            {
                if (sn_test.Data.GetRAM_Capacity(testDay) <= 0)
                    continue;
                if (!CalculateMaximumFeasibleFarmDelivery(sn_test))
                    break;
            }
        }
        /// <summary>
        /// This function alllows the user to run the max margin algorithm on a single node and see
        /// the output.
        /// </summary>
        /// <param name="sn_test"></param>
        /// <returns></returns>
        public bool CalculateMaximumFeasibleFarmDelivery(StreamNode sn_test)
        {
            // -1 marks the result as not computed, so a failed solve leaves -1, and
            // CheckFeasibleFlowCalculated then counts the stream as missing.
            sn_test.Data.feasibleFlowToIrrigation = -1;
            float majorDummyCapacity = 10000;
            GLPK_dataset ds = new GLPK_dataset();
            GLPK_dataset.ProblemRow problemRow = ds.Problem.NewProblemRow();

            problemRow.Prob_Name = "test";
            problemRow.Direction = "LPX_MIN";
            ds.Problem.AddProblemRow(problemRow);
            int row = 1;
            int col = 1;
            // The tested stream alone requests 1000 while every inflow except return flows is
            // unbounded. Its dummy may cover up to 1000 at cost 10 against cost 1 for real water,
            // so the solver delivers as much as the network can carry and leaves the rest unmet.
            float testExcess = 1000;
            foreach (StreamNode n in StreamNodes)
            {
                // required FIXED constraint - in our test case this only applies to one node
                float val = 0;
                if (n == sn_test)
                    val = testExcess;
                ds.Rows.AddRowsRow(problemRow, n.NodeData.name, row++, "LPX_FX", -val, -val, -1F);
            }
            foreach (InflowNode n in InflowNodes)
            {
                float val = 0;
                if (!(n is ReturnFlowNode))
                    val = 1e30f;
                if (val <= 0)
                    val = StreamData.flowEpsilon;
                ds.Rows.AddRowsRow(problemRow, n.NodeData.name, row++, "LPX_DB", 0F, val, -1F);
            }

            // t.returnFlow flows defined as an input with minimum constraint
            foreach (StreamNode n in StreamNodes)
            {
                TailNode t = n as TailNode;
                if (t != null)
                {
                    foreach (int toStreamID in t.NodeData.downstreamNodes)
                    {
                        StreamNode toStream = container.GetNodeFromID(toStreamID) as StreamNode;
                        if (toStream != null)
                        {
                            // Tail feeds get only flowEpsilon here, so no tail return flow helps
                            // the test.
                            float val = StreamData.flowEpsilon;
                            ds.Rows.AddRowsRow(problemRow, t.NodeData.name + " inflow", row++, "LPX_DB", 0F, val, -1F);
                            break;
                        }
                    }
                }
            }

            // add dummy output row
            ds.Rows.AddRowsRow(problemRow, "Dummy", row++, "LPX_FR", 0F, 0F, -1F);

            // link flows defined as columns with simple bound because they are physical cap
            foreach (Link l in lm.LinksList)
            {
                StreamLinkData l1 = l as StreamLinkData;
                if (l1 != null && !(l1.upStreamNode is TailNode))
                {
                    string name = l1.GetLinkTitle();
                    StreamNode endNode = l1.downStreamNode as StreamNode;
                    if (!(endNode is TailNode))
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, l1.inflowMax, 0, -1F);
                    else
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, float.MaxValue, 0, -1F);
                    row = StreamNodes.IndexOf(l1.upStreamNode as StreamNode) + 1;
                    ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                    float factor = l1.LossFactor(endNode.Data.conLossAdditionalMiles);
                    row = StreamNodes.IndexOf(endNode) + 1;
                    ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -factor);
                    col++;
                }
            }

            // inflow flows defined as columns with constraint because direction "up" has to be zero
            foreach (InflowNode n in InflowNodes)
            {
                foreach (int downNodeId in n.NodeData.downstreamNodes)
                {
                    StreamNode downNode = container.GetNodeFromID(downNodeId) as StreamNode;
                    if (downNode != null)
                    {
                        string name = "Inflow from " + n.NodeData.name + " to " + downNode.Data.name;
                        ds.Cols.AddColsRow(problemRow, name, col, "LPX_LO", 0F, 0, 1, -1F);
                        row = StreamNodes.Count + InflowNodes.IndexOf(n) + 1;
                        ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                        row = StreamNodes.IndexOf(downNode) + 1;
                        ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -1);
                        col++;
                        break;
                    }
                }
            }
            // tailwater inflow flow defined as columns with constraint because direction "up" has to be zero
            int count = 0;
            foreach (StreamNode n in StreamNodes)
            {
                TailNode t = n as TailNode;
                if (t != null)
                {
                    foreach (int downNodeId in t.NodeData.downstreamNodes)
                    {
                        StreamNode downNode = container.GetNodeFromID(downNodeId) as StreamNode;
                        if (downNode != null)
                        {
                            StreamLinkData sld = lm.GetLink(n, downNode) as StreamLinkData;
                            string name = "Inflow from " + t.NodeData.name + " to " + downNode.Data.name;
                            if (sld.inflowMax > 0)
                                ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, sld.inflowMax, 0, -1F);
                            else
                                ds.Cols.AddColsRow(problemRow, name, col, "LPX_LO", 0F, 0, 1, -1F);
                            row = StreamNodes.Count + InflowNodes.Count + count + 1;
                            ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                            float factor = sld.LossFactor(downNode.Data.conLossAdditionalMiles);
                            row = StreamNodes.IndexOf(downNode) + 1;
                            ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -factor);
                            col++;
                            count++;
                        }
                    }
                }
            }
            // minor dummy flows defined as columns with constraint because low on system cap matters
            foreach (StreamNode n in StreamNodes)
            {
                // Dummies of the other streams are capped at flowEpsilon at cost 10000, so they
                // cannot absorb the test stream's demand.
                float minVal = StreamData.flowEpsilon;

                float range = (float)Math.Round(majorDummyCapacity, 0);
                if (n == sn_test)
                {
                    minVal = testExcess;
                    range = 10f;
                }
                string name = "dummy -> " + n.Data.name;
                ds.Cols.AddColsRow(problemRow, name, col, "LPX_DB", 0F, minVal, range, -1F);
                row = StreamNodes.IndexOf(n) + 1;
                ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, -1);
                row = StreamNodes.Count + InflowNodes.Count + count + 1;
                ds.Coeff_matrix.AddCoeff_matrixRow(problemRow, row, col, 1);
                col++;
            }
            GLPK_wrapper.GLPK glpk = new GLPK_wrapper.GLPK();
            bool complete = glpk.Create(ds, "");
            if (complete)
            {
                GetMaxFeasibleFlow(ds, sn_test);
            }
            else
            {
                MessageBox.Show("Error testing stream " + sn_test.NodeData.name, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Delivered flow is the 1000 request minus the dummy, rounded to one decimal: a dummy of
        /// 987.66 gives 12.3. The column index uses the same link-plus-inflow offset as DoSchedule.
        /// </summary>
        private void GetMaxFeasibleFlow(GLPK_dataset ds, StreamNode sn_test)
        {
            int row = -1;
            foreach (StreamNode n in StreamNodes)
            {
                row++;
                if (n == sn_test)
                {
                    float gage1 = -Convert.ToSingle(ds.Rows[row]["Prim"]);
                    int col = row + lm.GetCountByType(typeof(StreamLinkData)) + InflowNodes.Count;
                    // process dummy flows into actual flows
                    float serialDemand = Convert.ToSingle(ds.Cols[col]["Prim"]);
                    float irrWaterToConLoss = gage1 - serialDemand;
                    if (irrWaterToConLoss < StreamData.flowEpsilon * 10)
                        irrWaterToConLoss = 0;
                    n.Data.feasibleFlowToIrrigation = (float)Math.Round(irrWaterToConLoss, 1);
                }
            }
        }
        public bool OpenFile(string fname)
        {
            FileStream fs = null;
            try
            {
                // Only FileNotFoundException is handled; other open failures reach the caller.
                fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
            }
            catch (FileNotFoundException e1)
            {
                MessageBox.Show(e1.Message);
                return false;
            }
            IDSXmlNav nav = null;
            DeflateStream ds;
            try
            {
                // Tries the file as deflate-compressed XML first; if building the reader fails, it
                // rewinds and reads it as plain XML.
                ds = new DeflateStream(fs, CompressionMode.Decompress);
                nav = new IDSXmlNav(ds);
            }
            catch (Exception)
            {
                fs.Seek(0, SeekOrigin.Begin);
                nav = new IDSXmlNav(fs);
            }
            if (nav.MoveToChild("SWAP"))
            {
                // The version is parsed with the invariant culture so "1.2" reads the same in any
                // locale, and the reader keeps it for LoadState's version gates.
                float version = float.Parse(nav.GetAttribute("version"), System.Globalization.CultureInfo.InvariantCulture);
                nav.Version = version;
                if (!LoadState(nav))
                {
                    fs.Close();
                    return false;
                }
            }
            else
            {
                MessageBox.Show(String.Format("Failed to load {0}", fname));
                fs.Close();
                return false;
            }
            fs.Close();
            currentFileName = fname;
            // After a load, duplicate downstream IDs are removed, the current-conditions periods
            // are set, any shown results are cleared and label borders resized; this needs the
            // container.
            foreach (NodeContainer.Node n in self.NodeList)
            {
                if (n.NodeData != null)
                    n.NodeData.downstreamNodes = ListFuncs<int>.RemoveDups(n.NodeData.downstreamNodes);
            }
            UpdatePeriodOfRecordDependencies();
            OutputDay = new DateTime();
            using (Graphics g = container.CreateGraphics())
                FixLabelBorders(g);
            return true;
        }
        public bool SaveFile(string fname)
        {
            FileStream fs;
            try
            {
                // Only UnauthorizedAccessException is handled; other create failures reach the
                // caller.
                fs = new FileStream(fname, FileMode.Create);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            // Always writes compressed XML marked version 1.2, so every version-gated part is
            // saved; closing the writer flushes it through the deflate stream.
            DeflateStream ds = new DeflateStream(fs, CompressionMode.Compress);
            IDSXmlTextWriter xtw = new IDSXmlTextWriter(ds);
            xtw.Formatting = Formatting.Indented;
            xtw.WriteStartDocument();
            xtw.WriteStartElement("SWAP");
            xtw.WriteAttributeString("version", "1.2");
            SaveState(xtw);
            xtw.WriteEndDocument();
            xtw.Close();
            return true;
        }

        /// <summary>
        /// This just looks to see if any of the streams do not have the feasible flow.
        /// </summary>
        /// <returns></returns>
        internal bool CheckFeasibleFlowCalculated(int year)
        {
            // Checks June 1 of the given year: a stream with a non-null feasible flow of 0 or less
            // and positive RAM capacity makes the result false. A null value is not counted as
            // missing.
            DateTime checkFlowDay = new DateTime(year, 6, 1);
            foreach (StreamNode s in StreamNodes)
            {
                if (s.Data.feasibleFlowToIrrigation <= 0 && s.Data.feasibleFlowToIrrigation != null)
                    if (s.Data.GetRAM_Capacity(checkFlowDay) > 0)
                        return false;
            }
            return true;
        }
    }
}
