/*
 * Adds row creation and cell get and set to grid data.
 */
namespace IDS
{
    public interface IObjectGridData : IGridData
    {
        void Add();
        object GetValue(int irow, int icol);
        bool SetValue(int irow, int icol, object val);
    }
}
