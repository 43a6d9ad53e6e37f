/*
 * Shows a TimeData series as one long column, with one row per year, per month or per day, by
 * changing how TableDataClass maps rows to dates. In DAILY mode an optional
 * DisplayStart/DisplayEnd window limits the rows. It applies only when DisplayEnd is after
 * DisplayStart, and GetRowName, GetValue, SetValue and RowCount all check that same condition.
 * Setting either bound rebuilds the grid.
 */
using System;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid;
using System.Windows.Forms;

namespace IDS
{
    /// <summary>
    /// This class is designed to handle the conversion of TimeData objects to tabular data
    /// that can be plotted in a SourceGrid.
    /// </summary>
    public class TableDataClassSingle : TableDataClass
    {
        /// <summary>
        /// The single column's header text, shown for every column index.
        /// </summary>
        private string colLabel = "Value";
        /// <summary>
        /// Sets the end date before the start date, so the display window starts out off and DAILY
        /// mode shows whole years. The base constructor has already set the grid, so the BuildGrid
        /// calls from these setters have a grid to rebuild.
        /// </summary>
        public TableDataClassSingle(ref IDSGrid grid, string dataLabel)
            : base(ref grid)
        {
            this.colLabel = dataLabel;
            this.DisplayStart = new DateTime(1901, 1, 1);
            this.DisplayEnd = new DateTime(1900, 1, 1);
        }

        // Used for displaying part of the data instead of all of it.
        private DateTime displayStart;
        /// <summary>
        /// Each assignment rebuilds the grid at once, so setting both bounds rebuilds it twice.
        /// </summary>
        public DateTime DisplayStart
        {
            get { return this.displayStart; }
            set { this.displayStart = value; this.grd.BuildGrid(); }
        }
        private DateTime displayEnd;
        public DateTime DisplayEnd
        {
            get { return this.displayEnd; }
            set { this.displayEnd = value; this.grd.BuildGrid(); }
        }

        #region IGridData Implementation
        public override string GetColumnName(int c)
        {
            return colLabel;
        }

        /// <summary>
        /// Name of the row-header
        /// </summary>
        /// <returns></returns>
        public override string GetHeaderRowName()
        {
            return "Date";
        }
        public override object GetRowName(int r)
        {
			if (timeMode == TimeData.TimeEnum.YEARLY)
			{
				return (r + this.startYear).ToString();
			}
			else if (timeMode == TimeData.TimeEnum.MONTHLY)
			{
				// In MONTHLY mode each month has its own row: r = 14 with startYear 2000 gives
				// "2001, 3".
				int yr = r / 12 + this.startYear;
				int mo = r % 12;
				return String.Format("{0}, {1}", yr, mo + 1);
			}
			else if (this.timeMode == TimeData.TimeEnum.DAILY)
            { // Construct a date from r.
                // Counts days forward from January 1 of startYear, or from DisplayStart when the
                // window is on, and formats the date as "year - MM - dd".
                DateTime rowVal = new DateTime(this.startYear, 1, 1);
                if (this.DisplayEnd > this.DisplayStart)
                    rowVal = this.DisplayStart;
                rowVal = rowVal.AddDays(r);
                return String.Format("{0} - {1:00} - {2:00}", rowVal.Year, rowVal.Month, rowVal.Day);
            }
            return "";
        }
        public override object GetValue(int irow, int icol)
        {
            double result = 0.0d;
            try
            {
                switch (this.timeMode)
                {
                    case TimeData.TimeEnum.YEARLY:
                        int Year = startYear + irow;
                        result = td.GetValueDate(yearType, Year);
                        break;
                    case TimeData.TimeEnum.MONTHLY:
                        int yr = irow / 12;
                        int mo = irow % 12;
                        int iYear = startYear + yr;
                        int month = mo + 1;
                        result = td.GetValueDate(yearType, iYear, month);
                        break;
                    case TimeData.TimeEnum.DAILY:
                        // Row 40 with startYear 2000 and no window reads February 10, 2000. With
                        // the window on, it reads the day 40 days after DisplayStart.
                        DateTime dayToGet = new DateTime(this.startYear, 1, 1).AddDays(irow);
                        if (this.DisplayEnd > this.DisplayStart)
                            dayToGet = this.DisplayStart.AddDays(irow);
                        result = td.GetValueDate(yearType, dayToGet.Year, dayToGet.Month, dayToGet.Day);
                        break;
                }
            }
            catch (DataError)
            {
                throw new InvalidCellError();
            }

            // NoData is shown as "-", and other values are rounded by Precision as in the base
            // class.
            if (result == (double)YearlyData.NoData)
                return "-";

            if (this.Precision < 0)
                return result; // Return all precision
            else
                return (Math.Round(result, this.Precision));
        }
        /// <summary>
        /// Uses the same row-to-date mapping as GetValue, so an edit lands on the date shown in
        /// that row. A null value stores NoData.
        /// </summary>
        public override bool SetValue(int irow, int icol, Object val)
        {
            if (val == null) // clearing values here - set to NoData value
            {
                val = YearlyData.NoData;
            }
            switch (timeMode)
            {
                case TimeData.TimeEnum.YEARLY:
                    int Year = startYear + irow;
                    td.SetValueDate(yearType, Convert.ToSingle(val), Year);
                    break;
                case TimeData.TimeEnum.MONTHLY:
                    int yr = irow / 12;
                    int mo = irow % 12;
                    int iYear = startYear + yr;
                    int month = mo + 1;
                    td.SetValueDate(yearType, Convert.ToSingle(val), iYear, month);
                    break;
                case TimeData.TimeEnum.DAILY:
                    DateTime dayToGet = new DateTime(this.startYear, 1, 1).AddDays(irow);
                    if (this.DisplayEnd > this.DisplayStart)
                        dayToGet = this.DisplayStart.AddDays(irow);
                    td.SetValueDate(yearType, Convert.ToSingle(val), dayToGet.Year, dayToGet.Month, dayToGet.Day);
                    break;
            }
            return true;
        }
        public override int RowCount
        {
            get
            {
                int retVal = 0;
                // Gives no rows until real years are set.
                if (this.endYear <= 0 && this.startYear <= 0)
                {
                    retVal = 0;
                }
                else
                {
                    int rowCount = this.NYears;
                    if (this.timeMode == TimeData.TimeEnum.MONTHLY)
                    {
                        rowCount = this.NYears * 12;
                    }
                    else if (this.timeMode == TimeData.TimeEnum.DAILY)
                    {
                        if (this.DisplayStart < this.DisplayEnd)
                        {
                            // The window includes both ends: January 1 to January 31 is 30 days
                            // apart, so 31 rows.
                            TimeSpan diff = this.DisplayEnd - this.DisplayStart;
                            rowCount = diff.Days + 1;
                        }
                        else
                        {
                            rowCount = 0;
                            // Without a window, each year from startYear to endYear adds 365 days,
                            // or 366 in a leap year.
                            for (int i = this.startYear; i <= this.endYear; i++)
                            {
                                rowCount += DateTime.IsLeapYear(i) ? 366 : 365;
                            }

                        }
                    }
                    retVal = rowCount;
                }
                return retVal;
            }
        }
        /// <summary>
        /// Every mode shows a single value column.
        /// </summary>
        public override int ColumnCount
        {
            get
            {
                return 1;
            }
        }
        #endregion

    }
}
