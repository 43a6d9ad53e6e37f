// Stand-in for the SourceGrid 4 / DevAge grid library, which no package registry serves.
// Written from the calls in IDS and SWAP_NG only; it is not the original library.
// This file: positions, ranges, selection, clipboard data and event types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum CutMode { None, CutImmediately }
    public enum CellOptimizeMode { ForRows }
    public enum GridSelectionMode { Row, Cell }

    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);
        public Position(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
        public bool IsEmpty() { return Row < 0 || Column < 0; }
    }

    /// <summary>A rectangle of cells; End is inclusive. The corners are put in order.</summary>
    public struct Range
    {
        public Range(int r1, int c1, int r2, int c2)
        {
            Start = new Position(Math.Min(r1, r2), Math.Min(c1, c2));
            End = new Position(Math.Max(r1, r2), Math.Max(c1, c2));
        }
        public Range(Position start, Position end) : this(start.Row, start.Column, end.Row, end.Column) { }
        public Position Start { get; }
        public Position End { get; }
        public int RowsCount { get { return End.Row - Start.Row + 1; } }
        public int ColumnsCount { get { return End.Column - Start.Column + 1; } }
        public bool Contains(Position p)
        {
            return p.Row >= Start.Row && p.Row <= End.Row && p.Column >= Start.Column && p.Column <= End.Column;
        }
        public List<Position> GetCellsPositions()
        {
            List<Position> list = new List<Position>();
            for (int r = Start.Row; r <= End.Row; r++)
                for (int c = Start.Column; c <= End.Column; c++)
                    list.Add(new Position(r, c));
            return list;
        }
    }

    /// <summary>A set of ranges, in the order they were selected.</summary>
    public class RangeRegion : IEnumerable<Range>
    {
        internal readonly List<Range> ranges = new List<Range>();
        public RangeRegion() { }
        public RangeRegion(Range range) { ranges.Add(range); }
        public int Count { get { return ranges.Count; } }
        public Range this[int index] { get { return ranges[index]; } }
        public bool Contains(Position p) { return ranges.Exists(r => r.Contains(p)); }
        public IEnumerator<Range> GetEnumerator() { return ranges.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Values of a copied range. The clipboard holds them as tab-separated text as well,
    /// so text copied elsewhere (a spreadsheet) pastes as strings.</summary>
    public class RangeData
    {
        private static RangeData clip;
        private static string clipText;

        public Range SourceRange { get; private set; }
        public object[,] SourceValues { get; private set; }

        /// <summary>Reads the values of range (with the header rows and columns in front when
        /// includeHeaders); CutImmediately then clears the editable source cells.</summary>
        public void LoadData(GridVirtual grid, Range range, Position start, CutMode mode, bool includeHeaders)
        {
            List<int> rows = new List<int>(), cols = new List<int>();
            for (int r = includeHeaders ? 0 : grid.FixedRows; r < grid.FixedRows; r++) rows.Add(r);
            for (int c = includeHeaders ? 0 : grid.FixedColumns; c < grid.FixedColumns; c++) cols.Add(c);
            for (int r = range.Start.Row; r <= range.End.Row && r < grid.RowsCount; r++) rows.Add(r);
            for (int c = range.Start.Column; c <= range.End.Column && c < grid.ColumnsCount; c++) cols.Add(c);
            SourceValues = new object[rows.Count, cols.Count];
            for (int i = 0; i < rows.Count; i++)
                for (int j = 0; j < cols.Count; j++)
                {
                    Cells.ICell cell = grid.GetCell(new Position(rows[i], cols[j])) as Cells.ICell;
                    SourceValues[i, j] = cell == null ? null : cell.Value;
                }
            SourceRange = new Range(range.Start.Row, range.Start.Column, range.Start.Row + rows.Count - 1, range.Start.Column + cols.Count - 1);
            if (mode != CutMode.CutImmediately)
                return;
            foreach (Position p in range.GetCellsPositions())
            {
                Cells.ICellVirtual cell = grid.GetCell(p);
                if (cell != null && cell.Editor != null)
                    cell.Editor.SetCellValue(new CellContext(grid, p, cell), null);
            }
        }

        /// <summary>A range of the source's size starting at pos.</summary>
        public Range FindDestinationRange(GridVirtual grid, Position pos)
        {
            return new Range(pos.Row, pos.Column, pos.Row + SourceRange.RowsCount - 1, pos.Column + SourceRange.ColumnsCount - 1);
        }

        public static void ClipboardSetData(RangeData data)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.SourceValues.GetLength(0); i++)
            {
                for (int j = 0; j < data.SourceValues.GetLength(1); j++)
                    sb.Append(j > 0 ? "\t" : "").Append(data.SourceValues[i, j]);
                sb.Append("\r\n");
            }
            clip = data;
            clipText = sb.ToString();
            try { Clipboard.SetText(clipText); } catch (Exception) { }
        }

        /// <summary>The last range copied here while the clipboard still holds its text, else the
        /// clipboard text split into rows and columns; null when there is neither.</summary>
        public static RangeData ClipboardGetData()
        {
            string text = null;
            try { text = Clipboard.GetText(); } catch (Exception) { }
            if (string.IsNullOrEmpty(text) || text == clipText)
                return string.IsNullOrEmpty(text) ? null : clip;
            string[] lines = text.TrimEnd('\r', '\n').Split('\n');
            int ncols = 0;
            foreach (string line in lines)
                ncols = Math.Max(ncols, line.Split('\t').Length);
            RangeData data = new RangeData { SourceValues = new object[lines.Length, ncols] };
            for (int i = 0; i < lines.Length; i++)
            {
                string[] items = lines[i].TrimEnd('\r').Split('\t');
                for (int j = 0; j < items.Length; j++)
                    data.SourceValues[i, j] = items[j];
            }
            data.SourceRange = new Range(0, 0, lines.Length - 1, ncols - 1);
            return data;
        }
    }

    public struct CellContext
    {
        public CellContext(GridVirtual grid, Position position, Cells.ICellVirtual cell)
        {
            Grid = grid; Position = position; Cell = cell;
        }
        public GridVirtual Grid { get; }
        public Position Position { get; }
        public Cells.ICellVirtual Cell { get; }
    }

    public class RangeRegionChangedEventArgs : EventArgs { }
    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    public class ChangeActivePositionEventArgs : EventArgs
    {
        public ChangeActivePositionEventArgs(Position oldFocus, Position newFocus) { OldFocusPosition = oldFocus; NewFocusPosition = newFocus; }
        public Position OldFocusPosition { get; }
        public Position NewFocusPosition { get; }
    }
    public delegate void ChangeActivePositionEventHandler(Selection.SelectionBase sender, ChangeActivePositionEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }
    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

    /// <summary>Named by handler signatures only; nothing raises these here.</summary>
    public class ValidatingCellEventArgs : EventArgs
    {
        public CellContext CellContext { get; set; }
        public object NewValue { get; set; }
    }
    public class IndexRangeEventArgs : EventArgs { }
}

namespace SourceGrid.Selection
{
    /// <summary>The selected ranges and the focused cell of a grid.</summary>
    public class SelectionBase
    {
        private readonly GridVirtual grid;
        private readonly RangeRegion region = new RangeRegion();

        internal SelectionBase(GridVirtual grid) { this.grid = grid; }

        public bool EnableMultiSelection { get; set; }
        public Position ActivePosition { get; private set; } = Position.Empty;
        public event RangeRegionChangedEventHandler SelectionChanged;
        public event ChangeActivePositionEventHandler CellGotFocus;

        public RangeRegion GetSelectionRegion()
        {
            RangeRegion copy = new RangeRegion();
            copy.ranges.AddRange(region.ranges);
            return copy;
        }

        public void SelectRange(Range range, bool select)
        {
            if (select) region.ranges.Add(range); else region.ranges.Remove(range);
            Changed();
        }

        public void ResetSelection(bool maintainFocus)
        {
            region.ranges.Clear();
            if (!maintainFocus) ActivePosition = Position.Empty;
            Changed();
        }

        internal bool IsSelected(Position p) { return region.Contains(p); }

        /// <summary>Selects range, keeping the earlier ranges when add.</summary>
        internal void Select(Range range, bool add)
        {
            if (!add) region.ranges.Clear();
            region.ranges.Add(range);
            Changed();
        }

        internal void Focus(Position pos)
        {
            if (pos.Equals(ActivePosition)) return;
            Position old = ActivePosition;
            ActivePosition = pos;
            CellGotFocus?.Invoke(this, new ChangeActivePositionEventArgs(old, pos));
            grid.Invalidate();
        }

        private void Changed()
        {
            SelectionChanged?.Invoke(this, new RangeRegionChangedEventArgs());
            grid.Invalidate();
        }
    }
}
