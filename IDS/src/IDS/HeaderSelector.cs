/*
 * A SourceGrid controller for header cells that, on mouse release, selects the whole row or column
 * under the clicked header, depending on the mode fixed at construction. With no modifier key held
 * the existing selection is cleared first; holding Ctrl or Shift adds the new row or column to
 * what is already selected.
 */
using System;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells;
using SourceGrid;
using System.Windows.Forms;
using SourceGrid.Cells.Views;


namespace IDS
{
    public class HeaderSelector : ControllerBase
    {
        /// Describes how this header will be used
        public enum SelectionMode { Row, Column }
        /// <summary>
        /// Set once by the constructor and never changed, so one controller instance handles either
        /// row headers or column headers, not both.
        /// </summary>
        SelectionMode mode;

        /// ctor
        public HeaderSelector(SelectionMode themode)
            : base()
        {
            mode = themode;
        }

        /// OnMouseUp
        public override void OnMouseUp(CellContext sender, MouseEventArgs e)
        {
            // The reset happens before the select, so a plain click leaves exactly this row or
            // column selected.
            if (Control.ModifierKeys == Keys.None) sender.Grid.Selection.ResetSelection(true);
            if (mode == SelectionMode.Row)
            {
                Range rg = sender.Grid.Rows.GetRange(sender.Position.Row);
                sender.Grid.Selection.SelectRange(rg, true);
            }
            else if (mode == SelectionMode.Column)
            {
                Range rg = sender.Grid.Columns.GetRange(sender.Position.Column);
                sender.Grid.Selection.SelectRange(rg, true);
            }
        }

        /// <summary>
        /// Selection is done in OnMouseUp, so a click adds nothing beyond the base behaviour.
        /// </summary>
        public override void OnClick(CellContext sender, EventArgs e)
        {
            base.OnClick(sender, e);
        }
    }
}
