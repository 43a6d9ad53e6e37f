using SourceGrid;
using System;
using System.Collections.Generic;
using System.Data;
using SourceGrid.Cells;
using System.Drawing;
using SWAP_NG.Data;

namespace IDS
{
	/// <summary>
	/// This version of IObjectGridData is for basic data tables (non-timesheet).
	/// It's for tables that should refresh immediately when new data is added.
	/// </summary>
	public class DatatableGridData : IObjectGridData
	{
		protected DataTable dt;
		protected IDB DB;
		private Dictionary<string, string> units;
		private Dictionary<string, Type> choices;
		public DatatableGridData(DataTable dt, Dictionary<string,string> theunits, Dictionary<string,Type> thechoices)
		{
			DT = dt;
			this.units = theunits;
			this.choices = thechoices;
		}

		public DataTable DT
		{
			get { return dt; }
			set { dt = value; }
		}

		/// <summary>
		/// When the DataTable has deleted rows, the irow numbers aren't correct.
		/// This function calculate what row in the DataTable corresponds to the
		/// given row from the Grid.
		/// </summary>
		/// <param name="irow"></param>
		/// <returns></returns>
		public int GetCorrespondingDataTableRow(int irow)
		{
			int dtRow = -1;
			// Walks grid rows 0..irow and skips deleted DataTable rows. With rows [A, deleted, B],
			// grid row 1 maps to table row 2.
			for (int j = 0; j <= irow; ++j)
			{
				dtRow++;
				while (dtRow < DT.Rows.Count && DT.Rows[dtRow].RowState == DataRowState.Deleted)
					dtRow++;
			}
			// Past the end of the table the result is -1, so callers must check for it before
			// indexing Rows.
			if (dtRow >= DT.Rows.Count)
			{
				return -1;
			}
			return dtRow;
		}

		/// <summary>
		/// Called when you want to automatically create new rows in the grid.  Adds the given number of rows.
		/// </summary>
		/// <param name="count"></param>
		public void Add(int count)
		{
			for (int i = 0; i < count; ++i)
				Add();
		}

		/// <summary>
		/// Called when you want to automatically create new rows in the grid.  Adds a single row.
		/// </summary>
		public void Add()
		{
			DT.Rows.Add(DT.NewRow());
		}

		/// <summary>
		/// True if cell background colors are changed based on data.
		/// </summary>
		public bool ChangesBGColor
		{
			get { return true; }
		}
		public virtual bool ChangesFGColor
		{
			get { return false; }
		}

		/// <summary>
		/// Number of columns in the grid.
		/// </summary>
		public int ColumnCount
		{
			get { return DT.Columns.Count; }
		}

		/// <summary>
		/// Called when you want to delete a row in the grid.
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public bool DeleteRow(int r)
		{
			// Compares against the raw row count, which includes deleted rows, so r can pass this
			// check while the mapping still returns -1.
			if (r < DT.Rows.Count)
			{
				int dtRow = GetCorrespondingDataTableRow(r);
				DT.Rows[dtRow].Delete();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Used to get the background color of a cell.
		/// </summary>
		/// <param name="r"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public Color GetBGColor(int r, int c)
		{
			try
			{
				// Reading a cell is how a deleted row is detected. Access throws
				// DeletedRowInaccessibleException, and such cells are shown in red.
				if (r < this.RowCount)
				{
					object o = GetValue(r,c);
				}
				return Color.White;
			}
			catch (DeletedRowInaccessibleException)
			{
				return Color.Red;
			}
		}

		public virtual string GetColumnName(int c)
		{
			string units_s = "";
			if (units != null && units.ContainsKey(DT.Columns[c].ColumnName))
			{
				units_s = " (" + units[DT.Columns[c].ColumnName] + ") ";
			}		
			return DT.Columns[c].ColumnName + units_s;
		}

		public virtual object[] GetDataChoices(int c)
		{
			string thename = GetColumnName(c);
			// Choices are keyed by the displayed column name, which includes any units suffix from
			// GetColumnName, not by the bare DataTable column name.
			if (choices != null && choices.ContainsKey(thename))
			{
				Array enumvalues = Enum.GetValues(choices[thename]);
				String[] result = new string[enumvalues.GetLength(0)];
				for (int i = 0; i < enumvalues.GetLength(0); i++)
				{
					// Each enum member is shown by its description text, in the order
					// Enum.GetValues returns the members.
					result[i] = IDS.EnumUtils.GetDescription((Enum)enumvalues.GetValue(i));
				}
				return result;
			}
			return null;
		}

		public virtual Type GetDataType(int c)
		{
			return DT.Columns[c].DataType;
		}

		/// <summary>
		/// Used to get the foreground color for the given cell.
		/// </summary>
		/// <param name="r"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public virtual Color GetFGColor(int r, int c)
		{
			throw new Exception("Not implemented");
		}

		public string GetHeaderRowName()
		{
			return "";
		}

		/// <summary>
		/// Used to get the maximum value for the given column.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public object GetMaxValue(int c)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Used to get the minimum value for the given column.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public object GetMinValue(int c)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Used to get the name of a specific row in the grid.
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public object GetRowName(int r)
		{
			return r + 1;
		}

		/// <summary>
		/// Used to get the value in the cell at the given row and column.
		/// </summary>
		/// <param name="irow"></param>
		/// <param name="icol"></param>
		/// <returns></returns>
		public virtual object GetValue(int irow, int icol)
		{
			try
			{
				int dtRow = this.GetCorrespondingDataTableRow(irow);
				if (dtRow >= 0)
				{
					// DBNull is turned into null so the grid sees an empty cell.
					if (DT.Rows[dtRow][icol] != System.DBNull.Value)
						return DT.Rows[dtRow][icol];
				}
			}
			catch (DeletedRowInaccessibleException)
			{
			}
			return null;
		}

		/// <summary>
		/// The number of rows in the grid.
		/// </summary>
		public int RowCount
		{
			get
			{
				// Select() with no filter skips deleted rows, so this count matches the numbering
				// used by GetCorrespondingDataTableRow.
				return DT.Select().GetLength(0);
			}
		}

		/// <summary>
		/// Used to put values into the cell.
		/// </summary>
		/// <param name="irow"></param>
		/// <param name="icol"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public virtual bool SetValue(int irow, int icol, object val)
		{
			try
			{
				int dtRow = this.GetCorrespondingDataTableRow(irow);
				// Only constraint violations are reported as false. Other failures, such as type
				// conversion errors or a -1 row, are thrown to the caller.
				DT.Rows[dtRow][icol] = val;
			}
			catch (InvalidConstraintException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True if this data will change the font of a cell.
		/// </summary>
		public bool ChangesFont
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the font to be used in a given cell.  Not used for timesheet grids.
		/// </summary>
		/// <param name="r"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public Font GetFont(int r, int c)
		{
			return null;
		}
	}
}
