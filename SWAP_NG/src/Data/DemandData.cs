/*
 * Holds a demand's crop fields together with a daily precip series and location weights, saves and
 * loads them as XML, and runs the daily RAM bookkeeping for a simulation. UpdateCIR fills each
 * field's cir_data from weighted location sources in an ICIR database, subtracts precip, scales by
 * acreage and then calls CalcRAM to build RAM_max, so crop and location data must be set before
 * RAM and scheduling queries give nonzero results. InitializeSchedule seeds RAM_scheduled, after
 * which ProcessDemands or IrrigateToMax advance it one day per call. The period comes from the
 * first field's acreage series whenever fields exist, so SetPeriod resizes every field and the
 * precip series together to keep them on one year range. The grid interface shows only fields
 * whose hasGW is false and maps grid rows to list positions through GetFieldFromSurface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Globalization;
using IDS;
using NodeContainer;

namespace SWAP_NG.Data
{
    /// <summary>
    /// The per-instance state that travels with a demand is fieldList, the location data,
    /// m_gwFlowRate, precipTD and the two default years; FieldData is nested and serializable too,
    /// so fields go along with their demand.
    /// </summary>
    [Serializable]
    public class DemandData : NodeDataClass, IObjectGridData, IGridData
    {
        #region Loading and Saving

        /// <summary>
        /// Writes a DemandData element that wraps the base state, the period, the flow rate, one
        /// element per field, a Precip element and the location data; LoadState reads the same
        /// elements back, so a new element here needs a matching read there.
        /// </summary>
        public override void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("DemandData"); //#NEW_DATA#
            base.SaveState(writer);
            // StartYear and EndYear are read from the first field's acreage when fields exist, and
            // from the defaults otherwise; on load the period again comes from the fields' own
            // acreage series.
            writer.SetElementVal("StartYear", StartYear);
            writer.SetElementVal("EndYear", EndYear);
            writer.SetElementVal("GW_Max_Flow", m_gwFlowRate);
            // Each field writes its own FieldData element, and FieldData.Make consumes these one
            // by one during LoadState.
            foreach (FieldData fd in fieldList)
                fd.SaveState(writer);
            // Precip gets its own wrapper element so LoadState can find it with MoveToChild and
            // pick the right format by file version.
            writer.WriteStartElement("Precip");
            precipTD.SaveState(writer);
            writer.WriteEndElement();
            ld.SaveState(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns false when there is no DemandData child, when the base load fails or when the
        /// location data fails to load. Loaded fields are appended to whatever fieldList already
        /// holds, not swapped in for it, and the list is sorted by cropType at the end.
        /// </summary>
        public override bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("DemandData"))
            {
                if (base.LoadState(nav))
                {
                    int savedStartYear = nav.GetElementValInt("StartYear");
                    int savedEndYear = nav.GetElementValInt("EndYear");
                    // GW_Max_Flow is optional; when it is absent, m_gwFlowRate keeps its current
                    // value.
                    if (nav.HasChild("GW_Max_Flow")) m_gwFlowRate = nav.GetElementValDouble("GW_Max_Flow");
                    FieldData fd;
                    // Make returns null once no FieldData child is left; each successful load
                    // deletes the element it read, so every pass finds the next field.
                    while ((fd = FieldData.Make(nav)) != null)
                        fieldList.Add(fd);

                    if (nav.MoveToChild("Precip"))
                    {
                        // Files at version 1.07 or older stored precip as a FieldData block; only
                        // that block's cir_data series is kept as precip and the rest of the
                        // temporary field is dropped.
                        if (nav.Version <= 1.07f)
                        {
                            FieldData tmpfd = FieldData.Make(nav);
                            precipTD = tmpfd.cir_data;
                        }
                        else
                        {
                            // A fresh daily average series replaces the current one before
                            // loading, so no earlier precip values are mixed into the loaded ones.
                            precipTD = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
                            precipTD.LoadState(nav);
                        }
                        // Moves back from Precip to the DemandData node before the location data
                        // is read.
                        nav.MoveToParent();
                    }

                    if (!ld.LoadState(nav)) return false;

                    // Steps out of DemandData so the caller continues at the level it started
                    // from.
                    nav.MoveToParent();
                    // Sorting uses FieldData.CompareTo, so fields end up ordered by cropType;
                    // after loading, field indexes and grid row numbers follow this order.
                    fieldList.Sort(); return true;
                }
            }
            return false;
        }

        [NonSerialized]
        public static List<string> availableLocations;

        #endregion

        #region Data

        /// <summary>
        /// The position of a field in this list is what whichField, ifield and the GetFieldFrom
        /// methods refer to, and the first entry's acreage defines StartYear and EndYear for the
        /// whole demand.
        /// </summary>
        public List<FieldData> fieldList = new List<FieldData>(); // This should be private, but is provided as a shortcut to manage circularities until find a better fix.

        /// <summary>
        /// Location names, weights and CIR sources; AddLocation and UpdateCIR reach it through the
        /// Locations property.
        /// </summary>
        private DemandLocationData ld = new DemandLocationData();
        /// <summary>
        /// Persisted as GW_Max_Flow and restored only when that element is present in the file.
        /// </summary>
        public double m_gwFlowRate; 
        #endregion
        #region Constructors

        public DemandData() { }

        #endregion

        #region Properties, Methods

        /// <summary>
        /// The setter replaces the whole object, and AddLocation and UpdateCIR go through this
        /// property, so they work on the replacement from then on.
        /// </summary>
        public DemandLocationData Locations
        {
            get { return ld; }
            set { ld = value; }

        }

        /// <summary>
        /// Daily series, averaged per year. UpdateCIR rebuilds it as a weighted mix of location
        /// precip over the demand period, while GetPrecip, GetTotalCIR and WriteCropReport scale
        /// clones of it and leave it unchanged.
        /// </summary>
        TimeData precipTD = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);

        /// <summary>
        /// Used only while fieldList is empty; -1 marks the period as unset, so the StartYear &gt;
        /// 0 checks fail and the CIR and RAM totals come back empty.
        /// </summary>
        int defaultStartYear = -1;
        int defaultEndYear = -1;

        /// <summary>
        /// The initial period takes the same path as later changes, so any existing fields and the
        /// precip series are resized as well.
        /// </summary>
        public override void SetInitialPeriod(int startYear, int endYear)
        {
            SetPeriod(startYear, endYear);
        }

        /// <summary>
        /// Names are compared case-sensitively. An existing entry gets its weight and source
        /// overwritten instead of a duplicate being added, and the method returns true in both
        /// cases.
        /// </summary>
        public bool AddLocation(string location, float weight, string source)
        {
            DemandLocationData.LocationItem li = Locations.locationList.Find(delegate(DemandLocationData.LocationItem _li) { return _li.name == location; });
            if (li == null) Locations.locationList.Add(new DemandLocationData.LocationItem(location, weight, source));
            else { li.cir_source = source; li.weight = weight; }

            return true;
        }

        /// <summary>
        /// Only the first field is read, because SetPeriod keeps all fields on one shared period.
        /// </summary>
        public int StartYear
        {
            get
            {
                if (fieldList.Count > 0) return fieldList[0].acres.StartYear;
                return defaultStartYear;
            }
        }

        public int EndYear
        {
            get
            {
                if (fieldList.Count > 0) return fieldList[0].acres.EndYear;
                return defaultEndYear;
            }
        }

        /// <summary>
        /// With the unset defaults (-1 and -1) this gives 1, not 0.
        /// </summary>
        public int NYears
        {
            get { return (EndYear - StartYear) + 1; }
        }

        /// <summary>
        /// Stores the new defaults, then resizes every field's series and the precip series to the
        /// new range. The old bounds are read from cir_data before fd.SetPeriod runs, because
        /// afterwards cir_data already reports the new bounds.
        /// </summary>
        internal void SetPeriod(int startYear, int endYear)
        {
            defaultStartYear = startYear;
            defaultEndYear = endYear;
            int _origendyear;

            foreach (FieldData fd in fieldList)
            {
                _origendyear = fd.cir_data.EndYear;
                int _origstartyear = fd.cir_data.StartYear;
                fd.SetPeriod(startYear, endYear);
                // Years added at either end get zero acreage, so extending the period does not
                // carry in stray values.
                fd.acres.Fill(0, _origendyear, endYear, true);
                fd.acres.Fill(0, startYear, _origstartyear - 1, true);
            }

            precipTD.SetPeriod(startYear, endYear);
        }

        /// <summary>
        /// Returns the fieldList index of the which-th field whose hasGW is false. Example: hasGW
        /// flags [false, true, false] map which 0 to index 0 and which 1 to index 2. A negative
        /// which, or one at or above RowCount, throws.
        /// </summary>
        public int GetFieldFromSurface(int which)
        {
            int ctr = 0;
            for (int i = 0; i < fieldList.Count; i++)
            {
                FieldData fd = fieldList[i];
                if (!fd.hasGW)
                {
                    if (ctr == which) return i;
                    ctr++;
                }
            }

            throw new Exception("Failed to find surface irrigated field.");
        }

        /// <summary>
        /// Counts the same way as GetFieldFromSurface, but over the fields whose hasGW is true.
        /// </summary>
        public int GetFieldFromGW(int which)
        {
            int ctr = 0;
            for (int i = 0; i < fieldList.Count; i++)
            {
                FieldData fd = fieldList[i];
                if (fd.hasGW)
                {
                    if (ctr == which) return i;
                    ctr++;
                }
            }

            throw new Exception("Failed to find groundwater irrigated field.");


        }

        /// <summary>
        /// A field index of -1 selects every field.
        /// </summary>
        public TimeData GetPrecip(Units units)
        {
            return GetPrecip(units, -1);
        }

        /// <summary>
        /// Works on a clone, so precipTD stays unchanged. For AcFt each year is multiplied by
        /// acres/12, summed over the selected fields; Inches returns the clone as it is, and
        /// Millimeters multiplies it by 25.4.
        /// </summary>
        public TimeData GetPrecip(Units units, int whichField)
        {
            // Returns precip of given units in inches per acre per month.
            TimeData tmp = (TimeData)precipTD.Clone();
            if (units == Units.AcFt)
            {
                for (int y = tmp.StartYear; y <= tmp.EndYear; y++)
                {
                    float acreFt = 0f;
                    for (int i = 0; i < fieldList.Count; i++)
                    {
                        // A field counts toward a year's acreage only when it has positive CIR in
                        // that calendar year; when no field qualifies, the factor is 0 and that
                        // year's precip becomes zero.
                        if (whichField < 0 || i == whichField)
                            if (fieldList[i].cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, y) > 0)
                                acreFt += fieldList[i].acres[y][1];
                    }

                    // The factor is acres/12, so 240 qualifying acres multiply that year's precip
                    // by 20.
                    tmp.Transform(y, acreFt / 12);
                }
            }

            if (units == Units.Inches)
            {
                // Already in these units.
            }
            if (units == Units.Millimeters)
            {
                // Converts the series from inches to millimeters.
                tmp.Transform(25.4f);
            }

            return tmp;
        }

        public TimeData GetTotalCIR(CropData cropData, Units units, int whichField)
        {
            // Calling method without last field defaults to disallowing addition of precip for monthly CIRs as would happen for FAO-PM.
            return GetTotalCIR(cropData, units, whichField, false);
        }

        public TimeData GetTotalCIR(CropData cropData, Units units, int whichField, bool addPrecip)
        // Added "addPrecip" to control whether or not the monthly precip is added to each monthly CIR as is desireable for ET-CIRs but not for FAO-PM.
        // Monthly PDF precip becomes meaningless when CIRs are FAO-PM, while if CIRs are ET, PDF precip is required for cases where ET<P. The addition here 
        // was causing problems for all other (Singh, SCS) CIR calculation methods.
        {

            // Starts as an empty daily average series over the demand period; each selected
            // field's CIR, plus precip when addPrecip is set, is added into it.
            TimeData total = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
            total.SetPeriod(StartYear, EndYear);
            // With no period set (StartYear of -1), the empty series is returned as it is.
            if (StartYear > 0)
            {
                for (int i = 0; i < fieldList.Count; i++)
                { // Total by month and year

                    FieldData fd = fieldList[i];
                    if (whichField < 0 || whichField == i)
                    {
                        // The clone keeps the field's own cir_data unchanged when precip is added
                        // to it.
                        TimeData tmp = fieldList[i].cir_data.Clone() as TimeData;
                        if (addPrecip)  // Added this condition to control whether or not the monthly precip is added to each monthly CIR as is desireable for ET-CIRs but not for FAO-PM.
                        {
                            // Precip is cloned again for each field and scaled per year by that
                            // field's acres/12, which turns inches over the field into acre-feet
                            // before the sum.
                            TimeData tmpPrecip = precipTD.Clone() as TimeData;

                            for (int y = total.StartYear; y <= total.EndYear; y++)
                            { // Factor in acreage for precip.
                                tmpPrecip.Transform(y, fd.acres[y][1] / 12);
                            }
                            tmp += tmpPrecip;
                        }
                        total += tmp;
                    }
                }

                // Turn into inches per acre if necessary.
                if (units != Units.AcFt)
                {
                    // Turns the acre-feet total back into a depth by dividing by the selected
                    // acreage: the factor is 12/acres for inches and 304.8/acres (12 × 25.4) for
                    // millimeters. Example: 50 acre-feet over 200 acres gives 50 × 12 / 200 = 3
                    // inches. Years with zero acreage are left as they are.
                    for (int y = total.StartYear; y <= total.EndYear; y++)
                    { // Get total acreage to calculate inches.
                        float acres = 0f;
                        for (int i = 0; i < fieldList.Count; i++)
                        {
                            FieldData fd = fieldList[i];
                            if (whichField < 0 || whichField == i)
                                acres += fd.acres[y][1];
                        }

                        if (acres > 0)
                        {
                            if (units == Units.Inches)
                                total.Transform(y, 12f / acres);
                            else if (units == Units.Millimeters)
                                total.Transform(y, 304.8f / acres);
                        }
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Totals every field, without adding precip.
        /// </summary>
        public TimeData GetTotalCIR(CropData cropData, Units units)
        {
            return GetTotalCIR(cropData, units, -1);
        }

        /// <summary>
        /// Sums RAM_max for one field or for all of them, then divides by acreage exactly as
        /// GetTotalCIR does. The series aggregates as a yearly total, whereas CIR uses averages. A
        /// whichField past the end of the list throws once a period is set.
        /// </summary>
        public TimeData GetTotalRAM(Units units, int whichField)
        {
            TimeData totalRAM = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            totalRAM.SetPeriod(StartYear, EndYear);
            if (StartYear > 0)
            {
                if (whichField >= 0)
                {
                    totalRAM += fieldList[whichField].RAM_max;
                }
                else
                {
                    foreach (FieldData fd in fieldList)
                    {
                        totalRAM += fd.RAM_max;
                    }
                }

                // Turn into inches per acre if necessary.
                if (units != Units.AcFt)
                {
                    for (int y = totalRAM.StartYear; y <= totalRAM.EndYear; y++)
                    { // Get total acreage to calculate inches.
                        float acres = 0f;
                        if (whichField >= 0)
                        {
                            acres += fieldList[whichField].acres[y][1];
                        }
                        else
                        {
                            foreach (FieldData fd in fieldList)
                            {
                                acres += fd.acres[y][1];
                            }
                        }

                        if (acres > 0)
                        {
                            if (units == Units.Inches)
                                totalRAM.Transform(y, 12f / acres);
                            else if (units == Units.Millimeters)
                                totalRAM.Transform(y, 304.8f / acres);
                        }
                    }
                }
            }

            return totalRAM;
        }

        /// <summary>
        /// -1 selects every field.
        /// </summary>
        public TimeData GetTotalRAM(Units units)
        {
            return GetTotalRAM(units, -1);
        }

        /// <summary>
        /// Undoes the MAD fraction that CalcRAM applied to each field's RAM_max and sums the
        /// results, with no acreage division or unit conversion. Example: a MAD of 50 multiplies
        /// that field's values by 2. Fields with a MAD of 0 or less are added unscaled.
        /// </summary>
        public TimeData GetTotalTAM()
        {
            TimeData total = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            total.SetPeriod(StartYear, EndYear);

            foreach (FieldData fd in fieldList)
            {
                TimeData fieldTAM = fd.RAM_max.Clone() as TimeData;
                // MAD is a percentage, so it is divided by 100 before taking the reciprocal.
                if (fd.MAD > 0) fieldTAM.Transform(1.0f / (fd.MAD / 100));

                total += fieldTAM;
            }

            return total;
        }

        /// <summary>
        /// Returns 1000 when no limit is found. In per-field mode it takes the smallest of the
        /// per-field answers. Otherwise it sums RAM_scheduled on d over all fields and subtracts
        /// every field's daily cir_data, one day at a time from d onward, until the sum is used up.
        /// Example: 10 scheduled and 4 a day leaves 6 after day d, 2 after d+1 and -2 after d+2,
        /// giving 2 days.
        /// </summary>
        public int GetDaysToNegativeRAM(DateTime d)
        {
            int n_days = 1000;


            // The project-wide flag is read on every call, so changing it switches the method
            // between the per-field walk and the pooled walk.
            if (SWAP_Project.self.RAM_is_calc_per_field)
            {
                foreach (FieldData fd in fieldList)
                     n_days = Math.Min(fd.GetDaysToNegativeRAM(d), n_days);
            }
            else
            {
                //Get the total scheduled for the demand
                float scheduled = 0;
                foreach (FieldData fd in fieldList)
                    scheduled += fd.RAM_scheduled[d];
                
                DateTime d2 = d.AddDays(-1.0);
                while (scheduled > 0 && (d.Year == d2.Year || d2 < d))
                {

                    d2 = d2.AddDays(1.0);
                    foreach (FieldData fd in fieldList)
                        scheduled -= fd.cir_data[d2];
                }
                TimeSpan l = d2 - d;
                n_days = l.Days;
            }
            return n_days;
        }

        /// <summary>
        /// After the base header, reads a line ending in '= n' with the period count. Each period
        /// then has a line whose last two tokens are the start and end years, a group-count line,
        /// and for each group a field-count line. Each field has a name/efficiency/soil line
        /// followed by an acreage line. Every line is removed from lineList as it is consumed, and
        /// a missing line throws.
        /// </summary>
        public override bool Import(List<string> lineList)
        {
            if (base.Import(lineList))
            {
                char[] separators = new char[] { ' ' };
                string line = lineList[0];
                lineList.RemoveAt(0);
                int len = line.Length;
                // The value starts two characters after '=', so in a line such as 'x = 2' the
                // parsed text is '2'.
                int pos = line.IndexOf('=') + 2;
                int nPeriods = int.Parse(line.Substring(pos, len - pos));
                for (int p = 0; p < nPeriods; p++)
                {
                    line = lineList[0];
                    lineList.RemoveAt(0);
                    string[] parts = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    len = parts.GetLength(0);
                    // Each period resets the whole demand period to its own year range, so a later
                    // period replaces the range of an earlier one.
                    SetPeriod(int.Parse(parts[len - 2]), int.Parse(parts[len - 1]));

                    line = lineList[0];
                    lineList.RemoveAt(0);
                    len = line.Length;
                    // LastIndexOf takes the count after the last '=' on the line.
                    pos = line.LastIndexOf('=') + 2;
                    int nGroups = int.Parse(line.Substring(pos, len - pos));
                    // Reset for every period, so each period's fields map onto fieldList again
                    // from index 0, reusing existing fields in order and appending any extras.
                    int fieldIdx = 0;
                    for (int g = 0; g < nGroups; g++)
                    {
                        line = lineList[0];
                        lineList.RemoveAt(0);
                        len = line.Length;
                        pos = line.LastIndexOf('=') + 2;
                        int nFields = int.Parse(line.Substring(pos, len - pos));
                        for (int f = 0; f < nFields; f++)
                        {
                            line = lineList[0];
                            lineList.RemoveAt(0);
                            parts = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                            FieldData fd = new FieldData();
                            // A new field takes parts[0] as both its name and its cropType, while
                            // an existing field only gets the name and keeps its crop. appEff is
                            // parsed with the current culture, unlike the invariant culture used
                            // for AWC in FieldData.
                            bool haveFields = fieldIdx < fieldList.Count;
                            if (haveFields) fd = fieldList[fieldIdx];
                            fd.SetPeriod(StartYear, EndYear);
                            fd.name = parts[0];
                            if (!haveFields) fd.cropType = parts[0];
                            fd.appEff = float.Parse(parts[1]);
                            fd.soilType = parts[2];

                            line = lineList[0];
                            lineList.RemoveAt(0);
                            parts = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                            // Reads NYears tokens from the acreage line in order; a line with
                            // fewer tokens throws IndexOutOfRangeException.
                            for (int y = 0; y < NYears; y++)
                                fd.acres[y][1] = float.Parse(parts[y]);

                            if (!haveFields) fieldList.Add(fd);
                            fieldIdx++;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        #endregion

        #region class FieldData

        /// <summary>
        /// One crop field: name, efficiency, soil AWC profile and four time series that share one
        /// period. Fields sort by cropType using String.Compare's culture-aware rules.
        /// </summary>
        [Serializable]
        public class FieldData : IComparable
        {
            #region IDSXml

            /// <summary>
            /// RAM_scheduled is not written; InitializeSchedule creates it afresh before a run.
            /// </summary>
            public void SaveState(IDSXmlTextWriter writer)
            {
                writer.WriteStartElement("FieldData");
                writer.SetElementVal("Name", name);
                writer.SetElementVal("AppEff", appEff);
                writer.SetElementVal("CropType", cropType);
                writer.SetElementVal("SoilType", soilType);
                // AWC is joined with commas in the invariant culture, so a decimal comma from
                // another culture cannot be confused with the separator.
                string awcText = awc[0].ToString(CultureInfo.InvariantCulture);
                for (int i = 1; i < 6; i++)
                    awcText += "," + awc[i].ToString(CultureInfo.InvariantCulture);
                writer.SetElementVal("AWC", awcText);
                acres.SaveState(writer);
                cir_data.SaveState(writer);
                RAM_max.SaveState(writer);
                writer.SetElementVal("MAD", MAD);
                writer.SetElementVal("hasGW", hasGW);
                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads a FieldData child and then deletes that node from the document, which is what
            /// lets Make be called repeatedly to walk through sibling fields.
            /// </summary>
            public bool LoadState(IDSXmlNav nav)
            {
                if (nav.MoveToChild("FieldData"))
                {
                    name = nav.GetElementVal("Name"); appEff = nav.GetElementValFloat("AppEff"); cropType = nav.GetElementVal("CropType");
                    soilType = nav.GetElementVal("SoilType");
                    string awcText = nav.GetElementVal("AWC");
                    string[] awcValues = awcText.Split(',');
                    // AWC must hold at least six comma-separated values; fewer throw
                    // IndexOutOfRangeException.
                    for (int i = 0; i < 6; i++)
                        awc[i] = float.Parse(awcValues[i], CultureInfo.InvariantCulture);
                    acres.LoadState(nav);
                    cir_data.LoadState(nav);
                    RAM_max.LoadState(nav);
                    MAD = nav.GetElementValFloat("MAD");
                    // A MAD of zero or less becomes 1, which keeps MAD/100 away from zero for the
                    // divisions in ProcessDemands.
                    if (MAD <= 0) MAD = 1;
                    // When GetElementValBool throws ArgumentNullException, hasGW falls back to
                    // false.
                    try { hasGW = nav.GetElementValBool("hasGW"); }
                    catch (ArgumentNullException) { hasGW = false; }
                    // DeleteSelf removes the element just read, so the next MoveToChild lands on
                    // the following FieldData.
                    nav.Nav.DeleteSelf(); return true;
                }
                return false;
            }

            #endregion

            #region Data

            /// <summary>
            /// The placeholder texts stay until Import, LoadState or AddCrop set real values.
            /// </summary>
            public string name = "<new field>";
            public float appEff = 0.5f;

            public string cropType = "<no crop type set>";
            public string soilType = "<no soil type set>";

            // 6 values for the soil's awc profile... this will expand/change in further versions,
            // for now this will be good enough.
            public float[] awc = new float[6];
            /// <summary>
            /// Splits fields into the two index spaces used by GetFieldFromSurface and
            /// GetFieldFromGW; only fields with false appear in the grid.
            /// </summary>
            public bool hasGW = false;

            /// <summary>
            /// acres is yearly, with its single value read as acres[y][1]; the other three series
            /// are daily and are read by year with a day slot, or by date.
            /// </summary>
            public TimeData acres = new TimeData(TimeData.TimeEnum.YEARLY, YearlyData.ItemAggEnum.AVERAGE);
            public TimeData cir_data = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
            public TimeData RAM_max = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            /// <summary>
            /// InitializeSchedule replaces this series, and ProcessDemands and IrrigateToMax write
            /// the next day's value into it; it is not saved.
            /// </summary>
            public TimeData RAM_scheduled = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);

            /// <summary>
            /// A percentage. CalcRAM sets it to 100 when given 0 or less, and LoadState raises
            /// non-positive values to 1; a new FieldData starts at 0.
            /// </summary>
            public float MAD;

            #endregion

            #region Constructors, Destructors

            public FieldData()
            {
                RAM_max.AggType = YearlyData.ItemAggEnum.TOTAL;
                cir_data.AggType = YearlyData.ItemAggEnum.AVERAGE;
            }

            #endregion

            #region Methods, Properties

            /// <summary>
            /// Only acres, cir_data and RAM_max are resized; RAM_scheduled keeps whatever period it
            /// already has.
            /// </summary>
            public void SetPeriod(int startYear, int endYear)
            {
                acres.SetPeriod(startYear, endYear);
                cir_data.SetPeriod(startYear, endYear);
                RAM_max.SetPeriod(startYear, endYear);
            }

            /// <summary>
            /// The forecast variant passes the mode, year list, multipliers and precision to each
            /// series, but acreage uses its own list, yearAcresList, so acreage can be projected
            /// from different years than CIR and RAM.
            /// </summary>
            public void SetPeriod(int startYear, int endYear, TimeData.ForecastEnum mode, List<int> yearlist, float[] pMult, int prec, List<int> yearAcresList)
            {
                cir_data.SetPeriod(startYear, endYear, mode, yearlist, pMult, prec);
                RAM_max.SetPeriod(startYear, endYear, mode, yearlist, pMult, prec);
                acres.SetPeriod(startYear, endYear, mode, yearAcresList, pMult, prec);
            }

            /// <summary>
            /// Projects the acreage alone, with no multipliers (null) and a precision of -1.
            /// </summary>
            public void SetPeriodAcres(int startYear, int endYear, TimeData.ForecastEnum mode, List<int> yearList)
            {
                acres.SetPeriod(startYear, endYear, mode, yearList, null, -1);
            }

            /// <summary>
            /// Fills RAM_max for each year from the soil profile and a root depth that follows the
            /// season: initdepth up to planting, a linear rise to maxdepth over fullcover days,
            /// then maxdepth until year end. Each day is AWC/12 × acres × MAD/100. Example: 3
            /// inches of AWC, 120 acres and a MAD of 50 give 3 / 12 × 120 × 0.5 = 15.
            /// </summary>
            public void CalcRAM(float initdepth, float maxdepth, float mad, int fullcover)
            {
                // Calculate the max RAM.
                // initdepth and maxdepth should be in FEET.
                MAD = mad > 0 ? mad : 100;
                // The argument is overwritten as well, so a non-positive mad uses 100 in the
                // formula too.
                mad = MAD;

                // First figure out the AWC profile.
                // Split by soil types, then by depth at 1.0 or 0.5 depth steps.

                for (int y = RAM_max.StartYear; y <= RAM_max.EndYear; y++)
                {
                    DateTime startDate, endDate;
                    // Planting is the first day with positive CIR; a year with no positive CIR
                    // keeps 1 January, so the root-growth phase starts right away.
                    GetSeasonDates(y, out startDate, out endDate);

                    // Initial part of the season.
                    float awc = CalcAWC(initdepth); // In inches
                    // The loop index is zero-based and the day slot is i + 1, so planting on day
                    // 10 fills slots 1 through 10 at the initial depth.
                    for (int i = 0; i < startDate.DayOfYear; i++)
                    { // In acre-inches
                        RAM_max[y][i + 1] = awc / 12 * acres[y][1] * (mad / 100);
                    }

                    // Summer - we have a linear extrapolation from the initial depth to the full depth.
                    float delta = (maxdepth - initdepth) / fullcover;
                    // Root growth fills slots DayOfYear + 1 through DayOfYear + fullcover.
                    // Example: initdepth 1, maxdepth 4 and fullcover 30 add 0.1 feet per day. With
                    // a fullcover of 0 this loop runs zero times.
                    for (int i = startDate.DayOfYear; i < (startDate.DayOfYear + fullcover); i++)
                    {
                        float depth = initdepth + ((float)(i - startDate.DayOfYear) * delta);
                        awc = CalcAWC(depth);
                        RAM_max[y][i + 1] = awc / 12 * acres[y][1] * (mad / 100);
                    }

                    // Winter - we just assume the roots reach their full depth instantly and will stay there.
                    awc = CalcAWC(maxdepth);
                    // The last slot is bounded by the year length, which is 366 in leap years and
                    // 365 otherwise.
                    int ndays = (DateTime.IsLeapYear(y) ? 366 : 365);
                    for (int i = startDate.DayOfYear + fullcover; i < ndays; i++)
                        RAM_max[y][i + 1] = awc / 12 * acres[y][1] * (mad / 100);
                }
            }

            // Calculates the total AWC from the awc profile to the given depth.
            // This is put in inches.
            float CalcAWC(float depth_feet)
            {
                // Adds awc[i] for each whole foot, then a share of the next foot. Example: awc
                // beginning {2, 1.5} at a depth of 1.5 gives 2 + 1.5 × 0.5 = 2.75. A depth beyond
                // six feet reads past the end of the array and throws.
                float awc = 0;

                // Whole steps.
                for (int i = 0; i < (int)depth_feet; i++)
                    awc += this.awc[i];

                // Fraction step.
                if (depth_feet > (int)depth_feet)
                    awc += this.awc[(int)Math.Ceiling(depth_feet) - 1] * (depth_feet - (int)depth_feet);

                return awc;
            }

            /// <summary>
            /// Starting on d, subtracts each day's cir_data from the RAM_scheduled on d until it
            /// reaches zero or the walk leaves d's year, and counts the days stepped, including the
            /// day it crossed. Example: 10 scheduled and 4 a day gives 6, 2 and then -2, so the
            /// result is 3. Returns 1000 when RAM_max on d is not positive and 0 when nothing is
            /// scheduled.
            /// </summary>
            public int GetDaysToNegativeRAM(DateTime d)
            {
                int n_days = 1000; // unknown date, assumed to be for a while
                if (RAM_max[d] > 0)
                {
                    float scheduled = RAM_scheduled[d];
                    DateTime d2 = d;
                    while (scheduled > 0 && d.Year == d2.Year)
                    {
                        scheduled -= cir_data[d2];
                        d2 = d2.AddDays(1.0);
                    }
                    TimeSpan t = d2 - d;
                    n_days = t.Days;
                }
                return n_days;
            }

            /// <summary>
            /// Advances one day. Today's demand is taken out of RAM_scheduled and the result is
            /// written to tomorrow. When demand exceeds what is scheduled, the leftover part is
            /// scaled by a curtailment factor based on how depleted the profile is. Tomorrow's
            /// value is then floored at RAM_max[next] minus the full profile.
            /// </summary>
            public void ProcessDemands(DateTime d, bool ignoreDemands)
            {
                // On days where RAM_max is zero or less, for example with no acreage, tomorrow's
                // value is left unchanged.
                if (RAM_max[d] <= 0) return;

                float demand = cir_data[d] < 0 || ignoreDemands ? 0 : cir_data[d];
                float ram = RAM_scheduled[d];
                // The full profile before the MAD fraction is RAM_max / (MAD/100); for example, a
                // RAM_max of 15 with a MAD of 50 gives 30.
                float ram_max = RAM_max[d] / (MAD / 100);

                if (ram - demand < 0)
                {
                    if (ram > 0)
                    {
                        demand = demand - ram;
                        ram = 0;
                    }

                    // Example with RAM_max 15, full profile 30 and MAD 50: at ram 0, ram_av is 15
                    // and curtailment is (30 - 15) / (0.5 × 30) = 1, so all of the leftover demand
                    // is taken. At ram -6, ram_av is 21 and the factor is 0.6. Once ram_av reaches
                    // the full profile, the factor is 0 and no more is taken.
                    float ram_av = RAM_max[d] - ram;
                    float curtailment = 0;
                    if (ram_av < ram_max)
                        curtailment = (ram_max - ram_av) / ((1 - (MAD / 100)) * ram_max);

                    demand = curtailment * demand;
                }

                DateTime next = d.AddDays(1.0);
                // Tomorrow's value is today's scheduled amount minus the demand met, so it can go
                // below zero once the MAD reserve is being drawn down.
                RAM_scheduled[next] = ram - demand;

                if (ram_max - (RAM_max[next] - RAM_scheduled[next]) < 0)
                    RAM_scheduled[next] = RAM_max[next] - ram_max;
            }

            /// <summary>
            /// Sets tomorrow to the full RAM_max for that day; today's value is left as it is.
            /// </summary>
            public void IrrigateToMax(DateTime d)
            {
                DateTime next = d.AddDays(1.0);
                RAM_scheduled[next] = RAM_max[next];
            }

            /// <summary>
            /// Seeds only the [1, 1] slot of each year, as a fraction of RAM_max in that slot; a
            /// year whose RAM_max there is zero or less starts at 0.
            /// </summary>
            public void SetStartingRAM(float startingRamFrac, int startYear, int endYear)
            {
                for (int y = startYear; y <= endYear; y++)
                {
                    RAM_scheduled[y][1, 1] = RAM_max[y][1, 1] > 0 ? RAM_max[y][1, 1] * startingRamFrac : 0;
                }
            }

            /// <summary>
            /// Copies the single yearly acreage value; both years have to lie inside the acres
            /// period.
            /// </summary>
            public void CopyAcreageToYear(int sourceYear, int targetYear)
            {
                this.acres[targetYear][1] = this.acres[sourceYear][1];
            }

            #endregion

            #region Static Methods

            /// <summary>
            /// Returns null when no FieldData child is found, and that null is what ends the
            /// loading loops.
            /// </summary>
            public static FieldData Make(IDSXmlNav nav)
            {
                FieldData fd = new FieldData();
                if (fd.LoadState(nav)) return fd;
                return null;
            }

            #endregion

            #region ICloneable Members

            /// <summary>
            /// Casts obj to FieldData, so any other type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return String.Compare(cropType, ((FieldData)obj).cropType);
            }

            /// <summary>
            /// Planting is the first day slot with positive CIR and harvest the last one, each
            /// added as days to 1 January. Example: positive values in slots 100 to 250 give day
            /// 100 and day 250. Both stay at 1 January when no slot is positive, and the method
            /// returns true in every case.
            /// </summary>
            public bool GetSeasonDates(int year, out DateTime plantingDate, out DateTime harvestDate)
            {
                plantingDate = new DateTime(year, 1, 1);
                harvestDate = new DateTime(year, 1, 1);
                YearlyData yd = cir_data[year];
                for (int i = 0; i < yd.Size; i++)
                {
                    if (yd[i + 1] > 0)
                    {
                        plantingDate = plantingDate.AddDays(i);
                        break;
                    }
                }
                for (int i = yd.Size - 1; i >= 0; i--)
                {
                    if (yd[i + 1] > 0)
                    {
                        harvestDate = harvestDate.AddDays(i);
                        break;
                    }
                }

                return true;
            }
            #endregion
        }

        #endregion

        #region IObjectGridData Members
        /// <summary>
        /// Renames the crop on every field whose cropType matches original_name exactly; the list
        /// is not re-sorted afterwards.
        /// </summary>
        internal void ChangeCrop(string original_name, string new_name)
        {
            List<FieldData> flds = fieldList.FindAll(delegate(FieldData fd) { return fd.cropType == original_name; });
            foreach (FieldData fd in flds)
            {
                fd.cropType = new_name;
            }
        }

        #endregion

        #region Scheduling

        /// <summary>
        /// Replaces each field's RAM_scheduled with a zero-filled series over the given years and
        /// then seeds the start of each year. Because the seed reads RAM_max, CalcRAM must run
        /// first for the seeds to be nonzero.
        /// </summary>
        public void InitializeSchedule(float startingRamFrac, int startYear, int endYear)
        {
            foreach (FieldData fd in fieldList)
            {
                fd.RAM_scheduled = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                fd.RAM_scheduled.SetPeriod(startYear, endYear);
                fd.RAM_scheduled.Fill(0, startYear, endYear, false);
                fd.SetStartingRAM(startingRamFrac, startYear, endYear);
            }
        }

        #endregion

        #region IGridData Members

        /// <summary>
        /// A grid add appends a field with hasGW false, zero acres in every year and a placeholder
        /// crop name.
        /// </summary>
        public void Add()
        {
            AddCrop("new crop", 0, false);
        }

        /// <summary>
        /// The row maps to the row-th field with hasGW false. Column 0 returns cropType, and column
        /// c returns acres[c - 1][1]. Rows at or past RowCount return null.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            if (irow >= this.RowCount) return null;
            int ifield = GetFieldFromSurface(irow);

            // hard coded column 0 as the crop type.
            if (icol == 0) return fieldList[ifield].cropType;
            else return fieldList[ifield].acres[icol - 1][1];
        }

        /// <summary>
        /// Numeric values are checked against GetMinValue, which is 0 for number columns, and
        /// GetMaxValue, which is null, so there is no upper check. A value below 0 raises an
        /// EditError that carries the old value. Column 0 takes the value cast to string; other
        /// columns need a value that GetDoubleVal turns into a number, otherwise false is returned.
        /// </summary>
        public bool SetValue(int irow, int icol, object val)
        {
            int ifield = GetFieldFromSurface(irow);

            float? v = (float?)ObjectConversions.GetDoubleVal(val);
            if (v != null)
            {
                float? minval = (float?)ObjectConversions.GetDoubleVal(GetMinValue(icol));
                float? maxval = (float?)ObjectConversions.GetDoubleVal(GetMaxValue(icol));
                if (minval != null) if (v < minval) throw new IDSBaseGrid.EditError(
                    irow, icol, val, GetValue(irow, icol), "Must be > 0");
                if (maxval != null) if (v > maxval) throw new IDSBaseGrid.EditError(
                    irow, icol, val, GetValue(irow, icol), "Must be between 0 and 1");
            }

            // Column 0 is the crop type. All other columns are values. The row represents the 
            // field in fieldlist.
            if (icol == 0)
                if (val != null) fieldList[ifield].cropType = (string)val;
                else return false;
            else if (v != null) fieldList[ifield].acres[icol - 1][1] = (float)v;
            else return false;

            return true;
        }

        /// <summary>
        /// Counts only fields with hasGW false, so those with true never get a grid row.
        /// </summary>
        public int RowCount
        {
            get
            {
                int cnt = 0;
                fieldList.ForEach(delegate(FieldData fd) { if (!fd.hasGW) cnt++; });
                return cnt;
            }
        }

        /// <summary>
        /// One crop column plus one column per year, or only the crop column when no period is set.
        /// Example: 2000 to 2004 gives 6 columns.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                if (this.StartYear > 0)
                {
                    int nyears = this.EndYear - StartYear + 1;
                    return nyears + 1;
                }

                return 1;
            }
        }

        /// <summary>
        /// With a StartYear of 2000, column 3 is labelled '2002 Acres'.
        /// </summary>
        public string GetColumnName(int c)
        {
            if (c == 0) return "Crop";
            else return (c - 1 + StartYear).ToString() + " Acres";
        }

        /// <summary>
        /// Only the crop column offers choices, and they come from the project's crop names.
        /// </summary>
        public object[] GetDataChoices(int c)
        {
            if (c == 0) return SWAP_Project.self.cropData.GetCropNames().ToArray();
            return null;
        }

        /// <summary>
        /// Number columns have a floor of 0; the crop column has none.
        /// </summary>
        public object GetMinValue(int c)
        {
            if (GetDataType(c) != typeof(string)) return 0;
            else return null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        /// <summary>
        /// Rows are labelled starting from 1.
        /// </summary>
        public object GetRowName(int r)
        {
            return (r + 1).ToString();
        }

        public Type GetDataType(int c)
        {
            if (c == 0) return typeof(string);
            else return typeof(float);
        }

        public string GetHeaderRowName()
        {
            return "";
        }

        /// <summary>
        /// The row is mapped through GetFieldFromSurface, so deleting row 1 removes the second
        /// field with hasGW false, which is not necessarily fieldList[1].
        /// </summary>
        public bool DeleteRow(int r)
        {
            if (r < RowCount && r >= 0)
            {
                fieldList.RemoveAt(GetFieldFromSurface(r));
                return true;
            }
            return false;
        }

        /// <summary>
        /// There is no per-cell styling: every Changes flag is false, and colours and fonts are
        /// fixed.
        /// </summary>
        public bool ChangesFGColor
        {
            get { return false; }
        }

        public Color GetFGColor(int r, int c)
        {
            return Color.Black;
        }

        public bool ChangesBGColor
        {
            get { return false; }
        }

        public Color GetBGColor(int r, int c)
        {
            return Color.White;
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

        #region Simulator Methods

        /// <summary>
        /// Runs each field's daily step in list order; the fields do not affect one another.
        /// </summary>
        public void ProcessDemands(DateTime d, bool ignoreDemands)
        {
            foreach (FieldData fd in fieldList)
                fd.ProcessDemands(d, ignoreDemands);
        }

        public void IrrigateToMax(DateTime d)
        {
            foreach (FieldData fd in fieldList)
                fd.IrrigateToMax(d);
        }

        /// <summary>
        /// Sums RAM_scheduled on d over every field, including those with hasGW true.
        /// </summary>
        public float GetRAM_Scheduled(DateTime d)
        {
            float sum = 0;
            foreach (FieldData fd in fieldList)
                sum += fd.RAM_scheduled[d];

            return sum;
        }

        #endregion

        #region Calculation Methods. Will likely change this later.

        /// <summary>
        /// -1 updates every field.
        /// </summary>
        public List<String> UpdateCIR(ICIR et_db, CropData cropData)
        {
            return this.UpdateCIR(et_db, cropData, -1);
        }

        /// <summary>
        /// Zeroes the selected fields' cir_data, then stops with an issue if no location has
        /// positive weight and a name in et_db.Locations. Otherwise it adds weighted precip, then
        /// for each field adds location CIR with the weight times stressFactor. Years whose found
        /// weights sum below 1 are rescaled. It then subtracts precip, scales by acres/12 and
        /// rebuilds RAM_max. Returns issue messages, and an empty list when there are none.
        /// </summary>
        public List<String> UpdateCIR(ICIR et_db, CropData cropData, int ifield)
        {
            //this class used to use an ET DB, but it is connected via the ICIR interface.
            //all is limited to entries in THIS DB, but the other methods are available
            List<string> issues = new List<string>();
            List<string> locs = et_db.Locations;

            // Both years must be positive; otherwise nothing changes and the empty list is
            // returned.
            if (StartYear > 0 && EndYear > 0)
            {
                // Precip is rebuilt for the whole demand, even when only one field is being
                // updated.
                precipTD = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
                precipTD.SetPeriod(StartYear, EndYear);

                // Clear out any old CIRs.
                float[] locWeight = null;
                FieldData field;
                for (int i = 0; i < this.fieldList.Count; i++)
                    if (ifield < 0 || ifield == i)
                    {
                        field = fieldList[i];
                        field.cir_data.Fill(0f, field.cir_data.StartYear, field.cir_data.EndYear, false);
                    }


                // Check to see if we have any live sources.
                bool atleast_one_known_source = false;
                // Name matching here is case-sensitive through Contains, whereas the per-field
                // check further down ignores case.
                foreach (DemandLocationData.LocationItem source1 in Locations.locationList) { if (source1.weight > 0 && locs.Contains(source1.name)) { atleast_one_known_source = true; break; } }

                if (!atleast_one_known_source)
                {
                    issues.Add("Demand " + name + " has no live CIR sources.");
                    return issues;
                }

                // Calculate the weighted average precip for all the locations.
                if (et_db != null)
                {
                    // First, see how weights shake out for this demand.
                    locWeight = new float[this.EndYear - this.StartYear + 1];
                    bool[] valsFound;

                    foreach (DemandLocationData.LocationItem source in Locations.locationList)
                    {
                        if (source.weight > 0)
                        {
                            // count valsfound for this precip source
                            TimeData precip = et_db.LoadPrecip(source.name, et_db.sourceType, source.weight, precipTD.StartYear, precipTD.EndYear, out valsFound);
                            if (precip != null)
                            {
                                precip.Fill(0, precip.StartYear, precip.EndYear, true);
                                precipTD += precip;

                                for (int y = 0; y < precipTD.EndYear - precipTD.StartYear + 1; y++)
                                {
                                    // valsFound marks the years in which this location had data,
                                    // and locWeight collects the weight of such locations for each
                                    // year.
                                    if (valsFound[y]) locWeight[y] += source.weight;
                                }
                            }
                        }
                    }

                    // Years whose found weights sum to more than 0 but less than 1 are multiplied
                    // by 1/weight, so a location missing data does not shrink the mix. Example:
                    // with weights 0.6 and 0.4, where only the first has data in a year, that year
                    // is multiplied by 1/0.6. Sums of 0 or of 1 and above are left as they are.
                    for (int i = 0; i < precipTD.EndYear - precipTD.StartYear + 1; i++) // precip is in 'per acre' units
                    {
                        if (locWeight[i] > 0 && locWeight[i] < 1)
                            precipTD.Transform(i, 1 / locWeight[i]);
                    }

                    for (int i = 0; i < fieldList.Count; i++)
                    {
                        FieldData fd;
                        if (ifield < 0 || ifield == i)
                        {
                            fd = fieldList[i];
                            CropData.CropItem cropItem = cropData.cropList.Find(delegate(CropData.CropItem c) { return c.name == fd.cropType; });
                            // stressFactor multiplies each location's weight when CIR is loaded; a
                            // crop that is not found skips CIR and RAM and is reported instead.
                            float stressFactor = cropItem == null ? 1.0f : cropItem.stressFactor;
                            if (cropItem != null)
                            {
                                bool didnt_add_cir = true;
                                // Reset the weights since those might have changed due to precip.
                                locWeight = new float[fd.cir_data.EndYear - fd.cir_data.StartYear + 1];
                                foreach (DemandLocationData.LocationItem locData in Locations.locationList)
                                {
                                    if (locData.weight <= 0)
                                        continue;

                                    // first make sure this location can be found
                                    if (et_db.Locations.Find(delegate(String loc) { return loc.ToLower() == locData.name.ToLower(); }) != null)
                                    {
                                        bool[] valsFoundList = null;
                                        // A CropException from LoadTimeData skips this location,
                                        // and the loop moves on to the next one.
                                        try
                                        {
                                            TimeData cir;
                                            cir = et_db.LoadTimeData(locData.name, locData.weight * stressFactor, fd.cropType, fd.cir_data.StartYear, fd.cir_data.EndYear, out valsFoundList);

                                            if (cir != null)
                                            {
                                                cir.Fill(0, cir.StartYear, cir.EndYear, true);
                                                fd.cir_data += cir;
                                                didnt_add_cir = false;

                                                for (int y = 0; y < fd.cir_data.EndYear - fd.cir_data.StartYear + 1; y++)
                                                {
                                                    if (valsFoundList[y])
                                                        locWeight[y] += locData.weight;
                                                }
                                            }
                                        }
                                        catch (CropException)
                                        {
                                        }
                                    }
                                }

                                // The same rescaling as for precip, applied per year with this
                                // field's own collected weights.
                                for (int y = 0; y < fd.cir_data.EndYear - fd.cir_data.StartYear + 1; y++)
                                {
                                    if (locWeight[y] > 0 && locWeight[y] < 1)
                                        fd.cir_data.Transform(y, 1 / locWeight[y]);
                                }

                                // When no location supplied CIR and the demand has location
                                // entries, one missing-crop message naming this demand is added,
                                // only if there is a year with acreage; duplicate messages are not
                                // repeated.
                                if (didnt_add_cir && Locations.locationList.Count > 0) // don't record problem on demands with no location data
                                {
                                    for (int i2 = fd.cir_data.StartYear; i2 <= fd.cir_data.EndYear; i2++)
                                    {
                                        if (fd.acres[i2][1] > 0)
                                        {
                                            string cir_msg = null;
                                            TimeData cir = et_db.LoadTimeData(null, stressFactor, fd.cropType, fd.cir_data.StartYear, fd.cir_data.EndYear);
                                            cir_msg = "Can't find crop " + fd.cropType + " in database for demand " + this.name;

                                            if (String.IsNullOrEmpty(cir_msg))
                                                break;

                                            if (issues.IndexOf(cir_msg) < 0)
                                                issues.Add(cir_msg);
                                            break;
                                        }
                                    }
                                }

                                // Only fields that received CIR are converted to net values:
                                // precip is subtracted from the depth, which is then multiplied by
                                // acres/12. Example: 3 inches net on 240 acres becomes 60.
                                if (!didnt_add_cir)
                                    for (int i1 = fd.cir_data.StartYear; i1 <= fd.cir_data.EndYear; i1++)
                                    {
                                        fd.cir_data[i1] = fd.cir_data[i1] - precipTD[i1];
                                        fd.cir_data[i1].Transform(fd.acres[i1][1] / 12);
                                    }

                            }
                            else
                            {
                                string message = "Can't find crop " + fd.cropType + " in database";
                                if (issues.IndexOf(message) < 0)
                                    issues.Add(message);
                            }

                            // RAM_max is rebuilt for every crop that was found, even when no CIR
                            // was added, and its season dates come from the cir_data just built.
                            if (cropItem != null) fd.CalcRAM(cropItem.initdepth, cropItem.maxdepth, cropItem.mad, cropItem.fullcover);
                        }
                    }
                }
            }

            return issues;
        }

        //If we're reading in an old project, we have to call this whenever Crop data changes
        //This is also called in CropData.GetCropItemFor()
        public List<string> UpdateRAM(CropData cropData)
        {
            // Recomputes RAM_max for every field whose cropType names a crop in cropData; fields
            // without a match keep their old RAM_max. The returned list is always empty.
            List<String> issues = new List<string>();

            CropData.CropItem cropItem;
            Predicate<CropData.CropItem> pred;
            foreach (FieldData fd in fieldList)
            {
                List<CropData.CropItem> cropList = cropData.cropList;
                pred = delegate(CropData.CropItem c) { return c.name == fd.cropType; };
                cropItem = cropList.Find(pred);
                if (cropItem != null)
                    fd.CalcRAM(cropItem.initdepth, cropItem.maxdepth, cropItem.mad, cropItem.fullcover);
            }

            return issues;
        }

        #endregion

        #region Other public methods

        /// <summary>
        /// Adds this demand's own name as a location with weight 1 and the given source, replacing
        /// any entry of that name, and runs UpdateCIR only when the database has ET for it. The
        /// location entry stays even when the method returns false.
        /// </summary>
        public bool AddCIR_Source(ICIR cirDB, CropData cropData, string source)
        {
            AddLocation(this.name, 1f, source);
            if (cirDB.LocationHasET(this.name)) // no need to add it if it is already there
            {
                UpdateCIR(cirDB, cropData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the same acreage for every year of the current period.
        /// </summary>
        public FieldData AddCrop(string crop, float acres, bool hasGW)
        {
            FieldData fd = new FieldData();
            fd.hasGW = hasGW;
            fd.cropType = crop;
            fd.SetPeriod(StartYear, EndYear);
            for (int y = StartYear; y <= EndYear; y++)
                fd.acres[y][1] = acres;
            this.fieldList.Add(fd);
            return fd;
        }

        /// <summary>
        /// Sets the acreage for one year only, while the other years keep what SetPeriod gave them;
        /// hasGW stays false.
        /// </summary>
        public FieldData AddCrop(string crop, int year, float acres)
        {
            FieldData fd = new FieldData();
            fd.cropType = crop;
            fd.SetPeriod(StartYear, EndYear);
            fd.acres[year][1] = acres;
            this.fieldList.Add(fd);
            return fd;
        }

        /// <summary>
        /// The sum runs over all fields and all years together, so CIR in any one field makes the
        /// result false; an empty field list also returns false.
        /// </summary>
        public bool HasNoConsumption(int startyear, int endyear)
        {
            if (fieldList.Count > 0)
            {
                float totalyearly = 0;
                bool hasAcreage = false;
                for (int year = startyear; year <= endyear; year++)
                    foreach (FieldData fd in fieldList)
                    {
                        // hasAcreage is true when any field has acreage in the range. The result is
                        // true only when there is acreage but almost no crop water demand.
                        if (fd.acres[year][1] > 0) hasAcreage = true;
                        totalyearly += fd.cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, year);
                    }
                return (hasAcreage && totalyearly <= 0.000001);
            }

            return false;
        }

        /// <summary>
        /// The same test as the range form of HasNoConsumption but over RAM_max; with no fields,
        /// hasAcreage stays false and the result is false.
        /// </summary>
        public bool HasNoRAM(int startyear, int endyear)
        {
            float totalyearly = 0;
            bool hasAcreage = false;
            for (int year = startyear; year <= endyear; year++)
                foreach (FieldData fd in fieldList)
                {
                    if (fd.acres[year][1] > 0) hasAcreage = true;
                    totalyearly += fd.RAM_max.GetValueDate(TimeData.YearTypeEnum.CALENDAR, year);
                }

            return (hasAcreage && totalyearly <= 0.000001);
        }

        /// <summary>
        /// Checks each field and year separately: returns true as soon as one year with acreage has
        /// yearly CIR below 0.0001.
        /// </summary>
        public bool HasNoConsumption()
        {
            foreach (FieldData fd in fieldList)
            {
                for (int year = fd.acres.StartYear; year <= fd.acres.EndYear; year++)
                {
                    if (fd.acres[year][1] > 0)
                    {
                        float yearlyCIR = fd.cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, year);
                        if (yearlyCIR < 0.0001) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks each field and year separately, like HasNoConsumption, but over RAM_max.
        /// </summary>
        public bool HasNoRAM()
        {
            foreach (FieldData fd in fieldList)
            {
                for (int year = fd.acres.StartYear; year <= fd.acres.EndYear; year++)
                {
                    if (fd.acres[year][1] > 0)
                    {
                        float yearlyRAM = fd.RAM_max.GetValueDate(TimeData.YearTypeEnum.CALENDAR, year);
                        if (yearlyRAM < 0.0001) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Writes a tab-separated table with a header row of years and one row per field; years
        /// before the field's acreage period get empty cells, and years inside it print the value.
        /// </summary>
        public void WriteAcreageReport(StreamWriter wr, int startyear, int endyear)
        {
            wr.WriteLine(name);
            wr.Write("Crop"); for (int y = startyear; y <= endyear; y++) wr.Write("\t" + y.ToString()); wr.WriteLine();
            foreach (FieldData fd in fieldList)
            {
                wr.Write(fd.cropType);
                if (startyear < fd.acres.StartYear)
                    for (int y = startyear; y < fd.acres.StartYear; y++)
                        wr.Write("\t");

                for (int y = startyear; y <= endyear; y++)
                    if (y >= fd.acres.StartYear && y <= fd.acres.EndYear)
                        wr.Write("\t" + fd.acres[y][1].ToString());

                if (EndYear > fd.acres.EndYear)
                    for (int y = endyear + 1; y <= fd.acres.EndYear; y++)
                        wr.Write("\t");

                wr.WriteLine();
            }
            wr.WriteLine();
        }

        /// <summary>
        /// Reports only the first field's six AWC values, or 'None' when there are no fields.
        /// </summary>
        public void WriteSoilReport(StreamWriter wr)
        {
            wr.WriteLine(name);
            wr.Write("AWC Depth (inches/foot)");
            for (int y = 1; y <= 6; y++) wr.Write("\t" + y.ToString()); wr.WriteLine();
            if (fieldList.Count > 0)
                for (int depth = 0; depth < 6; depth++)
                    wr.Write("\t" + fieldList[0].awc[depth]);
            else
                wr.Write("\tNone");
            wr.WriteLine();
        }

        /// <summary>
        /// For each field matching crop, where an empty crop matches all, writes either the yearly
        /// CIR or the chosen months. In ET mode, precip scaled by the field's acres/12 is added
        /// back, and it is zeroed in years with no CIR. When acreage is above zero, Inches divides
        /// by acres and multiplies by 12, Millimeters also by 25.4, and AcFt is written as stored.
        /// </summary>
        public void WriteCropReport(StreamWriter wr, SWAP_Project.CIRMode mode, DemandData.Units units, string crop, int startyear, int endyear, int startmon, int endmon, bool monthly)
        {
            wr.WriteLine(name);
            foreach (FieldData fd in fieldList)
                if (String.IsNullOrEmpty(crop) || fd.cropType == crop)
                {
                    wr.Write(fd.cropType);
                    if (monthly)
                        for (int m = startmon; m <= endmon; m++)
                            wr.Write("\t" + m.ToString());
                    wr.WriteLine();

                    TimeData precip = null;
                    if (mode == SWAP_Project.CIRMode.ET)
                    {
                        precip = precipTD.Clone() as TimeData;
                        for (int y = startyear; y <= endyear; y++)
                        {
                            if (fd.cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, y) > 0)
                                precip.Transform(y, fd.acres[y][1] / 12);
                            else
                                precip.Transform(y, 0f);
                        }
                    }

                    for (int i = startyear; i <= endyear; i++)
                    {
                        wr.Write(i.ToString());
                        // Years outside the field's acreage period print only the year number.
                        if (i >= fd.acres.StartYear && i <= fd.acres.EndYear)
                        {
                            float v = 0;
                            if (monthly)
                            {
                                for (int m = startmon; m <= endmon; m++)
                                {
                                    v = fd.cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, i, m);
                                    if (mode == SWAP_Project.CIRMode.ET)
                                    {
                                        v += precip.GetValueDate(TimeData.YearTypeEnum.CALENDAR, i, m);
                                    }

                                    if (fd.acres[i][1] > 0)
                                    {
                                        if (units == Units.Inches) v = v / fd.acres[i][1] * 12;
                                        else if (units == Units.Millimeters) v = v / fd.acres[i][1] * 12 * 25.4f;
                                    }

                                    wr.Write("\t" + v.ToString());
                                }
                            }
                            else
                            {
                                v = fd.cir_data.GetValueDate(TimeData.YearTypeEnum.CALENDAR, i);
                                if (mode == SWAP_Project.CIRMode.ET)
                                    v += precip.GetValueDate(TimeData.YearTypeEnum.CALENDAR, i);
                                if (fd.acres[i][1] > 0)
                                {
                                    if (units == Units.Inches) v = v / fd.acres[i][1] * 12;
                                    else if (units == Units.Millimeters) v = v / fd.acres[i][1] * 12 * 25.4f;
                                }
                                wr.Write("\t" + v.ToString());
                            }
                        }
                        wr.WriteLine();
                    }
                }
            wr.WriteLine();
        }

        /// <summary>
        /// Each field is first cut back to end the year before start_year and then extended to
        /// end_year by the forecast mode, with separate year lists for acreage and for CIR and RAM.
        /// </summary>
        internal void ProjectData(TimeData.ForecastEnum mode, List<int> yearlist, int start_year, int end_year, List<int> yearAcresList)
        {
            // First make sure the initial time end end year are still sane.
            // (just so we can deal with years already in the data file)
            foreach (FieldData fd in fieldList)
            {
                fd.SetPeriod(fd.acres.StartYear, start_year - 1);
                fd.SetPeriod(fd.acres.StartYear, end_year, mode, yearlist, null, -1, yearAcresList);
            }
        }

        /// <summary>
        /// For each field with a known crop, returns the crop's maxdepth and its acreage share.
        /// Example: 30 and 90 acres give shares of 0.25 and 0.75. When all weights are zero, both
        /// lists are emptied.
        /// </summary>
        public void GetCropDepthAndWeightedAvg(CropData cropData, out List<float> cropDepths, out List<float> cropFrac)
        {
            /* Code sturcture slightly modified from UpdateRAM */
            cropDepths = new List<float>();
            cropFrac = new List<float>();
            //this is assuming there's only one frame
            CropData.CropItem cropItem;
            Predicate<CropData.CropItem> pred;

            foreach (FieldData fd in fieldList)
            {
                List<CropData.CropItem> cropList = cropData.cropList;
                pred = delegate(CropData.CropItem c) { return c.name == fd.cropType; };
                cropItem = cropList.Find(pred);
                if (cropItem == null) continue;
                cropDepths.Add(cropItem.maxdepth);
                // The first year's acreage is read as the weight. A crop type not found in
                // cropData is skipped.
                cropFrac.Add(fd.acres[0][1]);
            }

            //total the weight total.
            float cropFrac_total = 0;
            foreach (float frac in cropFrac)
            {
                cropFrac_total += frac;
            }
            //if it's not zero, then we can normalize the weights.
            if (cropFrac_total > 0)
                for (int c = 0; c < cropFrac.Count; c++)
                {
                    cropFrac[c] = cropFrac[c] / cropFrac_total;
                }
            else
            {
                //Well, if it wasn't nonzero, then we don't have any fraction data,
                //so there's no point in storing the actual numbers...?
                //To the first one looking at this codeblock, if you have anything that you
                //that the output file should give you in this case, it should probably be added here.
                cropDepths.Clear();
                cropFrac.Clear();
            }
        }

        /// <summary>
        /// Reads each field's RAM_max on 15 July of the given year, spreads it over days and
        /// applies the conversions shown; fields with no RAM_max, or a days value of zero or less,
        /// add nothing.
        /// </summary>
        public float CalcMinFlow(int year, float days)
        {
            DateTime d = new DateTime(year, 7, 15);
            float total = 0;

            foreach (FieldData fd in fieldList)
            {
                float ram_max = fd.RAM_max[d];
                // Calculate max flow rate that ensures enough flow to fill largest possible RAM over the season

                if ((days > 0) && (ram_max > 0))
                {
                    float ram_max_per_day = ram_max / days;
                    float ram_max_cfs_per_day = ram_max_per_day / 60 / 60 / 24; // Convert acre-inches to cfs
                    float ram_max_cfs_per_foot = ram_max_cfs_per_day * 43560; // Convert cfs to cfs per foot
                    total += ram_max_cfs_per_foot;
                }
            }

            return total;
        }

        /// <summary>
        /// Uses EndYear and includes all crops.
        /// </summary>
        public float GetAcreage()
        {
            return GetAcreage(this.EndYear, null);
        }

        /// <summary>
        /// The match is a substring test of the lowercased cropType against crop_name as given, so
        /// crop_name must itself be lowercase to match. Example: 'corn' matches 'Sweet Corn', but
        /// 'Corn' matches nothing.
        /// </summary>
        public float GetAcreage(int year, string crop_name)
        {
            float total = 0;
            foreach (FieldData fd in fieldList)
            {
                if (String.IsNullOrEmpty(crop_name) || fd.cropType.ToLower().IndexOf(crop_name) >= 0)
                {
                    total += fd.acres[year][1];
                }
            }

            return total;
        }

        /// <summary>
        /// Widens the period first when targetYear lies outside it, so the target slot exists;
        /// sourceYear must already lie inside the period.
        /// </summary>
        internal void CopyAcreageToYear(int sourceYear, int targetYear)
        {
            if (targetYear < StartYear) this.SetPeriod(targetYear, EndYear);
            else if (targetYear > EndYear) this.SetPeriod(StartYear, targetYear);
            foreach (FieldData fd in fieldList)
                fd.CopyAcreageToYear(sourceYear, targetYear);
        }

        /// <summary>
        /// True when any field has hasGW set.
        /// </summary>
        internal bool HasGW()
        {
            for (int i = 0; i < fieldList.Count; i++)
            {
                FieldData fd = fieldList[i];
                if (fd.hasGW)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Unit Enumeration

        /// <summary>
        /// Unit choice for totals and reports; GetPrecip multiplies by acreage for AcFt, while the
        /// CIR and RAM totals divide by acreage for Inches and Millimeters.
        /// </summary>
        public enum Units { AcFt, Inches, Millimeters };

        #endregion
    }
}
