/*
 * Presents a list of return-flow nodes as an IObjectGridData table, with one row per node labelled
 * by its name and one column per entry of that node's ReturnFlowData. Every cell read and write
 * goes to row 0 of the node's own data, so nodes of different lengths give ragged rows. The table
 * width follows the longest node, and shorter rows yield null and refuse writes past their end.
 * Rows cannot be added or deleted, and cell colors and fonts are not customised.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using IDS;

using SWAP_NG.Data;
using SWAP_NG.Nodes;

using NodeContainer;
using System.Drawing;

namespace SWAP_NG.Editors
{
    public class RFSummaryTableData : IDS.IObjectGridData
    {
        private List<ReturnFlowNode> returnFlowNodes = null;
        /// <summary>
        /// Maps each node name to its row index; if two nodes share a name, the later row's index
        /// overwrites the earlier one.
        /// </summary>
        private Dictionary<string, int> rowNames = new Dictionary<string, int>();

        public RFSummaryTableData(List<ReturnFlowNode> nodes)
        {
            this.returnFlowNodes = nodes;
            // A null list becomes empty, so RowCount and ColumnCount report 0 instead of throwing.
            if (this.returnFlowNodes == null)
            {
                this.returnFlowNodes = new List<ReturnFlowNode>();
            }

            // create map to row numbers based on list items
            int r = 0;
            foreach (ReturnFlowNode node in this.returnFlowNodes)
            {
                rowNames[node.NodeData.name] = r++;
            }
        }

        #region IObjectGridData implementation

        /// <summary>
        /// irow indexes the node list directly, so an out-of-range row throws.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            // Column c is day c + 1 of each node's return-flow percentages; past a node's last
            // day the cell is empty.
            ReturnFlowData d = this.returnFlowNodes[irow].Data;
            return icol < d.ColumnCount ? d.GetValue(0, icol) : null;
        }

        public bool SetValue(int irow, int icol, object val)
        {
            ReturnFlowData d = this.returnFlowNodes[irow].Data;
            // The length check short-circuits, so a write past this node's last column returns
            // false without touching its data.
            return icol < d.ColumnCount && d.SetValue(0, icol, val);
        }

        public int RowCount
        {
            get { return (this.returnFlowNodes.Count); }
        }

        /// <summary>
        /// Enumerable.Max throws on an empty sequence, hence the zero guard; with nodes of 3 and 5
        /// columns the grid shows 5 columns, and the first node's cells 3 and 4 read null.
        /// </summary>
        public int ColumnCount
        {
            // One column per day of the node with the most days.
            get { return this.returnFlowNodes.Count == 0 ? 0 : this.returnFlowNodes.Max(n => n.Data.ColumnCount); }
        }

        public System.Type GetDataType(int c)
        {
            return typeof(float);
        }

        public void Add()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetColumnName(int c)
        {
            return "Day " + (c + 1);
        }

        public object GetRowName(int r)
        {
            return this.returnFlowNodes[r].NodeData.name;
        }

        public string GetHeaderRowName()
        {
            return "Service Area";
        }

        public object[] GetDataChoices(int c)
        {
            return null;
        }

        /// <summary>
        /// GetDataType always returns float, so every column reports a minimum of 0.
        /// </summary>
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
            return false; // no row deletions.
        }

        public bool ChangesFGColor
        {
            get { return (false); }
        }

        /// <summary>
        /// ChangesFGColor is false, and this throws instead of returning a color.
        /// </summary>
        public Color GetFGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesBGColor
        {
            get { return (false); }
        }

        public Color GetBGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesFont
        {
            get { return (false); }
        }

        public Font GetFont(int r, int c)
        {
            return null;
        }

        #endregion
    }
}
