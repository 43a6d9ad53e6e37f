using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Globalization;

namespace IDS
{
   // Defines time series data for any given year.
   [Serializable]
   public class YearlyData : ICloneable
    {
        // This enum describes how data will be aggregated if the time mode is changed.  It also describes how items will be assigned to an aggregate list.
        public enum ItemAggEnum {
            AVERAGE = 0,   // values are averaged
            TOTAL,         // values are divided or added appropriately
            LAST_VAL       // only the last value is used
        }

        // The actual data
        private List<float> data = new List<float>();
        public List<float> Data
        {
            get { return data; }
        }

        // For aggregating data if the time mode is changed.
        private ItemAggEnum aggType;
        public ItemAggEnum AggType
        {
            get { return aggType; }
            set { aggType = value; }
        }

        // This value will be used for days that do not have data.
        public static float NoData = -9999;

        // Set the time mode of the data and expand/contract the data to the right size.
        // If the time mode is changed, we must recalculate the amounts.	
        //
        // Fixed a potential bug in the code designed to cover the condition where the
        // data was advance-reducing rather than being stepwise reduced.  The reductions were
        // taking place multiple times.  Also added an upper bound to the number of days being reduced
        // given that the bound was previously related to the cycle year and not the weather year (feb 2014).
        public TimeData.TimeEnum TimeMode
        {
            get {return timeMode;}
            set 
            {
                // Year starts at -1, and until it is set to zero or more, assigning TimeMode is
                // ignored completely. The mode stays NO_TIME and the list stays empty.
                if (Year >= 0)
                {
                    // If we are already in timeMode then don't do anything.
                    if (timeMode != value)  
                    {
                        float val = NoData;
                        List<float> newList = new List<float>();
                        
                        // Copy the existing data over.
                        int i = 0;
                        int n = 0;

                        // Conversion is chosen by the current mode and then by the target mode.
                        // Any pair without a case, such as converting to NO_TIME, leaves newList
                        // empty, so data ends up empty.
                        switch (timeMode)
                        {
                            case TimeData.TimeEnum.NO_TIME:
                                // From NO_TIME the list is created at the target size and filled
                                // with NoData: 365 or 366 days in a leap year, 12 months, or 1
                                // year.
                                if (value == TimeData.TimeEnum.DAILY)
                                    n = DateTime.IsLeapYear(Year) ? 366 : 365;
                                else if (value == TimeData.TimeEnum.MONTHLY)
                                    n = 12;
                                else if (value == TimeData.TimeEnum.YEARLY)
                                    n = 1;
                                for (i = 0; i < n; i++)
                                    newList.Add(NoData);
                                break;
                            case TimeData.TimeEnum.DAILY:
                                switch (value)
                                {
                                    case TimeData.TimeEnum.MONTHLY:
                                        for (int month = 1; month <= 12; month++)
                                        {
                                            newList.Add(0);
                                            for (int d = 1; d <= DateTime.DaysInMonth(Year, month); d++)
                                            {
                                                // i keeps counting across months, so it walks the
                                                // daily list in day-of-year order. Days are summed
                                                // whatever AggType is, and NoData days count as 0. A
                                                // month with no data at all becomes 0, not NoData.
                                                val = data[i++];
                                                // Now add the value to the previous value.
                                                if (val != NoData)
                                                    newList[month - 1] += val;
                                            }
                                        }
                                        break;
                                    case TimeData.TimeEnum.YEARLY:
                                        // One year
                                        newList.Add(0);
                                        // A leap year reads 366 daily values, otherwise 365. The
                                        // list must already hold at least that many.
                                        for (int d = 1; d <= (DateTime.IsLeapYear(Year) ? 366 : 365); d++)
                                        {
                                            val = data[i++];
                                            // Now add the value to the previous value.
                                            if (val != NoData)
                                                newList[0] += val;
                                        }
                                        break;
                                }
                                break;

                            case TimeData.TimeEnum.MONTHLY:
                                switch (value)
                                {
                                    case TimeData.TimeEnum.DAILY:
                                        for (int month = 1; month <= data.Count; month++)
                                        {
                                            val = data[month - 1];
                                            if (val != NoData)
                                            {
                                                // A monthly value is spread evenly over the days of
                                                // its month. For example, 62 in January gives 2.0 on
                                                // each of its 31 days.
                                                n = DateTime.DaysInMonth(Year, month);
                                                for (int d = 1; d <= n; d++)
                                                    newList.Add(val / n);
                                            }
                                            else
                                            {
                                                n = DateTime.DaysInMonth(Year, month);
                                                for (int d = 1; d <= n; d++)
                                                    newList.Add(NoData);
                                            }
                                        }
                                        break;
                                    case TimeData.TimeEnum.YEARLY:
                                        newList.Add(0);
                                        for (int month = 1; month <= 12; month++)
                                        {
                                            val = data[month - 1];
                                            // Months holding NoData add nothing to the yearly
                                            // total.
                                            if (val != NoData)
                                                newList[0] += val;
                                        }
                                        break;
                                }
                                break;
                            case TimeData.TimeEnum.YEARLY:
                                switch (value)
                                {
                                    case TimeData.TimeEnum.DAILY:
                                        // The yearly value is spread evenly over the year. For
                                        // example, 730 in a leap year gives about 1.995 per day.
                                        n = DateTime.IsLeapYear(Year) ? 366 : 365;
                                        val = data[0];
                                        if (val != NoData)
                                        {
                                            for (int d = 1; d <= n; d++)
                                                newList.Add(val / n);
                                        }
                                        break;
                                    case TimeData.TimeEnum.MONTHLY:
                                        val = data[0];
                                        if (val != NoData)
                                        {
                                            for (int month = 1; month <= 12; month++)
                                            {
                                                n = DateTime.DaysInMonth(Year, month);
                                                newList.Add(val * n / (DateTime.IsLeapYear(Year) ? 366 : 365));
                                            }
                                        }
                                        break;
                                }
                                break;
                        }
                        data = newList;
                    }
                    // The mode is recorded after data has been replaced, so each conversion above
                    // reads the old mode.
                    timeMode = value;
                }
            }
        }
        private TimeData.TimeEnum timeMode = TimeData.TimeEnum.NO_TIME;

        // Year of data
        public int Year
        {
            get {return year;}
            set { year = value; }
        }
        private int year = -1;

        // Default constructor
        public YearlyData() {}

        // Initialize the list with a year and mode.
        public YearlyData(int year, TimeData.TimeEnum mode, ItemAggEnum agg)
        {
            // Year must be set before TimeMode, or the mode assignment is dropped by the Year >= 0
            // check in the setter.
            Year = year;
            TimeMode = mode;
            AggType = agg;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        //
        #region Get/Set data in various ways
        // Indexer which uses one-based indexing.
        public float this[int index]
        {
            // The index is one-based, so index 1 is the first element and index 0 is out of range.
            get { return this.Data[index - 1]; }
            set { this.Data[index - 1] = value; }
        }

        // Return based on date.
        // Assumes that user knows what he's doing and won't mix-up the date arguments.
        public float this[int month, int day]
        {
            // Return the agg'd value.
            get
            {
                switch (TimeMode)
                {
                    case TimeData.TimeEnum.YEARLY:
                        return this[1];
                    case TimeData.TimeEnum.MONTHLY:
                        // A month of -1 returns the whole year aggregated according to AggType.
                        if (month == -1)
                            return AggregateList(data, AggType);
                        else
                            return this[month];
                    case TimeData.TimeEnum.DAILY:
                        //	If no days supplied, return year value
                        if (month == -1)
                            return AggregateList(data, AggType);
                        else if (day == -1)
                        {
                            // Get the 1st and last days of the month
                            int startDay = new DateTime(Year, month, 1).DayOfYear;
                            int endDay = new DateTime(Year, month, DateTime.DaysInMonth(Year, month)).DayOfYear;
                            // The day range is passed as a zero-based start and a count. For
                            // example, March in a non-leap year runs from day 60 to day 90, which
                            // gives GetRange(59, 31).
                            return AggregateList(data.GetRange(startDay - 1, endDay - startDay + 1), AggType);
                        }
                        break;
                }
                try
                {
                    // This is reached only in DAILY mode with an explicit day, or in NO_TIME mode.
                    // An invalid date such as 30 February is reported as a DataError.
                    DateTime date = new DateTime(Year, month, day);
                    return this[date.DayOfYear];
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    throw new DataError("Date out of range.");
                }
            }
            set
            {
                switch (TimeMode)
                {
                    case TimeData.TimeEnum.YEARLY:
                        this[1] = value;
                        break;
                    case TimeData.TimeEnum.MONTHLY:
                        // A month of -1 writes one value across the whole list, following AggType:
                        // TOTAL divides it and the other modes copy it.
                        if (month == -1)
                            AssignToAggregateList(data, AggType, value);
                        else
                            this[month] = value;
                        break;
                    case TimeData.TimeEnum.DAILY:
                        // If no day, assign value to all days in the year.
                        if (month == -1)
                            AssignToAggregateList(data, AggType, value);
                        // Read in values for the month
                        else
                        {
                            if (day == -1)
                            {
                                int n = DateTime.DaysInMonth(Year, month);
                                // lb and ub are zero-based and inclusive, matching
                                // AssignToAggregateList.
                                int lb = new DateTime(Year, month, 1).DayOfYear - 1;
                                int ub = new DateTime(Year, month, n).DayOfYear - 1;
                                AssignToAggregateList(data, AggType, value, lb, ub);

                            }
                            else
                            {
                                int dayIndex = 0;
                                // Get the starting day of the month
                                for (int i = 1; i < month; i++)
                                    dayIndex += DateTime.DaysInMonth(Year, i);
                                // dayIndex is one-based for the indexer. For example, 3 February
                                // gives 31 + 3 = 34.
                                dayIndex += day;
                                this[dayIndex] = value;
                            }
                        }
                        break;
                }
            }
        }
        #endregion

        #region INITALIZE DATA

        // fill with this val
        public void Fill(float initVal, bool noDataValsOnly)
        {
            // fill each value with initVal
            if (!noDataValsOnly)
            for (int i = 0; i < Data.Count; i++)
                Data[i] = initVal;
            else
            for (int i = 0; i < Data.Count; i++)
                if (Data[i] == NoData)
                    Data[i] = initVal;
        }

        // fill with this val
        public void Fill(float initVal)
        {
            Fill(initVal, false);
        }

        // fill with NoData
        public void Fill()
        {
            Fill(NoData, false);
        }

        // fill some months with this val
        public void FillMonth(int year, float initVal, int startMonth, int endMonth, bool noDataValsOnly, float noData)
        {
            // A span covering 12 months is treated as the whole series and fills every element.
            if ((endMonth-startMonth+1) == 12)
            {
                Fill(initVal,noDataValsOnly);
                return;
            }
           
            int n = Size;
            int startDay = startMonth; 
            int endDay = endMonth; 
            if (Size > 12)
            {
                startDay = new DateTime(year, startMonth, 1).DayOfYear - 1;
                endDay = new DateTime(year, endMonth, DateTime.DaysInMonth(year, endMonth)).DayOfYear;
            }
            if (!noDataValsOnly)
            for (int i = startDay; i < endDay; i++)
                Data[i] = initVal;
            else
            for (int i = startDay; i < endDay; i++)
                if (Data[i] == noData)
                    Data[i] = initVal;

        }


        // fill some months with this val
        public void FillMonth(int year, float initVal, int startMonth, int endMonth, bool noDataValsOnly)
        {
            FillMonth(year, initVal, startMonth, endMonth, noDataValsOnly, NoData);
        }

        // fill some months with this val
        public void FillMonth(int year, float initVal, int startMonth, int endMonth)
        {
            FillMonth(year, initVal, startMonth, endMonth, false, NoData);
        }
        #endregion




        #region Misc functions

        // number of day data
        public int Size
        {
            get { return Data.Count; }
        }


        // Data aggregation
        // Handy little function to aggregate data values
        public static float AggregateList(List<float> l, ItemAggEnum aggMode)
        {
            switch (aggMode)
            {
                case ItemAggEnum.AVERAGE:
                    // An empty list averages to 0 instead of dividing by zero. NoData entries are
                    // still counted in the divisor.
                    return l.Count > 0 ? CalcSum(l) / l.Count : 0;
                case ItemAggEnum.TOTAL:
                    return CalcSum(l);
                case ItemAggEnum.LAST_VAL:
                    // LAST_VAL returns the final element as stored, even if it is NoData.
                    return l.Count > 0 ? l[l.Count - 1] : 0;
            }
            // This is reached only for a value outside the defined ItemAggEnum members.
            return -1;
        }

        // Another little function to assign to list properly
        public static void AssignToAggregateList(List<float> l, ItemAggEnum aggMode, float val, int lb, int ub)
        {
            switch (aggMode)
            {
                case ItemAggEnum.AVERAGE:
                    for (int i = lb; i <= ub; i++)
                        l[i] = val;
                    break;
                case ItemAggEnum.TOTAL:
                    for (int i = lb; i <= ub; i++)
                        l[i] = val / (ub - lb + 1);
                    break;
                case ItemAggEnum.LAST_VAL:
                    // LAST_VAL assigns the full value to every element, the same as AVERAGE.
                    for (int i = lb; i <= ub; i++)
                        l[i] = val;
                    break;
            }
        }
        public static void AssignToAggregateList(List<float> l, ItemAggEnum aggMode, float val)
        {
            YearlyData.AssignToAggregateList(l, aggMode, val, 0, l.Count - 1);
        }

        // Custom sum so that NoData values will be counted as 0 (similar to the way E+ does it)
        public static float CalcSum(List<float> l)
        {
            float sum = 0;
            // NoData contributes 0, so a list made only of NoData sums to 0.
            l.ForEach(delegate(float i) { sum += (i == NoData ? 0 : i); });
            return sum;
        }

        // Handy operators that let you add data together
        // Do some checking to ensure that timeModes are the same
        public static YearlyData operator +(YearlyData y1, YearlyData y2)
        {
            if (y1.timeMode != y2.timeMode)
                throw new Exception("Time modes are not the same.");
            // The result is built through the constructor, so it starts filled with NoData.
            // Positions where both inputs are NoData stay NoData. y2 must have at least as many
            // elements as y1.
            YearlyData sum = new YearlyData(y1.Year, y1.TimeMode, y1.AggType);
            // Loop through all days of the year
            for (int i = 1; i <= y1.Size; i++)
            {
                float val1 = y1[i];
                float val2 = y2[i];
                // NoData on one side is treated as missing, and the other side's value is used
                // unchanged.
                if (val1 == NoData)
                {
                    if (val2 != NoData)
                        sum[i] = val2;
                }
                else if (val2 == NoData)
                    sum[i] = val1;
                else
                    sum[i] = val1 + val2;
            }
            return sum;
        }

        public static YearlyData operator -(YearlyData y1, YearlyData y2)
        {
            if (y1.timeMode != y2.timeMode)
                throw new Exception("Time modes are not the same.");
            // The result starts filled with NoData, the same as the sum.
            YearlyData diff = new YearlyData(y1.Year, y1.TimeMode, y1.AggType);
            // Loop through all days of the year
            for (int i = 1; i <= y1.Size; i++)
            {
                float val1 = y1[i];
                float val2 = y2[i];
                if (val1 == NoData)
                {
                    if (val2 != NoData)
                        diff[i] = val2;
                }
                else if (val2 == NoData)
                    diff[i] = val1;
                else
                    diff[i] = val1 - val2;
            }
            return diff;
        }
        public void Transform(float mult)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // NoData entries are kept as NoData instead of being scaled.
                if (data[i] != NoData)
                    data[i] *= mult;
            }
        }
      public object Clone()
		{
			// The constructor sizes the new list and fills it with NoData. That list is then
			// replaced by a copy of this one.
			YearlyData c = new YearlyData(year, TimeMode, AggType);
         // GetRange gives a new list of the floats, so later edits to either object do not affect
         // the other.
         c.data = this.data.GetRange(0,data.Count);
			return c;
		}
		#endregion //Misc functions


      internal void SaveState(IDSXmlTextWriter writer)
      {


         writer.WriteStartElement("YearlyData");
         {
            // Enums are written as their integer values, so the order of ItemAggEnum and TimeEnum
            // members must not change or stored files will load with different modes.
            writer.SetElementVal("Year", Year);
            writer.SetElementVal("AggType", (int)AggType);
            writer.SetElementVal("TimeMode", (int)TimeMode);
            StringBuilder sb = new StringBuilder();
            // Every value is written with a leading comma, for example ",1.5,2". The loaders drop
            // the resulting empty entry with RemoveEmptyEntries. Values are written and parsed
            // with the invariant culture, so the number format does not depend on the machine.
            data.ForEach(delegate(float val) { sb.Append(","); sb.Append(val.ToString(CultureInfo.InvariantCulture)); });
            writer.SetElementVal("Data", sb.ToString());
         }
         writer.WriteEndElement();
      }

      // Same as above
      internal void SaveState(XmlWriter writer)
      {


         writer.WriteStartElement("YearlyData");
         {
            writer.WriteElementString("Year", Year.ToString());
            writer.WriteElementString("AggType", ((int)AggType).ToString());
            writer.WriteElementString("TimeMode", ((int)TimeMode).ToString());
            StringBuilder sb = new StringBuilder();
            // This uses the same comma format as the other SaveState, so either loader can read
            // it.
            data.ForEach(delegate(float val) { sb.Append(","); sb.Append(val.ToString(CultureInfo.InvariantCulture)); });
            writer.WriteElementString("Data", sb.ToString());
         }
         writer.WriteEndElement();
      }

      internal bool LoadState(IDSXmlTextReader reader)
      {
         reader.ReadStartElement("YearlyData");

         year = reader.GetElementValInt("Year");
         // Fields are set directly and not through the properties, so no time-mode conversion
         // runs. The data count is whatever was stored.
         aggType = (ItemAggEnum)reader.GetElementValInt("AggType");
         timeMode = (TimeData.TimeEnum)reader.GetElementValInt("TimeMode");
         string sval = reader.GetElementVal("Data");
         // An empty Data element gives an empty list.
         string[] vals = sval.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
         Data.Clear();
         foreach (string val in vals)
            Data.Add(float.Parse(val, CultureInfo.InvariantCulture));


         reader.ReadEndElement();
         return true;

      }

      internal bool LoadState(IDSXmlNav nav)
      {
         if (nav.MoveToChild("YearlyData"))
         {

            year = nav.GetElementValInt("Year");
            aggType = (ItemAggEnum)nav.GetElementValInt("AggType");
            timeMode = (TimeData.TimeEnum)nav.GetElementValInt("TimeMode");
            string sval = nav.GetElementVal("Data");
            string[] vals = sval.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Data.Clear();
            foreach (string val in vals)
               Data.Add(float.Parse(val, CultureInfo.InvariantCulture));

            // The loaded node is deleted, so the next MoveToChild call finds the following
            // YearlyData sibling.
            nav.Nav.DeleteSelf(); //remove this node to avoid complications with the next one

            return true;
         }
         throw new Exception("No year time data available."); // we're not intentionally returning false because the calling code won't catch a false.

      }


      internal void LoadState(XmlNode node)
      {
         XmlElement e = (XmlElement)node;


         XmlNodeList nl = e.GetElementsByTagName("Year");
         // GetElementsByTagName searches all descendants, and only the first match for each name
         // is used.
         year = Int32.Parse(nl[0].InnerText);
         nl = e.GetElementsByTagName("AggType");
         aggType = (ItemAggEnum)(Int32.Parse(nl[0].InnerText));
         nl = e.GetElementsByTagName("TimeMode");
         // As with the other loaders, the mode is assigned to the field directly and the stored
         // values are kept as they are.
         timeMode = (TimeData.TimeEnum)(Int32.Parse(nl[0].InnerText));
         nl = e.GetElementsByTagName("Data");
         string sval = nl[0].InnerText;
         string[] vals = sval.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
         Data.Clear();
         foreach (string val in vals)
            Data.Add(float.Parse(val, CultureInfo.InvariantCulture));


      }

      


   }


}
