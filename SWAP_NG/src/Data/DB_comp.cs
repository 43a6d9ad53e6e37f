/*
 * Holds a grid of database comparison rows and serves them to a grid control through
 * IDynamicRowChoiceGrid. Each row names a table, an SA field, optional extra fields and a result
 * field. SetColNames fixes the column layout, SetDB loads the table list, and choices for field
 * columns are loaded lazily from each row's table through OleDButils. Column 0 is the table,
 * column 1 the SA field and the last column the result field; columns between them map to
 * extraFields from index 0. SaveState and LoadState write and read the rows under a Config
 * element, and LoadState removes the nodes it consumes from the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Windows.Forms;
using NG;
using IDS;

#pragma warning disable 219

namespace SWAP_NG.Data {
    [Serializable]
    public class DB_comp : IDynamicRowChoiceGrid {

        /// <summary>
        /// The number of entries sets ColumnCount, and so which column index means the result
        /// field.
        /// </summary>
        public List<string> colNames = new List<string>();

        public string database;
        public List<string> tableNames = new List<string>();

        [Serializable]
        public class Comp {
            public string table;
            public string SAField;
            public string resultField;
            public List<string> fieldNames;
            public List<string> extraFields = new List<string>();
            public Comp(int extraFieldCount) {
                // Fills extraFields with null entries so the middle columns can be assigned by
                // index.
                extraFields.AddRange(new string[extraFieldCount]);
            }
            public Comp(IDSXmlNav nav) {
                table = nav.GetElementVal("Table");
                SAField = nav.GetElementVal("SAField");
                resultField = nav.GetElementVal("ResultField");
                // Each ExtraField node is deleted after it is read. XPathNavigator.DeleteSelf
                // leaves the navigator on the parent, so the next MoveToChild finds the following
                // ExtraField rather than the same one again.
                while (nav.MoveToChild("ExtraField")) {
                    extraFields.Add(nav.GetValue());
                    nav.Nav.DeleteSelf();
                }
            }
        }
        public List<Comp> compList = new List<Comp>();
        /// <summary>
        /// When set, it is the only choice offered for the result column in every row. SaveState
        /// does not write it.
        /// </summary>
        public string resultFieldFixed;

        internal void SaveState(IDSXmlTextWriter writer) {
            writer.WriteStartElement("Config");
            writer.SetElementVal("DBName", database);
            foreach (Comp c in compList) {
                writer.WriteStartElement("Values");
                writer.SetElementVal("Table", c.table);
                writer.SetElementVal("SAField", c.SAField);
                writer.SetElementVal("ResultField", c.resultField);
                foreach (string s in c.extraFields)
                    writer.SetElementVal("ExtraField", s);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        internal bool LoadState(IDSXmlNav nav) {
            // Both lists are cleared first so a reload replaces earlier rows. When Config is
            // absent, the method returns false with both lists empty.
            tableNames.Clear();
            compList.Clear();
            if (nav.MoveToChild("Config")) {
                database = nav.GetElementVal("DBName");
                // With no database name, tableNames stays empty, so column 0 offers no tables.
                if (!string.IsNullOrEmpty(database))
                    SetDB(database);
                while (nav.MoveToChild("Values")) {
                    compList.Add(new Comp(nav));
                    // Uses the same delete-and-rescan pattern as Comp: removing each Values node
                    // lets the loop reach the next one.
                    nav.Nav.DeleteSelf();
                }
                // The consumed Config node is removed as well, which leaves the navigator on its
                // parent.
                nav.Nav.DeleteSelf();
                return true;
            }
            return false;
        }

        public void SetDB(string dbname) {
            database = dbname;
            tableNames = OleDButils.BuildTableList(dbname);
        }
        public List<string> BuildChoices() {
            // The two lists are parallel, so tables[i] and fields[i] come from the same row.
            List<string> tables = new List<string>();
            List<string> fields = new List<string>();
            foreach (Comp c in compList) {
                tables.Add(c.table);
                fields.Add(c.SAField);
            }
            return OleDButils.GetChoices(database, tables, fields);
        }
        public void SetColNames(List<string> cols) {
            // The as cast gives null if the copy is not a List<string>.
            colNames = Copy.DeepCopy(cols) as List<string>;
        }

        public void Add() {
            // The size comes from the current column count; with fewer than two columns the array
            // size is negative, and creating it throws.
            compList.Add(new Comp(colNames.Count - 2));
        }

        #region IObjectGridData Members

        public object GetValue(int irow, int icol) {
            if (irow < compList.Count) {
                if (icol == 0)
                    return compList[irow].table;
                else if (icol == 1)
                    return compList[irow].SAField;
                else if (icol == ColumnCount - 1)
                    return compList[irow].resultField;
                else {
                    // For example, with five columns, columns 2 and 3 read extraFields[0] and [1],
                    // and column 4 reads the result field.
                    int i = icol - 2;
                    return compList[irow].extraFields[i];
                }
            }
            // Rows past the end show as empty text.
            return "";
        }


        public bool SetValue(string row_name, int icol, object val) {
            // Row names are 1-based (see GetRowName), so "3" addresses compList[2].
            int irow = int.Parse(row_name) - 1;
            return SetValue(irow, icol, val);
        }

        /// <summary>
        /// return true if the choices for other columns may have changed.
        /// </summary>
        public bool SetValue(int irow, int icol, object val) {
            if (irow >= compList.Count)
                throw new Exception("Error in DB_comp->SetValue");
            if (icol == 0) {
                compList[irow].table = (string)val;
                // Reloading the field list keeps later field choices in step with the new table.
                compList[irow].fieldNames = OleDButils.BuildFieldList(database,
                    compList[irow].table);
                // For rows after the second, each value in the row above is carried over when the
                // new table offers that value. For example, if the row above has SAField "ID" and
                // the new table also has "ID", this row gets "ID" too. Values not offered are left
                // unchanged.
                if (compList.Count > 1 && irow > 1) {
                    for (int i = 0; i < compList[irow-1].extraFields.Count; i++) {
                        List<object> clist = new List<object>(GetDataChoices(irow, i+2));
                        if (clist.IndexOf(compList[irow - 1].extraFields[i]) >= 0)
                            compList[irow].extraFields[i] = compList[irow-1].extraFields[i];
                    }
                    List<object> list = new List<object>(GetDataChoices(irow, 1));
                    if (list.IndexOf(compList[irow - 1].SAField) >= 0)
                        compList[irow].SAField = compList[irow - 1].SAField;
                    // When resultFieldFixed is set, the only choice is that value, so the result
                    // field is carried over only if the row above already holds it.
                    list = new List<object>(GetDataChoices(irow, ColumnCount-1));
                    if (list.IndexOf(compList[irow - 1].resultField) >= 0)
                        compList[irow].resultField = compList[irow - 1].resultField;
                }
            } else if (icol == 1) {
                compList[irow].SAField = (string)val;
            } else if (icol == ColumnCount - 1) {
                compList[irow].resultField = (string)val;
            } else {
                int i = icol - 2;
                compList[irow].extraFields[i] = (string)val;
            }
            // The method always reports true, so callers treat every edit as possibly changing the
            // choices.
            return true;
        }

        public int RowCount {
            get { return compList.Count; }
        }

        public int ColumnCount {
            get { return colNames.Count; }
        }

        public Type GetDataType(int c) {
            return typeof(string);
        }

        public string GetColumnName(int c) {
            return colNames[c];
        }

        public object GetRowName(int r) {
            // SetValue(string, ...) subtracts the 1 again.
            return r+1; // shifted to first col actually
        }

        public string GetHeaderRowName() {
            return "";
        }

        public object[] GetDataChoices(int c) {
            // Only column 0 has row-independent choices; field columns depend on the row's table
            // and go through GetDataChoices(r, c).
            if (c == 0 && tableNames != null)
                return tableNames.ToArray();
            return null;
        }

        public bool DeleteRow(int r) {
            if (r < compList.Count) {
                compList.RemoveAt(r);
                return true;
            }
            return false;
        }

        public bool ChangesFGColor {
            get { return false; }
        }

        public System.Drawing.Color GetFGColor(int r, int c) {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesBGColor {
            get { return false; }
        }

        public System.Drawing.Color GetBGColor(int r, int c) {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesFont {
            get { return false; }
        }

        public System.Drawing.Font GetFont(int r, int c) {
            return null;
        }

        public object GetMinValue(int c) {
            return null;
        }

        public object GetMaxValue(int c) {
            return null;
        }

        #endregion

        #region IDynamicRowChoiceGrid Members


        /// <summary>
        /// Column 0 gets the table names. The last column gets the fixed result field when one is
        /// set. All other columns get the row's field names, loaded on first use and cached in
        /// fieldNames.
        /// </summary>
        public object[] GetDataChoices(int r, int c) {
            if (r < compList.Count) {
                if (c == 0) {
                    return tableNames.ToArray();
                }
                if (c==colNames.Count-1 && !string.IsNullOrEmpty(resultFieldFixed))
                    return new string[] { resultFieldFixed };
                if (compList[r].fieldNames==null)
                    compList[r].fieldNames = OleDButils.BuildFieldList(database,
                        compList[r].table);
                return compList[r].fieldNames.ToArray();
            }
            // Rows past the end have no choices.
            return null;
        }


        #endregion
    }
}
