/*
 * Exposes the awc values of a DemandData's fields as a grid with six float columns, labelled by
 * depth in feet. When showAll is set, each field is its own row. Otherwise a single "All Fields"
 * row reads from the first field and writes each edit to every field. The styling hooks report no
 * custom colors or fonts.
 */
using System;
using IDS;
using System.Drawing;
namespace SWAP_NG.Data
{
    public class SoilGridData : IObjectGridData
    {
        public DemandData dd;

        public bool showAll;

        public SoilGridData(DemandData thedd, bool showAllVal)
        {
            dd = thedd;
            showAll = showAllVal;

        }
        #region IGridData Members

        public void Add()
        {
           
        }

        public object GetValue(int irow, int icol)
        {
            
            // Each field's awc needs at least six entries, one per column; in the collapsed view
            // irow is always 0, so the first field's values are shown.
            return dd.fieldList[irow].awc[icol];


        }

        public bool SetValue(int irow, int icol, object val)
        {
            if (showAll) {
                // The cast unboxes, so val must be a boxed float; a boxed double or string throws.
                dd.fieldList[irow].awc[icol] = (float)val;
           
            }
            else
            {
                // In the collapsed view one edit sets that column in every field, which keeps all
                // fields identical to the single row shown.
                for (int i = 0; i < dd.fieldList.Count; i++)
                {
                    dd.fieldList[i].awc[icol] = (float)val;

                }

            }
            return true;
        }

        public int RowCount
        {
            get {
                // An empty field list gives zero rows even in the collapsed view, so GetValue
                // never reads row 0 of an empty list.
                if (dd.fieldList.Count == 0)
                { return 0; }

                if (!showAll)
                { return 1; }

                return dd.fieldList.Count; }
        }

        public int ColumnCount
        {
            get { return 6; }
        }

        public Type GetDataType(int c)
        {
            return typeof(float);

        }

        public string GetColumnName(int c)
        {

           
            // Column index 0 becomes "1 ft" and index 5 becomes "6 ft".
            return (c+1).ToString() + " ft";
            
        }

        public object GetRowName(int r)
        {

            // Field numbers are one-based: row 0 is labelled 1.
            if(showAll)
                return r+1;
            else
                return "All Fields";
        }

        public string GetHeaderRowName()
        {
            if(!showAll)
                return "AWC (in/ft)";
            else
                return "AWC (in/ft) for Field Number";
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
            get { return false; }
        }

        public System.Drawing.Color GetFGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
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
            get
            {
                return false;
            }
        }

        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }


        public object GetMinValue(int c)
        {
            // Every column has a lower bound of zero and, below, no upper bound.
            return 0;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        #endregion
    }
}
