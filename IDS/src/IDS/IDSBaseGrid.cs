using System;
using System.ComponentModel;
using DevAge;
using SourceGrid;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using DevAge.ComponentModel.Converter;
using DevAge.ComponentModel.Validator;
using DevAge.Windows.Forms;

namespace IDS
{
	/// <summary>
	/// A derived grid class.
	/// It holds a pointer to the current data it is to represent
	/// 
	/// This grid class holds references to the data and performs
	/// data checking (valid value checking), etc.
	/// 
	/// When the dataset changes, the grid must be updated.
	/// </summary>
    [ToolboxItem(false)]
    public abstract partial class IDSBaseGrid : SourceGrid.Grid
	{
        /// <summary>
        /// The delegate that handles cell changes
        /// </summary>
        [field: NonSerialized]
        protected event IDSGridCellChangedEventHandler IDSGridChanged;
		/// <summary>
		/// Raised when a row is double clicked.
		/// </summary>
        [field: NonSerialized]
        public event IDSGridRowDoubleClickedEventHandler IDSGridRowDoubleClicked;

		/// <summary>
		/// Subclasses rebuild cell contents from DataSource here; it runs after every DataSource
		/// assignment, after rows are added by Paste, and from the row add and remove handlers.
		/// </summary>
		public abstract void BuildGrid();
        public abstract void SetDimensions();
		/// <summary>
		/// Receives the whole selection region, which may hold several disjoint ranges.
		/// </summary>
		public abstract void Delete(SourceGrid.RangeRegion rc);
        /// <summary>
        /// Paste calls this with the active row and the number of rows missing past the end, then
        /// calls BuildGrid.
        /// </summary>
        public abstract void Add(int start_row, int nrows);
		/// <summary>
		/// called when value is changed.  Returns true if the value was accepted, false otherwise 
		/// </summary>
		/// <returns></returns>
		public abstract bool ValueChanged(int irow, int icol, object newval);

		/// <summary>
		/// Called by IDSGridController after the base controller has processed the value change.
		/// </summary>
		public abstract void OnValueChangedHandler(SourceGrid.CellContext sender, EventArgs e);

		protected SourceGrid.Cells.Controllers.ToolTipText toolTipController;

        private bool copyIncludesHeader;

		/// <summary>
		/// Constructor
		/// </summary>
		public IDSBaseGrid() : base()
		{
			// One shared tooltip controller; the statistics themselves are written into each
			// cell's ToolTipText when the selection changes.
			toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
			toolTipController.ToolTipTitle = "Statistics";
			toolTipController.ToolTipIcon = ToolTipIcon.Info;
			toolTipController.IsBalloon = true;

			this.Selection.EnableMultiSelection = true;

			// Going through the property subscribes the selection handler, so the statistics
			// tooltips are on by default.
			this.ToolTipOption = true;

			this.errorView.ForeColor = Color.Red;

			// Column stretching follows the public ResizeColumnIfChanged field as it stands at
			// construction; changing that field later does not change this setting.
			this.AutoStretchColumnsToFitWidth = this.ResizeColumnIfChanged;

			this.ContextMenu = new ContextMenu();
			this.ContextMenu.MenuItems.Add(new MenuItem("Select All",  new System.EventHandler(OnSelectAll)));
			this.ContextMenu.MenuItems.Add(new MenuItem("Copy",  new System.EventHandler(OnCopy)));
			this.ContextMenu.MenuItems.Add(new MenuItem("Paste", new System.EventHandler(OnPaste)));
			this.ContextMenu.MenuItems.Add(new MenuItem("Cut", new System.EventHandler(OnCut)));
			// OnCopyIncludesHeader finds this item by index 4, so it must stay the fifth item in
			// the menu.
			this.ContextMenu.MenuItems.Add(new MenuItem("Copy Includes Headers", new System.EventHandler(OnCopyIncludesHeader)));
        }

        /// <summary>
        /// The controller that processes mouse and key messages.  
        /// </summary>
        public SourceGrid.Cells.Controllers.IController CustomController
        {
            get { return this.customController; }
            set { this.customController = value; }
        }

        /// <summary>
        /// Whether copied and cut data include the headers.
        /// </summary>
        public bool CopyIncludesHeader
        {
            get { return copyIncludesHeader; }
            set { copyIncludesHeader = value; }
        }

        /// <summary>
        /// Any change in the row count rebuilds the whole grid.
        /// </summary>
        private void Rows_RowsAdded(object sender, SourceGrid.IndexRangeEventArgs e)
        {
            BuildGrid();
        }

        private void Rows_RowsRemoved(object sender, SourceGrid.IndexRangeEventArgs e)
        {
            BuildGrid();
        }

        #region Context Menu
        public virtual void OnCopyIncludesHeader(object sender, System.EventArgs e)
        {
            CopyIncludesHeader = !CopyIncludesHeader;
            // The index must match the position of "Copy Includes Headers" in the menu built by
            // the constructor.
            this.ContextMenu.MenuItems[4].Checked = CopyIncludesHeader;
        }

        public virtual void OnSelectAll(object sender, System.EventArgs e)
        {
            // The end position is the last row and column, and position 0,0 takes in the
            // header row and column.
            this.Selection.SelectRange(new SourceGrid.Range(new SourceGrid.Position(0, 0), new SourceGrid.Position(this.Rows.Count - 1, this.Columns.Count - 1)), true);
        }

        public virtual void OnCopy(object sender, System.EventArgs e)
        {
            this.Copy();
        }

        public virtual void OnPaste(object sender, System.EventArgs e)
        {
            Paste();
        }

        public virtual void OnCut(object sender, System.EventArgs e)
        {
            Cut();
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #region Clipboard
        /// <summary>
        /// Copies the first selected range (or the whole data area if nothing is selected) to the clipboard.
        /// </summary>
        public void Copy()
        {
            // Only the first range of a multi-range selection is copied.
            SourceGrid.RangeRegion region = this.Selection.GetSelectionRegion();
            if (region.Count == 0)
                region = new SourceGrid.RangeRegion(new SourceGrid.Range(new SourceGrid.Position(1, 1), new SourceGrid.Position(this.RowsCount - 1, this.ColumnsCount - 1)));

            SourceGrid.RangeData data = new SourceGrid.RangeData();
            data.LoadData(this, region[0], region[0].Start, SourceGrid.CutMode.None, CopyIncludesHeader);
            SourceGrid.RangeData.ClipboardSetData(data);
        }

        /// <summary>
        /// Pastes the clipboard data into the selected ranges, adding rows when the data extends past the end of the grid.
        /// </summary>
        public void Paste()
        {
            // Null when the clipboard holds no grid range data, and the paste is then skipped.
            SourceGrid.RangeData data = SourceGrid.RangeData.ClipboardGetData();
            SourceGrid.RangeRegion region = this.Selection.GetSelectionRegion();
            if (data == null)
                return;

            int sourceRows = data.SourceRange.RowsCount;
            int startRow = this.Selection.ActivePosition.Row;
            // For example, a 5-row source pasted at row 8 of a 10-row grid leaves 8 + 5 - 10 = 3
            // rows missing.
            int missingRows = startRow + sourceRows - this.RowsCount;
            if (missingRows > 0)
            {
                Add(startRow, missingRows);
                BuildGrid();
            }

            foreach (SourceGrid.Range rng in region)
            {
                SourceGrid.Range dest = rng;
                // A single selected cell grows to the full size of the copied block; a larger
                // selection is filled by repeating the source.
                if (rng.RowsCount == 1 && rng.ColumnsCount == 1)
                    dest = data.FindDestinationRange(this, rng.Start);

                int srcRow = 0;
                for (int row = dest.Start.Row; row <= dest.End.Row; row++, srcRow++)
                {
                    // Wrapping the source index tiles the block, so 2 source rows pasted into 5
                    // destination rows give 0,1,0,1,0.
                    srcRow %= data.SourceRange.RowsCount;
                    int srcCol = 0;
                    for (int col = dest.Start.Column; col <= dest.End.Column; col++, srcCol++)
                    {
                        srcCol %= data.SourceRange.ColumnsCount;
                        SourceGrid.Position pos = new SourceGrid.Position(row, col);
                        SourceGrid.Cells.ICellVirtual cell = this.GetCell(pos);
                        SourceGrid.CellContext context = new SourceGrid.CellContext(this, pos, cell);
                        // Cells without an editor, such as headers, are skipped; SetCellValue
                        // passes each value through the editor.
                        if (cell != null && cell.Editor != null)
                            cell.Editor.SetCellValue(context, data.SourceValues.GetValue(srcRow, srcCol));
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the first selected range to the clipboard.
        /// </summary>
        public void Cut()
        {
            SourceGrid.RangeRegion region = this.Selection.GetSelectionRegion();
            if (region.Count > 0)
            {
                SourceGrid.RangeData data = new SourceGrid.RangeData();
                // CutImmediately marks the source cells for clearing by SourceGrid as the data is
                // loaded.
                data.LoadData(this, region[0], region[0].Start, SourceGrid.CutMode.CutImmediately, CopyIncludesHeader);
                SourceGrid.RangeData.ClipboardSetData(data);
            }
        }

        /// <summary>
        /// Deletes the selected region.
        /// </summary>
        public void Delete()
        {
            SourceGrid.RangeRegion region = this.Selection.GetSelectionRegion();
            if (region.Count > 0)
                Delete(region);
        }
        #endregion
    }
}
