/*
 * Extends inflow data with rfDaily, a list of floats that a grid editor shows as one row with one
 * column per entry. SaveState and LoadState wrap the inherited InflowData element in a
 * ReturnFlowData element and store rfDaily as a single comma-separated string. Import reads the
 * same values, separated by spaces, from the first line left after the base import succeeds.
 * SetPeriodOfRecord, unlike the base version, recreates and zero-fills both the gage and the
 * outflow series for the new period.
 */
using System;
using System.Collections.Generic;
using IDS;
using System.Drawing;
using System.Globalization;

namespace SWAP_NG.Data
{
    [Serializable]
    public class ReturnFlowData:InflowData, IObjectGridData
    {

        /// <summary>
        /// Each entry is one grid column, labelled Day 1, Day 2 and so on by GetColumnName; only
        /// LoadState and Import change the list length, and SetValue overwrites existing entries.
        /// </summary>
        public List<float> rfDaily = new List<float>();

        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("ReturnFlowData");     // </ReturnFlowData>  
            base.SaveState(writer);

            // Example: values 1.5, 2 and 0.25 are saved as "1.5,2,0.25"; an empty list is saved as
            // an empty string.
            string s = "";
            if (rfDaily.Count > 0)
            {
                // Values are written and read back with the invariant culture, so the decimal
                // separator never collides with the comma between values.
                s = rfDaily[0].ToString(CultureInfo.InvariantCulture);
                for (int i = 1; i < rfDaily.Count; i++)
                    s += ("," + rfDaily[i].ToString(CultureInfo.InvariantCulture));
            }
            writer.SetElementVal("RFDaily", s);
            writer.WriteEndElement();
        }
        public override bool LoadState(IDSXmlNav nav)
        {
            bool ok = false;
            // Clearing first means that when the element or its base data is missing, rfDaily ends
            // up empty rather than keeping the old values.
            rfDaily.Clear();
            if (nav.MoveToChild("ReturnFlowData"))
            {
                if (base.LoadState(nav))
                {
                    ok = true;
                    string s = nav.GetElementVal("RFDaily");
                    // An empty RFDaily value leaves the list empty; otherwise each comma-separated
                    // piece must parse as a float, or float.Parse throws.
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] ss = s.Split(new char[] { ',' });
                        foreach (string s1 in ss)
                        {
                            float val = float.Parse(s1, CultureInfo.InvariantCulture);
                            rfDaily.Add(val);
                        }
                        
                    }
                    
                }
                // The navigator steps back to the parent whenever the ReturnFlowData child was
                // entered, even if the base load failed.
                nav.MoveToParent();
                
            }

            // Returns true when the element and its base data were read.
            return ok;
        }
     
        public override bool Import(List<string> lineList)
        {
            // Data is imported in Node.cs
            if (base.Import(lineList))
            {
                char[] delim = { ' ' };
                // Consumes the first line left after the base import; lineList must still hold at
                // least one line here.
                string s = lineList[0];
                lineList.RemoveAt(0);
                // RemoveEmptyEntries lets runs of spaces separate values; unlike LoadState,
                // float.Parse here uses the current culture.
                string[] ss = s.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                rfDaily.Clear();
                foreach (string s1 in ss)
                {
                    float val = float.Parse(s1);
                    rfDaily.Add(val);
                }
                return true;
            }
            return false;
        }

        public override void SetPeriodOfRecord(int startYear, int endYear)
        {
            // Unlike InflowData.SetPeriodOfRecord, this also replaces the Gage series, so gage
            // values loaded earlier are reset to zero.
            for (int i = 0; i < (int)InflowDataEnum.NumInflowDataEnum; ++i)
            {
                tdArray[i] = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                tdArray[i].SetPeriod(startYear, endYear);
                tdArray[i].Fill(0, startYear, endYear);
            }
        }

        #region IObjectGridData Members

        /// <summary>
        /// The grid has a single row, so irow is ignored and icol indexes rfDaily directly; an icol
        /// outside the list throws.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            return rfDaily[icol];
        }

        public bool SetValue(int irow, int icol, object val)
        {
            // Convert.ToSingle accepts any convertible cell value, such as a string or a double;
            // the method reports success unless the conversion throws.
            rfDaily[icol] = Convert.ToSingle(val);
            return true;
        }

        public int RowCount
        {
            get { return 1; }
        }

        public int ColumnCount
        {
            get { return rfDaily.Count; }
        }

        public Type GetDataType(int c)
        {
            return typeof(float);
        }

        public void Add()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetColumnName(int c)
        {
            return "Day " + (c + 1);
        }

        public object GetRowName(int r)
        {
            // The single grid row is labelled "%".
            return "%";
        }

        public string GetHeaderRowName()
        {
            return "";
        }

        public object[] GetDataChoices(int c)
        {
            return null;
        }

        public object GetMinValue(int c)
        {
            // GetDataType always returns float, so every column gets a minimum of 0 and the null
            // branch is never reached.
            if (this.GetDataType(c) != typeof(string))
                return 0;
            return null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        public bool DeleteRow(int r)
        {
            return false;
        }

        public bool ChangesFGColor
        {
            get { return false; }
        }

        public Color GetFGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesBGColor
        {
            get { return false; }
        }

        public Color GetBGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesFont
        {
            get { return false; }
        }

        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }

        #endregion

    }
}
