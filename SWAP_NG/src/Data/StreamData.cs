/*
 * Holds one stream's settings and daily state (canal, lateral or check) for an irrigation
 * scheduling simulation. Daily series in yd record flows, RAM, TAM, rank and rotation flags. RAM
 * and TAM capacities, crop irrigation requirement and the demand list are built lazily from the
 * downstream demand nodes and cached until ResetDemandData or Initialize clears them.
 * CalculateRank and NeedsIrrigation judge whether the stream wants water, and GetRequestedFlow and
 * GetMaxFlowToIrrigation size the flow. AddIrrigationFlow books delivered flow, advances
 * tomorrow's RAM and TAM and spreads the stored volume over fields. Rotation state changes as a
 * side effect of several of these calls; settings persist through XML SaveState/LoadState and a
 * text Import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NodeContainer;
using IDS;

namespace SWAP_NG.Data
{
    
    [Serializable]
    public class StreamData : NodeDataClass
    {
        /// <summary>
        /// One daily series per StreamDataEnum member before Count, indexed by the enum value cast
        /// to int; the constructor fills every slot.
        /// </summary>
        public TimeData[] yd = new TimeData[(int)StreamDataEnum.Count];


        /// <summary>
        /// Daily input series indexed by StreamInputDataEnum; CurrentCond holds a per-day flag read
        /// against a 0.5 threshold.
        /// </summary>
        public TimeData[] yd_input = new TimeData[(int)StreamInputDataEnum.Count];

        public static float flowEpsilon = 0.0000001f;

        /// <summary>
        /// Descriptions give display labels with units for the irrigation settings that
        /// GetIrrigMode chooses between.
        /// </summary>
        public enum fields
        {
            [Description("Application Efficiency (fraction)")]
            appEff,
            [Description("Flow For Irrigation (CFS)")]
            flowToIrrigation,
            [Description("Irrigation Duration (days)")]
            daysToIrrig,
            [Description("Max Feasible Irrigation (CFS)")]
            feasibleFlowToIrrigation
        };

        /// <summary>
        /// Statistics that GetStat computes over one calendar year; the description carries the
        /// display label and unit.
        /// </summary>
        public enum StreamStatistics
        {
            [Description("Average Irrigaton Duration (Days)")]
            AveIrrDuration,
            [Description("Average Duration Between Irrigations (Days)")]
            AveDurationBetweenIrr,
            [Description("Average Flow (CFS)")]            
            AveFlow,
            [Description("Number of Days of Crop Stress")]
            CropStressDays,
            [Description("Highest Percentage of Days of Crop Stress in a Rotation")]
            CropStressPerc,
            [Description("Crop Irrigation Requirement (Ac-Ft)")]
            CIR,
            [Description("Diversion Demand (Ac-Ft)")]
            DiversionDemand,
            [Description("Acreage")]
            Acreage
        };
        /// <summary>
        /// Unit labels in the same member order as StreamStatistics, so a statistic's position also
        /// selects its unit here.
        /// </summary>
        public enum StreamStatisticsUnits
        {
            [Description("Days")]
            AveIrrDuration,
            [Description("Days")]
            AveDurationBetweenIrr,
            [Description("CFS")]
            AveFlow,
            [Description("Days")]
            CropStressDays,
            [Description("%")]
            CropStressPerc,
            [Description("Ac-Ft")]
            CIR,
            [Description("Ac-Ft")]
            DivisionDemand,
            [Description("Acreage")]
            Acreage
        };
        public enum StreamTypes
        {
            UNKNOWN = -1,
            CANAL,
            LATERAL,
            CHECK
        };

        /// <summary>
        /// Count sizes yd, so only the members declared before it have a stored series.
        /// </summary>
        public enum StreamDataEnum 
        { 
            Gage,
            RAM,
            ComputedInflow, 
            FlowToIrrigation, 
            AppLossFlow,
            Rank,
            DoneWithRotation,
            IsTrigger,
            TAM,
            IrrigationOverride,
            FlowToIrrigationGW,
            Count,
            /// <summary>
            /// Declared after Count, so its value falls past the end of yd; the indexer computes it
            /// instead of storing it.
            /// </summary>
            IrrCapPerc
        };

        public enum StreamInputDataEnum
        { 
            CurrentCond,
            Count
        };
        /// <summary>
        /// Cached demand list plus lazily summed ET, RAM capacity and TAM capacity series; null
        /// means rebuild on next use.
        /// </summary>
        private List<DemandData> demandDataList;
        private TimeData etData;
        private TimeData ramCapacity;
        private TimeData tamCapacity;

        /// <summary>
        /// Builds an empty daily series with AVERAGE aggregation for each stored parameter and the
        /// single CurrentCond input, so lookups never meet a null slot.
        /// </summary>
        public StreamData()
        {
            for (int i = 0; i < (int)StreamDataEnum.Count; i++)
            {
                yd[i] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
            }
            yd_input = new TimeData[(int)StreamInputDataEnum.Count];
            yd_input[(int)StreamInputDataEnum.CurrentCond] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
        }

        /// <summary>
        /// On first read sums each downstream demand's total CIR in acre-feet, using the project's
        /// crop data, into one series and caches it. With no demands it stays null. Assigning null,
        /// as ResetDemandData does, forces the sum to be rebuilt.
        /// </summary>
        public TimeData ETData
        {
            get
            {
                if (etData == null)
                {
                    foreach (DemandData dd in DemandDataList)
                    {
                        if (etData == null)
                        {
                            etData = dd.GetTotalCIR(SWAP_Project.self.cropData,DemandData.Units.AcFt);
                        }
                        else
                        {
                            etData += dd.GetTotalCIR(SWAP_Project.self.cropData,DemandData.Units.AcFt);
                            
                        }
                    }
                }
                return etData;
            }
            set { etData = value; }
        }

        /// <summary>
        /// Sunday-first flags, matching the integer values of DayOfWeek so CanIrrigate can index by
        /// the date's day directly; all days allowed by default.
        /// </summary>
        public bool[] weeklyIrrigSchedule = { true, true, true, true, true, true, true };

        /// <summary>
        /// Labels in the same Sunday-first order as weeklyIrrigSchedule, used by GetIrrigSchedule.
        /// </summary>
        public String[] dayOfWeek = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        public float length;
        public float distFromHeadgate;
        public float xsecArea;
        public float conveyance;
        public float appEff;
        public float outflowMin;
        public float inflowMax;
        public float flowToIrrigation;
        /// <summary>
        /// Null means no feasible limit: both the IrrCapPerc calculation and GetMaxFlowToIrrigation
        /// apply it only when set and positive.
        /// </summary>
        public float? feasibleFlowToIrrigation;
        public float travelTime;
        public float daysToIrrig;
        public float conLossAdditionalMiles;

        public StreamTypes streamType = StreamTypes.UNKNOWN;
        /// <summary>
        /// Starts true so a new stream is treated as outside a rotation until
        /// ResetHasBeenInRotation starts one.
        /// </summary>
        private bool isDoneWithRotation = true;

        private bool isIndependent;
        private bool isIn2ndRotation = false;
        private int rank = 0;

        /// <param name="RAM_level_before_irr_starts_for_field">Percentage (0 to 100)</param>
        public void CalculateRank(DateTime d, float RAM_level_before_irr_starts_for_field, DateTime startOfRotation)
        {
            // Rank stays 0 when there is no RAM capacity or nothing calls for water; the result is
            // also stored in the Rank series for day d.
            Rank = 0;
            // Set true here, so the outer test passes whenever ramCap is positive, whether or not
            // irrigation is needed.
            bool hasAnyDemands = true;
            DateTime prevDay = d.AddDays(-1);
            float ramCap = GetRAM_Capacity(d);
            if (ramCap > 0)
            {
                int daysToNegativeRAM = GetDaysToNegativeRAM(d);
                int daysRunning = GetDaysRunning(d.AddDays(-1), startOfRotation);
                // True when the stream received flow yesterday and yesterday's DoneWithRotation
                // flag was set.
                bool isInSecondRotation = GetParam(StreamDataEnum.FlowToIrrigation, d.AddDays(-1)) > 0.01 && GetParam(StreamDataEnum.DoneWithRotation, d.AddDays(-1)) > 0.5;

                bool needsIrr = NeedsIrrigation(d, RAM_level_before_irr_starts_for_field, isInSecondRotation);
                if (needsIrr || hasAnyDemands)
                {

                    // Within a rotation the rank starts at daysToNegativeRAM + 221, loses 50 if it
                    // has run any day since the rotation start, 10 per running day, and 50 more if
                    // the top-of-system stream irrigated yesterday. Example: 5 days to negative
                    // RAM, 3 days running, top stream flowing gives 226 - 50 - 30 - 50 = 96.
                    if (IsDoneWithRotation == false)
                    {
                        Rank = daysToNegativeRAM + 220 + 1;
                        if (daysRunning > 0)
                        {
                            Rank -= 50;
                        }

                        Rank -= daysRunning * 10;

                        Node aga = Node.nodeContainer.GetNodeFromID(ID);

                        int topID = TopOfSystemID;
                        if (topID > 0)
                        {
                            SWAP_NG.Nodes.StreamNode topStream = Node.nodeContainer.GetNodeFromID(topID) as SWAP_NG.Nodes.StreamNode;
                            // Assumes the top-of-system ID resolves to a StreamNode; the cast
                            // yields null for any other node type.
                            if (topStream.Data.yd[(int)StreamDataEnum.FlowToIrrigation][prevDay] > 0)
                            {
                                Rank -= 50;
                            }

                        }
                    }
                    else
                    {
                        // Outside a rotation, a stream that needs water gets the 500 band when
                        // today's FlowToIrrigation value exceeds 0.5, otherwise the 1000 band,
                        // each offset by daysToNegativeRAM + 1.
                        if (needsIrr)
                        {
                            float cropStress = yd[(int)StreamDataEnum.FlowToIrrigation][d];
                            if (cropStress > 0.5)
                            {
                                Rank = daysToNegativeRAM + 500 + 1;
                            }
                            else
                            {
                                Rank = daysToNegativeRAM + 1000 + 1;
                            }
                        }
                    }
                }

                // Keeps the rank at 1 or more for a stream that needs water, since the rotation
                // penalties can push it to zero or below.
                if (needsIrr)
                {
                    if (Rank < 1)
                    {
                        Rank = 1;
                    }
                }
            }

            yd[(int)StreamDataEnum.Rank][d] = Rank;
        }

        /// <summary>
        /// Walks back one day at a time from d to startOfRotation inclusive, counting days whose
        /// total irrigation flow exceeds the groundwater part, so groundwater-only days do not
        /// count. Returns 0 when d is before startOfRotation.
        /// </summary>
        public int GetDaysRunning(DateTime d,DateTime startOfRotation)
        {
            int ret = 0;
            for(; d >= startOfRotation; d = d.AddDays(-1))
            {
                double irrFlow = GetParam(StreamDataEnum.FlowToIrrigation,d);
                double gwFlow = GetParam(StreamDataEnum.FlowToIrrigationGW,d);
                if (irrFlow - gwFlow > 0.0)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Clears every cache derived from downstream demands so the next access rebuilds them from
        /// the current node links.
        /// </summary>
        public void ResetDemandData()
        {
            demandDataList = null;
            ETData = null;
            ramCapacity = null;
            tamCapacity = null;
        }

        /// <summary>
        /// Initialize must run first because it replaces the yd series that SetPeriodOfRecord then
        /// sizes and zero-fills. After the demands initialize, Jan 1 RAM is the capacity times
        /// startingRamFrac, and TAM is reduced by the unfilled RAM. Example: RAM capacity 10,
        /// fraction 0.6, TAM capacity 25 gives RAM 6, leftover 4, TAM 21.
        /// </summary>
        public void InitializeSchedule(float startingRamFrac, int startYear,int endYear)
        {
            Initialize(startYear,endYear);
            SetPeriodOfRecord(startYear,endYear);
            foreach (DemandData d in DemandDataList)
            {
                d.InitializeSchedule(startingRamFrac, startYear,endYear);
            }
            DateTime dt;
            dt = new DateTime(startYear,1,1);
            SetParam(StreamDataEnum.RAM, GetRAM_Capacity(dt) * startingRamFrac, dt);
            float leftOverRAM = GetRAM_Capacity(dt) - (GetRAM_Capacity(dt) * startingRamFrac);
            SetParam(StreamDataEnum.TAM, GetTAM_Capacity(dt) - leftOverRAM, dt);
        }

        public void ProcessDemands(DateTime d, bool ignoreDemands)
        {
            foreach (DemandData dd in DemandDataList)
            {
                dd.ProcessDemands(d, ignoreDemands);
            }
        }

        /// <summary>
        /// Smallest days-to-negative-RAM over all demands, starting from 1000, so a stream without
        /// demands reports 1000.
        /// </summary>
        public int GetDaysToNegativeRAM(DateTime d)
        {
            int minDays = 1000;
            foreach (DemandData dd in DemandDataList)
            {
                minDays = Math.Min(dd.GetDaysToNegativeRAM(d), minDays);
            }
            return minDays;
        }

        /// <summary>
        /// Only a ranked stream with capacity on an allowed weekday asks for water. Free RAM is
        /// tomorrow's room in acre-feet, grossed up by application efficiency when that is
        /// positive. Multiplying by 43560 ft³ per acre-foot and dividing by 86400 seconds gives CFS
        /// over one day. Example: 2 ac-ft free at efficiency 0.5 gives 4 ac-ft, about 2.02 CFS,
        /// then capped by GetMaxFlowToIrrigation.
        /// </summary>
        public float GetRequestedFlow(float RAM_level_before_irr_starts_for_field, DateTime d)
        {
            float ramCap = GetRAM_Capacity(d);
            if (Rank > 0 && ramCap > 0 && CanIrrigate(d))
            {
                float freeRam = ramCap - GetRAM_Scheduled(d.AddDays(1));
                if (appEff > 0)
                {
                    freeRam /= appEff;
                }
                float flow = freeRam / 60.0f / 60.0f / 24.0f * 43560.0f;
                return Math.Min(flow, GetMaxFlowToIrrigation(d));
            }
            return 0;
        }

        /// <summary>
        /// Uses the same sizing as the surface request.
        /// </summary>
        public float GetRequestedFlowGW(float RAM_level_before_irr_starts_for_field, DateTime d)
        {
            return GetRequestedFlow(RAM_level_before_irr_starts_for_field, d);
        }

        /// <summary>
        /// The base state is written inside the StreamData element, followed by the input series
        /// and then the named settings that LoadState reads back.
        /// </summary>
        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("StreamData");

            base.SaveState(writer);
            for (int i = 0; i < (int)StreamInputDataEnum.Count; i++)
            {
                yd_input[i].SaveState(writer);
            }
            writer.SetElementVal("StreamType", (int)streamType);
            writer.SetElementVal("Length", length);
            writer.SetElementVal("DistFromHeadgate", distFromHeadgate);
            writer.SetElementVal("XSecArea", xsecArea);
            writer.SetElementVal("Conveyance", conveyance);
            writer.SetElementVal("AppEff", appEff);
            writer.SetElementVal("OutflowMin", outflowMin);
            writer.SetElementVal("InflowMax", inflowMax);
            writer.SetElementVal("FlowToIrrigation", flowToIrrigation);
            writer.SetElementVal("TravelTime", travelTime);
            writer.SetElementVal("DaysToIrrig", daysToIrrig);
            writer.SetElementVal("IsIndependent", IsIndependent);
            writer.SetElementVal("ConLossAdditionalMiles", conLossAdditionalMiles);
            writer.SetElementVal("FeasibleFlowToIrrigation", feasibleFlowToIrrigation);

            // Encodes the weekly schedule as comma-separated 1/0 flags, Sunday first, e.g.
            // "0,1,1,1,1,1,0".
            string str = weeklyIrrigSchedule[0] ? "1" : "0";
            for (int i = 1; i < weeklyIrrigSchedule.GetLength(0); i++)
            {
                str += ("," + (weeklyIrrigSchedule[i] ? "1" : "0"));
            }
            writer.SetElementVal("WeeklySched", str);

            writer.WriteEndElement();
        }

        public override bool LoadState(IDSXmlNav nav)
        {
            // Root element
            if (nav.MoveToChild("StreamData") && base.LoadState(nav))
            {
                // Files at version 1.05 or older hold an extra series before the input data; it is
                // loaded into a throwaway object only to step the navigator past it.
                if (nav.Version <= 1.05f) //yets storage before yd_input
                {
                    TimeData t = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                    if (!t.LoadState(nav))
                    {
                        nav.MoveToParent();
                        return false;
                    }
                }

                // Each early failure moves the navigator back to the parent so the caller's
                // position stays consistent.
                for (int i = 0; i < (int)StreamInputDataEnum.Count; i++)
                {
                    if (!yd_input[i].LoadState(nav))
                    {
                        nav.MoveToParent();
                        return false;
                    }
                }

                streamType = (StreamTypes)nav.GetElementValInt("StreamType");
                length = nav.GetElementValFloat("Length");
                distFromHeadgate = nav.GetElementValFloat("DistFromHeadgate");
                xsecArea = nav.GetElementValFloat("XSecArea");
                conveyance = nav.GetElementValFloat("Conveyance");
                appEff = nav.GetElementValFloat("AppEff");
                outflowMin = nav.GetElementValFloat("OutflowMin");
                inflowMax = nav.GetElementValFloat("InflowMax");
                flowToIrrigation = nav.GetElementValFloat("FlowToIrrigation");
                travelTime = nav.GetElementValFloat("TravelTime");
                daysToIrrig = nav.GetElementValFloat("DaysToIrrig");
                // Settings added in later file versions are read only when the file's version has
                // them; otherwise the field keeps its current value.
                if (nav.Version >= 1.01f)
                {
                    IsIndependent = nav.GetElementValBool("IsIndependent");
                }
                if (nav.Version >= 1.03f)
                {
                    conLossAdditionalMiles = nav.GetElementValFloat("ConLossAdditionalMiles");
                }
                if (nav.Version >= 1.1f)
                {
                    feasibleFlowToIrrigation = nav.GetElementValFloat("FeasibleFlowToIrrigation");
                }
                // Splits the 1/0 flags written by SaveState and assigns them in order, Sunday
                // first.
                string str = nav.GetElementVal("WeeklySched");
                string[] valStrs = str.Split(',');
                for (int i = 0; i < valStrs.GetLength(0); i++)
                {
                    weeklyIrrigSchedule[i] = valStrs[i] == "1";
                }

                nav.MoveToParent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads and writes a stored parameter for one day; IrrCapPerc is computed on read.
        /// Example: flow 5 CFS, maximum 20 CFS and no feasible limit give 25.
        /// </summary>
        public float this[StreamDataEnum streamParam, DateTime d]
        {
            get
            {
                // IrrCapPerc has no stored series. It is computed as today's flow as a percent of
                // the lesser of the max and feasible flows, and writes to it are ignored. A feasible
                // flow not yet calculated (null) sets no limit.
                if (streamParam == StreamDataEnum.IrrCapPerc)
                {
                    float flow = yd[(int)StreamDataEnum.FlowToIrrigation][d];
                    float maxFlow = Math.Min(GetMaxFlowToIrrigation(d),feasibleFlowToIrrigation.GetValueOrDefault(float.MaxValue));
                    if (flow > 0 && maxFlow > 0)
                    {
                        return (float)(flow/(maxFlow) * 100.0);
                    }
                    return 0;
                }
                return yd[(int)streamParam][d];
            }
            set
            {
                if (streamParam != StreamDataEnum.IrrCapPerc)
                {
                    yd[(int)streamParam][d] = value;
                }
            }
        }
        /// <summary>
        /// SetParam and AddParam write to the stored series; AddParam accumulates, so several
        /// deliveries on one day sum.
        /// </summary>
        public void SetParam(StreamDataEnum param, float val, DateTime dt)
        {
            yd[(int)param][dt] = val;
        }
        public void SetParamInput(StreamInputDataEnum param, float val, DateTime dt)
        {
            yd_input[(int)param][dt] = val;
        }
        public void AddParam(StreamDataEnum param, float val, DateTime dt)
        {
            yd[(int)param][dt] += val;
        }
        public float GetParam(StreamDataEnum param, DateTime d)
        {
            return yd[(int)param][d];
        }
        public float GetParamInput(StreamInputDataEnum param, DateTime d)
        {
            return yd_input[(int)param][d];
        }
        /// <summary>
        /// Built on first use from the downstream nodes that are demand nodes, in downstream order,
        /// then cached until ResetDemandData.
        /// </summary>
        public List<DemandData> DemandDataList
        {
            get
            {
                if (demandDataList == null)
                {
                    this.demandDataList = new List<DemandData>();

                    foreach (int downStreamID in downstreamNodes)
                    {
                        Node n = Node.nodeContainer.GetNodeFromID(downStreamID);
                        if (n is SWAP_NG.Nodes.DemandNode)
                        {
                            demandDataList.Add((DemandData)n.NodeData);
                        }
                    }
                }
                return demandDataList;
            }
        }

        /// <summary>
        /// Sizes each stored series to the years and fills it with zeros; the input series are left
        /// as they are.
        /// </summary>
        public void SetPeriodOfRecord(int startYear, int endYear)
        {            
            foreach (TimeData td in yd)
            {
                td.SetPeriod(startYear, endYear);
                td.Fill(0, startYear, endYear, false);
            }
        }

        /// <summary>
        /// Sums acres[year][1] over every field of every downstream demand.
        /// </summary>
        public float GetAcreage(int year)
        {
            float ret = 0;
            foreach (DemandData d in DemandDataList)
            {
                foreach (DemandData.FieldData fd in d.fieldList)
                {
                    ret += fd.acres[year][1];
                }
            }
            return ret;
        }

        /// <summary>
        /// Raises (1 - conveyance) to the stream length, with negative conveyance treated as 0 and
        /// a non-positive length giving 1. Example: conveyance 0.01 over length 2 gives 0.9801.
        /// </summary>
        public float GetLossFactorNotUsed()
        {
            float cond = conveyance;
            if (conveyance <= 0)
            {
                cond = 0;
            }
            float len = length;
            if (length > 0)
            {
                return (float)Math.Pow(1.0 - cond, len);
            }
            return 1;
        }


        /// <summary>
        /// Scans every day of the year and keeps the last one flagged in CurrentCond; returns Jan 1
        /// when no day is flagged.
        /// </summary>
        public DateTime GetCurrentConditionsLastDay(int year)
        {
            DateTime dt = new DateTime(year, 1, 1);
            DateTime last = new DateTime(year, 1, 1);
            while (dt.Year == year)
            {
                if (yd_input[(int)StreamInputDataEnum.CurrentCond][dt] >= 0.5)
                {
                    last = dt;
                } 
                dt = dt.AddDays(1);
            }
            return last;
        }

        /// <summary>
        /// Uses the stream's own cache; the ref overload lets a caller supply and keep a separate
        /// cache.
        /// </summary>
        public float GetRAM_Capacity(DateTime d)
        {
            return GetRAM_Capacity(ref ramCapacity, d);
        }
        /// <summary>
        /// On a null source, sums each demand's total RAM in acre-feet into it, so the result
        /// persists in the caller's variable. Returns 0 when there are no demands.
        /// </summary>
        public float GetRAM_Capacity(ref TimeData ramSource, DateTime d)
        {
            
            if (ramSource == null)
            {
                foreach (DemandData dd in DemandDataList)
                {
                    if (ramSource == null)
                    {
                        ramSource = dd.GetTotalRAM(DemandData.Units.AcFt);
                    }
                    else
                    {
                        ramSource = ramSource + dd.GetTotalRAM(DemandData.Units.AcFt);
                    }
                }
            }

            if (ramSource != null)
            {
                return ramSource[d];
            }
            
            return 0;
        }

        /// <summary>
        /// Fills each demand, marks today done, and sets tomorrow's RAM to the summed scheduled RAM
        /// so the stream series agrees with its fields; then leaves both rotation states.
        /// </summary>
        public void IrrigateToMax(DateTime d)
        {
            foreach (DemandData dd in DemandDataList)
            {
                dd.IrrigateToMax(d);
            }
            yd[(int)StreamDataEnum.DoneWithRotation][d] = 1;

            DateTime dnext = d.AddDays(1);
            yd[(int)StreamDataEnum.RAM][dnext] = GetRAM_Scheduled(dnext);

            IsDoneWithRotation = true;
            IsIn2ndRotation = false;
        }

        /// <summary>
        /// Samples capacity on July 1 of the first field's last acreage year; returns -1 when there
        /// is no demand, no field or no acreage start year.
        /// </summary>
        public float GetRAM_Capacity()
        {
            if ((DemandDataList.Count > 0) && (DemandDataList[0].fieldList.Count > 0) && (DemandDataList[0].fieldList[0].acres.StartYear > 0))
            {
                DateTime dt = new DateTime(DemandDataList[0].fieldList[0].acres.EndYear, 7, 1);
                return GetRAM_Capacity(dt);
            }
            return -1;
        }

        public float GetTAM_Capacity(DateTime d)
        {
            return GetTAM_Capacity(ref tamCapacity, d);
        }

        /// <summary>
        /// Same lazy summing as the RAM overload, over each demand's total TAM.
        /// </summary>
        public float GetTAM_Capacity(ref TimeData tamSource, DateTime d)
        {
            if (tamSource == null)
            {
                foreach (DemandData dd in DemandDataList)
                {
                    if (tamCapacity == null)
                    {
                        tamSource = dd.GetTotalTAM();
                    }
                    else
                    {
                        tamSource = tamSource + dd.GetTotalTAM();
                    }
                }
            }
            if (tamSource != null)
            {
                return tamSource[d];
            }
            
            return 0;
        }
        /// <summary>
        /// Sums scheduled RAM over all demands for day d; negative totals count as crop stress in
        /// GetStat.
        /// </summary>
        public float GetRAM_Scheduled(DateTime d)
        {
            float ret = 0;
            foreach (DemandData dd in DemandDataList)
            {
                ret += dd.GetRAM_Scheduled(d);
            }
            return ret;
        }

        /// <summary>
        /// Needs a capacity and an allowed weekday. Outside a rotation it works as hysteresis: the
        /// second rotation starts when tomorrow's scheduled RAM falls below the percentage
        /// threshold and continues until it reaches 95 percent of capacity. Example: threshold 50,
        /// fractions 0.45, 0.90, 0.96 on successive days give true, true, false. Inside a rotation
        /// it is true below 95 percent.
        /// </summary>
        internal bool NeedsIrrigation(DateTime d,float RAM_level_before_irr_starts_for_field,bool keep2ndRotGoing)
        {
            float ramCap = GetRAM_Capacity(d);
            float ramSched = GetRAM_Scheduled(d.AddDays(1));
            if (ramCap > 0 && CanIrrigate(d))
            {
                if (IsDoneWithRotation)
                {
                    if (IsIn2ndRotation)
                    {
                        IsIn2ndRotation = (ramSched / ramCap) < 0.95;
                    }
                    else
                    {
                        IsIn2ndRotation = (ramSched / ramCap * 100) < RAM_level_before_irr_starts_for_field;
                    }
                    return IsIn2ndRotation;
                }
                else
                {
                    return (ramSched / ramCap) < 0.95;
                    
                }
            }
            return false;
        }
        /// <summary>
        /// Starts a rotation: the flag becomes false and today's DoneWithRotation series value
        /// becomes 0.
        /// </summary>
        internal void ResetHasBeenInRotation(DateTime d)
        {
            IsDoneWithRotation = false;
            yd[(int)StreamDataEnum.DoneWithRotation][d] = 0;
        }
        /// <summary>
        /// True with no capacity, when already done, when day d is above 95 percent, or when the
        /// stream ran no surface flow on day d and is above the starting threshold.
        /// GetDaysRunning(d, d) checks only day d.
        /// </summary>
        internal bool FinishedWithRotation(float RAM_level_before_irr_starts_for_field, DateTime d)
        {
            float ram = GetRAM_Capacity(d);
            float sched = GetRAM_Scheduled(d);

            float ramFrac = sched / ram * 100.0f;

            int runningDays = GetDaysRunning(d, d);

            if (ram <= 0 || isDoneWithRotation || ramFrac > 95 || (runningDays == 0 && ramFrac > RAM_level_before_irr_starts_for_field))
            {
                return true;
            }
            return false;
        }

        public bool IsIn2ndRotation
        {
            get
            {
                return isIn2ndRotation;
            }
            set
            {
                isIn2ndRotation = value;
            }
        }

        public int Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }

        public bool IsDoneWithRotation
        {
            get
            {
                return isDoneWithRotation;
            }
            set
            {
                isDoneWithRotation = value;
            }
        }

        public bool IsIndependent
        {
            get
            {
                return isIndependent;
            }
            set
            {
                isIndependent = value;
            }
        }

        /// <summary>
        /// Joins the allowed day labels with ", " and strips the leading separator. Example: Monday
        /// and Wednesday give "Mon, Wed"; no allowed days give an empty string.
        /// </summary>
        public string GetIrrigSchedule()
        {
            string ret = "";
            for (int i = 0; i < 7; i++)
            {
                if (weeklyIrrigSchedule[i])
                {
                    ret += ", " + dayOfWeek[i];
                }
            }
            if (ret.Length > 2)
            {
                ret = ret.Substring(2, ret.Length - 2);
            }
            return ret;
        }

        /// <summary>
        /// Flow that would deliver the full RAM capacity, grossed up by application efficiency and
        /// spread over daysToIrrig when positive. Example: 10 ac-ft is about 5.04 CFS for a day; at
        /// efficiency 0.8 that is 6.30, over 2 days 3.15 CFS.
        /// </summary>
        public float GetRAMFlow(DateTime dt)
        {
            float ret = ((GetRAM_Capacity(dt)/60.0f/60.0f/24.0f)*43560.0f);
            ret /=  appEff;
            if (daysToIrrig > 0)
            {
                ret /= daysToIrrig;
            }
            return ret;
        }

        /// <summary>
        /// Reports the flow setting as governing only when it is positive and below the RAM flow
        /// from the July 1 sample date; otherwise the duration setting governs.
        /// </summary>
        public fields GetIrrigMode()
        {
            float ramFlow = GetRAMFlow();
            
            if (flowToIrrigation > 0 && flowToIrrigation < ramFlow)
            {
                return fields.flowToIrrigation;
            }
            else
            {
                return fields.daysToIrrig;
            }
        }

        public float GetMaxFlowToIrrigation(DateTime dt)
        {
            return GetMaxFlowToIrrigation(dt,daysToIrrig);
        }
 

        /// <summary>
        /// Starts from the configured flow, limited by the RAM flow when it is positive, and from
        /// the RAM flow alone otherwise; a set positive feasible flow lowers it further. Example:
        /// configured 4, RAM flow 3.15, feasible 2 gives 2.
        /// </summary>
        public float GetMaxFlowToIrrigation(DateTime dt, float days)
        {
            float flowToIrr = flowToIrrigation;
            float ramFlow = GetRAMFlow(dt);
            if (flowToIrrigation > 0)
            {
                flowToIrr  = Math.Min(flowToIrrigation, ramFlow);
            }
            else
            {
                flowToIrr = ramFlow;
            }

            if (feasibleFlowToIrrigation > 0 && feasibleFlowToIrrigation != null)
            {
                flowToIrr = Math.Min(feasibleFlowToIrrigation.Value, flowToIrr);
            }

            return flowToIrr;
        }

        public bool CanIrrigate(DateTime d )
        {
            return weeklyIrrigSchedule[(int)d.DayOfWeek];
        }

        /// <summary>
        /// After the base import, consumes two lines from the front of the list: eleven
        /// whitespace-separated settings in fixed order, then seven 1/0 day flags, Sunday first.
        /// float.Parse uses the current culture and throws on malformed values.
        /// </summary>
        public override bool Import(List<string> lineList)
        {
            if (base.Import(lineList) == true)
            {
                string line = lineList[0];
                lineList.RemoveAt(0);

                char[] delimiters = { ' ' };

                string[] valStrs = line.Split(delimiters,StringSplitOptions.RemoveEmptyEntries);
                streamType = (StreamTypes)int.Parse(valStrs[0]);
                length = float.Parse(valStrs[1]);
                distFromHeadgate = float.Parse(valStrs[2]);
                xsecArea = float.Parse(valStrs[3]);
                conveyance = float.Parse(valStrs[4]);
                appEff = float.Parse(valStrs[5]);
                outflowMin = float.Parse(valStrs[6]);
                inflowMax = float.Parse(valStrs[7]);
                flowToIrrigation = float.Parse(valStrs[8]);
                travelTime = float.Parse(valStrs[9]);
                daysToIrrig = float.Parse(valStrs[10]);

                line = lineList[0];
                lineList.RemoveAt(0);
                valStrs = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < 7; i++)
                {
                    weeklyIrrigSchedule[i] = valStrs[i] == "1";
                }
                return true;

            }
            return false;
        }

        /// <summary>
        /// Compares tomorrow's scheduled RAM with today's capacity as a percentage, either for the
        /// stream's total or for each field in turn. Marks day d as a trigger and returns true at
        /// the first one below the threshold. A false result leaves the trigger flag unchanged.
        /// </summary>
        internal bool CheckIfNeedsIrrigation(DateTime d, float RAM_level_before_irr_starts_for_field, bool aggregateFields)
        {
            if (GetRAM_Capacity(d) > 0)
            {
                if (aggregateFields)
                {
                    float ram = GetRAM_Capacity(d);
                    float sched = GetRAM_Scheduled(d.AddDays(1));
                    if (((sched / ram) * 100) < RAM_level_before_irr_starts_for_field)
                    {
                        TriggersIrrigation(d, true);
                        return true;
                    }
                }
                else
                {
                    foreach (DemandData dd in DemandDataList)
                    {
                        foreach (DemandData.FieldData fd in dd.fieldList)
                        {
                            float ram = fd.RAM_max[d];
                            float sched = fd.RAM_scheduled[d.AddDays(1)];

                            if (((sched / ram) * 100) < RAM_level_before_irr_starts_for_field)
                            {
                                TriggersIrrigation(d, true);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void AddIrrigationFlow(float flowToIrrig, DateTime d)
        {
            AddIrrigationFlow(flowToIrrig,0, d);
        }
        
        /// <summary>
        /// Records one day's delivery and advances tomorrow's RAM and TAM.
        /// </summary>
        public void AddIrrigationFlow(float flowToIrrig, float gwFlowToIrrig, DateTime d)
        {
            // prevRam is tomorrow's scheduled RAM. When the empty RAM space exceeds the TAM
            // capacity, prevRam is raised to cap - tamCap so the room left equals TAM.
            float prevRam = GetRAM_Scheduled(d.AddDays(1));
            float cap = GetRAM_Capacity(d);
            float freeRam = cap - prevRam;
            float tamCap = GetTAM_Capacity(d);
            float freeTam = tamCap - freeRam;
            if (freeTam < 0)
            {
                prevRam = cap - tamCap;
            }

            float maxFlowToIrrigation = GetMaxFlowToIrrigation(d);


            float maxWatAddToRAM = maxFlowToIrrigation / appEff;

            // Surface flow and groundwater are not combined: any surface flow zeroes the
            // groundwater part, and groundwater alone is capped at the requested flow.
            if (flowToIrrig > 0)
            {
                gwFlowToIrrig = 0;
            }
            
            float reqFlow = GetRequestedFlow(0,d);
            if (gwFlowToIrrig > reqFlow)
            {
                gwFlowToIrrig = reqFlow;
            }
            float actIrrigFlow = flowToIrrig + gwFlowToIrrig;

            // One CFS for a day is 86400 ft³, about 1.98 ac-ft. Only the efficient share is
            // stored; the rest is kept as application-loss flow. Example: 5 CFS at efficiency 0.8
            // gives 9.92 ac-ft, 7.93 stored and a loss of 1 CFS.
            float irrigVol = actIrrigFlow * 60 * 60 * 24 / (43560.0f);


            float appLossFlow = actIrrigFlow * (1 - appEff);

            SetParam(StreamDataEnum.AppLossFlow, appLossFlow, d);
            irrigVol = irrigVol * appEff;



            // FlowToIrrigation holds the total including groundwater, so GetDaysRunning subtracts
            // the groundwater series to count surface days.
            AddParam(StreamDataEnum.FlowToIrrigation, actIrrigFlow, d);
            AddParam(StreamDataEnum.FlowToIrrigationGW, gwFlowToIrrig, d);
            


            SetParam(StreamDataEnum.AppLossFlow, appLossFlow, d);


            DateTime nt = d.AddDays(1);
            // Tomorrow's state is written only within the same year, so a Dec 31 delivery records
            // the flows but does not move RAM, TAM or fields.
            if (nt.Year == d.Year)
            {
                // RAM is capped at capacity, and TAM drops by the remaining RAM deficit, never
                // below 0. Example: capacity 20, prevRam 15, 7.93 stored gives 20 and TAM equal to
                // its capacity.
                float newRam = Math.Min(cap, irrigVol + prevRam);
                SetParam(StreamDataEnum.RAM, newRam, nt);

                float tamNew = Math.Max(tamCap - (cap - newRam), 0);

                SetParam(StreamDataEnum.TAM, tamNew, nt);


                prevRam = newRam;
                // The rotation ends once tomorrow's RAM passes 95 percent of capacity from an
                // actual delivery; the flag is recorded for tomorrow either way.
                if (prevRam > cap * 0.95 && irrigVol > 0)
                {
                    IsDoneWithRotation = true;
                    IsIn2ndRotation = false;


                }
                yd[(int)StreamDataEnum.DoneWithRotation][nt] = (isDoneWithRotation ? 1 : 0);

              
                AddIrrigationToFields(irrigVol, d,gwFlowToIrrig > 0);
            }
        }

        /// <summary>
        /// Adds the irrigation to fields.
        /// </summary>
        /// <param name="irrig_vol">The irrig_vol. (Ac-Ft)</param>
        /// <param name="d">The Date of the irrigation.</param>
        private void AddIrrigationToFields(float irrig_vol, DateTime d, bool gw_only)
        {


            // Groundwater deliveries go only to fields that have groundwater. Fields are sorted by
            // days to negative RAM ascending, so the most urgent come first.
            DateTime nt = d.AddDays(1);
            List<DemandData.FieldData> FieldDataList = new List<DemandData.FieldData>();

            foreach (DemandData dd in DemandDataList)
            {
                foreach (DemandData.FieldData fd in dd.fieldList)
                {
                    if ((gw_only == false) || (fd.hasGW == true))
                    {
                        FieldDataList.Add(fd);
                    }
                }
            }

            FieldDataList.Sort(delegate(DemandData.FieldData fd1, DemandData.FieldData fd2)
            {
                return Comparer<int>.Default.Compare(fd1.GetDaysToNegativeRAM(d), fd2.GetDaysToNegativeRAM(d));
            });

            // Pass i reads field i's room for tomorrow and gives each field from i onward with
            // capacity today up to that amount, limited by its own room and the volume left, so
            // fields fill in layers. Example: rooms 1 and 3 with 5 ac-ft: pass 0 adds 1 to each;
            // pass 1 adds 2 to the second; 1 ac-ft is not placed.
            for (int i = 0; i < FieldDataList.Count && irrig_vol > 0; i++)
            {

                DemandData.FieldData urgentField = FieldDataList[i];
                float urgentLeft = urgentField.RAM_max[nt] - urgentField.RAM_scheduled[nt];
                for (int j = i; j < FieldDataList.Count && irrig_vol > 0; j++)
                {
                    DemandData.FieldData targetField = FieldDataList[j];
                    if (targetField.RAM_max[d] > 0)
                    {

                        float dLeft = targetField.RAM_max[nt] - targetField.RAM_scheduled[nt];

                        float dif = urgentLeft;
                        if (dLeft < urgentLeft)
                        {
                            dif = dLeft;
                        }
                        if (irrig_vol < dif)
                        {
                            dif = irrig_vol;
                        }
                        targetField.RAM_scheduled[nt] += dif;


                        irrig_vol = irrig_vol - dif;
                    }
                 
                }
            }
        }

        /// <summary>
        /// Reads the trigger flag stored by CheckIfNeedsIrrigation, using the 0.5 threshold for the
        /// 1/0 series.
        /// </summary>
        public bool TriggersIrrigation(DateTime d)
        {
            return yd[(int)StreamDataEnum.IsTrigger][d] > 0.5;
        }

        public void TriggersIrrigation(DateTime d, bool trigger)
        {
            yd[(int)StreamDataEnum.IsTrigger][d] = trigger ? 1 : 0;
        }

        /// <summary>
        /// Uses the same July 1 sample date as the parameterless GetRAM_Capacity, returning 0 when
        /// it cannot be formed.
        /// </summary>
        public float GetRAMFlow()
        {
            if ((DemandDataList.Count > 0) && (DemandDataList[0].fieldList.Count > 0) && (DemandDataList[0].fieldList[0].acres.StartYear > 0)) //lets just grab and do an example of the first demand.
            {
                DateTime dt = new DateTime(DemandDataList[0].fieldList[0].acres.EndYear, 7, 1);
                return GetRAMFlow(dt);
            }
            return 0;
        }

        /// <summary>
        /// Extends only the Gage series from its current start to proj_end using the forecast mode
        /// and the listed years.
        /// </summary>
        public void ProjectData(TimeData.ForecastEnum mode, List<int> yearlist,int proj_start, int proj_end)
        {
            yd[(int)StreamDataEnum.Gage].SetPeriod(yd[(int)StreamDataEnum.Gage].StartYear, proj_end, mode, yearlist, null, -1);
        }
        /// <summary>
        /// Clears the demand caches, replaces each stored series with an empty one, and resets both
        /// rotation states. Input series are left as they are.
        /// </summary>
        internal void Initialize(int startYear, int endYear)
        {
            ResetDemandData();
            for (int i = 0; i < (int)StreamDataEnum.Count; i++)
            {
                yd[i] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
            }
            IsDoneWithRotation = true;
            IsIn2ndRotation = false;
        }

        /// <summary>
        /// Walks each day of the year once. A stream with no RAM capacity on Jan 1 reports -1.
        /// irrList holds irrigation start dates, matched by exact date; num counts the days that
        /// enter an average.
        /// </summary>
        internal float GetStat(StreamStatistics stat, int year, List<DateTime> irrList)
        {
            float retVal = 0;
            int num = 0;
            bool isDate = false;
            int index = -1;
            float thisRotCount = 0;
            
            DateTime d = new DateTime(year, 1, 1);
            if (GetRAM_Capacity(d) <= 0)
            {
                retVal = -1;
            }
            else
            {
                int lossOfIrrigationCount = 0;
                bool gotFirstIrrigation = false;
                while (d.Year == year)
                {
                    bool irrigThisDay = GetParam(StreamDataEnum.FlowToIrrigation, d) > 0;
                    if (irrigThisDay)
                    {
                        gotFirstIrrigation = true;
                    }

                    // Counts irrigation days; the total is divided by the number of irrigation
                    // starts after the loop.
                    if (stat == StreamStatistics.AveIrrDuration)
                    {
                        if (irrigThisDay)
                        {
                            retVal += 1;
                        }
                    }
                    else if (stat == StreamStatistics.AveDurationBetweenIrr)
                    {
                        // Counts dry days after the first irrigation. lossOfIrrigationCount resets
                        // on each irrigation day, so at the end it holds only the trailing dry
                        // run, which is subtracted.
                        if (irrigThisDay == false && gotFirstIrrigation != false)
                        {
                            retVal += 1;
                            lossOfIrrigationCount += 1;
                            num++;
                        }
                        else if (irrigThisDay)
                        {
                            lossOfIrrigationCount = 0;
                        }
                    }
                    else if (stat == StreamStatistics.AveFlow)
                    {
                        // Averages only days with positive computed inflow.
                        float flow = GetParam(StreamDataEnum.ComputedInflow, d);

                        if (flow > 0)
                        {
                            retVal += flow;
                            num++;
                        }
                    }
                    else if (stat == StreamStatistics.CropStressDays)
                    {
                        float ramScheduled = GetRAM_Scheduled(d);
                        if (ramScheduled < 0)
                        {
                            retVal += 1;
                        }
                    }
                    else if (stat == StreamStatistics.CropStressPerc)
                    {
                        // At each listed start date after the first, the stressed days since the
                        // previous start are taken as a percent of the days between them, keeping
                        // the maximum. Example: 3 stressed days in a 10-day gap gives 30. The
                        // counter restarts at every listed date.
                        if (isDate)
                        {
                            if (index > 0)
                            {
                                TimeSpan span = d - irrList[index - 1];
                                int days = span.Days;

                                if (days > 0)
                                {
                                    float rotPerc = (thisRotCount / (float)days) * 100;

                                    retVal = Math.Max(retVal, rotPerc);
                                }
                            }
                            thisRotCount = 0;
                        }
                        float ramScheduled = GetRAM_Scheduled(d);
                        if (ramScheduled < 0)
                        {
                            thisRotCount += 1;
                        }
                    }
                    else if (stat == StreamStatistics.CIR)
                    {
                        // Sums the crop irrigation requirement in acre-feet over the year.
                        retVal += ETData[d];

                    }
                    else if (stat == StreamStatistics.DiversionDemand)
                    {
                        // Adds each day's application-loss flow, converted to acre-feet, to that
                        // day's crop irrigation requirement.
                        float cir = ETData[d];
                        float flow = GetParam(StreamDataEnum.AppLossFlow, d);

                        flow = FlowToAcFt(flow);
                        retVal += (cir + flow);

                    }
                    else if (stat == StreamStatistics.Acreage)
                    {

                        // Acreage does not depend on the day, so the loop stops after the first
                        // lookup.
                        retVal = GetAcreage(d.Year);
                        break;
                    }

                    // Advances the day, then searches irrList for the new date so the next
                    // iteration knows whether a rotation starts there. Jan 1 is never treated as a
                    // listed date.
                    d = d.AddDays(1);
                    isDate = false;
                    index = 0;
                    for (; index < irrList.Count; index++)
                    {
                        if (irrList[index] == d)
                        {
                            isDate = true;
                            break;
                        }
                    }
                }

                if (stat == StreamStatistics.AveIrrDuration)
                {
                    if (irrList.Count > 0)
                    {
                        retVal = retVal/irrList.Count;
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else if (stat == StreamStatistics.AveDurationBetweenIrr)
                {
                    // Leaves only dry days between irrigations and divides by the gaps between
                    // starts. Example: one 7-day gap between two starts gives 7.
                    retVal -= lossOfIrrigationCount;
                    if (irrList.Count > 1)
                    {
                        retVal = retVal/(irrList.Count-1);
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else
                {
                    // Sums without a day count (CropStressDays, CIR, DiversionDemand) and the
                    // CropStressPerc maximum are returned undivided.
                    if (num > 0)
                    {
                        retVal /= num;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Volume of one day at the given CFS: flow × 86400 s ÷ 43560 ft³ per acre-foot.
        /// </summary>
        private float FlowToAcFt(float flow)
        {
            return flow*60*60*24/(43560.0f);
        }

        /// <summary>
        /// True when no downstream node is a stream node, including when there are no downstream
        /// nodes at all.
        /// </summary>
        public bool IsBottomOfSystem()
        {
            foreach (int downID in downstreamNodes)
            {
                Node n = Node.nodeContainer.GetNodeFromID(downID);
                if (n is SWAP_NG.Nodes.StreamNode)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
