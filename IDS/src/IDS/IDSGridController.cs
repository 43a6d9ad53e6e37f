using System;
using System.Windows.Forms;

using SourceGrid;
using SourceGrid.Cells.Controllers;

namespace IDS
{
    /// <summary>
    /// This controller class manages input (mouse, keyboard) to the GUI and refreshes bound components to values.
    /// 
    /// To change the parent grid's data, all operations must go through the OnValueChanged Event
    /// </summary>
    public class IDSGridController : SourceGrid.Cells.Controllers.ControllerBase
    {
        public IDSGridController()
            : base()
        { }

        /// <param name="sender">[SourceGrid.CellContext]</param>
        /// <param name="e">Event args</param>
        public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
        {
            IDSBaseGrid ourgrid = sender.Grid as IDSBaseGrid;
            // The base controller runs before the grid's own handler.
            base.OnValueChanged(sender, e);

            ourgrid.OnValueChangedHandler(sender, e);
        }

        public override void OnKeyDown(SourceGrid.CellContext sender, KeyEventArgs e)
        {
            if (e.Handled) return;

            IDSBaseGrid ourgrid = sender.Grid as IDSBaseGrid;
            if (e.Control && e.KeyCode == Keys.V) { ourgrid.Paste(); e.Handled = true; }
            else if (e.Control && e.KeyCode == Keys.C) { ourgrid.Copy(); e.Handled = true; }
            else if (e.Control && e.KeyCode == Keys.X) { ourgrid.Cut(); e.Handled = true; }
            else if (e.Control && e.KeyCode == Keys.A) { ourgrid.Selection.SelectRange(new Range(0, 0, ourgrid.Rows.Count, ourgrid.Columns.Count), true); }

            base.OnKeyDown(sender, e);
            // Delete is checked after the base handler has run, whatever it did.
            if (e.KeyCode == Keys.Delete)
            { ourgrid.Delete(); e.Handled = true; }
        }
    }
}
