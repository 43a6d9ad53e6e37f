/*
 * Defines the event argument types and delegates for the grid's cell-change, row double-click and
 * column-rename events, together with the internal methods that raise the first two. NotifyChanged
 * converts grid positions to data coordinates before raising IDSGridChanged, whose handler
 * (registered when DataSource is set) restyles the changed cell. NotifyRowDoubleClicked passes the
 * row through unchanged.
 */
using System;
using SourceGrid;

namespace IDS
{
    public partial class IDSBaseGrid
    {
        #region EventHandling
        /// <summary>
        /// This is the cell change (value change) definition that handles model updates.
        /// </summary>
        public class IDSGridCellChangedEventArgs : System.EventArgs
        {
            /// <summary>
            /// Holds whatever position the raiser supplies; NotifyChanged supplies data coordinates
            /// for body cells.
            /// </summary>
            SourceGrid.Position pos;
            public IDSGridCellChangedEventArgs(SourceGrid.Position changedpos)
            {
                this.pos = changedpos;
            }
            public SourceGrid.Position ChangedPosition { get { return pos; } }
        }

        /// <summary>
        /// Carries no data; the event alone signals the change.
        /// </summary>
        public class IDSGridShapeCellChangedEventArgs : System.EventArgs
        {
            public IDSGridShapeCellChangedEventArgs() { }
        }

        public delegate void IDSGridCellChangedEventHandler(object sender, IDSGridCellChangedEventArgs e);

        /// <summary>
        /// This is the row double clicked event
        /// </summary>
        public class IDSGridRowDoubleClickedEventArgs : System.EventArgs
        {
            int irow;
            public IDSGridRowDoubleClickedEventArgs(int clickedrow)
            {
                this.irow = clickedrow;
            }
            public int ClickedRow { get { return irow; } }
        }

        public delegate void IDSGridRowDoubleClickedEventHandler(object sender, IDSGridRowDoubleClickedEventArgs e);

        /// <summary>
        /// This is the column name changed event
        /// </summary>
        public class ColChangedEventArgs : System.EventArgs
        {
            string _oldName;
            public string OldName { get { return _oldName; } }
            string _newName;
            public string NewName { get { return _newName; } }
            public ColChangedEventArgs(string oldName, string newName)
            {
                this._oldName = oldName;
                this._newName = newName;
            }
        }
        public delegate void ColChangedEventHandler(object sender, ColChangedEventArgs e);
        #endregion

        /// <summary>
        /// Notifies listeners that the gris's content has changed
        /// </summary>
        /// <param name="position">Position changed</param>
        internal void NotifyChanged(SourceGrid.Position position)
        {
            // With no subscribers nothing is created or raised.
            if (IDSGridChanged != null)
            {
                // Only positions past both the header row and the header column are shifted. Grid
                // (3, 2) becomes data (2, 1), while a header position such as (0, 4) is passed on
                // unchanged in grid coordinates.
                if (position.Row > 0 && position.Column > 0)
                {
                    SourceGrid.Position newpos = new SourceGrid.Position(position.Row - 1, position.Column - 1);
                    IDSGridChanged(this, new IDSGridCellChangedEventArgs(newpos));
                }
                else
                    IDSGridChanged(this, new IDSGridCellChangedEventArgs(position));
            }
        }

        internal void NotifyRowDoubleClicked(int row)
        {
            if (IDSGridRowDoubleClicked != null)
            {
                // The row is passed as given, with no header offset removed.
                IDSGridRowDoubleClicked(this, new IDSGridRowDoubleClickedEventArgs(row));
            }
        }

    }
}
