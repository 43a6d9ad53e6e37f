using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace IDS
{
	// This class represents time series data stored year by year
	[Serializable]
	public class TimeData : ICloneable, IEnumerable<YearlyData>
	{
		public enum TimeEnum { DAILY = 0, MONTHLY = 1, YEARLY = 2, NO_TIME = 3 };
        public enum YearTypeEnum { CALENDAR = 0, IRRIGATION = 1, USGS = 2, UNSET = 3 };
        private TimeEnum timeMode = TimeEnum.NO_TIME;
        public TimeEnum TimeMode 
		{ 
			get 
			{
				return this.timeMode;
			}
			set
			{
                this.timeMode = value;
                foreach( YearlyData yd in this.yearlyData )
                {
					yd.TimeMode = value;
                }
				this.averageData.TimeMode = value;
			}
		}

        public enum ForecastEnum {FORECAST_NONE=0, FORECAST_AVERAGE, FORECAST_GIVEN_YEAR, FORECAST_HISTORICAL};
		private List<YearlyData> yearlyData = new List<YearlyData>();
		private YearlyData averageData;     // This holds average values over subsets, or whole time series
        private bool isChanged = false;
		private YearlyData.ItemAggEnum aggType;
        private bool noClobber;
        public int StartYear
		{
			get
			{
				if (yearlyData.Count > 0)
					return yearlyData[0].Year;
				else
					return -1;
			}
            set 
			{
                // Raising StartYear only drops leading years below the new value. Lowering it adds
                // no years, so new years must come from AddYear.
                while (yearlyData.Count > 0 && yearlyData[0].Year < value)
                    yearlyData.RemoveAt(0);
			}
		}
        public int EndYear
		{
			get
			{
				if (yearlyData.Count > 0)
					return yearlyData[yearlyData.Count - 1].Year;
				else
					return -1;
			}
            set 
			{
                // Lowering EndYear only drops trailing years above the new value. Raising it adds
                // no years.
                while( yearlyData.Count > 0 && yearlyData[yearlyData.Count-1].Year > value)
                    yearlyData.RemoveAt(yearlyData.Count-1);
			}
		}
		public YearlyData.ItemAggEnum AggType
		{
			get { return aggType; }
			set 
			{ 
				// The new value is stored and pushed to every stored year and to averageData.
				// Years added later by AddYear take the value set here.
				this.aggType = value;
				this.averageData.AggType = value;
				foreach(YearlyData yd in yearlyData)
				{
					yd.AggType = value;
				}
			}
		}

		// Constructor
		public TimeData( TimeEnum _timeMode, YearlyData.ItemAggEnum _aggType )
		{
			this.timeMode = _timeMode;
			this.aggType = _aggType;
			// averageData is a separate YearlyData. It is never stored in yearlyData, so it is
			// never saved, counted in NYears or enumerated.
			this.averageData = new YearlyData(1999,_timeMode,_aggType);
		}

        // Indexer that returns the YearlyData for a given year
        public YearlyData this[int year]
        {
            get
            {
                // A value of 1900 or more is taken as a calendar year and turned into an offset
                // from StartYear. A smaller value is used directly as a 0-based index into the
                // stored years. The conversion is skipped when StartYear is below 1900, so such
                // a series can only be indexed by offset.
                if (year >= 1900 && this.StartYear>=1900)
                    year -= this.StartYear;

                if (year >= 0 && year < yearlyData.Count)
                    return yearlyData[year];

                return null;
            }
            set
            {
                int sy = this.StartYear;
                if (sy >= 0)
                {
                    // This setter accepts either a calendar year inside the stored range or a
                    // 0-based offset smaller than NYears. It only replaces an existing entry and
                    // never adds a year.
                    if (year >= sy && year < sy + this.NYears)
                    {
                        yearlyData[year - sy] = value;
                    }
                    else if (year < this.NYears)
                    {
                        yearlyData[year] = value;
                    }
                    else
                        throw new DataError("Year " + year + " doesn't exist.");
                }
                else
                    throw new DataError("Year " + year + " doesn't exist.");
            }
        }
        // Returns the value for the given year, month and day; -1 if the year doesn't exist
        public float this[int year, int month, int day]
        {
            get
            {
                YearlyData yd = this[year];
                if(yd!=null)
                    return yd[month, day];
                // A return of -1 means the year is missing, but it cannot be told apart from a
                // stored value of -1.
                return -1;
            }
            set
            {
                YearlyData yd = this[year];
                // Setting a value for a year that is not stored gives a null yd here, so the write
                // fails with NullReferenceException rather than DataError.
                yd[month, day] = value;
            }
        }
        // Index - returns a value based on a date
        public float this[DateTime dt]
        {
            get
            {
                return this[dt.Year, dt.Month, dt.Day];
            }
            set
            {
                this[dt.Year, dt.Month, dt.Day] = value;
            }
        }

        public void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("TimeData");
			writer.SetElementVal("StartYear", this.StartYear);
			writer.SetElementVal("EndYear", this.EndYear);
			writer.SetElementVal("AggType", (int)this.AggType);
			foreach(YearlyData yd in this.yearlyData)
			{
				yd.SaveState(writer);
			}
            writer.WriteEndElement();
        }

		public void SaveState(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("TimeData");
			writer.WriteElementString("StartYear", this.StartYear.ToString());
			writer.WriteElementString("EndYear", this.EndYear.ToString());
			writer.WriteElementString("AggType", ((int)this.AggType).ToString());
			foreach (YearlyData yd in this.yearlyData)
			{
				yd.SaveState(writer);
			}
			writer.WriteEndElement();
		}


        // Loads the state of the object from the handle given
        public bool LoadState(IDSXmlTextReader reader)
        {
            if (reader.HasData("TimeData"))
            {
                int sy = reader.GetElementValInt("StartYear");
                int ey = reader.GetElementValInt("EndYear");
                int agg = reader.GetElementValInt("AggType");
                this.AggType = (YearlyData.ItemAggEnum)agg;

                // The years are read in order, one YearlyData element for each year from sy to ey.
                // The stored years are cleared even when the range is empty, so a saved empty
                // series, written with -1 bounds, loads back as empty.
                this.yearlyData.Clear();
                if (sy > 0 && ey > 0)
                {
                    for (int year = sy; year <= ey; year++)
                    {
                        YearlyData yd = new YearlyData();
                        yd.LoadState(reader);
                        this.yearlyData.Add(yd);
                    }
                }
                // This consumes the closing TimeData tag, so the reader ends up just after this
                // element.
                reader.ReadEndElement();
            }
            return true;
        }

		public bool LoadState(System.Xml.XmlElement top)
		{
			System.Xml.XmlNodeList yl;
			System.Xml.XmlElement el_tmp;

			yl = top.GetElementsByTagName("StartYear");
			if (yl.Count > 0)
			{
				el_tmp = (System.Xml.XmlElement)yl[0];
				int sy = Int32.Parse(el_tmp.InnerText);
			}
			yl = top.GetElementsByTagName("EndYear");
			if (yl.Count > 0)
			{
				el_tmp = (System.Xml.XmlElement)yl[0];
				int ey = Int32.Parse(el_tmp.InnerText);
			}
			yl = top.GetElementsByTagName("AggType");
			if (yl.Count > 0)
			{
				el_tmp = (System.Xml.XmlElement)yl[0];
				this.AggType = (YearlyData.ItemAggEnum)Int32.Parse(el_tmp.InnerText);
			}

			this.yearlyData.Clear();
			// Unlike the reader-based overload, this one takes every YearlyData element under top,
			// whatever StartYear and EndYear say. The year range then comes only from the loaded
			// elements.
			System.Xml.XmlNodeList xnl = top.GetElementsByTagName("YearlyData");
			foreach(System.Xml.XmlNode xn in xnl)
			{
				YearlyData yd = new YearlyData();
				yd.LoadState(xn);
				this.yearlyData.Add(yd);
			}
			return true;
		}

        public bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("TimeData"))
            {
                int sy = nav.GetElementValInt("StartYear");
                int ey = nav.GetElementValInt("EndYear");
                int agg = nav.GetElementValInt("AggType");
                this.AggType = (YearlyData.ItemAggEnum)agg;

                this.yearlyData.Clear();
                if (sy > 0 && ey > 0)
                {
                    for (int year = sy; year <= ey; year++)
                    {
                        YearlyData yd = new YearlyData();
                        yd.LoadState(nav);
                        this.yearlyData.Add(yd);
                    }
                }
                // The TimeData node is removed from the navigator's document after loading, so a
                // later MoveToChild finds the next sibling of the same name.
                nav.Nav.DeleteSelf();
                return true;
            }
            return false;
        }

        // This initializes the time data to a given range of years
		public void Initialize(int startYear, int endYear, TimeEnum timeMode)
        {
			// Setting the bounds first trims any stored years outside the new range. AddYear then
			// fills in the missing years, so existing data inside the range is kept.
			StartYear = startYear;
			EndYear = endYear;
            if (startYear > 0 && endYear > 0)
            {
                for (int year = startYear; year <= endYear; year++)
                {
                    if (this[year] == null)
                        AddYear(year);
                    // this[year] works here because the indexer converts calendar years of 1900 or
                    // more.
                    this[year].TimeMode = timeMode;
                }
                this.averageData.Year = 2001;
            }

			this.TimeMode = timeMode;
        }

		// Is the data monthly?
		public bool IsMonthly()
		{
			// Only the first year is checked. An empty series throws here.
			return this.yearlyData[0].TimeMode == TimeEnum.MONTHLY;
		}

        // Returns the number of years in the time series
        public int NYears
        {
            get
            {
                return this.yearlyData.Count;
            }
        }

        // Comparator for yearly data
        private static int CompareYD(YearlyData y1, YearlyData y2)
		{
			return y1.Year.CompareTo(y2.Year);
		}

        // Add a new year, which will be filled up the default
        // amount of value
        public void AddYear( int cal_year)
        {
			// A new year takes the series' current mode and aggregation. Sorting keeps yearlyData
			// in ascending year order, which the indexer relies on because it treats position as
			// year - StartYear. Adding a year that is already stored creates a duplicate.
			this.yearlyData.Add(new YearlyData( cal_year, this.TimeMode, this.AggType));
            Comparison<YearlyData> c = CompareYD;
            this.yearlyData.Sort(c);
        }

        public void RemoveYear( int cal_year)
        {
            for(int i=0; i<yearlyData.Count; i++)
                if(yearlyData[i].Year == cal_year)
                {
                    // After a removal the loop goes on from the next index, so of two adjacent
                    // duplicates of a year the second is skipped.
                    yearlyData.RemoveAt(i);
                }
        }

        // Calculates the average values over the given subset of years.
        // If years is null, then this calculates over all of the years.
        // Average values are inclusive of the start year and end year
		public void RecalcAverage(List<int> subYears)
        {
            /* Clear out the averageData */
            averageData.Fill();
            // The flag is cleared before the average is rebuilt. GetValueDate recalculates the
            // average only while the flag is set.
            this.isChanged = false;

			if (this.StartYear < 0)
				return;
			
            int yearCount = this.NYears;
            // A null subset means every year counts. A year in subYears that is not stored is
            // ignored.
            int subYearCount = (subYears != null) ? (subYears.Count) : -1;

			int itemCount;
			if (this.timeMode == TimeEnum.YEARLY)
				itemCount = 1;
			else if (this.timeMode == TimeEnum.MONTHLY)
				itemCount = 12;
			else
				itemCount = 365;

			List<float> sum = new List<float>(itemCount);
			List<int> num = new List<int>(itemCount);
			for (int i = 0; i < itemCount; i++)
			{
				sum.Add(0.0f);
				num.Add(0);
			}

            for (int year = this.StartYear; year <= this.EndYear; year++)
            {
                if (subYears == null || subYears.IndexOf(year) >= 0)
                {
					for( int i = 0; i < itemCount; i++ )
					{
                        int day_offset;
                        // Index 59 is the 0-based slot of the first day after Feb 28 in a 365-item
                        // year.
                        if (DateTime.IsLeapYear(year) && i >= 59)
                        {
                            day_offset = 1;
                        }
                        else
                        {
                            day_offset = 0;
                        }
						
                        // On a leap year, reading skips one item from index 59 onward, so Feb 29
                        // is never read and March 1 of a leap year lands in the same slot as March
                        // 1 of a common year. Only the daily mode reaches index 59, so monthly and
                        // yearly reads are not shifted.
                        float val = this[year][i + day_offset + 1];
						if (val != YearlyData.NoData)
						{
							// The slot is i, so after index 59 in a leap year the read item
							// leads the slot by one. For example, i = 60 reads item 62 and adds
							// it into sum[60].
							sum[i] += val;
							num[i]++;
						}
					}
                }
            }
            // The loop runs to averageData.Size, not itemCount, so the average year must hold no
            // more items than sum and num. A slot with no valid value in any chosen year keeps the
            // value that Fill() gave it.
            for (int itemIdx = 0; itemIdx < this.averageData.Size; itemIdx++)
            {
                 if (num[itemIdx] > 0)
                    averageData[itemIdx + 1] = sum[itemIdx] / num[itemIdx];
            }
        }

        // Calculates the average over all years
        public void RecalcAverage()
        {
            this.RecalcAverage((List<int>)null);
        }

        public void SetPeriod(int newStartYear, int newEndYear, ForecastEnum forecast_mode, List<int> yearList, float[] pMult, int prec ) 
		{
			SetPeriod( YearTypeEnum.CALENDAR, newStartYear, newEndYear, forecast_mode, yearList, pMult, prec );
		}

		// Changes the period of this TimeSeries to the given period. New years
		// are filled according to forecast_mode from the years in yearList,
		// optionally multiplied by pMult and rounded to prec digits
		public void SetPeriod( YearTypeEnum yearType, int newStartYear, int newEndYear, ForecastEnum forecast_mode, List<int> yearList, float[] pMult, int prec )
		{
			// The period can grow or shrink at either end. Stored years that stay inside the new
			// period keep their data.
			int itemCount = this.NYears;

			if (this.StartYear < 0)
			{
                // An empty series is just created for the new range, and no forecast filling
                // happens.
                Initialize(newStartYear, newEndYear, this.timeMode);
				return;
			}

			int oldStartYear = this.StartYear;
			int oldEndYear = this.EndYear;

			if (newStartYear < this.StartYear)
			{
				for (int yr = oldStartYear - 1; yr >= newStartYear; yr--)
				{
					this.AddYear(yr);
				}
			}
			else
			{
                // The years are removed one by one up to newStartYear, stopping at the old end so
                // a start past all data empties the list.
                for (int yr = this.StartYear; yr < newStartYear && yr <= oldEndYear; yr++)
				{
					this.RemoveYear(yr);
				}
			}

			this.StartYear = newStartYear;

			if (newEndYear > this.EndYear)
			{
                int start = this.EndYear + 1;
                // If the old data lay wholly before the new start, filling starts at newStartYear
                // rather than just after the old end.
                if( start < newStartYear )
                    start = newStartYear;
				for (int yr = start; yr <= newEndYear; yr++)
				{
					this.AddYear(yr);
				}
			}
			else
			{
				for (int yr = this.EndYear; yr > newEndYear; yr--)
				{
					this.RemoveYear(yr);
				}
			}

            int percentile_offset = 0;
            switch (yearType)
            {
                case YearTypeEnum.IRRIGATION:
                    percentile_offset = -2;
                    break;
                case YearTypeEnum.USGS:
					percentile_offset = -3;
                    break;
                case YearTypeEnum.UNSET:
                    throw new DataError("Year type is unset");
            }

            float val = YearlyData.NoData;
            int timeIdx = -1;
            int month_idx = -1;
            int monthCount = 1;

            if (yearList != null)
            {
                // Pass 0 fills the years added after the old end. Pass 1 fills the years added
                // before the old start. Ranges that are empty are skipped.
                for (int v = 0; v < 2; v++)
                {
                    int firstYear;
                    int lastYear;
                    if (v == 0)     // Hindcast
                    {
                        firstYear = oldEndYear + 1;
                        lastYear = newEndYear;
                    }
                    else // Backcast
                    {
                        firstYear = newStartYear;
                        lastYear = oldStartYear - 1;

                        // if year is irrigation, add 1
                        if (yearType != YearTypeEnum.CALENDAR)
                            lastYear++;
                    }
                    // modulus is the number of source years. In historical mode, target year k
                    // takes source year yearList[k % modulus]. For example, with 3 sources the 4th
                    // new year reuses the 1st.
                    int modulus = yearList.Count;

                    // Forecast data instead of use the data from the time series
                    for (int year = firstYear; year <= lastYear; year++)
                    {
                        // The buffers are sized for a full daily year. Monthly mode uses 12 slots
                        // and yearly mode uses 1.
                        int itemCountYear = (DateTime.IsLeapYear(year)) ? (366) : (365);

                        /* Create a forecast that uses the values from different years
                         * each year, starting over when the number of given years is 
                         * used up. 
                         */
                        List<float> forecastValue = new List<float>();
                        forecastValue.AddRange(new float[itemCountYear]);

                        // num is a counter - as more years provide data, num gets larger
                        // which is then used to get an average at the end through
                        // a division
                        List<int> num = new List<int>();
                        num.AddRange(new int[itemCountYear]);

                        if (forecast_mode != ForecastEnum.FORECAST_NONE)
                            for (int i = 0; i < modulus; i++)
                            {
                                // Reassigning the loop index picks one source year. The break
                                // below then stops after it, so historical and given-year modes
                                // each use a single year.
                                if (forecast_mode == ForecastEnum.FORECAST_HISTORICAL)
                                    i = (year - firstYear) % modulus;

                                timeIdx = -1;
                                month_idx = -1;
                                monthCount = 1;
                                if (this.timeMode != TimeEnum.YEARLY)
                                    monthCount = 12;
                                for (int month = 0; month < monthCount; month++)
                                {
                                    if (this.timeMode != TimeEnum.YEARLY)
                                        month_idx = month;
                                    int day_idx = -1;
                                    int dayCount = 1;
                                    if (this.timeMode == TimeEnum.DAILY)
                                        dayCount = GetDaysInMonth(year, month_idx, yearType);

                                    for (int day = 0; day < dayCount; day++)
                                    {
                                        timeIdx++;
                                        val = YearlyData.NoData;
                                        if (this.timeMode == TimeEnum.DAILY)
                                        {
                                            day_idx = day;

                                            // When a leap target year borrows from a common source
                                            // year, Feb 29 reads day 28 instead, so the Feb 28
                                            // value is repeated.
                                            if (DateTime.IsLeapYear(year) && !DateTime.IsLeapYear(yearList[i])
                                                   && ((month_idx + percentile_offset + 12) % 12) == 1
                                                   && day_idx == 28)
                                            {
                                                val = GetValueDate(yearType, yearList[i], month_idx + 1, day_idx);
                                            }
                                            else
                                            {
                                                val = GetValueDate(yearType, yearList[i], month_idx + 1, day_idx + 1);
                                            }
                                        }
                                        else
                                        {
                                            val = GetValueDate(yearType, yearList[i], month_idx + 1);
                                        }

                                        if (val != YearlyData.NoData)
                                        {
                                            forecastValue[timeIdx] += val;
                                            num[timeIdx]++;
                                        }
                                    }
                                }
                                // Only average mode runs through every year in yearList and sums
                                // them. num then turns the sums into a mean.
                                if (forecast_mode != ForecastEnum.FORECAST_AVERAGE) // Either given year or hindcast
                                    break;
                            }

                        timeIdx = -1;
                        month_idx = -1;
                        monthCount = 1;
                        if (this.timeMode != TimeEnum.YEARLY)
                            monthCount = 12;
                        for (int month = 0; month < monthCount; month++)
                        {
                            if (this.timeMode != TimeEnum.YEARLY)
                                month_idx = month;
                            int day_idx = -1;
                            int dayCount = 1;
                            if (this.timeMode == TimeEnum.DAILY)
                                dayCount = GetDaysInMonth(year, month_idx, yearType);

                            for (int day = 0; day < dayCount; day++)
                            {
                                timeIdx++;

                                if (this.timeMode == TimeEnum.DAILY)
                                    day_idx = day;

                                // Slots that no source filled, or any slot when the forecast mode
                                // is none, are written with NoData.
                                val = YearlyData.NoData;
                                if (forecast_mode != ForecastEnum.FORECAST_NONE && num[timeIdx] > 0)
                                {
                                    val = forecastValue[timeIdx] / num[timeIdx];

                                    // The multipliers apply only to the forward fill, not to the
                                    // backcast, and they are indexed by calendar month. With
                                    // 0-based months, irrigation month 0 maps to pMult[10].
                                    if (pMult != null && v==0)
                                    {
                                        int my = (month_idx + percentile_offset + 12) % 12;
                                        val *= pMult[my];
                                    }

                                    if (prec > -1)
                                    {
                                        // Values are rounded only when prec is 0 or more. A prec
                                        // of -1 leaves them unrounded.
                                        val = (float)Math.Round(val, prec);
                                    }
                                }

                                SetValueDate(yearType, val, year, month_idx + 1, day_idx + 1);
                            }
                        }
                    }
                }
            }
		}

		// Just a special case of the above function
		public void SetPeriod( int startYear, int endYear )
		{
			SetPeriod(YearTypeEnum.CALENDAR, startYear, endYear, ForecastEnum.FORECAST_NONE, null, null, -1 );
		}

		public void SetValue(int year, int period, float val)
		{
			// With NoClobber set, only slots holding NoData are written. Other writes are silently
			// dropped, and a missing year throws NullReferenceException from here.
			if (noClobber)
			{
				if (this[year][period] == YearlyData.NoData)
				{
					this[year][period] = val;
					isChanged = true;
				}
			}
			else
			{
				try
				{
					this[year][period] = val;
					isChanged = true;
				}
				catch (NullReferenceException)
				{
					throw new DataError("Out of range.");
				}
			}
		}

        public float GetValueDate( YearTypeEnum yearType, int year, int month, int day)
        {
            // Years above 1000 are calendar years and are turned into offsets. Smaller values are
            // treated as offsets already.
            if (year > 1000)
            {
                if (this.StartYear < 0)
                    throw new Exception("No data.");
                year -= this.StartYear;
            }

            if (year < 0)
                return YearlyData.NoData;

            // An offset equal to NYears, one past the last year, selects the average year instead
            // of real data.
            bool useAverage = (year == this.NYears);
            int percentile_offset = 0;
            switch (yearType)
            {
                case YearTypeEnum.IRRIGATION:
                    percentile_offset = -2;
                    break;
                case YearTypeEnum.USGS:
                    percentile_offset = -3;
                    break;
                case YearTypeEnum.UNSET:
                    throw new Exception("Year type is unset");
            }
            // newMonth and newYear are worked out but not used below. Only calendar year types are
            // actually read.
            int newMonth = month;
            int newYear = year;
            if (month != -1)
            {
                newMonth = month + percentile_offset;
                newYear = year;
                if (newMonth < 0)
                {
                    newMonth += 12;
                    newYear--;
                }
            }
            // The average is rebuilt on demand after SetValue changes data, and always over all
            // years.
            if( this.isChanged )
                this.RecalcAverage();
            float val = -1;

			if (yearType == YearTypeEnum.CALENDAR)
			{
				if( useAverage )
				{
					// The average is indexed by the caller's month and day, and -1 means the whole
					// period, following the YearlyData indexer convention.
					val = this.averageData[month, day];
				}
				else
				{
					val = this[year, month, day];
				}
			}
			else
			{
				throw new Exception("Non-calendar year types Not implemented.");
			}
            return val;
        }

        // Overloaded member functions
        public float GetValueDate( YearTypeEnum yearType, int yr, int m)
        {
            return this.GetValueDate(yearType, yr, m, -1);
        }
        public float GetValueDate( YearTypeEnum yearType, int yr)
        {
            return this.GetValueDate( yearType, yr, -1, -1);
        }

        // Sets the value for the given month and day - only calendar years are supported
        public void SetValueDate( YearTypeEnum yearType, float val, int year, int month, int day)
        {
            if (year > 1000)
            {
                if (this.StartYear < 0)
                    throw new Exception("No data.");
                year -= this.StartYear;
            }

            int percentile_offset = 0;
            switch (yearType)
            {
                case YearTypeEnum.IRRIGATION:
                    percentile_offset = -2;
                    break;
                case YearTypeEnum.USGS:
                    percentile_offset = -3;
                    break;
                case YearTypeEnum.UNSET:
                    throw new DataError("Year type is unset");
            }
            int newMonth = month;
            int newYear = year;
            if (month != -1)
            {
                newMonth = month + percentile_offset;
                newYear = year;
                if (newMonth < 0)
                {
                    newMonth += 12;
                    newYear--;
                }
            }
			if (yearType == YearTypeEnum.CALENDAR)
			{
				// Here year is an offset by now. The indexer treats values under 1900 as a 0-based
				// position.
				this[year, month, day] = val;
			}
			else
			{
				throw new Exception("Non-calendar years types not implmented.");
			}
        }

        
        // Overloaded member function
        public void SetValueDate(YearTypeEnum yearType, float val, int year, int month)
        {
            this.SetValueDate(yearType, val, year, month, -1);
        }


        // Overloaded member function;
        public void SetValueDate(YearTypeEnum yearType, float val, int year)
        {
            this.SetValueDate(yearType, val, year, -1, -1);
        }

        public void AddValueDate(YearTypeEnum yearType, float val, int year, int month, int day)
        {
            throw new Exception("Not implemented.");
        }

		// Properties
        public bool NoClobber
        {
            get
            {
                return this.noClobber;
            }
            set
            {
                this.noClobber = value;
            }
        }

		// WARNING - Not implemented
		public void SetTimeScale( TimeEnum newTime )
		{
			throw new Exception("Not implemented.");
		}

        // Fill all the data between startYear and endYear with an initial value
        public void Fill(float initVal, int startYear, int endYear, bool noDataValsOnly)
        {
			foreach( YearlyData yd in this.yearlyData )
			{
                if(yd.Year >= startYear && yd.Year <= endYear)
					yd.Fill(initVal, noDataValsOnly);
			}
		}

		// Fills every value in the period, missing or not
		public void Fill(float initVal, int startYear, int endYear)
		{
			Fill(initVal, startYear, endYear, false);
		}

		public void Fill()
		{
			foreach (YearlyData yd in this.yearlyData)
			{
				yd.Fill();
			}
		}

        // WARNING - Not implemented
        // Fill all the data between startYear and endYear with an initial value
        public void FillMonth(float initVal, int startYear, int startMonth, int endYear, int endMonth, bool noDataValsOnly)
        {
			throw new Exception("Not implemented.");
        }

        public void Transform(YearTypeEnum yearType, double[] mult, int startYear, int endYear)
        {
			throw new Exception("Not implemented.");
		}

        /* Takes all of the entries for the indicated year and multiplies
         * each one of them by the given mult.   */
        public void Transform(int whichYear, float mult)
        {
            if (whichYear >= 0)
            {
                // Years above 1000 are turned into offsets. A negative year transforms every year.
                if (whichYear > 1000)
                    whichYear -= this.StartYear;
                this.yearlyData[whichYear].Transform(mult);
            }
            else
            {
                foreach (YearlyData yd in yearlyData)
                {
                    yd.Transform(mult);
                }
            }
        }

        // Transforms all years. 
        public void Transform(float mult)
        {
            this.Transform(-1, mult);
        }

        // We must account for transforms with doubles, since that is easily confused with
        // an int as a parameter and choose the wrong function
        public void Transform(double mult)
        {
            this.Transform(-1, (float)mult);
        }

        // We must account for transforms with doubles, since that is easily confused with
        // an int as a parameter and choose the wrong function
        public void Transform(int whichYear, double mult)
        {
            this.Transform(whichYear, (float)mult);
        }


        private static string[] months = { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };

        // Get the specified month as a string in three-letter abbreviation form. m is 1-based
        public static string GetMonthName(int m, YearTypeEnum yearType)
        {
            // GetMonthIdx takes a 0-based month. The name comes from the current culture, so it is
            // not always English. For irrigation, m = 1 gives index 10, which is "Nov".
            return System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(GetMonthIdx(m - 1, yearType) + 1).Substring(0, 3);
        }
        public static string GetMonthName(int m)
        {
            return GetMonthName(m, YearTypeEnum.CALENDAR);
        }
        public static int GetMonthIdx(int m, YearTypeEnum yearType)
        {
            switch (yearType)
            {
                case YearTypeEnum.CALENDAR:
                    return m;
                case YearTypeEnum.IRRIGATION:
                    // Irrigation years begin in November, so irrigation month 0 is calendar index
                    // 10. USGS years begin in October.
                    return (m + 10) % 12;
                case YearTypeEnum.USGS:
                    return (m + 9) % 12;
            }
            return 0;
        }

        public static int GetMonthNumber(string monthName)
        {
            for (int ii = 0; ii < 12; ii++)
            {
                // Only the first three letters are compared, without regard to case. A name
                // shorter than three characters throws ArgumentOutOfRangeException.
                string lname = monthName.Substring(0, 3).ToLower();
                if (lname == months[ii])
                {
                    // The returned month is 0-based.
                    return ii;
                }
            }
            throw new Exception("Bad month: " + monthName);

        }
        // Get the number of days in a given month of the year. Handles leap years. m is the
        // 0-based month index within the given year type
        public static int GetDaysInMonth(int year, int m, YearTypeEnum yeartype)
        {
            int offset = 0;
            if (yeartype == YearTypeEnum.IRRIGATION)
                offset = 10;
            else if (yeartype == YearTypeEnum.USGS)
                offset = 9;
            // The offset turns a water-year month into a calendar month, but the year is not
            // shifted. For example, irrigation month 0 of 2004 is counted as November 2004.
            return DateTime.DaysInMonth(year, (m + offset) % 12 + 1);
        }

        // Allows us to merge value sets together
        // if t1.StartYear==-1, then t1 is assumed to be blank
        // if t2.StartYear==-1, then t2 is assumed to be blank
        public static TimeData operator +(TimeData t1, TimeData t2)
        {
            if (t1.timeMode != t2.timeMode)
            { throw new Exception("Time modes are not the same."); }

            // If only one side holds data, a deep copy of that side is returned. This keeps the
            // result separate from both operands.
            if (t1.StartYear < 0 && t2.StartYear >= 0)
                return (TimeData)Copy.DeepCopy(t2);
            if( t2.StartYear < 0 && t1.StartYear >= 0)
                return (TimeData)Copy.DeepCopy(t1);
            if (t2.StartYear < 0 && t1.StartYear < 0)
                return (TimeData)Copy.DeepCopy(t1);
            TimeData tsout = new TimeData(t1.TimeMode, t1.aggType);

            // The output covers the union of both ranges. Years in the gap between two ranges that
            // do not meet keep their default values.
            int startYear = Math.Min(t1.StartYear, t2.StartYear);
            int endYear = Math.Max(t1.EndYear, t2.EndYear);
            tsout.SetPeriod(startYear, endYear);
            for (int yr = tsout.StartYear; yr <= tsout.EndYear; yr++)
            {
                if (t1.StartYear <= yr && yr <= t1.EndYear)
                {
                    if (t2.StartYear <= yr && yr <= t2.EndYear)
                    {
                        // A year present in both operands is combined with YearlyData's +
                        // operator.
                        tsout[yr] = t1[yr] + t2[yr];
                    }
                    else
                    {
                        // A year present in only one operand is deep copied, so the result
                        // does not share that YearlyData with the operand.
                        tsout[yr] = (YearlyData)Copy.DeepCopy(t1[yr]);
                    }
                }
                else
                {
                    if (t2.StartYear <= yr && yr <= t2.EndYear)
                    {
                        tsout[yr] = (YearlyData)Copy.DeepCopy(t2[yr]);
                    }
                }
            }
            return tsout;
        }

        public void RemoveNegatives()
        {
			foreach( YearlyData yd in this.yearlyData )
			{
				for( int i = 0; i < yd.Data.Count; i++ )
				{
                    yd.Data[i] = Math.Max(yd.Data[i], 0.0f);
				}
			}
        }

        // This is used for creating a deep copy of the object. Explicitly
        // we are using the default values for newer members and using
        // the values from the old object for old members
        [OnDeserializing()]
        private void SetOptionalValues(StreamingContext sc)
        {
        }

        public object Clone()
        {
            // The clone is a deep copy made through binary serialization, so YearlyData must stay
            // serializable.
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, this);
            ms.Position = 0;

            return (TimeData)formatter.Deserialize(ms);
        }


        // Enumeration stuff
        public IEnumerator<YearlyData> GetEnumerator()
        {
            return new YearlyDataEnumerator(this.yearlyData);
        }

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new YearlyDataEnumerator(this.yearlyData);
		}

		private class YearlyDataEnumerator : IEnumerator<YearlyData>
		{
			public List<YearlyData> yd_list;
            private int position = -1;

			public YearlyDataEnumerator(List<YearlyData> list)
			{
				this.yd_list = list;
			}

            // Enumerator
            #region IEnumerator interface implementation 
            IEnumerator<YearlyData> getEnumerator()
            {
                return this;
            }

            public bool MoveNext()
            {
                position++;
                // The enumerator works on the live list. Adding or removing years during
                // enumeration changes what it returns, and no exception is raised.
                return (position < yd_list.Count);
            }


            public void Reset()
            {
                position = -1;
            }

            public YearlyData Current
            {
                get 
				{
                    try
                    {
                        // List indexing throws ArgumentOutOfRangeException, not
                        // IndexOutOfRangeException, so reading Current outside the list throws
                        // that type.
                        return yd_list[position];
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new System.InvalidOperationException();
                    }
				}
            }

            public void Dispose()
            {
                // After Dispose the enumerator cannot be used again.
                this.yd_list = null;
            }

			object IEnumerator.Current 
			{ 
				get { return this.Current; } 
			} 
            #endregion  
        }

        // This allows the capability of finding a yearlydata that contains the given year
        // in the IEnumerable interface
        public class YearlyDataFind
        {
            private int year;

            public bool FilterByYear(YearlyData yd)
            {
                return yd.Year == this.year;
            }

            public YearlyDataFind(int _year)
            {
                this.year = _year;
            }
        };

    }
	// Special class that will throw this exception if the data is bad and doesn't make
	// sense for some reason.
	public class DataError : Exception
	{
		public DataError(string message) : base( message )
		{
			return;
		}
	}
}
