/*
 * Holds the daily flow data for an inflow node: a gage series of supplied flow and an outflow
 * series that is written into, day by day. Both series live in tdArray, indexed by InflowDataEnum,
 * and the indexers and the Get/Set helpers read or write one day by date. SaveState and LoadState
 * nest the base node data, the year range, the spreadsheet and worksheet names and the gage series
 * inside an InflowData element. The outflow series is not persisted and is rebuilt, zero-filled,
 * by SetPeriodOfRecord. The excess-flow node and its conLoss value are looked up from the project
 * on first read and cached.
 */
using System;
using System.Collections.Generic;
using IDS;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using NodeContainer;
using SWAP_NG.Nodes;

namespace SWAP_NG.Data
{
    [Serializable]
    public class InflowData : NodeDataClass
    {
        /// <summary>
        /// NumInflowDataEnum is a count, not a series: it sizes tdArray, so any new series must be
        /// declared before it.
        /// </summary>
        public enum InflowDataEnum {Gage, Outflow, NumInflowDataEnum }
        public TimeData this[InflowDataEnum index]
        {
            get { return tdArray[(int)index]; }
        }

        /// <summary>
        /// Reads the value for date d from the chosen series, using the same lookup as GetInflow
        /// and GetOutflow.
        /// </summary>
        public float this[InflowDataEnum index, System.DateTime d]
        {
            get { return tdArray[(int)index][d]; }
        }

        public TimeData[] tdArray = new TimeData[(int)InflowDataEnum.NumInflowDataEnum];
        /// <summary>
        /// These years are only written and read by SaveState and LoadState; the SetPeriodOfRecord
        /// parameters of the same names shadow them.
        /// </summary>
        public int startYear = 0;
        public int endYear = -1;

        public string inflowSpreadsheet;
        public string inflowWorksheet;

        /// <summary>
        /// OptionalField lets older binary data that lacks these fields still deserialize; the
        /// fields then hold default values (0 and null) rather than their initializers.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        float conLoss = 0;
        [System.Runtime.Serialization.OptionalField]
        private StreamNode excessFlowNode = null;

        public InflowData()
        {
            tdArray[(int)InflowDataEnum.Gage] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            tdArray[(int)InflowDataEnum.Outflow] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
        }

        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("InflowData");     // </InflowData>  
            base.SaveState(writer);
            writer.SetElementVal("StartYear", startYear);
            writer.SetElementVal("EndYear", endYear);
            writer.SetElementVal("InflowSpreadsheet", inflowSpreadsheet == null ? "" : inflowSpreadsheet);
            writer.SetElementVal("InflowWorksheet", inflowWorksheet == null ? "" : inflowWorksheet);

            // Only the Gage series is written; Outflow is recreated, zero-filled, by
            // SetPeriodOfRecord.
            tdArray[(int)InflowDataEnum.Gage].SaveState(writer);
            writer.WriteEndElement();
        }
        public override bool LoadState(IDSXmlNav nav)
        {
            // Reads in the same order SaveState writes: base data, years, names, then the gage
            // series, before stepping back to the parent.
            if (nav.MoveToChild("InflowData"))
            {
                if (base.LoadState(nav))
                {
                    startYear = nav.GetElementValInt("StartYear");
                    endYear = nav.GetElementValInt("EndYear");
                    inflowSpreadsheet = nav.GetElementVal("InflowSpreadsheet");
                    inflowWorksheet = nav.GetElementVal("InflowWorksheet");

                    tdArray[(int)InflowDataEnum.Gage].LoadState(nav);
                    nav.MoveToParent();
                    return true;
                }
            }
            return false;
        }
        public override bool Import(List<string> lineList)
        {
            // Data is imported in Node.cs
            if (base.Import(lineList))
                return true;
            return false;
        }

        public virtual void SetPeriodOfRecord(int startYear, int endYear)
        {
            // for InflowData, only update the Outflow array. The Inflow array is set when the SWAP file is read
            tdArray[(int)InflowDataEnum.Outflow] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            tdArray[(int)InflowDataEnum.Outflow].SetPeriod(startYear, endYear);
            tdArray[(int)InflowDataEnum.Outflow].Fill(0, startYear, endYear);
        }

        public float GetInflow(DateTime d)
        {
            return tdArray[(int)InflowDataEnum.Gage][d];
        }
        public float GetOutflow(DateTime d)
        {
            return tdArray[(int)InflowDataEnum.Outflow][d];
        }
        public void SetOutflow(DateTime d,float outflow)
        {
            tdArray[(int)InflowDataEnum.Outflow][d] = outflow;
        }


        public float ConLoss
        {
            get { return conLoss; }
        }

        public StreamNode ExcessFlowNode
        {
            get
            {
                // The lookup runs only while the cache is null, and it is the only place conLoss
                // is set; conLossTemp starts at 1 but is assigned through the out parameter before
                // it is stored.
                if(excessFlowNode==null)
                {
                    // Get the farthest downstream node on MainCanal
                    float conLossTemp = 1;
                    excessFlowNode = SWAP_Project.self.FindMainCanalBottom(this,out conLossTemp);
                    conLoss = conLossTemp;
                }
                return excessFlowNode;
            }
            set
            {
                // Assigning any value, including a node, only clears the cache; the next get
                // repeats the lookup and refreshes conLoss.
                excessFlowNode = null;
            }
        }

    }
}
