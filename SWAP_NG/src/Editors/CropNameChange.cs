/*
 * Backs a one-column grid for renaming crops. Each row is labelled with an original name, and its
 * cell holds the editable replacement, offered from the database crop list. A replacement not
 * found in that list is drawn red. HasChanges compares the edited list with the originals position
 * by position.
 */
using IDS;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SWAP_NG.Editors
{
    public class CropNameChange : IObjectGridData
    {
        public List<String> oldNames;
        public List<String> newNames;
        public List<String> dbCropNames;

        /// <summary>
        /// newNames starts as a copy, so grid edits never alter oldNameList, while oldNames and
        /// dbCropNames keep the caller's lists.
        /// </summary>
        public CropNameChange(List<String> oldNameList, List<String> dbCropChoices)
        {
            oldNames = oldNameList;
            dbCropNames = dbCropChoices;
            newNames = new List<String>(oldNameList);
        }

        /// <summary>
        /// Relies on both lists having equal length, which holds because SetValue only replaces
        /// entries and DeleteRow refuses removal; comparison is case-sensitive.
        /// </summary>
        public bool HasChanges()
        {
            for (int i = 0; i < oldNames.Count; i++)
            {
                if ( oldNames[i] != newNames[i])
                {
                    return true;
                }
            }
            return false;
        }

        #region IObjectGridData Members

        public void Add()
        {
        }

        /// <summary>
        /// icol is ignored because there is only one column.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            return newNames[irow];
        }

        public bool SetValue(int irow, int icol, object val)
        {
            // A non-string value makes the cast throw.
            newNames[irow] = (String)val;
            return true;
        }

        public int RowCount
        {
            get { return oldNames.Count; }
        }

        public int ColumnCount
        {
            get { return 1; }
        }

        public Type GetDataType(int c)
        {
            return typeof(string);
        }

        public string GetColumnName(int c)
        {
            return "New Crop Name";
        }

        public object GetRowName(int r)
        {
            return oldNames[r];
        }

        public string GetHeaderRowName() { return "Original Crop Name"; }

        public object[] GetDataChoices(int c)
        {
            return dbCropNames.ToArray();
        }

        public bool DeleteRow(int r)
        {
            return false;
        }

        public bool ChangesFGColor
        {
            get { return true; }
        }

        public Color GetFGColor(int r, int c)
        {
            // IndexOf uses exact, case-sensitive equality, so "corn" against a database entry
            // "Corn" shows red.
            if (dbCropNames.IndexOf(newNames[r]) >= 0)
            {
                return (Color.Black);
            }
            else
            {
                return (Color.Red);
            }
        }

        public bool ChangesBGColor
        {
            get { return false; }
        }

        public Color GetBGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesFont
        {
            get { return false; }
        }

        public Font GetFont(int r, int c)
        {
            return (null);
        }

        public object GetMinValue(int c)
        {
            return (null);
        }

        public object GetMaxValue(int c)
        {
            return (null);
        }
        #endregion
    }
}
