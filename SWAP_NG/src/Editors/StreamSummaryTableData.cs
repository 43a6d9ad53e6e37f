/*
 * Adapts a list of stream nodes to the IObjectGridData grid interface, with one row per node and
 * one column per member of the StreamData.fields enum. Cells are read and written through Eval by
 * turning the column index into the enum member's name, so columns follow the enum's declared
 * order. Column headers come from the enum descriptions and row headers from each node's name. Red
 * text and bold fonts flag irrigation settings only for nodes whose RAM capacity is positive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SWAP_NG.Nodes;
using IDS;
using System.Drawing;

namespace SWAP_NG.Editors
{
    public class StreamSummaryTableData : IObjectGridData
    {
        /// <summary>
        /// Holds the caller's list itself rather than a copy, so edits made through SetValue change
        /// the caller's nodes.
        /// </summary>
        private List<StreamNode> streamNodes;
        public StreamSummaryTableData(List<StreamNode> nodes)
        {
            this.streamNodes = nodes;
        }
        public object GetValue(int irow, int icol)
        {
            // Casting the column index to the enum assumes the enum values run from zero upward
            // without gaps, matching ColumnCount.
            object value = Eval.GetVal(streamNodes[irow].Data, ((Data.StreamData.fields)icol).ToString());
            // The feasible-flow column shows empty for areas without demand entries, even though
            // the value was read.
            if (icol == (int)Data.StreamData.fields.feasibleFlowToIrrigation && streamNodes[irow].Data.DemandDataList.Count == 0)
            {
                return null;
            }
            return value; 
        }

        public bool SetValue(int irow, int icol, object val)
        {
            Eval.SetVal(streamNodes[irow].Data, ((Data.StreamData.fields)icol).ToString(), val);
            // Reports success without checking the value; any rejection has to come from
            // Eval.SetVal itself.
            return true;
        }

        public int RowCount
        {
            get { return streamNodes.Count; }
        }

        public int ColumnCount
        {
            get
            {
                // The column count is the number of enum members, so adding a member to the enum
                // adds a column.
                return Enum.GetValues(typeof(Data.StreamData.fields)).GetLength(0);  
            }
        }

        public Type GetDataType(int c)
        {
            return Eval.GetType(typeof(Data.StreamData), ((Data.StreamData.fields)c).ToString());  
        }

        public void Add()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetColumnName(int c)
        {
            return ((Data.StreamData.fields)c).GetDescription() ;  
        }

        public object GetRowName(int r)
        {
            return streamNodes[r].NodeData.name;  
        }

        public string GetHeaderRowName()
        {
            return "Service Area";
        }

        public object[] GetDataChoices(int c)
        {
            return null; 
        }

        public object GetMinValue(int c)
        {
            // Numeric columns get a lower bound of zero, while string columns get no bound.
            return GetDataType(c) == typeof(string) ? null : (object)0;
        }

        public object GetMaxValue(int c)
        {
            return null; 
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
            Data.StreamData.fields fld = (Data.StreamData.fields)c;
            // Rows whose RAM capacity is zero or less are never highlighted and stay black in
            // every column.
            if (streamNodes[r].Data.GetRAM_Capacity() > 0)
            {
                switch (fld)
                {
                    case Data.StreamData.fields.appEff:
                        if (streamNodes[r].Data.appEff <= 0) return Color.Red;
                        break;
                    case Data.StreamData.fields.daysToIrrig:
                        // Red when neither a day count nor a flow is set, since the row then has
                        // no irrigation setting.
                        if (streamNodes[r].Data.daysToIrrig <= 0 && streamNodes[r].Data.flowToIrrigation <= 0)
                        {
                            return Color.Red;
                        }
                        else
                        {
                            float RAMFlow = streamNodes[r].Data.GetRAMFlow();
                            // For example, with daysToIrrig 3, a RAM flow of 12 and a feasible
                            // flow of 10, the days cell turns red because 12 exceeds 10.
                            if (streamNodes[r].Data.daysToIrrig > 0 &&
                                RAMFlow > streamNodes[r].Data.feasibleFlowToIrrigation) return Color.Red;
                        }
                        break;
                    case Data.StreamData.fields.flowToIrrigation :
                        if (streamNodes[r].Data.daysToIrrig <= 0 && streamNodes[r].Data.flowToIrrigation <= 0)
                        {
                            return Color.Red;
                        }
                        // For example, a flow of 15 against a feasible flow of 10 turns the cell
                        // red, while a flow of 8 stays black.
                        if (streamNodes[r].Data.flowToIrrigation > 0 && streamNodes[r].Data.flowToIrrigation >
                            streamNodes[r].Data.feasibleFlowToIrrigation) return Color.Red;
                        break;
                }
            }

            return Color.Black;

        }


        /// <summary>
        /// Picks flow mode only when the flow is positive and below the RAM flow. A flow of 5
        /// against a RAM flow of 8 gives flowToIrrigation, while a flow of 0 or 9 gives
        /// daysToIrrig.
        /// </summary>
        private Data.StreamData.fields GetIrrigMode(StreamNode streamNode)
        {
            float RAMFlow = streamNode.Data.GetRAMFlow();
            if (streamNode.Data.flowToIrrigation > 0 && streamNode.Data.flowToIrrigation < RAMFlow) return Data.StreamData.fields.flowToIrrigation;
            return Data.StreamData.fields.daysToIrrig;
        }


        public bool ChangesBGColor
        {
            get { return true; }
        }

        public Color GetBGColor(int r, int c)
        {
            // The feasible-flow column gets a grey background to set it apart from the others.
            if (c == (int)Data.StreamData.fields.feasibleFlowToIrrigation) return Color.LightGray;
            // Every other cell shares the same pale background.
            return Color.WhiteSmoke;
        }

        public bool ChangesFont
        {
            get { return true;  }
        }

        public Font GetFont(int r, int c)
        {
            Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);
            Data.StreamData.fields fld = (Data.StreamData.fields)c;
            if (streamNodes[r].Data.GetRAM_Capacity() > 0)
            {
                switch (fld)
                {
                    case Data.StreamData.fields.daysToIrrig:
                        // Bold marks whichever of the two irrigation columns the node's data
                        // reports as its active mode, so at most one of them is bold per row.
                        if (streamNodes[r].Data.GetIrrigMode() == Data.StreamData.fields.daysToIrrig) return boldFont;
                        break;
                    case Data.StreamData.fields.flowToIrrigation:
                        if (streamNodes[r].Data.GetIrrigMode() == Data.StreamData.fields.flowToIrrigation) return boldFont;
                        break;
                }
            }
            return Control.DefaultFont;
        }
    }
}
