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
	public class OneToManyGrid : IDSBaseGrid
	{
        public Dictionary<int, int> keyRowDict = new Dictionary<int, int>();

        public IOneToManyGridData DataSourceOTM
        {
            get { return DataSource as IOneToManyGridData; }
        }

        public int GetRowCountForKey(int ikey)
        {
            int nRows = 0;

            for (int j = 0; j < DataSource.ColumnCount; j++)
                nRows = Math.Max(nRows, DataSourceOTM.GetRowCount(ikey, j));

            return nRows;
        }
		
        public override void SetDimensions()
        {
            int totRows = 0;

            for (int i = 0; i < DataSourceOTM.KeyCount; i++)
            {
                totRows += GetRowCountForKey(i);
                totRows += RowsExtra;
            }
            Redim(totRows + 1 + RowsExtra, DataSource.ColumnCount + 1);
        }

		/// <summary>
		/// There is no good real-time way to update the whole grid
		/// when items are changed.  This constructor kludge is the
		/// best that I can do for now.  One day I would like to make
		/// it update based on Events.
		/// </summary>
		public override void BuildGrid()
		{
            keyRowDict.Clear();

            if (DataSource == null)
            {
                this.Redim(0,0);
                return;
            }


			int nColumns = DataSource.ColumnCount;
            int nKeys = DataSourceOTM.KeyCount;

            SetDimensions();

			FixedColumns = 1;
			FixedRows = 1;
			
			SourceGrid.Cells.ColumnHeader header = new SourceGrid.Cells.ColumnHeader(DataSource.GetHeaderRowName());

			this[0, 0] = header;
			for (int j = 0; j < nColumns; j++)
			{
				header = new SourceGrid.Cells.ColumnHeader(DataSource.GetColumnName(j));

				this[0, j + 1] = header;
			}

            int row = 0;
			for (int i = 0; i < nKeys + RowsExtra; i++)
			{
                for (int k = 0; k < GetRowCountForKey(i) + RowsExtra; k++)
                {
                    row ++;
                    keyRowDict[row] = k;

                    object rowname = i+1;

                    SourceGrid.Cells.RowHeader rh = new SourceGrid.Cells.RowHeader(rowname);
                    rh.AddController(new HeaderSelector(HeaderSelector.SelectionMode.Row));
                    this[row, 0] = rh;

                    for (int j = 0; j < nColumns; j++)
                    {
                        int col = j + 1;
                        try
                        {
                            Type type = DataSource.GetDataType(j);

                            object val = null;
                            try
                            {
                                val = DataSourceOTM.GetValue(i, k, j);
                            }
                            catch (System.Exception)
                            {
                                
                            }
                            if (type == typeof(double))
                            {
                                try
                                {
                                    if (this.Precision >= 0)
                                    {
                                        val = Math.Round((double)val, this.Precision);
                                    }

                                }
                                catch (System.InvalidCastException)
                                {
                                }
                                catch (System.NullReferenceException)
                                {
                                }
                            }
                            this[row, col] = new SourceGrid.Cells.Cell(val, type);
                            this[row,col].Editor = editors[j];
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
                        catch (IDS.InvalidCellError)
                        {
                            this[row, col] = new IDS.GrayCell("");
                        }

                        SetView(k, j);
                    }
                }
			}

			this.AutoSizeCells();
		}

        public override void Delete(RangeRegion rc)
        {
            for (int row = rc[0].End.Row; row >= rc[0].Start.Row; row--)
            {
                int key = (int)this[row, 0].Value - 1;
                int index = keyRowDict[row];
                for (int col = rc[0].End.Column; col >= rc[0].Start.Column; col--)
                {
                     
                    DataSourceOTM.Delete(key, index, col - 1);
                }
            }

            this.BuildGrid();

            this.NotifyChanged(new Position());
        }

        public override void Add(int start_row, int new_row_count)
        {
            int key = (int)this[start_row, 0].Value - 1;
            DataSourceOTM.Add(key, new_row_count);
        }

        public override bool ValueChanged(int row, int col, object newval)
        {
            int ikey = (int)this[row, 0].Value - 1;
            int index = keyRowDict[row];
            try
            {
                if (this.DataSourceOTM.SetValue(ikey, index, col - FixedColumns, newval))
                {
                    this.BuildGrid();
                }
            }
            catch (EditError e)
            {
                MessageBox.Show(e.Message, "Edit Failed",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                this[row, col].Value = e.original_val;
            }

            return false;
        }

        public override void OnValueChangedHandler(CellContext sender, System.EventArgs e)
        {
            object key = this[sender.Position.Row, 0].Value;
            int keyRow = sender.Position.Row ;
            int keyCol = sender.Position.Column - 1;
            bool rebuild = false;

            if (keyCol >= 0)
            {
                int rowcount = DataSourceOTM.RowCount;

                Cell c = sender.Cell as Cell;

                rebuild = ValueChanged(sender.Position.Row, sender.Position.Column, c.Value);

                NotifyChanged(sender.Position);
            }

            if (rebuild)
            {
                this.BuildGrid();
            }
        }
	}
}
