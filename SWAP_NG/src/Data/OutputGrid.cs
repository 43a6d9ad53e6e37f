/*
 * Backs two editable grid tables through IObjectGridData: a list of path and demand-name pairs,
 * and a sorted mapping from IDSCU crop names to chosen crop names. A grid reads cells by row and
 * column index with GetValue, writes edits with SetValue, and asks each table for column names,
 * drop-down choices and text colours. Both tables write themselves to XML through an
 * IDSXmlTextWriter and reload through an IDSXmlNav positioned at the enclosing element; a load
 * replaces the current contents only when the matching element is present. The demand-name choices
 * and the red highlighting read the demand names from SWAP_Project.self.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IDS;

namespace SWAP_NG.Data
{
    [Serializable]
    public class IDSCU_Data : IObjectGridData
    {
        /// <summary>
        /// Grid row r is idscuList[r], so row order is the order items were added or loaded.
        /// </summary>
        public List<IDSCU_DataItem> idscuList = new List<IDSCU_DataItem>();

        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
        }

        public void Add(IDSCU_DataItem di)
        {
            // Duplicates are judged by pathname alone with ordinal string equality, so adding
            // ("a.txt", "X") and then ("a.txt", "Y") keeps only the first item and drops the
            // second without notice.
            IDSCU_DataItem match = idscuList.Find(delegate(IDSCU_DataItem _di) { return _di.pathname == di.pathname; });
            if (match == null)
                idscuList.Add(di);
        }

        #region IGridData Members

        /// <summary>
        /// An irow outside 0 to RowCount - 1 throws from the list indexer; a column other than 0 or
        /// 1 gives null.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            switch (icol)
            {
                case 0: return idscuList[irow].pathname;
                case 1: return idscuList[irow].dataset_name;
            }
            return null;        
        }

        public bool SetValue(string row_name, int icol, object val)
        {
            // Row names come from GetRowName and are one-based, so "1" maps to index 0; a
            // non-numeric name makes int.Parse throw FormatException.
            return SetValue(int.Parse(row_name) - 1, icol, val);
        }

        public bool SetValue(int irow, int icol, object val)
        {
            switch (icol)
            {
                // The cast throws InvalidCastException when val is not a string; a null val passes
                // the cast and is stored.
                case 0: idscuList[irow].pathname = (string)val; return true; 
                case 1: idscuList[irow].dataset_name = (string)val; return true;
            }
            // Any other column is refused and nothing changes.
            return false; 
        }

        public int RowCount
        {
            get { return idscuList.Count; }
        }

        public int ColumnCount
        {
            get { return 2; }
        }

        public Type GetDataType(int c)
        {
            return typeof(string);
        }

        public void Add()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetColumnName(int c)
        {
            switch (c)
            {
                case 0: return "Path";
                case 1: return "Demand Name";
            }
            throw new Exception("Bad column");
        }

        public object GetRowName(int r)
        {
            return (r + 1).ToString();
        }

        public string GetHeaderRowName()
        {
            return "";
        }

        public object[] GetDataChoices(int c)
        {
            // The Demand Name column offers a drop-down only when the project has at least one
            // demand name; null leaves the column without choices.
            if (c == 1 && SWAP_Project.self.GetDemandNames().Count > 0)
                return SWAP_Project.self.GetDemandNames().ToArray();
            return null;
        }

        public object GetMinValue(int c)
        {
            // GetDataType returns string for every column, so this returns null in every case.
            if (GetDataType(c) != typeof(string))
                return 0;
            return null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        public bool DeleteRow(int r)
        {
            // Only the upper bound is checked; a negative r reaches RemoveAt, which throws
            // ArgumentOutOfRangeException.
            if (r < idscuList.Count)
            {
                idscuList.RemoveAt(r);
                return true;
            }
            return false; 
        }

        public bool ChangesFGColor
        {
            get { return true; }
        }

        public System.Drawing.Color GetFGColor(int r, int c)
        {
            if (r < idscuList.Count)
            {
                if (c == 0)
                {
                    try
                    {
                        // Opening the file is the existence test: a missing file or folder turns
                        // the path red. Other exceptions, such as those for a null or empty path
                        // or a refused access, are not caught and reach the caller.
                        System.IO.StreamReader sr = new System.IO.StreamReader(idscuList[r].pathname);
                        sr.Close();
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        return System.Drawing.Color.Red;
                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        return System.Drawing.Color.Red;
                    }
                }
                else if (c == 1)
                {
                    // A dataset name not found among the project's demand names turns red, so a
                    // renamed or removed demand shows up in the grid.
                    if (SWAP_Project.self.GetDemandNames().IndexOf(idscuList[r].dataset_name) < 0)
                        return System.Drawing.Color.Red;
                    return System.Drawing.Color.Black;
                }
            }
            // Reached for rows past the end, for columns other than 0 and 1, and for a path whose
            // file opened.
            return System.Drawing.Color.Black;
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

        internal void SaveState(IDSXmlTextWriter writer)
        {
            // One IDSCU_DataItem child per list entry is written inside this element, in list
            // order, which LoadState reads back in the same order.
            writer.WriteStartElement("IDSCU_Data");
            foreach (IDSCU_DataItem di in this.idscuList)
                di.SaveState(writer);
            writer.WriteEndElement();
        }

        internal bool LoadState(IDSXmlNav nav)
        {
            // The navigator must sit on the parent of IDSCU_Data; when that child is absent the
            // list keeps its contents and false is returned.
            if (nav.MoveToChild("IDSCU_Data"))
            {
                idscuList.Clear();
                // Make returns null once no IDSCU_DataItem child is left, which ends the loop.
                IDSCU_DataItem di = IDSCU_DataItem.Make(nav);
                while (di != null)
                {
                    idscuList.Add(di);
                    di = IDSCU_DataItem.Make(nav);
                }
                // Returns the navigator to the parent so the caller can go on to sibling elements.
                nav.MoveToParent();
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class IDSCU_DataItem
    {
        public string pathname, dataset_name;

        public IDSCU_DataItem(string _pathname, string _dataset_name)
        {
            pathname = _pathname;
            dataset_name = _dataset_name;
        }

        internal void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("IDSCU_DataItem");
            writer.SetElementVal("pathname", pathname);
            writer.SetElementVal("dataset_name", dataset_name); 
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader at an IDSCU_DataItem start element and reads the two values in the
        /// order SaveState writes them; it returns true in every case.
        /// </summary>
        internal bool LoadState(IDSXmlTextReader reader)
        {
            reader.ReadStartElement("IDSCU_DataItem");
            pathname = reader.GetElementVal("pathname");
            dataset_name = reader.GetElementVal("dataset_name");
            reader.ReadEndElement(); 
            return true;
        }

        static public IDSCU_DataItem Make(IDSXmlNav nav)
        {
            // Each item node is removed from the loaded document once read, so the next
            // MoveToChild in IDSCU_Data.LoadState finds the following item instead of the same one
            // again.
            if(nav.MoveToChild("IDSCU_DataItem"))
            {
                string p = nav.GetElementVal("pathname");
                string d = nav.GetElementVal("dataset_name");
                IDSCU_DataItem di = new IDSCU_DataItem(p, d);
                nav.Nav.DeleteSelf();
                return di; 
            }
            return null; 
        }
    }

    [Serializable]
    public class IDSCU_CropConversion : IObjectGridData
    {
        /// <summary>
        /// Keys are the IDSCU crop names shown as row headers; values are the crop names chosen for
        /// them. Rows follow sorted key order: with keys "Corn" and "Alfalfa", row 0 is "Alfalfa".
        /// </summary>
        public SortedDictionary<string, string> idscuCropList = new SortedDictionary<string, string>();

        /// <summary>
        /// Not kept by binary serialization, so after deserializing it stays null until SetCropList
        /// is called; GetDataChoices then offers no choices.
        /// </summary>
        [NonSerialized]
        public List<string> cropList;

        public void SetCropList(List<CropData.CropItem> list)
        {
            cropList = new List<string>();
            foreach (CropData.CropItem item in list)
                cropList.Add(item.name);
        }

        public void SetCropList(List<string> list)
        {
            cropList = new List<string>(list);
        }

        #region IGridData Members
        
        public object GetValue(int irow, int icol)
        {
            // The keys are copied into an array on every call so a row number can select the key
            // at that sorted position.
            string[] keys = new string[idscuCropList.Keys.Count];
            idscuCropList.Keys.CopyTo(keys, 0);
            switch (icol)
            {
                case 0: return idscuCropList[keys[irow]];
            }
            return null;
        }

        public bool SetValue(int irow, int icol, object val)
        {
            string[] keys = new string[idscuCropList.Keys.Count];
            idscuCropList.Keys.CopyTo(keys, 0);
            // Only the value for an existing key is replaced and icol is ignored, so editing never
            // adds or removes crops; a non-string val makes the cast throw.
            idscuCropList[keys[irow]] = (string)val;
            return true;
        }

        public int RowCount
        {
            get { return idscuCropList.Count; }
        }

        public int ColumnCount
        {
            get { return 1; }
        }

        public Type GetDataType(int c)
        {
            return typeof(string);
        }

        public void Add()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetColumnName(int c)
        {
            switch (c)
            {
                case 0: return "Use This Crop Name";
            }
            throw new Exception("Bad column");
        }

        public object GetRowName(int r)
        {
            string[] keys = new string[idscuCropList.Keys.Count];
            idscuCropList.Keys.CopyTo(keys, 0);
            // The row header is the IDSCU crop name itself.
            return keys[r];
        }

        public string GetHeaderRowName()
        {
            return "IDSCU Crop Name";
        }

        public object[] GetDataChoices(int c)
        {
            if (c == 0 && cropList != null)
                return cropList.ToArray();
            return null;
        }

        public object GetMinValue(int c)
        {
            if (GetDataType(c) != typeof(string))
                return 0;
            return null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        public bool DeleteRow(int r)
        {
            // Crop rows cannot be deleted from the grid; false is returned for any r.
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
            get { return false; }
        }

        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }

        #endregion

        internal void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("IDSCU_CropConversion");
            // Pairs are written in sorted key order, each as a Crop element holding its key and
            // chosen name.
            foreach (KeyValuePair<string, string> kv in idscuCropList)
            {
                writer.WriteStartElement("Crop");
                writer.SetElementVal("IDSCU_Name", kv.Key);
                writer.SetElementVal("Name", kv.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Like IDSCU_Data.LoadState: the list is replaced only when the element exists.
        /// </summary>
        internal bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("IDSCU_CropConversion"))
            {
                idscuCropList.Clear();
                // Keys and names are read as two lists and paired by position, so a Crop lacking
                // one of the two values misaligns the pairs, and a names list shorter than keys
                // makes names[i] throw; a repeated key keeps its last name.
                List<string> keys = nav.GetAllElementValues("Crop", "IDSCU_Name");
                List<string> names = nav.GetAllElementValues("Crop", "Name");
                for (int i = 0; i < keys.Count; i++)
                    idscuCropList[keys[i]] = names[i];
                nav.MoveToParent();
                return true;
            }
            return false;
        }
    }

}
