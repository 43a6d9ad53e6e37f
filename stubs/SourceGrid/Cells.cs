// Stand-in for the SourceGrid 4 / DevAge grid library, which no package registry serves.
// Written from the calls in IDS and SWAP_NG only; it is not the original library.
// This file: cells, their views, controllers and editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
        Editors.EditorBase Editor { get; set; }
    }

    public interface ICell : ICellVirtual
    {
        object Value { get; set; }
        Views.IView View { get; set; }
        string ToolTipText { get; set; }
        object Tag { get; set; }
        void AddController(Controllers.IController controller);
    }

    public class Cell : ICell
    {
        private object value;
        private Views.IView view = Views.Cell.Default;
        internal readonly List<Controllers.IController> Controllers = new List<Controllers.IController>();
        internal GridVirtual Grid;

        public Cell(object value) { this.value = value; }

        /// <summary>Starts with the default editor for type.</summary>
        public Cell(object value, Type type) : this(value) { Editor = Editors.Factory.Create(type); }

        public object Value { get { return value; } set { this.value = value; Grid?.Invalidate(); } }
        public Views.IView View { get { return view; } set { view = value; Grid?.Invalidate(); } }
        public Editors.EditorBase Editor { get; set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
        public void AddController(Controllers.IController controller) { Controllers.Add(controller); }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value) { View = Views.Cell.Header; }
        /// <summary>Kept for the callers, which only switch it off; this grid never sorts.</summary>
        public bool AutomaticSortEnabled { get; set; }
    }

    public class RowHeader : Cell
    {
        public RowHeader(object value) : base(value) { View = Views.Cell.Header; }
    }
}

namespace SourceGrid.Cells.Virtual { internal class NamespaceMarker { } }

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        Color ForeColor { get; set; }
        Color BackColor { get; set; }
        Font Font { get; set; }
    }

    /// <summary>Colours and font of a cell; a null Font means the grid's.</summary>
    public class Cell : IView
    {
        internal static readonly Cell Default = new Cell();
        internal static readonly Cell Header = new Cell { BackColor = SystemColors.Control };

        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Color BackColor { get; set; } = SystemColors.Window;
        public Font Font { get; set; }
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>Handlers the grid calls on each controller of a cell.</summary>
    public interface IController
    {
        void OnClick(CellContext sender, EventArgs e);
        void OnMouseUp(CellContext sender, MouseEventArgs e);
        void OnMouseEnter(CellContext sender, EventArgs e);
        void OnMouseLeave(CellContext sender, EventArgs e);
        void OnKeyDown(CellContext sender, KeyEventArgs e);
        void OnValueChanged(CellContext sender, EventArgs e);
    }

    public class ControllerBase : IController
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }
        public virtual void OnMouseEnter(CellContext sender, EventArgs e) { }
        public virtual void OnMouseLeave(CellContext sender, EventArgs e) { }
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e) { }
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }

    /// <summary>Shows the cell's ToolTipText while the mouse is over the cell.</summary>
    public class ToolTipText : ControllerBase
    {
        private readonly ToolTip toolTip = new ToolTip();
        public string ToolTipTitle { get { return toolTip.ToolTipTitle; } set { toolTip.ToolTipTitle = value; } }
        public ToolTipIcon ToolTipIcon { get { return toolTip.ToolTipIcon; } set { toolTip.ToolTipIcon = value; } }
        public bool IsBalloon { get { return toolTip.IsBalloon; } set { toolTip.IsBalloon = value; } }

        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            toolTip.SetToolTip(sender.Grid, (sender.Cell as ICell)?.ToolTipText);
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            toolTip.SetToolTip(sender.Grid, null);
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>Turns entered or pasted values into the cell's type and stores them.</summary>
    public abstract class EditorBase
    {
        protected EditorBase(Type valueType)
        {
            ValueType = valueType;
            AllowNull = Nullable.GetUnderlyingType(valueType) != null;
        }

        public Type ValueType { get; }
        public TypeConverter TypeConverter { get; set; }
        public bool AllowNull { get; set; }
        public event ExceptionEventHandler EditException;

        /// <summary>Converts value, stores it in the cell, then calls OnValueChanged on each
        /// controller of the cell. A value that does not convert raises EditException instead.</summary>
        public void SetCellValue(CellContext context, object value)
        {
            Cell cell = (Cell)context.Cell;
            try
            {
                value = ConvertValue(value);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                EditException?.Invoke(this, new ExceptionEventArgs(ex));
                return;
            }
            cell.Value = value;
            foreach (Controllers.IController controller in cell.Controllers.ToArray())
                controller.OnValueChanged(context, EventArgs.Empty);
        }

        internal object ConvertValue(object value)
        {
            Type type = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
            if (value == null || (value as string == "" && type != typeof(string)))
            {
                if (AllowNull || !type.IsValueType)
                    return null;
                throw new FormatException("A value is required.");
            }
            if (type.IsInstanceOfType(value))
                return value;
            if (TypeConverter != null && value is string)
                return TypeConverter.ConvertFrom(value);
            return Convert.ChangeType(value, type);
        }

        /// <summary>The text shown for a value.</summary>
        internal string ToText(object value)
        {
            if (TypeConverter != null && value != null && !(value is string))
                return TypeConverter.ConvertToString(value);
            return Convert.ToString(value);
        }
    }

    /// <summary>An editor with a control that the grid places over the cell while editing.</summary>
    public abstract class EditorControlBase : EditorBase
    {
        protected EditorControlBase(Type valueType, Control control) : base(valueType)
        {
            Control = control;
            control.Visible = false;
        }

        public Control Control { get; }
        internal virtual void ShowValue(object value) { Control.Text = ToText(value); }
        internal virtual object EditedValue { get { return Control.Text; } }
    }

    public class TextBox : EditorControlBase
    {
        public TextBox(Type valueType) : base(valueType, new System.Windows.Forms.TextBox()) { }
    }

    /// <summary>A text box for numbers; it takes any characters, and the text is checked when
    /// the edit ends.</summary>
    public class TextBoxNumeric : TextBox
    {
        public TextBoxNumeric(Type valueType) : base(valueType) { }
    }

    /// <summary>A text box for values that the TypeConverter reads and writes (dates).</summary>
    public class TextBoxUITypeEditor : EditorControlBase
    {
        public TextBoxUITypeEditor(Type valueType) : base(valueType, new DevAge.Windows.Forms.TextBoxUITypeEditor()) { }
    }

    /// <summary>A drop-down list of values; exclusive allows only those values.</summary>
    public class ComboBox : EditorControlBase
    {
        public ComboBox(Type valueType, ICollection values, bool exclusive) : base(valueType, new DevAge.Windows.Forms.DevAgeComboBox())
        {
            foreach (object v in values)
                Control.Items.Add(v);
            Control.DropDownStyle = exclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        public new DevAge.Windows.Forms.DevAgeComboBox Control { get { return (DevAge.Windows.Forms.DevAgeComboBox)base.Control; } }

        internal override void ShowValue(object value)
        {
            Control.SelectedIndex = value == null ? -1 : Control.Items.IndexOf(value);
            if (Control.SelectedIndex < 0 && Control.DropDownStyle != ComboBoxStyle.DropDownList)
                Control.Text = ToText(value);
        }

        /// <summary>The list item whose text was entered, else the text.</summary>
        internal override object EditedValue
        {
            get
            {
                int i = Control.FindStringExact(Control.Text);
                return i >= 0 ? Control.Items[i] : Control.Text;
            }
        }
    }

    public static class Factory
    {
        /// <summary>A true/false list for bool, a text box for other types.</summary>
        public static EditorBase Create(Type type)
        {
            if (type == typeof(bool))
                return new ComboBox(type, new object[] { true, false }, true);
            return new TextBox(type);
        }
    }
}
