using System;

namespace IDS
{
    public partial class IDSBaseGrid
    {
        /// <summary>
        /// An exception for handling cells that are being edited with new values
        /// other than what is currently in the dataset.
        /// </summary>
        public class EditError : Exception
        {
            public int row, col;
            public object failed_val, original_val;
            /// <summary>
            /// Holds both the rejected value and the original value, so a handler can restore the
            /// cell.
            /// </summary>
            public EditError(int _row, int _col, object _failed_val, object _original_val, string message)
                : base(message)
            {
                row = _row;
                col = _col;
                failed_val = _failed_val;
                original_val = _original_val;
            }
        }
    }

    /// <summary>
    /// An exception for an invalid cell.
    /// </summary>
    public class InvalidCellError : Exception
    {
        public InvalidCellError()
        {
        }
    }
}
