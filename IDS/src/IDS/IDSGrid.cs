#if debug
#define debug_int
#endif

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;   
using DevAge.Collections; // for Keys

namespace IDS
{
	/// <summary>
	/// A SourceGrid control for IDS data
	/// </summary>
	[ToolboxItem(true)]
	public class IDSGrid : IDSBaseGrid
	{
		[field: NonSerialized]
		public event IDSGridShapeChangedEventHandler IDSGridShapeChanged;
		[field: NonSerialized]
		public event IDSGridValueChangedEventHandler IDSGridValueChanged;
		
		[Description("True if pulldown choices are based on row selections.")]
		public bool DataChoicesBasedOnRow = false;
		
		private bool runningTotal = false;
		/// <summary>
		/// Running Total rather than just the column values
		/// </summary>
		public bool RunningTotal
		{
			get{return runningTotal;}
			set{runningTotal = value;}
		}
		
		private bool addTotalColumn = false;
		/// <summary>
		/// Total Column
		/// </summary>
		public bool AddTotalColumn
		{
			get{return addTotalColumn;}
			set{addTotalColumn = value;}
		}
		
		/// <summary>
		/// If you edit a column of data and the values in the grid
		/// change you can force other columns in the grid to be
		/// re-read from the DataSource.  This is really more of 
		/// a user interface issue than a data storage issue.
		/// </summary>
		private List<int> colsThatAffectOtherCols = new List<int>();
		public List<int> ColsThatAffectOtherCols
		{
			get{return colsThatAffectOtherCols;}
		}
		public Dictionary<object, int> rowColDict = new Dictionary<object,int>();

        /// <summary>
        /// Cast the IGridData pointer as a IObjectGridData pointer.
        /// </summary>
        public IObjectGridData DataSourceO
        {
            get { return DataSource as IObjectGridData; }
        }

        public override void SetDimensions()
        {
            if (AddTotalColumn)
                Redim(DataSource.RowCount + 1 + RowsExtra, DataSource.ColumnCount + 2);
            else
                Redim(DataSource.RowCount + 1 + RowsExtra, DataSource.ColumnCount + 1);
        }
		
		/// <summary>
		/// There is no good real-time way to update the whole grid
		/// when items are changed.  This constructor kludge is the
		/// best that I can do for now.  One day I would like to make
		/// it update based on Events.
		/// </summary>
		public override void BuildGrid()
		{
			rowColDict.Clear();

            if (DataSource == null)
            {
                this.Redim(0,0);
                return;
            }
                

			int nColumns = DataSource.ColumnCount;
            int nRows = DataSource.RowCount;

            SetDimensions();

			FixedColumns = 1;
			FixedRows = 1;
			
			SourceGrid.Cells.ColumnHeader header = new IDSColumnHeader(DataSource.GetHeaderRowName());

			this[0, 0] = header;
			for (int j = 0; j < nColumns; j++)
			{
				header = new SourceGrid.Cells.ColumnHeader(DataSource.GetColumnName(j));
				header.AddController(new HeaderSelector(HeaderSelector.SelectionMode.Column));

				this[0, j + 1] = header;
			}

			if (AddTotalColumn)
			{
				header = new SourceGrid.Cells.ColumnHeader("Total");
				header.AddController(new HeaderSelector(HeaderSelector.SelectionMode.Column));
				this[0, nColumns + 1] = header;
			}

			for (int i = 0; i < nRows + RowsExtra; i++)
			{
				int row = i + 1;

				object rowname = DataSource.GetRowName(i);

                SourceGrid.Cells.RowHeader rh = new SourceGrid.Cells.RowHeader(rowname);
                rh.AddController(new HeaderSelector(HeaderSelector.SelectionMode.Row));
                rh.Tag = i;
				this[row, 0] = rh;

				rowColDict[rowname] = row;

				float total = 0.0f;
				for (int j = 0; j < nColumns; j++)
				{
					int col = j + 1;

                    try
                    {
                        float previous = 0.0f;

                        if (this.RunningTotal && j > 0)
                        {
                            try
                            {
                                previous = (float)this[row, col - 1].Value;
                            }
                            catch (System.InvalidCastException)
                            {
                            }
                        }

                        Type type = DataSource.GetDataType(j);
                        object val = null;
                        if (i < nRows)
                        {
                            val = DataSourceO.GetValue(i, j);
                        }

                        if (val != null)
                        {
                            if (type == typeof(double) || type == typeof(float))
                            {
                                float cellValue = 0.0f;
                                if (val is double)
                                {
                                    cellValue = (float)(double)val;
                                }
                                if (val is float)
                                {
                                    cellValue = (float)val;
                                }

                                cellValue += previous;
                                if (this.Precision >= 0)
                                {
                                    cellValue = (float)Math.Round(cellValue, this.Precision);
                                }
                                if (AddTotalColumn)
                                {
                                    total += cellValue;
                                }
                                val = cellValue;
                            }
                        }
                        else
                        {
                            val = type.IsValueType ? Activator.CreateInstance(type) : null;
                        }
                        this[row, col] = new SourceGrid.Cells.Cell(val, type);
                        this[row, col].Editor = editors[j];
                        this[row, col].AddController(new IDSGridController());
                        if (ToolTipOption)
                        {
                            this[row, col].AddController(toolTipController);
                        }

                        if (CustomController != null)
                        {
                            this[row, col].AddController(CustomController);
                        }
                    }
                    catch (IDS.InvalidCellError )
                    {
                        this[row, col] = new IDS.GrayCell("");
                    }

                    this.SetView(i, j);
				}

				if (AddTotalColumn)
				{
					int col = nColumns + 1;
					Type type = DataSource.GetDataType(0);

					this[row, col] = new SourceGrid.Cells.Cell(Precision >= 0 ? Math.Round(total, Precision) : total, type);
					this[row, col].Editor = null;
					this[row, col].AddController(new IDSGridController());
					if (ToolTipOption)
					{
						this[row, col].AddController(toolTipController);
					}
				}
			}

			this.AutoSizeCells();
		}

		/// <summary>
		/// OnValueChangedHandler must be public because we
		/// use it for external event handlers to the grid
		/// </summary>
		public override void OnValueChangedHandler(CellContext sender, System.EventArgs e)
		{
			object key = this[sender.Position.Row, 0].Value;
			int keyCol = sender.Position.Column - 1;
			bool rebuild = false;

			if (keyCol >= 0)
			{
				int rowcount = DataSource.RowCount;

				Cell c = sender.Cell as Cell;

				rebuild = ValueChanged(sender.Position.Row, sender.Position.Column, c.Value);

				NotifyChanged(new Position(rowColDict[key], sender.Position.Column));
			}

			if (rebuild)
			{
				this.BuildGrid();
			}
		}
		
		public override void Delete(RangeRegion rc)
		{
			for (int row = rc[0].End.Row; row >= Math.Max(rc[0].Start.Row, 1); row--)
			{
                if (row - 1 < DataSource.RowCount)
                {
                    DataSource.DeleteRow(row - 1);
                }
			}

			this.Rows.Clear();
			this.BuildGrid();

			if (IDSGridShapeChanged != null)
			{
                IDSGridShapeChanged(this, new IDSGridShapeCellChangedEventArgs());
			}
		}

		public override void Add(int start_row, int new_row_count)
		{
			for (int j = 0; j < new_row_count; j++)
				((IObjectGridData)DataSource).Add();
		}

        public override bool ValueChanged(int row, int col, object newval)
		{
			bool bRefresh = false;

			object key = this[row, 0].Value;
			
			if (rowColDict[key] > DataSource.RowCount)
			{
				this.Add(this.RowsCount, 1);
			}

			if (RowsExtra > 0)
			{
				if (rowColDict[key] >= DataSource.RowCount)
				{
					bRefresh = true;
				}
			}

            try
            {
                int dataRow = (int)this[row, 0].Tag;
                 if (DataSourceO.SetValue(dataRow, col - FixedColumns, newval))
                {
                    if (IDSGridValueChanged != null)
                        IDSGridValueChanged(this, new IDSGridValueChangedEventArgs(new Position(dataRow, col - FixedColumns)));
                }
                else
                {
                    this[row, col].Value = DataSourceO.GetValue(dataRow, col - FixedColumns);
                }

                if (colsThatAffectOtherCols.IndexOf(col-FixedColumns) >= 0)
                {
                    for (int i = 1; i <= DataSourceO.ColumnCount; i++)
                    {
                        if (colsThatAffectOtherCols.IndexOf(i - FixedColumns) < 0)
                        {
                            
                            if (DataSourceO.GetValue(row-FixedRows, i - FixedColumns) != null)
                            {
                                this[row, i].Value = DataSourceO.GetValue(row - FixedRows, i - FixedColumns);
                            }
                        }
                    }
                }

            }
            catch (EditError e)
            {
                MessageBox.Show(e.Message, "Edit Failed",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                this[row, col].Value = e.original_val;
            }            

			return bRefresh;
		}

		public class IDSGridValueChangedEventArgs : EventArgs
		{
			public IDSGridValueChangedEventArgs(Position changedpos)
			{
				this.pos = changedpos;
			}
			
			private Position pos;

			public Position ChangedPosition
			{
				get { return pos; }
			}
		}

		public delegate void IDSGridValueChangedEventHandler(object sender, IDSGridValueChangedEventArgs e);
		public delegate void IDSGridShapeChangedEventHandler(object sender, IDSBaseGrid.IDSGridShapeCellChangedEventArgs e);
	}

}
