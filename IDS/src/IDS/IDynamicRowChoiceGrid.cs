/*
 * Grid data whose cell choices depend on both row and column.
 */
namespace IDS
{
    public interface IDynamicRowChoiceGrid : IObjectGridData
    {
        object[] GetDataChoices(int r, int c);
    }
}
