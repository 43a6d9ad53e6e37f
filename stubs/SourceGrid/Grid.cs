// Stand-in for the SourceGrid 4 / DevAge grid library, which no package registry serves.
// Written from the calls in IDS and SWAP_NG only; it is not the original library.
// This file: the grid control. It lays out and paints the cells (fixed rows and columns stay
// in place while the rest scrolls), keeps the selection, edits cells with their editors and
// calls the cells' controllers on clicks, keys and value changes.
using System;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;

namespace SourceGrid
{
    /// <summary>Rows or columns of a grid.</summary>
    public class GridLines
    {
        private readonly GridVirtual grid;
        private readonly bool rows;

        internal GridLines(GridVirtual grid, bool rows) { this.grid = grid; this.rows = rows; }

        public int Count { get { return rows ? grid.RowsCount : grid.ColumnsCount; } }

        /// <summary>The whole row or column.</summary>
        public Range GetRange(int index)
        {
            return rows ? new Range(index, 0, index, grid.ColumnsCount - 1) : new Range(0, index, grid.RowsCount - 1, index);
        }

        public void Clear() { grid.Redim(rows ? 0 : grid.RowsCount, rows ? grid.ColumnsCount : 0); }

        /// <summary>Sizes the rows or columns to their contents.</summary>
        public void AutoSize(bool useRowHeight) { grid.SizeToContents(!rows, rows); }
    }

    public abstract class GridVirtual : UserControl
    {
        private ICell[,] cells = new ICell[0, 0];
        private int[] rowH = new int[0], colW = new int[0];
        private int[] rowY = { 0 }, colX = { 0 };
        private readonly HScrollBar hbar = new HScrollBar { Visible = false };
        private readonly VScrollBar vbar = new VScrollBar { Visible = false };
        private int fixedRows, fixedColumns;
        private bool autoStretch;
        private Position anchor = Position.Empty, hover = Position.Empty;
        private EditorControlBase editor;
        private Position editPos;

        protected GridVirtual()
        {
            Selection = new Selection.SelectionBase(this);
            Rows = new GridLines(this, true);
            Columns = new GridLines(this, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.AppWorkspace;
            hbar.ValueChanged += (s, e) => Scrolled();
            vbar.ValueChanged += (s, e) => Scrolled();
            Controls.Add(hbar);
            Controls.Add(vbar);
        }

        public Selection.SelectionBase Selection { get; }
        public GridLines Rows { get; }
        public GridLines Columns { get; }
        public int RowsCount { get { return cells.GetLength(0); } set { Redim(value, ColumnsCount); } }
        /// <summary>
        /// ColumnsCount has no setter in this stub, unlike SourceGrid's Grid, where it can be set;
        /// here the column count changes only through Redim or Columns.Clear.
        /// </summary>
        public int ColumnsCount { get { return cells.GetLength(1); } }
        public int FixedRows { get { return fixedRows; } set { fixedRows = value; UpdateLayout(); } }
        public int FixedColumns { get { return fixedColumns; } set { fixedColumns = value; UpdateLayout(); } }
        /// <summary>Widens the columns evenly so that together they fill the control.</summary>
        public bool AutoStretchColumnsToFitWidth { get { return autoStretch; } set { autoStretch = value; UpdateLayout(); } }
        public CellOptimizeMode OptimizeMode { get; set; }
        /// <summary>Row: a click selects the whole row.</summary>
        public GridSelectionMode SelectionMode { get; set; } = GridSelectionMode.Cell;
        public string ToolTipText { get; set; }

        protected ICell CellAt(int row, int col) { return cells[row, col]; }

        protected void SetCell(int row, int col, ICell cell)
        {
            cells[row, col] = cell;
            if (cell is Cell c) c.Grid = this;
            Invalidate();
        }

        public ICellVirtual GetCell(Position p)
        {
            bool inside = p.Row >= 0 && p.Column >= 0 && p.Row < RowsCount && p.Column < ColumnsCount;
            return inside ? cells[p.Row, p.Column] : null;
        }

        /// <summary>Sets the size, keeping the cells that still fit.</summary>
        public void Redim(int rows, int cols)
        {
            ICell[,] old = cells;
            cells = new ICell[rows, cols];
            for (int r = 0; r < Math.Min(rows, old.GetLength(0)); r++)
                for (int c = 0; c < Math.Min(cols, old.GetLength(1)); c++)
                    cells[r, c] = old[r, c];
            rowH = Resized(rowH, rows, Font.Height + 6);
            colW = Resized(colW, cols, 80);
            UpdateLayout();
        }

        private static int[] Resized(int[] sizes, int n, int size)
        {
            int[] result = new int[n];
            for (int i = 0; i < n; i++)
                result[i] = i < sizes.Length ? sizes[i] : size;
            return result;
        }

        public void AutoSizeCells() { SizeToContents(true, true); }

        internal void SizeToContents(bool columns, bool rows)
        {
            for (int c = 0; c < ColumnsCount && columns; c++)
                colW[c] = 20;
            for (int r = 0; r < RowsCount; r++)
            {
                if (rows)
                    rowH[r] = Font.Height + 6;
                for (int c = 0; c < ColumnsCount; c++)
                {
                    if (cells[r, c] == null) continue;
                    Size size = TextRenderer.MeasureText(CellText(cells[r, c]), CellFont(cells[r, c]));
                    if (columns) colW[c] = Math.Max(colW[c], size.Width + 8);
                    if (rows) rowH[r] = Math.Max(rowH[r], size.Height + 6);
                }
            }
            UpdateLayout();
        }

        #region Layout and painting
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        /// <summary>Works out the row and column positions and which scroll bars are needed.</summary>
        private void UpdateLayout()
        {
            int totalW = 0, totalH = 0;
            foreach (int w in colW) totalW += w;
            foreach (int h in rowH) totalH += h;
            int viewW = ClientSize.Width, viewH = ClientSize.Height;
            bool needV = totalH > viewH;
            if (needV) viewW -= vbar.Width;
            bool needH = totalW > viewW;
            if (needH) viewH -= hbar.Height;
            if (needH && !needV && totalH > viewH) { needV = true; viewW -= vbar.Width; }
            int extra = autoStretch ? Math.Max(0, viewW - totalW) : 0;

            colX = new int[ColumnsCount + 1];
            for (int c = 0; c < ColumnsCount; c++)
                colX[c + 1] = colX[c] + colW[c] + extra * (c + 1) / ColumnsCount - extra * c / ColumnsCount;
            rowY = new int[RowsCount + 1];
            for (int r = 0; r < RowsCount; r++)
                rowY[r + 1] = rowY[r] + rowH[r];

            SetBar(vbar, needV, rowY[RowsCount], viewH, rowY[Math.Min(fixedRows, RowsCount)]);
            SetBar(hbar, needH, colX[ColumnsCount], viewW, colX[Math.Min(fixedColumns, ColumnsCount)]);
            vbar.SetBounds(viewW, 0, vbar.Width, viewH);
            hbar.SetBounds(0, viewH, viewW, hbar.Height);
            Invalidate();
        }

        private static void SetBar(ScrollBar bar, bool visible, int total, int view, int fixedSize)
        {
            bar.Visible = visible;
            bar.LargeChange = Math.Max(1, view - fixedSize);
            bar.SmallChange = 20;
            bar.Maximum = Math.Max(0, total - view) + bar.LargeChange - 1;
            bar.Value = visible ? Math.Min(bar.Value, Math.Max(0, total - view)) : 0;
        }

        private void Scrolled()
        {
            if (editor != null)
                editor.Control.Bounds = CellRect(editPos);
            Invalidate();
        }

        private Rectangle ViewRect
        {
            get { return new Rectangle(0, 0, ClientSize.Width - (vbar.Visible ? vbar.Width : 0), ClientSize.Height - (hbar.Visible ? hbar.Height : 0)); }
        }

        private Rectangle CellRect(Position p)
        {
            int x = colX[p.Column] - (p.Column >= fixedColumns ? hbar.Value : 0);
            int y = rowY[p.Row] - (p.Row >= fixedRows ? vbar.Value : 0);
            return new Rectangle(x, y, colX[p.Column + 1] - colX[p.Column], rowY[p.Row + 1] - rowY[p.Row]);
        }

        /// <summary>The cell at a point of the control, fixed cells first; Empty outside the cells.</summary>
        private Position HitTest(Point pt)
        {
            if (!ViewRect.Contains(pt)) return Position.Empty;
            int row = Find(rowY, fixedRows, pt.Y, vbar.Value), col = Find(colX, fixedColumns, pt.X, hbar.Value);
            return row < 0 || col < 0 ? Position.Empty : new Position(row, col);
        }

        /// <summary>The row or column (given by its start positions) at a coordinate.</summary>
        private static int Find(int[] starts, int fixedCount, int at, int scroll)
        {
            int n = starts.Length - 1, fixedEnd = starts[Math.Min(fixedCount, n)];
            for (int i = 0; i < n; i++)
            {
                int x = i < fixedCount ? at : at + scroll;
                if (x >= starts[i] && x < starts[i + 1] && (i < fixedCount || at >= fixedEnd))
                    return i;
            }
            return -1;
        }

        /// <summary>Scrolls so that a scrolling cell is in view.</summary>
        private void EnsureVisible(Position p)
        {
            Rectangle view = ViewRect, cell = CellRect(p);
            int left = colX[Math.Min(fixedColumns, ColumnsCount)], top = rowY[Math.Min(fixedRows, RowsCount)];
            if (p.Column >= fixedColumns && hbar.Visible)
                hbar.Value = Math.Max(0, Math.Min(hbar.Maximum - hbar.LargeChange + 1, hbar.Value + (cell.Left < left ? cell.Left - left : Math.Max(0, cell.Right - view.Right))));
            if (p.Row >= fixedRows && vbar.Visible)
                vbar.Value = Math.Max(0, Math.Min(vbar.Maximum - vbar.LargeChange + 1, vbar.Value + (cell.Top < top ? cell.Top - top : Math.Max(0, cell.Bottom - view.Bottom))));
        }

        private Font CellFont(ICell cell) { return cell.View?.Font ?? Font; }

        private static string CellText(ICell cell)
        {
            return cell.Editor != null ? cell.Editor.ToText(cell.Value) : Convert.ToString(cell.Value);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle view = ViewRect;
            g.SetClip(view);
            // Scrolling cells first, fixed ones over them.
            for (int i = 0; i < RowsCount; i++)
            {
                int r = (i + fixedRows) % RowsCount;
                for (int j = 0; j < ColumnsCount; j++)
                {
                    Position p = new Position(r, (j + fixedColumns) % ColumnsCount);
                    Rectangle rect = CellRect(p);
                    if (rect.IntersectsWith(view))
                        PaintCell(g, p, rect);
                }
            }
        }

        private void PaintCell(Graphics g, Position p, Rectangle rect)
        {
            ICell cell = cells[p.Row, p.Column];
            bool isFixed = p.Row < fixedRows || p.Column < fixedColumns;
            Cells.Views.IView view = cell?.View ?? (isFixed ? Cells.Views.Cell.Header : Cells.Views.Cell.Default);
            Color back = view.BackColor;
            if (!isFixed && Selection.IsSelected(p))
                back = Color.FromArgb((back.R + SystemColors.Highlight.R) / 2, (back.G + SystemColors.Highlight.G) / 2, (back.B + SystemColors.Highlight.B) / 2);
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, rect);
            if (cell != null)
                TextRenderer.DrawText(g, CellText(cell), CellFont(cell), Rectangle.Inflate(rect, -3, 0), view.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            Pen line = isFixed ? SystemPens.ControlDark : SystemPens.ControlLight;
            g.DrawLine(line, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
            g.DrawLine(line, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            if (p.Equals(Selection.ActivePosition) && !isFixed)
                using (Pen pen = new Pen(SystemColors.WindowText, 2))
                    g.DrawRectangle(pen, rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
        }
        #endregion

        #region Mouse and keys
        /// <summary>Calls a handler on each controller of the cell at p.</summary>
        private void ForControllers(Position p, Action<Cells.Controllers.IController, CellContext> call)
        {
            if (GetCell(p) is Cell cell)
                foreach (Cells.Controllers.IController controller in cell.Controllers.ToArray())
                    call(controller, new CellContext(this, p, cell));
        }

        /// <summary>Focuses p and selects from the anchor to p (add keeps the other ranges).</summary>
        private void SelectTo(Position p, bool extend, bool add)
        {
            if (!extend || anchor.IsEmpty())
                anchor = p;
            Range range = SelectionMode == GridSelectionMode.Row
                ? new Range(anchor.Row, 0, p.Row, ColumnsCount - 1) : new Range(anchor, p);
            Selection.Select(range, add && Selection.EnableMultiSelection);
            Selection.Focus(p);
            EnsureVisible(p);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The click's focus change has run the editor's checks: an editor still open failed them.
            // Mono's capture from this press outlives the message box, whose modal loop ate the release.
            if (editor != null) { Capture = false; EditAgain(); return; }
            Focus();
            Position p = HitTest(e.Location);
            if (e.Button == MouseButtons.Left && !p.IsEmpty())
                SelectTo(p, ModifierKeys == Keys.Shift, ModifierKeys == Keys.Control);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Position p = HitTest(e.Location);
            if (e.Button == MouseButtons.Left && !p.IsEmpty() && !p.Equals(Selection.ActivePosition) && editor == null)
                SelectTo(p, true, false);
            if (p.Equals(hover)) return;
            ForControllers(hover, (c, ctx) => c.OnMouseLeave(ctx, e));
            hover = p;
            ForControllers(hover, (c, ctx) => c.OnMouseEnter(ctx, e));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ForControllers(hover, (c, ctx) => c.OnMouseLeave(ctx, e));
            hover = Position.Empty;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ForControllers(HitTest(e.Location), (c, ctx) => c.OnMouseUp(ctx, e));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ForControllers(HitTest(PointToClient(MousePosition)), (c, ctx) => c.OnClick(ctx, e));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            BeginEdit(Selection.ActivePosition);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (vbar.Visible)
                vbar.Value = Math.Max(0, Math.Min(vbar.Maximum - vbar.LargeChange + 1, vbar.Value - e.Delta / 2));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || key == Keys.Enter || base.IsInputKey(keyData);
        }

        /// <summary>The focused cell's controllers get the key first; arrows then move the focus,
        /// F2 and Enter start editing.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Position p = Selection.ActivePosition;
            ForControllers(p, (c, ctx) => c.OnKeyDown(ctx, e));
            if (e.Handled || p.IsEmpty()) return;
            int dr = e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0;
            int dc = e.KeyCode == Keys.Right ? 1 : e.KeyCode == Keys.Left ? -1 : 0;
            if (dr != 0 || dc != 0)
            {
                Position next = new Position(Math.Max(0, Math.Min(RowsCount - 1, p.Row + dr)), Math.Max(0, Math.Min(ColumnsCount - 1, p.Column + dc)));
                SelectTo(next, e.Shift, false);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
                e.Handled = BeginEdit(p);
        }

        /// <summary>Typing on a cell starts editing it with the typed character.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || !BeginEdit(Selection.ActivePosition)) return;
            Control box = TextPart(editor.Control);
            box.Text = e.KeyChar.ToString();
            if (box is TextBoxBase tb) tb.SelectionStart = 1;
            else if (box is System.Windows.Forms.ComboBox cb) cb.SelectionStart = 1;
            e.Handled = true;
        }
        #endregion

        #region Editing
        /// <summary>Puts the cell's editor control over the cell; false when the cell has no editor.</summary>
        private bool BeginEdit(Position p)
        {
            if (!(GetCell(p) is ICell cell) || !(cell.Editor is EditorControlBase ed) || !EndEdit(false))
                return false;
            EnsureVisible(p);
            editor = ed;
            editPos = p;
            Control ctl = ed.Control;
            ctl.Bounds = CellRect(p);
            ed.ShowValue(cell.Value);
            ctl.Visible = true;
            Controls.Add(ctl);
            ctl.BringToFront();
            TextPart(ctl).PreviewKeyDown += EditorPreviewKeyDown;
            TextPart(ctl).KeyDown += EditorKeyDown;
            ctl.Validated += EditorValidated;
            TextPart(ctl).Select();
            return true;
        }

        /// <summary>The control that takes the keys: the text box of a TextBoxUITypeEditor.</summary>
        private static Control TextPart(Control ctl)
        {
            return ctl is DevAge.Windows.Forms.TextBoxUITypeEditor ui ? ui.TextBox : ctl;
        }

        /// <summary>Enter and Escape go to the editor, not to the form's OK or Cancel button.</summary>
        private void EditorPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Escape);
            }
        }

        /// <summary>Focus has left the editor and its Validating handlers passed.</summary>
        private void EditorValidated(object sender, EventArgs e)
        {
            if (editor != null) Commit();
        }

        /// <summary>Ends editing. A commit first runs the editor control's Validating handlers,
        /// which may keep the edit open (then this returns false).</summary>
        private bool EndEdit(bool cancel)
        {
            if (editor == null) return true;
            if (cancel)
            {
                editor.ShowValue(GetCell(editPos) is ICell cell ? cell.Value : null);
                Close();
            }
            else if (!ValidateChildren())
            {
                EditAgain();
                return false;
            }
            else if (editor != null)
                Commit();
            Focus();
            return true;
        }

        /// <summary>After a failed check the editor keeps the focus, also as the form's active control
        /// (until Close), so that the form's activation when the message closes does not check it
        /// again.</summary>
        private void EditAgain()
        {
            TextPart(editor.Control).Focus();
            FindForm().ActiveControl = TextPart(editor.Control);
        }

        private void Commit()
        {
            EditorControlBase ed = editor;
            Close();
            if (GetCell(editPos) is ICellVirtual cell && cell.Editor == ed)
                ed.SetCellValue(new CellContext(this, editPos, cell), ed.EditedValue);
            Invalidate();
        }

        /// <summary>Takes the editor control off the grid.</summary>
        private void Close()
        {
            Control ctl = editor.Control;
            editor = null;
            TextPart(ctl).PreviewKeyDown -= EditorPreviewKeyDown;
            TextPart(ctl).KeyDown -= EditorKeyDown;
            ctl.Validated -= EditorValidated;
            if (FindForm() is Form form && form.ActiveControl == TextPart(ctl))
                form.ActiveControl = this;
            ctl.Visible = false;
            Controls.Remove(ctl);
        }
        #endregion
    }

    public class Grid : GridVirtual
    {
        public ICell this[int row, int col] { get { return CellAt(row, col); } set { SetCell(row, col, value); } }
    }
}
