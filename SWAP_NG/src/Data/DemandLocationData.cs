using System;
using System.Collections.Generic;
using IDS;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Data;
using System.Runtime.Serialization;

namespace SWAP_NG.Data
{
    /// <summary>
    /// Represents demand locations and the relative portion of demand.
    /// </summary>
    [Serializable]
    public class DemandLocationData: IObjectGridData
    {
        [Browsable(false)]
        static string[] fieldNames;
        /// <summary>
        /// A value set here replaces the names for all instances, because the backing field is
        /// static.
        /// </summary>
        public string[] FieldNames
        {
            set { fieldNames = value;  }
            get
            {
                // Built once from the LocationItem.fields enum and kept in a static, so every
                // instance shares the same column list; column i maps to the enum member with
                // value i.
                if (fieldNames == null)
                {
                    Array arr = Enum.GetValues(typeof(LocationItem.fields));
                    fieldNames = new string[arr.GetLength(0)];
                    for (int j = 0; j < arr.GetLength(0); j++)
                    {
                        string val = Convert.ToString(arr.GetValue(j));
                        fieldNames[j] = val;
                    }
                }
                return fieldNames;
            }
        }

        //--------- IObjectGridData implementation -----------

        /// <summary>
        /// Method for obtaining grid values.  Obtains the grid value
        /// of row irow and column icol.
        /// </summary>
        /// <param name="irow">The row to get the value from.</param>
        /// <param name="icol">The column to get the value from.</param>
        /// <returns>The grid value.</returns>
        public object GetValue(int  irow, int icol)
        {
            int ncols = FieldNames.GetLength(0);
            if (irow < locationList.Count)
            {
                return Eval.GetVal(locationList[irow], FieldNames[icol]);
            }
            // Rows past the end of the list show the defaults of a fresh LocationItem, so the
            // grid's blank new-entry row displays "new source" and "<unset>" without adding
            // anything to the list.
            LocationItem l = new LocationItem();
            return Eval.GetVal(l, FieldNames[icol]);
        }

        /// <summary>
        /// Method for changing grid values.  This method changes a parameter of the class stored in row irow, col icol.
        /// </summary>
        /// <param name="irow">The row to set the value in.</param>
        /// <param name="icol">The column to set the value in.</param>
        /// <param name="val">The new grid value.</param>
        /// <returns>Was the set successful?</returns>
        public bool SetValue(int irow, int icol, object val)
        {
            // A null value changes nothing and is reported as a failed set.
            if (val != null)
            {
                int ncols = FieldNames.GetLength(0);
                // Writing past the end grows the list with blank rows first, so a set on row 5 of
                // a 3-row list adds rows 3, 4 and 5.
                while (irow >= locationList.Count) { Add(); }

                if (icol == (int)LocationItem.fields.name)
                {
                    string locationname = (string)val;
                    // Names are unique within the list, compared case-insensitively: "Area1" is
                    // refused when "AREA1" exists. The check includes the row being edited, so
                    // setting a row to its own name again also returns false. A non-string value
                    // in column 0 throws here.
                    if(locationList.Find(delegate(LocationItem c) { return c.name.ToLower() == locationname.ToLower(); }) != null)
                    {
                        return false;
                    }
                }

                Eval.SetVal(locationList[irow], FieldNames[icol], val);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Get the number of rows and columns
        /// </summary>
        /// <returns>The number</returns>
        public int RowCount { get { return locationList.Count; } }

        public int ColumnCount { get { return FieldNames.GetLength(0); } }

        /// <summary>
        /// Get the type of data in a column
        /// </summary>
        /// <param name="c">the column number</param>
        /// <returns>The data type</returns>
        public Type GetDataType(int c) { return Eval.GetType(typeof(LocationItem), FieldNames[c]); }

        /// <summary>
        /// Provide a list of valid choices for editing a column of data
        /// </summary>
        /// <param name="c">The column number of the data</param>
        /// <returns>A list of choices or null if the column is not a choice.</returns>
        public object[] GetDataChoices(int c)
        {
            if (c == (int)LocationItem.fields.name)
            {
                // Only the name column offers choices, and only once the shared list of available
                // locations has been filled.
                if (DemandData.availableLocations != null)
                {
                    return DemandData.availableLocations.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Obtain the minimum allowable input value.
        /// </summary>
        /// <param name="c">The column number to interrogate.</param>
        /// <returns>The minimum allowable input for this column.</returns>
        public object GetMinValue(int c)
        {
            Type t = GetDataType(c);
            // Non-string columns (the float weight) get a minimum of 0; string columns have no
            // minimum.
            if (t != (typeof(string))) { return 0; }
            return null;
        }

        /// <summary>
        /// Obtain the maximum allowable input value.
        /// </summary>
        /// <param name="c">The column number to interrogate.</param>
        /// <returns>The maximum allowable input value for this column.</returns>
        public object GetMaxValue(int c)
        {
            return null;
        }

        /// <summary>
        /// Appends a new blank row to the Data
        /// </summary>
        public void Add()
        {
            locationList.Add(new LocationItem());
        }

        /// <summary>
        /// Obtain the name of a column
        /// </summary>
        /// <param name="c">The column to get the name of.</param>
        /// <returns>The column name.</returns>
        public string GetColumnName(int c)
        {
            // Column headers come from the Description attributes on the enum, so header order
            // follows the enum order.
            return ((LocationItem.fields)c).GetDescription();
        }

        /// <summary>
        /// Obtain the name of row for nice rendering.
        /// </summary>
        /// <param name="r">The row to get the name of.</param>
        /// <returns>The name of the row.</returns>
        public object GetRowName(int r)
        {
            return (r + 1).ToString();
        }

        public string GetHeaderRowName() { return ""; }

        /// <summary>
        /// Delete a row in the data
        /// </summary>
        /// <param name="r">The row to delete.</param>
        /// <returns>True if the row was deleted.</returns>
        public bool DeleteRow(int r)
        {
            // Negative indices are not checked here and are passed through to RemoveAt.
            if (r < locationList.Count)
            {
                locationList.RemoveAt(r);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Do we custom-color the foreground?
        /// </summary>
        public bool ChangesFGColor { get { return true; } }

        private char[] leading0 = new char[] { '0' };

        /// <summary>
        /// Coloring method for making data special colors.
        /// </summary>
        /// <param name="r">The row of the result to get the color for.</param>
        /// <param name="c">the column of the result to get the color for.</param>
        /// <returns>The color for the result.</returns>
        public Color GetFGColor(int r, int c)
        {
            if (c == (int)LocationItem.fields.name)
            {
                string val = (string)GetValue(r, c);
                // Leading zeros are stripped before the lookup, so "007" is checked as "7". A name
                // made only of zeros becomes the empty string.
                bool validlocation = SWAP_Project.self.IsLocationInDatabase(val.TrimStart(leading0));
                if (!validlocation) { return Color.Red; }
            }
            return Color.Black;
        }

        /// <summary>
        /// Do we custom-color the background?
        /// </summary>
        public bool ChangesBGColor { get { return false; } }

        /// <summary>
        /// Coloring method for making data special background colors.
        /// </summary>
        /// <param name="r">The row of the result to get the color for.</param>
        /// <param name="c">the column of the result to get the color for.</param>
        /// <returns>The normal white background color.</returns>
        public Color GetBGColor(int r, int c)
        {
            return Color.White;
        }

        /// <summary>
        /// Do we change the font?
        /// </summary>
        public bool ChangesFont { get { return false; } }

        /// <summary>
        /// Obtain an alternative font for display
        /// </summary>
        /// <param name="r">The row.</param>
        /// <param name="c">The column.</param>
        /// <returns>Null to use the normal font.</returns>
        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }

        //-------------------------------------------
        // Serialization/Deserialization methods

        internal void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("LocationData");
            foreach (LocationItem v in locationList)
            {
                v.SaveState(writer);
            }
            writer.WriteEndElement();

        }

        internal bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("LocationData"))
            {
                // The existing list is replaced only when a LocationData element is present;
                // otherwise the current rows are kept and true is still returned.
                locationList.Clear();
                // Make returns null once no LocationItem child is left, which ends the loop. Each
                // item read is deleted from the navigator's document, so the loaded XML is
                // consumed by this call.
                LocationItem v = LocationItem.Make(nav);
                while (v != null)
                {
                    locationList.Add(v);
                    v = LocationItem.Make(nav);
                }
                // Returns the navigator to the parent so the caller's next lookup starts from the
                // same level as before.
                nav.MoveToParent();
            }
            return true;
        }

        public List<LocationItem> locationList = new List<LocationItem>();

        /// <summary>
        /// Item that describes a demand portion of a location.
        /// </summary>
        [Serializable]
        public class LocationItem
        {
            public string name = "new source"; // this is the name of the CIR modeling area
            public float cell_portion = 1.0f;
            public string cir_source = "<unset>"; // this is the source of the CIR for this modeling area
            /// <summary>
            /// Marked optional so that binary-serialized data without this field still
            /// deserializes, leaving weight at 0.
            /// </summary>
            [OptionalField]
            public float weight;              // the weight of a CIR source that is one of multiple sources.

            public LocationItem() {}
            /// <summary>
            /// cell_portion keeps its default of 1.0 in this constructor.
            /// </summary>
            public LocationItem(string location, float loc_weight, string source) { name = location; weight = loc_weight; cir_source = source; }

            /// <summary>
            /// Describes the fields.
            /// </summary>
            public enum fields
            {
                [Description("CIR Modeling Area")]
                name,
                [Description("Source of CIR")]
                cir_source,
                [Description("Weight of this Source.")]
                weight
            }
            /// <summary>
            /// Save the state of this class
            /// </summary>
            /// <param name="writer">The writer</param>
            internal void SaveState(IDSXmlTextWriter writer)
            {
                writer.WriteStartElement("LocationItem");
                writer.SetElementVal("Name", name);
                writer.SetElementVal("Weight", weight);
                writer.SetElementVal("Cell_Portion", cell_portion);
                writer.SetElementVal("CIR_Source", cir_source);
                writer.WriteEndElement();
            }


            /// <summary>
            /// Load the state of this class given an navigator.
            /// </summary>
            /// <param name="nav">The navigator</param>
            /// <returns>True if success.</returns>
            private bool LoadState(IDSXmlNav nav)
            {
                // Only the first remaining LocationItem child is read on each call; false means
                // none are left.
                if (nav.MoveToChild("LocationItem"))
                {
                    name = nav.GetElementVal("Name");
                    weight = nav.GetElementValFloat("Weight");
                    cell_portion = nav.GetElementValFloat("Cell_Portion");
                    // check to see if this old file has the cir source in it
                    if (nav.Version >= 1.09f)
                    {
                        cir_source = nav.GetElementVal("CIR_Source");
                    }

                    // Removing the element just read makes the next MoveToChild("LocationItem")
                    // find the following sibling, which is how the Make loop in the outer
                    // LoadState walks every item; without it the loop would keep returning the
                    // first item and never end.
                    nav.Nav.DeleteSelf();
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Make a location item from a given navigator.
            /// </summary>
            /// <param name="nav">The navigator we are reading from.</param>
            /// <returns>A LocationItem.</returns>
            internal static LocationItem Make(IDSXmlNav nav)
            {
                LocationItem mobj = new LocationItem();
                if (mobj.LoadState(nav)) { return mobj; }
                return null;
            }
        }
    }
}
