/*
 * Handles the data-binding and editing side of the grid. Setting DataSource registers the
 * cell-changed handler, builds one editor per data column from the source's types and choice
 * lists, and then asks the derived class to build the grid. Editors check their text by converting
 * it to the column type. After each change event, SetView restyles the cell: a value outside the
 * column's choice list gets the red error view, and otherwise the source's colors and font are
 * applied. While tooltips are on, every selection change computes the sum and average of the
 * numeric cells in each selected range and shows them as tooltips.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using System.Drawing;
using System.Xml.Serialization;
using DevAge.ComponentModel.Converter;
using SourceGrid.Cells.Virtual;
using DevAge.ComponentModel.Validator;
using DevAge.Windows.Forms;


namespace IDS
{
    public partial class IDSBaseGrid
    {
        /// <summary>
        /// A custom controller that detects key/mouse events (e.g. copy & paste)
        /// </summary>
        private SourceGrid.Cells.Controllers.IController customController;
        /// <summary>
        /// These editors are associated with the columns of the grid
        /// </summary>
        protected SourceGrid.Cells.Editors.EditorControlBase[] editors;
        /// <summary>
        /// Read by the constructor, which copies it into AutoStretchColumnsToFitWidth, so changing
        /// it later has no effect through the shown code.
        /// </summary>
        [Description("Resize the column if the value is changed.")]
        public bool ResizeColumnIfChanged = true;
        private int nextra;
        [Description("The number of extra rows to display that are not actually real data.  This allows for new data to be entered.")]
        public int RowsExtra { get { return nextra; } set { nextra = value; } }
        [Description("The number of extra rows to display that are not actually real data.  This allows for new data to be entered.")]
        public int Precision = -1;
        /// <summary>
        /// The error cell style is used to indicate if a cell value is invalid or is inconsistent with the model data,
        /// e.g. if the number is out of range.
        /// </summary>
        private SourceGrid.Cells.Views.Cell errorView = new SourceGrid.Cells.Views.Cell();
        private bool sort_cols = true;
        private bool useToolTips = true;
        /// <summary>
        /// Overwritten with the current selection region at the end of every selection change.
        /// </summary>
        private SourceGrid.RangeRegion oldRC = new RangeRegion();	// keep track of the range cells since there is no way to find out which cells are deselected
        /// <summary>
        /// Null until DataSource is set; Control_Validating, IsValid and SetView dereference it
        /// without a check, so they need a source to be bound first.
        /// </summary>
        [Browsable(false)] private IGridData dataSrc = null;
        public IGridData DataSource
        {
            get { return dataSrc; }
            // The order matters: handler registration, then the editors for each column, then the
            // derived BuildGrid, which can use those editors. Assigning the same source again
            // rebuilds everything.
            set
            {
                dataSrc = value;
                InitializeUI();
                BuildColumns();
                BuildGrid();
            }
        }
        private void InitializeUI()
        {
            if (dataSrc != null)
            {
                // Removing before adding keeps a single subscription however many times DataSource
                // is assigned. A null source leaves any existing subscription in place.
                IDSGridChanged -= new IDSGridCellChangedEventHandler (IDSBaseGrid_IDSGridChanged);
                IDSGridChanged += new IDSGridCellChangedEventHandler (IDSBaseGrid_IDSGridChanged);
            }
        }


        /// <summary>
        /// NotifyChanged has already removed the header offset, so the position here is in data
        /// coordinates, which is what SetView expects.
        /// </summary>
        public void IDSBaseGrid_IDSGridChanged(object sender, IDSGridCellChangedEventArgs e)
        {
            this.SetView(e.ChangedPosition.Row, e.ChangedPosition.Column);
        }

        public void BuildColumns()
        {
            if (DataSource != null)
            {
                int col_count = DataSource.ColumnCount;

                // Indexed by data column (0-based, without the header column), matching
                // DataSource's column numbering.
                editors = new SourceGrid.Cells.Editors.EditorControlBase[col_count];
                for (int column = 0; column < col_count; column++)
                {
                    Type data_type = DataSource.GetDataType(column);
                    // Types other than numeric, string, DateTime, bool or enum get a text editor.
                    editors[column] = Utility.self.GetEditor(data_type);

                    // this sets the editor to a validating cell editor
                    editors[column].Control.Validating += new CancelEventHandler(Control_Validating);

                    // customize editor based on column meta data
                    Array choiceslist = DataSource.GetDataChoices(column);
                    // A non-empty choice list replaces the type-based editor with a drop-down
                    // typed to the column type; DropDown style still lets the user type text that
                    // is not in the list.
                    if (choiceslist != null && choiceslist.Length > 0)
                    {
                        SourceGrid.Cells.Editors.ComboBox comboedit = new SourceGrid.Cells.Editors.ComboBox(DataSource.GetDataType(column), choiceslist, false);
                        comboedit.Control.DropDownStyle = ComboBoxStyle.DropDown;
                        comboedit.Control.DropDownHeight = 300;
                        editors[column] = comboedit;
                    }
                }
            }
        }

        private void Control_Validating(object sender, CancelEventArgs e)
        {
            // With no active cell there is no column type to check against, so the edit is
            // accepted.
            if (Selection.ActivePosition.IsEmpty())
                return;

            // The active position is in grid coordinates; subtracting one skips the single header
            // column to reach the data column.
            Type expectedtype = DataSource.GetDataType(Selection.ActivePosition.Column - 1);
            string val = "";
            // get value of the control
            string valcheck = "";
            // The text is read from one of three editor control kinds. Any other sender leaves val
            // empty, which is then checked like an empty entry.
            if (sender is TextBoxBase)
            {
                TextBoxBase tb = sender as TextBoxBase;
                valcheck = tb.Text;
                val = tb.Text;
            }
            else if (sender is DevAge.Windows.Forms.TextBoxUITypeEditor)
            {
                DevAge.Windows.Forms.TextBoxUITypeEditor tp = sender as DevAge.Windows.Forms.TextBoxUITypeEditor;
                valcheck = tp.TextBox.Text;
                val = tp.TextBox.Text;
            }
            else if (sender is DevAgeComboBox)
            {
                DevAgeComboBox combo = sender as DevAgeComboBox;
                valcheck = combo.Text;
                val = combo.Text;
            }

            // optionally convert the value to null
            if (string.IsNullOrEmpty(val) && IDSConvert.IsNullable(expectedtype))
                valcheck = null;

            try
            {
                // The converted value is discarded; the call serves only as a test. A
                // FormatException shows a message and sets Cancel, which keeps focus in the
                // editor. Other exception types are not caught here.
                IDSConvert.ChangeType(valcheck, expectedtype);
                e.Cancel = false;
            }
            catch (System.FormatException fe)
            {
                System.Windows.Forms.DialogResult res = MessageBox.Show(val + " is invalid.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Performs range checking (must be greater than, less than).  Returns null if the value is valid,
        /// otherwise a message describing the violated limit.
        /// </summary>
        public string IsValid(int irow, int icol, object val)
        {
            // A null result means the value is not numeric, and such values skip the range check
            // entirely.
            double? num = ObjectConversions.GetDoubleVal(val);
            if (num != null)
            {
                double? minval = ObjectConversions.GetDoubleVal(dataSrc.GetMinValue(icol));
                double? maxval = ObjectConversions.GetDoubleVal(dataSrc.GetMaxValue(icol));
                // Both comparisons are strict, so a value equal to a limit passes. With min 0, a
                // value of 0 returns null and -1 returns "Must be > 0". A missing limit (null) is
                // not checked.
                if (minval != null && num < minval)
                    return "Must be > " + minval.ToString();
                if (maxval != null && num > maxval)
                    return "Must be < " + maxval.ToString();
            }
            return null;
        }

        /// <summary>
        /// This updated the view of a particular cell (usually error checking and background colors).
        /// 
        /// 1) check for enumerated types and list errant cells
        /// </summary>
        public void SetView(int r, int c)
        {
            // r and c are data coordinates and are shifted past the fixed header rows and columns.
            // With one fixed row and one fixed column, data (0, 2) becomes grid cell (1, 3).
            int new_r = r + this.FixedRows;
            int new_c = c + this.FixedColumns;
            Array choices = DataSource.GetDataChoices(c);
            if (choices != null && choices.GetLength(0) > 0)
            {
                // Both the cell value and every choice are cast to string, so the choice columns
                // are expected to hold strings. A null value never matches, so it always gets the
                // error view.
                string val = (string)this[new_r, new_c].Value;
                List<string> slist = new List<string>();
                foreach (string s in choices)
                    slist.Add(s);
                if (slist.Find(delegate(string testval) { return testval == val; }) == null)
                    this[new_r, new_c].View = errorView;
                else
                    this[new_r, new_c].View = new SourceGrid.Cells.Views.Cell();
            }
            else
            {
                // check for cell color changes
                if (
                    DataSource.ChangesFGColor ||
                    DataSource.ChangesBGColor ||
                    DataSource.ChangesFont
                    )
                {
                    // A fresh view is created so that earlier error or color styling does not
                    // carry over. When none of the three flags is set, the cell's view is left
                    // untouched.
                    this[new_r, new_c].View = new SourceGrid.Cells.Views.Cell();

                    // Empty cells keep the default fore color; background and font are applied
                    // regardless of the value.
                    if (DataSource.ChangesFGColor && this[new_r, new_c].Value != null)
                        this[new_r, new_c].View.ForeColor = DataSource.GetFGColor(r, c);
                    if (DataSource.ChangesBGColor)
                        this[new_r, new_c].View.BackColor = DataSource.GetBGColor(r, c);
                    if (DataSource.ChangesFont)
                        this[new_r, new_c].View.Font = DataSource.GetFont(r, c);
                }
            }
        }
        #region Mouse Over Stats Display
        /// <summary>
        /// This turns the tooltip callback on and off
        /// </summary>
        public bool ToolTipOption
        {
            get { return useToolTips; }
            set
            {
                useToolTips = value;
                if (useToolTips)
                {
                    this.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
                }
                else
                {
                    this.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(Selection_SelectionChanged);
                }
            }
        }

        /// <summary>
        /// Calculate statistics on each range whenever a selection changes.
        /// </summary>
        void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            // Each selected range is totalled separately, so cells in different ranges show
            // different figures.
            foreach (SourceGrid.Range rng in this.Selection.GetSelectionRegion())
            {
                // compute sum
                float sum = 0;
                int n = 0;
                // There are two passes because every cell's tooltip needs the final total: this
                // pass accumulates, and the next one writes.
                foreach (SourceGrid.Position rc in rng.GetCellsPositions())
                {
                    try
                    {
                        // Column 0 is skipped as the row header; positions past the grid edge are
                        // ignored.
                        if (rc.Column > 0 && rc.Row < this.RowsCount && rc.Column < this.ColumnsCount)
                        {
                            object cellValue = this[rc.Row, rc.Column].Value;
                            if (cellValue != null)
                            {
                                // This is an exact runtime type test: only double, float and int
                                // count. Strings, decimals and other numeric types are neither
                                // summed nor given a tooltip.
                                if (typeof(double) == cellValue.GetType() || typeof(float) == cellValue.GetType() || typeof(int) == cellValue.GetType())
                                {
                                    // For example, a range holding 1.5, 2 and "x" gives sum 3.5
                                    // and n 2, and the tooltip reads "sum: 3.5" and "average:
                                    // 1.75".
                                    sum += Convert.ToSingle(this[rc.Row, rc.Column].Value);
                                    n += 1;
                                }
                            }
                        }
                    }
                    catch (System.FormatException fe) { }
                    catch (System.NullReferenceException ne) { }
                }
                // display values
                foreach (SourceGrid.Position rc in rng.GetCellsPositions())
                {
                    try
                    {
                        if (rc.Column > 0 && rc.Row < this.RowsCount && rc.Column < this.ColumnsCount)
                        {
                            object cellValue = this[rc.Row, rc.Column].Value;
                            if (cellValue != null)
                            {
                                if (typeof(double) == cellValue.GetType() || typeof(float) == cellValue.GetType() || typeof(int) == cellValue.GetType())
                                {
                                    this[rc.Row, rc.Column].ToolTipText = "sum: " + sum + "\naverage: " + System.Math.Round(sum / n, 2);
                                }
                            }
                        }
                    }
                    catch (System.NullReferenceException ne) { }
                }
            }
            oldRC = this.Selection.GetSelectionRegion();
        }

        #endregion

        /// <summary>
        /// A write-only alias that stores straight into Precision.
        /// </summary>
        public int Stats_precision { set { this.Precision = value; } }

        /// <summary>
        /// Reports sort_cols, which is initialized to true.
        /// </summary>
        public bool ColumnsAreSortable { get { return this.sort_cols; } }
    }
}
