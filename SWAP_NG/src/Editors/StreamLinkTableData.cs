/*
 * Exposes a list of StreamLinkData objects to a grid editor through IObjectGridData. Column index
 * c is cast to StreamLinkData.fields, and that member's name is passed to Eval to read, write or
 * type-check the matching member of the row's object by name. Column 1 is shown scaled by 100 and
 * scaled back on write. Cells holding impossible hydraulic values are coloured red. The
 * constructor keeps the caller's list itself, so grid edits change those same objects.
 */
using System;
using System.Collections.Generic;
using IDS;
using SWAP_NG.Data;
using System.Drawing;

namespace SWAP_NG.Editors
{
  public class StreamLinkTableData: IObjectGridData
  {
    private List<StreamLinkData> streamLinks;
    
    public StreamLinkTableData(List<StreamLinkData> _streamLinks)
    {
      streamLinks = _streamLinks;
    }

    #region IObjectGridData Members

    public object GetValue(int irow, int icol)
    {
      // Column 1 is displayed as the stored value times 100, so a stored 0.25 appears as 25;
      // SetValue divides by 100 to undo this.
      if( icol == 1) return (float) Eval.GetVal( streamLinks[irow], ((StreamLinkData.fields)icol).ToString()) * 100.0f;
      return Eval.GetVal(streamLinks[irow], ((StreamLinkData.fields)icol).ToString());
    }

    public bool SetValue(int irow, int icol, object val)
    {
      if (icol == 1)
      {
        Eval.SetVal(streamLinks[irow], ((StreamLinkData.fields)icol).ToString(), (float)val / 100.0f);
        return true;
      }
      Eval.SetVal( streamLinks[irow], ((StreamLinkData.fields)icol).ToString(), val);
      return true;
    }

    public int RowCount
    {
      get { return streamLinks.Count; }
    }

    public int ColumnCount
    {
      // The column count is the number of enum members, and column c names the member whose value
      // is c, so every column names a member only if the values run from 0 to count minus 1.
      get { return Enum.GetValues(typeof(StreamLinkData.fields)).GetLength(0); }
    }

    public Type GetDataType(int c)
    {
      return Eval.GetType( typeof(StreamLinkData), ((StreamLinkData.fields)c).ToString());
    }

    public object GetMinValue(int c)
    {
      // Non-string columns get a lower limit of 0; string columns get none.
      if (GetDataType(c) != typeof(string)) return 0;
      return null;
    }

    public object GetMaxValue(int c)
    {
      return null;
    }

    public void Add()
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public string GetColumnName(int c)
    {
      return EnumUtils.GetDescription((StreamLinkData.fields)c);
    }

    public object GetRowName(int r)
    {
      // Row headers come from each link's own title rather than an index.
      return streamLinks[r].GetLinkTitle();
    }

    public string GetHeaderRowName()
    {
      return "Canal Connection";
    }

    public object[] GetDataChoices(int c)
    {
      return null;
    }

    public bool DeleteRow(int r)
    {
      return false;
    }

    public bool ChangesFGColor
    {
      get { return true; }
    }

    public System.Drawing.Color GetFGColor(int r, int c)
    {
      // Red marks an inflowMax or length of zero or less, or a conveyance within 1.0E-4 of zero; a
      // conveyance of -0.00005 is red, while 0.001 stays black. All other columns stay black.
      StreamLinkData.fields field = (StreamLinkData.fields)c;
      switch (field)
      {
        case StreamLinkData.fields.inflowMax:
          if (streamLinks[r].inflowMax <= 0) return Color.Red;
          break;
        case StreamLinkData.fields.conveyance:
          if (Math.Abs(streamLinks[r].conveyance) <= 1.0E-4) return Color.Red;
          break;
        case StreamLinkData.fields.length:
          if (streamLinks[r].length <= 0) return Color.Red;          
          break;
      }

      return Color.Black;
    }

    public bool ChangesBGColor
    {
      get { return false; }
    }

    public System.Drawing.Color GetBGColor(int r, int c)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public bool ChangesFont
    {
      get { return false; }
    }

    public System.Drawing.Font GetFont(int r, int c)
    {
      return null;
    }

    #endregion

    #region IGridData Members


    public object[] GetDataChoices(int r, int c)
    {
      return null;
    }

    #endregion
  }
}
