/*
 * Provides gray cell styling and a numeric comparer for cells. Every GrayCell shares the single
 * GrayView.Default instance, so changing that view's properties changes all gray cells at once.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using System.Drawing;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Virtual;

namespace IDS
{
    /// <summary>
    /// This is a cell view with a light gray background.
    /// </summary>
    public class GrayView : SourceGrid.Cells.Views.Cell
    {
        /// <summary>
        /// A shared instance, so cells can use it without each one allocating its own view.
        /// </summary>
        public static readonly GrayView Default = new GrayView();

        public GrayView()
            : base()
        {
            BackColor = System.Drawing.Color.LightGray;
        }
    }

    /// <summary>
    /// This is a cell that's been formatted to be gray.
    /// </summary>
    public class GrayCell : SourceGrid.Cells.Cell
    {
        public GrayCell(object val)
            : base(val)
        {
            View = GrayView.Default;
        }
    }


    public class IDSCompare_old : System.Collections.IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Both arguments are cast to Cell, so any other object type throws. Double and int values
        /// are compared numerically, other value types count as 0, and null counts as
        /// double.MaxValue and sorts last. For example, comparing null with 5 returns 1, and
        /// comparing "a" with 0 returns 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            SourceGrid.Cells.Cell cx = (SourceGrid.Cells.Cell)x;
            SourceGrid.Cells.Cell cy = (SourceGrid.Cells.Cell)y;
            double a = 0, b = 0;
            if (cx.Value == null) a = double.MaxValue;
            else if (cx.Value.GetType() == typeof(double)) a = (double)cx.Value;
            else if (cx.Value.GetType() == typeof(int)) a = (int)cx.Value;
            if (cy.Value == null) b = double.MaxValue;
            else if (cy.Value.GetType() == typeof(double)) b = (double)cy.Value;
            else if (cy.Value.GetType() == typeof(int)) b = (int)cy.Value;
            if (a < b) return -1;
            if (a > b) return 1;
            return 0;
        }

        #endregion
    }
}
