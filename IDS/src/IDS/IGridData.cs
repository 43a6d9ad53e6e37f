/*
 * Declares what a grid needs from its data: row and column counts, column types and names, row
 * names, choices and minimum and maximum values per column, row deletion, and per-cell colours and
 * fonts, each paired with a Changes flag.
 */
using System;
using System.Drawing;

namespace IDS
{
    public interface IGridData
    {
        int RowCount
        {
            get;
        }
        int ColumnCount
        {
            get;
        }
        Type GetDataType(int c);
        string GetColumnName(int c);
        object GetRowName(int r);
        string GetHeaderRowName();

        object[] GetDataChoices(int c);
        bool DeleteRow(int r);

        bool ChangesFGColor
        {
            get;
        }

        Color GetFGColor(int r, int c);

        bool ChangesBGColor
        {
            get;
        }

        Color GetBGColor(int r, int c);

        bool ChangesFont
        {
            get;
        }

        Font GetFont(int r, int c);

        object GetMinValue(int c);
        object GetMaxValue(int c);
    }
}
