/*
 * Adapts the groundwater fields of a DemandData to a grid. Each row is one field with hasGW set;
 * column 0 is its crop type and each later column is one year's acreage. Rows map to fieldList
 * indices through GetFieldFromGW, so row numbers count only groundwater fields. SetValue checks
 * numbers against GetMinValue and GetMaxValue, which both return null, so no range limit applies.
 * Colours and fonts stay at their defaults.
 */
using System;
using System.Linq;
using IDS;
using SWAP_NG.Data;
using System.Drawing;

namespace SWAP_NG.Editors
{
    public class GWFieldTableData : IObjectGridData    
    {
        public DemandData m_fld_data;

        public GWFieldTableData(DemandData fld_data)
        {
            m_fld_data = fld_data;
        }

        public void Add()
        {
            // The new entry appears as a row only if its hasGW is set, because RowCount counts
            // only those fields.
            m_fld_data.AddCrop("new crop", 0f, true);
        }
        
        public object GetValue(int irow, int icol)
        {
            // Rows past the count of groundwater fields give null instead of being mapped to an
            // index.
            if (irow >= RowCount)
                return null;

            int fieldIndex = m_fld_data.GetFieldFromGW(irow);
            if (icol == 0)
            {
                return m_fld_data.fieldList[fieldIndex].cropType;
            }
            else
            {
                // Column c reads the second entry of acres[c-1], so column 1 holds the StartYear
                // value.
                return m_fld_data.fieldList[fieldIndex].acres[icol - 1][1];
            }
        }

        public bool SetValue(int irow, int icol, object val)
        {
            int fieldIndex = m_fld_data.GetFieldFromGW(irow);

            // A value that does not convert to a number gives null, which skips the range checks
            // below.
            float? rval = (float?)IDS.ObjectConversions.GetDoubleVal(val);
            if (rval != null)
            {
                float? minVal = (float?)IDS.ObjectConversions.GetDoubleVal(GetMinValue(icol));
                float? maxVal = (float?)IDS.ObjectConversions.GetDoubleVal(GetMaxValue(icol));

                // A limit is checked only when it is not null.
                if (minVal != null && (rval < minVal))
                    throw new IDSBaseGrid.EditError(irow, icol, val, GetValue(irow, icol), "Must be > 0");
                if (maxVal != null && (rval > maxVal))
                    throw new IDSBaseGrid.EditError(irow, icol, val, GetValue(irow, icol), "Must be between 0 and 1");            
            }

            if (icol == 0)
            {
                // A null crop type is rejected. Any other value is cast to string and stored
                // without the numeric result.
                if (val != null)
                    m_fld_data.fieldList[fieldIndex].cropType = (string)val;
                else
                    return false;
            }
            else if (rval != null)
                m_fld_data.fieldList[fieldIndex].acres[icol - 1][1] = rval.Value;
            else
                return false;

            return true;
        }

        public int RowCount {
            get { 
                int gwFieldCount = 0;
                // Recounted on every access by walking the whole fieldList.
                m_fld_data.fieldList.ForEach(fd =>
                    {
                        if (fd.hasGW)
                            gwFieldCount++;
                    });
                return gwFieldCount; 
            }
        }
        public int ColumnCount {
            get 
            {
                // With StartYear 2000 and EndYear 2004, yrs is 5 and the grid has 6 columns: crop
                // plus five years. A StartYear of 0 or less leaves only the crop column.
                if (m_fld_data.StartYear > 0)
                {
                    int yrs = 1 + (m_fld_data.EndYear - m_fld_data.StartYear);
                    return yrs + 1;
                }
                else
                    return 1;
            }
        }
        
        public System.Type GetDataType(int c)
        {
            if (c == 0)
                return typeof(string);
            else
                return typeof(float);
        }
        public string GetColumnName(int c)
        {
            if (c == 0)
                return "Crop";
            else
                return (c - 1 + m_fld_data.StartYear).ToString() + " Acres";
        }
        public object GetRowName(int r)
        {
            // Row labels are 1-based.
            return (r + 1).ToString();
        }
        public System.String GetHeaderRowName()
        {
            return "";
        }
        public object[] GetDataChoices(int c)
        {
            if (c == 0)
            {
                // The crop column offers the project's crop names as choices.
                return SWAP_Project.self.cropData.GetCropNames().ToArray();
            }
            else
                return null;
        }

        public bool DeleteRow(int r)
        {
            int index = m_fld_data.GetFieldFromGW(r);
            if (r < RowCount && r >= 0)
            {
                // Removes the whole field entry from fieldList, not only its acreage.
                m_fld_data.fieldList.RemoveAt(index);
                return true;
            }
            return false;
        }

        public bool ChangesFGColor
        {
            get { return false; }
        }

        public System.Drawing.Color GetFGColor(int r, int c)
        {
            return System.Drawing.Color.Empty;
        }

        public bool ChangesBGColor
        {
            get { return false; }
        }

        public System.Drawing.Color GetBGColor(int r, int c)
        {
            return System.Drawing.Color.Empty;
        }

        public bool ChangesFont
        {
            get { return false; }
        }

        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }

        public object GetMinValue(int c)
        {
            return null;
        }
        public object GetMaxValue(int c)
        {
            return null;
        }
    }
}
