/*
 * Shows a window with one ZedGraph chart per tab. Callers add GraphData entries with AddGraph and
 * fill in their series before showing the form. Each time the form becomes visible, the tabs are
 * rebuilt from GraphDataList, with a new ZedGraphControl for each entry. A DateUnit passed to the
 * constructor turns every chart's X axis into a date axis with a matching label format. The Close
 * button, which is also the form's CancelButton, closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;

namespace IDS
{
    public class GraphForm : System.Windows.Forms.Form
    {
        private List<GraphData> graphDataList = new List<GraphData>();
        public List<GraphData> GraphDataList { get { return graphDataList; } }

        /// <summary>
        /// Both constructors overwrite this value. The one-argument constructor passes null, which
        /// keeps the X axes numeric.
        /// </summary>
        private DateUnit? dateUnits = DateUnit.Day;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage;
        private System.Windows.Forms.Button bClose;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This list is replaced each time the form is shown. Its controls are in the same order as
        /// GraphDataList.
        /// </summary>
        public List<ZedGraphControl> graphControlList;
        
		public GraphForm(string graphTitle)
			: this(graphTitle, null) 
		{			
		}

		public GraphForm(string graphTitle, DateUnit? du)
		{
			// The designer sets Text to "Graph", so the caller's title must be assigned after this
			// call.
			InitializeComponent();
			this.Text = graphTitle;
			this.dateUnits = du;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);     
		}

		/// <summary>
		/// The GraphData is returned so the caller can add series to it. Charts are built only when
		/// the form becomes visible, so graphs added while it is showing appear the next time it is
		/// shown.
		/// </summary>
		public GraphData AddGraph(string title, string xtitle, string ytitle, GraphData.GraphType type)
		{
			GraphData gd = new GraphData();
			gd.graph_title = title;
			gd.xtitle = xtitle;
			gd.ytitle = ytitle;
			gd.graph_type = type;

			this.GraphDataList.Add(gd);
			return gd;
		}
        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void GraphForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Clearing removes the designer's placeholder tab and any tabs from an earlier
                // showing, so showing the form again rebuilds the tabs instead of duplicating
                // them.
                tabControl.TabPages.Clear();
                int counter = -1;
                graphControlList = new List<ZedGraphControl>();

                foreach (GraphData gd in this.GraphDataList)
                {
                    tabControl.TabPages.Add(gd.graph_title, gd.graph_title);
                    // After Clear, counter is the index of the tab just added: 0 for the first
                    // GraphData, 1 for the second, and so on.
                    counter++;

                    ZedGraphControl graph = new ZedGraphControl();
                    graphControlList.Add(graph);
                    tabControl.TabPages[counter].Controls.Add(graph);
                    // The chart starts at the page's size, and the anchors keep it filling the
                    // page when the form is resized.
                    graph.Width = tabControl.TabPages[counter].Width;
                    graph.Height = tabControl.TabPages[counter].Height;
                    graph.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left;

                    // Graph types other than Line and Bar get no series; they still get the titles
                    // and axis settings.
                    if (gd.graph_type == GraphData.GraphType.Line)
                    {
                        //Create a line graph
                        foreach (SetData sd in gd.SetDataList)
                        {
                            LineItem myCurve = graph.GraphPane.AddCurve(sd.title, sd.PPL, sd.color, sd.symbol);
                            myCurve.Line.Width = 1.0F;
                            // White symbols of size 1 leave each curve looking like a plain
                            // one-pixel line.
                            myCurve.Symbol.Fill = new Fill(Color.White);
                            myCurve.Symbol.Size = 1F;
                        }
                    }
                    else if (gd.graph_type == GraphData.GraphType.Bar)
                    {
                        foreach (SetData sd in gd.SetDataList)
                        {
                            graph.GraphPane.AddBar(sd.title, sd.PPL, sd.color);
                        }
                    }
                    graph.GraphPane.Title.Text = gd.graph_title;
                    graph.GraphPane.XAxis.Title.Text = gd.xtitle;
                    graph.GraphPane.YAxis.Title.Text = gd.ytitle;
                    graph.GraphPane.YAxis.Type = gd.YAxisType;

                    if (gd.YAxisTextLabels != null)
                    {
                        graph.GraphPane.YAxis.Scale.TextLabels = gd.YAxisTextLabels;
                    }
                    // On a date axis, this step combines with MajorUnit to give one major tick per
                    // unit, for example one per day.
                    graph.GraphPane.XAxis.Scale.MajorStep = 1.0;

                    if (dateUnits != null)
                    {
                        //Change the X axis for date handling
                        graph.GraphPane.XAxis.Type = AxisType.Date;
                        graph.GraphPane.XAxis.Scale.MajorUnit = dateUnits.Value;
                    }

                    graph.GraphPane.XAxis.Scale.FontSpec.Angle = 90;
                    graph.GraphPane.XAxis.Scale.FontSpec.Size = 10;

                    // A null date unit, or any unit other than these three, keeps ZedGraph's
                    // default label format.
                    if (dateUnits == DateUnit.Day)
                    {
                        graph.GraphPane.XAxis.Scale.Format = "dd-MMM-yy";
                    }
                    else if (dateUnits == DateUnit.Month)
                    {
                        graph.GraphPane.XAxis.Scale.Format = "MMM-yy";
                    }
                    else if (dateUnits == DateUnit.Year)
                    {
                        graph.GraphPane.XAxis.Scale.Format = "yyyy";
                    }

                    // The X range comes only from the first series, and it needs at least two
                    // points. For example, if that series' first X is 10 and its last X is 40, the
                    // axis runs from 10 to 40, and points in other series outside that range are
                    // not drawn.
                    if (gd.SetDataList.Count > 0 && gd.SetDataList[0].PPL.Count > 1)
                    {
                        graph.GraphPane.XAxis.Scale.Min = gd.SetDataList[0].PPL[0].X;
                        graph.GraphPane.XAxis.Scale.Max = gd.SetDataList[0].PPL[gd.SetDataList[0].PPL.Count - 1].X;
                    }

                    // The Y axis always starts at zero, whatever the data.
                    graph.GraphPane.YAxis.Scale.Min = 0; 
                    graph.GraphPane.XAxis.Scale.MinorStep = 1.0;
                    graph.GraphPane.XAxis.MinorTic.IsAllTics = false;

                    graph.GraphPane.YAxis.MajorTic.IsOpposite = false;
                    graph.GraphPane.YAxis.MinorTic.IsOpposite = false;
                    graph.GraphPane.XAxis.MajorTic.IsOpposite = false;
                    graph.GraphPane.XAxis.MinorTic.IsOpposite = false;

                    graph.GraphPane.YAxis.MajorGrid.IsVisible = true;
                    graph.GraphPane.YAxis.Scale.MinorStep = 0.5;
                    graph.GraphPane.Chart.Fill = new Fill(Color.White, Color.LightBlue, 90f);

                    // AxisChange recalculates the scales after all the series and scale settings
                    // above are applied, so it must come last.
                    graph.AxisChange();
                    this.Refresh();
                }
                this.Invalidate();
            }
        }

        private void GraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is released here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage = new System.Windows.Forms.TabPage();
            this.bClose = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();

            this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right
            | System.Windows.Forms.AnchorStyles.Left;
            this.tabControl.Controls.Add(this.tabPage);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(700, 451);
            this.tabControl.TabIndex = 2;
            // 
            // tabPage
            // 
            this.tabPage.Location = new System.Drawing.Point(4, 24);
            this.tabPage.Name = "tabPage";
            this.tabPage.Size = new System.Drawing.Size(692, 423);
            this.tabPage.TabIndex = 0;
            this.tabPage.Text = "Graph";
            this.tabPage.UseVisualStyleBackColor = true;
            // 
            // bClose
            // 
            this.bClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Location = new System.Drawing.Point(327, 471);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 3;
            this.bClose.Text = "Close";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(724, 502);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.tabControl);
            this.Name = "GraphForm";
            this.Text = "Graph";
            this.VisibleChanged += new EventHandler(GraphForm_VisibleChanged);
            this.FormClosing += new FormClosingEventHandler(GraphForm_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }

        #endregion
    }
}
