using SourceGrid.Cells;
using SourceGrid;

namespace IDS
{
    /// <summary>
    /// This is a specialized ColumnHeader labelled IDSColumnHeader.
    /// </summary>
    public class IDSColumnHeader : SourceGrid.Cells.ColumnHeader
    {
        /// <summary>
        /// Adds nothing beyond the base header for now; it lets the header be identified by its
        /// type.
        /// </summary>
        public IDSColumnHeader(string name)
            : base(name)
        {

        }
    }
}
