// Part of the Microsoft.Office.Interop.Excel stand-in (see Excel.cs): cell ranges, their
// formatting and the enums that SWAP_NG passes.
using System;

namespace Microsoft.Office.Interop.Excel {
  /// <summary>
  /// A block of cells: rows and columns counted from 1, top-left at (row, col).
  /// </summary>
  public class Range {
    readonly Worksheet sheet;
    readonly int row, col, rows, cols;
    // Rows and Columns are the same cells counted by rows or by columns.
    int count = -1;

    internal Range(Worksheet sheet, int row, int col, int rows, int cols) {
      this.sheet = sheet;
      this.row = row;
      this.col = col;
      this.rows = rows;
      this.cols = cols;
    }

    public int Count {
      get { return count >= 0 ? count : rows * cols; }
    }

    public Range Rows {
      get { return new Range(sheet, row, col, rows, cols) { count = rows }; }
    }

    public Range Columns {
      get { return new Range(sheet, row, col, rows, cols) { count = cols }; }
    }

    /// <summary>
    /// The cell at (RowIndex, ColumnIndex) counted from this range's top-left cell as (1, 1).
    /// Setting it sets that cell's value.
    /// </summary>
    public object this[object RowIndex, object ColumnIndex] {
      get { return new Range(sheet, row + Convert.ToInt32(RowIndex) - 1, col + Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
      set { sheet.Set(row + Convert.ToInt32(RowIndex) - 1, col + Convert.ToInt32(ColumnIndex) - 1, value); }
    }

    /// <summary>
    /// The value of the top-left cell (the callers use one-cell ranges); null when empty.
    /// </summary>
    public object Value2 {
      get { return sheet.Get(row, col); }
      set { sheet.Set(row, col, value); }
    }

    /// <summary>
    /// As Worksheet.get_Range, with the references counted from this range's top-left cell.
    /// </summary>
    public Range get_Range(object Cell1, object Cell2) {
      Range r = sheet.get_Range(Cell1, Cell2);
      return new Range(sheet, r.row + row - 1, r.col + col - 1, r.rows, r.cols);
    }

    public Font Font { get; } = new Font();
    public Interior Interior { get; } = new Interior();
    public Borders Borders { get; } = new Borders();
    public object HorizontalAlignment { get; set; }
    public object VerticalAlignment { get; set; }

    public void Merge(object Across) {
    }
  }

  public class Font {
    public object Size { get; set; }
    public object Bold { get; set; }
    public object Italic { get; set; }
  }

  public class Interior {
    public object Color { get; set; }
    public object ColorIndex { get; set; }
  }

  public class Borders {
    public Border this[XlBordersIndex Index] {
      get { return new Border(); }
    }
  }

  public class Border {
    public object LineStyle { get; set; }
    public object Weight { get; set; }
  }

  public enum XlHAlign { xlHAlignCenter }
  public enum XlVAlign { xlVAlignTop }
  public enum XlBordersIndex { xlDiagonalDown, xlDiagonalUp, xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight, xlInsideVertical, xlInsideHorizontal }
  public enum XlLineStyle { xlContinuous, xlLineStyleNone }
  public enum XlBorderWeight { xlThin, xlMedium }
}
