// Stand-in for the DevAge library that ships with SourceGrid 4 (no registry serves it).
// Written from the calls in IDS only; it is not the original library.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevAge.Collections { internal class NamespaceMarker { } }
namespace DevAge.Drawing { internal class NamespaceMarker { } }
namespace DevAge.ComponentModel.Validator { internal class NamespaceMarker { } }

namespace DevAge.ComponentModel.Converter
{
    /// <summary>Writes dates in format and reads them in any of parseFormats.</summary>
    public class DateTimeTypeConverter : TypeConverter
    {
        private readonly string format;
        private readonly string[] parseFormats;

        public DateTimeTypeConverter(string format, string[] parseFormats)
        {
            this.format = format;
            this.parseFormats = parseFormats;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
                return DateTime.ParseExact(s.Trim(), parseFormats, culture, DateTimeStyles.None);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DateTime d)
                return d.ToString(format, culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

namespace DevAge.Windows.Forms
{
    public class DevAgeComboBox : ComboBox { }

    /// <summary>A text box inside a control; Text is the text box's.</summary>
    public class TextBoxUITypeEditor : UserControl
    {
        public TextBoxUITypeEditor()
        {
            TextBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill };
            Controls.Add(TextBox);
        }

        public System.Windows.Forms.TextBox TextBox { get; }
        public override string Text { get { return TextBox.Text; } set { TextBox.Text = value; } }
    }
}
