/*
 * Holds the data for a tail node: a daily minimum-outflow series, a riparianET value and a
 * ReturnFlowData object, plus two daily series filled during optimization, the computed outflow
 * and the requested inflow. SetPeriodOfRecord sets the period of the minimum-outflow series and
 * zero-fills it. InitializeSchedule rebuilds the two optimization series and the return-flow data
 * for a run's years. SaveState and LoadState wrap the StreamData state, the minimum-outflow series
 * and riparianET in a TailNodeData element; the optimization series and returnFlowData are not
 * written there.
 */
using System;
using IDS;

namespace SWAP_NG.Data
{
    [Serializable]
    public class TailNodeData : StreamData
    {
        public static int TailNodeRank = 1;
        public enum TailNodeDataEnum { MinOutflow, Count };
        /// <summary>
        /// Count sizes the array; the constructor fills its MinOutflow slot with a daily series.
        /// </summary>
        public TimeData[] yd_tailnode = new TimeData[(int)TailNodeDataEnum.Count];
        public float riparianET;

        public ReturnFlowData returnFlowData = new ReturnFlowData();

        // Computed during optimization
        public TimeData yd_computedOutflow = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
        public TimeData yd_requestedInflow = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);

        public TailNodeData()
        {
            yd_tailnode = new TimeData[(int)TailNodeDataEnum.Count];
            yd_tailnode[(int)TailNodeDataEnum.MinOutflow] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
        }

        public override void SetInitialPeriod(int startYear, int endYear)
        {
            // This calls the SetPeriodOfRecord
            SetPeriodOfRecord(startYear, endYear);
        }

        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("TailNodeData");
            base.SaveState(writer);
            // Each yd_tailnode series is written in enum order, and LoadState reads them back in
            // that same order.
            for (int i = 0; i < (int)TailNodeDataEnum.Count; ++i)
                yd_tailnode[i].SaveState(writer);
            writer.SetElementVal("RiparianET", this.riparianET);
            writer.WriteEndElement();
        }

        public override bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("TailNodeData"))
            {
                if (base.LoadState(nav))
                {
                    for (int i = 0; i < (int)TailNodeDataEnum.Count; ++i)
                        if (yd_tailnode[i].LoadState(nav) == false)
                            return false;
                    // riparianET is read only from files of version 1.07 or later; for older files
                    // it keeps its current value, 0 on a new object.
                    if (nav.Version >= 1.07f)
                        riparianET = nav.GetElementValFloat("RiparianET");
                    nav.MoveToParent();
                    return true;
                }
                // False is returned when the base load failed; the navigator is first moved back
                // out of TailNodeData.
                nav.MoveToParent();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Every slot of yd_tailnode must already hold a TimeData, which the constructor provides;
        /// each series keeps its object and gets its new period in place.
        /// </summary>
        public void SetPeriodOfRecord(int startYear, int endYear)
        {
            foreach (TimeData yd in yd_tailnode)
            {
                yd.SetPeriod(startYear, endYear);
                yd.Fill(0, startYear, endYear);
            }
        }

        internal float GetMinFlow(DateTime d)
        {
            return yd_tailnode[(int)TailNodeData.TailNodeDataEnum.MinOutflow][d];
        }
        internal float GetOutflow(DateTime d)
        {
            return yd_computedOutflow[d];
        }

        public void SetRequestedInflow(DateTime d, float reqFlow)
        {
            yd_requestedInflow[d] = reqFlow;
        }
        public float GetRequestedInflow(DateTime d)
        {
            return yd_requestedInflow[d];
        }

        /// <summary>
        /// Each call discards the previous computed and requested series, so values from
        /// SetRequestedInflow in an earlier run do not carry over; returnFlowData's gage and
        /// outflow are reset as well.
        /// </summary>
        public void InitializeSchedule(int startYear, int endYear)
        {
            yd_computedOutflow = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            yd_computedOutflow.SetPeriod(startYear, endYear);
            yd_computedOutflow.Fill(0, startYear, endYear);

            yd_requestedInflow = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            yd_requestedInflow.SetPeriod(startYear, endYear);
            yd_requestedInflow.Fill(0, startYear, endYear);

            returnFlowData.SetPeriodOfRecord(startYear, endYear);
        }
    }
}
