using System;
using System.Windows.Forms;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// A small canal system built on the main window's canvas the way its tool strip and editors
    /// do it: River (gage 30 cfs to 6/15, then 12 cfs) feeds Main Canal; Main Canal feeds Lat A
    /// (lateral, its own independent system, capacity 8 cfs) and Check B (check, capacity 20 cfs),
    /// which ends in Tail. Farm A (120 ac alfalfa) hangs on Lat A, Farm B (80 ac corn) on Check B;
    /// Lat A's application loss returns through Drain into Check B. CIR is 0.25 in/day from 4/15
    /// to 9/30, 2010.
    /// </summary>
    public class ScheduleNetwork
    {
        public const int Year = 2010;
        public SWAPForm form;
        public SWAP_Project proj;
        public InflowNode river;
        public StreamNode main, latA, checkB;
        public TailNode tail;
        public DemandNode farmA, farmB;
        public ReturnFlowNode drain;
        public StreamLinkData mainToLatA, mainToCheckB, checkBToTail;

        public ScheduleNetwork(SWAPForm form)
        {
            this.form = form;
            proj = SWAP_Project.self;
            river = (InflowNode)Add("Inflow", "River");
            main = (StreamNode)Add("Canal", "Main Canal");
            latA = (StreamNode)Add("Lateral", "Lat A");
            checkB = (StreamNode)Add("Check", "Check B");
            tail = (TailNode)Add("Tail", "Tail");
            farmA = (DemandNode)Add("Demand", "Farm A");
            farmB = (DemandNode)Add("Demand", "Farm B");
            drain = (ReturnFlowNode)Add("Return Flow", "Drain");

            Connect(river, main);
            mainToLatA = Canal(main, latA, 8);
            mainToCheckB = Canal(main, checkB, 20);
            checkBToTail = Canal(checkB, tail, 20);
            Connect(latA, farmA);
            Connect(checkB, farmB);
            Connect(latA, drain);
            Connect(drain, checkB);

            InflowData gage = river.Data;
            gage.startYear = gage.endYear = Year;
            gage.tdArray[0].SetPeriod(Year, Year);
            for (DateTime d = new DateTime(Year, 1, 1); d.Year == Year; d = d.AddDays(1))
                gage.tdArray[0][d] = d < new DateTime(Year, 6, 15) ? 30 : 12;

            latA.Data.IsTopOfSystem = true;
            latA.Data.IsIndependent = true;
            Irrigate(latA.Data, 0.7f, 8);
            Irrigate(checkB.Data, 0.6f, 10);
            drain.Data.rfDaily.AddRange(new float[] { 60, 40 });

            proj.cropData.cropList.Add(new CropData.CropItem("Alfalfa", 1f, 4f, 60, 50f));
            proj.cropData.cropList.Add(new CropData.CropItem("Corn", 0.5f, 3f, 70, 50f));
            Crop(farmA, "Alfalfa", 120);
            Crop(farmB, "Corn", 80);
            proj.RecalculateDemandRAM();
            proj.UpdatePeriodOfRecordDependencies();
            proj.ResetSystemIDs();
        }

        Node Add(string tool, string name)
        {
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == tool)
                    item.PerformClick();
            Node n = proj.NodeList[proj.NodeList.Count - 1];
            n.NodeData.name = name;
            return n;
        }

        void Connect(Node a, Node b)
        {
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
        }

        StreamLinkData Canal(Node a, Node b, float capacity)
        {
            Connect(a, b);
            StreamLinkData l = (StreamLinkData)proj.lm.GetLink(a, b);
            l.inflowMax = capacity;
            l.conveyance = 0.01f;
            l.length = 2;
            return l;
        }

        static void Irrigate(StreamData sd, float appEff, float flow)
        {
            sd.appEff = appEff;
            sd.flowToIrrigation = flow;
        }

        static void Crop(DemandNode n, string crop, float acres)
        {
            DemandData dd = (DemandData)n.NodeData;
            dd.SetInitialPeriod(Year, Year);
            DemandData.FieldData fd = dd.AddCrop(crop, acres, false);
            for (int i = 0; i < fd.awc.Length; i++)
                fd.awc[i] = 2;
            fd.cir_data.Fill(0, Year, Year);
            for (DateTime d = new DateTime(Year, 4, 15); d <= new DateTime(Year, 9, 30); d = d.AddDays(1))
                fd.cir_data[d] = 0.25f * acres / 12;
        }
    }
}
