#if debug
#define debug_int
#endif

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;   
using DevAge.Collections; // for Keys

namespace IDS
{
	public class IDSDynamicRowChoicesGrid : IDSGrid
	{
        public override void BuildGrid()
        {
            base.BuildGrid();
            this.Selection.CellGotFocus += new SourceGrid.ChangeActivePositionEventHandler(Selection_CellGotFocus);
        }

        void Selection_CellGotFocus(SourceGrid.Selection.SelectionBase sender, SourceGrid.ChangeActivePositionEventArgs e)
        {
            IDynamicRowChoiceGrid grid = this.DataSource as IDynamicRowChoiceGrid;
            if (this.DataChoicesBasedOnRow)
            {
                System.Array choices = grid.GetDataChoices(e.NewFocusPosition.Row - 1, e.NewFocusPosition.Column - 1);
                if (choices != null)
                {
                    SourceGrid.Cells.Editors.ComboBox comboEditor = new SourceGrid.Cells.Editors.ComboBox(DataSource.GetDataType(e.NewFocusPosition.Column-1), choices, false);
                    comboEditor.Control.DropDownStyle = ComboBoxStyle.DropDown;
                    comboEditor.Control.DropDownHeight = 300;
                    this[e.NewFocusPosition.Row, e.NewFocusPosition.Column].Editor = comboEditor;
                }
            }
        }

	}
}
