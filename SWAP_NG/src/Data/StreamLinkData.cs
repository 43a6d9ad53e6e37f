using System;
using System.ComponentModel;
using NodeContainer;
using IDS;

namespace SWAP_NG.Data
{
    /// <summary>
    /// Canal connection between two stream nodes: its capacity, conveyance loss per mile and
    /// length, and the daily conveyance loss the scheduler computes for it.
    /// </summary>
    [Serializable]
    public class StreamLinkData : NodeLink
    {
        /// <summary>
        /// Names equal the field names (the grid reads them through Eval); conveyance, value 1, is
        /// a fraction the grid shows as a percentage.
        /// </summary>
        public enum fields
        {
            [Description("Max Inflow (CFS)")]
            inflowMax,
            [Description("Conveyance Loss (% per mile)")]
            conveyance,
            [Description("Length (miles)")]
            length
        };

        public enum StreamLinkOutputDataEnum { ConLoss, Count };

        public float inflowMax;
        public float conveyance;
        public float length;

        public TimeData[] yd = new TimeData[(int)StreamLinkOutputDataEnum.Count];

        public StreamLinkData(Node from, Node to)
            : base(from, to)
        {
            MakeOutputData();
        }

        public StreamLinkData()
        {
            MakeOutputData();
        }

        void MakeOutputData()
        {
            for (int i = 0; i < yd.Length; i++)
                yd[i] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
        }

        /// <summary>
        /// Fraction of the inflow that reaches the downstream end: (1 - conveyance) per mile over
        /// the link's length plus the downstream stream's additional miles.
        /// </summary>
        public float LossFactor(float conLossAdditionalMiles)
        {
            float cond = conveyance > 0 ? conveyance : 0;
            float len = length + conLossAdditionalMiles;
            if (len > 0)
                return (float)Math.Pow(1.0 - cond, len);
            return 1;
        }

        public void SetParam(StreamLinkOutputDataEnum param, DateTime d, float val)
        {
            yd[(int)param][d] = val;
        }

        public float GetParam(StreamLinkOutputDataEnum param, DateTime d)
        {
            return yd[(int)param][d];
        }

        public void SetPeriodOfRecord(int startYear, int endYear)
        {
            foreach (TimeData td in yd)
            {
                td.SetPeriod(startYear, endYear);
                td.Fill(0, startYear, endYear, false);
            }
        }

        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("StreamLinkData");
            base.SaveState(writer);
            writer.SetElementVal("InflowMax", inflowMax);
            writer.SetElementVal("Conveyance", conveyance);
            writer.SetElementVal("Length", length);
            writer.WriteEndElement();
        }

        public override bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("StreamLinkData") && base.LoadState(nav))
            {
                inflowMax = nav.GetElementValFloat("InflowMax");
                conveyance = nav.GetElementValFloat("Conveyance");
                length = nav.GetElementValFloat("Length");
                nav.MoveToParent();
                return true;
            }
            return false;
        }
    }
}
