/*
 * Declares a lookup of a units string for a named member.
 */
namespace IDS
{
    public interface IGridDataObject
    {
	string GetUnits(string member);
    }
}
