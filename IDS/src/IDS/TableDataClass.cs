/*
 * Presents a TimeData series in a SourceGrid. The grid pulls every cell through the
 * IObjectGridData members: GetValue, SetValue, RowCount, ColumnCount and the name getters.
 * UpdateTable stores the display settings (time mode, year type, years, precision, comparison
 * data) and then asks the grid to rebuild, so those settings must be set before any read. In
 * YEARLY mode there is one row per year and one column. MONTHLY has one row per year and twelve
 * month columns. DAILY has one row per month and 31 day columns. UpdateTable_old fills cells
 * directly instead, and MakeGraph plots a series into a reusable GraphForm.
 */
using System;
using System.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid;
using System.Windows.Forms;
using ZedGraph;

namespace IDS
{
    #region IGridData Implementation
    /// <summary>
    /// This class is designed to handle the conversion of TimeData objects to tabular data
    /// that can be plotted in a SourceGrid.
    /// </summary>
    public class TableDataClass : IObjectGridData
    {
		public static char[] SplitDateChars = new char[] { '/' };
        /// <summary>
        /// The grid this object feeds. UpdateTable calls BuildGrid on it, and UpdateTable_old
        /// writes its cells directly.
        /// </summary>
        protected IDSGrid grd = null;
        /// <summary>
        /// Stay zero until SetHistoricalYears is called. Only UpdateTable_old reads them, to shade
        /// rows.
        /// </summary>
        protected int histStartYear, histEndYear; // Years which define the historical period.

        /// <summary>
        /// With startYear left at its default of 0, this -1 makes RowCount return 0 until
        /// UpdateTable sets real years.
        /// </summary>
        protected int endYear = -1;
        protected TimeData td = null; // TimeData associated wtih this display
        /// <summary>
        /// When non-null, UpdateTable_old compares each value against this series and shades the
        /// cells that differ.
        /// </summary>
        protected TimeData td_prev = null; // TimeData which contains data to show in comparison
        protected TimeData.TimeEnum timeMode;
        protected TimeData.YearTypeEnum yearType;
        protected int startYear;

        /// <summary>
        /// A negative value shows values unrounded. Zero or more is the digit count passed to
        /// Math.Round in GetValue and UpdateTable_old.
        /// </summary>
        public int Precision;

        /// <summary>
        /// Registers this object as the grid's DataSource, so the grid reads its size and cells
        /// from this class from now on.
        /// </summary>
        public TableDataClass(ref IDSGrid theGrid)
        {
            this.grd = theGrid;
            grd.RowsExtra = 0;
            grd.DataSource = this;
        }

        /// <summary>
        /// Set the historical period of the data.  Only needed if you want the
        /// historical values to show up with a shaded background.
        /// </summary>
        /// <param name="_histStartYear"></param>
        /// <param name="_histEndYear"></param>
        public void SetHistoricalYears(int _histStartYear, int _histEndYear)
        {
            this.histStartYear = _histStartYear;
            this.histEndYear = _histEndYear;
        }

		/// <summary>
		/// The year range counts both ends: startYear 1990 and endYear 1999 give 10.
		/// </summary>
		protected int NYears
		{
			get
			{
				return endYear - startYear + 1;
			}
		}

        /// <summary>
        /// Stores the TimeData with its formatting information.  Triggers the loading
        /// of new data into the sourceGrid.
        /// </summary>
        /// <param name="_timeMode">YEARLY,MONTHLY, or DAILY depending on the precision of your data.</param>
        /// <param name="_yearType">CALENDAR, WATER, or HYDRO depending on the type of year.</param>
        /// <param name="_td">The TimeData to display</param>
        /// <param name="_prec">The precision to display, or -1 for all.</param>
        /// <param name="_startYear">Year to start display.</param>
        /// <param name="_endYear">Year to end the display.</param>
        /// <param name="_td_prev">A previous TimeData to compare this one to, or null if none.</param>
        /// <returns>True if the update was performed successfully.</returns>
        public bool UpdateTable(TimeData.TimeEnum _timeMode, TimeData.YearTypeEnum _yearType, ref TimeData _td, int _prec, int _startYear, int _endYear, TimeData _td_prev)
        {
            // Every field is stored before BuildGrid, because the rebuild reads RowCount,
            // ColumnCount and GetValue, and those depend on these fields.
            this.td = _td;
            td_prev = _td_prev;
            timeMode = _timeMode;
            yearType = _yearType;
            startYear = _startYear;
            endYear = _endYear;
            this.Precision = _prec;
            // Always returns true; the result does not say whether the grid could read the data.
            grd.BuildGrid(); //Fill with data
            return true;
        }
        /// <summary>
        /// Builds the grid cell by cell instead of through the data-source members, and adds row
        /// headers, difference shading and historical shading.
        /// </summary>
        public bool UpdateTable_old(TimeData.TimeEnum _timeMode, TimeData.YearTypeEnum _yearType, ref TimeData _td, int _prec, int _startYear, int _endYear, TimeData _td_prev)
        {
            this.td = _td;
            this.td_prev = _td_prev;
            this.timeMode = _timeMode;
            this.yearType = _yearType;
            this.startYear = _startYear;
            this.endYear = _endYear;
            this.Precision = _prec;

            int numYears = endYear - startYear + 1;

            SourceGrid.Cells.Views.Cell cell_history = new SourceGrid.Cells.Views.Cell();
            cell_history.BackColor = Color.LightGreen;
            SourceGrid.Cells.Views.Cell cell_diff = new SourceGrid.Cells.Views.Cell();
            cell_diff.BackColor = Color.LightYellow;

            SourceGrid.Cells.Views.Cell cell_normal = new SourceGrid.Cells.Views.Cell();
            cell_history.BackColor = Color.White;

            // Counts data rows plus one header row. For example, 2000 to 2002 gives 4 rows in
            // YEARLY or MONTHLY mode, and 3*12+1 = 37 in DAILY mode.
            int rows = numYears + 1; // Not including header
            if (timeMode == TimeData.TimeEnum.DAILY) // In Daily mode there is a row for each month
                rows = numYears * 12 + 1; // Not including header

            // A missing series or a negative start year leaves only the header row.
            if (td == null || startYear < 0)
            {
                grd.RowsCount = 1; // Clear everything
            }
            else
            {
                /*******************
                 * Make Col Headers
                 *******************/
                if (timeMode == TimeData.TimeEnum.YEARLY)
                {
                    // Column 0 holds the row headers, so YEARLY needs 2 columns, MONTHLY 13 and
                    // DAILY 32.
                    grd.Redim(rows, 2);
                    grd[0, 1] = new SourceGrid.Cells.ColumnHeader("Annual");
                }
                else if (timeMode == TimeData.TimeEnum.MONTHLY)
                {
                    grd.Redim(rows, 13);
                    for (int month = 1; month <= 12; month++)
                    {
                        SourceGrid.Cells.ColumnHeader hdr = new SourceGrid.Cells.ColumnHeader(TimeData.GetMonthName(month));
                        hdr.AutomaticSortEnabled = false;
                        grd[0, month] = hdr;
                    }
                }
                else if (timeMode == TimeData.TimeEnum.DAILY)
                {
                    grd.Redim(rows, 32);
                    for (int day = 1; day <= 31; day++)
                    {
                        SourceGrid.Cells.ColumnHeader hdr = new SourceGrid.Cells.ColumnHeader(day);
                        hdr.AutomaticSortEnabled = false;
                        grd[0, day] = hdr;
                    }
                }
                else
                    throw new Exception("Time mode not set.");

                for (int year = startYear; year <= endYear; year++)
                {
                    // The row is offset by one for the header row, so the first year lands on grid
                    // row 1.
                    int row = year - startYear;
                    int firstRow = row + 1;
                    // YEARLY visits a single pass per year, while the other modes visit twelve
                    // months.
                    int numMonths = 1;
                    if (timeMode != TimeData.TimeEnum.YEARLY)
                        numMonths = 12;

                    for (int month = 0; month < numMonths; month++)
                    {
                        int numDays = 1;
                        if (timeMode == TimeData.TimeEnum.DAILY)
                        {
                            // In DAILY mode each month has its own row. For startYear 2000, year
                            // 2001 and month index 2 (March), the row is 1*12+2+1 = 15.
                            numDays = TimeData.GetDaysInMonth(year, month, yearType);
                            firstRow = row * 12 + month + 1;
                        }
                        else
                        {
                            // YEARLY and MONTHLY show the year as the row header. DAILY sets its
                            // own month/year header inside the day loop.
                            SourceGrid.Cells.RowHeader hdr = new SourceGrid.Cells.RowHeader(year.ToString());
                            grd[firstRow, 0] = hdr;
                        }

                        for (int day = 0; day < numDays; day++)
                        {
                            // Starts as NoData, so a cell with no value shows "---" and is never
                            // shaded as different.
                            double val = YearlyData.NoData;
                            double val_prev = YearlyData.NoData;

                            if (timeMode == TimeData.TimeEnum.DAILY)
                                firstRow = row * 12 + month + 1;

                            // Maps the current period to a column: 1 for the annual value, the
                            // month number for MONTHLY, or the day number for DAILY.
                            int col = 0;
                            switch (timeMode)
                            {
                                case TimeData.TimeEnum.YEARLY:
                                    col = 1;
                                    break;
                                case TimeData.TimeEnum.MONTHLY:
                                    col = month + 1;
                                    break;
                                case TimeData.TimeEnum.DAILY:
                                    col = day + 1;
                                    SourceGrid.Cells.RowHeader hdrday = new SourceGrid.Cells.RowHeader((month + 1).ToString() + "/" + year.ToString());
                                    grd[firstRow, 0] = hdrday;
                                    break;
                            }

                            try
                            {
                                switch (timeMode)
                                {
                                    case TimeData.TimeEnum.YEARLY:
                                        val = td.GetValueDate(yearType, year);
                                        if (td_prev != null)
                                            val_prev = td_prev.GetValueDate(yearType, year);
                                        break;
                                    case TimeData.TimeEnum.MONTHLY: // All data must be given incremented indices starting from 0
                                        val = td.GetValueDate(yearType, year, month + 1);
                                        if (td_prev != null)
                                            val_prev = td_prev.GetValueDate(yearType, year + 1, month + 1);
                                        break;
                                    case TimeData.TimeEnum.DAILY:
                                        val = td.GetValueDate(yearType, year, month + 1, day + 1);
                                        if (td_prev != null)
                                            val_prev = td_prev.GetValueDate(yearType, year, month + 1, day + 1);
                                        break;
                                }
                                if (val == YearlyData.NoData) // A.k.a is null
                                    grd[firstRow, col] = new SourceGrid.Cells.Cell("---");
                                else
                                {
                                    // Rounding changes only what is shown; the stored series is
                                    // left as it is.
                                    if (Precision >= 0)
                                        val = Math.Round(val, Precision);
                                    grd[firstRow, col] = new SourceGrid.Cells.Cell(val, typeof(double));
                                }
                            }
                            catch (DataError)
                            {
                                // A date the series cannot supply shows as "---" instead of
                                // stopping the build.
                                grd[firstRow, col] = new SourceGrid.Cells.Cell("---");
                            }

                            // A cell is shaded yellow only when a comparison value exists and
                            // differs from the current value.
                            if (val_prev != YearlyData.NoData && val != val_prev)
                            {
                                grd[firstRow, col].View = cell_diff;
                            }
                        }
                    }
                }

                // highlight historical if so requested
                for (int year = startYear; year <= endYear; year++)
                {
                    // A year is shaded when it is after histEndYear (only if histEndYear is
                    // positive) or before histStartYear.
                    if ((year > this.histEndYear && this.histEndYear > 0) || // Don't highlight if before beginning
                         year < this.histStartYear)
                    {
                        // Creates a new view object for each matching year.
                        cell_history = new SourceGrid.Cells.Views.Cell();
                        cell_history.BackColor = Color.LightGreen;
                        if (timeMode != TimeData.TimeEnum.DAILY)
                        {
                            for (int col = 1; col < grd.ColumnsCount; col++)
                                grd[year - startYear + 1, col].View = cell_history;
                        }
                        else
                        {
                            for (int month = 0; month < 12; month++)
                            {
                                // In DAILY mode all twelve month rows of the year are shaded,
                                // using the same row formula as above.
                                int firstRow = (year - startYear) * 12 + month + 1;
                                for (int col = 1; col < grd.ColumnsCount; col++)
                                    grd[firstRow, col].View = cell_history;
                            }
                        }
                    }
                }
            }
            // Resizes the columns to fit the new cells before repainting.
            grd.Columns.AutoSize(false);
            grd.Refresh();
            return true;
        }

        /// <summary>
        /// Only updates the TimeData.  Will be called when changes happen.
        /// </summary>
        /// <param name="_td">The TimeData to display.</param>
        /// <param name="prec">The precision to display.</param>
        /// <returns></returns>
        public bool UpdateTable(TimeData.TimeEnum _timeMode, TimeData.YearTypeEnum _yearType, ref TimeData _td, int prec)
        {
            // A null series returns false and leaves the current display untouched.
            if (_td == null)
                return false;
            else
            {
                // Shows the whole range the series itself reports, with no comparison series.
                return UpdateTable(_timeMode, _yearType, ref _td, prec, _td.StartYear, _td.EndYear, null);
            }
        }
        /// <summary>
        /// Updates the TimeData.  Usually this will be called in constructors.
        /// </summary>
        /// <param name="_td">The TimeData to display</param>
        /// <returns></returns>
        public bool UpdateTable(TimeData.TimeEnum _timeMode, TimeData.YearTypeEnum _yearType, ref TimeData _td)
        {
            /** Use all the TimeData. **/
            return UpdateTable(_timeMode, _yearType, ref _td, -1, _td.StartYear, _td.EndYear, null);
        }

        /// <summary>
        /// Turns the edited cell's grid position into a date and writes the new value straight into
        /// td. Rows and columns count the header, so both subtract one. In DAILY mode with
        /// startYear 2000, row 14 and column 5 give day 5, month (13 % 12)+1 = 2 and year
        /// 2000+13/12 = 2001. Parts a mode does not use stay -1.
        /// </summary>
        internal void Editor_Validating(object sender, ValidatingCellEventArgs e)
        {
            int day = -1;
            int month = -1;
            int year = -1;
            switch (timeMode)
            {
                case TimeData.TimeEnum.DAILY:
                    day = (e.CellContext.Position.Column - 1) + 1; //User index is supposed to start at 0
                    month = ((e.CellContext.Position.Row - 1) % 12) + 1;
                    year = startYear + ((e.CellContext.Position.Row - 1) / 12);
                    break;
                case TimeData.TimeEnum.MONTHLY:
                    month = (e.CellContext.Position.Column - 1) + 1;
                    year = startYear + e.CellContext.Position.Row - 1;
                    break;
                case TimeData.TimeEnum.YEARLY:
                    year = startYear + e.CellContext.Position.Row - 1;
                    break;
            }
            // Convert.ToSingle throws if the new value cannot be converted, so nothing is written
            // in that case.
            this.td.SetValueDate(this.yearType, Convert.ToSingle(e.NewValue), year, month, day);
        }


        #region Sending the data to GraphForm

        /// <summary>
        /// Shared by MakeGraph calls, so several series can go into one form until the form is
        /// disposed.
        /// </summary>
        GraphForm gf = null;

		/// <summary>
		/// Initializes a new GraphForm for the data.  Called by MakeGraph if a new form is needed.
		/// </summary>
		public void InitializeGraph(string title)
		{
			// Picks the x-axis date unit from the current time mode, using days unless the mode is
			// MONTHLY or YEARLY.
			DateUnit dateunit = DateUnit.Day;
			if (timeMode == TimeData.TimeEnum.MONTHLY)
				dateunit = DateUnit.Month;
			else if (timeMode == TimeData.TimeEnum.YEARLY)
				dateunit = DateUnit.Year;
			gf = new GraphForm(title, dateunit);
		}

        /// <summary>
        /// Call after data is done being collected to show graph
        /// </summary>
        /// <param name="graph_td">the timedata to add.</param>
        public void MakeGraph(TimeData graph_td, string title, string paramTitle, string xtitle, string ytitle)
        {
            // A new form is made the first time, and again after the user closes the old one.
            if (gf == null || gf.IsDisposed)
            {
                this.InitializeGraph(title);
            }
            gf.Hide(); // make sure that this is not displayed until all data has been plotted
            GraphData gd = null;
            // A non-null title always starts a new graph in the form. A null title adds to the
            // last graph, unless the form has none yet.
            if (gf.GraphDataList.Count == 0 || title != null) { //If no graphDataList in the gf, add one
				gd = gf.AddGraph(title, xtitle, ytitle, GraphData.GraphType.Line);
            } else { //Use the last graphDataList that was added to the form
				gd = gf.GraphDataList[gf.GraphDataList.Count - 1];
            }

            // Adds one named point series to the chosen graph, and the loops below fill it.
            ZedGraph.PointPairList pplist = gd.AddSet(paramTitle);

            double val;
            int monthmax;
            // Walks each YearlyData in the series. Points equal to NoData are skipped in every
            // mode, which leaves gaps in the line.
            foreach(YearlyData thisyear in graph_td)
			{
                monthmax = 12;
				if (timeMode == TimeData.TimeEnum.YEARLY)
				{
					// YEARLY mode reads the year's value through the index pair -1, -1 and plots
					// it at January 1.
					val = thisyear[-1, -1];
                    if(val != YearlyData.NoData)
                    { 
					    pplist.Add(new ZedGraph.XDate(thisyear.Year, 1, 1), val);
                    }
				}
				else
				{
					for (int month = 0; month < monthmax; month++)
					{
						if (timeMode == TimeData.TimeEnum.MONTHLY)
						{
							val = thisyear[month+1, -1];
                            if (val != YearlyData.NoData)
                            { 
							    pplist.Add(new ZedGraph.XDate(thisyear.Year, month+1, 1), val);
                            }
						}
						else
						{
							// The day count comes from the calendar month of thisyear.Year, so
							// February has 29 days in leap years.
							int days = DateTime.DaysInMonth(thisyear.Year, month + 1);
							for (int day = 0; day < days; day++)
							{
								val = thisyear[month+1, day+1];
                                if (val != YearlyData.NoData)
                                { 
								    pplist.Add(new ZedGraph.XDate(thisyear.Year, month+1, day+1), val);
                                }
							}
						}
					}
				}
			}
            gf.Show();
        }

        /// <summary>
        /// Plots the series that was last passed to UpdateTable.
        /// </summary>
        public void MakeGraph(string title, string paramTitle, string xtitle, string ytitle)
        {
            MakeGraph(td, title, paramTitle, xtitle, ytitle);
        }
        #endregion

		/// <summary>
		/// Adjust the display period using row numbers.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
        public void ChangePeriod(int start, int end)
        {
            // Sets the series period, then rebuilds using start and end as the first and last
            // display years, keeping the mode, precision and comparison data.
            td.SetPeriod(start, end);
            UpdateTable(this.timeMode, this.yearType, ref td, this.Precision, start, end, this.td_prev);
        }

        #region IGridData Implementation
        /// <summary>
        /// Returns the value shown in the given cell.
        /// </summary>
        /// <param name="irow"></param>
        /// <param name="icol"></param>
        /// <returns></returns>
        public virtual object GetValue(int irow, int icol)
        {
            // The cell's row and column become a date according to timeMode, and the value is read
            // from td.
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
                        int iYear = startYear + irow;
                        int month = icol+1;
                        result = td.GetValueDate(yearType, iYear, month);
                        break;
                    case TimeData.TimeEnum.DAILY:
                        // In DAILY mode there are twelve rows per year. With startYear 2000, irow
                        // 14 and icol 4 read 2001, month 3, day 5.
                        int yr = irow / 12;
                        int mo = irow % 12;
                        int year = startYear + yr;
                        int monthOfYear = mo + 1;
                        int day = icol + 1;
                        result = td.GetValueDate(yearType, year, monthOfYear, day);
                        break;
                }
            }
            catch (DataError)
            {
                // A date the series cannot supply is reported to the caller as InvalidCellError.
                throw new InvalidCellError();
            }

            // NoData is shown as "-" instead of a number.
            if (result == (double)YearlyData.NoData)
                return "-";

            if (this.Precision < 0)
                return result; // Return all precision
            else
                return (Math.Round(result, this.Precision));
        }
        /// <summary>
        /// Writes through the same row and column mapping as GetValue. A null value is stored as
        /// NoData, which clears the cell. Always returns true.
        /// </summary>
        public virtual bool SetValue(int irow, int icol, Object val)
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
                    int iYear = startYear + irow;
                    int month = icol + 1;
                    td.SetValueDate(yearType, Convert.ToSingle(val), iYear, month);
                    break;
                case TimeData.TimeEnum.DAILY:
                    int yr = irow / 12;
                    int mo = irow % 12;
                    int year = startYear + yr;
                    int monthOfYear = mo + 1;
                    int day = icol + 1;
                    td.SetValueDate(yearType, Convert.ToSingle(val), year, monthOfYear, day);
                    break;
            }
            return true;
        }
        /// <summary>
        /// Gives 0 before any years are set. Otherwise it is the number of years, times twelve in
        /// DAILY mode.
        /// </summary>
        public virtual int RowCount
        {
            get
            {
                if (endYear <= 0 && startYear <= 0)
                    return 0;
                int rowCount = NYears;
                if (timeMode == TimeData.TimeEnum.DAILY)
                    rowCount = NYears * 12;
                return rowCount;
            }
        }
        /// <summary>
        /// Gives 1, 12 or 31 data columns by mode. Columns for days a month does not have still
        /// exist.
        /// </summary>
        public virtual int ColumnCount
        {
			get
			{
				if (timeMode == TimeData.TimeEnum.YEARLY)
					return 1;
				else if (timeMode == TimeData.TimeEnum.MONTHLY)
					return 12;
				else if (timeMode == TimeData.TimeEnum.DAILY)
					return 31;
				else
					throw new Exception("Time mode not defined.");
			}
        }
        /// <summary>
        /// Every column reports float? no matter the mode.
        /// </summary>
        public Type GetDataType(int c)
        {
            return typeof(float?);
        }
        public object[] GetDataChoices(int c)
        {
            return null;
        }
        /// <summary>
        /// Returns 0 for every column, because GetDataType never gives String.
        /// </summary>
        public object GetMinValue(int c)
        {
            if (GetDataType(c) != typeof(String))
                return 0;
            return null;
        }
        public object GetMaxValue(int c)
        {
            return null;
        }
        /// <summary>
        /// Rows are fixed by the year range, so adding one does nothing.
        /// </summary>
        public void Add()
        {

        }
        /// <summary>
        /// In YEARLY mode only column 0 has a name. In the other modes c becomes a month name or a
        /// day number, and a negative c gives "".
        /// </summary>
        public virtual string GetColumnName(int c)
        {
            if (timeMode == TimeData.TimeEnum.YEARLY)
            {
                if (c == 0)
                    return "Annual";
            }
            else if (timeMode == TimeData.TimeEnum.MONTHLY)
            {
                if (c >= 0)
                    return TimeData.GetMonthName(c + 1);
            }
            else if (timeMode == TimeData.TimeEnum.DAILY)
            {
                int day = c + 1;
                if (c >= 0)
                    return day.ToString();
            }
            return "";
        }
        /// <summary>
        /// YEARLY and MONTHLY rows are named by year. DAILY rows are named "year, month": r = 14
        /// with startYear 2000 gives "2001, 3".
        /// </summary>
        public virtual object GetRowName(int r)
        {
            if (timeMode == TimeData.TimeEnum.YEARLY)
            {
                return r + this.startYear;
            }
            else if (timeMode == TimeData.TimeEnum.MONTHLY)
            {
                return r + this.startYear;
            }
            else if (this.timeMode == TimeData.TimeEnum.DAILY)
            {
                int yr = r / 12 + this.startYear;
                int mo = r % 12;
                return String.Format("{0}, {1}", yr, mo + 1);
            }
            return "";
        }
		public virtual string GetHeaderRowName()
		{
			if (timeMode == TimeData.TimeEnum.YEARLY)
			{
				return "Annual";
			}
			else if (timeMode == TimeData.TimeEnum.MONTHLY)
			{
				return "Year";
			}
			else if (this.timeMode == TimeData.TimeEnum.DAILY)
			{
				return "Month/Year";
			}
			// An unknown time mode has no header name and throws.
			throw new Exception("Invalid request.");
		}
        /// <summary>
        /// Rows come from the year range, so they cannot be deleted, and this always reports
        /// failure.
        /// </summary>
        public bool DeleteRow(int r)
        {
            return false;
        }
        /// <summary>
        /// The foreground is always black, and background and font are never changed.
        /// </summary>
        public bool ChangesFGColor
        {
            get { return true; }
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

        /// <summary>
        /// Return the allowed values for a given cell, if limited.  Otherwise returns null.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public System.Array GetDataChoices(int r, int c)
        {
            return null;
        }

        #endregion

    }

    #endregion

}
