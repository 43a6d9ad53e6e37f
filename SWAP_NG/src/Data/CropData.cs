/*
 * Keeps a project's crops in cropList and serves them to a grid through the IObjectGridData
 * members. Each column number is cast to CropItem.fields, and the enum member's name is passed to
 * Eval as the field to get or set, so the enum's order is the column order. Its names must also
 * equal the CropItem field names. Other methods merge crops from an ICropDB, add name-only crops,
 * rename crops, and write or read the list as XML. cropNamesInProject is static, so every CropData
 * shares it as the choice list for the name column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using IDS;

namespace SWAP_NG.Data
{
    /// <summary>
    /// The project's crop table: root depths, days to full cover, MAD and stress factor per crop,
    /// edited in the crop grid and saved with the project.
    /// </summary>
    [Serializable]
    public class CropData : IObjectGridData
    {
        /// <summary>
        /// Grid row r is element r of this list; rows are added, written and deleted by list index.
        /// </summary>
        public List<CropItem> cropList = new List<CropItem>();

        /// <summary>
        /// Crop names used by the demands, offered as choices in the name column.
        /// </summary>
        public static List<string> cropNamesInProject;

        public List<string> GetCropNames()
        {
            List<string> names = new List<string>();
            foreach (CropItem ci in cropList)
                names.Add(ci.name);
            return names;
        }

        public void StoreCrops(ICropDB db)
        {
            db.StoreCrops(cropList);
        }

        /// <summary>
        /// Crops from the database replace those of the same name; the others are added. A crop
        /// the MySQL store lists from its ET table alone has only a name (no root depth) and
        /// replaces none.
        /// </summary>
        public void UpdateCrops(ICropDB db)
        {
            foreach (CropItem dbItem in db.GetCropList())
            {
                // Names compare exactly, case included, and only the first match is found. For
                // example, a database crop "Corn" with maxdepth 3 replaces the first "Corn" here,
                // while "Corn" with maxdepth 0 leaves it untouched.
                int i = cropList.FindIndex(delegate(CropItem c) { return c.name == dbItem.name; });
                if (i < 0)
                    cropList.Add(dbItem);
                else if (dbItem.maxdepth > 0)
                    cropList[i] = dbItem;
            }
        }

        public void AddCropList(List<string> names)
        {
            foreach (string name in names)
            {
                // Names already present are skipped, including repeats within names. For example,
                // {"Wheat", "Wheat"} adds a single crop, with zero depths and stress factor 1.
                if (cropList.Find(delegate(CropItem c) { return c.name == name; }) == null)
                    cropList.Add(new CropItem(name));
            }
        }

        public void ChangeCropName(string oldName, string newName)
        {
            foreach (CropItem ci in cropList)
            {
                // Every crop with the old name is renamed, not just the first.
                if (ci.name == oldName)
                    ci.name = newName;
            }
        }

        #region IObjectGridData Members

        public object GetValue(int irow, int icol)
        {
            // For example, icol 2 casts to fields.maxdepth, so the value is read from the field
            // "maxdepth".
            return Eval.GetVal(cropList[irow], ((CropItem.fields)icol).ToString());
        }

        public bool SetValue(int irow, int icol, object val)
        {
            // A write at or past the end first appends "new crop" rows until the row exists. With
            // 3 crops, a write to irow 5 adds rows 3, 4 and 5. The method always returns true.
            while (irow >= cropList.Count)
                Add();
            Eval.SetVal(cropList[irow], ((CropItem.fields)icol).ToString(), val);
            return true;
        }

        public void Add()
        {
            cropList.Add(new CropItem("new crop"));
        }

        public int RowCount { get { return cropList.Count; } }

        /// <summary>
        /// One column per fields member, so six columns.
        /// </summary>
        public int ColumnCount { get { return Enum.GetValues(typeof(CropItem.fields)).Length; } }

        public Type GetDataType(int c) { return Eval.GetType(typeof(CropItem), ((CropItem.fields)c).ToString()); }

        public string GetColumnName(int c) { return ((CropItem.fields)c).GetDescription(); }

        /// <summary>
        /// Row headers count from 1, while the list index counts from 0.
        /// </summary>
        public object GetRowName(int r) { return (r + 1).ToString(); }

        public string GetHeaderRowName() { return ""; }

        public object[] GetDataChoices(int c)
        {
            // Only the name column offers choices, and only once the static list has been set.
            // Every other case returns null.
            if (c == (int)CropItem.fields.name && cropNamesInProject != null)
                return cropNamesInProject.ToArray();
            return null;
        }

        public bool DeleteRow(int r)
        {
            // An index at or past the end deletes nothing and returns false.
            if (r < cropList.Count)
            {
                cropList.RemoveAt(r);
                return true;
            }
            return false;
        }

        public bool ChangesFGColor { get { return false; } }
        public Color GetFGColor(int r, int c) { return Color.Black; }
        public bool ChangesBGColor { get { return false; } }
        public Color GetBGColor(int r, int c) { return Color.White; }
        public bool ChangesFont { get { return false; } }
        public Font GetFont(int r, int c) { return null; }

        public object GetMinValue(int c)
        {
            // Every numeric column gets a minimum of 0. The string name column gets none.
            if (GetDataType(c) != typeof(string)) return 0;
            return null;
        }

        public object GetMaxValue(int c) { return null; }

        #endregion

        public void SaveState(IDSXmlTextWriter writer)
        {
            // These element names must match the ones LoadState reads.
            writer.WriteStartElement("CropData");
            foreach (CropItem ci in cropList)
            {
                writer.WriteStartElement("CropItem");
                writer.SetElementVal("Name", ci.name);
                writer.SetElementVal("InitDepth", ci.initdepth);
                writer.SetElementVal("MaxDepth", ci.maxdepth);
                writer.SetElementVal("FullCover", ci.fullcover);
                writer.SetElementVal("MAD", ci.mad);
                writer.SetElementVal("StressFactor", ci.stressFactor);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public bool LoadState(IDSXmlNav nav)
        {
            if (!nav.MoveToChild("CropData"))
                return false;
            // Existing crops are cleared only after the CropData element has been found. Without
            // that element the method returns false and keeps the list as it was.
            cropList.Clear();
            // Each item read is deleted so the next MoveToChild finds the following one.
            while (nav.MoveToChild("CropItem"))
            {
                CropItem ci = new CropItem(nav.GetElementVal("Name"), nav.GetElementValFloat("InitDepth"),
                    nav.GetElementValFloat("MaxDepth"), nav.GetElementValInt("FullCover"), nav.GetElementValFloat("MAD"));
                // The five-value constructor takes no stress factor, so it is set afterwards.
                ci.stressFactor = nav.GetElementValFloat("StressFactor");
                cropList.Add(ci);
                nav.Nav.DeleteSelf();
            }
            // Steps back up from CropData once no CropItem is left.
            nav.MoveToParent();
            return true;
        }

        /// <summary>
        /// One crop: root depths in feet, days to full cover, MAD in percent, and a factor on the
        /// crop's CIR weight.
        /// </summary>
        [Serializable]
        public class CropItem
        {
            public string name;
            public float initdepth;
            public float maxdepth;
            public int fullcover;
            public float mad;
            /// <summary>
            /// Starts at 1 for crops made by either constructor. LoadState overwrites it with the
            /// saved value.
            /// </summary>
            public float stressFactor = 1.0f;

            /// <summary>
            /// The order of these members is the grid's column order. Each name must equal a
            /// CropItem field name for Eval to find it.
            /// </summary>
            public enum fields
            {
                [Description("Crop")]
                name,
                [Description("Initial Root Depth (ft)")]
                initdepth,
                [Description("Max Root Depth (ft)")]
                maxdepth,
                [Description("Days To Full Cover")]
                fullcover,
                [Description("MAD (%)")]
                mad,
                [Description("Stress Factor")]
                stressFactor
            }

            /// <summary>
            /// Depths, cover days and MAD stay 0.
            /// </summary>
            public CropItem(string name)
            {
                this.name = name;
            }

            public CropItem(string name, float initdepth, float maxdepth, int fullcover, float mad)
            {
                this.name = name;
                this.initdepth = initdepth;
                this.maxdepth = maxdepth;
                this.fullcover = fullcover;
                this.mad = mad;
            }
        }
    }
}
