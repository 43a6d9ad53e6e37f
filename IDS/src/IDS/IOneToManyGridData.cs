/*
 * Grid data whose rows are counted per key and column, addressed by key, row and column.
 */
namespace IDS
{
    public interface IOneToManyGridData : IGridData
    {
	int KeyCount
	{
	    get;
	}

	int GetRowCount(int ikey, int icol);
	object GetValue(int ikey, int irow, int icol);
	bool SetValue(int ikey, int irow, int icol, object val);

	void Delete(int ikey, int irow, int icol);
	void Add(int ikey, int new_row_count);
    }
}
