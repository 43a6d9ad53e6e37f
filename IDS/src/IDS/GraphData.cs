using System.Collections.Generic;
using System.Drawing;
using ZedGraph;

namespace IDS
{
    /// <summary>
    /// One graph of a GraphForm: its titles, type and data sets.
    /// </summary>
    public class GraphData
    {
        public enum GraphType { Line, Bar }

        private static readonly Color[] colors = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Black, Color.Magenta };
        private static readonly SymbolType[] symbols = { SymbolType.Circle, SymbolType.Square, SymbolType.Triangle, SymbolType.Diamond, SymbolType.TriangleDown, SymbolType.Star };

        public string graph_title, xtitle, ytitle;
        public GraphType graph_type;
        public List<SetData> SetDataList = new List<SetData>();
        public AxisType YAxisType = AxisType.Linear;
        /// <summary>
        /// Labels for the Y axis in place of numbers; null for numbers.
        /// </summary>
        public string[] YAxisTextLabels;

        /// <summary>
        /// Adds a data set with the next colour and symbol and returns its points, to be filled.
        /// </summary>
        public PointPairList AddSet(string title)
        {
            int n = SetDataList.Count;
            SetData sd = new SetData { title = title, PPL = new PointPairList(), color = colors[n % colors.Length], symbol = symbols[n % symbols.Length] };
            SetDataList.Add(sd);
            return sd.PPL;
        }
    }

    /// <summary>
    /// A titled series of points with its colour and symbol.
    /// </summary>
    public class SetData
    {
        public string title;
        public PointPairList PPL;
        public Color color;
        public SymbolType symbol;
    }
}
