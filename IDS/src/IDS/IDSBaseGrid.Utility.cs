using System;
using System.Windows.Forms;

using SourceGrid;
using System.ComponentModel;
using DevAge.Windows.Forms;
using DevAge.ComponentModel.Converter;
using DevAge.Drawing;
using SourceGrid.Cells.Editors;
using DevAge.ComponentModel.Validator;

namespace IDS
{
    public partial class IDSBaseGrid
    {
        /// <summary>
        /// A utility class to assist in construction of components, editors, and validators.
        /// </summary>
        public class Utility
        {
            /// <summary>
            /// A shared instance, so all grids use the same DateTime converter.
            /// </summary>
            public static Utility self = new Utility();

            /// <summary>
            /// The datetime parse and format strings
            /// </summary>
            private string[] dtParseFormats;
            /// <summary>
            /// Dates are shown in this single format and must be entered in it.
            /// </summary>
            private string dtFormat = "MM/dd/yyyy HH:mm:ss";
            private TypeConverter dtConverter;

            public Utility()
            {
                // the datetime converter
                dtParseFormats = new String[] { dtFormat };
                dtConverter = new DevAge.ComponentModel.Converter.DateTimeTypeConverter(dtFormat, dtParseFormats);
            }


            /// <summary>
            /// This function returns a cell editor control based on the underlying data type
            /// </summary>
            /// <param name="input_t"></param>
            /// <returns></returns>
            public SourceGrid.Cells.Editors.EditorControlBase GetEditor(Type input_t)
            {
                SourceGrid.Cells.Editors.EditorControlBase edit = null;

                // unpack nullable types
                Type unpacked = input_t;
                bool isnullable = false;
                if (input_t.IsGenericType && input_t.GetGenericTypeDefinition().Equals(typeof(System.Nullable<>)))
                {
                    System.ComponentModel.NullableConverter conv = new NullableConverter(input_t);
                    unpacked = conv.UnderlyingType;
                    isnullable = true;
                }

                // Int16 is matched by name alongside double, float and int.
                if (unpacked == typeof(double) || unpacked == typeof(float) || unpacked == typeof(int) || unpacked.Name == "Int16")
                {
                    edit = new SourceGrid.Cells.Editors.TextBoxNumeric(unpacked);
                }
                else if (unpacked == typeof(string))
                {
                    edit = (SourceGrid.Cells.Editors.EditorControlBase)SourceGrid.Cells.Editors.Factory.Create(typeof(string));
                }
                else if (unpacked == typeof(System.DateTime))
                {
                    EditorBase e = new SourceGrid.Cells.Editors.TextBoxUITypeEditor(typeof(System.DateTime));
                    e.TypeConverter = dtConverter;
                    edit = (SourceGrid.Cells.Editors.EditorControlBase)e;
                }
                else if (unpacked == typeof(bool))
                {
                    edit = (SourceGrid.Cells.Editors.EditorControlBase)SourceGrid.Cells.Editors.Factory.Create(typeof(bool));
                }
                else if (unpacked.IsEnum)
                {
                    // The enum combo holds description strings of type string, not the enum values
                    // themselves.
                    Array values = Enum.GetValues(unpacked);
                    string[] strs = new string[values.GetLength(0)];
                    for (int i = 0; i < values.GetLength(0); i++)
                    {
                        // first try to use description attribute, otherwise use string name
                        strs[i] = EnumUtils.GetDescription((Enum)values.GetValue(i));
                    }
                    SourceGrid.Cells.Editors.ComboBox combo =
                        new SourceGrid.Cells.Editors.ComboBox(typeof(string), strs, true);
                    // DropDownList allows only values from the list.
                    combo.Control.DropDownStyle = ComboBoxStyle.DropDownList;
                    combo.Control.DropDownHeight = 200;
                    edit = combo;
                }
                else
                {
                    edit = new SourceGrid.Cells.Editors.TextBoxUITypeEditor(unpacked);
                }

                // Any other type gets a general text editor above, so edit is never null here.
                edit.AllowNull = isnullable;

                // attach the validator
                edit.EditException += new ExceptionEventHandler(editor_EditException);

                return edit;
            }

            private void editor_EditException(object sender, ExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message);
            }


            /// <summary>
            /// This helper function returns an array of properly constructed
            /// data editors.
            /// </summary>
            public SourceGrid.Cells.Editors.EditorBase[] BuildEditors(System.Type parentClass, string[] fields)
            {
                // get the types using Eval
                SourceGrid.Cells.Editors.EditorBase[] ret = new SourceGrid.Cells.Editors.EditorBase[fields.GetLength(0)];
                for (int j = 0; j < fields.GetLength(0); j++)
                {
                    // Each field's type is found by name on parentClass.
                    Type tp = Eval.GetType(parentClass, fields[j]);

                    // now use the helper function GetEditor
                    ret[j] = this.GetEditor(tp);
                }

                return ret;
            }
        }
    }
}
